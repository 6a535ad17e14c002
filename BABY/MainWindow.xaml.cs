using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Media3D;

using QualaLor;

namespace BABY
{
    /// <summary>
    /// Starts the program: one button per window or form that no other window opens, and the
    /// static members the windows call. The parsers are in DadosTabelas; here they take and give
    /// the WPF types the windows use.
    /// </summary>
    public partial class MainWindow : Window
    {
        #region Membros usados pelas janelas

        /// <summary>
        /// The four quantities of the planar-source windows, in the order of their radio buttons'
        /// Tag (0 D/INAK, 1 E/INAK, 2 CIC, 3 CMC): the keys begin with that Tag so the sorted order is
        /// the Tag order.
        /// </summary>
        public static SortedList<string, EnumGraficosDosimetria> sortedListRotuloBotao_EnumDosimetriaExterna = new SortedList<string, EnumGraficosDosimetria>
        {
            { "0 - D/INAK", EnumGraficosDosimetria.D },
            { "1 - E/INAK", EnumGraficosDosimetria.D_INAK },
            { "2 - CIC", EnumGraficosDosimetria.K },
            { "3 - CMC", EnumGraficosDosimetria.X }
        };

        /// <summary>
        /// The four chart kinds of the chart-type radio buttons, in the order of the buttons in
        /// their grids (Área, Barras, Dispersão, Linhas).
        /// </summary>
        public static SortedList<string, EnumTipoGrafico> sortedListRotuloListaGraficos_EnumTipoGrafico = new SortedList<string, EnumTipoGrafico>
        {
            { "0 - Área", EnumTipoGrafico.SemMarkers },
            { "1 - Barras", EnumTipoGrafico.BarChart },
            { "2 - Dispersão", EnumTipoGrafico.ScatterLines },
            { "3 - Linhas", EnumTipoGrafico.LineChart }
        };

        public static Brush[] vtPinceis = { Brushes.Blue, Brushes.Red, Brushes.Green, Brushes.DarkOrange, Brushes.Purple };

        public static SortedList<string, double[]> ObterDadosDaSimulacaoRMAX(string strOrgaoIngles, string strChaveSimulacaoRMAX,
                                                                            List<string> listStrDados, EnumGraficosDosimetria enumGrandeza)
            => DadosTabelas.ObterDadosDaSimulacao(strOrgaoIngles, new[] { strChaveSimulacaoRMAX }, listStrDados, enumGrandeza);

        public static SortedList<string, double[]> ObterDadosDaSimulacaoDeltaR(string strOrgaoIngles, string[] strsChavesSimulacoesDeltaR,
                                                                              List<string> listStrDados, EnumGraficosDosimetria enumGrandeza)
            => DadosTabelas.ObterDadosDaSimulacao(strOrgaoIngles, strsChavesSimulacoesDeltaR, listStrDados, enumGrandeza);

        /// <summary>
        /// The energies (the part before cSeparador of the "energia_valor" keys), ascending.
        /// </summary>
        public static List<double> ObtemListaDouble_VarX(SortedList<string, double[]> sortedListDados, char cSeparador)
            => DadosTabelas.ObtemListaDouble(sortedListDados, cSeparador, 0);

        /// <summary>
        /// The rmax or Δr values (the part after cSeparador), ascending.
        /// </summary>
        public static List<double> ObtemListaDouble_VarY(SortedList<string, double[]> sortedListDados, char cSeparador)
            => DadosTabelas.ObtemListaDouble(sortedListDados, cSeparador, 1);

        public static SortedList<string, int> ObterDadosBSC_DI(List<string> listStrDados, List<string> listStrOrgaosInglesPortugues,
                                                              string strVariante, string strBSC, string strBSC_THICKNESS, char cSeparador)
            => DadosTabelas.ObterDadosBSC_DI(listStrDados, listStrOrgaosInglesPortugues, strVariante, strBSC, strBSC_THICKNESS, cSeparador);

