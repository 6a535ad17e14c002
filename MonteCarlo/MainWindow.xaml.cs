/*
 * Builds the main menu from the simulation keys found in the data tables, opens one window per
 * menu item, and exposes static helpers that the windows call to read tables and draw C1 charts.
 * The constructor loads the XAML and then calls PreencheMenus, which reads the `Chave:` keys of
 * the area, external and internal dosimetry tables. It splits those keys on '_' into menu items
 * whose Tag carries the key or keys a handler needs. It also keeps the ISO, rmax and ΔR key arrays
 * for the handlers that have no per-item Tag. The click handlers read back the Tag or those arrays
 * and pass them, together with the shared organ lists, to the window they construct. The table and
 * chart helpers are static, so the other windows use them without an instance of this class.
 */
using ArquivosDeDados;
using C1.WPF.C1Chart;
using QualaLor;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Media3D;

namespace MonteCarlo
{
    /// <summary>
    /// Janela principal: um item de menu por janela e por CForm do programa, e os membros
    /// estáticos que as janelas chamam (listas dos botões de grandeza e de tipo de gráfico,
    /// leitura das tabelas de ArquivosDeDados, montagem das tabelas e dos gráficos C1).
    /// </summary>
    public partial class MainWindow : Window
    {
        #region Listas dos botões
        /// <summary>
        /// Indexada pela Tag (0 a 3) do botão de grandeza das janelas: D/INAK do órgão, E/INAK,
        /// risco de incidência e de mortalidade por INAK. Cada janela dá seu próprio nome a cada
        /// uma das quatro (EnumGraficosDosimetria).
        /// </summary>
        public static SortedList<string, EnumGraficosDosimetria> sortedListRotuloBotao_EnumDosimetriaExterna = new SortedList<string, EnumGraficosDosimetria>
        {
            { "0 - D/INAK", EnumGraficosDosimetria.D },
            { "1 - E/INAK", EnumGraficosDosimetria.D_INAK },
            { "2 - RIC/INAK", EnumGraficosDosimetria.K },
            { "3 - RMC/INAK", EnumGraficosDosimetria.X }
        };

        /// <summary>
        /// Indexada pela posição do botão de tipo de gráfico dentro da sua grade: escalas dos eixos
        /// linear, log em X, log em Y e log nos dois.
        /// </summary>
        public static SortedList<string, EnumTipoGrafico> sortedListRotuloListaGraficos_EnumTipoGrafico = new SortedList<string, EnumTipoGrafico>
        {
            { "0 - Linear", EnumTipoGrafico.Linear },
            { "1 - Log X", EnumTipoGrafico.MonologX },
            { "2 - Log Y", EnumTipoGrafico.MonologY },
            { "3 - Log X e Y", EnumTipoGrafico.Dilog }
        };
        #endregion

        #region Listas de órgãos ("Inglês;Português"; as três últimas entradas não são órgãos)
        /// <summary>
        /// Órgãos e tecidos das tabelas de dosimetria externa, de área e interna; as três últimas
        /// entradas são as chaves da dose efetiva e dos riscos de incidência e de mortalidade.
        /// </summary>
        public static readonly CListString listStrNomesOrgaosInglesPortugues = new CListString
        {
            "LIVER;Fígado",
            "LUNGS;Pulmões",
            "STOMACH WALL;Parede do Estômago",
            "COLON WALL;Parede do Cólon",
            "BLADDER WALL;Parede da Bexiga",
            "THYROID;Tireoide",
            "RED BONE MARROW TOTAL;Medula Óssea Vermelha",
            "SKIN;Pele",
            "EFFECTIVE;Dose Efetiva",
            "RISK OF CANCER INCIDENCE;Risco de Incidência de Câncer",
            "RISK OF CANCER MORTALITY;Risco de Mortalidade por Câncer"
        };

        /// <summary>Órgãos-fonte que não estão na lista principal ("Inglês de entrada;Inglês de saída;Português").</summary>
        public static readonly CListString listStrNomesOrgaosAdicionaisInglesInInglesOutPortugues = new CListString();

        /// <summary>Órgãos da região da próstata (fantoma MSUP).</summary>
        public static readonly CListString listStrNomesOrgaosRegiaoProstata = new CListString
        {
            "EYES;Olhos",
            "BLADDER WALL;Parede da Bexiga",
            "COLON WALL;Parede do Cólon",
            "TESTES;Testículos",
            "SMALL INTESTINE WALL;Parede do Intestino Delgado",
            "PROSTATE;Próstata",
            "CARTILAGE, TEETH;Cartilagem e Dentes"
        };
        #endregion

