/*
 * Contract supplying seven extractors, one getter each: parameters, features, solid bodies,
 * connectors, connector links, BIM component description and appearances.
 */
using Autodesk.Inventor.RFATranslator.Translate.Component;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Extractors
{
    internal interface IComponentExtractorFactory
    {
        IParametersExtractor GetParametersExtractor();
        IFeaturesExtractor GetFeaturesExtractor();
        ISolidBodiesExtractor GetSolidBodiesExtractor();
        IConnectorsExtractor GetConnectorsExtractor();
        IConnectorLinksExtractor GetConnectorLinksExtractor();
        IBIMComponentDescriptionExtractor GetBIMComponentDescriptionExtractor();
        IAppearancesExtractor GetAppearancesExtractor();
    }
}
