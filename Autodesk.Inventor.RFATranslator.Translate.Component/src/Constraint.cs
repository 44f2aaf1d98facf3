namespace Autodesk.Inventor.RFATranslator.Translate.Component
{
    using System;

    /// <summary>
    /// Base of the sketch constraints.
    /// </summary>
    [Serializable]
    public abstract class Constraint : Element
    {
    }
}
