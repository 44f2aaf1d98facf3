/*
 * Dimension that refers to two entity ids and carries a Line.
 */
namespace Autodesk.Inventor.RFATranslator.Translate.Component
{
    using System;

    [Serializable]
    public class LinearDimension : Dimension
    {
        public uint EntityOneId { get; set; }

        public uint EntityTwoId { get; set; }

        public Line Line { get; set; }
    }
}
