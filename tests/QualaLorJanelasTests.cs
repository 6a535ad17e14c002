/*
 * Each test drives one window's computation without showing it: it calls the window's private
 * click or mouse handlers by reflection, or reads its private fields, as the user's actions would.
 * The input is built small enough to check by hand: a CBitmap of a few pixels, a CFantomaSGI of a
 * few voxels, or a temporary file. The two helpers Aplica and Campo hold the reflection that
 * several tests share. Where a test writes files, it puts them under the temporary folder, and
 * some tests delete them in a finally block.
 */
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
    /// One test per window's computation, driven as its caller drives it (Planilha shown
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
            // Column 0 holds each row's label and columns 1 and 2 its X and Y, so the first row
            // gives the cut's location (10, 20) and the second its size (30, 40).
            var plh = new Planilha(null, new string[,] { { "Localização", "10", "20" }, { "Dimensões", "30", "40" } }, "Corte", new string[] { "", "X", "Y" });
            // Cell [0, 1] is the first row's X, so the edit changes 10 to 15, as a user typing in
            // the grid would.
            plh.Controls.OfType<DataGrid>().Single()[0, 1] = "15";
            Aplica(plh);
            Assert.True(plh.bCalcular);
            Assert.Equal(2, plh.listaSaida.Count);
            // The output rows carry the edited text, not the values the table was built with.
            Assert.Equal("15", ((CLinhaWF)plh.listaSaida[0])[1]);
            Assert.Equal(new Rectangle(15, 20, 30, 40), plh.retCorte);
        }

        [Fact]
        public void LogicalAndOrOfGreyLevels()
        {
            var cbmp1 = new CBitmap(1, 1); cbmp1[0, 0] = Color.FromArgb(12, 12, 12);
            var cbmp2 = new CBitmap(1, 1); cbmp2[0, 0] = Color.FromArgb(10, 10, 10);
            // 12 is 1100 and 10 is 1010 in binary, so AND gives 1000 = 8 and OR gives 1110 = 14.
            Assert.Equal(8, OperacoesLogicas.OperacaoLogica(EnumOperacoesLogicas.AND, cbmp1, cbmp2).ToByte(0, 0));
            Assert.Equal(14, OperacoesLogicas.OperacaoLogica(EnumOperacoesLogicas.OR, cbmp1, cbmp2).ToByte(0, 0));
        }

        [Fact]
        public void ProfileAlongARowAndHistogramCounts()
        {
            var cbmp = new CBitmap(3, 2);
            // Each column c takes grey 50 * c, the same in both rows, so columns 0, 1 and 2 read
            // 0, 50 and 100.
            for (int l = 0; l < 2; l++) for (int c = 0; c < 3; c++) cbmp[c, l] = Color.FromArgb(50 * c, 50 * c, 50 * c);
            CPointCollection perfil = PerfilTonsCinza.ObtemPerfis(cbmp, true, 1, false)[0];
            Assert.Equal(new double[] { 0, 50, 100 }, new double[] { perfil[0].Y, perfil[1].Y, perfil[2].Y });
            CPointCollection hist = Histogramas.ObtemHistograma(cbmp, true, true);
            // Two of the six pixels have grey 50, so the histogram's value at 50 is 2 / 6 = 1/3,
            // compared to six decimal places.
            Assert.Equal(1d / 3d, hist[50].Y, 6);
        }

        [Fact]
        public void BinaryToTextWritesTheValuesPerLine()
        {
            string strBin = Path.GetTempFileName(), strTxt = Path.GetTempFileName();
            // The output lists the five bytes after the leading 9, two values to a line and
            // tab-separated, with the odd value alone on the last line.
            File.WriteAllBytes(strBin, new byte[] { 9, 1, 2, 3, 4, 5 });
            Assert.Equal(5, ConvertBinaryTxt.Converte(strBin, strTxt, 0, 1, 2));
            Assert.Equal(new[] { "1\t2", "3\t4", "5" }, File.ReadAllLines(strTxt));
        }

        // FiltrosEspectrais, ideal low pass: the window's transfer function with radius 0.5 keeps
        // only F(0, 0), so every pixel of the 3x4 image framed in a 4x4 square takes the sum / 16.
        [Fact]
        public void IdealLowPassAroundTheCentredZeroFrequencyLeavesTheMeanOfTheFramedImage()
        {
            var cbmp = new CBitmap(4, 3);
            // Grey is 10 * (l + c). Over 3 rows and 4 columns, l + c sums to 4 * (0 + 1 + 2) + 3 *
            // (0 + 1 + 2 + 3) = 30, so the image sums to 300.
            for (int l = 0; l < 3; l++) for (int c = 0; c < 4; c++) cbmp[c, l] = Color.FromArgb(10 * (l + c), 10 * (l + c), 10 * (l + c));
            MatrixR mtr = FiltrosEspectrais.FiltraNoEspacoDasFrequencias(cbmp,
                (du, dv) => CMatematica.FuncaoFiltroPassaBaixaIdeal((float)System.Math.Sqrt(du * du + dv * dv), 0.5f), false);
            // The result keeps the image's 3 x 4 size even though the transform works on the 4 x 4
            // square.
            Assert.Equal(3, mtr.Rows);
            Assert.Equal(4, mtr.Cols);
            foreach (double v in mtr.ToArray1DR()) Assert.Equal(300d / 16d, v, 6);
        }

        // FiltrosHomomorficos with its proposed values (D0 30, γL 0.5, γH 2, c 1): a uniform image
        // has only F(0, 0), where H = γL, so 99 becomes exp(0.5 ln 100) - 1 = 9.
        [Fact]
        public void HomomorphicFilterScalesTheLogarithmAtTheZeroFrequencyByGammaL()
        {
            var cbmp = new CBitmap(4, 4);
            for (int l = 0; l < 4; l++) for (int c = 0; c < 4; c++) cbmp[c, l] = Color.FromArgb(99, 99, 99);
            MatrixR mtr = FiltrosEspectrais.FiltraNoEspacoDasFrequencias(cbmp,
                (du, dv) => CMatematica.FuncaoFiltroHomomorficoGaussiano((float)System.Math.Sqrt(du * du + dv * dv), 30f, 0.5f, 2f, 1f), true);
            // The comparison keeps 4 decimal places, which allows for the rounding of the
            // transforms and of exp and ln.
            foreach (double v in mtr.ToArray1DR()) Assert.Equal(9d, v, 4);
        }

        // PerfilTonsCinzaRGB: one curve for each of R, G and B along a column.
        [Fact]
        public void RgbProfileAlongAColumnGivesOneCurvePerComponent()
        {
            var cbmp = new CBitmap(2, 2);
            // Column 0 is left at its default and is not read. Only column 1, the one profiled,
            // gets colours.
            cbmp[1, 0] = Color.FromArgb(10, 20, 30);
            cbmp[1, 1] = Color.FromArgb(40, 50, 60);
            CPointCollection[] perfis = PerfilTonsCinza.ObtemPerfis(cbmp, false, 1, true);
            // The curves come in R, G, B order, and SelectMany lays out each curve's two rows in
            // turn, so the expected array reads R0, R1, G0, G1, B0, B1.
            Assert.Equal(new[] { 10.0, 40.0, 20.0, 50.0, 30.0, 60.0 }, perfis.SelectMany(p => new[] { p[0].Y, p[1].Y }).ToArray());
        }

        /// <summary>
        /// Reads a private instance field by name. A wrong name makes GetField return null, and the
        /// call then throws a NullReferenceException.
        /// </summary>
        private static T Campo<T>(object obj, string strNome) =>
            (T)obj.GetType().GetField(strNome, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(obj);

        // DIP's Adições item (Form1.ReamostragensCortes.cs): the six walls typed in AdicoesSGIXYZ (the dialog's
        // thickness 1 kept), then AbreECriaSGI(..).ColocaFantomaNumaCaixa_Axyz.
        [Fact]
        public void WallsTypedInAdicoesSGIXYZSurroundTheStack()
        {
            var adicoes = new AdicoesSGIXYZ(null);
            TextBox[] ids = Campo<TextBox[]>(adicoes, "vtTextBoxIds");
            // Ids 1 to 6 go into the six boxes in order, so each wall in the output shows which
            // box it came from.
            for (int i = 0; i < 6; i++) ids[i].Text = (i + 1).ToString();
            typeof(AdicoesSGIXYZ).GetMethod("ButtonCalcular_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(adicoes, new object[] { null, System.EventArgs.Empty });
            Assert.True(adicoes.bCalcular);

            var sgi = new CFantomaSGI(1, 2, 2);
            // n / 2 and n % 2 walk the rows and columns of the single slice, so all four voxels of
            // the 1 x 2 x 2 stack hold 9.
            for (int n = 0; n < 4; n++) sgi[0, n / 2, n % 2] = 9;
            CFantomaSGI saida = sgi.ColocaFantomaNumaCaixa_Axyz(adicoes);
            // A wall of thickness 1 on each side adds 2 to every axis: 1 slice becomes 3, and 2
            // rows or 2 columns become 4.
            Assert.Equal(new[] { 3, 4, 4 }, new[] { saida.Fatias, saida.Linhas, saida.Colunas });
            int[] Linha(int z, int y) => Enumerable.Range(0, 4).Select(x => (int)saida[z, y, x]).ToArray();
            Assert.Equal(new[] { 3, 3, 3, 3 }, Linha(1, 0));
            // In the middle slice, box 1 sits at column 0 and box 2 at the last column, with the
            // 9s of the stack between them.
            Assert.Equal(new[] { 1, 9, 9, 2 }, Linha(1, 1));
            Assert.Equal(new[] { 4, 4, 4, 4 }, Linha(1, 3));
            // Boxes 3 and 4 are the first and last rows, and boxes 5 and 6 the first and last
            // slices.
            Assert.Equal(new[] { 5, 5, 5, 5 }, Linha(0, 0));
            Assert.Equal(new[] { 6, 6, 6, 6 }, Linha(2, 0));
        }

        // CortarArea opened for the mouse: the drag from (5, 1) to (1, 3) over a 4x4 image gives
        // the rectangle clipped to the image, which its Cortar button hands to CForm.CortaAreaSalva.
        [Fact]
        public void RectangleDraggedInCortarAreaIsCutFromEachImage()
        {
            // A fresh folder for each run lets the Single() below find the one output file and
            // nothing left from an earlier run.
            string strPasta = Path.Combine(Path.GetTempPath(), "CortarArea_" + System.Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(strPasta);
            try
            {
                string strEntrada = Path.Combine(strPasta, "a.png");
                using (var bmp = new Bitmap(4, 4))
                {
                    // The red channel, 10 * column + row, names each source pixel, so the crop's
                    // position can be read back from its pixels.
                    for (int l = 0; l < 4; l++) for (int c = 0; c < 4; c++) bmp.SetPixel(c, l, Color.FromArgb(10 * c + l, 0, 0));
                    bmp.Save(strEntrada, System.Drawing.Imaging.ImageFormat.Png);
                    var janela = new CortarArea(true, null);
                    // The picture box gets its own copy, so disposing bmp at the end of the using
                    // block leaves the window's image alone.
                    Campo<PictureBox>(janela, "pictureBoxImagem").Image = new Bitmap(bmp);
                    foreach (var evento in new[] { ("PictureBoxImagem_MouseDown", 5, 1), ("PictureBoxImagem_MouseMove", 2, 2), ("PictureBoxImagem_MouseUp", 1, 3) })
                        typeof(CortarArea).GetMethod(evento.Item1, BindingFlags.NonPublic | BindingFlags.Instance)
                            .Invoke(janela, new object[] { null, new MouseEventArgs(MouseButtons.Left, 1, evento.Item2, evento.Item3, 0) });
                    var ret = (Rectangle)typeof(CortarArea).GetProperty("RetanguloCorte", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(janela);
                    // The drag runs right to left and starts at x = 5, past the 4-pixel width.
                    // Clipped to the image, x covers 1 to 4 and y covers 1 to 3, so the width is 3
                    // and the height 2.
                    Assert.Equal(new Rectangle(1, 1, 3, 2), ret);

                    janela.CortaAreaSalva(ret, new[] { strEntrada });
                }
                using (var cortada = new Bitmap(Directory.GetFiles(strPasta, "ImagemCortada_*").Single()))
                {
                    Assert.Equal(new Size(3, 2), cortada.Size);
                    // Crop pixel (0, 0) is source pixel (1, 1), so R = 11. Pixel (2, 1) below is
                    // source (3, 2), so R = 32.
                    Assert.Equal(10 * 1 + 1, cortada.GetPixel(0, 0).R);
                    Assert.Equal(10 * 3 + 2, cortada.GetPixel(2, 1).R);
                }
            }
            finally
            {
                // Recursive delete also removes the cut image written beside the input.
                Directory.Delete(strPasta, true);
            }
        }

        // TransformacoesRGB with "Componentes C, M, Y, K" checked: K = 255 - max and C, M, Y the
        // share of max each component lacks.
        [Fact]
        public void CmykComponentsOfTransformacoesRGB()
        {
            var janela = new TransformacoesRGB(null);
            Campo<RadioButton>(janela, "radioButtonCMYK").Checked = true;
            var cbmp = new CBitmap(2, 1);
            cbmp[0, 0] = Color.FromArgb(200, 150, 50);
            cbmp[1, 0] = Color.Black;
            // Reflection writes the method's out parameter back into args[1], which is where the
            // suffixes are read from.
            object[] args = { cbmp, null };
            var componentes = (CBitmap[])typeof(TransformacoesRGB).GetMethod("Transforma", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(janela, args);
            Assert.Equal(new[] { "_C", "_M", "_Y", "_K" }, (string[])args[1]);
            // For (200, 150, 50) the max is 200, so K = 255 - 200 = 55, C = 0, M = 50 / 200 * 255
            // = 63.75, rounded to 64, and Y = 150 / 200 * 255 = 191.25, rounded to 191.
            Assert.Equal(new[] { 0, 64, 191, 55 }, componentes.Select(c => (int)c[0, 0].R).ToArray());
            // A black pixel has max 0, so K is 255 and C, M and Y stay 0.
            Assert.Equal(new[] { 0, 0, 0, 255 }, componentes.Select(c => (int)c[1, 0].R).ToArray());
        }

        [Fact]
        public void PanelWindowStretchesTheWindowOntoTheGreyRange()
        {
            var lista = new List<ushort> { 900, 1000, 1100, 1200 };
            using (var painel = new ImagePanelControl())
            {
                painel.NewImage = true;
                // The pixels fill the 2 x 2 bitmap row by row: 900 and 1000 on row 0, 1100 and
                // 1200 on row 1.
                painel.SetParameters(ref lista, 2, 2, 200d, 1000d, true, null);
                Assert.Equal(new Size(2, 2), painel.bmp.Size);
                Assert.Equal(0, painel.bmp.GetPixel(0, 0).R);
                // The expected greys fit a window from 900 to 1100. 900 maps to 0, 1000 falls
                // midway at 127.5, shown as 128, and 1100 reaches 255.
                Assert.Equal(128, painel.bmp.GetPixel(1, 0).R);
                Assert.Equal(255, painel.bmp.GetPixel(0, 1).R);
            }
        }

        // VisualizarGRAFICO: a drag from (1, 1) that ends on the right and bottom edge of a 4x4
        // image, then the crop menu item, must not read past the bitmap.
        [Fact]
        public void CropOfADragEndingOnTheImageEdgeStaysInsideTheImage()
        {
            string strImagem = Path.Combine(Path.GetTempPath(), "VisualizarGRAFICO_4x4.png");
            using (var bmp = new Bitmap(4, 4)) bmp.Save(strImagem, System.Drawing.Imaging.ImageFormat.Png);
            using (var janela = new VisualizarGRAFICO(null, strImagem, EnumVisualBMP.TrueColor))
            {
                System.Action<string, object> chama = (strMetodo, arg) =>
                    typeof(VisualizarGRAFICO).GetMethod(strMetodo, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(janela, new[] { null, arg });
                chama("VisualizarGRAFICO_MouseDown", new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0));
                // The release at (4, 4) lies one past the last pixel index 3 of the 4 x 4 image.
                chama("VisualizarGRAFICOS_MouseUp", new MouseEventArgs(MouseButtons.Left, 1, 4, 4, 0));
                chama("MenuItemCortarRegiaoSelecionada_Click", System.EventArgs.Empty);
                // Right and Bottom are exclusive bounds, so values up to 4 keep the crop inside
                // the bitmap.
                Assert.True(janela.retCorte.Right <= 4 && janela.retCorte.Bottom <= 4);
            }
        }
    }
}
