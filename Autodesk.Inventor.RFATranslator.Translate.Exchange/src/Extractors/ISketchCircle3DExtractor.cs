/*
 * 3D sketch entity extractor whose typed overload maps an Inventor SketchCircle3D in a
 * VirtualSketch to a component SketchCircle.
 */
using Autodesk.Inventor.RFATranslator.Translate.Component;

using Inventor;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Extractors
{
    internal interface ISketchCircle3DExtractor : ISketchEntity3DExtractor
    {
        Component.SketchCircle Extract(VirtualSketch sketch, SketchCircle3D invSketchCircle3D);
    }
}
