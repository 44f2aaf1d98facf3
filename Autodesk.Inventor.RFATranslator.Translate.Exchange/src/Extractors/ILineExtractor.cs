/*
 * Curve extractor with a typed overload that turns an Inventor LineSegment into a component Line.
 */
using Autodesk.Inventor.RFATranslator.Translate.Component;

using Inventor;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Extractors
{
    internal interface ILineExtractor : ICurveExtractor
    {
        Component.Line Extract(LineSegment invLineSeg);
    }
}
