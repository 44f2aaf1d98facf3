namespace Autodesk.Inventor.RFATranslator.Translate.Component
{
    using System;

    [Serializable]
    public class Vector
    {
        public double X { get; set; }

        public double Y { get; set; }

        public double Z { get; set; }

        /// <summary>
        /// The unit vector of this one; a zero vector gives NaN components.
        /// </summary>
        public Vector Normalize() =>
            this.ScaleBy(1.0 / Math.Sqrt(this.DotProduct(this)));

        public Vector CrossProduct(Vector v) =>
            new Vector { X = (this.Y * v.Z) - (this.Z * v.Y), Y = (this.Z * v.X) - (this.X * v.Z), Z = (this.X * v.Y) - (this.Y * v.X) };

        public double DotProduct(Vector v) =>
            (this.X * v.X) + (this.Y * v.Y) + (this.Z * v.Z);

        public bool IsZeroVector() =>
            this.X.IsZero() && this.Y.IsZero() && this.Z.IsZero();

        public Vector ScaleBy(double factor) =>
            new Vector { X = this.X * factor, Y = this.Y * factor, Z = this.Z * factor };

        /// <summary>
        /// A new vector rotated by angle (radians, right-handed) about axis through the origin (Rodrigues).
        /// </summary>
        public Vector RotateBy(Vector axis, double angle)
        {
            Vector k = axis.Normalize();
            Vector parallel = k.ScaleBy(k.DotProduct(this) * (1.0 - Math.Cos(angle)));
            Vector rotated = this.ScaleBy(Math.Cos(angle)).Add(k.CrossProduct(this).ScaleBy(Math.Sin(angle)));
            return rotated.Add(parallel);
        }

        public bool IsEqualTo(Vector v) =>
            this.X.IsAlmostEqualTo(v.X) && this.Y.IsAlmostEqualTo(v.Y) && this.Z.IsAlmostEqualTo(v.Z);

        public bool IsParallelTo(Vector v) =>
            this.CrossProduct(v).IsZeroVector();

        /// <summary>
        /// A new vector with the rotation part of m applied; the translation is ignored.
        /// </summary>
        public Vector TransformBy(Matrix m) =>
            new Vector {
                X = (m[0, 0] * this.X) + (m[0, 1] * this.Y) + (m[0, 2] * this.Z),
                Y = (m[1, 0] * this.X) + (m[1, 1] * this.Y) + (m[1, 2] * this.Z),
                Z = (m[2, 0] * this.X) + (m[2, 1] * this.Y) + (m[2, 2] * this.Z)
            };

        private Vector Add(Vector v) =>
            new Vector { X = this.X + v.X, Y = this.Y + v.Y, Z = this.Z + v.Z };

        public override string ToString() =>
            $"Vector({this.X}, {this.Y}, {this.Z})";
    }
}
