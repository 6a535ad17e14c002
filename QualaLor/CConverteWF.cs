using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

namespace QualaLor
{
	/// <summary>
	/// Conversions for the WinForms side: text boxes, bitmaps' colours, sheets (Planilha rows of
	/// CLinhaWF) and the 2D/3D arrays of the statistics and phantom code. Numbers in text are read
	/// through CConverteMistas, so '.' and ',' decimals both work in any culture.
	/// </summary>
	public static class CConverteWF
	{
		#region Números simples

		public static double ToDouble(TextBox textBox)
		{
			return CConverteMistas.ToDouble(textBox.Text);
		}
		/// <summary>
		/// Cell (linha0, coluna0) of the sheet, both zero-based; column 0 usually holds the row's
		/// name.
		/// </summary>
		public static double ToDouble(Planilha plh, int linha0, int coluna0)
		{
			return CConverteMistas.ToDouble(CelulaPlanilha(plh, linha0, coluna0));
		}

		/// <summary>
		/// The text is read as a real number and the fraction dropped, so "12.7" gives 12.
		/// </summary>
		public static int ToInt(TextBox textBox)
		{
			return (int)ToDouble(textBox);
		}
		/// <summary>
		/// The fraction is dropped (truncation toward zero).
		/// </summary>
		public static int ToInt(double valor)
		{
			return (int)valor;
		}
		/// <summary>
		/// Grey level of the colour, as ToByte(Color).
		/// </summary>
		public static int ToInt(Color cor)
		{
			return ToByte(cor);
		}
		public static int ToInt(Planilha plh, int linha0, int coluna0)
		{
			return CConverteMistas.ToInt(CelulaPlanilha(plh, linha0, coluna0));
		}

		/// <summary>
		/// Grey level of the colour with the weights 0.30 R + 0.59 G + 0.11 B, in integer
		/// arithmetic so a grey pixel (R = G = B) gives back exactly its own level; the fraction is
		/// dropped. For example, (200, 100, 50) gives 60 + 59 + 5 = 124.
		/// </summary>
		public static byte ToByte(Color cor)
		{
			return (byte)((30 * cor.R + 59 * cor.G + 11 * cor.B) / 100);
		}
		/// <summary>
		/// Grey level of a voxel colour, as ToByte(Color).
		/// </summary>
		public static byte ToByte(RgbColor rgb)
		{
			return ToByte(Color.FromArgb(rgb.R, rgb.G, rgb.B));
		}
		public static byte ToByte(Planilha plh, int linha0, int coluna0)
		{
			return CConverteMistas.ToByte(CelulaPlanilha(plh, linha0, coluna0));
		}

		/// <summary>
		/// Saturates to 0..255: below 0 gives 0, above 255 gives 255, NaN gives 0, and values in
		/// between are rounded to the nearest level (halves away from zero).
		/// </summary>
		public static byte ToByteSaturacao(double valor)
		{
			if (double.IsNaN(valor) || valor <= 0.0)
				return 0;
			if (valor >= 255.0)
				return 255;
			return (byte)Math.Round(valor, MidpointRounding.AwayFromZero);
		}

		/// <summary>
		/// Grey colour of level ToByteSaturacao(valor).
		/// </summary>
		public static Color ToColor(double valor)
		{
			byte nct = ToByteSaturacao(valor);
			return Color.FromArgb(nct, nct, nct);
		}

		public static double ParaRadiano(double anguloGraus)
		{
			return anguloGraus * Math.PI / 180.0;
		}

		/// <summary>
		/// True when the text is a real number by the suite's rules ('.' or ',' decimals).
		/// </summary>
		public static bool ENumeroReal(string str)
		{
			if (str == null)
				return false;
			return double.TryParse(str.Trim().Replace(CStringMistas.cVirgula, CStringMistas.cPonto), NumberStyles.Float, CultureInfo.InvariantCulture, out _);
		}

