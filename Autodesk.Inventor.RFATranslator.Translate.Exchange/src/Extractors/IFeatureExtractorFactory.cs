/*
 * Chooses a feature extractor from both the Inventor feature type and the target Revit family
 * template type, so the choice may differ per template.
 */
using Autodesk.Inventor.RFATranslator.Translate.Component;
using Autodesk.Inventor.RFATranslator.Translate.Exchange.Utils;
using Inventor;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Extractors
{
    internal interface IFeatureExtractorFactory
    {
        IFeatureExtractor GetFeatureExtractor(ObjectTypeEnum featureType, RFAExportSettings.RevitFamilyTemplateType revitFamilyTemplateType);
    }
}
