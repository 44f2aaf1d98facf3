namespace Autodesk.Inventor.RFATranslator.Translate.Component
{
    using System;

    /// <summary>
    /// A face whose Geometry is a Cylinder.
    /// </summary>
    [Serializable]
    public class CylindricalFace : FaceElement
    {
    }
}
