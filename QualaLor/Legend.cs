using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace QualaLor
{
    /// <summary>
    /// Legenda de um gráfico 2D WPF: para cada série de uma DataCollection, um trecho de linha com o
    /// estilo da série e o seu nome, dentro de uma moldura desenhada no CanvasLegend.
    /// </summary>
    public class Legend
    {
        public enum LegendPositionEnum
        {
            NorthEast
        }

        public Canvas CanvasLegend { get; set; }
        /// <summary>
        /// O mesmo Canvas de CanvasLegend.
        /// </summary>
        public Canvas LegendCanvas { get => CanvasLegend; set => CanvasLegend = value; }
        public bool IsLegend { get; set; }
        public LegendPositionEnum LegendPosition { get; set; } = LegendPositionEnum.NorthEast;

        /// <summary>
        /// Desenha a legenda e a posiciona no canto do canvasChart indicado por LegendPosition, com
        /// CanvasLegend no mesmo sistema de coordenadas de canvasChart. Nada é feito sem séries ou
        /// com IsLegend falso.
        /// </summary>
        public void AddLegend(Canvas canvasChart, DataCollection dataCollection)
        {
            if (!IsLegend || dataCollection.DataList.Count < 1) return;

            const double dblMargem = 6, dblComprimentoLinha = 34, dblDeslocamento = 7;
            double dblLarguraTexto = 0, dblAlturaTexto = 0;
            foreach (DataSeries ds in dataCollection.DataList)
            {
                TextBlock tbTeste = new TextBlock { Text = ds.SeriesName };
                tbTeste.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
                if (dblLarguraTexto < tbTeste.DesiredSize.Width) dblLarguraTexto = tbTeste.DesiredSize.Width;
                if (dblAlturaTexto < tbTeste.DesiredSize.Height) dblAlturaTexto = tbTeste.DesiredSize.Height;
            }
            double dblLargura = 3 * dblMargem + dblComprimentoLinha + dblLarguraTexto;
            double dblAltura = dataCollection.DataList.Count * dblAlturaTexto + dblMargem;

            CanvasLegend.Children.Clear();
            CanvasLegend.Width = dblLargura;
            CanvasLegend.Height = dblAltura;
            CanvasLegend.Children.Add(new Rectangle { Stroke = Brushes.Black, Fill = Brushes.White, Width = dblLargura, Height = dblAltura });
            Panel.SetZIndex(CanvasLegend, 10);

            int n = 0;
            foreach (DataSeries ds in dataCollection.DataList)
            {
                double yLinha = dblMargem / 2 + (n + 0.5) * dblAlturaTexto;
                CanvasLegend.Children.Add(new Line
                {
                    Stroke = ds.LineColor,
                    StrokeThickness = ds.LineThickness,
                    X1 = dblMargem,
                    Y1 = yLinha,
                    X2 = dblMargem + dblComprimentoLinha,
                    Y2 = yLinha
                });
                TextBlock tb = new TextBlock { Text = ds.SeriesName };
                CanvasLegend.Children.Add(tb);
                Canvas.SetLeft(tb, 2 * dblMargem + dblComprimentoLinha);
                Canvas.SetTop(tb, yLinha - dblAlturaTexto / 2);
                n++;
            }

            // NorthEast: canto superior direito da área do gráfico. Dentro do próprio canvasChart a
            // posição é dada em coordenadas dele; noutro Canvas, pela direita e pelo topo; numa célula de
            // Grid sobreposta ao gráfico, pelo alinhamento.
            if (CanvasLegend.Parent == canvasChart)
            {
                Canvas.SetLeft(CanvasLegend, canvasChart.Width - dblLargura - dblDeslocamento);
                Canvas.SetTop(CanvasLegend, dblDeslocamento);
            }
            else
            {
                Canvas.SetRight(CanvasLegend, dblDeslocamento);
                Canvas.SetTop(CanvasLegend, dblDeslocamento);
                CanvasLegend.HorizontalAlignment = HorizontalAlignment.Right;
                CanvasLegend.VerticalAlignment = VerticalAlignment.Top;
            }
        }
    }
}
