using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using WFTextBox = System.Windows.Forms.TextBox;
using WPFTextBox = System.Windows.Controls.TextBox;
using PointWPF = System.Windows.Point;

namespace QualaLor
{
	/// <summary>
	/// The converters as the older code (CFantoma, CPID, CIO, CGraficos, the BABY windows) calls
	/// them, from before they were split into CConverteMistas, CConverteWF and CConverteWPF. What
	/// those classes already hold is taken from them; the rest (WPF points and collections built
	/// from sheets, text and chart series) is here. Column and row indices into sheets (rows of
	/// CLinhaWF) are zero-based; the coordinate selectors 1, 2, 3 stand for X, Y, Z.
	/// </summary>
	public static class CConverte
	{
		#region Números

		public static double ToDouble(string str) => CConverteMistas.ToDouble(str);
		public static double ToDouble(string str, int ncd) => CConverteMistas.ToDouble(str, ncd);
		public static double ToDouble(WFTextBox textBox) => CConverteWF.ToDouble(textBox);
		public static double ToDouble(WPFTextBox textBox) => CConverteWPF.ToDouble(textBox);
		public static double ToDouble(CLinhaWF linha, int coluna0) => CConverteMistas.ToDouble(linha[coluna0]);
		/// <summary>
		/// The value held in the first string (STRColunas) of the label set.
		/// </summary>
		public static double ToDouble(CSzs3D szs3_Valor) => CConverteMistas.ToDouble(szs3_Valor.STRColunas);
		/// <summary>
		/// fd (for example CEstatistica.Maximo) over the X values of every series when bX is true,
		/// otherwise over the Y values.
		/// </summary>
		public static double ToDouble(PointCollection[] vtColecoesPtr2d, bool bX, fdToR_Array1DR fd)
		{
			return fd(vtColecoesPtr2d.SelectMany(c => c).Select(p => bX ? p.X : p.Y).ToArray());
		}

		public static int ToInt(string str) => CConverteMistas.ToInt(str);
		public static int ToInt(WPFTextBox textBox) => (int)CConverteWPF.ToDouble(textBox);

		public static byte ToByte(string str) => CConverteMistas.ToByte(str);
		public static byte ToByte(CLinhaWF linha, int coluna0) => CConverteMistas.ToByte(linha[coluna0]);
		/// <summary>
		/// Grey level of the pixel colour (CConverteWF.ToByte(Color)).
		/// </summary>
		public static byte ToByte(System.Drawing.Color cor) => CConverteWF.ToByte(cor);
		public static byte ToByte(RgbColor rgb) => CConverteWF.ToByte(rgb);

		public static T GetValue<T>(string str) => CConverteWF.GetValue<T>(str);

		#endregion Números

		#region Arrays e listas

		public static byte[] ToArray1DByte(byte[,,] mtb3d) => CConverteWF.ToArray1DByte(mtb3d);
		public static byte[] ToArray1DByte(string str, char cSeparador) => CConverteWF.ToArray1DByte(str, cSeparador);
		/// <summary>
		/// Grey level of every pixel, row by row.
		/// </summary>
		public static byte[] ToArray1DByte(Bitmap bmp)
		{
			byte[] vtb = new byte[bmp.Width * bmp.Height];
			for (int i = 0; i < bmp.Height; i++)
				for (int j = 0; j < bmp.Width; j++)
					vtb[i * bmp.Width + j] = CConverteWF.ToByte(bmp.GetPixel(j, i));
			return vtb;
		}
		/// <summary>
		/// Every voxel of the phantom, in storage order.
		/// </summary>
		public static byte[] ToArray1DByte(CFantoma fan) => (byte[])fan.Buf1D.Clone();

		/// <summary>
		/// The X of every point when bX is true, otherwise the Y, with the fraction dropped.
		/// </summary>
		public static int[] ToArray1DInt(PointCollection colecaoPtr2d, bool bX)
		{
			return colecaoPtr2d.Select(p => (int)(bX ? p.X : p.Y)).ToArray();
		}
		/// <summary>
		/// The X of every point when bX is true, otherwise the Y.
		/// </summary>
		public static double[] ToArray1DR(PointCollection colecaoPtr2d, bool bX)
		{
			return colecaoPtr2d.Select(p => bX ? p.X : p.Y).ToArray();
		}
		public static double[] ToArray1DR(ArrayList listaEntrada, int coluna0) => CConverteWF.ToArray1DR(listaEntrada, coluna0);

		public static double[,] ToArray2DR(ArrayList listaEntrada) => CConverteWF.ToArray2DR(listaEntrada);
		public static double[,] ToArray2DR(MatrixR mtr)
		{
			double[,] mt = new double[mtr.Rows, mtr.Cols];
			for (int i = 0; i < mtr.Rows; i++)
				for (int j = 0; j < mtr.Cols; j++)
					mt[i, j] = mtr[i, j];
			return mt;
		}

		public static ArrayList ToArrayList(int NLinhas, int NColunas, string strPreenchimento) => CConverteWF.ToArrayList(NLinhas, NColunas, strPreenchimento);
		public static ArrayList ToArrayList(string[,] mts2d) => CConverteWF.ToArrayList(mts2d);

