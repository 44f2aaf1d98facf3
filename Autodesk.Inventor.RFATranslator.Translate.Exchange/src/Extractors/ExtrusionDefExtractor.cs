/*
 * Converts an Inventor extrude definition into one of the translator's extrusion definition
 * objects: distance, asymmetric distance, "to", "between" or through-all. Extract first extracts
 * the profile's sketch, then picks a builder by extent type, then attaches the profiles, and last
 * calls CreateAuxiliaryParameters, which finds the sketch again by the SketchId just set and reads
 * the parameter ids the builder stored. Offsets are measured relative to the sketch plane.
 * Failures from collaborators and from Inventor COM calls are wrapped in
 * ExtrusionDefExtractorException with an error code. Extract reports those, rethrows them, and
 * closes the log it opened on every exit.
 */
using System;
using InvExtrudeDefinition = Inventor.ExtrudeDefinition;
using InvDistanceExtent = Inventor.DistanceExtent;
using InvPartFeatureExtentEnum = Inventor.PartFeatureExtentEnum;
using InvPlanarSketch = Inventor.PlanarSketch;
using InvPartDocument = Inventor.PartDocument;
using InvSurfaceBody = Inventor.SurfaceBody;
using InvFaces = Inventor.Faces;
using InvFace = Inventor.Face;
using InvToExtent = Inventor.ToExtent;
using InvFromToExtent = Inventor.FromToExtent;
using InvWorkPlane = Inventor.WorkPlane;
using InvThroughAllExtent = Inventor.ThroughAllExtent;
using InvPoint = Inventor.Point;
using InvPlane = Inventor.Plane;
using InvUnitVector = Inventor.UnitVector;
using InvCOMException = System.Runtime.InteropServices.COMException;
using Autodesk.Inventor.RFATranslator.Translate.Component;
using static Autodesk.Inventor.RFATranslator.Translate.Component.Extrusion;
using static Autodesk.Inventor.RFATranslator.Translate.Component.Feature;
using static Autodesk.Inventor.RFATranslator.Translate.Component.ErrorDefinitions;
using Autodesk.Inventor.RFATranslator.Translate.Exchange.Utils;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Extractors
{
    /// <summary>
    /// Holds no per-call state. Every field is a collaborator assigned only in the constructor, so
    /// one instance can extract any number of definitions in turn.
    /// </summary>
    internal class ExtrusionDefExtractor : IExtrusionDefExtractor
    {
        private IPartElementFactory _partElementFactory;
        private IInventorObjectManager _inventorObjectManager;
        private IFeatureItemExtractor _featureItemExtractor;
        private IPlanarFaceExtractor _planarFaceExtractor;
        private IReferencePlaneExtractor _referencePlaneExtractor;
        private IPlaneExtractor _planeExtractor;
        private ISketchExtractor _sketchExtractor;
        private IProfileExtractor _profileExtractor;
        private IInventorGeometryUtil _inventorGeometryUtil;
        private IAuxiliaryParameterExtractor _auxiliaryParameterExtractor;
        private IExtractorLogWriter _logWriter;

        /// <summary>
        /// Stores the collaborators without null checks. The parameter order lists the auxiliary
        /// parameter extractor before the geometry util, which is the reverse of the field order,
        /// so callers passing arguments by position must follow this signature.
        /// </summary>
        public ExtrusionDefExtractor(  IPartElementFactory partElementFactory,
                                       IInventorObjectManager inventorObjectManager,
                                       IFeatureItemExtractor featureItemExtractor,
                                       IPlanarFaceExtractor planarFaceExtractor,
                                       IReferencePlaneExtractor referencePlaneExtractor,
                                       IPlaneExtractor planeExtractor,
                                       ISketchExtractor sketchExtractor,
                                       IProfileExtractor profileExtractor,
                                       IAuxiliaryParameterExtractor auxiliaryParameterExtractor,
                                       IInventorGeometryUtil inventorGeometryUtil,
                                       IExtractorLogWriter logWriter)
        {
            _partElementFactory = partElementFactory;
            _inventorObjectManager = inventorObjectManager;
            _featureItemExtractor = featureItemExtractor;
            _planarFaceExtractor = planarFaceExtractor;
            _referencePlaneExtractor = referencePlaneExtractor;
            _planeExtractor = planeExtractor;
            _sketchExtractor = sketchExtractor;
            _profileExtractor = profileExtractor;
            _inventorGeometryUtil = inventorGeometryUtil;
            _auxiliaryParameterExtractor = auxiliaryParameterExtractor;
            _logWriter = logWriter;
        }

        //invExtrudeDef is a Inventor ExtrudeDefinition object, Definition is Rvt ExtrusionDef object. 
        public ExtrusionDef Extract(InvExtrudeDefinition invExtrudeDef)
        {
            // Paired with EndLog in the finally block, so the log is closed whether the method
            // returns or throws.
            _logWriter.StartLog("ExtrusionDef", invExtrudeDef);
            try
            {
                //extract sketch and plane
                Sketch sketch = null;
                try
                {
                    // The sketch is reached through the profile's parent. The extracted Sketch
                    // supplies the id stored on the result and the plane that the "to" and
                    // "from-to" cases measure offsets against.
                    InvPlanarSketch invSketch = invExtrudeDef.Profile.Parent as InvPlanarSketch;
                    sketch = _sketchExtractor.Extract(invSketch);
                }
                catch (InvCOMException invEx)
                {
                    // Raw COM failures get the generic parse error code.
                    throw new ExtrusionDefExtractorException("Failed to extract extrude feature sketch.",
                                                             invEx,
                                                             ErrorCode.FailedToParseInventorData);
                }
                catch (SketchExtractorException skEx)
                {
                    // Sketch extractor failures keep their own error code, so the reported code
                    // names the real cause.
                    throw new ExtrusionDefExtractorException("Failed to extract extrude feature sketch.",
                                                             skEx,
                                                             skEx.ErrorCode);
                }

                ExtrusionDef extrudeDef;
                // Distance extents are split by IsTwoDirectional into the asymmetric and the
                // one-directional builder. The "to" and "from-to" builders need the sketch plane
                // to turn target geometry into offsets. Any other extent type throws, and the
                // outer catch reports that throw and rethrows it.
                switch (invExtrudeDef.ExtentType)
                {
                    case InvPartFeatureExtentEnum.kDistanceExtent:
                        if (invExtrudeDef.IsTwoDirectional)
                        {
                            extrudeDef = ExtractAsymmetricDefinition(invExtrudeDef);
                        }
                        else
                        {
                            extrudeDef = ExtractDistanceDefinition(invExtrudeDef);
                        }
                        break;
                    case InvPartFeatureExtentEnum.kToExtent:
                        extrudeDef = ExtractToDefinition(invExtrudeDef, sketch.Plane);
                        break;
                    case InvPartFeatureExtentEnum.kFromToExtent:
                        extrudeDef = ExtractFromToDefinition(invExtrudeDef, sketch.Plane);
                        break;
                    case InvPartFeatureExtentEnum.kThroughAllExtent:
                        extrudeDef = ExtractThroughAllDef(invExtrudeDef);
                        break;
                    default:
                        {
                            throw new ExtrusionDefExtractorException("ExtrusionExtract.ExtractDefinition: Not supported extent type.",
                                                                     ErrorCode.ExtentTypeNotSupportedAndentTypeNotSupported);
                        }
                }

                //set extrusion parameters
                extrudeDef.SketchId = sketch.Id;
                try
                {
                    // Profiles are extracted after the extent builder. A profile failure therefore
                    // discards a definition that was already built, and no partial result is
                    // returned.
                    extrudeDef.Profiles = _profileExtractor.Extract(invExtrudeDef.Profile);
                }
                catch (InvCOMException invEx)
                {
                    throw new ExtrusionDefExtractorException("Failed to extract extrude feature profile.",
                                                             invEx,
                                                             ErrorCode.FailedToParseInventorData);
                }
                catch (ProfileExtractorException profileEx)
                {
                    throw new ExtrusionDefExtractorException("Failed to extract extrude feature profile.",
                                                             profileEx,
                                                             profileEx.ErrorCode);
                }

                // Must run last. It looks up the sketch by the SketchId set just above and
                // rewrites the parameter ids set by the extent builder.
                CreateAuxiliaryParameters(extrudeDef);

                return extrudeDef;

            }
            catch (ExtrusionDefExtractorException defEx)
            {
                // Only ExtrusionDefExtractorException is reported here. Any other exception type
                // passes up unreported, though the finally block still ends the log.
                _logWriter.ReportError(defEx.ErrorCode, defEx.Message);
                // A bare throw keeps the original stack trace for the caller.
                throw;
            }
            finally
            {
                _logWriter.EndLog();
            }
        }

        /// <summary>
        /// Builds a one-directional distance extrusion. The distance parameter must already be
        /// registered with the object manager under its Inventor object. Offsets follow the
        /// direction: for a distance of 10, symmetric gives start -5 and end 5, negative gives 0
        /// and -10, and positive gives 0 and 10.
        /// </summary>
        private ExtrusionDef ExtractDistanceDefinition(InvExtrudeDefinition invExtrudeDef)
        {
            try
            {
                ExtrusionDistanceDef extrudeDef = new ExtrusionDistanceDef(_partElementFactory.GetPart().ElementManager);
                InvDistanceExtent invDistExtent = invExtrudeDef.Extent as InvDistanceExtent;

                extrudeDef.Direction = _featureItemExtractor.ExtractExtentDirection(invDistExtent.Direction);
                // The Inventor distance is mapped back to the translator's Parameter element.
                // Flagging it for export below makes it reach the output even when later steps
                // replace the id stored on the definition.
                Parameter distanceParam = _inventorObjectManager.FindElementByInventorObject<Parameter>(invDistExtent.Distance);
                distanceParam.NeedExportToRevit = true;
                extrudeDef.ParamId = distanceParam.Id;

                // Symmetric extrusions straddle the sketch plane. Every other direction starts on
                // the plane.
                if (FeatureExtentDirection.Symmetric == extrudeDef.Direction)
                {
                    extrudeDef.StartOffset = -0.5 * distanceParam.NumericalValue;
                    extrudeDef.EndOffset = 0.5 * distanceParam.NumericalValue;
                }
                else
                {
                    extrudeDef.StartOffset = 0;
                    // Only an explicit Negative direction flips the sign. Any other non-symmetric
                    // value is treated as positive.
                    extrudeDef.EndOffset = (FeatureExtentDirection.Negative == extrudeDef.Direction) ? -distanceParam.NumericalValue : distanceParam.NumericalValue;
                }

                return extrudeDef;
            }
            catch (InvCOMException invEx)
            {
                // COM failures while reading the extent, its direction or its distance all map to
                // the generic parse error code.
                throw new ExtrusionDefExtractorException("Inventor API failed to read extrude definition data.",
                                                          invEx,
                                                          ErrorCode.FailedToParseInventorData);
            }
            catch (FeatureItemExtractorException itemEx)
            {
                // Direction conversion failures keep the error code from the feature item
                // extractor.
                throw new ExtrusionDefExtractorException("Failed to extract extrude feature extent direction.",
                                                         itemEx,
                                                         itemEx.ErrorCode);
            }
            catch (ApplicationException ex)
            {
                // Any ApplicationException not caught by an earlier clause is wrapped with the
                // generic parse error code.
                throw new ExtrusionDefExtractorException("Failed to get a valid parameter name with index.",
                                                         ex,
                                                         ErrorCode.FailedToParseInventorData);
            }
        }

        /// <summary>
        /// Builds a two-directional extrusion from two separate distances. The direction comes from
        /// the first extent only. With d1 = 10 and d2 = 4, a positive direction gives start -4 and
        /// end 10, and a negative direction mirrors this to start 4 and end -10.
        /// </summary>
        private ExtrusionDef ExtractAsymmetricDefinition(InvExtrudeDefinition invExtrudeDef)
        {
            try
            {
                ExtrusionAsymmetricDistanceDef extrudeDef = new ExtrusionAsymmetricDistanceDef(_partElementFactory.GetPart().ElementManager);
                InvDistanceExtent invDistExtent1 = invExtrudeDef.Extent as InvDistanceExtent;
                // The second extent is read from ExtentTwo. Both distances are flagged for export
                // because each keeps its own parameter id.
                InvDistanceExtent invDistExtent2 = invExtrudeDef.ExtentTwo as InvDistanceExtent;
                Parameter distanceParam1 = _inventorObjectManager.FindElementByInventorObject<Parameter>(invDistExtent1.Distance);
                Parameter distanceParam2 = _inventorObjectManager.FindElementByInventorObject<Parameter>(invDistExtent2.Distance);

                distanceParam1.NeedExportToRevit = true;
                distanceParam2.NeedExportToRevit = true;

                extrudeDef.Param1Id = distanceParam1.Id;
                extrudeDef.Param2Id = distanceParam2.Id;
                extrudeDef.Direction = _featureItemExtractor.ExtractExtentDirection(invDistExtent1.Direction);

                // Any direction other than Negative, including Symmetric, takes the positive
                // branch.
                if (FeatureExtentDirection.Negative == extrudeDef.Direction)
                {
                    extrudeDef.StartOffset = distanceParam2.NumericalValue;
                    extrudeDef.EndOffset = -distanceParam1.NumericalValue;
                }
                else
                {
                    extrudeDef.StartOffset = -distanceParam2.NumericalValue;
                    extrudeDef.EndOffset = distanceParam1.NumericalValue;
                }

                return extrudeDef;

            }
            catch (InvCOMException invEx)
            {
                // Only COM exceptions are wrapped here. An exception of any other type from the
                // direction extractor propagates as it is.
                throw new ExtrusionDefExtractorException("Inventor API failed to read extrude definition data.",
                                                          invEx,
                                                          ErrorCode.FailedToParseInventorData);
            }
        }

        /// <summary>
        /// Builds an extrusion that runs from the sketch plane, at offset 0, up to a target entity.
        /// The end offset is the sketch plane's DistanceTo the root point of the target plane.
        /// </summary>
        private ExtrusionToDef ExtractToDefinition(InvExtrudeDefinition invExtrudeDef, Plane sketchPlane)
        {
            try
            {
                ExtrusionToDef extrudeDef = new ExtrusionToDef(_partElementFactory.GetPart().ElementManager);
                extrudeDef.StartOffset = 0;
                // The sketch normal is passed on so that a point target can be turned into a plane
                // parallel to the sketch.
                InvUnitVector planeNormal = (invExtrudeDef.Profile.Parent as InvPlanarSketch).PlanarEntityGeometry.Normal;
                InvToExtent invToExtent = invExtrudeDef.Extent as InvToExtent;

                //Get extent plane
                Plane extentPlane = null;
                PlanarEntity planarEntity = ExtractExtentPlanarEntity(invToExtent.ToEntity, planeNormal, out extentPlane);

                // A non-null entity means the target was extracted as a face or reference plane
                // element. Its id is linked, and its own plane gives the offset. Otherwise no id
                // is recorded and the fallback plane from the out parameter is used.
                if (null != planarEntity)
                {
                    extrudeDef.ToPlanarEntityId = planarEntity.Id;
                    extrudeDef.EndOffset = sketchPlane.DistanceTo(planarEntity.Plane.RootPoint);
                }
                else
                {
                    extrudeDef.EndOffset = sketchPlane.DistanceTo(extentPlane.RootPoint);
                }

                return extrudeDef;
            }
            catch (InvCOMException invEx)
            {
                throw new ExtrusionDefExtractorException("Inventor API failed to read extrude definition data.",
                                                          invEx, 
                                                          ErrorCode.FailedToParseInventorData);
            }
        }

        /// <summary>
        /// Builds an extrusion between two targets, the FromFace for the start offset and the
        /// ToFace for the end offset. Both offsets are measured from the sketch plane, not from
        /// each other.
        /// </summary>
        private ExtrusionBetweenDef ExtractFromToDefinition(InvExtrudeDefinition invExtrudeDef, Plane sketchPlane)
        {
            try
            {
                ExtrusionBetweenDef extrudeDef = new ExtrusionBetweenDef(_partElementFactory.GetPart().ElementManager);
                InvUnitVector planeNormal = (invExtrudeDef.Profile.Parent as InvPlanarSketch).PlanarEntityGeometry.Normal;
                InvFromToExtent invFromToExtent = invExtrudeDef.Extent as InvFromToExtent;
                // Both variables are reused for the two lookups. This is safe because
                // ExtractExtentPlanarEntity clears its out plane on entry, so the second call
                // never sees the first call's plane.
                PlanarEntity extentPlanarEntity;
                Plane extentPlane;

                //Get start offset and end offset
                extentPlanarEntity = ExtractExtentPlanarEntity(invFromToExtent.FromFace, planeNormal, out extentPlane);

                // When the "from" target is a linked element, its id is stored, so the start
                // offset stays tied to that element and not only to a number.
                if (null != extentPlanarEntity)
                {
                    extrudeDef.FromPlanarEntityId = extentPlanarEntity.Id;
                    extrudeDef.StartOffset = sketchPlane.DistanceTo(extentPlanarEntity.Plane.RootPoint);
                }
                else
                {
                    extrudeDef.StartOffset = sketchPlane.DistanceTo(extentPlane.RootPoint);
                }

                extentPlanarEntity = ExtractExtentPlanarEntity(invFromToExtent.ToFace, planeNormal, out extentPlane);

                // The same linked-or-fallback choice is applied independently to the "to" target.
                // One end can be linked while the other is not.
                if (null != extentPlanarEntity)
                {
                    extrudeDef.ToPlanarEntityId = extentPlanarEntity.Id;
                    extrudeDef.EndOffset = sketchPlane.DistanceTo(extentPlanarEntity.Plane.RootPoint);
                }
                else
                {
                    extrudeDef.EndOffset = sketchPlane.DistanceTo(extentPlane.RootPoint);
                }

                return extrudeDef;
            }
            catch (InvCOMException invEx)
            {
                throw new ExtrusionDefExtractorException("Inventor API failed to read extrude definition data.",
                                                          invEx,
                                                          ErrorCode.FailedToParseInventorData);
            }
        }

        /// <summary>
        /// Builds a through-all extrusion by bounding it with the part's surface bodies. Each body
        /// is measured along the direction from the sketch plane. The loop keeps the largest
        /// per-body minimum and the smallest per-body maximum.
        /// </summary>
        private ExtrusionThroughAllDef ExtractThroughAllDef(InvExtrudeDefinition invExtrudeDef)
        {
            try
            {
                ExtrusionThroughAllDef extrudeDef = new ExtrusionThroughAllDef(_partElementFactory.GetPart().ElementManager);
                InvPlane invSketchPlane = (invExtrudeDef.Profile.Parent as InvPlanarSketch).PlanarEntityGeometry;
                InvThroughAllExtent invThroughAllExtent = invExtrudeDef.Extent as InvThroughAllExtent;

                // The direction is converted before the loop because every body's range is
                // computed along it.
                extrudeDef.Direction = _featureItemExtractor.ExtractExtentDirection(invThroughAllExtent.Direction);

                Plane sketchPlane = _planeExtractor.Extract(invSketchPlane);

                // The seeds are the extreme doubles, so the first body's values always replace
                // them. If the part has no surface bodies, the start offset stays double.MaxValue
                // and the end offset stays double.MinValue.
                double minLength = double.MinValue;
                double maxLength = double.MaxValue;

                foreach (InvSurfaceBody invSurfaceBody in invExtrudeDef.Parent.SurfaceBodies)
                {
                    double tempMinLength = double.MinValue;
                    double tempMaxLength = double.MaxValue;

                    _inventorGeometryUtil.GetExtrusionThroughAllRange(invSurfaceBody,
                                                                     sketchPlane,
                                                                     extrudeDef.Direction,
                                                                     1.5,
                                                                     ref tempMinLength,
                                                                     ref tempMaxLength);

                    // Example: bodies giving (min -3, max 8) and (min -5, max 6) end the loop with
                    // minLength -3 and maxLength 6. The result is start offset 6 and end offset
                    // -3.
                    if (tempMinLength > minLength)
                    {
                        minLength = tempMinLength;
                    }

                    if (tempMaxLength < maxLength)
                    {
                        maxLength = tempMaxLength;
                    }
                }

                // The start offset takes the maximum and the end offset takes the minimum, so
                // start is the larger value.
                extrudeDef.StartOffset = maxLength;
                extrudeDef.EndOffset = minLength;

                return extrudeDef;
            }
            catch (InvCOMException invEx)
            {
                throw new ExtrusionDefExtractorException("Inventor API failed to read extrude definition data.",
                                                          invEx,
                                                          ErrorCode.FailedToParseInventorData);
            }
            catch (PlaneExtractorException planeEx)
            {
                // This wrapper passes no explicit error code, unlike the COM case.
                throw new ExtrusionDefExtractorException("Failed to extract extent plane.",
                                                         planeEx);
            }
        }

        /// <summary>
        /// Replaces or adds parameter ids so the offsets can be driven by parameters. The flag is
        /// true when the sketch has no sketch plane id, or when its sketch plane is a PlanarFace
        /// with no aligned reference plane. It stays false when the id points to an element that
        /// the PlanarFace lookup returns null for. Definition types other than the two distance
        /// kinds are left unchanged.
        /// </summary>
        private void CreateAuxiliaryParameters(ExtrusionDef extrusionDef)
        {
            uint sketchId = extrusionDef.SketchId;
            Sketch sketch = _inventorObjectManager.FindElementById<Sketch>(sketchId);
            // Set from the sketch alone first. It is refined below only when the sketch plane is
            // found as a PlanarFace.
            bool isSketchPlaneRefPlane = (Element.InvalidId == sketch.SketchPlaneId);
            if (Element.InvalidId != sketch.SketchPlaneId)
            {
                PlanarFace planarface = _inventorObjectManager.FindElementById<PlanarFace>(sketch.SketchPlaneId);
                if (null != planarface)
                {
                    isSketchPlaneRefPlane = (Element.InvalidId == planarface.AlignedRefPlaneId);
                }
            }

            ExtrusionDistanceDef extrusionDistDef = extrusionDef as ExtrusionDistanceDef;
            if (null != extrusionDistDef)
            {
                // With the flag false, only the symmetric case changes. Its single ParamId is
                // replaced by an auxiliary parameter built with factor 0.5, which matches the
                // half-distance split in ExtractDistanceDefinition.
                if (false == isSketchPlaneRefPlane)
                {
                    //extent symmetric
                    if (FeatureExtentDirection.Symmetric == extrusionDistDef.Direction)
                    {
                        Parameter distParam = _inventorObjectManager.FindElementById<Parameter>(extrusionDistDef.ParamId);
                        Parameter symmetricParam = _auxiliaryParameterExtractor.Extract(distParam, 0.5, "Extrusion_Symmetric");

                        extrusionDistDef.ParamId = symmetricParam.Id;
                    }
                }
                else
                {
                    // With the flag true, separate start and end offset parameter ids are set. The
                    // factors mirror the numeric offsets: -0.5 and 0.5 for symmetric, -1 for the
                    // end in the negative case, and the distance parameter itself as the end in
                    // the positive case.
                    Parameter distParam = _inventorObjectManager.FindElementById<Parameter>(extrusionDistDef.ParamId);

                    //extent symmetric
                    if (FeatureExtentDirection.Symmetric == extrusionDistDef.Direction)
                    {
                        Parameter startOffsetParam = _auxiliaryParameterExtractor.Extract(distParam, -0.5, "Extrusion_Start");
                        extrusionDistDef.StartOffsetParamId = startOffsetParam.Id;

                        Parameter endOffsetParam = _auxiliaryParameterExtractor.Extract(distParam, 0.5, "Extrusion_End");
                        extrusionDistDef.EndOffsetParamId = endOffsetParam.Id;
                    }
                    //extent negative
                    else if (FeatureExtentDirection.Negative == extrusionDistDef.Direction)
                    {
                        Parameter endOffsetParam = _auxiliaryParameterExtractor.Extract(distParam, -1, "Extrusion_End");
                        extrusionDistDef.EndOffsetParamId = endOffsetParam.Id;
                    }
                    //extent positive
                    else
                    {
                        // The positive case needs no auxiliary parameter because its end offset
                        // equals the distance. StartOffsetParamId is not set in this branch.
                        extrusionDistDef.EndOffsetParamId = distParam.Id;
                    }
                }
            }

            ExtrusionAsymmetricDistanceDef extrusionAsyDef = extrusionDef as ExtrusionAsymmetricDistanceDef;
            // Asymmetric definitions are changed only when the flag is true. When it is false they
            // keep the Param1Id and Param2Id set by ExtractAsymmetricDefinition.
            if (null != extrusionAsyDef && true == isSketchPlaneRefPlane)
            {
                Parameter startOffsetParam = _inventorObjectManager.FindElementById<Parameter>(extrusionAsyDef.GetStartOffsetParameterId());
                Parameter endOffsetParam = _inventorObjectManager.FindElementById<Parameter>(extrusionAsyDef.GetEndOffsetParameterId());

                //extent negative
                if (FeatureExtentDirection.Negative == extrusionAsyDef.Direction)
                {
                    extrusionAsyDef.StartOffsetParamId = startOffsetParam.Id;
                    Parameter newEndOffsetParam = _auxiliaryParameterExtractor.Extract(endOffsetParam, -1, "Extrusion_End");
                    extrusionAsyDef.EndOffsetParamId = newEndOffsetParam.Id;
                }
                //extent positive
                else
                {
                    Parameter newStartOffsetParam = _auxiliaryParameterExtractor.Extract(startOffsetParam, -1, "Extrusion_Start");
                    extrusionAsyDef.StartOffsetParamId = newStartOffsetParam.Id;
                    extrusionAsyDef.EndOffsetParamId = endOffsetParam.Id;
                }
            }

            return;
        }

        /// <summary>
        /// Returns the first face when given a Faces collection, or null when the collection is
        /// empty. Any other object, including null, is returned unchanged.
        /// </summary>
        private object GetFirstExtentEntity(object invEntity)
        {
            if (invEntity is InvFaces)
            {
                InvFaces invFaces = invEntity as InvFaces;
                foreach (object invFace in invFaces)
                {
                    return invFace;
                }

                return null;
            }
            else
            {
                return invEntity;
            }
        }

        /// <summary>
        /// Resolves an extent target. It returns the translator element when a face or work plane
        /// can be extracted, and otherwise returns null with the target's plane in extentPlane.
        /// Callers pass the sketch plane normal as the direction, which is used only for point
        /// targets.
        /// </summary>
        private PlanarEntity ExtractExtentPlanarEntity(object invEntity, InvUnitVector invExtentDirection, out Plane extentPlane)
        {
            // Cleared first so a null return never leaves a plane from a previous call.
            extentPlane = null;

            try
            {
                invEntity = GetFirstExtentEntity(invEntity);
                if (_inventorGeometryUtil.IsPlanarObject(invEntity))
                {
                    // The Inventor plane is read before trying the element extractors so it is
                    // available as the fallback if they fail.
                    InvPlane invPlane = _inventorGeometryUtil.GetPlane(invEntity);
                    if (invEntity is InvFace)
                    {
                        try
                        {
                            return _planarFaceExtractor.Extract(invEntity as InvFace);
                        }
                        catch (PlanarFaceExtractorException faceEx)
                        {
                            // A failed face extraction is reported but not thrown. The extent
                            // falls back to the bare plane, so the result carries no linked
                            // element id.
                            _logWriter.ReportError(ErrorCode.FailedToExtractReferencePlane, faceEx.Message);
                            extentPlane = _planeExtractor.Extract(invPlane);
                        }
                    }
                    else
                    {
                        try
                        {
                            // Planar objects that are not faces go to the reference plane
                            // extractor as work planes.
                            return _referencePlaneExtractor.Extract(invEntity as InvWorkPlane);
                        }
                        catch (ReferencePlaneExtractorException refEx)
                        {
                            _logWriter.ReportError(ErrorCode.FailedToExtractReferencePlane, refEx.Message);
                            extentPlane = _planeExtractor.Extract(invPlane);
                        }
                    }
                }
                else if (_inventorGeometryUtil.IsPointObject(invEntity))
                {
                    // A point target becomes a plane through the point, oriented by the given
                    // normal.
                    extentPlane = ExtractPlaneFromPointEntity(invEntity, invExtentDirection);
                }
                else
                {
                    // This exception is not caught by the clauses below, so it reaches the caller
                    // unchanged.
                    throw new ExtrusionDefExtractorException("ExtrusionDefExtractor.ExtractExtentPlanarEntity: Not supported extent entity",
                                                             ErrorCode.ExtentTypeNotSupportedAndentTypeNotSupported);
                }

                return null;
            }
            catch (InvCOMException invEx)
            {
                throw new ExtrusionDefExtractorException("Inventor API failed to read extrude extent data.",
                                                          invEx,
                                                          ErrorCode.FailedToParseInventorData);
            }
            catch (NotSupportedException invEx)
            {
                // A NotSupportedException from the geometry helpers is mapped to the
                // unsupported-extent code.
                throw new ExtrusionDefExtractorException("ExtrusionDefExtractor.ExtractExtentPlanarEntity: Not supported extent entity.",
                                                          invEx,
                                                          ErrorCode.ExtentTypeNotSupportedAndentTypeNotSupported);
            }
            catch (PlaneExtractorException planeEx)
            {
                throw new ExtrusionDefExtractorException("Failed to extract extent plane.",
                                                          planeEx);
            }
        }
        /// <summary>
        /// Reads the point's position and builds a plane through it using the given normal. COM
        /// failures get the generic parse code, while plane extractor failures are wrapped without
        /// an explicit code.
        /// </summary>
        private Plane ExtractPlaneFromPointEntity(object invPointEntity, InvUnitVector invExtentDirection)
        {
            try
            {
                InvPoint invPoint = _inventorGeometryUtil.GetPoint(invPointEntity);
                return _planeExtractor.Extract(invPoint, invExtentDirection);
            }
            catch (InvCOMException invEx)
            {
                throw new ExtrusionDefExtractorException("Inventor API failed.",
                                                          invEx,
                                                          ErrorCode.FailedToParseInventorData);
            }
            catch (PlaneExtractorException planeEx)
            {
                throw new ExtrusionDefExtractorException("Failed to extract plane for extent point.",
                                                         planeEx);
            }
        }
    }
}
