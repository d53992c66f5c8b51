/*
 * Holds the shared export selections. GenerateXmlList parses each selected article number to int
 * and appends it to the XML list, showing a message box for each one that fails. It adds without
 * clearing first, so ClearXmlList empties the list between runs.
 */
using System.Collections.Generic;

namespace ZALRONIX {
	static class DataExport {
		public static List<string> SelectedArtNrForExport = new List<string>();
		public static List<int> exportToXML = new List<int>();

		internal static void GenerateXmlList() {
			foreach (string s in SelectedArtNrForExport) {
				if (int.TryParse(s, out int val)) {
					exportToXML.Add(val);
				}
				else {
					System.Windows.Forms.MessageBox.Show(s, "Could not convert to int for Export List", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
				}
			}
		}

		internal static void ClearXmlList() {
			if (exportToXML != null) {
				exportToXML.Clear();
			}
		}
	}
}
