/*
 * Inspects a revolve feature and returns error codes for the settings it rejects: through-all
 * extents, an axis that is not a sketch line, extent planes that do not contain the axis,
 * intersect operations, a profile lying on both sides of the axis, and open or unaccepted
 * profiles. Check converts the axis into a component line once and passes it to
 * CheckRevolveExtent, while CheckAxisBetweenProfile reads the axis in its own 2D sketch
 * coordinates. Errors accumulate in one list, except that a non-sketch-line axis returns at once
 * and skips every later check. COM failures become RevolveCheckerException.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Autodesk.Inventor.RFATranslator.Translate.Component;
using static Autodesk.Inventor.RFATranslator.Translate.Component.ErrorDefinitions;
using Autodesk.Inventor.RFATranslator.Translate.Exchange.Extractors;
using Autodesk.Inventor.RFATranslator.Translate.Exchange.Utils;
using Inventor;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Checkers
{
    internal class RevolveChecker : IFeatureChecker
    {
        private ICheckerUtil _checkerUtil;
        private IPlaneExtractor _planeExtractor;
        private ILineExtractor _lineExtractor;
        private IInventorGeometryUtil _inventorGeometryUtil;

        public RevolveChecker(  ICheckerUtil checkerUtil,
                                IPlaneExtractor planeExtractor,
                                ILineExtractor lineExtractor,
                                IInventorGeometryUtil inventorGeometryUtil)
        {
            _checkerUtil = checkerUtil;
            _planeExtractor = planeExtractor;
            _lineExtractor = lineExtractor;
            _inventorGeometryUtil = inventorGeometryUtil;
        }

        /// <summary>
        /// Throws RevolveCheckerException for a null or non-revolve feature; otherwise an empty
        /// list means every test passed.
        /// </summary>
        public IEnumerable<ErrorCode> Check(PartFeature invPartFeature)
        {
            var errorCodeCollection = new List<ErrorCode>();

            var invRevolve = invPartFeature as RevolveFeature;
            if (invRevolve == null)
            {
                throw new RevolveCheckerException("Invalid argument: invPartFeature");
            }

            try
            {
                bool isTwoDirectional = invRevolve.IsTwoDirectional;
                // Check both direction from an axis line
                if (invRevolve.ExtentType == ExtentTypeEnum.kThroughAllExtent ||
                    isTwoDirectional && invRevolve.ExtentTwoType == ExtentTypeEnum.kThroughAllExtent)
                {
                    // Reuses the extrusion through-all code. The second direction counts only when
                    // the revolve is two-directional.
                    errorCodeCollection.Add(ErrorCode.ExtrusionThroughAllError);
                }

                // Only a sketch line can be extracted as the axis; an edge or a work axis is invalid.
                var invAxisLine = invRevolve.AxisEntity as global::Inventor.SketchLine;
                if (invAxisLine == null)
                {
                    errorCodeCollection.Add(ErrorCode.RevolveAxisInvalidError);
                    // Returning here skips every later check, including the operation and profile
                    // checks that do not use the axis.
                    return errorCodeCollection;
                }
                var revitAxisLine = _lineExtractor.Extract(invAxisLine.Geometry3d);

                bool isExtantDirectionCorrect = true;
                // Check spin extent settings
                if (invRevolve.ExtentType == ExtentTypeEnum.kToExtent)
                {
                    var invToExtent = invRevolve.Extent as ToExtent;
                    isExtantDirectionCorrect = CheckRevolveExtent(invToExtent.ToEntity, revitAxisLine);
                }
                else if (invRevolve.ExtentType == ExtentTypeEnum.kFromToExtent)
                {
                    var invFromToExtent = invRevolve.Extent as FromToExtent;
                    // Both faces must contain the axis, and && leaves the to-face unchecked once
                    // the from-face fails.
                    isExtantDirectionCorrect = CheckRevolveExtent(invFromToExtent.FromFace, revitAxisLine) &&
                                                    CheckRevolveExtent(invFromToExtent.ToFace, revitAxisLine);
                }
                if (!isExtantDirectionCorrect)
                {
                    errorCodeCollection.Add(ErrorCode.RevolveSpinDirectionError);
                }

                // Check Intersect operation
                if (invRevolve.Operation == PartFeatureOperationEnum.kIntersectOperation)
                {
                    errorCodeCollection.Add(ErrorCode.ExtrusionNewBodyError);
                }

                var invProfile = invRevolve.Profile;
                //// Check that the axis is outside the sketch elements 
                if (!CheckAxisBetweenProfile(invProfile, invAxisLine))
                {
                    // Adds the same code as a non-sketch-line axis, so the result does not tell
                    // these two causes apart.
                    errorCodeCollection.Add(ErrorCode.RevolveAxisInvalidError);
                }

                // Check Profile
                if (!_checkerUtil.CheckProfileEntityType(invProfile) ||
                    !_checkerUtil.CheckProfilePathClosed(invProfile))
                {
                    // Entity type is tested first, and the closed-path test follows only when it
                    // passes; either failure gives a single profile code.
                    errorCodeCollection.Add(ErrorCode.ExtrusionProfileError);
                }
            }
            catch (COMException e)
            {
                throw new RevolveCheckerException("Inventor API failed when check feature.", e);
            }

            return errorCodeCollection;
        }

        /// <summary>
        /// Returns false once two entities lie on opposite sides of the axis line. The side is the
        /// sign of a 2D cross product between the axis direction P1 to P2 and the vector from P1 to
        /// each entity's range-box center. Example: an axis from (0,0) to (0,1) and a center at
        /// (2,0.5) give mul = -2, which is the right side. A center at (-2,0.5) gives +2, so after
        /// a right-side entity the method returns false. Only box centers are tested, so an entity
        /// counts wholly on the side of its center.
        /// </summary>
        private bool CheckAxisBetweenProfile(global::Inventor.Profile invProfile, global::Inventor.SketchLine invAxisLine)
        {
            // this function heavily rely on the fact that our revolve profile 
            // plane is just xy plane, and our revolve axis is always vertical (y-axis) 
            var invSketch = invProfile.Parent as Sketch;

            // Null until the first entity off the axis fixes the side that all later entities must
            // match.
            bool? isSketchAtRight = null;
            double[] axisLineStartPoint = new double[2];
            double[] axisLineEndPoint = new double[2];
            // The axis endpoints are read as 2D points, the same space as the range boxes below.
            invAxisLine.Geometry.GetLineSegmentData(ref axisLineStartPoint, ref axisLineEndPoint);

            double axisLineP1X = axisLineStartPoint[0];
            double axisLineP2X = axisLineEndPoint[0];
            double axisLineP1Y = axisLineStartPoint[1];
            double axisLineP2Y = axisLineEndPoint[1];

            foreach (ProfilePath invProfilePath in invProfile)
            {
                foreach (global::Inventor.ProfileEntity invProfileEntity in invProfilePath)
                {
                    // Entities the helper flags as degraded cannot set or break the side.
                    if (_inventorGeometryUtil.IsDegradedProfileEntity(invProfileEntity))
                    {
                        continue;
                    }

                    var sketchEntity = invProfileEntity.SketchEntity;
                    double[] minPoint = new double[2];
                    double[] maxPoint = new double[2];
                    sketchEntity.RangeBox.GetBoxData(ref minPoint, ref maxPoint);
                    double centerX = (minPoint[0] + maxPoint[0]) * 0.5;
                    double centerY = (minPoint[1] + maxPoint[1]) * 0.5;

                    double mul =
                        (axisLineP2X - axisLineP1X) * centerY -
                        (axisLineP2Y - axisLineP1Y) * centerX -
                        (axisLineP2X * axisLineP1Y) + (axisLineP2Y * axisLineP1X);

                    // A center on the line through the axis, within IsAlmostEqualTo tolerance,
                    // belongs to neither side and is skipped.
                    if (mul.IsAlmostEqualTo(0.0))
                    {
                        continue;
                    }

                    if (!isSketchAtRight.HasValue)
                    {
                        isSketchAtRight = (mul < 0.0);
                    }
                    else
                    {
                        if (isSketchAtRight != mul < 0.0)
                        {
                            return false;
                        }
                    }
                }
            }

            // Also reached when every entity is skipped, as with an empty profile.
            return true;
        }

        /// <summary>
        /// Returns true only when the helper yields a plane for the extent entity and both axis
        /// endpoints lie at zero distance from it, that is, when the plane contains the axis. The
        /// entity is typed dynamic, so the GetExtentPlane call is bound at run time against the
        /// entity's actual type.
        /// </summary>
        private bool CheckRevolveExtent(dynamic extentEntity, Component.Line axisLine)
        {
            global::Inventor.Plane extentInvPlane;
            Face extentFace;
            try
            {
                _inventorGeometryUtil.GetExtentPlane(extentEntity, out extentInvPlane, out extentFace);
            }
            catch (NotSupportedException)
            {
                // An entity the helper cannot turn into a plane fails this check and does not
                // abort the feature check.
                return false;
            }
            if (extentInvPlane == null)
            {
                return false;
            }

            Component.Plane extentPlane;
            try
            {
                extentPlane = _planeExtractor.Extract(extentInvPlane);

                if (!extentPlane.DistanceTo(axisLine.StartPoint).IsZero() ||
                    !extentPlane.DistanceTo(axisLine.EndPoint).IsZero())
                {
                    return false;
                }
            }
            catch (PlaneExtractorException e)
            {
                // A plane extractor failure is rethrown as unexpected, whereas
                // NotSupportedException above only fails the check.
                throw new RevolveCheckerException("Unexpected PlaneExtractorException in RevolveChecker.", e);
            }
            return true;
        }
    }
}
