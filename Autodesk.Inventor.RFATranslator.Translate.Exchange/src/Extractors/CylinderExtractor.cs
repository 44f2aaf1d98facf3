/*
 * Converts an Inventor cylinder into a component cylinder. GetCylinderData fills base and axis
 * coordinate arrays plus a radius; the arrays go through the point and vector extractors, and the
 * radius is passed through unchanged. COM failures and point or vector extractor failures are each
 * rethrown as CylinderExtractorException with the cause attached.
 */
using Autodesk.Inventor.RFATranslator.Translate.Component;
using Autodesk.Inventor.RFATranslator.Translate.Exchange.Utils;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Extractors
{
    class CylinderExtractor : ICylinderExtractor
    {
        public CylinderExtractor( IPointExtractor pointExtractor, IVectorExtractor vectorExtractor )
        {
            _pointExtractor = pointExtractor;
            _vectorExtractor = vectorExtractor;
        }

        public Component.Cylinder Extract( global::Inventor.Cylinder invCylinder )
        {
            // Sized to three coordinates before the call because GetCylinderData writes into the
            // arrays passed by reference.
            double[] invBaseArray = new double[3];
            double[] invAxisArray = new double[3];
            double invRadius = 0.0;

            try
            {
                invCylinder.GetCylinderData( ref invBaseArray, ref invAxisArray, out invRadius );
            }
            catch ( System.Runtime.InteropServices.COMException ex )
            {
                throw new CylinderExtractorException( $"Inventor API: Cylinder.GetCylinderData error", ex );
            }

            // Runs only after the data was read, and the separate try keeps COM read errors apart
            // from conversion errors.
            try
            {
                Point basePoint = _pointExtractor.Extract( invBaseArray );
                Vector axis = _vectorExtractor.Extract( invAxisArray );

                return new Component.Cylinder
                {
                    Axis = axis,
                    Origin = basePoint,
                    Radius = invRadius
                };
            }
            catch ( PointExtractorException ex )
            {
                throw new CylinderExtractorException( "Failed to extract base point", ex );
            }
            catch ( VectorExtractorException ex )
            {
                throw new CylinderExtractorException( $"Failed to extract axis vector", ex );
            }
        }

        private IPointExtractor _pointExtractor;
        private IVectorExtractor _vectorExtractor;
    }
}
