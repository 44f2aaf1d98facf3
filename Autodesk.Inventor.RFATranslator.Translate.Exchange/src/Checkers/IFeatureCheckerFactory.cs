/*
 * Contract for choosing the checkers that apply to a feature type under a given template type.
 */
using Autodesk.Inventor.RFATranslator.Translate.Component;
using Inventor;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Checkers
{
    internal interface IFeatureCheckerFactory
    {
        FeatureChecker GetFeatureChecker(ObjectTypeEnum invFeatureType, RFAExportSettings.RevitFamilyTemplateType revitFamilyTemplateType);
    }
}
