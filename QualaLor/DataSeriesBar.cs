using System.Windows.Media;
using System.Windows.Shapes;

namespace QualaLor
{
    /// <summary>
    /// Série de barras: cada ponto de LineSeries dá o centro (X) e a altura (Y) de uma barra.
    /// </summary>
    public class DataSeriesBar
    {
        public Polyline LineSeries { get; set; } = new Polyline();
        public Brush BorderColor { get; set; } = Brushes.Black;
        public Brush FillColor { get; set; } = Brushes.Black;
        /// <summary>
        /// Largura das barras em unidades de X.
        /// </summary>
        public double BarWidth { get; set; } = 1;
    }
}
