/*
 * Builds an export connector from an Inventor connector. The factory creates it, the item
 * extractor maps its definition type and the definition extractor converts its definition. It is
 * then registered as an element and mapped to its Inventor connector in the object manager.
 * Failures are wrapped as ConnectorExtractorException, reported under the connector's log node and
 * rethrown; ConnectorsExtractor catches them and skips the connector.
 */
using System.Runtime.InteropServices;
using static Autodesk.Inventor.RFATranslator.Translate.Component.ErrorDefinitions;
using Autodesk.Inventor.RFATranslator.Translate.Exchange.Utils;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Extractors
{
    /// <summary>
    /// Turns an Inventor connector into an export connector and registers it with the object
    /// manager, so connector links can find it.
    /// </summary>
    internal class ConnectorExtractor : IConnectorExtractor
    {
        public ConnectorExtractor(IElementRegister elementRegister, IBIMConnectorFactory connectorFactory,
            IInventorObjectManager inventorObjectManager, IConnectorDefinitionExtractor connectorDefinitionExtractor,
            IConnectorItemExtractor connectorItemExtractor, IExtractorLogWriter logWriter)
        {
            _elementRegister = elementRegister;
            _connectorFactory = connectorFactory;
            _inventorObjectManager = inventorObjectManager;
            _connectorDefinitionExtractor = connectorDefinitionExtractor;
            _connectorItemExtractor = connectorItemExtractor;
            _logWriter = logWriter;
        }

        public Component.BIMConnector Extract(global::Inventor.BIMConnector connector)
        {
            // Stays InvalidId unless both registrations succeed, so EndLog logs a real id only for
            // a registered connector.
            uint connectorId = Component.Element.InvalidId;
            _logWriter.StartLog("Connector", connector);
            try
            {
                try
                {
                    Component.BIMConnector bimConnector = _connectorFactory.CreateBIMConnector();
                    bimConnector.DefinitionType = _connectorItemExtractor.ExtractConnectorDefinitionType(connector.DefinitionType);
                    bimConnector.Definition = _connectorDefinitionExtractor.Extract(connector.Definition);
                    // Registration happens after the definition is converted, so a connector whose
                    // definition fails is never registered or mapped.
                    _elementRegister.RegisterElement(bimConnector);
                    _inventorObjectManager.RegisterInventorObjectId(connector, bimConnector.Id);

                    connectorId = bimConnector.Id;
                    return bimConnector;
                }
                catch (COMException ex)
                {
                    // All Inventor API errors while reading the connector share the
                    // ExtractConnector code.
                    throw new ConnectorExtractorException("Inventor API failed when reading connector data.", ex, ErrorCode.ExtractConnector);
                }
                catch (ExtractorException ex)
                {
                    // Item and definition failures; the definition extractor has already
                    // reported its own cause under the definition's log node.
                    throw new ConnectorExtractorException(ex.Message, ex, ErrorCode.ExtractConnector);
                }
            }
            catch (ConnectorExtractorException ex)
            {
                // Both wrapped exception types land here, so each failure is reported once before
                // it leaves the method.
                _logWriter.ReportError(ex.ErrorCode, ex.Message);
                throw;
            }
            finally
            {
                _logWriter.EndLog(connectorId);
            }
        }

        private IElementRegister _elementRegister;
        private IBIMConnectorFactory _connectorFactory;
        private IInventorObjectManager _inventorObjectManager;
        private IConnectorDefinitionExtractor _connectorDefinitionExtractor;
        private IConnectorItemExtractor _connectorItemExtractor;
        private IExtractorLogWriter _logWriter;
    }
}
