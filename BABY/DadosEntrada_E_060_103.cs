//-------------------------------------------------------------
//	Descrição: classe "DadosEntrada_E_060_103".
//
//	Finalidade: contém os métodos que obtem ("parseiam") os dados de entrada,
//  calcula as Doses Efetivas e INAK, usando ICRP-60 e
//  ICRP-103, para filtragens disponíveis no BABY produzindo, p. ex., curvas mostradas neste aplicativo:
//  Potencial no Tubo de Raios-X
//      x
//  Dose Efetiva e INAK
//      y
//-------------------------------------------------------------
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.IO.Compression;
using System.Windows;
using System.Windows.Media;
using System.Windows.Forms.DataVisualization.Charting;
using BABY;
using ArquivosDeDados;
using QualaLor;
namespace BABY
{
	/// <summary>
	/// Descrição resumida de DadosEntrada_E_060_103.
	/// </summary>
	public class DadosEntrada_E_060_103 : System.Windows.Forms.Form
	{
        #region Variáveis
        /// <summary>
        /// Lets the user pick an exam and then an aluminium filtration, and shows how effective
        /// dose per INAK changes with X-ray tube potential under ICRP 60 and ICRP 103 for a female
        /// and a male phantom. It reads the data lines already loaded in
        /// CDados.listStrArquivoDados_DE_WT. Search keys are built as prefix + phantom number +
        /// exam number + projection number, the matching spectrum blocks are extracted, and four
        /// potential-to-dose lists are parsed from them. The results fill a grid, an information
        /// label and a chart of the two phantom-averaged curves. The exam choice fills the
        /// filtration combo, the filtration choice shows the calculate button, and calculating
        /// redraws the chart. After the first calculation, bDesenhar makes every later selection
        /// recalculate at once.
        /// </summary>
        private bool bDesenhar = false;
        private string strNomeExameSelecionado;
        private string strNumeroExameSelecionado;
        private string strValorFiltroComPonto;
        private string strValorFiltroComVirgula;
        private System.Windows.Media.PointCollection[] vtColecaoPtr2dGraficos;
        private SortedList<string, string> sortedListExames_Numero_Nome;
        private SortedList<string, string> sortedListProjecoes_Numero_Nome;
        private SortedList<string, string> sortedListNumeros_Exame_Projecao;
        private SortedList<string, string> sortedListFantomas_Numero_Nome;
        private List<string> listStrArquivoDeDados;
        private List<string> listStrNumerosFiltragem;
        private List<string> listStrCabecalho;
        /// <summary>
        /// Prefix that starts every search key; with phantom "1", exam "15" and projection "2" the
        /// full key is "Chave: 1152".
        /// </summary>
        private string strChavePrefixo = "Chave: ";
        /// <summary>
        /// Marks the line that starts a spectrum; its single-spaced tokens give the filtration
        /// (index 5) and the value used as the potential key.
        /// </summary>
        private string strChaveLinhaDoEspectro = "SPECTRUM NO.";
        private string strChaveDoseEfetiva = "EFFECTIVE";
        /// <summary>
        /// Line that closes a data block; block collection stops here.
        /// </summary>
        private string strChaveFimDeBlocoDados = "RISK OF CANCER MORTALITY:";
        /// <summary>
        /// Tags that, together with a phantom key, pick the ICRP 60 or ICRP 103 lines in ObtemVE.
        /// </summary>
        private string strChaveICRP060 = "_060";
        private string strChaveICRP103 = "_103";
        /// <summary>
        /// Phantom numbers: the column side is the female phantom and the row side the male one;
        /// they match keys "1" and "3" of sortedListFantomas_Numero_Nome.
        /// </summary>
        private CSzs2D szs2dNumero_FASH_MASH = new CSzs2D("1", "3");
        /// <summary>
        /// Comma-decimal text, shown as is in the information label and never parsed.
        /// </summary>
        private CSzs2D szs2dMassas_FASH_MASH = new CSzs2D("60,037", "72,701");
        private CSzs2D szs2dAlturas_FASH_MASH = new CSzs2D("162,5", "175,5");
        #endregion
		// Required designer variable.       
        private System.ComponentModel.IContainer components = null;
        private Chart chartV_CC;
        private GroupBox groupBoxXY0;
		private Label label1;
		private TextBox textBoxY0;
		private Label labelDXMenor;
		private TextBox textBoxDXMenor;
		private Label labelDX;
		private TextBox textBoxDX;
        private Label labelX0;
		private TextBox textBoxX0;
		private Button buttonAtualizaGraficosCC;
		private DataGrid dataGridSaida7;
        private GroupBox groupBoxExames;
        private ComboBox comboBoxExames;
        private GroupBox groupBoxFiltragem;
        private ComboBox comboBoxFiltragem;
		private Button buttonCalcular;
		private Label labelInformacoes;

		#region Construtores
		/// <summary>
		/// Takes the icon to show, reads the header from the loaded data file and sets up the fixed
		/// code tables. Those tables must exist before any combo event fires.
		/// </summary>
		public DadosEntrada_E_060_103(System.Drawing.Icon icone)
		{
			//Required by the Windows Form Designer
			//
			InitializeComponent();
            // Every context-menu item gets the same handler; item 0 is renamed because it saves
            // the chart image.
            Icon = icone;
            //MenuContexto.
            this.ContextMenuStrip = CControles.AdicionaMenuDeContexto_Pt(new bool[] { true, false, true, true, true, true });
            //Adiciona o mesmo evento a cada item do menu de contexto: menuContextoToolStripMenuItem_Click().
            for (int jj = 0; jj < this.ContextMenuStrip.Items.Count; jj++)
                this.ContextMenuStrip.Items[jj].Click += new System.EventHandler(this.menuContextoToolStripMenuItem_Click);
            //Muda o texto de um ToolStripMenuItem pra identificar bem as operações que ele realiza.
            this.ContextMenuStrip.Items[0].Text = "Salvar o Gráfico Como...";

            //Criando-se uma var para reduzir o manuseio de coleções pra frente.
            listStrArquivoDeDados = CDados.listStrArquivoDados_DE_WT;

            //**Cabeçalho que caracteriza o arquivo de entrada.
            listStrCabecalho = new List<string>();
            for (int iii = 0; iii < 6; iii++)
                if (iii == 0)
                    listStrCabecalho.Add("INFORMAÇÕES SOBRE AS INSTITUIÇÕES");
                else
                    listStrCabecalho.Add(listStrArquivoDeDados[iii]);
            //**Fim: Cabeçalho que caracteriza o arquivo de entrada.

            //**Códigos usados para as projeções.
            sortedListProjecoes_Numero_Nome = new SortedList<string, string>();
            // Projection codes are single digits; STRInformacoes reads the last character of a key
            // to look them up here.
            sortedListProjecoes_Numero_Nome.Add("1", "AP");
            sortedListProjecoes_Numero_Nome.Add("2", "PA");
            sortedListProjecoes_Numero_Nome.Add("3", "RLAT");
            sortedListProjecoes_Numero_Nome.Add("4", "LLAT");
            sortedListProjecoes_Numero_Nome.Add("5", "RPO");
            sortedListProjecoes_Numero_Nome.Add("6", "LPO");
            sortedListProjecoes_Numero_Nome.Add("7", "RAO");
            sortedListProjecoes_Numero_Nome.Add("8", "LAO");
            //**Fim: Códigos usados para as projeções.

            //**Códigos usados para os fantomas.
            sortedListFantomas_Numero_Nome = new SortedList<string, string>();
            // Keys "1" to "4" sort in that order, so Values[0] is the standing female phantom and
            // Values[2] the standing male one, which STRInformacoes relies on.
            sortedListFantomas_Numero_Nome.Add("1", "FASHSTA: Fantoma Adulto Feminino em Posição Ortostática");
            sortedListFantomas_Numero_Nome.Add("2", "FASHSUP: Fantoma Adulto Feminino em Posição Supina");
            sortedListFantomas_Numero_Nome.Add("3", "MASHSTA: Fantoma Adulto Masculino em Posição Ortostática");
            sortedListFantomas_Numero_Nome.Add("4", "MASHSUP: Fantoma Adulto Masculino em Posição Supina");
            //**Fim: Códigos usados para os fantomas.

            //**Códigos usados para os exames.
            sortedListExames_Numero_Nome = new SortedList<string, string>();
            // Two-digit exam codes; STRInformacoes takes the two characters before the projection
            // digit of a key to find the exam name.
            sortedListExames_Numero_Nome.Add("05", "Crânio");
            sortedListExames_Numero_Nome.Add("15", "Tórax");
            sortedListExames_Numero_Nome.Add("17", "Abdome");
            // The combo gets the names in sorted-key order: "05", "15", "17".
            comboBoxExames.Items.Clear();
            for (int ii = 0; ii < sortedListExames_Numero_Nome.Values.Count; ii++)
                comboBoxExames.Items.Add(sortedListExames_Numero_Nome.Values[ii]);
            //**Fim: Códigos usados para os exames.

            //**Associação Exame - Projeção.
            sortedListNumeros_Exame_Projecao = new SortedList<string, string>();
            // Keys[0] is projection "1" (AP) and Keys[1] is "2" (PA), so skull and abdomen use AP
            // and thorax uses PA.
            sortedListNumeros_Exame_Projecao.Add(sortedListExames_Numero_Nome.Keys[0], sortedListProjecoes_Numero_Nome.Keys[0]);
            sortedListNumeros_Exame_Projecao.Add(sortedListExames_Numero_Nome.Keys[1], sortedListProjecoes_Numero_Nome.Keys[1]);
            sortedListNumeros_Exame_Projecao.Add(sortedListExames_Numero_Nome.Keys[2], sortedListProjecoes_Numero_Nome.Keys[0]);
            //**Fim: Associação Exame - Projeção.

        }
        #endregion

