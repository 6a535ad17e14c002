/*
 * Displays, in a WPF window, a table and up to six charts of simulation results for a planar
 * source: a dosimetric value, its CV and a time t, each plotted against energy and against Δr. The
 * constructor reads the rmax simulation and asks for an rmax value in a modal dialog. If the user
 * confirms, it fills the organ, energy and Δr combo boxes with a random initial selection. If the
 * user cancels, it closes the windows. Checking a dosimetry radio button reveals the calculate
 * button, and clicking that button sets bDesenhar; from then on, resizing, selection changes and
 * radio-button changes all rebuild everything through CriaTabelasEGraficos. That method reloads
 * the data, builds the table rows, and then parses the charts' numbers back out of the table's
 * formatted text, so PreencheTabela must run before the two extraction methods, which read the
 * energy and Δr lists it rewrites.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using QualaLor;

namespace MonteCarlo
{
    /// <summary>
    /// Interaction logic for DE_Energia_DeltaR_FontePlanar.xaml
    /// </summary>
    public partial class DE_Energia_DeltaR_FontePlanar : Window
    {
        /// <summary>
        /// usado em SizeChanged, bDesenhar é true somente depois de clicar no botão de calcular gráficos.
        /// </summary>
        private bool bDesenhar = false, bAtualizarLayout;
        /// <summary>
        /// tipos de gráficos dos 6 gráficos: CC, CV e t em função da energia (_E) e de Δr (_DR).
        /// </summary>
        private EnumTipoGrafico enumTipoGraficoCC_E, enumTipoGraficoCV_E, enumTipoGraficot_E,
                                enumTipoGraficoCC_DR, enumTipoGraficoCV_DR, enumTipoGraficot_DR;
        /// <summary>
        /// tipo de dosimetria definido em RadioButtonDosimetria_Checked.
        /// </summary>
        private EnumGraficosDosimetria enumTipoDosimetria_Simulacao;
        /// <summary>
        /// título do eixo Y dos gráficos CC, definido em RadioButtonDosimetria_Checked e usado em CriaTabelasEGraficos.
        /// </summary>
        private string strTituloEixoY_Dosimetria;
        /// <summary>
        /// rmax escolhido na ComboBoxWPF, convertido de cm para m.
        /// </summary>
        private readonly double rmax_Simulacao;
        /// <summary>
        /// Set on every redraw by ObtemNomeOrgaoEDados; read by the table title in
        /// CriaTabelasEGraficos and by AtualizaTitulos.
        /// </summary>
        private string strNomeOrgaoPortugues_Simulacao, strNomeOrgaoIngles_Simulacao;
        /// <summary>
        /// Keys of the Δr simulations, passed in by the caller and sent unchanged to every
        /// ObterDadosDaSimulacaoDeltaR call.
        /// </summary>
        private readonly string[] strsChaves_SimulacaoDeltaR;
        /// <summary>
        /// Built once in the constructor from the keys with the "Chave:" prefix and reused for
        /// every data read.
        /// </summary>
        private readonly CListString listStrArquivoEntradaDeltaR;
        /// <summary>
        /// nomes dos orgãos em inglês e português separados por ';', os 3 últimos são os dos gráficos Rz_H_Sec, CIC e CMC.
        /// </summary>
        private readonly CListString listStrNomesOrgaosInglesPortugues;
        /// <summary>
        /// usados em SizeChanged para criar tabela e gráficos ao alterar o tamanho da Janela de Gráficos.
        /// </summary>
        private List<double> listaDoubleDeltaR_Simulacao, listaDoubleEnergia_Simulacao;
        /// <summary>
        /// energia (X) e Δr (Y) escolhidos nos ComboBox, valores que definem qual será o gráfico desenhado
        /// </summary>
        private Point ptr2dEnergiaDeltaR_Simulacao;
        /// <summary>
        /// Keys have the form "energia_Δr", as built in PreencheTabela. For Rz_H_Total and Rz_H_Sec
        /// the arrays are read as value, CV, t; for CIC and CMC they are read as value, t. The list
        /// is replaced on every redraw.
        /// </summary>
        private SortedList<string, double[]> sortedListEnergiaDeltaR_DporINAKCVt_Simulacao;
        /// <summary>
        /// Becomes true only when the rmax dialog is confirmed; on cancel it is false and the
        /// windows are closed.
        /// </summary>
        public bool bCalcular;
        /// <summary>
        /// Inicializa a janela, pede o rmax ao usuário e preenche os ComboBox de orgãos, energia e Δr.
        /// </summary>
        public DE_Energia_DeltaR_FontePlanar(CListString listStrNomesOrgaosInglesPortugues, string strChaveSimulacaoRMAX, string[] strsChavesSimulacoesDeltaR)
        {
            // Every selector, the calculate button, the table and the charts start hidden; a
            // dosimetry radio button reveals the selectors, and the calculate button reveals the
            // table and charts.
            InitializeComponent();
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            Width = 0.95 * SystemParameters.PrimaryScreenWidth;
            Height = 0.95 * SystemParameters.PrimaryScreenHeight;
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
            // criação da lista de orgãos (1), energia (2) e deltaR (3)
            this.listStrNomesOrgaosInglesPortugues = listStrNomesOrgaosInglesPortugues;
            CListString listStrOrgaos = new CListString();
            string[] strsOrgaos;
            string strOrgao = null;
            // The last three entries are skipped because they are the fixed entries used for
            // Rz_H_Sec, CIC and CMC (Count-3, Count-2, Count-1 in ObtemNomeOrgaoEDados), so only
            // real organs reach the combo box.
            for (int i = 0; i < this.listStrNomesOrgaosInglesPortugues.Count - 3; i++)
            {
                // Each entry is "English;Portuguese". The combo box shows part 1, and part 0 of
                // the first entry becomes the organ used for the initial data reads below.
                strsOrgaos = this.listStrNomesOrgaosInglesPortugues[i].Split(CStringMistas.cPontoEVirgula);
                listStrOrgaos.Add(strsOrgaos[1]);
                if (i == 0)
                    strOrgao = strsOrgaos[0];
            }

            // The same prefix form is built for the rmax key below; the Δr list is kept in a field
            // because every later redraw needs it.
            listStrArquivoEntradaDeltaR = CListString.ToCListString("Chave:", strsChaves_SimulacaoDeltaR, true);
            CListString listStrValoresRmax = CListString.ToCListString("Chave:", strChaveSimulacaoRMAX, true);

            // The rmax values are taken as the Y part of the "X_Y" keys of the first organ's
            // Rz_H_Total data.
            SortedList<string, double[]> sortedListEnergiaRmax_SENrmax =
                MainWindow.ObterDadosDaSimulacaoRMAX(strOrgao, strChaveSimulacaoRMAX, listStrValoresRmax, EnumGraficosDosimetria.Rz_H_Total);

            List<double> listaDoublesRmax = MainWindow.ObtemListaDouble_VarY(sortedListEnergiaRmax_SENrmax, CStringMistas.cSublinhado);
            ComboBoxWPF comboBoxWPF = new ComboBoxWPF(Icon, "Escolha o valor do rmax (cm)", CListString.ToListString(listaDoublesRmax));
            // ShowDialog blocks until the rmax dialog closes, so nothing below runs before the
            // user answers.
            comboBoxWPF.ShowDialog();
            if (comboBoxWPF.bCalcular)
            {
                rmax_Simulacao = Convert.ToDouble(ComboBoxWPF.strValorSelecionado) / 100;

                listStrOrgaos.Sort();
                comboBoxOrgaos.ItemsSource = listStrOrgaos;
                // Random.Next(Count) yields an index in [0, Count), so the first organ shown is
                // random. An empty list gives index 0, and reading Items[0] then throws.
                int iSelecionaItem = CGNA.randNativo.Next(comboBoxOrgaos.Items.Count);
                comboBoxOrgaos.Text = comboBoxOrgaos.Items[iSelecionaItem] as string;


                // This read only supplies the energy and Δr values for the combo boxes;
                // CriaTabelasEGraficos reloads data for the organ and dosimetry actually chosen.
                sortedListEnergiaDeltaR_DporINAKCVt_Simulacao = MainWindow.ObterDadosDaSimulacaoDeltaR(
                    strOrgao, strsChaves_SimulacaoDeltaR, listStrArquivoEntradaDeltaR, EnumGraficosDosimetria.Rz_H_Total);

                // Energies are the X parts and Δr values the Y parts of the keys, both split at
                // '_'.
                listaDoubleEnergia_Simulacao = MainWindow.ObtemListaDouble_VarX(sortedListEnergiaDeltaR_DporINAKCVt_Simulacao, CStringMistas.cSublinhado);
                comboBoxEnergia.ItemsSource = CListString.ToListString(listaDoubleEnergia_Simulacao);
                iSelecionaItem = CGNA.randNativo.Next(comboBoxEnergia.Items.Count);
                comboBoxEnergia.Text = comboBoxEnergia.Items[iSelecionaItem] as string;

                listaDoubleDeltaR_Simulacao = MainWindow.ObtemListaDouble_VarY(sortedListEnergiaDeltaR_DporINAKCVt_Simulacao, CStringMistas.cSublinhado);
                comboBoxDeltaR.ItemsSource = CListString.ToListString(listaDoubleDeltaR_Simulacao);
                iSelecionaItem = CGNA.randNativo.Next(comboBoxDeltaR.Items.Count);
                comboBoxDeltaR.Text = comboBoxDeltaR.Items[iSelecionaItem] as string;

                // Initial chart types, which stay in effect until RadioButtonTipoGrafico24_Checked
                // replaces them.
                enumTipoGraficoCC_E = EnumTipoGrafico.CCM; enumTipoGraficoCC_DR = EnumTipoGrafico.CC;
                enumTipoGraficoCV_E = EnumTipoGrafico.CMV; enumTipoGraficoCV_DR = EnumTipoGrafico.CC;
                enumTipoGraficot_E = EnumTipoGrafico.CCM; enumTipoGraficot_DR = EnumTipoGrafico.CC;
                bCalcular = true;
            }
            else
            {
                bCalcular = false;
                // Cancelling the rmax dialog closes this window and the main window, so
                // rmax_Simulacao keeps its default of 0.
                CControlesWPF.FechaJanelasSecundariaEPrincipalWPF(this);
            }
        }
        /// <summary>
        /// Cria tabelas e gráficos ao alterar o tamanho da Janela.
        /// </summary>
        private void WindowGraficos_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Before the calculate button has been clicked, resizing draws nothing.
            if (bDesenhar)
                CriaTabelasEGraficos();
        }
        /// <summary>
        /// Cria tabelas e gráficos quando a grid de ilustração atualiza o layout.
        /// </summary>
        private void StackPanelCharts_LayoutUpdated(object sender, System.EventArgs e)
        {
            // LayoutUpdated fires often; bAtualizarLayout is set only after a PNG save, so this
            // causes exactly one redraw per save and then clears the flag.
            if (bDesenhar && bAtualizarLayout)
            {
                CriaTabelasEGraficos();
                bAtualizarLayout = false;
            }
        }
        /// <summary>
        /// Trata o MenuItem  Click do menu de contexto e
        /// o Button  Click dos comandos na área de comandos.
        /// </summary>
        private void MenuItemContextMenuButton_Click(object sender, RoutedEventArgs e)
        {
            // trata o MenuItem Click das 3 opções do Menu de Contexto
            if (sender is MenuItem menuItem)
            {
                // Tag 0 saves the charts as PNG. Any other tag closes this window, and tag 2 also
                // shuts down the application.
                int cont = Convert.ToInt32(menuItem.Tag);
                if (cont == 0)
                {
                    CForm.SalvaImagemDeControlePNG(stackPanelCharts);
                    // Requests one redraw on the next layout pass of the charts panel.
                    bAtualizarLayout = true;
                }
                else
                {
                    Close();
                    if (cont == 2)
                        Application.Current.Shutdown();
                }
            }
            // trata o Button Click dos dois comandos na área de comandos
            else if (sender is Button button)
            {
                // Tag 0 is the calculate button; any other tag closes this and the main window.
                int iTag = Convert.ToInt32(button.Tag);
                if (iTag == 0)
                {
                    if (stackPanelTabela.Visibility == Visibility.Hidden)
                        stackPanelTabela.Visibility = Visibility.Visible;
                    if (stackPanelCharts.Visibility == Visibility.Hidden)
                        stackPanelCharts.Visibility = Visibility.Visible;
                    // Once set, bDesenhar is never cleared, so every later size, selection or
                    // radio change redraws.
                    if (!bDesenhar)
                        bDesenhar = true;
                    // A redraw needs all three selections; the organ combo keeps its selection
                    // even while hidden, so this also holds for Rz_H_Sec, CIC and CMC.
                    if (comboBoxOrgaos.SelectedValue != null && comboBoxEnergia.SelectedValue != null && comboBoxDeltaR.SelectedValue != null)
                        CriaTabelasEGraficos();
                }
                else CControlesWPF.FechaJanelasSecundariaEPrincipalWPF(this);
            }
        }
        /// <summary>
        /// Define o tipo de dosimetria e a visibilidade dos controles e gráficos conforme o RadioButton escolhido.
        /// </summary>
        private void RadioButtonDosimetria_Checked(object sender, RoutedEventArgs e)
        {
            if (sender is RadioButton radioButton && radioButton.IsChecked == true)
            {
                if (buttonCalcularGraficos.Visibility == Visibility.Hidden)
                    buttonCalcularGraficos.Visibility = Visibility.Visible;
                // The radio button's text becomes the Y-axis title of the two value charts; it is
                // null if Content is not a string.
                strTituloEixoY_Dosimetria = (radioButton.Content as string);
                int index = Convert.ToInt32(radioButton.Tag);
                // The Tag indexes the Values of a sorted list, so tags must follow the sorted
                // order of that list's keys, not the order of the buttons on screen.
                enumTipoDosimetria_Simulacao = MainWindow.sortedListRotuloBotao_EnumDosimetriaExterna.Values[index];

                // Rz_H_Total is the only type that uses the organ selector, because its data
                // depend on the chosen organ.
                if (enumTipoDosimetria_Simulacao == EnumGraficosDosimetria.Rz_H_Total)
                {
                    // Restores the CV chart row if a CIC or CMC selection collapsed it to height
                    // 0.
                    if (gridCharts.RowDefinitions.ElementAt<RowDefinition>(1).Height == new GridLength(0))
                        gridCharts.RowDefinitions.ElementAt<RowDefinition>(1).Height = new GridLength(stackPanelChart_CV_E.ActualHeight);
                    if (comboBoxOrgaos.Visibility == Visibility.Hidden)
                        comboBoxOrgaos.Visibility = Visibility.Visible;
                    if (textBlockOrgaos.Visibility == Visibility.Hidden)
                        textBlockOrgaos.Visibility = Visibility.Visible;
                    if (comboBoxEnergia.Visibility == Visibility.Hidden)
                        comboBoxEnergia.Visibility = Visibility.Visible;
                    if (textBlockEnergia.Visibility == Visibility.Hidden)
                        textBlockEnergia.Visibility = Visibility.Visible;
                    if (comboBoxDeltaR.Visibility == Visibility.Hidden)
                        comboBoxDeltaR.Visibility = Visibility.Visible;
                    if (textBlockDeltaR.Visibility == Visibility.Hidden)
                        textBlockDeltaR.Visibility = Visibility.Visible;
                    if (gridChart_CV_E.Visibility == Visibility.Hidden)
                        gridChart_CV_E.Visibility = Visibility.Visible;
                    if (gridChart_CV_DR.Visibility == Visibility.Hidden)
                        gridChart_CV_DR.Visibility = Visibility.Visible;
                }
                else if (enumTipoDosimetria_Simulacao == EnumGraficosDosimetria.Rz_H_Sec)
                {
                    // Rz_H_Sec takes its organ from a fixed entry, so the organ combo box is
                    // hidden while the CV charts stay.
                    if (gridCharts.RowDefinitions.ElementAt<RowDefinition>(1).Height == new GridLength(0))
                        gridCharts.RowDefinitions.ElementAt<RowDefinition>(1).Height = new GridLength(stackPanelChart_CV_E.ActualHeight);
                    if (comboBoxOrgaos.Visibility == Visibility.Visible)
                        comboBoxOrgaos.Visibility = Visibility.Hidden;
                    if (comboBoxEnergia.Visibility == Visibility.Hidden)
                        comboBoxEnergia.Visibility = Visibility.Visible;
                    if (textBlockEnergia.Visibility == Visibility.Hidden)
                        textBlockEnergia.Visibility = Visibility.Visible;
                    if (comboBoxDeltaR.Visibility == Visibility.Hidden)
                        comboBoxDeltaR.Visibility = Visibility.Visible;
                    if (textBlockDeltaR.Visibility == Visibility.Hidden)
                        textBlockDeltaR.Visibility = Visibility.Visible;
                    if (gridChart_CV_E.Visibility == Visibility.Hidden)
                        gridChart_CV_E.Visibility = Visibility.Visible;
                    if (gridChart_CV_DR.Visibility == Visibility.Hidden)
                        gridChart_CV_DR.Visibility = Visibility.Visible;
                }
                else if (enumTipoDosimetria_Simulacao == EnumGraficosDosimetria.CIC ||
                             enumTipoDosimetria_Simulacao == EnumGraficosDosimetria.CMC)
                {
                    // CIC and CMC data have no CV column, so the CV chart row is collapsed and
                    // both CV charts are hidden.
                    gridCharts.RowDefinitions.ElementAt<RowDefinition>(1).Height = new GridLength(0);
                    if (comboBoxOrgaos.Visibility == Visibility.Visible)
                        comboBoxOrgaos.Visibility = Visibility.Hidden;
                    if (comboBoxEnergia.Visibility == Visibility.Hidden)
                        comboBoxEnergia.Visibility = Visibility.Visible;
                    if (textBlockEnergia.Visibility == Visibility.Hidden)
                        textBlockEnergia.Visibility = Visibility.Visible;
                    if (comboBoxDeltaR.Visibility == Visibility.Hidden)
                        comboBoxDeltaR.Visibility = Visibility.Visible;
                    if (textBlockDeltaR.Visibility == Visibility.Hidden)
                        textBlockDeltaR.Visibility = Visibility.Visible;
                    if (gridChart_CV_E.Visibility == Visibility.Visible)
                        gridChart_CV_E.Visibility = Visibility.Hidden;
                    if (gridChart_CV_DR.Visibility == Visibility.Visible)
                        gridChart_CV_DR.Visibility = Visibility.Hidden;
                }
                else
                    return;
                // The layout is updated before the redraw, so the charts are drawn into the
                // visible grids.
                if (bDesenhar)
                    CriaTabelasEGraficos();
            }
        }
        /// <summary>
        /// Redesenha tabela e gráficos ao mudar a seleção de um dos ComboBox.
        /// </summary>
        private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Fires for any of the three combo boxes; nothing is drawn until the calculate button
            // has been clicked.
            if (bDesenhar)
                CriaTabelasEGraficos();
        }
        /// <summary>
        /// Trata o Checked de todos os RadioButton de tipo de gráfico:
        /// Gerencia os radiobuttons selecionados de tipos de gráficos dos 6 gráficos: CC, CV e t em função de E e de Δr.
        /// </summary>
        private void RadioButtonTipoGrafico24_Checked(object sender, RoutedEventArgs e)
        {
            if (sender is RadioButton radioButton && radioButton.IsChecked == true)
            {
                // Tags group the buttons: 0–3 CC_E, 4–7 CV_E, 8–11 t_E, 12–15 CC_DR, 16–19 CV_DR,
                // 20–23 t_DR. A tag of 24 or more changes nothing.
                int itag = Convert.ToInt32(radioButton.Tag);
                // The bound is the child count of gridTipoGraficoCC_E for all six grids, and j is
                // both the child position and the index into the chart-type list. For example, tag
                // 9 as the third child (j = 2) sets enumTipoGraficot_E to Values[2].
                for (int i = gridTipoGraficoCC_E.Children.Count, j = 0; j < i; j++)
                    if (itag < 4)
                    {
                        if (radioButton == gridTipoGraficoCC_E.Children[j] as RadioButton)
                        {
                            enumTipoGraficoCC_E = MainWindow.sortedListRotuloListaGraficos_EnumTipoGrafico.Values[j];
                            break;
                        }
                    }
                    else if (itag < 8)
                    {
                        if (radioButton == gridTipoGraficoCV_E.Children[j] as RadioButton)
                        {
                            enumTipoGraficoCV_E = MainWindow.sortedListRotuloListaGraficos_EnumTipoGrafico.Values[j];
                            break;
                        }
                    }
                    else if (itag < 12)
                    {
                        if (radioButton == gridTipoGraficot_E.Children[j] as RadioButton)
                        {
                            enumTipoGraficot_E = MainWindow.sortedListRotuloListaGraficos_EnumTipoGrafico.Values[j];
                            break;
                        }
                    }
                    else if (itag < 16)
                    {
                        if (radioButton == gridTipoGraficoCC_DR.Children[j] as RadioButton)
                        {
                            enumTipoGraficoCC_DR = MainWindow.sortedListRotuloListaGraficos_EnumTipoGrafico.Values[j];
                            break;
                        }
                    }
                    else if (itag < 20)
                    {
                        if (radioButton == gridTipoGraficoCV_DR.Children[j] as RadioButton)
                        {
                            enumTipoGraficoCV_DR = MainWindow.sortedListRotuloListaGraficos_EnumTipoGrafico.Values[j];
                            break;
                        }
                    }
                    else if (itag < 24)
                    {
                        if (radioButton == gridTipoGraficot_DR.Children[j] as RadioButton)
                        {
                            enumTipoGraficot_DR = MainWindow.sortedListRotuloListaGraficos_EnumTipoGrafico.Values[j];
                            break;
                        }
                    }

                if (bDesenhar)
                    CriaTabelasEGraficos();
            }
        }
        /// <summary>
        /// Preenche a tabela e cria os gráficos de CC, CV e t em função da energia e de Δr.
        /// </summary>
        private void CriaTabelasEGraficos()
        {
            // Reloading also sets the organ-name fields that the table title and chart titles read
            // below.
            sortedListEnergiaDeltaR_DporINAKCVt_Simulacao =
                ObtemNomeOrgaoEDados(enumTipoDosimetria_Simulacao);

            // X is the energy and Y is Δr, both parsed from the combo box strings; the extraction
            // methods match them back against table text through ToString.
            ptr2dEnergiaDeltaR_Simulacao =
                    new Point(Convert.ToDouble(comboBoxEnergia.SelectedValue), Convert.ToDouble(comboBoxDeltaR.SelectedValue));
            textBlockTabela.Text = string.Format("MCE: MSTA_FR; ÓRGÃO/TECIDO: {0}; rmax = {1} m",
                                                 strNomeOrgaoPortugues_Simulacao, rmax_Simulacao);
            // The grid is detached while the new rows are built and reattached once the chart
            // arrays are ready.
            if (dataGridSaida.ItemsSource != null)
                dataGridSaida.ItemsSource = null;
            // Besides building the rows, PreencheTabela refreshes the energy and Δr lists that the
            // two extraction methods size their arrays from, so it must run first.
            List<CLinha50> listaCLinha50_Tabela = PreencheTabela(sortedListEnergiaDeltaR_DporINAKCVt_Simulacao,
                                                                 enumTipoDosimetria_Simulacao);
            // Each row of the energy array is energy, value, [CV,] t for the chosen Δr; the Δr
            // array has the same columns, with Δr first, for the chosen energy.
            double[,] gbr2d_Tabela_PointsGraficos_E = DadosParaGraficos_E(listaCLinha50_Tabela, ptr2dEnergiaDeltaR_Simulacao.Y, enumTipoDosimetria_Simulacao);
            double[,] gbr2d_Tabela_PointsGraficos_DR = DadosParaGraficos_DR(listaCLinha50_Tabela, ptr2dEnergiaDeltaR_Simulacao.X, enumTipoDosimetria_Simulacao);
            dataGridSaida.ItemsSource = listaCLinha50_Tabela;
            // gerência das coleções de pontos no gráfico principal
            CPointCollection cPointCollectionCC_E = CChartWPF.ColecaoPontosGrafico(0, 1, gbr2d_Tabela_PointsGraficos_E),
                             cPointCollectionCC_DR = CChartWPF.ColecaoPontosGrafico(0, 1, gbr2d_Tabela_PointsGraficos_DR),
                             cPointCollectionCV_E = null, cPointCollectionCV_DR = null;
            // Only Rz_H_Total and Rz_H_Sec have a CV column, so CV point collections exist only
            // for them.
            bool bNaoEGrupoP_Energia = enumTipoDosimetria_Simulacao == EnumGraficosDosimetria.Rz_H_Total ||
                                       enumTipoDosimetria_Simulacao == EnumGraficosDosimetria.Rz_H_Sec;
            if (bNaoEGrupoP_Energia)
            {
                cPointCollectionCV_E = CChartWPF.ColecaoPontosGrafico(0, 2, gbr2d_Tabela_PointsGraficos_E);
                cPointCollectionCV_DR = CChartWPF.ColecaoPontosGrafico(0, 2, gbr2d_Tabela_PointsGraficos_DR);
            }
            // t is always the last column: column 3 when CV is present and column 2 for CIC and
            // CMC.
            CPointCollection cPointCollectiont_E = CChartWPF.ColecaoPontosGrafico(0, gbr2d_Tabela_PointsGraficos_E.GetLength(1) - 1, gbr2d_Tabela_PointsGraficos_E),
                             cPointCollectiont_DR = CChartWPF.ColecaoPontosGrafico(0, gbr2d_Tabela_PointsGraficos_DR.GetLength(1) - 1, gbr2d_Tabela_PointsGraficos_DR);
            // The titles need the organ name and the selected point, both set above.
            AtualizaTitulos(enumTipoDosimetria_Simulacao);
            string strTituloEixoX_E = "Energia (keV)"; string strTituloEixoX_DR = "Δr (cm)";
            // Energy charts use the VS2010 theme and Δr charts the Office theme; the CV charts are
            // redrawn only when CV data exist.
            MainWindow.CriaEExibeEmGridC1Chart(gridChart_CC_E, cPointCollectionCC_E, new CSzs2D(strTituloEixoX_E, strTituloEixoY_Dosimetria), EnumTemasMicrosoft.VS2010, enumTipoGraficoCC_E);
            if (bNaoEGrupoP_Energia)
                MainWindow.CriaEExibeEmGridC1Chart(gridChart_CV_E, cPointCollectionCV_E, new CSzs2D(strTituloEixoX_E, "CV(%)"), EnumTemasMicrosoft.VS2010, enumTipoGraficoCV_E);
            MainWindow.CriaEExibeEmGridC1Chart(gridChart_t_E, cPointCollectiont_E, new CSzs2D(strTituloEixoX_E, "t(h)"), EnumTemasMicrosoft.VS2010, enumTipoGraficot_E);
            MainWindow.CriaEExibeEmGridC1Chart(gridChart_CC_DR, cPointCollectionCC_DR, new CSzs2D(strTituloEixoX_DR, strTituloEixoY_Dosimetria), EnumTemasMicrosoft.Office, enumTipoGraficoCC_DR);
            if (bNaoEGrupoP_Energia)
                MainWindow.CriaEExibeEmGridC1Chart(gridChart_CV_DR, cPointCollectionCV_DR, new CSzs2D(strTituloEixoX_DR, "CV(%)"), EnumTemasMicrosoft.Office, enumTipoGraficoCV_DR);
            MainWindow.CriaEExibeEmGridC1Chart(gridChart_t_DR, cPointCollectiont_DR, new CSzs2D(strTituloEixoX_DR, "t(h)"), EnumTemasMicrosoft.Office, enumTipoGraficot_DR);
        }
        /// <summary>
        /// Obtém os nomes do orgão em inglês e português conforme o tipo de dosimetria
        /// e lê os dados da simulação de Δr correspondentes.
        /// </summary>
        private SortedList<string, double[]>
            ObtemNomeOrgaoEDados(EnumGraficosDosimetria enumTipoGraficoDosimetrico)
        {
            // Both names are cleared first, so a type not handled below leaves them null, and
            // Rz_H_Total leaves the English name null when no entry matches.
            strNomeOrgaoIngles_Simulacao = null; strNomeOrgaoPortugues_Simulacao = null;
            string[] strsOrgaosEScpCgDms;
            if (enumTipoGraficoDosimetrico == EnumGraficosDosimetria.Rz_H_Total)
            {
                // The organ combo shows Portuguese names, while the data are keyed by the English
                // name found here.
                strNomeOrgaoPortugues_Simulacao = comboBoxOrgaos.SelectedValue as string;
                // Contains is a substring test and the first match wins, so a name contained in an
                // earlier entry resolves to that entry.
                for (int i = 0; i < listStrNomesOrgaosInglesPortugues.Count - 3; i++)
                    if (listStrNomesOrgaosInglesPortugues[i].Contains(strNomeOrgaoPortugues_Simulacao))
                    {
                        strsOrgaosEScpCgDms = listStrNomesOrgaosInglesPortugues[i].Split(CStringMistas.cPontoEVirgula);
                        strNomeOrgaoIngles_Simulacao = strsOrgaosEScpCgDms[0];
                        break;
                    }
            }
            else if (enumTipoGraficoDosimetrico == EnumGraficosDosimetria.Rz_H_Sec)
            {
                // The last three entries of the list hold the fixed names for Rz_H_Sec (Count-3),
                // CIC (Count-2) and CMC (Count-1).
                strsOrgaosEScpCgDms = listStrNomesOrgaosInglesPortugues[listStrNomesOrgaosInglesPortugues.Count - 3].Split(CStringMistas.cPontoEVirgula);
                strNomeOrgaoIngles_Simulacao = strsOrgaosEScpCgDms[0];
                strNomeOrgaoPortugues_Simulacao = strsOrgaosEScpCgDms[1];
            }
            else if (enumTipoGraficoDosimetrico == EnumGraficosDosimetria.CIC)
            {
                strsOrgaosEScpCgDms = listStrNomesOrgaosInglesPortugues[listStrNomesOrgaosInglesPortugues.Count - 2].Split(CStringMistas.cPontoEVirgula);
                strNomeOrgaoIngles_Simulacao = strsOrgaosEScpCgDms[0];
                strNomeOrgaoPortugues_Simulacao = strsOrgaosEScpCgDms[1];
            }
            else if (enumTipoGraficoDosimetrico == EnumGraficosDosimetria.CMC)
            {
                strsOrgaosEScpCgDms = listStrNomesOrgaosInglesPortugues[listStrNomesOrgaosInglesPortugues.Count - 1].Split(CStringMistas.cPontoEVirgula);
                strNomeOrgaoIngles_Simulacao = strsOrgaosEScpCgDms[0];
                strNomeOrgaoPortugues_Simulacao = strsOrgaosEScpCgDms[1];
            }
            else return null;
            // The data are read with the English name and the given dosimetry type.
            return
                MainWindow.ObterDadosDaSimulacaoDeltaR(strNomeOrgaoIngles_Simulacao, strsChaves_SimulacaoDeltaR, listStrArquivoEntradaDeltaR, enumTipoGraficoDosimetrico);
        }
        /// <summary>
        /// Preenche a tabela: a primeira linha tem os títulos das colunas e as demais, para cada energia,
        /// os valores de cada Δr (dose ou CIC/CMC, CV e t).
        /// </summary>
        private List<CLinha50> PreencheTabela(SortedList<string, double[]> sortedListDadosTabela, EnumGraficosDosimetria enumTipoGraficoDosimetrico)
        {
            // Overwrites the shared lists from the new data's keys, which DadosParaGraficos_E and
            // DadosParaGraficos_DR depend on.
            listaDoubleEnergia_Simulacao = MainWindow.ObtemListaDouble_VarX(sortedListDadosTabela, CStringMistas.cSublinhado);
            listaDoubleDeltaR_Simulacao = MainWindow.ObtemListaDouble_VarY(sortedListDadosTabela, CStringMistas.cSublinhado);
            // A CLinha50 row always has 50 cells. Rz types use 1 + 3·nΔr of them; for example, 4
            // Δr values give 13 columns, namely Energia, then value, CV and t for each Δr. With
            // more than 16 Δr values the header loop writes past cell 49 and throws.
            int lenLinha50 = 50,                        // determina as colunas
                iIndexParaTabela_ERTotal = 3 * listaDoubleDeltaR_Simulacao.Count + 1;
            string strKey;
            string[] strsLinha50in_SIGLA_DoCgOrgaos_EOutras =
            new string[lenLinha50];
            double dose;
            List<CLinha50> listaCLinha50Retorno = new List<CLinha50>();
            int cont;
            if (enumTipoGraficoDosimetrico == EnumGraficosDosimetria.Rz_H_Total || enumTipoGraficoDosimetrico == EnumGraficosDosimetria.Rz_H_Sec)
            {
                // The body advances cont by itself, and the loop adds one more, so each pass fills
                // one group of three. From cont = 0 it writes "Energia" at 0 and a group at 1–3;
                // the next pass starts at 4, and (cont - 1) / 3 maps cells 1–3 to Δr[0] and 4–6 to
                // Δr[1].
                for (cont = 0; cont < lenLinha50; cont++)
                    if (cont < iIndexParaTabela_ERTotal)
                    {
                        if (cont == 0) strsLinha50in_SIGLA_DoCgOrgaos_EOutras[cont++] = "Energia";
                        // The value header is "D/INAK" for Rz_H_Total and "E/INAK" for Rz_H_Sec.
                        if (enumTipoGraficoDosimetrico == EnumGraficosDosimetria.Rz_H_Total)
                            strsLinha50in_SIGLA_DoCgOrgaos_EOutras[cont] =
                            string.Format("D/INAK, Δr = {0}", listaDoubleDeltaR_Simulacao[(cont - 1) / 3]);
                        else
                            strsLinha50in_SIGLA_DoCgOrgaos_EOutras[cont] =
                            string.Format("E/INAK, Δr = {0}", listaDoubleDeltaR_Simulacao[(cont - 1) / 3]);
                        cont++;
                        strsLinha50in_SIGLA_DoCgOrgaos_EOutras[cont] =
                            string.Format("CV(%), Δr = {0}", listaDoubleDeltaR_Simulacao[(cont - 1) / 3]);
                        cont++;
                        strsLinha50in_SIGLA_DoCgOrgaos_EOutras[cont] =
                            string.Format("t(h), Δr = {0}", listaDoubleDeltaR_Simulacao[(cont - 1) / 3]);
                    }
                    else
                        strsLinha50in_SIGLA_DoCgOrgaos_EOutras[cont] = string.Empty;
                // Row 0 of the result is the header row; the energy rows follow in list order.
                listaCLinha50Retorno.Add(new CLinha50(strsLinha50in_SIGLA_DoCgOrgaos_EOutras));
                for (cont = 0; cont < listaDoubleEnergia_Simulacao.Count; cont++)
                {
                    // A fresh array is needed because CLinha50 is given this array, and refilling
                    // the old one could alter the row already added.
                    strsLinha50in_SIGLA_DoCgOrgaos_EOutras = new string[lenLinha50];
                    strsLinha50in_SIGLA_DoCgOrgaos_EOutras[0] = listaDoubleEnergia_Simulacao[cont].ToString();
                    for (int j = 1; j < lenLinha50; j++)
                        if (j < iIndexParaTabela_ERTotal)
                        {
                            // The key is rebuilt from the energy text just written and the Δr
                            // text, and must match the data's "energia_Δr" keys exactly, including
                            // number formatting.
                            strKey = string.Format("{0}_{1}", strsLinha50in_SIGLA_DoCgOrgaos_EOutras[0], listaDoubleDeltaR_Simulacao[(j - 1) / 3]);
                            // Linear search over every key; when no key matches, the group's three
                            // cells stay null and j advances by one without filling them.
                            for (int i = 0; i < sortedListDadosTabela.Count; i++)
                                if (sortedListDadosTabela.Keys[i].Equals(strKey))
                                {
                                    dose = sortedListDadosTabela.Values[i][0];
                                    // Each match writes three cells and advances j to the group's
                                    // last cell, so the for loop's j++ lands on the next group.
                                    strsLinha50in_SIGLA_DoCgOrgaos_EOutras[j++] = dose.ToString("E4");
                                    dose = sortedListDadosTabela.Values[i][1];
                                    // A CV of 0 with a value of 0 is written as 100.
                                    if (dose == 0 && (sortedListDadosTabela.Values[i][0] == 0 || sortedListDadosTabela.Values[i][0] == 0))
                                        dose = 100;
                                    // The value uses E4 and CV and t use F3, and the charts are
                                    // parsed from this text, so they carry the same rounding.
                                    strsLinha50in_SIGLA_DoCgOrgaos_EOutras[j++] = dose.ToString("F3");
                                    dose = sortedListDadosTabela.Values[i][2];
                                    strsLinha50in_SIGLA_DoCgOrgaos_EOutras[j] = dose.ToString("F3");
                                    break;
                                }
                        }
                        else
                            strsLinha50in_SIGLA_DoCgOrgaos_EOutras[j] = string.Empty;
                    listaCLinha50Retorno.Add(new CLinha50(strsLinha50in_SIGLA_DoCgOrgaos_EOutras));
                }
            }
            else if (enumTipoGraficoDosimetrico == EnumGraficosDosimetria.CIC || enumTipoGraficoDosimetrico == EnumGraficosDosimetria.CMC)
            {
                // CIC and CMC use two columns per Δr (value and t); for example, 4 Δr values give
                // 9 columns. More than 24 Δr values overrun the 50 cells.
                iIndexParaTabela_ERTotal = 2 * listaDoubleDeltaR_Simulacao.Count + 1;
                // The same counting as the Rz header loop, with groups of two, so (cont - 1) / 2
                // gives the Δr index.
                for (cont = 0; cont < lenLinha50; cont++)
                    if (cont < iIndexParaTabela_ERTotal)
                    {
                        if (cont == 0) strsLinha50in_SIGLA_DoCgOrgaos_EOutras[cont++] = "Energia";
                        if (enumTipoGraficoDosimetrico == EnumGraficosDosimetria.CIC)
                            strsLinha50in_SIGLA_DoCgOrgaos_EOutras[cont] =
                            string.Format("CIC, Δr = {0}", listaDoubleDeltaR_Simulacao[(cont - 1) / 2]);
                        else
                            strsLinha50in_SIGLA_DoCgOrgaos_EOutras[cont] =
                            string.Format("CMC, Δr = {0}", listaDoubleDeltaR_Simulacao[(cont - 1) / 2]);
                        cont++;
                        strsLinha50in_SIGLA_DoCgOrgaos_EOutras[cont] =
                            string.Format("t(h), Δr = {0}", listaDoubleDeltaR_Simulacao[(cont - 1) / 2]);
                    }
                    else
                        strsLinha50in_SIGLA_DoCgOrgaos_EOutras[cont] = string.Empty;
                listaCLinha50Retorno.Add(new CLinha50(strsLinha50in_SIGLA_DoCgOrgaos_EOutras));
                for (cont = 0; cont < listaDoubleEnergia_Simulacao.Count; cont++)
                {
                    strsLinha50in_SIGLA_DoCgOrgaos_EOutras = new string[lenLinha50];
                    strsLinha50in_SIGLA_DoCgOrgaos_EOutras[0] = listaDoubleEnergia_Simulacao[cont].ToString();
                    for (int j = 1; j < lenLinha50; j++)
                        if (j < iIndexParaTabela_ERTotal)
                        {
                            // The same key match as above; each match writes the value and t in F3
                            // and leaves j on the t cell.
                            strKey = string.Format("{0}_{1}", strsLinha50in_SIGLA_DoCgOrgaos_EOutras[0], listaDoubleDeltaR_Simulacao[(j - 1) / 2]);
                            for (int i = 0; i < sortedListDadosTabela.Count; i++)
                                if (sortedListDadosTabela.Keys[i].Equals(strKey))
                                {
                                    dose = sortedListDadosTabela.Values[i][0];
                                    strsLinha50in_SIGLA_DoCgOrgaos_EOutras[j++] = dose.ToString("F3");
                                    dose = sortedListDadosTabela.Values[i][1];
                                    strsLinha50in_SIGLA_DoCgOrgaos_EOutras[j] = dose.ToString("F3");
                                    break;
                                }
                        }
                        else
                            strsLinha50in_SIGLA_DoCgOrgaos_EOutras[j] = string.Empty;
                    listaCLinha50Retorno.Add(new CLinha50(strsLinha50in_SIGLA_DoCgOrgaos_EOutras));
                }
            }
            // The result holds one header row plus one row per energy.
            return listaCLinha50Retorno;
        }
        /// <summary>
        /// Monta as coordenadas dos pontos dos gráficos CC, CV e t em função da energia, para o Δr escolhido.
        /// </summary>
        private double[,] DadosParaGraficos_E(List<CLinha50> listaCLinha50_Tabela, double deltaR, EnumGraficosDosimetria enumTipoGraficoDosimetrico)
        {
            int nIndexInicio = 0;
            // n24 is the number of columns in each point row: energy, value, CV and t (4) for the
            // Rz types, or energy, value and t (3) for CIC and CMC.
            int n24 = (enumTipoGraficoDosimetrico == EnumGraficosDosimetria.Rz_H_Total ||
                       enumTipoGraficoDosimetrico == EnumGraficosDosimetria.Rz_H_Sec) ? 4 : 3;
            // StrsNaoVazias drops empty cells, so positions here match table columns only while no
            // filled cell lies between them. The start is the first header whose text ends with
            // "= " followed by deltaR.ToString(), and it stays 0 if none does.
            CListString listStrDadosTabela0 = CLinha50.StrsNaoVazias(listaCLinha50_Tabela[0]);
            // The "= " prefix keeps "Δr = 0.1" from matching a chosen Δr of 1. The match finds the
            // value header of the group, because it is the group's first column.
            for (int i = 0; i < listStrDadosTabela0.Count; i++)
                if (listStrDadosTabela0[i].EndsWith("= " + deltaR.ToString()))
                {
                    nIndexInicio = i;
                    break;
                }
            // This bounds j1: from nIndexInicio, n24 - 1 cells are copied, ending just below
            // n24p1.
            int n24p1 = nIndexInicio + n24 - 1;
            // There is one point row per energy, so the table must have as many energy rows as the
            // shared energy list, which PreencheTabela guarantees by filling both.
            double[,] gbr2d_Tabela_PointsGraficos = new double[listaDoubleEnergia_Simulacao.Count, n24];
            for (int i = 0; i < gbr2d_Tabela_PointsGraficos.GetLength(0); i++)
            {
                int j2 = 0;
                // For each table row, j1 = 0 stores the energy, and the first j1 at or past
                // nIndexInicio copies the group's remaining cells in one pass. For example, with
                // Δr values [0.5, 1] and Δr 1 chosen, nIndexInicio is 4, so cells 4–6 supply
                // value, CV and t. With no match it stays 0 and cells 1–3, the first Δr, are used.
                while (j2 < n24)
                    for (int j1 = 0; j1 < n24p1; j1++)
                    {
                        // Table row i + 1 is used because row 0 is the header; it is split again
                        // on each j1 pass with the same result.
                        listStrDadosTabela0 = CLinha50.StrsNaoVazias(listaCLinha50_Tabela[i + 1]);
                        if (j1 == 0)
                            gbr2d_Tabela_PointsGraficos[i, j2++] = Convert.ToDouble(listStrDadosTabela0[j1]);
                        else if (j1 >= nIndexInicio)
                            while (j2 < n24)
                            {
                                // j1 is advanced here too, so after the copy the for loop reaches
                                // n24p1 and ends, and the outer while exits because j2 equals n24.
                                gbr2d_Tabela_PointsGraficos[i, j2] = Convert.ToDouble(listStrDadosTabela0[j1++]);
                                j2++;
                            }
                    }
            }
            return gbr2d_Tabela_PointsGraficos;
        }
        /// <summary>
        /// Monta as coordenadas dos pontos dos gráficos CC, CV e t em função de Δr, para a energia escolhida.
        /// </summary>
        private double[,] DadosParaGraficos_DR(List<CLinha50> listaCLinha50_Tabela, double energia, EnumGraficosDosimetria enumTipoGraficoDosimetrico)
        {
            int nIndexInicio = 0;
            int n24 = (enumTipoGraficoDosimetrico == EnumGraficosDosimetria.Rz_H_Total ||
                       enumTipoGraficoDosimetrico == EnumGraficosDosimetria.Rz_H_Sec) ? 4 : 3;
            int linha;
            // Row 0's first cell is "Energia", so only a data row whose energy text equals
            // energia.ToString() can match.
            for (linha = 0; linha < listaCLinha50_Tabela.Count; linha++)
                if (listaCLinha50_Tabela[linha].Str01.Equals(energia.ToString()))
                {
                    nIndexInicio = linha;
                    break;
                }
            CListString listStrDadosTabela = CLinha50.StrsNaoVazias(listaCLinha50_Tabela[nIndexInicio]);
            double[,] gbr2d_Tabela_PointsGraficos = new double[listaDoubleDeltaR_Simulacao.Count, n24];
            // From here on, linha is a cursor into the row's non-empty cells, starting after the
            // energy cell.
            linha = 1;
            // Each point row takes Δr from the list and the next n24 - 1 cells in order. For
            // example, cells [E, v0, cv0, t0, v1, cv1, t1] give rows (Δr0, v0, cv0, t0) and (Δr1,
            // v1, cv1, t1). The while with a break acts as an if, so once the cells run out, the
            // remaining rows stay zero.
            for (int i = 0; i < gbr2d_Tabela_PointsGraficos.GetLength(0); i++)
                while (linha < listStrDadosTabela.Count)
                {
                    int j2 = 0;
                    while (j2 < n24)
                    {
                        gbr2d_Tabela_PointsGraficos[i, j2] =
                            j2 == 0 ? listaDoubleDeltaR_Simulacao[i] : Convert.ToDouble(listStrDadosTabela[linha++]);
                        j2++;
                    }
                    break;
                }
            return gbr2d_Tabela_PointsGraficos;
        }
        /// <summary>
        /// Atualiza os títulos dos 6 gráficos com o orgão/tecido, o Δr e a energia escolhidos.
        /// </summary>
        private void AtualizaTitulos(EnumGraficosDosimetria enumTipoGraficoDosimetrico)
        {
            // Only Rz_H_Total, where an organ is chosen, gets the "ÓRGÃO/TECIDO:" prefix; the
            // other types show the fixed entry's Portuguese name alone.
            string strOrgSnaTabela = enumTipoGraficoDosimetrico == EnumGraficosDosimetria.Rz_H_Total ?
                string.Format("ÓRGÃO/TECIDO: {0} -", strNomeOrgaoPortugues_Simulacao) : strNomeOrgaoPortugues_Simulacao;
            // Energy charts show the fixed Δr (Y) and Δr charts show the fixed energy (X); the CV
            // titles are set even when those charts are hidden.
            textBlockTituloCC_E.Text = strOrgSnaTabela + string.Format(" Δr = {0} cm", ptr2dEnergiaDeltaR_Simulacao.Y);
            textBlockTituloCV_E.Text = strOrgSnaTabela + string.Format(" Δr = {0} cm", ptr2dEnergiaDeltaR_Simulacao.Y);
            textBlockTitulot_E.Text = strOrgSnaTabela + string.Format(" Δr = {0} cm", ptr2dEnergiaDeltaR_Simulacao.Y);
            textBlockTituloCC_DR.Text = strOrgSnaTabela + string.Format(" E = {0} keV", ptr2dEnergiaDeltaR_Simulacao.X);
            textBlockTituloCV_DR.Text = strOrgSnaTabela + string.Format(" E = {0} keV", ptr2dEnergiaDeltaR_Simulacao.X);
            textBlockTitulot_DR.Text = strOrgSnaTabela + string.Format(" E = {0} keV", ptr2dEnergiaDeltaR_Simulacao.X);
        }
    }
}
