/*
 * Shows, for a planar source, how a chosen quantity varies in two runs, OR_DISK and NT_DISK, as
 * two tables and four charts (CC, CV, T and FQ). The radio buttons and combo box only store their
 * choices in fields until the calculate button sets bDesenhar. From then on, every option change
 * or panel resize calls CriaTabelasEGraficos, which reads both runs again and redraws from those
 * fields. The context menu saves a chart area as PNG or closes the window.
 */
using QualaLor;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.DataVisualization.Charting;

namespace BABY
{
    public partial class DE_NHistorias_FontePlanar : Window
    {
        /// <summary>
        /// Chart-type Tags of the CC and CV radio groups, both starting at 1 so the first chart
        /// type is used. The third field is the Tag of the checked dosimetry radio button, which
        /// stays 0 until one is checked.
        /// </summary>
        private int iTipoGraficoCC, iTipoGraficoCV, iTipoDosimetria;
        private string strSeparador;
        /// <summary>
        /// Read once in the constructor for the OR_DISK and NT_DISK keys; every redraw passes this
        /// same list to ObterDadosNHistorias for both keys.
        /// </summary>
        private List<string> listStrArquivoEntrada_DE;
        /// <summary>
        /// Stays false until the calculate button is first pressed; while false, the option
        /// handlers only record their choice, so nothing is drawn into hidden panels.
        /// </summary>
        private bool bDesenhar = false;

        public DE_NHistorias_FontePlanar()
        {
            InitializeComponent();

            //Inicializa as variáveis de variação
            iTipoGraficoCC = iTipoGraficoCV = 1;

            strSeparador = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            // The dosimetry radio handler reveals the combo box and calculate button; the
            // calculate button reveals the three result panels.
            comboBoxOrgaos.Visibility = Visibility.Hidden;
            buttonCalcularGraficos.Visibility = Visibility.Hidden;
            stackPanelTabelas.Visibility = Visibility.Hidden;
            stackPanelGraficosCCeCV.Visibility = Visibility.Hidden;
            stackPanelGraficosTQ.Visibility = Visibility.Hidden;

            listStrArquivoEntrada_DE = ArquivosDeDados.CDados.ToListString("Chave:", new string[] { "OR_DISK", "NT_DISK" }, false);
        }

        /// <summary>
        /// Shared by the context-menu items and the buttons, which are told apart by sender type
        /// and then by Tag. Menu Tags 0 to 3 save one chart area as PNG. Any higher Tag closes the
        /// window, and Tag 5 also shuts the application down.
        /// </summary>
        private void menuItemContextMenuButton_Click(object sender, RoutedEventArgs e)
        {
            if (sender is MenuItem)
            {
                int iTag = Convert.ToInt32((sender as MenuItem).Tag);
                if (iTag < 4)
                {
                    System.Windows.Forms.SaveFileDialog sfdImagensQualquerTipo = QualaLor.CIO.CriaSaveFileDialogBMP(EnumImageFormat.png, "Salvar Imagem PNG Como...");
                    // Cancelling the dialog returns without saving anything.
                    if (sfdImagensQualquerTipo.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                        switch (iTag)
                        {
                            case 0: QualaLor.CIO.SalvaImagemDeControlePNG(stackPanelChartCC, sfdImagensQualquerTipo.FileName); break;
                            case 1: QualaLor.CIO.SalvaImagemDeControlePNG(stackPanelChartCV, sfdImagensQualquerTipo.FileName); break;
                            case 2: QualaLor.CIO.SalvaImagemDeControlePNG(borderT, sfdImagensQualquerTipo.FileName); break;
                            case 3: QualaLor.CIO.SalvaImagemDeControlePNG(borderQ, sfdImagensQualquerTipo.FileName); break;
                            default: break;
                        }
                    else
                        return;
                }
                else
                {
                    this.Close();
                    if (iTag == 5) Application.Current.Shutdown();
                }
            }
            else if (sender is Button)
            {
                int iTag = Convert.ToInt32((sender as Button).Tag);
                // Button Tag 0 is the calculate button: it reveals the panels, arms redraws and
                // draws once. Any other Tag hands this window to
                // CControles.FechaJanelasSecundariaEPrincipalWPF.
                if (iTag == 0)
                {
                    if (stackPanelTabelas.Visibility == Visibility.Hidden) stackPanelTabelas.Visibility = Visibility.Visible;
                    if (stackPanelGraficosCCeCV.Visibility == Visibility.Hidden) stackPanelGraficosCCeCV.Visibility = Visibility.Visible;
                    if (stackPanelGraficosTQ.Visibility == Visibility.Hidden) stackPanelGraficosTQ.Visibility = Visibility.Visible;
                    if (!bDesenhar) bDesenhar = true;
                    CriaTabelasEGraficos(iTipoGraficoCC, iTipoGraficoCV, iTipoDosimetria);
                }
                else
                    CControles.FechaJanelasSecundariaEPrincipalWPF(this);
            }
        }

        #region Métodos relacionados ao menu

        /// <summary>
        /// Stores the dosimetry Tag and shows only the controls it needs. Tag 0 uses the combo box
        /// to pick a position, Tag 1 keeps the CV chart without the combo box, and any higher Tag
        /// hides both. This matches CriaTabelasEGraficos, which draws CV and FQ only below Tag 2.
        /// </summary>
        private void radioButtonDosimetria_Checked(object sender, RoutedEventArgs e)
        {
            RadioButton rb = sender as RadioButton;
            if ((bool)rb.IsChecked)
            {
                if (buttonCalcularGraficos.Visibility == Visibility.Hidden) buttonCalcularGraficos.Visibility = Visibility.Visible;
                iTipoDosimetria = Convert.ToInt32(rb.Tag);
                if (iTipoDosimetria == 0)   // Orgãos
                {
                    if (comboBoxOrgaos.Visibility == Visibility.Hidden) comboBoxOrgaos.Visibility = Visibility.Visible;
                    if (stackPanelChartCV.Visibility == Visibility.Hidden) stackPanelChartCV.Visibility = Visibility.Visible;
                }
                else
                {
                    if (comboBoxOrgaos.Visibility == Visibility.Visible) comboBoxOrgaos.Visibility = Visibility.Hidden;
                    if (iTipoDosimetria == 1)   // Kerma no Ar
                    {
                        if (stackPanelChartCV.Visibility == Visibility.Hidden) stackPanelChartCV.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        if (stackPanelChartCV.Visibility == Visibility.Visible) stackPanelChartCV.Visibility = Visibility.Hidden;
                    }
                }
                if(bDesenhar) CriaTabelasEGraficos(iTipoGraficoCC, iTipoGraficoCV, iTipoDosimetria);
            }
        }

        private void comboBoxOrgao_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (bDesenhar) CriaTabelasEGraficos(iTipoGraficoCC, iTipoGraficoCV, iTipoDosimetria);
        }

