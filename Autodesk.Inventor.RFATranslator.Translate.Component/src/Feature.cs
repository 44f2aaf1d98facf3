/*
 * Abstract base for features. It holds the ElementManager used to resolve ids, the ids of the
 * solid bodies tied to the feature, an operation kind and a visibility flag, and each subclass
 * must name its FeatureType.
 */
namespace Autodesk.Inventor.RFATranslator.Translate.Component
{
    using System;
    using System.Collections.Generic;

    [Serializable]
    public abstract class Feature : Element
    {
        /// <summary>
        /// Created once and exposed through SolidBodyIds without a setter, so callers add and
        /// remove ids on this same collection.
        /// </summary>
        private System.Collections.Generic.ICollection<uint> _solidBodyIds = new List<uint>();
        private ElementManager _elementManager;

        public Feature(ElementManager elementManager)
        {
            this._elementManager = elementManager;
        }

        public ElementManager ElementManager =>
            this._elementManager;

        public System.Collections.Generic.ICollection<uint> SolidBodyIds =>
            this._solidBodyIds;

        public Feature.OperationType Operation { get; set; }

        public bool Visible { get; set; }

        public abstract Feature.FeatureType Type { get; }

        /// <summary>
        /// Positive, Negative and Symmetric are aliases with the same values, so either name
        /// compares equal.
        /// </summary>
        public enum FeatureExtentDirection
        {
            PositiveExtentDirection,
            NegativeExtentDirection,
            SymmetricExtentDirection,
            Positive = PositiveExtentDirection,
            Negative = NegativeExtentDirection,
            Symmetric = SymmetricExtentDirection
        }

        public enum FeatureType
        {
            Unknown = 0,
            Extrusion = 1,
            Revolution = 2,
            Sweep = 3,
            Loft = 4,
            Pattern = 5
        }

        public enum OperationType
        {
            Unknown = 0,
            Join = 1,
            Cut = 2,
            NewBody = 3,
            Add = 4
        }
    }
}
