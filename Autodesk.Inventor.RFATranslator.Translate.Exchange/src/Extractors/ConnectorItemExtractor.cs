/*
 * Translates Inventor connector enumeration values into the neutral connector model's
 * enumerations, one method per enumeration, with no state and no collaborators. Each method is a
 * switch expression that lists the supported values explicitly. Any value not listed, whether
 * Inventor defines it or not, reaches the discard arm and throws the exception built by
 * Unsupported, which carries ErrorExtractConnectorItem. ConnectorExtractor and
 * ConnectorDefinitionBaseExtractor wrap that exception into their own.
 */
using static Autodesk.Inventor.RFATranslator.Translate.Component.BIMConnector;
using Autodesk.Inventor.RFATranslator.Translate.Exchange.Utils;
using Inventor;
using ErrorCode = Autodesk.Inventor.RFATranslator.Translate.Component.ErrorDefinitions.ErrorCode;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Extractors
{
    /// <summary>
    /// Maps each Inventor connector enum to the matching neutral connector enum; a value with no
    /// match throws ConnectorItemExtractorException.
    /// </summary>
    internal class ConnectorItemExtractor : IConnectorItemExtractor
    {
        /// <summary>
        /// Five definition types map one to one by name; any other value, such as an integer cast
        /// outside the enum, throws.
        /// </summary>
        public BIMConnectorDefinitionType ExtractConnectorDefinitionType(BIMConnectorDefinitionTypeEnum invBIMConnectorDefintionType) =>
            invBIMConnectorDefintionType switch
            {
                BIMConnectorDefinitionTypeEnum.kCableTrayConnectorDefinition => BIMConnectorDefinitionType.CableTray,
                BIMConnectorDefinitionTypeEnum.kConduitConnectorDefinition => BIMConnectorDefinitionType.Conduit,
                BIMConnectorDefinitionTypeEnum.kDuctConnectorDefinition => BIMConnectorDefinitionType.Duct,
                BIMConnectorDefinitionTypeEnum.kElectricalConnectorDefinition => BIMConnectorDefinitionType.Electrical,
                BIMConnectorDefinitionTypeEnum.kPipeConnectorDefinition => BIMConnectorDefinitionType.Pipe,
                _ => throw Unsupported(invBIMConnectorDefintionType)
            };

        /// <summary>
        /// Round, rectangular and oval shapes map directly; ConnectorDefinitionBaseExtractor keeps
        /// this method's error code when it wraps a failure here.
        /// </summary>
        public BIMConnectorShape ExtractConnectorShape(BIMConnectorShapeEnum invBIMConnectorShape) =>
            invBIMConnectorShape switch
            {
                BIMConnectorShapeEnum.kRoundConnectorShape => BIMConnectorShape.Round,
                BIMConnectorShapeEnum.kRectangularConnectorShape => BIMConnectorShape.Rectangular,
                BIMConnectorShapeEnum.kOvalConnectorShape => BIMConnectorShape.Oval,
                _ => throw Unsupported(invBIMConnectorShape)
            };

        /// <summary>
        /// Three flow directions map by name; bidirectional is a value of its own, not a
        /// combination of in and out.
        /// </summary>
        public BIMFlowDirection ExtractFlowDirection(BIMFlowDirectionEnum invFlowDirection) =>
            invFlowDirection switch
            {
                BIMFlowDirectionEnum.kBidirectionalFlow => BIMFlowDirection.Bidirectional,
                BIMFlowDirectionEnum.kInFlow => BIMFlowDirection.In,
                BIMFlowDirectionEnum.kOutFlow => BIMFlowDirection.Out,
                _ => throw Unsupported(invFlowDirection)
            };

        /// <summary>
        /// Only the rate and factor configurations are accepted for ducts.
        /// </summary>
        public BIMDuctFlowConfiguration ExtractDuctFlowConfiguration(BIMDuctFlowConfigurationEnum invBIMDuctFlowConfiguration) =>
            invBIMDuctFlowConfiguration switch
            {
                BIMDuctFlowConfigurationEnum.kFlowRate => BIMDuctFlowConfiguration.FlowRate,
                BIMDuctFlowConfigurationEnum.kFlowFactor => BIMDuctFlowConfiguration.FlowFactor,
                _ => throw Unsupported(invBIMDuctFlowConfiguration)
            };

        /// <summary>
        /// The Inventor K factor value maps to K_Factor, the neutral enum's name for it.
        /// </summary>
        public BIMDuctLossMethodType ExtractDuctLossMethod(BIMDuctLossMethodEnum invBIMDuctLossMethod) =>
            invBIMDuctLossMethod switch
            {
                BIMDuctLossMethodEnum.kKFactor => BIMDuctLossMethodType.K_Factor,
                BIMDuctLossMethodEnum.kFixed => BIMDuctLossMethodType.Fixed,
                _ => throw Unsupported(invBIMDuctLossMethod)
            };

        /// <summary>
        /// Supply, return and exhaust air are the duct systems accepted.
        /// </summary>
        public BIMDuctSystemType ExtractDuctSystemType(BIMDuctSystemTypeEnum invBIMSystemType) =>
            invBIMSystemType switch
            {
                BIMDuctSystemTypeEnum.kSupplyAir => BIMDuctSystemType.SupplyAir,
                BIMDuctSystemTypeEnum.kReturnAir => BIMDuctSystemType.ReturnAir,
                BIMDuctSystemTypeEnum.kExhaustAir => BIMDuctSystemType.ExhaustAir,
                _ => throw Unsupported(invBIMSystemType)
            };

        /// <summary>
        /// Lagging and leading are the two power factor states accepted.
        /// </summary>
        public BIMElectricalPowerFactorState ExtractElectricalPowerFactorState(BIMElectricalPowerFactorStateEnum invBIMElectricalPowerFactorState) =>
            invBIMElectricalPowerFactorState switch
            {
                BIMElectricalPowerFactorStateEnum.kLagging => BIMElectricalPowerFactorState.Lagging,
                BIMElectricalPowerFactorStateEnum.kLeading => BIMElectricalPowerFactorState.Leading,
                _ => throw Unsupported(invBIMElectricalPowerFactorState)
            };

        /// <summary>
        /// The neutral enum names the other-system value just Other.
        /// </summary>
        public BIMElectricalSystemType ExtractElectricalSystemType(BIMElectricalSystemTypeEnum invBIMElectricalSystemType) =>
            invBIMElectricalSystemType switch
            {
                BIMElectricalSystemTypeEnum.kNominalLoad => BIMElectricalSystemType.NominalLoad,
                BIMElectricalSystemTypeEnum.kNominalLoadPerPhase => BIMElectricalSystemType.NominalLoadPerPhase,
                BIMElectricalSystemTypeEnum.kOtherElectricalSystem => BIMElectricalSystemType.Other,
                _ => throw Unsupported(invBIMElectricalSystemType)
            };

        /// <summary>
        /// Pipe flow can be constant overall, per connection or per unit; each maps by name.
        /// </summary>
        public BIMPipeFlowConfiguration ExtractPipeFlowConfiguration(BIMPipeFlowConfigurationEnum invBIMPipeFlowConfiguration) =>
            invBIMPipeFlowConfiguration switch
            {
                BIMPipeFlowConfigurationEnum.kConstant => BIMPipeFlowConfiguration.Constant,
                BIMPipeFlowConfigurationEnum.kConstantPerConnection => BIMPipeFlowConfiguration.ConstantPerConnection,
                BIMPipeFlowConfigurationEnum.kConstantPerUnit => BIMPipeFlowConfiguration.ConstantPerUnit,
                _ => throw Unsupported(invBIMPipeFlowConfiguration)
            };

        /// <summary>
        /// Coefficient and pressure drop are the pipe loss methods accepted.
        /// </summary>
        public BIMPipeLossMethodType ExtractPipeLossMethod(BIMPipeLossMethodEnum invBIMPipeLossMethod) =>
            invBIMPipeLossMethod switch
            {
                BIMPipeLossMethodEnum.kCoefficient => BIMPipeLossMethodType.Coefficient,
                BIMPipeLossMethodEnum.kPressureDrop => BIMPipeLossMethodType.PressureDrop,
                _ => throw Unsupported(invBIMPipeLossMethod)
            };

        /// <summary>
        /// Hydronic supply, hydronic return and sanitary are the pipe systems accepted.
        /// </summary>
        public BIMPipeSystemType ExtractPipeSystemType(BIMPipeSystemTypeEnum invBIMPipeSystemType) =>
            invBIMPipeSystemType switch
            {
                BIMPipeSystemTypeEnum.kSupplyHydronic => BIMPipeSystemType.SupplyHydronic,
                BIMPipeSystemTypeEnum.kReturnHydronic => BIMPipeSystemType.ReturnHydronic,
                BIMPipeSystemTypeEnum.kSanitary => BIMPipeSystemType.Sanitary,
                _ => throw Unsupported(invBIMPipeSystemType)
            };

        /// <summary>
        /// Returns the exception rather than throwing it, so each switch arm can use it in a throw
        /// expression. The message names the enum type and the value; an undefined value cast as
        /// (BIMConnectorShapeEnum)99 prints as 99, since Enum.ToString falls back to the number.
        /// </summary>
        private static ConnectorItemExtractorException Unsupported(System.Enum invValue) =>
            new ConnectorItemExtractorException($"ConnectorItemExtractor: unsupported {invValue.GetType().Name} value {invValue}", ErrorCode.ErrorExtractConnectorItem);
    }
}
