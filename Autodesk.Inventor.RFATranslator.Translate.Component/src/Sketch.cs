namespace Autodesk.Inventor.RFATranslator.Translate.Component
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// A planar sketch. Its entities are elements of their own, visited on their own.
    /// </summary>
    [Serializable]
    public class Sketch : Element
    {
        private System.Collections.Generic.ICollection<SketchEntity> _referenceEntities = new List<SketchEntity>();

        /// <summary>
        /// The PlanarEntity the sketch lies on, or InvalidId when it could not be extracted.
        /// </summary>
        public uint SketchPlaneId { get; set; }

        public Plane Plane { get; set; }

        public System.Collections.Generic.ICollection<SketchEntity> ReferenceEntities =>
            this._referenceEntities;

        public override void Accept(IVisitor visitor)
        {
            this.Plane.Accept(visitor);
            base.Accept(visitor);
        }
    }
}
