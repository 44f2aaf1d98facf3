namespace Autodesk.Inventor.RFATranslator.Translate.Component
{
    using System;

    /// <summary>
    /// An appearance that overrides the part's one; AssetId is its Asset.
    /// </summary>
    [Serializable]
    public abstract class AppearanceOverridesData
    {
        public uint AssetId { get; set; }
    }
}
