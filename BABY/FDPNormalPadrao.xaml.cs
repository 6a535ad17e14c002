/*
 * Shows a window that plots a given point collection as a blue line over a gridded chart. The x
 * range comes from a supplied pair, and the y range is rounded up to a whole tick step. The
 * constructor stores the data and works out the axis limits and tick steps once. Each SizeChanged
 * of chartGrid then clears both canvases and calls AddChart, which rebuilds the series and the
 * grid style from those stored values. The context menu either saves the main grid as a PNG or
 * closes the window.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
// ==========================
//    N O V O S   U S I N G S
// ==========================
using QualaLor;

namespace BABY
{
    /// <summary>
    /// Lógica interna para FDPNormalPadrao.xaml
    /// </summary>
    public partial class FDPNormalPadrao : Window
    {

        ChartStyleGridlines     estiloDasLinhasDeGradeDosCharts;
        DataCollection          colecaoDeChartsDeLinha;
        DataSeries              chartDeLinha;
        PointCollection         colecaoPtr2dNP;
        
        /// <summary>
        /// Axis limits and tick steps are set once in the constructor and only read by AddChart on
        /// each redraw.
        /// </summary>
        double        ymax;
        double        xmin;
        double        xmax;
        double        dx;
        double        dy;
        uint          NAmostras;
        uint          NSubintervalos;


        public FDPNormalPadrao( PointCollection colecaoPtr2dNP,
                                Point           ptr2dLimitesX,
                                uint            NAmostras,
                                uint            NSubintervalos )
        {
            InitializeComponent();

            this.colecaoPtr2dNP = colecaoPtr2dNP;
            this.NAmostras = NAmostras;
            this.NSubintervalos = NSubintervalos;

            // The value CEstatistica.Maximo returns for the points is truncated to int, then
            // raised to the next multiple of the tick step below.
            int max = (int)CEstatistica.Maximo(this.colecaoPtr2dNP, false);
            // This is the y tick step, from integer division of uint values: 1000 samples in 10
            // subintervals gives 1000 / 20 = 50. If NAmostras is below 2·NSubintervalos the step
            // is 0, and the modulo in the loop throws DivideByZeroException.
            int incr = (int)(this.NAmostras / (2 * this.NSubintervalos));

            // Rounds max up to a multiple of incr so the top of the y axis falls on a tick: with
            // incr 50, a maximum of 137 becomes 150.
            while (max % incr != 0)
                max++;

            ymax = max;
            dy = incr;
            // The point's X is the lower x limit and its Y the upper one, with ten equal x ticks
            // between them, so -4 to 4 gives dx 0.8.
            xmin = ptr2dLimitesX.X;
            xmax = ptr2dLimitesX.Y;
            dx = (xmax - xmin) / 10;
        }

        private void chartGrid_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Keeps the text canvas the same size as the grid, then removes every child except the
            // one at index 0 from both canvases, so the new drawing does not stack on the previous
            // one.
            textCanvas.Width = chartGrid.ActualWidth;
            textCanvas.Height = chartGrid.ActualHeight;
            chartCanvas.Children.RemoveRange(1,
                chartCanvas.Children.Count - 1);
            textCanvas.Children.RemoveRange(1,
                textCanvas.Children.Count - 1);

            AddChart();
        }

        private void menuItemContextMenu_Click(object sender, RoutedEventArgs e)
        {
            MenuItem mi = sender as MenuItem;
            // Tag 0 saves a PNG of gridPrincipal; any other tag closes the window, and tag 2 also
            // shuts down the application.
            int tag = Convert.ToInt32(mi.Tag);

            if (tag == 0)
            {
                System.Windows.Forms.SaveFileDialog  saveFileDialog;
                
                saveFileDialog = CIO.CriaSaveFileDialogBMP(EnumImageFormat.PNG, "Salvar Imagem PNG Como...");
                
                // Cancelling the dialog returns without saving anything.
                if (saveFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    CIO.SalvaImagemDeControlePNG(gridPrincipal, saveFileDialog.FileName);
                
                else return;
            }
            
            else
            {
                Close();

                if (tag == 2)
                    Application.Current.Shutdown();
            }
        }
        void AddChart()
        {
            // A new collection, series and style are built on every call, and all stored points
            // are copied into the new series again.
            colecaoDeChartsDeLinha = new DataCollection();
            chartDeLinha = new DataSeries();
            chartDeLinha.LineColor = Brushes.Blue;
            chartDeLinha.LineThickness = 2;
            for (int i = 0; i < colecaoPtr2dNP.Count; i++)
                chartDeLinha.LineSeries.Points.Add(colecaoPtr2dNP[i]);

            colecaoDeChartsDeLinha.DataList.Add(chartDeLinha);

            estiloDasLinhasDeGradeDosCharts = new ChartStyleGridlines();

            estiloDasLinhasDeGradeDosCharts.ChartCanvas = chartCanvas;
            estiloDasLinhasDeGradeDosCharts.TextCanvas = textCanvas;
            estiloDasLinhasDeGradeDosCharts.Title =
                string.Format("FDP Normal Padrão " +
                                "- {0} Amostras em {1} Subintervalos",
                                NAmostras, NSubintervalos);
            estiloDasLinhasDeGradeDosCharts.XLabel = "z";
            estiloDasLinhasDeGradeDosCharts.YLabel = "f(z)";

            estiloDasLinhasDeGradeDosCharts.Xmin = xmin;
            estiloDasLinhasDeGradeDosCharts.Xmax = xmax;
            estiloDasLinhasDeGradeDosCharts.XTick = dx;

            estiloDasLinhasDeGradeDosCharts.Ymin = 0;
            estiloDasLinhasDeGradeDosCharts.Ymax = ymax;
            estiloDasLinhasDeGradeDosCharts.YTick = dy;

            estiloDasLinhasDeGradeDosCharts.GridlinePattern =
                ChartStyleGridlines.GridlinePatternEnum.SolidLine;
            estiloDasLinhasDeGradeDosCharts.GridlineColor = Brushes.Black;

            // The style receives the title and axis text blocks, and the same style object is then
            // passed to AddLines together with the series.
            estiloDasLinhasDeGradeDosCharts.AddChartStyle
            (textBlockTitulo, textBlockRotuloX, textBlockRotuloY);

            colecaoDeChartsDeLinha.AddLines(
                estiloDasLinhasDeGradeDosCharts);
        }
    }
}
