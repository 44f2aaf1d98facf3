/*
 * Converts an Inventor 2D sketch line into a Component.SketchLine, adds it to the parent sketch's
 * ReferenceEntities and registers it. An element already registered for the same Inventor object
 * is returned instead of a new one. The SketchEntity overload casts and forwards to the typed
 * overload. Geometry comes from the injected ILineExtractor. COM and line-extraction failures
 * become SketchLineExtractorException with NotSupportedExchangeEntity, which is reported and
 * rethrown inside a StartLog/EndLog pair.
 */
using System.Runtime.InteropServices;
using Autodesk.Inventor.RFATranslator.Translate.Component;
using static Autodesk.Inventor.RFATranslator.Translate.Component.ErrorDefinitions;
using Autodesk.Inventor.RFATranslator.Translate.Exchange.Utils;
using Inventor;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Extractors
{
    internal class SketchLineExtractor : ISketchLineExtractor
    {
        private IPartElementFactory _partElementFactory;
        private IInventorObjectManager _inventorObjectManager;
        private ILineExtractor _lineExtractor;
        private IExtractorLogWriter _logWriter;

        public SketchLineExtractor(IPartElementFactory partElementFactory,
                                   IInventorObjectManager inventorObjectManager,
                                   ILineExtractor lineExtractor,
                                   IExtractorLogWriter logWriter)
        {
            _partElementFactory = partElementFactory;
            _inventorObjectManager = inventorObjectManager;
            _lineExtractor = lineExtractor;
            _logWriter = logWriter;
        }

        public Component.SketchEntity Extract(Component.Sketch sketch, global::Inventor.SketchEntity invSketchEntity)
        {
            // A non-line entity casts to null and throws in the typed overload before any log
            // entry starts.
            return Extract(sketch, invSketchEntity as global::Inventor.SketchLine);
        }

        public Component.SketchLine Extract(Component.Sketch sketch, global::Inventor.SketchLine invSketchLine)
        {
            if (null == invSketchLine)
                throw new SketchLineExtractorException("Argument is null: invSketchLine");

            // The generic lookup returns the already registered line, so a line shared by repeated
            // calls is added to ReferenceEntities only once.
            var skLine = _inventorObjectManager.FindElementByInventorObject<Component.SketchLine>(invSketchLine);
            if (null != skLine)
                return skLine;

            _logWriter.StartLog("SketchLine", invSketchLine);
            var elementId = Element.InvalidId;
            try
            {
                // If Geometry3d or the line extractor fails, this element is never linked to the
                // sketch or registered.
                skLine = _partElementFactory.CreateSketchLine();

                try
                {
                    skLine.Geometry = _lineExtractor.Extract(invSketchLine.Geometry3d);
                }
                catch (COMException e)
                {
                    throw new SketchLineExtractorException("InventorAPI:SketchLine.Geometry3d",
                                                           e,
                                                           ErrorCode.NotSupportedExchangeEntity);
                }
                catch (LineExtractorException e)
                {
                    throw new SketchLineExtractorException("Failed to extract line geometry",
                                                           e,
                                                           ErrorCode.NotSupportedExchangeEntity);
                }

                // These steps follow a successful geometry extraction. The order ensures that the
                // sketch's ReferenceEntities and the object map only ever receive complete lines.
                skLine.ParentSketchId = sketch.Id;
                sketch.ReferenceEntities.Add(skLine);
                _partElementFactory.RegisterElement(skLine);
                _inventorObjectManager.RegisterInventorObjectId(invSketchLine, skLine.Id);
                elementId = skLine.Id;
                return skLine;

            }
            catch (SketchLineExtractorException e)
            {
                // The error is reported before the rethrow, so callers receive the same exception
                // after it has been logged.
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
