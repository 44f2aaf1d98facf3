/*
 * Sketch entity extractor whose typed overload maps an Inventor SketchArc in a component Sketch to
 * a component SketchArc.
 */
using Autodesk.Inventor.RFATranslator.Translate.Component;
using Inventor;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Extractors
{
    internal interface ISketchArcExtractor:ISketchEntityExtractor
    {
        Component.SketchArc Extract(Component.Sketch sketch,global::Inventor.SketchArc invSketchArc);
    }
}
