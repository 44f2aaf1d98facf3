/*
 * Converts an Inventor extrude definition into the nested Extrusion.ExtrusionDef component type.
 */
using Inventor;
using ExtrusionDef = Autodesk.Inventor.RFATranslator.Translate.Component.Extrusion.ExtrusionDef;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Extractors
{
    internal interface IExtrusionDefExtractor
    {
        ExtrusionDef Extract(global::Inventor.ExtrudeDefinition invExtrudeDef);
    }
}
