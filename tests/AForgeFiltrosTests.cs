using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using QualaLor;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The AForge stand-in's filters, reached through the QualaLor methods that call them
    /// (CBitmap.Gradientes.cs grey conversion and Sobel, CBitmap.Aritmetica.cs median, CPID.Segmentacao.cs Euclidean colour
    /// filtering). CPID.SegmentacaoVOICaixa, the ColorFiltering caller, takes a Point3D and cannot
    /// run under Mono.
    /// </summary>
    public class AForgeFiltrosTests
    {
        private static Bitmap Linhas(int altura, params Color[] colunas)
        {
            Bitmap bmp = new Bitmap(colunas.Length, altura);
            for (int l = 0; l < altura; l++)
                for (int c = 0; c < colunas.Length; c++)
                    bmp.SetPixel(c, l, colunas[c]);
            return bmp;
        }

        [Fact]
        public void SobelOfTheAForgeBranchWeighsTheChannelsRMYAndMarksBothSidesOfEachStep()
        {
            // Grey levels with the RMY weights: red 200 gives 100, green 200 gives 83.
            Color r = Color.FromArgb(200, 0, 0), g = Color.FromArgb(0, 200, 0), k = Color.Black;
            CBitmap cbmp = new CBitmap(Linhas(3, r, r, g, g, g, k, k));
            CBitmap saida = cbmp.GradienteSobelRGB(EnumDeteccaoFronteirasImagensColoridas.Sobel2DVetorialAforgeNET, false);
            int[] tons = Enumerable.Range(0, 7).Select(c => (int)saida.Bmp.GetPixel(c, 1).R).ToArray();
            // |Gx| = 4 x the step, capped at 255; the border is left black.
            Assert.Equal(new[] { 0, 68, 68, 0, 255, 255, 0 }, tons);
        }

        [Fact]
        public void MedianJobOfDIPRemovesADotKeepsTheEdgeAndRefusesAnEvenOrder()
        {
            string strArquivo = Path.Combine(Path.GetTempPath(), "mediana_" + Guid.NewGuid().ToString("N") + ".png");
            Color a = Color.FromArgb(50, 50, 50), b = Color.FromArgb(200, 200, 200);
            using (Bitmap bmp = Linhas(5, a, a, a, b, b))
            {
                bmp.SetPixel(1, 1, Color.FromArgb(250, 250, 250));
                bmp.Save(strArquivo, ImageFormat.Png);
            }
            try
            {
                // As DIP's Filtragem medianas item (Form1.AritmeticaFiltros.cs) gives the form and the image file.
                CSzs3D szs3 = new CSzs3D("Filtro de medianas (Aforge.NET)", "Ordem do Filtro (nº ímpar):", "3");
                CBitmap saida = CBitmap.Mediana_FclfInt(Fclf.Aplica(new FormaCLF(null, szs3), "3"), strArquivo);
                Assert.Equal(new[] { 50, 50, 50, 200, 200 }, Enumerable.Range(0, 5).Select(c => (int)saida[c, 1].R).ToArray());

                Assert.Throws<Exception>(() => CBitmap.Mediana_FclfInt(Fclf.Aplica(new FormaCLF(null, szs3), "4"), strArquivo));
            }
            finally
            {
                File.Delete(strArquivo);
            }
        }

        [Fact]
        public void EuclideanColourFilteringKeepsTheColoursInsideTheSphereAndBlackensTheRest()
        {
            // The Gonzalez branch beside it measures the distance through Point3D and cannot run
            // under Mono.
            Color centro = Color.FromArgb(100, 100, 100);
            Color[] cores =
            {
                centro,
                Color.FromArgb(120, 120, 120), // distance 34.6: inside
                Color.FromArgb(130, 130, 130), // distance 52: outside
                Color.FromArgb(100, 150, 100), // distance 50: on the surface, inside
                Color.FromArgb(200, 0, 0),
            };
            bool[] dentro = { true, true, false, true, false };
            using (Bitmap bmp = Linhas(1, cores))
            using (Bitmap saida = CPID.SegmentacaoVOIEsfera(bmp, centro, 50, 0, EnumSegmentacaoImagensColoridas.EsferaDistanciaEuclidianaAforgeNET))
            {
                for (int c = 0; c < cores.Length; c++)
                {
                    Color esperada = dentro[c] ? cores[c] : Color.Black, obtida = saida.GetPixel(c, 0);
                    Assert.Equal(new[] { esperada.R, esperada.G, esperada.B }, new[] { obtida.R, obtida.G, obtida.B });
                }
            }
        }
    }
}