		/// <summary>
		/// Numeric text (read with the suite's decimal rules) converted to T, for example
		/// GetValue&lt;int&gt;("12") or GetValue&lt;double&gt;("1.5").
		/// </summary>
		public static T GetValue<T>(string str)
		{
			return (T)Convert.ChangeType(CConverteMistas.ToDouble(str), typeof(T), CultureInfo.InvariantCulture);
		}
		/// <summary>
		/// A string is read as GetValue&lt;T&gt;(string); any other value is converted to T.
		/// </summary>
		public static T GetValue<T>(object obj)
		{
			if (obj is string str)
				return GetValue<T>(str);
			return (T)Convert.ChangeType(obj, typeof(T), CultureInfo.InvariantCulture);
		}

		#endregion Números simples

		#region Arrays de double

		/// <summary>
		/// Row by row: element [i, j] goes to position i * columns + j.
		/// </summary>
		public static double[] ToArray1DR(double[,] mt) => Achata<double>(mt);
		/// <summary>
		/// Slice by slice, then row by row.
		/// </summary>
		public static double[] ToArray1DR(double[,,] buf) => Achata<double>(buf);
		public static double[] ToArray1DR(int[] vti)
		{
			double[] vtr = new double[vti.Length];
			for (int n = 0; n < vtr.Length; n++)
				vtr[n] = vti[n];
			return vtr;
		}
		public static double[] ToArray1DR(IList<int> ilistInt)
		{
			double[] vtr = new double[ilistInt.Count];
			for (int n = 0; n < vtr.Length; n++)
				vtr[n] = ilistInt[n];
			return vtr;
		}
		public static double[] ToArray1DR(IList<double> ilistR)
		{
			return ilistR.ToArray();
		}
		/// <summary>
		/// Column coluna0 (zero-based) of the matrix.
		/// </summary>
		public static double[] ToArray1DR(double[,] mt, int coluna0)
		{
			double[] vtr = new double[mt.GetLength(0)];
			for (int i = 0; i < vtr.Length; i++)
				vtr[i] = mt[i, coluna0];
			return vtr;
		}
		/// <summary>
		/// x0 first, then the elements of vtr: one element longer than vtr.
		/// </summary>
		public static double[] ToArray1DR(double x0, double[] vtr)
		{
			double[] vtrSaida = new double[vtr.Length + 1];
			vtrSaida[0] = x0;
			Array.Copy(vtr, 0, vtrSaida, 1, vtr.Length);
			return vtrSaida;
		}
		/// <summary>
		/// The numbers of a text split at cSeparador (runs of spaces collapsed, empty pieces
		/// skipped), for example "1.5 2 3,25" with ' ' gives {1.5, 2, 3.25}.
		/// </summary>
		public static double[] ToArray1DR(string str, char cSeparador)
		{
			string[] strs = PartesNaoVazias(str, cSeparador);
			double[] vtr = new double[strs.Length];
			for (int n = 0; n < vtr.Length; n++)
				vtr[n] = CConverteMistas.ToDouble(strs[n]);
			return vtr;
		}
		/// <summary>
		/// Column coluna0 of every row (CLinhaWF) of the list.
		/// </summary>
		public static double[] ToArray1DR(ArrayList listaEntrada, int coluna0)
		{
			double[] vtr = new double[listaEntrada.Count];
			for (int n = 0; n < vtr.Length; n++)
				vtr[n] = CConverteMistas.ToDouble(((CLinhaWF)listaEntrada[n])[coluna0]);
			return vtr;
		}
		/// <summary>
		/// Cells of the sheet by their zero-based number counted row by row, every row having the
		/// first row's cell count. In the tumour sheet {{"Localização", "301", "137", "256"},
		/// {"ID do Tumor", "3", "", ""}}, {5, 1, 2, 3} gives {3, 301, 137, 256}.
		/// </summary>
		public static double[] ToArray1DR(ArrayList listaEntrada, int[] vtiCelulas0)
		{
			int NColunas = ((CLinhaWF)listaEntrada[0]).Contagem;
			double[] vtr = new double[vtiCelulas0.Length];
			for (int n = 0; n < vtr.Length; n++)
				vtr[n] = CConverteMistas.ToDouble(((CLinhaWF)listaEntrada[vtiCelulas0[n] / NColunas])[vtiCelulas0[n] % NColunas]);
			return vtr;
		}

