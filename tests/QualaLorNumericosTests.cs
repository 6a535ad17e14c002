using System;
using System.Linq;
using QualaLor;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The arithmetic of MatrixR, VectorR, LinearSystem, NumeroComplexo, MatrizComplexa
    /// and CPointCollection, through CFourier, FiltrosDeEncaixe and
    /// CRegressaoLinear.
    /// </summary>
    public class QualaLorNumericosTests
    {
        [Fact]
        public void NotchFilterOfFiltrosDeEncaixeSetsTheMeanAndKeepsTheVariations()
        {
            // The window's path: FFT2DReal, FiltroDeEncaixe(nct), IFFT2D on a power-of-two square.
            MatrixR m = new MatrixR(8, 8);
            for (int i = 0; i < 8; i++)
                for (int j = 0; j < 8; j++)
                    m[i, j] = (i * 8 + j) % 7 + i;
            double media = m.ToArray1DR().Average();
            MatrixR volta = CFourier.IFFT2D(CFourier.FFT2DReal(m).FiltroDeEncaixe(100));
            for (int i = 0; i < 8; i++)
                for (int j = 0; j < 8; j++)
                    Assert.Equal(m[i, j] - media + 100, volta[i, j], 9);
        }

        [Fact]
        public void ComplexFFT2DPutsTheSumAtTheCentreAndIFFT2DGivesTheImageBack()
        {
            MatrixR m = new MatrixR(4, 8);
            for (int i = 0; i < 4; i++)
                for (int j = 0; j < 8; j++)
                    m[i, j] = (i * 8 + j) % 5;
            MatrizComplexa espectro = CFourier.FFT2D(m);
            Assert.Equal(m.ToArray1DR().Sum(), espectro.Matriz[2, 4].Real, 9);
            MatrixR volta = CFourier.IFFT2D(espectro);
            for (int i = 0; i < 4; i++)
                for (int j = 0; j < 8; j++)
                    Assert.Equal(m[i, j], volta[i, j], 9);
        }

        [Fact]
        public void RealFFT3DGivesTheSameCentredSpectrumAsTheComplexFFT3D()
        {
            // FFT3DReal transforms half the column frequencies and rebuilds the rest; the column
            // frequency cols/2 lands in output column 0 and must hold a real sum, as in FFT3D.
            Mtreal3D v = new Mtreal3D(4, 8, 4);
            for (int i = 0; i < 4; i++)
                for (int j = 0; j < 8; j++)
                    for (int k = 0; k < 4; k++)
                        v[i, j, k] = (i * 32 + j * 4 + k) % 7 + j % 3;
            MatrizComplexa3D completo = new MatrizComplexa3D(4, 8, 4), real = new MatrizComplexa3D(4, 8, 4);
            CFourier.FFT3D(v, completo);
            CFourier.FFT3DReal(v, real);
            for (int i = 0; i < 4; i++)
                for (int j = 0; j < 8; j++)
                    for (int k = 0; k < 4; k++)
                    {
                        Assert.Equal(completo[i, j, k].Real, real[i, j, k].Real, 9);
                        Assert.Equal(completo[i, j, k].Imag, real[i, j, k].Imag, 9);
                    }
        }

        [Fact]
        public void PolynomialFitSolvesTheNormalEquations()
        {
            // y = 1 - 2x + 3x^2: a 3x3 system through LinearSystem.GaussJordan.
            double[] x = { -1, 0, 1, 2, 3 };
            double[] y = x.Select(v => 1 - 2 * v + 3 * v * v).ToArray();
            VectorR c = CRegressaoLinear.AjustePolinomial(x, y, 2, out double erm);
            Assert.Equal(new[] { 1.0, -2.0, 3.0 }, new[] { c[0], c[1], c[2] }.Select(v => Math.Round(v, 9)).ToArray());
            Assert.Equal(0.0, erm, 9);
        }

        [Fact]
        public void SlopeInterceptAndCorrelationAreFittedInTheChartScale()
        {
            // y = 2 x^3 is a straight line on log-log axes; the point with y = 0 has no logarithm
            // and is left out there, while the linear scale keeps it.
            CPointCollection pc = CPointCollection.ToCPointCollection(new double[] { 1, 2, 4, 3 }, new double[] { 2, 16, 128, 0 });
            Assert.Equal(3.0, CRegressaoLinear.Inclinacao(EnumTipoGrafico.Dilog, pc), 9);
            Assert.Equal(2.0, CRegressaoLinear.Intercepcao(EnumTipoGrafico.Dilog, pc), 9);
            Assert.Equal(1.0, CRegressaoLinear.Correlacao(EnumTipoGrafico.Dilog, pc), 9);
            Assert.True(CRegressaoLinear.Correlacao(EnumTipoGrafico.Linear, pc) < 0.9);
        }

        [Fact]
        public void PrimaryXRayBarrierThicknessInvertsTheFittedAttenuationCurve()
        {
            // RaiosXPrimarios' defaults (controlled area, 250 kV): K = P d² / (W U T) = 6.25e-5. The
            // least-squares line of ln K on the 250 kV row of Tabela 39.34 gives x = 15.148 in,
            // 38.47 cm; with ln a read as a the thickness was 31.47 cm.
            double K = CBlindagemRaiosX.FatorDeAtenuacaoRaiosX_1M(0.1, 20000, 0.5, 1, 2.5);
            double[] vtrXRBA = CBlindagemRaiosX.EspessuraBlindagemRaiosX_Vetor(EnumBarreirasRaiosX.Concreto, 250, K);
            Assert.Equal(38.47, vtrXRBA[0], 2);
            Assert.Equal(K, vtrXRBA[2] * Math.Exp(vtrXRBA[3] * vtrXRBA[0] / ConstantesRENVOTRA.convertePolegadaparaCentimetro), 12);
        }
    }
}
