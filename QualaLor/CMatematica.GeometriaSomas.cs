using System;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using Point = System.Windows.Point;

namespace QualaLor
{
    public partial class CMatematica
    {
        /// <summary>
        /// The angle brought into [0, 2π): -π/2 gives 3π/2, 5π/2 gives π/2.
        /// </summary>
        public static double AgustaAngulo_0_2Pi(double anguloRad)
        {
            double angulo = anguloRad % (2 * Math.PI);
            return angulo < 0 ? angulo + 2 * Math.PI : angulo;
        }
        /// <summary>
        /// Number of voxels in the box (columns × rows × slices).
        /// </summary>
        public static double VolumeParalelepipedo(paralelepipedo volume)
            => (double)volume.SIZEI3D.Colunas * volume.SIZEI3D.Linhas * volume.SIZEI3D.Fatias;
        /// <summary>
        /// True when every point has the same Y.
        /// </summary>
        public static bool EFuncaoConstante(PointCollection colecaoPtr2d)
        {
            for (int i = 1; i < colecaoPtr2d.Count; i++) if (colecaoPtr2d[i].Y != colecaoPtr2d[0].Y) return false;
            return true;
        }
        /// <summary>
        /// Maps the point into voxel space axis by axis (as CFantomaSGI.InterpolacaoLinear).
        /// </summary>
        public static Point3D InterpolacaoLinear(Point3D ptr3dXYZ, Point[] vtptr2d_X01_Y23_Z45) => CFantomaSGI.InterpolacaoLinear(ptr3dXYZ, vtptr2d_X01_Y23_Z45);
        /// <summary>
        /// Perimeter of the closed polygon through the vertices in order.
        /// </summary>
        public static double Perimetro(Point3DCollection colecaoVertices)
        {
            double perimetro = 0;
            for (int i = 0; i < colecaoVertices.Count; i++)
                perimetro += (colecaoVertices[(i + 1) % colecaoVertices.Count] - colecaoVertices[i]).Length;
            return perimetro;
        }
        /// <summary>
        /// nPontos points equally spaced along the outline of the closed polygon (a triangle or a quadrilateral),
        /// starting at its first vertex.
        /// </summary>
        public static Point3DCollection PontosContornoTrianguloOuQuadrilatero(int nPontos, Point3DCollection colecaoVertices)
        {
            Point3DCollection colecaoSaida = new Point3DCollection(nPontos);
            double passo = Perimetro(colecaoVertices) / nPontos;
            int lado = 0;
            double inicioLado = 0;
            for (int n = 0; n < nPontos; n++)
            {
                double s = n * passo;
                Vector3D vLado = colecaoVertices[(lado + 1) % colecaoVertices.Count] - colecaoVertices[lado];
                while (lado < colecaoVertices.Count - 1 && s > inicioLado + vLado.Length)
                {
                    inicioLado += vLado.Length; lado++;
                    vLado = colecaoVertices[(lado + 1) % colecaoVertices.Count] - colecaoVertices[lado];
                }
                double t = vLado.Length == 0 ? 0 : (s - inicioLado) / vLado.Length;
                colecaoSaida.Add(colecaoVertices[lado] + t * vLado);
            }
            return colecaoSaida;
        }
        /// <summary>
        /// nPontos points equally spaced on the segment, both ends included (at least the two ends).
        /// </summary>
        public static Point3DCollection PontosSobreRetaIncluindoExtremos(int nPontos, Point3D ptr3dInicial, Point3D ptr3dFinal)
        {
            nPontos = Math.Max(nPontos, 2);
            Point3DCollection colecaoSaida = new Point3DCollection(nPontos);
            Vector3D v = ptr3dFinal - ptr3dInicial;
            for (int n = 0; n < nPontos; n++) colecaoSaida.Add(ptr3dInicial + v * ((double)n / (nPontos - 1)));
            return colecaoSaida;
        }
        /// <summary>
        /// Sum of the X (bColunaX) or Y values of the points.
        /// </summary>
        public static double Soma(PointCollection colecaoPtr2d, bool bColunaX) => Soma(new CPointCollection(colecaoPtr2d), bColunaX);
        /// <summary>
        /// Sum of the voxels of column jcoluna (row ilinha) in slice kfatia.
        /// </summary>
        public static int SomaColuna(int kfatia, int jcoluna, CFantoma fan)
        {
            int soma = 0;
            for (int ilinha = 0; ilinha < fan.Linhas; ilinha++) soma += fan[kfatia, ilinha, jcoluna];
            return soma;
        }
        public static int SomaFatia(int ilinha, int jcoluna, CFantoma fan)
        {
            int soma = 0;
            for (int kfatia = 0; kfatia < fan.Fatias; kfatia++) soma += fan[kfatia, ilinha, jcoluna];
            return soma;
        }
        public static int SomaLinha(int kfatia, int ilinha, CFantoma fan)
        {
            int soma = 0;
            for (int jcoluna = 0; jcoluna < fan.Colunas; jcoluna++) soma += fan[kfatia, ilinha, jcoluna];
            return soma;
        }
        /// <summary>
        /// The upper part followed by the lower part along the slices (see AdicaoAxial(CFantomaSGI, CFantomaSGI));
        /// null, with a message, when rows or columns differ.
        /// </summary>
        public static CFantoma AdicaoAxial(CFantoma fanParteSuperior, CFantoma fanParteInferior)
        {
            if (fanParteSuperior.Colunas != fanParteInferior.Colunas || fanParteSuperior.Linhas != fanParteInferior.Linhas)
            {
                System.Windows.MessageBox.Show("As partes devem ter o mesmo nº de linhas e de colunas da saída!!!");
                return null;
            }
            CFantoma fan = new CFantoma(new Szi3D((int)fanParteInferior.Colunas, (int)fanParteInferior.Linhas, (int)(fanParteSuperior.Fatias + fanParteInferior.Fatias)));
            for (uint n = 0; n < fan.NVoxels; n++)
                fan[n] = n < fanParteSuperior.NVoxels ? fanParteSuperior[n] : fanParteInferior[n - fanParteSuperior.NVoxels];
            return fan;
        }
        /// <summary>
        /// Writes the grey levels of the image into slice fatia of the stack; false, with a message, when the slice
        /// does not exist or the sizes differ.
        /// </summary>
        public static bool Adicao(uint fatia, System.Drawing.Bitmap bmp, CFantoma fanSaida)
        {
            if (fatia >= fanSaida.Fatias || bmp.Width != fanSaida.Colunas || bmp.Height != fanSaida.Linhas)
            {
                System.Windows.MessageBox.Show("A imagem não cabe na fatia indicada da pilha!!!");
                return false;
            }
            for (uint i = 0; i < fanSaida.Linhas; i++)
                for (uint j = 0; j < fanSaida.Colunas; j++)
                    fanSaida[fatia, i, j] = CConverteWF.ToByte(bmp.GetPixel((int)j, (int)i));
            return true;
        }
    }
}
