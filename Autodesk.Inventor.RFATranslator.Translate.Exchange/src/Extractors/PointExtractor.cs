/*
 * Turns an Inventor point, or a raw coordinate array, into a Component.Point with X, Y and Z. The
 * Inventor overload reads the coordinates into a three-element buffer and hands it to the array
 * overload, where the length rule is checked.
 */
using Autodesk.Inventor.RFATranslator.Translate.Exchange.Utils;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Extractors
{
    internal class PointExtractor : IPointExtractor
    {
        public Component.Point Extract(global::Inventor.Point point)
        {
            double[] pointData = new double[3];
        
            try
            {
            point.GetPointData(ref pointData);
            }
            catch (System.Runtime.InteropServices.COMException comErr)
            {
            throw new PointExtractorException("InventorAPI:GetPointData", comErr);
            }
            return Extract(pointData);
        }

        public Component.Point Extract(double[] pointData)
        {
            // Only length 3 is accepted; for example, a two-element sketch coordinate array is
            // rejected rather than padded with a zero Z.
            if (pointData.Length != 3)
            {
                throw new PointExtractorException("PointExtractor.Extract:Incorrect point data.");
            }
            return new Component.Point
            {
                X = pointData[0],
                Y = pointData[1],
                Z = pointData[2]
            };
        }
    }
}
