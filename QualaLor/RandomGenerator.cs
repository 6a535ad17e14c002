/*
 * Draws random values from one shared System.Random and from a few hand-written generators, and
 * turns them into uniform, exponential, Rayleigh, geometric, normal and logit-normal variates. It
 * also builds plot and frequency-table data for distributions from MathNet.Numerics. Every sampler
 * except NextHpChaotic, NextLinearCongruential, NextMultiplyWithCarry and NextMinimalStandard
 * draws from randNativo, either through Ranu or directly, so all such calls share one sequence.
 * The first three of those keep their own static state from call to call; NextMinimalStandard
 * works only from its argument. The table path starts at
 * ObtemColecoesDadosDistribuicaoTabelaFrequencias, which reads a parameter list, builds class
 * limits, samples the density (or mass) and cumulative curves, draws and bins samples, and
 * normalizes the counts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Forms.DataVisualization.Charting;
using System.Windows.Media.Media3D;
using Point3D = System.Windows.Media.Media3D.Point3D;

namespace QualaLor
{
    /// <summary>
    /// Class que obtém todas as bases para obter algumas funções estatíticas utilizando GNA
    /// </summary>
    public class RandomGenerator
    {
        /// <summary>
        /// Second normal value from the last polar step in Rann(double, double), handed out on the
        /// next call while bUsadoNaChamadaAnterior_BoxMuller is true.
        /// </summary>
        static double y2_BoxMuller;

        // sementes iniciais para os RNG
        public static int sementeINT = Guid.NewGuid().GetHashCode();
        /// <summary>
        /// sementeINT comes from a new Guid's hash, so randNativo gives a different sequence on
        /// each run. These seed fields must stay above the state fields and randNativo, because
        /// static initializers run in textual order and a field read before its initializer runs
        /// still holds 0.
        /// </summary>
        public static uint sementeUINT = 32;
        public static double sementeDOUBLE1 = 0.546370978534;
        public static double sementeDOUBLE2 = 0.237589720985;
        public static uint sementeUINT1 = 1, sementeUINT2 = 2;

        // variáveis globais que mantém como última variável aleatória um valor válido para iniciar o próximo RNG
        public static double RDAnteriorHP = sementeDOUBLE1;
        /// <summary>
        /// Last values of NextHpChaotic and NextLinearCongruential; each call overwrites them, so
        /// the next value depends on every earlier call made anywhere in the program.
        /// </summary>
        public static uint RUIAnteriorLC = sementeUINT;
        public static uint RUIAnterior = sementeUINT;
        /// <summary>
        /// Two 32-bit states of NextMultiplyWithCarry; each keeps a 16-bit value in its low half
        /// and a carry in its high half.
        /// </summary>
        public static uint uniState1 = sementeUINT1,
                           uniState2 = sementeUINT2;

        // variável auxiliar para uso de sequência de números aleatórios
        private static bool bUsadoNaChamadaAnterior_BoxMuller = false;

        // instancia de um objeto da classe Random
        public static Random randNativo = new Random(sementeINT);

        // instancia de chart para as fórmulas estatísticas de qauntis normais (z) e de inverse normal
        private static readonly Chart chartFormulasEstatisticasNativas = new Chart();

        /**************************/

        /// <summary>
        /// Uniforme em [0,1[
        /// </summary>
        /// <returns></returns>
        public static double Ranu()
        {
            // NextDouble gives a value in [0,1), so 0 can occur but 1 cannot; the samplers below
            // that take a logarithm either reject values near 0 or rely on this range.
            return (double)randNativo.NextDouble();
        }

        /// <summary>
        /// Obtem vetor com NPontos aleatórios uniformes em [0,1[
        /// </summary>
        /// <param name="NPontos"></param>
        /// <returns></returns>
        public static double[] Ranu(int NPontos)
        {
            // A negative NPontos makes the array creation throw; zero gives an empty array.
            double[] rnd01 = new double[NPontos];
            for (int n = 0; n < NPontos; n++)
                rnd01[n] = Ranu();
            return rnd01;
        }

        /// <summary>
        /// Ranu()*(valorMaxExclusivo-valorMinInclusise)+valorMinInclusise
        /// </summary>
        /// <param name="valorMinInclusise"></param>
        /// <param name="valorMaxExclusivo"></param>
        /// <returns></returns>
        public static double Ranu(double valorMinInclusise, double valorMaxExclusivo)
        {
            // Linear map of [0,1) onto [min,max); for example min 2, max 5 and a draw of 0.5 give
            // 3*0.5+2 = 3.5. If min is greater than max, the range is walked the other way round.
            return (valorMaxExclusivo - valorMinInclusise) * Ranu() + valorMinInclusise;
        }

        /// <summary>
        /// Ranu()*(valorMaxExclusivo-valorMinInclusise)+valorMinInclusise
        /// </summary>
        /// <param name="valorMinInclusise"></param>
        /// <param name="valorMaxExclusivo"></param>
        /// <returns></returns>
        public double SorteiaRealEntre(double valorMinInclusise, double valorMaxExclusivo)
        {
            // Same map as the static Ranu(double, double), on the same shared generator, so an
            // instance brings no state of its own.
            return (valorMaxExclusivo - valorMinInclusise) * Ranu() + valorMinInclusise;
        }

        /// <summary>
        /// Ranu()*(valorMaxExclusismo-valorMinInclusise)+valorMinInclusise
        /// </summary>
        /// <param name="ptrMinInclusivoMaxExclusivo"></param>
        /// <returns></returns>
        public static double SorteiaRealEntre(Point ptrMinInclusivoMaxExclusivo)
        {
            // X is taken as the inclusive minimum and Y as the exclusive maximum.
            return (ptrMinInclusivoMaxExclusivo.Y - ptrMinInclusivoMaxExclusivo.X) * Ranu() + ptrMinInclusivoMaxExclusivo.X; ;
        }

        /// <summary>
        /// Obtém a instancia de rnd para poder usar suas diversas funções
        /// </summary>
        /// <returns></returns>
        public Random Rnd()
        {
            // Hands out the shared static instance; draws made through it advance the same
            // sequence Ranu uses.
            return randNativo;
        }

        /// <summary>
        /// Uniform integer with the upper bound excluded; equal bounds return the minimum, and
        /// Random.Next throws ArgumentOutOfRangeException when the minimum is greater than the
        /// maximum.
        /// </summary>
        public int SorteiaIntEntre(int valorMinInclusise, int valorMaxExclusivo)
        {
            return Rnd().Next(valorMinInclusise, valorMaxExclusivo); ;
        }

        /// <summary>
        /// Gerador caótico em [0,1[: parte fracionária de (PI + anterior)^5
        /// </summary>
        /// <returns></returns>
        public static double NextHpChaotic()
        {
            double y;
            // Raising PI plus a value in [0,1) to the fifth power gives a number of a few hundred
            // to about 1200. Its fractional part is then very sensitive to the previous value; for
            // the seed, 3.688 to the fifth is about 682.
            y = Math.Pow(Math.PI + RDAnteriorHP, 5);
            // Truncation toward zero keeps only the fractional part; the argument is always
            // positive and far below int.MaxValue, so the cast cannot overflow.
            y = y - (int)y;
            // The stored value seeds the next call, so the sequence is the same on every run
            // unless RDAnteriorHP is set from outside.
            RDAnteriorHP = y;
            return y;
        }

        /// <summary>
        /// Congruente Linear: (a * anterior + c) % m
        /// </summary>
        /// <param name="a"></param>
        /// <param name="c"></param>
        /// <param name="m"></param>
        /// <returns></returns>
        public static uint NextLinearCongruential(uint a, uint c, uint m)
        {
            uint y;
            // a*previous+c is computed in uint and wraps modulo 2^32 before % m, so the result
            // lies in [0,m). With the initial state 32 and a=5, c=3, m=16: 163 % 16 = 3. An m of
            // zero throws DivideByZeroException.
            y = (a * RUIAnteriorLC + c) % m;
            // The result becomes the state for the next call, so a, c and m should stay the same
            // between calls for a single sequence.
            RUIAnteriorLC = y;
            return y;
        }

        /// <summary>
        /// Uniforme uniforme=NextMultiplyWithCarry() Uma Linha Não precisa MOD [4G]
        /// </summary>
        /// <returns></returns>
        public static uint NextMultiplyWithCarry()
        {
            // Multiply-with-carry step: the low 16 bits are multiplied by a fixed factor and the
            // high 16 bits, the carry of the previous step, are added, and the sum becomes the new
            // state.
            uniState1 = (uint)(18000 * (uniState1 & 65535) + (uniState1 >> 16));
            uniState2 = (uint)(30903 * (uniState2 & 65535) + (uniState2 >> 16));

            uint s1 = (uint)uniState1;
            uint s2 = (uint)uniState2;
            // Puts the low half of the first state in the upper 16 bits and adds the low 16 bits
            // of the second state, giving a full 32-bit value without any modulo.
            return ((s1 << 16) + (s2 & 65535));
        }

        /// <summary>
        /// NextMinimalStandard(int idum) retorna an uniform random deviate between 0.0 and 1.0
        /// </summary>
        /// <param name="idum">idum deve ser inicializado para algum valor diferente de zero </param>
        /// <returns></returns>
        public static double NextMinimalStandard(int idum)
        {
            const int IA = 16807;
            const int IQ = 127773;
            const int IR = 2836;

            // Next Random number
            idum ^= 123459876;

            // The multiplication by IA is split by quotient and remainder of IQ, so that IA times
            // idum never has to be formed in full and the intermediate values stay within int.
            long k = idum / IQ;

            idum = (int)(IA * (idum - k * IQ) - IR * k);

            // The split form can come out negative; adding Int32.MaxValue brings it back into the
            // positive range before the scale to [0,1).
            if (idum < 0)
                idum += Int32.MaxValue;

            // Convert to floating point :
            double ran = 4.656612875245797E-10 * idum;
            // idum is passed by value and is not stored, so the same argument always gives the
            // same result; the caller has to feed a new value in to get a sequence.
            return ran;
        }

        /// <summary>
        /// Exponencial a partir de Ranu(), que é Uniforme(0,1)
        /// </summary>
        /// <param name="a">deve ser>0</param>
        /// <returns></returns>
        public static double Ranexp(double a)
        {
            double xp = 0;
            // Inverse-transform sampling: for U uniform on (0,1), -ln(U)/a is exponential with
            // rate a. For example a=2 and U=0.5 give 0.6931/2 = 0.3466.
            if (a > 0.0)
            {
                double aux = 0;

                // Redraws until the value is above Double.Epsilon, the smallest positive double,
                // which rejects the 0 that Ranu can return and keeps Math.Log finite.
                do
                    aux = Ranu();
                while (aux <= Double.Epsilon);

                xp = -Math.Log(aux) / a;
            }
            else
            {
                // A rate of zero or less shows a message box and returns Double.MinValue in place
                // of a sample, so callers must check for that value.
                MessageBox.Show("Problemas com o GNA ranexp()! a <= 0");
                return Double.MinValue;
            }
            return xp;
        }

        /// <summary>
        /// Rayleigh a partir de Ranu(), que é Uniforme(0,1)
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b">deve ser>0</param>
        /// <returns></returns>
        public static double Ranrayleigh(double a, double b)
        {
            double xr = 0;

            if (b > 0.0)
            {
                double aux = 0;

                do
                    aux = Ranu();
                while (aux <= Double.Epsilon);

                // a shifts the result and b scales it; with a=0, b=2 and U=e^-1 the result is
                // sqrt(2), about 1.414. The loop above keeps U away from 0 so the logarithm stays
                // finite.
                xr = a + Math.Sqrt(-b * Math.Log(aux));
            }
            else
            {
                // A b of zero or less is reported in a message box, and Double.MinValue is
                // returned in place of a sample.
                MessageBox.Show("Problemas com o GNA ranrayleigh()! b <= 0");
                return Double.MinValue;
            }
            return xr;
        }

        /// <summary>
        /// VAPRE [0.5,1.0]
        /// </summary>
        /// <returns></returns>
        public static int RangeometricaMM()
        {
            double rnd01;
            int ii = 1;
            // acumulado after step ii equals 1 - 2^-ii. baixo stays 0, so the loop stops at the
            // first ii whose cumulative value reaches rnd01. The result k therefore has
            // probability 2^-k: 1 half of the time, 2 a quarter of the time, and so on.
            double acumulado = 0, baixo = 0;
            rnd01 = Ranu();
            while (true)   // do - while
            {
                // Example: rnd01 = 0.7 fails at ii=1 (0.5) and stops at ii=2 (0.75), returning 2.
                acumulado += Math.Pow(2, -ii);
                if (rnd01 > baixo && rnd01 <= acumulado)
                    break;
                ii++;
            }
            return ii;
        }

        /// <summary>
        /// VAPRE [C_Mat_Lib.Round(log(1.0-Ranu())/log(2)),Max)
        /// </summary>
        /// <returns></returns>
        public static int RangeometricaMD()
        {
            // -ln(U)/ln 2 is the base-2 logarithm of 1/U, an exponential value; for U=0.25 it is
            // 2.0. The conversion to int is left to CConverteMistas.ToInt.
            double ValorEsperado = -Math.Log(Ranu()) / Math.Log(2.0);
            return CConverteMistas.ToInt(ValorEsperado);
        }

        /// <summary>
        /// Obtém variável aleatória com distribuição Normal a partir do conhecimento da média e do desvio padrão definitivos
        /// </summary>
        /// <param name="MEDIA"></param>
        /// <param name="SIGMA"></param>
        /// <returns></returns>
        public static double RannAcumulado(double MEDIA, double SIGMA)
        {
            double probAcumulada = Ranu();
            // Inverse-CDF sampling: a uniform probability is turned into a standard normal
            // quantile by the chart's statistics formulas, then scaled and shifted. A probability
            // of 0.5 gives MEDIA, and 0.975 gives about MEDIA + 1.96*SIGMA.
            double normp01 = chartFormulasEstatisticasNativas.DataManipulator.Statistics.InverseNormalDistribution(probAcumulada);
            return SIGMA * normp01 + MEDIA;
        }

        /// <summary>
        /// Converte numero aleatorio probabilidade em Densidade de probabilidade Normal
        /// </summary>
        /// <param name="probabilidade"></param>
        /// <param name="MEDIA"></param>
        /// <param name="SIGMA"></param>
        /// <returns></returns>
        public static double RannAcumulado(double probabilidade, double MEDIA, double SIGMA)
        {
            // Deterministic form of the method above: the caller supplies the probability, so the
            // same probability always maps to the same normal value.
            double normp01 = chartFormulasEstatisticasNativas.DataManipulator.Statistics.InverseNormalDistribution(probabilidade);
            return SIGMA * normp01 + MEDIA;
        }

        /// <summary>
        /// Obtém uma coleção de pontos (uniforme ordenado, valor normal, diferença para o valor normal anterior)
        /// </summary>
        /// <param name="NPontos"></param>
        /// <param name="MEDIA"></param>
        /// <param name="SIGMA"></param>
        /// <returns></returns>
        public CPoint3DCollection Rann(int NPontos, double MEDIA, double SIGMA)
        {
            // Sorting the uniforms first makes the normal values ascending, because the inverse
            // normal CDF is increasing.
            double[] rnd01 = Ranu(NPontos);
            Array.Sort(rnd01);

            CPoint3DCollection rngNormalMPF = new CPoint3DCollection();
            // Starts at 0, so the third component of the first point is the first normal value
            // itself and not a difference.
            double probAcumuladaAnt = 0;
            for (int i = 0; i < NPontos; i++)
            {
                double rnd01Atual = rnd01[i];
                // Despite the variable name, this is a normal value (a quantile), not a
                // probability.
                double probAcumulada = RannAcumulado(rnd01Atual, MEDIA, SIGMA);

                // Gap between this normal value and the previous one; after the first point it is
                // never negative, because the inputs are sorted. With MEDIA 10 and SIGMA 2, a
                // first draw of 0.5 gives (0.5, 10, 10).
                double probIntervalar = probAcumulada - probAcumuladaAnt;

                rngNormalMPF.Add(new Point3D(rnd01Atual, probAcumulada, probIntervalar));
                probAcumuladaAnt = probAcumulada;
            }
            return rngNormalMPF;
        }

        /// <summary>
        /// Retorna N(media,sigma)
        /// Use
        /// </summary>
        /// <param name="MEDIA"></param>
        /// <param name="SIGMA"></param>
        /// <returns></returns>
        public static double Rann(double MEDIA, double SIGMA)
        {
            /* Método polar
             * Obtém 2 valores gaussianos, sendo recuperado o salvo (bUsadoNaChamadaAnterior )
             */

            double x1, x2, negativo2LogW, norm;
            // Polar method: each pass through branch A makes two independent standard normals,
            // returns one and keeps the other in y2_BoxMuller. Every second call takes branch B
            // and returns the kept value without drawing uniforms.
            if (bUsadoNaChamadaAnterior_BoxMuller) // B. Use y2 if Random2() called before
            {
                norm = y2_BoxMuller;
                bUsadoNaChamadaAnterior_BoxMuller = false;
            }
            else  // A.
            {
                // Picks a point uniformly in the square (-1,1)x(-1,1) and rejects it until it
                // falls strictly inside the unit circle, which makes the squared radius uniform on
                // [0,1).
                do
                {   // outUniforme random numbers in (-1,1)
                    x1 = 2.0 * Ranu() - 1.0;
                    x2 = 2.0 * Ranu() - 1.0;
                    negativo2LogW = x1 * x1 + x2 * x2;
                }
                while (negativo2LogW >= 1.0);

                // The factor sqrt(-2 ln w / w) turns the point inside the circle into two normals.
                // For x1=0.6, x2=0: w=0.36, the factor is about 2.382, and the values are 1.429
                // and 0.
                negativo2LogW = Math.Sqrt(-2.0 * Math.Log(negativo2LogW) / negativo2LogW);
                norm = x1 * negativo2LogW;
                y2_BoxMuller = x2 * negativo2LogW;
                // Marks the second value for the next call; whichever arguments that call passes,
                // it reuses this value.
                bUsadoNaChamadaAnterior_BoxMuller = true;
            }

            // Verifies sigma, if so, transforms normal in random with the provide mean and  standard-deviation
            if (SIGMA != 0.0)
                return SIGMA * norm + MEDIA;
            else
            {
                // The normal value has already been used, or the spare already stored, before this
                // check runs. A zero SIGMA gives a message box and Double.MinValue.
                MessageBox.Show("Problemas com o GNA rann()! SIGMA = 0");
                return Double.MinValue;
            }
        }

        /// <summary>
        /// X is read as the mean and Y as the standard deviation.
        /// </summary>
        public static double Rann(Point ptr2d_Media_Sigma)
        {
            return Rann(ptr2d_Media_Sigma.X, ptr2d_Media_Sigma.Y);
        }

        /// <summary>
        /// Standard normals from the polar method, so pairs of neighbouring entries come from the
        /// same polar step.
        /// </summary>
        public static double[] Rann(uint NAmostras)
        {
            double[] normal = new double[NAmostras];
            for (int n = 0; n < normal.Length; n++)
                normal[n] = Rann(0, 1);
            return normal;
        }

        /// <summary>
        /// Densidade logit-normal em ]0,1[
        /// </summary>
        /// <param name="x"></param>
        /// <param name="gama"></param>
        /// <param name="delta"></param>
        /// <returns></returns>
        public static double LogitNormalPdf(double x, double gama, double delta)
        {
            // Density of x in (0,1) when gama + delta*ln(x/(1-x)) is standard normal; at x=0 or
            // x=1 the logit and the 1/(x(1-x)) factor are undefined. With x=0.5, gama 0 and delta
            // 1: 4/sqrt(2*PI), about 1.596.
            return delta / Math.Sqrt(2 * Math.PI) * (1 / (x * (1 - x))) * Math.Exp(-0.5 * Math.Pow(gama + delta * Math.Log(x / (1 - x)), 2));
        }

        /// <summary>
        /// Logística de uma normal N(0,1), em ]0,1[
        /// </summary>
        /// <param name="delta"></param>
        /// <param name="gama"></param>
        /// <returns></returns>
        public static double Rannt(double delta, double gama)
        {
            // Note the order: here delta comes first and gama second, the reverse of
            // LogitNormalPdf. A normal value equal to gama maps to 0.5, and delta sets how steep
            // the logistic curve is.
            double rnd01 = Rann(0, 1);
            // The logistic function sends any real value into (0,1), so the result never reaches 0
            // or 1 for finite input and a nonzero delta.
            return 1.0 / (1.0 + Math.Exp(-(rnd01 - gama) / delta));
        }

        /// <summary>
        /// Logística de cada valor de vtrn01, em ]0,1[
        /// </summary>
        /// <param name="vtrn01"></param>
        /// <param name="delta"></param>
        /// <param name="gama"></param>
        /// <returns></returns>
        public static List<double> Rannt(double[] vtrn01, double delta, double gama)
        {
            List<double> amostrasNormalT = new List<double>();
            // Same logistic map as Rannt(double, double), applied to values the caller has already
            // drawn, so no random numbers are used here.
            for (int t = 0; t < vtrn01.Length; t++)
                amostrasNormalT.Add(1.0 / (1.0 + Math.Exp(-(vtrn01[t] - gama) / delta)));
            return amostrasNormalT;
        }

        /// <summary>
        /// Mínimo de 3 inteiros uniformes em [amostraMin, amostraMax]
        /// </summary>
        /// <param name="amostraMin"></param>
        /// <param name="amostraMax"></param>
        /// <returns></returns>
        public static int Ranminimo(int amostraMin, int amostraMax)
        {
            // Random.Next excludes its upper bound, so amostraMax + 1 makes amostraMax itself
            // reachable and each draw is uniform on the closed range.
            int v1 = randNativo.Next(amostraMin, amostraMax + 1);
            int v2 = randNativo.Next(amostraMin, amostraMax + 1);
            int v3 = randNativo.Next(amostraMin, amostraMax + 1);
            // Of three draws the smallest is returned, which moves the results toward amostraMin.
            return CEstatistica.Minimo(v1, v2, v3);
        }

        /// <summary>
        /// Máximo de 3 inteiros uniformes em [amostraMin, amostraMax]
        /// </summary>
        /// <param name="amostraMin"></param>
        /// <param name="amostraMax"></param>
        /// <returns></returns>
        public static int Ranmaximo(int amostraMin, int amostraMax)
        {
            int v1 = randNativo.Next(amostraMin, amostraMax + 1);
            int v2 = randNativo.Next(amostraMin, amostraMax + 1);
            int v3 = randNativo.Next(amostraMin, amostraMax + 1);
            // Of three draws the largest is returned, which moves the results toward amostraMax.
            return CEstatistica.Maximo(v1, v2, v3);
        }

        /// <summary>
        /// Mediana de 3 inteiros uniformes em [amostraMin, amostraMax]
        /// </summary>
        /// <param name="amostraMin"></param>
        /// <param name="amostraMax"></param>
        /// <returns></returns>
        public static int Ranmediana(int amostraMin, int amostraMax)
        {
            int v1 = randNativo.Next(amostraMin, amostraMax + 1);
            int v2 = randNativo.Next(amostraMin, amostraMax + 1);
            int v3 = randNativo.Next(amostraMin, amostraMax + 1);
            // The middle of three draws moves the results toward the centre of the range while
            // keeping it symmetric.
            return CEstatistica.Mediana(v1, v2, v3);
        }

        /// <summary>
        /// Obtém a mediana entre 3 números uniformes
        /// </summary>
        /// <returns></returns>
        public static double Ranmediana()
        {
            double[] vtrRandom = {   Ranu(),
                                        Ranu(),
                                        Ranu()
                                    };
            // After sorting three values, index 1 is the median.
            Array.Sort(vtrRandom);

            return vtrRandom[1];
        }

        /// <summary>
        /// Converte numero aleatorio rnd01 para interpolado entre LI (X) e LS (Y)
        /// </summary>
        /// <param name="rnd01"></param>
        /// <param name="ptr2dLILS"></param>
        /// <returns></returns>
        public static double Raninterpolado(double rnd01, Point ptr2dLILS)
        {
            // X is the lower limit and Y the upper; rnd01 0.25 between 10 and 20 gives 12.5. An
            // rnd01 outside [0,1) falls outside the limits.
            return (ptr2dLILS.Y - ptr2dLILS.X) * rnd01 + ptr2dLILS.X;
        }

        /// <summary>
        /// Converte numero aleatorio rnd01 para interpolado entre LI e LS
        /// </summary>
        /// <param name="rnd01"></param>
        /// <param name="LI"></param>
        /// <param name="LS"></param>
        /// <returns></returns>
        public static double Raninterpolado(double rnd01, double LI, double LS) => Raninterpolado(rnd01, new Point(LI, LS));

        /// <summary>
        /// Ranx+Rany
        /// </summary>
        /// <returns></returns>
        public static double RanSomaXY()
        {
            double x = Ranu();
            double y = Ranu();

            // The sum of two independent uniforms lies in [0,2) with a triangular density peaking
            // at 1.
            return x + y;
        }

        /// <summary>
        /// Máximo de expoente valores Ranu()
        /// </summary>
        /// <param name="expoente"></param>
        /// <returns></returns>
        public static double RanPotencia(int expoente)
        {
            // The maximum of n uniforms has cumulative distribution x^n; for n=3, P(result <= 0.5)
            // = 0.125. An expoente of 1 or less returns a single uniform.
            double ret = Ranu();
            for (int i = 1; i < expoente; i++)
                ret = Math.Max(ret, Ranu());
            return ret;
        }

        /// <summary>
        /// Conta as amostras nas classes limitadas superiormente por vtrX
        /// </summary>
        /// <param name="vtrX"></param>
        /// <param name="listDoubleAmostras"></param>
        /// <returns></returns>
        public static double[] Contagem(double[] vtrX, List<double> listDoubleAmostras)
        {
            double[] vtrContagemFreq = new double[vtrX.Length];
            // Each sample is counted once, in the first class whose upper limit it does not
            // exceed, so vtrX should be ascending. Samples above the last limit are not counted,
            // and the counts sum to at most the number of samples.
            for (int i = 0; i < listDoubleAmostras.Count; i++)
                for (int j = 0; j < vtrContagemFreq.Length; j++)
                    if (listDoubleAmostras[i] <= vtrX[j])
                    {
                        vtrContagemFreq[j]++;
                        break;
                    }
            return vtrContagemFreq;
        }

        /// <summary>
        /// Obtém as lies e Lfs de tab de freqs
        /// </summary>
        /// <param name="limiteSuperiorInicialInclusive"></param>
        /// <param name="limiteSuperiorFinalInclusive"></param>
        /// <param name="intervaloClasses"></param>
        /// <param name="listaIntLi"></param>
        /// <param name="listaIntLf"></param>
        public static void ObtemLimitesTabFrequencias(int limiteSuperiorInicialInclusive, int limiteSuperiorFinalInclusive, int intervaloClasses, out List<int> listaIntLi, out List<int> listaIntLf)
        {
            listaIntLi = new List<int>();
            listaIntLf = new List<int>();
            // Starts one interval below the first upper limit, so the first class ends exactly at
            // limiteSuperiorInicialInclusive. For (10, 30, 10) the classes are ]0,10], ]10,20],
            // ]20,30]. The interval must be positive for the loop to end.
            int valorAtual = limiteSuperiorInicialInclusive - intervaloClasses;
            while (valorAtual <= limiteSuperiorFinalInclusive - intervaloClasses)
            {
                listaIntLi.Add(valorAtual);
                valorAtual += intervaloClasses;
                // Each lower limit is the previous upper limit, so neighbouring classes share an
                // edge, and both lists always have the same length.
                listaIntLf.Add(valorAtual);
            }
        }

        /// <summary>
        /// Obtém as lies e Lfs de tab de freqs
        /// </summary>
        /// <param name="NCasasDecimais"></param>
        /// <param name="xmin"></param>
        /// <param name="xmax"></param>
        /// <param name="intervaloClasses"></param>
        /// <param name="listaRLi"></param>
        /// <param name="listaRLf"></param>
        public static void ObtemLimitesTabFrequencias(int NCasasDecimais, double xmin, double xmax, double intervaloClasses, out List<double> listaRLi, out List<double> listaRLf)
        {
            listaRLi = new List<double>();
            listaRLf = new List<double>();
            // Unlike the int overload, the first class starts at xmin, not one interval below it.
            double valorAtual = Math.Round( xmin, NCasasDecimais);
            // Rounding both sides to NCasasDecimais removes drift from repeated addition. With
            // xmin 0, xmax 0.3, step 0.1 and one decimal, 0.3-0.1 is 0.19999999999999998 but
            // rounds to 0.2, so the class [0.2,0.3] is kept and three classes result.
            while (valorAtual <=Math.Round(  xmax - intervaloClasses, NCasasDecimais))
            {
                listaRLi.Add(valorAtual);
                valorAtual += intervaloClasses;
                // Rounding after each step keeps the limits as exact decimals, so 0.2+0.1 is
                // stored as 0.3 and not 0.30000000000000004.
                valorAtual = Math.Round(valorAtual,NCasasDecimais);
                listaRLf.Add(valorAtual);
            }
        }

        /// <summary>
        /// Obtem para gerar refenciais para os gráficos
        /// </summary>
        /// <param name="xmin"></param>
        /// <param name="xmax"></param>
        /// <param name="dx"></param>
        /// <param name="NCasasDecimaisY"></param>
        /// <param name="colecaoPtr3dXFMPFDA"></param>
        /// <param name="fdPMF"></param>
        /// <param name="fdCDF"></param>
        public static void ObtemColecaoPtr3dXFMPFDA(int xmin, int xmax, int dx, int NCasasDecimaisY, out CPoint3DCollection colecaoPtr3dXFMPFDA, DoubleFromThreeInts fdPMF, DoubleFromTwoIntsAndDouble fdCDF)
        {
            colecaoPtr3dXFMPFDA = new CPoint3DCollection();
            double fmp, fda;
            // One point per integer from xmin to xmax in steps of dx; dx must be positive for the
            // loop to end. The distribution bounds are always xmin and xmax, and only the
            // evaluation point xi changes.
            for (int xi = xmin; xi <= xmax; xi += dx)
            {
                fmp = Math.Round(  fdPMF(xmin, xmax, xi),NCasasDecimaisY);
                fda = Math.Round( fdCDF(xmin, xmax, xi),NCasasDecimaisY);
                // Each point holds (x, mass, cumulative), both rounded to NCasasDecimaisY decimals
                // for display.
                colecaoPtr3dXFMPFDA.Add(new Point3D(xi, fmp, fda));
            }
        }

        /// <summary>
        /// Obtem listaIntAmostras e vtiContagem em listaIntLiExclusivo e listaIntLfInclusive: ]li-lf]
        /// </summary>
        /// <returns>listaIntAmostras e vtiContagem</returns>
        public static void ObtemListaFloatAmostrasEContagem(int NAmostras, int xmin, int xmax, Random rnd, List<int> listaIntLiExclusivo, List<int> listaIntLfInclusive, out int[] vtiContagem, out List<int> listaIntAmostras, fdToInt_Random2Int fd)
        {
            listaIntAmostras = new List<int>();
            // One counter per class; listaIntLfInclusive must have at least as many entries as the
            // lower-limit list.
            vtiContagem = new int[listaIntLiExclusivo.Count];
            int valorAtual;
            for (int i = 0; i < NAmostras; i++)
            {
                // fd draws from the Random it is given; with randNativo it shares the sequence
                // used by the rest of this class.
                valorAtual = fd(rnd, xmin, xmax);
                // Every sample is kept in the list, even one that falls in no class and is
                // therefore not counted.
                listaIntAmostras.Add(valorAtual);
                for (int j = 0; j < vtiContagem.Length; j++)
                    if (valorAtual > listaIntLiExclusivo[j] && valorAtual <= listaIntLfInclusive[j])
                    {   // ]li,lf]
                        vtiContagem[j]++;
                        break;
                    }
            }
        }

        /// <summary>
        /// Samples a density and its cumulative function at NPontosGraficos x values taken from
        /// CMatematica.InterpolacaoLinear along the two points in vtptr2dif. The X of
        /// pti2dNCasasDecimaisXY rounds the x values and its Y rounds the function values. This
        /// overload is for functions of an int parameter, a double parameter and x.
        /// </summary>
        public static void ObtemColecaoPtr3dXFDPFDA(int NPontosGraficos, int arg1, double arg2, System.Drawing.Point pti2dNCasasDecimaisXY, Point[] vtptr2dif, out CPoint3DCollection colecaoPtr3dXFDPFDA, DoubleFromIntAndTwoDoubles fdPDF, DoubleFromIntAndTwoDoubles fdCDF)
        {
            colecaoPtr3dXFDPFDA = new CPoint3DCollection();
            double xValor, fdp, fda;
            for (int i = 0; i < NPontosGraficos; i++)
            {
                // x is rounded before the functions are called, so the stored density and
                // cumulative values belong exactly to the stored x.
                xValor = Math.Round(CMatematica.InterpolacaoLinear(i, vtptr2dif[0], vtptr2dif[1]), pti2dNCasasDecimaisXY.X);
                fdp = Math.Round(fdPDF(arg1, arg2, xValor), pti2dNCasasDecimaisXY.Y);
                fda = Math.Round(fdCDF(arg1, arg2, xValor), pti2dNCasasDecimaisXY.Y);
                colecaoPtr3dXFDPFDA.Add(new Point3D(xValor, fdp, fda));
            }
        }
        /// <summary>
        /// Same curve sampling as the int/double overload, for functions of two double parameters
        /// and x.
        /// </summary>
        public static void ObtemColecaoPtr3dXFDPFDA(int NPontosGraficos, double arg1, double arg2, System.Drawing.Point pti2dNCasasDecimaisXY, Point[] vtptr2dif, out CPoint3DCollection colecaoPtr3dXFDPFDA, DoubleFromThreeDoubles fdPDF, DoubleFromThreeDoubles fdCDF)
        {
            colecaoPtr3dXFDPFDA = new CPoint3DCollection();
            double xValor, fdp, fda;
            for (int i = 0; i < NPontosGraficos; i++)
            {
                xValor = Math.Round(CMatematica.InterpolacaoLinear(i, vtptr2dif[0], vtptr2dif[1]), pti2dNCasasDecimaisXY.X);
                fdp = Math.Round(fdPDF(arg1, arg2, xValor), pti2dNCasasDecimaisXY.Y);
                fda = Math.Round(fdCDF(arg1, arg2, xValor), pti2dNCasasDecimaisXY.Y);
                colecaoPtr3dXFDPFDA.Add(new Point3D(xValor, fdp, fda));
            }
        }

        /// <summary>
        /// Same curve sampling, for functions of three double parameters and x.
        /// </summary>
        public static void ObtemColecaoPtr3dXFDPFDA(int NPontosGraficos, double arg1, double arg2, double arg3, System.Drawing.Point pti2dNCasasDecimaisXY, Point[] vtptr2dif, out CPoint3DCollection colecaoPtr3dXFDPFDA, DoubleFromFourDoubles fdPDF, DoubleFromFourDoubles fdCDF)
        {
            colecaoPtr3dXFDPFDA = new CPoint3DCollection();
            double xValor, fdp, fda;
            for (int i = 0; i < NPontosGraficos; i++)
            {
                xValor = Math.Round(CMatematica.InterpolacaoLinear(i, vtptr2dif[0], vtptr2dif[1]), pti2dNCasasDecimaisXY.X);
                fdp = Math.Round(fdPDF(arg1, arg2, arg3, xValor), pti2dNCasasDecimaisXY.Y);
                fda = Math.Round(fdCDF(arg1, arg2, arg3, xValor), pti2dNCasasDecimaisXY.Y);
                colecaoPtr3dXFDPFDA.Add(new Point3D(xValor, fdp, fda));
            }
        }

        /// <summary>
        /// Same curve sampling, for functions of one double parameter and x.
        /// </summary>
        public static void ObtemColecaoPtr3dXFDPFDA(int NPontosGraficos, double arg1, System.Drawing.Point pti2dNCasasDecimaisXY, Point[] vtptr2dif, out CPoint3DCollection colecaoPtr3dXFDPFDA, DoubleFromTwoDoubles fdPDF, DoubleFromTwoDoubles fdCDF)
        {
            colecaoPtr3dXFDPFDA = new CPoint3DCollection();
            double xValor, fdp, fda;
            for (int i = 0; i < NPontosGraficos; i++)
            {
                xValor = Math.Round(CMatematica.InterpolacaoLinear(i, vtptr2dif[0], vtptr2dif[1]), pti2dNCasasDecimaisXY.X);
                fdp = Math.Round(fdPDF(arg1, xValor), pti2dNCasasDecimaisXY.Y);
                fda = Math.Round(fdCDF(arg1, xValor), pti2dNCasasDecimaisXY.Y);
                colecaoPtr3dXFDPFDA.Add(new Point3D(xValor, fdp, fda));
            }
        }

        /// <summary>
        /// Obtem listaFloatAmostras e vtiContagem em listaRLi e listaRLf: [li-lf[
        /// </summary>
        /// <returns>listaFloatAmostras e vtiContagem</returns>
        public static void ObtemListaFloatAmostrasEContagem(int NAmostras, int arq1, double arg2, Random rnd, List<double> listaRLi, List<double> listaRLf, out int[] vtiContagem, out List<float> listaFloatAmostras, fdToR_RandomIntR fd)
        {
            // Draws NAmostras values with fd(rnd, int, double), stores them as float and counts
            // them into half-open classes [li, lf[. Values outside every class are stored but not
            // counted.
            listaFloatAmostras = new List<float>();
            vtiContagem = new int[listaRLi.Count];
            double valorAtual;
            for (int i = 0; i < NAmostras; i++)
            {
                valorAtual = fd(rnd, arq1, arg2);
                // Only the stored copy is narrowed to float; class membership below is decided on
                // the full double value, so a value very close to an edge can round across it in
                // the list but not in the counts.
                listaFloatAmostras.Add((Convert.ToSingle(valorAtual)));

                for (int j = 0; j < vtiContagem.Length; j++)
                    if (valorAtual >= listaRLi[j] && valorAtual < listaRLf[j])
                    {   // [li,lf[
                        vtiContagem[j]++;
                        break;
                    }
            }
        }
        /// <summary>
        /// Same draw-and-count loop, for samplers taking two double parameters.
        /// </summary>
        public static void ObtemListaFloatAmostrasEContagem(int NAmostras, double arq1, double arg2, Random rnd, List<double> listaRLi, List<double> listaRLf, out int[] vtiContagem, out List<float> listaFloatAmostras, fdToR_Random2R fd)
        {
            listaFloatAmostras = new List<float>();
            vtiContagem = new int[listaRLi.Count];
            double valorAtual;
            for (int i = 0; i < NAmostras; i++)
            {
                valorAtual = fd(rnd, arq1, arg2);
                listaFloatAmostras.Add((Convert.ToSingle(valorAtual)));

                for (int j = 0; j < vtiContagem.Length; j++)
                    if (valorAtual >= listaRLi[j] && valorAtual < listaRLf[j])
                    {   // [li,lf[
                        vtiContagem[j]++;
                        break;
                    }
            }
        }

        /// <summary>
        /// Same draw-and-count loop, for samplers taking three double parameters, in the order the
        /// caller passes them.
        /// </summary>
        public static void ObtemListaFloatAmostrasEContagem(int NAmostras, double arq1, double arg2, double arg3, Random rnd, List<double> listaRLi, List<double> listaRLf, out int[] vtiContagem, out List<float> listaFloatAmostras, fdToR_Random3R fd)
        {
            listaFloatAmostras = new List<float>();
            vtiContagem = new int[listaRLi.Count];
            double valorAtual;
            for (int i = 0; i < NAmostras; i++)
            {
                valorAtual = fd(rnd, arq1, arg2, arg3);
                listaFloatAmostras.Add((Convert.ToSingle(valorAtual)));

                for (int j = 0; j < vtiContagem.Length; j++)
                    if (valorAtual >= listaRLi[j] && valorAtual < listaRLf[j])
                    {   // [li,lf[
                        vtiContagem[j]++;
                        break;
                    }
            }
        }

        /// <summary>
        /// Same draw-and-count loop, for samplers taking one double parameter.
        /// </summary>
        public static void ObtemListaFloatAmostrasEContagem(int NAmostras, double arq1, Random rnd, List<double> listaRLi, List<double> listaRLf, out int[] vtiContagem, out List<float> listaFloatAmostras, fdToR_RandomR fd)
        {
            listaFloatAmostras = new List<float>();
            vtiContagem = new int[listaRLi.Count];
            double valorAtual;
            for (int i = 0; i < NAmostras; i++)
            {
                valorAtual = fd(rnd, arq1);
                listaFloatAmostras.Add((Convert.ToSingle(valorAtual)));

                for (int j = 0; j < vtiContagem.Length; j++)
                    if (valorAtual >= listaRLi[j] && valorAtual < listaRLf[j])
                    {   // [li,lf[
                        vtiContagem[j]++;
                        break;
                    }
            }
        }
        /// <summary>
        /// Same draw-and-count loop, for samplers taking one int parameter; the caller truncates
        /// the value it passes in.
        /// </summary>
        public static void ObtemListaFloatAmostrasEContagem(int NAmostras, int arq1, Random rnd, List<double> listaRLi, List<double> listaRLf, out int[] vtiContagem, out List<float> listaFloatAmostras, fdToR_RandomInt fd)
        {
            listaFloatAmostras = new List<float>();
            vtiContagem = new int[listaRLi.Count];
            double valorAtual;
            for (int i = 0; i < NAmostras; i++)
            {
                valorAtual = fd(rnd, arq1);
                listaFloatAmostras.Add((Convert.ToSingle(valorAtual)));

                for (int j = 0; j < vtiContagem.Length; j++)
                    if (valorAtual >= listaRLi[j] && valorAtual < listaRLf[j])
                    {   // [li,lf[
                        vtiContagem[j]++;
                        break;
                    }
            }
        }

        /// <summary>
        /// Lookup table for one-parameter families: each entry pairs a MathNet density, cumulative
        /// function and sampler with the DistributionFamily value the caller matches on Item4. A
        /// new array is built on every call. A family added here must also be added to the matching
        /// branch in the caller.
        /// </summary>
        public static Tuple<DoubleFromTwoDoubles, DoubleFromTwoDoubles, fdToR_RandomR, DistributionFamily>[] TuplaPDFCDFSample2Enum()
        {

            Tuple<DoubleFromTwoDoubles, DoubleFromTwoDoubles, fdToR_RandomR, DistributionFamily>[] tuEnum  = 
                                new Tuple<DoubleFromTwoDoubles, DoubleFromTwoDoubles, fdToR_RandomR, DistributionFamily>[]
                                    { 
                                        new  Tuple<DoubleFromTwoDoubles,DoubleFromTwoDoubles,fdToR_RandomR, DistributionFamily>(MathNet.Numerics.Distributions.Exponential.PDF,MathNet.Numerics.Distributions.Exponential.CDF,MathNet.Numerics.Distributions.Exponential.Sample,DistributionFamily.fdpExponencial),
                                        new  Tuple<DoubleFromTwoDoubles,DoubleFromTwoDoubles,fdToR_RandomR, DistributionFamily>(MathNet.Numerics.Distributions.Rayleigh.PDF,MathNet.Numerics.Distributions.Rayleigh.CDF,MathNet.Numerics.Distributions.Rayleigh.Sample,DistributionFamily.fdpRayleigh)

                                    };
            return tuEnum;
        }


        /// <summary>
        /// Lookup table for the two-parameter families, in the same (density, cumulative, sampler,
        /// family) layout. The two parameters are passed in the order each MathNet method defines
        /// them.
        /// </summary>
        public static Tuple<DoubleFromThreeDoubles, DoubleFromThreeDoubles, fdToR_Random2R, DistributionFamily>[] TuplaPDFCDFSample3Enum()
        {

            Tuple<DoubleFromThreeDoubles, DoubleFromThreeDoubles, fdToR_Random2R, DistributionFamily>[] tuEnum = 
                                new Tuple<DoubleFromThreeDoubles, DoubleFromThreeDoubles, fdToR_Random2R, DistributionFamily>[]
                                    { 
                                        new  Tuple<DoubleFromThreeDoubles,DoubleFromThreeDoubles,fdToR_Random2R, DistributionFamily>(MathNet.Numerics.Distributions.Normal.PDF,MathNet.Numerics.Distributions.Normal.CDF,MathNet.Numerics.Distributions.Normal.Sample,DistributionFamily.fdpNormal),
                                        new  Tuple<DoubleFromThreeDoubles,DoubleFromThreeDoubles,fdToR_Random2R, DistributionFamily>(MathNet.Numerics.Distributions.LogNormal.PDF,MathNet.Numerics.Distributions.LogNormal.CDF,MathNet.Numerics.Distributions.LogNormal.Sample,DistributionFamily.fdpLogNormal),
                                        new  Tuple<DoubleFromThreeDoubles,DoubleFromThreeDoubles,fdToR_Random2R, DistributionFamily>(MathNet.Numerics.Distributions.Laplace.PDF,MathNet.Numerics.Distributions.Laplace.CDF,MathNet.Numerics.Distributions.Laplace.Sample,DistributionFamily.fdpLaplace),
                                        new  Tuple<DoubleFromThreeDoubles,DoubleFromThreeDoubles,fdToR_Random2R, DistributionFamily>(MathNet.Numerics.Distributions.Beta.PDF,MathNet.Numerics.Distributions.Beta.CDF,MathNet.Numerics.Distributions.Beta.Sample,DistributionFamily.fdpBeta),

                                        new  Tuple<DoubleFromThreeDoubles,DoubleFromThreeDoubles,fdToR_Random2R, DistributionFamily>(MathNet.Numerics.Distributions.Gamma.PDF,MathNet.Numerics.Distributions.Gamma.CDF,MathNet.Numerics.Distributions.Gamma.Sample,DistributionFamily.fdpGama),
                                        new  Tuple<DoubleFromThreeDoubles,DoubleFromThreeDoubles,fdToR_Random2R, DistributionFamily>(MathNet.Numerics.Distributions.Cauchy.PDF,MathNet.Numerics.Distributions.Cauchy.CDF,MathNet.Numerics.Distributions.Cauchy.Sample,DistributionFamily.fdpCauchy),
                                        new  Tuple<DoubleFromThreeDoubles,DoubleFromThreeDoubles,fdToR_Random2R, DistributionFamily>(MathNet.Numerics.Distributions.Pareto.PDF,MathNet.Numerics.Distributions.Pareto.CDF,MathNet.Numerics.Distributions.Pareto.Sample,DistributionFamily.fdpPareto),
                                        new  Tuple<DoubleFromThreeDoubles,DoubleFromThreeDoubles,fdToR_Random2R, DistributionFamily>(MathNet.Numerics.Distributions.Weibull.PDF,MathNet.Numerics.Distributions.Weibull.CDF,MathNet.Numerics.Distributions.Weibull.Sample,DistributionFamily.fdpWeibull),
                                        new  Tuple<DoubleFromThreeDoubles,DoubleFromThreeDoubles,fdToR_Random2R, DistributionFamily>(MathNet.Numerics.Distributions.FisherSnedecor.PDF,MathNet.Numerics.Distributions.FisherSnedecor.CDF,MathNet.Numerics.Distributions.FisherSnedecor.Sample,DistributionFamily.fdpF),

                                    };
            return tuEnum;
        }


        public static void ObtemColecoesDadosDistribuicaoTabelaFrequencias(EnumFDD enumFDD, int NCasasDecimaisY, List<int> listaIntParametros, out List<int> listaIntAmostras, out CPoint3DCollection colecaoPtr3dXFMPFDA, out CPoint3DCollection colecaoPtr3dTabelaFrequenciasXiXfContagem)
        {

            // The list is read by position: 0 sample count, 1 number of plot intervals, 2 class
            // width, 3 xmin, 4 xmax. A shorter list throws ArgumentOutOfRangeException.
            int NAmostras = listaIntParametros[0];
            int NIntervalos = listaIntParametros[1];
            int dx = listaIntParametros[2];
            int xmin = listaIntParametros[3];
            int xmax = listaIntParametros[4];

            // Two points (0, xmin) and (NIntervalos, xmax) that the curve-sampling overloads
            // interpolate along.
            Point[] vtptr2dIF = new Point[] { new Point(0, xmin), new Point(NIntervalos, xmax) };

            

            // Definição de MPF e FDA 
            ObtemLimitesTabFrequencias(xmin, xmax, dx, out List<int> listaLi, out List<int> listaLf);
            listaIntAmostras = new List<int>();
            colecaoPtr3dXFMPFDA = new CPoint3DCollection();
            // Sized and zeroed beforehand, so an enumFDD other than fddDiscreteUniform still gives
            // a table of zero counts with no samples and no curve.
            int[] vtiContagem = new int[listaLf.Count];
            Random rnd = randNativo;

            if (enumFDD == EnumFDD.fddDiscreteUniform)
            {
                ObtemColecaoPtr3dXFMPFDA(xmin, xmax, dx,NCasasDecimaisY, out colecaoPtr3dXFMPFDA, MathNet.Numerics.Distributions.DiscreteUniform.PMF, MathNet.Numerics.Distributions.DiscreteUniform.CDF);
                // The same xmin and xmax are both the distribution bounds and the range of the
                // class limits.
                ObtemListaFloatAmostrasEContagem(NAmostras, xmin, xmax, rnd, listaLi, listaLf, out vtiContagem, out listaIntAmostras, MathNet.Numerics.Distributions.DiscreteUniform.Sample);
            }

            // Formatação da FDP/FDA para os plots
            colecaoPtr3dTabelaFrequenciasXiXfContagem = new CPoint3DCollection();
            // The counts are divided through by CMatematica.NormalizaPorSoma, so the table shows
            // relative and not absolute frequencies.
            double[] vtfNormalizado = CMatematica.NormalizaPorSoma(vtiContagem);
            // Each table row is (lower limit, upper limit, normalized count), one per class.
            for (int i = 0; i < vtiContagem.Length; i++)
                colecaoPtr3dTabelaFrequenciasXiXfContagem.Add(new Point3D(listaLi[i], listaLf[i], vtfNormalizado[i]));
        }

        public static void ObtemColecoesDadosDistribuicaoTabelaFrequencias(DistributionFamily enumFDP, System.Drawing.Point pti2dNCasasDecimaisXY, List<double> listaRParametros, out List<float> listaFloatAmostras, out CPoint3DCollection colecaoPtr3dXFDPFDA, out CPoint3DCollection colecaoPtr3dTabelaFrequenciasXiXfContagem)
        {
            // Entries 0 to 4 have the same order as the int overload (count, intervals, width,
            // xmin, xmax) and are cast or read as needed. Entries 5 to 7 hold the family's own
            // parameters, and how many are read depends on the branch.
            int NAmostras = (int)listaRParametros[0];
            int NIntervalos = (int)listaRParametros[1];
            double dx = listaRParametros[2];
            double xmin = listaRParametros[3];
            double xmax = listaRParametros[4];
            Point[] vtptr2dIF = new Point[] { new Point(0, xmin), new Point(NIntervalos, xmax) };


            // Definição de MPF e FDA 
            ObtemLimitesTabFrequencias(pti2dNCasasDecimaisXY.X, xmin, xmax, dx, out List<double> listaLi, out List<double> listaLf);
            listaFloatAmostras = new List<float>();
            colecaoPtr3dXFDPFDA = new CPoint3DCollection();
            int[] vtiContagem = new int[listaLf.Count];
            Random rnd = randNativo;
            if (enumFDP == DistributionFamily.fdpUniforme)
            {
                // For the continuous uniform, xmin and xmax are both the distribution's bounds and
                // the plotted range.
                ObtemColecaoPtr3dXFDPFDA(NIntervalos, xmin, xmax, pti2dNCasasDecimaisXY, vtptr2dIF, out colecaoPtr3dXFDPFDA, MathNet.Numerics.Distributions.ContinuousUniform.PDF, MathNet.Numerics.Distributions.ContinuousUniform.CDF);
                ObtemListaFloatAmostrasEContagem(NAmostras, xmin, xmax, rnd, listaLi, listaLf, out vtiContagem, out listaFloatAmostras, MathNet.Numerics.Distributions.ContinuousUniform.Sample);
            }
            else if (enumFDP == DistributionFamily.fdpChi)
            {
                double dfreedom = listaRParametros[5];

                ObtemColecaoPtr3dXFDPFDA(NIntervalos, dfreedom, pti2dNCasasDecimaisXY, vtptr2dIF, out colecaoPtr3dXFDPFDA, MathNet.Numerics.Distributions.Chi.PDF, MathNet.Numerics.Distributions.Chi.CDF);
                // The sampler overload taking an int is used here, so a fractional degree of
                // freedom in entry 5 is truncated for the samples but not for the curves.
                ObtemListaFloatAmostrasEContagem(NAmostras, (int)dfreedom, rnd, listaLi, listaLf, out vtiContagem, out listaFloatAmostras, MathNet.Numerics.Distributions.Chi.Sample);
            }
            else if (enumFDP == DistributionFamily.fdpChiSquared)
            {
                double dfreedom = listaRParametros[5];
                ObtemColecaoPtr3dXFDPFDA(NIntervalos, dfreedom, pti2dNCasasDecimaisXY, vtptr2dIF, out colecaoPtr3dXFDPFDA, MathNet.Numerics.Distributions.ChiSquared.PDF, MathNet.Numerics.Distributions.ChiSquared.CDF);
                ObtemListaFloatAmostrasEContagem(NAmostras, dfreedom, rnd, listaLi, listaLf, out vtiContagem, out listaFloatAmostras, MathNet.Numerics.Distributions.ChiSquared.Sample);
            }
            else if (enumFDP == DistributionFamily.fdpExponencial || enumFDP == DistributionFamily.fdpRayleigh)
            {
                // Entry 5 is the single parameter. The loop finds the table row whose Item4
                // matches the requested family and uses its three functions together, so curve and
                // samples always come from the same family.
                double param2 = listaRParametros[5];
                Tuple<DoubleFromTwoDoubles, DoubleFromTwoDoubles, fdToR_RandomR, DistributionFamily>[] tuplaEnum = TuplaPDFCDFSample2Enum();
                for(int i =0;i<tuplaEnum.Length;i++)
                    if (enumFDP == tuplaEnum[i].Item4)
                    {
                        ObtemColecaoPtr3dXFDPFDA(NIntervalos, param2, pti2dNCasasDecimaisXY, vtptr2dIF, out colecaoPtr3dXFDPFDA, tuplaEnum[i].Item1, tuplaEnum[i].Item2);
                        ObtemListaFloatAmostrasEContagem(NAmostras, param2,  rnd, listaLi, listaLf, out vtiContagem, out listaFloatAmostras, tuplaEnum[i].Item3);
                        break;
                    }
            }
            else if (enumFDP == DistributionFamily.fdpErlang)
            {
                double param2 = listaRParametros[5];
                // Entry 6 is truncated to int and passed first, then entry 5, to match the Erlang
                // methods, whose int parameter comes first.
                int param3 = (int)listaRParametros[6];
                ObtemColecaoPtr3dXFDPFDA(NIntervalos,param3, param2, pti2dNCasasDecimaisXY, vtptr2dIF, out colecaoPtr3dXFDPFDA, MathNet.Numerics.Distributions.Erlang.PDF, MathNet.Numerics.Distributions.Erlang.CDF);
                ObtemListaFloatAmostrasEContagem(NAmostras, param3, param2, rnd, listaLi, listaLf, out vtiContagem, out listaFloatAmostras, MathNet.Numerics.Distributions.Erlang.Sample);
            }
            else if (enumFDP == DistributionFamily.fdpNormal || enumFDP == DistributionFamily.fdpLogNormal || enumFDP == DistributionFamily.fdpLaplace || enumFDP == DistributionFamily.fdpBeta || enumFDP == DistributionFamily.fdpGama || enumFDP == DistributionFamily.fdpCauchy || enumFDP == DistributionFamily.fdpPareto || enumFDP == DistributionFamily.fdpWeibull || enumFDP == DistributionFamily.fdpF)
            {
                // Entries 5 and 6 are the two parameters, passed on in that order to the table row
                // matching the family.
                double param2 = listaRParametros[5];
                double param3 = listaRParametros[6];
                Tuple<DoubleFromThreeDoubles, DoubleFromThreeDoubles, fdToR_Random2R, DistributionFamily>[] tuplaEnum = TuplaPDFCDFSample3Enum();
                for (int i = 0; i < tuplaEnum.Length; i++)
                    if (enumFDP == tuplaEnum[i].Item4)
                    {
                        ObtemColecaoPtr3dXFDPFDA(NIntervalos, param2, param3, pti2dNCasasDecimaisXY, vtptr2dIF, out colecaoPtr3dXFDPFDA, tuplaEnum[i].Item1, tuplaEnum[i].Item2);
                        ObtemListaFloatAmostrasEContagem(NAmostras, param2,param3, rnd, listaLi, listaLf, out vtiContagem, out listaFloatAmostras, tuplaEnum[i].Item3);
                        break;
                    }

            }
            else if (enumFDP == DistributionFamily.fdpTriangular )
            {
                // Entries 5, 6 and 7 are passed on unchanged and in order to the MathNet
                // Triangular methods.
                double param2 = listaRParametros[5];
                double param3 = listaRParametros[6];
                double param4 = listaRParametros[7];
                ObtemColecaoPtr3dXFDPFDA(NIntervalos, param2,param3,param4,pti2dNCasasDecimaisXY, vtptr2dIF, out colecaoPtr3dXFDPFDA, MathNet.Numerics.Distributions.Triangular.PDF, MathNet.Numerics.Distributions.Triangular.CDF);
                ObtemListaFloatAmostrasEContagem(NAmostras, param2, param3, param4,rnd, listaLi, listaLf, out vtiContagem, out listaFloatAmostras, MathNet.Numerics.Distributions.Triangular.Sample);
            }
            else if (enumFDP == DistributionFamily.fdpBurr)
            {
                // Entries 5, 6 and 7 are passed on unchanged and in order to the MathNet Burr
                // methods.
                double param2 = listaRParametros[5];
                double param3 = listaRParametros[6];
                double param4 = listaRParametros[7];

                ObtemColecaoPtr3dXFDPFDA(NIntervalos, param2, param3,param4, pti2dNCasasDecimaisXY, vtptr2dIF, out colecaoPtr3dXFDPFDA, MathNet.Numerics.Distributions.Burr.PDF, MathNet.Numerics.Distributions.Burr.CDF);
                ObtemListaFloatAmostrasEContagem(NAmostras, param2, param3, param4, rnd, listaLi, listaLf, out vtiContagem, out listaFloatAmostras, MathNet.Numerics.Distributions.Burr.Sample);
            }
            else throw new Exception("Distribuição não implementada!");

            // Formatação da FDP/FDA para os plots
            colecaoPtr3dTabelaFrequenciasXiXfContagem = new CPoint3DCollection();
            // Reached after every handled family; any unhandled family throws before this, so all
            // three out values are always set when the method returns.
            double[] vtfNormalizado = CMatematica.NormalizaPorSoma(vtiContagem);
            for (int i = 0; i < vtiContagem.Length; i++)
                colecaoPtr3dTabelaFrequenciasXiXfContagem.Add(new Point3D(listaLi[i], listaLf[i], vtfNormalizado[i]));
        }
    }
}
