using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Globalization;
using System.Drawing.Imaging;
using System.Windows.Forms;

using iTextSharp.text;
using iTextSharp.text.pdf;

namespace QualaLor
{
	public partial class CString
	{
		public static char cAspaDupla = '"';
		public static char cDoisPontos = ':';
		public static char cEspacoBranco = ' ';
		public static char cPonto = '.';
		public static char cPontoEVirgula = ';';
		public static char cSinalMenos = '-';
		public static char cSinalMais = '+';
		public static char cSublinhado = '_';
		public static char cVirgula = ',';
		public static char cZero = '0';
		public static char cBarraInclinadaDireita = '/';
		public static char cTabulacao = '\t';
		public static char cProximaLinha = '\n';
		public static char cRetornoCarro = '\r';
		public static char cE = 'E';

		public static string strSinalMenos = "-";
		public static string strSinalMais = "+";
		public static string strChaveAbre = "{";
		public static string strChaveFecha = "}";
		public static string strTabulacao = "\t";
		public static string strProximaLinha = "\n";
		public static string strRetornoCarro = "\r";
		public static string strPonto = ".";
		public static string strSublinhado = "_";
		public static string strVirgula = ",";
		public static string strLinhaVazia = "";
		public static string strUmEspacoBranco = " ";
		public static string strZero = "0";
		public static string strEspacoBranco = " ";
		public static string strDoisPontos = ":";
		public static string strTresPontos = "...";
		public static string strArcoDaVelha = "#";
		/// <summary>
		/// Captured once, when the type is initialized, from the culture current at that moment.
		/// Later changes to the thread culture do not update it.
		/// </summary>
		public static string strSeparador = NumberFormatInfo.CurrentInfo.NumberDecimalSeparator;

		public static string strF = "F";
		public static string strE = "E";

		public static string strLegendaSaidaSGI = "A pilha SGI de imagens foi criada.\nDeseja salvá-la?";
		public static string strFormatoCLFSaidaSalvarSGI = "Foi criada a pilha SGI com\n{0} linhas, {1} colunas e {2} fatias.\nDeseja salvá-la?";
		public static string strFormatoCLFSaidaFecharSGI = "Foi criada a pilha SGI com\n{0} linhas, {1} colunas e {2} fatias.\nDeseja fechar o programa?";

		public static string strExecutandoSGI = "Obtendo a pilha SGI de imagens de saída...";
		public static string strExecutandoBIN = "Obtendo a pilha BIN de imagens de saída...";
		#region Operações em string ou pontuação
		/// <summary>
		/// Atribui em cada formatar e uma sequência string da forma: F0, F1, F2, ..., F10
		/// </summary>
		public static string[] strsFormatosFloat;
		/// <summary>
		/// The static strsFormatosFloat stays null until some instance of CString is constructed;
		/// each construction rebuilds it as "F0" to "F10".
		/// </summary>
		public CString()
		{
			strsFormatosFloat = new string[11];
			for (int f = 0; f < strsFormatosFloat.Length; f++)
			{
				strsFormatosFloat[f] = "F" + f;
			}
		}

		/// <summary>
		/// Converte a primeira letra da string em letra maiúscula e as demais em minúsculas.
		/// </summary>
		/// <param name="strEntrada"></param>
		/// <returns></returns>
		public static string StrPrimeiraLetraMaiuscula(string strEntrada)
		{
			if (string.IsNullOrEmpty(strEntrada))
				return String.Empty;
			else
			{
				string strEntradaEmMinusculas = strEntrada.ToLower();
				string strRetorno = char.ToUpper(strEntradaEmMinusculas[0]) + strEntradaEmMinusculas.Substring(1);
				return strRetorno;
			}
		}

