/*
 * Checks Matrix multiplication, scaling and addition against results worked out by hand. Of fills
 * a Matrix from a 2D array, and Equal compares the size and every cell exactly, which works here
 * because all values are whole numbers.
 */
using taltaLor.Core.Util;
using Xunit;

namespace Tests
{
    public class MatrixTests
    {
        private static Matrix Of(double[,] values)
        {
            var matrix = new Matrix(values.GetLength(0), values.GetLength(1));
            for (int i = 0; i < matrix.RowCount; i++)
                for (int j = 0; j < matrix.ColumnCount; j++)
                    matrix[i, j] = values[i, j];
            return matrix;
        }

        private static void Equal(double[,] expected, Matrix actual)
        {
            Assert.Equal(expected.GetLength(0), actual.RowCount);
            Assert.Equal(expected.GetLength(1), actual.ColumnCount);
            for (int i = 0; i < actual.RowCount; i++)
                for (int j = 0; j < actual.ColumnCount; j++)
                    Assert.Equal(expected[i, j], actual[i, j]);
        }

        [Fact]
        public void OperatorsGiveHandWorkedResults()
        {
            Matrix a = Of(new double[,] { { 1, 2, 3 }, { 4, 5, 6 } });

            // A 2x3 matrix times a 3x2 matrix gives a 2x2 matrix. For example, the top-left cell
            // is 1*7 + 2*9 + 3*11 = 58 and the bottom-right cell is 4*8 + 5*10 + 6*12 = 154.
            Equal(new double[,] { { 58, 64 }, { 139, 154 } }, a * Of(new double[,] { { 7, 8 }, { 9, 10 }, { 11, 12 } }));
            Equal(new double[,] { { 2, 4, 6 }, { 8, 10, 12 } }, 2 * a);
            Equal(new double[,] { { 2, 3, 4 }, { 5, 6, 7 } }, a + Of(new double[,] { { 1, 1, 1 }, { 1, 1, 1 } }));
        }
    }
}
