/*
 * Models an extrusion feature whose extent is described by one of several definition classes. Each
 * class answers the same questions: which parameter drives the length, which parameters give the
 * start and end offsets, and which reference planes the start and end align to. The base
 * ExtrusionDef answers Element.InvalidId to all of them. Each subclass overrides only what its
 * extent kind can supply and resolves planes through the shared ElementManager.
 */
namespace Autodesk.Inventor.RFATranslator.Translate.Component
{
    using System;
    using System.Collections.Generic;

    [Serializable]
    public class Extrusion : Feature
    {
        public Extrusion(ElementManager elementManager) : base(elementManager)
        {
        }

        /// <summary>
        /// Definition must be set before this runs, because it is dereferenced directly; the
        /// definition's profiles and offsets are visited before the inherited element visit.
        /// </summary>
        public override void Accept(IVisitor visitor)
        {
            this.Definition.Accept(visitor);
            base.Accept(visitor);
        }

        public ExtrusionDef Definition { get; set; }

        public uint StartReferencePlaneId { get; set; }

        public uint EndReferencePlaneId { get; set; }

        public override Feature.FeatureType Type =>
            Feature.FeatureType.Extrusion;

        /// <summary>
        /// Two-sided distance extent. The end offset getter reports Param1Id and the start offset
        /// getter reports Param2Id, while the associate getters report EndOffsetParamId and
        /// StartOffsetParamId. Direction is stored but not consulted by these getters, and no
        /// extrude parameter is reported.
        /// </summary>
        [Serializable]
        public class ExtrusionAsymmetricDistanceDef : Extrusion.ExtrusionDef
        {
            public ExtrusionAsymmetricDistanceDef(ElementManager elementManager) : base(elementManager)
            {
            }

            public uint Param1Id { get; set; }

            public uint Param2Id { get; set; }

            public uint StartOffsetParamId { get; set; }

            public uint EndOffsetParamId { get; set; }

            public Feature.FeatureExtentDirection Direction { get; set; }

            public override uint GetAssociateEndParameterId()
            {
                return this.EndOffsetParamId;
            }

            public override uint GetAssociateStartParameterId()
            {
                return this.StartOffsetParamId;
            }

            public override uint GetEndOffsetParameterId()
            {
                return this.Param1Id;
            }

            public override uint GetStartOffsetParameterId()
            {
                return this.Param2Id;
            }
        }

        /// <summary>
        /// Extent bounded by two planar entities: the start plane comes from FromPlanarEntityId and
        /// the end plane from ToPlanarEntityId. All parameter getters keep the base InvalidId.
        /// </summary>
        [Serializable]
        public class ExtrusionBetweenDef : Extrusion.ExtrusionDef
        {
            public ExtrusionBetweenDef(ElementManager elementManager) : base(elementManager)
            {
            }

            public uint FromPlanarEntityId { get; set; }

            public uint ToPlanarEntityId { get; set; }

            public override uint GetAlignedEndRefPlaneId()
            {
                return base.GetPlanarEntityRefPlaneId(this.ToPlanarEntityId);
            }

            public override uint GetAlignedStartRefPlaneId()
            {
                return base.GetPlanarEntityRefPlaneId(this.FromPlanarEntityId);
            }
        }

        /// <summary>
        /// Single-distance extent whose answers depend on Direction. With a positive or negative
        /// direction, ParamId is the extrude parameter and the start plane is the one aligned with
        /// the sketch plane. With a symmetric direction, ParamId is reported as both the start and
        /// the end offset parameter, and no extrude parameter or start plane is given. Example:
        /// ParamId 42 with Direction Symmetric gives 42 from both offset getters and InvalidId from
        /// GetExtrudeParameterId.
        /// </summary>
        [Serializable]
        public class ExtrusionDistanceDef : Extrusion.ExtrusionDef
        {
            public ExtrusionDistanceDef(ElementManager elementManager) : base(elementManager)
            {
            }

            public uint ParamId { get; set; }

            public uint StartOffsetParamId { get; set; }

            public uint EndOffsetParamId { get; set; }

            public Feature.FeatureExtentDirection Direction { get; set; }

            public override uint GetAlignedStartRefPlaneId()
            {
                if (Feature.FeatureExtentDirection.SymmetricExtentDirection == this.Direction)
                {
                    return Element.InvalidId;
                }
                // SketchId must resolve to a Sketch, since the result is used without a check. A
                // sketch with no plane gives InvalidId; otherwise the plane's AlignedRefPlaneId is
                // returned.
                Sketch sketch = base.ElementManager.FindElement<Sketch>(base.SketchId);
                if (Element.InvalidId == sketch.SketchPlaneId)
                {
                    return Element.InvalidId;
                }
                return base.ElementManager.FindElement<PlanarEntity>(sketch.SketchPlaneId).AlignedRefPlaneId;
            }

            public override uint GetAssociateEndParameterId()
            {
                return this.EndOffsetParamId;
            }

            public override uint GetAssociateStartParameterId()
            {
                return this.StartOffsetParamId;
            }

