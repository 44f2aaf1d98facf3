/*
 * Contract for building appearance overrides data from an object and supplied appearances data.
 */
using Autodesk.Inventor.RFATranslator.Translate.Component;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Extractors
{
    internal interface IAppearanceOverridesDataExtractor
    {
        AppearanceOverridesData Extract(object invObject, AppearancesData appearancesData);
    }
}
