/*
 * Builds a window that compares two sets of simulation results, picked by strChaveMSTA and
 * strChaveMSTA16, as tables and up to three charts against energy for an isotropic 4π source.
 * ObterDados scans the text lines held by CDados for blocks tagged with a source key. From each
 * block it reads the energy, the simulation duration and one value row for the chosen organ or
 * quantity, into a SortedList keyed by energy. CriaTabelasEGraficos resolves the organ or one of
 * the last three name entries, calls ObterDados once per source, fills two DataGrids and plots the
 * value, CV and time charts. Nothing is drawn until the calculate button sets bDesenhar; after
 * that every organ, quantity or chart-style change redraws at once.
 */
using QualaLor;
using C1.WPF.C1Chart;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.DataVisualization.Charting;

namespace MonteCarlo
{
    /// <summary>
    /// Interaction logic for DE_Energia_FonteISO4Pi.xaml
    /// </summary>
    public partial class DE_Energia_FonteISO4Pi : Window
    {
        /// <summary>
        /// Set after a chart image is saved; StackPanelGraficos_LayoutUpdated consumes it once to
        /// put the window through a maximize and restore.
        /// </summary>
        private bool bAtualizarLayout;
        /// <summary>
        /// Stays false until the calculate button is first pressed; every selection handler checks
        /// it, so options changed before that are only recorded, not drawn.
        /// </summary>
        private bool bDesenhar = false;
        /// <summary>
        /// Chart styles for the value (CC), CV and time (t) charts; the constructor sets defaults
        /// and RadioButtonTipoGrafico_CCCVt_Checked replaces them.
        /// </summary>
        private EnumTipoGrafico enumTipoGraficoCC;
        private EnumTipoGrafico enumTipoGraficoCV;
        private EnumTipoGrafico enumTipoGraficot;
        /// <summary>
        /// Set by RadioButtonDosimetria_Checked; the calculate button only becomes visible once a
        /// quantity radio button has been checked.
        /// </summary>
        private EnumGraficosDosimetria enumTipoDosimetria;
        readonly private string strSeparador;
        /// <summary>
        /// Source keys handed to ObterDados: strChaveMSTA feeds the 2004 table and series,
        /// strChaveMSTA16 the 2016 ones.
        /// </summary>
        readonly private string strChaveMSTA;
        readonly private string strChaveMSTA16;
        /// <summary>
        /// Each entry holds an English and a Portuguese name separated by
        /// CStringMistas.cPontoEVirgula; the last three entries serve DOSE_RADIACAO,
        /// DOSE_RADIACAO_RANEL and RANEL, and all earlier ones are organs.
        /// </summary>
        readonly private CListString listStrNomesOrgaosInglesPortugues;
        /// <summary>
        /// Text lines scanned by ObterDados, taken from CDados.listStrCDados_DE_Testes.
        /// </summary>
        readonly private CListString listStrArquivoEntrada_DE;
        readonly private CDados cdados = new CDados();
        public DE_Energia_FonteISO4Pi(CListString listStrNomesOrgaosInglesPortugues, string strChaveMSTA, string strChaveMSTA16)
        {
            InitializeComponent();
            this.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            this.Width = System.Windows.SystemParameters.FullPrimaryScreenWidth * 0.9;
            strSeparador = NumberFormatInfo.CurrentInfo.NumberDecimalSeparator;
            // Options, tables and charts start hidden; the radio button and calculate handlers
            // reveal them step by step.
            comboBoxOrgaos.Visibility = Visibility.Hidden;
            buttonCalcularGraficos.Visibility = Visibility.Hidden;
            stackPanelTabelas.Visibility = Visibility.Hidden;
            stackPanelGraficos.Visibility = Visibility.Hidden;
            this.strChaveMSTA16 = strChaveMSTA16;
            this.strChaveMSTA = strChaveMSTA;
            listStrArquivoEntrada_DE = cdados.listStrCDados_DE_Testes;
            this.listStrNomesOrgaosInglesPortugues = listStrNomesOrgaosInglesPortugues;

            CListString listStrOrgaos_PT = new CListString();
            string[] strSplit;
            for (int i = 0; i < listStrNomesOrgaosInglesPortugues.Count - 3; i++) // -3 porque: effective, eye e skin.
            {
                // Index 1 of the split is the Portuguese name shown in the combo box;
                // CriaTabelasEGraficos later maps it back to index 0 by substring search.
                strSplit = listStrNomesOrgaosInglesPortugues[i].Split(CStringMistas.cPontoEVirgula);
                listStrOrgaos_PT.Add(strSplit[1]);
            }
            listStrOrgaos_PT.Sort();
            comboBoxOrgaos.ItemsSource = listStrOrgaos_PT;
            // An organ is preselected at random so a DOSE calculation has a selection from the
            // start.
            int nRandonMenu = CGNA.randNativo.Next(comboBoxOrgaos.Items.Count);
            comboBoxOrgaos.Text = comboBoxOrgaos.Items[nRandonMenu] as string;
            // Default styles: line with markers for the value chart, columns for the CV and time
            // charts.
            enumTipoGraficoCC = EnumTipoGrafico.LINE_MARCADORES;
            enumTipoGraficoCV = EnumTipoGrafico.COLUMN;
            enumTipoGraficot = EnumTipoGrafico.COLUMN;
        }
        private void MenuItemContextMenuButton_Click(object sender, RoutedEventArgs e)
        {
            if (sender is MenuItem)
            {
                // Menu tags 0, 1 and 2 save the CC, CV and t chart grids as PNG; any higher tag
                // closes this window, and tag 4 also shuts the application down.
                int nTag = Convert.ToInt32((sender as MenuItem).Tag);
                if (nTag < 3)
                {
                    if (nTag == 0) CForm.SalvaImagemDeControlePNG(gridChartCompleto_CC);
                    else if (nTag == 1) CForm.SalvaImagemDeControlePNG(gridChartCompleto_CV);
                    else CForm.SalvaImagemDeControlePNG(gridChartCompleto_t);
                    // Arms a one-time maximize/restore in StackPanelGraficos_LayoutUpdated after
                    // the image has been written.
                    bAtualizarLayout = true;
                }
                else
                {
                    Close();
                    if (nTag == 4) Application.Current.Shutdown();
                }
            }
            else if (sender is Button)
            {
                int nTag = Convert.ToInt32((sender as Button).Tag);
                if (nTag == 0) // Calcular Gráficos
                {
                    if (stackPanelTabelas.Visibility == Visibility.Hidden) stackPanelTabelas.Visibility = Visibility.Visible;
                    if (stackPanelGraficos.Visibility == Visibility.Hidden) stackPanelGraficos.Visibility = Visibility.Visible;
                    // From here on the organ, quantity and chart-style handlers redraw
                    // immediately.
                    if (!bDesenhar) bDesenhar = true;
                    CriaTabelasEGraficos(enumTipoDosimetria, strChaveMSTA, strChaveMSTA16);
                }
                else CControlesWPF.FechaJanelasSecundariaEPrincipalWPF(this); // Fechar 4 Gráficos
            }
            else
            {
            }
        }
        private void ComboBoxOrgao_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The redraw rereads comboBoxOrgaos.SelectedValue, which only DOSE uses.
            if (bDesenhar) CriaTabelasEGraficos(enumTipoDosimetria, strChaveMSTA, strChaveMSTA16);
        }
        private void RadioButtonDosimetria_Checked(object sender, RoutedEventArgs e)
        {
            RadioButton rb = sender as RadioButton;
            if (rb.IsChecked == true)
            {
                if (buttonCalcularGraficos.Visibility == Visibility.Hidden) buttonCalcularGraficos.Visibility = Visibility.Visible;
                int nTag = Convert.ToInt32(rb.Tag);
                // The Tag is a position in
                // MainWindow.sortedListRotuloBotao_EnumDosimetriaExterna.Values, so tag order must
                // match that list's sort order.
                enumTipoDosimetria = MainWindow.sortedListRotuloBotao_EnumDosimetriaExterna.Values[nTag];
                // Effective dose uses a fixed entry from the name list, so the organ combo is
                // hidden for it.
                if (enumTipoDosimetria == EnumGraficosDosimetria.DOSE_RADIACAO)
                {
                    if (comboBoxOrgaos.Visibility == Visibility.Visible) comboBoxOrgaos.Visibility = Visibility.Hidden;
                }
                else
                {
                    if (comboBoxOrgaos.Visibility == Visibility.Hidden) comboBoxOrgaos.Visibility = Visibility.Visible;
                }
                // DOSE and DOSE_RADIACAO data carry a CV column and show all charts; the two risk
                // types have only a value and a time, so the CV chart is hidden. Any other
                // quantity returns without redrawing.
                if (enumTipoDosimetria == EnumGraficosDosimetria.DOSE || enumTipoDosimetria == EnumGraficosDosimetria.DOSE_RADIACAO)
                {
                    if (gridChartCompleto_CV.Visibility == Visibility.Hidden) gridChartCompleto_CV.Visibility = Visibility.Visible;
                    if (gridChartCompleto_t.Visibility == Visibility.Hidden) gridChartCompleto_t.Visibility = Visibility.Visible;
                }
                else if (enumTipoDosimetria == EnumGraficosDosimetria.DOSE_RADIACAO_RANEL || enumTipoDosimetria == EnumGraficosDosimetria.RANEL)
                {
                    if (gridChartCompleto_CV.Visibility == Visibility.Visible) gridChartCompleto_CV.Visibility = Visibility.Hidden;
                }
                else return;
                if (bDesenhar) CriaTabelasEGraficos(enumTipoDosimetria, strChaveMSTA, strChaveMSTA16);
            }
        }
        private void RadioButtonTipoGrafico_CCCVt_Checked(object sender, RoutedEventArgs e)
        {
            RadioButton rb = sender as RadioButton;
            if (rb.IsChecked == true)
            {
                // Tags 0-3 belong to the CC group, 4-7 to CV and 8 upward to t; within a group the
                // button's position among its grid's children selects the same index of
                // MainWindow.sortedListRotuloListaGraficos_EnumTipoGrafico.Values.
                int nTag = Convert.ToInt32(rb.Tag); // 0...
                int n = gridTipoGraficoCC.Children.Count;
                if (nTag < 4)
                {
                    for (int i = 0; i < n; i++)
                    {
                        if (rb == gridTipoGraficoCC.Children[i] as RadioButton)
                        {
                            enumTipoGraficoCC = MainWindow.sortedListRotuloListaGraficos_EnumTipoGrafico.Values[i];
                            break;
                        }
                    }
                }
                else if (nTag < 8)
                {
                    for (int i = 0; i < n; i++)
                    {
                        if (rb == gridTipoGraficoCV.Children[i] as RadioButton)
                        {
                            enumTipoGraficoCV = MainWindow.sortedListRotuloListaGraficos_EnumTipoGrafico.Values[i];
                            break;
                        }
                    }
                }
                else
                {
                    for (int i = 0; i < n; i++)
                    {
                        if (rb == gridTipoGraficot.Children[i] as RadioButton)
                        {
                            enumTipoGraficot = MainWindow.sortedListRotuloListaGraficos_EnumTipoGrafico.Values[i];
                            break;
                        }
                    }
                }
                if (bDesenhar) CriaTabelasEGraficos(enumTipoDosimetria, strChaveMSTA, strChaveMSTA16);
            }
        }

