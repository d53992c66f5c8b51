using System;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using System.Windows.Input;
using System.Linq;
using System.Data.OleDb;




namespace ZALRONIX
{
    /// <summary>
    /// Interaction logic for Settings_Options.xaml
    /// </summary>
    public partial class Settings_Options : Window
    {
        //Track if any relevant field changed
        bool hasChanged;

        public Settings_Options()
        {
            //Inserted by xaml?
            InitializeComponent();

            //Disable features depending on deprecated permission status
            CheckUserRole();

            //Check Database configuration parameters
            CheckDBType();


            //Set the content of the settings window
            TxtSettingsDatabaseLocation.Text = StaticData.accdbPath + "\\" + StaticData.accdbName;
            // Assigning Text here raises the TextChanged handlers, which set hasChanged; the flag
            // is therefore reset only after all fields are filled.
            TxtSettingsDatabaseACCDBBackupLocation.Text = StaticData.accdBackupPath;

            
            //Track if any relevant field changed
            hasChanged = false;

        }


        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            //Propose to save new config and trigger restart
            if (hasChanged && (System.Windows.MessageBox.Show("Do you want to save the changes?", "Content changed!", System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxImage.Question) == System.Windows.MessageBoxResult.Yes))
            {
                // The save handler does not read its event args, so null is passed. It asks again
                // about the restart; if that is cancelled, the window still closes and nothing is
                // written.
                BtnSettingsDatabaseSaveConfig_Click( sender,  null);
            }

        }

        private void CloseWindowMenuItem_Click(object sender, RoutedEventArgs e)
        {
            // Closing raises Window_Closing, which may offer to save pending changes.
            Close();
        }



        /// <summary>
        /// Sets the radio buttons and enables only the fields of the active database type. The
        /// comparison is case-sensitive, so any other spelling falls to the default.
        /// </summary>
        private void CheckDBType()
        {
            //Check DB type from static data and propagate to GUI
            switch (StaticData.DBType)
            {
                //MS Access
                case "MSAccess":
                    RbtSettingsDatabaseMSAccess.IsChecked = true;
                    RbtSettingsDatabaseMySQL.IsChecked = false;

                    //set extension for file dialog
                    StaticData.stdFileExt = "*.accdb";

                    //Disable the irrelevant parts
                        //Activate the relevant
                    LblSettingsDatabaseLocation.IsEnabled = true;
                    TxtSettingsDatabaseLocation.IsEnabled = true;
                    BtnSettingsDatabaseLocationBrowser.IsEnabled = true;
                    LblSettingsDatabaseACCDBBackupLocation.IsEnabled = true;
                    TxtSettingsDatabaseACCDBBackupLocation.IsEnabled = true;
                    BtnSettingsDatabaseBrowseACCDBBackupLocation.IsEnabled = true;
                        //Deactivate the unrelevant
                    LblSettingsDBServer.IsEnabled = false;
                    TxtSettingsDBServer.IsEnabled = false;
                    LblSettingsDatabaseNameOnServer.IsEnabled = false;
                    TxtSettingsDatabaseNameOnServer.IsEnabled = false;
                    LblSettingsDatabaseUserName.IsEnabled = false;
                    TxtSettingsDatabaseUserName.IsEnabled = false;
                    LblSettingsDatabaseUserPW.IsEnabled = false;
                    PwdSettingsDatabaseUserPW.IsEnabled = false;


                    break;

                case "MySQL":
                    RbtSettingsDatabaseMySQL.IsChecked = true;
                    RbtSettingsDatabaseMSAccess.IsChecked = false;


                    //Disable the irrelevant parts
                        //Deactivate the unrelevant
                    LblSettingsDatabaseLocation.IsEnabled = false;
                    TxtSettingsDatabaseLocation.IsEnabled = false;
                    BtnSettingsDatabaseLocationBrowser.IsEnabled = false;
                    LblSettingsDatabaseACCDBBackupLocation.IsEnabled = false;
                    TxtSettingsDatabaseACCDBBackupLocation.IsEnabled = false;
                    BtnSettingsDatabaseBrowseACCDBBackupLocation.IsEnabled = false;
                        //Activate the relevant
                    LblSettingsDBServer.IsEnabled = true;
                    TxtSettingsDBServer.IsEnabled = true;
                    LblSettingsDatabaseNameOnServer.IsEnabled = true;
                    TxtSettingsDatabaseNameOnServer.IsEnabled = true;
                    LblSettingsDatabaseUserName.IsEnabled = true;
                    TxtSettingsDatabaseUserName.IsEnabled = true;
                    LblSettingsDatabaseUserPW.IsEnabled = true;
                    PwdSettingsDatabaseUserPW.IsEnabled = true;


                    break;

                // Only the radio buttons are set here; the enabled state of the fields stays as
                // declared in the XAML.
                default:
                    //Default to MSAcccess (if DBType is not set)
                    RbtSettingsDatabaseMSAccess.IsChecked = true;
                    RbtSettingsDatabaseMySQL.IsChecked = false;

                    break;
            }
        }

