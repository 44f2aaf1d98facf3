namespace Autodesk.Inventor.RFATranslator.Translate.Component
{
    using System;

    /// <summary>
    /// A face swept by revolving Curve, a copy of the profile's sketch curve.
    /// </summary>
    [Serializable]
    public class RevolvedFace : FaceElement
    {
        public Geometry Curve { get; set; }

        public override void Accept(IVisitor visitor)
        {
            this.Curve.Accept(visitor);
            base.Accept(visitor);
        }
    }
}
