/*
 * Shows internal-dosimetry results for a chosen source organ and target organ, comparing the OR
 * and NT data sets side by side in two tables and two charts, plus a BSC tissue voxel-count table.
 * The constructor reads the CDados input lines to build the source-organ list, translates English
 * organ names to Portuguese through the two semicolon-separated name lists, and fills both combo
 * boxes. Nothing is drawn until the CC button sets bDesenhar; from then on every combo,
 * radio-button or chart-type change calls CriaTabelasEGraficos, which maps the Portuguese
 * selections back to English and fetches the data through MainWindow helpers.
 */
using QualaLor;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace MonteCarlo
{
    /// <summary>
    /// Interação lógica para DosimetriaInterna_OR_NT.xaml
    /// </summary>
    public partial class DosimetriaInterna_OR_NT : Window
    {
        /// <summary>
        /// Gate for every redraw handler: stays false until CuttonTabelasCC_Click runs, so the
        /// combo selections made in the constructor and any early Checked events draw nothing.
        /// </summary>
        private bool bDesenhar = false;
        /// <summary>
        /// Set after a chart image is saved and cleared by GridCharts_LayoutUpdated, which then
        /// forces one re-layout of the window.
        /// </summary>
        private bool bAtualizarLayout;
        /// <summary>
        /// Index of the checked radio button in groupBoxGraficoCC's grid; passed to
        /// CChartWPF.ColecaoPontosGrafico as the data column for the first chart and used to pick
        /// that chart's axis label.
        /// </summary>
        private int iCCGrafico;
        /// <summary>
        /// Indices of the checked chart-type radio buttons; the charts themselves are drawn from
        /// the matching enum fields below.
        /// </summary>
        private int iTipoGraficoCC, iTipoGraficoCV;
        private EnumTipoGrafico enumTipoGraficoCC, enumTipoGraficoCV;

        /// <summary>
        /// Decimal separator of the current culture, passed to MainWindow.ObterDados_DI with the
        /// input lines.
        /// </summary>
        private readonly string strSeparador;
        private readonly string strMCE;
        private readonly CDados cdados = new CDados();
        private readonly CListString listStrNomesOrgaosInglesPortugues;
        private readonly CListString listStrNomesOrgaosAdicionaisInglesInInglesOutPortugues;
        /// <summary>
        /// Raw input lines from cdados.listStrCDados_DI, scanned for source organs here and handed
        /// to the MainWindow data readers.
        /// </summary>
        private readonly CListString listStrArquivoEntrada;

        public DosimetriaInterna_OR_NT(string strMCE, CListString listStrNomesOrgaosInglesPortugues, CListString listStrNomesOrgaosAdicionaisInglesInInglesOutPortugues)
        {
            InitializeComponent();
            Width = 0.95 * SystemParameters.FullPrimaryScreenWidth;
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            this.strMCE = strMCE;
            strSeparador = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            stackPanelTabelas.Visibility = Visibility.Hidden;
            gridCharts.Visibility = Visibility.Hidden;
            groupBoxGraficoCC.Visibility = Visibility.Hidden;
            stackPanelBSC.Visibility = Visibility.Hidden;
            listStrArquivoEntrada = cdados.listStrCDados_DI;
            this.listStrNomesOrgaosInglesPortugues = listStrNomesOrgaosInglesPortugues;
            this.listStrNomesOrgaosAdicionaisInglesInInglesOutPortugues = listStrNomesOrgaosAdicionaisInglesInInglesOutPortugues;
            // Lendo os orgãos
            string strOrgao;
            // Marker of lines that name a source organ; the organ name is the text after the colon
            // and before "BSC".
            string strOrgaoComecoAnterior = "INTERNAL EXPOSURE, SOURCE ORGAN:";
            string[] strAuxiliar;
            int indMatchBSC;
            CListString listOrgaosFonte = new CListString();

            for (int i = 0; i < listStrArquivoEntrada.Count; i++)
            {
                if (!string.IsNullOrEmpty(listStrArquivoEntrada[i]))
                    if (listStrArquivoEntrada[i].Contains(strOrgaoComecoAnterior))
                    {
                        // Only the second piece of the split is used, so the organ text must sit
                        // right after the first colon.
                        strAuxiliar = listStrArquivoEntrada[i].Split(':');
                        // The text after the colon must contain "BSC" with at least one character
                        // before it, or the Substring length below is negative and throws.
                        indMatchBSC = strAuxiliar[1].IndexOf("BSC");
                        strOrgao = CStringMistas.StrComApenasUmEspaco(strAuxiliar[1].Substring(0, indMatchBSC - 1));
                        // Adds the organ only if no existing entry equals it: the loop breaks on a
                        // match, and only reaching the last index without one adds it; e.g. with
                        // {A, B}, C is added at k = 1 while B stops at k = 1 with no add.
                        if (listOrgaosFonte.Count > 0)
                            for (int k = 0; k < listOrgaosFonte.Count; k++)
                            {
                                if (strOrgao.Equals(listOrgaosFonte[k]))
                                    break;
                                else if (k == listOrgaosFonte.Count - 1)
                                    listOrgaosFonte.Add(strOrgao);
                            }
                        else
                            listOrgaosFonte.Add(strOrgao);
                    }
            }
            CListString listOrgaoFontePortugues = new CListString();
            // Translates each English source organ: the main list's entries are
            // "English;Portuguese", the extra list's are "English;English;Portuguese".
            for (int i = 0; i < listOrgaosFonte.Count; i++)
            {
                for (int k = 0; k < this.listStrNomesOrgaosInglesPortugues.Count; k++)
                {
                    strAuxiliar = this.listStrNomesOrgaosInglesPortugues[k].Split(CStringMistas.cPontoEVirgula);
                    if (strAuxiliar[0].Equals(listOrgaosFonte[i]))
                    {
                        listOrgaoFontePortugues.Add(strAuxiliar[1]);
                        break;
                    }                        
                    else if (k == this.listStrNomesOrgaosInglesPortugues.Count - 1)
                    {
                        for (int j = 0; j < this.listStrNomesOrgaosAdicionaisInglesInInglesOutPortugues.Count; j++)
                        {
                            strAuxiliar = this.listStrNomesOrgaosAdicionaisInglesInInglesOutPortugues[j].Split(CStringMistas.cPontoEVirgula);

                            if (strAuxiliar[0].Equals(listOrgaosFonte[i]))
                            {
                                listOrgaoFontePortugues.Add(strAuxiliar[2]);
                                break;
                            }
                        }
                    }
                }
            }

            listOrgaoFontePortugues.Sort();
            comboBoxOrgaosFontes.ItemsSource = listOrgaoFontePortugues;
            // Next(0, Count) returns an index in [0, Count), so a random source organ starts
            // selected; this needs the list to have at least one item.
            comboBoxOrgaosFontes.Text = (comboBoxOrgaosFontes.Items[CGNA.randNativo.Next(0, comboBoxOrgaosFontes.Items.Count)] as string);


            // Lista dos Órgãos Alvo

            CListString listOrgaosAlvo = new CListString();
            // Every main-list entry except the last three becomes a target organ, shown by its
            // Portuguese name.
            for (int k = 0; k < this.listStrNomesOrgaosInglesPortugues.Count - 3; k++)
            {
                strAuxiliar = this.listStrNomesOrgaosInglesPortugues[k].Split(CStringMistas.cPontoEVirgula);
                listOrgaosAlvo.Add(strAuxiliar[1]);
            }
            listOrgaosAlvo.Sort();
            comboBoxOrgaosALvos.ItemsSource = listOrgaosAlvo;
            comboBoxOrgaosALvos.Text = (comboBoxOrgaosALvos.Items[CGNA.randNativo.Next(0, comboBoxOrgaosALvos.Items.Count)] as string);

            // O Primeiro iCCGrafico do RadioButton é "MeV";
            iCCGrafico = 0;

            /* O tipo de gráfico da Energia nos eixos X e Y é o "Gráfico de Dispersão",
            * que é o de índice 3 entre os tipos de gráfico no arquivo "QualaLor.dll"  */
            iTipoGraficoCC = iTipoGraficoCV = 3;

            // O enum correspondente ao tipo de gráfico com índice 3 é EnumTipoGrafico.XY_SCATTER_PLOT.
            enumTipoGraficoCC = EnumTipoGrafico.XY_SCATTER_PLOT;
            enumTipoGraficoCV = EnumTipoGrafico.XY_SCATTER_PLOT;
        }

        /// <summary>
        /// Tag 0 or 1 saves the OR/NT chart area as PNG, tag 2 closes this window, tag 3 also ends
        /// the application; a Button sender closes this and the main window instead.
        /// </summary>
        private void MenuItemContextMenu_Click(object sender, RoutedEventArgs e)
        {
            if (sender is MenuItem)
            {
                MenuItem menuItem = sender as MenuItem;
                int indTag = Convert.ToInt32(menuItem.Tag);
                if (indTag < 2)
                {
                    // Salvando a imagem do controle
                    if (indTag == 0)
                        CForm.SalvaImagemDeControlePNG(gridChartCompleto_CC);
                    else
                        CForm.SalvaImagemDeControlePNG(gridChartCompleto_CV);

                    // Saving the image can leave the charts laid out wrongly, so the next
                    // LayoutUpdated forces a redraw of the window.
                    bAtualizarLayout = true;
                }
                else
                {
                    Close();
                    if (indTag == 3) System.Windows.Application.Current.Shutdown();
                }
            }
            else if (sender is Button) CControlesWPF.FechaJanelasSecundariaEPrincipalWPF(this);
        }

        /// <summary>
        /// Runs on every layout pass; the flag is cleared before the maximize/normal toggle,
        /// because that toggle triggers new layout passes that would otherwise repeat it endlessly.
        /// </summary>
        private void GridCharts_LayoutUpdated(object sender, EventArgs e)
        {
            if (bDesenhar && bAtualizarLayout)
            {
                bAtualizarLayout = false;
                WindowState = WindowState.Maximized;
                WindowState = WindowState.Normal;
            }
        }

        /// <summary>
        /// Redraws only after the CC button has enabled drawing; changes made while the combo boxes
        /// are filled in the constructor are ignored.
        /// </summary>
        private void ComboBoxOrgaoFonte_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (bDesenhar)
                CriaTabelasEGraficos(iTipoGraficoCC, iTipoGraficoCV, iCCGrafico, strMCE);
        }

        private void ComboBoxOrgaoAlvo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (bDesenhar)
                CriaTabelasEGraficos(iTipoGraficoCC, iTipoGraficoCV, iCCGrafico, strMCE);
        }

        /// <summary>
        /// First press reveals the chart-column group, turns drawing on and draws the tables;
        /// charts stay hidden until a CC radio button is checked.
        /// </summary>
        private void CuttonTabelasCC_Click(object sender, RoutedEventArgs e)
        {
            if (groupBoxGraficoCC.Visibility == Visibility.Hidden)
                groupBoxGraficoCC.Visibility = Visibility.Visible;

            bDesenhar = true;
            CriaTabelasEGraficos(iTipoGraficoCC, iTipoGraficoCV, iCCGrafico, strMCE);

            if (stackPanelBSC.Visibility == Visibility.Hidden)
                stackPanelBSC.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// The button's position among the grid's children becomes the chart data column, so every
        /// child of that grid must be a RadioButton, in the order of the columns.
        /// </summary>
        private void RadioButtonGraficoCC_Checked(object sender, RoutedEventArgs e)
        {
            RadioButton radioButton = sender as RadioButton;

            if (radioButton.IsChecked == true)
            {
                Grid gridCC = groupBoxGraficoCC.Content as Grid;
                for (int i = 0; i < gridCC.Children.Count; i++)
                    if (radioButton == (RadioButton)gridCC.Children[i])
                    {
                        iCCGrafico = i;
                        // Checked can fire while the XAML is still loading, before gridCharts is
                        // assigned, hence the null check.
                        if (gridCharts != null)
                        {
                            if (gridCharts.Visibility == Visibility.Hidden)
                                gridCharts.Visibility = Visibility.Visible;

                            // Checking any CC column makes the chart grid visible, and charts are
                            // then drawn whenever drawing is enabled.
                            if (gridCharts.Visibility == Visibility.Visible && bDesenhar)
                                CriaTabelasEGraficos(iTipoGraficoCC, iTipoGraficoCV, iCCGrafico, strMCE);
                        }
                        break;
                    }
            }
        }

        /// <summary>
        /// Builds the BSC table: voxel counts per tissue for OR and NT, keyed by Portuguese tissue
        /// name.
        /// </summary>
        private void ButtonTabelaBSC_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                SortedList<string, int> sortedListDadosOR_3Col = MainWindow.ObterDadosBSC_DI(listStrArquivoEntrada, listStrNomesOrgaosInglesPortugues, "_OR_", "BSC", "BSC THICKNESS", CStringMistas.cPontoEVirgula);
                SortedList<string, int> sortedListDadosNT_3Col = MainWindow.ObterDadosBSC_DI(listStrArquivoEntrada, listStrNomesOrgaosInglesPortugues, "_NT_", "BSC", "BSC THICKNESS", CStringMistas.cPontoEVirgula);

                // Both sorted lists must hold the same tissues; with equal counts and keys sorted,
                // comparing keys position by position checks that the name sets match.
                if (sortedListDadosOR_3Col.Count != sortedListDadosNT_3Col.Count)
                    throw new Exception("As listas com os tecidos BSC devem ter a mesma dimensão!!!");

                SortedList<string, int[]> sortedListDadosORNT_3Col = new SortedList<string, int[]>();

                for (int i = 0; i < sortedListDadosOR_3Col.Count; i++)
                {
                    if (!sortedListDadosOR_3Col.Keys[i].Equals(sortedListDadosNT_3Col.Keys[i]))
                        throw new Exception("Problemas com os nomes em português dos tecidos BSC!!!");

                    // Each tissue row holds {OR count, NT count}, in that order, as PreencheTabela
                    // expects.
                    sortedListDadosORNT_3Col.Add(sortedListDadosOR_3Col.Keys[i], new int[] { sortedListDadosOR_3Col.Values[i], sortedListDadosNT_3Col.Values[i] });

                }

                // ItemsSource is cleared before a new list is assigned so the grid rebuilds its
                // rows.
                if (dataGridSaidaBSC3.ItemsSource != null)
                    dataGridSaidaBSC3.ItemsSource = null;
                dataGridSaidaBSC3.ItemsSource = PreencheTabela(sortedListDadosORNT_3Col);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// The position of the button in gridTipoGraficoCC selects the chart type from the shared
        /// MainWindow list, so the radio buttons must follow that list's order.
        /// </summary>
        private void RadioButtonTipoGraficoCC_Checked(object sender, RoutedEventArgs e)
        {
            RadioButton radioButton = sender as RadioButton;
            if (radioButton.IsChecked == true)
            {
                for (int i = 0; i < gridTipoGraficoCC.Children.Count; i++)
                    if (radioButton == (RadioButton)gridTipoGraficoCC.Children[i])
                    {
                        iTipoGraficoCC = i;
                        enumTipoGraficoCC = MainWindow.sortedListRotuloListaGraficos_EnumTipoGrafico.Values[i];
                        if (bDesenhar)
                            CriaTabelasEGraficos(iTipoGraficoCC, iTipoGraficoCV, iCCGrafico, strMCE);
                        break;
                    }
            }
        }

        private void RadioButtonTipoGraficoCV_Checked(object sender, RoutedEventArgs e)
        {
            RadioButton radioButton = sender as RadioButton;
            // Unlike the CC handler, this one waits until the MainWindow chart-type list exists
            // before indexing it.
            if (radioButton.IsChecked == true && MainWindow.sortedListRotuloListaGraficos_EnumTipoGrafico != null)
            {
                for (int i = 0; i < gridTipoGraficoCV.Children.Count; i++)
                    if (radioButton == (RadioButton)gridTipoGraficoCV.Children[i])
                    {
                        iTipoGraficoCV = i;
                        enumTipoGraficoCV = MainWindow.sortedListRotuloListaGraficos_EnumTipoGrafico.Values[i];
                        if (bDesenhar)
                            CriaTabelasEGraficos(iTipoGraficoCC, iTipoGraficoCV, iCCGrafico, strMCE);
                        break;
                    }
            }
        }

        /// <summary>
        /// The two chart-type indices are passed in, but the charts are drawn with
        /// enumTipoGraficoCC and enumTipoGraficoCV.
        /// </summary>
        private void CriaTabelasEGraficos(int iTipoGrafCC, int iTipoGrafCV, int iCC, string strMCEAtual)
        {
            /*********************** Preenchendo Tabelas **************************/

            string orgaoFonte = null;
            string orgaoFonteAtual = comboBoxOrgaosFontes.SelectedValue as string;
            // Maps the Portuguese source name back to English: the first main-list entry that
            // contains it is passed with ";" plus the name to CStringWF.StrSubtracao; Contains
            // matches substrings, so a name that is part of an earlier entry can hit that entry.
            for (int i = 0; i < listStrNomesOrgaosInglesPortugues.Count; i++)
                if (listStrNomesOrgaosInglesPortugues[i].Contains(orgaoFonteAtual))
                {
                    orgaoFonte = CStringWF.StrSubtracao(listStrNomesOrgaosInglesPortugues[i], ";" + orgaoFonteAtual);
                    break;
                }

            // An exact match on the extra list's Portuguese field overrides the main-list result.
            for (int i = 0; i < listStrNomesOrgaosAdicionaisInglesInInglesOutPortugues.Count; i++)
            {
                string[] vetorString = listStrNomesOrgaosAdicionaisInglesInInglesOutPortugues[i].Split(CStringMistas.cPontoEVirgula);
                if (vetorString[2].Equals(orgaoFonteAtual))
                {
                    orgaoFonte = vetorString[0];
                    break;
                }
            }

            // Target names come only from the main list, as in the constructor, so only that list
            // is searched.
            string orgaoAlvo = null;
            string orgaoAlvoAtual = comboBoxOrgaosALvos.SelectedValue as string;
            for (int i = 0; i < listStrNomesOrgaosInglesPortugues.Count; i++)
                if (listStrNomesOrgaosInglesPortugues[i].Contains(orgaoAlvoAtual))
                {
                    orgaoAlvo = CStringWF.StrSubtracao(listStrNomesOrgaosInglesPortugues[i], ";" + orgaoAlvoAtual);
                    break;
                }

            /*********************** Preenchendo Tabelas **************************/

            SortedList<double, double[]> sortedListOR = MainWindow.ObterDados_DI(listStrArquivoEntrada, "OR", orgaoFonte, orgaoAlvo, strMCE, strSeparador);
            // Same source, target, MCE and separator for both sets; only the "OR"/"NT" selector
            // differs.
            SortedList<double, double[]> sortedListNT = MainWindow.ObterDados_DI(listStrArquivoEntrada, "NT", orgaoFonte, orgaoAlvo, strMCE, strSeparador);

            if (stackPanelTabelas.Visibility == Visibility.Hidden)
                stackPanelTabelas.Visibility = Visibility.Visible;

            // OR
            textBlockTabelaOR.Text = string.Format("{0}_OR: {1} → {2}", strMCE, orgaoFonteAtual, orgaoAlvoAtual);
            // Resetting ItemsSource first forces each grid to rebuild its rows.
            if (dataGridSaida6OR.ItemsSource != null)
                dataGridSaida6OR.ItemsSource = null;
            dataGridSaida6OR.ItemsSource = MainWindow.PreencheTabela(sortedListOR);

            // NT
            textBlockTabelaNT.Text = string.Format("{0}_NT: {1} → {2}", strMCE, orgaoFonteAtual, orgaoAlvoAtual);
            if (dataGridSaida6NT.ItemsSource != null)
                dataGridSaida6NT.ItemsSource = null;
            dataGridSaida6NT.ItemsSource = MainWindow.PreencheTabela(sortedListNT);

            // Gráficos   
            if (gridCharts.Visibility == Visibility.Visible)
            {
                /********************* Confecção Gráfico Energia x Razão de Erro **********************/

                // OR
                CPointCollection pointCollectionOR = CChartWPF.ColecaoPontosGrafico(iCC, sortedListOR);

                // NT
                CPointCollection pointCollectionNT = CChartWPF.ColecaoPontosGrafico(iCC, sortedListNT);

                // First chart: the column chosen by iCC for OR and NT, labelled with the checked
                // radio button's text and energy in keV.
                textBlockTituloCC.Text = string.Format("MCE: {0}; Fonte: {1} → Alvo: {2}", strMCEAtual, orgaoFonteAtual, orgaoAlvoAtual);
                string strXAxisFormatadoCC = string.Empty;
                Grid gridCC2 = groupBoxGraficoCC.Content as Grid;
                // Copies the label of the radio button at index iCC.
                for (int i = 0; i < gridCC2.Children.Count; i++)
                    if (iCC == i)
                    {
                        strXAxisFormatadoCC = (gridCC2.Children[i] as RadioButton).Content as string;
                        break;
                    }
                string strYAxisFormatadoCC = "Energia (keV)";

                CSzs2D szs2D_OR_NT = new CSzs2D("OR", "NT");
                // The axis pair is built as (Y label, X label), and the two curves are named OR
                // and NT.
                MainWindow.CriaEExibeEmGridC1Chart(gridChartCC, pointCollectionOR, pointCollectionNT, new CSzs2D(strYAxisFormatadoCC, strXAxisFormatadoCC), szs2D_OR_NT, EnumTemasMicrosoft.Estilo4, enumTipoGraficoCC);

                /***************************************************************************************/

                /********************* Confecção Gráfico Energia x Desvio Padrão Relativo **********************/
                // OR
                pointCollectionOR = CChartWPF.ColecaoPontosGrafico(4, sortedListOR);

                // NT
                pointCollectionNT = CChartWPF.ColecaoPontosGrafico(4, sortedListNT);

                // Gráficos
                textBlockTituloCV.Text = string.Format("MCE: {0}; Fonte: {1} → Alvo: {2}", strMCEAtual, orgaoFonteAtual, orgaoAlvoAtual);
                strXAxisFormatadoCC = "Coeficiente de Variância (%)";

                // Same energy label and curve names as the first chart, with its own theme and the
                // CV chart type.
                MainWindow.CriaEExibeEmGridC1Chart(gridChartCV, pointCollectionOR, pointCollectionNT, new CSzs2D(strYAxisFormatadoCC, strXAxisFormatadoCC), szs2D_OR_NT, EnumTemasMicrosoft.Estilo7, enumTipoGraficoCV);

                /***************************************************************************************/
            }
        }

        /// <summary>
        /// Returns the BSC table rows; the first row carries the column titles as data.
        /// </summary>
        private List<CLinha4> PreencheTabela(SortedList<string, int[]> sortedListDadosTabela4)
        {
            List<CLinha4> listLinha = new List<CLinha4>()
            {                                
                new CLinha4(){ Str1 = "TECIDOS", Str2 = "NVOXELS OR", Str3 = "NVOXELS NT", Str4="ER_NT_OR(%)" }
            };

            // For each tissue: name, OR count, NT count and CEstatistica.ErroRelativo(NT, OR) with
            // three decimals, e.g. 2.5 is shown as "2.500".
            string str1, str2, str3, str4;
            double d, Ener_OR, Ener_NT;
            for (int i = 0; i < sortedListDadosTabela4.Count; i++)
            {
                str1 = sortedListDadosTabela4.Keys[i];
                // Counts are widened to double; whole values print without decimals, so 1200 is
                // shown as "1200".
                Ener_OR = sortedListDadosTabela4.Values[i][0];
                Ener_NT = sortedListDadosTabela4.Values[i][1];

                str2 = Ener_OR.ToString();
                str3 = Ener_NT.ToString();
                d = CEstatistica.ErroRelativo(Ener_NT, Ener_OR);
                str4 = d.ToString("F3");
                listLinha.Add(new CLinha4() { Str1 = str1, Str2 = str2, Str3 = str3, Str4 = str4 });                
            }

            return listLinha;
        }
    }
}
