/*
 * Static helpers that turn WPF control text and Point, Point3D and Point4D values into numbers,
 * arrays, sizes and table rows. Control text is parsed through CConverteMistas. Points are split
 * into per-axis arrays or selected columns, or truncated to Szi3D sizes. Point collections become
 * CLinha2, CLinha3 or CLinhaWF rows, with each axis formatted by its own format string. Two
 * methods go further: a piecewise-linear mapping of a value to a byte, and a copy of a volume
 * block out of a CFantomaSGI into a zero-based 3D array. No method keeps state, so calls can come
 * in any order.
 */
using Xceed.Wpf.Toolkit;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Media3D;
using System.Windows.Forms.DataVisualization.Charting;
using System;
using System.Collections;
using System.IO;
using System.Collections.ObjectModel;
using Point3D = System.Windows.Media.Media3D.Point3D;
using Point4D = System.Windows.Media.Media3D.Point4D;
using Point = System.Windows.Point;
using System.Collections.Generic;

namespace QualaLor
{
	public class CConverteWPF
	{
		/// <summary>
		/// Maps r through three line segments: (0,0) to ptrInicial, ptrInicial to ptrFinal, and
		/// ptrFinal to (255,255). The segment is chosen from r, and the line through its two ends
		/// is evaluated at r. For example, with ptrInicial.X = 50 and ptrFinal.X = 200, r = 30 uses
		/// the first segment, r = 100 the middle one, and r = 200 or more the last one.
		/// </summary>
		public static byte ToByte_3FuncoesLineares(Point ptrInicial, Point ptrFinal, double r)
		{
			Point ptr1;
			Point ptr2;
			// An r equal to ptrInicial.X falls here, so the lower segment owns the boundary point.
			// An r equal to ptrFinal.X falls into the last branch.
			if (r <= ptrInicial.X)
			{
				ptr1 = new Point(0.0, 0.0);
				ptr2 = ptrInicial;
			}
			else if (r > ptrInicial.X && r < ptrFinal.X)
			{
				ptr1 = ptrInicial;
				ptr2 = ptrFinal;
			}
			else
			{
				ptr1 = ptrFinal;
				ptr2 = new Point(255.0, 255.0);
			}
			byte byteRetorno;
			// Two segment ends with the same X give no finite slope, so the slope and intercept
			// are not computed. Instead the Y of the matching endpoint is returned, for example
			// when ptrInicial.X is 0 and r is 0 or below.
			if (ptr1.X != ptr2.X)
			{
				// Slope and intercept of the segment come from CRegressaoLinear. The result is
				// then passed through CConverteWF.ToByteSaturacao rather than cast directly.
				double COEFangular = CRegressaoLinear.CoefAngular(ptr1, ptr2);
				double COEFlinear = CRegressaoLinear.CoefLinear(ptr1, ptr2);
				double COEFy = COEFangular * r + COEFlinear;
				byteRetorno = CConverteWF.ToByteSaturacao(COEFy);
			}
			else if (r <= ptrInicial.X)
				byteRetorno = CConverteWF.ToByteSaturacao(ptrInicial.Y);
			else if (r >= ptrFinal.X)
				byteRetorno = CConverteWF.ToByteSaturacao(ptrFinal.Y);
			else
				byteRetorno = CConverteWF.ToByteSaturacao(r);
			return byteRetorno;
		}
		public static byte ToByte(DecimalUpDown decimalUpDown)
		{
			// The parsed double is cast to byte, so any fractional part is discarded.
			return (byte)CConverteWPF.ToDouble(decimalUpDown);
		}
		public static int ToInt(TextBox textBoxText)
		{
			// Unlike ToInt(object), this path casts the parsed double, which truncates toward
			// zero: "2.9" gives 2.
			return (int)CConverteWPF.ToDouble(textBoxText);
		}
		public static int ToInt(object obj)
		{
			// Convert.ToInt32 returns 0 for null, parses strings with the current culture, and
			// rounds doubles to the nearest integer with ties to even: 2.5 gives 2 and 3.5 gives
			// 4.
			int nretr = Convert.ToInt32(obj, System.Globalization.CultureInfo.CurrentCulture);
			return nretr;
		}
		public static int ToIntStringNumericaNotacaoCientifica(TextBox textBoxText)
		{
			// The text is read as a double by CConverteMistas and then truncated to int.
			return (int)CConverteMistas.ToDouble(textBoxText.Text);
		}
		public static int ToInt(DecimalUpDown decimalUpDown)
		{
			return (int)CConverteWPF.ToDouble(decimalUpDown);
		}
		public static double ToDouble(string str)
		{
			double doubleRetorno = Convert.ToDouble(str);
			return doubleRetorno;
		}
		/// <summary>
		/// nColuna0 is zero-based: 0 gives X, 1 gives Y, 2 gives Z, and any other value, including
		/// negatives, gives W.
		/// </summary>
		public static double ToDouble(Point4D ptr4dEntrada, int nColuna0)
		{
			double ret = ptr4dEntrada.X;
			if (nColuna0 == 0)
				ret = ptr4dEntrada.X;
			else if (nColuna0 == 1)
				ret = ptr4dEntrada.Y;
			else if (nColuna0 == 2)
				ret = ptr4dEntrada.Z;
			else
				ret = ptr4dEntrada.W;
			return ret;
		}
		public static double ToDouble(TextBlock textBlockTEXT)
		{
			return CConverteMistas.ToDouble(textBlockTEXT.Text);
		}
		public static double ToDouble(TextBox textBoxTEXT)
		{
			return CConverteMistas.ToDouble(textBoxTEXT.Text);
		}
		public static double ToDouble(DecimalUpDown decimalUpDown)
		{
			return CConverteMistas.ToDouble(decimalUpDown.Text);
		}
		public static float ToSingle(TextBox textBoxTEXT)
		{
			return CConverteMistas.ToSingle(textBoxTEXT.Text);
		}
		public static float ToSingle(DecimalUpDown decimalUpDown)
		{
			return CConverteMistas.ToSingle(decimalUpDown.Text);
		}

