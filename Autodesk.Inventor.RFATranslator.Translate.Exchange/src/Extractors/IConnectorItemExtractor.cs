/*
 * Maps each Inventor BIM enum used on connectors one-to-one to its component-side counterpart. The
 * enums cover definition type, shape and flow direction, plus duct, electrical and pipe system
 * settings. Each method takes one Inventor enum value and returns one component enum value.
 */
using static Autodesk.Inventor.RFATranslator.Translate.Component.BIMConnector;

using Inventor;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Extractors
{
    internal interface IConnectorItemExtractor
    {
        /// <summary>
        /// The definition type and shape mappings describe the connector itself rather than the
        /// system it belongs to.
        /// </summary>
        BIMConnectorDefinitionType ExtractConnectorDefinitionType(global::Inventor.BIMConnectorDefinitionTypeEnum invBIMConnectorDefintionType);

        BIMConnectorShape ExtractConnectorShape(global::Inventor.BIMConnectorShapeEnum invBIMConnectorShape);

        BIMFlowDirection ExtractFlowDirection(global::Inventor.BIMFlowDirectionEnum invFlowDirection);

        /// <summary>
        /// The duct group covers three settings: flow configuration, loss method and system type.
        /// </summary>
        BIMDuctFlowConfiguration ExtractDuctFlowConfiguration(global::Inventor.BIMDuctFlowConfigurationEnum invBIMDuctFlowConfiguration);

        BIMDuctLossMethodType ExtractDuctLossMethod(global::Inventor.BIMDuctLossMethodEnum invBIMDuctLossMethod);

        BIMDuctSystemType ExtractDuctSystemType(global::Inventor.BIMDuctSystemTypeEnum invBIMSystemType);

        /// <summary>
        /// The electrical group has two settings, power factor state and system type, and no flow
        /// or loss settings.
        /// </summary>
        BIMElectricalPowerFactorState ExtractElectricalPowerFactorState(global::Inventor.BIMElectricalPowerFactorStateEnum invBIMElectricalPowerFactorState);

        BIMElectricalSystemType ExtractElectricalSystemType(global::Inventor.BIMElectricalSystemTypeEnum invBIMElectricalSystemType);

        /// <summary>
        /// The pipe group has the same three settings as the duct group: flow configuration, loss
        /// method and system type.
        /// </summary>
        BIMPipeFlowConfiguration ExtractPipeFlowConfiguration(global::Inventor.BIMPipeFlowConfigurationEnum invBIMPipeFlowConfiguration);

        BIMPipeLossMethodType ExtractPipeLossMethod(global::Inventor.BIMPipeLossMethodEnum invBIMPipeLossMethod);

        BIMPipeSystemType ExtractPipeSystemType(global::Inventor.BIMPipeSystemTypeEnum invBIMPipeSystemType);
    }

}