        #region Métodos de inicialização

        /// <summary>
        /// Every context-menu item goes to CIO.SalvarImagemJanelaOuFechar with the chart, and the
        /// sender tells it which item was clicked.
        /// </summary>
        private void menuContextoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CIO.SalvarImagemJanelaOuFechar(this, chartV_CC, EnumImageFormat.PNG, FormStartPosition.CenterScreen, sender);
        }

        /// <summary>
        /// Keeps the selected exam name and code, rebuilds the filtration list for the female
        /// phantom with that exam, and shows the filtration group.
        /// </summary>
        private void comboBoxExames_SelectedIndexChanged(object sender, EventArgs e)
        {
            //Deixa visível o groupBoxFiltragem.
            if (!string.IsNullOrEmpty(comboBoxExames.Text))
            {
                strNomeExameSelecionado = comboBoxExames.Text;    
                // Returns an empty string if the name is not in the table; combo items come from
                // that table, so a match is expected.
                strNumeroExameSelecionado = ObtemNumeroExame(strNomeExameSelecionado);
                if (!groupBoxFiltragem.Visible)
                    groupBoxFiltragem.Visible = true;

                // The filtration list is rebuilt for the new exam. After the first calculation,
                // reselecting the previous filtration recalculates at once when the new exam
                // has it.
                {
                    //Obtém as filtragens disponíveis para o primeiro fantoma e o exame selecionado.
                    listStrNumerosFiltragem = ObtemNumerosFiltragem(strChavePrefixo, szs2dNumero_FASH_MASH.STRColunas, strChaveLinhaDoEspectro, strNumeroExameSelecionado);
                    // Clearing the items resets SelectedIndex to -1, so choosing an index below
                    // always raises comboBoxFiltragem_SelectedIndexChanged.
                    comboBoxFiltragem.Items.Clear();
                    for (int ii = 0; ii < listStrNumerosFiltragem.Count; ii++)
                        comboBoxFiltragem.Items.Add(CString.ToString(listStrNumerosFiltragem, ii));
                }
                // Before the first calculation the user must pick a filtration by hand; after it,
                // the previous filtration is selected again if the new exam has it. Otherwise the
                // calculate button is hidden until a new choice is made.
                if (bDesenhar)
                {
                    int iFiltro = comboBoxFiltragem.Items.IndexOf(strValorFiltroComVirgula);
                    if (iFiltro >= 0)
                        comboBoxFiltragem.SelectedIndex = iFiltro;
                    else
                        buttonCalcular.Visible = false;
                }
            }
        }

        /// <summary>
        /// Stores the chosen filtration twice: as shown, for labels and reselection, and with a
        /// period, to compare with the raw tokens of the data file.
        /// </summary>
        private void comboBoxFiltragem_SelectedIndexChanged(object sender, EventArgs e)
        {
            //Deixa visível o buttonCalcular.
            if (!string.IsNullOrEmpty(comboBoxFiltragem.Text))
            {
                strValorFiltroComVirgula = comboBoxFiltragem.Text;
                // The combo text comes from CString.ToString and may use a comma; the spectrum
                // lines compared in ObtemDadosSelecionados keep the period form, such as "0.00".
                strValorFiltroComPonto = strValorFiltroComVirgula.Replace(CString.cVirgula, CString.cPonto);
                if (!buttonCalcular.Visible)
                    buttonCalcular.Visible = true;

                // Once a first calculation has run, picking a filtration recalculates directly.
                if (bDesenhar)
                    buttonCalcular.PerformClick();
            }
        }

