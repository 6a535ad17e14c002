/*
 * Formats WPF points and text-control contents as strings, string arrays, CLinhaWF rows and
 * CTabelaMista tables. Many overloads only split a point into its coordinates and pass them, with
 * a decimal count or format, to CLinhaWF or CStringMistas. Others format each axis directly and
 * can replace CStringMistas.cVirgula with cPonto when bImpressaoPortugues is false. The table
 * builders pair a first-column label with one Point3D per row to fill four columns.
 */
using Xceed.Wpf.Toolkit;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Media3D;
using System.Windows.Forms.DataVisualization.Charting;
using System;
using Point = System.Windows.Point;
using Point3D = System.Windows.Media.Media3D.Point3D;
using Point4D = System.Windows.Media.Media3D.Point4D;
using Vector3D = System.Windows.Media.Media3D.Vector3D;

namespace QualaLor
{
	public class CStringWPF
	{
		public static string StrComApenasUmEspaco(TextBox textBoxEntrada)
		{
			string str = CStringMistas.StrComApenasUmEspaco(textBoxEntrada.Text);
			return str;
		}

		public static CLinhaWF ToCLinhaWF_Fn(Point ptr2d, int ncd1, int ncd2)
		{
			CLinhaWF cLinhaWFRetorno = CLinhaWF.ToCLinhaWF_Fn(ptr2d.X, ptr2d.Y, ncd1, ncd2);
			return cLinhaWFRetorno;
		}
		public static string ToString_Format_Fn(string strFormato, Point ptr2d, int ncd1, int ncd2)
		{
			string strRetorno = CStringMistas.ToString_Format_Fn(strFormato, ptr2d.X, ptr2d.Y, ncd1, ncd2);
			return strRetorno;
		}
		public static CLinhaWF ToCLinhaWF(Point ptr2dEntrada)
		{
			// Coordinates use the default ToString, so the current culture sets the decimal mark.
			string[] strsSeparados = ToArray1DString(ptr2dEntrada);
			CLinhaWF cLinhaRetorno = new CLinhaWF(strsSeparados);
			return cLinhaRetorno;
		}

