/*
 * Keeps the history of a planar face's outer edge loops and serves its inherited Plane as its
 * Geometry. Visiting goes through every recorded loop in order, then the base, which visits the
 * plane before the element.
 */
namespace Autodesk.Inventor.RFATranslator.Translate.Component
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// A face on a plane; its Geometry is its Plane.
    /// </summary>
    [Serializable]
    public class PlanarFace : PlanarEntity, IFace
    {
        private List<EdgeLoop> _outerLoopGenerations = new List<EdgeLoop>();

        /// <summary>
        /// Skips a loop equal to the last one recorded.
        /// </summary>
        public void AddOuterLoopGeneration(EdgeLoop outerLoop)
        {
            // Only the most recent loop is compared, so a loop equal to an older, non-last
            // generation is still appended.
            if (!outerLoop.IsEqualTo(this._outerLoopGenerations.LastOrDefault<EdgeLoop>()))
            {
                this._outerLoopGenerations.Add(outerLoop);
            }
        }

        public override void Accept(IVisitor visitor)
        {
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

        public Geometry Geometry
        {
            get => 
                base.Plane;
            // Any non-null value that is not a Plane makes the cast throw InvalidCastException.
            set => 
                base.Plane = (Plane) value;
        }
    }
}