        /// <summary>
        /// CriaTabelasEGraficos subtracts 1 from this Tag to index the chart-type list.
        /// </summary>
        private void radioButtonTipoGraficoCC_Checked(object sender, RoutedEventArgs e)
        {
            iTipoGraficoCC = Convert.ToInt32((sender as RadioButton).Tag);
            if (bDesenhar) CriaTabelasEGraficos(iTipoGraficoCC, iTipoGraficoCV, iTipoDosimetria);
        }

        private void radioButtonTipoGraficoCV_Checked(object sender, RoutedEventArgs e)
        {
            iTipoGraficoCV = Convert.ToInt32((sender as RadioButton).Tag);
            if (bDesenhar) CriaTabelasEGraficos(iTipoGraficoCC, iTipoGraficoCV, iTipoDosimetria);
        }

        /// <summary>
        /// Size changes redraw too, because each chart is built to the size its grid has at that
        /// moment.
        /// </summary>
        private void stackPanelGraficosCCeCV_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (bDesenhar) CriaTabelasEGraficos(iTipoGraficoCC, iTipoGraficoCV, iTipoDosimetria);
        }

        private void stackPanelGraficosTQ_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (bDesenhar) CriaTabelasEGraficos(iTipoGraficoCC, iTipoGraficoCV, iTipoDosimetria);
        }

        #endregion

        #region Relacionados a chamada dos métodos para montar os gráficos
        /// <summary>
        /// As MonteCarlo's DE_NHistorias17 does, against the number of histories: the OR (EXP) and
        /// NT runs of the planar source (DadosTabelas.ObterDadosNHistorias) in one table each, CC and
        /// CV charts, t in border T and FQ in border Q (CV and FQ only for Tags 0 and 1). Tag 0 reads
        /// the row of the position chosen in the combo box; Tags 1 to 3 the effective-dose and risk
        /// rows. The chart-type Tags 1 to 4 are the buttons' positions 0 to 3 in their grids.
        /// </summary>
        private void CriaTabelasEGraficos(int iTipoGrafCC, int iTipoGrafCV, int iDosimetria)
        {
            // strPosicao is used only when iDosimetria is 0, but the combo box is read on every
            // call.
            string strPosicao = (comboBoxOrgaos.SelectedItem as ComboBoxItem).Content as string;
            // Element 0 is the key passed to ObterDadosNHistorias, and element 1 is the label
            // shown in titles. For a position, both are the same text. Other quantities split an
            // entry of strsGrandezasNaoOrgaos at the semicolon, with Tag 1 taking entry 0 and Tag
            // 2 entry 1.
            string[] strsOrgao = iDosimetria == 0 ? new[] { strPosicao, strPosicao }
                                                  : MainWindow.strsGrandezasNaoOrgaos[iDosimetria - 1].Split(CString.cPontoEVirgula);
            // Dosimetry Tag n selects the nth entry of this sorted list, so the list's key order
            // must match the radio buttons' Tags. The quantity name is that key without its first
            // four characters.
            EnumGraficosDosimetria enumDosimetria = MainWindow.sortedListRotuloBotao_EnumDosimetriaExterna.Values[iDosimetria];
            string strGrandeza = MainWindow.sortedListRotuloBotao_EnumDosimetriaExterna.Keys[iDosimetria].Substring(4);
            // Both runs are read again on every redraw; the int-keyed rows supply the columns that
            // the charts below pick by index.
            SortedList<int, double[]> dadosEXP = DadosTabelas.ObterDadosNHistorias(listStrArquivoEntrada_DE, "OR_DISK", strsOrgao[0], enumDosimetria);
            SortedList<int, double[]> dadosNT = DadosTabelas.ObterDadosNHistorias(listStrArquivoEntrada_DE, "NT_DISK", strsOrgao[0], enumDosimetria);

            textBlockTabelaEXP.Text = string.Format("MSTA_EXP: {0} - {1}", strsOrgao[1], strGrandeza);
            dataGridSaida4EXP.ItemsSource = DadosTabelas.PreencheTabelaNHistorias(dadosEXP, strGrandeza);
            textBlockTabelaNT.Text = string.Format("MSTA_NT: {0} - {1}", strsOrgao[1], strGrandeza);
            dataGridSaida4NT.ItemsSource = DadosTabelas.PreencheTabelaNHistorias(dadosNT, strGrandeza);

            // For example, iTipoGrafCC = 1 selects index 0 of the chart-type list.
            EnumTipoGrafico enumGrafCC = MainWindow.sortedListRotuloListaGraficos_EnumTipoGrafico.Values[iTipoGrafCC - 1];
            EnumTipoGrafico enumGrafCV = MainWindow.sortedListRotuloListaGraficos_EnumTipoGrafico.Values[iTipoGrafCV - 1];
            // Every chart uses these two series names and the same x-axis title, str01.
            CSzs2D szsSeries = new CSzs2D("EXP", "NT");
            string str01 = "Nº de Histórias";
            textBlockTituloCC.Text = $"CC: {strsOrgao[1]}";
            // CC plots column 0. The T chart below reuses the CC chart type, and the FQ chart
            // reuses the CV one.
            MainWindow.CriaEExibeEmGridC1Chart(gridChartCC, CGraficos.ColecaoPontosGrafico(0, dadosEXP), CGraficos.ColecaoPontosGrafico(0, dadosNT),
                                               new CSzs2D(str01, strGrandeza), szsSeries, EnumTemasMicrosoft.CORP, enumGrafCC);
            // The T and Q charts go in grids placed in the two borders on the first draw; the
            // charts take the size the grids are given by the layout.
            if (borderT.Child == null)
            {
                borderT.Child = new Grid();
                borderQ.Child = new Grid();
                // Without this layout pass, the grids just created would have no size yet when the
                // first charts are drawn into them.
                UpdateLayout();
            }
            // {valor, CV, t, FQ} rows hold t at index 2, the risks' {valor, t} rows at index 1.
            int iT = iDosimetria < 2 ? 2 : 1;
            // Worked case: with Tag 1, iT is 2 and the FQ chart is drawn too; with Tag 2, iT is 1
            // and borderQ is hidden.
            MainWindow.CriaEExibeEmGridC1Chart((Grid)borderT.Child, CGraficos.ColecaoPontosGrafico(iT, dadosEXP), CGraficos.ColecaoPontosGrafico(iT, dadosNT),
                                               new CSzs2D(str01, "t (h)"), szsSeries, EnumTemasMicrosoft.BLUE, enumGrafCC);
            // When iDosimetria is 2 or more, the CV and FQ charts are not redrawn. The radio
            // handler hides the CV panel, and this line hides borderQ.
            borderQ.Visibility = iDosimetria < 2 ? Visibility.Visible : Visibility.Hidden;
            if (iDosimetria < 2)
            {
                textBlockTituloCV.Text = $"CV: {strsOrgao[1]}";
                MainWindow.CriaEExibeEmGridC1Chart(gridChartCV, CGraficos.ColecaoPontosGrafico(1, dadosEXP), CGraficos.ColecaoPontosGrafico(1, dadosNT),
                                                   new CSzs2D(str01, "CV (%)"), szsSeries, EnumTemasMicrosoft.BLUE, enumGrafCV);
                // FQ is plotted from column 3 of each row, with the CV chart type.
                MainWindow.CriaEExibeEmGridC1Chart((Grid)borderQ.Child, CGraficos.ColecaoPontosGrafico(3, dadosEXP), CGraficos.ColecaoPontosGrafico(3, dadosNT),
                                                   new CSzs2D(str01, "FQ (%)"), szsSeries, EnumTemasMicrosoft.BLUE, enumGrafCV);
            }
        }
        #endregion
    }
}