		public static List<int> ToListInt(string str, char cSeparador) => CConverteWF.ToListInt(cSeparador, str);

		public static System.Drawing.Imaging.ImageFormat ToImageFormat(EnumImageFormat enumFormatoImagem) => CConverteWF.ToImageFormat(enumFormatoImagem);
		public static System.Drawing.Imaging.ImageFormat ToImageFormat(string strExtensaoSemPonto) => CConverteWF.ToImageFormat(strExtensaoSemPonto);

		#endregion Arrays e listas

		#region Pontos

		public static Point3D ToPoint3D(string strX, string strY, string strZ)
		{
			return new Point3D(CConverteMistas.ToDouble(strX), CConverteMistas.ToDouble(strY), CConverteMistas.ToDouble(strZ));
		}
		public static Point3D ToPoint3D(WPFTextBox textBoxX, WPFTextBox textBoxY, WPFTextBox textBoxZ)
		{
			return new Point3D(CConverteWPF.ToDouble(textBoxX), CConverteWPF.ToDouble(textBoxY), CConverteWPF.ToDouble(textBoxZ));
		}
		/// <summary>
		/// Columns xColuna0, yColuna0 and zColuna0 of the row.
		/// </summary>
		public static Point3D ToPoint3D(CLinhaWF linha, int xColuna0, int yColuna0, int zColuna0)
		{
			return ToPoint3D(linha[xColuna0], linha[yColuna0], linha[zColuna0]);
		}
		/// <summary>
		/// Columns xColuna0, yColuna0 and zColuna0 of row linha0 of the sheet.
		/// </summary>
		public static Point3D ToPoint3D(ArrayList listaEntrada, int linha0, int xColuna0, int yColuna0, int zColuna0)
		{
			return ToPoint3D((CLinhaWF)listaEntrada[linha0], xColuna0, yColuna0, zColuna0);
		}
		/// <summary>
		/// Fields xColuna0, yColuna0 and zColuna0 of the text split at cSeparador (runs of spaces
		/// collapsed).
		/// </summary>
		public static Point3D ToPoint3D(string strLinha, char cSeparador, int xColuna0, int yColuna0, int zColuna0)
		{
			string[] strs = CStringMistas.Split(cSeparador, strLinha);
			return ToPoint3D(strs[xColuna0], strs[yColuna0], strs[zColuna0]);
		}
		/// <summary>
		/// The three numbers written in text box NTextBox0, split at cSeparador.
		/// </summary>
		public static Point3D ToPoint3D(FormaCLF fclf, int NTextBox0, char cSeparador)
		{
			double[] vtr = CConverteWF.ToArray1DR(fclf[NTextBox0], cSeparador);
			return new Point3D(vtr[0], vtr[1], vtr[2]);
		}
		/// <summary>
		/// (Colunas, Linhas, Fatias).
		/// </summary>
		public static Point3D ToPoint3D(Szi3D szi3d)
		{
			return new Point3D(szi3d.Colunas, szi3d.Linhas, szi3d.Fatias);
		}

		/// <summary>
		/// One point per row of the sheet, from columns xColuna0, yColuna0 and zColuna0.
		/// </summary>
		public static Point3DCollection ToPoint3DCollection(ArrayList listaEntrada, int xColuna0, int yColuna0, int zColuna0)
		{
			Point3DCollection colecao = new Point3DCollection(listaEntrada.Count);
			foreach (CLinhaWF linha in listaEntrada)
				colecao.Add(ToPoint3D(linha, xColuna0, yColuna0, zColuna0));
			return colecao;
		}

		public static Point4D ToPoint4D(ArrayList listaComDuasLinhasEntrada, int NCX, int NCY) => CConverteWPF.ToPoint4D(listaComDuasLinhasEntrada, NCX, NCY);
		public static Point4D ToPoint4D(ArrayList listaEntrada, int[] vtiQuatroElementosCelulas0) => CConverteWPF.ToPoint4D(listaEntrada, vtiQuatroElementosCelulas0);

		public static PointWPF ToPointWPF(WPFTextBox textBoxX, WPFTextBox textBoxY)
		{
			return new PointWPF(CConverteWPF.ToDouble(textBoxX), CConverteWPF.ToDouble(textBoxY));
		}
		/// <summary>
		/// The first two fields of the text split at cSeparador.
		/// </summary>
		public static PointWPF ToPointWPF(string str, char cSeparador)
		{
			double[] vtr = CConverteWF.ToArray1DR(str, cSeparador);
			return new PointWPF(vtr[0], vtr[1]);
		}
		/// <summary>
		/// Two coordinates of the 3D point picked by 1 = X, 2 = Y, 3 = Z; (1, 2) gives (X, Y).
		/// </summary>
		public static PointWPF ToPointWPF(Point3D ptr3d, int xyz123A, int xyz123B)
		{
			return new PointWPF(Coordenada(ptr3d, xyz123A), Coordenada(ptr3d, xyz123B));
		}
		/// <summary>
		/// fd applied over the X of every point of every series, and over the Y: with Math.Max the
		/// upper-right corner of all series, with Math.Min the lower-left one.
		/// </summary>
		public static PointWPF ToPointWPF(PointCollection[] vtColecoesPtr2d, Func<double, double, double> fd) => CEstatistica.ParametroPosicao(vtColecoesPtr2d, fd);

