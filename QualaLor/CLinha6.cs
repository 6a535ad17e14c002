namespace QualaLor
{
    /// <summary>
    /// Uma linha de tabela com seis células de texto, para DataGrid (as colunas se ligam a
    /// Str1 a Str6). Célula vazia é string.Empty.
    /// </summary>
    public class CLinha6
    {
        public string Str1 { get; set; }
        public string Str2 { get; set; }
        public string Str3 { get; set; }
        public string Str4 { get; set; }
        public string Str5 { get; set; }
        public string Str6 { get; set; }

        public CLinha6()
        {
            Str1 = string.Empty;
            Str2 = string.Empty;
            Str3 = string.Empty;
            Str4 = string.Empty;
            Str5 = string.Empty;
            Str6 = string.Empty;
        }

        /// <summary>
        /// As células na ordem das colunas.
        /// </summary>
        public static string[] STRS(CLinha6 linha)
        {
            return new string[] { linha.Str1, linha.Str2, linha.Str3, linha.Str4, linha.Str5, linha.Str6 };
        }
    }
}
