/*
 * Holds the part's appearance id and three lists of overrides, one each for bodies, features and
 * faces. Each list is created with the object and only exposed through a getter, so callers fill
 * it by adding to the returned collection.
 */
namespace Autodesk.Inventor.RFATranslator.Translate.Component
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// The part's appearance (the Asset AppearanceId) and its overrides by body, feature and face.
    /// </summary>
    [Serializable]
    public class AppearancesData
    {
        /// <summary>
        /// The lists are never replaced, so a reference taken from a property stays valid for the
        /// object's lifetime.
        /// </summary>
        private System.Collections.Generic.ICollection<BodyAppearanceData> _bodyAppearanceOverridesData = new List<BodyAppearanceData>();
        private System.Collections.Generic.ICollection<FeatureAppearanceData> _featureAppearanceOverridesData = new List<FeatureAppearanceData>();
        private System.Collections.Generic.ICollection<FaceAppearanceData> _faceAppearanceOverridesData = new List<FaceAppearanceData>();

        public uint AppearanceId { get; set; }

        public System.Collections.Generic.ICollection<BodyAppearanceData> BodyAppearanceOverridesData =>
            this._bodyAppearanceOverridesData;

        public System.Collections.Generic.ICollection<FeatureAppearanceData> FeatureAppearanceOverridesData =>
            this._featureAppearanceOverridesData;

        public System.Collections.Generic.ICollection<FaceAppearanceData> FaceAppearanceOverridesData =>
            this._faceAppearanceOverridesData;
    }
}
