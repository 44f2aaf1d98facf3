/*
 * Converts an Inventor Arc3d into an Arc described by its normal, center, start and end points.
 * GetArcData supplies the center, normal, major axis, radius, start angle and sweep angle. The end
 * points are built by scaling the major axis by the radius, rotating that vector about the normal
 * by the two angles, and translating the center by the results. Point and vector conversion go to
 * injected extractors, and every failure becomes an ArcExtractorException. The object-typed
 * Extract overload lets it serve as a generic curve extractor.
 */
using System.Runtime.InteropServices;
using Autodesk.Inventor.RFATranslator.Translate.Component;
using Autodesk.Inventor.RFATranslator.Translate.Exchange.Utils;
using ErrorCode = Autodesk.Inventor.RFATranslator.Translate.Component.ErrorDefinitions.ErrorCode;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Extractors
{
    /// <summary>
    /// An extractor for extracting Arc3d geometry from Inventor Arc3d object.
    /// </summary>
    internal class ArcExtractor : IArcExtractor, ICurveExtractor
    {
        #region Member variables

        private IPointExtractor _pointExtractor;
        private IVectorExtractor _vectorExtractor;

        #endregion

        #region Constructor

        /// <summary>
        /// The constructor of ArcExtractor.
        /// </summary>
        /// <param name="pointExtractor">IPointExtractor.</param>
        /// <param name="vectorExtractor">IVectorExtractor.</param>
        public ArcExtractor(IPointExtractor pointExtractor,
            IVectorExtractor vectorExtractor)
        {
            _pointExtractor = pointExtractor;
            _vectorExtractor = vectorExtractor;
        }

        #endregion

        /// <summary>
        /// This method extracts Arc3d and returns Arc.
        /// </summary>
        /// <param name="invGeometry">Inventor Arc3d.</param>
        /// <returns>Arc.</returns>
        public Geometry Extract(object invGeometry)
        {
            // Used through ICurveExtractor; it forwards to the typed overload below.
            return Extract(invGeometry as global::Inventor.Arc3d);
        }

        /// <summary>
        /// This method extracts Arc3d and returns Arc.
        /// </summary>
        /// <param name="invArc">Inventor Arc3d.</param>
        /// <returns>Arc.</returns>
        public Arc Extract(global::Inventor.Arc3d invArc)
        {
            // Three-element x, y, z buffers that GetArcData fills through its ref parameters.
            double[] centerPoint = new double[3];
            double[] normal = new double[3];
            double[] majorAxis = new double[3];

            double radius;
            double startAngle;
            double sweepAngle;

            try
            {
                invArc.GetArcData(ref centerPoint, ref normal, ref majorAxis, out radius, out startAngle, out sweepAngle);
            }
            catch (COMException ex)
            {
                // Wraps COM errors without an error code.
                throw new ArcExtractorException("InventorAPI:GetArcData", ex);
            }

            try
            {
                // A vector from the center toward the arc's zero angle, scaled by the radius.
                Vector radiusVector = _vectorExtractor.Extract(majorAxis).ScaleBy(radius);
                Vector normalVector = _vectorExtractor.Extract(normal);
                // Example: radiusVector (2,0,0), startAngle 0 and sweepAngle π/2 give a
                // startVector of (2,0,0) and an endVector rotated a quarter turn about the normal,
                // still 2 long.
                Vector startVector = radiusVector.RotateBy(normalVector, startAngle);
                Vector endVector = radiusVector.RotateBy(normalVector, startAngle + sweepAngle);
               
                Vector normalV = _vectorExtractor.Extract(normal);
                Point centerP = _pointExtractor.Extract(centerPoint);
                // Each end point is the center moved by its rotated radius vector.
                Point startP = centerP.TranslateBy(startVector);
                Point endP = centerP.TranslateBy(endVector);
            
                // Radius and angles are not stored; they follow from the center and the two end
                // points.
                return new Arc {
                    Normal = normalV,
                    CenterPoint = centerP,
                    StartPoint = startP,
                    EndPoint = endP };
            }
            catch (PointExtractorException pee)
            {
                // Wraps failures from the point and vector extractors, including those thrown by
                // the center and direction conversions above.
                throw new ArcExtractorException("Point extract error.", pee);
            }
            catch (VectorExtractorException vee)
            {
                throw new ArcExtractorException("Vector extract error.", vee);
            }
        }
    }
}
