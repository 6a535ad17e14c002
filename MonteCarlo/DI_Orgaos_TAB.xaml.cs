/*
 * Lists per-organ dose results read from a text file in a data grid, plus effective dose, CV, RIC
 * and RMC in text boxes. The constructor sizes the window to the screen, fills the title from
 * strMCE, opens the input file once and builds the nine column headers. The Tag 0 button reveals
 * the table and calls CriaExibeTabela. That method gets the rows and a Point4D of totals through
 * MainWindow helpers, fills the grid and the boxes, and sets bAtualizarLayout. The next
 * LayoutUpdated then maximizes and restores the window once.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Media3D;

using QualaLor;

namespace MonteCarlo
{
    /// <summary>
    /// Code behind for DI_Orgaos_TAB window
    /// </summary>
    public partial class DI_Orgaos_TAB : Window
    {
        /// <summary>
        /// bAtualizarLayout is set by CriaExibeTabela and cleared by the first LayoutUpdated pass
        /// that acts on it.
        /// </summary>
        private bool bDesenhar = false, bAtualizarLayout;
        private readonly string strSeparador;
        /// <summary>
        /// The two keys bound the organ range handed to MainWindow.ObterDados_TAB_MCE_DI; strMCE
        /// fills the title and, without its last three characters, the table heading.
        /// </summary>
        private readonly string strChavePrimeiroOrgaoIngles, strChaveUltimoOrgaoIngles, strMCE;

        private readonly CListString listStrNomesOrgaosInglesPortugues, listStrNomesColunas, listStrArquivoEntrada_DI;

        public DI_Orgaos_TAB(CListString listStrNomesOrgaosInglesPortugues, string strChavePrimeiroOrgaoIngles,
            string strChaveUltimoOrgaoIngles, string strMCE)
        {
            InitializeComponent();
            // Window at 80% of screen height and 90% of width, grid at 80% of the window. A 1000
            // px high screen gives an 800 px window and a 640 px grid.
            Height = 0.8 * System.Windows.SystemParameters.FullPrimaryScreenHeight;
            Width = 0.9 * System.Windows.SystemParameters.FullPrimaryScreenWidth;
            dataGridSaida9.Height = 0.8 * Height;

            this.strChavePrimeiroOrgaoIngles = strChavePrimeiroOrgaoIngles;
            this.strChaveUltimoOrgaoIngles = strChaveUltimoOrgaoIngles;
            this.strMCE = strMCE;
            // The title set in XAML serves as a format string whose {0} receives strMCE.
            this.Title = string.Format(this.Title, this.strMCE);

            // o separador dos itens (pode ser "." ou ",")
            strSeparador = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            // arquivo que contém os órgãos onde serão obtidos seus doses equivalentes e seu efetivo
            listStrArquivoEntrada_DI = CListString.AbreArquivoTXTConverteParaCListString(EnumTextFormat.eANSI);

            this.listStrNomesOrgaosInglesPortugues = listStrNomesOrgaosInglesPortugues;

            // Nine headers. CriaExibeTabela passes Count - 2, which is 7, as the data column
            // count.
            CListString aux = new CListString();
            aux.Add("Nº");
            aux.Add("ÓRGÃO");
            aux.Add("Nº de Voxels");
            aux.Add("ρ(g/cm³)");
            aux.Add("D/AA(mGy/MBq.s)");
            aux.Add("D/Part Emitida(mGy)");
            aux.Add("FA(MeV/MeV)");
            aux.Add("CV(%)");
            aux.Add("FAE(1/g)");
            this.listStrNomesColunas = aux;
        }

        /// <summary>
        /// Any menu item closes this window and Tag 1 also shuts the application down. The Tag 0
        /// button shows the table and builds it; any other button Tag closes the secondary and main
        /// windows.
        /// </summary>
        private void MenuItemContextMenuButton_Click(object sender, RoutedEventArgs e)
        {
            if (sender is MenuItem)
            {
                int iTag = Convert.ToInt32((sender as MenuItem).Tag);
                Close();
                if (iTag == 1)
                    App.Current.Shutdown();
            }
            else if (sender is Button)
            {
                int iTag = Convert.ToInt32((sender as Button).Tag);
                if (iTag == 0)
                {
                    if (textBlockTabela.Visibility == System.Windows.Visibility.Hidden)
                        textBlockTabela.Visibility = System.Windows.Visibility.Visible;
                    if (dataGridSaida9.Visibility == System.Windows.Visibility.Hidden)
                        dataGridSaida9.Visibility = System.Windows.Visibility.Visible;

                    if (!bDesenhar)
                        bDesenhar = true;
                    CriaExibeTabela();
                }
                else
                    CControlesWPF.FechaJanelasSecundariaEPrincipalWPF(this);
            }
            else
            {
            }
        }

        /// <summary>
        /// Runs on every layout pass. The flag is cleared before the maximize and restore, because
        /// those state changes cause further layout passes that would otherwise toggle again. The
        /// startup location is reassigned on each pass.
        /// </summary>
        private void StackPanelTabela_LayoutUpdated(object sender, EventArgs e)
        {
            if (bDesenhar && bAtualizarLayout)
            {
                bAtualizarLayout = false;
                WindowState = WindowState.Maximized;
                WindowState = WindowState.Normal;
            }

            WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner;
        }

        private void CriaExibeTabela()
        {
            char cPontoEVirgula = CStringMistas.cPontoEVirgula;

            // transforma os órgãos em Inglês numa lista apropriada
            CListString listStrOrgaosIngles = MainWindow.ObtemListStrNomesIngles(listStrNomesOrgaosInglesPortugues, cPontoEVirgula);

            Point4D p4d;
            SortedList<int, double[]> dictTabelaOr_Disk = MainWindow.ObterDados_TAB_MCE_DI(
                listStrArquivoEntrada_DI, listStrOrgaosIngles,
                listStrNomesColunas.Count - 2, strSeparador, strChavePrimeiroOrgaoIngles,
                strChaveUltimoOrgaoIngles, out p4d);

            // The previous source is detached before the new one is assigned.
            if (dataGridSaida9.ItemsSource != null)
                dataGridSaida9.ItemsSource = null;

            CListString listStrNomesOrgaosPortugues = MainWindow.ObtemListStrNomesPortugues(
                listStrNomesOrgaosInglesPortugues, cPontoEVirgula);

            // Drops the last three characters of strMCE; a 10-character value yields its first 7.
            textBlockTabela.Text = strMCE.Substring(0, strMCE.Length - 3);
            dataGridSaida9.ItemsSource = MainWindow.PreencheTabelaDI9_MCE_DadosDose(listStrNomesColunas,
                dictTabelaOr_Disk, listStrNomesOrgaosPortugues);

            if (stackPanelDadosFinais.Visibility == System.Windows.Visibility.Hidden)
                stackPanelDadosFinais.Visibility = System.Windows.Visibility.Visible;
            // X, Y, Z and W of the Point4D feed effective dose, CV, RIC and RMC. CV uses the StrFn
            // format and the others StrEn.
            textBoxDoseEfetiva.Text = CStringMistas.ToString(p4d.X, CStringMistas.StrEn(4, 2));
            textBoxCV.Text = CStringMistas.ToString(p4d.Y, CStringMistas.StrFn(4));
            textBoxRIC.Text = CStringMistas.ToString(p4d.Z, CStringMistas.StrEn(4, 2));
            textBoxRMC.Text = CStringMistas.ToString(p4d.W, CStringMistas.StrEn(4, 2));
            // Set last so that the layout pass following this rebuild performs the one maximize
            // and restore.
            bAtualizarLayout = true;
        }
    }
}
