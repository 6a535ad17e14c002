/*
 * Shows three groups of charts named Colunas, Linhas and Fatias, each with three series. Series 1,
 * 2 and 3 come from the three input sets, in that order. The constructor takes, from each set, the
 * collection at index 0 for Colunas, index 1 for Linhas and index 2 for Fatias. It fixes each
 * group's axis limits from the largest value across all three sets, sets the chart titles, and
 * then draws. CriaGraficos copies every collection into key/value pairs bound to the charts, and
 * it runs again on every border resize once the constructor enables it. A context menu either
 * saves the main grid as a PNG or closes the window.
 */
using QualaLor;

using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

// Utilização do Win-Forms
using System.Windows.Forms;

namespace MonteCarlo {
	public partial class GraficosTresOssos : Window {
		/// <summary>
		/// Stays false, its default, until the constructor has assigned all nine collections, so a
		/// size change raised earlier does not reach CriaGraficos with null collections.
		/// </summary>
		readonly bool bDesenhar;

		/// <summary>
		/// Holds one series source per chart; the digit is the input set and the suffix is the
		/// chart group.
		/// </summary>
		readonly CPointCollection colecaoPtr2d_1_Colunas;
		readonly CPointCollection colecaoPtr2d_1_Linhas;
		readonly CPointCollection colecaoPtr2d_1_Fatias;

		readonly CPointCollection colecaoPtr2d_2_Colunas;
		readonly CPointCollection colecaoPtr2d_2_Linhas;
		readonly CPointCollection colecaoPtr2d_2_Fatias;

		readonly CPointCollection colecaoPtr2d_3_Colunas;
		readonly CPointCollection colecaoPtr2d_3_Linhas;
		readonly CPointCollection colecaoPtr2d_3_Fatias;

