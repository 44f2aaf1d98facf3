/*
 * Converts an Inventor Cylinder geometry into the component Cylinder type.
 */
using Inventor;
using Autodesk.Inventor.RFATranslator.Translate.Component;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Extractors
{
    internal interface ICylinderExtractor
    {
        Component.Cylinder Extract(global::Inventor.Cylinder invCylinder);
    }
}
