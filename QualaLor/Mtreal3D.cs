namespace QualaLor
{
    /// <summary>
    /// Real volume indexed [slice, row, column], the layout of CFantoma and CFantomaSGI and of
    /// TransLinear(double[,,]).
    /// </summary>
    public class Mtreal3D
    {
        public double[,,] MTR3D;

        public Mtreal3D(int fatias, int linhas, int colunas)
        {
            MTR3D = new double[fatias, linhas, colunas];
        }

        /// <summary>
        /// Copies the voxel values of the volume.
        /// </summary>
        public Mtreal3D(CFantomaSGI fan) : this(fan.Fatias, fan.Linhas, fan.Colunas)
        {
            for (int k = 0; k < fan.Fatias; k++)
                for (int i = 0; i < fan.Linhas; i++)
                    for (int j = 0; j < fan.Colunas; j++)
                        MTR3D[k, i, j] = fan[k, i, j];
        }

        /// <summary>
        /// Copies the voxel values of the volume.
        /// </summary>
        public Mtreal3D(CFantoma fan) : this((int)fan.Fatias, (int)fan.Linhas, (int)fan.Colunas)
        {
            for (int k = 0; k < fan.Fatias; k++)
                for (int i = 0; i < fan.Linhas; i++)
                    for (int j = 0; j < fan.Colunas; j++)
                        MTR3D[k, i, j] = fan[k, i, j];
        }

        public double this[int fatia, int linha, int coluna]
        {
            get => MTR3D[fatia, linha, coluna];
            set => MTR3D[fatia, linha, coluna] = value;
        }
    }
}
