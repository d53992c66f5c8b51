/*
 * User is a plain record of name, role, active flag and password text. UserAction is shared static
 * state that loads every user and role from the database into dictionaries keyed by database ID
 * and decides role-based permissions. GetAllUsers and GetRoles each clear their dictionaries, read
 * one table through the DB reader that matches DBType, then close the reader and the connection.
 * CanGiveRole and CanChangePW rank roles by their position in higherRoles, where a role missing
 * from that list ranks lowest at -1. CanChangePW looks the target up in UserList, so it depends on
 * a prior GetAllUsers.
 */
using System;
using System.Collections.Generic;

namespace ZALRONIX
{
    class User
    {
        public string UserName { set; get; }   
        public string UserRole { set; get; }
        /// <summary>
        /// Kept as text; Settings_User writes 'yes' or 'no' to this column.
        /// </summary>
        public string UserIsActive { set; get; }
        /// <summary>
        /// Holds the text as typed; Settings_User hashes it with Crypto.HashPassword when
        /// inserting. Users loaded by GetAllUsers leave it unset.
        /// </summary>
        public string Password { set; get; }

        public User()
        {
            
        }
        public User(string userName, string RoleName)
        {
            this.UserName = userName;
            this.UserRole = RoleName;
        }
        public User(string userName, string RoleName, string isActive)
        {
            this.UserName = userName;
            this.UserRole = RoleName;
            this.UserIsActive = isActive;
        }
        /// <summary>
        /// Only sets the two properties on this object; nothing is written to the database.
        /// </summary>
        public void ChangePW(string userName, string passWord)
        {
            this.UserName = userName;
            this.Password = passWord;
        }
    }

    static class UserAction
    {
        /// <summary>
        /// Keyed by UserDBID and refilled from scratch by GetAllUsers.
        /// </summary>
        public static Dictionary<int, User> UserList = new Dictionary<int, User>(); //load all users
        public static User loadedUser;
        internal static Dictionary<int, string> shortUserList = new Dictionary<int, string>();
        internal static Dictionary<int, string> rolesList = new Dictionary<int, string>(); //load all user-roles
        /// <summary>
        /// Index order is the rank: SuperUser is 0 and Admin is 1.
        /// </summary>
        static List<string> higherRoles = new List<string> { "SuperUser", "Admin" }; //roles above an ordinary user, in rising order


        public static void GetAllUsers()
        {
            shortUserList.Clear();
            UserList.Clear();
            // The reader is then executed from DB.cmd or DB.mySQLcmd, depending on DBType.
            DB.TableRead("Users", "*");
            if (StaticData.DBType == "MSAccess")
            {
                DB.reader = DB.cmd.ExecuteReader();
                while (DB.reader.Read())
                {
                    // The direct string casts throw InvalidCastException if a column holds DBNull.
                    var uName = (string)DB.reader["UserName"];
                    var uRole = (string)DB.reader["RoleName"];
                    var uIsActive = (string)DB.reader["UserIsActive"];
                    int uId = (int)DB.reader["UserDBID"];
                    // Dictionary.Add throws ArgumentException if a UserDBID appears twice, leaving
                    // both lists partly filled.
                    shortUserList.Add((int)DB.reader["UserDBID"], DB.reader["UserName"] as string);
                    loadedUser = new User(uName, uRole, uIsActive);
                    UserList.Add(uId, loadedUser);
                }
            }
            if (StaticData.DBType == "MySQL")
            {
                DB.mySQLreader = DB.mySQLcmd.ExecuteReader();
                while (DB.mySQLreader.Read())
                {
                    var uName = (string)DB.mySQLreader["UserName"];
                    var uRole = (string)DB.mySQLreader["RoleName"];
                    var uIsActive = (string)DB.mySQLreader["UserIsActive"];
                    int uId = Convert.ToInt32(DB.mySQLreader["UserDBID"]);
                    shortUserList.Add((int)DB.mySQLreader["UserDBID"], DB.mySQLreader["UserName"] as string);
                    loadedUser = new User(uName, uRole, uIsActive);
                    UserList.Add(uId, loadedUser);
                }
            }
            // Closes the reader, then the connection, after whichever branch ran.
            DB.CloseReader();
            DB.CloseCon();
        }

        public static void GetRoles()
        {
            rolesList.Clear();
            // Unlike GetAllUsers, this method calls DB.Connect itself before the read.
            DB.Connect();
            DB.TableRead("Roles", "*");
            if (StaticData.DBType == "MSAccess")
            {
                DB.reader = DB.cmd.ExecuteReader();
                while (DB.reader.Read())
                {
                    // Role names are stored by RoleDBID; 'as string' yields null for a DBNull name
                    // instead of throwing.
                    rolesList.Add((int)DB.reader["RoleDBID"], DB.reader["RoleName"] as string);
                }
            }
            if (StaticData.DBType == "MySQL")
            {
                DB.mySQLreader = DB.mySQLcmd.ExecuteReader();
                while (DB.mySQLreader.Read())
                {
                    rolesList.Add((int)DB.mySQLreader["RoleDBID"], DB.mySQLreader["RoleName"] as string);
                }
            }
            DB.CloseReader();
            DB.CloseCon();
        }

        /// <summary>
        /// A user can give a role up to his own role, not above it
        /// </summary>
        public static bool CanGiveRole(string ownRole, string role)
        {
            // Ranks roles by their index in higherRoles, with unlisted roles at -1. Example: a
            // SuperUser (0) giving Admin (1) gets 1 <= 0, false; giving an unlisted role (-1) gets
            // true. A user whose own role is unlisted can give only unlisted roles.
            return higherRoles.IndexOf(role) <= higherRoles.IndexOf(ownRole);
        }

        /// <summary>
        /// A user can change his own password and those of users with a lower role, an admin all passwords
        /// </summary>
        public static bool CanChangePW(string ownName, string ownRole, string userName)
        {
            // The user's own account and any Admin always pass. Otherwise the target's role must
            // rank strictly lower: a SuperUser (0) changing a user with an unlisted role (-1)
            // passes, but another SuperUser fails because 0 < 0 is false.
            if (userName == ownName || ownRole == "Admin") return true;
            foreach (var user in UserList)
            {
                if (user.Value.UserName == userName) return higherRoles.IndexOf(user.Value.UserRole) < higherRoles.IndexOf(ownRole);
            }
            // A name not found in UserList, for example before GetAllUsers has run, is refused.
            return false;
        }
    }
}
