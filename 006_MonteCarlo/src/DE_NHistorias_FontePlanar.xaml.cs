using System;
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
        /// Both chart styles start at 1, the "Pontos" radio button, and are never reassigned
        /// because they are readonly, so every redraw uses that style.
        /// </summary>
        private readonly int iTipoGraficoCC;
        private readonly int iTipoGraficoCV;

        /// <summary>
        /// Holds the Tag of the checked dosimetry radio button: 0 organs, 1 depth in phantom, 2 out
        /// of field, 3 others. It stays 0 until a radio button is checked.
        /// </summary>
        private int iTipoDosimetria;

        /// <summary>
        /// Becomes true on the first "Calcular" and is never cleared. Until then, changing
        /// dosimetry or organ must not draw anything.
        /// </summary>
        private bool bDesenhar = false;
        private readonly string strSeparador;
        private readonly CListString listStrArquivoEntrada_DE;

        public DE_NHistorias_FontePlanar()
        {
            this.InitializeComponent();

            iTipoGraficoCC = iTipoGraficoCV = 1;

            // o separador dos itens (pode ser "." ou ",")
            strSeparador = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;

            // Everything except the dosimetry radio buttons starts hidden. "Calcular" appears only
            // once a dosimetry type is chosen, so iTipoDosimetria is set before any drawing.
            comboBoxOrgaos.Visibility = System.Windows.Visibility.Hidden;
            buttonCalcularGraficos.Visibility = System.Windows.Visibility.Hidden;
            stackPanelTabelas.Visibility = System.Windows.Visibility.Hidden;
            stackPanelGraficosCCeCV.Visibility = System.Windows.Visibility.Hidden;
            stackPanelGraficosTQ.Visibility = System.Windows.Visibility.Hidden;

            listStrArquivoEntrada_DE = CListString.ToCListString("Chave:", new string[] { "OR_DISK", "NT_DISK" }, false);
        }

        private void MenuItemContextMenuButton_Click(object sender, RoutedEventArgs e)
        {
            if (sender is MenuItem)
            {
                // Context menu Tags 0 to 3 save one chart each, 4 closes the window and 5 closes
                // it and shuts down the application.
                int iTag = Convert.ToInt32((sender as MenuItem).Tag);

                if (iTag < 4)
                {
                    // The same file name is passed on whichever of the four controls is saved.
                    // What happens when the dialog is cancelled depends on CBitmap and CForm.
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
                    // The window closes before Shutdown, so Tag 4 and Tag 5 share the close step.
                    Close();
                    if (iTag == 5)
                        App.Current.Shutdown();
                }
            }
            else if (sender is Button)
            {
                // Both buttons route here. Tag 0 is "Calcular" and any other Tag closes both
                // windows.
                int iTag = Convert.ToInt32((sender as Button).Tag);
                if (iTag == 0)
                {
                    if (stackPanelTabelas.Visibility == System.Windows.Visibility.Hidden)
                        stackPanelTabelas.Visibility = System.Windows.Visibility.Visible;
                    if (stackPanelGraficosCCeCV.Visibility == System.Windows.Visibility.Hidden)
                        stackPanelGraficosCCeCV.Visibility = System.Windows.Visibility.Visible;
                    if (stackPanelGraficosTQ.Visibility == System.Windows.Visibility.Hidden)
                        stackPanelGraficosTQ.Visibility = System.Windows.Visibility.Visible;

                    // The flag is set before drawing so that later dosimetry or organ changes
                    // redraw on their own.
                    if (!bDesenhar)
                        bDesenhar = true;
                    CriaTabelasEGraficos(iTipoGraficoCC, iTipoGraficoCV, iTipoDosimetria);
                }
                else
                    CControlesWPF.FechaJanelasSecundariaEPrincipalWPF(this);
            }
        }

        private void RadioButtonDosimetria_Checked(object sender, RoutedEventArgs e)
        {
            RadioButton radioButton = sender as RadioButton;
            if (radioButton.IsChecked == true)
            {
                // The first dosimetry choice reveals "Calcular". Before that no dosimetry type
                // exists to draw.
                if(buttonCalcularGraficos.Visibility == System.Windows.Visibility.Hidden)
                    buttonCalcularGraficos.Visibility = System.Windows.Visibility.Visible;

                iTipoDosimetria = Convert.ToInt32(radioButton.Tag);
                // Only organ dosimetry uses the organ combo box. Organs and depth show the CV
                // chart, while out of field and others hide it.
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
                    // Switching dosimetry redraws at once only after the first "Calcular". Before
                    // that only the visibility changes.
                    if (bDesenhar)
                        CriaTabelasEGraficos(iTipoGraficoCC, iTipoGraficoCV, iTipoDosimetria);
            }
        }

        private void ComboBoxOrgao_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // This also fires during InitializeComponent from SelectedIndex="0". At that point
            // bDesenhar is still false, so nothing is drawn.
            if (bDesenhar)
                CriaTabelasEGraficos(iTipoGraficoCC, iTipoGraficoCV, iTipoDosimetria);
        }

        private void RadioButtonTipoGraficoCC_Checked(object sender, RoutedEventArgs e)
        {
        }

        private void RadioButtonTipoGraficoCV_Checked(object sender, RoutedEventArgs e)
        {
        }

        private void StackPanelGraficosCCeCV_SizeChanged(object sender, SizeChangedEventArgs e)
        {
        }

        private void StackPanelGraficosTQ_SizeChanged(object sender, SizeChangedEventArgs e)
        {
        }

        private void CriaTabelasEGraficos(int iTipoGrafCC, int iTipoGrafCV, int iDosimetria)
        {
        }
    }
}
