/*
 * Appearance override data for one feature, given by FeatureId, together with the ids of the
 * feature faces it covers.
 */
namespace Autodesk.Inventor.RFATranslator.Translate.Component
{
    using System;
    using System.Collections.Generic;

    [Serializable]
    public class FeatureAppearanceData : AppearanceOverridesData
    {
        public uint FeatureId { get; set; }

        public System.Collections.Generic.IEnumerable<uint> FeatureFaceIds { get; set; }
    }
}
