/*
 * Loads a text resource of energy spectra and lists every line containing "IPEM/SR78" as a
 * numbered choice. When one is selected, it parses that spectrum's rows of energies and cumulative
 * values into points whose third coordinate is each point's rise in cumulative value. Those points
 * fill a three-column table. When the show button is pressed, they also feed two line charts, one
 * for the cumulative distribution and one for the density. Both charts read the
 * colecao3dEnergiaFdaFdp field, which only the selection handler fills; that handler is also the
 * only place the show button gets enabled.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Media3D;

using System.Drawing;

using ArquivosDeDados;

namespace QualaLor
{
	/// <summary>
	/// Interaction logic for EspectrosRXWPF.xaml
	/// </summary>
	public partial class EspectrosRXWPF : Window
	{
		#region Field
		bool bDesenhar = false;

		/// <summary>
		/// One format per point coordinate, in the order passed to CTabelaMista.PreencheTabela3.
		/// </summary>
		readonly string[]
			strsFormatosNumericos = new string[]
			{
				CStringMistas.StrFn(5),
				CStringMistas.StrFn(5),
				CStringMistas.StrFn(5)
			};

		/// <summary>
		/// Resource lines split on '\n'; the combo list and every parsed table come from this list,
		/// so the search below depends on its line order.
		/// </summary>
		readonly List<string> strsListaArquivoEntrada;

		/// <summary>
		/// Rebuilt on every selection and read by AdicionaCharts.
		/// </summary>
		CPoint3DCollection colecao3dEnergiaFdaFdp;

		/// <summary>
		/// Both rectangles have width fMinXY from AjustaRects3D; FDP height is 0.01 or 0.02 and FDA
		/// height is 0.2, and each goes to CUtilitarios.AjustaLimitesGraficos.
		/// </summary>
		Rect retMinXYIntervaloXYFDP;
		Rect retMinXYIntervaloXYFDA;
		#endregion

		#region Constructors
		public EspectrosRXWPF()
		{
			InitializeComponent();

			{
				string strTitulo, strAbcissas;
				strTitulo = "Energia (MeV)";

				strAbcissas = "Função de Distribuição Acumulada";

				chartFDA.Title = strAbcissas;
				chartFDA.Xmin = 0;
				chartFDA.Ymin = 0;
				chartFDA.Ymax = 1;
				chartFDA.XLabel = strTitulo;
				chartFDA.YLabel = "FDA";

				strAbcissas = "Função Densidade de Probabilidade";

				chartFDP.Title = strAbcissas;
				chartFDP.Xmin = 0;
				chartFDP.Ymin = 0;
				chartFDP.XLabel = strTitulo;
				chartFDP.YLabel = "FDP";
			}

			strsListaArquivoEntrada = CStringWF.ToListString(QualaLor.Properties.Resources.SR78_IPEM, '\n');

			int nCnt = 0;

			string strCheck;
			strCheck = "IPEM/SR78";

			List<string> listaStr = new List<string>();

			for (int i = 0; i < strsListaArquivoEntrada.Count; i++)
			{
				if (strsListaArquivoEntrada[i].Contains(strCheck))
				{
					// The selection handler reads the number back with Substring(0, 2), so this
					// numbering relies on fewer than 100 matches; e.g. the third match becomes "03
					// - ...".
					listaStr.Add(string.Format("{0} - {1}",(++nCnt).ToString("D2"), strsListaArquivoEntrada[i]));
				}
			}

			comboBoxEspectros.ItemsSource = listaStr;

			int nEscolha;
			// If no line matches, listaStr is empty and listaStr[0] throws.
			nEscolha = RandomGenerator.randNativo.Next(0, listaStr.Count);
			comboBoxEspectros.Text = listaStr[nEscolha];

			this.ContextMenu = CControlesWPF.AdicionaMenuDeContextoWPF_Pt
			(
				new bool[]{ true, true, true, true, true },
				MenuItemContextMenu_Click
			);
		}

		public EspectrosRXWPF(ImageSource icone) : this()
		{
			this.Icon = icone;
		}

		public EspectrosRXWPF(Bitmap bmpIcone) : this(CBitmap.ToImageSource(bmpIcone))
		{
		}
		#endregion

		#region Callbacks
		void MenuItemContextMenu_Click(object sender, RoutedEventArgs e)
		{
			if (sender is MenuItem) 
			{
				CControlesMistos.MenuMisto(grupoGraficos,this,sender);

				if(!bDesenhar) bDesenhar = true;

                // After the menu action, the window width is set from its rendered width plus a
                // random amount drawn between -1 and 1, so the window is resized slightly.
                this.Width = this.ActualWidth + RandomGenerator.SorteiaRealEntre(new System.Windows.Point(-1,1));
            }
        }

		private void ComboBoxEspectros_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			// Hides the charts so they do not keep showing the previous spectrum; Button_Click
			// with tag 0 shows them again.
			if (grupoGraficos.Visibility == Visibility.Visible)
			{
				grupoGraficos.Visibility= Visibility.Hidden;
			}

			string strItem_I, strItem_D, strAux;
			strItem_I = comboBoxEspectros.SelectedItem.ToString();

			// Item number from the "NN - " prefix, compared below with the header line's first
			// token to pick the right block when the identifier occurs more than once.
			int nEscolha = CConverteMistas.ToInt
			(
				strItem_I.Substring(0, 2)
			);

			string[] strs = CStringMistas.StrComApenasUmEspaco(strItem_I).Split(CStringMistas.cEspacoBranco);
			// The last whitespace-separated token of the item is the identifier searched for in
			// the resource lines.
			strItem_D = strs[strs.Length - 1];

			SortedList<string, string> dictParaTabela = new SortedList<string, string>();

			for (int i = 0; i < strsListaArquivoEntrada.Count; i++)
			{
				strAux = strsListaArquivoEntrada[i];
				if (strAux.Contains(strItem_D))
				{
					// The line before a match is a header: first token the block number, second
					// token nDim_C.
					strs = CStringMistas.StrComApenasUmEspaco(strsListaArquivoEntrada[i - 1]).Split(CStringMistas.cEspacoBranco);
					
					if (System.Convert.ToInt32(strs[0]) == nEscolha)
					{
						int nDim_C = System.Convert.ToInt32(strs[1]);
						// Each of the nDim_C / 10 steps reads a line of energies and the line of
						// cumulative values after it; nDim_C = 40 reads lines i+1 to i+8, and
						// integer division drops a remainder, so 45 also gives 4.
						int nNumeroLinhas = nDim_C / 10;

						for (int l = 0; l < nNumeroLinhas; l++)
						{
							// Points become commas to suit nfiVirgula below; a repeated energy
							// line makes SortedList.Add throw, and rows are later read in the
							// list's key order rather than file order.
							dictParaTabela.Add
							(
								CStringMistas.StrComApenasUmEspaco(strsListaArquivoEntrada[i + 1 + 2 * l]).Replace(CStringMistas.cPonto, CStringMistas.cVirgula),
							    CStringMistas.StrComApenasUmEspaco(strsListaArquivoEntrada[i + 1 + 2 * l + 1].Replace(CStringMistas.cPonto, CStringMistas.cVirgula))
							);
						}

						// Stops at the first block whose number matches.
						break;
					}
				}
			}


			colecao3dEnergiaFdaFdp = new CPoint3DCollection();

			string[] strsCheckValores;
			string[] strsCheckValoresBaixos;

			int nCnt;
			nCnt = 0;

			double fA, fP, fDifP;

			System.Globalization.NumberFormatInfo nfiVirgula = new System.Globalization.NumberFormatInfo
			{
				NumberDecimalSeparator = CStringMistas.cVirgula.ToString(),
				NumberGroupSeparator = CStringMistas.cPonto.ToString()
			};

			for (int j = 0; j < dictParaTabela.Count; j++)
			{
				strsCheckValores = dictParaTabela.Keys[j].Split(CStringMistas.cEspacoBranco);
				// Token i of the energy line pairs with token i of the cumulative line, so both
				// lines need the same token count.
				strsCheckValoresBaixos = dictParaTabela.Values[j].Split(CStringMistas.cEspacoBranco);

				for (int i = 0; i < strsCheckValores.Length; i++)
				{
					fA = System.Convert.ToSingle(strsCheckValores[i], nfiVirgula);
					fP = System.Convert.ToSingle(strsCheckValoresBaixos[i], nfiVirgula);

					// Z is the rise from the previous point's cumulative value, counted across row
					// boundaries through nCnt; the first point uses its own value. E.g. Y values
					// 0.10 then 0.25 give Z 0.10 then 0.15.
					if (j == 0 && i == 0)
						fDifP = fP;
					else
						fDifP = fP - colecao3dEnergiaFdaFdp[nCnt - 1].Y;

					//Energia: X , FDA: Y , FDP: Z
					colecao3dEnergiaFdaFdp.Add(new Point3D(fA, fP, fDifP));

					nCnt++;
				}
			}



			if (dataGridEntrada3.ItemsSource != null)
			{
				dataGridEntrada3.ItemsSource = null;
			}

			dataGridEntrada3.ItemsSource = CTabelaMista.PreencheTabela3
			(
				strsFormatosNumericos,
				colecao3dEnergiaFdaFdp
			);

			// The show button stays disabled until a spectrum has been parsed, since drawing reads
			// colecao3dEnergiaFdaFdp.
			if (!buttonMostrar.IsEnabled)
				buttonMostrar.IsEnabled = true;
		}
		#endregion

		#region Métodos
		private void Button_Click(object sender, RoutedEventArgs e)
		{
			if (!bDesenhar) bDesenhar = true;

			Button btn = sender as Button;

			// Tag 0 draws and shows the charts, tag 1 prints the chart group as an image, and any
			// other tag does nothing.
			int nTag = CConverteWPF.ToInt(btn.Tag);

			if (nTag == 0)
			{
				{
					// AdicionaCharts clears each chart's data before adding, so the second pass
					// replaces the series rather than stacking them.
					for (int i = 0; i < 2; i++)
						AdicionaCharts(colecao3dEnergiaFdaFdp);
				}

				if (!buttonImprimir.IsEnabled)
					buttonImprimir.IsEnabled = true;

				if (grupoGraficos.Visibility == Visibility.Hidden)
				{
					grupoGraficos.Visibility = Visibility.Visible;
				}
			}
			else if (nTag == 1)
				CForm.ImprimeImagemDeControle(grupoGraficos);
			else
			{ }
		}

		private void Window_Closing(object sender, CancelEventArgs e)
		{
			if(viewboxFDA!= null)
				viewboxFDA = null;

			if (viewboxFDP != null)
				viewboxFDP = null;
		}

		/// <summary>
		/// Width starts at 0.02 and becomes 0.03 when Maximo(true) / 0.02 exceeds 4 (a maximum of
		/// 0.1 gives 5). The FDP height starts at 0.01 and doubles when Maximo(false) / 0.01
		/// exceeds 4. Both rectangles share the width, which comes from the FDP projection.
		/// </summary>
		void AjustaRects3D(CPointCollection colecaoPtr2dXYFDP)
		{
			double fMinXY;
			double fMaxXY;

			fMinXY = 0.02;

			int nDivisoes;
			nDivisoes = (int)(colecaoPtr2dXYFDP.Maximo(true) / fMinXY);
			if (nDivisoes > 4)
			{
				fMinXY = 0.03;
			}

			fMaxXY = 0.2;
			retMinXYIntervaloXYFDA = new Rect(0, 0, fMinXY, fMaxXY);

			fMaxXY = 0.01;
			nDivisoes = (int)(colecaoPtr2dXYFDP.Maximo(false) / fMaxXY);
			if (nDivisoes > 4)
			{
				fMaxXY *= 2;
			}

			retMinXYIntervaloXYFDP = new Rect(0, 0, fMinXY, fMaxXY);
		}

		/// <summary>
		/// Points come from the field colecao3dEnergiaFdaFdp; the parameter only supplies the
		/// count, so it must not hold more points than the field.
		/// </summary>
		void AdicionaCharts(CPoint3DCollection colecaoPtr3dXY1Y2)
		{
			int nLen;
			nLen = colecaoPtr3dXY1Y2.Count;

			// Two 2D projections of the stored points: Colunas against Linhas for the cumulative
			// chart, Colunas against Fatias for the density chart.
			CPointCollection colecaoPtr2dXYFDA = colecao3dEnergiaFdaFdp.ToCPointCollection(EnumNomesDimensoesFantoma.Colunas, EnumNomesDimensoesFantoma.Linhas);
			CPointCollection colecaoPtr2dXYFDP = colecao3dEnergiaFdaFdp.ToCPointCollection(EnumNomesDimensoesFantoma.Colunas, EnumNomesDimensoesFantoma.Fatias);

			// The rectangles must be set before AjustaLimitesGraficos reads them below.
			AjustaRects3D(colecaoPtr2dXYFDP);

			DataSeriesUserControlXuGrafico2D serie = new DataSeriesUserControlXuGrafico2D()
			{
				LineColor = System.Windows.Media.Brushes.Blue,
				LineThickness = 3
			};

			for (int i = 0; i < nLen; i++)
				serie.LineSeries.Points.Add(colecaoPtr2dXYFDA[i]);

			{
				Point4D ptr4dLinha;
				ptr4dLinha = new Point4D(20, 15, 5, 15);

				System.Drawing.Point i2LinhaCorte;
				i2LinhaCorte = new System.Drawing.Point(2, 2);

				ChartAxisTitles szs2DCortes;
				// Both charts get the same Point4D line; only the titles differ, built with StrFn
				// from (2, 2) here and (2, 3) for the density chart.
				szs2DCortes = new ChartAxisTitles(CStringMistas.StrFn(i2LinhaCorte.X), CStringMistas.StrFn(i2LinhaCorte.Y));

				CUtilitarios.AjustaLimitesGraficos
				(
					i2LinhaCorte,
					retMinXYIntervaloXYFDA,
					colecaoPtr2dXYFDA,
					ref chartFDA
				);

				// Clearing first means each call leaves one series per chart.
				if (chartFDA.ControlDataCollection.DataList.Count > 0)
					chartFDA.ControlDataCollection.DataList.Clear();

				chartFDA.ControlDataCollection.DataList.Add(serie);

				chartFDA.ControlDataCollection.AddLine
				(
					ptr4dLinha,
					szs2DCortes
				);

				i2LinhaCorte = new System.Drawing.Point(2, 3);
				szs2DCortes = new ChartAxisTitles(CStringMistas.StrFn(i2LinhaCorte.X), CStringMistas.StrFn(i2LinhaCorte.Y));

				serie = new DataSeriesUserControlXuGrafico2D()
				{
					LineColor = System.Windows.Media.Brushes.Red,
					LineThickness = 3
				};

				for (int i = 0; i < nLen; i++)
					serie.LineSeries.Points.Add(colecaoPtr2dXYFDP[i]);

				CUtilitarios.AjustaLimitesGraficos
				(
					i2LinhaCorte,
					retMinXYIntervaloXYFDP,
					colecaoPtr2dXYFDP,
					ref chartFDP
				);

				if (chartFDP.ControlDataCollection.DataList.Count > 0)
					chartFDP.ControlDataCollection.DataList.Clear();

				chartFDP.ControlDataCollection.DataList.Add(serie);

				chartFDP.ControlDataCollection.AddLine
				(
					ptr4dLinha,
					szs2DCortes
				);
			}
		}
		#endregion
	}
}
