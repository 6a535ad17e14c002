/*
 * Shows a window that plots a given point collection as a blue line. The x axis is fixed to 0..1,
 * and the y axis runs from 0 to a margin above the even count per subinterval. The constructor
 * stores the points and counts and computes ymax. Each SizeChanged of chartGrid clears the
 * canvases and calls AddChart, which rebuilds the series and grid style from the stored values.
 * The context menu saves a PNG of the main grid or closes the window.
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
    /// Lógica interna para FDPUniforme.xaml
    /// </summary>
    public partial class FDPUniforme : Window
    {

        ChartStyleGridlines     estiloDasLinhasDeGradeDosCharts;
        DataCollection          colecaoDeChartsDeLinha;
        DataSeries              chartDeLinha;
        PointCollection         colecaoPtr2dU;
        
        double        ymax;
        uint          NAmostras;
        uint          NSubintervalos;


        public FDPUniforme( PointCollection colecaoPtr2dU,
                            uint NAmostras,
                            uint NSubintervalos )
        {
            InitializeComponent();

            this.colecaoPtr2dU = colecaoPtr2dU;
            this.NAmostras = NAmostras;
            this.NSubintervalos = NSubintervalos;

            // Evaluated in double: NAmostras / NSubintervalos is the count each subinterval would
            // get if spread evenly, plus 10% on top, so 1000 samples in 10 subintervals gives 110.
            // With NSubintervalos 0 the division gives infinity or NaN rather than throwing.
            ymax = 1.1 * this.NAmostras / this.NSubintervalos;
        }

        private void chartGrid_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Keeps the text canvas the same size as the grid and removes every child except the
            // one at index 0 from both canvases before redrawing.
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
            MenuItem      mi = sender as MenuItem;
            // Tag 0 saves a PNG of gridPrincipal; any other tag closes the window, and tag 2 also
            // shuts down the application.
            int           tag = Convert.ToInt32(mi.Tag);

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
            for (int i = 0; i < colecaoPtr2dU.Count; i++)
                chartDeLinha.LineSeries.Points.Add(colecaoPtr2dU[i]);

            colecaoDeChartsDeLinha.DataList.Add(chartDeLinha);


            estiloDasLinhasDeGradeDosCharts = new ChartStyleGridlines();

            estiloDasLinhasDeGradeDosCharts.ChartCanvas = chartCanvas;
            estiloDasLinhasDeGradeDosCharts.TextCanvas = textCanvas;
            estiloDasLinhasDeGradeDosCharts.Title =
                string.Format("FDP Uniforme " +
                                "- {0} Amostras em {1} Subintervalos",
                                NAmostras, NSubintervalos);
            estiloDasLinhasDeGradeDosCharts.XLabel = "x";
            estiloDasLinhasDeGradeDosCharts.YLabel = "f(x)";

            estiloDasLinhasDeGradeDosCharts.Xmin = 0;
            estiloDasLinhasDeGradeDosCharts.Xmax = 1;
            // Ten x ticks of 0.1 span 0 to 1.
            estiloDasLinhasDeGradeDosCharts.XTick = 1.0 / 10;

            estiloDasLinhasDeGradeDosCharts.Ymin = 0;
            estiloDasLinhasDeGradeDosCharts.Ymax = ymax;
            // Eleven equal y steps: with ymax 110 each tick is 10, so the even count of 100 lands
            // on a gridline.
            estiloDasLinhasDeGradeDosCharts.YTick = ymax / 11;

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
