using System.Collections.Generic;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Extractors
{
    /// <summary>
    /// Extracts every connector of a BIM component.
    /// </summary>
    internal interface IConnectorsExtractor
    {
        List<Component.BIMConnector> Extract(global::Inventor.BIMConnectors invConnectors);
    }
}
