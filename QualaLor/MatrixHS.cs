namespace QualaLor
{
    /// <summary>
    /// 4 x 4 matrix in homogeneous coordinates, indexed [row, column]; QuaternionHS.ToMatrixHS
    /// fills it with the rotation of a quaternion.
    /// </summary>
    public class MatrixHS
    {
        private readonly double[,] matriz = new double[4, 4];

        public double this[int linha, int coluna]
        {
            get => matriz[linha, coluna];
            set => matriz[linha, coluna] = value;
        }
    }
}
