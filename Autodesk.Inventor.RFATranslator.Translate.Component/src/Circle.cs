/*
 * A full circle given by center, normal and radius, with the same transform, compare and clone
 * pattern as Arc.
 */
namespace Autodesk.Inventor.RFATranslator.Translate.Component
{
    using System;

    [Serializable]
    public class Circle : Geometry
    {
        public Point Center { get; set; }

        public Vector Normal { get; set; }

        public double Radius { get; set; }

        public override Geometry.GeometryType Type =>
            Geometry.GeometryType.Circle;

        /// <summary>
        /// Radius is carried over as is; only the center and normal go through m.
        /// </summary>
        public Circle TransformBy(Matrix m) =>
            new Circle {
                Center = this.Center.TransformBy(m),
                Normal = this.Normal.TransformBy(m),
                Radius = this.Radius
            };

        /// <summary>
        /// Equal needs the same center, a radius within IsAlmostEqualTo's tolerance and parallel
        /// normals; anything else is Unknown.
        /// </summary>
        public override Geometry.IntersectType Intersect(Geometry rightGeometry) =>
            ((rightGeometry is Circle circle) && this.Center.IsEqualTo(circle.Center) && this.Radius.IsAlmostEqualTo(circle.Radius) && this.Normal.IsParallelTo(circle.Normal)) ? Geometry.IntersectType.Equal : Geometry.IntersectType.Unknown;

        public override object Clone() =>
            new Circle {
                Center = this.Center.Clone() as Point,
                Normal = this.Normal.ScaleBy(1.0),
                Radius = this.Radius
            };
    }
}
