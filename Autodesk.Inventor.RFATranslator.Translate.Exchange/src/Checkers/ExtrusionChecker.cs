/*
 * Inspects an extrude feature and returns error codes for the settings it rejects: extent faces
 * not parallel to the sketch plane, through-all extents, distance-from-face extents that create or
 * join bodies, intersect operations, nonzero taper angles, and open or unaccepted profiles. Check
 * runs each test in turn and appends at most one code per test to a single list, so several
 * problems are reported together. CheckExtentEntity and GetFirstExtentEntity serve only the extent
 * test. Plane and point questions go to the geometry helper and profile questions to the checker
 * utility. COM failures are rethrown as ExtrusionCheckerException.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Autodesk.Inventor.RFATranslator.Translate.Component;
using static Autodesk.Inventor.RFATranslator.Translate.Component.ErrorDefinitions;
using Autodesk.Inventor.RFATranslator.Translate.Exchange.Utils;
using Inventor;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Checkers
{
    internal class ExtrusionChecker : IFeatureChecker
    {
        /// <summary>
        /// Answers the profile questions: whether every path is closed and whether every entity is
        /// of an accepted type.
        /// </summary>
        private ICheckerUtil _checkUtil;
        private IInventorGeometryUtil _inventorGeometryUtil;

        public ExtrusionChecker(ICheckerUtil checkerUtil, IInventorGeometryUtil inventorGeometryUtil)
        {
            _checkUtil = checkerUtil;
            _inventorGeometryUtil = inventorGeometryUtil;
        }

        /// <summary>
        /// Throws ExtrusionCheckerException for a null or non-extrude feature before any test runs;
        /// otherwise an empty list means the feature passed every test.
        /// </summary>
        public IEnumerable<ErrorCode> Check(PartFeature invPartFeature)
        {
            var errorCodeCollection = new List<ErrorCode>();

            var invExtrudeFeature = invPartFeature as ExtrudeFeature;
            if (invExtrudeFeature == null)
            {
                throw new ExtrusionCheckerException("Invalid argument: invPartFeature");
            }

            try
            {
                // Stays true for extent types other than to and from-to, so only those two can
                // raise the direction error.
                var isExtentDirectionCorrect = true;

                var invExtrudeDefinition = invExtrudeFeature.Definition;
                // The normal of the sketch plane holding the profile is the direction each extent
                // entity is tested against.
                var invPlanarSketch = invExtrudeDefinition.Profile.Parent as PlanarSketch;
                global::Inventor.UnitVector invProfileNormal = invPlanarSketch.PlanarEntityGeometry.Normal;

                // Check extrude extent settings
                if (invExtrudeDefinition.ExtentType == ExtentTypeEnum.kToExtent)
                {
                    var invToExtent = invExtrudeDefinition.Extent as ToExtent;
                    isExtentDirectionCorrect = CheckExtentEntity(invToExtent.ToEntity, invProfileNormal);
                }

                else if (invExtrudeDefinition.ExtentType == ExtentTypeEnum.kFromToExtent)
                {
                    var invFromToExtent = invExtrudeDefinition.Extent as FromToExtent;
                    // Both faces must pass, and && skips the to-face once the from-face fails.
                    // Example: with a profile normal of (0,0,1), a to-face in the plane z = 5
                    // passes, while a slanted to-face adds ExtrusionExtentDirectionError.
                    isExtentDirectionCorrect = CheckExtentEntity(invFromToExtent.FromFace, invProfileNormal) &&
                                                    CheckExtentEntity(invFromToExtent.ToFace, invProfileNormal);
                }

                if (!isExtentDirectionCorrect)
                {
                    errorCodeCollection.Add(ErrorCode.ExtrusionExtentDirectionError);
                }

                // Check both direction extrusion
                bool isTwoDirectional = invExtrudeDefinition.IsTwoDirectional;
                // && binds before ||, so a through-all first direction is enough on its own; the
                // second direction's type counts only for a two-directional extrusion.
                if (invExtrudeDefinition.ExtentType == ExtentTypeEnum.kThroughAllExtent ||
                    isTwoDirectional && invExtrudeDefinition.ExtentTwoType == ExtentTypeEnum.kThroughAllExtent)
                {
                    errorCodeCollection.Add(ErrorCode.ExtrusionThroughAllError);
                }

                // Check debosssing extrusion
                if (invExtrudeDefinition.ExtentType == ExtentTypeEnum.kDistanceFromFaceExtent)
                {
                    // New-body and join map to different codes, and any other operation with this
                    // extent type adds neither.
                    if (invExtrudeDefinition.Operation == PartFeatureOperationEnum.kNewBodyOperation)
                    {
                        errorCodeCollection.Add(ErrorCode.ExtrusionEmbossingError);
                    }
                    else if (invExtrudeDefinition.Operation == PartFeatureOperationEnum.kJoinOperation)
                    {
                        errorCodeCollection.Add(ErrorCode.ExtrusionDebossingError);
                    }
                }

                // Check Intersect operation
                if (invExtrudeDefinition.Operation == PartFeatureOperationEnum.kIntersectOperation)
                {
                    errorCodeCollection.Add(ErrorCode.ExtrusionNewBodyError);
                }

                // Check TaperAngle
                var taperAngle = (double)invExtrudeFeature.TaperAngle.Value;
                // Stays zero for one-directional extrusions, so only the first angle decides the
                // test.
                double taperAngleTwo = 0.0;
                if (isTwoDirectional)
                {
                    taperAngleTwo = (double)invExtrudeFeature.TaperAngleTwo.Value;
                }

                // Either angle not almost zero adds a single taper code; for example 0 and 0 pass,
                // while 0 and 0.1 fail.
                if (!taperAngle.IsAlmostEqualTo(0.0) ||
                    !taperAngleTwo.IsAlmostEqualTo(0.0))
                {
                    errorCodeCollection.Add(ErrorCode.ExtrusionTaperAngleError);
                }

                // || short-circuits, so the entity-type test runs only for a closed profile;
                // either failure adds the same profile code.
                if (!_checkUtil.CheckProfilePathClosed(invExtrudeDefinition.Profile) ||
                    !_checkUtil.CheckProfileEntityType(invExtrudeDefinition.Profile))
                {
                    errorCodeCollection.Add(ErrorCode.ExtrusionProfileError);
                }
            }
            catch (COMException e)
            {
                // Only COM failures are wrapped, and the original exception is kept as the inner
                // one.
                throw new ExtrusionCheckerException("Inventor API failed when check feature.", e);
            }

            return errorCodeCollection;
        }

        /// <summary>
        /// Reduces a face collection to its first face, since Inventor collections index from 1;
        /// any further faces are not examined. Other entities, such as a point, pass through
        /// unchanged.
        /// </summary>
        private object GetFirstExtentEntity(object invEntity)
        {
            if (invEntity is Faces)
            {
                return ((Faces)invEntity)[1];
            }
            return invEntity;
        }

        /// <summary>
        /// Returns true for a planar entity whose plane normal is parallel to the given direction,
        /// or for a point entity. A non-parallel plane, a plane the helper cannot build
        /// (NotSupportedException), or any other entity type returns false.
        /// </summary>
        private bool CheckExtentEntity(object invExtentEntity, global::Inventor.UnitVector invExtentDirection)
        {
            invExtentEntity = GetFirstExtentEntity(invExtentEntity);
            if (_inventorGeometryUtil.IsPlanarObject(invExtentEntity))
            {
                try
                {
                    var invExtentPlane = _inventorGeometryUtil.GetPlane(invExtentEntity);
                    if (_inventorGeometryUtil.IsParallel(invExtentPlane.Normal, invExtentDirection))
                    {
                        return true;
                    }
                }
                catch (NotSupportedException)
                {
                    return false;
                }
            }
            else if (_inventorGeometryUtil.IsPointObject(invExtentEntity))
            {
                return true;
            }

            return false;
        }
    }
}