		public static float[] ToArray1DSingle(IList<float> ilistFloat)
		{
			return ilistFloat.ToArray();
		}
		public static float[] ToArray1DSingle(string[] strs)
		{
			float[] vtf = new float[strs.Length];
			for (int n = 0; n < vtf.Length; n++)
				vtf[n] = CConverteMistas.ToSingle(strs[n]);
			return vtf;
		}
		/// <summary>
		/// Row by row, as ToArray1DR(double[,]).
		/// </summary>
		public static float[] ToArray1DFloat(float[,] mt) => Achata<float>(mt);
		public static object[] ToArray1DObj(object[,] mt) => mt.Cast<object>().ToArray();

		public static List<double> ToListR(double[] vtr)
		{
			return new List<double>(vtr);
		}

		/// <summary>
		/// Each CLinhaWF row of the sheet becomes a matrix row; the column count is the first
		/// row's. For example the rows ("0", "255") and ("10", "20") give {{0, 255}, {10, 20}}.
		/// </summary>
		public static double[,] ToArray2DR(ArrayList listaEntrada)
		{
			int NLinhas = listaEntrada.Count;
			int NColunas = NLinhas == 0 ? 0 : ((CLinhaWF)listaEntrada[0]).Contagem;
			double[,] mtr = new double[NLinhas, NColunas];
			for (int i = 0; i < NLinhas; i++)
			{
				CLinhaWF linha = (CLinhaWF)listaEntrada[i];
				for (int j = 0; j < NColunas; j++)
					mtr[i, j] = CConverteMistas.ToDouble(linha[j]);
			}
			return mtr;
		}
		/// <summary>
		/// Element i of the list becomes row i of the matrix; the column count is the first
		/// element's length.
		/// </summary>
		public static double[,] ToArray2DR(IList<double[]> iListaLinhas)
		{
			int NLinhas = iListaLinhas.Count;
			int NColunas = NLinhas == 0 ? 0 : iListaLinhas[0].Length;
			double[,] mtr = new double[NLinhas, NColunas];
			for (int i = 0; i < NLinhas; i++)
				for (int j = 0; j < NColunas; j++)
					mtr[i, j] = iListaLinhas[i][j];
			return mtr;
		}
		/// <summary>
		/// Slice fatia of the phantom as a [row, column] matrix.
		/// </summary>
		public static double[,] ToArray2DR(int fatia, CFantomaSGI fanEntrada)
		{
			double[,] mtr = new double[fanEntrada.Linhas, fanEntrada.Colunas];
			for (int i = 0; i < fanEntrada.Linhas; i++)
				for (int j = 0; j < fanEntrada.Colunas; j++)
					mtr[i, j] = fanEntrada[fatia, i, j];
			return mtr;
		}

		#endregion Arrays de double

		#region Arrays de byte, int e bool

