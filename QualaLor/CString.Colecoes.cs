using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using System.Windows.Media.Media3D;

namespace QualaLor
{
    public partial class CString
    {
        /// <summary>
        /// The points separated by cSeparadorPontos, each written as its coordinates separated by
        /// cSeparadorCoordenadas (as ToString(Point3D, char)): "1;2 3;4" for (1,2), (3,4) with ' '
        /// and ';'.
        /// </summary>
        public static string ToString(PointCollection colecaoPtr2d, char cSeparadorPontos, char cSeparadorCoordenadas)
            => string.Join(cSeparadorPontos.ToString(), colecaoPtr2d.Select(p => p.X.ToString() + cSeparadorCoordenadas + p.Y.ToString()));

        public static string ToString(Point3DCollection colecaoPtr3d, char cSeparadorPontos, char cSeparadorCoordenadas)
            => string.Join(cSeparadorPontos.ToString(), colecaoPtr3d.Select(p => ToString(p, cSeparadorCoordenadas)));

        /// <summary>
        /// ToString(CListString, int) and ToString(CListString, string) for a List&lt;string&gt;.
        /// </summary>
        public static string ToString(List<string> listStrNumericasEntrada, int linha0)
            => ToString(CListString.ToCListString(listStrNumericasEntrada), linha0);

        public static string ToString(List<string> listStrEntrada, string strFimDeLinha)
            => ToString(CListString.ToCListString(listStrEntrada), strFimDeLinha);
    }
}
