/*
 * Answers geometric questions the extractors ask of Inventor objects: telling points and planes
 * apart, locating a profile's area centroid, testing a point against a planar face, and bounding a
 * through-all extrusion. Curves are read through evaluators obtained late-bound and are sampled at
 * 32 equal parameter steps. Profile paths are chained into closed polygons, and containment is
 * decided by an even-odd ray test over the sampled polylines. Transient geometry comes from the
 * server cached in GlobalCache.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Inventor;
using static Autodesk.Inventor.RFATranslator.Translate.Component.ExtensionUtils;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Utils
{
    /// <summary>
    /// Geometry queries on Inventor objects, computed from their transient geometry; curves are
    /// sampled through their evaluators.
    /// </summary>
    internal class InventorGeometryUtil : IInventorGeometryUtil
    {
        /// <summary>
        /// Segments each sampled curve is cut into.
        /// </summary>
        private const int SampleCount = 32;

        /// <summary>
        /// Read on every use, so GlobalCache.InventorServer must be set first; RFATranslator's
        /// constructor sets it.
        /// </summary>
        private TransientGeometry _transientGeometry => GlobalCache.InventorServer.TransientGeometry;

        public bool IsPointObject(object invObject) => invObject is Point || invObject is SketchPoint;

        /// <summary>
        /// A sketch point's geometry is in sketch coordinates, so it is mapped into model space
        /// through its parent sketch.
        /// </summary>
        public Point GetPoint(object invObject) => invObject switch
        {
            Point invPoint => invPoint,
            SketchPoint invSketchPoint => invSketchPoint.Parent.SketchToModelSpace(invSketchPoint.Geometry),
            _ => throw new NotSupportedException("Not a point object.")
        };

        /// <summary>
        /// The as-cast with ?. makes a non-face, or a face whose geometry is not a Plane, yield
        /// false instead of throwing.
        /// </summary>
        public bool IsPlanarObject(object invObject) => invObject is WorkPlane || (invObject as Face)?.Geometry is Plane;

        public Plane GetPlane(object invObject) => invObject switch
        {
            WorkPlane invWorkPlane => invWorkPlane.Plane,
            Face { Geometry: Plane invPlane } => invPlane,
            _ => throw new NotSupportedException("Not a planar object.")
        };

        public bool IsParallel(UnitVector lhs, UnitVector rhs) => lhs.IsParallelTo(rhs, 1E-06);

        /// <summary>
        /// A face gives itself and its plane, null when it is not planar; a work plane gives only
        /// its plane.
        /// </summary>
        public void GetExtentPlane(object invEntity, out Plane invPlane, out Face invFace)
        {
            invFace = invEntity as Face;
            // A non-planar face still comes back in invFace, with a null plane. Anything that is
            // not a face goes to GetPlane, which throws unless it is a work plane.
            invPlane = invFace != null ? invFace.Geometry as Plane : this.GetPlane(invEntity);
        }

        /// <summary>
        /// Area centroid of the profile's regions in model space; paths inside an odd number of
        /// other paths are holes.
        /// </summary>
        public Point GetProfileCentroidPoint(Profile invProfile)
        {
            // Each profile path becomes one closed polygon in 2D sketch coordinates.
            List<List<double[]>> rings = invProfile.Select(Ring).ToList();
            double area = 0, momentX = 0, momentY = 0;
            foreach (List<double[]> ring in rings)
            {
                // Shoelace sums. For the square (0,0),(2,0),(2,2),(0,2), twiceArea is 8 and the x
                // sum is 24, so the centroid x is 24/6 divided by the area 4, which is 1.
                double twiceArea = 0, x = 0, y = 0;
                for (int i = 0; i < ring.Count; i++)
                {
                    // The modulo joins the last point back to the first. Repeated points where
                    // chained pieces meet add a zero cross product.
                    double[] p = ring[i], q = ring[(i + 1) % ring.Count];
                    double cross = p[0] * q[1] - q[0] * p[1];
                    twiceArea += cross;
                    x += (p[0] + q[0]) * cross;
                    y += (p[1] + q[1]) * cross;
                }
                // Math.Sign makes either winding count as positive, and a first point inside an
                // odd number of other rings flips the sign. A clockwise outer ring with twiceArea
                // -8 gives area +4. A hole inside it with twiceArea +2 gives -1, for a total of 3.
                double sign = Math.Sign(twiceArea) * (rings.Count(other => other != ring && IsInside(ring[0], new[] { other })) % 2 == 0 ? 1 : -1);
                area += sign * twiceArea / 2;
                momentX += sign * x / 6;
                momentY += sign * y / 6;
            }
            // A profile with zero total area divides by zero and yields a non-finite point. The
            // cast throws if the profile's parent is not a PlanarSketch.
            return ((PlanarSketch)invProfile.Parent).SketchToModelSpace(_transientGeometry.CreatePoint2d(momentX / area, momentY / area));
        }

        /// <summary>
        /// Only planar faces: the point must lie in the plane and inside the face's edge loops.
        /// </summary>
        public bool IsPointOnFace(Component.Point point, Face invFace)
        {
            Plane invPlane = invFace.Geometry as Plane;
            if (invPlane == null || !invPlane.DistanceTo(_transientGeometry.CreatePoint(point.X, point.Y, point.Z)).IsZero())
            {
                return false;
            }
            UnitVector normal = invPlane.Normal;
            // The helper axis switches from X to Y when the normal lies close to X, which keeps
            // the cross product away from zero length.
            Vector xAxis = normal.CrossProduct(Math.Abs(normal.X) < 0.9 ? _transientGeometry.CreateUnitVector(1, 0, 0) : _transientGeometry.CreateUnitVector(0, 1, 0)).AsVector();
            Vector yAxis = normal.AsVector().CrossProduct(xAxis);
            double[] InPlane(double x, double y, double z)
            {
                Vector offset = invPlane.RootPoint.VectorTo(_transientGeometry.CreatePoint(x, y, z));
                return new[] { offset.DotProduct(xAxis), offset.DotProduct(yAxis) };
            }
            // Edges of every loop are used, including inner loops, so the even-odd test treats a
            // point inside a hole as off the face.
            IEnumerable<List<double[]>> edges = invFace.EdgeLoops.SelectMany(loop => loop.Edges)
                .Select(edge => Sample(edge.Geometry).Select(p => InPlane(p[0], p[1], p[2])).ToList());
            return IsInside(InPlane(point.X, point.Y, point.Z), edges);
        }

        public CurveEvaluator GetCurveEvaluatorFromPathEntity(PathEntity invPathEntity) => EvaluatorOf(invPathEntity.Curve);

        public void GetCurveInfoAtStartMidEndPoints(CurveEvaluator invCurveEvaluator, out double[] Points, out double[] Tangents)
        {
            invCurveEvaluator.GetParamExtents(out double minParam, out double maxParam);
            // Parameters for start, middle and end; extents 0 to 4 give 0, 2 and 4.
            double[] parameters = { minParam, (minParam + maxParam) / 2, maxParam };
            // Nine values hold three points with three coordinates each.
            Points = new double[9];
            Tangents = new double[9];
            invCurveEvaluator.GetPointAtParam(ref parameters, ref Points);
            invCurveEvaluator.GetTangent(ref parameters, ref Tangents);
        }

        /// <summary>
        /// The body's signed distances from the sketch plane, scaled, on the extent's side(s) of it.
        /// </summary>
        public void GetExtrusionThroughAllRange(SurfaceBody invSurfaceBody, Component.Plane sketchPlane,
            Component.Feature.FeatureExtentDirection extentDirection, double scale, ref double minValue, ref double maxValue)
        {
            // Appending 0 keeps the sketch plane itself inside the range, so min is at most 0 and
            // max at least 0.
            List<double> distances = invSurfaceBody.Faces.SelectMany(face => face.EdgeLoops).SelectMany(loop => loop.Edges)
                .SelectMany(edge => Sample(edge.Geometry))
                .Select(p => sketchPlane.DistanceTo(new Component.Point { X = p[0], Y = p[1], Z = p[2] })).Append(0.0).ToList();
            // With distances -0.5 to 2 and a scale of 10: Positive gives 0 to 20, Negative gives
            // -5 to 0, and any other direction gives -5 to 20.
            double low = extentDirection == Component.Feature.FeatureExtentDirection.Positive ? 0.0 : distances.Min() * scale;
            double high = extentDirection == Component.Feature.FeatureExtentDirection.Negative ? 0.0 : distances.Max() * scale;
            // Narrows the incoming range to its overlap with this body's range.
            minValue = Math.Max(minValue, low);
            maxValue = Math.Min(maxValue, high);
        }

        /// <summary>
        /// Degraded means the entity's curve has no length.
        /// </summary>
        public bool IsDegradedProfileEntity(ProfileEntity invProfileEntity)
        {
            CurveEvaluator evaluator = EvaluatorOf(invProfileEntity.Curve);
            evaluator.GetParamExtents(out double minParam, out double maxParam);
            evaluator.GetLengthAtParam(minParam, maxParam, out double length);
            // IsZero compares within a tolerance, not exactly.
            return length.IsZero();
        }

        /// <summary>
        /// A late-bound call, so any curve type exposing Evaluator works. An object without that
        /// property throws a runtime binder exception.
        /// </summary>
        private static CurveEvaluator EvaluatorOf(object invCurve) => ((dynamic)invCurve).Evaluator;

        /// <summary>
        /// Points along the curve from start to end, as 2D or 3D coordinate arrays.
        /// </summary>
        private static List<double[]> Sample(object invCurve)
        {
            CurveEvaluator evaluator = EvaluatorOf(invCurve);
            evaluator.GetParamExtents(out double minParam, out double maxParam);
            // SampleCount + 1 parameters, both ends included; extents 0 to 1 give 0, 1/32, and so
            // on up to 1.
            double[] parameters = Enumerable.Range(0, SampleCount + 1).Select(i => minParam + (maxParam - minParam) * i / SampleCount).ToArray();
            double[] points = null;
            evaluator.GetPointAtParam(ref parameters, ref points);
            // The chunk size is coordinates per point: 66 values over 33 parameters gives 2D
            // points, and 99 gives 3D.
            return points.Chunk(points.Length / parameters.Length).ToList();
        }

        /// <summary>
        /// The path's entities chained end to start into one closed polygon in sketch space.
        /// </summary>
        private static List<double[]> Ring(ProfilePath invProfilePath)
        {
            List<List<double[]>> pieces = invProfilePath.Select(entity => Sample(entity.Curve)).ToList();
            // An empty path fails here, because pieces[0] does not exist.
            List<double[]> ring = pieces[0];
            pieces.RemoveAt(0);
            while (pieces.Count > 0)
            {
                double[] end = ring[ring.Count - 1];
                // Greedy chaining picks the remaining piece with an end nearest the ring's current
                // end.
                List<double[]> next = pieces.OrderBy(piece => Math.Min(Distance(piece[0], end), Distance(piece[piece.Count - 1], end))).First();
                pieces.Remove(next);
                // A piece whose last point is the nearer one is reversed, so it continues the ring
                // from its start.
                if (Distance(next[next.Count - 1], end) < Distance(next[0], end))
                {
                    next.Reverse();
                }
                ring.AddRange(next);
            }
            return ring;
        }

        private static double Distance(double[] a, double[] b) => Math.Sqrt(a.Zip(b, (u, v) => (u - v) * (u - v)).Sum());

        /// <summary>
        /// Even-odd test of a 2D point against polylines that together close.
        /// </summary>
        private static bool IsInside(double[] point, IEnumerable<List<double[]>> polylines)
        {
            bool inside = false;
            foreach (List<double[]> polyline in polylines)
            {
                // Only consecutive points are joined and no closing segment is added, so the
                // polylines passed in must meet end to end to form closed loops.
                for (int i = 1; i < polyline.Count; i++)
                {
                    double[] a = polyline[i - 1], b = polyline[i];
                    // The half-open y test counts a crossing at a shared vertex once and
                    // guarantees a[1] differs from b[1], so the division never divides by zero.
                    if ((a[1] > point[1]) != (b[1] > point[1]) &&
                        point[0] < a[0] + (point[1] - a[1]) * (b[0] - a[0]) / (b[1] - a[1]))
                    {
                        inside = !inside;
                    }
                }
            }
            return inside;
        }
    }
}