		/// <summary>
		/// Chooses fixed-point when the two exponents lie within 3 of each other and inside the
		/// band -3 to 3, otherwise exponential. For linear axes the start exponent comes from the
		/// main interval, because the tick step sets the decimals needed; for log axes it comes
		/// from the minimum. Example: start exponent -2, end exponent 1 gives F(nDigitosExtra + 2);
		/// a start exponent of -4 falls outside the band and gives StrEn(nDigitosExtra).
		/// </summary>
		public static string StrFormato(EnumTipoGrafico enumTipoGrafico, double intervaloPrincipal, double valorCoordenadaMin, double valorCoordenadaMax, int nDigitosExtra)
		{
			double valorMaximoAbsoluto = Math.Max(Math.Abs(valorCoordenadaMax), Math.Abs(valorCoordenadaMin));
			int expoenteParteInicial = CMatematica.ExpoenteBase10((enumTipoGrafico == EnumTipoGrafico.Linear) ? intervaloPrincipal : valorCoordenadaMin);
			int expoenteParteFinal = CMatematica.ExpoenteBase10(valorMaximoAbsoluto);
			if 
			(
				Math.Abs(expoenteParteFinal - expoenteParteInicial) <= 3 && expoenteParteInicial >= -3 && expoenteParteFinal <= 3
			)
			{
				// Negative start exponents add one decimal each; zero or positive exponents add
				// none, so Max keeps the count at nDigitosExtra or higher.
				return StrFn(nDigitosExtra + Math.Max(0, -expoenteParteInicial));
			}
			else
			{
				return StrEn(nDigitosExtra);
			}
		}
		/// <summary>
		/// Builds one format per axis from the extremes of the collection. Minimo/Maximo(true) feed
		/// the X axis and (false) the Y axis. An axis on a log scale uses a step of 10 and bounds
		/// snapped to powers of ten; a linear axis snaps its bounds to multiples of its main
		/// interval.
		/// </summary>
		public static CSzs2D StrsFormatoXY(EnumTipoGrafico enumTipoGrafico, System.Drawing.Size szi2dNDigitosExtraXY, System.Windows.Size szr2dIntervalosPrincipaisXY, CPointCollection colecaoPtr2d)
		{
			double valorCoordenadaMinXY = colecaoPtr2d.Minimo(true);
			double valorCoordenadaMaxXY = colecaoPtr2d.Maximo(true);
			double dIntervalo = szr2dIntervalosPrincipaisXY.Width;
			string strX, strY;
			strY = string.Empty;
			#region Coordenada X
			// X is linear for Linear and MonologY and logarithmic for MonologX and Dilog. Any
			// other chart type throws here, before Y is reached.
			if (enumTipoGrafico == EnumTipoGrafico.Linear || enumTipoGrafico == EnumTipoGrafico.MonologY)
			{
				// A zero bound is left as it is, so an axis that starts or ends at zero keeps that
				// value exactly.
				if (valorCoordenadaMinXY != 0)
					valorCoordenadaMinXY = CMatematica.ArredondaMultiploNIgualOuMenor(dIntervalo, valorCoordenadaMinXY);
				if (valorCoordenadaMaxXY != 0)
					valorCoordenadaMaxXY = CMatematica.ArredondaMultiploNIgualOuMaior(dIntervalo, valorCoordenadaMaxXY);
				strX = CString.StrFormato(EnumTipoGrafico.Linear, dIntervalo, valorCoordenadaMinXY, valorCoordenadaMaxXY, szi2dNDigitosExtraXY.Width);
			}
			else if (enumTipoGrafico == EnumTipoGrafico.MonologX || enumTipoGrafico == EnumTipoGrafico.Dilog)
			{
				dIntervalo = (double)10;
				valorCoordenadaMinXY = CMatematica.ArredondaPot10IgualOuMenor(valorCoordenadaMinXY);
				valorCoordenadaMaxXY = CMatematica.ArredondaPot10IgualOuMaior(valorCoordenadaMaxXY);
				strX = CString.StrFormato(EnumTipoGrafico.Dilog, dIntervalo, valorCoordenadaMinXY, valorCoordenadaMaxXY, szi2dNDigitosExtraXY.Width);
			}
			else
				throw new Exception("Tipo de gráfico ainda não implementado!!!");
			#endregion
			#region Coordenada Y
			// Y is linear for Linear and MonologX and logarithmic for MonologY and Dilog, the
			// mirror of the X rule above.
			double valorCoordenadaMinY = colecaoPtr2d.Minimo(false);
			double valorCoordenadaMaxY = colecaoPtr2d.Maximo(false);
			dIntervalo = szr2dIntervalosPrincipaisXY.Height;
			if (enumTipoGrafico == EnumTipoGrafico.Linear || enumTipoGrafico == EnumTipoGrafico.MonologX)
			{
				if (valorCoordenadaMinY != 0)
					valorCoordenadaMinY = CMatematica.ArredondaMultiploNIgualOuMenor(dIntervalo, valorCoordenadaMinY);
				if (valorCoordenadaMaxY != 0)
					valorCoordenadaMaxY = CMatematica.ArredondaMultiploNIgualOuMaior(dIntervalo, valorCoordenadaMaxY);
				strY = CString.StrFormato(EnumTipoGrafico.Linear, dIntervalo, valorCoordenadaMinY, valorCoordenadaMaxY, szi2dNDigitosExtraXY.Height);
			}
			else if (enumTipoGrafico == EnumTipoGrafico.MonologY || enumTipoGrafico == EnumTipoGrafico.Dilog)
			{
				dIntervalo = 10;
				valorCoordenadaMinY = CMatematica.ArredondaPot10IgualOuMenor(valorCoordenadaMinY);
				valorCoordenadaMaxY = CMatematica.ArredondaPot10IgualOuMaior(valorCoordenadaMaxY);
				strY = CString.StrFormato(EnumTipoGrafico.Dilog, dIntervalo, valorCoordenadaMinY, valorCoordenadaMaxY, szi2dNDigitosExtraXY.Height);
			}
			#endregion
			return new CSzs2D(strX, strY);
		}
		/// <summary>
		/// Same rules as the single-collection overload, but the extremes are taken across every
		/// collection in the array, so all series share one format per axis.
		/// </summary>
		public static CSzs2D StrsFormatoXY(EnumTipoGrafico enumTipoGrafico, System.Drawing.Size szi2dNDigitosExtraXY, System.Windows.Size szr2dIntervalosPrincipaisXY, CPointCollection[] vtColecaoPtr2d)
		{
			double valorCoordenadaMinXY = CPointCollection.Minimo(vtColecaoPtr2d, true);
			double valorCoordenadaMaxXY = CPointCollection.Maximo(vtColecaoPtr2d, true);
			double dIntervalo = szr2dIntervalosPrincipaisXY.Width;
			string strX, strY;
			strY = string.Empty;
			#region Coordenada X
			if (enumTipoGrafico == EnumTipoGrafico.Linear || enumTipoGrafico == EnumTipoGrafico.MonologY)
			{
				if (valorCoordenadaMinXY != 0)
					valorCoordenadaMinXY = CMatematica.ArredondaMultiploNIgualOuMenor(dIntervalo, valorCoordenadaMinXY);
				if (valorCoordenadaMaxXY != 0)
					valorCoordenadaMaxXY = CMatematica.ArredondaMultiploNIgualOuMaior(dIntervalo, valorCoordenadaMaxXY);
				strX = CString.StrFormato(EnumTipoGrafico.Linear, dIntervalo, valorCoordenadaMinXY, valorCoordenadaMaxXY, szi2dNDigitosExtraXY.Width);
			}
			else if (enumTipoGrafico == EnumTipoGrafico.MonologX || enumTipoGrafico == EnumTipoGrafico.Dilog)
			{
				dIntervalo = (double)10;
				valorCoordenadaMinXY = CMatematica.ArredondaPot10IgualOuMenor(valorCoordenadaMinXY);
				valorCoordenadaMaxXY = CMatematica.ArredondaPot10IgualOuMaior(valorCoordenadaMaxXY);
				strX = CString.StrFormato(EnumTipoGrafico.Dilog, dIntervalo, valorCoordenadaMinXY, valorCoordenadaMaxXY, szi2dNDigitosExtraXY.Width);
			}
			else
				throw new Exception("Tipo de gráfico ainda não implementado!!!");
			#endregion
			#region Coordenada Y
			double valorCoordenadaMinY = CPointCollection.Minimo(vtColecaoPtr2d, false);
			double valorCoordenadaMaxY = CPointCollection.Maximo(vtColecaoPtr2d, false);
			dIntervalo = szr2dIntervalosPrincipaisXY.Height;
			if (enumTipoGrafico == EnumTipoGrafico.Linear || enumTipoGrafico == EnumTipoGrafico.MonologX)
			{
				if (valorCoordenadaMinY != 0)
					valorCoordenadaMinY = CMatematica.ArredondaMultiploNIgualOuMenor(dIntervalo, valorCoordenadaMinY);
				if (valorCoordenadaMaxY != 0)
					valorCoordenadaMaxY = CMatematica.ArredondaMultiploNIgualOuMaior(dIntervalo, valorCoordenadaMaxY);
				strY = CString.StrFormato(EnumTipoGrafico.Linear, dIntervalo, valorCoordenadaMinY, valorCoordenadaMaxY, szi2dNDigitosExtraXY.Height);
			}
			else if (enumTipoGrafico == EnumTipoGrafico.MonologY || enumTipoGrafico == EnumTipoGrafico.Dilog)
			{
				dIntervalo = 10;
				valorCoordenadaMinY = CMatematica.ArredondaPot10IgualOuMenor(valorCoordenadaMinY);
				valorCoordenadaMaxY = CMatematica.ArredondaPot10IgualOuMaior(valorCoordenadaMaxY);
				strY = CString.StrFormato(EnumTipoGrafico.Dilog, dIntervalo, valorCoordenadaMinY, valorCoordenadaMaxY, szi2dNDigitosExtraXY.Height);
			}
			#endregion
			return new CSzs2D(strX, strY);
		}
		/// <summary>
		/// Se não quiser exibir nenhum dígito após a vírgula, adcione 0 (ZERO) (NULL não serve).
		/// </summary>
		/// <param name="i"></param>
		/// <returns></returns>
		public static string StrEn(int NCasasDecimaisParte1)
		{
			return StrEn(NCasasDecimaisParte1, 2);
		}
		/// <summary>
		/// Se não quiser exibir nenhum dígito após a vírgula, adcione 0 (ZERO) (NULL não serve).
		/// </summary>
		/// <param name="i"></param>
		/// <returns></returns>
		public static string StrEn(int NCasasDecimaisParte1, int NDigitosExpoente)
		{
			string str = "0.";
			for
			(
				int iCasaDecimal = 0;
				iCasaDecimal < NCasasDecimaisParte1;
				iCasaDecimal++
			)
				str = str + CString.strZero;
			string strE = CString.strE;
			for (int iDigito = 0; iDigito < NDigitosExpoente; iDigito++)
				strE = strE + CString.strZero;
			return str + strE;
		}
		public static string StrDn(int NDigitos)
		{
			return "D" + NDigitos.ToString();
		}
		/// <summary>
		/// The D width is the number of digits in the largest value. Example: 150 gives "D3", so 7
		/// prints as "007" and the names sort in order as text.
		/// </summary>
		public static string StrDnMax(int NMaxDigitos)
		{
			int nDigitosMax = NMaxDigitos.ToString().Length;
			return StrDn(nDigitosMax);
		}
		/// <summary>
		/// Builds a composite-format item. Example: (2, 10, false) gives "{2,-10}", left-aligned in
		/// 10 characters; true gives "{2,10}", right-aligned.
		/// </summary>
		public static string StrFormatoOrdemTamanhoAlinhamento(int ordem0, int tamanho, bool bADireita)
		{
			string str = CString.strChaveAbre + ordem0.ToString() + CString.strVirgula + (bADireita ? tamanho.ToString() : CString.strSinalMenos + tamanho.ToString()) + CString.strChaveFecha;
			return str;
		}
		/// <summary>
		/// A negative count gives "", which double.ToString treats as the general format. Example:
		/// 3 gives "F3".
		/// </summary>
		public static string StrFn(int NCasasDecimais)
		{
			return NCasasDecimais >= 0 ? CString.strF + NCasasDecimais.ToString() : string.Empty;
		}
		public static CSzs2D Szs2DFormatoFxEy(int NCasasDecimaisFC, int NCasasDecimaisEL)
		{
			return new CSzs2D(StrFn(NCasasDecimaisFC), StrEn(NCasasDecimaisEL));
		}
		public static CSzs2D Szs2DFormatoFxEy(int NCasasDecimaisFC, int NCasasDecimaisEL, int NDigitosExpoenteEF)
		{
			return new CSzs2D(StrFn(NCasasDecimaisFC), StrEn(NCasasDecimaisEL, NDigitosExpoenteEF));
		}
		public static CSzs2D Szs2DFormatosF(int NCasasDecimaisC, int NCasasDecimaisL)
		{
			return new CSzs2D(StrFn(NCasasDecimaisC), StrFn(NCasasDecimaisL));
		}
		public static CSzs3D Szs3DFormatosF(int NCasasDecimaisC, int NCasasDecimaisL, int NCasasDecimaisF)
		{
			return new CSzs3D(StrFn(NCasasDecimaisC), StrFn(NCasasDecimaisL), StrFn(NCasasDecimaisF));
		}
		public static CSzs4D Szs4DFormatosF(int NCasasDecimaisX, int NCasasDecimaisY, int NCasasDecimaisZ, int NCasasDecimaisW)
		{
			return new CSzs4D(StrFn(NCasasDecimaisX), StrFn(NCasasDecimaisY), StrFn(NCasasDecimaisZ), StrFn(NCasasDecimaisW));
		}
		public static string[] StrsFormatosF(int ncd1, int ncd2, int ncd3, int ncd4, int ncd5)
		{
			return new string[] { StrFn(ncd1), StrFn(ncd2), StrFn(ncd3), StrFn(ncd4), StrFn(ncd5) };
		}
		/// <summary>
		/// Extensão do tipo ".bmp" vira apenas "bmp".
		/// </summary>
		/// <param name="strNomeCompletoArquivoProcurado"></param>
		/// <returns></returns>
		public static string StrExtensaoSemPonto(string strNomeCompletoArquivoProcurado)
		{
			return CString.StrSubtracao(Path.GetExtension(strNomeCompletoArquivoProcurado), strPonto);
		}
		/// <summary>
		/// Retorna a extensão sem o ponto inicial.
		/// </summary>
		/// <param name="enumTextFormat"></param>
		/// <returns></returns>
		public static string StrExtensaoSemPonto(EnumTextFormat enumTextFormat)
		{
			return CForm.dicionarioFormatoTexto[enumTextFormat];
		}
		/// <summary>
		/// Extensão do tipo ".bmp" fica ".bmp".
		/// </summary>
		/// <param name="strNomeCompletoArquivoProcurado"></param>
		/// <returns></returns>
		public static string StrExtensaoComPonto(string strNomeCompletoArquivoProcurado)
		{
			return Path.GetExtension(strNomeCompletoArquivoProcurado);
		}
		public static string StrExtensaoComPonto(EnumTextFormat enumTextFormat)
		{
			string strExtensao = strPonto + CForm.dicionarioFormatoTexto[enumTextFormat];
			return strExtensao;
		}
		/// <summary>
		/// Atribui um ponto no início da string, o que deve ser um nome de arquivo extensão.
		/// </summary>
		/// <param name="enumImageFormat"></param>
		/// <returns></returns>
		public static string StrExtensaoComPonto(EnumImageFormat enumImageFormat)
		{
			string strExtensao = strPonto + CForm.dicionarioFormatoImagem[enumImageFormat];
			return strExtensao;
		}
		/// <summary>
		/// Atribui um ponto no início da string, o que deve ser um nome de arquivo extensão.
		/// </summary>
		/// <param name="enumImageFormatRENVOTRA"></param>
		/// <returns></returns>
		public static string StrExtensaoComPonto(EnumImageFormatRENVOTRA enumImageFormatRENVOTRA)
		{
			string strExtensao = strPonto + CForm.dicionarioFormatoImagemRENVOTRA[enumImageFormatRENVOTRA];
			return strExtensao;
		}
		/// <summary>
		/// Extensão do tipo "I1_1_1_local_0D.dat" vira "*.dat".
		/// </summary>
		/// <returns></returns>
		public static string StrExtensaoComAsteriscoEPonto(string strNomeCompletoArquivoProcurado)
		{
			string strExtensao = Path.GetExtension(strNomeCompletoArquivoProcurado);
			return "*" + strExtensao;
		}
		/// <summary>
		/// Da string [strComNumerosNoFim = "I1_1_36"] subtrai a parte final "36" e retorna o prefixo "I1_1_".
		/// </summary>
		/// <param name="strComNumerosNoFim"></param>
		/// <returns></returns>
		public static string StrSubtracaoNumerosFinais(string strComNumerosNoFim)
		{
			char[] vc = strComNumerosNoFim.ToCharArray();
			List<char> vrc = new List<char>();
			string strChar;
			string strUltimaParte = string.Empty;
			bool bEhNumerico;
			for (int iChar = vc.Length - 1; iChar >= 0; iChar--)
			{
				strChar = vc[iChar].ToString();
				bEhNumerico = int.TryParse(strChar, out int iValor);
				if (bEhNumerico)
					strUltimaParte = strChar + strUltimaParte;
				else
					break;
			}
			return CString.StrSubtracao(strComNumerosNoFim, strUltimaParte);
		}
		/// <summary>
		/// A comma takes precedence over a period, so "1.234,5" gives ','. When neither is present
		/// the result is '0', which callers must test for.
		/// </summary>
		public static char ObtemSeparador(string str)
		{
			char cSeparador = '0';
			if (str.Contains(cVirgula))
				cSeparador = cVirgula;
			else if (str.Contains(CString.cPonto))
				cSeparador = CString.cPonto;
			return cSeparador;
		}
		/// <summary>
		/// Retorna o caractere "," ou "." (vírgula ou ponto) da string de entrada
		/// </summary>
		/// <param name="str"></param>
		/// <returns></returns>
		public static char ObtemSeparadorDecimal(string str)
		{
			char cSeparador = '0';
			if (str.Contains(cVirgula))
				cSeparador = cVirgula;
			else if (str.Contains(cPonto))
				cSeparador = cPonto;
			return cSeparador;
		}
		/// <summary>
		/// Retorna ' ' (caractere branco) ou '\t' (tabulação) da string de entrada.
		/// </summary>
		/// <param name="str"></param>
		/// <returns></returns>
		public static char ObtemSeparadorDeStringsNaLinha(string str)
		{
			char cSeparador = '0';
			if (str.Contains(CString.cEspacoBranco))
				cSeparador = CString.cEspacoBranco;
			else if (str.Contains(CString.cTabulacao))
				cSeparador = CString.cTabulacao;
			return cSeparador;
		}
		/// <summary>
		/// Retorna apenas as linhas do cabeçalho
		/// </summary>
		/// <param name="listaEntrada"></param>
		/// <param name="strChaveFimCabecalhoInclusive"></param>
		/// <returns></returns>
		public static ArrayList ObtemLinhas(ArrayList listaEntrada, string strChaveFimCabecalhoInclusive)
		{
			ArrayList listSaida = new ArrayList();
			int nLinhasCabecalho = CLinhaWF.ObtemNumeroLinhaInclusiveNoArrayList(listaEntrada, strChaveFimCabecalhoInclusive);
			for (int iLinhaCabecalho = 0; iLinhaCabecalho <= nLinhasCabecalho; iLinhaCabecalho++)
				listSaida.Add(listaEntrada[iLinhaCabecalho] as CLinhaWF);
			return listSaida;
		}
		/// <summary>
		/// The key must be present: there is no bounds check, so a missing key runs past the array
		/// and throws.
		/// </summary>
		public static int ObtemNumeroLinhaNoArray1D(string[] strsDados, string strChave)
		{
			int iLinha = 0;
			while (!strsDados[iLinha].Contains(strChave))
				iLinha++;
			return iLinha;
		}
		/// <summary>
		/// Obtém o nome base que está no fim da string de entrada, com a extensão do formato de texto dado.
		/// Ex.: C:\Pasta\...\Subpasta\Arquivo.dat vira Arquivo.txt
		/// </summary>
		/// <param name="strNomeCompletoArquivoEntrada"></param>
		/// <returns></returns>
		public static string ObtemNomeBaseMaisExtensao(string strNomeCompletoArquivoEntrada, EnumTextFormat enumTextFormat)
		{
			return Path.GetFileNameWithoutExtension(strNomeCompletoArquivoEntrada) + strPonto + CForm.dicionarioFormatoTexto[enumTextFormat];
		}
		/// <summary>
		/// Obtém o nome base que está no fim da string de entrada, a partir da pasta corrente, mas não inclui a extensão.
		/// Ex.: C:\Pasta1\...\Subpasta\Arquivo.dat vira C:\Pasta1\...\Subpasta\Arquivo
		/// Obs.: Não inclui a extensão atual
		/// </summary>
		/// <param name="strNomeArquivoCompletoComExtensao"></param>
		/// <returns></returns>
		public static string ObtemNomeBaseCompletoSemExtensao(string strNomeArquivoCompletoComExtensao)
		{
			return Path.GetDirectoryName(strNomeArquivoCompletoComExtensao) + Path.DirectorySeparatorChar + Path.GetFileNameWithoutExtension(strNomeArquivoCompletoComExtensao);
		}
		/// <summary>
		/// Usado para carregar todos os arquivos em uma pasta (por drag-and-drop)
		/// </summary>
		/// <param name="strs"></param>
		/// <param name="strNomeArquivoSaidaSemExtensao"></param>
		/// <returns></returns>
		public static string[] ObtemNomesArquivos(string[] strsNomesVariosArquivos, string strExtArquivosDesejados)
		{
			// The comparison is ordinal and case-sensitive, and the extension must include its
			// period: ".dat" does not match "x.DAT".
			CListString lstrNomesArquivos = new CListString();
			for (int iArq = 0; iArq < strsNomesVariosArquivos.Length; iArq++)
				if (Path.GetExtension(strsNomesVariosArquivos[iArq]).Equals(strExtArquivosDesejados))
					lstrNomesArquivos.Add(strsNomesVariosArquivos[iArq]);
			return CString.ToArray1DString(lstrNomesArquivos);
		}
		#endregion
		#region Abrir e salvar arquivos de texto

