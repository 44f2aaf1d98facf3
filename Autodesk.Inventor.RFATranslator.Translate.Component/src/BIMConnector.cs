namespace Autodesk.Inventor.RFATranslator.Translate.Component
{
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// An MEP connector of the component. Its nested types are declared here so that callers can
    /// import them with using static.
    /// </summary>
    [Serializable]
    public class BIMConnector : Element
    {
        public BIMConnector.BIMConnectorDefinitionType DefinitionType { get; set; }

        public BIMConnector.BIMConnectorDefinition Definition { get; set; }

        /// <summary>
        /// Visits the definition's location and directions before the base element.
        /// </summary>
        public override void Accept(IVisitor visitor)
        {
            this.Definition.Accept(visitor);
            base.Accept(visitor);
        }

        /// <summary>
        /// A direction is visited as a unit vector, so that an orientation turns it and a unit
        /// conversion leaves its length; the result is written back.
        /// </summary>
        private static void VisitDirection(IVisitor visitor, Vector direction)
        {
            UnitVector unitVector = new UnitVector();
            unitVector.SetValue(direction);
            visitor.Visit(unitVector);
            (direction.X, direction.Y, direction.Z) = (unitVector.X, unitVector.Y, unitVector.Z);
        }

        /// <summary>
        /// The shape and location every kind of connector has. A size parameter id is InvalidId
        /// when the shape has no such size.
        /// </summary>
        [Serializable]
        [XmlInclude(typeof(BIMConnector.BIMCableTrayConnectorDefinition)), XmlInclude(typeof(BIMConnector.BIMConduitConnectorDefinition)), XmlInclude(typeof(BIMConnector.BIMDuctConnectorDefinition)), XmlInclude(typeof(BIMConnector.BIMElectricalConnectorDefinition)), XmlInclude(typeof(BIMConnector.BIMPipeConnectorDefinition))]
        public abstract class BIMConnectorDefinition
        {
            public BIMConnector.BIMConnectorShape ConnectorShape { get; set; }

            public BIMConnector.BIMConnectorLocation Location { get; set; }

            public virtual void Accept(IVisitor visitor)
            {
                this.Location.Accept(visitor);
            }
        }

        [Serializable]
        public class BIMCableTrayConnectorDefinition : BIMConnector.BIMConnectorDefinition
        {
            public uint HeightParameterId { get; set; }

            public uint WidthParameterId { get; set; }

            public Vector WidthDirection { get; set; }

            /// <summary>
            /// WidthDirection is set for rectangular shapes only.
            /// </summary>
            public override void Accept(IVisitor visitor)
            {
                if (this.WidthDirection != null)
                {
                    BIMConnector.VisitDirection(visitor, this.WidthDirection);
                }
                base.Accept(visitor);
            }
        }

        [Serializable]
        public class BIMConduitConnectorDefinition : BIMConnector.BIMConnectorDefinition
        {
            public uint DiameterParameterId { get; set; }
        }

        /// <summary>
        /// The flow and pressure drop expressions carry their units in Revit syntax.
        /// </summary>
        [Serializable]
        public class BIMDuctConnectorDefinition : BIMConnector.BIMConnectorDefinition
        {
            public BIMConnector.BIMDuctFlowConfiguration FlowConfiguration { get; set; }

            public BIMConnector.BIMFlowDirection FlowDirection { get; set; }

            public BIMConnector.BIMDuctLossMethodType LossMethod { get; set; }

            public BIMConnector.BIMDuctSystemType SystemType { get; set; }

            public uint DiameterParameterId { get; set; }

            public uint HeightParameterId { get; set; }

            public uint WidthParameterId { get; set; }

            public Vector WidthDirection { get; set; }

            public string FlowValueExpression { get; set; }

            public double FlowFactor { get; set; }

            public double LossCoefficient { get; set; }

            public string PressureDropExpression { get; set; }

            public string Description { get; set; }

            /// <summary>
            /// WidthDirection is set for oval and rectangular shapes only.
            /// </summary>
            public override void Accept(IVisitor visitor)
            {
                if (this.WidthDirection != null)
                {
                    BIMConnector.VisitDirection(visitor, this.WidthDirection);
                }
                base.Accept(visitor);
            }
        }

        /// <summary>
        /// The load, voltage and power values are set for the nominal load system types only.
        /// </summary>
        [Serializable]
        public class BIMElectricalConnectorDefinition : BIMConnector.BIMConnectorDefinition
        {
            public BIMConnector.BIMElectricalSystemType SystemType { get; set; }

            public string Description { get; set; }

            public string LoadClassification { get; set; }

            public bool HasMotor { get; set; }

            public int NumberOfPoles { get; set; }

            public double PowerFactor { get; set; }

            public BIMConnector.BIMElectricalPowerFactorState PowerFactorState { get; set; }

            public string VoltageExpression { get; set; }

            public string ApparentLoadExpression { get; set; }

            public string ApparentLoadPhase1Expression { get; set; }

            public string ApparentLoadPhase2Expression { get; set; }

            public string ApparentLoadPhase3Expression { get; set; }
        }

        [Serializable]
        public class BIMPipeConnectorDefinition : BIMConnector.BIMConnectorDefinition
        {
            public BIMConnector.BIMPipeFlowConfiguration FlowConfiguration { get; set; }

            public BIMConnector.BIMFlowDirection FlowDirection { get; set; }

            public BIMConnector.BIMPipeLossMethodType LossMethod { get; set; }

            public BIMConnector.BIMPipeSystemType SystemType { get; set; }

            public uint DiameterParameterId { get; set; }

            public string FlowValueExpression { get; set; }

            public double FlowFactor { get; set; }

            public double LossCoefficient { get; set; }

            public string PressureDropExpression { get; set; }

            public bool AllowSlopeAdjustment { get; set; }

            public string Description { get; set; }
        }

        /// <summary>
        /// Where the connector sits; Direction points out of the component.
        /// </summary>
        [Serializable]
        [XmlInclude(typeof(BIMConnector.AbsoluteConnectorLocation))]
        public abstract class BIMConnectorLocation
        {
            public Vector Direction { get; set; }

            public virtual void Accept(IVisitor visitor)
            {
                BIMConnector.VisitDirection(visitor, this.Direction);
            }
        }

        /// <summary>
        /// A location on a planar face, with an edge of it. The face is a registered element and is
        /// visited on its own.
        /// </summary>
        [Serializable]
        public class ReferencedConnectorLocation : BIMConnector.BIMConnectorLocation
        {
            public PlanarFace FaceLocation { get; set; }

            public Geometry EdgeOnLoopLocation { get; set; }

            public override void Accept(IVisitor visitor)
            {
                this.EdgeOnLoopLocation.Accept(visitor);
                base.Accept(visitor);
            }
        }

        /// <summary>
        /// A location given by its origin point.
        /// </summary>
        [Serializable]
        public class AbsoluteConnectorLocation : BIMConnector.BIMConnectorLocation
        {
            public Point Origin { get; set; }

            public override void Accept(IVisitor visitor)
            {
                visitor.Visit(this.Origin);
                base.Accept(visitor);
            }
        }

        public enum BIMConnectorDefinitionType
        {
            CableTray,
            Conduit,
            Duct,
            Electrical,
            Pipe
        }

        /// <summary>
        /// Circular and kRectangle are the names some callers use for Round and Rectangular.
        /// </summary>
        public enum BIMConnectorShape
        {
            Round,
            Rectangular,
            Oval,
            Circular = Round,
            kRectangle = Rectangular
        }

        public enum BIMFlowDirection
        {
            Bidirectional,
            In,
            Out
        }

        public enum BIMDuctFlowConfiguration
        {
            FlowRate,
            FlowFactor
        }

        public enum BIMDuctLossMethodType
        {
            K_Factor,
            Fixed
        }

        public enum BIMDuctSystemType
        {
            SupplyAir,
            ReturnAir,
            ExhaustAir,
            OtherAir
        }

        public enum BIMElectricalPowerFactorState
        {
            Lagging,
            Leading
        }

        /// <summary>
        /// Only the nominal load types carry load, voltage and power values.
        /// </summary>
        public enum BIMElectricalSystemType
        {
            NominalLoad,
            NominalLoadPerPhase,
            Other
        }

        public enum BIMPipeFlowConfiguration
        {
            Constant,
            ConstantPerConnection,
            ConstantPerUnit
        }

        public enum BIMPipeLossMethodType
        {
            Coefficient,
            PressureDrop
        }

        public enum BIMPipeSystemType
        {
            SupplyHydronic,
            ReturnHydronic,
            DomesticHotWater,
            DomesticColdWater,
            Sanitary,
            OtherPipe
        }
    }
}
