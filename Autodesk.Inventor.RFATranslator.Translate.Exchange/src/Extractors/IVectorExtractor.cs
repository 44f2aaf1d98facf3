/*
 * Builds a component Vector from an Inventor UnitVector, from an Inventor Vector, or from a raw
 * array of components.
 */
using Autodesk.Inventor.RFATranslator.Translate.Component;

using Inventor;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Extractors
{
    internal interface IVectorExtractor
    {
        Component.Vector Extract(global::Inventor.UnitVector invUnitVector);

        Component.Vector Extract(global::Inventor.Vector invVector);

        Component.Vector Extract(double[] vectorData);
    }
}