        /// <summary>
        /// Runs the whole calculation: builds the two phantom keys, extracts the blocks for the
        /// chosen filtration, parses four dose lists, fills the grid and label, and then draws the
        /// chart.
        /// </summary>
        private void buttonCalcular_Click(object sender, System.EventArgs e)
        {
            #region Cálculo para cada chave da Dose Efetiva
            CSzs2D szs2dChave_F_M;
            ObtemChavesProcura(strChavePrefixo, szs2dNumero_FASH_MASH, strNumeroExameSelecionado, sortedListNumeros_Exame_Projecao, out szs2dChave_F_M);
            // Keeps only the blocks of both phantoms whose spectrum line has the selected
            // filtration; the four ObtemVE calls below read only from this list.
            List<string> listStrLinhasDeInteresse_060_103_Ptr2d = ObtemDadosSelecionados(strValorFiltroComPonto, strChaveLinhaDoEspectro, strChaveFimDeBlocoDados, szs2dChave_F_M);

            // Order matters and matches the grid columns: 0 female ICRP 60, 1 male ICRP 60, 2
            // female ICRP 103, 3 male ICRP 103.
            SortedList<double, double>[] vtSortedList_Potenciais_DosesEfetivas = new SortedList<double, double>[4];
            vtSortedList_Potenciais_DosesEfetivas[0] = ObtemVE(szs2dChave_F_M.STRColunas, strChaveICRP060, strChaveLinhaDoEspectro, strChaveDoseEfetiva, strChaveFimDeBlocoDados, listStrLinhasDeInteresse_060_103_Ptr2d);
            // SortedList keys ascend, so Keys[0] is the lowest potential and becomes the X start
            // of the chart; this throws if nothing was parsed.
            textBoxX0.Text = vtSortedList_Potenciais_DosesEfetivas[0].Keys[0].ToString();
            vtSortedList_Potenciais_DosesEfetivas[1] = ObtemVE(szs2dChave_F_M.STRLinhas, strChaveICRP060, strChaveLinhaDoEspectro, strChaveDoseEfetiva, strChaveFimDeBlocoDados, listStrLinhasDeInteresse_060_103_Ptr2d);
            vtSortedList_Potenciais_DosesEfetivas[2] = ObtemVE(szs2dChave_F_M.STRColunas, strChaveICRP103, strChaveLinhaDoEspectro, strChaveDoseEfetiva, strChaveFimDeBlocoDados, listStrLinhasDeInteresse_060_103_Ptr2d);
            vtSortedList_Potenciais_DosesEfetivas[3] = ObtemVE(szs2dChave_F_M.STRLinhas, strChaveICRP103, strChaveLinhaDoEspectro, strChaveDoseEfetiva, strChaveFimDeBlocoDados, listStrLinhasDeInteresse_060_103_Ptr2d);
            #endregion
            //4 listas: ICRP-60 e ICRP-103, associadas a 2 fantomas, FASH e MASH.

            //Preenche o dataGridSaida7.
            if (dataGridSaida7.DataSource != null)
                dataGridSaida7.DataSource = null;
            // The DataSource is set to null first so the grid rebinds to the new rows.
            if (!dataGridSaida7.Visible)
                dataGridSaida7.Visible = true;
            // Also rebuilds vtColecaoPtr2dGraficos, which buttonAtualizaGraficosCC_Click reads.
            ArrayList arrlistObjetosDataGrid_Pt = this.PreencheTabelasVisualizacaoEGraficos(vtSortedList_Potenciais_DosesEfetivas,
                out vtColecaoPtr2dGraficos);
            // Seven headers, in the order of the seven CLinhaWF values built in
            // PreencheTabelasVisualizacaoEGraficos.
            CLinhaWF.Estilos(dataGridSaida7,
                        "V",
                        "F_060",
                        "M_060",
                        "F_103",
                        "M_103",                         
                        "E_060",
                        "E_103");

            dataGridSaida7.DataSource = arrlistObjetosDataGrid_Pt;
            //Atribui ao labelInformacoes o cabeçalho e as informações sobre fantomas, espectros, exame e fonte/campo.
            List<string> listStrCabecalho_Pt = new List<string>();
            // A copy is passed so the stored header is not changed by the text building.
            for (int ii = 0; ii < listStrCabecalho.Count; ii++)
                listStrCabecalho_Pt.Add(listStrCabecalho[ii]);
            if (!labelInformacoes.Visible)
                labelInformacoes.Visible = true;
            // The female ICRP 60 list gives the potential range shown; the extracted lines give
            // source position and field size.
            labelInformacoes.Text = STRInformacoes(listStrCabecalho_Pt, szs2dChave_F_M, strValorFiltroComVirgula, vtSortedList_Potenciais_DosesEfetivas[0], listStrLinhasDeInteresse_060_103_Ptr2d);

            //Controles para habilitar o eventoClick()
            if (!bDesenhar)
                bDesenhar = true;

            if (!buttonAtualizaGraficosCC.Visible)
                buttonAtualizaGraficosCC.Visible = true;
            // Draws the chart at once with the new curves and the X start written above.
            buttonAtualizaGraficosCC.PerformClick();
        }

        /// <summary>
        /// Draws the two averaged curves. X start and tick steps come from the text boxes, and the
        /// Y start is derived from the data.
        /// </summary>
        private void buttonAtualizaGraficosCC_Click(object sender, System.EventArgs e)
        {
            //Obtendo os valores: X0, DX, DXMenor e Y0.
            double ddX0 = CConverte.ToDouble(textBoxX0);
            double ddDX = CConverte.ToDouble(textBoxDX);
            double ddDXMenor = CConverte.ToDouble(textBoxDXMenor);
            // Both axes are logarithmic (set in InitializeComponent), so the Y start is taken from
            // the smallest point of both curves and rounded by ArredondaPot10IgualOuMenor rather
            // than set to zero.
            double ddY0 = CEstatistica.Minimo(vtColecaoPtr2dGraficos, false);
            ddY0 = CMatematica.ArredondaPot10IgualOuMenor(ddY0);
            // Written back to the box so the user sees the Y start that was used; that box is not
            // read here.
            textBoxY0.Text = ddY0.ToString(CString.strF3);

            kitCharts kit = new kitCharts(vtColecaoPtr2dGraficos);
            kit.ptrInicial = new System.Windows.Point(ddX0, ddY0);
            kit.ptNCasasDecimais = new  System.Drawing.Point(1, 5);
            // Y steps of 1.0 are passed with the X steps from the text boxes.
            kit.sizerIncrementos = new System.Windows.Size(ddDX, 1.0);
            kit.sizerIncrementosSecundarios = new System.Windows.Size(ddDXMenor, 1.0);
            kit.fonteTitulos = new System.Drawing.Font("Arial", 16, System.Drawing.FontStyle.Regular);
            kit.enumTipoGrafico = EnumTipoGrafico.CURVAS;
            kit.strTitulo = this.Text + "\n" + "Exame de " + strNomeExameSelecionado;
            kit.strTituloX = "V (kV)";
            kit.strTituloY = "E/INAK (mSv/mGy)";
            // Colors, widths, series types and legends each have two entries, one per curve: index
            // 0 ICRP 60 and index 1 ICRP 103.
            kit.vtCoresSeries = new System.Drawing.Color[] { System.Drawing.Color.Black, System.Drawing.Color.Red };
            kit.vtiLarguraSeries = new int[] { 3, 3 };
            kit.vtTiposSerie = new SeriesChartType[] { SeriesChartType.Spline, SeriesChartType.Spline };
            kit.strsLegendasSeries = new string[] { "ICRP 60", "ICRP 103" };
            // Uses the legend made in InitializeComponent, which starts disabled, and turns it on
            // under the chart.
            kit.Legenda = chartV_CC.Legends[0];
            kit.Legenda.Enabled = true;
            kit.Legenda.LegendStyle = LegendStyle.Row;
            kit.Legenda.Docking = Docking.Bottom;
            kit.Legenda.IsTextAutoFit = true;
            kit.Legenda.Alignment = StringAlignment.Center;
            kit.Legenda.Font = kit.fonteTitulos;
            if (!chartV_CC.Visible)
                chartV_CC.Visible = true;
            if (!groupBoxXY0.Visible)
                groupBoxXY0.Visible = true;
            // The kit carries all settings; CGraficos.DesenhaCurvas_LMD draws them into chartV_CC.
            CGraficos.DesenhaCurvas_LMD(kit, chartV_CC);
        }
        #endregion

        #region Métodos da aplicação

