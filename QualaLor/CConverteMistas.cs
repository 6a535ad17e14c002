using System;
using System.Globalization;
using System.Linq;

namespace QualaLor
{
	/// <summary>
	/// Conversions shared by the WinForms and WPF code. Numbers are read the same way on every
	/// machine: the suite's own files write '.' decimals, and text typed or built for a comma
	/// culture uses ','; both are taken as the decimal separator, whatever the current culture.
	/// </summary>
	public static class CConverteMistas
	{
		/// <summary>
		/// "1.5", "1,5", " 2.5E-3 " and "-7" are all read; ',' is a decimal separator, never a
		/// thousands one. A null string gives 0, as Convert.ToDouble does.
		/// </summary>
		public static double ToDouble(string str)
		{
			if (str == null)
				return 0.0;
			string strInvariante = str.Trim().Replace(CStringMistas.cVirgula, CStringMistas.cPonto);
			return double.Parse(strInvariante, NumberStyles.Float, CultureInfo.InvariantCulture);
		}
		/// <summary>
		/// The value is rounded to ncd decimal places.
		/// </summary>
		public static double ToDouble(string str, int ncd)
		{
			return Math.Round(ToDouble(str), ncd);
		}
		public static double ToDouble(string[] strs, int coluna0)
		{
			return ToDouble(strs[coluna0]);
		}
		/// <summary>
		/// The value as it reads once written with strFormato (for example "F4" keeps four
		/// decimal places).
		/// </summary>
		public static double ToDouble(double valor, string strFormato)
		{
			return double.Parse(valor.ToString(strFormato, CultureInfo.InvariantCulture), NumberStyles.Float, CultureInfo.InvariantCulture);
		}
		/// <summary>
		/// Reads the text and keeps what the format strFormatoFn shows of it ("F3": three decimal
		/// places).
		/// </summary>
		public static double ToDoubleFn(string strNumerica, string strFormatoFn)
		{
			return ToDouble(ToDouble(strNumerica), strFormatoFn);
		}

		public static float ToSingle(string str)
		{
			return (float)ToDouble(str);
		}
		public static float ToSingle(string[] strs, int coluna0)
		{
			return ToSingle(strs[coluna0]);
		}

		/// <summary>
		/// Integer text such as "12" or "-3". A null string gives 0.
		/// </summary>
		public static int ToInt(string str)
		{
			if (str == null)
				return 0;
			return int.Parse(str.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture);
		}
		public static int ToInt(string[] strs, int coluna0)
		{
			return ToInt(strs[coluna0]);
		}
		/// <summary>
		/// The fraction is dropped (truncation toward zero), so a value drawn in [min, max[ gives
		/// an index in min..max-1.
		/// </summary>
		public static int ToInt(double valor)
		{
			return (int)valor;
		}

		public static byte ToByte(string str)
		{
			if (str == null)
				return 0;
			return byte.Parse(str.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture);
		}
		/// <summary>
		/// Column coluna0 of the line, split at cSeparador after runs of spaces are collapsed.
		/// </summary>
		public static byte ToByte(string strLinha, int coluna0, char cSeparador)
		{
			return ToByte(CStringMistas.Split(cSeparador, strLinha)[coluna0]);
		}
		/// <summary>
		/// The three text boxes of the form, in order.
		/// </summary>
		public static void ToByte(FormaCLF fclf, out byte byte0, out byte byte1, out byte byte2)
		{
			byte0 = fclf.ToByte(0);
			byte1 = fclf.ToByte(1);
			byte2 = fclf.ToByte(2);
		}

		/// <summary>
		/// Sorted by X when bOrdenaPeloX, otherwise by Y, smallest first. Points with equal keys
		/// keep their order.
		/// </summary>
		public static System.Drawing.Point[] ToArray1DPointWF_OrdemCrescente(System.Drawing.Point[] vtpti, bool bOrdenaPeloX)
		{
			return bOrdenaPeloX ? vtpti.OrderBy(p => p.X).ToArray() : vtpti.OrderBy(p => p.Y).ToArray();
		}
		/// <summary>
		/// Sorted by X when bOrdenaPeloX, otherwise by Y, largest first. Points with equal keys
		/// keep their order.
		/// </summary>
		public static System.Drawing.Point[] ToArray1DPointWF_OrdemDecrescente(System.Drawing.Point[] vtpti, bool bOrdenaPeloX)
		{
			return bOrdenaPeloX ? vtpti.OrderByDescending(p => p.X).ToArray() : vtpti.OrderByDescending(p => p.Y).ToArray();
		}
	}
}
