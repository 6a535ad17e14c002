/*
 * Builds a WPF window that compares two data sets, selected by the keys strChaveMSTA and
 * strChaveMSTA16, for an isotropic 2π source. The user first checks a dosimetry radio button,
 * which reveals the draw button and, except for EF, the organ combo box. Pressing the draw button
 * sets bDesenhar, and from then on every combo or radio change redraws at once through
 * CriaTabelasEGraficos. That method calls ObterDados once per key to parse the shared input lines
 * into energy-sorted records, fills the two data grids and draws the charts. The charts plot the
 * quantity, CV and simulation time against energy.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

using QualaLor;
using C1.WPF.C1Chart;

namespace MonteCarlo
{
    // https://stackoverflow.com/questions/43261576/how-to-use-itemssource-in-a-datagrid-for-wpf

    public partial class DE_Energia_FonteISO2Pi : Window
    {
        #region Atributos;

        #region bAtualizarLayout;

        /// <summary>
        /// Set after a chart image is saved; StackPanelGraficos_LayoutUpdated clears it and forces
        /// one relayout.
        /// </summary>
        private bool bAtualizarLayout;

        #endregion bAtualizarLayout;

        #region bDesenhar

        /// <summary>
        /// Stays false until the draw button (Tag 0) is first pressed; until then selection changes
        /// only store the choice and draw nothing.
        /// </summary>
        private bool bDesenhar = false;

        #endregion bDesenhar

        #region enumTipoGraficoCC;

        /// <summary>
        /// Chart type for the first chart, which shows element 0 of each record; the constructor
        /// starts it as SemGrafico.
        /// </summary>
        private EnumTipoGrafico enumTipoGraficoCC;

        #endregion enumTipoGraficoCC;

        #region enumTipoGraficoCV

        /// <summary>
        /// Chart type for the CV chart; it is only redrawn for DoseH and EF.
        /// </summary>
        private EnumTipoGrafico enumTipoGraficoCV;

        #endregion enumTipoGraficoCV

        #region enumTipoGraficot;

        /// <summary>
        /// Chart type for the simulation-time chart.
        /// </summary>
        private EnumTipoGrafico enumTipoGraficot;

        #endregion enumTipoGraficot;

        #region enumTipoDosimetria;

        /// <summary>
        /// Chosen dosimetry quantity, set from the checked radio button's Tag. The draw button
        /// stays hidden until a radio button is checked, so this is set before the first draw.
        /// </summary>
        private EnumGraficosDosimetria enumTipoDosimetria;

        #endregion enumTipoDosimetria;

        #region strSeparador;

        readonly private string strSeparador;

        #endregion strSeparador;

        #region strChaveMSTA

        /// <summary>
        /// Key of the data set shown as "2004"; ObterDados matches it on lines containing "Chave:".
        /// </summary>
        readonly private string strChaveMSTA;
        /// <summary>
        /// Key of the data set shown as "2016", used the same way.
        /// </summary>
        readonly private string strChaveMSTA16;

        #endregion strChaveMSTA

        #region listStrNomesOrgaosInglesPortugues;

        /// <summary>
        /// Each entry is split on CStringMistas.cPontoEVirgula: field 0 is the name searched for in
        /// the data lines and field 1 is the displayed name. The last three entries (Count-3,
        /// Count-2, Count-1) belong to EF, RIC and RMC; all earlier entries are organs.
        /// </summary>
        readonly private CListString listStrNomesOrgaosInglesPortugues;

        #endregion listStrNomesOrgaosInglesPortugues;

        #region listStrArquivoEntrada_DE;

        /// <summary>
        /// Input text lines scanned by ObterDados, taken from cdados in the constructor.
        /// </summary>
        readonly private CListString listStrArquivoEntrada_DE;

        readonly private CDados cdados = new CDados();

        #endregion listStrArquivoEntrada_DE;

        #endregion Atributos;

        #region Construtores;

        /// <summary>
        /// Takes the name list and the two data-set keys. It hides the controls that need a
        /// dosimetry choice first and fills the organ combo box.
        /// </summary>
        public DE_Energia_FonteISO2Pi(CListString listStrNomesOrgaosInglesPortugues, string strChaveMSTA, string strChaveMSTA16)
        {
            InitializeComponent();
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            // The window takes 90% of the primary screen's width.
            Width = 0.9 * SystemParameters.FullPrimaryScreenWidth;

            strSeparador = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;

            // Volta os controles ao estado inicial;
            comboBoxOrgaos.Visibility = Visibility.Hidden;
            // Hidden until a dosimetry radio button is checked.
            buttonCalcularGraficos.Visibility = Visibility.Hidden;
            // Both panels stay hidden until the draw button is pressed.
            stackPanelTabelas.Visibility = Visibility.Hidden;
            stackPanelGraficos.Visibility = Visibility.Hidden;

            this.strChaveMSTA16 = strChaveMSTA16;
            this.strChaveMSTA = strChaveMSTA;
            // The parsed data lines come from cdados.listStrCDados_DE_Testes, not from the
            // constructor arguments.
            listStrArquivoEntrada_DE = cdados.listStrCDados_DE_Testes;

            this.listStrNomesOrgaosInglesPortugues = listStrNomesOrgaosInglesPortugues;

            CListString listStrOrgaos_OrderBy = new CListString();
            // Stops three entries before the end so that EF, RIC and RMC do not appear as organs;
            // only field 1, the displayed name, goes into the combo box.
            for (int i = 0; i < this.listStrNomesOrgaosInglesPortugues.Count - 3; i++)
            {
                string[] arraystr = this.listStrNomesOrgaosInglesPortugues[i].Split(CStringMistas.cPontoEVirgula);
                listStrOrgaos_OrderBy.Add(arraystr[1]);
            }

            // Sorts the names alphabetically, so the combo order does not follow the list order.
            listStrOrgaos_OrderBy.Sort();
            comboBoxOrgaos.ItemsSource = listStrOrgaos_OrderBy;

            // Preselects a random organ by its text, so a DoseH draw has an organ even if the user
            // never opens the combo box.
            int nAleatorio = CGNA.randNativo.Next(comboBoxOrgaos.Items.Count);
            comboBoxOrgaos.Text = comboBoxOrgaos.Items[nAleatorio] as string;

            // The first chart starts with no graph, and the CV and time charts start as
            // LinhaVerde72P.
            enumTipoGraficoCC = EnumTipoGrafico.SemGrafico;
            enumTipoGraficoCV = EnumTipoGrafico.LinhaVerde72P;
            enumTipoGraficot = EnumTipoGrafico.LinhaVerde72P;
        }

        #endregion Construtores;

        #region MenuItemContextMenuButton_Click - BotaoDesenha_Click;

        /// <summary>
        /// Serves both the context-menu items and the buttons; the sender's Tag chooses the action.
        /// </summary>
        private void MenuItemContextMenuButton_Click(object sender, RoutedEventArgs e)
        {
            if (sender is MenuItem)
            {
                // Tags 0, 1 and 2 save the first, CV or time chart grid as PNG. Any higher tag
                // closes the window, and Tag 4 also shuts the application down.
                int nMenu = Convert.ToInt32((sender as MenuItem).Tag);
                if (nMenu < 3)
                {
                    if (nMenu == 0) CForm.SalvaImagemDeControlePNG(gridChartCompleto_CC);
                    else if (nMenu == 1) CForm.SalvaImagemDeControlePNG(gridChartCompleto_CV);
                    else CForm.SalvaImagemDeControlePNG(gridChartCompleto_t);

                    // Requests one forced relayout, handled in StackPanelGraficos_LayoutUpdated.
                    bAtualizarLayout = true;
                }
                else
                {
                    Close();
                    if (nMenu == 4) Application.Current.Shutdown();
                }
            }
            else if (sender is Button)
            {
                // Button Tag 0 shows both panels, enables live redraw and draws. Any other button
                // tag closes the windows through
                // CControlesWPF.FechaJanelasSecundariaEPrincipalWPF.
                int nBotao = Convert.ToInt32((sender as Button).Tag);

                if (nBotao == 0)
                {
                    if (stackPanelTabelas.Visibility == Visibility.Hidden) stackPanelTabelas.Visibility = Visibility.Visible;
                    if (stackPanelGraficos.Visibility == Visibility.Hidden) stackPanelGraficos.Visibility = Visibility.Visible;
                    if (!bDesenhar) bDesenhar = true;

                    CriaTabelasEGraficos(enumTipoDosimetria, strChaveMSTA, strChaveMSTA16);
                }
                else CControlesWPF.FechaJanelasSecundariaEPrincipalWPF(this);
            }
        }

        #endregion MenuItemContextMenuButton_Click - BotaoDesenha_Click;

        #region ComboBoxOrgao_SelectionChanged;

        private void ComboBoxOrgao_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Redraws with the newly selected organ only after the first draw.
            if (bDesenhar) CriaTabelasEGraficos(enumTipoDosimetria, strChaveMSTA, strChaveMSTA16);
        }

        #endregion ComboBoxOrgao_SelectionChanged;

        #region RadioButtonDosimetria_Checked;

        /// <summary>
        /// Unchecking also raises no Checked event, so only the newly checked button gets past the
        /// IsChecked test.
        /// </summary>
        private void RadioButtonDosimetria_Checked(object sender, RoutedEventArgs e)
        {
            RadioButton radioScala = sender as RadioButton;
            if (radioScala.IsChecked == true)
            {
                // botaoDesenha ficará "visível" depois que for apertado radioDE - Obs.: não conseguiu escrever "IsCheck = true". Não entendi o porque;
                if (buttonCalcularGraficos.Visibility == Visibility.Hidden) buttonCalcularGraficos.Visibility = Visibility.Visible;

                // The Tag is a position in the Values of
                // MainWindow.sortedListRotuloBotao_EnumDosimetriaExterna, which is ordered by key.
                // Tags must therefore follow that list's sorted order, not the order of the
                // buttons.
                int nDosimetria = Convert.ToInt32(radioScala.Tag);
                enumTipoDosimetria = MainWindow.sortedListRotuloBotao_EnumDosimetriaExterna.Values[nDosimetria];

                // EF has one fixed entry and no organ choice, so the combo box is hidden.
                if (enumTipoDosimetria == EnumGraficosDosimetria.EF)
                {
                    if (comboBoxOrgaos.Visibility == Visibility.Visible) comboBoxOrgaos.Visibility = Visibility.Hidden;
                }
                else
                {
                    if (comboBoxOrgaos.Visibility == Visibility.Hidden) comboBoxOrgaos.Visibility = Visibility.Visible;
                }

                // DoseH and EF records carry a CV value, so the CV chart is shown; RIC and RMC
                // records have none, so it is hidden. Any other value returns without drawing.
                if (enumTipoDosimetria == EnumGraficosDosimetria.DoseH || enumTipoDosimetria == EnumGraficosDosimetria.EF)
                {
                    if (gridChartCompleto_CV.Visibility == Visibility.Hidden) gridChartCompleto_CV.Visibility = Visibility.Visible;
                    if (gridChartCompleto_t.Visibility == Visibility.Hidden) gridChartCompleto_t.Visibility = Visibility.Visible;
                }
                else if (enumTipoDosimetria == EnumGraficosDosimetria.RIC || enumTipoDosimetria == EnumGraficosDosimetria.RMC)
                {
                    if (gridChartCompleto_CV.Visibility == Visibility.Visible) gridChartCompleto_CV.Visibility = Visibility.Hidden;
                }
                else return;

                if (bDesenhar) CriaTabelasEGraficos(enumTipoDosimetria, strChaveMSTA, strChaveMSTA16);
            }
        }

        #endregion RadioButtonDosimetria_Checked;

        #region RadioButtonTipoGrafico_CCCVt_Checked;

        /// <summary>
        /// Tags below 4 belong to the first chart's group, tags 4 to 7 to the CV group, and tags 8
        /// and up to the time group. The sender's position among its group's children indexes
        /// MainWindow.sortedListRotuloListaGraficos_EnumTipoGrafico.Values.
        /// </summary>
        private void RadioButtonTipoGrafico_CCCVt_Checked(object sender, RoutedEventArgs e)
        {
            RadioButton radioTipoGrafico = sender as RadioButton;
            if (radioTipoGrafico.IsChecked == true)
            {
                int nGrafico = Convert.ToInt32(radioTipoGrafico.Tag);
                // This count from gridTipoGraficoCC bounds the search in all three groups, so the
                // CV and time grids must hold at least as many children.
                int nChildren = gridTipoGraficoCC.Children.Count;

                if (nGrafico < 4) 
                {
                    for (int i = 0; i < nChildren; i++)
                        if (radioTipoGrafico == gridTipoGraficoCC.Children[i] as RadioButton)
                    {
                        enumTipoGraficoCC = MainWindow.sortedListRotuloListaGraficos_EnumTipoGrafico.Values[i];
                        break;
                    }
                }
                else if (nGrafico < 8)
                {
                    for (int i = 0; i < nChildren; i++)
                        if (radioTipoGrafico == gridTipoGraficoCV.Children[i] as RadioButton)
                        {
                            enumTipoGraficoCV = MainWindow.sortedListRotuloListaGraficos_EnumTipoGrafico.Values[i];
                            break;
                        }
                }
                else
                {
                    for (int i = 0; i < nChildren; i++)
                        if (radioTipoGrafico == gridTipoGraficot.Children[i] as RadioButton)
                        {
                            enumTipoGraficot = MainWindow.sortedListRotuloListaGraficos_EnumTipoGrafico.Values[i];
                            break;
                        }
                }

                if (bDesenhar) CriaTabelasEGraficos(enumTipoDosimetria, strChaveMSTA, strChaveMSTA16);
            }
        }

        #endregion RadioButtonTipoGrafico_CCCVt_Checked;

        #region StackPanelGraficos_LayoutUpdated;

        /// <summary>
        /// LayoutUpdated fires often; the two flags limit the action to one pass after each image
        /// save.
        /// </summary>
        private void StackPanelGraficos_LayoutUpdated(object sender, EventArgs e)
        {
            if (bDesenhar && bAtualizarLayout)
            {
                bAtualizarLayout = false;
                // Maximizing and then restoring forces the window to lay out its charts again.
                WindowState = WindowState.Maximized;
                WindowState = WindowState.Normal;
            }
        }

        #endregion StackPanelGraficos_LayoutUpdated;

        #region Gráficos;

        #region CriaTabelasEGraficos;

        /// <summary>
        /// Resolves the quantity name and display name for the chosen dosimetry, parses both data
        /// sets, then fills the tables and charts. strFonte2004 and strFonte2016 are the two
        /// data-set keys.
        /// </summary>
        private void CriaTabelasEGraficos(EnumGraficosDosimetria enumDosimetria, string strFonte2004, string strFonte2016)
        {
            string[] strArrayOrgao;
            string strGrandeza = null;

            int nLista;
            string strOrgao;

            if (enumDosimetria == EnumGraficosDosimetria.DoseH)
            {
                strOrgao = comboBoxOrgaos.SelectedValue as string;
                nLista = 0;
                // Takes the first organ entry whose text contains the selected name as a
                // substring. If none matches, strGrandeza stays null.
                for (; nLista < listStrNomesOrgaosInglesPortugues.Count - 3; nLista++)
                {
                    if (listStrNomesOrgaosInglesPortugues[nLista].Contains(strOrgao))
                    {
                        strArrayOrgao = listStrNomesOrgaosInglesPortugues[nLista].Split(CStringMistas.cPontoEVirgula);
                        strGrandeza = strArrayOrgao[0];
                        break;
                    }
                }
            }
            else if (enumDosimetria == EnumGraficosDosimetria.EF)
            {
                // EF, RIC and RMC read the fixed trailing entries at Count-3, Count-2 and Count-1.
                strArrayOrgao = listStrNomesOrgaosInglesPortugues[listStrNomesOrgaosInglesPortugues.Count - 3].Split(CStringMistas.cPontoEVirgula);
                strGrandeza = strArrayOrgao[0];
                strOrgao = strArrayOrgao[1];
            }
            else if (enumDosimetria == EnumGraficosDosimetria.RIC)
            {
                strArrayOrgao = listStrNomesOrgaosInglesPortugues[listStrNomesOrgaosInglesPortugues.Count - 2].Split(CStringMistas.cPontoEVirgula);
                strGrandeza = strArrayOrgao[0];
                strOrgao = strArrayOrgao[1];
            }
            else if (enumDosimetria == EnumGraficosDosimetria.RMC)
            {
                strArrayOrgao = listStrNomesOrgaosInglesPortugues[listStrNomesOrgaosInglesPortugues.Count - 1].Split(CStringMistas.cPontoEVirgula);
                strGrandeza = strArrayOrgao[0];
                strOrgao = strArrayOrgao[1];
            }
            else return;

            // EF is always searched in the data lines by the literal "EFFECTIVE" rather than by
            // field 0.
            string strQuantidade = (enumDosimetria == EnumGraficosDosimetria.EF) ? "EFFECTIVE" : strGrandeza;

            // Both data sets are parsed with the same quantity name and dosimetry, so their
            // records have the same shape.
            SortedList<double, double[]> sortedListDadosTabela2004 = ObterDados(strFonte2004, strQuantidade, enumDosimetria);
            SortedList<double, double[]> sortedListDadosTabela2016 = ObterDados(strFonte2016, strQuantidade, enumDosimetria);

            // Tabelas
            textBlockTabela2004.Text = string.Format("MSTA2004: {0}", strOrgao);
            // The grids are unbound before being rebound to the new lists.
            if (dataGridSaida4_2004.ItemsSource != null) dataGridSaida4_2004.ItemsSource = null;
            textBlockTabela2016.Text = string.Format("MSTA2016: {0}", strOrgao);
            if (dataGridSaida4_2016.ItemsSource != null) dataGridSaida4_2016.ItemsSource = null;

            int nEnergia = 0;
            int nCV = 1;
            // Time is the last element of each record: index 2 in {value, CV, t} for DoseH and EF,
            // and index 1 in {value, t} for RIC and RMC. Values[0] requires at least one parsed
            // record.
            int nTempoDeSimulacao = sortedListDadosTabela2004.Values[0].Length - 1;

            // nGrandeza 0 to 3 stands for DoseH, EF, RIC and RMC. It picks the gridDosimetria
            // radio button whose Content labels the y axis, and only 0 and 1 draw the CV chart.
            int nGrandeza = 0;
            if (enumDosimetria == EnumGraficosDosimetria.DoseH)
            {
                dataGridSaida4_2004.ItemsSource = PreencheTabelaDose4(sortedListDadosTabela2004);
                dataGridSaida4_2016.ItemsSource = PreencheTabelaDose4(sortedListDadosTabela2016);
            }
            else if (enumDosimetria == EnumGraficosDosimetria.EF)
            {
                dataGridSaida4_2004.ItemsSource = PreencheTabelaDE4(sortedListDadosTabela2004);
                dataGridSaida4_2016.ItemsSource = PreencheTabelaDE4(sortedListDadosTabela2016);
                nGrandeza = 1;
            }
            else
            {
                dataGridSaida4_2004.ItemsSource = PreencheTabelaRiscos3(sortedListDadosTabela2004, enumDosimetria);
                dataGridSaida4_2016.ItemsSource = PreencheTabelaRiscos3(sortedListDadosTabela2016, enumDosimetria);
                if (enumDosimetria == EnumGraficosDosimetria.RIC) nGrandeza = 2;
                else if (enumDosimetria == EnumGraficosDosimetria.RMC) nGrandeza = 3;
                else return;
            }

            // Gráfico Completo C;

            CPointCollection pointCollection2004componenteC = CChartWPF.ColecaoPontosGrafico(nEnergia, sortedListDadosTabela2004);
            // The first argument chooses which element of each record is plotted against the
            // energy keys; 0 is the quantity itself.
            CPointCollection pointCollection2016componenteC = CChartWPF.ColecaoPontosGrafico(nEnergia, sortedListDadosTabela2016);

            textBlockTituloCC.Text = string.Format("Fonte Isotrópica 2π - {0}", strOrgao);
            string strRotulo1 = string.Empty;
            // Takes the Content of child nGrandeza; for example, RIC gives nGrandeza 2 and so the
            // third radio button's label.
            for (int j = 0; j < gridDosimetria.Children.Count; j++)
                if (j == nGrandeza)
                {
                    strRotulo1 = ((RadioButton)gridDosimetria.Children[j]).Content as string;
                    break;
                }

            string strRotulo2 = "Energia (keV)";
            // Legend names, in the same order as the 2016 and 2004 point collections passed to
            // MainWindow.CriaEExibeEmGridC1Chart.
            CSzs2D szs2d = new CSzs2D("Fonte 2016", "Fonte 2004");
            MainWindow.CriaEExibeEmGridC1Chart(gridChartCC, pointCollection2016componenteC, pointCollection2004componenteC, new CSzs2D(strRotulo2, strRotulo1), szs2d, EnumTemasMicrosoft.Valencia, enumTipoGraficoCC);

            // Gráfico Completo CV;
            if (nGrandeza == 0 || nGrandeza == 1)
            {
                // Index 1 is the CV. For RIC and RMC this block is skipped, and the hidden CV grid
                // keeps its earlier chart.
                pointCollection2004componenteC = CChartWPF.ColecaoPontosGrafico(nCV, sortedListDadosTabela2004);
                pointCollection2016componenteC = CChartWPF.ColecaoPontosGrafico(nCV, sortedListDadosTabela2016);

                textBlockTituloCV.Text = string.Format("Fonte Isotrópica 2π - {0}", strOrgao);
                MainWindow.CriaEExibeEmGridC1Chart(gridChartCV, pointCollection2016componenteC, pointCollection2004componenteC, new CSzs2D(strRotulo2, "CV (%)"), szs2d, EnumTemasMicrosoft.Gris, enumTipoGraficoCV);
            }

            // Gráfico Completo t;
            pointCollection2004componenteC = CChartWPF.ColecaoPontosGrafico(nTempoDeSimulacao, sortedListDadosTabela2004);
            // Uses the last record index, so the time chart works for both record shapes; for
            // example, index 2 for EF and index 1 for RMC.
            pointCollection2016componenteC = CChartWPF.ColecaoPontosGrafico(nTempoDeSimulacao, sortedListDadosTabela2016);

            textBlockTitulot.Text = string.Format("Fonte Isotrópica 2π - {0}", strOrgao);
            MainWindow.CriaEExibeEmGridC1Chart(gridChartt, pointCollection2016componenteC, pointCollection2004componenteC, new CSzs2D(strRotulo2, "t (min)"), szs2d, EnumTemasMicrosoft.Gris, enumTipoGraficot);
        }

        #endregion CriaTabelasEGraficos;

        #region ObterDados;

        /// <summary>
        /// Scans every input line and builds one record per "Chave:" line that contains
        /// strTipoFonte, keyed by the source energy. strOrgao is the quantity name to look for, and
        /// the dosimetry decides which columns are read. Other dosimetry values return null.
        /// </summary>
        private SortedList<double, double[]> ObterDados(string strTipoFonte, string strOrgao, EnumGraficosDosimetria enumTipoGraficoDosimetrico)
        {
            const string strChave = "Chave:";
            const string strSTART = "START";

            string strLinha1;
            string strLinha2;

            SortedList<double, double[]> sortedListEnergia2 = new SortedList<double, double[]>();

            int nLinha = 0;
            while (nLinha < listStrArquivoEntrada_DE.Count)
            {
                if (listStrArquivoEntrada_DE[nLinha].Contains(strChave))
                {
                    if (listStrArquivoEntrada_DE[nLinha].Contains(strTipoFonte))
                    {
                        // Pega a Energia da Fonte usada no teste;
                        string[] arraystr = listStrArquivoEntrada_DE[nLinha].Split(CStringMistas.cPonto); // arraystr[1] == Energia (keV);
                        double dEnergiaF = Convert.ToDouble(arraystr[1]);

                        // Pega o Tempo de duração da simulação - INÍCIO;
                        while (!listStrArquivoEntrada_DE[nLinha].Contains(strSTART)) ++nLinha;

                        double dTempoDeSimulacaoEGSnrcMinutos = 0;
                        if (listStrArquivoEntrada_DE[nLinha].Contains(strSTART))
                        {
                            // "+ 1" => Data e Hora inicial do início da simulação;
                            strLinha1 = CStringMistas.StrComApenasUmEspaco(listStrArquivoEntrada_DE[nLinha + 1]);
                            // "+ 3" => Data e Hora do final da simulação;
                            strLinha2 = CStringMistas.StrComApenasUmEspaco(listStrArquivoEntrada_DE[nLinha + 3]);

                            dTempoDeSimulacaoEGSnrcMinutos = CControlesWF.DuracaoSimulacaoEGSnrcMinutos(strLinha1.Remove(strLinha1.Length - 1), strLinha2.Remove(strLinha2.Length - 1), CStringMistas.cEspacoBranco, CStringMistas.cSinalMenos, CStringMistas.cDoisPontos);
                        }
                        // Pega o Tempo de duração da simulação - FIM;

                        while (!listStrArquivoEntrada_DE[nLinha].Contains(strOrgao)) ++nLinha;

                        // Moves to the first later line containing the quantity name, collapses
                        // runs of spaces, swaps in the culture's separator and splits on spaces.
                        // Columns are counted from the end of the line.
                        strLinha1 = CStringMistas.StrComApenasUmEspaco(listStrArquivoEntrada_DE[nLinha]).Replace(CStringMistas.strPonto, strSeparador); 
                        arraystr = strLinha1.Split(CStringMistas.cEspacoBranco);

                        if (enumTipoGraficoDosimetrico == EnumGraficosDosimetria.DoseH)
                        {
                            if (listStrArquivoEntrada_DE[nLinha].Contains(strOrgao))
                            {
                                // DoseH reads the dose six fields from the end and the CV four
                                // from the end. A zero dose records a CV of 100 without reading
                                // that field.
                                double dDose = Convert.ToDouble(arraystr[arraystr.Length - 6]);
                                double dCV = (dDose == 0) ? 100 : Convert.ToDouble(arraystr[arraystr.Length - 4]);
                                sortedListEnergia2.Add(dEnergiaF, new double[] { dDose, dCV, dTempoDeSimulacaoEGSnrcMinutos });
                            }
                        }
                        else if (enumTipoGraficoDosimetrico == EnumGraficosDosimetria.EF)
                        {
                            // EF reads the value five fields from the end and the CV three from
                            // the end, again with a CV of 100 when the value is zero.
                            double dDE = Convert.ToDouble(arraystr[arraystr.Length - 5]);
                            double dCV = (dDE == 0) ? 100 : Convert.ToDouble(arraystr[arraystr.Length - 3]);
                            sortedListEnergia2.Add(dEnergiaF, new double[] { dDE, dCV, dTempoDeSimulacaoEGSnrcMinutos });
                        }
                        else if (enumTipoGraficoDosimetrico == EnumGraficosDosimetria.RIC)
                        {
                            // RIC and RMC read seven fields from the end and store only {value,
                            // t}. SortedList.Add throws if one key has two records with the same
                            // energy.
                            double dRIC = Convert.ToDouble(arraystr[arraystr.Length - 7]);
                            sortedListEnergia2.Add(dEnergiaF, new double[] { dRIC, dTempoDeSimulacaoEGSnrcMinutos });
                        }
                        else if (enumTipoGraficoDosimetrico == EnumGraficosDosimetria.RMC)
                        {
                            double dRMC = Convert.ToDouble(arraystr[arraystr.Length - 7]);
                            sortedListEnergia2.Add(dEnergiaF, new double[] { dRMC, dTempoDeSimulacaoEGSnrcMinutos });
                        }
                        else return null;
                    }
                }
                // Scanning resumes after the quantity line just read, so the next record is looked
                // for from there.
                ++nLinha;
            }

            return sortedListEnergia2;
        }

        #endregion ObterDados;

        #region Tabelas;

        #region PreencheTabelasGNE4;

        /// <summary>
        /// Row 0 holds the column titles as data, and then one row follows per energy in ascending
        /// order. Values use four-digit scientific notation, CV three decimals and time two.
        /// </summary>
        private List<CLinha4> PreencheTabelaDose4(SortedList<double, double[]> sortedListDadosTabela)
        {
            List<CLinha4> listLinha4 = new List<CLinha4>();

            listLinha4.Add(new CLinha4
            {
                Str1 = "Energia (keV)",
                Str2 = "D/INAK (mGy/mGy)",
                Str3 = "CV (%)",
                Str4 = "t (min)",
            });

            for (int i = 0; i < sortedListDadosTabela.Count; i++)
                listLinha4.Add(new CLinha4
                {
                    Str1 = sortedListDadosTabela.Keys[i].ToString(),
                    Str2 = sortedListDadosTabela.Values[i][0].ToString("E4"),
                    Str3 = sortedListDadosTabela.Values[i][1].ToString("F3"),
                    Str4 = sortedListDadosTabela.Values[i][2].ToString("F2"),
                });

            return listLinha4;
        }

        #endregion PreencheTabelasGNE4;

        #region PreencheTabelasDE4;

        /// <summary>
        /// Same layout as PreencheTabelaDose4, with an E/INAK header; it expects records of the
        /// form {value, CV, t}.
        /// </summary>
        private List<CLinha4> PreencheTabelaDE4(SortedList<double, double[]> sortedListDadosTabela)
        {
            List<CLinha4> listLinha4 = new List<CLinha4>();

            listLinha4.Add(new CLinha4
            {
                Str1 = "Energia (keV)",
                Str2 = "E/INAK (mSv/mGy)",
                Str3 = "CV (%)",
                Str4 = "t (min)",
            });

            for (int i = 0; i < sortedListDadosTabela.Count; i++)
                listLinha4.Add(new CLinha4
                {
                    Str1 = sortedListDadosTabela.Keys[i].ToString(),
                    Str2 = sortedListDadosTabela.Values[i][0].ToString("E4"),
                    Str3 = sortedListDadosTabela.Values[i][1].ToString("F3"),
                    Str4 = sortedListDadosTabela.Values[i][2].ToString("F2"),
                });

            return listLinha4;
        }

        #endregion PreencheTabelasDE4;

        #region PreencheTabelaRiscos3;

        /// <summary>
        /// Two-value records {value, t}: the value gets three decimals and the time two. The header
        /// depends on RIC or RMC, and any other dosimetry returns null.
        /// </summary>
        private List<CLinha3> PreencheTabelaRiscos3(SortedList<double, double[]> sortedListDadosTabela, EnumGraficosDosimetria enumTipoGraficoDosimetrico)
        {
            List<CLinha3> listLinha3 = new List<CLinha3>();

            if (enumTipoGraficoDosimetrico == EnumGraficosDosimetria.RIC)
                listLinha3.Add(new CLinha3
                {
                    Str1 = "Energia (keV)",
                    Str2 = "RIC (nº de casos/1E5/INAK(mGy))",
                    Str3 = "t (min)",
                });
            else if (enumTipoGraficoDosimetrico == EnumGraficosDosimetria.RMC)
                listLinha3.Add(new CLinha3
                {
                    Str1 = "Energia (keV)",
                    Str2 = "RMC (nº de casos/1E5/INAK(mGy))",
                    Str3 = "t (min)",
                });
            else return null;

            for (int i = 0; i < sortedListDadosTabela.Count; i++)
                listLinha3.Add(new CLinha3
                {
                    Str1 = sortedListDadosTabela.Keys[i].ToString(),
                    Str2 = sortedListDadosTabela.Values[i][0].ToString("F3"),
                    Str3 = sortedListDadosTabela.Values[i][1].ToString("F2"),
                });

            return listLinha3;
        }

        #endregion PreencheTabelaRiscos3;

        #endregion Tabelas;

        #endregion Gráficos;

    }
}