        /// <summary>
        /// Builds one grid row per potential and two point sets of the female/male averages, one
        /// for ICRP 60 and one for ICRP 103.
        /// </summary>
        private ArrayList PreencheTabelasVisualizacaoEGraficos(System.Collections.Generic.SortedList<double, double>[] vtSortedList_Potenciais_DosesEfetivas, out PointCollection[] vtColecaoPtr2dGraficos)
        {
            // The capacity is set to the count of the female ICRP 60 list and is reused as the
            // loop bound, so that list fixes the number of rows.
            ArrayList arrLObjetosDataGrid = new ArrayList(vtSortedList_Potenciais_DosesEfetivas[0].Count);
            CLinhaWF objetoDataGrid;
            double ddValorCampo, ddEFASH_060, ddEMASH_060, ddEFASH_103, ddEMASH_103, ddEFASHeMASH_060, ddEFASHeMASH_103;
            string strFormatacaoFloatDataGrid = CString.strF5;
            // Creates the two point collections; index 0 gets the ICRP 60 averages and index 1 the
            // ICRP 103 ones.
            vtColecaoPtr2dGraficos = CCriaInicializaArrays.CriaInicializaArray1D(2);
            //Os potenciais (V) são os mesmos nas quatro listas; extrai a dose efetiva do FASH e MASH e calcula as médias.
            for (int ii = 0; ii < arrLObjetosDataGrid.Capacity; ii++)
            {
                // Rows are matched by index, so the four lists must hold the same potentials in
                // the same order; a shorter list throws.
                ddValorCampo = vtSortedList_Potenciais_DosesEfetivas[0].Keys[ii];
                ddEFASH_060 = vtSortedList_Potenciais_DosesEfetivas[0].Values[ii];
                ddEMASH_060 = vtSortedList_Potenciais_DosesEfetivas[1].Values[ii];
                ddEFASH_103 = vtSortedList_Potenciais_DosesEfetivas[2].Values[ii];
                ddEMASH_103 = vtSortedList_Potenciais_DosesEfetivas[3].Values[ii];
                // Each plotted value is the plain mean of the two phantoms, for example (0.10 +
                // 0.14) / 2 = 0.12.
                ddEFASHeMASH_060 = (ddEFASH_060 + ddEMASH_060) / 2.0;
                ddEFASHeMASH_103 = (ddEFASH_103 + ddEMASH_103) / 2.0;
                vtColecaoPtr2dGraficos[0].Add(new System.Windows.Point(ddValorCampo, ddEFASHeMASH_060));
                vtColecaoPtr2dGraficos[1].Add(new System.Windows.Point(ddValorCampo, ddEFASHeMASH_103));
                // Values go to the grid as text with five decimals (strF5); the potential keeps
                // its default text.
                objetoDataGrid = new CLinhaWF(ddValorCampo.ToString(),
                    ddEFASH_060.ToString(strFormatacaoFloatDataGrid), ddEMASH_060.ToString(strFormatacaoFloatDataGrid), //EFASH e MASH_060...
                    ddEFASH_103.ToString(strFormatacaoFloatDataGrid), ddEMASH_103.ToString(strFormatacaoFloatDataGrid), //EFASH e MASH_103...
                    ddEFASHeMASH_060.ToString(strFormatacaoFloatDataGrid), ddEFASHeMASH_103.ToString(strFormatacaoFloatDataGrid));
                arrLObjetosDataGrid.Add(objetoDataGrid);
            }
            return arrLObjetosDataGrid;
        }


        /// <summary>
        /// Builds the label text: the header, the phantom and spectrum data, the exam and
        /// projection decoded from the key, and the source position and field size read from the
        /// extracted lines.
        /// </summary>
        private string STRInformacoes(List<string> listStrCabecalhoMaisLinhaEmBranco, CSzs2D szs2dChave4_F_M, string strValorFiltro, SortedList<double, double> sortedList_Potencial_DoseEfetiva, List<string> listStrDados)
        {
            //strInformacoes = STRCabecalho + INFORMAÇÕES SOBRE OS FANTOMAS E ESPECTROS + INFORMAÇÕES SOBRE O EXAME E PROJEÇÃO + INFORMAÇÕES SOBRE A FONTE E CAMPO.
            string strInformacoesSobreOsFantomasEEspectros = CString.ToString(listStrCabecalhoMaisLinhaEmBranco, CString.strProximaLinha);
            // Indices 0 and 2 select the standing female and standing male phantoms, matching
            // phantom numbers "1" and "3".
            CSzs2D szs2dFantomas = new CSzs2D(sortedListFantomas_Numero_Nome.Values[0], sortedListFantomas_Numero_Nome.Values[2]);
            //**INFORMAÇÕES SOBRE OS FANTOMAS E ESPECTROS
            strInformacoesSobreOsFantomasEEspectros +=
                string.Format("\nFANTOMAS USADOS\n{0}\nAltura: {1} cm, Massa: {2} kg",
                                szs2dFantomas.STRColunas,
                                szs2dAlturas_FASH_MASH.STRColunas,
                                szs2dMassas_FASH_MASH.STRColunas);
            strInformacoesSobreOsFantomasEEspectros +=
                string.Format("\n{0}\nAltura: {1} cm, Massa: {2} kg\n\nINFORMAÇÕES SOBRE OS ESPECTROS\n",
                                szs2dFantomas.STRLinhas,
                                szs2dAlturas_FASH_MASH.STRLinhas,
                                szs2dMassas_FASH_MASH.STRLinhas);
            // Count, first and last keys give the number and range of potentials, as in "14
            // valores de 40 a 150 kV".
            strInformacoesSobreOsFantomasEEspectros +=
                string.Format("Potencial no Tubo de Raios-X: {0} valores de {1} a {2} kV, ",
                                sortedList_Potencial_DoseEfetiva.Count,
                                sortedList_Potencial_DoseEfetiva.Keys[0],
                                sortedList_Potencial_DoseEfetiva.Keys[sortedList_Potencial_DoseEfetiva.Count - 1]);
            strInformacoesSobreOsFantomasEEspectros +=
                string.Format("Filtro: {0} mm Al\n\nINFORMAÇÕES SOBRE O EXAME\n",
                                strValorFiltro);

            //INFORMAÇÕES SOBRE O EXAME E PROJEÇÃO
            string strSHC = szs2dChave4_F_M.STRColunas.Substring(szs2dChave4_F_M.STRColunas.Length - 3, 2);
            // An empty exam name stays empty if the code is not in the table.
            string strNCE = string.Empty;
            for (int ii = 0; ii < sortedListExames_Numero_Nome.Count; ii++)
                if (sortedListExames_Numero_Nome.Keys[ii].Equals(strSHC))
                {
                    strNCE = sortedListExames_Numero_Nome.Values[ii];
                    break;
                }
            // The last character, "2" in "Chave: 1152", is the projection code, which gives PA.
            strSHC = szs2dChave4_F_M.STRColunas.Substring(szs2dChave4_F_M.STRColunas.Length - 1, 1);
            string strPRO = string.Empty;
            for (int ii = 0; ii < sortedListProjecoes_Numero_Nome.Count; ii++)
                if (sortedListProjecoes_Numero_Nome.Keys[ii].Equals(strSHC))
                {
                    strPRO = sortedListProjecoes_Numero_Nome.Values[ii];
                    break;
                }
            strInformacoesSobreOsFantomasEEspectros +=
                string.Format("Exame: {0}, Projeção: {1}\n\nINFORMAÇÕES SOBRE A FONTE/CAMPO\n",
                                strNCE,
                                strPRO);
            //INFORMAÇÕES SOBRE A FONTE/CAMPO
            //Fantoma feminino:
            string[] vtstrDados;
            // strNCE, strPRO and strXCM are reused here as the x, y and z tokens of the source
            // line.
            string strSOURCEAT = "SOURCE AT:";
            //Variável de controle do loop.
            int jj = 0;
            string strXCM = string.Empty;
            // Finds the first line with the female key, walks forward to its SOURCE AT line and
            // reads tokens 3, 6 and 9 as x, y and z.
            while (jj < listStrDados.Count)
            {
                if (!string.IsNullOrEmpty(listStrDados[jj]))
                    if (listStrDados[jj].Contains(szs2dChave4_F_M.STRColunas))
                    {
                        while (!listStrDados[jj].Contains(strSOURCEAT))
                            jj++;
                        // The line is reduced to single spaces before splitting, so token
                        // positions do not depend on column alignment.
                        vtstrDados = CString.StrComApenasUmEspaco(listStrDados[jj]).Split(CString.cEspacoBranco);
                        strNCE = CString.ToStringNumericaLinguaDoPC(vtstrDados[3]);
                        strPRO = CString.ToStringNumericaLinguaDoPC(vtstrDados[6]);
                        strXCM = CString.ToStringNumericaLinguaDoPC(vtstrDados[9]);
                        break;
                    }
                jj++;
            }
            strSHC = szs2dFantomas.STRColunas;
            vtstrDados = strSHC.Split(CString.cDoisPontos);
            // Splitting the phantom text on the colon keeps only its short name, such as
            // "FASHSTA".
            strInformacoesSobreOsFantomasEEspectros += string.Format("Posição da Fonte para o {0}: x = {1} cm, y = {2} cm, z = {3} cm\n", vtstrDados[0], strNCE, strPRO, strXCM);
            //Fantoma masculino:
            jj = 0;
            // The same search is done for the male key; if no line matches, the female values are
            // printed again.
            while (jj < listStrDados.Count)
            {
                if (!string.IsNullOrEmpty(listStrDados[jj]))
                    if (listStrDados[jj].Contains(szs2dChave4_F_M.STRLinhas))
                    {
                        while (!listStrDados[jj].Contains(strSOURCEAT))
                            jj++;
                        vtstrDados = CString.StrComApenasUmEspaco(listStrDados[jj]).Split(CString.cEspacoBranco);
                        strNCE = CString.ToStringNumericaLinguaDoPC(vtstrDados[3]);
                        strPRO = CString.ToStringNumericaLinguaDoPC(vtstrDados[6]);
                        strXCM = CString.ToStringNumericaLinguaDoPC(vtstrDados[9]);
                        break;
                    }
                jj++;
            }
            strSHC = szs2dFantomas.STRLinhas;
            vtstrDados = strSHC.Split(CString.cDoisPontos);
            strInformacoesSobreOsFantomasEEspectros += string.Format("Posição da Fonte para o {0}: x = {1} cm, y = {2} cm, z = {3} cm\n", vtstrDados[0], strNCE, strPRO, strXCM);

            // Field size is read only from the female block, with tokens 5 and 8 as width and
            // height.
            string strFIELD = "FIELD SIZE IN PHANTOM CENTER:";
            jj = 0;
            while (jj < listStrDados.Count)
            {
                if (!string.IsNullOrEmpty(listStrDados[jj]))
                    if (listStrDados[jj].Contains(szs2dChave4_F_M.STRColunas))
                    {
                        while (!listStrDados[jj].Contains(strFIELD))
                            jj++;
                        vtstrDados = CString.StrComApenasUmEspaco(listStrDados[jj]).Split(CString.cEspacoBranco);
                        strNCE = CString.ToStringNumericaLinguaDoPC(vtstrDados[5]);
                        strPRO = CString.ToStringNumericaLinguaDoPC(vtstrDados[8]);
                        break;
                    }
                jj++;
            }
            strInformacoesSobreOsFantomasEEspectros +=
                string.Format("Dimensões do Campo no Centro dos Fantomas: Largura = {0} cm, Altura = {1} cm", strNCE, strPRO);

            return strInformacoesSobreOsFantomasEEspectros;
        }

