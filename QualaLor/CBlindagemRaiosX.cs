/*
 * Computes X-ray barrier quantities: attenuation factors from workload, use, occupancy and
 * distances, and barrier thicknesses from tabulated data. Three SortedList tables keyed by tube
 * potential in kV are built by CarregaDados. The constructor and every table-reading method call
 * it first, so each static call rebuilds the tables. Table lookups find the two keys bracketing V
 * and interpolate each needed column between them. EspessuraBlindagemRaiosX_Vetor also fits an
 * exponential to one interpolated row and inverts it for a thickness. The smaller helpers combine
 * half-value-layer counts, thicknesses and workloads by plain arithmetic.
 */
using C1.WPF.C1Chart;
using System;
using System.Collections.Generic;
using System.Windows;

namespace QualaLor
{
    public class CBlindagemRaiosX
    {
        /// <summary>
        /// The six y values paired, position by position, with the six columns of each row of the
        /// concrete table when fitting.
        /// </summary>
        private static readonly double[] vtrK_Concreto =
        {
            1.0e-5, 1.0e-4, 1.0e-3, 1.0e-2, 1.0e-1, 1.0
        };
        /// <summary>
        /// Column labels of the scatter-ratio table; an angle selects a column only by exact
        /// equality.
        /// </summary>
        private static readonly double[] vtrAnguloEspamento =
        {
            30.0, 45.0, 60.0, 90.0, 120.0, 135.0
        };
        /// <summary>
        /// Null until CarregaDados runs; the table-reading methods call CarregaDados before use.
        /// </summary>
        private static SortedList<double, double[]> sortedListVX_Concreto;
        private static SortedList<double, double[]> sortedListVa;
        /// <summary>
        /// Step table read by FatorReducaoKesp: each X is an upper kV limit and Y the factor for
        /// potentials up to that limit.
        /// </summary>
        private static readonly Point[] vtptr2df =
        {
            new Point(500, 1.0),
            new Point(1000, 20),
            new Point(2000, 300),
            new Point(3000, 700)
        };

        /// <summary>
        /// Four columns per kV row. SecondaryRayTransmission reads 0 and 2, and
        /// DirectRayTransmission reads 1 and 3, for the non-concrete and "Concreto" cases
        /// respectively.
        /// </summary>
        private static SortedList<double, double[]> sortedListV_CsrCdr_ChumboConcreto;
        /// <summary>
        /// Only index 1 is compared by the methods; any other name, including index 0, selects the
        /// first pair of columns.
        /// </summary>
        private static readonly string[] strsMaterialBlindagemRaiosX =
        {
            "Chumbo", "Concreto"
        };

        /// <summary>
        /// Loads the static tables, which are shared by all instances and overwritten on each
        /// construction.
        /// </summary>
        public CBlindagemRaiosX()
        {
            CarregaDados();
        }

