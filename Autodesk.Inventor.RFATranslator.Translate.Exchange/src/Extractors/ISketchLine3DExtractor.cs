/*
 * 3D sketch entity extractor whose typed overload maps an Inventor SketchLine3D in a VirtualSketch
 * to a component SketchLine.
 */
using Autodesk.Inventor.RFATranslator.Translate.Component;

using Inventor;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Extractors
{
    internal interface ISketchLine3DExtractor : ISketchEntity3DExtractor
    {
        Component.SketchLine Extract(VirtualSketch sketch, SketchLine3D invSketchLine3D);
    }
}
