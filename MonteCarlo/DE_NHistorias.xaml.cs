/*
 * Reads simulation output lines, extracts one organ or dosimetry quantity per number of histories
 * for source labels 11, 12 and 13, and shows the results as a table and up to four charts against
 * the number of histories. Picking a dosimetry radio button reveals the calculate button; clicking
 * it sets bDesenhar, after which organ, dosimetry or chart-scale changes redraw at once through
 * CriaTabelasEGraficos. That method resolves the organ names, calls ObterDados once per source
 * label, fills the table and feeds array columns to the charts. After a redraw or an image save,
 * bAtualizarLayout asks the layout handler to force a new layout.
 */
using System;
using System.Collections.Generic;

using System.Windows;
using System.Windows.Controls;

using QualaLor;
using static QualaLor.CStringMistas;

namespace MonteCarlo
{
    public partial class DE_NHistorias17 : Window
    {
        #region ATRIBUTOS

        /// <summary>
        /// Stays false until the calculate button is first clicked; the organ, dosimetry and
        /// chart-scale handlers redraw only once it is true, so nothing is drawn before the panels
        /// are shown.
        /// </summary>
        private bool bDesenhar = false;

        /// <summary>
        /// Set after a redraw or an image save and cleared by StackPanelGraficos_LayoutUpdated,
        /// which then toggles the window state once.
        /// </summary>
        private bool bAtualizarLayout;

        /// <summary>
        /// Axis scale for each of the four charts (CC, CV, t, FQ); the constructor sets the
        /// defaults and RadioButtonTipoGrafico_CCCVtFQ_Checked replaces them.
        /// </summary>
        private EnumTipoGrafico enumTipoGraficoCC, enumTipoGraficoCV, enumTipoGraficot, enumTipoGraficoFQ; // um para cada grid!

        /// <summary>
        /// Chosen dosimetry type, set only by RadioButtonDosimetria_Checked; ObterDados also reads
        /// this field, not just its parameter, to decide whether to normalize FQ.
        /// </summary>
        private EnumGraficosDosimetria enumTipoDosimetria;

        private readonly string strSeparador;

        /// <summary>
        /// Text that marks the header line of each simulation block in the output lines; it also
        /// starts the table title.
        /// </summary>
        private readonly string strChaveMSTA;

        /// <summary>
        /// Source of the output lines; only its listStrCDados_DA_N17 list is read.
        /// </summary>
        private readonly CDados cdados = new CDados();

        /// <summary>
        /// Each entry splits on cPontoEVirgula into field 0, the text searched for in the output
        /// lines, and field 1, the name displayed. The last three entries serve the volume, RIC and
        /// RMC types; the entries before them are organs for the area type.
        /// </summary>
        private readonly CListString listStrNomesOrgaosInglesPortugues;

        /// <summary>
        /// Output lines scanned by ObterDados, taken from cdados in the constructor.
        /// </summary>
        private readonly CListString listStrArquivoEntrada_DE;

        #endregion ATRIBUTOS
  
        #region CONSTRUTOR

        /// <summary>
        /// Sizes the window to the screen, hides the controls that need a dosimetry choice, fills
        /// the organ combo with sorted display names, picks one at random and sets the default
        /// chart scales.
        /// </summary>
        public DE_NHistorias17(CListString listStrNomesOrgaosInglesPortugues, string strChaveMSTA)
        {
            // Required to initialize variables.
            InitializeComponent();

            // 90% of the primary screen's height and 99% of its width; a screen 1000 units tall
            // gives a window 900 units tall.
            Height = 0.9 * SystemParameters.FullPrimaryScreenHeight;
            Width = 0.99 * SystemParameters.FullPrimaryScreenWidth;

            strSeparador = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;

            // These stay hidden until RadioButtonDosimetria_Checked reveals the combo and button,
            // and the button then reveals the table and chart panels.
            this.comboBoxOrgaos.Visibility = Visibility.Hidden;
            this.buttonCalcularGraficos.Visibility = Visibility.Hidden;
            this.stackPanelTabelas.Visibility = Visibility.Hidden;
            this.stackPanelGraficos.Visibility = Visibility.Hidden;

            this.strChaveMSTA = strChaveMSTA;

            listStrArquivoEntrada_DE = cdados.listStrCDados_DA_N17;

            this.listStrNomesOrgaosInglesPortugues = listStrNomesOrgaosInglesPortugues;

            CListString listStrNomesOrgaos_Portugues = new CListString();

            string[] strs;

            for (int i = 0; i < this.listStrNomesOrgaosInglesPortugues.Count - 3; i++) // menos a linha 3 ultimas: dosimetria externa de área, de volume e pessoal
            {
                // Field 1 is the display name, so the combo lists display names and
                // CriaTabelasEGraficos has to map a selection back to field 0.
                strs = this.listStrNomesOrgaosInglesPortugues[i].Split(cPontoEVirgula);
                listStrNomesOrgaos_Portugues.Add(strs[1]);
            }

            // Sorting changes only the combo order; CriaTabelasEGraficos searches the unsorted
            // source list by text, not by index.
            listStrNomesOrgaos_Portugues.Sort();

            this.comboBoxOrgaos.ItemsSource = listStrNomesOrgaos_Portugues;

            // Next(n) returns a value from 0 to n-1, so any organ in the combo can start selected.
            int iPosicaoAleatoria = CGNA.randNativo.Next(comboBoxOrgaos.Items.Count);

            this.comboBoxOrgaos.Text = comboBoxOrgaos.Items[iPosicaoAleatoria] as string;

            // Defaults: linear axes for the CC chart, logarithmic axes on both directions for CV,
            // t and FQ.
            this.enumTipoGraficoCC = EnumTipoGrafico.LINEAR_LINEAR;

            this.enumTipoGraficoCV = EnumTipoGrafico.LOGHORIZONTAL_LOGVERTICAL;

            this.enumTipoGraficot = EnumTipoGrafico.LOGHORIZONTAL_LOGVERTICAL;

            this.enumTipoGraficoFQ = EnumTipoGrafico.LOGHORIZONTAL_LOGVERTICAL;
        }

