using System;
using System.Text;
using System.IO;
using System.Xml;
using System.Xml.Xsl;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Utils
{
    /// <summary>
    /// A specific IReportWriter that can dump a XML report string to a HTML report file.
    /// </summary>
    internal class HtmlReportWriter : IReportWriter
    {
        /// <summary>
        /// The Constructor of HtmlReportWriter.
        /// </summary>
        public HtmlReportWriter()
        {
            this.ReportFilePath = string.Empty;
            this.HtmlOutputWriter = null;
        }

        /// <summary>
        /// The folder where the transformation file is located.
        /// </summary>
        public string TransformFolder { get; set; }

        /// <summary>
        /// An XmlWriter that can be used to output the error report. 
        /// </summary>
        public XmlWriter HtmlOutputWriter { get; set; }

        /// <summary>
        /// The path where HTML report file would be written.
        /// </summary>
        public string ReportFilePath { get; set; }

        /// <summary>
        /// Write a XML format report as a HTML format error report.
        /// </summary>
        /// <param name="logData">XML string contains the log data.</param>
        /// <param name="reportType">Specifies the report type.</param>
        public void WriteReport(string logData, ReportType reportType)
        {
            // build the transform drawer
            XslCompiledTransform xsltTransform = new XslCompiledTransform();

            try
            {
                // An empty path from GetTransformFilePath makes Load throw, so an unknown export
                // report writes nothing at all rather than failing the caller.
                xsltTransform.Load(GetTransformFilePath(reportType, logData));
            }
            catch (Exception)
            {
                return;
            }

            using (StringReader reader = new StringReader(logData))
            {
                using (XmlTextReader xmlReader = new XmlTextReader(reader))
                {
                    // DTDs are refused so the log string cannot pull in external entities during
                    // the transform.
                    xmlReader.DtdProcessing = DtdProcessing.Prohibit;

                    // Both outputs are optional; with no writer and an empty path the style sheet
                    // is still loaded but nothing is written.
                    if (null != HtmlOutputWriter)
                    {
                        xsltTransform.Transform(xmlReader, HtmlOutputWriter);
                    }

                    if (!string.IsNullOrEmpty(ReportFilePath))
                    {
                        // A second reader is needed because the first one has already been
                        // consumed by the transform above.
                        using (XmlTextReader fileXmlReader = new XmlTextReader(new StringReader(logData)))
                        {
                            fileXmlReader.DtdProcessing = DtdProcessing.Prohibit;

                            // The file is written as UTF-16 and overwrites any existing report at
                            // this path.
                            using (XmlTextWriter fileWriter = new XmlTextWriter(ReportFilePath, System.Text.Encoding.Unicode))
                            {
                                xsltTransform.Transform(fileXmlReader, fileWriter);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Get the transformation file name that can transform an XML doc to a HTML doc.
        /// </summary>
        /// <param name="reportType">Specifies the report type.</param>
        /// <param name="logData">The log data.</param>
        /// <returns>The transformation file name.</returns>
        private string GetTransformFilePath(ReportType reportType, string logData)
        {
            if (ReportType.FeatureCheckReport == reportType)
            {
                return Path.Combine(TransformFolder, "RFATranslator.Translate.CheckReportTransform.xsl");
            }

            // The report for export

            string exportFormat = string.Empty;
            string exportMethod = string.Empty;

            try
            {
                XmlDocument logDoc = new XmlDocument();
                // A null resolver keeps LoadXml from fetching any external resource named in the
                // log data.
                logDoc.XmlResolver = null;

                logDoc.LoadXml(logData);

                // A missing LogData, ExportFileFormat or ExportMethod node throws here; the empty
                // catch leaves both strings empty, which then yields an empty path.
                exportFormat = logDoc.SelectSingleNode("/LogData").SelectSingleNode("ExportFileFormat").InnerText;
                exportMethod = logDoc.SelectSingleNode("/LogData").SelectSingleNode("ExportMethod").InnerText;
            }
            catch (Exception)
            {
            }

            if (string.IsNullOrEmpty(exportFormat) || string.IsNullOrEmpty(exportMethod))
            {
                return string.Empty;
            }

            // Both values must be present; the lookup may still return empty for an unknown pair,
            // which is passed on as an empty path.
            string transformFileName = LogContext.GetTransformFilename(exportFormat, exportMethod); 
            if (string.IsNullOrEmpty(transformFileName))
            {
                return string.Empty;
            }

            return Path.Combine(TransformFolder, transformFileName);
        }
    }
}
