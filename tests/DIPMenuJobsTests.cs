using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using QualaLor;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The QualaLor routines behind DIP's Adições, Trocas, Segmentações, Filtros Não Lineares, Conversões and
    /// Estudos items, driven as the handlers drive them (with the values their dialogs default to), on images and
    /// SGI stacks made here. The _Fclf/_Plh members only read their dialogs (FormaCLF and Planilha are CForms,
    /// which Mono cannot load: CForm holds a kitGraficos with WPF PointCollection fields) and call the routines
    /// driven here; routines that reach VolumeOfInterest, CFantoma or CFantomaBin (WPF types in their fields or
    /// constructors), such as TransfereId (Adições, tag 5), are not driven.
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

        // Trocas, tag 0: Troca_Fclf with "0", "16", "0".
        [Fact]
        public void TonesInTheIntervalTakeTheSwapId()
        {
            CBitmap cbmp = Cinza(3, 1, (j, i) => new[] { 5, 16, 17 }[j]);
            CBitmap cbmpSaida = cbmp.Troca(0, 16, 200);
            Assert.Equal(200, cbmpSaida.ToByte(0, 0));
            Assert.Equal(200, cbmpSaida.ToByte(1, 0));
            Assert.Equal(17, cbmpSaida.ToByte(2, 0));
        }

        // Trocas, tag 6: Troca_Plh, pairs IDVelho → IDNovo; the first matching pair wins, so 1→2, 2→3 swaps once.
        [Fact]
        public void PairsOfIdsSwapEachPixelOnce()
        {
            CBitmap cbmpSaida = Cinza(3, 1, (j, i) => j + 1).Troca(new byte[] { 1, 2 }, new byte[] { 2, 3 });
            Assert.Equal(2, cbmpSaida.ToByte(0, 0));
            Assert.Equal(3, cbmpSaida.ToByte(1, 0));
            Assert.Equal(3, cbmpSaida.ToByte(2, 0));
        }

        // Trocas, tag 3: TrocaConteudo_FclfPlhPointCollection with 85 → 170 inside contour 255, seed (50, 50).
        [Fact]
        public void RegionClosedByTheContourIsFilledFromTheSeed()
        {
            // A ring of 255 from 2 to 6 encloses 85s; the 85s outside the ring stay.
            CBitmap cbmp = Cinza(9, 9, (j, i) => (i == 2 || i == 6 || j == 2 || j == 6) && i >= 2 && i <= 6 && j >= 2 && j <= 6 ? 255 : 85);
            CBitmap cbmpSaida = cbmp.TrocaConteudo(85, 170, 255, new Rectangle(0, 0, 9, 9), new Point(4, 4));
            Assert.Equal(170, cbmpSaida.ToByte(3, 3));
            Assert.Equal(170, cbmpSaida.ToByte(5, 5));
            Assert.Equal(255, cbmpSaida.ToByte(2, 4));
            Assert.Equal(85, cbmpSaida.ToByte(0, 0));
            Assert.Equal(85, cbmpSaida.ToByte(8, 8));
        }

        // Trocas, tag 4: TrocaConteudo_PlhPointCollection, ids 0 → 255 inside the rectangle only.
        [Fact]
        public void OldIdTakesTheNewOneInsideTheRectangleOnly()
        {
            CBitmap cbmpSaida = Cinza(4, 4, (j, i) => 0).TrocaConteudo(0, 255, new Rectangle(1, 1, 2, 2));
            Assert.Equal(255, cbmpSaida.ToByte(1, 1));
            Assert.Equal(255, cbmpSaida.ToByte(2, 2));
            Assert.Equal(0, cbmpSaida.ToByte(0, 0));
            Assert.Equal(0, cbmpSaida.ToByte(3, 3));
        }

        // Trocas, tag 2: TrocaConteudoCriandoBuracoMC, 0 → 255, at most 10 pixels, grown from the seed.
        [Fact]
        public void MonteCarloHoleSwapsAtMostTheCountAroundTheSeed()
        {
            CBitmap cbmpSaida = Cinza(20, 20, (j, i) => 0).TrocaConteudoCriandoBuracoMC(0, 255, 10, new Rectangle(0, 0, 20, 20), new Point(10, 10), new Random(1));
            int NTrocados = 0;
            for (int i = 0; i < 20; i++)
                for (int j = 0; j < 20; j++)
                    if (cbmpSaida.ToByte(j, i) == 255)
                    {
                        NTrocados++;
                        Assert.True(Math.Abs(j - 10) <= 9 && Math.Abs(i - 10) <= 9);
                    }
            Assert.Equal(10, NTrocados);
            Assert.Equal(255, cbmpSaida.ToByte(10, 10));
        }

        // Trocas, tag 5: TrocaContornoBmp_Fclf with "0", "10", "85": the 0s touching 85 become 10.
        [Fact]
        public void ContourAgainstTheNeighbourIdIsSwapped()
        {
            CBitmap cbmpSaida = Cinza(5, 1, (j, i) => j < 3 ? 0 : 85).TrocaContorno(0, 10, 85);
            Assert.Equal(0, cbmpSaida.ToByte(1, 0));
            Assert.Equal(10, cbmpSaida.ToByte(2, 0));
            Assert.Equal(85, cbmpSaida.ToByte(3, 0));
        }

        // Filtros Não Lineares, tags 5 and 8: CBitmap.Maximo of two images and (max + min) / 2 of a window.
        [Fact]
        public void MaximumOfTwoImagesAndMidpointOfAWindow()
        {
            CBitmap cbmpSaida = CBitmap.Maximo(Cinza(2, 1, (j, i) => j == 0 ? 10 : 90), Cinza(2, 1, (j, i) => 50));
            Assert.Equal(50, cbmpSaida.ToByte(0, 0));
            Assert.Equal(90, cbmpSaida.ToByte(1, 0));
            Assert.Equal(55d, CBitmap.PontoMedio(new double[,] { { 10, 20 }, { 100, 40 } }));
        }

        // Trocas, SGI tag with "(ID Velho, ID Novo, %)" = 0, 100, 45,5 and the seed (0, 0, 0).
        [Fact]
        public void PercentOfTheOldIdIsSwappedGrowingFromTheSeed()
        {
            CFantomaSGI fan = Pilha(10, 10, 2, (k, i, j) => 0);
            CFantomaSGI fanSaida = fan.TrocaRegiaoAPartirDePercentual(0, 100, 45.5, 0, 0, 0, 0, 0, 0, fan.Colunas, fan.Linhas, fan.Fatias, 1, new Random(3));
            Assert.Equal(91 + 1, fanSaida.ContaVoxels((byte)100));
            Assert.Equal(100, fanSaida[0, 0, 0]);
            Assert.Equal(0, fan.ContaVoxels((byte)100));
        }

        // Trocas, "Apaga ids": MantemIntervaloIDs_Fclf with "102 132", "0".
        [Fact]
        public void IdsOutsideTheListTakeTheEraserId()
        {
            CFantomaSGI fanSaida = Pilha(3, 1, 1, (k, i, j) => new byte[] { 102, 50, 132 }[j]).MantemIds(new byte[] { 102, 132 }, 0);
            Assert.Equal(102, fanSaida[0, 0, 0]);
            Assert.Equal(0, fanSaida[0, 0, 1]);
            Assert.Equal(132, fanSaida[0, 0, 2]);
        }

        // Trocas, "Preenche buracos": PreencheBuracos_FclfCrb with 0 → 255, width 2, radio button "Colunas".
        [Fact]
        public void HolesAlongTheColumnsAreFilled()
        {
            CFantomaSGI fan = Pilha(7, 1, 1, (k, i, j) => new byte[] { 255, 0, 0, 255, 0, 0, 0 }[j]);
            CFantomaSGI fanSaida = fan.PreencheBuracos(0, 255, 2, 0);
            Assert.Equal(255, fanSaida[0, 0, 1]);
            Assert.Equal(255, fanSaida[0, 0, 2]);
            Assert.Equal(0, fanSaida[0, 0, 5]);
            Assert.Equal(0, fan[0, 0, 1]);
        }

        // Segmentações, tag 11: SegmentacaoFusao with "64", "4".
        [Fact]
        public void RegionsFuseWithinTheThresholdAndTheLargestKeepTheirMeanTone()
        {
            // Columns 0-3: tones 10 and 20 (differ by 10, fuse); column 4: 200 (a region of its own).
            CFantomaSGI fan = Pilha(5, 2, 1, (k, i, j) => (byte)(j == 4 ? 200 : (j % 2 == 0 ? 10 : 20)));
            CFantomaSGI fanSaida = fan.SegmentacaoFusao(64, 4);
            Assert.Equal(15, fanSaida[0, 0, 0]);
            Assert.Equal(15, fanSaida[0, 1, 3]);
            Assert.Equal(200, fanSaida[0, 0, 4]);
            CFantomaSGI fanUmaRegiao = fan.SegmentacaoFusao(64, 1);
            Assert.Equal(15, fanUmaRegiao[0, 1, 1]);
            Assert.Equal(0, fanUmaRegiao[0, 1, 4]);
        }

        // Segmentações, tag 10: SegmentacaoDeteccao with "Ângulo (grau):" "0" finds a horizontal line; a black
        // picture, or an angle with no mask, gives no response anywhere and a black picture.
        [Fact]
        public void LineDetectionBrightensAHorizontalLineAndLeavesAPictureWithoutLinesBlack()
        {
            CSzs3D szs3 = new CSzs3D("Segmentação", "Ângulo (grau):", "0");
            CBitmap cbmpLinha = Cinza(5, 5, (j, i) => i == 2 ? 200 : 50).SegmentacaoDeteccao(Fclf.Aplica(new FormaCLF(null, szs3), "0"));
            Assert.Equal(255, cbmpLinha[2, 2].R);
            Assert.True(cbmpLinha[2, 0].R < cbmpLinha[2, 2].R);
            CBitmap cbmpPreto = Cinza(5, 5, (j, i) => 0).SegmentacaoDeteccao(Fclf.Aplica(new FormaCLF(null, szs3), "0"));
            CBitmap cbmpOutroAngulo = Cinza(5, 5, (j, i) => i == 2 ? 200 : 50).SegmentacaoDeteccao(Fclf.Aplica(new FormaCLF(null, szs3), "90"));
            for (int i = 0; i < 5; i++)
                for (int j = 0; j < 5; j++)
                {
                    Assert.Equal(0, cbmpPreto[j, i].R);
                    Assert.Equal(0, cbmpOutroAngulo[j, i].R);
                }
        }

        // Segmentações, tag 32: SegmentacaoBit_MC; 255 keeps every bit set and 0 none.
        [Fact]
        public void RandomBitSegmentationIsBinary()
        {
            CFantomaSGI fanSaida = Pilha(4, 1, 1, (k, i, j) => (byte)(j % 2 == 0 ? 255 : 0)).SegmentacaoBit_MC(new Random(5));
            Assert.Equal(255, fanSaida[0, 0, 0]);
            Assert.Equal(0, fanSaida[0, 0, 1]);
        }

        // Conversões, tags 151 and 152: ConversaoTXTSGI_PlhArrayList_CM ("0,12", "255") and _Pixels ("3 2 2", "255").
        [Fact]
        public void TextPointsAreVoxelised()
        {
            string strTXT = Path.Combine(Path.GetTempPath(), "DIPPontos_" + Guid.NewGuid().ToString("N") + ".txt");
            try
            {
                File.WriteAllLines(strTXT, new[] { "0 0 0", "", "0,24 0,12 0,12", "2 1 1" });
                var listaPontos = CFantomaSGI.LePontosXYZ(strTXT);
                Assert.Equal(3, listaPontos.Count);
                CFantomaSGI fanCM = CFantomaSGI.ToCFantomaSGI_PontosReais(listaPontos, 0.12, 255);
                Assert.Equal(17, fanCM.Colunas);
                Assert.Equal(9, fanCM.Linhas);
                Assert.Equal(9, fanCM.Fatias);
                Assert.Equal(255, fanCM[0, 0, 0]);
                Assert.Equal(255, fanCM[1, 1, 2]);
                Assert.Equal(3, fanCM.ContaVoxels((byte)255));
                CFantomaSGI fanPixels = CFantomaSGI.ToCFantomaSGI_PontosPixels(listaPontos, 3, 2, 2, 255);
                Assert.Equal(255, fanPixels[1, 1, 2]);
                Assert.Equal(255, fanPixels[0, 0, 0]);
                Assert.Equal(2, fanPixels.ContaVoxels((byte)255));
            }
            finally { File.Delete(strTXT); }
        }

        // Estudos, isodoses "_F": the stack's tones on the logarithmic scale keep its smallest and largest tone.
        [Fact]
        public void LogScaleKeepsTheEndsAndRaisesTheMiddle()
        {
            // The background 0 is no tone of the stack: it stays 0, and 50 is the smallest tone.
            CFantomaSGI fanSaida = Pilha(4, 1, 1, (k, i, j) => new byte[] { 0, 50, 100, 255 }[j]).TransformaLogCT();
            Assert.Equal(0, fanSaida[0, 0, 0]);
            Assert.Equal(50, fanSaida[0, 0, 1]);
            Assert.Equal(255, fanSaida[0, 0, 3]);
            Assert.True(fanSaida[0, 0, 2] > 100);
        }

        // Polimento (CForm.PilhasImagens.cs): AjustaIdsApagandoExtremos_MC on a picture holding no pixel of the id stops after
        // width plus height tries and returns the picture unchanged.
        [Fact]
        public void AdjustingAnIdAbsentFromThePictureEnds()
        {
            CBitmap cbmp = Cinza(4, 4, (j, i) => 0);
            var tarefa = System.Threading.Tasks.Task.Run(() => cbmp.AjustaIdsApagandoExtremos_MC(255, 3));
            Assert.True(tarefa.Wait(TimeSpan.FromSeconds(20)));
            Assert.Equal(0, tarefa.Result[1, 1].R);
        }

        // CPID.RotateImage's Image overload turns the picture it is given.
        [Fact]
        public void RotatingAnImageKeepsItsPicture()
        {
            CBitmap cbmp = Cinza(3, 3, (j, i) => 200);
            using (Image saida = CPID.RotateImage(0, (Image)cbmp.Bmp))
                Assert.Equal(200, ((Bitmap)saida).GetPixel(saida.Width / 2, saida.Height / 2).R);
        }
    }
}