        #endregion CONSTRUTOR

        /// <summary>
        /// Shared by the context-menu items and the two buttons; the Tag number chooses the action,
        /// so the Tags in the XAML must keep the meaning used here.
        /// </summary>
        private void MenuItemContextMenuButton_Click(object sender, RoutedEventArgs e)
        {
            if (sender is MenuItem)
            {
                // Tag is parsed with Convert.ToInt32, so it can be a numeric string; Tags 0 to 3
                // save one chart grid (CC, CV, t, FQ), 4 the content grid and 5 the whole window.
                int iIndice = Convert.ToInt32(((FrameworkElement)sender).Tag);

                if (iIndice < 6)
                {
                    if (iIndice == 0) CForm.SalvaImagemDeControlePNG(gridChartCompleto_CC);

                    else if (iIndice == 1) CForm.SalvaImagemDeControlePNG(gridChartCompleto_CV);

                    else if (iIndice == 2) CForm.SalvaImagemDeControlePNG(gridChartCompleto_t);

                    else if (iIndice == 3) CForm.SalvaImagemDeControlePNG(gridChartCompleto_FQ);

                    else if (iIndice == 4) CForm.SalvaImagemDeControlePNG(gridConteudoJanela);

                    else CForm.SalvaImagemDeControlePNG(this);

                    // Requests one window-state toggle from StackPanelGraficos_LayoutUpdated after
                    // the save.
                    bAtualizarLayout = true;
                }
                else
                {
                    // Tag 6 or above closes this window; Tag 7 then also shuts down the whole
                    // application.
                    Close();

                    if (iIndice == 7) Application.Current.Shutdown();
                }
            }
            else if (sender is Button)
            {
                int iIndice = Convert.ToInt32(((FrameworkElement)sender).Tag);

                // Tag 0 is the calculate button: it shows both panels, enables redraws from the
                // other handlers and draws at once with the current choices; any other Tag closes
                // this window and the main window through CControlesWPF.
                if (iIndice == 0)
                {
                    if (this.stackPanelTabelas.Visibility == Visibility.Hidden) this.stackPanelTabelas.Visibility = Visibility.Visible;

                    if (this.stackPanelGraficos.Visibility == Visibility.Hidden) this.stackPanelGraficos.Visibility = Visibility.Visible;

                    if (!bDesenhar) bDesenhar = true;

                    CriaTabelasEGraficos(enumTipoGraficoCC, enumTipoGraficoCV, enumTipoGraficot, enumTipoGraficoFQ, enumTipoDosimetria);
                }
                else
                {
                    CControlesWPF.FechaJanelasSecundariaEPrincipalWPF(this);
                }
            }
        }

        /// <summary>
        /// Maps the checked dosimetry radio to its enum, shows or hides the organ combo and the CV
        /// chart grid to suit it, and redraws if drawing is already on.
        /// </summary>
        private void RadioButtonDosimetria_Checked(object sender, RoutedEventArgs e)
        {
            RadioButton rb = sender as RadioButton;

            if (rb.IsChecked == true)
            {
                if (buttonCalcularGraficos.Visibility == Visibility.Hidden) buttonCalcularGraficos.Visibility = Visibility.Visible;

                // The Tag is a position, not a key: Values of the sorted list follow key order, so
                // Tag n picks the n-th value, e.g. Tag 2 the third.
                int iIndice = Convert.ToInt32(rb.Tag);

                this.enumTipoDosimetria = MainWindow.sortedListRotuloBotao_EnumDosimetriaExterna.Values[iIndice];

                // Only area dosimetry depends on an organ, so only it shows the combo; area and
                // volume both have CV data and show the CV grid.
                if (this.enumTipoDosimetria == EnumGraficosDosimetria.DE_AREA)
                {
                    if (this.comboBoxOrgaos.Visibility == Visibility.Hidden) this.comboBoxOrgaos.Visibility = Visibility.Visible;

                    if (this.gridChartCV.Visibility == Visibility.Hidden) this.gridChartCV.Visibility = Visibility.Visible;
                }
                else
                {
                    if (this.comboBoxOrgaos.Visibility == Visibility.Visible) this.comboBoxOrgaos.Visibility = Visibility.Hidden;

                    if (this.enumTipoDosimetria == EnumGraficosDosimetria.DE_VOLUME)
                    {
                        if (this.gridChartCV.Visibility == Visibility.Hidden) this.gridChartCV.Visibility = Visibility.Visible;
                    }
                    else if (this.enumTipoDosimetria == EnumGraficosDosimetria.DE_PESSOAL_RICPENUMBRA || 
                             this.enumTipoDosimetria == EnumGraficosDosimetria.DE_PESSOAL_RMCPENUMBRA )
                    {
                        // Personal types store only value and time per entry, with no CV column,
                        // so the CV grid is hidden.
                        if (this.gridChartCV.Visibility == Visibility.Visible) this.gridChartCV.Visibility = Visibility.Hidden;
                    }
                    else return;
                }
                // Before the first calculate click the choice is only stored; the button draws it
                // later.
                if(bDesenhar)CriaTabelasEGraficos(enumTipoGraficoCC, enumTipoGraficoCV, enumTipoGraficot, enumTipoGraficoFQ, enumTipoDosimetria);
            }
        }

