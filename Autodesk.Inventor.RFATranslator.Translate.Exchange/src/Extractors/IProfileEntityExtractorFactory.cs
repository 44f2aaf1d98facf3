/*
 * Chooses a profile entity extractor by Inventor 2D curve type.
 */
using Inventor;

using Curve2dTypeEnum = Inventor.Curve2dTypeEnum;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Extractors
{
    internal interface IProfileEntityExtractorFactory
    {
        IProfileEntityExtractor GetProfileEntityExtractor(Curve2dTypeEnum profileCurveType);
    }
}
