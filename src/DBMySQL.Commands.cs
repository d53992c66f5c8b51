/*
 * Builds and runs MySQL statements in two ways. DoExecNonQ runs one non-query on its own
 * short-lived connection built from connectionString. It reports the outcome only through
 * MainWindow.gotError, which callers such as DBUpdate.DoUpdate read right after the call. The
 * TableRead and TableReadSorted overloads instead open the shared static connection and place a
 * SELECT in the shared static command without running it. The caller must then run that command
 * and close the connection. DoConn is what attaches the shared command to the shared connection.
 */
using System;
using System.Reflection;
using System.Windows;
using MySql.Data.MySqlClient;

namespace ZALRONIX
{
    static partial class DBMySQL
    {
        /// <summary>
        /// Shared connection that the TableRead overloads open. It is built here with no connection
        /// string and is separate from the per-call connections in DoExecNonQ.
        /// </summary>
        static MySqlConnection mySQLcon = new MySqlConnection();
        /// <summary>
        /// Built once, when the class is first used, from the StaticData values at that moment, so
        /// later changes to those values do not reach it. SslMode=Preferred uses TLS when the
        /// server offers it.
        /// </summary>
        static string connectionString = "Server=\"" + StaticData.mySQLdbServer + "\";Port= " + StaticData.mySQLdbServerPort + ";Database=\"" + StaticData.mySQLdbName + "\";Uid=\"" + StaticData.dbUserName + "\";Pwd=\"" + StaticData.dbUserPw + "\";SslMode=Preferred;";
        
        static MySqlCommand mySQLcmd = new MySqlCommand();
        
        public static void DoConn()
        {
            mySQLcmd.Connection = mySQLcon;
        }

        /// <summary>
        /// Executes the given command on a new connection
        /// </summary>
        /// <param name="command"></param>
        public static void DoExecNonQ(string command)
        {
            // The two catch levels split failures. The inner one handles a failing statement. The
            // outer one handles anything thrown while creating or opening the connection, and also
            // writes it to the log.
            try
            {
                // A fresh connection per call, disposed by the using block even on the early
                // return below, so nothing stays open between calls.
                using (MySqlConnection mySQLcon = new MySqlConnection(connectionString))
                {
                    mySQLcon.Open();

                    using (MySqlCommand mySQLcmd = new MySqlCommand(command, mySQLcon))
                    {
                        try
                        {
                            mySQLcmd.ExecuteNonQuery();
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(ex.ToString(), MethodBase.GetCurrentMethod().ToString());
                            MainWindow.gotError = true;
                            // Returning here skips the reset below, so gotError stays true for the
                            // caller.
                            return;
                        }
                    }
                }

                // Reached only after the statement ran, which clears an error flag left by an
                // earlier call.
                MainWindow.gotError = false;
            }
            catch (Exception ex)
            {
                string shortMessage = "Error at " + System.Reflection.MethodBase.GetCurrentMethod() + ":\n" + ex.Message;
                Log.Write(Log.Level.Error, shortMessage, ex.ToString());
                MessageBox.Show(MethodBase.GetCurrentMethod() + ":\n" + ex.Message, "Error at " + System.Reflection.MethodBase.GetCurrentMethod(), MessageBoxButton.OK, MessageBoxImage.Hand);
                MainWindow.gotError = true;
            }
        }


        //******** Lese ALLE Datensätze COUNT in einer Tabelle ********
        /// <param name="tableName"></param>
        /// <param name="selectPattern"></param>
        /// <param name="sortingOrder"></param>
        /// <param name="howManyLines"></param>
        internal static void TableReadSorted(string tableName, string selectPattern, string sortingOrder, int howManyLines)
        {
            // Opens the shared connection and leaves an ordered, limited SELECT in mySQLcmd
            // without running it. For example ("T", "*", "Name DESC", 10) gives SELECT * FROM T
            // ORDER BY Name DESC LIMIT 10. Every part is pasted in as given.
            try
            {
                mySQLcon.Open();
                mySQLcmd.CommandText = "SELECT " + selectPattern + " FROM " + tableName + " ORDER BY " + sortingOrder + " LIMIT " + howManyLines.ToString();
            }
            catch (Exception ex)
            {
                // If Open throws, CommandText keeps its previous value and the exception ends here
                // after the message box without being rethrown.
                MessageBox.Show(MethodBase.GetCurrentMethod() + ": " + ex.Message, "Error TableRead", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        //******** Lese BEDINGTE Datensätze COUNT/TOP in einer Tabelle ********
        /// <param name="tableName"></param>
        /// <param name="selectPattern"></param>
        /// <param name="sortingOrder"></param>
        /// <param name="condition"></param>
        /// <param name="results"></param>
        internal static void TableReadSorted(string tableName, string selectPattern, string sortingOrder, string condition, int results)
        {
            // Like the overload above, with the WHERE clause placed before ORDER BY as MySQL
            // requires. For example, condition "Qty > 0" and results 5 give ... WHERE Qty > 0
            // ORDER BY ... LIMIT 5.
            try
            {
                mySQLcon.Open();
                mySQLcmd.CommandText = "SELECT " + selectPattern + " FROM " + tableName + " WHERE " + condition + " ORDER BY " + sortingOrder + " LIMIT " + results.ToString();
            }
            catch (Exception ex)
            {
                MessageBox.Show(MethodBase.GetCurrentMethod() + ": " + ex.Message, "Error TableRead", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        /// <summary>
        /// Gets all entries of the given tables
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="selectPattern"></param>
        internal static void TableRead(string tableName, string selectPattern)
        {
            try
            {
                mySQLcon.Open();
                mySQLcmd.CommandText = "SELECT " + selectPattern + " FROM " + tableName;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error TableRead", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        /// <summary>
        /// Gets all entries of the given table depending on the given condition(s)
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="selectPattern"></param>
        /// <param name="conditions"></param>
        internal static void TableRead(string tableName, string selectPattern, string conditions)
        {
            // The conditions go in verbatim after WHERE, so the caller must already have joined
            // several of them with AND or OR.
            try
            {
                mySQLcon.Open();
                mySQLcmd.CommandText = "SELECT " + selectPattern + " FROM " + tableName + " WHERE " + conditions;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error TableRead", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }
        /// <summary>
        /// Gets "topX" entries of the given table depending on the given condition(s)
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="selectPattern"></param>
        /// <param name="conditions"></param>
        /// <param name="topX"></param>
        internal static void TableRead(string tableName, string selectPattern, string conditions, int topX)
        {
            // LIMIT follows WHERE with no ORDER BY, so the server decides which topX rows come
            // back.
            try
            {
                mySQLcon.Open();
                mySQLcmd.CommandText = "SELECT " + selectPattern + " FROM " + tableName + " WHERE " + conditions + " LIMIT " + topX.ToString();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error TableRead", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }
        /// <summary>
        /// Gets "topX" entries of the given table
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="selectPattern"></param>
        /// <param name="topX"></param>
        internal static void TableRead(string tableName, string selectPattern, int topX)
        {
            // For example, topX 3 gives SELECT pattern FROM table LIMIT 3, and topX 0 yields an
            // empty result.
            try
            {
                mySQLcon.Open();
                mySQLcmd.CommandText = "SELECT " + selectPattern + " FROM " + tableName + " LIMIT " + topX.ToString();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error TableRead", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }
    }
}
