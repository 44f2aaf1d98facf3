/*
 * Abstract base for geometric values that can be cloned, tested for intersection and visited; each
 * subclass reports its kind through Type.
 */
namespace Autodesk.Inventor.RFATranslator.Translate.Component
{
    using System;

    [Serializable]
    public abstract class Geometry : ICloneable
    {
        protected Geometry()
        {
        }

        public abstract object Clone();
        public abstract Geometry.IntersectType Intersect(Geometry rightGeometry);
        /// <summary>
        /// The default visit passes this object itself to the visitor; subclasses can override it
        /// to visit their parts as well.
        /// </summary>
        public virtual void Accept(IVisitor visitor)
        {
            visitor.Visit(this);
        }

        public abstract Geometry.GeometryType Type { get; }

        public enum GeometryType
        {
            Unknown,
            Point,
            Line,
            Arc,
            Circle,
            Ellipse,
            Plane,
            Cylinder,
            Cone
        }

        public enum IntersectType
        {
            Unknown,
            Equal
        }
    }
}
