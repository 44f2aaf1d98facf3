/*
 * Builds a Component.Sketch from an Inventor PlanarSketch and resolves the plane the sketch lies
 * on, reusing any element already registered for that sketch. ExtractSketchPlane picks the planar
 * entity, from the referenced parent sketch or from the sketch itself. It then hands a Face to the
 * planar-face extractor and a WorkPlane to the reference-plane extractor. When plane-element
 * extraction fails, Extract logs the error and keeps going with raw plane geometry and no plane
 * id. Remaining COM and plane-geometry failures become SketchExtractorException with
 * ErrorCode.Fail, which is reported and rethrown inside a StartLog/EndLog pair.
 */
using System.Runtime.InteropServices;
using Autodesk.Inventor.RFATranslator.Translate.Component;
using static Autodesk.Inventor.RFATranslator.Translate.Component.ErrorDefinitions;
using Autodesk.Inventor.RFATranslator.Translate.Exchange.Utils;
using COMPONENT = Autodesk.Inventor.RFATranslator.Translate.Component;
using Inventor;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Extractors
{
    internal class SketchExtractor : ISketchExtractor
    {
        private IPartElementFactory _partElementFactory;
        private IInventorObjectManager _inventorObjectManager;
        private IPlanarFaceExtractor _planarFaceExtractor;
        private IReferencePlaneExtractor _referencePlaneExtractor;
        private IPlaneExtractor _planeExtractor;
        private IExtractorLogWriter _logWriter;

        public SketchExtractor(IPartElementFactory partElementFactory,
                               IInventorObjectManager inventorObjectManager,
                               IPlanarFaceExtractor planarFaceExtractor,
                               IReferencePlaneExtractor referencePlaneExtractor,
                               IPlaneExtractor planeExtractor,
                               IExtractorLogWriter logWriter)
        {
            _partElementFactory = partElementFactory;
            _inventorObjectManager = inventorObjectManager;
            _planarFaceExtractor = planarFaceExtractor;
            _referencePlaneExtractor = referencePlaneExtractor;
            _planeExtractor = planeExtractor;
            _logWriter = logWriter;
        }

        public Component.Sketch Extract(PlanarSketch invSketch)
        {
            // This argument check runs before StartLog, so a null sketch throws without a log
            // entry.
            if (null == invSketch)
                throw new SketchExtractorException("Argument is null: invSketch");

            // The generic lookup returns the sketch already registered for this Inventor object,
            // which makes repeated calls return one shared element.
            var sketch = _inventorObjectManager.FindElementByInventorObject<Component.Sketch>(invSketch);
            if (null != sketch)
                return sketch;

            _logWriter.StartLog("Sketch", invSketch);
            var elementId = Element.InvalidId;

            try
            {
                try
                {
                    sketch = _partElementFactory.CreateSketch();
                    try
                    {
                        // A COMException raised inside ExtractSketchPlane is not caught by the
                        // SketchPlaneExtractorException handler below. It reaches the outer
                        // COMException handler and fails the whole sketch as "Inventor API error."
                        var sketchPlane = ExtractSketchPlane(invSketch);
                        sketch.SketchPlaneId = sketchPlane.Id;
                        // The plane comes from the resolved plane element through Clone(); if the
                        // clone is not a COMPONENT.Plane, the cast leaves Plane null.
                        sketch.Plane = sketchPlane.Plane.Clone() as COMPONENT.Plane;
                    }
                    catch (SketchPlaneExtractorException)
                    {
                        // The fallback keeps the sketch. It reports ExtractSketchPlaneFailed,
                        // leaves SketchPlaneId as InvalidId and takes the geometry directly from
                        // PlanarEntityGeometry.
                        _logWriter.ReportError(ErrorCode.ExtractSketchPlaneFailed,
                                               "Extract reference plane failed for sketch.");

                        sketch.SketchPlaneId = Element.InvalidId;
                        // A PlaneExtractorException thrown here escapes this handler and is turned
                        // into a SketchExtractorException by the handler further out.
                        sketch.Plane = _planeExtractor.Extract(invSketch.PlanarEntityGeometry);
                    }

                    // Registration and the object-id mapping both follow plane resolution, so a
                    // sketch that fails leaves no mapping behind.
                    _partElementFactory.RegisterElement(sketch);
                    _inventorObjectManager.RegisterInventorObjectId(invSketch, sketch.Id);
                    // elementId is set only once registration succeeds, so EndLog gets InvalidId
                    // for any sketch that failed.
                    elementId = sketch.Id;
                    return sketch;
                }
                catch (COMException e)
                {
                    throw new SketchExtractorException("Inventor API error.",
                                                       e,
                                                       ErrorCode.Fail);
                }
                catch (PlaneExtractorException e)
                {
                    throw new SketchExtractorException("Failed to extract sketch plane geometry.",
                                                       e,
                                                       ErrorCode.Fail);
                }
            }
            catch (SketchExtractorException e)
            {
                // Errors reach this point already wrapped, so the fallback path above and this
                // handler can both log errors for the same sketch.
                _logWriter.ReportError(e.ErrorCode, e.Message);
                throw;
            }
            finally
            {
                _logWriter.EndLog(elementId);
            }
        }

        /// <summary>
        /// Two rules decide the outcome. A Face produces a planar-face element and a WorkPlane
        /// produces a reference-plane element. Every other result, including null, throws
        /// SketchPlaneExtractorException, which Extract treats as a signal to fall back.
        /// </summary>
        public virtual Component.PlanarEntity ExtractSketchPlane(PlanarSketch invSketch)
        {
            try
            {
                object planarEntity = null;

                // When the sketch references another PlanarSketch, that sketch's planar entity is
                // used; a referenced entity of any other type leaves planarEntity null.
                object referencedEntity = invSketch.ReferencedEntity;
                if (null != referencedEntity)
                {
                    var parentSketch = referencedEntity as PlanarSketch;
                    if (null != parentSketch)
                    {
                        // Get the planar entity from PlanarSketch
                        planarEntity = parentSketch.PlanarEntity;
                    }
                }
                else
                {
                    // Get the planar entity from PlanarSketch
                    planarEntity = invSketch.PlanarEntity;
                }

                // A sketch whose referenced entity is not a PlanarSketch reaches this point with
                // planarEntity still null, so it takes the fallback path in Extract.
                if (null == planarEntity)
                    throw new SketchPlaneExtractorException("Failed to retrieve sketch planar entity.",
                        null, ErrorCode.Fail);

                // standard sketch plane
                var face = planarEntity as global::Inventor.Face;
                if (null != face)
                {
                    return _planarFaceExtractor.Extract(face);
                }

                // user defined sketch plane
                var workPlane = planarEntity as global::Inventor.WorkPlane;
                if (null != workPlane)
                {
                    return _referencePlaneExtractor.Extract(workPlane);
                }

                // A planar entity that is neither a Face nor a WorkPlane ends up here.
                throw new SketchPlaneExtractorException("Unexpected sketch planar entity type.",
                                                        null, ErrorCode.Fail);
            }
            catch (PlanarFaceExtractorException e)
            {
                // Failures from either plane extractor are wrapped into one exception type, so
                // Extract needs only one handler to trigger its fallback.
                throw new SketchPlaneExtractorException("SketchExtractor.ExtractSketchPlane",
                                                        e,
                                                        ErrorCode.Fail);
            }
            catch (ReferencePlaneExtractorException e)
            {
                throw new SketchPlaneExtractorException("SketchExtractor.ExtractSketchPlane",
                                                        e,
                                                        ErrorCode.Fail);
            }
        }
    }
}
