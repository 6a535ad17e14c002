namespace QualaLor
{
    /// <summary>
    /// Uma linha de tabela WPF com a energia e três funções de distribuição acumulada (FDA1 a
    /// FDA3), já escritas como texto. As colunas do DataGrid se ligam a estas propriedades.
    /// </summary>
    public class CLinhaWPF4
    {
        public string Energia { get; set; }
        public string FDA1 { get; set; }
        public string FDA2 { get; set; }
        public string FDA3 { get; set; }
    }
}
