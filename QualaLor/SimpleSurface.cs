using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using _3DTools;

namespace QualaLor
{
    /// <summary>
    /// Superfície y = f(x, z) desenhada em malha de arame num Viewport3D. Os limites X, Y e Z definem a
    /// normalização feita pelas classes derivadas antes de CreateFacesWireframes.
    /// </summary>
    public class SimpleSurface
    {
        public double Xmin { get; set; } = -3;
        public double Xmax { get; set; } = 3;
        public double Ymin { get; set; } = -8;
        public double Ymax { get; set; } = 8;
        public double Zmin { get; set; } = -3;
        public double Zmax { get; set; } = 3;
        /// <summary>
        /// Nº de amostras em X e em Z.
        /// </summary>
        public int Nx { get; set; } = 30;
        public int Nz { get; set; } = 30;
        /// <summary>
        /// Deslocamento somado a cada ponto antes da normalização.
        /// </summary>
        public Point3D Center { get; set; } = new Point3D();
        /// <summary>
        /// Com true, faces brancas opacas escondem as linhas que ficam atrás da superfície.
        /// </summary>
        public bool IsHiddenLine { get; set; }
        public Viewport3D Viewport3d { get; set; }

        /// <summary>
        /// Acrescenta ao Viewport3d um único ScreenSpaceLines3D com as arestas das células da grade
        /// pts[ix, iz]; com IsHiddenLine, as faces (dois triângulos por célula) vão como filho dele, de
        /// modo que remover o ScreenSpaceLines3D remove a superfície inteira.
        /// </summary>
        public void CreateFacesWireframes(Point3D[,] pts)
        {
            int nx = pts.GetLength(0), nz = pts.GetLength(1);
            ScreenSpaceLines3D linhas = new ScreenSpaceLines3D { Color = Colors.Black, Thickness = 1 };
            MeshGeometry3D faces = new MeshGeometry3D();
            for (int ix = 0; ix < nx - 1; ix++)
                for (int iz = 0; iz < nz - 1; iz++)
                {
                    Point3D p0 = pts[ix, iz], p1 = pts[ix, iz + 1], p2 = pts[ix + 1, iz + 1], p3 = pts[ix + 1, iz];
                    linhas.Points.Add(p0); linhas.Points.Add(p1);
                    linhas.Points.Add(p0); linhas.Points.Add(p3);
                    if (iz == nz - 2) { linhas.Points.Add(p1); linhas.Points.Add(p2); }
                    if (ix == nx - 2) { linhas.Points.Add(p3); linhas.Points.Add(p2); }
                    if (IsHiddenLine)
                    {
                        int i0 = faces.Positions.Count;
                        faces.Positions.Add(p0); faces.Positions.Add(p1); faces.Positions.Add(p2); faces.Positions.Add(p3);
                        faces.TriangleIndices.Add(i0); faces.TriangleIndices.Add(i0 + 1); faces.TriangleIndices.Add(i0 + 2);
                        faces.TriangleIndices.Add(i0 + 2); faces.TriangleIndices.Add(i0 + 3); faces.TriangleIndices.Add(i0);
                    }
                }
            if (IsHiddenLine)
            {
                DiffuseMaterial material = new DiffuseMaterial(Brushes.White);
                linhas.Children.Add(new ModelVisual3D
                {
                    Content = new GeometryModel3D { Geometry = faces, Material = material, BackMaterial = material }
                });
            }
            Viewport3d.Children.Add(linhas);
        }
    }
}
