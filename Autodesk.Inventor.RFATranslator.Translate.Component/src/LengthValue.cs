/*
 * Mutable holder for a length, so several owners can share one value by reference.
 */
namespace Autodesk.Inventor.RFATranslator.Translate.Component
{
    using System;

    [Serializable]
    public class LengthValue
    {
        public double Value { get; set; }
    }
}
