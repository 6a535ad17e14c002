/*
 * Holds tables and formulas for gamma shielding. It keeps per-nuclide data lists, mi values for
 * three materials tabulated at 13 energies, and buildup tables for five materials indexed by
 * energy and by six relaxation lengths. The two lookup tables are static but are filled only by
 * the instance constructor, so MiInterpolado and Buildup need a CBlindagemGama to have been
 * created first, and each new instance rebuilds them. The methods compose: Gamao2 or
 * GamaoPonderado give the source value, TaxaExposicao the unshielded rate at distance d,
 * MiInterpolado and Buildup the material data, then the shielded TaxaExposicao or
 * TaxaDoseEquivalente, while the thickness helpers invert the exponential.
 */
using System;
using System.Collections.Generic;
using System.Windows;

namespace QualaLor
{
    public class CBlindagemGama
    {
        /// <summary>
        /// Energy grid shared by every mi array: its 13 entries line up index for index with the 13
        /// values stored per material, so both must change together.
        /// </summary>
        private static readonly double[] vtrEnergiasInterpolacao = new double[] 
            { 
            0.1,0.15,0.2,0.3,0.5,0.8,1,1.5,2,3,5,8,10 
            };

        /// <summary>
        /// Relaxation-length grid. Its length and order must match the six values in every buildup
        /// row, because Buildup uses the same index into both.
        /// </summary>
        public static double[] vtrComprimentosDeRelaxaoInterpolacao = new double[] { 1, 2, 4, 7, 10, 15 };
        /// <summary>
        /// Maps a material name to its mi array, keyed by the names read from
        /// ListStrMaterialBlindagem.
        /// </summary>
        private static SortedList<string, double[]> sortedListMaterialBlindagemMiInterpolacao;
        /// <summary>
        /// Maps a material name to a table from energy to a six-value buildup row. SortedList keeps
        /// the energy keys ascending, which the bracketing searches in Buildup rely on.
        /// </summary>
        private static SortedList<string, SortedList<double, double[]>> sortedListBuildup;

