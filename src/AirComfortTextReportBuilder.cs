/*
 * Produces a plain-text air unit report by building the XML report with the inherited BuildXML and
 * transforming it with an XSLT stylesheet embedded in the assembly. The constructor only changes
 * the output path to .txt, and Serialize replaces the inherited writer. If the stylesheet resource
 * or the built XML is missing, Serialize writes nothing, leaves _Serialized unchanged and raises
 * no error.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Xsl;
using System.Windows.Forms;
using System.Reflection;


namespace NorvoLix
{
    /// <summary>
    /// class to generate an ASCII report
    /// </summary>
    public class AirComfortTextReportBuilder : AirComfortXMLReportBuilder
    {
        public AirComfortTextReportBuilder(String fileName, AirComfortInfo director)
            : base(fileName, director)
        {
            // The base constructor runs first, so this replaces whatever extension it applied with
            // .txt.
            _FileName = Path.ChangeExtension(_FileName, ".txt");
        }

        /// <summary>
        /// Builds the report XML, runs it through the embedded XSLT and writes the result to the
        /// .txt file; on an error a partial output file is deleted and the error is passed on.
        /// </summary>
        public override void Serialize()
        {
            Stream outFile = null;
            Assembly assembly;
            Stream xslStream = null;
            XmlReader reportXslt = null;
            XmlDocument reportXml = null;
            XmlNodeReader reportNodeReader = null;

            try
            {
                assembly = Assembly.GetExecutingAssembly();
                xslStream = assembly.GetManifestResourceStream("NorvoLix.Xslt.AirTextReportTransformation.xslt");

                if (xslStream != null)
                {
                    XmlReaderSettings xslReaderSettings = new XmlReaderSettings();
                    // The stylesheet is read with DTD parsing allowed.
                    xslReaderSettings.DtdProcessing = DtdProcessing.Parse;

                    reportXslt = XmlReader.Create(xslStream, xslReaderSettings);

                    if (reportXslt != null)
                    {
                        // The transform is created with debug information on and is loaded with
                        // script blocks enabled.
                        XslCompiledTransform transform = new XslCompiledTransform(true);
                        XsltSettings transformSettings = new XsltSettings();
                        transformSettings.EnableScript = true;

                        transform.Load(reportXslt, transformSettings, null);

                        reportXml = BuildXML();

                        if (reportXml != null)
                        {
                            reportNodeReader = new XmlNodeReader(reportXml);
                            if (reportNodeReader != null)
                            {
                                outFile = System.IO.File.Create(_FileName);
                                if (outFile != null)
                                {
                                    // The transform writes straight into the file stream. outFile
                                    // is set to null after closing so the catch block cannot
                                    // delete a finished file.
                                    transform.Transform(reportNodeReader, null, outFile);
                                    outFile.Close();
                                    outFile = null;
                                    _Serialized = true;
                                }

                                reportNodeReader.Close();
                                reportNodeReader = null;
                            }
                            reportXml = null;
                        }

                        reportXslt.Close();
                        reportXslt = null;
                    }

                    xslStream.Close();
                    xslStream = null;
                }
            }
            catch
            {
                if (outFile != null)
                {
                    outFile.Close();
                    System.IO.File.Delete(_FileName);
                }
                if (reportNodeReader != null)
                {
                    reportNodeReader.Close();
                }
                if (reportXslt != null)
                {
                    reportXslt.Close();
                }
                if (xslStream != null)
                {
                    xslStream.Close();
                }
                // A failure clears the flag, so a later Dispose or Close may try again.
                _Serialized = false;
                throw;
            }
        }
    }
}
