/*
 * Converts an Inventor sketch circle into a Component.SketchCircle attached to a parent
 * Component.Sketch, and returns the element already registered for that Inventor object when there
 * is one. The SketchEntity overload casts its argument and forwards to the typed overload. The
 * injected curve extractor supplies the geometry. COM and circle-extraction failures are rewrapped
 * as SketchCircleExtractorException with NotSupportedExchangeEntity, reported to the log writer
 * and rethrown. Each new extraction runs between StartLog and EndLog.
 */
using System.Runtime.InteropServices;
using Autodesk.Inventor.RFATranslator.Translate.Component;
using static Autodesk.Inventor.RFATranslator.Translate.Component.ErrorDefinitions;
using Autodesk.Inventor.RFATranslator.Translate.Exchange.Utils;
using Inventor;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Extractors
{
    internal class SketchCircleExtractor : ISketchCircleExtractor
    {
        private IPartElementFactory _partElementFactory;
        private IInventorObjectManager _inventorObjectManager;
        private ICurveExtractor _circleExtractor;
        private IExtractorLogWriter _logWriter;

        public SketchCircleExtractor(IPartElementFactory partElementFactory,
                                     IInventorObjectManager inventorObjectManager,
                                     ICurveExtractor circleExtractor,
                                     IExtractorLogWriter logWriter)
        {
            _partElementFactory = partElementFactory;
            _inventorObjectManager = inventorObjectManager;
            _circleExtractor = circleExtractor;
            _logWriter = logWriter;
        }

        public Component.SketchEntity Extract(Component.Sketch sketch, global::Inventor.SketchEntity invSketchEntity)
        {
            // If the entity is not a SketchCircle, the `as` cast yields null, so the typed
            // overload throws its argument-null exception.
            return Extract(sketch, invSketchEntity as global::Inventor.SketchCircle);
        }

        public Component.SketchCircle Extract(Component.Sketch sketch, global::Inventor.SketchCircle invSketchCircle)
        {
            // This check runs before StartLog, so a null or wrongly typed argument throws without
            // any log entry or ReportError call.
            if (null == invSketchCircle)
                throw new SketchCircleExtractorException("Argument is null: invSketchCircle");

            // Registered Inventor objects map to element ids. A second call for the same circle
            // returns the first element at this point, without starting another log entry.
            var skCircle
                = _inventorObjectManager.FindElementByInventorObject(invSketchCircle)
                                        as Component.SketchCircle;
            if (null != skCircle)
                return skCircle;

            _logWriter.StartLog("SketchCircle", invSketchCircle);
            // Only the success path changes this value, so a failed extraction closes its log with
            // InvalidId.
            var elementId = Element.InvalidId;
            try
            {
                // The element exists before its geometry does. If the geometry step throws, the
                // element is never registered, never added to the sketch and never mapped to the
                // Inventor object.
                skCircle = _partElementFactory.CreateSketchCircle();

                try
                {
                    skCircle.Geometry = _circleExtractor.Extract(invSketchCircle.Geometry3d);
                }
                catch (COMException e)
                {
                    throw new SketchCircleExtractorException("InventorAPI:SketchCircle.Geometry3d",
                                                             e,
                                                             ErrorCode.NotSupportedExchangeEntity);
                }
                catch (CircleExtractorException e)
                {
                    throw new SketchCircleExtractorException("Failed to extract circle geometry",
                                                             e,
                                                             ErrorCode.NotSupportedExchangeEntity);
                }

                // Linking, registration and the object-id mapping happen only after the geometry
                // succeeds. A later lookup therefore never finds a circle without geometry.
                skCircle.ParentSketchId = sketch.Id;
                sketch.ReferenceEntities.Add(skCircle);
                _partElementFactory.RegisterElement(skCircle);
                _inventorObjectManager.RegisterInventorObjectId(invSketchCircle, skCircle.Id);
                elementId = skCircle.Id;

                return skCircle;
            }
            catch (SketchCircleExtractorException e)
            {
                // Only SketchCircleExtractorException is reported here. Any other exception type
                // propagates without ReportError, although the finally block still calls EndLog.
                _logWriter.ReportError(e.ErrorCode, e.Message);
                throw;
            }
            finally
            {
                _logWriter.EndLog(elementId);
            }
        }
    }
}
