namespace Autodesk.Inventor.RFATranslator.Translate.Component
{
    using System;

    /// <summary>
    /// A sketch entity whose Geometry is a Line.
    /// </summary>
    [Serializable]
    public class SketchLine : SketchEntity
    {
    }
}
