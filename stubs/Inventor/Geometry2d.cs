// Stands in for the CAD host's API: 2D transient geometry of sketches and profiles, computed for real.
using System;

namespace Inventor
{
    public class Point2d
    {
        public Point2d() { }
        /// <summary>
        /// Point2d objects in the host come only from TransientGeometry.CreatePoint2d. This stub
        /// lets them be built with new.
        /// </summary>
        public Point2d(double x, double y) { this.X = x; this.Y = y; }
        public double X { get; set; }
        public double Y { get; set; }
        internal double[] Data => new[] { this.X, this.Y };
        internal static Point2d Of(double[] d) => new Point2d(d[0], d[1]);
        public Point2d Copy() => new Point2d(this.X, this.Y);
        public Vector2d VectorTo(Point2d point) => new Vector2d(point.X - this.X, point.Y - this.Y);
        public double DistanceTo(Point2d point) => this.VectorTo(point).Length;
    }

    public class Vector2d
    {
        public Vector2d() { }
        public Vector2d(double x, double y) { this.X = x; this.Y = y; }
        public double X { get; set; }
        public double Y { get; set; }
        public double Length => Math.Sqrt(this.X * this.X + this.Y * this.Y);
    }

    // Parameter runs from 0 at the start point to 1 at the end point.
    public class LineSegment2d
    {
        public LineSegment2d(Point2d startPoint, Point2d endPoint) { this.StartPoint = startPoint; this.EndPoint = endPoint; }
        public Point2d StartPoint { get; set; }
        public Point2d EndPoint { get; set; }
        public void GetLineSegmentData(ref double[] startPoint, ref double[] endPoint) { startPoint = this.StartPoint.Data; endPoint = this.EndPoint.Data; }
        private double[] Delta => new[] { this.EndPoint.X - this.StartPoint.X, this.EndPoint.Y - this.StartPoint.Y };
        public CurveEvaluator Evaluator => new CurveEvaluator(0, 1, 2, t => V.Add(this.StartPoint.Data, this.Delta, t), t => this.Delta);
        internal Box2d RangeBox => Box2d.Around(this.StartPoint.Data, this.EndPoint.Data);
    }

    // Angles are radians, counter-clockwise from the sketch x axis; the parameter is the angle.
    public class Arc2d
    {
        public Arc2d(Point2d center, double radius, double startAngle, double sweepAngle) { this.Center = center; this.Radius = radius; this.StartAngle = startAngle; this.SweepAngle = sweepAngle; }
        public Point2d Center { get; set; }
        public double Radius { get; set; }
        public double StartAngle { get; set; }
        public double SweepAngle { get; set; }
        public Point2d StartPoint => Point2d.Of(this.At(this.StartAngle, false));
        public Point2d EndPoint => Point2d.Of(this.At(this.StartAngle + this.SweepAngle, false));
        public void GetArcData(ref double[] center, out double radius, out double startAngle, out double sweepAngle) { center = this.Center.Data; radius = this.Radius; startAngle = this.StartAngle; sweepAngle = this.SweepAngle; }
        private double[] At(double a, bool derivative) => V.Circle(derivative ? new double[2] : this.Center.Data, new double[] { 1, 0 }, new double[] { 0, 1 }, this.Radius, a, derivative);
        public CurveEvaluator Evaluator => new CurveEvaluator(this.StartAngle, this.StartAngle + this.SweepAngle, 2, a => this.At(a, false), a => this.At(a, true));

        // The end points plus every axis extreme that the sweep passes.
        internal Box2d RangeBox
        {
            get
            {
                double from = Math.Min(this.StartAngle, this.StartAngle + this.SweepAngle), to = Math.Max(this.StartAngle, this.StartAngle + this.SweepAngle);
                Box2d box = Box2d.Around(this.At(from, false), this.At(to, false));
                for (double a = Math.Ceiling(from / (Math.PI / 2)) * (Math.PI / 2); a < to; a += Math.PI / 2) box.Extend(Point2d.Of(this.At(a, false)));
                return box;
            }
        }
    }

    // The parameter is the angle from the sketch x axis, 0 to 2 pi.
    public class Circle2d
    {
        public Circle2d(Point2d center, double radius) { this.Center = center; this.Radius = radius; }
        public Point2d Center { get; set; }
        public double Radius { get; set; }
        public void GetCircleData(ref double[] center, out double radius) { center = this.Center.Data; radius = this.Radius; }
        public CurveEvaluator Evaluator => new Arc2d(this.Center, this.Radius, 0, 2 * Math.PI).Evaluator;
        internal Box2d RangeBox => Box2d.Around(new[] { this.Center.X - this.Radius, this.Center.Y - this.Radius }, new[] { this.Center.X + this.Radius, this.Center.Y + this.Radius });
    }

    public class Box2d
    {
        public Point2d MinPoint { get; set; }
        public Point2d MaxPoint { get; set; }
        public void GetBoxData(ref double[] minPoint, ref double[] maxPoint) { minPoint = this.MinPoint.Data; maxPoint = this.MaxPoint.Data; }

        public void Extend(Point2d point)
        {
            if (this.MinPoint == null) { this.MinPoint = point.Copy(); this.MaxPoint = point.Copy(); return; }
            this.MinPoint = new Point2d(Math.Min(this.MinPoint.X, point.X), Math.Min(this.MinPoint.Y, point.Y));
            this.MaxPoint = new Point2d(Math.Max(this.MaxPoint.X, point.X), Math.Max(this.MaxPoint.Y, point.Y));
        }

        internal static Box2d Around(double[] a, double[] b)
        {
            Box2d box = new Box2d();
            box.Extend(Point2d.Of(a));
            box.Extend(Point2d.Of(b));
            return box;
        }
    }
}
