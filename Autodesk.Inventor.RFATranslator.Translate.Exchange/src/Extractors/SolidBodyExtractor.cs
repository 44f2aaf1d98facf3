/*
 * Maps one Inventor SurfaceBody to a registered SolidBody element, copying only its Visible flag,
 * and returns the existing element when the body was already mapped. A COMException from the
 * Inventor API becomes SolidBodyExtractorException with ExtractSolidBodyFailed. This class does
 * not call ReportError; SolidBodiesExtractor reports that error itself and continues with the next
 * body.
 */
using System.Runtime.InteropServices;
using Autodesk.Inventor.RFATranslator.Translate.Component;
using static Autodesk.Inventor.RFATranslator.Translate.Component.ErrorDefinitions;
using Autodesk.Inventor.RFATranslator.Translate.Exchange.Utils;
using Inventor;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Extractors
{
    internal class SolidBodyExtractor : ISolidBodyExtractor
    {
        private IInventorObjectManager _inventorObjectManager;
        private IPartElementFactory _partElementFactory;
        private IExtractorLogWriter _logWriter;

        public SolidBodyExtractor(IInventorObjectManager inventorObjectManager,
                                  IPartElementFactory partElementFactory,
                                  IExtractorLogWriter logWriter)
        {
            _inventorObjectManager = inventorObjectManager;
            _partElementFactory = partElementFactory;
            _logWriter = logWriter;
        }

        public SolidBody Extract(global::Inventor.SurfaceBody invSolidBody)
        {
            // The lookup happens before StartLog, so a body that is already mapped returns without
            // a new log entry.
            var solidBody = _inventorObjectManager.FindElementByInventorObject<SolidBody>(invSolidBody);
            if (null != solidBody)
                return solidBody;

            _logWriter.StartLog("SolidBody", invSolidBody);
            var elementId = Element.InvalidId;
            try
            {
                solidBody = _partElementFactory.CreateSolidBody();

                // Reading Visible is a COM call. If it throws, the new element is never registered
                // or mapped.
                solidBody.Visible = invSolidBody.Visible;
                _partElementFactory.RegisterElement(solidBody);
                _inventorObjectManager.RegisterInventorObjectId(invSolidBody, solidBody.Id);
                // elementId is set only after registration, so a COM failure ends the log with
                // InvalidId.
                elementId = solidBody.Id;

                return solidBody;
            }
            catch (COMException e)
            {
                // The COM exception is only wrapped here, because the caller is the one that
                // reports it.
                throw new SolidBodyExtractorException("Failed to extract solid body.",
                                                      e,
                                                      ErrorCode.ExtractSolidBodyFailed);
            }
            finally
            {
                _logWriter.EndLog(elementId);
            }
        }
    }
}