        /// <summary>
        /// Runs on every layout pass. The flag limits the maximize/restore to once per saved image
        /// and only after drawing has started; it is cleared before WindowState changes so the
        /// layout passes those changes cause do not repeat the toggle.
        /// </summary>
        private void StackPanelGraficos_LayoutUpdated(object sender, EventArgs e)
        {
            if (bDesenhar && bAtualizarLayout)
            {
                bAtualizarLayout = false;
                this.WindowState = System.Windows.WindowState.Maximized;
                this.WindowState = System.Windows.WindowState.Normal;
            }
        }
        /// <summary>
        /// Resolves the English lookup text and the Portuguese label for the chosen quantity, loads
        /// both sources, fills the two tables and redraws the charts; strFonte2004 and strFonte2016
        /// are the source keys.
        /// </summary>
        private void CriaTabelasEGraficos(EnumGraficosDosimetria enumDosimetria, string strFonte2004, string strFonte2016)
        {
            string[] strSplit;
            string strInglesOrgao = null;
            string strOrgaoPTBR;
            if (enumDosimetria == EnumGraficosDosimetria.DOSE)
            {
                strOrgaoPTBR = comboBoxOrgaos.SelectedValue as string;
                // The first organ entry whose text contains the Portuguese name wins, so a name
                // found inside an earlier entry resolves to that earlier entry; if none matches,
                // strInglesOrgao stays null.
                for (int i = 0; i < listStrNomesOrgaosInglesPortugues.Count - 3; i++)
                {
                    if (listStrNomesOrgaosInglesPortugues[i].Contains(strOrgaoPTBR))
                    {
                        strSplit = listStrNomesOrgaosInglesPortugues[i].Split(CStringMistas.cPontoEVirgula);
                        strInglesOrgao = strSplit[0];
                        break;
                    }
                }
            }
            else if (enumDosimetria == EnumGraficosDosimetria.DOSE_RADIACAO)
            {
                // The last three name entries, Count-3, Count-2 and Count-1, serve DOSE_RADIACAO,
                // DOSE_RADIACAO_RANEL and RANEL in that order.
                strSplit = listStrNomesOrgaosInglesPortugues[listStrNomesOrgaosInglesPortugues.Count - 3].Split(CStringMistas.cPontoEVirgula);
                strInglesOrgao = strSplit[0];
                strOrgaoPTBR = strSplit[1];
            }
            else if (enumDosimetria == EnumGraficosDosimetria.DOSE_RADIACAO_RANEL)
            {
                strSplit = listStrNomesOrgaosInglesPortugues[listStrNomesOrgaosInglesPortugues.Count - 2].Split(CStringMistas.cPontoEVirgula);
                strInglesOrgao = strSplit[0];
                strOrgaoPTBR = strSplit[1];
            }
            else if (enumDosimetria == EnumGraficosDosimetria.RANEL)
            {
                strSplit = listStrNomesOrgaosInglesPortugues[listStrNomesOrgaosInglesPortugues.Count - 1].Split(CStringMistas.cPontoEVirgula);
                strInglesOrgao = strSplit[0];
                strOrgaoPTBR = strSplit[1];
            }
            else return;
            // Effective-dose rows are matched by the literal EFFECTIVE instead of the entry's
            // English name; every other case uses the English name.
            string strCriterio = enumDosimetria == EnumGraficosDosimetria.DOSE_RADIACAO ? "EFFECTIVE" : strInglesOrgao; 
            SortedList<double, double[]> sortedListDados2004 = ObterDados(strFonte2004, strCriterio, enumDosimetria);
            SortedList<double, double[]> sortedListDados2016 = ObterDados(strFonte2016, strCriterio, enumDosimetria);

            textBlockTabela2004.Text = string.Format("MSTA2004: {0}", strOrgaoPTBR);
            if (dataGridSaida4_2004.ItemsSource != null) dataGridSaida4_2004.ItemsSource = null;
            textBlockTabela2016.Text = string.Format("MSTA2016: {0}", strOrgaoPTBR);
            if (dataGridSaida4_2016.ItemsSource != null) dataGridSaida4_2016.ItemsSource = null;
            // Column indices into each value array: n1 is the value, n2 the CV, n3 the last
            // column, the time. For DOSE arrays {mean, CV, t} n3 is 2; for risk arrays {value, t}
            // n3 is 1, so n2 would also be the time, which is why the CV chart is drawn only for
            // nTipo 0 and 1. n3 reads the first 2004 entry, so that data must not be empty.
            int n1 = 0, n2 = 1, n3 = sortedListDados2004.Values[0].Length - 1, nTipo = 0; // n: nº colunas de sortedListDados...
            if (enumDosimetria == EnumGraficosDosimetria.DOSE)
            {
                dataGridSaida4_2004.ItemsSource = PreencheTabelaDose4(sortedListDados2004);
                dataGridSaida4_2016.ItemsSource = PreencheTabelaDose4(sortedListDados2016);
            }
            else if (enumDosimetria == EnumGraficosDosimetria.DOSE_RADIACAO)
            {
                dataGridSaida4_2004.ItemsSource = PreencheTabelaDE4(sortedListDados2004);
                dataGridSaida4_2016.ItemsSource = PreencheTabelaDE4(sortedListDados2016);
                nTipo = 1;
            }
            else
            {
                dataGridSaida4_2004.ItemsSource = PreencheTabelaRiscos3(sortedListDados2004, enumDosimetria);
                dataGridSaida4_2016.ItemsSource = PreencheTabelaRiscos3(sortedListDados2016, enumDosimetria);
                if (enumDosimetria == EnumGraficosDosimetria.DOSE_RADIACAO_RANEL) nTipo = 2;
                else if (enumDosimetria == EnumGraficosDosimetria.RANEL) nTipo = 3;
                else return;
            }
            // The 2016 points are passed before the 2004 points, matching the label order in sz2.
            CPointCollection pointsCC2004 = CChartWPF.ColecaoPontosGrafico(n1, sortedListDados2004);
            CPointCollection pointsCC2016 = CChartWPF.ColecaoPontosGrafico(n1, sortedListDados2016);
            textBlockTituloCC.Text = string.Format("Fonte Isotrópica 4π - {0}", strOrgaoPTBR);
            string strAtividadeCC = string.Empty;
            // nTipo equals the child index in gridDosimetria whose radio button caption becomes
            // the value chart's y-axis title.
            for (int i = 0; i < gridDosimetria.Children.Count; i++)
            {
                if (i == nTipo)
                {
                    strAtividadeCC = (gridDosimetria.Children[i] as RadioButton).Content as string;
                    break;
                }
            }
            string strConstanteTCL = "Energia (keV)";
            CSzs2D sz2 = new CSzs2D("Fonte 2016", "Fonte 2004"); // fonte 2016 x fonte 2004.
            MainWindow.CriaEExibeEmGridC1Chart(gridChartCC, pointsCC2016, pointsCC2004, new CSzs2D(strConstanteTCL, strAtividadeCC), sz2, EnumTemasMicrosoft.SUN_GRADIENT, enumTipoGraficoCC);
            if (nTipo == 0 || nTipo == 1) // Crit: DOSE ou DOSE_RADIACAO.
            {
                pointsCC2004 = CChartWPF.ColecaoPontosGrafico(n2, sortedListDados2004);
                pointsCC2016 = CChartWPF.ColecaoPontosGrafico(n2, sortedListDados2016);
                textBlockTituloCV.Text = string.Format("Fonte Isotrópica 4π - {0}", strOrgaoPTBR);
                MainWindow.CriaEExibeEmGridC1Chart(gridChartCV, pointsCC2016, pointsCC2004, new CSzs2D(strConstanteTCL, "CV (%)"), sz2, EnumTemasMicrosoft.NORTHERN_LIGHTS, enumTipoGraficoCV);
            }
            pointsCC2004 = CChartWPF.ColecaoPontosGrafico(n3, sortedListDados2004);
            pointsCC2016 = CChartWPF.ColecaoPontosGrafico(n3, sortedListDados2016);
            textBlockTitulot.Text = string.Format("Fonte Isotrópica 4π - {0}", strOrgaoPTBR);
            // The time chart is drawn for every quantity that reaches this point.
            MainWindow.CriaEExibeEmGridC1Chart(gridChartt, pointsCC2016, pointsCC2004, new CSzs2D(strConstanteTCL, "t (min)"), sz2, EnumTemasMicrosoft.NORTHERN_LIGHTS, enumTipoGraficot);
        }
        /// <summary>
        /// Walks listStrArquivoEntrada_DE once. For each line containing both Chave: and
        /// strTipoFonte it reads the energy from the second piece after splitting on
        /// CStringMistas.cPonto, then advances i to the START line and to the first later line
        /// containing strOrgao, so the outer loop resumes after that row. Keys come out in
        /// ascending energy; an energy repeated for one source makes SortedList.Add throw.
        /// </summary>
        private SortedList<double, double[]> ObterDados(string strTipoFonte, string strOrgao, EnumGraficosDosimetria enumTipoGraficoDosimetrico)
        {
            string strNVirgulas, strNEspacos;
            string strChave = "Chave:";
            string strTextoDuracao = "START";
            double dEnergia = 0, dCV = 0, dDtempoSimulacao = 0;
            SortedList<double, double[]> sortedListDadosTabela = new SortedList<double, double[]>();
            for (int i = 0; i < listStrArquivoEntrada_DE.Count; i++)
            {
                if (listStrArquivoEntrada_DE[i].Contains(strChave))
                {
                    if (listStrArquivoEntrada_DE[i].Contains(strTipoFonte))
                    {
                        string[] strSplitPonto = listStrArquivoEntrada_DE[i].Split(CStringMistas.cPonto);
                        dEnergia = Convert.ToDouble(strSplitPonto[1]);
                        while (!listStrArquivoEntrada_DE[i].Contains(strTextoDuracao)) i++;
                        if (listStrArquivoEntrada_DE[i].Contains(strTextoDuracao))
                        {
                            // The first and third lines after START are reduced to single spaces
                            // and lose their last character before DuracaoSimulacaoEGSnrcMinutos
                            // turns them into a duration in minutes.
                            strNVirgulas = CStringMistas.StrComApenasUmEspaco(listStrArquivoEntrada_DE[i + 1]);
                            strNEspacos = CStringMistas.StrComApenasUmEspaco(listStrArquivoEntrada_DE[i + 3]);
                            dDtempoSimulacao = CControlesWF.DuracaoSimulacaoEGSnrcMinutos(strNVirgulas.Remove(strNVirgulas.Length - 1), strNEspacos.Remove(strNEspacos.Length - 1),
                                CStringMistas.cEspacoBranco, CStringMistas.cSinalMenos, CStringMistas.cDoisPontos);
                        }
                        while (!listStrArquivoEntrada_DE[i].Contains(strOrgao)) i++;
                        strNVirgulas = CStringMistas.StrComApenasUmEspaco(listStrArquivoEntrada_DE[i]).Replace(CStringMistas.strPonto, strSeparador);
                        strSplitPonto = strNVirgulas.Split(CStringMistas.cEspacoBranco);

                        // Fields are counted from the end of the row so the number of tokens in
                        // the leading name does not shift them. For a 12-token row, DOSE reads the
                        // mean at index 6 and the CV at 8, DOSE_RADIACAO reads 7 and 9, and the
                        // risk types read 5.
                        if (enumTipoGraficoDosimetrico == EnumGraficosDosimetria.DOSE)
                        {
                            if (listStrArquivoEntrada_DE[i].Contains(strOrgao))
                            {
                                double dMeanDose = Convert.ToDouble(strSplitPonto[strSplitPonto.Length - 6]);
                                // A zero mean is stored with CV 100 instead of reading the CV
                                // field.
                                double dCV_Dose = dMeanDose == 0 ? 100 : Convert.ToDouble(strSplitPonto[strSplitPonto.Length - 4]);
                                sortedListDadosTabela.Add(dEnergia, new double[] { dMeanDose, dCV_Dose, dDtempoSimulacao });
                            }
                        }
                        else if (enumTipoGraficoDosimetrico == EnumGraficosDosimetria.DOSE_RADIACAO)
                        {
                            double dMeanED = Convert.ToDouble(strSplitPonto[strSplitPonto.Length - 5]);
                            double dCV_ED = dMeanED == 0 ? 100 : Convert.ToDouble(strSplitPonto[strSplitPonto.Length - 3]);
                            sortedListDadosTabela.Add(dEnergia, new double[] { dMeanED, dCV_ED, dDtempoSimulacao });
                        }
                        else if (enumTipoGraficoDosimetrico == EnumGraficosDosimetria.DOSE_RADIACAO_RANEL)
                        {
                            // Risk types store only the value and the duration, so their arrays
                            // have two entries.
                            dCV = Convert.ToDouble(strSplitPonto[strSplitPonto.Length - 7]);
                            sortedListDadosTabela.Add(dEnergia, new double[] { dCV, dDtempoSimulacao });
                        }
                        else if (enumTipoGraficoDosimetrico == EnumGraficosDosimetria.RANEL)
                        {
                            dCV = Convert.ToDouble(strSplitPonto[strSplitPonto.Length - 7]);
                            sortedListDadosTabela.Add(dEnergia, new double[] { dCV, dDtempoSimulacao });
                        }
                        else return null;
                    }
                }
            }
            return sortedListDadosTabela;
        }
        /// <summary>
        /// Builds DataGrid rows for DOSE: the first row holds the column titles as text, then one
        /// row per energy in ascending order. The mean uses E4 (0.00012345 becomes 1.2345E-004
        /// under a period-separator culture), the CV F3 and the time F2.
        /// </summary>
        private List<CLinha4> PreencheTabelaDose4(SortedList<double, double[]> sortedListDadosTabela)
        {
            List<CLinha4> list = new List<CLinha4>
            {
                new CLinha4 { Str1 = "Energia (keV)", Str2 = "D/INAK (mGy/mGy)", Str3 = "CV (%)", Str4 = "t (min)"}
            };
            for (int i = 0; i < sortedListDadosTabela.Count; i++)
            {
                list.Add(new CLinha4 { Str1 = sortedListDadosTabela.Keys[i].ToString(), Str2 = sortedListDadosTabela.Values[i][0].ToString("E4"), 
                    Str3 = sortedListDadosTabela.Values[i][1].ToString("F3"), Str4 = sortedListDadosTabela.Values[i][2].ToString("F2")
                });
            }
            return list;
        }
        /// <summary>
        /// Same layout as PreencheTabelaDose4; only the E/INAK title of the value column differs,
        /// for DOSE_RADIACAO data.
        /// </summary>
        private List<CLinha4> PreencheTabelaDE4(SortedList<double, double[]> sortedListDadosTabela)
        {
            List<CLinha4> list = new List<CLinha4>
            {
                new CLinha4 { Str1 = "Energia (keV)", Str2 = "E/INAK (mSv/mGy)", Str3 = "CV (%)", Str4 = "t (min)"}
            };
            for (int i = 0; i < sortedListDadosTabela.Count; i++)
            {
                list.Add(new CLinha4 { Str1 = sortedListDadosTabela.Keys[i].ToString(), Str2 = sortedListDadosTabela.Values[i][0].ToString("E4"), 
                    Str3 = sortedListDadosTabela.Values[i][1].ToString("F3"), Str4 = sortedListDadosTabela.Values[i][2].ToString("F2")
                });
            }
            return list;
        }
        /// <summary>
        /// For the two risk types, a header row names RIC or RMC, then each energy row shows the
        /// value with F3 and the time with F2; any other type returns null without reading the
        /// data.
        /// </summary>
        private List<CLinha3> PreencheTabelaRiscos3(SortedList<double, double[]> sortedListDadosTabela, EnumGraficosDosimetria enumTipoGraficoDosimetrico)
        {
            List<CLinha3> list = new List<CLinha3>();
            if (enumTipoGraficoDosimetrico == EnumGraficosDosimetria.DOSE_RADIACAO_RANEL) list.Add(new CLinha3 { Str1 = "Energia (keV)", Str2 = "RIC (nº de casos/1E5/INAK(mGy))", Str3 = "t (min)" });
            else if (enumTipoGraficoDosimetrico == EnumGraficosDosimetria.RANEL) list.Add(new CLinha3 { Str1 = "Energia (keV)", Str2 = "RMC (nº de casos/1E5/INAK(mGy))", Str3 = "t (min)" });
            else return null;
            for (int i = 0; i < sortedListDadosTabela.Count; i++)
            {
                list.Add(new CLinha3 { Str1 = sortedListDadosTabela.Keys[i].ToString(), Str2 = sortedListDadosTabela.Values[i][0].ToString("F3"), 
                    Str3 = sortedListDadosTabela.Values[i][1].ToString("F2")
                });
            }
            return list;
        }
    }
}
