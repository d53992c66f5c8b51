using System.Windows.Forms;

namespace ZALRONIX
{
    public static class RestartApp
    {
        /// <summary>
        /// Restarts the current App.
        /// </summary>
        public static void Now()
        {
            // Starts a new instance of the executable. WPF Shutdown then ends this one.
            Application.Restart();
            System.Windows.Application.Current.Shutdown();
        }
    }
}
