/*
 * Contract for feature checkers: Check returns the error codes found for one feature.
 */
using System.Collections.Generic;
using static Autodesk.Inventor.RFATranslator.Translate.Component.ErrorDefinitions;
using Inventor;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Checkers
{
    internal interface IFeatureChecker
    {
        IEnumerable<ErrorCode> Check(PartFeature feature);
    }
}
