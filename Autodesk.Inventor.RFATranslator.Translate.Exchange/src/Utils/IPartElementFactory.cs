/*
 * Factory for a part's component model: it registers elements, exposes the Part, and creates each
 * component type, from solid bodies and features to sketches, faces, reference planes, constraints
 * and dimensions.
 */
using Autodesk.Inventor.RFATranslator.Translate.Component;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Utils
{
    internal interface IPartElementFactory: IElementRegister,IParameterFactory,IBIMConnectorFactory,IBIMConnectorLinkFactory,IBIMComponentDescriptionFactory
    {
        Part GetPart();

        SolidBody CreateSolidBody();

        Extrusion CreateExtrusion();

        Loft CreateLoft();

        Pattern CreatePattern();

        Revolution CreateRevolution();

        Sweep CreateSweep();

        UnsupportedFeature CreateUnsupportedFeature();

        Sketch CreateSketch();

        VirtualSketch CreateVirtualSketch();

        /// <summary>
        /// The sketch entity creators match the arc, circle, line and point sketch extractors.
        /// </summary>
        SketchArc CreateSketchArc();

        SketchCircle CreateSketchCircle();

        SketchLine CreateSketchLine();

        SketchPoint CreateSketchPoint();

        /// <summary>
        /// The face creators cover the same five face kinds as the face extractors: conical,
        /// cylindrical, planar, revolved and generic.
        /// </summary>
        ConicalFace CreateConicalFace();

        CylindricalFace CreateCylindricalFace();

        PlanarFace CreatePlanarFace();

        RevolvedFace CreateRevolvedFace();

        GenericFace CreateGenericFace();

        ReferencePlane CreateReferencePlane();

        ParallelConstraint CreateParallelConstraint();

        LinearDimension CreateLinearDimension();
    }
}
