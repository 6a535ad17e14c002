using System.Windows.Media;
using System.Windows.Shapes;

namespace QualaLor
{
    /// <summary>
    /// Uma série de dados de um gráfico 2D WPF: os pontos ficam em LineSeries e são desenhados como
    /// polilinha com a cor e a espessura da série.
    /// </summary>
    public class DataSeries
    {
        public Polyline LineSeries { get; set; } = new Polyline();
        public Brush LineColor { get; set; } = Brushes.Black;
        public double LineThickness { get; set; } = 1;
        /// <summary>
        /// Nome exibido na legenda; "Default Name" é trocado por "DataSeries" + posição ao desenhar.
        /// </summary>
        public string SeriesName { get; set; } = "Default Name";

        /// <summary>
        /// Aplica a cor e a espessura da série à polilinha.
        /// </summary>
        public void AddLinePattern()
        {
            LineSeries.Stroke = LineColor;
            LineSeries.StrokeThickness = LineThickness;
        }
    }
}
