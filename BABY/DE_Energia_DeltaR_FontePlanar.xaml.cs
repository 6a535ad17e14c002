/*
 * Window that asks for an rmax value, then lets the user pick a dosimetric quantity, an organ, an
 * energy and a Δr, and shows simulation results as a table and as charts across energy and across
 * Δr. The constructor loads the rmax and Δr data through MainWindow helpers and shows a modal
 * combo dialog for rmax. If the dialog is cancelled, it closes the windows; otherwise it fills the
 * three combos with random initial picks. Nothing is drawn until the compute button sets
 * bDesenhar. After that, every selection, chart-type, resize or flagged layout event calls
 * CriaTabelasEGraficos. That method reloads the data, builds the table rows and slices them into
 * two matrices (one per axis) that feed up to six charts.
 */
#region

using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using ArquivosDeDados;
using QualaLor;
using C1.WPF.C1Chart;
using Application = System.Windows.Application;
using MessageBox = System.Windows.MessageBox;
using Point = System.Windows.Point;

#endregion

namespace BABY
{
    public partial class DE_Energia_DeltaR_FontePlanar: Window
    {
        /// <summary>
        /// Set by the constructor: true when the rmax dialog was confirmed and the window is ready,
        /// false when it was cancelled and the windows were closed; callers can read it after
        /// construction.
        /// </summary>
        public Boolean bCalcular;
        /// <summary>
        /// Set after the chart panel is saved as a PNG so that the next LayoutUpdated pass redraws
        /// once; the handler clears it again.
        /// </summary>
        Boolean bAtualizarLayout;

        /// <summary>
        /// One chart type per chart: CC charts plot the chosen quantity, CV the variance
        /// coefficient and t the simulation time; the _E charts run across energy and the _DR
        /// charts across Δr.
        /// </summary>
        EnumTipoGrafico enumTipoGraficoCC_E, enumTipoGraficoCV_E, enumTipoGraficot_E;
        EnumTipoGrafico enumTipoGraficoCC_DR, enumTipoGraficoCV_DR, enumTipoGraficot_DR;
        /// <summary>
        /// Quantity chosen by the dosimetry radio buttons; it decides which organ entry is used,
        /// how many table cells each Δr gets and whether the CV charts exist.
        /// </summary>
        EnumGraficosDosimetria enumTipoDosimetria_Simulacao;

        /// <summary>
        /// Y-axis title of both CC charts, copied from the checked dosimetry radio button's
        /// content.
        /// </summary>
        String strTituloEixoY_Dosimetria;
        Char cSeparadorDecimal;
        /// <summary>
        /// rmax chosen in the startup dialog, stored in metres; it is only shown in the table
        /// title.
        /// </summary>
        Double rmax_Simulacao;
        String strSeparadorDecimal,
               strNomeOrgaoPortugues_Simulacao, strNomeOrgaoIngles_Simulacao;
        /// <summary>
        /// Δr simulation keys, passed to MainWindow.ObterDadosDaSimulacaoDeltaR on every reload.
        /// </summary>
        String[] strsChaves_SimulacaoDeltaR;
        /// <summary>
        /// Each organ entry splits on CString.cPontoEVirgula into the English name at index 0 and
        /// the Portuguese name at index 1; the last three entries are reserved for D_INAK, K and X,
        /// in that order.
        /// </summary>
        List<String> listStrArquivoEntradaDeltaR, listStrNomesOrgaosInglesPortugues;
        /// <summary>
        /// Energies and Δr values read from the data keys; PreencheTabela refreshes both on every
        /// redraw, and the chart-matrix builders size their arrays from them.
        /// </summary>
        List<Double> listaDoubleDeltaR_Simulacao, listaDoubleEnergia_Simulacao;
        /// <summary>
        /// Stays false until the compute button is first pressed, so no handler draws before the
        /// panels are shown.
        /// </summary>
        Boolean bDesenhar = false;
        /// <summary>
        /// X holds the selected energy (keV) and Y the selected Δr (cm).
        /// </summary>
        Point ptr2dEnergiaDeltaR_Simulacao;
        /// <summary>
        /// Keyed by "energy_Δr", the format PreencheTabela searches with; for D and D_INAK each
        /// array is read as [value, CV, time], for K and X as [value, time].
        /// </summary>
        SortedList<String, Double[]> sortedListEnergiaDeltaR_DporINAKCVt_Simulacao;

