using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using System.Windows.Shapes;
using System.Windows.Media.TextFormatting;
using Caliburn.Micro;

namespace QualaLor
{
    /// <summary>
    /// Draws the frame, gridlines, tick marks and tick values of a UserControlXuGrafico2D. It sizes
    /// canvasChart inside canvasText from the measured label sizes.
    /// </summary>
    public class ChartStyleUserControlXuGrafico2D
    {
        // define the gridlines style of the chart
        public enum GridlinePatternEnum
        {
            /// <summary>
            /// Values start at 1, so default(GridlinePatternEnum), which is 0, matches no case in
            /// AddLinePattern and draws solid.
            /// </summary>
            Solid = 1,
            Dash = 2,
            Dot = 3,
            DashDot = 4,
        }

        // variables of chart style object
        private double Xmin, Xmax, Ymin, Ymax;
        private string Title, XLabel, YLabel;
        private double XTick, YTick;
        private bool IsXGrid, IsYGrid;
        private Brush GridlineColor;
        private GridlinePatternEnum GridlinePattern;
        /// <summary>
        /// Reassigned for every gridline, because a WPF element can have only one parent and
        /// AddLinePattern styles whatever this field holds.
        /// </summary>
        private Line gridline = new Line();
        private readonly UserControlXuGrafico2D lcc;
        private readonly Canvas canvasText;
        private readonly Canvas canvasChart;

        public ChartStyleUserControlXuGrafico2D(UserControlXuGrafico2D lcc)
        {
            this.lcc = lcc;
            canvasText = lcc.canvasText;
            canvasChart = lcc.canvasChart;
            // Loads the settings now so the fields hold values before the first draw.
            UpdateChartStyle();
        }

        /// <summary>
        /// Update the variables with the values of the same properties of the LineChart object that defines the canvas chart.
        /// <para>LineChart.ChartStyle.UpdateStyle()</para>
        /// </summary>
        public void UpdateChartStyle()
        {
            Xmin = lcc.Xmin;
            Xmax = lcc.Xmax;
            Ymin = lcc.Ymin;
            Ymax = lcc.Ymax;
            XTick = lcc.XTick;
            YTick = lcc.YTick;
            Title = lcc.Title;
            XLabel = lcc.XLabel;
            YLabel = lcc.YLabel;
            IsXGrid = lcc.IsXGrid;
            IsYGrid = lcc.IsYGrid;
            GridlineColor = lcc.GridlineColor;
            GridlinePattern = lcc.GridlinePattern;
        }

