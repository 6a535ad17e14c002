/*
 * Compares internal-dose results of two data sets labelled OR and NT, read from
 * CDados.listStrArquivoDados_DI. The constructor collects the distinct source-organ names from the
 * input lines and maps them to Portuguese names through semicolon-separated lookup lists. It fills
 * the source and target combo boxes, each with a random initial pick. Nothing is drawn until the
 * tables button sets bDesenhar; after that, every combo box or radio-button change calls
 * CriaTabelasEGraficos. That method maps the selected names back to English, fetches the OR and NT
 * series through MainWindow.ObterDados_DI, and fills two data grids and, once gridCharts is
 * visible, two charts; a separate button builds a BSC tissue table comparing OR and NT counts.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

using ArquivosDeDados;
using QualaLor;
using System.Globalization;
using System.Windows.Media;
using System.Linq;

namespace BABY
{
	public partial class DosimetriaInterna_OR_NT : Window
	{
		/// <summary>
		/// Gates every redraw from the selection and radio-button handlers; it stays false until
		/// buttonTabelasCC_Click, so selections made while the window is being built do not draw
		/// anything.
		/// </summary>
		bool bDesenhar             = false;
		/// <summary>
		/// Set after a chart is saved as PNG and consumed once by gridCharts_LayoutUpdated.
		/// </summary>
		bool            bAtualizarLayout;
		/// <summary>
		/// iCCGrafico is the child index of the checked radio button in groupBoxGraficoCC and picks
		/// the series plotted in the first chart; the two type indices are positions in
		/// MainWindow.sortedListRotuloListaGraficos_EnumTipoGrafico.
		/// </summary>
		int             iCCGrafico,
		               iTipoGraficoCC,
		iTipoGraficoCV;
		EnumTipoGrafico enumTipoGraficoCC,
		enumTipoGraficoCV;
		
		/// <summary>
		/// Decimal separator of the current culture, passed to MainWindow.ObterDados_DI when the
		/// numeric output is read.
		/// </summary>
		string          strSeparador,
		strMCE;
		
		/// <summary>
		/// Lookup entries are split on CString.cPontoEVirgula: the first list is read as
		/// English;Portuguese, and the additional list uses field 0 as the English key and field 2
		/// as the Portuguese name.
		/// </summary>
		List<string>    listStrArquivoEntrada,
		                listStrNomesOrgaosInglesPortugues,
		listStrNomesOrgaosAdicionaisInglesInInglesOutPortugues;
		
		public DosimetriaInterna_OR_NT(string strMCE,
		                               List<string> listStrNomesOrgaosInglesPortugues,
		                               List<string> listStrNomesOrgaosAdicionaisInglesInInglesOutPortugues)
		{
			InitializeComponent();
			
			Width = 0.95 * SystemParameters.FullPrimaryScreenWidth;
			
			WindowStartupLocation = WindowStartupLocation.CenterScreen;

			this.strMCE = strMCE;
			
			strSeparador = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
			
			// These panels stay hidden until the user asks for tables or picks a chart series.
			stackPanelTabelas.Visibility   =
				gridCharts.Visibility       =
				groupBoxGraficoCC.Visibility     =
				stackPanelBSC.Visibility         = Visibility.Hidden;
			
			//Obtém os dados em arrays da classe ArquivosDeDados, com o arquivo de entrada
			listStrArquivoEntrada = CDados.listStrArquivoDados_DI;
			//Obtém o arquivo de referência em lista com os nomes dos órgãos fonte
			this.listStrNomesOrgaosInglesPortugues = listStrNomesOrgaosInglesPortugues;
			this.listStrNomesOrgaosAdicionaisInglesInInglesOutPortugues = listStrNomesOrgaosAdicionaisInglesInInglesOutPortugues;

			string strInicio = "INTERNAL EXPOSURE, SOURCE ORGAN:";
			
			List<string> listStrAuxiliar = new List<string>();
			string str;
			string[] strArray;

			string[] arrStrSegmentado;
			// For each line containing the marker, the text after the first colon, up to the
			// character before "BSC", becomes the organ name. For example, " LIVER BSC" yields "
			// LIVER" before normalisation by CString.StrComApenasUmEspaco. A marker line without
			// "BSC" after its colon makes IndexOf return -1 and Substring throw.
			for (int i = 0; i < listStrArquivoEntrada.Count; i++)
			{
				if (!String.IsNullOrEmpty(listStrArquivoEntrada[i]) && listStrArquivoEntrada[i].Contains(strInicio))
				{
					string strT = listStrArquivoEntrada[i];
					arrStrSegmentado = strT.Split(':');

					int iPos = arrStrSegmentado[1].IndexOf("BSC");
					str = CString.StrComApenasUmEspaco(arrStrSegmentado[1].Substring(0, iPos - 1));

					// Duplicate check: the inner loop stops at the first equal name and appends
					// only when the last entry is reached without a match. After an append, the
					// loop runs once more, meets the new entry and breaks. The result holds each
					// name once, in first-seen order.
					if (listStrAuxiliar.Count > 0)
					{
						for (int j = 0; j < listStrAuxiliar.Count; j++)
						{
							if (str.Equals(listStrAuxiliar[j]))
								break;

							if (j >= listStrAuxiliar.Count - 1)
								listStrAuxiliar.Add(str);
						}
					}
					else
						listStrAuxiliar.Add(str);
 				}
			}
			
			// Each distinct English name is mapped to Portuguese: the first exact match in the
			// main list supplies field 1. Only when no entry matches up to the last one is the
			// additional list searched, and a match there supplies field 2. Names found in neither
			// list are dropped from the source combo box.
			List<string> listStrNomesOrgaosComCorrespondenciaI = new List<string>();
			for (int i = 0; i < listStrAuxiliar.Count; i++)
			{
				for (int j = 0; j < this.listStrNomesOrgaosInglesPortugues.Count; j++)
				{
					strArray = this.listStrNomesOrgaosInglesPortugues[j].Split(CString.cPontoEVirgula);

					if (strArray[0].Equals(listStrAuxiliar[i]))
					{
						listStrNomesOrgaosComCorrespondenciaI.Add(strArray[1]);
						break;
					}
					else
					{
						// verifica nomes compostos
						if (j == this.listStrNomesOrgaosInglesPortugues.Count - 1)
						{
							for (int k = 0; k < this.listStrNomesOrgaosAdicionaisInglesInInglesOutPortugues.Count; k++)
							{
								strArray = this.listStrNomesOrgaosAdicionaisInglesInInglesOutPortugues[k].Split(CString.cPontoEVirgula);

								if (strArray[0].Equals(listStrAuxiliar[i]))
								{
									listStrNomesOrgaosComCorrespondenciaI.Add(strArray[2]);
									break;
								}
							}
						}
					}
				}
			}
			
			// Sorting fixes the display order; CriaTabelasEGraficos later maps the selected text
			// back, so order here does not affect lookups.
			listStrNomesOrgaosComCorrespondenciaI.Sort();
			comboBoxOrgaosFontes.ItemsSource = listStrNomesOrgaosComCorrespondenciaI;
			
			// Starts with a random source organ; indexing Items assumes the list received at least
			// one name.
			comboBoxOrgaosFontes.Text = comboBoxOrgaosFontes.Items[CGNA.randNativo.Next(0, comboBoxOrgaosFontes.Items.Count)] as string;
			
			List<string> listStrNomesOrgaosComCorrespondenciaII = new List<string>();
			// Targets are the Portuguese names of every main-list entry except the last three; for
			// example, 40 entries give 37 target organs.
			for (int i = 0; i < this.listStrNomesOrgaosInglesPortugues.Count - 3; i++)
			{	
			   strArray = this.listStrNomesOrgaosInglesPortugues[i].Split(CString.cPontoEVirgula);
			   listStrNomesOrgaosComCorrespondenciaII.Add(strArray[1]);
			}

			listStrNomesOrgaosComCorrespondenciaII.Sort();
			
			comboBoxOrgaosALvos.ItemsSource = listStrNomesOrgaosComCorrespondenciaII;
		
			comboBoxOrgaosALvos.Text = comboBoxOrgaosALvos.Items[CGNA.randNativo.Next(0, comboBoxOrgaosALvos.Items.Count)] as string;

			// Initial chart state: first series, type index 3 for both charts, and ScatterSpline
			// for both enum values.
			iCCGrafico = 0;
			iTipoGraficoCC = iTipoGraficoCV = 3;
			enumTipoGraficoCC = EnumTipoGrafico.ScatterSpline;
			enumTipoGraficoCV = EnumTipoGrafico.ScatterSpline;
		}
		
		/// <summary>
		/// The menu item's Tag selects the action: 0 saves the first chart grid as PNG, 1 saves the
		/// second, any other value closes this window, and 3 also shuts the application down. A
		/// Button sender instead goes through CControles.FechaJanelasSecundariaEPrincipalWPF.
		/// </summary>
		void menuItemContextMenu_Click(object sender, RoutedEventArgs e)
		{
			if (sender is MenuItem)
			{
				MenuItem menuItem = sender as MenuItem;
				int      i = Convert.ToInt32(menuItem.Tag);
				
				if (i < 2)
				{
					if (i == 0)
						CIO.SalvaImagemDeControlePNG(gridChartCompleto_CC);
					else
						CIO.SalvaImagemDeControlePNG(gridChartCompleto_CV);
					
					bAtualizarLayout = true;
				}
				else
				{
					Close();
					
					if (i == 3)
						Application.Current.Shutdown();
				}
			}
			else
				if (sender is Button)
				CControles.FechaJanelasSecundariaEPrincipalWPF(this);
		}
		
		/// <summary>
		/// Toggling WindowState to Maximized and back to Normal forces a fresh layout after a save.
		/// The flag is cleared first so that the LayoutUpdated events raised by the toggle do not
		/// repeat it.
		/// </summary>
		void gridCharts_LayoutUpdated(object sender, EventArgs e)
		{
			if(bDesenhar && bAtualizarLayout)
			{
				bAtualizarLayout = false;
				WindowState      = WindowState.Maximized;
				WindowState      = WindowState.Normal;
			}
		}
		
		void comboBoxOrgaoFonte_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			if(bDesenhar)
				CriaTabelasEGraficos(iTipoGraficoCC, iTipoGraficoCV, iCCGrafico, strMCE);
		}

		void comboBoxOrgaoAlvo_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			if(bDesenhar)
				CriaTabelasEGraficos(iTipoGraficoCC, iTipoGraficoCV, iCCGrafico, strMCE);
		}
		
		/// <summary>
		/// Enables drawing and draws immediately; the BSC panel is shown only after this first
		/// draw.
		/// </summary>
		void buttonTabelasCC_Click(object sender, RoutedEventArgs e)
		{
			if (groupBoxGraficoCC.Visibility == Visibility.Hidden)
				groupBoxGraficoCC.Visibility = Visibility.Visible;
			
			bDesenhar = true;
			
			CriaTabelasEGraficos(iTipoGraficoCC, iTipoGraficoCV, iCCGrafico, strMCE);
			
			if (stackPanelBSC.Visibility == Visibility.Hidden)
				stackPanelBSC.Visibility = Visibility.Visible;
		}

		/// <summary>
		/// The index is the position among all children of the group box's Grid, not just its radio
		/// buttons. CriaTabelasEGraficos reuses it to read the same child's label for the Y axis.
		/// The null check on gridCharts guards against Checked firing before that element is
		/// available. The first selection also makes the charts visible.
		/// </summary>
		void radioButtonGraficoCC_Checked(object sender, RoutedEventArgs e)
		{
			RadioButton radioButton = sender as RadioButton;

			if (radioButton.IsChecked == true)
			{
				Grid grid = groupBoxGraficoCC.Content as Grid;

				for (int i = 0; i < grid.Children.Count; i++)
				{
					if (radioButton == grid.Children[i] as RadioButton)
					{
						iCCGrafico = i;

						if (gridCharts != null)
						{
							if (gridCharts.Visibility == Visibility.Hidden)
								gridCharts.Visibility = Visibility.Visible;

							if (gridCharts.Visibility == Visibility.Visible && bDesenhar)
								CriaTabelasEGraficos(iTipoGraficoCC, iTipoGraficoCV, iCCGrafico, strMCE);
						}

						break;
					}
				}
			}
		}
		
		/// <summary>
		/// Fetches BSC tissue counts once for the "_OR_" set and once for the "_NT_" set. Because
		/// both are sorted lists, equal keys at every index means identical tissue sets. Each
		/// tissue is merged into an [OR, NT] pair, and any exception is reported in a message box
		/// instead of leaving the table half built.
		/// </summary>
		void buttonTabelaBSC_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				// OR
				string strOR = "_OR_";
				string strNT = "_NT_";
				string strBSC = "BSC";
				string strBSC_THICKNESS = "BSC THICKNESS";
				
				SortedList<string, int> sortedListBSC3 = MainWindow.ObterDadosBSC_DI(listStrArquivoEntrada, listStrNomesOrgaosInglesPortugues, strOR,
				                                                                     strBSC, strBSC_THICKNESS, CString.cPontoEVirgula);
				// NT
				SortedList<string, int> sortedListBSC4 = MainWindow.ObterDadosBSC_DI(listStrArquivoEntrada, listStrNomesOrgaosInglesPortugues, strNT,
				                                                                     "BSC", "BSC THICKNESS", CString.cPontoEVirgula);

				// BSC3 e BCS4 devem ter a mesma dimensão
				if (sortedListBSC3.Count != sortedListBSC4.Count)
					throw new Exception("As listas com os tecidos BSC devem ter a mesma dimensão!!!");

				SortedList<string, int[]> sortedListBSC3Comparar4 = new SortedList<string, int[]>();
				for (int i = 0; i < sortedListBSC3.Count; i++)
				{
					if(!sortedListBSC3.Keys[i].Equals(sortedListBSC4.Keys[i]))
						throw new Exception("Problemas com os nomes em português dos tecidos BSC!!!");
						
					sortedListBSC3Comparar4.Add(sortedListBSC3.Keys[i], new int[] { sortedListBSC3.Values[i], sortedListBSC4.Values[i] });
				}

				if (dataGridSaidaBSC3.ItemsSource != null)
					dataGridSaidaBSC3.ItemsSource = null;

				dataGridSaidaBSC3.ItemsSource = PreencheTabela(sortedListBSC3Comparar4);
			}
			catch (Exception exc)
			{
				MessageBox.Show(exc.Message);
			}
		}
		
		/// <summary>
		/// The child position maps by index onto the Values of
		/// MainWindow.sortedListRotuloListaGraficos_EnumTipoGrafico, so the radio buttons in
		/// gridTipoGraficoCC must be ordered like that list.
		/// </summary>
		void radioButtonTipoGraficoCC_Checked(object sender, RoutedEventArgs e)
		{
			RadioButton radioButton = sender as RadioButton;

			if (radioButton.IsChecked == true)
			{
				for (int i = 0; i < gridTipoGraficoCC.Children.Count; i++)
				{
					if (radioButton == gridTipoGraficoCC.Children[i] as RadioButton)
					{
						iTipoGraficoCC = i;
						enumTipoGraficoCC = MainWindow.sortedListRotuloListaGraficos_EnumTipoGrafico.Values[i];
						
						if (bDesenhar)
							CriaTabelasEGraficos(iTipoGraficoCC, iTipoGraficoCV, iCCGrafico, strMCE);
						
						break;
					}
				}
			}
		}

		/// <summary>
		/// Same as the first chart-type handler, but it does nothing while the shared chart-type
		/// list is still null.
		/// </summary>
		void radioButtonTipoGraficoCV_Checked(object sender, RoutedEventArgs e)
		{
			RadioButton radioButton = sender as RadioButton;

			if (radioButton.IsChecked == true)
			{
				if (MainWindow.sortedListRotuloListaGraficos_EnumTipoGrafico != null)
				{
					for (int i = 0; i < gridTipoGraficoCV.Children.Count; i++)
					{
						if (radioButton == gridTipoGraficoCV.Children[i] as RadioButton)
						{
							iTipoGraficoCV    = i;
							enumTipoGraficoCV = MainWindow.sortedListRotuloListaGraficos_EnumTipoGrafico.Values[i];

							if (bDesenhar)
								CriaTabelasEGraficos(iTipoGraficoCC, iTipoGraficoCV, iCCGrafico, strMCE);

							break;
						}
					}
				}
			}
		}
		
		/// <summary>
		/// The source name is found in the main list by removing ";" plus the Portuguese name from
		/// the matching entry with CString.StrSubtracao. A match in the additional list overrides
		/// it with field 0. The target is looked up only in the main list, and either name stays
		/// null if nothing matches.
		/// </summary>
		void CriaTabelasEGraficos(int iTipoGrafCC, int iTipoGrafCV, int iCC, string strMCEAtual)
		{
			// OR
			string strOrgaoFonte = null;
			string strOrgaoFonteAtual = comboBoxOrgaosFontes.SelectedValue as string;
			for (int i = 0; i < listStrNomesOrgaosInglesPortugues.Count; i++)
			{
				// Matches the whole Portuguese field of the entry; the first hit wins.
				if (listStrNomesOrgaosInglesPortugues[i].Split(CString.cPontoEVirgula)[1].Equals(strOrgaoFonteAtual))
				{
					strOrgaoFonte = CString.StrSubtracao(listStrNomesOrgaosInglesPortugues[i], ";" + strOrgaoFonteAtual); 
					
					break;
				}
			}

			// nomes compostos
			for (int i = 0; i < listStrNomesOrgaosAdicionaisInglesInInglesOutPortugues.Count; i++)
			{
				string[] strArray = listStrNomesOrgaosAdicionaisInglesInInglesOutPortugues[i].Split(CString.cPontoEVirgula);

				if (strArray[2].Equals(strOrgaoFonteAtual))
				{
					strOrgaoFonte = strArray[0];
					break;
				}
			}
			
			// NT
			string strOrgaoAlvo = null;
			string strOrgaoAlvoAtual = comboBoxOrgaosALvos.SelectedValue as string;
			for (int i = 0; i < listStrNomesOrgaosInglesPortugues.Count; i++)
			{
				if (listStrNomesOrgaosInglesPortugues[i].Split(CString.cPontoEVirgula)[1].Equals(strOrgaoAlvoAtual))
				{
					strOrgaoAlvo = CString.StrSubtracao(listStrNomesOrgaosInglesPortugues[i], ";" + strOrgaoAlvoAtual);
					break;
				}
			}

			// These labels select the data set in ObterDados_DI and also serve as the legend names
			// of both charts.
			string strOR             = "OR";
			string strNT             = "NT";

			// obtém o dicionário com os dados de saída para o órgão fonte
			SortedList<double, double[]> slOrFonte = MainWindow.ObterDados_DI(listStrArquivoEntrada, strOR, strOrgaoFonte, strOrgaoAlvo, strMCE, strSeparador);
			// obtém o dicionário cos dados de saída para o órgão alvo
			SortedList<double, double[]> slOrAlvo = MainWindow.ObterDados_DI(listStrArquivoEntrada, strNT, strOrgaoFonte, strOrgaoAlvo, strMCE, strSeparador);
			
			if (stackPanelTabelas.Visibility == Visibility.Hidden)
				stackPanelTabelas.Visibility = Visibility.Visible;
			
			// OR		
			textBlockTabelaOR.Text = String.Format("{0}_OR: {1} \u2192 {2}", strMCE, strOrgaoFonteAtual, strOrgaoAlvoAtual);
			
			// Clearing ItemsSource before assigning the new list forces the grid to rebind even
			// when the new rows look the same.
			if(dataGridSaida6OR.ItemsSource != null)
				dataGridSaida6OR.ItemsSource = null;
			
			dataGridSaida6OR.ItemsSource = MainWindow.PreencheTabela(slOrFonte);

			// NT
			textBlockTabelaNT.Text = String.Format("{0}_NT: {1} \u2192 {2}", strMCE, strOrgaoFonteAtual, strOrgaoAlvoAtual);
			
			if(dataGridSaida6NT.ItemsSource != null)
				dataGridSaida6NT.ItemsSource = null;
			
			dataGridSaida6NT.ItemsSource = MainWindow.PreencheTabela(slOrAlvo);
			
			// Charts are built only after a series radio button has made gridCharts visible; the
			// tables above are always refreshed.
			if (gridCharts.Visibility == Visibility.Visible)
			{
				// OR, NT
                                  PointCollection coletPointOrFonte = CGraficos.ColecaoPontosGrafico(iCC, slOrFonte);

								  PointCollection coletPointOrAlvo = CGraficos.ColecaoPontosGrafico(iCC, slOrAlvo);

								  textBlockTituloCC.Text = String.Format("MCE: {0}; Fonte: {1} \u2192 Alvo: {2}", strMCEAtual, strOrgaoFonteAtual, strOrgaoAlvoAtual);

								  string strEixoYCC = string.Empty;
								  // Takes the Y-axis label from the Content of the radio button at
								  // index iCC.
								  Grid gridL = groupBoxGraficoCC.Content as Grid;

								  for (int i = 0; i < gridL.Children.Count; i++)
								  {
								  	if (iCC == i)
								  	{
								  		strEixoYCC = (gridL.Children[i] as RadioButton).Content as string;
								  		break;
								  	}
								  }
								  
								  string strEixoXCC = "Energia (keV)";

								  // First chart: OR and NT series of the chosen column, plotted
								  // against energy, with the type taken from enumTipoGraficoCC.
								  MainWindow.CriaEExibeEmGridC1Chart(gridChartCC, coletPointOrFonte, coletPointOrAlvo, new CSzs2D(strEixoXCC, strEixoYCC),
								                                  new CSzs2D(strOR, strNT), EnumTemasMicrosoft.PurpleThermometer, enumTipoGraficoCC);

								  // OR, NT
				                  coletPointOrFonte= CGraficos.ColecaoPontosGrafico(4, slOrFonte);

				                  coletPointOrAlvo = CGraficos.ColecaoPontosGrafico(4, slOrAlvo);
								  
								  textBlockTituloCV.Text = String.Format("MCE: {0}; Fonte: {1} \u2192 Alvo: {2}", strMCEAtual, strOrgaoFonteAtual, strOrgaoAlvoAtual);

								  // coeficiente de variância
								  strEixoYCC = "Coeficiente de Variância (%)";

								  // The second chart always plots index 4 of each series, whatever
								  // iCC is, using its own type enumTipoGraficoCV and a different
								  // theme.
								  MainWindow.CriaEExibeEmGridC1Chart(gridChartCV, coletPointOrFonte, coletPointOrAlvo, new CSzs2D(strEixoXCC, strEixoYCC),
								                                  		new CSzs2D(strOR, strNT), EnumTemasMicrosoft.Splash, enumTipoGraficoCV);
			}
		}

		/// <summary>
		/// Builds the BSC table: a header row first, then one row per tissue in key order. Each row
		/// holds the tissue name, the OR count, the NT count and CEstatistica.ErroRelativo(NT, OR)
		/// formatted with three decimals in the current culture; for example, 2.5 is shown as
		/// "2.500".
		/// </summary>
		List<CLinha4> PreencheTabela(SortedList<string, int[]> sortedListDadosTabela4)
		{
			List<CLinha4> listTabela4 = new List<CLinha4>();

			listTabela4.Add(new CLinha4() { Str1 = "TECIDOS", Str2 = "NVOXELS OR", Str3 = "NVOXELS NT", Str4 = "ER_NT_OR(%)" });

			for (int i = 0; i < sortedListDadosTabela4.Count; i++)
			{
				string strMed1, strMed2, strErroRelativo;

				string strKey = sortedListDadosTabela4.Keys[i];
				double dMed1 = sortedListDadosTabela4.Values[i][0];
				double dMed2 = sortedListDadosTabela4.Values[i][1];

				strMed1 = dMed1.ToString();
				strMed2 = dMed2.ToString();
				
				double dErroRelativo = CEstatistica.ErroRelativo(dMed2, dMed1);
				
				strErroRelativo = dErroRelativo.ToString("F3");

				listTabela4.Add(new CLinha4() { Str1 = strKey, Str2 = strMed1, Str3 = strMed2, Str4 = strErroRelativo });
			}

			return listTabela4;
		}
    }
}
