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
        /// Tag values of the selected radio buttons. The chart-type fields start at 1 to match the
        /// Tag of the "Linha" buttons, which are checked by default in the XAML.
        /// </summary>
        private int iTipoGraficoCC, iTipoGraficoCV, iTipoDosimetria;
        private string strSeparador;
        private List<string> listStrArquivoEntrada_DE;
        /// <summary>
        /// Stays false until "Calcular" is first pressed, so changing the dosimetry type or the
        /// organ before that never builds tables or charts.
        /// </summary>
        private bool bDesenhar = false;

        public DE_NHistorias_FontePlanar()
        {
            InitializeComponent();

            //Inicializa as variáveis de variação
            iTipoGraficoCC = iTipoGraficoCV = 1;

            strSeparador = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            comboBoxOrgaos.Visibility = Visibility.Hidden;
            buttonCalcularGraficos.Visibility = Visibility.Hidden;
            stackPanelTabelas.Visibility = Visibility.Hidden;
            stackPanelGraficosCCeCV.Visibility = Visibility.Hidden;
            stackPanelGraficosTQ.Visibility = Visibility.Hidden;

            listStrArquivoEntrada_DE = ArquivosDeDados.CDados.ToListString("Chave:", new string[] { "OR_DISK", "NT_DISK" }, false);
        }

        private void menuItemContextMenuButton_Click(object sender, RoutedEventArgs e)
        {
            if (sender is MenuItem)
            {
                int iTag = Convert.ToInt32((sender as MenuItem).Tag);
                if (iTag < 4)
                {
                    // Tags 0 to 3 pick the element to render: CC panel, CV panel, border T, border
                    // Q. A cancelled dialog saves nothing.
                    System.Windows.Forms.SaveFileDialog sfdImagensQualquerTipo = QualaLor.CIO.CriaSaveFileDialogBMP(EnumImageFormat.png, "Salvar Imagem PNG Como...");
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
                    // Tag 4 only closes this window. Tag 5 also shuts the application down after
                    // the close.
                    this.Close();
                    if (iTag == 5) Application.Current.Shutdown();
                }
            }
            else if (sender is Button)
            {
                int iTag = Convert.ToInt32((sender as Button).Tag);
                // Button Tag 0 is "Calcular", which reveals the result panels, arms bDesenhar,
                // then draws. Any other button Tag goes to the helper that closes this and the
                // main window.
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

        private void radioButtonDosimetria_Checked(object sender, RoutedEventArgs e)
        {
            RadioButton rb = sender as RadioButton;
            // Checked only fires when a button becomes checked, but the guard keeps the cast of
            // the nullable IsChecked from acting on an unchecked state.
            if ((bool)rb.IsChecked)
            {
                // "Calcular" stays hidden until a dosimetry type is chosen, so iTipoDosimetria
                // holds a chosen Tag before any draw.
                if (buttonCalcularGraficos.Visibility == Visibility.Hidden) buttonCalcularGraficos.Visibility = Visibility.Visible;
                iTipoDosimetria = Convert.ToInt32(rb.Tag);
                if (iTipoDosimetria == 0)   // Orgãos
                {
                    if (comboBoxOrgaos.Visibility == Visibility.Hidden) comboBoxOrgaos.Visibility = Visibility.Visible;
                    // The CV chart is shown only for organs (0) and air kerma (1). Types 2 and 3
                    // hide it.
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
                // Once results are on screen, switching type redraws at once, using the chart
                // types currently stored.
                if(bDesenhar) CriaTabelasEGraficos(iTipoGraficoCC, iTipoGraficoCV, iTipoDosimetria);
            }
        }

        private void comboBoxOrgao_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (bDesenhar) CriaTabelasEGraficos(iTipoGraficoCC, iTipoGraficoCV, iTipoDosimetria);
        }

        private void radioButtonTipoGraficoCC_Checked(object sender, RoutedEventArgs e)
        {
        }

        private void radioButtonTipoGraficoCV_Checked(object sender, RoutedEventArgs e)
        {
        }

        private void stackPanelGraficosCCeCV_SizeChanged(object sender, SizeChangedEventArgs e)
        {
        }

        private void stackPanelGraficosTQ_SizeChanged(object sender, SizeChangedEventArgs e)
        {
        }

        #endregion

        #region Relacionados a chamada dos métodos para montar os gráficos
        private void CriaTabelasEGraficos(int iTipoGrafCC, int iTipoGrafCV, int iDosimetria)
        {
        }
        #endregion
    }
}
