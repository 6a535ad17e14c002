using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using QualaLor;
using Xunit;

namespace Tests
{
    /// <summary>
    /// 005_MCEsDataSid compares a DATA and a SID result file (.dat). Its MainWindow is a WPF Window, which
    /// Mono cannot load, so these tests follow the parsing through the QualaLor calls the window makes, in
    /// its order and with its arguments (MainWindow.xaml.cs: ObtemDadosEntradaOrganizados and
    /// PreencheTabelaPrincipal for the organ table, PreencheTabelaInfo for the info table,
    /// PreencheTabelaInfo_Dose for the dose table, ButtonVoxels_Click and PreencheTabelaFuncoesDeErro_Dose
    /// for the statistics handed to the QualaLor windows). The two files are written here in the layout
    /// those methods read.
    /// </summary>
    public class MCEsDataSidTests : IDisposable
    {
        private readonly string strPasta;

        // Id, English name (as in the file) and Portuguese name, a subset of the window's table in its order.
        private static readonly string[][] tabelaOrgaos =
        {
            new[] { "1", "EYES", "Olhos" },
            new[] { "2", "ADRENALS", "Glândulas Adrenais" },
            new[] { "24", "PROSTATE", "Próstata" },
            new[] { "114", "WHOLE BODY AVERAGE", "Média do Corpo Inteiro" },
        };