        /// <summary>
        /// Linear search of names that returns the matching code, such as "Tórax" to "15", or an
        /// empty string when none matches.
        /// </summary>
        private string ObtemNumeroExame(string strNomeExame)
        {
            string strRetorno = string.Empty;
            for (int ii = 0; ii < sortedListExames_Numero_Nome.Values.Count; ii++)
                if (strNomeExame.Equals(sortedListExames_Numero_Nome.Values[ii]))
                {
                    strRetorno = sortedListExames_Numero_Nome.Keys[ii];
                    break;
                }
            return strRetorno;
        }

        /// <summary>
        /// Lists the distinct filtrations in the blocks whose key line has prefix + phantom + exam,
        /// without a projection digit, so all projections of that exam are included.
        /// </summary>
        private List<string> ObtemNumerosFiltragem(string strChaveParte1, string strNumeroFantoma, string strChaveLinhaEspectro, string strNumeroFiltro)
        {
            List<string> listStrNumerosFiltragem = new List<string>();
            // For phantom "1" and exam "15" the key is "Chave: 115", which also matches "Chave:
            // 1152"; the last parameter receives the exam number.
            string strChaveParte1Composta = strChaveParte1 + strNumeroFantoma + strNumeroFiltro;
            int jj = 0;
            int nCont = 0;
            while (jj < listStrArquivoDeDados.Count)
            {
                if (!string.IsNullOrEmpty(listStrArquivoDeDados[jj]))
                    if (listStrArquivoDeDados[jj].Contains(strChaveParte1Composta))
                    {
                        // From each key line it moves to the next spectrum line; the outer loop
                        // then goes on from there.
                        while (!listStrArquivoDeDados[jj].Contains(strChaveLinhaEspectro))
                            jj++;
                        //Preencherá os filtros disponíveis no BABY para o numero do exame selecionado.
                        //SPECTRUM NO.  1   CLASS W    0.00 mm AL   20 kV   14.65 keV/mm AL    0.40 mGy
                        //Pega o valor da filtragem (6º token da linha).
                        string strLinhaEspectro = CString.StrComApenasUmEspaco(listStrArquivoDeDados[jj]);
                        string strPO;

                        string[] strLinhaEmVetor = strLinhaEspectro.Split(CString.cEspacoBranco);
                        // Token 5 of the single-spaced spectrum line is the filtration, kept in
                        // period form, such as "0.00".
                        strPO = strLinhaEmVetor[5];
                        //Não adiciona filtro repetido.
                        if (nCont != 0)
                        {
                            bool bContem = CString.STRContem(strPO, listStrNumerosFiltragem);
                            if (!bContem)
                            {
                                listStrNumerosFiltragem.Add(strPO);
                                nCont++;
                            }
                        }
                        //Preenche a primeira vez a lista com o primeiro valor de filtragem.
                        else
                        {
                            listStrNumerosFiltragem.Add(strPO);
                            nCont++;
                        }
                    }
                jj++;
            }
            return listStrNumerosFiltragem;
        }

