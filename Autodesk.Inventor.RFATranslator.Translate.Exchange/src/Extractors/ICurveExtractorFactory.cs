/*
 * Selects a curve extractor by Inventor curve type.
 */
using Inventor;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Extractors
{
    internal interface ICurveExtractorFactory
    {
        ICurveExtractor GetCurveExtractor(CurveTypeEnum curveType);
    }
}
