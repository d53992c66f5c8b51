/*
 * Manages application user accounts in a window. It shows the users and roles loaded by UserAction
 * and lets the logged-in user create accounts, change roles, activate, deactivate and delete
 * accounts, and change passwords, each by passing SQL fragments to the DB class. The constructor
 * sets the can* flags and button states from StaticData.wmsUserRole through CheckUserRole, then
 * loads the combo boxes with FillCombos. Each changing handler checks its flag, writes one
 * statement, logs the result and refills the combos from the database so they match the Users
 * table. Text for quoted SQL literals passes through EscapeSql, and passwords are written as
 * Crypto.HashPassword output.
 */
using System;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace ZALRONIX
{
    /// <summary>
    /// Interaktionslogik für Settings_User.xaml
    /// </summary>
    public partial class Settings_User : Window
    {
        /// <summary>
        /// Short and full error text handed to Log.Write by the create, role and password handlers;
        /// the activate, deactivate and delete handlers declare locals of the same names that hide
        /// these fields.
        /// </summary>
        string logText = string.Empty;
        string logLongMessage = string.Empty;
        /// <summary>
        /// User name to reselect after FillCombos has cleared and refilled the combos; the role and
        /// password handlers share it, so it may still hold a name from an earlier action.
        /// </summary>
        string formerSelectedUser = string.Empty;
        /// <summary>
        /// Copies of the two change-password boxes taken in BtnChangePw_Click and compared by
        /// CheckPasswordsAreWithoutTypos.
        /// </summary>
        string newPW = string.Empty;
        string newPWconfirmed = string.Empty;
        /// <summary>
        /// Target of a password change; set whenever CmbUserChangePWList gets a selection and again
        /// when the change button is clicked.
        /// </summary>
        string userName = string.Empty;
        /// <summary>
        /// Permission flags, written only by CheckUserRole. Each changing handler returns at once
        /// when its flag is false, whatever the IsEnabled state of its button.
        /// </summary>
        bool canDeleteUser;
        bool canCreateUser;
        bool canChangeRole;
        bool canChangePW;
        bool canActivateUser;
        bool canDeActivateUser;


        public Settings_User()
        {
            // InitializeComponent must run first, because CheckUserRole and FillCombos use the
            // named controls it creates.
            InitializeComponent();
            this.CheckUserRole();
            // The confirmation box stays disabled until a key is pressed in the new-password box,
            // and the change-password button stays disabled until a key is pressed in its
            // confirmation box.
            this.LblConfmNewUserPassword.IsEnabled = false;
            this.PwdConfmNewUserPassword.IsEnabled = false;
            this.BtnChangePw.IsEnabled = false;
            FillCombos();
        }

        /// <summary>
        /// Prepares text for a single-quoted SQL literal by doubling each single quote, so it's
        /// becomes it''s. For MySQL each backslash is doubled first as well, so a\b becomes a\\b
        /// before the quote step. Null and empty input is returned unchanged.
        /// </summary>
        private static string EscapeSql(string value)
        {
            if (String.IsNullOrEmpty(value)) return value;
            if (StaticData.DBType == "MySQL")
            {
                value = value.Replace("\\", "\\\\");
            }
            return value.Replace("'", "''");
        }

        /// <summary>
        /// Closes the shared reader, then the connection, then the window;
        /// SettingsUserWindowClose_Click repeats the same three steps.
        /// </summary>
        private void SetUserCloseForm_Click(object sender, RoutedEventArgs e)
        {
            DB.CloseReader();
            DB.CloseCon();
            Close();
        }

        /// <summary>
        /// Finds the selected name by scanning every entry of UserList and, on a match, shows that
        /// user's role in CmbRolesList and the name, role and active state in the status labels.
        /// </summary>
        private void CmbUserList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            foreach (var user in UserAction.UserList)
            {
                // The name and HasItems tests come first, so an entry without a name, or a combo
                // just emptied by FillCombos, is skipped before SelectedItem.ToString() is
                // reached.
                if (!String.IsNullOrEmpty(user.Value.UserName) && (this.CmbUserList.HasItems) && (this.CmbUserList.SelectedItem.ToString() == user.Value.UserName))
                {
                    this.CmbRolesList.SelectedItem = user.Value.UserRole;
                    // Selecting the account named wmsadmin disables its delete and role buttons.
                    // Any other selection enables both, even where CheckUserRole had disabled
                    // them, but the click handlers still return early when their can* flag is
                    // false.
                    if (user.Value.UserName == "wmsadmin")
                    {
                        this.BtnDeleteUser.IsEnabled = false;
                        this.BtnSetUserRole.IsEnabled = false;
                    }
                    else
                    {
                        this.BtnDeleteUser.IsEnabled = true;
                        this.BtnSetUserRole.IsEnabled = true;
                    }
                    this.US_SelectedUserName.Content = "Selected User: " + user.Value.UserName;
                    this.US_SelectedUserRole.Content = "Current Role: " + user.Value.UserRole;
                    this.US_SelectedUserActive.Content = "User is active: " + user.Value.UserIsActive;   
                }
            }
        }

        private void SettingsUserWindowClose_Click(object sender, RoutedEventArgs e)
        {
            DB.CloseReader();
            DB.CloseCon();
            Close();
        }

        private void TxtNewUserPassword_KeyDown(object sender, KeyEventArgs e)
        {
            // Any key in the new-password box, including navigation keys, unlocks the confirmation
            // field.
            LblConfmNewUserPassword.IsEnabled = true;
            PwdConfmNewUserPassword.IsEnabled = true;
        }

        private void PwdConfmNewUserPassword_KeyDown(object sender, KeyEventArgs e)
        {
            // For SuperUser, CheckUserRole leaves the create button disabled although
            // canCreateUser is true; typing here is what enables it.
            if (this.canCreateUser)
            {
                this.BtnCreateNewUser.IsEnabled = true;
            }
            // Return only validates the input and shows any error. The result is discarded, and no
            // user is created until the button is clicked.
            if (e.Key == Key.Return)
            {
                CheckIntegrity();
            }
        }

        /// <summary>
        /// Validates the new-user form in a fixed order and stops at the first failure, showing its
        /// message and returning false: name present, passwords equal, role chosen, role allowed,
        /// name not yet listed.
        /// </summary>
        private bool CheckIntegrity()
        {
            // IsNullOrWhiteSpace also covers empty text, so a name made only of spaces is rejected
            // here.
            if (String.IsNullOrEmpty(TxtNewUserName.Text) || String.IsNullOrWhiteSpace(TxtNewUserName.Text))
            {
                MessageBox.Show("Name of new user missing!\nPlease try again!", "Username error", MessageBoxButton.OK, MessageBoxImage.Error);
                return false;
            }
            else if (PwdNewUserPassword.Password != PwdConfmNewUserPassword.Password)
            {
                MessageBox.Show("Passwords for new user don't match!\nPlease try again!", "Password error", MessageBoxButton.OK, MessageBoxImage.Error);
                return false;
            }
            else if (CmbRolesList2.SelectedIndex == -1)
            {
                MessageBox.Show("Please select a role for the new user!", "Role missing!", MessageBoxButton.OK, MessageBoxImage.Error);
                return false;
            }
            else if (!UserAction.CanGiveRole(StaticData.wmsUserRole, CmbRolesList2.SelectedItem.ToString()))
            {
                // Roles are ranked by UserAction.CanGiveRole. For example, a SuperUser choosing
                // Admin compares index 1 against its own index 0, so this message is shown.
                MessageBox.Show("You can't give a role above your own!", "Role not allowed", MessageBoxButton.OK, MessageBoxImage.Error);
                return false;
            }
            else if (CmbUserList.Items.Contains(TxtNewUserName.Text))
            {
                // Uniqueness is checked only against the names currently in CmbUserList, with an
                // exact, case-sensitive match, so Bob is not reported when bob exists.
                MessageBox.Show("User " + TxtNewUserName.Text + " exists already!\nPlease choose another name!", "Username error", MessageBoxButton.OK, MessageBoxImage.Error);
                return false;
            }
            else
                return true;
        }

        private void BtnCreateNewUser_Click(object sender, RoutedEventArgs e)
        {
            if (this.canCreateUser == false) return;
            // The log fields are reset so that error text from an earlier attempt does not carry
            // over.
            logText = string.Empty;
            logLongMessage = string.Empty;
            if (CheckIntegrity())
            {
                User newUser = new User();
                // Benutzereingaben in Variable packen
                newUser.UserName = TxtNewUserName.Text;
                newUser.Password = PwdNewUserPassword.Password;
                newUser.UserRole = CmbRolesList2.SelectedItem.ToString();
                // neuen Datensatz in Tabelle Users einfügen
                try
                {
                    // Values follow the order of the column list. The password is hashed by
                    // Crypto.HashPassword before escaping, and new accounts start with
                    // UserIsActive 'yes', the same text BtnActivateUser_Click writes.
                    DB.DataInsert("Users", "UserName, UserPW, RoleName, UserIsActive", "'" + EscapeSql(newUser.UserName) + "', '" + EscapeSql(Crypto.HashPassword(newUser.Password)) + "', '" + EscapeSql(newUser.UserRole) + "', 'yes'");
                    DB.CloseCon();
                    // If MainWindow.gotError is set after the insert, the method returns without
                    // logging success, without the message and without refilling the combos.
                    if (MainWindow.gotError) return;
                    Log.Write(Log.Level.Log, "User " + newUser.UserName + " created successfully!");
                    MessageBox.Show("New user " + newUser.UserName + " created successfully.", "User created.", MessageBoxButton.OK, MessageBoxImage.Information);
                }
                catch (Exception ex)
                {
                    // MethodBase.GetCurrentMethod().ToString() yields the handler's signature,
                    // such as Void BtnCreateNewUser_Click(System.Object,
                    // System.Windows.RoutedEventArgs), which then prefixes the message.
                    logText = MethodBase.GetCurrentMethod().ToString() + ": " + ex.Message;
                    logLongMessage = ex.ToString();
                    MessageBox.Show(MethodBase.GetCurrentMethod().ToString() + ": " + ex.Message + "\nDetails see log!", "Error creating User", MessageBoxButton.OK, MessageBoxImage.Error);
                    DB.CloseCon();
                    Log.Write(Log.Level.Error, logText, logLongMessage);
                }
                // Runs after both a success and a caught exception, reloading users and roles from
                // the database.
                FillCombos();
            }
        }

        private void BtnSetUserRole_Click(object sender, RoutedEventArgs e)
        {
            if (this.canChangeRole == false) return;
            logText = string.Empty;
            logLongMessage = string.Empty;
            string selectedUserName = string.Empty;
            string selectedUserRole = string.Empty;
            // Both a user and a role must be selected. Otherwise nothing is written, but the
            // combos are still refilled below.
            if (this.CmbUserList.SelectedIndex != -1 && this.CmbRolesList.SelectedIndex != -1)
            {
                selectedUserName = CmbUserList.SelectedItem.ToString();
                // Saved before FillCombos clears CmbUserList, so the same user can be reselected
                // afterwards.
                this.formerSelectedUser = selectedUserName;
                selectedUserRole = CmbRolesList.SelectedItem.ToString();
                // Same ranking as in CheckIntegrity: the new role may equal the caller's own role
                // but not rank above it.
                if (!UserAction.CanGiveRole(StaticData.wmsUserRole, selectedUserRole))
                {
                    MessageBox.Show("You can't give a role above your own!", "Role not allowed", MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }
                //SQL-Abfrage zum Ändern der Rolle des Benutzers
                try
                {
                    DB.DataUpdate("Users", "RoleName = '" + EscapeSql(selectedUserRole) + "'", "UserName = '" + EscapeSql(selectedUserName) + "'");
                    DB.CloseCon();
                    logText = "Role of user " + selectedUserName + " changed to " + selectedUserRole;
                    Log.Write(Log.Level.Log, logText);
                    MessageBox.Show("Role of user '" + selectedUserName + "' switched to : " + selectedUserRole, "User role changed.", MessageBoxButton.OK, MessageBoxImage.Information);
                }
                catch (Exception ex)
                {
                    logText = MethodBase.GetCurrentMethod().ToString() + ": " + ex.Message;
                    logLongMessage = ex.ToString();
                    MessageBox.Show(ex.Message + "\nDetails see log!", "Error while changing Role", MessageBoxButton.OK, MessageBoxImage.Error);
                    DB.CloseCon();
                    Log.Write(Log.Level.Error, logText, logLongMessage);
                }
            }
            // Reselecting by the saved name raises CmbUserList_SelectionChanged, which refreshes
            // the role combo and the status labels with the reloaded values.
            FillCombos();
            if (!String.IsNullOrEmpty(this.formerSelectedUser))
            {
                this.CmbUserList.SelectedItem = this.formerSelectedUser;
            }
        }

        /// <summary>
        /// Empties the four combos and reloads users and roles from the database through
        /// UserAction. It then adds each user name to both user combos and each role name to both
        /// role combos, in the dictionaries' enumeration order.
        /// </summary>
        private void FillCombos()
        {
            // Clearing drops the current selections, so a caller that wants to keep the selected
            // user must save its name first.
            this.CmbUserList.Items.Clear();
            this.CmbRolesList.Items.Clear();
            this.CmbRolesList2.Items.Clear();
            this.CmbUserChangePWList.Items.Clear();
            UserAction.GetAllUsers();
            UserAction.GetRoles();
            // Userlist und Rolelist in Comboboxen einlesen
            foreach (var user in UserAction.UserList)
            {
                this.CmbUserList.Items.Add(user.Value.UserName);
                CmbUserChangePWList.Items.Add(user.Value.UserName);
            }
            foreach (var role in UserAction.rolesList)
            {
                CmbRolesList.Items.Add(role.Value);
                CmbRolesList2.Items.Add(role.Value);
            }
        }

        private void BtnDeActivateUser_Click(object sender, RoutedEventArgs e)
        {
            string logText = string.Empty;
            string logLongMessage = string.Empty;
            if (this.canDeActivateUser == false) return;
            // The prompt names the selected user. Only Yes leads to the update; No falls through
            // to ClearStatusBar.
            if (this.CmbUserList.SelectedIndex != -1)
            {
                var confirmResult = MessageBox.Show("Are you sure you want to deactivate user " + this.CmbUserList.SelectedItem.ToString() + "?", "Are you sure?", MessageBoxButton.YesNo, MessageBoxImage.Warning);
                if (confirmResult == MessageBoxResult.Yes)
                {
                    try
                    {
                        // Deactivation only sets UserIsActive to 'no'; the row stays in Users.
                        DB.DataUpdate("Users", "UserIsActive = 'no'", "Username = '" + EscapeSql(this.CmbUserList.SelectedItem.ToString()) + "'");
                        DB.CloseCon();
                        // The selection can still be read here because FillCombos, which clears
                        // the combo, runs only after the log line.
                        logText = "User " + this.CmbUserList.SelectedItem.ToString() + " deactivated!";
                        Log.Write(Log.Level.Log, logText);
                        this.FillCombos();
                    }
                    catch (Exception ex)
                    {
                        logText = MethodBase.GetCurrentMethod().ToString() + ": " + ex.Message;
                        logLongMessage = ex.ToString();
                        MessageBox.Show(logText, "Error while deactivating user", MessageBoxButton.OK, MessageBoxImage.Error);
                        Log.Write(Log.Level.Error, logText, logLongMessage);
                    }
                }
            }
            else
            {
                MessageBox.Show("Please select a user!", "No user selected.", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            // Runs on every path past the permission check, including No and the error case, so
            // the labels no longer describe a user.
            this.ClearStatusBar();
        }

        private void BtnActivateUser_Click(object sender, RoutedEventArgs e)
        {
            string logText = string.Empty;
            string logLongMessage = string.Empty;
            if (this.canActivateUser == false) return;
            if (this.CmbUserList.SelectedIndex != -1)
            {
                var confirmResult = MessageBox.Show("Are you sure you want to activate user " + this.CmbUserList.SelectedItem.ToString() + "?", "Are you sure?", MessageBoxButton.YesNo, MessageBoxImage.Warning);
                if (confirmResult == MessageBoxResult.Yes)
                {
                    try
                    {
                        // Writes 'yes', the same text that new accounts are inserted with.
                        DB.DataUpdate("Users", "UserIsActive = 'yes'", "Username = '" + EscapeSql(this.CmbUserList.SelectedItem.ToString()) + "'");
                        DB.CloseCon();
                        logText = "User " + this.CmbUserList.SelectedItem.ToString() + " activated!";
                        Log.Write(Log.Level.Log, logText);
                        this.FillCombos();
                    }
                    catch (Exception ex)
                    {
                        logText = MethodBase.GetCurrentMethod().ToString() + ": " + ex.Message;
                        logLongMessage = ex.ToString();
                        MessageBox.Show(logText, "Error while activating user", MessageBoxButton.OK, MessageBoxImage.Error);
                        Log.Write(Log.Level.Error, logText, logLongMessage);
                    }
                }
            }
            else
            {
                MessageBox.Show("Please select a user!", "No user selected.", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            this.ClearStatusBar();
        }

        private void BtnDeleteUser_Click(object sender, RoutedEventArgs e)
        {
            string logText = string.Empty;
            string logLongMessage = string.Empty;
            if (this.canDeleteUser == false) return;
            if (this.CmbUserList.SelectedIndex != -1)
            {
                var confirmResult = MessageBox.Show("Are you sure you want to delete user " + this.CmbUserList.SelectedItem.ToString() + "?\nTHIS ACTION IS IRREVOCABLE!!!", "Are you sure?", MessageBoxButton.YesNo, MessageBoxImage.Warning);
                if (confirmResult == MessageBoxResult.Yes)
                {
                    try
                    {
                        // Deletes the Users row matched by name. The wmsadmin account is singled
                        // out only in CmbUserList_SelectionChanged, which disables this button
                        // when that account is selected.
                        DB.DataDelete("Users", "UserName = '" + EscapeSql(this.CmbUserList.SelectedItem.ToString()) + "'");
                        DB.CloseCon();
                        logText = "User " + this.CmbUserList.SelectedItem.ToString() + " deleted from Database!";
                        Log.Write(Log.Level.Log, logText);
                        this.FillCombos();
                    }
                    catch (Exception ex)
                    {
                        logText = MethodBase.GetCurrentMethod().ToString() + ": " + ex.Message;
                        logLongMessage = ex.ToString();
                        MessageBox.Show(logText, "Error while deleting user", MessageBoxButton.OK, MessageBoxImage.Error);
                        Log.Write(Log.Level.Error, logText, logLongMessage);
                    }
                }
            }
            else
            {
                MessageBox.Show("Please select a user!", "No user selected for deletion", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            this.ClearStatusBar();
        }

        /// <summary>
        /// Sets the six can* flags and five button states from an exact match on
        /// StaticData.wmsUserRole. Admin gets every right, SuperUser every right except deleting,
        /// and any other value, including the default System, can only change passwords.
        /// </summary>
        public void CheckUserRole()
        {
            if (StaticData.wmsUserRole == "Admin")
            {
                this.canCreateUser = true;
                this.canDeleteUser = true;
                this.canChangeRole = true;
                this.canChangePW = true;
                this.canActivateUser = true;
                this.canDeActivateUser = true;
                this.BtnDeleteUser.IsEnabled = true;
                this.BtnSetUserRole.IsEnabled = true;
                this.BtnCreateNewUser.IsEnabled = true;
                this.BtnActivateUser.IsEnabled = true;
                this.BtnDeActivateUser.IsEnabled = true;
            }
            else if (StaticData.wmsUserRole == "SuperUser")
            {
                this.canCreateUser = true;
                this.canDeleteUser = false;
                this.canChangeRole = true;
                this.canChangePW = true;
                this.canActivateUser = true;
                this.canDeActivateUser = true;
                this.BtnDeleteUser.IsEnabled = false;
                this.BtnSetUserRole.IsEnabled = true;
                // Disabled although canCreateUser is true; PwdConfmNewUserPassword_KeyDown enables
                // it once the confirmation box receives a key.
                this.BtnCreateNewUser.IsEnabled = false;
                this.BtnActivateUser.IsEnabled = true;
                this.BtnDeActivateUser.IsEnabled = true;
            }
            else
            {
                this.canCreateUser = false;
                this.canDeleteUser = false;
                this.canChangeRole = false;
                // Every role keeps canChangePW. Whose password may actually be changed is decided
                // per target by UserAction.CanChangePW.
                this.canChangePW = true;
                this.canActivateUser = false;
                this.canDeActivateUser = false;
                this.BtnDeleteUser.IsEnabled = false;
                this.BtnSetUserRole.IsEnabled = false;
                this.BtnCreateNewUser.IsEnabled = false;
                this.BtnActivateUser.IsEnabled = false;
                this.BtnDeActivateUser.IsEnabled = false;
            }
        }

        private void PwdChangeUserPassword_KeyDown(object sender, KeyEventArgs e)
        {
            // Return or Tab moves the focus to the confirmation box explicitly.
            if (e.Key == Key.Return || e.Key == Key.Tab)
            {
                this.PwdChangeUserPasswordConfirm.Focus();
            }
        }

        private void PwdChangeUserPasswordConfirm_KeyDown(object sender, KeyEventArgs e)
        {
            // Any key enables the button, but the click handler still compares both passwords.
            this.BtnChangePw.IsEnabled = true;
            if (e.Key == Key.Return)
            {
                // KeyEventArgs derives from RoutedEventArgs, so the key event can be passed
                // straight to the click handler.
                this.BtnChangePw_Click(sender, e);
            }
        }

        private void CmbUserChangePWList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Ignored when nothing is selected, as after FillCombos clears the list, so userName
            // keeps its last value.
            if (this.CmbUserChangePWList.SelectedIndex != -1)
            {
                this.userName = this.CmbUserChangePWList.SelectedItem.ToString();
            }
        }

        /// <summary>
        /// The flag check and the Yes/No confirmation return early. With no user selected, nothing
        /// is written but the combos are refilled. A refused target or unequal passwords return
        /// without the refill. Only after every check passes is the hash written.
        /// </summary>
        private void BtnChangePw_Click(object sender, RoutedEventArgs e)
        {

            if (this.canChangePW == false) return;
            if (this.ConfirmChangePassword() == false) return;
            if (this.CmbUserChangePWList.SelectedIndex != -1)
            {
                // userName normally already holds the selected name through
                // CmbUserChangePWList_SelectionChanged, so this keeps that name for reselection
                // after FillCombos.
                this.formerSelectedUser = this.userName;
                this.userName = this.CmbUserChangePWList.SelectedItem.ToString();
                // For example, a SuperUser may change an ordinary user's password but not that of
                // another SuperUser or an Admin; see UserAction.CanChangePW.
                if (!UserAction.CanChangePW(StaticData.wmsUserName, StaticData.wmsUserRole, this.userName))
                {
                    MessageBox.Show("You can't change the password of user '" + this.userName + "'!", "Password Error", MessageBoxButton.OK, MessageBoxImage.Warning);
                    return;
                }
                this.newPW = PwdChangeUserPassword.Password;
                this.newPWconfirmed = PwdChangeUserPasswordConfirm.Password;
                if (this.CheckPasswordsAreWithoutTypos() == false)
                {
                    MessageBox.Show("Passwords don't match!", "Password Error", MessageBoxButton.OK, MessageBoxImage.Warning);
                    // Only the confirmation box is cleared and focused; the first box keeps its
                    // text for a second try.
                    this.PwdChangeUserPasswordConfirm.Clear();
                    this.PwdChangeUserPasswordConfirm.Focus();
                    this.newPWconfirmed = string.Empty;
                    return;
                }
                try
                {
                    // Only the Crypto.HashPassword output is written, escaped like any other
                    // literal.
                    DB.DataUpdate("Users", "UserPW = '" + EscapeSql(Crypto.HashPassword(this.newPW)) + "'", "UserName = '" + EscapeSql(this.userName) + "'");
                    DB.CloseCon();
                    this.logText = "Password of user " + this.userName + " changed by " + StaticData.wmsUserName;
                    Log.Write(Log.Level.Log, this.logText);
                    MessageBox.Show("Password of user '" + this.userName + "' changed.", "Success", MessageBoxButton.OK, MessageBoxImage.Information);
                }
                catch (Exception ex)
                {
                    this.logText = MethodBase.GetCurrentMethod().ToString() + ": " + ex.Message;
                    this.logLongMessage = ex.ToString();
                    MessageBox.Show(ex.Message + "\nDetails see log!", "Error while changing Password", MessageBoxButton.OK, MessageBoxImage.Error);
                    DB.CloseCon();
                    Log.Write(Log.Level.Error, this.logText, this.logLongMessage);
                }
            }
            // Refilling clears CmbUserChangePWList, so the saved name is selected again, which
            // also sets userName through the selection handler.
            FillCombos();
            if (!String.IsNullOrEmpty(this.formerSelectedUser))
            {
                this.CmbUserChangePWList.SelectedItem = this.formerSelectedUser;
            }

        }
        private bool CheckPasswordsAreWithoutTypos()
        {
            // Exact, case-sensitive comparison of the copies taken in BtnChangePw_Click.
            if (this.newPW != this.newPWconfirmed)
            {
                return false;
            }
            return true;
        }
        private bool ConfirmChangePassword()
        {
            // Any answer other than Yes cancels the whole change.
            if (MessageBox.Show("Are you sure you want to change the password?", "Change Password", MessageBoxButton.YesNo, MessageBoxImage.Question) != MessageBoxResult.Yes)
            {
                return false;
            }
            return true;
        }

        private void ClearStatusBar()
        {
            // Empties the three labels that CmbUserList_SelectionChanged fills.
            this.US_SelectedUserName.Content = string.Empty;
            this.US_SelectedUserRole.Content = string.Empty;
            this.US_SelectedUserActive.Content = string.Empty;
        }
    }
}
