/*
 * Checks that the shipped data tables and resources read back into the values and layouts their
 * readers expect. Several theories run twice, under the invariant culture ('.' decimals) and pt-BR
 * (',' decimals), through NaCultura, which swaps the thread culture around one call and then
 * restores it. Raiz climbs from the test binaries to the folder holding BABY, so raw resource
 * files can be opened by path. CampoDoFim copies the MCE readers' field parsing, and
 * VerificaCatalogo holds the layout rule shared by the three spectra catalogues.
 * SpectraReaderTests sits in its own class under WpfFact, so its Point3D code loads only where
 * PresentationCore exists.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Threading;
using ArquivosDeDados;
using QualaLor;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Runs only where WPF's PresentationCore loads (not under Mono): the spectra readers build
    /// Point3D collections.
    /// </summary>
    public sealed class WpfFactAttribute : FactAttribute
    {
        public WpfFactAttribute()
        {
            // Assembly.Load throws when PresentationCore is absent, and any exception sets Skip,
            // so xUnit reports each marked test as skipped rather than failed.
            try { Assembly.Load("PresentationCore, Version=4.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35"); }
            catch (Exception) { Skip = "PresentationCore (WPF) is not available here."; }
        }
    }

    /// <summary>
    /// Reads the shipped tables back through the readers the code uses, in a '.' culture and in a
    /// ',' culture.
    /// </summary>
    public class ResourcesTests
    {
        /// <summary>
        /// The empty name is the invariant culture. Each theory using this source runs once per
        /// entry.
        /// </summary>
        public static IEnumerable<object[]> Culturas => new[] { new object[] { "" }, new object[] { "pt-BR" } };

        static T NaCultura<T>(string cultura, Func<T> f)
        {
            // The previous culture is saved so the finally block can put it back even when f
            // throws. Otherwise a failing assert would leave pt-BR on the thread for later tests.
            CultureInfo anterior = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo(cultura);
            try { return f(); }
            finally { Thread.CurrentThread.CurrentCulture = anterior; }
        }

        static string Raiz()
        {
            // Walks up one parent at a time from the test's base directory. If no ancestor holds
            // BABY, d ends null and Assert.NotNull fails with a clear message instead of a
            // NullReferenceException.
            DirectoryInfo d = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (d != null && !Directory.Exists(Path.Combine(d.FullName, "BABY"))) d = d.Parent;
            Assert.NotNull(d);
            return d.FullName;
        }

        // The MCE readers replace '.' by the culture's separator, then Convert.ToDouble, counting
        // fields from the end of the space-collapsed line.
        static double CampoDoFim(string linha, int doFim)
        {
            string[] s = CStringMistas.StrComApenasUmEspaco(linha)
                .Replace(".", CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator).Split(' ');
            return Convert.ToDouble(s[s.Length - doFim]);
        }

        [Fact]
        public void AllTwelveTablesUnpackAtStart()
        {
            // Each of these twelve lists must be non-empty once the tables are unpacked.
            var listas = new List<List<string>> {
                CArquivosDados.listStrArquivoDados_DI, CArquivosDados.listStrArquivoDados_VOI_Prostata,
                CArquivosDados.listStrArquivoDados_ATV_Prostata, CArquivosDados.listStrArquivoDados_CALDose,
                CArquivosDados.listStrArquivoDados_DE_WT, CArquivosDados.listStrArquivoDados_DE_Testes,
                CArquivosDados.listStrArquivoDados_DA_N17, CArquivosDados.listStrArquivoDados_DA_E0417,
                CArquivosDados.listStrMi_Rho_ElementsNIST, CArquivosDados.listStrEnergyDiscreteSpectra,
                CArquivosDados.listStrEnergyContinuousSpectra, CArquivosDados.listStrBetaEmitterSpectra };
            Assert.All(listas, l => Assert.NotEmpty(l));
            // The copy of the internal-dose table kept by QualaLor.CDados must have as many lines
            // as the ArquivosDados one.
            Assert.Equal(CArquivosDados.listStrArquivoDados_DI.Count, new QualaLor.CDados().listStrCDados_DI.Count);
        }

        [Theory, MemberData(nameof(Culturas))]
        public void ExternalDoseSectionFilterKeepsOnlyTheAskedSimulation(string cultura)
        {
            // Keep mode (true) returns only the sections whose "Chave:" header contains the key,
            // plus the lines before the first header.
            List<string> or = CArquivosDados.ToListString("Chave:", new[] { "OR_DISK" }, true);
            // Exactly four non-empty lines come before the first header.
            Assert.Equal(4, or.TakeWhile(l => !l.Contains("Chave:")).Count(l => l.Length > 0));
            List<string> cabecalhos = or.Where(l => l.Contains("Chave:")).ToList();
            // The text after the first '.' of each header is the energy, so the OR_DISK simulation
            // has three sections: 30, 60 and 100.
            Assert.Equal(new[] { "30", "60", "100" }, cabecalhos.Select(l => l.Split('.')[1]));
            Assert.All(cabecalhos, l => Assert.Equal("OR", l.Split('_')[1]));
            // Drop mode removes a section only when its header holds every key.
            Assert.Equal(21, CArquivosDados.ToListString("Chave:", new[] { "OR_DISK", "NT_DISK" }, false).Count(l => l.Contains("Chave:")));
            // CListString's filter has to pick sections the same way as CArquivosDados': three
            // NT_DISK headers.
            Assert.Equal(3, CListString.ToCListString("Chave:", new[] { "NT_DISK" }, true).Count(l => l.Contains("Chave:")));
            // D/INAK of LIVER at 60 keV (7th, 6th and 4th fields from the end: D/fluence, D/INAK, CV).
            string figado = or.SkipWhile(l => !l.Contains("MSTA_OR_DISK.60")).First(l => l.Contains("LIVER"));
            // Both cultures must read the same 0.6, which shows the '.' replacement in CampoDoFim
            // works.
            Assert.Equal(0.6, NaCultura(cultura, () => CampoDoFim(figado, 6)), 6);
            Assert.Equal(3.2e-10, NaCultura(cultura, () => CampoDoFim(figado, 7)), 15);
        }

        [Theory, MemberData(nameof(Culturas))]
        public void MceTestBlocksGiveRunTimeAndOrganValues(string cultura)
        {
            List<string> l = CArquivosDados.listStrArquivoDados_DE_Testes;
            foreach (string mce in new[] { "MSTA04", "MSTA16" })
            {
                // Finds the header of this MCE's ISO4PI block. Its energy field must be 30.
                int i = l.FindIndex(s => s.Contains("Chave:") && s.Contains(mce + "_ISO4PI"));
                Assert.Equal(30.0, Convert.ToDouble(l[i].Split('.')[1]));
                // START is searched from the header onward so the times belong to this block, not
                // to an earlier one.
                int start = l.FindIndex(i, s => s.Contains("START"));
                // The start and end times sit one and three lines after START. Remove(Length - 1)
                // drops each line's last character before parsing.
                string ini = CStringMistas.StrComApenasUmEspaco(l[start + 1]), fim = CStringMistas.StrComApenasUmEspaco(l[start + 3]);
                // The two time stamps must be 40 minutes apart.
                Assert.Equal(40.0, CControlesWF.DuracaoSimulacaoEGSnrcMinutos(ini.Remove(ini.Length - 1), fim.Remove(fim.Length - 1),
                    CStringMistas.cEspacoBranco, CStringMistas.cSinalMenos, CStringMistas.cDoisPontos), 6);
                string efetiva = l[l.FindIndex(start, s => s.Contains("EFFECTIVE"))];
                Assert.True(NaCultura(cultura, () => CampoDoFim(efetiva, 5)) > 0);
            }
            // Histories table: N from the header, START matched exactly, durations in hours.
            List<string> n = CArquivosDados.listStrArquivoDados_DA_N17;
            // Picks the MSTA17 header whose third '_' field begins with "12.", and reads the
            // history count N from its second field.
            int h = n.FindIndex(s => s.Contains("Chave: MSTA17_") && s.Split('_')[2].StartsWith("12."));
            Assert.Equal(100000, (int)Convert.ToDouble(n[h].Split('_')[1]));
            // Here START is matched with Equals, not Contains, so only a line that is exactly
            // START counts.
            int st = n.FindIndex(h, s => s.Equals("START"));
            string a = CStringMistas.StrComApenasUmEspaco(n[st + 1]), b = CStringMistas.StrComApenasUmEspaco(n[st + 3]);
            // The same time layout read in hours: 0.1 h is a 6-minute run.
            Assert.Equal(0.1, CControlesWF.DuracaoSimulacaoEGSnrcHoras(a.Remove(a.Length - 1), b.Remove(b.Length - 1), ' ', '-', ':'), 6);
            Assert.Equal(27, CArquivosDados.listStrArquivoDados_DA_E0417.Count(s => s.Contains("Chave:")));
        }

        [Fact]
        public void ProstateTablesReadByHistoriesAndByPosition()
        {
            // The end key's own row (CARTILAGE) is read too.
            var orgaos = new CListString { "PROSTATE;Próstata", "BLADDER WALL;Parede da Bexiga", "CARTILAGE, TEETH;Cartilagem e Dentes" };
            QualaLor.CDados cdados = new QualaLor.CDados();
            // ObtemSubLista first cuts the table down to the range from the MSUP header to
            // CARTILAGE. The rows are then grouped by the history count found after "NUMBER OF
            // EMITTED PARTICLES:".
            SortedList<int, List<CSzs2D>> porN = cdados.listStrCDados_ATV_Prostata.ObtemSubLista("Chave: MSUP", "CARTILAGE")
                .ObtemSubLista_NHistorias("EYES", "CARTILAGE", "NUMBER OF EMITTED PARTICLES:", ';', orgaos);
            // SortedList keys come out ascending: three runs of 10^5, 10^6 and 10^7 histories.
            Assert.Equal(new[] { 100000, 1000000, 10000000 }, porN.Keys);
            // Names are the Portuguese part after ';'. Bladder comes before prostate here, unlike
            // in orgaos, so the output order is not taken from that list's order.
            Assert.Equal(new[] { "Parede da Bexiga", "Próstata", "Cartilagem e Dentes" }, porN.Values[0].Select(c => c.STRColunas));
            // Index 1 is the prostate entry. STRLinhas holds its value as text.
            Assert.Equal(2.4096e-3, CConverteMistas.ToDouble(porN.Values[0][1].STRLinhas), 9);

            SortedList<double, List<CSzs2D>> porPosicao = cdados.listStrCDados_VOI_Prostata.ObtemSubLista("X-IProstata", "CARTILAGE")
                .ObtemSubLista_Posicao("EYES", "CARTILAGE", "COORDINATE", ';', orgaos);
            // Grouped by the COORDINATE value instead of histories, again sorted ascending.
            Assert.Equal(new[] { -1.5, -1.0, -0.5, 0.0 }, porPosicao.Keys);
            Assert.Equal(3.1e-6, CConverteMistas.ToDouble(porPosicao[0.0][1].STRLinhas), 12);
        }

        [Fact]
        public void EffectiveDoseIcrp60And103SeriesShareVoltagesAndFilters()
        {
            List<string> l = CArquivosDados.listStrArquivoDados_DE_WT;
            Assert.True(l.Count > 6);
            // Every pairing of the two keys with the ICRP 60 and 103 series is checked.
            foreach (string chave in new[] { "Chave: 1171", "Chave: 3171" })
                foreach (string icrp in new[] { "_060", "_103" })
                {
                    var kv = new SortedSet<double>();
                    var filtros = new SortedSet<string>();
                    for (int i = 0; i < l.Count; i++)
                        if (l[i].Contains(chave) && l[i].Contains(icrp))
                        {
                            // The line after a header must start with "SPECTRUM NO.". Its fourth
                            // token is the tube voltage and its sixth is the filter.
                            string[] espectro = CStringMistas.StrComApenasUmEspaco(l[i + 1]).Split(' ');
                            Assert.StartsWith("SPECTRUM NO.", CStringMistas.StrComApenasUmEspaco(l[i + 1]));
                            kv.Add(CConverteMistas.ToDouble(espectro[3]));
                            filtros.Add(espectro[5]);
                            // The first EFFECTIVE line at or after the header must carry a
                            // positive value in its fifth field from the end.
                            string[] e = CStringMistas.StrComApenasUmEspaco(l.Skip(i).First(s => s.Contains("EFFECTIVE"))).Split(' ');
                            Assert.True(CConverteMistas.ToDouble(e[e.Length - 5]) > 0);
                            // The cancer-mortality risk line must appear within seven lines of the
                            // header.
                            Assert.Contains(l.Skip(i).Take(7), s => s.Contains("RISK OF CANCER MORTALITY:"));
                        }
                    // Sorted sets collapse repeats, so each series must hold exactly the voltages
                    // 60, 80 and 100 and the filters "2.5" and "3.0".
                    Assert.Equal(new[] { 60.0, 80.0, 100.0 }, kv);
                    Assert.Equal(new[] { "2.5", "3.0" }, filtros);
                }
        }

        [Fact]
        public void InternalDoseSourceOrgansAreFoundBeforeBsc()
        {
            var fontes = new SortedSet<string>();
            foreach (string s in CArquivosDados.listStrArquivoDados_DI.Where(s => s.Contains("INTERNAL EXPOSURE, SOURCE ORGAN:")))
            {
                // Takes the text after the first ':'.
                string depois = s.Split(':')[1];
                // Cuts one character before "BSC" to drop the separator. A source line without BSC
                // would give IndexOf -1 and a negative length, so Substring would throw.
                fontes.Add(CStringMistas.StrComApenasUmEspaco(depois.Substring(0, depois.IndexOf("BSC") - 1)));
            }
            Assert.Equal(new[] { "LIVER", "THYROID" }, fontes);
        }

        // Catalogue rule shared by the spectra readers: header "<id> <N> <KEY>_<name>", then N lines
        // "E Fcum" with a rising cumulative distribution that ends at 1.
        static void VerificaCatalogo(List<string> l, string chave, int nEspectros)
        {
            // Header rows are found by the key alone, so the key must not appear in any data row.
            List<int> cabecalhos = Enumerable.Range(0, l.Count).Where(i => l[i].Contains(chave)).ToList();
            Assert.Equal(nEspectros, cabecalhos.Count);
            foreach (int i in cabecalhos)
            {
                string[] h = l[i].Split(' ');
                // A header splits on single spaces into exactly three fields.
                Assert.Equal(3, h.Length);
                int n = CConverteMistas.ToInt(h[1]);
                double anterior = 0, e0 = 0;
                // The N data rows are read directly below their header, at i+1 through i+N.
                for (int k = 1; k <= n; k++)
                {
                    string[] v = l[i + k].Split(' ');
                    double e = CConverteMistas.ToDouble(v[0].Replace('.', ',')), f = CConverteMistas.ToDouble(v[1]);
                    // Energies must rise strictly and cumulative values must never fall. e0 starts
                    // at 0, so the first energy must be positive.
                    Assert.True(e > e0 && f >= anterior);
                    e0 = e; anterior = f;
                }
                // The last cumulative value must be 1. A header with N = 0 leaves anterior at 0
                // and fails here.
                Assert.Equal(1.0, anterior, 6);
            }
        }

        [Fact]
        public void SpectraCataloguesHaveHeadersAndCumulativeRows()
        {
            VerificaCatalogo(CArquivosDados.listStrEnergyDiscreteSpectra, "EDSpectra", 4);
            VerificaCatalogo(CArquivosDados.listStrEnergyContinuousSpectra, "ECSpectra", 3);
            VerificaCatalogo(CArquivosDados.listStrBetaEmitterSpectra, "BESpectra", 3);
            // No blank line and no trailing blank: an empty last token would match any label.
            Assert.All(CArquivosDados.listStrEnergyDiscreteSpectra, s => Assert.False(s.Length == 0 || s.EndsWith(" ")));
            Assert.All(CArquivosDados.listStrEnergyContinuousSpectra, s => Assert.False(s.Length == 0 || s.EndsWith(" ")));
        }

        [Theory, MemberData(nameof(Culturas))]
        public void BetaShieldingReadsAtomicMassesAndNistCoefficients(string cultura)
        {
            // The method group is passed straight as the Func<double> NaCultura needs.
            Assert.Equal(6.6, NaCultura(cultura, CBlindagemBeta.NumeroAtomicoEfetivoAgua), 9);
            Assert.Equal(2.325e-2, NaCultura(cultura, () => CBlindagemBeta.CoefAbsorcaoMassaEnergia("Air", 0.1)), 9);
            Assert.Equal(0.1614, NaCultura(cultura, () => CBlindagemBeta.CoefAtenuacaoMassa("Lead", 0.5)), 9);
            // The expected value is the mean of two tabulated coefficients, which is what the
            // lookup must give at 1.125.
            Assert.Equal((7.102e-2 + 5.876e-2) / 2, NaCultura(cultura, () => CBlindagemBeta.CoefAtenuacaoMassa("Lead", 1.125)), 9);
        }

        [Theory, MemberData(nameof(Culturas))]
        public void ChiSquareTableGivesUpperTailCriticalValues(string cultura)
        {
            // Reads the gzip file from the source tree instead of an embedded copy.
            CListString tabela = ZipHelper.Unzip(File.ReadAllBytes(Path.Combine(Raiz(), "BABY", "Resources", "TabelaChiQuadrado.gz")));
            // The separator is read inside the culture, so it matches the culture
            // TabelaQuiQuadrado runs under.
            string sep = NaCultura(cultura, () => CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);
            List<double> p = null;
            // Row for 49 degrees of freedom. p receives the column probabilities and v the
            // critical values, with matching indexes.
            double[] linha = NaCultura(cultura, () => { CEstatistica.TabelaQuiQuadrado(49u, sep, tabela, out p, out double[] v); return v; });
            // Thirteen columns: p[9] is 0.05, where 49 degrees of freedom give 66.3386.
            Assert.Equal(13, p.Count);
            Assert.Equal(0.05, p[9], 9);
            Assert.Equal(66.3386, linha[9], 4);
            Assert.Equal(48.335, linha[6], 3);
            // An out variable cannot leave the lambda, so v is copied into linha. Returning 0 only
            // fits the Func<T> signature.
            NaCultura(cultura, () => { CEstatistica.TabelaQuiQuadrado(1u, sep, tabela, out p, out double[] v); linha = v; return 0; });
            // One degree of freedom: 3.84146 at index 9 (0.05) and 6.6349 at index 11.
            Assert.Equal(3.84146, linha[9], 5);
            Assert.Equal(6.6349, linha[11], 4);
        }

        [Fact]
        public void QualaLorTextResourcesFollowTheirReadersLayout()
        {
            // Reads the resources embedded in the assembly that holds CBlindagemBeta.
            var rm = new ResourceManager("QualaLor.Properties.Resources", typeof(CBlindagemBeta).Assembly);
            // X-ray spectra: a line "<index> <count>" before each IPEM/SR78 label, then count/10
            // pairs of lines (energies, cumulative values).
            List<string> sr = rm.GetString("SR78_IPEM").Split('\n').ToList();
            // There must be three labelled spectra.
            List<int> rotulos = Enumerable.Range(0, sr.Count).Where(i => sr[i].Contains("IPEM/SR78")).ToList();
            Assert.Equal(3, rotulos.Count);
            for (int k = 0; k < rotulos.Count; k++)
            {
                string[] anterior = CStringMistas.StrComApenasUmEspaco(sr[rotulos[k] - 1]).Split(' ');
                // The line before each label is numbered 1, 2, 3 in order.
                Assert.Equal(k + 1, Convert.ToInt32(anterior[0]));
                int pares = Convert.ToInt32(anterior[1]) / 10;
                // With count 40 there are 4 pairs, so the last cumulative line is 8 lines below
                // the label. Its last value must be 1.
                string ultima = sr[rotulos[k] + 2 * pares];
                Assert.Equal(1.0, CConverteMistas.ToDouble(ultima.Split(' ').Last()), 6);
            }
            // Environmental data: organ lines (id, name, weight) up to "Energia", then one value per organ.
            List<string> amb = rm.GetString("DadosAmbientais").Split('\n').ToList();
            // Energia is matched in the first tab field only.
            int energia = amb.FindIndex(s => s.Split('\t')[0].Contains("Energia"));
            // Energia at index 28 means 27 organ lines follow the first line.
            Assert.Equal(27, energia - 1);
            // The weights in the third field of the first 14 organ lines sum to 0.88.
            Assert.Equal(0.88, amb.Skip(1).Take(14).Sum(s => CConverteMistas.ToDouble(s.Split('\t')[2])), 9);
            // The first value line after Energia has 28 tab fields, against 27 organ lines.
            Assert.Equal(28, amb[energia + 1].Split('\t').Length);
            foreach (string textura in new[] { "TexturaCimento_Material", "TexturaPiso", "TexturaFumaca" })
                Assert.IsAssignableFrom<System.Drawing.Bitmap>(rm.GetObject(textura));
        }

        [Fact]
        public void PhantomCasesAndRainbowPaletteFollowTheirReaders()
        {
            // 005 Tag 0: "(<columns>)" on the CASE line, then "=<rows>;" and "=<slices>;".
            string[] eg = File.ReadAllText(Path.Combine(Raiz(), "MCEsDataSid", "Resources", "MASHFV17EGSData.txt")).Split('\n');
            // The first line containing CASE holds the column count.
            int caso = Array.FindIndex(eg, s => s.Contains("CASE"));
            // 241 columns in parentheses, then 145 rows and 1733 slices between '=' and ';' on the
            // next two lines.
            Assert.Equal(241, Convert.ToInt32(eg[caso].Split('(')[1].Split(')')[0]));
            Assert.Equal(145, Convert.ToInt32(eg[caso + 1].Split('=')[1].Split(';')[0]));
            Assert.Equal(1733, Convert.ToInt32(eg[caso + 2].Split('=')[1].Split(';')[0]));
            // DIP: one colour per line, stretched to 256 entries from red to violet.
            string arcoIris = File.ReadAllText(Path.Combine(Raiz(), "DIP", "Resources", "rainbow_gp.txt"));
            // The palette text is collapsed to single spaces and split into lines, one colour per
            // line.
            List<System.Drawing.Color> cores = RgbColor.Tabela256CoresArcoIris(
                CStringWF.ToListString(CStringMistas.StrComApenasUmEspaco(arcoIris), CStringMistas.cProximaLinha), CStringMistas.cEspacoBranco);
            Assert.Equal(256, cores.Count);
            // Entry 0 must be pure red.
            Assert.Equal(System.Drawing.Color.FromArgb(255, 0, 0).ToArgb(), cores[0].ToArgb());
        }

        /// <summary>
        /// 23:53:35 to 00:10:29 is 6 min 25 s before midnight plus 10 min 29 s after it, 16 min 54
        /// s = 16.9 min, so the date change must be counted.
        /// </summary>
        [Fact]
        public void EgsLstStartAndEndLinesWithTheAtSignGiveTheRunTime()
        {
            // The two line forms CControles documents for .egslst files.
            Assert.Equal(16.9, CControles.DuracaoSimulacaoEGSnrcMinutos("Start Date : 5 November 2018 @ 23:53:35 +0100",
                "Node End Time: 6 November 2018 @ 00:10:29 +0100 =", '@', ' ', ':'), 6);
        }
    }

    /// <summary>
    /// Kept apart from ResourcesTests: its lambdas use Point3D, and a closure class holding them
    /// cannot load without WPF.
    /// </summary>
    public class SpectraReaderTests
    {
        /// <summary>
        /// Skipped where PresentationCore cannot load.
        /// </summary>
        [WpfFact]
        public void SpectraReadersGiveTheCumulativeAndLocalProbabilities()
        {
            CListString discretos = CListString.ToCListString(CArquivosDados.listStrEnergyDiscreteSpectra);
            // false selects the discrete reader. Co-60 gives two lines whose Z values, the local
            // probabilities, sum to 1.
            CPoint3DCollection co60 = CForm.ToCPoint3DCollection(false, "01 - EDSpectra_Co60", discretos);
            Assert.Equal(2, co60.Count);
            Assert.Equal(1.332492, co60[1].X, 6);
            Assert.Equal(1.0, co60.Sum(p => p.Z), 6);
            CListString continuos = CListString.ToCListString(CArquivosDados.listStrEnergyContinuousSpectra);
            // true selects the continuous reader. The 70-point spectrum's cumulative Y ends at 1.
            CPoint3DCollection rx = CForm.ToCPoint3DCollection(true, "02 - ECSpectra_W80kV_2.5mmAl", continuos);
            Assert.Equal(70, rx.Count);
            Assert.Equal(1.0, rx[rx.Count - 1].Y, 6);
            CListString betas = CListString.ToCListString(CArquivosDados.listStrBetaEmitterSpectra);
            // The beta reader splits on spaces. The first beta spectrum has 20 points, the last at
            // energy 1.71066.
            CPoint3DCollection p32 = CForm.ToCPoint3DCollection_Beta(' ', "01 BESpectra", betas);
            Assert.Equal(20, p32.Count);
            Assert.Equal(1.71066, p32[19].X, 4);
        }
    }
}
