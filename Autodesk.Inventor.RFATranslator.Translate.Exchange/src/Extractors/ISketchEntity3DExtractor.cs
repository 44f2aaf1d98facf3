/*
 * Shared 3D sketch contract that converts an Inventor SketchEntity3D into a component SketchEntity
 * inside a VirtualSketch.
 */
using Autodesk.Inventor.RFATranslator.Translate.Component;

using Inventor;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Extractors
{
    internal interface ISketchEntity3DExtractor
    {
        Component.SketchEntity Extract(VirtualSketch sketch, SketchEntity3D invSketchEntity);
    }
}