        public static SortedList<double, double[]> ObterDados_DI(List<string> listStrDados, string strVariante, string strOrgaoFonte,
                                                                string strOrgaoAlvo, string strMCE, string strSeparadorDecimal)
            => DadosTabelas.ObterDados_DI(listStrDados, strVariante, strOrgaoFonte, strOrgaoAlvo, strMCE, strSeparadorDecimal);

        public static System.Collections.IEnumerable PreencheTabela(SortedList<double, double[]> sortedListDados)
            => DadosTabelas.PreencheTabela(sortedListDados);

        public static PointCollection ObterColecaoPtr2dBSCPercSementes(string strChaveSementes, string strChaveBSC, List<string> listStrInfo,
                                                                       string strSeparadorDecimal, char cSeparadorFrase)
            => new PointCollection(DadosTabelas.ObterPontosBSCPercSementes(strChaveSementes, strChaveBSC, listStrInfo, strSeparadorDecimal, cSeparadorFrase));

        /// <summary>
        /// One series drawn with the first brush of vtPinceis.
        /// </summary>
        public static void CriaEExibeEmGridC1Chart(Grid gridGrafico, PointCollection colecaoPtr2d, CSzs2D szs2Titulos_XY,
                                                   EnumTemasMicrosoft enumTema, EnumTipoGrafico enumTipoGraf)
        {
            C1.WPF.C1Chart.C1Chart c1Chart = CriaC1Chart(gridGrafico, vtPinceis[0]);
            C1.WPF.C1Chart.C1Chart c1ChartPronto = CGraficos.CriaC1Chart_XY(c1Chart, CriaChartView(szs2Titulos_XY),
                                                                            CriaSerie(colecaoPtr2d, null, vtPinceis[0]), enumTema, enumTipoGraf);
            gridGrafico.Children.Clear();
            gridGrafico.Children.Add(c1ChartPronto);
        }

        /// <summary>
        /// Two series with a legend; szs2NomesSeries holds their names (STRColunas the first,
        /// STRLinhas the second).
        /// </summary>
        public static void CriaEExibeEmGridC1Chart(Grid gridGrafico, PointCollection colecaoPtr2d_1, PointCollection colecaoPtr2d_2,
                                                   CSzs2D szs2Titulos_XY, CSzs2D szs2NomesSeries,
                                                   EnumTemasMicrosoft enumTema, EnumTipoGrafico enumTipoGraf)
        {
            C1.WPF.C1Chart.C1Chart c1Chart = CriaC1Chart(gridGrafico, vtPinceis[0], vtPinceis[1]);
            C1.WPF.C1Chart.C1ChartLegend legenda = new C1.WPF.C1Chart.C1ChartLegend { Position = C1.WPF.C1Chart.LegendPosition.BottomCenter };
            C1.WPF.C1Chart.C1Chart c1ChartPronto = CGraficos.CriaC1Chart_XY(c1Chart, CriaChartView(szs2Titulos_XY),
                                                                            CriaSerie(colecaoPtr2d_1, szs2NomesSeries.STRColunas, vtPinceis[0]),
                                                                            CriaSerie(colecaoPtr2d_2, szs2NomesSeries.STRLinhas, vtPinceis[1]),
                                                                            legenda, enumTema, enumTipoGraf);
            gridGrafico.Children.Clear();
            gridGrafico.Children.Add(c1ChartPronto);
        }

        static C1.WPF.C1Chart.C1Chart CriaC1Chart(Grid gridGrafico, params Brush[] vtPinceisSeries)
        {
            return new C1.WPF.C1Chart.C1Chart
            {
                ChartType = C1.WPF.C1Chart.ChartType.XYPlot,
                HorizontalAlignment = HorizontalAlignment.Center,
                VerticalAlignment = VerticalAlignment.Center,
                FontSize = 12,
                Width = gridGrafico.ActualWidth,
                Height = gridGrafico.ActualHeight,
                CustomPalette = vtPinceisSeries
            };
        }

