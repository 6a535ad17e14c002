using System;

namespace QualaLor
{
    /// <summary>
    /// Uma linha de tabela com cinco células de texto, para DataGrid (as colunas se ligam a
    /// Str1 a Str5). Célula vazia é string.Empty.
    /// </summary>
    public class CLinha5
    {
        public string Str1 { get; set; }
        public string Str2 { get; set; }
        public string Str3 { get; set; }
        public string Str4 { get; set; }
        public string Str5 { get; set; }

        public CLinha5()
        {
            Str1 = string.Empty;
            Str2 = string.Empty;
            Str3 = string.Empty;
            Str4 = string.Empty;
            Str5 = string.Empty;
        }

        /// <summary>
        /// Cada valor da tupla escrito com o formato C# da sua coluna (por exemplo "F2"):
        /// strsFormatosCS precisa de 5 formatos.
        /// </summary>
        public CLinha5(string[] strsFormatosCS, Tuple<double, double, double, double, double> tupla5RValoresColunas)
        {
            Str1 = tupla5RValoresColunas.Item1.ToString(strsFormatosCS[0]);
            Str2 = tupla5RValoresColunas.Item2.ToString(strsFormatosCS[1]);
            Str3 = tupla5RValoresColunas.Item3.ToString(strsFormatosCS[2]);
            Str4 = tupla5RValoresColunas.Item4.ToString(strsFormatosCS[3]);
            Str5 = tupla5RValoresColunas.Item5.ToString(strsFormatosCS[4]);
        }
    }
}
