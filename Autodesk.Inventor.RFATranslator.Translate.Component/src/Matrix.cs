/*
 * Stores a 4x4 transform as a two-dimensional cell array and offers cell access, the translation
 * column, products, an identity test and a Gauss-Jordan inverse. Every method reads or writes the
 * same _cells array. Inverse works on a copy, so the matrix itself is left unchanged.
 */
namespace Autodesk.Inventor.RFATranslator.Translate.Component
{
    using System;

    /// <summary>
    /// A 4x4 affine transform for column vectors: rotation in the upper 3x3, translation in the
    /// fourth column. A new matrix is the identity.
    /// </summary>
    [Serializable]
    public class Matrix
    {
        private double[,] _cells = new double[4, 4] { { 1, 0, 0, 0 }, { 0, 1, 0, 0 }, { 0, 0, 1, 0 }, { 0, 0, 0, 1 } };

        /// <summary>
        /// The cell at the 0-based row and column.
        /// </summary>
        public double this[int row, int column]
        {
            get => 
                this._cells[row, column];
            set => 
                this._cells[row, column] = value;
        }

        /// <summary>
        /// The getter returns a new Vector built from column 3, so changing that vector does not
        /// change the matrix; assign the property to move the transform.
        /// </summary>
        public Vector Translation
        {
            get => 
                new Vector { X = this._cells[0, 3], Y = this._cells[1, 3], Z = this._cells[2, 3] };
            set
            {
                this._cells[0, 3] = value.X;
                this._cells[1, 3] = value.Y;
                this._cells[2, 3] = value.Z;
            }
        }

        /// <summary>
        /// Row-by-column product: cell (r,c) is row r of a dotted with column c of b. With column
        /// vectors, a*b applies b first, then a.
        /// </summary>
        public static Matrix operator *(Matrix a, Matrix b)
        {
            // Starting from the identity does no harm because every cell is overwritten.
            Matrix product = new Matrix();
            for (int row = 0; row < 4; row++)
            {
                for (int column = 0; column < 4; column++)
                {
                    double sum = 0.0;
                    for (int k = 0; k < 4; k++)
                    {
                        sum += a[row, k] * b[k, column];
                    }
                    product[row, column] = sum;
                }
            }
            return product;
        }

        public bool IsIdentityMatrix()
        {
            for (int row = 0; row < 4; row++)
            {
                for (int column = 0; column < 4; column++)
                {
                    // Each cell is checked against 1 on the diagonal and 0 elsewhere, within
                    // IsAlmostEqualTo's tolerance.
                    if (!this._cells[row, column].IsAlmostEqualTo((row == column) ? 1.0 : 0.0))
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// The inverse by Gauss-Jordan elimination; throws for a singular matrix.
        /// </summary>
        public Matrix Inverse()
        {
            // The elimination runs on a copy, so this matrix is not modified.
            Matrix source = new Matrix();
            source.MakeEqualTo(this);
            Matrix inverse = new Matrix();
            for (int column = 0; column < 4; column++)
            {
                // Partial pivoting: the row at or below column with the largest absolute entry is
                // chosen, which avoids dividing by a small value.
                int pivot = Enumerable.Range(column, 4 - column).OrderByDescending(r => Math.Abs(source[r, column])).First();
                if (source[pivot, column].IsZero())
                {
                    throw new InvalidOperationException("Matrix is singular.");
                }
                source.SwapRows(column, pivot);
                inverse.SwapRows(column, pivot);
                double scale = source[column, column];
                for (int k = 0; k < 4; k++)
                {
                    source[column, k] /= scale;
                    inverse[column, k] /= scale;
                }
                for (int row = 0; row < 4; row++)
                {
                    // Subtracting factor times the pivot row zeroes this column in every other
                    // row, and the same step on inverse builds the result.
                    double factor = source[row, column];
                    if (row == column)
                    {
                        continue;
                    }
                    for (int k = 0; k < 4; k++)
                    {
                        source[row, k] -= factor * source[column, k];
                        inverse[row, k] -= factor * inverse[column, k];
                    }
                }
            }
            return inverse;
        }

        public void MakeEqualTo(Matrix m)
        {
            Array.Copy(m._cells, this._cells, 16);
        }

        private void SwapRows(int a, int b)
        {
            for (int k = 0; k < 4; k++)
            {
                (this._cells[a, k], this._cells[b, k]) = (this._cells[b, k], this._cells[a, k]);
            }
        }
    }
}
