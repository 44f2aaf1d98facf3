// Stands in for the CAD host's API: 3D transient geometry, computed for real.
using System;

namespace Inventor
{
    public class Point
    {
        public Point() { }
        public Point(double x, double y, double z) { this.X = x; this.Y = y; this.Z = z; }
        public double X { get; set; }
        public double Y { get; set; }
        public double Z { get; set; }
        internal double[] Data => new[] { this.X, this.Y, this.Z };
        internal static Point Of(double[] d) => new Point(d[0], d[1], d[2]);
        public void GetPointData(ref double[] coords) => coords = this.Data;
        public void PutPointData(ref double[] coords) { this.X = coords[0]; this.Y = coords[1]; this.Z = coords[2]; }
        public Point Copy() => Of(this.Data);
        public Vector VectorTo(Point point) => new Vector(point.X - this.X, point.Y - this.Y, point.Z - this.Z);
        public double DistanceTo(Point point) => this.VectorTo(point).Length;
        public void TranslateBy(Vector vector) { this.X += vector.X; this.Y += vector.Y; this.Z += vector.Z; }
        public void TransformBy(Matrix matrix) { double[] d = matrix.Apply(this.Data, 1); this.PutPointData(ref d); }
    }

    public class Vector
    {
        public Vector() { }
        public Vector(double x, double y, double z) { this.X = x; this.Y = y; this.Z = z; }
        public double X { get; set; }
        public double Y { get; set; }
        public double Z { get; set; }
        internal double[] Data => new[] { this.X, this.Y, this.Z };
        internal static Vector Of(double[] d) => new Vector(d[0], d[1], d[2]);
        public double Length => V.Norm(this.Data);
        public void GetVectorData(ref double[] coords) => coords = this.Data;
        public void PutVectorData(ref double[] coords) { this.X = coords[0]; this.Y = coords[1]; this.Z = coords[2]; }
        public Vector Copy() => Of(this.Data);
        public UnitVector AsUnitVector() => new UnitVector(this.X, this.Y, this.Z);
        public double DotProduct(Vector vector) => V.Dot(this.Data, vector.Data);
        public Vector CrossProduct(Vector vector) => Of(V.Cross(this.Data, vector.Data));
        public double AngleTo(Vector vector) => V.Angle(this.Data, vector.Data);
        public bool IsParallelTo(Vector vector, double tolerance = 1e-9) => V.Parallel(this.Data, vector.Data, tolerance);
        public bool IsPerpendicularTo(Vector vector, double tolerance = 1e-9) => V.Perpendicular(this.Data, vector.Data, tolerance);
        public void AddVector(Vector vector) { this.X += vector.X; this.Y += vector.Y; this.Z += vector.Z; }
        public void SubtractVector(Vector vector) { this.X -= vector.X; this.Y -= vector.Y; this.Z -= vector.Z; }
        public void ScaleBy(double scale) { this.X *= scale; this.Y *= scale; this.Z *= scale; }
        public void Normalize() => this.ScaleBy(1.0 / this.Length);
        public void TransformBy(Matrix matrix) { double[] d = matrix.Apply(this.Data, 0); this.PutVectorData(ref d); }
    }

    public class UnitVector
    {
        private double[] d;
        public UnitVector(double x, double y, double z) => this.d = V.Unit(new[] { x, y, z });
        public double X => this.d[0];
        public double Y => this.d[1];
        public double Z => this.d[2];
        internal double[] Data => (double[])this.d.Clone();
        internal static UnitVector Of(double[] d) => new UnitVector(d[0], d[1], d[2]);
        public void GetUnitVectorData(ref double[] coords) => coords = this.Data;
        public void PutUnitVectorData(ref double[] coords) => this.d = V.Unit(coords);
        public UnitVector Copy() => Of(this.d);
        public Vector AsVector() => Vector.Of(this.d);
        public double DotProduct(UnitVector vector) => V.Dot(this.d, vector.d);
        public UnitVector CrossProduct(UnitVector vector) => Of(V.Cross(this.d, vector.d));
        public double AngleTo(UnitVector vector) => V.Angle(this.d, vector.d);
        public bool IsParallelTo(UnitVector vector, double tolerance = 1e-9) => V.Parallel(this.d, vector.d, tolerance);
        public bool IsPerpendicularTo(UnitVector vector, double tolerance = 1e-9) => V.Perpendicular(this.d, vector.d, tolerance);
        public void TransformBy(Matrix matrix) => this.d = V.Unit(matrix.Apply(this.d, 0));
    }

