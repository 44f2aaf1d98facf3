/*
 * Wraps one Inventor 3D sketch entity in a new virtual sketch of the component model, or returns
 * the sketch made for it on an earlier call. The object manager links Inventor objects to
 * extracted elements and is asked first. On a miss, the part element factory creates and registers
 * the sketch, and an entity extractor chosen by the entity's type fills it. COM errors,
 * unsupported types and entity extraction failures become SketchExtractorException with a matching
 * error code. Each is reported to the log writer and rethrown, and the log opened for the entity
 * is closed in every case.
 */
using System;
using System.Runtime.InteropServices;
using Autodesk.Inventor.RFATranslator.Translate.Component;
using static Autodesk.Inventor.RFATranslator.Translate.Component.ErrorDefinitions;
using Autodesk.Inventor.RFATranslator.Translate.Exchange.Utils;
using Inventor;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Extractors
{
    /// <summary>
    /// Makes the VirtualSketch that stands in as the parent sketch of one Inventor 3D sketch entity,
    /// and extracts the entity into it.
    /// </summary>
    internal class VirtualSketchExtractor : IVirtualSketchExtractor
    {
        private IPartElementFactory _partElementFactory;
        private IInventorObjectManager _inventorObjectManager;
        private ISketchEntity3DExtractorFactory _sketchEntity3DExtractorFactory;
        private IExtractorLogWriter _logWriter;

        public VirtualSketchExtractor(IPartElementFactory partElementFactory,
                                      IInventorObjectManager inventorObjectManager,
                                      ISketchEntity3DExtractorFactory sketchEntity3DExtractorFactory,
                                      IExtractorLogWriter logWriter)
        {
            _partElementFactory = partElementFactory;
            _inventorObjectManager = inventorObjectManager;
            _sketchEntity3DExtractorFactory = sketchEntity3DExtractorFactory;
            _logWriter = logWriter;
        }

        public VirtualSketch Extract(SketchEntity3D invSketchEntity3D)
        {
            // This check runs before StartLog, so a null entity throws without being reported to
            // the log writer.
            if (null == invSketchEntity3D)
                throw new SketchExtractorException("Argument is null: invSketchEntity3D");

            // An entity extracted before already has its virtual sketch.
            var sketchEntity = _inventorObjectManager.FindElementByInventorObject<Component.SketchEntity>(invSketchEntity3D);
            if (null != sketchEntity)
                return _inventorObjectManager.FindElementById<VirtualSketch>(sketchEntity.ParentSketchId);

            _logWriter.StartLog("VirtualSketch", invSketchEntity3D);
            // Stays invalid unless extraction completes, so EndLog records a failed entity with
            // the invalid Id.
            var sketchId = Element.InvalidId;
            try
            {
                try
                {
                    // The sketch is registered first, so the entity gets its Id as ParentSketchId
                    // and becomes its SketchEntity3D.
                    var sketch = _partElementFactory.CreateVirtualSketch();
                    _partElementFactory.RegisterElement(sketch);
                    _sketchEntity3DExtractorFactory.GetSketchEntity3DExtractor(invSketchEntity3D.Type).Extract(sketch, invSketchEntity3D);
                    // Set only after the entity extractor returns; a throw in either earlier call
                    // leaves sketchId invalid.
                    sketchId = sketch.Id;
                    return sketch;
                }
                catch (COMException e)
                {
                    throw new SketchExtractorException("Inventor API error.", e, ErrorCode.Fail);
                }
                catch (NotSupportedException e)
                {
                    // A NotSupportedException from the factory or the extractor is reported as an
                    // unsupported exchange entity.
                    throw new SketchExtractorException("Not supported 3D sketch entity.", e, ErrorCode.NotSupportedExchangeEntity);
                }
                catch (SketchEntityExtractorException e)
                {
                    // Keeps the inner exception's own error code instead of a generic failure
                    // code.
                    throw new SketchExtractorException("Failed to extract 3D sketch entity.", e, e.ErrorCode);
                }
            }
            catch (SketchExtractorException e)
            {
                _logWriter.ReportError(e.ErrorCode, e.Message);
                // A bare throw rethrows the same exception, so callers see the original code and
                // stack trace.
                throw;
            }
            finally
            {
                _logWriter.EndLog(sketchId);
            }
        }
    }
}
