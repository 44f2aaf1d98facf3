// Stands in for the CAD host's API: its enums, with the member names the project uses.
namespace Inventor
{
    public enum ObjectTypeEnum
    {
        /// <summary>
        /// Member values here count up from 1 and are not the host's values, so compare members by
        /// name and never store or exchange their numbers.
        /// </summary>
        kExtrudeFeatureObject = 1, kRevolveFeatureObject, kSweepFeatureObject, kLoftFeatureObject, kMirrorFeatureObject,
        kCircularPatternFeatureObject, kRectangularPatternFeatureObject,
        kSketchLineObject, kSketchArcObject, kSketchCircleObject, kSketchLine3dObject, kSketchArc3dObject, kSketchCircle3dObject
    }

    public enum HealthStatusEnum { kUpToDateHealth = 1, kSickHealth }

    public enum PartFeatureOperationEnum { kNewBodyOperation = 1, kJoinOperation, kCutOperation, kIntersectOperation }

    public enum PartFeatureExtentDirectionEnum { kPositiveExtentDirection = 1, kNegativeExtentDirection, kSymmetricExtentDirection }

    public enum PartFeatureExtentEnum { kDistanceExtent = 1, kThroughAllExtent, kToExtent, kFromToExtent, kAngleExtent, kFullSweepExtent, kDistanceFromFaceExtent }

    // The same extent kinds under the names that the checkers compare ExtentType with.
    public static class ExtentTypeEnum
    {
        public const PartFeatureExtentEnum kToExtent = PartFeatureExtentEnum.kToExtent;
        public const PartFeatureExtentEnum kFromToExtent = PartFeatureExtentEnum.kFromToExtent;
        public const PartFeatureExtentEnum kThroughAllExtent = PartFeatureExtentEnum.kThroughAllExtent;
        public const PartFeatureExtentEnum kDistanceFromFaceExtent = PartFeatureExtentEnum.kDistanceFromFaceExtent;
    }

    public enum SweepDefinitionEnum { kSweepDefinitionPath = 1 }

    public enum SweepProfileOrientationEnum { kParallelToOriginalProfile = 1 }

    public enum WorkPlaneDefinitionEnum { kPlaneAndOffsetWorkPlane = 1, kFixedWorkPlane }

    public enum SurfaceTypeEnum { kUnknownSurface, kPlaneSurface, kCylinderSurface, kConeSurface }

    public enum CurveTypeEnum { kUnknownCurve, kLineSegmentCurve, kLineCurve, kCircularArcCurve, kCircleCurve }

    public enum Curve2dTypeEnum { kUnknownCurve2d, kLineSegmentCurve2d, kCircularArcCurve2d, kCircleCurve2d }

    public enum UnitsTypeEnum
    {
        kDefaultDisplayLengthUnits = 1, kDefaultDisplayAngleUnits, kCentimeterLengthUnits, kMillimeterLengthUnits, kMeterLengthUnits,
        kInchLengthUnits, kFootLengthUnits, kDegreeAngleUnits
    }

    public enum IOMechanismEnum { kFileBrowseIOMechanism = 1 }

    public enum DwgVersionEnum { kAutoCAD2004Version = 2004, kAutoCAD2007Version = 2007, kAutoCAD2010Version = 2010, kAutoCAD2013Version = 2013 }

    public enum BIMComponentOrientationTypeEnum { kBIMComponentModelOrigin = 1, kBIMComponentViewCubeOrientation, kBIMComponentUserCoordinateSystem }

    // The project reads the five connector kinds under three sets of names; each set aliases the first.
    public enum BIMConnectorDefinitionTypeEnum
    {
        /// <summary>
        /// The three sets share the values 1 to 5, so ToString on such a value may print a name
        /// from any set, and a switch cannot list two aliased names as separate cases.
        /// </summary>
        kCableTrayConnectorDefinition = 1, kConduitConnectorDefinition, kDuctConnectorDefinition, kElectricalConnectorDefinition, kPipeConnectorDefinition,
        kCableTrayBIMConnectorDefinition = 1, kConduitBIMConnectorDefinition, kDuctBIMConnectorDefinition, kElectricBIMConnectorDefinition, kPipeBIMConnectorDefinition,
        kBIMReferenceDefinition = 1, kBIMSketchedDefinition, kBIMDerivedDefinition, kBIMExtractedDefinition, kBIMSurfaceDefinition
    }

    public enum BIMConnectorShapeEnum { kRectangularConnectorShape = 1, kRoundConnectorShape, kOvalConnectorShape }

    public enum BIMFlowDirectionEnum { kInFlow = 1, kOutFlow, kBidirectionalFlow }

    public enum BIMDuctFlowConfigurationEnum { kFlowRate = 1, kFlowFactor }

    public enum BIMDuctLossMethodEnum { kKFactor = 1, kFixed }

    public enum BIMDuctSystemTypeEnum { kSupplyAir = 1, kReturnAir, kExhaustAir }

    public enum BIMElectricalSystemTypeEnum { kNominalLoad = 1, kNominalLoadPerPhase, kOtherElectricalSystem }

    public enum BIMElectricalPowerFactorStateEnum { kLeading = 1, kLagging }

    public enum BIMPipeFlowConfigurationEnum { kConstant = 1, kConstantPerConnection, kConstantPerUnit }

    public enum BIMPipeLossMethodEnum { kCoefficient = 1, kPressureDrop }

    public enum BIMPipeSystemTypeEnum { kSupplyHydronic = 1, kReturnHydronic, kSanitary }
}
