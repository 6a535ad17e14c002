using System;
using System.Linq;
using Point = System.Windows.Point;

namespace QualaLor
{
    /// <summary>
    /// Real matrix indexed [row, column]. Images are stored with one row per image line.
    /// </summary>
    public class MatrixR
    {
        private readonly double[,] matrix;

        /// <summary>
        /// A rows x cols matrix of zeros.
        /// </summary>
        public MatrixR(int rows, int cols)
        {
            matrix = new double[rows, cols];
        }

        /// <summary>
        /// The values are copied.
        /// </summary>
        public MatrixR(double[,] mtr2d)
        {
            matrix = (double[,])mtr2d.Clone();
        }

        /// <summary>
        /// Grey level of each pixel, [line, column], as CBitmap.ToArray2DR reads it.
        /// </summary>
        public MatrixR(System.Drawing.Bitmap bmp) : this(bmp.Height, bmp.Width)
        {
            for (int l = 0; l < bmp.Height; l++)
                for (int c = 0; c < bmp.Width; c++)
                    matrix[l, c] = bmp.GetPixel(c, l).ToByte();
        }

        public double this[int row, int col]
        {
            get => matrix[row, col];
            set => matrix[row, col] = value;
        }

        public int Rows => matrix.GetLength(0);
        public int Cols => matrix.GetLength(1);
        public int GetRows() => Rows;
        public int GetCols() => Cols;

        /// <summary>
        /// Position of element [row, col] when the matrix is read row by row: row * Cols + col.
        /// </summary>
        public int GetElementIndex(int row, int col) => row * Cols + col;

        /// <summary>
        /// Copy of column col.
        /// </summary>
        public VectorR GetColVector(int col)
        {
            VectorR vtr = new VectorR(Rows);
            for (int i = 0; i < Rows; i++)
                vtr[i] = matrix[i, col];
            return vtr;
        }

        /// <summary>
        /// The elements read row by row.
        /// </summary>
        public double[] ToArray1DR() => matrix.Cast<double>().ToArray();

        /// <summary>
        /// X is the smallest and Y the largest element.
        /// </summary>
        public Point Ptr2dMinMax() => CEstatistica.Ptr2dMinMax(this);

        private static void VerificaDimensoes(MatrixR m1, MatrixR m2)
        {
            if (m1.Rows != m2.Rows || m1.Cols != m2.Cols)
                throw new ArgumentException("As matrizes devem ter as mesmas dimensões!");
        }

        public static MatrixR operator +(MatrixR m1, MatrixR m2)
        {
            VerificaDimensoes(m1, m2);
            MatrixR soma = new MatrixR(m1.Rows, m1.Cols);
            for (int i = 0; i < m1.Rows; i++)
                for (int j = 0; j < m1.Cols; j++)
                    soma[i, j] = m1[i, j] + m2[i, j];
            return soma;
        }

        /// <summary>
        /// Matrix times column vector: the vector needs Cols elements, and the result has Rows.
        /// </summary>
        public static VectorR operator *(MatrixR m, VectorR v)
        {
            if (m.Cols != v.GetSize())
                throw new ArgumentException("O vetor deve ter tantos elementos quanto a matriz tem colunas!");
            VectorR produto = new VectorR(m.Rows);
            for (int i = 0; i < m.Rows; i++)
            {
                double soma = 0.0;
                for (int j = 0; j < m.Cols; j++)
                    soma += m[i, j] * v[j];
                produto[i] = soma;
            }
            return produto;
        }

        /// <summary>
        /// Hadamard product: each element of m1 times the element of m2 at the same place.
        /// </summary>
        public static MatrixR MultiplicacaoElementoAElemento(MatrixR m1, MatrixR m2)
        {
            VerificaDimensoes(m1, m2);
            MatrixR produto = new MatrixR(m1.Rows, m1.Cols);
            for (int i = 0; i < m1.Rows; i++)
                for (int j = 0; j < m1.Cols; j++)
                    produto[i, j] = m1[i, j] * m2[i, j];
            return produto;
        }
    }
}