        public CBlindagemGama()
        {
            SortedListNomeMNGamao = new SortedList<string, double>()
            {
                {"Flúor-18",0.000000000418},
                {"Gálio-67",0.000000000418},
                {"Tecnécio-99m",0.021},
                {"Iodo-131",0.000000000418 },
                {"Tálio-201",0.000000000418}
            };

            // Three numbers per nuclide, keyed by display name like the other nuclide lists.
            SortedListNomeGamaoEnergiaPercentual = new SortedList<string, List<double>>()
            {
                {"Sódio-22",new List<double>(){0.00000000837,0.511,0.643}},
                {"Sódio-24",new List<double>(){0.0000000128,2.754,1}},
                {"Cobalto-57",new List<double>(){0.000000000628,0.122,0.86}},
                {"Cobalto-60",new List<double>(){0.0000000092,1.332,1}},
                {"Tecnécio-99m",new List<double>(){0.000000000418,0.14,0.89}},
                {"Iodo-125",new List<double>(){0.000000000488,0.035,0.065}},
                {"Iodo-131",new List<double>(){0.00000000153,0.364,0.81}},
                {"Césio-137",new List<double>(){0.00000000230,0.662,0.946}},
                {"Irídio-192",new List<double>(){0.00000000335,0.316,1}}
            };

            // The mi table keys are read back from this list by index, so its first three entries
            // must stay the names the following arrays belong to.
            ListStrMaterialBlindagem = new CListString()
            {
                "Água",
                "Chumbo",
                "Ferro"
            };

            sortedListMaterialBlindagemMiInterpolacao = new SortedList<string, double[]>();

            // Thirteen values, one per entry of vtrEnergiasInterpolacao; the arrays for indices 1
            // and 2 follow the same order.
            sortedListMaterialBlindagemMiInterpolacao.Add(ListStrMaterialBlindagem[0],
                new double[]
                {
                    0.167,
                    0.1490,
                    0.1360,
                    0.1180,
                    0.0970,
                    0.0790,
                    0.0710,
                    0.0560,
                    0.0490,
                    0.0400,
                    0.0300,
                    0.0240,
                    0.0220
                });

            sortedListMaterialBlindagemMiInterpolacao.Add(ListStrMaterialBlindagem[1],
                new double[]
                {
                    59.7,
                    20.8,
                    10.15,
                    4.02,
                    1.64,
                    0.945,
                    0.7710,
                    0.579,
                    0.516,
                    0.476,
                    0.482,
                    0.518,
                    0.552
                });

            sortedListMaterialBlindagemMiInterpolacao.Add(ListStrMaterialBlindagem[2],
                new double[]
                {
                    2.72,
                    1.4450,
                    1.09,
                    0.8380,
                    0.655,
                    0.525,
                    0.470,
                    0.3830,
                    0.3350,
                    0.2850,
                    0.2470,
                    0.2330,
                    0.2320
                });

            sortedListBuildup = new SortedList<string, SortedList<double, double[]>>();

            // Each key is a photon energy and each row follows
            // vtrComprimentosDeRelaxaoInterpolacao. The row count differs per material: seven
            // here, five for Estanho, eight for the rest.
            SortedList<double, double[]> vtrJaneira1Pessoa = new SortedList<double, double[]>();
            vtrJaneira1Pessoa.Add(0.5, new double[] { 2.63, 4.29, 9.05, 20.0, 35.9, 74.9 });
            vtrJaneira1Pessoa.Add(1.0, new double[] { 2.26, 3.39, 6.27, 11.5, 18.0, 30.8 });
            vtrJaneira1Pessoa.Add(2.0, new double[] { 1.84, 2.63, 4.28, 6.96, 9.87, 14.4 });
            vtrJaneira1Pessoa.Add(3.0, new double[] { 1.69, 2.31, 3.57, 5.51, 7.48, 10.8 });
            vtrJaneira1Pessoa.Add(4.0, new double[] { 1.58, 2.10, 3.12, 4.63, 6.19, 8.54 });
            vtrJaneira1Pessoa.Add(6.0, new double[] { 1.45, 1.86, 2.63, 3.76, 4.86, 6.78 });
            vtrJaneira1Pessoa.Add(8.0, new double[] { 1.36, 1.69, 2.30, 3.16, 4.00, 5.47 });

            SortedList<double, double[]> iron1Pessoa = new SortedList<double, double[]>();
            iron1Pessoa.Add(0.5, new double[] { 2.07, 2.94, 4.87, 8.31, 12.4, 20.6 });
            iron1Pessoa.Add(1.0, new double[] { 1.92, 2.74, 4.57, 7.81, 11.6, 18.9 });
            iron1Pessoa.Add(2.0, new double[] { 1.69, 2.35, 3.76, 6.11, 8.78, 13.7 });
            iron1Pessoa.Add(3.0, new double[] { 1.58, 2.13, 3.32, 5.26, 7.41, 11.4 });
            iron1Pessoa.Add(4.0, new double[] { 1.48, 1.90, 2.95, 4.61, 6.46, 9.92 });
            iron1Pessoa.Add(6.0, new double[] { 1.35, 1.71, 2.48, 3.81, 5.35, 8.39 });
            iron1Pessoa.Add(8.0, new double[] { 1.27, 1.55, 2.17, 3.27, 4.58, 7.33 });
            iron1Pessoa.Add(10.0, new double[] { 1.22, 1.44, 1.95, 2.89, 4.07, 6.70 });

            SortedList<double, double[]> tinSweden1Pessoa = new SortedList<double, double[]>();
            tinSweden1Pessoa.Add(1.0, new double[] { 1.65, 2.24, 3.40, 5.18, 7.19, 10.5 });
            tinSweden1Pessoa.Add(2, new double[] { 1.58, 2.13, 3.27, 5.12, 7.13, 11.0 });
            tinSweden1Pessoa.Add(4.0, new double[] { 1.39, 1.80, 2.69, 4.31, 6.30, 6.30 });
            tinSweden1Pessoa.Add(6.0, new double[] { 1.27, 1.57, 2.27, 3.72, 5.77, 11.0 });
            tinSweden1Pessoa.Add(10.0, new double[] { 1.16, 1.33, 1.77, 2.81, 4.53, 9.68 });

            SortedList<double, double[]> leadUS1Pessoa = new SortedList<double, double[]>();
            leadUS1Pessoa.Add(0.50, new double[] { 1.24, 1.39, 1.63, 1.87, 2.08, 2.08 });
            leadUS1Pessoa.Add(1.0, new double[] { 1.38, 1.68, 2.18, 2.80, 3.40, 4.20 });
            leadUS1Pessoa.Add(2.0, new double[] { 1.40, 1.76, 2.41, 3.36, 4.35, 5.94 });
            leadUS1Pessoa.Add(3.0, new double[] { 1.36, 1.71, 2.42, 3.55, 4.82, 7.18 });
            leadUS1Pessoa.Add(4.0, new double[] { 1.28, 1.56, 2.18, 3.29, 4.69, 7.70 });
            leadUS1Pessoa.Add(6.0, new double[] { 1.19, 1.40, 1.87, 2.97, 4.69, 9.53 });
            leadUS1Pessoa.Add(8.0, new double[] { 1.14, 1.30, 1.69, 2.61, 4.18, 9.08 });
            leadUS1Pessoa.Add(10.0, new double[] { 1.11, 1.24, 1.54, 2.27, 3.54, 7.70 });

            SortedList<double, double[]> uranium1Pessoa = new SortedList<double, double[]>();
            uranium1Pessoa.Add(0.5, new double[] { 1.17, 1.28, 1.45, 1.60, 1.73, 1.73 });
            uranium1Pessoa.Add(1.0, new double[] { 1.30, 1.53, 1.90, 2.32, 2.70, 3.60 });
            uranium1Pessoa.Add(2.0, new double[] { 1.33, 1.62, 2.15, 2.87, 3.56, 4.89 });
            uranium1Pessoa.Add(3.0, new double[] { 1.29, 1.57, 2.13, 3.02, 3.99, 5.94 });
            uranium1Pessoa.Add(4.0, new double[] { 1.25, 1.49, 2.02, 2.94, 4.06, 6.47 });
            uranium1Pessoa.Add(6.0, new double[] { 1.18, 1.37, 1.82, 2.74, 4.12, 7.79 });
            uranium1Pessoa.Add(8.0, new double[] { 1.13, 1.27, 1.61, 2.39, 3.65, 7.36 });
            uranium1Pessoa.Add(10.0, new double[] { 1.10, 1.21, 1.48, 2.12, 3.21, 6.58 });

            // These buildup keys include Estanho and Urânio, which have no mi array, so
            // MiInterpolado has no data for them.
            sortedListBuildup.Add("Água", vtrJaneira1Pessoa);
            sortedListBuildup.Add("Ferro", iron1Pessoa);
            sortedListBuildup.Add("Estanho", tinSweden1Pessoa);
            sortedListBuildup.Add("Chumbo", leadUS1Pessoa);
            sortedListBuildup.Add("Urânio", uranium1Pessoa);

            // Each point is (NF, energy) in the order Gamao2 and GamaoPonderado read it; both
            // listed nuclides carry two entries.
            List<Point> vtrNFDesEnergiaNa24 = new List<Point>()
            {
                new Point(1.000, 1.37),
                new Point(1.000, 2.75)
                };

            SortedListNomeNFDesEnergia = new SortedList<string, List<Point>>()
            {
                {"Sódio-24",vtrNFDesEnergiaNa24}
            };

            List<Point> vtrNFDesEnergiaCo60 = new List<Point>()
            {
                new Point(1.000, 1.173),
                new Point(1.000, 1.332)
                };

            SortedListNomeNFDesEnergia.Add("Cobalto-60", vtrNFDesEnergiaCo60);
        }

