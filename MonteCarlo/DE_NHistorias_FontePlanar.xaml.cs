/*
 * Shows, for a planar source, how the dose results change with the number of histories, comparing
 * the OR_DISK run (labelled EXP) with the NT_DISK run in two tables and up to four charts. Radio
 * buttons set the dosimetry kind and the chart styles into fields, and the combo box picks a
 * position. The button with Tag 0 reveals the panels, sets bDesenhar and draws through
 * CriaTabelasEGraficos. After that, every selection, combo box or resize handler redraws
 * everything from the stored fields. Before it, those handlers only record the choice.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.DataVisualization.Charting;
using System.Windows.Controls.Primitives;
using C1.WPF.C1Chart;

using QualaLor;

namespace MonteCarlo
{
    /// <summary>
    /// Code behind for DE_NHistorias_FontePlanar window
    /// </summary>
    public partial class DE_NHistorias_FontePlanar : Window
    {
        /// <summary>
        /// Both chart styles start at 1, the "Pontos" radio button, until a chart-type radio
        /// button is checked.
        /// </summary>
        private int iTipoGraficoCC;
        /// <summary>
        /// Index into MainWindow.sortedListRotuloListaGraficos_EnumTipoGrafico.Values for the CV
        /// and FQ charts; iTipoGraficoCC does the same for the CC and t charts.
        /// </summary>
        private int iTipoGraficoCV;

        /// <summary>
        /// Tag of the checked dosimetry radio button: 0 uses the combo box position, 1 the phantom
        /// depth, other values out of field. It also indexes
        /// MainWindow.sortedListRotuloBotao_EnumDosimetriaExterna.
        /// </summary>
        private int iTipoDosimetria;

        /// <summary>
        /// False until the Tag 0 button is first clicked, then never reset, so later selection and
        /// size changes redraw at once instead of only storing the choice.
        /// </summary>
        private bool bDesenhar = false;
        private readonly string strSeparador;
        /// <summary>
        /// Passed to every LeitorTabelas.ObterDadosNHistorias call together with the key OR_DISK or
        /// NT_DISK, which picks the run.
        /// </summary>
        private readonly CListString listStrArquivoEntrada_DE;

        public DE_NHistorias_FontePlanar()
        {
            this.InitializeComponent();

            iTipoGraficoCC = iTipoGraficoCV = 1;

            // o separador dos itens (pode ser "." ou ",")
            strSeparador = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;

            // The combo box and the compute button appear once a dosimetry radio button is
            // checked; the three panels appear on the first Tag 0 button click.
            comboBoxOrgaos.Visibility = System.Windows.Visibility.Hidden;
            buttonCalcularGraficos.Visibility = System.Windows.Visibility.Hidden;
            stackPanelTabelas.Visibility = System.Windows.Visibility.Hidden;
            stackPanelGraficosCCeCV.Visibility = System.Windows.Visibility.Hidden;
            stackPanelGraficosTQ.Visibility = System.Windows.Visibility.Hidden;

            listStrArquivoEntrada_DE = CListString.ToCListString("Chave:", new string[] { "OR_DISK", "NT_DISK" }, false);
        }

        /// <summary>
        /// Shared by context-menu items and buttons, dispatching on sender type and Tag. Menu Tags
        /// 0 to 3 save a PNG of the CC, CV, T or Q area; 4 closes this window and 5 also shuts the
        /// application down. Button Tag 0 shows the panels and draws; any other Tag closes the
        /// secondary and main windows.
        /// </summary>
        private void MenuItemContextMenuButton_Click(object sender, RoutedEventArgs e)
        {
            if (sender is MenuItem)
            {
                int iTag = Convert.ToInt32((sender as MenuItem).Tag);

                if (iTag < 4)
                {
                    // The target name is asked for once, before the Tag picks which control is
                    // captured.
                    string strMensagem = CBitmap.ObtemNomeCompletoArquivoBMP_Save(EnumImageFormat.ePNG, "Salvar Imagem PNG Como...");
                    if (iTag == 0)
                        CForm.SalvaImagemDeControlePNG(stackPanelChartCC, strMensagem);
                    else if (iTag == 1)
                        CForm.SalvaImagemDeControlePNG(stackPanelChartCV, strMensagem);
                    else if (iTag == 2)
                        CForm.SalvaImagemDeControlePNG(borderT, strMensagem);
                    else if (iTag == 3)
                        CForm.SalvaImagemDeControlePNG(borderQ, strMensagem);
                }
                else
                {
                    Close();
                    if (iTag == 5)
                        App.Current.Shutdown();
                }
            }
            else if (sender is Button)
            {
                int iTag = Convert.ToInt32((sender as Button).Tag);
                if (iTag == 0)
                {
                    if (stackPanelTabelas.Visibility == System.Windows.Visibility.Hidden)
                        stackPanelTabelas.Visibility = System.Windows.Visibility.Visible;
                    if (stackPanelGraficosCCeCV.Visibility == System.Windows.Visibility.Hidden)
                        stackPanelGraficosCCeCV.Visibility = System.Windows.Visibility.Visible;
                    if (stackPanelGraficosTQ.Visibility == System.Windows.Visibility.Hidden)
                        stackPanelGraficosTQ.Visibility = System.Windows.Visibility.Visible;

                    // The flag is set before drawing so that every later event takes the redraw
                    // path.
                    if (!bDesenhar)
                        bDesenhar = true;
                    CriaTabelasEGraficos(iTipoGraficoCC, iTipoGraficoCV, iTipoDosimetria);
                }
                else
                    CControlesWPF.FechaJanelasSecundariaEPrincipalWPF(this);
            }
        }

        /// <summary>
        /// Acts only on the radio button being checked, not on the one being unchecked. Tag 0 shows
        /// the combo box and the CV panel, Tag 1 hides the combo box but keeps the CV panel, and
        /// other Tags hide both, since CriaTabelasEGraficos draws no CV chart for them.
        /// </summary>
        private void RadioButtonDosimetria_Checked(object sender, RoutedEventArgs e)
        {
            RadioButton radioButton = sender as RadioButton;
            if (radioButton.IsChecked == true)
            {
                if(buttonCalcularGraficos.Visibility == System.Windows.Visibility.Hidden)
                    buttonCalcularGraficos.Visibility = System.Windows.Visibility.Visible;

                iTipoDosimetria = Convert.ToInt32(radioButton.Tag);
                if (iTipoDosimetria == 0)
                { 
                    // órgãos
                    if (comboBoxOrgaos.Visibility == System.Windows.Visibility.Hidden)
                        comboBoxOrgaos.Visibility = System.Windows.Visibility.Visible;
                    if (stackPanelChartCV.Visibility == System.Windows.Visibility.Hidden)
                        stackPanelChartCV.Visibility = System.Windows.Visibility.Visible;
                }
                else
                {
                    if (comboBoxOrgaos.Visibility == System.Windows.Visibility.Visible)
                        comboBoxOrgaos.Visibility = System.Windows.Visibility.Hidden;
                    if (iTipoDosimetria == 1)
                    {
                        // profundidade no phantom
                        if (stackPanelChartCV.Visibility == System.Windows.Visibility.Hidden)
                            stackPanelChartCV.Visibility = System.Windows.Visibility.Visible;
                    }
                    else
                    {
                        // fora de campo
                        if (stackPanelChartCV.Visibility == System.Windows.Visibility.Visible)
                            stackPanelChartCV.Visibility = System.Windows.Visibility.Hidden;
                    }
                }
                    // Redraws only once the first draw has happened.
                    if (bDesenhar)
                        CriaTabelasEGraficos(iTipoGraficoCC, iTipoGraficoCV, iTipoDosimetria);
            }
        }

        private void ComboBoxOrgao_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (bDesenhar)
                CriaTabelasEGraficos(iTipoGraficoCC, iTipoGraficoCV, iTipoDosimetria);
        }

        private void RadioButtonTipoGraficoCC_Checked(object sender, RoutedEventArgs e)
        {
            iTipoGraficoCC = Convert.ToInt32((sender as RadioButton).Tag);
            if (bDesenhar)
                CriaTabelasEGraficos(iTipoGraficoCC, iTipoGraficoCV, iTipoDosimetria);
        }

        private void RadioButtonTipoGraficoCV_Checked(object sender, RoutedEventArgs e)
        {
            iTipoGraficoCV = Convert.ToInt32((sender as RadioButton).Tag);
            if (bDesenhar)
                CriaTabelasEGraficos(iTipoGraficoCC, iTipoGraficoCV, iTipoDosimetria);
        }

        private void StackPanelGraficosCCeCV_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (bDesenhar)
                CriaTabelasEGraficos(iTipoGraficoCC, iTipoGraficoCV, iTipoDosimetria);
        }

        private void StackPanelGraficosTQ_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (bDesenhar)
                CriaTabelasEGraficos(iTipoGraficoCC, iTipoGraficoCV, iTipoDosimetria);
        }

        /// <summary>
        /// As DE_NHistorias17 does, against the number of histories: the OR (EXP) and NT runs of the
        /// planar source (LeitorTabelas.ObterDadosNHistorias) in one table each, CC and CV charts, t
        /// in border T and FQ in border Q (CV and FQ only for Tags 0 and 1). Tag 0 reads the row of
        /// the position chosen in the combo box; Tags 1 to 3 the rows of the last three entries of
        /// MainWindow's organ list (E/INAK, RIC, RMC).
        /// </summary>
        private void CriaTabelasEGraficos(int iTipoGrafCC, int iTipoGrafCV, int iDosimetria)
        {
            // For Tags 1 to 3 the entry at Count - 4 + Tag is split on ';'. With 30 entries, Tag 1
            // gives index 27 and Tag 3 index 29, the last. Part [0] is the lookup key and part [1]
            // the title text; Tag 0 uses the combo box position for both.
            CListString listStrOrgaos = MainWindow.listStrNomesOrgaosInglesPortugues;
            // Read for every Tag, so the combo box must hold a selected ComboBoxItem even when it
            // is hidden.
            string strPosicao = (comboBoxOrgaos.SelectedItem as ComboBoxItem).Content as string;
            string[] strsOrgao = iDosimetria == 0 ? new[] { strPosicao, strPosicao }
                                                  : listStrOrgaos[listStrOrgaos.Count - 4 + iDosimetria].Split(CStringMistas.cPontoEVirgula);
            EnumGraficosDosimetria enumDosimetria = MainWindow.sortedListRotuloBotao_EnumDosimetriaExterna.Values[iDosimetria];
            // The quantity name is the button label without its first four characters. It heads
            // the tables and labels the CC axis.
            string strGrandeza = MainWindow.sortedListRotuloBotao_EnumDosimetriaExterna.Keys[iDosimetria].Substring(4);
            // Both runs use the same input list, key and dosimetry enum; only the run key differs.
            SortedList<int, double[]> dadosEXP = LeitorTabelas.ObterDadosNHistorias(listStrArquivoEntrada_DE, strSeparador, strsOrgao[0], "OR_DISK", enumDosimetria);
            SortedList<int, double[]> dadosNT = LeitorTabelas.ObterDadosNHistorias(listStrArquivoEntrada_DE, strSeparador, strsOrgao[0], "NT_DISK", enumDosimetria);

            textBlockTabelaEXP.Text = string.Format("MSTA_EXP: {0} - {1}", strsOrgao[1], strGrandeza);
            dataGridSaida4EXP.ItemsSource = LeitorTabelas.PreencheTabelaNHistorias(dadosEXP, strGrandeza);
            textBlockTabelaNT.Text = string.Format("MSTA_NT: {0} - {1}", strsOrgao[1], strGrandeza);
            dataGridSaida4NT.ItemsSource = LeitorTabelas.PreencheTabelaNHistorias(dadosNT, strGrandeza);

            EnumTipoGrafico enumGrafCC = MainWindow.sortedListRotuloListaGraficos_EnumTipoGrafico.Values[iTipoGrafCC];
            EnumTipoGrafico enumGrafCV = MainWindow.sortedListRotuloListaGraficos_EnumTipoGrafico.Values[iTipoGrafCV];
            CSzs2D szsSeries = new CSzs2D("EXP", "NT");
            string str01 = "Nº de Histórias";
            textBlockTituloCC.Text = $"CC: {strsOrgao[1]}";
            // CC series take column 0 of each row for both runs.
            MainWindow.CriaEExibeEmGridC1Chart(gridChartCC, CChartWPF.ColecaoPontosGrafico(0, dadosEXP), CChartWPF.ColecaoPontosGrafico(0, dadosNT),
                                               new CSzs2D(str01, strGrandeza), szsSeries, EnumTemasMicrosoft.CORP, enumGrafCC);
            // The T and Q charts go in grids placed in the two borders on the first draw.
            if (borderT.Child == null)
            {
                borderT.Child = new Grid();
                borderQ.Child = new Grid();
                // Forces a layout pass right after the new grids are attached, before charts are
                // placed in them.
                UpdateLayout();
            }
            // {CC, CV, t, FQ} rows hold t at index 2, the risks' {CC, t} rows at index 1.
            int iT = iDosimetria < 2 ? 2 : 1;
            // The t chart uses the CC chart style, not the CV one.
            MainWindow.CriaEExibeEmGridC1Chart((Grid)borderT.Child, CChartWPF.ColecaoPontosGrafico(iT, dadosEXP), CChartWPF.ColecaoPontosGrafico(iT, dadosNT),
                                               new CSzs2D(str01, "t (h)"), szsSeries, EnumTemasMicrosoft.BLUE, enumGrafCC);
            // For Tags 2 and 3 the Q border is hidden and neither the CV chart nor the FQ chart is
            // redrawn. The CV panel was already hidden by RadioButtonDosimetria_Checked.
            borderQ.Visibility = iDosimetria < 2 ? System.Windows.Visibility.Visible : System.Windows.Visibility.Hidden;
            if (iDosimetria < 2)
            {
                textBlockTituloCV.Text = $"CV: {strsOrgao[1]}";
                MainWindow.CriaEExibeEmGridC1Chart(gridChartCV, CChartWPF.ColecaoPontosGrafico(1, dadosEXP), CChartWPF.ColecaoPontosGrafico(1, dadosNT),
                                                   new CSzs2D(str01, "CV (%)"), szsSeries, EnumTemasMicrosoft.BLUE, enumGrafCV);
                // FQ comes from column 3 of the rows and uses the CV chart style.
                MainWindow.CriaEExibeEmGridC1Chart((Grid)borderQ.Child, CChartWPF.ColecaoPontosGrafico(3, dadosEXP), CChartWPF.ColecaoPontosGrafico(3, dadosNT),
                                                   new CSzs2D(str01, "FQ (%)"), szsSeries, EnumTemasMicrosoft.BLUE, enumGrafCV);
            }
        }
    }
}
