/*
 * Computes least-squares fits and straight-line coefficients from chart series, coordinate arrays
 * or pairs of points. Chart DataPointCollection input is first turned into a CPointCollection, and
 * that collection's own slope, intercept and correlation methods do most single-line work, so the
 * static wrappers here only convert and delegate. The 3D builders evaluate one statistic per axis,
 * taking X, Y and Z from three separate 2D collections. They stack these points either by
 * statistic (slope, intercept, correlation) or by chart type (Linear, MonologY, Dilog).
 * RegressaoLinear and AjustePolinomial instead build and solve the normal equations themselves
 * with Gauss-Jordan elimination.
 */
using System;
using System.Windows.Forms.DataVisualization.Charting;
using System.Windows;
using System.Windows.Media.Media3D;
using Point3D = System.Windows.Media.Media3D.Point3D;

namespace QualaLor
{
    public class CRegressaoLinear
    {
        /// <summary>
        /// converte de DataPointCollection para CPointCollection
        /// </summary>
        /// <param name="colecaoPtr2dEntrada"></param>
        /// <returns></returns>
        public static CPointCollection ToCPointCollection(DataPointCollection colecaoPtr2dEntrada)
        {
            CPointCollection cPointCollection = new CPointCollection();
            // Only the first Y value of each DataPoint is kept; an empty collection gives an empty
            // CPointCollection.
            for (int i = 0; i < colecaoPtr2dEntrada.Count; i++)
                cPointCollection.Add(new Point(colecaoPtr2dEntrada[i].XValue,
                                               colecaoPtr2dEntrada[i].YValues[0]));
            return cPointCollection;
        }

        /// <summary>
        /// Applies the same statistic delegate with the same chart type to each of the three
        /// series, so the point's X, Y and Z are that statistic for colecaoPtr2dX, colecaoPtr2dY
        /// and colecaoPtr2dZ respectively.
        /// </summary>
        public static Point3D ToPoint3D(EnumTipoGrafico enumTipoGrafico, fdToR_EnumTipoGraficoCPointCollection fd,
                                        CPointCollection colecaoPtr2dX, CPointCollection colecaoPtr2dY,
                                        CPointCollection colecaoPtr2dZ)
        {
            return new Point3D(fd(enumTipoGrafico, colecaoPtr2dX),
                               fd(enumTipoGrafico, colecaoPtr2dY),
                               fd(enumTipoGrafico, colecaoPtr2dZ));
        }

        /// <summary>
        /// Produces three points in a fixed order for the one chart type given: index 0 holds the
        /// slopes, index 1 the intercepts and index 2 the correlations.
        /// </summary>
        public static CPoint3DCollection ToCPoint3DCollection_ColunasABR(EnumTipoGrafico enumTipoGrafico,
                                                                         CPointCollection colecaoPtr2dX,
                                                                         CPointCollection colecaoPtr2dY,
                                                                         CPointCollection colecaoPtr2dZ)
        {
            CPoint3DCollection cPoint3DCollection_ABR;
            cPoint3DCollection_ABR = new CPoint3DCollection();
            cPoint3DCollection_ABR.Add
            (ToPoint3D(enumTipoGrafico, Inclinacao,
                       colecaoPtr2dX, colecaoPtr2dY, colecaoPtr2dZ));
            cPoint3DCollection_ABR.Add
            (ToPoint3D(enumTipoGrafico, Intercepcao,
                       colecaoPtr2dX, colecaoPtr2dY, colecaoPtr2dZ));
            cPoint3DCollection_ABR.Add
            (ToPoint3D(enumTipoGrafico, Correlacao,
                       colecaoPtr2dX, colecaoPtr2dY, colecaoPtr2dZ));

            return cPoint3DCollection_ABR;
        }

        /// <summary>
        /// Swaps the roles of the ABR builder: the statistic fd is fixed and the chart type varies,
        /// giving one point each for Linear, MonologY and Dilog, in that order.
        /// </summary>
        public static CPoint3DCollection ToCPoint3DCollection_ColunasLMD(fdToR_EnumTipoGraficoCPointCollection fd,
                                                                         CPointCollection colecaoPtr2dX,
                                                                         CPointCollection colecaoPtr2dY,
                                                                         CPointCollection colecaoPtr2dZ)
        {
            CPoint3DCollection cPoint3DCollection_LMD;
            cPoint3DCollection_LMD = new CPoint3DCollection();
            cPoint3DCollection_LMD.Add(ToPoint3D(EnumTipoGrafico.Linear,
                                                 fd,
                                                 colecaoPtr2dX, colecaoPtr2dY, colecaoPtr2dZ));
            cPoint3DCollection_LMD.Add(ToPoint3D(EnumTipoGrafico.MonologY,
                                                 fd,
                                                 colecaoPtr2dX, colecaoPtr2dY, colecaoPtr2dZ));
            cPoint3DCollection_LMD.Add(ToPoint3D(EnumTipoGrafico.Dilog,
                                                 fd,
                                                 colecaoPtr2dX, colecaoPtr2dY, colecaoPtr2dZ));
            return cPoint3DCollection_LMD;
        }