        /// <summary>
        /// Read from the current culture once per window, so the decimal separator handed to
        /// GraficoBSC_PercSementes matches the number format the user's system writes.
        /// </summary>
        private readonly string strSeparadorDecimal = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
        /// <summary>
        /// Character that separates a label from its value in the lines of the phantom Info text
        /// file read by GraficoBSC_PercSementes.
        /// </summary>
        private readonly char cSeparadorFrase = ':';
        /// <summary>
        /// The icon embedded in the running executable's file, handed to the windows and dialogs
        /// whose constructors take an icon.
        /// </summary>
        private readonly System.Drawing.Icon icone = System.Drawing.Icon.ExtractAssociatedIcon(System.Reflection.Assembly.GetExecutingAssembly().Location);

        /// <summary>
        /// Filled by PreencheMenus and read later by the ISO and rmax/ΔR handlers; until
        /// PreencheMenus runs they are null.
        /// </summary>
        private string[] strsChavesISO4Pi, strsChavesISO2Pi, strsChavesRMAX, strsChavesDeltaR;

        public MainWindow()
        {
            // InitializeComponent must run first: PreencheMenus adds items to menu objects that
            // are created from the XAML.
            InitializeComponent();
            PreencheMenus();
        }

        #region Menus com as chaves das tabelas
        /// <summary>
        /// Returns field i of a '_'-separated key; for "MCE_11", Parte(c, 0) is "MCE" and Parte(c,
        /// 1) is "11". A key with fewer than i + 1 fields throws IndexOutOfRangeException.
        /// </summary>
        private static string Parte(string str, int i) => str.Split('_')[i];

        /// <summary>
        /// The Tag stores the key or keys of this item, and the handler reads them back with
        /// TagDoItem; the handler is shared by every item of a submenu.
        /// </summary>
        private void AdicionaItem(MenuItem pai, string strCabecalho, RoutedEventHandler handler, object tag)
        {
            MenuItem item = new MenuItem { Header = strCabecalho, Tag = tag };
            item.Click += handler;
            pai.Items.Add(item);
        }

