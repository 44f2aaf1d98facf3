/*
 * Contract converting an Inventor cone into the component Cone type.
 */
using Autodesk.Inventor.RFATranslator.Translate.Component;
using Inventor;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Extractors
{
    internal interface IConeExtractor
    {
        Component.Cone Extract(global::Inventor.Cone invCone);
    }
}
