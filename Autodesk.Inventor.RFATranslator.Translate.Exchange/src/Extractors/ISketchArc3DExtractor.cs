/*
 * 3D sketch entity extractor whose typed overload maps an Inventor SketchArc3D, placed in a
 * VirtualSketch, to a component SketchArc.
 */
using Autodesk.Inventor.RFATranslator.Translate.Component;

using Inventor;

using SketchArc = Autodesk.Inventor.RFATranslator.Translate.Component.SketchArc;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Extractors
{
    internal interface ISketchArc3DExtractor : ISketchEntity3DExtractor
    {
        SketchArc Extract(VirtualSketch sketch,SketchArc3D invSketchArc3D);
    }
}