        /// <summary>
        /// Os itens que pedem chaves de simulação ou de fantoma são montados a partir dos
        /// cabeçalhos "Chave:" das tabelas.
        /// </summary>
        private void PreencheMenus()
        {
            // Maps the source codes found in the area-dosimetry keys to the labels shown in the
            // menu; NomeFonte leaves any other code as it is, so an unknown source still gets an
            // item.
            SortedList<string, string> fontes = new SortedList<string, string> { { "11", "4π" }, { "12", "2π" }, { "13", "Planar" } };
            string NomeFonte(string s) => fontes.ContainsKey(s) ? "Fonte " + fontes[s] : s;

            // Dosimetria de área: MCE_fonte.
            List<string> chavesDA = LeitorTabelas.ChavesSimulacoes(CArquivosDados.listStrArquivoDados_DA_E0417);
            // Distinct, sorted field lists; sorting keeps the menu order stable and decides which
            // MCEs are adjacent in the comparison pairs below.
            List<string> mces = chavesDA.Select(c => Parte(c, 0)).Distinct().OrderBy(c => c).ToList();
            List<string> fontesDA = chavesDA.Select(c => Parte(c, 1)).Distinct().OrderBy(c => c).ToList();
            foreach (string fonte in fontesDA)
            {
                // Pairs only neighbouring MCEs in sorted order: with MCEs A, B, C this gives "A x
                // B" and "B x C" but not "A x C", and a single MCE gives no comparison item. The
                // Tag {fonte, mce1, mce2} is unpacked in MenuItemDoisMCEs_Click.
                for (int i = 0; i + 1 < mces.Count; i++)
                    AdicionaItem(menuItemDoisMCEs, string.Format("{0}: {1} x {2}", NomeFonte(fonte), mces[i], mces[i + 1]),
                                 MenuItemDoisMCEs_Click, new[] { fonte, mces[i], mces[i + 1] });
                // One table item for each source and MCE combination, tagged {fonte, mce} for
                // MenuItemTabMSTA_Click.
                foreach (string mce in mces)
                    AdicionaItem(menuItemTabMSTA, string.Format("{0}: {1}", NomeFonte(fonte), mce), MenuItemTabMSTA_Click, new[] { fonte, mce });
            }
            // The history-count table has its own keys; each distinct first field becomes an item
            // whose Tag is the bare MCE string.
            foreach (string mce in LeitorTabelas.ChavesSimulacoes(CArquivosDados.listStrArquivoDados_DA_N17).Select(c => Parte(c, 0)).Distinct())
                AdicionaItem(menuItemNHistorias, mce, MenuItemNHistorias_Click, mce);

            // Dosimetria externa: testes 2004 x 2016 (MCE_ISO4PI, MCE_ISO2PI), fonte planar (MCE_OR_DISK, MCE_NT_DISK, ...).
            List<string> chavesTeste = LeitorTabelas.ChavesSimulacoes(CArquivosDados.listStrArquivoDados_DE_Testes);
            // Keys are sorted so that index 0 and index 1, the two simulations compared by the ISO
            // windows, are always taken in the same order.
            strsChavesISO4Pi = chavesTeste.Where(c => c.EndsWith("4PI")).OrderBy(c => c).ToArray();
            strsChavesISO2Pi = chavesTeste.Where(c => c.EndsWith("2PI")).OrderBy(c => c).ToArray();
            // The ISO handlers index [0] and [1], so each item is enabled only when at least two
            // matching keys exist.
            menuItemISO4Pi.IsEnabled = strsChavesISO4Pi.Length > 1;
            menuItemISO2Pi.IsEnabled = strsChavesISO2Pi.Length > 1;

            // Keys of the external dosimetry data, which mix planar-source keys with keys ending
            // in a numeric rmax or ΔR value.
            List<string> chavesDE = LeitorTabelas.ChavesSimulacoes(CArquivosDados.ToListString(LeitorTabelas.strChave, new[] { LeitorTabelas.strChave }, true));
            // Simulações com rmax ou ΔR: o último campo '_' do nome é numérico (o valor, em cm).
            bool ComValorR(string c) => double.TryParse(c.Split('_').Last(), NumberStyles.Float, CultureInfo.InvariantCulture, out _);
            // Drops the first field, so "MCE_NT_DISK" becomes "NT_DISK"; a key without '_' stays
            // whole because IndexOf gives -1. Keys starting with "OR_" are skipped because every
            // item is compared against OR.
            foreach (string chave in chavesDE.Where(c => !ComValorR(c)).Select(c => c.Substring(c.IndexOf('_') + 1)).Distinct().Where(c => !c.StartsWith("OR_")))
                AdicionaItem(menuItemFontePlanar, chave + " x OR", MenuItemFontePlanar_Click, chave);
            // Strips the numeric last field, so "A_RMAX_2.5" and "A_RMAX_5" both become "A_RMAX"
            // and are kept once.
            List<string> chavesR = chavesDE.Where(ComValorR).Select(c => c.Substring(0, c.LastIndexOf('_'))).Distinct().ToList();
            // Simulations whose name contains RMAX, in any letter case, go to the rmax list; every
            // other valued simulation is treated as ΔR.
            strsChavesRMAX = chavesR.Where(c => c.ToUpperInvariant().Contains("RMAX")).ToArray();
            strsChavesDeltaR = chavesR.Where(c => !c.ToUpperInvariant().Contains("RMAX")).ToArray();

            // Dosimetria interna: MCE_variante_fonte.
            List<string> chavesDI = LeitorTabelas.ChavesSimulacoes(CArquivosDados.listStrArquivoDados_DI);
            // Internal dosimetry keys are MCE_variant_source: the OR/NT items use only the MCE,
            // and the table items below use MCE_variant. The second form needs at least two '_'
            // fields in each key.
            foreach (string mce in chavesDI.Select(c => Parte(c, 0)).Distinct())
                AdicionaItem(menuItemORNT, mce, MenuItemORNT_Click, mce);
            foreach (string mce in chavesDI.Select(c => Parte(c, 0) + "_" + Parte(c, 1)).Distinct())
                AdicionaItem(menuItemDITab, mce, MenuItemDITab_Click, mce);
        }
        #endregion

        #region Abertura das janelas
        /// <summary>
        /// Recovers the key stored by AdicionaItem; sender must be a MenuItem, because for anything
        /// else the as cast yields null and reading Tag throws.
        /// </summary>
        private static T TagDoItem<T>(object sender) => (T)(sender as MenuItem).Tag;

        /// <summary>
        /// Compares the first two ISO 4π keys in sorted order; the item is enabled only when both
        /// exist.
        /// </summary>
        private void MenuItemISO4Pi_Click(object sender, RoutedEventArgs e) =>
            new DE_Energia_FonteISO4Pi(listStrNomesOrgaosInglesPortugues, strsChavesISO4Pi[0], strsChavesISO4Pi[1]).Show();

