/*
 * Builds by hand the log that a route would give for a part with one unsupported extrusion, then
 * renders it two ways. RFATranslatorUI turns it into a page whose title follows the log context,
 * or into no page for an IFC context or empty data. HtmlReportWriter writes the feature check page
 * to a file.
 */
namespace RFATranslator.Tests
{
    using System;
    using System.IO;
    using Autodesk.Inventor.RFATranslator.Translate.Component;
    using Autodesk.Inventor.RFATranslator.Translate.Exchange;
    using Autodesk.Inventor.RFATranslator.Translate.Exchange.Utils;
    using Xunit;

    /// <summary>Reads the support folder that ExchangeUtilsTests adds language folders to.</summary>
    [Collection("SupportFolder")]
    public class ReportTests
    {
        /// <summary>The code's message from the map, then the reporter's own text.</summary>
        private const string Message = "Error:   Sorry, '{0}' type of taper angle option is not supported in {2}. Please try to use setting types of '{1},{3}' if available. (Taper angle of Extrusion7)";

        /// <summary>
        /// Each test stores a new server in GlobalCache before any log is built.
        /// </summary>
        public ReportTests() => GlobalCache.InventorServer = new Inventor.InventorServer();

        /// <summary>A part's log with one unsupported extrusion, as a route reports it.</summary>
        private static string LogData(LogContext context)
        {
            var log = new ExtractorLogWriter();
            // StartLog and EndLog nest: the feature node opens inside Part, and the two EndLog
            // calls close the feature, then the part.
            log.StartLog("Part");
            log.StartLog("UnsupportedFeature", new Inventor.ExtrudeFeature { Name = "Extrusion7" });
            log.ReportError(ErrorDefinitions.ErrorCode.NotSupportedTaperAngle, "Taper angle of Extrusion7");
            log.EndLog();
            log.EndLog();
            // With no context, as for the check report, nothing about a document is added;
            // otherwise the context records the source document, the output path and a five-second
            // time.
            context?.ExtractFromDocument(GlobalCache.InventorServer, new Inventor.PartDocument { FullFileName = "/parts/bolt.ipt" }, "/out/bolt.rfa", TimeSpan.FromSeconds(5));
            return log.ExportLogData(context, null);
        }

        [Theory]
        [InlineData(typeof(NativeRFALogContext), "Native RFA Export Report")]
        [InlineData(typeof(StaticRFALogContext), "Static RFA Export Report")]
        public void AnRfaReportBecomesAPageOfItsSheet(Type context, string title)
        {
            // Activator makes the row's context through its parameterless constructor.
            new RFATranslatorUI().ComposeHTMLReport(LogData((LogContext)Activator.CreateInstance(context)), out string html);

            Assert.StartsWith("<html>", html);
            Assert.Contains("<title>" + title + "</title>", html);
            Assert.Contains("/parts/bolt.ipt", html);
            Assert.Contains("UnsupportedFeature</b> Name: Extrusion7 Status: Error Type: 1", html);
            // The error item is followed directly by a tip item.
            Assert.Contains("<li class=\"Error\">" + Message + "</li><li class=\"Tip\">", html);
        }

        [Fact]
        public void IfcAndEmptyReportsGiveNoPage()
        {
            // An IFC context leaves html empty, and so does empty log data below.
            new RFATranslatorUI().ComposeHTMLReport(LogData(new StaticIFCLogContext()), out string html);
            Assert.Equal(string.Empty, html);
            new RFATranslatorUI().ComposeHTMLReport(string.Empty, out html);
            Assert.Equal(string.Empty, html);
        }

        [Fact]
        public void TheCheckReportIsWrittenToItsFile()
        {
            string path = Path.GetTempFileName();
            try
            {
                // The transforms come from the language folder of the configuration path.
                new HtmlReportWriter { TransformFolder = BIMPaths.GetConfigurationPathWithLanguageName(GlobalCache.InventorServer), ReportFilePath = path }
                    .WriteReport(LogData(null), ReportType.FeatureCheckReport);
                string html = File.ReadAllText(path);
                Assert.Contains("<title>Feature Check Report</title>", html);
                Assert.Contains(Message, html);
            }
            finally
            {
                // Deleting in finally removes the temp file even when an assertion fails.
                File.Delete(path);
            }
        }
    }
}