		public static byte[] ToArray1DByte(Point3D ptr3dEntrada)
		{
			// Each axis is cast to byte separately, dropping any fraction.
			byte[] abyte = { (byte)ptr3dEntrada.X, (byte)ptr3dEntrada.Y, (byte)ptr3dEntrada.Z };
			return abyte;
		}
		public static byte[] ToArray1DByte(char cSepador, string strNumerica)
		{
			// The parameters are passed on in the opposite order to the one this overload takes.
			byte[] abyte = CConverteWF.ToArray1DByte(strNumerica, cSepador);
			return abyte;
		}
		public static int[] ToArray1DInt(List<Point4D> listPoint4D, int xyzw1234)
		{
			int[] intRetorno = new int[listPoint4D.Count];
			if (xyzw1234 == 1)
			{
				for (int nPonto = 0; nPonto < intRetorno.Length; nPonto++)
					intRetorno[nPonto] = (int)listPoint4D[nPonto].X;
			}
			else if (xyzw1234 == 2)
			{
				for (int nPonto = 0; nPonto < intRetorno.Length; nPonto++)
					intRetorno[nPonto] = (int)listPoint4D[nPonto].Y;
			}
			else if (xyzw1234 == 3)
			{
				for (int nPonto = 0; nPonto < intRetorno.Length; nPonto++)
					intRetorno[nPonto] = (int)listPoint4D[nPonto].Z;
			}
			else
			{
				for (int nPonto = 0; nPonto < intRetorno.Length; nPonto++)
					intRetorno[nPonto] = (int)listPoint4D[nPonto].W;
			}
			return intRetorno;
		}
		public static double[] ToArray1DR(ObservableCollection<Point> colecaoXY, bool bValorX)
		{
			// An empty collection gives an empty array. bValorX chooses X or Y for every element.
			double[] doubleRetorno = new double[colecaoXY.Count];
			for (int nPonto = 0; nPonto < doubleRetorno.Length; nPonto++)
			{
				if (bValorX)
					doubleRetorno[nPonto] = colecaoXY[nPonto].X;
				else
					doubleRetorno[nPonto] = colecaoXY[nPonto].Y;
			}
			return doubleRetorno;
		}
		public static double[] ToArray1DR(CPointCollection colecaoPtr2dEntrada, bool bX)
		{
			double[] doubleRetorno = new double[colecaoPtr2dEntrada.Count];
			for (int nPonto = 0; nPonto < doubleRetorno.Length; nPonto++)
				doubleRetorno[nPonto] = bX ? colecaoPtr2dEntrada[nPonto].X : colecaoPtr2dEntrada[nPonto].Y;
			return doubleRetorno;
		}
		public static double[] ToArray1DR(Point4D ptr4d)
		{
			double[] doubleRetorno = { ptr4d.X, ptr4d.Y, ptr4d.Z, ptr4d.W };
			return doubleRetorno;
		}
		public static double[] ToArray1DR(Point3D ptr3d_012_XYZ)
		{
			double[] doubleRetorno = { ptr3d_012_XYZ.X, ptr3d_012_XYZ.Y, ptr3d_012_XYZ.Z };
			return doubleRetorno;
		}
		public static double[] ToArray1DR(Point3D ptr3d012, Point ptr2d34)
		{
			double[] doubleRetorno = { ptr3d012.X, ptr3d012.Y, ptr3d012.Z, ptr2d34.X, ptr2d34.Y };
			return doubleRetorno;
		}
		public static double[] ToArray1DR(Point4D[] vtPtr4dEntrada, int iColunaIndexada0)
		{
			double[] doubleRetorno = new double[vtPtr4dEntrada.Length];
			for (int n = 0; n < doubleRetorno.Length; n++)
			{
				if (iColunaIndexada0 == 0)
					doubleRetorno[n] = vtPtr4dEntrada[n].X;
				else if (iColunaIndexada0 == 1)
					doubleRetorno[n] = vtPtr4dEntrada[n].Y;
				else if (iColunaIndexada0 == 2)
					doubleRetorno[n] = vtPtr4dEntrada[n].Z;
				else
					doubleRetorno[n] = vtPtr4dEntrada[n].W;
			}
			return doubleRetorno;
		}
		//--------------------------------------------------------------------------
		public static double[,,] ToArray3DR_ZYX(VolumeOfInterest volumeBlocoEntrada, CFantomaSGI fanEntrada)
		{
			// The array is indexed slice, row, column, and sized from the block's Fatias, Linhas
			// and Colunas. Those counts must cover the ranges from each minimum up to its
			// exclusive maximum, or the writes below go out of range.
			double[,,] doubleRetorno = new double[(int)volumeBlocoEntrada.Fatias, (int)volumeBlocoEntrada.Linhas, (int)volumeBlocoEntrada.Colunas];
			for (int nFatia = volumeBlocoEntrada.Fmin; nFatia < volumeBlocoEntrada.FmaxExclusivo; nFatia++)
				for (int nLinha = volumeBlocoEntrada.Lmin; nLinha < volumeBlocoEntrada.LmaxExclusivo; nLinha++)
					for (int nColuna = volumeBlocoEntrada.Cmin; nColuna < volumeBlocoEntrada.CmaxExclusivo; nColuna++)
						doubleRetorno[nFatia - volumeBlocoEntrada.Fmin, nLinha - volumeBlocoEntrada.Lmin, nColuna - volumeBlocoEntrada.Cmin] = fanEntrada[nFatia, nLinha, nColuna];
			return doubleRetorno;
		}

