namespace Autodesk.Inventor.RFATranslator.Translate.Component
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// The edge curves of one face boundary, in loop order.
    /// </summary>
    [Serializable]
    public class EdgeLoop
    {
        private List<Geometry> _edges = new List<Geometry>();

        public List<Geometry> Edges =>
            this._edges;

        /// <summary>
        /// Equal when other has as many edges and each is Equal to the edge at the same place.
        /// False for null.
        /// </summary>
        public bool IsEqualTo(EdgeLoop other)
        {
            if ((other == null) || (other.Edges.Count != this._edges.Count))
            {
                return false;
            }
            return this._edges.Zip(other.Edges, (a, b) => a.Intersect(b)).All(i => i == Geometry.IntersectType.Equal);
        }

        public void Accept(IVisitor visitor)
        {
            foreach (Geometry edge in this._edges)
            {
                edge.Accept(visitor);
            }
        }
    }
}