        /// <summary>
        /// Loads the data, asks for rmax and prepares the controls; the selectors and panels stay
        /// hidden until a dosimetry radio button and the compute button reveal them.
        /// </summary>
        public DE_Energia_DeltaR_FontePlanar(
                 List<String> listStrNomesOrgaosInglesPortugues,
                 String strChaveSimulacaoRMAX, String[] strsChavesSimulacoesDeltaR)
        {
            InitializeComponent();
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            Width = 0.95 * SystemParameters.PrimaryScreenWidth;
            Height = 0.95 * SystemParameters.PrimaryScreenHeight;

            strSeparadorDecimal = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            cSeparadorDecimal = strSeparadorDecimal.ToCharArray()[0];

            strsChaves_SimulacaoDeltaR = strsChavesSimulacoesDeltaR;

            comboBoxOrgaos.Visibility = Visibility.Hidden;
            comboBoxEnergia.Visibility = Visibility.Hidden;
            comboBoxDeltaR.Visibility = Visibility.Hidden;
            textBlockOrgaos.Visibility = Visibility.Hidden;
            textBlockEnergia.Visibility = Visibility.Hidden;
            textBlockDeltaR.Visibility = Visibility.Hidden;
            buttonCalcularGraficos.Visibility = Visibility.Hidden;
            stackPanelTabela.Visibility = Visibility.Hidden;
            stackPanelCharts.Visibility = Visibility.Hidden;

            this.listStrNomesOrgaosInglesPortugues = listStrNomesOrgaosInglesPortugues;
            List<String> listStrOrgaosPortugues = new List<string>();
            String strNomeOrgaoIngles = null;
            // Stops three entries short of the end so the reserved D_INAK, K and X entries never
            // appear as selectable organs.
            for (Int32 i = 0; i < this.listStrNomesOrgaosInglesPortugues.Count  - 3; i++)
            {
                String[] strsNomeOrgaosInglesPortugues = this.listStrNomesOrgaosInglesPortugues[i].Split(CString.cPontoEVirgula);
                listStrOrgaosPortugues.Add(strsNomeOrgaosInglesPortugues[1]);
                // The first entry's English name is used only for the initial loads below; later
                // reloads use the organ picked in the combo.
                if (i == 0) strNomeOrgaoIngles = strsNomeOrgaosInglesPortugues[0];
            }

            // Both input lists are built from the "Chave:" lines for the given keys; the Δr list
            // is kept in a field because every redraw reloads data from it.
            listStrArquivoEntradaDeltaR = CDados.ToListString("Chave:", strsChaves_SimulacaoDeltaR, true);
            List<String> listStrArquivoEntrada = CDados.ToListString("Chave:", strChaveSimulacaoRMAX, true);

            SortedList<String, Double[]> varListaDeConversao = MainWindow.ObterDadosDaSimulacaoRMAX(strNomeOrgaoIngles, strChaveSimulacaoRMAX, listStrArquivoEntrada, EnumGraficosDosimetria.D);
            // The Y values of the rmax data become the dialog's choices; the dialog reports back
            // through its bCalcular flag and the static strValorSelecionado.
            List<Double> listaDouble_VarY = MainWindow.ObtemListaDouble_VarY(varListaDeConversao, CString.cSublinhado);
            ComboBoxWPF comboBoxWindow = new ComboBoxWPF(Icon, "Escolha o valor do rmax (cm)", CString.ToListString(listaDouble_VarY));
            comboBoxWindow.ShowDialog();
            if (comboBoxWindow.bCalcular)
            {
                // The dialog offers centimetres; dividing by 100 stores metres, e.g. "50" becomes
                // 0.5, matching the "m" unit in the table title.
                rmax_Simulacao = Convert.ToDouble(ComboBoxWPF.strValorSelecionado) / 100.0;

                // Sorted so the organ combo lists names alphabetically regardless of input order.
                listStrOrgaosPortugues.Sort();
                comboBoxOrgaos.ItemsSource = listStrOrgaosPortugues;
                // Random.Next(n) returns a value from 0 to n-1, so each combo starts on a random
                // existing item.
                Int32 iIndiceAleatorio = CGNA.randNativo.Next(comboBoxOrgaos.Items.Count);
                comboBoxOrgaos.Text = comboBoxOrgaos.Items[iIndiceAleatorio] as String;

                // The initial energy and Δr choices come from the D data of the first organ entry;
                // the combos are not refilled later even though the lists are refreshed at each
                // redraw.
                sortedListEnergiaDeltaR_DporINAKCVt_Simulacao = MainWindow.ObterDadosDaSimulacaoDeltaR(strNomeOrgaoIngles, strsChaves_SimulacaoDeltaR, listStrArquivoEntradaDeltaR, EnumGraficosDosimetria.D);
                listaDoubleEnergia_Simulacao = MainWindow.ObtemListaDouble_VarX(sortedListEnergiaDeltaR_DporINAKCVt_Simulacao, CString.cSublinhado);
                comboBoxEnergia.ItemsSource = CString.ToListString(listaDoubleEnergia_Simulacao);
                iIndiceAleatorio = CGNA.randNativo.Next(comboBoxEnergia.Items.Count);
                comboBoxEnergia.Text = comboBoxEnergia.Items[iIndiceAleatorio] as String;

                listaDoubleDeltaR_Simulacao = MainWindow.ObtemListaDouble_VarY(sortedListEnergiaDeltaR_DporINAKCVt_Simulacao, CString.cSublinhado);
                comboBoxDeltaR.ItemsSource = CString.ToListString(listaDoubleDeltaR_Simulacao);
                iIndiceAleatorio = CGNA.randNativo.Next(comboBoxDeltaR.Items.Count);
                comboBoxDeltaR.Text = comboBoxDeltaR.Items[iIndiceAleatorio] as String;

                // Default chart type for each of the six charts until a chart-type radio button
                // changes it.
                enumTipoGraficoCC_E = EnumTipoGrafico.BarChart;
                enumTipoGraficoCC_DR = EnumTipoGrafico.LineChart;
                enumTipoGraficoCV_E = EnumTipoGrafico.ScatterLines;
                enumTipoGraficoCV_DR = EnumTipoGrafico.LineChart;
                enumTipoGraficot_E = EnumTipoGrafico.BarChart;
                enumTipoGraficot_DR = EnumTipoGrafico.LineChart;

                bCalcular = true;
            }
            else
            {
                bCalcular = false;
                // Cancelling the rmax dialog closes this window and the main one through
                // CControles.
                CControles.FechaJanelasSecundariaEPrincipalWPF(this);
            }
        }

        #region EventsHandlers
        /// <summary>
        /// Redraws at the new size, but only once drawing has been enabled.
        /// </summary>
        private void windowGraficos_SizeChanged(Object sender, SizeChangedEventArgs e)
        {
            if (bDesenhar) CriaTabelasEGraficos();
        }

