/*
 * Lets the user choose a folder and export to XML. The text box holds the folder, and every edit
 * copies it into xmlExportPath. Export checks that the folder exists, calls XmlHandler.WriteXML,
 * then clears both shared DataExport lists and closes the window; the close button clears them
 * too.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using Forms = System.Windows.Forms;


namespace ZALRONIX {
	public partial class DataExportWindow : Window {
		string xmlExportPath;
		public string XmlExportPath {
			get { return xmlExportPath; }
			set { xmlExportPath = value; }
		}

		public DataExportWindow() {
			InitializeComponent();
			// This starts at the parent of the working directory, so a working directory of
			// C:\App\bin gives C:\App.
			this.TxtXmlExportLocation.Text = Path.GetDirectoryName(Directory.GetCurrentDirectory());
		}


		private void BtnOpenFileDialog_Click(object sender, RoutedEventArgs e) {
			try {
				  //at first set the start folder
			Forms.FolderBrowserDialog openFileDlg = new Forms.FolderBrowserDialog {
				SelectedPath = Path.GetDirectoryName(Directory.GetCurrentDirectory())
			};

			//open dialog box
			openFileDlg.ShowDialog();

			// The dialog result is not checked, so the box takes whatever SelectedPath holds once
			// the dialog closes.
			TxtXmlExportLocation.Text = openFileDlg.SelectedPath;
			}
			catch (Exception ex) {
				Log.Write(Log.Level.Error, "Error", MethodBase.GetCurrentMethod()?.ToString() + ": " + ex.Message, ex.ToString());
				MessageBox.Show(MethodBase.GetCurrentMethod()?.ToString() + ": " + ex.Message, "Error");
			}
		}

		private void BtnExportAsXML_Click(object sender, RoutedEventArgs e) {
			this.xmlExportPath = this.TxtXmlExportLocation.Text;			

			// A missing folder keeps the window and both lists as they are, so the user can
			// correct the path.
			if (!Directory.Exists(xmlExportPath)) {
				MessageBox.Show("This file path does not exist!", "Error", MessageBoxButton.OK, MessageBoxImage.Hand);
				return;
			}

			//write the export to XML
			XmlHandler.WriteXML(this.xmlExportPath);

			//clear the lists
			DataExport.SelectedArtNrForExport.Clear();
			DataExport.exportToXML.Clear();

			this.Close();
		}

		private void BtnCloseDataExportwindow_Click(object sender, RoutedEventArgs e) {
			DataExport.SelectedArtNrForExport.Clear();
			DataExport.exportToXML.Clear();
			this.Close();
		}

		private void TxtXmlExportLocation_TextChanged(object sender, TextChangedEventArgs e) {
			this.xmlExportPath = this.TxtXmlExportLocation.Text;
		}
	}
}
