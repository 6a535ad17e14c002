namespace QualaLor
{
    /// <summary>
    /// Complex matrix [rows, cols] holding a two-dimensional spectrum. All elements start at 0.
    /// </summary>
    public class MatrizComplexa
    {
        public NumeroComplexo[,] Matriz;

        public MatrizComplexa(int rows, int cols)
        {
            Matriz = new NumeroComplexo[rows, cols];
        }

        /// <summary>
        /// Notch filter on a centred spectrum (as CFourier.FFT2D and FFT2DReal return it): only
        /// F(0, 0), at [rows/2, cols/2], is changed. It is set to nct * rows * cols, so after
        /// CFourier.IFFT2D (which divides by rows * cols) the image has mean grey level nct. With
        /// nct = 0 it is the classic notch that removes the mean. This matrix is left unchanged.
        /// </summary>
        public MatrizComplexa FiltroDeEncaixe(double nct)
        {
            int rows = Matriz.GetLength(0), cols = Matriz.GetLength(1);
            MatrizComplexa resultado = new MatrizComplexa(rows, cols);
            System.Array.Copy(Matriz, resultado.Matriz, Matriz.Length);
            resultado.Matriz[rows / 2, cols / 2] = new NumeroComplexo(nct * rows * cols, 0.0);
            return resultado;
        }
    }
}
