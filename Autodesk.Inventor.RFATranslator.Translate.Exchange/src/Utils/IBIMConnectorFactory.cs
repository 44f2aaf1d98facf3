/*
 * Creates a new component BIMConnector.
 */
using Autodesk.Inventor.RFATranslator.Translate.Component;


namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Utils
{
    internal interface IBIMConnectorFactory
    {
        BIMConnector CreateBIMConnector();
    }
}
