// Stand-in for Petzold.Media3D.Cylinder: a (possibly conical) cylinder whose axis runs from Point1
// (radius Radius1) to Point2 (radius Radius2); Geometry is its mesh: the side with texture
// coordinates (u around, v along the axis) and a flat cap at each end whose radius is not zero.
using System;
using System.Windows.Media.Media3D;

namespace Petzold.Media3D
{
    public class Cylinder : ModelVisual3D
    {
        private Point3D point1 = new Point3D(0, 1, 0);
        private Point3D point2 = new Point3D(0, 0, 0);
        private double radius1 = 1, radius2 = 1;
        private const int slices = 36;
        private MeshGeometry3D malha;

        public Point3D Point1 { get { return point1; } set { point1 = value; malha = null; } }
        public Point3D Point2 { get { return point2; } set { point2 = value; malha = null; } }
        public double Radius1 { get { return radius1; } set { radius1 = value; malha = null; } }
        public double Radius2 { get { return radius2; } set { radius2 = value; malha = null; } }

        public MeshGeometry3D Geometry => malha ?? (malha = CriaMalha());

        private MeshGeometry3D CriaMalha()
        {
            MeshGeometry3D m = new MeshGeometry3D();
            Vector3D eixo = point2 - point1;
            double comprimento = eixo.Length;
            if (comprimento == 0) { m.Freeze(); return m; }
            eixo /= comprimento;
            // Two unit vectors perpendicular to the axis span the circles.
            Vector3D auxiliar = Math.Abs(eixo.Y) < 0.9 ? new Vector3D(0, 1, 0) : new Vector3D(1, 0, 0);
            Vector3D u = Vector3D.CrossProduct(eixo, auxiliar); u.Normalize();
            Vector3D v = Vector3D.CrossProduct(eixo, u); v.Normalize();
            // The side normal leans toward the narrow end by the cone's slope.
            double inclinacao = (radius1 - radius2) / comprimento;

            for (int i = 0; i <= slices; i++)
            {
                double ang = 2 * Math.PI * i / slices;
                Vector3D radial = Math.Cos(ang) * u + Math.Sin(ang) * v;
                Vector3D normal = radial + inclinacao * eixo; normal.Normalize();
                m.Positions.Add(point1 + radius1 * radial);
                m.Positions.Add(point2 + radius2 * radial);
                m.Normals.Add(normal); m.Normals.Add(normal);
                m.TextureCoordinates.Add(new System.Windows.Point((double)i / slices, 0));
                m.TextureCoordinates.Add(new System.Windows.Point((double)i / slices, 1));
            }
            for (int i = 0; i < slices; i++)
            {
                int a = 2 * i, b = a + 1, c = a + 2, d = a + 3;
                m.TriangleIndices.Add(a); m.TriangleIndices.Add(c); m.TriangleIndices.Add(b);
                m.TriangleIndices.Add(b); m.TriangleIndices.Add(c); m.TriangleIndices.Add(d);
            }
            if (radius1 > 0) Tampa(m, point1, radius1, -eixo, u, v);
            if (radius2 > 0) Tampa(m, point2, radius2, eixo, u, v);
            m.Freeze();
            return m;
        }

        private void Tampa(MeshGeometry3D m, Point3D centro, double raio, Vector3D normal, Vector3D u, Vector3D v)
        {
            int c = m.Positions.Count;
            m.Positions.Add(centro); m.Normals.Add(normal);
            m.TextureCoordinates.Add(new System.Windows.Point(0.5, 0.5));
            for (int i = 0; i <= slices; i++)
            {
                double ang = 2 * Math.PI * i / slices;
                double cos = Math.Cos(ang), sen = Math.Sin(ang);
                m.Positions.Add(centro + raio * (cos * u + sen * v));
                m.Normals.Add(normal);
                m.TextureCoordinates.Add(new System.Windows.Point(0.5 + 0.5 * cos, 0.5 - 0.5 * sen));
            }
            // The winding makes the cap's front side face along its normal.
            bool inverte = Vector3D.DotProduct(Vector3D.CrossProduct(u, v), normal) < 0;
            for (int i = 0; i < slices; i++)
            {
                int a = c + 1 + i, b = c + 2 + i;
                m.TriangleIndices.Add(c);
                m.TriangleIndices.Add(inverte ? b : a);
                m.TriangleIndices.Add(inverte ? a : b);
            }
        }
    }
}
