// Stands in for the CAD host's API: 3D transient geometry, computed for real.
using System;

namespace Inventor
{
    public class Point
    {
        public Point() { }
        /// <summary>
        /// The host's Point cannot be made with new; it comes from TransientGeometry.CreatePoint.
        /// This stub also offers public constructors, so the code using it can build points
        /// directly.
        /// </summary>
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
        public void GetVectorData(ref double[] coords) => coords = this.Data;
        public void PutVectorData(ref double[] coords) { this.X = coords[0]; this.Y = coords[1]; this.Z = coords[2]; }
        public UnitVector AsUnitVector() => new UnitVector(this.X, this.Y, this.Z);
        public double DotProduct(Vector vector) => V.Dot(this.Data, vector.Data);
        public Vector CrossProduct(Vector vector) => Of(V.Cross(this.Data, vector.Data));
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
        public Vector AsVector() => Vector.Of(this.d);
        public UnitVector CrossProduct(UnitVector vector) => Of(V.Cross(this.d, vector.d));
        public bool IsParallelTo(UnitVector vector, double tolerance = 1e-9) => V.Parallel(this.d, vector.d, tolerance);
    }

    // 4x4 matrix acting on column vectors, held row by row; translation in column 4.
    public class Matrix
    {
        private double[] m = new double[16];
        public Matrix() => this.m[0] = this.m[5] = this.m[10] = this.m[15] = 1;
        public void GetMatrixData(ref double[] data) => data = (double[])this.m.Clone();

        // The axes and origin, in model space, of the frame this matrix maps into model space.
        public void SetCoordinateSystem(Point origin, Vector xAxis, Vector yAxis, Vector zAxis)
        {
            double[][] columns = { xAxis.Data, yAxis.Data, zAxis.Data, origin.Data };
            for (int c = 0; c < 4; c++)
                for (int r = 0; r < 3; r++) this.m[r * 4 + c] = columns[c][r];
        }

        public void GetCoordinateSystem(out Point origin, out Vector xAxis, out Vector yAxis, out Vector zAxis)
        {
            origin = Point.Of(this.Column(3));
            xAxis = Vector.Of(this.Column(0));
            yAxis = Vector.Of(this.Column(1));
            zAxis = Vector.Of(this.Column(2));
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

    /// <summary>
    /// Only points, 2D points and unit vectors have factory methods here. The host's
    /// TransientGeometry also has CreateVector, CreateMatrix and similar methods. In this stub
    /// those objects are built with their constructors instead.
    /// </summary>
    public class TransientGeometry
    {
        public Point CreatePoint(double x = 0, double y = 0, double z = 0) => new Point(x, y, z);
        public Point2d CreatePoint2d(double x = 0, double y = 0) => new Point2d(x, y);
        public UnitVector CreateUnitVector(double x = 1, double y = 0, double z = 0) => new UnitVector(x, y, z);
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
