/*
 * Compares and clones a cone surface given by origin, axis and radius.
 */
namespace Autodesk.Inventor.RFATranslator.Translate.Component
{
    using System;

    /// <summary>
    /// A cone about Axis whose radius at Origin is Radius.
    /// </summary>
    [Serializable]
    public class Cone : Geometry
    {
        public Point Origin { get; set; }

        public Vector Axis { get; set; }

        public double Radius { get; set; }

        public override Geometry.GeometryType Type =>
            Geometry.GeometryType.Cone;

        /// <summary>
        /// Axes are normalized before comparing, so (0,0,2) matches (0,0,1) but (0,0,-1) does not;
        /// origin and radius must match too, else the result is Unknown.
        /// </summary>
        public override Geometry.IntersectType Intersect(Geometry rightGeometry) =>
            ((rightGeometry is Cone cone) && this.Origin.IsEqualTo(cone.Origin) && this.Axis.Normalize().IsEqualTo(cone.Axis.Normalize()) && this.Radius.IsAlmostEqualTo(cone.Radius)) ? Geometry.IntersectType.Equal : Geometry.IntersectType.Unknown;

        /// <summary>
        /// Axis is rebuilt by scaling by 1.0, keeping its components.
        /// </summary>
        public override object Clone() =>
            new Cone {
                Origin = this.Origin.Clone() as Point,
                Axis = this.Axis.ScaleBy(1.0),
                Radius = this.Radius
            };
    }
}