        #region OUTROS HANDLERS

        /// <summary>
        /// Runs on each layout pass of the chart panel; when a redraw or save is pending it
        /// maximizes and restores the window once so it lays out again.
        /// </summary>
        private void StackPanelGraficos_LayoutUpdated(object sender, EventArgs e)
        {
            if (bDesenhar && bAtualizarLayout)
            {
                // Changing the window state causes further layout passes; clearing the flag first
                // keeps those passes from toggling again.
                bAtualizarLayout = false;

                WindowState = WindowState.Maximized;
                WindowState = WindowState.Normal;
            }
            
            // Set on every pass; WindowStartupLocation only has an effect before the window is
            // first shown.
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
        }

        /// <summary>
        /// Redraws for the new organ once drawing is on; CriaTabelasEGraficos reads the selection
        /// through SelectedValue.
        /// </summary>
        private void ComboBoxOrgao_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (bDesenhar) CriaTabelasEGraficos(enumTipoGraficoCC, enumTipoGraficoCV, enumTipoGraficot, enumTipoGraficoFQ, enumTipoDosimetria);
        }

        /// <summary>
        /// Tag ranges select the chart: 0-3 CC, 4-7 CV, 8-11 t, 12-15 FQ. The radio's position
        /// among its grid's children indexes the chart-type values, so each grid's buttons must
        /// follow that list's key order.
        /// </summary>
        private void RadioButtonTipoGrafico_CCCVtFQ_Checked(object sender, RoutedEventArgs e)
        {
            if (bDesenhar)
            {
                RadioButton rb = sender as RadioButton;

                if (rb.IsChecked == true)
                {
                    int indice = Convert.ToInt32(rb.Tag);

                    // The CC grid's child count bounds the search in all four grids, so the four
                    // grids must hold the same number of children.
                    int iCount = this.gridTipoGraficoCC.Children.Count;

                    if (indice < 4)
                    {
                        for (int i = 0; i < iCount; i++)

                            if (rb == this.gridTipoGraficoCC.Children[i] as RadioButton)
                            {
                                // E.g. the second radio in gridTipoGraficoCC, at position 1,
                                // selects Values[1].
                                enumTipoGraficoCC = MainWindow.sortedListRotuloListaGraficos_EnumTipoGrafico.Values[i];
                                break;
                            }
                    }
                    else if (indice < 8)
                    {
                        for (int i = 0; i < iCount; i++)

                            if (rb == this.gridTipoGraficoCV.Children[i] as RadioButton)
                            {
                                enumTipoGraficoCV = MainWindow.sortedListRotuloListaGraficos_EnumTipoGrafico.Values[i];
                                break;
                            }
                    }
                    else if (indice < 12)
                    {
                        for (int i = 0; i < iCount; i++)

                            if (rb == this.gridTipoGraficot.Children[i] as RadioButton)
                            {
                                enumTipoGraficot = MainWindow.sortedListRotuloListaGraficos_EnumTipoGrafico.Values[i];
                                break;
                            }
                    }
                    else if (indice < 16)
                    {
                        for (int i = 0; i < iCount; i++)

                            if (rb == this.gridTipoGraficoFQ.Children[i] as RadioButton)
                            {
                                enumTipoGraficoFQ = MainWindow.sortedListRotuloListaGraficos_EnumTipoGrafico.Values[i];
                                break;
                            }
                    }

                    // A Tag of 16 or more changes no scale but still redraws.
                    CriaTabelasEGraficos(enumTipoGraficoCC, enumTipoGraficoCV, enumTipoGraficot, enumTipoGraficoFQ, enumTipoDosimetria);
                }
            }
        }
        #endregion OUTROS HANDLERS

