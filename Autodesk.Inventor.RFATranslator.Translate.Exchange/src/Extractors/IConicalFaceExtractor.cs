/*
 * Contract for turning an Inventor Face into a component-side ConicalFace.
 */
using Autodesk.Inventor.RFATranslator.Translate.Component;
using Inventor;


namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Extractors
{
    internal interface IConicalFaceExtractor : IFaceExtractor
    {
        ConicalFace Extract(Face invFace);
    }
}
