namespace Autodesk.Inventor.RFATranslator.Translate.Component
{
    using System;

    [Serializable]
    public class Plane : Geometry
    {
        public Point RootPoint { get; set; }

        public Vector Normal { get; set; }

        public override Geometry.GeometryType Type =>
            Geometry.GeometryType.Plane;

        /// <summary>
        /// Signed distance from the plane to p, positive on the side the normal points to.
        /// </summary>
        public double DistanceTo(Point p) =>
            this.RootPoint.VectorTo(p).DotProduct(this.Normal.Normalize());

        /// <summary>
        /// Equal for the same plane whichever way the normal points.
        /// </summary>
        public override Geometry.IntersectType Intersect(Geometry rightGeometry) =>
            ((rightGeometry is Plane plane) && this.Normal.IsParallelTo(plane.Normal) && this.DistanceTo(plane.RootPoint).IsZero()) ? Geometry.IntersectType.Equal : Geometry.IntersectType.Unknown;

        public override object Clone() =>
            new Plane {
                RootPoint = this.RootPoint.Clone() as Point,
                Normal = this.Normal.ScaleBy(1.0)
            };
    }
}
