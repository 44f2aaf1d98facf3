namespace Autodesk.Inventor.RFATranslator.Translate.Component
{
    using System;

    /// <summary>
    /// A sketch entity whose Geometry is a Arc.
    /// </summary>
    [Serializable]
    public class SketchArc : SketchEntity
    {
    }
}