        /// <summary>
        /// Runs the ABR builder once per chart type and passes the three three-point collections to
        /// CPoint3DCollection.ToCPoint3DCollection in the order Linear, MonologY, Dilog.
        /// </summary>
        public static CPoint3DCollection ToCPoint3DCollection_3Simulacoes_LMD_ABR(
            CPointCollection colecaoPtr2dX,
            CPointCollection colecaoPtr2dY,
            CPointCollection colecaoPtr2dZ)
        {
            CPoint3DCollection cPoint3DCollection_Linear_ABR;
            cPoint3DCollection_Linear_ABR = ToCPoint3DCollection_ColunasABR(EnumTipoGrafico.Linear,
                                                                            colecaoPtr2dX, colecaoPtr2dY,
                                                                            colecaoPtr2dZ);
            CPoint3DCollection cPoint3DCollection_Monolog_ABR;
            cPoint3DCollection_Monolog_ABR = ToCPoint3DCollection_ColunasABR(EnumTipoGrafico.MonologY,
                                                                             colecaoPtr2dX, colecaoPtr2dY,
                                                                             colecaoPtr2dZ);
            CPoint3DCollection cPoint3DCollection_Dilog_ABR;
            cPoint3DCollection_Dilog_ABR = ToCPoint3DCollection_ColunasABR(EnumTipoGrafico.Dilog,
                                                                            colecaoPtr2dX, colecaoPtr2dY,
                                                                            colecaoPtr2dZ);
            //Adiciona parâmetros simulados ABR pelas 3 mudanças de variáveis
            return CPoint3DCollection.ToCPoint3DCollection(new CPoint3DCollection[]
                                                               {cPoint3DCollection_Linear_ABR,
                                                                cPoint3DCollection_Monolog_ABR,
                                                                cPoint3DCollection_Dilog_ABR});
        }

        /// <summary>
        /// Retorna uma reta para curva que melhor se aproxima dos pontos de uma função dada, segundo o método dos mínimos quadrados
        /// </summary>
        /// <param name="vtrx"></param>
        /// <param name="vtry"></param>
        /// <param name="vf"></param>
        /// <param name="sigma"></param>
        /// <returns></returns>
        public static VectorR RegressaoLinear(double[] vtrx, double[] vtry, DoubleFromDouble[] vf, out double sigma)
        {
            // n is the number of basis functions and so the number of coefficients; c[k]
            // multiplies vf[k] in the fitted curve y = sum of c[k]*vf[k](x). vtry needs at least
            // as many entries as vtrx.
            int n = vf.Length;
            MatrixR A = new MatrixR(n, n);
            VectorR b = new VectorR(n);
            int NTotalPontos = vtrx.Length;
            int i;
            // b[k] is the sum over all points of vf[k](x)*y, the right-hand side of the normal
            // equations.
            for (int k = 0; k < n; k++)
            {
                b[k] = 0.0;
                for (i = 0; i < NTotalPontos; i++) b[k] = b[k] + vf[k](vtrx[i]) * vtry[i];
            }

            // A[k,j] is the sum over all points of vf[k](x)*vf[j](x), so A is symmetric, and
            // solving A c = b minimises the squared residuals. Example with vf = {1, x} and points
            // (0,1), (1,3), (2,5): A = [[3,3],[3,5]] and b = [9,13], which gives c = [1,2], that
            // is y = 1 + 2x.
            for (int k = 0; k < n; k++)
                for (int j = 0; j < n; j++)
                {
                    A[k, j] = 0.0;
                    for (i = 0; i < NTotalPontos; i++)
                        A[k, j] = A[k, j] + vf[k](vtrx[i]) * vf[j](vtrx[i]);
                }

            LinearSystem linearSystem = new LinearSystem();
            VectorR c = linearSystem.GaussJordan(A, b);

            // Residual sum of squares between each observed y and the fitted combination at the
            // same x.
            double sigma2 = 0.0;
            for (i = 0; i < NTotalPontos; i++)
            {
                double soma = 0.0;
                for (int k = 0; k < n; k++) soma = soma + c[k] * vf[k](vtrx[i]);
                sigma2 = sigma2 + System.Math.Pow(vtry[i] - soma, 2.0);
            }

            // Standard error with N minus n degrees of freedom. In the example above every
            // residual is 0, so sigma = sqrt(0/1) = 0. With exactly n points the divisor is 0, and
            // sigma becomes infinity, or NaN for a perfect fit.
            sigma = System.Math.Sqrt(sigma2 / (NTotalPontos - n));

            return c;
        }