        private void stackPanelCharts_LayoutUpdated(object sender, EventArgs e)
        {
            // CriaTabelasEGraficos rebuilds the charts, which would trigger further layout passes;
            // clearing the flag after one redraw stops it from repeating on every pass.
            if (bDesenhar && bAtualizarLayout)
            {
                CriaTabelasEGraficos();
                bAtualizarLayout = false;
            }
        }

        /// <summary>
        /// Shared by the context-menu items and the two buttons; the sender's Tag selects the
        /// action.
        /// </summary>
        private void menuItemContextMenuButton_Click(System.Object sender, RoutedEventArgs e)
        {
            if (sender is MenuItem)
            {
                Int32 iMenuItemContextClicked = Convert.ToInt32((sender as MenuItem).Tag);
                // Menu tag 0 saves the chart panel as a PNG and schedules one redraw on the next
                // layout pass; any other tag closes this window, and tag 2 also shuts the
                // application down.
                if (iMenuItemContextClicked == 0)
                {
                    CIO.SalvaImagemDeControlePNG(stackPanelCharts);
                    bAtualizarLayout = true;
                }
                else
                {
                    Close();
                    if (iMenuItemContextClicked == 2) Application.Current.Shutdown();
                }
            }
            else if (sender is Button)
            {
                Int32 iButtonClicked = Convert.ToInt32((sender as Button).Tag);
                // Button tag 0 is the compute button: it reveals the table and charts, enables
                // drawing for all later events, and draws now only when organ, energy and Δr all
                // have a selection; any other button tag closes both windows.
                if (iButtonClicked == 0)
                {
                    if (stackPanelTabela.Visibility == Visibility.Hidden) stackPanelTabela.Visibility = Visibility.Visible;
                    if (stackPanelCharts.Visibility == Visibility.Hidden) stackPanelCharts.Visibility = Visibility.Visible;
                    if (!bDesenhar) bDesenhar = true;
                    if (comboBoxOrgaos.SelectedValue != null && comboBoxEnergia.SelectedValue != null && comboBoxDeltaR.SelectedValue != null)
                        CriaTabelasEGraficos();
                }
                else CControles.FechaJanelasSecundariaEPrincipalWPF(this);
            }
        }

        private void radioButtonDosimetria_Checked(object sender, RoutedEventArgs e)
        {
            RadioButton varRadioButton = (sender as RadioButton);
            if (varRadioButton.IsChecked == true)
            {
                if (buttonCalcularGraficos.Visibility == Visibility.Hidden) buttonCalcularGraficos.Visibility = Visibility.Visible;

                // The button text also serves as the Y-axis title of the CC charts.
                strTituloEixoY_Dosimetria = varRadioButton.Content as String;
                Int32 iRadioButtonIndex = Convert.ToInt32(varRadioButton.Tag);
                // The Tag indexes the Values of a SortedList, which are ordered by key, so tags
                // follow the key order rather than the order the buttons are laid out.
                enumTipoDosimetria_Simulacao = MainWindow.sortedListRotuloBotao_EnumDosimetriaExterna.Values[iRadioButtonIndex];

                // D needs the organ combo and the CV charts; the second chart row is given back
                // the CV panel's current height if a K or X selection had collapsed it.
                if (enumTipoDosimetria_Simulacao == EnumGraficosDosimetria.D)
                {
                    if (gridCharts.RowDefinitions.ElementAt(1).Height == new GridLength(0)) gridCharts.RowDefinitions.ElementAt(1).Height = new GridLength(stackPanelChart_CV_E.ActualHeight);
                    if (comboBoxOrgaos.Visibility == Visibility.Hidden) comboBoxOrgaos.Visibility = Visibility.Visible;
                    if (textBlockOrgaos.Visibility == Visibility.Hidden) textBlockOrgaos.Visibility = Visibility.Visible;
                    if (comboBoxEnergia.Visibility == Visibility.Hidden) comboBoxEnergia.Visibility = Visibility.Visible;
                    if (textBlockEnergia.Visibility == Visibility.Hidden) textBlockEnergia.Visibility = Visibility.Visible;
                    if (comboBoxDeltaR.Visibility == Visibility.Hidden) comboBoxDeltaR.Visibility = Visibility.Visible;
                    if (textBlockDeltaR.Visibility == Visibility.Hidden) textBlockDeltaR.Visibility = Visibility.Visible;
                    if (gridChart_CV_E.Visibility == Visibility.Hidden) gridChart_CV_E.Visibility = Visibility.Visible;
                    if (gridChart_CV_DR.Visibility == Visibility.Hidden) gridChart_CV_DR.Visibility = Visibility.Visible;
                }
                else if (enumTipoDosimetria_Simulacao == EnumGraficosDosimetria.D_INAK)
                {
                    if (gridCharts.RowDefinitions.ElementAt(1).Height == new GridLength(0)) gridCharts.RowDefinitions.ElementAt(1).Height = new GridLength(stackPanelChart_CV_E.ActualHeight);
                    if (comboBoxOrgaos.Visibility == Visibility.Visible) comboBoxOrgaos.Visibility = Visibility.Hidden;
                    if (comboBoxEnergia.Visibility == Visibility.Hidden) comboBoxEnergia.Visibility = Visibility.Visible;
                    if (textBlockEnergia.Visibility == Visibility.Hidden) textBlockEnergia.Visibility = Visibility.Visible;
                    if (comboBoxDeltaR.Visibility == Visibility.Hidden) comboBoxDeltaR.Visibility = Visibility.Visible;
                    if (textBlockDeltaR.Visibility == Visibility.Hidden) textBlockDeltaR.Visibility = Visibility.Visible;
                    if (gridChart_CV_E.Visibility == Visibility.Hidden) gridChart_CV_E.Visibility = Visibility.Visible;
                    if (gridChart_CV_DR.Visibility == Visibility.Hidden) gridChart_CV_DR.Visibility = Visibility.Visible;
                }
                else if (enumTipoDosimetria_Simulacao == EnumGraficosDosimetria.K || enumTipoDosimetria_Simulacao == EnumGraficosDosimetria.X)
                {
                    gridCharts.RowDefinitions.ElementAt(1).Height = new GridLength(0);
                    if (comboBoxOrgaos.Visibility == Visibility.Visible) comboBoxOrgaos.Visibility = Visibility.Hidden;
                    if (comboBoxEnergia.Visibility == Visibility.Hidden) comboBoxEnergia.Visibility = Visibility.Visible;
                    if (textBlockEnergia.Visibility == Visibility.Hidden) textBlockEnergia.Visibility = Visibility.Visible;
                    if (comboBoxDeltaR.Visibility == Visibility.Hidden) comboBoxDeltaR.Visibility = Visibility.Visible;
                    if (textBlockDeltaR.Visibility == Visibility.Hidden) textBlockDeltaR.Visibility = Visibility.Visible;
                    if (gridChart_CV_E.Visibility == Visibility.Visible) gridChart_CV_E.Visibility = Visibility.Hidden;
                    if (gridChart_CV_DR.Visibility == Visibility.Visible) gridChart_CV_DR.Visibility = Visibility.Hidden;
                }
                else return;
                if (bDesenhar) CriaTabelasEGraficos();
            }
        }

