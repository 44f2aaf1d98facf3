namespace Autodesk.Inventor.RFATranslator.Translate.Component
{
    using System;

    /// <summary>
    /// Base of the sketch dimensions.
    /// </summary>
    [Serializable]
    public abstract class Dimension : Element
    {
    }
}
