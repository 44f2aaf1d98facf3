/*
 * Picks a revolution definition extractor for a given Inventor revolve feature.
 */
using Inventor;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Extractors
{
    internal interface IRevolutionDefExtractorFactory
    {
        IRevolutionDefExtractor GetRevolutionDefExtractor(RevolveFeature invRevolution);
    }
}
