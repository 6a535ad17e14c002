/*
 * Fits a parametric frequency curve to the cluster-size distribution of a loaded 3D phantom along
 * columns, rows and slices, then plots the observed and fitted curves side by side. The
 * constructor loads the phantom, runs a seeded random search per axis through ParametrosPadroes,
 * writes the best gamma, delta, size range and error into the controls, and draws the charts.
 * CriaGraficos always rebuilds the fitted curves from the text in the spin controls, so manual
 * edits and resizes redraw from what is displayed. ButtonCalcular_Click copies the final values
 * into the public fields and closes the window with bCalcular set.
 */
using QualaLor;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.DataVisualization.Charting;
using System.Windows.Media.Media3D;

namespace MonteCarlo
{
    /// <summary>
    /// Lógica interna para FDPNT_FV.xam
    /// </summary>
    public partial class FDPNT_FV : Window
    {
        /// <summary>
        /// Phantom read from the chosen file; the rows and slices fits use copies derived from it.
        /// </summary>
        private readonly CFantomaSGI fanEntrada;
        private readonly string strNomeArquivoSGI;
        private readonly string strNomeCompletoEntrada;
        /// <summary>
        /// Observed distributions from ContaClusters(255), one per axis, set once in the
        /// constructor and reused by every redraw.
        /// </summary>
        private readonly CPointCollection colecaoPtr2dORColunas;
        private readonly CPointCollection colecaoPtr2dORLinhas;
        private readonly CPointCollection colecaoPtr2dORFatias;
        /// <summary>
        /// Bounds of each observed distribution: X bounds normalize sizes into the fitting range,
        /// and the max point's Y is the height the fitted curve is scaled to.
        /// </summary>
        private Point ptr2dORColunasMin;
        private Point ptr2dORColunasMax;
        private Point ptr2dORLinhasMin;
        private Point ptr2dORLinhasMax;
        private Point ptr2dORFatiasMin;
        private Point ptr2dORFatiasMax;
        /// <summary>
        /// Per-axis points of (X, observed Y, scaled fitted Z), rebuilt on every CriaGraficos call.
        /// </summary>
        private CPoint3DCollection colecaoPtr3dXYorYmcColunas;
        private CPoint3DCollection colecaoPtr3dXYorYmcLinhas;
        private CPoint3DCollection colecaoPtr3dXYorYmcFatias;
        private readonly System.Windows.Forms.OpenFileDialog dlg;
        /// <summary>
        /// Stays false until all three fits and collections exist, so the resize and spin-change
        /// handlers skip redrawing while the constructor is still filling controls.
        /// </summary>
        private readonly bool bDesenhar = false;

        // Parametros MC
        public bool bCalcular;
        /// <summary>
        /// Values below are filled only by ButtonCalcular_Click, from the controls as they stand
        /// when it is pressed.
        /// </summary>
        public int NMinimoVizinhosCluster;
        public int NMinimoVizinhosVoxels;
        public int paredeMC;
        public double percAmostraVoxels;
        public double percSementesVoxels;
        public Point3D ptr3dCLF_MC;
        public Point3D ptr3dProbAcumuladaCLF;
        public CPointCollection colecaoPtr2dCLFGamaDelta;
        public CPointCollection colecaoPtr2dCLFMinMaxX;
        /// <summary>
        /// Set in the constructor from each axis's cluster count through
        /// ColecaoPtr2d_Id_AcumFrequenciaVoxels, independent of the button.
        /// </summary>
        public CPointCollection colecaoPtr2dXYorAcumColunas;
        public CPointCollection colecaoPtr2dXYorAcumLinhas;
        public CPointCollection colecaoPtr2dXYorAcumFatias;

