/*
 * Runs the LeitorTabelas parsers on the tables shipped in ArquivosDeDados and on short inline
 * tables. Each parser returns a sorted list keyed by energy, history count or a composed string,
 * with an array of values per key in a fixed order. The table builders checked here return a
 * header row followed by one row per key. Tests that change the thread culture restore it in
 * finally, since sep and number formatting depend on it.
 */
using ArquivosDeDados;
using MonteCarlo;
using QualaLor;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using Xunit;

namespace Tests
{
    /// <summary>
    /// MonteCarlo's MainWindow parsers (LeitorTabelas, which MainWindow's static members call; MainWindow
    /// itself is a WPF Window and does not load under Mono) on the tables shipped in ArquivosDeDados.
    /// Expected numbers are the sample values written in the shipped tables.
    /// </summary>
    public class MonteCarloTabelasTests
    {
        /// <summary>
        /// Read once, when the class is initialised, from the culture current at that moment. Tests
        /// that switch culture pass their separator explicitly.
        /// </summary>
        private static readonly string sep = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;

        /// <summary>
        /// Each entry is an English table name and a Portuguese label split by ';'. NomesIngles
        /// takes the part before it, and ObtemNomesOrgaosPortugues the part after.
        /// </summary>
        private static readonly List<string> orgaos = new List<string>
        {
            "LIVER;Fígado", "LUNGS;Pulmões", "THYROID;Tireoide",
            "EFFECTIVE;Dose Efetiva", "RISK OF CANCER INCIDENCE;RIC", "RISK OF CANCER MORTALITY;RMC"
        };

        [Fact]
        public void DoisMCEs_OrgaoDINAK_CVTempoEFracaoDosDoisFantomas()
        {
            SortedList<int, double[]> d = LeitorTabelas.ObterDados_DE_E_DoisMCEs(CArquivosDados.listStrArquivoDados_DA_E0417, sep,
                "LIVER", "11", "MSTA04", "MSTA17", EnumGraficosDosimetria.eSvPorKermaNoArB93);
            // Keys are the energies 30, 60 and 100 in ascending order, as SortedList keeps them.
            Assert.Equal(new[] { 30, 60, 100 }, d.Keys.ToArray());
            double[] r = d[30];
            // Eight values per energy for an organ. Indices 0 to 3 hold the first phantom's values
            // as marked, and index 4 holds the second phantom's D/INAK.
            Assert.Equal(8, r.Length);
            Assert.Equal(0.33, r[0], 10);          // MSTA04 D/INAK
            Assert.Equal(0.8, r[1], 10);           // CV (%)
            Assert.Equal(50.0 / 60.0, r[2], 10);   // 23:10:17 -> 00:00:17
            Assert.Equal(1.0, r[3], 10);           // FF
            Assert.Equal(0.3399, r[4], 10);        // MSTA17 D/INAK
            Assert.Equal(0.6, d[60][0], 10);
            // Averages value index 3, the fluence fraction, over the energies, which gives 1.0
            // here.
            Assert.Equal(1.0, LeitorTabelas.MediaFracaoFluencia(d, 3), 10);
        }

        [Fact]
        public void DoisMCEs_EfetivaERiscos()
        {
            IList<string> dados = CArquivosDados.listStrArquivoDados_DA_E0417;
            SortedList<int, double[]> e = LeitorTabelas.ObterDados_DE_E_DoisMCEs(dados, sep, "EFFECTIVE", "11", "MSTA04", "MSTA17", EnumGraficosDosimetria.eHp10casosPor1E7PorKermaNoArB76);
            Assert.Equal(0.3025, e[30][0], 10);
            Assert.Equal(0.7, e[30][1], 10);
            Assert.Equal(0.31158, e[30][4], 10);

            SortedList<int, double[]> ric = LeitorTabelas.ObterDados_DE_E_DoisMCEs(dados, sep, "RISK OF CANCER INCIDENCE", "11", "MSTA04", "MSTA17", EnumGraficosDosimetria.eCasosPor1E5PorKermaNoArB76);
            // Risk rows carry six values per energy instead of eight.
            Assert.Equal(6, ric[60].Length);
            Assert.Equal(0.041, ric[60][0], 10);
            Assert.Equal(0.023227, ric[30][3], 10);

            List<CLinha9> tabela9 = LeitorTabelas.PreencheTabelaDA9_DE_E_DoisMCEs(e, EnumGraficosDosimetria.EF);
            // A header row followed by one row per energy, so row 1 is the 30 keV row.
            Assert.Equal(4, tabela9.Count);
            Assert.Equal("30", tabela9[1].Str1);
            Assert.Equal(4, LeitorTabelas.PreencheTabelaDA7_DE_E_DoisMCEs(ric, EnumGraficosDosimetria.RIC).Count);
        }

