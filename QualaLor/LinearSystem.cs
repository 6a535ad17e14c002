using System;

namespace QualaLor
{
    /// <summary>
    /// Solver for square linear systems A·x = b.
    /// </summary>
    public class LinearSystem
    {
        /// <summary>
        /// Gauss-Jordan elimination with partial pivoting. A and b are copied and left unchanged.
        /// Throws when A is not square, when b does not match it, or when A is singular.
        /// </summary>
        public VectorR GaussJordan(MatrixR A, VectorR b)
        {
            int n = b.GetSize();
            if (A.Rows != n || A.Cols != n)
                throw new ArgumentException("A deve ser quadrada e da ordem de b!");
            double[,] a = new double[n, n];
            double[] x = new double[n];
            for (int i = 0; i < n; i++)
            {
                x[i] = b[i];
                for (int j = 0; j < n; j++)
                    a[i, j] = A[i, j];
            }

            for (int k = 0; k < n; k++)
            {
                // The row with the largest pivot in column k is swapped into row k.
                int pivo = k;
                for (int i = k + 1; i < n; i++)
                    if (Math.Abs(a[i, k]) > Math.Abs(a[pivo, k]))
                        pivo = i;
                if (a[pivo, k] == 0.0)
                    throw new InvalidOperationException("Sistema linear singular!");
                if (pivo != k)
                {
                    for (int j = 0; j < n; j++)
                    {
                        double t = a[k, j]; a[k, j] = a[pivo, j]; a[pivo, j] = t;
                    }
                    double tb = x[k]; x[k] = x[pivo]; x[pivo] = tb;
                }

                double p = a[k, k];
                for (int j = 0; j < n; j++)
                    a[k, j] /= p;
                x[k] /= p;

                for (int i = 0; i < n; i++)
                {
                    if (i == k || a[i, k] == 0.0) continue;
                    double f = a[i, k];
                    for (int j = 0; j < n; j++)
                        a[i, j] -= f * a[k, j];
                    x[i] -= f * x[k];
                }
            }
            return VectorR.ToVectorR(x);
        }
    }
}
