/*
 * Chooses a 2D sketch entity extractor by Inventor object type.
 */
using Inventor;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Extractors
{
    internal interface ISketchEntityExtractorFactory
    {
        ISketchEntityExtractor GetSketchEntityExtractor(ObjectTypeEnum sketchEntityType);
    }
}
