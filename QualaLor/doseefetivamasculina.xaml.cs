/*
 * Reads a tab-separated table from the application resources into a matrix of coefficients (one
 * row per energy, one column per organ) and a vector of organ weights. It then computes an
 * effective-dose vector per energy as the matrix times the weights. Picking an organ radio button
 * copies that organ's column and redraws two tables and two charts: the organ's own values and the
 * effective dose. The chart-type radio buttons change the axis scaling of each chart separately.
 * The bDesenhar flag holds back all drawing until the constructor has loaded the data, and
 * bAtualizarLayout carries a relayout request from the context menu to the next layout pass.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using C1.WPF.C1Chart;
using System.Windows.Threading;

namespace QualaLor
{
    /// <summary>
    /// Interaction logic for DoseEfetivaMasculina.xaml
    /// </summary>
    public partial class DoseEfetivaMasculina : Window
    {
        /// <summary>
        /// Set by a context-menu action and cleared by StackPanel_LayoutUpdated, so the window is
        /// resized only once per menu action.
        /// </summary>
        private bool bAtualizarLayout;
        /// <summary>
        /// False while the constructor runs, so Checked events raised during InitializeComponent or
        /// while the organ buttons are built do no drawing before the data exists.
        /// </summary>
        private readonly bool bDesenhar;
        /// <summary>
        /// Header text as written in the XAML, kept so the organ name can be appended each time;
        /// once the header is replaced by a TextBlock, reading it back as a string would give null.
        /// </summary>
        private readonly string strTituloTabelaD0;
        private readonly string strTituloX;
        private readonly string strTituloDY;
        private readonly string strTituloDEMY;
        private readonly string strTituloGraficoD0;
        /// <summary>
        /// Number formats passed to ToListCSzs2D for the energy and value columns of both tables.
        /// </summary>
        private readonly ChartAxisTitles sz2dFormatos;
        private readonly Brush[] vtPinceis;
        /// <summary>
        /// Maps each chart-type radio button label to its scaling; a button's Content must equal a
        /// key exactly, or the stored type stays unchanged.
        /// </summary>
        private readonly SortedList<string, EnumTipoGrafico> sortedListRotuloListaGraficos_EnumTipoGrafico;
        private readonly EnumDescripionDictionary<EnumOrgaosICRP103> dicOrgaosICRP103;
        private CListString listaStrNomesOrgaos;
        private List<int> listaIntIDOrgaos;
        /// <summary>
        /// Rows follow energies in ascending order and columns follow organs in the order their
        /// header lines appear in the data.
        /// </summary>
        private MatrixR mtr2dXuCC;
        private VectorR vtrXuEnergia, vtrXuWT103, vtrXuOrgao, vtrXuDoseEfetiva;
        private EnumTipoGrafico enumTipoGraficoD = EnumTipoGrafico.MonologX, enumTipoGraficoE = EnumTipoGrafico.MonologX;
        private EnumOrgaosICRP103 enumOrgaosICRP103;
        readonly EnumTemasMicrosoft enumTemaD, enumTemaE;
        public DoseEfetivaMasculina()
        {
            bDesenhar = false;
            strTituloX = "Energia (keV)";
            strTituloDY = "D/INAK (mGy/mGy)";
            strTituloDEMY = "E/INAK (mSv/mGy)";
            // Built before InitializeComponent because XAML-raised Checked handlers can run during
            // it and rely on these fields.
            sz2dFormatos = new ChartAxisTitles(CStringMistas.StrFn(0), CStringMistas.StrFn(5));
            vtPinceis = new Brush[] { Brushes.Red, Brushes.Blue, Brushes.Green, Brushes.Black };
            sortedListRotuloListaGraficos_EnumTipoGrafico = new SortedList<
                string, EnumTipoGrafico>
            {
                { "Linear", EnumTipoGrafico.Linear },
                { "Monolog X", EnumTipoGrafico.MonologX },
                { "Monolog Y", EnumTipoGrafico.MonologY },
                { "Dilog", EnumTipoGrafico.Dilog }
            };
            enumTemaD = EnumTemasMicrosoft.Office2003Classic;
            enumTemaE = EnumTemasMicrosoft.Office2003Olive;
            InitializeComponent();
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            // Caps the window at 95% of the primary screen width and 97% of its height, keeping
            // the XAML size when it is smaller.
            this.Width = System.Math.Min(this.Width, 0.95 * SystemParameters.FullPrimaryScreenWidth);
            this.Height = System.Math.Min(this.Height, 0.97 * SystemParameters.FullPrimaryScreenHeight);
            strTituloTabelaD0 = groupBoxTabelaOrgao.Header as string;
            strTituloGraficoD0 = groupBoxGraficoOrgao.Header as string;
            CListString listaStrDadosBrutos = CListString.ToCListString(
                QualaLor.Properties.Resources.DadosAmbientais,
                CStringMistas.cProximaLinha);
            ObtemDados(listaStrDadosBrutos);
            // The column count of mtr2dXuCC equals the number of organ header lines, which is also
            // the length of vtrXuWT103, so the product gives one effective-dose value per energy
            // row.
            vtrXuDoseEfetiva = mtr2dXuCC * vtrXuWT103;
            this.ContextMenu = CControlesWPF.AdicionaMenuDeContextoWPF_Pt(
                new bool[] { true, true, true, false, true },
                MenuItemContextMenu_Click);
            // The order of this dictionary's keys is what CalculosEAtualizacoes uses to pick a
            // matrix column, so it must match the order of the organ columns in the data.
            dicOrgaosICRP103 = CControlesWPF.
                LimpaConteinerECriaColecaoRadioButtonWPFEnumOrgaosICRP103(
                RadioButtonOrgaos_Checked, ref stackpanelOrgaos);
            bDesenhar = true;
        }
        public DoseEfetivaMasculina(System.Drawing.Bitmap bmpIcone) : this()
        {
            this.Icon = CBitmap.ToImageSource(bmpIcone);
        }
        /// <summary>
        /// The chained constructors run first and do all the loading; the readonly theme fields can
        /// still be reassigned here because this is a constructor.
        /// </summary>
        public DoseEfetivaMasculina(EnumTemasMicrosoft enumTemaDose,
            EnumTemasMicrosoft enumTemaDEM, System.Drawing.Bitmap bmpIcone) : this(bmpIcone)
        {
            enumTemaD = enumTemaDose;
            enumTemaE = enumTemaDEM;
        }
        private void MenuItemContextMenu_Click(object sender,
            RoutedEventArgs e)
        {
            if (sender is MenuItem)
            {
                CControlesMistos.MenuMisto(
                    stackpanelGraficos, this, sender);
                // The resize itself is postponed to the next LayoutUpdated, after the menu action
                // has changed the panel.
                bAtualizarLayout = true;
            }
        }
        private void RadioButtonOrgaos_Checked(object sender,
            RoutedEventArgs e)
        {
            if (bDesenhar)
            {
                RadioButton radioButtonAtu = sender as RadioButton;
                // Checked fires only on the newly selected button, but the IsChecked test keeps
                // the handler from acting on any other state.
                if (radioButtonAtu.IsChecked == true)
                {
                    if (groupBoxTabelaOrgao.Visibility == Visibility.Hidden)
                        groupBoxTabelaOrgao.Visibility = Visibility.Visible;
                    if (groupBoxTabelaE.Visibility == Visibility.Hidden)
                        groupBoxTabelaE.Visibility = Visibility.Visible;
                    // Finds the enum value whose description equals the button's text; if none
                    // matches, nothing is redrawn.
                    foreach (EnumOrgaosICRP103 enumOrgaosICRP103 in dicOrgaosICRP103.Keys)
                    {
                        if ((radioButtonAtu.Content as string).Equals(
                            dicOrgaosICRP103[enumOrgaosICRP103]))
                        {
                            this.enumOrgaosICRP103 = enumOrgaosICRP103;
                            CalculosEAtualizacoes(enumTipoGraficoD,
                                enumTipoGraficoE, enumTemaD, enumTemaE,
                                this.enumOrgaosICRP103);
                            break;
                        }
                    }
                }
            }
        }
        private void RadioButtonTipoGraficoD_Checked(object sender,
            RoutedEventArgs e)
        {
            RadioButton radioButtonAtu = sender as RadioButton;
            if (radioButtonAtu.IsChecked == true)
            {
                // Linear search over the four labels; a match stores the scaling, and the redraw
                // below happens regardless, using the last stored value.
                for (int i = 0; i < sortedListRotuloListaGraficos_EnumTipoGrafico.Count; i++)
                    if ((radioButtonAtu.Content as string).Equals(
                        sortedListRotuloListaGraficos_EnumTipoGrafico.Keys[i]))
                    {
                        enumTipoGraficoD = sortedListRotuloListaGraficos_EnumTipoGrafico.Values[i];
                        break;
                    }
            }
            if (bDesenhar)
                CalculosEAtualizacoes(enumTipoGraficoD, enumTipoGraficoE,
                    enumTemaD, enumTemaE, enumOrgaosICRP103);
        }
        private void RadioButtonTipoGraficoE_Checked(object sender,
            RoutedEventArgs e)
        {
            RadioButton radioButtonAtu = sender as RadioButton;
            if (radioButtonAtu.IsChecked == true)
            {
                for (int i = 0; i < sortedListRotuloListaGraficos_EnumTipoGrafico.Count; i++)
                    if ((radioButtonAtu.Content as string).Equals(
                        sortedListRotuloListaGraficos_EnumTipoGrafico.Keys[i]))
                    {
                        enumTipoGraficoE = sortedListRotuloListaGraficos_EnumTipoGrafico.Values[i];
                        break;
                    }
            }
            if (bDesenhar)
                CalculosEAtualizacoes(enumTipoGraficoD, enumTipoGraficoE,
                    enumTemaD, enumTemaE, enumOrgaosICRP103);
        }
        /// <summary>
        /// LayoutUpdated fires often, so both flags gate the work; the flag is cleared before the
        /// state change because maximizing and restoring causes further layout passes.
        /// </summary>
        private void StackPanel_LayoutUpdated(object sender, System.EventArgs e)
        {
            if (bDesenhar && bAtualizarLayout)
            {
                bAtualizarLayout = false;
                // Maximizing and then restoring forces the window to measure and arrange its
                // contents again at normal size.
                WindowState = WindowState.Maximized;
                WindowState = WindowState.Normal;
            }
        }
        private void AtualizaTabela(GroupBox groupbox, DataGrid datagrid, VectorR vtrXuY)
        {
            if (groupbox.Visibility == Visibility.Hidden)
                groupbox.Visibility = Visibility.Visible;
            // The grid is detached from its old source first, so the new table from
            // PreencheTabela2 is bound fresh.
            if (datagrid.ItemsSource != null)
                datagrid.ItemsSource = null;
            // Pairs each energy with the matching value of vtrXuY; both vectors have one entry per
            // energy row.
            List<ChartAxisTitles> listaDeMatriz2DStrings = CStringMistas.ToListCSzs2D(vtrXuEnergia, vtrXuY, sz2dFormatos);
            datagrid.ItemsSource = CTabelaMista.PreencheTabela2(listaDeMatriz2DStrings);
            UpdateLayout();
        }
        private void AtualizaGrafico(Grid gridAtual, string strTituloX, string strTituloY,
            EnumTipoGrafico enumTipoGrafico, EnumTemasMicrosoft enumTemaDose, VectorR vtrXuY)
        {
            CPointCollection listaColecaoPtr2dXY = CChartWPF.ColecaoPontosGrafico(vtrXuEnergia, vtrXuY);
            CriaEExibeEmGridC1Chart(gridAtual, listaColecaoPtr2dXY, new ChartAxisTitles(strTituloX, strTituloY),
                enumTemaDose, enumTipoGrafico);
        }
        /// <summary>
        /// Builds a new chart on each call and replaces whatever the grid held, so only one chart
        /// is shown per grid.
        /// </summary>
        public void CriaEExibeEmGridC1Chart(Grid gridGrafico, CPointCollection colecaoPtr2dXY,
            ChartAxisTitles szs2Titulos_XY, EnumTemasMicrosoft enumTema, EnumTipoGrafico enumTipoGraf)
        {
            C1ChartWPF c1ChartWPF = new C1ChartWPF()
            {
                ChartType = ChartType.XYPlot,
                HorizontalAlignment = System.Windows.HorizontalAlignment.Center,
                VerticalAlignment = System.Windows.VerticalAlignment.Center,
                FontSize = 12,
                Width = gridGrafico.ActualWidth,
                Height = gridGrafico.ActualHeight,
                CustomPalette = new Brush[] {
                    vtPinceis[2], vtPinceis[3]}
            };
            ChartView c1ChartView = new ChartView
            {
                Margin = new System.Windows.Thickness(50, 5, 20, 30),
                AxisX = new Axis
                {
                    Title = new TextBlock()
                    {
                        Text = szs2Titulos_XY.STRColunas,
                        TextAlignment = System.Windows.TextAlignment.Center
                    }
                },
                AxisY = new Axis
                {
                    Title = new TextBlock()
                    {
                        Text = szs2Titulos_XY.STRLinhas,
                        TextAlignment = System.Windows.TextAlignment.Center
                    }
                }
            };
            XYDataSeries xySeries = new XYDataSeries
            {
                XValuesSource = colecaoPtr2dXY.ToArray1DR(true),
                ValuesSource = colecaoPtr2dXY.ToArray1DR(false),
                SymbolSize = new Size(3, 3),
                SymbolFill = vtPinceis[2],
                SymbolStroke = vtPinceis[2],
                SymbolStrokeThickness = 2
            };
            c1ChartWPF.CriaC1Chart_XY(c1ChartView, xySeries, enumTema, enumTipoGraf);
            gridGrafico.Children.Clear();
            gridGrafico.Children.Add(c1ChartWPF);
        }
        private void CalculosEAtualizacoes(EnumTipoGrafico enumTipoGrafD,
            EnumTipoGrafico enumTipoGrafE, EnumTemasMicrosoft enumTemaDose,
            EnumTemasMicrosoft enumTemaDEM, EnumOrgaosICRP103 enumvalorAtual)
        {
            if (groupboxGraficos.Visibility == System.Windows.Visibility.Hidden)
                groupboxGraficos.Visibility = System.Windows.Visibility.Visible;
            // tValor is the key's position in the dictionary; if enumvalorAtual is not found it
            // stays 0, column 0 is used and the headers are left as they were.
            int tValor = 0, index = 0;
            foreach (EnumOrgaosICRP103 comando in dicOrgaosICRP103.Keys)
            {
                if (comando == enumvalorAtual)
                {
                    // For example, the third key in enumeration order gives index 2, so column 2
                    // of mtr2dXuCC is shown.
                    tValor = index;
                    groupBoxTabelaOrgao.Header = new TextBlock()
                    {
                        Text = strTituloTabelaD0 + " " + dicOrgaosICRP103[comando],
                        FontWeight = FontWeights.Bold,
                    };
                    groupBoxGraficoOrgao.Header = new TextBlock()
                    {
                        Text = strTituloGraficoD0 + " " + dicOrgaosICRP103[comando],
                        FontWeight = FontWeights.Bold,
                    };
                    break;
                }
                index++;
            }
            // Copies one organ column: one value per energy, in the same ascending order as
            // vtrXuEnergia.
            vtrXuOrgao = mtr2dXuCC.GetColVector(tValor);
            // Gera tabela.
            AtualizaTabela(groupBoxTabelaOrgao, dataGridOrgao2, vtrXuOrgao);
            // The effective-dose table and chart do not depend on the organ chosen, but they are
            // rebuilt with it so both appear together.
            AtualizaTabela(groupBoxTabelaE, dataGridE2, vtrXuDoseEfetiva);
            // Gera gráficos
            AtualizaGrafico(gridChartD, strTituloX, strTituloDY, enumTipoGrafD, enumTemaDose, vtrXuOrgao);
            AtualizaGrafico(gridChartE, strTituloX, strTituloDEMY, enumTipoGrafE, enumTemaDEM, vtrXuDoseEfetiva);
        }
        /// <summary>
        /// Expects a header line (skipped), then lines of id, name and weight, then a line whose
        /// first field contains "Energia", then lines of energy followed by one value per organ; an
        /// empty line ends each section.
        /// </summary>
        private void ObtemDados(CListString listaStrDadosBrutos)
        {
            string strEnergia = "Energia";
            listaIntIDOrgaos = new List<int>();
            listaStrNomesOrgaos = new CListString();
            List<double> listaDouCoefOrgaos = new List<double>();
            SortedList<double, List<double>> sortedListEnergia_DosimetriaOrgaos = new SortedList<double, List<double>>();
            for (int i = 0; i < listaStrDadosBrutos.Count; i++)
            {
                // Parsing stops at the first null or empty line, so nothing after a blank line is
                // read.
                if (!CStringMistas.EStringNaoNulaENaoVazia(listaStrDadosBrutos[i]))
                    break;
                string[] vtrStrAux = CStringMistas.Split(CStringMistas.cTabulacao, listaStrDadosBrutos[i]);
                string strAtual = vtrStrAux[0];
                if (strAtual.Contains(strEnergia))
                {
                    // The number of organ lines read so far sets how many value columns are taken
                    // from each energy line.
                    int i2 = listaIntIDOrgaos.Count;
                    for (i++; i < listaStrDadosBrutos.Count; i++)
                    {
                        if (!CStringMistas.EStringNaoNulaENaoVazia(listaStrDadosBrutos[i]))
                            break;
                        vtrStrAux = CStringMistas.Split(CStringMistas.cTabulacao, listaStrDadosBrutos[i]);
                        double douEnergia = CConverteMistas.ToDouble(vtrStrAux[0]);
                        List<double> listaDouOrgaoAtual = new List<double>();
                        // For example, with two organs the line "10\t0.5\t0.3" stores the energy
                        // 10 with the values [0.5, 0.3]; extra fields are ignored.
                        for (int j = 1; j <= i2; j++)
                            listaDouOrgaoAtual.Add(CConverteMistas.ToDouble(vtrStrAux[j]));
                        // The SortedList orders rows by energy whatever their order in the file;
                        // an energy that appears twice makes Add throw.
                        sortedListEnergia_DosimetriaOrgaos.Add(douEnergia, listaDouOrgaoAtual);
                    }
                    break;
                }
                else
                {
                    // Index 0 is the header line and is skipped; each later line before "Energia"
                    // adds one organ.
                    if (i > 0)
                    {
                        listaIntIDOrgaos.Add(CConverteMistas.ToInt(strAtual));
                        listaStrNomesOrgaos.Add(vtrStrAux[1]);
                        listaDouCoefOrgaos.Add(CConverteMistas.ToDouble(vtrStrAux[2]));
                    }
                }
            }
            vtrXuWT103 = VectorR.ToVectorR(listaDouCoefOrgaos);
            // Every weight from index 14 onward is overwritten with the same fixed value,
            // replacing what the data gave for those organs.
            for (int i = 0; i < vtrXuWT103.GetSize(); i++) if (i > 13) 
                    vtrXuWT103[i] = 0.00923076923076923;
            vtrXuEnergia = new VectorR(sortedListEnergia_DosimetriaOrgaos.Count);
            // The column count comes from the first energy row, which equals the organ count; with
            // no energy lines, Values[0] throws.
            mtr2dXuCC = new MatrixR(vtrXuEnergia.GetSize(), sortedListEnergia_DosimetriaOrgaos.Values[0].Count);
            for (int i = 0; i < mtr2dXuCC.Rows; i++)
            {
                vtrXuEnergia[i] = sortedListEnergia_DosimetriaOrgaos.Keys[i];
                for (int j = 0; j < mtr2dXuCC.Cols; j++)
                    mtr2dXuCC[i, j] = sortedListEnergia_DosimetriaOrgaos.Values[i][j];
            }
        }
    }
}
