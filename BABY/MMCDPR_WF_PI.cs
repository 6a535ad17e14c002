/*
 * Estimates π by Monte Carlo simulation in a Windows Forms window, using the ratio of areas,
 * Buffon's needle, or both side by side, over a range of sample counts. Checking a radio button
 * stores the chosen method in radioButtonMarcado. For the Buffon options it also opens a WPF
 * dialog that sets L and D. The calculate button parses the minimum and maximum counts and runs
 * the chosen estimator once per count n, keyed by n in a SortedList. It then turns the results
 * into grid rows through CriaTabela5 or CriaTabela8 and passes the ratios to CGraficos through a
 * kitCharts object. bDesenhar links the two handlers: after one successful run, changing the
 * method recalculates on its own.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using System.Windows;                                                                          /// Usado na: WPF ------------------------------------------
using System.Windows.Media;                                                                    /// Usado na: WPF ------------------------------------------
using System.Windows.Media.Media3D;                                                            /// Usado na: WPF ------------------------------------------
using SD = System.Drawing;                                                                     /// Usado na: WPF ------------------------------------------

/// Primeiro System.Windows / segundo evita ambiguidades entre WPF e Windows.Forms
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

using BABY.Properties;
using QualaLor;
using static QualaLor.CMatematica;
using static QualaLor.CEstatistica;
using static QualaLor.CString;
using c1 = QualaLor.CControles;

namespace BABY {
	public class MMCDPR_WF_PI: Form {

		#region Campos de instância
		/*************************************************************************/
		/****** Inseridos pelo usuário no programa - WPF: "SizeColunaLinha" ******/
		double L                                      /// Comprimento das barras longitudinais
			    ,D;                                         /// Distância entra as linhas das barras longitudinais

		/// <summary>
		/// Stays null until a radio button is checked. A null value fails both equality tests in
		/// the calculate handler, so the combined branch runs.
		/// </summary>
		RadioButton radioButtonMarcado;        /// RadioButton que está marcado (clicado), no groupBoxOpcoesEstimativas

		/// <summary>
		/// Set only after a calculation finishes without an exception, so switching methods before
		/// the first successful run never triggers PerformClick.
		/// </summary>
		bool bDesenhar = false;                /// Para desenhar a 1ª vez após Estimar

		/// <summary>
		/// Denominator of every ratio column. For example, an estimate of 3.2 gives 3.2 / π ≈
		/// 1.0186.
		/// </summary>
		double valorEsperado = Math.PI;        /// Para calcular o erro relativo

		private Chart chartPI;
		private TextBox textBoxNMinimo;
		private TextBox textBoxNMaximo;
		private Label labelNumeroMinimoSimulacoes;
		private Label label2;
		private GroupBox groupBoxXY0;
		private Button buttonCalcularGraficos;
		private GroupBox groupBoxOpcoesEstimativas;
		private RadioButton radioButtonAreaEAgulhaBuffon;
		private RadioButton radioButtonAgulhaBuffon;
		private RadioButton radioButtonAreas;
		/// <summary>
		/// The legacy DataGrid is bound to an ArrayList of CLinha5 or CLinha8 objects, one object
		/// per row, built by the CriaTabela methods.
		/// </summary>
		private DataGrid dataGridSaida;
		/// <summary>
		/// InitializeComponent never assigns this container, so it stays null and Dispose only
		/// reaches the base call.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		#endregion  /// Fim dos Campos de instância


		#region Construtores
		public MMCDPR_WF_PI() {
			InitializeComponent();
			Icon = Resources.App;

			// One flag per context-menu entry, in the order named beside each value.
			ContextMenuStrip = c1.AdicionaMenuDeContexto_Pt(new bool[] {
				true,                                   // bMenuSalvarGrafico
				false,                                  // bMenuSalvarChart
				true,                                   // bMenuSalvarForms	 
				true,                                   // bMenuImprimirGrafico
				true,                                   // bMenuImprimirChart
				true                                    // bMenuDesenharGraficoBitmap
			});
			// Every menu item shares one handler, which passes the clicked item as sender so
			// CIO.SalvarImagemJanelaOuFechar can tell the entries apart.
			for (int i = 0; i < ContextMenuStrip.Items.Count; i++)
				ContextMenuStrip.Items[i].Click += new EventHandler(menuContextoToolStripMenuItem_Click);
			ContextMenuStrip.Items[0].Text = "Salvar o Gráfico Como...";
			textBoxNMaximo.Focus();
		}

		/// <summary>
		/// Manipulador de evento "Click" para opções do menu de contexto da classe FormGrafico.
		/// </summary>
		/// <param name="sender">O objeto "Sender"</param>
		/// <param name="e">Evento "e"</param>
		void menuContextoToolStripMenuItem_Click(Object sender, EventArgs e) {                       /// Formulário atual por parâmetro
			// Passes chartPI along with the form so the save and print entries can act on the
			// chart alone.
			CIO.SalvarImagemJanelaOuFechar(this, chartPI, EnumImageFormat.Png, FormStartPosition.CenterScreen, sender);
		}
		#endregion


		#region Manipuladores de eventos(EventHandlers)
		/// <summary>
		/// The method is chosen by reference equality against radioButtonMarcado. Any parse error,
		/// empty field or duplicate n is caught below and shown in a message box.
		/// </summary>
		private void buttonCalcularGraficos_Click(object sender, EventArgs e) {         /// *** Quadrado de 2 x 2 e círculo de raio 1 *** 
			
			// Set only by the two empty-field checks, so only those errors move focus back to a
			// text box.
			TextBox textBoxFoco = null;

			try {
				if(string.IsNullOrEmpty(textBoxNMinimo.Text)) {
					textBoxFoco = textBoxNMinimo;
					throw new Exception("Diginte o nº mínimo de amostras!");
				}
				if(string.IsNullOrEmpty(textBoxNMaximo.Text)) {
					textBoxFoco = textBoxNMaximo;
					throw new Exception("Diginte o nº máximo de amostras!");
				}

				// double.Parse accepts exponent notation, so the default texts "1E1" and "1E4"
				// read as 10 and 10000. Text that does not parse throws a FormatException, which
				// reaches the catch with textBoxFoco still null.
				double inicioX = ArredondaPot10IgualOuMenor(double.Parse(textBoxNMinimo.Text));
				double fimX =    ArredondaPot10IgualOuMaior(double.Parse(textBoxNMaximo.Text));

				int n;

				// SortedList keeps the rows in ascending n. Adding the same n twice throws
				// ArgumentException, which ends the run in the catch below.
				SortedList<int, double[]> sortedList_N_vtDados = new SortedList<int, double[]>();               /// Armazenará todos os dados e segue abaixo vtDados[] para cada estimativa
				/// int 	    double[]																				valor
				/// → ∀ n	  PorRazaoAreas	  PorBuffon	  PiTeor	  Razao P/R.Areas	  Razao P/R.Buffon	  ER.Areas	  ER.Buffon

				PointCollection ptsRazoesAreas = new PointCollection();                   /// Armazena as razões entre e teórico e os valores medidos → x: n e y: Razão
				                                                                          ///	valor
				                                                                          /// → ∀ n o P/R.Areas
				CMatematica.contaCiclosLog = 1;
				// The loops call InterpolacaoLog10 with the unchanged value inicioX. Any
				// progression in n therefore comes from these CMatematica statics, which are reset
				// here so each run starts its sequence again.
				CMatematica.fatorLog       = 1;

				///--------------------------------------
				///------ Títulos, Labes e Cabeçalhos ---
				///-------------------------------------- 
				string strTituloX = StrSubtracao(labelNumeroMinimoSimulacoes.Text, " Mínimo")                // "Nº Simulações"

					    ,estima   = "Valor Estimado"
					    ,esperado = "Valor Esperado";
				/// "Número mínimo de simulações:"

				if(radioButtonMarcado == radioButtonAreas) {

				 ///--- Desenha o gráfico e cria as legendas ---
					while((n = (int)InterpolacaoLog10(inicioX)) <= (int)fimX) {
						// The loop runs while the truncated n does not exceed the truncated
						// maximum. Each pass runs a fresh simulation of n samples.
						double vlrMedido = EstimativaPI_RazaoAreas(n);     /// n simulações para estimar o p.medido
						double erroRelativo  = ErroRelativo(vlrMedido, valorEsperado);
						// A ratio of 1 means an exact estimate. For example, 3.1 gives about
						// 0.9868.
						double razao         = vlrMedido / valorEsperado;

						// Stores four values in the order CriaTabela5 reads them: estimate,
						// expected value, ratio, relative error. The key n supplies the first
						// column.
						sortedList_N_vtDados.Add(n, new double[] { vlrMedido, valorEsperado, razao, erroRelativo });

						// The chart plots n against the ratio, not against the raw estimate.
						ptsRazoesAreas.Add(new System.Windows.Point(n, razao));
					}

					/// formatBuffon
					string[] vlabels = { strTituloX, estima, esperado, "Razão", "ER (%)" };

					// A new enum array defaults every entry to HorizontalAlignment.Left, its zero
					// value.
					System.Windows.Forms.HorizontalAlignment[] alinhamentos = new System.Windows.Forms.HorizontalAlignment[5];
					// Five labels and five widths, one per CLinha5 field.
					CTabela.EstilosDataGridArrayList(dataGridSaida, vlabels, new int[5] { 24, 18, 18, 15, 15 }, alinhamentos);

					/// Refresca o DataSource
					dataGridSaida.DataSource = null;
					// Clearing the DataSource first drops the previous binding before the new list
					// is attached. This matters because the row type may switch between CLinha5
					// and CLinha8.
					dataGridSaida.DataSource = CriaTabela5(sortedList_N_vtDados, "F10");

					/// Desenha o Gráfico
					double inicioX_     = inicioX;
					// Vertical start of the chart, paired with inicioX as the initial point.
					double inicioH      = 0.0;
					string strTitulo    = this.radioButtonMarcado.Text;
					string strTituloY   = string.Format("{0} / {1}", estima, esperado);

					// The same point list feeds both entries of the series arrays below.
					kitCharts kCGCA = new kitCharts(ptsRazoesAreas);

					kCGCA.ptrInicial           = new System.Windows.Point(inicioX_, inicioH);
					kCGCA.ptNCasasDecimais     = new SD.Point(1, 2);
					kCGCA.sizerIncrementos     = new System.Windows.Size(1.0, 0.5);

					kCGCA.enumTipoGrafico = EnumTipoGrafico.Grafico;
					kCGCA.strTitulo  = strTitulo;
					kCGCA.strTituloX = strTituloX;
					kCGCA.strTituloY = strTituloY;
					
					// The series arrays are index-aligned. Entry 0 is a red point series of width
					// 5, and entry 1 is a green spline of width 2.
					kCGCA.vtCoresSeries = new SD.Color[] {SD.Color.Red,
						                                    SD.Color.Green,
					};
					kCGCA.vtiLarguraSeries = new int[] { 5,
						                                   2
					};
					kCGCA.vtTiposSerie = new SeriesChartType[] { SeriesChartType.Point,
						                                           SeriesChartType.Spline };

					CGraficos.DesenhaGraficosPontoCurva_VTPTR(kCGCA, chartPI);                  /// Usa os interpoladores correspondentes os eixos X e Y
					/// serão efetivamente uma escala logarítimica de eixos X e Y.

				} else if(radioButtonMarcado == radioButtonAgulhaBuffon) {

					/// Desenha o gráfico e cria as legendas
					while((n = (int)InterpolacaoLog10(inicioX)) <= (int)fimX) {
						// Uses the L and D last accepted from the WPF dialog. They keep their
						// default of zero if the dialog was never confirmed.
						double vlrMedido   = EstimativaPI_AgulhaBuffon(n, L, D);   /// n simulações para estimar o p.medido
						double erroRelativo    = ErroRelativo(vlrMedido, valorEsperado);
						double razao           = vlrMedido / valorEsperado;

						// Same four-value layout as the area branch, so CriaTabela5 serves both
						// branches.
						sortedList_N_vtDados.Add(n, new double[] { vlrMedido, valorEsperado, razao, erroRelativo });

						ptsRazoesAreas.Add(new System.Windows.Point(n, razao));
					}

					/// formatBuffon
					string[] vlabels = { strTituloX, estima, esperado, "Razão", "ER (%)" };
					System.Windows.Forms.HorizontalAlignment[] alinhamentos = new System.Windows.Forms.HorizontalAlignment[5];
					CTabela.EstilosDataGridArrayList(dataGridSaida, vlabels, new int[5] { 24, 18, 18, 15, 15 }, alinhamentos);

					/// Refresca o DataSource
					dataGridSaida.DataSource = null;
					dataGridSaida.DataSource = CriaTabela5(sortedList_N_vtDados, "F10");

					/// Desenha o Gráfico
					double inicioX_    = inicioX;
					double inicioH     = 0.0;
					string strTitulo   = this.radioButtonMarcado.Text;
					string strTituloY  = string.Format("{0} / {1}", estima, esperado);

					kitCharts kCGCB = new kitCharts(ptsRazoesAreas);

					kCGCB.ptrInicial        = new System.Windows.Point(inicioX_, inicioH);
					kCGCB.ptNCasasDecimais  = new SD.Point(1, 2);
					kCGCB.sizerIncrementos  = new System.Windows.Size(1.0, 0.5);

					kCGCB.enumTipoGrafico  = EnumTipoGrafico.Grafico;
					
					kCGCB.strTitulo  = strTitulo;
					kCGCB.strTituloX = strTituloX;
					kCGCB.strTituloY = strTituloY;
					
					kCGCB.vtCoresSeries = new SD.Color[] {
						                                    SD.Color.Red,
						                                    SD.Color.Green,
					};
					kCGCB.vtiLarguraSeries = new int[] { 5,
						                                   2
					};
					kCGCB.vtTiposSerie = new SeriesChartType[] { SeriesChartType.Point,
						                                           SeriesChartType.Spline };

					CGraficos.DesenhaGraficosPontoCurva_VTPTR(kCGCB, chartPI);                  /// Usa os interpoladores correspondentes os eixos X e Y
					/// serão efetivamente uma escala logarítimica de eixos X e Y.

				} else {
					// Each 3D point carries n and the two ratios, so one collection holds both
					// methods for a single chart.
					Point3DCollection points3D = new Point3DCollection();

					while((n = (int)InterpolacaoLog10(inicioX)) <= (int)fimX) {
						// Both estimators run independently with the same n, giving one row per n
						// with both methods.
						double razoesAreas   = EstimativaPI_RazaoAreas(n);         /// n simulações para estimar o p1medido
						double vlrMedido         = EstimativaPI_AgulhaBuffon(n, L, D);      /// n simulações para estimar o p2medido

						double erroRelativo1     = ErroRelativo(razoesAreas, valorEsperado);
						double erroRelativo2     = ErroRelativo(vlrMedido, valorEsperado);

						double razao1    = razoesAreas / valorEsperado;
						double razao2    = vlrMedido / valorEsperado;

						// Seven values in the order CriaTabela8 reads them: area estimate, Buffon
						// estimate, expected value, the two ratios, and the two relative errors.
						sortedList_N_vtDados.Add(n, new double[] { razoesAreas,
																							 vlrMedido,
																							 valorEsperado,
																							 razao1,
																							 razao2,
																							 erroRelativo1,
																							 erroRelativo2 });

						// X is n, Y is the area ratio and Z is the Buffon ratio. This matches the
						// order of the legend names further down.
						points3D.Add(new System.Windows.Media.Media3D.Point3D(n, razao1, razao2));
					}

					/// formatBuffon
					string[] vlabels = { strTituloX,
																		 estima + " - Áreas", estima + " - Buffon", esperado, "Razão - Áreas", "Razão - Buffon",
						                                  "ER - Áreas (%)", "ER - Buffon (%)" };

					System.Windows.Forms.HorizontalAlignment[] alinhamentos = new System.Windows.Forms.HorizontalAlignment[8];

					/// Acerta o tamanho da pnlDataGridSaida
					dataGridSaida.Width = this.Width - 10;
					dataGridSaida.Location = new SD.Point(buttonCalcularGraficos.ClientRectangle.X, chartPI.Height + 10);

					// Eight labels and eight widths, one per CLinha8 field.
					CTabela.EstilosDataGridArrayList(dataGridSaida, vlabels, new int[8] { 16, 12, 12, 12, 12, 12, 12, 12 }, alinhamentos);

					/// Refresca o DataSource
					dataGridSaida.DataSource = null;
					dataGridSaida.DataSource = CriaTabela8(sortedList_N_vtDados, "F10");

					/// Desenha o Gráfico
					double inicioX_    = inicioX;
					double inicioH     = 0.0;
					// The null-conditional is needed because this branch also runs when no radio
					// button has been checked.
					string strTitulo   = this.radioButtonMarcado?.Text;
					string strTituloY  = string.Format("{0} / {1}", estima, esperado);

					kitCharts kCG8 = new kitCharts(points3D);

					kCG8.ptrInicial        = new System.Windows.Point(inicioX_, inicioH);
					kCG8.ptNCasasDecimais  = new SD.Point(1, 2);
					kCG8.sizerIncrementos  = new System.Windows.Size(1.0, 0.5);

					kCG8.enumTipoGrafico  = EnumTipoGrafico.Grafico;

					// Uses the form caption rather than the radio text as the chart title.
					kCG8.strTitulo        = this.Text;
					kCG8.strTituloX       = strTituloX;
					kCG8.strTituloY       = strTituloY;

					kCG8.vtCoresSeries = new SD.Color[] {
						                                   SD.Color.Red,
						                                   SD.Color.Green,
					};
					kCG8.vtiLarguraSeries = new int[] { 2,
						                                  2
					};
					kCG8.vtTiposSerie = new SeriesChartType[] {  SeriesChartType.Spline,
						                                           SeriesChartType.Spline };
					// The names follow the Y then Z order of the 3D points.
					kCG8.strsLegendasSeries = new string[] {
						                                        "Área Círculo / Área Quadrado",
						                                        "Agulha de Buffon"
					};

					/// Cria a Legenda
					kCG8.Legenda = chartPI.Legends[0];
					kCG8.Legenda.Enabled = true;
					kCG8.Legenda.LegendStyle = LegendStyle.Row;
					kCG8.Legenda.Docking = Docking.Bottom;
					kCG8.Legenda.IsTextAutoFit = true;
					kCG8.Legenda.Alignment = System.Drawing.StringAlignment.Center;

					// The three-coordinate points go through DesenhaGraficos_MTPTR instead of the
					// point-and-curve routine used by the single-method branches.
					CGraficos.DesenhaGraficos_MTPTR(kCG8, chartPI); /// Este gráfico é com três eixos.

				}

				/// Torna os objetos visíveis
				if(!chartPI.Visible)               chartPI.Visible = true;
				// The designer starts the chart and grid hidden. A failed first run leaves them
				// hidden.
				if(!dataGridSaida.Visible) dataGridSaida.Visible = true;

				if(!bDesenhar) bDesenhar = true;
			} catch(Exception erro) {
				// Shows the exception message, covering both the custom empty-field messages and
				// library errors.
				System.Windows.Forms.MessageBox.Show(erro.Message);
				textBoxFoco?.Focus();
			}
		}

		/// <summary>
		/// CheckedChanged fires both for the button losing its check and for the button gaining it.
		/// Only the newly checked button is handled.
		/// </summary>
		private void radioButton_CheckedChanged(System.Object sender, EventArgs e) {
			RadioButton rb = sender as RadioButton;

			if(rb.Checked) {
				radioButtonMarcado = rb;

				/// Se radioButtonMarcado for diferente de radioButtonAreas, chama "WPF_SizeColunaLinha" para obter as dimensões
				if(radioButtonMarcado != radioButtonAreas) {

					/// Mostra os dados de entrada
					var janelaWPF = new SizeColunaLinhaFatiaWPF(CPID.ToImageSource(this.Icon),
						                                          radioButtonMarcado.Text,
						                                          new double[] { 3.0, 5.0 }, new string[] { "L:", "D:" });
					// ShowDialog blocks until the dialog closes. The defaults shown are 3.0 for L
					// and 5.0 for D.
					janelaWPF.ShowDialog();

					// If the dialog was cancelled or its input was invalid, L and D keep their
					// previous values.
					if(janelaWPF.bCalcular) {                  /// Matriz de pontos inseridos no WPF_SizeColunaLinha foi válida
						// The values come from a static on the dialog class, not from the
						// janelaWPF instance.
						L = SizeColunaLinhaFatiaWPF.ptr2dXY.X;
						D = SizeColunaLinhaFatiaWPF.ptr2dXY.Y;
					}
				}

				/// Em seguida pede para calcular e desenhar o novo gráfico
				if(bDesenhar)
					buttonCalcularGraficos.PerformClick();
			}
		}

		/// <summary>
		/// Builds one CLinha5 per n with the values formatted as strFormato, then appends a mean
		/// row and a standard-deviation-of-the-mean row. Both summary rows are read at positions 0
		/// to 3, matching the four values stored per n.
		/// </summary>
		private ArrayList CriaTabela5(SortedList<int, double[]> sortedList_N_vtDados, string strFormato) {

			// Capacity is the number of result rows plus the two summary rows. For example, 4
			// counts give 6.
			ArrayList tabelaSaida = new ArrayList(sortedList_N_vtDados.Count + 2); /// Para guardar as linhas da tabela

			string strN = "", strVlrEstimado = "", strVlrEsperado = "", strRazao = "", strER = "";

			for(int i = 0; i < sortedList_N_vtDados.Count; i++) {
				strN = sortedList_N_vtDados.Keys[i].ToString();
				strVlrEstimado = sortedList_N_vtDados.Values[i][0].ToString(strFormato);
				strVlrEsperado = sortedList_N_vtDados.Values[i][1].ToString(strFormato);
				strRazao = sortedList_N_vtDados.Values[i][2].ToString(strFormato);
				strER = sortedList_N_vtDados.Values[i][3].ToString(strFormato);

				tabelaSaida.Add(new CLinha5 { Str1 = strN, Str2 = strVlrEstimado, Str3 = strVlrEsperado, Str4 = strRazao, Str5 = strER });
			}

			///--- Acrescenta aos Dados, obtidos de resultados, a Média e o Desvio Padrão da Média
			double[] medias = Medias(sortedList_N_vtDados.Values);
			// The label replaces the count in the first column of the summary row.
			strN = "Média";
			strVlrEstimado = medias[0].ToString(strFormato);
			strVlrEsperado = medias[1].ToString(strFormato);
			strRazao = medias[2].ToString(strFormato);
			strER = medias[3].ToString(strFormato);

			///          													    n	vlrCalc	vlrEst	(n/E(n))	ER
			tabelaSaida.Add(new CLinha5 { Str1 = strN, Str2 = strVlrEstimado, Str3 = strVlrEsperado, Str4 = strRazao, Str5 = strER });

			// Computed over the same four columns as the means.
			double[] desviosPadroes = QualaLor.CEstatistica.DesviosPadroesMedias(sortedList_N_vtDados.Values);
			strN = "Desvio-Padrão da Média";
			strVlrEstimado = desviosPadroes[0].ToString(strFormato);
			strVlrEsperado = desviosPadroes[1].ToString(strFormato);
			strRazao = desviosPadroes[2].ToString(strFormato);
			strER = desviosPadroes[3].ToString(strFormato);

			///          													    n	vlrCalc	vlrEst	(n/E(n))	ER
			tabelaSaida.Add(new CLinha5 { Str1 = strN, Str2 = strVlrEstimado, Str3 = strVlrEsperado, Str4 = strRazao, Str5 = strER });

			return tabelaSaida;
		}

		/// <summary>
		/// Same scheme as CriaTabela5, widened to the seven values per n stored by the combined
		/// branch, with summary rows read at positions 0 to 6.
		/// </summary>
		private ArrayList CriaTabela8(SortedList<int, double[]> sortedList_N_vtDados, string strFormato) {

			ArrayList tabelaSaida = new ArrayList(sortedList_N_vtDados.Count + 2); /// Para guardar as linhas da tabela

			string strN = "", strVlrEstimado1 = "", strVlrEstimado2 = "", strVlrEsperado = "", strRazao1 = "", strRazao2 = "", strER1 = "", strER2 = "";

			for(int i = 0; i < sortedList_N_vtDados.Count; i++) {
				strN = sortedList_N_vtDados.Keys[i].ToString();
				strVlrEstimado1 = sortedList_N_vtDados.Values[i][0].ToString(strFormato);
				strVlrEstimado2 = sortedList_N_vtDados.Values[i][1].ToString(strFormato);
				strVlrEsperado = sortedList_N_vtDados.Values[i][2].ToString(strFormato);
				strRazao1 = sortedList_N_vtDados.Values[i][3].ToString(strFormato);
				strRazao2 = sortedList_N_vtDados.Values[i][4].ToString(strFormato);
				strER1 = sortedList_N_vtDados.Values[i][5].ToString(strFormato);
				strER2 = sortedList_N_vtDados.Values[i][6].ToString(strFormato);

				tabelaSaida.Add(new CLinha8 { Str1 = strN, Str2 = strVlrEstimado1, Str3 = strVlrEstimado2, Str4 = strVlrEsperado, Str5 = strRazao1, Str6 = strRazao2, Str7 = strER1, Str8 = strER2 });
			}

			///--- Acrescenta aos Dados, obtidos de resultados, a Média e o Desvio Padrão da Média
			double[] medias = Medias(sortedList_N_vtDados.Values);
			strN = "Média";
			strVlrEstimado1 = medias[0].ToString(strFormato);
			strVlrEstimado2 = medias[1].ToString(strFormato);
			strVlrEsperado = medias[2].ToString(strFormato);
			strRazao1 = medias[3].ToString(strFormato);
			strRazao2 = medias[4].ToString(strFormato);
			strER1 = medias[5].ToString(strFormato);
			strER2 = medias[6].ToString(strFormato);

			///          													    n	vlrCalc	vlrEst	(n/E(n))	ER
			tabelaSaida.Add(new CLinha8 { Str1 = strN, Str2 = strVlrEstimado1, Str3 = strVlrEstimado2, Str4 = strVlrEsperado, Str5 = strRazao1, Str6 = strRazao2, Str7 = strER1, Str8 = strER2 });

			double[] desviosPadroes = QualaLor.CEstatistica.DesviosPadroesMedias(sortedList_N_vtDados.Values);
			strN = "Desvio-Padrão da Média";
			strVlrEstimado1 = desviosPadroes[0].ToString(strFormato);
			strVlrEstimado2 = desviosPadroes[1].ToString(strFormato);
			strVlrEsperado = desviosPadroes[2].ToString(strFormato);
			strRazao1 = desviosPadroes[3].ToString(strFormato);
			strRazao2 = desviosPadroes[4].ToString(strFormato);
			strER1 = desviosPadroes[5].ToString(strFormato);
			strER2 = desviosPadroes[6].ToString(strFormato);

			///          													    n	vlrCalc	vlrEst	(n/E(n))	ER
			tabelaSaida.Add(new CLinha8 { Str1 = strN, Str2 = strVlrEstimado1, Str3 = strVlrEstimado2, Str4 = strVlrEsperado, Str5 = strRazao1, Str6 = strRazao2, Str7 = strER1, Str8 = strER2 });

			return tabelaSaida;
		}
		#endregion


		#region Dispose de componentes
		/// <summary>
		/// Disposes the components container when one exists, then lets Form release the controls.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if(disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion


		#region Components - Inicialização dos componentes
		/// <summary>
		/// Builds the layout. The chart gets two empty series and a disabled legend. The chart and
		/// grid start hidden. The text boxes are prefilled with 1E1 and 1E4. AcceptButton makes
		/// Enter run the calculation.
		/// </summary>
		private void InitializeComponent() {
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea1 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.Legend legend1 = new System.Windows.Forms.DataVisualization.Charting.Legend();
            System.Windows.Forms.DataVisualization.Charting.Series series1 = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.Windows.Forms.DataVisualization.Charting.Series series2 = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.Windows.Forms.DataVisualization.Charting.Title title1 = new System.Windows.Forms.DataVisualization.Charting.Title();
            this.chartPI = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.textBoxNMinimo = new System.Windows.Forms.TextBox();
            this.textBoxNMaximo = new System.Windows.Forms.TextBox();
            this.labelNumeroMinimoSimulacoes = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.groupBoxXY0 = new System.Windows.Forms.GroupBox();
            this.buttonCalcularGraficos = new System.Windows.Forms.Button();
            this.groupBoxOpcoesEstimativas = new System.Windows.Forms.GroupBox();
            this.radioButtonAreaEAgulhaBuffon = new System.Windows.Forms.RadioButton();
            this.radioButtonAgulhaBuffon = new System.Windows.Forms.RadioButton();
            this.radioButtonAreas = new System.Windows.Forms.RadioButton();
            this.dataGridSaida = new System.Windows.Forms.DataGrid();
            ((System.ComponentModel.ISupportInitialize)(this.chartPI)).BeginInit();
            this.groupBoxXY0.SuspendLayout();
            this.groupBoxOpcoesEstimativas.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridSaida)).BeginInit();
            this.SuspendLayout();
            // 
            // chartPI
            // 
            this.chartPI.BorderSkin.SkinStyle = System.Windows.Forms.DataVisualization.Charting.BorderSkinStyle.Emboss;
            chartArea1.AxisX.IsLabelAutoFit = false;
            chartArea1.AxisX.IsStartedFromZero = false;
            chartArea1.AxisX.LabelStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            chartArea1.AxisY.IsStartedFromZero = false;
            chartArea1.AxisY.LabelStyle.TruncatedLabels = true;
            chartArea1.BorderDashStyle = System.Windows.Forms.DataVisualization.Charting.ChartDashStyle.Solid;
            chartArea1.Name = "AreaGrafico";
            this.chartPI.ChartAreas.Add(chartArea1);
            legend1.Enabled = false;
            legend1.Name = "Legend1";
            this.chartPI.Legends.Add(legend1);
            this.chartPI.Location = new System.Drawing.Point(366, 12);
            this.chartPI.Margin = new System.Windows.Forms.Padding(4);
            this.chartPI.Name = "chartPI";
            series1.ChartArea = "AreaGrafico";
            series1.Legend = "Legend1";
            series1.Name = "Series1";
            series2.ChartArea = "AreaGrafico";
            series2.Legend = "Legend1";
            series2.Name = "Series2";
            this.chartPI.Series.Add(series1);
            this.chartPI.Series.Add(series2);
            this.chartPI.Size = new System.Drawing.Size(499, 373);
            this.chartPI.TabIndex = 3;
            title1.Name = "Titulo";
            this.chartPI.Titles.Add(title1);
            this.chartPI.Visible = false;
            // 
            // textBoxNMinimo
            // 
            this.textBoxNMinimo.Location = new System.Drawing.Point(16, 49);
            this.textBoxNMinimo.Name = "textBoxNMinimo";
            this.textBoxNMinimo.Size = new System.Drawing.Size(132, 20);
            this.textBoxNMinimo.TabIndex = 0;
            this.textBoxNMinimo.Text = "1E1";
            this.textBoxNMinimo.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // textBoxNMaximo
            // 
            this.textBoxNMaximo.Location = new System.Drawing.Point(188, 49);
            this.textBoxNMaximo.Name = "textBoxNMaximo";
            this.textBoxNMaximo.Size = new System.Drawing.Size(132, 20);
            this.textBoxNMaximo.TabIndex = 1;
            this.textBoxNMaximo.Text = "1E4";
            this.textBoxNMaximo.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // labelNumeroMinimoSimulacoes
            // 
            this.labelNumeroMinimoSimulacoes.Location = new System.Drawing.Point(16, 24);
            this.labelNumeroMinimoSimulacoes.Name = "labelNumeroMinimoSimulacoes";
            this.labelNumeroMinimoSimulacoes.Size = new System.Drawing.Size(132, 23);
            this.labelNumeroMinimoSimulacoes.TabIndex = 2;
            this.labelNumeroMinimoSimulacoes.Text = "Nº Mínimo de Simulações";
            this.labelNumeroMinimoSimulacoes.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(188, 24);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(132, 23);
            this.label2.TabIndex = 3;
            this.label2.Text = "Nº Máximo de Simulações";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // groupBoxXY0
            // 
            this.groupBoxXY0.Controls.Add(this.label2);
            this.groupBoxXY0.Controls.Add(this.labelNumeroMinimoSimulacoes);
            this.groupBoxXY0.Controls.Add(this.textBoxNMaximo);
            this.groupBoxXY0.Controls.Add(this.textBoxNMinimo);
            this.groupBoxXY0.Location = new System.Drawing.Point(6, 178);
            this.groupBoxXY0.Name = "groupBoxXY0";
            this.groupBoxXY0.Size = new System.Drawing.Size(353, 92);
            this.groupBoxXY0.TabIndex = 1;
            this.groupBoxXY0.TabStop = false;
            this.groupBoxXY0.Text = "Dados para as Simulações";
            // 
            // buttonCalcularGraficos
            // 
            this.buttonCalcularGraficos.Location = new System.Drawing.Point(6, 344);
            this.buttonCalcularGraficos.Name = "buttonCalcularGraficos";
            this.buttonCalcularGraficos.Size = new System.Drawing.Size(353, 40);
            this.buttonCalcularGraficos.TabIndex = 2;
            this.buttonCalcularGraficos.Text = "Estimativas e Gráfico...";
            this.buttonCalcularGraficos.UseVisualStyleBackColor = true;
            this.buttonCalcularGraficos.Click += new System.EventHandler(this.buttonCalcularGraficos_Click);
            // 
            // groupBoxOpcoesEstimativas
            // 
            this.groupBoxOpcoesEstimativas.Controls.Add(this.radioButtonAreaEAgulhaBuffon);
            this.groupBoxOpcoesEstimativas.Controls.Add(this.radioButtonAgulhaBuffon);
            this.groupBoxOpcoesEstimativas.Controls.Add(this.radioButtonAreas);
            this.groupBoxOpcoesEstimativas.Location = new System.Drawing.Point(6, 12);
            this.groupBoxOpcoesEstimativas.Name = "groupBoxOpcoesEstimativas";
            this.groupBoxOpcoesEstimativas.Size = new System.Drawing.Size(353, 92);
            this.groupBoxOpcoesEstimativas.TabIndex = 0;
            this.groupBoxOpcoesEstimativas.TabStop = false;
            this.groupBoxOpcoesEstimativas.Text = "Opções de Simulação";
            // 
            // radioButtonAreaEAgulhaBuffon
            // 
            this.radioButtonAreaEAgulhaBuffon.AutoSize = true;
            this.radioButtonAreaEAgulhaBuffon.Location = new System.Drawing.Point(21, 65);
            this.radioButtonAreaEAgulhaBuffon.Name = "radioButtonAreaEAgulhaBuffon";
            this.radioButtonAreaEAgulhaBuffon.Size = new System.Drawing.Size(295, 17);
            this.radioButtonAreaEAgulhaBuffon.TabIndex = 2;
            this.radioButtonAreaEAgulhaBuffon.TabStop = true;
            this.radioButtonAreaEAgulhaBuffon.Tag = "3";
            this.radioButtonAreaEAgulhaBuffon.Text = "Métodos da Razão entre as Áreas e da Agulha de Buffon";
            this.radioButtonAreaEAgulhaBuffon.UseVisualStyleBackColor = true;
            this.radioButtonAreaEAgulhaBuffon.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
            // 
            // radioButtonAgulhaBuffon
            // 
            this.radioButtonAgulhaBuffon.AutoSize = true;
            this.radioButtonAgulhaBuffon.Location = new System.Drawing.Point(21, 44);
            this.radioButtonAgulhaBuffon.Name = "radioButtonAgulhaBuffon";
            this.radioButtonAgulhaBuffon.Size = new System.Drawing.Size(161, 17);
            this.radioButtonAgulhaBuffon.TabIndex = 1;
            this.radioButtonAgulhaBuffon.TabStop = true;
            this.radioButtonAgulhaBuffon.Tag = "2";
            this.radioButtonAgulhaBuffon.Text = "Método da Agulha de Buffon";
            this.radioButtonAgulhaBuffon.UseVisualStyleBackColor = true;
            this.radioButtonAgulhaBuffon.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
            // 
            // radioButtonAreas
            // 
            this.radioButtonAreas.AutoSize = true;
            this.radioButtonAreas.Location = new System.Drawing.Point(21, 23);
            this.radioButtonAreas.Name = "radioButtonAreas";
            this.radioButtonAreas.Size = new System.Drawing.Size(310, 17);
            this.radioButtonAreas.TabIndex = 0;
            this.radioButtonAreas.TabStop = true;
            this.radioButtonAreas.Tag = "1";
            this.radioButtonAreas.Text = "Razão entre a Área do Círculo e a do Quadrado Circunscrito";
            this.radioButtonAreas.UseVisualStyleBackColor = true;
            this.radioButtonAreas.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
            // 
            // dataGridSaida
            // 
            this.dataGridSaida.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dataGridSaida.CaptionBackColor = System.Drawing.SystemColors.Window;
            this.dataGridSaida.CaptionText = "Estimativas de π em Função do Nº de Simulações";
            this.dataGridSaida.DataMember = "";
            this.dataGridSaida.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.dataGridSaida.Location = new System.Drawing.Point(154, 394);
            this.dataGridSaida.Margin = new System.Windows.Forms.Padding(5);
            this.dataGridSaida.Name = "dataGridSaida";
            this.dataGridSaida.PreferredColumnWidth = 85;
            this.dataGridSaida.ReadOnly = true;
            this.dataGridSaida.RowHeaderWidth = 15;
            this.dataGridSaida.Size = new System.Drawing.Size(562, 310);
            this.dataGridSaida.TabIndex = 4;
            this.dataGridSaida.Visible = false;
            // 
            // MMCDPR_WF_PI
            // 
            this.AcceptButton = this.buttonCalcularGraficos;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ClientSize = new System.Drawing.Size(871, 718);
            this.Controls.Add(this.dataGridSaida);
            this.Controls.Add(this.groupBoxOpcoesEstimativas);
            this.Controls.Add(this.buttonCalcularGraficos);
            this.Controls.Add(this.groupBoxXY0);
            this.Controls.Add(this.chartPI);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MMCDPR_WF_PI";
            this.Text = "Estimativas Clássicas de π";
            ((System.ComponentModel.ISupportInitialize)(this.chartPI)).EndInit();
            this.groupBoxXY0.ResumeLayout(false);
            this.groupBoxXY0.PerformLayout();
            this.groupBoxOpcoesEstimativas.ResumeLayout(false);
            this.groupBoxOpcoesEstimativas.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridSaida)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion Fim do Components - Inicialização dos componentes

	}  /// *** Fim da Classe Principal


}  /// Fim do namespace
