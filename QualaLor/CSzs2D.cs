using System.Collections;

namespace QualaLor
{
    /// <summary>
    /// Dois textos: títulos dos eixos X e Y de um gráfico, nomes de duas séries, formatos de duas
    /// colunas, ou um par chave/texto. ChartAxisTitles é o mesmo tipo (alias em
    /// GlobalUsings.cs). Um texto não dado fica string.Empty.
    /// </summary>
    public class CSzs2D
    {
        public string STRColunas { get; set; }
        public string STRLinhas { get; set; }

        #region Construtores
        public CSzs2D() : this(string.Empty, string.Empty) { }

        public CSzs2D(string strColunas, string strLinhas)
        {
            STRColunas = strColunas;
            STRLinhas = strLinhas;
        }
        #endregion

        #region Conversões
        public string[] ToArray1DString()
        {
            return new string[] { STRColunas, STRLinhas };
        }

        /// <summary>
        /// strFormato recebe STRColunas como {0} e STRLinhas como {1}.
        /// </summary>
        public string ToString_Format(string strFormato)
        {
            return CStringMistas.ToString_Format(strFormato, STRColunas, STRLinhas);
        }

        /// <summary>
        /// Um par por linha da lista (linhas CLinhaWF): STRColunas da coluna nColunas0 e
        /// STRLinhas da coluna nLinhas0, colunas indexadas de 0.
        /// </summary>
        public static CSzs2D[] ToArray1DSz2(ArrayList listaLinhasWF, int nColunas0, int nLinhas0)
        {
            CSzs2D[] vtszs2Saida = new CSzs2D[listaLinhasWF.Count];
            for (int i = 0; i < vtszs2Saida.Length; i++)
            {
                CLinhaWF linha = (CLinhaWF)listaLinhasWF[i];
                vtszs2Saida[i] = new CSzs2D(linha[nColunas0], linha[nLinhas0]);
            }
            return vtszs2Saida;
        }
        #endregion
    }
}
