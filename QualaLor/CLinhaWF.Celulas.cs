using System.Windows.Media.Media3D;

namespace QualaLor
{
    public partial class CLinhaWF
    {
        /// <summary>
        /// The row's cells as strings (the same array as Cells).
        /// </summary>
        public string[] STRS { get { return Cells; } set { Cells = value; } }
        public static Point3D ObtemPoint3DdeCLinhaWF(CLinhaWF linha, int NCX0, int NCY0, int NCZ0) => linha.ObtemPoint3DdeCLinhaWF(NCX0, NCY0, NCZ0);
    }
}
