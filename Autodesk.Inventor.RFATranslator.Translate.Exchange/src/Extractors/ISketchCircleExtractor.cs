/*
 * Sketch entity extractor whose typed overload maps an Inventor SketchCircle in a component Sketch
 * to a component SketchCircle.
 */
using Autodesk.Inventor.RFATranslator.Translate.Component;
using Inventor;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Extractors
{
    internal interface ISketchCircleExtractor : ISketchEntityExtractor
    {
        Component.SketchCircle Extract(Component.Sketch sketch, global::Inventor.SketchCircle invSketchCircle);
    }
}
