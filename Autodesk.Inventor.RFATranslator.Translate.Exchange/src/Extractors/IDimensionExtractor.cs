/*
 * Converts an Inventor dimension constraint into a component Dimension.
 */
using Autodesk.Inventor.RFATranslator.Translate.Component;
using Inventor;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Extractors
{
    internal interface IDimensionExtractor
    {
        Dimension Extract(global::Inventor.DimensionConstraint invDimensionConstraint);
    }
}
