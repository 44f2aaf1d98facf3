/*
 * Declares the ISketchEllipseExtractor implementation; its class body contains no fields or
 * methods.
 */
using Autodesk.Inventor.RFATranslator.Translate.Component;
using Autodesk.Inventor.RFATranslator.Translate.Exchange.Utils;
using Inventor;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Extractors
{
    internal class SketchEllipseExtractor : ISketchEllipseExtractor
    {
    }
}