        /// <summary>
        /// Replaces all three static tables with freshly built SortedLists; rows are kept sorted by
        /// kV key.
        /// </summary>
        public static void CarregaDados()
        {
            // TABELA 39.34
            SortedList<double, double[]> sl = new SortedList<double, double[]>
            {
                { 50, new double[]{ 2.0, 1.65, 1.0, 0.40, 0.0, 0.0 } },
                { 70, new double[]{ 5.8, 3.9, 2.4, 0.95, 0.05, 0.00 } },
                { 100, new double[]{9.0, 7.05, 4.2, 2.15, 0.45, 0.00 } },
                { 125, new double[]{11.0, 8.50,5.1, 3.2, 0.8, 0.00 } },
                { 150, new double[]{12.9, 10.0, 7.3, 4.1, 1.75, 0.00 } },
                { 200, new double[]{16.1, 13.0, 9.6, 6.5, 3.0, 0.5 } },
                { 250, new double[]{18.0, 14.5, 10.8, 7.4, 3.5, 0.60 } },
                { 300, new double[]{20.5, 16.5, 12.4, 8.5, 4.8, 1.1 } },
                { 400, new double[]{23.5, 19.2, 15.0, 11.0, 7.1, 3.0 } }
            };
            sortedListVX_Concreto = sl;
            // TABELA 39.33
            sl = new SortedList<double, double[]>
            {
                { 50.0, new double[]{ 0.0005, 0.0002, 0.00025, 0.00035, 0.0008, 0.0010 } },
                { 70.0, new double[]{ 0.00065, 0.00035, 0.00035, 0.0005, 0.0010, 0.0013 } },
                { 100, new double[]{ 0.0015, 0.0012, 0.0012, 0.0013, 0.0020, 0.0022 } },
                { 125, new double[]{ 0.0018, 0.0015, 0.0015, 0.0015, 0.0023, 0.0025 } },
                { 150, new double[]{ 0.0020, 0.0016, 0.0016, 0.0016, 0.0024, 0.0026 } },
                { 200, new double[]{ 0.0024, 0.0020, 0.0019, 0.0019, 0.0027, 0.0028 } },
                { 250, new double[]{ 0.0025, 0.0021, 0.0019, 0.0019, 0.0027, 0.0028 } },
                { 300, new double[]{ 0.0026, 0.0022, 0.0020, 0.0019, 0.0026, 0.0028 } },
                { 4000.0, new double[]{ 0.0027, 0.0027, 0.0027, 0.0027, 0.0027, 0.0027 } },
                { 6000.0, new double[]{ 0.0070, 0.0018, 0.0011, 0.0006, 0.0006, 0.0004 } }
            };
            sortedListVa = sl;
            // TABELA 39.30
            sl = new SortedList<double, double[]>
            {
                { 40, new double[]{ 0.006, 0.017, 0.001, 0.43 } },
                { 50, new double[]{ 0.006, 0.017, 0.43, 1.50 } },
                { 70, new double[]{ 0.017, 0.052, 0.84, 2.80 } },
                { 100, new double[]{ 0.027, 0.088, 1.60, 5.30 } },
                { 125, new double[]{ 0.028, 0.093, 2.00, 6.60 } },
                { 150, new double[]{ 0.030, 0.099, 2.24, 7.40 } },
                { 200, new double[]{ 0.052, 0.170, 2.50, 8.40 } },
                { 250, new double[]{ 0.088, 0.290, 2.80, 9.40 } },
                { 300, new double[]{ 0.147, 0.480, 3.10,10.40 } },
                { 400, new double[]{ 0.250, 0.830, 3.30,10.90 } },
                { 500, new double[]{ 0.360, 1.190, 3.60,11.70 } },
                { 1000, new double[]{ 0.790, 2.600, 4.40,14.70 } },
                { 2000, new double[]{ 1.250, 4.200, 6.40,21.00 } },
                { 3000, new double[]{ 1.450, 4.850, 7.40,24.50 } },
                { 4000, new double[]{ 1.600, 5.300, 8.80,29.20 } },
                { 6000, new double[]{ 1.690, 5.600, 10.40,34.50 } },
            };
            sortedListV_CsrCdr_ChumboConcreto = sl;

        }

        /// <summary>
        /// Computes P·d²/(W·U·T); for example, P = 0.1, d = 2, W = 1000 and U = T = 1 give 0.4/1000
        /// = 0.0004. A zero divisor yields infinity, or NaN if the numerator is also 0.
        /// </summary>
        public static double FatorDeAtenuacaoRaiosX_1M(double P,
                                                       double W,
                                                       double U,
                                                       double T,
                                                       double d)
        {
            return (P * Math.Pow(d, 2) / ((W * U * T)));
        }

        /// <summary>
        /// Same structure as the primary factor with two squared distances, the constant 400, and
        /// a, f and F in the divisor.
        /// </summary>
        public static double FatorDeAtenuacaoRaiosXEspalhados_1M(double P,
                                                                 double W,
                                                                 double T,
                                                                 double dsec,
                                                                 double desp,
                                                                 double F,
                                                                 double f,
                                                                 double a)
        {
            return (P * 400.0 * Math.Pow(dsec, 2) * Math.Pow(desp, 2) / (a * W * T * f * F));
        }

