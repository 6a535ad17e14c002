using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using QualaLor;
using Xunit;

namespace Tests
{
    /// <summary>
    /// DIP jobs run on the values their dialogs propose, through the QualaLor routine the
    /// handler (or the window it opens) calls. The dialogs are built as the handler builds them and applied
    /// without being shown.
    /// </summary>
    public class DIPJobsEntradaPadraoTests
    {
        private static CFantomaSGI Pilha(int colunas, int linhas, int fatias, params byte[] ids)
        {
            CFantomaSGI fan = new CFantomaSGI(fatias, linhas, colunas);
            for (int n = 0; n < ids.Length; n++)
                fan[n] = ids[n];
            return fan;
        }

        // Visualizações > Um Histograma, tags 31-34: FormasWF_RENVOTRA(bBMP, bComFundo, ..) opens Histogramas,
        // which counts the chosen image or SGI stack with ObtemHistograma.
        [Fact]
        public void HistogramCountsTheImageOrTheStackWithOrWithoutTheBackground()
        {
            CBitmap cbmp = new CBitmap(2, 2);
            int[] tons = { 0, 0, 37, 255 };
            for (int n = 0; n < 4; n++) cbmp[n % 2, n / 2] = Color.FromArgb(tons[n], tons[n], tons[n]);
            CPointCollection comFundo = Histogramas.ObtemHistograma(cbmp, true, false);
            Assert.Equal(new double[] { 2, 1, 1 }, new[] { comFundo[0].Y, comFundo[37].Y, comFundo[255].Y });
            Assert.Equal(new[] { "37 1", "255 1" }, Histogramas.ObtemHistograma(cbmp, false, false).Where(p => p.Y != 0).Select(p => p.X + " " + p.Y));

            CFantomaSGI fan = Pilha(2, 2, 2, 0, 0, 0, 5, 5, 7, 0, 0);
            Assert.Equal(new[] { "0 5", "5 2", "7 1" }, Histogramas.ObtemHistograma(fan, true, false).Select(p => p.X + " " + p.Y));
            Assert.Equal(new[] { "5 2", "7 1" }, Histogramas.ObtemHistograma(fan, false, false).Select(p => p.X + " " + p.Y));
        }

