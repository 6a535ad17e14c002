using System;
using System.Windows.Media.Media3D;

namespace QualaLor
{
    /// <summary>
    /// Malha de um cilindro oco (tubo) de eixo paralelo a Y, centrado em Center: parede externa de raio
    /// Rout, parede interna de raio Rin e as coroas do topo e da base. Com Rin = 0 o cilindro é maciço.
    /// </summary>
    public class CylinderGeometry
    {
        public int ThetaDiv { get; set; } = 36;
        public double Rin { get; set; }
        public double Rout { get; set; } = 1;
        public double Height { get; set; } = 1;
        public Point3D Center { get; set; }

        /// <summary>
        /// Malha montada com os valores atuais; os triângulos ficam voltados para fora do sólido.
        /// </summary>
        public MeshGeometry3D Mesh3D
        {
            get
            {
                MeshGeometry3D mesh = new MeshGeometry3D();
                double yBase = Center.Y - Height / 2, yTopo = Center.Y + Height / 2;
                AdicionaParede(mesh, Rout, yBase, yTopo, true);
                if (Rin > 0) AdicionaParede(mesh, Rin, yBase, yTopo, false);
                AdicionaCoroa(mesh, yTopo, true);
                AdicionaCoroa(mesh, yBase, false);
                return mesh;
            }
        }

        private Point3D Ponto(double raio, double theta, double y) =>
            new Point3D(Center.X + raio * Math.Cos(theta), y, Center.Z + raio * Math.Sin(theta));

        private double Theta(int k) => 2 * Math.PI * k / ThetaDiv;

        private void AdicionaParede(MeshGeometry3D mesh, double raio, double yBase, double yTopo, bool bExterna)
        {
            int i0 = mesh.Positions.Count;
            for (int k = 0; k <= ThetaDiv; k++)
            {
                mesh.Positions.Add(Ponto(raio, Theta(k), yBase));
                mesh.Positions.Add(Ponto(raio, Theta(k), yTopo));
            }
            for (int k = 0; k < ThetaDiv; k++)
            {
                int b = i0 + 2 * k, t = b + 1, b1 = b + 2, t1 = b + 3;
                if (bExterna) AdicionaQuadrilatero(mesh, b, t, t1, b1);
                else AdicionaQuadrilatero(mesh, b, b1, t1, t);
            }
        }

        private void AdicionaCoroa(MeshGeometry3D mesh, double y, bool bTopo)
        {
            int i0 = mesh.Positions.Count;
            for (int k = 0; k <= ThetaDiv; k++)
            {
                mesh.Positions.Add(Ponto(Rin, Theta(k), y));
                mesh.Positions.Add(Ponto(Rout, Theta(k), y));
            }
            for (int k = 0; k < ThetaDiv; k++)
            {
                int i = i0 + 2 * k, o = i + 1, i1 = i + 2, o1 = i + 3;
                if (bTopo) AdicionaQuadrilatero(mesh, i, i1, o1, o);
                else AdicionaQuadrilatero(mesh, i, o, o1, i1);
            }
        }

        /// <summary>
        /// Dois triângulos (a, b, c) e (c, d, a), no sentido anti-horário visto de fora.
        /// </summary>
        private static void AdicionaQuadrilatero(MeshGeometry3D mesh, int a, int b, int c, int d)
        {
            mesh.TriangleIndices.Add(a); mesh.TriangleIndices.Add(b); mesh.TriangleIndices.Add(c);
            mesh.TriangleIndices.Add(c); mesh.TriangleIndices.Add(d); mesh.TriangleIndices.Add(a);
        }
    }
}
