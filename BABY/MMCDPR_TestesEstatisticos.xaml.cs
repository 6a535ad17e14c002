/*
 * Runs statistical tests on random number generators in a WPF window and reports each result as a
 * table, a chart or a message box. The user picks a generator and a test from two groups of radio
 * buttons, whose Tag values become flagGNAs and flagTesteEstatistico, and types a sample count.
 * Dialogs can adjust each test's parameters. CriaTabelasEGraficos then calls CEstatistica for the
 * chosen pair, fills dataGridSaidaAmostras through the PreencheTabela helpers and stores chart
 * points in colecaoPtr2dAtual or vtColecoesPtr2dAtuais. A chart is drawn only after
 * bAtualizarGraficos is set, and bAtualizarLayout asks LayoutUpdated for one more redraw once the
 * layout has settled, so the chart gets the grid's real size. After the first Calcular click,
 * bDesenhar lets any change of generator, test, chart type or window size recompute everything.
 */
using QualaLor;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Media3D;

namespace BABY
{
    /// <summary>
    /// Lógica interna para MMCDPR_TestesEstatisticos.xaml
    /// </summary>
    public partial class MMCDPR_TestesEstatisticos : Window
    {
        /// <summary>
        /// bDesenhar becomes true on the first Calcular click and from then on lets the generator,
        /// test, chart-type and resize events recompute. bFecharAbrirJanela makes the next Closing
        /// reset the window instead of closing it. bAtualizarGraficos stays false until the first
        /// computation has run, so that first pass fills tables and texts only. bAtualizarLayout
        /// requests one redraw from the LayoutUpdated handler.
        /// </summary>
        bool bDesenhar, bFecharAbrirJanela, bAtualizarGraficos = false, bAtualizarLayout;
        /// <summary>
        /// Series labels for the four-generator charts, in the same order as the four collections
        /// and as vtPinceisSimbolos, which gives each label its brush by index.
        /// </summary>
        readonly string[] strsLegendasGNAs = { "GNAC#", "GNAHP", "GNALC", "GNACUNI" };
        string strSeparadorDecimal;
        /// <summary>
        /// flagGNAs holds the Tag of the checked generator: 0 to 3 select one generator, with 2
        /// being the congruential one that reads ptr3dLC_ACM, and any value of 4 or more runs all
        /// four together. flagTesteEstatistico holds the Tag of the checked test, 0 to 5, and
        /// chooses the branch of CriaTabelasEGraficos.
        /// </summary>
        int flagGNAs, flagTesteEstatistico;
        EnumTipoGrafico enumTipoGrafico;
        /// <summary>
        /// Test parameters edited in SizeColunaLinhaFatiaWPF dialogs. NSubintervalos is shared by
        /// the subinterval test and the χ² test, so setting it for one also changes the other.
        /// NChiQuadradoEstimados stays 0 until the χ² dialog is confirmed.
        /// </summary>
        uint NSubintervalos, NChiQuadradoEstimados, NSimulacoesTesteSemente, NSimulacoesTesteParidade;
        /// <summary>
        /// Rebuilt at the end of every CriaTabelasEGraficos call; STRColunas titles the X axis and
        /// STRLinhas the Y axis in both chart builders.
        /// </summary>
        CSzs2D szs2dTitulosEixos;
        /// <summary>
        /// Hold a radio button of each group. Each Checked handler reassigns the other group's
        /// field while scanning it, and every recomputation reads their Content as the labels of
        /// the run.
        /// </summary>
        RadioButton radioButtonGNAs, radioButtonTesteEstatistico;
        readonly Brush[] vtPinceisSimbolos = { Brushes.Red, Brushes.Green, Brushes.Blue, Brushes.Violet };
        /// <summary>
        /// Parameters of the congruential generator: X, Y and Z hold a, c and m of R(i) = [a *
        /// R(i-1) + c] % m, as the parameter dialog labels them. They are passed to every
        /// CEstatistica call for generator 2 and for the four-generator runs.
        /// </summary>
        Point3D ptr3dLC_ACM;
        /// <summary>
        /// Lista contendo os valores Quantil sig=0,001;0,01;0,02;0,05;0,10;0,25;0,50;0,75;0,90;0,95;0,98;0,99;0,999
        /// graus de liberdade=0->100
        /// </summary>
        List<string> listStrTabelaChiQuadrado;
        /// <summary>
        /// Chart data of the last computation: colecaoPtr2dAtual for a single generator,
        /// vtColecoesPtr2dAtuais for the four-generator runs; at most one of them is set after a
        /// run.
        /// </summary>
        PointCollection colecaoPtr2dAtual;
        PointCollection[] vtColecoesPtr2dAtuais;
        /// <summary>
        /// Reads the current culture's decimal separator once, because the CEstatistica calls take
        /// it as a parameter. Also loads the χ² quantile table from the zipped resource before any
        /// test can need it. The window is sized to 80% by 70% of the primary screen's full-screen
        /// client area; on a 1920 by 1080 area that gives 1536 by 756.
        /// </summary>
        public MMCDPR_TestesEstatisticos()
        {
            InitializeComponent();

            strSeparadorDecimal = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            listStrTabelaChiQuadrado = ZipHelper.Unzip(Properties.Resources.TabelaChiQuadrado);

            stackPanelGraficoTabela.Visibility = Visibility.Hidden;
            // Default a, c and m used until the user confirms other values in the congruential
            // dialog.
            ptr3dLC_ACM = new Point3D((106), (1283), (6075));
            NSimulacoesTesteSemente = 50;
            NSimulacoesTesteParidade = 50;
            NSubintervalos = 50;
            Width = 0.8 * System.Windows.SystemParameters.FullPrimaryScreenWidth;
            Height = 0.7 * System.Windows.SystemParameters.FullPrimaryScreenHeight;

            enumTipoGrafico = EnumTipoGrafico.Cilindros;
            textBoxNAmostras.Focus();
        }

        #region Programação dos eventos disparados pelos controles
        /// <summary>
        /// Shared handler for the context menu items and the buttons; the Tag, converted to int,
        /// selects the action. A missing Tag converts to 0. Menu Tag 0 saves the chart panel as
        /// PNG, any other menu Tag closes the window, and Tag 2 also ends the application. Button
        /// Tag 0 validates the input and computes, Tag 1 resets the window through Window_Closing,
        /// and any other button closes both secondary and main windows through CControles.
        /// </summary>
        private void menuItemContextMenuButton_Click(object sender, RoutedEventArgs e)
        {
            if (sender is MenuItem)
            {
                MenuItem menuItem = sender as MenuItem;
                int iIndexContextoMenuButton = Convert.ToInt32(menuItem.Tag);

                if (iIndexContextoMenuButton == 0)
                {
                    // CIO builds the PNG save dialog; cancelling returns without setting the
                    // layout flag.
                    System.Windows.Forms.SaveFileDialog saveFileDialogBMP = CIO.CriaSaveFileDialogBMP(EnumImageFormat.PNG, "Salvar Imagem PNG Como...");

                    if (saveFileDialogBMP.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        CIO.SalvaImagemDeControlePNG(stackPanelChartTestesEstatisticos, saveFileDialogBMP.FileName);

                        // Asks the next LayoutUpdated pass to redraw the chart with the panel's
                        // current size.
                        bAtualizarLayout = true;
                    }
                    else return;
                }
                else
                {
                    Close();

                    // Close first runs Window_Closing; with bFecharAbrirJanela false there the
                    // close goes through, and Tag 2 then shuts down the whole application.
                    if (iIndexContextoMenuButton == 2) Application.Current.Shutdown();
                }
            }
            else if (sender is Button)
            {
                Button button = sender as Button;
                int iIndexButton = Convert.ToInt32(button.Tag);

                if (iIndexButton == 0)
                {
                    TextBox textBoxNumeral = new TextBox();

                    try
                    {
                        // Validation errors are raised as exceptions, so that a single catch shows
                        // the message and moves the focus.
                        if ((string.IsNullOrEmpty(textBoxNAmostras.Text)) == true)
                        {
                            textBoxNumeral = textBoxNAmostras;

                            throw (new Exception("Digite um valor para o nº de amostras!"));
                        }
                        // radioButtonGNAs and radioButtonTesteEstatistico are only assigned by the
                        // Checked handlers, so these checks rely on a radio button of each group
                        // having been checked before.
                        if ((radioButtonGNAs.IsChecked) == false)
                        {
                            textBoxNumeral = textBoxNAmostras;

                            throw (new Exception("Escolha um GNAs!!!"));
                        }
                        if ((radioButtonTesteEstatistico.IsChecked) == false)
                        {
                            textBoxNumeral = textBoxNAmostras;

                            throw (new Exception("Escolha um Teste Estatístico!!!"));

                        }

                        // bAtualizarLayout is set before the computation, so the layout pass
                        // caused by showing the result panel redraws once more. By then
                        // bAtualizarGraficos, set just after the call, is true, and the chart is
                        // drawn at the grid's real size.
                        if (bDesenhar == false) bDesenhar = true;

                        if (bAtualizarLayout == false) bAtualizarLayout = true;

                        // Parsing through double in the current culture accepts input such as 1e3
                        // or a decimal number, and the cast to uint truncates: "250.9" runs 250
                        // samples.
                        CriaTabelasEGraficos(enumTipoGrafico, flagGNAs, flagTesteEstatistico, (uint)Convert.ToDouble(textBoxNAmostras.Text), radioButtonGNAs.Content.ToString(), radioButtonTesteEstatistico.Content.ToString());

                        // From here on every CriaTabelasEGraficos call also draws the chart, not
                        // just the tables.
                        bAtualizarGraficos = true;
                    }
                    catch (Exception exc)
                    {
                        MessageBox.Show(exc.Message);

                        textBoxNumeral.Focus();
                    }
                }
                else if (iIndexButton == 1)
                {
                    // Makes Window_Closing cancel this close and clear the inputs, so the window
                    // stays open for a new run.
                    bFecharAbrirJanela = true;

                    Close();
                }
                else CControles.FechaJanelasSecundariaEPrincipalWPF(this);
            }
        }

