namespace Autodesk.Inventor.RFATranslator.Translate.Component
{
    using System;

    /// <summary>
    /// A sketch curve or point; Geometry is in model coordinates.
    /// </summary>
    [Serializable]
    public abstract class SketchEntity : Element
    {
        public Geometry Geometry { get; set; }

        /// <summary>
        /// The owning Sketch or VirtualSketch.
        /// </summary>
        public uint ParentSketchId { get; set; }

        public override void Accept(IVisitor visitor)
        {
            this.Geometry.Accept(visitor);
            base.Accept(visitor);
        }
    }
}
