using System.IO;
using System.Xml;
using System.Xml.Xsl;
using System.Windows.Forms;
using System.Reflection;

namespace NorvoLix
{
	/// <summary>
	///  Report generato in formato HTML
	/// </summary>
	public class AirComfortHTMLReportBuilder : AirComfortXMLReportBuilder
	{
		/// <summary>
		/// The path and base name are kept and only the extension changes: "log.rdf" becomes
		/// "log.html".
		/// </summary>
		public AirComfortHTMLReportBuilder(string fileName, AirComfortInfo director) : base(fileName, director)
		{
			_FileName = Path.ChangeExtension(_FileName, ".html");
		}

		/// <summary>
		/// Transforms the XML from BuildXML with an XSLT embedded in the assembly. If the resource
		/// is not found, nothing is written and _Serialized is left unchanged. On any exception a
		/// partly written file is deleted, _Serialized is cleared and the error is passed on.
		/// </summary>
		public override void Serialize()
		{
			Stream outfile = null;
			Stream xsltFile = null;
			XmlReader xsltReader = null;
			XmlDocument xmlDoc = null;
			XmlNodeReader reader = null;

			try
			{
				// The name is the namespace plus folder plus file name, so renaming or moving the
				// .xslt makes this return null.
				xsltFile = Assembly.GetExecutingAssembly().GetManifestResourceStream("NorvoLix.Xslt.AirHTMLReportTransformation.xslt");
				if (xsltFile != null)
				{
					XmlReaderSettings settings = new XmlReaderSettings();
					settings.DtdProcessing = DtdProcessing.Parse;
					xsltReader = XmlReader.Create(xsltFile, settings);
					if (xsltReader != null)
					{
						XslCompiledTransform transform = new XslCompiledTransform();
						XsltSettings sett = new XsltSettings();
						sett.EnableScript = true;
						transform.Load(xsltReader, sett, null);
						xmlDoc = BuildXML();
						if (xmlDoc != null)
						{
							reader = new XmlNodeReader(xmlDoc);
							if (reader != null)
							{
								outfile = File.Create(_FileName);
								if (outfile != null)
								{
									transform.Transform(reader, null, outfile);
									outfile.Close();
									// Cleared so that a later exception cannot close and delete a
									// finished report in the catch block.
									outfile = null;
									_Serialized = true;
								}
								reader.Close();
								reader = null;
							}
							xmlDoc = null;
						}
						xsltReader.Close();
						xsltReader = null;
					}
					xsltFile.Close();
					xsltFile = null;
				}
			}
			catch
			{
				// decodificata l'eccezione con outfile != null
				if (outfile != null)
				{
					outfile.Close();
					File.Delete(_FileName);
				}
				if (reader != null)
					reader.Close();
				if (xsltReader != null)
					xsltReader.Close();
				if (xsltFile != null)
					xsltFile.Close();
				// decodificata l'eccezione con outfile != null
				_Serialized = false;
				throw;
			}
		}
	}
}
