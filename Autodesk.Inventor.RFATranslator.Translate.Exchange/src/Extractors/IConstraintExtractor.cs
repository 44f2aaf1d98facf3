/*
 * Converts an Inventor geometric constraint into a component Constraint.
 */
using Autodesk.Inventor.RFATranslator.Translate.Component;

using Inventor;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Extractors
{
    internal interface IConstraintExtractor
    {
        Constraint Extract(global::Inventor.GeometricConstraint invGeometryConstraint);
    }
}
