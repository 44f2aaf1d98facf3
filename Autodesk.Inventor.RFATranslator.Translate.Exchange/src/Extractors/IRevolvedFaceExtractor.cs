/*
 * Face extractor contract that turns an Inventor Face into a RevolvedFace.
 */
using Autodesk.Inventor.RFATranslator.Translate.Component;
using Inventor;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Extractors
{
    internal interface IRevolvedFaceExtractor :IFaceExtractor
    {
        RevolvedFace Extract(Face invFace);
    }
}
