/*
 * Extract takes an Inventor geometric constraint and throws NotImplementedException instead of
 * returning a component constraint.
 */
using System;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Extractors
{
    class ConstraintExtractor : IConstraintExtractor
    {
        public Component.Constraint Extract(global::Inventor.GeometricConstraint geoConstraint)
        {
            throw new NotImplementedException("ConstraintExtractor.Extract");
        }
    }
}