        private void MenuItemISO2Pi_Click(object sender, RoutedEventArgs e) =>
            new DE_Energia_FonteISO2Pi(listStrNomesOrgaosInglesPortugues, strsChavesISO2Pi[0], strsChavesISO2Pi[1]).Show();

        private void MenuItemFontePlanar_Click(object sender, RoutedEventArgs e) =>
            new DE_Energia_FontePlanar(listStrNomesOrgaosInglesPortugues, TagDoItem<string>(sender)).Show();

        /// <summary>
        /// Both the rmax and ΔR windows receive the first rmax key and the full ΔR key list. Each
        /// window is shown only if its bCalcular flag is still true after its constructor has run.
        /// </summary>
        private void MenuItemRMAX_Click(object sender, RoutedEventArgs e)
        {
            DE_Energia_RMAX_FontePlanar janela = new DE_Energia_RMAX_FontePlanar(listStrNomesOrgaosInglesPortugues, strsChavesRMAX[0], strsChavesDeltaR);
            if (janela.bCalcular) janela.Show();
        }

        private void MenuItemDeltaR_Click(object sender, RoutedEventArgs e)
        {
            DE_Energia_DeltaR_FontePlanar janela = new DE_Energia_DeltaR_FontePlanar(listStrNomesOrgaosInglesPortugues, strsChavesRMAX[0], strsChavesDeltaR);
            if (janela.bCalcular) janela.Show();
        }

        private void MenuItemNHistoriasFontePlanar_Click(object sender, RoutedEventArgs e) => new DE_NHistorias_FontePlanar().Show();

        private void MenuItemDoisMCEs_Click(object sender, RoutedEventArgs e)
        {
            // Unpacks the Tag built in PreencheMenus: source code, then the two neighbouring MCEs.
            string[] chaves = TagDoItem<string[]>(sender);
            new DE_E_DoisMCEs(listStrNomesOrgaosInglesPortugues, chaves[0], chaves[1], chaves[2]).Show();
        }

        private void MenuItemTabMSTA_Click(object sender, RoutedEventArgs e)
        {
            string[] chaves = TagDoItem<string[]>(sender);
            new DE_E_TAB_MSTA(listStrNomesOrgaosInglesPortugues, chaves[0], chaves[1]).Show();
        }

        private void MenuItemNHistorias_Click(object sender, RoutedEventArgs e) =>
            new DE_NHistorias17(listStrNomesOrgaosInglesPortugues, TagDoItem<string>(sender)).Show();

        private void MenuItemDadosEntradaE_Click(object sender, RoutedEventArgs e) => new DadosEntrada_E_060_103(icone).Show();

        private void MenuItemORNT_Click(object sender, RoutedEventArgs e) =>
            new DosimetriaInterna_OR_NT(TagDoItem<string>(sender), listStrNomesOrgaosInglesPortugues, listStrNomesOrgaosAdicionaisInglesInInglesOutPortugues).Show();

        private void MenuItemORNTFV_Click(object sender, RoutedEventArgs e) =>
            new DosimetriaInterna_OR_NT_FV(listStrNomesOrgaosInglesPortugues, listStrNomesOrgaosAdicionaisInglesInInglesOutPortugues).Show();

        /// <summary>O primeiro e o último órgão da lista delimitam as linhas lidas do arquivo .data.</summary>
        private void MenuItemDITab_Click(object sender, RoutedEventArgs e)
        {
            // With the main list's 11 entries and one English name per entry, orgaos[0] is LIVER
            // and Count - 4 is index 7, SKIN. That is the last real organ before the three summary
            // keys.
            CListString orgaos = LeitorTabelas.NomesIngles(listStrNomesOrgaosInglesPortugues, ';');
            new DI_Orgaos_TAB(listStrNomesOrgaosInglesPortugues, orgaos[0], orgaos[orgaos.Count - 4], TagDoItem<string>(sender)).Show();
        }

        /// <summary>
        /// Both prostate-region windows use ';' as the English/Portuguese separator of
        /// listStrNomesOrgaosRegiaoProstata.
        /// </summary>
        private void MenuItemATV_Click(object sender, RoutedEventArgs e) =>
            new NHistoriasATV_Dose(icone, ';', listStrNomesOrgaosRegiaoProstata).Show();