        /// <summary>
        /// If neither button is checked, DBType keeps its value. If that value is neither known
        /// type, providerString is left unchanged.
        /// </summary>
        private void SetDBTypeFromRadioButtons()
        {
            //Set database type stored in config and display from RadioButtos
            
            if (RbtSettingsDatabaseMSAccess.IsChecked == true)
            {
                StaticData.DBType = "MSAccess";
            }
            else if (RbtSettingsDatabaseMySQL.IsChecked == true)
            {
                StaticData.DBType = "MySQL";
            }


            //Set providerString accordingly to make this a global change
            switch (StaticData.DBType)
            {
                case "MSAccess":
                    StaticData.providerString = "Microsoft.ACE.OLEDB.12.0;";
                    
                    break;

                case "MySQL":
                    StaticData.providerString = "SQLOLEDB;";
                    break;
            }
        }

        private void BtnSettingsDatabaseLocationBrowser_Click(object sender, RoutedEventArgs e)
        {
            // The flag is set before the dialog opens, so cancelling the dialog still counts as a
            // change.
            hasChanged = true;

            try
            {
                System.Windows.Forms.OpenFileDialog fileDialog = new System.Windows.Forms.OpenFileDialog
                {
                    Multiselect = false,
                    InitialDirectory = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(System.IO.Directory.GetCurrentDirectory()), "DB"),
                    Filter = "All files (*.*)|*.*",
                    Title = "Please select a database file"
                };

                if (fileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    TxtSettingsDatabaseLocation.Text = fileDialog.FileName;
                }
            }
            catch (Exception ex)
            {
                Log.Write( Log.Level.Error, "Error in setting new database file via File Open Dialog", ex.Message, ex.ToString() );
                System.Windows.MessageBox.Show(ex.Message, "Error");
            }
            
        }

        private void BtnSettingsDatabaseSaveConfig_Click(object sender, RoutedEventArgs e)
        {
            //Only create new config if any field changed
            if (!hasChanged)
            {
                // An unchanged window writes nothing and does not restart.
                return;
            }


            //Restart program? yes/no
            var RestartDialog = MessageBox.Show("ATTENTION!\nThis will restart the program!\nAre you sure you know what you are doing?\nOnly click OK if you are absolutely aware.", "WARNING", MessageBoxButton.OKCancel, MessageBoxImage.Exclamation);

            Log.Write(Log.Level.Information, "DB.config changed " + DateTime.Now.ToString() + " by " + StaticData.wmsUserName);
            Log.Write(Log.Level.Information, "Application restart triggered " + DateTime.Now.ToString() + " by " + StaticData.wmsUserName);

            // Both log entries above are already written at this point, whatever the answer.
            if (RestartDialog == MessageBoxResult.Cancel)
            {
                //Only process if warned to restart application
                return;
            }

            //Set DBtype
            //Directly set from RadioButtons
            if (RbtSettingsDatabaseMSAccess.IsChecked == true)
            {
                // SetDBTypeFromRadioButtons below assigns DBType again from the same buttons and
                // then sets the provider string.
                StaticData.DBType = "MSAccess";
            }
            else if (RbtSettingsDatabaseMySQL.IsChecked == true)
            {
                StaticData.DBType = "MySQL";
            }


            //Set additional config params according to TextBox
            if (TxtSettingsDatabaseACCDBBackupLocation.Text != StaticData.accdBackupPath) StaticData.accdBackupPath = TxtSettingsDatabaseACCDBBackupLocation.Text;

            StaticData.mySQLdbServer = TxtSettingsDBServer.Text;
            // No field on this window edits the port. An existing value is kept, and 3306, the
            // usual MySQL port, is filled in only when none is set.
            if (string.IsNullOrEmpty(StaticData.mySQLdbServerPort))
            {
                StaticData.mySQLdbServerPort = "3306";
            }
            StaticData.mySQLdbName = TxtSettingsDatabaseNameOnServer.Text;
            StaticData.dbUserName = TxtSettingsDatabaseUserName.Text;
            StaticData.dbUserPw = PwdSettingsDatabaseUserPW.Password;
            // This is the full file path from the location box, not the separate folder and name
            // used to fill it.
            StaticData.dataSourceString = TxtSettingsDatabaseLocation.Text;
            

            //according to DB type (set above), set provider strings
            SetDBTypeFromRadioButtons();


            //Save application config
            //streamWriter to write db.config
            try
            {
                // FileMode.Create truncates an existing file, so the whole config is rewritten
                // each time.
                System.IO.StreamWriter myOutput = new System.IO.StreamWriter(new System.IO.FileStream(StaticData.DBconfigFile, System.IO.FileMode.Create));
                //write path of database being used as first line in db.config
                myOutput.Write("Type=" + StaticData.DBType);
                // Type is the first line and Path the second. Each later entry starts with "\n",
                // so the file has one key=value pair per line and no trailing newline.
                myOutput.Write("\nPath=" + StaticData.dataSourceString);
                myOutput.Write("\nACCDBbackupLocation=" + StaticData.accdBackupPath );
                myOutput.Write("\nMySQLServer=" + StaticData.mySQLdbServer);
                myOutput.Write("\nMySQLServerPort=" + StaticData.mySQLdbServerPort);
                myOutput.Write("\nMyMySQLDBName=" + StaticData.mySQLdbName);
                myOutput.Write("\nUserName=" + StaticData.dbUserName);
                myOutput.Write("\nUserPW=" + StaticData.dbUserPw);
                myOutput.Close();
            }
            catch (Exception ex)
            {
                // Returning here skips the hasChanged reset and the restart, so the window stays
                // open and closing it will prompt again.
                System.Windows.MessageBox.Show(ex.ToString(), System.Reflection.MethodBase.GetCurrentMethod().ToString(), MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }


            //Let user know what will happen!
            System.Windows.MessageBox.Show("Changes saved.\nThe application is now going to restart!", "Success. Restart required.", MessageBoxButton.OK, MessageBoxImage.Asterisk);


            //Disable the hasChanged trigger after saving
            hasChanged = false;

            //Restart program
            //Set static flag to trigger save of states in Window_Closing if user answers with Yes
            MainWindow.isRestart = true;
            // isRestart must be set before this call so that the main window's closing logic sees
            // it.
            RestartApp.Now();
        }

        private void RbtSettingsDatabaseMySQL_Click(object sender, RoutedEventArgs e)
        {
            //MySQL database
            //trigger save of config if user changed it and clicks save in settings menu
            hasChanged = true;


            //disable MS Access links
            LblSettingsDatabaseLocation.IsEnabled = false;
            TxtSettingsDatabaseLocation.IsEnabled = false;
            BtnSettingsDatabaseLocationBrowser.IsEnabled = false;

            LblSettingsDatabaseACCDBBackupLocation.IsEnabled = false;
            TxtSettingsDatabaseACCDBBackupLocation.IsEnabled = false;
            BtnSettingsDatabaseBrowseACCDBBackupLocation.IsEnabled = false;


            //enable MySQL links
            LblSettingsDBServer.IsEnabled = true;
            TxtSettingsDBServer.IsEnabled = true;
            LblSettingsDatabaseNameOnServer.IsEnabled = true;
            TxtSettingsDatabaseNameOnServer.IsEnabled = true;
            LblSettingsDatabaseUserName.IsEnabled = true;
            TxtSettingsDatabaseUserName.IsEnabled = true;
            LblSettingsDatabaseUserPW.IsEnabled = true;
            PwdSettingsDatabaseUserPW.IsEnabled = true;
        }

        /// <summary>
        /// Mirrors RbtSettingsDatabaseMySQL_Click with every enabled state inverted. Both must stay
        /// in step with CheckDBType.
        /// </summary>
        private void RbtSettingsDatabaseMSAccess_Click(object sender, RoutedEventArgs e)
        {
            //MS Access database
            //trigger save of config if user changed it and clicks save in settings menu
            hasChanged = true;


            //enable MS Access links
            LblSettingsDatabaseLocation.IsEnabled = true;
            TxtSettingsDatabaseLocation.IsEnabled = true;
            BtnSettingsDatabaseLocationBrowser.IsEnabled = true;

            LblSettingsDatabaseACCDBBackupLocation.IsEnabled = true;
            TxtSettingsDatabaseACCDBBackupLocation.IsEnabled = true;
            BtnSettingsDatabaseBrowseACCDBBackupLocation.IsEnabled = true;


            //disable MySQL links
            LblSettingsDBServer.IsEnabled = false;
            TxtSettingsDBServer.IsEnabled = false;
            LblSettingsDatabaseNameOnServer.IsEnabled = false;
            TxtSettingsDatabaseNameOnServer.IsEnabled = false;
            LblSettingsDatabaseUserName.IsEnabled = false;
            TxtSettingsDatabaseUserName.IsEnabled = false;
            LblSettingsDatabaseUserPW.IsEnabled = false;
            PwdSettingsDatabaseUserPW.IsEnabled = false;
        }

        /// <summary>
        /// Focusing the box alone marks the window as changed, even without editing.
        /// </summary>
        private void TxtSettingsDatabaseLocation_GotFocus(object sender, RoutedEventArgs e)
        {
            //trigger save of config if user changed it and clicks save in settings menu
            hasChanged = true;
        }

        private void TxtSettingsDatabaseLocation_TextChanged(object sender, TextChangedEventArgs e)
        {
            //trigger save of config if user changed it and clicks save in settings menu
            hasChanged = true;
        }

        private void TxtSettingsDBServer_TextChanged(object sender, TextChangedEventArgs e)
        {
            //trigger save of config if user changed it and clicks save in settings menu
            hasChanged = true;
        }

        private void TxtSettingsDatabaseNameOnServer_TextChanged(object sender, TextChangedEventArgs e)
        {
            //trigger save of config if user changed it and clicks save in settings menu
            hasChanged = true;
        }

        private void TxtSettingsDatabaseUserName_TextChanged(object sender, TextChangedEventArgs e)
        {
            //trigger save of config if user changed it and clicks save in settings menu
            hasChanged = true;
        }

        private void PwdSettingsDatabaseUserPW_TextInput(object sender, TextCompositionEventArgs e)
        {
            //trigger save of config if user changed it and clicks save in settings menu
            hasChanged = true;
        }
       

        private void TxtSettingsDatabaseACCDBBackupLocation_TextChanged(object sender, TextChangedEventArgs e)
        {
            //trigger save of config if user changed it and clicks save in settings menu
            hasChanged = true;
        }

        /// <summary>
        /// Admin sees the database tab. SuperUser gets it collapsed with no reserved space. Every
        /// other role gets it Hidden, which keeps its layout space. In both restricted cases the
        /// contents panel is collapsed.
        /// </summary>
        public void CheckUserRole()
        {
            //Disable features depending on deprecated permission status
            switch (StaticData.wmsUserRole)
            {
                case "Admin":
                    //Grant all permissions
                    TabSettingsDatabase.Visibility = Visibility.Visible;
                    break;

                case "SuperUser":
                    TabSettingsDatabase.Visibility = Visibility.Collapsed;
                    PnlTabSettingsContents.Visibility = Visibility.Collapsed;
                    break;

                default:
                    //Disallow all for normal users
                    TabSettingsDatabase.Visibility = Visibility.Hidden;
                    PnlTabSettingsContents.Visibility = Visibility.Collapsed;
                    break;
            }
        }

        private void BtnSettingsDatabaseBrowseACCDBBackupLocation_Click(object sender, RoutedEventArgs e)
        {
            // Unlike the file browser, this dialog has no exception handling. A chosen path
            // changes the text and so sets hasChanged through TextChanged.
            System.Windows.Forms.FolderBrowserDialog folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            if (folderBrowserDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                TxtSettingsDatabaseACCDBBackupLocation.Text = folderBrowserDialog.SelectedPath;
            }
        }

        /// <summary>
        /// This repeats the constructor's setup and also fills the server fields. It does not touch
        /// the enabled states set by CheckDBType. With no default case, an unknown type leaves the
        /// radio buttons as the constructor set them.
        /// </summary>
        private void WindowSettingsOptions_Loaded(object sender, RoutedEventArgs e)
        {
            //Check Database configuration parameters
            switch (StaticData.DBType)
            {
                case "MSAccess":
                    RbtSettingsDatabaseMSAccess.IsChecked = true;
                    RbtSettingsDatabaseMySQL.IsChecked = false;
                    break;

                case "MySQL":
                    RbtSettingsDatabaseMySQL.IsChecked = true;
                    RbtSettingsDatabaseMSAccess.IsChecked = false;
                    break;
            }

            //Set the content of the settings window
            TxtSettingsDatabaseLocation.Text = StaticData.accdbPath + "\\" + StaticData.accdbName;
            TxtSettingsDatabaseACCDBBackupLocation.Text = StaticData.accdBackupPath;
            TxtSettingsDBServer.Text = StaticData.mySQLdbServer;
            TxtSettingsDatabaseNameOnServer.Text = StaticData.mySQLdbName;
            TxtSettingsDatabaseUserName.Text = StaticData.dbUserName;
            // The assignments above raise TextChanged, so hasChanged is cleared afterwards.
            PwdSettingsDatabaseUserPW.Password = StaticData.dbUserPw;

            //Track if any relevant field changed
            hasChanged = false;
        }
    }
}
