/*
 * Curve extractor contract converting an Inventor Arc3d into the component Arc type.
 */
using Autodesk.Inventor.RFATranslator.Translate.Component;
using Inventor;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Extractors
{
    internal interface IArcExtractor : ICurveExtractor
    {
        Component.Arc Extract(Arc3d invArc);
    }
}