		/// <summary>
		/// Each of the four arrays needs at least three elements, or the indexing below throws
		/// IndexOutOfRangeException.
		/// </summary>
		public GraficosTresOssos(string[] strsLegendas, CPointCollection[] vtColecaoPtr2d_CLF1, CPointCollection[] vtColecaoPtr2d_CLF2, CPointCollection[] vtColecaoPtr2d_CLF3) {
			InitializeComponent();

			colecaoPtr2d_1_Colunas = vtColecaoPtr2d_CLF1[0];
			colecaoPtr2d_1_Linhas = vtColecaoPtr2d_CLF1[1];
			colecaoPtr2d_1_Fatias = vtColecaoPtr2d_CLF1[2];

			colecaoPtr2d_2_Colunas = vtColecaoPtr2d_CLF2[0];
			colecaoPtr2d_2_Linhas = vtColecaoPtr2d_CLF2[1];
			colecaoPtr2d_2_Fatias = vtColecaoPtr2d_CLF2[2];

			colecaoPtr2d_3_Colunas = vtColecaoPtr2d_CLF3[0];
			colecaoPtr2d_3_Linhas = vtColecaoPtr2d_CLF3[1];
			colecaoPtr2d_3_Fatias = vtColecaoPtr2d_CLF3[2];

			// Colunas
			var pt = CPointCollection.LimiteSuperiorIntervalo(
				CEstatistica.Maximo(colecaoPtr2d_1_Colunas.ParametroPosicao(true, CEstatistica.Maximo), colecaoPtr2d_2_Colunas.ParametroPosicao(true, CEstatistica.Maximo), colecaoPtr2d_3_Colunas.ParametroPosicao(true, CEstatistica.Maximo)),
				10, new Point(3, 6));

			// Point X becomes the axis maximum and Y its tick interval; taking the maximum over
			// all three sets gives the three charts of a group the same scale.
			linearAxisColunasX.Maximum = pt.X;
			linearAxisColunasX.Interval = pt.Y;

			// The false flag produces the bounds that are assigned to the Y axis, where the true
			// flag above fed the X axis.
			pt = CPointCollection.LimiteSuperiorIntervalo(
				CEstatistica.Maximo(colecaoPtr2d_1_Colunas.ParametroPosicao(false, CEstatistica.Maximo), colecaoPtr2d_2_Colunas.ParametroPosicao(false, CEstatistica.Maximo), colecaoPtr2d_3_Colunas.ParametroPosicao(false, CEstatistica.Maximo)),
				2, new Point(3, 6));

			linearAxisColunasY.Maximum = pt.X;
			linearAxisColunasY.Interval = pt.Y;

			// Linhas
			pt = CPointCollection.LimiteSuperiorIntervalo(
				CEstatistica.Maximo(colecaoPtr2d_1_Linhas.ParametroPosicao(true, CEstatistica.Maximo), colecaoPtr2d_2_Linhas.ParametroPosicao(true, CEstatistica.Maximo), colecaoPtr2d_3_Linhas.ParametroPosicao(true, CEstatistica.Maximo)),
				5, new Point(3, 6));

			linearAxisLinhasX.Maximum = pt.X;
			linearAxisLinhasX.Interval = pt.Y;

			pt = CPointCollection.LimiteSuperiorIntervalo(
				CEstatistica.Maximo(colecaoPtr2d_1_Linhas.ParametroPosicao(false, CEstatistica.Maximo), colecaoPtr2d_2_Linhas.ParametroPosicao(false, CEstatistica.Maximo), colecaoPtr2d_3_Linhas.ParametroPosicao(false, CEstatistica.Maximo)),
				2, new Point(3, 6));

			linearAxisLinhasY.Maximum = pt.X;
			linearAxisLinhasY.Interval = pt.Y;

			// Fatias
			pt = CPointCollection.LimiteSuperiorIntervalo(
				CEstatistica.Maximo(colecaoPtr2d_1_Fatias.ParametroPosicao(true, CEstatistica.Maximo), colecaoPtr2d_2_Fatias.ParametroPosicao(true, CEstatistica.Maximo), colecaoPtr2d_3_Fatias.ParametroPosicao(true, CEstatistica.Maximo)),
				10, new Point(3, 6));

			linearAxisFatiasX.Maximum = pt.X;
			linearAxisFatiasX.Interval = pt.Y;

			pt = CPointCollection.LimiteSuperiorIntervalo(
				CEstatistica.Maximo(colecaoPtr2d_1_Fatias.ParametroPosicao(false, CEstatistica.Maximo), colecaoPtr2d_2_Fatias.ParametroPosicao(false, CEstatistica.Maximo), colecaoPtr2d_3_Fatias.ParametroPosicao(false, CEstatistica.Maximo)),
				2, new Point(3, 6));

			linearAxisFatiasY.Maximum = pt.X;
			linearAxisFatiasY.Interval = pt.Y;

			// Inclusão de Legendas
			dvcFDPColunas1.Title = strsLegendas[0];
			dvcFDPColunas2.Title = strsLegendas[1];
			dvcFDPColunas3.Title = strsLegendas[2];

			// Each legend is tied to its input set, so legend 0 titles series 1 in every group.
			dvcFDPLinhas1.Title = strsLegendas[0];
			dvcFDPLinhas2.Title = strsLegendas[1];
			dvcFDPLinhas3.Title = strsLegendas[2];

			dvcFDPFatias1.Title = strsLegendas[0];
			dvcFDPFatias2.Title = strsLegendas[1];
			dvcFDPFatias3.Title = strsLegendas[2];
			

			// Criação dos Gráficos
			bDesenhar = true;
			// Runs only after the flag is set and every field is assigned, which both the first
			// draw and later resize redraws depend on.
			CriaGraficos();
		}

		private void MenuItemContextMenu_Click(object sender, RoutedEventArgs e) {
			System.Windows.Controls.MenuItem mi = sender as System.Windows.Controls.MenuItem;
			int r = Convert.ToInt32(mi.Tag);

			// Tag 0 saves an image, Tag 1 closes the window, and any other value does nothing.
			if (r == 0) {
				// Somente Imagens em .PNG
				SaveFileDialog sfdBitmap = CBitmap.CriaSaveFileDialogBMP(EnumImageFormat.png, "Salvar Imagem PNG Como...");
				// A cancelled dialog returns without writing a file.
				if (sfdBitmap.ShowDialog() == System.Windows.Forms.DialogResult.OK)
					CForm.SalvaImagemDeControlePNG(gridPrincipal, sfdBitmap.FileName);
				else
					return;
			} else if (r == 1) {
				this.Close();
			}
		}

		private void ChartBorder_SizeChanged(object sender, SizeChangedEventArgs e) {
			// Rebuilds all nine sources on each resize of the chart border.
			if (bDesenhar)
				CriaGraficos();
		}