        public static double FatorDeAtenuacaoRaiosXFuga(int flagDT1T2,
                                                        double P,
                                                        double W,
                                                        double T,
                                                        double dsec,
                                                        double I,
                                                        double V)
        {
            double fator = ((P * Math.Pow(dsec, 2) / ((W * T))));
            try
            {
                double fatorIV = 0;
                if (flagDT1T2 == 1)
                    fatorIV = 600 * I;
                else if (flagDT1T2 == 2)
                {
                    if (V > 500)
                        throw new Exception("O potencial deve ser menor ou igual a 500 kV!!!");
                    fatorIV = 60 * I;
                }
                else
                {
                    if (V <= 500)
                        throw new Exception("O potencial dever ser maior do que 500 kV!!!");
                    fatorIV = 1000;
                }


                fator *= fatorIV;
            }
            catch (Exception e)
            {
                // A rejected V shows the message and skips the multiplication, so the caller gets
                // the unscaled P·dsec²/(W·T).
                MessageBox.Show(e.Message);
            }
            return (fator);
        }

        /// <summary>
        /// Overload taking a total time instead of W, T and I: P·dsec² is multiplied by 600, 60 or
        /// 1000 divided by tTotal, under the same flag and V rules.
        /// </summary>
        public static double FatorDeAtenuacaoRaiosXFuga(int flagDT1T2,
                                                        double P,
                                                        double tTotal,
                                                        double dsec,
                                                        double V)
        {
            double fator = ((P * Math.Pow(dsec, 2)));
            try
            {
                double fatorIV = 0;
                if (flagDT1T2 == 1)
                    fatorIV = 600 / tTotal;
                else if (flagDT1T2 == 2)
                {
                    if (V > 500)
                        throw new Exception("O potencial deve ser menor ou igual a 500 kV!!!");
                    fatorIV = 60 / tTotal;
                }
                else
                {
                    if (V <= 500)
                        throw new Exception("O potencial dever ser maior do que 500 kV!!!");
                    fatorIV = 1000 / tTotal;
                }


                fator *= fatorIV;
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }
            return (fator);
        }

        /// <summary>
        /// Calcula a espessura de blindagem de concreto segundo a Tabela 39.32.
        /// </summary>
        /// <param name="enumMaterial">Material de blindagem.</param>
        /// <param name="V">Potencial aplicado ao tubo de raios X [kV].</param>
        /// <param name="K">Quantidade de exposição máxima permitida [kGy]</param>
        /// <returns>Espessura, correlação, intercepção e inclinação</returns>
        public static double[] EspessuraBlindagemRaiosX_Vetor(EnumBarreirasRaiosX enumMaterial,
                                                              double V,
                                                              double K)
        {
            // Reloads the tables so sortedListVX_Concreto is populated even if no instance was
            // constructed.
            CarregaDados();
            SortedList<double, double[]> sl = null;
            double[] vtrK = null;
            if (enumMaterial == EnumBarreirasRaiosX.Concreto)
            {
                sl = sortedListVX_Concreto;
                vtrK = vtrK_Concreto;

            }

            int i = 0;
            // Leaves i at the first key above V, so Keys[i − 1] is the largest key ≤ V. V below 50
            // leaves i at 0 and the index throws.
            while (i < sl.Count && V >= sl.Keys[i])
                i++;

            double V1 = sl.Keys[i - 1];
            double[] vtr1 = sl.Values[i - 1];
            double[] vtrV = new double[vtr1.Length];
            Array.Copy(vtr1, vtrV, vtrV.Length);
            i = sl.Count - 1;

            // Scans down to the last key below V, so Keys[i + 1] is the smallest key ≥ V. For V =
            // 120 the two scans give V1 = 100 and V2 = 125.
            while (i >= 0 && V <= sl.Keys[i])
                i--;

            double V2 = sl.Keys[i + 1];


            // When V equals a key both brackets coincide and the copied row is used as is;
            // otherwise each of the six columns is interpolated between rows V1 and V2.
            if (V2 != V1)
            {
                double[] vtr2 = sl.Values[i + 1];
                for (i = 0; i < vtrV.Length; i++)
                    vtrV[i] = CMatematica.InterpolacaoLinear(V, new Point(V1, vtr1[i]), new Point(V2, vtr2[i]));
            }

            // Pairs the interpolated row values as x with the K decades as y and fits in MonologY
            // mode.
            CPointCollection pc = CPointCollection.ToCPointCollection(vtrV, vtrK);
            double inc = pc.Inclinacao(EnumTipoGrafico.MonologY);
            double intercep = pc.Intercepcao(EnumTipoGrafico.MonologY);
            double correl = pc.Correlacao(EnumTipoGrafico.MonologY);

            // Inverts K = intercep·e^(inc·x) to x = ln(K/intercep)/inc, then scales by the
            // inch-to-centimetre constant.
            double esp = Math.Log(K / intercep) /
                         inc * ConstantesRENVOTRA.convertePolegadaparaCentimetro;

            double[] vtrResultado = new double[] { esp, correl, intercep, inc };
            return (vtrResultado);
        }

