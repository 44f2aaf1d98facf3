/*
 * Converts an Inventor SketchPoint into a component SketchPoint; unlike the other sketch
 * extractors, it takes no sketch argument and extends no base extractor.
 */
using Autodesk.Inventor.RFATranslator.Translate.Component;

using Inventor;

using SketchPoint = Autodesk.Inventor.RFATranslator.Translate.Component.SketchPoint;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Extractors
{
    internal interface ISketchPointExtractor
    {
        SketchPoint Extract(global::Inventor.SketchPoint invSketchPoint);
    }
}