		public static byte[] ToArray1DByte(byte[,] mtb) => Achata<byte>(mtb);
		public static byte[] ToArray1DByte(byte[,,] mtb3d) => Achata<byte>(mtb3d);
		public static byte[] ToArray1DByte(IList<byte> ilistByte)
		{
			return ilistByte.ToArray();
		}
		/// <summary>
		/// Each value is cast to byte, so the fraction is dropped.
		/// </summary>
		public static byte[] ToArray1DByte(double[] vtr)
		{
			byte[] vtb = new byte[vtr.Length];
			for (int n = 0; n < vtb.Length; n++)
				vtb[n] = (byte)vtr[n];
			return vtb;
		}
		/// <summary>
		/// The integers of a text split at cSeparador, for example "5,6, 7" with ',' gives
		/// {5, 6, 7}. Runs of spaces are collapsed and empty pieces skipped, so an empty text gives
		/// an empty array.
		/// </summary>
		public static byte[] ToArray1DByte(string str, char cSeparador)
		{
			string[] strs = PartesNaoVazias(str, cSeparador);
			byte[] vtb = new byte[strs.Length];
			for (int n = 0; n < vtb.Length; n++)
				vtb[n] = CConverteMistas.ToByte(strs[n]);
			return vtb;
		}
		/// <summary>
		/// As ToArray1DByte(string, char), with a one-character separator given as text.
		/// </summary>
		public static byte[] ToArray1DByte(string str, string strSeparador)
		{
			return ToArray1DByte(str, Convert.ToChar(strSeparador));
		}
		/// <summary>
		/// The ids typed in the form's text box that eTab names (its one-based tab position;
		/// INICIANDO_TAB_1 is the first box), split at cSeparador.
		/// </summary>
		public static byte[] ToArray1DByte(FormaCLF fclf, CArray.EObterClassTabIR eTab, char cSeparador)
		{
			return fclf.ToArray1DByte_TextBox((int)eTab - 1, cSeparador);
		}
		/// <summary>
		/// Sheet columns coluna0A and coluna0B as byte ids, one entry per row.
		/// </summary>
		public static void ToArray1DByte(Planilha plh, int coluna0A, out byte[] vtbA, int coluna0B, out byte[] vtbB)
		{
			vtbA = ColunaByte(plh, coluna0A);
			vtbB = ColunaByte(plh, coluna0B);
		}
		/// <summary>
		/// Two byte columns and a real column of the sheet, one entry per row.
		/// </summary>
		public static void ToArray1DByte(Planilha plh, int coluna0A, out byte[] vtbA, int coluna0B, out byte[] vtbB, int coluna0C, out double[] vtrC)
		{
			ToArray1DByte(plh, coluna0A, out vtbA, coluna0B, out vtbB);
			vtrC = ToArray1DR(plh.listaSaida, coluna0C);
		}
		/// <summary>
		/// As the three-column form; the three columns after coluna0C give one point per row.
		/// </summary>
		public static void ToArray1DByte(Planilha plh, int coluna0A, out byte[] vtbA, int coluna0B, out byte[] vtbB, int coluna0C, out double[] vtrC, out CPoint3DCollection pts)
		{
			ToArray1DByte(plh, coluna0A, out vtbA, coluna0B, out vtbB, coluna0C, out vtrC);
			pts = ColunasPoint3D(plh, coluna0C + 1);
		}
		/// <summary>
		/// A byte column of the sheet, and the three columns after it as one point per row.
		/// </summary>
		public static void ToArray1DByte(Planilha plh, int coluna0A, out byte[] vtbA, out CPoint3DCollection pts)
		{
			vtbA = ColunaByte(plh, coluna0A);
			pts = ColunasPoint3D(plh, coluna0A + 1);
		}
		/// <summary>
		/// Packs eight bits into each byte, the first bit in the lowest bit of the first byte: the
		/// layout that new BitArray(byte[]) reads back.
		/// </summary>
		public static byte[] ToArray1DByte_ByteAByte(BitArray vtbit)
		{
			byte[] vtb = new byte[(vtbit.Length + 7) / 8];
			vtbit.CopyTo(vtb, 0);
			return vtb;
		}

		/// <summary>
		/// Each value is cast to int, so the fraction is dropped.
		/// </summary>
		public static int[] ToArray1DInt(double[] vtr)
		{
			int[] vti = new int[vtr.Length];
			for (int n = 0; n < vti.Length; n++)
				vti[n] = (int)vtr[n];
			return vti;
		}
		public static int[] ToArray1DInt(IList<int> ilistInt)
		{
			return ilistInt.ToArray();
		}
		/// <summary>
		/// The X of every point when bColunaX, otherwise the Y.
		/// </summary>
		public static int[] ToArray1DInt(Point[] vtpti2d, bool bColunaX)
		{
			int[] vti = new int[vtpti2d.Length];
			for (int n = 0; n < vti.Length; n++)
				vti[n] = bColunaX ? vtpti2d[n].X : vtpti2d[n].Y;
			return vti;
		}
		/// <summary>
		/// The integers of a text split at cSeparador, as ToArray1DByte(string, char).
		/// </summary>
		public static int[] ToArray1DInt(string str, char cSeparador)
		{
			string[] strs = PartesNaoVazias(str, cSeparador);
			int[] vti = new int[strs.Length];
			for (int n = 0; n < vti.Length; n++)
				vti[n] = CConverteMistas.ToInt(strs[n]);
			return vti;
		}
		/// <summary>
		/// The integers of text box NTextBox0 split at cSeparador.
		/// </summary>
		public static int[] ToArray1DInt(FormaCLF fclf, int NTextBox0, char cSeparador)
		{
			return ToArray1DInt(fclf[NTextBox0], cSeparador);
		}

