/*
 * Shows Monte Carlo results for a planar source as tables and charts over energy (keV) and rmax
 * (cm). The constructor asks for a ΔR value in a modal dialog, loads simulation data keyed
 * "energy_rmax", and fills the organ, energy and rmax combo boxes, picking a random item in each.
 * A dosimetry radio button sets the quantity and which controls are shown. The calculate button
 * sets bDesenhar, and after that any combo, dosimetry or chart-type change calls
 * CriaTabelasEGraficos. That method reloads data for the selected organ and quantity, builds a
 * 50-column table, then cuts two series from it: across energy at the selected rmax, and across
 * rmax at the selected energy. Each series is drawn as value, CV (EDNA and EEGNA only) and
 * simulation-time charts.
 */
using QualaLor;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.DataVisualization;
using C1.WPF.C1Chart;

namespace MonteCarlo
{
    /// <summary>
    /// Interaction logic for DE_Energia_RMAX_FontePlanar.xaml
    /// </summary>
    public partial class DE_Energia_RMAX_FontePlanar : Window
    {
        /// <summary>
        /// bDesenhar stays false until the calculate button is pressed, so the random combo
        /// selections made in the constructor and any early radio clicks draw nothing.
        /// bAtualizarLayout is set after a PNG export and used once by
        /// stackPanelCharts_LayoutUpdated.
        /// </summary>
        private bool bDesenhar = false, bAtualizarLayout;
        /// <summary>
        /// First character of the current culture's decimal separator string.
        /// </summary>
        private readonly char cSeparadorDecimal;
        /// <summary>
        /// Style of each of the six charts: CC is the quantity, CV its variance coefficient, t the
        /// simulation time. _E charts use energy on the X axis and _RMAX charts use rmax. The
        /// constructor sets the defaults and radioButtonTipoGrafico24_Checked changes them.
        /// </summary>
        private EnumTipoGrafico enumTipoGraficoCC_E, enumTipoGraficoCV_E, enumTipoGraficot_E,
                                enumTipoGraficoCC_RMAX, enumTipoGraficoCV_RMAX, enumTipoGraficot_RMAX;
        /// <summary>
        /// Quantity chosen by the dosimetry radio button. It decides the organ lookup, the columns
        /// per rmax in the table (three or two) and whether CV charts are drawn.
        /// </summary>
        private EnumGraficosDosimetria enumTipoDosimetria_Simulacao;
        /// <summary>
        /// Y axis title for the CC charts, copied from the checked radio button's content.
        /// </summary>
        private string strTituloEixoY_Dosimetria;
        /// <summary>
        /// ΔR in metres: the dialog value in cm divided by 100, e.g. 0.5 cm becomes 0.005.
        /// </summary>
        private readonly double deltaR_Simulacao;
        /// <summary>
        /// strChaveSimulacaoRMAX is the key passed to every RMAX data lookup.
        /// </summary>
        private readonly string strSeparadorDecimal, strChaveSimulacaoRMAX;
        /// <summary>
        /// Set by ObtemNomeOrgaoEDados. The Portuguese name goes into titles and the other name is
        /// used for the data lookup.
        /// </summary>
        private string strNomeOrgaoPortugues_Simulacao, strNomeOrgaoIngles_Simulacao;
        /// <summary>
        /// X holds the selected energy (keV) and Y the selected rmax (cm).
        /// </summary>
        private Point ptr2dEnergiaRMAX_Simulacao;
        /// <summary>
        /// Entries are semicolon-separated pairs. The last three belong to EEGNA, CyC and CyCRad in
        /// that order, and all earlier entries are organs.
        /// </summary>
        private readonly CListString listStrNomesOrgaosInglesPortugues, listStrArquivoEntradaRMAX;
        /// <summary>
        /// Distinct energies and rmax values taken from the data keys. PreencheTabela refreshes
        /// them, and their counts size the chart arrays.
        /// </summary>
        private List<double> listaDoubleRMAX_Simulacao, listaDoubleEnergia_Simulacao;
        /// <summary>
        /// Keys have the form "energy_rmax". PreencheTabela reads values as [value, CV, time] for
        /// EDNA/EEGNA and as [value, time] for CyC/CyCRad.
        /// </summary>
        private SortedList<string, double[]> sortedListEnergiaRMAX_DporINAKCVt_Simulacao;
        /// <summary>
        /// Public result flag: true only when the ΔR dialog was confirmed. Otherwise the windows
        /// are closed during construction.
        /// </summary>
        public bool bCalcular;

