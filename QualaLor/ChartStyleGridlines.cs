using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using System.Windows.Shapes;

namespace QualaLor
{
    /// <summary>
    /// Estilo de um gráfico 2D WPF desenhado em dois Canvas: CanvasText recebe os valores dos eixos e
    /// CanvasChart, posicionado dentro dele, recebe a moldura, as linhas de grade, as marcas e os dados.
    /// </summary>
    public class ChartStyleGridlines
    {
        public enum GridlinePatternEnum
        {
            SolidLine,
            Dot
        }

        public Canvas CanvasChart { get; set; }
        public Canvas CanvasText { get; set; }
        /// <summary>
        /// O mesmo Canvas de CanvasChart.
        /// </summary>
        public Canvas ChartCanvas { get => CanvasChart; set => CanvasChart = value; }
        /// <summary>
        /// O mesmo Canvas de CanvasText.
        /// </summary>
        public Canvas TextCanvas { get => CanvasText; set => CanvasText = value; }
        public string Title { get; set; }
        public string XLabel { get; set; }
        public string YLabel { get; set; }
        public double Xmin { get; set; } = 0;
        public double Xmax { get; set; } = 10;
        public double XTick { get; set; } = 1;
        public double Ymin { get; set; } = 0;
        public double Ymax { get; set; } = 10;
        public double YTick { get; set; } = 1;
        public GridlinePatternEnum GridlinePattern { get; set; } = GridlinePatternEnum.SolidLine;
        public Brush GridlineColor { get; set; } = Brushes.LightGray;

        /// <summary>
        /// [pixel] X: afastamento dos valores de Y em relação ao eixo; Y: altura reservada abaixo do eixo X;
        /// Z: distância extra à esquerda do eixo Y; W: margem à direita.
        /// </summary>
        private readonly Point4D ptr4dDeltaDBEW = new Point4D(15, 15, 15, 5);
        /// <summary>
        /// Formatos dos valores de X e de Y.
        /// </summary>
        private readonly string[] strsFormatosXY = { string.Empty, string.Empty };

        public ChartStyleGridlines()
        {
        }

        /// <summary>
        /// Incrementos (marcas) em X e Y.
        /// </summary>
        public ChartStyleGridlines(Point ptr2dIncrementosXY)
        {
            XTick = ptr2dIncrementosXY.X;
            YTick = ptr2dIncrementosXY.Y;
        }

        public ChartStyleGridlines(Point4D ptr4dDeltaDBEW)
        {
            this.ptr4dDeltaDBEW = ptr4dDeltaDBEW;
        }

        public ChartStyleGridlines(Point4D ptr4dDeltaDBEW, ChartAxisTitles sz2dFormatosXY)
        {
            this.ptr4dDeltaDBEW = ptr4dDeltaDBEW;
            strsFormatosXY = new string[] { sz2dFormatosXY.STRColunas, sz2dFormatosXY.STRLinhas };
        }

