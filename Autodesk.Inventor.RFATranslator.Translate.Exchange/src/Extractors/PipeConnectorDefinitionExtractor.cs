/*
 * Builds a BIMPipeConnectorDefinition from an Inventor pipe connector definition in two stages.
 * First the injected base extractor fills the data shared by connector definitions. Then this
 * class reads the pipe enums, a diameter parameter for round connectors, flow and loss values
 * chosen by configuration and method, and the slope and description fields. Flow and pressure drop
 * values become Revit expression text through the parameter utilities. Each stage's errors become
 * ConnectorDefinitionExtractorException, which is reported to the log writer and rethrown, and the
 * log is closed on every path after StartLog.
 */
using System;
using System.Globalization;
using System.Runtime.InteropServices;
using Autodesk.Inventor.RFATranslator.Translate.Component;
using Autodesk.Inventor.RFATranslator.Translate.Exchange.Utils;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Extractors
{
    internal class PipeConnectorDefinitionExtractor : IConnectorDefinitionExtractor
    {
        public PipeConnectorDefinitionExtractor(
            IInventorObjectManager inventorObjectManager,
            IConnectorDefinitionBaseExtractor baseExtractor,
            IConnectorItemExtractor connectorItemExtractor,
            IParameterUtils parameterUtils,
            IAuxiliaryParameterExtractor auxiliaryParameterExtractor,
            IExtractorLogWriter logWriter)
        {
            _inventorObjectManager = inventorObjectManager;
            _baseExtractor = baseExtractor;
            _connectorItemExtractor = connectorItemExtractor;
            _parameterUtils = parameterUtils;
            _auxiliaryParameterExtractor = auxiliaryParameterExtractor;
            _logWriter = logWriter;
        }

        public BIMConnector.BIMConnectorDefinition Extract(global::Inventor.BIMConnectorDefinition invBIMConnectorDefinition)
        {
            // There is no null check here, so StartLog is always the first call.
            _logWriter.StartLog("BIMConnectorDefinition", invBIMConnectorDefinition);
            try
            {
                BIMConnector.BIMPipeConnectorDefinition connectorDefinition =
                    new BIMConnector.BIMPipeConnectorDefinition();

                try
                {
                    // Extract base connector data
                    _baseExtractor.Extract(invBIMConnectorDefinition, connectorDefinition);
                }
                catch (ConnectorDefinitionBaseExtractorException e)
                {
                    // Base stage errors keep their message and error code, so only the exception
                    // type changes.
                    throw new ConnectorDefinitionExtractorException(e.Message, e, e.ErrorCode);
                }

                try
                {
                    // Extract Pipe connector specific enum values
                    var invPipeConnectorDefinition = invBIMConnectorDefinition as global::Inventor.BIMPipeConnectorDefinition;
                    connectorDefinition.FlowConfiguration = _connectorItemExtractor.
                        ExtractPipeFlowConfiguration(invPipeConnectorDefinition.FlowConfiguration);
                    connectorDefinition.FlowDirection = _connectorItemExtractor.
                        ExtractFlowDirection(invPipeConnectorDefinition.FlowDirection);
                    connectorDefinition.LossMethod = _connectorItemExtractor.
                        ExtractPipeLossMethod(invPipeConnectorDefinition.LossMethod);
                    connectorDefinition.SystemType = _connectorItemExtractor.
                        ExtractPipeSystemType(invPipeConnectorDefinition.SystemType);

                    // Extract connector diameter parameter
                    if (BIMConnector.BIMConnectorShape.Round == connectorDefinition.ConnectorShape)
                    {
                        // The parameter name is the parent's name plus "_Diameter"; for a parent
                        // named Inlet it is Inlet_Diameter.
                        string connectorDefName = invBIMConnectorDefinition.Parent.Name;
                        var diameterParameter = ConnectorDefinitionExtractorUtils.
                            ExtractConnectorSizeParameter(invPipeConnectorDefinition.Diameter,
                            _inventorObjectManager, _auxiliaryParameterExtractor, connectorDefName + "_Diameter");
                        connectorDefinition.DiameterParameterId = diameterParameter.Id;
                    }

                    // Extract expression for Flow
                    switch(connectorDefinition.FlowConfiguration)
                    {
                        case BIMConnector.BIMPipeFlowConfiguration.Constant:
                            {
                                // The number is written with a decimal point whatever the current
                                // culture, as the expression converter reads it.
                                string stringExpression = string.Format(CultureInfo.InvariantCulture, "{0} l/s", invPipeConnectorDefinition.FlowValue);
                                // For a FlowValue of 2.5 the text "2.5 l/s" is passed to
                                // InvExpressionToRevit, and the result is stored as the flow
                                // expression.
                                connectorDefinition.FlowValueExpression = _parameterUtils.InvExpressionToRevit(stringExpression);
                            }
                            break;
                        case BIMConnector.BIMPipeFlowConfiguration.ConstantPerConnection:
                        case BIMConnector.BIMPipeFlowConfiguration.ConstantPerUnit:
                            // These configurations store the raw FlowValue as a plain factor, with
                            // no unit and no expression conversion.
                            connectorDefinition.FlowFactor = invPipeConnectorDefinition.FlowValue;
                            break;
                        // Any other configuration sets neither the flow expression nor the factor.
                        default:
                            break;
                    }

                    // Extract expression for Loss
                    if(connectorDefinition.LossMethod == BIMConnector.BIMPipeLossMethodType.Coefficient)
                    {
                        // A coefficient is stored as the raw number with no unit.
                        connectorDefinition.LossCoefficient = invPipeConnectorDefinition.LossValue;
                    }
                    else if (connectorDefinition.LossMethod == BIMConnector.BIMPipeLossMethodType.PressureDrop)
                    {
                        // Pressure drop is written in Pa with the invariant culture, so a
                        // LossValue of 150 gives "150 Pa" before conversion; other loss methods
                        // set neither field.
                        string stringExpression = string.Format(CultureInfo.InvariantCulture, "{0} Pa", invPipeConnectorDefinition.LossValue);
                        connectorDefinition.PressureDropExpression = _parameterUtils.InvExpressionToRevit(stringExpression);
                    }

                    // Extract simple data
                    connectorDefinition.AllowSlopeAdjustment = invPipeConnectorDefinition.AllowSlopeAdjustment;
                    connectorDefinition.Description = invPipeConnectorDefinition.Description;
                    return connectorDefinition;
                }
                catch(COMException e)
                {
                    throw new ConnectorDefinitionExtractorException("Inventor API failed to read connector definition data.", e,
                        Component.ErrorDefinitions.ErrorCode.ConnectorDefinitionReadError);
                }
                catch(ConnectorItemExtractorException e)
                {
                    // The item extractor's error code is kept so the report names the enum that
                    // failed.
                    throw new ConnectorDefinitionExtractorException("Failed to extract pipe connector enum values.", e, e.ErrorCode);
                }
                catch(System.ApplicationException e)
                {
                    // An ApplicationException raised in this block is mapped to
                    // ConnectorDefinitionReadError with this message.
                    throw new ConnectorDefinitionExtractorException("Failed to get a valid parameter name with index.", e,
                        Component.ErrorDefinitions.ErrorCode.ConnectorDefinitionReadError);
                }
            }
            catch(ConnectorDefinitionExtractorException e)
            {
                // Only ConnectorDefinitionExtractorException is reported here; other exception
                // types pass through unreported, but EndLog still runs.
                _logWriter.ReportError(e.ErrorCode, e.Message);
                throw;
            }
            finally
            {
                _logWriter.EndLog();
            }
        }

        IInventorObjectManager _inventorObjectManager;
        IConnectorDefinitionBaseExtractor _baseExtractor;
        IConnectorItemExtractor _connectorItemExtractor;
        IParameterUtils _parameterUtils;
        IExtractorLogWriter _logWriter;
        IAuxiliaryParameterExtractor _auxiliaryParameterExtractor;

    }

}
