/*
 * Static statistics helpers and test drivers for pseudorandom number generators. The first group
 * reduces arrays, matrices, 3-D voxel buffers and point collections to central-tendency and
 * dispersion values, mostly by flattening through CConverteWF and delegating to one double[] or
 * byte[] overload. The byte[], bool[] and double[] Mediana overloads and both ContaFrequencias
 * overloads sort the array they receive in place. The second group draws samples from the
 * generators in RandomGenerator, chosen by flagGNA 0, 1 or 3 or by an ACM parameter triple, writes
 * them to a text file and returns period, seed, parity, subinterval, covariance or chi-square
 * results; several of them reset the generators' shared static state before each run. The
 * chi-square path runs TesteSubintervalos for growing sample sizes and scores each histogram with
 * ChiQuadrado, and TabelaQuiQuadrado with PercentualNaoRejeicaoHNula turns those scores into
 * non-rejection percentages read from a text table.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Media.Media3D;
using System.Activities.Presentation;
using MathNet.Numerics;
using MathNet.Numerics.LinearAlgebra;
using MathNet.Numerics.LinearAlgebra.Double;
using MathNet.Numerics.Statistics;

namespace QualaLor
{
    /// <summary>
    /// Métodos estatísticos e testes de geradores pseudoaleatórios (PI = MonteCarlo = Buffon)
    /// https://pt.wikipedia.org/wiki/M%C3%A9todo_de_Monte_Carlo
    /// https://en.wikipedia.org/wiki/Buffon%27s_needle_problem
    /// </summary>
    public partial class CEstatistica
    {
        /// <summary>
        /// Per-instance lookup from a central-tendency measure to the double[] function that
        /// computes it, filled by the constructor; being a SortedList, it iterates in the enum's
        /// numeric order, not in insertion order.
        /// </summary>
        public SortedList<EnumMedidasTendencia, fdToR_Array1DR> sortListParametrosReaisDePosicao;
        public SortedList<EnumMedidasTendencia, fdToByte_Array1DByte> sortListParametrosByteDePosicao;

        /// <summary>
        /// Each vt... array holds every value of its enum, read once when the type is initialized
        /// and shared by all callers; Enum.GetValues returns them ordered by underlying value.
        /// </summary>
        public static EnumMedidasTendencia[] vtEnumMedidasTendencia = (EnumMedidasTendencia[])Enum.GetValues(typeof(EnumMedidasTendencia));
        public static EnumFacesVoi[] vtEnumFacesParalelepipedo = (EnumFacesVoi[])Enum.GetValues(typeof(EnumFacesVoi));
        public static EnumNomesDimensoesFantoma[] vtEnumNomesDimensoesFantoma = (EnumNomesDimensoesFantoma[])Enum.GetValues(typeof(EnumNomesDimensoesFantoma));

        /// <summary>
        /// The description dictionaries are static as well, so they are built once and every
        /// instance and caller reads the same objects.
        /// </summary>
        public static EnumDescripionDictionary<EnumMedidasTendencia> dicionarioEnumMedidasTendencia = new EnumDescripionDictionary<EnumMedidasTendencia>();
        public static EnumDescripionDictionary<EnumFacesVoi> dicionarioEnumFacesParalelepipedo = new EnumDescripionDictionary<EnumFacesVoi>();
        public static EnumDescripionDictionary<EnumNomesDimensoesFantoma> dicionarioEnumNomesDimensoesFantoma = new EnumDescripionDictionary<EnumNomesDimensoesFantoma>();
        public static DistributionFamily[] vtEnumFDP = (DistributionFamily[])Enum.GetValues(typeof(DistributionFamily));
        public static EnumDescripionDictionary<DistributionFamily> dicionarioEnumFDP = new EnumDescripionDictionary<DistributionFamily>();

        public static EnumTipoColecaoRadioButton[] vtEnumTipoColecaoRadioButton = (EnumTipoColecaoRadioButton[])Enum.GetValues(typeof(EnumTipoColecaoRadioButton));
        public static EnumDescripionDictionary<EnumTipoColecaoRadioButton> dicionarioEnumTipoColecaoRadioButton = new EnumDescripionDictionary<EnumTipoColecaoRadioButton>();

        public CEstatistica()
        {
            // Five measures map to the double[] overloads of this class; a repeated key in this
            // initializer would make the constructor throw, since the collection initializer calls
            // Add.
            sortListParametrosReaisDePosicao = new SortedList<EnumMedidasTendencia, fdToR_Array1DR>()
            {
                { EnumMedidasTendencia.Máximo, new fdToR_Array1DR(CEstatistica.Maximo) },
                { EnumMedidasTendencia.Média, new fdToR_Array1DR(CEstatistica.Media) },
                { EnumMedidasTendencia.Mediana, new fdToR_Array1DR(CEstatistica.Mediana) },
                { EnumMedidasTendencia.Mínimo, new fdToR_Array1DR(CEstatistica.Minimo) },
                { EnumMedidasTendencia.Moda, new fdToR_Array1DR(CEstatistica.Moda) }
            };
        }

        /// <summary>
        /// Função criada para contar a frequência de um valor idCentral em ILOI
        /// </summary>
        /// <param name="bufEntrada"></param>
        /// <param name="idCentral"></param>
        /// <returns></returns>
        
        public static int ContaVizinhosIguaisInclusive(byte[,,] bufEntrada, byte idCentral)
        {
            // The count covers the whole buffer, not a neighbourhood around a voxel: a 2×3×4
            // buffer filled with idCentral gives 24, and a buffer with any zero-length dimension
            // gives 0.
            int NFatias = bufEntrada.GetLength(0);
            int NLinhas = bufEntrada.GetLength(1);
            int NCol = bufEntrada.GetLength(2);
            int countFreq = 0;

            for (int f = 0; f < NFatias; f++)
            {
                for (int i = 0; i < NLinhas; i++)
                {
                    for (int c = 0; c < NCol; c++)
                        if (bufEntrada[f, i, c] == idCentral) countFreq++;
                }
            }
            return countFreq;
        }

        public static int ContaVizinhosIguaisInclusive(double[,,] bufEntrada, double idCentral)
        {
            int NFatias = bufEntrada.GetLength(0);
            int NLinhas = bufEntrada.GetLength(1);
            int NCol = bufEntrada.GetLength(2);
            // idCentral is truncated by the cast (2.9 becomes 2), while each element goes through
            // Convert.ToInt32, which rounds to nearest with ties to even (1.6 becomes 2, 2.5
            // becomes 2, 3.5 becomes 4), so an element matches when its rounded value equals the
            // truncated id.
            int id = (int)idCentral;
            int countFreq = 0;

            for (int f = 0; f < NFatias; f++)
            {
                for (int i = 0; i < NLinhas; i++)
                {
                    for (int c = 0; c < NCol; c++)
                        if (Convert.ToInt32(bufEntrada[f, i, c]) == id) countFreq++;
                }
            }
            return countFreq;
        }

        /// <summary>
        /// A regra de três simples perentual versus valor
        /// </summary>
        /// <param name="percEntrada"></param>
        /// <param name="valorTotal"></param>
        /// <returns></returns>
        public static double ValorCorrespondenteAPercentual(double percEntrada, double valorTotal) { return (percEntrada * valorTotal) / 100.0; }

        /// <summary>
        /// Same rule of three as the double overload, converted by CConverteMistas.ToInt: 25% of 80
        /// gives 20.0 before conversion.
        /// </summary>
        public static int ValorCorrespondenteAPercentual(double percEntrada, int valorTotal) { return CConverteMistas.ToInt((percEntrada * valorTotal) / 100.0); }
        /// <summary>
        /// Inverse rule of three: 20 of 80 gives 100 * 0.25 = 25; a valorTotal of 0 yields an
        /// infinite or NaN result instead of an exception, because the division is done in double.
        /// </summary>
        public static double PercentualCorrespondenteAValor(double valorEntrada, double valorTotal) { return 100 * ProbabilidadeCorrespondenteAValor(valorEntrada, valorTotal); }
        // Os valores da probabilidade e da proporção podem ser comparados
        public static double ProbabilidadeCorrespondenteAValor(double valorEntrada, double valorTotal) { return valorEntrada / valorTotal; }

        /// <summary>
        /// Responsável por cortar o intervalo das amostras em intervalos IGUAIS e retornar um vetor de valores contados
        /// em cada intervalo (início, fim, contagem)
        /// </summary>
        /// <param name="vtrAmostras"></param>
        /// <param name="NIntervalos"></param>
        /// <returns></returns>
        public static Point3D[] TabelaFrequencia(double[] vtrAmostras, int NIntervalos)
        {
            // Needs at least one sample, since Minimo and Maximo read element 0, and NIntervalos
            // of at least 1; the bins span from the smallest to the largest sample.
            Point3D[] vtptr3dResultados = new Point3D[NIntervalos];
            double min = Minimo(vtrAmostras);
            double max = Maximo(vtrAmostras);
            double[] vtrIntervalos = new double[NIntervalos + 1];
            // The extra slot only keeps the inner loop running one step past the last real bin;
            // nothing is ever stored in it, because the fall-through branch writes to k - 1.
            int[] vtiVezesEncontrado = new int[NIntervalos + 1];
            for (int i = 0; i <= NIntervalos; i++)
            {
                // Edge i is min + (max - min) * i / NIntervalos. When every sample is equal all
                // edges coincide, no half-open bin can match, and every sample ends in the last
                // bin.
                vtrIntervalos[i] = ((max - min) * i / NIntervalos) + min;
                vtiVezesEncontrado[i] = 0;
            }
            for (int s = 0; s < vtrAmostras.Length; s++)
            {
                for (int k = 0; k < vtiVezesEncontrado.Length; k++)
                {
                    // A sample that matched no half-open bin reaches the final k and is added to
                    // the last real bin; this is how the maximum, excluded by the open upper edge,
                    // gets counted. Example: samples {0,1,2,3,4} with NIntervalos 2 give edges 0,
                    // 2, 4; 0 and 1 go to bin 0, 2 and 3 to bin 1, and 4 falls through to bin 1,
                    // so the counts are 2 and 3.
                    if (k < vtiVezesEncontrado.Length - 1)
                    {
                        if (vtrAmostras[s] >= vtrIntervalos[k] && vtrAmostras[s] < vtrIntervalos[k + 1])
                        {
                            vtiVezesEncontrado[k]++;
                            break;
                        }
                    }
                    else vtiVezesEncontrado[k - 1]++;
                }
            }
            // Each result is (lower edge, upper edge, count); the sentinel slot is dropped here.
            for (int k = 0; k < NIntervalos; k++)
                vtptr3dResultados[k] = new Point3D(vtrIntervalos[k], vtrIntervalos[k + 1], vtiVezesEncontrado[k]);

            return vtptr3dResultados;
        }

        /// <summary>
        /// grausDeLiberdade-> NAmostras - 1 (n-1)
        /// fdp Chi-quadrado de algumas infos em:
        /// https://www.intmath.com/counting-probability/chi-square-distribution.php
        /// https://pt.wikipedia.org/wiki/Distribui%C3%A7%C3%A3o_qui-quadrado
        /// As Tabelas São adicionadas como resources
        /// A maior probabilidade p acumulada é definida na primeira linha
        /// A menor probabilidade p acumulada é definida na última linha!!!
        /// </summary>
        /// <param name="GrausDeLiberdade"></param>
        /// <param name="strSeparadorDecimal"></param>
        /// <param name="listStrTabelaChiQuadrado"></param>
        /// <param name="listaDoubleFracaoNaoRejeicaoHipoteseNula"></param>
        /// <param name="vtrLinhaChiQuadradoNaTabela"></param>
        public static void TabelaQuiQuadrado(uint GrausDeLiberdade, string strSeparadorDecimal, CListString listStrTabelaChiQuadrado,
                                                   out List<double> listaDoubleFracaoNaoRejeicaoHipoteseNula, out double[] vtrLinhaChiQuadradoNaTabela)
        {
            // Delegates to the full overload and discards the parsed table, keeping only the
            // header probabilities and the row selected for GrausDeLiberdade.
            SortedList<int, List<double>> sortedListGrausLiberdadeChiquadrado;

            TabelaQuiQuadrado(GrausDeLiberdade, strSeparadorDecimal, listStrTabelaChiQuadrado, out sortedListGrausLiberdadeChiquadrado, out listaDoubleFracaoNaoRejeicaoHipoteseNula, out vtrLinhaChiQuadradoNaTabela);
        }

        public static void TabelaQuiQuadrado(uint GrausDeLiberdade, string strSeparadorDecimal, CListString listStrTabelaChiQuadrado,
                                                   out SortedList<int, List<double>> sortedListGrausLiberdadeChiquadrado,
                                                   out List<double> listaDoubleFracaoNaoRejeicaoHipoteseNula,
                                                   out double[] vtrLinhaChiQuadradoNaTabela)
        {
            sortedListGrausLiberdadeChiquadrado = new SortedList<int, List<double>>();

            listaDoubleFracaoNaoRejeicaoHipoteseNula = new List<double>();

            List<double> vtdChiQuadrado;

            string[] vstrAuxiliar;

            for (int i = 0; i < listStrTabelaChiQuadrado.Count; i++)
            {
                if (CStringMistas.EStringNaoNulaENaoVazia(listStrTabelaChiQuadrado[i]))
                {
                    vstrAuxiliar = (listStrTabelaChiQuadrado[i].Replace(CStringMistas.strPonto, strSeparadorDecimal)).Split(new char[] { ' ' });
                    if (i == 0)
                    {
                        for (int j = 1; j < vstrAuxiliar.Length; j++) //na primeira linha, a primeira coluna não contém dados de interesse
                            listaDoubleFracaoNaoRejeicaoHipoteseNula.Add(CConverteMistas.ToDouble(vstrAuxiliar[j]));
                    }
                    else
                    {
                        vtdChiQuadrado = new List<double>();
                        for (int j = 1; j < vstrAuxiliar.Length; j++)
                            vtdChiQuadrado.Add(CConverteMistas.ToDouble(vstrAuxiliar[j]));

                        // SortedList.Add throws ArgumentException on a repeated key, so each
                        // degrees-of-freedom value may appear only once; keeping the rows sorted
                        // by key is what lets the search below compare a key with its next
                        // neighbour.
                        sortedListGrausLiberdadeChiquadrado.Add(Convert.ToInt32(vstrAuxiliar[0]), vtdChiQuadrado);
                    }
                }
            }

            // The row has one slot per header probability, and every table row must hold at least
            // that many values. It stays all zeros unless the search below writes it.
            vtrLinhaChiQuadradoNaTabela = new double[listaDoubleFracaoNaoRejeicaoHipoteseNula.Count];

            for (int i = 0; i < sortedListGrausLiberdadeChiquadrado.Count; i++)
            {
                // An exact key copies that row. A value strictly between two consecutive keys
                // fills each column by CMatematica.InterpolacaoLinear between the two rows; with
                // rows for 30 and 40 and GrausDeLiberdade 35, column j is interpolated at 35
                // between the two values of column j. A value below the first key or above the
                // last writes nothing, leaving zeros.
                if (GrausDeLiberdade == sortedListGrausLiberdadeChiquadrado.Keys[i])
                {
                    for (int j = 0; j < vtrLinhaChiQuadradoNaTabela.Length; j++)
                        vtrLinhaChiQuadradoNaTabela[j] = sortedListGrausLiberdadeChiquadrado.Values[i][j];
                    break;
                }
                else if (i < sortedListGrausLiberdadeChiquadrado.Count - 1 &&
                        GrausDeLiberdade > sortedListGrausLiberdadeChiquadrado.Keys[i] && GrausDeLiberdade < sortedListGrausLiberdadeChiquadrado.Keys[i + 1])
                {
                    // y1 and y2 are the neighbouring keys, used as the x coordinates of the two
                    // interpolation points, and y1_1, y2_1 are their values in column j.
                    double y1 = sortedListGrausLiberdadeChiquadrado.Keys[i];
                    double x = GrausDeLiberdade;
                    double y2 = sortedListGrausLiberdadeChiquadrado.Keys[i + 1];

                    for (int j = 0; j < vtrLinhaChiQuadradoNaTabela.Length; j++)
                    {
                        double y1_1 = sortedListGrausLiberdadeChiquadrado.Values[i][j];
                        double y2_1 = sortedListGrausLiberdadeChiquadrado.Values[i + 1][j];
                        vtrLinhaChiQuadradoNaTabela[j] = CMatematica.InterpolacaoLinear(x, new System.Windows.Point(y1, y1_1), new System.Windows.Point(y2, y2_1));
                    }
                    break;
                }
                else if(i == sortedListGrausLiberdadeChiquadrado.Count - 1)
                {
                    break;
                }
            }
        }

        public static double Convolucao(double[,] mtr2dCoeficientes, double[,] mtr2d2)
        {
            // Computes the sum of element-by-element products over the dimensions of mtr2d2, with
            // no kernel flip or sliding: [[1,2],[3,4]] with [[1,0],[0,1]] gives 1 + 4 = 5.
            double r = 0d;

            // Only the total element counts are compared here; when they differ, double.MaxValue
            // is returned as a sentinel that callers must check.
            if (mtr2dCoeficientes.Length == mtr2d2.Length)
            {
                double tripleTemp;
                for (int l = 0; l < mtr2d2.GetLength(0); l++)
                {
                    for (int c = 0; c < mtr2d2.GetLength(1); c++)
                    {
                        tripleTemp = mtr2dCoeficientes[l, c] * mtr2d2[l, c];
                        // Skipping zero products leaves the sum unchanged.
                        if (tripleTemp != 0d)
                            r += tripleTemp;
                    }
                }
            }
            else return double.MaxValue;
            return r;
        }

        /// <summary>
        /// Note que as duas pilhas podem ter elementos em PFF e em 3D/2D e em volta(SGI) e serem multiplicadas elemento por elemento
        /// </summary>
        /// <param name="buf1"></param>
        /// <param name="buf2"></param>
        /// <returns></returns>
        public static double Convolucao(double[,,] buf1, double[,,] buf2)
        {
            // Same rule as the 2-D overload, applied over three dimensions; the loop bounds come
            // from buf2, and differing element counts return double.MaxValue.
            double r = 0d;

            if (buf1.Length == buf2.Length)
            {
                double tripleTemp;
                for (int l = 0; l < buf2.GetLength(0); l++)
                {
                    for (int c = 0; c < buf2.GetLength(1); c++)
                    {
                        for (int p = 0; p < buf2.GetLength(2); p++)
                        {
                            tripleTemp = buf1[l, c, p] * buf2[l, c, p];
                            if (tripleTemp != 0d)
                                r += tripleTemp;
                        }
                    }
                }
            }
            else return double.MaxValue;
            return r;
        }

        public static double ChiQuadrado(double[] vtrObservaveis, double esperanca)
        {
            // Sums (E - O)² over all observations and divides once by E, which equals summing (E -
            // O)²/E per bin because E is the same for every bin. Example: counts {8, 12} with E 10
            // give (4 + 4) / 10 = 0.8. An empty array gives 0, and E of 0 gives an infinite or NaN
            // value.
            double r = 0d;
            for (int i = 0; i < vtrObservaveis.Length; i++)
                r += Math.Pow(esperanca - vtrObservaveis[i], 2.0);
            r /= esperanca;

            return r;
        }
        /// <summary>
        /// O teste de chi quadrado é uma técnica estatística usada para aceitar/rejeitar
        /// uma Hipótese Nula quando desejado. Calcula o chi quadrado de cada coluna da matriz.
        /// </summary>
        /// <param name="mtrObservaveis"></param>
        /// <param name="esperanca"></param>
        /// <returns></returns>
        public static double[] ChiQuadrado(double[,] mtrObservaveis, double esperanca)
        {
            // One statistic per column, so the result length is GetLength(1); column k is the
            // array CConverteWF.ToArray1DR(mtrObservaveis, k) returns, each scored against the
            // same expected value.
            double[] vtrResults = new double[mtrObservaveis.GetLength(1)];
            for (int k = 0; k < vtrResults.Length; k++)
                vtrResults[k] = ChiQuadrado(CConverteWF.ToArray1DR(mtrObservaveis, k), esperanca);
            return vtrResults;
        }


        /// <summary>
        /// https://pt.wikipedia.org/wiki/M%C3%A9todo_de_Monte_Carlo
        /// </summary>
        /// <param name="NExperimentos"></param>
        /// <returns></returns>
        public static double EstimativaPI_RazaoAreas(int NExperimentos)
        {
            // With Ranu values in [0, 1], x and y fall in the square [-0.5, 0.5] of area 1, and
            // points within 0.5 of the origin lie in a circle of area π/4. The fraction inside
            // times 4 estimates π: 785 hits in 1000 trials give 3.14. NExperimentos of 0 makes the
            // division 0/0 and returns NaN.
            double contadorPontosInternos = 0d, x, y, distanciaOrigemAoPontoAleatorio;
            double metadeSquare = 0.5;
            double metade2Side = 2d * metadeSquare;

            for (int n = 0; n < NExperimentos; n++)
            {
                x = metade2Side * RandomGenerator.Ranu() - metadeSquare;
                y = metade2Side * RandomGenerator.Ranu() - metadeSquare;
                distanciaOrigemAoPontoAleatorio = Math.Sqrt(x * x + y * y);

                if (distanciaOrigemAoPontoAleatorio <= metadeSquare) contadorPontosInternos++;
            }
            // The hit count becomes the hit fraction here, ready for the final scaling by 4.
            contadorPontosInternos /= NExperimentos;
            return 4.0 * contadorPontosInternos;// PI area/m² = (2R)²
        }

        public static double EstimativaPI_AgulhaBuffon(int NExperimentos, double L, double D)
        {
            double P, c, y;

            // y is the distance from the needle's centre to the nearest line, drawn in [0, D/2],
            // and P is the needle's angle, drawn in [0, π/2]; the needle crosses a line when y is
            // at most (L/2)·sin P, which happens with probability 2L/(πD).
            double metadeL = L / 2d, metadeD = D / 2d, PI_2 = Math.PI / 2;
            //assume que o comprimento da agulha é menor ou igual à distância entre as retas paralelas
            int acertos = 0;
            for (int n = 0; n < NExperimentos; n++)
            {
                y = RandomGenerator.Ranu() * metadeD;//note que y está entre 0 e D/2
                P = RandomGenerator.Ranu() * PI_2;//note que P está entre 0 e PI/2;

                c = Math.Sin(P) * metadeL; //projeção de L no eixo formado pelo afastamento das retas paralelas

                if (y <= c) acertos++;
            }
            // π is recovered as 2L/(pD): with L 1 and D 2, a hit fraction of about 0.318 gives 2 /
            // (0.318 · 2) ≈ 3.14. No hits at all make p 0 and the result infinite.
            double probabilidadeCruzaAltura = (double)acertos / (double)NExperimentos;

            return 2.0 * L / (probabilidadeCruzaAltura * D);
        }

        /// <summary>
        /// Absolute difference scaled by 100 without dividing by valExato: 3.2 against 3.14 gives
        /// 6.
        /// </summary>
        public static double ViesPercentual(double valTeste, double valExato) { return Math.Abs(valTeste - valExato) * 100; }
        /// <summary>
        /// Relative error in percent, |test - ref| / |ref| · 100: 3.2 against 3.14 gives about
        /// 1.91. A zero reference returns valTeste · 100 with its sign kept.
        /// </summary>
        public static double ErroRelativo(double valTeste, double valRef) { return (valRef == 0d) ? valTeste * 100d : Math.Abs((valTeste - valRef) * 100d / valRef); }
        public static double ErroRelativoMedio(double[] vtrTeste, double[] vtrRef)
        {
            // Averages the per-element relative error; entries with a zero reference add
            // |vtrTeste[i]|. vtrRef must be at least as long as vtrTeste, and an empty vtrTeste
            // gives 0/0, which is NaN.
            double soma = 0;
            for (int i = 0; i < vtrTeste.Length; i++)
            {
                if (vtrRef[i] != 0d)
                    soma += ErroRelativo(vtrTeste[i], vtrRef[i]);
                else soma += Math.Abs(vtrTeste[i]);

            }
            return soma / vtrTeste.Length;
        }

        /// <summary>
        /// Flattens the matrix and returns the standard error of the mean of all its elements.
        /// </summary>
        public static double DesvioPadraoMedia(double[,] mt) { return DesvioPadraoMedia(CConverteWF.ToArray1DR(mt)); }
        #region Estatísticas


        /// <summary>
        /// Conta os valores do vetor bool podendo ser check box
        /// ou mesmo padrão de um reticulado pseudo aleatório ou tipo GNA 010011000110001
        /// </summary>
        /// <param name="boolvalor"></param>
        /// <param name="vtbool"></param>
        /// <returns></returns>
        public static int ContaBool(bool boolvalor, bool[] vtbool)
        {
            // Counts the elements equal to boolvalor: ContaBool(true, {true, false, true}) gives
            // 2, and an empty array gives 0.
            int count = 0;
            for (int i = 0; i < vtbool.Length; i++)
                if (vtbool[i] == boolvalor)
                    count++;

            return count;
        }

        public static System.Drawing.Point[] ContaFrequencias(double[] vtr)
        {
            // Array.Sort reorders the caller's array in place. The result is one (value, count)
            // point per distinct value in ascending order, with the value cast to int for
            // System.Drawing.Point, so 2.7 is reported as X 2 and the distinct values 2.2 and 2.7
            // produce two points that both have X 2.
            SortedList<double, int> sortListtemp = new SortedList<double, int>();
            Array.Sort(vtr);
            int count;
            bool bAchou;

            for (int i = 0; i < vtr.Length; i++)
            {
                count = 0;
                // After sorting, equal values are adjacent, so counting from i forward gives the
                // full count at a value's first occurrence. For {1,3,3,5}, i = 1 counts 2 and i =
                // 2 counts 1, but that second count is discarded by the search below. The double
                // loop makes the cost quadratic in the length.
                for (int k = i; k < vtr.Length; k++)
                    if (vtr[i] == vtr[k]) count++;

                // A linear scan of the stored keys decides whether the value was already recorded,
                // so only its first occurrence, which carries the full count, is added.
                bAchou = false;
                for (int k = 0; k < sortListtemp.Count; k++)
                    if (vtr[i] == sortListtemp.Keys[k])
                    {
                        bAchou = true;
                        break;
                    }
                if (!bAchou) sortListtemp.Add(vtr[i], count);
            }
            System.Drawing.Point[] vtptr2d = new System.Drawing.Point[sortListtemp.Count];
            for (int i = 0; i < vtptr2d.Length; i++)
                vtptr2d[i] = new System.Drawing.Point((int)sortListtemp.Keys[i], sortListtemp.Values[i]);

            return vtptr2d;
        }

        public static System.Drawing.Point[] ContaFrequencias(byte[] vtb)
        {
            // Same procedure for bytes; the caller's array is sorted in place, and the X values
            // are exact because every byte fits in an int.
            SortedList<byte, int> sortListtemp = new SortedList<byte, int>();
            Array.Sort(vtb);
            int count;
            bool bAchou;

            for (int i = 0; i < vtb.Length; i++)
            {
                count = 0;
                for (int k = i; k < vtb.Length; k++)
                    if (vtb[i] == vtb[k]) count++;

                bAchou = false;
                for (int k = 0; k < sortListtemp.Count; k++)
                    if (vtb[i] == sortListtemp.Keys[k])
                    {
                        bAchou = true;
                        break;
                    }
                if (!bAchou) sortListtemp.Add(vtb[i], count);
            }
            System.Drawing.Point[] vtptr2d = new System.Drawing.Point[sortListtemp.Count];
            for (int i = 0; i < vtptr2d.Length; i++)
                vtptr2d[i] = new System.Drawing.Point((int)sortListtemp.Keys[i], sortListtemp.Values[i]);

            return vtptr2d;
        }

        public static double Desvio(Point3D[] vtptr3d, int iFlagX1Y2Z3, fdToR_Array1DR funcaoDesvio)
        {
            // Flag 1 takes X, 2 takes Y and any other value takes Z; the chosen coordinate of
            // every point is passed to funcaoDesvio.
            double[] vt = new double[vtptr3d.Length];
            for (int i = 0; i < vt.Length; i++)
            {
                if (iFlagX1Y2Z3 == 1) vt[i] = vtptr3d[i].X;
                else if (iFlagX1Y2Z3 == 2) vt[i] = vtptr3d[i].Y;
                else vt[i] = vtptr3d[i].Z;
            }
            return funcaoDesvio(vt);
        }

        #region amostras

        public static double DesvioPadraoMedida(double[] vt) { return Math.Sqrt(VarianciaMedida(vt)); }

        public static double VarianciaMedida(double[] vt)
        {
            // Sample variance with divisor n - 1: {1,2,3} has mean 2 and squared deviations
            // summing to 2, giving 1. One element gives 0/0, which is NaN, and an empty array
            // makes Media throw through LINQ's Average.
            double medA = Media(vt), sigma2 = 0d;
            for (int i = 0; i < vt.Length; i++)
                sigma2 += Math.Pow(vt[i] - medA, 2);
            // Bessel estabelece que o divisor seja n-1
            sigma2 /= (vt.Length - 1);
            return sigma2;
        }
        /// <summary>
        /// Flattens the buffer and returns the sample standard deviation of all its elements.
        /// </summary>
        public static double DesvioPadraoMedida(double[,,] buf) { return DesvioPadraoMedida(CConverteWF.ToArray1DR(buf)); }

        /// <summary>
        /// Usar o desvio padrão de medida dividido pela raiz de N para mais ou para menos para se definir o intervalo de confiança da medida
        /// </summary>
        /// <param name="vt"></param>
        /// <returns></returns>
        public static double DesvioPadraoMedia(double[] vt) { return (DesvioPadraoMedida(vt) / Math.Sqrt((double)vt.Length)); }
        /// <summary>
        /// Copies the floats into doubles and returns the standard error s/√n: {1,2,3} gives 1/√3 ≈
        /// 0.577.
        /// </summary>
        public static double DesvioPadraoMedia(float[] vtfloat)
        {
            double[] vtdouble = new double[vtfloat.Length];
            for (int i = 0; i < vtdouble.Length; i++) vtdouble[i] = vtfloat[i];

            return DesvioPadraoMedida(vtdouble) / Math.Sqrt((double)vtfloat.Length);

        }

        /// <summary>
        /// Variance of the mean, s²/n: {1,2,3} gives 1/3.
        /// </summary>
        public static double VarianciaMedia(double[] vt) { return VarianciaMedida(vt)/vt.Length; }
        public static double VarianciaMedia(float[] vtfloat)
        {
            double[] vt = new double[vtfloat.Length];
            for (int i = 0; i < vtfloat.Length; i++) vt[i] = vtfloat[i];

            return VarianciaMedia(vt);
            
        }

        /// <summary>
        /// One standard error per column, with each column extracted by
        /// CConverteWF.ToArray1DR(mtrValoresPorColuna, i); the result length is GetLength(1).
        /// </summary>
        public static double[] DesviosPadroesMedias(double[,] mtrValoresPorColuna)
        {
            double[] vtrMediasParaCadaColuna;
            double[] vtrResultados = new double[mtrValoresPorColuna.GetLength(1)];
            for (int i = 0; i < mtrValoresPorColuna.GetLength(1); i++)
            {
                vtrMediasParaCadaColuna = CConverteWF.ToArray1DR(mtrValoresPorColuna, i);
                vtrResultados[i] = DesvioPadraoMedia(vtrMediasParaCadaColuna);
            }
            return vtrResultados;
        }
        public static double[] DesviosPadroesMedias(IList<double[]> iListaValoresPorColuna)
        {
            // The list is first converted by CConverteWF.ToArray2DR, so what counts as a column
            // follows that conversion.
            double[,] mtrValoresPorColuna = CConverteWF.ToArray2DR(iListaValoresPorColuna);
            return DesviosPadroesMedias(mtrValoresPorColuna);
        }

        public static double MedidaTendencia_ImagensBinarias(EnumMedidasTendencia enumMTSelecionada, byte idMin, byte idMax, double[,,] mtr3dEntrada)
        {
            // Dispatches on the selected measure; any value outside the five handled measures
            // throws.
            double resultado;
            if (enumMTSelecionada == EnumMedidasTendencia.Máximo) resultado = CEstatistica.Maximo(mtr3dEntrada);
            else if (enumMTSelecionada == EnumMedidasTendencia.Média)
            {
                resultado = CEstatistica.Media(mtr3dEntrada);
                // meio is the exact midpoint (idMin + idMax) / 2.0. For 0 and 1 it is 0.5, and a
                // mean of 0.3 then returns idMin. Only the mean is snapped to idMin or idMax; the
                // other measures return the measured value.
                double meio = (idMin + idMax) / 2.0;
                resultado = resultado < meio ? idMin : idMax;
            }
            else if (enumMTSelecionada == EnumMedidasTendencia.Mediana) resultado = CEstatistica.Mediana(mtr3dEntrada);
            else if (enumMTSelecionada == EnumMedidasTendencia.Mínimo) resultado = CEstatistica.Minimo(mtr3dEntrada);
            else if (enumMTSelecionada == EnumMedidasTendencia.Moda) resultado = CEstatistica.Moda(mtr3dEntrada);
            else throw new Exception("Medida de tendência ainda não implementada!!!");
            return resultado;
        }

        public static byte MedidaTendencia_ImagensBinarias(EnumMedidasTendencia enumMTSelecionada, byte idMin, byte idMax, byte[,,] mtb3dEntrada)
        {
            // Flattens once and runs the same dispatch on byte values, so Máximo, Mínimo, Mediana
            // and Moda return byte results, and the mean is again snapped to idMin or idMax by the
            // midpoint test.
            byte[] vtb = CConverteWF.ToArray1DByte(mtb3dEntrada);
            byte resultado;
            if (enumMTSelecionada == EnumMedidasTendencia.Máximo) resultado = CEstatistica.Maximo(vtb);
            else if (enumMTSelecionada == EnumMedidasTendencia.Média)
            {
                resultado = CEstatistica.Media(vtb);
                double meio = (idMin + idMax) / 2.0;
                resultado = resultado < meio ? idMin : idMax;
            }
            else if (enumMTSelecionada == EnumMedidasTendencia.Mediana) resultado = CEstatistica.Mediana(vtb);
            else if (enumMTSelecionada == EnumMedidasTendencia.Mínimo) resultado = CEstatistica.Minimo(vtb);
            else if (enumMTSelecionada == EnumMedidasTendencia.Moda) resultado = CEstatistica.Moda(vtb);
            else throw new Exception("Medida de tendência ainda não implementada!!!");
            return resultado;
        }

        #endregion

        /// <summary>
        /// Fazendo as matemáticas estatísticas!
        /// </summary>
        /// <param name="vtb"></param>
        /// <returns></returns>
        public static byte Minimo(byte[] vtb) { return vtb.Min(); }
        /// <summary>
        /// LINQ's Min throws InvalidOperationException when the flattened array is empty.
        /// </summary>
        public static byte Minimo(byte[,,] bufTemp) { return Minimo(CConverteWF.ToArray1DByte(bufTemp)); }

        public static byte Mediana(byte[] vtb)
        {
            // When all elements are equal the first one is returned without sorting; otherwise the
            // caller's array is sorted in place. An odd length gives the middle element: {5,1,3}
            // sorts to {1,3,5} and gives 3.
            bool bVetorIgual = CMatematica.EVetorComElementosIguais(vtb);
            byte mediana;
            if (bVetorIgual)
            {
                mediana = vtb[0];
            }
            else
            {
                Array.Sort(vtb);
                if (vtb.Length % 2 != 0) mediana = vtb[vtb.Length / 2];
                else
                {
                    byte esq = vtb[vtb.Length / 2 - 1];
                    byte dir = vtb[vtb.Length / 2];

                    // The array is sorted, so esq never exceeds dir and the lower of the two
                    // middle values is returned: {1,3,5,7} gives 3.
                    mediana = (esq < dir) ? esq : dir; // a pessoa pode escolher a de importância, a que quiser: menor ou maior
                }
            }
            return mediana;
        }

        public static bool Mediana(bool[] vtbool)
        {
            // Sorting puts false before true and reorders the caller's array in place. An odd
            // length then takes the middle element, which is the majority value: {true,false,true}
            // sorts to {false,true,true} and gives true.
            bool bVetorIgual = CMatematica.EVetorComElementosIguais(vtbool);
            bool vetMedian;
            if (bVetorIgual)
            {
                vetMedian = vtbool[0];
            }
            else
            {
                Array.Sort(vtbool);
                if (vtbool.Length % 2 != 0) vetMedian = vtbool[vtbool.Length / 2];
                else
                {
                    // For an even length the majority value from Moda, where a tie counts as true,
                    // is passed with the array to CConverteWF.ToArray1DBool, and the middle
                    // element of what that returns is the result.
                    bool auxX0 = Moda(vtbool);
                    bool[] vtbX = CConverteWF.ToArray1DBool(auxX0, vtbool);

                    vetMedian = vtbX[(int)(vtbX.Length / 2)];

                }
            }
            return vetMedian;
        }

        public static int Mediana(int[] vti)
        {
            // Takes the median through the double overload and casts it back; the cast truncates
            // toward zero.
            return (int)Mediana(CConverteWF.ToArray1DR(vti));
        }


        public static byte Mediana(byte[,,] bufTemp) { return Mediana(CConverteWF.ToArray1DByte(bufTemp)); }

        public static System.Drawing.Point Maximos(List<System.Drawing.Point> listArray1DInt)
        {
            // Takes the maximum of X and of Y separately, so the two may come from different
            // points: (1,5) and (3,2) give (3,5). An empty list returns (int.MinValue,
            // int.MinValue).
            System.Drawing.Point resultado = new System.Drawing.Point(int.MinValue, int.MinValue);
            for (int i = 0; i < listArray1DInt.Count; i++)
            {
                resultado.X = Math.Max(resultado.X, listArray1DInt[i].X);
                resultado.Y = Math.Max(resultado.Y, listArray1DInt[i].Y);
            }
            return resultado;
        }

        public static Point4D Maximos(Point4D[] vtrpt4d)
        {
            // Same componentwise rule over four coordinates; an empty array returns
            // double.MinValue in every coordinate.
            Point4D resultado = new Point4D(double.MinValue, double.MinValue, double.MinValue, double.MinValue);
            for (int i = 0; i < vtrpt4d.Length; i++)
            {
                resultado.X = Math.Max(resultado.X, vtrpt4d[i].X);
                resultado.Y = Math.Max(resultado.Y, vtrpt4d[i].Y);
                resultado.Z = Math.Max(resultado.Z, vtrpt4d[i].Z);
                resultado.W = Math.Max(resultado.W, vtrpt4d[i].W);
            }
            return resultado;
        }

        /// <summary>
        /// LINQ's Max throws InvalidOperationException on an empty array.
        /// </summary>
        public static byte Maximo(byte[] vtb) { return vtb.Max(); }
        public static byte Maximo(byte[,,] mtb3d) { return Maximo(CConverteWF.ToArray1DByte(mtb3d)); }


        public static List<double> ToListR_Estimadores(List<float> listaRAmostras, List<fdToR_Array1DFloat> listafdEstimador)
        {
            // The list is converted once and the same float[] instance goes to every estimator, so
            // an estimator that modifies the array changes what the later ones see; results come
            // back in estimator order.
            float[] vtrAmostras = CConverteWF.ToArray1DSingle(listaRAmostras);
            List<double> listaResultados = new List<double>();
            for (int i = 0; i < listafdEstimador.Count; i++)
                listaResultados.Add(listafdEstimador[i](vtrAmostras));

            return listaResultados;
        }

        #region
        ///<Summary>
        ///ATENÇÃO! Sempre que houver um valor NaN ou infinito em uma das listas de amostras,
        ///haverá a fdp infinito ou NaN na lista de estimadores, o que significa que um estimador poderá ser correspondente a uma amostra
        ///aleatória de tamanho infinito ou valor indeterminado NaN!
        ///</Summary>

        #endregion
        public static double Estimador(Point3D[] vtptr3d, int iFlagX1Y2Z3, fdToR_Array1DR funcaoEstimador)
        {
            // Flag 1 takes X, 2 takes Y and any other value takes Z, as in Desvio; the coordinate
            // array is then passed to funcaoEstimador.
            double[] vt = new double[vtptr3d.Length];
            for (int i = 0; i < vt.Length; i++)
            {
                if (iFlagX1Y2Z3 == 1) vt[i] = vtptr3d[i].X;
                else if (iFlagX1Y2Z3 == 2) vt[i] = vtptr3d[i].Y;
                else vt[i] = vtptr3d[i].Z;
            }
            return funcaoEstimador(vt);
        }

        public static int Mediana(int x1, int x2, int x3)
        {
            // Sorting three values leaves the median in the middle slot: (7,2,5) gives 5.
            int[] vt = new int[] { x1, x2, x3 };
            Array.Sort(vt);
            return vt[1];
        }

        public static double Mediana(double x1, double x2, double x3)
        {
            double[] vt = new double[] { x1, x2, x3 };
            Array.Sort(vt);
            return vt[1];
        }

        /// <summary>
        /// calcula e retorna objetivamente a mediana de um vetor; 
        /// ordena o vetor e retorna o elemento central na ordem crescente
        /// </summary>
        /// <param name="vtrEntrada"></param>
        /// <returns></returns>
        public static double Mediana(double[] vtrEntrada)
        {
            // When all elements are equal the first is returned; otherwise the caller's array is
            // sorted in place, and an odd length gives the middle element: {4,1,3} gives 3.
            bool bVetorIgual = CMatematica.EVetorComElementosIguais(vtrEntrada);
            double vetMedian;
            if (bVetorIgual)
            {
                vetMedian = vtrEntrada[0];
            }
            else
            {
                Array.Sort(vtrEntrada);
                if (vtrEntrada.Length % 2 != 0) vetMedian = vtrEntrada[vtrEntrada.Length / 2];
                else
                {
                    // For an even length the mode of the sorted values and the array itself go
                    // through CConverteWF.ToArray1DR; that result is sorted again and its middle
                    // element is returned.
                    double auxX0 = Moda(vtrEntrada);
                    double[] vtrMedian = CConverteWF.ToArray1DR(auxX0, vtrEntrada);
                    Array.Sort(vtrMedian);
                    vetMedian = vtrMedian[(int)(vtrMedian.Length / 2)];
                }
            }
            return vetMedian;
        }

        public static double Mediana(MatrixR mtr2dXu)
        {
            // Flattens the matrix and uses MathNet's median, so the even-length result follows
            // that library and not the mode-based rule of the double[] overload.
            return MathNet.Numerics.Statistics.Statistics.Median(mtr2dXu.ToArray1DR());
        }

        public static double Mediana(float[] vtfloat)
        {
            return MathNet.Numerics.Statistics.Statistics.Median(vtfloat);
        }

        /// <summary>
        /// calcula e retorna objetivamente a mediana de um vetor bidimensional NxM; 
        /// verifica se o valor dos elementos da matriz são iguais; se sim, retorna o primeiro elemento da matriz
        /// somente se todos os elementos NÃO forem valores iguais, calcula a mediana
        /// </summary>
        public static double Mediana(double[,] mt)
        {
            // All-equal matrices return mt[0, 0] without flattening; any other matrix is flattened
            // and handed to the double[] median, which sorts the flattened copy.
            double medianaMatrizNxM = CMatematica.MatrizComElementosIguais(mt) ? mt[0, 0] : Mediana(CConverteWF.ToArray1DR(mt));

            return medianaMatrizNxM;
        }

        public static double Mediana(double[,,] buf)
        {
            return Mediana(CConverteWF.ToArray1DR(buf));
        }

        #region estatísticas elementares
        public static double Media(double x1, double x2)
        {
            return (x1 + x2) / 2;
        }
        public static double Media(double x1, double x2, double x3)
        {
            return (x1 + x2 + x3) / 3;
        }

        /// <summary>
        /// Mean of the two coordinates of one WPF point: (2, 5) gives 3.5.
        /// </summary>
        public static double Media(Point ptr2dEntrada)
        {
            return (ptr2dEntrada.X + ptr2dEntrada.Y) / 2d;
        }
        #endregion

        /// <summary>
        /// Média aritmética de um vetor de bytes, truncada para byte
        /// </summary>
        /// <param name="vtb"></param>
        /// <returns></returns>
        public static byte Media(byte[] vtb) { return (byte)(CMatematica.Soma(vtb) / vtb.Length); }

        public static byte Media(byte[,,] mtb3d) { return Media(CConverteWF.ToArray1DByte(mtb3d)); }

        /// <summary>
        /// LINQ's Average throws InvalidOperationException on an empty array; the float, VectorR,
        /// MatrixR and matrix overloads below share that behaviour.
        /// </summary>
        public static double Media(double[] vtr) { return vtr.Average(); }
        public static double Media(float[] vtfloat) { return vtfloat.Average(); }
        /// <summary>
        /// The cast truncates toward zero: {1,2} gives 1 and {-1,-2} gives -1.
        /// </summary>
        public static int Media(int[] vti) { return (int)vti.Average(); }
        public static double Media(VectorR vtrXu) { return vtrXu.vector.Average(); }
        public static double Media(MatrixR mtr2dXu) { return mtr2dXu.ToArray1DR().Average(); }
        public static double Media(double[,] mt) { return CConverteWF.ToArray1DR(mt).Average(); }

        public static double Media(double[,,] buf)
        {
            return CConverteWF.ToArray1DR(buf).Average();
        }

        /// <summary>
        /// Divides the value of CMatematica.Soma(vt, funcaoDD) by the element count.
        /// </summary>
        public static double Media(double[] vt, DoubleFromDouble funcaoDD) { return CMatematica.Soma(vt, funcaoDD) / vt.Length; }
        /// <summary>
        /// sigma is the standard error of the mean, s/√n, not the standard deviation of the
        /// samples.
        /// </summary>
        public static double Media(double[] vtr, out double sigma) { sigma = DesvioPadraoMedia(vtr); return vtr.Average(); }

        public static double Media(Point[] vtptr2d, bool bValoresX)
        {
            // bValoresX true averages the X coordinates, false the Y coordinates.
            double[] vt = new double[vtptr2d.Length];
            for (int i = 0; i < vt.Length; i++)
            {
                if (bValoresX) vt[i] = vtptr2d[i].X;
                else vt[i] = vtptr2d[i].Y;
            }
            return Media(vt);
        }

        public static double Media(ArrayList listaEntrada, int NColuna0)
        {
            // Averages the column NColuna0 as CConverteWF.ToArray1DR extracts it from the list.
            double[] vtr = CConverteWF.ToArray1DR(listaEntrada, NColuna0);
            return Media(vtr);
        }
        /// <summary>
        /// média aritmética. O cálculo é feito ao longo do eixo dos pontos q estão agrupados
        /// por COLUNA!!!!
        /// </summary>
        /// <param name="mtrValoresPorColuna"></param>
        /// <returns></returns>
        public static double[] Medias(double[,] mtrValoresPorColuna)
        {
            // One mean per column, each column extracted by
            // CConverteWF.ToArray1DR(mtrValoresPorColuna, i); the result length is GetLength(1).
            double[] vtrMediasParaCadaColuna;
            double[] vtrResultados = new double[mtrValoresPorColuna.GetLength(1)];
            for (int i = 0; i < mtrValoresPorColuna.GetLength(1); i++)
            {
                vtrMediasParaCadaColuna = CConverteWF.ToArray1DR(mtrValoresPorColuna, i);
                vtrResultados[i] = Media(vtrMediasParaCadaColuna);
            }
            return vtrResultados;
        }
        public static double[] Medias(IList<double[]> iListaValoresPorColuna)
        {
            double[,] mtrValoresPorColuna = CConverteWF.ToArray2DR(iListaValoresPorColuna);
            return Medias(mtrValoresPorColuna);
        }

        /// <summary>
        /// Aplica a média escolhida (aritmética, geométrica ou harmônica) sobre a vizinhança de cada voxel da pilha SGI.
        /// Retorna null se a medida não for uma destas médias.
        /// </summary>
        /// <param name="enumMTC"></param>
        /// <param name="szi3dViz"></param>
        /// <param name="fanEntrada"></param>
        /// <returns></returns>
        public static CFantomaSGI Media(     EnumMedidasTendenciaCentral enumMTC, 
                                            Size3D szi3dViz, 
                                            CFantomaSGI fanEntrada)
        {
            // The output is a new phantom of the same size, so every neighbourhood is read from
            // the unfiltered input, never from voxels already written; calling
            // ObtemVolumeVizinhanca on the output works because both share one size. Any enum
            // value other than the three means returns null at the first voxel.
            CFantomaSGI fanSaida = new CFantomaSGI(fanEntrada.Size);

            for (int f = 0; f < fanSaida.Fatias; f++)
            {
                for (int i = 0; i < fanSaida.Linhas; i++)
                {
                    for (int c = 0; c < fanSaida.Colunas; c++)
                    {
                        VolumeOfInterest voi = fanSaida.ObtemVolumeVizinhanca(i, c, f, szi3dViz);
                        double[,,] bufVoi = CConverteWPF.ToArray3DR_ZYX(voi, fanEntrada);

                        // The mean is cast to byte, which truncates: a neighbourhood mean of 127.9
                        // is stored as 127.
                        if (enumMTC == EnumMedidasTendenciaCentral.MediaAritmetica) fanSaida[f, i, c] = (byte)Media(bufVoi);
                        else if (enumMTC == EnumMedidasTendenciaCentral.MediaGeometrica) fanSaida[f, i, c] = (byte)MediaGeometrica(bufVoi);
                        else if (enumMTC == EnumMedidasTendenciaCentral.MediaHarmonica) fanSaida[f, i, c] = (byte)MediaHarmonica(bufVoi);
                        else return null;
                    }
                }
            }
            return fanSaida;
        }

        public static CFantomaSGI MediaContraHarmonica(double ordem,
                                                        Size3D szi3dViz,
                                                        CFantomaSGI fanEntrada)
        {
            // Same voxel loop as the mean filter: each output voxel receives the contraharmonic
            // mean of its neighbourhood in the input, truncated to byte.
            CFantomaSGI fanSaida = new CFantomaSGI(fanEntrada.Size);

            for (int f = 0; f < fanSaida.Fatias; f++)
            {
                for (int i = 0; i < fanSaida.Linhas; i++)
                {
                    for (int c = 0; c < fanSaida.Colunas; c++)
                    {
                        VolumeOfInterest voi = fanSaida.ObtemVolumeVizinhanca(i, c, f, szi3dViz);
                        double[,,] bufVoi = CConverteWPF.ToArray3DR_ZYX(voi, fanEntrada);
                        fanSaida[f, i, c] = (byte)MediaContraHarmonica(ordem, bufVoi);
                    }
                }
            }
            return fanSaida;
        }

        public static CFantomaSGI Media(    EnumMedidasTendenciaCentral enumMTC,
                                            Point3D ptr3dViz,
                                            CFantomaSGI fanEntrada)
        {
            // Converts the Point3D neighbourhood into a Size3D and runs the Size3D filter.
            return Media(enumMTC, new Size3D(ptr3dViz), fanEntrada);
        }

        /// <summary>
        /// Returns 0 when CMatematica.EElementoNulo is true for the vector, otherwise MathNet's
        /// geometric mean: {1, 4} gives 2.
        /// </summary>
        public static double MediaGeometrica(double[] vtr) { return CMatematica.EElementoNulo(vtr) ? 0 : MathNet.Numerics.Statistics.Statistics.GeometricMean(vtr); }
        public static double MediaGeometrica(double[,] mtr) { return MediaGeometrica(CConverteWF.ToArray1DR(mtr)); }
        public static double MediaGeometrica(double[,,] bufr) { return MediaGeometrica(CConverteWF.ToArray1DR(bufr)); }

        /// <summary>
        /// Returns 0 when CMatematica.EElementoNulo is true for the vector, otherwise MathNet's
        /// harmonic mean: {1, 4} gives 2 / (1 + 0.25) = 1.6.
        /// </summary>
        public static double MediaHarmonica(double[] vtr) { return CMatematica.EElementoNulo(vtr) ? 0 : MathNet.Numerics.Statistics.Statistics.HarmonicMean(vtr); }
        public static double MediaHarmonica(double[,] mtr) { return MediaHarmonica(CConverteWF.ToArray1DR(mtr)); }
        public static double MediaHarmonica(double[,,] bufr) { return MediaHarmonica(CConverteWF.ToArray1DR(bufr)); }

        public static double MediaContraHarmonica(double ordemFiltro, double[] vtr)
        {
            // Contraharmonic mean of order Q, Σx^(Q+1) / Σx^Q. For Q = 1, {2, 4} gives (4 + 16) /
            // (2 + 4) ≈ 3.33; positive orders weight large values more, and negative orders weight
            // small ones more.
            double dmel = 0, dmdl = 0, result = 0, dValMaximoImagemBinariaComoBase = 255;
            for (int i = 0; i < vtr.Length; i++)
            {
                // Zeros are not raised to a power. For Q < -1 each zero adds 255 to both sums; for
                // -1 ≤ Q < 0 it adds 255 to the denominator only; for Q ≥ 0 it adds nothing, so
                // for Q = 0 the denominator counts only nonzero elements and {0, 4} gives 4 / 1 =
                // 4. For Q = -2, {0, 2} gives (0.5 + 255) / (0.25 + 255) ≈ 1.001.
                if (vtr[i] != 0d)
                {
                    dmel += Math.Pow(vtr[i], ordemFiltro + 1d);
                    dmdl += Math.Pow(vtr[i], ordemFiltro);
                }
                else
                {
                    if (ordemFiltro + 1d < 0d)
                    {
                        dmel += dValMaximoImagemBinariaComoBase;
                        dmdl += dValMaximoImagemBinariaComoBase;
                    }
                    else
                        if (ordemFiltro < 0) dmdl += dValMaximoImagemBinariaComoBase;
                }
            }

            // A zero denominator, as with an empty array or all zeros for Q ≥ 0, returns 0 instead
            // of dividing.
            if (dmdl != 0) result = dmel / dmdl;

            return result;
        }
        public static double MediaContraHarmonica(double ordemFiltro, double[,] mtr2d) { return MediaContraHarmonica(ordemFiltro, CConverteWF.ToArray1DR(mtr2d)); }
        public static double MediaContraHarmonica(double ordemFiltro, double[,,] bufr) { return MediaContraHarmonica(ordemFiltro, CConverteWF.ToArray1DR(bufr)); }

        public static double Media(int d, double[,] mt)
        {
            // Trimmed mean: drops d/2 values, with integer division, from each end of a sorted
            // copy. {1..6} with d 2 keeps 2..5 and gives 3.5; d 3 trims the same amount. The array
            // must have more than 2·(d/2) elements, or the divisor is zero or negative.
            double[] vt = ConverteParaVetorEOrdena(mt);
            double sum = 0;
            for (int i = 0; i < vt.Length; i++)
                if (i >= d / 2 && i < vt.Length - d / 2)
                    sum += vt[i];
            return sum / (vt.Length - (2 * (d / 2)));
        }

        /// <summary>
        /// O maior número de vezes de aparição entre os três números define a moda
        /// </summary>
        /// <param name="x1"></param>
        /// <param name="x2"></param>
        /// <param name="x3"></param>
        /// <returns></returns>
        public static double Moda(double x1, double x2, double x3)
        {
            // Ties go to the smallest value, as in Moda(double[]): (3,1,1) gives 1, and (1,2,3),
            // each seen once, also gives 1.
            double[] vt = new double[] { x1, x2, x3 };
            return Moda(vt);
        }

        public static double Moda(double[] vtrEntrada)
        {
            double moda;
            // A single element is returned as given. Otherwise ContaFrequencias sorts the caller's
            // array in place and builds ascending (value, count) points, and Pti2dMaxXOuMaxY picks
            // the first point with the highest count, so ties resolve to the smallest value; the
            // mode is that point's X.
            if (vtrEntrada.Length == 1) moda = vtrEntrada[0];
            else
            {

                System.Drawing.Point[] vtptr2d1ConjuntoOrdenado2Frequencias = ContaFrequencias(vtrEntrada);
                moda = CEstatistica.Pti2dMaxXOuMaxY(vtptr2d1ConjuntoOrdenado2Frequencias, false).X;
            }
            return moda;
        }

        /// <summary>
        /// Goes through the double mode and casts the result back to int.
        /// </summary>
        public static int Moda(int[] vti) { return (int)Moda(CConverteWF.ToArray1DR(vti)); }

        /// <summary>
        /// Moda de um vetor booleano: verdadeiro se ao menos metade dos elementos for verdadeira
        /// </summary>
        /// <param name="vtbool"></param>
        /// <returns></returns>
        public static bool Moda(bool[] vtbool) { return 2 * CEstatistica.ContaBool(true, vtbool) >= vtbool.Length; }
        /// <summary>
        /// Delegates to Moda(bool[]), which returns true when at least half the elements are
        /// true. For 4 voxels, 2 trues give true, and for 5 voxels, 2 trues give false.
        /// </summary>
        public static bool Moda(bool[,,] bufbool) { return CEstatistica.Moda(CConverteWF.ToArray1DBool(bufbool)); }
        public static byte Moda(byte[,,] bufbyte) { return Moda(CConverteWF.ToArray1DByte(bufbyte)); }

        public static int Moda(List<int> listIntEntrada)
        {
            // Converts the list to doubles, takes their mode and casts it back to int.
            double[] vtrEntrada = CConverteWF.ToArray1DR(listIntEntrada);
            double doubleModa = Moda(vtrEntrada);
            return (int)doubleModa;

        }

        /// <summary>
        /// Moda voxel a voxel de uma faixa da lista de fantomas binários; os empates são sorteados.
        /// </summary>
        /// <param name="indiceInicial0"></param>
        /// <param name="indiceFinal0"></param>
        /// <param name="listCFantomaBinEntrada"></param>
        /// <param name="gna"></param>
        /// <param name="percTrueAtual"></param>
        /// <returns></returns>
        public static CFantomaBIN Moda(int indiceInicial0, int indiceFinal0, List<CFantomaBIN> listCFantomaBinEntrada, RandomGenerator gna, out double percTrueAtual)
        {
            // CConverteWF.ToListCFantomaBin selects the phantoms from indiceInicial0 to
            // indiceFinal0, and the majority vote runs on that sub-list only.
            List<CFantomaBIN> listCFantomaBinIntervalo = CConverteWF.ToListCFantomaBin(indiceInicial0, indiceFinal0, listCFantomaBinEntrada);
            return Moda(listCFantomaBinIntervalo, gna, out percTrueAtual);
        }

        /// <summary>
        /// Moda voxel a voxel de uma lista de fantomas binários; os empates são sorteados.
        /// </summary>
        /// <param name="listCFantomaBinEntrada"></param>
        /// <param name="gna"></param>
        /// <param name="percTrueAtual"></param>
        /// <returns></returns>
        public static CFantomaBIN Moda(List<CFantomaBIN> listCFantomaBinEntrada, RandomGenerator gna, out double percTrueAtual)
        {
            // The output takes its size from the first phantom, so every phantom must have at
            // least that many voxels, and an empty list throws at index 0. Each voxel gets the
            // majority value across the phantoms: with four phantoms, three trues give true.
            CFantomaBIN saida = new CFantomaBIN(listCFantomaBinEntrada[0].Size);
            int NTrue;
            int Nfalse;
            bool bVoxelMantemFalse;
            double rGNACM;
            for (int i = 0; i < saida.NVoxels; i++)
            {
                NTrue = 0;
                Nfalse = 0;
                for (int k = 0; k < listCFantomaBinEntrada.Count; k++)
                {
                    // bVoxelMantemFalse holds the value of voxel i in phantom k and is true when
                    // that voxel is set.
                    bVoxelMantemFalse = listCFantomaBinEntrada[k][i];
                    if (bVoxelMantemFalse) NTrue++;
                    else Nfalse++;
                }

                if (NTrue > Nfalse) saida[i] = true;
                else if (NTrue < Nfalse) saida[i] = false;
                else
                {
                    // A tie is drawn: SorteiaRealEntre(0, 10) above 5 sets the voxel, so two
                    // phantoms voting 1 to 1 can yield either value.
                    rGNACM = gna.SorteiaRealEntre(0d, 10d);
                    saida[i] = rGNACM > 5d;
                }

            }
            // percTrueAtual is the percentage of true voxels in the result, as computed by
            // CFantomaBIN.Percentual.
            percTrueAtual = saida.Percentual(true);
            return saida;
        }

        public static bool ModaBit(BitArray vtbit)
        {
            // r starts true and turns false only when false is strictly more frequent, so ties and
            // an empty array return true: {t, f} gives true, {t, f, f} gives false.
            int NElementosTrue = 0;
            int ItemsCount = vtbit.Count;
            for (int n = 0; n < ItemsCount; n++) if (vtbit[n]) NElementosTrue++;
            bool r = true;
            int NElementosFalse = ItemsCount - NElementosTrue;
            if (NElementosTrue < NElementosFalse) r = false;
            return r;
        }

        /// <summary>
        /// retorna a moda (valor que mais aparece) booleano de um bit array (vetor booleano), bem como
        /// nos parâmetros de saída, quantos elementos true e false compõem o array
        /// </summary>
        /// <param name="vtbit"></param>
        /// <param name="NElementosTrue"></param>
        /// <param name="NElementosFalse"></param>
        /// <returns></returns>
        public static bool ModaBit(BitArray vtbit, out int NElementosTrue, out int NElementosFalse)
        {
            // Same vote as the one-argument overload, with the two counts also returned; for n
            // bits NElementosFalse is n - NElementosTrue.
            NElementosTrue = 0;
            int ItemsCount = vtbit.Count;
            for (int n = 0; n < ItemsCount; n++) if (vtbit[n]) NElementosTrue++;
            bool r = true;
            NElementosFalse = ItemsCount - NElementosTrue;
            if (NElementosTrue < NElementosFalse) r = false;
            return r;
        }

        public static bool ModaBit(bool[,] mtbit2d, out int NElementosTrue, out int NElementosFalse)
        {
            // The matrix is turned into a BitArray by CConverteWF.ToBitArray and voted with the
            // same tie-to-true rule.
            BitArray vtbit = CConverteWF.ToBitArray(mtbit2d);
            return ModaBit(vtbit, out NElementosTrue, out NElementosFalse);
        }

        /// <summary>
        /// retorna a moda (valor que mais aparece) booleano de uma matriz booleana tridimensional
        /// </summary>
        /// <param name="mtbit3d"></param>
        /// <returns></returns>
        public static bool ModaBit(bool[,,] mtbit3d)
        {
            BitArray vtbit = CConverteWF.ToBitArray(mtbit3d);
            return ModaBit(vtbit);
        }

        /// <summary>
        /// retorna a moda (valor que mais aparece) booleano de uma matriz booleana tridimensional, bem como
        /// nos parâmetros de saída, quantos elementos true e false a compõem
        /// </summary>
        /// <param name="mtbit3d"></param>
        /// <param name="NElementosTrue"></param>
        /// <param name="NElementosFalse"></param>
        /// <returns></returns>
        public static bool ModaBit(bool[,,] mtbit3d, out int NElementosTrue, out int NElementosFalse)
        {
            BitArray vtbit = CConverteWF.ToBitArray(mtbit3d);
            return ModaBit(vtbit, out NElementosTrue, out NElementosFalse);
        }
        /// <summary>
        /// O valor de maior número de aparições define a moda
        /// </summary>
        /// <param name="vt"></param>
        /// <returns></returns>
        public static byte Moda(byte[] vt)
        {
            // ContaFrequencias sorts vt in place; a single distinct value is returned directly,
            // and otherwise the first value with the highest count wins, so ties go to the
            // smallest: {7,7,2,2,9} gives 2.
            System.Drawing.Point[] vtpti2dRetorno = ContaFrequencias(vt);
            byte modaX0Y0;
            if (vtpti2dRetorno.Length == 1) modaX0Y0 = (byte)vtpti2dRetorno[0].X;
            else
            {
                modaX0Y0 = (byte)Pti2dMaxXOuMaxY(vtpti2dRetorno, false).X;
            }
            return modaX0Y0;
        }
        public static byte ModaByte(byte[,] mtb2dEntrada) { return Moda(CConverteWF.ToArray1DByte(mtb2dEntrada)); }
        public static byte ModaByte(byte[,,] mtb3dEntrada) { return Moda(CConverteWF.ToArray1DByte(mtb3dEntrada)); }

        public static double Moda(double[,] mt) { return Moda(CConverteWF.ToArray1DR(mt)); }
        public static double Moda(double[,,] buf) { return Moda(CConverteWF.ToArray1DR(buf)); }

        public static int Maximo(int x1, int x2, int x3) { return new int[] { x1, x2, x3 }.Max(); }
        /// <summary>
        /// Largest of the three dimensions: 10 columns, 20 lines and 5 slices give 20.
        /// </summary>
        public static int Maximo(Size3D szi3d) { return new int[] { szi3d.Colunas, szi3d.Linhas, szi3d.Fatias }.Max(); }
        public static double Maximo(Point3D ptr3dEntrada) { return Maximo(ptr3dEntrada.X, ptr3dEntrada.Y, ptr3dEntrada.Z); }
        public static float Maximo(float valor1, float valor2, float valor3)
        {
            return Math.Max(valor1, Math.Max(valor2, valor3));
        }
        public static double Maximo(double valor1, double valor2, double valor3)
        {
            return Math.Max(valor1, Math.Max(valor2, valor3));
        }
        public static double Maximo(List<double> listaDouble)
        {
            return Maximo(CConverteWF.ToArray1DR(listaDouble));
        }

        public static double Maximo(float[] vtfloat)
        {
            // Starts from element 0, so an empty array throws IndexOutOfRangeException; a NaN
            // element makes Math.Max return NaN for the rest of the scan.
            float resultado = vtfloat[0];
            for (int i = 1; i < vtfloat.Length; i++) resultado = Math.Max(resultado, vtfloat[i]);
            return resultado;
        }

        public static double Maximo(double[] vt)
        {
            // Same scan for doubles: element 0 is required and NaN propagates.
            double resultado = vt[0];
            for (int i = 1; i < vt.Length; i++) resultado = Math.Max(resultado, vt[i]);
            return resultado;
        }
        public static double Maximo(IList<double> ilistR)
        {
            return Maximo(CConverteWF.ToArray1DR(ilistR));
        }

        public static int Maximo(IList<int> ilistInt)
        {
            return Maximo(CConverteWF.ToArray1DInt(ilistInt));
        }

        public static double Maximo(VectorR vtrXu)
        {
            return Maximo(VectorR.ToArray1DR(vtrXu));
        }

        /// <summary>
        /// LINQ's Max throws InvalidOperationException on an empty array.
        /// </summary>
        public static int Maximo(int[] vtiEntrada)
        {
            return vtiEntrada.Max();
        }
        public static double Maximo(double[,] mt)
        {
            return Maximo(CConverteWF.ToArray1DR(mt)); ;
        }

        public static double Maximo(MatrixR mt)
        {
            return Maximo(mt.ToArray1DR());
        }

        public static double Maximo(double[,,] buf) { return Maximo(CConverteWF.ToArray1DR(buf)); }

        public static CFantomaSGI Maximo(CFantomaSGI fanEntrada, CFantomaSGI fanEntrada2)
        {
            // The two phantoms must share slices, lines and columns. On a mismatch, or any other
            // exception inside the block, the message is shown in a MessageBox and null is
            // returned, so callers must check for null.
            CFantomaSGI saida = null;
            try
            {
                if (fanEntrada.Fatias == fanEntrada2.Fatias && fanEntrada.Linhas == fanEntrada2.Linhas && fanEntrada.Colunas == fanEntrada2.Colunas)
                {
                    saida = new CFantomaSGI(fanEntrada.Size);
                    byte b1, b2;
                    for (int i = 0; i < saida.NVoxels; i++)
                    {
                        b1 = fanEntrada[i];
                        b2 = fanEntrada2[i];
                        // Each output voxel takes the larger of the two input bytes at the same
                        // linear index.
                        saida[i] = Math.Max(b1, b2);
                    }
                }
                else throw new ArgumentException("As pilhas de imagens SGI devem ter as mesmas dimensões!!!");
            }
            catch (Exception ex) { MessageBox.Show(ex.Message); }
            return saida;
        }

        public static int Maximo(System.Drawing.Point[] vtpti, bool bMaximoX)
        {
            // Collects X or Y into doubles; the cast back to int is exact because every value came
            // from an int.
            double[] vt = new double[vtpti.Length];
            for (int i = 0; i < vt.Length; i++)
            {
                if (bMaximoX) vt[i] = vtpti[i].X;
                else vt[i] = vtpti[i].Y;
            }
            return (int)Maximo(vt);
        }

        public static double Maximo(System.Windows.Point[] vtptr, bool bMaximoX)
        {
            double[] vt = new double[vtptr.Length];
            for (int i = 0; i < vt.Length; i++)
            {
                if (bMaximoX) vt[i] = vtptr[i].X;
                else vt[i] = vtptr[i].Y;
            }
            return Maximo(vt);
        }

        public static double Maximo(CPointCollection[] vtColecaoPtr2d, bool bMaximoX)
        {
            // Walks the indices of the first collection and reads that index from every
            // collection, so each must hold at least as many points as the first; an empty first
            // collection returns double.MinValue.
            double resultado = double.MinValue;
            for (int i = vtColecaoPtr2d[0].Count, j = 0; j < i; j++)
            {
                for (int k = 0; k < vtColecaoPtr2d.Length; k++)
                {
                    resultado = bMaximoX ? Math.Max(resultado, vtColecaoPtr2d[k][j].X) : Math.Max(resultado, vtColecaoPtr2d[k][j].Y); 
                }
            }
            return resultado;
        }

        public static double Maximo(IList<Point3D> vtptr3d, int flagXYZ123)
        {
            // flagXYZ123 1 takes X, 2 takes Y and any other value takes Z before the maximum is
            // taken.
            double[] vt = new double[vtptr3d.Count];
            for (int i = 0; i < vt.Length; i++)
            {
                if (flagXYZ123 == 1) vt[i] = vtptr3d[i].X;
                else if (flagXYZ123 == 2) vt[i] = vtptr3d[i].Y;
                else vt[i] = vtptr3d[i].Z;
            }
            return Maximo(vt);
        }

        public static double Maximo(CListString listaStringXY, char charSeparador, bool bMaximoX)
        {
            // Parses the strings into WPF points with charSeparador through
            // CPointCollection.ToArrayPointWPF, then takes the X or Y maximum.
            System.Windows.Point[] vtr = CPointCollection.ToArrayPointWPF(listaStringXY, charSeparador);
            return Maximo(vtr, bMaximoX);

        }

        /// <summary>
        /// The Minimo overloads that follow mirror the Maximo ones: the array forms start from
        /// element 0 or use LINQ, so they throw on empty input, and NaN propagates through
        /// Math.Min.
        /// </summary>
        public static int Minimo(int x1, int x2, int x3) { return Math.Min(x1, Math.Min(x2, x3)); }


        public static float Minimo(float valor1, float valor2, float valor3)
        {
            return Math.Min(valor1, Math.Min(valor2, valor3));
        }
        public static double Minimo(double valor1, double valor2, double valor3)
        {
            return Math.Min(valor1, Math.Min(valor2, valor3));
        }

        public static double Minimo(Point3D ptr3dEntrada) { return Minimo(ptr3dEntrada.X, ptr3dEntrada.Y, ptr3dEntrada.Z); }

        public static double Minimo(float[] vtfloat)
        {
            float resultado = vtfloat[0];
            for (int i = 1; i < vtfloat.Length; i++) resultado = Math.Min(resultado, vtfloat[i]);
            return resultado;
        }

        public static double Minimo(double[] vt)
        {
            // Starts from element 0, so an empty array throws; NaN propagates through Math.Min.
            double resultado = vt[0];
            for (int i = 1; i < vt.Length; i++) resultado = Math.Min(resultado, vt[i]);

            return resultado;
        }
        public static double Minimo(IList<double> ilistR)
        {
            return Minimo(CConverteWF.ToArray1DR(ilistR));
        }
        public static int Minimo(int[] vtiEntrada)
        {
            return vtiEntrada.Min();
        }
        public static double Minimo(double[,] mt)
        {
            return Minimo(CConverteWF.ToArray1DR(mt));
        }
        public static double Minimo(double[,,] buf)
        {
            return Minimo(CConverteWF.ToArray1DR(buf));
        }

        public static double Minimo(System.Windows.Point[] vtptr, bool bMinimoX)
        {
            double[] vt = new double[vtptr.Length];
            for (int i = 0; i < vt.Length; i++)
            {
                if (bMinimoX) vt[i] = vtptr[i].X;
                else vt[i] = vtptr[i].Y;
            }
            return Minimo(vt);
        }

        public static Point Ptr2dMinMax(double[,] mt) { return Ptr2dMinMax(CConverteWF.ToArray1DR(mt)); }
        public static Point Ptr2dMinMax(float[,] mt) { return Ptr2dMinMax(CConverteWF.ToArray1DFloat(mt)); }
        public static Point Ptr2dMinMax(MatrixR mt) { return Ptr2dMinMax(mt.ToArray1DR()); }

        /// <summary>
        /// Returns (minimum, maximum) packed into a WPF Point; LINQ's Min and Max throw on an empty
        /// array.
        /// </summary>
        public static Point Ptr2dMinMax(double[] vt) { return new Point(vt.Min(), vt.Max()); }
        public static Point Ptr2dMinMax(float[] vt) { return new Point(vt.Min(), vt.Max()); }
        public static Point Ptr2dMinMax_Obj(object[] vtObjectEntrada)
        {
            // Starts from (Double.MaxValue, Double.MinValue), so an empty array returns those two
            // values unchanged; each element is read through CConverteWF.GetValue<double>.
            Point resultado = new Point(Double.MaxValue, Double.MinValue);
            double ld;
            for (int i = 0; i < vtObjectEntrada.Length; i++)
            {
                ld = CConverteWF.GetValue<double>(vtObjectEntrada[i]);
                resultado = new Point(Math.Min(ld, resultado.X), Math.Max(ld, resultado.Y));
            }
            return resultado;
        }

        public static Point Ptr2dMinMax_Obj(object[,] mtObjectEntrada) { return Ptr2dMinMax_Obj(CConverteWF.ToArray1DObj(mtObjectEntrada)); }

        public static Point Ptr2dMinMax(float[,,] buf)
        {
            // Starts from the float extremes and widens them voxel by voxel; an empty buffer
            // returns about (3.40e38, -3.40e38).
            Point ptrMinMaxSGI = new Point(Single.MaxValue, Single.MinValue);
            for (int f = 0; f < buf.GetLength(0); f++)
            {
                for (int l = 0; l < buf.GetLength(1); l++)
                {
                    for (int c = 0; c < buf.GetLength(2); c++)
                        ptrMinMaxSGI = new Point(Math.Min(buf[f, l, c], ptrMinMaxSGI.X), Math.Max(buf[f, l, c], ptrMinMaxSGI.Y));
                }
            }
            return ptrMinMaxSGI;
        }

        public static Point Ptr2dMinMax(double[,,] buf)
        {
            Point ptrMinMaxSGI = new Point(Double.MaxValue, Double.MinValue);
            for (int f = 0; f < buf.GetLength(0); f++)
            {
                for (int l = 0; l < buf.GetLength(1); l++)
                {
                    for (int c = 0; c < buf.GetLength(2); c++)
                        ptrMinMaxSGI = new Point(Math.Min(buf[f, l, c], ptrMinMaxSGI.X), Math.Max(buf[f, l, c], ptrMinMaxSGI.Y));
                }
            }
            return ptrMinMaxSGI;
        }

        public static VolumeOfInterest VolumeID(CFantomaSGI fan, int ID)
        {
            // Location starts at (Colunas, Linhas, Fatias), one past every valid index, so the
            // first matching voxel replaces it and later matches lower it to the smallest column,
            // line and slice. VoiDimensions is rebuilt from the largest matching indices combined
            // with vol.Colunas, vol.Linhas and vol.Fatias. With no match, location stays at the
            // phantom size and the size stays (0,0,0).
            VolumeOfInterest vol = new VolumeOfInterest { PTR3DLocalizacao = new Point3D(fan.Colunas, fan.Linhas, fan.Fatias), VoiDimensions = new Size3D(0, 0, 0) };
            int id;
            for (int f = 0; f < fan.Fatias; f++)
            {
                for (int i = 0; i < fan.Linhas; i++)
                {
                    for (int c = 0; c < fan.Colunas; c++)
                    {
                        // VoxelAtual turns (slice, line, column) into the linear index that the
                        // phantom indexer takes.
                        id = fan.VoxelAtual(f, i, c);
                        if (fan[id] == ID)
                        {
                            vol.PTR3DLocalizacao = new Point3D(Math.Min(c, vol.PTR3DLocalizacao.X), Math.Min(i, vol.PTR3DLocalizacao.Y), Math.Min(f, vol.PTR3DLocalizacao.Z));
                            vol.VoiDimensions = new Size3D(Math.Max(c, vol.Colunas), Math.Max(i, vol.Linhas), Math.Max(f, vol.Fatias));
                        }
                    }
                }
            }
            return vol;
        }

        /// <summary>
        /// Útil para hemograma, por exemplo!
        /// Retorna o primeiro ponto cujo X (ou Y) é o máximo global.
        /// </summary>
        /// <param name="vtpti"></param>
        /// <param name="bMaximoX"></param>
        /// <returns></returns>
        public static System.Drawing.Point Pti2dMaxXOuMaxY(System.Drawing.Point[] vtpti, bool bMaximoX)
        {
            // Maximo reads element 0, so an empty array throws; for any non-empty array the
            // maximum exists, so the (Int32.MinValue, Int32.MinValue) start value is never
            // returned.
            int max = Maximo(vtpti, bMaximoX);
            System.Drawing.Point aux = new System.Drawing.Point(Int32.MinValue, Int32.MinValue);
            for (int k = 0; k < vtpti.Length; k++)
                if ((bMaximoX && vtpti[k].X == max) || (!bMaximoX && vtpti[k].Y == max))
                {
                    aux = vtpti[k];
                    break;
                }
            return aux;
        }

        /// <summary>
        /// retorna um vetor de valores double equivalente ao parâmetro de entrada já ordenado
        /// </summary>
        /// <param name="vtE"></param>
        /// <returns></returns>
        public static double[] OrdenaVetor(double[] vtE)
        {
            // Sorts a copy, so unlike the Mediana overloads the caller's array keeps its order.
            double[] vtOrdenado = new double[vtE.Length];
            Array.Copy(vtE, vtOrdenado, vtOrdenado.Length);
            Array.Sort(vtOrdenado);
            return vtOrdenado;
        }

        public static double[] ConverteParaVetorEOrdena(double[,] mtE) { return OrdenaVetor(CConverteWF.ToArray1DR(mtE)); }
        public static double[] ConverteParaVetorEOrdena(double[,,] bufE) { return OrdenaVetor(CConverteWF.ToArray1DR(bufE)); }

        #endregion

        #region Teste de Periodo
        /// <summary>
        /// Gera amostras do gerador escolhido até a semente reaparecer ou o número desejado de amostras ser atingido;
        /// retorna o período encontrado (0 se não encontrado)
        /// </summary>
        /// <param name="NAmostrasDesejado"></param>
        /// <param name="flagGNA"></param>
        /// <param name="strSeparador"></param>
        /// <param name="strNomeCompletoArquivoResultados"></param>
        /// <param name="listStrAmostrasUintDouble"></param>
        public static uint TestePeriodo(uint NAmostrasDesejado, int flagGNA, string strSeparador, string strNomeCompletoArquivoResultados, out CListString listStrAmostrasUintDouble)
        {
            // Flag 3 goes to the multiply-with-carry version, 0 uses Ranu and 1 NextHpChaotic;
            // only these three flags select a generator.
            uint NCiclicoEncontrado = 0;
            if (flagGNA == 3) return TestePeriodoUNI(NAmostrasDesejado, strNomeCompletoArquivoResultados, out listStrAmostrasUintDouble);
            GetDouble fdR = null;
            if (flagGNA == 0) fdR = RandomGenerator.Ranu;
            else if (flagGNA == 1) fdR = RandomGenerator.NextHpChaotic;

            StreamWriter sw = CListString.CriaEscritorArquivoTexto(strNomeCompletoArquivoResultados);
            listStrAmostrasUintDouble = new CListString();

            uint count = 0;
            // The reference value is RandomGenerator.sementeDOUBLE1. The generator state is not
            // reset here, so the count runs from whatever state the generator already holds.
            double realRandEscolhido = RandomGenerator.sementeDOUBLE1, realRAnterior = realRandEscolhido;
            string[] vts = realRAnterior.ToString().Split(Convert.ToChar(strSeparador));

            // The value is split on strSeparador, which must be a single character and match the
            // separator ToString produces; the reference value needs a fractional part, because
            // element 1 of the split is read with no length check.
            string strAmostraSemente = CStringMistas.StrRemoveZerosEsquerda(vts[1]), vstr; //primeiro valor é sempre inteiro
            string strvstr = "{0} {1}";
            while (true)
            {
                vstr = string.Format(strvstr, strAmostraSemente, realRAnterior);
                sw.WriteLine(vstr);
                listStrAmostrasUintDouble.Add(vstr);
                realRAnterior = fdR();
                vts = realRAnterior.ToString().Split(Convert.ToChar(strSeparador));
                // A sample with no fractional part splits into one piece, and its whole text is
                // logged instead of the digits.
                if (vts.Length == 2) strAmostraSemente = CStringMistas.StrRemoveZerosEsquerda(vts[1]);
                else strAmostraSemente = realRAnterior.ToString(); //valor sem parte decimal escrito na sua forma natural

                count++;

                // The count is tested after the increment. If the reference value reappears as the
                // k-th generated sample the result is k - 1, so a return at the 1000th sample
                // gives 999; reaching NAmostrasDesejado first returns 0, and a limit of 0 is never
                // reached by the count.
                if (count == NAmostrasDesejado && realRAnterior != realRandEscolhido)
                {
                    break;
                }
                else if (realRAnterior == realRandEscolhido)
                {
                    NCiclicoEncontrado = count - 1;
                    break;
                }
            }
            sw.Flush();
            sw.Close();

            return NCiclicoEncontrado;
        }

        public static uint TestePeriodo(uint NAmostrasDesejado, Point3D ptr3dACM, string strNomeCompletoArquivoResultados, out CListString listStrAmostrasUintDouble)
        {
            uint NCiclicoEncontrado = 0;
            StreamWriter sw = CListString.CriaEscritorArquivoTexto(strNomeCompletoArquivoResultados);
            listStrAmostrasUintDouble = new CListString();

            // The reference is RandomGenerator.sementeUINT, and each step calls the linear
            // congruential generator with the three coordinates of ptr3dACM cast to uint; its
            // state is not reset here.
            uint count = 0, realRandEscolhido = RandomGenerator.sementeUINT, realRAnterior = realRandEscolhido, ResultadoLC_Fatia;
            string strRetorno;
            // The logged fraction divides each value by ptr3dACM.Z - 1: with Z 101, a value of 50
            // is logged as 0.5.
            double x1 = ptr3dACM.Z - 1d;
            string strRet = "{0} {1}";

            while (true)
            {
                strRetorno = string.Format(strRet, realRAnterior, (realRAnterior / x1));
                sw.WriteLine(strRetorno);
                listStrAmostrasUintDouble.Add(strRetorno);
                ResultadoLC_Fatia = RandomGenerator.NextLinearCongruential((uint)ptr3dACM.X, (uint)ptr3dACM.Y, (uint)ptr3dACM.Z);
                realRAnterior = ResultadoLC_Fatia;
                count++;
                // Same stop rule as the floating-point version: recurrence of the reference at
                // sample k gives k - 1, and reaching the limit first gives 0.
                if (count == NAmostrasDesejado && realRAnterior != realRandEscolhido)
                {
                    break;
                }
                else if (realRAnterior == realRandEscolhido)
                {
                    NCiclicoEncontrado = count - 1;
                    break;
                }
            }
            sw.Flush();
            sw.Close();

            return NCiclicoEncontrado;
        }




        public static uint TestePeriodoUNI(uint NAmostrasDesejado, string strNomeCompletoArquivoResultados, out CListString listStrAmostrasUintDouble)
        {
            uint NCiclicoEncontrado = 0;
            StreamWriter sw = CListString.CriaEscritorArquivoTexto(strNomeCompletoArquivoResultados);
            listStrAmostrasUintDouble = new CListString();

            // The reference is the first value the multiply-with-carry generator returns here, so
            // the search looks for that value's next recurrence in the continuing stream.
            uint count = 0, realRandEscolhido = RandomGenerator.NextMultiplyWithCarry(), realRAnterior = realRandEscolhido;
            double x1 = 4_294_967_294;//uint.MaxValue - 1
            string strRet = "{0} {1}";
            string strRetorno;

            while (true)
            {
                // Each line holds the raw uint and its fraction of x1 rounded to 10 decimals.
                strRetorno = string.Format(strRet, realRAnterior,  (Math.Round(realRAnterior / x1, 10)).ToString());
                sw.WriteLine(strRetorno);
                listStrAmostrasUintDouble.Add(strRetorno);
                realRAnterior = RandomGenerator.NextMultiplyWithCarry();
                count++;
                if (count == NAmostrasDesejado && realRAnterior != realRandEscolhido)
                {
                    break;

                }
                else if (realRAnterior == realRandEscolhido)
                {
                    NCiclicoEncontrado = count - 1;
                    break;
                }
            }
            sw.Flush();
            sw.Close();

            return NCiclicoEncontrado;
        }

        public static uint[] TestePeriodo4GNAs(uint NAmostrasDesejado, Point3D ptr3dACM, string strSeparador, string strNomeCompletoArquivoResultados, out CListString listStrAmostrasUintDouble)
        {
            // All four generators advance in lockstep for exactly NAmostrasDesejado steps, with no
            // early stop; each slot keeps count - 1 of the last recurrence of its reference value,
            // and 0 means no recurrence was seen.
            uint[] vtNCiclicoEncontrado = new uint[4];
            StreamWriter sw = CListString.CriaEscritorArquivoTexto(strNomeCompletoArquivoResultados);
            listStrAmostrasUintDouble = new CListString();
            uint count = 0;
            double realRandEscolhido1 = RandomGenerator.sementeDOUBLE1, realRAnterior1 = realRandEscolhido1, realRandEscolhido2 = RandomGenerator.sementeDOUBLE2, realRAnterior2 = realRandEscolhido2;
            uint realRandEscolhido3 = RandomGenerator.sementeUINT, realRAnterior3 = realRandEscolhido3;
            uint realRandEscolhido4 = RandomGenerator.NextMultiplyWithCarry(),realRAnterior4 = realRandEscolhido4;
            string[] vts1 = CStringMistas.Split(strSeparador, realRAnterior1), vts2 = CStringMistas.Split(strSeparador, realRAnterior2);
            string strRet = "{0} {1} {2} {3} {4} {5} {6} {7}"; ;
            string strSemente1 = CStringMistas.StrRemoveZerosEsquerda(vts1[1]),
            strSemente2 = CStringMistas.StrRemoveZerosEsquerda(vts2[1]), 
            strRetorno;
           
            double itca = ptr3dACM.Z - 1d;
            double x1 = 4_294_967_294;//uint.MaxValue - 1
            while (true)
            {
                // Line layout: fraction digits and value for Ranu, the same for NextHpChaotic,
                // then the LCG value and its fraction of Z - 1, then the multiply-with-carry value
                // and its fraction of x1.
                strRetorno = string.Format(strRet, strSemente1, realRAnterior1, strSemente2, realRAnterior2, realRAnterior3, (realRAnterior3 / itca), realRAnterior4, 
                    (realRAnterior4 / x1));
                sw.WriteLine(strRetorno);
                listStrAmostrasUintDouble.Add(strRetorno);
                realRAnterior1 = RandomGenerator.Ranu();
                vts1 = CStringMistas.Split(strSeparador, realRAnterior1);

                if (vts1.Length == 2) strSemente1 = CStringMistas.StrRemoveZerosEsquerda(vts1[1]);
                else strSemente1 = realRAnterior1.ToString(); //valor sem parte decimal escrito na sua forma natural

                realRAnterior2 = RandomGenerator.NextHpChaotic();
                vts2 = CStringMistas.Split(strSeparador, realRAnterior2);
                if (vts2.Length == 2) strSemente2 = CStringMistas.StrRemoveZerosEsquerda(vts2[1]);
                else strSemente2 = realRAnterior2.ToString();
                realRAnterior3 = RandomGenerator.NextLinearCongruential((uint)ptr3dACM.X, (uint)ptr3dACM.Y, (uint)ptr3dACM.Z);
                realRAnterior4 = RandomGenerator.NextMultiplyWithCarry(); 

                count++;
                // The break comes before the recurrence checks, so a recurrence on the final step
                // is not recorded.
                if (count == NAmostrasDesejado) break;
                else 
                {
                    // A later recurrence overwrites an earlier one, so the slot reports the last
                    // recurrence found.
                    if(realRAnterior1 == realRandEscolhido1) vtNCiclicoEncontrado[0] = count - 1;
                    if(realRAnterior2 == realRandEscolhido2) vtNCiclicoEncontrado[1] = count - 1;
                    if(realRAnterior3 == realRandEscolhido3) vtNCiclicoEncontrado[2] = count - 1;
                    if(realRAnterior4 == realRandEscolhido4) vtNCiclicoEncontrado[3] = count - 1;
                }
                   
                
            }
            sw.Flush();
            sw.Close();

            return vtNCiclicoEncontrado;
        }

        #endregion
        #region TESTES


        public static CPoint3DCollection TesteSemente(uint NAmostrasDesejado, uint NSimulacoes, int flagGNA, string strNomeCompletoArquivoResultados)
        {
            // Flag 3 goes to the multiply-with-carry version, 0 uses Ranu and 1 NextHpChaotic;
            // only these three flags select a generator.
            GetDouble fdR = null;
            if (flagGNA == 3) return TesteSementeUNI(NAmostrasDesejado, NSimulacoes, strNomeCompletoArquivoResultados);

            if (flagGNA == 0) fdR = RandomGenerator.Ranu;
            else if (flagGNA == 1) fdR = RandomGenerator.NextHpChaotic;

            StreamWriter sw = CListString.CriaEscritorArquivoTexto(strNomeCompletoArquivoResultados);
            CPoint3DCollection vtResults = new CPoint3DCollection();
            double val, itea, realRandEscolhido = 0d;
            // Run i draws (i + 1) · NTemporario samples, where NTemporario uses integer division:
            // 1000 samples in 4 runs give 250, 500, 750 and 1000, and in 3 runs give 333, 666 and
            // 999. NSimulacoes of 0 throws DivideByZeroException.
            uint flag2 = 0, NTemporario = (uint)(NAmostrasDesejado / NSimulacoes);
            for (int i = 0; i < NSimulacoes; i++)
            {
                itea = 0;
                flag2 += NTemporario;
                for (int j = 0; j < flag2; j++)
                {
                    val = fdR();
                    itea += val;
                    // The generator is not reseeded between runs, so each run continues the
                    // stream, and its first sample, logged and returned as the run's seed, differs
                    // from run to run.
                    if (j == 0)
                    {
                        realRandEscolhido = val;
                        sw.WriteLine(String.Format("Simulação {0}; Semente: {1}", i + 1, realRandEscolhido));
                    }
                    sw.WriteLine(val.ToString());
                }
                sw.WriteLine();
                itea /= flag2;
                // Each point is (1-based run number, mean of the run, first sample of the run).
                vtResults.Add(new Point3D(i + 1, itea, realRandEscolhido));
            }
            sw.Flush();
            sw.Close();
            return vtResults;
        }
        public static CPoint3DCollection TesteSemente(uint NAmostrasDesejado, uint NSimulacoes, Point3D ptr3dACM, string strNomeCompletoArquivoResultados)
        {
            StreamWriter sw = CListString.CriaEscritorArquivoTexto(strNomeCompletoArquivoResultados);
            CPoint3DCollection vtResults = new CPoint3DCollection();
            double val, realRandEscolhido = 0d;
            double itea, itca = ptr3dACM.Z - 1d;
            uint flag2 = 0, NTemporario = (uint)(NAmostrasDesejado / NSimulacoes);
            for (int i = 0; i < NSimulacoes; i++)
            {
                itea = 0;
                flag2 += NTemporario;
                for (int j = 0; j < flag2; j++)
                {
                    // LCG values are divided by ptr3dACM.Z - 1 before being averaged and logged.
                    val = RandomGenerator.NextLinearCongruential((uint)ptr3dACM.X, (uint)ptr3dACM.Y, (uint)ptr3dACM.Z) / itca;
                    itea += val;
                    if (j == 0)
                    {
                        realRandEscolhido = val;
                        sw.WriteLine(String.Format("Simulação {0}; Semente: {1}", i + 1, realRandEscolhido));
                    }
                    sw.WriteLine(val.ToString());
                }
                sw.WriteLine();
                itea /= flag2;
                vtResults.Add(new Point3D(i + 1, itea, realRandEscolhido));
            }
            sw.Flush();
            sw.Close();
            return vtResults;
        }

        public static CPoint3DCollection TesteSementeUNI(uint NAmostrasDesejado, uint NSimulacoes, string strNomeCompletoArquivoResultados)
        {
            StreamWriter sw = CListString.CriaEscritorArquivoTexto(strNomeCompletoArquivoResultados);
            CPoint3DCollection vtResults = new CPoint3DCollection();
            uint val1;
            uint realRandEscolhido = 0;
            double itea, x1 = 4_294_967_294;//uint.MaxValue - 1
            uint flag2 = 0, NTemporario = (uint)(NAmostrasDesejado / NSimulacoes);
            for (int i = 0; i < NSimulacoes; i++)
            {
                itea = 0;
                flag2 += NTemporario;
                for (int j = 0; j < flag2; j++)
                {
                    val1 = RandomGenerator.NextMultiplyWithCarry();
                    // Raw uint values are summed into a double, and the logged seed stays a raw
                    // uint.
                    itea += val1;
                    if (j == 0)
                    {
                        realRandEscolhido = val1;
                        sw.WriteLine(String.Format("Simulação {0}; Semente: {1}", i + 1, realRandEscolhido));
                    }
                    sw.WriteLine(val1.ToString());
                }
                sw.WriteLine();
                // Dividing by flag2 · x1 turns the sum of raw values into a mean in fraction-of-x1
                // units in one step.
                itea /= flag2 * x1;
                vtResults.Add(new Point3D(i + 1, itea, realRandEscolhido));
            }
            sw.Flush();
            sw.Close();
            return vtResults;
        }

        public static CPoint3DCollection[] TesteSemente4GNAs(uint NAmostrasDesejado, uint NSimulacoes, Point3D ptr3dACM, string strNomeCompletoArquivoResultados)
        {
            StreamWriter sw = CListString.CriaEscritorArquivoTexto(strNomeCompletoArquivoResultados);
            // Four collections, one per generator, in the order Ranu, NextHpChaotic, LCG,
            // multiply-with-carry; every value is brought to a fraction before averaging.
            CPoint3DCollection[] vtResults = CPoint3DCollection.CriaInicializaArray1D_CPoint3DCollection(4);
            double val1, realRandEscolhido1 = 0, val2, realRandEscolhido2 = 0, val3, realRandEscolhido3 = 0, val4, realRandEscolhido4 = 0;
            double itea1, itea2, itea3, itea4, itca = ptr3dACM.Z - 1d, itrea = 4_294_967_294;//uint.MaxValue - 1
            uint flag2 = 0, NTemporario = (uint)(NAmostrasDesejado / NSimulacoes);
            string strRet1 = "{0} {1} {2} {3}";
            string strRet2 = "Simulação {0}; Sementes: {1} {2} {3} {4}";
            for (int i = 0; i < NSimulacoes; i++)
            {
                itea1 = 0; itea2 = 0; itea3 = 0; itea4 = 0;
                flag2 += NTemporario;
                for (int j = 0; j < flag2; j++)
                {
                    val1 = RandomGenerator.Ranu();
                    itea1 += val1;
                    val2 = RandomGenerator.NextHpChaotic();
                    itea2 += val2;
                    val3 = RandomGenerator.NextLinearCongruential((uint)ptr3dACM.X, (uint)ptr3dACM.Y, (uint)ptr3dACM.Z) / itca;
                    itea3 += val3;
                    val4 = RandomGenerator.NextMultiplyWithCarry() / itrea;
                    itea4 += val4;

                    if (j == 0)
                    {
                        realRandEscolhido1 = val1;
                        realRandEscolhido2 = val2;
                        realRandEscolhido3 = val3;
                        realRandEscolhido4 = val4;
                        // The header lists the LCG seed first, then Ranu, NextHpChaotic and
                        // multiply-with-carry, while each sample line lists Ranu, NextHpChaotic,
                        // LCG, multiply-with-carry.
                        sw.WriteLine(String.Format(strRet2, i + 1, realRandEscolhido3, realRandEscolhido1, realRandEscolhido2, realRandEscolhido4));
                    }

                    sw.WriteLine(String.Format(strRet1, val1, val2, val3, val4));
                }
                sw.WriteLine();
                itea1 /= flag2;
                itea2 /= flag2;
                itea3 /= flag2;
                itea4 /= flag2;
                vtResults[0].Add(new Point3D(i + 1, itea1, realRandEscolhido1));
                vtResults[1].Add(new Point3D(i + 1, itea2, realRandEscolhido2));
                vtResults[2].Add(new Point3D(i + 1, itea3, realRandEscolhido3));
                vtResults[3].Add(new Point3D(i + 1, itea4, realRandEscolhido4));
            }
            sw.Flush();
            sw.Close();
            return vtResults;

        }

        public static CPoint3DCollection TesteParidade(uint NAmostrasDesejado, uint NSimulacoes, int flagGNA, string strSeparador, string strNomeCompletoArquivoResultados)
        {
            GetDouble fdR = null;
            // Flag 3 goes to the multiply-with-carry version, 0 uses Ranu and 1 NextHpChaotic;
            // only these three flags select a generator.
            if (flagGNA == 3) return TesteParidadeUNI(NAmostrasDesejado, NSimulacoes, strNomeCompletoArquivoResultados);
            if (flagGNA == 0) fdR = RandomGenerator.Ranu;
            else if (flagGNA == 1) fdR = RandomGenerator.NextHpChaotic;
            StreamWriter sw = CListString.CriaEscritorArquivoTexto(strNomeCompletoArquivoResultados);
            byte charParaByte;
            char[] vtChar2;
            double val, realRandEscolhido = 0d;
            string[] vt;
            string strSemente, strval;
            string strvs = "{0} {1}";
            uint ptbEven, flag2 = 0, NTemporario = (uint)(NAmostrasDesejado / NSimulacoes);
            CPoint3DCollection vtResults = new CPoint3DCollection();

            for (int i = 0; i < NSimulacoes; i++)
            {
                ptbEven = 0;
                flag2 += NTemporario;
                // Each run restarts its generator: flag 0 builds a new Random from sementeINT, and
                // any other flag resets RDAnteriorHP to sementeDOUBLE1. Every run therefore reads
                // a prefix of the same stream, longer by NTemporario each time.
                if (flagGNA == 0) RandomGenerator.randNativo = new Random(RandomGenerator.sementeINT);
                else RandomGenerator.RDAnteriorHP = RandomGenerator.sementeDOUBLE1;

                for (int j = 0; j < flag2; j++)
                {
                    val = fdR();
                    if (j == 0) realRandEscolhido = val;
                    vt = CStringMistas.Split(strSeparador, val);
                    if (vt.Length == 2) strSemente = CStringMistas.StrRemoveZerosEsquerda(vt[1]);
                    else strSemente = val.ToString();
                    // Only the samples of the last run, the longest one, are written to the file.
                    if (i == NSimulacoes - 1)
                    {
                        strval = string.Format(strvs, strSemente, val);
                        sw.WriteLine(strval);
                    }
                    // The second character of the fractional digit string decides parity.
                    // Convert.ToByte(char) gives its UTF-16 code, and '0' to '9' are codes 48 to
                    // 57, so code parity equals digit parity: '7' is 55, which is odd. The string
                    // must hold at least two characters.
                    vtChar2 = strSemente.ToString().ToCharArray();
                    charParaByte = Convert.ToByte(vtChar2[1]);
                    if ((charParaByte % 2) == 0) ptbEven++;
                }
                double percentualValoresPares = (double)ptbEven * 100d / flag2;
                // Each point is (samples in the run, percentage of even digits rounded to 2
                // decimals, first sample); X is the sample count here, whereas TesteSemente stores
                // the run number.
                vtResults.Add(new Point3D(flag2, Math.Round(percentualValoresPares, 2), realRandEscolhido));
            }
            sw.Flush();
            sw.Close();
            return vtResults;
        }


        public static CPoint3DCollection TesteParidade(uint NAmostrasDesejado, uint NSimulacoes, Point3D ptr3dACM, string strNomeCompletoArquivoResultados)
        {
            StreamWriter sw = CListString.CriaEscritorArquivoTexto(strNomeCompletoArquivoResultados);
            uint ptbEven;
            uint val;
            uint realRandEscolhido = 0;
            double itca = ptr3dACM.Z - 1d;
            string strval;
            string strvs = "{0} {1}";
            uint flag2 = 0, NTemporario = (uint)(NAmostrasDesejado / NSimulacoes);
            CPoint3DCollection vtResults = new CPoint3DCollection();

            for (int i = 0; i < NSimulacoes; i++)
            {
                ptbEven = 0;
                flag2 += NTemporario;
                // The LCG state is reset to sementeUINT before each run, so every run replays the
                // same stream prefix.
                RandomGenerator.RUIAnterior = RandomGenerator.sementeUINT;

                for (int j = 0; j < flag2; j++)
                {
                    val = RandomGenerator.NextLinearCongruential((uint)ptr3dACM.X, (uint)ptr3dACM.Y, (uint)ptr3dACM.Z);
                    if (j == 0) realRandEscolhido = val;

                    if (i == NSimulacoes - 1)
                    {
                        strval = string.Format(strvs, val, (val / itca));
                        sw.WriteLine(strval);
                    }
                    // Parity is read straight from the raw uint value.
                    if (val % 2 == 0) ptbEven++;
                }
                double percentualValoresPares = (double)ptbEven * 100d / flag2;
                vtResults.Add(new Point3D(flag2, Math.Round(percentualValoresPares, 2), realRandEscolhido));
            }
            sw.Flush();
            sw.Close();
            return vtResults;
        }

        public static CPoint3DCollection TesteParidadeUNI(uint NAmostrasDesejado, uint NSimulacoes, string strNomeCompletoArquivoResultados)
        {
            StreamWriter sw = CListString.CriaEscritorArquivoTexto(strNomeCompletoArquivoResultados);
            uint ptbEven;
            uint val;
            uint realRandEscolhido = 0;
            double x1 = 4_294_967_294;
            string strval;
            string strvs = "{0} {1}";
            uint flag2 = 0, NTemporario = (uint)(NAmostrasDesejado / NSimulacoes);
            CPoint3DCollection vtResults = new CPoint3DCollection();

            for (int i = 0; i < NSimulacoes; i++)
            {
                ptbEven = 0;
                flag2 += NTemporario;
                // Both multiply-with-carry states are reset before each run, so every run replays
                // the same stream prefix.
                RandomGenerator.uniState1 = RandomGenerator.sementeUINT1;
                RandomGenerator.uniState2 = RandomGenerator.sementeUINT2;
                for (int j = 0; j < flag2; j++)
                {
                    val = RandomGenerator.NextMultiplyWithCarry();
                    if (j == 0) realRandEscolhido = val;

                    if (i == NSimulacoes - 1)
                    {
                        strval = string.Format(strvs, val, (val / x1));
                        sw.WriteLine(strval);
                    }
                    if (val % 2 == 0) ptbEven++;
                }
                double percentualValoresPares = (double)ptbEven * 100d / flag2;
                vtResults.Add(new Point3D(flag2, Math.Round(percentualValoresPares, 2), realRandEscolhido));
            }
            sw.Flush();
            sw.Close();
            return vtResults;
        }



        public static CPoint3DCollection[] TesteParidade4GNAs(uint NAmostrasDesejado, uint NSimulacoes,
            Point3D ptr3dACM, string strSeparadorDecimal, string strNomeCompletoArquivoResultados)
        {
            StreamWriter sw = CListString.CriaEscritorArquivoTexto(strNomeCompletoArquivoResultados);
            byte charParaByte, charParaByte2;
            char[] vtChar1, vtChar2;
            uint ptbEven0 = 0, ptbEven1 = 0, ptbEven2 = 0, ptbEven3 = 0;
            double val0, realRandGNASel0 = 0d, val1, realRandGNASel1 = 0d, val2, realRandGNAPada2 = 0d, val3, realRandGNASel3 = 0d;
            double itca = ptr3dACM.Z - 1d, itrea = 4_294_967_294;
            string[] vts0, vts1;
            string strSemente0str, strSemente1str, strval;
            string strvs = "{0} {1} {2} {3} {4} {5} {6} {7}";
            uint flag2 = 0, NTemporario = NAmostrasDesejado / NSimulacoes;
            CPoint3DCollection[] vtResults = CPoint3DCollection.CriaInicializaArray1D_CPoint3DCollection(4);

            for (int i = 0; i < NSimulacoes; i++)
            {
                // Counters restart for every run; after the resets below, runs differ only in
                // length, each covering a longer prefix of the same four streams.
                ptbEven0 = 0; ptbEven1 = 0; ptbEven2 = 0; ptbEven3 = 0;
                flag2 += NTemporario;
                //Na prática estes comandos recomeçam a simulação;
                RandomGenerator.randNativo = new Random(RandomGenerator.sementeINT);
                RandomGenerator.RDAnteriorHP = RandomGenerator.sementeDOUBLE1;
                RandomGenerator.RUIAnteriorLC = RandomGenerator.sementeUINT;
                RandomGenerator.uniState1 = RandomGenerator.sementeUINT1;
                RandomGenerator.uniState2 = RandomGenerator.sementeUINT2;
                for (int j = 0; j < flag2; j++)
                {
                    val0 = RandomGenerator.Ranu();
                    val1 = RandomGenerator.NextHpChaotic();
                    val2 = RandomGenerator.NextLinearCongruential((uint)ptr3dACM.X, (uint)ptr3dACM.Y, (uint)ptr3dACM.Z);
                    val3 = RandomGenerator.NextMultiplyWithCarry();

                    if (j == 0)
                    {
                        realRandGNASel0 = val0;
                        realRandGNASel1 = val1;
                        realRandGNAPada2 = val2;
                        realRandGNASel3 = val3;
                    }

                    vts0 = CStringMistas.Split(strSeparadorDecimal, val0);
                    if (vts0.Length == 2) strSemente0str = CStringMistas.StrRemoveZerosEsquerda(vts0[1]);
                    else strSemente0str = val0.ToString();

                    vts1 = CStringMistas.Split(strSeparadorDecimal, val1);
                    if (vts1.Length == 2) strSemente1str = CStringMistas.StrRemoveZerosEsquerda(vts1[1]);
                    else strSemente1str = val1.ToString(); ;

                    // Only the last and longest run is written, eight columns per sample.
                    if (i == (UInt32)NSimulacoes - 1)
                    {
                        strval = string.Format(strvs, strSemente0str, val0, strSemente1str, val1, val2, (val2 / itca), val3, (val3 / itrea));
                        sw.WriteLine(strval);
                    }
                    vtChar1 = strSemente0str.ToString().ToCharArray();
                    // The Ranu digit character is converted by CConverteWF.ToByteSaturacao and the
                    // NextHpChaotic one by Convert.ToByte; both read the second fractional digit
                    // character, which must exist.
                    charParaByte = CConverteWF.ToByteSaturacao(vtChar1[1]);
                    if ((charParaByte % 2) == 0) ptbEven0++;

                    vtChar2 = strSemente1str.ToString().ToCharArray();
                    charParaByte2 = Convert.ToByte(vtChar2[1]);
                    if ((charParaByte2 % 2) == 0) ptbEven1++;

                    if ((val2 % 2d) == 0d) ptbEven2++;//val2 é inteiro, então o resto é exato

                    // val3 holds a uint in a double, which is exact below 2^53, so the remainder
                    // test is exact as well.
                    if ((val3 % 2d) == 0d) ptbEven3++;

                }
                double percentual0 = ptbEven0 * 100d / flag2;
                vtResults[0].Add(new Point3D(flag2, Math.Round(percentual0, 2), realRandGNASel0));

                double percentual1 = ptbEven1 * 100d / flag2;
                vtResults[1].Add(new Point3D(flag2, Math.Round(percentual1, 2), realRandGNASel1));

                double percentual2 = ptbEven2 * 100d / flag2;
                vtResults[2].Add(new Point3D(flag2, Math.Round(percentual2, 2), realRandGNAPada2));

                double percentual3 = ptbEven3 * 100d / flag2;
                vtResults[3].Add(new Point3D(flag2, Math.Round(percentual3, 2), realRandGNASel3));

            }
            sw.Flush();
            sw.Close();
            return vtResults;
        }
        #endregion
        #region Testes Incomum!

        /// <summary>
        /// Retorna, para cada subintervalo de [0, 1], o ponto médio e a quantidade de amostras
        /// do gerador escolhido que nele caíram.
        /// </summary>
        /// <param name="NAmostrasDesejado"></param>
        /// <param name="NSubintervalos"></param>
        /// <param name="flagGNA"></param>
        /// <returns></returns>
        public static CPointCollection TesteSubintervalos(uint NAmostrasDesejado, uint NSubintervalos, int flagGNA)
        {
            // Flag 0 reseeds the native Random from sementeINT and flag 1 resets the chaotic
            // state, so repeated calls replay the same stream; any other flag, 3 included, returns
            // null here.
            GetDouble fdR;
            if (flagGNA == 0)
            {
                RandomGenerator.randNativo = new Random(RandomGenerator.sementeINT);
                fdR = RandomGenerator.Ranu;
            }
            else if (flagGNA == 1)
            {
                RandomGenerator.RDAnteriorHP = RandomGenerator.sementeDOUBLE1;
                fdR = RandomGenerator.NextHpChaotic;
            }
            else return null;

            int[] vti = new int[NSubintervalos];
            double[] vtr = new double[NSubintervalos + 1];
            for (int i = 0; i < vtr.Length; i++)
            {
                // Edge i is i / NSubintervalos: 4 subintervals give 0, 0.25, 0.5, 0.75 and 1.
                vtr[i] = (double)(1.0 * i) / NSubintervalos;
                if (i < vti.Length) vti[i] = 0;
            }
            for (int n = 0; n < NAmostrasDesejado; n++)
            {
                double dRand = fdR();
                for (int i = 0; i < vti.Length; i++)
                {
                    // A value of 0.6 lands in bin 2, [0.5, 0.75). Exactly 1 matches no half-open
                    // bin, so the else-if catches it at the first index tested and counts it in
                    // the last bin; values below 0 or above 1 are not counted.
                    if (dRand >= vtr[i] && dRand < vtr[i + 1])
                    {
                        vti[i]++;
                        break;
                    }
                    else if (dRand == 1d)//o último subintervalo entrará neste condicional
                    {
                        vti[vti.Length - 1]++;
                        break;
                    }
                }
            }

            CPointCollection ptc12D = new CPointCollection();

            // Each point is (bin midpoint, count): bin 2 of 4 is reported at 0.625.
            for (int i = 0; i < vti.Length; i++) ptc12D.Add(new Point((vtr[i] + vtr[i + 1]) / 2, vti[i]));
            return ptc12D;
        }

        /// <summary>
        /// Retorna, para cada subintervalo de [0, 1], o ponto médio e a quantidade de amostras
        /// do gerador escolhido que nele caíram, gravando as amostras no arquivo.
        /// </summary>
        /// <param name="NAmostrasDesejado"></param>
        /// <param name="NSubintervalos"></param>
        /// <param name="flagGNA"></param>
        /// <param name="strNomeCompletoArquivoResultados"></param>
        /// <returns></returns>
        public static CPointCollection TesteSubintervalos(uint NAmostrasDesejado, uint NSubintervalos, int flagGNA, string strNomeCompletoArquivoResultados)
        {
            // Flag 3 goes to the multiply-with-carry version with a file; flags 0 and 1 reseed as
            // in the overload without a file.
            if (flagGNA == 3) return TesteSubintervalosUNI(NAmostrasDesejado, NSubintervalos, strNomeCompletoArquivoResultados);
            GetDouble fdR;
            if (flagGNA == 0)
            {
                RandomGenerator.randNativo = new Random(RandomGenerator.sementeINT);
                fdR = RandomGenerator.Ranu;
            }
            else if (flagGNA == 1)
            {
                RandomGenerator.RDAnteriorHP = RandomGenerator.sementeDOUBLE1;
                fdR = RandomGenerator.NextHpChaotic;
            }
            else return null;

            StreamWriter sw = CListString.CriaEscritorArquivoTexto(strNomeCompletoArquivoResultados);
            int[] vti = new int[NSubintervalos];
            double[] vtr = new double[NSubintervalos + 1];
            for (int i = 0; i < vtr.Length; i++)
            {
                vtr[i] = 1.0 * i / NSubintervalos;
                if (i < vti.Length) vti[i] = 0;
            }
            for (int n = 0; n < NAmostrasDesejado; n++)
            {
                double dRand = fdR();
                for (int i = 0; i < vti.Length; i++)
                {
                    if (dRand >= vtr[i] && dRand < vtr[i + 1])
                    {
                        vti[i]++;
                        break;
                    }
                    else if (dRand == 1d)//o último subintervalo entrará neste condicional
                    {
                        vti[vti.Length - 1]++;
                        break;
                    }
                }
                // Every sample is written on its own line after it is binned.
                sw.WriteLine(dRand.ToString());
            }

            CPointCollection ptc12D = new CPointCollection();

            for (int i = 0; i < vti.Length; i++) ptc12D.Add(new Point((vtr[i] + vtr[i + 1]) / 2, vti[i]));
            sw.Flush();
            sw.Close();
            return ptc12D;
        }

        public static CPointCollection TesteSubintervalos(uint NAmostrasDesejado, uint NSubintervalos, Point3D ptr3dACM)
        {
            // The LCG state is reset to sementeUINT, so repeated calls replay the same stream.
            RandomGenerator.RUIAnterior = RandomGenerator.sementeUINT;

            int[] vti = new int[NSubintervalos];
            double x1 = ptr3dACM.Z - 1d;
            double[] vtr = new double[NSubintervalos + 1];

            for (int i = 0; i < vtr.Length; i++)
            {
                // Edges are spread over 0 to Z - 1: with Z 101 and 4 subintervals they are 0, 25,
                // 50, 75 and 100.
                vtr[i] = x1 * i / NSubintervalos;
                if (i < vti.Length) vti[i] = 0;
            }
            uint val;
            for (int n = 0; n < NAmostrasDesejado; n++)
            {
                val = RandomGenerator.NextLinearCongruential((uint)ptr3dACM.X, (uint)ptr3dACM.Y, (uint)ptr3dACM.Z);
                for (int i = 0; i < vti.Length; i++)
                {
                    // A value of 60 lands in [50, 75); a value equal to (uint)x1 matches no
                    // half-open bin and is counted in the last bin.
                    if (val >= vtr[i] && val < vtr[i + 1])
                    {
                        vti[i]++;
                        break;
                    }
                    else if (val == (uint)x1)//o último subintervalo entrará neste condicional
                    {
                        vti[vti.Length - 1]++;
                        break;
                    }
                }
            }

            CPointCollection ptc12D = new CPointCollection();

            // Midpoints are divided by 2·x1 to put them on the 0 to 1 scale of the floating-point
            // generators: (50 + 75) / 200 = 0.625.
            for (int i = 0; i < vti.Length; i++) ptc12D.Add(new Point((vtr[i] + vtr[i + 1]) / (2 * x1), vti[i]));
            return ptc12D;
        }

        public static CPointCollection TesteSubintervalos(uint NAmostrasDesejado, uint NSubintervalos, Point3D ptr3dACM, string strNomeCompletoArquivoResultados)
        {
            RandomGenerator.RUIAnterior = RandomGenerator.sementeUINT;

            StreamWriter sw = CListString.CriaEscritorArquivoTexto(strNomeCompletoArquivoResultados);
            int[] vti = new int[NSubintervalos];
            double x1 = ptr3dACM.Z - 1d;
            double[] vtr = new double[NSubintervalos + 1];

            for (int i = 0; i < vtr.Length; i++)
            {
                vtr[i] = x1 * i / NSubintervalos;
                if (i < vti.Length) vti[i] = 0;
            }
            uint val;
            for (int n = 0; n < NAmostrasDesejado; n++)
            {
                val = RandomGenerator.NextLinearCongruential((uint)ptr3dACM.X, (uint)ptr3dACM.Y, (uint)ptr3dACM.Z);
                for (int i = 0; i < vti.Length; i++)
                {
                    if (val >= vtr[i] && val < vtr[i + 1])
                    {
                        vti[i]++;
                        break;
                    }
                    else if (val == (uint)x1)//o último subintervalo entrará neste condicional
                    {
                        vti[vti.Length - 1]++;
                        break;
                    }
                }
                sw.WriteLine(val.ToString());
            }

            CPointCollection ptc12D = new CPointCollection();

            for (int i = 0; i < vti.Length; i++) ptc12D.Add(new Point { X = (vtr[i] + vtr[i + 1]) / (2 * x1), Y = vti[i] });
            sw.Flush();
            sw.Close();
            return ptc12D;
        }

        public static CPointCollection TesteSubintervalosUNI(uint NAmostrasDesejado, uint NSubintervalos)
        {
            // Both multiply-with-carry states are reset, so repeated calls replay the same stream.
            RandomGenerator.uniState1 = RandomGenerator.sementeUINT1;
            RandomGenerator.uniState2 = RandomGenerator.sementeUINT2;
            int[] vti = new int[NSubintervalos];
            double x1 = 4_294_967_294;//uint.MaxValue - 1
            double[] vtr = new double[NSubintervalos + 1];

            for (int i = 0; i < vtr.Length; i++)
            {
                // Edges are spread over 0 to x1, and midpoints are later divided by 2·x1 to bring
                // them onto the 0 to 1 scale.
                vtr[i] = x1 * i / NSubintervalos;
                if (i < vti.Length) vti[i] = 0;
            }
            uint val;
            for (int n = 0; n < NAmostrasDesejado; n++)
            {
                val = RandomGenerator.NextMultiplyWithCarry();
                for (int i = 0; i < vti.Length; i++)
                {
                    // A value equal to (uint)x1 matches no half-open bin and is counted in the
                    // last one.
                    if (val >= vtr[i] && val < vtr[i + 1])
                    {
                        vti[i]++;
                        break;
                    }
                    else if (val == (uint)x1)//o último subintervalo entrará neste condicional
                    {
                        vti[vti.Length - 1]++;
                        break;
                    }
                }
            }

            CPointCollection ptc12D = new CPointCollection();

            for (int i = 0; i < vti.Length; i++) ptc12D.Add(new Point((vtr[i] + vtr[i + 1]) / (2 * x1), vti[i]));
            return ptc12D;
        }

        public static CPointCollection TesteSubintervalosUNI(uint NAmostrasDesejado, uint NSubintervalos, string strNomeCompletoArquivoResultados)
        {

            RandomGenerator.uniState1 = RandomGenerator.sementeUINT1;
            RandomGenerator.uniState2 = RandomGenerator.sementeUINT2;
            StreamWriter sw = CListString.CriaEscritorArquivoTexto(strNomeCompletoArquivoResultados);
            int[] vti = new int[NSubintervalos];
            double x1 = 4_294_967_294;//uint.MaxValue - 1
            double[] vtr = new double[NSubintervalos + 1];

            for (int i = 0; i < vtr.Length; i++)
            {
                vtr[i] = x1 * i / NSubintervalos;
                if (i < vti.Length) vti[i] = 0;
            }
            uint val;
            for (int n = 0; n < NAmostrasDesejado; n++)
            {
                val = RandomGenerator.NextMultiplyWithCarry();
                for (int i = 0; i < vti.Length; i++)
                {
                    if (val >= vtr[i] && val < vtr[i + 1])
                    {
                        vti[i]++;
                        break;
                    }
                    else if (val == (uint)x1)//o último subintervalo entrará neste condicional
                    {
                        vti[vti.Length - 1]++;
                        break;
                    }
                }
                sw.WriteLine(val.ToString());
            }

            CPointCollection ptc12D = new CPointCollection();

            for (int i = 0; i < vti.Length; i++) ptc12D.Add(new Point((vtr[i] + vtr[i + 1]) / (2 * x1), vti[i]));
            sw.Flush();
            sw.Close();
            return ptc12D;
        }

        /// <summary>
        /// 4 séries em uma!
        /// </summary>
        /// <param name="NAmostrasDesejado"></param>
        /// <param name="NSubintervalos"></param>
        /// <param name="ptr3dACM"></param>
        /// <returns></returns>
        public static CPointCollection[] TesteSubintervalos4GNAs(uint NAmostrasDesejado, uint NSubintervalos, Point3D ptr3dACM)
        {
            // No generator is reset here, so each call continues the four streams. All four values
            // are brought to 0 to 1 before binning, and the Point4D counters hold Ranu in X,
            // NextHpChaotic in Y, LCG in Z and multiply-with-carry in W.
            Point4D[] vtr4d = new Point4D[NSubintervalos];
            double rnd1, rnd2, rnd3, rnd4, x1 = ptr3dACM.Z - 1d, x2 = 4_294_967_294;//uint.MaxValue - 1
            double[] vtr = new double[NSubintervalos + 1];

            for (int i = 0; i < vtr.Length; i++)
            {
                vtr[i] = 1.0 * i / NSubintervalos;
                if (i < vtr4d.Length) vtr4d[i] = new Point4D(0, 0, 0, 0);
            }

            for (int n = 0; n < NAmostrasDesejado; n++)
            {
                rnd1 = RandomGenerator.Ranu();
                rnd2 = RandomGenerator.NextHpChaotic();
                rnd3 = RandomGenerator.NextLinearCongruential((uint)ptr3dACM.X, (uint)ptr3dACM.Y, (uint)ptr3dACM.Z) / x1;
                rnd4 = RandomGenerator.NextMultiplyWithCarry() / x2;

                for (int i = 0; i < vtr4d.Length; i++)
                {
                    // The loop has no break, so each value is tested against every bin; the bins
                    // are disjoint, so each generator adds at most one count per sample, and a
                    // value of exactly 1 is caught only at the last index.
                    if (rnd1 >= vtr[i] && rnd1 < vtr[i + 1]) vtr4d[i].X++;
                    else if (i == vtr4d.Length - 1 && rnd1 == 1) vtr4d[vtr4d.Length - 1].X++;

                    if (rnd2 >= vtr[i] && rnd2 < vtr[i + 1]) vtr4d[i].Y++;
                    else if (i == vtr4d.Length - 1 && rnd2 == 1) vtr4d[vtr4d.Length - 1].Y++;

                    if (rnd3 >= vtr[i] && rnd3 < vtr[i + 1]) vtr4d[i].Z++;
                    else if (i == vtr4d.Length - 1 && rnd3 == 1) vtr4d[vtr4d.Length - 1].Z++;

                    if (rnd4 >= vtr[i] && rnd4 < vtr[i + 1]) vtr4d[i].W++;
                    else if (i == vtr4d.Length - 1 && rnd4 == 1) vtr4d[vtr4d.Length - 1].W++;
                }
            }
            CPointCollection[] vtptr2d = CPointCollection.CriaInicializaArray1D_CPointCollection(4);
            for (int i = 0; i < vtr4d.Length; i++)
            {
                // All four series share the same midpoints: bin i is reported at (i + 0.5) /
                // NSubintervalos.
                double meio = (vtr[i] + vtr[i + 1]) / 2;
                vtptr2d[0].Add(new Point(meio, vtr4d[i].X));
                vtptr2d[1].Add(new Point(meio, vtr4d[i].Y));
                vtptr2d[2].Add(new Point(meio, vtr4d[i].Z));
                vtptr2d[3].Add(new Point(meio, vtr4d[i].W));
            }

            return vtptr2d;
        }

        /// <summary>
        /// 4 testes em GNAs conhecidos acoplados no mesmo comando
        /// </summary>
        /// <param name="NAmostrasDesejado"></param>
        /// <param name="NSubintervalos"></param>
        /// <param name="ptr3dACM"></param>
        /// <param name="strNomeCompletoArquivoResultados"></param>
        /// <returns></returns>
        public static CPointCollection[] TesteSubintervalos4GNAs(uint NAmostrasDesejado, uint NSubintervalos, Point3D ptr3dACM, string strNomeCompletoArquivoResultados)
        {
            // Same binning as the overload without a file, with no generator reset.
            StreamWriter sw = CListString.CriaEscritorArquivoTexto(strNomeCompletoArquivoResultados);
            Point4D[] vtr4d = new Point4D[NSubintervalos];
            double[] vtr = new double[NSubintervalos + 1];
            double val, val2, val3, val4;

            for (int i = 0; i < vtr.Length; i++)
            {
                vtr[i] = 1.0 * i / NSubintervalos;
                if (i < vtr4d.Length) vtr4d[i] = new Point4D(0, 0, 0, 0);
            }
            double itca = ptr3dACM.Z - 1d;
            double itrea = 4_294_967_294;//uint.MaxValue - 1
            for (int n = 0; n < NAmostrasDesejado; n++)
            {
                val = RandomGenerator.Ranu();
                val2 = RandomGenerator.NextHpChaotic();
                val3 = RandomGenerator.NextLinearCongruential((uint)ptr3dACM.X, (uint)ptr3dACM.Y, (uint)ptr3dACM.Z) / itca;
                val4 = RandomGenerator.NextMultiplyWithCarry() / itrea;
                for (int i = 0; i < vtr4d.Length; i++)
                {
                    if (val >= vtr[i] && val < vtr[i + 1]) vtr4d[i].X++;
                    else if (i == vtr4d.Length - 1 && val == 1d) vtr4d[vtr4d.Length - 1].X++;

                    if (val2 >= vtr[i] && val2 < vtr[i + 1]) vtr4d[i].Y++;
                    else if (i == vtr4d.Length - 1 && val2 == 1d) vtr4d[vtr4d.Length - 1].Y++;

                    if (val3 >= vtr[i] && val3 < vtr[i + 1]) vtr4d[i].Z++;
                    else if (i == vtr4d.Length - 1 && val3 == 1d) vtr4d[vtr4d.Length - 1].Z++;

                    if (val4 >= vtr[i] && val4 < vtr[i + 1]) vtr4d[i].W++;
                    else if (i == vtr4d.Length - 1 && val4 == 1d) vtr4d[vtr4d.Length - 1].W++;
                }
                // One line per sample: Ranu, NextHpChaotic, LCG fraction and multiply-with-carry
                // fraction.
                sw.WriteLine(String.Format("{0} {1} {2} {3}", val, val2, val3, val4));
            }
            CPointCollection[] vtptr2d = CPointCollection.CriaInicializaArray1D_CPointCollection(4);
            for (int i = 0; i < vtr4d.Length; i++)
            {
                double x2 = (vtr[i] + vtr[i + 1]) / 2;
                vtptr2d[0].Add(new Point(x2, vtr4d[i].X));
                vtptr2d[1].Add(new Point(x2, vtr4d[i].Y));
                vtptr2d[2].Add(new Point(x2, vtr4d[i].Z));
                vtptr2d[3].Add(new Point(x2, vtr4d[i].W));
            }

            sw.Flush();
            sw.Close();
            return vtptr2d;
        }


        /// <summary>
        /// Retorna a covariância entre pares de números pseudo aleatórios criados através do mesmo GNA!
        /// </summary>
        /// <param name="NAmostrasDesejado"></param>
        /// <param name="flagGNA"></param>
        /// <param name="strNomeCompletoArquivoResultados"></param>
        /// <param name="listStrAmostrasXY"></param>
        /// <returns></returns>
        public static double TesteCorrelacao(uint NAmostrasDesejado, int flagGNA, string strNomeCompletoArquivoResultados, out CListString listStrAmostrasXY)
        {
            // Flag 3 goes to the multiply-with-carry version; flags other than 0, 1 and 3 return
            // NaN before any file is created.
            if (flagGNA == 3) return TesteCorrelacaoUNI(NAmostrasDesejado, strNomeCompletoArquivoResultados, out listStrAmostrasXY);
            GetDouble fdRx;
            GetDouble fdRy;
            // The out list is assigned before the flag check, so the NaN return still hands back
            // an empty list.
            listStrAmostrasXY = new CListString();

            // Both delegates point at the same generator, and C# evaluates arguments left to
            // right, so each X is the sample drawn just before its Y.
            if (flagGNA == 0)
            {
                fdRx = RandomGenerator.Ranu;
                fdRy = RandomGenerator.Ranu;
            }
            else if (flagGNA == 1)
            {
                fdRx = RandomGenerator.NextHpChaotic;
                fdRy = RandomGenerator.NextHpChaotic;
            }
            else return double.NaN;

            StreamWriter sw = CListString.CriaEscritorArquivoTexto(strNomeCompletoArquivoResultados);

            double sumX = 0, sumY = 0;
            Point[] vtPointAmostras = new Point[NAmostrasDesejado];
            string vstrs;
            for (int i = 0; i < NAmostrasDesejado; i++)
            {
                vtPointAmostras[i] = new Point(fdRx(), fdRy());
                sumX += vtPointAmostras[i].X;
                sumY += vtPointAmostras[i].Y;
                vstrs = String.Format("{0} {1}", vtPointAmostras[i].X, vtPointAmostras[i].Y);
                sw.WriteLine(vstrs);
                listStrAmostrasXY.Add(vstrs);
            }

            sumX /= NAmostrasDesejado;
            sumY /= NAmostrasDesejado;
            sw.Flush();
            sw.Close();

            // Population covariance of the pairs, dividing by N and not scaled by the standard
            // deviations: pairs (0,0) and (1,1) have means 0.5 and give ((-0.5)(-0.5) +
            // (0.5)(0.5)) / 2 = 0.25; independent pairs give values near 0.
            double correl = 0;

            for (int k = 0; k < NAmostrasDesejado; k++)
                correl += (vtPointAmostras[k].X - sumX) * (vtPointAmostras[k].Y - sumY);
            correl /= NAmostrasDesejado;

            return (double)correl;
        }

        public static double TesteCorrelacao(uint NAmostrasDesejado, Point3D ptr3dACM, string strNomeCompletoArquivoResultados, out CListString listStrAmostrasXY)
        {
            StreamWriter sw = CListString.CriaEscritorArquivoTexto(strNomeCompletoArquivoResultados);
            listStrAmostrasXY = new CListString();

            double sumX = 0, sumY = 0, z1 = ptr3dACM.Z - 1d;
            Point[] vtPointAmostras = new Point[NAmostrasDesejado];
            string vstrs;
            for (int i = 0; i < NAmostrasDesejado; i++)
            {
                // Each pair is two consecutive LCG outputs, each divided by Z - 1; the generator
                // is not reset here.
                vtPointAmostras[i] = new Point(RandomGenerator.NextLinearCongruential((uint)ptr3dACM.X, (uint)ptr3dACM.Y, (uint)ptr3dACM.Z) / z1, RandomGenerator.NextLinearCongruential((uint)ptr3dACM.X, (uint)ptr3dACM.Y, (uint)ptr3dACM.Z) / z1);
                sumX += vtPointAmostras[i].X;
                sumY += vtPointAmostras[i].Y;
                vstrs = String.Format("{0} {1}", vtPointAmostras[i].X, vtPointAmostras[i].Y);
                sw.WriteLine(vstrs);
                listStrAmostrasXY.Add(vstrs);
            }

            sumX /= NAmostrasDesejado;
            sumY /= NAmostrasDesejado;
            sw.Flush();
            sw.Close();

            double correl = 0;

            for (int k = 0; k < NAmostrasDesejado; k++)
                correl += (vtPointAmostras[k].X - sumX) * (vtPointAmostras[k].Y - sumY);
            correl /= NAmostrasDesejado;
            return (double)correl;
        }

        public static double TesteCorrelacaoUNI(uint NAmostrasDesejado, string strNomeCompletoArquivoResultados, out CListString listStrAmostrasXY)
        {
            StreamWriter sw = CListString.CriaEscritorArquivoTexto(strNomeCompletoArquivoResultados);
            listStrAmostrasXY = new CListString();

            double sumX = 0, sumY = 0, x1 = 4_294_967_294;//uint.MaxValue - 1
            Point[] vtPointAmostras = new Point[NAmostrasDesejado];
            string vstrs;
            for (int i = 0; i < NAmostrasDesejado; i++)
            {
                // Each pair is two consecutive multiply-with-carry outputs, each divided by x1;
                // the generator is not reset here.
                vtPointAmostras[i] = new Point(RandomGenerator.NextMultiplyWithCarry() / x1, RandomGenerator.NextMultiplyWithCarry() / x1);
                sumX += vtPointAmostras[i].X;
                sumY += vtPointAmostras[i].Y;
                vstrs = String.Format("{0} {1}", vtPointAmostras[i].X, vtPointAmostras[i].Y);
                sw.WriteLine(vstrs);
                listStrAmostrasXY.Add(vstrs);
            }

            sumX /= NAmostrasDesejado;
            sumY /= NAmostrasDesejado;
            sw.Flush();
            sw.Close();

            double correl = 0;

            for (int k = 0; k < NAmostrasDesejado; k++)
                correl += (vtPointAmostras[k].X - sumX) * (vtPointAmostras[k].Y - sumY);
            correl /= NAmostrasDesejado;
            return (double)correl;
        }

        /// <summary>
        /// All samples are drawn first; the second pass sums and writes them, and the last loop
        /// returns four covariances in the order Ranu, NextHpChaotic, LCG, multiply-with-carry. The
        /// calls are interleaved across generators, but each pair is consecutive within its own
        /// generator's stream.
        /// </summary>
        public static double[] TesteCorrelacao4GNAs(uint NAmostrasDesejado, Point3D ptr3dACM, string strNomeCompletoArquivoResultados, out CListString listStrAmostrasXY)
        {
            StreamWriter sw = CListString.CriaEscritorArquivoTexto(strNomeCompletoArquivoResultados);
            listStrAmostrasXY = new CListString();
            double[] correl = new double[4];
            double itca = ptr3dACM.Z - 1d;
            double itrea = 4_294_967_294;//uint.MaxValue - 1
            CPointCollection[] vtPointAmostras = CPointCollection.CriaInicializaArray1D_CPointCollection(4);
            double[] sumX = new double[vtPointAmostras.Length], sumY = new double[vtPointAmostras.Length];
            for (int i = 0; i < vtPointAmostras.Length; i++)
            {
                sumX[i] = 0; sumY[i] = 0;
            }
            string vstrs;
            for (int i = 0; i < NAmostrasDesejado; i++)
            {
                vtPointAmostras[0].Add(new Point(RandomGenerator.Ranu(), RandomGenerator.Ranu()));
                vtPointAmostras[1].Add(new Point(RandomGenerator.NextHpChaotic(), RandomGenerator.NextHpChaotic()));
                vtPointAmostras[2].Add(new Point(RandomGenerator.NextLinearCongruential((uint)ptr3dACM.X, (uint)ptr3dACM.Y, (uint)ptr3dACM.Z) / itca, RandomGenerator.NextLinearCongruential((uint)ptr3dACM.X, (uint)ptr3dACM.Y, (uint)ptr3dACM.Z) / itca));
                vtPointAmostras[3].Add(new Point(RandomGenerator.NextMultiplyWithCarry() / itrea, RandomGenerator.NextMultiplyWithCarry() / itrea));
            }

            // Means and file lines are produced in one pass over the stored pairs, eight columns
            // per line.
            for (int i = 0; i < NAmostrasDesejado; i++)
            {
                for (int j = 0; j < vtPointAmostras.Length; j++)
                {
                    sumX[j] += vtPointAmostras[j][i].X;
                    sumY[j] += vtPointAmostras[j][i].Y;
                }
                vstrs = String.Format("{0} {1} {2} {3} {4} {5} {6} {7}",
                    vtPointAmostras[0][i].X, vtPointAmostras[0][i].Y,
                    vtPointAmostras[1][i].X, vtPointAmostras[1][i].Y,
                    vtPointAmostras[2][i].X, vtPointAmostras[2][i].Y,
                    vtPointAmostras[3][i].X, vtPointAmostras[3][i].Y);
                sw.WriteLine(vstrs);
                listStrAmostrasXY.Add(vstrs);
            }
            for (int i = 0; i < vtPointAmostras.Length; i++)
            {
                sumX[i] /= NAmostrasDesejado;
                sumY[i] /= NAmostrasDesejado;
            }
            sw.Flush();
            sw.Close();

            for (int i = 0; i < vtPointAmostras.Length; i++)
            {
                for (int j = 0; j < NAmostrasDesejado; j++)
                    correl[i] += (vtPointAmostras[i][j].X - sumX[i]) * (vtPointAmostras[i][j].Y - sumY[i]);
                correl[i] /= NAmostrasDesejado;
            }
            return correl;
        }

        /// <summary>
        /// https://pt.wikipedia.org/wiki/Teste_do_qui-quadrado (ou x^2)
        /// Quanto maior o número de NSubintervalos, mais bem distribuídas estão as amostras!
        /// No entanto, deve-se observar que à medida que o número de NSubintervalos cresce, decresce-se
        /// o número de amostras pertinentes em cada subintervalo, de tal modo que pode ocorrer uma
        /// má rejeição dos valores iniciais. Por isto a necessidade de um número de NSubintervalos ideal,
        /// isto é, 100-1000 para 50_000_000 amostras
        /// </summary>
        /// <param name="NAmostrasDesejadoMax"></param>
        /// <param name="NSubintervalos"></param>
        /// <param name="NChiQuadradoEstimados"></param>
        /// <param name="flagGNA"></param>
        /// <param name="strNomeCompletoArquivoResultados"></param>
        public static CPointCollection TesteChiQuadrado(uint NAmostrasDesejadoMax, uint NSubintervalos, uint NChiQuadradoEstimados, int flagGNA, string strNomeCompletoArquivoResultados)
        {
            if (flagGNA == 3) return TesteChiQuadradoUNI(NAmostrasDesejadoMax, NSubintervalos, NChiQuadradoEstimados, strNomeCompletoArquivoResultados);
            // The smallest sample size is the larger of 100 and NAmostrasDesejadoMax /
            // NSubintervalos: 10000 and 10 give 1000, while 10000 and 200 give 100.
            uint NAmostrasMinimoDesejado = Math.Max(100, (uint)(NAmostrasDesejadoMax / NSubintervalos));//Estatisticamente, 100 amostras é o mínimo
            CPointCollection ptc12DResultados = new CPointCollection();
            CPointCollection[] vtptr12d = new CPointCollection[NChiQuadradoEstimados];
            uint count;
            double[] vtr = new double[NChiQuadradoEstimados];
            for (count = 0; count < NChiQuadradoEstimados; count++)
            {
                // Sizes are spaced linearly in unsigned integer arithmetic, truncated before
                // conversion: 10000 maximum, 1000 minimum and 3 estimates give 1000, 5500 and
                // 10000. NChiQuadradoEstimados must be at least 2 and NAmostrasDesejadoMax at
                // least the minimum.
                vtr[count] = (NAmostrasDesejadoMax - NAmostrasMinimoDesejado) * count / (NChiQuadradoEstimados - 1) + NAmostrasMinimoDesejado;
                // Only the last, largest size writes its samples to the file; flags 0 and 1 reseed
                // inside TesteSubintervalos, so every size starts from the same seed.
                if (count != NChiQuadradoEstimados - 1) vtptr12d[count] = TesteSubintervalos((uint)vtr[count], NSubintervalos, flagGNA);
                else vtptr12d[count] = TesteSubintervalos((uint)vtr[count], NSubintervalos, flagGNA, strNomeCompletoArquivoResultados);
            }
            for (count = 0; count < vtr.Length; count++)
            {
                // The expected count per bin is the sample size over NSubintervalos. Each result
                // point is (sample size, chi-square of the collection values read with
                // ToArray1DR(false)).
                double esperanca = vtr[count] / NSubintervalos;
                ptc12DResultados.Add(new Point(vtr[count], ChiQuadrado(vtptr12d[count].ToArray1DR(false), esperanca)));
            }
            return ptc12DResultados;
        }

        public static CPointCollection TesteChiQuadrado(uint NAmostrasDesejadoMax, uint NSubintervalos, uint NChiQuadradoEstimados, Point3D ptr3dACM, string strNomeCompletoArquivoResultados)
        {
            // Same schedule for the LCG, whose subinterval tests reset its state to sementeUINT
            // for each size.
            uint NAmostrasMinimoDesejado = Math.Max(100, (uint)(NAmostrasDesejadoMax / NSubintervalos));//Estatisticamente, 100 amostras é o mínimo
            CPointCollection ptc12DResultados = new CPointCollection();
            CPointCollection[] vtptr12d = new CPointCollection[NChiQuadradoEstimados];
            uint count;
            double[] vtr = new double[NChiQuadradoEstimados];
            for (count = 0; count < NChiQuadradoEstimados; count++)
            {
                vtr[count] = (NAmostrasDesejadoMax - NAmostrasMinimoDesejado) * count / (NChiQuadradoEstimados - 1) + NAmostrasMinimoDesejado;

                if (count != NChiQuadradoEstimados - 1) vtptr12d[count] = TesteSubintervalos((uint)vtr[count], NSubintervalos, ptr3dACM);
                else vtptr12d[count] = TesteSubintervalos((uint)vtr[count], NSubintervalos, ptr3dACM, strNomeCompletoArquivoResultados);
            }
            for (count = 0; count < vtr.Length; count++)
            {
                double esperanca = (vtr[count]) / NSubintervalos;
                ptc12DResultados.Add(new Point(vtr[count], ChiQuadrado(vtptr12d[count].ToArray1DR(false), esperanca)));
            }
            return ptc12DResultados;
        }

        public static CPointCollection TesteChiQuadradoUNI(uint NAmostrasDesejadoMax, uint NSubintervalos, uint NChiQuadradoEstimados, string strNomeCompletoArquivoResultados)
        {
            // Same schedule for the multiply-with-carry generator, whose subinterval tests reset
            // both states for each size.
            uint NAmostrasMinimoDesejado = Math.Max(100, NAmostrasDesejadoMax / NSubintervalos);//Estatisticamente, 100 amostras é o mínimo
            CPointCollection ptc12DResultados = new CPointCollection();
            CPointCollection[] vtptr12d = new CPointCollection[NChiQuadradoEstimados];
            uint count;
            double[] vtr = new double[NChiQuadradoEstimados];
            for (count = 0; count < NChiQuadradoEstimados; count++)
            {
                vtr[count] = (NAmostrasDesejadoMax - NAmostrasMinimoDesejado) * count / (NChiQuadradoEstimados - 1) + NAmostrasMinimoDesejado;
                if (count != NChiQuadradoEstimados - 1) vtptr12d[count] = TesteSubintervalosUNI((uint)vtr[count], NSubintervalos);
                else vtptr12d[count] = TesteSubintervalosUNI((uint)vtr[count], NSubintervalos, strNomeCompletoArquivoResultados);
            }
            for (count = 0; count < vtr.Length; count++)
            {
                double esperanca = (vtr[count]) / NSubintervalos;
                ptc12DResultados.Add(new Point(vtr[count], ChiQuadrado(vtptr12d[count].ToArray1DR(false), esperanca)));
            }
            return ptc12DResultados;
        }

        public static CPointCollection[] TesteChiQuadrado4GNAs(uint NAmostrasDesejadoMax, uint NSubintervalos, uint NChiQuadradoEstimados, Point3D ptr3dACM, string strNomeCompletoArquivoResultados)
        {
            // The size product is done in long, so it stays within 64 bits. The four-generator
            // subinterval tests do not reset any state, so each size continues the streams left by
            // the previous one.
            int NAmostrasMinimoDesejado = (int)Math.Max(100, NAmostrasDesejadoMax / NSubintervalos);//Estatisticamente, 100 amostras é o mínimo
            CPointCollection[,] vtptr122d = CPointCollection.CriaInicializaArray2D_CPointCollection((int)NChiQuadradoEstimados, 4);
            CPointCollection[] vtc2D = null;
            double[] vtrIntervalos = new double[vtptr122d.GetLength(0)];
            double v;
            CPointCollection[] vtptrColecao = null;
            for (int i = 0; i < vtptr122d.GetLength(0); i++)
            {
                vtrIntervalos[i] = ((long)NAmostrasDesejadoMax - NAmostrasMinimoDesejado) * i / (NChiQuadradoEstimados - 1) + NAmostrasMinimoDesejado;
                if (i != NChiQuadradoEstimados - 1) vtc2D = TesteSubintervalos4GNAs((uint)vtrIntervalos[i], NSubintervalos, ptr3dACM);
                else vtc2D = TesteSubintervalos4GNAs((uint)vtrIntervalos[i], NSubintervalos, ptr3dACM, strNomeCompletoArquivoResultados);
                // Row i holds the four histograms for sample size i, one column per generator.
                for (int j = 0; j < 4; j++) vtptr122d[i, j] = vtc2D[j];
            }
            // One output collection per generator, sized from the four-element array the last
            // subinterval test returned.
            vtptrColecao = CPointCollection.CriaInicializaArray1D_CPointCollection(vtc2D.Length);

            for (int i = 0; i < vtptr122d.GetLength(0); i++)
            {
                v = vtrIntervalos[i] / NSubintervalos;
                for (int j = 0; j < vtptr122d.GetLength(1); j++)
                {
                    double qui2 = ChiQuadrado(vtptr122d[i, j].ToArray1DR(false), v);
                    vtptrColecao[j].Add(new Point(vtrIntervalos[i], qui2));
                }
            }
            return vtptrColecao;
        }

        #endregion
        #region Principal: ChiQuadrado

        /// <summary>
        /// GL = número de graus de liberdade = número de colunas - 1
        /// Converte cada chi quadrado calculado no percentual de não rejeição da hipótese nula, segundo a tabela de chi quadrado
        /// </summary>
        /// <param name="colecaoPtr2dNAmostrasChiQuadrado"></param>
        /// <param name="GrausDeLiberdade"></param>
        /// <param name="strSeparadorDecimal"></param>
        /// <param name="listStrTabelaChiQuadrado"></param>
        /// <returns></returns>
        public static double[] PercentualNaoRejeicaoHNula(CPointCollection colecaoPtr2dNAmostrasChiQuadrado, uint GrausDeLiberdade, string strSeparadorDecimal, CListString listStrTabelaChiQuadrado)
        {

            // The table is parsed once and every chi-square value, read with ToArray1DR(false), is
            // converted against the same row.
            double[] vtdblChiQuadradoEntradaCalc = colecaoPtr2dNAmostrasChiQuadrado.ToArray1DR(false);
            List<double> listaDoubleFracaoNaoRejeicaoHipoteseNula;
            double[] vtrLinhaChiQuadradoNaTabela;


            TabelaQuiQuadrado(GrausDeLiberdade, strSeparadorDecimal, listStrTabelaChiQuadrado, out listaDoubleFracaoNaoRejeicaoHipoteseNula, out vtrLinhaChiQuadradoNaTabela);

            double[] vtdResultadoEmPercentural = new double[vtdblChiQuadradoEntradaCalc.Length];
            for (int i = 0; i < vtdResultadoEmPercentural.Length; i++)
                vtdResultadoEmPercentural[i] = PercentualNaoRejeicaoHNula(vtdblChiQuadradoEntradaCalc[i], listaDoubleFracaoNaoRejeicaoHipoteseNula, vtrLinhaChiQuadradoNaTabela);

            return vtdResultadoEmPercentural;
        }

        public static Point4D[] PercentualNaoRejeicaoHNula(CPointCollection[] vtColeoesPtr2dNAmostrasChiQuadrado, uint GrausDeLiberdade, string strSeparadorDecimal, CListString listStrTabelaChiQuadrado)
        {
            // The four series are zipped into Point4D values, so every collection must hold at
            // least as many points as the first.
            double[] vtrX = vtColeoesPtr2dNAmostrasChiQuadrado[0].ToArray1DR(false);
            double[] vtrY = vtColeoesPtr2dNAmostrasChiQuadrado[1].ToArray1DR(false);
            double[] vtrZ = vtColeoesPtr2dNAmostrasChiQuadrado[2].ToArray1DR(false);
            double[] vtrW = vtColeoesPtr2dNAmostrasChiQuadrado[3].ToArray1DR(false);
            Point4D[] vtptrSeriesJuntas = new Point4D[vtrX.Length];
            for (int i = 0; i < vtptrSeriesJuntas.Length; i++)
                vtptrSeriesJuntas[i] = new Point4D(vtrX[i], vtrY[i], vtrZ[i], vtrW[i]);

            List<double> listaDoubleFracaoNaoRejeicaoHipoteseNula;
            double[] vtrLinhaChiQuadradoNaTabela;
            Point4D[] vtptrSeriesAntigas = new Point4D[vtptrSeriesJuntas.Length];


            TabelaQuiQuadrado(GrausDeLiberdade, strSeparadorDecimal, listStrTabelaChiQuadrado, out listaDoubleFracaoNaoRejeicaoHipoteseNula, out vtrLinhaChiQuadradoNaTabela);

            for (int i = 0; i < vtptrSeriesAntigas.Length; i++)
            {
                double dx = PercentualNaoRejeicaoHNula(vtptrSeriesJuntas[i].X, listaDoubleFracaoNaoRejeicaoHipoteseNula, vtrLinhaChiQuadradoNaTabela);
                double dy = PercentualNaoRejeicaoHNula(vtptrSeriesJuntas[i].Y, listaDoubleFracaoNaoRejeicaoHipoteseNula, vtrLinhaChiQuadradoNaTabela);
                double dz = PercentualNaoRejeicaoHNula(vtptrSeriesJuntas[i].Z, listaDoubleFracaoNaoRejeicaoHipoteseNula, vtrLinhaChiQuadradoNaTabela);
                double dw = PercentualNaoRejeicaoHNula(vtptrSeriesJuntas[i].W, listaDoubleFracaoNaoRejeicaoHipoteseNula, vtrLinhaChiQuadradoNaTabela);
                vtptrSeriesAntigas[i] = new Point4D(dx, dy, dz, dw);
            }
            return vtptrSeriesAntigas;
        }

        private static double PercentualNaoRejeicaoHNula(Double chiQuadradoEntrada, List<double> listaDoubleFracaoNaoRejeicaoHipoteseNula, double[] vtrLinhaChiQuadradoNaTabela)
        {
            // Walks the table row in order, which assumes its values increase. An exact match
            // gives 100 times that probability; a value between two entries is interpolated; a
            // value below the first entry or above the last stays 0. Example with the formula
            // below: row {2.0, 4.0}, probabilities {0.9, 0.1} and a chi-square of 3.0 give 0.5,
            // returned as 50.
            double resultado = 0d;

            for (int i = 0; i < listaDoubleFracaoNaoRejeicaoHipoteseNula.Count; i++)
            {
                // Exact equality of doubles is rare here, so most values go through the
                // interpolation branch.
                if (chiQuadradoEntrada == vtrLinhaChiQuadradoNaTabela[i])
                {
                    resultado = 100 * listaDoubleFracaoNaoRejeicaoHipoteseNula[i];
                    break;
                }
                else if (i < listaDoubleFracaoNaoRejeicaoHipoteseNula.Count - 1 &&
                         chiQuadradoEntrada > vtrLinhaChiQuadradoNaTabela[i] && chiQuadradoEntrada < vtrLinhaChiQuadradoNaTabela[i + 1])
                {
                    //m = (y2 - y1) / (x2 - x1); y = m * (x - x1) + y1
                    double x1 = vtrLinhaChiQuadradoNaTabela[i];
                    double x = chiQuadradoEntrada;
                    double x2 = vtrLinhaChiQuadradoNaTabela[i + 1];
                    double y1 = listaDoubleFracaoNaoRejeicaoHipoteseNula[i];
                    double y2 = listaDoubleFracaoNaoRejeicaoHipoteseNula[i + 1];
                    resultado = 100 * CMatematica.InterpolacaoLinear(x, new System.Windows.Point(x1, y1), new System.Windows.Point(x2, y2));
                    break;
                }
                else if (i == listaDoubleFracaoNaoRejeicaoHipoteseNula.Count - 1) resultado = 0;
            }
            return resultado;
        }



        #endregion
    }
}
