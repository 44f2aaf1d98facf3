/*
 * Face extractor contract that turns an Inventor Face into a PlanarFace.
 */
using Autodesk.Inventor.RFATranslator.Translate.Component;
using Inventor;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Extractors
{
    internal interface IPlanarFaceExtractor : IFaceExtractor
    {
        PlanarFace Extract(Face invFace);
    }
}
