/*
 * Constraint that records one sketch entity id, stored here as a signed int.
 */
namespace Autodesk.Inventor.RFATranslator.Translate.Component
{
    using System;

    [Serializable]
    public class HorizontalConstraint : Constraint
    {
        public int SketchEntityId { get; set; }
    }
}
