/*
 * Shows, for a planar source, per-energy tables and charts that compare the "OR" simulation with a
 * second one ("NT" or "FR") from the line list built in the constructor from strChaveMC. The
 * constructor fills the organ combo box and hides the combo, the calculate button and both panels
 * until the user acts. The radio-button and combo handlers store the chosen dosimetry type and
 * chart styles in fields. Once the calculate button has set bDesenhar, every later change calls
 * CriaTabelasEGraficos again. That method resolves the English organ name, reads both datasets
 * through ObterDados, fills the two data grids and draws the charts.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using QualaLor;

namespace MonteCarlo
{
    public partial class DE_Energia_FontePlanar : Window
    {
        /// <summary>
        /// Stays false until the calculate button (Tag 0) is pressed, and no shown code sets it
        /// back to false; after that, each selection handler redraws at once.
        /// </summary>
        private bool bDesenhar = false;

        /// <summary>
        /// Set after a chart image is saved and consumed once by StackPanelGraficos_LayoutUpdated,
        /// which clears it before toggling the window state so the layout passes caused by the
        /// toggle do not repeat it.
        /// </summary>
        private bool bAtualizarLayout;
        /// <summary>
        /// Chart styles for the CC and CV charts, starting with the defaults set in the constructor
        /// and changed only by RadioButtonTipoGrafico_CCeCV_Checked.
        /// </summary>
        private EnumTipoGrafico enumTipoGraficoCC;
        private EnumTipoGrafico enumTipoGraficoCV;
        /// <summary>
        /// Keeps the enum's default value until a dosimetry radio button is checked;
        /// CriaTabelasEGraficos returns without drawing for anything other than D_E, skinD_N,
        /// onIcru57_RIC or onIcru57_RMC.
        /// </summary>
        private EnumGraficosDosimetria enumTipoDosimetria;

        /// <summary>
        /// Culture decimal separator: strSeparador replaces "." in numbers read by ObterDados, and
        /// its first character is used by EPotenciaDez.
        /// </summary>
        private readonly char cSeparadorDecimal;
        private readonly string strSeparador;
        /// <summary>
        /// Also passed to CriaTabelasEGraficos as strTipoMetodoMC, where containing "NT" picks the
        /// "NT" simulation and anything else picks "FR".
        /// </summary>
        private readonly string strChaveMC;

        // Lista de strings "nomeOrgaoIngles;nomeOrgaoPortugues".
        private readonly CListString listStrNomesOrgaosInglesPortugues;

        /// <summary>
        /// Built once in the constructor and only read afterwards, by ObterDados, which scans it
        /// line by line.
        /// </summary>
        readonly CListString listStrArquivoEntrada_DE;

        /// <summary>
        /// Precondition: every entry of the name list holds "english;portuguese", and the last
        /// three entries are reserved, by position, for skinD_N, onIcru57_RIC and onIcru57_RMC.
        /// </summary>
        public DE_Energia_FontePlanar(CListString listStrNomesOrgaosInglesPortugues, string strChaveMC)
        {
            //// The InitializeComponent() call is required to initialize the Window.
            this.InitializeComponent();
            this.WindowStartupLocation = WindowStartupLocation.CenterScreen;

            this.strSeparador = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            this.cSeparadorDecimal = (this.strSeparador.ToCharArray())[0];

            // Everything below stays hidden until a dosimetry type is chosen and the calculate
            // button is pressed.
            comboBoxOrgaos.Visibility = Visibility.Hidden;
            this.buttonCalcularGraficos.Visibility = Visibility.Hidden;
            this.stackPanelTabelas.Visibility = Visibility.Hidden;
            this.stackPanelGraficos.Visibility = Visibility.Hidden;

            this.strChaveMC = strChaveMC;
            // CListString.ToCListString is given the key "Chave:", "OR_DISK" and strChaveMC;
            // ObterDados later looks for lines containing "Chave:" in the result.
            this.listStrArquivoEntrada_DE = CListString.ToCListString("Chave:", new string[] { "OR_DISK", this.strChaveMC }, true);

            this.listStrNomesOrgaosInglesPortugues = listStrNomesOrgaosInglesPortugues;
            CListString listStrOrgaos = new CListString();
            string[] strSplit;
            // Stops before the last three entries, so only organs go into the combo; the three
            // reserved entries are picked by position in CriaTabelasEGraficos.
            for (int i = 0; i < this.listStrNomesOrgaosInglesPortugues.Count - 3; i++)
            {
                // An entry without the separator would make strSplit[1] throw, so the name-list
                // format is a hard precondition.
                strSplit = this.listStrNomesOrgaosInglesPortugues[i].Split(CStringMistas.cPontoEVirgula); // [0] Inglês e [1] Português
                listStrOrgaos.Add(strSplit[1]);
            }
            // Sorting breaks the match between combo order and list order, so CriaTabelasEGraficos
            // finds the English name by searching the entry text rather than by index.
            listStrOrgaos.Sort(); // os órgão em português foram alfabetizados.

            this.comboBoxOrgaos.ItemsSource = listStrOrgaos;
            // Next(n) returns a value from 0 to n-1, so the preselected organ is always a valid
            // item; with 5 organs it picks an index from 0 to 4.
            int randomico = CGNA.randNativo.Next(this.comboBoxOrgaos.Items.Count);
            this.comboBoxOrgaos.Text = this.comboBoxOrgaos.Items[randomico] as string; // Orgão genérico.

            // Default styles, used until a style radio button changes them.
            this.enumTipoGraficoCC = EnumTipoGrafico.linha_Symbol;
            this.enumTipoGraficoCV = EnumTipoGrafico.barrasVazadas;
        }

        //* Eventos Locais ************************************

        private void MenuItemContextMenuButton_Click(object sender, RoutedEventArgs e)
        {
            // Menu item tags: 0 saves the CC chart grid as PNG, 1 saves the CV one, 2 closes this
            // window, and 3 closes it and then shuts the application down.
            if (sender is MenuItem)
            {
                int iTagButton = Convert.ToInt32((sender as MenuItem).Tag);
                if (iTagButton < 2)
                {
                    if (iTagButton == 0)
                    {
                        CForm.SalvaImagemDeControlePNG(this.gridChartCompleto_CC);
                    }
                    else
                    {
                        CForm.SalvaImagemDeControlePNG(this.gridChartCompleto_CV);
                    }
                    // The saved image is followed by a forced re-layout through
                    // StackPanelGraficos_LayoutUpdated.
                    this.bAtualizarLayout = true;
                }
                else
                {
                    this.Close();
                    if (iTagButton == 3)
                        Application.Current.Shutdown();
                }
            }
            else
    if (sender is Button)
            {
                // Button tag 0 is the calculate action; any other tag closes the windows through
                // CControlesWPF.FechaJanelasSecundariaEPrincipalWPF.
                int iTag = System.Convert.ToInt32((sender as Button).Tag);
                if (iTag == 0)
                {
                    if (this.stackPanelTabelas.Visibility == Visibility.Hidden)
                        this.stackPanelTabelas.Visibility = Visibility.Visible;
                    if (this.stackPanelGraficos.Visibility == Visibility.Hidden)
                        this.stackPanelGraficos.Visibility = Visibility.Visible;

                    // From here on, changing the organ, dosimetry type or chart style redraws
                    // without pressing the button again.
                    if (!bDesenhar)
                        this.bDesenhar = true;

                    this.CriaTabelasEGraficos(this.enumTipoGraficoCC, this.enumTipoGraficoCV, this.enumTipoDosimetria, this.strChaveMC);
                }
                else
                {
                    CControlesWPF.FechaJanelasSecundariaEPrincipalWPF(this);
                }
            }
            else
            {
            }
        }

        /// <summary>
        /// Before the first calculation, this only records the selection; afterwards it redraws for
        /// whatever dosimetry type is active, even though only D_E reads the combo.
        /// </summary>
        private void ComboBoxOrgao_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this.bDesenhar)
                this.CriaTabelasEGraficos(this.enumTipoGraficoCC, this.enumTipoGraficoCV, this.enumTipoDosimetria, this.strChaveMC);
        }

        /// <summary>
        /// The radio Tag must be a valid index into the values of
        /// MainWindow.sortedListRotuloBotao_EnumDosimetriaExterna, taken in key order.
        /// </summary>
        private void RadioButtonDosimetria_Checked(object sender, RoutedEventArgs e)
        {
            RadioButton rb = sender as RadioButton;
            if (rb.IsChecked == true)
            {
                // The calculate button appears on the first check of any dosimetry radio,
                // including a type that falls to the default case.
                if (this.buttonCalcularGraficos.Visibility == Visibility.Hidden)
                    this.buttonCalcularGraficos.Visibility = Visibility.Visible;

                int iRBTagInt = System.Convert.ToInt32(rb.Tag);
                this.enumTipoDosimetria = MainWindow.sortedListRotuloBotao_EnumDosimetriaExterna.Values[iRBTagInt];
                switch (this.enumTipoDosimetria)
                {
                    // D_E needs an organ and has a CV column, so it shows both the combo and the
                    // CV chart.
                    case EnumGraficosDosimetria.D_E:
                        if (this.comboBoxOrgaos.Visibility == Visibility.Hidden)
                            this.comboBoxOrgaos.Visibility = Visibility.Visible;
                        if (this.gridChartCompleto_CV.Visibility == Visibility.Hidden)
                            this.gridChartCompleto_CV.Visibility = Visibility.Visible;
                        break;
                    // skinD_N uses a fixed reserved entry instead of an organ, but its data still
                    // has a CV column.
                    case EnumGraficosDosimetria.skinD_N:
                        if (this.comboBoxOrgaos.Visibility == Visibility.Visible)
                            this.comboBoxOrgaos.Visibility = Visibility.Hidden;
                        if (this.gridChartCompleto_CV.Visibility == Visibility.Hidden)
                            this.gridChartCompleto_CV.Visibility = Visibility.Visible;
                        break;
                    // onIcru57_RIC and onIcru57_RMC read a single value per energy, so both the
                    // combo and the CV chart are hidden.
                    case EnumGraficosDosimetria.onIcru57_RIC:
                        if (this.comboBoxOrgaos.Visibility == Visibility.Visible)
                            this.comboBoxOrgaos.Visibility = Visibility.Hidden;
                        if (this.gridChartCompleto_CV.Visibility == Visibility.Visible)
                            this.gridChartCompleto_CV.Visibility = Visibility.Hidden;
                        break;
                    case EnumGraficosDosimetria.onIcru57_RMC:
                        if (this.comboBoxOrgaos.Visibility == Visibility.Visible)
                            this.comboBoxOrgaos.Visibility = Visibility.Hidden;
                        if (this.gridChartCompleto_CV.Visibility == Visibility.Visible)
                            this.gridChartCompleto_CV.Visibility = Visibility.Hidden;
                        break;
                    // An unhandled type hides the combo and returns before any redraw.
                    default:
                        if (this.comboBoxOrgaos.Visibility == Visibility.Visible)
                            this.comboBoxOrgaos.Visibility = Visibility.Hidden;
                        return;
                }

                if (this.bDesenhar)
                    this.CriaTabelasEGraficos(this.enumTipoGraficoCC, this.enumTipoGraficoCV, this.enumTipoDosimetria, this.strChaveMC);
            }
        }

        private void RadioButtonTipoGrafico_CCeCV_Checked(object sender, RoutedEventArgs e)
        {
            RadioButton rb = sender as RadioButton;
            if (rb.IsChecked == true)
            {
                // The radio is found by reference among the grid children, and its position i, not
                // its Tag, indexes MainWindow.sortedListRotuloListaGraficos_EnumTipoGrafico; for
                // example, Tag 6 as the third child of the CV grid gives Values[2].
                int iRBTag = System.Convert.ToInt32(rb.Tag);
                // grid tipoGraficoCC: iRBTag varia de 0 a 3
                // grid tipoGraficoCV: iRBTag varia de 4 a 7
                int iCount = this.gridTipoGraficoCC.Children.Count;
                // The loop bound comes from the CC grid for both grids, so the CV grid must have
                // at least as many children as the CC grid.
                for (int i = 0; i < iCount; i++)
                {
                    if (iRBTag < 4)
                    {
                        if (object.ReferenceEquals(rb, this.gridTipoGraficoCC.Children[i] as RadioButton))
                        {
                            this.enumTipoGraficoCC = MainWindow.sortedListRotuloListaGraficos_EnumTipoGrafico.Values[i];
                            break;
                        }
                    }
                    else
                    {
                        if (object.ReferenceEquals(rb, this.gridTipoGraficoCV.Children[i] as RadioButton))
                        {
                            this.enumTipoGraficoCV = MainWindow.sortedListRotuloListaGraficos_EnumTipoGrafico.Values[i];
                            break;
                        }
                    }
                }

                if (this.bDesenhar)
                    this.CriaTabelasEGraficos(this.enumTipoGraficoCC, this.enumTipoGraficoCV, this.enumTipoDosimetria, this.strChaveMC);
            }
        }

        /// <summary>
        /// Switching to maximised and back to normal forces the window to lay itself out again
        /// after an image save; the flag is cleared first so this happens once per save.
        /// </summary>
        private void StackPanelGraficos_LayoutUpdated(object sender, EventArgs e)
        {
            if (this.bDesenhar && this.bAtualizarLayout)
            {
                this.bAtualizarLayout = false;
                this.WindowState = WindowState.Maximized;
                this.WindowState = WindowState.Normal;
            }
        }
        //*





        private void CriaTabelasEGraficos(EnumTipoGrafico enumGrafCC, EnumTipoGrafico enumGrafCV, EnumGraficosDosimetria enumDosimetria, string strTipoMetodoMC)
        {
            // The English name is what ObterDados searches for in the input lines. D_E gets it
            // from the first organ entry whose text contains the selected Portuguese name; the
            // other three types take the reserved entries at Count-3, Count-2 and Count-1.
            string[] strSplitNomePort;
            string strNomeOrgaoIngles = null;

            // Encontrar o nome do órgão em ingles para as 4 opções de visualização de gráficos.
            int i;
            string strNomeOrgaoPortugues;
            if (enumDosimetria == EnumGraficosDosimetria.D_E)
            {
                strNomeOrgaoPortugues = this.comboBoxOrgaos.SelectedValue as string;
                for (i = 0; i < this.listStrNomesOrgaosInglesPortugues.Count - 3; i++)
                {
                    if (this.listStrNomesOrgaosInglesPortugues[i].Contains(strNomeOrgaoPortugues))
                    {
                        strSplitNomePort = this.listStrNomesOrgaosInglesPortugues[i].Split(CStringMistas.cPontoEVirgula); // [0] Inglês e [1] Português
                        strNomeOrgaoIngles = strSplitNomePort[0]; // Nome em Inglês como está nos arquivos .txt
                        break;
                    }
                }
            }
            else if (enumDosimetria == EnumGraficosDosimetria.skinD_N) // skinD_N
            {
                strSplitNomePort = this.listStrNomesOrgaosInglesPortugues[this.listStrNomesOrgaosInglesPortugues.Count - 3].Split(CStringMistas.cPontoEVirgula); // [0] Inglês e [1] Português
                strNomeOrgaoIngles = strSplitNomePort[0];
                strNomeOrgaoPortugues = strSplitNomePort[1];
            }
            else if (enumDosimetria == EnumGraficosDosimetria.onIcru57_RIC) // onIcru57_RIC
            {
                strSplitNomePort = this.listStrNomesOrgaosInglesPortugues[this.listStrNomesOrgaosInglesPortugues.Count - 2].Split(CStringMistas.cPontoEVirgula); // [0] Inglês e [1] Português
                strNomeOrgaoIngles = strSplitNomePort[0];
                strNomeOrgaoPortugues = strSplitNomePort[1];
            }
            else if (enumDosimetria == EnumGraficosDosimetria.onIcru57_RMC) // onIcru57_RMC
            {
                strSplitNomePort = this.listStrNomesOrgaosInglesPortugues[this.listStrNomesOrgaosInglesPortugues.Count - 1].Split(CStringMistas.cPontoEVirgula); // [0] Inglês e [1] Português
                strNomeOrgaoIngles = strSplitNomePort[0];
                strNomeOrgaoPortugues = strSplitNomePort[1];
            }
            else
                return;

            const string cstrOR = "OR";

            // The "OR" dataset always feeds the EXP table and the second series of each chart; the
            // other dataset feeds the MC table and the first series.
            SortedList<double, double[]> sortedListDadosOR = this.ObterDados(cstrOR, strNomeOrgaoIngles, enumDosimetria), sortedListDadosOutraSim;
            // Saparar a simulção que não é para OR.
            string strOutraSimulacao = strTipoMetodoMC.Contains("NT") ? "NT" : "FR";
            sortedListDadosOutraSim = this.ObterDados(strOutraSimulacao, strNomeOrgaoIngles, enumDosimetria);

            // Preenchendo tabelas do TextBlock e do DataGrid
            int iE = 1, iER = 2;
            // Also the child index of the matching radio in gridDosimetria: 0 D_E, 1 skinD_N, 2
            // RIC and 3 RMC, so the grid's child order must follow this mapping.
            int iTagRBDosimetria = 0;

            this.textBlockTabelaEXP.Text = string.Format("MSTA_EXP: {0}", strNomeOrgaoPortugues);
            // Both grids are emptied before new rows are bound, so a grid never keeps rows from
            // the previous selection.
            if (this.dataGridSaida4EXP.ItemsSource != null)
                this.dataGridSaida4EXP.ItemsSource = null;
            this.textBlockTabelaMC.Text = string.Format("MSTA_{0}: {1}", strOutraSimulacao, strNomeOrgaoPortugues);
            if (this.dataGridSaida4MC.ItemsSource != null)
                this.dataGridSaida4MC.ItemsSource = null;

            if (enumDosimetria == EnumGraficosDosimetria.D_E)
            {
                // Each dosimetry type has its own column count: four columns for D_E, three for
                // skinD_N and two for RIC or RMC.
                this.dataGridSaida4EXP.ItemsSource = this.PreencheTabelaDE4(sortedListDadosOR);
                this.dataGridSaida4MC.ItemsSource = this.PreencheTabelaDE4(sortedListDadosOutraSim);
            }
            else if (enumDosimetria == EnumGraficosDosimetria.skinD_N) // skinD_N
            {
                this.dataGridSaida4EXP.ItemsSource = this.PreencheTabelaDE3(sortedListDadosOR);
                this.dataGridSaida4MC.ItemsSource = this.PreencheTabelaDE3(sortedListDadosOutraSim);
                iE = 0;
                iER = 1;
                iTagRBDosimetria = 1;
            }
            else
            {
                this.dataGridSaida4EXP.ItemsSource = this.PreencheTabelaDE2(sortedListDadosOR, enumDosimetria);
                this.dataGridSaida4MC.ItemsSource = this.PreencheTabelaDE2(sortedListDadosOutraSim, enumDosimetria);
                iE = 0;
                if (enumDosimetria == EnumGraficosDosimetria.onIcru57_RIC) // ric - fator
                    iTagRBDosimetria = 2;
                else if (enumDosimetria == EnumGraficosDosimetria.onIcru57_RMC) // rmc - fator
                    iTagRBDosimetria = 3;
                else
                    return;
            }

            // Conjunto de Pontos para Grafico de Linha
            CPointCollection collPontoGrafico_CromCentroZeroPass_OR = CChartWPF.ColecaoPontosGrafico(iE, sortedListDadosOR);
            // Both series use column iE, so the first chart plots the main value against energy.
            CPointCollection collPontoGrafico_CromCentroZeroPass_OutraSim = CChartWPF.ColecaoPontosGrafico(iE, sortedListDadosOutraSim);

            this.textBlockTituloCC.Text = string.Format("Fonte Planar - {0}", strNomeOrgaoPortugues);
            string strLabelTipoGrafDosimetrico = string.Empty;
            // The Y-axis label is the text of the radio at index iTagRBDosimetria; if its Content
            // is not a string, the label stays empty.
            for (i = 0; i < this.gridDosimetria.Children.Count; i++)
            {
                if (i == iTagRBDosimetria)
                {
                    strLabelTipoGrafDosimetrico = (this.gridDosimetria.Children[i] as RadioButton).Content as string;
                    break;
                }
            }
            string strTituloGrafCC = "Energia (keV)";
            // The same series-name pair is reused for the CV chart below.
            CSzs2D szsVariavelIndependenteCC = new CSzs2D("FR", "EXP");
            CSzs2D strLegendaYDependente = new CSzs2D(strTituloGrafCC, strLabelTipoGrafDosimetrico);
            const EnumTemasMicrosoft enumTemaDeCor = EnumTemasMicrosoft.Hue1;

            // Drawn for all four handled types; the style comes from the field enumTipoGraficoCC.
            MainWindow.CriaEExibeEmGridC1Chart(this.gridChartCC, collPontoGrafico_CromCentroZeroPass_OutraSim, collPontoGrafico_CromCentroZeroPass_OR, strLegendaYDependente, szsVariavelIndependenteCC, enumTemaDeCor, this.enumTipoGraficoCC);

            // Only D_E (0) and skinD_N (1) have a CV column, so only they redraw the CV chart; for
            // RIC and RMC the radio handler has already hidden it.
            if (iTagRBDosimetria < 2)
            {
                collPontoGrafico_CromCentroZeroPass_OR = CChartWPF.ColecaoPontosGrafico(iER, sortedListDadosOR);
                collPontoGrafico_CromCentroZeroPass_OutraSim = CChartWPF.ColecaoPontosGrafico(iER, sortedListDadosOutraSim);

                this.textBlockTituloCV.Text = string.Format("Fonte Planar - {0}", strNomeOrgaoPortugues);
                string strTituloGrafCV = "Coeficiente de Variância (%)";
                CSzs2D strLegendaYDependenteCV = new CSzs2D(strTituloGrafCC, strTituloGrafCV);
                const EnumTemasMicrosoft enumTemaDeCorCV = EnumTemasMicrosoft.Hue4;
                MainWindow.CriaEExibeEmGridC1Chart(this.gridChartCV, collPontoGrafico_CromCentroZeroPass_OutraSim, collPontoGrafico_CromCentroZeroPass_OR, strLegendaYDependenteCV, szsVariavelIndependenteCC, enumTemaDeCorCV, this.enumTipoGraficoCV);
            }
        }

        /// <summary>
        /// Scans the line list: each "Chave:" line whose second underscore-separated piece equals
        /// strSimulacao starts a block. The energy comes from the piece after the first "."; the
        /// scan then moves forward to the first line containing strOrgao and reads its columns. The
        /// result is sorted by ascending energy; a repeated energy throws in SortedList.Add, and an
        /// unhandled type returns null.
        /// </summary>
        private SortedList<double, double[]> ObterDados(string strSimulacao, string strOrgao, EnumGraficosDosimetria enumTipoGraficoDosimetrico)
        {
            string[] strSplit1, strSplit2;
            string str;

            string strKeyWordArquivoOutput = "Chave:";

            double dEnergia;
            SortedList<double, double[]> sortedListDadosOR = new SortedList<double, double[]>();
            for (int i = 0; i < listStrArquivoEntrada_DE.Count; i++)
            {
                if (listStrArquivoEntrada_DE[i].Contains(strKeyWordArquivoOutput))
                {
                    // The outer loop resumes after the organ line, because i was advanced by the
                    // inner while loop.
                    strSplit1 = listStrArquivoEntrada_DE[i].Split(CStringMistas.cSublinhado);
                    if (strSplit1[1].Equals(strSimulacao))
                    {
                        strSplit2 = listStrArquivoEntrada_DE[i].Split(CStringMistas.cPonto);
                        dEnergia = Convert.ToDouble(strSplit2[1]);

                        while (!listStrArquivoEntrada_DE[i].Contains(strOrgao)) i++;
                        str = CStringMistas.StrComApenasUmEspaco(listStrArquivoEntrada_DE[i]).Replace(".", this.strSeparador);
                        strSplit2 = str.Split(' ');

                        if (enumTipoGraficoDosimetrico == EnumGraficosDosimetria.D_E)
                        {
                            if (listStrArquivoEntrada_DE[i].Contains(strOrgao))
                            {
                                // Columns are counted from the end of the row, so the number of
                                // tokens before the numbers does not shift them; for a row of N
                                // tokens, D_E reads N-7, N-6 and N-4.
                                double dCChrCalcTransPartInTransTransPartOut = Convert.ToDouble(strSplit2[strSplit2.Length - 7]);
                                double dNFotSources = Convert.ToDouble(strSplit2[strSplit2.Length - 6]);
                                double dCoefVariOrgaoAbsolutoMedioFracionario = Convert.ToDouble(strSplit2[strSplit2.Length - 4]);
                                sortedListDadosOR.Add(dEnergia, new double[] { dCChrCalcTransPartInTransTransPartOut, dNFotSources, dCoefVariOrgaoAbsolutoMedioFracionario });
                            }
                        }
                        else if (enumTipoGraficoDosimetrico == EnumGraficosDosimetria.skinD_N) // skinD_N
                        {
                            // skinD_N rows are read at N-5 and N-3, giving the [value, CV] layout
                            // that CriaTabelasEGraficos reads with indexes 0 and 1.
                            double dNFotSources = Convert.ToDouble(strSplit2[strSplit2.Length - 5]);
                            double dCoefVariOrgaoAbsolutoMedioFracionario = Convert.ToDouble(strSplit2[strSplit2.Length - 3]);
                            sortedListDadosOR.Add(dEnergia, new double[] { dNFotSources, dCoefVariOrgaoAbsolutoMedioFracionario });
                        }
                        else if (enumTipoGraficoDosimetrico == EnumGraficosDosimetria.onIcru57_RIC) // onIcru57_RIC
                        {
                            // RIC and RMC both read column N-7 into a one-element array.
                            double dRIC = Convert.ToDouble(strSplit2[strSplit2.Length - 7]);
                            sortedListDadosOR.Add(dEnergia, new double[] { dRIC });
                        }
                        else if (enumTipoGraficoDosimetrico == EnumGraficosDosimetria.onIcru57_RMC) // onIcru57_RMC
                        {
                            double dRMC = Convert.ToDouble(strSplit2[strSplit2.Length - 7]);
                            sortedListDadosOR.Add(dEnergia, new double[] { dRMC });
                        }
                        else
                            return null;
                    }
                }
            }

            return sortedListDadosOR;
        }

        private List<CLinha4> PreencheTabelaDE4(SortedList<double, double[]> sortedListDadosTabela)
        {
            // Row 0 is a header made of strings; data rows follow in ascending energy because
            // SortedList indexes follow key order.
            List<CLinha4> dadosTabela = new List<CLinha4>() {
                new CLinha4() {
                    Str1 = "Energia (keV)",
                    Str2 = "D/Fluêcnia (mGy.cm²)",
                    Str3 = "D/INAK (mGy/mGy)",
                    Str4 = "CV (%)"
                }
            };
            for (int i = 0; i < sortedListDadosTabela.Count; i++)
            {
                // "E4" writes scientific notation with four decimals and an exponent of at least
                // three digits, for example 0.000123456 as 1.2346E-004; "F3" writes 2.5 as 2.500,
                // with the culture's separator.
                dadosTabela.Add(new CLinha4() {
                    Str1 = sortedListDadosTabela.Keys[i].ToString(), // Energia (keV)
                    Str2 = sortedListDadosTabela.Values[i][0].ToString("E4"),
                    Str3 = sortedListDadosTabela.Values[i][1].ToString("E4"),
                    Str4 = sortedListDadosTabela.Values[i][2].ToString("F3"),
                });
            }

            return dadosTabela;
        }

        private List<CLinha3> PreencheTabelaDE3(SortedList<double, double[]> sortedListDadosTabela)
        {
            // Same layout as the four-column table: the value goes to Str2 in "E4" and the CV to
            // Str3 in "F3".
            List<CLinha3> dadosTabela = new List<CLinha3>() {
                new CLinha3() {
                    Str1 = "Energia (keV)",
                    Str2 = "E/INAK (mSv/mGy)",
                    Str3 = "CV (%)"
                }
            };
            for (int i = 0; i < sortedListDadosTabela.Count; i++)
            {
                dadosTabela.Add(new CLinha3() {
                    Str1 = sortedListDadosTabela.Keys[i].ToString(), // Energia (keV)
                    Str2 = sortedListDadosTabela.Values[i][0].ToString("E4"),
                    Str3 = sortedListDadosTabela.Values[i][1].ToString("F3")
                });
            }

            return dadosTabela;
        }

        private List<CLinha2> PreencheTabelaDE2(SortedList<double, double[]> sortedListDadosTabela, EnumGraficosDosimetria enumTipoGraficoDosimetrico)
        {
            // The header depends on the type; for any type other than RIC or RMC the method
            // returns null, leaving the grid empty.
            List<CLinha2> dadosTabela = new List<CLinha2>();

            if (enumTipoGraficoDosimetrico == EnumGraficosDosimetria.onIcru57_RIC) // onIcru57_RIC
                dadosTabela.Add(new CLinha2() {
                    Str1 = "Energia (keV)",
                    Str2 = "RIC (nº de casos por 1E5/INAK(mGy))"
                });
            else if (enumTipoGraficoDosimetrico == EnumGraficosDosimetria.onIcru57_RMC) // onIcru57_RMC
                dadosTabela.Add(new CLinha2() {
                    Str1 = "Energia (keV)",
                    Str2 = "RMC (nº de casos por 1E5/INAK(mGy))"
                });
            else
                return null;

            for (int i = 0; i < sortedListDadosTabela.Count; i++)
            {
                // Only index 0 exists in these arrays, as built by ObterDados for RIC and RMC.
                dadosTabela.Add(new CLinha2() {
                    Str1 = sortedListDadosTabela.Keys[i].ToString(), // Energia (keV)
                    Str2 = sortedListDadosTabela.Values[i][0].ToString("F3")
                });
            }

            return dadosTabela;
        }

        /// <summary>
        /// Keeps only the exponent of the "E" format: 345 gives "3.450000E+002", exponent 2, result
        /// 100; 0.05 gives 0.01; 0 gives "0.000000E+000" and so 1.
        /// </summary>
        private double PotenciaDezTruncando(double valor)
        {
            string a = valor.ToString("E");
            string[] strSplit = a.Split('E');
            double valorIgualOuMaiorEPotenciaDez = Math.Pow(10, Convert.ToInt32(strSplit[1]));
            return valorIgualOuMaiorEPotenciaDez;
        }
        /// <summary>
        /// Parses the mantissa after putting CStringMistas.cVirgula back as the culture separator,
        /// then applies Convert.ToInt32, which rounds to the nearest integer with ties to even. 120
        /// gives 1.2, then 1, so true; 150 gives 1.5, then 2, so false; -1.2 gives 1 after
        /// Math.Abs.
        /// </summary>
        private bool EPotenciaDez(double valor)
        {
            string a = valor.ToString("E");
            string[] strSplit = a.Split('E');
            string strSegundoSplitSubtituindoNaoDecimalPorDecimal = strSplit[0].Replace(CStringMistas.cVirgula, this.cSeparadorDecimal);
            int iPrimeiroNumeroEntre0e10 = Math.Abs(Convert.ToInt32(Convert.ToDouble(strSegundoSplitSubtituindoNaoDecimalPorDecimal)));
            return iPrimeiroNumeroEntre0e10 == 1 ? true : false;
        }
        /// <summary>
        /// Returns the value itself when EPotenciaDez is true, otherwise 10 times the truncated
        /// power: 345 gives 10 × 100 = 1000, while 120 is returned unchanged.
        /// </summary>
        private double PotenciaDezIgualOuMaior(double valor)
        {
            return EPotenciaDez(valor) ? valor : 10 * PotenciaDezTruncando(valor);
        }
    }
}
