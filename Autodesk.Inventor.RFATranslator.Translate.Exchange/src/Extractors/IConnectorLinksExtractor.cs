using System.Collections.Generic;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Extractors
{
    /// <summary>
    /// Extracts every connector link of a BIM component.
    /// </summary>
    internal interface IConnectorLinksExtractor
    {
        List<Component.BIMConnectorLink> Extract(global::Inventor.BIMConnectorLinks invConnectorLinks);
    }
}