    // 4x4 matrix acting on column vectors; rows and columns count from 1, translation in column 4.
    public class Matrix
    {
        private double[] m = new double[16];
        public Matrix() => this.SetToIdentity();
        public double get_Cell(int row, int column) => this.m[(row - 1) * 4 + column - 1];
        public void set_Cell(int row, int column, double value) => this.m[(row - 1) * 4 + column - 1] = value;
        public void SetToIdentity() { this.m = new double[16]; this.m[0] = this.m[5] = this.m[10] = this.m[15] = 1; }
        public void GetMatrixData(ref double[] data) => data = (double[])this.m.Clone();
        public void PutMatrixData(ref double[] data) => this.m = (double[])data.Clone();
        public Matrix Copy() { Matrix c = new Matrix(); c.m = (double[])this.m.Clone(); return c; }
        public Vector Translation => new Vector(this.m[3], this.m[7], this.m[11]);
        public void SetTranslation(Vector translation) { this.m[3] = translation.X; this.m[7] = translation.Y; this.m[11] = translation.Z; }

        // Applies this matrix first and then the other one (this = other * this).
        public void TransformBy(Matrix matrix)
        {
            double[] r = new double[16];
            for (int i = 0; i < 4; i++)
                for (int j = 0; j < 4; j++)
                    for (int k = 0; k < 4; k++) r[i * 4 + j] += matrix.m[i * 4 + k] * this.m[k * 4 + j];
            this.m = r;
        }

        public double Determinant => this.Reduce(null);

        public void Invert()
        {
            double[] inv = new double[16];
            if (Math.Abs(this.Reduce(inv)) < 1e-300) throw new InvalidOperationException("The matrix is singular.");
            this.m = inv;
        }

        // Gauss-Jordan elimination of a copy; fills inverse when given and returns the determinant.
        private double Reduce(double[] inverse)
        {
            double[] a = (double[])this.m.Clone();
            double[] b = inverse ?? new double[16];
            Array.Clear(b); b[0] = b[5] = b[10] = b[15] = 1;
            double det = 1;
            for (int c = 0; c < 4; c++)
            {
                int p = c;
                for (int r = c + 1; r < 4; r++) if (Math.Abs(a[r * 4 + c]) > Math.Abs(a[p * 4 + c])) p = r;
                if (a[p * 4 + c] == 0) return 0;
                if (p != c)
                {
                    det = -det;
                    for (int k = 0; k < 4; k++) { (a[p * 4 + k], a[c * 4 + k]) = (a[c * 4 + k], a[p * 4 + k]); (b[p * 4 + k], b[c * 4 + k]) = (b[c * 4 + k], b[p * 4 + k]); }
                }
                double pivot = a[c * 4 + c];
                det *= pivot;
                for (int k = 0; k < 4; k++) { a[c * 4 + k] /= pivot; b[c * 4 + k] /= pivot; }
                for (int r = 0; r < 4; r++)
                {
                    double f = a[r * 4 + c];
                    if (r == c || f == 0) continue;
                    for (int k = 0; k < 4; k++) { a[r * 4 + k] -= f * a[c * 4 + k]; b[r * 4 + k] -= f * b[c * 4 + k]; }
                }
            }
            return det;
        }

        public void SetCoordinateSystem(Point origin, Vector xAxis, Vector yAxis, Vector zAxis)
        {
            this.SetToIdentity();
            double[][] cols = { xAxis.Data, yAxis.Data, zAxis.Data, origin.Data };
            for (int c = 0; c < 4; c++)
                for (int r = 0; r < 3; r++) this.m[r * 4 + c] = cols[c][r];
        }

        public void GetCoordinateSystem(out Point origin, out Vector xAxis, out Vector yAxis, out Vector zAxis)
        {
            origin = Point.Of(this.Column(3));
            xAxis = Vector.Of(this.Column(0));
            yAxis = Vector.Of(this.Column(1));
            zAxis = Vector.Of(this.Column(2));
        }