        private void MenuItemVOI_Click(object sender, RoutedEventArgs e) =>
            new PosicaoVOI_Dose(icone, EnumTipoColecaoRadioButton.FacesVoi, ';', listStrNomesOrgaosRegiaoProstata).Show();

        private void MenuItemEspectrosContinuos_Click(object sender, RoutedEventArgs e) => new EspectrosContinuosEnergia_FuncProb(icone).Show();

        private void MenuItemEspectrosDiscretos_Click(object sender, RoutedEventArgs e) => new EspectrosDiscretosEnergia_DistProb(icone).Show();

        private void MenuItemEspectrosContagens_Click(object sender, RoutedEventArgs e) => new EspectrosDiscretosEnergia_Contagens(icone).Show();

        private void MenuItemEspectrosBeta_Click(object sender, RoutedEventArgs e) => new EspectrosEmissoresBeta_FuncProb(icone).Show();

        private void MenuItemFontePlanarFDPXHist_Click(object sender, RoutedEventArgs e)
        {
            // Shown only when the window's constructor leaves bCarregarJanela true.
            FontePlanar_FDPXHist forma = new FontePlanar_FDPXHist(icone);
            if (forma.bCarregarJanela) forma.Show();
        }

        /// <summary>
        /// Shared by the trabecular-bone commands; multiple selection is switched on only when more
        /// than one phantom is needed.
        /// </summary>
        private static System.Windows.Forms.OpenFileDialog DialogoFantomaSGI(string strTitulo, bool bVarios)
        {
            return new System.Windows.Forms.OpenFileDialog { Title = strTitulo, Filter = "Fantoma SGI (*.sgi)|*.sgi", Multiselect = bVarios };
        }

        /// <summary>
        /// Fantoma de entrada, nº de amostras e a FDP (NT ou FV); devolve a janela já fechada para
        /// que quem chamou leia os parâmetros, ou null se algo foi cancelado.
        /// </summary>
        private FDPNT_FV AjustaFDP(out string strArquivoSGI)
        {
            // Assigned first so the out parameter has a value on every early return.
            strArquivoSGI = null;
            System.Windows.Forms.OpenFileDialog dlg = DialogoFantomaSGI("Fantoma de osso trabecular (SGI)", false);
            if (dlg.ShowDialog() != System.Windows.Forms.DialogResult.OK) return null;
            strArquivoSGI = dlg.FileName;
            // The sample-count dialog starts at 1000; a cancelled dialog leaves bCalcular false
            // and aborts the sequence.
            SizeColunaLinhaFatiaWPF dlgAmostras = new SizeColunaLinhaFatiaWPF(Icon, "Nº de amostras", new double[] { 1000 }, new[] { "Nº de amostras:" });
            dlgAmostras.ShowDialog();
            if (!dlgAmostras.bCalcular) return null;
            NT_OU_FV escolha = new NT_OU_FV();
            escolha.ShowDialog();
            // The order is fixed: phantom file, sample count, then NT or FV choice, passed as 3
            // for NT and 4 for FV. The window is shown modally, so it is already closed when
            // returned.
            FDPNT_FV janela = new FDPNT_FV(dlg, (uint)dlgAmostras.valorX_Obj, escolha.bFDPNT ? 3 : 4);
            janela.ShowDialog();
            return janela;
        }

        /// <summary>
        /// Only the dialogs matter here; the returned window and the file name are discarded.
        /// </summary>
        private void MenuItemFDPNTFV_Click(object sender, RoutedEventArgs e) => AjustaFDP(out string strArquivoSGI);

        private void MenuItemGraficoBSC_Click(object sender, RoutedEventArgs e)
        {
            // The chosen Info text file is read by GraficoBSC_PercSementes with the culture's
            // decimal separator and ':' as the label separator.
            System.Windows.Forms.OpenFileDialog dlg = new System.Windows.Forms.OpenFileDialog { Title = "Arquivo Info...txt dos fantomas", Filter = "Texto (*.txt)|*.txt" };
            if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                new GraficoBSC_PercSementes(dlg.FileName, strSeparadorDecimal, cSeparadorFrase).Show();
        }

