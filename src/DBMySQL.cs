using System;
using System.Reflection;
using System.Windows;

namespace ZALRONIX
{
    public class DBMySQL
    {


        public static void DoExecNonQ(string mySQLquery)
        {
            try
            {
                DB.mySQLcon.Open();
                DB.mySQLcmd.CommandText = mySQLquery;
                DB.mySQLcmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                MessageBox.Show((MethodBase.GetCurrentMethod()?.ToString()) + ": " + ex.Message, "Error DoExecNoonQ()", MessageBoxButton.OK, MessageBoxImage.Hand);

            }

        }
    }
}
