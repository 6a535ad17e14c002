/*
 * Loads a 3D volume and counts its clusters with ContaClusters at value 255 in three orientations:
 * the original, one returned by TrocarColunasPorFatias and one returned by TrocarColunasPorLinhas.
 * It then fits a two-parameter model (gama, delta) through CGNA.fdpnt to each count distribution.
 * The constructor runs ParametrosPadroes, a random search, for each orientation and puts the best
 * values into the spinners. It then calls CriaGraficos, which rebuilds each model from the spinner
 * text, plots the observed and model series and shows the mean relative error. Once bDesenhar is
 * set, editing a spinner or resizing the grid redraws. The calculate button copies the edited
 * values into public fields, sets bCalcular and closes.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using System.Windows.Threading;
using QualaLor;

namespace BABY
{
    /// <summary>
    /// Interaction logic for FDPNT_FV.xaml
    /// </summary>
    public partial class FDPNT_FV : Window
    {
        /// <summary>
        /// Volume read from the dialog's file; the slice and line orientations are derived from it
        /// by swapping axes, not stored.
        /// </summary>
        private CFantoma fanEntrada;
        private string strNomeArquivoSGI;
        private string strNomeCompletoEntrada;

        /// <summary>
        /// Observed cluster distributions from CFantoma.ContaClusters, one per orientation; the Y
        /// of each point is the observed height that ColecaoPtr3dXYorYmc keeps beside the model
        /// value.
        /// </summary>
        private PointCollection colecaoPtr2dORColunas;
        private PointCollection colecaoPtr2dORLinhas;
        private PointCollection colecaoPtr2dORFatias;

        /// <summary>
        /// Bounds from CEstatistica.ParametroPosicao with Math.Min and Math.Max; only both X values
        /// and the maximum's Y are read, to normalize X and to scale the model height.
        /// </summary>
        private Point ptr2dORColunasMin;
        private Point ptr2dORColunasMax;
        private Point ptr2dORLinhasMin;
        private Point ptr2dORLinhasMax;
        private Point ptr2dORFatiasMin;
        private Point ptr2dORFatiasMax;
        
        /// <summary>
        /// Curves as (X, observed Y, model Z); CriaGraficos replaces them with curves rebuilt from
        /// the spinner values.
        /// </summary>
        private Point3DCollection colecaoPtr3dXYorYmcColunas;
        private Point3DCollection colecaoPtr3dXYorYmcLinhas;
        private Point3DCollection colecaoPtr3dXYorYmcFatias;

        private System.Windows.Forms.OpenFileDialog dlg;

        /* Apenas para retorno */

        public bool bCalcular = false;
        /// <summary>
        /// Results read after the window closes; buttonCalcular_Click fills all of them except the
        /// three accumulated collections, which the constructor fills, so the others keep their
        /// defaults if the window closes any other way.
        /// </summary>
        public int NMinimoVizinhosCluster;
        public int NMinimoVizinhosVoxels;        
        public int paredeMC;
        public double percAmostraVoxels;
        public double percSementesVoxels;
        public Point3D ptr3dCLF_MC;
        public Point3D ptr3dProbAcumuladaCLF;
        public PointCollection colecaoPtr2dCLFGamaDelta;
        public PointCollection colecaoPtr2dCLFMinMaxX;
        public PointCollection colecaoPtr2dXYorAcumColunas;
        public PointCollection colecaoPtr2dXYorAcumLinhas;
        public PointCollection colecaoPtr2dXYorAcumFatias;

        /// <summary>
        /// Stays false until all three orientations have data, so the resize and value-change
        /// handlers cannot call CriaGraficos on null collections while the constructor is still
        /// filling controls.
        /// </summary>
        private bool bDesenhar = false;

        /// <summary>
        /// Builds the orientations in the order columns, slices, lines; each gets its fitted
        /// parameters from ParametrosPadroes and then its accumulated normalized cluster curve.
        /// </summary>
        public FDPNT_FV(System.Windows.Forms.OpenFileDialog dlg, uint NAmostras, int flagNT3FV4)
        {
            InitializeComponent();

            // A value of 4 relabels the window and the calculate button and dims the three NT
            // panels; any other value leaves the XAML defaults.
            if(flagNT3FV4 == 4)
            {
                Title = "Construção de Imagens 3D Sintéticas Usando a Distribuição de Frequências dos Clusters de Voxels";
                TextBlock textBlock = new TextBlock();
                textBlock.Text = "Obter um Fantoma Sintético com Base na Distribuição de Frequências "
                    + "dos Clusters de Voxels...";
                textBlock.TextAlignment = TextAlignment.Center;
                textBlock.TextWrapping = TextWrapping.Wrap;
                buttonCalcular.Content = textBlock;
                borderNT1.IsEnabled = false;
                borderNT1.Opacity = 0.5;
                borderNT2.IsEnabled = false;
                borderNT2.Opacity = 0.5;
                borderNT3.IsEnabled = false;
                borderNT3.Opacity = 0.5;
            }      
      
            this.dlg = dlg;
            strNomeArquivoSGI = dlg.SafeFileName;
            strNomeCompletoEntrada = dlg.FileName;
            fanEntrada = new CFantoma(dlg.FileName);

            // buttonCalcular_Click reads these boxes back into ptr3dCLF_MC, so edits here change
            // the returned size.
            textBoxNColunas.Text = fanEntrada.Colunas.ToString();
            textBoxNLinhas.Text = fanEntrada.Linhas.ToString();
            textBoxNFatias.Text = fanEntrada.Fatias.ToString();
            // Initial sample percentage from CEstatistica.Percentual at value 255; whatever the
            // box holds at calculate time is returned as percAmostraVoxels.
            double percentual = CEstatistica.Percentual(255, fanEntrada);
            textBoxPercAmostra.Text = percentual.ToString(CString.strF2);

            /* Calculando os FDPNT para cada um dos eixos */

            // The seed is taken from a new GUID, and each axis takes a new one, which gives it its
            // own sequence.
            List<string> listaParametros = ParametrosPadroes(NAmostras, Guid.NewGuid().GetHashCode(), 5.0, (double)decimalUpDownDeltaColunas.Minimum, (double)decimalUpDownDeltaColunas.Maximum, (double)decimalUpDownGamaColunas.Maximum, fanEntrada, out ptr2dORColunasMin, out ptr2dORColunasMax, out colecaoPtr2dORColunas, out colecaoPtr3dXYorYmcColunas);
            // ParametrosPadroes returns six strings in fixed order: best gama, best delta, minimum
            // X, maximum X, maximum Y and best error. If setting spinner text raises the
            // value-change handler, bDesenhar, still false, keeps it from drawing.
            decimalUpDownGamaColunas.Text = listaParametros[0];
            decimalUpDownDeltaColunas.Text = listaParametros[1];
            textBoxDimensaoMinC.Text = listaParametros[2];
            textBoxDimensaoMaxC.Text = listaParametros[3];
            textBoxPercMaxC.Text = listaParametros[4];
            textBoxErroRelativoColunas.Text = listaParametros[5];
            colecaoPtr2dXYorAcumColunas = CFantoma.ColecaoPtr2dXYAcumuladoNormalizado(CFantoma.ContaClusters(fanEntrada, 255));

            // The slice orientation reuses the same counting and fitting on the volume
            // TrocarColunasPorFatias returns.
            CFantoma fanTemp = CFantoma.TrocarColunasPorFatias(fanEntrada);
            listaParametros = ParametrosPadroes(NAmostras, Guid.NewGuid().GetHashCode(), 5.0, (double)decimalUpDownDeltaFatias.Minimum, (double)decimalUpDownDeltaFatias.Maximum, (double)decimalUpDownGamaFatias.Maximum, fanTemp, out ptr2dORFatiasMin, out ptr2dORFatiasMax, out colecaoPtr2dORFatias, out colecaoPtr3dXYorYmcFatias);
            decimalUpDownGamaFatias.Text = listaParametros[0];
            decimalUpDownDeltaFatias.Text = listaParametros[1];
            textBoxDimensaoMinF.Text = listaParametros[2];
            textBoxDimensaoMaxF.Text = listaParametros[3];
            textBoxPercMaxF.Text = listaParametros[4];
            textBoxErroRelativoFatias.Text = listaParametros[5];
            colecaoPtr2dXYorAcumFatias = CFantoma.ColecaoPtr2dXYAcumuladoNormalizado(CFantoma.ContaClusters(fanTemp, 255));

            fanTemp = CFantoma.TrocarColunasPorLinhas(fanEntrada); 
            // This orientation takes its delta range and gama maximum from the slice spinners, not
            // the line ones.
            listaParametros = ParametrosPadroes(NAmostras, Guid.NewGuid().GetHashCode(), 5.0, (double)decimalUpDownDeltaFatias.Minimum, (double)decimalUpDownDeltaFatias.Maximum, (double)decimalUpDownGamaFatias.Maximum, fanTemp, out ptr2dORLinhasMin, out ptr2dORLinhasMax, out colecaoPtr2dORLinhas, out colecaoPtr3dXYorYmcLinhas);
            decimalUpDownGamaLinhas.Text = listaParametros[0];
            decimalUpDownDeltaLinhas.Text = listaParametros[1];
            textBoxDimensaoMinL.Text = listaParametros[2];
            textBoxDimensaoMaxL.Text = listaParametros[3];
            textBoxPercMaxL.Text = listaParametros[4];
            textBoxErroRelativoLinhas.Text = listaParametros[5];
            colecaoPtr2dXYorAcumLinhas = CFantoma.ColecaoPtr2dXYAcumuladoNormalizado(CFantoma.ContaClusters(fanTemp, 255));

            // Only now are all collections set, so drawing is enabled; CriaGraficos also
            // overwrites the error boxes, formatted F2 above, with F3 values recomputed from the
            // spinner text.
            bDesenhar = true;
            CriaGraficos();                    
        }

        private void gridFDPs_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Before bDesenhar is set, the charts keep their XAML size.
            if (bDesenhar)
            {                
                chartFDPColunas.Width = borderColunas.ActualWidth;
                chartFDPColunas.Height = borderColunas.ActualHeight;
                chartFDPLinhas.Width = borderLinhas.ActualWidth;
                chartFDPLinhas.Height = borderLinhas.ActualHeight;
                chartFDPFatias.Width = borderFatias.ActualWidth;
                chartFDPFatias.Height = borderFatias.ActualHeight;
                CriaGraficos();
            }
        }

        private void buttonCalcular_Click(object sender, RoutedEventArgs e)
        {
            colecaoPtr2dCLFGamaDelta = new PointCollection();
            colecaoPtr2dCLFGamaDelta.Add(new Point(Convert.ToDouble(decimalUpDownGamaColunas.Text), Convert.ToDouble(decimalUpDownDeltaColunas.Text)));
            colecaoPtr2dCLFGamaDelta.Add(new Point(Convert.ToDouble(decimalUpDownGamaLinhas.Text), Convert.ToDouble(decimalUpDownDeltaLinhas.Text)));
            colecaoPtr2dCLFGamaDelta.Add(new Point(Convert.ToDouble(decimalUpDownGamaFatias.Text), Convert.ToDouble(decimalUpDownDeltaFatias.Text)));

            ptr3dCLF_MC = new Point3D(Convert.ToDouble(textBoxNColunas.Text), Convert.ToDouble(textBoxNLinhas.Text), Convert.ToDouble(textBoxNFatias.Text));

            colecaoPtr2dCLFMinMaxX = new PointCollection();
            colecaoPtr2dCLFMinMaxX.Add(new Point(Convert.ToDouble(textBoxDimensaoMinC.Text), Convert.ToDouble(textBoxDimensaoMaxC.Text)));
            colecaoPtr2dCLFMinMaxX.Add(new Point(Convert.ToDouble(textBoxDimensaoMinL.Text), Convert.ToDouble(textBoxDimensaoMaxL.Text)));
            colecaoPtr2dCLFMinMaxX.Add(new Point(Convert.ToDouble(textBoxDimensaoMinF.Text), Convert.ToDouble(textBoxDimensaoMaxF.Text)));

            double dPrimeira = Convert.ToDouble(textBoxProbX.Text);
            double dSegunda = Convert.ToDouble(textBoxProbY.Text);
            double dTerceira = Convert.ToDouble(textBoxProbZ.Text);
            double dSoma = dPrimeira + dSegunda + dTerceira;
            // Turns the three weights into cumulative fractions: weights 1, 1 and 2 sum to 4 and
            // give (0.25, 0.5, 1.0). The sum is the divisor, so the weights must not all be zero.
            ptr3dProbAcumuladaCLF = new Point3D(dPrimeira / dSoma, (dPrimeira + dSegunda) / dSoma, 1.0);
            percAmostraVoxels = Convert.ToDouble(textBoxPercAmostra.Text);
            percSementesVoxels = Convert.ToDouble(textBoxPercSementes.Text);
            NMinimoVizinhosCluster = Convert.ToInt32(textBoxNVizinhosClusters.Text);            
            NMinimoVizinhosVoxels = Convert.ToInt32(textBoxNVizinhosVoxels.Text);
            paredeMC = Convert.ToInt32(textBoxParede.Text);
            // bCalcular is the only signal that these fields hold fresh values; every other way of
            // closing leaves it false.
            bCalcular = true;
            Close();            
        }

        private void decimalUpDownGamaDelta_ValueChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {                        
            if (bDesenhar)
                CriaGraficos();
        }

        /// <summary>
        /// Tag 0 saves gridPrincipal as a PNG through a save dialog, tag 1 closes without setting
        /// bCalcular, and any other tag does nothing. The local dlg hides the field of the same
        /// name.
        /// </summary>
        private void menuItemContextMenu_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Controls.MenuItem menuItem = sender as System.Windows.Controls.MenuItem;
            int nTag = Convert.ToInt32(menuItem.Tag);

            if (nTag == 0)
            {
                SaveFileDialog dlg = CIO.CriaSaveFileDialogBMP(EnumImageFormat.PNG, "Salvar Imagem PNG Como...");

                if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    CIO.SalvaImagemDeControlePNG(gridPrincipal, dlg.FileName);
                else
                    return;
            }
            else if (nTag == 1)
            {
                Close();
            }
        }

        /// <summary>
        /// Unlike closing from the context menu, this also shuts down the whole application.
        /// </summary>
        private void buttonFechar_Click(object sender, RoutedEventArgs e)
        {
            Close();
            System.Windows.Application.Current.Shutdown();
        }

        /// <summary>
        /// Random search for the gama and delta that best fit the observed distribution. Each of up
        /// to NAmostras draws takes gama uniformly from [0, gamaSpinMax) and delta from
        /// [deltaSpinMin, deltaSpinMax), builds the model curve and scores it with
        /// ErroRelativoMedio, keeping the lowest score. The loop also stops once the best score is
        /// at or below erLimite. Example: deltaSpinMin 0.1, deltaSpinMax 5 and a draw of 0.5 give
        /// delta 0.1 + 4.9 × 0.5 = 2.55.
        /// </summary>
        private List<string> ParametrosPadroes(uint NAmostras, int semente, double erLimite, double deltaSpinMin, double deltaSpinMax, double gamaSpinMax, CFantoma fan, out Point ptr2dORMin, out Point ptr2dORMax,
            out PointCollection colecaoPtr2dOR, out Point3DCollection colecaoPtr3dXYorYm)
        {            
            colecaoPtr2dOR = CFantoma.ContaClusters(fan, 255);            
            ptr2dORMin = CEstatistica.ParametroPosicao(colecaoPtr2dOR, Math.Min);
            ptr2dORMax = CEstatistica.ParametroPosicao(colecaoPtr2dOR, Math.Max);
            // Stays empty if NAmostras is 0; otherwise it ends holding the last sampled curve, not
            // necessarily the best one.
            colecaoPtr3dXYorYm = new Point3DCollection();

            // With NAmostras 0 the loop never runs, so gama and delta are returned as 0.000 and
            // the error as double.MaxValue formatted.
            double dGama, dDelta, dGamaOtima = 0, dDeltaOtima = 0, dDiferenca, dDiferencaMinima = double.MaxValue;

            Random rand = new Random(semente);
            for (int n = 0; n < NAmostras && dDiferencaMinima > erLimite; n++)
            {
                dGama = gamaSpinMax * rand.NextDouble();
                dDelta = (deltaSpinMax - deltaSpinMin) * rand.NextDouble() + deltaSpinMin;
                colecaoPtr3dXYorYm = ColecaoPtr3dXYorYmc(colecaoPtr2dOR, ptr2dORMin, ptr2dORMax, dGama, dDelta);
                dDiferenca = ErroRelativoMedio(colecaoPtr3dXYorYm);

                // A NaN score fails this comparison and is never kept.
                if(dDiferenca < dDiferencaMinima)
                {
                    dDiferencaMinima = dDiferenca;
                    dGamaOtima = dGama;
                    dDeltaOtima = dDelta;
                }                
            }

            // The constructor reads these by index 0 to 5, so the order must not change.
            List<string> listaParametros = new List<string>();            
            listaParametros.Add(dGamaOtima.ToString("F3"));
            listaParametros.Add(dDeltaOtima.ToString("F3"));
            listaParametros.Add(ptr2dORMin.X.ToString());
            listaParametros.Add(ptr2dORMax.X.ToString());
            listaParametros.Add(ptr2dORMax.Y.ToString(CString.strF2));
            listaParametros.Add(dDiferencaMinima.ToString(CString.strF2));
            
            return listaParametros;
        }

        /// <summary>
        /// Maps each observed X into [0, 1] by the bounds, clamps it to [0.001, 0.999] and
        /// evaluates CGNA.fdpnt with gama and delta. The values are then rescaled so that dMax
        /// becomes ptr2dORMax.Y. Returns (X, observed Y, model Z) only where the model value is
        /// positive, so the result can be shorter than the input.
        /// </summary>
        private Point3DCollection ColecaoPtr3dXYorYmc(PointCollection colecaoPtr2dOR, Point ptr2dORMin, Point ptr2dORMax, double gama, double delta)
        {
            Point[] vtPtr2d = new Point[colecaoPtr2dOR.Count];
            double dNum, dY = 0;
            for (int i = 0; i < colecaoPtr2dOR.Count; i++)
            {
                // Example: bounds 1 and 201 map X 101 to 0.5 and X 1 to 0, which the clamp raises
                // to 0.001. If both bounds share one X, the division is 0/0 and the NaN passes
                // both clamps, since comparisons with NaN are false.
                dNum = (colecaoPtr2dOR[i].X - ptr2dORMin.X) / (ptr2dORMax.X - ptr2dORMin.X);
                if (dNum < 0.001)
                    dNum = 0.001;
                else if (dNum > 0.999)
                    dNum = 0.999;
                
                dY = CGNA.fdpnt(dNum, gama, delta);

                vtPtr2d[i] = new Point(dNum, dY);                                
            }

            double dMax = CEstatistica.Maximo(vtPtr2d, false);
            Point3DCollection colecaoPonto3d = new Point3DCollection();
            for (int i = 0; i < vtPtr2d.Length; i++)
            {
                // Points with a model value of zero or less are dropped; i still indexes
                // colecaoPtr2dOR, so observed and model values stay paired.
                if (vtPtr2d[i].Y > 0)
                {
                    // Maps back to the original X range; a clamped point lands slightly inside it,
                    // e.g. 0.001 with bounds 1 and 201 gives 1.2 rather than 1.
                    dNum = (ptr2dORMax.X - ptr2dORMin.X) * vtPtr2d[i].X + ptr2dORMin.X;
                    colecaoPonto3d.Add(new Point3D(dNum, colecaoPtr2dOR[i].Y, vtPtr2d[i].Y * ptr2dORMax.Y / dMax));
                }                
            }

            return colecaoPonto3d;
        }

        /// <summary>
        /// Mean relative error between model Z and observed Y. Only points whose observed Y is at
        /// least one hundredth of the maximum CEstatistica.Maximo returns for selector 2 are
        /// counted. Example: a maximum of 400 gives a cutoff of 4, so a point with Y 3 is ignored.
        /// If no point reaches the cutoff, denominador stays 0 and 0.0/0 gives NaN.
        /// </summary>
        public static double ErroRelativoMedio(Point3DCollection vtptr3dXY1Y2)
        {
            const double consFator = 100;
            double dNormaMaxima = CEstatistica.Maximo(vtptr3dXY1Y2, 2)/consFator;
            int denominador = 0;            
            double dSoma = 0;            
            for (int i = 0; i < vtptr3dXY1Y2.Count; i++)                
                if (vtptr3dXY1Y2[i].Y >= dNormaMaxima)
                {                    
                    denominador++;
                    dSoma += CEstatistica.ErroRelativo(vtptr3dXY1Y2[i].Z, vtptr3dXY1Y2[i].Y);
                }                    
            return dSoma / denominador;
        }

        /// <summary>
        /// Redraws all three charts from the current spinner text. For each orientation it rebuilds
        /// the model curve and shows its mean error. It sets both axes through
        /// CGraficos.LimiteSuperiorIntervalo from the data maxima and the axis's current interval,
        /// then binds two series of (X, value) pairs: observed Y and model Z. Each axis passes its
        /// previous interval back in, so the new scale can depend on the last one.
        /// </summary>
        private void CriaGraficos()
        {                        
            // Replaces the stored curve, so after each redraw the field matches the spinner values
            // used for it.
            colecaoPtr3dXYorYmcColunas = ColecaoPtr3dXYorYmc(colecaoPtr2dORColunas, ptr2dORColunasMin, ptr2dORColunasMax, Convert.ToDouble(decimalUpDownGamaColunas.Text), Convert.ToDouble(decimalUpDownDeltaColunas.Text));
            textBoxErroRelativoColunas.Text = ErroRelativoMedio(colecaoPtr3dXYorYmcColunas).ToString("F3");

            colecaoPtr3dXYorYmcLinhas = ColecaoPtr3dXYorYmc(colecaoPtr2dORLinhas, ptr2dORLinhasMin, ptr2dORLinhasMax, Convert.ToDouble(decimalUpDownGamaLinhas.Text), Convert.ToDouble(decimalUpDownDeltaLinhas.Text));
            textBoxErroRelativoLinhas.Text = ErroRelativoMedio(colecaoPtr3dXYorYmcLinhas).ToString("F3");

            colecaoPtr3dXYorYmcFatias = ColecaoPtr3dXYorYmc(colecaoPtr2dORFatias, ptr2dORFatiasMin, ptr2dORFatiasMax, Convert.ToDouble(decimalUpDownGamaFatias.Text), Convert.ToDouble(decimalUpDownDeltaFatias.Text));
            textBoxErroRelativoFatias.Text = ErroRelativoMedio(colecaoPtr3dXYorYmcFatias).ToString("F3");

            Point ptr2d = CGraficos.LimiteSuperiorIntervalo(CEstatistica.Maximo(colecaoPtr3dXYorYmcColunas, 1), (double)linearAxisColunasX.Interval, new Point(3, 6));
            linearAxisColunasX.Maximum = ptr2d.X;
            linearAxisColunasX.Interval = ptr2d.Y;            

            ptr2d = CGraficos.LimiteSuperiorIntervalo(CEstatistica.Maximo(colecaoPtr3dXYorYmcColunas, 2), (double)linearAxisColunasY.Interval, new Point(3, 6));
            linearAxisColunasY.Maximum = ptr2d.X;
            linearAxisColunasY.Interval = ptr2d.Y;
                        
            // Both series share X and index, so the observed and model plots line up point by
            // point.
            KeyValuePair<double, double>[] vtOR = new KeyValuePair<double, double>[colecaoPtr3dXYorYmcColunas.Count];
            KeyValuePair<double, double>[] vtYmc = new KeyValuePair<double, double>[colecaoPtr3dXYorYmcColunas.Count];
            for (int i = 0; i < vtYmc.Length; i++)
            {
                vtOR[i] = new KeyValuePair<double, double>(colecaoPtr3dXYorYmcColunas[i].X, colecaoPtr3dXYorYmcColunas[i].Y);
                vtYmc[i] = new KeyValuePair<double, double>(colecaoPtr3dXYorYmcColunas[i].X, colecaoPtr3dXYorYmcColunas[i].Z);
            }

            dvcFDPColunasMC.ItemsSource = vtYmc;
            dvcFDPColunasOR.ItemsSource = vtOR;

            ptr2d = CGraficos.LimiteSuperiorIntervalo(CEstatistica.Maximo(colecaoPtr3dXYorYmcLinhas, 1), (double)linearAxisLinhasX.Interval, new Point(3, 6));
            linearAxisLinhasX.Maximum = ptr2d.X;
            linearAxisLinhasX.Interval = ptr2d.Y;
            
            ptr2d = CGraficos.LimiteSuperiorIntervalo(CEstatistica.Maximo(colecaoPtr3dXYorYmcLinhas, 2), (double)linearAxisLinhasY.Interval, new Point(3, 6));
            linearAxisLinhasY.Maximum = ptr2d.X;
            linearAxisLinhasY.Interval = ptr2d.Y;
            
            // New arrays are built instead of refilling the old ones, so each chart's ItemsSource
            // gets a fresh reference on every redraw.
            vtOR = new KeyValuePair<double, double>[colecaoPtr3dXYorYmcLinhas.Count];
            vtYmc = new KeyValuePair<double, double>[colecaoPtr3dXYorYmcLinhas.Count];
            for (int i = 0; i < vtYmc.Length; i++)
            {
                vtOR[i] = new KeyValuePair<double, double>(colecaoPtr3dXYorYmcLinhas[i].X, colecaoPtr3dXYorYmcLinhas[i].Y);
                vtYmc[i] = new KeyValuePair<double, double>(colecaoPtr3dXYorYmcLinhas[i].X, colecaoPtr3dXYorYmcLinhas[i].Z);
            }

            dvcFDPLinhasOR.ItemsSource = vtOR;
            dvcFDPLinhasMC.ItemsSource = vtYmc;

            // Same steps for the slice orientation, using its own axes and bounds.
            ptr2d = CGraficos.LimiteSuperiorIntervalo(CEstatistica.Maximo(colecaoPtr3dXYorYmcFatias, 1), (double)linearAxisFatiasX.Interval, new Point(3, 6));
            linearAxisFatiasX.Maximum = ptr2d.X;
            linearAxisFatiasX.Interval = ptr2d.Y;

            ptr2d = CGraficos.LimiteSuperiorIntervalo(CEstatistica.Maximo(colecaoPtr3dXYorYmcFatias, 2), (double)linearAxisFatiasY.Interval, new Point(3, 6));
            linearAxisFatiasY.Maximum = ptr2d.X;
            linearAxisFatiasY.Interval = ptr2d.Y;

            vtOR = new KeyValuePair<double, double>[colecaoPtr3dXYorYmcFatias.Count];
            vtYmc = new KeyValuePair<double, double>[colecaoPtr3dXYorYmcFatias.Count];
            for (int i = 0; i < vtYmc.Length; i++)
            {
                vtOR[i] = new KeyValuePair<double, double>(colecaoPtr3dXYorYmcFatias[i].X, colecaoPtr3dXYorYmcFatias[i].Y);
                vtYmc[i] = new KeyValuePair<double, double>(colecaoPtr3dXYorYmcFatias[i].X, colecaoPtr3dXYorYmcFatias[i].Z);
            }

            dvcFDPFatiasOR.ItemsSource = vtOR;
            dvcFDPFatiasMC.ItemsSource = vtYmc;
        }
    }
}