        /// <summary>
        /// FDP (%) dos tamanhos dos clusters de osso (id 255) ao longo das colunas, linhas e fatias
        /// de um fantoma SGI.
        /// </summary>
        private static CPointCollection[] FDPsClusters(string strArquivoSGI)
        {
            // One histogram per axis (columns, rows, slices) of the cluster sizes of voxels with
            // value 255.
            CPointCollection[] histogramas = new CFantomaSGI(strArquivoSGI).ContaClusters_CLF(255);
            CPointCollection[] fdps = new CPointCollection[histogramas.Length];
            for (int i = 0; i < histogramas.Length; i++)
            {
                // Each axis is normalized by its own total count, so the Y values of every axis
                // sum to 100. For example, counts 1 and 3 become 25 and 75. An axis with no
                // clusters gets zeros instead of a division by zero.
                double soma = histogramas[i].Sum(p => p.Y);
                fdps[i] = new CPointCollection();
                foreach (Point p in histogramas[i]) fdps[i].Add(new Point(p.X, soma > 0 ? 100 * p.Y / soma : 0));
            }
            return fdps;
        }

        private void MenuItemGraficosOssos_Click(object sender, RoutedEventArgs e)
        {
            // The item's Tag in the XAML holds the number of phantoms, 1 to 3; Convert accepts it
            // as a string or a number.
            int nOssos = Convert.ToInt32((sender as MenuItem).Tag);
            System.Windows.Forms.OpenFileDialog dlg = DialogoFantomaSGI(string.Format("Escolha {0} fantoma(s) SGI", nOssos), nOssos > 1);
            if (dlg.ShowDialog() != System.Windows.Forms.DialogResult.OK) return;
            // Exactly nOssos files are required, since each window below takes a fixed number of
            // distributions.
            if (dlg.FileNames.Length != nOssos)
            {
                MessageBox.Show(string.Format("Escolha {0} arquivos.", nOssos));
                return;
            }
            // File names without extension become the series or table names shown in the windows.
            string[] nomes = dlg.FileNames.Select(System.IO.Path.GetFileNameWithoutExtension).ToArray();
            // Each phantom file is read and normalized in selection order, so fdps[i] matches
            // nomes[i].
            CPointCollection[][] fdps = dlg.FileNames.Select(FDPsClusters).ToArray();
            if (nOssos == 1) new GraficosTabelaUmOsso(nomes[0], fdps[0]).Show();
            else if (nOssos == 2) new GraficosDoisOssos(nomes, fdps[0], fdps[1]).Show();
            else new GraficosTresOssos(nomes, fdps[0], fdps[1], fdps[2]).Show();
        }

        private void MenuItemIntegrais_Click(object sender, RoutedEventArgs e) => new MMCDPR_Integrais_1_2().Show();

        private void MenuItemInputE_Click(object sender, RoutedEventArgs e) => new Input_E_DE().Show();

        private void MenuItemInputN_Click(object sender, RoutedEventArgs e) => new Input_N_DE().Show();

        private void MenuItemSair_Click(object sender, RoutedEventArgs e) => Application.Current.Shutdown();
        #endregion

        #region Leitura das tabelas (LeitorTabelas)
        /// <summary>
        /// The rmax variant wraps its single key in an array so both variants use the same
        /// LeitorTabelas reader.
        /// </summary>
        public static SortedList<string, double[]> ObterDadosDaSimulacaoRMAX(string strOrgaoIngles, string strChaveSimulacaoRMAX, CListString listStrDados, EnumGraficosDosimetria enumDosimetria) =>
            LeitorTabelas.ObterDadosDaSimulacao(strOrgaoIngles, new[] { strChaveSimulacaoRMAX }, listStrDados, enumDosimetria);

        public static SortedList<string, double[]> ObterDadosDaSimulacaoDeltaR(string strOrgaoIngles, string[] strsChavesSimulacaoDeltaR, CListString listStrDados, EnumGraficosDosimetria enumDosimetria) =>
            LeitorTabelas.ObterDadosDaSimulacao(strOrgaoIngles, strsChavesSimulacaoDeltaR, listStrDados, enumDosimetria);

        /// <summary>Energias (a parte X das chaves "X_Y").</summary>
        public static List<double> ObtemListaDouble_VarX(SortedList<string, double[]> sortedList, char cSeparador) => LeitorTabelas.ObtemListaDouble(sortedList, cSeparador, 0);

        /// <summary>Valores de rmax ou ΔR (a parte Y das chaves "X_Y").</summary>
        public static List<double> ObtemListaDouble_VarY(SortedList<string, double[]> sortedList, char cSeparador) => LeitorTabelas.ObtemListaDouble(sortedList, cSeparador, 1);

