using System;

namespace QualaLor
{
    /// <summary>
    /// Uma linha de tabela com quatro células de texto, para DataGrid (as colunas se ligam a
    /// Str1 a Str4). Célula vazia é string.Empty.
    /// </summary>
    public class CLinha4
    {
        public string Str1 { get; set; }
        public string Str2 { get; set; }
        public string Str3 { get; set; }
        public string Str4 { get; set; }

        public CLinha4()
        {
            Str1 = string.Empty;
            Str2 = string.Empty;
            Str3 = string.Empty;
            Str4 = string.Empty;
        }

        public CLinha4(string str1, string str2, string str3, string str4)
        {
            Str1 = str1;
            Str2 = str2;
            Str3 = str3;
            Str4 = str4;
        }

        /// <summary>
        /// Cada valor da tupla escrito com o formato C# da sua coluna (por exemplo "F2"):
        /// strsFormatosCS precisa de 4 formatos.
        /// </summary>
        public CLinha4(string[] strsFormatosCS, Tuple<double, double, double, double> tupla4RValoresColunas)
        {
            Str1 = tupla4RValoresColunas.Item1.ToString(strsFormatosCS[0]);
            Str2 = tupla4RValoresColunas.Item2.ToString(strsFormatosCS[1]);
            Str3 = tupla4RValoresColunas.Item3.ToString(strsFormatosCS[2]);
            Str4 = tupla4RValoresColunas.Item4.ToString(strsFormatosCS[3]);
        }

        /// <summary>
        /// As células na ordem das colunas.
        /// </summary>
        public static string[] STRS(CLinha4 linha)
        {
            return new string[] { linha.Str1, linha.Str2, linha.Str3, linha.Str4 };
        }
    }
}
