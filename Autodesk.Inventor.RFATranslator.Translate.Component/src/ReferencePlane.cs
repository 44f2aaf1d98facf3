namespace Autodesk.Inventor.RFATranslator.Translate.Component
{
    using System;

    [Serializable]
    public class ReferencePlane : PlanarEntity
    {
        public ReferencePlane.ReferencePlaneDefinition Definition { get; set; }

        /// <summary>
        /// A reference plane is aligned with itself, so this is its own Id and cannot be set.
        /// </summary>
        public override uint AlignedRefPlaneId
        {
            get => 
                base.Id;
            set => 
                throw new NotSupportedException("Not supported property: ReferencePlane.AlignedRefPlaneId");
        }

        /// <summary>
        /// How the plane is defined.
        /// </summary>
        [Serializable]
        public abstract class ReferencePlaneDefinition
        {
        }

        /// <summary>
        /// A plane that depends on nothing.
        /// </summary>
        [Serializable]
        public class OrphanDefinition : ReferencePlane.ReferencePlaneDefinition
        {
        }

        /// <summary>
        /// A plane aligned with a planar face, or placed by a point and a normal.
        /// </summary>
        [Serializable]
        public class AlignToFaceDefinition : ReferencePlane.ReferencePlaneDefinition
        {
        }

        /// <summary>
        /// A plane offset from DrivenByRefPlaneId by the parameter DrivenParameterId.
        /// </summary>
        [Serializable]
        public class DrivenByDefinition : ReferencePlane.ReferencePlaneDefinition
        {
            public uint DrivenByRefPlaneId { get; set; }

            public uint DrivenParameterId { get; set; }
        }
    }
}
