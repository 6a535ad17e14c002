using System;
using System.Windows.Media.Media3D;

namespace QualaLor
{
    /// <summary>
    /// Malhas das metades de um elipsoide centrado em Center, com semieixos XLength, YLength e ZLength.
    /// PhiDiv divide o elipsoide inteiro de polo a polo (cada metade recebe PhiDiv / 2 faixas) e ThetaDiv
    /// divide a volta em torno do eixo Y.
    /// </summary>
    public class EllipsoidGeometry
    {
        public int ThetaDiv { get; set; } = 36;
        public int PhiDiv { get; set; } = 18;
        public double XLength { get; set; } = 1;
        public double YLength { get; set; } = 1;
        public double ZLength { get; set; } = 1;
        public Point3D Center { get; set; }

        /// <summary>
        /// Metade de cima (y ≥ Center.Y), aberta no equador.
        /// </summary>
        public MeshGeometry3D HalfTopMesh3D => Malha(0, Math.PI / 2);

        /// <summary>
        /// Metade de baixo (y ≤ Center.Y), aberta no equador.
        /// </summary>
        public MeshGeometry3D HalfBottomMesh3D => Malha(Math.PI / 2, Math.PI);

        /// <summary>
        /// Faixa entre os ângulos polares phiInicial e phiFinal, medidos a partir do semieixo +Y; os
        /// triângulos ficam voltados para fora.
        /// </summary>
        private MeshGeometry3D Malha(double phiInicial, double phiFinal)
        {
            MeshGeometry3D mesh = new MeshGeometry3D();
            int nPhi = Math.Max(1, PhiDiv / 2);
            for (int i = 0; i <= nPhi; i++)
            {
                double phi = phiInicial + (phiFinal - phiInicial) * i / nPhi;
                for (int j = 0; j <= ThetaDiv; j++)
                {
                    double theta = 2 * Math.PI * j / ThetaDiv;
                    mesh.Positions.Add(new Point3D(Center.X + XLength * Math.Sin(phi) * Math.Cos(theta),
                                                   Center.Y + YLength * Math.Cos(phi),
                                                   Center.Z + ZLength * Math.Sin(phi) * Math.Sin(theta)));
                }
            }
            int nColunas = ThetaDiv + 1;
            for (int i = 0; i < nPhi; i++)
                for (int j = 0; j < ThetaDiv; j++)
                {
                    int p00 = i * nColunas + j, p01 = p00 + 1, p10 = p00 + nColunas, p11 = p10 + 1;
                    mesh.TriangleIndices.Add(p00); mesh.TriangleIndices.Add(p01); mesh.TriangleIndices.Add(p10);
                    mesh.TriangleIndices.Add(p10); mesh.TriangleIndices.Add(p01); mesh.TriangleIndices.Add(p11);
                }
            return mesh;
        }
    }
}
