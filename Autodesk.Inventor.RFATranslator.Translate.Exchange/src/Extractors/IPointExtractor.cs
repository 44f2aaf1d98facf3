/*
 * Builds a component Point either from an Inventor Point or from a raw coordinate array.
 */
using Autodesk.Inventor.RFATranslator.Translate.Component;

using Inventor;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Extractors
{
    internal interface IPointExtractor
    {
        Component.Point Extract(global::Inventor.Point point);

        Component.Point Extract(double[] pointData);
    }
}