        // Fundamentos > Projeções, tags 0-3: AbreCriaSGIProcessaESalvaBMP shows FormaCLF(szs3_FclfLegLabelValor) and
        // VetorDados(szs3_VDLegValores0), then calls ProjecaoFrontalOULateral_FcVB; the first id of the list found
        // along each ray gives the pixel its system colour.
        [Fact]
        public void DefaultIdListOfTheProjectionIsReadAndProjected()
        {
            VetorDados vd = new VetorDados(null, new CSzs3D("Projeções", "34,8,12,14,26,27,36,40,60,75, 90,6,7,5,1"));
            typeof(VetorDados).GetMethod("ButtonCalcular_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(vd, new object[] { null, EventArgs.Empty });
            Assert.True(vd.bCalcular);
            Assert.Equal(new[] { 34, 8, 12, 14, 26, 27, 36, 40, 60, 75, 90, 6, 7, 5, 1 }, Enumerable.Range(0, vd.Length).Select(n => vd[n]));

            FormaCLF fclf = Fclf.Aplica(new FormaCLF(null, new CSzs3D("DIP", "Id para Ossos com ids > 100:", "200")));
            CFantomaSGI fan = Pilha(2, 2, 1, 0, 8, 8, 34);
            CBitmap cbmp = CForm.ProjecaoFrontalOULateral_FcVB(EnumProjecaoDeImagem.FrontalFundo0, fclf, vd, fan);
            VtCores cores = RgbColor.TabelaCoresSistema();
            Assert.Equal(cores[8].ToArgb(), cbmp[0, 0].ToArgb());
            Assert.Equal(cores[34].ToArgb(), cbmp[1, 0].ToArgb());
        }

        // Fundamentos > Cortes, tag 8: ProcessaESalvaSGI shows VetorDados(szs3_FclfLegLabelValor), three texts with the
        // label and the proposed list "0", and hands it to ApagaListaDeFatias.
        [Fact]
        public void SliceListOfTheLabelledDialogDeletesTheSlices()
        {
            VetorDados vd = new VetorDados(null, new CSzs3D("DIP", "Fatias a Serem Apagadas (Indexadas de 0):", "0"));
            typeof(VetorDados).GetMethod("ButtonCalcular_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(vd, new object[] { null, EventArgs.Empty });
            Assert.True(vd.bCalcular);
            CFantomaSGI fan = Pilha(1, 1, 3, 4, 5, 6).ApagaListaDeFatias(vd);
            Assert.Equal(new byte[] { 5, 6 }, new[] { fan[0], fan[1] });
        }

        // Domínio Espacial > Ruídos, tags 1, 2, 5 and 6: ProcessaESalvaBMP builds the two-field form ("Média:",
        // "Desvio-Padrão:" and the item's two values, the third box hidden and empty) and calls
        // RuidoErlang/Gauss/Rayleigh/Uniforme_FclfSzf, which first read CConverte.ToSizeF(fclf, 1, 2). Those
        // routines draw with CGNA and the three-row FormaCLF constructor sits among Point3D overloads, neither
        // of which Mono binds, so the values are typed into the first two boxes of a single-row form.
        [Fact]
        public void TwoFieldNoisesReadTheirMeanAndDeviation()
        {
            FormaCLF fclf = Fclf.Aplica(new FormaCLF(null, new CSzs3D("Adição de DIP", "Média:", "128")), "128", "30");
            Assert.Equal(new SizeF(128, 30), CConverte.ToSizeF(fclf, 1, 2));
        }

        // Fundamentos > Reamostragens, tag 2 ("Planares sem Deformação: SGI --> SGI"): ProcessaESalvaSGI asks for the
        // dimension, then the value (proposed 256), and calls ReamostragemXYZ_Fclf(XYSemDeformacaoX, dimensão, fclf).
        // Point3D is WPF, so this runs where WPF is.
        [WpfFact]
        public void PlanarResamplingScalesColumnsAndRowsByTheValueOverTheChosenDimension()
        {
            CFantomaSGI fan = Pilha(4, 2, 3);
            FormaCLF fclfLinhas = Fclf.Aplica(new FormaCLF(null, new CSzs3D("DIP", "Nova Dimensão (Linhas):", "256")), "4");
            CFantomaSGI fanLinhas = fan.ReamostragemXYZ_Fclf(EnumTipoReamostragem.XYSemDeformacaoX, EnumNomesDimensoesFantoma.Linhas, fclfLinhas);
            Assert.Equal(new[] { 8, 4, 3 }, new[] { fanLinhas.Colunas, fanLinhas.Linhas, fanLinhas.Fatias });
            FormaCLF fclfColunas = Fclf.Aplica(new FormaCLF(null, new CSzs3D("DIP", "Nova Dimensão (Colunas):", "256")), "2");
            CFantomaSGI fanColunas = fan.ReamostragemXYZ_Fclf(EnumTipoReamostragem.XYSemDeformacaoX, EnumNomesDimensoesFantoma.Colunas, fclfColunas);
            Assert.Equal(new[] { 2, 1, 3 }, new[] { fanColunas.Colunas, fanColunas.Linhas, fanColunas.Fatias });
        }

        // Quantização, tag 1 (slice by slice): ProcessaESalvaSGI reads the proposed "8" tones and calls
        // Quantizacao_Fclf(false, fclf); each slice is stretched over its own range, its top tone takes the top level.
        [Fact]
        public void EachSliceIsStretchedOverItsOwnRangeBeforeQuantizing()
        {
            CFantomaSGI fan = Pilha(4, 1, 2, 10, 20, 30, 40, 100, 120, 140, 160);
            CFantomaSGI fanSaida = fan.Quantizacao_Fclf(false, Fclf.Aplica(new FormaCLF(null, new CSzs3D("DIP", "Nº de Tons de Cinza na Saída:", "8")), "8"));
            Assert.Equal(new byte[] { 0, 79, 175, 255, 0, 79, 175, 255 }, Enumerable.Range(0, fanSaida.NVoxels).Select(n => fanSaida[n]));
        }

        // Quantizações, tag 0: Quantizacao_FclfR with 2 tones on an image whose greys run 100..200 splits that
        // range at 150, so 140 falls in the lower interval.
        [Fact]
        public void QuantizationComparesTheTonesWithTheImageRange()
        {
            CBitmap cbmp = new CBitmap(3, 1);
            int[] tons = { 100, 140, 200 };
            for (int n = 0; n < 3; n++) cbmp[n, 0] = Color.FromArgb(tons[n], tons[n], tons[n]);
            FormaCLF fclf = Fclf.Aplica(new FormaCLF(null, new CSzs3D("DIP", "Nº de Tons de Cinza na Saída:", "8")), "2");
            CBitmap cbmpSaida = cbmp.Quantizacao_FclfR(fclf);
            Assert.Equal(new[] { 100, 100, 200 }, Enumerable.Range(0, 3).Select(n => (int)cbmpSaida[n, 0].R));
        }
    }
}
