/*
 * Turns a report XML string into HTML text by routing an HtmlReportWriter's output through an
 * XmlTextWriter into an in-memory StringBuilder.
 */
using System.IO;
using System.Text;
using System.Xml;
using Autodesk.Inventor.RFATranslator.Translate.Exchange.Utils;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange
{
    public class RFATranslatorUI
    {
        /// <summary>
        /// Compose html report after conver
        /// </summary>
        /// <param name="reportData">original report data xml string after XML convert</param>
        /// <param name="htmlReportContent">html report content string</param>
        public void ComposeHTMLReport(string reportData, out string htmlReportContent)
        {
            htmlReportContent = string.Empty;

            // Null, empty or whitespace-only input returns early, leaving the out value as the
            // empty string assigned above.
            if (string.IsNullOrWhiteSpace(reportData))
                return;

            StringBuilder htmlContent = new StringBuilder();
            // The builder is read only after both writers are disposed, so any output still
            // buffered in them has been flushed into it.
            using (TextWriter textWriter = new StringWriter(htmlContent))
            {
                using (XmlTextWriter xmlTextWriter = new XmlTextWriter(textWriter))
                {
                    HtmlReportWriter reportWriter = new HtmlReportWriter();
                    reportWriter.HtmlOutputWriter = xmlTextWriter;
                    reportWriter.TransformFolder = BIMPaths.GetConfigurationPathWithLanguageName(GlobalCache.InventorServer);                  
                    reportWriter.WriteReport(reportData, ReportType.TranslateReport);
                }                 
            }

            // output html report content
            htmlReportContent = htmlContent.ToString();
        }
    }
}