        public CListString ListStrMaterialBlindagem
        {
            get; set;
        }

        public SortedList<string, List<double>> SortedListNomeGamaoEnergiaPercentual
        {
            get; set;
        }

        public SortedList<string, double> SortedListNomeMNGamao
        {
            get; set;
        }

        public SortedList<string, List<Point>> SortedListNomeNFDesEnergia
        {
            get; set;
        }

        public static double Gamao(double NFDes, double Energia)
        {
            return 3.65e-09 * NFDes * Energia;
        }

        /// <summary>
        /// Returns both forms in one point: X is the Gamao value and Y is that value rescaled by
        /// the ratio of the two ConstantesRENVOTRA factors.
        /// </summary>
        public static Point Gamao2(double NFDes, double Energia)
        {
            double gamao = Gamao(NFDes, Energia);
            double gamao2 = gamao * ConstantesRENVOTRA.converteCiparaMBq / ConstantesRENVOTRA.converteRparaCporKG;
            return new Point(gamao, gamao2);
        }

        /// <summary>
        /// Gamao rendimento * NF da energia
        /// </summary>
        /// <param name="listaPointNFDesEnergia">pt.X = NF e pt.Y = Energia</param>
        public static List<Point> Gamao2(List<Point> listaPointNFDesEnergia)
        {
            // Maps each (NF, energy) pair through the scalar Gamao2 in input order, so results
            // pair by index with the list from MiInterpolado.
            List<Point> vtrPtGamao2 = new List<Point>();
            for (int i = 0; i < listaPointNFDesEnergia.Count; i++)
                vtrPtGamao2.Add(Gamao2(listaPointNFDesEnergia[i].X, listaPointNFDesEnergia[i].Y));
            return vtrPtGamao2;
        }

