namespace QualaLor
{
    /// <summary>
    /// Máscaras 3D de convolução, indexadas [fatia, linha, coluna] como as janelas 3x3x3 que
    /// CFantoma e CFantomaSGI recortam, e as planilhas padrão dos laplacianos do DIP. Cada membro
    /// devolve uma matriz nova, então quem a recebe pode alterá-la.
    /// </summary>
    public static class Matriz_RENVOTRA
    {
        // Sobel separável: derivada (-1, 0, 1) no eixo do gradiente e suavização (1, 2, 1) nos
        // outros dois.
        private static readonly double[] vtrDerivada = { -1, 0, 1 };
        private static readonly double[] vtrSuavizacao = { 1, 2, 1 };

        /// <summary>
        /// Sobel 3x3x3 do gradiente em X (ao longo das colunas).
        /// </summary>
        public static double[,,] bufSobelX => SobelSeparavel(3);

        /// <summary>
        /// Sobel 3x3x3 do gradiente em Y (ao longo das linhas).
        /// </summary>
        public static double[,,] bufSobelY => SobelSeparavel(2);

        /// <summary>
        /// Sobel 3x3x3 do gradiente em Z (ao longo das fatias).
        /// </summary>
        public static double[,,] bufSobelZ => SobelSeparavel(1);

        /// <summary>
        /// eixoDerivada: 1 fatias, 2 linhas, 3 colunas. O peso de [f, l, c] é o produto dos fatores
        /// de cada eixo, por exemplo bufSobelX[1, 1, 2] = 2 * 2 * 1 = 4.
        /// </summary>
        private static double[,,] SobelSeparavel(int eixoDerivada)
        {
            double[,,] buf = new double[3, 3, 3];
            for (int f = 0; f < 3; f++)
                for (int l = 0; l < 3; l++)
                    for (int c = 0; c < 3; c++)
                        buf[f, l, c] = (eixoDerivada == 1 ? vtrDerivada[f] : vtrSuavizacao[f]) *
                                       (eixoDerivada == 2 ? vtrDerivada[l] : vtrSuavizacao[l]) *
                                       (eixoDerivada == 3 ? vtrDerivada[c] : vtrSuavizacao[c]);
            return buf;
        }

        /// <summary>
        /// A máscara de um eixo a partir da máscara 3x3x3 digitada, que vale para o eixo X (1). Para
        /// Y (2) troca as linhas pelas colunas e para Z (3) as fatias pelas colunas, de modo que o
        /// mesmo padrão atue ao longo de cada eixo (qualquer outro valor é tratado como Z). Uma
        /// máscara simétrica dá as três iguais.
        /// </summary>
        public static double[,,] bufrLaplacianoXYZ_123(double[,,] bufMascara, int eixo123)
        {
            int nf = bufMascara.GetLength(0), nl = bufMascara.GetLength(1), nc = bufMascara.GetLength(2);
            double[,,] buf;
            if (eixo123 == 1)
                buf = (double[,,])bufMascara.Clone();
            else if (eixo123 == 2)
            {
                buf = new double[nf, nc, nl];
                for (int f = 0; f < nf; f++)
                    for (int l = 0; l < nl; l++)
                        for (int c = 0; c < nc; c++)
                            buf[f, c, l] = bufMascara[f, l, c];
            }
            else
            {
                buf = new double[nc, nl, nf];
                for (int f = 0; f < nf; f++)
                    for (int l = 0; l < nl; l++)
                        for (int c = 0; c < nc; c++)
                            buf[c, l, f] = bufMascara[f, l, c];
            }
            return buf;
        }

        /// <summary>
        /// Planilha padrão (3 linhas A, B, C) do laplaciano 3x3 com os 8 vizinhos.
        /// </summary>
        public static string[,] MascaraImagemLaplaciano3x3 => new string[,]
        {
            { "-1", "-1", "-1" },
            { "-1",  "8", "-1" },
            { "-1", "-1", "-1" }
        };

        /// <summary>
        /// Planilha padrão do laplaciano 3x3x3 com os 26 vizinhos: 9 linhas de 3 valores, as três
        /// primeiras da fatia anterior, as três do meio da fatia central e as três últimas da
        /// fatia seguinte (a forma que CPID.ConverteArrayList3x9_Array3D_3x3x3 lê).
        /// </summary>
        public static string[,] MascaraImagemLaplaciano3x3x3 => new string[,]
        {
            { "-1", "-1", "-1" },
            { "-1", "-1", "-1" },
            { "-1", "-1", "-1" },
            { "-1", "-1", "-1" },
            { "-1", "26", "-1" },
            { "-1", "-1", "-1" },
            { "-1", "-1", "-1" },
            { "-1", "-1", "-1" },
            { "-1", "-1", "-1" }
        };
    }
}
