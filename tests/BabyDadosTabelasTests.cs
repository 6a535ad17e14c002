/*
 * Checks BABY's DadosTabelas readers against expected numbers, taken from the shipped data tables
 * or from small line lists built here. The theories run through NaCultura once in the invariant
 * culture and once in pt-BR. They expect the same results each time, although the data are written
 * with '.' and pt-BR uses ','. The expected keys also fix the section key layout: a prefix, then
 * the parameter after _RMAX_ or _DR_, then the energy after the last dot.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using ArquivosDeDados;
using BABY;
using QualaLor;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The readers behind BABY's MainWindow (DadosTabelas), on the shipped ArquivosDeDados tables
    /// where these hold the sections, else on lines in the table format, in a '.' culture and in a
    /// ',' culture.
    /// </summary>
    public class BabyDadosTabelasTests
    {
        /// <summary>
        /// The empty name gives the invariant culture, with '.' as its decimal separator; pt-BR
        /// uses ','.
        /// </summary>
        public static IEnumerable<object[]> Culturas => new[] { new object[] { "" }, new object[] { "pt-BR" } };

        /// <summary>
        /// The previous culture is restored in finally, so a failed assertion cannot leave pt-BR
        /// set on the thread for the tests that run after it.
        /// </summary>
        static void NaCultura(string cultura, Action a)
        {
            CultureInfo anterior = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo(cultura);
            try { a(); }
            finally { Thread.CurrentThread.CurrentCulture = anterior; }
        }

        /// <summary>
        /// This is read on every access, so inside a NaCultura delegate it gives the separator of
        /// the culture just set there.
        /// </summary>
        static string Sep => CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;

        [Theory, MemberData(nameof(Culturas))]
        public void DI_LeFonteAlvoPorEnergia(string cultura) => NaCultura(cultura, () =>
        {
            List<string> dados = CArquivosDados.listStrArquivoDados_DI;
            Assert.Equal("MSTA", DadosTabelas.ObtemMCE(dados));

            // The arguments are section OR, source LIVER, target LIVER and the prefix returned by
            // ObtemMCE; the test expects one entry for each energy, sorted ascending.
            SortedList<double, double[]> or = DadosTabelas.ObterDados_DI(dados, "OR", "LIVER", "LIVER", "MSTA", Sep);
            Assert.Equal(new[] { 30.0, 60.0, 100.0 }, or.Keys.ToArray());
            // Row "9 LIVER 1333 1.040E+00 4.9500E-11 1.3500E-02 4.5000E-01 1.500 2.5000E-04" at 30 keV.
            double[] v = or[30.0];
            // Worked number: the row's 4.5000E-01 at 30 keV gives 0.45 × 30 / 1000 = 0.0135.
            Assert.Equal(0.45 * 30 / 1000, v[0], 12);
            Assert.Equal(0.45, v[1], 12);
            Assert.Equal(2.5e-4, v[2], 12);
            Assert.Equal(0.015, v[3], 12);
            Assert.Equal(1.5, v[4], 12);

            // Here THYROID is the source and LUNGS the target, read from the NT section; it still
            // has three energies.
            SortedList<double, double[]> nt = DadosTabelas.ObterDados_DI(dados, "NT", "THYROID", "LUNGS", "MSTA", Sep);
            Assert.Equal(3, nt.Count);
            // With LUNGS as the source in the OR section, no rows match, and the result is an
            // empty list rather than null.
            Assert.Empty(DadosTabelas.ObterDados_DI(dados, "OR", "LUNGS", "LIVER", "MSTA", Sep));

            // One header row plus one row per energy gives 3 + 1 = 4 rows.
            List<CLinha6> tabela = DadosTabelas.PreencheTabela(or);
            Assert.Equal(4, tabela.Count);
            Assert.Equal("Energia (keV)", tabela[0].Str1);
            // The expectations format with the current culture, so Str6 reads "1.500" under the
            // invariant culture and "1,500" under pt-BR.
            Assert.Equal(30.0.ToString(), tabela[1].Str1);
            Assert.Equal(1.5.ToString("F3"), tabela[1].Str6);
        });

        [Fact]
        public void DI_OrgaosDasLinhas()
        {
            List<string> nomes = DadosTabelas.ObtemNomesOrgaos(CArquivosDados.listStrArquivoDados_DI);
            Assert.Contains("LIVER", nomes);
            Assert.Contains("RED BONE MARROW TOTAL", nomes);
            Assert.Contains("STOMACH WALL", nomes);
            // Each organ name is listed once, even though it appears in several sections.
            Assert.Equal(nomes.Count, nomes.Distinct().Count());
            // Only the organ name is kept; the text after it, from "BSC THICKNESS" on, is cut off.
            Assert.Equal("LIVER", DadosTabelas.NomeOrgaoFonte(" INTERNAL EXPOSURE, SOURCE ORGAN: LIVER BSC THICKNESS: 10 MICROMETERS"));
        }

        [Fact]
        public void DI_BSC_ContaVoxelsPorVariante()
        {
            // The shipped DI table: the same bone-surface tissues in its OR and NT sections, as "Tabela BSC" pairs them.
            SortedList<string, int> orDI = DadosTabelas.ObterDadosBSC_DI(CArquivosDados.listStrArquivoDados_DI, new List<string>(), "_OR_", "BSC", "BSC THICKNESS", ';');
            SortedList<string, int> ntDI = DadosTabelas.ObterDadosBSC_DI(CArquivosDados.listStrArquivoDados_DI, new List<string>(), "_NT_", "BSC", "BSC THICKNESS", ';');
            Assert.Equal(new[] { "CRANIUM BSC", "PELVIS BSC", "RIBS BSC" }, orDI.Keys.ToArray());
            Assert.Equal(orDI.Keys, ntDI.Keys);
            // SortedList orders the keys alphabetically; the counts follow that order.
            Assert.Equal(new[] { 1250, 2100, 1480 }, orDI.Values.ToArray());
            Assert.Equal(new[] { 1262, 2205, 1451 }, ntDI.Values.ToArray());

            // There are two sections, one keyed _OR_ and one keyed _NT_; each holds two
            // bone-surface rows with different voxel counts.
            List<string> dados = new List<string>
            {
                "Chave: MSTA_OR_LIVER.30",
                " INTERNAL EXPOSURE, SOURCE ORGAN: LIVER BSC THICKNESS: 10 MICROMETERS",
                " 74 PELVIS BSC 2100 1.920E+00 1.0E-12 2.0E-04 1.0E-03 2.000 4.0E-06",
                " 76 STERNUM BSC 800 1.920E+00 1.0E-12 2.0E-04 1.0E-03 2.000 4.0E-06",
                "Chave: MSTA_NT_LIVER.30",
                " INTERNAL EXPOSURE, SOURCE ORGAN: LIVER BSC THICKNESS: 10 MICROMETERS",
                " 74 PELVIS BSC 2205 1.920E+00 1.0E-12 2.0E-04 1.0E-03 2.000 4.0E-06",
                " 76 STERNUM BSC 790 1.920E+00 1.0E-12 2.0E-04 1.0E-03 2.000 4.0E-06",
            };
            // The entry "PELVIS BSC;BSC da Pelve" is split at ';' and renames the tissue to its
            // second part. STERNUM BSC has no entry and keeps its own name.
            List<string> orgaos = new List<string> { "PELVIS BSC;BSC da Pelve" };
            SortedList<string, int> or = DadosTabelas.ObterDadosBSC_DI(dados, orgaos, "_OR_", "BSC", "BSC THICKNESS", ';');
            SortedList<string, int> nt = DadosTabelas.ObterDadosBSC_DI(dados, orgaos, "_NT_", "BSC", "BSC THICKNESS", ';');
            Assert.Equal(new[] { "BSC da Pelve", "STERNUM BSC" }, or.Keys.ToArray());
            Assert.Equal(new[] { 2100, 800 }, or.Values.ToArray());
            // The counts come from the NT lines (2205 and 790), so each section keeps its own
            // values.
            Assert.Equal(new[] { 2205, 790 }, nt.Values.ToArray());
        }

        /// <summary>
        /// There are three sections: rmax 150 and 300 at 30 keV, and Δr 2.5 at 60 keV. Their START
        /// and END stamps are 2.5 h apart (across midnight), 0.75 h apart and 1 h apart. Those
        /// durations reappear as the last value of each result.
        /// </summary>
        static readonly string[] linhasSimulacao =
        {
            "Chave: MSTA_FR_RMAX_150.30",
            "START",
            "Data: 05-11-2018 às 23:00:00.",
            "END",
            "Data: 06-11-2018 às 01:30:00.",
            "  9 LIVER 1333 2.750E+00 1.7600E-10 3.3000E-01 3.3000E-01 0.800 0.800 1.000 0.000",
            "    EFFECTIVE DOSE E/INAK (mSv/mGy) 3.0250E-01 3.0250E-01 0.700 0.000 0.000",
            "115 RISK OF CANCER INCIDENCE 5255 2.925E+01 2.2550E-02 0.0000E+00 0.0000E+00 0.000 0.000 1.000 0.000",
            "",
            "Chave: MSTA_FR_RMAX_300.30",
            "START",
            "Data: 05-11-2018 às 23:00:00.",
            "END",
            "Data: 05-11-2018 às 23:45:00.",
            "  9 LIVER 1333 2.750E+00 1.9000E-10 3.5000E-01 3.5000E-01 0.750 0.750 1.000 0.000",
            "Chave: MSTA_FR_DR_2.5.60",
            "START",
            "Data: 05-11-2018 às 10:00:00.",
            "END",
            "Data: 05-11-2018 às 11:00:00.",
            "  9 LIVER 1333 2.750E+00 3.2000E-10 0.0000E+00 6.0000E-01 0.800 0.800 1.000 0.000",
        };

        [Theory, MemberData(nameof(Culturas))]
        public void DE_SimulacoesRMAXeDeltaR(string cultura) => NaCultura(cultura, () =>
        {
            List<string> dados = linhasSimulacao.ToList();
            Assert.Equal(new[] { "MSTA_FR_RMAX_" }, DadosTabelas.ObtemChavesSimulacoes(dados, "_RMAX_"));
            Assert.Equal(new[] { "MSTA_FR_DR_" }, DadosTabelas.ObtemChavesSimulacoes(dados, "_DR_"));

            SortedList<string, double[]> d = DadosTabelas.ObterDadosDaSimulacao("LIVER", new[] { "MSTA_FR_RMAX_" }, dados, EnumGraficosDosimetria.D);
            Assert.Equal(new[] { 30.0 }, DadosTabelas.ObtemListaDouble(d, '_', 0));
            Assert.Equal(new[] { 150.0, 300.0 }, DadosTabelas.ObtemListaDouble(d, '_', 1));
            // The D values are 0.33 from the row's 3.3000E-01, CV 0.8 from 0.800, and the 2.5 h
            // run time.
            Assert.Equal(new[] { 0.33, 0.8, 2.5 }, d[string.Format("{0}_{1}", 30.0, 150.0)]);
            Assert.Equal(new[] { 0.35, 0.75, 0.75 }, d[string.Format("{0}_{1}", 30.0, 300.0)]);

            SortedList<string, double[]> e = DadosTabelas.ObterDadosDaSimulacao("EFFECTIVE", new[] { "MSTA_FR_RMAX_" }, dados, EnumGraficosDosimetria.D_INAK);
            // These three values come from the EFFECTIVE DOSE line, with that section's 2.5 h run
            // time.
            Assert.Equal(new[] { 0.3025, 0.7, 2.5 }, e.Values.Single());
            SortedList<string, double[]> k = DadosTabelas.ObterDadosDaSimulacao("RISK OF CANCER INCIDENCE", new[] { "MSTA_FR_RMAX_" }, dados, EnumGraficosDosimetria.CIC);
            // The CIC result has two values: the risk 2.2550E-02 and the run time.
            Assert.Equal(new[] { 0.02255, 2.5 }, k.Values.Single());

            // Δr with a decimal, and a zero mean whose CV is shown as 100 %.
            SortedList<string, double[]> dr = DadosTabelas.ObterDadosDaSimulacao("LIVER", new[] { "MSTA_FR_DR_" }, dados, EnumGraficosDosimetria.IDC2p);
            // Δr keeps its decimal 2.5 even though the key "MSTA_FR_DR_2.5.60" holds two dots; the
            // energy 60 is taken from after the last dot.
            Assert.Equal(new[] { 2.5 }, DadosTabelas.ObtemListaDouble(dr, '_', 1));
            Assert.Equal(new[] { 60.0 }, DadosTabelas.ObtemListaDouble(dr, '_', 0));
            // The last value, 1.0, is the one hour between this section's START and END stamps.
            Assert.Equal(new[] { 0.0, 100.0, 1.0 }, dr.Values.Single());
        });

        [Theory, MemberData(nameof(Culturas))]
        public void DE_TabelaEntregueTemSeriesRMAXeDeltaR(string cultura) => NaCultura(cultura, () =>
        {
            List<string> dados = CArquivosDados.ToListString(DadosTabelas.strChave, new[] { "_RMAX_", "_DR_" }, true);
            List<string> chavesRMAX = DadosTabelas.ObtemChavesSimulacoes(dados, "_RMAX_");
            List<string> chavesDR = DadosTabelas.ObtemChavesSimulacoes(dados, "_DR_");
            Assert.Equal(new[] { "MSTA_FR_RMAX_" }, chavesRMAX);
            Assert.Equal(new[] { "MSTA_FR_DR_" }, chavesDR);

            // As the windows read them: rmax from its key's sections, Δr from the Δr keys' sections.
            SortedList<string, double[]> r = DadosTabelas.ObterDadosDaSimulacao("LIVER", new[] { chavesRMAX[0] },
                CArquivosDados.ToListString(DadosTabelas.strChave, chavesRMAX[0], true), EnumGraficosDosimetria.IDC2p);
            SortedList<string, double[]> dr = DadosTabelas.ObterDadosDaSimulacao("LIVER", chavesDR.ToArray(),
                CArquivosDados.ToListString(DadosTabelas.strChave, chavesDR.ToArray(), true), EnumGraficosDosimetria.IDC2p);
            // There are three energies and two values of each parameter, hence the 6 entries
            // checked below.
            Assert.Equal(new[] { 30.0, 60.0, 100.0 }, DadosTabelas.ObtemListaDouble(r, '_', 0));
            Assert.Equal(new[] { 3.0, 5.0 }, DadosTabelas.ObtemListaDouble(r, '_', 1));
            Assert.Equal(new[] { 30.0, 60.0, 100.0 }, DadosTabelas.ObtemListaDouble(dr, '_', 0));
            Assert.Equal(new[] { 2.5, 5.0 }, DadosTabelas.ObtemListaDouble(dr, '_', 1));
            Assert.Equal(6, r.Count);
            Assert.Equal(6, dr.Count);
            Assert.All(r.Values.Concat(dr.Values), v => Assert.True(v[0] > 0 && v[1] > 0 && v[2] > 0));
            // The values are rounded to 5 places. The third is written as 38/60 ≈ 0.63333, in the
            // same hours unit as the inline sections' run times.
            Assert.Equal(new[] { 0.32698, 0.88, Math.Round(38 / 60.0, 5) }, r[string.Format("{0}_{1}", 30.0, 3.0)].Select(x => Math.Round(x, 5)));

            // CACp reads EFFECTIVE DOSE over the Δr keys, and CMC reads the mortality risk over
            // the rmax key; both also give 3 × 2 = 6 entries.
            SortedList<string, double[]> e = DadosTabelas.ObterDadosDaSimulacao("EFFECTIVE DOSE", chavesDR.ToArray(),
                CArquivosDados.ToListString(DadosTabelas.strChave, chavesDR.ToArray(), true), EnumGraficosDosimetria.CACp);
            Assert.Equal(6, e.Count);
            SortedList<string, double[]> k = DadosTabelas.ObterDadosDaSimulacao("RISK OF CANCER MORTALITY", new[] { chavesRMAX[0] },
                CArquivosDados.ToListString(DadosTabelas.strChave, chavesRMAX[0], true), EnumGraficosDosimetria.CMC);
            Assert.Equal(6, k.Count);
        });

        [Theory, MemberData(nameof(Culturas))]
        public void DE_NHistoriasFontePlanar_EnsaiosEXPeNT(string cultura) => NaCultura(cultura, () =>
        {
            // As the planar-source window reads them: its list, Tag 0 on the combo's first position, Tag 2 on the risk row.
            List<string> dados = ArquivosDeDados.CDados.ToListString("Chave:", new string[] { "OR_DISK", "NT_DISK" }, false);
            SortedList<int, double[]> exp = DadosTabelas.ObterDadosNHistorias(dados, "OR_DISK", "PRÓPRIO ÓRGÃO", EnumGraficosDosimetria.D);
            SortedList<int, double[]> nt = DadosTabelas.ObterDadosNHistorias(dados, "NT_DISK", "PRÓPRIO ÓRGÃO", EnumGraficosDosimetria.D);
            // The keys are numbers of histories, sorted ascending.
            Assert.Equal(new[] { 100000, 1000000, 10000000 }, exp.Keys.ToArray());
            Assert.Equal(exp.Keys, nt.Keys);
            // D/INAK, CV (%), t (h) and FQ = t·CV² over the longest t (10 h).
            Assert.Equal(new[] { 0.6072, 8.0, 0.1, 0.64 }, exp[100000].Select(x => Math.Round(x, 6)));
            // The NT series has its own run time: 11 h at 10^7 histories.
            Assert.Equal(11.0, nt[10000000][2], 9);
            SortedList<int, double[]> cic = DadosTabelas.ObterDadosNHistorias(dados, "NT_DISK", "RISK OF CANCER INCIDENCE", EnumGraficosDosimetria.CIC);
            // CIC gives two values, the risk and the run time; here the 11 h matches the NT row
            // above.
            Assert.Equal(new[] { 0.03977, 11.0 }, cic[10000000].Select(x => Math.Round(x, 6)));
            // A header row plus one row per number of histories gives 1 + 3 = 4.
            Assert.Equal(4, DadosTabelas.PreencheTabelaNHistorias(exp, "D/INAK").Count);
        });

        [Theory, MemberData(nameof(Culturas))]
        public void Info_PercSementesEBSC(string cultura) => NaCultura(cultura, () =>
        {
            // Blank lines separate the header from each file's block; the second block has no
            // ptr3dProbCLF line.
            List<string> info = new List<string>
            {
                "DADOS SOBRE A COLEÇÃO DE FANTOMAS SINTÉTICOS",
                "Nome do Arquivo;NMinimoVizinhosCluster;NMinimoVizinhosVoxels;percAmostraVoxelsResultante;percSementesVoxels;colecaoPtr2dCLFMinMax;ptr3dProbCLF;ptr3dMinSorteadoMaxCiclosLocais;Nº de Voxels de Superfície;Dimensões do Fantoma",
                "",
                "Nome do Arquivo: osso_FV_1.sgi",
                "percSementesVoxels: 58.90",
                "ptr3dProbCLF: 0.2;0.3;0.5",
                "Nº de Voxels de Superfície: 29600",
                "",
                "Nome do Arquivo: osso_FV_2.sgi",
                "percSementesVoxels: 60.10",
                "Nº de Voxels de Superfície: 30100",
            };
            // Each point pairs a file's percSementesVoxels (X) with its surface voxel count (Y).
            // The second point's Y is 30100 although the line passed names 29600, so that argument
            // does not fix Y. X is expected as 58.90 in both cultures, even though Sep is ','
            // under pt-BR.
            List<System.Windows.Point> pontos = DadosTabelas.ObterPontosBSCPercSementes("percSementesVoxels", "Nº de Voxels de Superfície: 29600", info, Sep, ':');
            Assert.Equal(2, pontos.Count);
            Assert.Equal(58.90, pontos[0].X, 12);
            Assert.Equal(29600, pontos[0].Y, 12);
            Assert.Equal(60.10, pontos[1].X, 12);
            Assert.Equal(30100, pontos[1].Y, 12);
        });
    }
}
