using System.Collections.Generic;
using Autodesk.Inventor.RFATranslator.Translate.Exchange.Utils;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Extractors
{
    /// <summary>
    /// Extracts the connectors that are not suppressed, each with the extractor that fits its
    /// definition type; a connector that fails is reported by its extractor and skipped.
    /// </summary>
    internal class ConnectorsExtractor : IConnectorsExtractor
    {
        private IConnectorExtractorFactory _connectorExtractorFactory;
        private IExtractorLogWriter _logWriter;

        public ConnectorsExtractor(IConnectorExtractorFactory connectorExtractorFactory,
                                   IExtractorLogWriter logWriter)
        {
            _connectorExtractorFactory = connectorExtractorFactory;
            _logWriter = logWriter;
        }

        public List<Component.BIMConnector> Extract(global::Inventor.BIMConnectors invConnectors)
        {
            _logWriter.StartLog("Connectors", invConnectors);
            try
            {
                var connectors = new List<Component.BIMConnector>();
                foreach (global::Inventor.BIMConnector invConnector in invConnectors)
                {
                    // A suppressed connector is left out; links to it fail in ConnectorLinkExtractor.
                    if (invConnector.Suppressed)
                    {
                        continue;
                    }
                    try
                    {
                        connectors.Add(_connectorExtractorFactory.GetConnectorExtractor(invConnector).Extract(invConnector));
                    }
                    catch (ConnectorExtractorException)
                    {
                        // Already reported under the connector's own log node.
                    }
                }

                return connectors;
            }
            finally
            {
                _logWriter.EndLog();
            }
        }
    }
}
