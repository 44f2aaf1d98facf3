/*
 * Turns Inventor unit vectors, general vectors and raw coordinate arrays into component-model
 * vectors. The two Inventor overloads have the COM object fill a three-element array and wrap any
 * COMException in a VectorExtractorException tagged with the failing API call. Both then hand the
 * array to the array overload, so every result passes the same length check before X, Y and Z are
 * copied in order.
 */
using Autodesk.Inventor.RFATranslator.Translate.Exchange.Utils;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Extractors
{
    internal class VectorExtractor : IVectorExtractor
    {
        public Component.Vector Extract(global::Inventor.UnitVector invUnitVector)
        {
            double[] data = new double[3];

            try
            {
                // The COM call writes the components into the preallocated array, which is passed
                // by reference.
                invUnitVector.GetUnitVectorData(ref data);
            }
            catch (System.Runtime.InteropServices.COMException comErr)
            {
                throw new VectorExtractorException("InventorAPI:GetUnitVectorData", comErr);
            }
            return Extract(data);
        }

        public Component.Vector Extract(global::Inventor.Vector invVector)
        {
            double[] data = new double[3];

            try
            {
                invVector.GetVectorData(ref data);
            }
            catch (System.Runtime.InteropServices.COMException comErr)
            {
                throw new VectorExtractorException("InventorAPI:GetVectorData", comErr);
            }
            return Extract(data);
        }

        public Component.Vector Extract(double[] vectorData)
        {
            // Only exactly three components are accepted, as in PointExtractor.
            if (vectorData.Length != 3)
            {
                throw new VectorExtractorException("VectorExtractor.Extract:Incorrect vector data.");
            }
            return new Component.Vector
            {
                X = vectorData[0],
                Y = vectorData[1],
                Z = vectorData[2]
            };
        }
    }
}
