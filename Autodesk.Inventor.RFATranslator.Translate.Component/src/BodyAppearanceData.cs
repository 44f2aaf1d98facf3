namespace Autodesk.Inventor.RFATranslator.Translate.Component
{
    using System;

    /// <summary>
    /// Holds an appearance override for the solid body BodyId.
    /// </summary>
    [Serializable]
    public class BodyAppearanceData : AppearanceOverridesData
    {
        public uint BodyId { get; set; }
    }
}
