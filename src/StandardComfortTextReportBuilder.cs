/*
 * Writes a text report by transforming the XML document built by the base class with an XSLT
 * stylesheet embedded in the assembly. The constructor keeps the base file name but forces a
 * ".txt" extension, and Serialize then loads and compiles the stylesheet, builds the source XML,
 * and writes the transform output to that file. Every reader and stream is closed and set to null
 * once its step is done, so the catch block closes only what is still open.
 */
using System;
using System.IO;
using System.Reflection;
using System.Xml;
using System.Xml.Xsl;

namespace NorvoLix
{
    public class StandardComfortTextReportBuilder : StandardComfortXMLReportBuilder
    {
        public StandardComfortTextReportBuilder(String fileName, StandardComfortInfo director) : base(fileName, director)
        {
            // Replaces any existing extension or adds one: "report.xml" becomes "report.txt", and
            // "report" also becomes "report.txt".
            _FileName = Path.ChangeExtension(_FileName, ".txt");          
        }
        
        public override void Serialize()
        {
            Stream fileStream = null;
            Stream transformationStream = null;
            XmlReader transformationReader = null;
            XmlDocument sourceDocument = null;
            XmlNodeReader sourceReader = null;
            try
            {
                // The name must match the assembly's embedded resource exactly. If it is not
                // found, the stream is null and Serialize returns without writing a file, without
                // throwing and without changing _Serialized.
                transformationStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("NorvoLix.Xslt.StandardTextReportTransformation.xslt");
                if (transformationStream != null)
                {
                    XmlReaderSettings transformationReaderOptions = new XmlReaderSettings();
                    transformationReaderOptions.DtdProcessing = DtdProcessing.Parse;
                    transformationReader = XmlReader.Create(transformationStream, transformationReaderOptions);
                    if (transformationReader != null)
                    {
                        XslCompiledTransform transformation = new XslCompiledTransform();
                        XsltSettings settings = new XsltSettings();
                        settings.EnableScript = true;
                        transformation.Load(transformationReader, settings, null);
                        // If BuildXML returns null, no file is created and _Serialized keeps its
                        // earlier value.
                        sourceDocument = this.BuildXML();
                        if (sourceDocument != null)
                        {
                            sourceReader = new XmlNodeReader(sourceDocument);
                            if (sourceReader != null)
                            {
                                // File.Create overwrites any existing file of the same name.
                                fileStream = File.Create(_FileName);
                                if (fileStream != null)
                                {
                                    transformation.Transform(sourceReader, null, fileStream);
                                    fileStream.Close();
                                    // Nulling the stream marks the file as complete, so a failure
                                    // in the later close calls does not make the catch block
                                    // delete a finished report.
                                    fileStream = null;
                                    _Serialized = true;
                                }
                                sourceReader.Close();
                                sourceReader = null;
                            }
                            sourceDocument = null;
                        }
                        transformationReader.Close();
                        transformationReader = null;
                    }
                    transformationStream.Close();
                    transformationStream = null;
                }
            }
            catch
            {
                // Only a file that is still open is treated as half-written and deleted. Every
                // failure is passed on to the caller.
                if (fileStream != null)
                {
                    fileStream.Close();
                    File.Delete(_FileName);
                }
                if (sourceReader != null)
                {
                    sourceReader.Close();
                }
                if (transformationReader != null)
                {
                    transformationReader.Close();
                }
                if (transformationStream != null)
                {
                    transformationStream.Close();
                }
                // Clearing the flag stops a success from an earlier call from outliving this
                // failure.
                _Serialized = false;
                throw;
            }
        }
    }
}
