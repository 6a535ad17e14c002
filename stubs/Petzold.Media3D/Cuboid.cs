// Stand-in for Petzold.Media3D.Cuboid: an axis-aligned box from Origin (its minimum corner) to
// Origin + (Width, Height, Depth); Geometry is its mesh (6 faces, outward normals, 0..1 texture
// coordinates on each face).
using System.Windows.Media;
using System.Windows.Media.Media3D;

namespace Petzold.Media3D
{
    /// <summary>
    /// Unlike the Petzold cuboid, this stub sets no Content or material, so nothing shows unless a
    /// caller builds a model from Geometry.
    /// </summary>
    public class Cuboid : ModelVisual3D
    {
        private Point3D origin = new Point3D(0, 0, 0);
        private double width = 1, height = 1, depth = 1;
        private MeshGeometry3D malha;

        /// <summary>
        /// These are plain properties, unlike the Petzold dependency properties, so binding and
        /// animation cannot reach them; each setter only drops the cached mesh.
        /// </summary>
        public Point3D Origin { get { return origin; } set { origin = value; malha = null; } }
        public double Width { get { return width; } set { width = value; malha = null; } }
        public double Height { get { return height; } set { height = value; malha = null; } }
        public double Depth { get { return depth; } set { depth = value; malha = null; } }

        public MeshGeometry3D Geometry => malha ?? (malha = CriaMalha());

        private MeshGeometry3D CriaMalha()
        {
            MeshGeometry3D m = new MeshGeometry3D();
            double x0 = origin.X, y0 = origin.Y, z0 = origin.Z;
            double x1 = x0 + width, y1 = y0 + height, z1 = z0 + depth;
            // Each face: corners counter-clockwise seen from outside, so the front side faces out.
            Face(m, new Point3D(x0, y0, z1), new Point3D(x1, y0, z1), new Point3D(x1, y1, z1), new Point3D(x0, y1, z1), new Vector3D(0, 0, 1));   // front (+Z)
            Face(m, new Point3D(x1, y0, z0), new Point3D(x0, y0, z0), new Point3D(x0, y1, z0), new Point3D(x1, y1, z0), new Vector3D(0, 0, -1));  // back (-Z)
            Face(m, new Point3D(x0, y0, z0), new Point3D(x0, y0, z1), new Point3D(x0, y1, z1), new Point3D(x0, y1, z0), new Vector3D(-1, 0, 0));  // left (-X)
            Face(m, new Point3D(x1, y0, z1), new Point3D(x1, y0, z0), new Point3D(x1, y1, z0), new Point3D(x1, y1, z1), new Vector3D(1, 0, 0));   // right (+X)
            Face(m, new Point3D(x0, y1, z1), new Point3D(x1, y1, z1), new Point3D(x1, y1, z0), new Point3D(x0, y1, z0), new Vector3D(0, 1, 0));   // top (+Y)
            Face(m, new Point3D(x0, y0, z0), new Point3D(x1, y0, z0), new Point3D(x1, y0, z1), new Point3D(x0, y0, z1), new Vector3D(0, -1, 0));  // bottom (-Y)
            m.Freeze();
            return m;
        }

        private static void Face(MeshGeometry3D m, Point3D a, Point3D b, Point3D c, Point3D d, Vector3D normal)
        {
            int i = m.Positions.Count;
            m.Positions.Add(a); m.Positions.Add(b); m.Positions.Add(c); m.Positions.Add(d);
            for (int k = 0; k < 4; k++) m.Normals.Add(normal);
            m.TextureCoordinates.Add(new System.Windows.Point(0, 1));
            m.TextureCoordinates.Add(new System.Windows.Point(1, 1));
            m.TextureCoordinates.Add(new System.Windows.Point(1, 0));
            m.TextureCoordinates.Add(new System.Windows.Point(0, 0));
            m.TriangleIndices.Add(i); m.TriangleIndices.Add(i + 1); m.TriangleIndices.Add(i + 2);
            m.TriangleIndices.Add(i); m.TriangleIndices.Add(i + 2); m.TriangleIndices.Add(i + 3);
        }
    }
}
