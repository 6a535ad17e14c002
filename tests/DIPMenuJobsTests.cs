using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using QualaLor;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The QualaLor routines behind DIP's Adições items (Form1.11.cs), driven as the handlers drive them,
    /// on images and SGI stacks made here. Routines reached only through a FormaCLF, a VetorDados or a CForm
    /// are not driven: CForm holds a kitGraficos, whose WPF PointCollection fields keep it from loading under Mono,
    /// and TransfereId (tag 5) reaches VolumeOfInterest, whose Point3D field does the same.
    /// </summary>
    public class DIPMenuJobsTests
    {
        private static CBitmap Cinza(int largura, int altura, Func<int, int, int> tom)
        {
            CBitmap cbmp = new CBitmap(largura, altura);
            for (int i = 0; i < altura; i++)
                for (int j = 0; j < largura; j++)
                {
                    int t = tom(j, i);
                    cbmp[j, i] = Color.FromArgb(t, t, t);
                }
            return cbmp;
        }

        private static CFantomaSGI Pilha(int colunas, int linhas, int fatias, Func<int, int, int, byte> id)
        {
            CFantomaSGI fan = new CFantomaSGI(fatias, linhas, colunas);
            for (int k = 0; k < fatias; k++)
                for (int i = 0; i < linhas; i++)
                    for (int j = 0; j < colunas; j++)
                        fan[k, i, j] = id(k, i, j);
            return fan;
        }

        // Adições, tag 0: AbreECriaBMP(..).AdicionaMoldura_Fclf, which reads "2 1", "3 0" and "50" from its
        // dialog and calls AdicionaMoldura.
        [Fact]
        public void MolduraAddsTheTypedColumnsAndRowsWithTheFrameTone()
        {
            CBitmap cbmp = Cinza(4, 3, (j, i) => 100 + 10 * j + i);
            CBitmap cbmpSaida = cbmp.AdicionaMoldura(2, 1, 3, 0, 50);
            Assert.Equal(4 + 2 + 1, cbmpSaida.Width);
            Assert.Equal(3 + 3 + 0, cbmpSaida.Height);
            Assert.Equal(50, cbmpSaida[0, 0].R);
            Assert.Equal(50, cbmpSaida[6, 5].R);
            for (int i = 0; i < 3; i++)
                for (int j = 0; j < 4; j++)
                    Assert.Equal(100 + 10 * j + i, cbmpSaida[j + 2, i + 3].R);
        }

        // Adições, tag 2: AbreBMPsCriaProcessaESalvaBMP(.., CBitmap.AdicionaImagens)
        [Fact]
        public void NImagesAreJoinedSideBySideInNameOrder()
        {
            string strPasta = Path.Combine(Path.GetTempPath(), "DIPAdicoes_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(strPasta);
            try
            {
                string strA = Path.Combine(strPasta, "a.png"), strB = Path.Combine(strPasta, "b.png");
                Cinza(3, 2, (j, i) => 10).Bmp.Save(strA, ImageFormat.Png);
                Cinza(2, 4, (j, i) => 200).Bmp.Save(strB, ImageFormat.Png);
                CBitmap cbmpSaida = CBitmap.AdicionaImagens(new[] { strA, strB });
                Assert.Equal(5, cbmpSaida.Width);
                Assert.Equal(4, cbmpSaida.Height);
                Assert.Equal(10, cbmpSaida[2, 1].R);
                Assert.Equal(0, cbmpSaida[2, 3].R);
                Assert.Equal(200, cbmpSaida[3, 3].R);
            }
            finally { Directory.Delete(strPasta, true); }
        }

        // Adições, tag 3: AbreCriaDoisSGIsProcessaESalvaSGI_TopoBase(.., CFantomaSGI.Empilha)
        [Fact]
        public void TwoStacksWithTheSameCrossSectionAreStacked()
        {
            CFantomaSGI fanTopo = Pilha(3, 2, 2, (k, i, j) => (byte)(1 + k));
            CFantomaSGI fanBase = Pilha(3, 2, 3, (k, i, j) => (byte)(10 + k));
            CFantomaSGI fanSaida = CFantomaSGI.Empilha(fanTopo, fanBase);
            Assert.Equal(3, fanSaida.Colunas);
            Assert.Equal(2, fanSaida.Linhas);
            Assert.Equal(5, fanSaida.Fatias);
            Assert.Equal(1, fanSaida[0, 1, 2]);
            Assert.Equal(2, fanSaida[1, 0, 0]);
            Assert.Equal(10, fanSaida[2, 0, 0]);
            Assert.Equal(12, fanSaida[4, 1, 2]);
            Assert.Throws<Exception>(() => CFantomaSGI.Empilha(fanTopo, Pilha(2, 2, 1, (k, i, j) => 0)));
        }
    }
}
