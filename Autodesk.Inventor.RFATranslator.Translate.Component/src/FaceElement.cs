namespace Autodesk.Inventor.RFATranslator.Translate.Component
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Base of the faces that carry their own surface Geometry (cylindrical, conical, revolved).
    /// </summary>
    [Serializable]
    public abstract class FaceElement : Element, IFace
    {
        private List<EdgeLoop> _outerLoopGenerations = new List<EdgeLoop>();

        /// <summary>
        /// Skips a loop equal to the last one recorded.
        /// </summary>
        public void AddOuterLoopGeneration(EdgeLoop outerLoop)
        {
            if (!outerLoop.IsEqualTo(this._outerLoopGenerations.LastOrDefault<EdgeLoop>()))
            {
                this._outerLoopGenerations.Add(outerLoop);
            }
        }

        /// <summary>
        /// Visits the surface (when set) and the loops, then the element.
        /// </summary>
        public override void Accept(IVisitor visitor)
        {
            this.Geometry?.Accept(visitor);
            foreach (EdgeLoop loop in this._outerLoopGenerations)
            {
                loop.Accept(visitor);
            }
            base.Accept(visitor);
        }

        public System.Collections.Generic.IEnumerable<EdgeLoop> OuterLoopGenerations =>
            this._outerLoopGenerations;

        public uint CreatedByFeatureId { get; set; }

        public uint SurfaceBodyId { get; set; }

        public Geometry Geometry { get; set; }
    }
}
