using System.Drawing;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace QualaLor
{
	/// <summary>
	/// Extension forms of the helpers in CConverteMistas, CConverteWF, CStringMistas, CStringWF
	/// and CBitmap; each one calls the static member it is named after.
	/// </summary>
	public static class Extensoes
	{
		public static double ToDouble(this string str) => CConverteMistas.ToDouble(str);

		public static double ToDouble(this System.Windows.Controls.TextBox textBox) => CConverteWPF.ToDouble(textBox);

		public static int ToInt(this System.Windows.Controls.TextBox textBox) => CConverteWPF.ToInt(textBox);

		public static string StrComApenasUmEspaco(this string str) => CStringMistas.StrComApenasUmEspaco(str);

		public static bool EStringNaoNulaENaoVazia(this string str) => CStringMistas.EStringNaoNulaENaoVazia(str);

		public static string ToString_Dn(this string strNumerica, string strFormatoDn) => CStringMistas.ToString_Dn(strNumerica, strFormatoDn);

		public static string ToString_Dn(this int valor, int NDigitos) => CStringMistas.ToString_Dn(valor, NDigitos);

		public static string ToString_Fn(this double valor, int ncd) => CStringMistas.ToString_Fn(valor, ncd);

		public static string[] ObtemNomesArquivos(this string[] strsNomesVariosArquivos, string strExtArquivosDesejados)
			=> CStringWF.ObtemNomesArquivos(strsNomesVariosArquivos, strExtArquivosDesejados);

		/// <summary>
		/// Grey level of the colour (see CConverteWF.ToByte(Color)).
		/// </summary>
		public static byte ToByte(this System.Drawing.Color cor) => CConverteWF.ToByte(cor);

		public static BitmapSource ToBitmapSource(this Bitmap bitmap) => CBitmap.ToBitmapSource(bitmap);

		/// <summary>
		/// Each (X, Y) pixel pair becomes a WPF point with the same coordinates.
		/// </summary>
		public static PointCollection ToPointCollection(this System.Drawing.Point[] vtpti)
		{
			PointCollection colecao = new PointCollection(vtpti.Length);
			for (int n = 0; n < vtpti.Length; n++)
				colecao.Add(new System.Windows.Point(vtpti[n].X, vtpti[n].Y));
			return colecao;
		}

		public static PointCollection ToPointCollection(this System.Windows.Point[] vtptr) => new PointCollection(vtptr);

		/// <summary>
		/// Applies fd (for example CMatematica.Soma or CEstatistica.Maximo) to the X values when
		/// bX is true, otherwise to the Y values.
		/// </summary>
		public static double ToDouble(this PointCollection colecao, bool bX, fdToR_Array1DR fd) => fd(CConverte.ToArray1DR(colecao, bX));
	}
}
