using System.Windows.Media;

namespace QualaLor
{
    /// <summary>
    /// The CPointCollection statistics called on WPF PointCollections, and a text file read as
    /// lines with a string receiver.
    /// </summary>
    public static class ExtensoesPointCollection
    {
        /// <summary>
        /// The statistic fdVetor of the X (bX) or Y values of each collection, combined by fdPar:
        /// with Maximo and Math.Max, the larger of the two maxima.
        /// </summary>
        public static double ParametroPosicao(this PointCollection colecaoPtr2d_1, PointCollection colecaoPtr2d_2, bool bX,
                                              fdToR_Array1DR fdVetor, DoubleFromTwoDoubles fdPar)
            => CPointCollection.ParametroPosicao(new CPointCollection(colecaoPtr2d_1), new CPointCollection(colecaoPtr2d_2), bX, fdVetor, fdPar);

        /// <summary>
        /// The X (bX) or Y values.
        /// </summary>
        public static double[] ToArray1DR(this PointCollection colecaoPtr2d, bool bX) => CConverte.ToArray1DR(colecaoPtr2d, bX);

        /// <summary>
        /// The lines of the text file strNomeArquivoTxt (CString.ToListString).
        /// </summary>
        public static CListString ToListString(this string strNomeArquivoTxt, string strSeparadorDecimal)
            => CString.ToListString(strNomeArquivoTxt, strSeparadorDecimal);
    }
}
