using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Point = System.Windows.Point;

namespace QualaLor
{
    /// <summary>
    /// Collection of 2D points (System.Windows.Point): series of a chart, histograms (X = level,
    /// Y = count) and pairs of table columns, with the conversions and the statistics done on them.
    /// The statistics that take a bool read X when it is true and Y when it is false.
    /// </summary>
    public class CPointCollection : List<Point>
    {
        public CPointCollection() { }

        public CPointCollection(IEnumerable<Point> pontos) : base(pontos) { }

        public CPointCollection(int capacidade) : base(capacidade) { }

        /// <summary>
        /// Adds the point (x, y).
        /// </summary>
        public void Add(double x, double y) => Add(new Point(x, y));

        #region Criação e conversões para CPointCollection
        public static CPointCollection[] CriaInicializaArray1D_CPointCollection(int n)
        {
            CPointCollection[] vt = new CPointCollection[n];
            for (int i = 0; i < n; i++) vt[i] = new CPointCollection();
            return vt;
        }

        public static CPointCollection[,] CriaInicializaArray2D_CPointCollection(int n1, int n2)
        {
            CPointCollection[,] mt = new CPointCollection[n1, n2];
            for (int i = 0; i < n1; i++)
                for (int j = 0; j < n2; j++)
                    mt[i, j] = new CPointCollection();
            return mt;
        }

        public static CPointCollection ToCPointCollection(IEnumerable<Point> pontos) => new CPointCollection(pontos);

        public static CPointCollection ToCPointCollection(IEnumerable<System.Drawing.Point> pontos)
            => new CPointCollection(pontos.Select(p => new Point(p.X, p.Y)));

        /// <summary>
        /// Pairs vtrx[i] with vtry[i]; the shorter array sets the count.
        /// </summary>
        public static CPointCollection ToCPointCollection(IEnumerable<double> vtrx, IEnumerable<double> vtry)
            => new CPointCollection(vtrx.Zip(vtry, (x, y) => new Point(x, y)));

        /// <summary>
        /// Pairs two sequences of numbers of any numeric type (chart value sources).
        /// </summary>
        public static CPointCollection ToCPointCollection(IEnumerable vtx, IEnumerable vty)
            => ToCPointCollection(vtx.Cast<object>().Select(Convert.ToDouble), vty.Cast<object>().Select(Convert.ToDouble));

        /// <summary>
        /// Rows of a Planilha (CLinhaWF): X from cell 0 and Y from cell 1.
        /// </summary>
        public static CPointCollection ToCPointCollection(ArrayList listaLinhas) => ToCPointCollection(listaLinhas, 0, 1);

        /// <summary>
        /// Rows of a Planilha (CLinhaWF): X and Y from the given cells (0-based).
        /// </summary>
        public static CPointCollection ToCPointCollection(ArrayList listaLinhas, int nColunaX0, int nColunaY0)
        {
            CPointCollection colecao = new CPointCollection();
            foreach (object linha in listaLinhas)
            {
                CLinhaWF linhaWF = (CLinhaWF)linha;
                colecao.Add(new Point(CConverteMistas.ToDouble(linhaWF[nColunaX0]), CConverteMistas.ToDouble(linhaWF[nColunaY0])));
            }
            return colecao;
        }

        /// <summary>
        /// Rows of a ten-column table: X and Y from the given columns (0-based, so 0 is Str01).
        /// </summary>
        public static CPointCollection ToCPointCollection(IEnumerable<CLinha10> linhas, int nColunaX0, int nColunaY0)
        {
            CPointCollection colecao = new CPointCollection();
            foreach (CLinha10 linha in linhas)
                colecao.Add(new Point(CConverteMistas.ToDouble(Celula(linha, nColunaX0)), CConverteMistas.ToDouble(Celula(linha, nColunaY0))));
            return colecao;
        }

        private static string Celula(CLinha10 linha, int nColuna0)
        {
            switch (nColuna0)
            {
                case 0: return linha.Str01;
                case 1: return linha.Str02;
                case 2: return linha.Str03;
                case 3: return linha.Str04;
                case 4: return linha.Str05;
                case 5: return linha.Str06;
                case 6: return linha.Str07;
                case 7: return linha.Str08;
                case 8: return linha.Str09;
                case 9: return linha.Str10;
                default: throw new ArgumentOutOfRangeException(nameof(nColuna0), nColuna0, "CLinha10 tem as colunas 0 a 9!");
            }
        }

