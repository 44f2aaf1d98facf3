/*
 * Contract for choosing the appearance overrides extractor that fits a given object.
 */
using Inventor;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Extractors
{
    internal interface IAppearanceOverridesDataExtractorFactory
    {
        IAppearanceOverridesDataExtractor GetAppearanceOverridesDataExtractor(object invObject);
    }
}
