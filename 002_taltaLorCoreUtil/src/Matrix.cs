/*
 * Dense matrix of doubles indexed as [row, column], with multiply, scalar-scale and add operators.
 * Each operator returns a new matrix sized from its operands and leaves the inputs unchanged, and
 * each runs its rows in parallel with Parallel.For.
 */
using System.Threading.Tasks;
namespace taltaLor.Core.Util
{
	public class Matrix
	{
		private readonly double[,] innerArray;
		public double this[int x, int y]
		{
			get
			{
				return this.innerArray[x, y];
			}
			set
			{
				this.innerArray[x, y] = value;
			}
		}
		public int ColumnCount
		{
			get;
			private set;
		}
		public int RowCount
		{
			get;
			private set;
		}
		public Matrix(int rowCount = 1, int columnCount = 1)
		{
			this.innerArray = new double[rowCount, columnCount];
			this.ColumnCount = columnCount;
			this.RowCount = rowCount;
		}
		/// <summary>
		/// Each entry sums row i of m1 times column j of m2, starting from zero; a 2×3 times a 3×4
		/// gives a 2×4. Every row is written by a single iteration.
		/// </summary>
		public static Matrix operator *(Matrix m1, Matrix m2)
		{
			Matrix resultMatrix = new Matrix(m1.RowCount, m2.ColumnCount);
			Parallel.For(0, resultMatrix.RowCount, delegate(int i)
			{
				for (int j = 0; j < resultMatrix.ColumnCount; j++)
				{
					for (int k = 0; k < m1.ColumnCount; k++)
					{
						resultMatrix[i, j] = resultMatrix[i, j] + m1[i, k] * m2[k, j];
					}
				}
			});
			return resultMatrix;
		}
		public static Matrix operator *(double constNum, Matrix m1)
		{
			Matrix resultMatrix = new Matrix(m1.RowCount, m1.ColumnCount);
			Parallel.For(0, m1.RowCount, delegate(int i)
			{
				for (int j = 0; j < m1.ColumnCount; j++)
				{
					resultMatrix[i, j] = m1[i, j] * constNum;
				}
			});
			return resultMatrix;
		}
		/// <summary>
		/// The result takes m1's size, and each entry adds the entries at the same position.
		/// </summary>
		public static Matrix operator +(Matrix m1, Matrix m2)
		{
			Matrix resultMatrix = new Matrix(m1.RowCount, m1.ColumnCount);
			Parallel.For(0, resultMatrix.RowCount, delegate(int i)
			{
				for (int j = 0; j < resultMatrix.ColumnCount; j++)
				{
					resultMatrix[i, j] = m1[i, j] + m2[i, j];
				}
			});
			return resultMatrix;
		}
	}
}
