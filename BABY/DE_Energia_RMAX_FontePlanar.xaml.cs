/*
 * Shows stored simulation results for one ΔR and lets the user compare them in a table and two
 * families of charts: values against energy at a fixed rmax, and values against rmax at a fixed
 * energy. The constructor first asks for ΔR in a modal dialog, and closes the windows if it is not
 * confirmed. Nothing is drawn until the calculate button sets bDesenhar. After that, every change
 * to a combo box, dosimetry radio button or chart-type radio button rebuilds everything through
 * CriaTabelasEGraficos. That method loads data for the chosen quantity, turns it into string rows
 * with PreencheTabela, and parses those same rows back into numeric matrices for the charts. The
 * number formats written by PreencheTabela must therefore stay parseable by DadosParaGraficos_E
 * and DadosParaGraficos_RMAX.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Globalization;
using C1.WPF.C1Chart;
using QualaLor;
using ArquivosDeDados;

namespace BABY
{
    public partial class DE_Energia_RMAX_FontePlanar : Window
    {
        #region Declarações

        /// <summary>
        /// Stays false until the calculate button is first clicked, so the selection and
        /// radio-button handlers do not build tables while the constructor is still filling the
        /// combo boxes.
        /// </summary>
        private bool bDesenhar = false;
        /// <summary>
        /// Public result of the constructor: true only when the ΔR dialog was confirmed; on false
        /// the constructor has already asked for the windows to close.
        /// </summary>
        public bool bCalcular = false;
        /// <summary>
        /// Armed after a PNG export and consumed once by stackPanelCharts_LayoutUpdated.
        /// </summary>
        private bool bAtualizarLayout;
        /// <summary>
        /// Height of gridCharts row 1 saved before CIC or CMC collapse that row to 0, so IDC2p and
        /// CACp can restore it.
        /// </summary>
        private GridLength gridLengthLinhaCV;
        private char cSeparadorDecimal;

        // Tipos de gráficos
        private EnumTipoGrafico enumTipoGraficoCC_E;
        private EnumTipoGrafico enumTipoGraficoCV_E;
        private EnumTipoGrafico enumTipoGraficot_E;
        private EnumTipoGrafico enumTipoGraficoCC_RMAX;
        private EnumTipoGrafico enumTipoGraficoCV_RMAX;
        private EnumTipoGrafico enumTipoGraficot_RMAX;

        // Simulação e dados
        private EnumGraficosDosimetria enumTipoDosimetria_Simulacao;
        private string strTituloEixoY_Dosimetria;
        /// <summary>
        /// ΔR chosen in the dialog divided by 100, e.g. a choice of 2.5 gives 0.025, which the
        /// table header prints with the unit m.
        /// </summary>
        private double deltaR_Simulacao;
        private string strSeparadorDecimal;
        private string strChaveSimulacaoRMAX;
        private string strNomeOrgaoPortugues_Simulacao;
        private string strNomeOrgaoIngles_Simulacao;
        /// <summary>
        /// X is the selected energy and Y the selected rmax; energy charts are sliced at Y and rmax
        /// charts at X.
        /// </summary>
        private Point ptr2dEnergiaRMAX_Simulacao;

        /// <summary>
        /// Input lines for the RMAX simulation key; passed to every ObterDadosDaSimulacaoRMAX
        /// query.
        /// </summary>
        private List<string> listStrArquivoEntradaRMAX;
        /// <summary>
        /// Entries are "English;Portuguese" pairs split on semicolon. The last three entries are
        /// read by ObtemNomeOrgaoEDados for CACp (Count - 3), CIC (Count - 2) and CMC (Count - 1);
        /// all earlier entries are organs.
        /// </summary>
        private List<string> listStrNomesOrgaosInglesPortugues;
        /// <summary>
        /// Both lists are overwritten on every PreencheTabela call, and their counts size the chart
        /// matrices.
        /// </summary>
        private List<double> listaDoubleRMAX_Simulacao;
        private List<double> listaDoubleEnergia_Simulacao;
        /// <summary>
        /// Keyed by "energy_rmax" strings, as PreencheTabela rebuilds them for lookup. Index 0 is
        /// the value, 1 the CV and 2 the time for IDC2p/CACp; index 0 is the value and 1 the time
        /// for CIC/CMC.
        /// </summary>
        private SortedList<string, double[]> sortedListEnergiaRMAX_DporINAKCVt_Simulacao;

        #endregion

        #region Construtor
        public DE_Energia_RMAX_FontePlanar(List<string> listStrNomesOrgaosInglesPortugues, string strChaveSimulacaoRMAX, string[] strsChavesSimulacoesDeltaR)
        {
            InitializeComponent();

            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            // The window opens at 95% of the primary screen size.
            Width = 0.95 * SystemParameters.PrimaryScreenWidth;
            Height = 0.95 * SystemParameters.PrimaryScreenHeight;

            #region Definições de separador decimal
            strSeparadorDecimal = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            // Keeps the first character of the culture's decimal separator, e.g. ',' under a
            // Portuguese culture.
            cSeparadorDecimal = strSeparadorDecimal.ToCharArray()[0];
            #endregion

            this.strChaveSimulacaoRMAX = strChaveSimulacaoRMAX;

            #region Inicializa visibilidade dos controles
            // Selectors, the calculate button and the output panels start hidden; the dosimetry
            // radio buttons and the calculate button reveal them.
            comboBoxOrgaos.Visibility = Visibility.Hidden;
            comboBoxEnergia.Visibility = Visibility.Hidden;
            comboBoxRMAX.Visibility = Visibility.Hidden;
            textBlockOrgaos.Visibility = Visibility.Hidden;
            textBlockEnergia.Visibility = Visibility.Hidden;
            textBlockRMAX.Visibility = Visibility.Hidden;
            buttonCalcularGraficos.Visibility = Visibility.Hidden;
            stackPanelTabela.Visibility = Visibility.Hidden;
            stackPanelCharts.Visibility = Visibility.Hidden;
            #endregion

            #region Inicializa parâmetros para preenchimento dos ComboBox
            this.listStrNomesOrgaosInglesPortugues = listStrNomesOrgaosInglesPortugues;

            List<string> list = new List<string>();
            string[] strs;
            string str = null;
            // Skips the three trailing non-organ entries. It collects Portuguese organ names for
            // the combo box and keeps the English name of the first entry in str, which serves as
            // the sample organ for the ΔR and energy/rmax queries. With fewer than four entries
            // the loop does not run and str stays null.
            for (int i = 0; i < this.listStrNomesOrgaosInglesPortugues.Count - 3; i++)
            {
                strs = this.listStrNomesOrgaosInglesPortugues[i].Split(CString.cPontoEVirgula);
                list.Add(strs[1]);
                if (i == 0) str = strs[0];
            }

            listStrArquivoEntradaRMAX = CDados.ToListString("Chave:", this.strChaveSimulacaoRMAX, true);

            List<string> list1;
            SortedList<string, double[]> sortedList1;
            List<double> doubleList1;

            list1 = (CDados.ToListString("Chave:", strsChavesSimulacoesDeltaR, true));
            // Loads IDC2p ΔR data for the sample organ only to learn which ΔR values exist; the
            // dialog lists them via ObtemListaDouble_VarY, which splits the keys on underscore.
            sortedList1 = MainWindow.ObterDadosDaSimulacaoDeltaR(str, strsChavesSimulacoesDeltaR, list1, EnumGraficosDosimetria.IDC2p);
            doubleList1 = MainWindow.ObtemListaDouble_VarY(sortedList1, CString.cSublinhado);
            ComboBoxWPF comboBoxWPF = new ComboBoxWPF(Icon, "Escolha o valor do ΔR (cm)", CString.ToListString(doubleList1));
            // ShowDialog blocks until the dialog closes. The choice is then read from the static
            // ComboBoxWPF.strValorSelecionado, not from this instance.
            comboBoxWPF.ShowDialog();
            #endregion

            if (comboBoxWPF.bCalcular)
            {
                #region Preenche parâmetros e inicializa controles da janela
                deltaR_Simulacao = Convert.ToDouble(ComboBoxWPF.strValorSelecionado) / 100;

                #region Preenche comboBoxOrgaos
                // Organ names are shown in alphabetical order; a random item is preselected so the
                // combo box does not start empty.
                list.Sort();
                comboBoxOrgaos.ItemsSource = list;
                int r = CGNA.randNativo.Next(comboBoxOrgaos.Items.Count);
                comboBoxOrgaos.Text = comboBoxOrgaos.Items[r] as string;
                #endregion

                #region Preenche comboBoxEnergia
                // The energy and rmax choices come from the sample organ's IDC2p data and are
                // offered for every dosimetry type and organ.
                sortedListEnergiaRMAX_DporINAKCVt_Simulacao = MainWindow.ObterDadosDaSimulacaoRMAX(str, this.strChaveSimulacaoRMAX, listStrArquivoEntradaRMAX, EnumGraficosDosimetria.IDC2p);
                listaDoubleEnergia_Simulacao = MainWindow.ObtemListaDouble_VarX(sortedListEnergiaRMAX_DporINAKCVt_Simulacao, CString.cSublinhado);
                comboBoxEnergia.ItemsSource = CString.ToListString(listaDoubleEnergia_Simulacao);
                r = CGNA.randNativo.Next(comboBoxEnergia.Items.Count);
                comboBoxEnergia.Text = comboBoxEnergia.Items[r] as string;
                #endregion

                #region Preenche comboBoxRMAX e inicializa os Points
                listaDoubleRMAX_Simulacao = MainWindow.ObtemListaDouble_VarY(sortedListEnergiaRMAX_DporINAKCVt_Simulacao, CString.cSublinhado);
                comboBoxRMAX.ItemsSource = CString.ToListString(listaDoubleRMAX_Simulacao);
                r = CGNA.randNativo.Next(comboBoxRMAX.Items.Count);
                comboBoxRMAX.Text = comboBoxRMAX.Items[r] as string;
                #endregion

                // Initial chart styles, one per chart; radioButtonTipoGrafico24_Checked replaces
                // them later.
                enumTipoGraficoCC_E = EnumTipoGrafico.SemMarkers;
                enumTipoGraficoCC_RMAX = EnumTipoGrafico.Line;
                enumTipoGraficoCV_E = EnumTipoGrafico.Spline;
                enumTipoGraficoCV_RMAX = EnumTipoGrafico.Line;
                enumTipoGraficot_E = EnumTipoGrafico.SemMarkers;
                enumTipoGraficot_RMAX = EnumTipoGrafico.Line;

                bCalcular = true;
                #endregion
            }
            else
            {
                bCalcular = false;
                // Cancelling the ΔR dialog closes this window and the main one instead of leaving
                // an empty window.
                CControles.FechaJanelasSecundariaEPrincipalWPF(this);
            }
        }
        #endregion

        #region Eventos
        /// <summary>
        /// After a PNG export, briefly maximising and restoring the window forces a fresh layout.
        /// The flag is cleared first, so the layout passes this causes do not toggle the window
        /// again.
        /// </summary>
        private void stackPanelCharts_LayoutUpdated(object sender, EventArgs e)
        {
            if (bDesenhar && bAtualizarLayout) // Para evitar a exceção de memória, ocorrência antes 2.01.04.22
            {
                bAtualizarLayout = false;
                WindowState = WindowState.Maximized;
                WindowState = WindowState.Normal;
            }
        }

        /// <summary>
        /// Shared by the context-menu items and the buttons, dispatched on the sender type and its
        /// Tag. Menu Tag 0 exports the charts as PNG and any other menu Tag closes this window,
        /// with Tag 2 also shutting the application down. Button Tag 0 shows the panels and draws,
        /// and any other button Tag closes both windows.
        /// </summary>
        private void menuItemContextMenuButton_Click(object sender, RoutedEventArgs e)
        {
            if (sender is MenuItem)
            {
                int input = Convert.ToInt32((sender as MenuItem).Tag);
                if (input == 0)
                {
                    CIO.SalvaImagemDeControlePNG(stackPanelCharts);

                    bAtualizarLayout = true;
                }
                else
                {
                    Close();
                    if (input == 2) Application.Current.Shutdown();
                }
            }
            else if (sender is Button)
            {
                int input = Convert.ToInt32((sender as Button).Tag);
                if (input == 0) // Refazer -> Desenhar
                {
                    if (stackPanelTabela.Visibility == Visibility.Hidden)         stackPanelTabela.Visibility = Visibility.Visible;
                    if (stackPanelCharts.Visibility == Visibility.Hidden)         stackPanelCharts.Visibility = Visibility.Visible;

                    // From here on, selection and radio-button changes redraw immediately.
                    if (!bDesenhar) bDesenhar = true;

                    // All three selections must exist, even for CACp, CIC and CMC, where the organ
                    // combo box is hidden and its value is ignored.
                    if (comboBoxOrgaos.SelectedValue != null &&
                        comboBoxEnergia.SelectedValue != null &&
                        comboBoxRMAX.SelectedValue != null) CriaTabelasEGraficos();
                }
                else CControles.FechaJanelasSecundariaEPrincipalWPF(this);
            }
            else { }
        }

        /// <summary>
        /// Shared by the organ, energy and rmax combo boxes. The random preselection in the
        /// constructor also raises it, but bDesenhar is still false then.
        /// </summary>
        private void comboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (bDesenhar) CriaTabelasEGraficos();
        }

        /// <summary>
        /// The radio button's Tag indexes
        /// MainWindow.sortedListRotuloBotao_EnumDosimetriaExterna.Values to pick the dosimetry
        /// type, and its Content must be a string because it becomes the Y-axis title of both value
        /// charts.
        /// </summary>
        private void radioButtonDosimetria_Checked(object sender, RoutedEventArgs e)
        {
            RadioButton input = sender as RadioButton;

            // Acts only on the button becoming checked; a null IsChecked counts as false.
            if (input.IsChecked ?? default(bool))
            {
                if (buttonCalcularGraficos.Visibility == Visibility.Hidden) buttonCalcularGraficos.Visibility = Visibility.Visible;
                strTituloEixoY_Dosimetria = input.Content as string;
                int i = Convert.ToInt32(input.Tag);
                enumTipoDosimetria_Simulacao = MainWindow.sortedListRotuloBotao_EnumDosimetriaExterna.Values[i];

                #region RadioButtons específicas para tipos de gráficos
                // IDC2p is the only type with an organ choice, so only this branch shows the organ
                // selector; it also restores the CV row and charts.
                if (enumTipoDosimetria_Simulacao == EnumGraficosDosimetria.IDC2p)
                {
                    // Row 1 holds the CV charts. CIC and CMC have no CV and collapse it to 0. The
                    // height is restored from the value kept before the row was collapsed.
                    if (gridCharts.RowDefinitions.ElementAt(1).Height == new GridLength(0))
                    {
                        gridCharts.RowDefinitions.ElementAt(1).Height = gridLengthLinhaCV;
                    }
                    if (comboBoxOrgaos.Visibility == Visibility.Hidden)      comboBoxOrgaos.Visibility = Visibility.Visible;
                    if (textBlockOrgaos.Visibility == Visibility.Hidden)     textBlockOrgaos.Visibility = Visibility.Visible;
                    if (comboBoxEnergia.Visibility == Visibility.Hidden)     comboBoxEnergia.Visibility = Visibility.Visible;
                    if (textBlockEnergia.Visibility == Visibility.Hidden)    textBlockEnergia.Visibility = Visibility.Visible;
                    if (comboBoxRMAX.Visibility == Visibility.Hidden)        comboBoxRMAX.Visibility = Visibility.Visible;
                    if (textBlockRMAX.Visibility == Visibility.Hidden)       textBlockRMAX.Visibility = Visibility.Visible;
                    if (gridChart_CV_E.Visibility == Visibility.Hidden)      gridChart_CV_E.Visibility = Visibility.Visible;
                    if (gridChart_CV_RMAX.Visibility == Visibility.Hidden)   gridChart_CV_RMAX.Visibility = Visibility.Visible;
                }
                else if (enumTipoDosimetria_Simulacao == EnumGraficosDosimetria.CACp)
                {
                    // CACp reads a fixed entry (Count - 3) instead of an organ, so the organ combo
                    // box is hidden, but the CV row and charts stay because its data carry a CV
                    // column.
                    if (gridCharts.RowDefinitions.ElementAt(1).Height == new GridLength(0))
                    {
                        gridCharts.RowDefinitions.ElementAt(1).Height = gridLengthLinhaCV;
                    }
                    if (comboBoxOrgaos.Visibility == Visibility.Visible)     comboBoxOrgaos.Visibility = Visibility.Hidden;
                    if (comboBoxEnergia.Visibility == Visibility.Hidden)     comboBoxEnergia.Visibility = Visibility.Visible;
                    if (textBlockEnergia.Visibility == Visibility.Hidden)    textBlockEnergia.Visibility = Visibility.Visible;
                    if (comboBoxRMAX.Visibility == Visibility.Hidden)        comboBoxRMAX.Visibility = Visibility.Visible;
                    if (textBlockRMAX.Visibility == Visibility.Hidden)       textBlockRMAX.Visibility = Visibility.Visible;
                    if (gridChart_CV_E.Visibility == Visibility.Hidden)      gridChart_CV_E.Visibility = Visibility.Visible;
                    if (gridChart_CV_RMAX.Visibility == Visibility.Hidden)   gridChart_CV_RMAX.Visibility = Visibility.Visible;
                }
                else if (enumTipoDosimetria_Simulacao == EnumGraficosDosimetria.CIC ||
                         enumTipoDosimetria_Simulacao == EnumGraficosDosimetria.CMC)
                {
                    // The height is saved only while it is nonzero, so choosing CIC then CMC does
                    // not overwrite the saved height with 0.
                    if (gridCharts.RowDefinitions.ElementAt(1).Height != new GridLength(0)) gridLengthLinhaCV = gridCharts.RowDefinitions.ElementAt(1).Height;
                    gridCharts.RowDefinitions.ElementAt(1).Height = new GridLength(0);

                    if (comboBoxOrgaos.Visibility == Visibility.Visible)     comboBoxOrgaos.Visibility = Visibility.Hidden;
                    if (comboBoxEnergia.Visibility == Visibility.Hidden)     comboBoxEnergia.Visibility = Visibility.Visible;
                    if (textBlockEnergia.Visibility == Visibility.Hidden)    textBlockEnergia.Visibility = Visibility.Visible;
                    if (comboBoxRMAX.Visibility == Visibility.Hidden)        comboBoxRMAX.Visibility = Visibility.Visible;
                    if (textBlockRMAX.Visibility == Visibility.Hidden)       textBlockRMAX.Visibility = Visibility.Visible;
                    if (gridChart_CV_E.Visibility == Visibility.Visible)     gridChart_CV_E.Visibility = Visibility.Hidden;
                    if (gridChart_CV_RMAX.Visibility == Visibility.Visible)  gridChart_CV_RMAX.Visibility = Visibility.Hidden;
                }
                else return;
                #endregion

                // Redraws with the new type only after the first explicit calculation.
                if (bDesenhar) CriaTabelasEGraficos();
            }
        }

        /// <summary>
        /// Tags come in blocks of four: 0–3 CC_E, 4–7 CV_E, 8–11 t_E, 12–15 CC_RMAX, 16–19 CV_RMAX
        /// and 20–23 t_RMAX. The sender's position k among its grid's children indexes
        /// MainWindow.sortedListRotuloListaGraficos_EnumTipoGrafico.Values. For example, Tag 9 as
        /// the third child of gridTipoGraficot_E sets enumTipoGraficot_E to Values[2].
        /// </summary>
        private void radioButtonTipoGrafico24_Checked(object sender, RoutedEventArgs e)
        {
            RadioButton input = sender as RadioButton;

            if (input.IsChecked ?? default(bool))
            {
                int i = Convert.ToInt32(input.Tag);
                // The loop bound comes from gridTipoGraficoCC_E for every block, so all six grids
                // need the same number of children.
                int j = gridTipoGraficoCC_E.Children.Count;
                for (int k = 0; k < j; k++)
                {
                    if (i < 4)
                    {
                        if (input == gridTipoGraficoCC_E.Children[k] as RadioButton)
                        {
                            enumTipoGraficoCC_E = MainWindow.sortedListRotuloListaGraficos_EnumTipoGrafico.Values[k];
                            break;
                        }
                    }
                    else if (i < 8)
                    {
                        if (input == gridTipoGraficoCV_E.Children[k] as RadioButton)
                        {
                            enumTipoGraficoCV_E = MainWindow.sortedListRotuloListaGraficos_EnumTipoGrafico.Values[k];
                            break;
                        }
                    }
                    else if (i < 12)
                    {
                        if (input == gridTipoGraficot_E.Children[k] as RadioButton)
                        {
                            enumTipoGraficot_E = MainWindow.sortedListRotuloListaGraficos_EnumTipoGrafico.Values[k];
                            break;
                        }
                    }
                    else if (i < 16)
                    {
                        if (input == gridTipoGraficoCC_RMAX.Children[k] as RadioButton)
                        {
                            enumTipoGraficoCC_RMAX = MainWindow.sortedListRotuloListaGraficos_EnumTipoGrafico.Values[k];
                            break;
                        }
                    }
                    else if (i < 20)
                    {
                        if (input == gridTipoGraficoCV_RMAX.Children[k] as RadioButton)
                        {
                            enumTipoGraficoCV_RMAX = MainWindow.sortedListRotuloListaGraficos_EnumTipoGrafico.Values[k];
                            break;
                        }
                    }
                    else if (i < 24)
                    {
                        if (input == gridTipoGraficot_RMAX.Children[k] as RadioButton)
                        {
                            enumTipoGraficot_RMAX = MainWindow.sortedListRotuloListaGraficos_EnumTipoGrafico.Values[k];
                            break;
                        }
                    }
                }

                if (bDesenhar) CriaTabelasEGraficos();
            }
        }
        #endregion

        #region Funções
        /// <summary>
        /// Order matters here. Loading the data also sets the organ names used by the header and
        /// titles. The table must exist before the matrices are parsed from it, and the matrices
        /// before the points.
        /// </summary>
        private void CriaTabelasEGraficos()
        {
            sortedListEnergiaRMAX_DporINAKCVt_Simulacao = ObtemNomeOrgaoEDados(enumTipoDosimetria_Simulacao);
            // SelectedValue strings are parsed with the current culture, the same culture that
            // produced them from the energy and rmax lists.
            ptr2dEnergiaRMAX_Simulacao = new Point((Convert.ToDouble(comboBoxEnergia.SelectedValue)), 
                                                   (Convert.ToDouble(comboBoxRMAX.SelectedValue)));
            textBlockTabela.Text = $"MCE: MSTA_FR; ÓRGÃO/TECIDO: {strNomeOrgaoPortugues_Simulacao}; Δr = {deltaR_Simulacao} m";

            #region Preenchimento da tabela de dados
            // Clearing ItemsSource first makes the grid drop the old rows before the new list is
            // built.
            if (dataGridSaida.ItemsSource != null) dataGridSaida.ItemsSource = null;
            
            List<CLinha50> listaCLinha50_Tabela = PreencheTabela(sortedListEnergiaRMAX_DporINAKCVt_Simulacao, enumTipoDosimetria_Simulacao);

            // The energy matrix is sliced at the chosen rmax (Y) and the rmax matrix at the chosen
            // energy (X).
            double[,] dados_E = DadosParaGraficos_E(listaCLinha50_Tabela, ptr2dEnergiaRMAX_Simulacao.Y, enumTipoDosimetria_Simulacao);
            double[,] dados_RMAX = DadosParaGraficos_RMAX(listaCLinha50_Tabela, ptr2dEnergiaRMAX_Simulacao.X, enumTipoDosimetria_Simulacao);

            dataGridSaida.ItemsSource = listaCLinha50_Tabela;
            #endregion

            #region Criação dos gráficos
            // Para 2p, eixo Y primário {Energia, D/INAK, CV(%), t(h)}, eixo X primário {rmax = 3.00, rmax = 4.00, rmax = 5.00} 
            // Para CA, eixo Y primário {Energia, E/INAK, CV(%), t(h)}, eixo X primário {rmax = X.XX, ...} 
            // Para CIC, eixo Y primário {Energia, CIC, T(h)}, eixo X primário {rmax = X.XX, ...} 
            // Para CMC, eixo Y primário {Energia, CMC, T(h)}, eixo X primário {rmax = X.XX, ...} 

            // Inicializa os pontos
            PointCollection ptColecao0001 = CGraficos.ColecaoPontosGrafico(0, 1, dados_E);
            // Column 0 of each matrix is the axis value (energy or rmax) and column 1 the
            // dosimetric value.
            PointCollection ptColecao0002 = CGraficos.ColecaoPontosGrafico(0, 1, dados_RMAX);
            PointCollection ptColecao0003 = null;
            PointCollection ptColecao0004 = null;
            // Only IDC2p and CACp carry a CV column, so their matrices are 4 wide (axis, value,
            // CV, t) and the CIC/CMC ones 3 wide (axis, value, t).
            bool bGraficos_CV = enumTipoDosimetria_Simulacao == EnumGraficosDosimetria.IDC2p || enumTipoDosimetria_Simulacao == EnumGraficosDosimetria.CACp;

            // Verifica se o gráfico a ser criado é de CV e irá aparecer ou não
            if (enumTipoDosimetria_Simulacao == EnumGraficosDosimetria.IDC2p ||
                enumTipoDosimetria_Simulacao == EnumGraficosDosimetria.CACp)
            {
                ptColecao0003 = CGraficos.ColecaoPontosGrafico(0, 2, dados_E);
                ptColecao0004 = CGraficos.ColecaoPontosGrafico(0, 2, dados_RMAX);
                stackPanelChart_CV_E.Visibility = Visibility.Visible;
                stackPanelChart_CV_RMAX.Visibility = Visibility.Visible;
            }
            else
            {
                stackPanelChart_CV_E.Visibility = Visibility.Hidden;
                stackPanelChart_CV_RMAX.Visibility = Visibility.Hidden;
            }

            // The last column is the simulation time in both layouts, so GetLength(1) - 1 selects
            // it without checking the type.
            PointCollection ptColecao0005 = CGraficos.ColecaoPontosGrafico(0, dados_E.GetLength(1) - 1, dados_E);
            PointCollection ptColecao0006 = CGraficos.ColecaoPontosGrafico(0, dados_RMAX.GetLength(1) - 1, dados_RMAX);
            
            // Titles use the organ name set by ObtemNomeOrgaoEDados and the point set above, so
            // this call must come after both.
            AtualizaTitulos(enumTipoDosimetria_Simulacao);

            #region Gráficos CC_E, CV_E e t_E
            string strTituloEixoX = "Energia (keV)";

            MainWindow.CriaEExibeEmGridC1Chart(gridChart_CC_E, ptColecao0001,
                new CSzs2D(strTituloEixoX, strTituloEixoY_Dosimetria),
                EnumTemasMicrosoft.Visual2010, enumTipoGraficoCC_E);

            if (bGraficos_CV)
                MainWindow.CriaEExibeEmGridC1Chart(gridChart_CV_E, ptColecao0003,
                    new CSzs2D(strTituloEixoX, $"Coeficiente de Variância (%)"),
                    EnumTemasMicrosoft.Visual2010, enumTipoGraficoCV_E);

            MainWindow.CriaEExibeEmGridC1Chart(gridChart_t_E, ptColecao0005,
                new CSzs2D(strTituloEixoX, $"Tempo de Simulação (h)"),
                EnumTemasMicrosoft.Visual2010, enumTipoGraficot_E);
            #endregion

            #region Gráficos CC_RMAX, CV_RMAX e t_RMAX
            strTituloEixoX = "rmax (cm)";

            MainWindow.CriaEExibeEmGridC1Chart(gridChart_CC_RMAX, ptColecao0002,
                new CSzs2D(strTituloEixoX, strTituloEixoY_Dosimetria),
                EnumTemasMicrosoft.BlueAndWhite, enumTipoGraficoCC_RMAX);

            if (bGraficos_CV)
                MainWindow.CriaEExibeEmGridC1Chart(gridChart_CV_RMAX, ptColecao0004,
                    new CSzs2D(strTituloEixoX, $"Coeficiente de Variância (%)"),
                    EnumTemasMicrosoft.BlueAndWhite, enumTipoGraficoCV_RMAX);

            MainWindow.CriaEExibeEmGridC1Chart(gridChart_t_RMAX, ptColecao0006,
                new CSzs2D(strTituloEixoX, $"Tempo de Simulação (h)"),
                EnumTemasMicrosoft.BlueAndWhite, enumTipoGraficot_RMAX);
            #endregion
            #endregion
        }

        /// <summary>
        /// Sets both organ-name fields as a side effect and then queries the RMAX data under the
        /// English name. It returns null for a type other than the four handled.
        /// </summary>
        private SortedList<string, double[]> ObtemNomeOrgaoEDados(EnumGraficosDosimetria enumTipoGraficoDosimetrico) 
        {
            SortedList<string, double[]> listaOut = new SortedList<string, double[]>();

            #region Inicializa as strings do nome do órgão
            strNomeOrgaoIngles_Simulacao = null;
            strNomeOrgaoPortugues_Simulacao = null;
            string[] strs;

            if(enumTipoGraficoDosimetrico == EnumGraficosDosimetria.IDC2p)
            {
                strNomeOrgaoPortugues_Simulacao = comboBoxOrgaos.SelectedValue as string;
                
                #region Deixa apenas o indexador do array de forma correta (não acrescenta 1
                // The search covers only the organ entries, matching the loop in the constructor
                // that filled the combo box.
                for (int i = 0; i < listStrNomesOrgaosInglesPortugues.Count - 3; i++)
                {
                    // Matches the whole Portuguese field of the "English;Portuguese" line. The
                    // first matching line wins.
                    if (listStrNomesOrgaosInglesPortugues[i].Split(CString.cPontoEVirgula)[1].Equals(strNomeOrgaoPortugues_Simulacao))
                    {
                        strs = listStrNomesOrgaosInglesPortugues[i].Split(CString.cPontoEVirgula);
                        strNomeOrgaoIngles_Simulacao = strs[0];
                        break;
                    }
                }
                #endregion
            }
            else if (enumTipoGraficoDosimetrico == EnumGraficosDosimetria.CACp)
            {
                // CACp, CIC and CMC ignore the organ combo box and use the fixed trailing entries
                // of the name list.
                strs = listStrNomesOrgaosInglesPortugues[listStrNomesOrgaosInglesPortugues.Count - 3].Split(CString.cPontoEVirgula);
                strNomeOrgaoIngles_Simulacao = strs[0];
                strNomeOrgaoPortugues_Simulacao = strs[1];
            }
            else if (enumTipoGraficoDosimetrico == EnumGraficosDosimetria.CIC)
            {
                strs = listStrNomesOrgaosInglesPortugues[listStrNomesOrgaosInglesPortugues.Count - 2].Split(CString.cPontoEVirgula);
                strNomeOrgaoIngles_Simulacao = strs[0];
                strNomeOrgaoPortugues_Simulacao = strs[1];
            }
            else if (enumTipoGraficoDosimetrico == EnumGraficosDosimetria.CMC)
            {
                strs = listStrNomesOrgaosInglesPortugues[listStrNomesOrgaosInglesPortugues.Count - 1].Split(CString.cPontoEVirgula);
                strNomeOrgaoIngles_Simulacao = strs[0];
                strNomeOrgaoPortugues_Simulacao = strs[1];
            }
            else return null;
            #endregion

            // The data query takes the English name; the Portuguese one is only shown in the
            // header and titles.
            listaOut = MainWindow.ObterDadosDaSimulacaoRMAX(strNomeOrgaoIngles_Simulacao, strChaveSimulacaoRMAX,
                                                                        listStrArquivoEntradaRMAX, enumTipoGraficoDosimetrico);
            return listaOut;
        }

        /// <summary>
        /// Builds a header row plus one row per energy, each exactly 50 cells wide (inifin) so it
        /// fits CLinha50. Cell 0 holds the energy and the rest hold consecutive triples (value, CV,
        /// t) or pairs (value, t), one per rmax, with trailing cells left empty. Three cells per
        /// rmax allow at most 16 rmax values and two cells allow at most 24; beyond that the writes
        /// pass index 49 and throw.
        /// </summary>
        private List<CLinha50> PreencheTabela(SortedList<string, double[]> sortedListDadosTabela, EnumGraficosDosimetria enumTipoGraficoDosimetrico)
        {
            listaDoubleEnergia_Simulacao = MainWindow.ObtemListaDouble_VarX(sortedListDadosTabela, CString.cSublinhado);
            listaDoubleRMAX_Simulacao = MainWindow.ObtemListaDouble_VarY(sortedListDadosTabela, CString.cSublinhado);

            int inifin = 50;
            // Number of used cells, e.g. 3 rmax values give 3 * 3 + 1 = 10, so cells 1–9 hold data
            // and 10–49 stay empty.
            int inifin2p = (3 * listaDoubleRMAX_Simulacao.Count) + 1;
            string strAux;            
            string[] strs = new string[inifin];
            List<CLinha50> listaCLinha50_Tabela = new List<CLinha50>();

            #region Preenche a tabela principal com os valores do eixo Y
            int k = 0;
            if (enumTipoDosimetria_Simulacao == EnumGraficosDosimetria.IDC2p ||
                enumTipoDosimetria_Simulacao == EnumGraficosDosimetria.CACp)
            {
                while (k < inifin)
                {
                    if (k < inifin2p)
                    {
                        // At k = 0 "Energia" is written and k moves to 1 in the same pass, so the
                        // first triple starts at cell 1.
                        if (k == 0) strs[k++] = $"Energia";
                        // (k - 1) / 3 maps cells 1–3 to rmax[0], cells 4–6 to rmax[1], and so on.
                        if (enumTipoDosimetria_Simulacao == EnumGraficosDosimetria.IDC2p) strs[k] = $"D/INAK, rmax = {listaDoubleRMAX_Simulacao[(k - 1) / 3]}";
                        else strs[k] = $"E/INAK, rmax = {listaDoubleRMAX_Simulacao[(k - 1) / 3]}";
                        k++;
                        strs[k] = $"CV(%), rmax = {listaDoubleRMAX_Simulacao[(k - 1) / 3]}";
                        k++;
                        strs[k] = $"t(h), rmax = {listaDoubleRMAX_Simulacao[(k - 1) / 3]}";
                    }
                    else strs[k] = string.Empty;
                    k++;
                }
                listaCLinha50_Tabela.Add(new CLinha50(strs));

                // Preenche as linhas restantes com os valores do eixo X
                k = 0;
                while (k < listaDoubleEnergia_Simulacao.Count)
                {
                    strs = new string[inifin];
                    // The energy text is both the row label and the first half of the lookup key,
                    // so its formatting must equal the keys returned by ObterDadosDaSimulacaoRMAX.
                    strs[0] = listaDoubleEnergia_Simulacao[k].ToString();
                    int j = 1;
                    while (j < inifin)
                    {
                        if (j < inifin2p)
                        {
                            strAux = $"{strs[0]}_{listaDoubleRMAX_Simulacao[(j - 1) / 3]}";
                            // Linear search for the exact key; when no key matches, the cells of
                            // that rmax are left null.
                            for (int i = 0; i < sortedListDadosTabela.Count; i++)
                            {
                                if (sortedListDadosTabela.Keys[i].Equals(strAux))
                                {
                                    double input = sortedListDadosTabela.Values[i][0];
                                    // E4 prints four decimals in scientific form, e.g. 0.000123
                                    // becomes 1.2300E-004.
                                    strs[j++] = input.ToString($"E{4}");
                                    input = sortedListDadosTabela.Values[i][1];
                                    // When both the value and the CV are 0, the CV is shown as
                                    // 100, i.e. "100.000" after F3.
                                    if(input == 0 && sortedListDadosTabela.Values[i][0] == 0) input = 100d;
                                    strs[j++] = input.ToString($"F{3}");
                                    input = sortedListDadosTabela.Values[i][2];
                                    strs[j] = input.ToString($"F{3}");
                                    break;
                                }
                            }                            
                        }
                        else strs[j] = string.Empty;
                        j++;
                    }
                    listaCLinha50_Tabela.Add(new CLinha50(strs));
                    k++;
                }
            }
            else if (enumTipoDosimetria_Simulacao == EnumGraficosDosimetria.CIC ||
                     enumTipoDosimetria_Simulacao == EnumGraficosDosimetria.CMC)
            {
                // CIC and CMC have no CV, so each rmax takes two cells and the index becomes (k -
                // 1) / 2.
                inifin2p = (2 * listaDoubleRMAX_Simulacao.Count) + 1;
                while (k < inifin)
                {
                    if (k < inifin2p)
                    {
                        if (k == 0) strs[k++] = $"Energia";
                        if (enumTipoDosimetria_Simulacao == EnumGraficosDosimetria.CIC) strs[k] = $"CIC, rmax = {listaDoubleRMAX_Simulacao[(k - 1) / 2]}";
                        else strs[k] = $"CMC, rmax = {listaDoubleRMAX_Simulacao[(k - 1) / 2]}";
                        k++;
                        strs[k] = $"t(h), rmax = {listaDoubleRMAX_Simulacao[(k - 1) / 2]}";
                    }
                    else strs[k] = string.Empty;
                    k++;
                }
                listaCLinha50_Tabela.Add(new CLinha50(strs));

                // Preenche as linhas restantes com os valores do eixo X
                k = 0;
                while (k < listaDoubleEnergia_Simulacao.Count)
                {
                    strs = new string[inifin];
                    strs[0] = listaDoubleEnergia_Simulacao[k].ToString();
                    int j = 1;
                    while (j < inifin)
                    {
                        if (j < inifin2p)
                        {
                            strAux = $"{strs[0]}_{listaDoubleRMAX_Simulacao[(j - 1) / 2]}";

                            for (int i = 0; i < sortedListDadosTabela.Count; i++)
                            {
                                if (sortedListDadosTabela.Keys[i].Equals(strAux))
                                {
                                    double input = sortedListDadosTabela.Values[i][0];
                                    // CIC/CMC values use fixed three-decimal format instead of the
                                    // scientific form used for IDC2p/CACp.
                                    strs[j++] = input.ToString($"F{3}");
                                    input = sortedListDadosTabela.Values[i][1];
                                    strs[j] = input.ToString($"F{3}");
                                    break;
                                }
                            }
                        }
                        else strs[j] = string.Empty;
                        j++;
                    }
                    listaCLinha50_Tabela.Add(new CLinha50(strs));
                    k++;
                }
            }
            #endregion

            return listaCLinha50_Tabela;
        }

        /// <summary>
        /// Parses one rmax column group out of every energy row. It finds the first non-empty
        /// header cell ending in "rmax = {rmax}", which is the value column, then copies energy
        /// plus the next j - 1 cells. Example: rmax {3, 4, 5}, rmax 4, IDC2p gives index 4, so each
        /// matrix row is [E, cells 4, 5, 6]. If no header matches, the index stays 0 and the first
        /// rmax group is read.
        /// </summary>
        private double[,] DadosParaGraficos_E(List<CLinha50> listaCLinha50_Tabela, double rmax, EnumGraficosDosimetria enumTipoGraficoDosimetrico)
        {
            int indexColuna0 = 0;
            int j = enumTipoGraficoDosimetrico == EnumGraficosDosimetria.IDC2p ||
                    enumTipoGraficoDosimetrico == EnumGraficosDosimetria.CACp ? 4 : 3; // se graficoCV = {IDC2p, CA} j = 4, caso contrário j = 3

            // Encontra o indexador associado ao rmax, definido na linha[0] para os gráficos de energia
            List<string> strs = CLinha50.StrsNaoVazias(listaCLinha50_Tabela[0]);
            for (int k = 0; k < strs.Count; k++)
            {
                if (strs[k].EndsWith($"rmax = {rmax}"))
                {
                    indexColuna0 = k;
                    break;
                }
            }

            // indexador final é indexFINAL = indexColuna0 + j - 1
            int indexColuna0FINAL = (indexColuna0 + j) - 1;

            // A matriz deve ser criada segundo os indexadores de eixo X, em linhas  (GetLength(0)), e dos dados do eixo Y, em colunas (GetLength(1))
            // j equivale ao número de variáveis do eixo Y
            double[,] doubleOUT = new double[listaDoubleEnergia_Simulacao.Count, j];
            for (int u = 0; u < doubleOUT.GetLength(0); u++)
            {
                int v = 0;
                while (v < j)
                {
                    strs = CLinha50.StrsNaoVazias(listaCLinha50_Tabela[u + 1]); // O +1 é para pular a linha do eixo Y

                    // strs[0] é o dado de eixo X, eixo Y deve ser lido a partir de strs[indexColuna0]
                    for (int k = 0; k < indexColuna0FINAL; k++)
                    {
                        if (k == 0) doubleOUT[u, v++] = Convert.ToDouble(strs[k]); // Coluna [u Linhas; 0 colunas -> v = 0] recebe strs[0 -> indexColuna0] - 1 (valor do eixo X)
                        else if (k >= indexColuna0) // Pula os valores de rmax até chegar no rmax dado
                        {
                            // Consumes the j - 1 cells of the chosen group in one pass and moves k
                            // past indexColuna0FINAL, so the outer loops end after one row.
                            while (v < j) // Coluna [u Linhas; v colunas: v colunas faltantes] recebe strs[indexColuna0 -> indexFINAL] - 1 (valor do eixo Y)
                            {
                                doubleOUT[u, v] = Convert.ToDouble(strs[k++]);
                                v++;
                            }
                        }
                    }
                }
            }
            return doubleOUT;
        }

        /// <summary>
        /// Parses one energy row into a matrix with one row per rmax: column 0 is the rmax itself
        /// and the rest are that rmax's consecutive cells. Example: 3 rmax values with IDC2p give
        /// [3, D, CV, t], [4, D, CV, t] and so on, with k moving 3 cells per row.
        /// </summary>
        private double[,] DadosParaGraficos_RMAX(List<CLinha50> listaCLinha50_Tabela, double energia, EnumGraficosDosimetria enumTipoGraficoDosimetrico)
        {
            int indexLinha0 = 0;
            int j = enumTipoGraficoDosimetrico == EnumGraficosDosimetria.IDC2p ||
                    enumTipoGraficoDosimetrico == EnumGraficosDosimetria.CACp ? 4 : 3; // se graficoCV = {IDC2p, CA} j = 4, caso contrário j = 3

            // Encontra o indexador associado à energia, definido na coluna[0] para os gráficos de RMAX
            for (int i = 0; i < listaCLinha50_Tabela.Count; i++)
            {
                // Compares the first cell with energy.ToString(), so the energy selected in the
                // combo box must format exactly like the table's labels; the header's "Energia"
                // never matches a number.
                if (listaCLinha50_Tabela[i].Str01.Equals(energia.ToString()))
                {
                    indexLinha0 = i;
                    break;
                }
            }

            // A matriz deve ser criada segundo os indexadores de eixo X, em linhas  (GetLength(0)), e dos dados do eixo Y, em colunas (GetLength(1))
            // j equivale ao número de variáveis do eixo Y
            List<string> strs = CLinha50.StrsNaoVazias(listaCLinha50_Tabela[indexLinha0]);
            double[,] doubleOUT = new double[listaDoubleRMAX_Simulacao.Count, j];
            int k = 1;
            for (int u = 0; u < doubleOUT.GetLength(0); u++)
            {
                // The while with break acts as a single guarded pass: rows are filled only while
                // cells remain, and any remaining matrix rows stay 0.
                while (k < strs.Count)
                {
                    int v = 0;
                    while (v < j)
                    {
                        doubleOUT[u, v] = v == 0 ? listaDoubleRMAX_Simulacao[u] : Convert.ToDouble(strs[k++]);

                        v++;
                    }
                    break;
                }
            }
            return doubleOUT;
        }

        /// <summary>
        /// IDC2p titles carry the organ label prefix, while the other types show only the fixed
        /// entry's Portuguese name. Energy charts state the fixed rmax and rmax charts the fixed
        /// energy, e.g. point (50, 4) gives "… rmax = 4 cm" and "… E = 50 keV".
        /// </summary>
        private void AtualizaTitulos(EnumGraficosDosimetria enumTipoGraficoDosimetrico)
        {
            string str = enumTipoGraficoDosimetrico == EnumGraficosDosimetria.IDC2p ? $"ÓRGÃO/TECIDO: {strNomeOrgaoPortugues_Simulacao} -" :
                                                                                             strNomeOrgaoPortugues_Simulacao;
            textBlockTituloCC_E.Text = str + $" rmax = {ptr2dEnergiaRMAX_Simulacao.Y} cm";
            textBlockTituloCV_E.Text = str + $" rmax = {ptr2dEnergiaRMAX_Simulacao.Y} cm";
            textBlockTitulot_E.Text  = str + $" rmax = {ptr2dEnergiaRMAX_Simulacao.Y} cm";

            textBlockTituloCC_RMAX.Text = str + $" E = {ptr2dEnergiaRMAX_Simulacao.X} keV";
            textBlockTituloCV_RMAX.Text = str + $" E = {ptr2dEnergiaRMAX_Simulacao.X} keV";
            textBlockTitulot_RMAX.Text  = str + $" E = {ptr2dEnergiaRMAX_Simulacao.X} keV";
        }
        #endregion
    }
}