		/// <summary>
		/// Builds a new pair array per collection and assigns it as that chart's ItemsSource, so
		/// each chart receives a different array object on every call.
		/// </summary>
		private void CriaGraficos() {
			// Colunas
			KeyValuePair<double, double>[] kvp = new KeyValuePair<double, double>[colecaoPtr2d_1_Colunas.Count];

			// X becomes the key and Y the value; for example, a point (2.5, 0.3) becomes the pair
			// with key 2.5 and value 0.3.
			for (int j = 0; j < kvp.Length; j++)
				kvp[j] = new KeyValuePair<double, double>(colecaoPtr2d_1_Colunas[j].X, colecaoPtr2d_1_Colunas[j].Y);

			dvcFDPColunas1.ItemsSource = kvp;

			KeyValuePair<double, double>[] kvp2 = new KeyValuePair<double, double>[colecaoPtr2d_2_Colunas.Count];

			for (int j = 0; j < kvp2.Length; j++)
				kvp2[j] = new KeyValuePair<double, double>(colecaoPtr2d_2_Colunas[j].X, colecaoPtr2d_2_Colunas[j].Y);

			dvcFDPColunas2.ItemsSource = kvp2;

			KeyValuePair<double, double>[] kvp3 = new KeyValuePair<double, double>[colecaoPtr2d_3_Colunas.Count];

			for (int j = 0; j < kvp3.Length; j++)
				kvp3[j] = new KeyValuePair<double, double>(colecaoPtr2d_3_Colunas[j].X, colecaoPtr2d_3_Colunas[j].Y);

			dvcFDPColunas3.ItemsSource = kvp3;

			// Linhas
			kvp = new KeyValuePair<double, double>[colecaoPtr2d_1_Linhas.Count];

			for (int j = 0; j < kvp.Length; j++)
				kvp[j] = new KeyValuePair<double, double>(colecaoPtr2d_1_Linhas[j].X, colecaoPtr2d_1_Linhas[j].Y);

			// kvp now refers to a new array, while the Colunas chart still holds the array it was
			// given earlier, so reusing the local does not alter data already bound.
			dvcFDPLinhas1.ItemsSource = kvp;

			kvp2 = new KeyValuePair<double, double>[colecaoPtr2d_2_Linhas.Count];

			for (int j = 0; j < kvp2.Length; j++)
				kvp2[j] = new KeyValuePair<double, double>(colecaoPtr2d_2_Linhas[j].X, colecaoPtr2d_2_Linhas[j].Y);

			dvcFDPLinhas2.ItemsSource = kvp2;

			kvp3 = new KeyValuePair<double, double>[colecaoPtr2d_3_Linhas.Count];

			for (int j = 0; j < kvp3.Length; j++)
				kvp3[j] = new KeyValuePair<double, double>(colecaoPtr2d_3_Linhas[j].X, colecaoPtr2d_3_Linhas[j].Y);

			dvcFDPLinhas3.ItemsSource = kvp3;

			// Fatias
			kvp = new KeyValuePair<double, double>[colecaoPtr2d_1_Fatias.Count];

			for (int j = 0; j < kvp.Length; j++)
				kvp[j] = new KeyValuePair<double, double>(colecaoPtr2d_1_Fatias[j].X, colecaoPtr2d_1_Fatias[j].Y);

			dvcFDPFatias1.ItemsSource = kvp;

			kvp2 = new KeyValuePair<double, double>[colecaoPtr2d_2_Fatias.Count];

			for (int j = 0; j < kvp2.Length; j++)
				kvp2[j] = new KeyValuePair<double, double>(colecaoPtr2d_2_Fatias[j].X, colecaoPtr2d_2_Fatias[j].Y);

			dvcFDPFatias2.ItemsSource = kvp2;

			kvp3 = new KeyValuePair<double, double>[colecaoPtr2d_3_Fatias.Count];

			for (int j = 0; j < kvp3.Length; j++)
				kvp3[j] = new KeyValuePair<double, double>(colecaoPtr2d_3_Fatias[j].X, colecaoPtr2d_3_Fatias[j].Y);

			// Leaves each chart with a series of the same length as its collection, and an empty
			// collection binds an empty array.
			dvcFDPFatias3.ItemsSource = kvp3;
		}
	}
}