        static C1.WPF.C1Chart.ChartView CriaChartView(CSzs2D szs2Titulos_XY)
        {
            return new C1.WPF.C1Chart.ChartView
            {
                Margin = new Thickness(50, 5, 20, 30),
                AxisX = new C1.WPF.C1Chart.Axis { Title = new TextBlock { Text = szs2Titulos_XY.STRColunas, TextAlignment = TextAlignment.Center } },
                AxisY = new C1.WPF.C1Chart.Axis { Title = new TextBlock { Text = szs2Titulos_XY.STRLinhas, TextAlignment = TextAlignment.Center } }
            };
        }

        static C1.WPF.C1Chart.XYDataSeries CriaSerie(PointCollection colecaoPtr2d, string strNome, Brush pincel)
        {
            return new C1.WPF.C1Chart.XYDataSeries
            {
                Label = strNome,
                XValuesSource = colecaoPtr2d.Select(p => p.X).ToArray(),
                ValuesSource = colecaoPtr2d.Select(p => p.Y).ToArray(),
                SymbolSize = new Size(3, 3),
                SymbolFill = pincel,
                SymbolStroke = pincel,
                SymbolStrokeThickness = 2
            };
        }

        #endregion

        #region Órgãos

        /// <summary>
        /// English and Portuguese names of the phantom tissues, as the tables write them (same
        /// names as the MASH/FASH result files read by MCEsDataSid).
        /// </summary>
        static readonly string[] strsNomesOrgaosInglesPortugues =
        {
            "EYES;Olhos",
            "ADRENALS;Glândulas Adrenais",
            "BLADDER WALL;Parede da Bexiga",
            "BRAIN;Cérebro",
            "ORAL MUCOSA;Mucosa Oral",
            "COLON WALL;Parede do Cólon",
            "BREASTS, GLANDULAR;Glândulas dos Seios",
            "KIDNEYS;Rins",
            "LIVER;Fígado",
            "LUNGS;Pulmões",
            "MUSCLE;Músculos",
            "OESOPHAGUS;Esôfago",
            "TESTES;Testículos",
            "PANCREAS;Pâncreas",
            "SOFT TISSUE(NOT PART OF E);Tecidos Moles",
            "SMALL INTESTINE WALL;Parede do Intestino Delgado",
            "SKIN;Pele",
            "SPLEEN;Baço",
            "STOMACH WALL;Parede do Estômago",
            "SALIVARY GLANDS;Glândulas Salivares",
            "THYMUS;Timo",
            "THYROID;Tireoide",
            "EXTRATHORARCIC AIRWAYS;Vias Aéreas Extratorácicas",
            "PROSTATE;Próstata",
            "ADIPOSE TISSUE;Tecido Adiposo",
            "HEART WALL;Parede do Coração",
            "LYMPHATIC NODES;Nodos Linfáticos",
            "GALL BLADDER WALL;Parede da Vesícula Biliar",
            "SKELETON AVERAGE;Esqueleto (Média)",
            "CORTICAL BONE TOTAL;Total do Osso Cortical",
            "CRANIUM SPONGIOSA;Crânio Esponjoso",
            "MANDIBLE SPONGIOSA;Mandíbula Esponjosa",
            "CERVICAL SPINE SPONGIOSA;Coluna Cervical Esponjosa",
            "THORARCIC SPINE SPONGIOSA;Coluna Torácica Esponjosa",
            "LUMBAR SPINE/SACRUM SPONGI;Coluna Lombar/Sacro Esponjosa",
            "PELVIS SPONGIOSA;Pelve Esponjosa",
            "RIBS SPONGIOSA;Costelas Esponjosas",
            "STERNUM SPONGIOSA;Esterno Esponjoso",
            "RIGHT CLAVICLE SPONGIOSA;Clavícula Direita Esponjosa",
            "LEFT CLAVICLE SPONGIOSA;Clavícula Esquerda Esponjosa",
            "RIGHT SCAPULA SPONGIOSA;Escápula Direita Esponjosa",
            "LEFT SCAPULA SPONGIOSA;Escápula Esquerda Esponjosa",
            "RIGHT UP ARM SPO RBM PART;RBM da Esp da Parte Superior do Braço Direito",
            "LEFT  UP ARM SPO RBM PART;RBM da Esp da Parte Superior do Braço Esquerdo",
            "RIGHT UP/LO ARM SPO YBM PA;YBM da Esp da Parte Superior/Inferior do Braço Direito",
            "LEFT  UP/LO ARM SPO YBM PA;YBM da Esp da Parte Superior/Inferior do Braço Esquerdo",
            "RIGHT UP LEG SPO RBM PART;RBM da Esp da Parte Superior da Perna Direita",
            "LEFT  UP LEG SPO RBM PART;RBM da Esp da Parte Superior da Perna Esquerda",
            "RIGHT UP/LO LEG SPO YBM PA;YBM da Esp da Parte Superior/Inferior da Perna Direita",
            "LEFT  UP/LO LEG SPO YBM PA;YBM da Esp da Parte Superior/Inferior da Perna Esquerda",
            "SPONGIOSA TOTAL;Total do Osso Esponjoso",
            "CRANIUM RBM;RBM do Crânio",
            "MANDIBLE RBM;RBM da Mandíbula",
            "CERVICAL SPINE RBM;RBM da Coluna Cervical",
            "THORARCIC SPINE RBM;RBM da Coluna Torácica",
            "LUMBAR SPINE/SACRUM RBM;RBM da Coluna Lombar/Sacro",
            "PELVIS RBM;RBM da Pelve",
            "RIBS RBM;RBM das Costelas",
            "STERNUM RBM;RBM do Esterno",
            "RIGHT CLAVICLE RBM;RBM da Clavícula Direita",
            "LEFT CLAVICLE RBM;RBM da Clavícula Esquerda",
            "RIGHT SCAPULA RBM;RBM da Escápula Direita",
            "LEFT SCAPULA RBM;RBM da Escápula Esquerda",
            "RIGHT UPPER ARM RBM;RBM da Parte Superior do Braço Direito",
            "LEFT UPPER ARM RBM;RBM da Parte Superior do Braço Esquerdo",
            "RIGHT UPPER LEG RBM;RBM da Parte Superior da Perna Direita",
            "LEFT UPPER LEG RBM;RBM da Parte Superior da Perna Esquerda",
            "RED BONE MARROW TOTAL;Total da RBM",
            "CRANIUM BSC;BSC do Crânio",
            "MANDIBLE BSC;BSC da Mandíbula",
            "CERVICAL SPINE BSC;BSC da Coluna Cervical",
            "THORARCIC SPINE BSC;BSC da Coluna Torácica",
            "LUMBAR SPINE/SACRUM BSC;BSC da Coluna Lombar/Sacro",
            "PELVIS BSC;BSC da Pelve",
            "RIBS BSC;BSC das Costelas",
            "STERNUM BSC;BSC do Esterno",
            "RIGHT CLAVICLE BSC;BSC da Clavícula Direita",
            "LEFT CLAVICLE BSC;BSC da Clavícula Esquerda",
            "RIGHT SCAPULA BSC;BSC da Escápula Direita",
            "LEFT SCAPULA BSC;BSC da Escápula Esquerda",
            "RIGHT UPPER ARM BSC+MED BS;BSC da Parte Superior do Braço Direito",
            "LEFT UPPER ARM BSC+MED BSC;BSC da Parte Superior do Braço Esquerdo",
            "RIGHT LOWER ARM BSC+MED BS;BSC da Parte Inferior do Braço Direito",
            "LEFT LOWER ARM BSC+MED BSC;BSC da Parte Inferior do Braço Esquerdo",
            "RIGHT UPPER LEG BSC+MED BS;BSC da Parte Superior da Perna Direita",
            "LEFT UPPER LEG BSC+MED BSC;BSC da Parte Superior da Perna Esquerda",
            "RIGHT LOWER LEG BSC+MED BS;BSC da Parte Inferior da Perna Direita",
            "LEFT LOWER LEG BSC+MED BSC;BSC da Parte Inferior da Perna Esquerda",
            "BONE SURFACE CELLS+MED BSC;Total das BSC",
            "CRANIUM TBO;OT do Crânio",
            "MANDIBLE TBO;OT da Mandíbula",
            "CERVICAL SPINE TBO;OT da Coluna Cervical",
            "THORARCIC SPINE TBO;OT da Coluna Torácica",
            "LUMBAR SPINE/SACRUM TBO;OT da Coluna Lombar/Sacro",
            "PELVIS TBO;OT da Pelve",
            "RIBS TBO;OT das Costelas",
            "STERNUM TBO;OT do Esterno",
            "RIGHT CLAVICLE TBO;OT da Clavícula Direita",
            "LEFT CLAVICLE TBO;OT da Clavícula Esquerda",
            "RIGHT SCAPULA TBO;OT da Escápula Direita",
            "LEFT SCAPULA TBO;OT da Escápula Esquerda",
            "RIGHT UPPER ARM TBO;OT da Parte Superior do Braço Direito",
            "LEFT UPPER ARM TBO;OT da Parte Superior do Braço Esquerdo",
            "RIGHT LOWER ARM TBO;OT da Parte Inferior do Braço Direito",
            "LEFT LOWER ARM TBO;OT da Parte Inferior do Braço Esquerdo",
            "RIGHT UPPER LEG TBO;OT da Parte Superior da Perna Direita",
            "LEFT UPPER LEG TBO;OT da Parte Superior da Perna Esquerda",
            "RIGHT LOWER LEG TBO;OT da Parte Inferior da Perna Direita",
            "LEFT LOWER LEG TBO;OT da Parte Inferior da Perna Esquerda",
            "TRABECULAR BONE TOTAL;Total do Osso Trabecular",
            "MEDULLARY YELLOW MARROW;Medula Amarela (Medular)",
            "TRABECULAR YELLOW MARROW;Medula Amarela (Trabecular)",
            "CARTILAGE, TEETH;Cartilagens, Dentes",
            "WHOLE BODY AVERAGE;Média do Corpo Inteiro"
        };

