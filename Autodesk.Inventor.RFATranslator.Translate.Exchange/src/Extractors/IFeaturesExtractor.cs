/*
 * Works on a part's whole feature collection: Extract returns the converted features, while Check
 * takes the same inputs and returns nothing.
 */
using Autodesk.Inventor.RFATranslator.Translate.Component;
using Inventor;
using System.Collections.Generic;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Extractors
{
    internal interface IFeaturesExtractor
    {
        IEnumerable<Feature> Extract(PartFeatures invPartFeatures,PartDocument invPartDoc);

        void Check(PartFeatures invPartFeatures, PartDocument invPartDoc);
    }
}