        /// <summary>
        /// Construtor
        /// </summary>
        /// <param name="dlg">Arquivo original</param>
        /// <param name="NAmostras">Número de amostras</param>
        /// <param name="flagNT3FV4">3 ou 4</param>
        public FDPNT_FV(System.Windows.Forms.OpenFileDialog dlg, uint NAmostras, int flagNT3FV4)
        {
            // Inicialização
            InitializeComponent();

            // Título
            if (flagNT3FV4 == 4)
            {
                // In mode 4 the title and button text change and the three NT borders are disabled
                // and dimmed; any other flag keeps the XAML defaults.
                Title = "Construção de Imagens 3D Sintéticas Usando a Distribuição de Frequências dos Clusters de Voxels";
                TextBlock textBlock = new TextBlock()
                {
                    Text = "Obter um Fantoma Sintético com Base na Distribuição de Frequências dos Clusters de Voxels...",
                    TextAlignment = TextAlignment.Center,
                    TextWrapping = TextWrapping.Wrap
                };
                buttonCalcular.Content = textBlock;
                borderNT1.IsEnabled = false;
                borderNT1.Opacity = 0.5;
                borderNT2.IsEnabled = false;
                borderNT2.Opacity = 0.5;
                borderNT3.IsEnabled = false;
                borderNT3.Opacity = 0.5;
            }

            // Salva o arquivo de entrada
            this.dlg = dlg;
            this.strNomeArquivoSGI = dlg.SafeFileName;
            this.strNomeCompletoEntrada = dlg.FileName;

            // Cira e recupera o fantoma
            fanEntrada = new CFantomaSGI(dlg.FileName);
            textBoxNColunas.Text = fanEntrada.Colunas.ToString();
            textBoxNLinhas.Text = fanEntrada.Linhas.ToString();
            textBoxNFatias.Text = fanEntrada.Fatias.ToString();
            // The value Percentual returns for 255 becomes the default sample percentage, shown
            // with two decimals.
            double percentualAmostraVoxels = fanEntrada.Percentual(255);
            textBoxPercAmostra.Text = percentualAmostraVoxels.ToString(CStringMistas.StrFn(2));

            // Estima os parâmetros da FDP dos clusters: ORColunas
            // The seed is taken from a new GUID. Each axis is reseeded right before its own search.
            CListString vtStrSaidaErroRelativos = ParametrosPadroes(NAmostras, Guid.NewGuid().GetHashCode(), 5,
                (double)decimalUpDownDeltaColunas.Minimum, (double)decimalUpDownDeltaColunas.Maximum, (double)decimalUpDownGamaColunas.Maximum, fanEntrada,
                out ptr2dORColunasMin, out ptr2dORColunasMax, out colecaoPtr2dORColunas, out colecaoPtr3dXYorYmcColunas);
            // Indices follow ParametrosPadroes' output order: 0 gamma, 1 delta, 2 minimum size, 3
            // maximum size, 4 maximum percentage, 5 mean relative error.
            decimalUpDownGamaColunas.Text = vtStrSaidaErroRelativos[0];
            decimalUpDownDeltaColunas.Text = vtStrSaidaErroRelativos[1];
            textBoxDimensaoMinC.Text = vtStrSaidaErroRelativos[2];
            textBoxDimensaoMaxC.Text = vtStrSaidaErroRelativos[3];
            textBoxPercMaxC.Text = vtStrSaidaErroRelativos[4];
            textBoxErroRelativoColunas.Text = vtStrSaidaErroRelativos[5];
            // ContaClusters(255) runs again here, separately from the count taken inside
            // ParametrosPadroes.
            colecaoPtr2dXYorAcumColunas = fanEntrada.ContaClusters(255).ColecaoPtr2d_Id_AcumFrequenciaVoxels();

            // Estima os parâmetros da FDP dos clusters: ORFatias
            CFantomaSGI fanFatias = fanEntrada.TrocarColunasPorFatias();
            vtStrSaidaErroRelativos = ParametrosPadroes(NAmostras, Guid.NewGuid().GetHashCode(), 5,
                (double)decimalUpDownDeltaFatias.Minimum, (double)decimalUpDownDeltaFatias.Maximum, (double)decimalUpDownGamaFatias.Maximum, fanFatias,
                out ptr2dORFatiasMin, out ptr2dORFatiasMax, out colecaoPtr2dORFatias, out colecaoPtr3dXYorYmcFatias);
            decimalUpDownGamaFatias.Text = vtStrSaidaErroRelativos[0];
            decimalUpDownDeltaFatias.Text = vtStrSaidaErroRelativos[1];
            textBoxDimensaoMinF.Text = vtStrSaidaErroRelativos[2];
            textBoxDimensaoMaxF.Text = vtStrSaidaErroRelativos[3];
            textBoxPercMaxF.Text = vtStrSaidaErroRelativos[4];
            textBoxErroRelativoFatias.Text = vtStrSaidaErroRelativos[5];
            colecaoPtr2dXYorAcumFatias = fanFatias.ContaClusters(255).ColecaoPtr2d_Id_AcumFrequenciaVoxels();

            // Estima os parâmetros da FDP dos clusters: ORLinhas
            CFantomaSGI fanLinhas = fanEntrada.TrocarColunasPorLinhas();
            vtStrSaidaErroRelativos = ParametrosPadroes(NAmostras, Guid.NewGuid().GetHashCode(), 5,
                (double)decimalUpDownDeltaFatias.Minimum, (double)decimalUpDownDeltaFatias.Maximum, (double)decimalUpDownGamaFatias.Maximum, fanLinhas,
                out ptr2dORLinhasMin, out ptr2dORLinhasMax, out colecaoPtr2dORLinhas, out colecaoPtr3dXYorYmcLinhas);
            decimalUpDownGamaLinhas.Text = vtStrSaidaErroRelativos[0];
            decimalUpDownDeltaLinhas.Text = vtStrSaidaErroRelativos[1];
            textBoxDimensaoMinL.Text = vtStrSaidaErroRelativos[2];
            textBoxDimensaoMaxL.Text = vtStrSaidaErroRelativos[3];
            textBoxPercMaxL.Text = vtStrSaidaErroRelativos[4];
            textBoxErroRelativoLinhas.Text = vtStrSaidaErroRelativos[5];
            colecaoPtr2dXYorAcumLinhas = fanLinhas.ContaClusters(255).ColecaoPtr2d_Id_AcumFrequenciaVoxels();
            
            // Desenha as FDP
            bDesenhar = true;
            // The drawn curves are recomputed from the formatted text just written, so they
            // reflect the three-decimal rounded gamma and delta, not the raw best values.
            CriaGraficos();              
        }

