/*
 * Fills the About window's two labels once, in the constructor: one with the program version taken
 * from shared static data, the other with a fixed notice and credit text.
 */
using System.Windows;

namespace ZALRONIX {
	public partial class About : Window {
		public About() {
			InitializeComponent();

			// This must follow InitializeComponent, which creates the named labels; the newline
			// puts the update line on a second row of the label.
			lblVersion.Content = "Version " + StaticData.programVersion + "\nLast update: 2020-07-02";
			// The notice carries hard line breaks, so the label shows it wrapped exactly as
			// written rather than by its own layout.
			lblVersionText.Content = "(c) 2019, 2020 by John Sample\n" +
				"This software product is provided by the author 'as is' and 'with all faults.'\n" +
				"The author makes no representations or warranties of any kind concerning the\n" +
				"safety, suitability, inaccuracies, typographical errors, or other harmful com-\n" +
				"ponents of this product.There are inherent dangers in the use of any software,\n" +
				"and you are solely responsible for determining whether this software product\n" +
				"is compatible with your equipment and other software installed on your equip-\n" +
				"ment. You are also solely responsible for the protection of your equipment\n" +
				"and backup of your data, and the author(s) will not be liable for any damages\n" +
				"you may suffer in connection with using this application.\n\n" +
				" Icon Credit: Icons made by Freepik from https://www.flaticon.com";
		}
	}
}