		public static PointF ToPointF(PointWPF ptr2d) => new PointF((float)ptr2d.X, (float)ptr2d.Y);
		public static PointF[] ToArrayPointF(PointCollection colecaoPtr2d) => colecaoPtr2d.Select(p => ToPointF(p)).ToArray();

		/// <summary>
		/// One point per row of the sheet, from columns xColuna0 and yColuna0.
		/// </summary>
		public static PointCollection ToPointCollection(ArrayList listaEntrada, int xColuna0, int yColuna0)
		{
			PointCollection colecao = new PointCollection(listaEntrada.Count);
			foreach (CLinhaWF linha in listaEntrada)
				colecao.Add(new PointWPF(CConverteMistas.ToDouble(linha[xColuna0]), CConverteMistas.ToDouble(linha[yColuna0])));
			return colecao;
		}
		/// <summary>
		/// For two-column sheets such as the (r, s) points of the linear transforms: columns 0 and 1.
		/// </summary>
		public static PointCollection ToPointCollection(ArrayList listaEntrada) => ToPointCollection(listaEntrada, 0, 1);
		/// <summary>
		/// Two coordinates of every 3D point picked by 1 = X, 2 = Y, 3 = Z; (1, 3) gives (X, Z).
		/// </summary>
		public static PointCollection ToPointCollection(Point3DCollection colecaoPtr3d, int xyz123A, int xyz123B)
		{
			PointCollection colecao = new PointCollection(colecaoPtr3d.Count);
			foreach (Point3D ptr3d in colecaoPtr3d)
				colecao.Add(new PointWPF(Coordenada(ptr3d, xyz123A), Coordenada(ptr3d, xyz123B)));
			return colecao;
		}
		/// <summary>
		/// A copy of series nSerie1 (one-based) of the array.
		/// </summary>
		public static PointCollection ToPointCollection(PointCollection[] vtColecoesPtr2d, int nSerie1)
		{
			return new PointCollection(vtColecoesPtr2d[nSerie1 - 1]);
		}
		/// <summary>
		/// Pairs the values of the two sources in order: (x0, y0), (x1, y1), ... up to the shorter
		/// one.
		/// </summary>
		public static PointCollection ToPointCollection(IEnumerable xValores, IEnumerable yValores)
		{
			double[] vtrX = xValores.Cast<object>().Select(o => Convert.ToDouble(o, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
			double[] vtrY = yValores.Cast<object>().Select(o => Convert.ToDouble(o, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
			PointCollection colecao = new PointCollection();
			for (int n = 0; n < Math.Min(vtrX.Length, vtrY.Length); n++)
				colecao.Add(new PointWPF(vtrX[n], vtrY[n]));
			return colecao;
		}
		/// <summary>
		/// The points of every chart series, as ToPointCollection(XValuesSource, ValuesSource).
		/// </summary>
		public static PointCollection[] ToArrayPointCollection(C1.WPF.C1Chart.XYDataSeries[] vtSeriesXY)
		{
			return vtSeriesXY.Select(s => ToPointCollection(s.XValuesSource, s.ValuesSource)).ToArray();
		}

		public static Szi3D ToSzi3D(CLinhaWF linha, int xColuna0, int yColuna0, int zColuna0)
		{
			return new Szi3D(CConverteMistas.ToInt(linha[xColuna0]), CConverteMistas.ToInt(linha[yColuna0]), CConverteMistas.ToInt(linha[zColuna0]));
		}
		public static Szi3D ToSzi3D(ArrayList listaEntrada, int linha0, int xColuna0, int yColuna0, int zColuna0)
		{
			return ToSzi3D((CLinhaWF)listaEntrada[linha0], xColuna0, yColuna0, zColuna0);
		}

		/// <summary>
		/// Text boxes NTextBox1Largura and NTextBox1Altura, counted from 1, as width and height.
		/// </summary>
		public static SizeF ToSizeF(FormaCLF fclf, int NTextBox1Largura, int NTextBox1Altura)
		{
			return new SizeF((float)fclf.ToDouble(NTextBox1Largura - 1), (float)fclf.ToDouble(NTextBox1Altura - 1));
		}
		/// <summary>
		/// Size of the image chosen in the dialog (the first one when several are chosen).
		/// </summary>
		public static Size ToSizeWF(System.Windows.Forms.OpenFileDialog dlgOpen)
		{
			using (Bitmap bmp = new Bitmap(dlgOpen.FileName))
				return bmp.Size;
		}

		private static double Coordenada(Point3D ptr3d, int xyz123)
		{
			switch (xyz123)
			{
				case 1: return ptr3d.X;
				case 2: return ptr3d.Y;
				case 3: return ptr3d.Z;
				default: throw new ArgumentOutOfRangeException(nameof(xyz123), xyz123, "Use 1 (X), 2 (Y) ou 3 (Z).");
			}
		}

		#endregion Pontos
	}
}