		public static CLinhaWF ToCLinhaWF_Fn(Point ptr2d1, Point ptr2d2, Point ptr2d3, int ncdX, int ncdY)
		{
			CLinhaWF linhaRetorno = CLinhaWF.ToCLinhaWF_Fn(ptr2d1.X, ptr2d1.Y, ptr2d2.X, ptr2d2.Y, ptr2d3.X, ptr2d3.Y, ncdX, ncdY);
			return linhaRetorno;
		}
		/// <summary>
		/// This overload takes the charting library's Point3D, not the WPF one used elsewhere in
		/// this class.
		/// </summary>
		public static CLinhaWF ToCLinhaWF(System.Windows.Forms.DataVisualization.Charting.Point3D pti3d_Strs123, double valor4)
		{
			CLinhaWF linhaRetorno = CLinhaWF.ToCLinhaWF(pti3d_Strs123.X, pti3d_Strs123.Y, pti3d_Strs123.Z, valor4);
			return linhaRetorno;
		}
		public static CLinhaWF ToCLinhaWF_Fn(string str1, Point3D ptr3d_Strs234, int ncd2, int ncd3, int ncd4)
		{
			CLinhaWF cLinhaRetorno =
				CLinhaWF.ToCLinhaWF_Fn(
				str1,
				ptr3d_Strs234.X, ptr3d_Strs234.Y, ptr3d_Strs234.Z,
				ncd2, ncd3, ncd4);
			return cLinhaRetorno;
		}
		public static CLinhaWF ToCLinhaWF(string str1, Point3D ptr3d_Strs234)
		{
			CLinhaWF cLinhaWFRetorno = CLinhaWF.ToCLinhaWF(str1, ptr3d_Strs234.X, ptr3d_Strs234.Y, ptr3d_Strs234.Z);
			return cLinhaWFRetorno;
		}
		public static CLinhaWF ToCLinhaWF_Fn(string str1, Point3D ptr3d_Strs234, int ncd234)
		{
			// One decimal count, turned into a format by StrFn, is shared by all three axes. The
			// label goes first in the row.
			string[] str234 = ToArray1DString_Fn(ptr3d_Strs234, ncd234);

			CLinhaWF cLinhaRetorno = new CLinhaWF(str1, str234);
			return cLinhaRetorno;
		}
		public static CLinhaWF ToCLinhaWF_Fn(Point4D ptr4d, int ncd1, int ncd2, int ncd3, int ncd4)
		{
			return CLinhaWF.ToCLinhaWF_Fn(ptr4d.X, ptr4d.Y, ptr4d.Z, ptr4d.W, ncd1, ncd2, ncd3, ncd4);
		}
		//---------------------------------------------------------------------------------------
		public static string ToString(Point3D ptr3d, char c)
		{
			// Each axis uses the default current-culture ToString, joined by c: (1, 2, 3) with ';'
			// gives "1;2;3".
			string strXYZSeparados = ptr3d.X.ToString() + c + ptr3d.Y.ToString() + c + ptr3d.Z.ToString();
			return strXYZSeparados;
		}
		public static string ToString_Format_Fn(string strFormato, Point ptr2d, int ncd12)
		{
			// strFormato needs placeholders {0} and {1}, for X and Y. Both axes use the same
			// decimal count ncd12.
			string strXYZSeparados = string.Format(strFormato,
				CStringMistas.ToString_Fn(ptr2d.X, ncd12), CStringMistas.ToString_Fn(ptr2d.Y, ncd12));
			return strXYZSeparados;
		}
		public static string ToString(Point3D ptr3d, CSzs3D sz3dFormatoXYZ, string strSeparador, bool bImpressaoPortugues)
		{
			string strRetorno = 
				ptr3d.X.ToString(sz3dFormatoXYZ.STRColunas) + strSeparador + 
				ptr3d.Y.ToString(sz3dFormatoXYZ.STRLinhas) + strSeparador + 
				ptr3d.Z.ToString(sz3dFormatoXYZ.STRFatias);
			// Replace acts on the whole joined string, so any cVirgula inside strSeparador is
			// turned into cPonto as well.
			if (!bImpressaoPortugues)
				strRetorno = strRetorno.Replace(CStringMistas.cVirgula, CStringMistas.cPonto);
			return strRetorno;
		}
		public static string ToString(Point4D ptr4d, string[] strsFormatoXYZW, string strSeparador, bool bImpressaoPortugues)
		{
			// strsFormatoXYZW needs four entries, used in order for X, Y, Z and W.
			string strRetorno = ptr4d.X.ToString(strsFormatoXYZW[0]) + strSeparador + ptr4d.Y.ToString(strsFormatoXYZW[1]) + strSeparador + ptr4d.Z.ToString(strsFormatoXYZW[2]) + strSeparador + ptr4d.W.ToString(strsFormatoXYZW[3]);
			if (!bImpressaoPortugues)
				strRetorno = strRetorno.Replace(CStringMistas.cVirgula, CStringMistas.cPonto);
			return strRetorno;
		}
		public static string ToString(Point ptr2d, ChartAxisTitles sz2dFormatoXY, string strSeparador, bool bImpressaoPortugues)
		{
			// X uses the column format and Y the row format. The same replacement rule as above
			// applies.
			string strRetorno = ptr2d.X.ToString(sz2dFormatoXY.STRColunas) + strSeparador + ptr2d.Y.ToString(sz2dFormatoXY.STRLinhas);
			if (!bImpressaoPortugues)
				strRetorno = strRetorno.Replace(CStringMistas.cVirgula, CStringMistas.cPonto);
			return strRetorno;
		}
		public static string ToStringNumericaLinguaInglesa(Point3D ptr3d, CSzs3D sz3dFormato, string strSeparador)
		{
			// Each axis is formatted by the CStringMistas English-number helper before joining.
			// Unlike ToString above, there is no replacement step here.
			string str1 = CStringMistas.ToStringNumericaLinguaInglesa(ptr3d.X, sz3dFormato.STRColunas);
			string str2 = CStringMistas.ToStringNumericaLinguaInglesa(ptr3d.Y, sz3dFormato.STRLinhas);
			string str3 = CStringMistas.ToStringNumericaLinguaInglesa(ptr3d.Z, sz3dFormato.STRFatias);
			string strRetorno = str1 + strSeparador + str2 + strSeparador + str3;
			return strRetorno;
		}
		public static string ToStringNumericaLinguaInglesa(TextBox textBoxEntrada, string strFormatoSaida)
		{
			string str = CStringMistas.ToStringNumericaLinguaInglesa(textBoxEntrada.Text, strFormatoSaida);
			return str;
		}

