using System.Threading;
using System.Windows;

namespace ZALRONIX
{
    /// <summary>
    /// Interaction logic for DBUpdateWindow.xaml
    /// </summary>
    public partial class DBUpdateWindow : Window
    {
        public static int Progress = 0;

        public DBUpdateWindow()
        {
            InitializeComponent();
            // += appends the version to the label text set in XAML.
            LblActV.Content += StaticData.ActualDBversion.ToString();
            LblReqV.Content += StaticData.RequiredDBversion.ToString();

            //Run the DB update in another thread, after waiting 5 seconds there to give the user time to read
            Thread DBUpdateThread = new Thread(() => { Thread.Sleep(5000); DBUpdate.CheckRequiredFields(); });
            // CheckRequiredFields runs on this worker thread, so any UI work it does must go
            // through the dispatcher. The thread is not a background thread, so it keeps the
            // process alive until it finishes.
            DBUpdateThread.Start();
        }

        private void BtnCloseUpdateWindow_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