        // Rotation by angle (radians, right-handed) about the axis through center.
        public void SetToRotation(double angle, Vector axis, Point center)
        {
            double[] u = V.Unit(axis.Data);
            double c = Math.Cos(angle), s = Math.Sin(angle), t = 1 - c;
            this.SetToIdentity();
            for (int i = 0; i < 3; i++)
                for (int j = 0; j < 3; j++)
                    this.m[i * 4 + j] = t * u[i] * u[j] + (i == j ? c : 0) + s * (i == j ? 0 : (j == (i + 1) % 3 ? -u[(i + 2) % 3] : u[(i + 1) % 3]));
            double[] p = center.Data, q = this.Apply(p, 0);
            this.SetTranslation(new Vector(p[0] - q[0], p[1] - q[1], p[2] - q[2]));
        }

        private double[] Column(int c) => new[] { this.m[c], this.m[4 + c], this.m[8 + c] };

        internal double[] Apply(double[] v, double w)
        {
            double[] r = new double[3];
            for (int i = 0; i < 3; i++) r[i] = this.m[i * 4] * v[0] + this.m[i * 4 + 1] * v[1] + this.m[i * 4 + 2] * v[2] + this.m[i * 4 + 3] * w;
            return r;
        }
    }

    public class Plane
    {
        public Plane(Point rootPoint, UnitVector normal) { this.RootPoint = rootPoint; this.Normal = normal; }
        public Point RootPoint { get; set; }
        public UnitVector Normal { get; set; }
        public void GetPlaneData(ref double[] rootPoint, ref double[] normal) { rootPoint = this.RootPoint.Data; normal = this.Normal.Data; }
        public double DistanceTo(Point point) => Math.Abs(V.Dot(this.RootPoint.VectorTo(point).Data, this.Normal.Data));
    }

    public class Cylinder
    {
        public Cylinder(Point basePoint, UnitVector axisVector, double radius) { this.BasePoint = basePoint; this.AxisVector = axisVector; this.Radius = radius; }
        public Point BasePoint { get; set; }
        public UnitVector AxisVector { get; set; }
        public double Radius { get; set; }
        public void GetCylinderData(ref double[] basePoint, ref double[] axisVector, out double radius) { basePoint = this.BasePoint.Data; axisVector = this.AxisVector.Data; radius = this.Radius; }
    }

    public class Cone
    {
        public Cone(Point basePoint, UnitVector axisVector, double radius, double halfAngle, bool isExpanding)
        { this.BasePoint = basePoint; this.AxisVector = axisVector; this.Radius = radius; this.HalfAngle = halfAngle; this.IsExpanding = isExpanding; }
        public Point BasePoint { get; set; }
        public UnitVector AxisVector { get; set; }
        public double Radius { get; set; }
        public double HalfAngle { get; set; }
        public bool IsExpanding { get; set; }
        public void GetConeData(ref double[] basePoint, ref double[] axisVector, out double radius, out double halfAngle, out bool isExpanding)
        { basePoint = this.BasePoint.Data; axisVector = this.AxisVector.Data; radius = this.Radius; halfAngle = this.HalfAngle; isExpanding = this.IsExpanding; }
    }

    // Parameter runs from 0 at the start point to 1 at the end point.
    public class LineSegment
    {
        public LineSegment(Point startPoint, Point endPoint) { this.StartPoint = startPoint; this.EndPoint = endPoint; }
        public Point StartPoint { get; set; }
        public Point EndPoint { get; set; }
        public UnitVector Direction => this.StartPoint.VectorTo(this.EndPoint).AsUnitVector();
        public void GetLineSegmentData(ref double[] startPoint, ref double[] endPoint) { startPoint = this.StartPoint.Data; endPoint = this.EndPoint.Data; }
        public CurveEvaluator Evaluator => new CurveEvaluator(0, 1, 3,
            t => V.Add(this.StartPoint.Data, this.StartPoint.VectorTo(this.EndPoint).Data, t), t => this.StartPoint.VectorTo(this.EndPoint).Data);
    }