        [Fact]
        public void TabelaMSTA_UmValorPorNome()
        {
            List<string> ingles = LeitorTabelas.NomesIngles(orgaos, ';');
            Assert.Equal("LIVER", ingles[0]);
            // Index 3 is the EFFECTIVE entry, whose Portuguese part is Dose Efetiva.
            Assert.Equal("Dose Efetiva", CListString.ToCListString(orgaos).ObtemNomesOrgaosPortugues(';')[3]);
            // For every energy, one value per English name in list order.
            SortedList<int, double[]> t = LeitorTabelas.ObterDados_TAB_MSTA(CArquivosDados.listStrArquivoDados_DA_E0417, ingles, sep, "12", "MSTAFV17");
            Assert.Equal(new[] { 30, 60, 100 }, t.Keys.ToArray());
            Assert.Equal(orgaos.Count, t[30].Length);
            // All six names, including EFFECTIVE and the two risks, yielded numbers for 30 keV.
            Assert.True(t[30].All(v => !double.IsNaN(v)));
            List<CLinha50> tabela = LeitorTabelas.PreencheTabelaDA29_MSTA0417FV17_ICRP103(t, CListString.ToCListString(orgaos).ObtemNomesOrgaosPortugues(';'));
            Assert.Equal(4, tabela.Count);
            Assert.Equal("Energia (keV)", tabela[0].Str01);
            // Row 0 is the header: the energy heading, then the Portuguese names.
            Assert.Equal("Fígado", tabela[0].Str02);
        }

        [Fact]
        public void DosimetriaInterna_FracaoAbsorvidaPorEnergia()
        {
            // Keys are double energies here. The arguments choose the OR variant, LIVER as both
            // organs, and phantom MSTA.
            SortedList<double, double[]> di = LeitorTabelas.ObterDados_DI(CArquivosDados.listStrArquivoDados_DI, "OR", "LIVER", "LIVER", "MSTA", sep);
            Assert.Equal(new[] { 30.0, 60.0, 100.0 }, di.Keys.ToArray());
            Assert.Equal(0.45, di[30][1], 10);               // FA
            // Deposited energy is FA times the photon energy in MeV: 0.45 * 0.030 = 0.0135.
            Assert.Equal(0.45 * 0.030, di[30][0], 10);       // E depositada (MeV)
            Assert.Equal(2.5e-4, di[30][2], 12);             // FAE
            Assert.Equal(1.5, di[30][4], 10);                // CV
            // A header row plus the three energies.
            Assert.Equal(4, LeitorTabelas.PreencheTabela(di).Count);

            // Collects the BSC names of the _NT_ variant with an integer each, sorted
            // alphabetically by SortedList.
            SortedList<string, int> bsc = LeitorTabelas.ObterDadosBSC_DI(CArquivosDados.listStrArquivoDados_DI, orgaos, "_NT_", "BSC", "BSC THICKNESS", ';');
            Assert.Equal(new[] { "CRANIUM BSC", "PELVIS BSC", "RIBS BSC" }, bsc.Keys.ToArray());
            Assert.Equal(2205, bsc["PELVIS BSC"]);
        }

