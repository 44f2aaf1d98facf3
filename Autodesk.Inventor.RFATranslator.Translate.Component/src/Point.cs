namespace Autodesk.Inventor.RFATranslator.Translate.Component
{
    using System;

    [Serializable]
    public class Point : Geometry
    {
        public double X { get; set; }

        public double Y { get; set; }

        public double Z { get; set; }

        public override Geometry.GeometryType Type =>
            Geometry.GeometryType.Point;

        /// <summary>
        /// The vector from this point to p.
        /// </summary>
        public Vector VectorTo(Point p) =>
            new Vector { X = p.X - this.X, Y = p.Y - this.Y, Z = p.Z - this.Z };

        /// <summary>
        /// Equal when every coordinate is within the ExtensionUtils tolerance.
        /// </summary>
        public bool IsEqualTo(Point p) =>
            this.X.IsAlmostEqualTo(p.X) && this.Y.IsAlmostEqualTo(p.Y) && this.Z.IsAlmostEqualTo(p.Z);

        /// <summary>
        /// A new point with the full affine transform (rotation and translation) applied.
        /// </summary>
        public Point TransformBy(Matrix m) =>
            new Point().TranslateBy(new Vector { X = this.X, Y = this.Y, Z = this.Z }.TransformBy(m)).TranslateBy(m.Translation);

        public Point TranslateBy(Vector v) =>
            new Point { X = this.X + v.X, Y = this.Y + v.Y, Z = this.Z + v.Z };

        /// <summary>
        /// A new point rotated by angle (radians, right-handed) about the line through axisOrigin along axisDir.
        /// </summary>
        public Point RotateBy(Vector axisDir, Point axisOrigin, double angle) =>
            axisOrigin.TranslateBy(axisOrigin.VectorTo(this).RotateBy(axisDir, angle));

        public override Geometry.IntersectType Intersect(Geometry rightGeometry) =>
            ((rightGeometry is Point point) && this.IsEqualTo(point)) ? Geometry.IntersectType.Equal : Geometry.IntersectType.Unknown;

        public override object Clone() =>
            new Point { X = this.X, Y = this.Y, Z = this.Z };

        public override string ToString() =>
            $"Point({this.X}, {this.Y}, {this.Z})";
    }
}
