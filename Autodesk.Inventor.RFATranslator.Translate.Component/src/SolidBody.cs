namespace Autodesk.Inventor.RFATranslator.Translate.Component
{
    using System;

    /// <summary>
    /// A solid body of the part; Visible is copied from the host body.
    /// </summary>
    [Serializable]
    public class SolidBody : Element
    {
        public bool Visible { get; set; }
    }
}