        /// <summary>
        /// Text lines, one point per line read by ToPointWPF(linha, cSeparador, bReduzEspacos);
        /// empty lines are skipped.
        /// </summary>
        public static CPointCollection ToCPointCollection(IEnumerable<string> linhas, char cSeparador, bool bReduzEspacos)
        {
            CPointCollection colecao = new CPointCollection();
            foreach (string linha in linhas)
                if (!string.IsNullOrWhiteSpace(linha))
                    colecao.Add(ToPointWPF(linha, cSeparador, bReduzEspacos));
            return colecao;
        }

        /// <summary>
        /// Pairs one coordinate of the first collection with one of the second, point by point
        /// (X when the flag is true, Y when false); the shorter collection sets the count.
        /// </summary>
        public static CPointCollection ToCPointCollection(CPointCollection colecaoX, bool bXDaPrimeira, CPointCollection colecaoY, bool bXDaSegunda)
            => ToCPointCollection(colecaoX.ToArray1DR(bXDaPrimeira), colecaoY.ToArray1DR(bXDaSegunda));

        /// <summary>
        /// One collection per key column of a sorted table: collection j holds (key, value j) for
        /// every row, so each column becomes a series over the keys.
        /// </summary>
        public static CPointCollection[] ToArrayCPointCollection(SortedList<double, List<double>> tabela)
        {
            int nColunas = tabela.Count == 0 ? 0 : tabela.Values[0].Count;
            CPointCollection[] vt = CriaInicializaArray1D_CPointCollection(nColunas);
            for (int i = 0; i < tabela.Count; i++)
                for (int j = 0; j < nColunas; j++)
                    vt[j].Add(new Point(tabela.Keys[i], tabela.Values[i][j]));
            return vt;
        }

        /// <summary>
        /// One collection per chart series, X from XValuesSource and Y from ValuesSource.
        /// </summary>
        public static CPointCollection[] ToArray1DCPointCollection(C1.WPF.C1Chart.XYDataSeries[] vtSeriesXY)
            => vtSeriesXY.Select(s => ToCPointCollection(s.XValuesSource, s.ValuesSource)).ToArray();

        /// <summary>
        /// Grey-level cumulative histogram of a bitmap file (see CBitmap.ContaAcumCT).
        /// </summary>
        public static CPointCollection ContaAcumCT(string strNomeCompletoArquivoBMP) => new CBitmap(strNomeCompletoArquivoBMP).ContaAcumCT();
        #endregion

        #region Conversões de pontos
        public static Point ToPointWPF(System.Drawing.PointF ptf) => new Point(ptf.X, ptf.Y);

        public static Point ToPointWPF(System.Drawing.Point pti) => new Point(pti.X, pti.Y);

        /// <summary>
        /// Two coordinates of a 3D point, chosen by their position: 1 is X, 2 is Y and 3 is Z.
        /// </summary>
        public static Point ToPointWPF(System.Windows.Media.Media3D.Point3D ptr3d, int nCoordenadaX1, int nCoordenadaY1)
        {
            double[] xyz = { ptr3d.X, ptr3d.Y, ptr3d.Z };
            return new Point(xyz[nCoordenadaX1 - 1], xyz[nCoordenadaY1 - 1]);
        }

        /// <summary>
        /// Two of the three text boxes of a FormaCLF (columns, rows, slices).
        /// </summary>
        public static Point ToPointWPF(FormaCLF fclf, EnumNomesDimensoesFantoma dimensaoX, EnumNomesDimensoesFantoma dimensaoY)
            => new Point(ValorDimensao(fclf, dimensaoX), ValorDimensao(fclf, dimensaoY));

        private static double ValorDimensao(FormaCLF fclf, EnumNomesDimensoesFantoma dimensao)
        {
            switch (dimensao)
            {
                case EnumNomesDimensoesFantoma.Colunas: return CConverteWF.ToDouble(fclf.textBoxColunas);
                case EnumNomesDimensoesFantoma.Linhas: return CConverteWF.ToDouble(fclf.textBoxLinhas);
                default: return CConverteWF.ToDouble(fclf.textBoxFatias);
            }
        }

