/*
 * Converts an Inventor electrical BIM connector definition into a
 * BIMElectricalConnectorDefinition. The shared base extractor fills the common properties, then
 * the system type is mapped and the description copied. Load data is copied only when the system
 * type is NominalLoad or NominalLoadPerPhase. Both types get load classification, motor flag, pole
 * count, power factor, its state and a voltage expression, plus either one apparent load or three
 * per-phase loads, each formatted with a unit and converted by the parameter utilities. Handled
 * failures become ConnectorDefinitionExtractorException, which is reported to the log writer and
 * rethrown, with logging started and ended around the run.
 */
using Autodesk.Inventor.RFATranslator.Translate.Component;
using static Autodesk.Inventor.RFATranslator.Translate.Component.BIMConnector;
using static Autodesk.Inventor.RFATranslator.Translate.Component.ErrorDefinitions;
using Autodesk.Inventor.RFATranslator.Translate.Exchange.Resources;
using Autodesk.Inventor.RFATranslator.Translate.Exchange.Utils;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Extractors
{
    internal class ElectricalConnectorDefinitionExtractor : IConnectorDefinitionExtractor
    {
        IInventorObjectManager _inventorObjectManager;
        IConnectorDefinitionBaseExtractor _baseExtractor;
        IConnectorItemExtractor _connectorItemExtractor;
        /// <summary>
        /// Converts the unit-suffixed strings built for voltage and apparent loads into the
        /// expressions stored on the output.
        /// </summary>
        IParameterUtils _parameterUtils;
        private IExtractorLogWriter _logWriter;

        public ElectricalConnectorDefinitionExtractor(IInventorObjectManager inventorObjectManager
            , IConnectorDefinitionBaseExtractor baseExtractor, IConnectorItemExtractor connectorItemExtractor
            , IParameterUtils parameterUtils, IExtractorLogWriter logWriter)
        {
            _inventorObjectManager = inventorObjectManager;
            _baseExtractor = baseExtractor;
            _connectorItemExtractor = connectorItemExtractor;
            _parameterUtils = parameterUtils;
            _logWriter = logWriter;
        }

        /// <summary>
        /// Extracts Inventor Electrical Definition data.
        /// </summary>
        /// <param name="invBIMConnectorDefinition">The input Inventor Electrical BIMConnectorDefinition.</param>
        /// <returns>Electrical BIMConnectorDefinition.</returns>
        public BIMConnectorDefinition Extract(global::Inventor.BIMConnectorDefinition invBIMConnectorDefinition)
        {
            _logWriter.StartLog("BIMConnectorDefinition", invBIMConnectorDefinition);
            try
            {
                BIMElectricalConnectorDefinition elecConnectDef = new BIMElectricalConnectorDefinition();

                // set base connector definition properties
                try
                {
                    // This runs before any electrical property is read. Base failures are
                    // rewrapped keeping their message and error code.
                    _baseExtractor.Extract(invBIMConnectorDefinition, elecConnectDef);
                }
                catch (ConnectorDefinitionBaseExtractorException ex)
                {
                    throw new ConnectorDefinitionExtractorException(ex.Message, ex, ex.ErrorCode);
                }

                try
                {
                    // The cast expects an electrical definition; the system type read from it
                    // decides everything below.
                    global::Inventor.BIMElectricalConnectorDefinition invElecConnectorDefinition = invBIMConnectorDefinition as global::Inventor.BIMElectricalConnectorDefinition;

                    //enum type properties
                    elecConnectDef.SystemType = _connectorItemExtractor.ExtractElectricalSystemType(invElecConnectorDefinition.SystemType);

                    // optional string property
                    elecConnectDef.Description = invElecConnectorDefinition.Description;

                    // Any other system type leaves all load, voltage and power factor properties
                    // as constructed.
                    bool hasNominalLoad = elecConnectDef.SystemType == BIMElectricalSystemType.NominalLoad;
                    bool hasNominalLoadPerPhase = elecConnectDef.SystemType == BIMElectricalSystemType.NominalLoadPerPhase;
                    if (hasNominalLoad || hasNominalLoadPerPhase)
                    {
                        elecConnectDef.LoadClassification = invElecConnectorDefinition.LoadClassification;
                        elecConnectDef.HasMotor = invElecConnectorDefinition.HasMotor;
                        elecConnectDef.NumberOfPoles = invElecConnectorDefinition.NumberOfPoles;
                        elecConnectDef.PowerFactor = invElecConnectorDefinition.PowerFactor;
                        elecConnectDef.PowerFactorState = _connectorItemExtractor.ExtractElectricalPowerFactorState(invElecConnectorDefinition.PowerFactorState);

                        // Numbers are formatted with the invariant culture, so a Voltage of 230.5
                        // gives "230.5 V" even where the current culture writes a decimal comma.
                        string invVoltageString = System.FormattableString.Invariant($"{invElecConnectorDefinition.Voltage} V");
                        elecConnectDef.VoltageExpression = _parameterUtils.InvExpressionToRevit(invVoltageString);
                        // NominalLoad fills one apparent load. NominalLoadPerPhase fills three
                        // instead: per-phase values 1000, 1000 and 500 give "1000 W", "1000 W" and
                        // "500 W".
                        if (hasNominalLoad)
                        {
                            string invApparentLoadString = System.FormattableString.Invariant($"{invElecConnectorDefinition.ApparentLoad} W");
                            elecConnectDef.ApparentLoadExpression = _parameterUtils.InvExpressionToRevit(invApparentLoadString);
                        }
                        else
                        {
                            string invValueLoadPhase1String = System.FormattableString.Invariant($"{invElecConnectorDefinition.ApparentLoadPhase1} W");
                            elecConnectDef.ApparentLoadPhase1Expression = _parameterUtils.InvExpressionToRevit(invValueLoadPhase1String);
                            string invValueLoadPhase2String = System.FormattableString.Invariant($"{invElecConnectorDefinition.ApparentLoadPhase2} W");
                            elecConnectDef.ApparentLoadPhase2Expression = _parameterUtils.InvExpressionToRevit(invValueLoadPhase2String);
                            string invValueLoadPhase3String = System.FormattableString.Invariant($"{invElecConnectorDefinition.ApparentLoadPhase3} W");
                            elecConnectDef.ApparentLoadPhase3Expression = _parameterUtils.InvExpressionToRevit(invValueLoadPhase3String);
                        }

                    }
                    return elecConnectDef;
                }
                catch (System.Runtime.InteropServices.COMException ex)
                {
                    // COM read failures get ErrorCode.INVENTOR_VALUE_NULL, while enum mapping
                    // failures for system type or power factor state keep the error code they
                    // carry.
                    throw new ConnectorDefinitionExtractorException("Inventor API failed to read connector definition data.", ex, ErrorCode.INVENTOR_VALUE_NULL);
                }
                catch (ConnectorItemExtractorException ex)
                {
                    throw new ConnectorDefinitionExtractorException("Failed to extract electrical connector enum values.", ex, ex.ErrorCode);
                }
            }
            catch (ConnectorDefinitionExtractorException ex)
            {
                // Only ConnectorDefinitionExtractorException is reported here. Other exception
                // types, including any ApplicationException, pass through unreported, though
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
