/*
 * Adapts WPF point collections and List<string> arguments to the project's CPointCollection,
 * CListString and plain-array forms, then forwards to the overloads that take those forms. The
 * estimator and deviation overloads pull one coordinate of every point into a double array and
 * apply the caller's function to it. Their array forms call the single-collection form once per
 * collection and keep the input order. The random-generator test wrappers call the CListString
 * overloads and return the list those fill through a List<string> out parameter.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using System.Windows.Media.Media3D;

namespace QualaLor
{
    /// <summary>
    /// The statistics and random-number tests with the WPF collections and List&lt;string&gt; that
    /// BABY passes, delegating to the CPointCollection / CPoint3DCollection / CListString forms.
    /// </summary>
    public partial class CEstatistica
    {
        /// <summary>
        /// A statistic (fd, e.g. Maximo) of the X (bX) or Y values of the collection, as
        /// CPointCollection.ParametroPosicao.
        /// </summary>
        public static double ParametroPosicao(PointCollection colecaoPtr2d, bool bX, fdToR_Array1DR fd)
            => new CPointCollection(colecaoPtr2d).ParametroPosicao(bX, fd);
        /// <summary>
        /// The smallest X (bX) or Y of all the collections, negative values and zero included.
        /// </summary>
        public static double Minimo(PointCollection[] vtColecoes, bool bX) => Minimo(vtColecoes, bX, false);

        #region Estimadores de coleções
        /// <summary>
        /// funcaoEstimador of the X (1), Y (2) or Z (other) values, as Estimador(Point3D[], …).
        /// </summary>
        public static double Estimador(Point3DCollection colecaoPtr3d, int iFlagX1Y2Z3, fdToR_Array1DR funcaoEstimador)
            => Estimador(colecaoPtr3d.ToArray(), iFlagX1Y2Z3, funcaoEstimador);
        /// <summary>
        /// Mirrors Estimador, but passes the points to Desvio(Point3D[], …) with the deviation
        /// function, using the same coordinate flag.
        /// </summary>
        public static double Desvio(Point3DCollection colecaoPtr3d, int iFlagX1Y2Z3, fdToR_Array1DR funcaoDesvio)
            => Desvio(colecaoPtr3d.ToArray(), iFlagX1Y2Z3, funcaoDesvio);
        /// <summary>
        /// One value per collection.
        /// </summary>
        public static double[] Estimador(Point3DCollection[] vtColecoesPtr3d, int iFlagX1Y2Z3, fdToR_Array1DR funcaoEstimador)
            => vtColecoesPtr3d.Select(c => Estimador(c, iFlagX1Y2Z3, funcaoEstimador)).ToArray();
        /// <summary>
        /// Gives one deviation per collection, in input order; an empty array gives an empty
        /// result.
        /// </summary>
        public static double[] Desvio(Point3DCollection[] vtColecoesPtr3d, int iFlagX1Y2Z3, fdToR_Array1DR funcaoDesvio)
            => vtColecoesPtr3d.Select(c => Desvio(c, iFlagX1Y2Z3, funcaoDesvio)).ToArray();
        /// <summary>
        /// funcaoEstimador of the X (bX) or Y values.
        /// </summary>
        public static double Estimador(PointCollection colecaoPtr2d, bool bX, fdToR_Array1DR funcaoEstimador)
            => funcaoEstimador(CConverte.ToArray1DR(colecaoPtr2d, bX));
        /// <summary>
        /// Applies funcaoDesvio to the X values when bX is true and to the Y values otherwise, as
        /// extracted by CConverte.ToArray1DR.
        /// </summary>
        public static double Desvio(PointCollection colecaoPtr2d, bool bX, fdToR_Array1DR funcaoDesvio)
            => funcaoDesvio(CConverte.ToArray1DR(colecaoPtr2d, bX));
        /// <summary>
        /// Element i of the result is the estimator of vtColecoesPtr2d[i], so results line up with
        /// the input collections.
        /// </summary>
        public static double[] Estimador(PointCollection[] vtColecoesPtr2d, bool bX, fdToR_Array1DR funcaoEstimador)
            => vtColecoesPtr2d.Select(c => Estimador(c, bX, funcaoEstimador)).ToArray();
        /// <summary>
        /// Same mapping as the Estimador array form, with the deviation function.
        /// </summary>
        public static double[] Desvio(PointCollection[] vtColecoesPtr2d, bool bX, fdToR_Array1DR funcaoDesvio)
            => vtColecoesPtr2d.Select(c => Desvio(c, bX, funcaoDesvio)).ToArray();
        #endregion

        #region Testes dos GNAs com a lista de amostras em List<string>
        /// <summary>
        /// Wrapper around the CListString overload; only the type of the sample list differs.
        /// </summary>
        public static uint TestePeriodo(uint NAmostrasDesejado, int flagGNA, string strSeparador, string strNomeCompletoArquivoResultados, out List<string> listStrAmostrasUintDouble)
        {
            // The CListString overload runs the test and fills listStr; this wrapper only passes
            // its result through.
            uint r = TestePeriodo(NAmostrasDesejado, flagGNA, strSeparador, strNomeCompletoArquivoResultados, out CListString listStr);
            // The filled CListString is handed back through the List<string> out parameter.
            listStrAmostrasUintDouble = listStr;
            return r;
        }
        /// <summary>
        /// Variant that takes the generator settings as a Point3D (ptr3dACM) rather than a flag,
        /// and writes no separator.
        /// </summary>
        public static uint TestePeriodo(uint NAmostrasDesejado, Point3D ptr3dACM, string strNomeCompletoArquivoResultados, out List<string> listStrAmostrasUintDouble)
        {
            uint r = TestePeriodo(NAmostrasDesejado, ptr3dACM, strNomeCompletoArquivoResultados, out CListString listStr);
            listStrAmostrasUintDouble = listStr;
            return r;
        }
        /// <summary>
        /// Returns one result per generator, in the array from the CListString overload, while all
        /// samples come back in the single list.
        /// </summary>
        public static uint[] TestePeriodo4GNAs(uint NAmostrasDesejado, Point3D ptr3dACM, string strSeparador, string strNomeCompletoArquivoResultados, out List<string> listStrAmostrasUintDouble)
        {
            uint[] r = TestePeriodo4GNAs(NAmostrasDesejado, ptr3dACM, strSeparador, strNomeCompletoArquivoResultados, out CListString listStr);
            listStrAmostrasUintDouble = listStr;
            return r;
        }
        /// <summary>
        /// Correlation test wrapper; listStrAmostrasXY receives the X/Y sample pairs that the
        /// CListString overload produces.
        /// </summary>
        public static double TesteCorrelacao(uint NAmostrasDesejado, int flagGNA, string strNomeCompletoArquivoResultados, out List<string> listStrAmostrasXY)
        {
            double r = TesteCorrelacao(NAmostrasDesejado, flagGNA, strNomeCompletoArquivoResultados, out CListString listStr);
            listStrAmostrasXY = listStr;
            return r;
        }
        /// <summary>
        /// Same as the flag form, with the generator given by ptr3dACM.
        /// </summary>
        public static double TesteCorrelacao(uint NAmostrasDesejado, Point3D ptr3dACM, string strNomeCompletoArquivoResultados, out List<string> listStrAmostrasXY)
        {
            double r = TesteCorrelacao(NAmostrasDesejado, ptr3dACM, strNomeCompletoArquivoResultados, out CListString listStr);
            listStrAmostrasXY = listStr;
            return r;
        }
        /// <summary>
        /// One correlation value per generator, as returned by the CListString overload.
        /// </summary>
        public static double[] TesteCorrelacao4GNAs(uint NAmostrasDesejado, Point3D ptr3dACM, string strNomeCompletoArquivoResultados, out List<string> listStrAmostrasXY)
        {
            double[] r = TesteCorrelacao4GNAs(NAmostrasDesejado, ptr3dACM, strNomeCompletoArquivoResultados, out CListString listStr);
            listStrAmostrasXY = listStr;
            return r;
        }
        #endregion

        #region Qui-quadrado
        /// <summary>
        /// Wraps the points and converts the chi-square table with CListString.ToCListString before
        /// delegating; strSeparadorDecimal is passed through unchanged.
        /// </summary>
        public static double[] PercentualNaoRejeicaoHNula(PointCollection colecaoPtr2dNAmostrasChiQuadrado, uint GrausDeLiberdade, string strSeparadorDecimal, List<string> listStrTabelaChiQuadrado)
            => PercentualNaoRejeicaoHNula(new CPointCollection(colecaoPtr2dNAmostrasChiQuadrado), GrausDeLiberdade, strSeparadorDecimal, CListString.ToCListString(listStrTabelaChiQuadrado));
        /// <summary>
        /// Converts each collection to a CPointCollection and gives one Point4D result per
        /// collection.
        /// </summary>
        public static Point4D[] PercentualNaoRejeicaoHNula(PointCollection[] vtColecoesPtr2dNAmostrasChiQuadrado, uint GrausDeLiberdade, string strSeparadorDecimal, List<string> listStrTabelaChiQuadrado)
            => PercentualNaoRejeicaoHNula(vtColecoesPtr2dNAmostrasChiQuadrado.Select(c => new CPointCollection(c)).ToArray(), GrausDeLiberdade, strSeparadorDecimal, CListString.ToCListString(listStrTabelaChiQuadrado));
        #endregion
    }
}