        /// <summary>
        /// X and Y are the first two values of the line split at cSeparador. With bReduzEspacos
        /// runs of spaces count as one, for files with aligned columns.
        /// </summary>
        public static Point ToPointWPF(string strLinha, char cSeparador, bool bReduzEspacos)
        {
            string str = bReduzEspacos ? CStringMistas.StrComApenasUmEspaco(strLinha) : strLinha;
            string[] partes = str.Trim().Split(new[] { cSeparador }, StringSplitOptions.RemoveEmptyEntries);
            return new Point(CConverteMistas.ToDouble(partes[0]), CConverteMistas.ToDouble(partes[1]));
        }

        /// <summary>
        /// X given, Y typed in a text box (WPF).
        /// </summary>
        public static Point ToPointWPF(double x, System.Windows.Controls.TextBox textBoxY) => new Point(x, CConverteMistas.ToDouble(textBoxY.Text));

        /// <summary>
        /// X and Y typed in two text boxes (WPF).
        /// </summary>
        public static Point ToPointWPF(System.Windows.Controls.TextBox textBoxX, System.Windows.Controls.TextBox textBoxY)
            => new Point(CConverteMistas.ToDouble(textBoxX.Text), CConverteMistas.ToDouble(textBoxY.Text));

        public static Point[] ToArrayPointWPF(IEnumerable<string> linhasXY, char cSeparador)
            => linhasXY.Where(l => !string.IsNullOrWhiteSpace(l)).Select(l => ToPointWPF(l, cSeparador, false)).ToArray();

        public static System.Drawing.PointF ToPointF(Point ptr) => new System.Drawing.PointF((float)ptr.X, (float)ptr.Y);

        /// <summary>
        /// Coordinates truncated to integers.
        /// </summary>
        public static System.Drawing.Point ToPointWF(Point ptr) => new System.Drawing.Point((int)ptr.X, (int)ptr.Y);

        /// <summary>
        /// X as the width and Y as the height, truncated to integers.
        /// </summary>
        public static System.Drawing.Size ToSizeWF(Point ptr) => new System.Drawing.Size((int)ptr.X, (int)ptr.Y);

        /// <summary>
        /// Width and height of an image file.
        /// </summary>
        public static System.Drawing.Size ToSizeWF_BMP(string strNomeCompletoArquivoBMP)
        {
            using (System.Drawing.Image img = System.Drawing.Image.FromFile(strNomeCompletoArquivoBMP))
                return img.Size;
        }
        #endregion

        #region Vetores e tabelas
        /// <summary>
        /// The points as text: X and Y joined by cSeparadorXY, points joined by cSeparadorPontos.
        /// </summary>
        public string ToString(char cSeparadorXY, char cSeparadorPontos)
            => string.Join(cSeparadorPontos.ToString(), this.Select(p => p.X.ToString() + cSeparadorXY + p.Y.ToString()));

        public double[] ToArray1DR(bool bX) => this.Select(p => bX ? p.X : p.Y).ToArray();

        /// <summary>
        /// Applies a function of a vector (a sum, a mean, ...) to the X or Y values.
        /// </summary>
        public double ToDouble(bool bX, fdToR_Array1DR fd) => fd(ToArray1DR(bX));

        /// <summary>
        /// One table row (CLinhaWF) per point, X and Y written with the formats of szs2dFormatosXY
        /// (STRColunas for X, STRLinhas for Y).
        /// </summary>
        public ArrayList ToArrayList(CSzs2D szs2dFormatosXY)
        {
            ArrayList lista = new ArrayList(Count);
            foreach (Point p in this)
                lista.Add(new CLinhaWF(p.X.ToString(szs2dFormatosXY.STRColunas), p.Y.ToString(szs2dFormatosXY.STRLinhas)));
            return lista;
        }

        /// <summary>
        /// Two integer series for a category chart: the X values named by STRColunas and the Y
        /// values named by STRLinhas (values truncated).
        /// </summary>
        public CDadosChartAreas[] ObtemDadosAreas(CSzs2D szs2dNomesSeries)
        {
            return new[]
            {
                new CDadosChartAreas(szs2dNomesSeries.STRColunas, this.Select(p => (int)p.X).ToArray()),
                new CDadosChartAreas(szs2dNomesSeries.STRLinhas, this.Select(p => (int)p.Y).ToArray())
            };
        }
        #endregion