		public static string[] ToArray1DString(Point ptr2d)
		{
			string[] strsRetorno = { ptr2d.X.ToString(), ptr2d.Y.ToString() };
			return strsRetorno;
		}
		public static string[] ToArray1DString(Point3D ptr3d)
		{
			string[] strsRetorno = { ptr3d.X.ToString(), ptr3d.Y.ToString(), ptr3d.Z.ToString() };
			return strsRetorno;
		}
		public static string[] ToArray1DString_Fn(Point ptr2d, int ncd)
		{
			// A single format built from ncd is applied to every axis.
			string strFormato = CStringMistas.StrFn(ncd);
			string[] strsRetorno = { ptr2d.X.ToString(strFormato), ptr2d.Y.ToString(strFormato) };
			return strsRetorno;
		}
		public static string[] ToArray1DString_Fn(Point3D ptr3d, int ncd)
		{
			string strFormato = CStringMistas.StrFn(ncd);
			string[] strsRetorno = { ptr3d.X.ToString(strFormato), ptr3d.Y.ToString(strFormato), ptr3d.Z.ToString(strFormato) };
			return strsRetorno;
		}
		public static string[] ToArray1DString_Fn(Point4D ptr4d, int ncd)
		{
			string strFormato = CStringMistas.StrFn(ncd);
			string[] strsRetorno = { ptr4d.X.ToString(strFormato), ptr4d.Y.ToString(strFormato), ptr4d.Z.ToString(strFormato), ptr4d.W.ToString(strFormato) };
			return strsRetorno;
		}
		//--------------------------
		public static string ToString_Fn(TextBlock textblockValor, int ncd)
		{
			// The TextBlock text is parsed to a double first, so the output follows ncd and not
			// the text's original formatting.
			double valorDouble = CConverteWPF.ToDouble(textblockValor);
			string strRetorno = CStringMistas.ToString_Fn(valorDouble, ncd);
			return strRetorno;
		}
		//--------------------------------------------------------------------------------------
		public static CTabelaMista ToCTabelaWF(string[] strsPrimeiraColuna, CPoint3DCollection colecaoPtr3d_DemaisColunas)
		{
			// The table has one row per label and four columns. Row i pairs label i with point i,
			// so the collection must hold at least as many points as there are labels.
			CTabelaMista tabelaRetorno = new CTabelaMista(strsPrimeiraColuna.Length, 4);
			for (int nLinha = 0; nLinha < tabelaRetorno.NLinhas; nLinha++)
				tabelaRetorno.Add(ToCLinhaWF(strsPrimeiraColuna[nLinha], colecaoPtr3d_DemaisColunas[nLinha]));

			return tabelaRetorno;
		}
		public static CTabelaMista ToCTabelaWF_Fn(string[] strsPrimeiraColuna, CPoint3DCollection colecaoPtr3d_DemaisColunas, int ncd234)
		{
			// The same decimal count is used for all three point columns.
			CTabelaMista tabelaRetorno = ToCTabelaWF_Fn(strsPrimeiraColuna, colecaoPtr3d_DemaisColunas, ncd234, ncd234, ncd234);
			return tabelaRetorno;
		}
		public static CTabelaMista ToCTabelaWF_Fn(
			string[] strsPrimeiraColuna, 
			CPoint3DCollection colecaoPtr3d_DemaisColunas, 
			int ncd2, int ncd3, int ncd4)
		{
			// Same as ToCTabelaWF, except that each point axis gets its own decimal count, ncd2 to
			// ncd4.
			CTabelaMista tabelaRetorno = new CTabelaMista(strsPrimeiraColuna.Length, 4);
			for (int nLinha = 0; nLinha < tabelaRetorno.NLinhas; nLinha++)
				tabelaRetorno.Add(ToCLinhaWF_Fn(strsPrimeiraColuna[nLinha], 
														  colecaoPtr3d_DemaisColunas[nLinha], 
														  ncd2, ncd3, ncd4));

			return tabelaRetorno;
		}
	}
}