        /// <summary>
        /// Builds the window and runs the ΔR dialog before the window is shown. Only on
        /// confirmation are the combos filled and the default chart styles set.
        /// </summary>
        public DE_Energia_RMAX_FontePlanar(CListString listStrNomesOrgaosInglesPortugues, string strChaveSimulacaoRMAX, string[] strsChavesSimulacoesDeltaR)
        {
            InitializeComponent();
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            // Window is sized to 95% of the primary screen in each direction.
            Width = 0.95 * SystemParameters.PrimaryScreenWidth;
            Height = 0.95 * SystemParameters.PrimaryScreenHeight;

            strSeparadorDecimal = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            cSeparadorDecimal = strSeparadorDecimal.ToCharArray()[0];

            this.strChaveSimulacaoRMAX = strChaveSimulacaoRMAX;

            // Selection controls, calculate button, table and charts start hidden; the dosimetry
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

            this.listStrNomesOrgaosInglesPortugues = listStrNomesOrgaosInglesPortugues;
            CListString listStrIngles = new CListString();
            string[] strs;
            string str = null;
            // Skips the three reserved trailing entries and collects the second field of each
            // organ entry for the organ combo. str keeps the first field of the first entry, which
            // is used below to load the value lists.
            for (int i = 0; i < this.listStrNomesOrgaosInglesPortugues.Count - 3; i++)
            {
                strs = this.listStrNomesOrgaosInglesPortugues[i].Split(CStringMistas.cPontoEVirgula);
                listStrIngles.Add(strs[1]);
                if (i == 0)
                    str = strs[0];
            }

            listStrArquivoEntradaRMAX = CListString.ToCListString("Chave:", this.strChaveSimulacaoRMAX, true);

            // The ΔR candidates come from the Y part (after the underscore) of the keys of the ΔR
            // data loaded with EDNA for organ str.
            CListString listStrArquivoEntradaDeltaR = CListString.ToCListString("Chave:", strsChavesSimulacoesDeltaR, true);
            SortedList<string, double[]> sortedListEnergiaDeltaR_DporINAKCVt_Simulacao = MainWindow.ObterDadosDaSimulacaoDeltaR(str, strsChavesSimulacoesDeltaR,
                                                                                          listStrArquivoEntradaDeltaR, EnumGraficosDosimetria.EDNA);
            List<double> listaDoubleDeltaR_Simulacao = MainWindow.ObtemListaDouble_VarY(sortedListEnergiaDeltaR_DporINAKCVt_Simulacao, CStringMistas.cSublinhado);
            ComboBoxWPF comboBoxWPFDeltaR = new ComboBoxWPF(Icon, "Escolha o valor do ΔR (cm)", CListString.ToListString(listaDoubleDeltaR_Simulacao));
            // Modal dialog; the code reads its bCalcular flag and the static selected value once
            // it returns.
            comboBoxWPFDeltaR.ShowDialog();
            if (comboBoxWPFDeltaR.bCalcular)
            {
                // Converts the chosen cm value to metres, since the table title prints Δr in m.
                deltaR_Simulacao = Convert.ToDouble(ComboBoxWPF.strValorSelecionado) / 100;
                listStrIngles.Sort();
                comboBoxOrgaos.ItemsSource = listStrIngles;
                // Initial selection is a random index in the range 0 to Count - 1 of the combo
                // items.
                int intEscolhido = CGNA.randNativo.Next(comboBoxOrgaos.Items.Count);
                comboBoxOrgaos.Text = comboBoxOrgaos.Items[intEscolhido] as string;

                // Initial load uses EDNA for organ str. Energies come from the X part and rmax
                // values from the Y part of the keys, split at the underscore.
                sortedListEnergiaRMAX_DporINAKCVt_Simulacao = MainWindow.ObterDadosDaSimulacaoRMAX(str, this.strChaveSimulacaoRMAX, listStrArquivoEntradaRMAX, EnumGraficosDosimetria.EDNA);
                listaDoubleEnergia_Simulacao = MainWindow.ObtemListaDouble_VarX(sortedListEnergiaRMAX_DporINAKCVt_Simulacao, CStringMistas.cSublinhado);
                comboBoxEnergia.ItemsSource = CListString.ToListString(listaDoubleEnergia_Simulacao);
                intEscolhido = CGNA.randNativo.Next(comboBoxEnergia.Items.Count);
                comboBoxEnergia.Text = comboBoxEnergia.Items[intEscolhido] as string;

                listaDoubleRMAX_Simulacao = MainWindow.ObtemListaDouble_VarY(sortedListEnergiaRMAX_DporINAKCVt_Simulacao, CStringMistas.cSublinhado);
                comboBoxRMAX.ItemsSource = CListString.ToListString(listaDoubleRMAX_Simulacao);
                intEscolhido = CGNA.randNativo.Next(comboBoxRMAX.Items.Count);
                comboBoxRMAX.Text = comboBoxRMAX.Items[intEscolhido] as string;

                // Defaults: the energy-axis charts are drawn (points for value and time, a line
                // for CV) and the rmax-axis charts use nenhum until the user picks a style.
                enumTipoGraficoCC_E = EnumTipoGrafico.ponto;
                enumTipoGraficoCC_RMAX = EnumTipoGrafico.nenhum;
                enumTipoGraficoCV_E = EnumTipoGrafico.linha;
                enumTipoGraficoCV_RMAX = EnumTipoGrafico.nenhum;
                enumTipoGraficot_E = EnumTipoGrafico.ponto;
                enumTipoGraficot_RMAX = EnumTipoGrafico.nenhum;
                bCalcular = true;
            }
            else
            {
                // Dialog cancelled: the flag tells the caller, and both the secondary and main
                // windows are closed.
                bCalcular = false;
                CControlesWPF.FechaJanelasSecundariaEPrincipalWPF(this);
            }
        }

