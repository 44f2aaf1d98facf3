/*
 * Chooses a 3D sketch entity extractor by Inventor object type.
 */
using Inventor;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Extractors
{
    internal interface ISketchEntity3DExtractorFactory
    {
        ISketchEntity3DExtractor GetSketchEntity3DExtractor(ObjectTypeEnum sketchEntityType);
    }
}