        /// <summary>
        /// Builds everything for one dosimetry type: resolves the searched and displayed names,
        /// loads data for source labels 11, 12 and 13, fills the table, then draws CC and t charts
        /// and, for area and volume, CV and FQ charts. Returns without change for an unknown type.
        /// </summary>
        void CriaTabelasEGraficos(EnumTipoGrafico enumGrafCC, EnumTipoGrafico enumGrafCV, EnumTipoGrafico enumGraft, EnumTipoGrafico enumGrafFQ, EnumGraficosDosimetria enumDosimetria)
        {
            string[] strs;

            string strOrgao = null;

            string strOrgaoPortugues;

            // For area, the display name from the combo is matched against the organ entries; the
            // other types use fixed entries at the end of the list.
            if (enumDosimetria == EnumGraficosDosimetria.DE_AREA)
            {
                strOrgaoPortugues = comboBoxOrgaos.SelectedValue as string;

                // Contains matches a substring of the whole entry, so the first entry containing
                // the display name wins; if none does, strOrgao stays null.
                for( int i=0; i < this.listStrNomesOrgaosInglesPortugues.Count-3; i++)

                    if (this.listStrNomesOrgaosInglesPortugues[i].Contains(strOrgaoPortugues))
                    {
                        strs = this.listStrNomesOrgaosInglesPortugues[i].Split(cPontoEVirgula);
                        strOrgao = strs[0]; 
                        break;
                    }
            }
            else if (enumDosimetria == EnumGraficosDosimetria.DE_VOLUME)
            {
                // Count-3, Count-2 and Count-1 hold volume, RIC and RMC; with 30 entries these are
                // indices 27, 28 and 29.
                strs = this.listStrNomesOrgaosInglesPortugues[this.listStrNomesOrgaosInglesPortugues.Count - 3].Split(cPontoEVirgula);
                strOrgao = strs[0];
                strOrgaoPortugues = strs[1];
            }
            else if (enumDosimetria == EnumGraficosDosimetria.DE_PESSOAL_RICPENUMBRA)
            {
                strs = this.listStrNomesOrgaosInglesPortugues[this.listStrNomesOrgaosInglesPortugues.Count - 2].Split(cPontoEVirgula);
                strOrgao = strs[0];
                strOrgaoPortugues = strs[1];
            }
            else if (enumDosimetria == EnumGraficosDosimetria.DE_PESSOAL_RMCPENUMBRA)
            {
                strs = this.listStrNomesOrgaosInglesPortugues[this.listStrNomesOrgaosInglesPortugues.Count - 1].Split(cPontoEVirgula);
                strOrgao = strs[0];
                strOrgaoPortugues = strs[1];
            }
            else return;

            // In ObterDados each label selects the blocks whose header carries that number in its
            // third underscore field; the three lists line up in the table only if each label has
            // the same history counts.
            int rotuloFonte = 11;

            SortedList<int, double[]> sortedListNHist_DporINAKCVtFQ_11 = ObterDados(rotuloFonte, strOrgao, this.strChaveMSTA, enumDosimetria);

            rotuloFonte = 12;

            SortedList<int, double[]> sortedListNHist_DporINAKCVtFQ_12 = ObterDados(rotuloFonte, strOrgao, this.strChaveMSTA, enumDosimetria);

            rotuloFonte = 13;

            SortedList<int, double[]> sortedListNHist_DporINAKCVtFQ_13 = ObterDados(rotuloFonte, strOrgao, this.strChaveMSTA, enumDosimetria);
            //------------------------------------------------

            if (dataGridSaida13.ItemsSource != null) dataGridSaida13.ItemsSource = null;

            // Array columns for the charts: 0 is the value, 1 the CV. iPessoal becomes 0 for area,
            // 1 for volume, 2 for RIC and 3 for RMC; it picks the y-axis label and whether the CV
            // and FQ charts are drawn.
            int iArea = 0, iVolume = 1, iPessoal = 0;

            if (enumDosimetria == EnumGraficosDosimetria.DE_AREA)
            {
                this.textBlockTabela.Text = string.Format("{0}: {1} - D/INAK (mGy/mGy) - CV (%) - t (h) - FQ (%)", strChaveMSTA, strOrgaoPortugues);

                // Area and volume both use the 13-column table; its header differs only in D/INAK
                // versus E/INAK.
                this.dataGridSaida13.ItemsSource = PreencheTabelaDE13(sortedListNHist_DporINAKCVtFQ_11, sortedListNHist_DporINAKCVtFQ_12, sortedListNHist_DporINAKCVtFQ_13, enumDosimetria);
            }
            else if (enumDosimetria == EnumGraficosDosimetria.DE_VOLUME)
            {
                this.textBlockTabela.Text = string.Format("{0}: {1} - E/INAK (mSv/mGy) - CV (%) - t (h) - FQ (%)", strChaveMSTA, strOrgaoPortugues);

                this.dataGridSaida13.ItemsSource = PreencheTabelaDE13(sortedListNHist_DporINAKCVtFQ_11, sortedListNHist_DporINAKCVtFQ_12, sortedListNHist_DporINAKCVtFQ_13, enumDosimetria);

                iPessoal = 1;
            }
            else 
            {
                this.textBlockTabela.Text = string.Format("{0}: {1} em nº de casos por 1E5 / INAK(mGy)", strChaveMSTA, strOrgaoPortugues);

                // Personal types get the 4-column table of values only.
                this.dataGridSaida13.ItemsSource = PreencheTabelaDE4(sortedListNHist_DporINAKCVtFQ_11, sortedListNHist_DporINAKCVtFQ_12, sortedListNHist_DporINAKCVtFQ_13, enumDosimetria);

                if (enumDosimetria == EnumGraficosDosimetria.DE_PESSOAL_RICPENUMBRA) iPessoal = 2;

                else if (enumDosimetria == EnumGraficosDosimetria.DE_PESSOAL_RMCPENUMBRA) iPessoal = 3;

                else return;
            }

            /// GRÁFICOS SECUNDÁRIOS  CC e CV

            if (this.gridChartCompleto_CC.Visibility == Visibility.Hidden) this.gridChartCompleto_CC.Visibility = Visibility.Visible;

            // Column 0 of each of the three lists gives the CC points, one series per source
            // label.
            CPointCollection pnts_CC1 = CChartWPF.ColecaoPontosGrafico(iArea, sortedListNHist_DporINAKCVtFQ_11); 
            CPointCollection pnts_CC2 = CChartWPF.ColecaoPontosGrafico(iArea, sortedListNHist_DporINAKCVtFQ_12); 
            CPointCollection pnts_CC3 = CChartWPF.ColecaoPontosGrafico(iArea, sortedListNHist_DporINAKCVtFQ_13);

            this.textBlockTituloCC.Text = $"CC: {strOrgaoPortugues}";

            string str02 = string.Empty;

            // The radio at position iPessoal in gridDosimetria gives the CC y-axis label; for it
            // to name the chosen type the radios must sit in the order area, volume, RIC, RMC.
            for (int i = 0; i < this.gridDosimetria.Children.Count; i++)

                if (i == iPessoal)
                {
                    str02 = ((RadioButton)this.gridDosimetria.Children[i]).Content as string;
                    break;
                }

            string str01 = "Nº de Histórias"; 

            // Three series labels passed along with the three point sets for labels 11, 12 and 13.
            CSzs3D sz3D = new CSzs3D("4π", "2π", "Planar");

            MainWindow.CriaEExibeEmGridC1Chart(this.gridChartCC, pnts_CC1, pnts_CC2, pnts_CC3, new CSzs2D(str01, str02),
                                               sz3D, EnumTemasMicrosoft.CORP, enumGrafCC);
            // Area and volume (iPessoal 0 or 1) have CV and FQ columns; personal types hide these
            // charts.
            if (iPessoal < 2)
            {
                if (this.gridChartCompleto_CV.Visibility == Visibility.Hidden) this.gridChartCompleto_CV.Visibility = Visibility.Visible;

                CPointCollection pnts_CV1 = CChartWPF.ColecaoPontosGrafico(iVolume, sortedListNHist_DporINAKCVtFQ_11);
                CPointCollection pnts_CV2 = CChartWPF.ColecaoPontosGrafico(iVolume, sortedListNHist_DporINAKCVtFQ_12);
                CPointCollection pnts_CV3 = CChartWPF.ColecaoPontosGrafico(iVolume, sortedListNHist_DporINAKCVtFQ_13);

                this.textBlockTituloCV.Text = $"CV: {strOrgaoPortugues}";

                MainWindow.CriaEExibeEmGridC1Chart(this.gridChartCV, pnts_CV1, pnts_CV2, pnts_CV3, new CSzs2D(str01, "CV (%)"),
                                                   sz3D, EnumTemasMicrosoft.BLUE, enumGrafCV);
            }
            else
            {
                if (this.gridChartCompleto_CV.Visibility == Visibility.Visible) this.gridChartCompleto_CV.Visibility = Visibility.Hidden;
            }

            if (this.gridChartCompleto_t.Visibility == Visibility.Hidden) this.gridChartCompleto_t.Visibility = Visibility.Visible;

            // Time sits at index 2 in the four-value arrays of area and volume, but at index 1 in
            // the two-value arrays of the personal types.
            int iCol = iPessoal < 2 ? 2 : 1;

            CPointCollection pntss_t1 = CChartWPF.ColecaoPontosGrafico(iCol, sortedListNHist_DporINAKCVtFQ_11); 
            CPointCollection pntss_t2 = CChartWPF.ColecaoPontosGrafico(iCol, sortedListNHist_DporINAKCVtFQ_12); 
            CPointCollection pntss_t3 = CChartWPF.ColecaoPontosGrafico(iCol, sortedListNHist_DporINAKCVtFQ_13);

            this.textBlockTitulot.Text = $"Tempo Computacional: {strOrgaoPortugues}";

            MainWindow.CriaEExibeEmGridC1Chart(this.gridChartt, pntss_t1, pntss_t2, pntss_t3, new CSzs2D(str01, "t (h)"),
                                               sz3D, EnumTemasMicrosoft.BLUE, enumGraft);

            if (iPessoal < 2)
            {
                if (this.gridChartCompleto_FQ.Visibility == Visibility.Hidden) this.gridChartCompleto_FQ.Visibility = Visibility.Visible;

                // Index 3 holds time times CV squared divided by the longest time, as computed in
                // ObterDados.
                int iPos = 3;

                CPointCollection pnts_FQ1 = CChartWPF.ColecaoPontosGrafico(iPos, sortedListNHist_DporINAKCVtFQ_11);
                CPointCollection pnts_FQ2 = CChartWPF.ColecaoPontosGrafico(iPos, sortedListNHist_DporINAKCVtFQ_12);
                CPointCollection pnts_FQ3 = CChartWPF.ColecaoPontosGrafico(iPos, sortedListNHist_DporINAKCVtFQ_13);

                this.textBlockTituloFQ.Text = $"Fator de Qualidade : {strOrgaoPortugues}";

                MainWindow.CriaEExibeEmGridC1Chart(this.gridChartFQ, pnts_FQ1, pnts_FQ2, pnts_FQ3, new CSzs2D(str01, "FQ (%%)"),
                                                   sz3D, EnumTemasMicrosoft.BLUE, enumGrafFQ);
            }
            else
            {
                if (this.gridChartCompleto_FQ.Visibility == Visibility.Visible) this.gridChartCompleto_FQ.Visibility = Visibility.Hidden;
            }
            // Requests one window-state toggle from StackPanelGraficos_LayoutUpdated.
            this.bAtualizarLayout = true;
        }

