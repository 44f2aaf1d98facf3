/*
 * Builds a component Plane in one of three ways: from an Inventor Plane, from an Inventor point
 * and unit normal, or from a component point and vector.
 */
using Autodesk.Inventor.RFATranslator.Translate.Component;

using Inventor;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Extractors
{
    internal interface IPlaneExtractor
    {
        Component.Plane Extract(global::Inventor.Plane invPlane);

        Component.Plane Extract(global::Inventor.Point invPoint, global::Inventor.UnitVector invNormal);

        Component.Plane Extract(Component.Point point, Component.Vector normal);
    }
}