        #region Máximos e mínimos
        public double Maximo(bool bX) => ToArray1DR(bX).Max();

        public double Minimo(bool bX) => ToArray1DR(bX).Min();

        /// <summary>
        /// With bSomentePositivos the smallest value above zero, which a logarithmic axis can
        /// show; when no value is positive, the plain minimum.
        /// </summary>
        public double Minimo(bool bX, bool bSomentePositivos)
        {
            double[] vt = ToArray1DR(bX);
            if (bSomentePositivos && vt.Any(v => v > 0)) return vt.Where(v => v > 0).Min();
            return vt.Min();
        }

        public static double Maximo(CPointCollection colecao1, CPointCollection colecao2, bool bX) => Maximo(new[] { colecao1, colecao2 }, bX);

        public static double Maximo(CPointCollection colecao1, CPointCollection colecao2, CPointCollection colecao3, bool bX) => Maximo(new[] { colecao1, colecao2, colecao3 }, bX);

        public static double Maximo(IEnumerable<CPointCollection> colecoes, bool bX) => colecoes.Max(c => c.Maximo(bX));

        public static double Minimo(CPointCollection colecao1, CPointCollection colecao2, bool bX, bool bSomentePositivos) => Minimo(new[] { colecao1, colecao2 }, bX, bSomentePositivos);

        public static double Minimo(CPointCollection colecao1, CPointCollection colecao2, CPointCollection colecao3, bool bX, bool bSomentePositivos) => Minimo(new[] { colecao1, colecao2, colecao3 }, bX, bSomentePositivos);

        public static double Minimo(IEnumerable<CPointCollection> colecoes, bool bX, bool bSomentePositivos = false)
        {
            CPointCollection todos = new CPointCollection(colecoes.SelectMany(c => c));
            return todos.Minimo(bX, bSomentePositivos);
        }

        /// <summary>
        /// The first point with the largest X (bX) or Y.
        /// </summary>
        public Point PontoMaximo(bool bX)
        {
            double max = Maximo(bX);
            return this.First(p => (bX ? p.X : p.Y) == max);
        }

        /// <summary>
        /// The first point with the smallest X (bX) or Y.
        /// </summary>
        public Point PontoMinimo(bool bX)
        {
            double min = Minimo(bX);
            return this.First(p => (bX ? p.X : p.Y) == min);
        }

        /// <summary>
        /// The n points with the largest X (bX) or Y, from the largest down; all of them when
        /// there are fewer than n.
        /// </summary>
        public CPointCollection PontosMaximos(int n, bool bX)
            => new CPointCollection(this.OrderByDescending(p => bX ? p.X : p.Y).Take(n));

        /// <summary>
        /// A statistic (fd) of the X (bX) or Y values.
        /// </summary>
        public double ParametroPosicao(bool bX, fdToR_Array1DR fd) => fd(ToArray1DR(bX));

        /// <summary>
        /// The X values folded by fd and the Y values folded by fd: with Math.Min, the smallest X
        /// and the smallest Y.
        /// </summary>
        public Point ParametroPosicao(DoubleFromTwoDoubles fd)
            => new Point(ToArray1DR(true).Aggregate((a, b) => fd(a, b)), ToArray1DR(false).Aggregate((a, b) => fd(a, b)));

        /// <summary>
        /// The statistic fdVetor of each collection, combined by fdPar: for example the larger of
        /// the two maxima.
        /// </summary>
        public static double ParametroPosicao(CPointCollection colecao1, CPointCollection colecao2, bool bX, fdToR_Array1DR fdVetor, DoubleFromTwoDoubles fdPar)
            => fdPar(colecao1.ParametroPosicao(bX, fdVetor), colecao2.ParametroPosicao(bX, fdVetor));

        /// <summary>
        /// Upper limit and interval of an axis (see CGraficos.LimiteSuperiorIntervalo).
        /// </summary>
        public static Point LimiteSuperiorIntervalo(double limSuperiorAtual, double intervaloAtual, Point ptr2dNIntvInferiorSuperior)
            => CGraficos.LimiteSuperiorIntervalo(limSuperiorAtual, intervaloAtual, ptr2dNIntvInferiorSuperior);
        #endregion

