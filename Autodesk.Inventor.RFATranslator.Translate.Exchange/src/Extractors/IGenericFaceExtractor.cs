/*
 * Face extractor contract that produces a GenericFace from an Inventor Face.
 */
using Autodesk.Inventor.RFATranslator.Translate.Component;
using Inventor;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Extractors
{
    internal interface IGenericFaceExtractor : IFaceExtractor
    {
        GenericFace Extract(Face invFace);
    }
}
