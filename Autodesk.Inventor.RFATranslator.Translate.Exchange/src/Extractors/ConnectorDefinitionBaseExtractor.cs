/*
 * Copies the shape and location shared by all connector definitions onto a definition the caller
 * has already created. The shape is mapped through the item extractor and the location comes from
 * the location extractor. Inventor API errors and item mapping errors are wrapped; the location
 * extractor's own exceptions pass through.
 */
using System.Runtime.InteropServices;
using static Autodesk.Inventor.RFATranslator.Translate.Component.ErrorDefinitions;
using Autodesk.Inventor.RFATranslator.Translate.Exchange.Utils;
using BIMConnectorDefinition = Autodesk.Inventor.RFATranslator.Translate.Component.BIMConnector.BIMConnectorDefinition;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Extractors
{
    /// <summary>
    /// Fills the shape and location that every kind of connector definition shares; every failure
    /// comes out as ConnectorDefinitionBaseExtractorException.
    /// </summary>
    internal class ConnectorDefinitionBaseExtractor : IConnectorDefinitionBaseExtractor
    {
        private IConnectorLocationExtractor _connectorLocationExtractor;
        private IConnectorItemExtractor _connectorItemExtractor;

        public ConnectorDefinitionBaseExtractor(IConnectorLocationExtractor connectorLocationExtractor,
                                                IConnectorItemExtractor connectorItemExtractor)
        {
            _connectorLocationExtractor = connectorLocationExtractor;
            _connectorItemExtractor = connectorItemExtractor;
        }

        public void Extract(global::Inventor.BIMConnectorDefinition invBIMConnectorDefinition, BIMConnectorDefinition bimConnectorDefinition)
        {
            try
            {
                // Shape is written first, so if reading the location fails, the caller's
                // definition is left with its shape set and its location unchanged.
                bimConnectorDefinition.ConnectorShape = _connectorItemExtractor.ExtractConnectorShape(invBIMConnectorDefinition.Shape);
                // The location extractor throws ConnectorDefinitionBaseExtractorException itself.
                bimConnectorDefinition.Location = _connectorLocationExtractor.Extract(invBIMConnectorDefinition);
            }
            catch (COMException ex)
            {
                throw new ConnectorDefinitionBaseExtractorException("Inventor API failed to read common connector definition data.",
                    ex, ErrorCode.ConnectorDefinitionBaseExtractor_DefaultErrorCode);
            }
            catch (ConnectorItemExtractorException ex)
            {
                // The item extractor's error code is kept rather than replaced with the default
                // code.
                throw new ConnectorDefinitionBaseExtractorException("Failed to extract connector shape.", ex, ex.ErrorCode);
            }
        }
    }
}
