using System.Collections.Generic;
using System.IO;
using QualaLor;
using Xunit;

namespace Tests
{
    /// <summary>
    /// MCEsDataSid's MainWindow is a WPF Window, which Mono cannot load. These tests go through the QualaLor
    /// code its DATA/SID comparison rests on, with the window's arguments: the forward key search over a result
    /// file (.dat) and the statistics its Voxels and Dose buttons hand to the QualaLor windows.
    /// </summary>
    public class MCEsDataSidTests
    {
        private static CListString Arquivo(bool bComProstata)
        {
            var linhas = new List<string>
            {
                "SOURCE TYPE: PARALLEL BEAM AP",
                "ID ORGAN NAME VOXELS DENSITY MASS CC ERROR CV",
                "  1 EYES 1200 1.0300 0.0015 1.0000E+00 0.0010 1.25",
            };
            if (bComProstata) linhas.Add(" 24 PROSTATE 3000 1.0300 0.0170 3.0000E+00 0.0030 3.25");
            linhas.Add("114 WHOLE BODY AVERAGE 1500000 1.0400 73.2 8.0000E-01 0.0001 0.55");
            linhas.Add("THE EFFECTIVE DOSE/INAK (Sv/Gy) = 1.0000");
            string strArquivo = Path.GetTempFileName();
            File.WriteAllLines(strArquivo, linhas);
            try { return CListString.ToCListString_NaoNulas(strArquivo); }
            finally { File.Delete(strArquivo); }
        }

        [Fact]
        public void KeySearchMovesTheCursorAndAMissingProstateLeavesItForTheFemaleBranch()
        {
            foreach (bool bMasculino in new[] { true, false })
            {
                CListString data = Arquivo(bMasculino);
                int nLinhaAtual = 0;
                string strLinha = data.ObtemLinhaComChave(CStringMistas.cDoisPontos, "SOURCE TYPE", 0, ref nLinhaAtual);
                Assert.Equal(new[] { "PARALLEL", "AP" }, new[] { CStringMistas.Split(' ', strLinha)[2], CStringMistas.Split(' ', strLinha)[4] });

                // As in PreencheTabelaInfo_Dose: PROSTATE picks the male or female label, then BODY and EFFECTIVE follow.
                strLinha = data.ObtemLinhaComChave(CStringMistas.cEspacoBranco, "PROSTATE", 1, ref nLinhaAtual);
                Assert.Equal(bMasculino, CStringMistas.EStringNaoNulaENaoVazia(strLinha));
                Assert.Equal(bMasculino ? 3 : 0, nLinhaAtual);
                strLinha = data.ObtemLinhaComChave(CStringMistas.cEspacoBranco, "BODY", 2, ref nLinhaAtual);
                Assert.Equal(0.8, CConverteMistas.ToDouble(CStringMistas.Split(' ', strLinha)[7]), 10);
                strLinha = data.ObtemLinhaComChave(CStringMistas.cEspacoBranco, "EFFECTIVE", 1, ref nLinhaAtual);
                Assert.Equal("1.0000", CStringMistas.Split(' ', strLinha)[5]);
            }
        }

        [Fact]
        public void VoxelAndDoseWindowsGetTheCorrelationAndMeansOfTheTableColumns()
        {
            // dataGridOrgao10 rows: voxels DATA/SID in columns 3/4, CC in 6/7, CV in 8/9 (counted from 0).
            var tabela = new List<CLinha10>
            {
                new CLinha10 { Str04 = "1200", Str05 = "1195", Str07 = "1", Str08 = "1.01", Str09 = "1.25", Str10 = "1.5" },
                new CLinha10 { Str04 = "3000", Str05 = "3020", Str07 = "3", Str08 = "2.97", Str09 = "3.25", Str10 = "3.5" },
                new CLinha10 { Str04 = "2000", Str05 = "2010", Str07 = "2", Str08 = "2.04", Str09 = "0.5", Str10 = "1" },
            };
            Assert.Equal(0.999997, CPointCollection.ToCPointCollection(tabela, 3, 4).CorrelacaoLinear(), 6);
            Assert.Equal(0.999566, CPointCollection.ToCPointCollection(tabela, 6, 7).CorrelacaoLinear(), 6);
            System.Windows.Point medias = CPointCollection.ToCPointCollection(tabela, 8, 9).MediaXY();
            Assert.Equal(5.0 / 3, medias.X, 10);
            Assert.Equal(2.0, medias.Y, 10);
            Assert.Equal(10.0, CEstatistica.ErroRelativo(0.88, 0.8), 10);
        }
    }
}
