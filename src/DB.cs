/*
 * Reads and writes inventory data in either an Access database through OleDb or a MySQL server,
 * choosing the branch in every method by comparing StaticData.DBType with the exact strings
 * "MSAccess" or "MySQL". Each backend has one shared static connection, command and reader, so a
 * read runs in a fixed order: Connect sets the connection string, a TableRead, TableReadSorted or
 * TableSearch overload opens the connection and stores the SELECT text without running it, the
 * caller executes a reader directly or through OpenReader, consumes the rows, and then calls
 * CloseReader and CloseCon. The specialised methods further down run that sequence themselves to
 * fill the article collections, the grid and log DataTables and the login dictionary. Most
 * failures are reported through MessageBox and Log.Write rather than rethrown.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Reflection;
using System.Windows;

namespace ZALRONIX
{

    /// <summary>
    /// All state is held in static fields, so each backend can run only one query at a time. A
    /// second open call before CloseCon would call Open on the shared connection while it is
    /// already open, and ADO.NET connections reject that with an InvalidOperationException. If
    /// DBType holds a value other than the two recognised strings, neither branch runs anywhere in
    /// the class and no database work is done.
    /// </summary>
    internal static class DB
    {
        // Define objects to communicate with Database
        internal static OleDbConnection con = new OleDbConnection();
        /// <summary>
        /// Connect binds this command to con. Every Access read or write method then overwrites
        /// CommandText, so the stored SQL stays valid only until the next call into this class.
        /// </summary>
        internal static OleDbCommand cmd = new OleDbCommand();
        /// <summary>
        /// This field stays null until the first ExecuteReader on the Access path. CloseReader
        /// checks for null for this reason.
        /// </summary>
        internal static OleDbDataReader reader;

        /// <summary>
        /// MySQL counterpart of con. It gets its connection string in Connect and is opened by the
        /// same TableRead, DataUpdate and DataDelete methods when DBType is "MySQL".
        /// </summary>
        internal static MySql.Data.MySqlClient.MySqlConnection mySQLcon = new MySql.Data.MySqlClient.MySqlConnection();
        /// <summary>
        /// Connect binds this command to mySQLcon. Like cmd, its CommandText is replaced by each
        /// MySQL read, update or delete.
        /// </summary>
        internal static MySql.Data.MySqlClient.MySqlCommand mySQLcmd = new MySql.Data.MySqlClient.MySqlCommand();
        /// <summary>
        /// This field stays null until the first ExecuteReader on the MySQL path. CloseReader
        /// checks for null before closing it.
        /// </summary>
        internal static MySql.Data.MySqlClient.MySqlDataReader mySQLreader;

        // Lists and Dictionarys to hold Database content
        internal static List<String> DataList = new List<String>();
        /// <summary>
        /// The three short-list methods clear this list before they refill
        /// Article.shortArticleList.
        /// </summary>
        internal static List<int> Nr = new List<int>();

        internal static List<String> LogColumnName = new List<String>();

        /// <summary>
        /// The FillGrid overloads load their query results into this table. Nothing here clears it,
        /// so rows from one call remain when the next call loads more.
        /// </summary>
        internal static DataTable dtTable = new DataTable();
        /// <summary>
        /// The GenerateLogViewGrid overloads load their results into this table. Nothing here
        /// clears it between calls.
        /// </summary>
        internal static DataTable logTable = new DataTable();
        /// <summary>
        /// GetUserData fills this dictionary, and only with users whose UserIsActive column is
        /// exactly "yes". Because the user name is the key, a second active row with the same name
        /// makes Add throw.
        /// </summary>
        internal static Dictionary<String, String> UserLogin = new Dictionary<String, String>();  // UserName, UserPW
        internal static Dictionary<String, String> loggedInUser = new Dictionary<String, String>();

        /// <summary>
        /// DataInsert empties all four of these dictionaries at the end of every call, whatever the
        /// backend and whether the insert succeeded. DataInsert never reads them itself, so a
        /// caller that stages values here must turn them into the tableValues text before the call.
        /// </summary>
        internal static Dictionary<String, String> DataInsertStrings = new Dictionary<String, String>();
        internal static Dictionary<String, int> DataInsertIntegers = new Dictionary<String, int>();
        internal static Dictionary<String, Double> DataInsertDoubles = new Dictionary<String, Double>();
        internal static Dictionary<String, Int64> DataInsertLongs = new Dictionary<String, Int64>();

        // Helper Variables to fetch Data from Database
        private static long dbnr;
        /// <summary>
        /// The Generate*ArticlesList methods overwrite these static fields for each row and then
        /// pass them to the Article constructor. For every nullable column the else branch resets
        /// the field to a default, so a value from an earlier row cannot be carried into a row
        /// where that column is null.
        /// </summary>
        private static long number;
        private static String isactive;
        private static String name;
        private static String description;
        private static int amount;
        /// <summary>
        /// These two fields act as a shared error buffer. Several methods put the text of a caught
        /// exception here, and after the reader and connection are closed they write it to Log once
        /// and reset both fields to empty. A non-blank message is the only signal that logging is
        /// pending.
        /// </summary>
        private static String logExMessage = String.Empty;
        private static String logExFulltext = String.Empty;
        /// <summary>
        /// DateTime.MinValue stands for "not modified". The modified field is set to it whenever
        /// either the modification date or the modifier column is null.
        /// </summary>
        private static DateTime created = DateTime.MinValue;
        private static DateTime modified = DateTime.MinValue;
        private static String createdby = String.Empty;
        private static String modifiedby = String.Empty;
        /// <summary>
        /// The inactive and all-articles lists use this field, with an empty-string default. The
        /// active list uses its own local variable, which defaults to "N/A" instead.
        /// </summary>
        private static String stockPlace = String.Empty;
        private static String eanGtin = String.Empty;
        private static Double weightNet = 0.00;
        private static Double weightGross = 0.00;
        private static Double weightTara = 0.00;
        private static Double lengthVal = 0.00;
        private static Double widthVal = 0.00;
        private static Double heightVal = 0.00;
        private static Double volumeVal = 0.00;
        /// <summary>
        /// When the ArticleMeasureUnit column is null, this field is set to "m" in all three
        /// Generate*ArticlesList methods.
        /// </summary>
        private static String measureUnit = String.Empty;
        private static int warnAmount = 0;
        private static int reorderLvl = 0;

        // Helper Variables
        public static Article newArticle;
        /// <summary>
        /// GetUserData replaces this object on every active user row. After the loop it holds the
        /// last active user in the order the database returned the rows.
        /// </summary>
        public static User weHaveAUser;
        public static bool UpdateRequired = false;

        // Version of required Database structure
        public static string RequiredDBversion  { get; set; }
        public static string SQLupdateDBstring  { get; set; }
        public static int NoOfItems             { get; set; }               // Helper variable, used as counter
        public static string CstNumber          { get; set; }               // Helper Variable, used to hold number of customer 
        public static string DtArticles         { get; set; }               // Helper Variable, used to hold number of delete table


        /// <summary>
        /// Assigns the connection strings and binds the commands to them, but opens nothing. For
        /// Access, providerString is joined directly to "Data Source=", so it has to carry its own
        /// trailing separator. For example, a providerString of "X;" and a dataSourceString of "D"
        /// produce "Provider=X;Data Source=D".
        /// </summary>
        internal static void Connect()
        {
            // conncect to DB files (mdb) or create new a MySQL connection

            if (StaticData.DBType == "MSAccess")
            {
                // Access connecting to MS Access Database
                con.ConnectionString = "Provider=" + StaticData.providerString + "Data Source=" + StaticData.dataSourceString;
                // Binding cmd here lets every later Access method set only CommandText and run
                // against con.
                cmd.Connection = con;
            }

            if (StaticData.DBType == "MySQL")
            {
                // A null or empty port is replaced with "3306" and written back into StaticData,
                // so later calls and any other readers of StaticData see the filled-in value.
                if (string.IsNullOrEmpty(StaticData.mySQLdbServerPort))
                { StaticData.mySQLdbServerPort = "3306"; }

                // Server, database, user and password are each wrapped in double quotes inside the
                // string, while the port is inserted unquoted. SslMode=Preferred makes the MySQL
                // client use TLS when the server offers it and fall back to an unencrypted link
                // when it does not.
                mySQLcon.ConnectionString = "Server=\"" + StaticData.mySQLdbServer + "\";Port= " + StaticData.mySQLdbServerPort + ";Database=\"" + StaticData.mySQLdbName + "\";Uid=\"" + StaticData.dbUserName + "\";Pwd=\"" + StaticData.dbUserPw + "\";SslMode=Preferred;";
                // Binding mySQLcmd here lets TableRead, DataUpdate and DataDelete set only
                // CommandText on the MySQL path.
                mySQLcmd.Connection = mySQLcon;
            }
        }

        /// <summary>
        /// Opens the shared connection and stores a sorted, row-limited SELECT without running it.
        /// Access takes the limit as TOP n before the column list, and MySQL takes it as LIMIT n at
        /// the end. For example, ("Log", "*", "LogDate DESC", 50) gives "SELECT TOP 50 * FROM Log
        /// ORDER BY LogDate DESC" for Access and "SELECT * FROM Log ORDER BY LogDate DESC LIMIT 50"
        /// for MySQL.
        /// </summary>
        internal static void TableReadSorted(string tableName, string selectPattern, string sortingOrder, int howManyLines)
        {
            // In practice Open is the step inside this try that can fail. The failure is shown to
            // the user, is not rethrown, and the method returns normally to its caller.
            try
            {
                if (StaticData.DBType == "MSAccess")
                {
                    con.Open();
                    cmd.CommandText = "SELECT TOP " + howManyLines.ToString() + " " + selectPattern + " FROM " + tableName + " ORDER BY " + sortingOrder;
                }

                if (StaticData.DBType == "MySQL")
                {
                    mySQLcon.Open();
                    mySQLcmd.CommandText = "SELECT " + selectPattern + " FROM " + tableName + " ORDER BY " + sortingOrder + " LIMIT " + howManyLines.ToString();
                }
            }
            catch (Exception ex)
            {
                // MethodBase.GetCurrentMethod() returns the running method, and its ToString gives
                // the return type, name and parameter types. That lets the user tell the two
                // TableReadSorted overloads apart in the message.
                MessageBox.Show(MethodBase.GetCurrentMethod()?.ToString() + ": " + ex.Message, "Error TableRead", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        /// <summary>
        /// In this overload sortingOrder comes before condition, and condition is inserted verbatim
        /// after WHERE. GenerateLogViewGrid depends on that order when it passes "LogDate DESC"
        /// third and the caller's event filter fourth.
        /// </summary>
        internal static void TableReadSorted(string tableName, string selectPattern, string sortingOrder, string condition, int results)
        {
            try
            {
                if (StaticData.DBType == "MSAccess")
                {
                    con.Open();
                    // Example for Access: ("Log", "*", "LogDate DESC", "LogLevel='Error'", 20)
                    // gives "SELECT TOP 20 * FROM Log WHERE LogLevel='Error' ORDER BY LogDate
                    // DESC".
                    cmd.CommandText = "SELECT TOP " + results.ToString() + " " + selectPattern + " FROM " + tableName + " WHERE " + condition + " ORDER BY " + sortingOrder;
                }

                if (StaticData.DBType == "MySQL")
                {
                    mySQLcon.Open();
                    // For MySQL the same arguments put the limit last: "... WHERE LogLevel='Error'
                    // ORDER BY LogDate DESC LIMIT 20", because LIMIT must follow ORDER BY.
                    mySQLcmd.CommandText = "SELECT " + selectPattern + " FROM " + tableName + " WHERE " + condition + " ORDER BY " + sortingOrder + " LIMIT " + results.ToString();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(MethodBase.GetCurrentMethod()?.ToString() + ": " + ex.Message, "Error TableRead", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        // Method to read Data from any table - WHOLE TABLE
        internal static void TableRead(string tableName, string selectPattern)
        {
            // Whole-table read with no WHERE or limit, used by the article, user and grid methods
            // below. Only the connection is opened here; the caller still has to execute a reader
            // and close it.
            try
            {
                if (StaticData.DBType == "MSAccess")
                {
                    con.Open();
                    cmd.CommandText = "SELECT " + selectPattern + " FROM " + tableName;
                }

                if (StaticData.DBType == "MySQL")
                {
                    mySQLcon.Open();
                    mySQLcmd.CommandText = "SELECT " + selectPattern + " FROM " + tableName;
                }
            }
            catch (Exception ex)
            {
               // Unlike the other overloads, how a failure is handled depends on
               // Login.ApplicationStart. While it is false, the user sees only the exception
               // message and the call returns.
               if( Login.ApplicationStart == false)
                {
                    MessageBox.Show(ex.Message, "Error TableRead", MessageBoxButton.OK, MessageBoxImage.Hand);
                }
                if (Login.ApplicationStart == true)
                {
                    // The dialog shows the exception type as well as its message, so a connection
                    // failure during start-up can be told apart from other errors.
                    MessageBox.Show("FATAL ERROR\nCan't connect to Database.\nShutting down MELVENIX.\n\n"+ex.GetType()+"\n\n"+ex.Message, "DATABASE ERROR", MessageBoxButton.OK, MessageBoxImage.Hand);
                    // Ends the process at once with exit code 1. No code after this call runs.
                    Environment.Exit(1);
                }
            }
        }
        // Method to read Data from any table - WHOLE TABLE, filtered by condition
        internal static void TableRead(string tableName, string selectPattern, string conditions)
        {
            // The conditions text goes after WHERE exactly as given, so the caller must pass a
            // complete SQL expression, with quoting, that both backends accept.
            try
            {
                if (StaticData.DBType == "MSAccess")
                {
                    con.Open();
                    cmd.CommandText = "SELECT " + selectPattern + " FROM " + tableName + " WHERE " + conditions;
                }

                if (StaticData.DBType == "MySQL")
                {
                    mySQLcon.Open();
                    mySQLcmd.CommandText = "SELECT " + selectPattern + " FROM " + tableName + " WHERE " + conditions;

                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error TableRead", MessageBoxButton.OK, MessageBoxImage.Hand);
            }

        }
        // Method to read Data from any table - TOP n, filtered by condition
        internal static void TableRead(string tableName, string selectPattern, string conditions, int topX)
        {
            // Adds a row limit to the filtered read. The limit is rendered as TOP for Access and
            // LIMIT for MySQL.
            try
            {
                if (StaticData.DBType == "MSAccess")
                { 
                    con.Open();
                    // Example: ("Article", "*", "ArticleIsActive='yes'", 10) gives "SELECT TOP 10
                    // * FROM Article WHERE ArticleIsActive='yes'".
                    cmd.CommandText = "SELECT TOP " + topX.ToString() + " " + selectPattern + " FROM " + tableName + " WHERE " + conditions;
                }

                if (StaticData.DBType == "MySQL")
                {
                    mySQLcon.Open();
                    // The same arguments on MySQL give "SELECT * FROM Article WHERE
                    // ArticleIsActive='yes' LIMIT 10".
                    mySQLcmd.CommandText = "SELECT " + selectPattern + " FROM " + tableName + " WHERE " + conditions + " LIMIT " + topX.ToString();
                }
                    
                
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error TableRead", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }
        // Method to read Data from any table - TOP n
        internal static void TableRead(string tableName, string selectPattern, int topX)
        {
            // Limits an unfiltered read to topX rows. For example, topX 25 gives "SELECT TOP 25 *
            // FROM Article" on Access and "SELECT * FROM Article LIMIT 25" on MySQL.
            try
            {
                if (StaticData.DBType == "MSAccess")
                {
                    con.Open();
                    cmd.CommandText = "SELECT TOP " + topX.ToString() + " " + selectPattern + " FROM " + tableName;
                }

                if (StaticData.DBType == "MySQL")
                {
                    mySQLcon.Open();
                    mySQLcmd.CommandText = "SELECT " + selectPattern + " FROM " + tableName + " LIMIT " + topX.ToString();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error TableRead", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        // Method to get Data from database by condition
        internal static void TableSearch(string tableName, string selectPattern, string selectCondition)
        {
            // Builds the same text as the three-argument TableRead but has no try. An exception
            // from Open reaches the caller instead of being shown in a message box here.
            if (StaticData.DBType == "MSAccess")
            {
                con.Open();
                cmd.CommandText = "SELECT " + selectPattern + " FROM " + tableName + " WHERE " + selectCondition;
            }
            if (StaticData.DBType == "MySQL")
            {
                mySQLcon.Open();
                mySQLcmd.CommandText = "SELECT " + selectPattern + " FROM " + tableName + " WHERE " + selectCondition;
            }
        }


        // Method to write data into any table
        internal static void DataInsert(string tableName, string tableFields, string tableValues)
        {
            // On Access the INSERT is run immediately inside a try. Column names and values are
            // placed between parentheses exactly as given, so both strings must list the same
            // number of items in the same order.
            if (StaticData.DBType == "MSAccess")
            {
                try
                {
                    con.Open();
                    cmd.CommandText = "INSERT INTO " + tableName + " (" + tableFields + ") VALUES (" + tableValues + ")";
                    // ExecuteNonQuery runs the INSERT on the connection opened just above.
                    cmd.ExecuteNonQuery();
                    // MainWindow.gotError is set here only on the Access path. The MySQL branch
                    // below leaves it untouched.
                    MainWindow.gotError=false;
                    
                }
                catch (Exception ex)
                {
                    // The full exception text goes to the log as detail, and the shorter message
                    // goes into the dialog below.
                    Log.Write(Log.Level.Error, "Error tying to create new article.\n"+MethodBase.GetCurrentMethod()?.ToString() + ": " + ex.Message, ex.ToString());
                    MessageBox.Show(ex.Message, "Error writing to DB!", MessageBoxButton.OK, MessageBoxImage.Hand);
                    MainWindow.gotError = true;
                }
               
                // Placed outside the try, so the connection is closed whether the insert succeeded
                // or failed.
                CloseCon();
            }

            if (StaticData.DBType == "MySQL")
            {
                // Builds the same INSERT text as the Access branch and hands it to
                // DBMySQL.DoExecNonQ to run.
                DBMySQL.DoExecNonQ("INSERT INTO " + tableName + " (" + tableFields + ") VALUES (" + tableValues + ")");
            }

            // The staging dictionaries are cleared after either backend has run, even if the
            // insert failed.
            DataInsertStrings.Clear();
            DataInsertDoubles.Clear();
            DataInsertIntegers.Clear();
            DataInsertLongs.Clear();
        }

        // Method to write data into any table - update 
        internal static void DataUpdate(string tableName, string updateValues, string updateCondition)
        {
            
            // Runs the UPDATE at once with no try. A failure propagates to the caller, and the
            // connection is left open on success. Example: ("Article", "ArticleAmountInStock=5",
            // "ArticleNr=1001") gives "UPDATE Article SET ArticleAmountInStock=5 WHERE
            // ArticleNr=1001".
            if (StaticData.DBType == "MSAccess")
            {
                con.Open();
                cmd.CommandText = "UPDATE " + tableName + " SET " + updateValues + " WHERE " + updateCondition;
                cmd.ExecuteNonQuery();
            }

            if (StaticData.DBType == "MySQL")
            {
                // Because the connection stays open after this method returns, the caller has to
                // call CloseCon before any other method here opens the same shared connection.
                mySQLcon.Open();
                mySQLcmd.CommandText = "UPDATE " + tableName + " SET " + updateValues + " WHERE " + updateCondition;
                mySQLcmd.ExecuteNonQuery();
                
            }
        }

        // Method to write data into any table - delete
        internal static void DataDelete(string tableName, string delCondition)
        {
            
            // Runs the DELETE at once with no try, and the connection stays open until CloseCon.
            // Example: ("Article", "ArticleNr=1001") gives "DELETE FROM Article WHERE
            // ArticleNr=1001".
            if (StaticData.DBType == "MSAccess")
            {
                con.Open();
                cmd.CommandText = "DELETE FROM " + tableName + " WHERE " + delCondition;
                cmd.ExecuteNonQuery();
            }

            if (StaticData.DBType == "MySQL")
            {
                // As with DataUpdate, the MySQL connection opened here stays open after the
                // statement runs.
                mySQLcon.Open();
                mySQLcmd.CommandText = "DELETE FROM " + tableName + " WHERE " + delCondition;
                mySQLcmd.ExecuteNonQuery();
            }
        }


        // All Methods beyond this point are specialized
        // Methods to Read in specialized Data
        // Active Article data
        public static void ActiveArticleDataList()  // Create two lists or one dictionary (<number,name>) of available articles in the stock
        {
            // Clear before populating
            Article.shortArticleList.Clear();
            // Both collections are emptied first, so a failed read leaves them empty rather than
            // holding results from an earlier call.
            Nr.Clear();

            // No Connect call comes before this, so the method depends on a connection string set
            // by an earlier Connect.
            TableRead("Article", "*");
            if (StaticData.DBType == "MSAccess")
            {
                reader = cmd.ExecuteReader();
                while (reader.Read())
                {
                    // The comparison is exact and case-sensitive, so "Yes" or "YES" does not count
                    // as active. A null flag becomes "" through DBNull.ToString() and is skipped
                    // as well.
                    if (reader["ArticleIsActive"].ToString() == "yes")
                    {
                        // Convert.ToInt64 accepts the column whether the provider returns it as
                        // int or long, so both backends produce the same key type. `as String`
                        // yields null when the name column is DBNull.
                        Article.shortArticleList.Add(Convert.ToInt64(reader["ArticleNr"]), reader["ArticleName"] as String);
                    }
                }
            }

            if (StaticData.DBType == "MySQL")
            {
                mySQLreader = mySQLcmd.ExecuteReader();
                while (mySQLreader.Read())
                {
                    if (mySQLreader["ArticleIsActive"].ToString() == "yes")
                    {
                        Article.shortArticleList.Add(Convert.ToInt64(mySQLreader["ArticleNr"]), mySQLreader["ArticleName"] as String);
                    }
                }
            }

            // The reader is closed before the connection because the connection is still in use
            // while a reader is open on it.
            CloseReader();
            CloseCon();
        }
        // Inactive Article data
        public static void InActiveArticleDataList()     // Create two lists or one dictionary (<number,name>) of inactive articles
        {
            // Clear before populating
            Article.shortArticleList.Clear();
            Nr.Clear();

            // Reads the whole table and filters on the client side, the same way as
            // ActiveArticleDataList.
            TableRead("Article", "*");
            if (StaticData.DBType == "MSAccess")
            {
                reader = cmd.ExecuteReader();
                while (reader.Read())
                {
                    // Only rows whose flag is exactly "no" are kept. Rows with a null or any other
                    // flag value appear in neither the active nor the inactive list.
                    if (reader["ArticleIsActive"].ToString() == "no")
                    {
                        Article.shortArticleList.Add(Convert.ToInt64(reader["ArticleNr"]), reader["ArticleName"] as String);
                    }
                }
            }

            if (StaticData.DBType == "MySQL")
            {
                mySQLreader = mySQLcmd.ExecuteReader();
                while (mySQLreader.Read())
                {
                    if (mySQLreader["ArticleIsActive"].ToString() == "no")
                    {
                        Article.shortArticleList.Add(Convert.ToInt64(mySQLreader["ArticleNr"]), mySQLreader["ArticleName"] as String);
                    }
                }
            }

            CloseReader();
            CloseCon();
        }
        // All Articles data
        public static void AllArticleDataList()     // Create two lists or one dictionary (<number,name>) of all articles
        {
            // Clear before populating
            Article.shortArticleList.Clear();
            Nr.Clear();

            // Unlike the active and inactive short lists, this method calls Connect itself, so it
            // works even if no earlier call has set the connection string.
            Connect();
            TableRead("Article", "*");
            if (StaticData.DBType == "MSAccess")
            {
                try
                {
                    // If ExecuteReader fails, the catch closes both reader and connection and
                    // returns. shortArticleList then stays empty, because it was cleared above.
                    reader = cmd.ExecuteReader();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "Error while reading articles from DB", MessageBoxButton.OK, MessageBoxImage.Hand);
                    CloseReader();
                    CloseCon();
                    return;
                }
                while (reader.Read())
                {
                    // No flag check here, so every row is added whatever its ArticleIsActive
                    // value.
                    Article.shortArticleList.Add(Convert.ToInt64(reader["ArticleNr"]), reader["ArticleName"] as String);
                }
            }

            if (StaticData.DBType == "MySQL")
            {
                try
                {
                    mySQLreader = mySQLcmd.ExecuteReader();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "Error while reading articles from DB", MessageBoxButton.OK, MessageBoxImage.Hand);
                    CloseReader();
                    CloseCon();
                    return;
                }
                while (mySQLreader.Read())
                {
                    Article.shortArticleList.Add(Convert.ToInt64(mySQLreader["ArticleNr"]), mySQLreader["ArticleName"] as String);
                }
            }

            CloseReader();
            CloseCon();
        }
        // All Active Articles, including all fields
        public static void GenerateActiveArticlesList()     // Create list of active articles
        {
            // Clear before populating
            Article.ArtCol.Clear();

            // Like ActiveArticleDataList, this method does not call Connect and depends on an
            // earlier call having set the connection string.
            TableRead("Article", "*");
            if (StaticData.DBType == "MSAccess")
            {
                // Read from Table and fill complex dictionary
                reader = cmd.ExecuteReader();
                while (reader.Read())
                {
                    if (reader["ArticleIsActive"].ToString() == "yes")
                    {
                        try
                        {
                            // The local storage location defaults to "N/A" when the column is
                            // null. The inactive and all-articles lists use an empty string in
                            // that case.
                            String storageLocation = String.Empty;
                            // On Access, ArticleDBID and ArticleNr are unboxed as int and widened
                            // into long fields. Unboxing needs the exact boxed type, so a column
                            // that comes back as another numeric type throws InvalidCastException,
                            // which the row's catch handles.
                            dbnr = (int)reader["ArticleDBID"];
                            isactive = (String)reader["ArticleIsActive"];
                            // Convert.ToDateTime accepts a DateTime value or a parseable string. A
                            // null creation date throws and sends the row to the catch.
                            created = Convert.ToDateTime(reader["ArticleCreatedOnDateTime"]);
                            createdby = (String)reader["ArticleCreatedBy"];
                            number = (int)reader["ArticleNr"];
                            if (reader["ArticleEANGTIN"] != System.DBNull.Value)
                            {
                                eanGtin = (String)reader["ArticleEANGTIN"];
                            }
                            else { eanGtin = String.Empty; }
                            // Name and description are cast with no DBNull check, so a null in
                            // either column throws and the whole row goes to the catch.
                            name = (String)reader["ArticleName"];
                            description = (String)reader["ArticleDescription"];
                            if (reader["ArticleStockPlace"] != System.DBNull.Value)
                            {
                                storageLocation = (String)reader["ArticleStockPlace"];
                            }
                            else
                            {
                                storageLocation = "N/A";
                            }
                            // The stock amount is also cast directly to int on Access. The MySQL
                            // branch handles null and parses the value as text instead.
                            amount = (int)reader["ArticleAmountInStock"];
                            // Modification data is used only when both date and user are present.
                            // For example, a row with a date but no user gets MinValue and "" for
                            // both.
                            if ((reader["ArticleModifiedOnDateTime"] != System.DBNull.Value) && (reader["ArticleModifiedBy"] != System.DBNull.Value))
                            {
                                modified = Convert.ToDateTime(reader["ArticleModifiedOnDateTime"]);
                                modifiedby = (String)reader["ArticleModifiedBy"];
                            }
                            else { modified = DateTime.MinValue; modifiedby = ""; }
                            // Each (Double) unbox needs the provider to return a double. A null
                            // becomes 0.00, while a column of another numeric type throws and
                            // sends the row to the catch.
                            if (reader["ArticleWeightNet"] != System.DBNull.Value)
                            {
                                weightNet = (Double)reader["ArticleWeightNet"];
                            }
                            else { weightNet = 0.00; }
                            if (reader["ArticleWeightGross"] != System.DBNull.Value)
                            {
                                weightGross = (Double)reader["ArticleWeightGross"];
                            }
                            else { weightGross = 0.00; }
                            if (reader["ArticleWeightTara"] != System.DBNull.Value)
                            {
                                weightTara = (Double)reader["ArticleWeightTara"];
                            }
                            else { weightTara = 0.00; }
                            if (reader["ArticleLength"] != System.DBNull.Value)
                            {
                                lengthVal = (Double)reader["ArticleLength"];
                            }
                            else { lengthVal = 0.00; }
                            if (reader["ArticleWidth"] != System.DBNull.Value)
                            {
                                widthVal = (Double)reader["ArticleWidth"];
                            }
                            else { widthVal = 0.00; }
                            if (reader["ArticleHeight"] != System.DBNull.Value)
                            {
                                heightVal = (Double)reader["ArticleHeight"];
                            }
                            else { heightVal = 0.00; }
                            if (reader["ArticleVolume"] != System.DBNull.Value)
                            {
                                volumeVal = (Double)reader["ArticleVolume"];
                            }
                            else { volumeVal = 0.00; }
                            if (reader["ArticleMeasureUnit"] != System.DBNull.Value)
                            {
                                measureUnit = (String)reader["ArticleMeasureUnit"];
                            }
                            else { measureUnit = "m"; }
                            // Warning and reorder levels default to 0 when null. As int unboxes,
                            // they need an Int32 value from the provider.
                            if (reader["ArticleAmountWarning"] != System.DBNull.Value)
                            {
                                warnAmount = (int)reader["ArticleAmountWarning"];
                            }
                            else { warnAmount = 0; }
                            if (reader["ArticleAmountReorderLevel"] != System.DBNull.Value)
                            {
                                reorderLvl = (int)reader["ArticleAmountReorderLevel"];
                            }
                            else { reorderLvl = 0; }
                            // The constructor takes 22 positional values, with the modification
                            // pair placed before the article number. The fields must stay in this
                            // exact order.
                            newArticle = new Article(dbnr, isactive, created, createdby, modified, modifiedby, number, eanGtin, name, description, amount, storageLocation, weightNet, weightGross, weightTara, lengthVal, widthVal, heightVal, volumeVal, measureUnit, warnAmount, reorderLvl);
                            // Articles are keyed by the article number, not by the database ID.
                            Article.ArtCol.Add(number, newArticle);
                        }
                        // catch exceptions beyond Read()
                        catch (Exception ex)
                        {
                            // This handler writes the log entry straight away and returns, so rows
                            // after the failing one are not added to ArtCol.
                            logExMessage = MethodBase.GetCurrentMethod()?.ToString() + ": " + ex.Message;
                            logExFulltext = MethodBase.GetCurrentMethod()?.ToString() + ": " + ex.ToString();
                            Log.Write(Log.Level.Error, logExMessage, logExFulltext);
                            MessageBox.Show(ex.Message, "Error GenerateActiveArticlesList", MessageBoxButton.OK, MessageBoxImage.Hand);
                            return;
                        }

                    }
                }
            }

            if (StaticData.DBType == "MySQL")
            {
                // The MySQL branch repeats the Access mapping but reads ArticleDBID as long and
                // converts the article number and amount through their text form.
                mySQLreader = mySQLcmd.ExecuteReader();
                while (mySQLreader.Read())
                {
                    if (mySQLreader["ArticleIsActive"].ToString() == "yes")
                    {
                        try
                        {
                            String storageLocation = String.Empty;
                            dbnr = (long)mySQLreader["ArticleDBID"];
                            isactive = (String)mySQLreader["ArticleIsActive"];
                            created = Convert.ToDateTime(mySQLreader["ArticleCreatedOnDateTime"]);
                            createdby = (String)mySQLreader["ArticleCreatedBy"];
                            long articleNumber;
                            // The article number is parsed from the column's text, so any column
                            // type that prints as a whole number is accepted whatever its boxed
                            // type. Text such as "12a" fails the parse and shows a message.
                            if (long.TryParse(mySQLreader["ArticleNr"].ToString(), out articleNumber))
                            {
                                number = articleNumber;
                            }
                            else
                            {
                                MessageBox.Show("Error reading ArticleNr from DB", MethodBase.GetCurrentMethod().ToString(), MessageBoxButton.OK, MessageBoxImage.Hand);
                            }
                            if (mySQLreader["ArticleEANGTIN"] != System.DBNull.Value)
                            {
                                eanGtin = (String)mySQLreader["ArticleEANGTIN"];
                            }
                            else { eanGtin = String.Empty; }
                            name = (String)mySQLreader["ArticleName"];
                            description = (String)mySQLreader["ArticleDescription"];
                            if (mySQLreader["ArticleStockPlace"] != System.DBNull.Value)
                            {
                                storageLocation = (String)mySQLreader["ArticleStockPlace"];
                            }
                            else
                            {
                                storageLocation = "N/A";
                            }
                            // A null amount becomes 0. Otherwise the text is parsed, so "42" gives
                            // 42, while "4.5" fails the parse and shows a message box.
                            if (mySQLreader["ArticleAmountInStock"] == System.DBNull.Value)
                            {
                                amount = 0;
                            }
                            else
                            {
                                int amountInStock;
                                if (int.TryParse(mySQLreader["ArticleAmountInStock"].ToString(), out amountInStock))
                                {
                                    amount = amountInStock;
                                }
                                else
                                {
                                    MessageBox.Show("Error reading Amount from DB", MethodBase.GetCurrentMethod().ToString(), MessageBoxButton.OK, MessageBoxImage.Hand);
                                }
                            }
                            if ((mySQLreader["ArticleModifiedOnDateTime"] != System.DBNull.Value) && (mySQLreader["ArticleModifiedBy"] != System.DBNull.Value))
                            {
                                modified = Convert.ToDateTime(mySQLreader["ArticleModifiedOnDateTime"]);
                                modifiedby = (String)mySQLreader["ArticleModifiedBy"];
                            }
                            else { modified = DateTime.MinValue; modifiedby = ""; }
                            if (mySQLreader["ArticleWeightNet"] != System.DBNull.Value)
                            {
                                weightNet = (Double)mySQLreader["ArticleWeightNet"];
                            }
                            else { weightNet = 0.00; }
                            if (mySQLreader["ArticleWeightGross"] != System.DBNull.Value)
                            {
                                weightGross = (Double)mySQLreader["ArticleWeightGross"];
                            }
                            else { weightGross = 0.00; }
                            if (mySQLreader["ArticleWeightTara"] != System.DBNull.Value)
                            {
                                weightTara = (Double)mySQLreader["ArticleWeightTara"];
                            }
                            else { weightTara = 0.00; }
                            if (mySQLreader["ArticleLength"] != System.DBNull.Value)
                            {
                                lengthVal = (Double)mySQLreader["ArticleLength"];
                            }
                            else { lengthVal = 0.00; }
                            if (mySQLreader["ArticleWidth"] != System.DBNull.Value)
                            {
                                widthVal = (Double)mySQLreader["ArticleWidth"];
                            }
                            else { widthVal = 0.00; }
                            if (mySQLreader["ArticleHeight"] != System.DBNull.Value)
                            {
                                heightVal = (Double)mySQLreader["ArticleHeight"];
                            }
                            else { heightVal = 0.00; }
                            if (mySQLreader["ArticleVolume"] != System.DBNull.Value)
                            {
                                volumeVal = (Double)mySQLreader["ArticleVolume"];
                            }
                            else { volumeVal = 0.00; }
                            if (mySQLreader["ArticleMeasureUnit"] != System.DBNull.Value)
                            {
                                measureUnit = (String)mySQLreader["ArticleMeasureUnit"];
                            }
                            else { measureUnit = "m"; }
                            if (mySQLreader["ArticleAmountWarning"] != System.DBNull.Value)
                            {
                                // On MySQL these two levels are still unboxed directly as int,
                                // unlike the amount, which is parsed from text.
                                warnAmount = (int)mySQLreader["ArticleAmountWarning"];
                            }
                            else { warnAmount = 0; }
                            if (mySQLreader["ArticleAmountReorderLevel"] != System.DBNull.Value)
                            {
                                reorderLvl = (int)mySQLreader["ArticleAmountReorderLevel"];
                            }
                            else { reorderLvl = 0; }
                            newArticle = new Article(dbnr, isactive, created, createdby, modified, modifiedby, number, eanGtin, name, description, amount, storageLocation, weightNet, weightGross, weightTara, lengthVal, widthVal, heightVal, volumeVal, measureUnit, warnAmount, reorderLvl);
                            // Same key as the Access branch: the parsed article number.
                            Article.ArtCol.Add(number, newArticle);

                        }
                        // catch exceptions beyond Read()
                        catch (Exception ex)
                        {
                            logExMessage = MethodBase.GetCurrentMethod()?.ToString() + ": " + ex.Message;
                            logExFulltext = MethodBase.GetCurrentMethod()?.ToString() + ": " + ex.ToString();
                            Log.Write(Log.Level.Error, logExMessage, logExFulltext);
                            MessageBox.Show(ex.Message, "Error GenerateActiveArticlesList", MessageBoxButton.OK, MessageBoxImage.Hand);
                            return;
                        }
                    }
                }
            }
            // always closer reader and connection
            CloseReader();
            // On a normal finish the reader is closed before the shared connection.
            CloseCon();
        }

        // All Inactive Articles, including all fields
        public static void GenerateInactiveArticlesList()     // Create list of inactive articles
        {
            // Clear before populating
            Article.ArtCol.Clear();

            // Calls Connect first, so the method does not depend on an earlier caller having set
            // the connection string.
            Connect();
            TableRead("Article", "*");
            if (StaticData.DBType == "MSAccess")
            {
                // Read from Table and fill complex dictionary
                reader = cmd.ExecuteReader();
                while (reader.Read())
                {
                    if (reader["ArticleIsActive"].ToString() == "no")
                    {
                        try
                        {
                            dbnr = (int)reader["ArticleDBID"];
                            isactive = (String)reader["ArticleIsActive"];
                            created = Convert.ToDateTime(reader["ArticleCreatedOnDateTime"]);
                            createdby = (String)reader["ArticleCreatedBy"];
                            number = (int)reader["ArticleNr"];
                            if (reader["ArticleEANGTIN"] != System.DBNull.Value)
                            {
                                eanGtin = (String)reader["ArticleEANGTIN"];
                            }
                            else { eanGtin = String.Empty; }
                            name = (String)reader["ArticleName"];
                            description = (String)reader["ArticleDescription"];
                            // A missing stock place becomes an empty string here, not the "N/A"
                            // used by the active list.
                            if (reader["ArticleStockPlace"] != System.DBNull.Value)
                            {
                                stockPlace = (String)reader["ArticleStockPlace"];
                            }
                            else { stockPlace = String.Empty; }
                            amount = (int)reader["ArticleAmountInStock"];
                            if ((reader["ArticleModifiedOnDateTime"] != System.DBNull.Value) && (reader["ArticleModifiedBy"] != System.DBNull.Value))
                            {
                                modified = Convert.ToDateTime(reader["ArticleModifiedOnDateTime"]);
                                modifiedby = (String)reader["ArticleModifiedBy"];
                            }
                            else { modified = DateTime.MinValue; modifiedby = ""; }
                            if (reader["ArticleWeightNet"] != System.DBNull.Value)
                            {
                                weightNet = (Double)reader["ArticleWeightNet"];
                            }
                            else { weightNet = 0.00; }
                            if (reader["ArticleWeightGross"] != System.DBNull.Value)
                            {
                                weightGross = (Double)reader["ArticleWeightGross"];
                            }
                            else { weightGross = 0.00; }
                            if (reader["ArticleWeightTara"] != System.DBNull.Value)
                            {
                                weightTara = (Double)reader["ArticleWeightTara"];
                            }
                            else { weightTara = 0.00; }
                            if (reader["ArticleLength"] != System.DBNull.Value)
                            {
                                lengthVal = (Double)reader["ArticleLength"];
                            }
                            else { lengthVal = 0.00; }
                            if (reader["ArticleWidth"] != System.DBNull.Value)
                            {
                                widthVal = (Double)reader["ArticleWidth"];
                            }
                            else { widthVal = 0.00; }
                            if (reader["ArticleHeight"] != System.DBNull.Value)
                            {
                                heightVal = (Double)reader["ArticleHeight"];
                            }
                            else { heightVal = 0.00; }
                            if (reader["ArticleVolume"] != System.DBNull.Value)
                            {
                                volumeVal = (Double)reader["ArticleVolume"];
                            }
                            else { volumeVal = 0.00; }
                            if (reader["ArticleMeasureUnit"] != System.DBNull.Value)
                            {
                                measureUnit = (String)reader["ArticleMeasureUnit"];
                            }
                            else { measureUnit = "m"; }
                            if (reader["ArticleAmountWarning"] != System.DBNull.Value)
                            {
                                warnAmount = (int)reader["ArticleAmountWarning"];
                            }
                            else { warnAmount = 0; }
                            if (reader["ArticleAmountReorderLevel"] != System.DBNull.Value)
                            {
                                reorderLvl = (int)reader["ArticleAmountReorderLevel"];
                            }
                            else { reorderLvl = 0; }
                            newArticle = new Article(dbnr, isactive, created, createdby, modified, modifiedby, number, eanGtin, name, description, amount, stockPlace, weightNet, weightGross, weightTara, lengthVal, widthVal, heightVal, volumeVal, measureUnit, warnAmount, reorderLvl);
                            Article.ArtCol.Add(number, newArticle);
                        }
                        // catch exceptions beyond Read()
                        catch (Exception ex)
                        {
                            // Unlike the active list, this handler does not return. It records the
                            // error, shows it and moves on to the next row, so only the text of
                            // the last failing row is still in the buffer when logging happens
                            // after the loop.
                            logExMessage = MethodBase.GetCurrentMethod()?.ToString() + ": " + ex.Message;
                            logExFulltext = MethodBase.GetCurrentMethod()?.ToString() + ": " + ex.ToString();
                            MessageBox.Show(MethodBase.GetCurrentMethod()?.ToString() + ": " + ex.Message, "Error GenerateInactiveArticleList", MessageBoxButton.OK, MessageBoxImage.Hand);
                        }
                    }
                }
            }

            if (StaticData.DBType == "MySQL")
            {
                mySQLreader = mySQLcmd.ExecuteReader();
                while (mySQLreader.Read())
                {
                    if (mySQLreader["ArticleIsActive"].ToString() == "no")
                    {
                        try
                        {
                            dbnr = (long)mySQLreader["ArticleDBID"];
                            isactive = (String)mySQLreader["ArticleIsActive"];
                            created = Convert.ToDateTime(mySQLreader["ArticleCreatedOnDateTime"]);
                            createdby = (String)mySQLreader["ArticleCreatedBy"];
                            // Here the MySQL article number is unboxed directly as long instead of
                            // being parsed from text, so the column has to come back as a 64-bit
                            // integer.
                            number = (long)mySQLreader["ArticleNr"];
                            if (mySQLreader["ArticleEANGTIN"] != System.DBNull.Value)
                            {
                                eanGtin = (String)mySQLreader["ArticleEANGTIN"];
                            }
                            else { eanGtin = String.Empty; }
                            name = (String)mySQLreader["ArticleName"];
                            description = (String)mySQLreader["ArticleDescription"];
                            if (mySQLreader["ArticleStockPlace"] != System.DBNull.Value)
                            {
                                stockPlace = (String)mySQLreader["ArticleStockPlace"];
                            }
                            else { stockPlace = String.Empty; }
                            // Null amounts become 0, and other values are parsed from text as in
                            // the active list.
                            if (mySQLreader["ArticleAmountInStock"] == System.DBNull.Value)
                            {
                                amount = 0;
                            }
                            else
                            {
                                int amountInStock;
                                if (int.TryParse(mySQLreader["ArticleAmountInStock"].ToString(), out amountInStock))
                                {
                                    amount = amountInStock;
                                }
                                else
                                {
                                    MessageBox.Show("Error reading Amount from DB", MethodBase.GetCurrentMethod().ToString(), MessageBoxButton.OK, MessageBoxImage.Hand);
                                }
                            }
                            if ((mySQLreader["ArticleModifiedOnDateTime"] != System.DBNull.Value) && (mySQLreader["ArticleModifiedBy"] != System.DBNull.Value))
                            {
                                modified = Convert.ToDateTime(mySQLreader["ArticleModifiedOnDateTime"]);
                                modifiedby = (String)mySQLreader["ArticleModifiedBy"];
                            }
                            else { modified = DateTime.MinValue; modifiedby = ""; }
                            if (mySQLreader["ArticleWeightNet"] != System.DBNull.Value)
                            {
                                weightNet = (Double)mySQLreader["ArticleWeightNet"];
                            }
                            else { weightNet = 0.00; }
                            if (mySQLreader["ArticleWeightGross"] != System.DBNull.Value)
                            {
                                weightGross = (Double)mySQLreader["ArticleWeightGross"];
                            }
                            else { weightGross = 0.00; }
                            if (mySQLreader["ArticleWeightTara"] != System.DBNull.Value)
                            {
                                weightTara = (Double)mySQLreader["ArticleWeightTara"];
                            }
                            else { weightTara = 0.00; }
                            if (mySQLreader["ArticleLength"] != System.DBNull.Value)
                            {
                                lengthVal = (Double)mySQLreader["ArticleLength"];
                            }
                            else { lengthVal = 0.00; }
                            if (mySQLreader["ArticleWidth"] != System.DBNull.Value)
                            {
                                widthVal = (Double)mySQLreader["ArticleWidth"];
                            }
                            else { widthVal = 0.00; }
                            if (mySQLreader["ArticleHeight"] != System.DBNull.Value)
                            {
                                heightVal = (Double)mySQLreader["ArticleHeight"];
                            }
                            else { heightVal = 0.00; }
                            if (mySQLreader["ArticleVolume"] != System.DBNull.Value)
                            {
                                volumeVal = (Double)mySQLreader["ArticleVolume"];
                            }
                            else { volumeVal = 0.00; }
                            if (mySQLreader["ArticleMeasureUnit"] != System.DBNull.Value)
                            {
                                measureUnit = (String)mySQLreader["ArticleMeasureUnit"];
                            }
                            else { measureUnit = "m"; }
                            if (mySQLreader["ArticleAmountWarning"] != System.DBNull.Value)
                            {
                                warnAmount = (int)mySQLreader["ArticleAmountWarning"];
                            }
                            else { warnAmount = 0; }
                            if (mySQLreader["ArticleAmountReorderLevel"] != System.DBNull.Value)
                            {
                                reorderLvl = (int)mySQLreader["ArticleAmountReorderLevel"];
                            }
                            else { reorderLvl = 0; }
                            newArticle = new Article(dbnr, isactive, created, createdby, modified, modifiedby, number, eanGtin, name, description, amount, stockPlace, weightNet, weightGross, weightTara, lengthVal, widthVal, heightVal, volumeVal, measureUnit, warnAmount, reorderLvl);
                            Article.ArtCol.Add(number, newArticle);
                        }
                        // catch exceptions beyond Read()
                        catch (Exception ex)
                        {
                            logExMessage = MethodBase.GetCurrentMethod()?.ToString() + ": " + ex.Message;
                            logExFulltext = MethodBase.GetCurrentMethod()?.ToString() + ": " + ex.ToString();
                            MessageBox.Show(MethodBase.GetCurrentMethod()?.ToString() + ": " + ex.Message, "Error GenerateInactiveArticleList", MessageBoxButton.OK, MessageBoxImage.Hand);
                        }
                    }
                }
            }

            // Close ResultSet and Connection
            CloseReader();
            CloseCon();

            // Write Log to database in case exception occured in while loop
            if (!String.IsNullOrWhiteSpace(logExMessage))
            {
                Log.Write(Log.Level.Error, logExMessage, logExFulltext);
                logExMessage = "";
                logExFulltext = "";
            }
        }
        // All Articles, including all fields
        public static void GenerateAllArticlesList()     // Create list of all articles
        {
            // Clear before populating
            Article.ArtCol.Clear();

            // Builds ArtCol from every row, active or not, using the same column mapping as the
            // two filtered lists.
            Connect();
            TableRead("Article", "*");
            if (StaticData.DBType == "MSAccess")
            {
                // Read from Table and fill complex dictionary
                try
                {
                    // A failure to execute the query is shown with the full exception text, logged
                    // and ends the method, leaving ArtCol empty after the Clear above.
                    reader = cmd.ExecuteReader();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message + "\n" + ex.ToString(), "Error GenerateAllARticlesList()", MessageBoxButton.OK, MessageBoxImage.Hand);
                    Log.Write(Log.Level.Error, ex.Message, ex.ToString());
                    return;
                }
                // No active-flag test is made; every row that maps without an exception is added.
                while (reader.Read())
                {
                    try
                    {
                        dbnr = (int)reader["ArticleDBID"];
                        isactive = (String)reader["ArticleIsActive"];
                        created = Convert.ToDateTime(reader["ArticleCreatedOnDateTime"]);
                        createdby = (String)reader["ArticleCreatedBy"];
                        number = (int)reader["ArticleNr"];
                        if (reader["ArticleEANGTIN"] != System.DBNull.Value)
                        {
                            eanGtin = (String)reader["ArticleEANGTIN"];
                        }
                        else { eanGtin = String.Empty; }
                        name = (String)reader["ArticleName"];
                        description = (String)reader["ArticleDescription"];
                        if (reader["ArticleStockPlace"] != System.DBNull.Value)
                        {
                            stockPlace = (String)reader["ArticleStockPlace"];
                        }
                        else { stockPlace = String.Empty; }
                        amount = (int)reader["ArticleAmountInStock"];
                        if ((reader["ArticleModifiedOnDateTime"] != System.DBNull.Value) && (reader["ArticleModifiedBy"] != System.DBNull.Value))
                        {
                            modified = Convert.ToDateTime(reader["ArticleModifiedOnDateTime"]);
                            modifiedby = (String)reader["ArticleModifiedBy"];
                        }
                        else { modified = DateTime.MinValue; modifiedby = String.Empty; }
                        if (reader["ArticleWeightNet"] != System.DBNull.Value)
                        {
                            weightNet = (Double)reader["ArticleWeightNet"];
                        }
                        else { weightNet = 0.00; }
                        if (reader["ArticleWeightGross"] != System.DBNull.Value)
                        {
                            weightGross = (Double)reader["ArticleWeightGross"];
                        }
                        else { weightGross = 0.00; }
                        if (reader["ArticleWeightTara"] != System.DBNull.Value)
                        {
                            weightTara = (Double)reader["ArticleWeightTara"];
                        }
                        else { weightTara = 0.00; }
                        if (reader["ArticleLength"] != System.DBNull.Value)
                        {
                            lengthVal = (Double)reader["ArticleLength"];
                        }
                        else { lengthVal = 0.00; }
                        if (reader["ArticleWidth"] != System.DBNull.Value)
                        {
                            widthVal = (Double)reader["ArticleWidth"];
                        }
                        else { widthVal = 0.00; }
                        if (reader["ArticleHeight"] != System.DBNull.Value)
                        {
                            heightVal = (Double)reader["ArticleHeight"];
                        }
                        else { heightVal = 0.00; }
                        if (reader["ArticleVolume"] != System.DBNull.Value)
                        {
                            volumeVal = (Double)reader["ArticleVolume"];
                        }
                        else { volumeVal = 0.00; }
                        if (reader["ArticleMeasureUnit"] != System.DBNull.Value)
                        {
                            measureUnit = (String)reader["ArticleMeasureUnit"];
                        }
                        else { measureUnit = "m"; }
                        if (reader["ArticleAmountWarning"] != System.DBNull.Value)
                        {
                            warnAmount = (int)reader["ArticleAmountWarning"];
                        }
                        else { warnAmount = 0; }
                        if (reader["ArticleAmountReorderLevel"] != System.DBNull.Value)
                        {
                            reorderLvl = (int)reader["ArticleAmountReorderLevel"];
                        }
                        else { reorderLvl = 0; }
                        newArticle = new Article(dbnr, isactive, created, createdby, modified, modifiedby, number, eanGtin, name, description, amount, stockPlace, weightNet, weightGross, weightTara, lengthVal, widthVal, heightVal, volumeVal, measureUnit, warnAmount, reorderLvl);
                        Article.ArtCol.Add(number, newArticle);
                    }
                    // catch exception beyond Read()
                    catch (Exception ex)
                    {
                        // Records the error and continues with the next row, so one bad row does
                        // not stop the rest from loading.
                        logExMessage = MethodBase.GetCurrentMethod()?.ToString() + ": " + ex.Message;
                        logExFulltext = MethodBase.GetCurrentMethod()?.ToString() + ": " + ex.ToString();
                        MessageBox.Show(ex.Message + "\n" + ex.ToString(), "Error GenerateAllArticlesList", MessageBoxButton.OK, MessageBoxImage.Hand);
                    }
                }
            }
            
            if (StaticData.DBType == "MySQL")
            {
                try
                {
                    // The MySQL branch handles an ExecuteReader failure the same way, but shows
                    // only the message in the dialog.
                    mySQLreader = mySQLcmd.ExecuteReader();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "Error GenerateAllARticlesList()", MessageBoxButton.OK, MessageBoxImage.Hand);
                    Log.Write(Log.Level.Error, ex.Message, ex.ToString());
                    return;
                }
                while (mySQLreader.Read())
                {
                    try
                    {
                        dbnr = (long)mySQLreader["ArticleDBID"];
                        isactive = (String)mySQLreader["ArticleIsActive"];
                        created = Convert.ToDateTime(mySQLreader["ArticleCreatedOnDateTime"]);
                        createdby = (String)mySQLreader["ArticleCreatedBy"];
                        // ArticleNr is unboxed directly as long, as in the inactive list.
                        number = (long)mySQLreader["ArticleNr"];
                        if (mySQLreader["ArticleEANGTIN"] != System.DBNull.Value)
                        {
                            eanGtin = (String)mySQLreader["ArticleEANGTIN"];
                        }
                        else { eanGtin = String.Empty; }
                        name = (String)mySQLreader["ArticleName"];
                        description = (String)mySQLreader["ArticleDescription"];
                        if (mySQLreader["ArticleStockPlace"] != System.DBNull.Value)
                        {
                            stockPlace = (String)mySQLreader["ArticleStockPlace"];
                        }
                        else { stockPlace = String.Empty; }
                        if (mySQLreader["ArticleAmountInStock"] == System.DBNull.Value)
                        {
                            amount = 0;
                        }
                        else
                        {
                            int amountInStock;
                            if (int.TryParse(mySQLreader["ArticleAmountInStock"].ToString(), out amountInStock))
                            {
                                amount = amountInStock;
                            }
                            else
                            {
                                MessageBox.Show("Error reading Amount from DB", MethodBase.GetCurrentMethod().ToString(), MessageBoxButton.OK, MessageBoxImage.Hand);
                            }
                        }
                        if ((mySQLreader["ArticleModifiedOnDateTime"] != System.DBNull.Value) && (mySQLreader["ArticleModifiedBy"] != System.DBNull.Value))
                        {
                            modified = Convert.ToDateTime(mySQLreader["ArticleModifiedOnDateTime"]);
                            modifiedby = (String)mySQLreader["ArticleModifiedBy"];
                        }
                        else { modified = DateTime.MinValue; modifiedby = String.Empty; }
                        if (mySQLreader["ArticleWeightNet"] != System.DBNull.Value)
                        {
                            weightNet = (Double)mySQLreader["ArticleWeightNet"];
                        }
                        else { weightNet = 0.00; }
                        if (mySQLreader["ArticleWeightGross"] != System.DBNull.Value)
                        {
                            weightGross = (Double)mySQLreader["ArticleWeightGross"];
                        }
                        else { weightGross = 0.00; }
                        if (mySQLreader["ArticleWeightTara"] != System.DBNull.Value)
                        {
                            weightTara = (Double)mySQLreader["ArticleWeightTara"];
                        }
                        else { weightTara = 0.00; }
                        if (mySQLreader["ArticleLength"] != System.DBNull.Value)
                        {
                            lengthVal = (Double)mySQLreader["ArticleLength"];
                        }
                        else { lengthVal = 0.00; }
                        if (mySQLreader["ArticleWidth"] != System.DBNull.Value)
                        {
                            widthVal = (Double)mySQLreader["ArticleWidth"];
                        }
                        else { widthVal = 0.00; }
                        if (mySQLreader["ArticleHeight"] != System.DBNull.Value)
                        {
                            heightVal = (Double)mySQLreader["ArticleHeight"];
                        }
                        else { heightVal = 0.00; }
                        if (mySQLreader["ArticleVolume"] != System.DBNull.Value)
                        {
                            volumeVal = (Double)mySQLreader["ArticleVolume"];
                        }
                        else { volumeVal = 0.00; }
                        if (mySQLreader["ArticleMeasureUnit"] != System.DBNull.Value)
                        {
                            measureUnit = (String)mySQLreader["ArticleMeasureUnit"];
                        }
                        else { measureUnit = "m"; }
                        if (mySQLreader["ArticleAmountWarning"] != System.DBNull.Value)
                        {
                            warnAmount = (int)mySQLreader["ArticleAmountWarning"];
                        }
                        else { warnAmount = 0; }
                        if (mySQLreader["ArticleAmountReorderLevel"] != System.DBNull.Value)
                        {
                            reorderLvl = (int)mySQLreader["ArticleAmountReorderLevel"];
                        }
                        else { reorderLvl = 0; }
                        newArticle = new Article(dbnr, isactive, created, createdby, modified, modifiedby, number, eanGtin, name, description, amount, stockPlace, weightNet, weightGross, weightTara, lengthVal, widthVal, heightVal, volumeVal, measureUnit, warnAmount, reorderLvl);
                        // Keyed by article number, as in the other two full lists.
                        Article.ArtCol.Add(number, newArticle);
                    }
                    // catch exception beyond Read()
                    catch (Exception ex)
                    {
                        logExMessage = MethodBase.GetCurrentMethod()?.ToString() + ": " + ex.Message;
                        logExFulltext = MethodBase.GetCurrentMethod()?.ToString() + ": " + ex.ToString();
                        MessageBox.Show(ex.Message, "Error GenerateAllArticlesList", MessageBoxButton.OK, MessageBoxImage.Hand);
                    }
                }
            }

            // Close ResultSet and Connection
            CloseReader();
            CloseCon();

            // Write Log to database in case exception occured in while loop
            if (!String.IsNullOrWhiteSpace(logExMessage))
            {
                // At most one log entry is written per call, holding the last row error recorded
                // in the loop.
                Log.Write(Log.Level.Error, logExMessage, logExFulltext);
                logExMessage = "";
                logExFulltext = "";
            }
        }

        // Method to fill datagrid
        internal static void FillGrid()
        {
            // Loads the whole Article table into dtTable through the standard read sequence.
            Connect();
            TableRead("Article", "*");

            try
            {
                if (StaticData.DBType == "MSAccess")
                {
                    reader = cmd.ExecuteReader();
                    // DataTable.Load adds the reader's rows to whatever dtTable already holds.
                    // When the table has a primary key, rows with matching keys are merged
                    // instead, and the reader is read to its end.
                    dtTable.Load(reader);

                }

                if (StaticData.DBType == "MySQL")
                {
                    mySQLreader = mySQLcmd.ExecuteReader();
                    dtTable.Load(mySQLreader);

                }


            }
            catch (Exception ex)
            {
                // The error is only recorded here and is written to the log after the reader and
                // connection have been closed.
                logExMessage = ex.Message;
                logExFulltext = ex.ToString();
                MessageBox.Show(ex.Message, "Error FillGrid", MessageBoxButton.OK, MessageBoxImage.Hand);

            }
            CloseReader();
            CloseCon();
            // Write Log to database in case exception occured in while loop
            if (!String.IsNullOrWhiteSpace(logExMessage))
            {
                Log.Write(Log.Level.Error, logExMessage, logExFulltext);
                logExMessage = "";
                logExFulltext = "";
            }


        }
        /// <summary>
        /// Same as FillGrid() but passes condition to the three-argument TableRead. The text must
        /// be a complete WHERE expression such as "ArticleIsActive='no'".
        /// </summary>
        internal static void FillGrid(String condition)
        {
            Connect();
            TableRead("Article", "*", condition);
            try
            {
                if (StaticData.DBType == "MSAccess")
                {
                    reader = cmd.ExecuteReader();
                    dtTable.Load(reader);
                }

                if (StaticData.DBType == "MySQL")
                {
                    mySQLreader = mySQLcmd.ExecuteReader();
                    dtTable.Load(mySQLreader);

                }
            }
            catch (Exception ex)
            {
                logExMessage = ex.Message;
                logExFulltext = ex.ToString();
                MessageBox.Show(ex.Message, "Error FillGrid", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
            CloseReader();
            CloseCon();
            // Write Log to database in case exception occured in while loop
            if (!String.IsNullOrWhiteSpace(logExMessage))
            {
                Log.Write(Log.Level.Error, logExMessage, logExFulltext);
                logExMessage = "";
                logExFulltext = "";
            }


        }
        /// <summary>
        /// Loads at most topX article rows, limited with TOP or LIMIT according to the backend.
        /// </summary>
        internal static void FillGrid(int topX)
        {
            Connect();
            TableRead("Article", "*", topX);
            try
            {
                if (StaticData.DBType == "MSAccess")
                {
                    reader = cmd.ExecuteReader();
                    dtTable.Load(reader);
                }

                if (StaticData.DBType == "MySQL")
                {
                    mySQLreader = mySQLcmd.ExecuteReader();
                    dtTable.Load(mySQLreader);

                }
            }
            catch (Exception ex)
            {
                logExMessage = ex.Message;
                logExFulltext = ex.ToString();
                MessageBox.Show(ex.Message, "Error FillGrid", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
            CloseReader();
            CloseCon();
            // Write Log to database in case exception occured in while loop
            if (!String.IsNullOrWhiteSpace(logExMessage))
            {
                Log.Write(Log.Level.Error, logExMessage, logExFulltext);
                logExMessage = "";
                logExFulltext = "";
            }


        }
        /// <summary>
        /// Applies both the filter and the row limit. For example, (\"ArticleAmountInStock&lt;5\",
        /// 10) gives "SELECT TOP 10 * FROM Article WHERE ArticleAmountInStock&lt;5" on Access.
        /// </summary>
        internal static void FillGrid(String condition, int getTopX)
        {
            Connect();
            TableRead("Article", "*", condition, getTopX);
            try
            {
                if (StaticData.DBType == "MSAccess")
                {
                    reader = cmd.ExecuteReader();
                    dtTable.Load(reader);
                }

                if (StaticData.DBType == "MySQL")
                {
                    mySQLreader = mySQLcmd.ExecuteReader();
                    dtTable.Load(mySQLreader);

                }
            }
            catch (Exception ex)
            {
                logExMessage = ex.Message;
                logExFulltext = ex.ToString();
                MessageBox.Show(ex.Message, "Error FillGrid", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
            CloseReader();
            CloseCon();
            // Write Log to database in case exception occured in while loop
            if (!String.IsNullOrWhiteSpace(logExMessage))
            {
                Log.Write(Log.Level.Error, logExMessage, logExFulltext);
                logExMessage = "";
                logExFulltext = "";
            }


        }

        // Method to fill log data into datagrid
        internal static void GenerateLogViewGrid(int howManyLines)
        {
            Connect();
            // The Log table is read newest first, so howManyLines 50 loads the 50 most recent
            // entries by LogDate into logTable.
            TableReadSorted("Log", "*", "LogDate DESC", howManyLines);
            
            try
            {
                if (StaticData.DBType == "MSAccess")
                {
                    reader = cmd.ExecuteReader();
                    logTable.Load(reader);
                }

                if (StaticData.DBType == "MySQL")
                {
                    mySQLreader = mySQLcmd.ExecuteReader();
                    logTable.Load(mySQLreader);
                }
            }
            catch (Exception ex)
            {
                logExMessage = ex.Message;
                logExFulltext = ex.ToString();
                MessageBox.Show(ex.Message, "Error GenerateLogViewGrid", MessageBoxButton.OK, MessageBoxImage.Hand);

            }
            CloseReader();
            CloseCon();

            // Write Log to database in case exception occured in while loop
            if (!String.IsNullOrWhiteSpace(logExMessage))
            {
                Log.Write(Log.Level.Error, logExMessage, logExFulltext);
                logExMessage = "";
                logExFulltext = "";
            }
        }
        // Method to fill log data into datagrid - specify log event
        internal static void GenerateLogViewGrid(string logEvent, int results)
        {
            Connect();
            // logEvent is passed as the WHERE condition, so it has to be a full expression, while
            // "LogDate DESC" is the sort order. For example, ("LogLevel='Error'", 20) loads the 20
            // newest matching entries.
            TableReadSorted("Log", "*", "LogDate DESC", logEvent, results);
            try
            {
                if (StaticData.DBType == "MSAccess")
                {
                    reader = cmd.ExecuteReader();
                    logTable.Load(reader);
                }

                if (StaticData.DBType == "MySQL")
                {
                    mySQLreader = mySQLcmd.ExecuteReader();
                    logTable.Load(mySQLreader);
                }
            }
            catch (Exception ex)
            {
                logExMessage = ex.Message;
                logExFulltext = ex.ToString();
                MessageBox.Show(ex.Message, "Error GenerateLogViewGrid", MessageBoxButton.OK, MessageBoxImage.Hand);

            }
            CloseReader();
            CloseCon();

            // Write Log to database in case exception occured in while loop
            if (!String.IsNullOrWhiteSpace(logExMessage))
            {
                Log.Write(Log.Level.Error, logExMessage, logExFulltext);
                logExMessage = "";
                logExFulltext = "";
            }
        }
        // Generate data from User Table
        public static void GetUserData()
        {
            // The dictionary is cleared before connecting, so it is empty if the read fails.
            UserLogin.Clear();
            try
            {
                // Connect and the whole-table read are inside this try, so any failure from them
                // or from the row loop reaches the catch below.
                Connect();
                TableRead("Users", "*");

                if (StaticData.DBType == "MSAccess")
                {
                    reader = cmd.ExecuteReader();
                    while (reader.Read())
                    {
                        // Only rows whose flag is exactly "yes" become login entries. Inactive
                        // users are left out of UserLogin and are never assigned to weHaveAUser.
                        if (reader["UserIsActive"].ToString() == "yes")
                        {
                            // Dictionary.Add throws on a duplicate user name, and on a null name
                            // produced by `as String` from DBNull. Either case reaches the catch,
                            // which shows the error and shuts the application down.
                            UserLogin.Add(reader["UserName"] as String, reader["UserPW"] as String);
                            String username = reader["UserName"] as String;
                            String userRole = reader["RoleName"] as String;
                            // A new User is built from the name and role on every active row,
                            // replacing the previous one.
                            weHaveAUser = new User(username, userRole);
                        }
                    }
                }

                if (StaticData.DBType == "MySQL")
                {
                    mySQLreader = mySQLcmd.ExecuteReader();
                    while (mySQLreader.Read())
                    {
                        if (mySQLreader["UserIsActive"].ToString() == "yes")
                        {
                            UserLogin.Add(mySQLreader["UserName"] as String, mySQLreader["UserPW"] as String);
                            String username = mySQLreader["UserName"] as String;
                            String userRole = mySQLreader["RoleName"] as String;
                            weHaveAUser = new User(username, userRole);
                        }
                    }
                }
            }
            catch (Exception ex)
            {

                MessageBox.Show(MethodBase.GetCurrentMethod()?.ToString() + ": " + ex.Message, "Error while connecting to database", MessageBoxButton.OK, MessageBoxImage.Hand);
                // Application.Current.Shutdown asks the WPF application to end after any failure
                // while loading users.
                Application.Current.Shutdown();
            }
            // The reader and connection are closed after the try, whether it succeeded or failed.
            CloseReader();
            CloseCon();

        }

        // This method will open reader as per database type
        // It should be used together with CloseReader()
        internal static void OpenReader()
        {
            // Executes the command stored by a preceding TableRead and moves to the first row, so
            // ReadField can be used at once. The return value of Read is not checked, so the query
            // should return at least one row, and only that first row is reachable through
            // ReadField.
            if (StaticData.DBType == "MSAccess")
            {
                reader = cmd.ExecuteReader();
                reader.Read();
            }

            if (StaticData.DBType == "MySQL")
            {
                mySQLreader = mySQLcmd.ExecuteReader();
                mySQLreader.Read();
            }
        }

        // This method allows to read value from DB using FieldName string as input
        internal static string ReadField(string dbField)
        {
            // Returns the named column of the current row as text. A null column gives "", since
            // DBNull.ToString() returns an empty string, and an unknown column name makes the
            // reader throw.
            if (StaticData.DBType == "MSAccess")
            {
                return reader[dbField].ToString();
            }

            if (StaticData.DBType == "MySQL")
            {
                return mySQLreader[dbField].ToString();
            }

            // Returned only when DBType matches neither backend, so callers get the literal text
            // "Error" instead of a field value.
            return "Error";
        }


        // This method closes DB reader as per database type
        // Should be used together with OpenReader()
        internal static void CloseReader()       // Closing reader as per database type
        {
            // The null check covers the time before the first ExecuteReader on this backend, when
            // no reader has been created yet.
            if (StaticData.DBType == "MSAccess")
            {
                if (reader != null)
                {
                    reader.Close();
                }
            }

            if (StaticData.DBType == "MySQL")
            {
                if (mySQLreader != null)
                {
                    mySQLreader.Close();
                }
            }
        }
        
        
        // This method closes the DB connection
        internal static void CloseCon()  // Closing connection as per database type
        {
            // ADO.NET lets Close be called on a connection that is already closed without raising
            // an error, so callers can call this after any sequence, including one whose open
            // failed.
            if (StaticData.DBType == "MSAccess")
            {
                con.Close();
                
            }

            if (StaticData.DBType == "MySQL")
            {
                mySQLcon.Close();
                
            }
        }
    }
}
