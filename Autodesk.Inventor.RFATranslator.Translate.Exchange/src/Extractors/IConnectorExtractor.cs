/*
 * Converts a single Inventor BIMConnector into the component-side BIMConnector model.
 */
using static Autodesk.Inventor.RFATranslator.Translate.Component.BIMConnector;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Extractors
{
    internal interface IConnectorExtractor
    {
        Component.BIMConnector Extract(global::Inventor.BIMConnector connector);
    }
}
