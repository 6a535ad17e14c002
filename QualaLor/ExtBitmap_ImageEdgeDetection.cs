using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace QualaLor
{
	/// <summary>
	/// Edge detection with the 3x3 Sobel masks, channel by channel: each output value is the
	/// gradient magnitude sqrt(Gx² + Gy²), clamped to 255. Border pixels are left black.
	/// </summary>
	public static class ExtBitmap_ImageEdgeDetection
	{
		/// <summary>
		/// With bGrayscale the image is first turned into grey (0.3 R + 0.59 G + 0.11 B), so the
		/// result is a grey edge map.
		/// </summary>
		public static Bitmap Sobel3x3Filter(Bitmap bmpEntrada, bool bGrayscale)
		{
			int largura = bmpEntrada.Width, altura = bmpEntrada.Height;
			byte[] buffer = ExtBitmap_ImageArithmetic.LeBytesArgb(bmpEntrada, largura, altura);
			double[,] mtSobelX = Matrix_DE.Sobel3x3Horizontal, mtSobelY = Matrix_DE.Sobel3x3Vertical;
			if (bGrayscale)
				for (int k = 0; k < buffer.Length; k += 4)
				{
					byte cinza = (byte)Math.Min(255d, 0.11 * buffer[k] + 0.59 * buffer[k + 1] + 0.3 * buffer[k + 2]);
					buffer[k] = buffer[k + 1] = buffer[k + 2] = cinza;
				}
			byte[] bufferSaida = new byte[buffer.Length];
			for (int k = 3; k < bufferSaida.Length; k += 4)
				bufferSaida[k] = 255;
			for (int l = 1; l < altura - 1; l++)
				for (int c = 1; c < largura - 1; c++)
				{
					int k0 = (l * largura + c) * 4;
					for (int canal = 0; canal < 3; canal++)
					{
						double gx = 0d, gy = 0d;
						for (int i = -1; i <= 1; i++)
							for (int j = -1; j <= 1; j++)
							{
								byte valor = buffer[((l + i) * largura + c + j) * 4 + canal];
								gx += mtSobelX[i + 1, j + 1] * valor;
								gy += mtSobelY[i + 1, j + 1] * valor;
							}
						bufferSaida[k0 + canal] = (byte)Math.Min(255d, Math.Sqrt(gx * gx + gy * gy));
					}
				}
			Bitmap bmpSaida = new Bitmap(largura, altura, PixelFormat.Format32bppArgb);
			BitmapData dadosSaida = bmpSaida.LockBits(new Rectangle(0, 0, largura, altura), ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
			Marshal.Copy(bufferSaida, 0, dadosSaida.Scan0, bufferSaida.Length);
			bmpSaida.UnlockBits(dadosSaida);
			return bmpSaida;
		}
	}
}