        /// <summary>
        /// Redimensiona os gráficos em tempo real
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gridFDPs_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (bDesenhar)
            {
                // Each chart takes its border's current rendered size before the redraw, so the
                // plots track the grid while it is resized.
                chartFDPColunas.Width = borderColunas.ActualWidth;
                chartFDPColunas.Height = borderColunas.ActualHeight;
                chartFDPLinhas.Width = borderLinhas.ActualWidth;
                chartFDPLinhas.Height = borderLinhas.ActualHeight;
                chartFDPFatias.Width = borderFatias.ActualWidth;
                chartFDPFatias.Height = borderFatias.ActualHeight;
                CriaGraficos();
            }
        }

        /// <summary>
        /// Fecha a janela e processa a CLF para gerar novos fantomas
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ButtonCalcular_Click(object sender, RoutedEventArgs e)
        {
            // FDPNT_FV
            colecaoPtr2dCLFGamaDelta = new CPointCollection();
            // Order is columns, rows, slices in both lists, so index 0, 1, 2 maps to those axes
            // for whoever reads them.
            colecaoPtr2dCLFGamaDelta.Add(new Point(Convert.ToDouble(decimalUpDownGamaColunas.Text), Convert.ToDouble(decimalUpDownDeltaColunas.Text)));
            colecaoPtr2dCLFGamaDelta.Add(new Point(Convert.ToDouble(decimalUpDownGamaLinhas.Text), Convert.ToDouble(decimalUpDownDeltaLinhas.Text)));
            colecaoPtr2dCLFGamaDelta.Add(new Point(Convert.ToDouble(decimalUpDownGamaFatias.Text), Convert.ToDouble(decimalUpDownDeltaFatias.Text)));

            // Phantom dimensions as (columns, rows, slices), read back from the text boxes.
            ptr3dCLF_MC = new Point3D(Convert.ToDouble(textBoxNColunas.Text), Convert.ToDouble(textBoxNLinhas.Text), Convert.ToDouble(textBoxNFatias.Text));

            colecaoPtr2dCLFMinMaxX = new CPointCollection();
            colecaoPtr2dCLFMinMaxX.Add(new Point(Convert.ToDouble(textBoxDimensaoMinC.Text), Convert.ToDouble(textBoxDimensaoMaxC.Text)));
            colecaoPtr2dCLFMinMaxX.Add(new Point(Convert.ToDouble(textBoxDimensaoMinL.Text), Convert.ToDouble(textBoxDimensaoMaxL.Text)));
            colecaoPtr2dCLFMinMaxX.Add(new Point(Convert.ToDouble(textBoxDimensaoMinF.Text), Convert.ToDouble(textBoxDimensaoMaxF.Text)));

            double probX = Convert.ToDouble(textBoxProbX.Text);
            double probY = Convert.ToDouble(textBoxProbY.Text);
            double probZ = Convert.ToDouble(textBoxProbZ.Text);
            double bornaInfinita = probX + probY + probZ;
            // The three weights become cumulative thresholds: probX 1, probY 2, probZ 1 sum to 4
            // and give (0.25, 0.75, 1), with the last always 1.
            ptr3dProbAcumuladaCLF = new Point3D(probX / bornaInfinita, (probX + probY) / bornaInfinita, 1);

            percAmostraVoxels = Convert.ToDouble(textBoxPercAmostra.Text);
            percSementesVoxels = Convert.ToDouble(textBoxPercSementes.Text);
            NMinimoVizinhosCluster = Convert.ToInt32(textBoxNVizinhosClusters.Text);
            NMinimoVizinhosVoxels = Convert.ToInt32(textBoxNVizinhosVoxels.Text);
            paredeMC = Convert.ToInt32(textBoxParede.Text);

            // Only this path sets bCalcular; closing by the menu or the close button leaves it
            // false.
            bCalcular = true;
            Close();
        }

