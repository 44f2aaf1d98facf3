/*
 * Builds a VirtualSketch from a single Inventor 3D sketch entity.
 */
using Autodesk.Inventor.RFATranslator.Translate.Component;

using Inventor;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Extractors
{
    internal interface IVirtualSketchExtractor
    {
        VirtualSketch Extract(SketchEntity3D invSketchEntity3D);
    }
}