        /// <summary>
        /// Runs once after a PNG export: switching to Maximized and back to Normal forces a fresh
        /// layout. The flag is cleared first so the layout pass this triggers does not repeat the
        /// toggle.
        /// </summary>
        private void stackPanelCharts_LayoutUpdated(object sender, EventArgs e)
        {
            if (bDesenhar && bAtualizarLayout)
            {
                bAtualizarLayout = false;
                WindowState = WindowState.Maximized;
                WindowState = WindowState.Normal;
            }
        }
        /// <summary>
        /// Shared handler: the sender type and its Tag choose the action.
        /// </summary>
        private void MenuItemContextMenuButton_Click(object sender, RoutedEventArgs e)
        {
            if (sender is MenuItem)
            {
                // Menu Tag 0 saves the chart panel as PNG. Any other tag closes the window, and
                // Tag 2 also shuts the application down.
                int intTag = Convert.ToInt32((sender as MenuItem).Tag);
                if (intTag == 0)
                {
                    CForm.SalvaImagemDeControlePNG(stackPanelCharts);
                    // Arms the one-time relayout in stackPanelCharts_LayoutUpdated.
                    bAtualizarLayout = true;
                }
                else
                {
                    Close();
                    if (intTag == 2)
                        Application.Current.Shutdown();
                }
            }
            else if (sender is Button)
            {
                // Button Tag 0 is the calculate button; any other tag closes the secondary and
                // main windows.
                int intTag = Convert.ToInt32((sender as Button).Tag);
                if (intTag == 0) // Visão Geral dos Gráficos
                {
                    if (stackPanelTabela.Visibility == Visibility.Hidden)
                        stackPanelTabela.Visibility = Visibility.Visible;
                    if (stackPanelCharts.Visibility == Visibility.Hidden)
                        stackPanelCharts.Visibility = Visibility.Visible;
                    if (!bDesenhar)
                        bDesenhar = true;
                    // Drawing needs all three selections, since CriaTabelasEGraficos converts the
                    // energy and rmax values and looks up the organ.
                    if (comboBoxOrgaos.SelectedValue != null && comboBoxEnergia.SelectedValue != null && comboBoxRMAX.SelectedValue != null)
                        CriaTabelasEGraficos();
                }
                else
                    CControlesWPF.FechaJanelasSecundariaEPrincipalWPF(this);
            }
        }
        /// <summary>
        /// Shared by the three combo boxes; redraws only after the first calculation.
        /// </summary>
        private void comboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (bDesenhar)
                CriaTabelasEGraficos();
        }
        /// <summary>
        /// Switches the visible controls and chart rows to match the chosen quantity, then redraws
        /// if drawing is enabled. Quantities not handled here return without a redraw.
        /// </summary>
        private void RadioButtonDosimetria_Checked(object sender, RoutedEventArgs e)
        {
            RadioButton radioButton = sender as RadioButton;
            if (radioButton.IsChecked == true)
            {
                if (buttonCalcularGraficos.Visibility == Visibility.Hidden)
                    buttonCalcularGraficos.Visibility = Visibility.Visible;
                strTituloEixoY_Dosimetria = radioButton.Content as string;
                int intTag = Convert.ToInt32(radioButton.Tag);
                // The Tag is a position in the values of
                // MainWindow.sortedListRotuloBotao_EnumDosimetriaExterna.
                enumTipoDosimetria_Simulacao = MainWindow.sortedListRotuloBotao_EnumDosimetriaExterna.Values[intTag];

                if (enumTipoDosimetria_Simulacao == EnumGraficosDosimetria.EDNA)
                {
                    // Restores the CV chart row, which CyC/CyCRad set to zero height, using the
                    // current height of the CV energy panel.
                    if (gridCharts.RowDefinitions.ElementAt(1).Height == new GridLength(0))
                        gridCharts.RowDefinitions.ElementAt(1).Height = new GridLength(stackPanelChart_CV_E.ActualHeight);
                    if (comboBoxOrgaos.Visibility == Visibility.Hidden)
                        comboBoxOrgaos.Visibility = Visibility.Visible;
                    if (textBlockOrgaos.Visibility == Visibility.Hidden)
                        textBlockOrgaos.Visibility = Visibility.Visible;
                    if (comboBoxEnergia.Visibility == Visibility.Hidden)
                        comboBoxEnergia.Visibility = Visibility.Visible;
                    if (textBlockEnergia.Visibility == Visibility.Hidden)
                        textBlockEnergia.Visibility = Visibility.Visible;
                    if (comboBoxRMAX.Visibility == Visibility.Hidden)
                        comboBoxRMAX.Visibility = Visibility.Visible;
                    if (textBlockRMAX.Visibility == Visibility.Hidden)
                        textBlockRMAX.Visibility = Visibility.Visible;
                    if (gridChart_CV_E.Visibility == Visibility.Hidden)
                        gridChart_CV_E.Visibility = Visibility.Visible;
                    if (gridChart_CV_RMAX.Visibility == Visibility.Hidden)
                        gridChart_CV_RMAX.Visibility = Visibility.Visible;
                }
                else if (enumTipoDosimetria_Simulacao == EnumGraficosDosimetria.EEGNA)
                {
                    if (gridCharts.RowDefinitions.ElementAt(1).Height == new GridLength(0))
                        gridCharts.RowDefinitions.ElementAt(1).Height = new GridLength(stackPanelChart_CV_E.ActualHeight);
                    // EEGNA data comes from a fixed reserved entry, so the organ combo is hidden.
                    if (comboBoxOrgaos.Visibility == Visibility.Visible)
                        comboBoxOrgaos.Visibility = Visibility.Hidden;
                    if (comboBoxEnergia.Visibility == Visibility.Hidden)
                        comboBoxEnergia.Visibility = Visibility.Visible;
                    if (textBlockEnergia.Visibility == Visibility.Hidden)
                        textBlockEnergia.Visibility = Visibility.Visible;
                    if (comboBoxRMAX.Visibility == Visibility.Hidden)
                        comboBoxRMAX.Visibility = Visibility.Visible;
                    if (textBlockRMAX.Visibility == Visibility.Hidden)
                        textBlockRMAX.Visibility = Visibility.Visible;
                    if (gridChart_CV_E.Visibility == Visibility.Hidden)
                        gridChart_CV_E.Visibility = Visibility.Visible;
                    if (gridChart_CV_RMAX.Visibility == Visibility.Hidden)
                        gridChart_CV_RMAX.Visibility = Visibility.Visible;
                }
                else if (enumTipoDosimetria_Simulacao == EnumGraficosDosimetria.CyC || enumTipoDosimetria_Simulacao == EnumGraficosDosimetria.CyCRad)
                {
                    // CyC and CyCRad have no CV column, so the CV row collapses to zero height and
                    // both CV grids are hidden.
                    gridCharts.RowDefinitions.ElementAt(1).Height = new GridLength(0);
                    if (comboBoxOrgaos.Visibility == Visibility.Visible)
                        comboBoxOrgaos.Visibility = Visibility.Hidden;
                    if (comboBoxEnergia.Visibility == Visibility.Hidden)
                        comboBoxEnergia.Visibility = Visibility.Visible;
                    if (textBlockEnergia.Visibility == Visibility.Hidden)
                        textBlockEnergia.Visibility = Visibility.Visible;
                    if (comboBoxRMAX.Visibility == Visibility.Hidden)
                        comboBoxRMAX.Visibility = Visibility.Visible;
                    if (textBlockRMAX.Visibility == Visibility.Hidden)
                        textBlockRMAX.Visibility = Visibility.Visible;
                    if (gridChart_CV_E.Visibility == Visibility.Visible)
                        gridChart_CV_E.Visibility = Visibility.Hidden;
                    if (gridChart_CV_RMAX.Visibility == Visibility.Visible)
                        gridChart_CV_RMAX.Visibility = Visibility.Hidden;
                }
                else
                    return;
                // Redraws with the new quantity only once the calculate button has been used.
                if (bDesenhar)
                    CriaTabelasEGraficos();
            }
        }
        /// <summary>
        /// Tags come in blocks of four, one block per chart: 0–3 CC_E, 4–7 CV_E, 8–11 t_E, 12–15
        /// CC_RMAX, 16–19 CV_RMAX, 20–23 t_RMAX. Tags of 24 or more change nothing but still
        /// redraw.
        /// </summary>
        private void radioButtonTipoGrafico24_Checked(object sender, RoutedEventArgs e)
        {
            RadioButton radioButton = sender as RadioButton;
            if (radioButton.IsChecked == true)
            {
                int intTag = Convert.ToInt32(radioButton.Tag);
                // The loop bound comes from gridTipoGraficoCC_E for every group, so each group
                // grid is scanned up to that child count. The radio's position in its own grid is
                // the index into the chart-type enum list.
                for (int i2 = gridTipoGraficoCC_E.Children.Count, i1 = 0; i1 < i2; i1++)
                {
                    if (intTag < 4)
                    {
                        if (radioButton == gridTipoGraficoCC_E.Children[i1] as RadioButton)
                        {
                            enumTipoGraficoCC_E = MainWindow.sortedListRotuloListaGraficos_EnumTipoGrafico.Values[i1];
                            break;
                        }
                    }
                    else if (intTag < 8)
                    {
                        if (radioButton == gridTipoGraficoCV_E.Children[i1] as RadioButton)
                        {
                            enumTipoGraficoCV_E = MainWindow.sortedListRotuloListaGraficos_EnumTipoGrafico.Values[i1];
                            break;
                        }
                    }
                    else if (intTag < 12)
                    {
                        if (radioButton == gridTipoGraficot_E.Children[i1] as RadioButton)
                        {
                            enumTipoGraficot_E = MainWindow.sortedListRotuloListaGraficos_EnumTipoGrafico.Values[i1];
                            break;
                        }
                    }
                    else if (intTag < 16)
                    {
                        if (radioButton == gridTipoGraficoCC_RMAX.Children[i1] as RadioButton)
                        {
                            enumTipoGraficoCC_RMAX = MainWindow.sortedListRotuloListaGraficos_EnumTipoGrafico.Values[i1];
                            break;
                        }
                    }
                    else if (intTag < 20)
                    {
                        if (radioButton == gridTipoGraficoCV_RMAX.Children[i1] as RadioButton)
                        {
                            enumTipoGraficoCV_RMAX = MainWindow.sortedListRotuloListaGraficos_EnumTipoGrafico.Values[i1];
                            break;
                        }
                    }
                    else if (intTag < 24)
                    {
                        if (radioButton == gridTipoGraficot_RMAX.Children[i1] as RadioButton)
                        {
                            enumTipoGraficot_RMAX = MainWindow.sortedListRotuloListaGraficos_EnumTipoGrafico.Values[i1];
                            break;
                        }
                    }
                }
                if (bDesenhar)
                    CriaTabelasEGraficos();
            }
        }

