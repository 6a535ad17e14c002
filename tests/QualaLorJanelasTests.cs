using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using QualaLor;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Issue 8: one test per window's computation, driven as its caller drives it (Planilha shown
    /// and applied; the other windows through the routine their Calcular button runs).
    /// </summary>
    public class QualaLorJanelasTests
    {
        // What the user's click on the table's apply button runs (the window is not shown: see Fclf).
        private static void Aplica(Planilha plh) =>
            typeof(Planilha).GetMethod("ButtonCalcular_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(plh, new object[] { null, System.EventArgs.Empty });

        [Fact]
        public void PlanilhaReturnsTheEditedRowsAndTheCutRectangle()
        {
            var plh = new Planilha((Icon)null, new string[,] { { "Localização", "10", "20" }, { "Dimensões", "30", "40" } }, "Corte", new string[] { "", "X", "Y" });
            plh.Controls.OfType<DataGrid>().Single()[0, 1] = "15";
            Aplica(plh);
            Assert.True(plh.bCalcular);
            Assert.Equal(2, plh.listaSaida.Count);
            Assert.Equal("15", ((CLinhaWF)plh.listaSaida[0])[1]);
            Assert.Equal(new Rectangle(15, 20, 30, 40), plh.retCorte);
        }

        [Fact]
        public void LogicalAndOrOfGreyLevels()
        {
            var cbmp1 = new CBitmap(1, 1); cbmp1[0, 0] = Color.FromArgb(12, 12, 12);
            var cbmp2 = new CBitmap(1, 1); cbmp2[0, 0] = Color.FromArgb(10, 10, 10);
            Assert.Equal(8, OperacoesLogicas.OperacaoLogica(EnumOperacoesLogicas.AND, cbmp1, cbmp2).ToByte(0, 0));
            Assert.Equal(14, OperacoesLogicas.OperacaoLogica(EnumOperacoesLogicas.OR, cbmp1, cbmp2).ToByte(0, 0));
        }

        [Fact]
        public void ProfileAlongARowAndHistogramCounts()
        {
            var cbmp = new CBitmap(3, 2);
            for (int l = 0; l < 2; l++) for (int c = 0; c < 3; c++) cbmp[c, l] = Color.FromArgb(50 * c, 50 * c, 50 * c);
            CPointCollection perfil = PerfilTonsCinza.ObtemPerfis(cbmp, true, 1, false)[0];
            Assert.Equal(new double[] { 0, 50, 100 }, new double[] { perfil[0].Y, perfil[1].Y, perfil[2].Y });
            CPointCollection hist = Histogramas.ObtemHistograma(cbmp, true, false, true);
            Assert.Equal(1d / 3d, hist[50].Y, 6);
        }

        [Fact]
        public void BinaryToTextWritesTheValuesPerLine()
        {
            string strBin = Path.GetTempFileName(), strTxt = Path.GetTempFileName();
            File.WriteAllBytes(strBin, new byte[] { 9, 1, 2, 3, 4, 5 });
            Assert.Equal(5, ConvertBinaryTxt.Converte(strBin, strTxt, 0, 1, 2));
            Assert.Equal(new[] { "1\t2", "3\t4", "5" }, File.ReadAllLines(strTxt));
        }

        [Fact]
        public void AllPassFrequencyFilterGivesBackTheImage()
        {
            var cbmp = new CBitmap(4, 4);
            for (int l = 0; l < 4; l++) for (int c = 0; c < 4; c++) cbmp[c, l] = Color.FromArgb(10 * (l + c), 10 * (l + c), 10 * (l + c));
            MatrixR mtr = FiltrosEspectrais.FiltraNoEspacoDasFrequencias(cbmp, (du, dv) => 1d, false);
            Assert.Equal(30d, mtr[1, 2], 6);
        }

        [Fact]
        public void PanelWindowStretchesTheWindowOntoTheGreyRange()
        {
            var lista = new List<ushort> { 900, 1000, 1100, 1200 };
            using (var painel = new ImagePanelControl())
            {
                painel.NewImage = true;
                painel.SetParameters(ref lista, 2, 2, 200d, 1000d, true, null);
                Assert.Equal(new Size(2, 2), painel.bmp.Size);
                Assert.Equal(0, painel.bmp.GetPixel(0, 0).R);
                Assert.Equal(128, painel.bmp.GetPixel(1, 0).R);
                Assert.Equal(255, painel.bmp.GetPixel(0, 1).R);
            }
        }
    }
}
