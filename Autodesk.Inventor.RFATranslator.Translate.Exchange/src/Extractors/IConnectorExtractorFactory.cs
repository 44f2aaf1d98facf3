/*
 * Factory that picks a connector extractor for each Inventor connector and reports whether
 * connector geometry should be parsed.
 */
using Autodesk.Inventor.RFATranslator.Translate.Exchange.Utils;
using Inventor;
using BIMConnector = Inventor.BIMConnector;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Extractors
{
    internal interface IConnectorExtractorFactory
    {
        IConnectorExtractor GetConnectorExtractor(BIMConnector invBIMConnector);
        bool NeedParseGeometry();
    }
}