		/// <summary>
		/// Obtém o nome do arquivo usando SaveFileDialog.
		/// </summary>
		/// <param name="enumTextFormat"></param>
		/// <returns></returns>
		public static string ObtemNomeCompletoArquivoTexto_Save(EnumTextFormat enumTextFormat)
		{
			string strNomeArquivoSaida = string.Empty;
			SaveFileDialog dlgSave = CriaSaveFileDialogTexto(enumTextFormat);
			if (dlgSave.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				strNomeArquivoSaida = dlgSave.FileName;
				CForm.LiberaEAnula(dlgSave);
			}
			return strNomeArquivoSaida;
		}
		/// <summary>
		/// Obtém o nome do arquivo usando SaveFileDialog.
		/// </summary>
		/// <param name="enumTextFormat"></param>
		/// <param name="strTituloSave"></param>
		/// <returns></returns>
		public static string ObtemNomeCompletoArquivoTexto_Save(EnumTextFormat enumTextFormat, string strTituloSave)
		{
			string strNomeArquivoSaida = string.Empty;
			SaveFileDialog dlgSave = CriaSaveFileDialogTexto(enumTextFormat, strTituloSave);
			if (dlgSave.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				strNomeArquivoSaida = dlgSave.FileName;
				CForm.LiberaEAnula(dlgSave);
			}
			return strNomeArquivoSaida;
		}
		/// <summary>
		/// Obtém o nome na pasta de trabalho de um arquivo PDF de saída com nome e extensão novos definidos por SaveFileDialog.
		/// </summary>
		/// <param name="strTituloSave"></param>
		/// <returns></returns>
		public static string ObtemNomeCompletoArquivoPDF_Save(string strTituloSave, Rectangle pageSize, float marginLeft, float marginRight, float marginTop, float marginBottom, out Document document, out PdfWriter pdfWriter)
		{
			string strNomeArquivoSaida = string.Empty;
			document = null;
			pdfWriter = null;
			SaveFileDialog dlgSave = CriaSaveFileDialogTexto(EnumTextFormat.pdf, strTituloSave);
			if (dlgSave.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				strNomeArquivoSaida = dlgSave.FileName;
				document = new Document(pageSize, marginLeft, marginRight, marginTop, marginBottom);
				// The stream from OpenFile is handed to the writer, which owns it from here;
				// closing the document closes the file.
				pdfWriter = PdfWriter.GetInstance(document, dlgSave.OpenFile());
				CForm.LiberaEAnula(dlgSave);
			}
			return strNomeArquivoSaida;
		}
		/// <summary>
		/// Obtém o nome na pasta de trabalho de um arquivo PDF de saída com nome e extensão novos definidos por SaveFileDialog.
		/// </summary>
		/// <param name="strTituloSave"></param>
		/// <returns></returns>
		public static string ObtemNomeCompletoArquivoPDF_Save(string strTituloSave, out Document document, out PdfWriter pdfWriter)
		{
			string strNomeArquivoSaida = string.Empty;
			document = null;
			pdfWriter = null;
			SaveFileDialog dlgSave = CriaSaveFileDialogTexto(EnumTextFormat.pdf, strTituloSave);
			if (dlgSave.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				strNomeArquivoSaida = dlgSave.FileName;
				// A4 page with margins in points: 30 on the left and 20 on the right, top and
				// bottom.
				document = new Document(PageSize.A4, 30, 20, 20, 20);
				pdfWriter = PdfWriter.GetInstance(document, dlgSave.OpenFile());
				CForm.LiberaEAnula(dlgSave);
			}
			return strNomeArquivoSaida;
		}
		/// <summary>
		/// Obtém o nome na pasta de trabalho de um arquivo PDF de saída com nome e extensão novos definidos por SaveFileDialog.
		/// </summary>
		/// <param name="strTituloSave"></param>
		/// <returns></returns>
		public static string ObtemNomeCompletoArquivoPDF_Save(string strTituloSave, out Stream stream)
		{
			string strNomeArquivoSaida = string.Empty;
			stream = null;
			SaveFileDialog dlgSave = CriaSaveFileDialogTexto(EnumTextFormat.pdf, strTituloSave);
			if (dlgSave.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				strNomeArquivoSaida = dlgSave.FileName;
				stream = dlgSave.OpenFile();
				CForm.LiberaEAnula(dlgSave);
			}
			return strNomeArquivoSaida;
		}

		/// <summary>
		/// Obtém nome do arquivo a ser aberto usando OpenFileDialog.
		/// </summary>
		/// <param name="enumTextFormat"></param>
		/// <param name="strTituloOpen"></param>
		/// <returns></returns>
		public static string ObtemNomeCompletoArquivoTexto_Open(EnumTextFormat enumTextFormat, string strTituloOpen)
		{
			string strNomeArquivoOpen = string.Empty;
			OpenFileDialog dlgOpen = CriaOpenFileDialogTexto(enumTextFormat, strTituloOpen);
			if (dlgOpen.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				strNomeArquivoOpen = dlgOpen.FileName;
				CForm.LiberaEAnula(dlgOpen);
			}
			return strNomeArquivoOpen;
		}
		/// <summary>
		/// Obtém nome do arquivo a ser aberto usando OpenFileDialog e extensao padrão.
		/// </summary>
		/// <param name="enumTextFormat"></param>
		/// <param name="strTituloOpen"></param>
		/// <returns></returns>
		public static string ObtemNomeCompletoArquivoTexto_Open(EnumTextFormat enumTextFormat, string strTituloOpen, out string strExtPadrao)
		{
			string strNomeArquivoOpen = string.Empty;
			strExtPadrao = string.Empty;
			OpenFileDialog dlgOpen = CriaOpenFileDialogTexto(enumTextFormat, strTituloOpen);
			if (dlgOpen.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				strNomeArquivoOpen = dlgOpen.FileName;
				strExtPadrao = dlgOpen.DefaultExt;
				CForm.LiberaEAnula(dlgOpen);
			}
			return strNomeArquivoOpen;
		}
		/// <summary>
		/// Returns null, not an empty array, when the dialog is cancelled.
		/// </summary>
		public static string[] ObtemNomesCompletosArquivosTexto_Open(EnumTextFormat enumTextFormat, string strTituloOpen)
		{
			string[] strsNomesArquivoOpen = null;
			OpenFileDialog dlgOpen = CriaOpenFileDialogTexto(enumTextFormat, strTituloOpen, true);
			if (dlgOpen.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				strsNomesArquivoOpen = dlgOpen.FileNames;
				CForm.LiberaEAnula(dlgOpen);
			}
			return strsNomesArquivoOpen;
		}

		#endregion
		#region Nomes de arquivos a serem salvos
		/// <summary>
		/// No mesmo diretório do arquivo de entrada cria o nome no mesmo diretório da entrada, com nome e mesma extensão do arquivo de entrada.
		/// </summary>
		/// <param name="strNomeCompletoArquivoEntrada"></param>
		/// <param name="strNomeBaseSaida"></param>
		/// <returns></returns>
		public static string ObtemNomeCompletoArquivoSaida(string strNomeCompletoArquivoEntrada, string strNomeBaseSaida)
		{
			string strNomeCompletoPasta, strExtensaoComPonto;
			strNomeCompletoPasta = ObtemNomeCompletoPastaComBarrasEExtensaoComPonto(strNomeCompletoArquivoEntrada, out strExtensaoComPonto);
			return strNomeCompletoPasta + strNomeBaseSaida + strExtensaoComPonto;
		}
		/// <summary>
		/// No mesmo diretório do arquivo de entrada cria o nome no mesmo diretório da entrada, 
		/// com nome base de saída e mesma extensão do arquivo de entrada.
		/// </summary>
		/// <param name="strNomeCompletoArquivoEntrada"></param>
		/// <param name="strNomeBaseArquivoSaidaSemExtensao"></param>
		/// <returns></returns>
		public static string ObtemNomeArquivoSaidaSemExtensao(string strNomeCompletoArquivoEntrada, string strNomeBaseArquivoSaidaSemExtensao)
		{
			return ObtemNomeCompletoPastaComBarras(strNomeCompletoArquivoEntrada) + strNomeBaseArquivoSaidaSemExtensao;
		}
		/// <summary>
		/// retorna nome da base de saída com a extensão escolhida.
		/// </summary>
		/// <param name="strNomeCompletoArquivoEntrada"></param>
		/// <param name="enumTextFormatExtensaoSaida"></param>
		/// <param name="strNomeBaseComExtensaoSaida"></param>
		/// <returns></returns>
		public static string ObtemNomeCompletoArquivoSaida_TrocaExtensao(string strNomeCompletoArquivoEntrada, EnumTextFormat enumTextFormatExtensaoSaida, out string strNomeBaseComExtensaoSaida)
		{
			strNomeBaseComExtensaoSaida = Path.GetFileNameWithoutExtension(strNomeCompletoArquivoEntrada) + CString.strPonto + CForm.dicionarioFormatoTexto[enumTextFormatExtensaoSaida];
			return Path.GetDirectoryName(strNomeCompletoArquivoEntrada) + Path.DirectorySeparatorChar + strNomeBaseComExtensaoSaida;
		}

		/// <summary>
		/// Names are numbered from 1, zero-padded to the width of NArquivosSaida, and keep the
		/// extension of the input. Example: input "C:\d\img.tif", base "out", 12 files gives
		/// "C:\d\out01.tif" to "C:\d\out12.tif". A count of zero gives an empty array.
		/// </summary>
		public static string[] ObtemNomesCompletosArquivosSaida(int NArquivosSaida, string strNomeCompletoArquivoEntrada, string strNomeBaseArquivoSaidaSemExtensao)
		{
			string[] strsNomesArquivosSaida = new string[NArquivosSaida];
			string strNomeArquivoSaidaSemExtensao = ObtemNomeArquivoSaidaSemExtensao(strNomeCompletoArquivoEntrada, strNomeBaseArquivoSaidaSemExtensao);
			string strExtensaoSaident = Path.GetExtension(strNomeCompletoArquivoEntrada);
			string strDnMax = CString.StrDnMax(NArquivosSaida);
			for (int iImagemSaida = 0; iImagemSaida < NArquivosSaida; iImagemSaida++)
				strsNomesArquivosSaida[iImagemSaida] = strNomeArquivoSaidaSemExtensao + (iImagemSaida + 1).ToString(strDnMax) + strExtensaoSaident;
			return strsNomesArquivosSaida;
		}
		/// <summary>
		/// Same numbering as the overload above, but the extension is given and must include its
		/// leading period.
		/// </summary>
		public static string[] ObtemNomesCompletosArquivosSaida(int NArquivosSaida, string strNomeCompletoArquivoEntrada, string strNomeBaseArquivoSaidaSemExtensao, string strExtensaoSaidaComPonto)
		{
			string[] strsNomesArquivosSaida = new string[NArquivosSaida];
			string strNomeArquivoSaidaSemExtensao = ObtemNomeArquivoSaidaSemExtensao(strNomeCompletoArquivoEntrada, strNomeBaseArquivoSaidaSemExtensao);
			string strDnMax = CString.StrDnMax(NArquivosSaida);
			for (int iImagemSaida = 0; iImagemSaida < NArquivosSaida; iImagemSaida++)
				strsNomesArquivosSaida[iImagemSaida] = strNomeArquivoSaidaSemExtensao + (iImagemSaida + 1).ToString(strDnMax) + strExtensaoSaidaComPonto;
			return strsNomesArquivosSaida;
		}
		public static string[] ObtemNomesCompletosArquivosComMesmaExtensaoDoSelecionado(string strNomeCompletoArquivoSelecionado)
		{
			return ObtemNomesCompletosArquivosComMesmaExtensaoDoSelecionado(strNomeCompletoArquivoSelecionado, out string str);
		}
		public static string[] ObtemNomesCompletosArquivosComMesmaExtensaoDoSelecionado(string strNomeCompletoArquivoSelecionado, out string strExtensaoSemPonto)
		{
			string strNomeCompletoPasta, strExtensaoComAsteriscoEPonto;
			strNomeCompletoPasta = ObtemNomeCompletoPastaEExtensaoComAsteriscoEPonto(strNomeCompletoArquivoSelecionado, out strExtensaoComAsteriscoEPonto);
			// Directory.GetFiles returns no particular order. With a three-letter extension, the
			// Windows pattern "*.dat" also matches longer extensions that begin with it, such as
			// ".data".
			string[] strsNomesCompletosArquivosComMesmaExtensaoDoSelecionado = Directory.GetFiles(strNomeCompletoPasta, strExtensaoComAsteriscoEPonto);
			strExtensaoSemPonto = CString.StrExtensaoSemPonto(strNomeCompletoArquivoSelecionado);
			return strsNomesCompletosArquivosComMesmaExtensaoDoSelecionado;
		}
		/// <summary>
		/// Da string de entrada obtém a parte correspondente à pasta corrente e acrescenta barra inclinada final "\" se não existe no caminho da pasta
		/// </summary>
		/// <param name="strNomeCompletoArquivoEntrada">Nome completo do arquivo vindo de OpenFileDialog</param>
		/// <returns></returns>
		public static string ObtemNomeCompletoPastaComBarras(string strNomeCompletoArquivoEntrada)
		{
			return Path.GetDirectoryName(strNomeCompletoArquivoEntrada) + Path.DirectorySeparatorChar;
		}
		public static string ObtemNomeCompletoPastaComBarras(string strNomeCompletoArquivoEntrada, out string strExtensaoComPonto)
		{
			strExtensaoComPonto = CString.StrExtensaoComPonto(strNomeCompletoArquivoEntrada);
			return ObtemNomeCompletoPastaComBarras(strNomeCompletoArquivoEntrada);
		}

