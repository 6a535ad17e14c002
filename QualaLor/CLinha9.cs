namespace QualaLor
{
    /// <summary>
    /// Uma linha de tabela com nove células de texto, para DataGrid (as colunas se ligam a
    /// Str1 a Str9). Célula vazia é string.Empty.
    /// </summary>
    public class CLinha9
    {
        public string Str1 { get; set; }
        public string Str2 { get; set; }
        public string Str3 { get; set; }
        public string Str4 { get; set; }
        public string Str5 { get; set; }
        public string Str6 { get; set; }
        public string Str7 { get; set; }
        public string Str8 { get; set; }
        public string Str9 { get; set; }

        public CLinha9()
        {
            Str1 = string.Empty;
            Str2 = string.Empty;
            Str3 = string.Empty;
            Str4 = string.Empty;
            Str5 = string.Empty;
            Str6 = string.Empty;
            Str7 = string.Empty;
            Str8 = string.Empty;
            Str9 = string.Empty;
        }

        /// <summary>
        /// As células na ordem das colunas.
        /// </summary>
        public static string[] STRS(CLinha9 linha)
        {
            return new string[] { linha.Str1, linha.Str2, linha.Str3, linha.Str4, linha.Str5, linha.Str6, linha.Str7, linha.Str8, linha.Str9 };
        }
    }
}