        /// <summary>
        /// The three entries the windows keep at the end of the organ list for the quantities
        /// that are not organs: effective dose, risk of cancer incidence, risk of cancer mortality.
        /// </summary>
        internal static readonly string[] strsGrandezasNaoOrgaos =
        {
            "EFFECTIVE DOSE;Dose Efetiva (E/INAK)",
            "RISK OF CANCER INCIDENCE;Risco de Incidência de Câncer (CIC)",
            "RISK OF CANCER MORTALITY;Risco de Mortalidade por Câncer (CMC)"
        };

        /// <summary>
        /// "English;Portuguese" for each tissue with rows in the table lines (English name when no
        /// Portuguese one is known), then the three reserved entries.
        /// </summary>
        static List<string> ListaOrgaosInglesPortugues(List<string> listStrDados)
        {
            List<string> listStrOrgaos = new List<string>();
            foreach (string strNomeIngles in DadosTabelas.ObtemNomesOrgaos(listStrDados))
            {
                if (strsGrandezasNaoOrgaos.Any(s => s.Split(CString.cPontoEVirgula)[0].Equals(strNomeIngles))) continue;
                string strEntrada = strsNomesOrgaosInglesPortugues.FirstOrDefault(s => s.Split(CString.cPontoEVirgula)[0].Equals(strNomeIngles));
                listStrOrgaos.Add(strEntrada ?? strNomeIngles + CString.cPontoEVirgula + strNomeIngles);
            }
            listStrOrgaos.AddRange(strsGrandezasNaoOrgaos);
            return listStrOrgaos;
        }