        /// <summary>
        /// Used by all three combos; any change triggers a full rebuild once drawing is enabled.
        /// </summary>
        private void comboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (bDesenhar) CriaTabelasEGraficos();
        }

        /// <summary>
        /// The 24 chart-type buttons are numbered by Tag in six blocks of four: 0–3 CC_E, 4–7 CV_E,
        /// 8–11 t_E, 12–15 CC_DR, 16–19 CV_DR, 20–23 t_DR.
        /// </summary>
        private void radioButtonTipoGrafico24_Checked(object sender, RoutedEventArgs e)
        {
            RadioButton varRadioButton = (sender as RadioButton);
            if (varRadioButton.IsChecked == true)
            {
                Int32 iRadioButtonIndex = Convert.ToInt32(varRadioButton.Tag);
                // Every group grid is indexed with this count, so each must have at least as many
                // children as gridTipoGraficoCC_E.
                Int32 iChildrenCountGenero = gridTipoGraficoCC_E.Children.Count;
                for (int i = 0; i < iChildrenCountGenero; i++)
                {
                    if (iRadioButtonIndex < 4)
                    {
                        // The button's position i within its group grid selects Values[i] of the
                        // chart-type SortedList; e.g. tag 6 falls in the CV_E block, and if it is
                        // that grid's third child, enumTipoGraficoCV_E becomes Values[2].
                        if (varRadioButton == (gridTipoGraficoCC_E.Children[i] as RadioButton))
                        {
                            enumTipoGraficoCC_E = MainWindow.sortedListRotuloListaGraficos_EnumTipoGrafico.Values[i];
                            break;
                        }
                    }
                    else if (iRadioButtonIndex < 8)
                    {
                        if (varRadioButton == (gridTipoGraficoCV_E.Children[i] as RadioButton))
                        {
                            enumTipoGraficoCV_E = MainWindow.sortedListRotuloListaGraficos_EnumTipoGrafico.Values[i];
                            break;
                        }
                    }
                    else if (iRadioButtonIndex < 12)
                    {
                        if (varRadioButton == (gridTipoGraficot_E.Children[i] as RadioButton))
                        {
                            enumTipoGraficot_E = MainWindow.sortedListRotuloListaGraficos_EnumTipoGrafico.Values[i];
                            break;
                        }
                    }
                    else if (iRadioButtonIndex < 16)
                    {
                        if (varRadioButton == (gridTipoGraficoCC_DR.Children[i] as RadioButton))
                        {
                            enumTipoGraficoCC_DR = MainWindow.sortedListRotuloListaGraficos_EnumTipoGrafico.Values[i];
                            break;
                        }
                    }
                    else if (iRadioButtonIndex < 20)
                    {
                        if (varRadioButton == (gridTipoGraficoCV_DR.Children[i] as RadioButton))
                        {
                            enumTipoGraficoCV_DR = MainWindow.sortedListRotuloListaGraficos_EnumTipoGrafico.Values[i];
                            break;
                        }
                    }
                    else if (iRadioButtonIndex < 24)
                    {
                        if (varRadioButton == (gridTipoGraficot_DR.Children[i] as RadioButton))
                        {
                            enumTipoGraficot_DR = MainWindow.sortedListRotuloListaGraficos_EnumTipoGrafico.Values[i];
                            break;
                        }
                    }
                }
                if (bDesenhar) CriaTabelasEGraficos();
            }
        }
        #endregion

