/*
 * Reads the database config file line by line, copying key=value settings into StaticData and the
 * credentials into this class. It then passes non-blank credentials on to StaticData and builds
 * the provider string from the database type. If the file is missing, or reading it throws, a
 * message box is shown and the application is asked to shut down.
 */
using System;
using System.IO;
using System.Windows;

namespace ZALRONIX {
	static class BootReadDBConfig {
		public static string DbUserName {
			get {
				return dbUserName;
			}
			set {
				dbUserName = value;
			}
		}
		public static string DbUserPW {
			get {
				return dbUserPW;
			}
			set {
				dbUserPW = value;
			}
		}

		static string dbUserName = string.Empty;
		static string dbUserPW = string.Empty;

		public static void GetData() {
			try {
				// Shutdown does not end this method, so after it the credential and provider steps
				// below still run.
				if (!File.Exists(StaticData.DBconfigFile)) {
					System.Windows.Forms.MessageBox.Show("File " + StaticData.DBconfigFile + " not found!\nCan't start the application.\nPlease contact your administrator!",
						"Fatal Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);

					Application.Current.Shutdown();
				}
				else {
					FileInfo finf = new FileInfo(StaticData.DBconfigFile);

					StreamReader sr = finf.OpenText();
					string s;
					// A key matches anywhere in a line, and the value is all the text after the
					// first '='. For example, "Type=MSAccess" yields MSAccess, and a later line
					// with the same key overwrites an earlier one.
					while ((s = sr.ReadLine()) != null) {
						//for all database types
						if (s.Contains("Type=")) {
							StaticData.DBType = s.Substring(s.IndexOf('=') + 1);
						}

						//for MySQL Server database
						if (s.Contains("MySQLServer=")) {
							StaticData.mySQLdbServer = s.Substring(s.IndexOf('=') + 1);
						}

						if (s.Contains("MySQLServerPort=")) {
							StaticData.mySQLdbServerPort = s.Substring(s.IndexOf('=') + 1);
						}

						if (s.Contains("MySQLDBName=")) {
							StaticData.mySQLdbName = s.Substring(s.IndexOf('=') + 1);
						}
						//end for MySQL Server database


						//for MS ACCESS database

						if (s.Contains("Path=")) {
							StaticData.dataSourceString = s.Substring(s.IndexOf('=') + 1);
							// For "C:\Data\stock.accdb", the last segment gives the name
							// stock.accdb and the rest gives C:\Data. accdbPath is built with +=,
							// so it is appended to whatever value it already held.
							string[] splittedPathString = StaticData.dataSourceString.Split('\\');
							StaticData.accdbName = splittedPathString[splittedPathString.Length - 1];

							for (int i = 0; i < splittedPathString.Length - 1; i++) {
								StaticData.accdbPath += (i > 0 ? "\\" : string.Empty) + splittedPathString[i];
							}
						}

						if (s.Contains("ACCDBbackupLocation=")) {
							StaticData.accdBackupPath = s.Substring(s.IndexOf('=') + 1);
						}
						//end for MS ACCESS database


						//for all database types, credentials

						if (s.Contains("UserName=")) {
							DbUserName = s.Substring(s.IndexOf('=') + 1);
						}

						if (s.Contains("UserPW=")) {
							DbUserPW = s.Substring(s.IndexOf('=') + 1);
						}
						//end for all database types, credentials

						if (StaticData.DBType == "MSAccess") {
							// This runs after every line, so an unset backup folder takes the
							// database folder, yet a later ACCDBbackupLocation line still replaces
							// it.
							if(string.IsNullOrEmpty(StaticData.accdBackupPath)){ 
								StaticData.accdBackupPath = StaticData.accdbPath;
							}								
						}
					}

					sr.Dispose();

					//set some variables in StaticData
					StaticData.accdbBackupFile = StaticData.accdbName + ".bak";
				}

				// A blank or whitespace-only entry leaves StaticData's existing value in place,
				// because IsNullOrWhiteSpace also covers empty strings.
				if (!string.IsNullOrEmpty(DbUserName) && !string.IsNullOrWhiteSpace(DbUserName)) {
					StaticData.dbUserName = DbUserName;
				}

				if (!string.IsNullOrEmpty(DbUserPW) && !string.IsNullOrWhiteSpace(DbUserPW)) {
					StaticData.dbUserPw = DbUserPW;
				}

				//set the providerString in staticdata
				StaticData.providerString = GetProviderString(StaticData.DBType);
			}
			catch (Exception ex) {
				System.Windows.Forms.MessageBox.Show("File " + StaticData.DBconfigFile + " could not be read!\nCan't start the application.\nPlease contact your administrator!\n\n" + ex.Message,
							"Fatal Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
				Application.Current.Shutdown();
			}
		}

		/// <summary>
		/// Any type other than "MSAccess" or "SQL", including null, returns an empty string.
		/// </summary>
		public static string GetProviderString(string dbtype) {
			string temp = string.Empty;
			switch (dbtype) {
				case "MSAccess":
					temp = "Microsoft.ACE.OLEDB.12.0;";
					break;
				case "SQL":
					temp = "SQLOLEDB;";
					break;
			}
			return temp;
		}
	}
}