        /// <summary>
        /// Returns only the thickness; the correlation, intercept and slope from the vector are
        /// dropped.
        /// </summary>
        public static double EspessuraBlindagemRaiosX_PrimariaEspalhada(EnumBarreirasRaiosX enumMaterial,
                                                                        double V,
                                                                        double K)
        {
            double[] vtr = EspessuraBlindagemRaiosX_Vetor(enumMaterial, V, K);

            return (vtr[0]);
        }



        /// <summary>
        /// Thickness as the number of half-value layers times the layer thickness, for example 3
        /// layers × xcsr.
        /// </summary>
        public static double EspessuraBlindagemRaiosX_Fuga(double ncsr, double xcsr)
        {
            return (ncsr * xcsr);
        }

        /// <summary>
        /// Takes the thicker of the two barriers and adds xcsr when they differ by less than xcdr.
        /// For example, 10 and 8 with xcdr = 5 differ by 2, giving 10 + xcsr.
        /// </summary>
        public static double EspessuraBlindagemRaiosX_Secundarios(double xesp,
                                                                  double xf,
                                                                  double xcsr,
                                                                  double xcdr)
        {
            double xs = Math.Max(xesp, xf);
            if (Math.Abs(xesp - xf) < xcdr)
                xs += xcsr;
            return (xs);
        }

        /// <summary>
        /// Calcula o fator de redução Kesp.
        /// </summary>
        /// <param name="V">Potencial aplicado [kV].</param>
        /// <returns></returns>
        public static double FatorReducaoKesp(double V)
        {
            // Returns the Y of the first point whose X is ≥ V, with no interpolation. V = 1500
            // gives 300, and V above 3000 gives 0.
            CarregaDados();
            double fatorKesp = 0;
            for (int i = 0; i < vtptr2df.Length; i++)
                if (V <= vtptr2df[i].X)
                {
                    fatorKesp = vtptr2df[i].Y;
                    break;
                }
            return (fatorKesp);
        }

