/*
 * Converts an Inventor conduit connector definition into the component model's conduit definition.
 * The shared base extractor fills the common connector fields first, and only when that gives a
 * Round connector shape is the Inventor diameter turned into a size parameter whose id is stored
 * on the result. Known failures are rewrapped as ConnectorDefinitionExtractorException, reported
 * to the log writer and rethrown, and the log scope opened at the start is closed on every exit
 * path.
 */
using Autodesk.Inventor.RFATranslator.Translate.Component;
using static Autodesk.Inventor.RFATranslator.Translate.Component.BIMConnector;
using static Autodesk.Inventor.RFATranslator.Translate.Component.ErrorDefinitions;
using Autodesk.Inventor.RFATranslator.Translate.Exchange.Utils;
using Inventor;
using System;
using System.Runtime.InteropServices;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Extractors
{
    /// <summary>
    /// This class implements the morphkit BIMConduitConnectorDefinition extractor
    /// </summary>
    internal class ConduitConnectorDefinitionExtractor : IConnectorDefinitionExtractor
    {
        IInventorObjectManager _inventorObjectManager = null;
        IConnectorDefinitionBaseExtractor _baseExtractor = null;
        IConnectorItemExtractor _connectorItemExtractor = null;
        IAuxiliaryParameterExtractor _auxiliaryParameterExtractor = null;

        IExtractorLogWriter _logWriter = null;

        /// <summary>
        /// Constructor
        /// </summary>
        public ConduitConnectorDefinitionExtractor(
            IInventorObjectManager inventorObjectManager,
            IConnectorDefinitionBaseExtractor baseExtractor,
            IConnectorItemExtractor connectorItemExtractor,
            IAuxiliaryParameterExtractor auxiliaryParameterExtractor,
            IExtractorLogWriter logWriter)
        {
            _inventorObjectManager = inventorObjectManager;

            _baseExtractor = baseExtractor;
            _connectorItemExtractor = connectorItemExtractor;
            _auxiliaryParameterExtractor = auxiliaryParameterExtractor;

            _logWriter = logWriter;
        }

        /// <summary>
        /// This method extracts Inventor BIMConduitConnectorDefinition data to a morphkit BIMConduitConnectorDefinition
        /// </summary>
        public Autodesk.Inventor.RFATranslator.Translate.Component.BIMConnector.BIMConnectorDefinition Extract(global::Inventor.BIMConnectorDefinition invBIMConnectorDefinition)
        {
            // This log scope is closed by the finally block, whether the method returns or throws.
            _logWriter.StartLog("BIMConnectorDefinition", invBIMConnectorDefinition);
            try
            {
                // Create BIMConduitConnectorDefinition
                var bimConduitConnectorDef = new Autodesk.Inventor.RFATranslator.Translate.Component.BIMConnector.BIMConduitConnectorDefinition();

                // Extract base information
                try
                {
                    // This must run before the shape test below, because that test reads
                    // ConnectorShape from the object this call fills.
                    _baseExtractor.Extract(invBIMConnectorDefinition, bimConduitConnectorDef);
                }
                catch (ConnectorDefinitionBaseExtractorException e)
                {
                    // Keeps the base extractor's error code; this throw lies outside the inner
                    // try, so it goes straight to the outer catch for reporting.
                    throw new ConnectorDefinitionExtractorException(e.Message, e, e.ErrorCode);
                }

                try
                {
                    // Extract the extended base information for bimConduitConnectorDef
                    var invBimConduitConnectorDef = invBIMConnectorDefinition as global::Inventor.BIMConduitConnectorDefinition;

                    // Check the connector shape
                    if (BIMConnectorShape.Round == bimConduitConnectorDef.ConnectorShape)
                    {
                        string namePrefix = invBIMConnectorDefinition.Parent.Name;
                        // The parameter is named after the connector's parent, so a parent named
                        // Conduit1 yields Conduit1_Diameter.
                        Autodesk.Inventor.RFATranslator.Translate.Component.Parameter diameterParameter = ConnectorDefinitionExtractorUtils.ExtractConnectorSizeParameter(
                            invBimConduitConnectorDef.Diameter, _inventorObjectManager, _auxiliaryParameterExtractor, namePrefix + "_Diameter");
                        // For a non-round shape this assignment is skipped and DiameterParameterId
                        // keeps its default.
                        bimConduitConnectorDef.DiameterParameterId = diameterParameter.Id;
                    }

                    return bimConduitConnectorDef;
                }
                catch (COMException e)
                {
                    // COM failures carry no error code of their own, so they are mapped to
                    // UnhandledException.
                    throw new ConnectorDefinitionExtractorException("Inventor API failed to read connector definition data.", e, ErrorCode.UnhandledException);
                }
                catch (ConnectorItemExtractorException e)
                {
                    // Keeps the item extractor's own error code rather than mapping it.
                    throw new ConnectorDefinitionExtractorException("Failed to extract conduit connector connection type.", e, e.ErrorCode);
                }
                catch (ApplicationException e)
                {
                    throw new ConnectorDefinitionExtractorException("Failed to get a valid parameter name with index.", e, ErrorCode.UnhandledException);
                }
            }
            catch (ConnectorDefinitionExtractorException e)
            {
                // Only ConnectorDefinitionExtractorException is reported here; any other exception
                // type skips ReportError but still reaches EndLog.
                _logWriter.ReportError(e.ErrorCode, e.Message);
                // A bare throw keeps the original stack trace, with the wrapped cause, for
                // callers.
                throw;
            }
            finally
            {
                _logWriter.EndLog();
            }
        }
    }
}
