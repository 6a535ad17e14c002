using System;

namespace QualaLor
{
    /// <summary>
    /// Uma linha de tabela com três células de texto, para DataGrid (as colunas se ligam a
    /// Str1 a Str3). Célula vazia é string.Empty.
    /// </summary>
    public class CLinha3
    {
        public string Str1 { get; set; }
        public string Str2 { get; set; }
        public string Str3 { get; set; }

        public CLinha3()
        {
            Str1 = string.Empty;
            Str2 = string.Empty;
            Str3 = string.Empty;
        }

        public CLinha3(string str1, string str2, string str3)
        {
            Str1 = str1;
            Str2 = str2;
            Str3 = str3;
        }

        /// <summary>
        /// Cada valor da tupla escrito com o formato C# da sua coluna (por exemplo "F2"):
        /// strsFormatosCS precisa de 3 formatos.
        /// </summary>
        public CLinha3(string[] strsFormatosCS, Tuple<double, double, double> tupla3RValoresColunas)
        {
            Str1 = tupla3RValoresColunas.Item1.ToString(strsFormatosCS[0]);
            Str2 = tupla3RValoresColunas.Item2.ToString(strsFormatosCS[1]);
            Str3 = tupla3RValoresColunas.Item3.ToString(strsFormatosCS[2]);
        }

        /// <summary>
        /// As células na ordem das colunas.
        /// </summary>
        public static string[] STRS(CLinha3 linha)
        {
            return new string[] { linha.Str1, linha.Str2, linha.Str3 };
        }
    }
}
