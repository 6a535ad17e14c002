using System;
using System.Drawing;
using System.IO;
using QualaLor;
using Xunit;

namespace Tests
{
    /// <summary>
    /// DIP's Trocas by Monte Carlo growth and its HSI colour jobs, through the QualaLor routines their handlers
    /// call, with the values their dialogs default to.
    /// </summary>
    public class DIPFantomasCoresTests
    {
        // Trocas, tag 2 (0 → 255, at most 1000 pixels, 128 × 128 rectangle at (0, 0), seed (50, 50)) and
        // tag 55 (0 → 100, 45,5 %, seed (0, 0, 0), whole stack): the growth never stops short of the count,
        // whatever the draws; a seed that does not hold the old id starts nothing.
        [Fact]
        public void MonteCarloGrowthReachesTheCountOnEveryRun()
        {
            CBitmap cbmp = new CBitmap(128, 128);
            for (int i = 0; i < 128; i++)
                for (int j = 0; j < 128; j++)
                    cbmp[j, i] = Color.FromArgb(0, 0, 0);
            CFantomaSGI fan = new CFantomaSGI(2, 10, 10);
            for (int n = 0; n < 40; n++)
            {
                CBitmap cbmpSaida = cbmp.TrocaConteudoCriandoBuracoMC(0, 255, 1000, new Rectangle(0, 0, 128, 128), new Point(50, 50), new Random(n));
                int NTrocados = 0;
                for (int i = 0; i < 128; i++)
                    for (int j = 0; j < 128; j++)
                        if (cbmpSaida.ToByte(j, i) == 255) NTrocados++;
                Assert.Equal(1000, NTrocados);
                Assert.Equal(91 + 1, fan.TrocaRegiaoAPartirDePercentual(0, 100, 45.5, 0, 0, 0, 0, 0, 0, 10, 10, 2, 1, new Random(n)).ContaVoxels((byte)100));
            }
            fan[0, 0, 0] = 7;
            CFantomaSGI fanSaida = fan.TrocaRegiaoAPartirDePercentual(0, 100, 45.5, 0, 0, 0, 0, 0, 0, 10, 10, 2, 1, new Random(0));
            Assert.Equal(0, fanSaida.ContaVoxels((byte)100));
            Assert.Equal(7, fanSaida[0, 0, 0]);
        }

        // Processamento de Imagens Coloridas, tag 10 (CBitmap.CriaImagensComponentesHSI) then tag 11
        // (CBitmap.ToCBitmap_HSI) on its three images: the colours come back within rounding.
        [Fact]
        public void HsiComponentsJoinBackIntoTheSplitImage()
        {
            Color[] cores = { Color.FromArgb(200, 100, 50), Color.FromArgb(30, 200, 90), Color.FromArgb(255, 255, 255), Color.FromArgb(128, 128, 128), Color.FromArgb(0, 0, 0), Color.FromArgb(0, 0, 255) };
            CBitmap cbmp = new CBitmap(cores.Length, 1);
            for (int j = 0; j < cores.Length; j++) cbmp[j, 0] = cores[j];
            CBitmap[] hsi = CBitmap.CriaImagensComponentesHSI(cbmp);
            CBitmap cbmpSaida = CBitmap.ToCBitmap_HSI(hsi[0], hsi[1], hsi[2]);
            for (int j = 0; j < cores.Length; j++)
            {
                Color cor = cbmpSaida[j, 0];
                Assert.True(Math.Abs(cor.R - cores[j].R) <= 1 && Math.Abs(cor.G - cores[j].G) <= 1 && Math.Abs(cor.B - cores[j].B) <= 1, cores[j] + " -> " + cor);
            }
        }

        // Processamento de Imagens Coloridas, tags 150 (RGB) and 151 (HSI), default 3 × 3 mask: the flat halves keep
        // their colours and only the step (columns 4 and 5) is smoothed between them. MediaInterpolada shows WPF's
        // MessageBox, so this runs where WPF is.
        [WpfFact]
        public void ArithmeticMeanPolishingKeepsFlatColoursAndSmoothsTheStep()
        {
            CBitmap cbmp = new CBitmap(9, 5);
            for (int i = 0; i < 5; i++)
                for (int j = 0; j < 9; j++)
                    cbmp[j, i] = j < 5 ? Color.FromArgb(200, 100, 50) : Color.FromArgb(100, 50, 25);
            FormaCLF fclf = Fclf.Aplica(new FormaCLF(null, new CSzs3D("Filtro de média aritmética", "Largura da Máscara:", "3")), "3", "3");
            foreach (CBitmap cbmpSaida in new[] { cbmp.PolimentoMediaAritmeticaRGB_FclfPt2(fclf), cbmp.PolimentoMediaAritmeticaHSI_FclfPt2(fclf) })
                for (int i = 0; i < 5; i++)
                {
                    Assert.True(Math.Abs(cbmpSaida[0, i].R - 200) <= 2 && Math.Abs(cbmpSaida[0, i].B - 50) <= 2, cbmpSaida[0, i].ToString());
                    Assert.True(Math.Abs(cbmpSaida[8, i].R - 100) <= 2 && Math.Abs(cbmpSaida[8, i].B - 25) <= 2, cbmpSaida[8, i].ToString());
                    for (int j = 4; j <= 5; j++)
                        Assert.True(cbmpSaida[j, i].R > 102 && cbmpSaida[j, i].R < 198, cbmpSaida[j, i].ToString());
                }
        }

        // Processamento de Imagens Coloridas, cubo de cores (SalvaComponentesHSI): a stack whose name ends in
        // ".rgb" in lower case writes its H, S and I images beside it and leaves its own file as it was.
        [Fact]
        public void HsiComponentsAreSavedBesideALowerCaseRgbFile()
        {
            string strPasta = Path.Combine(Path.GetTempPath(), "DIPFantomasCoresTestsHSI");
            Directory.CreateDirectory(strPasta);
            string strRGB = Path.Combine(strPasta, "cubo.rgb");
            File.WriteAllBytes(strRGB, new byte[] { 1, 2, 3 });
            try
            {
                CFantomaRGB fanrgb = new CFantomaRGB(new Szi3D(2, 1, 1)) { Nome = strRGB };
                for (int n = 0; n < fanrgb.NVoxels; n++) fanrgb[n] = new RgbColor(200, 100, 50);
                fanrgb.SalvaComponentesHSI();
                Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(strRGB));
                foreach (string strComponente in new[] { "H", "S", "I" })
                    Assert.Equal(12 + 2, new FileInfo(Path.Combine(strPasta, "cubo" + strComponente + ".sgi")).Length);
            }
            finally { Directory.Delete(strPasta, true); }
        }
    }
}