        /// <summary>
        /// Sums NF·energy over all entries and multiplies by the same constant Gamao uses, so it
        /// equals the sum of Gamao per entry. For the Cobalto-60 list, 1.173 + 1.332 = 2.505,
        /// giving about 9.14e-09. An empty list gives 0.
        /// </summary>
        public static double GamaoPonderado(List<Point> listaPointNFDesEnergia)
        {
            double gamaoPonderado = 0;
            for (int i = 0; i < listaPointNFDesEnergia.Count; i++)
                gamaoPonderado += listaPointNFDesEnergia[i].X * listaPointNFDesEnergia[i].Y;
            gamaoPonderado *= 3.65e-09;
            return gamaoPonderado;
        }

        public static double MIExtrapoladoMenorAlnBx(double energiaFoton, double[] vtrEnergia, double[] vtrMi)
        {
            // Fits the given points with CPointCollection in MonologX mode, then evaluates
            // CMatematica.FuncaoAlnBx at energiaFoton using the fitted slope and intercept.
            // MiInterpolado calls it only with the three lowest-energy table points.
            CPointCollection crv = CPointCollection.ToCPointCollection(vtrEnergia, vtrMi);
            double M = crv.Inclinacao(EnumTipoGrafico.MonologX);
            double B = crv.Intercepcao(EnumTipoGrafico.MonologX);
            double mi = CMatematica.FuncaoAlnBx(M, B, energiaFoton);
            return mi;
        }

        public static double MiInterpolado(string strNomeMaterial, double energiaFoton)
        {
            double[] vtrMi = null;
            // Linear scan of the keys for an exact, case-sensitive match. An unknown name leaves
            // vtrMi null, and the indexing below then throws NullReferenceException.
            for (int i = 0; i < sortedListMaterialBlindagemMiInterpolacao.Count; i++)
            {
                if (sortedListMaterialBlindagemMiInterpolacao.Keys[i].Equals(strNomeMaterial))
                {
                    vtrMi = sortedListMaterialBlindagemMiInterpolacao.Values[i];
                    break;
                }
            }
            double mi;
            // At exactly 0.1 the first table value is used directly. Below it, the value is
            // extrapolated from the 0.1, 0.15 and 0.2 entries instead of interpolated.
            if (energiaFoton <= vtrEnergiasInterpolacao[0])
            {
                if (energiaFoton == vtrEnergiasInterpolacao[0]) mi = vtrMi[0];
                else
                {
                    double[] vtrEnergias = new double[] { vtrEnergiasInterpolacao[0], vtrEnergiasInterpolacao[1], vtrEnergiasInterpolacao[2] };
                    double[] vtrMis = new double[] { vtrMi[0], vtrMi[1], vtrMi[2] };
                    mi = MIExtrapoladoMenorAlnBx(energiaFoton, vtrEnergias, vtrMis);
                }
            }
            else
            {
                // Above the first grid energy, the two indices from RotulosEValoresMinMax0 select
                // the mi values paired with energiaMin and energiaMax, and mi is interpolated
                // between those two points.
                CMatematica.RotulosEValoresMinMax0(energiaFoton, vtrEnergiasInterpolacao, out int iRotuloMin, out int iRotuloMax,
                             out double energiaMin, out double energiaMax);
                double miMin = vtrMi[iRotuloMin];
                double miMax = vtrMi[iRotuloMax];
                mi = CMatematica.InterpolacaoLinear(energiaFoton, new Point(energiaMin, miMin),
                                                    new Point(energiaMax, miMax));
            }
            return mi;
        }

        public static List<double> MiInterpolado(string strNomeMaterial,
                                                List<Point> listaPointNFDesEnergia)
        {
            // Reads only the Y (energy) of each point. The result keeps input order, as the
            // three-argument TaxaExposicao expects for listaDoubleMI.
            List<double> vtrRetorno = new List<double>();
            for (int i = 0; i < listaPointNFDesEnergia.Count; i++)
                vtrRetorno.Add(MiInterpolado(strNomeMaterial, listaPointNFDesEnergia[i].Y));
            return vtrRetorno;
        }