        #endregion

        public MainWindow()
        {
            InitializeComponent();
        }

        #region Dosimetria

        private void buttonDE_Energia_DeltaR_Click(object sender, RoutedEventArgs e) => AbreJanelaFontePlanar(false);

        private void buttonDE_Energia_RMAX_Click(object sender, RoutedEventArgs e) => AbreJanelaFontePlanar(true);

        /// <summary>
        /// The rmax and Δr simulation keys and the organs are those the ArquivoDados_DE table holds.
        /// The window asks for rmax (or Δr) in its constructor; bCalcular false means that choice
        /// was cancelled and the window is already closed.
        /// </summary>
        private void AbreJanelaFontePlanar(bool bRMAX)
        {
            List<string> listStrDados = CDados.ToListString(DadosTabelas.strChave, new[] { "_RMAX_", "_DR_" }, true);
            List<string> listStrChavesRMAX = DadosTabelas.ObtemChavesSimulacoes(listStrDados, "_RMAX_");
            List<string> listStrChavesDeltaR = DadosTabelas.ObtemChavesSimulacoes(listStrDados, "_DR_");
            List<string> listStrOrgaos = ListaOrgaosInglesPortugues(listStrDados);
            if (bRMAX)
            {
                DE_Energia_RMAX_FontePlanar janela = new DE_Energia_RMAX_FontePlanar(listStrOrgaos, listStrChavesRMAX[0], listStrChavesDeltaR.ToArray());
                if (janela.bCalcular) janela.Show();
            }
            else
            {
                DE_Energia_DeltaR_FontePlanar janela = new DE_Energia_DeltaR_FontePlanar(listStrOrgaos, listStrChavesRMAX[0], listStrChavesDeltaR.ToArray());
                if (janela.bCalcular) janela.Show();
            }
        }

