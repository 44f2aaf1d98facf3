// Stands in for the CAD host's API: sketches, sketch entities, profiles and paths.
using System.Collections.Generic;
using System.Linq;

namespace Inventor
{
    // SketchToModelTransform maps sketch coordinates (x, y, 0) to model space; its z axis is the sketch normal.
    public class PlanarSketch
    {
        public string Name { get; set; }
        public object PlanarEntity { get; set; }
        public object ReferencedEntity { get; set; }
        /// <summary>
        /// Settable in this stub, so a test can place the sketch anywhere. The host's
        /// SketchToModelTransform is read-only and follows the sketch's plane.
        /// </summary>
        public Matrix SketchToModelTransform { get; set; } = new Matrix();

        public Plane PlanarEntityGeometry
        {
            get
            {
                this.SketchToModelTransform.GetCoordinateSystem(out Point origin, out _, out _, out Vector zAxis);
                return new Plane(origin, zAxis.AsUnitVector());
            }
        }

        public Point SketchToModelSpace(Point2d point)
        {
            Point p = new Point(point.X, point.Y, 0);
            p.TransformBy(this.SketchToModelTransform);
            return p;
        }

        internal UnitVector Axis(double x, double y, double z)
        {
            Vector v = new Vector(x, y, z);
            v.TransformBy(this.SketchToModelTransform);
            return v.AsUnitVector();
        }
    }

    // Parent is the sketch that maps the entity's 2D geometry into model space.
    public class SketchEntity
    {
        public PlanarSketch Parent { get; set; }
        public ObjectTypeEnum Type { get; set; }
        internal virtual object Curve2d => null;
        public Box2d RangeBox => this.Curve2d switch
        {
            LineSegment2d l => l.RangeBox,
            Arc2d a => a.RangeBox,
            Circle2d c => c.RangeBox,
            Point2d p => Box2d.Around(p.Data, p.Data),
            _ => null
        };
    }

    /// <summary>
    /// No constructor sets Type here, so a SketchPoint reports the default value of ObjectTypeEnum.
    /// In the host, a sketch point reports kSketchPointObject.
    /// </summary>
    public class SketchPoint : SketchEntity
    {
        public Point2d Geometry { get; set; }
        internal override object Curve2d => this.Geometry;
    }

    public class SketchLine : SketchEntity
    {
        public SketchLine() => this.Type = ObjectTypeEnum.kSketchLineObject;
        public LineSegment2d Geometry { get; set; }
        internal override object Curve2d => this.Geometry;
        public LineSegment Geometry3d => new LineSegment(this.Parent.SketchToModelSpace(this.Geometry.StartPoint), this.Parent.SketchToModelSpace(this.Geometry.EndPoint));
    }

    public class SketchArc : SketchEntity
    {
        public SketchArc() => this.Type = ObjectTypeEnum.kSketchArcObject;
        public Arc2d Geometry { get; set; }
        internal override object Curve2d => this.Geometry;
        public Arc3d Geometry3d => new Arc3d(this.Parent.SketchToModelSpace(this.Geometry.Center), this.Parent.Axis(0, 0, 1), this.Parent.Axis(1, 0, 0),
            this.Geometry.Radius, this.Geometry.StartAngle, this.Geometry.SweepAngle);
    }

    public class SketchCircle : SketchEntity
    {
        public SketchCircle() => this.Type = ObjectTypeEnum.kSketchCircleObject;
        public Circle2d Geometry { get; set; }
        internal override object Curve2d => this.Geometry;
        public Circle Geometry3d => new Circle(this.Parent.SketchToModelSpace(this.Geometry.Center), this.Parent.Axis(0, 0, 1), this.Geometry.Radius);
    }

    public class SketchEntity3D
    {
        public ObjectTypeEnum Type { get; set; }
    }

    public class SketchLine3D : SketchEntity3D
    {
        public SketchLine3D() => this.Type = ObjectTypeEnum.kSketchLine3dObject;
        public LineSegment Geometry { get; set; }
    }

    public class SketchArc3D : SketchEntity3D
    {
        public SketchArc3D() => this.Type = ObjectTypeEnum.kSketchArc3dObject;
        public Arc3d Geometry { get; set; }
    }

    public class SketchCircle3D : SketchEntity3D
    {
        public SketchCircle3D() => this.Type = ObjectTypeEnum.kSketchCircle3dObject;
        public Circle Geometry { get; set; }
    }

    public class DimensionConstraint { }

    public class GeometricConstraint { }

    // Parent is the PlanarSketch that the profile lies in.
    public class Profile : HostCollection<ProfilePath>
    {
        public object Parent { get; set; }
    }

    public class ProfilePath : HostCollection<ProfileEntity>
    {
        public Profile Parent { get; set; }

        // Closed when every line or arc end point meets another end point (a lone circle is closed).
        public bool Closed
        {
            get
            {
                List<Point2d> ends = new List<Point2d>();
                foreach (ProfileEntity entity in this)
                {
                    switch (entity.Curve)
                    {
                        case LineSegment2d l: ends.Add(l.StartPoint); ends.Add(l.EndPoint); break;
                        case Arc2d a: ends.Add(a.StartPoint); ends.Add(a.EndPoint); break;
                        case Circle2d: break;
                        default: return false;
                    }
                }
                return ends.All(p => ends.Count(q => q.DistanceTo(p) < 1e-8) % 2 == 0);
            }
        }
    }

    // Curve is the entity's 2D curve (LineSegment2d, Arc2d or Circle2d), by default that of its sketch entity.
    public class ProfileEntity
    {
        private object curve;
        public object Curve { get => this.curve ?? this.SketchEntity?.Curve2d; set => this.curve = value; }
        public Curve2dTypeEnum CurveType => CurveTypes.Of2d(this.Curve);
        public SketchEntity SketchEntity { get; set; }
        public bool OpposedToSketchEntity { get; set; }
    }

    public class Path : HostCollection<PathEntity> { }

    // Curve is the entity's model-space curve; SketchEntity is the SketchEntity or SketchEntity3D it comes from.
    public class PathEntity
    {
        public object Curve { get; set; }
        public CurveTypeEnum CurveType => CurveTypes.Of(this.Curve);
        public object SketchEntity { get; set; }
    }

    internal static class CurveTypes
    {
        public static CurveTypeEnum Of(object curve) => curve switch
        {
            LineSegment => CurveTypeEnum.kLineSegmentCurve,
            Arc3d => CurveTypeEnum.kCircularArcCurve,
            Circle => CurveTypeEnum.kCircleCurve,
            _ => CurveTypeEnum.kUnknownCurve
        };

        public static Curve2dTypeEnum Of2d(object curve) => curve switch
        {
            LineSegment2d => Curve2dTypeEnum.kLineSegmentCurve2d,
            Arc2d => Curve2dTypeEnum.kCircularArcCurve2d,
            Circle2d => Curve2dTypeEnum.kCircleCurve2d,
            _ => Curve2dTypeEnum.kUnknownCurve2d
        };
    }
}