        /// <summary>
        /// NÃO MONOENERGÉTICO
        /// </summary>
        public static double Buildup(string strMaterial, double energiaFoton, double comprimentoDeRelaxao)
        {
            // The first loop takes the grid entry just before the first value greater than the
            // requested length; the second takes the entry just after the last value smaller than
            // it. For a length of 5 these are index 2 (4) and index 3 (7). The lookups expect a
            // length strictly between 1 and 15.
            double comprimentoDeRelaxaoMin = 0;
            double comprimentoDeRelaxaoMax = 0;
            int ilmin;
            int iRotuloMin = 0;
            int iRotuloMax = 0;
            for (ilmin = 0; ilmin < vtrComprimentosDeRelaxaoInterpolacao.Length;
                ilmin++)
            {
                if (vtrComprimentosDeRelaxaoInterpolacao[ilmin] >
                    comprimentoDeRelaxao)
                {
                    iRotuloMin = ilmin - 1;
                    comprimentoDeRelaxaoMin = vtrComprimentosDeRelaxaoInterpolacao[iRotuloMin];
                    break;
                }
            }

            for (ilmin =
                   vtrComprimentosDeRelaxaoInterpolacao.Length - 1;
                ilmin >= 0; ilmin--)
            {
                if (vtrComprimentosDeRelaxaoInterpolacao[ilmin] <
                    comprimentoDeRelaxao)
                {
                    iRotuloMax = ilmin + 1;
                    comprimentoDeRelaxaoMax = vtrComprimentosDeRelaxaoInterpolacao[iRotuloMax];
                    break;
                }
            }

            bool bMenMinVttrBuild = false;
            double buildupMinCompMin = 0;
            double buildupMinEngMin = 0;
            double energiaEspecificaMin = 0;
            SortedList<double, double[]> vttrBuildup = new SortedList<double, double[]>();
            double[] vtrBuildupEng = null;
            for (int i = 0; i < sortedListBuildup.Count; i++)
            {
                if (sortedListBuildup.Keys[i].Equals(strMaterial))
                {
                    vttrBuildup = sortedListBuildup.Values[i];
                    // Below the material's lowest tabulated energy, the first row is passed to
                    // CMatematica.Multiplicacao with the factor ln(E0/E + e), and no energy
                    // interpolation follows. For Água (E0 = 0.5) at 0.25 that factor is ln(2 + e)
                    // ≈ 1.55.
                    bMenMinVttrBuild = (energiaFoton < vttrBuildup.Keys[0]);
                    if (bMenMinVttrBuild)
                        vtrBuildupEng = CMatematica.Multiplicacao(Math.Log((vttrBuildup.Keys[0] / energiaFoton) + Math.E), vttrBuildup.Values[0]);
                    else
                    {
                        // Otherwise the row just before the first key greater than energiaFoton is
                        // taken; e.g. Água at 1.5 uses the 1.0 row. The energy must stay below the
                        // material's last key for a row to be found.
                        for (int k = 0; k < vttrBuildup.Count; k++)
                        {
                            if (vttrBuildup.Keys[k] > energiaFoton)
                            {
                                energiaEspecificaMin = vttrBuildup.Keys[k - 1];
                                vtrBuildupEng = vttrBuildup.Values[k - 1];
                                break;
                            }
                        }
                    }
                    // These are the row's values at the two relaxation indices; for the Água 1.0
                    // row at length 5 they are 6.27 and 11.5.
                    buildupMinCompMin = vtrBuildupEng[iRotuloMin];
                    buildupMinEngMin = vtrBuildupEng[iRotuloMax];
                    break;
                }
            }
            Point o = new Point(comprimentoDeRelaxaoMin, buildupMinCompMin);
            Point o1 = new Point(comprimentoDeRelaxaoMax, buildupMinEngMin);
            // Interpolates over relaxation length on the lower (or scaled) row. This is the final
            // result when the energy was below the table.
            double buildupInterpoladoCompOCR = CMatematica.InterpolacaoLinear(comprimentoDeRelaxao, o, o1);
            double buildupInterpolado;
            if (bMenMinVttrBuild)
                buildupInterpolado = buildupInterpoladoCompOCR;
            else
            {
                double energiaEspecificaMax = 0;
                // Mirror search for the row just above the energy: the last key smaller than
                // energiaFoton, plus one. Água at 1.5 gives the 2.0 row, with 4.28 and 6.96 at
                // length 5.
                for (int k = vttrBuildup.Count - 1; k >= 0; k--)
                {
                    if (vttrBuildup.Keys[k] < energiaFoton)
                    {
                        energiaEspecificaMax = vttrBuildup.Keys[k + 1];
                        vtrBuildupEng = vttrBuildup.Values[k + 1];
                        break;
                    }
                }
                buildupMinCompMin = vtrBuildupEng[iRotuloMin];
                buildupMinEngMin = vtrBuildupEng[iRotuloMax];
                o = new Point(comprimentoDeRelaxaoMin, buildupMinCompMin);
                o1 = new Point(comprimentoDeRelaxaoMax, buildupMinEngMin);
                double buildupInterpoladoCompECR = CMatematica.InterpolacaoLinear(comprimentoDeRelaxao, o, o1);
                // The two relaxation-interpolated values are then interpolated over energy between
                // the lower and upper row keys (1.0 and 2.0 in the example), so the result is
                // interpolated in both directions.
                o = new Point(energiaEspecificaMin, buildupInterpoladoCompOCR);
                o1 = new Point(energiaEspecificaMax, buildupInterpoladoCompECR);
                buildupInterpolado = CMatematica.InterpolacaoLinear(energiaFoton, o, o1);
            }
            return buildupInterpolado;
        }

