/*
 * Factory that supplies the five extractors a derived substitute component uses: geometries,
 * parameters, connectors, connector links and the BIM component description.
 */
namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Extractors
{
    internal interface IDerivedSubstituteComponentExtractorFactory
    {
        IDerivedSubstituteGeometriesExtractor GetGeometriesExtractor();

        IParametersExtractor GetParametersExtractor();

        IConnectorsExtractor GetConnectorsExtractor();

        IConnectorLinksExtractor GetConnectorLinksExtractor();

        IBIMComponentDescriptionExtractor GetBIMComponentDescriptionExtractor();
    }
}
