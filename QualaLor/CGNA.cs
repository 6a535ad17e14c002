using System;
using System.Collections.Generic;
using System.Windows;

namespace QualaLor
{
    /// <summary>
    /// Geradores de números aleatórios (GNA) pelos nomes antigos em minúsculas. Tudo é feito por
    /// RandomGenerator, de quem esta classe herda randNativo, Rann, Contagem e os demais membros;
    /// aqui só ficam os nomes antigos apontando para eles, e o gerador ranbu.
    /// </summary>
    public class CGNA : RandomGenerator
    {
        /// <summary>Uniforme em [0,1[.</summary>
        public static double ranu() => Ranu();

        /// <summary>Uniforme em [valorMinInclusivo, valorMaxExclusivo[.</summary>
        public static double ranu(double valorMinInclusivo, double valorMaxExclusivo) => Ranu(valorMinInclusivo, valorMaxExclusivo);

        /// <summary>Normal N(MEDIA, SIGMA).</summary>
        public static double rann(double MEDIA, double SIGMA) => Rann(MEDIA, SIGMA);

        /// <summary>NAmostras valores N(0,1).</summary>
        public static double[] rann(uint NAmostras) => Rann(NAmostras);

        /// <summary>Normal transladada (logit-normal) em ]0,1[; note a ordem (delta, gama).</summary>
        public static double rannt(double delta, double gama) => Rannt(delta, gama);

        /// <summary>Cada valor N(0,1) de vtrn01 levado à normal transladada em ]0,1[.</summary>
        public static List<double> rannt(double[] vtrn01, double delta, double gama) => Rannt(vtrn01, delta, gama);

        /// <summary>Densidade da normal transladada em x (0 &lt; x &lt; 1).</summary>
        public static double fdpnt(double x, double gama, double delta) => LogitNormalPdf(x, gama, delta);

        /// <summary>O mesmo que fdpnt.</summary>
        public static double Fdpnt(double x, double gama, double delta) => LogitNormalPdf(x, gama, delta);

        /// <summary>rnd01 levado ao intervalo [ptr2dLILS.X, ptr2dLILS.Y].</summary>
        public static double raninterpolado(double rnd01, Point ptr2dLILS) => Raninterpolado(rnd01, ptr2dLILS);

        /// <summary>rnd01 levado ao intervalo [LI, LS].</summary>
        public static double raninterpolado(double rnd01, double LI, double LS) => Raninterpolado(rnd01, LI, LS);

        /// <summary>Exponencial de média 1/a; devolve double.MinValue se a &lt;= 0.</summary>
        public static double ranexp(double a) => Ranexp(a);

        /// <summary>Rayleigh a partir de a; devolve double.MinValue se b &lt;= 0.</summary>
        public static double ranrayleigh(double a, double b) => Ranrayleigh(a, b);

        /// <summary>
        /// BU: distribuição de Burr (tipo XII) de escala alfa e formas beta e kapa, restrita a
        /// [0,1], o intervalo que os chamadores levam ao comprimento entre o mínimo e o máximo
        /// observados (como fazem com rannt). A CDF de Burr é F(x) = 1 - (1 + (x/alfa)^beta)^-kapa;
        /// sorteia-se u uniforme em [0, F(1)[ e devolve-se F^-1(u). Os três parâmetros devem ser
        /// positivos.
        /// </summary>
        public static double ranbu(double alfa, double beta, double kapa)
        {
            double F1 = 1.0 - Math.Pow(1.0 + Math.Pow(1.0 / alfa, beta), -kapa);
            double u = Ranu() * F1;
            return alfa * Math.Pow(Math.Pow(1.0 - u, -1.0 / kapa) - 1.0, 1.0 / beta);
        }
    }
}
