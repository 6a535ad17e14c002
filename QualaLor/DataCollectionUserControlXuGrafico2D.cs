using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using Caliburn.Micro;

namespace QualaLor
{
    /// <summary>
    /// Holds and draws the line series of one UserControlXuGrafico2D. It also hands bar, stem and
    /// stair collections their chart style.
    /// </summary>
    public class DataCollectionUserControlXuGrafico2D
    {
        public List<DataSeriesUserControlXuGrafico2D> DataList { get; set; } // lista de séries de dados
        private readonly UserControlXuGrafico2D lcc;
        private readonly ChartStyleUserControlXuGrafico2D cs;

        public DataCollectionUserControlXuGrafico2D(UserControlXuGrafico2D lcc)
        {
            DataList = new List<DataSeriesUserControlXuGrafico2D>();
            this.lcc = lcc;
            // Taken at construction, so lcc.ControlChartStyle must already exist at that point.
            cs = lcc.ControlChartStyle;
        }

        /// <summary>
        /// Adiciona a série de dados x e y com desenho de linha no canvas.
        /// </summary>
        public void AddLine() => AddLine(new Point4D(15, 15, 15, 5), new[] {"F2", "F3"});

        /// <summary>
        /// Adiciona a série de dados x e y com desenho de linha no canvas.
        /// </summary>
        /// <param name="ptr4dOffsetDBEW">[m]Afastamento em Left do eixo Y do gráfico em relação ao valor do dado dlbXmin; [m]Afastamento em Bottom do eixo X do gráfico em relação ao valor do dado dblYmin; [m]Distância entre canvasChart.Left e "zero" do eixo Y do gráfico 2D; [m]Distância entre canvasChart.Right e "zero" do eixo Y do gráfico 2D</param>
        /// <param name="strsFormatosXY">Formatos a serem aplicados aos números das grandezas de X e Y</param>
        public void AddLine(Point4D ptr4dOffsetDBEW, string[] strsFormatosXY)
        {
            // Only the first series is drawn. An empty DataList throws
            // ArgumentOutOfRangeException.
            var data = DataList[0];

            if (data.SeriesName == "Default Name")
                data.SeriesName = "DataSeries" + 0.ToString();

            data.AddLinePattern();

            lcc.AtualizaGrafico();

            // add data series on the canvas
            lcc.canvasChart.Children.Add(data.LineSeries);

            // Runs after the series is added, so the frame, gridlines and labels are added after
            // it; it also sets canvasChart's size, which the normalisation below divides by.
            cs.AddChartStyle(ptr4dOffsetDBEW, strsFormatosXY);

            // The loop below overwrites the series points with canvas pixels. Points must be data
            // coordinates on entry and pass through only once.
            //Normaliza os pontos da série alterando o array da série de dados.
            for (var i = 0; i < data.LineSeries.Points.Count; i++)
                data.LineSeries.Points[i] =
                    PontoNormalizado(lcc.canvasChart, data.LineSeries.Points[i], new Point(lcc.Xmin, lcc.Ymin), new Point(lcc.Xmax, lcc.Ymax));
        }

        /// <summary>
        /// Adiciona a série de dados x e y com desenho de linha no canvas.
        /// </summary>
        /// <param name="ptr4dDeltaDBEW">[m]Afastamento em Left do eixo Y do gráfico em relação ao valor do dado dlbXmin; [m]Afastamento em Bottom do eixo X do gráfico em relação ao valor do dado dblYmin; [m]Distância entre canvasChart.Left e "zero" do eixo Y do gráfico 2D; [m]Distância entre canvasChart.Right e "zero" do eixo Y do gráfico 2D</param>
        /// <param name="sz2dFormatosXY">Formatos a serem aplicados aos números das grandezas de X e Y</param>
        public void AddLine(Point4D ptr4dDeltaDBEW, ChartAxisTitles sz2dFormatosXY) => AddLine(ptr4dDeltaDBEW, sz2dFormatosXY.ToArray1DString());