        /// <summary>
        /// Scans the output lines for blocks whose header contains strChaveMSTA and whose source
        /// label equals rotuloFonte, and returns one array per number of histories, keyed and
        /// ordered by that number. Area and volume arrays hold value, CV, time and time times CV
        /// squared; personal arrays hold value and time. Returns null for an unknown type.
        /// </summary>
        SortedList<int, double[]> ObterDados(int rotuloFonte, string strOrgao, string strChaveMSTA, EnumGraficosDosimetria enumTipoGraficoDosimetrico)
        {
            string strLinha, strHHMMSS;

            string strChave = strChaveMSTA, strStart = "START";

            string[] strs;

            double dValorDoseAreaInakDose, dValorDoseVolumeInakDose, dCV, dt1porcento;

            int iNHist, iArquivoLinha;

            SortedList<int, double[]> sortedListNHist_DporINAKCVtFQ = new SortedList<int, double[]>();

            int i = 0;

            while (i < this.listStrArquivoEntrada_DE.Count)
            {
                // A header line splits on cSublinhado: field 1 is the number of histories and
                // field 2, split on cPonto, starts with the source label; e.g. fields "x", "1000",
                // "12.a" give 1000 histories and label 12.
                if (this.listStrArquivoEntrada_DE[i].Contains(strChave))
                {
                    strs = this.listStrArquivoEntrada_DE[i].Split(cSublinhado);

                    // Parsed as a double and then cast to int, which drops any fraction.
                    iNHist = (int)CConverteMistas.ToDouble(strs[1]);

                    strs = strs[2].Split(cPonto);

                    iArquivoLinha = CConverteMistas.ToInt(strs[0]);

                    // Blocks for other labels are skipped line by line. A matched block must be
                    // followed by a START line and then by a line containing strOrgao; otherwise
                    // the index runs past the list and the indexer throws.
                    if (iArquivoLinha == rotuloFonte) 
                    {
                        while (!this.listStrArquivoEntrada_DE[i].Equals(strStart)) i++;

                        // The line after START and the line three after it are the two time lines
                        // passed to DuracaoSimulacaoEGSnrcHoras, each with its last character
                        // removed.
                        strLinha = CStringMistas.StrComApenasUmEspaco(this.listStrArquivoEntrada_DE[++i]);

                        // Moves from the first time line to the second, two lines further on.
                        i += 2;

                        strHHMMSS = CStringMistas.StrComApenasUmEspaco(this.listStrArquivoEntrada_DE[i]);

                        // The result is the block's time, kept for every dosimetry type.
                        double dDuracaoSeg = CControlesWF.DuracaoSimulacaoEGSnrcHoras(strLinha.Remove(strLinha.Length-1), strHHMMSS.Remove(strHHMMSS.Length - 1),
                                                                                      cEspacoBranco, cSinalMenos, cDoisPontos);

                        while (!this.listStrArquivoEntrada_DE[i].Contains(strOrgao)) i++;
                            
                        // Runs of spaces are collapsed so splitting on a blank gives one token per
                        // column; columns are then counted from the end of the line, so the number
                        // of tokens in front of them does not matter.
                        strLinha = CStringMistas.StrComApenasUmEspaco(this.listStrArquivoEntrada_DE[i]).Replace(".", strSeparador);

                        strs = strLinha.Split(cEspacoBranco);
                            
                        if (enumTipoGraficoDosimetrico == EnumGraficosDosimetria.DE_AREA) // de acordo com 'strOrgao'
                        {
                            if (this.listStrArquivoEntrada_DE[i].Contains(strOrgao))
                            {
                                // Area takes the value 6 tokens and the CV 4 tokens from the end;
                                // with 10 tokens these are tokens 4 and 6.
                                dValorDoseAreaInakDose = Convert.ToDouble(strs[strs.Length - 6]);

                                dCV = Convert.ToDouble(strs[strs.Length - 4]);

                                // A time of 2 with CV 5 gives 2 × 25 = 50; this is divided by the
                                // longest time after the scan.
                                dt1porcento = dDuracaoSeg * Math.Pow(dCV, 2);

                                // Add throws if the same number of histories appears twice for
                                // this label.
                                sortedListNHist_DporINAKCVtFQ.Add(iNHist, new double[] { dValorDoseAreaInakDose, dCV, dDuracaoSeg, dt1porcento });
                            }
                        }                       
                        else if (enumTipoGraficoDosimetrico == EnumGraficosDosimetria.DE_VOLUME)
                        {
                            // Volume reads value and CV one position later than area: 5 and 3
                            // tokens from the end.
                            dValorDoseVolumeInakDose = Convert.ToDouble(strs[strs.Length - 5]);

                            dCV = Convert.ToDouble(strs[strs.Length - 3]);

                            dt1porcento = dDuracaoSeg * Math.Pow(dCV, 2);

                            sortedListNHist_DporINAKCVtFQ.Add(iNHist, new double[] { dValorDoseVolumeInakDose, dCV, dDuracaoSeg, dt1porcento });
                        }
                        else if (enumTipoGraficoDosimetrico == EnumGraficosDosimetria.DE_PESSOAL_RICPENUMBRA)
                        {
                            // Both personal types read one value, 7 tokens from the end, and keep
                            // only value and time.
                            dValorDoseAreaInakDose = Convert.ToDouble(strs[strs.Length - 7]);

                            sortedListNHist_DporINAKCVtFQ.Add(iNHist, new double[] { dValorDoseAreaInakDose, dDuracaoSeg });
                        }
                        else if (enumTipoGraficoDosimetrico == EnumGraficosDosimetria.DE_PESSOAL_RMCPENUMBRA)
                        {
                            dValorDoseAreaInakDose = Convert.ToDouble(strs[strs.Length - 7]);

                            sortedListNHist_DporINAKCVtFQ.Add(iNHist, new double[] { dValorDoseAreaInakDose, dDuracaoSeg });
                        }
                        else return null;


                    }
                }
                // Moves past the line the block ended on: the organ line, or the header when the
                // label did not match.
                i++;
            }
            // para dose em area/inak e dose em volume/inak
            if (enumTipoDosimetria == EnumGraficosDosimetria.DE_AREA || enumTipoDosimetria == EnumGraficosDosimetria.DE_VOLUME)
            {
                // normaliza fq pelo t maximo
                double tmax = TempoMaximo(sortedListNHist_DporINAKCVtFQ);

                // E.g. values 50 and 80 with a longest time of 4 become 12.5 and 20.
                sortedListNHist_DporINAKCVtFQ = SortedListFQEmPorcento(sortedListNHist_DporINAKCVtFQ, tmax);
            }

            return sortedListNHist_DporINAKCVtFQ;
        }

