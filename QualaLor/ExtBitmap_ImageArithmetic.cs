using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace QualaLor
{
	/// <summary>
	/// Arithmetic between two bitmaps, channel by channel (R, G, B), with the result clamped to
	/// 0..255. The output has the size of the region common to both images.
	/// </summary>
	public static class ExtBitmap_ImageArithmetic
	{
		public static Bitmap ArithmeticBlend(Bitmap bmpEntrada1, Bitmap bmpEntrada2, ColorCalculator.ColorCalculationType calculationType)
		{
			int largura = Math.Min(bmpEntrada1.Width, bmpEntrada2.Width);
			int altura = Math.Min(bmpEntrada1.Height, bmpEntrada2.Height);
			byte[] buffer1 = LeBytesArgb(bmpEntrada1, largura, altura);
			byte[] buffer2 = LeBytesArgb(bmpEntrada2, largura, altura);
			byte[] bufferSaida = new byte[buffer1.Length];
			for (int k = 0; k < bufferSaida.Length; k += 4)
			{
				// Bytes in memory are B, G, R, A.
				for (int canal = 0; canal < 3; canal++)
					bufferSaida[k + canal] = Calcula(buffer1[k + canal], buffer2[k + canal], calculationType);
				bufferSaida[k + 3] = 255;
			}
			Bitmap bmpSaida = new Bitmap(largura, altura, PixelFormat.Format32bppArgb);
			BitmapData dadosSaida = bmpSaida.LockBits(new Rectangle(0, 0, largura, altura), ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
			Marshal.Copy(bufferSaida, 0, dadosSaida.Scan0, bufferSaida.Length);
			bmpSaida.UnlockBits(dadosSaida);
			return bmpSaida;
		}

		/// <summary>
		/// One channel value of the blend of a (image 1) and b (image 2).
		/// </summary>
		public static byte Calcula(byte a, byte b, ColorCalculator.ColorCalculationType calculationType)
		{
			int valor;
			switch (calculationType)
			{
				case ColorCalculator.ColorCalculationType.Subtração_1_2: valor = a - b; break;
				case ColorCalculator.ColorCalculationType.Subtração_2_1: valor = b - a; break;
				case ColorCalculator.ColorCalculationType.Adição: valor = a + b; break;
				case ColorCalculator.ColorCalculationType.Média: valor = (a + b) / 2; break;
				case ColorCalculator.ColorCalculationType.Diferença: valor = Math.Abs(a - b); break;
				case ColorCalculator.ColorCalculationType.Multiplicação: valor = a * b / 255; break;
				case ColorCalculator.ColorCalculationType.Mínimo: valor = Math.Min(a, b); break;
				case ColorCalculator.ColorCalculationType.Máximo: valor = Math.Max(a, b); break;
				default: throw new ArgumentOutOfRangeException("calculationType");
			}
			return (byte)Math.Max(0, Math.Min(255, valor));
		}

		/// <summary>
		/// The top-left largura x altura pixels of bmp as 32-bit ARGB bytes, row after row.
		/// </summary>
		internal static byte[] LeBytesArgb(Bitmap bmp, int largura, int altura)
		{
			byte[] buffer = new byte[largura * altura * 4];
			BitmapData dados = bmp.LockBits(new Rectangle(0, 0, largura, altura), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
			for (int l = 0; l < altura; l++)
				Marshal.Copy(IntPtr.Add(dados.Scan0, l * dados.Stride), buffer, l * largura * 4, largura * 4);
			bmp.UnlockBits(dados);
			return buffer;
		}
	}
}