        /// <summary>
        /// Looks up the scatter ratio at a tabulated angle, interpolating between kV rows. An angle
        /// not in vtrAnguloEspamento returns 0.
        /// </summary>
        public static double RazaoEspalhadaIncidente(double anguloEspalhamentoGraus, double V)
        {
            CarregaDados();
            double razaoEspalhadaIncidente = 0;

            for (int i = 0; i < vtrAnguloEspamento.Length; i++)
            {
                if (anguloEspalhamentoGraus == vtrAnguloEspamento[i])
                {
                    int pIndxI = int.MaxValue;
                    int pIndxF = 0;
                    // pIndxI ends as the last row with key ≤ V and pIndxF as the first row with
                    // key ≥ V. V = 100 makes both 2.
                    for (int iK_ = 0; iK_ < sortedListVa.Count; iK_++)
                    {
                        if (V >= sortedListVa.Keys[iK_])
                            pIndxI = iK_;
                        if (V <= sortedListVa.Keys[iK_])
                        {
                            pIndxF = iK_;
                            break;
                        }
                    }
                    if (pIndxI == pIndxF)
                        razaoEspalhadaIncidente = sortedListVa.Values[pIndxI][i];
                    else
                    {
                        // For V = 110 at 90°, rows 100 and 125 supply 0.0013 and 0.0015 to
                        // interpolate between.
                        double a_ = sortedListVa.Values[pIndxI][i];
                        double b_ = sortedListVa.Values[pIndxF][i];
                        // Equal neighbours skip interpolation; this covers the 300–4000 gap where
                        // the keys are far apart.
                        if (a_ == b_)
                            razaoEspalhadaIncidente = a_;
                        else
                        {
                            double va = sortedListVa.Keys[pIndxI];
                            double vb = sortedListVa.Keys[pIndxF];
                            razaoEspalhadaIncidente = CMatematica.InterpolacaoLinear(V,
                                                                                     new Point(va, a_),
                                                                                     new Point(vb, b_));
                        }
                    }
                    break;
                }
            }

            return (razaoEspalhadaIncidente);
        }

        public static double ConverteConcretoParaChumbo(double xConcreto, double V)
        {
            CarregaDados();

            // Same bracketing search as RazaoEspalhadaIncidente, over the four-column table.
            int pIndxI = int.MaxValue;
            int pIndxF = 0;
            for (int iK_ = 0; iK_ < sortedListV_CsrCdr_ChumboConcreto.Count; iK_++)
            {
                if (V >= sortedListV_CsrCdr_ChumboConcreto.Keys[iK_])
                    pIndxI = iK_;
                if (V <= sortedListV_CsrCdr_ChumboConcreto.Keys[iK_])
                {
                    pIndxF = iK_;
                    break;
                }
            }
            double csr_Chumbo;
            double cdr_Chumbo;
            if (pIndxI == pIndxF)
            {
                csr_Chumbo = sortedListV_CsrCdr_ChumboConcreto.Values[pIndxI][0];
                cdr_Chumbo = sortedListV_CsrCdr_ChumboConcreto.Values[pIndxI][2];
            }
            else
            {
                double csr_Chumbo_I = sortedListV_CsrCdr_ChumboConcreto.Values[pIndxI][0];
                double cdr_Chumbo_I = sortedListV_CsrCdr_ChumboConcreto.Values[pIndxI][2];

                double csr_Chumbo_F = sortedListV_CsrCdr_ChumboConcreto.Values[pIndxF][0];
                double cdr_Chumbo_F = sortedListV_CsrCdr_ChumboConcreto.Values[pIndxF][2];

                double va = sortedListV_CsrCdr_ChumboConcreto.Keys[pIndxI];
                double vb = sortedListV_CsrCdr_ChumboConcreto.Keys[pIndxF];
                csr_Chumbo = CMatematica.InterpolacaoLinear(V,
                                                            new Point(va, csr_Chumbo_I),
                                                            new Point(vb, csr_Chumbo_F));
                cdr_Chumbo = CMatematica.InterpolacaoLinear(V,
                                                            new Point(va, cdr_Chumbo_I),
                                                            new Point(vb, cdr_Chumbo_F));
            }
            // Scales the concrete thickness by column 0 over column 2, which
            // SecondaryRayTransmission treats as the concrete value. At V = 100 this gives
            // 10·0.027/1.60 ≈ 0.169.
            return (xConcreto * csr_Chumbo / cdr_Chumbo);
        }

