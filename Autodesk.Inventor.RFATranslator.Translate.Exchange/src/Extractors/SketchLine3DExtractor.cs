/*
 * Converts an Inventor 3D sketch line into a Component.SketchLine owned by a VirtualSketch, and
 * returns the element already registered for that Inventor object when there is one. The
 * SketchEntity3D overload casts its argument and forwards to the typed overload. The injected
 * curve extractor turns the line's Geometry into the element geometry. COM failures and
 * LineExtractorException are rewrapped as SketchLineExtractorException with
 * NotSupportedExchangeEntity, reported and rethrown. Each new extraction runs between StartLog and
 * EndLog.
 */
using System.Runtime.InteropServices;
using Autodesk.Inventor.RFATranslator.Translate.Component;
using static Autodesk.Inventor.RFATranslator.Translate.Component.ErrorDefinitions;
using Autodesk.Inventor.RFATranslator.Translate.Exchange.Utils;
using Inventor;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Extractors
{
    internal class SketchLine3DExtractor : ISketchLine3DExtractor
    {
        private IPartElementFactory _partElementFactory;
        private IInventorObjectManager _inventorObjectManager;
        private ICurveExtractor _lineExtractor;
        private IExtractorLogWriter _logWriter;

        public SketchLine3DExtractor(IPartElementFactory partElementFactory,
                                     IInventorObjectManager inventorObjectManager,
                                     ICurveExtractor lineExtractor,
                                     IExtractorLogWriter logWriter)
        {
            _partElementFactory = partElementFactory;
            _inventorObjectManager = inventorObjectManager;
            _lineExtractor = lineExtractor;
            _logWriter = logWriter;
        }

        public Component.SketchEntity Extract(Component.VirtualSketch sketch, global::Inventor.SketchEntity3D invSketchEntity3D)
        {
            // An entity that is not a SketchLine3D casts to null and is then rejected by the typed
            // overload's argument check.
            return Extract(sketch, invSketchEntity3D as global::Inventor.SketchLine3D);
        }

        public Component.SketchLine Extract(Component.VirtualSketch sketch, global::Inventor.SketchLine3D invSketchLine3D)
        {
            // Thrown before StartLog, so this case produces no log entry.
            if (null == invSketchLine3D)
                throw new SketchLineExtractorException("Argument is null: invSketchLine3D");

            // The untyped lookup is cast afterwards: an element registered for this object that is
            // not a SketchLine yields null, and a new element is then built.
            var skLine
              = _inventorObjectManager.FindElementByInventorObject(invSketchLine3D)
                                      as Component.SketchLine;
            if (null != skLine)
                return skLine;

            _logWriter.StartLog("SketchLine3D", invSketchLine3D);
            var elementId = Element.InvalidId;
            try
            {
                // If the geometry step fails, this element stays unregistered and unlinked from
                // the virtual sketch.
                skLine = _partElementFactory.CreateSketchLine();

                try
                {
                    // The call goes through ICurveExtractor, and the only extractor exception
                    // caught is LineExtractorException. A different exception type from the curve
                    // extractor passes through unreported, although EndLog still runs.
                    skLine.Geometry = _lineExtractor.Extract(invSketchLine3D.Geometry);
                }
                catch (COMException e)
                {
                    throw new SketchLineExtractorException("InventorAPI:SketchLine3D.Geometry",
                                                           e,
                                                           ErrorCode.NotSupportedExchangeEntity);
                }
                catch (LineExtractorException e)
                {
                    throw new SketchLineExtractorException("Failed to extract line geometry",
                                                           e,
                                                           ErrorCode.NotSupportedExchangeEntity);
                }

                skLine.ParentSketchId = sketch.Id;
                // Unlike the 2D extractors, which append to ReferenceEntities, this path assigns
                // the line to the virtual sketch's single SketchEntity3D property.
                sketch.SketchEntity3D = skLine;
                _partElementFactory.RegisterElement(skLine);
                _inventorObjectManager.RegisterInventorObjectId(invSketchLine3D, skLine.Id);
                // elementId changes only on success, so a failed extraction ends the log with
                // InvalidId.
                elementId = skLine.Id;
                return skLine;
            }
            catch (SketchLineExtractorException e)
            {
                // Only the wrapped exception type is reported before being rethrown to the caller.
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