		public static string ObtemNomeCompletoPastaEExtensaoComAsteriscoEPonto(string strNomeCompletoArquivoEntrada, out string strExtensaoComAsteriscoEPonto)
		{
			strExtensaoComAsteriscoEPonto = CString.StrExtensaoComAsteriscoEPonto(strNomeCompletoArquivoEntrada);
			return Path.GetDirectoryName(strNomeCompletoArquivoEntrada);
		}
		public static string ObtemNomeCompletoPastaEExtensaoComPonto(string strNomeCompletoArquivoEntrada, out string strExtensaoComPonto)
		{
			strExtensaoComPonto = Path.GetExtension(strNomeCompletoArquivoEntrada);
			return Path.GetDirectoryName(strNomeCompletoArquivoEntrada);
		}
		public static string ObtemNomeCompletoPastaComBarrasEExtensaoComPonto(string strNomeCompletoArquivoEntrada, out string strExtensaoComPonto)
		{
			strExtensaoComPonto = Path.GetExtension(strNomeCompletoArquivoEntrada);
			return ObtemNomeCompletoPastaComBarras(strNomeCompletoArquivoEntrada);
		}
		/// <summary>
		/// Cria uma nova pasta dentro da pasta do arquivo de entrada se ele já não existir, e confere se há barra inclinada no fim.
		/// </summary>
		/// <param name="strNomeCompletoArquivoEntrada"></param>
		/// <param name="strNomeNovaPasta"></param>
		/// <param name="strExtensaoComPonto"></param>
		/// <returns></returns>
		public static string ObtemNomeCompletoNovaPastaComBarrasEExtensaoComPonto(string strNomeCompletoArquivoEntrada, string strNomeNovaPasta, out string strExtensaoComPonto)
		{
			string strPasta = ObtemNomeCompletoPastaComBarrasEExtensaoComPonto(strNomeCompletoArquivoEntrada, out strExtensaoComPonto);
			string strNovaPasta = Path.Combine(strPasta, strNomeNovaPasta);
			Directory.CreateDirectory(strNovaPasta);
			return strNovaPasta + Path.DirectorySeparatorChar;
		}
		public static string ObtemNomeCompletoPastaComBarrasEExtensaoComAsteriscoEPonto(string strNomeCompletoArquivoEntrada, out string strExtensaoComAsteriscoEPonto)
		{
			strExtensaoComAsteriscoEPonto = CString.StrExtensaoComAsteriscoEPonto(strNomeCompletoArquivoEntrada);
			return ObtemNomeCompletoPastaComBarras(strNomeCompletoArquivoEntrada);
		}
		#endregion
		#region Dialogs para Salvar e Abrir Texto
		/// <summary>
		/// FilterIndex is one-based in WinForms, so 2 selects the second entry of the filter list.
		/// An empty title switches to the default title; a null title throws.
		/// </summary>
		public static OpenFileDialog CriaOpenFileDialogTexto(EnumTextFormat enumFormatoTexto, string strTituloDlg, int indiceFiltro, bool bSelecaoMultiplosArquivos)
		{
			OpenFileDialog dlgOpen = new OpenFileDialog();
			string strFormatoTexto = CForm.dicionarioFormatoTexto[enumFormatoTexto];
			dlgOpen.Title = strTituloDlg.Equals(string.Empty) ? string.Format("Abrir Arquivo de Texto do Tipo {0}", strFormatoTexto) : strTituloDlg;
			dlgOpen.DefaultExt = "." + strFormatoTexto;
			dlgOpen.Filter = CForm.STRFiltroDLG_Texto(enumFormatoTexto);
			dlgOpen.FilterIndex = indiceFiltro;
			dlgOpen.Multiselect = bSelecaoMultiplosArquivos;
			return dlgOpen;
		}
		public static OpenFileDialog CriaOpenFileDialogTexto(EnumTextFormat enumFormatoTexto, string strTituloDlg, bool bSelecaoMultiplosArquivos)
		{
			OpenFileDialog dlgOpen = new OpenFileDialog();
			string strFormatoTexto = CForm.dicionarioFormatoTexto[enumFormatoTexto];
			dlgOpen.Title = strTituloDlg.Equals(string.Empty) ? string.Format("Abrir Arquivo de Texto do Tipo {0}", strFormatoTexto) : strTituloDlg;
			dlgOpen.DefaultExt = "." + strFormatoTexto;
			dlgOpen.Filter = CForm.STRFiltroDLG_Texto(enumFormatoTexto);
			dlgOpen.FilterIndex = 2;
			dlgOpen.Multiselect = bSelecaoMultiplosArquivos;
			return dlgOpen;
		}
		public static OpenFileDialog CriaOpenFileDialogTexto(EnumTextFormat enumFormatoTexto)
		{
			return CString.CriaOpenFileDialogTexto(enumFormatoTexto, string.Empty, 2, false);
		}
		public static OpenFileDialog CriaOpenFileDialogTexto(EnumTextFormat enumFormatoTexto, string strTituloDlg)
		{
			return CString.CriaOpenFileDialogTexto(enumFormatoTexto, strTituloDlg, 2, false);
		}
		public static SaveFileDialog CriaSaveFileDialogTexto(EnumTextFormat enumFormatoTexto)
		{
			// FilterIndex 2 selects the second entry of the filter list built by CForm.
			SaveFileDialog dlgSave = new SaveFileDialog()
			{
				Title = "Salvar Arquivo de Texto Como...",
				DefaultExt = "." + CForm.dicionarioFormatoTexto[enumFormatoTexto],
				Filter = CForm.STRFiltroDLG_Texto(enumFormatoTexto),
				FilterIndex = 2
			};
			return dlgSave;
		}
		/// <summary>
		/// The given title replaces the default even when it is empty.
		/// </summary>
		public static SaveFileDialog CriaSaveFileDialogTexto(EnumTextFormat enumFormatoTexto, string strTituloDlg)
		{
			SaveFileDialog dlgSave = CriaSaveFileDialogTexto(enumFormatoTexto);
			dlgSave.Title = strTituloDlg;
			return dlgSave;
		}
		#endregion
		#region Operações com strings
		/// <summary>
		/// Elimina espaços branco: comum quando um arquivo de texto tem formatação de dados diferente entre linhas
		/// </summary>
		/// <param name="strComVariosEspacos"></param>
		/// <returns></returns>
		public static string StrComApenasUmEspaco(string strComVariosEspacos)
		{
			string strRetorno;
			if (EStringNaoNulaENaoVazia(strComVariosEspacos) && strComVariosEspacos.Contains(cEspacoBranco))
			{
				CListString lstrPartes = new CListString();
				string[] strsPalavras = strComVariosEspacos.Split(cEspacoBranco);
				for (int iPalavra = 0; iPalavra < strsPalavras.Length; iPalavra++)
					if (!strsPalavras[iPalavra].Equals(string.Empty) && !strsPalavras[iPalavra].Equals(" "))
						lstrPartes.Add(strsPalavras[iPalavra]);
				// The guard above rules out whitespace-only text, so at least one non-empty part
				// exists here.
				strRetorno = lstrPartes[0];
				for (int iParte = 1; iParte < lstrPartes.Count; iParte++) 
					strRetorno = strRetorno + string.Format(" {0}", lstrPartes[iParte]);
			}
			else
				strRetorno = strComVariosEspacos;
			return strRetorno;
		}
		public static string StrComApenasUmEspaco(System.Windows.Controls.TextBox textBoxEntrada)
		{
			return CString.StrComApenasUmEspaco(textBoxEntrada.Text);
		}
		/// <summary>
		/// Define a saída com [nCasasDecimais] casas decimais e usa o separador decimal do CultureInfo do Computador do verificador da entrada. 
		/// Ex.: -12,3 ou -12.3 para o TextBox do Verificador.
		/// </summary>
		/// <param name="textBoxEntrada"></param>
		/// <returns></returns>
		public static string ArredondaEConverteParaString(double x, int nCasasDecimais)
		{
			return x.ToString("F" + nCasasDecimais, CultureInfo.CurrentUICulture);
		}
		/// <summary>
		/// Define a saída com [nCasasDecimais] casas decimais e troca a vírgula pelo separador dado. 
		/// Ex.: -12,3 ou -12.3 para o TextBox do Verificador.
		/// </summary>
		/// <param name="textBoxEntrada"></param>
		/// <returns></returns>
		public static string ArredondaEConverteParaString(double x, char cSeparador, int nCasasDecimais)
		{
			string strX = x.ToString("F" + nCasasDecimais, CultureInfo.CurrentUICulture);
			strX = strX.Replace(CString.cVirgula, cSeparador);
			return strX;
		}
		/// <summary>
		/// Remove todos os zeros do esqquerda até encontrar um caractere diferente de "0".
		/// </summary>
		/// <param name="strEntrada"></param>
		/// <returns></returns>
		public static string StrRemoveZerosEsquerda(string strEntrada)
		{
			char[] vc = strEntrada.ToCharArray();
			int iChar = 0;
			while (iChar < vc.Length)
			{
				while (iChar < vc.Length && vc[iChar].Equals(CString.cZero))
					iChar++;
				break;
			}
			return strEntrada.Substring(iChar, strEntrada.Length - iChar);
		}
		/// <summary>
		/// Strips only trailing '0' characters. Example: "1.500" gives "1.5"; "000" gives "".
		/// </summary>
		public static string StrRemoveZerosDireita(string strEntrada)
		{
			char[] vc = strEntrada.ToCharArray();
			int iChar = vc.Length - 1;
			while (iChar >= 0)
			{
				while (iChar >= 0 && vc[iChar].Equals(CString.cZero))
					iChar--;
				break;
			}
			return strEntrada.Substring(0, iChar + 1);
		}
		/// <summary>
		/// Works on the decimal text of the integer. Example: 1200 gives "12"; -120 gives "-12"; 0
		/// gives "".
		/// </summary>
		public static string StrRemoveZerosDireita(int valorEntrada)
		{
			string str = valorEntrada.ToString();
			char[] vc = str.ToCharArray();
			int iChar = vc.Length - 1;
			while (iChar >= 0)
			{
				while (iChar >= 0 && vc[iChar].Equals(CString.cZero))
					iChar--;
				break;
			}
			return str.Substring(0, iChar + 1);
		}
		/// <summary>
		/// False for null, empty and whitespace-only text; the second test adds nothing beyond the
		/// first.
		/// </summary>
		public static bool EStringNaoNulaENaoVazia(string strEntrada)
		{
			return !string.IsNullOrWhiteSpace(strEntrada) && !string.IsNullOrEmpty(strEntrada);
		}
		/// <summary>
		/// Aplica apenas um espaço em branco por lacuna e separa as palavras
		/// </summary>
		/// <param name="cSeparador"></param>
		/// <param name="strEntrada"></param>
		/// <returns></returns>
		public static string[] Split(char cSeparador, string strEntrada)
		{
			return CString.StrComApenasUmEspaco(strEntrada).Split(cSeparador);
		}
		/// <summary>
		/// Aplica apenas um espaço em branco por lacuna e separa as palavras
		/// </summary>
		/// <param name="cSeparador"></param>
		/// <param name="strEntrada"></param>
		/// <returns></returns>
		public static string[] Split(string strSeparador, string strEntrada)
		{
			return CString.Split(System.Convert.ToChar(strSeparador), strEntrada);
		}
		/// <summary>
		/// The number is written with the current culture before splitting, so splitting on the
		/// decimal mark must use that culture's mark.
		/// </summary>
		public static string[] Split(string strSeparador, double valorEntrada)
		{
			return CString.Split(strSeparador, valorEntrada.ToString());
		}
		public static string[] Split(char cSeparador, double valorEntrada)
		{
			return CString.Split(cSeparador.ToString(), valorEntrada);
		}
		/// <summary>
		/// Identifica pela propriedade Length qual é a string de maior comprimento e retorna apenas a maior string.
		/// </summary>
		/// <param name="strsLegendasBR"></param>
		/// <returns></returns>
		public static string STRMaxima(string[] strsLegendasBR)
		{
			string strMaxima = strsLegendasBR[0];
			for (int iStr = 1; iStr < strsLegendasBR.Length; iStr++)
			{
				if (strMaxima.Length < strsLegendasBR[iStr].Length)
					strMaxima = strsLegendasBR[iStr];
			}
			return strMaxima;
		}
		/// <summary>
		/// Inserts strAdicionada just before the first occurrence of the marker; without the
		/// marker, the input is returned unchanged. Example: ("ab.txt", ".txt", "_1") gives
		/// "ab_1.txt".
		/// </summary>
		public static string AdicionaEm(string strEntrada, string strFinalDaParteAnterior, string strAdicionada)
		{
			string strFinal = strEntrada;
			if (strEntrada.Contains(strFinalDaParteAnterior))
			{
				int iInicio = strEntrada.IndexOf(strFinalDaParteAnterior);
				string str1 = strEntrada.Substring(0, iInicio);
				string str2 = strEntrada.Substring(iInicio, strEntrada.Length - iInicio);
				strFinal = str1 + strAdicionada + str2;
			}
			return strFinal;
		}
		public static string RemoveChars(string strCompleta, char[] vtcParaRemocao)
		{
			string strRetorno = strCompleta;
			char cProcurado;
			for (int iChar = 0; iChar < strRetorno.Length; iChar++)
			{
				cProcurado = strRetorno.ElementAt(iChar);
				for (int iCharProcurado = 0; iCharProcurado < vtcParaRemocao.Length; iCharProcurado++)
					if (cProcurado.Equals(vtcParaRemocao[iCharProcurado]))
					{
						// After a removal the next character shifts into iChar, so the index steps
						// back to test that position again. Example: ("a,,b", [',']) gives "ab".
						strRetorno = strRetorno.Remove(iChar, 1);
						iChar--;
						break;
					}
			}
			return strRetorno;
		}
		/// <summary>
		/// Repeats until no occurrence is left, so a removal that joins text into a new occurrence
		/// is removed too. Example: removing "ab" from "aabb" gives "ab" and then "".
		/// </summary>
		public static string Remove(string strCompleta, string strParaRemocao)
		{
			string strRetorno = strCompleta;
			while (true)
			{
				bool bAindaExiste = false;
				if (strRetorno.Contains(strParaRemocao))
				{
					int i = strRetorno.IndexOf(strParaRemocao);
					string str1 = strRetorno.Substring(0, i);
					string str2 = str1 + strParaRemocao;
					string str3 = strRetorno.Substring(str2.Length, strRetorno.Length - str2.Length);
					strRetorno = str1 + str3;
					bAindaExiste = true;
				}
				if (!bAindaExiste)
					break;
			}
			return strRetorno;
		}
		/// <summary>
		/// posicao0 must lie in 0 to Length - 1, for the same reason as above: the output is always
		/// one element shorter than the input.
		/// </summary>
		public static string[] DeletaUmElemento(string[] strsEntrada, int posicao0)
		{
			string[] strsSaida = new string[strsEntrada.Length - 1];
			int jSaida = 0;
			for (int i = 0; i < strsEntrada.Length; i++)
				if (i != posicao0)
					strsSaida[jSaida++] = strsEntrada[i];
			return strsSaida;
		}