    // Angles are radians from ReferenceVector, counter-clockwise about Normal; the parameter is the angle.
    public class Arc3d
    {
        public Arc3d(Point center, UnitVector normal, UnitVector referenceVector, double radius, double startAngle, double sweepAngle)
        { this.Center = center; this.Normal = normal; this.ReferenceVector = referenceVector; this.Radius = radius; this.StartAngle = startAngle; this.SweepAngle = sweepAngle; }
        public Point Center { get; set; }
        public UnitVector Normal { get; set; }
        public UnitVector ReferenceVector { get; set; }
        public double Radius { get; set; }
        public double StartAngle { get; set; }
        public double SweepAngle { get; set; }
        public Point StartPoint => Point.Of(this.At(this.StartAngle));
        public Point EndPoint => Point.Of(this.At(this.StartAngle + this.SweepAngle));
        public void GetArcData(ref double[] center, ref double[] normal, ref double[] referenceVector, out double radius, out double startAngle, out double sweepAngle)
        { center = this.Center.Data; normal = this.Normal.Data; referenceVector = this.ReferenceVector.Data; radius = this.Radius; startAngle = this.StartAngle; sweepAngle = this.SweepAngle; }
        private double[] At(double a) => V.Circle(this.Center.Data, this.ReferenceVector.Data, V.Cross(this.Normal.Data, this.ReferenceVector.Data), this.Radius, a, false);
        public CurveEvaluator Evaluator => new CurveEvaluator(this.StartAngle, this.StartAngle + this.SweepAngle, 3, this.At,
            a => V.Circle(new double[3], this.ReferenceVector.Data, V.Cross(this.Normal.Data, this.ReferenceVector.Data), this.Radius, a, true));
    }

    // The parameter is the angle from a fixed direction perpendicular to Normal, 0 to 2 pi.
    public class Circle
    {
        public Circle(Point center, UnitVector normal, double radius) { this.Center = center; this.Normal = normal; this.Radius = radius; }
        public Point Center { get; set; }
        public UnitVector Normal { get; set; }
        public double Radius { get; set; }
        public void GetCircleData(ref double[] center, ref double[] normal, out double radius) { center = this.Center.Data; normal = this.Normal.Data; radius = this.Radius; }
        public CurveEvaluator Evaluator
        {
            get
            {
                double[] n = this.Normal.Data, x = V.Perpendicular(n), y = V.Cross(n, x);
                return new CurveEvaluator(0, 2 * Math.PI, 3, a => V.Circle(this.Center.Data, x, y, this.Radius, a, false), a => V.Circle(new double[3], x, y, this.Radius, a, true));
            }
        }
    }

    // Evaluates a curve over its parameter range; points and tangents come packed, dimension values per parameter.
    public class CurveEvaluator
    {
        private readonly double min, max;
        private readonly int dimension;
        private readonly Func<double, double[]> point, tangent;

        internal CurveEvaluator(double min, double max, int dimension, Func<double, double[]> point, Func<double, double[]> tangent)
        { this.min = min; this.max = max; this.dimension = dimension; this.point = point; this.tangent = tangent; }

        public void GetParamExtents(out double minParam, out double maxParam) { minParam = this.min; maxParam = this.max; }
        public void GetPointAtParam(ref double[] parameters, ref double[] points) => points = this.Pack(parameters, this.point);
        public void GetTangent(ref double[] parameters, ref double[] tangents) => tangents = this.Pack(parameters, this.tangent);

        // Simpson's rule over the tangent length; exact for lines and arcs.
        public void GetLengthAtParam(double fromParam, double toParam, out double length)
        {
            const int n = 16;
            double h = (toParam - fromParam) / n, sum = 0;
            for (int i = 0; i <= n; i++) sum += (i == 0 || i == n ? 1 : i % 2 == 1 ? 4 : 2) * V.Norm(this.tangent(fromParam + i * h));
            length = Math.Abs(sum * h / 3);
        }

        private double[] Pack(double[] parameters, Func<double, double[]> f)
        {
            double[] r = new double[parameters.Length * this.dimension];
            for (int i = 0; i < parameters.Length; i++) Array.Copy(f(parameters[i]), 0, r, i * this.dimension, this.dimension);
            return r;
        }
    }

