/*
 * Shows a window that plots, for one fixed set of generated samples, a curve that depends on two
 * parameters the user sets with up-down controls. The constructor stores the sample and
 * subinterval counts, prepares 100 candidate y tick steps, generates vtrn01 once and only then
 * enables redraws. Redesenhar clears the canvases, reads gama and delta and calls AddChart.
 * AddChart passes vtrn01 with those values to CGNA.rannt, hands the result and NSubintervalos
 * upper bounds in (0, 1] to CGNA.Contagem, and plots each bound against the returned value. Size
 * changes and control value changes both lead to Redesenhar.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
// ==========================
//    N O V O S   U S I N G S
// ==========================
using QualaLor;

namespace BABY
{
    /// <summary>
    /// Lógica interna para FDPNormalTransladada.xaml
    /// </summary>
    public partial class FDPNormalTransladada : Window
    {

        /// <summary>
        /// These are candidate x tick steps and interval counts passed to
        /// CGraficos.LimitesIncremento; vtiNIntervalos is also used for the y axis.
        /// </summary>
        double[] vtrIncrementosX =
{ 05.0E-2, 1.0E-01, 2.0E+00 };
        int[] vtiNIntervalos =
        { 06, 08, 10 };

        /// <summary>
        /// Stays false until the constructor has filled vtrn01, so value-change events raised
        /// before then do not call Redesenhar.
        /// </summary>
        bool              bDesenhar = false;
        ChartStyleGridlines           estiloDasLinhasDeGradeDosCharts;
        DataCollection        colecaoDeChartsDeLinha;
        DataSeries            chartDeLinha;
        
        double gama;
        double delta;
        uint NAmostras;
        uint NSubintervalos;
        /// <summary>
        /// Candidate y tick steps built in the constructor, followed by the samples, which are
        /// generated once and reused on every redraw.
        /// </summary>
        double[] vtrIncrementosY;
        double[] vtrn01;
        
        public FDPNormalTransladada( uint NAmostras, uint NSubintervalos )
        {
            InitializeComponent();

            this.NAmostras = NAmostras;
            this.NSubintervalos = NSubintervalos;

            // Cast to double before dividing so the step keeps its fraction: 1000 samples in 10
            // subintervals gives 10, so the candidates run 10, 20, up to 1000.
            double incr = (double) this.NAmostras / (10 * this.NSubintervalos);
            vtrIncrementosY = new double[100];
            for (int i = 0; i < vtrIncrementosY.Length; i++)
                vtrIncrementosY[i] = (i + 1) * incr;
            
            // The samples are generated only here, so changing gama or delta redraws the same
            // samples rather than new ones.
            vtrn01 = CGNA.rann(this.NAmostras);
            
            bDesenhar = true;
        }
        void AddChart()
        {
            // Uses the current delta and gama fields, which Redesenhar sets just before calling
            // this method.
            List<double>
             lstTransladada = CGNA.rannt(vtrn01, delta, gama);

            // These are the upper bounds of NSubintervalos equal steps across (0, 1]: with 4
            // subintervals they are 0.25, 0.5, 0.75 and 1.0.
            double incrementoX = 1.0 / NSubintervalos;
            double[] vtrintervalos = new double[NSubintervalos];
            double[] vtrcontagem;

            for (int i = 0; i < NSubintervalos; i++)
                vtrintervalos[i] = (i + 1) * incrementoX;

            // vtrcontagem is read at the same indices as vtrintervalos below, so it needs at least
            // NSubintervalos entries.
            vtrcontagem = CGNA.Contagem(vtrintervalos, lstTransladada);

            // Each vertex pairs a subinterval's upper bound with its entry in vtrcontagem.
            Point[] verticesNT = new Point[NSubintervalos];

            for (int i = 0; i < NSubintervalos; i++)
                verticesNT[i] =
                    new Point(vtrintervalos[i], vtrcontagem[i]);

            colecaoDeChartsDeLinha = new DataCollection();
            chartDeLinha = new DataSeries();
            chartDeLinha.LineColor = Brushes.Blue;
            chartDeLinha.LineThickness = 2;

            for (int i = 0; i < verticesNT.Length; i++)
                chartDeLinha.LineSeries.Points.Add(verticesNT[i]);

            colecaoDeChartsDeLinha.DataList.Add(chartDeLinha);

            double limiteXmin;
            double limiteXmax;
            double incrXTick;
            double limiteYmin;
            double limiteYmax;
            double incrYTick;

            // The x axis is requested for the range 0 to 1, which matches the upper bounds above.
            QualaLor.CGraficos.LimitesIncremento
                (vtrIncrementosX, vtiNIntervalos, 0, 1,
                out limiteXmin, out limiteXmax, out incrXTick);

            // The y range runs from 0 to the value CEstatistica.Maximo returns for the vertices,
            // choosing among the candidate steps built in the constructor.
            QualaLor.CGraficos.LimitesIncremento
                (vtrIncrementosY, vtiNIntervalos, 0,
                CEstatistica.Maximo(new PointCollection(verticesNT), false), out limiteYmin, out limiteYmax, out incrYTick);

            estiloDasLinhasDeGradeDosCharts = new ChartStyleGridlines();

            estiloDasLinhasDeGradeDosCharts.ChartCanvas = chartCanvas;
            estiloDasLinhasDeGradeDosCharts.TextCanvas = textCanvas;
            estiloDasLinhasDeGradeDosCharts.Title =
                string.Format("FDP NT(z, γ, δ) " +
                                "- {0} Amostras em {1} Subintervalos",
                                NAmostras, NSubintervalos);
            estiloDasLinhasDeGradeDosCharts.XLabel = "y";
            estiloDasLinhasDeGradeDosCharts.YLabel = "f(y)";

            estiloDasLinhasDeGradeDosCharts.Xmin = limiteXmin;
            estiloDasLinhasDeGradeDosCharts.Xmax = limiteXmax;
            estiloDasLinhasDeGradeDosCharts.XTick = incrXTick;

            estiloDasLinhasDeGradeDosCharts.Ymin = limiteYmin;
            estiloDasLinhasDeGradeDosCharts.Ymax = limiteYmax;
            estiloDasLinhasDeGradeDosCharts.YTick = incrYTick;

            estiloDasLinhasDeGradeDosCharts.GridlinePattern =
                ChartStyleGridlines.GridlinePatternEnum.SolidLine;
            estiloDasLinhasDeGradeDosCharts.GridlineColor = Brushes.Black;

            estiloDasLinhasDeGradeDosCharts.AddChartStyle
            (textBlockTitulo, textBlockRotuloX, textBlockRotuloY);

            colecaoDeChartsDeLinha.AddLines(
                estiloDasLinhasDeGradeDosCharts);
        }
        void Redesenhar()
        {
            // Resizes the text canvas and keeps only the child at index 0 on each canvas before
            // drawing again.
            textCanvas.Width = chartGrid.ActualWidth;
            textCanvas.Height = chartGrid.ActualHeight;
            chartCanvas.Children.RemoveRange(1,
                chartCanvas.Children.Count - 1);
            textCanvas.Children.RemoveRange(1,
                textCanvas.Children.Count - 1);

            // These are read before AddChart because AddChart takes gama and delta from the
            // fields.
            gama = Convert.ToDouble(decimalUpDownGama.Value);
            delta = Convert.ToDouble(decimalUpDownDelta.Value);

            this.AddChart();
        }

        private void chartGrid_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Not guarded by bDesenhar, so this runs on every size change of chartGrid.
            Redesenhar();
        }

        private void decimalUpDownGamaDelta_ValueChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            if (bDesenhar)
                Redesenhar();
        }

        private void menuItemContextMenu_Click(object sender, RoutedEventArgs e)
        {
            MenuItem      mi = sender as MenuItem;
            // Tag 0 saves a PNG of gridPrincipal and cancelling the dialog saves nothing; other
            // tags close the window, and tag 2 also shuts down the application.
            int           tag = Convert.ToInt32(mi.Tag);

            if (tag == 0)
            {
                System.Windows.Forms.SaveFileDialog  saveFileDialog;
                
                saveFileDialog = CIO.CriaSaveFileDialogBMP(EnumImageFormat.PNG, "Salvar Imagem PNG Como...");
                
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
    }
}
