/*
 * Appearance override data that applies to the single face given by FaceId.
 */
namespace Autodesk.Inventor.RFATranslator.Translate.Component
{
    using System;

    [Serializable]
    public class FaceAppearanceData : AppearanceOverridesData
    {
        public uint FaceId { get; set; }
    }
}
