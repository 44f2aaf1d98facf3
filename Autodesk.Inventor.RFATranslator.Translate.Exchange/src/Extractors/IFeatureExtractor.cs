/*
 * Feature extraction with an optional second pass: NeedPostExtract tells the caller whether to
 * call PostExtract with the feature that Extract returned.
 */
using Autodesk.Inventor.RFATranslator.Translate.Component;
using Inventor;


namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Extractors
{
    internal interface IFeatureExtractor
    {
        Feature Extract(PartFeature invPartFeature);

        bool NeedPostExtract();

        void PostExtract(PartFeature invPartFeature,Feature feature);
    }
}
