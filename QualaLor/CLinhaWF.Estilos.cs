namespace QualaLor
{
    public partial class CLinhaWF
    {
        /// <summary>
        /// Estilos(ref dataGrid, strsNomesColunas) with the column names listed one by one.
        /// </summary>
        public static void Estilos(System.Windows.Forms.DataGrid dataGrid, params string[] strsNomesColunas)
            => Estilos(ref dataGrid, strsNomesColunas);
    }
}