        /// <summary>
        /// Adiciona as séries de dados x e y com desenho de linha no canvas.
        /// </summary>
        public void AddLines() => AddLines(new Point4D(15, 15, 15, 5), new[] {"F2", "F3"});

        /// <summary>
        /// Adiciona as séries de dados x e y com desenho de linha no canvas.
        /// <para>Cada Figura tem suas próprias configurações. Esse método não faz uma referência para todas as Figuras criadas.</para>
        /// </summary>
        /// <param name="ptr4dDeltaDBEW">[m]Afastamento em Left do eixo Y do gráfico em relação ao valor do dado dlbXmin; [m]Afastamento em Bottom do eixo X do gráfico em relação ao valor do dado dblYmin; [m]Distância entre canvasChart.Left e "zero" do eixo Y do gráfico 2D; [m]Distância entre canvasChart.Right e "zero" do eixo Y do gráfico 2D</param>
        /// <param name="strsFormatosXY">Formatos a serem aplicados aos números das grandezas de X e Y</param>
        public void AddLines(Point4D ptr4dDeltaDBEW, string[] strsFormatosXY)
        {
            // Runs first because it sets canvasChart.Width and Height, which the normalisation
            // below divides by.
            lcc.ControlChartStyle.AddChartStyle(ptr4dDeltaDBEW, strsFormatosXY);
            // update chart style before adding chart data (change in AddChartStyle method)

            var iSerie = 0;
            // Each series is normalised in place, and its LineSeries joins canvasChart. A WPF
            // element takes only one parent, so drawing the same list twice throws
            // InvalidOperationException.
            foreach (var data in DataList)
            {
                if (data.SeriesName == "Default Name")
                {
                    // Names follow list position, so an unnamed third series becomes DataSeries2
                    // even when earlier series kept their own names.
                    data.SeriesName = "DataSeries" + iSerie.ToString();
                }

                data.AddLinePattern();

                //Normaliza os pontos da série alterando o array da série de dados.
                for (var i = 0; i < data.LineSeries.Points.Count; i++)
                    data.LineSeries.Points[i] = 
                        PontoNormalizado(lcc.canvasChart, data.LineSeries.Points[i], new Point(lcc.Xmin, lcc.Ymin), new Point(lcc.Xmax, lcc.Ymax));

                // add data series on the canvas
                lcc.canvasChart.Children.Add(data.LineSeries);

                iSerie++;
            }
        }
        /// <summary>
        /// Adiciona as séries de dados x e y com desenho de linha no canvas.
        /// <para>Cada Figura tem suas próprias configurações. Esse método não faz uma referência para todas as Figuras criadas.</para>
        /// </summary>
        /// <param name="ptr4dDeltaDBEW">[m]Afastamento em Left do eixo Y do gráfico em relação ao valor do dado dlbXmin; [m]Afastamento em Bottom do eixo X do gráfico em relação ao valor do dado dblYmin; [m]Distância entre canvasChart.Left e "zero" do eixo Y do gráfico 2D; [m]Distância entre canvasChart.Right e "zero" do eixo Y do gráfico 2D</param>
        /// <param name="sz2dFormatosXY">Formatos a serem aplicados aos números das grandezas de X e Y</param>
        public void AddLines(Point4D ptr4dDeltaDBEW, ChartAxisTitles sz2dFormatosXY)
        {
            // STRColunas becomes the X format and STRLinhas the Y format, matching the [0]/[1]
            // order that AddChartStyle reads.
            AddLines(ptr4dDeltaDBEW, new string[] { sz2dFormatosXY.STRColunas, sz2dFormatosXY.STRLinhas });
        }
        /// <summary>
        /// The three chart methods differ only in the collection they hand the style to. Each
        /// builds a ChartStyleGridlines from the control's current settings with dotted black
        /// gridlines, draws it, then lets the collection draw with it.
        /// </summary>
        public void AddChartHist(Point4D ptr4dDeltaDBEW, ChartAxisTitles sz2dFormatosXY, DataCollectionBar dcb)
        {
            lcc.AtualizaGrafico();
            var cs = new ChartStyleGridlines(ptr4dDeltaDBEW, sz2dFormatosXY)
            {
                CanvasChart = lcc.canvasChart,
                CanvasText = lcc.canvasText,
                Title = lcc.Title,
                XLabel = lcc.XLabel,
                YLabel = lcc.YLabel,
                Xmin = lcc.Xmin,
                Xmax = lcc.Xmax,
                XTick = lcc.XTick,
                Ymin = lcc.Ymin,
                Ymax = lcc.Ymax,
                YTick = lcc.YTick,
                GridlinePattern = ChartStyleGridlines.GridlinePatternEnum.Dot,
                GridlineColor = Brushes.Black
            };
            
            cs.AddChartStyle(lcc.textBlockTitle, lcc.textBlockX, lcc.textBlockY);
            dcb.AddBars(cs);
        }
        public void AddChartBarrasVerticais(Point4D ptr4dDeltaDBEW, ChartAxisTitles sz2dFormatosXY, DataCollectionStem dcs)
        {
            lcc.AtualizaGrafico();
            var cs = new ChartStyleGridlines(ptr4dDeltaDBEW, sz2dFormatosXY)
            {
                CanvasChart = lcc.canvasChart,
                CanvasText = lcc.canvasText,
                Title = lcc.Title,
                XLabel = lcc.XLabel,
                YLabel = lcc.YLabel,
                Xmin = lcc.Xmin,
                Xmax = lcc.Xmax,
                XTick = lcc.XTick,
                Ymin = lcc.Ymin,
                Ymax = lcc.Ymax,
                YTick = lcc.YTick,
                GridlinePattern = ChartStyleGridlines.GridlinePatternEnum.Dot,
                GridlineColor = Brushes.Black
            };
            
            cs.AddChartStyle(lcc.textBlockTitle, lcc.textBlockX, lcc.textBlockY);
            dcs.AddStems(cs);
        }
        public void AddChartDegraus(Point4D ptr4dDeltaDBEW, ChartAxisTitles sz2dFormatosXY, DataCollectionStairstep dcss)
        {
            lcc.AtualizaGrafico();
            var cs = new ChartStyleGridlines(ptr4dDeltaDBEW, sz2dFormatosXY)
            {
                CanvasChart = lcc.canvasChart,
                CanvasText = lcc.canvasText,
                Title = lcc.Title,
                XLabel = lcc.XLabel,
                YLabel = lcc.YLabel,
                Xmin = lcc.Xmin,
                Xmax = lcc.Xmax,
                XTick = lcc.XTick,
                Ymin = lcc.Ymin,
                Ymax = lcc.Ymax,
                YTick = lcc.YTick,
                GridlinePattern = ChartStyleGridlines.GridlinePatternEnum.Dot,
                GridlineColor = Brushes.Black
            };
            
            cs.AddChartStyle(lcc.textBlockTitle, lcc.textBlockX, lcc.textBlockY);
            dcss.AddStairstep(cs);
        }
        
        /// <summary>
        ///  Normaliza os dados para serem colocados no canvas no estilo matemático
        /// </summary>
        /// <param name="ptr2d">Ponto que se está normalizando (não normalizado)</param>
        /// <param name="ptr2dMin">Posição mínima do eixo do gráfico</param>
        /// <param name="ptr2dMax">Posição máxima do eixo do gráfico</param>
        /// <returns></returns>
        public static Point PontoNormalizado(System.Windows.Controls.Canvas canvas, Point ptr2d, Point ptr2dMin, Point ptr2dMax)
        {
            // Uses the same mapping as the gridlines and ticks, so series points line up with
            // them.
            var nxReturn = ChartStyleUserControlXuGrafico2D.XNormalize(canvas, ptr2d.X, ptr2dMin.X, ptr2dMax.X);
            var nyReturn = ChartStyleUserControlXuGrafico2D.YNormalize(canvas, ptr2d.Y, ptr2dMin.Y, ptr2dMax.Y);
            return new Point(nxReturn, nyReturn);
        }
    }
}
