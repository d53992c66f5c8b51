/*
 * Writes log entries as rows of the database table Log through DB.DataInsert. The three Write
 * overloads differ only in how many text columns they fill. Each stamps the local time as
 * yyyy-MM-dd HH:mm:ss, records StaticData.wmsUserName as the user and stores the level by its enum
 * name. Every text passes through Escape before being placed in single quotes. Each overload
 * closes the DB connection before and after the insert, shows a message box if the insert throws,
 * and returns true in every case.
 */
using System;
using System.Windows.Forms;
using System.Reflection;

namespace ZALRONIX
{
    static class Log
    {
        /// <summary>
        /// Writes a log entry into the database
        /// </summary>
        /// <param name="level"></param>
        /// <param name="shortLogText"></param>
        public static bool Write(Level level, string shortLogText)
        {
            // The column order must match the order of the values built on the next line.
            string columns = "LogDate, LogUser, LogTextShort, LogLevelText";
            // For example, Level.Warning is stored as the text Warning, and a null text from
            // Escape concatenates as empty, giving ''.
            string values = "'" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "','" + Escape(StaticData.wmsUserName) + "','" + Escape(shortLogText) + "','" + level.ToString() + "'";

            try
            {
                DB.CloseCon();
                DB.DataInsert("Log", columns, values);
                DB.CloseCon();
            }
            catch(Exception ex)
            {
                MessageBox.Show("Error while writing log!\n" + MethodBase.GetCurrentMethod() + ": " + ex.Message, "Logging error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                DB.CloseCon();
            }
            finally
            {
                // The finally block closes the connection again after both the success and the
                // failure path.
                DB.CloseCon();
            }
            return true;
        }

        public static bool Write(Level level, string shortText, string longText)
        {
            string columns = "LogDate, LogUser, LogTextShort, LogTextLong, LogLevelText";
            string values = "'" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "','" + Escape(StaticData.wmsUserName) + "','" + Escape(shortText) + "','" + Escape(longText) + "','" + level.ToString() + "'";
            
            try
            {
                DB.CloseCon();
                DB.DataInsert("Log", columns, values);
                DB.CloseCon();
            }
            catch (Exception ex)
            {
                DB.CloseCon();
                MessageBox.Show("Error while writing log!\n" + MethodBase.GetCurrentMethod() + ": " + ex.Message, "Logging error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            finally
            {
                DB.CloseCon();
            }
            return true;
        }

        public static bool Write(Level level, string shortText, string longText, string optionalText)
        {
            string columns = "LogDate, LogUser, LogTextShort, LogTextLong, LogTextOptional, LogLevelText";
            string values = "'" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "','" + Escape(StaticData.wmsUserName) + "','" + Escape(shortText) + "','" + Escape(longText) + "','" + Escape(optionalText) + "','" + level.ToString() + "'";

            try
            {
                DB.CloseCon();
                DB.DataInsert("Log", columns, values);
                DB.CloseCon();
            }
            catch (Exception ex)
            {
                DB.CloseCon();
                MessageBox.Show("Error while writing log!\n" + MethodBase.GetCurrentMethod() + ": " + ex.Message, "Logging error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            finally
            {
                DB.CloseCon();
            }
            return true;
        }

        /// <summary>
        /// Makes a text safe to be placed inside an SQL string literal
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        internal static string Escape(string text)
        {
            // Null is passed back unchanged, and string concatenation in Write then treats it as
            // empty.
            if (text == null) return null;
            // Backslashes are doubled only for MySQL, where a backslash starts an escape inside
            // string literals, so one backslash becomes two there. For MSAccess it stays as it is.
            if (StaticData.DBType == "MySQL") text = text.Replace("\\", "\\\\");
            // A doubled quote stays inside the literal; for example, it's becomes it''s.
            return text.Replace("'", "''");
        }

        public static bool Read()
        {
            return true;
        }

        public static bool ListAllEntries()
        {
            return true;
        }

        public static bool ListLogEntries()
        {
            return true;
        }

        public static bool ListWarningEntries()
        {
            return true;
        }

        public static bool ListErrorEntries()
        {
            return true;
        }

        public static bool ListCriticalEntries()
        {
            return true;
        }



        /// <summary>
        /// Stored in the log by name, not by number. The members after DevMess take 1 to 6 in
        /// declaration order.
        /// </summary>
        public enum Level
        {
            DevMess = 0,
            Application,
            Log,
            Warning,
            Error,
            Critical,
            Information

        }
    }
}
