/*
 * Shared 2D sketch contract that converts an Inventor SketchEntity into a component SketchEntity
 * in the given component Sketch.
 */
using Autodesk.Inventor.RFATranslator.Translate.Component;

using Inventor;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Extractors
{
    internal interface ISketchEntityExtractor
    {
        Component.SketchEntity Extract(Component.Sketch sketch, global::Inventor.SketchEntity invSketchEntity);
    }
}