        /// <summary>
        /// Rebuilds everything from the current selections: the data for the chosen quantity, the
        /// table, two chart matrices, the titles and up to six charts.
        /// </summary>
        private void CriaTabelasEGraficos()
        {
            // Reloaded each time so that a change of organ or quantity takes effect; this also
            // sets the organ names used in the titles.
            sortedListEnergiaDeltaR_DporINAKCVt_Simulacao = ObtemNomeOrgaoEDados(enumTipoDosimetria_Simulacao);
            ptr2dEnergiaDeltaR_Simulacao = new Point(
                Convert.ToDouble(comboBoxEnergia.SelectedValue),
                Convert.ToDouble(comboBoxDeltaR.SelectedValue));

            textBlockTabela.Text = String.Format("MCE: MSTA_FR; ÓRGÃO/TECIDO: {0}; rmax = {1} m", strNomeOrgaoPortugues_Simulacao, rmax_Simulacao);
            // Detaches the old rows first; the grid receives the new list only after both matrices
            // have been cut from it.
            if (dataGridSaida.ItemsSource != null) dataGridSaida.ItemsSource = null;
            List<CLinha50> listaCLinha50 = PreencheTabela(sortedListEnergiaDeltaR_DporINAKCVt_Simulacao, enumTipoDosimetria_Simulacao);

            // The energy matrix is cut at the selected Δr (Y), and the Δr matrix at the selected
            // energy (X).
            Double[,] dMatriz2D_CC_CV_t_E = DadosParaGraficos_E(listaCLinha50, ptr2dEnergiaDeltaR_Simulacao.Y, enumTipoDosimetria_Simulacao);
            Double[,] dMatriz2D_CC_CV_t_DR = DadosParaGraficos_DR(listaCLinha50, ptr2dEnergiaDeltaR_Simulacao.X, enumTipoDosimetria_Simulacao);

            dataGridSaida.ItemsSource = listaCLinha50;

            // Column 0 of both matrices is the horizontal axis and column 1 the chosen quantity.
            PointCollection pointCollection_CC_E = CGraficos.ColecaoPontosGrafico(0, 1, dMatriz2D_CC_CV_t_E);
            PointCollection pointCollection_CC_DR = CGraficos.ColecaoPontosGrafico(0, 1, dMatriz2D_CC_CV_t_DR);
            PointCollection pointCollection_CV_E = null;
            PointCollection pointCollection_CV_DR = null;
            // Only D and D_INAK matrices have a CV column at index 2; for K and X that index holds
            // time, so the CV charts are skipped.
            Boolean bTemGraficoCV = enumTipoDosimetria_Simulacao == EnumGraficosDosimetria.D || enumTipoDosimetria_Simulacao == EnumGraficosDosimetria.D_INAK;
            if (bTemGraficoCV)
            {
                pointCollection_CV_E = CGraficos.ColecaoPontosGrafico(0, 2, dMatriz2D_CC_CV_t_E);
                pointCollection_CV_DR = CGraficos.ColecaoPontosGrafico(0, 2, dMatriz2D_CC_CV_t_DR);
            }
            // Time is the last column: index 3 for D and D_INAK, index 2 for K and X.
            PointCollection pointCollection_t_E = CGraficos.ColecaoPontosGrafico(0, dMatriz2D_CC_CV_t_E.GetLength(1) - 1, dMatriz2D_CC_CV_t_E);
            PointCollection pointCollection_t_DR = CGraficos.ColecaoPontosGrafico(0, dMatriz2D_CC_CV_t_DR.GetLength(1) - 1, dMatriz2D_CC_CV_t_DR);

            AtualizaTitulos(enumTipoDosimetria_Simulacao);

            // The three energy charts share this label and the Dark theme; the Δr charts below use
            // the Arcadia theme.
            String szY = "Energia (keV)";
            MainWindow.CriaEExibeEmGridC1Chart(gridChart_CC_E, pointCollection_CC_E, new CSzs2D(szY, strTituloEixoY_Dosimetria), EnumTemasMicrosoft.Dark, enumTipoGraficoCC_E);
            if (bTemGraficoCV) MainWindow.CriaEExibeEmGridC1Chart(gridChart_CV_E, pointCollection_CV_E, new CSzs2D(szY, "Coeficiente de Variância (%)"), EnumTemasMicrosoft.Dark, enumTipoGraficoCV_E);
            MainWindow.CriaEExibeEmGridC1Chart(gridChart_t_E, pointCollection_t_E, new CSzs2D(szY, "Tempo de Simulação (h)"), EnumTemasMicrosoft.Dark, enumTipoGraficot_E);
            
            szY = "Δr (cm)";
            MainWindow.CriaEExibeEmGridC1Chart(gridChart_CC_DR, pointCollection_CC_DR, new CSzs2D(szY, strTituloEixoY_Dosimetria), EnumTemasMicrosoft.Arcadia, enumTipoGraficoCC_DR);
            if (bTemGraficoCV) MainWindow.CriaEExibeEmGridC1Chart(gridChart_CV_DR, pointCollection_CV_DR, new CSzs2D(szY, "Coeficiente de Variância (%)"), EnumTemasMicrosoft.Arcadia, enumTipoGraficoCV_DR);
            MainWindow.CriaEExibeEmGridC1Chart(gridChart_t_DR, pointCollection_t_DR, new CSzs2D(szY, "Tempo de Simulação (h)"), EnumTemasMicrosoft.Arcadia, enumTipoGraficot_DR);
        }

