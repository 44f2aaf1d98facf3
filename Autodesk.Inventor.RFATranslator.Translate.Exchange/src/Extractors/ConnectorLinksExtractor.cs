/*
 * Converts each Inventor connector link through the link extractor into a list, inside one log
 * node that the finally block closes. Link failures are caught per link, so one bad link shortens
 * the list instead of stopping the rest; any other exception type ends the whole call.
 */
using System.Collections.Generic;
using Autodesk.Inventor.RFATranslator.Translate.Exchange.Utils;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Extractors
{
    /// <summary>
    /// Extracts every connector link; a link that fails is reported by the link extractor and
    /// skipped.
    /// </summary>
    internal class ConnectorLinksExtractor : IConnectorLinksExtractor
    {
        private IConnectorLinkExtractor _connectorLinkExtractor;
        private IExtractorLogWriter _logWriter;

        public ConnectorLinksExtractor(IConnectorLinkExtractor connectorLinkExtractor,
                                       IExtractorLogWriter logWriter)
        {
            _connectorLinkExtractor = connectorLinkExtractor;
            _logWriter = logWriter;
        }

        public List<Component.BIMConnectorLink> Extract(global::Inventor.BIMConnectorLinks invConnectorLinks)
        {
            _logWriter.StartLog("ConnectorLinks", invConnectorLinks);
            try
            {
                // Links keep the collection's enumeration order, and a failed link leaves no
                // entry: with three links where the second fails, the list holds the first and
                // third.
                var connectorLinks = new List<Component.BIMConnectorLink>();
                foreach (global::Inventor.BIMConnectorLink invConnectorLink in invConnectorLinks)
                {
                    try
                    {
                        connectorLinks.Add(_connectorLinkExtractor.Extract(invConnectorLink));
                    }
                    catch (ConnectorLinkExtractorException)
                    {
                        // Already reported under the link's own log node.
                    }
                }

                return connectorLinks;
            }
            finally
            {
                _logWriter.EndLog();
            }
        }
    }
}