        /// <summary>
        /// Returns both full keys, female as the column side and male as the row side, each being
        /// prefix + phantom + exam + that exam's projection.
        /// </summary>
        private void ObtemChavesProcura(string strChaveParte1, CSzs2D szs2dNumerosFantomas, string strNumeroExame, SortedList<string, string> sortedListNumeros_Exame_Projecao, out CSzs2D szs2dChave_F_M)
        {
            //Código usado p/ chave de procura: prefixo + número do fantoma + número do exame + número da projeção.
            string strChaveFantomaExameProjecao_FASHSTA = strChaveParte1 + szs2dNumerosFantomas.STRColunas + strNumeroExame;
            string strChaveFantomaExameProjecao_MASHSTA = strChaveParte1 + szs2dNumerosFantomas.STRLinhas + strNumeroExame;

            //Acrescenta a projeção associada ao exame.
            for (int ii = 0; ii < sortedListNumeros_Exame_Projecao.Count; ii++)
                if (sortedListNumeros_Exame_Projecao.Keys[ii].Equals(strNumeroExame))
                {
                    // If the exam has no projection entry, the keys stay without a projection
                    // digit.
                    strChaveFantomaExameProjecao_FASHSTA += sortedListNumeros_Exame_Projecao.Values[ii];
                    strChaveFantomaExameProjecao_MASHSTA += sortedListNumeros_Exame_Projecao.Values[ii];
                    break;
                }
            szs2dChave_F_M = new CSzs2D(strChaveFantomaExameProjecao_FASHSTA, strChaveFantomaExameProjecao_MASHSTA);
        }

        /// <summary>
        /// Walks the data file and returns, in file order, each block that starts at a line with
        /// either phantom key and ends at the end marker, but only when its spectrum line has the
        /// selected filtration.
        /// </summary>
        private List<string> ObtemDadosSelecionados(string strFiltro, string strEspectro, string strFim, CSzs2D szs2dChave_Feminina_Masculina)
        {
            List<string> listStrRetorno = new List<string>();
            List<string> listStrAux = new List<string>();
            string strFiltroSelecionado;
            string[] vtstrFiltro;
            bool bICRP_060_103_OK = false;
            //Controle do loop principal (percorre todas as linhas do vetor de strings).
            int ii = 0;
            while (ii < listStrArquivoDeDados.Count)
            {
                // Blank lines and the library's empty-line marker are not checked as key lines.
                if (!string.IsNullOrWhiteSpace(listStrArquivoDeDados[ii]) && !listStrArquivoDeDados[ii].Equals(CString.strLinhaVazia))
                {
                    if (listStrArquivoDeDados[ii].Contains(szs2dChave_Feminina_Masculina.STRColunas) || listStrArquivoDeDados[ii].Contains(szs2dChave_Feminina_Masculina.STRLinhas))
                    {
                        // Each block starts with a new buffer and a cleared flag, so a rejected
                        // block leaves nothing behind.
                        listStrAux = new List<string>();
                        bICRP_060_103_OK = false;
                        while (true)
                        {
                            // Empty lines inside a block are skipped and not copied; the loop
                            // stops at the line with the end marker, and that line is kept.
                            if (!string.IsNullOrEmpty(listStrArquivoDeDados[ii]))
                            {
                                listStrAux.Add(listStrArquivoDeDados[ii]);
                                // Only spectrum lines before the first match are checked; once the
                                // flag is set the rest of the block is just copied.
                                if (listStrArquivoDeDados[ii].Contains(strEspectro) && !bICRP_060_103_OK)
                                {
                                    //Obtém o valor da filtragem (com ponto) do espectro e compara com o filtro selecionado.
                                    vtstrFiltro = CString.StrComApenasUmEspaco(listStrArquivoDeDados[ii]).Split(CString.cEspacoBranco);
                                    strFiltroSelecionado = vtstrFiltro[5];
                                    // Plain string comparison: "1.5" does not equal "1.50", so the
                                    // selected text must match the token exactly.
                                    if (strFiltroSelecionado.Equals(strFiltro))
                                        bICRP_060_103_OK = true;
                                }
                                if (listStrArquivoDeDados[ii].Contains(strFim))
                                {
                                    break;
                                }
                            }
                            ii++;
                        }
                    }
                    //Adiciona, depois de todo o bloco do espectro de energia gerado...
                    if (bICRP_060_103_OK)
                    {
                        //Só inclui no vetor de strings retorno, listStrRetorno, o vetor auxiliar caso o código de interesse tenha sido habilitado no if mais interno...
                        for (int jj = 0; jj < listStrAux.Count; jj++)
                        {
                            // The whole block, from key line to end marker, is appended to the
                            // result.
                            listStrRetorno.Add(listStrAux[jj]);
                        }
                        bICRP_060_103_OK = false;
                    }
                }
                // After a block, ii is on its end-marker line; this step moves past it.
                ii++;
            }
            return listStrRetorno;
        }

        //strICRP = ICRP 60 ou 103
        //strDoseEfetiva = EFFECTIVE
        //stFim = RISK OF CANCER MORTALITY:
        private SortedList<double, double> ObtemVE(string strChaveFantomaExameProjecao, string strICRP, string strEspectro, string strDoseEfetiva, string strFim, List<string> listStrDados)
        {
            //Parseia as linhas que contém a chave do fantoma e ICRP 60 ou 103 (usados como parâmetros deste método).
            List<string> listStrAux = new List<string>();

            // First pass: copies every block whose opening line has both the phantom key and the
            // ICRP tag, from that line to the end marker, including both lines.
            for (int jj = 0; jj < listStrDados.Count; jj++)
                if (!string.IsNullOrEmpty(listStrDados[jj]))
                    if (listStrDados[jj].Contains(strChaveFantomaExameProjecao) && listStrDados[jj].Contains(strICRP))
                        while (true)
                        {
                            if (!string.IsNullOrEmpty(listStrDados[jj]))
                            {
                                listStrAux.Add(listStrDados[jj]);
                                if (listStrDados[jj].Contains(strFim))
                                {
                                    break;
                                }
                            }
                            // The inner loop moves jj to the end-marker line, so the outer loop
                            // goes on after the block.
                            jj++;
                        }
            //Na chave fica o potencial (kV) e no valor a dose efetiva.
            SortedList<double, double> sortedListZ_VE_ICRPColocado = new SortedList<double, double>();
            // Second pass: for each spectrum line, reads its fourth token as the potential and
            // scans forward to the first effective-dose line after it.
            for (int jj = 0; jj < listStrAux.Count; jj++)
                if (!string.IsNullOrEmpty(listStrAux[jj]))
                    if (listStrAux[jj].Contains(strEspectro))
                    {
                        //Z ou kV
                        string[] vtstrZ = CString.StrComApenasUmEspaco(listStrAux[jj]).Split(CString.cEspacoBranco);
                        string strZ = vtstrZ[3];
                        while (true)
                        {
                            if (!string.IsNullOrEmpty(listStrAux[jj]))
                            {
                                if (listStrAux[jj].Contains(strDoseEfetiva))
                                {
                                    //Aqui, 'parseia' a linha da Dose Efetiva.
                                    string[] vtstrDoseEfetiva = CString.StrComApenasUmEspaco(listStrAux[jj]).Split(CString.cEspacoBranco);
                                    // The effective dose is taken as the fifth token from the end
                                    // of the line.
                                    string strDoseEfetiva_Pt = vtstrDoseEfetiva[vtstrDoseEfetiva.Length - 5];
                                    // The first value for a potential is kept; later blocks with
                                    // the same potential are ignored, which keeps the key unique
                                    // in the SortedList.
                                    if (sortedListZ_VE_ICRPColocado.Count == 0)
                                        sortedListZ_VE_ICRPColocado.Add(CConverte.ToDouble(strZ), CConverte.ToDouble(strDoseEfetiva_Pt));
                                    else
                                    {
                                        bool bContem = false;
                                        for (int kk = 0; kk < sortedListZ_VE_ICRPColocado.Count; kk++)
                                            if (sortedListZ_VE_ICRPColocado.Keys[kk].Equals(CConverte.ToDouble(strZ)))
                                            {
                                                bContem = true;
                                                break;
                                            }
                                        if (!bContem)
                                            sortedListZ_VE_ICRPColocado.Add(CConverte.ToDouble(strZ), CConverte.ToDouble(strDoseEfetiva_Pt));
                                    }
                                    // Stops at the first effective-dose line, so each spectrum
                                    // line gives at most one point.
                                    break;
                                }
                            }
                            jj++;
                        }
                    }
            return sortedListZ_VE_ICRPColocado;
        }
        #endregion

