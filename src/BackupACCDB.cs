/*
 * Copies the database file named in shared static data into the backup folder and logs the result.
 * CreateCopy overwrites one fixed-name backup file on each call, while DatabaseUpdateCopy writes a
 * copy whose name carries the current time. On a failed copy, both methods log the error and
 * return without logging success.
 */
using System;
using System.IO;

namespace ZALRONIX {
	static class BackupACCDB {
		internal static void CreateCopy() {
			// The path is the backup folder, a backslash, then the backup file name, which is
			// overwritten on each backup.
			string backupFile = StaticData.accdBackupPath + @"\" + StaticData.accdbBackupFile;

			try {
				File.Copy(StaticData.dataSourceString, backupFile, true);
			}
			catch (Exception ex) {
				Log.Write(Log.Level.Error, ex.Message, "ACCDB Backup could not be created: " + backupFile);
				return;
			}

			string logEntry = "ACCDB Backup created: " + backupFile + " / " + DateTime.Now.ToString();
			Log.Write(Log.Level.Application, logEntry);
		}

		internal static void DatabaseUpdateCopy() {
			// Month, day, hour, minute and second are padded to two digits by "d2", so 5 becomes
			// 05 and the names sort by time. Two calls within the same second produce the same
			// name, and the second copy overwrites the first.
			string backupFile = StaticData.accdBackupPath + @"\" + "Backup_during_update_" +
				DateTime.Now.Year.ToString() + "-" + DateTime.Now.Month.ToString("d2") + "-" + DateTime.Now.Day.ToString("d2") + "_" +
				DateTime.Now.Hour.ToString("d2") + DateTime.Now.Minute.ToString("d2") + DateTime.Now.Second.ToString("d2") + ".accdb";

			try {
				File.Copy(StaticData.dataSourceString, backupFile, true);
			}
			catch (Exception ex) {
				Log.Write(Log.Level.Error, ex.Message, "ACCDB Backup could not be created: " + backupFile);
				return;
			}

			string logEntry = "ACCDB Backup created before updating database to V" + StaticData.RequiredDBversion.ToString() + ": " + backupFile + " / " + DateTime.Now.ToString();
			Log.Write(Log.Level.Application, logEntry);
		}
	}
}
