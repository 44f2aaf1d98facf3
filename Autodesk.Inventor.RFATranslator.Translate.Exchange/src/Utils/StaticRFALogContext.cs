using Autodesk.Inventor.RFATranslator.Translate.Component;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Utils
{
    /// <summary>
    /// Log context for a static RFA export: RFA format with the FromIfcStaticRFA method, which
    /// selects the static RFA report stylesheet.
    /// </summary>
    internal class StaticRFALogContext : LogContext
    {
        public StaticRFALogContext() : base(RevitExportSettings.RevitFileFormatType.RFA, (int)RFAExportSettings.RFAExportMethod.FromIfcStaticRFA) { }
    }
}
