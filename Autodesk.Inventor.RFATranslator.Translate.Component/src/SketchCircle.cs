namespace Autodesk.Inventor.RFATranslator.Translate.Component
{
    using System;

    /// <summary>
    /// A sketch entity whose Geometry is a Circle.
    /// </summary>
    [Serializable]
    public class SketchCircle : SketchEntity
    {
    }
}
