/*
 * Log context for native RFA exports: it fixes format RFA and method FromIdwOrIpt, which
 * GetTransformFilename maps to the native transform.
 */
using Autodesk.Inventor.RFATranslator.Translate.Component;
using Autodesk.Inventor.RFATranslator.Translate.Exchange.Resources;
using Inventor;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Utils
{
    internal class NativeRFALogContext : LogContext
    {
        public NativeRFALogContext() : base(RevitExportSettings.RevitFileFormatType.RFA, (int)RFAExportSettings.RFAExportMethod.FromIdwOrIpt) { }
    }
}
