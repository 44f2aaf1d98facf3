// Stands in for the CAD host's API: the BIM component, its description, connectors and links.
namespace Inventor
{
    public class BIMConnectors : HostCollection<BIMConnector> { }
    public class BIMConnectorLinks : HostCollection<BIMConnectorLink> { }

    public class BIMComponent
    {
        public BIMComponentDescription ComponentDescription { get; set; } = new BIMComponentDescription();
        public BIMConnectors Connectors { get; set; } = new BIMConnectors();
        public BIMConnectorLinks ConnectorLinks { get; set; } = new BIMConnectorLinks();
    }

    public class BIMComponentDescription
    {
        public int RevitFamilyCategory { get; set; }
        public string FamilyType { get; set; }
        public BIMComponentOrientationTypeEnum OrientationType { get; set; }
        public UserCoordinateSystem UserCoordinateSystemOrientation { get; set; }
    }

    public class BIMComponentProperty
    {
        public string Name { get; set; }
        public string Value { get; set; }
    }

    // Transformation maps the coordinate system's axes and origin into model space.
    public class UserCoordinateSystem
    {
        public string Name { get; set; }
        public Matrix Transformation { get; set; } = new Matrix();
    }

    // DefinitionType follows the kind of Definition.
    public class BIMConnector
    {
        public string Name { get; set; }
        public bool Suppressed { get; set; }
        public BIMConnectorDefinition Definition { get; set; }
        public BIMConnectorDefinitionTypeEnum DefinitionType => this.Definition switch
        {
            BIMCableTrayConnectorDefinition => BIMConnectorDefinitionTypeEnum.kCableTrayConnectorDefinition,
            BIMConduitConnectorDefinition => BIMConnectorDefinitionTypeEnum.kConduitConnectorDefinition,
            BIMDuctConnectorDefinition => BIMConnectorDefinitionTypeEnum.kDuctConnectorDefinition,
            BIMElectricalConnectorDefinition => BIMConnectorDefinitionTypeEnum.kElectricalConnectorDefinition,
            BIMPipeConnectorDefinition => BIMConnectorDefinitionTypeEnum.kPipeConnectorDefinition,
            _ => default
        };
    }

    public class BIMConnectorLink
    {
        public string Name { get; set; }
        public BIMConnector ConnectorOne { get; set; }
        public BIMConnector ConnectorTwo { get; set; }
    }

    // Geometry holds the model entities (faces, edges) that place the connector; Origin and Direction place it absolutely.
    public class BIMConnectorDefinition
    {
        public BIMConnector Parent { get; set; }
        public BIMConnectorShapeEnum Shape { get; set; }
        public Point Origin { get; set; }
        public UnitVector Direction { get; set; }
        public ObjectCollection Geometry { get; set; } = new ObjectCollection();
    }

    public class BIMCableTrayConnectorDefinition : BIMConnectorDefinition
    {
        public Parameter Height { get; set; }
        public Parameter Width { get; set; }
        public UnitVector WidthDirection { get; set; }
    }

    public class BIMConduitConnectorDefinition : BIMConnectorDefinition
    {
        public Parameter Diameter { get; set; }
    }

    public class BIMDuctConnectorDefinition : BIMConnectorDefinition
    {
        public BIMDuctFlowConfigurationEnum FlowConfiguration { get; set; }
        public BIMFlowDirectionEnum FlowDirection { get; set; }
        public BIMDuctLossMethodEnum LossMethod { get; set; }
        public BIMDuctSystemTypeEnum SystemType { get; set; }
        public Parameter Diameter { get; set; }
        public Parameter Height { get; set; }
        public Parameter Width { get; set; }
        public UnitVector WidthDirection { get; set; }
        public double FlowValue { get; set; }
        public double LossValue { get; set; }
        public string Description { get; set; }
    }

    public class BIMElectricalConnectorDefinition : BIMConnectorDefinition
    {
        public BIMElectricalSystemTypeEnum SystemType { get; set; }
        public BIMElectricalPowerFactorStateEnum PowerFactorState { get; set; }
        public string Description { get; set; }
        public string LoadClassification { get; set; }
        public bool HasMotor { get; set; }
        public int NumberOfPoles { get; set; }
        public double PowerFactor { get; set; }
        public double Voltage { get; set; }
        public double ApparentLoad { get; set; }
        public double ApparentLoadPhase1 { get; set; }
        public double ApparentLoadPhase2 { get; set; }
        public double ApparentLoadPhase3 { get; set; }
    }

    public class BIMPipeConnectorDefinition : BIMConnectorDefinition
    {
        public BIMPipeFlowConfigurationEnum FlowConfiguration { get; set; }
        public BIMFlowDirectionEnum FlowDirection { get; set; }
        public BIMPipeLossMethodEnum LossMethod { get; set; }
        public BIMPipeSystemTypeEnum SystemType { get; set; }
        public Parameter Diameter { get; set; }
        public double FlowValue { get; set; }
        public double LossValue { get; set; }
        public bool AllowSlopeAdjustment { get; set; }
        public string Description { get; set; }
    }
}
