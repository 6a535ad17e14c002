/*
 * Shows, in a WPF window, a data table for one source key and one MSTA key. The constructor sizes
 * the window, turns the source key into a display name and builds the title. It also keeps the
 * culture's decimal separator and the input lines from CDados. A button with Tag 0 reveals the
 * table controls and calls CriaExibeTabela, which parses the data through MainWindow helpers and
 * binds rows labelled with Portuguese organ names. Each fill then arms
 * StackPanelTabela_LayoutUpdated to maximize and restore the window once.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Collections.Generic;



using System.Globalization;

using QualaLor;



namespace MonteCarlo
{
    public partial class DE_E_TAB_MSTA : Window
    {
        #region VARIÁVEIS GLOBAIS

        /// <summary>
        /// Set true after each table fill and cleared by the layout handler, so the
        /// maximize/restore toggle runs once per fill.
        /// </summary>
        private bool bAtualizarLayout;
        /// <summary>
        /// Becomes true on the first Tag 0 click and stays true, so the layout handler does nothing
        /// before a table has been requested.
        /// </summary>
        private bool bDesenhar = false;

        private readonly string strSeparador;
        /// <summary>
        /// Stays null when no key matches; string.Format then renders that placeholder as empty
        /// text.
        /// </summary>
        private readonly string strNomeFonte;
        private readonly string strChaveFonte;
        private readonly string strChaveMSTA;

        private readonly CListString listStrNomesOrgaosInglesPortuguesICRP103;

        private readonly CDados cdados = new CDados();
        private readonly CListString listStrArquivoEntrada_DE;

        #endregion


        public DE_E_TAB_MSTA(
            CListString listStrNomesOrgaosInglesPortuguesICRP103,
            string strChaveFonte, string strChaveMSTA
        ) {

            this.InitializeComponent();

            // Sized as 55% of the primary screen height and 90% of its width.
            this.Height = 0.55 * SystemParameters.FullPrimaryScreenHeight;
            this.Width = 0.90 * SystemParameters.FullPrimaryScreenWidth;

            this.strChaveFonte = strChaveFonte;
            this.strChaveMSTA = strChaveMSTA;

            // obtém o nome da Fonte pela chave
            SortedList<string, string> sortlist0 =
                new SortedList<string, string>() {
                    {"11", "4π" }, { "12", "2π" }, { "13", "Planar" }
                };

            int i;
            // The first match in key order wins, because of the break: a key containing "12"
            // yields "Fonte 2π", and one containing both "11" and "12" yields "Fonte 4π".
            for (i = 0; i < sortlist0.Count; i++)
                if (this.strChaveFonte.Contains(sortlist0.Keys[i])) {
                    this.strNomeFonte = "Fonte " + sortlist0.Values[i];
                    break;
                }

            // The title set in XAML is used as a format string, with {0} as the MSTA key and {1}
            // as the source name.
            Title = string.Format(Title, this.strChaveMSTA, this.strNomeFonte);

            // Passed to the data parser so numbers are read with the current culture's decimal
            // separator.
            this.strSeparador = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;


            this.listStrArquivoEntrada_DE = this.cdados.listStrCDados_DA_E0417;
            this.listStrNomesOrgaosInglesPortuguesICRP103 = listStrNomesOrgaosInglesPortuguesICRP103;
        }


        #region EVENTOS
        // MenuItem: fecha a janela (Tag 1 também encerra a aplicação)
        // Button: Tag 0 cria e exibe a tabela, senão fecha as janelas
        private void MenuItemContextMenuButton_Click(
            object sender, RoutedEventArgs e
        ) {

            if (sender is MenuItem) {
                // The window closes for any tag, and Tag 1 also shuts down the application.
                int iTag = Convert.ToInt32((sender as MenuItem).Tag);
                this.Close();

                if (iTag == 1)
                    Application.Current.Shutdown();
            }

            else if (sender is Button) {
                int iTag = Convert.ToInt32((sender as Button).Tag);

                if (iTag == 0)
                {

                    if (this.textBlockTabela.Visibility == Visibility.Hidden)
                        this.textBlockTabela.Visibility = Visibility.Visible;
                    if (this.dataGridSaida9.Visibility == Visibility.Hidden)
                        this.dataGridSaida9.Visibility = Visibility.Visible;

                    // Setting this flag lets later layout updates resize the window once the grid
                    // has content.
                    if (!bDesenhar) bDesenhar = true;

                    this.CriaExibeTabela();
                }

                else CControlesWPF.FechaJanelasSecundariaEPrincipalWPF(this);
            }
        }

        private void StackPanelTabela_LayoutUpdated(object sender, EventArgs e)
        {
            // The flag is cleared before the state changes, because those changes raise further
            // layout updates that would otherwise repeat the toggle.
            if (this.bDesenhar && this.bAtualizarLayout) {
                this.bAtualizarLayout = false;
                this.WindowState = WindowState.Maximized;
                this.WindowState = WindowState.Normal;
            }
            
            // Runs on every layout pass, whether or not a table has been drawn.
            this.WindowStartupLocation = WindowStartupLocation.CenterOwner;
        }

        #endregion


        #region MÉTODOS
        // cria e preenche a tabela e a exibe
        private void CriaExibeTabela() {
            // lê ORGAOS.txt e retorna lista nomes em inglês
            char chSeparador = CStringMistas.cPontoEVirgula;
            // English names are used to look up rows in the input data, and the Portuguese names
            // read below label the grid rows.
            CListString cliststrNomes =
                MainWindow.ObtemListStrNomesIngles(
                    this.listStrNomesOrgaosInglesPortuguesICRP103, chSeparador
                );

            // lê os dados de entrada
            SortedList<int, double[]> sortlist_dataDE =
                MainWindow.ObterDados_TAB_MSTA(
                    this.listStrArquivoEntrada_DE, cliststrNomes, this.strSeparador,
                    this.strChaveFonte, this.strChaveMSTA
                );

            // se necessário, apaga o conteúdo da tabela prévio
            if (this.dataGridSaida9.ItemsSource != null)
                this.dataGridSaida9.ItemsSource = null;


            // preenche e configura o datagrid e exibe-o
            CListString cliststrNome =
                MainWindow.ObtemListStrNomesPortugues(
                    this.listStrNomesOrgaosInglesPortuguesICRP103, chSeparador
                );

            this.textBlockTabela.Text =
                string.Format("{0}: {1} - Energia (keV) x D/INAK (mGy/mGy) [E/INAK (mSv/mGy)]",
                    this.strChaveMSTA, this.strNomeFonte
                );

            // The previous ItemsSource was cleared first, so each click rebinds a freshly built
            // source.
            this.dataGridSaida9.ItemsSource =
                MainWindow.PreencheTabelaDA29_MSTA0417FV17_ICRP103(
                    sortlist_dataDE, cliststrNome
                );

            // Arms the one-time resize in StackPanelTabela_LayoutUpdated for this fill.
            this.bAtualizarLayout = true;
        }

        #endregion
    }
}
