/*
 * Shared face contract that maps an Inventor Face to a component IFace.
 */
using Autodesk.Inventor.RFATranslator.Translate.Component;
using Inventor;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Extractors
{
    internal interface IFaceExtractor
    {
        IFace ExtractFace(Face invFace);
    }
}
