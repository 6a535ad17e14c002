/*
 * Builds .NET numeric format strings such as "F3", "0.000E00" and "D4", and uses them to format
 * doubles and ints, swapping the point for the current culture's decimal separator. It also
 * reshapes strings, arrays and lists into string arrays or ChartAxisTitles lists. StrFn and StrEn
 * feed the ToString_Fn(double, int) and ToString_En overloads, which end in ToString(double,
 * string) for the zero case and the separator swap. Whitespace collapsing in StrComApenasUmEspaco
 * underlies every Split overload and one ToArray1DString overload. Shared character and string
 * constants, and the static strsFormatosFloat array that the constructor fills, sit at the end of
 * the class.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows;

namespace QualaLor
{
	public partial class CStringMistas
	{
		/// <summary>
		/// Each construction replaces the static strsFormatosFloat array, which all instances
		/// share, with NFormatos entries made of the letter plus the index; the defaults give "F0"
		/// through "F10".
		/// </summary>
		public CStringMistas(int NFormatos = 11, string strLetraFormato = "F")
		{
			strsFormatosFloat = new string[NFormatos];
			for (int a = 0; a < strsFormatosFloat.Length; a++)
				strsFormatosFloat[a] = strLetraFormato + a.ToString();
		}

		/// <summary>
		/// Parses with the current culture's number rules and throws the value away; null or empty
		/// input gives false.
		/// </summary>
		public static bool EStringNumerica(string strEntrada)
		{
			return Double.TryParse(strEntrada, out double valor);
		}
		public static bool EStringNumerica(string strEntrada, out double valor)
		{
			return Double.TryParse(strEntrada, out valor);
		}

		/// <summary>
		/// True when strs is non-null and index rotulo0 is below its length; only the upper bound
		/// is compared.
		/// </summary>
		public static bool Array1DStringContemRotulo0(int rotulo0, string[] strs)
		{
			return (strs != null && strs.Length > rotulo0);
		}

		/// <summary>
		/// Scans char by char and stops at the first match; ToCharArray on a null input throws.
		/// </summary>
		private static bool EStrContemCaractere(string strEntrada, char cProcurado)
		{
			bool bcontemOCaractere = false;
			char[] cArrayEntrada = strEntrada.ToCharArray();
			for (int a = 0; a < cArrayEntrada.Length; a++)
				if (cArrayEntrada[a].Equals(cProcurado))
				{
					bcontemOCaractere = true;
					break;
				}

			return bcontemOCaractere;
		}

		public static bool EStringNaoNulaENaoVazia(string strEntrada)
		{
			// Rejects null, empty and whitespace-only strings alike.
			return (!String.IsNullOrWhiteSpace(strEntrada) && !String.IsNullOrEmpty(strEntrada));
		}

		public static bool SAOStringsNaoNulasENaoVazias(string strEntrada1, string strEntrada2, string strEntrada3)
		{
			return (EStringNaoNulaENaoVazia(strEntrada1) && EStringNaoNulaENaoVazia(strEntrada2) && EStringNaoNulaENaoVazia(strEntrada3));
		}

		public static bool SAOStringsNaoNulasENaoVazias(CLinha4 linha4)
		{
			// Runs the array overload on the strings that CLinha4.STRS returns for linha4.
			return SAOStringsNaoNulasENaoVazias(CLinha4.STRS(linha4));
		}

		public static bool SAOStringsNaoNulasENaoVazias(string[] strsEntrada)
		{
			// Starts true so that an empty array passes; the flag then takes each element's
			// result, and the loop stops at the first failure.
			bool bSaoStringsNaoNulasENaoVazias = true;
			for (int a = 0; a < strsEntrada.Length; a++)
			{
				bSaoStringsNaoNulasENaoVazias = EStringNaoNulaENaoVazia(strsEntrada[a]);
				if (!bSaoStringsNaoNulasENaoVazias)
				{
					break;
				}
			}

			return bSaoStringsNaoNulasENaoVazias;
		}

		/// <summary>
		/// Lower-cases the whole input and then upper-cases only the first char, so "hELLO" becomes
		/// "Hello"; null or empty gives String.Empty.
		/// </summary>
		public static string StrPrimeiraLetraMaiuscula(string strEntrada)
		{
			if (String.IsNullOrEmpty(strEntrada))
				return String.Empty;
			else
			{
				string strAux = strEntrada.ToLower();
				return char.ToUpper(strAux[0]) + strAux.Substring(1);
			}
		}


		public static string StrEn(int NCasasDecimaisParte1)
		{
			return StrEn(NCasasDecimaisParte1, 2);
		}

		/// <summary>
		/// Builds a custom exponential format: "0.", then NCasasDecimaisParte1 zeros, then "E" and
		/// NDigitosExpoente zeros. For example, (3, 2) gives "0.000E00", which forces at least two
		/// exponent digits.
		/// </summary>
		public static string StrEn(int NCasasDecimaisParte1, int NDigitosExpoente)
		{
			string strEn = strZero + strPonto;
			for (int a = 0; a < NCasasDecimaisParte1; a++)
				strEn += strZero;

			string strAux = strE;
			for (int a = 0; a < NDigitosExpoente; a++)
				strAux += strZero;

			return strEn + strAux;
		}

		/// <summary>
		/// (4) gives "D4", which pads an int to at least four digits, so 42 prints as "0042".
		/// </summary>
		public static string StrDn(int NDigitos)
		{
			return "D" + NDigitos.ToString();
		}

		/// <summary>
		/// Sizes the D format from the digit count of NComMaisDigitos, so 250 yields "D3"; a
		/// negative value also counts its minus sign, so -250 yields "D4".
		/// </summary>
		public static string StrDnMax(int NComMaisDigitos)
		{
			return StrDn(NComMaisDigitos.ToString().Length);
		}

		/// <summary>
		/// (2, 8, true) gives "{2,8}", a right-aligned field; with false the width gets a minus
		/// sign and the argument is left-aligned.
		/// </summary>
		public static string StrFormatoOrdemTamanhoAlinhamento(int ordem0, int tamanho, bool bADireita)
		{//{0,-15} ou {1,20}
			return strChaveAbre + ordem0.ToString() + strVirgula + (bADireita ? tamanho.ToString() : strSinalMenos + tamanho.ToString()) + strChaveFecha;
		}
		/// <summary>
		/// A negative count returns an empty format, which double.ToString treats as the general
		/// format; 3 gives "F3".
		/// </summary>
		public static string StrFn(int NCasasDecimais)
		{
			return NCasasDecimais < 0 ? string.Empty : strF + NCasasDecimais.ToString();
		}

		/// <summary>
		/// The doubled braces are escapes, so 2 produces the composite placeholder "{0:F2}".
		/// </summary>
		public static string StrFormatoNumeroReal(int NCasasDecimais)
		{
			return string.Format("{{0:F{0}}}", NCasasDecimais);
		}

		public static string StrFormatoNumeroReal(int NCasasDecimaisX, int NCasasDecimaisY, int NCasasDecimaisZ)
		{
			// Each argument fills its own placeholder; (2, 4, 6) gives "{0:F2}, {1:F4}, {2:F6}".
			return string.Format("{{0:F{0}}}, {{1:F{1}}}, {{2:F{2}}}", NCasasDecimaisX, NCasasDecimaisY, NCasasDecimaisZ);
		}

		/// <summary>
		/// Wraps two format strings in a ChartAxisTitles; the first comes from StrFn and the second
		/// from StrEn with its default of two exponent digits.
		/// </summary>
		public static ChartAxisTitles Szs2DFormatoFxEy(int NCasasDecimaisFC, int NCasasDecimaisEL)
		{
			return new ChartAxisTitles(StrFn(NCasasDecimaisFC), StrEn(NCasasDecimaisEL));
		}
		public static ChartAxisTitles Szs2DFormatoFxEy(int NCasasDecimaisFC, int NCasasDecimaisEL, int NDigitosExpoenteEF)
		{
			return new ChartAxisTitles(StrFn(NCasasDecimaisFC), StrEn(NCasasDecimaisEL, NDigitosExpoenteEF));
		}
		/// <summary>
		/// Both entries are F formats, and a negative count gives an empty entry.
		/// </summary>
		public static ChartAxisTitles Szs2DFormatosF(int NCasasDecimaisC, int NCasasDecimaisL)
		{
			return new ChartAxisTitles(StrFn(NCasasDecimaisC), StrFn(NCasasDecimaisL));
		}

		public static CSzs3D Szs3DFormatosF(int NCasasDecimaisC, int NCasasDecimaisL, int NCasasDecimaisF)
		{
			return new CSzs3D(StrFn(NCasasDecimaisC), StrFn(NCasasDecimaisL), StrFn(NCasasDecimaisF));
		}

		public static CSzs4D Szs4DFormatosF(int NCasasDecimaisX, int NCasasDecimaisY, int NCasasDecimaisZ, int NCasasDecimaisW)
		{
			return new CSzs4D(StrFn(NCasasDecimaisX), StrFn(NCasasDecimaisY), StrFn(NCasasDecimaisZ), StrFn(NCasasDecimaisW));
		}

		/// <summary>
		/// Always returns exactly five formats; a negative count becomes an empty entry through
		/// StrFn.
		/// </summary>
		public static string[] StrsFormatosF(int ncd1, int ncd2, int ncd3, int ncd4, int ncd5)
		{
			string[] strs = { StrFn(ncd1), StrFn(ncd2), StrFn(ncd3), StrFn(ncd4), StrFn(ncd5) };
			return strs;
		}

		/// <summary>
		/// Copies entries from index 0 up to and including the index that
		/// CLinhaWF.ObtemNumeroLinhaInclusiveNoArrayList returns; the as cast adds null for any
		/// element that is not a CLinhaWF.
		/// </summary>
		public static ArrayList ObtemLinhas(ArrayList listaEntrada,
				string strChaveFimCabecalhoInclusive)
		{
			int nLinhaFinal = CLinhaWF.ObtemNumeroLinhaInclusiveNoArrayList(listaEntrada, strChaveFimCabecalhoInclusive);
			ArrayList listaResultado = new ArrayList();
			for (int a = 0; a <= nLinhaFinal; a++)
				listaResultado.Add(listaEntrada[a] as CLinhaWF);

			return listaResultado;
		}

		/// <summary>
		/// The result has Count + 1 slots, with strInicial first and the list shifted by one, so
		/// ("x", ["a","b"]) gives ["x","a","b"].
		/// </summary>
		public static string[] ToArray1DString(string strInicial, IList<string> strsIlistDemais)
		{
			string[] strs = new string[strsIlistDemais.Count + 1];
			strs[0] = strInicial;
			for (int a = 1; a < strs.Length; a++)
				strs[a] = strsIlistDemais[a - 1];

			return strs;
		}
		/// <summary>
		/// Same layout as the string overload; each double is converted with ToString in the
		/// current culture.
		/// </summary>
		public static string[] ToArray1DString(string strInicial, IList<double> vtrIlistDemais)
		{
			string[] strs = new string[vtrIlistDemais.Count + 1];
			strs[0] = strInicial;
			for (int a = 1; a < strs.Length; a++)
				strs[a] = vtrIlistDemais[a - 1].ToString();

			return strs;
		}

		/// <summary>
		/// Reads column coluna0 of each element's STRS, so every element must be a CLinhaWF.
		/// </summary>
		public static string[] ToArray1DString(ArrayList lista, int coluna0)
		{
			string[] Strs = new string[lista.Count];
			for (int a = 0; a < Strs.Length; a++)
				Strs[a] = (lista[a] as CLinhaWF).STRS[coluna0];

			return Strs;
		}

		public static string[] ToArray1DString(int NElementos, string strPreenchimento)
		{
			string[] Strs = new string[NElementos];
			for (int a = 0; a < NElementos; a++)
				Strs[a] = strPreenchimento;

			return Strs;
		}

		public static string[] ToArray1DString(string strEntrada, char cSeparador)
		{
			return strEntrada.Split(cSeparador);
		}

		/// <summary>
		/// Each entry first has its whitespace runs collapsed by StrComApenasUmEspaco. With ' ' as
		/// separator, "a   b  c" therefore splits into three fields, and coluna0 = 1 picks "b".
		/// </summary>
		public static string[] ToArray1DString(IList<string> strsIlistEntrada, int coluna0, char cSeparador)
		{
			string[] Strs = new string[strsIlistEntrada.Count];
			string[] strsAux;
			for (int a = 0; a < Strs.Length; a++)
			{
				strsAux = StrComApenasUmEspaco(strsIlistEntrada[a]).Split(cSeparador);
				Strs[a] = strsAux[coluna0];
			}

			return Strs;
		}

		public static string[] ToArray1DString(CListString lista)
		{
			string[] Strs = new string[lista.Count];
			for (int a = 0; a < Strs.Length; a++)
				Strs[a] = lista[a];

			return Strs;
		}

		/// <summary>
		/// Any coluna0 other than 0 reads Str2, so 1, 5 and -1 all give the second column.
		/// </summary>
		public static string[] ToArray1DString(List<CLinha2> listaCLinha2, int coluna0)
		{
			string[] strs = new string[listaCLinha2.Count];
			if (coluna0 == 0)
			{
				for (int a = 0; a < strs.Length; a++)
					strs[a] = listaCLinha2[a].Str1;
			}
			else
			{
				for (int a = 0; a < strs.Length; a++)
					strs[a] = listaCLinha2[a].Str2;
			}

			return strs;
		}

		public static string[] ToArray1DString(List<double> listREntrada)
		{
			string[] strs = new string[listREntrada.Count];
			for (int a = 0; a < strs.Length; a++)
				strs[a] = listREntrada[a].ToString();

			return strs;
		}

		public static string[] ToArray1DString(double[] vtrEntrada)
		{
			string[] strs = new string[vtrEntrada.Length];
			for (int a = 0; a < strs.Length; a++)
				strs[a] = vtrEntrada[a].ToString();

			return strs;
		}

		public static string[] ToArray1DString(string strInicial, string[] strsDemais)
		{
			string[] strs = new string[strsDemais.Length + 1];
			strs[0] = strInicial;
			for (int a = 1; a < strs.Length; a++)
				strs[a] = strsDemais[a - 1];

			return strs;
		}
		public static string[] ToArray1DString(string strInicial, double[] vtrDemais)
		{
			string[] strs = new string[vtrDemais.Length + 1];
			strs[0] = strInicial;
			for (int a = 1; a < strs.Length; a++)
				strs[a] = vtrDemais[a - 1].ToString();

			return strs;
		}

		/// <summary>
		/// The output is one slot shorter than the input, and the suppressed index is skipped. An
		/// index outside the array frees no slot, so the copy throws IndexOutOfRangeException.
		/// </summary>
		public static string[] ToArray1DString(string[] strsEntrada, int suprimirColuna0)
		{
			string[] strsSaida = new string[strsEntrada.Length - 1];

			int nStrsSaida = 0;
			for (int a = 0; a < strsEntrada.Length; a++)
				if (a != suprimirColuna0)
					strsSaida[nStrsSaida++] = strsEntrada[a];

			return strsSaida;
		}


		/// <summary>
		/// Puts the separator between items only, so [1, 2, 3] with "; " gives "1; 2; 3"; an empty
		/// list throws because index 0 is read first.
		/// </summary>
		public static string ToString(List<object> listaObj, string strSepador)
		{
			string strAux = listaObj[0].ToString();
			for (int a = 1; a < listaObj.Count; a++)
				strAux += string.Format("{0}{1}", strSepador, listaObj[a].ToString());

			return strAux;
		}

		public static string ToString(CListString listStrNumericasEntrada, int linha0)
		{
			return ToStringNumericaLinguaDoPC(listStrNumericasEntrada[linha0]);//Converte o ponto para vírgula na string de saída para ficar de acordo com o idioma do sistema.
		}

		/// <summary>
		/// Unlike the List overload, strFimDeLinha follows every entry, including the last one.
		/// </summary>
		public static string ToString(ArrayList listaEntrada, int coluna0, string strFimDeLinha)
		{
			string strAux = (listaEntrada[0] as CLinhaWF).STRS[coluna0] + strFimDeLinha;
			for (int a = 1; a < listaEntrada.Count; a++)
				strAux += (listaEntrada[a] as CLinhaWF).STRS[coluna0] + strFimDeLinha;

			return strAux;
		}

		/// <summary>
		/// Zero goes through the unformatted ToString, so 0 prints "0" whatever strFormato asks
		/// for. Any other value is formatted in the current culture. If the text still holds '.',
		/// the value is formatted again with '.' replaced by the system decimal separator. In a
		/// culture whose separator is '.', that replacement leaves the text unchanged.
		/// </summary>
		public static string ToString(double valor, string strFormato)
		{
			string strAux = valor == 0 ? valor.ToString() : valor.ToString(strFormato);

			if (EStrContemCaractere(strAux, cPonto))
				strAux = valor.ToString(strFormato).Replace(strPonto, strSeparadorNumericoSistema);

			return strAux;
		}

		public static string ToString_Format(string strFormato, string str1, string str2)
		{
			return string.Format(strFormato, str1, str2);
		}
		public static string ToString_Format_Fn(string strFormato, double valor, int ncd)
		{
			return string.Format(strFormato, ToString_Fn(valor, ncd));
		}
		/// <summary>
		/// Packs the two values into a WPF Point and hands it to CStringWPF.ToString_Format_Fn.
		/// </summary>
		public static string ToString_Format_Fn(string strFormato, double valor1, double valor2, int ncd)
		{
			return CStringWPF.ToString_Format_Fn(strFormato, new Point(valor1, valor2), ncd);
		}
		public static string ToString_Format_Fn(string strFormato, double valor1, double valor2, int ncd1, int ncd2)
		{
			return string.Format(strFormato, ToString_Fn(valor1, ncd1), ToString_Fn(valor2, ncd2));
		}
		/// <summary>
		/// Applies the same format string to three values, each with its own decimal count.
		/// </summary>
		public static string[] ToArray1DString_Format_Fn(string strFormato, double valor1, double valor2, double valor3, int ncd1, int ncd2, int ncd3)
		{
			return new string[] {ToString_Format_Fn(strFormato, valor1, ncd1), ToString_Format_Fn(strFormato, valor2, ncd2),
				ToString_Format_Fn(strFormato, valor3, ncd3) };
		}
		public static string[] ToArray1DString_Format_Fn(string strFormato, double valor1, double valor2, double valor3, int ncd123)
		{
			return ToArray1DString_Format_Fn(strFormato, valor1, valor2, valor3, ncd123, ncd123, ncd123);
		}
		/// <summary>
		/// Replaces every '.', including any dot that is not a decimal point.
		/// </summary>
		public static string ToStringNumericaLinguaDoPC(string strNumericaEntrada)
		{
			return strNumericaEntrada.Replace(strPonto, strSeparadorNumericoSistema);
		}

		public static string ToStringNumericaLinguaInglesa(string strNumericaEntrada, string strFormatoSaida)
		{
			return ToStringNumericaLinguaInglesa(CConverteMistas.ToDouble(strNumericaEntrada), strFormatoSaida);
		}

		/// <summary>
		/// Formats in the current culture and then replaces every comma with a point, so 3,14 in a
		/// comma culture becomes "3.14".
		/// </summary>
		public static string ToStringNumericaLinguaInglesa(double valor)
		{
			return valor.ToString().Replace(strVirgula, strPonto);
		}

		public static string ToStringNumericaLinguaInglesa(double valor, string strFormatoSaida)
		{
			return valor.ToString(strFormatoSaida).Replace(strVirgula, strPonto);
		}

		public static string[] ToArray1DString_Fn(string str1, string str2, double valor3, int ncd3)
		{
			return new string[] { str1, str2, ToString_Fn(valor3, ncd3) };
		}

		public static string[] ToArray1DString_Format(string strFormato, string[] strsFormatadas)
		{
			string[] strsSaida = new string[strsFormatadas.Length];
			for (int a = 0; a < strsSaida.Length; a++)
				strsSaida[a] = string.Format(strFormato, strsFormatadas[a]);

			return strsSaida;
		}

		/// <summary>
		/// Formats directly with strFormatoFn and skips the zero case and separator swap of
		/// ToString(double, string).
		/// </summary>
		public static string ToString_Fn(string strNumerica, string strFormatoFn)
		{
			return (CConverteMistas.ToDouble(strNumerica)).ToString(strFormatoFn);
		}

		public static string ToString_Dn(string strNumerica, string strFormatoDn)
		{
			return (CConverteMistas.ToInt(strNumerica)).ToString(strFormatoDn);
		}

		public static string ToString_Dn(string strNumerica, int NDigitos)
		{
			return ToString_Dn(strNumerica, StrDn(NDigitos));
		}

		public static string ToString_Dn(int valor, int NDigitos)
		{
			return valor.ToString(StrDn(NDigitos));
		}

		/// <summary>
		/// The cast truncates toward zero, so 7.9 with 3 digits gives "007" and -2.5 gives "-002".
		/// </summary>
		public static string ToString_Dn(double valor, int NDigitos)
		{
			return ToString_Dn((int)valor, NDigitos);
		}

		public static string ToString_Format(string strFormato, string str)
		{
			return string.Format(strFormato, str);
		}

		public static string ToString_Format(string strFormato, int valorParaStr)
		{
			return string.Format(strFormato, valorParaStr.ToString());
		}

		public static string ToString_Format_En(string strFormato, double valor, int ncd)
		{
			return string.Format(strFormato, ToString_En(valor, ncd));
		}

		/// <summary>
		/// Runs StrFn and then ToString(double, string). For example, 2.5 with 2 gives "2.50" in a
		/// point culture and "2,50" in a comma culture, while 0 gives "0" for any ncd.
		/// </summary>
		public static string ToString_Fn(double valor, int ncd)
		{
			return ToString(valor, StrFn(ncd));
		}

		public static string ToString_Fn(string str, int ncd)
		{
			return ToString_Fn(CConverteMistas.ToDouble(str), ncd);
		}

		/// <summary>
		/// Uses StrEn's default of two exponent digits.
		/// </summary>
		public static string ToString_En(double valor, int ncd)
		{
			return ToString(valor, StrEn(ncd));
		}

		public static string ToString_En(double valor, int ncdCoef, int ncdExp)
		{
			return ToString(valor, StrEn(ncdCoef, ncdExp));
		}

		public static string ToString_En(string str, int ncd)
		{
			return ToString_En(CConverteMistas.ToDouble(str), ncd);
		}

		/// <summary>
		/// Takes the default ToString text and replaces any '.' with the system separator.
		/// </summary>
		public static string ToString(double valor)
		{
			return valor.ToString().Replace(strPonto, strSeparadorNumericoSistema);
		}

		/// <summary>
		/// Returns the same string it writes to strCopia.
		/// </summary>
		public static string ToString_Copia_En(double x, int ncd, out string strCopia)
		{
			strCopia = ToString_En(x, ncd);
			return strCopia;
		}

		public static string ToString_Copia(double x, out string strCopia)
		{
			strCopia = x.ToString();
			return strCopia;
		}

		/// <summary>
		/// valor receives the parsed number; the return value is valor's default ToString, not the
		/// input text.
		/// </summary>
		public static string ToString_Copia_Valor(string str, out double valor)
		{
			valor = CConverteMistas.ToDouble(str);
			return valor.ToString();
		}

		public static string ToString_Copia_Fn(double x, int ncd, out string strCopia)
		{
			strCopia = ToString_Fn(x, ncd);
			return strCopia;
		}

		public static string ToString_Copia_Valor_Fn(string str, int ncd, out double valor)
		{
			valor = CConverteMistas.ToDouble(str, ncd);
			return valor.ToString();
		}

		/// <summary>
		/// Below 3,600,000 ms (one hour) the time is shown in minutes, otherwise in hours, both
		/// with three decimals. For example, 90,000 ms gives "1.500 minutos." and 5,400,000 ms
		/// gives "1.500 horas.", with the system separator in place of the point.
		/// </summary>
		public static string ToStringTempoMiliParaHoraOuMin(double tempoMilisegundo)
		{
			string strTempoEmHoraMin;
			if (tempoMilisegundo < 3600000)
				strTempoEmHoraMin = string.Format("{0} minutos.", ToString_Fn(tempoMilisegundo / 60000, 3));
			else
				strTempoEmHoraMin = string.Format("{0} horas.", ToString_Fn(tempoMilisegundo / 3600000, 3));

			return strTempoEmHoraMin;
		}

		#region ToListCSzs2D
		/// <summary>
		/// Pairs elements by index; only the column count drives the loop, so listaStrLinhas must
		/// be at least as long.
		/// </summary>
		public static List<ChartAxisTitles> ToListCSzs2D(CListString listaStrColunas, CListString listaStrLinhas)
		{
			List<ChartAxisTitles> lista = new List<ChartAxisTitles>();
			for (int a = 0; a < listaStrColunas.Count; a++)
				lista.Add(new ChartAxisTitles(listaStrColunas[a], listaStrLinhas[a]));

			return lista;
		}

		/// <summary>
		/// Lengths are checked first so that every index has a pair; a mismatch throws a plain
		/// Exception.
		/// </summary>
		public static List<ChartAxisTitles> ToListCSzs2D(string[] strsColuna0, List<int> listaIntColuna1)
		{
			if (!(strsColuna0.Length == listaIntColuna1.Count))
				throw new Exception("O array de string e a lista de int devem ter o mesmo tamanho!");

			List<ChartAxisTitles> lista = new List<ChartAxisTitles>();
			for (int a = 0; a < strsColuna0.Length; a++)
				lista.Add(new ChartAxisTitles(strsColuna0[a], listaIntColuna1[a].ToString()));

			return lista;
		}

		public static List<ChartAxisTitles> ToListCSzs2D(string[] strsColuna0, double[] vtrColuna1)
		{
			if (!(strsColuna0.Length == vtrColuna1.Length))
				throw new Exception("O array de string e o vetor de double devem ter o mesmo tamanho!");

			List<ChartAxisTitles> lista = new List<ChartAxisTitles>();
			for (int a = 0; a < strsColuna0.Length; a++)
				lista.Add(new ChartAxisTitles(strsColuna0[a], vtrColuna1[a].ToString()));

			return lista;
		}

		/// <summary>
		/// Only the string and value arrays are compared; strsFormatos1 supplies one format per row
		/// and must be at least as long.
		/// </summary>
		public static List<ChartAxisTitles> ToListCSzs2D(string[] strsColuna0, string[] strsFormatos1, double[] vtrColuna1)
		{
			if (!(strsColuna0.Length == vtrColuna1.Length))
				throw new Exception("O array de string e o vetor de double devem ter o mesmo tamanho!");

			List<ChartAxisTitles> lista = new List<ChartAxisTitles>();
			for (int a = 0; a < strsColuna0.Length; a++)
				lista.Add(new ChartAxisTitles(strsColuna0[a], vtrColuna1[a].ToString(strsFormatos1[a])));

			return lista;
		}

		/// <summary>
		/// Takes the formats from sz2dFormatosXY: STRColunas for column 0 and STRLinhas for column
		/// 1.
		/// </summary>
		public static List<ChartAxisTitles> ToListCSzs2D(VectorR vtrXuColuna0, VectorR vtrXuColuna1, ChartAxisTitles sz2dFormatosXY)
		{
			return ToListCSzs2D(vtrXuColuna0, sz2dFormatosXY.STRColunas, vtrXuColuna1, sz2dFormatosXY.STRLinhas);
		}

		/// <summary>
		/// Sizes are compared through GetSize before any pairing, and each value is formatted with
		/// its column's format.
		/// </summary>
		public static List<ChartAxisTitles> ToListCSzs2D(VectorR vtrXuColuna0, string strFormato0, VectorR vtrXuColuna1, string strFormato1)
		{
			if (!(vtrXuColuna0.GetSize() == vtrXuColuna1.GetSize()))
				throw new Exception("Os VectorR devem ter o mesmo tamanho!");

			List<ChartAxisTitles> lista = new List<ChartAxisTitles>();
			for (int a = 0; a < vtrXuColuna0.GetSize(); a++)
				lista.Add(new ChartAxisTitles(vtrXuColuna0[a].ToString(strFormato0), vtrXuColuna1[a].ToString(strFormato1)));

			return lista;
		}

		#endregion

		/// <summary>
		/// Splits on single spaces, drops tokens that are empty or equal to a lone space, tab,
		/// newline or carriage return, and rejoins the rest with one space. So "a   b" becomes "a
		/// b", and leading and trailing spaces vanish. Only non-blank strings that contain a space
		/// are rebuilt; all others return unchanged, and a tab inside a token stays.
		/// </summary>
		public static string StrComApenasUmEspaco(string strComVariosEspacos)
		{
			string strAux;
			if (EStringNaoNulaENaoVazia(strComVariosEspacos) && strComVariosEspacos.Contains(strEspacoBranco))
			{
				CListString listaStrOrigem = new CListString();
				string[] strsOrigem = strComVariosEspacos.Split(cEspacoBranco);
				for (int a = 0; a < strsOrigem.Length; a++)
					if (!(strsOrigem[a].Equals(strLinhaVazia) || strsOrigem[a].Equals(strEspacoBranco) || strsOrigem[a].Equals(strTabulacao) ||
						strsOrigem[a].Equals(strProximaLinha) || strsOrigem[a].Equals(strRetornoCarro)))
						listaStrOrigem.Add(strsOrigem[a]);

				// Index 0 exists here because a non-blank input always leaves at least one token
				// after filtering.
				strAux = listaStrOrigem[0];
				for (int a = 1; a < listaStrOrigem.Count; a++)
					strAux += string.Format(" {0}", listaStrOrigem[a]);
			}
			else
				strAux = strComVariosEspacos;

			return strAux;
		}

		/// <summary>
		/// Matches substrings, not prefixes, so "img" matches both "img1.bmp" and "myimg.bmp".
		/// </summary>
		public static string[] StrsNomesArquivosMesmaExtensao(string[] strsMesmaExtensao, string strNomeBaseProcura)
		{
			CListString listStrNomeArquivos = new CListString();
			for (int a = 0; a < strsMesmaExtensao.Length; a++)
				if (strsMesmaExtensao[a].Contains(strNomeBaseProcura))
					listStrNomeArquivos.Add(strsMesmaExtensao[a]);

			return CStringMistas.ToArray1DString(listStrNomeArquivos);
		}

		/// <summary>
		/// Path.GetExtension includes the leading dot, and that result is passed to
		/// CStringWF.StrSubtracao together with ".".
		/// </summary>
		public static string StrExtensaoSemPonto(string strNomeCompletoArquivoProcurado)
		{
			return CStringWF.StrSubtracao(Path.GetExtension(strNomeCompletoArquivoProcurado), ".");
		}

		public static string StrExtensaoComPonto(string strNomeCompletoArquivoProcurado)
		{
			return Path.GetExtension(strNomeCompletoArquivoProcurado);
		}

		/// <summary>
		/// For "data.csv" gives "*.csv", a file search pattern; a name with no extension gives "*".
		/// </summary>
		public static string StrExtensaoComAsteriscoEPonto(string strNomeCompletoArquivoProcurado)
		{
			string strExtensaoComPonto = Path.GetExtension(strNomeCompletoArquivoProcurado);
			return string.Format("{0}{1}", "*", strExtensaoComPonto);
		}

		public static string Subscrito(string strNormal)
		{
			if (strNormal == null) return null;

			var sb = new System.Text.StringBuilder();
			foreach (var c in strNormal)
			{
				var ch = c;

				// numbers
				if (c >= '0' && c <= '9')
				{
					// Shifts each ASCII digit into the Unicode subscript digits that start at
					// U+2080, so "H2O" becomes "H₂O"; other chars pass through unchanged.
					ch = (char)(c - '0' + '\u2080');
				}

				sb.Append(ch);
			}

			return sb.ToString();
		}

		/// <summary>
		/// Walks back from the end, collecting digit chars until the first non-digit, then passes
		/// that suffix to CStringWF.StrSubtracao; for example, "img012" collects "012".
		/// </summary>
		public static string StrSubtracaoNumerosFinais(string strComNumerosNoFim)
		{
			char[] cArrayComNumero = strComNumerosNoFim.ToCharArray();
			string strAux;
			string strNumeroComposto = string.Empty;
			bool bEhNumero;
			for (int a = cArrayComNumero.Length - 1; a >= 0; a--)
			{
				strAux = cArrayComNumero[a].ToString();
				bEhNumero = int.TryParse(strAux, out int nCasasDecimais);
				if (bEhNumero)
					strNumeroComposto = strAux + strNumeroComposto;
				else
					break;
			}

			return CStringWF.StrSubtracao(strComNumerosNoFim, strNumeroComposto);
		}

		/// <summary>
		/// Drops each char equal to "0" through "9" and rebuilds the string from the chars that
		/// remain. If the input is empty or all digits, listChar stays empty and reading index 0
		/// throws.
		/// </summary>
		public static string StrRemoveNumeros(string strLetrasENumeros)
		{
			char[] cArrayLetrasENumeros = strLetrasENumeros.ToCharArray();
			string strAux;
			List<char> listChar = new List<char>();
			for (int a = 0; a < cArrayLetrasENumeros.Length; a++)
			{
				strAux = cArrayLetrasENumeros[a].ToString();
				bool bEhNumero = false;
				for (int b = 0; b < 10; b++)
				{
					string strNumero = Convert.ToString(b);
					if (strAux.Equals(strNumero))
					{
						bEhNumero = true;
						break;
					}
				}

				if (!bEhNumero)
					listChar.Add(cArrayLetrasENumeros[a]);
			}

			string strSaida = listChar[0].ToString();
			for (int a = 1; a < listChar.Count; a++)
				strSaida += listChar[a].ToString();

			return strSaida;
		}

		/// <summary>
		/// Static initializers run in declaration order, and the string fields below are built from
		/// these chars, so the chars must stay declared above them.
		/// </summary>
		public static char cAspaDupla = Convert.ToChar("\"");
		public static char cDoisPontos = Convert.ToChar(":");
		public static char cEspacoBranco = Convert.ToChar(" ");
		public static char cPonto = Convert.ToChar(".");
		public static char cPontoEVirgula = Convert.ToChar(";");
		public static char cParenteseAbrir = Convert.ToChar("(");
		public static char cParenteseFechar = Convert.ToChar(")");
		public static char cIgual = Convert.ToChar("=");
		public static char cSinalMenos = Convert.ToChar("-");
		public static char cSinalMais = Convert.ToChar("+");
		public static char cSublinhado = Convert.ToChar("_");
		public static char cVirgula = Convert.ToChar(",");
		public static char cZero = Convert.ToChar("0");
		public static char cBarraInclinadaDireita = Convert.ToChar("/");
		public static char cTabulacao = Convert.ToChar("\t");
		public static char cProximaLinha = Convert.ToChar("\n");
		public static char cRetornoCarro = Convert.ToChar("\r");
		public static char ExponentChar = Convert.ToChar("E");

		public static string strSinalMenos = cSinalMenos.ToString();
		public static string strSinalMais = cSinalMais.ToString();
		public static string strChaveAbre = "{";
		public static string strChaveFecha = "}";
		public static string strTabulacao = cTabulacao.ToString();
		public static string strProximaLinha = cProximaLinha.ToString();
		public static string strRetornoCarro = cRetornoCarro.ToString();
		public static string strPonto = cPonto.ToString();
		public static string strPontoEVirgula = cPontoEVirgula.ToString();
		public static string strSublinhado = cSublinhado.ToString();
		public static string strVirgula = cVirgula.ToString();
		public static string strLinhaVazia = "";
		public static string strUmEspacoBranco = " ";
		public static string strZero = cZero.ToString();
		public static string strEspacoBranco = cEspacoBranco.ToString();
		public static string strDoisPontos = cDoisPontos.ToString();
		public static string strTresPontos = "...";
		public static string strArcoDaVelha = "#";

		/// <summary>
		/// Read once when the type is initialized, so a later change to CurrentCulture is not seen
		/// by the separator swaps.
		/// </summary>
		public static string strSeparadorNumericoSistema = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
		public static string strF = Convert.ToString("F");//formato padrão para string numérica
		public static string strE = Convert.ToString("E");//formato padrão para string numérica

		/// <summary>
		/// Stays null until an instance is created, and each new instance replaces it.
		/// </summary>
		public static string[] strsFormatosFloat;

		/// <summary>
		/// Uses CurrentUICulture rather than the CurrentCulture used elsewhere in the class, so the
		/// separator follows the UI language.
		/// </summary>
		public static string ArredondaEConverteParaString(double x, int nCasasDecimais)
		{
			return x.ToString("F" + nCasasDecimais.ToString(), CultureInfo.CurrentUICulture);
		}


		/// <summary>
		/// Every comma in the formatted text becomes cSeparador; a UI culture that uses '.' leaves
		/// nothing to replace.
		/// </summary>
		public static string ArredondaEConverteParaString(double x, char cSeparador, int nCasasDecimais)
		{
			string strSaida = x.ToString("F" + nCasasDecimais.ToString(), CultureInfo.CurrentUICulture);
			strSaida = strSaida.Replace(cVirgula, cSeparador);
			return strSaida;
		}

		/// <summary>
		/// Split collapses whitespace runs first, and the pieces are then joined with no separator,
		/// so " a  b c" becomes "abc".
		/// </summary>
		public static string StrRemoveEspacosEmBranco(string strEntrada)
		{
			string[] strParaRemocao = Split(cEspacoBranco, strEntrada);
			string strSaida = strParaRemocao[0];
			int nSaida = 1;
			while (nSaida < strParaRemocao.Length)
				strSaida += strParaRemocao[nSaida++];

			return strSaida;
		}

		/// <summary>
		/// Counts the leading '0' chars and returns the rest: "00120" gives "120" and "000" gives
		/// an empty string. The outer loop runs at most once because of the break.
		/// </summary>
		public static string StrRemoveZerosEsquerda(string strEntrada)
		{
			char[] cArray = strEntrada.ToCharArray();
			int NCar = 0;
			while (NCar < cArray.Length)
			{
				while (NCar < cArray.Length && cArray[NCar].Equals(cZero))
					NCar++;

				break;
			}

			return strEntrada.Substring(NCar, strEntrada.Length - NCar);
		}

		/// <summary>
		/// Trims trailing '0' chars: "12.500" gives "12.5", "1200" gives "12" and "000" gives an
		/// empty string.
		/// </summary>
		public static string StrRemoveZerosDireita(string strEntrada)
		{
			char[] cArray = strEntrada.ToCharArray();
			int NCar = cArray.Length - 1;
			while (NCar >= 0)
			{
				while (NCar >= 0 && cArray[NCar].Equals(cZero))
					NCar--;

				break;
			}

			return strEntrada.Substring(0, NCar + 1);
		}

		/// <summary>
		/// Works on the int's text, so 1200 gives "12" and 0 gives an empty string.
		/// </summary>
		public static string StrRemoveZerosDireita(int valorEntrada)
		{
			string strEntrada = valorEntrada.ToString();
			char[] cArray = strEntrada.ToCharArray();
			int NCar = cArray.Length - 1;
			while (NCar >= 0)
			{
				while (NCar >= 0 && cArray[NCar].Equals(cZero))
					NCar--;

				break;
			}

			return strEntrada.Substring(0, NCar + 1);
		}

		/// <summary>
		/// Every Split overload ends here, so whitespace is collapsed before splitting.
		/// </summary>
		public static string[] Split(char cSeparador, string strEntrada)
		{
			return StrComApenasUmEspaco(strEntrada).Split(cSeparador);
		}

		/// <summary>
		/// Convert.ToChar needs a one-character string and throws for any other length.
		/// </summary>
		public static string[] Split(string strSeparador, string strEntrada)
		{
			return Split(Convert.ToChar(strSeparador), strEntrada);
		}

		/// <summary>
		/// Splits the number's current-culture text, so 3.25 with "." gives ["3","25"] in a point
		/// culture.
		/// </summary>
		public static string[] Split(string strSeparador, double valorEntrada)
		{
			return Split(strSeparador, valorEntrada.ToString());
		}

		public static string[] Split(char cSeparador, double valorEntrada)
		{
			return Split(cSeparador.ToString(), valorEntrada);
		}

		/// <summary>
		/// The strict less-than keeps the first of several equally long strings; an empty array
		/// throws.
		/// </summary>
		public static string STRMaxima(string[] strsLegendasBR)
		{
			string strMax = strsLegendasBR[0];
			for (int a = 1; a < strsLegendasBR.Length; a++)
				if (strMax.Length < strsLegendasBR[a].Length)
					strMax = strsLegendasBR[a];

			return strMax;
		}

		/// <summary>
		/// Inserts strAdicionada just before the first occurrence of the marker, so ("ab.txt", ".",
		/// "_v2") gives "ab_v2.txt"; without the marker the input comes back unchanged.
		/// </summary>
		public static string AdicionaEm(string strEntrada, string strFinalDaParteAnterior, string strAdicionada)
		{
			string strSaida = strEntrada;
			if (strEntrada.Contains(strFinalDaParteAnterior))
			{
				int nFinalDaParteAnterior = strEntrada.IndexOf(strFinalDaParteAnterior);
				string strParteAnterior = strEntrada.Substring(0, nFinalDaParteAnterior);
				string strParteRestante = strEntrada.Substring(nFinalDaParteAnterior, strEntrada.Length - nFinalDaParteAnterior);
				strSaida = strParteAnterior + strAdicionada + strParteRestante;
			}

			return strSaida;
		}

		/// <summary>
		/// After a removal, N steps back so that the char which slid into position N is checked
		/// next.
		/// </summary>
		public static string RemoveChars(string strCompleta, char[] vtcParaRemocao)
		{
			char cAux;
			string strSaida = strCompleta;
			for (int N = 0; N < strSaida.Length; N++)
			{
				cAux = strSaida.ElementAt(N);
				for (int NRemove = 0; NRemove < vtcParaRemocao.Length; NRemove++)
					if (cAux.Equals(vtcParaRemocao[NRemove]))
					{
						strSaida = strSaida.Remove(N, 1);
						N--;
						break;
					}
			}

			return strSaida;
		}

		/// <summary>
		/// Removes the first occurrence again and again until none is left, so a removal can join
		/// text into a new match: ("aabb", "ab") gives "ab" and then an empty string.
		/// </summary>
		public static string Remove(string strCompleta, string strParaRemocao)
		{
			string strSaida = strCompleta;
			while (true)
			{
				bool bStrParaRemocaoOK = false;
				if (strSaida.Contains(strParaRemocao))
				{
					int nPosicaoParaRemocao = strSaida.IndexOf(strParaRemocao);
					string strParteAnterior = strSaida.Substring(0, nPosicaoParaRemocao);
					string strAux = strParteAnterior + strParaRemocao;
					string strParteRestante = strSaida.Substring(strAux.Length, strSaida.Length - strAux.Length);
					strSaida = strParteAnterior + strParteRestante;
					bStrParaRemocaoOK = true;
				}

				if (!bStrParaRemocaoOK)
					break;
			}

			return strSaida;
		}

		/// <summary>
		/// Same copy as ToArray1DString(string[], int): the result is one slot shorter, and an
		/// index outside the array throws.
		/// </summary>
		public static string[] DeletaUmElemento(string[] strsEntrada, int posicao0)
		{
			string[] strsSaida = new string[strsEntrada.Length - 1];

			int nStrsSaida = 0;
			for (int a = 0; a < strsEntrada.Length; a++)
				if (a != posicao0)
					strsSaida[nStrsSaida++] = strsEntrada[a];

			return strsSaida;
		}

		/// <summary>
		/// Returns the text before the first cLimiteSuperiorExclusivo; if the char is absent,
		/// IndexOf gives -1 and Substring throws.
		/// </summary>
		public static string StrSubstring(string strMaior, char cLimiteSuperiorExclusivo)
		{
			int nLimiteSuperiorExclusivo = strMaior.IndexOf(cLimiteSuperiorExclusivo);
			return strMaior.Substring(0, nLimiteSuperiorExclusivo);
		}

		/// <summary>
		/// Falls back to the second char when the first is missing or at index 0. If neither is
		/// found past index 0, the whole string is returned; ("a.b", '.', ',') gives "a".
		/// </summary>
		public static string StrSubstring(string strMaior, char cLimiteSuperiorExclusivo1, char cLimiteSuperiorExclusivo2)
		{
			int nLimiteSuperiorExclusivo = strMaior.IndexOf(cLimiteSuperiorExclusivo1);
			if (nLimiteSuperiorExclusivo <= 0)
				nLimiteSuperiorExclusivo = strMaior.IndexOf(cLimiteSuperiorExclusivo2);

			return nLimiteSuperiorExclusivo > 0 ? strMaior.Substring(0, nLimiteSuperiorExclusivo) : strMaior;
		}

		/// <summary>
		/// Returns the first piece that contains strContida, or an empty string when none does.
		/// </summary>
		public static string StrSubstrig(string strEntrada, string strContida, char cSeparador)
		{
			string[] strs = strEntrada.Split(cSeparador);
			for (int a = 0; a < strs.Length; a++)
				if (strs[a].Contains(strContida))
					return strs[a];

			return "";
		}

		/// <summary>
		/// Counts names that contain strExtensao anywhere in them, not only at the end.
		/// </summary>
		public static int StrContaArquivos(string[] strsNomesArquivos, string strExtensao)
		{
			int num = 0;
			for (int a = 0; a < strsNomesArquivos.Length; a++)
				if (strsNomesArquivos[a].Contains(strExtensao))
					num++;

			return num;
		}

		/// <summary>
		/// Starts from the first element's length, so an empty array throws.
		/// </summary>
		public static int StrComprimentoMaximo(string[] strs)
		{
			int nMaximo = strs[0].Length;
			for (int a = 1; a < strs.Length; a++)
				nMaximo = Math.Max(nMaximo, strs[a].Length);

			return nMaximo;
		}

		public static string strLegendaSaidaSGI = "A pilha SGI de imagens foi criada.\nDeseja salvá-la?";
		/// <summary>
		/// User-facing message; {0}, {1} and {2} take the rows, columns and slices of the stack.
		/// </summary>
		public static string strFormatoCLFSaidaSalvarSGI = "Foi criada a pilha SGI com\n{0} linhas, {1} colunas e {2} fatias.\nDeseja salvá-la?";
		public static string strFormatoCLFSaidaFecharSGI = "Foi criada a pilha SGI com\n{0} linhas, {1} colunas e {2} fatias.\nDeseja fechar o programa?";
		public static string strExecutandoSGI = "Obtendo a pilha SGI de imagens de saída...";
		public static string strExecutandoBIN = "Obtendo a pilha BIN de imagens de saída...";

	}
}
