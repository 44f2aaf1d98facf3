/*
 * Converts an Inventor line segment into a component Line. It reads the start and end coordinates
 * through the Inventor API and turns each three-value array into a point with the point extractor.
 * COM failures and point failures are each wrapped in LineExtractorException, with the original
 * kept as the inner exception.
 */
using System.Runtime.InteropServices;
using Autodesk.Inventor.RFATranslator.Translate.Component;
using Autodesk.Inventor.RFATranslator.Translate.Exchange.Utils;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Extractors
{
    /// <summary>
    /// An extractor for extracting a Line from an Inventor LineSegment.
    /// </summary>
    internal class LineExtractor : ILineExtractor
    {
        private IPointExtractor _pointExtractor;

        public LineExtractor(IPointExtractor pointExtractor)
        {
            _pointExtractor = pointExtractor;
        }

        /// <summary>
        /// A non-LineSegment object becomes null here and fails with a null reference, as in
        /// ArcExtractor.
        /// </summary>
        public Geometry Extract(object invGeometry)
        {
            return Extract(invGeometry as global::Inventor.LineSegment);
        }

        public Line Extract(global::Inventor.LineSegment invLineSeg)
        {
            // GetLineSegmentData fills these arrays by ref with x, y and z, so each needs three
            // slots.
            double[] startPoint = new double[3];
            double[] endPoint = new double[3];

            try
            {
                invLineSeg.GetLineSegmentData(ref startPoint, ref endPoint);
            }
            catch (COMException ex)
            {
                // Only the COM read is wrapped here; point errors are caught separately below, so
                // the two messages tell the failures apart.
                throw new LineExtractorException("InventorAPI:GetLineSegmentData", ex);
            }

            try
            {
                return new Line
                {
                    StartPoint = _pointExtractor.Extract(startPoint),
                    EndPoint = _pointExtractor.Extract(endPoint)
                };
            }
            catch (PointExtractorException pee)
            {
                throw new LineExtractorException("Point extract error.", pee);
            }
        }
    }
}
