/*
 * Describes a circular arc by its end points, center and normal, and transforms, compares or
 * copies it. TransformBy and Clone each build a new Arc from the four members, and Intersect
 * answers only Equal or Unknown.
 */
namespace Autodesk.Inventor.RFATranslator.Translate.Component
{
    using System;

    /// <summary>
    /// Runs from StartPoint to EndPoint counter-clockwise about Normal.
    /// </summary>
    [Serializable]
    public class Arc : Geometry
    {
        public Point StartPoint { get; set; }

        public Point EndPoint { get; set; }

        public Point CenterPoint { get; set; }

        public Vector Normal { get; set; }

        public override Geometry.GeometryType Type =>
            Geometry.GeometryType.Arc;

        public Arc TransformBy(Matrix m) =>
            new Arc {
                StartPoint = this.StartPoint.TransformBy(m),
                EndPoint = this.EndPoint.TransformBy(m),
                CenterPoint = this.CenterPoint.TransformBy(m),
                Normal = this.Normal.TransformBy(m)
            };

        /// <summary>
        /// Equal for the same arc, also when it is traced the other way with the opposite normal.
        /// </summary>
        public override Geometry.IntersectType Intersect(Geometry rightGeometry)
        {
            // Any other geometry type, or an arc about another center, is never Equal.
            if (!(rightGeometry is Arc arc) || !this.CenterPoint.IsEqualTo(arc.CenterPoint))
            {
                return Geometry.IntersectType.Unknown;
            }
            // Normalizing lets normals of different lengths compare, e.g. (0,0,2) against (0,0,1).
            Vector normal = this.Normal.Normalize();
            Vector otherNormal = arc.Normal.Normalize();
            // The second case accepts the reversed arc: one from A to B about +Z equals one from B
            // to A about -Z, since both cover the same points.
            if ((this.StartPoint.IsEqualTo(arc.StartPoint) && this.EndPoint.IsEqualTo(arc.EndPoint) && normal.IsEqualTo(otherNormal)) || (this.StartPoint.IsEqualTo(arc.EndPoint) && this.EndPoint.IsEqualTo(arc.StartPoint) && normal.IsEqualTo(otherNormal.ScaleBy(-1.0))))
            {
                return Geometry.IntersectType.Equal;
            }
            return Geometry.IntersectType.Unknown;
        }

        /// <summary>
        /// Normal is rebuilt by scaling by 1.0, which keeps its components.
        /// </summary>
        public override object Clone() =>
            new Arc {
                StartPoint = this.StartPoint.Clone() as Point,
                EndPoint = this.EndPoint.Clone() as Point,
                CenterPoint = this.CenterPoint.Clone() as Point,
                Normal = this.Normal.ScaleBy(1.0)
            };
    }
}
