/*
 * Computes the density A·r·(1 − r/√(r²+h²)) over radii from rci to rmax and plots it.
 * ObtemCalculaAtualizaDados reads and checks the parameter table, derives the normalizing
 * constants, generates points decade by decade and fills the constants table. CriaGrafico then
 * hands the points to the chart. bDesenhar is set only after a successful calculation and lets
 * resizing redraw from the same colecaoPr2d_XY.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

using System.Drawing;
using System.Windows.Controls.DataVisualization.Charting;

namespace QualaLor
{
	/// <summary>
	/// Interaction logic for FontePlanarWPF.xaml
	/// </summary>
	public partial class FontePlanarWPF : Window
	{
		#region Fields
		bool bDesenhar = false;

		/// <summary>
		/// Requested total; points outside rci to rmax are dropped, so fewer are plotted.
		/// </summary>
		int NPontos = 500;

		readonly string[]
			strsNomesParametros = new string[]
			{
				"Raio do Cilindro Contendo o Fantoma(cm)",
				"Raio Máximo do Disco(cm)",
				"Altura do Fantoma (cm)",
				"Nº de Pontos para o Gráfico"
			}
			,
			strsNomesConstantes = new string[]
			{
				"Cmin (cm²)",
				"Cmax (cm²)",
				"A (1/cm²)",
				"Ymax"
			}
			,
			strsFormatosParametros = new string[]
			{
				CStringMistas.StrFn(2),
				CStringMistas.StrFn(2),
				CStringMistas.StrFn(2),
				CStringMistas.StrFn(0)
			}
			,
			strsFormatosConstantes = new string[]
			{
				CStringMistas.StrFn(2),
				CStringMistas.StrFn(2),
				CStringMistas.StrEn(2, 2),
				CStringMistas.StrEn(2, 2)
			};

		//Raio do Cilindro Contendo o Fantoma
		double rci = 28.8;
		//Raio Máximo do Disco
		double rmax = 5000;
		//Altura do Fantoma
		double h = 175.56;

		List<ChartAxisTitles> listaCSzs2D_Parametros;
		List<ChartAxisTitles> listaCSzs2D_Constantes;

		CPointCollection colecaoPr2d_XY;

		/// <summary>
		/// Cmin and Cmax are C(r) at rci and rmax, A is the amplitude and ymax comes back from
		/// NormalizaY.
		/// </summary>
		double
			Cmin,
			Cmax,
			A,
			ymax;
		#endregion

		#region Constructors
		public FontePlanarWPF()
		{
			InitializeComponent();

			this.ContextMenu = CControlesWPF.AdicionaMenuDeContextoWPF_Pt
			(
				new bool[] { true, true, true, true, true },
				MenuItemContextMenu_Click
			);

			PreencheTabelaParametros();
		}

		public FontePlanarWPF(Bitmap bmpIcone)
		{
			InitializeComponent();

			Icon = CBitmap.ToImageSource(bmpIcone);

			this.ContextMenu = CControlesWPF.AdicionaMenuDeContextoWPF_Pt
			(
				new bool[] { true, true, true, true, true },
				MenuItemContextMenu_Click
			);

			PreencheTabelaParametros();
		}
		#endregion

		#region Callbabcks
		void MenuItemContextMenu_Click(object sender, RoutedEventArgs e)
		{
			if (sender is MenuItem) 
				CControlesMistos.MenuMisto(borderGraficoFDP,this,sender);
		}

		private void GridPrincipal_SizeChanged(object sender, SizeChangedEventArgs e)
		{
			// Redraws only after a successful calculation, since colecaoPr2d_XY is unset before
			// that.
			if (bDesenhar)
				CriaGrafico(colecaoPr2d_XY);
		}

		private void ButtonCalcular_Click(object sender, RoutedEventArgs e)
		{
			if (ObtemCalculaAtualizaDados())
			{
				CriaGrafico(colecaoPr2d_XY);

				if (!bDesenhar) bDesenhar = true;
			}
			else
			{
				if (borderGraficoFDP.Visibility == Visibility.Visible)
				{
					borderGraficoFDP.Visibility = Visibility.Hidden;
				}

				if (groupBoxConstantes.Visibility == Visibility.Visible)
				{
					groupBoxConstantes.Visibility = Visibility.Hidden;
				}

				dataGridParametros2.Focus();
			}
		}

		#endregion

		#region Métodos
		void CriaGrafico(CPointCollection colecaoPtr2d)
		{
			((NumericAxis)linearAxisX).Maximum = rmax;
			// X axis runs up to rmax in ten intervals; the Y maximum of 100 matches the 100 passed
			// to NormalizaY.
			linearAxisX.Interval = ((NumericAxis)linearAxisX).Maximum / 10;

			((NumericAxis)linearAxisY).Maximum = 100;
			linearAxisY.Interval = ((NumericAxis)linearAxisY).Maximum / 10;
			
			KeyValuePair<double, double>[] pairs = new KeyValuePair<double, double>[colecaoPtr2d.Count];

			for (int i = 0; i < pairs.Length; i++)
				pairs[i] = new KeyValuePair<double, double>(colecaoPtr2d[i].X, colecaoPtr2d[i].Y);

			((DataPointSeries)dvcFDP).ItemsSource = pairs;

			if (borderGraficoFDP.Visibility == Visibility.Hidden)
			{
				borderGraficoFDP.Visibility = Visibility.Visible;
			}
		}

		void PreencheTabelaParametros()
		{
			listaCSzs2D_Parametros = CStringMistas.ToListCSzs2D(strsNomesParametros, strsFormatosParametros,
				new double[] { rci, rmax, h, NPontos });

			if (dataGridParametros2.ItemsSource != null)
			{
				dataGridParametros2.ItemsSource = null;
			}

			dataGridParametros2.ItemsSource = CTabelaMista.PreencheTabela2(listaCSzs2D_Parametros);
		}

		bool ObtemCalculaAtualizaDados()
		{
			bool bRet;
			bRet = false;

			try
			{
				// Rows are read in table order: rci, rmax, h, NPontos. If the grid source is not a
				// List<CLinha2>, the resulting exception is caught and shown.
				List<CLinha2> lcsz2d = dataGridParametros2.ItemsSource as List<CLinha2>;

				{
					double dbCheck;
					// Each field is assigned before it is checked, so a rejected value stays in
					// its field.
					rci = dbCheck = CConverteMistas.ToDouble(lcsz2d[0].Str2);
					if (!EValor(dbCheck))
					{
						if (borderGraficoFDP.Visibility == Visibility.Visible)
						{
							borderGraficoFDP.Visibility = Visibility.Hidden;
						}

						if (groupBoxConstantes.Visibility == Visibility.Visible)
						{
							groupBoxConstantes.Visibility = Visibility.Hidden;
						}

						throw new Exception("Parâmetro rci não válido!");
					}

					rmax = dbCheck = CConverteMistas.ToDouble(lcsz2d[1].Str2);
					if (!EValor(dbCheck)) throw new Exception("Parâmetro rmax não válido!");

					h = dbCheck = CConverteMistas.ToDouble(lcsz2d[2].Str2);
					if (!EValor(dbCheck)) throw new Exception("Parâmetro h não válido!");

					if (!EValor(NPontos = CConverteMistas.ToInt(lcsz2d[3].Str2))) throw new Exception("Parâmetro NPontos não válido!");
				}

				// Rebuilds the parameter table from the fields so the entries appear in the
				// table's formats.
				PreencheTabelaParametros();

				double fRci_2 = rci * rci;
				double fRmax_2 = rmax * rmax;
				double fH_2 = h * h;

				double dbMin = Math.Sqrt(fRci_2 + fH_2);
				double db = Math.Sqrt(fRmax_2 + fH_2);

				// With C(r) = r² − r√(r²+h²) + h² ln(r+√(r²+h²)), the integral of r(1 −
				// r/√(r²+h²)) is C(r)/2, so A = 2/(Cmax − Cmin) makes the density integrate to 1
				// from rci to rmax.
				Cmin = fRci_2 - rci * dbMin + fH_2 * Math.Log(rci + dbMin);
				Cmax = fRmax_2 - rmax * db + fH_2 * Math.Log(rmax + db);
				A = 2 / (Cmax - Cmin);

				colecaoPr2d_XY = GeraColecaoPontos2D
				(
					rci, rmax, A, h, NPontos,
					out ymax
				);

				listaCSzs2D_Constantes = CStringMistas.ToListCSzs2D(strsNomesConstantes, strsFormatosConstantes,
				new double[] { Cmin, Cmax, A, ymax });

				if (dataGridConstantes2.ItemsSource != null)
				{
					dataGridConstantes2.ItemsSource = null;
				}

				dataGridConstantes2.ItemsSource = CTabelaMista.PreencheTabela2(listaCSzs2D_Constantes);

				if (groupBoxConstantes.Visibility == Visibility.Hidden)
				{
					groupBoxConstantes.Visibility = Visibility.Visible;
				}

				// Set only once the constants and points exist, so an exception above returns
				// false after the message box.
				bRet = true;
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}

			return bRet;
		}

		bool EValor(double valorTestado)
		{
			// Accepts only values above zero that are not NaN; an int argument is widened to
			// double.
			return !(double.IsNaN(valorTestado) || valorTestado <= 0);
		}

		CPointCollection GeraColecaoPontos2D(
			double raioMinimo,
			double raioMaximo,
			double Amplitude,
			double AlturaFantoma,
			int NPontos,
			out double Ymax)
		{
			CPointCollection colecaoPtr = new CPointCollection();

			double fX, fY;

			// Decades are counted from the truncated base-10 logarithms: rci 28.8 gives 1, rmax
			// 5000 gives (int)4.699 = 4, so nPasso is 3 (10–100, 100–1000, 1000–10000) and 500
			// points give 166 per decade.
			int nDim0 = (int)Math.Log10(raioMinimo);
			int nDimf = (int)(Math.Log10(raioMaximo) + 1);
			int nPasso = nDimf - nDim0;
			int nPontsPorDec = NPontos / nPasso;

			int i = 0;

			fX = 0;

			double n10X_inf = Math.Pow(10, nDim0);
			double n10X_sup = Math.Pow(10, nDim0 + 1);

			while (i < nPasso)
			{
				for (int j = 0; j < nPontsPorDec; j++)
				{
					// Evenly spaced across the decade with both ends included; for 10–100 with 166
					// points the step is 90/165 ≈ 0.545.
					fY = (n10X_sup - n10X_inf) * j / (nPontsPorDec - 1) + n10X_inf;

					// Keeps radii within rci to rmax and skips a value equal to the last one kept,
					// so the boundary shared by adjacent decades appears once.
					if (
						fY >= raioMinimo
						&&
						fY <= raioMaximo
						&&
						fY != fX
						)
					{
						double fZ = FDPProblema(fY, Amplitude, AlturaFantoma);

						colecaoPtr.Add(new System.Windows.Point(fY, fZ));

						fX = fY;
					}
				}

				n10X_inf = n10X_sup;
				n10X_sup *= 10;
				i++;
			}

			// Y values are normalized with 100 as the target, and Ymax is returned through the out
			// parameter.
			return colecaoPtr.NormalizaY(100, out Ymax);

		}

		double FDPProblema(double r, double Amplitude, double AlturaFantoma)
		{
			return Amplitude * r * (1 - r / Math.Sqrt(r * r + AlturaFantoma * AlturaFantoma));
		}
		#endregion
	}
}