		public static List<int> ToListInt(char cSeparador, string str)
		{
			return new List<int>(ToArray1DInt(str, cSeparador));
		}
		public static List<int> ToListInt(string str, char cSeparador)
		{
			return ToListInt(cSeparador, str);
		}
		public static List<byte> ToListByte(byte[] vtb)
		{
			return new List<byte>(vtb);
		}

		public static bool[] ToArray1DBool(bool[,,] buf) => Achata<bool>(buf);
		/// <summary>
		/// x0 first, then the elements of vtb: one element longer than vtb.
		/// </summary>
		public static bool[] ToArray1DBool(bool x0, bool[] vtb)
		{
			bool[] vtbSaida = new bool[vtb.Length + 1];
			vtbSaida[0] = x0;
			Array.Copy(vtb, 0, vtbSaida, 1, vtb.Length);
			return vtbSaida;
		}
		/// <summary>
		/// Row by row.
		/// </summary>
		public static BitArray ToBitArray(bool[,] mtbit2d)
		{
			return new BitArray(Achata<bool>(mtbit2d));
		}
		/// <summary>
		/// Slice by slice, then row by row.
		/// </summary>
		public static BitArray ToBitArray(bool[,,] mtbit3d)
		{
			return new BitArray(ToArray1DBool(mtbit3d));
		}

		#endregion Arrays de byte, int e bool

		#region Pontos, listas e formatos

		/// <summary>
		/// One point (key, value) per entry, in key order.
		/// </summary>
		public static Point[] ToArray1DPointWF(SortedList<byte, int> sortedListByteInt)
		{
			Point[] vtpti = new Point[sortedListByteInt.Count];
			for (int n = 0; n < vtpti.Length; n++)
				vtpti[n] = new Point(sortedListByteInt.Keys[n], sortedListByteInt.Values[n]);
			return vtpti;
		}
		public static Point[] ToArray1DPointWF(IList<Point> ilistPti)
		{
			return ilistPti.ToArray();
		}

		/// <summary>
		/// NLinhas rows (CLinhaWF) of NColunas cells, each holding strPreenchimento: an empty sheet
		/// to be filled in a Planilha.
		/// </summary>
		public static ArrayList ToArrayList(int NLinhas, int NColunas, string strPreenchimento)
		{
			ArrayList lista = new ArrayList(NLinhas);
			for (int i = 0; i < NLinhas; i++)
				lista.Add(new CLinhaWF(NColunas, strPreenchimento));
			return lista;
		}
		/// <summary>
		/// Row i of the matrix becomes row i (CLinhaWF) of the list.
		/// </summary>
		public static ArrayList ToArrayList(string[,] mts2d)
		{
			int NLinhas = mts2d.GetLength(0), NColunas = mts2d.GetLength(1);
			ArrayList lista = new ArrayList(NLinhas);
			for (int i = 0; i < NLinhas; i++)
			{
				string[] strsLinha = new string[NColunas];
				for (int j = 0; j < NColunas; j++)
					strsLinha[j] = mts2d[i, j];
				lista.Add(new CLinhaWF(strsLinha));
			}
			return lista;
		}

		/// <summary>
		/// Phantoms indiceInicial0 to indiceFinal0 of the list, both ends included.
		/// </summary>
		public static List<CFantomaBIN> ToListCFantomaBin(int indiceInicial0, int indiceFinal0, List<CFantomaBIN> listCFantomaBinEntrada)
		{
			return listCFantomaBinEntrada.GetRange(indiceInicial0, indiceFinal0 - indiceInicial0 + 1);
		}

