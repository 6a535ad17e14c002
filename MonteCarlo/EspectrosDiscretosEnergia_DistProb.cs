/*
 * Lets the user pick one discrete energy spectrum from the loaded spectra list, shows its energies
 * with cumulative and local probabilities in a grid, and draws both distributions as discrete
 * charts that can be printed or saved as images. The constructor fills the combo box, and each
 * selection rebuilds the point collection that both the grid and the chart button handler read.
 * The chart buttons stay hidden until a spectrum has been selected.
 */
using QualaLor;
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using static ArquivosDeDados.CArquivosDados;

namespace MonteCarlo
{
    public partial class EspectrosDiscretosEnergia_DistProb : CForm
	{
		readonly string strLegenda;
		string strEspectroSelecionado;
		readonly CListString listStringArquivoEntrada;
		CPoint3DCollection colecaoPtr3dEnergiaFdaFdp;
		/// <summary>
		/// Set to true only at the end of the constructor, so any selection events raised during
		/// setup are ignored.
		/// </summary>
		readonly bool bDesenhar = false;
		public EspectrosDiscretosEnergia_DistProb(Icon icone)
		{
			InitializeComponent();
			// Icone da janela
			Icon = icone;
			// Keeps the designer title so that every button click can restore it at its end.
			strLegenda = Text;
			// Adiciona o menu de contexto
			ContextMenuStrip = CControlesWF.AdicionaMenuDeContexto_Pt(new bool[] { true, true, true, true, false, true }, MenuContextoToolStripMenuItem_Click);
			ContextMenuStrip.Items[0].Text = "Salvar o Gráfico da Distribuição de Probabilidade Como...";
			ContextMenuStrip.Items[1].Text = "Salvar o Gráfico da Distribuição de Probabilidade Acumulada Como...";
			// Carrega as entradas
			listStringArquivoEntrada = CListString.ToCListString(listStrEnergyDiscreteSpectra);
			CListString listStrEspectrosDiscretosEnergia = new CListString();
			string strSimbolo = "EDSpectra";
			for (int k = 0; k < listStringArquivoEntrada.Count; k++)
			{
				if (listStringArquivoEntrada[k].Contains(strSimbolo))
				{
					// Each matching line is split on single blanks, and its first and third fields
					// form the label. For example, "ab EDSpectra cd" becomes "ab - cd". Repeated
					// blanks would give empty fields.
					string[] strTemp = listStringArquivoEntrada[k].Split(new char[] { CStringMistas.cEspacoBranco });
					string strTemp2 = $"{strTemp[0]} - {strTemp[2]}";
					listStrEspectrosDiscretosEnergia.Add(strTemp2);
					comboBoxEspectrosDiscretos.Items.Add(strTemp2);
				}
			}
			CTabelaMista.CriaEInicialicaTabelaWF_Static(new string[] { "E(MeV)", "Prob Acumulada", "Prob" }, new int[] { 25, 35, 40 }, ref dataGridSaida3);
			bDesenhar = true;
		}

		void MenuContextoToolStripMenuItem_Click(object sender, EventArgs e) => SalvarImagemJanelaOuFechar(chartFDP, chartFDA, EnumImageFormat.jpg, FormStartPosition.CenterScreen, sender);
		void ComboBoxEspectros_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (bDesenhar)
			{
				// Tabula o espectro selecionado com as probabilidades acumulada e local
				strEspectroSelecionado = comboBoxEspectrosDiscretos.SelectedItem.ToString();
				// Rebuilt from the label text and the raw input lines. This collection is shared
				// with ButtonGraficos_Click.
				colecaoPtr3dEnergiaFdaFdp = ToCPoint3DCollection(false, strEspectroSelecionado, listStringArquivoEntrada);
				CTabelaMista tabelaMista = new CTabelaMista(colecaoPtr3dEnergiaFdaFdp.TabulacaoDadosXY1Y2_WF(CStringMistas.Szs2DFormatoFxEy(8, 8)));
				tabelaMista.MostraDados(ref dataGridSaida3);
				// The first selection only reveals the draw button. Later selections redraw the
				// charts at once.
				if (!buttonMostrarGraficos.Visible)
					buttonMostrarGraficos.Visible = true;
				else
					buttonMostrarGraficos.PerformClick();
			}
		}
		private void ButtonGraficos_Click(object sender, EventArgs e)
		{
			#region Controle das chamadas
			// The designer gives the draw button Tag 0, the FDP print button Tag 1 and the FDA
			// print button Tag 2.
			int iRes = MensageiroButtonWF(sender);
			if (iRes == 0)
			{		// Mostra os gráficos na tela
				// Columns are paired with slices here and with rows below, giving the local and
				// cumulative charts in the grid's column order.
				CPointCollection dummy = colecaoPtr3dEnergiaFdaFdp.ToCPointCollection(EnumNomesDimensoesFantoma.Colunas, EnumNomesDimensoesFantoma.Fatias);
				CSzs3D szs = new CSzs3D("Distribuição de Probabilidade\n" + strEspectroSelecionado, "Energia (MeV)", "Prob");
				graficosWF.kitWF.fonteTitulos = new Font("Arial", 9, FontStyle.Regular);
				graficosWF.IDesenhaGraficosDiscretos_DILOG(szs, new int[] { 2 }, new SeriesChartType[] { SeriesChartType.Stock }, new Color[] { Color.Red }, dummy, chartFDP, CChartWF.DesenhaDiscretos_LMD);
				dummy = colecaoPtr3dEnergiaFdaFdp.ToCPointCollection(EnumNomesDimensoesFantoma.Colunas, EnumNomesDimensoesFantoma.Linhas);
				szs = new CSzs3D("Distribuição de Probabilidade Acumulada\n" + strEspectroSelecionado, "Energia (MeV)", "Prob Acum");
				graficosWF.IDesenhaGraficosDiscretos_DILOG(szs, new int[] { 2 }, new SeriesChartType[] { SeriesChartType.Stock }, new Color[] { Color.Red }, dummy, chartFDA, CChartWF.DesenhaDiscretos_LMD);
				// Exibe os botões para imprimir os graficos
				if (!buttonImprimirGraficosFDA.Visible)
					buttonImprimirGraficosFDA.Visible = true;
				if (!buttonImprimirGraficosFDP.Visible)
					buttonImprimirGraficosFDP.Visible = true;
			}
			else
			{		// Imprime o gráfico escolhido
				// A result of 1 selects the FDP chart area, and any other nonzero value selects
				// the FDA chart area.
				Rectangle rectangle = iRes == 1 ? new Rectangle(chartFDP.Location, chartFDP.Size) : new Rectangle(chartFDA.Location, chartFDA.Size);
				CapturaRegiaoNaAreaClienteForma(rectangle).ImprimeImagem(this);
			}
			#endregion
			Text = strLegenda;
		}
	}
}
