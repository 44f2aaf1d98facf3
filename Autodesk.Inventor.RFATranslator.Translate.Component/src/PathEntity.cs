namespace Autodesk.Inventor.RFATranslator.Translate.Component
{
    using System;

    /// <summary>
    /// A sweep path curve, taken from the sketch entity ReferencedSketchEntityId.
    /// </summary>
    [Serializable]
    public class PathEntity
    {
        public Geometry Geometry { get; set; }

        public uint ReferencedSketchEntityId { get; set; }
    }
}
