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
            LblActV.Content += StaticData.ActualDBversion.ToString();
            LblReqV.Content += StaticData.RequiredDBversion.ToString();

            //Run the DB update in another thread
            Thread DBUpdateThread = new Thread(new ThreadStart(DBUpdate.CheckRequiredFields));
            DBUpdateThread.Start();

            //Wait for 5 seconds to give the user time to read
            Thread.Sleep(5000);
        }

        private void BtnCloseUpdateWindow_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