		public static CLinha2 ToCLinha2(Point ptr2dXY, ChartAxisTitles szs2dXY)
		{
			// X is formatted with the column format (STRColunas) and Y with the row format
			// (STRLinhas).
			CLinha2 cLinha2Retorno = new CLinha2(CStringMistas.ToString(ptr2dXY.X, szs2dXY.STRColunas),
														 CStringMistas.ToString(ptr2dXY.Y, szs2dXY.STRLinhas));
			return cLinha2Retorno;
		}
		public static List<CLinha2> ToListCLinha2(ChartAxisTitles szs2dFormatosXY, CPointCollection colecaoPtr2dXY)
		{
			// A null collection gives null rather than an empty list. Otherwise there is one row
			// per point, in collection order.
			if (colecaoPtr2dXY == null)
				return null;
			List<CLinha2> listCLinha2Retorno = new List<CLinha2>();

			for (int n = 0; n < colecaoPtr2dXY.Count; n++)
				listCLinha2Retorno.Add(CConverteWPF.ToCLinha2(colecaoPtr2dXY[n], szs2dFormatosXY));
			return listCLinha2Retorno;
		}
		public static CLinha3 ToCLinha3(Point3D ptr3dXYZ, CSzs3D szs3dXYZ)
		{
			// Axes are formatted with the column, row and slice formats in X, Y, Z order.
			CLinha3 linha3Retorno = new CLinha3()
			{
				Str1 = CStringMistas.ToString(ptr3dXYZ.X, szs3dXYZ.STRColunas),
				Str2 = CStringMistas.ToString(ptr3dXYZ.Y, szs3dXYZ.STRLinhas),
				Str3 = CStringMistas.ToString(ptr3dXYZ.Z, szs3dXYZ.STRFatias),
			};
			return linha3Retorno;
		}
		public static List<CLinha3> ToListCLinha3(CSzs3D szs3dFormatosXYZ, CPoint3DCollection colecaoPtr3dXYZ)
		{
			// As in ToListCLinha2, null input gives null, and otherwise there is one row per point
			// in order.
			if (colecaoPtr3dXYZ == null)
				return null;
			List<CLinha3> listLinha3Retorno = new List<CLinha3>();

			for (int n = 0; n < colecaoPtr3dXYZ.Count; n++)
				listLinha3Retorno.Add(CConverteWPF.ToCLinha3(colecaoPtr3dXYZ[n], szs3dFormatosXYZ));
			return listLinha3Retorno;
		}
		public static ArrayList ToArrayList(Point4D[] vtPtr4dEntrada, string[] strsFormatosColunas)
		{
			// strsFormatosColunas needs at least four entries, used in order for X, Y, Z and W.
			// Each value is formatted with the current culture.
			ArrayList listaRetorno = new ArrayList(vtPtr4dEntrada.Length);
			CLinhaWF cLinha;
			for (int n = 0; n < vtPtr4dEntrada.Length; n++)
			{
				cLinha = new CLinhaWF(vtPtr4dEntrada[n].X.ToString(strsFormatosColunas[0]),
										vtPtr4dEntrada[n].Y.ToString(strsFormatosColunas[1]),
										vtPtr4dEntrada[n].Z.ToString(strsFormatosColunas[2]),
										vtPtr4dEntrada[n].W.ToString(strsFormatosColunas[3]));
				listaRetorno.Add(cLinha);
			}
			return listaRetorno;
		}
		public static ArrayList ToArrayList(SortedList<string, Point3D> sortedlistEntrada)
		{
			ArrayList listaRetorno = new ArrayList(sortedlistEntrada.Count);
			// Capacity equals the entry count set just above, so this gives one row per entry.
			// Rows follow the SortedList's sorted key order.
			for (int n = 0; n < listaRetorno.Capacity; n++)
				listaRetorno.Add(CStringWPF.ToCLinhaWF(sortedlistEntrada.Keys[n], sortedlistEntrada.Values[n]));
			return listaRetorno;
		}
		public static Point4D[] ToArray1DPoint4D(List<Point4D> listPtr4dEntrada)
		{
			Point4D[] vtRetorno = new Point4D[listPtr4dEntrada.Count];
			for (int n = 0; n < vtRetorno.Length; n++)
				vtRetorno[n] = listPtr4dEntrada[n];
			return vtRetorno;
		}
		public static Point4D[] ToArray1DPoint4D(char cSeparador, StreamReader sr)
		{
			// Each line read from the stream is split on cSeparador. Its first four fields become
			// X, Y, Z and W.
			CListString listStrEntrada = CListString.ToCListString_NumericaPortugues(sr);
			Point4D[] vtRetorno = new Point4D[listStrEntrada.Count];
			for (int n = 0; n < vtRetorno.Length; n++)
				vtRetorno[n] = ToPoint4D(listStrEntrada[n], cSeparador, 0, 1, 2, 3);
			return vtRetorno;
		}
		public static Point3D ToPoint3D(TextBox textBoxXYZ)
		{
			// Point3D.Parse reads the text with the invariant culture, accepting values separated
			// by commas or spaces such as "1,2,3". Text it cannot read throws.
			Point3D ptr3d = Point3D.Parse(textBoxXYZ.Text);
			return ptr3d;
		}
		public static Vector3D ToVector3D(TextBox textBoxXYZ)
		{
			Vector3D ptr3d = Vector3D.Parse(textBoxXYZ.Text);
			return ptr3d;
		}
		/// <summary>
		/// string formato "1,2,3,4" ou "1/2/3/4"
		/// </summary>
		public static Point4D ToPoint4D(string str, char cSeparador)
		{
			double[] doublesEntrada = CConverteWF.ToArray1DR(str, cSeparador);
			// Missing trailing values become NaN instead of failing: "1/2" with '/' gives (1, 2,
			// NaN, NaN). Values past the fourth are ignored.
			double x = (doublesEntrada.Length >= 1) ? doublesEntrada[0] : double.NaN;
			double y = (doublesEntrada.Length >= 2) ? doublesEntrada[1] : double.NaN;
			double z = (doublesEntrada.Length >= 3) ? doublesEntrada[2] : double.NaN;
			double w = (doublesEntrada.Length >= 4) ? doublesEntrada[3] : double.NaN;
			Point4D ptr4dRetorno = new Point4D(x, y, z, w);
			return ptr4dRetorno;
		}
		/// <summary>
		/// string formato "1,2,3,4" ou "1/2/3/4"
		/// </summary>
		public static Point4D ToPoint4D(string str, char cSeparador, int xColuna0, int yColuna0, int zColuna0, int wColuna0)
		{
			// The four column indexes pick fields from the split text, and every index must exist.
			// For example, "a;5;6;7;8" split on ';' with columns 1, 2, 3 and 4 gives (5, 6, 7, 8).
			string[] strs = CStringMistas.Split(cSeparador, str);
			double x = CConverteMistas.ToDouble(strs[xColuna0]);
			double y = CConverteMistas.ToDouble(strs[yColuna0]);
			double z = CConverteMistas.ToDouble(strs[zColuna0]);
			double w = CConverteMistas.ToDouble(strs[wColuna0]);
			Point4D ptr4dRetorno = new Point4D(x, y, z, w);
			return ptr4dRetorno;
		}
		public static Point4D ToPoint4D(Point3D ptr3dEntradaXYZ, double W)
		{
			Point4D ptr4dRetorno = new Point4D(ptr3dEntradaXYZ.X, ptr3dEntradaXYZ.Y, ptr3dEntradaXYZ.Z, W);
			return ptr4dRetorno;
		}
		public static Point4D ToPoint4D(ArrayList listaEntrada, int[] vtiQuatroElementosCelulas0)
		{
			// Cell selection is left to CConverteWF.ToArray1DR, which must return at least four
			// values.
			double[] doublesConvertidos = CConverteWF.ToArray1DR(listaEntrada, vtiQuatroElementosCelulas0);
			Point4D ptr4dRetorno = new Point4D(doublesConvertidos[0], doublesConvertidos[1], doublesConvertidos[2], doublesConvertidos[3]);
			return ptr4dRetorno;
		}
		public static Point4D ToPoint4D(ArrayList listaComDuasLinhasEntrada, int NCX, int NCY)
		{
			Point4D ptr4dRetorno = new Point4D();
			// The list must hold two CLinhaWF rows. The first row supplies X and Y from columns
			// NCX and NCY, and the second supplies Z and W from the same columns.
			CLinhaWF linhaEntrada = listaComDuasLinhasEntrada[0] as CLinhaWF;
			ptr4dRetorno.X = CConverteMistas.ToDouble(linhaEntrada[NCX]);
			ptr4dRetorno.Y = CConverteMistas.ToDouble(linhaEntrada[NCY]);

			linhaEntrada = listaComDuasLinhasEntrada[1] as CLinhaWF;
			ptr4dRetorno.Z = CConverteMistas.ToDouble(linhaEntrada[NCX]);
			ptr4dRetorno.W = CConverteMistas.ToDouble(linhaEntrada[NCY]);

			return ptr4dRetorno;
		}
		public static Point4D ToPoint4D(double x, Point3D ptr3dyzw)
		{
			// x comes first and the 3D point shifts up one axis: its X becomes Y, its Y becomes Z,
			// and its Z becomes W.
			Point4D ptr4dRetorno = new Point4D(x, ptr3dyzw.X, ptr3dyzw.Y, ptr3dyzw.Z);
			return ptr4dRetorno;
		}
        public static Szi3D ToSzi3D(Point3D ptr3dEntrada)
        {
            // The casts truncate toward zero: (2.9, -1.7, 3) gives (2, -1, 3).
            Szi3D szi3dRetorno = new Szi3D((int)ptr3dEntrada.X, (int)ptr3dEntrada.Y, (int)ptr3dEntrada.Z);
            return szi3dRetorno;
        }
        public static Szi3D ToSzi3D(string strXYZ, char cSeparador)
		{
			// The text is parsed into a Point3D by CPoint3DCollection, then truncated as above.
			Szi3D szi3dRetorno = CConverteWPF.ToSzi3D(CPoint3DCollection.ToPoint3D(strXYZ, cSeparador));
			return szi3dRetorno;
		}
		/// <summary>
		/// Each column index selects X, Y, Z or W by zero-based position, with any value above 2
		/// giving W. The same column may be chosen for more than one axis.
		/// </summary>
		public static Szi3D ToSzi3D(Point4D ptr4dEntrada, int xColuna0, int yColuna0, int zColuna0)
		{
			double xDouble;
			if (xColuna0 == 0)
				xDouble = ptr4dEntrada.X;
			else if (xColuna0 == 1)
				xDouble = ptr4dEntrada.Y;
			else if (xColuna0 == 2)
				xDouble = ptr4dEntrada.Z;
			else
				xDouble = ptr4dEntrada.W;

			double yDouble;
			if(yColuna0 == 0)
				yDouble = ptr4dEntrada.X;
			else if(yColuna0 == 1)
				yDouble = ptr4dEntrada.Y;
			else if(yColuna0 == 2)
				yDouble = ptr4dEntrada.Z;
			else
				yDouble = ptr4dEntrada.W;

			double zDouble;
			if(zColuna0 == 0)
				zDouble = ptr4dEntrada.X;
			else if(zColuna0 == 1)
				zDouble = ptr4dEntrada.Y;
			else if(zColuna0 == 2)
				zDouble = ptr4dEntrada.Z;
			else
				zDouble = ptr4dEntrada.W;

			Szi3D szi3dRetorno = new Szi3D((int)xDouble, (int)yDouble, (int)zDouble);
			return szi3dRetorno;
		}
		public static CLinhaWF ToCLinhaWF(string str1, Point ptr2dValor23)
		{
			// Both coordinates use the default ToString, so the current culture sets the decimal
			// mark.
			CLinhaWF cLinhaRetorno = new CLinhaWF(str1, ptr2dValor23.X.ToString(), ptr2dValor23.Y.ToString());
			return cLinhaRetorno;
		}

	}
}