        /// <summary>
        /// Retorna o polinômio de grau m que melhor se aproxima dos pontos dados, segundo o método dos mínimos quadrados
        /// </summary>
        /// <param name="vtrx"></param>
        /// <param name="vtry"></param>
        /// <param name="grauPolinomio"></param>
        /// <param name="erm"></param>
        /// <returns></returns>
        public static VectorR AjustePolinomial(double[] vtrx, double[] vtry, int grauPolinomio, out double erm)
        {
            // A degree-m polynomial has m+1 coefficients; c[k] multiplies x^k, so c[0] is the
            // constant term.
            int n = grauPolinomio + 1;
            MatrixR A = new MatrixR(n, n);
            VectorR b = new VectorR(n);
            int NTotalPontos = vtrx.Length;
            int i;
            for (int k = 0; k < n; k++)
            {
                b[k] = 0.0;
                // b[k] is the sum of x^k*y. Math.Pow(0, 0) is 1, so points at x = 0 still count in
                // the constant row.
                for (i = 0; i < NTotalPontos; i++) b[k] = b[k] + System.Math.Pow(vtrx[i], (double) k) * vtry[i];
            }

            // A[l,j] is the sum of x^(l+j), the normal-equation matrix for the monomial basis. For
            // degree 1 and the points (0,1), (1,3), (2,5) this is [[3,3],[3,5]] with b = [9,13],
            // giving c = [1,2].
            for (int l = 0; l < n; l++)
            {
                for (int j = 0; j < n; j++)
                {
                    A[l, j] = 0.0;
                    for (i = 0; i < NTotalPontos; i++)
                        A[l, j] = A[l, j] + System.Math.Pow(vtrx[i], (double) (l + j));
                }
            }

            LinearSystem linearSystem = new LinearSystem();
            VectorR c = linearSystem.GaussJordan(A, b);

            // The fitted polynomial is evaluated at every input x and compared with the observed y
            // to produce erm, which is returned through the out parameter alongside the
            // coefficients.
            double[] y_calculado = CMatematica.CalculaPolinomio(vtrx, c);

            erm = CEstatistica.ErroRelativoMedio(y_calculado, vtry);

            return c;
        }


        /// <summary>
        /// inclinação da reta com base na colecão de pontons
        /// </summary>
        /// <param name="colecaoPtr2d"></param>
        /// <returns></returns>
        public static double InclinacaoLinear(DataPointCollection colecaoPtr2d)
        {
            return ToCPointCollection(colecaoPtr2d).InclinacaoLinear();
        }

        /// <summary>
        /// inclinação da reta com base nos vetores de pontos
        /// </summary>
        /// <param name="vtrx"></param>
        /// <param name="vtry"></param>
        /// <returns></returns>
        public static double InclinacaoLinear(double[] vtrx, double[] vtry)
        {
            // The array overloads pair vtrx[i] with vtry[i] through
            // CPointCollection.ToCPointCollection and then use that collection's least-squares
            // methods.
            return CPointCollection.ToCPointCollection(vtrx, vtry).InclinacaoLinear();
        }

        public static double IntercepcaoLinear(DataPointCollection colecaoPtr2d)
        {
            return ToCPointCollection(colecaoPtr2d).IntercepcaoLinear();
        }

        public static double IntercepcaoLinear(double[] vtrx, double[] vtry)
        {
            return CPointCollection.ToCPointCollection(vtrx, vtry).IntercepcaoLinear();
        }

        public static double CorrelacaoLinear(double[] vtrx, double[] vtry)
        {
            return CPointCollection.ToCPointCollection(vtrx, vtry).CorrelacaoLinear();
        }

        /// <summary>
        /// These three share the fdToR_EnumTipoGraficoCPointCollection shape, which lets them be
        /// passed as the fd delegate to ToPoint3D; the collection computes each statistic according
        /// to enumTipoGrafico.
        /// </summary>
        public static double Inclinacao(EnumTipoGrafico enumTipoGrafico, CPointCollection colecaoPtr2d)
        {
            return colecaoPtr2d.Inclinacao(enumTipoGrafico);
        }

        public static double Intercepcao(EnumTipoGrafico enumTipoGrafico, CPointCollection colecaoPtr2d)
        {
            return colecaoPtr2d.Intercepcao(enumTipoGrafico);
        }

