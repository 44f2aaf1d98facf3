/*
 * Converts an Inventor plane, or a point and unit normal, into a Component.Plane that holds a root
 * point and a normal. The object, Inventor-plane and point/normal overloads all end in
 * CreatePlane; the two overloads that take Inventor values first pass them through the point and
 * vector extractors. Inventor API failures while reading plane data, and point or vector extractor
 * failures, are rewrapped as PlaneExtractorException, so callers catch one exception type.
 */
using Autodesk.Inventor.RFATranslator.Translate.Exchange.Utils;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Extractors
{
    internal class PlaneExtractor : IPlaneExtractor
    {
        private IPointExtractor _pointExtractor;
        private IVectorExtractor _vectorExtractor;

        public PlaneExtractor(IPointExtractor pointExtractor, IVectorExtractor vectorExtractor)
        {
            this._pointExtractor = pointExtractor;
            this._vectorExtractor = vectorExtractor;
        }
        /// <summary>
        /// Untyped entry point: the argument is cast with as, so any geometry that is not an
        /// Inventor plane reaches the typed overload as null.
        /// </summary>
        public Component.Geometry Extract(object invGeometry)
        {
           return  this.Extract(invGeometry as global::Inventor.Plane);
        }
        public Component.Plane Extract(global::Inventor.Plane invPlane)
        {
            // GetPlaneData fills both three-element buffers by ref, one with the root point and
            // one with the unit normal.
            double[] rootPoint = new double[3];
            double[] unitVector = new double[3];
            try
            {
                invPlane.GetPlaneData(ref rootPoint, ref unitVector);
            }
            catch (System.Runtime.InteropServices.COMException comErr)
            {
                throw new PlaneExtractorException("Inventor API: Plane.GetPlaneData error", comErr);
            }
            // Point and vector failures get different messages so the log shows which half of the
            // plane failed; the original exception is kept as the inner exception.
            try
            {
                return CreatePlane(_pointExtractor.Extract(rootPoint), _vectorExtractor.Extract(unitVector));
            }
            catch (PointExtractorException extractPointError)
            {
                throw new PlaneExtractorException("Failed to extract root point", extractPointError);
            }
            catch (VectorExtractorException extractVecError)
            {
                throw new PlaneExtractorException("Failed to extract normal", extractVecError);
            }
        }
        /// <summary>
        /// Extract a inventor plane defined by a point that on the plane and the normal of the plane.
        /// </summary>
        public Component.Plane Extract(global::Inventor.Point invPoint, global::Inventor.UnitVector invNormal)
        {
            try
            {
                return CreatePlane(_pointExtractor.Extract(invPoint), _vectorExtractor.Extract(invNormal));
            }
            catch (PointExtractorException extractPointError)
            {
                throw new PlaneExtractorException("Failed to extract root point", extractPointError);
            }
            catch (VectorExtractorException extractVecError)
            {
                throw new PlaneExtractorException("Failed to extract normal", extractVecError);
            }
        }

        /// <summary>
        /// Component-level overload: it makes no Inventor call and wraps no exceptions, and passes
        /// both values straight to CreatePlane.
        /// </summary>
        public Component.Plane Extract(Component.Point point, Component.Vector normal)
        {
            return CreatePlane(point, normal);
        }

        private Component.Plane CreatePlane(Component.Point rootPoint, Component.Vector normal)
        {
            return new Component.Plane
            {
                RootPoint = rootPoint,
                Normal = normal
            };
        }
    }
}
