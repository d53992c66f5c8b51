/*
 * Drives the main window: on construction it fills the shared article and log tables and binds
 * each grid to its table's default view. The menu handlers open modal child windows owned by this
 * window, and the XML export collects the selected article numbers before its window opens.
 * Closing the window copies the database file when the type is MS Access.
 */
using System.ComponentModel;
using System.Data;
using System.Windows;

namespace ZALRONIX
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        public static bool gotError;
        public static bool isRestart;

        public MainWindow()
        {
            // Must run first, because the grids named below exist only after the markup is loaded.
            InitializeComponent();

            //From now on a failed connection is no failed start
            Login.ApplicationStart = false;

            // The shared tables are emptied before they are refilled, so each grid shows only this
            // fill's rows.
            DB.dtTable.Clear();
            DB.FillGrid();
            DgArticles.ItemsSource = DB.dtTable.DefaultView;

            DB.logTable.Clear();
            DB.GenerateLogViewGrid(500);
            DgLog.ItemsSource = DB.logTable.DefaultView;
        }

        private void MenuUserSettings_Click(object sender, RoutedEventArgs e)
        {
            new Settings_User { Owner = this }.ShowDialog();
        }

        private void MenuDatabaseSettings_Click(object sender, RoutedEventArgs e)
        {
            new Settings_Options { Owner = this }.ShowDialog();
        }

        private void MenuExportXml_Click(object sender, RoutedEventArgs e)
        {
            // Both export lists are reset first, so a new export never carries over articles from
            // an earlier one.
            DataExport.ClearXmlList();
            DataExport.SelectedArtNrForExport.Clear();
            // Rows are DataRowView because the grid is bound to the table's DefaultView; an empty
            // selection leaves the list empty.
            foreach (DataRowView row in DgArticles.SelectedItems)
            {
                DataExport.SelectedArtNrForExport.Add(row["ArticleNr"].ToString());
            }
            // Runs before the dialog opens, so the dialog sees the list built from this selection.
            DataExport.GenerateXmlList();

            new DataExportWindow { Owner = this }.ShowDialog();
        }

        private void MenuAbout_Click(object sender, RoutedEventArgs e)
        {
            new About { Owner = this }.ShowDialog();
        }

        private void MainWindow_Closing(object sender, CancelEventArgs e)
        {
            //Backup copy of the MS Access database file
            if (StaticData.DBType == "MSAccess")
            {
                // Runs on every close, but only when the type string matches "MSAccess" exactly.
                BackupACCDB.CreateCopy();
            }
        }
    }
}