        public static double Correlacao(EnumTipoGrafico enumTipoGrafico, CPointCollection colecaoPtr2d)
        {
            return colecaoPtr2d.Correlacao(enumTipoGrafico);
        }

        /// <summary>
        /// Determina a equação de uma reta ( y = ax + b) conforme dois pontos (x1,y1) e (x2,y2)
        /// </summary>
        /// <param name="ptr1"></param>
        /// <param name="ptr2"></param>
        /// <returns></returns>
        public static System.Drawing.PointF CoefAngularLinear(System.Drawing.PointF ptr1, System.Drawing.PointF ptr2)
        {
            double doubTempCoefAngular = CoefAngular(ptr1, ptr2);
            double doubTempCoefLinear = CoefLinear(ptr1, ptr2);
            // Returns (a, b) of y = a*x + b, narrowed to float; for example (1,2) and (3,6) give
            // (2, 0). When both points share an X, the slope is NaN and a default PointF (0, 0) is
            // returned instead.
            return !double.IsNaN(doubTempCoefAngular)
                           ? new System.Drawing.PointF((float) doubTempCoefAngular, (float) doubTempCoefLinear)
                           : new System.Drawing.PointF();
        }

        /// <summary>
        /// Coeficientes angular e linear (PointF(a, b)) da reta de mínimos quadrados da série de pontos.
        /// </summary>
        public static System.Drawing.PointF CoefAngularLinear(System.Windows.Media.PointCollection colecaoPtr2d)
        {
            // Fits the whole series by least squares, with the slope in X and the intercept in Y
            // of the result.
            CPointCollection colecao = new CPointCollection(colecaoPtr2d);
            return new System.Drawing.PointF((float)colecao.InclinacaoLinear(), (float)colecao.IntercepcaoLinear());
        }


        /// <summary>
        /// A partir de um par de arrays (x;y) obtém uma array de valores retornados pela função linear de melhor ajuste
        /// que melhor se aproxima desses valores
        /// </summary>
        /// <param name="vtrx"></param>
        /// <param name="vtry"></param>
        /// <returns></returns>
        public static double[] AjusteReta(double[] vtrx, double[] vtry)
        {
            CPointCollection cPointCollection = CPointCollection.ToCPointCollection(vtrx, vtry);
            double doubleTempInclinacaoLinear = cPointCollection.InclinacaoLinear();
            double doubleTempIntercepcaoLinear = cPointCollection.IntercepcaoLinear();
            double doubleTempCorrelacaoLinear = cPointCollection.CorrelacaoLinear();
            double doubleTempDesvioPadraoMediaLinear = cPointCollection.DesvioPadraoMediaLinear();

            // The order is intercept, slope, correlation, then DesvioPadraoMediaLinear, so index 0
            // is b and index 1 is a, the reverse of the (a, b) order of CoefAngularLinear.
            return new[] { doubleTempIntercepcaoLinear, doubleTempInclinacaoLinear, doubleTempCorrelacaoLinear, doubleTempDesvioPadraoMediaLinear };
        }

        /// <summary>
        /// obtém a inclinação da reta passando por dois pontos
        /// </summary>
        /// <param name="ptr1"></param>
        /// <param name="ptr2"></param>
        /// <returns></returns>
        public static double CoefAngular(System.Drawing.PointF ptr1, System.Drawing.PointF ptr2)
        {
            double auxNum = ptr2.Y - ptr1.Y;
            double auxDen = ptr2.X - ptr1.X;
            // Slope dy/dx is computed in double from the float coordinates, so (1,2) and (3,6)
            // give 4/2 = 2. Equal X values yield NaN rather than an infinity.
            return auxDen == 0.0 ? double.NaN : auxNum/auxDen;
        }
        /// <summary>
        /// The Point overloads convert through CPointCollection.ToPointF first, so they work at
        /// float precision.
        /// </summary>
        public static double CoefAngular(Point pt1, Point pt2) => CoefAngular(CPointCollection.ToPointF(pt1), CPointCollection.ToPointF(pt2));

        public static double CoefLinear(System.Drawing.PointF pt1, System.Drawing.PointF pt2)
        {
            // The intercept is found as b = y2 - a*x2 from the second point, so (1,2) and (3,6)
            // give 6 - 2*3 = 0. A NaN slope makes the intercept NaN as well.
            double auxdoub = pt2.Y - CoefAngular(pt1, pt2)*pt2.X;
            return auxdoub;
        }

        public static double CoefLinear(Point pt1, Point pt2) => CoefLinear(CPointCollection.ToPointF(pt1), CPointCollection.ToPointF(pt2));
    }
}
