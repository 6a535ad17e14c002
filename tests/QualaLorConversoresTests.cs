using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Threading;
using QualaLor;
using Xunit;

// WinForms under Mono sets up its X connection on the first thread that makes a form; forms made
// by test classes running side by side crash the test host, so the classes run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Types the values into a FormaCLF's boxes (hidden ones too) and runs its Calcular handler,
    /// as the user's click does before a caller reads the form. The form is not shown: showing a
    /// window from the test host crashes Mono in Pango's font setup under Xvfb.
    /// </summary>
    internal static class Fclf
    {
        public static FormaCLF Aplica(FormaCLF fclf, params string[] valores)
        {
            System.Windows.Forms.TextBox[] caixas = { fclf.textBoxColunas, fclf.textBoxLinhas, fclf.textBoxFatias };
            for (int n = 0; n < valores.Length; n++) caixas[n].Text = valores[n];
            typeof(FormaCLF).GetMethod("ButtonCalcular_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(fclf, new object[] { fclf.buttonCalcular, EventArgs.Empty });
            return fclf;
        }
    }

    /// <summary>
    /// The parsing and conversion rules of CConverteMistas and CConverteWF (decimal
    /// separator in any culture, list separators, saturation, ordering), through
    /// FormaCLF, CConverteWPF and CForm.
    /// </summary>
    public class QualaLorConversoresTests
    {
        [Theory]
        [InlineData("pt-BR")]
        [InlineData("en-US")]
        public void NumbersTypedWithCommaOrPointReadTheSameInAnyCulture(string cultura)
        {
            CultureInfo anterior = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo(cultura);
            try
            {
                // DIP's anisotropic diffusion item proposes "4,00" and "0,15"; the suite's files write '.'.
                FormaCLF fclf = Fclf.Aplica(new FormaCLF(null, new CSzs3D("Difusão", "K", "4,00")), "4,00", "0.15", "4,5 0.25 12");
                Assert.Equal(4.0, fclf.ToDouble(0));
                Assert.Equal(0.15, fclf.ToDouble(1));
                Assert.Equal(new[] { 4.5, 0.25, 12.0 }, fclf.ToArray1DR_TextBox(2));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = anterior;
            }
        }

        [Fact]
        public void IdListsSplitAtTheGivenSeparatorWithRunsOfSpacesCollapsed()
        {
            // CFantoma.AjusteVoxels.cs reads the ids of the symmetric organs as fclf.ToArray1DByte_TextBox(1, ',').
            FormaCLF fclf = Fclf.Aplica(new FormaCLF(null, new CSzs3D("Ids", "Id", "5")), "5,6,  7");
            Assert.Equal(new byte[] { 5, 6, 7 }, fclf.ToArray1DByte_TextBox(0, ','));
        }

        [Fact]
        public void ThreeLinearFunctionsSaturateOutsideTheGreyRange()
        {
            System.Windows.Point ini = new System.Windows.Point(50, 300), fim = new System.Windows.Point(200, -40);
            Assert.Equal(150, CConverteWPF.ToByte_3FuncoesLineares(ini, fim, 25));
            Assert.Equal(255, CConverteWPF.ToByte_3FuncoesLineares(ini, fim, 50));
            Assert.Equal(130, CConverteWPF.ToByte_3FuncoesLineares(ini, fim, 125));
            Assert.Equal(0, CConverteWPF.ToByte_3FuncoesLineares(ini, fim, 200));
        }

        [Fact]
        public void VertexCountsOfTheOrgansComeInDescendingOrder()
        {
            string strArquivo = Path.GetTempFileName();
            File.WriteAllLines(strArquivo, new[] { "g1", "v 0 0 0", "v 1 0 0", "g2", "v 0 0 0", "v 1 0 0", "v 2 0 0", "g3", "v 0 0 0" });
            try
            {
                using (CForm frm = new CForm())
                {
                    System.Drawing.Point[] contagens = frm.VoxelizacaoContagemDescrescenteVerticesTXT(' ', 3, "v", strArquivo);
                    Assert.Equal(new[] { new System.Drawing.Point(2, 3), new System.Drawing.Point(1, 2), new System.Drawing.Point(3, 1) }, contagens);
                }
            }
            finally
            {
                File.Delete(strArquivo);
            }
        }

        [Fact]
        public void RemovingTheLastPartLeavesNoTrailingSeparator()
        {
            using (CForm frm = new CForm())
                Assert.Equal("a;b", frm.ObtemPoligonos("a;b;c", ';', 2));
        }

        [Fact]
        public void EgsDataRowsKeepTissueThatTouchesTheFirstColumn()
        {
            // One slice of 2 rows x 3 columns on a 0 background: row 1 is 5 5 0, row 2 is 0 0 0.
            string strSgi = Path.Combine(Path.GetTempPath(), "QualaLorConversoresTestsEgs.sgi"), strData = Path.ChangeExtension(strSgi, ".data");
            CFantomaSGI sgi = new CFantomaSGI(1, 2, 3);
            sgi[0, 0, 0] = sgi[0, 0, 1] = 5;
            sgi.SalvaSGI(strSgi);
            try
            {
                CForm.ConverteSalvaArquivoEGSnrc(strSgi);
                string[] linhas = File.ReadAllText(strData).Split('\n');
                Assert.Equal("ROW NR:  1  FIRST PIXEL:  1  NUMBER OF AREAS:  1", linhas[1]);
                Assert.Equal("    2   5", linhas[2]);
            }
            finally
            {
                File.Delete(strSgi);
                File.Delete(strData);
            }
        }

        [Fact]
        public void ImageFormatsMapToTheirOwnEnumValue()
        {
            Assert.Equal(EnumImageFormat.png, CForm.ToEnumImageFormat(System.Drawing.Imaging.ImageFormat.Png));
            Assert.Equal(EnumImageFormat.png, CIO.ToEnumImageFormat(System.Drawing.Imaging.ImageFormat.Png));
            Assert.Equal(EnumImageFormat.bmp, CIO.ToEnumImageFormat(System.Drawing.Imaging.ImageFormat.Bmp));
            Assert.Equal(EnumImageFormat.jpg, CIO.ToEnumImageFormat(System.Drawing.Imaging.ImageFormat.Jpeg));
        }

        [Fact]
        public void MonteCarloSpellingsOfImageFormatsGiveTheirGdiFormat()
        {
            Assert.Equal(System.Drawing.Imaging.ImageFormat.Bmp, CConverte.ToImageFormat(EnumImageFormat.Bmp));
            Assert.Equal(System.Drawing.Imaging.ImageFormat.Tiff, CConverte.ToImageFormat(EnumImageFormat.TIF));
            Assert.Equal(System.Drawing.Imaging.ImageFormat.Png, CConverte.ToImageFormat(EnumImageFormat.eImageFormatPng));
        }
    }
}
