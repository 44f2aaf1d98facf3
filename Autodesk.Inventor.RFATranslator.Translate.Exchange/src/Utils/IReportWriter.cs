/*
 * Writes log text out as a report of one of two types.
 */
namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Utils
{
    public enum ReportType
    {
        TranslateReport,
        FeatureCheckReport
    }

    internal interface IReportWriter
    {
        void WriteReport(string logData,ReportType reportType);
    }
}
