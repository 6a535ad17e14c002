namespace QualaLor
{
    /// <summary>
    /// Três textos: nas janelas de diálogo, legenda, rótulo e valor (ou três rótulos, ou três
    /// valores); nas tabelas e gráficos, os formatos ou títulos de colunas, linhas e fatias.
    /// AxisLabels3D é o mesmo tipo (alias em GlobalUsings.cs). Um texto não dado fica
    /// string.Empty.
    /// </summary>
    public class CSzs3D
    {
        public string STRColunas { get; set; }
        public string STRLinhas { get; set; }
        public string STRFatias { get; set; }

        #region Construtores
        public CSzs3D() : this(string.Empty, string.Empty, string.Empty) { }

        public CSzs3D(string strColunas) : this(strColunas, string.Empty, string.Empty) { }

        public CSzs3D(string strColunas, string strLinhas) : this(strColunas, strLinhas, string.Empty) { }

        public CSzs3D(string strColunas, string strLinhas, string strFatias)
        {
            STRColunas = strColunas;
            STRLinhas = strLinhas;
            STRFatias = strFatias;
        }

        /// <summary>
        /// O primeiro texto e os dois de szs2d: por exemplo, a legenda da janela seguida dos
        /// títulos dos eixos X e Y.
        /// </summary>
        public CSzs3D(string strColunas, CSzs2D szs2dLinhasFatias)
            : this(strColunas, szs2dLinhasFatias.STRColunas, szs2dLinhasFatias.STRLinhas) { }

        /// <summary>
        /// Três dos quatro textos de szs4d, escolhidos pelos índices (0 = X, 1 = Y, 2 = Z, 3 = W).
        /// </summary>
        public CSzs3D(CSzs4D szs4d, int nColunas0, int nLinhas0, int nFatias0)
        {
            string[] strs4 = szs4d.ToArray1DString();
            STRColunas = strs4[nColunas0];
            STRLinhas = strs4[nLinhas0];
            STRFatias = strs4[nFatias0];
        }
        #endregion

        #region Conversões
        public string[] ToArray1DString()
        {
            return new string[] { STRColunas, STRLinhas, STRFatias };
        }

        /// <summary>
        /// O valor numérico do primeiro texto (STRColunas), lido com '.' ou ',' decimal.
        /// </summary>
        public double ToDouble()
        {
            return CConverteMistas.ToDouble(STRColunas);
        }

        /// <summary>
        /// Cópia do vetor sem o elemento da posição posicao0 (indexada de 0). Os elementos não
        /// são copiados: o vetor novo aponta para os mesmos objetos.
        /// </summary>
        public static T[] DeletaUmElemento<T>(T[] vtEntrada, int posicao0)
        {
            T[] vtSaida = new T[vtEntrada.Length - 1];
            for (int i = 0, j = 0; i < vtEntrada.Length; i++)
            {
                if (i == posicao0) continue;
                vtSaida[j++] = vtEntrada[i];
            }
            return vtSaida;
        }
        #endregion
    }
}
