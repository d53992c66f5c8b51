/*
 * Login window that first brings the database to the required version, then checks a typed name
 * and password against DB.UserLogin, a map from user name to stored password value. On load it
 * runs DBUpdate.CheckDBVersion and, when needed, repeats CheckRequiredFields with the inputs
 * disabled, then reloads the users and shows program and database versions in the title. Each
 * click looks up the name, sets the user's role and verifies the password with
 * Crypto.VerifyPassword. Wrong passwords are counted per user name, and the third marks the
 * account inactive in Users unless the name is wmsadmin. A successful login writes a log entry and
 * replaces this window with MainWindow.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Security.Cryptography;
using System.Text;


namespace ZALRONIX
{
    /// <summary>
    /// Interaktionslogik für Login.xaml
    /// </summary>
    public partial class Login : Window
    {
        Dictionary<string, int> pwCounts = new Dictionary<string, int>();  // wrong passwords per user name
        /// <summary>
        /// The count for the name currently in the text box; it is 0 when that name has no failures
        /// yet.
        /// </summary>
        int         pwCount => pwCounts.GetValueOrDefault(TxtUserName.Text);
        bool        userFound;
        bool        pwMatch;
        public static bool updInProg = false;
        public static bool ApplicationStart = true;

        public Login()
        {
            InitializeComponent();
            // Runs in the constructor, before the Loaded handler starts using the database.
            BootReadDBConfig.GetData();
        }

        private void BtnLogin_Click(object sender, RoutedEventArgs e)
        {
            foreach (KeyValuePair<string, string> row in DB.UserLogin)
            {
                // A name with three failures is skipped here, so it is never verified again while
                // this window is open.
                if(this.TxtUserName.Text == row.Key && pwCount < 3)
                {
                    userFound = true;
                    // The name is stored before the password check so the role lookup below can
                    // use it.
                    StaticData.wmsUserName = row.Key;

                    UserAction.GetAllUsers();
                    foreach(KeyValuePair<int,User> user in UserAction.UserList)
                    {
                        if(user.Value.UserName == StaticData.wmsUserName)
                        {
                            StaticData.wmsUserRole = user.Value.UserRole;
                        }
                    }

                    if (Crypto.VerifyPassword(PwdUserPassword.Password, row.Value))
                    {
                        pwMatch = true;
                    }
                    else
                    {
                        // The first and second wrong passwords each show this message and raise
                        // the count to 1 and 2. The third shows nothing here and raises it to 3,
                        // and the lockout block below reports instead.
                        if(pwCount < 2)
                        {
                            MessageBox.Show("Wrong password.\nPlease try again.", "ERROR", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                        }
                        pwCounts[row.Key] = pwCount + 1;
                        pwMatch = false;
                        PwdUserPassword.Clear();
                    }
                }
            }
            // Later clicks for the same name also land here, because the count stays at 3 and
            // pwMatch stays false.
            if(pwCount >= 3 && !pwMatch)
            {
                MessageBox.Show("You entered a wrong password 3 x.\nThe account of user " + TxtUserName.Text + " has been diabled.\nPlease contact the administrator.", "3x wrong password", MessageBoxButton.OK, MessageBoxImage.Hand);
                if(TxtUserName.Text != "wmsadmin")
                {
                    // Switching the user to System makes the log entry below record System as its
                    // user, because Log.Write takes the name from StaticData.wmsUserName.
                    StaticData.wmsUserName = "System";
                    string shortText = "User \"" + TxtUserName.Text + "\" disabled by system due to 3x wrong password";
                    Log.Write(Log.Level.Application, shortText);
                    // The typed name is escaped because it is placed inside a quoted SQL literal.
                    DB.DataUpdate("Users", "UserIsActive = 'no'", "Username = '" + Log.Escape(TxtUserName.Text) + "'");
                    DB.CloseCon();
                }
            }
            if(userFound == false)
            {
                MessageBox.Show("The user '" + TxtUserName.Text + "' is unknown (maybe inactive?).\nPlease try again or contact your administrator.", "User not found", MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
            if(userFound && pwMatch)
            {
                Log.Write(Log.Level.Application, "Login successful of user \"" + StaticData.wmsUserName + "\"");
                MainWindow mainWindow = new MainWindow();
                mainWindow.Show();
                this.Close();
            }
        }

        private void BtnCancel_Click(object sender, RoutedEventArgs e)
        {
            // The reader and connection are closed before the application shuts down.
            DB.CloseReader();
            DB.CloseCon();
            Application.Current.Shutdown();
        }


        //Bei Enter-Drücken im PasswordBox übergebe das Ereignis an den Login-Knopf
        private void PwdUserPassword_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return) BtnLogin_Click(sender, e);
        }

        private void TxtUserName_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Any edit drops the earlier match and reloads the user list, so the next click works
            // on current data.
            userFound = false;
            DB.UserLogin.Clear();
            DB.GetUserData();
        }

        /// <summary>
        /// Do NOT use for normal login!!!
        /// </summary>
        /// <param name="encryptedPW"></param>
        /// <returns></returns>
        private string DecryptPW(string encryptedPW)
        {
            byte[] encryptedBytes = System.Text.Encoding.ASCII.GetBytes(encryptedPW);

            string plainPW = string.Empty;
            using (Rijndael myRijndael = Rijndael.Create())
            {
                plainPW = Crypto.Decrypt(encryptedBytes, myRijndael.Key, myRijndael.IV);
            }
            return plainPW;
        }

        /// <param name="plainPW"></param>
        /// <returns></returns>
        private string EncryptPW(string plainPW)
        {
            byte[] encryptedPW;
            using (Rijndael myRijndael = Rijndael.Create())
            {
                encryptedPW = Crypto.Encrypt(plainPW, myRijndael.Key, myRijndael.IV);
            }
            return encryptedPW.ToString();
        }

        private void LoginWindow_Loaded(object sender, RoutedEventArgs e)
        {
            LblUpdateInfo.Visibility = Visibility.Visible;
            LoginWindow.Title = "\\\\/\\//WMS - Checking Database....";
            DBUpdate.CheckDBVersion();
            if (DBUpdate.UpdateRequired == true)
            {
                TxtUserName.IsEnabled = false;
                PwdUserPassword.IsEnabled = false;
                BtnCancel.IsEnabled = false;
                BtnLogin.IsEnabled = false;

                // The ##0.0## format shows at least one decimal and up to three, so 1 shows as 1.0
                // and 1.25 as 1.25. The en-US culture fixes the point as the separator.
                LoginWindow.Title = "\\\\/\\//WMS - Updating Database from V" + StaticData.ActualDBversion.ToString("##0.0##", CultureInfo.CreateSpecificCulture("en-US")) + " to V" + StaticData.RequiredDBversion.ToString("##0.0##", CultureInfo.CreateSpecificCulture("en-US"));
                LblUpdateInfo.Content = "Updating Database...";
                LblUpdateInfo.Content = "Running update...";
                // Each call advances ActualDBversion through every step that applies. With stored
                // 1.0 and required 1.2, one call reaches 1.2 and the loop ends.
                while (StaticData.RequiredDBversion > StaticData.ActualDBversion)
                {
                    DBUpdate.CheckRequiredFields();
                }

                LblUpdateInfo.Content = "Database updated to Version " + StaticData.ActualDBversion.ToString("##0.0##", CultureInfo.CreateSpecificCulture("en-US"));
            }
            else
            {
                LblUpdateInfo.Visibility = Visibility.Hidden;
            }
            // The inputs are enabled on both paths, once any update has finished.
            TxtUserName.IsEnabled = true;
            PwdUserPassword.IsEnabled = true;
            BtnCancel.IsEnabled = true;
            BtnLogin.IsEnabled = true;

            // User data is loaded only after the update, so it reads the updated tables.
            DB.UserLogin.Clear();
            DB.GetUserData();
            LoginWindow.Title = "\\\\/\\//WMS   V" + StaticData.programVersion
                + "   (DB v" + StaticData.ActualDBversion.ToString("##0.0##", CultureInfo.CreateSpecificCulture("en-US")) + ")";
            TxtUserName.Focus();
        }
    }
}