        [Fact]
        public void TabelaDeUmMCE_DI_OrgaosETotais()
        {
            List<string> linhas = new List<string>
            {
                "Chave: MSTA_OR_LIVER.30",
                "  9 LIVER 1333 1.040E+00 4.9500E-11 1.3500E-02 4.5000E-01 1.500 2.5000E-04",
                " 10 LUNGS 1370 1.040E+00 1.2100E-12 3.3000E-04 1.1000E-02 1.364 6.1111E-06",
                " 22 THYROID 1814 1.040E+00 6.6000E-13 1.8000E-04 6.0000E-03 2.500 3.3333E-06",
                "    \"EFFECTIVE DOSE\" 1.2650E-11 mSv/MBq.s"
            };
            double e, cv, ric, rmc;
            // Each organ row is keyed by its position in the block, 0 to 2. The quoted EFFECTIVE
            // DOSE line fills e, and cv, ric and rmc come back through the other out parameters.
            SortedList<int, double[]> t = LeitorTabelas.ObterDados_TAB_MCE_DI(linhas, LeitorTabelas.NomesIngles(orgaos, ';'), 7, sep, "LIVER", "THYROID", out e, out cv, out ric, out rmc);
            Assert.Equal(new[] { 0, 1, 2 }, t.Keys.ToArray());
            // Value 0 of row 1 is the LUNGS voxel count, the third field of its line.
            Assert.Equal(1370, t[1][0], 10);
            Assert.Equal(1.2650E-11, e, 15);
            List<string> colunas = new List<string> { "Nº", "ÓRGÃO", "V", "ρ", "D/AA", "D/P", "FA", "CV", "FAE" };
            List<CLinha9> tabela = LeitorTabelas.PreencheTabelaDI9_MCE_DadosDose(colunas, t, CListString.ToCListString(orgaos).ObtemNomesOrgaosPortugues(';'));
            // Row 0 holds the column names, row 1 LIVER, and row 2 LUNGS with its Portuguese
            // label.
            Assert.Equal("Pulmões", tabela[2].Str2);
        }

        [Fact]
        public void FontePlanar_NHistoriasEXPeNT()
        {
            // As DE_NHistorias_FontePlanar reads them: its list, Tag 0 on the combo's first position, Tag 1 on the effective dose.
            CListString dados = CListString.ToCListString("Chave:", new string[] { "OR_DISK", "NT_DISK" }, false);
            SortedList<int, double[]> exp = LeitorTabelas.ObterDadosNHistorias(dados, sep, "PRÓPRIO ÓRGÃO", "OR_DISK", EnumGraficosDosimetria.D);
            SortedList<int, double[]> nt = LeitorTabelas.ObterDadosNHistorias(dados, sep, "PRÓPRIO ÓRGÃO", "NT_DISK", EnumGraficosDosimetria.D);
            // Keys are the history counts 10^5 to 10^7, and both variants share them.
            Assert.Equal(new[] { 100000, 1000000, 10000000 }, exp.Keys.ToArray());
            Assert.Equal(exp.Keys, nt.Keys);
            // D/INAK, CV (%), t (h) and FQ = t·CV² over the longest t (10 h).
            Assert.Equal(new[] { 0.6072, 8.0, 0.1, 0.64 }, exp[100000].Select(x => Math.Round(x, 6)));
            // Index 2 is the time: 11 h at 10^7 histories for NT_DISK.
            Assert.Equal(11.0, nt[10000000][2], 9);
            SortedList<int, double[]> e = LeitorTabelas.ObterDadosNHistorias(dados, sep, "EFFECTIVE", "OR_DISK", EnumGraficosDosimetria.D_INAK);
            Assert.Equal(new[] { 0.5478, 2.214, 1.0 }, e[1000000].Take(3).Select(x => Math.Round(x, 6)));
            // A header row plus the three history counts.
            Assert.Equal(4, LeitorTabelas.PreencheTabelaNHistorias(e, "E/INAK").Count);
        }

