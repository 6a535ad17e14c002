/*
 * Checks two ExtBitmap filters on small uniform-colour bitmaps: ArithmeticBlend subtracting one
 * image from another, and the 3x3 Sobel filter on a black-to-white step.
 */
using System.Drawing;
using QualaLor;
using Xunit;

namespace Tests
{
    public class ExtBitmapTests
    {
        private static Bitmap Uniforme(int largura, int altura, Color cor)
        {
            Bitmap bmp = new Bitmap(largura, altura);
            for (int l = 0; l < altura; l++)
                for (int c = 0; c < largura; c++)
                    bmp.SetPixel(c, l, cor);
            return bmp;
        }

        [Fact]
        public void SubtractionClampsAtZeroAndKeepsTheCommonSize()
        {
            using (Bitmap bmp1 = Uniforme(4, 3, Color.FromArgb(100, 50, 200)))
            using (Bitmap bmp2 = Uniforme(5, 2, Color.FromArgb(30, 80, 200)))
            using (Bitmap bmpSaida = ExtBitmap_ImageArithmetic.ArithmeticBlend(bmp1, bmp2, ColorCalculator.ColorCalculationType.Subtração_1_2))
            {
                // The output is cut to the common area: widths 4 and 5 give 4, and heights 3 and 2
                // give 2.
                Assert.Equal(new Size(4, 2), bmpSaida.Size);
                Color cor = bmpSaida.GetPixel(1, 1);
                // Per channel: 100 - 30 = 70, 50 - 80 = -30 clamped to 0, and 200 - 200 = 0.
                Assert.Equal(new[] { 70, 0, 0 }, new int[] { cor.R, cor.G, cor.B });
            }
        }

        [Fact]
        public void SobelGivesZeroOnAFlatImageAndAnEdgeOnAStep()
        {
            using (Bitmap bmp = Uniforme(6, 6, Color.Black))
            {
                // Columns 3 to 5 are white and 0 to 2 black, a vertical step between columns 2 and
                // 3.
                for (int l = 0; l < 6; l++)
                    for (int c = 3; c < 6; c++)
                        bmp.SetPixel(c, l, Color.White);
                using (Bitmap bmpSaida = ExtBitmap_ImageEdgeDetection.Sobel3x3Filter(bmp, true))
                {
                    Assert.Equal(0, bmpSaida.GetPixel(1, 2).R);
                    Assert.Equal(255, bmpSaida.GetPixel(3, 2).R);
                    // Column 1's 3x3 neighbourhood is all black and column 4's all white, so both
                    // give 0. Column 3's neighbourhood also covers black column 2 and saturates at
                    // 255.
                    Assert.Equal(0, bmpSaida.GetPixel(4, 2).R);
                }
            }
        }
    }
}
