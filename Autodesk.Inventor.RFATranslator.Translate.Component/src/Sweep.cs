namespace Autodesk.Inventor.RFATranslator.Translate.Component
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Sweeps the profiles of the sketch SketchId along the path entities.
    /// </summary>
    [Serializable]
    public class Sweep : Feature
    {
        public Sweep(ElementManager elementManager) : base(elementManager)
        {
        }

        /// <summary>
        /// Profiles and PathEntities must be set; their geometry is visited before the base
        /// element.
        /// </summary>
        public override void Accept(IVisitor visitor)
        {
            foreach (Profile profile in this.Profiles)
            {
                profile.Accept(visitor);
            }
            foreach (PathEntity pathEntity in this.PathEntities)
            {
                pathEntity.Geometry.Accept(visitor);
            }
            base.Accept(visitor);
        }

        public uint SketchId { get; set; }

        public IEnumerable<Profile> Profiles { get; set; }

        public IEnumerable<PathEntity> PathEntities { get; set; }

        public override Feature.FeatureType Type =>
            Feature.FeatureType.Sweep;
    }
}
