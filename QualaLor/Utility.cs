using System.Windows.Media.Media3D;

namespace QualaLor
{
    public static class Utility
    {
        /// <summary>
        /// Leva o ponto da caixa [xmin, xmax] x [ymin, ymax] x [zmin, zmax] para o cubo [-1, 1] em
        /// cada eixo (por exemplo, x = xmin dá -1 e x = xmax dá 1). Pontos fora da caixa saem fora
        /// do cubo; um intervalo de largura zero dá infinito ou NaN nesse eixo.
        /// </summary>
        public static Point3D GetNormalize(Point3D pt, double xmin, double xmax, double ymin, double ymax, double zmin, double zmax)
        {
            pt.X = -1 + 2 * (pt.X - xmin) / (xmax - xmin);
            pt.Y = -1 + 2 * (pt.Y - ymin) / (ymax - ymin);
            pt.Z = -1 + 2 * (pt.Z - zmin) / (zmax - zmin);
            return pt;
        }
    }
}
