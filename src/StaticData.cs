/*
 * Holds process-wide settings as static fields: the logged-in application user and role, build and
 * legal text, documentation locations, database connection settings and warning switches. The
 * login fields start as System. Settings_User and UserAction read wmsUserRole, and DBType selects
 * between the MySQL and MSAccess code paths in EscapeSql, GetAllUsers and GetRoles. The connection
 * settings and Access paths are declared empty here.
 */
using System.Reflection;
using System.Security.Principal;

namespace ZALRONIX
{
    static class StaticData
    {
        internal const string copyRightBy = "(c) 2019, 2020 by Sam Example";
        internal const string lastUpdated = "\nLast update: 2020-07-02";
        internal const string VersionText = "(c) 2019, 2020 by Sam Example\n" +
                                            "This software product is provided by the author 'as is' and 'with all faults.'\n" +
                                            "The author makes no representations or warranties of any kind concerning the\n" +
                                            "safety, suitability, inaccuracies, typographical errors, or other harmful com-\n" +
                                            "ponents of this product.There are inherent dangers in the use of any software,\n" +
                                            "and you are solely responsible for determining whether this software product\n" +
                                            "is compatible with your equipment and other software installed on your equip-\n" +
                                            "ment. You are also solely responsible for the protection of your equipment\n" +
                                            "and backup of your data, and the author(s) will not be liable for any damages\n" +
                                            "you may suffer in connection with using this application.\n\n" +
                                            " Icon Credit: Icons made by Freepik from https://www.flaticon.com";

        internal const string helpFile = "https://docs.example/wms/wikis/Help";
        internal const string changeLogFile = "https://docs.example/wms/wikis/ChangeLog";
        /// <summary>
        /// Identity in effect before a login. CheckUserRole treats System like any role other than
        /// Admin or SuperUser, and CanGiveRole ranks it lowest at index -1.
        /// </summary>
        internal static string wmsUserName = "System";
        internal static string wmsUserRole = "System";
        /// <summary>
        /// Environment.UserName gives the bare Windows account name, while
        /// WindowsIdentity.GetCurrent().Name below usually includes the domain or machine prefix.
        /// </summary>
        internal static string systemShortUserName = System.Environment.UserName;
        internal static string systemUserName = WindowsIdentity.GetCurrent().Name;
        /// <summary>
        /// Read once when the class is first used, from the executing assembly's version, in the
        /// form major.minor.build.revision.
        /// </summary>
        internal static string programVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString(); // Version from CsProj-File.
        internal static string XmlExportFile = "MELVENIX_Export";
        public static double RequiredDBversion = 1.2;
        public static double ActualDBversion = 1.0;

        /// <summary>
        /// A relative path, so it is resolved against the process's current working directory when
        /// it is opened.
        /// </summary>
        public static string DBconfigFile = "config\\DB.cfg"; 
        
        /// <summary>
        /// EscapeSql, GetAllUsers and GetRoles compare this with the exact strings MySQL and
        /// MSAccess. Any other value makes the user and role loaders add nothing to their lists.
        /// </summary>
        internal static string DBType = string.Empty;
        internal static string providerString = string.Empty;
        internal static string dataSourceString = string.Empty;
        internal static string mySQLdbServer = string.Empty;
        internal static string mySQLdbServerPort = string.Empty;
        internal static string mySQLdbName = string.Empty;
        internal static string dbUserName = string.Empty;
        internal static string dbUserPw = string.Empty;

        // Dialog-Filepicker
        internal static string stdFileExt = "*.*";

        //Access Database in .accdb-Format
        internal static string accdbPath = string.Empty;
        internal static string accdbName = string.Empty;
        internal static string accdBackupPath = string.Empty;
        internal static string accdbBackupFile = string.Empty;

        internal static bool SupressReorderWarnings = false;
        internal static bool SupressLowStockWarnings = false;
    }
}