        /// <returns>Taxa de exposição para fontes de Rn, HDR ou outras inferiores ou iguais a 2.7788685E+8 Bq</returns>
        public static double TaxaExposicao(double gamao, double A, double d)
        {
            // Rejects a zero or negative distance before the inverse-square division; e.g. gamao
            // 2, A 3 and d 2 give 6 / 4 = 1.5.
            if (d <= 0) throw new DivideByZeroException("d não pode ser negativo ou nulo!!!");
            return (gamao * A) / Math.Pow(d, 2);
        }

        public static List<double> TaxaExposicao(List<Point> listaPointGamao2, double A, double d)
        {
            var TE0 = new List<double>();
            // Uses only X (the unconverted Gamao value) of each Gamao2 point, with the same
            // activity and distance for every entry.
            for (int i = 0; i < listaPointGamao2.Count; i++) TE0.Add(TaxaExposicao(listaPointGamao2[i].X, A, d));
            return TE0;
        }

        /// <summary>
        /// Taxa de exposição para fontes PET acima de (2.7788685E+8).Bq
        /// </summary>
        public static double TaxaExposicao(List<double> listaDoubleTE0, List<double> listaDoubleMI, double x)
        {
            double TE = 0;
            // Each unshielded rate is attenuated by exp(-mi·x) using the mi at the same index, and
            // the results are summed. listaDoubleMI must hold at least as many entries as
            // listaDoubleTE0, and no buildup factor is applied here.
            for (int i = 0; i < listaDoubleTE0.Count; i++) TE += listaDoubleTE0[i] * Math.Exp(-(listaDoubleMI[i]) * x);
            return TE;
        }

        public static double TaxaDoseEquivalente(double taxaExposicao)
        {
            // Scales an exposure rate by the fixed factor 34.
            return 34 * taxaExposicao;
        }

        public static double TaxaDoseEquivalente(double taxaDoseEquivalenteLivre,
                                                 double Buildup,
                                                 double mi,
                                                 double x)
        {
            // Attenuates the free rate by exp(-mi·x) and multiplies by the buildup factor; with
            // Buildup = 1 this reduces to plain exponential attenuation.
            return Buildup * taxaDoseEquivalenteLivre * Math.Exp(-(mi) * x);
        }

        public static double EspessuraBoaGeometria(double mi, double taxaLivre, double taxaLimite)
        {
            // Solves taxaLivre·exp(-mi·x) = taxaLimite for x; e.g. mi 0.5 and rates of 100 and 10
            // give ln 10 / 0.5 ≈ 4.61. A limit above the free rate gives a negative thickness.
            return Math.Log(taxaLivre / taxaLimite) / mi;
        }

        /// <summary>
        /// Camada de Semi-Redução
        /// </summary>
        public static double HalfValueThickness(double mi)
        {
            // Thickness at which exp(-mi·x) equals one half; e.g. the 0.7710 value at the 1.0 grid
            // energy gives ln 2 / 0.771 ≈ 0.90.
            return Math.Log(2) / mi;
        }

        /// <summary>
        /// Camada de Décima Redução
        /// </summary>
        public static double TenthValueThickness(double mi)
        {
            // Same form for a factor of ten; it equals EspessuraBoaGeometria when taxaLivre is ten
            // times taxaLimite.
            return Math.Log(10) / mi;
        }
    }
}
