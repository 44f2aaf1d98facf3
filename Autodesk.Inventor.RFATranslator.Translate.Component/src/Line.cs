/*
 * A line segment between two points, with a unit direction, a collinearity test, an equality test
 * by endpoints, transformation into a new segment, and a deep copy.
 */
namespace Autodesk.Inventor.RFATranslator.Translate.Component
{
    using System;

    [Serializable]
    public class Line : Geometry
    {
        public Point StartPoint { get; set; }

        public Point EndPoint { get; set; }

        public Vector Direction
        {
            get
            {
                // Throws ApplicationException when either endpoint is null; otherwise returns the
                // start-to-end vector normalized.
                if ((this.StartPoint == null) || (this.EndPoint == null))
                {
                    throw new ApplicationException("Invalid Line!");
                }
                return this.StartPoint.VectorTo(this.EndPoint).Normalize();
            }
        }

        public override Geometry.GeometryType Type =>
            Geometry.GeometryType.Line;
        /// <summary>
        /// Treats the segments as infinite lines: the first test rejects non-parallel directions,
        /// and the second checks that l2's end point lies on l1's line. Example: l1 from (0,0,0) to
        /// (1,0,0) and l2 from (2,0,0) to (3,0,0) pass both tests. Moving l2 to y=1 keeps it
        /// parallel, but (1,0,0) crossed with (3,1,0) is (0,0,1), so the result is false.
        /// </summary>
        public static bool IsCollinearTo(Line l1, Line l2)
        {
            Point startPoint = l1.StartPoint;
            Point endPoint = l1.EndPoint;
            if (!startPoint.VectorTo(endPoint).CrossProduct(l2.StartPoint.VectorTo(l2.EndPoint)).IsZeroVector())
            {
                return false;
            }
            if (!startPoint.VectorTo(endPoint).CrossProduct(startPoint.VectorTo(l2.EndPoint)).IsZeroVector())
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns Equal only when both endpoints match, in either order. Overlapping segments with
        /// other ends, and any non-line geometry, give Unknown.
        /// </summary>
        public override Geometry.IntersectType Intersect(Geometry rightGeometry)
        {
            if (Geometry.GeometryType.Line != rightGeometry.Type)
            {
                return Geometry.IntersectType.Unknown;
            }
            Line line = rightGeometry as Line;
            if ((this.StartPoint.IsEqualTo(line.StartPoint) && this.EndPoint.IsEqualTo(line.EndPoint)) || (this.StartPoint.IsEqualTo(line.EndPoint) && this.EndPoint.IsEqualTo(line.StartPoint)))
            {
                return Geometry.IntersectType.Equal;
            }
            return Geometry.IntersectType.Unknown;
        }

        /// <summary>
        /// Returns a new Line built from transformed endpoints and leaves this one unchanged.
        /// </summary>
        public Line TransformBy(Matrix m)
        {
            return new Line { 
                StartPoint = this.StartPoint.TransformBy(m),
                EndPoint = this.EndPoint.TransformBy(m)
            };
        }

        public override string ToString()
        {
            return $"Line(Start:{this.StartPoint}, End:{this.EndPoint})";
        }

        /// <summary>
        /// Clones both points, so the copy shares no Point object with this line.
        /// </summary>
        public override object Clone() =>
            new Line { 
                StartPoint = this.StartPoint.Clone() as Point,
                EndPoint = this.EndPoint.Clone() as Point
            };
    }
}
