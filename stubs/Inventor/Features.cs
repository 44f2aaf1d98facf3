// Stands in for the CAD host's API: part features, their extents, bodies, faces, edges and work planes.
namespace Inventor
{
    public class PartFeatures : HostCollection<PartFeature> { }
    public class ReferenceFeatures : HostCollection<ReferenceFeature> { }
    public class FeaturePatternElements : HostCollection<FeaturePatternElement> { }
    public class SurfaceBodies : HostCollection<SurfaceBody> { }
    public class Faces : HostCollection<Face> { }
    public class EdgeLoops : HostCollection<EdgeLoop> { }
    public class Edges : HostCollection<Edge> { }

    // Parent is the owning PartComponentDefinition.
    public class PartFeature
    {
        public string Name { get; set; }
        /// <summary>
        /// This is settable here and set only by each subclass constructor, so a plain PartFeature
        /// or ReferenceFeature keeps 0, which matches no member, unlike the host, where every
        /// feature reports its own object type.
        /// </summary>
        public ObjectTypeEnum Type { get; set; }
        public object Parent { get; set; }
        public bool Suppressed { get; set; }
        public HealthStatusEnum HealthStatus { get; set; } = HealthStatusEnum.kUpToDateHealth;
        public SurfaceBodies SurfaceBodies { get; set; } = new SurfaceBodies();
        public Faces Faces { get; set; } = new Faces();
        public Asset Appearance { get; set; }
    }

    public class ExtrudeFeature : PartFeature
    {
        public ExtrudeFeature() => this.Type = ObjectTypeEnum.kExtrudeFeatureObject;
        public ExtrudeDefinition Definition { get; set; }
        public Parameter TaperAngle { get; set; }
        public Parameter TaperAngleTwo { get; set; }
        public Faces StartFaces { get; set; } = new Faces();
        public Faces EndFaces { get; set; } = new Faces();
    }

    // Extent and ExtentTwo hold DistanceExtent, ThroughAllExtent, ToExtent or FromToExtent objects.
    public class ExtrudeDefinition
    {
        public PartComponentDefinition Parent { get; set; }
        public Profile Profile { get; set; }
        public PartFeatureOperationEnum Operation { get; set; }
        public bool IsTwoDirectional { get; set; }
        public PartFeatureExtentEnum ExtentType { get; set; }
        public object Extent { get; set; }
        public PartFeatureExtentEnum ExtentTwoType { get; set; }
        public object ExtentTwo { get; set; }
    }

    public class DistanceExtent
    {
        public PartFeatureExtentDirectionEnum Direction { get; set; }
        public Parameter Distance { get; set; }
    }

    public class ThroughAllExtent
    {
        public PartFeatureExtentDirectionEnum Direction { get; set; }
    }

    public class ToExtent
    {
        public PartFeatureExtentDirectionEnum Direction { get; set; }
        public object ToEntity { get; set; }
        public bool ExtendToFace { get; set; }
        public bool MinimumSolution { get; set; }
    }

    public class FromToExtent
    {
        public object FromFace { get; set; }
        public object ToFace { get; set; }
    }

    public class AngleExtent
    {
        public PartFeatureExtentDirectionEnum Direction { get; set; }
        public Parameter Angle { get; set; }
    }

    // Extent and ExtentTwo hold AngleExtent, ToExtent or FromToExtent objects; AxisEntity is usually a SketchLine.
    public class RevolveFeature : PartFeature
    {
        public RevolveFeature() => this.Type = ObjectTypeEnum.kRevolveFeatureObject;
        public Profile Profile { get; set; }
        public object AxisEntity { get; set; }
        public PartFeatureOperationEnum Operation { get; set; }
        public bool IsTwoDirectional { get; set; }
        public PartFeatureExtentEnum ExtentType { get; set; }
        public object Extent { get; set; }
        public PartFeatureExtentEnum ExtentTwoType { get; set; }
        public object ExtentTwo { get; set; }
    }

