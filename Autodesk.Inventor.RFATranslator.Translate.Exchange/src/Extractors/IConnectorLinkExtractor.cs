/*
 * Converts an Inventor BIMConnectorLink into the component BIMConnectorLink model.
 */
using Autodesk.Inventor.RFATranslator.Translate.Component;

using Inventor;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Extractors
{
    internal interface IConnectorLinkExtractor
    {
        Component.BIMConnectorLink Extract(global::Inventor.BIMConnectorLink invConnectorLink);
    }
}