        /// <summary>
        /// Resolves the English and Portuguese names for the quantity and loads its data keyed by
        /// energy and Δr; D uses the organ picked in the combo, while D_INAK, K and X use the
        /// third-last, second-last and last entries.
        /// </summary>
        private SortedList<String, Double[]> ObtemNomeOrgaoEDados(EnumGraficosDosimetria enumTipoGraficoDosimetrico)
        {
            SortedList<String, Double[]> varListaDeConversao = new SortedList<string, Double[]>();
            // Cleared first so that, in D mode, an organ not found in the list leaves the English
            // name null rather than the previous organ's.
            strNomeOrgaoIngles_Simulacao = null;
            strNomeOrgaoPortugues_Simulacao = null;
            if (enumTipoGraficoDosimetrico == EnumGraficosDosimetria.D)
            {
                strNomeOrgaoPortugues_Simulacao = comboBoxOrgaos.SelectedValue as String;
                for (int i = 0; i < listStrNomesOrgaosInglesPortugues.Count - 3; i++)
                {
                    // Matches the whole Portuguese field of the entry; the first hit wins.
                    if (listStrNomesOrgaosInglesPortugues[i].Split(CString.cPontoEVirgula)[1].Equals(strNomeOrgaoPortugues_Simulacao))
                    {
                        String[] strsNomeOrgaosInglesPortugues = listStrNomesOrgaosInglesPortugues[i].Split(CString.cPontoEVirgula);
                        strNomeOrgaoIngles_Simulacao = strsNomeOrgaosInglesPortugues[0];
                        break;
                    }
                }
            }
            else if (enumTipoGraficoDosimetrico == EnumGraficosDosimetria.D_INAK)
            {
                String[] strsNomeOrgaosInglesPortugues = listStrNomesOrgaosInglesPortugues[listStrNomesOrgaosInglesPortugues.Count - 3].Split(CString.cPontoEVirgula);
                strNomeOrgaoIngles_Simulacao = strsNomeOrgaosInglesPortugues[0];
                strNomeOrgaoPortugues_Simulacao = strsNomeOrgaosInglesPortugues[1];
            }
            else if (enumTipoGraficoDosimetrico == EnumGraficosDosimetria.K)
            {
                String[] strsNomeOrgaosInglesPortugues = listStrNomesOrgaosInglesPortugues[listStrNomesOrgaosInglesPortugues.Count - 2].Split(CString.cPontoEVirgula);
                strNomeOrgaoIngles_Simulacao = strsNomeOrgaosInglesPortugues[0];
                strNomeOrgaoPortugues_Simulacao = strsNomeOrgaosInglesPortugues[1];
            }
            else if (enumTipoGraficoDosimetrico == EnumGraficosDosimetria.X)
            {
                String[] strsNomeOrgaosInglesPortugues = listStrNomesOrgaosInglesPortugues[listStrNomesOrgaosInglesPortugues.Count - 1].Split(CString.cPontoEVirgula);
                strNomeOrgaoIngles_Simulacao = strsNomeOrgaosInglesPortugues[0];
                strNomeOrgaoPortugues_Simulacao = strsNomeOrgaosInglesPortugues[1];
            }
            else return null;

            return MainWindow.ObterDadosDaSimulacaoDeltaR(strNomeOrgaoIngles_Simulacao, strsChaves_SimulacaoDeltaR, listStrArquivoEntradaDeltaR, enumTipoGraficoDosimetrico);
        }