        /// <summary>
        /// Copies each entry into a new list with index 3 divided by tmax; the keys and the other
        /// three values pass through unchanged. Needs four-value arrays, so only area and volume
        /// data come here.
        /// </summary>
        SortedList<int, double[]> SortedListFQEmPorcento(SortedList<int, double[]> sortedListEntrada, double tmax)
        {
            SortedList<int, double[]> sortedListv02 = new SortedList<int, double[]>();

            double dValorDoseInakDose, dCV, dDuracaoSeg, dFQporcento;

            for (int i=0; i< sortedListEntrada.Count; i++)
            {
                dValorDoseInakDose = sortedListEntrada.Values[i][0];

                dCV = sortedListEntrada.Values[i][1];

                dDuracaoSeg = sortedListEntrada.Values[i][2];

                dFQporcento = sortedListEntrada.Values[i][3];

                // Keys come from the input list, so the order by number of histories is kept.
                sortedListv02.Add(sortedListEntrada.Keys[i], new double[] { dValorDoseInakDose, dCV, dDuracaoSeg, dFQporcento/tmax});
            }
            return sortedListv02;
        }

        /// <summary>
        /// Returns the longest time over all entries, read from the second-to-last array position:
        /// index 2 in four-value arrays.
        /// </summary>
        double TempoMaximo(SortedList<int, double[]> sortedListEntrada)
        {
            // Values[0] fixes the column, so an empty list makes this throw; two-value personal
            // arrays would give index 0, but they never reach this method.
            int iPos = sortedListEntrada.Values[0].Length - 2;

            double[] ds = new double[sortedListEntrada.Count];

            for (int i = 0; i < ds.Length; i++)
            {
                ds[i] = sortedListEntrada.Values[i][iPos];
            }
            return CEstatistica.Maximo(ds);
        }

