namespace QualaLor
{
    /// <summary>
    /// Quatro textos X, Y, Z e W: por exemplo, a legenda do diálogo e as mensagens de execução,
    /// padrão e fim de uma tarefa, ou os formatos de quatro colunas de uma tabela.
    /// DimensionNames4D é o mesmo tipo (alias em GlobalUsings.cs). Um texto não dado fica
    /// string.Empty.
    /// </summary>
    public class CSzs4D
    {
        public string STRX { get; set; }
        public string STRY { get; set; }
        public string STRZ { get; set; }
        public string STRW { get; set; }

        #region Construtores
        public CSzs4D(string strX, string strY) : this(strX, strY, string.Empty, string.Empty) { }

        public CSzs4D(string strX, string strY, string strZ) : this(strX, strY, strZ, string.Empty) { }

        public CSzs4D(string strX, string strY, string strZ, string strW)
        {
            STRX = strX;
            STRY = strY;
            STRZ = strZ;
            STRW = strW;
        }

        /// <summary>
        /// X e Y vêm de szs2d; Z e W ficam vazios.
        /// </summary>
        public CSzs4D(CSzs2D szs2dXY) : this(szs2dXY.STRColunas, szs2dXY.STRLinhas) { }

        /// <summary>
        /// X é strX, e Y, Z e W são os três textos de szs3d.
        /// </summary>
        public CSzs4D(string strX, CSzs3D szs3dYZW) : this(strX, szs3dYZW.STRColunas, szs3dYZW.STRLinhas, szs3dYZW.STRFatias) { }
        #endregion

        #region Conversões
        public string[] ToArray1DString()
        {
            return new string[] { STRX, STRY, STRZ, STRW };
        }

        public CListString ToCListString()
        {
            CListString listaSaida = new CListString();
            listaSaida.AddRange(ToArray1DString());
            return listaSaida;
        }

        /// <summary>
        /// Os três primeiros textos (X, Y, Z).
        /// </summary>
        public CSzs3D ToCSzs3D()
        {
            return new CSzs3D(STRX, STRY, STRZ);
        }
        #endregion
    }
}
