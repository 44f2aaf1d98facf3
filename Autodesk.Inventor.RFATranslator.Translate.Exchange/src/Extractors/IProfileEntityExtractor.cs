/*
 * Converts an Inventor profile entity into a component ProfileEntity, using a planar sketch as
 * context.
 */
using Inventor;
using Autodesk.Inventor.RFATranslator.Translate.Component;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Extractors
{
    internal interface IProfileEntityExtractor 
    {
        Component.ProfileEntity Extract(global::Inventor.ProfileEntity invProfileEntity, PlanarSketch invSketch);
    }
}
