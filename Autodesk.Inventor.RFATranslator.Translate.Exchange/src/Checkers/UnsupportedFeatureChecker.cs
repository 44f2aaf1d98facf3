/*
 * Reports a verdict fixed at construction. Check ignores the feature, even a null one, and returns
 * the unsupported-type error when the flag is false, or an empty list otherwise. The factory
 * passes true for every type it goes on to check in detail.
 */
using Autodesk.Inventor.RFATranslator.Translate.Component;
using System.Collections.Generic;
using static Autodesk.Inventor.RFATranslator.Translate.Component.ErrorDefinitions;
using Inventor;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Checkers
{
    class UnsupportedFeatureChecker : IFeatureChecker
    {
        private bool _IsFeatureSupported;

        public UnsupportedFeatureChecker(bool isFeatureSupported)
        {
            _IsFeatureSupported = isFeatureSupported;
        }

        public virtual IEnumerable<ErrorCode> Check(PartFeature invPartFeature)
        {
            var errorCodeCollection = new List<ErrorCode>();
            if (!_IsFeatureSupported)
            {
                errorCodeCollection.Add(ErrorCode.UnsupportedFeatureTypeError);
            }

            return errorCodeCollection;
        }
    }
}
