using System;

namespace QualaLor
{
    /// <summary>
    /// Uma linha de tabela com duas células de texto, para DataGrid (as colunas se ligam a
    /// Str1 a Str2). Célula vazia é string.Empty.
    /// </summary>
    public class CLinha2
    {
        public string Str1 { get; set; }
        public string Str2 { get; set; }

        public CLinha2()
        {
            Str1 = string.Empty;
            Str2 = string.Empty;
        }

        public CLinha2(string str1, string str2)
        {
            Str1 = str1;
            Str2 = str2;
        }

        /// <summary>
        /// Cada valor da tupla escrito com o formato C# da sua coluna (por exemplo "F2"):
        /// strsFormatosCS precisa de 2 formatos.
        /// </summary>
        public CLinha2(string[] strsFormatosCS, Tuple<double, double> tupla2RValoresColunas)
        {
            Str1 = tupla2RValoresColunas.Item1.ToString(strsFormatosCS[0]);
            Str2 = tupla2RValoresColunas.Item2.ToString(strsFormatosCS[1]);
        }

        /// <summary>
        /// As células na ordem das colunas.
        /// </summary>
        public static string[] STRS(CLinha2 linha)
        {
            return new string[] { linha.Str1, linha.Str2 };
        }
    }
}
