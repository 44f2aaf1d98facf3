/*
 * Fills a component connector definition that the caller already created, using data from an
 * Inventor connector definition, instead of returning a new object.
 */
using static Autodesk.Inventor.RFATranslator.Translate.Component.BIMConnector;
using Inventor;
using BIMConnectorDefinition = Autodesk.Inventor.RFATranslator.Translate.Component.BIMConnector.BIMConnectorDefinition;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Extractors
{

    internal interface IConnectorDefinitionBaseExtractor
    {
        /// <summary>
        /// Writes into the passed bimConnectorDefinition, so the caller must create it before the
        /// call.
        /// </summary>
        void Extract(global::Inventor.BIMConnectorDefinition invBIMConnectorDefinition, BIMConnectorDefinition bimConnectorDefinition);
    }
}
