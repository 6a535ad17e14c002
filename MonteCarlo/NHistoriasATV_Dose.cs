/*
 * Tabulates and plots absorbed dose per organ against the number of simulated photons, using the
 * prostate-region data block held by CDados. The constructor parses that text once into a sorted
 * list keyed by photon count. Each update, whether from the button or from a radio button that
 * clicks it, filters the list by a dose-sum limit, fills the grid, rebuilds the organ radio
 * buttons and redraws the chart with a fitted model. The chart-type buttons pick the model
 * (linear, exponential, logarithmic or power) and which axis interval boxes apply. bCalcular stays
 * false until the first successful update, so organ clicks before then only record the choice.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Media.Media3D;
using System.Windows.Forms;
using System.Drawing;

using QualaLor;

namespace MonteCarlo
{
	public class NHistoriasATV_Dose : QualaLor.CForm
    {
        private System.Windows.Forms.GroupBox groupBoxXY0;
        private System.Windows.Forms.DataVisualization.Charting.Chart chartD_ATV;
        private System.Windows.Forms.DataGrid dataGridEntrada;
        private System.Windows.Forms.GroupBox groupBoxOrgaosVisualizacao;
        private System.Windows.Forms.Button buttonAtualizar;
        private System.Windows.Forms.GroupBox groupBoxTipoGrafico;
        private System.Windows.Forms.RadioButton radioButtonDilog;
        private System.Windows.Forms.RadioButton radioButtonMonologY;
        private System.Windows.Forms.RadioButton radioButtonLinear;
        private System.Windows.Forms.TextBox textBoxDYMenor;
        private System.Windows.Forms.TextBox textBoxDXMenor;
        private System.Windows.Forms.TextBox textBoxDY;
        private System.Windows.Forms.TextBox textBoxDX;
        private System.Windows.Forms.Label labelIncrementosSecundarios;
        private System.Windows.Forms.Label labelIncrementos;
        private System.Windows.Forms.RadioButton radioButtonMonologX;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox textBoxSomaDAALimite;
        /// <summary>
        /// Variável de designer necessária.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Photon counts in ascending order, one per data row of listaTabela, so vtiNHistorias[i]
        /// belongs to row i + 1.
        /// </summary>
        private int[] vtiNHistorias;

        /// <summary>
        /// Block delimiters for the text parse; the start key is reassigned in the constructor, so
        /// it ends up holding the second, inner start marker.
        /// </summary>
        private readonly string strChaveInicioBloco;
        private readonly string strChaveFimBloco;
        private readonly string strChaveNHistorias;
        /// <summary>
        /// Legend arguments: organ, model name, fitted formula and the R value, all filled in by
        /// AtualizaChart.
        /// </summary>
        private readonly string strFormatoLegendaGraficos = "Órgão (Tecido): {0}; Modelo {1}: D = {2}; R = {3}";
        private string strLegendaGraficos;
        private string strLegendaModeloSelecionado;
        private string strLegendaOrgaoSelecionado = "Próstata";
        private string strLegendaFormulaSelecionada = "f(N)";
        private string strLegendaRSelecionado = "0";
        /// <summary>
        /// Parallel to the next array but offset by one: index 0 here is the coefficient column, so
        /// model k uses name [k + 1] and formula [k], where {0} and {1} are the fitted X and Y of
        /// the fit result.
        /// </summary>
        private readonly string[] strsNomesColunas_RL = { "Coeficiente", "Linear", "Exponencial", "Logarítmico", "Potencial" };
        private readonly string[] strsFormatosFormulas_RL = { "{0}.N + {1}", "{1}.EXP({0}.N)", "{0}.LN(N) + {1}", "{1}.N^({0})" };
        /// <summary>
        /// Grid header row: a photon-count label followed by one entry per organ left after
        /// filtering.
        /// </summary>
        private string[] strsNomesColunas_Dose;

        private readonly CDados cdados = new CDados();

        EnumTipoGrafico enumTipoDeGrafico = EnumTipoGrafico.Linear;

        /// <summary>
        /// Row 0 is the header CLinhaWF; rows 1..n hold each photon count followed by one dose
        /// string per organ.
        /// </summary>
        private ArrayList listaTabela;
        private readonly CListString listStrNomesOrgaosRegiaoProstata;
        private CListString listStrNomesOrgaosTabela;
        /// <summary>
        /// Keyed by the number of emitted particles; each value holds one name/dose pair per organ,
        /// in the order the filter later expects.
        /// </summary>
        private readonly SortedList<int, List<CSzs2D>> sortedList_NHistorias_ListCSz2DNomeDose;

        public NHistoriasATV_Dose(Icon icone, char cSepadorInglesPortugues, CListString listStrNomesOrgaosInglesPortuguesICRP103_RegiaoProstata) 
        {
            InitializeComponent();

            this.Icon = icone;

            this.bCalcular = false;

            this.strLegendaModeloSelecionado = this.strsNomesColunas_RL[1];
            // Checking this fires RadioButtonLMD_CheckedChanged, which parses the button text as
            // an EnumTipoGrafico. Every chart-type button's text must therefore exactly match an
            // enum name.
            this.radioButtonLinear.Checked = true;

            this.strChaveInicioBloco = "Chave: MSUP";
            this.strChaveFimBloco = "CARTILAGE";
            // First narrows the dataset to the lines between the MSUP key and CARTILAGE. The next
            // call searches only that slice, from EYES to CARTILAGE, and groups the doses under
            // each particle-count line.
            CListString tmplist = cdados.listStrCDados_ATV_Prostata.ObtemSubLista(this.strChaveInicioBloco, this.strChaveFimBloco);

            this.strChaveInicioBloco = "EYES";
            this.strChaveNHistorias = "NUMBER OF EMITTED PARTICLES:";
            this.sortedList_NHistorias_ListCSz2DNomeDose = tmplist.ObtemSubLista_NHistorias(this.strChaveInicioBloco, this.strChaveFimBloco, this.strChaveNHistorias, cSepadorInglesPortugues, listStrNomesOrgaosInglesPortuguesICRP103_RegiaoProstata);

            // Portuguese organ names, later used to choose which organs appear in the table.
            this.listStrNomesOrgaosRegiaoProstata = listStrNomesOrgaosInglesPortuguesICRP103_RegiaoProstata.ObtemNomesOrgaosPortugues(cSepadorInglesPortugues);
            this.ContextMenuStrip = CControlesWF.AdicionaMenuDeContexto_Pt(new bool[] { true, false, true, true, true, true }, 
                                                                                              new fdToVoid_ObjEventArgs(MenuContextoToolStripMenuItem_Click));
        }
        private void MenuContextoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The base class uses the sender (which menu item) to decide whether to save the chart
            // as a PNG or to close the window.
            base.SalvarImagemJanelaOuFechar(chartD_ATV, EnumImageFormat.Png, FormStartPosition.CenterScreen, sender);
        }
        private void RadioButtonOrgaos_CheckedChanged(object sender, System.EventArgs e)
        {
            // Skips the event until a table exists; listStrNomesOrgaosTabela is set only by
            // ArrayListTabela.
            if (this.listStrNomesOrgaosTabela.Count > 0)
            {
                RadioButton r = sender as RadioButton;
                // Switching organs raises CheckedChanged on both the old and the new button. Only
                // the newly checked one is handled, so the chart redraws once.
                if (r.Checked)
                {
                    for (int i = 0; i < this.listStrNomesOrgaosTabela.Count; i++)
                    {
                        if (r == groupBoxOrgaosVisualizacao.Controls[i] as RadioButton)
                        {
                            this.strLegendaOrgaoSelecionado = r.Text;
                            break;
                        }
                    }
                    // A redraw is triggered only after a first successful update, because it
                    // rebuilds the whole table from the text boxes.
                    if (this.bCalcular) buttonAtualizar.PerformClick();
                }
            }
        }
        private void RadioButtonLMD_CheckedChanged(object sender, EventArgs e)
        {
            RadioButton r = sender as RadioButton;
            if (r.Checked)
            {
                // Throws if the button text is not an enum name. Any change, including the one
                // made in the constructor, rebuilds everything through the update button.
                this.enumTipoDeGrafico = (EnumTipoGrafico)Enum.Parse(typeof(EnumTipoGrafico), r.Text);
                buttonAtualizar.PerformClick();
            }
        }
        private void ButtonCriaTabelaEGraficos_Click(object sender, EventArgs e)
        {
            try
            {
                // Every text box in the interval group must be filled, even the ones hidden for
                // the current chart type.
                if (this.ChecaLimpezaControlesText(groupBoxXY0.Controls)) throw new Exception("Digite valores em todas as caixas de texto!");
                double doseAbsorvidaLimite = CConverteWF.ToDouble(this.textBoxSomaDAALimite);

                this.CriaTabelaEGraficos(this.strLegendaOrgaoSelecionado, this.enumTipoDeGrafico, doseAbsorvidaLimite);
                // From now on, organ clicks redraw immediately.
                if (!this.bCalcular) this.bCalcular = true;
            }
            catch (Exception exc)
            { 
                MessageBox.Show(exc.Message); 
                // Any failure from parsing, filtering or fitting ends here with a message, and the
                // table and chart keep their previous state.
                textBoxDX.Focus();
            }
        }
        private void NHistoriasATV_Dose_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The group boxes are disposed and nulled here, so any later use of them after closing
            // would fail.
            if (groupBoxOrgaosVisualizacao != null)
            {
                groupBoxOrgaosVisualizacao.Dispose();
                groupBoxOrgaosVisualizacao = null;
            }
            if (groupBoxTipoGrafico != null)
            {
                groupBoxTipoGrafico.Dispose();
                groupBoxTipoGrafico = null;
            }
            if (groupBoxXY0 != null)
            {
                groupBoxXY0.Dispose();
                groupBoxXY0 = null;
            }
        }

        private void AtualizaChart(EnumTipoGrafico enumTipoDeGrafico)
        {
            // Fits the chosen model to the selected organ's points. X and Y of ptr3dIIC are the
            // two coefficients and Z is the R value shown in the legend.
            CPointCollection pc = this.ObtemColecoesPontos(enumTipoDeGrafico, this.strLegendaOrgaoSelecionado, this.vtiNHistorias, this.listaTabela, out Point3D ptr3dIIC);
            Point4D pt4d = CListPoint4D.ToPoint4D(textBoxDX, textBoxDY, textBoxDXMenor, textBoxDYMenor);
            // The group is hidden on the first draw and after a Dilog draw. Its boxes are then
            // rewritten with the values parsed from them, formatted with 1 decimal for N and 3 for
            // dose.
            if (!groupBoxXY0.Visible)
            {
                textBoxDX.Text = pt4d.X.ToString(CStringMistas.StrEn(1));
                textBoxDY.Text = pt4d.Y.ToString(CStringMistas.StrEn(3));
                textBoxDXMenor.Text = pt4d.Z.ToString(CStringMistas.StrEn(1));
                textBoxDYMenor.Text = pt4d.W.ToString(CStringMistas.StrEn(3));
                groupBoxXY0.Visible = true;
            }
            string strR  = CStringMistas.ToString(ptr3dIIC.X, CStringMistas.StrEn(5));
            string strDR = CStringMistas.ToString(ptr3dIIC.Y, CStringMistas.StrEn(5));
            this.strLegendaRSelecionado = CStringMistas.ToString(ptr3dIIC.Z, CStringMistas.StrFn(8));
            if (enumTipoDeGrafico == EnumTipoGrafico.Linear)
            {
                labelIncrementos.Text = "Intervalos Principais (Δx, Δy)";
                labelIncrementosSecundarios.Text = "Secundários (δx, δy)";
                this.strLegendaModeloSelecionado = this.strsNomesColunas_RL[1];
                this.strLegendaFormulaSelecionada = string.Format(this.strsFormatosFormulas_RL[0], strR, strDR);
                textBoxDX.Visible = true;
                textBoxDY.Visible = true;
                textBoxDXMenor.Visible = true;
                textBoxDYMenor.Visible = true;
                pt4d = CListPoint4D.ToPoint4D(textBoxDX, textBoxDY, textBoxDXMenor, textBoxDYMenor);
            }
            else if (enumTipoDeGrafico == EnumTipoGrafico.MonologY)
            {
                labelIncrementos.Text = "Intervalo Principal do Eixo D";
                labelIncrementosSecundarios.Text = "Intervalo Secundário do Eixo D";
                this.strLegendaModeloSelecionado = this.strsNomesColunas_RL[2];
                // For example, X = 0.002 and Y = 5 display as 5.EXP(0.002.N), meaning D =
                // 5·e^(0.002·N).
                this.strLegendaFormulaSelecionada = string.Format(this.strsFormatosFormulas_RL[1], strR, strDR);
                textBoxDX.Visible = false;
                textBoxDY.Visible = true;
                textBoxDXMenor.Visible = false;
                textBoxDYMenor.Visible = true;
                // On a log dose axis, only the dose intervals come from the boxes; the N entries
                // are fixed at 1.0. MonologX below mirrors this, and Dilog uses 1.0 for all four.
                pt4d = CListPoint4D.ToPoint4D(1.0, textBoxDY, 1.0, textBoxDYMenor);
            }
            else if (enumTipoDeGrafico == EnumTipoGrafico.MonologX)
            {
                labelIncrementos.Text = "Intervalo Principal do Eixo N";
                labelIncrementosSecundarios.Text = "Intervalo Secundário do Eixo N";
                this.strLegendaModeloSelecionado = this.strsNomesColunas_RL[3];
                this.strLegendaFormulaSelecionada = string.Format(this.strsFormatosFormulas_RL[2], strR, strDR);
                textBoxDX.Visible = true;
                textBoxDY.Visible = false;
                textBoxDXMenor.Visible = true;
                textBoxDYMenor.Visible = false;
                pt4d = CListPoint4D.ToPoint4D(textBoxDX, 1.0, textBoxDXMenor, 1.0);
            }
            else if (enumTipoDeGrafico == EnumTipoGrafico.Dilog)
            {
                groupBoxXY0.Visible = false;
                this.strLegendaModeloSelecionado = this.strsNomesColunas_RL[4];
                this.strLegendaFormulaSelecionada = string.Format(this.strsFormatosFormulas_RL[3], strR, strDR);
                pt4d = new Point4D(1.0, 1.0, 1.0, 1.0);
            }
            else throw new Exception("Tipos de gráfico possíveis: Linear, MonologY ou Dilog!");

            // The legend always uses the field strLegendaOrgaoSelecionado, which CriaBotoesDeRadio
            // may have just reset to the first organ.
            this.strLegendaGraficos = string.Format(this.strFormatoLegendaGraficos, this.strLegendaOrgaoSelecionado, this.strLegendaModeloSelecionado, this.strLegendaFormulaSelecionada, this.strLegendaRSelecionado);
            CSzs3D szs3D = new CSzs3D(this.strLegendaGraficos, "Nº de Fótons", "Dose Absorvida (mGy)");
            graficosWF.IDesenhaGraficos_LMD(enumTipoDeGrafico, szs3D, pt4d, pc, chartD_ATV, new fdToVoid_ChartWF(CChartWF.DesenhaPontosRetas_LMD));
        }
        private CPointCollection ObtemColecoesPontos(EnumTipoGrafico enumTipoGrafico, string strNomeOrgaoSelecionado, int[] vtiNHistorias, ArrayList listaTabela, out Point3D ptr3dIIC)
        {
            CPointCollection pc = new CPointCollection();
            CLinhaWF cl2 = null;
            // Header row. Column 0 is the photon-count label, so the organ search starts at j = 1.
            CLinhaWF clColunas = listaTabela[0] as CLinhaWF;
            double dose = 0;

            // Radio button text has only its first letter capitalized, so the name is upper-cased
            // to match the header. A match needs the header text to equal this exactly.
            string strNomeOrgao = strNomeOrgaoSelecionado.ToUpper();
                
            for (int i = 0; i < vtiNHistorias.Length; i++)
            {
                if(i < vtiNHistorias.Length) cl2 = listaTabela[i + 1] as CLinhaWF;
                for (int j = 1; j < clColunas.STRS.Length; j++)
                {
                    if (strNomeOrgao.Equals(clColunas[j]))
                    {
                        // If no header column matches, dose keeps the previous row's value, which
                        // is 0 for the first row.
                        dose = cl2.ToDouble(j);
                        break;
                    }
                }
                pc.Add(new System.Windows.Point(vtiNHistorias[i], dose));
            }
            ptr3dIIC = pc.ToPoint3D_ABR(enumTipoGrafico);
            return pc;
        }
        private void CriaBotoesDeRadio(CListString listStrNomesOrgaosRadioButton, string strLegendaRadioButtomSelecionado)
        {
            int borda = radioButtonLinear.Height;
            // Each button is 2.5 font heights tall. Four buttons fit per row, sharing the group
            // width less 30 pixels, with the Linear button's height used as the margin.
            int height = (int)((5 * this.Font.Height) / 2.0f);
            int nRadioButtonsPorLinha = 4;
            int width = (groupBoxOrgaosVisualizacao.Width - 30) / nRadioButtonsPorLinha;
            RadioButton[] rbs = new RadioButton[listStrNomesOrgaosRadioButton.Count];
            groupBoxOrgaosVisualizacao.Controls.Clear();
            int idxX = 0;
            int idxY = 0;
            for (int i = 0; i < rbs.Length; i++)
            {
                rbs[i] = new RadioButton { Checked = false, Height = height };
                rbs[i].Location = new Point(borda + idxX * width, borda + idxY * rbs[i].Height);
                rbs[i].Text = CStringMistas.StrPrimeiraLetraMaiuscula(listStrNomesOrgaosRadioButton[i]);
                rbs[i].Width = width;
                groupBoxOrgaosVisualizacao.Controls.Add(rbs[i]);
                // Fills rows left to right. For example, i = 5 lands at column 1 of row 1.
                if (idxX < nRadioButtonsPorLinha - 1) idxX++;
                else
                {
                    idxX = 0;
                    idxY++;
                }
            }
            for (int i = 0; i < rbs.Length; i++)
            {
                // The earlier selection is restored by matching text. This happens before the
                // handlers are attached, so checking it triggers no redraw.
                if (rbs[i].Text.Equals(strLegendaRadioButtomSelecionado))
                {
                    rbs[i].Checked = true;
                    break;
                }
            }
            // If the selected organ is no longer in the table, the first organ is selected instead.
            if (rbs.Length > 0 && !Array.Exists(rbs, rb => rb.Checked))
            {
                rbs[0].Checked = true;
                this.strLegendaOrgaoSelecionado = rbs[0].Text;
            }
            // Handlers are attached last for the same reason, so building the buttons never
            // reenters the update.
            for (int i = 0; i < rbs.Length; i++) rbs[i].CheckedChanged += new System.EventHandler(RadioButtonOrgaos_CheckedChanged);
        }
        private ArrayList ArrayListTabela(double somaDoseLimite, SortedList<int, List<CSzs2D>> sortedList_NHistorias_ListCSz2DNomeDose, out int[] vtiNHistorias)
        {
            // Keeps only the counts and organs that pass the dose-sum limit, and sets
            // listStrNomesOrgaosTabela as a side effect.
            SortedList<int, List<CSzs2D>> slfiltros = listStrNomesOrgaosRegiaoProstata.ObtemSubSortedList_NHistorias(somaDoseLimite, sortedList_NHistorias_ListCSz2DNomeDose, out this.listStrNomesOrgaosTabela);
            this.strsNomesColunas_Dose = CStringMistas.ToArray1DString("Nº de Fótons/ÓRGÃOS-->", this.listStrNomesOrgaosTabela);
            vtiNHistorias = new int[slfiltros.Count];
            CLinhaWF clColunaEBordo = new CLinhaWF(this.strsNomesColunas_Dose); // Primeiro elemento de StrsNomesColunas é Número de Histórias
            ArrayList alTabela = new ArrayList(slfiltros.Count + 1) { clColunaEBordo };
            for (int i = 0; i < slfiltros.Count; i++)
            {
                vtiNHistorias[i] = slfiltros.Keys[i];
                // The first cell is the photon count. The key is also kept in vtiNHistorias, in
                // the SortedList's ascending order.
                CListString cl = new CListString() { (CStringMistas.ToString(vtiNHistorias[i], CStringMistas.StrEn(3))) };
                for (int j = 0; j < this.listStrNomesOrgaosTabela.Count; j++)
                {
                    // This assumes each filtered entry lists its organs in the same order, and
                    // with the same count, as listStrNomesOrgaosTabela.
                    CSzs2D cs = slfiltros.Values[i][j];
                    string strDoseOrgaoFormatado = cs.STRLinhas.Replace(CStringMistas.cPonto, CStringMistas.cVirgula);
                    cl.Add(strDoseOrgaoFormatado);
                }
                clColunaEBordo = cl.ToCLinhaWF();
                alTabela.Add(clColunaEBordo);
            }
            return alTabela;
        }
        private void CriaTabelaEGraficos(string strLegendaOrgaoSelecionado, EnumTipoGrafico enumTipoGrafico, double somaDAALimite)
        {
            // The order of steps matters. The table sets listaTabela, vtiNHistorias, the column
            // names and the organ list. The radio buttons may then change the selected organ, and
            // only then does the chart read them all.
            this.listaTabela = this.ArrayListTabela(somaDAALimite, this.sortedList_NHistorias_ListCSz2DNomeDose, out this.vtiNHistorias);
            CTabelaMista cts = new CTabelaMista(this.listaTabela); // Classe está na biblioteca
            cts.CriaEInicialicaTabelaWF(this.strsNomesColunas_Dose.Length, ref dataGridEntrada);
            cts.MostraDados(ref dataGridEntrada);
            this.CriaBotoesDeRadio(this.listStrNomesOrgaosTabela, this.strLegendaOrgaoSelecionado);
            if (!groupBoxOrgaosVisualizacao.Visible) groupBoxOrgaosVisualizacao.Visible = true;
            this.AtualizaChart(enumTipoGrafico);
            if (!chartD_ATV.Visible) chartD_ATV.Visible = true;
            if (!groupBoxTipoGrafico.Visible) groupBoxTipoGrafico.Visible = true;
        }

		/// <summary>
		/// Limpar os recursos que estão sendo usados.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Disposes the designer's container only on explicit disposal, not from a finalizer.
			if( disposing && (components != null) )
			{
				components.Dispose();
			}
			// The base form disposes its child controls.
			base.Dispose( disposing );
		}

		#region Código gerado pelo Windows Form Designer
		/// <summary>
		/// Método necessário para suporte ao Designer – não modifique 
		/// o conteúdo deste método com o editor de código.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NHistoriasATV_Dose));
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea2 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.Legend legend2 = new System.Windows.Forms.DataVisualization.Charting.Legend();
            System.Windows.Forms.DataVisualization.Charting.Series series3 = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.Windows.Forms.DataVisualization.Charting.Series series4 = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.Windows.Forms.DataVisualization.Charting.Title title2 = new System.Windows.Forms.DataVisualization.Charting.Title();
            this.groupBoxXY0 = new System.Windows.Forms.GroupBox();
            this.textBoxDYMenor = new System.Windows.Forms.TextBox();
            this.textBoxDXMenor = new System.Windows.Forms.TextBox();
            this.textBoxDY = new System.Windows.Forms.TextBox();
            this.textBoxDX = new System.Windows.Forms.TextBox();
            this.labelIncrementosSecundarios = new System.Windows.Forms.Label();
            this.labelIncrementos = new System.Windows.Forms.Label();
            this.buttonAtualizar = new System.Windows.Forms.Button();
            this.chartD_ATV = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.dataGridEntrada = new System.Windows.Forms.DataGrid();
            this.groupBoxOrgaosVisualizacao = new System.Windows.Forms.GroupBox();
            this.groupBoxTipoGrafico = new System.Windows.Forms.GroupBox();
            this.radioButtonMonologX = new System.Windows.Forms.RadioButton();
            this.radioButtonDilog = new System.Windows.Forms.RadioButton();
            this.radioButtonMonologY = new System.Windows.Forms.RadioButton();
            this.radioButtonLinear = new System.Windows.Forms.RadioButton();
            this.label2 = new System.Windows.Forms.Label();
            this.textBoxSomaDAALimite = new System.Windows.Forms.TextBox();
            this.groupBoxXY0.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chartD_ATV)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridEntrada)).BeginInit();
            this.groupBoxTipoGrafico.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxXY0
            // 
            this.groupBoxXY0.Controls.Add(this.textBoxDYMenor);
            this.groupBoxXY0.Controls.Add(this.textBoxDXMenor);
            this.groupBoxXY0.Controls.Add(this.textBoxDY);
            this.groupBoxXY0.Controls.Add(this.textBoxDX);
            this.groupBoxXY0.Controls.Add(this.labelIncrementosSecundarios);
            this.groupBoxXY0.Controls.Add(this.labelIncrementos);
            resources.ApplyResources(this.groupBoxXY0, "groupBoxXY0");
            this.groupBoxXY0.Name = "groupBoxXY0";
            this.groupBoxXY0.TabStop = false;
            // 
            // textBoxDYMenor
            // 
            resources.ApplyResources(this.textBoxDYMenor, "textBoxDYMenor");
            this.textBoxDYMenor.Name = "textBoxDYMenor";
            // 
            // textBoxDXMenor
            // 
            resources.ApplyResources(this.textBoxDXMenor, "textBoxDXMenor");
            this.textBoxDXMenor.Name = "textBoxDXMenor";
            // 
            // textBoxDY
            // 
            resources.ApplyResources(this.textBoxDY, "textBoxDY");
            this.textBoxDY.Name = "textBoxDY";
            // 
            // textBoxDX
            // 
            resources.ApplyResources(this.textBoxDX, "textBoxDX");
            this.textBoxDX.Name = "textBoxDX";
            // 
            // labelIncrementosSecundarios
            // 
            resources.ApplyResources(this.labelIncrementosSecundarios, "labelIncrementosSecundarios");
            this.labelIncrementosSecundarios.Name = "labelIncrementosSecundarios";
            // 
            // labelIncrementos
            // 
            resources.ApplyResources(this.labelIncrementos, "labelIncrementos");
            this.labelIncrementos.Name = "labelIncrementos";
            // 
            // buttonAtualizar
            // 
            resources.ApplyResources(this.buttonAtualizar, "buttonAtualizar");
            this.buttonAtualizar.Name = "buttonAtualizar";
            this.buttonAtualizar.UseVisualStyleBackColor = true;
            this.buttonAtualizar.Click += new System.EventHandler(this.ButtonCriaTabelaEGraficos_Click);
            // 
            // chartD_ATV
            // 
            this.chartD_ATV.BackColor = System.Drawing.Color.Gainsboro;
            this.chartD_ATV.BorderSkin.SkinStyle = System.Windows.Forms.DataVisualization.Charting.BorderSkinStyle.Emboss;
            chartArea2.AxisX.IsLabelAutoFit = false;
            chartArea2.AxisX.IsLogarithmic = true;
            chartArea2.AxisX.IsStartedFromZero = false;
            chartArea2.AxisX.LabelStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            chartArea2.AxisY.IsLogarithmic = true;
            chartArea2.AxisY.IsStartedFromZero = false;
            chartArea2.AxisY.LabelStyle.TruncatedLabels = true;
            chartArea2.BorderDashStyle = System.Windows.Forms.DataVisualization.Charting.ChartDashStyle.Solid;
            chartArea2.Name = "AreaGrafico";
            this.chartD_ATV.ChartAreas.Add(chartArea2);
            legend2.Enabled = false;
            legend2.Name = "Legend1";
            this.chartD_ATV.Legends.Add(legend2);
            resources.ApplyResources(this.chartD_ATV, "chartD_ATV");
            this.chartD_ATV.Name = "chartD_ATV";
            series3.ChartArea = "AreaGrafico";
            series3.Legend = "Legend1";
            series3.Name = "Series1";
            series4.ChartArea = "AreaGrafico";
            series4.Legend = "Legend1";
            series4.Name = "Series2";
            this.chartD_ATV.Series.Add(series3);
            this.chartD_ATV.Series.Add(series4);
            title2.Name = "Titulo";
            this.chartD_ATV.Titles.Add(title2);
            // 
            // dataGridEntrada
            // 
            this.dataGridEntrada.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dataGridEntrada.CaptionBackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.dataGridEntrada, "dataGridEntrada");
            this.dataGridEntrada.DataMember = "";
            this.dataGridEntrada.FlatMode = true;
            this.dataGridEntrada.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.dataGridEntrada.Name = "dataGridEntrada";
            this.dataGridEntrada.PreferredColumnWidth = 70;
            this.dataGridEntrada.ReadOnly = true;
            this.dataGridEntrada.RowHeaderWidth = 15;
            // 
            // groupBoxOrgaosVisualizacao
            // 
            resources.ApplyResources(this.groupBoxOrgaosVisualizacao, "groupBoxOrgaosVisualizacao");
            this.groupBoxOrgaosVisualizacao.Name = "groupBoxOrgaosVisualizacao";
            this.groupBoxOrgaosVisualizacao.TabStop = false;
            // 
            // groupBoxTipoGrafico
            // 
            this.groupBoxTipoGrafico.Controls.Add(this.radioButtonMonologX);
            this.groupBoxTipoGrafico.Controls.Add(this.radioButtonDilog);
            this.groupBoxTipoGrafico.Controls.Add(this.radioButtonMonologY);
            this.groupBoxTipoGrafico.Controls.Add(this.radioButtonLinear);
            resources.ApplyResources(this.groupBoxTipoGrafico, "groupBoxTipoGrafico");
            this.groupBoxTipoGrafico.Name = "groupBoxTipoGrafico";
            this.groupBoxTipoGrafico.TabStop = false;
            // 
            // radioButtonMonologX
            // 
            resources.ApplyResources(this.radioButtonMonologX, "radioButtonMonologX");
            this.radioButtonMonologX.Name = "radioButtonMonologX";
            this.radioButtonMonologX.UseVisualStyleBackColor = true;
            this.radioButtonMonologX.CheckedChanged += new System.EventHandler(this.RadioButtonLMD_CheckedChanged);
            // 
            // radioButtonDilog
            // 
            resources.ApplyResources(this.radioButtonDilog, "radioButtonDilog");
            this.radioButtonDilog.Name = "radioButtonDilog";
            this.radioButtonDilog.UseVisualStyleBackColor = true;
            this.radioButtonDilog.CheckedChanged += new System.EventHandler(this.RadioButtonLMD_CheckedChanged);
            // 
            // radioButtonMonologY
            // 
            resources.ApplyResources(this.radioButtonMonologY, "radioButtonMonologY");
            this.radioButtonMonologY.Name = "radioButtonMonologY";
            this.radioButtonMonologY.UseVisualStyleBackColor = true;
            this.radioButtonMonologY.CheckedChanged += new System.EventHandler(this.RadioButtonLMD_CheckedChanged);
            // 
            // radioButtonLinear
            // 
            resources.ApplyResources(this.radioButtonLinear, "radioButtonLinear");
            this.radioButtonLinear.Name = "radioButtonLinear";
            this.radioButtonLinear.UseVisualStyleBackColor = true;
            this.radioButtonLinear.CheckedChanged += new System.EventHandler(this.RadioButtonLMD_CheckedChanged);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // textBoxSomaDAALimite
            // 
            resources.ApplyResources(this.textBoxSomaDAALimite, "textBoxSomaDAALimite");
            this.textBoxSomaDAALimite.Name = "textBoxSomaDAALimite";
            // 
            // NHistoriasATV_Dose
            // 
            this.AcceptButton = this.buttonAtualizar;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.label2);
            this.Controls.Add(this.textBoxSomaDAALimite);
            this.Controls.Add(this.buttonAtualizar);
            this.Controls.Add(this.groupBoxTipoGrafico);
            this.Controls.Add(this.groupBoxOrgaosVisualizacao);
            this.Controls.Add(this.chartD_ATV);
            this.Controls.Add(this.dataGridEntrada);
            this.Controls.Add(this.groupBoxXY0);
            this.MaximizeBox = false;
            this.Name = "NHistoriasATV_Dose";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.NHistoriasATV_Dose_FormClosing);
            this.groupBoxXY0.ResumeLayout(false);
            this.groupBoxXY0.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chartD_ATV)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridEntrada)).EndInit();
            this.groupBoxTipoGrafico.ResumeLayout(false);
            this.groupBoxTipoGrafico.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
	}
}