        /// <summary>
        /// Add all styles to the canvas chart.
        /// </summary>
        public void AddChartStyle(Point4D ptr4dDeltaDBEW, string[] strsFormatosXY)
        {
            // Reread here so that changes made on the control since construction take effect.
            UpdateChartStyle();

            // Cria um texto para ver o seu tamanho e calcular o tamanho de Xmax
            var txtbTest = new TextBlock
            {
                Text = Xmax.ToString(strsFormatosXY[0])
            };
            // An infinite available size gives the natural, unwrapped text size.
            txtbTest.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
            var size = txtbTest.DesiredSize;

            // strsFormatosXY needs at least two entries: [0] formats X values and [1] formats Y
            // values. Half the Xmax label width is kept for placing the Y labels below.
            double dblDeltaRight = size.Width / 2,
                dblDeltaBottom = ptr4dDeltaDBEW.Y,
                dblWidthYLabel = 0;

            //Calcula o tamanho da string maior dentre os números exibidos.
            for (var y = Ymin; y <= Ymax; y = y + YTick)
            {
                // YTick must be positive or this loop never ends. Afterwards, size holds the last
                // Y label measured, and the height calculation below uses it.
                txtbTest = new TextBlock
                {
                    Text = y.ToString(strsFormatosXY[1]),
                    TextAlignment = TextAlignment.Right
                }; // texto a ser desenhado
                txtbTest.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
                size = txtbTest.DesiredSize;

                if (dblWidthYLabel < size.Width)
                    dblWidthYLabel = size.Width;
            }

            double dblDeltaLeft = dblWidthYLabel;

            // Define as propriedades do canvasChart
            Canvas.SetLeft(canvasChart, dblDeltaLeft + ptr4dDeltaDBEW.Z); // ptr4dDeltaDBEW (Esquerda: distância da margem esquerda até os valores de y). (Direita: apenas define uma margem entre o local de puxar o gráfico e a borda do gráfico).
            Canvas.SetBottom(canvasChart, dblDeltaBottom);
            // Example: canvasText 400 wide, widest Y label 30, Z 15 and W 5 give a plot area 350
            // wide.
            canvasChart.Width = canvasText.Width - dblDeltaLeft - ptr4dDeltaDBEW.Z - ptr4dDeltaDBEW.W;
            // Leaves half a label height above the plot area, so the Ymax label, centred on its
            // tick, stays inside canvasText.
            canvasChart.Height = canvasText.Height - dblDeltaBottom - size.Height / 2;

            //Desenha o quadro do canvasChart
            var rect = new Rectangle
            {
                Stroke = Brushes.Black, Width = canvasChart.Width, Height = canvasChart.Height
            };
            // The frame has the plot area's size and sits at its origin.
            canvasChart.Children.Add(rect);

            // Desenha os gridlines na vertical
            if (IsYGrid)
                for (var x = Xmin + XTick; x < Xmax; x = x + XTick)
                {
                    // Gridlines start one tick in and stop before the end, so they never cover the
                    // frame edges.
                    gridline = new Line();
                    AddLinePattern();

                    // Normaliza os pontos do grid
                    var ptr2dNormalized = PontoNormalizado(canvasChart, x, Ymin, Xmin, Ymin, Xmax, Ymax);
                    gridline.X1 = ptr2dNormalized.X;
                    gridline.Y1 = ptr2dNormalized.Y;
                    ptr2dNormalized = PontoNormalizado(canvasChart, x, Ymax, Xmin, Ymin, Xmax, Ymax);
                    gridline.X2 = ptr2dNormalized.X;
                    gridline.Y2 = ptr2dNormalized.Y;
                    canvasChart.Children.Add(gridline);
                }

            // Desenha os gridlines na horizontal
            if (IsXGrid)
                for (var y = Ymin + YTick; y < Ymax; y = y + YTick)
                {
                    gridline = new Line();
                    AddLinePattern();

                    // Ponto normalizado
                    var ptr2dNormalized = PontoNormalizado(canvasChart, Xmin, y, Xmin, Ymin, Xmax, Ymax);
                    gridline.X1 = ptr2dNormalized.X;
                    gridline.Y1 = ptr2dNormalized.Y;
                    ptr2dNormalized = PontoNormalizado(canvasChart, Xmax, y, Xmin, Ymin, Xmax, Ymax);
                    gridline.X2 = ptr2dNormalized.X;
                    gridline.Y2 = ptr2dNormalized.Y;
                    canvasChart.Children.Add(gridline);
                }

            // desenha os indicadores e os valores em X
            for (var x = Xmin; x <= Xmax; x = x + XTick)
            {
                // Ponto normalizado, indicador X
                var ptr2dNormalized = PontoNormalizado(canvasChart, x, Ymin, Xmin, Ymin, Xmax, Ymax);
                var indicator = new Line
                {
                    Stroke = Brushes.Black,
                    X1 = ptr2dNormalized.X,
                    Y1 = ptr2dNormalized.Y,
                    X2 = ptr2dNormalized.X,
                    Y2 = ptr2dNormalized.Y - 5
                };
                canvasChart.Children.Add(indicator);

                // Tamanho do texto do valor de X
                txtbTest = new TextBlock(); // texto teste a ser desenhado
                txtbTest.Text = x.ToString(strsFormatosXY[0]);
                txtbTest.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
                var szTextX = txtbTest.DesiredSize;

                //variável do texto Xvalue que captura o texto feito no textblock
                var txtbTextoX = txtbTest;
                //Adiciona o texto em canvasText
                canvasText.Children.Add(txtbTextoX);
                // Labels go into canvasText, so the chart X is shifted by the Y label width plus
                // Z. Each label is centred on its tick.
                Canvas.SetLeft(txtbTextoX,
                    dblDeltaLeft + ptr4dDeltaDBEW.Z + ptr2dNormalized.X - szTextX.Width / 2);
                // The plot area's top sits half a label height below canvasText's top. Adding half
                // the label height therefore puts the label's top on the plot area's bottom edge
                // when label heights match.
                Canvas.SetTop(txtbTextoX, ptr2dNormalized.Y + szTextX.Height / 2);
            }

            // Desenha os indicadores em Y
            for (var y = Ymin; y <= Ymax; y = y + YTick)
            {
                var ptr2dNormalized = PontoNormalizado(canvasChart, Xmin, y, Xmin, Ymin, Xmax, Ymax);
                var indicator = new Line
                {
                    Stroke = Brushes.Black,
                    X1 = ptr2dNormalized.X,
                    Y1 = ptr2dNormalized.Y,
                    X2 = ptr2dNormalized.X + 5,
                    Y2 = ptr2dNormalized.Y
                };
                canvasChart.Children.Add(indicator);

                // Tamanho do texto do valor de Y
                var txtbTextoY = new TextBlock(); // texto a ser desenhado
                txtbTextoY.Text = y.ToString(strsFormatosXY[1]);
                txtbTextoY.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
                var szTextoY = txtbTextoY.DesiredSize;

                //Adiciona o valor no canvas
                canvasText.Children.Add(txtbTextoY);
                // Measured from canvasText's right edge, so this depends on the canvasChart.Width
                // set above.
                Canvas.SetRight(txtbTextoY, canvasChart.Width + dblDeltaRight + ptr4dDeltaDBEW.X - szTextoY.Width / 2);
                // Because of the same half-label offset, setting the label's top at the chart Y
                // centres the label on its tick.
                Canvas.SetTop(txtbTextoY, ptr2dNormalized.Y);
            }
        }

