/*
 * Converts an Inventor Matrix into the component Matrix type.
 */
using Autodesk.Inventor.RFATranslator.Translate.Component;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Extractors
{
    internal interface IMatrixExtractor
    {
        Matrix Extract(global::Inventor.Matrix invMatrix);
    }
}