        /// <summary>
        /// Redraws everything for the current selections. Order matters: data is reloaded first,
        /// then the table is built (which also refreshes the energy and rmax lists), then both
        /// slices are read from that table before it is bound to the grid.
        /// </summary>
        private void CriaTabelasEGraficos()
        {
            sortedListEnergiaRMAX_DporINAKCVt_Simulacao = ObtemNomeOrgaoEDados(enumTipoDosimetria_Simulacao);
            // SelectedValue holds the strings listed in the combos; these become the energy (X)
            // and rmax (Y) used to pick the slices.
            ptr2dEnergiaRMAX_Simulacao = new Point(Convert.ToDouble(comboBoxEnergia.SelectedValue), Convert.ToDouble(comboBoxRMAX.SelectedValue));
            textBlockTabela.Text = string.Format("MCE: MSTA_FR; ÓRGÃO/TECIDO: {0}; Δr = {1} m",
                                                 strNomeOrgaoPortugues_Simulacao, deltaR_Simulacao);

            // Detaches the old list before a new one is built and assigned.
            if (dataGridSaida.ItemsSource != null)
                dataGridSaida.ItemsSource = null;
            List<CLinha50> listaCLinha50_Tabela = PreencheTabela(sortedListEnergiaRMAX_DporINAKCVt_Simulacao, enumTipoDosimetria_Simulacao);
            double[,] dadosGrafico_E = DadosParaGraficos_E(listaCLinha50_Tabela, ptr2dEnergiaRMAX_Simulacao.Y, enumTipoDosimetria_Simulacao);
            double[,] dadosGrafico_RMAX = DadosParaGraficos_RMAX(listaCLinha50_Tabela, ptr2dEnergiaRMAX_Simulacao.X, enumTipoDosimetria_Simulacao);
            dataGridSaida.ItemsSource = listaCLinha50_Tabela;

            // Every slice has X in column 0 and the quantity in column 1; column 2 is CV only for
            // EDNA/EEGNA.
            CPointCollection cPointCollectionCC_E = CChartWPF.ColecaoPontosGrafico(0, 1, dadosGrafico_E),
                             cPointCollectionCC_RMAX = CChartWPF.ColecaoPontosGrafico(0, 1, dadosGrafico_RMAX),
                             cPointCollectionCV_E = null, cPointCollectionCV_RMAX = null;
            bool bCV = enumTipoDosimetria_Simulacao == EnumGraficosDosimetria.EDNA || enumTipoDosimetria_Simulacao == EnumGraficosDosimetria.EEGNA;
            if (enumTipoDosimetria_Simulacao == EnumGraficosDosimetria.EDNA || enumTipoDosimetria_Simulacao == EnumGraficosDosimetria.EEGNA)
            {
                cPointCollectionCV_E = CChartWPF.ColecaoPontosGrafico(0, 2, dadosGrafico_E);
                cPointCollectionCV_RMAX = CChartWPF.ColecaoPontosGrafico(0, 2, dadosGrafico_RMAX);
                stackPanelChart_CV_E.Visibility = Visibility.Visible;
                stackPanelChart_CV_RMAX.Visibility = Visibility.Visible;
            }
            else
            {
                stackPanelChart_CV_E.Visibility = Visibility.Hidden;
                stackPanelChart_CV_RMAX.Visibility = Visibility.Hidden;
            }
            // Time is always the last column: index 3 when a CV column exists, otherwise index 2.
            CPointCollection cPointCollectiont_E = CChartWPF.ColecaoPontosGrafico(0, dadosGrafico_E.GetLength(1) - 1, dadosGrafico_E),
                             cPointCollectiont_RMAX = CChartWPF.ColecaoPontosGrafico(0, dadosGrafico_RMAX.GetLength(1) - 1, dadosGrafico_RMAX);

            AtualizaTitulos(enumTipoDosimetria_Simulacao);
            string strLabelEixoX = "Energia (keV)";
            // Energy-axis charts use the Flow theme and rmax-axis charts the Aspect theme. CV
            // charts are drawn only when the CV point collections were built.
            MainWindow.CriaEExibeEmGridC1Chart(gridChart_CC_E, cPointCollectionCC_E, new CSzs2D(strLabelEixoX, strTituloEixoY_Dosimetria),
                                               EnumTemasMicrosoft.Flow, enumTipoGraficoCC_E);
            if (bCV)
                MainWindow.CriaEExibeEmGridC1Chart(gridChart_CV_E, cPointCollectionCV_E, new CSzs2D(strLabelEixoX, "Coeficiente de Variância (%)"), 
                                               EnumTemasMicrosoft.Flow, enumTipoGraficoCV_E);
            MainWindow.CriaEExibeEmGridC1Chart(gridChart_t_E, cPointCollectiont_E, new CSzs2D(strLabelEixoX, "Tempo de Simulação (h)"), 
                                               EnumTemasMicrosoft.Flow, enumTipoGraficot_E);
            strLabelEixoX = "rmax (cm)";
            MainWindow.CriaEExibeEmGridC1Chart(gridChart_CC_RMAX, cPointCollectionCC_RMAX, new CSzs2D(strLabelEixoX, strTituloEixoY_Dosimetria),
                                               EnumTemasMicrosoft.Aspect, enumTipoGraficoCC_RMAX);
            if (bCV)
                MainWindow.CriaEExibeEmGridC1Chart(gridChart_CV_RMAX, cPointCollectionCV_RMAX, new CSzs2D(strLabelEixoX, "Coeficiente de Variância (%)"),
                                               EnumTemasMicrosoft.Aspect, enumTipoGraficoCV_RMAX);
            MainWindow.CriaEExibeEmGridC1Chart(gridChart_t_RMAX, cPointCollectiont_RMAX, new CSzs2D(strLabelEixoX, "Tempo de Simulação (h)"),
                                               EnumTemasMicrosoft.Aspect, enumTipoGraficot_RMAX);
        }

