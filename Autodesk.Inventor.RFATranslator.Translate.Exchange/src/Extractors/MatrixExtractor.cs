/*
 * Copies an Inventor 4x4 matrix into the component Matrix type, turning Inventor API failures and
 * arrays of the wrong size into MatrixExtractorException.
 */
using Autodesk.Inventor.RFATranslator.Translate.Exchange.Utils;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Extractors
{
    internal class MatrixExtractor : IMatrixExtractor
    {
        /// <summary>
        /// GetMatrixData gives the 16 cells row by row, the translation in the fourth column.
        /// </summary>
        public Component.Matrix Extract(global::Inventor.Matrix invMatrix)
        {
            double[] matrixData = new double[16];

            try
            {
                invMatrix.GetMatrixData(ref matrixData);
            }
            catch (System.Runtime.InteropServices.COMException comErr)
            {
                throw new MatrixExtractorException("InventorAPI:GetMatrixData", comErr);
            }

            // Rejects an array of any other length, since the loop below reads exactly 16 entries.
            if (matrixData.Length != 16)
            {
                throw new MatrixExtractorException("MatrixExtractor.Extract:Incorrect matrix data.");
            }
            Component.Matrix matrix = new Component.Matrix();
            for (int i = 0; i < 16; i++)
            {
                // i / 4 picks the row and i % 4 the column, so i = 6 fills row 1, column 2.
                matrix[i / 4, i % 4] = matrixData[i];
            }
            return matrix;
        }
    }
}
