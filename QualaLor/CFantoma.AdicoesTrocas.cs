/*
 * Edits a voxel volume of byte ids indexed as [slice, row, column] (z, y, x). It can relabel
 * voxels inside a sphere, stamp a tumor volume into a copy of a phantom, remap ids in place, or
 * build a new volume with two axes swapped. The sphere and remap methods change the phantom they
 * are given, while the other methods write to a separate CFantoma and return it.
 */
using System;
using System.Linq;
using System.Windows.Media.Media3D;
using System.Windows;

namespace QualaLor
{
    public partial class CFantoma
    {
        /// <summary>
        /// Substitui um conjunto de Ids iguais pelo Id de uma esfera dentro do Fantoma.
        /// </summary>
        /// <param name="kcentro">Coordenada no eixo z</param>
        /// <param name="icentro">Coordenada no eixo y</param>
        /// <param name="jcentro">Coordenada no eixo x</param>
        /// <param name="idEsfera">novo valor</param>
        /// <param name="vtbIdsVelhos">Todos os ids que serão substituidos</param>
        private static CFantoma AdicionaEsfera(int kcentro, int icentro,int jcentro,int raio, byte idEsfera, byte[] vtbIdsVelhos, CFantoma fanEntrada)
        {
            // The jMax, iMax and kMax variables hold lower bounds clamped to 0, and the *Min ones
            // hold upper bounds clamped to the last index, so the loops scan only the cube around
            // the center that lies inside the volume; for example, with jcentro 5 and raio 3, j
            // runs from 2 to 8.
            int jMax = Math.Max(0, jcentro - raio);
            int jMin = Math.Min((int)fanEntrada.Colunas - 1, jcentro + raio);
            int iMax = Math.Max(0, icentro - raio);
            int iMin = Math.Min((int)fanEntrada.Linhas - 1, icentro + raio);
            int kMax = Math.Max(0, kcentro - raio);
            int kMin = Math.Min((int)fanEntrada.Fatias - 1, kcentro + raio);
            double distanciaPtrCen;
            // The center is built as (x, y, z) = (column, row, slice) to match the Point3D built
            // for each voxel below.
            Point3D ptr3d_centroDaEsfera=new Point3D(jcentro,icentro,kcentro);
            for (int k = kMax; k <= kMin;k++)
            {
                for (int i = iMax; i <= iMin; i++)
                {
                    for (int j = jMax; j <= jMin; j++)
                    {
                        distanciaPtrCen=CMatematica.RaioEsfera(ptr3d_centroDaEsfera, new Point3D(j, i, k));
                        // Only voxels whose value from CMatematica.RaioEsfera is at most raio are
                        // considered; the loops cover the whole cube, so this test picks which of
                        // its voxels change.
                        if (distanciaPtrCen <= raio)
                        {
                            for (int q = 0; q < vtbIdsVelhos.Length; q++)
                            {
                                // The first matching old id wins, and the break stops the search
                                // once the voxel is relabeled. Voxels whose id is not in
                                // vtbIdsVelhos keep their value.
                                if (fanEntrada[k, i, j] == vtbIdsVelhos[q])
                                {
                                    fanEntrada[k, i, j] = idEsfera;
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            return fanEntrada;
        }

        public static CFantoma AdicionaTumor(Point4D ptr4d_IdTumorLocalizacao, CFantoma fanEntrada, CFantoma fanTumor)
        {
            // X carries the new id and is cast to byte, while Y, Z and W give the reference point
            // that places the tumor block.
            byte ID = (byte)ptr4d_IdTumorLocalizacao.X;
            Point3D ptr3d_RefTumor = new Point3D(ptr4d_IdTumorLocalizacao.Y, ptr4d_IdTumorLocalizacao.Z, ptr4d_IdTumorLocalizacao.W);

            CFantoma fan = new CFantoma(fanEntrada);
            paralelepipedo para = new paralelepipedo(ptr3d_RefTumor, fanTumor.Size);
            int xMin, xMax, yMin, yMax, zMin, zMax;
            paralelepipedo.LimitesInclusive(para, out xMin, out yMin, out zMin, out xMax, out yMax, out zMax);

            byte valor;
            for (int k = zMin; k <= zMax; k++)
            {
                for (int i = yMin; i <= yMax; i++)
                {
                    for (int j = xMin; j <= xMax; j++)
                    {
                        // The tumor volume is read at offsets from the block's lower corner, so
                        // fanTumor's [0,0,0] lands at (xMin, yMin, zMin).
                        valor = fanTumor[k - zMin, i - yMin, j - xMin];
                        // Zero voxels in the tumor are skipped, so the phantom keeps its ids
                        // around the tumor's shape.
                        if (valor == 0) continue;
                        fan[k, i, j] = ID;
                    }
                }
            }
            return fan;

        }

        /// <param name="vtptr2dIDsVelhoNovo">.X IDs Velhos, .Y IDs Novos</param>
        public static void Troca(Point[] vtptr2dIDsVelhoNovo, CFantoma fan)
        {
            for (uint i = 0; i < fan.NVoxels; i++)
            {
                for (int j = 0; j < vtptr2dIDsVelhoNovo.Length; j++)
                {
                    // With the break, each voxel is remapped at most once per call, so pairs 1→2
                    // and 2→3 turn a 1 into 2, not 3.
                    if (vtptr2dIDsVelhoNovo[j].X == fan[i])
                    {
                        fan[i] = (byte)vtptr2dIDsVelhoNovo[j].Y;
                        break;
                    }
                }
            }
        }

        public static CFantoma TrocarColunasPorLinhas(CFantoma fan)
        {
            CFantoma fanTroca = new CFantoma(fan.Fatias, fan.Colunas, fan.Linhas);
            // Rows and columns are transposed within each slice; fan[2,5,7] becomes
            // fanTroca[2,7,5].
            for (uint k = 0; k < fanTroca.Fatias; k++)
                for (uint i = 0; i < fanTroca.Linhas; i++)
                    for (uint j = 0; j < fanTroca.Colunas; j++)
                        fanTroca[k, i, j] = fan[k, j, i];
            return fanTroca;
        }
        public static CFantoma TrocarColunasPorFatias(CFantoma fan)
        {
            CFantoma fanTroca = new CFantoma(fan.Colunas, fan.Linhas, fan.Fatias);
            // Slices and columns are swapped while rows stay; fan[1,4,9] becomes fanTroca[9,4,1].
            for (uint k = 0; k < fanTroca.Fatias; k++)
                for (uint i = 0; i < fanTroca.Linhas; i++)
                    for (uint j = 0; j < fanTroca.Colunas; j++)
                        fanTroca[k, i, j] = fan[j, i, k];
            return fanTroca;
        }
    }
}