		/// <summary>
		/// The delimiter must be present; otherwise IndexOf gives -1 and Substring throws.
		/// </summary>
		public static string StrSubstring(string strMaior, char cLimiteSuperiorExclusivo)
		{
			int iLimite = strMaior.IndexOf(cLimiteSuperiorExclusivo);
			return strMaior.Substring(0, iLimite);
		}
		/// <summary>
		/// Falls back to the second delimiter when the first is missing or at position 0. If
		/// neither is found past position 0, the whole string is returned. Example: ("12.5", ',',
		/// '.') gives "12".
		/// </summary>
		public static string StrSubstring(string strMaior, char cLimiteSuperiorExclusivo1, char cLimiteSuperiorExclusivo2)
		{
			int iLimite = strMaior.IndexOf(cLimiteSuperiorExclusivo1);
			if (iLimite <= 0)
				iLimite = strMaior.IndexOf(cLimiteSuperiorExclusivo2);
			return iLimite <= 0 ? strMaior : strMaior.Substring(0, iLimite);
		}
		/// <summary>
		/// Obtém o número de strings que contém a string desejada.
		/// </summary>
		/// <param name="listaString"></param>
		/// <param name="strProcurada"></param>
		/// <returns></returns>
		public static int StrContaOcorrencia(CListString listaString, string strProcurada)
		{
			int num = 0;
			for (int iString = 0; iString < listaString.Count; iString++)
			{
				if (listaString[iString].Contains(strProcurada))
					num++;
			}
			return num;
		}
		/// <summary>
		/// Obtém o número de nomes de arquivos que contém a extensão desejada.
		/// </summary>
		/// <param name="strsNomesArquivos"></param>
		/// <param name="strExtensao"></param>
		/// <returns></returns>
		public static int StrContaArquivos(string[] strsNomesArquivos, string strExtensao)
		{
			int num = 0;
			// Counts names containing the text anywhere, not only at the end, so ".dat" also
			// counts "a.dat.bak".
			for (int iString = 0; iString < strsNomesArquivos.Length; iString++)
			{
				if (strsNomesArquivos[iString].Contains(strExtensao))
					num++;
			}
			return num;
		}
		/// <summary>
		/// Obtém o maior comprimento de string de um array de strings.
		/// </summary>
		/// <param name="strs"></param>
		/// <returns></returns>
		public static int StrComprimentoMaximo(string[] strs)
		{
			int comprimentoMaximo = strs[0].Length;
			for (int iStr = 1; iStr < strs.Length; iStr++)
				comprimentoMaximo = Math.Max(comprimentoMaximo, strs[iStr].Length);
			return comprimentoMaximo;
		}
		/// <summary>
		/// Subtrai de uma [strCompleta] uma substring  [strSubtraida], desde que esta esteja contida na primeira.
		/// </summary>
		/// <param name="strCompleta"></param>
		/// <param name="strSubtraida"></param>
		/// <returns></returns>
		public static string StrSubtracao(string strCompleta, string strSubtraida)
		{
			string strResultado = null;
			try
			{
				// Verifica se a segunda está contida na primeira
				if (!strCompleta.Contains(strSubtraida))
					throw new Exception("A string subtraída não está contida na string completa!");

				// Identifica a substring que deve deletada
				int iInicio = strCompleta.IndexOf(strSubtraida);

				string strParte1 = iInicio > 0 ? strCompleta.Substring(0, iInicio) : (string)"";
				string strParteSuprimida = strParte1 + strSubtraida;

				// Verifica se a string a ser subtraída está no fim da string completa
				if (strParteSuprimida.Equals(strCompleta))
					strResultado = strParte1;
				else			// Dá uma string que contém a string parte2
				{
					int iFimParte1 = strParte1.Length + strSubtraida.Length;
					int nLenParte3 = strCompleta.Length - iFimParte1;
					string strParte3 = strCompleta.Substring(iFimParte1, nLenParte3);
					strResultado = strParte1 + strParte3;
				}
			}
			catch (Exception ex) { System.Windows.Forms.MessageBox.Show(ex.Message); }
			return strResultado;
		}
		/// <summary>
		/// Dá uma string da string da string strEntrada que contém strContida
		/// </summary>
		/// <param name="strEntrada"></param>
		/// <param name="strContida"></param>
		/// <param name="cSeparador"></param>
		/// <returns></returns>
		public static string StrSubstrig(string strEntrada, string strContida, char cSeparador)
		{
			string[] strings = strEntrada.Split(cSeparador);
			for (int iString = 0; iString < strings.Length; iString++)
				if (strings[iString].Contains(strContida))
					return strings[iString];
			return "";
		}
		/// <summary>
		/// Substitui os dígitos de uma string normal por dígitos subscritos
		/// </summary>
		/// <param name="strNormal"></param>
		/// <returns></returns>
		public static string Subscrito(string strNormal)
		{
			if (strNormal == null) return strNormal;

			StringBuilder subscrito = new StringBuilder();

			foreach (char c in strNormal)
			{
				var replace = c;
				switch (c)
				{
					case '0':
						replace = '₀';
						break;
					case '1':
						replace = '₁';
						break;
					case '2':
						replace = '₂';
						break;
					case '3':
						replace = '₃';
						break;
					case '4':
						replace = '₄';
						break;
					case '5':
						replace = '₅';
						break;
					case '6':
						replace = '₆';
						break;
					case '7':
						replace = '₇';
						break;
					case '8':
						replace = '₈';
						break;
					case '9':
						replace = '₉';
						break;
				}
				subscrito.Append(replace);
			}
			return subscrito.ToString();
		}
		#endregion
		#region Medidas Estatísticas
		#region ToString
		/// <summary>
		/// Concatena os elementos de determinada CListString em uma nova string.
		/// </summary>
		/// <param name="listStrEntrada"></param>
		/// <returns></returns>
		public static string ToString(CListString listStrEntrada)
		{
			string strRetorno = listStrEntrada[0];
			for (int iStr = 1; iStr < listStrEntrada.Count; iStr++)
				strRetorno = strRetorno + listStrEntrada[iStr];
			return strRetorno;
		}
		/// <summary>
		/// Concatena em tabulada por '\t' dois valores dados na entrada após a formatação pelo CSzs2D que determina o número de casas decimais de cada um.
		/// </summary>
		/// <param name="ptr2d"></param>
		/// <param name="sz2dFormatoXY"></param>
		/// <param name="strSeparador"></param>
		/// <returns></returns>
		public static string ToString(System.Windows.Point ptr2d, CSzs2D sz2dFormatoXY, string strSeparador, bool bImpressaoPortugues)
		{
			string strRetorno = ptr2d.X.ToString(sz2dFormatoXY.STRColunas) + strSeparador + ptr2d.Y.ToString(sz2dFormatoXY.STRLinhas);
			if (!bImpressaoPortugues)
				strRetorno = strRetorno.Replace(CString.cVirgula, CString.cPonto);
			return strRetorno;
		}
		/// <summary>
		/// Concatena em tabulada por '\t' três valores dados na entrada após a formatação pelo CSzs2D que determina o número de casas decimais de cada um.
		/// </summary>
		/// <param name="ptr3d"></param>
		/// <param name="sz3dFormatoXYZ"></param>
		/// <param name="strSeparador"></param>
		/// <returns></returns>
		public static string ToString(System.Windows.Media.Media3D.Point3D ptr3d, CSzs3D sz3dFormatoXYZ, string strSeparador, bool bImpressaoPortugues)
		{
			string strRetorno = ptr3d.X.ToString(sz3dFormatoXYZ.STRColunas) + strSeparador + ptr3d.Y.ToString(sz3dFormatoXYZ.STRLinhas) + strSeparador + ptr3d.Z.ToString(sz3dFormatoXYZ.STRFatias);
			if (!bImpressaoPortugues)
				strRetorno = strRetorno.Replace(CString.cVirgula, CString.cPonto);
			return strRetorno;
		}
		/// <summary>
		/// Concatena em tabulada por '\t' quatro valores dados na entrada após a formatação pelo CSzs2D que determina o número de casas decimais de cada um.
		/// </summary>
		/// <param name="ptr4d"></param>
		/// <param name="sz4dFormatoXYZ"></param>
		/// <param name="strSeparador"></param>
		/// <returns></returns>
		public static string ToString(System.Windows.Media.Media3D.Point4D ptr4d, string[] strsFormatoXYZW, string strSeparador, bool bImpressaoPortugues)
		{
			string strRetorno = ptr4d.X.ToString(strsFormatoXYZW[0]) + strSeparador + ptr4d.Y.ToString(strsFormatoXYZW[1]) 
				+ strSeparador + ptr4d.Z.ToString(strsFormatoXYZW[2]) + strSeparador + ptr4d.W.ToString(strsFormatoXYZW[3]);
			if (!bImpressaoPortugues)
				strRetorno = strRetorno.Replace(CString.cVirgula, CString.cPonto);
			return strRetorno;
		}
		/// <summary>
		/// Fazendo chamada de uma strNumericaEntrada originária de um TextBox, substitui separador decimal ponto por separador do sistem.
		/// </summary>
		/// <param name="strNumericaEntrada"></param>
		/// <returns></returns>
		public static string ToStringNumericaLinguaDoPC(string strNumericaEntrada)
		{
			return strNumericaEntrada.Replace(CString.strPonto, CString.strSeparador);
		}
		/// <summary>
		/// Retorna a cadeia de caracteres de entrada com o separador decimal ponto, não o separador do sistema.
		/// De textBoxEntrada copia o texto e dá um string resultado formatado via double conforme a formatação dada.
		/// </summary>
		/// <param name="textBoxEntrada"></param>
		/// <returns></returns>
		public static string ToStringNumericaLinguaInglesa(System.Windows.Controls.TextBox textBoxEntrada, string strFormatoSaida)
		{
			return ToStringNumericaLinguaInglesa(textBoxEntrada.Text, strFormatoSaida);
		}
		/// <summary>
		/// Retorna a cadeia de caracteres de entrada com o separador decimal ponto, não o separador do sistema.
		/// De textBoxEntrada copia o texto e dá um string resultado formatado via double conforme a formatação dada.
		/// </summary>
		/// <param name="textBoxEntrada"></param>
		/// <returns></returns>
		public static string ToStringNumericaLinguaInglesa(string strNumericaEntrada, string strFormatoSaida)
		{
			return ToStringNumericaLinguaInglesa(CConverte.ToDouble(strNumericaEntrada), strFormatoSaida);
		}
		/// <summary>
		/// Retorna a cadeia de caracteres de entrada com o separador decimal ponto, não o separador do sistema.
		/// De textBoxEntrada copia o texto e dá um string resultado formatado via double conforme a formatação dada.
		/// </summary>
		/// <param name="textBoxEntrada"></param>
		/// <returns></returns>
		public static string ToStringNumericaLinguaInglesa(double valor)
		{
			return valor.ToString().Replace(CString.strVirgula, CString.strPonto);
		}
		/// <summary>
		/// Retorna a cadeia de caracteres de entrada com o separador decimal ponto, não o separador do sistema.
		/// De textBoxEntrada copia o texto e dá um string resultado formatado via double conforme a formatação dada.
		/// </summary>
		/// <param name="textBoxEntrada"></param>
		/// <returns></returns>
		public static string ToStringNumericaLinguaInglesa(double valor, string strFormatoSaida)
		{
			return valor.ToString(strFormatoSaida).Replace(CString.strVirgula, CString.strPonto);
		}
		/// <summary>
		/// Concatena convertendo um Point3D em língua inglesa para ser guardado em arquivo de texto que poderá ser exportado como planilha para o Excel.
		/// </summary>
		/// <param name="ptr3d"></param>
		/// <param name="sz3dFormato"></param>
		/// <param name="strSeparador"></param>
		/// <returns></returns>
		public static string ToStringNumericaLinguaInglesa(System.Windows.Media.Media3D.Point3D ptr3d, CSzs3D sz3dFormato, string strSeparador)
		{
			string strX = CString.ToStringNumericaLinguaInglesa(ptr3d.X, sz3dFormato.STRColunas);
			string strY = CString.ToStringNumericaLinguaInglesa(ptr3d.Y, sz3dFormato.STRLinhas);
			string strZ = CString.ToStringNumericaLinguaInglesa(ptr3d.Z, sz3dFormato.STRFatias);
			return strX + strSeparador + strY + strSeparador + strZ;
		}
		/// <summary>
		/// Retorna em string o valor da posição [linha0] (isto é, da linha[linha0 = 0 a NLinhas-1]; da linha [n], considerando a linha [n = 1 a NLinnhas]) no array de entrada.
		/// </summary>
		/// <param name="listStrNumericasEntrada"></param>
		/// <param name="linha0"></param>
		/// <returns></returns>
		public static string ToString(CListString listStrNumericasEntrada, int linha0)
		{
			return CString.ToStringNumericaLinguaDoPC(listStrNumericasEntrada[linha0]);
		}
		/// <summary>
		/// Every row, including the last, is followed by strFimDeLinha. Each entry must be a
		/// CLinhaWF that has column coluna0.
		/// </summary>
		public static string ToString(ArrayList listaEntrada, int coluna0, string strFimDeLinha)
		{
			string str = (listaEntrada[0] as CLinhaWF).STRS[coluna0] + strFimDeLinha;
			for (int iLinha = 1; iLinha < listaEntrada.Count; iLinha++)
				str = str + (listaEntrada[iLinha] as CLinhaWF).STRS[coluna0] + strFimDeLinha;
			return str;
		}
		/// <summary>
		/// Converte a string do TextBox em um double (segundo o separador right do Control Panel do sistema).
		/// </summary>
		/// <param name="textBoxNumerica"></param>
		/// <param name="strFormatoFn"></param>
		/// <returns></returns>
		public static string ToString_Fn(TextBox textBoxNumerica, string strFormatoFn)
		{
			return CString.ToString_Fn(textBoxNumerica.Text, strFormatoFn);
		}
		/// <summary>
		/// Converte a string de forma flnn. no sistema para string
		/// </summary>
		/// <param name="strNumerica"></param>
		/// <param name="strFormatoFn"></param>
		/// <returns></returns>
		public static string ToString_Fn(string strNumerica, string strFormatoFn)
		{
			return CConverte.ToDouble(strNumerica).ToString(strFormatoFn);
		}
		/// <summary>
		/// Converte a string numérica em inteiro e a formata conforme [strFormatoDn].
		/// </summary>
		/// <param name="strNumerica"></param>
		/// <param name="strFormatoDn"></param>
		/// <returns></returns>
		public static string ToString_Dn(string strNumerica, string strFormatoDn)
		{
			return CConverte.ToInt(strNumerica).ToString(strFormatoDn);
		}

