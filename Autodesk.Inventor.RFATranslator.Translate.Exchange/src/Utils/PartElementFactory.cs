/*
 * Builds one Part and hands out the objects that go into it. The Create methods only construct new
 * objects; the feature kinds (extrusion, loft, pattern, revolution, sweep, unsupported) also
 * receive the part's element manager. An object gets an id only when passed to a RegisterElement
 * overload, which numbers it and adds it to the part's element manager; parameters also go to the
 * parameter manager. A caller therefore creates, fills and registers each element, then takes the
 * finished Part from GetPart.
 */
using Autodesk.Inventor.RFATranslator.Translate.Component;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Utils
{
    /// <summary>
    /// One instance builds one Part; ids are numbered from 1 per instance, and every registered
    /// element goes into the part's element manager.
    /// </summary>
    internal class PartElementFactory : IPartElementFactory
    {
        private Part _part = new Part();
        /// <summary>
        /// Post-incremented on each new registration, so the first element gets 1, the second 2,
        /// and so on.
        /// </summary>
        private uint _newElementId = 1;

        #region Element Register

        void IElementRegister.RegisterElement(Element element) => RegisterElementId(element);

        void IElementRegister.RegisterElement(PlanarFace planarFace) => RegisterElementId(planarFace);

        void IElementRegister.RegisterElement(ReferencePlane referencePlane, bool isCoordinateSystemElement) => RegisterElementId(referencePlane);

        void IElementRegister.RegisterElement(Parameter parameter)
        {
            RegisterElementId(parameter);
            // This runs whether or not the id step assigned a new id, so a parameter that already
            // holds an id still reaches AddParameter.
            _part.ParameterManager.AddParameter(parameter);
        }

        ParameterManager IElementRegister.GetParameterManager() => _part.ParameterManager;

        /// <summary>
        /// An element that already holds an id is not registered again.
        /// </summary>
        private void RegisterElementId(Element element)
        {
            // Example: on its first call, an element holding InvalidId gets id 1 and is
            // registered, leaving the counter at 2. On a second call it already holds 1, so it
            // returns and neither the counter nor the element manager changes.
            if (element.Id != Element.InvalidId)
            {
                return;
            }

            // The id is set before RegisterElement, so the element manager already sees the new id
            // when it stores the element.
            element.Id = _newElementId++;
            _part.ElementManager.RegisterElement(element);
        }

        #endregion Element Register

        #region Factory

        Part IPartElementFactory.GetPart() => _part;

        /// <summary>
        /// Nothing created here is registered; the caller must pass it to a RegisterElement
        /// overload to give it an id and put it in the part.
        /// </summary>
        Parameter IParameterFactory.CreateParameter() => new Parameter();

        BIMConnector IBIMConnectorFactory.CreateBIMConnector() => new BIMConnector();

        BIMConnectorLink IBIMConnectorLinkFactory.CreateBIMConnectorLink() => new BIMConnectorLink();

        BIMComponentDescription IBIMComponentDescriptionFactory.CreateBIMComponentDescription() => new BIMComponentDescription();

        SolidBody IPartElementFactory.CreateSolidBody() => new SolidBody();

        /// <summary>
        /// Feature kinds take the part's element manager at construction, while the sketch, face,
        /// plane, constraint and dimension kinds are created bare.
        /// </summary>
        Extrusion IPartElementFactory.CreateExtrusion() => new Extrusion(_part.ElementManager);

        Loft IPartElementFactory.CreateLoft() => new Loft(_part.ElementManager);

        Pattern IPartElementFactory.CreatePattern() => new Pattern(_part.ElementManager);

        Revolution IPartElementFactory.CreateRevolution() => new Revolution(_part.ElementManager);

        Sweep IPartElementFactory.CreateSweep() => new Sweep(_part.ElementManager);

        UnsupportedFeature IPartElementFactory.CreateUnsupportedFeature() => new UnsupportedFeature(_part.ElementManager);

        Sketch IPartElementFactory.CreateSketch() => new Sketch();

        VirtualSketch IPartElementFactory.CreateVirtualSketch() => new VirtualSketch();

        SketchArc IPartElementFactory.CreateSketchArc() => new SketchArc();

        SketchCircle IPartElementFactory.CreateSketchCircle() => new SketchCircle();

        SketchLine IPartElementFactory.CreateSketchLine() => new SketchLine();

        SketchPoint IPartElementFactory.CreateSketchPoint() => new SketchPoint();

        ConicalFace IPartElementFactory.CreateConicalFace() => new ConicalFace();

        CylindricalFace IPartElementFactory.CreateCylindricalFace() => new CylindricalFace();

        PlanarFace IPartElementFactory.CreatePlanarFace() => new PlanarFace();

        RevolvedFace IPartElementFactory.CreateRevolvedFace() => new RevolvedFace();

        GenericFace IPartElementFactory.CreateGenericFace() => new GenericFace();

        ReferencePlane IPartElementFactory.CreateReferencePlane() => new ReferencePlane();

        ParallelConstraint IPartElementFactory.CreateParallelConstraint() => new ParallelConstraint();

        LinearDimension IPartElementFactory.CreateLinearDimension() => new LinearDimension();

        #endregion Factory
    }
}
