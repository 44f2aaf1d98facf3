/*
 * Detailed checker used for loft features. Check returns a new empty list for any feature,
 * including null, and the constructor keeps neither argument, so a loft gets no errors at this
 * stage.
 */
using System.Collections.Generic;
using Autodesk.Inventor.RFATranslator.Translate.Component;
using static Autodesk.Inventor.RFATranslator.Translate.Component.ErrorDefinitions;
using Autodesk.Inventor.RFATranslator.Translate.Exchange.Utils;
using Inventor;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Checkers
{
    internal class LoftChecker : IFeatureChecker
    {
        public LoftChecker(ICheckerUtil checkerUtil, IInventorGeometryUtil inventorGeometryUtil)
        {
        }

        public IEnumerable<ErrorCode> Check(PartFeature invPartFeature)
        {
            return new List<ErrorCode>();
        }
    }
}
