namespace Autodesk.Inventor.RFATranslator.Translate.Component
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Revolves the profiles of the sketch SketchId about the sketch line AxisId.
    /// </summary>
    [Serializable]
    public class Revolution : Feature
    {
        public Revolution(ElementManager elementManager) : base(elementManager)
        {
        }

        /// <summary>
        /// Profiles must be set; their geometry is visited before the base element.
        /// </summary>
        public override void Accept(IVisitor visitor)
        {
            foreach (Profile profile in this.Profiles)
            {
                profile.Accept(visitor);
            }
            base.Accept(visitor);
        }

        public Revolution.RevolutionDef Definition { get; set; }

        public uint SketchId { get; set; }

        public IEnumerable<Profile> Profiles { get; set; }

        public uint AxisId { get; set; }

        public override Feature.FeatureType Type =>
            Feature.FeatureType.Revolution;

        /// <summary>
        /// Angles are in radians, signed about the sketch plane normal.
        /// </summary>
        [Serializable]
        public abstract class RevolutionDef
        {
            public double StartAngle { get; set; }

            public double EndAngle { get; set; }
        }

        /// <summary>
        /// Starts at 0 and ends at the angle parameter ParamId.
        /// </summary>
        [Serializable]
        public class RevolutionAngleDef : Revolution.RevolutionDef
        {
            public Feature.FeatureExtentDirection Direction { get; set; }

            public uint ParamId { get; set; }
        }

        [Serializable]
        public class RevolutionAsymmetricAngleDef : Revolution.RevolutionDef
        {
            public uint StartAngleParamId { get; set; }

            public uint EndAngleParamId { get; set; }
        }

        /// <summary>
        /// Ends at a face or plane; the angles are computed from it.
        /// </summary>
        [Serializable]
        public class RevolutionToDef : Revolution.RevolutionDef
        {
            public Feature.FeatureExtentDirection Direction { get; set; }

            public bool ExtendToFace { get; set; }

            public bool MinimumSolution { get; set; }
        }
    }
}
