namespace QualaLor
{
    /// <summary>
    /// Máscaras de convolução. Cada propriedade devolve uma matriz nova, indexada [linha, coluna],
    /// então quem a recebe pode alterá-la sem mudar a próxima.
    /// </summary>
    public static class Matrix_DE
    {
        /// <summary>
        /// Sobel 3x3 da derivada horizontal (ao longo das colunas).
        /// </summary>
        public static double[,] Sobel3x3Horizontal => new double[,]
        {
            { -1, 0, 1 },
            { -2, 0, 2 },
            { -1, 0, 1 }
        };

        /// <summary>
        /// Sobel 3x3 da derivada vertical (ao longo das linhas).
        /// </summary>
        public static double[,] Sobel3x3Vertical => new double[,]
        {
            {  1,  2,  1 },
            {  0,  0,  0 },
            { -1, -2, -1 }
        };
    }
}
