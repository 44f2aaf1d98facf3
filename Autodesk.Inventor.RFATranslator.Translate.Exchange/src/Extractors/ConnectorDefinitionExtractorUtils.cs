using Autodesk.Inventor.RFATranslator.Translate.Component;
using Autodesk.Inventor.RFATranslator.Translate.Exchange.Utils;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Extractors
{
    /// <summary>
    /// Helpers shared by the connector definition extractors.
    /// </summary>
    internal static class ConnectorDefinitionExtractorUtils
    {
        /// <summary>
        /// A new parameter named newParameterName that follows the extracted parameter of
        /// invSizeParameter, which is exported too. The auxiliary extractor throws an
        /// ApplicationException when that parameter is missing or no valid name is left.
        /// </summary>
        public static Parameter ExtractConnectorSizeParameter(object invSizeParameter, IInventorObjectManager inventorObjectManager,
            IAuxiliaryParameterExtractor auxiliaryParameterExtractor, string newParameterName)
        {
            Parameter sizeParameter = inventorObjectManager.FindElementByInventorObject<Parameter>(invSizeParameter);
            Parameter connectorParameter = auxiliaryParameterExtractor.Extract(sizeParameter, 1.0, newParameterName);
            sizeParameter.NeedExportToRevit = true;
            return connectorParameter;
        }
    }
}
