// Stand-in for AForge.Imaging.Filters.Median (AForge.NET): median filter over a square odd-sized
// window, per channel for colour images; near the edges only the pixels inside the image count.
using System;
using System.Drawing;

namespace AForge.Imaging.Filters
{
    public class Median : IFilter
    {
        private readonly int size;

        /// <summary>Window size, odd, 3..25 (an even value is raised to the next odd one).</summary>
        public Median(int size)
        {
            this.size = Math.Max(3, Math.Min(25, size | 1));
        }

        public Bitmap Apply(Bitmap image)
        {
            Bitmap fonte = PixelBuffer.IsGrey(image) ? image : PixelBuffer.AsColour(image);
            PixelBuffer src = PixelBuffer.Read(fonte);
            PixelBuffer dst = src.Copy();
            // Grey images have one channel; colour images filter B, G and R and keep alpha.
            int canais = src.BytesPerPixel == 1 ? 1 : 3;
            int raio = size / 2;
            int[] janela = new int[size * size];
            for (int y = 0; y < src.Height; y++)
            {
                for (int x = 0; x < src.Width; x++)
                {
                    for (int c = 0; c < canais; c++)
                    {
                        int n = 0;
                        for (int j = Math.Max(0, y - raio); j <= Math.Min(src.Height - 1, y + raio); j++)
                        {
                            int linha = j * src.Stride;
                            for (int i = Math.Max(0, x - raio); i <= Math.Min(src.Width - 1, x + raio); i++)
                                janela[n++] = src.Data[linha + i * src.BytesPerPixel + c];
                        }
                        Array.Sort(janela, 0, n);
                        dst.Data[y * src.Stride + x * src.BytesPerPixel + c] = (byte)janela[n / 2];
                    }
                }
            }
            Bitmap saida = dst.ToBitmap(image);
            if (!ReferenceEquals(fonte, image)) fonte.Dispose();
            return saida;
        }
    }
}