        #region Ordenação e normalização
        /// <summary>
        /// A copy sorted by X (bX) or Y, ascending; null when the collection is empty.
        /// </summary>
        public CPointCollection Sort(bool bX)
        {
            if (Count == 0) return null;
            return new CPointCollection(this.OrderBy(p => bX ? p.X : p.Y));
        }

        /// <summary>
        /// A copy with Y scaled so that the largest Y becomes valorMaximo; Ymax is the largest Y
        /// before scaling. A collection whose largest Y is 0 is copied unchanged.
        /// </summary>
        public CPointCollection NormalizaY(double valorMaximo, out double Ymax)
        {
            Ymax = Maximo(false);
            double fator = Ymax == 0 ? 1.0 : valorMaximo / Ymax;
            return new CPointCollection(this.Select(p => new Point(p.X, p.Y * fator)));
        }

        /// <summary>
        /// From (energy, intensity) sorted by energy to (energy, cumulative distribution): Y is
        /// the sum of the intensities up to that point divided by the total, so the last Y is 1.
        /// </summary>
        public CPointCollection ObtemColecaoPtr2D_EnergiaFda()
        {
            double total = this.Sum(p => p.Y);
            double acumulado = 0;
            CPointCollection fda = new CPointCollection();
            foreach (Point p in this)
            {
                acumulado += p.Y;
                fda.Add(new Point(p.X, acumulado / total));
            }
            return fda;
        }
        #endregion

        #region Estatística
        /// <summary>
        /// Sum of X·Y over the points: for a histogram (X = size, Y = frequency) the weighted
        /// total of the sizes.
        /// </summary>
        public double Convolucao() => this.Sum(p => p.X * p.Y);

        /// <summary>
        /// Mean of the X values and mean of the Y values.
        /// </summary>
        public Point MediaXY() => new Point(CEstatistica.Media(ToArray1DR(true)), CEstatistica.Media(ToArray1DR(false)));

        /// <summary>
        /// Least-squares slope of y = a·x + b.
        /// </summary>
        public double InclinacaoLinear()
        {
            double mx = ToArray1DR(true).Average(), my = ToArray1DR(false).Average();
            double sxy = this.Sum(p => (p.X - mx) * (p.Y - my));
            double sxx = this.Sum(p => (p.X - mx) * (p.X - mx));
            return sxy / sxx;
        }

        /// <summary>
        /// Least-squares intercept of y = a·x + b.
        /// </summary>
        public double IntercepcaoLinear()
        {
            double mx = ToArray1DR(true).Average(), my = ToArray1DR(false).Average();
            return my - InclinacaoLinear() * mx;
        }

        /// <summary>
        /// Pearson's linear correlation coefficient of X and Y.
        /// </summary>
        public double CorrelacaoLinear()
        {
            double mx = ToArray1DR(true).Average(), my = ToArray1DR(false).Average();
            double sxy = this.Sum(p => (p.X - mx) * (p.Y - my));
            double sxx = this.Sum(p => (p.X - mx) * (p.X - mx));
            double syy = this.Sum(p => (p.Y - my) * (p.Y - my));
            return sxy / Math.Sqrt(sxx * syy);
        }

        /// <summary>
        /// Standard error of the regression y = a·x + b: sqrt(Σ residual² / (n − 2)).
        /// </summary>
        public double DesvioPadraoMediaLinear()
        {
            double a = InclinacaoLinear(), b = IntercepcaoLinear();
            double soma = this.Sum(p => Math.Pow(p.Y - (a * p.X + b), 2.0));
            return Math.Sqrt(soma / (Count - 2));
        }

        /// <summary>
        /// The points in the scale of the chart type: MonologY takes ln Y, MonologX ln X and Dilog
        /// both; the other types keep the values. Points whose logarithm is undefined are left out.
        /// </summary>
        private CPointCollection NaEscala(EnumTipoGrafico enumTipoGrafico)
        {
            bool bLogX = enumTipoGrafico == EnumTipoGrafico.MonologX || enumTipoGrafico == EnumTipoGrafico.Dilog;
            bool bLogY = enumTipoGrafico == EnumTipoGrafico.MonologY || enumTipoGrafico == EnumTipoGrafico.Dilog;
            return new CPointCollection(this.Where(p => (!bLogX || p.X > 0) && (!bLogY || p.Y > 0))
                                            .Select(p => new Point(bLogX ? Math.Log(p.X) : p.X, bLogY ? Math.Log(p.Y) : p.Y)));
        }

