/*
 * Chooses a path entity extractor by Inventor curve type.
 */
using Inventor;

using CurveTypeEnum = Inventor.CurveTypeEnum;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Extractors
{
    internal interface IPathEntityExtractorFactory
    {
        IPathEntityExtractor GetPathEntityExtractor(CurveTypeEnum curveType);
    }
}
