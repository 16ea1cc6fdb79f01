/*
 * Produces an HTML report by passing the XML from the base class's BuildXML through an XSLT
 * stylesheet embedded in the assembly, then writing the result to the report file. Serialize loads
 * and compiles the stylesheet first, then builds the XML, and only then creates the output. If the
 * resource is missing, nothing is written and _Serialized keeps its previous value. On any
 * exception it closes whatever was opened, deletes the partial output file, sets _Serialized to
 * false and rethrows.
 */
using System.Reflection;
using System.IO;
using System.Xml;
using System.Xml.XPath;
using System.Xml.Xsl;

namespace NorvoLix
{
	/// <summary>
	/// Summary description for StandardComfortHTMLReportBuilder.
	/// </summary>
	public class StandardComfortHTMLReportBuilder : StandardComfortXMLReportBuilder
	{
        /// <summary>
        /// Path.ChangeExtension replaces whatever extension _FileName has with .html; for example,
        /// report.xml becomes report.html.
        /// </summary>
        public StandardComfortHTMLReportBuilder(string fileName, StandardComfortInfo director) : base(fileName, director)
        {
            _FileName = Path.ChangeExtension(_FileName, ".html");
        }
        override public void Serialize()
        {
            Stream outStream = null;
            Stream xsltStream = null;
            XmlReader xsltReader = null;
            XmlDocument xmlDoc = null;
            XmlNodeReader xmlReader = null;

            try
            {
                xsltStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("NorvoLix.Xslt.StandardHTMLReportTransformation.xslt");
                if (xsltStream != null)
                {
                    XmlReaderSettings xrs = new XmlReaderSettings();
                    // Turns on DTD processing so that a DTD in the stylesheet is accepted rather
                    // than rejected, as the default reader settings would do.
                    xrs.DtdProcessing = DtdProcessing.Parse;
                    xsltReader = XmlReader.Create(xsltStream, xrs);
                    if (xsltReader != null)
                    {
                        XslCompiledTransform xslTransform = new XslCompiledTransform();
                        XsltSettings xslSettings = new XsltSettings();
                        // Script blocks in the stylesheet run only when EnableScript is set;
                        // default XsltSettings leave them off.
                        xslSettings.EnableScript = true;
                        xslTransform.Load(xsltReader, xslSettings, null);

                        xmlDoc = BuildXML();
                        if (xmlDoc != null)
                        {
                            xmlReader = new XmlNodeReader(xmlDoc);
                            if (xmlReader != null)
                            {
                                outStream = File.Create(_FileName);          //Create the output file.

                                if (outStream != null)
                                {
                                    // _Serialized becomes true only after the transform has
                                    // finished and the output stream is closed.
                                    xslTransform.Transform(xmlReader, null, outStream);        //Do the transformation and output to the file.
                                    outStream.Close();
                                    outStream = null;
                                    _Serialized = true;
                                }
                                xmlReader.Close();
                                xmlReader = null;
                            }
                            xmlDoc = null;
                        }
                        xsltReader.Close();
                        xsltReader = null;
                    }
                    xsltStream.Close();
                    xsltStream = null;
                }
            }
            catch
            {
                if (outStream != null)
                {
                    // The stream is closed before File.Delete because File.Create opens the file
                    // without sharing, and the delete would fail while it is still open.
                    outStream.Close();
                    File.Delete(_FileName);
                }
                if (xmlReader != null)
                    xmlReader.Close();

                if (xsltReader != null)
                    xsltReader.Close();

                if (xsltStream != null)
                    xsltStream.Close();
                _Serialized = false;
                throw;
            }
        }
    }
}
