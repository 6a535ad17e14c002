/*
 * Builds a window that estimates two Monte Carlo integrals over a range of sample counts and plots
 * their ratio. A click on the calculate button checks the three text boxes. ObterDados then
 * computes one row per sample count, holding integral 1, integral 2 and their ratio.
 * CriaTabelasEGraficos fills the data grid and redraws the chart from that shared sorted list.
 * Resizing, changing the chart type and the layout pass after a PNG save all redraw from the same
 * list, but only once bDesenhar has been set by a first successful calculation.
 */
using C1.WPF.C1Chart;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

using QualaLor;

namespace MonteCarlo
{
	public partial class MMCDPR_Integrais_1_2 : System.Windows.Window
	{
		#region Atributos

		/// <summary>
		/// Set after the first successful calculation; until then, resize, chart-type and layout
		/// events skip drawing because there is no data yet.
		/// </summary>
		private bool bDesenhar;
		/// <summary>
		/// Raised after a PNG is saved so that the next layout pass rebuilds the table and chart
		/// exactly once.
		/// </summary>
		private bool bAtualizarLayout;

		private EnumTipoGrafico enumTipoGrafico;

		private int NMinimoAmostras, NMaximoAmostras, NPontosGraficos;

		/// <summary>
		/// Keyed by sample count N; each value holds integral 1, integral 2 and their ratio, in
		/// that order.
		/// </summary>
		private SortedList<int, double[]> sortedListNAmostrasIntegral1Integral2Razao12;
		#endregion

		#region Construtor
		/// <summary>
		/// Trabalho 4
		/// Apresenta o limite da razão entre duas integrais unidimensionais dentro de um intervalo, variando o número
		/// de amostras empregadas.
		/// </summary>
		public MMCDPR_Integrais_1_2()
		{
			this.InitializeComponent();

			this.stackPanelGraficoTabela.Visibility = Visibility.Hidden;

			this.enumTipoGrafico = EnumTipoGrafico.Linear;

			this.textBoxNMinimo.Focus();
		}
		#endregion

		#region Métodos de evento

		private void MenuItemContextMenu_Click(object sender, RoutedEventArgs e)
		{
			MenuItem menuItem = sender as MenuItem;
			int index = Convert.ToInt32(menuItem.Tag);

			if (index == 0)
			{
				System.Windows.Forms.SaveFileDialog saveFileDialog = CBitmap.CriaSaveFileDialogBMP(EnumImageFormat.eImageFormatPng,
					"Salvar Imagem PNG Como...");

				if (saveFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
				{
					CForm.SalvaImagemDeControlePNG(this.stackPanelChartRazaoIntegrais, saveFileDialog.FileName);

					bAtualizarLayout = true;
				}
				else
					return;
			}
			else if (index == 2)
				CControlesWPF.FechaJanelasSecundariaEPrincipalWPF(this);
			else
			{ }
		}

		private void ButtonCalcularGraficos_Click(object sender, RoutedEventArgs e)
		{
			TextBox txtBox = null;

			try
			{
				if (string.IsNullOrEmpty(this.textBoxNMinimo.Text))
				{
					txtBox = textBoxNMinimo;
					throw new Exception("Digite um valor para o nº mínimo de amostras!");
				}

				if (string.IsNullOrEmpty(this.textBoxNMaximo.Text))
				{
					txtBox = textBoxNMaximo;
					throw new Exception("Digite um valor para o nº máximo de amostras!");
				}

				if (string.IsNullOrEmpty(this.textBoxNPontos.Text))
				{
					txtBox = textBoxNPontos;
					throw new Exception("Digite um valor para o nº de simulações!");
				}

				// The panel is shown before any parsing, so it stays visible even if a value below
				// fails to convert.
				if (this.stackPanelGraficoTabela.Visibility == Visibility.Hidden)
					this.stackPanelGraficoTabela.Visibility = Visibility.Visible;

				// Parsing through double and then casting truncates, so "250.7" becomes 250.
				// Non-numeric text throws FormatException, which the catch shows without moving
				// focus, because txtBox is still null.
				this.NMinimoAmostras = (int)Convert.ToDouble(textBoxNMinimo.Text);
				this.NMaximoAmostras = (int)Convert.ToDouble(textBoxNMaximo.Text);
				this.NPontosGraficos = Convert.ToInt32(this.textBoxNPontos.Text);

				sortedListNAmostrasIntegral1Integral2Razao12 = this.ObterDados(this.NMinimoAmostras, this.NMaximoAmostras, this.NPontosGraficos);

				if (!bDesenhar)
					bDesenhar = true;

				this.CriaTabelasEGraficos();
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);

				txtBox?.Focus();
			}
		}