        /// <summary>
        /// Cria estilo do gráfico de linhas 2D
        /// </summary>
        /// <param name="ptr4dDeltaDBEW">[m]Afastamento em Left do eixo Y do gráfico em relação ao valor do dado dlbXmin; [m]Afastamento em Bottom do eixo X do gráfico em relação ao valor do dado dblYmin; [m]Distância entre canvasChart.Left e "zero" do eixo Y do gráfico 2D; [m]Distância entre canvasChart.Right e "zero" do eixo Y do gráfico 2D</param>
        /// <param name="sz2dFormatosXY">Formatos a serem aplicados aos números das grandezas de X e Y</param>
        public void AddChartStyle(Point4D ptr4dDeltaDBEW, ChartAxisTitles sz2dFormatosXY) => AddChartStyle(ptr4dDeltaDBEW, sz2dFormatosXY.ToArray1DString());

        /// <summary>
        /// Styles the current gridline field, so a fresh Line must be assigned to it first. Dash
        /// lengths are multiples of StrokeThickness, here 1, so Dash draws 4 on and 3 off.
        /// </summary>
        public void AddLinePattern()
        {
            gridline.Stroke = GridlineColor;
            gridline.StrokeThickness = 1;

            // Solid, and any unmatched value, leaves StrokeDashArray unset, which draws a solid
            // line.
            switch (GridlinePattern)
            {
                case GridlinePatternEnum.Dash:
                    gridline.StrokeDashArray = new DoubleCollection(new[] {4.0, 3});
                    break;
                case GridlinePatternEnum.Dot:
                    gridline.StrokeDashArray = new DoubleCollection(new[] {1.0, 2});
                    break;
                case GridlinePatternEnum.DashDot:
                    gridline.StrokeDashArray = new DoubleCollection(new[] {4.0, 2, 1, 2});
                    break;
            }
        }

        /// <summary>
        /// Maps data coordinates to canvas pixels. canvas.Width and Height must be set first, since
        /// Canvas defaults them to NaN.
        /// </summary>
        public static Point PontoNormalizado(Canvas canvas, double x, double y, double xmin, double ymin, double xmax, double ymax)
        {
            var valorX = XNormalize(canvas, x, xmin, xmax);
            var valorY = YNormalize(canvas, y, ymin, ymax);
            return new Point(valorX, valorY);
        }
        /// <summary>
        /// xmin maps to 0 and xmax to Width. Example: a range of 0..10 on 200 px maps x = 2.5 to
        /// 50. Equal xmin and xmax divide by zero and give infinity or NaN, with no exception.
        /// </summary>
        public static double XNormalize(Canvas canvas, double x, double xmin, double xmax) => (x - xmin) * canvas.Width / (xmax - xmin);
        /// <summary>
        /// Flipped because canvas Y grows downward: ymin maps to Height and ymax to 0. Example: a
        /// range of 0..50 on 100 px maps y = 10 to 80.
        /// </summary>
        public static double YNormalize(Canvas canvas, double y, double ymin, double ymax) => canvas.Height - (y - ymin) * canvas.Height / (ymax - ymin);
    }
}
