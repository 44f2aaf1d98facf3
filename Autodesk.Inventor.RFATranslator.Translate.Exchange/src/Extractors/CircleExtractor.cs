/*
 * Converts an Inventor circle into a component Circle with a center, a normal and a radius. The
 * untyped ICurveExtractor entry casts its input and forwards it to the typed overload. That
 * overload reads raw arrays through GetCircleData and hands them to the point and vector
 * extractors. API failures and conversion failures are rethrown as CircleExtractorException, with
 * a message naming the stage that failed.
 */
using Compo = Autodesk.Inventor.RFATranslator.Translate.Component;
using InvENT = Inventor;
using InvUtils = Autodesk.Inventor.RFATranslator.Translate.Exchange.Utils;
using CompoErr = Autodesk.Inventor.RFATranslator.Translate.Component.ErrorDefinitions;
using System.Runtime.InteropServices;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Extractors
{
    internal class CircleExtractor : ICircleExtractor, ICurveExtractor
    {
        private IPointExtractor _pointExtractor;
        private IVectorExtractor _vectorExtractor;

        public CircleExtractor(IPointExtractor pointExtractor, IVectorExtractor vectorExtractor)
        {
            _pointExtractor = pointExtractor;
            _vectorExtractor = vectorExtractor;
        }

        public Compo.Geometry Extract(object invGeometry)
        {
            // The as-cast picks the typed overload, and the result is returned as the base
            // Geometry type.
            return this.Extract(invGeometry as InvENT.Circle);
        }

        public Compo.Circle Extract(InvENT.Circle invCircle)
        {
            // Three slots each for the x, y and z values, which the API fills through the ref
            // parameters.
            double[] arrayCenterPoint = new double[3];
            double[] arrayNormalVector = new double[3];
            double radius = 0.0;

            try
            {
                // API errors are wrapped here apart from conversion errors, so the message shows
                // whether reading or converting failed.
                invCircle.GetCircleData(ref arrayCenterPoint, ref arrayNormalVector, out radius);
            }
            catch (COMException ex)
            {
                throw new InvUtils.CircleExtractorException("InventorAPI:GetCircleData", ex);
            }
            
            try
            {
                // The radius is passed through unchanged; only the center and normal go through
                // the injected extractors.
                return new Compo.Circle()
                {
                    Center = this._pointExtractor.Extract(arrayCenterPoint),
                    Normal = this._vectorExtractor.Extract(arrayNormalVector),
                    Radius = radius
                };
            }
            catch (InvUtils.PointExtractorException ex)
            {
                throw new InvUtils.CircleExtractorException("Point extract error.", ex);
            }
            catch (InvUtils.VectorExtractorException ex)
            {
                throw new InvUtils.CircleExtractorException("Vector extract error.", ex);
            }
        }
    }
}
