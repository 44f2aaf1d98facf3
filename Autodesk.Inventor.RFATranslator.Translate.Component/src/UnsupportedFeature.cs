namespace Autodesk.Inventor.RFATranslator.Translate.Component
{
    using System;

    /// <summary>
    /// Stands in for a feature that no extractor handles.
    /// </summary>
    [Serializable]
    public class UnsupportedFeature : Feature
    {
        public UnsupportedFeature(ElementManager elementManager) : base(elementManager)
        {
        }

        public override Feature.FeatureType Type =>
            Feature.FeatureType.Unknown;
    }
}
