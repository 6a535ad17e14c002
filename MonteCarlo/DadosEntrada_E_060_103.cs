/*
 * Window that lets the user pick an exam and a filtration, then scans the lines of a data file for
 * result blocks keyed by phantom, exam and projection numbers, and reads the tube potential and
 * effective dose per INAK from each block. Picking an exam fills the filtration list, picking a
 * filtration shows Calcular, and Calcular builds the search keys, selects the matching blocks and
 * extracts four potential-to-dose lists. These lists are one per phantom (female, male) and per
 * ICRP tag (60, 103). From them it fills the grid, writes the information label and clicks the
 * chart button. The shared flag bDesenhar turns on after the first calculation; from then on,
 * changing either selection recalculates and redraws by itself. The calculation fields
 * strNumeroExameSelecionado, strValorFiltroComPonto and vtColecaoPtr2dGraficos are written by the
 * handlers and read by later steps, so that order of events is needed.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting; // Chart...

using System.Windows.Media.Media3D; // Point4D
using QualaLor;
using Legend = System.Windows.Forms.DataVisualization.Charting.Legend;


namespace MonteCarlo
{
	public class DadosEntrada_E_060_103: CForm
	{
		/// <summary>
		/// Start of every search key, which is this prefix plus phantom number plus exam number
		/// plus, for full keys, the projection number; Tórax for the female phantom gives "Chave: "
		/// + "1" + "15" + "2" = "Chave: 1152".
		/// </summary>
		readonly string strChavePrefixo    = "Chave: ";
		/// <summary>
		/// Marks a spectrum line; after runs of spaces are collapsed, token 3 is read as the
		/// potential and token 5 as the filtration.
		/// </summary>
		readonly string strChaveLinhaDoEspectro = "SPECTRUM NO.";
		/// <summary>
		/// Marks the effective-dose line, whose value is taken as the fifth token from the end.
		/// </summary>
		readonly string strChaveDoseEfetiva = "EFFECTIVE";
		/// <summary>
		/// Marks the last line of every data block; all block scans stop on it.
		/// </summary>
		readonly string strChaveFimDeBlocoDados = "RISK OF CANCER MORTALITY:";
		/// <summary>
		/// A block belongs to one ICRP set only when its start line holds both the full key and
		/// this tag.
		/// </summary>
		readonly string strChaveICRP060 = "_060";
		readonly string strChaveICRP103 = "_103";
		/// <summary>
		/// Phantom numbers as (female, male); "1" and "3" are the keys of the two standing phantoms
		/// in sortedListFantomas_Numero_Nome.
		/// </summary>
		readonly CSzs2D szs2dNumero_FASH_MASH = new ( "1", "3");
		/// <summary>
		/// Masses and heights are kept as text with decimal commas and are only printed in the
		/// information label.
		/// </summary>
		readonly CSzs2D szs2dMassas_FASH_MASH = new ("60,037", "72,701");
		readonly CSzs2D szs2dAlturas_FASH_MASH= new ("162,5", "175,5");
		/// <summary>
		/// False until the first Calcular; afterwards the combo handlers trigger recalculation.
		/// </summary>
		bool bDesenhar = false;
		string strNomeExameSelecionado;
		string strNumeroExameSelecionado;
		/// <summary>
		/// The filtration as shown in the combo (comma) and as compared with the data file's
		/// spectrum token (dot).
		/// </summary>
		string strValorFiltroComPonto;
		string strValorFiltroComVirgula;
		/// <summary>
		/// Two curves filled by PreencheTabelasVisualizacaoEGraficos and read by the chart button:
		/// index 0 for ICRP 60, index 1 for ICRP 103.
		/// </summary>
		CPointCollection[] vtColecaoPtr2dGraficos;
		/// <summary>
		/// Code lookups below are done by index into these sorted lists, so their key order ("05",
		/// "15", "17"; "1" to "8") matters.
		/// </summary>
		readonly SortedList<string, string> sortedListExames_Numero_Nome;
		readonly SortedList<string, string> sortedListProjecoes_Numero_Nome;
		readonly SortedList<string, string> sortedListNumeros_Exame_Projecao;
		readonly SortedList<string, string> sortedListFantomas_Numero_Nome;
		CListString listStrNumerosFiltragem;
		
		readonly CListString listStrCabecalho;
		readonly CDados cdados = new CDados();
		/// <summary>
		/// All parsing in this class reads from this list of data file lines.
		/// </summary>
		readonly CListString listStrArquivoDeDados;
		#region DSgnrd VrbsMmbrs:Chart,GroupBoxXY_0,ButtonAtualizaGraficosCC,LblDXMenor,TxtBxDXMenor,LblDX,TxtBxDX,Dtgr,GroupBoxExames,CbBxExames,GroupBoxFiltragem,CbBxFiltragem,ButtonCalcular,LabelIformações
		private Chart chartV_CC;
		private GroupBox groupBoxXY0;
		private Button buttonAtualizaGraficosCC;
		private Label labelDXMenor;
		private TextBox textBoxDXMenor;
		private Label labelDX;
		private TextBox textBoxDX;
		private DataGrid dataGridSaida7;
		private GroupBox groupBoxExames;
		private ComboBox comboBoxExames;
		private GroupBox groupBoxFiltragem;
		private ComboBox comboBoxFiltragem;
		private Button buttonCalcular;
		private Label labelInformacoes;
		private System.ComponentModel.IContainer components = null;
		#endregion

		public DadosEntrada_E_060_103( Icon icone)
		{
			InitializeComponent();
			this.Icon = icone;
			// The context menu's first item is relabelled and its click saves the chart.
			ContextMenuStrip = CControlesWF.AdicionaMenuDeContexto_Pt( new []{ true, false, true, true, true, true}, MenuContextoToolStripMenuItem_Click);
			ContextMenuStrip.Items[0].Text = "Salvar o Gráfico Como...";
			
			listStrArquivoDeDados = cdados.listStrCDados_DE_WT;
			listStrCabecalho = new CListString();
			for ( int i = 0; i < 6; ++ i)
				if ( i == 0)
					listStrCabecalho.Add( "INFORMAÇÕES SOBRE AS INSTITUIÇÕES");
				else
					listStrCabecalho.Add( listStrArquivoDeDados[i]);

			sortedListProjecoes_Numero_Nome = new () { { 
				"1", "AP"}, { "2", "PA"}, { "3", "RLAT"}, { "4", "LLAT"}, { "5", "RPO"}, { "6", "LPO"}, { "7", "RAO"}, { "8", "LAO"}};
			sortedListFantomas_Numero_Nome = new () { { "1", "FASHSTA: Fantoma Adulto Feminino em Posição Ortostática"},
				{ "2", "FASHSUP: Fantoma Adulto Feminino em Posição Supina"},
				{ "3", "MASHSTA: Fantoma Adulto Masculino em Posição Ortostática"},
				{ "4", "MASHSUP: Fantoma Adulto Masculino em Posição Supina"}};
			// The exam combo lists the names in key order: Crânio, Tórax, Abdome.
			sortedListExames_Numero_Nome = new() { { "05", "Crânio"}, { "15", "Tórax"}, { "17", "Abdome"}};
			comboBoxExames.Items.Clear();
			for ( int i = 0; i < sortedListExames_Numero_Nome.Values.Count; ++i)
				comboBoxExames.Items.Add(sortedListExames_Numero_Nome.Values[i]);
			// Pairs exams with projections by index: "05" to "1" (AP), "15" to "2" (PA), "17" to
			// "1" (AP); reordering either list changes these pairs.
			sortedListNumeros_Exame_Projecao = new () { { 
				sortedListExames_Numero_Nome.Keys[0], sortedListProjecoes_Numero_Nome.Keys[0]}, {
				sortedListExames_Numero_Nome.Keys[1], sortedListProjecoes_Numero_Nome.Keys[1]}, {
				sortedListExames_Numero_Nome.Keys[2], sortedListProjecoes_Numero_Nome.Keys[0]}};
		}
		void MenuContextoToolStripMenuItem_Click( object sender,  EventArgs e)
		{
			SalvarImagemJanelaOuFechar( chartV_CC, EnumImageFormat.PNG, FormStartPosition.CenterScreen, sender);
		}
		void ComboBoxExames_SelectedIndexChanged( object sender,  EventArgs e)
		{
			if ( !string.IsNullOrEmpty( comboBoxExames.Text))
			{
				strNomeExameSelecionado = comboBoxExames.Text;
				// Gives an empty string if the name is not in the exam list.
				strNumeroExameSelecionado = ObtemNumeroExame( strNomeExameSelecionado);
				if ( !groupBoxFiltragem.Visible) groupBoxFiltragem.Visible = true;
				// The key here has no projection digit, e.g. "Chave: 115", so filtrations of every
				// block whose start line contains it are collected.
				listStrNumerosFiltragem = ObtemNumerosFiltragem( strChavePrefixo, szs2dNumero_FASH_MASH.STRColunas, strChaveLinhaDoEspectro, strNumeroExameSelecionado);
				comboBoxFiltragem.Items.Clear();
				for ( int i = 0; i < listStrNumerosFiltragem.Count; ++i)
					comboBoxFiltragem.Items.Add( CStringMistas.ToString( listStrNumerosFiltragem, i));
				// Once a first calculation has been made, a new exam is recalculated and redrawn
				// straight away when it offers the chosen filtration; otherwise a filtration must be
				// picked again before Calcular is offered.
				if ( bDesenhar)
					comboBoxFiltragem.SelectedIndex = comboBoxFiltragem.Items.IndexOf( strValorFiltroComVirgula);
				// When the previous filtration is not offered for the new exam, IndexOf gives -1,
				// nothing is selected and Calcular is hidden until a filtration is picked.
				if ( comboBoxFiltragem.SelectedIndex < 0) buttonCalcular.Visible = false;
			}
		}
		void ComboBoxFiltragem_SelectedIndexChanged( object sender,  EventArgs e)
		{
			if ( !string.IsNullOrEmpty( comboBoxFiltragem.Text))
			{
				strValorFiltroComVirgula = comboBoxFiltragem.Text;
				// ObtemDadosSelecionados compares the file's spectrum token with this dotted form.
				strValorFiltroComPonto = strValorFiltroComVirgula.Replace( CStringMistas.cVirgula, CStringMistas.cPonto);
				// The button is shown before PerformClick because Windows Forms ignores
				// PerformClick on a button that cannot be selected.
				if ( !buttonCalcular.Visible) buttonCalcular.Visible = true;
				if ( bDesenhar) buttonCalcular.PerformClick();
			}
		}
		void ButtonCalcular_Click( object sender,  EventArgs e)
		{
			
			// Gives the full female and male keys, e.g. "Chave: 1152" and "Chave: 3152" for Tórax.
			ObtemChavesProcura( strChavePrefixo, szs2dNumero_FASH_MASH, strNumeroExameSelecionado, sortedListNumeros_Exame_Projecao,
				out CSzs2D szs2dChave4_F_M);
			// Keeps only blocks of either phantom whose spectrum filtration equals the selected
			// one.
			CListString listStrDados = ObtemDadosSelecionados( strValorFiltroComPonto, strChaveLinhaDoEspectro, strChaveFimDeBlocoDados, szs2dChave4_F_M);
						   
			SortedList<double, double>[] vtSortedList_Potenciais_DosesEfetivas = new SortedList<double, double>[4];
			// Order is female 60, male 60, female 103, male 103, matching the F_060, M_060, F_103,
			// M_103 titles below.
			vtSortedList_Potenciais_DosesEfetivas[0] = ObtemVE( szs2dChave4_F_M.STRColunas, strChaveICRP060, strChaveLinhaDoEspectro, strChaveDoseEfetiva, strChaveFimDeBlocoDados, listStrDados);
			vtSortedList_Potenciais_DosesEfetivas[1] = ObtemVE( szs2dChave4_F_M.STRLinhas, strChaveICRP060, strChaveLinhaDoEspectro, strChaveDoseEfetiva, strChaveFimDeBlocoDados, listStrDados);
			vtSortedList_Potenciais_DosesEfetivas[2] = ObtemVE( szs2dChave4_F_M.STRColunas, strChaveICRP103, strChaveLinhaDoEspectro, strChaveDoseEfetiva, strChaveFimDeBlocoDados, listStrDados);
			vtSortedList_Potenciais_DosesEfetivas[3] = ObtemVE( szs2dChave4_F_M.STRLinhas, strChaveICRP103, strChaveLinhaDoEspectro, strChaveDoseEfetiva, strChaveFimDeBlocoDados, listStrDados);

			// Rows pair the four lists by position over the count of list 0, so all four need the
			// same potentials in the same order.
			CTabelaMista tabela = PreencheTabelasVisualizacaoEGraficos( vtSortedList_Potenciais_DosesEfetivas, out vtColecaoPtr2dGraficos);
			string[] vtStrTitulos = new string[] { "V", "F_060", "M_060", "F_103", "M_103", "E_060",  "E_103"};
			tabela.CriaEInicialicaTabelaWF( vtStrTitulos, ref dataGridSaida7);

			CListString listStrInformacoes = new ();
			for ( int i = 0; i < this.listStrCabecalho.Count; ++ i)
				listStrInformacoes.Add(listStrCabecalho[i]);
			if ( !labelInformacoes.Visible) labelInformacoes.Visible = true;
			// The potential count and range in the label come from the female ICRP 60 list.
			labelInformacoes.Text = STRInformacoes( listStrCabecalho, szs2dChave4_F_M, strValorFiltroComVirgula, vtSortedList_Potenciais_DosesEfetivas[0],  listStrDados);
			if ( !bDesenhar) bDesenhar = true;

			if ( !buttonAtualizaGraficosCC.Visible) buttonAtualizaGraficosCC.Visible = true;
			// Redraws the chart from the point collections just filled.
			buttonAtualizaGraficosCC.PerformClick();
		}
		/// <summary>
		/// The chart button only becomes visible after Calcular, which fills vtColecaoPtr2dGraficos
		/// first.
		/// </summary>
		void ButtonAtualizaGraficosCC_Click( object sender,  EventArgs e)
		{
			string strTitulo = this.Text + "\nExame de " + strNomeExameSelecionado;
			EnumTipoGrafico tipoGrafico = EnumTipoGrafico.DeChapaNoPlano_4;
			// Axis spacings come from the two text boxes, whose designer defaults are "5" and "1".
			Point4D pt4dDX = CListPoint4D.ToPoint4D( textBoxDX, 1, textBoxDXMenor, 1);
			CSzs3D szs3dMinMaxDesenho = new ( strTitulo, "V (kV)", "E/INAK (mSv/mGy)");
			graficosWF.kitWF.fonteTitulos = new ( "Arial", 16, FontStyle.Regular);
			graficosWF.kitWF.Legenda.Font = graficosWF.kitWF.fonteTitulos;
			// Draws two spline curves, ICRP 60 in black and ICRP 103 in red, from the two
			// collections in that order.
			graficosWF.IDesenhaGraficos_LMD( tipoGrafico, szs3dMinMaxDesenho, pt4dDX,
				new[] { "ICRP 60", "ICRP 103"}, new[] { 3, 3}, 
				new SeriesChartType[] { SeriesChartType.Spline, SeriesChartType.Spline}, new Color[] { Color.Black, Color.Red},
				graficosWF.kitWF.Legenda,
				vtColecaoPtr2dGraficos, chartV_CC, CChartWF.DesenhaCurvas_LMD);
			if (!groupBoxXY0.Visible) groupBoxXY0.Visible = true;
		}
		CTabelaMista PreencheTabelasVisualizacaoEGraficos( SortedList<double, double>[] vtSortedList_Potenciais_DosesEfetivas, out CPointCollection[] vtColecaoPtr2dGraficos)
		{
			int nElementos = vtSortedList_Potenciais_DosesEfetivas[0].Count;
			ArrayList arrayListLinhasPosicoesPotenciaisDosesEfetivas = new (nElementos);
			CLinhaWF linhaWF;
			double dPotencial, dE_F, dE_M, dE_Fh, dE_Mh, e_F, e_M;
			string strFn = CStringMistas.StrFn(5);
			vtColecaoPtr2dGraficos = CPointCollection.CriaInicializaArray1D_CPointCollection( 2);
			// Capacity was set to nElementos, so the loop runs once per potential of list 0.
			for ( int i = 0; i < arrayListLinhasPosicoesPotenciaisDosesEfetivas.Capacity; ++i)
			{
				dPotencial = vtSortedList_Potenciais_DosesEfetivas[0].Keys[i];
				dE_F = vtSortedList_Potenciais_DosesEfetivas[0].Values[i];
				dE_M = vtSortedList_Potenciais_DosesEfetivas[1].Values[i];
				dE_Fh = vtSortedList_Potenciais_DosesEfetivas[2].Values[i];
				dE_Mh = vtSortedList_Potenciais_DosesEfetivas[3].Values[i];
				// Despite the names, e_F is the female–male mean for ICRP 60 and e_M the mean for
				// ICRP 103; doses 0.10 and 0.14 give 0.12.
				e_F = (dE_F + dE_M) / 2;
				e_M = (dE_Fh + dE_Mh) / 2;
				vtColecaoPtr2dGraficos[0].Add( new System.Windows.Point(dPotencial, e_F));
				vtColecaoPtr2dGraficos[1].Add( new System.Windows.Point(dPotencial, e_M));
				// Dose columns use the format from CStringMistas.StrFn(5); the potential keeps
				// default formatting.
				linhaWF = new CLinhaWF( dPotencial.ToString(), dE_F.ToString(strFn), dE_M.ToString(strFn), dE_Fh.ToString(strFn), dE_Mh.ToString(strFn), e_F.ToString(strFn), e_M.ToString(strFn));
				arrayListLinhasPosicoesPotenciaisDosesEfetivas.Add( linhaWF);
			}
			return new CTabelaMista( arrayListLinhasPosicoesPotenciaisDosesEfetivas);
		}
		string STRInformacoes( CListString listStrCabecalhoMaisLinhaEmBranco, CSzs2D szs2dChave4_F_M, string strValorFiltro, SortedList<double, double> sortedList_Potencial_DoseEfetiva,  CListString listStrDados)
		{
			string strInformacoes = CStringWF.ToString( listStrCabecalhoMaisLinhaEmBranco, CStringMistas.strProximaLinha);
			// Takes the phantom names by index 0 and 2, which are the entries for phantom numbers
			// "1" and "3".
			CSzs2D szs2dModeloFantomas = new ( sortedListFantomas_Numero_Nome.Values[0], sortedListFantomas_Numero_Nome.Values[2]);
			strInformacoes +=
				string.Format( "\nFANTOMAS USADOS\n{0}\nAltura: {1} cm, Massa: {2} kg", szs2dModeloFantomas.STRColunas, szs2dAlturas_FASH_MASH.STRColunas, szs2dMassas_FASH_MASH.STRColunas);
			strInformacoes +=
				string.Format( "\n{0}\nAltura: {1} cm, Massa: {2} kg\n\nINFORMAÇÕES SOBRE OS ESPECTROS\n", szs2dModeloFantomas.STRLinhas, szs2dAlturas_FASH_MASH.STRLinhas, szs2dMassas_FASH_MASH.STRLinhas);
			// Needs at least one potential; with an empty list, Keys[0] throws.
			strInformacoes += 
				string.Format( "Potencial no Tubo de Raios-X: {0} valores de {1} a {2} kV, ", sortedList_Potencial_DoseEfetiva.Count, sortedList_Potencial_DoseEfetiva.Keys[0], sortedList_Potencial_DoseEfetiva.Keys[sortedList_Potencial_DoseEfetiva.Count - 1]);
			strInformacoes += string.Format( "Filtro: {0} mm Al\n\nINFORMAÇÕES SOBRE O EXAME\n", strValorFiltro);
			// Exame
			string strSubstring = szs2dChave4_F_M.STRColunas.Substring( szs2dChave4_F_M.STRColunas.Length - 3, 2);
			// The exam code is the two characters before the last of the female key: "Chave: 1152"
			// gives "15", Tórax.
			string strExame = string.Empty;
			for ( int i = 0; i < this.sortedListExames_Numero_Nome.Count; ++i)
				if ( sortedListExames_Numero_Nome.Keys[i].Equals( strSubstring))
				{
					strExame = sortedListExames_Numero_Nome.Values[i];
					break;
				}
			// Projeção
			strSubstring = szs2dChave4_F_M.STRColunas.Substring( szs2dChave4_F_M.STRColunas.Length - 1, 1);
			// The last character of the key is the projection code: "2" gives PA.
			string strProjecao = string.Empty;
			for ( int i = 0; i < this.sortedListProjecoes_Numero_Nome.Count; ++i)
				if ( this.sortedListProjecoes_Numero_Nome.Keys[i].Equals( strSubstring))
				{
					strProjecao = this.sortedListProjecoes_Numero_Nome.Values[i];
					break;
				}
			strInformacoes += string.Format( "Exame: {0}, Projeção: {1}\n\nINFORMAÇÕES SOBRE A FONTE/CAMPO\n", strExame, strProjecao);
			// Posição da fonte
			string strDadosX = "SOURCE AT:";
			// Finds the first line containing the female key, moves to the next "SOURCE AT:" line
			// and reads tokens 3, 6 and 9 as x, y and z; strExame and strProjecao are reused here
			// as temporaries.
			int iDadoX = 0;
			string strPosicao2 = string.Empty;
			while ( iDadoX < listStrDados.Count)
			{
				if (!string.IsNullOrEmpty( listStrDados[iDadoX]))
					if ( listStrDados[iDadoX].Contains( szs2dChave4_F_M.STRColunas))
						{
							while ( !listStrDados[iDadoX].Contains( strDadosX)) ++iDadoX;
							string[] vtStr_x_y_z = CStringMistas.StrComApenasUmEspaco( listStrDados[iDadoX]).Split( CStringMistas.cEspacoBranco);
							strExame = CStringMistas.ToStringNumericaLinguaDoPC( vtStr_x_y_z[3]);
							strProjecao = CStringMistas.ToStringNumericaLinguaDoPC( vtStr_x_y_z[6]);
							strPosicao2 = CStringMistas.ToStringNumericaLinguaDoPC( vtStr_x_y_z[9]);
							break;
						}
				++iDadoX;
			}
			// The text before the colon is the short phantom name, e.g. "FASHSTA".
			string[] vtStr = szs2dModeloFantomas.STRColunas.Split( CStringMistas.cDoisPontos);
			// The same template is reused below for the male phantom.
			strSubstring = "Posição da Fonte para o {0}: x = {1} cm, y = {2} cm, z = {3} cm\n";
			strInformacoes += string.Format( strSubstring, new []{ vtStr[0], strExame, strProjecao, strPosicao2});
			iDadoX = 0;
			// Same search for the male key, overwriting the temporaries after they were printed.
			while ( iDadoX < listStrDados.Count)
			{
				if (!string.IsNullOrEmpty( listStrDados[iDadoX]))
					if ( listStrDados[iDadoX].Contains( szs2dChave4_F_M.STRLinhas))
						{
							while ( !listStrDados[iDadoX].Contains( strDadosX)) ++iDadoX;
							string[] vtStr_x_y_z = CStringMistas.StrComApenasUmEspaco( listStrDados[iDadoX]).Split( CStringMistas.cEspacoBranco);
							strExame = CStringMistas.ToStringNumericaLinguaDoPC( vtStr_x_y_z[3]);
							strProjecao = CStringMistas.ToStringNumericaLinguaDoPC( vtStr_x_y_z[6]);
							strPosicao2 = CStringMistas.ToStringNumericaLinguaDoPC( vtStr_x_y_z[9]);
							break;
						}
				++iDadoX;
			}
			vtStr = szs2dModeloFantomas.STRLinhas.Split( CStringMistas.cDoisPontos);
			strInformacoes += string.Format( strSubstring, new []{ vtStr[0], strExame, strProjecao, strPosicao2});
			// Dimensões do campo no centro do fantoma
			string strDadosY = "FIELD SIZE IN PHANTOM CENTER:";
			// Field size is read from the female block only, tokens 5 and 8 being width and
			// height.
			iDadoX = 0;
			while ( iDadoX < listStrDados.Count)
			{
				if (!string.IsNullOrEmpty( listStrDados[iDadoX]))
					if ( listStrDados[iDadoX].Contains( szs2dChave4_F_M.STRColunas))
						{
							while ( !listStrDados[iDadoX].Contains( strDadosY)) ++iDadoX;
							string[] vtStr_x_y_z = CStringMistas.StrComApenasUmEspaco( listStrDados[iDadoX]).Split( CStringMistas.cEspacoBranco);
							strExame = CStringMistas.ToStringNumericaLinguaDoPC( vtStr_x_y_z[5]);
							strProjecao = CStringMistas.ToStringNumericaLinguaDoPC( vtStr_x_y_z[8]);
							break;
						}
				++iDadoX;
			}
			strInformacoes += string.Format( "Dimensões do Campo no Centro dos Fantomas: Largura = {0} cm, Altura = {1} cm", strExame, strProjecao);
			return strInformacoes;
		}
		string ObtemNumeroExame( string strNomeExame)
		{
			string strNumeroExame = string.Empty;
			for ( int i = 0; i < sortedListExames_Numero_Nome.Values.Count; ++i)
				if ( strNomeExame.Equals( sortedListExames_Numero_Nome.Values[i]))
				{
					strNumeroExame = sortedListExames_Numero_Nome.Keys[i];
					break;
				}
			return strNumeroExame;
		}
		/// <summary>
		/// Walks the whole file; for each line containing the key it moves to the next spectrum
		/// line and takes token 5, keeping each value once in first-seen order, so "2.5", "2.5",
		/// "3.0" give ["2.5", "3.0"].
		/// </summary>
		CListString ObtemNumerosFiltragem( string strChaveParte1, string strNumeroFantoma, string strChaveLinhaEspectro, string strNumeroFiltro)
		{
			CListString listStrNumerosFiltragem = new ();
			string strChave = strChaveParte1 + strNumeroFantoma + strNumeroFiltro;
			int iDado = 0;
			int nVezes = 0;
			while ( iDado < listStrArquivoDeDados.Count)
			{
				if (!string.IsNullOrEmpty( listStrArquivoDeDados[iDado]))
					if ( listStrArquivoDeDados[iDado].Contains( strChave))
					{
						while ( !listStrArquivoDeDados[iDado].Contains( strChaveLinhaEspectro)) ++iDado;
						string[] vtStr = CStringMistas.StrComApenasUmEspaco( listStrArquivoDeDados[iDado]).Split( CStringMistas.cEspacoBranco);
						string strNumeroFiltragem = vtStr[5];
						// nVezes only tells the first value apart, which is added without a
						// duplicate check.
						if ( nVezes != 0)
						{
							bool bContem = listStrNumerosFiltragem.STRContem( strNumeroFiltragem);
							if ( !bContem)
							{
								listStrNumerosFiltragem.Add( strNumeroFiltragem);
								++nVezes;
							}
						}
						else
						{
							listStrNumerosFiltragem.Add( strNumeroFiltragem);
							++nVezes;
						}
					}
				++iDado;
			}
			return listStrNumerosFiltragem;
		}
		/// <summary>
		/// If the exam has no entry in the map, no projection digit is appended and the keys stay
		/// partial.
		/// </summary>
		void ObtemChavesProcura( string strChaveParte1, CSzs2D szs2dNumerosFantomas, string strNumeroExame, SortedList<string, string> sortedListNumeros_Exame_Projecao,
			out CSzs2D szs2dChave_F_M)
		{
			string strChaveFeminina = strChaveParte1 + szs2dNumerosFantomas.STRColunas + strNumeroExame;
			string strChaveMasculina = strChaveParte1 + szs2dNumerosFantomas.STRLinhas + strNumeroExame;
			for ( int i = 0; i < sortedListNumeros_Exame_Projecao.Count; ++i)
				if ( sortedListNumeros_Exame_Projecao.Keys[i].Equals( strNumeroExame))
				{
					strChaveFeminina += sortedListNumeros_Exame_Projecao.Values[i];
					strChaveMasculina += sortedListNumeros_Exame_Projecao.Values[i];
					break;
				}
			szs2dChave_F_M = new CSzs2D( strChaveFeminina, strChaveMasculina);
		}
		/// <summary>
		/// Builds one list from every block that starts with a line containing either key and has a
		/// spectrum whose filtration equals strFiltro; blocks of both phantoms and both ICRP tags
		/// end up in it, in file order.
		/// </summary>
		CListString ObtemDadosSelecionados( string strFiltro, string strEspectro, string strFim, CSzs2D szs2dChave_Feminina_Masculina)
		{
			CListString listStrDadosSelecionados = new ();
			CListString listStrDados = new ();
			string strFiltroLido;

			bool bExisteEspectroFiltro = false;
			int iDado = 0;
			while ( iDado < listStrArquivoDeDados.Count)
			{
				// Inicializações e saltos..
				if (!string.IsNullOrWhiteSpace( listStrArquivoDeDados[iDado]))
					if (!listStrArquivoDeDados[iDado].Equals( CStringMistas.strLinhaVazia))
					{
						
						if ( listStrArquivoDeDados[iDado].Contains( szs2dChave_Feminina_Masculina.STRColunas) ||
							listStrArquivoDeDados[iDado].Contains( szs2dChave_Feminina_Masculina.STRLinhas))
						{
							// Starts a fresh block at a key line and copies non-empty lines
							// through the end marker.
							listStrDados = new CListString();
							bExisteEspectroFiltro = false;
							while (true)
							{
								if (!string.IsNullOrEmpty( listStrArquivoDeDados[iDado]))
								{
									listStrDados.Add( listStrArquivoDeDados[iDado]);
									// The filtration is tested on each spectrum line until one
									// matches; after that the flag stays set for the block.
									if ( listStrArquivoDeDados[iDado].Contains( strEspectro) && !bExisteEspectroFiltro)
									{
										string[] vtStr = CStringMistas.StrComApenasUmEspaco( listStrArquivoDeDados[iDado]).Split( CStringMistas.cEspacoBranco);
										strFiltroLido = vtStr[5];
										if ( strFiltroLido.Equals( strFiltro))
											bExisteEspectroFiltro = true;
									}
									if ( listStrArquivoDeDados[iDado].Contains( strFim))
										break;
								}
								++iDado;
									
							}
						}
						// After a non-key line the flag is still false from the last reset, so
						// nothing is appended.
						if ( bExisteEspectroFiltro)
						{
							for ( int i = 0; i < listStrDados.Count; ++i)
								listStrDadosSelecionados.Add( listStrDados[i]);
							bExisteEspectroFiltro = false;
						}
					}
				++iDado;
			}
			return listStrDadosSelecionados;
		}
		/// <summary>
		/// First copies every block whose start line holds both the phantom-exam-projection key and
		/// the ICRP tag, through its end marker; then reads a potential from each spectrum line and
		/// the dose from the next effective-dose line.
		/// </summary>
		SortedList<double,double> ObtemVE( string strChaveFantomaExameProjecao, string strICRP, string strEspectro, string strDoseEfetiva, string strFim, CListString listStrDados)
		{
			CListString listStrExameProjecao = new ();
			int iDado = 0;
			while ( iDado < listStrDados.Count)
			{
				if(!string.IsNullOrEmpty( listStrDados[iDado]))
				{
					if ( listStrDados[iDado].Contains( strChaveFantomaExameProjecao) && listStrDados[iDado].Contains( strICRP))
						while (true)
						{
							if(!string.IsNullOrEmpty( listStrDados[iDado]))
							{
								listStrExameProjecao.Add( listStrDados[iDado]);
								if ( listStrDados[iDado].Contains( strFim))
									break;
							}
							++iDado;
						}
				}
				++iDado;
			}
			// SortedList orders potentials ascending, so table rows and curve points rise with
			// potential whatever the file order.
			var sortedList_Potencial_Dose = new SortedList<double, double>();
			iDado = 0;
			while ( iDado < listStrExameProjecao.Count)
			{
				if (!string.IsNullOrEmpty( listStrExameProjecao[iDado]))
				{
					if ( listStrExameProjecao[iDado].Contains( strEspectro))
					{
						string[] vtStr = CStringMistas.StrComApenasUmEspaco( listStrExameProjecao[iDado]).Split( CStringMistas.cEspacoBranco);
						string strPotencial = vtStr[3];
						string strDoseEfetivaValor;
						while (true)
						{
							if(!string.IsNullOrEmpty( listStrExameProjecao[iDado]))
							{
								if (listStrExameProjecao[iDado].Contains( strDoseEfetiva))
								{
									vtStr = CStringMistas.StrComApenasUmEspaco( listStrExameProjecao[iDado]).Split( CStringMistas.cEspacoBranco);
									// The dose is the fifth token from the end of the collapsed
									// effective-dose line.
									strDoseEfetivaValor = vtStr[vtStr.Length - 5];
									break;
								}
							}
							++iDado;
						}
						// The first dose read for a potential is kept; later blocks with the same
						// potential are ignored, so potentials 80, 60, 80 give keys 60 and 80 with
						// the first 80's dose.
						if ( sortedList_Potencial_Dose.Count == 0)
							sortedList_Potencial_Dose.Add(
								CConverteMistas.ToDouble( strPotencial), CConverteMistas.ToDouble( strDoseEfetivaValor));
						else
						{
							bool bAdiciona = false;
							for ( int i = 0; i < sortedList_Potencial_Dose.Count; ++i)
								if ( sortedList_Potencial_Dose.Keys[i].Equals( CConverteMistas.ToDouble( strPotencial)))
								{
									// Set here when the potential is already present, which blocks
									// the Add below.
									bAdiciona = true;
									break;
								}
							if (!bAdiciona)
								sortedList_Potencial_Dose.Add(
									CConverteMistas.ToDouble( strPotencial), CConverteMistas.ToDouble( strDoseEfetivaValor));
						}
					}
				}
				++iDado;
			}
			return sortedList_Potencial_Dose;
		}
		#region Dispose,InitializeComponent
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing)
		{
			// Disposes the designer's component container before the base form cleans up.
			if ( disposing && components != null)
				components.Dispose();
			base.Dispose( disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			ChartArea chartArea = new ChartArea();
			Legend legend = new Legend();
			Series series1 = new Series();
			Series series2 = new Series();
			Title title = new Title();
			chartV_CC = new Chart();
			groupBoxXY0 = new GroupBox();
			labelDXMenor = new Label();
			textBoxDXMenor = new TextBox();
			labelDX = new Label();
			textBoxDX = new TextBox();
			buttonAtualizaGraficosCC = new Button();
			dataGridSaida7 = new DataGrid();
			groupBoxExames = new GroupBox();
			comboBoxExames = new ComboBox();
			groupBoxFiltragem = new GroupBox();
			comboBoxFiltragem = new ComboBox();
			buttonCalcular = new Button();
			labelInformacoes = new Label();
			((System.ComponentModel.ISupportInitialize)chartV_CC).BeginInit();
			groupBoxXY0.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)dataGridSaida7).BeginInit();
			groupBoxExames.SuspendLayout();
			groupBoxFiltragem.SuspendLayout();
			SuspendLayout();
			// 
			// chartV_CC
			// 
			chartV_CC.BackColor = Color.Gainsboro;
			chartV_CC.BorderSkin.SkinStyle = BorderSkinStyle.Emboss;
			chartArea.AxisX.IsLabelAutoFit = false;
			chartArea.AxisX.IsLogarithmic = true;
			chartArea.AxisX.IsStartedFromZero = false;
			chartArea.AxisX.LabelStyle.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
			chartArea.AxisY.IsLogarithmic = true;
			chartArea.AxisY.IsStartedFromZero = false;
			chartArea.AxisY.LabelStyle.TruncatedLabels = true;
			chartArea.BorderDashStyle = ChartDashStyle.Solid;
			chartArea.Name = "AreaGrafico";
			chartV_CC.ChartAreas.Add(chartArea);
			legend.Enabled = false;
			legend.Name = "Legend1";
			chartV_CC.Legends.Add(legend);
			chartV_CC.Location = new Point(489, 19);
			chartV_CC.Margin = new Padding(4);
			chartV_CC.Name = "chartV_CC";
			series1.ChartArea = "AreaGrafico";
			series1.Legend = "Legend1";
			series1.Name = "Series1";
			series2.ChartArea = "AreaGrafico";
			series2.Legend = "Legend1";
			series2.Name = "Series2";
			chartV_CC.Series.Add(series1);
			chartV_CC.Series.Add(series2);
			chartV_CC.Size = new Size(737, 606);
			chartV_CC.TabIndex = 4;
			chartV_CC.Text = "chartCCporV";
			title.Name = "Titulo";
			chartV_CC.Titles.Add(title);
			chartV_CC.Visible = false;
			// 
			// groupBoxXY0
			// 
			groupBoxXY0.Controls.Add(labelDXMenor);
			groupBoxXY0.Controls.Add(textBoxDXMenor);
			groupBoxXY0.Controls.Add(labelDX);
			groupBoxXY0.Controls.Add(textBoxDX);
			groupBoxXY0.Location = new Point(650, 626);
			groupBoxXY0.Name = "groupBoxXY0";
			groupBoxXY0.Size = new Size(412, 73);
			groupBoxXY0.TabIndex = 5;
			groupBoxXY0.TabStop = false;
			groupBoxXY0.Text = "Ajustes nos Eixos";
			groupBoxXY0.Visible = false;
			// 
			// labelDXMenor
			// 
			labelDXMenor.Location = new Point(209, 16);
			labelDXMenor.Name = "labelDXMenor";
			labelDXMenor.Size = new Size(132, 19);
			labelDXMenor.TabIndex = 7;
			labelDXMenor.Text = "Intervalo Secundário (kV)";
			labelDXMenor.TextAlign = ContentAlignment.BottomCenter;
			// 
			// textBoxDXMenor
			// 
			textBoxDXMenor.Location = new Point(238, 36);
			textBoxDXMenor.Name = "textBoxDXMenor";
			textBoxDXMenor.Size = new Size(64, 20);
			textBoxDXMenor.TabIndex = 3;
			textBoxDXMenor.Text = "1";
			textBoxDXMenor.TextAlign = HorizontalAlignment.Center;
			// 
			// labelDX
			// 
			labelDX.Location = new Point(72, 16);
			labelDX.Name = "labelDX";
			labelDX.Size = new Size(132, 19);
			labelDX.TabIndex = 6;
			labelDX.Text = "Intervalo Principal (kV)";
			labelDX.TextAlign = ContentAlignment.BottomCenter;
			// 
			// textBoxDX
			// 
			textBoxDX.Location = new Point(102, 36);
			textBoxDX.Name = "textBoxDX";
			textBoxDX.Size = new Size(64, 20);
			textBoxDX.TabIndex = 0;
			textBoxDX.Text = "5";
			textBoxDX.TextAlign = HorizontalAlignment.Center;
			// 
			// buttonAtualizaGraficosCC
			// 
			buttonAtualizaGraficosCC.Location = new Point(14, 127);
			buttonAtualizaGraficosCC.Name = "buttonAtualizaGraficosCC";
			buttonAtualizaGraficosCC.Size = new Size(453, 33);
			buttonAtualizaGraficosCC.TabIndex = 6;
			buttonAtualizaGraficosCC.Text = "Atualizar Gráficos...";
			buttonAtualizaGraficosCC.UseVisualStyleBackColor = true;
			buttonAtualizaGraficosCC.Visible = false;
			buttonAtualizaGraficosCC.Click += ButtonAtualizaGraficosCC_Click;
			// 
			// dataGridSaida7
			// 
			dataGridSaida7.BackgroundColor = SystemColors.Window;
			dataGridSaida7.CaptionBackColor = SystemColors.Window;
			dataGridSaida7.CaptionText = "Dose Efetiva / INAK (mSv/mGy) x V (kV)";
			dataGridSaida7.DataMember = "";
			dataGridSaida7.HeaderForeColor = SystemColors.ControlText;
			dataGridSaida7.Location = new Point(17, 467);
			dataGridSaida7.Margin = new Padding(5);
			dataGridSaida7.Name = "dataGridSaida7";
			dataGridSaida7.PreferredColumnWidth = 70;
			dataGridSaida7.ReadOnly = true;
			dataGridSaida7.RowHeaderWidth = 15;
			dataGridSaida7.Size = new Size(453, 238);
			dataGridSaida7.TabIndex = 3;
			dataGridSaida7.Visible = false;
			// 
			// groupBoxExames
			// 
			groupBoxExames.Controls.Add(comboBoxExames);
			groupBoxExames.Location = new Point(14, 19);
			groupBoxExames.Name = "groupBoxExames";
			groupBoxExames.Size = new Size(216, 62);
			groupBoxExames.TabIndex = 0;
			groupBoxExames.TabStop = false;
			groupBoxExames.Text = "EXAMES";
			// 
			// comboBoxExames
			// 
			comboBoxExames.BackColor = SystemColors.Window;
			comboBoxExames.DropDownStyle = ComboBoxStyle.DropDownList;
			comboBoxExames.FormattingEnabled = true;
			comboBoxExames.Location = new Point(24, 22);
			comboBoxExames.MaxDropDownItems = 24;
			comboBoxExames.Name = "comboBoxExames";
			comboBoxExames.Size = new Size(175, 21);
			comboBoxExames.TabIndex = 0;
			comboBoxExames.SelectedIndexChanged += ComboBoxExames_SelectedIndexChanged;
			// 
			// groupBoxFiltragem
			// 
			groupBoxFiltragem.Controls.Add(comboBoxFiltragem);
			groupBoxFiltragem.Location = new Point(251, 19);
			groupBoxFiltragem.Name = "groupBoxFiltragem";
			groupBoxFiltragem.Size = new Size(216, 62);
			groupBoxFiltragem.TabIndex = 1;
			groupBoxFiltragem.TabStop = false;
			groupBoxFiltragem.Text = "FILTRAGEM (mm Al)";
			groupBoxFiltragem.Visible = false;
			// 
			// comboBoxFiltragem
			// 
			comboBoxFiltragem.BackColor = SystemColors.Window;
			comboBoxFiltragem.DropDownStyle = ComboBoxStyle.DropDownList;
			comboBoxFiltragem.FormattingEnabled = true;
			comboBoxFiltragem.Location = new Point(24, 22);
			comboBoxFiltragem.MaxDropDownItems = 24;
			comboBoxFiltragem.Name = "comboBoxFiltragem";
			comboBoxFiltragem.Size = new Size(175, 21);
			comboBoxFiltragem.TabIndex = 0;
			comboBoxFiltragem.SelectedIndexChanged += ComboBoxFiltragem_SelectedIndexChanged;
			// 
			// buttonCalcular
			// 
			buttonCalcular.Location = new Point(14, 87);
			buttonCalcular.Name = "buttonCalcular";
			buttonCalcular.Size = new Size(453, 33);
			buttonCalcular.TabIndex = 2;
			buttonCalcular.Text = "Obter Dados e Mostrar Tabela e Gráficos...";
			buttonCalcular.UseVisualStyleBackColor = true;
			buttonCalcular.Visible = false;
			buttonCalcular.Click += ButtonCalcular_Click;
			// 
			// labelInformacoes
			// 
			labelInformacoes.AutoSize = true;
			labelInformacoes.BackColor = SystemColors.Window;
			labelInformacoes.Location = new Point(14, 170);
			labelInformacoes.Name = "labelInformacoes";
			labelInformacoes.Size = new Size(35, 13);
			labelInformacoes.TabIndex = 7;
			labelInformacoes.Text = "label2";
			labelInformacoes.Visible = false;
			// 
			// DadosEntrada_E_060_103
			// 
			AcceptButton = buttonAtualizaGraficosCC;
			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			BackColor = SystemColors.Window;
			ClientSize = new Size(1239, 719);
			Controls.Add(labelInformacoes);
			Controls.Add(buttonAtualizaGraficosCC);
			Controls.Add(buttonCalcular);
			Controls.Add(groupBoxFiltragem);
			Controls.Add(groupBoxExames);
			Controls.Add(dataGridSaida7);
			Controls.Add(groupBoxXY0);
			Controls.Add(chartV_CC);
			FormBorderStyle = FormBorderStyle.Fixed3D;
			MinimizeBox = false;
			Name = "DadosEntrada_E_060_103";
			StartPosition = FormStartPosition.CenterScreen;
			Text = "Gráficos da Dose Efetiva/INAK x Potencial no Tubo de Raios-X";
			((System.ComponentModel.ISupportInitialize)chartV_CC).EndInit();
			groupBoxXY0.ResumeLayout(false);
			groupBoxXY0.PerformLayout();
			((System.ComponentModel.ISupportInitialize)dataGridSaida7).EndInit();
			groupBoxExames.ResumeLayout(false);
			groupBoxFiltragem.ResumeLayout(false);
			ResumeLayout(false);
			PerformLayout();
		}
		#endregion
	}
}