        /// <summary>
        /// These members only forward to LeitorTabelas, so the windows reach every table reader
        /// through MainWindow's static members.
        /// </summary>
        public static SortedList<string, int> ObterDadosBSC_DI(CListString listStrDados, CListString listStrNomesOrgaos, string strVariante, string strChaveBSC, string strChaveBSCEspessura, char cSeparador) =>
            LeitorTabelas.ObterDadosBSC_DI(listStrDados, listStrNomesOrgaos, strVariante, strChaveBSC, strChaveBSCEspessura, cSeparador);

        public static SortedList<double, double[]> ObterDados_DI(CListString listStrDados, string strVariante, string strFonte, string strAlvo, string strMCE, string strSeparador) =>
            LeitorTabelas.ObterDados_DI(listStrDados, strVariante, strFonte, strAlvo, strMCE, strSeparador);

        public static List<CLinha6> PreencheTabela(SortedList<double, double[]> sortedList) => LeitorTabelas.PreencheTabela(sortedList);

        public static CPointCollection ObterColecaoPtr2dBSCPercSementes(string strChaveSementes, string strChaveBSC, CListString listStrInfo, string strSeparadorDecimal, char cSeparadorFrase) =>
            LeitorTabelas.ObterColecaoPtr2dBSCPercSementes(strChaveSementes, strChaveBSC, listStrInfo, strSeparadorDecimal, cSeparadorFrase);

        public static SortedList<int, double[]> ObterDados_DE_E_DoisMCEs(CListString listStrDados, string strSeparador, string strChaveOrgao, string strChaveFonte, string strChaveMSTA1, string strChaveMSTA2, EnumGraficosDosimetria enumDosimetria) =>
            LeitorTabelas.ObterDados_DE_E_DoisMCEs(listStrDados, strSeparador, strChaveOrgao, strChaveFonte, strChaveMSTA1, strChaveMSTA2, enumDosimetria);

        public static List<CLinha9> PreencheTabelaDA9_DE_E_DoisMCEs(SortedList<int, double[]> sortedList, EnumGraficosDosimetria enumDosimetria) =>
            LeitorTabelas.PreencheTabelaDA9_DE_E_DoisMCEs(sortedList, enumDosimetria);

        public static List<CLinha8> PreencheTabelaDA7_DE_E_DoisMCEs(SortedList<int, double[]> sortedList, EnumGraficosDosimetria enumDosimetria) =>
            LeitorTabelas.PreencheTabelaDA7_DE_E_DoisMCEs(sortedList, enumDosimetria);

        public static double MediaFracaoFluencia(SortedList<int, double[]> sortedList, int iColuna) => LeitorTabelas.MediaFracaoFluencia(sortedList, iColuna);

        public static CListString ObtemListStrNomesIngles(CListString listStrNomes, char cSeparador) => LeitorTabelas.NomesIngles(listStrNomes, cSeparador);

        /// <summary>
        /// Unlike the English names, the Portuguese names come from CListString's own method rather
        /// than from LeitorTabelas.
        /// </summary>
        public static CListString ObtemListStrNomesPortugues(CListString listStrNomes, char cSeparador) => listStrNomes.ObtemNomesOrgaosPortugues(cSeparador);

        public static SortedList<int, double[]> ObterDados_TAB_MSTA(CListString listStrDados, CListString listStrNomesIngles, string strSeparador, string strChaveFonte, string strChaveMSTA) =>
            LeitorTabelas.ObterDados_TAB_MSTA(listStrDados, listStrNomesIngles, strSeparador, strChaveFonte, strChaveMSTA);

        public static List<CLinha50> PreencheTabelaDA29_MSTA0417FV17_ICRP103(SortedList<int, double[]> sortedList, CListString listStrNomesPortugues) =>
            LeitorTabelas.PreencheTabelaDA29_MSTA0417FV17_ICRP103(sortedList, listStrNomesPortugues);

        /// <summary>ptr4dTotais: X dose efetiva, Y seu CV, Z RIC, W RMC.</summary>
        public static SortedList<int, double[]> ObterDados_TAB_MCE_DI(CListString listStrDados, CListString listStrOrgaosIngles, int nColunas, string strSeparador, string strChavePrimeiro, string strChaveUltimo, out Point4D ptr4dTotais)
        {
            double dE, dCV, dRIC, dRMC;
            // The reader returns the four totals as separate out values; packing them into one
            // Point4D lets callers receive them through a single out parameter.
            SortedList<int, double[]> saida = LeitorTabelas.ObterDados_TAB_MCE_DI(listStrDados, listStrOrgaosIngles, nColunas, strSeparador, strChavePrimeiro, strChaveUltimo, out dE, out dCV, out dRIC, out dRMC);
            ptr4dTotais = new Point4D(dE, dCV, dRIC, dRMC);
            return saida;
        }

