namespace QualaLor
{
    public partial class CForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Gráficos WinForms (System.Windows.Forms.DataVisualization) compartilhados pelas janelas.
        /// </summary>
        public static CChartWF graficosWF { get { return graficosWFCriado ?? (graficosWFCriado = new CChartWF()); } set { graficosWFCriado = value; } }
        private static CChartWF graficosWFCriado;
    }
}