        private void buttonDE_NHistorias_Click(object sender, RoutedEventArgs e) => new DE_NHistorias_FontePlanar().Show();

        /// <summary>
        /// MCE, source organs and target organs are those of the ArquivoDados_DI table.
        /// </summary>
        private void buttonDosimetriaInterna_OR_NT_Click(object sender, RoutedEventArgs e)
        {
            List<string> listStrDados = CDados.listStrArquivoDados_DI;
            new DosimetriaInterna_OR_NT(DadosTabelas.ObtemMCE(listStrDados), ListaOrgaosInglesPortugues(listStrDados), new List<string>()).Show();
        }

        private void buttonDadosEntrada_E_060_103_Click(object sender, RoutedEventArgs e)
            => new DadosEntrada_E_060_103(Properties.Resources.App).Show();

        private void buttonInput_E_DE_Click(object sender, RoutedEventArgs e) => new Input_E_DE().Show();

        private void buttonInput_N_DE_Click(object sender, RoutedEventArgs e) => new Input_N_DE().Show();

        #endregion

        #region Osso trabecular

        /// <summary>
        /// The bone model (OssoTrabecular) names the phantom file asked for next; null when either
        /// file choice is cancelled.
        /// </summary>
        private System.Windows.Forms.OpenFileDialog EscolheFantomaOssoTrabecular()
        {
            OssoTrabecular ossoTrabecular = new OssoTrabecular();
            ossoTrabecular.ShowDialog();
            System.Windows.Forms.OpenFileDialog dlg = CIO.CriaOpenFileDialogSGI(
                string.Format("Abrir o Fantoma do Osso Trabecular {0} (SGI)", ossoTrabecular.IdOssoTrabecular + 1));
            return dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK ? dlg : null;
        }

        private void buttonGeraFantomasFDPBU_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.OpenFileDialog dlg = EscolheFantomaOssoTrabecular();
            // The BU parameters (α, β, κ) are entered in the window, which starts from its own
            // values; one collection of phantoms (flag 0). The generators' Info...txt lines are
            // "chave: valor", so ':' is their phrase separator.
            if (dlg != null) new GeraFantomasFDPBU(new List<string>(), dlg, 0, SeparadorDecimal, CString.cDoisPontos).Show();
        }

        /// <summary>
        /// Bone model, phantom file, NT fit of its cluster sizes (FDPNT_FV), then the generator
        /// filled with the fit: the list follows the generator's text boxes (γ and δ per axis,
        /// minimum and maximum cluster size per axis, phantom size, cluster probabilities, % of
        /// sample, % of sample for the first smoothing, % of seeds, % of general deviations,
        /// minimum neighbours of clusters and voxels, local cycles min and max, surface voxels,
        /// % of BSC deviations, wall, number of phantoms); the entries the fit does not give are
        /// left empty for the user.
        /// </summary>
        private void buttonGeraFantomasFDPNTouFV_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.OpenFileDialog dlg = EscolheFantomaOssoTrabecular();
            if (dlg == null || !LeAmostras(out uint NAmostras, out _)) return;

