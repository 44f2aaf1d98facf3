/*
 * Converts an Inventor duct BIM connector definition into a BIMDuctConnectorDefinition. The shared
 * base extractor fills the common properties first, including the connector shape. That shape
 * decides which size parameters are created: a diameter for circular connectors, or height, width
 * and a width direction for oval and rectangular ones. The connector item extractor maps the enum
 * values. Depending on the flow configuration and loss method, flow and loss values become plain
 * numbers or unit expressions converted by the parameter utilities. Every handled failure ends as
 * a ConnectorDefinitionExtractorException that is reported to the log writer and rethrown, with
 * logging started and ended around the run.
 */
using Autodesk.Inventor.RFATranslator.Translate.Component;
using static Autodesk.Inventor.RFATranslator.Translate.Component.BIMConnector;
using static Autodesk.Inventor.RFATranslator.Translate.Component.ErrorDefinitions;
using Autodesk.Inventor.RFATranslator.Translate.Exchange.Resources;
using Autodesk.Inventor.RFATranslator.Translate.Exchange.Utils;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Extractors
{
    internal class DuctConnectorDefinitionExtractor : IConnectorDefinitionExtractor
    {
        /// <summary>
        /// Used with the auxiliary parameter extractor only when ConnectorDefinitionExtractorUtils
        /// creates the size parameters for the connector's shape.
        /// </summary>
        private IInventorObjectManager _inventorObjectManager;
        private IConnectorDefinitionBaseExtractor _baseExtractor;
        private IConnectorItemExtractor _connectorItemExtractor;
        private IVectorExtractor _vectorExtractor;
        private IParameterUtils _parameterUtils;
        private IAuxiliaryParameterExtractor _auxiliaryParameterExtractor;
        private IExtractorLogWriter _logWriter;

        public DuctConnectorDefinitionExtractor(IInventorObjectManager inventorObjectManager
            , IConnectorDefinitionBaseExtractor baseExtractor, IConnectorItemExtractor connectorItemExtractor
            , IVectorExtractor vectorExtractor, IParameterUtils parameterUtils, IAuxiliaryParameterExtractor auxiliaryParameterExtractor
            , IExtractorLogWriter logWriter)
        {
            _inventorObjectManager = inventorObjectManager;
            _baseExtractor = baseExtractor;
            _connectorItemExtractor = connectorItemExtractor;
            _vectorExtractor = vectorExtractor;
            _parameterUtils = parameterUtils;
            _auxiliaryParameterExtractor = auxiliaryParameterExtractor;
            _logWriter = logWriter;
        }

        /// <summary>
        /// Extracts Inventor Duct Definition data.
        /// </summary>
        /// <param name="invBIMConnectorDefinition">The input Inventor Duct BIMConnectorDefinition.</param>
        /// <returns>Duct BIMConnectorDefinition.</returns>
        public BIMConnectorDefinition Extract(global::Inventor.BIMConnectorDefinition invBIMConnectorDefinition)
        {
            _logWriter.StartLog("BIMConnectorDefinition", invBIMConnectorDefinition);
            try
            {
                BIMDuctConnectorDefinition ductConnectDef = new BIMDuctConnectorDefinition();

                // set base connector definition properties
                try
                {
                    // This must run before the switch below, which reads ConnectorShape from this
                    // object. Base failures are rewrapped with their original message and error
                    // code.
                    _baseExtractor.Extract(invBIMConnectorDefinition, ductConnectDef);
                }
                catch (ConnectorDefinitionBaseExtractorException ex)
                {
                    throw new ConnectorDefinitionExtractorException(ex.Message, ex, ex.ErrorCode);
                }

                try
                {
                    // The cast expects a duct definition. Every duct property below is read from
                    // it, while Parent.Name is read from the untyped definition.
                    global::Inventor.BIMDuctConnectorDefinition invDuctConnectorDefinition = invBIMConnectorDefinition as global::Inventor.BIMDuctConnectorDefinition;

                    //enum type properties
                    ductConnectDef.FlowConfiguration = _connectorItemExtractor.ExtractDuctFlowConfiguration(invDuctConnectorDefinition.FlowConfiguration);
                    // The flow configuration and loss method mapped here decide, further down,
                    // which flow and loss fields get filled.
                    ductConnectDef.FlowDirection = _connectorItemExtractor.ExtractFlowDirection(invDuctConnectorDefinition.FlowDirection);
                    ductConnectDef.LossMethod = _connectorItemExtractor.ExtractDuctLossMethod(invDuctConnectorDefinition.LossMethod);
                    ductConnectDef.SystemType = _connectorItemExtractor.ExtractDuctSystemType(invDuctConnectorDefinition.SystemType);

                    //object type
                    string connDefName = invBIMConnectorDefinition.Parent.Name;
                    // Parameter names join the parent's name and a suffix: a parent named Inlet
                    // gives Inlet_Diameter, or Inlet_Height and Inlet_Width. Shapes other than
                    // these three create no size parameters and leave the ID and WidthDirection
                    // properties untouched.
                    switch (ductConnectDef.ConnectorShape)
                    {
                        case BIMConnectorShape.Circular:
                            Parameter diameter = ConnectorDefinitionExtractorUtils.ExtractConnectorSizeParameter(invDuctConnectorDefinition.Diameter, _inventorObjectManager, _auxiliaryParameterExtractor, connDefName + "_Diameter");
                            ductConnectDef.DiameterParameterId = diameter.Id;
                            break;

                        case BIMConnectorShape.Oval:
                        case BIMConnectorShape.Rectangular:
                            Parameter height = ConnectorDefinitionExtractorUtils.ExtractConnectorSizeParameter(invDuctConnectorDefinition.Height, _inventorObjectManager, _auxiliaryParameterExtractor, connDefName + "_Height");
                            ductConnectDef.HeightParameterId = height.Id;
                            Parameter width = ConnectorDefinitionExtractorUtils.ExtractConnectorSizeParameter(invDuctConnectorDefinition.Width, _inventorObjectManager, _auxiliaryParameterExtractor, connDefName + "_Width");
                            ductConnectDef.WidthParameterId = width.Id;
                            // Only oval and rectangular connectors carry a width direction, read
                            // through the vector extractor.
                            ductConnectDef.WidthDirection = _vectorExtractor.Extract(invDuctConnectorDefinition.WidthDirection);
                            break;
                    }

                    //double type in db inches or string
                    if (ductConnectDef.FlowConfiguration == BIMDuctFlowConfiguration.FlowRate)
                    {
                        // The number is written with a decimal point whatever the current culture,
                        // as the expression converter reads it.
                        string invFlowRateString = System.FormattableString.Invariant($"{invDuctConnectorDefinition.FlowValue} l/s");
                        // For example, a FlowValue of 12.5 becomes "12.5 l/s" before conversion.
                        // For FlowFactor the same FlowValue is stored as a bare number, and other
                        // configurations leave both fields untouched.
                        ductConnectDef.FlowValueExpression = _parameterUtils.InvExpressionToRevit(invFlowRateString);
                    }
                    else if (ductConnectDef.FlowConfiguration == BIMDuctFlowConfiguration.FlowFactor)
                    {
                        ductConnectDef.FlowFactor = invDuctConnectorDefinition.FlowValue;
                    }

                    // LossValue follows the same pattern: it is stored bare as LossCoefficient for
                    // K_Factor, turned into an expression such as "25 Pa" for Fixed, and ignored
                    // for any other method.
                    if (ductConnectDef.LossMethod == BIMDuctLossMethodType.K_Factor)
                    {
                        ductConnectDef.LossCoefficient = invDuctConnectorDefinition.LossValue;
                    }
                    else if (ductConnectDef.LossMethod == BIMDuctLossMethodType.Fixed)
                    {
                        string invPressureDropString = System.FormattableString.Invariant($"{invDuctConnectorDefinition.LossValue} Pa");
                        ductConnectDef.PressureDropExpression = _parameterUtils.InvExpressionToRevit(invPressureDropString);
                    }

                    // optional string property
                    ductConnectDef.Description = invDuctConnectorDefinition.Description;
                    return ductConnectDef;
                }
                catch (System.Runtime.InteropServices.COMException ex)
                {
                    // COM read failures and ApplicationException failures get
                    // ErrorCode.INVENTOR_VALUE_NULL, while enum mapping failures keep the error
                    // code they carry.
                    throw new ConnectorDefinitionExtractorException("Inventor API failed to read connector definition data.", ex, ErrorCode.INVENTOR_VALUE_NULL);
                }
                catch (ConnectorItemExtractorException ex)
                {
                    throw new ConnectorDefinitionExtractorException("Failed to extract duct connector enum values", ex, ex.ErrorCode);
                }
                catch (System.ApplicationException ex)
                {
                    throw new ConnectorDefinitionExtractorException("Failed to get a valid parameter name with index.", ex, ErrorCode.INVENTOR_VALUE_NULL);
                }
            }
            catch (ConnectorDefinitionExtractorException ex)
            {
                // Only ConnectorDefinitionExtractorException is reported here, including the
                // rewrapped base failures. Other exception types pass through unreported, though
                // EndLog still runs.
                _logWriter.ReportError(ex.ErrorCode, ex.Message);
                throw;
            }
            finally
            {
                _logWriter.EndLog();
            }
        }
    }
}
