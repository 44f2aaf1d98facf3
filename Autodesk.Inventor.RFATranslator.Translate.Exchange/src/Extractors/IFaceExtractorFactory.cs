/*
 * Chooses a face extractor based on the Inventor Face itself.
 */
using Inventor;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Extractors
{
    internal interface IFaceExtractorFactory
    {
        IFaceExtractor GetFaceExtractor(Face invFace);
    }
}