        /// <summary>
        /// Builds the table as rows of 50 strings: one header row, then one row per energy with an
        /// Energia cell followed by one fixed-size group of cells per Δr; the layout branches on
        /// the enumTipoDosimetria_Simulacao field.
        /// </summary>
        private List<CLinha50> PreencheTabela(SortedList<String, Double[]> sortedListDadosTabela, EnumGraficosDosimetria enumTipoGraficoDosimetrico)
        {
            listaDoubleEnergia_Simulacao = MainWindow.ObtemListaDouble_VarX(sortedListDadosTabela, CString.cSublinhado);
            listaDoubleDeltaR_Simulacao = MainWindow.ObtemListaDouble_VarY(sortedListDadosTabela, CString.cSublinhado);
            const Int32 MAX_COLUMNS = 50;
            // D and D_INAK use three cells per Δr (value, CV, time) plus the Energia column; e.g.
            // 2 Δr values give 7 used columns and 43 empty ones. Within 50 columns this layout
            // fits 16 Δr values, and the K/X layout fits 24.
            Int32 iNColumnsToUse = 3 * listaDoubleDeltaR_Simulacao.Count + 1;

            String strChave;
            String[] strs50Columns = new String[MAX_COLUMNS];
            List<CLinha50> listaCLinha50 = new List<CLinha50>();
            Int32 idxList50Columns = 0;

            if (enumTipoDosimetria_Simulacao == EnumGraficosDosimetria.D || enumTipoDosimetria_Simulacao == EnumGraficosDosimetria.D_INAK)
            {
                while (idxList50Columns < MAX_COLUMNS)
                {
                    if (idxList50Columns < iNColumnsToUse)
                    {
                        // Column 0 is written and the index advanced in the same pass, so each
                        // pass writes a whole Δr group: indexes 0–3 in the first pass, 4–6 in the
                        // next. (idx-1)/3 maps indexes 1–3 to the first Δr and 4–6 to the second.
                        if (idxList50Columns == 0) strs50Columns[idxList50Columns++] = "Energia";
                        if (enumTipoDosimetria_Simulacao == EnumGraficosDosimetria.D)
                            strs50Columns[idxList50Columns] = String.Format("D/INAK, Δr = {0}", listaDoubleDeltaR_Simulacao[(idxList50Columns - 1) / 3]);
                        else
                            strs50Columns[idxList50Columns] = String.Format("E/INAK, Δr = {0}", listaDoubleDeltaR_Simulacao[(idxList50Columns - 1) / 3]);
                        idxList50Columns++;
                        strs50Columns[idxList50Columns] = String.Format("CV(%), Δr = {0}", listaDoubleDeltaR_Simulacao[(idxList50Columns - 1) / 3]);
                        idxList50Columns++;
                        strs50Columns[idxList50Columns] = String.Format("t(h), Δr = {0}", listaDoubleDeltaR_Simulacao[(idxList50Columns - 1) / 3]);
                    }
                    else strs50Columns[idxList50Columns] = String.Empty;
                    idxList50Columns++;
                }
                listaCLinha50.Add(new CLinha50(strs50Columns));

                for (int i = 0; i < listaDoubleEnergia_Simulacao.Count; i++)
                {
                    strs50Columns = new String[MAX_COLUMNS];
                    // The energy text uses the default ToString, so the lookup key matches only if
                    // the data keys were formatted the same way.
                    strs50Columns[0] = listaDoubleEnergia_Simulacao[i].ToString();
                    for (int k = 1; k < MAX_COLUMNS; k++)
                    {
                        if (k < iNColumnsToUse)
                        {
                            // The key joins energy and Δr with an underscore; the keys are scanned
                            // linearly and the first exact match is used.
                            strChave = String.Format("{0}_{1}", strs50Columns[0], listaDoubleDeltaR_Simulacao[(k - 1) / 3]);
                            for (int j = 0; j < sortedListDadosTabela.Count; j++)
                            {
                                if (sortedListDadosTabela.Keys[j].Equals(strChave))
                                {
                                    Double dValor_DEnergia = sortedListDadosTabela.Values[j][0];
                                    // k is advanced inside the match so the three values fill the
                                    // group, and the for loop's increment moves to the next group;
                                    // when no key matches, that group's cells stay null and the
                                    // next two k values rebuild the same key.
                                    strs50Columns[k++] = dValor_DEnergia.ToString("E4");
                                    Double dValor_CVDEnergia = sortedListDadosTabela.Values[j][1];
                                    // A zero value with a zero CV is shown with a CV of 100.
                                    if (dValor_CVDEnergia == 0.0 && dValor_DEnergia == 0.0) dValor_CVDEnergia = 100.0;
                                    strs50Columns[k++] = dValor_CVDEnergia.ToString("F3");
                                    Double dValor_tDEnergia = sortedListDadosTabela.Values[j][2];
                                    strs50Columns[k] = dValor_tDEnergia.ToString("F3");
                                    break;
                                }
                            }
                        }
                        else strs50Columns[k] = String.Empty;
                    }
                    listaCLinha50.Add(new CLinha50(strs50Columns));
                }
            }
            else if (enumTipoDosimetria_Simulacao == EnumGraficosDosimetria.K || enumTipoDosimetria_Simulacao == EnumGraficosDosimetria.X)
            {
                // K and X use two cells per Δr (value, time), so the group index is (k-1)/2; e.g.
                // 3 Δr values give 7 used columns.
                iNColumnsToUse = 2 * listaDoubleDeltaR_Simulacao.Count + 1;
                while (idxList50Columns < MAX_COLUMNS)
                {
                    if (idxList50Columns < iNColumnsToUse)
                    {
                        if (idxList50Columns == 0) strs50Columns[idxList50Columns++] = "Energia";
                        if (enumTipoDosimetria_Simulacao == EnumGraficosDosimetria.K)
                            strs50Columns[idxList50Columns] = String.Format("CIC, Δr = {0}", listaDoubleDeltaR_Simulacao[(idxList50Columns - 1) / 2]);
                        else
                            strs50Columns[idxList50Columns] = String.Format("CMC, Δr = {0}", listaDoubleDeltaR_Simulacao[(idxList50Columns - 1) / 2]);
                        idxList50Columns++;
                        strs50Columns[idxList50Columns] = String.Format("t(h), Δr = {0}", listaDoubleDeltaR_Simulacao[(idxList50Columns - 1) / 2]);
                    }
                    else strs50Columns[idxList50Columns] = String.Empty;
                    idxList50Columns++;
                }
                listaCLinha50.Add(new CLinha50(strs50Columns));

                for (int i = 0; i < listaDoubleEnergia_Simulacao.Count; i++)
                {
                    strs50Columns = new String[MAX_COLUMNS];
                    strs50Columns[0] = listaDoubleEnergia_Simulacao[i].ToString();
                    for (int k = 1; k < MAX_COLUMNS; k++)
                    {
                        if (k < iNColumnsToUse)
                        {
                            strChave = String.Format("{0}_{1}", strs50Columns[0], listaDoubleDeltaR_Simulacao[(k - 1) / 2]);
                            for (int j = 0; j < sortedListDadosTabela.Count; j++)
                            {
                                if (sortedListDadosTabela.Keys[j].Equals(strChave))
                                {
                                    Double dValor_KFluencia = sortedListDadosTabela.Values[j][0];
                                    // K and X values are written with three fixed decimals instead
                                    // of the E4 exponent format used for D and D_INAK.
                                    strs50Columns[k++] = dValor_KFluencia.ToString("F3");
                                    Double dValor_tDEnergia = sortedListDadosTabela.Values[j][1];
                                    strs50Columns[k] = dValor_tDEnergia.ToString("F3");
                                    break;
                                }
                            }
                        }
                        else strs50Columns[k] = String.Empty;
                    }
                    listaCLinha50.Add(new CLinha50(strs50Columns));
                }
            }
            return listaCLinha50;
        }