        /// <summary>
        /// Context menu of the results table: Tag 0 copies dataGridSaidaAmostras to the clipboard,
        /// Tag 1 closes this window, and any other Tag closes the secondary and main windows.
        /// </summary>
        private void menuItemContextMenuDataGrid_Click(object sender, RoutedEventArgs e)
        {
            if (sender is MenuItem)
            {
                MenuItem menuItem = sender as MenuItem;
                int iIndexContextoMenuButton = Convert.ToInt32(menuItem.Tag);

                if (iIndexContextoMenuButton == 0) CControles.CopiaDataGridToClipboard(dataGridSaidaAmostras);
                else if (iIndexContextoMenuButton == 1) Close();
                else CControles.FechaJanelasSecundariaEPrincipalWPF(this);
            }
        }

        /// <summary>
        /// Records the chosen generator and scans gridTestesEstatisticos for a checked test; the
        /// Calcular button is enabled only when both groups have a checked radio button. An empty
        /// sample count stops here with a message. For generator 2, or for all generators, the
        /// congruential parameters are asked first, and cancelling that dialog returns without
        /// recomputing. A recomputation follows only after the first Calcular click.
        /// </summary>
        private void radioButtonGNAs_Checked(object sender, RoutedEventArgs e)
        {
            RadioButton radioButton = sender as RadioButton;

            if (radioButton.IsChecked == true)
            {
                if ((string.IsNullOrEmpty(textBoxNAmostras.Text)) == true)
                {
                    MessageBox.Show("Digite o nº de amostras!!!");

                    textBoxNAmostras.Focus();
                }
                else
                {
                    // Hides results of the previous pair, which no longer match the selection.
                    if (stackPanelGraficoTabela.Visibility == Visibility.Visible) stackPanelGraficoTabela.Visibility = Visibility.Hidden;

                    radioButtonGNAs = radioButton;

                    flagGNAs = Convert.ToInt32(radioButton.Tag);

                    radioButtonTesteEstatistico = null;

                    // The scan assigns each radio button it meets to the field. When none is
                    // checked, it ends on the last one, which is unchecked, so the check before
                    // recomputing returns.
                    for (int i = 0; i < gridTestesEstatisticos.Children.Count; i++)
                        if (gridTestesEstatisticos.Children[i] is RadioButton)
                        {
                            radioButtonTesteEstatistico = gridTestesEstatisticos.Children[i] as RadioButton;
                            if (radioButtonTesteEstatistico.IsChecked == true)
                            {
                                flagTesteEstatistico = Convert.ToInt32(radioButtonTesteEstatistico.Tag);

                                if (buttonCalcularGraficos.IsEnabled == false) buttonCalcularGraficos.IsEnabled = true;
                                break;
                            }
                        }

                    // Tags 2 and 4 are the runs that use the congruential generator, so its a, c
                    // and m are edited here, starting from the values now in ptr3dLC_ACM.
                    if ((flagGNAs == 2) || (flagGNAs == 4))
                    {
                        SizeColunaLinhaFatiaWPF sizeColunaLinhaFatiaWPF = new SizeColunaLinhaFatiaWPF(this.Icon, "GNA Linear Congruente R(i) = [a * R(i-1) + c] % m", new double[] { ptr3dLC_ACM.X, ptr3dLC_ACM.Y, ptr3dLC_ACM.Z }, new string[] { "a:", "c:", "m:" });
                        sizeColunaLinhaFatiaWPF.ShowDialog();
                        // bCalcular tells whether the dialog was confirmed; on cancel the old
                        // parameters stay and nothing is recomputed.
                        if (sizeColunaLinhaFatiaWPF.bCalcular) ptr3dLC_ACM = sizeColunaLinhaFatiaWPF.ptr3dXYZ_Obj;
                        else return;
                    }

                    // Before the first Calcular click (bDesenhar false) the selection is only
                    // stored.
                    if ((bDesenhar == false) || (radioButtonTesteEstatistico.IsChecked != true)) return;

                    // Recomputes with the new generator and the unchanged sample count and test.
                    CriaTabelasEGraficos(enumTipoGrafico, flagGNAs, flagTesteEstatistico, (uint)Convert.ToDouble(textBoxNAmostras.Text), radioButtonGNAs.Content as string, radioButtonTesteEstatistico.Content as string);
                }
            }
        }

        /// <summary>
        /// Counterpart of the generator handler for the test group: records the test, scans
        /// gridGNAs for a checked generator, and for tests 1, 2, 3 and 5 opens a dialog for that
        /// test's parameter. Here, cancelling a dialog does not return: the old parameter value is
        /// kept and the recomputation still runs once drawing is active.
        /// </summary>
        private void radioButtonTestesEstatisticos_Checked(object sender, RoutedEventArgs e)
        {
            RadioButton radioButton = sender as RadioButton;

            if (radioButton.IsChecked == true)
            {
                if ((string.IsNullOrEmpty(textBoxNAmostras.Text)) == true)
                {
                    MessageBox.Show("Digite o nº de amostras!!!");

                    textBoxNAmostras.Focus();
                }
                else
                {
                    if (stackPanelGraficoTabela.Visibility == Visibility.Visible) stackPanelGraficoTabela.Visibility = Visibility.Hidden;

                    radioButtonTesteEstatistico = radioButton;

                    flagTesteEstatistico = Convert.ToInt32(radioButton.Tag);

                    radioButtonGNAs = null;

                    for (int i = 0; i < gridGNAs.Children.Count; i++)
                        if (gridGNAs.Children[i] is RadioButton)
                        {
                            radioButtonGNAs = gridGNAs.Children[i] as RadioButton;
                            if (radioButtonGNAs.IsChecked == true)
                            {
                                flagGNAs = Convert.ToInt32(radioButtonGNAs.Tag);

                                if (buttonCalcularGraficos.IsEnabled == false) buttonCalcularGraficos.IsEnabled = true;
                                break;
                            }
                        }

                    // Parsed before the dialogs, through double and then truncated to uint, as in
                    // the button handler.
                    uint NAmostrasDesejado = (uint)Convert.ToDouble(textBoxNAmostras.Text);

                    if (flagTesteEstatistico == 1)
                    {
                        // The dialog starts from the current simulation count; a confirmed value
                        // is truncated to uint.
                        SizeColunaLinhaFatiaWPF sizeColunaLinhaFatiaWPF = new SizeColunaLinhaFatiaWPF(this.Icon, "Teste da Semente", new double[] { NSimulacoesTesteSemente }, new string[] { "Nº de Simulações:" });
                        sizeColunaLinhaFatiaWPF.ShowDialog();
                        if (sizeColunaLinhaFatiaWPF.bCalcular) NSimulacoesTesteSemente = (uint)sizeColunaLinhaFatiaWPF.valorX_Obj;
                    }
                    else if (flagTesteEstatistico == 2)
                    {
                        SizeColunaLinhaFatiaWPF sizeColunaLinhaFatiaWPF = new SizeColunaLinhaFatiaWPF(this.Icon, "Teste da Paridade", new double[] { NSimulacoesTesteParidade }, new string[] { "Nº de Simulações:" });
                        sizeColunaLinhaFatiaWPF.ShowDialog();
                        if (sizeColunaLinhaFatiaWPF.bCalcular) NSimulacoesTesteParidade = (uint)sizeColunaLinhaFatiaWPF.valorX_Obj;
                    }
                    else if (flagTesteEstatistico == 3)
                    {
                        SizeColunaLinhaFatiaWPF sizeColunaLinhaFatiaWPF = new SizeColunaLinhaFatiaWPF(this.Icon, "Teste dos Subintervalos", new double[] { NSubintervalos }, new string[] { "Nº de Subintervalos:" });
                        sizeColunaLinhaFatiaWPF.ShowDialog();
                        if (sizeColunaLinhaFatiaWPF.bCalcular) NSubintervalos = (uint)sizeColunaLinhaFatiaWPF.valorX_Obj;
                    }
                    else if (flagTesteEstatistico == 5)
                    {
                        // The χ² dialog always starts from 51 subintervals and 10 estimates, not
                        // from the stored values. The limit of 101 matches the quantile table's 0
                        // to 100 degrees of freedom, because CriaTabelasEGraficos uses
                        // NSubintervalos - 1 degrees: 51 subintervals give 50.
                        SizeColunaLinhaFatiaWPF sizeColunaLinhaFatiaWPF = new SizeColunaLinhaFatiaWPF(this.Icon, "Teste do χ²", new double[] { 51, 10 }, new string[] { "Nº de Subintervalos (≤ 101):", "Quantidade de χ² Estimados:" });
                        sizeColunaLinhaFatiaWPF.ShowDialog();
                        if (sizeColunaLinhaFatiaWPF.bCalcular)
                        {
                            // ptr2dXY_Obj carries both dialog fields: X is the subinterval count
                            // and Y the number of χ² values to estimate.
                            NSubintervalos = (uint)sizeColunaLinhaFatiaWPF.ptr2dXY_Obj.X;
                            NChiQuadradoEstimados = (uint)sizeColunaLinhaFatiaWPF.ptr2dXY_Obj.Y;
                        }
                    }

                    // Before the first Calcular click the selection is only stored; otherwise the
                    // method recomputes with the new test.
                    if ((bDesenhar == false) || (radioButtonGNAs.IsChecked != true)) return;

                    CriaTabelasEGraficos(enumTipoGrafico, flagGNAs, flagTesteEstatistico, NAmostrasDesejado, radioButtonGNAs.Content as string, radioButtonTesteEstatistico.Content as string);
                }
            }
        }

