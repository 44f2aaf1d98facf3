/*
 * Log context for IFC exports with method FromIfcStaticRFA. Because the format is IFC,
 * GetTransformFilename returns an empty name.
 */
using Autodesk.Inventor.RFATranslator.Translate.Component;
using Autodesk.Inventor.RFATranslator.Translate.Exchange.Resources;
using Inventor;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Utils
{
    internal class StaticIFCLogContext : LogContext
    {
        public StaticIFCLogContext() : base(RevitExportSettings.RevitFileFormatType.IFC, (int) RFAExportSettings.RFAExportMethod.FromIfcStaticRFA) { }
    }
}
