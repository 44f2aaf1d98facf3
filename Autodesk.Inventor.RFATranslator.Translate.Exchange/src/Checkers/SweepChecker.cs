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
    /// <summary>
    /// Checks one sweep feature. A sweep that is not path-based is reported, but its plane,
    /// operation and profile are still checked.
    /// </summary>
    internal class SweepChecker : IFeatureChecker
    {
        private ICheckerUtil _checkerUtil;
        private IPlaneExtractor _planeExtractor;
        private IInventorGeometryUtil _inventorGeometryUtil;

        public SweepChecker(ICheckerUtil checkerUtil,
                                IPlaneExtractor planeExtractor,
                                IInventorGeometryUtil inventorGeometryUtil)
        {
            _checkerUtil = checkerUtil;
            _planeExtractor = planeExtractor;
            _inventorGeometryUtil = inventorGeometryUtil;
        }

        public IEnumerable<ErrorCode> Check(PartFeature invPartFeature)
        {
            var errorCodeCollection = new List<ErrorCode>();

            var invSweeptFeature = invPartFeature as SweepFeature;
            if (invSweeptFeature == null)
            {
                throw new SweepCheckerException("Invalid argument: invPartFeature");
            }
            try
            {
                if (invSweeptFeature.DefinitionType == SweepDefinitionEnum.kSweepDefinitionPath)
                {
                    // Check profile orientation
                    var invSweepDefinition = invSweeptFeature._Definition as PathSweepDef;
                    // Parallel-to-original orientation is reported as ignored and not rejected.
                    if (invSweepDefinition.ProfileOrientation == SweepProfileOrientationEnum.kParallelToOriginalProfile)
                    {
                        errorCodeCollection.Add(ErrorCode.IgnoredSweepProfileOrientation);
                    }

                    // Check taper angle
                    if (!invSweepDefinition.TaperAngle.ModelValue.IsAlmostEqualTo(0.0))
                    {
                        errorCodeCollection.Add(ErrorCode.ExtrusionTaperAngleError);
                    }
                }
                else
                {
                    errorCodeCollection.Add(ErrorCode.SweepTypeNotSupported);
                }

                // The sweep profile is assumed to come from a planar sketch.
                var invPlanarSketch = invSweeptFeature.Profile.Parent as PlanarSketch;
                // Check sketch plane and path
                if (!CheckSketchPlaneWithPath(invPlanarSketch.PlanarEntityGeometry, invSweeptFeature.Path))
                {
                    errorCodeCollection.Add(ErrorCode.SweepProfileNormalError);
                }

                // Check Intersect operation
                if (invSweeptFeature.Operation == PartFeatureOperationEnum.kIntersectOperation)
                {
                    errorCodeCollection.Add(ErrorCode.ExtrusionNewBodyError);
                }

                // Check profile
                if (!_checkerUtil.CheckProfileEntityType(invSweeptFeature.Profile) ||
                    !_checkerUtil.CheckProfilePathClosed(invSweeptFeature.Profile))
                {
                    errorCodeCollection.Add(ErrorCode.ExtrusionProfileError);
                }

                if (!_checkerUtil.CheckPathEntityType(invSweeptFeature.Path))
                {
                    errorCodeCollection.Add(ErrorCode.SweepPathProfileError);
                }
            }
            catch (COMException e)
            {
                throw new SweepCheckerException("Inventor API failed when check feature.", e);
            }

            return errorCodeCollection;
        }

        /// <summary>
        /// Check if any position on the sweep path is
        /// on the plane of the sweep sketch.
        /// </summary>
        /// <param name="invPlane">The sweep sketch plane.</param>
        /// <param name="invPath">The sweep path.</param>
        /// <returns>True if any position on the sweep path
        /// is on the plane of the sweep sketch.</returns>
        private bool CheckSketchPlaneWithPath(global::Inventor.Plane invPlane, global::Inventor.Path invPath)
        {
            Component.Plane plane = _planeExtractor.Extract(invPlane);

            try
            {
                foreach (global::Inventor.PathEntity pathEntity in invPath)
                {
                    double[] points;
                    double[] tangents;
                    CurveEvaluator pathEntityEvaluator = _inventorGeometryUtil.GetCurveEvaluatorFromPathEntity(pathEntity);
                    _inventorGeometryUtil.GetCurveInfoAtStartMidEndPoints(pathEntityEvaluator, out points, out tangents);

                    // Weaker check
                    // any useful curve normal meets sketch plane's normal
                    // all the points on path have same distance with sketch plane.
                    for (int i = 0; i < 3; i++)
                    {
                        // Each sample takes three doubles, so sample i starts at index 3*i: 0, 3
                        // and 6.
                        int n = i * 3;

                        // Check normal
                        var normal = new Component.Vector { X = tangents[n], Y = tangents[n + 1], Z = tangents[n + 2] };
                        if (plane.Normal.IsParallelTo(normal))
                        {
                            var curveType = pathEntity.CurveType;
                            // If there is any point's normal meets the sketch plane's normal, 
                            // we can say normal meet.
                            if ((CurveTypeEnum.kLineSegmentCurve == curveType) ||
                                (CurveTypeEnum.kLineCurve == curveType))
                            {
                                // sketch is meet with path line - any point on the curve have the same normal
                                return true;
                            }
                            else
                            {
                                // sketch is meet with path - has to check every point on the curve
                                Component.Point point = new Component.Point { X = points[n], Y = points[n + 1], Z = points[n + 2] };
                                if (Math.Abs(plane.DistanceTo(point)).IsAlmostEqualTo(0.0))
                                {
                                    return true;
                                }
                            }
                        }
                    }
                }
            }
            catch (COMException)
            {
            }

            return false;
        }
    }
}
