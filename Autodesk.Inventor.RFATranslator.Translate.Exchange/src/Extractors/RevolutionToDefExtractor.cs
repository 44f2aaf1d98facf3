/*
 * Converts one Inventor revolve feature whose extent runs to a target entity into a
 * RevolutionToDef that holds its extent direction, its flags and signed start and end sweep
 * angles. Extract first reads the extent, the target plane, the axis sketch line, the profile
 * sketch plane and the profile centroid through the injected extractors. It then picks one of the
 * two CalcRevolutionAngles overloads: the face-based one when the target yields a face and
 * ExtendToFace is off, otherwise the plane-based one. Both angles are negated when the rotation
 * direction agrees with the sketch plane normal. Failures raised as
 * RevolutionDefExtractorException are reported to the log writer and rethrown, and the log is
 * closed on every exit.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using Autodesk.Inventor.RFATranslator.Translate.Exchange.Utils;
using Inventor;
using static Autodesk.Inventor.RFATranslator.Translate.Component.ExtensionUtils;
using T = Autodesk.Inventor.RFATranslator.Translate.Component;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Extractors
{
    internal class RevolutionToDefExtractor : IRevolutionDefExtractor
    {
        /// <summary>
        /// The feature Extract reads. Its Extent is used as a ToExtent and its AxisEntity as a
        /// SketchLine, both dereferenced right after an 'as' cast.
        /// </summary>
        private global::Inventor.RevolveFeature _invRevolution;

        private IPartElementFactory _partElementFactory;

        private IFeatureItemExtractor _featureItemExtractor;
        private ILineExtractor _lineExtractor;
        private IPlaneExtractor _planeExtractor;
        private IPointExtractor _pointExtractor;

        private IInventorGeometryUtil _invGeometryUtil;
        private IExtractorLogWriter _logWriter;

        /// <summary>
        /// Only stores the collaborators. Nothing is read from Inventor until Extract runs, so one
        /// instance serves one revolve feature.
        /// </summary>
        public RevolutionToDefExtractor(global::Inventor.RevolveFeature invRevolution,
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
            _featureItemExtractor = featureItemExtractor;
            _lineExtractor = lineExtractor;
            _planeExtractor = planeExtractor;
            _pointExtractor = pointExtractor;
            _invGeometryUtil = invGeometryUtil;
            _logWriter = logWriter;
        }

        /// <summary>
        /// Plane-based angle rule. A raw angle of 0 or π counts as a half rotation, and the sweep
        /// then becomes exactly ±π (or a π-wide symmetric span). Any other raw angle is shifted by
        /// −π for Negative or starts π earlier for Symmetric. When MinimumSolution is off, a
        /// further ±π is added to take the longer way round.
        /// </summary>
        private void CalcRevolutionAngles(T.Revolution.RevolutionToDef revolutionDef,
                                          T.Vector rotationDir,
                                          T.Plane toEntityPlane,
                                          T.Vector axisDir,
                                          out double startAngle,
                                          out double endAngle)
        {
            endAngle = GeometryUtil.CalcAngleBetweenPlaneByDirection(toEntityPlane,
                                                                rotationDir,
                                                                axisDir);
            // The half-rotation flag also suppresses the final MinimumSolution adjustment, so
            // these cases never grow beyond a half turn.
            bool bHalfRotation = endAngle.IsZero() ||
                                 endAngle.IsAlmostEqualTo(Math.PI);

            // Symmetric spans π ending at the raw angle. Example: raw π/3 gives start −2π/3 and
            // end π/3; with MinimumSolution off, the last step adds π, giving end 4π/3.
            if (revolutionDef.Direction == T.Feature.FeatureExtentDirection.Symmetric)
            {
                startAngle = endAngle - Math.PI;
                // Example: raw 0 gives −π..0, which this shift turns into 0..π.
                if (bHalfRotation && !revolutionDef.MinimumSolution)
                {// sketch plane is on the symmetric plane of the generation
                    startAngle = startAngle + Math.PI;
                    endAngle = endAngle + Math.PI;
                }
            }
            else
            {
                // Positive and Negative sweeps start at 0. Example with raw π/2 and
                // MinimumSolution on: Positive ends at π/2, Negative at π/2 − π = −π/2.
                startAngle = 0;
                if (bHalfRotation)
                {
                    endAngle = revolutionDef.Direction == T.Feature.FeatureExtentDirection.Negative ? -Math.PI : Math.PI;
                }
                else if (revolutionDef.Direction == T.Feature.FeatureExtentDirection.Negative)
                {
                    endAngle = endAngle - Math.PI;
                }
            }

            // Adds π in the extent direction: Positive π/2 becomes 3π/2 and Negative −π/2 becomes
            // −3π/2. Symmetric is not Negative, so it gets +π here.
            if (!revolutionDef.MinimumSolution &&
                !bHalfRotation)
            {
                endAngle = endAngle + (revolutionDef.Direction == T.Feature.FeatureExtentDirection.Negative ? -Math.PI : Math.PI);
            }
        }

        /// <summary>
        /// Face-based angle rule. The profile centroid is rotated about the axis by the raw plane
        /// angle, and the angle is kept only if that point lands on the target face; otherwise the
        /// other half turn is taken. The result is then mapped to the extent direction with full 2π
        /// offsets, not the π offsets of the plane-based overload.
        /// </summary>
        private void CalcRevolutionAngles(T.Revolution.RevolutionToDef revolutionDef,
                                          T.Vector rotationDir,
                                          T.Plane toEntityPlane,
                                          Face invToFace,
                                          T.Line axisLine,
                                          T.Point centroidPoint,
                                          out double startAngle,
                                          out double endAngle)
        {
            startAngle = 0;

            T.Vector revolvingAxisDir = axisLine.Direction;
            endAngle = GeometryUtil.CalcAngleBetweenPlaneByDirection(toEntityPlane,
                                                                      rotationDir,
                                                                      revolvingAxisDir);
            // Rotating about the axis line through its start point makes the test point follow the
            // profile's path around the axis.
            T.Point ptEnd = centroidPoint.RotateBy(revolvingAxisDir, axisLine.StartPoint, endAngle);
            // to avoid using a midpoint formula, because maybe the cut is an arc
            if (!_invGeometryUtil.IsPointOnFace(ptEnd, invToFace))
            {
                // A miss at raw π resets the angle to 0; any other miss moves it to the opposite
                // half turn, e.g. π/2 becomes 3π/2.
                if (endAngle.IsAlmostEqualTo(Math.PI))
                { // so we know it needs to be zero.. the point is on the line...
                    endAngle = 0;
                }
                else
                {
                    endAngle = endAngle + Math.PI;
                }
            }
            if (endAngle.IsZero() &&
                revolutionDef.Direction == T.Feature.FeatureExtentDirection.Positive)
            {
                // this should be 2pi not zero
                endAngle = 2 * Math.PI;
            }
            // Negative shifts the sweep down a full turn: π/2 becomes −3π/2. A zero becomes −2π,
            // because only a Positive zero was lifted to 2π.
            if (revolutionDef.Direction == T.Feature.FeatureExtentDirection.Negative)
            {
                endAngle = endAngle - 2 * Math.PI;
            }
            // Symmetric keeps the end and starts one full turn earlier, e.g. end π/2 gives start
            // −3π/2.
            if (revolutionDef.Direction == T.Feature.FeatureExtentDirection.Symmetric)
            {
                startAngle = endAngle - 2 * Math.PI;
            }
        }

        #region IRevolutionDefExtractor Members

        /// <summary>
        /// Builds the definition in a fixed order: extent flags, target plane and optional face,
        /// axis, sketch plane, centroid, rotation direction, then angles. A definition is returned
        /// only when every step succeeds. The inner catches turn COM errors and collaborator
        /// exceptions into RevolutionDefExtractorException so that the outer catch reports each
        /// failure once.
        /// </summary>
        public T.Revolution.RevolutionDef Extract()
        {
            _logWriter.StartLog("RevolutionDef", _invRevolution);
            try
            {
                try
                {
                    var revolutionDef = new T.Revolution.RevolutionToDef();

                    var invToExtent = _invRevolution.Extent as global::Inventor.ToExtent;
                    // Direction, ExtendToFace and MinimumSolution are copied first because both
                    // angle rules and the overload choice branch on them.
                    revolutionDef.Direction = _featureItemExtractor.ExtractExtentDirection(invToExtent.Direction);
                    revolutionDef.ExtendToFace = invToExtent.ExtendToFace;
                    revolutionDef.MinimumSolution = invToExtent.MinimumSolution;

                    global::Inventor.Plane invPlane = null;
                    global::Inventor.Face invFace = null;
                    try
                    {
                        // GetExtentPlane may fill a plane and a face. A plane is required, while
                        // the face is optional and only decides which angle rule runs.
                        _invGeometryUtil.GetExtentPlane(invToExtent.ToEntity, out invPlane, out invFace);
                    }
                    catch (NotSupportedException ex)
                    {
                        throw new RevolutionDefExtractorException("Not supported extent ToEntity.",
                            ex, T.ErrorDefinitions.ErrorCode.RevolutionFeature);
                    }
                    if (invPlane == null)
                        throw new RevolutionDefExtractorException("Not supported extent ToEntity.",
                             T.ErrorDefinitions.ErrorCode.RevolutionFeature);

                    T.Plane toEntityPlane;
                    try
                    {
                        toEntityPlane = _planeExtractor.Extract(invPlane);
                    }
                    catch (PlaneExtractorException ex)
                    {
                        throw new RevolutionDefExtractorException("Failed to extract extent ToEntity plane.",
                            ex,
                            T.ErrorDefinitions.ErrorCode.RevolutionFeature);
                    }

                    // The axis sketch line's 3D geometry supplies the start point and direction
                    // used by both angle rules.
                    var invAxisLine = _invRevolution.AxisEntity as global::Inventor.SketchLine;
                    var axisLine = _lineExtractor.Extract(invAxisLine.Geometry3d);

                    var invProfile = _invRevolution.Profile;
                    T.Plane sketchPlane;
                    try
                    {
                        // The profile's parent is taken as a planar sketch. Its plane normal feeds
                        // the rotation-direction test and the world orientation check.
                        var invSketch = invProfile.Parent as global::Inventor.PlanarSketch;
                        sketchPlane = _planeExtractor.Extract(invSketch.PlanarEntityGeometry);
                    }
                    catch (PlaneExtractorException ex)
                    {
                        throw new RevolutionDefExtractorException("Failed to extract profile sketch plane.",
                            ex, T.ErrorDefinitions.ErrorCode.RevolutionFeature);
                    }

                    global::Inventor.Point invProfileCentroidPoint = _invGeometryUtil.GetProfileCentroidPoint(invProfile);
                    // Here should be using the normal direction of the sketch plane, not using the XAxis or YAxis directions of the sketch plane coordinate system.
                    // but if we use the normal direction of the sketch plane, then when the axis is visible, we will get two options.
                    // so we are getting the vector from the middle point on the axis, to the centroid point. 
                    // using two points with the middle point always gives us the direction we need.
                    // it could be InverseVector if it's not the same direction.
                    // That's going to happen when the sketch plane normal isn't the same as the axis+centroid point.
                    var ptProfileCentroidPoint = _pointExtractor.Extract(invProfileCentroidPoint);
                    // Outputs the rotation direction through rotationDir and returns whether it
                    // agrees with the sketch plane normal; that flag later decides whether both
                    // angles are negated.
                    var bRotationDirSameWithSketchPlaneNormal = GeometryUtil.IsRotationDirectionIdenticalToSketchPlaneNormal(axisLine, ptProfileCentroidPoint, sketchPlane.Normal, out T.Vector rotationDir);

                    // In Inventor, if the normal of the sketch plane is opposite to the Y axis of the model, then 
                    // the rotationDir is opposite compared with the RFA.
                    var worldNormal = _partElementFactory.GetPart().TransformByOrientation(sketchPlane.Normal);
                    // The orientation-transformed normal is compared with (0,0,−1), and a match
                    // flips the flag, which reverses the sign of the final angles.
                    if (worldNormal.IsEqualTo(new T.Vector() { X = 0, Y = 0, Z = -1.0 }))
                    {// Sketch plane's normal is opposite with Y axis.
                        bRotationDirSameWithSketchPlaneNormal = !bRotationDirSameWithSketchPlaneNormal;
                    }

                    double startAngle, endAngle;
                    // A face target with ExtendToFace off uses the centroid-on-face test; a plane
                    // target, or ExtendToFace on, uses the plane-only rule.
                    if (invFace != null &&
                        !revolutionDef.ExtendToFace)
                    {
                        CalcRevolutionAngles(revolutionDef,
                                             rotationDir,
                                             toEntityPlane,
                                             invFace,
                                             axisLine,
                                             ptProfileCentroidPoint,
                                             out startAngle,
                                             out endAngle);
                    }
                    else
                    {
                        CalcRevolutionAngles(revolutionDef,
                                             rotationDir,
                                             toEntityPlane,
                                             axisLine.Direction,
                                             out startAngle,
                                             out endAngle);
                    }

                    // The angles are computed in the rotationDir sense, and negating both turns
                    // them to the opposite sense, e.g. 0..π/2 becomes 0..−π/2.
                    revolutionDef.StartAngle = bRotationDirSameWithSketchPlaneNormal
                                                ? -startAngle
                                                : startAngle;
                    revolutionDef.EndAngle = bRotationDirSameWithSketchPlaneNormal
                                                ? -endAngle
                                                : endAngle;

                    return revolutionDef;
                }
                catch (COMException ex)
                {
                    throw new RevolutionDefExtractorException("Inventor API failed to read revolve feature data.",
                        ex, T.ErrorDefinitions.ErrorCode.RevolutionFeature);
                }
                catch (FeatureItemExtractorException ex)
                {
                    throw new RevolutionDefExtractorException("Failed to extract revolve feature extent direction.",
                        ex, T.ErrorDefinitions.ErrorCode.RevolutionFeature);
                }
                catch (LineExtractorException ex)
                {
                    throw new RevolutionDefExtractorException("Failed to extract rotation axis line.",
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
                // Only RevolutionDefExtractorException reaches this report; other exception types
                // pass through unreported, though EndLog still runs.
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
