/*
 * Reads appearance data for one Inventor face and extends the appearance-overrides extractor
 * contract.
 */
using Autodesk.Inventor.RFATranslator.Translate.Component;
using Inventor;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Extractors
{
    internal interface IFaceAppearanceExtractor : IAppearanceOverridesDataExtractor
    {
        FaceAppearanceData Extract(Face invFace);
    }
}
