/*
 * Face extractor contract that turns an Inventor Face into a CylindricalFace component.
 */
using Autodesk.Inventor.RFATranslator.Translate.Component;
using Inventor;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Extractors
{
    internal interface ICylindricalFaceExtractor : IFaceExtractor
    {
        CylindricalFace Extract(Face invFace);
    }
}
