/*
 * A face with no describable geometry: it records a history of outer edge loops plus its creating
 * feature and surface body ids, and visits each loop before the inherited visit.
 */
namespace Autodesk.Inventor.RFATranslator.Translate.Component
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    [Serializable]
    public class GenericFace : Element, IFace
    {
        private List<EdgeLoop> _outerLoopGenerations = new List<EdgeLoop>();

        /// <summary>
        /// Appends only when the loop differs from the latest entry. Consecutive repeats are
        /// dropped, but a loop equal to an older entry is still kept. On the first call the
        /// comparison is against null from LastOrDefault.
        /// </summary>
        public void AddOuterLoopGeneration(EdgeLoop outerLoop)
        {
            if (!outerLoop.IsEqualTo(this._outerLoopGenerations.LastOrDefault<EdgeLoop>()))
            {
                this._outerLoopGenerations.Add(outerLoop);
            }
        }

        public override void Accept(IVisitor visitor)
        {
            foreach (EdgeLoop loop in this.OuterLoopGenerations)
            {
                loop.Accept(visitor);
            }
            base.Accept(visitor);
        }

        public System.Collections.Generic.IEnumerable<EdgeLoop> OuterLoopGenerations =>
            this._outerLoopGenerations;

        public uint CreatedByFeatureId { get; set; }

        public uint SurfaceBodyId { get; set; }

        /// <summary>
        /// Both accessors throw NotSupportedException, so code working through IFace cannot read or
        /// set Geometry on a GenericFace.
        /// </summary>
        public Geometry Geometry
        {
            get => 
                throw new NotSupportedException("Not supported property: GenericFace.Geometry");
            set => 
                throw new NotSupportedException("Not supported property: GenericFace.Geometry");
        }
    }
}