        /// <summary>
        /// Builds one row per energy: [energy, value, CV, time] for D and D_INAK, or [energy,
        /// value, time] for K and X, all taken from the table at the given Δr.
        /// </summary>
        private Double[,] DadosParaGraficos_E(List<CLinha50> listaCLinha50_Tabela, Double deltaR, EnumGraficosDosimetria enumTipoGraficoDosimetrico)
        {
            Int32 iDeltaRIndice = 0;
            Int32 iNColunasEnergia = enumTipoGraficoDosimetrico == EnumGraficosDosimetria.D || enumTipoGraficoDosimetrico == EnumGraficosDosimetria.D_INAK ? 4 : 3;
            // The header row is searched for the first non-empty label ending with "Δr = " and
            // the Δr text; if nothing matches the index stays 0.
            List<String> listStrsLinhaDadosTabela = CLinha50.StrsNaoVazias(listaCLinha50_Tabela[0]);
            for (int i = 0; i < listStrsLinhaDadosTabela.Count; i++)
            {
                if (listStrsLinhaDadosTabela[i].EndsWith(String.Format("Δr = {0}", deltaR)))
                {
                    iDeltaRIndice = i;
                    break;
                }
            }
            // Worked example for D with Δr values 1 and 2 and deltaR 2: header item 4 is "D/INAK,
            // Δr = 2", so iDeltaRIndice is 4 and the bound is 7. In each row, item 0 goes to
            // column 0, items 1–3 are skipped and items 4–6 fill columns 1–3.
            Int32 iFinalItemRemoverIndex = iDeltaRIndice + iNColunasEnergia - 1;
            Double[,] varMatriz2D = new Double[listaDoubleEnergia_Simulacao.Count, iNColunasEnergia];
            for (int i = 0; i < varMatriz2D.GetLength(0); i++)
            {
                Int32 iContadorColumnsParaPlotar = 0;
                // The inner copy fills every column, so this while exits after a single pass.
                while (iContadorColumnsParaPlotar < iNColunasEnergia)
                {
                    // Matrix row i reads table row i+1, since table row 0 is the header.
                    listStrsLinhaDadosTabela = CLinha50.StrsNaoVazias(listaCLinha50_Tabela[i + 1]);
                    for (int j = 0; j < iFinalItemRemoverIndex; j++)
                    {
                        if (j == 0) varMatriz2D[i, iContadorColumnsParaPlotar++] = Convert.ToDouble(listStrsLinhaDadosTabela[j]);
                        else if (j < iDeltaRIndice) { }
                        else
                        {
                            while (iContadorColumnsParaPlotar < iNColunasEnergia)
                            {
                                varMatriz2D[i, iContadorColumnsParaPlotar] = Convert.ToDouble(listStrsLinhaDadosTabela[j++]);
                                iContadorColumnsParaPlotar++;
                            }
                        }
                    }
                }
            }
            return varMatriz2D;
        }

        /// <summary>
        /// Builds one row per Δr from the table row of the given energy; column 0 is the Δr value
        /// itself, and the remaining columns are read in order from that row.
        /// </summary>
        private Double[,] DadosParaGraficos_DR(List<CLinha50> listaCLinha50_Tabela, Double energia, EnumGraficosDosimetria enumTipoGraficoDosimetrico)
        {
            Int32 iEnergiaIndice = 0;
            Int32 iNColunasDR = enumTipoGraficoDosimetrico == EnumGraficosDosimetria.D || enumTipoGraficoDosimetrico == EnumGraficosDosimetria.D_INAK ? 4 : 3;
            for (int i = 0; i < listaCLinha50_Tabela.Count; i++)
            {
                // Compared as text with the default ToString, the same way PreencheTabela wrote
                // column 0; the header's "Energia" cell never matches a number.
                if (listaCLinha50_Tabela[i].Str01.Equals(energia.ToString()))
                {
                    iEnergiaIndice = i;
                    break;
                }
            }
            List<String> listStrsLinhaDadosTabela = CLinha50.StrsNaoVazias(listaCLinha50_Tabela[iEnergiaIndice]);
            Double[,] varMatriz2D = new Double[listaDoubleDeltaR_Simulacao.Count, iNColunasDR];
            // j is shared across matrix rows, so each row continues where the previous one
            // stopped; e.g. for D with Δr 1 and 2, items 1–3 fill the first matrix row and items
            // 4–6 the second. Once the row's items run out, the remaining matrix rows stay zero.
            Int32 j = 1;
            for (int i = 0; i < varMatriz2D.GetLength(0); i++)
            {
                while (j < listStrsLinhaDadosTabela.Count)
                {
                    Int32 iContadorColumnsParaPlotar = 0;
                    while (iContadorColumnsParaPlotar < iNColunasDR)
                    {
                        varMatriz2D[i, iContadorColumnsParaPlotar] = iContadorColumnsParaPlotar == 0 ? listaDoubleDeltaR_Simulacao[i] : Convert.ToDouble(listStrsLinhaDadosTabela[j++]);
                        iContadorColumnsParaPlotar++;
                    }
                    break;
                }
            }
            return varMatriz2D;
        }

        private void AtualizaTitulos(EnumGraficosDosimetria enumTipoGraficoDosimetrico)
        {
            // In D mode the title carries an "ÓRGÃO/TECIDO:" prefix; for the other quantities only
            // the reserved entry's Portuguese name is shown.
            String strTituloOrgao = enumTipoGraficoDosimetrico == EnumGraficosDosimetria.D ? String.Format("ÓRGÃO/TECIDO: {0} -", strNomeOrgaoPortugues_Simulacao) : strNomeOrgaoPortugues_Simulacao;

            // Energy-axis charts are titled with the fixed Δr, and the Δr-axis charts below with
            // the fixed energy.
            textBlockTituloCC_E.Text = strTituloOrgao + String.Format(" Δr = {0} cm", ptr2dEnergiaDeltaR_Simulacao.Y);
            textBlockTituloCV_E.Text = strTituloOrgao + String.Format(" Δr = {0} cm", ptr2dEnergiaDeltaR_Simulacao.Y);
            textBlockTitulot_E.Text = strTituloOrgao + String.Format(" Δr = {0} cm", ptr2dEnergiaDeltaR_Simulacao.Y);

            textBlockTituloCC_DR.Text = strTituloOrgao + String.Format(" E = {0} keV", ptr2dEnergiaDeltaR_Simulacao.X);
            textBlockTituloCV_DR.Text = strTituloOrgao + String.Format(" E = {0} keV", ptr2dEnergiaDeltaR_Simulacao.X);
            textBlockTitulot_DR.Text = strTituloOrgao + String.Format(" E = {0} keV", ptr2dEnergiaDeltaR_Simulacao.X);
        }
    }
}