        /// <summary>
        /// Reads column 0, or column 2 for "Concreto", at V, interpolating between the bracketing
        /// kV rows.
        /// </summary>
        public static double SecondaryRayTransmission(string strNomeMaterialBlindagem, double V)
        {
            CarregaDados();

            int pIndxI = int.MaxValue;
            int pIndxF = 0;
            for (int iK_ = 0; iK_ < sortedListV_CsrCdr_ChumboConcreto.Count; iK_++)
            {
                if (V >= sortedListV_CsrCdr_ChumboConcreto.Keys[iK_])
                    pIndxI = iK_;
                if (V <= sortedListV_CsrCdr_ChumboConcreto.Keys[iK_])
                {
                    pIndxF = iK_;
                    break;
                }
            }
            double csr;
            int iMaterial = 0;
            // The string comparison is exact and case-sensitive; any non-matching name keeps
            // column 0.
            if (strNomeMaterialBlindagem.Equals(strsMaterialBlindagemRaiosX[1]))
                iMaterial = 2;

            if (pIndxI == pIndxF)
                csr = sortedListV_CsrCdr_ChumboConcreto.Values[pIndxI][iMaterial];
            else
            {
                double csr_I = sortedListV_CsrCdr_ChumboConcreto.Values[pIndxI][iMaterial];

                double csr_F = sortedListV_CsrCdr_ChumboConcreto.Values[pIndxF][iMaterial];

                double va = sortedListV_CsrCdr_ChumboConcreto.Keys[pIndxI];
                double vb = sortedListV_CsrCdr_ChumboConcreto.Keys[pIndxF];
                csr = CMatematica.InterpolacaoLinear(V,
                                                     new Point(va, csr_I),
                                                     new Point(vb, csr_F));
            }
            return (csr);
        }
        /// <summary>
        /// Mirrors SecondaryRayTransmission but reads column 1, or column 3 for "Concreto".
        /// </summary>
        public static double DirectRayTransmission(string strNomeMaterialBlindagem, double V)
        {
            CarregaDados();

            int pIndxI = int.MaxValue;
            int pIndxF = 0;
            for (int iK_ = 0; iK_ < sortedListV_CsrCdr_ChumboConcreto.Count; iK_++)
            {
                if (V >= sortedListV_CsrCdr_ChumboConcreto.Keys[iK_])
                    pIndxI = iK_;
                if (V <= sortedListV_CsrCdr_ChumboConcreto.Keys[iK_])
                {
                    pIndxF = iK_;
                    break;
                }
            }
            double cdr;
            int iMaterial = 1;
            if (strNomeMaterialBlindagem.Equals(strsMaterialBlindagemRaiosX[1]))
                iMaterial = 3;

            if (pIndxI == pIndxF)
                cdr = sortedListV_CsrCdr_ChumboConcreto.Values[pIndxI][iMaterial];
            else
            {
                double cdr_I = sortedListV_CsrCdr_ChumboConcreto.Values[pIndxI][iMaterial];

                double cdr_F = sortedListV_CsrCdr_ChumboConcreto.Values[pIndxF][iMaterial];

                double va = sortedListV_CsrCdr_ChumboConcreto.Keys[pIndxI];
                double vb = sortedListV_CsrCdr_ChumboConcreto.Keys[pIndxF];
                cdr = CMatematica.InterpolacaoLinear(V,
                                                     new Point(va, cdr_I),
                                                     new Point(vb, cdr_F));
            }
            return (cdr);
        }

        /// <summary>
        /// Number of half-value layers needed for a transmission Bfx: −log2(0.125) = 3. Bfx ≥ 1
        /// gives zero or a negative count.
        /// </summary>
        public static double NumeroCSR(double Bfx)
        {
            return (-Math.Log(Bfx, 2));
        }

        /// <summary>
        /// Workload as time multiplied by current for radiography alone.
        /// </summary>
        public static double CargaTrabalho(double tradiografia,
                                           double Iradiografia)
        {
            return (tradiografia * Iradiografia);
        }
        /// <summary>
        /// Only the fluoroscopy term is multiplied by 60; for example, 100·5 + 2·60·3 = 500 + 360 =
        /// 860.
        /// </summary>
        public static double CargaTrabalho(double tradiografia,
                                           double Iradiografia,
                                           double tfluoroscopia,
                                           double Ifluoroscopia)
        {
            return (tradiografia * Iradiografia +
                    tfluoroscopia * 60 * Ifluoroscopia);
        }


    }

}