		/// <summary>
		/// The System.Drawing format of the enum value; dcm has none and gives null.
		/// </summary>
		public static ImageFormat ToImageFormat(EnumImageFormat enumFormatoImagem)
		{
			switch (enumFormatoImagem)
			{
				case EnumImageFormat.jpg:
				case EnumImageFormat.jpeg:
					return ImageFormat.Jpeg;
				case EnumImageFormat.png:
				case EnumImageFormat.PNG:
				case EnumImageFormat.Png:
				case EnumImageFormat.ePNG:
				case EnumImageFormat.eImageFormatPng:
					return ImageFormat.Png;
				case EnumImageFormat.bmp:
				case EnumImageFormat.Bmp:
					return ImageFormat.Bmp;
				case EnumImageFormat.tif:
				case EnumImageFormat.tiff:
				case EnumImageFormat.TIF:
				case EnumImageFormat.Tiff:
					return ImageFormat.Tiff;
				default:
					return null;
			}
		}
		/// <summary>
		/// The format of a file extension without the dot, in any case ("png", "JPG", "tiff",
		/// the names CStringWF.ToArray1DString_ImageFormat lists); null for any other text.
		/// </summary>
		public static ImageFormat ToImageFormat(string strExtensaoSemPonto)
		{
			switch (strExtensaoSemPonto.ToLowerInvariant())
			{
				case "bmp": return ImageFormat.Bmp;
				case "emf": return ImageFormat.Emf;
				case "jpg":
				case "jpeg": return ImageFormat.Jpeg;
				case "png": return ImageFormat.Png;
				case "tif":
				case "tiff": return ImageFormat.Tiff;
				case "wmf": return ImageFormat.Wmf;
				case "gif": return ImageFormat.Gif;
				case "ico":
				case "icon": return ImageFormat.Icon;
				default: return null;
			}
		}
		/// <summary>
		/// The enum value of a System.Drawing format (Jpeg gives jpeg, Tiff gives tiff).
		/// </summary>
		public static EnumImageFormat ToEnumImageFormat(ImageFormat formato)
		{
			if (formato.Guid == ImageFormat.Png.Guid)
				return EnumImageFormat.png;
			if (formato.Guid == ImageFormat.Jpeg.Guid)
				return EnumImageFormat.jpeg;
			if (formato.Guid == ImageFormat.Bmp.Guid)
				return EnumImageFormat.bmp;
			if (formato.Guid == ImageFormat.Tiff.Guid)
				return EnumImageFormat.tiff;
			throw new ArgumentException(string.Format("O formato {0} não tem correspondente em EnumImageFormat!", formato), nameof(formato));
		}

		#endregion Pontos, listas e formatos

		#region Auxiliares

		private static string CelulaPlanilha(Planilha plh, int linha0, int coluna0)
		{
			return ((CLinhaWF)plh.listaSaida[linha0])[coluna0];
		}

		private static byte[] ColunaByte(Planilha plh, int coluna0)
		{
			byte[] vtb = new byte[plh.listaSaida.Count];
			for (int n = 0; n < vtb.Length; n++)
				vtb[n] = CConverteMistas.ToByte(((CLinhaWF)plh.listaSaida[n])[coluna0]);
			return vtb;
		}

		private static CPoint3DCollection ColunasPoint3D(Planilha plh, int coluna0X)
		{
			CPoint3DCollection pts = new CPoint3DCollection();
			for (int n = 0; n < plh.listaSaida.Count; n++)
			{
				CLinhaWF linha = (CLinhaWF)plh.listaSaida[n];
				pts.Add(new System.Windows.Media.Media3D.Point3D(CConverteMistas.ToDouble(linha[coluna0X]),
					CConverteMistas.ToDouble(linha[coluna0X + 1]), CConverteMistas.ToDouble(linha[coluna0X + 2])));
			}
			return pts;
		}

		/// <summary>
		/// The elements of an array of numbers or bools, in storage order: slice by slice, then row by row.
		/// </summary>
		private static T[] Achata<T>(Array mt) where T : struct
		{
			T[] vt = new T[mt.Length];
			Buffer.BlockCopy(mt, 0, vt, 0, Buffer.ByteLength(mt));
			return vt;
		}

		/// <summary>
		/// The pieces of the text split at cSeparador after runs of spaces are collapsed, without
		/// empty or blank pieces.
		/// </summary>
		private static string[] PartesNaoVazias(string str, char cSeparador)
		{
			if (string.IsNullOrWhiteSpace(str))
				return new string[0];
			return CStringMistas.Split(cSeparador, str).Where(s => !string.IsNullOrWhiteSpace(s)).ToArray();
		}

		#endregion Auxiliares
	}
}
