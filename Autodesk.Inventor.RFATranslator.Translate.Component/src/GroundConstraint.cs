/*
 * Constraint that records the id of one sketch entity.
 */
namespace Autodesk.Inventor.RFATranslator.Translate.Component
{
    using System;

    [Serializable]
    public class GroundConstraint : Constraint
    {
        public uint SketchEntityId { get; set; }
    }
}
