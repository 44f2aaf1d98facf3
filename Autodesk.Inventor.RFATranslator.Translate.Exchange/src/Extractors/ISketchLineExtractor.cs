/*
 * Sketch entity extractor whose typed overload maps an Inventor SketchLine in a component Sketch
 * to a component SketchLine.
 */
using Autodesk.Inventor.RFATranslator.Translate.Component;

using Inventor;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Extractors
{
    internal interface ISketchLineExtractor : ISketchEntityExtractor
    {
        Component.SketchLine Extract(Component.Sketch sketch, global::Inventor.SketchLine invSketchLine);
    }
}