        /// <summary>
        /// Turns the checked chart-type radio button into an EnumTipoGrafico. After the first
        /// computation, it redraws everything and asks for one more redraw once the layout has
        /// settled.
        /// </summary>
        private void radioButtonTipoGrafico_Checked(object sender, RoutedEventArgs e)
        {
            RadioButton radioButtonAtual = sender as RadioButton;

            /* Verificar quando é marcado */
            if (radioButtonAtual.IsChecked == true)
            {
                // The radio button's position among all children of the grid, not among the radio
                // buttons only, indexes
                // MainWindow.sortedListRotuloListaGraficos_EnumTipoGrafico.Values, so the order of
                // the grid's children must match that list's order.
                for (int i = 0; i < gridTipoGraficoTestesEstatisticos.Children.Count; i++)
                    if ((radioButtonAtual == gridTipoGraficoTestesEstatisticos.Children[i]))
                    {
                        enumTipoGrafico = MainWindow.sortedListRotuloListaGraficos_EnumTipoGrafico.Values[i];

                        break;
                    }

                if (bDesenhar == true)
                {
                    CriaTabelasEGraficos(enumTipoGrafico, flagGNAs, flagTesteEstatistico, (uint)Convert.ToDouble(textBoxNAmostras.Text), radioButtonGNAs.Content.ToString(), radioButtonTesteEstatistico.Content.ToString());

                    bAtualizarLayout = true;
                }
            }
        }

        /// <summary>
        /// When bFecharAbrirJanela is set (button Tag 1), the close is cancelled and the window
        /// returns to its empty state: both groups unchecked, sample count cleared and results
        /// hidden. The flag is then cleared, so the next Close really closes. bDesenhar is not
        /// reset, but the empty sample count keeps Window_SizeChanged from recomputing.
        /// </summary>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (bFecharAbrirJanela)
            {
                CControles.DesmarcaRadioButtonEmGrid(gridGNAs);
                CControles.DesmarcaRadioButtonEmGrid(gridTestesEstatisticos);
                textBoxNAmostras.Text = "";
                stackPanelGraficoTabela.Visibility = Visibility.Hidden;
                textBoxNAmostras.Focus();
                bFecharAbrirJanela = false;

                e.Cancel = true;
            }
            else e.Cancel = false;
        }