        /// <summary>
        /// Returns a header row followed by one row per number of histories, with value, CV, time
        /// and FQ for labels 11, 12 and 13 side by side.
        /// </summary>
        List<CLinha13> PreencheTabelaDE13(SortedList<int, double[]> sortedListNHist_DporINAKCVtFQ_11,
                                          SortedList<int, double[]> sortedListNHist_DporINAKCVtFQ_12,
                                          SortedList<int, double[]> sortedListNHist_DporINAKCVtFQ_13,
                                          EnumGraficosDosimetria enumGrafDosimetria)
        {
            List<CLinha13> listCLinha13 = new List<CLinha13>();

            if (enumGrafDosimetria == EnumGraficosDosimetria.DE_AREA)
                listCLinha13.Add(new CLinha13 { Str01 = "NHist", Str02 = "D/INAK 11", Str03 = "CV 11", Str04 = "t 11", Str05 = "FQ 11",
                                                Str06 = "D/INAK 12", Str07 = "CV 12", Str08 = "t 12", Str09 = "FQ 12",
                                                Str10 = "D/INAK 13", Str11 = "CV 13", Str12 = "t 13", Str13 = "FQ 13" });
            else
                listCLinha13.Add(new CLinha13 { Str01 = "NHist", Str02 = "E/INAK 11", Str03 = "CV 11", Str04 = "t 11", Str05 = "FQ 11",
                                                Str06 = "E/INAK 12", Str07 = "CV 12", Str08 = "t 12", Str09 = "FQ 12",
                                                Str10 = "E/INAK 13", Str11 = "CV 13", Str12 = "t 13", Str13 = "FQ 13" });

            // Rows follow the label 11 list; lists 12 and 13 are read at the same position, so all
            // three need the same count and keys, and the key column comes from list 11 only.
            for (int i = 0; i < sortedListNHist_DporINAKCVtFQ_11.Count; i++)
                listCLinha13.Add(new CLinha13
                {
                    Str01 = CStringMistas.ToString(sortedListNHist_DporINAKCVtFQ_11.Keys[i], CStringMistas.StrEn(0, 2)),
                    Str02 = CStringMistas.ToString(sortedListNHist_DporINAKCVtFQ_11.Values[i][0], CStringMistas.StrEn(4, 2)),
                    Str03 = CStringMistas.ToString(sortedListNHist_DporINAKCVtFQ_11.Values[i][1], CStringMistas.StrFn(3)),
                    Str04 = CStringMistas.ToString(sortedListNHist_DporINAKCVtFQ_11.Values[i][2], CStringMistas.StrFn(3)),
                    Str05 = CStringMistas.ToString(sortedListNHist_DporINAKCVtFQ_11.Values[i][3], CStringMistas.StrEn(4, 2)),

                    Str06 = CStringMistas.ToString(sortedListNHist_DporINAKCVtFQ_12.Values[i][0], CStringMistas.StrEn(4, 2)),
                    Str07 = CStringMistas.ToString(sortedListNHist_DporINAKCVtFQ_12.Values[i][1], CStringMistas.StrFn(3)),
                    Str08 = CStringMistas.ToString(sortedListNHist_DporINAKCVtFQ_12.Values[i][2], CStringMistas.StrFn(3)),
                    Str09 = CStringMistas.ToString(sortedListNHist_DporINAKCVtFQ_12.Values[i][3], CStringMistas.StrEn(4, 2)),

                    Str10 = CStringMistas.ToString(sortedListNHist_DporINAKCVtFQ_13.Values[i][0], CStringMistas.StrEn(4, 2)),
                    Str11 = CStringMistas.ToString(sortedListNHist_DporINAKCVtFQ_13.Values[i][1], CStringMistas.StrFn(3)),
                    Str12 = CStringMistas.ToString(sortedListNHist_DporINAKCVtFQ_13.Values[i][2], CStringMistas.StrFn(3)),
                    Str13 = CStringMistas.ToString(sortedListNHist_DporINAKCVtFQ_13.Values[i][3], CStringMistas.StrEn(4, 2))
                });

            return listCLinha13;
        }

