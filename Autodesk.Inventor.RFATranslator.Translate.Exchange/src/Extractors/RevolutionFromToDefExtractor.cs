using System;
using System.Runtime.InteropServices;
using Autodesk.Inventor.RFATranslator.Translate.Exchange.Utils;
using static Autodesk.Inventor.RFATranslator.Translate.Component.ExtensionUtils;
using T = Autodesk.Inventor.RFATranslator.Translate.Component;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Extractors
{
    /// <summary>
    /// Builds a RevolutionToDef from one revolve feature whose extent is a FromToExtent: the start
    /// angle comes from the from face and the end angle from the to face, both measured like
    /// RevolutionToDefExtractor measures its to face.
    /// </summary>
    internal class RevolutionFromToDefExtractor : IRevolutionDefExtractor
    {
        private global::Inventor.RevolveFeature _invRevolution;

        private IPartElementFactory _partElementFactory;

        private ILineExtractor _lineExtractor;
        private IPlaneExtractor _planeExtractor;
        private IPointExtractor _pointExtractor;

        private IInventorGeometryUtil _invGeometryUtil;
        private IExtractorLogWriter _logWriter;

        /// <summary>
        /// A from-to extent has no direction, so the feature item extractor is not needed.
        /// </summary>
        public RevolutionFromToDefExtractor(global::Inventor.RevolveFeature invRevolution,
                                    IPartElementFactory partElementFactory,
                                    IFeatureItemExtractor featureItemExtractor,
                                    ILineExtractor lineExtractor,
                                    IPlaneExtractor planeExtractor,
                                    IPointExtractor pointExtractor,
                                    IInventorGeometryUtil invGeometryUtil,
                                    IExtractorLogWriter logWriter)
        {
            _invRevolution = invRevolution;
            _partElementFactory = partElementFactory;
            _lineExtractor = lineExtractor;
            _planeExtractor = planeExtractor;
            _pointExtractor = pointExtractor;
            _invGeometryUtil = invGeometryUtil;
            _logWriter = logWriter;
        }

        /// <summary>
        /// Angle in [0, 2pi) from the sketch side of the axis to the face, in the rotation sense.
        /// A plane through the axis gives two candidates pi apart; a face keeps the one that the
        /// rotated profile centroid lands on.
        /// </summary>
        private double CalcFaceAngle(object invExtentEntity, T.Vector rotationDir, T.Line axisLine, T.Point centroidPoint)
        {
            global::Inventor.Plane invPlane = null;
            global::Inventor.Face invFace = null;
            try
            {
                _invGeometryUtil.GetExtentPlane(invExtentEntity, out invPlane, out invFace);
            }
            catch (NotSupportedException ex)
            {
                throw new RevolutionDefExtractorException("Not supported extent face.",
                    ex, T.ErrorDefinitions.ErrorCode.RevolutionFeature);
            }
            if (invPlane == null)
                throw new RevolutionDefExtractorException("Not supported extent face.",
                    T.ErrorDefinitions.ErrorCode.RevolutionFeature);

            double angle = GeometryUtil.CalcAngleBetweenPlaneByDirection(_planeExtractor.Extract(invPlane),
                                                                         rotationDir,
                                                                         axisLine.Direction);
            if (invFace == null)
            {
                // Without a face either candidate will do; the one below pi is kept.
                return angle.IsAlmostEqualTo(Math.PI) ? 0 : angle;
            }
            if (!_invGeometryUtil.IsPointOnFace(centroidPoint.RotateBy(axisLine.Direction, axisLine.StartPoint, angle), invFace))
            {
                // Pi plus pi wraps round to 0.
                angle = angle.IsAlmostEqualTo(Math.PI) ? 0 : angle + Math.PI;
            }
            return angle;
        }

        #region IRevolutionDefExtractor Members

        /// <summary>
        /// The sweep runs in the rotation sense from the from face to the to face, so the end angle
        /// is taken one turn further when it is not past the start.
        /// </summary>
        public T.Revolution.RevolutionDef Extract()
        {
            _logWriter.StartLog("RevolutionDef", _invRevolution);
            try
            {
                try
                {
                    var revolutionDef = new T.Revolution.RevolutionToDef();
                    var invFromToExtent = _invRevolution.Extent as global::Inventor.FromToExtent;

                    var invAxisLine = _invRevolution.AxisEntity as global::Inventor.SketchLine;
                    var axisLine = _lineExtractor.Extract(invAxisLine.Geometry3d);

                    var invProfile = _invRevolution.Profile;
                    var invSketch = invProfile.Parent as global::Inventor.PlanarSketch;
                    T.Plane sketchPlane = _planeExtractor.Extract(invSketch.PlanarEntityGeometry);
                    var ptProfileCentroidPoint = _pointExtractor.Extract(_invGeometryUtil.GetProfileCentroidPoint(invProfile));

                    // The same rotation sense rule as RevolutionToDefExtractor, flipped for a sketch
                    // whose oriented normal is -Z.
                    var bRotationDirSameWithSketchPlaneNormal = GeometryUtil.IsRotationDirectionIdenticalToSketchPlaneNormal(axisLine, ptProfileCentroidPoint, sketchPlane.Normal, out T.Vector rotationDir);
                    var worldNormal = _partElementFactory.GetPart().TransformByOrientation(sketchPlane.Normal);
                    if (worldNormal.IsEqualTo(new T.Vector() { X = 0, Y = 0, Z = -1.0 }))
                    {
                        bRotationDirSameWithSketchPlaneNormal = !bRotationDirSameWithSketchPlaneNormal;
                    }

                    double startAngle = CalcFaceAngle(invFromToExtent.FromFace, rotationDir, axisLine, ptProfileCentroidPoint);
                    double endAngle = CalcFaceAngle(invFromToExtent.ToFace, rotationDir, axisLine, ptProfileCentroidPoint);
                    if (endAngle <= startAngle)
                    {
                        endAngle = endAngle + 2 * Math.PI;
                    }

                    revolutionDef.StartAngle = bRotationDirSameWithSketchPlaneNormal ? -startAngle : startAngle;
                    revolutionDef.EndAngle = bRotationDirSameWithSketchPlaneNormal ? -endAngle : endAngle;

                    return revolutionDef;
                }
                catch (COMException ex)
                {
                    throw new RevolutionDefExtractorException("Inventor API failed to read revolve feature data.",
                        ex, T.ErrorDefinitions.ErrorCode.RevolutionFeature);
                }
                catch (LineExtractorException ex)
                {
                    throw new RevolutionDefExtractorException("Failed to extract rotation axis line.",
                        ex, T.ErrorDefinitions.ErrorCode.RevolutionFeature);
                }
                catch (PlaneExtractorException ex)
                {
                    throw new RevolutionDefExtractorException("Failed to extract sketch or extent face plane.",
                        ex, T.ErrorDefinitions.ErrorCode.RevolutionFeature);
                }
                catch (PointExtractorException ex)
                {
                    throw new RevolutionDefExtractorException("Failed to extract profile centroid point.",
                        ex, T.ErrorDefinitions.ErrorCode.RevolutionFeature);
                }
            }
            catch (RevolutionDefExtractorException ex)
            {
                _logWriter.ReportError(ex.ErrorCode, ex.Message);
                throw;
            }
            finally
            {
                _logWriter.EndLog();
            }
        }

        #endregion IRevolutionDefExtractor Members
    }
}
