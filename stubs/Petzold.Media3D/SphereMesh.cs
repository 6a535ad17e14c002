// Stand-in for Petzold.Media3D.SphereMesh: a sphere mesh around Center with the given Radius,
// Slices (around the vertical axis) and Stacks (from top to bottom); texture u runs around, v down.
using System;
using System.Windows.Media.Media3D;

namespace Petzold.Media3D
{
    /// <summary>
    /// Builds the sphere lazily on the first Geometry read, then caches it frozen until a setter
    /// clears it; each ring repeats its first vertex at u = 1, and pole rows get one triangle per
    /// quad, skipping degenerate ones.
    /// </summary>
    public class SphereMesh
    {
        private Point3D center = new Point3D(0, 0, 0);
        private double radius = 1;
        private int slices = 32, stacks = 16;
        private MeshGeometry3D malha;

        public Point3D Center { get { return center; } set { center = value; malha = null; } }
        public double Radius { get { return radius; } set { radius = value; malha = null; } }
        public int Slices { get { return slices; } set { slices = Math.Max(3, value); malha = null; } }
        public int Stacks { get { return stacks; } set { stacks = Math.Max(2, value); malha = null; } }

        public MeshGeometry3D Geometry => malha ?? (malha = CriaMalha());

        private MeshGeometry3D CriaMalha()
        {
            MeshGeometry3D m = new MeshGeometry3D();
            for (int pilha = 0; pilha <= stacks; pilha++)
            {
                double fi = Math.PI * pilha / stacks;            // 0 at the top, pi at the bottom
                double y = Math.Cos(fi), r = Math.Sin(fi);
                for (int fatia = 0; fatia <= slices; fatia++)
                {
                    double teta = 2 * Math.PI * fatia / slices;
                    Vector3D normal = new Vector3D(r * Math.Sin(teta), y, r * Math.Cos(teta));
                    m.Positions.Add(center + radius * normal);
                    m.Normals.Add(normal);
                    m.TextureCoordinates.Add(new System.Windows.Point((double)fatia / slices, (double)pilha / stacks));
                }
            }
            int n = slices + 1;
            for (int pilha = 0; pilha < stacks; pilha++)
            {
                for (int fatia = 0; fatia < slices; fatia++)
                {
                    int a = pilha * n + fatia, b = a + 1, c = a + n, d = c + 1;
                    if (pilha != 0)
                    {
                        m.TriangleIndices.Add(a); m.TriangleIndices.Add(c); m.TriangleIndices.Add(b);
                    }
                    if (pilha != stacks - 1)
                    {
                        m.TriangleIndices.Add(b); m.TriangleIndices.Add(c); m.TriangleIndices.Add(d);
                    }
                }
            }
            m.Freeze();
            return m;
        }
    }
}