        [Fact]
        public void SimulacoesRMAX_ChavesEnergiaR()
        {
            // Two blocks carry the MSTA_RMAX_DISK prefix, with R 10 and 20 before the energy after
            // the dot. The OR_DISK block does not carry it.
            List<string> linhas = new List<string>
            {
                "Chave: MSTA_RMAX_DISK_10.30",
                "  9 LIVER 1333 2.750E+00 1.7600E-10 3.3000E-01 3.3000E-01 0.800 0.800 1.000 0.000",
                "Chave: MSTA_RMAX_DISK_20.30",
                "  9 LIVER 1333 2.750E+00 1.7600E-10 4.4000E-01 4.4000E-01 0.900 0.800 1.000 0.000",
                "Chave: MSTA_OR_DISK.30",
                "  9 LIVER 1333 2.750E+00 1.7600E-10 9.9000E-01 9.9000E-01 0.900 0.800 1.000 0.000"
            };
            // Only keys with the given prefix are read, giving 2 entries. Each result key joins
            // energy and R with '_'.
            SortedList<string, double[]> r = LeitorTabelas.ObterDadosDaSimulacao("LIVER", new[] { "MSTA_RMAX_DISK" }, linhas, EnumGraficosDosimetria.EDNA);
            Assert.Equal(2, r.Count);
            // ObtemListaDouble splits the keys at '_' and collects the distinct numbers of one
            // field: field 0 gives the single energy, and field 1 the two R values.
            Assert.Equal(new[] { 30.0 }, LeitorTabelas.ObtemListaDouble(r, '_', 0).ToArray());
            Assert.Equal(new[] { 10.0, 20.0 }, LeitorTabelas.ObtemListaDouble(r, '_', 1).ToArray());
            // string.Format uses the current culture, and 30 and 20 print as plain integers, so
            // the lookup key matches. Value 0 is the sixth field of the R = 20 line, 0.44.
            Assert.Equal(0.44, r[string.Format("{0}_{1}", 30.0, 20.0)][0], 10);
        }

        [Fact]
        public void BSCPercSementes_PontosDoArquivoInfo()
        {
            List<string> info = new List<string> { "DADOS", "cab", "", "Nome do Arquivo: a.sgi", "percSementesVoxels: 2.5", "Nº de Voxels BSC: 1200",
                                                   "Nome do Arquivo: b.sgi", "percSementesVoxels: 5", "Nº de Voxels BSC: 900" };
            // Each file block yields one point, X from the percentage line and Y from the
            // voxel-count line, both read after ':'. The lines before the first name yield none.
            CPointCollection p = LeitorTabelas.ObterColecaoPtr2dBSCPercSementes("percSementesVoxels", "Nº de Voxels BSC", info, sep, ':');
            Assert.Equal(2, p.Count);
            Assert.Equal(2.5, p[0].X, 10);
            // The second point is (5, 900).
            Assert.Equal(900, p[1].Y, 10);
        }

        [Fact]
        public void LeituraIndependeDaCultura()
        {
            CultureInfo anterior = Thread.CurrentThread.CurrentCulture;
            try
            {
                // pt-BR writes decimals with a comma, and the table value 0.37389 must still be
                // read exactly.
                Thread.CurrentThread.CurrentCulture = new CultureInfo("pt-BR");
                SortedList<int, double[]> d = LeitorTabelas.ObterDados_DE_E_DoisMCEs(CArquivosDados.listStrArquivoDados_DA_E0417, ",",
                    "LUNGS", "13", "MSTA17", "MSTAFV17", EnumGraficosDosimetria.D);
                Assert.Equal(0.37389, d[30][0], 10);
            }
            finally { Thread.CurrentThread.CurrentCulture = anterior; }
        }

