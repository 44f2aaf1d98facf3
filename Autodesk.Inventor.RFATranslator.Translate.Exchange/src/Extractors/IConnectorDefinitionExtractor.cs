/*
 * Builds and returns a new component connector definition from an Inventor BIMConnectorDefinition,
 * unlike the base extractor, which fills one the caller supplies.
 */
using static Autodesk.Inventor.RFATranslator.Translate.Component.BIMConnector;
using BIMConnectorDefinition = Autodesk.Inventor.RFATranslator.Translate.Component.BIMConnector.BIMConnectorDefinition;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Extractors
{
    internal interface IConnectorDefinitionExtractor
    {
        BIMConnectorDefinition Extract(global::Inventor.BIMConnectorDefinition invBIMConnectorDefinition);
    }
}