            FDPNT_FV fdpnt_fv = new FDPNT_FV(dlg, NAmostras, 3);
            fdpnt_fv.ShowDialog();
            if (!fdpnt_fv.bCalcular) return;

            List<string> listStrDadosOsso = new List<string>();
            foreach (Point p in fdpnt_fv.colecaoPtr2dCLFGamaDelta) { listStrDadosOsso.Add(p.X.ToString()); listStrDadosOsso.Add(p.Y.ToString()); }
            foreach (Point p in fdpnt_fv.colecaoPtr2dCLFMinMaxX) { listStrDadosOsso.Add(p.X.ToString()); listStrDadosOsso.Add(p.Y.ToString()); }
            Point3D ptr3d = fdpnt_fv.ptr3dCLF_MC;
            listStrDadosOsso.AddRange(new[] { ptr3d.X.ToString(), ptr3d.Y.ToString(), ptr3d.Z.ToString() });
            // The fit's thresholds are cumulative (X, X+Y, 1 over the sum of the weights) and the
            // generator accumulates its boxes again, so they get the differences: the weights.
            ptr3d = fdpnt_fv.ptr3dProbAcumuladaCLF;
            listStrDadosOsso.AddRange(new[] { ptr3d.X.ToString(), (ptr3d.Y - ptr3d.X).ToString(), (ptr3d.Z - ptr3d.Y).ToString() });
            listStrDadosOsso.AddRange(new[]
            {
                fdpnt_fv.percAmostraVoxels.ToString(), fdpnt_fv.percAmostraVoxels.ToString(), fdpnt_fv.percSementesVoxels.ToString(), "",
                fdpnt_fv.NMinimoVizinhosCluster.ToString(), fdpnt_fv.NMinimoVizinhosVoxels.ToString(), "", "", "", "",
                fdpnt_fv.paredeMC.ToString(), ""
            });
            new GeraFantomasFDPNTouFV(listStrDadosOsso, dlg, 0, SeparadorDecimal, CString.cDoisPontos).Show();
        }

        private void buttonGraficosTabelaUmOsso_Click(object sender, RoutedEventArgs e)
        {
            string[] strsArquivos = EscolheFantomas(1);
            if (strsArquivos != null) new GraficosTabelaUmOsso(System.IO.Path.GetFileName(strsArquivos[0]), FDPsClusters(strsArquivos)).Show();
        }

        private void buttonGraficosDoisOssos_Click(object sender, RoutedEventArgs e)
        {
            string[] strsArquivos = EscolheFantomas(2);
            if (strsArquivos != null) new GraficosDoisOssos(strsArquivos.Select(System.IO.Path.GetFileNameWithoutExtension).ToArray(), FDPsClusters(strsArquivos)).Show();
        }

        private void buttonGraficosTresOssos_Click(object sender, RoutedEventArgs e)
        {
            string[] strsArquivos = EscolheFantomas(3);
            if (strsArquivos != null) new GraficosTresOssos(strsArquivos.Select(System.IO.Path.GetFileNameWithoutExtension).ToArray(), FDPsClusters(strsArquivos)).Show();
        }

        /// <summary>
        /// NArquivos phantom files chosen one after another; null when one is cancelled.
        /// </summary>
        private string[] EscolheFantomas(int NArquivos)
        {
            string[] strsArquivos = new string[NArquivos];
            for (int i = 0; i < NArquivos; i++)
            {
                System.Windows.Forms.OpenFileDialog dlg = CIO.CriaOpenFileDialogSGI(string.Format("Abrir o Fantoma {0} de {1} (SGI)", i + 1, NArquivos));
                if (dlg.ShowDialog() != System.Windows.Forms.DialogResult.OK) return null;
                strsArquivos[i] = dlg.FileName;
            }
            return strsArquivos;
        }

        /// <summary>
        /// For each phantom, the cluster-size distributions (%) of the bone voxels (255) along
        /// columns, rows and slices, in that order.
        /// </summary>
        private static PointCollection[] FDPsClusters(string[] strsArquivos)
        {
            List<PointCollection> listColecoes = new List<PointCollection>();
            foreach (string strArquivo in strsArquivos)
            {
                CFantoma fan = new CFantoma(strArquivo);
                listColecoes.Add(CFantoma.ContaClusters(fan, 255));
                listColecoes.Add(CFantoma.ContaClusters(CFantoma.TrocarColunasPorLinhas(fan), 255));
                listColecoes.Add(CFantoma.ContaClusters(CFantoma.TrocarColunasPorFatias(fan), 255));
            }
            return listColecoes.ToArray();
        }

        private void buttonGraficoBSC_PercSementes_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.OpenFileDialog dlg = CIO.CriaOpenFileDialogTexto(EnumTextFormat.txt, "Abrir Arquivo Info...TXT dos Fantomas Gerados");
            if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                new GraficoBSC_PercSementes(dlg.FileName, SeparadorDecimal, CString.cDoisPontos).Show();
        }

        private void buttonGraficosFDPDisco_FDPNT_Click(object sender, RoutedEventArgs e) => new GraficosFDPDisco_FDPNT().Show();

        #endregion

        #region Monte Carlo

        /// <summary>
        /// Histogram (centre of each subinterval, count) of NAmostras standard normal samples,
        /// with the sample range as the X limits.
        /// </summary>
        private void buttonFDPNormalPadrao_Click(object sender, RoutedEventArgs e)
        {
            if (!LeAmostras(out uint NAmostras, out uint NSubintervalos)) return;
            double[] vtrAmostras = CGNA.rann(NAmostras);
            Point3D[] vtptr3dFrequencias = CEstatistica.TabelaFrequencia(vtrAmostras, (int)NSubintervalos);
            PointCollection colecaoPtr2d = new PointCollection(vtptr3dFrequencias.Select(p => new Point((p.X + p.Y) / 2, p.Z)));
            Point ptr2dLimitesX = new Point(vtptr3dFrequencias[0].X, vtptr3dFrequencias[vtptr3dFrequencias.Length - 1].Y);
            new FDPNormalPadrao(colecaoPtr2d, ptr2dLimitesX, NAmostras, NSubintervalos).Show();
        }

        private void buttonFDPNormalTransladada_Click(object sender, RoutedEventArgs e)
        {
            if (LeAmostras(out uint NAmostras, out uint NSubintervalos)) new FDPNormalTransladada(NAmostras, NSubintervalos).Show();
        }

        /// <summary>
        /// Counts of NAmostras uniform samples in NSubintervalos equal subintervals of [0, 1].
        /// </summary>
        private void buttonFDPUniforme_Click(object sender, RoutedEventArgs e)
        {
            if (!LeAmostras(out uint NAmostras, out uint NSubintervalos)) return;
            new FDPUniforme(new PointCollection(CEstatistica.TesteSubintervalosUNI(NAmostras, NSubintervalos)), NAmostras, NSubintervalos).Show();
        }

        private void buttonMMCDPR_Integrais_1_2_Click(object sender, RoutedEventArgs e) => new MMCDPR_Integrais_1_2().Show();

        private void buttonMMCDPR_TestesEstatisticos_Click(object sender, RoutedEventArgs e) => new MMCDPR_TestesEstatisticos().Show();

        private void buttonMMCDPR_WF_PI_Click(object sender, RoutedEventArgs e) => new MMCDPR_WF_PI().Show();

        #endregion

        static string SeparadorDecimal => System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;

        /// <summary>
        /// The sample and subinterval counts of the text boxes; false (with a message) unless both
        /// are positive integers and there are at least two samples per subinterval.
        /// </summary>
        private bool LeAmostras(out uint NAmostras, out uint NSubintervalos)
        {
            bool bValidos = uint.TryParse(textBoxNAmostras.Text, out NAmostras) & uint.TryParse(textBoxNSubintervalos.Text, out NSubintervalos);
            if (bValidos && NSubintervalos > 0 && NAmostras >= 2 * NSubintervalos) return true;
            MessageBox.Show("Digite números inteiros positivos, com pelo menos duas amostras por subintervalo.", Title);
            return false;
        }
    }
}