        #region Métodos e Sub-rotinas Gerados pelo Designer

        /// <summary>
        /// Standard form disposal: the designer container is released only when disposing is true,
        /// then the base class releases the form itself.
        /// </summary>
        protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer-built layout. The chart has two empty series, a disabled legend and logarithmic
		/// X and Y axes; most groups, the grid, the label and both buttons start hidden and are
		/// shown by the handlers as the user moves through the steps.
		/// </summary>
		private void InitializeComponent()
		{
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea1 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.Legend legend1 = new System.Windows.Forms.DataVisualization.Charting.Legend();
            System.Windows.Forms.DataVisualization.Charting.Series series1 = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.Windows.Forms.DataVisualization.Charting.Series series2 = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.Windows.Forms.DataVisualization.Charting.Title title1 = new System.Windows.Forms.DataVisualization.Charting.Title();
            this.chartV_CC = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.groupBoxXY0 = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.textBoxY0 = new System.Windows.Forms.TextBox();
            this.labelDXMenor = new System.Windows.Forms.Label();
            this.textBoxDXMenor = new System.Windows.Forms.TextBox();
            this.labelDX = new System.Windows.Forms.Label();
            this.textBoxDX = new System.Windows.Forms.TextBox();
            this.labelX0 = new System.Windows.Forms.Label();
            this.textBoxX0 = new System.Windows.Forms.TextBox();
            this.buttonAtualizaGraficosCC = new System.Windows.Forms.Button();
            this.dataGridSaida7 = new System.Windows.Forms.DataGrid();
            this.groupBoxExames = new System.Windows.Forms.GroupBox();
            this.comboBoxExames = new System.Windows.Forms.ComboBox();
            this.groupBoxFiltragem = new System.Windows.Forms.GroupBox();
            this.comboBoxFiltragem = new System.Windows.Forms.ComboBox();
            this.buttonCalcular = new System.Windows.Forms.Button();
            this.labelInformacoes = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.chartV_CC)).BeginInit();
            this.groupBoxXY0.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridSaida7)).BeginInit();
            this.groupBoxExames.SuspendLayout();
            this.groupBoxFiltragem.SuspendLayout();
            this.SuspendLayout();
            // 
            // chartV_CC
            // 
            this.chartV_CC.BackColor = System.Drawing.Color.Gainsboro;
            this.chartV_CC.BorderSkin.SkinStyle = System.Windows.Forms.DataVisualization.Charting.BorderSkinStyle.Emboss;
            chartArea1.AxisX.IsLabelAutoFit = false;
            chartArea1.AxisX.IsLogarithmic = true;
            chartArea1.AxisX.IsStartedFromZero = false;
            chartArea1.AxisX.LabelStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            chartArea1.AxisY.IsLogarithmic = true;
            chartArea1.AxisY.IsStartedFromZero = false;
            chartArea1.AxisY.LabelStyle.TruncatedLabels = true;
            chartArea1.BorderDashStyle = System.Windows.Forms.DataVisualization.Charting.ChartDashStyle.Solid;
            chartArea1.Name = "AreaGrafico";
            this.chartV_CC.ChartAreas.Add(chartArea1);
            legend1.Enabled = false;
            legend1.Name = "Legend1";
            this.chartV_CC.Legends.Add(legend1);
            this.chartV_CC.Location = new System.Drawing.Point(489, 19);
            this.chartV_CC.Margin = new System.Windows.Forms.Padding(4);
            this.chartV_CC.Name = "chartV_CC";
            series1.ChartArea = "AreaGrafico";
            series1.Legend = "Legend1";
            series1.Name = "Series1";
            series2.ChartArea = "AreaGrafico";
            series2.Legend = "Legend1";
            series2.Name = "Series2";
            this.chartV_CC.Series.Add(series1);
            this.chartV_CC.Series.Add(series2);
            this.chartV_CC.Size = new System.Drawing.Size(737, 606);
            this.chartV_CC.TabIndex = 4;
            this.chartV_CC.Text = "chartCCporV";
            title1.Name = "Titulo";
            this.chartV_CC.Titles.Add(title1);
            this.chartV_CC.Visible = false;
            // 
            // groupBoxXY0
            // 
            this.groupBoxXY0.Controls.Add(this.label1);
            this.groupBoxXY0.Controls.Add(this.textBoxY0);
            this.groupBoxXY0.Controls.Add(this.labelDXMenor);
            this.groupBoxXY0.Controls.Add(this.textBoxDXMenor);
            this.groupBoxXY0.Controls.Add(this.labelDX);
            this.groupBoxXY0.Controls.Add(this.textBoxDX);
            this.groupBoxXY0.Controls.Add(this.labelX0);
            this.groupBoxXY0.Controls.Add(this.textBoxX0);
            this.groupBoxXY0.Location = new System.Drawing.Point(489, 632);
            this.groupBoxXY0.Name = "groupBoxXY0";
            this.groupBoxXY0.Size = new System.Drawing.Size(737, 73);
            this.groupBoxXY0.TabIndex = 5;
            this.groupBoxXY0.TabStop = false;
            this.groupBoxXY0.Text = "Ajustes nos Eixos";
            this.groupBoxXY0.Visible = false;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(508, 16);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(132, 19);
            this.label1.TabIndex = 7;
            this.label1.Text = "CCmin (mSv/mGy)";
            this.label1.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            // 
            // textBoxY0
            // 
            this.textBoxY0.Location = new System.Drawing.Point(537, 36);
            this.textBoxY0.Name = "textBoxY0";
            this.textBoxY0.Size = new System.Drawing.Size(64, 20);
            this.textBoxY0.TabIndex = 3;
            this.textBoxY0.Text = "0,001";
            this.textBoxY0.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // labelDXMenor
            // 
            this.labelDXMenor.Location = new System.Drawing.Point(371, 16);
            this.labelDXMenor.Name = "labelDXMenor";
            this.labelDXMenor.Size = new System.Drawing.Size(132, 19);
            this.labelDXMenor.TabIndex = 6;
            this.labelDXMenor.Text = "Intervalo Secundário (kV)";
            this.labelDXMenor.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            // 
            // textBoxDXMenor
            // 
            this.textBoxDXMenor.Location = new System.Drawing.Point(401, 36);
            this.textBoxDXMenor.Name = "textBoxDXMenor";
            this.textBoxDXMenor.Size = new System.Drawing.Size(64, 20);
            this.textBoxDXMenor.TabIndex = 2;
            this.textBoxDXMenor.Text = "1";
            this.textBoxDXMenor.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // labelDX
            // 
            this.labelDX.Location = new System.Drawing.Point(234, 16);
            this.labelDX.Name = "labelDX";
            this.labelDX.Size = new System.Drawing.Size(132, 19);
            this.labelDX.TabIndex = 5;
            this.labelDX.Text = "Intervalo Principal (kV)";
            this.labelDX.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            // 
            // textBoxDX
            // 
            this.textBoxDX.Location = new System.Drawing.Point(265, 36);
            this.textBoxDX.Name = "textBoxDX";
            this.textBoxDX.Size = new System.Drawing.Size(64, 20);
            this.textBoxDX.TabIndex = 1;
            this.textBoxDX.Text = "5";
            this.textBoxDX.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // labelX0
            // 
            this.labelX0.Location = new System.Drawing.Point(97, 16);
            this.labelX0.Name = "labelX0";
            this.labelX0.Size = new System.Drawing.Size(132, 19);
            this.labelX0.TabIndex = 4;
            this.labelX0.Text = "Vmin (kV)";
            this.labelX0.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            // 
            // textBoxX0
            // 
            this.textBoxX0.Location = new System.Drawing.Point(129, 36);
            this.textBoxX0.Name = "textBoxX0";
            this.textBoxX0.Size = new System.Drawing.Size(64, 20);
            this.textBoxX0.TabIndex = 0;
            this.textBoxX0.Text = "50";
            this.textBoxX0.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // buttonAtualizaGraficosCC
            // 
            this.buttonAtualizaGraficosCC.Location = new System.Drawing.Point(14, 127);
            this.buttonAtualizaGraficosCC.Name = "buttonAtualizaGraficosCC";
            this.buttonAtualizaGraficosCC.Size = new System.Drawing.Size(453, 33);
            this.buttonAtualizaGraficosCC.TabIndex = 6;
            this.buttonAtualizaGraficosCC.Text = "Atualizar Gráficos...";
            this.buttonAtualizaGraficosCC.UseVisualStyleBackColor = true;
            this.buttonAtualizaGraficosCC.Visible = false;
            this.buttonAtualizaGraficosCC.Click += new System.EventHandler(this.buttonAtualizaGraficosCC_Click);
            // 
            // dataGridSaida7
            // 
            this.dataGridSaida7.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dataGridSaida7.CaptionBackColor = System.Drawing.SystemColors.Window;
            this.dataGridSaida7.CaptionText = "Dose Efetiva / INAK (mSv/mGy) x V (kV)";
            this.dataGridSaida7.DataMember = "";
            this.dataGridSaida7.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.dataGridSaida7.Location = new System.Drawing.Point(17, 467);
            this.dataGridSaida7.Margin = new System.Windows.Forms.Padding(5);
            this.dataGridSaida7.Name = "dataGridSaida7";
            this.dataGridSaida7.PreferredColumnWidth = 70;
            this.dataGridSaida7.ReadOnly = true;
            this.dataGridSaida7.RowHeaderWidth = 15;
            this.dataGridSaida7.Size = new System.Drawing.Size(453, 238);
            this.dataGridSaida7.TabIndex = 3;
            this.dataGridSaida7.Visible = false;
            // 
            // groupBoxExames
            // 
            this.groupBoxExames.Controls.Add(this.comboBoxExames);
            this.groupBoxExames.Location = new System.Drawing.Point(14, 19);
            this.groupBoxExames.Name = "groupBoxExames";
            this.groupBoxExames.Size = new System.Drawing.Size(216, 62);
            this.groupBoxExames.TabIndex = 0;
            this.groupBoxExames.TabStop = false;
            this.groupBoxExames.Text = "EXAMES";
            // 
            // comboBoxExames
            // 
            this.comboBoxExames.BackColor = System.Drawing.SystemColors.Window;
            this.comboBoxExames.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxExames.FormattingEnabled = true;
            this.comboBoxExames.Location = new System.Drawing.Point(24, 22);
            this.comboBoxExames.MaxDropDownItems = 24;
            this.comboBoxExames.Name = "comboBoxExames";
            this.comboBoxExames.Size = new System.Drawing.Size(175, 21);
            this.comboBoxExames.TabIndex = 0;
            this.comboBoxExames.SelectedIndexChanged += new System.EventHandler(this.comboBoxExames_SelectedIndexChanged);
            // 
            // groupBoxFiltragem
            // 
            this.groupBoxFiltragem.Controls.Add(this.comboBoxFiltragem);
            this.groupBoxFiltragem.Location = new System.Drawing.Point(251, 19);
            this.groupBoxFiltragem.Name = "groupBoxFiltragem";
            this.groupBoxFiltragem.Size = new System.Drawing.Size(216, 62);
            this.groupBoxFiltragem.TabIndex = 1;
            this.groupBoxFiltragem.TabStop = false;
            this.groupBoxFiltragem.Text = "FILTRAGEM (mm Al)";
            this.groupBoxFiltragem.Visible = false;
            // 
            // comboBoxFiltragem
            // 
            this.comboBoxFiltragem.BackColor = System.Drawing.SystemColors.Window;
            this.comboBoxFiltragem.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxFiltragem.FormattingEnabled = true;
            this.comboBoxFiltragem.Location = new System.Drawing.Point(24, 22);
            this.comboBoxFiltragem.MaxDropDownItems = 24;
            this.comboBoxFiltragem.Name = "comboBoxFiltragem";
            this.comboBoxFiltragem.Size = new System.Drawing.Size(175, 21);
            this.comboBoxFiltragem.TabIndex = 0;
            this.comboBoxFiltragem.SelectedIndexChanged += new System.EventHandler(this.comboBoxFiltragem_SelectedIndexChanged);
            // 
            // buttonCalcular
            // 
            this.buttonCalcular.Location = new System.Drawing.Point(14, 87);
            this.buttonCalcular.Name = "buttonCalcular";
            this.buttonCalcular.Size = new System.Drawing.Size(453, 33);
            this.buttonCalcular.TabIndex = 2;
            this.buttonCalcular.Text = "Obter Dados e Mostrar Tabela e Gráficos...";
            this.buttonCalcular.UseVisualStyleBackColor = true;
            this.buttonCalcular.Visible = false;
            this.buttonCalcular.Click += new System.EventHandler(this.buttonCalcular_Click);
            // 
            // labelInformacoes
            // 
            this.labelInformacoes.AutoSize = true;
            this.labelInformacoes.BackColor = System.Drawing.SystemColors.Window;
            this.labelInformacoes.Location = new System.Drawing.Point(14, 170);
            this.labelInformacoes.Name = "labelInformacoes";
            this.labelInformacoes.Size = new System.Drawing.Size(35, 13);
            this.labelInformacoes.TabIndex = 7;
            this.labelInformacoes.Text = "label2";
            this.labelInformacoes.Visible = false;
            // 
            // DadosEntrada_E_060_103
            // 
            this.AcceptButton = this.buttonAtualizaGraficosCC;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ClientSize = new System.Drawing.Size(1239, 719);
            this.Controls.Add(this.labelInformacoes);
            this.Controls.Add(this.buttonAtualizaGraficosCC);
            this.Controls.Add(this.buttonCalcular);
            this.Controls.Add(this.groupBoxFiltragem);
            this.Controls.Add(this.groupBoxExames);
            this.Controls.Add(this.dataGridSaida7);
            this.Controls.Add(this.groupBoxXY0);
            this.Controls.Add(this.chartV_CC);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.MinimizeBox = false;
            this.Name = "DadosEntrada_E_060_103";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Gráficos da Dose Efetiva/INAK x Potencial no Tubo de Raios-X";
            ((System.ComponentModel.ISupportInitialize)(this.chartV_CC)).EndInit();
            this.groupBoxXY0.ResumeLayout(false);
            this.groupBoxXY0.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridSaida7)).EndInit();
            this.groupBoxExames.ResumeLayout(false);
            this.groupBoxFiltragem.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
        #endregion
    }
}
