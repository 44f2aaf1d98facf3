/*
 * Converts an Inventor PlanarSketch into a component Sketch.
 */
using Autodesk.Inventor.RFATranslator.Translate.Component;

using Inventor;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Extractors
{
    internal interface ISketchExtractor
    {
        Component.Sketch Extract(global::Inventor.PlanarSketch invSketch);
    }
}
