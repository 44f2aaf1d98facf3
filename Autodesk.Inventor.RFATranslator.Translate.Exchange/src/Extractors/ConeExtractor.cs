/*
 * Converts an Inventor cone by reading its raw data in one API call, then passing the base and
 * axis arrays through the point and vector extractors. API, point and vector failures are each
 * rethrown as ConeExtractorException with a message naming the failing stage.
 */
using Autodesk.Inventor.RFATranslator.Translate.Exchange.Utils;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Extractors
{
    /// <summary>
    /// Converts an Inventor cone into the export cone: base point, axis and radius at the base.
    /// </summary>
    class ConeExtractor : IConeExtractor
    {
        public ConeExtractor( IPointExtractor pointExtractor, IVectorExtractor vectorExtractor )
        {
            _pointExtractor = pointExtractor;
            _vectorExtractor = vectorExtractor;
        }

        public Component.Cone Extract( global::Inventor.Cone invCone )
        {
            // GetConeData fills these three-element arrays through ref, so they must exist before
            // the call.
            double[] invBaseArray = new double[3];
            double[] invAxisArray = new double[3];
            double invRadius;
            // The half angle and expansion flag have no place in the export cone.
            double invHalfAngle;
            bool invIsExpanding;

            try
            {
                invCone.GetConeData( ref invBaseArray, ref invAxisArray, out invRadius, out invHalfAngle, out invIsExpanding );
            }
            catch ( System.Runtime.InteropServices.COMException ex )
            {
                throw new ConeExtractorException( "Inventor API: Cone.GetConeData error", ex );
            }

            // The caught exception type tells which conversion failed, since both run inside one
            // object initializer.
            try
            {
                // Axis is converted before Origin, in initializer order, so an axis failure stops
                // before the base point is read.
                return new Component.Cone
                {
                    Axis = _vectorExtractor.Extract( invAxisArray ),
                    Origin = _pointExtractor.Extract( invBaseArray ),
                    Radius = invRadius
                };
            }
            catch ( PointExtractorException ex )
            {
                throw new ConeExtractorException( "Failed to extract base point", ex );
            }
            catch ( VectorExtractorException ex )
            {
                throw new ConeExtractorException( "Failed to extract axis vector", ex );
            }
        }

        private IPointExtractor _pointExtractor;
        private IVectorExtractor _vectorExtractor;
    }
}
