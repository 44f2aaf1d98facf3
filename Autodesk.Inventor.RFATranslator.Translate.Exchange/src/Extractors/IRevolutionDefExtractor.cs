/*
 * Extract takes no arguments, so each instance must carry its own input to produce a
 * RevolutionDef.
 */
using static Autodesk.Inventor.RFATranslator.Translate.Component.Revolution;

using Inventor;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Extractors
{
    internal interface IRevolutionDefExtractor
    {
        RevolutionDef Extract();
    }
}
