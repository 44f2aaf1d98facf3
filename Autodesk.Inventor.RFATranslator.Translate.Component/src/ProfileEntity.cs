namespace Autodesk.Inventor.RFATranslator.Translate.Component
{
    using System;

    /// <summary>
    /// A profile curve in model coordinates, taken from the sketch entity ReferencedSketchEntityId.
    /// </summary>
    [Serializable]
    public class ProfileEntity
    {
        public Geometry Geometry { get; set; }

        public uint ReferencedSketchEntityId { get; set; }
    }
}