            public override uint GetEndOffsetParameterId()
            {
                if (Feature.FeatureExtentDirection.SymmetricExtentDirection != this.Direction)
                {
                    return Element.InvalidId;
                }
                return this.ParamId;
            }

            public override uint GetExtrudeParameterId()
            {
                if (Feature.FeatureExtentDirection.SymmetricExtentDirection == this.Direction)
                {
                    return Element.InvalidId;
                }
                return this.ParamId;
            }

            public override uint GetStartOffsetParameterId()
            {
                if (Feature.FeatureExtentDirection.SymmetricExtentDirection != this.Direction)
                {
                    return Element.InvalidId;
                }
                return this.ParamId;
            }
        }

        /// <summary>
        /// Base of all extent definitions. A getter that a subclass does not override returns
        /// InvalidId, which means this extent kind does not supply that id. Both offsets live in
        /// LengthValue objects created here, so they are never null and start at 0.
        /// </summary>
        [Serializable]
        public abstract class ExtrusionDef
        {
            private LengthValue _EndOffset = new LengthValue();
            private ElementManager _elementManager;
            private LengthValue _StartOffset = new LengthValue();

            public ExtrusionDef(ElementManager elementManager)
            {
                this._elementManager = elementManager;
            }

            /// <summary>
            /// Profiles must be set before visiting, because it is enumerated directly. The visitor
            /// receives the very LengthValue objects behind StartOffset and EndOffset, so any
            /// change a visitor makes to their Value is what those properties return afterwards.
            /// </summary>
            public virtual void Accept(IVisitor visitor)
            {
                foreach (Profile profile in this.Profiles)
                {
                    profile.Accept(visitor);
                }
                visitor.Visit(this._StartOffset);
                visitor.Visit(this._EndOffset);
            }

            public virtual uint GetAlignedEndRefPlaneId()
            {
                return Element.InvalidId;
            }

            public virtual uint GetAlignedStartRefPlaneId()
            {
                return Element.InvalidId;
            }

            public virtual uint GetAssociateEndParameterId()
            {
                return Element.InvalidId;
            }

            public virtual uint GetAssociateStartParameterId()
            {
                return Element.InvalidId;
            }

            public virtual uint GetEndOffsetParameterId()
            {
                return Element.InvalidId;
            }

            public virtual uint GetExtrudeParameterId()
            {
                return Element.InvalidId;
            }

            public virtual uint GetStartOffsetParameterId()
            {
                return Element.InvalidId;
            }

            /// <summary>
            /// Shared lookup for the Between and To definitions. An InvalidId entity id returns
            /// InvalidId without touching the ElementManager; otherwise the id must resolve to a
            /// PlanarEntity, whose AlignedRefPlaneId is returned.
            /// </summary>
            protected uint GetPlanarEntityRefPlaneId(uint planarEntityId)
            {
                if (Element.InvalidId == planarEntityId)
                {
                    return Element.InvalidId;
                }
                return this.ElementManager.FindElement<PlanarEntity>(planarEntityId).AlignedRefPlaneId;
            }

            public uint SketchId { get; set; }

            public IEnumerable<Profile> Profiles { get; set; }

            public ElementManager ElementManager =>
                this._elementManager;

            public double StartOffset
            {
                get => 
                    this._StartOffset.Value;
                set => 
                    this._StartOffset.Value = value;
            }

            public double EndOffset
            {
                get => 
                    this._EndOffset.Value;
                set => 
                    this._EndOffset.Value = value;
            }
        }

        /// <summary>
        /// Through-all extent: only a direction is stored, and every getter keeps the base
        /// InvalidId answer.
        /// </summary>
        [Serializable]
        public class ExtrusionThroughAllDef : Extrusion.ExtrusionDef
        {
            public ExtrusionThroughAllDef(ElementManager elementManager) : base(elementManager)
            {
            }

            public Feature.FeatureExtentDirection Direction { get; set; }
        }

        /// <summary>
        /// Extent from the sketch plane to a planar entity. The end plane comes from
        /// ToPlanarEntityId through the shared lookup. The start plane is the sketch plane's
        /// aligned reference plane, found with no Direction check.
        /// </summary>
        [Serializable]
        public class ExtrusionToDef : Extrusion.ExtrusionDef
        {
            public ExtrusionToDef(ElementManager elementManager) : base(elementManager)
            {
            }

            public override uint GetAlignedEndRefPlaneId()
            {
                return base.GetPlanarEntityRefPlaneId(this.ToPlanarEntityId);
            }

            public override uint GetAlignedStartRefPlaneId()
            {
                Sketch sketch = base.ElementManager.FindElement<Sketch>(base.SketchId);
                if (Element.InvalidId == sketch.SketchPlaneId)
                {
                    return Element.InvalidId;
                }
                return base.ElementManager.FindElement<PlanarEntity>(sketch.SketchPlaneId).AlignedRefPlaneId;
            }

            public uint ToPlanarEntityId { get; set; }
        }
    }
}
