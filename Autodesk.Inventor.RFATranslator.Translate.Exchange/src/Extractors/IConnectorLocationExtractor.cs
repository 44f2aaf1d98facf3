/*
 * Derives a component BIMConnectorLocation from the whole Inventor connector definition rather
 * than from the connector.
 */
using static Autodesk.Inventor.RFATranslator.Translate.Component.BIMConnector;

using Inventor;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Extractors
{
    internal interface IConnectorLocationExtractor
    {
        BIMConnectorLocation Extract(global::Inventor.BIMConnectorDefinition invBIMConnectorDefinition);
    }
}