        public MCEsDataSidTests()
        {
            strPasta = Path.Combine(Path.GetTempPath(), "MCEsDataSidTests_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(strPasta);
        }

        public void Dispose()
        {
            try { Directory.Delete(strPasta, true); } catch (IOException) { }
        }

        /// <summary>
        /// One result file. DATA and SID differ in their numbers and in the NUMBER OF INCIDENT PARTICLES line
        /// (DATA: simulated/ fluence; SID: fluence at token 5, electron cutoff at 7, photon cutoff at 10).
        /// Without PROSTATE the organ table has no prostate line (female phantom).
        /// </summary>
        private string EscreveArquivo(string strNome, bool bSid, bool bComProstata)
        {
            var linhas = new List<string>
            {
                bSid ? "EGSnrc MASH RESULTS (SID)" : "EGSnrc MASH RESULTS (DATA)",
                "VOXEL EDGE MAIN PHANTOM (cm): 0.1200 cm",
                "VOXEL EDGE MICRO-CT (cm): 0.0060 cm",
                "DATE 03-05-2016 AT 10:30:36",
                "",
                "RUN ON NODE 01 OF 08",
                bSid ? "ENDED 04-05-2016 AT 01:00:00" : "ENDED 03-05-2016 AT 14:15:00",
                "SOURCE TYPE: ISOTROPIC SOURCE 4PI",
                "MAXIMUM INCIDENT PARTICLE ENERGY: 1000.0 keV PARTICLE TYPE: PHOTON NUMBER OF MEDIA: 23",
                "CELLULARITY FLUENCE WEIGHTS: RIBS=0.70 SPINE=0.70 LONG=0.25 PELVIS=0.48 CRANIUM=0.38",
                bSid ? "AIR-KERMA/FLUENCE: 1.2500E-12 Gy*m2" : "AIR-KERMA/FLUENCE: 1.2000E-12 Gy*m2",
                bSid ? "NUMBER OF INCIDENT PARTICLES: 100000000/ 99400000 ECUT: 521 keV PCUT: 10 keV"
                     : "NUMBER OF INCIDENT PARTICLES: 100000000/ 99500000 IN THE FLUENCE FIELD",
                "ID ORGAN NAME VOXELS DENSITY MASS CC ERROR CV",
                bSid ? "  1 EYES 1195 1.0300 0.0015 1.0100E+00 0.0010 1.50" : "  1 EYES 1200 1.0300 0.0015 1.0000E+00 0.0010 1.25",
                bSid ? "  2 ADRENALS 2010 1.0300 0.0140 2.0400E+00 0.0020 2.50" : "  2 ADRENALS 2000 1.0300 0.0140 2.0000E+00 0.0020 2.25",
            };
            if (bComProstata)
                linhas.Add(bSid ? " 24 PROSTATE 3020 1.0300 0.0170 2.9700E+00 0.0030 3.50" : " 24 PROSTATE 3000 1.0300 0.0170 3.0000E+00 0.0030 3.25");
            linhas.Add(bSid ? "114 WHOLE BODY AVERAGE 1499000 1.0400 73.2 8.8000E-01 0.0001 0.45" : "114 WHOLE BODY AVERAGE 1500000 1.0400 73.2 8.0000E-01 0.0001 0.55");
            linhas.Add(bSid ? "THE EFFECTIVE DOSE/INAK (Sv/Gy) = 1.1000" : "THE EFFECTIVE DOSE/INAK (Sv/Gy) = 1.0000");
            linhas.Add(bSid ? "RISK OF INCIDENCE (RIC): 12.600 CASES/1E5/mGy" : "RISK OF INCIDENCE (RIC): 12.000 CASES/1E5/mGy");
            linhas.Add(bSid ? "RISK OF MORTALITY (RMC): 7.000 CASES/1E5/mGy" : "RISK OF MORTALITY (RMC): 8.000 CASES/1E5/mGy");

            string strArquivo = Path.Combine(strPasta, strNome);
            File.WriteAllLines(strArquivo, linhas);
            return strArquivo;
        }

        private CListString LeArquivo(string strNome, bool bSid, bool bComProstata)
            => CListString.ToCListString_NaoNulas(EscreveArquivo(strNome, bSid, bComProstata));

        /// <summary>
        /// ObtemDadosEntradaOrganizados: (id, Portuguese name, voxels, density, CC, CV) per table row, in table order.
        /// </summary>
        private static List<Tuple<int, string, int, double, double, double>> OrganizaOrgaos(CListString listaDadosEntrada, string[][] tabela)
        {
            var saida = new List<Tuple<int, string, int, double, double, double>>();
            int nLinha = 0, nR = 0;
            while (nR < tabela.Length)
            {
                string strLinha = listaDadosEntrada[nLinha++];
                if (CStringMistas.EStringNaoNulaENaoVazia(strLinha) && strLinha.Contains(tabela[nR][1]))
                {
                    string[] aStr = CStringMistas.Split(CStringMistas.cEspacoBranco, strLinha);
                    if (aStr[0].Equals(tabela[nR][0]))
                    {
                        int nColuna = 2;
                        string strColuna = aStr[nColuna];
                        while (!CStringMistas.EStringNumerica(strColuna))
                            strColuna = aStr[++nColuna];
                        int nVoxels = CConverteMistas.ToInt(strColuna);
                        double dDens = CConverteMistas.ToDouble(aStr[++nColuna], 4);
                        nColuna += 2;
                        double dCC = CConverteMistas.ToDouble(aStr[nColuna]);
                        nColuna += 2;
                        double dCV = CConverteMistas.ToDouble(aStr[nColuna]);
                        saida.Add(Tuple.Create(CConverteMistas.ToInt(aStr[0]), tabela[nR][2], nVoxels, dDens, dCC, dCV));
                        nR++;
                    }
                }
            }
            return saida;
        }

        /// <summary>
        /// PreencheTabelaPrincipal: DATA and SID rows paired by index into the ten columns of dataGridOrgao10.
        /// </summary>
        private static List<CLinha10> PreencheTabelaPrincipal(List<Tuple<int, string, int, double, double, double>> data,
            List<Tuple<int, string, int, double, double, double>> sid)
        {
            var lista = new List<CLinha10>();
            for (int i = 0; i < data.Count; i++)
                lista.Add(new CLinha10
                {
                    Str01 = CStringMistas.ToString(data[i].Item1),
                    Str02 = data[i].Item2,
                    Str03 = CStringMistas.ToString_Fn(data[i].Item4, 4),
                    Str04 = CStringMistas.ToString(data[i].Item3),
                    Str05 = CStringMistas.ToString(sid[i].Item3),
                    Str06 = CStringMistas.ToString(data[i].Item3 - sid[i].Item3),
                    Str07 = CStringMistas.ToString_Fn(data[i].Item5, 5),
                    Str08 = CStringMistas.ToString_Fn(sid[i].Item5, 5),
                    Str09 = CStringMistas.ToString_Fn(data[i].Item6, 2),
                    Str10 = CStringMistas.ToString_Fn(sid[i].Item6, 2)
                });
            return lista;
        }

        /// <summary>
        /// PreencheTabelaInfo_Dose, with the PROSTATE search as mended: the key is looked up only when some
        /// line from the cursor on holds it.
        /// </summary>
        private static List<CLinha4> PreencheTabelaInfo_Dose(CListString listaStrData, CListString listaStrSid)
        {
            var lista = new List<CLinha4>();
            int nLinhaAtual = 0;
            listaStrData.ObtemLinhaComChave(CStringMistas.cDoisPontos, "SOURCE TYPE", 0, ref nLinhaAtual);
            listaStrData.ObtemLinhaComChave(CStringMistas.cDoisPontos, "MAXIMUM INCIDENT PARTICLE ENERGY", 0, ref nLinhaAtual);
            lista.Add(Linha4("INAK", listaStrData, listaStrSid, CStringMistas.cDoisPontos, "AIR-KERMA", 0, 1, ref nLinhaAtual));
            lista.Add(Linha4("Fluência", listaStrData, listaStrSid, CStringMistas.cDoisPontos, "NUMBER OF INCIDENT PARTICLES", 0, 5, ref nLinhaAtual));

            string strKey = "PROSTATE";
            string strLinha = listaStrData.FindIndex(nLinhaAtual, s => s.Contains(strKey)) < 0 ? null : listaStrData.ObtemLinhaComChave(CStringMistas.cEspacoBranco, strKey, 1, ref nLinhaAtual);
            string strTexto = CStringMistas.EStringNaoNulaENaoVazia(strLinha) ? "E Masculina (Sv/Gy)" : "E Feminina (Sv/Gy)";

            lista.Add(Linha4("CC Médio de Corpo Inteiro (Gy/Gy)", listaStrData, listaStrSid, CStringMistas.cEspacoBranco, "BODY", 2, 7, ref nLinhaAtual));
            lista.Add(Linha4(strTexto, listaStrData, listaStrSid, CStringMistas.cEspacoBranco, "EFFECTIVE", 1, 5, ref nLinhaAtual));
            lista.Add(Linha4("RIC", listaStrData, listaStrSid, CStringMistas.cEspacoBranco, "RISK", 0, 4, ref nLinhaAtual));
            ++nLinhaAtual;
            lista.Add(Linha4("RMC", listaStrData, listaStrSid, CStringMistas.cEspacoBranco, "RISK", 0, 4, ref nLinhaAtual));
            return lista;
        }

        /// <summary>
        /// One dose row as the window builds it: the key in DATA, then in SID from DATA's cursor, the value at
        /// token nPos of the space split with '.' written as ',', and ErroRelativo(SID, DATA).
        /// </summary>
        private static CLinha4 Linha4(string strRotulo, CListString listaStrData, CListString listaStrSid,
            char cSeparador, string strKey, int posicaoChave0, int nPos, ref int nLinhaAtual)
        {
            string strLinha = listaStrData.ObtemLinhaComChave(cSeparador, strKey, posicaoChave0, ref nLinhaAtual);
            string strData = CStringMistas.Split(CStringMistas.cEspacoBranco, strLinha)[nPos].Replace(CStringMistas.cPonto, CStringMistas.cVirgula);
            strLinha = listaStrSid.ObtemLinhaComChave(cSeparador, strKey, posicaoChave0, ref nLinhaAtual);
            string strSid = CStringMistas.Split(CStringMistas.cEspacoBranco, strLinha)[nPos].Replace(CStringMistas.cPonto, CStringMistas.cVirgula);
            double dMCE = CEstatistica.ErroRelativo(CConverteMistas.ToDouble(strSid), CConverteMistas.ToDouble(strData));
            return new CLinha4(strRotulo, strData, strSid, CStringMistas.ToString_Fn(dMCE, 4));
        }

        private static double Pearson(double[] x, double[] y)
        {
            double mx = x.Average(), my = y.Average();
            double sxy = 0, sxx = 0, syy = 0;
            for (int i = 0; i < x.Length; i++)
            {
                sxy += (x[i] - mx) * (y[i] - my);
                sxx += (x[i] - mx) * (x[i] - mx);
                syy += (y[i] - my) * (y[i] - my);
            }
            return sxy / Math.Sqrt(sxx * syy);
        }

        [Fact]
        public void TabelaDeOrgaosDataSidEEstatisticasDasJanelas()
        {
            CListString data = LeArquivo("data.dat", false, true);
            CListString sid = LeArquivo("sid.dat", true, true);
            // The blank line after DATE is dropped, so line numbers count only non-empty lines.
            Assert.Equal(19, data.Count);

            List<CLinha10> tabela = PreencheTabelaPrincipal(OrganizaOrgaos(data, tabelaOrgaos), OrganizaOrgaos(sid, tabelaOrgaos));

            Assert.Equal(4, tabela.Count);
            Assert.Equal(new[] { "1", "2", "24", "114" }, tabela.Select(l => l.Str01));
            Assert.Equal(new[] { "Olhos", "Glândulas Adrenais", "Próstata", "Média do Corpo Inteiro" }, tabela.Select(l => l.Str02));
            // Multi-word names: the voxel count is the first numeric field after the name.
            CLinha10 corpo = tabela[3];
            Assert.Equal(1.04, CConverteMistas.ToDouble(corpo.Str03), 6);
            Assert.Equal("1500000", corpo.Str04);
            Assert.Equal("1499000", corpo.Str05);
            Assert.Equal("1000", corpo.Str06);
            Assert.Equal(0.8, CConverteMistas.ToDouble(corpo.Str07), 6);
            Assert.Equal(0.88, CConverteMistas.ToDouble(corpo.Str08), 6);
            Assert.Equal(0.55, CConverteMistas.ToDouble(corpo.Str09), 6);
            Assert.Equal(0.45, CConverteMistas.ToDouble(corpo.Str10), 6);
            // DATA minus SID, negative when SID counts more.
            Assert.Equal(new[] { "5", "-10", "-20", "1000" }, tabela.Select(l => l.Str06));
            Assert.Equal(3.0, CConverteMistas.ToDouble(tabela[2].Str07), 6);
            Assert.Equal(2.97, CConverteMistas.ToDouble(tabela[2].Str08), 6);

            // Voxels window: Pearson r of voxels DATA (column 3) vs SID (column 4) over all rows.
            double rVoxels = CPointCollection.ToCPointCollection(tabela, 3, 4).CorrelacaoLinear();
            Assert.Equal(Pearson(new double[] { 1200, 2000, 3000, 1500000 }, new double[] { 1195, 2010, 3020, 1499000 }), rVoxels, 12);
            // Dose window: r of the CCs (6/7) and the mean CVs (8/9) of DATA in X and SID in Y.
            double rCC = CPointCollection.ToCPointCollection(tabela, 6, 7).CorrelacaoLinear();
            Assert.Equal(Pearson(new[] { 1.0, 2.0, 3.0, 0.8 }, new[] { 1.01, 2.04, 2.97, 0.88 }), rCC, 10);
            System.Windows.Point medias = CPointCollection.ToCPointCollection(tabela, 8, 9).MediaXY();
            Assert.Equal((1.25 + 2.25 + 3.25 + 0.55) / 4, medias.X, 10);
            Assert.Equal((1.50 + 2.50 + 3.50 + 0.45) / 4, medias.Y, 10);
        }

        [Fact]
        public void TabelaDeInformacoesDataSid()
        {
            CListString data = LeArquivo("data.dat", false, true);
            CListString sid = LeArquivo("sid.dat", true, true);

            // Two VOXEL lines: the edge is the first space token after ':'.
            int nLinhaAtual = 0;
            string strLinha = data.ObtemLinhaComChave(CStringMistas.cDoisPontos, "VOXEL", 0, ref nLinhaAtual);
            Assert.Equal(1, nLinhaAtual);
            Assert.Equal(0.12, CConverteMistas.ToDouble(CStringMistas.Split(CStringMistas.cEspacoBranco, CStringMistas.Split(CStringMistas.cDoisPontos, strLinha)[1])[0]), 6);
            ++nLinhaAtual;
            strLinha = data.ObtemLinhaComChave(CStringMistas.cDoisPontos, "VOXEL", 0, ref nLinhaAtual);
            Assert.Equal(0.006, CConverteMistas.ToDouble(CStringMistas.Split(CStringMistas.cEspacoBranco, CStringMistas.Split(CStringMistas.cDoisPontos, strLinha)[1])[0]), 6);

            // DATE, with the end two lines later; the SID times are read at the same line numbers.
            strLinha = data.ObtemLinhaComChave(CStringMistas.cDoisPontos, "DATE", 0, ref nLinhaAtual);
            nLinhaAtual += 2;
            string[] inicio = CStringMistas.Split(CStringMistas.cEspacoBranco, strLinha);
            string[] fim = CStringMistas.Split(CStringMistas.cEspacoBranco, data[nLinhaAtual]);
            Assert.Equal(new[] { "03-05-2016", "10:30:36" }, new[] { inicio[1], inicio[3] });
            Assert.Equal(new[] { "03-05-2016", "14:15:00" }, new[] { fim[1], fim[3] });
            Assert.Equal("ENDED 04-05-2016 AT 01:00:00", sid[nLinhaAtual]);
            Assert.StartsWith("DATE ", sid[nLinhaAtual - 2]);

            // SOURCE TYPE: tokens 2 and 4 give type and projection.
            strLinha = data.ObtemLinhaComChave(CStringMistas.cDoisPontos, "SOURCE TYPE", 0, ref nLinhaAtual);
            string[] fonte = CStringMistas.Split(CStringMistas.cEspacoBranco, strLinha);
            Assert.Equal(new[] { "ISOTROPIC", "4PI" }, new[] { fonte[2], fonte[4] });

            // E0, particle type and number of media from the ':' fields 1, 2 and 3.
            strLinha = data.ObtemLinhaComChave(CStringMistas.cDoisPontos, "MAXIMUM INCIDENT PARTICLE ENERGY", 0, ref nLinhaAtual);
            string[] campos = CStringMistas.Split(CStringMistas.cDoisPontos, strLinha);
            Assert.Equal(1000.0, CConverteMistas.ToDouble(CStringMistas.Split(CStringMistas.cEspacoBranco, campos[1])[0]));
            Assert.Equal("PHOTON", CStringMistas.Split(CStringMistas.cEspacoBranco, campos[2])[0]);
            Assert.Equal("23", CStringMistas.StrRemoveEspacosEmBranco(campos[3]));

            // FLUENCE (token 1): five cellularity weights after ':' and '='.
            strLinha = data.ObtemLinhaComChave(CStringMistas.cEspacoBranco, "FLUENCE", 1, ref nLinhaAtual);
            string[] pesos = CStringMistas.Split(CStringMistas.cIgual, CStringMistas.Split(CStringMistas.cDoisPontos, strLinha)[1]);
            double[] adPesos = new double[5];
            for (int i = 0; i < 4; i++)
                adPesos[i] = CConverteMistas.ToDouble(CStringMistas.Split(CStringMistas.cEspacoBranco, pesos[1 + i])[0]);
            adPesos[4] = CConverteMistas.ToDouble(pesos[5]);
            Assert.Equal(new[] { 0.70, 0.70, 0.25, 0.48, 0.38 }, adPesos);

            // AIR-KERMA in DATA, then in SID from DATA's cursor.
            strLinha = data.ObtemLinhaComChave(CStringMistas.cDoisPontos, "AIR-KERMA", 0, ref nLinhaAtual);
            Assert.Equal("1,2000E-12", CStringMistas.Split(CStringMistas.cEspacoBranco, strLinha)[1].Replace(CStringMistas.cPonto, CStringMistas.cVirgula));
            strLinha = sid.ObtemLinhaComChave(CStringMistas.cDoisPontos, "AIR-KERMA", 0, ref nLinhaAtual);
            Assert.Equal("1,2500E-12", CStringMistas.Split(CStringMistas.cEspacoBranco, strLinha)[1].Replace(CStringMistas.cPonto, CStringMistas.cVirgula));

            // NUMBER OF INCIDENT PARTICLES: DATA split at '/', SID tokens 5, 7 and 10.
            strLinha = data.ObtemLinhaComChave(CStringMistas.cDoisPontos, "NUMBER OF INCIDENT PARTICLES", 0, ref nLinhaAtual);
            string[] aStr = CStringMistas.Split(CStringMistas.cBarraInclinadaDireita, CStringMistas.Split(CStringMistas.cDoisPontos, strLinha)[1]);
            Assert.Equal("100000000", aStr[0]);
            Assert.Equal("99500000", CStringMistas.Split(CStringMistas.cEspacoBranco, aStr[1])[0]);
            strLinha = sid.ObtemLinhaComChave(CStringMistas.cDoisPontos, "NUMBER OF INCIDENT PARTICLES", 0, ref nLinhaAtual);
            aStr = CStringMistas.Split(CStringMistas.cEspacoBranco, strLinha);
            Assert.Equal("99400000", aStr[5]);
            Assert.Equal(521, CConverteMistas.ToInt(aStr[7]));
            Assert.Equal(10, CConverteMistas.ToInt(aStr[10]));
        }

        [Fact]
        public void TabelaDeDoseFantomaMasculino()
        {
            List<CLinha4> dose = PreencheTabelaInfo_Dose(LeArquivo("data.dat", false, true), LeArquivo("sid.dat", true, true));

            Assert.Equal(new[] { "INAK", "Fluência", "CC Médio de Corpo Inteiro (Gy/Gy)", "E Masculina (Sv/Gy)", "RIC", "RMC" }, dose.Select(l => l.Str1));
            Assert.Equal(new[] { "1,2000E-12", "99500000", "8,0000E-01", "1,0000", "12,000", "8,000" }, dose.Select(l => l.Str2));
            Assert.Equal(new[] { "1,2500E-12", "99400000", "8,8000E-01", "1,1000", "12,600", "7,000" }, dose.Select(l => l.Str3));
            // ErroRelativo(SID, DATA) = |SID - DATA| * 100 / DATA.
            double[] erros = dose.Select(l => CConverteMistas.ToDouble(l.Str4)).ToArray();
            Assert.Equal(new[] { 4.1667, 0.1005, 10.0, 10.0, 5.0, 12.5 }, erros.Select(e => Math.Round(e, 4)));
        }

        [Fact]
        public void TabelaDeDoseFantomaFemininoSemProstata()
        {
            CListString data = LeArquivo("data_f.dat", false, false);
            CListString sid = LeArquivo("sid_f.dat", true, false);

            // The key search alone runs off the end of the list when no line holds PROSTATE.
            int nLinha = data.FindIndex(s => s.StartsWith("NUMBER OF INCIDENT"));
            Assert.ThrowsAny<ArgumentOutOfRangeException>(() => data.ObtemLinhaComChave(CStringMistas.cEspacoBranco, "PROSTATE", 1, ref nLinha));

            List<CLinha4> dose = PreencheTabelaInfo_Dose(data, sid);

            Assert.Equal(new[] { "INAK", "Fluência", "CC Médio de Corpo Inteiro (Gy/Gy)", "E Feminina (Sv/Gy)", "RIC", "RMC" }, dose.Select(l => l.Str1));
            Assert.Equal(new[] { "8,0000E-01", "1,0000", "12,000", "8,000" }, dose.Skip(2).Select(l => l.Str2));
            Assert.Equal(new[] { "8,8000E-01", "1,1000", "12,600", "7,000" }, dose.Skip(2).Select(l => l.Str3));

            // The organ table of a female file, read with the table that has no prostate row.
            string[][] tabelaFeminina = tabelaOrgaos.Where(o => o[0] != "24").ToArray();
            List<CLinha10> tabela = PreencheTabelaPrincipal(OrganizaOrgaos(data, tabelaFeminina), OrganizaOrgaos(sid, tabelaFeminina));
            Assert.Equal(new[] { "1", "2", "114" }, tabela.Select(l => l.Str01));
        }
    }
}
