/*
 * Creates a new BIMComponentDescription component without taking any input.
 */
using Autodesk.Inventor.RFATranslator.Translate.Component;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Utils
{
    internal interface IBIMComponentDescriptionFactory
    {
        BIMComponentDescription CreateBIMComponentDescription();
    }
}
