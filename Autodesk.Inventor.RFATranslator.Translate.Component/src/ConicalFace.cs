namespace Autodesk.Inventor.RFATranslator.Translate.Component
{
    using System;

    /// <summary>
    /// A face whose Geometry is a Cone.
    /// </summary>
    [Serializable]
    public class ConicalFace : FaceElement
    {
    }
}