        public static List<CLinha9> PreencheTabelaDI9_MCE_DadosDose(CListString listStrNomesColunas, SortedList<int, double[]> sortedList, CListString listStrNomesPortugues) =>
            LeitorTabelas.PreencheTabelaDI9_MCE_DadosDose(listStrNomesColunas, sortedList, listStrNomesPortugues);
        #endregion

        #region Gráficos C1
        /// <summary>
        /// X and Y arrays are copied from the points in their order; the single-series chart passes
        /// an empty label.
        /// </summary>
        private static XYDataSeries Serie(CPointCollection pontos, string strNome)
        {
            return new XYDataSeries { Label = strNome, XValuesSource = pontos.Select(p => p.X).ToArray(), ValuesSource = pontos.Select(p => p.Y).ToArray() };
        }

        /// <summary>
        /// Clearing the grid first means each call replaces whatever chart the grid held, so a grid
        /// shows one chart at a time. The view carrying the axis titles is returned separately and
        /// is handed to CriaC1Chart_XY together with the chart.
        /// </summary>
        private static C1ChartWPF NovoGrafico(Grid grid, CSzs2D szs2dTitulosEixos, out ChartView view)
        {
            view = new ChartView();
            view.AxisX.Title = szs2dTitulosEixos.STRColunas;
            view.AxisY.Title = szs2dTitulosEixos.STRLinhas;
            C1ChartWPF grafico = new C1ChartWPF();
            grid.Children.Clear();
            grid.Children.Add(grafico);
            return grafico;
        }

        /// <summary>
        /// A new legend per chart, placed at the bottom centre with the series names side by side.
        /// </summary>
        private static C1ChartLegend Legenda() => new C1ChartLegend { Position = LegendPosition.BottomCenter, Orientation = Orientation.Horizontal };

        /// <summary>Uma série; títulos dos eixos X (STRColunas) e Y (STRLinhas).</summary>
        public static void CriaEExibeEmGridC1Chart(Grid grid, CPointCollection pontos, CSzs2D szs2dTitulosEixos, EnumTemasMicrosoft enumTema, EnumTipoGrafico enumTipoGrafico)
        {
            ChartView view;
            // The axis titles come from STRColunas for X and STRLinhas for Y; theme and axis scale
            // are passed to CriaC1Chart_XY unchanged.
            NovoGrafico(grid, szs2dTitulosEixos, out view).CriaC1Chart_XY(view, Serie(pontos, string.Empty), enumTema, enumTipoGrafico);
        }

        /// <summary>Duas séries com legenda (nomes em STRColunas e STRLinhas).</summary>
        public static void CriaEExibeEmGridC1Chart(Grid grid, CPointCollection pontos1, CPointCollection pontos2, CSzs2D szs2dTitulosEixos, CSzs2D szs2dNomesSeries, EnumTemasMicrosoft enumTema, EnumTipoGrafico enumTipoGrafico)
        {
            ChartView view;
            // The series are built in order, so pontos1 is labelled with STRColunas and pontos2
            // with STRLinhas.
            NovoGrafico(grid, szs2dTitulosEixos, out view).CriaC1Chart_XY(view, Serie(pontos1, szs2dNomesSeries.STRColunas), Serie(pontos2, szs2dNomesSeries.STRLinhas),
                                                                        Legenda(), enumTema, enumTipoGrafico);
        }

        /// <summary>Três séries com legenda (nomes em STRColunas, STRLinhas e STRFatias).</summary>
        public static void CriaEExibeEmGridC1Chart(Grid grid, CPointCollection pontos1, CPointCollection pontos2, CPointCollection pontos3, CSzs2D szs2dTitulosEixos, CSzs3D szs3dNomesSeries, EnumTemasMicrosoft enumTema, EnumTipoGrafico enumTipoGrafico)
        {
            ChartView view;
            // Series names follow the point order: pontos1 takes STRColunas, pontos2 STRLinhas and
            // pontos3 STRFatias, matching the column, row and slice order of FDPsClusters.
            NovoGrafico(grid, szs2dTitulosEixos, out view).CriaC1Chart_XY(view, Serie(pontos1, szs3dNomesSeries.STRColunas), Serie(pontos2, szs3dNomesSeries.STRLinhas),
                                                                        Serie(pontos3, szs3dNomesSeries.STRFatias), Legenda(), enumTema, enumTipoGrafico);
        }
        #endregion
    }
}