		private void WindowlGraficoTabela_SizeChanged(object sender, SizeChangedEventArgs e)
		{
			if (this.bDesenhar)
				this.CriaTabelasEGraficos();
		}

		private void StackPanelGraficoTabela_LayoutUpdated(object sender, EventArgs e)
		{
			if (this.bDesenhar && this.bAtualizarLayout)
			{
				this.CriaTabelasEGraficos();

				// Rebuilding changes the layout and raises LayoutUpdated again, so clearing the
				// flag stops the redraw from repeating on every pass.
				this.bAtualizarLayout = false;
			}
		}

		private void RadioButtonTipoGraficoRazaoIntegrais_Checked(object sender, RoutedEventArgs e)
		{
			RadioButton radioButton = sender as RadioButton;

			if (radioButton.IsChecked == true)
			{
				for (int i = 0; i < this.gridTipoGraficoRazaoIntegrais.Children.Count; i++)
				{
					if (radioButton == (this.gridTipoGraficoRazaoIntegrais.Children[i] as RadioButton))
					{
						// Uses the radio button's position among the grid's children as the index
						// into the shared list, so the children must be in the same order as that
						// list.
						this.enumTipoGrafico = MainWindow.sortedListRotuloListaGraficos_EnumTipoGrafico.Values[i];

						if (this.bDesenhar)
							this.CriaTabelasEGraficos();

						break;
					}
				}
			}
		}
		#endregion

		#region Métodos auxiliares

		/// <summary>
		/// Cria tabelas e grafico
		/// </summary>
		private void CriaTabelasEGraficos()
		{
			//DataGrid 4
			if (this.dataGridSaida4.ItemsSource != null)
				this.dataGridSaida4.ItemsSource= null;

			// The grid is cleared first and then bound to a freshly built list of rows.
			this.dataGridSaida4.ItemsSource = this.PreencheTabelaDE4(sortedListNAmostrasIntegral1Integral2Razao12);

			//Grafico
			CPointCollection cPointCollection = CChartWPF.ColecaoPontosGrafico(2, this.sortedListNAmostrasIntegral1Integral2Razao12);

			MainWindow.CriaEExibeEmGridC1Chart(this.gridChartRazaoIntegrais, cPointCollection,
			new CSzs2D("Nº de Amostras", "Resultado 1 / Resultado 2"), EnumTemasMicrosoft.Office, this.enumTipoGrafico);
		}

		private SortedList<int, double[]> ObterDados(int NMinimo, int NMaximo, int NPontos)
		{
			SortedList<int, double[]> slDados = new SortedList<int, double[]>();

			int N;
			double integral1, integral2, integral1divintegral2;

			for (int i = 0; i < NPontos; i++)
			{
				// Spreads NPontos counts evenly from NMinimo to NMaximo using integer division;
				// for example, 100, 1000 and 4 give 100, 400, 700 and 1000. An NPontos of 1
				// divides by zero. A range narrower than the point count repeats N (10, 12 and 4
				// give 10 twice), and Add then throws on the duplicate key. Both cases end in the
				// click handler's message box.
				N = (NMaximo - NMinimo) * i / (NPontos - 1) + NMinimo;

				integral1 = 4 * CMatematica.IntegralMC1(N, CMatematica.FuncaoCircunferenciaY);
				integral2 = 4 * CMatematica.IntegralMC2(N, CMatematica.FuncaoRaioQuadrado);

				integral1divintegral2 = integral1 / integral2;

				slDados.Add(N, new double[] { integral1, integral2, integral1divintegral2 });
			}

			return slDados;
		}

		private List<CLinha4> PreencheTabelaDE4(SortedList<int, double[]> sortedListDadosTabela)
		{
			// The column titles go in as the first row, so the grid shows them as data above the
			// values, which are formatted to eight decimals.
			List<CLinha4> lCLinhas = new List<CLinha4>()
			{
				new CLinha4(){ Str1 = "Nº de Amostras", Str2 = "Integral 1", Str3 = "Integral 2", Str4 = "Integral 1 / Integral 2"}
			};

			for (int i = 0; i < sortedListDadosTabela.Count; i++)
				lCLinhas.Add(new CLinha4() { Str1 = sortedListDadosTabela.Keys[i].ToString(), 
					Str2 = sortedListDadosTabela.Values[i][0].ToString("F8"),
					Str3 = sortedListDadosTabela.Values[i][1].ToString("F8"), 
					Str4 = sortedListDadosTabela.Values[i][2].ToString("F8") });

			return lCLinhas;
		}
		#endregion
	}
}
