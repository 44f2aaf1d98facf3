namespace Autodesk.Inventor.RFATranslator.Translate.Component
{
    using System;

    /// <summary>
    /// An unbounded cylinder of Radius about the axis line through Origin.
    /// </summary>
    [Serializable]
    public class Cylinder : Geometry
    {
        public Point Origin { get; set; }

        public Vector Axis { get; set; }

        public double Radius { get; set; }

        public override Geometry.GeometryType Type =>
            Geometry.GeometryType.Cylinder;

        /// <summary>
        /// Equal for the same radius about the same axis line, wherever the origins sit on it.
        /// </summary>
        public override Geometry.IntersectType Intersect(Geometry rightGeometry) =>
            ((rightGeometry is Cylinder cylinder) && this.Radius.IsAlmostEqualTo(cylinder.Radius) && this.Axis.IsParallelTo(cylinder.Axis) && this.Axis.Normalize().CrossProduct(this.Origin.VectorTo(cylinder.Origin)).IsZeroVector()) ? Geometry.IntersectType.Equal : Geometry.IntersectType.Unknown;

        public override object Clone() =>
            new Cylinder {
                Origin = this.Origin.Clone() as Point,
                Axis = this.Axis.ScaleBy(1.0),
                Radius = this.Radius
            };
    }
}