    public class TransientGeometry
    {
        public Point CreatePoint(double x = 0, double y = 0, double z = 0) => new Point(x, y, z);
        public Point2d CreatePoint2d(double x = 0, double y = 0) => new Point2d(x, y);
        public Vector CreateVector(double x = 0, double y = 0, double z = 0) => new Vector(x, y, z);
        public UnitVector CreateUnitVector(double x = 1, double y = 0, double z = 0) => new UnitVector(x, y, z);
        public Vector2d CreateVector2d(double x = 0, double y = 0) => new Vector2d(x, y);
        public Matrix CreateMatrix() => new Matrix();
        public Plane CreatePlane(Point rootPoint, Vector normal) => new Plane(rootPoint, normal.AsUnitVector());
        public LineSegment CreateLineSegment(Point startPoint, Point endPoint) => new LineSegment(startPoint, endPoint);
        public Arc3d CreateArc3d(Point center, UnitVector normal, UnitVector referenceVector, double radius, double startAngle, double sweepAngle) => new Arc3d(center, normal, referenceVector, radius, startAngle, sweepAngle);
        public Circle CreateCircle(Point center, UnitVector normal, double radius) => new Circle(center, normal, radius);
        public Cylinder CreateCylinder(Point basePoint, UnitVector axisVector, double radius) => new Cylinder(basePoint, axisVector, radius);
        public Cone CreateCone(Point basePoint, UnitVector axisVector, double radius, double halfAngle, bool isExpanding) => new Cone(basePoint, axisVector, radius, halfAngle, isExpanding);
        public LineSegment2d CreateLineSegment2d(Point2d startPoint, Point2d endPoint) => new LineSegment2d(startPoint, endPoint);
        public Arc2d CreateArc2d(Point2d center, double radius, double startAngle, double sweepAngle) => new Arc2d(center, radius, startAngle, sweepAngle);
        public Circle2d CreateCircle2d(Point2d center, double radius) => new Circle2d(center, radius);
        public Box2d CreateBox2d() => new Box2d();
    }

    // Array helpers shared by the geometry types.
    internal static class V
    {
        public static double Dot(double[] a, double[] b) { double s = 0; for (int i = 0; i < a.Length; i++) s += a[i] * b[i]; return s; }
        public static double Norm(double[] a) => Math.Sqrt(Dot(a, a));
        public static double[] Cross(double[] a, double[] b) => new[] { a[1] * b[2] - a[2] * b[1], a[2] * b[0] - a[0] * b[2], a[0] * b[1] - a[1] * b[0] };
        public static double[] Add(double[] a, double[] b, double f) { double[] r = new double[a.Length]; for (int i = 0; i < a.Length; i++) r[i] = a[i] + f * b[i]; return r; }
        public static double Angle(double[] a, double[] b) => Math.Acos(Math.Clamp(Dot(a, b) / (Norm(a) * Norm(b)), -1, 1));
        public static bool Parallel(double[] a, double[] b, double tol) => Math.Abs(Math.Sin(Angle(a, b))) <= tol;
        public static bool Perpendicular(double[] a, double[] b, double tol) => Math.Abs(Math.Cos(Angle(a, b))) <= tol;

        public static double[] Unit(double[] a)
        {
            double n = Norm(a);
            if (n == 0) throw new ArgumentException("A unit vector needs a non-zero length.");
            return Add(new double[a.Length], a, 1 / n);
        }

        // A unit vector perpendicular to n, built from the world axis least aligned with it.
        public static double[] Perpendicular(double[] n)
        {
            int k = Math.Abs(n[0]) <= Math.Abs(n[1]) && Math.Abs(n[0]) <= Math.Abs(n[2]) ? 0 : Math.Abs(n[1]) <= Math.Abs(n[2]) ? 1 : 2;
            double[] e = new double[3];
            e[k] = 1;
            return Unit(Cross(n, e));
        }

        // Point (or derivative) at angle a on the circle center + r (cos a x + sin a y).
        public static double[] Circle(double[] center, double[] x, double[] y, double r, double a, bool derivative) =>
            derivative ? Add(Add(center, x, -r * Math.Sin(a)), y, r * Math.Cos(a)) : Add(Add(center, x, r * Math.Cos(a)), y, r * Math.Sin(a));
    }
}
