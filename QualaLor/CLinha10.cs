namespace QualaLor
{
    /// <summary>
    /// Uma linha de tabela com dez células de texto, para DataGrid (as colunas se ligam a
    /// Str01 a Str10). Célula vazia é string.Empty.
    /// </summary>
    public class CLinha10
    {
        public string Str01 { get; set; }
        public string Str02 { get; set; }
        public string Str03 { get; set; }
        public string Str04 { get; set; }
        public string Str05 { get; set; }
        public string Str06 { get; set; }
        public string Str07 { get; set; }
        public string Str08 { get; set; }
        public string Str09 { get; set; }
        public string Str10 { get; set; }

        public CLinha10()
        {
            Str01 = string.Empty;
            Str02 = string.Empty;
            Str03 = string.Empty;
            Str04 = string.Empty;
            Str05 = string.Empty;
            Str06 = string.Empty;
            Str07 = string.Empty;
            Str08 = string.Empty;
            Str09 = string.Empty;
            Str10 = string.Empty;
        }
    }
}