        /// <summary>
        /// Refresh Visual FDP quando mudamo valores do ganho ou do deslocamento usando mouse
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DecimalUpDownGamaDelta_ValueChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            if (bDesenhar) CriaGraficos();
        }

        /// <summary>
        /// Vários eventos do context menu
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MenuItemContextMenu_Click(object sender, RoutedEventArgs e)
        {
            MenuItem menuItem = sender as MenuItem;
            // Tag 0 saves gridPrincipal as PNG and tag 1 closes the window; any other tag does
            // nothing.
            int tag = Convert.ToInt32(menuItem.Tag);

            switch (tag)
            {
                // Save as
                case 0:
                    System.Windows.Forms.SaveFileDialog dlgSalvar = CBitmap.CriaSaveFileDialogBMP(
                        EnumImageFormat.Png, "Salvar Imagem PNG Como...");
                    // A cancelled save dialog returns without writing a file.
                    if (dlgSalvar.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                        CForm.SalvaImagemDeControlePNG(gridPrincipal, dlgSalvar.FileName);
                    else
                        return;
                    break;

                case 1:
                    Close();
                    break;
            }
        }

        /// <summary>
        /// Fecha a tela
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonFechar_Click(object sender, RoutedEventArgs e)
        {
            Close();
            // Unlike the menu close, this also shuts down the whole application.
            System.Windows.Application.Current.Shutdown();                                  
        }
                       
        /// <summary>
        /// Obtem os valores padrões da geração das sementes de determinação de parâmetros de uma FDP normal ou anormal
        /// </summary>
        /// <param name="NAmostras">Número de candidatos</param>
        /// <param name="semente">A semente é gerada a partir um valor randomico ex.:DateTime, FileName, etc </param>
        /// <param name="erLimite">Erro limite em relação ao Erro Relativo Médio</param>
        /// <param name="deltaSpinMin">O menor valor que o deltaSpin pode assumir</param>
        /// <param name="deltaSpinMax">O maior valor que o deltaSpin pode assumir</param>
        /// <param name="gamaSpinMax">O maior valor que o gamaSpin pode assumir</param>
        /// <param name="fan"></param>
        /// <param name="ptr2dORMin"></param>
        /// <param name="ptr2dORMax"></param>
        /// <param name="colecaoPtr2dOR"></param>
        /// <param name="colecaoPtr3dXYorYm"></param>
        /// <returns></returns>
        private CListString ParametrosPadroes(uint NAmostras, int semente, double erLimite, double deltaSpinMin, double deltaSpinMax, double gamaSpinMax, CFantomaSGI fan,
            out Point ptr2dORMin, out Point ptr2dORMax, out CPointCollection colecaoPtr2dOR, out CPoint3DCollection colecaoPtr3dXYorYm)
        {
            // The observed distribution and its extreme points are computed once and shared by
            // every candidate in the loop.
            colecaoPtr2dOR = fan.ContaClusters(255);
            ptr2dORMin = colecaoPtr2dOR.ParametroPosicao(Math.Min);
            ptr2dORMax = colecaoPtr2dOR.ParametroPosicao(Math.Max);
            colecaoPtr3dXYorYm = new CPoint3DCollection();

            // Primeira estimativa
            double gamaSpin;
            double deltaSpin;
            double erroRelativoColunasMedio = 0, gamaColunas = 0, deltaColunas = 0;
            // Starts at double.MaxValue so the first candidate always becomes the best; with
            // NAmostras 0 no candidate runs, gamma and delta are returned as 0.000 and the error
            // field holds double.MaxValue.
            double erroRelativoColunasMedioMin = double.MaxValue;

            // Gera o vetor com Gama, Delta e calcula o erro médio relativo de cada candidato relativo
            Random random = new Random(semente);
            // Stops after NAmostras candidates or as soon as the best mean relative error is at or
            // below erLimite, whichever comes first.
            for (int i = 0; i < NAmostras && erroRelativoColunasMedioMin > erLimite; i++)
            {
                gamaSpin = random.NextDouble() * gamaSpinMax;                                      // 0 <= gamaSpin <= gamaSpinMax
                deltaSpin = random.NextDouble() * (deltaSpinMax - deltaSpinMin) + deltaSpinMin;    // deltaSpinMin <= deltaSpin <= deltaSpinMax
                // The out collection ends holding the last candidate evaluated, not the best one;
                // CriaGraficos rebuilds it from the displayed best parameters afterwards.
                colecaoPtr3dXYorYm = ColecaoPtr3dXYorYmc(colecaoPtr2dOR, ptr2dORMin, ptr2dORMax, gamaSpin, deltaSpin);
                erroRelativoColunasMedio = ErroRelativoMedio(colecaoPtr3dXYorYm);
                // Strictly smaller replaces the best, so on ties the earlier candidate is kept.
                if (erroRelativoColunasMedio < erroRelativoColunasMedioMin)
                {
                    erroRelativoColunasMedioMin = erroRelativoColunasMedio;
                    gamaColunas = gamaSpin;
                    deltaColunas = deltaSpin;
                }
            }

            // 0: gamaSpin
            // 1: deltaSpin
            // 2: dimensãoMin
            // 3: dimesãoMAx
            // 4: per. Max da Dimensão predita para construir o eixo X dos gráficos
            // 5: Erro Relativo Médio             
            CListString vtStrSaida = new CListString
            {
                gamaColunas.ToString("F3"),
                deltaColunas.ToString("F3"),
                ptr2dORMin.X.ToString(),
                ptr2dORMax.X.ToString(),
                ptr2dORMax.Y.ToString(CStringMistas.StrFn(2)),
                erroRelativoColunasMedioMin.ToString(CStringMistas.StrFn(2))
            };                                                                
            return vtStrSaida;
        }
        
        /// <summary>
        /// Cria no intervalo: ptr2dORMin &lt; ptr2dORMax
        /// </summary>
        /// <param name="colecaoPtr2dOR"></param>
        /// <param name="ptr2dORMin"></param>
        /// <param name="ptr2dORMax"></param>
        /// <param name="gama"></param>
        /// <param name="delta"></param>
        /// <returns>CPoint3DCollection(XMC, YOR, YMC)</returns>
        private CPoint3DCollection ColecaoPtr3dXYorYmc(CPointCollection colecaoPtr2dOR, Point ptr2dORMin, Point ptr2dORMax, double gama, double delta)
        {
            // Normaliza X: t -> XNo(t)
            Point[] vtPtrYmc = new Point[colecaoPtr2dOR.Count];
            double XNo;
            for (int i = 0; i < colecaoPtr2dOR.Count; i++)
            {
                // Maps X linearly onto 0 to 1: with min 1 and max 101, X 51 gives 0.5, X 1 gives 0
                // and X 101 gives 1.
                XNo = (colecaoPtr2dOR[i].X - ptr2dORMin.X) / (ptr2dORMax.X - ptr2dORMin.X);
                // Endpoints are pulled inside the range, so in the example above X 1 becomes 0.001
                // and X 101 becomes 0.999.
                if (XNo < 0.001)
                    XNo = 0.001;
                else if (XNo > 0.999)
                    XNo = 0.999;
                // The fitted value at each normalized position comes from CGNA.Fdpnt with the
                // candidate's gamma and delta.
                double Ymc = CGNA.Fdpnt(XNo, gama, delta);
                vtPtrYmc[i] = new Point(XNo, Ymc);
            }

            // Maximo de Ymc
            double YmcMaximo = CEstatistica.Maximo(vtPtrYmc, false);

            // Gera as colunas das FDP ORColunas e YmcColunas
            CPoint3DCollection vtPtr3dXYorYmcColunas = new CPoint3DCollection();
            for (int i = 0; i < vtPtrYmc.Length; i++)
                if (vtPtrYmc[i].Y > 0)
                {
                    // Undoes the normalization: with min 1 and max 101, XNo 0.001 maps back to
                    // 1.1, so the end points move slightly off the observed sizes.
                    double Xc = (ptr2dORMax.X - ptr2dORMin.X) * vtPtrYmc[i].X + ptr2dORMin.X;
                    // Z is scaled so the fitted peak equals the observed maximum: peak 4, target
                    // 20 and a fitted value of 2 give Z 10.
                    vtPtr3dXYorYmcColunas.Add(new Point3D(Xc, colecaoPtr2dOR[i].Y, vtPtrYmc[i].Y * ptr2dORMax.Y / YmcMaximo));
                }
            return vtPtr3dXYorYmcColunas;
        }

        /// <summary>
        /// (ERL_XY1Y2)
        /// O XYorYmc.Y &lt; erroMinimoPercentual * XYorYmc.Y Maximo não é considerado no cálculo do erro relativo
        /// </summary>
        /// <param name="vtptr3dXY1Y2">c3Dpoints_XORYmc</param>
        /// <returns></returns>
        public static double ErroRelativoMedio(CPoint3DCollection vtptr3dXY1Y2)
        {
            int numeroDeErrosRelativosComputados = 0;
            double somatorioDosErrosRelativos = 0;
            // The cutoff is one hundredth of the maximum taken with the Linhas selector; with a
            // maximum of 200, points with Y below 2 are left out of the average.
            double erroMinimoPercentual = vtptr3dXY1Y2.Maximo(EnumNomesDimensoesFantoma.Linhas) / 100;
            for (int i = 0; i < vtptr3dXY1Y2.Count; i++)
                if (vtptr3dXY1Y2[i].Y >= erroMinimoPercentual)
                {
                    numeroDeErrosRelativosComputados++;
                    // Each kept point contributes the relative error between its fitted Z and
                    // observed Y.
                    somatorioDosErrosRelativos += CEstatistica.ErroRelativo(vtptr3dXY1Y2[i].Z, vtptr3dXY1Y2[i].Y);
                }
            // Averages over the kept points only, not over the whole collection.
            return somatorioDosErrosRelativos / numeroDeErrosRelativosComputados;
        }

        /// <summary>
        /// Cria os gráficos usados para estimar os parâmetros MC
        /// </summary>
        private void CriaGraficos()
        {
            // Gamma and delta are read from the spin controls' text, so a value typed or spun by
            // the user is what gets plotted and scored.
            colecaoPtr3dXYorYmcColunas = ColecaoPtr3dXYorYmc(colecaoPtr2dORColunas, ptr2dORColunasMin, ptr2dORColunasMax,
                Convert.ToDouble(decimalUpDownGamaColunas.Text), Convert.ToDouble(decimalUpDownDeltaColunas.Text));
            // Overwrites the two-decimal error from the constructor with a three-decimal value for
            // the current parameters.
            textBoxErroRelativoColunas.Text = ErroRelativoMedio(colecaoPtr3dXYorYmcColunas).ToString("F3");

            colecaoPtr3dXYorYmcLinhas = ColecaoPtr3dXYorYmc(colecaoPtr2dORLinhas, ptr2dORLinhasMin, ptr2dORLinhasMax,
                Convert.ToDouble(decimalUpDownGamaLinhas.Text), Convert.ToDouble(decimalUpDownDeltaLinhas.Text));
            textBoxErroRelativoLinhas.Text = ErroRelativoMedio(colecaoPtr3dXYorYmcLinhas).ToString("F3");

            colecaoPtr3dXYorYmcFatias = ColecaoPtr3dXYorYmc(colecaoPtr2dORFatias, ptr2dORFatiasMin, ptr2dORFatiasMax,
                Convert.ToDouble(decimalUpDownGamaFatias.Text), Convert.ToDouble(decimalUpDownDeltaFatias.Text));
            textBoxErroRelativoFatias.Text = ErroRelativoMedio(colecaoPtr3dXYorYmcFatias).ToString("F3");

            // FDP Colunas
            Point pontoXMax_XIntervalo = CPointCollection.LimiteSuperiorIntervalo(colecaoPtr3dXYorYmcColunas.Maximo(EnumNomesDimensoesFantoma.Colunas), (double)linearAxisColunasX.Interval, new Point(3, 6));
            linearAxisColunasX.Maximum = pontoXMax_XIntervalo.X;
            linearAxisColunasX.Interval = pontoXMax_XIntervalo.Y;

            Point pontoYMax_YIntervalo = CPointCollection.LimiteSuperiorIntervalo(colecaoPtr3dXYorYmcColunas.Maximo(EnumNomesDimensoesFantoma.Linhas), (double)linearAxisColunasY.Interval, new Point(3, 6));
            linearAxisColunasY.Maximum = pontoYMax_YIntervalo.X;
            linearAxisColunasY.Interval = pontoYMax_YIntervalo.Y;

            // Each 3D point is split into two series on the same X: Y as the observed curve and Z
            // as the fitted one.
            KeyValuePair<double, double>[] vtORColunas = new KeyValuePair<double, double>[colecaoPtr3dXYorYmcColunas.Count];
            KeyValuePair<double, double>[] vtMCColunas = new KeyValuePair<double, double>[colecaoPtr3dXYorYmcColunas.Count];
            for (int i = 0; i < vtMCColunas.Length; i++)
            {
                vtORColunas[i] = new KeyValuePair<double, double>(colecaoPtr3dXYorYmcColunas[i].X, colecaoPtr3dXYorYmcColunas[i].Y);
                vtMCColunas[i] = new KeyValuePair<double, double>(colecaoPtr3dXYorYmcColunas[i].X, colecaoPtr3dXYorYmcColunas[i].Z);
            }
            dvcFDPColunasMC.ItemsSource = vtMCColunas;
            dvcFDPColunasOR.ItemsSource = vtORColunas;

            // FDP Linhas
            pontoXMax_XIntervalo = CPointCollection.LimiteSuperiorIntervalo(colecaoPtr3dXYorYmcLinhas.Maximo(EnumNomesDimensoesFantoma.Colunas), (double)linearAxisLinhasX.Interval, new Point(3, 6));
            linearAxisLinhasX.Maximum = pontoXMax_XIntervalo.X;
            linearAxisLinhasX.Interval = pontoXMax_XIntervalo.Y;

            pontoYMax_YIntervalo = CPointCollection.LimiteSuperiorIntervalo(colecaoPtr3dXYorYmcLinhas.Maximo(EnumNomesDimensoesFantoma.Linhas), (double)linearAxisLinhasY.Interval, new Point(3, 6));
            linearAxisLinhasY.Maximum = pontoYMax_YIntervalo.X;
            linearAxisLinhasY.Interval = pontoYMax_YIntervalo.Y;

            KeyValuePair<double, double>[] vtORLinhas = new KeyValuePair<double, double>[colecaoPtr3dXYorYmcLinhas.Count];
            KeyValuePair<double, double>[] vtMCLinhas = new KeyValuePair<double, double>[colecaoPtr3dXYorYmcLinhas.Count];
            for (int i = 0; i < vtMCLinhas.Length; i++)
            {
                vtORLinhas[i] = new KeyValuePair<double, double>(colecaoPtr3dXYorYmcLinhas[i].X, colecaoPtr3dXYorYmcLinhas[i].Y);
                vtMCLinhas[i] = new KeyValuePair<double, double>(colecaoPtr3dXYorYmcLinhas[i].X, colecaoPtr3dXYorYmcLinhas[i].Z);
            }
            dvcFDPLinhasOR.ItemsSource = vtORLinhas;
            dvcFDPLinhasMC.ItemsSource = vtMCLinhas;

            // FDP Fatias
            pontoXMax_XIntervalo = CPointCollection.LimiteSuperiorIntervalo(colecaoPtr3dXYorYmcFatias.Maximo(EnumNomesDimensoesFantoma.Colunas), (double)linearAxisFatiasX.Interval, new Point(3, 6));
            linearAxisFatiasX.Maximum = pontoXMax_XIntervalo.X;
            linearAxisFatiasX.Interval = pontoXMax_XIntervalo.Y;

            pontoYMax_YIntervalo = CPointCollection.LimiteSuperiorIntervalo(colecaoPtr3dXYorYmcFatias.Maximo(EnumNomesDimensoesFantoma.Linhas), (double)linearAxisFatiasY.Interval, new Point(3, 6));
            linearAxisFatiasY.Maximum = pontoYMax_YIntervalo.X;
            linearAxisFatiasY.Interval = pontoYMax_YIntervalo.Y;

            KeyValuePair<double, double>[] vtORFatias = new KeyValuePair<double, double>[colecaoPtr3dXYorYmcFatias.Count];
            KeyValuePair<double, double>[] vtMCFatias = new KeyValuePair<double, double>[colecaoPtr3dXYorYmcFatias.Count];
            for (int i = 0; i < vtMCFatias.Length; i++)
            {
                vtORFatias[i] = new KeyValuePair<double, double>(colecaoPtr3dXYorYmcFatias[i].X, colecaoPtr3dXYorYmcFatias[i].Y);
                vtMCFatias[i] = new KeyValuePair<double, double>(colecaoPtr3dXYorYmcFatias[i].X, colecaoPtr3dXYorYmcFatias[i].Z);
            }
            dvcFDPFatiasOR.ItemsSource = vtORFatias;
            dvcFDPFatiasMC.ItemsSource = vtMCFatias;
        }
    }
}