    // _Definition holds a PathSweepDef for path sweeps.
    public class SweepFeature : PartFeature
    {
        public SweepFeature() => this.Type = ObjectTypeEnum.kSweepFeatureObject;
        public SweepDefinitionEnum DefinitionType { get; set; }
        public object _Definition { get; set; }
        public Profile Profile { get; set; }
        public Path Path { get; set; }
        public PartFeatureOperationEnum Operation { get; set; }
    }

    // Sections holds the loft's sections in order: Profile objects or Face objects.
    public class LoftFeature : PartFeature
    {
        public LoftFeature() => this.Type = ObjectTypeEnum.kLoftFeatureObject;
        public ObjectCollection Sections { get; set; } = new ObjectCollection();
        public PartFeatureOperationEnum Operation { get; set; }
    }

    public class PathSweepDef
    {
        public SweepProfileOrientationEnum ProfileOrientation { get; set; }
        public Parameter TaperAngle { get; set; }
    }

    public class RectangularPatternFeature : PartFeature
    {
        public RectangularPatternFeature() => this.Type = ObjectTypeEnum.kRectangularPatternFeatureObject;
        public ObjectCollection ParentFeatures { get; set; } = new ObjectCollection();
        public FeaturePatternElements PatternElements { get; set; } = new FeaturePatternElements();
    }

    public class CircularPatternFeature : PartFeature
    {
        public CircularPatternFeature() => this.Type = ObjectTypeEnum.kCircularPatternFeatureObject;
        public ObjectCollection ParentFeatures { get; set; } = new ObjectCollection();
        public FeaturePatternElements PatternElements { get; set; } = new FeaturePatternElements();
    }

    public class FeaturePatternElement
    {
        public Matrix Transform { get; set; } = new Matrix();
    }

    public class ReferenceFeature : PartFeature
    {
        public DerivedAssemblyComponent ReferenceComponent { get; set; }
    }

    public class SurfaceBody
    {
        public string Name { get; set; }
        public bool IsSolid { get; set; } = true;
        public bool Visible { get; set; } = true;
        public Asset Appearance { get; set; }
        public Faces Faces { get; set; } = new Faces();
    }

    // Geometry is a Plane, Cylinder or Cone; CreatedByFeature is the PartFeature that made the face.
    public class Face
    {
        public object Geometry { get; set; }
        public object CreatedByFeature { get; set; }
        /// <summary>
        /// Face, body, feature and edge links are independent lists here, and nothing keeps them in
        /// step, so code that builds a model must add each face to its body, its feature and each
        /// edge's Faces itself, whereas the host derives these links from the solid.
        /// </summary>
        public SurfaceBody SurfaceBody { get; set; }
        public EdgeLoops EdgeLoops { get; set; } = new EdgeLoops();
        public bool IsParamReversed { get; set; }
        public SketchEntity _CreatedFromCurve { get; set; }
        public Asset Appearance { get; set; }
        /// <summary>
        /// The type follows only the runtime class of Geometry, so any other object or null gives
        /// kUnknownSurface, while the host also reports kinds such as spheres, tori and spline
        /// surfaces that this stub's enum lacks.
        /// </summary>
        public SurfaceTypeEnum SurfaceType => this.Geometry switch
        {
            Plane => SurfaceTypeEnum.kPlaneSurface,
            Cylinder => SurfaceTypeEnum.kCylinderSurface,
            Cone => SurfaceTypeEnum.kConeSurface,
            _ => SurfaceTypeEnum.kUnknownSurface
        };
    }

    public class EdgeLoop
    {
        public bool IsOuterEdgeLoop { get; set; }
        public Edges Edges { get; set; } = new Edges();
    }

    // Geometry is a LineSegment, Arc3d or Circle; Faces are the faces that share the edge.
    public class Edge
    {
        public object Geometry { get; set; }
        public CurveTypeEnum GeometryType => CurveTypes.Of(this.Geometry);
        public Faces Faces { get; set; } = new Faces();
    }

    public class WorkPlane
    {
        public string Name { get; set; }
        public Plane Plane { get; set; }
        public WorkPlaneDefinitionEnum DefinitionType { get; set; }
        public ObjectCollection DrivenBy { get; set; } = new ObjectCollection();
    }
}
