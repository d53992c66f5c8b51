/*
 * Brings the database schema from its stored version up to StaticData.RequiredDBversion, for both
 * the MSAccess and MySQL backends. CheckDBVersion reads the version from the DatabaseVersion table
 * and sets UpdateRequired. CheckRequiredFields then runs, in ascending order, each version step
 * whose range applies. A step lists its needed columns in reqColumns, drops those the table
 * already has, joins the rest into reqString and queues an ALTER TABLE plus version bookkeeping in
 * sqlUpdateStrings. It then takes a backup copy and runs the queue through DoUpdate, and each step
 * clears these shared static fields first.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Windows;
using MySql.Data.MySqlClient;

namespace ZALRONIX
{
    static class DBUpdate
    {
        /// <summary>
        /// Set by CheckDBVersion and read by CheckRequiredFields and the login window; each version
        /// step runs only while it is true.
        /// </summary>
        public static bool UpdateRequired = false;
        /// <summary>
        /// Maps a column name to its SQL type. Each type starts with a space, so name and type can
        /// be concatenated directly.
        /// </summary>
        static Dictionary<string, string> reqColumns = new Dictionary<string, string>();
        /// <summary>
        /// Statements queued by the current step and run in list order.
        /// </summary>
        static List<string> sqlUpdateStrings = new List<string>();
        /// <summary>
        /// Comma-separated column definitions built by GenerateReqString; empty means there is
        /// nothing to add.
        /// </summary>
        static string reqString = string.Empty;

        /// <summary>
        /// Reads the actual database version and checks whether an update is required
        /// </summary>
        internal static void CheckDBVersion()
        {
            UpdateRequired = false;

            try
            {
                DB.Connect();
                // Each row read overwrites ActualDBversion, so with several rows the last one
                // wins, and with no rows the previous value is kept.
                DB.TableRead("DatabaseVersion", "*");
                if (StaticData.DBType == "MSAccess")
                {
                    DB.reader = DB.cmd.ExecuteReader();

                    while (DB.reader.Read())
                    {
                        if (DB.reader["DBVersion"] != System.DBNull.Value)
                        {
                            StaticData.ActualDBversion = System.Convert.ToDouble(DB.reader["DBVersion"]);
                        }
                        else
                        {
                            MessageBox.Show("Can't check for Database Version.\nPlease contact the manufacturer!", MethodBase.GetCurrentMethod().ToString(), MessageBoxButton.OK, MessageBoxImage.Hand);
                            Application.Current.Shutdown();
                        }
                    }
                }
                if (StaticData.DBType == "MySQL")
                {
                    DB.mySQLreader = DB.mySQLcmd.ExecuteReader();

                    while (DB.mySQLreader.Read())
                    {
                        if (DB.mySQLreader["DBVersion"] != System.DBNull.Value)
                        {
                            StaticData.ActualDBversion = System.Convert.ToDouble(System.Convert.ToString(DB.mySQLreader["DBVersion"]));
                        }
                        else
                        {
                            MessageBox.Show("Can't check for Database Version.\nPlease contact the manufacturer!", MethodBase.GetCurrentMethod().ToString(), MessageBoxButton.OK, MessageBoxImage.Hand);
                            Application.Current.Shutdown();
                        }
                    }
                }

                DB.CloseReader();
                DB.CloseCon();
            }
            catch(System.Exception)
            {
                // Any failure, such as the DatabaseVersion table not existing yet, is taken to
                // mean version 1.0. The 1.0 to 1.1 step is the one that creates that table.
                StaticData.ActualDBversion = 1.0;

                DB.CloseReader();
                DB.CloseCon();
            }

            // For example, stored 1.1 with required 1.2 sets UpdateRequired, while 1.2 against 1.2
            // clears it.
            if (StaticData.ActualDBversion < StaticData.RequiredDBversion)
            {
                UpdateRequired = true;
            }
            else
            {
                UpdateRequired = false;
            }
        }

        /// <summary>
        /// Runs the database updates from the actual to the required version
        /// </summary>
        internal static void CheckRequiredFields()
        {
            //Update from V1.0 to V1.1
            if(UpdateRequired == true && StaticData.RequiredDBversion >= 1.1 && StaticData.ActualDBversion < 1.1)
            {
                // Clearing the shared state stops columns or statements from an earlier call or
                // step from being queued again.
                sqlUpdateStrings.Clear();
                reqString = string.Empty;
                reqColumns.Clear();

                //Update vlaid for MSAccess AND MySQL def.
                reqColumns.Add("ArticleWeightNet", " double");
                reqColumns.Add("ArticleWeightGross", " double");
                reqColumns.Add("ArticleWeightTara", " double");
                reqColumns.Add("ArticleLength", " double");
                reqColumns.Add("ArticleWidth", " double");
                reqColumns.Add("ArticleHeight", " double");
                reqColumns.Add("ArticleVolume", " double");
                reqColumns.Add("ArticleMeasureUnit", " VARCHAR(20)");

                // The order matters. Existing columns are removed first, the rest are joined, and
                // an ALTER is queued only if anything is left. This way, rerunning a partly
                // applied step does not add a column twice.
                CheckColumnsAlreadyExisting("Article");
                GenerateReqString();
                AddAlterTableString("Article");

                // Access gets a plain CREATE TABLE, while MySQL uses IF NOT EXISTS, so on MySQL an
                // existing table does not make this statement fail.
                if (StaticData.DBType == "MSAccess")
                {
                    sqlUpdateStrings.Add("CREATE TABLE DatabaseVersion (DBVersion double, DatabaseUpdated datetime);");
                }
                if (StaticData.DBType == "MySQL")
                {
                    sqlUpdateStrings.Add("CREATE TABLE IF NOT EXISTS DatabaseVersion (DBVersion double, DatabaseUpdated datetime);");
                }

                //Insert the DB version and update time and date
                sqlUpdateStrings.Add("INSERT INTO DatabaseVersion (DBVersion, DatabaseUpdated) VALUES (1.1, '" + System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "');");

                // The backup copy is taken after all statements are built and before any of them
                // runs.
                BackupACCDB.DatabaseUpdateCopy();

                // A failed statement is reported and the loop goes on with the next one; the
                // version below is set in memory either way.
                foreach (string item in sqlUpdateStrings)
                {
                    if (!DoUpdate(item))
                    {
                        MessageBox.Show("Database Update failed during\n" + item, MethodBase.GetCurrentMethod().ToString(), MessageBoxButton.OK, MessageBoxImage.Hand);
                    }
                }
                DB.CloseCon();
                // Logged before ActualDBversion changes, so the message names the version this
                // step started from.
                Log.Write(Log.Level.Application, "Database updated from V" + StaticData.ActualDBversion.ToString("##0.0##", CultureInfo.CreateSpecificCulture("en-US")) + " to V1.1");
                // Setting 1.1 here lets the next step run in the same call. For example, stored
                // 1.0 with required 1.2 passes this block, then matches ActualDBversion == 1.1
                // below and ends at 1.2.
                StaticData.ActualDBversion = 1.1;
            }

            //Update from V1.1 to V1.2
            if (UpdateRequired == true && StaticData.RequiredDBversion >= 1.2 && StaticData.ActualDBversion == 1.1)
            {

                sqlUpdateStrings.Clear();
                reqString = string.Empty;
                reqColumns.Clear();

                //Update vlaid for MSAccess AND MySQL def.
                reqColumns.Add("ArticleAmountWarning", " int");
                reqColumns.Add("ArticleAmountReorderLevel", " int");

                // The V1.1 step already inserted the version row, so this step queues an UPDATE
                // without a WHERE clause, which rewrites every DatabaseVersion row.
                CheckColumnsAlreadyExisting("Article");
                GenerateReqString();
                AddAlterTableString("Article");
                
                //Update the DB version and update time and date
                sqlUpdateStrings.Add("UPDATE DatabaseVersion SET DBVersion = 1.2, DatabaseUpdated = '" + System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "';");

                BackupACCDB.DatabaseUpdateCopy();

                foreach (string item in sqlUpdateStrings)
                {
                    if (!DoUpdate(item))
                    {
                        MessageBox.Show("Database Update failed during\n" + item, MethodBase.GetCurrentMethod().ToString(), MessageBoxButton.OK, MessageBoxImage.Hand);
                    }
                }
                DB.CloseCon();
                Log.Write(Log.Level.Application, "Database updated from V" + StaticData.ActualDBversion.ToString("##0.0##", CultureInfo.CreateSpecificCulture("en-US")) + " to V" + StaticData.RequiredDBversion.ToString("##0.0##", CultureInfo.CreateSpecificCulture("en-US")));
                StaticData.ActualDBversion = 1.2;
            }
            // Closes the DB connection also when no step ran.
            DB.CloseCon();
        }

        /// <summary>
        /// Returns true when the statement ran and false when it failed. The Access path opens and
        /// closes DB.con around each statement. The MySQL path hands off to DBMySQL.DoExecNonQ,
        /// which catches its own errors, so failure is read from MainWindow.gotError. With any
        /// other DBType nothing runs and true is returned.
        /// </summary>
        internal static bool DoUpdate(string updateString)
        {
            try
            {
                if (StaticData.DBType == "MSAccess")
                {
                    DB.con.Open();
                    DB.cmd.CommandText = updateString;
                    DB.cmd.ExecuteNonQuery();
                    DB.con.Close();
                }
                if (StaticData.DBType == "MySQL")
                {
                    DBMySQL.DoExecNonQ(updateString);
                    if (MainWindow.gotError) return false;
                }
                return true;
            }
            catch (System.Exception ex)
            {
                DB.CloseCon();
                MessageBox.Show(ex.Message, MethodBase.GetCurrentMethod().ToString());
                return false;
            }
        }

        /// <summary>
        /// Gets the table's column names from the field names of a SELECT * reader, which needs no
        /// rows. It removes every reqColumns entry whose name matches exactly, case included, so
        /// "articlelength" would not match ArticleLength.
        /// </summary>
        private static bool CheckColumnsAlreadyExisting(string table)
        {
            try
            {
                DB.Connect();
                DB.TableRead(table, "*");
                if (StaticData.DBType == "MSAccess")
                {
                    DB.reader = DB.cmd.ExecuteReader();

                    for (int i = 0; i < DB.reader.FieldCount; i++)
                    {
                        foreach (KeyValuePair<string, string> item in reqColumns)
                        {
                            if (DB.reader.GetName(i) == item.Key)
                            {
                                reqColumns.Remove(item.Key);
                                // Stops scanning reqColumns for this field once its match is
                                // removed, since a key occurs only once in the dictionary.
                                break;
                            }
                        }
                    }
                }

                if(StaticData.DBType == "MySQL")
                {
                    DB.mySQLreader = DB.mySQLcmd.ExecuteReader();

                    for (int i = 0; i < DB.mySQLreader.FieldCount; i++)
                    {
                        foreach (KeyValuePair<string, string> item in reqColumns)
                        {
                            if (DB.mySQLreader.GetName(i) == item.Key)
                            {
                                reqColumns.Remove(item.Key);
                                break;
                            }
                        }
                    }
                }
            }
            catch(System.Exception ex)
            {
                MessageBox.Show(ex.Message + "\nPlease contact the support!", MethodBase.GetCurrentMethod().ToString(), MessageBoxButton.OK, MessageBoxImage.Hand);
                // Shutdown is sent through the dispatcher because this can run on a worker thread,
                // as when DBUpdateWindow starts CheckRequiredFields.
                Application.Current.Dispatcher.Invoke(Application.Current.Shutdown);
                return false;
            }

            // Reached only on success; the exception path returns before this.
            DB.CloseReader();
            DB.CloseCon();
            return true;
        }

        private static void GenerateReqString()
        {
            try
            {
                // Appends to reqString, so the caller clears it first. For example, with both
                // stock-level columns missing, it becomes "ArticleAmountWarning int,
                // ArticleAmountReorderLevel int". An empty reqColumns leaves it empty.
                foreach (KeyValuePair<string, string> item in reqColumns)
                {
                    if (string.IsNullOrEmpty(reqString)) { reqString = item.Key + item.Value; }
                    else { reqString = reqString + ", " + item.Key + item.Value; }
                }
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message + "\nPlease contact the support!", MethodBase.GetCurrentMethod().ToString(), MessageBoxButton.OK, MessageBoxImage.Hand);
                Application.Current.Shutdown();
            }
        }

        private static void AddAlterTableString(string table)
        {
            // An empty reqString means every required column exists, so no ALTER is queued.
            if (string.IsNullOrEmpty(reqString))
            {
                return;
            }
            // Access takes the list after ADD COLUMN, and MySQL takes it in parentheses after ADD.
            // For one missing column this gives ALTER TABLE Article ADD COLUMN ArticleVolume
            // double; or ALTER TABLE Article ADD (ArticleVolume double);.
            if (StaticData.DBType == "MSAccess")
            {
                sqlUpdateStrings.Add("ALTER TABLE " + table + " ADD COLUMN " + reqString + ";");
            }
            if (StaticData.DBType == "MySQL")
            {
                sqlUpdateStrings.Add("ALTER TABLE " + table + " ADD (" + reqString + ");");
            }
        }
    }
}
