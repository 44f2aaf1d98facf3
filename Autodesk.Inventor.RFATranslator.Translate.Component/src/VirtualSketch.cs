namespace Autodesk.Inventor.RFATranslator.Translate.Component
{
    using System;

    /// <summary>
    /// Stands in as the parent sketch of a single 3D sketch entity.
    /// </summary>
    [Serializable]
    public class VirtualSketch : Element
    {
        public SketchEntity SketchEntity3D { get; set; }
    }
}