        /// <summary>
        /// The chart is created with a fixed Width and Height taken from the grid, so a resize
        /// rebuilds it. An empty sample count skips this.
        /// </summary>
        private void Window_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if ((bDesenhar == true) && (string.IsNullOrEmpty(textBoxNAmostras.Text) == false))
                CriaTabelasEGraficos(enumTipoGrafico, flagGNAs, flagTesteEstatistico, (uint)Convert.ToDouble(textBoxNAmostras.Text), radioButtonGNAs.Content.ToString(), radioButtonTesteEstatistico.Content.ToString());
        }

        /// <summary>
        /// LayoutUpdated fires after every layout pass, including passes caused by this redraw, so
        /// the flag is cleared as the one redraw starts to stop a loop; setting bAtualizarLayout asks for
        /// exactly one extra redraw once the new layout has real ActualWidth and ActualHeight.
        /// </summary>
        private void stackPanelGraficoTabela_LayoutUpdated(object sender, EventArgs e)
        {
            if ((bDesenhar == true) && (bAtualizarLayout == true))
            {
                bAtualizarLayout = false;

                // Reuses the stored selection and sample count, so both radio button fields must
                // still refer to the chosen buttons.
                CriaTabelasEGraficos(enumTipoGrafico, flagGNAs, flagTesteEstatistico, (uint)Convert.ToDouble(textBoxNAmostras.Text), radioButtonGNAs.Content.ToString(), radioButtonTesteEstatistico.Content.ToString());
            }
        }
        #endregion

        #region Programação de métodos/funções
        /// <summary>
        /// Resets the stored chart data and the table, shows the result panel with the chart panel
        /// hidden, then branches on the test. Tests 0 and 4 report through a message box and a
        /// table. Tests 1, 2, 3 and 5 set chart points, a title with estimates and a table, then
        /// show the chart panel. In each test, igna below 4 runs one generator (generator 2 with
        /// the congruential parameters) and any other value runs all four. The chart is drawn at
        /// the end only when bAtualizarGraficos is true.
        /// </summary>
        private void CriaTabelasEGraficos(EnumTipoGrafico enumTipoGraficoEntrada, int igna, int itesteEstatistico, uint NAmostrasDesejado,
            string strGNASelecionado, string strTesteEstatisticoSelecionado)
        {
            string strTitulo, strResult = "", strTituloX = "X", strTituloY = "Y";
            double dbMedia, dbDesvio;
            double[] vtrMedia, vtrDesvio;

            // Cleared so that tests 0 and 4, which set no chart data, do not leave the previous
            // test's points to be drawn at the end.
            if (colecaoPtr2dAtual != null) colecaoPtr2dAtual = null;
            if (vtColecoesPtr2dAtuais != null) vtColecoesPtr2dAtuais = null;

            if (stackPanelGraficoTabela.Visibility == Visibility.Hidden) stackPanelGraficoTabela.Visibility = Visibility.Visible;
            // The chart panel stays hidden unless a charted test shows it again at the end of its
            // branch; the old chart in the grid is only hidden, not removed.
            if (stackPanelChartTestesEstatisticos.Visibility == Visibility.Visible) stackPanelChartTestesEstatisticos.Visibility = Visibility.Hidden;
            if (dataGridSaidaAmostras.ItemsSource != null) dataGridSaidaAmostras.ItemsSource = null;

            if (itesteEstatistico == 0)
            {
                List<string> listAmostrasGNAs = new List<string>();
                // Output file names indexed by igna; the last one serves the four-generator run.
                string[] strsNameFileFullPath = { "GNACSharp_Periodo.txt", "GNAHP_Periodo.txt", "GNALC_Periodo.txt", "GNACUNI_Periodo.txt", "TodosGNAs_Periodo.txt" };

                strTitulo = "";

                if (igna < 4)
                {
                    textBlockResultadoNumerico.Text = string.Format("{0}: {1} Variáveis Aleatórias Geradas com o {2}", strTesteEstatisticoSelecionado, NAmostrasDesejado, strGNASelecionado);

                    uint tipoContador = 0;

                    // Generators 0, 1 and 3 are chosen by index; generator 2 needs ptr3dLC_ACM, so
                    // it goes through a separate overload.
                    if ((igna < 2) || (igna == 3))
                        tipoContador = CEstatistica.TestePeriodo(NAmostrasDesejado, igna, strSeparadorDecimal, strsNameFileFullPath[igna], out listAmostrasGNAs);
                    else if (igna == 2)
                    {
                        textBlockResultadoNumerico.Text = string.Format("{0}: {1} Variáveis Aleatórias Geradas com o {2} R(i) = [{3} * R(i-1) + {4}] % {5}",
                            strTesteEstatisticoSelecionado, NAmostrasDesejado, strGNASelecionado, ptr3dLC_ACM.X, ptr3dLC_ACM.Y, ptr3dLC_ACM.Z);

                        tipoContador = CEstatistica.TestePeriodo(NAmostrasDesejado, ptr3dLC_ACM, strsNameFileFullPath[2], out listAmostrasGNAs);
                    }
 
                    // 0 is shown as a period larger than the sample count, any other value as the
                    // period itself: with 1000 samples, 0 gives "Período > 1000" and 37 gives
                    // "Período = 37!!!".
                    strTitulo = tipoContador == 0 ? string.Format("Período > {0}", NAmostrasDesejado) : string.Format("Período = {0}!!!", tipoContador);

                    // Each returned line is split on a space into the integer and real columns.
                    dataGridSaidaAmostras.ItemsSource = PreencheTabela2(listAmostrasGNAs, new string[] { "Inteiros", "Reais" });
                }
                else
                {
                    uint[] vtNPeriodo4GNAs = new uint[4];

                    textBlockResultadoNumerico.Text = string.Format("{0}: {1} Variáveis Aleatórias Geradas com os GNAs C#, HP, LC R(i) = [{2} * R(i-1) + {3}] % {4} e UNI",
                        strTesteEstatisticoSelecionado, NAmostrasDesejado, ptr3dLC_ACM.X, ptr3dLC_ACM.Y, ptr3dLC_ACM.Z);

                    // One period per generator in the order C#, HP, LC, UNI, each shown with the
                    // same rule for 0 as in the single case.
                    vtNPeriodo4GNAs = CEstatistica.TestePeriodo4GNAs(NAmostrasDesejado, ptr3dLC_ACM, strSeparadorDecimal, strsNameFileFullPath[strsNameFileFullPath.Length-1], out listAmostrasGNAs);

                    string strC = vtNPeriodo4GNAs[0] == 0 ? string.Format("Período_C# > {0}", NAmostrasDesejado) : string.Format("Período_C# = {0}!!!", vtNPeriodo4GNAs[0]);
                    string strHP = vtNPeriodo4GNAs[1] == 0 ? string.Format("Período_HP > {0}", NAmostrasDesejado) : string.Format("Período_HP = {0}!!!", vtNPeriodo4GNAs[1]);
                    string strLC = vtNPeriodo4GNAs[2] == 0 ? string.Format("Período_LC > {0}", NAmostrasDesejado) : string.Format("Período_LC = {0}!!!", vtNPeriodo4GNAs[2]);
                    string strUNI = vtNPeriodo4GNAs[3] == 0 ? string.Format("Período_UNI > {0}", NAmostrasDesejado) : string.Format("Período_UNI = {0}!!!", vtNPeriodo4GNAs[3]);

                    strTitulo = string.Format("{0}\n{1}\n{2}\n{3}", strC, strHP, strLC, strUNI);

                    // Each line carries eight space-separated fields, an integer and a real per
                    // generator, matching the eight headers.
                    dataGridSaidaAmostras.ItemsSource = PreencheTabela8(listAmostrasGNAs, new string[] {"C#_Int", "C#_Real", "HP_Int", "HP_Real", "LC_Int", "LC_Real", "UNI_Int", "UNI_Real" }, ' ');
                }
                MessageBox.Show(strTitulo, "Resultado");
            }
            else if (itesteEstatistico == 1)
            {
                // Output file names for this test, indexed as in the other branches.
                string[] strsNameFileFullPath = { "GNACSharp_Semente.txt", "GNAHP_Semente.txt", "GNALC_Semente.txt", "GNACUNI_Semente.txt", "TodosGNAs_Semente.txt" };

                strTituloX = "Simulação";
                strTituloY = "Média das Amostras / Simulação";

                if (igna < 4)
                {
                    // NAmostrasDesejado / NSimulacoesTesteSemente is integer division on uint and
                    // only shapes this text: 1000 samples over 50 simulations show 20 per
                    // simulation, and so do 1010. A simulation count of 0 throws
                    // DivideByZeroException here.
                    textBlockResultadoNumerico.Text = string.Format("{0}: {1} Simulações com {2} Variáveis Aleatórias Geradas usando o {3}",
                        strTesteEstatisticoSelecionado, NSimulacoesTesteSemente, NAmostrasDesejado / NSimulacoesTesteSemente, strGNASelecionado);

                    Point3DCollection point3DMediaDesvio = new Point3DCollection();

                    if ((igna < 2) || (igna == 3))
                        point3DMediaDesvio = new Point3DCollection(CEstatistica.TesteSemente(NAmostrasDesejado, NSimulacoesTesteSemente, igna, strsNameFileFullPath[igna]));
                    else if (igna == 2)
                    {
                        textBlockResultadoNumerico.Text = string.Format("{0}: {1} Simulações com {2} Variáveis Aleatórias Geradas usando o {3} R(i) = [{4} * R(i-1) + {5}] % {6}",
                            strTesteEstatisticoSelecionado, NSimulacoesTesteSemente, NAmostrasDesejado / NSimulacoesTesteSemente, strGNASelecionado, ptr3dLC_ACM.X, ptr3dLC_ACM.Y, ptr3dLC_ACM.Z);

                        point3DMediaDesvio = new Point3DCollection(CEstatistica.TesteSemente(NAmostrasDesejado, NSimulacoesTesteSemente, ptr3dLC_ACM, strsNameFileFullPath[2]));
                    }

                    // Chart points are built from the returned 3D points; the table below lists
                    // all three coordinates as simulation number, mean and seed.
                    colecaoPtr2dAtual = CGraficos.ColecaoPontosGrafico(0, 1, point3DMediaDesvio);

                    // Summary mean and deviation over all simulations, printed in the title in E2
                    // exponent format.
                    dbMedia = CEstatistica.Estimador(point3DMediaDesvio, 2, CEstatistica.Media);
                    dbDesvio = CEstatistica.Desvio(point3DMediaDesvio, 2, CEstatistica.DesvioPadraoMedia);

                    textBlockTituloTestesEstatisticos.Text = string.Format("{0} com o {1}: Nº de Variáveis Aleatórias ≤ {2}; μ = {3}; σ = {4}",
                        strTesteEstatisticoSelecionado, strGNASelecionado, NAmostrasDesejado, dbMedia.ToString("E2"), dbDesvio.ToString("E2"));

                    // The simulation number is printed with F0; the other two columns use an empty
                    // format string, which gives default formatting.
                    dataGridSaidaAmostras.ItemsSource = CTabela.PreencheTabela3(point3DMediaDesvio,
                        new string[] { "Nº da Simulação", "Média das Amostras / Simulação", "Semente" }, new string[] { "F0", "", "" });
                }
                else
                {
                    textBlockResultadoNumerico.Text = string.Format("{0}: Média e Desvio-Padrão Médio de Amostras Usando Todos os GNAs", strTesteEstatisticoSelecionado);

                    // The four-generator run returns one collection per generator in the order C#,
                    // HP, LC, UNI, each turned into a Point3DCollection so the same estimators
                    // apply.
                    Point3DCollection[] vtPoints3DCollectionMediaDesvio = Array.ConvertAll(CEstatistica.TesteSemente4GNAs(NAmostrasDesejado, NSimulacoesTesteSemente, ptr3dLC_ACM, strsNameFileFullPath[strsNameFileFullPath.Length-1]), c => new Point3DCollection(c));

                    vtColecoesPtr2dAtuais = CGraficos.ColecaoPontosGrafico(0, 1, vtPoints3DCollectionMediaDesvio);

                    // Arrays of four values, one per generator, shown as one table row each.
                    vtrMedia = CEstatistica.Estimador(vtPoints3DCollectionMediaDesvio, 2, CEstatistica.Media);
                    vtrDesvio = CEstatistica.Desvio(vtPoints3DCollectionMediaDesvio, 2, CEstatistica.DesvioPadraoMedia);

                    textBlockTituloTestesEstatisticos.Text = string.Format("{0} Usando {1}: Nº de Variáveis Aleatórias ≤ {2}", 
                        strTesteEstatisticoSelecionado, strGNASelecionado, NAmostrasDesejado);

                    // This class's own PreencheTabela3 puts the generator names in the first
                    // column and μ and σ, formatted with F5, in the other two.
                    dataGridSaidaAmostras.ItemsSource = PreencheTabela3(
                        new string[] { "C#", "HP", "LC", "UNI" }, vtrMedia, vtrDesvio, new string[] { "GNA", "μ", "σ" }, new string[] { "F5", "F5" });
                }
                if (stackPanelChartTestesEstatisticos.Visibility == Visibility.Hidden) stackPanelChartTestesEstatisticos.Visibility = Visibility.Visible;
            }
            else if (itesteEstatistico == 2)
            {
                // Output file names for this test, indexed as in the other branches.
                string[] strsNameFileFullPath = { "GNACSharp_Paridade.txt", "GNAHP_Paridade.txt", "GNALC_Paridade.txt", "GNACUNI_Paridade.txt", "TodosGNAs_Paridade.txt" };

                // These axis titles also serve as the first two table headers below.
                strTituloX = "Nº de Variáveis Aleatórias";
                strTituloY = "% de Variáveis Aleatórias Pares";

                if (igna < 4)
                {
                    textBlockResultadoNumerico.Text = string.Format("{0}: {1} Simulações com Variáveis Aleatórias Geradas usando o {2}",
                        strTesteEstatisticoSelecionado, NSimulacoesTesteParidade, strGNASelecionado);

                    Point3DCollection point3DMediaDesvio = new Point3DCollection();

                    if ((igna < 2) || (igna == 3))
                        point3DMediaDesvio = new Point3DCollection(CEstatistica.TesteParidade(NAmostrasDesejado, NSimulacoesTesteParidade, igna, strSeparadorDecimal, strsNameFileFullPath[igna]));
                    else if (igna == 2)
                    {
                        textBlockResultadoNumerico.Text = string.Format("{0}: {1} Simulações com Variáveis Aleatórias Geradas usando o {2} R(i) = [{3} * R(i-1) + {4}] % {5}",
                            strTesteEstatisticoSelecionado, NSimulacoesTesteParidade, strGNASelecionado, ptr3dLC_ACM.X, ptr3dLC_ACM.Y, ptr3dLC_ACM.Z);

                        point3DMediaDesvio = new Point3DCollection(CEstatistica.TesteParidade(NAmostrasDesejado, NSimulacoesTesteParidade, ptr3dLC_ACM, strsNameFileFullPath[2]));
                    }

                    colecaoPtr2dAtual = CGraficos.ColecaoPontosGrafico(0, 1, point3DMediaDesvio);

                    // Summary over all simulations, printed with five decimals in the title.
                    dbMedia = CEstatistica.Estimador(point3DMediaDesvio, 2, CEstatistica.Media);
                    dbDesvio = CEstatistica.Desvio(point3DMediaDesvio, 2, CEstatistica.DesvioPadraoMedia);

                    textBlockTituloTestesEstatisticos.Text = string.Format("{0} com o {1}: Nº de Variáveis Aleatórias ≤ {2}; μ = {3}; σ = {4}",
                        strTesteEstatisticoSelecionado, strGNASelecionado, NAmostrasDesejado, dbMedia.ToString("F5"), dbDesvio.ToString("F5"));

                    dataGridSaidaAmostras.ItemsSource = CTabela.PreencheTabela3(point3DMediaDesvio,
                        new string[] { strTituloX, strTituloY, "Semente" }, new string[] { "F0", "", "" });
                }
                else
                {
                    textBlockResultadoNumerico.Text = string.Format("{0} Simulações com Variáveis Aleatórias Geradas com {1}", NSimulacoesTesteParidade, strGNASelecionado);

                    Point3DCollection[] vtPoints3DCollectionMediaDesvio = Array.ConvertAll(CEstatistica.TesteParidade4GNAs(NAmostrasDesejado, NSimulacoesTesteParidade, ptr3dLC_ACM, strSeparadorDecimal, strsNameFileFullPath[strsNameFileFullPath.Length-1]), c => new Point3DCollection(c));

                    vtColecoesPtr2dAtuais = CGraficos.ColecaoPontosGrafico(0, 1, vtPoints3DCollectionMediaDesvio);

                    vtrMedia = CEstatistica.Estimador(vtPoints3DCollectionMediaDesvio, 2, CEstatistica.Media);
                    vtrDesvio = CEstatistica.Desvio(vtPoints3DCollectionMediaDesvio, 2, CEstatistica.DesvioPadraoMedia);

                    textBlockTituloTestesEstatisticos.Text = string.Format("{0} Usando {1}: Nº de Variáveis Aleatórias ≤ {2}",
                        strTesteEstatisticoSelecionado, strGNASelecionado, NAmostrasDesejado);

                    dataGridSaidaAmostras.ItemsSource = PreencheTabela3(
                        new string[] { "C#", "HP", "LC", "UNI" }, vtrMedia, vtrDesvio, new string[] { "GNA", "μ", "σ" }, new string[] { "F5", "F5" });
                }
                if (stackPanelChartTestesEstatisticos.Visibility == Visibility.Hidden) stackPanelChartTestesEstatisticos.Visibility = Visibility.Visible;
            }
            else if (flagTesteEstatistico == 3)
            {
                textBlockResultadoNumerico.Text = string.Format("{0}: {1} Variáveis Aleatórias Geradas com o {2}, contadas em {3} subintervalos",
                    strTesteEstatisticoSelecionado, NAmostrasDesejado, strGNASelecionado, NSubintervalos);

                string[] strsNameFileFullPath = { "GNACSharp_Subintervalos.txt", "GNAHP_Subintervalos.txt", "GNALC_Subintervalos.txt", "GNACUNI_Subintervalos.txt", "TodosGNAs_Subintervalos.txt" };

                strTituloX = "Tamanho da Amostra";
                strTituloY = "Contagem / Subintervalo";

                if (igna < 4)
                {
                    colecaoPtr2dAtual = new PointCollection();

                    // The empty collection created just before is replaced here; the conditional
                    // picks the index overload for generators 0, 1 and 3 and the congruential
                    // overload for 2.
                    colecaoPtr2dAtual = (igna < 2) || (igna == 3) ? new PointCollection(CEstatistica.TesteSubintervalos(NAmostrasDesejado, NSubintervalos, igna, strsNameFileFullPath[igna])) :
                        igna == 2 ? new PointCollection(CEstatistica.TesteSubintervalos(NAmostrasDesejado, NSubintervalos, ptr3dLC_ACM, strsNameFileFullPath[2])) : null;

                    dbMedia = CEstatistica.Estimador(colecaoPtr2dAtual, false, CEstatistica.Media);
                    dbDesvio = CEstatistica.Desvio(colecaoPtr2dAtual, false, CEstatistica.DesvioPadraoMedia);

                    // μ is printed with default formatting and σ with CString.strF2.
                    textBlockTituloTestesEstatisticos.Text = string.Format("{0} com o {1}: Nº de Variáveis Aleatórias ≤ {2}; μ = {3}; σ = {4}",
                        strTesteEstatisticoSelecionado, strGNASelecionado, NAmostrasDesejado, dbMedia.ToString(), dbDesvio.ToString(CString.strF2));

                    // Uses the PointCollection overload: X goes through CString.strF2 and Y
                    // through default formatting.
                    dataGridSaidaAmostras.ItemsSource = PreencheTabela2(colecaoPtr2dAtual, new string[] { "Valor Médio no Intervalo", "Contagem / Subintervalo" });
                }
                else
                {
                    textBlockResultadoNumerico.Text = string.Format("{0}: {1} Variáveis Aleatórias Geradas com {2}, contadas em {3} subintervalos",
                        strTesteEstatisticoSelecionado, NAmostrasDesejado, strGNASelecionado, NSubintervalos);

                    // The returned collections are already 2D, so they are stored directly as the
                    // series of the multi-series chart.
                    vtColecoesPtr2dAtuais = Array.ConvertAll(CEstatistica.TesteSubintervalos4GNAs(NAmostrasDesejado, NSubintervalos, ptr3dLC_ACM, strsNameFileFullPath[strsNameFileFullPath.Length-1]), c => new PointCollection(c));

                    vtrMedia = CEstatistica.Estimador(vtColecoesPtr2dAtuais, false, CEstatistica.Media);
                    vtrDesvio = CEstatistica.Desvio(vtColecoesPtr2dAtuais, false, CEstatistica.DesvioPadraoMedia);

                    textBlockTituloTestesEstatisticos.Text = string.Format("{0} Usando {1}: Nº de Variáveis Aleatórias = {2}", 
                        strTesteEstatisticoSelecionado, strGNASelecionado, NAmostrasDesejado);

                    // μ with two decimals, σ with five.
                    dataGridSaidaAmostras.ItemsSource = PreencheTabela3(
                        new string[] { "C#", "HP", "LC", "UNI" }, vtrMedia, vtrDesvio, new string[] { "GNA", "μ", "σ" }, new string[] { "F2", "F5" });
                }
                if (stackPanelChartTestesEstatisticos.Visibility == Visibility.Hidden) stackPanelChartTestesEstatisticos.Visibility = Visibility.Visible;
            }
            else if (flagTesteEstatistico==4)
            {
                List<string> listAmostrasGNAs = null;
                // Output file names for this test, indexed as in the other branches.
                string[] strsNameFileFullPath = { "GNACSharp_Correlacao.txt", "GNAHP_Correlacao.txt", "GNALC_Correlacao.txt", "GNACUNI_Correlacao.txt", "TodosGNAs_Correlacao.txt" };

                strResult = "";

                if (igna < 4)
                {
                    textBlockResultadoNumerico.Text = string.Format("{0}: {1} Variáveis Aleatórias Geradas com o {2}", strTesteEstatisticoSelecionado, NAmostrasDesejado, strGNASelecionado);

                    double dbCorrelacao = 0;
                    listAmostrasGNAs = new List<string>();

                    // A single value, shown as cov in E6 format; the sample lines fill the two
                    // sequence columns.
                    if ((igna < 2) || (igna == 3)) dbCorrelacao = CEstatistica.TesteCorrelacao(NAmostrasDesejado, igna, strsNameFileFullPath[igna], out listAmostrasGNAs);
                    else if (igna == 2) dbCorrelacao = CEstatistica.TesteCorrelacao(NAmostrasDesejado, ptr3dLC_ACM, strsNameFileFullPath[2], out listAmostrasGNAs);

                    strResult = string.Format("Resultado do {0} para {1} Variáveis Aleatórias Geradas com o {2}: cov = {3}", strTesteEstatisticoSelecionado, NAmostrasDesejado, strGNASelecionado, dbCorrelacao.ToString("E6"));

                    dataGridSaidaAmostras.ItemsSource = PreencheTabela2(listAmostrasGNAs, new string[] { "Sequência X", "Sequência Y" });
                }
                else
                {
                    textBlockResultadoNumerico.Text = string.Format("{0}: {1} Variáveis Aleatórias Geradas com {2}", strTesteEstatisticoSelecionado, NAmostrasDesejado, strGNASelecionado);

                    // One value per generator in the order C#, HP, LC, UNI. Each sample line holds
                    // the X and Y sequences of the four generators as eight space-separated
                    // fields.
                    double[] vtdbCorrelacao = CEstatistica.TesteCorrelacao4GNAs(NAmostrasDesejado, ptr3dLC_ACM, strsNameFileFullPath[strsNameFileFullPath.Length-1], out listAmostrasGNAs);

                    string str1 = string.Format("cov_C#  = {0}", vtdbCorrelacao[0].ToString("E5"));
                    string str2 = string.Format("\ncov_HP  = {0}", vtdbCorrelacao[1].ToString("E5"));
                    string str3 = string.Format("\ncov_LC  = {0}", vtdbCorrelacao[2].ToString("E5"));
                    string str4 = string.Format("\ncov_UNI = {0}", vtdbCorrelacao[3].ToString("E5"));

                    strResult = string.Format("Resultado do {0} para {1} Variáveis Aleatórias/Sequência Geradas com {2}:\n{3}", strTesteEstatisticoSelecionado, NAmostrasDesejado, strGNASelecionado, str1 + str2 + str3 + str4);

                    dataGridSaidaAmostras.ItemsSource = PreencheTabela8(listAmostrasGNAs,
                        new string[] { "SeqX_C#", "SeqY_C#", "SeqX_HP", "SeqY_HP", "SeqX_LC", "SeqY_LC", "SeqX_UNI", "SeqY_UNI" }, ' ');
                }
                // The result is shown modally; this test sets no chart data, so the chart code at
                // the end draws nothing.
                MessageBox.Show(strResult, "Resultado");
            }
            else if (flagTesteEstatistico == 5)
            {
                string[] strsNameFileFullPath = { "GNACSharp_ChiQuadrado.txt", "GNAHP_ChiQuadrado.txt", "GNALC_ChiQuadrado.txt", "GNACUNI_ChiQuadrado.txt", "TodosGNAs_ChiQuadrado.txt" };

                // Axis titles change only when the test label contains "os Subintervalos";
                // otherwise they stay "X" and "Y".
                if (strTesteEstatisticoSelecionado.Contains("os Subintervalos"))
                {
                    strTituloX = "Nº de Variáveis Aleatórias";
                    strTituloY = "% de Não Rejeição da Hip. Nula";
                }

                textBlockTituloTestesEstatisticos.Text = string.Format("{0} com o {1}: Nº de Variáveis Aleatórias ≤ {2}", strTesteEstatisticoSelecionado, strGNASelecionado, NAmostrasDesejado);

                if (igna < 4)
                {
                    textBlockResultadoNumerico.Text = string.Format("{0}: {1} Variáveis Aleatórias Geradas com o {2}, contadas em {3} subintervalos", strTesteEstatisticoSelecionado, NAmostrasDesejado, strGNASelecionado, NSubintervalos);

                    PointCollection pointCollection_1NAmostras_2Chi = new PointCollection();
                    // Allocated with NChiQuadradoEstimados entries, then replaced by the array
                    // returned below.
                    double[] vtdbPercNaoRejeicao = new double[NChiQuadradoEstimados];

                    pointCollection_1NAmostras_2Chi = (igna < 2) || (igna == 3) ?
                            new PointCollection(CEstatistica.TesteChiQuadrado(NAmostrasDesejado, NSubintervalos, NChiQuadradoEstimados, igna, strsNameFileFullPath[igna])) :
                            igna == 2 ? new PointCollection(CEstatistica.TesteChiQuadrado(NAmostrasDesejado, NSubintervalos, NChiQuadradoEstimados, ptr3dLC_ACM, strsNameFileFullPath[2])) : null;

                    // Degrees of freedom are NSubintervalos - 1 (51 subintervals give 50), looked
                    // up in the quantile table using the culture's decimal separator. The returned
                    // percentages are matched to the collection's points by index.
                    vtdbPercNaoRejeicao = CEstatistica.PercentualNaoRejeicaoHNula(pointCollection_1NAmostras_2Chi, NSubintervalos - 1, strSeparadorDecimal, listStrTabelaChiQuadrado);

                    colecaoPtr2dAtual = new PointCollection();
                    Point3DCollection point3DCollection_1NAmostras_2Chi_3Perc = new Point3DCollection();

                    // Builds two views of each point: chart points of sample count against
                    // non-rejection percentage, and table rows of sample count, χ² and percentage.
                    // The percentage array needs at least as many entries as the collection has
                    // points.
                    for (int i = 0; i < pointCollection_1NAmostras_2Chi.Count; i++)
                    {
                        colecaoPtr2dAtual.Add(new Point(pointCollection_1NAmostras_2Chi[i].X, vtdbPercNaoRejeicao[i]));
                        point3DCollection_1NAmostras_2Chi_3Perc.Add(new Point3D(pointCollection_1NAmostras_2Chi[i].X, pointCollection_1NAmostras_2Chi[i].Y, vtdbPercNaoRejeicao[i]));
                    }
                    dataGridSaidaAmostras.ItemsSource = CTabela.PreencheTabela3(point3DCollection_1NAmostras_2Chi_3Perc, 
                        new string[] { "Nº de Variáveis Aleatórias", "χ²", "% de Não Rejeição da Hip. Nula" }, new string[] { "F0", "F2", "F2" });
                }
                else
                {
                    textBlockResultadoNumerico.Text = string.Format("{0}: {1} Variáveis Aleatórias Geradas com {2}, contadas em {3} subintervalos", strTesteEstatisticoSelecionado, NAmostrasDesejado, strGNASelecionado, NSubintervalos);

                    // Four collections of sample count and χ², one per generator in the order C#,
                    // HP, LC, UNI.
                    PointCollection[] vtpointCollection_1NAmostras_2Chi_3Perc = Array.ConvertAll(CEstatistica.TesteChiQuadrado4GNAs(NAmostrasDesejado, NSubintervalos, NChiQuadradoEstimados, ptr3dLC_ACM, strsNameFileFullPath[strsNameFileFullPath.Length-1]), c => new PointCollection(c));

                    // The four percentages at each point come back packed in a Point4D: X for C#,
                    // Y for HP, Z for LC and W for UNI.
                    Point4D[] vtpoint4D_1NAmostras_2Chi1_3Perc1 = CEstatistica.PercentualNaoRejeicaoHNula(vtpointCollection_1NAmostras_2Chi_3Perc, NSubintervalos - 1, strSeparadorDecimal, listStrTabelaChiQuadrado);

                    // Four empty collections, filled below as the chart series.
                    vtColecoesPtr2dAtuais = CCriaInicializaArrays.CriaInicializaArray1D(4);
                    // Nine columns per row: sample count, then χ² and percentage for each of the
                    // four generators in turn.
                    double[,] mtr2d_1CNAmostras_8CChiPerc = new double[vtpoint4D_1NAmostras_2Chi1_3Perc1.Length, 9];

                    // The row count comes from the Point4D array, so each of the four collections
                    // must have at least that many points.
                    for (int i = 0; i < mtr2d_1CNAmostras_8CChiPerc.GetLength(0); i++)
                    {
                        vtColecoesPtr2dAtuais[0].Add(new Point(vtpointCollection_1NAmostras_2Chi_3Perc[0][i].X, vtpoint4D_1NAmostras_2Chi1_3Perc1[i].X));
                        vtColecoesPtr2dAtuais[1].Add(new Point(vtpointCollection_1NAmostras_2Chi_3Perc[1][i].X, vtpoint4D_1NAmostras_2Chi1_3Perc1[i].Y));
                        vtColecoesPtr2dAtuais[2].Add(new Point(vtpointCollection_1NAmostras_2Chi_3Perc[2][i].X, vtpoint4D_1NAmostras_2Chi1_3Perc1[i].Z));
                        vtColecoesPtr2dAtuais[3].Add(new Point(vtpointCollection_1NAmostras_2Chi_3Perc[3][i].X, vtpoint4D_1NAmostras_2Chi1_3Perc1[i].W));

                        // The sample count column is taken from the first generator's collection
                        // only.
                        mtr2d_1CNAmostras_8CChiPerc[i, 0] = vtpointCollection_1NAmostras_2Chi_3Perc[0][i].X;
                        mtr2d_1CNAmostras_8CChiPerc[i, 1] = vtpointCollection_1NAmostras_2Chi_3Perc[0][i].Y;
                        mtr2d_1CNAmostras_8CChiPerc[i, 2] = vtpoint4D_1NAmostras_2Chi1_3Perc1[i].X;
                        mtr2d_1CNAmostras_8CChiPerc[i, 3] = vtpointCollection_1NAmostras_2Chi_3Perc[1][i].Y;
                        mtr2d_1CNAmostras_8CChiPerc[i, 4] = vtpoint4D_1NAmostras_2Chi1_3Perc1[i].Y;
                        mtr2d_1CNAmostras_8CChiPerc[i, 5] = vtpointCollection_1NAmostras_2Chi_3Perc[2][i].Y;
                        mtr2d_1CNAmostras_8CChiPerc[i, 6] = vtpoint4D_1NAmostras_2Chi1_3Perc1[i].Z;
                        mtr2d_1CNAmostras_8CChiPerc[i, 7] = vtpointCollection_1NAmostras_2Chi_3Perc[3][i].Y;
                        mtr2d_1CNAmostras_8CChiPerc[i, 8] = vtpoint4D_1NAmostras_2Chi1_3Perc1[i].W;
                    }
                    dataGridSaidaAmostras.ItemsSource = PreencheTabela9(mtr2d_1CNAmostras_8CChiPerc,
                        new string[] { "Nº de Amostras", "χ² C#", "% NRHN C#", "χ² HP", "% NRHN HP", "χ² LC", "% NRHN LC", "χ² UNI", "% NRHN UNI" }, 
                            new string[] { "F0", "F2", "F2", "F2", "F2", "F2", "F2", "F2", "F2" });
                }
                if (stackPanelChartTestesEstatisticos.Visibility == Visibility.Hidden) stackPanelChartTestesEstatisticos.Visibility = Visibility.Visible;
            }

            // Built after the branches, so each test's axis titles, or the "X" and "Y" defaults,
            // reach the chart.
            szs2dTitulosEixos = new CSzs2D(strTituloX, strTituloY);

            // While bAtualizarGraficos is false, only tables and texts change. A single collection
            // is drawn in preference to the array, and tests that set neither draw nothing.
            if (bAtualizarGraficos == true)
            {
                if (colecaoPtr2dAtual!=null)
                    CriaEExibeEmGridC1Chart(gridChartTestesEstatisticos, colecaoPtr2dAtual, szs2dTitulosEixos, EnumTemasMicrosoft.ALTO_CONTRASTE, enumTipoGrafico);
                else if (vtColecoesPtr2dAtuais != null)
                    CriaEExibeEmGridC1Chart(gridChartTestesEstatisticos, vtColecoesPtr2dAtuais, szs2dTitulosEixos, strsLegendasGNAs, vtPinceisSimbolos, EnumTemasMicrosoft.ALTO_CONTRASTE, enumTipoGrafico);
            }
        }

        /// <summary>
        /// Preenche a tabela de três colunas
        /// </summary>
        /// <param name="strsNomesGNAs">Nomes dos GNAs da primeira coluna</param>
        /// <param name="vtrX">Vetor contendo os dados da segunda coluna</param>
        /// <param name="vtrY">Vetor contendo os dados da terceira coluna</param>
        /// <param name="strsCabecalho">Cabeçalhos da tabela</param>
        /// <param name="strsFormato">Formatação para imprimir os dados numéricos por coluna</param>
        /// <returns>Retorna os dados numéricos formatados para a tabela</returns>
        List<CLinha3> PreencheTabela3(string[] strsNomesGNAs, double[] vtrX, double[] vtrY, string[] strsCabecalho, string[] strsFormato)
        {
            // The header texts become the first data row, so the grid shows them above the values.
            // The row count follows vtrX, so strsNomesGNAs and vtrY need at least as many entries.
            List<CLinha3> vtLinhas = new List<CLinha3>
            {
                new CLinha3 { Str1 = strsCabecalho[0], Str2 = strsCabecalho[1], Str3 = strsCabecalho[2] }
            };

            for (int i = 0; i < vtrX.Length; i++)
                vtLinhas.Add(new CLinha3 { Str1 = strsNomesGNAs[i], Str2 = vtrX[i].ToString(strsFormato[0]), Str3 = vtrY[i].ToString(strsFormato[1]) });

            return vtLinhas;
        }

        /// <summary>
        /// Preenche a tabela de duas colunas
        /// </summary>
        /// <param name="listStrAmostras">Lista de string contendo dois números separados por um espaço em branco</param>
        /// <param name="strsCabecalho">Cabeçalhos da tabela</param>
        /// <returns></returns>
        List<CLinha2> PreencheTabela2(List<string> listStrAmostras, string[] strsCabecalho)
        {
            // Header row first, then one row per line split on single spaces: "12 0.37" gives "12"
            // and "0.37". Each line needs at least two fields, fields past the second are dropped,
            // and a double space makes the second field empty.
            List<CLinha2> vtLinhas = new List<CLinha2>
            {
                new CLinha2 { Str1 = strsCabecalho[0], Str2 = strsCabecalho[1] }
            };

            for (int i = 0; i < listStrAmostras.Count; i++)
            {
                string[] s = listStrAmostras[i].Split(' ');

                vtLinhas.Add(new CLinha2 { Str1 = s[0], Str2 = s[1] });
            }
            return vtLinhas;
        }

        /// <summary>
        /// Preenche a tabela de duas colunas
        /// </summary>
        /// <param name="colecaoPtr2d">Coleção de pontos 2D a serem mostradas na tabela</param>
        /// <param name="strsCabecalho">Cabeçalhos da tabela</param>
        /// <returns></returns>
        List<CLinha2> PreencheTabela2(PointCollection colecaoPtr2d, string[] strsCabecalho)
        {
            // Header row, then one row per point: X formatted with CString.strF2, Y with default
            // formatting.
            List<CLinha2> vtLinhas = new List<CLinha2>
            {
                new CLinha2 { Str1 = strsCabecalho[0], Str2 = strsCabecalho[1] }
            };

            for (int i = 0; i < colecaoPtr2d.Count; i++)
            {
                vtLinhas.Add(new CLinha2 { Str1 = colecaoPtr2d[i].X.ToString(CString.strF2), Str2 = colecaoPtr2d[i].Y.ToString() });
            }
            return vtLinhas;
        }

        /// <summary>
        /// Preenche a tabela de duas colunas
        /// </summary>
        /// <param name="vtrX">Vetor contendo dado da tabela</param>
        /// <param name="vtrY">Vetor contendo dado da tabela</param>
        /// <param name="strsCabecalho">Cabeçalhos da tabela</param>
        /// <param name="strsFormato">Formatação para imprimir os dados numéricos por coluna</param>
        /// <returns></returns>
        List<CLinha2> PreencheTabela2(double[] vtrX, double[] vtrY, string[] strsCabecalho, string[] strsFormato)
        {
            // Header row, then both arrays formatted by column; the row count follows vtrX, so
            // vtrY must be at least as long.
            List<CLinha2> vtLinhas = new List<CLinha2>
            {
                new CLinha2 { Str1 = strsCabecalho[0], Str2 = strsCabecalho[1] }
            };

            for (int i = 0; i < vtrX.Length; i++)
            {
                vtLinhas.Add(new CLinha2 { Str1 = vtrX[i].ToString(strsFormato[0]), Str2 = vtrY[i].ToString(strsFormato[1]) });
            }
            return vtLinhas;
        }

        /// <summary>
        /// Header row of eight texts, then each line split on cSeparador. Fields past the eighth
        /// are dropped, and a line with fewer than eight fields throws IndexOutOfRangeException.
        /// </summary>
        List<CLinha8> PreencheTabela8(List<string> listStrAmostras, string[] strsCabecalho, char cSeparador)
        {
            List<CLinha8> vtLinhas = new List<CLinha8>
            {
                new CLinha8
                    {
                        Str1 = strsCabecalho[0], Str2 = strsCabecalho[1], Str3 = strsCabecalho[2], Str4 = strsCabecalho[3],
                        Str5 = strsCabecalho[4], Str6 = strsCabecalho[5], Str7 = strsCabecalho[6], Str8 = strsCabecalho[7]
                    }
            };
            for (int i = 0; i < listStrAmostras.Count; i++)
            {
                string[] s = listStrAmostras[i].Split(cSeparador);

                vtLinhas.Add(new CLinha8
                {
                    Str1 = s[0], Str2 = s[1], Str3 = s[2], Str4 = s[3],
                    Str5 = s[4], Str6 = s[5], Str7 = s[6], Str8 = s[7]
                });
            }
            return vtLinhas;
        }

        /// <summary>
        /// Header row, then one row per matrix row, each of the nine columns formatted by its own
        /// entry in strsFormato: "F0" turns 1000 into "1000" and "F2" turns 12.346 into "12.35".
        /// </summary>
        List<CLinha9> PreencheTabela9(double[,] mtr2d_1NAmostras_8ChiPerc, string[] strsCabecalho, string[] strsFormato)
        {
            List<CLinha9> vtLinhas = new List<CLinha9>
            {
                new CLinha9
                    {
                        Str1 = strsCabecalho[0], Str2 = strsCabecalho[1], Str3 = strsCabecalho[2], Str4 = strsCabecalho[3], Str5 = strsCabecalho[4],
                        Str6 = strsCabecalho[5], Str7 = strsCabecalho[6], Str8 = strsCabecalho[7], Str9 = strsCabecalho[8]
                    }
            };
            for (int i = 0; i < mtr2d_1NAmostras_8ChiPerc.GetLength(0); i++)
            {
                vtLinhas.Add(new CLinha9
                {
                    Str1 = mtr2d_1NAmostras_8ChiPerc[i, 0].ToString(strsFormato[0]), Str2 = mtr2d_1NAmostras_8ChiPerc[i, 1].ToString(strsFormato[1]),
                    Str3 = mtr2d_1NAmostras_8ChiPerc[i, 2].ToString(strsFormato[2]), Str4 = mtr2d_1NAmostras_8ChiPerc[i, 3].ToString(strsFormato[3]),
                    Str5 = mtr2d_1NAmostras_8ChiPerc[i, 4].ToString(strsFormato[4]), Str6 = mtr2d_1NAmostras_8ChiPerc[i, 5].ToString(strsFormato[5]),
                    Str7 = mtr2d_1NAmostras_8ChiPerc[i, 6].ToString(strsFormato[6]), Str8 = mtr2d_1NAmostras_8ChiPerc[i, 7].ToString(strsFormato[7]),
                    Str9 = mtr2d_1NAmostras_8ChiPerc[i, 8].ToString(strsFormato[8])
                });
            }
            return vtLinhas;
        }

        /// <summary>
        /// Builds a single-series XY chart at the grid's current ActualWidth and ActualHeight,
        /// which are 0 before the first layout; this is why redraws follow layout and size changes.
        /// The collection converted with true fills the X source and with false the value source.
        /// </summary>
        void CriaEExibeEmGridC1Chart(Grid gridGrafico, PointCollection colecaoPtr2d, CSzs2D szs2Titulos_XY, EnumTemasMicrosoft enumTema, EnumTipoGrafico enumTipoGraf)
        {
            // Cria C1Chart e comandos que inicializam atributos válidos para todos os tipos de gráficos
            C1.WPF.C1Chart.C1Chart c1ChartAtual = new C1.WPF.C1Chart.C1Chart
            {
                ChartType = C1.WPF.C1Chart.ChartType.XYPlot,
                HorizontalAlignment = HorizontalAlignment.Center,
                VerticalAlignment = VerticalAlignment.Center,
                FontSize = 12,
                Width = gridGrafico.ActualWidth,
                Height = gridGrafico.ActualHeight,
                CustomPalette = new Brush[] { MainWindow.vtPinceis[0] }
            };

            // C1Chart - Cria ChartView
            C1.WPF.C1Chart.ChartView chartView = new C1.WPF.C1Chart.ChartView
            {
                Margin = new Thickness(50, 5, 20, 30),
                AxisX = new C1.WPF.C1Chart.Axis
                {
                    Title = new TextBlock
                    {
                        Text = szs2Titulos_XY.STRColunas,
                        TextAlignment = TextAlignment.Center
                    }
                },
                AxisY = new C1.WPF.C1Chart.Axis
                {
                    Title = new TextBlock
                    {
                        Text = szs2Titulos_XY.STRLinhas,
                        TextAlignment = TextAlignment.Center
                    }
                },
            };

            // C1Chart - Cria e configura XYDataSeries
            C1.WPF.C1Chart.XYDataSeries xyDataSeries = new C1.WPF.C1Chart.XYDataSeries
            {
                XValuesSource = colecaoPtr2d.ToArray1DR(true),
                ValuesSource = colecaoPtr2d.ToArray1DR(false),
                SymbolSize = new Size(3, 3),
                SymbolFill = MainWindow.vtPinceis[0],
                SymbolStroke = MainWindow.vtPinceis[0],
                SymbolStrokeThickness = 2
            };

            // CGraficos.CriaC1Chart_XY takes the chart, view and series along with the theme and
            // chart type, and returns the chart that is shown.
            C1.WPF.C1Chart.C1Chart c1Chart2 = CGraficos.CriaC1Chart_XY(c1ChartAtual, chartView, xyDataSeries, enumTema, enumTipoGraf);

            // Clearing first keeps exactly one chart in the grid after every redraw.
            gridGrafico.Children.Clear();
            gridGrafico.Children.Add(c1Chart2);
        }

        /// <summary>
        /// Multi-series version: one series per collection, with label and brush taken by the same
        /// index, so strsLegendas and vtPinceisAtuais need at least as many entries as there are
        /// collections. The brush array also becomes the palette, and a horizontal legend sits at
        /// the bottom center.
        /// </summary>
        void CriaEExibeEmGridC1Chart(Grid gridGrafico, PointCollection[] vtColecoesPtr2d, CSzs2D szs2Titulos_XY, string[] strsLegendas, Brush[] vtPinceisAtuais, EnumTemasMicrosoft enumTema, EnumTipoGrafico enumTipoGraf)
        {
            C1.WPF.C1Chart.C1Chart c1ChartAtual = new C1.WPF.C1Chart.C1Chart
            {
                ChartType = C1.WPF.C1Chart.ChartType.XYPlot,
                HorizontalAlignment = HorizontalAlignment.Center,
                VerticalAlignment = VerticalAlignment.Center,
                FontSize = 12,
                Width = gridGrafico.ActualWidth,
                Height = gridGrafico.ActualHeight,
                CustomPalette = vtPinceisAtuais
            };

            // C1Chart - Cria ChartView
            C1.WPF.C1Chart.ChartView chartView = new C1.WPF.C1Chart.ChartView
            {
                Margin = new Thickness(50, 5, 20, 30),
                AxisX = new C1.WPF.C1Chart.Axis
                {
                    Title = new TextBlock
                    {
                        Text = szs2Titulos_XY.STRColunas,
                        TextAlignment = TextAlignment.Center
                    }
                },
                AxisY = new C1.WPF.C1Chart.Axis
                {
                    Title = new TextBlock
                    {
                        Text = szs2Titulos_XY.STRLinhas,
                        TextAlignment = TextAlignment.Center
                    }
                },
            };

            // C1Chart - Cria e configura XYDataSeries
            C1.WPF.C1Chart.XYDataSeries[] vtXYDataSeries = new C1.WPF.C1Chart.XYDataSeries[vtColecoesPtr2d.Length];
            // Series i: the four-generator calls pass the labels GNAC#, GNAHP, GNALC, GNACUNI with
            // red, green, blue and violet, in that order.
            for (int i = 0; i < vtXYDataSeries.Length; i++)
                vtXYDataSeries[i] = new C1.WPF.C1Chart.XYDataSeries
                {
                    Label = strsLegendas[i],
                    XValuesSource = vtColecoesPtr2d[i].ToArray1DR(true),
                    ValuesSource = vtColecoesPtr2d[i].ToArray1DR(false),
                    SymbolSize = new Size(3, 3),
                    SymbolFill = vtPinceisAtuais[i],
                    SymbolStroke = vtPinceisAtuais[i],
                    SymbolStrokeThickness = 2
                };

            C1.WPF.C1Chart.C1ChartLegend c1ChartLegend = new C1.WPF.C1Chart.C1ChartLegend
            {
                Position = C1.WPF.C1Chart.LegendPosition.BottomCenter,
                Orientation = Orientation.Horizontal
            };

            C1.WPF.C1Chart.C1Chart c1Chart2 = CGraficos.CriaC1Chart_XY(c1ChartAtual, chartView, vtXYDataSeries, c1ChartLegend, enumTema, enumTipoGraf);

            // As in the single-series version, the previous chart is replaced, not stacked.
            gridGrafico.Children.Clear();
            gridGrafico.Children.Add(c1Chart2);
        }
        #endregion
    }
}