        /// <summary>
        /// Posiciona e dimensiona CanvasChart dentro de CanvasText (que precisa ter Width e Height),
        /// desenha a moldura, as linhas de grade, as marcas e os valores dos eixos e escreve o título e
        /// os rótulos nos TextBlocks. XTick e YTick devem ser positivos.
        /// </summary>
        public void AddChartStyle(TextBlock textBlockTitle, TextBlock textBlockXLabel, TextBlock textBlockYLabel)
        {
            // Metade da largura do maior valor de X fica livre à direita.
            Size size = Mede(Xmax.ToString(strsFormatosXY[0]));
            double dblDeltaRight = size.Width / 2;
            double dblDeltaBottom = ptr4dDeltaDBEW.Y;

            // A largura do maior valor de Y define o espaço à esquerda.
            double dblWidthYLabel = 0;
            for (double y = Ymin; y <= Ymax; y += YTick)
            {
                size = Mede(y.ToString(strsFormatosXY[1]));
                if (dblWidthYLabel < size.Width) dblWidthYLabel = size.Width;
            }
            double dblDeltaLeft = dblWidthYLabel + ptr4dDeltaDBEW.Z;

            Canvas.SetLeft(CanvasChart, dblDeltaLeft);
            Canvas.SetBottom(CanvasChart, dblDeltaBottom);
            CanvasChart.Width = System.Math.Max(0, CanvasText.Width - dblDeltaLeft - System.Math.Max(ptr4dDeltaDBEW.W, dblDeltaRight));
            CanvasChart.Height = System.Math.Max(0, CanvasText.Height - dblDeltaBottom - size.Height / 2);

            // Moldura
            CanvasChart.Children.Add(new Rectangle { Stroke = Brushes.Black, Width = CanvasChart.Width, Height = CanvasChart.Height });

            // Linhas de grade verticais e horizontais, sem cobrir a moldura
            for (double x = Xmin + XTick; x < Xmax; x += XTick)
                AdicionaLinhaGrade(NormalizePoint(new Point(x, Ymin)), NormalizePoint(new Point(x, Ymax)));
            for (double y = Ymin + YTick; y < Ymax; y += YTick)
                AdicionaLinhaGrade(NormalizePoint(new Point(Xmin, y)), NormalizePoint(new Point(Xmax, y)));

            // Marcas e valores de X, centrados nas marcas, abaixo do eixo
            for (double x = Xmin; x <= Xmax; x += XTick)
            {
                Point pt = NormalizePoint(new Point(x, Ymin));
                CanvasChart.Children.Add(new Line { Stroke = Brushes.Black, X1 = pt.X, Y1 = pt.Y, X2 = pt.X, Y2 = pt.Y - 5 });
                TextBlock tb = new TextBlock { Text = x.ToString(strsFormatosXY[0]) };
                size = Mede(tb);
                CanvasText.Children.Add(tb);
                Canvas.SetLeft(tb, dblDeltaLeft + pt.X - size.Width / 2);
                Canvas.SetTop(tb, CanvasText.Height - dblDeltaBottom + 2);
            }

            // Marcas e valores de Y, alinhados à direita, à esquerda do eixo
            for (double y = Ymin; y <= Ymax; y += YTick)
            {
                Point pt = NormalizePoint(new Point(Xmin, y));
                CanvasChart.Children.Add(new Line { Stroke = Brushes.Black, X1 = pt.X, Y1 = pt.Y, X2 = pt.X + 5, Y2 = pt.Y });
                TextBlock tb = new TextBlock { Text = y.ToString(strsFormatosXY[1]), TextAlignment = TextAlignment.Right };
                size = Mede(tb);
                CanvasText.Children.Add(tb);
                Canvas.SetLeft(tb, dblDeltaLeft - ptr4dDeltaDBEW.X / 3 - size.Width);
                Canvas.SetTop(tb, CanvasText.Height - dblDeltaBottom - CanvasChart.Height + pt.Y - size.Height / 2);
            }

            textBlockTitle.Text = Title;
            textBlockXLabel.Text = XLabel;
            textBlockYLabel.Text = YLabel;
        }

        /// <summary>
        /// Converte um ponto de dados em pixels do CanvasChart: Xmin vai a 0 e Xmax à largura; Ymin vai à
        /// altura e Ymax a 0, pois o Y da tela cresce para baixo.
        /// </summary>
        public Point NormalizePoint(Point ptr2d) =>
            ChartStyleUserControlXuGrafico2D.PontoNormalizado(CanvasChart, ptr2d.X, ptr2d.Y, Xmin, Ymin, Xmax, Ymax);

        private void AdicionaLinhaGrade(Point ptr2dInicio, Point ptr2dFim)
        {
            Line gridline = new Line
            {
                Stroke = GridlineColor,
                StrokeThickness = 1,
                X1 = ptr2dInicio.X,
                Y1 = ptr2dInicio.Y,
                X2 = ptr2dFim.X,
                Y2 = ptr2dFim.Y
            };
            if (GridlinePattern == GridlinePatternEnum.Dot)
                gridline.StrokeDashArray = new DoubleCollection(new[] { 1.0, 2 });
            CanvasChart.Children.Add(gridline);
        }

        private static Size Mede(string str) => Mede(new TextBlock { Text = str });

        private static Size Mede(TextBlock tb)
        {
            tb.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
            return tb.DesiredSize;
        }
    }
}
