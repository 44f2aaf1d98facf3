/*
 * Builds a ReferencePlane in one of four ways: from an Inventor work plane, a component planar
 * face, an Inventor point and normal, or a component point and vector.
 */
using Autodesk.Inventor.RFATranslator.Translate.Component;
using Inventor;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Extractors
{
    internal interface IReferencePlaneExtractor
    {
        ReferencePlane Extract(WorkPlane invWorkPlane);

        ReferencePlane Extract(PlanarFace planarFace);

        ReferencePlane Extract(global::Inventor.Point invPoint, global::Inventor.UnitVector invNormal);

        ReferencePlane Extract(Component.Point point, Component.Vector normal);
    }
}
