/*
 * Shows a window that compares two Monte Carlo data sets, keyed by strChaveMSTA1 and
 * strChaveMSTA2, for one source type, as a table and four charts. The constructor only fills in
 * labels, the organ list and the default chart styles; nothing is drawn until the calculate button
 * is clicked and sets bDesenhar. From then on, every change of dosimetry, organ or chart style
 * calls CriaTabelasEGraficos again. That method reads rows through MainWindow, fills the grid, and
 * draws the charts from fixed column positions. After each redraw or image save, bAtualizarLayout
 * asks the LayoutUpdated handler to toggle the window state once.
 */
using QualaLor;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace MonteCarlo
{
    public partial class DE_E_DoisMCEs : Window
    {
        /// <summary>
        /// Set after a redraw or an image save, and cleared by StackPanelGraficos_LayoutUpdated
        /// once it has toggled WindowState.
        /// </summary>
        private bool bAtualizarLayout;
        /// <summary>
        /// Stays false until the calculate button is first clicked; until then, option handlers
        /// only store the chosen values and draw nothing.
        /// </summary>
        private bool bDesenhar = false;

        /// <summary>
        /// Chart styles for the four charts, chosen with the radio buttons handled in
        /// RadioButtonTipoGrafico_CCCVtR_Checked and passed to CriaTabelasEGraficos.
        /// </summary>
        private EnumTipoGrafico enumTipoGraficoCC;
        private EnumTipoGrafico enumTipoGraficoCV;
        private EnumTipoGrafico enumTipoGraficot;
        private EnumTipoGrafico enumTipoGraficoR;
        /// <summary>
        /// Holds its default value until a dosimetry radio button is checked, which is also what
        /// makes the calculate button visible.
        /// </summary>
        private EnumGraficosDosimetria enumTipoDosimetria;

        /// <summary>
        /// The source of the input lines read in the constructor.
        /// </summary>
        private readonly CDados cdados = new CDados();

        /// <summary>
        /// The current culture's decimal separator, passed to MainWindow.ObterDados_DE_E_DoisMCEs
        /// for reading the numbers in the input lines.
        /// </summary>
        private readonly string strSeparador;
        private readonly string strChaveFonte, strNomeFonte, strNomeDoisMCEs;
        private readonly string strChaveMSTA1, strChaveMSTA2;
        /// <summary>
        /// Each entry is split on a semicolon: part 0 is the key passed on for data lookup and part
        /// 1 is the displayed name. The last three entries are reserved for the three dosimetry
        /// types that have no organ choice.
        /// </summary>
        private readonly CListString listStrNomesOrgaosInglesPortugues;
        private readonly CListString listStrArquivoEntrada_DE;

        public DE_E_DoisMCEs(CListString listStrNomesOrgaosInglesPortugues, string strChaveFonte, string strChaveMSTA1, string strChaveMSTA2)
        {
            InitializeComponent();

            // Sizes the window to 90% of the primary screen in each dimension.
            Height = 0.9 * SystemParameters.FullPrimaryScreenHeight;
            Width = 0.9 * SystemParameters.FullPrimaryScreenWidth;
            strSeparador = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;

            // Controls stay hidden until the user has made the choices that need them; see the
            // dosimetry and button handlers.
            comboBoxOrgaos.Visibility = Visibility.Hidden;
            buttonCalcularGraficos.Visibility = Visibility.Hidden;
            stackPanelTabelas.Visibility = Visibility.Hidden;
            stackPanelGraficos.Visibility = Visibility.Hidden;

            this.strChaveFonte = strChaveFonte;
            this.strChaveMSTA1 = strChaveMSTA1;
            this.strChaveMSTA2 = strChaveMSTA2;
            // The source key is tested against "11", "12" and "13" in key order, and the first key
            // it contains sets the label; for example, a key containing "12" gives "Fonte 2π". If
            // none match, strNomeFonte stays null.
            SortedList<string, string> sortedListChaveTipoFonte_TipoFonteComNomeGrafico = new SortedList<string, string>()
            { { "11", "4π" }, { "12", "2π" }, { "13", "Planar" } };
            for (int i = 0; i < sortedListChaveTipoFonte_TipoFonteComNomeGrafico.Count; i++)
                if (this.strChaveFonte.Contains(sortedListChaveTipoFonte_TipoFonteComNomeGrafico.Keys[i]))
                {
                    strNomeFonte = "Fonte " + sortedListChaveTipoFonte_TipoFonteComNomeGrafico.Values[i];
                    break;
                }
            // A second key containing "MSTAFV" selects the other label pair for the title.
            strNomeDoisMCEs = this.strChaveMSTA2.Contains("MSTAFV") ? "MSTA17 e FV17" : "MSTA04 e 17";
            // The Title set in markup is used as the format template, with {0} for the source
            // label and {1} for the pair label.
            Title = string.Format(Title, strNomeFonte, strNomeDoisMCEs);

            // Every call to CriaTabelasEGraficos reads from this list.
            listStrArquivoEntrada_DE = cdados.listStrCDados_DA_E0417;
            this.listStrNomesOrgaosInglesPortugues = listStrNomesOrgaosInglesPortugues;
            CListString listStrOrgaosPortugues = new CListString();
            // Count - 3 leaves out the last three entries, which CriaTabelasEGraficos reads
            // directly by position for the non-organ dosimetry types.
            for (int i = 0; i < this.listStrNomesOrgaosInglesPortugues.Count - 3; i++)
            {
                // Part 1 of each entry is the name shown; CriaTabelasEGraficos later finds the
                // entry again by this name and takes part 0 as its key.
                string[] strNomeOrgaoInglesPortugues = this.listStrNomesOrgaosInglesPortugues[i].Split(CStringMistas.cPontoEVirgula);
                listStrOrgaosPortugues.Add(strNomeOrgaoInglesPortugues[1]);
            }
            listStrOrgaosPortugues.Sort();
            comboBoxOrgaos.ItemsSource = listStrOrgaosPortugues;
            // Preselects a random organ so the combo box already has a value when organ-based
            // dosimetry is chosen.
            int iOrgao = CGNA.randNativo.Next(comboBoxOrgaos.Items.Count);
            comboBoxOrgaos.Text = comboBoxOrgaos.Items[iOrgao] as string;

            // Default styles, used until the user picks another style for each chart.
            enumTipoGraficoCC = EnumTipoGrafico.eSemSuavizacao;
            enumTipoGraficoCV = EnumTipoGrafico.eSplinePolinomio11Grau;
            enumTipoGraficot = EnumTipoGrafico.eSplinePolinomio11Grau;
            enumTipoGraficoR = EnumTipoGrafico.eOriginal;
        }

        /// <summary>
        /// Handles both context-menu items and buttons, telling them apart by sender type and using
        /// the control's Tag as the option number.
        /// </summary>
        private void MenuItemContextMenuButton_Click(object sender, RoutedEventArgs e)
        {
            if (sender is MenuItem)
            {
                int iOpcao = Convert.ToInt32((sender as MenuItem).Tag);
                // Tags 0 to 5 save a PNG of one chart grid, of the content grid or of the whole
                // window; 6 closes this window, and 7 closes it and shuts down the application.
                if (iOpcao < 6)
                {
                    if (iOpcao == 0)
                        CForm.SalvaImagemDeControlePNG(gridChartCompleto_CC);
                    else if (iOpcao == 1)
                        CForm.SalvaImagemDeControlePNG(gridChartCompleto_CV);
                    else if (iOpcao == 2)
                        CForm.SalvaImagemDeControlePNG(gridChartCompleto_t);
                    else if (iOpcao == 3)
                        CForm.SalvaImagemDeControlePNG(gridChartCompleto_R);
                    else if (iOpcao == 4)
                        CForm.SalvaImagemDeControlePNG(gridConteudoJanela);
                    else
                        CForm.SalvaImagemDeControlePNG(this);

                    // Asks the next layout pass to refresh the window after the save.
                    bAtualizarLayout = true;
                }
                else
                {
                    this.Close();
                    if (iOpcao == 7)
                        Application.Current.Shutdown();
                }
            }
            else if (sender is Button)
            {
                // Button Tag 0 is the calculate button; any other button Tag hands closing to
                // CControlesWPF.FechaJanelasSecundariaEPrincipalWPF.
                int iOpcao = Convert.ToInt32((sender as Button).Tag);
                if (iOpcao == 0)
                {
                    if (stackPanelTabelas.Visibility == Visibility.Hidden)
                        stackPanelTabelas.Visibility = Visibility.Visible;
                    if (stackPanelGraficos.Visibility == Visibility.Hidden)
                        stackPanelGraficos.Visibility = Visibility.Visible;

                    // Enables redraws from the option handlers below from this point on.
                    if (!bDesenhar)
                        bDesenhar = true;
                    CriaTabelasEGraficos(enumTipoGraficoCC, enumTipoGraficoCV, enumTipoGraficot,
                                         enumTipoGraficoR, enumTipoDosimetria);
                }
                else
                    CControlesWPF.FechaJanelasSecundariaEPrincipalWPF(this);
            }
            else
                Debug.WriteLine("Erro");
        }

        private void RadioButtonDosimetria_Checked(object sender, RoutedEventArgs e)
        {
            RadioButton rbDosimetria = (sender as RadioButton);
            if (rbDosimetria.IsChecked == true)
            {
                if (buttonCalcularGraficos.Visibility == Visibility.Hidden)
                    buttonCalcularGraficos.Visibility = Visibility.Visible;

                // The Tag is an index into
                // MainWindow.sortedListRotuloBotao_EnumDosimetriaExterna.Values, so Tags must
                // follow that list's sorted order.
                int iEnumDosimetria = Convert.ToInt32(rbDosimetria.Tag);
                enumTipoDosimetria = MainWindow.sortedListRotuloBotao_EnumDosimetriaExterna.Values[iEnumDosimetria];

                // Only this type offers an organ choice. It and the Hp10 type also show the chart
                // labelled "CV (%)", while the two "casos por 1E5" types hide it.
                if (enumTipoDosimetria == EnumGraficosDosimetria.eSvPorKermaNoArB93)
                {
                    if (comboBoxOrgaos.Visibility == Visibility.Hidden)
                        comboBoxOrgaos.Visibility = Visibility.Visible;
                    if (gridChartCV.Visibility == Visibility.Hidden)
                        gridChartCV.Visibility = Visibility.Visible;
                }
                else
                {
                    if (comboBoxOrgaos.Visibility == Visibility.Visible)
                        comboBoxOrgaos.Visibility = Visibility.Hidden;

                    if (enumTipoDosimetria == EnumGraficosDosimetria.eHp10casosPor1E7PorKermaNoArB76)
                    {
                        if (gridChartCV.Visibility == Visibility.Hidden)
                            gridChartCV.Visibility = Visibility.Visible;
                    }
                    else if (enumTipoDosimetria == EnumGraficosDosimetria.eCasosPor1E5PorKermaNoArB76 ||
                             enumTipoDosimetria == EnumGraficosDosimetria.eCasosPor1E5PorDoseMamariaMedia)
                    {
                        if (gridChartCV.Visibility == Visibility.Visible)
                            gridChartCV.Visibility = Visibility.Hidden;
                    }
                    else
                        return;
                }

                if (bDesenhar)
                    CriaTabelasEGraficos(enumTipoGraficoCC, enumTipoGraficoCV, enumTipoGraficot,
                                         enumTipoGraficoR, enumTipoDosimetria);
            }
        }

        private void StackPanelGraficos_LayoutUpdated(object sender, EventArgs e)
        {
            System.Diagnostics.Debug.WriteLine("StackPanelLayoutUpdated");
            if (bDesenhar && bAtualizarLayout)
            {
                System.Diagnostics.Debug.WriteLine("StackPanelLayoutUpdatedVeryTrue!");
                // Cleared before WindowState is changed, because that change triggers more layout
                // passes, and leaving the flag set would toggle the window again on each one.
                bAtualizarLayout = false;

                // Maximizing and then restoring makes the window lay out its content again at the
                // normal size after the charts are replaced.
                WindowState = WindowState.Maximized;
                WindowState = WindowState.Normal;
            }

            WindowStartupLocation = WindowStartupLocation.CenterOwner;
        }

        private void ComboBoxOrgao_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (bDesenhar)
                CriaTabelasEGraficos(enumTipoGraficoCC, enumTipoGraficoCV, enumTipoGraficot,
                                     enumTipoGraficoR, enumTipoDosimetria);
        }

        /// <summary>
        /// Tag ranges pick the chart: 0–3 for the first chart, 4–7 for the "CV (%)" chart, 8–11 for
        /// time and 12–15 for the correlation chart. The style comes from the button's position
        /// inside its own grid, not from its Tag.
        /// </summary>
        private void RadioButtonTipoGrafico_CCCVtR_Checked(object sender, RoutedEventArgs e)
        {
            if (sender is RadioButton)
            {
                RadioButton rbtnGrafico_CCCVtMCE = sender as RadioButton;
                if (rbtnGrafico_CCCVtMCE.IsChecked == true)
                {
                    int iEnumGrafico = Convert.ToInt32(rbtnGrafico_CCCVtMCE.Tag);
                    int iNChildren = gridTipoGraficoCC.Children.Count;
                    if (iEnumGrafico < 4)
                    {
                        for (int i = 0; i < iNChildren; i++)
                            if (rbtnGrafico_CCCVtMCE == gridTipoGraficoCC.Children[i] as RadioButton)
                            {
                                // Position i in the grid maps to
                                // MainWindow.sortedListRotuloListaGraficos_EnumTipoGrafico.Values[i],
                                // so the buttons in each grid must follow that list's order.
                                enumTipoGraficoCC =
                                               MainWindow.sortedListRotuloListaGraficos_EnumTipoGrafico.Values[i];
                                break;
                            }
                    }
                    else if (iEnumGrafico < 8)
                    {
                        for (int i = 0; i < iNChildren; i++)
                            if (rbtnGrafico_CCCVtMCE == gridTipoGraficoCV.Children[i] as RadioButton)
                            {
                                enumTipoGraficoCV =
                                               MainWindow.sortedListRotuloListaGraficos_EnumTipoGrafico.Values[i];
                                break;
                            }
                    }
                    else if (iEnumGrafico < 12)
                    {
                        for (int i = 0; i < iNChildren; i++)
                            if (rbtnGrafico_CCCVtMCE == gridTipoGraficot.Children[i] as RadioButton)
                            {
                                enumTipoGraficot =
                                               MainWindow.sortedListRotuloListaGraficos_EnumTipoGrafico.Values[i];
                                break;
                            }
                    }
                    else if (iEnumGrafico < 16)
                    {
                        for (int i = 0; i < iNChildren; i++)
                            if (rbtnGrafico_CCCVtMCE == gridTipoGraficoR.Children[i] as RadioButton)
                            {
                                enumTipoGraficoR =
                                               MainWindow.sortedListRotuloListaGraficos_EnumTipoGrafico.Values[i];
                                break;
                            }
                    }
                    // Tags of 16 or more change no style, but still cause a redraw once drawing is
                    // enabled.
                    if (bDesenhar)
                        CriaTabelasEGraficos(enumTipoGraficoCC, enumTipoGraficoCV, enumTipoGraficot,
                                             enumTipoGraficoR, enumTipoDosimetria);
                }
            }
        }

        /// <summary>
        /// Finds the organ key and name for the dosimetry type, loads the rows, fills the table,
        /// and draws four charts plus the correlation and two mean-fraction text boxes. Every
        /// column index below depends on which of the two row layouts the dosimetry type produces.
        /// </summary>
        private void CriaTabelasEGraficos(EnumTipoGrafico enumGrafCC, EnumTipoGrafico enumGrafCV,
                                      EnumTipoGrafico enumGraft, EnumTipoGrafico enumGrafR,
                                      EnumGraficosDosimetria enumDosimetria)
        {
            string[] strSubstrings;
            string strChaveOrgao = null;
            string strNomeOrgaoPortugues;
            // For organ dosimetry, the selected name is matched against the first Count - 3
            // entries with Contains, and the first hit supplies the key; strChaveOrgao stays null
            // if none contains it.
            if (enumDosimetria == EnumGraficosDosimetria.eSvPorKermaNoArB93)
            {
                strNomeOrgaoPortugues = comboBoxOrgaos.SelectedValue as string;
                for (int i = 0; i < listStrNomesOrgaosInglesPortugues.Count - 3; i++)
                {
                    if (listStrNomesOrgaosInglesPortugues[i].Contains(strNomeOrgaoPortugues))
                    {
                        strSubstrings = listStrNomesOrgaosInglesPortugues[i].Split(CStringMistas.cPontoEVirgula);
                        strChaveOrgao = strSubstrings[0];
                        break;
                    }
                }
            }
            else if (enumDosimetria == EnumGraficosDosimetria.eHp10casosPor1E7PorKermaNoArB76)
            {
                // The last three entries map, in order, to the Hp10, the kerma "casos" type and
                // the mean-dose "casos" type.
                strSubstrings = listStrNomesOrgaosInglesPortugues[listStrNomesOrgaosInglesPortugues.Count - 3].
                                              Split(CStringMistas.cPontoEVirgula);
                strChaveOrgao = strSubstrings[0];
                strNomeOrgaoPortugues = strSubstrings[1];
            }
            else if (enumDosimetria == EnumGraficosDosimetria.eCasosPor1E5PorKermaNoArB76)
            {
                strSubstrings = listStrNomesOrgaosInglesPortugues[listStrNomesOrgaosInglesPortugues.Count - 2].Split(CStringMistas.cPontoEVirgula);
                strChaveOrgao = strSubstrings[0];
                strNomeOrgaoPortugues = strSubstrings[1];
            }
            else if (enumDosimetria == EnumGraficosDosimetria.eCasosPor1E5PorDoseMamariaMedia)
            {
                strSubstrings = listStrNomesOrgaosInglesPortugues[listStrNomesOrgaosInglesPortugues.Count - 1].Split(CStringMistas.cPontoEVirgula);
                strChaveOrgao = strSubstrings[0];
                strNomeOrgaoPortugues = strSubstrings[1];
            }
            else
                return;

            // Each value is one row of doubles, and the column meanings are fixed by position in
            // the code below.
            SortedList<int, double[]> sortedListCCCVtFF = MainWindow.ObterDados_DE_E_DoisMCEs(listStrArquivoEntrada_DE,
                                                                  strSeparador, strChaveOrgao, strChaveFonte, strChaveMSTA1, strChaveMSTA2, enumDosimetria);

            if (dataGridSaida9.ItemsSource != null) dataGridSaida9.ItemsSource = null;
            // Records which dosimetry was used: 0 for organ, 1 for Hp10, 2 for kerma cases, 3 for
            // mean-dose cases. It selects the caption of the radio button at that position in
            // gridDosimetria, and values below 2 select the wider row layout.
            int iColunaPosicao_CC = 0;
            if (enumDosimetria == EnumGraficosDosimetria.eSvPorKermaNoArB93)
            {
                textBlockTabela.Text = string.Format("{0} x {1} - {2}: {3} - Energia(keV) e D/INAK(mGy/mGy) - CV(%) - t(h) - FF",
                                              strChaveMSTA1, strChaveMSTA2, strNomeFonte, strNomeOrgaoPortugues);
                // The two types below 2 fill the table with the DA9 method and the two case types
                // with the DA7 method, matching the column layouts used for the charts.
                dataGridSaida9.ItemsSource = MainWindow.PreencheTabelaDA9_DE_E_DoisMCEs(sortedListCCCVtFF, enumDosimetria);
            }
            else if (enumDosimetria == EnumGraficosDosimetria.eHp10casosPor1E7PorKermaNoArB76)
            {
                textBlockTabela.Text = string.Format("{0} x {1} - {2}: {3} - Energia(keV) e E/INAK(mSv/mGy) - CV(%) - t(h) - FF",
                                              strChaveMSTA1, strChaveMSTA2, strNomeFonte, strNomeOrgaoPortugues);
                dataGridSaida9.ItemsSource = MainWindow.PreencheTabelaDA9_DE_E_DoisMCEs(sortedListCCCVtFF, enumDosimetria);
                iColunaPosicao_CC = 1;
            }
            else
            {
                textBlockTabela.Text = string.Format("{0} x {1} com a {2}: {3} em nº de casos por 1E5 / INAK(mGy) - t(h) - Fração de Fluência",
                                                strChaveMSTA1, strChaveMSTA2, strNomeFonte, strNomeOrgaoPortugues);
                dataGridSaida9.ItemsSource = MainWindow.PreencheTabelaDA7_DE_E_DoisMCEs(sortedListCCCVtFF, enumDosimetria);

                if (enumDosimetria == EnumGraficosDosimetria.eCasosPor1E5PorKermaNoArB76)
                    iColunaPosicao_CC = 2;
                else if (enumDosimetria == EnumGraficosDosimetria.eCasosPor1E5PorDoseMamariaMedia)
                    iColunaPosicao_CC = 3;
                else
                    return;
            }

            //Controlando a visibilidade do grid contendo os gráficos de CC x CV x t x Λ
            if (gridChartCompleto_CC.Visibility == Visibility.Hidden)
                gridChartCompleto_CC.Visibility = Visibility.Visible;

            int iColuna_Energia = 0;
            CPointCollection cptCtrlPontos_Energia_CC =
                        CChartWPF.ColecaoPontosGrafico(iColuna_Energia, sortedListCCCVtFF);
            // The wide layout takes the plotted value from column 4 and the narrow one from column
            // 3; column 0 is the x axis in both.
            int iColunaCC = iColunaPosicao_CC < 2 ? 4 : 3;
            CPointCollection cptCtrlPontos_CC = CChartWPF.ColecaoPontosGrafico(iColunaCC, sortedListCCCVtFF);
            textBlockTituloCC.Text = string.Format("CC: {0}", strNomeOrgaoPortugues);
            string strTituloCC = string.Empty;
            // Takes the axis title from the radio button at the same position as the dosimetry
            // index; for example, Hp10 (1) uses the caption of child 1.
            for (int i = 0; i < gridDosimetria.Children.Count; i++)
                if (i == iColunaPosicao_CC)
                {
                    strTituloCC = (gridDosimetria.Children[i] as RadioButton).Content as string;
                    break;
                }
            string strTituloEnergCC = "Energia do fóton (keV)";
            CSzs2D szs2D_MSTA_CC = new CSzs2D(strChaveMSTA1, strChaveMSTA2);
            MainWindow.CriaEExibeEmGridC1Chart(gridChartCC, cptCtrlPontos_Energia_CC, cptCtrlPontos_CC,
                        new CSzs2D(strTituloEnergCC, strTituloCC), szs2D_MSTA_CC,
                        EnumTemasMicrosoft.eTemaBaseECorLight, enumGrafCC);

            // The "CV (%)" chart exists only for the wide layout: x from column 1, y from column
            // 5.
            if (iColunaPosicao_CC < 2)
            {
                //Controlando a visibilidade do grid contendo os gráficos de CC x CV x t x Λ
                if (gridChartCompleto_CV.Visibility == Visibility.Hidden)
                    gridChartCompleto_CV.Visibility = Visibility.Visible;

                int iColunaCV = 1;
                CPointCollection cptCtrlPontos_Energia_CV =
                            CChartWPF.ColecaoPontosGrafico(iColunaCV, sortedListCCCVtFF);
                CPointCollection cptCtrlPontos_CV =
                            CChartWPF.ColecaoPontosGrafico(iColunaCV + 4, sortedListCCCVtFF);
                textBlockTituloCV.Text = string.Format("CV: {0}", strNomeOrgaoPortugues);
                MainWindow.CriaEExibeEmGridC1Chart(gridChartCV, cptCtrlPontos_Energia_CV, cptCtrlPontos_CV,
                          new CSzs2D(strTituloEnergCC, "CV (%)"), szs2D_MSTA_CC,
                          EnumTemasMicrosoft.eTemaRosaEMarrom, enumGrafCV);
            }
            else
            {
                //Controlando a visibilidade do grid contendo os gráficos de CC x CV x t x Λ
                if (gridChartCompleto_CV.Visibility == Visibility.Visible)
                    gridChartCompleto_CV.Visibility = Visibility.Hidden;
            }

            //Controlando a visibilidade do grid contendo os gráficos de CC x CV x t x Λ
            if (gridChartCompleto_t.Visibility == Visibility.Hidden)
                gridChartCompleto_t.Visibility = Visibility.Visible;

            // The time chart takes x from column 2 in the wide layout and column 1 in the narrow
            // one. Its y column is found from the end of the row, so it is the same in both
            // layouts.
            int iColunat = iColunaPosicao_CC < 2 ? 2 : 1;
            CPointCollection cptCtrlPontos_Energia_t =
                        CChartWPF.ColecaoPontosGrafico(iColunat, sortedListCCCVtFF);
            // The row width is read from the first row, so all rows are taken to have the same
            // length; time is the second-to-last column.
            int iColunatproc = sortedListCCCVtFF.Values[0].Length - 2;
            CPointCollection cptCtrlPontos_t = CChartWPF.ColecaoPontosGrafico(iColunatproc, sortedListCCCVtFF);
            textBlockTitulot.Text = string.Format("Tempo Computacional: {0}", strNomeOrgaoPortugues);
            MainWindow.CriaEExibeEmGridC1Chart(gridChartt, cptCtrlPontos_Energia_t, cptCtrlPontos_t,
                          new CSzs2D(strTituloEnergCC, "t (h)"), szs2D_MSTA_CC,
                          EnumTemasMicrosoft.eTemaRosaEMarrom, enumGraft);

            //Controlando a visibilidade do grid contendo os gráficos de CC x CV x t x Λ
            if (gridChartCompleto_R.Visibility == Visibility.Hidden)
                gridChartCompleto_R.Visibility = Visibility.Visible;

            int iColunaX1 = 0;
            CPointCollection cPtsColunaX1 = CChartWPF.ColecaoPontosGrafico(iColunaX1, sortedListCCCVtFF);
            int iColunaX2 = iColunaPosicao_CC < 2 ? 4 : 3;
            CPointCollection cPtsColunaX2 = CChartWPF.ColecaoPontosGrafico(iColunaX2, sortedListCCCVtFF);
            // Pairs column 0 with the plotted-value column (4 or 3) into x1/x2 points for the
            // correlation chart, the line fit and the correlation coefficient.
            CPointCollection cPtsEnergCCX1X2 = CPointCollection.ToCPointCollection(
                                                                cPtsColunaX1, false, cPtsColunaX2, false);
            double dM = cPtsEnergCCX1X2.Inclinacao(EnumTipoGrafico.eOriginal);
            double dN = cPtsEnergCCX1X2.Intercepcao(EnumTipoGrafico.eOriginal);
            // The intercept is printed as an absolute value after a plus sign. For dN = -0.2 the
            // text first reads "+ 0.2", and the next line swaps the plus for a minus.
            string strEquReta = string.Format("Y_2 = {0}.X_1 + {1}", CStringMistas.ToString(dM, CStringMistas.StrFn(3)),
                                                                 CStringMistas.ToString(Math.Abs(dN), CStringMistas.StrFn(3)));
            if (dN < 0) strEquReta = strEquReta.Replace(CStringMistas.cSinalMais, CStringMistas.cSinalMenos);
            textBlockTituloR.Text = string.Format("{0}: {1}", strNomeOrgaoPortugues, strEquReta);
            MainWindow.CriaEExibeEmGridC1Chart(gridChartR, cPtsEnergCCX1X2,
                                               new CSzs2D(strTituloCC + " 1", strTituloCC + " 2"),
                                               EnumTemasMicrosoft.eTemaRosaEMarrom, enumGrafR);
            // The linear correlation of the same paired points, shown with six decimals.
            double dR = cPtsEnergCCX1X2.CorrelacaoLinear();
            textBoxR.Text = CStringMistas.ToString(dR, CStringMistas.StrFn(6));

            // The first mean fraction comes from column 3 in the wide layout and column 2 in the
            // narrow one; the second always comes from the last column.
            int iColunaFatorForma1 = iColunaPosicao_CC < 2 ? 3 : 2;
            double dFracaoFluencia_FF1 =
                        MainWindow.MediaFracaoFluencia(sortedListCCCVtFF, iColunaFatorForma1);
            textBoxFF1.Text = CStringMistas.ToString(dFracaoFluencia_FF1, CStringMistas.StrFn(6));
            int iColunaFatorForma2 = sortedListCCCVtFF.Values[0].Length - 1;
            double dFracaoFluencia_FF2 =
                        MainWindow.MediaFracaoFluencia(sortedListCCCVtFF, iColunaFatorForma2);
            textBoxFF2.Text = CStringMistas.ToString(dFracaoFluencia_FF2, CStringMistas.StrFn(6));

            // Makes the next StackPanelGraficos_LayoutUpdated call refresh the window with the new
            // content.
            bAtualizarLayout = true;
        }
    }
}