        /// <summary>
        /// Same layout with only the value for each label; returns null for types other than RIC
        /// and RMC, which leaves the grid empty.
        /// </summary>
        List<CLinha4> PreencheTabelaDE4(SortedList<int, double[]> sortedListNHist_DporINAK_CV_11,
                                        SortedList<int, double[]> sortedListNHist_DporINAK_CV_12,
                                        SortedList<int, double[]> sortedListNHist_DporINAK_CV_13,
                                        EnumGraficosDosimetria enumTipoGraficoDosimetrico)
        {
            List<CLinha4> listCLinha4 = new List<CLinha4>();

            if (enumTipoGraficoDosimetrico == EnumGraficosDosimetria.DE_PESSOAL_RICPENUMBRA)
                listCLinha4.Add(new CLinha4 { Str1 = "NHist", Str2 = "RIC 11", Str3 = "RIC 12", Str4 = "RIC 13" });

            else if ( enumTipoGraficoDosimetrico == EnumGraficosDosimetria.DE_PESSOAL_RMCPENUMBRA)
                listCLinha4.Add(new CLinha4 { Str1 = "NHist", Str2 = "RMC 11", Str3 = "RMC 12", Str4 = "RMC 13" });

            else return null;

            // As in PreencheTabelaDE13, lists 12 and 13 are read by the position in list 11 and
            // must be at least as long.
            for (int i = 0; i < sortedListNHist_DporINAK_CV_11.Count; i++)

                listCLinha4.Add(new CLinha4 { Str1 = CStringMistas.ToString(sortedListNHist_DporINAK_CV_11.Keys[i], CStringMistas.StrEn(0, 2)),
                                              Str2 = CStringMistas.ToString(sortedListNHist_DporINAK_CV_11.Values[i][0], CStringMistas.StrFn(3)),
                                              Str3 = CStringMistas.ToString(sortedListNHist_DporINAK_CV_12.Values[i][0], CStringMistas.StrFn(3)),
                                              Str4 = CStringMistas.ToString(sortedListNHist_DporINAK_CV_13.Values[i][0], CStringMistas.StrFn(3)),
                });
            return listCLinha4;
        }
    }
}
