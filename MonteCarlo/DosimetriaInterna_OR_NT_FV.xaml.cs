/*
 * Compares internal-dosimetry results from three methods, labelled OR, NT and FV, for a chosen
 * source organ and target organ. The constructor reads the lines supplied by CDados, collects the
 * source organs named in them, turns their English names into Portuguese through the two
 * semicolon-separated name lists, and fills the two combo boxes with a random starting choice.
 * Pressing the tables button sets bDesenhar. After that, every combo or radio change redraws
 * through CriaTabelasEGraficos, which maps the Portuguese names back to English, takes one sorted
 * data set per method from MainWindow, fills three grids and, once the graph panel is shown, draws
 * two charts. A separate button builds a per-tissue voxel-count table for BSC tissues, and the
 * context menu saves either chart as PNG or closes the window.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

using QualaLor;
using System.Collections;

namespace MonteCarlo
{
    /// <summary>
    /// Lógica interna para DosimetriaInterna_OR_NT_FV.xaml
    /// </summary>
    public partial class DosimetriaInterna_OR_NT_FV : Window
    {
        #region Campos
        /// <summary>
        /// Set after a chart image is saved. stackPanelGraficos_LayoutUpdated uses it once to force
        /// the window to redraw, and only when bDesenhar is also true.
        /// </summary>
        private bool bAtualizarLayout;
        /// <summary>
        /// False until buttonTabelasCC_Click runs. Every selection and radio handler checks it
        /// before calling CriaTabelasEGraficos, so changes made before the first click only update
        /// the stored choices.
        /// </summary>
        private bool bDesenhar = false;

        /// <summary>
        /// Index of the checked radio button inside gridTipoGraficoCC and gridTipoGraficoCV. Both
        /// start at 3 in the constructor.
        /// </summary>
        private int iTipoGraficoCC, iTipoGraficoCV;

        /// <summary>
        /// Index of the checked radio button in the grid of groupBoxGraficoCC. It picks the value
        /// column that the CC chart plots and the button text that labels its axis.
        /// </summary>
        private int iCCGrafico;

        /// <summary>
        /// Chart types actually handed to CriaEExibeEmGridC1Chart. They are read from
        /// MainWindow.sortedListRotuloListaGraficos_EnumTipoGrafico at the radio index and start as
        /// LogLin.
        /// </summary>
        private EnumTipoGrafico enumTipoGraficoCC, enumTipoGraficoCV;

        /// <summary>
        /// Decimal separator of the current culture, passed to MainWindow.ObterDados_DI together
        /// with the input lines.
        /// </summary>
        private readonly string strSeparador;

        /// <summary> Nomes dos orgãos em dois idiomas </summary>
        private readonly CListString listStrNomesOrgaosInglesPortugues, listStrNomesOrgaosAdicionaisInglesInInglesOutPortugues;

        /// <summary>
        /// Passed to ObterDados_DI and written before the method code in each table title, as in
        /// "MSTA_OR: source → target".
        /// </summary>
        private readonly string strMCE = "MSTA";

        /// <summary>
        /// Text lines that every lookup reads. This readonly field is assigned once in the
        /// constructor from cdados.listStrCDados_DI.
        /// </summary>
        private readonly CListString listStrArquivoEntrada_DI;

        private readonly CDados cdados = new CDados();
        #endregion

        #region Construtor
        /// <summary>
        /// Both name lists hold semicolon-separated entries. Judging by the fields the code reads,
        /// the first is used as English;Portuguese (fields 0 and 1) and the second as
        /// English-in;English-out;Portuguese (fields 0 and 2).
        /// </summary>
        public DosimetriaInterna_OR_NT_FV(CListString listStrNomesOrgaosInglesPortugues, CListString listStrNomesOrgaosAdicionaisInglesInInglesOutPortugues)
        {
            InitializeComponent();

            Width = 0.95 * SystemParameters.FullPrimaryScreenWidth;
            WindowStartupLocation = WindowStartupLocation.CenterScreen;

            strSeparador = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            #region Invisíveis Iniciais
            // Four panels start hidden. The graph selector and BSC panel appear on the first
            // tables click, the tables on the first draw, and the graphs when a CC graph radio
            // button is checked.
            stackPanelTabelas.Visibility = Visibility.Hidden;
            stackPanelGraficos.Visibility = Visibility.Hidden;
            groupBoxGraficoCC.Visibility = Visibility.Hidden;
            stackPanelBSC.Visibility = Visibility.Hidden;
            #endregion

            listStrArquivoEntrada_DI = cdados.listStrCDados_DI; ;

            this.listStrNomesOrgaosInglesPortugues = listStrNomesOrgaosInglesPortugues;
            this.listStrNomesOrgaosAdicionaisInglesInInglesOutPortugues = listStrNomesOrgaosAdicionaisInglesInInglesOutPortugues;

            string strOrgaoFonte;
            string strPesquisa = "INTERNAL EXPOSURE, SOURCE ORGAN:";
            string[] vetStrings;
            int i;

            CListString listStrOrgaoFonte = new CListString();
            // Collects distinct source-organ names. For a line such as "INTERNAL EXPOSURE, SOURCE
            // ORGAN: LIVER BSC ...", the text after the colon is " LIVER BSC ...". "BSC" is found
            // at index 7, so Substring(0, 6) keeps " LIVER" and drops the character just before
            // "BSC". StrComApenasUmEspaco then normalizes the spacing.
            for (i = 0; i < listStrArquivoEntrada_DI.Count; i++)
            {
                if (!string.IsNullOrEmpty(listStrArquivoEntrada_DI[i]) && listStrArquivoEntrada_DI[i].Contains(strPesquisa))
                {
                    vetStrings = listStrArquivoEntrada_DI[i].Split(':');
                    int iposicaoIniB = vetStrings[1].IndexOf("BSC");
                    strOrgaoFonte = CStringMistas.StrComApenasUmEspaco(vetStrings[1].Substring(0, iposicaoIniB-1));
                    
                    // Duplicate check: a name is appended only when the scan reaches the last
                    // element without a match. Appending raises Count, so the loop then compares
                    // the new name with itself and breaks, which ends the scan.
                    if (listStrOrgaoFonte.Count > 0)
                    {
                        for (int j = 0; j < listStrOrgaoFonte.Count; j++)
                        {
                            if (strOrgaoFonte.Equals(listStrOrgaoFonte[j])) break;

                            if (j >= listStrOrgaoFonte.Count - 1)
                                listStrOrgaoFonte.Add(strOrgaoFonte);
                        }
                    }
                    else
                        listStrOrgaoFonte.Add(strOrgaoFonte);
                }
            }

            // Translates each English source name to Portuguese. The main list is searched first
            // (field 1), and the additional list (field 2) is searched only after the main list's
            // last entry fails to match. A name found in neither list is dropped, so the combo can
            // hold fewer items than listStrOrgaoFonte.
            CListString listStrNomesOrgaosFonte = new CListString();
            for (i=0; i< listStrOrgaoFonte.Count; i++)
            {
                for (int j=0; j< this.listStrNomesOrgaosInglesPortugues.Count; j++)
                {
                    vetStrings = this.listStrNomesOrgaosInglesPortugues[j].Split(CStringMistas.cPontoEVirgula);
                    if ( vetStrings[0].Equals(listStrOrgaoFonte[i]) )
                    {
                        listStrNomesOrgaosFonte.Add(vetStrings[1]);
                        break;
                    }
                    else if (j == this.listStrNomesOrgaosInglesPortugues.Count - 1)
                    {
                        for (int k = 0; k < this.listStrNomesOrgaosAdicionaisInglesInInglesOutPortugues.Count; k++)
                        {
                            vetStrings = this.listStrNomesOrgaosAdicionaisInglesInInglesOutPortugues[k].Split(CStringMistas.cPontoEVirgula);
                            if (vetStrings[0].Equals(listStrOrgaoFonte[i]))
                            {
                                listStrNomesOrgaosFonte.Add(vetStrings[2]);
                                break;
                            }
                        }
                    }
                }
            }

            listStrNomesOrgaosFonte.Sort();

            comboBoxOrgaosFontes.ItemsSource = listStrNomesOrgaosFonte;
            // Starts on a random item. Any SelectionChanged this raises does nothing, because
            // bDesenhar is still false.
            comboBoxOrgaosFontes.Text = comboBoxOrgaosFontes.Items[CGNA.randNativo.Next(0, comboBoxOrgaosFontes.Items.Count)] as string;

            CListString listStrNomesOrgaosAlvo = new CListString();
            // Targets are the Portuguese names of every main-list entry except the last three.
            // CriaTabelasEGraficos looks targets up only in the main list, which matches this
            // source.
            for (i = 0; i < this.listStrNomesOrgaosInglesPortugues.Count - 3; i++)
            {
                vetStrings = this.listStrNomesOrgaosInglesPortugues[i].Split(CStringMistas.cPontoEVirgula);
                listStrNomesOrgaosAlvo.Add(vetStrings[1]);
            }

            listStrNomesOrgaosAlvo.Sort();

            comboBoxOrgaosALvos.ItemsSource = listStrNomesOrgaosAlvo;
            comboBoxOrgaosALvos.Text = comboBoxOrgaosALvos.Items[CGNA.randNativo.Next(0, comboBoxOrgaosALvos.Items.Count)] as string;
            
            iCCGrafico = 0;
            // Defaults: graph-type index 3 with LogLin for both charts, and CC column index 0.
            iTipoGraficoCC = iTipoGraficoCV = 3;
            enumTipoGraficoCC = enumTipoGraficoCV = EnumTipoGrafico.LogLin;
        }
        #endregion

        #region Métodos Auxiliare
        /// <summary>
        /// Handles the context menu and the close button. MensageiroMenuItemWPF returns the chosen
        /// option: 0 saves the CC chart panel as PNG and 1 saves the CV panel. Any higher value
        /// closes this window, and 3 also shuts down the application.
        /// </summary>
        private void MenuItemContextMenu_Click(object sender, RoutedEventArgs e)
        {
            if (sender is MenuItem menuItemOpcao)
            {
                int iEscolha = CControlesWPF.MensageiroMenuItemWPF(this, sender);

                if(iEscolha < 2)
                {
                    if (iEscolha == 0)
                        CForm.SalvaImagemDeControlePNG(stackPanelChartCC);
                    else
                        CForm.SalvaImagemDeControlePNG(stackPanelChartCV);
                    bAtualizarLayout = true;
                }
                else
                {
                    Close();

                    if (iEscolha == 3)
                        Application.Current.Shutdown();
                }
            }
            else if (sender is Button buttonOpcao)
            {
                CControlesWPF.FechaJanelasSecundariaEPrincipalWPF(this);
            }
        }
        #endregion

        #region Eventos
        /// <summary>
        /// Runs on every layout pass. The flag is cleared before WindowState is toggled, because
        /// maximizing and restoring cause further layout passes; without the reset the toggle would
        /// repeat on each of them.
        /// </summary>
        private void stackPanelGraficos_LayoutUpdated(object sender, EventArgs e)
        {
            if (bDesenhar && bAtualizarLayout)
            {
                bAtualizarLayout = false;
                WindowState = WindowState.Maximized;
                WindowState = WindowState.Normal;
            }
        }

        /// <summary>
        /// The first press enables drawing, so later selection changes redraw on their own. The BSC
        /// panel is shown only after this draw.
        /// </summary>
        private void buttonTabelasCC_Click(object sender, RoutedEventArgs e)
        {
            if (groupBoxGraficoCC.Visibility == Visibility.Hidden)
                groupBoxGraficoCC.Visibility = Visibility.Visible;

            bDesenhar = true;

            CriaTabelasEGraficos(iTipoGraficoCC, iTipoGraficoCV, iCCGrafico);

            if (stackPanelBSC.Visibility == Visibility.Hidden)
                stackPanelBSC.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Builds the BSC voxel table by calling ObterDadosBSC_DI once per method, chosen by the
        /// "_OR_", "_NT_" or "_FV_" pattern. Each result maps a tissue name to an int count. Any
        /// exception, including the two consistency checks, is shown in a message box and leaves
        /// the grid as it was.
        /// </summary>
        private void buttonTabelaBSC_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string strPesquisa = "_OR_";
                string strMFP = "BSC";
                string strMFS = "BSC THICKNESS";

                SortedList<string, int> listSortOR = MainWindow.ObterDadosBSC_DI(listStrArquivoEntrada_DI, listStrNomesOrgaosInglesPortugues, strPesquisa, strMFP, strMFS, CStringMistas.cPontoEVirgula);

                strPesquisa = "_NT_";
                SortedList<string, int> listSortNT = MainWindow.ObterDadosBSC_DI(listStrArquivoEntrada_DI, listStrNomesOrgaosInglesPortugues, strPesquisa, strMFP, strMFS, CStringMistas.cPontoEVirgula);
                
                strPesquisa = "_FV_";
                SortedList<string, int> listSortFV = MainWindow.ObterDadosBSC_DI(listStrArquivoEntrada_DI, listStrNomesOrgaosInglesPortugues, strPesquisa, strMFP, strMFS, CStringMistas.cPontoEVirgula);

                // All three lists must have the same size, because the loop below joins rows by
                // position.
                if (!(listSortOR.Count == listSortNT.Count && listSortOR.Count == listSortFV.Count) || !(listSortNT.Count == listSortFV.Count))
                    throw new Exception("As listas com os tecidos BSC devem ter a mesma dimensão!!!");

                SortedList<string, int[]> listSortDadosTabela6 = new SortedList<string, int[]>();
                // SortedList keeps its keys ordered, so equal key sets line up index by index, and
                // a mismatch at any index means the sets differ. Each row stores the OR, NT and FV
                // counts in that order, and PreencheTabela depends on that order.
                for (int i = 0; i < listSortOR.Count; i++)
                {
                    if ( !(listSortOR.Keys[i].Equals(listSortNT.Keys[i]) && listSortOR.Keys[i].Equals(listSortFV.Keys[i])) || !(listSortNT.Keys[i].Equals(listSortFV.Keys[i])) )
                        throw new Exception("Problemas com os nomes em português dos tecidos BSC!!!");

                    listSortDadosTabela6.Add(listSortOR.Keys[i], new int[3] { listSortOR.Values[i], listSortNT.Values[i], listSortFV.Values[i] });
                }

                if (dataGridSaidaBSC6.ItemsSource != null) dataGridSaidaBSC6.ItemsSource = null;
                dataGridSaidaBSC6.ItemsSource = PreencheTabela(listSortDadosTabela6); 
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// The radio index within gridTipoGraficoCC is also the index into
        /// MainWindow.sortedListRotuloListaGraficos_EnumTipoGrafico.Values. The grid's children
        /// must therefore follow that list's key order, and any other child placed before them
        /// would shift the mapping.
        /// </summary>
        private void RadioButtonTipoGraficoCC_Checked(object sender, RoutedEventArgs e)
        {
            if (!(sender is RadioButton rb)) return;
            if (rb != null && rb.IsChecked == true)
            {
                for (int i = 0; i < gridTipoGraficoCC.Children.Count; i++)
                {
                    if (rb == gridTipoGraficoCC.Children[i] as RadioButton)
                    {
                        iTipoGraficoCC = i;
                        enumTipoGraficoCC = MainWindow.sortedListRotuloListaGraficos_EnumTipoGrafico.Values[i];
                        if (bDesenhar) CriaTabelasEGraficos(iTipoGraficoCC, iTipoGraficoCV, iCCGrafico);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Same index mapping as the CC handler, applied to gridTipoGraficoCV. This handler also
        /// skips the update while the MainWindow list is null.
        /// </summary>
        private void RadioButtonTipoGraficoCV_Checked(object sender, RoutedEventArgs e)
        {
            if (!(sender is RadioButton rb)) return;
            if (rb != null && rb.IsChecked == true && MainWindow.sortedListRotuloListaGraficos_EnumTipoGrafico != null)
            {
                for (int i = 0; i < gridTipoGraficoCV.Children.Count; i++)
                {
                    if (rb == gridTipoGraficoCV.Children[i] as RadioButton)
                    {
                        iTipoGraficoCV = i;
                        enumTipoGraficoCV = MainWindow.sortedListRotuloListaGraficos_EnumTipoGrafico.Values[i];
                        if (bDesenhar) CriaTabelasEGraficos(iTipoGraficoCC, iTipoGraficoCV, iCCGrafico);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// The index of the checked button in the grid of groupBoxGraficoCC becomes the column that
        /// ColecaoPontosGrafico reads for the CC chart. The first check also reveals
        /// stackPanelGraficos, which CriaTabelasEGraficos needs before it draws any chart.
        /// </summary>
        private void radioButtonGraficoCC_Checked(object sender, RoutedEventArgs e)
        {
            if (!(sender is RadioButton rbCC)) return;
            if (rbCC != null && rbCC.IsChecked == true)
            {
                Grid gridGraficoCC = groupBoxGraficoCC.Content as Grid;
                for (int i = 0; i < gridGraficoCC.Children.Count; i++)
                {
                    if (rbCC == gridGraficoCC.Children[i] as RadioButton)
                    {
                        iCCGrafico = i;
                        if(stackPanelGraficos != null)
                        {
                            if (stackPanelGraficos.Visibility == Visibility.Hidden)
                                stackPanelGraficos.Visibility = Visibility.Visible;

                            if (stackPanelGraficos.Visibility == Visibility.Visible && bDesenhar)
                                CriaTabelasEGraficos(iTipoGraficoCC, iTipoGraficoCV, iCCGrafico);
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Both combo handlers redraw only after drawing has been enabled by the tables button.
        /// </summary>
        private void comboBoxOrgaoFonte_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (bDesenhar) CriaTabelasEGraficos(iTipoGraficoCC, iTipoGraficoCV, iCCGrafico);
        }

        private void comboBoxOrgaoAlvo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (bDesenhar) CriaTabelasEGraficos(iTipoGraficoCC, iTipoGraficoCV, iCCGrafico);
        }
        #endregion

        #region Criador de Tabelas e Gráficos da Dosimetria Interna

        /// <summary>
        /// Redraws the tables and charts for the current source and target. Chart types come from
        /// the enumTipoGraficoCC and enumTipoGraficoCV fields, and iCC selects the column for the
        /// CC chart.
        /// </summary>
        void CriaTabelasEGraficos(int iTipoGrafCC, int iTipoGrafCV, int iCC)
        {
            #region Busca do Nome do Orgão em Inglês no Arquivo de Dose Gerado
            string strOrgaoFonte = null, strOrgaoFonteIngles = null;

            strOrgaoFonte = comboBoxOrgaosFontes.SelectedValue as string;

            // The main-list scan matches by substring and passes the entry and ";" plus the
            // Portuguese name to StrSubtracao. The additional-list scan then always runs and, on
            // an exact match of field 2, overwrites the result with field 0, so the additional
            // list wins when both lists match.
            for (int i = 0; i < listStrNomesOrgaosInglesPortugues.Count; i++)
            {
                if (listStrNomesOrgaosInglesPortugues[i].Contains(strOrgaoFonte))
                {
                    strOrgaoFonteIngles = CStringWF.StrSubtracao(listStrNomesOrgaosInglesPortugues[i], ";"+strOrgaoFonte);
                    break;
                }
            }
            for (int i = 0; i < listStrNomesOrgaosAdicionaisInglesInInglesOutPortugues.Count; i++)
            {
                string[] vetStr = listStrNomesOrgaosAdicionaisInglesInInglesOutPortugues[i].Split(CStringMistas.cPontoEVirgula);

                if (vetStr[2].Equals(strOrgaoFonte))
                {
                    strOrgaoFonteIngles = vetStr[0];
                    break;
                }
            }
            #endregion

            #region Busca do Nome do Orgão em Inglês no Arquivo de Dose Gerado
            string strOrgaoAlvo = null, strOrgaoAlvoIngles = null;

            strOrgaoAlvo = comboBoxOrgaosALvos.SelectedValue as string;

            // Targets are looked up only in the main list, as in the constructor. If no entry
            // matches, strOrgaoAlvoIngles is still null when it reaches ObterDados_DI.
            for (int i = 0; i < listStrNomesOrgaosInglesPortugues.Count; i++)
            {
                if (listStrNomesOrgaosInglesPortugues[i].Contains(strOrgaoAlvo))
                {
                    strOrgaoAlvoIngles = CStringWF.StrSubtracao(listStrNomesOrgaosInglesPortugues[i], ";"+strOrgaoAlvo);
                    break;
                }
            }
            #endregion

            #region Obtenção DOS VALORES DE DOSE DOS ARQUIVOS DE SAÍDA
            // Fetches one sorted data set per method code. Each double[] holds the columns the
            // charts select by index: iCC for the CC chart and 4 for the CV chart.
            string strMC = "OR";
            SortedList<double, double[]> listSort_OR = MainWindow.ObterDados_DI(listStrArquivoEntrada_DI, strMC, strOrgaoFonteIngles, strOrgaoAlvoIngles, strMCE, strSeparador);

            strMC = "NT";
            SortedList<double, double[]> listSort_NT = MainWindow.ObterDados_DI(listStrArquivoEntrada_DI, strMC, strOrgaoFonteIngles, strOrgaoAlvoIngles, strMCE, strSeparador);

            strMC = "FV";
            SortedList<double, double[]> listSort_FV = MainWindow.ObterDados_DI(listStrArquivoEntrada_DI, strMC, strOrgaoFonteIngles, strOrgaoAlvoIngles, strMCE, strSeparador);
            #endregion

            #region Monta visibilidade (stackPanelTabelas) 
            // The tables are revealed on the first draw and stay visible after that.
            if (stackPanelTabelas.Visibility == Visibility.Hidden)
                stackPanelTabelas.Visibility = Visibility.Visible;
            #endregion

            #region Carga das Tabelas OR, NT e FV
            // Each title reads "<strMCE>_<method>: source → target". These grids use
            // MainWindow.PreencheTabela; the local PreencheTabela serves only the integer BSC
            // table.
            textBlockTabelaOR.Text = string.Format("{0}_{1}: {2} → {3}", strMCE, "OR", strOrgaoFonte, strOrgaoAlvo);
            if (dataGridSaida6OR.ItemsSource != null) dataGridSaida6OR.ItemsSource = null;
            dataGridSaida6OR.ItemsSource = MainWindow.PreencheTabela(listSort_OR);

            textBlockTabelaNT.Text = string.Format("{0}_{1}: {2} → {3}", strMCE, "NT", strOrgaoFonte, strOrgaoAlvo);
            if (dataGridSaida6NT.ItemsSource != null) dataGridSaida6NT.ItemsSource = null;
            dataGridSaida6NT.ItemsSource = MainWindow.PreencheTabela(listSort_NT);

            textBlockTabelaFV.Text = string.Format("{0}_{1}: {2} → {3}", strMCE, "FV", strOrgaoFonte, strOrgaoAlvo);
            if (dataGridSaida6FV.ItemsSource != null) dataGridSaida6FV.ItemsSource = null;
            dataGridSaida6FV.ItemsSource = MainWindow.PreencheTabela(listSort_FV);
            #endregion

            #region Desenha os Gráficos CC e CV
            // Charts are drawn only after a CC graph radio button has made stackPanelGraficos
            // visible. Until then, a redraw refreshes the tables only.
            if (stackPanelGraficos.Visibility == Visibility.Visible)
            {
                CPointCollection gc_OR = CChartWPF.ColecaoPontosGrafico(iCC, listSort_OR);
                CPointCollection gc_NT = CChartWPF.ColecaoPontosGrafico(iCC, listSort_NT);
                CPointCollection gc_FV = CChartWPF.ColecaoPontosGrafico(iCC, listSort_FV);

                textBlockTituloCC.Text = string.Format("Fonte: {0} → Alvo: {1}", strOrgaoFonte, strOrgaoAlvo);

                string strRotuloCC = string.Empty;
                // The CC axis label is the text of the radio button at index iCC, so the button
                // order must match the column order.
                Grid gridGraficoCC = groupBoxGraficoCC.Content as Grid;
                for (int i = 0; i < gridGraficoCC.Children.Count; i++)
                {
                    if (iCC == i)
                    {
                        strRotuloCC = (gridGraficoCC.Children[i] as RadioButton).Content as string;
                        break;
                    }
                }
                string strRotuloRealC1Chart = "Energia (keV)";
                CSzs3D szs3D = new CSzs3D("OR", "NT", "FV");
                MainWindow.CriaEExibeEmGridC1Chart(gridChartCC, gc_OR, gc_NT, gc_FV, new CSzs2D(strRotuloRealC1Chart, strRotuloCC), szs3D, EnumTemasMicrosoft.Glacier, enumTipoGraficoCC);

                // The CV chart always plots column 4, labelled as the coefficient of variation in
                // percent. It shares the x label with the CC chart but uses its own theme and
                // chart type.
                gc_OR = CChartWPF.ColecaoPontosGrafico(4, listSort_OR);
                gc_NT = CChartWPF.ColecaoPontosGrafico(4, listSort_NT);
                gc_FV = CChartWPF.ColecaoPontosGrafico(4, listSort_FV);

                textBlockTituloCV.Text = string.Format("Fonte: {0} → Alvo: {1}", strOrgaoFonte, strOrgaoAlvo);

                strRotuloCC = "Coeficiente de Variância (%)";
                MainWindow.CriaEExibeEmGridC1Chart(gridChartCV, gc_OR, gc_NT, gc_FV, new CSzs2D(strRotuloRealC1Chart, strRotuloCC), szs3D, EnumTemasMicrosoft.SemiBold, enumTipoGraficoCV);
            }
            #endregion
        }

        /// <summary>
        /// Preenche o dataGrid com o número de voxels dos tecidos BSC
        /// </summary>
        /// <param name="sortedListDadosTabela4"> chave: tecido, [0]: NVOXELS OR int, [1]: NVOXELS NT int, [2]: NVOXELS FV int </param>
        /// <returns></returns>
        private List<CLinha6> PreencheTabela(SortedList<string, int[]> sortedListDadosTabela4)
        {
            // The first row carries the column headers as ordinary data. For each tissue the
            // counts are widened to double and printed in ToString's default format, and the two
            // error columns are formatted with CStringMistas.StrFn(2).
            List<CLinha6> list6Linhas = new List<CLinha6>() { new CLinha6() { Str1 = "TECIDOS", Str2 = "NVOXELS OR", Str3 = "NVOXELS NT", Str4 = "ER_NT_OR(%)", Str5 = "NVOXELS FV", Str6 = "ER_FV_OR(%)" } };

            string k, s0 = null, s1, s2, strNT, strFV;
            double vlr_0, vlr_1, vlr_2, erroRelativo;
            for (int i=0; i<sortedListDadosTabela4.Count; i++)
            {
                k = sortedListDadosTabela4.Keys[i];

                vlr_0 = sortedListDadosTabela4.Values[i][0];
                s0 = vlr_0.ToString();

                vlr_1 = sortedListDadosTabela4.Values[i][1];
                s1 = vlr_1.ToString();
                // OR (index 0) is the reference for both comparisons, matching the ER_NT_OR and
                // ER_FV_OR headers.
                erroRelativo = CEstatistica.ErroRelativo(vlr_1, vlr_0);
                strNT = erroRelativo.ToString(CStringMistas.StrFn(2));

                vlr_2 = sortedListDadosTabela4.Values[i][2];
                s2 = vlr_2.ToString();
                erroRelativo = CEstatistica.ErroRelativo(vlr_2, vlr_0);
                strFV = erroRelativo.ToString(CStringMistas.StrFn(2));

                list6Linhas.Add(new CLinha6() { Str1 = k, Str2 = s0, Str3 = s1, Str4 = strNT, Str5 = s2, Str6 = strFV });
            }

            return list6Linhas;
        }

        #endregion
    }
}
