using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Xml;

namespace ZALRONIX {
	static class XmlHandler {
		/// <summary>
		/// Writes the articles whose numbers are in DataExport.exportToXML into the export file
		/// in the given folder, one element for each article and one child for each property.
		/// </summary>
		internal static void WriteXML(string path) {
			DB.GenerateAllArticlesList();

			XmlWriterSettings settings = new XmlWriterSettings { Indent = true };
			using (XmlWriter writer = XmlWriter.Create(Path.Combine(path, StaticData.XmlExportFile + ".xml"), settings)) {
				writer.WriteStartElement("Articles");
				foreach (int number in DataExport.exportToXML) {
					if (Article.ArtCol.TryGetValue(number, out Article article)) {
						writer.WriteStartElement("Article");
						foreach (PropertyInfo property in typeof(Article).GetProperties()) {
							writer.WriteElementString(property.Name, Convert.ToString(property.GetValue(article), CultureInfo.InvariantCulture));
						}
						writer.WriteEndElement();
					}
				}
				writer.WriteEndElement();
			}
		}
	}
}
