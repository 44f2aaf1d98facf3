namespace Autodesk.Inventor.RFATranslator.Translate.Component
{
    using System;

    /// <summary>
    /// A sketch entity whose Geometry is a Point.
    /// </summary>
    [Serializable]
    public class SketchPoint : SketchEntity
    {
    }
}
