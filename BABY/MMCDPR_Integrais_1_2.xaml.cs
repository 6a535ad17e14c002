/*
 * Builds a window that, for a range of sample counts, evaluates two Monte Carlo integrals, stores
 * each pair with their ratio, and shows them as a table and as a chart of the ratio against the
 * sample count. The calculate button checks and parses the three text boxes, fills the sorted list
 * through ObterDados and then draws through CriaTabelasEGraficos. Resize, layout and chart-type
 * events redraw from that same stored list, but only once bDesenhar has been set. A PNG save sets
 * bAtualizarLayout so that the next layout pass redraws once.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using QualaLor;

namespace BABY
{
    /// Esta classe cria a janela onde é mostrada a razão entre as integrais Monte Carlo 1 e 2 em função do nº de amostras
	public partial class MMCDPR_Integrais_1_2 : Window
    {
        #region Atributos
        /// <summary>
        /// Stays false until the first calculation reaches its draw step, so resize, layout and
        /// chart-type events never try to draw from a null list.
        /// </summary>
        private bool bDesenhar;
        /// <summary>
        /// Set after a PNG is saved; the next LayoutUpdated redraws once and then clears it.
        /// </summary>
        private bool bAtualizarLayout;
        /// <summary>
        /// Chart style passed to the chart builder; it starts as lines and symbols and changes with
        /// the radio buttons.
        /// </summary>
        private EnumTipoGrafico enumTipoGrafico;

        private int NMinimoAmostras;
        private int NMaximoAmostras;
        private int NPontosGraficos;

        /// <summary>
        /// Keyed by sample count; each value holds {integral 1, integral 2, integral 1 / integral
        /// 2}, so the sorted order gives table rows and chart points in increasing sample count.
        /// </summary>
        private SortedList<int, double[]> sortedListNAmostrasIntegral1Integral2Razao12;
        #endregion
        #region Construtor
        public MMCDPR_Integrais_1_2()
        {
            // This call is required by the designer.
            InitializeComponent();

            stackPanelGraficoTabela.Visibility = Visibility.Hidden;
            enumTipoGrafico = EnumTipoGrafico.linhasESimbolos;
            textBoxNMinimo.Focus();
        }
        #endregion
        #region Métodos privados
		#region Eventos
        // evento clicar os itens do menu de contexto desta janela
        private void menuItemContextMenu_Click(object sender, RoutedEventArgs e)
        {
            MenuItem m = sender as MenuItem;
            // Tag 0 saves the chart area as a PNG and tag 2 closes the windows; any other tag does
            // nothing.
            int i = System.Convert.ToInt32(m.Tag);
            if (i == 0) //salvar como PNG primeiro gráfico!
            {
                System.Windows.Forms.SaveFileDialog saveFileDialog = CIO.CriaSaveFileDialogBMP(QualaLor.EnumImageFormat.png, "Salvar Imagem PNG Como...");
                if (saveFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    CIO.SalvaImagemDeControlePNG(stackPanelChartRazaoIntegrais, saveFileDialog.FileName);
                    bAtualizarLayout = true;
                }
				else
                    return;
            }
            else if (i == 2) //fechar
                CControles.FechaJanelasSecundariaEPrincipalWPF(this);
            else
                return;
        }
        // este é o evento clicar o botão para desenhar os gráficos!
        private void buttonCalcularGraficos_Click(object sender, RoutedEventArgs e)
        {
            // Remembers which box was empty so the catch can return focus to it; parse errors
            // leave it null and focus stays where it was.
            TextBox textBoxComErro = null;
            try
            {
                if (string.IsNullOrEmpty(textBoxNMinimo.Text))
                {
                    textBoxComErro = textBoxNMinimo;
                    throw new Exception("Digite um valor para o nº mínimo de amostras!");
                }

                if (string.IsNullOrEmpty(textBoxNMaximo.Text))
                {
                    textBoxComErro = textBoxNMaximo;
                    throw new Exception("Digite um valor para o nº máximo de amostras!");
                }

                if (string.IsNullOrEmpty(textBoxNPontos.Text))
                {
                    textBoxComErro = textBoxNPontos;
                    throw new Exception("Digite um valor para o nº de simulações!");
                }

                // The panel is shown before parsing, so a later parse error still leaves it
                // visible.
                if (stackPanelGraficoTabela.Visibility == Visibility.Hidden)
                    stackPanelGraficoTabela.Visibility = Visibility.Visible;

                // Sample counts are parsed as double and truncated, so "12.7" becomes 12, while
                // the point count goes through ToInt32, where the text "12.7" throws a
                // FormatException that the catch reports.
                NMinimoAmostras = (int)System.Convert.ToDouble(textBoxNMinimo.Text);
                NMaximoAmostras = (int)System.Convert.ToDouble(textBoxNMaximo.Text);
                NPontosGraficos = System.Convert.ToInt32(textBoxNPontos.Text);

                sortedListNAmostrasIntegral1Integral2Razao12 = ObterDados(NMinimoAmostras, NMaximoAmostras, NPontosGraficos);

                if (!bDesenhar)
                    bDesenhar = true;
                CriaTabelasEGraficos();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                if (textBoxComErro != null)
                    textBoxComErro.Focus();
            }
        }
        // evento atualizar o layout da janela
        private void windowlGraficoTabela_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (bDesenhar)
                CriaTabelasEGraficos();
        }
        // evento atualizar o layout da janela
        private void stackPanelGraficoTabela_LayoutUpdated(object sender, EventArgs e)
        {
            if (bDesenhar && bAtualizarLayout)
            {
                CriaTabelasEGraficos();
                bAtualizarLayout = false;
            }
        }
        // evento para desenhar o gráficos!
        private void radioButtonTipoGraficoRazaoIntegrais_Checked(object sender, RoutedEventArgs e)
        {
            RadioButton radioButton = sender as RadioButton;
            if (radioButton.IsChecked == true)
            {
                for (int i = 0; i < gridTipoGraficoRazaoIntegrais.Children.Count; i++)
                {
                    if (radioButton == (gridTipoGraficoRazaoIntegrais.Children[i] as RadioButton))
                    {
                        enumTipoGrafico = MainWindow.sortedListRotuloListaGraficos_EnumTipoGrafico.Values[i];
                        if (bDesenhar)
                            CriaTabelasEGraficos();
                        break;
                    }
                }
            }
        }
		#endregion

        // este é o método que cria e exibe o gráfico e a tabela!
        private void CriaTabelasEGraficos()
        {
            // Clearing the source first makes the grid rebind to the new list instead of keeping
            // the old rows.
            if (dataGridSaida4.ItemsSource != null)
                dataGridSaida4.ItemsSource = null;

            dataGridSaida4.ItemsSource = PreencheTabelaDE4(sortedListNAmostrasIntegral1Integral2Razao12);

            // The 2 is the index of the ratio in each stored array, which matches the y-axis
            // label.
            System.Windows.Media.PointCollection PCGraph0 = CGraficos.ColecaoPontosGrafico(2, sortedListNAmostrasIntegral1Integral2Razao12);
            MainWindow.CriaEExibeEmGridC1Chart(gridChartRazaoIntegrais, PCGraph0, new CSzs2D("Nº de Amostras", "Resultado 1 / Resultado 2"), EnumTemasMicrosoft.theme10, enumTipoGrafico);
        }
        // este é o método que obtém os vetores para a tabela e o gráfico e os armazena
        private SortedList<int, double[]> ObterDados(int NMinimo, int NMaximo, int NPontos)
        {
            SortedList<int, double[]> sortedListDadosTabela = new SortedList<int, double[]>();

            int j;
            double Integral1;
            double Integral2;
            double IntegralResultado1;

            // With NPontos 0 the loop does not run and the list is empty; with NPontos 1 the
            // divisor below is zero and the integer division throws, which the caller's catch
            // shows as a message.
            for (int i = 0; i < NPontos; i++)
            {
                // Integer division spreads the counts evenly from NMinimo to NMaximo, e.g. 100,
                // 1000 and 4 points: 100, 100+900/3=400, 100+1800/3=700, 100+2700/3=1000.
                j = ((NMaximo - NMinimo) * i / (NPontos - 1) + NMinimo);

                // Both results are scaled by the same factor 4, so the factor cancels in the
                // ratio.
                Integral1 = 4.0D * CMatematica.IntegralMC1(j, new fdToR_R(CMatematica.FuncaoCircunferenciaY));
                Integral2 = 4.0D * CMatematica.IntegralMC2(j, new fdToR_2R(CMatematica.FuncaoRaioQuadrado));
                IntegralResultado1 = Integral1 / Integral2;

                // If the range is narrower than the number of points, truncation repeats a count
                // (10 to 11 with 5 points gives 10 twice) and Add throws for the duplicate key.
                sortedListDadosTabela.Add(j, new double[] { Integral1, Integral2, IntegralResultado1 });
            }

            return sortedListDadosTabela;
        }
        // este é o método que prenche os dados da tabela!
        private List<CLinha4> PreencheTabelaDE4(SortedList<int, double[]> sortedListDadosTabela)
        {
            List<CLinha4> List = new List<CLinha4>();

            // The column titles are stored as the first ordinary row of the list, so the grid
            // shows them as data.
            List.Add(new CLinha4()
            {
                Str1 = "Nº de Amostras",
                Str2 = "Integral 1",
                Str3 = "Integral 2",
                Str4 = "Integral 1 / Integral 2"
            });

            for (int i = 0; i < sortedListDadosTabela.Count; i++)
            {
                List.Add(new CLinha4()
                {                    
                    Str1 = sortedListDadosTabela.Keys[i].ToString(),
                    Str2 = sortedListDadosTabela.Values[i][0].ToString("F8"),
                    Str3 = sortedListDadosTabela.Values[i][1].ToString("F8"),
                    Str4 = sortedListDadosTabela.Values[i][2].ToString("F8"),
                });
            }

            return List;
        }
		#endregion
    }
}
