namespace QualaLor
{
    /// <summary>
    /// Complex volume [rows, cols, levs] holding a three-dimensional spectrum. All elements start
    /// at 0.
    /// </summary>
    public class MatrizComplexa3D
    {
        public NumeroComplexo[,,] Mt3D;

        public MatrizComplexa3D(int rows, int cols, int levs)
        {
            Mt3D = new NumeroComplexo[rows, cols, levs];
        }

        public NumeroComplexo this[int i, int j, int k]
        {
            get => Mt3D[i, j, k];
            set => Mt3D[i, j, k] = value;
        }
    }
}