        [Theory]
        [InlineData("")]
        [InlineData("pt-BR")]
        public void FontePlanar_TabelaEntregueTemSeriesRMAXeDeltaR(string cultura)
        {
            CultureInfo anterior = Thread.CurrentThread.CurrentCulture;
            try
            {
                // An empty name gives the invariant culture, so the test runs once with '.' and
                // once with ',' as the decimal separator.
                Thread.CurrentThread.CurrentCulture = new CultureInfo(cultura);
                // Keys as MainWindow builds them: the header text before the first '.' with its numeric last '_' field cut off.
                List<string> chaves = LeitorTabelas.ChavesSimulacoes(CArquivosDados.ToListString(LeitorTabelas.strChave, new[] { LeitorTabelas.strChave }, true))
                    .Where(c => double.TryParse(c.Split('_').Last(), NumberStyles.Float, CultureInfo.InvariantCulture, out _))
                    .Select(c => c.Substring(0, c.LastIndexOf('_'))).Distinct().ToList();
                // Keys end in a numeric field that is parsed with the invariant culture, so 2.5
                // counts under pt-BR too. Cutting at the last '_' leaves the series name, and
                // Distinct keeps the first-seen order.
                Assert.Equal(new[] { "MSTA_FR_RMAX", "MSTA_FR_DR" }, chaves);

                CListString rmax = CListString.ToCListString("Chave:", "MSTA_FR_RMAX", true);
                CListString dr = CListString.ToCListString("Chave:", new[] { "MSTA_FR_DR" }, true);
                SortedList<string, double[]> r = LeitorTabelas.ObterDadosDaSimulacao("LIVER", new[] { "MSTA_FR_RMAX" }, rmax, EnumGraficosDosimetria.EDNA);
                SortedList<string, double[]> d = LeitorTabelas.ObterDadosDaSimulacao("LIVER", new[] { "MSTA_FR_DR" }, dr, EnumGraficosDosimetria.Rz_H_Total);
                // Each series covers three energies and two values of its parameter, 3 x 2 = 6
                // entries.
                Assert.Equal(new[] { 30.0, 60.0, 100.0 }, LeitorTabelas.ObtemListaDouble(r, '_', 0).ToArray());
                Assert.Equal(new[] { 3.0, 5.0 }, LeitorTabelas.ObtemListaDouble(r, '_', 1).ToArray());
                Assert.Equal(new[] { 30.0, 60.0, 100.0 }, LeitorTabelas.ObtemListaDouble(d, '_', 0).ToArray());
                Assert.Equal(new[] { 2.5, 5.0 }, LeitorTabelas.ObtemListaDouble(d, '_', 1).ToArray());
                Assert.Equal(6, r.Count);
                Assert.Equal(6, d.Count);
                Assert.All(r.Values.Concat(d.Values), v => Assert.True(v[0] > 0 && v[1] > 0 && v[2] > 0));
                // 30.0 and 3.0 print as "30_3" in both cultures, so this key is found either way.
                Assert.Equal(0.32698, r[string.Format("{0}_{1}", 30.0, 3.0)][0], 10);
                Assert.Equal(38 / 60.0, r[string.Format("{0}_{1}", 30.0, 3.0)][2], 10);

                // Other organ names and graph types over the same blocks give the same 6 entries.
                Assert.Equal(6, LeitorTabelas.ObterDadosDaSimulacao("EFFECTIVE", new[] { "MSTA_FR_DR" }, dr, EnumGraficosDosimetria.D_INAK).Count);
                Assert.Equal(6, LeitorTabelas.ObterDadosDaSimulacao("RISK OF CANCER INCIDENCE", new[] { "MSTA_FR_RMAX" }, rmax, EnumGraficosDosimetria.K).Count);
            }
            finally { Thread.CurrentThread.CurrentCulture = anterior; }
        }

        [Fact]
        public void DosimetriaInterna_TabelaBSC_OR_NT_FV_MesmosTecidos()
        {
            // "Tabela dos BSC" (OR x NT x FV) pairs the BSC rows of the three variants by position.
            string[] bsc = new[] { "_OR_", "_NT_", "_FV_" }.Select(v => string.Join(";",
                LeitorTabelas.ObterDadosBSC_DI(CArquivosDados.listStrArquivoDados_DI, orgaos, v, "BSC", "BSC THICKNESS", ';').Keys)).ToArray();
            // Each variant's keys are joined with ';'. All three must give the same names in the
            // same order, because the table pairs rows by position.
            Assert.Equal(Enumerable.Repeat("CRANIUM BSC;PELVIS BSC;RIBS BSC", 3), bsc);
        }
    }
}
