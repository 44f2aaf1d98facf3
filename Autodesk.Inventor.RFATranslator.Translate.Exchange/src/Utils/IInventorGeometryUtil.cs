/*
 * Geometry helpers over Inventor objects. They cover type tests paired with getters for points and
 * planes, parallel checks, extent planes, profile centroids, curve sampling, extrusion ranges and
 * degraded profile entity checks.
 */
using Autodesk.Inventor.RFATranslator.Translate.Component;
using Inventor;

using Point = Autodesk.Inventor.RFATranslator.Translate.Component.Point;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Utils
{
    internal interface IInventorGeometryUtil
    {
        /// <summary>
        /// Pairs with GetPoint, so callers can test an untyped object before asking for its point;
        /// IsPlanarObject pairs with GetPlane in the same way.
        /// </summary>
        bool IsPointObject(object invObject);

        global::Inventor.Point GetPoint(object invObject);

        bool IsPlanarObject(object invObject);

        global::Inventor.Plane GetPlane(object invObject);

        bool IsParallel(global::Inventor.UnitVector lhs, global::Inventor.UnitVector rhs);

        /// <summary>
        /// Returns the extent through two out values, a plane and a face, rather than a single
        /// result.
        /// </summary>
        void GetExtentPlane(object invEntity, out global::Inventor.Plane invPlane, out Face invFace);

        global::Inventor.Point GetProfileCentroidPoint(global::Inventor.Profile invProfile);

        bool IsPointOnFace(Point point, Face invFace);

        CurveEvaluator GetCurveEvaluatorFromPathEntity(global::Inventor.PathEntity invPathEntity);

        /// <summary>
        /// Outputs flat arrays of points and tangents sampled at the start, middle and end of the
        /// curve.
        /// </summary>
        void GetCurveInfoAtStartMidEndPoints(global::Inventor.CurveEvaluator invCurveEvaluator, out double[] Points, out double[] Tangents);

        /// <summary>
        /// Narrows minValue and maxValue in place, so the caller must set them before the call.
        /// </summary>
        void GetExtrusionThroughAllRange(global::Inventor.SurfaceBody invSurfaceBody, Component.Plane sketchPlane,
            Feature.FeatureExtentDirection extentDirection, double scale, ref double minValue, ref double maxValue);

        bool IsDegradedProfileEntity(global::Inventor.ProfileEntity invProfileEntity);
    }
}
