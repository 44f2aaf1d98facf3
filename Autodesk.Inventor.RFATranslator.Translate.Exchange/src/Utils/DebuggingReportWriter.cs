using System;
using System.Text;
using System.IO;
using System.Xml;
using System.Xml.Xsl;
using Autodesk.Inventor.RFATranslator.Translate.Exchange;
using System.Reflection;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Utils
{
    /// <summary>
    /// A debugging IReportWriter uses for debugging output.
    /// </summary>
    internal class DebuggingReportWriter : IReportWriter
    {
        /// <summary>
        /// The path where self-defined log would be written.
        /// </summary>
        public string ReportFilePath { get; set; }

        /// <summary>
        /// Write a XML format report to the debugging file with specified XSL file formatting.
        /// </summary>
        /// <param name="logData">XML string contains the log data.</param>
        /// <param name="reportType">Specifies the report type.</param>
        public void WriteReport(string logData, ReportType reportType)
        {
            string xslFileName = GetTransformFilePath();

            // Without the style sheet next to the assembly no debug output is produced, not even
            // the raw XML fallback.
            if (!File.Exists(xslFileName))
            {
                return;
            }

            try
            {
                XslCompiledTransform xsltTransform = new XslCompiledTransform();

                xsltTransform.Load(xslFileName);

                using (StringReader reader = new StringReader(logData))
                {
                    using (XmlTextReader xmlReader = new XmlTextReader(reader))
                    {
                        xmlReader.DtdProcessing = DtdProcessing.Prohibit;

                        // Writes UTF-16 to ReportFilePath, replacing any existing file.
                        using (XmlTextWriter fileWriter = new XmlTextWriter(ReportFilePath, System.Text.Encoding.Unicode))
                        {
                            xsltTransform.Transform(xmlReader, fileWriter);
                        }
                    }
                }
            }
            catch (Exception)
            {
                // as a fallback, we just export the raw XML to one ".xml" file 
                using (StreamWriter fileWriter = new StreamWriter(Path.ChangeExtension(ReportFilePath, ".xml"), false, System.Text.Encoding.Unicode))
                {
                    // Any failure in loading or transforming lands here, so malformed XML is still
                    // saved verbatim with an .xml extension instead of being lost.
                    fileWriter.Write(logData);
                }
            }
        }

        /// <summary>
        /// Get the transformation  absolute file path that can transform the XML logging file to other type of file.
        /// </summary>
        /// <returns>The absolute file path.</returns>
        private string GetTransformFilePath()
        {
            // The style sheet is looked up beside the executing assembly, not in a configurable
            // folder.
            return Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "RFATranslator.Translate.LogTransform.xsl");
        }
    }
}
