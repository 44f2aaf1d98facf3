/*
 * Builds a component connector link from an Inventor connector link by looking up the component
 * connectors already extracted for its two ends, storing their ids on a new link from the factory
 * and registering it. Both connectors must have been extracted and recorded with the object
 * manager beforehand, or extraction fails. Every attempt is bracketed by StartLog and EndLog, and
 * failures are reported to the log writer before being rethrown.
 */
using Inventor;
using Autodesk.Inventor.RFATranslator.Translate.Component;
using static Autodesk.Inventor.RFATranslator.Translate.Component.ErrorDefinitions;
using Autodesk.Inventor.RFATranslator.Translate.Exchange.Utils;
using System.Runtime.InteropServices;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Extractors
{
    class ConnectorLinkExtractor : IConnectorLinkExtractor
    {
        public ConnectorLinkExtractor(IElementRegister elementRegister, IBIMConnectorLinkFactory connectorLinkFactory, 
            IInventorObjectManager inventorObjectManager, IExtractorLogWriter logWriter)
        {
            _inventorObjectManager = inventorObjectManager;
            _elementRegister = elementRegister;
            _connectorLinkFactory = connectorLinkFactory;
            _logWriter = logWriter;
        }

        public Component.BIMConnectorLink Extract(global::Inventor.BIMConnectorLink invConnectorLink)
        {
            // Stays InvalidId unless the link is registered, so the finally block logs InvalidId
            // for any failed attempt.
            uint connectorLinkId = Component.Element.InvalidId;
            _logWriter.StartLog("ConnectorLink", invConnectorLink);
            try
            {
                try
                {
                    global::Inventor.BIMConnector invBIMConnector1 = invConnectorLink.ConnectorOne;
                    Component.Element connector1 = _inventorObjectManager.FindElementByInventorObject<Component.BIMConnector>(invBIMConnector1);
                    // A null lookup means no component connector was recorded for this end, so no
                    // half-linked element is ever created or registered.
                    if (null == connector1)
                        throw new ConnectorLinkExtractorException("connector is suppressed or failed to extract.", ErrorCode.ConnectorLinkExtractor_DefaultErrorCode);

                    global::Inventor.BIMConnector invBIMConnector2 = invConnectorLink.ConnectorTwo;
                    Component.Element connector2 = _inventorObjectManager.FindElementByInventorObject<Component.BIMConnector>(invBIMConnector2);
                    if (null == connector2)
                        throw new ConnectorLinkExtractorException("connector is suppressed or failed to extract.", ErrorCode.ConnectorLinkExtractor_DefaultErrorCode);

                    Component.BIMConnectorLink connectorLink = _connectorLinkFactory.CreateBIMConnectorLink();
                    connectorLink.connectorId1 = connector1.Id;
                    connectorLink.connectorId2 = connector2.Id;
                    _elementRegister.RegisterElement(connectorLink);

                    // Set only after registration succeeds, just before returning.
                    connectorLinkId = connectorLink.Id;
                    return connectorLink;
                }
                catch (COMException ex)
                {
                    // Inventor COM failures are wrapped in the extractor's own exception type so
                    // the outer handler reports them the same way as the lookup failures.
                    throw new ConnectorLinkExtractorException("Inventor API failed when reading connector link data.", 
                        ex, ErrorCode.ConnectorLinkExtractor_DefaultErrorCode);
                }
            }
            catch (ConnectorLinkExtractorException extractorException)
            {
                _logWriter.ReportError(extractorException.ErrorCode, extractorException.Message);
                // Rethrows the original exception after reporting, so callers still see the
                // failure and its stack.
                throw;
            }
            finally
            {
                _logWriter.EndLog(connectorLinkId);
            }
        }

        private IElementRegister _elementRegister;
        private IBIMConnectorLinkFactory _connectorLinkFactory;
        private IInventorObjectManager _inventorObjectManager;
        private IExtractorLogWriter _logWriter;
    }
}
