namespace Autodesk.Inventor.RFATranslator.Translate.Component
{
    using System;

    /// <summary>
    /// An element lying on a plane that a sketch or an extent can use: a PlanarFace or a ReferencePlane.
    /// </summary>
    [Serializable]
    public abstract class PlanarEntity : Element
    {
        public Plane Plane { get; set; }

        /// <summary>
        /// The ReferencePlane aligned with this entity, or InvalidId when there is none yet.
        /// </summary>
        public virtual uint AlignedRefPlaneId { get; set; }

        public override void Accept(IVisitor visitor)
        {
            this.Plane.Accept(visitor);
            base.Accept(visitor);
        }
    }
}