		public static string ToString_Format(string strFormato, string str)
		{
			return string.Format(strFormato, str);
		}

		public static string ToString_Format_Fn(string strFormato, double valor, int ncd)
		{
			string str = ToString_Fn(valor, ncd);
			return string.Format(strFormato, str);
		}

		public static string ToString_Format_En(string strFormato, double valor, int ncd)
		{
			string str = ToString_En(valor, ncd);
			return string.Format(strFormato, str);
		}
		/// <summary>
		/// Converte o valor double para um string do tipo: #,##0.00 se [ncd] for 2.
		/// </summary>
		/// <param name="valor"></param>
		/// <param name="ncd"></param>
		/// <returns></returns>
		public static string ToString_Fn(double valor, int ncd)
		{
			return CString.ToString(valor, CString.StrFn(ncd));
		}
		/// <summary>
		/// Converte o valor double para um string do tipo: #,##0.00 se [ncd] for 2.
		/// </summary>
		/// <param name="valor"></param>
		/// <param name="ncd"></param>
		/// <returns></returns>
		public static string ToString_Fn(string str, int ncd)
		{
			return CString.ToString_Fn(CConverte.ToDouble(str), ncd);
		}
		/// <summary>
		/// Atribui a [strCopia] o valor formatado em notação exponencial e o retorna.
		/// </summary>
		/// <param name="x"></param>
		/// <param name="ncd"></param>
		/// <param name="strCopia"></param>
		/// <returns></returns>
		public static string ToString_Copia_En(double x, int ncd, out string strCopia)
		{
			strCopia = CString.ToString_En(x, ncd);
			return strCopia;
		}
		public static string ToString_Copia(double x, out string strCopia)
		{
			strCopia = x.ToString();
			return strCopia;
		}
		public static string ToString_Copia_Valor(string str, out double valor)
		{
			valor = CConverte.ToDouble(str);
			return valor.ToString();
		}
		public static string ToString_Copia_Fn(double x, int ncd, out string strCopia)
		{
			strCopia = CString.ToString_Fn(x, ncd);
			return strCopia;
		}
		public static string ToString_Copia_Valor_Fn(string str, int ncd, out double valor)
		{
			valor = CConverte.ToDouble(str, ncd);
			return valor.ToString();
		}
		/// <summary>
		/// Converte o valor double para um string do tipo: #.00E+00 se [ncd] for 2, isto é, { 0.00E+00 }.
		/// </summary>
		/// <param name="valor"></param>
		/// <param name="ncd"></param>
		/// <returns></returns>
		public static string ToString_En(double valor, int ncd)
		{
			return CString.ToString(valor, CString.StrEn(ncd));
		}
		/// <summary>
		/// Converte o valor string para um string do tipo: #.00E+00 se [ncd] for 2, isto é, { 0.00E+00 }.
		/// </summary>
		/// <param name="valor"></param>
		/// <param name="ncd"></param>
		/// <returns></returns>
		public static string ToString_En(string str, int ncd)
		{
			return CString.ToString_En(CConverte.ToDouble(str), ncd);
		}
		/// <summary>
		/// Converte o valor double de entrada em uma string conforme o formato de saída definidos como parâmetros.
		/// </summary>
		/// <param name="valor"></param>
		/// <param name="strFormato"></param>
		/// <returns></returns>
		public static string ToString(double valor, string strFormato)
		{
			return valor.ToString(strFormato).Replace(CString.strPonto, CString.strSeparador);
		}
		/// <summary>
		/// Retorna em string o valor da posição [primeira] só com um espaço em branco no lugar da série de espaços nas lacunas no string de entrada.
		/// </summary>
		/// <param name="strEntrada"></param>
		/// <returns></returns>
		public static string ToString(string strEntrada, EnumPosicao0Array enumPosicao0Palavra, char c)
		{
			string[] strings = CString.StrComApenasUmEspaco(strEntrada).Split(c);
			int num = strings.Length;
			string str = string.Empty;
			if (enumPosicao0Palavra == EnumPosicao0Array.Primeira)
				str = strings[0];
			else if (enumPosicao0Palavra == EnumPosicao0Array.Ultima)
				str = strings[num - 1];
			else
			{
				if (enumPosicao0Palavra == EnumPosicao0Array.Segunda && num >= 2)
					str = strings[1];
				else if (enumPosicao0Palavra == EnumPosicao0Array.Terceira && num >= 3)
					str = strings[2];
				else if (enumPosicao0Palavra == EnumPosicao0Array.Antipenultima && num >= 3)
					str = strings[num - 3];
				else if (enumPosicao0Palavra == EnumPosicao0Array.Penultima && num >= 2)
					str = strings[num - 2];
			}
			return str;
		}
		/// <summary>
		/// Retorna em string a concatenação de todos valores do array de strings.
		/// </summary>
		/// <param name="strEntrada"></param>
		/// <returns></returns>
		public static string ToString(string[] strsEntrada)
		{
			string str = strsEntrada[0];
			for (int i = 1; i < strsEntrada.Length; i++)
				str = str + strsEntrada[i];
			return str;
		}
		/// <summary>
		/// Retorna um objeto String com o conteúdo deste CListString.
		/// </summary>
		/// <param name="fm"></param>
		/// <returns></returns>
		public static string ToString(CListString listStrEntrada, string strFimDeLinha)
		{
			string str = listStrEntrada[0] + strFimDeLinha;
			for (int i = 1; i < listStrEntrada.Count; i++)
			{
				str = str + listStrEntrada[i];
				if (i < listStrEntrada.Count - 1)
					str = str + strFimDeLinha;
			}
			return str;
		}
		/// <summary>
		/// Retorna um objeto String com o conteúdo da enumeração de entrada.
		/// </summary>
		/// <param name="fm"></param>
		/// <returns></returns>
		public static string ToString(EnumProjecaoDeImagem enumProj)
		{
			return enumProj.ToString();
		}
		/// <summary>
		/// Concatena as duas coordenadas separadas pelo caractere [c].
		/// </summary>
		/// <param name="ptr2d"></param>
		/// <param name="c"></param>
		/// <returns></returns>
		public static string ToString(System.Windows.Point ptr2d, char c)
		{
			return ptr2d.X.ToString() + c.ToString() + ptr2d.Y.ToString();
		}
		/// <summary>
		/// Concatena as três coordenadas separadas pelo caractere [c].
		/// </summary>
		/// <param name="ptr3d"></param>
		/// <param name="c"></param>
		/// <returns></returns>
		public static string ToString(System.Windows.Media.Media3D.Point3D ptr3d, char c)
		{
			return ptr3d.X.ToString() + c.ToString() + ptr3d.Y.ToString() + c.ToString() + ptr3d.Z.ToString();
		}
		/// <summary>
		/// Concatena as strings do array separadas por [strSeparador].
		/// </summary>
		/// <returns></returns>
		public static string ToString(string[] strs, string strSeparador)
		{
			string strRetorno = strs[0];
			for (int iStr = 1; iStr < strs.Length; iStr++)
				strRetorno = strRetorno + string.Format("{0}{1}", strSeparador, strs[iStr]);
			return strRetorno;
		}
		/// <summary>
		/// Retorna a primeira string da FormaCLF.
		/// </summary>
		/// <param name="fclf"></param>
		/// <returns></returns>
		public static string ToString(FormaCLF fclf)
		{
			string[] strs = CString.ToArray1DString(fclf);
			return strs[0];
		}
		#endregion
		#region Convert to CLinhaWF
		public static CLinhaWF ToCLinhaWF_Fn(double valor1, double valor2, double valor3, double valor4, double valor5, int ncd1, int ncd2, int ncd3, int ncd4, int ncd5)
		{
			return new CLinhaWF(CString.ToString_Fn(valor1, ncd1), CString.ToString_Fn(valor2, ncd2), CString.ToString_Fn(valor3, ncd3), CString.ToString_Fn(valor4, ncd4), CString.ToString_Fn(valor5, ncd5));
		}
		public static CLinhaWF ToCLinhaWF_Fn(double valor1, double valor2, double valor3, double valor4, double valor5, double valor6, int ncd135, int ncd246)
		{
			return new CLinhaWF(CString.ToString_Fn(valor1, ncd135), CString.ToString_Fn(valor2, ncd246), CString.ToString_Fn(valor3, ncd135), CString.ToString_Fn(valor4, ncd246), CString.ToString_Fn(valor5, ncd135), CString.ToString_Fn(valor6, ncd246));
		}
		public static CLinhaWF ToCLinhaWF_Fn(System.Windows.Point ptr2d1, System.Windows.Point ptr2d2, System.Windows.Point ptr2d3, int ncdX, int ncdY)
		{
			return CString.ToCLinhaWF_Fn(ptr2d1.X, ptr2d1.Y, ptr2d2.X, ptr2d2.Y, ptr2d3.X, ptr2d3.Y, ncdX, ncdY);
		}
		public static CLinhaWF ToCLinhaWF(double valor1, double valor2, double valor3, double valor4, double valor5)
		{
			return new CLinhaWF(new double[] { valor1, valor2, valor3, valor4, valor5 });
		}
		public static CLinhaWF ToCLinhaWF_Fn(double valor1, double valor2, double valor3, double valor4, double valor5, int ncd1, int ncd2345)
		{
			return CString.ToCLinhaWF_Fn(valor1, valor2, valor3, valor4, valor5, ncd1, ncd2345, ncd2345, ncd2345, ncd2345);
		}
		public static CLinhaWF ToCLinhaWF_Fn(string str1, double valor2, string str3, string str4, string str5, int ncd2, int ncd345)
		{
			return new CLinhaWF(str1, CString.ToString_Fn(valor2, ncd2), CString.ToString_Fn(str3, ncd345), CString.ToString_Fn(str4, ncd345), CString.ToString_Fn(str5, ncd345));
		}
		public static CLinhaWF ToCLinhaWF(string str1, string str2, double valor3, double valor4, double valor5)
		{
			return new CLinhaWF(str1, str2, valor3.ToString(), valor4.ToString(), valor5.ToString());
		}
		public static CLinhaWF ToCLinhaWF(string str1, double valor2, double valor3, double valor4, double valor5, double valor6, double valor7)
		{
			return new CLinhaWF(str1, valor2.ToString(), valor3.ToString(), valor4.ToString(), valor5.ToString(), valor6.ToString(), valor7.ToString());
		}
		public static CLinhaWF ToCLinhaWF_Fn(string str1, double valor2, double valor3, double valor4, double valor5, double valor6, double valor7, int ncd234567)
		{
			return new CLinhaWF(str1, CString.ToString_Fn(valor2, ncd234567), CString.ToString_Fn(valor3, ncd234567), CString.ToString_Fn(valor4, ncd234567), CString.ToString_Fn(valor5, ncd234567), CString.ToString_Fn(valor6, ncd234567), CString.ToString_Fn(valor7, ncd234567));
		}
		public static CLinhaWF ToCLinhaWF_Fn(string str1, string str2, string str3, double valor4, double valor5, int ncd45)
		{
			return new CLinhaWF(str1, str2, str3, CString.ToString_Fn(valor4, ncd45), CString.ToString_Fn(valor5, ncd45));
		}
		#endregion
		#region Convert to Array 1D string
		/// <summary>
		/// "jpg" and "tif" are listed next to the "jpeg" and "tiff" names taken from ImageFormat,
		/// so both spellings of those extensions appear.
		/// </summary>
		public static string[] ToArray1DString_ImageFormat()
		{
			return new string[]
			{
				ImageFormat.Bmp.ToString().ToLower(),
				ImageFormat.Emf.ToString().ToLower(),
				"jpg",
				ImageFormat.Jpeg.ToString().ToLower(),
				ImageFormat.Png.ToString().ToLower(),
				"tif",
				ImageFormat.Tiff.ToString().ToLower(),
				ImageFormat.Wmf.ToString().ToLower()
			};
		}
		public static string[] ToArray1DString(FormaCLF fclf)
		{
			return CString.ToArray1DString(fclf[0], fclf.cSeparador);
		}
		public static string[] ToArray1DString(System.Windows.Point ptr2d)
		{
			return new string[] { ptr2d.X.ToString(), ptr2d.Y.ToString() };
		}
		public static string[] ToArray1DString(System.Windows.Media.Media3D.Point3D ptr3d)
		{
			return new string[] { ptr3d.X.ToString(), ptr3d.Y.ToString(), ptr3d.Z.ToString() };
		}
		public static string[] ToArray1DString(CListString lista)
		{
			string[] strs = new string[lista.Count];
			for (int i = 0; i < strs.Length; i++)
				strs[i] = lista[i];
			return strs;
		}
		public static string[] ToArray1DString(List<double> listREntrada)
		{
			string[] strs = new string[listREntrada.Count];
			for (int i = 0; i < strs.Length; i++)
				strs[i] = listREntrada[i].ToString();
			return strs;
		}
		public static string[] ToArray1DString(double[] vtrEntrada)
		{
			string[] strs = new string[vtrEntrada.Length];
			for (int i = 0; i < strs.Length; i++)
				strs[i] = vtrEntrada[i].ToString();
			return strs;
		}
		public static string[] ToArray1DString(string strInicial, string[] strsDemais)
		{
			string[] strsRetorno = new string[strsDemais.Length + 1];
			strsRetorno[0] = strInicial;
			for (int iString = 1; iString < strsRetorno.Length; iString++)
				strsRetorno[iString] = strsDemais[iString - 1];
			return strsRetorno;
		}
		public static string[] ToArray1DString(string strInicial, double[] vtrDemais)
		{
			string[] strsRetorno = new string[vtrDemais.Length + 1];
			strsRetorno[0] = strInicial;
			for (int iString = 1; iString < strsRetorno.Length; iString++)
				strsRetorno[iString] = vtrDemais[iString - 1].ToString();
			return strsRetorno;
		}
		/// <summary>
		/// Spaces are collapsed before splitting, so aligned columns padded with several spaces
		/// still line up. coluna0 must exist in every row, or this throws.
		/// </summary>
		public static string[] ToArray1DString(IList<string> strsIlistEntrada, int coluna0, char cSeparador)
		{
			string[] strsSaida = new string[strsIlistEntrada.Count];
			for (int iStr = 0; iStr < strsSaida.Length; iStr++)
			{
				string[] strs = CString.StrComApenasUmEspaco(strsIlistEntrada[iStr]).Split(cSeparador);
				strsSaida[iStr] = strs[coluna0];
			}
			return strsSaida;
		}
		/// <summary>
		/// Pega uma da entrada uma array2D array de strings forma um array1D.
		/// </summary>
		/// <param name="strsEntrada"></param>
		/// <param name="suprimirColuna0"></param>
		/// <returns></returns>
		public static string[] ToArray1DString(string[] strsEntrada, int suprimirColuna0)
		{
			string[] strs = new string[strsEntrada.Length - 1];
			int i1 = 0;
			for (int iStr = 0; iStr < strsEntrada.Length; iStr++)
				if (iStr != suprimirColuna0)
					strs[i1++] = strsEntrada[iStr];
			return strs;
		}
		public static string[] ToArray1DString_Fn(System.Windows.Point ptr2d, int ncd)
		{
			string strFm = CString.StrFn(ncd);
			return new string[] { ptr2d.X.ToString(strFm), ptr2d.Y.ToString(strFm) };
		}
		public static string[] ToArray1DString_Fn(System.Windows.Media.Media3D.Point3D ptr3d, int ncd)
		{
			string strFm = CString.StrFn(ncd);
			return new string[] { ptr3d.X.ToString(strFm), ptr3d.Y.ToString(strFm), ptr3d.Z.ToString(strFm) };
		}
		public static string[] ToArray1DString_Fn(System.Windows.Media.Media3D.Point4D ptr4d, int ncd)
		{
			string strFm = CString.StrFn(ncd);
			return new string[] { ptr4d.X.ToString(strFm), ptr4d.Y.ToString(strFm), ptr4d.Z.ToString(strFm), ptr4d.W.ToString(strFm) };
		}
		public static string[] ToArray1DString_Fn(string str1, string str2, double valor3, int ncd3)
		{
			return new string[] { str1, str2, CString.ToString_Fn(valor3, ncd3) };
		}
		public static string[] ToArray1DString_Format(string strFormato, string[] strsFormatadas)
		{
			string[] str3DSaida = new string[strsFormatadas.Length];
			for (int i = 0; i < str3DSaida.Length; i++)
				str3DSaida[i] = string.Format(strFormato, strsFormatadas[i]);
			return str3DSaida;
		}
		public static string[] ToArray1DString_Format(string strFormato, CSzs2D szs2dFormatadas)
		{
			return CString.ToArray1DString_Format(strFormato, szs2dFormatadas.ToArray1DString());
		}
		public static string[] ToArray1DString_Format(string strFormato, CSzs2D[] vtSzs2dFormatadas)
		{
			string[] strsSaida = new string[vtSzs2dFormatadas.Length];
			for (int i = 0; i < strsSaida.Length; i++)
				strsSaida[i] = vtSzs2dFormatadas[i].ToString_Format(strFormato);
			return strsSaida;
		}
		/// <summary>
		/// Retorna uma string1D a partir de uma IList abstrata.
		/// </summary>
		/// <param name="strInicial"></param>
		/// <param name="strsIlistDemais"></param>
		/// <returns></returns>
		public static string[] ToArray1DString(string strInicial, IList<string> strsIlistDemais)
		{
			string[] strsRetorno = new string[strsIlistDemais.Count + 1];
			strsRetorno[0] = strInicial;
			for (int iString = 1; iString < strsRetorno.Length; iString++)
				strsRetorno[iString] = strsIlistDemais[iString - 1];
			return strsRetorno;
		}
		/// <summary>
		/// Retorna uma string1D a partir de uma IList abstrata.
		/// </summary>
		/// <param name="strInicial"></param>
		/// <param name="vtrIlistDemais"></param>
		/// <returns></returns>
		public static string[] ToArray1DString(string strInicial, IList<double> vtrIlistDemais)
		{
			string[] strsRetorno = new string[vtrIlistDemais.Count + 1];
			strsRetorno[0] = strInicial;
			for (int iString = 1; iString < strsRetorno.Length; iString++)
				strsRetorno[iString] = vtrIlistDemais[iString - 1].ToString();
			return strsRetorno;
		}
		/// <summary>
		/// Dá uma string1D a partir do ArrayList.
		/// </summary>
		/// <param name="strsNumericasEntrada"></param>
		/// <param name="linha0"></param>
		/// <returns></returns>
		public static string[] ToArray1DString(ArrayList lista, int coluna1)
		{
			string[] strs = new string[lista.Count];
			for (int i = 0; i < strs.Length; i++)
				strs[i] = (lista[i] as CLinhaWF).STRS[coluna1 - 1];
			return strs;
		}
		public static string[] ToArray1DString(int NElementos, string strPreenchimento)
		{
			string[] strs = new string[NElementos];
			for (int i = 0; i < NElementos; i++)
				strs[i] = strPreenchimento;
			return strs;
		}
		/// <summary>
		/// Cria um string1D a partir de uma única string da entrada na qual tem uma lista de strings separadas pelo caractere cSeparador dado na entrada; 
		/// esta função é usada para ler um arquivo de texto.
		/// </summary>
		/// <param name="strEntrada"></param>
		/// <param name="cSeparador"></param>
		/// <returns></returns>
		public static string[] ToArray1DString(string strEntrada, char cSeparador)
		{
			return strEntrada.Split(cSeparador);
		}
		/// <summary>
		/// Returns null for any collection type not listed. Each vtEnum array must hold no more
		/// entries than its dictionary, since the output is sized by the dictionary count.
		/// </summary>
		public static string[] ToArray1DString(EnumTipoColecaoRadioButton enumEntrada)
		{
			string[] sStrEntrada = null;

			// Medidas de Tendência
			int i = 0;
			if (enumEntrada == EnumTipoColecaoRadioButton.MedidasTendencia)
			{
				sStrEntrada = new string[CEstatistica.dicionarioEnumMedidasTendencia.Count];

				foreach (EnumMedidasTendencia enumTendencia in CEstatistica.vtEnumMedidasTendencia)
					sStrEntrada[i++] = CEstatistica.dicionarioEnumMedidasTendencia[enumTendencia];
			}
			// Função Densidade de Probabilidade
			if (enumEntrada == EnumTipoColecaoRadioButton.FDP)
			{
				sStrEntrada = new string[CEstatistica.dicionarioEnumFDP.Count];

				foreach (EnumFDP enumFDP in CEstatistica.vtEnumFDP)
					sStrEntrada[i++] = CEstatistica.dicionarioEnumFDP[enumFDP];
			}
			// Faces do Paralelepípedo
			if (enumEntrada == EnumTipoColecaoRadioButton.FacesVoi)
			{
				sStrEntrada = new string[CEstatistica.dicionarioEnumFacesParalelepipedo.Count];

				foreach (EnumFacesParalelepipedo enumFP in CEstatistica.vtEnumFacesParalelepipedo)
					sStrEntrada[i++] = CEstatistica.dicionarioEnumFacesParalelepipedo[enumFP];
			}
			// Nomes das Dimensões
			if (enumEntrada == EnumTipoColecaoRadioButton.NomesDimensoesFantoma)
			{
				sStrEntrada = new string[CEstatistica.dicionarioEnumNomesDimensoesFantoma.Count];

				foreach (EnumNomesDimensoesFantoma enumNomes in CEstatistica.vtEnumNomesDimensoesFantoma)
					sStrEntrada[i++] = CEstatistica.dicionarioEnumNomesDimensoesFantoma[enumNomes];
			}

			return sStrEntrada;
		}
		public static string[] ToArray1DString_EnumMedidasTendencia()
		{
			EnumMedidasTendencia[] vtenume = (EnumMedidasTendencia[])Enum.GetValues(typeof(EnumMedidasTendencia));
			string[] vtstEnume = new string[vtenume.Length];
			for (int i = 0; i < vtenume.Length; i++)
				vtstEnume[i] = vtenume[i].ToString();
			return vtstEnume;
		}
		/// <summary>
		/// As imagens de entrada têm que ter mesmo nome, diferindo por sufixo com índice como final de seus nomes.
		/// </summary>
		/// <returns></returns>
		public static string[] ToArray1DStringEntrada(CForm forma, OpenFileDialog dlgOpen)
		{
			forma.Update();
			forma.Cursor = System.Windows.Forms.Cursors.WaitCursor;
			// Nomes dos arquivos de entrada
			string strPastaOpen = Path.GetDirectoryName(dlgOpen.FileName);
			string strExtensaoComAsteriscoEPonto = CString.StrExtensaoComAsteriscoEPonto(dlgOpen.FileName);
			// The "*.ext" pattern lists every file of the folder with that extension, including
			// the selected one.
			string[] strsNomesMesmaExtensao = Directory.GetFiles(strPastaOpen, strExtensaoComAsteriscoEPonto);
			// Array.Sort compares the names as text under the current culture, so numeric suffixes
			// order correctly only when zero-padded. "img10" sorts before "img2".
			Array.Sort(strsNomesMesmaExtensao);
			return strsNomesMesmaExtensao;
		}
		/// <summary>
		/// As imagens de entrada têm que ter mesmo nome, diferindo por sufixo com índice como final de seus nomes.
		/// </summary>
		/// <returns></returns>
		public static string[] ToArray1DString(string[] strsMesmoNomeBaseImagens, System.Drawing.Size szProcura)
		{
			CListString lstrsMesmaBase = new CListString();

			// Mesma pasta, mesma extensão, mesma base, mesma dimensão
			for (int iImagem = 0; iImagem < strsMesmoNomeBaseImagens.Length; iImagem++)
			{
				CBitmap bmp = new CBitmap(strsMesmoNomeBaseImagens[iImagem]);
				if (szProcura == bmp.Size)
					lstrsMesmaBase.Add(strsMesmoNomeBaseImagens[iImagem]);
				bmp.Dispose();
			}
			return CString.ToArray1DString(lstrsMesmaBase);
		}
		/// <summary>
		/// As imagens de entrada têm que ter mesmo nome, diferindo por sufixo com índice como final de seus nomes.
		/// </summary>
		/// <returns></returns>
		public static string[] ToArray1DString(string[] strsMesmaExtensao, string strNomeBaseProcura)
		{
			// Nomes dos arquivos de entrada
			CListString lstrsMesmaBase = new CListString();

			// Mesma pasta, mesma extensão, mesma base, mesma dimensão
			for (int iImagem = 0; iImagem < strsMesmaExtensao.Length; iImagem++)
			{
				// Matches when the base name appears anywhere in the full path, including in
				// folder names.
				if (strsMesmaExtensao[iImagem].Contains(strNomeBaseProcura))
					lstrsMesmaBase.Add(strsMesmaExtensao[iImagem]);
			}
			return CString.ToArray1DString(lstrsMesmaBase);
		}
		#endregion
		#region Convert to ListString
		/// <summary>
		/// Converte todos dados em string do array 2D de strings em uma unidimensional de strings.
		/// </summary>
		/// <returns></returns>
		public static CListString ToListString(ArrayList listaEntrada)
		{
			CListString lstr1D = new CListString();
			for (int iLinha = 0; iLinha < listaEntrada.Count; iLinha++)
			{
				CLinhaWF clinha = listaEntrada[iLinha] as CLinhaWF;
				for (int iStr = 0; iStr < clinha.STRS.Length; iStr++)
					lstr1D.Add(clinha.STRS[iStr]);
			}
			return lstr1D;
		}
		/// <summary>
		/// Dá uma CListString a partir de uma List<double>, List<R>, na entrada.
		/// </summary>
		/// <param name="listaDoubleEntrada"></param>
		/// <returns></returns>
		public static CListString ToListString(List<double> listaDoubleEntrada)
		{
			CListString lstrOut = new CListString();
			for (int i = 0; i < listaDoubleEntrada.Count; i++)
				lstrOut.Add(listaDoubleEntrada[i].ToString());
			return lstrOut;
		}
		/// <summary>
		/// Any error is shown in a message box and the lines read up to that point are returned,
		/// which may be none. ReadLine strips the line ends.
		/// </summary>
		public static CListString ToListString(string strNomeArquivoTexto)
		{
			CListString lstr = new CListString();
			try
			{
				FileStream fsText = new FileStream(strNomeArquivoTexto, FileMode.Open, FileAccess.Read);
				StreamReader srText = new StreamReader(fsText);
				while (true)
				{
					string strLinha = srText.ReadLine();
					if (strLinha != null)
						lstr.Add(strLinha);
					else
						break;
				}
				// Trims the spare capacity, since the list is not expected to grow after loading.
				lstr.Capacity = lstr.Count;
				fsText.Close();
				srText.Close();
			}
			catch (Exception err)
			{ System.Windows.MessageBox.Show(err.Message); }
			return lstr;
		}
		/// <summary>
		/// Only List of CLinha2, 3, 4, 6, 8 or 9 is recognised; any other object gives an empty
		/// list. Each row becomes one tab-separated string.
		/// </summary>
		public static CListString ToListString(object objListCLinha)
		{
			CListString lstr = new CListString();
			if (objListCLinha is List<CLinha2>)
			{
				List<CLinha2> listCLinha = objListCLinha as List<CLinha2>;
				for (int iLinha = 0; iLinha < listCLinha.Count; iLinha++)
					lstr.Add(CString.ToString(CLinha2.STRS(listCLinha[iLinha]), CString.strTabulacao));
			}
			else if (objListCLinha is List<CLinha3>)
			{
				List<CLinha3> listCLinha = objListCLinha as List<CLinha3>;
				for (int iLinha = 0; iLinha < listCLinha.Count; iLinha++)
					lstr.Add(CString.ToString(CLinha3.STRS(listCLinha[iLinha]), CString.strTabulacao));
			}
			else if (objListCLinha is List<CLinha4>)
			{
				List<CLinha4> listCLinha = objListCLinha as List<CLinha4>;
				for (int iLinha = 0; iLinha < listCLinha.Count; iLinha++)
					lstr.Add(CString.ToString(CLinha4.STRS(listCLinha[iLinha]), CString.strTabulacao));
			}
			else if (objListCLinha is List<CLinha6>)
			{
				List<CLinha6> listCLinha = objListCLinha as List<CLinha6>;
				for (int iLinha = 0; iLinha < listCLinha.Count; iLinha++)
					lstr.Add(CString.ToString(CLinha6.STRS(listCLinha[iLinha]), CString.strTabulacao));
			}
			else if (objListCLinha is List<CLinha8>)
			{
				List<CLinha8> listCLinha = objListCLinha as List<CLinha8>;
				for (int iLinha = 0; iLinha < listCLinha.Count; iLinha++)
					lstr.Add(CString.ToString(CLinha8.STRS(listCLinha[iLinha]), CString.strTabulacao));
			}
			else if (objListCLinha is List<CLinha9>)
			{
				List<CLinha9> listCLinha = objListCLinha as List<CLinha9>;
				for (int iLinha = 0; iLinha < listCLinha.Count; iLinha++)
					lstr.Add(CString.ToString(CLinha9.STRS(listCLinha[iLinha]), CString.strTabulacao));
			}
			return lstr;
		}
		/// <summary>
		/// Only RadioButtonWF is handled; any other collection type gives an empty list.
		/// </summary>
		public static CListString ToListString(System.Windows.Forms.Control.ControlCollection colecaoControles, EnumTipoColecaoControles enumTipoControleDaColecao)
		{
			CListString lstrStrings = new CListString();

			// Cast dos controles
			if (enumTipoControleDaColecao == EnumTipoColecaoControles.RadioButtonWF)
			{
				System.Windows.Forms.RadioButton rdb;

				for (int iControle = 0; iControle < colecaoControles.Count; iControle++)
				{
					// Every control in the collection must be a RadioButton; any other control
					// gives null here and the next line throws.
					rdb = colecaoControles[iControle] as System.Windows.Forms.RadioButton;
					lstrStrings.Add(rdb.Text);
				}
			}
			return lstrStrings;
		}
		public static CListString ToListString(string[] strsEntrada)
		{
			CListString lstrOut = new CListString();
			for (int i = 0; i < strsEntrada.Length; i++)
			{
				string str = strsEntrada[i];
				if (str.Contains(strRetornoCarro))
					str = str.Remove(str.Length - 1);
				lstrOut.Add(str);
			}
			return lstrOut;
		}
		public static CListString ToListString(string strEntrada, char charSeparador)
		{
			string[] strs = strEntrada.Split(charSeparador);
			return CString.ToListString(strs);
		}
		/// <summary>
		/// Cria um CListString da entrada com os separadorem onde houver "," em ingês [USA: language INGLESA] ou "." em português [separador em Português]
		/// </summary>
		/// <param name="strNomeArquivoTxtEntrada"></param>
		/// <returns></returns>
		public static CListString ToListString(string strNomeArquivoTxtEntrada, string strSeparadorDecimal, System.Drawing.Point pti2dDadosNumericos_XMinYMax)
		{
			FileStream fs = new FileStream(strNomeArquivoTxtEntrada, FileMode.Open, FileAccess.Read);
			StreamReader sr = new StreamReader(fs);
			CListString lstrSaida = new CListString();
			int iLinha = 0;
			while (true)
			{
				string str = sr.ReadLine();
				if (str != null)
				{
					// Only lines with zero-based indexes from X to Y inclusive get their periods
					// replaced; header lines outside that range stay as they are. Example: X = 2,
					// Y = 10 converts the third to the eleventh line.
					if (iLinha >= pti2dDadosNumericos_XMinYMax.X && iLinha <= pti2dDadosNumericos_XMinYMax.Y)
						str = str.Replace(CString.strPonto, strSeparadorDecimal);
					lstrSaida.Add(str);
					iLinha++;
				}
				else
					break;
			}
			sr.Close();
			fs.Close();
			return lstrSaida;
		}
		/// <summary>
		/// Cria um CListString da entrada com os separadorem onde houver "," em ingês [USA: language INGLESA] ou "." em português [separador em Português]
		/// </summary>
		/// <param name="strNomeArquivoTxtEntrada"></param>
		/// <returns></returns>
		public static CListString ToListString(string strNomeArquivoTxtEntrada, string strSeparadorDecimal)
		{
			FileStream fs = new FileStream(strNomeArquivoTxtEntrada, FileMode.Open, FileAccess.Read);
			StreamReader sr = new StreamReader(fs);
			CListString lstrSaida = new CListString();
			while (true)
			{
				string str = sr.ReadLine();
				if (str != null)
					lstrSaida.Add(str.Replace(CString.strPonto, strSeparadorDecimal));
				else
					break;
			}
			sr.Close();
			fs.Close();
			return lstrSaida;
		}
		#endregion
		#endregion
	}
}