        /// <summary>
        /// Slope of the straight line fitted in the scale of the chart type (see NaEscala).
        /// </summary>
        public double Inclinacao(EnumTipoGrafico enumTipoGrafico) => NaEscala(enumTipoGrafico).InclinacaoLinear();

        /// <summary>
        /// Intercept of the straight line fitted in the scale of the chart type (see NaEscala); for
        /// MonologY and Dilog e to that intercept, the prefactor a of y = a·e^(bx) or y = a·x^b.
        /// </summary>
        public double Intercepcao(EnumTipoGrafico enumTipoGrafico)
        {
            double intercepcao = NaEscala(enumTipoGrafico).IntercepcaoLinear();
            return enumTipoGrafico == EnumTipoGrafico.MonologY || enumTipoGrafico == EnumTipoGrafico.Dilog ? Math.Exp(intercepcao) : intercepcao;
        }

        /// <summary>
        /// Linear correlation in the scale of the chart type (see NaEscala).
        /// </summary>
        public double Correlacao(EnumTipoGrafico enumTipoGrafico) => NaEscala(enumTipoGrafico).CorrelacaoLinear();

        /// <summary>
        /// From a cluster-size histogram (X = size, Y = frequency), the cumulative distribution
        /// of the sizes in ascending order: X = size, Y = frequency summed up to that size over the
        /// total, ending at 1 (the table the synthetic-phantom generators invert to draw sizes).
        /// </summary>
        public CPointCollection ColecaoPtr2d_Id_AcumFrequenciaVoxels()
        {
            CPointCollection saida = new CPointCollection(Count);
            double total = this.Sum(p => p.Y), acumulado = 0;
            foreach (Point p in this.OrderBy(p => p.X))
            {
                acumulado += p.Y;
                saida.Add(new Point(p.X, total > 0 ? acumulado / total : 0));
            }
            return saida;
        }

        /// <summary>
        /// Slope (X), intercept (Y) and correlation (Z) of the straight line fitted in the scale
        /// of the chart type, in the order of CRegressaoLinear.ToCPoint3DCollection_ColunasABR.
        /// </summary>
        public System.Windows.Media.Media3D.Point3D ToPoint3D_ABR(EnumTipoGrafico enumTipoGrafico)
            => new System.Windows.Media.Media3D.Point3D(Inclinacao(enumTipoGrafico), Intercepcao(enumTipoGrafico), Correlacao(enumTipoGrafico));

        /// <summary>
        /// Axis increments for a chart of the points, as CChartWF reads them: X and Y are the main
        /// increments of the X and Y axes, Z and W the secondary ones. The range of each axis is
        /// split into nPrincipais main steps and each main step into nSecundarios secondary steps.
        /// </summary>
        public System.Windows.Media.Media3D.Point4D Ptr4dIncrementosPrincipaisSecundarios(int nPrincipais, int nSecundarios)
            => Ptr4dIncrementosPrincipaisSecundarios(nPrincipais, nSecundarios, nPrincipais, nSecundarios);

        /// <summary>
        /// As Ptr4dIncrementosPrincipaisSecundarios(nPrincipais, nSecundarios), with its own
        /// numbers of steps for each axis. An axis whose values are all equal uses the size of
        /// that value (or 1 when it is 0) as its range.
        /// </summary>
        public System.Windows.Media.Media3D.Point4D Ptr4dIncrementosPrincipaisSecundarios(int nPrincipaisX, int nSecundariosX, int nPrincipaisY, int nSecundariosY)
        {
            double incrementoX = Amplitude(true) / nPrincipaisX;
            double incrementoY = Amplitude(false) / nPrincipaisY;
            return new System.Windows.Media.Media3D.Point4D(incrementoX, incrementoY, incrementoX / nSecundariosX, incrementoY / nSecundariosY);
        }

        private double Amplitude(bool bX)
        {
            double amplitude = Maximo(bX) - Minimo(bX);
            if (amplitude == 0) amplitude = Math.Abs(Maximo(bX));
            return amplitude == 0 ? 1.0 : amplitude;
        }
        #endregion
    }
}