        /// <summary>
        /// Sets both name fields for the quantity and loads its RMAX data. EDNA uses the organ
        /// chosen in the combo, EEGNA the third-last entry, CyC the second-last and CyCRad the
        /// last. Any other quantity returns null without loading.
        /// </summary>
        private SortedList<string, double[]> ObtemNomeOrgaoEDados(EnumGraficosDosimetria enumTipoGraficoDosimetrico)
        {
            strNomeOrgaoIngles_Simulacao = null;
            strNomeOrgaoPortugues_Simulacao = null;
            string[] strs;
            if (enumTipoGraficoDosimetrico == EnumGraficosDosimetria.EDNA)
            {
                strNomeOrgaoPortugues_Simulacao = comboBoxOrgaos.SelectedValue as string;
                // Substring match against each organ entry; the first entry that contains the
                // selected text wins. If none matches, the lookup name stays null.
                for (int i = 0; i < listStrNomesOrgaosInglesPortugues.Count - 3; i++)
                    if (listStrNomesOrgaosInglesPortugues[i].Contains(strNomeOrgaoPortugues_Simulacao))
                    {
                        strs = listStrNomesOrgaosInglesPortugues[i].Split(CStringMistas.cPontoEVirgula);
                        strNomeOrgaoIngles_Simulacao = strs[0];
                        break;
                    }
            }
            else if (enumTipoGraficoDosimetrico == EnumGraficosDosimetria.EEGNA)
            {
                // Reserved entries store the lookup name first and the display name second.
                strs = listStrNomesOrgaosInglesPortugues[listStrNomesOrgaosInglesPortugues.Count - 3].Split(CStringMistas.cPontoEVirgula);
                strNomeOrgaoIngles_Simulacao = strs[0];
                strNomeOrgaoPortugues_Simulacao = strs[1];
            }
            else if (enumTipoGraficoDosimetrico == EnumGraficosDosimetria.CyC)
            {
                strs = listStrNomesOrgaosInglesPortugues[listStrNomesOrgaosInglesPortugues.Count - 2].Split(CStringMistas.cPontoEVirgula);
                strNomeOrgaoIngles_Simulacao = strs[0];
                strNomeOrgaoPortugues_Simulacao = strs[1];
            }
            else if (enumTipoGraficoDosimetrico == EnumGraficosDosimetria.CyCRad)
            {
                strs = listStrNomesOrgaosInglesPortugues[listStrNomesOrgaosInglesPortugues.Count - 1].Split(CStringMistas.cPontoEVirgula);
                strNomeOrgaoIngles_Simulacao = strs[0];
                strNomeOrgaoPortugues_Simulacao = strs[1];
            }
            else
                return null;
            return MainWindow.ObterDadosDaSimulacaoRMAX(strNomeOrgaoIngles_Simulacao, strChaveSimulacaoRMAX, listStrArquivoEntradaRMAX, enumTipoGraficoDosimetrico);
        }
        /// <summary>
        /// Builds the table rows as 50-cell CLinha50 records: a header row, then one row per
        /// energy. The layout branch follows the window's current dosimetry field. Cells past the
        /// filled columns are empty strings, and unmatched data cells stay null.
        /// </summary>
        private List<CLinha50> PreencheTabela(SortedList<string, double[]> sortedListDadosTabela, EnumGraficosDosimetria enumTipoGraficoDosimetrico)
        {
            listaDoubleEnergia_Simulacao = MainWindow.ObtemListaDouble_VarX(sortedListDadosTabela, CStringMistas.cSublinhado);
            listaDoubleRMAX_Simulacao = MainWindow.ObtemListaDouble_VarY(sortedListDadosTabela, CStringMistas.cSublinhado);
            // With three columns per rmax plus the energy column, e.g. rmax values [1, 2] fill 7
            // of the 50 columns.
            int totalColunas = 50, totalColunasParaPreencher = 3 * listaDoubleRMAX_Simulacao.Count + 1;
            string[] strs = new string[totalColunas];
            string str;
            List<CLinha50> listaCLinha50_Tabela = new List<CLinha50>();
            int i;
            if (enumTipoDosimetria_Simulacao == EnumGraficosDosimetria.EDNA || enumTipoDosimetria_Simulacao == EnumGraficosDosimetria.EEGNA)
            {
                for (i = 0; i < totalColunas; i++)
                    if (i < totalColunasParaPreencher)
                    {
                        // i is also advanced inside the body, so each pass writes a whole triplet.
                        // At i = 0 the pass writes "Energia" and columns 1–3 for rmax index (i -
                        // 1) / 3 = 0; the loop's i++ then lands on 4, which maps to rmax index 1.
                        if (i == 0)
                            strs[i++] = "Energia";
                        if (enumTipoDosimetria_Simulacao == EnumGraficosDosimetria.EDNA)
                            strs[i] = string.Format("D/INAK, rmax = {0}", listaDoubleRMAX_Simulacao[(i - 1) / 3]);
                        else
                            strs[i] = string.Format("E/INAK, rmax = {0}", listaDoubleRMAX_Simulacao[(i - 1) / 3]);
                        ++i;
                        strs[i] = string.Format("CV(%), rmax = {0}", listaDoubleRMAX_Simulacao[(i - 1) / 3]);
                        ++i;
                        strs[i] = string.Format("t(h), rmax = {0}", listaDoubleRMAX_Simulacao[(i - 1) / 3]);
                    }
                    else
                        strs[i] = string.Empty;
                listaCLinha50_Tabela.Add(new CLinha50(strs));
                for (i = 0; i < listaDoubleEnergia_Simulacao.Count; i++)
                {
                    strs = new string[totalColunas];
                    strs[0] = listaDoubleEnergia_Simulacao[i].ToString();
                    int j = 1;
                    double dD, dCV, dt;
                    while (j < totalColunas)
                    {
                        if (j < totalColunasParaPreencher)
                        {
                            // Rebuilds the data key from the energy text and the rmax value using
                            // default double formatting. It must match the stored keys exactly,
                            // and the search is linear.
                            str = string.Format("{0}_{1}", strs[0], listaDoubleRMAX_Simulacao[(j - 1) / 3]);
                            for (int k = 0; k < sortedListDadosTabela.Count; k++)
                                if (sortedListDadosTabela.Keys[k].Equals(str))
                                {
                                    dD = sortedListDadosTabela.Values[k][0];
                                    strs[j++] = dD.ToString("E4");
                                    dCV = sortedListDadosTabela.Values[k][1];
                                    // A result with zero value and zero CV is shown as 100% CV.
                                    if (dCV == 0 && dD == 0)
                                        dCV = 100;
                                    strs[j++] = dCV.ToString("F3");
                                    dt = sortedListDadosTabela.Values[k][2];
                                    strs[j] = dt.ToString("F3");
                                    break;
                                }
                        }
                        else
                            strs[j] = string.Empty;
                        // On a match, j has moved two cells inside the block, so this increment
                        // moves it to the next triplet; e.g. 1 goes to 4 and then to 7.
                        j++;
                    }
                    listaCLinha50_Tabela.Add(new CLinha50(strs));
                }
            }
            else if (enumTipoDosimetria_Simulacao == EnumGraficosDosimetria.CyC || enumTipoDosimetria_Simulacao == EnumGraficosDosimetria.CyCRad)
            {
                // Two columns per rmax (value and time), e.g. rmax values [1, 2] fill 5 columns,
                // and the rmax index is (i - 1) / 2.
                totalColunasParaPreencher = 2 * listaDoubleRMAX_Simulacao.Count + 1;
                for (i = 0; i < totalColunas; i++)
                    if (i < totalColunasParaPreencher)
                    {
                        if (i == 0)
                            strs[i++] = "Energia";
                        if (enumTipoDosimetria_Simulacao == EnumGraficosDosimetria.CyC)
                            strs[i] = string.Format("CIC, rmax = {0}", listaDoubleRMAX_Simulacao[(i - 1) / 2]);
                        else
                            strs[i] = string.Format("CMC, rmax = {0}", listaDoubleRMAX_Simulacao[(i - 1) / 2]);
                        ++i;
                        strs[i] = string.Format("t(h), rmax = {0}", listaDoubleRMAX_Simulacao[(i - 1) / 2]);
                    }
                    else
                        strs[i] = string.Empty;
                listaCLinha50_Tabela.Add(new CLinha50(strs));
                for (i = 0; i < listaDoubleEnergia_Simulacao.Count; i++)
                {
                    strs = new string[totalColunas];
                    strs[0] = listaDoubleEnergia_Simulacao[i].ToString();
                    int j = 1;
                    double dCorreção, dt;
                    while (j < totalColunas)
                    {
                        if (j < totalColunasParaPreencher)
                        {
                            // Same key scheme as above; each match fills the value and time cells
                            // and the increment below moves j to the next pair.
                            str = string.Format("{0}_{1}", strs[0], listaDoubleRMAX_Simulacao[(j - 1) / 2]);
                            for (int k = 0; k < sortedListDadosTabela.Count; k++)
                                if (sortedListDadosTabela.Keys[k].Equals(str))
                                {
                                    dCorreção = sortedListDadosTabela.Values[k][0];
                                    strs[j++] = dCorreção.ToString("F3");
                                    dt = sortedListDadosTabela.Values[k][1];
                                    strs[j] = dt.ToString("F3");
                                    break;
                                }
                        }
                        else
                            strs[j] = string.Empty;
                        j++;
                    }
                    listaCLinha50_Tabela.Add(new CLinha50(strs));
                }
            }

            return listaCLinha50_Tabela;
        }
        /// <summary>
        /// Builds the energy-axis series for one rmax. There is one row per energy, holding the
        /// energy in column 0 followed by the rmax group's cells in table order.
        /// </summary>
        private double[,] DadosParaGraficos_E(List<CLinha50> listaCLinha50_Tabela, double rmax, EnumGraficosDosimetria enumTipoGraficoDosimetrico)
        {
            int intIniciaLinha = 0;
            int tamPinta = enumTipoGraficoDosimetrico == EnumGraficosDosimetria.EDNA || enumTipoGraficoDosimetrico == EnumGraficosDosimetria.EEGNA ? 4 : 3;
            // StrsNaoVazias yields the non-empty cells of the header row, so positions match the
            // filled table columns.
            CListString listStrCLinha50 = CLinha50.StrsNaoVazias(listaCLinha50_Tabela[0]);
            // Finds the first header cell ending in " = rmax", which is the value column of that
            // rmax group. If none matches, the start stays 0, and the copy below then begins at
            // column 1, the first group.
            for (int i = 0; i < listStrCLinha50.Count; i++)
                if (listStrCLinha50[i].EndsWith(" = " + rmax.ToString(), StringComparison.Ordinal))
                {
                    intIniciaLinha = i;
                    break;
                }
            // End bound of the k loop below: the group's start position plus tamPinta - 1.
            int intTerminaLinha = intIniciaLinha + tamPinta - 1;
            double[,] dadosGrafico = new double[listaDoubleEnergia_Simulacao.Count, tamPinta];
            int j;
            string str;
            for (int i = 0; i < dadosGrafico.GetLength(0); i++)
            {
                j = 0;
                while (j < tamPinta)
                {
                    listStrCLinha50 = CLinha50.StrsNaoVazias(listaCLinha50_Tabela[i + 1]);
                    // Example for EDNA with rmax values [1, 2] and rmax = 2: the header gives
                    // start 4 and end 7. k = 0 stores the energy, k = 1–3 are skipped, and at k =
                    // 4 the inner loop copies cells 4, 5 and 6 into columns 1–3.
                    for (int k = 0; k < intTerminaLinha; k++)
                        if (k == 0)
                            dadosGrafico[i, j++] = Convert.ToDouble(listStrCLinha50[k]);
                        else if (k >= intIniciaLinha)
                            while (j < tamPinta)
                            {
                                str = listStrCLinha50[k++];
                                dadosGrafico[i, j] = Convert.ToDouble(str);
                                j++;
                            }
                }
            }
            return dadosGrafico;
        }
        /// <summary>
        /// Builds the rmax-axis series for one energy. It finds the table row whose first cell
        /// equals the energy text, then gives each rmax row its rmax value followed by the next
        /// tamPinta - 1 cells of that table row.
        /// </summary>
        private double[,] DadosParaGraficos_RMAX(List<CLinha50> listaCLinha50_Tabela, double energia, EnumGraficosDosimetria enumTipoGraficoDosimetrico)
        {
            int intIniciaLinha = 0;
            int tamPinta = enumTipoGraficoDosimetrico == EnumGraficosDosimetria.EDNA || enumTipoGraficoDosimetrico == EnumGraficosDosimetria.EEGNA ? 4 : 3;
            // Compares with the same default double formatting used when the energy cells were
            // written. The header's "Energia" cell never matches.
            for (int i = 0; i < listaCLinha50_Tabela.Count; i++)
                if (listaCLinha50_Tabela[i].Str01.Equals(energia.ToString()))
                {
                    intIniciaLinha = i;
                    break;
                }
            CListString listStrCLinha50 = CLinha50.StrsNaoVazias(listaCLinha50_Tabela[intIniciaLinha]);
            double[,] dadosGrafico = new double[listaDoubleRMAX_Simulacao.Count, tamPinta];
            // j is not reset between rows, so the cells are consumed in order. For EDNA with rmax
            // values [1, 2], row 0 gets [1, D, CV, t] from cells 1–3 and row 1 gets [2, D, CV, t]
            // from cells 4–6.
            int j = 1;
            for (int i = 0; i < dadosGrafico.GetLength(0); i++)
            {
                while (j < listStrCLinha50.Count)
                {
                    for (int k = 0; k < tamPinta; k++)
                    {
                        dadosGrafico[i, k] = k == 0 ? listaDoubleRMAX_Simulacao[i] : Convert.ToDouble(listStrCLinha50[j++]);
                    }
                    break;
                }
            }
            return dadosGrafico;
        }
        /// <summary>
        /// For EDNA the titles carry an "ÓRGÃO/TECIDO:" prefix. Otherwise only the reserved entry's
        /// display name is used. Energy-axis titles show the selected rmax and rmax-axis titles
        /// show the selected energy.
        /// </summary>
        private void AtualizaTitulos(EnumGraficosDosimetria enumTipoGraficoDosimetrico)
        {
            string strOrgao = enumTipoGraficoDosimetrico == EnumGraficosDosimetria.EDNA ? string.Format("ÓRGÃO/TECIDO: {0} -", strNomeOrgaoPortugues_Simulacao) : strNomeOrgaoPortugues_Simulacao;
            textBlockTituloCC_E.Text = strOrgao + string.Format(" rmax = {0} cm", ptr2dEnergiaRMAX_Simulacao.Y);
            textBlockTituloCV_E.Text = strOrgao + string.Format(" rmax = {0} cm", ptr2dEnergiaRMAX_Simulacao.Y);
            textBlockTitulot_E.Text = strOrgao + string.Format(" rmax = {0} cm", ptr2dEnergiaRMAX_Simulacao.Y);
            textBlockTituloCC_RMAX.Text = strOrgao + string.Format(" E = {0} keV", ptr2dEnergiaRMAX_Simulacao.X);
            textBlockTituloCV_RMAX.Text = strOrgao + string.Format(" E = {0} keV", ptr2dEnergiaRMAX_Simulacao.X);
            textBlockTitulot_RMAX.Text = strOrgao + string.Format(" E = {0} keV", ptr2dEnergiaRMAX_Simulacao.X);
        }
    }
}
