/*
 * Runs the checks common to every supported feature. It reports a feature whose health is not up
 * to date, and only for a healthy feature checks whether any of its surface bodies is not solid. A
 * null feature throws GeneralCheckerException, and COM failures are rethrown as the same exception
 * type.
 */
using System.Collections.Generic;
using static Autodesk.Inventor.RFATranslator.Translate.Component.ErrorDefinitions;
using Inventor;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Checkers
{
    internal class GeneralFeatureChecker : IFeatureChecker
    {
        public virtual IEnumerable<ErrorCode> Check(PartFeature invPartFeature)
        {
            if (invPartFeature == null)
            {
                throw new GeneralCheckerException("Invalid argument: invPartFeature.", null);
            }

            var errorCodeCollection = new List<ErrorCode>();
            try
            {
                bool isAccepted = (HealthStatusEnum.kUpToDateHealth == invPartFeature.HealthStatus);
                if (!isAccepted)
                {
                    errorCodeCollection.Add(ErrorCode.InvFeatureHealthStatusFailureError);
                }
                else
                {
                    // Stops at the first non-solid body, so the non-solid code appears at most
                    // once; a feature with no bodies adds nothing.
                    foreach (SurfaceBody invSurfaceBody in invPartFeature.SurfaceBodies)
                    {
                        if (!invSurfaceBody.IsSolid)
                        {
                            errorCodeCollection.Add(ErrorCode.InvNonSolidError);
                            break;
                        }
                    }
                }
            }
            catch (System.Runtime.InteropServices.COMException e)
            {
                throw new GeneralCheckerException("Inventor API failed when check feature.", e);
            }
            return errorCodeCollection;
        }
    }
}
