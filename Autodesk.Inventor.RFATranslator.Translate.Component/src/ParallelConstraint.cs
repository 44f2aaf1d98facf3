namespace Autodesk.Inventor.RFATranslator.Translate.Component
{
    using System;

    /// <summary>
    /// Keeps two sketch entities parallel.
    /// </summary>
    [Serializable]
    public class ParallelConstraint : Constraint
    {
    }
}
