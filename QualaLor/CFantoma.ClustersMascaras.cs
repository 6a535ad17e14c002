/*
 * Works on CFantoma volumes of byte labels, addressed either by (slice, row, column) or by one
 * linear index. One group of methods grows a new label into voxels of an old label. It does this
 * in straight runs along an axis chosen at random, starting from idNovo voxels whose neighbour
 * counts match a set pattern. Another group shifts, mirrors or pads whole volumes, or reduces
 * point collections to cumulative or directional values. The mask path goes from Mascaras3D_FclfR
 * to Mascaras3D and Mascaras2D, then to OperacaoAND and OperacaoOR, and finally to disk.
 * Mascaras2D fills, along one axis, the span between the first and last nonzero voxel, and the
 * spans are then combined voxel by voxel. The instance methods convert between linear indices and
 * coordinates, and the release helpers dispose volumes and then restore a form's caption through
 * CControles.
 */
namespace QualaLor
{
    using BMP = System.Drawing.Bitmap;
    using System;
    using System.IO;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using System.Windows.Media.Media3D;
    using Color = System.Drawing.Color;
    using FORMA = System.Windows.Forms.Form;
    using OFD = System.Windows.Forms.OpenFileDialog;
    using PIB = System.Drawing.Imaging.PixelFormat;
    using Point = System.Windows.Point;
    using Rectangle = System.Drawing.Rectangle;
    using RGB = System.Windows.Media.Color;
    using XMLPIB = System.Windows.Media.PixelFormat;

    public partial class CFantoma
    {
        //====================================================================
        //Função para Conectar Clusters por intercessão ou união de cubos 
        public static void ConectaClusters(byte idNovo, byte idVelho, CFantoma fan)
        {
            // Changes fan in place. The flag starts true only so the loop is entered; each pass
            // clears it, and any recoloured voxel sets it again, so scanning repeats until a
            // complete pass changes nothing.
            bool flagUniouPeloMenos1Ponto = true;
            int nVizinhosNovo, nVizinhosVelho;
            while (flagUniouPeloMenos1Ponto)
            {
                flagUniouPeloMenos1Ponto = false;
                // The scan goes slice, row, column. A voxel recoloured earlier in the same pass is
                // already idNovo when the scan reaches it, so it can start runs of its own in that
                // pass.
                for (int nf = 0; nf < fan.Fatias; nf++)
                {
                    for (int nl = 0; nl < fan.Linhas; nl++)
                    {
                        for (int nc = 0; nc < fan.Colunas; nc++)
                        {
                            if (fan[nf, nl, nc] == idNovo)
                            {
                                // ContaVizinhos7 is called twice with the same position, once per
                                // label, and the two results decide whether this voxel may start a
                                // run.
                                nVizinhosNovo = ContaVizinhos7(idNovo, nl, nc, nf, fan);
                                nVizinhosVelho = ContaVizinhos7(idVelho, nl, nc, nf, fan);
                                // A voxel qualifies only when the two results add up to exactly 6
                                // and the idNovo result is below 2. For example, 1 and 5 qualify,
                                // but 2 and 4 fail the inner test and 1 and 4 fail this one.
                                if ((nVizinhosVelho + nVizinhosNovo) == 6)
                                {
                                    if (nVizinhosNovo < 2)
                                    {
                                        // Each of the six branches walks outward from the voxel's
                                        // immediate neighbour along a single axis. The axis is the
                                        // column index for 1 and 2, the row index for 3 and 4, and
                                        // the slice index for 5 and 6.
                                        int direcao = CGNA.randNativo.Next(1, 7);//random de 1 a 6
                                        if (direcao == 1)//esquerda
                                        {
                                            // Recolours consecutive idVelho voxels and stops at
                                            // the first voxel with any other label. Because the
                                            // bound is p > 0, index 0 is never visited. For
                                            // example, from column 5 with columns 4 and 3 holding
                                            // idVelho and column 2 holding something else, columns
                                            // 4 and 3 become idNovo.
                                            for (int p = nc - 1; p > 0; p--)
                                            {
                                                if (fan[nf, nl, p] == idVelho)
                                                {
                                                    fan[nf, nl, p] = idNovo;
                                                    // Any change forces another full pass, because new
                                                    // idNovo voxels may now meet the neighbour test.
                                                    flagUniouPeloMenos1Ponto = true;
                                                }
                                                else
                                                    break;
                                            }
                                        }
                                        else if (direcao == 2)//direita
                                        {
                                            // The upper bound Colunas - 1 keeps the walk off the
                                            // last column, mirroring the p > 0 bound of the
                                            // leftward walk.
                                            for (int p = nc + 1; p < fan.Colunas - 1; p++)
                                            {
                                                if (fan[nf, nl, p] == idVelho)
                                                {
                                                    fan[nf, nl, p] = idNovo;
                                                    flagUniouPeloMenos1Ponto = true;
                                                }
                                                else
                                                    break;
                                            }
                                        }
                                        else if (direcao == 3)//atrás
                                        {
                                            // The same run rule as for columns, applied along rows
                                            // toward index 0 at a fixed slice and column.
                                            for (int p = nl - 1; p > 0; p--)
                                            {
                                                if (fan[nf, p, nc] == idVelho)
                                                {
                                                    fan[nf, p, nc] = idNovo;
                                                    flagUniouPeloMenos1Ponto = true;
                                                }
                                                else
                                                    break;
                                            }
                                        }
                                        else if (direcao == 4)//em frente
                                        {
                                            // Walks toward higher row indices and stops before the
                                            // last row.
                                            for (int p = nl + 1; p < fan.Linhas - 1; p++)
                                            {
                                                if (fan[nf, p, nc] == idVelho)
                                                {
                                                    fan[nf, p, nc] = idNovo;
                                                    flagUniouPeloMenos1Ponto = true;
                                                }
                                                else
                                                    break;
                                            }
                                        }
                                        else if (direcao == 5)//acima
                                        {
                                            // Walks toward lower slice indices at a fixed row and
                                            // column, never visiting slice 0.
                                            for (int p = nf - 1; p > 0; p--)
                                            {
                                                if (fan[p, nl, nc] == idVelho)
                                                {
                                                    fan[p, nl, nc] = idNovo;
                                                    flagUniouPeloMenos1Ponto = true;
                                                }
                                                else
                                                    break;
                                            }
                                        }
                                        else//abaixo
                                        {
                                            // Walks toward higher slice indices and stops before
                                            // the last slice.
                                            for (int p = nf + 1; p < fan.Fatias - 1; p++)
                                            {
                                                if (fan[p, nl, nc] == idVelho)
                                                {
                                                    fan[p, nl, nc] = idNovo;
                                                    flagUniouPeloMenos1Ponto = true;
                                                }
                                                else
                                                    break;
                                            }
                                        }
                                    }//fim if vizinhos novos
                                }
                            }
                        }//fim for nc
                    }//fim for nl
                }//fim for nf
            }//fim while        
        }//fim ConectaClusters()

        //--------------------------------------------------------------------------

        public static CFantoma ConectaVoxelIsolado_0_1_2(byte idNovo, byte idVelho, CFantoma fanEntrada)
        {
            // First applies ConectaVoxelIsolado_0_1, then makes one more single pass over its
            // result. Unlike ConectaClusters there is no repeat loop, so runs added here are not
            // revisited.
            CFantoma fanSaida = ConectaVoxelIsolado_0_1(idNovo, idVelho, fanEntrada);
            for (int nf = 0; nf < fanEntrada.Fatias; nf++)
            {
                for (int nl = 0; nl < fanEntrada.Linhas; nl++)
                {
                    for (int nc = 0; nc < fanEntrada.Colunas; nc++)
                    {
                        // Loop bounds come from fanEntrada while reads and writes go to fanSaida,
                        // so the two are expected to share dimensions.
                        if (fanSaida[nf, nl, nc] == idNovo)
                        {
                            // This pass handles only idNovo voxels for which ContaVizinhos27
                            // returns exactly 2. The earlier stage handled the value 1.
                            int soma = ContaVizinhos27(idNovo, nl, nc, nf, fanSaida);
                            if (soma == 2)
                            {
                                // If FaceUmVizinhoIgual returns 0 the voxel is skipped; otherwise
                                // its result is the face the new run must avoid.
                                EnumFacesParalelepipedo face1Igual = FaceUmVizinhoIgual(idNovo, nl, nc, nf, fanSaida);
                                if (face1Igual != 0)
                                {
                                    // Draws faces from CPID.ObtemUmaFaceParalelepipedo until one
                                    // differs from face1Igual, so the run never heads toward that
                                    // face.
                                    EnumFacesParalelepipedo face = CPID.ObtemUmaFaceParalelepipedo();
                                    while (face == face1Igual)
                                        face = CPID.ObtemUmaFaceParalelepipedo();
                                    // Esquerda and Direita walk along columns, Traseira and Frente
                                    // along rows, and Acima and Abaixo along slices. A face
                                    // outside these six makes the whole method return null,
                                    // dropping every run already applied.
                                    if (face == EnumFacesParalelepipedo.Esquerda)
                                    {
                                        // Same run rule as ConectaClusters: consecutive idVelho
                                        // voxels become idNovo until another label is met, never
                                        // reaching index 0 or the last index on the axis.
                                        for (int p = nc - 1; p > 0; p--)
                                        {
                                            if (fanSaida[nf, nl, p] == idVelho)
                                                fanSaida[nf, nl, p] = idNovo;
                                            else
                                                break;
                                        }
                                    }
                                    else if (face == EnumFacesParalelepipedo.Direita)
                                    {
                                        // Walks toward higher column indices and stops before the
                                        // last column.
                                        for (int p = nc + 1; p < fanEntrada.Colunas - 1; p++)
                                        {
                                            if (fanSaida[nf, nl, p] == idVelho)
                                                fanSaida[nf, nl, p] = idNovo;
                                            else
                                                break;
                                        }
                                    }
                                    else if (face == EnumFacesParalelepipedo.Traseira)
                                    {
                                        // Walks along rows toward index 0 at fixed slice and
                                        // column.
                                        for (int p = nl - 1; p > 0; p--)
                                        {
                                            if (fanSaida[nf, p, nc] == idVelho)
                                                fanSaida[nf, p, nc] = idNovo;
                                            else
                                                break;
                                        }
                                    }
                                    else if (face == EnumFacesParalelepipedo.Frente)
                                    {
                                        // Walks toward higher row indices and stops before the
                                        // last row.
                                        for (int p = nl + 1; p < fanEntrada.Linhas - 1; p++)
                                        {
                                            if (fanSaida[nf, p, nc] == idVelho)
                                                fanSaida[nf, p, nc] = idNovo;
                                            else
                                                break;
                                        }
                                    }
                                    else if (face == EnumFacesParalelepipedo.Acima)
                                    {
                                        // Walks along slices toward index 0 at fixed row and
                                        // column.
                                        for (int p = nf - 1; p > 0; p--)
                                        {
                                            if (fanSaida[p, nl, nc] == idVelho)
                                                fanSaida[p, nl, nc] = idNovo;
                                            else
                                                break;
                                        }
                                    }
                                    else if (face == EnumFacesParalelepipedo.Abaixo)
                                    {
                                        // Walks toward higher slice indices and stops before the
                                        // last slice.
                                        for (int p = nf + 1; p < fanEntrada.Fatias - 1; p++)
                                        {
                                            if (fanSaida[p, nl, nc] == idVelho)
                                                fanSaida[p, nl, nc] = idNovo;
                                            else
                                                break;
                                        }
                                    }
                                    else
                                        return null;
                                }
                            }
                        }
                    }
                }
            }
            // Returns the volume produced by ConectaVoxelIsolado_0_1 with this pass's runs written
            // into it.
            return fanSaida;
        }

        //--------------------------------------------------------------------------

        public static CFantoma ConectaVoxelIsolado_0_1(byte idNovo, byte idVelho, CFantoma fanEntrada)
        {
            // Starts from the result of ConectaVoxelIsolado and makes one pass of the same run
            // scheme, this time for idNovo voxels whose ContaVizinhos27 result is exactly 1.
            CFantoma fanSaida = ConectaVoxelIsolado(idNovo, idVelho, fanEntrada);
            for (int nf = 0; nf < fanEntrada.Fatias; nf++)
            {
                for (int nl = 0; nl < fanEntrada.Linhas; nl++)
                {
                    for (int nc = 0; nc < fanEntrada.Colunas; nc++)
                    {
                        if (fanSaida[nf, nl, nc] == idNovo)
                        {
                            int soma = ContaVizinhos27(idNovo, nl, nc, nf, fanSaida);//contei os vizinhos iguais
                            if (soma == 1)
                            {
                                // A zero result from FaceUmVizinhoIgual leaves the voxel
                                // untouched.
                                EnumFacesParalelepipedo face1Igual = FaceUmVizinhoIgual(idNovo, nl, nc, nf, fanSaida);
                                if (face1Igual != 0)
                                {
                                    // The redraw loop ends only when the drawn face differs from
                                    // face1Igual.
                                    EnumFacesParalelepipedo face = CPID.ObtemUmaFaceParalelepipedo();
                                    while (face == face1Igual)//tem que ser a face diferente
                                        face = CPID.ObtemUmaFaceParalelepipedo();
                                    // The face-to-axis mapping matches ConectaVoxelIsolado_0_1_2.
                                    // An unrecognised face returns null instead of the partly
                                    // modified volume.
                                    if (face == EnumFacesParalelepipedo.Esquerda)
                                    {
                                        // Recolours idVelho voxels toward column 0, stopping at
                                        // the first other label and before index 0.
                                        for (int p = nc - 1; p > 0; p--)
                                        {
                                            if (fanSaida[nf, nl, p] == idVelho)
                                                fanSaida[nf, nl, p] = idNovo;
                                            else
                                                break;
                                        }
                                    }
                                    else if (face == EnumFacesParalelepipedo.Direita)
                                    {
                                        // Walks toward higher columns, stopping before the last
                                        // one.
                                        for (int p = nc + 1; p < fanEntrada.Colunas - 1; p++)
                                        {
                                            if (fanSaida[nf, nl, p] == idVelho)
                                                fanSaida[nf, nl, p] = idNovo;
                                            else
                                                break;
                                        }
                                    }
                                    else if (face == EnumFacesParalelepipedo.Traseira)
                                    {
                                        // Walks toward row 0 at fixed slice and column.
                                        for (int p = nl - 1; p > 0; p--)
                                        {
                                            if (fanSaida[nf, p, nc] == idVelho)
                                                fanSaida[nf, p, nc] = idNovo;
                                            else
                                                break;
                                        }
                                    }
                                    else if (face == EnumFacesParalelepipedo.Frente)
                                    {
                                        // Walks toward higher rows, stopping before the last one.
                                        for (int p = nl + 1; p < fanEntrada.Linhas - 1; p++)
                                        {
                                            if (fanSaida[nf, p, nc] == idVelho)
                                                fanSaida[nf, p, nc] = idNovo;
                                            else
                                                break;
                                        }
                                    }
                                    else if (face == EnumFacesParalelepipedo.Acima)
                                    {
                                        // Walks toward slice 0 at fixed row and column.
                                        for (int p = nf - 1; p > 0; p--)
                                        {
                                            if (fanSaida[p, nl, nc] == idVelho)
                                                fanSaida[p, nl, nc] = idNovo;
                                            else
                                                break;
                                        }
                                    }
                                    else if (face == EnumFacesParalelepipedo.Abaixo)
                                    {
                                        // Walks toward higher slices, stopping before the last
                                        // one.
                                        for (int p = nf + 1; p < fanEntrada.Fatias - 1; p++)
                                        {
                                            if (fanSaida[p, nl, nc] == idVelho)
                                                fanSaida[p, nl, nc] = idNovo;
                                            else
                                                break;
                                        }
                                    }
                                    else
                                        return null;
                                }
                            }
                        }
                    }
                }
            }
            // ConectaVoxelIsolado_0_1_2 takes this result as the input for its own pass.
            return fanSaida;
        }

        //--------------------------------------------------------------------------

        public static int DiferencaNVoxels_Desejado_Menos_Atual(byte idASerContado, double percVoxelsDesejado, CFantoma fan)
        {
            // The product is truncated to int before the integer division by 100, so
            // percVoxelsDesejado is read as a percentage. For example, 1000 voxels at 12.34 gives
            // 12340 / 100 = 123.
            int nVoxelsDesejado = (int)(fan.NVoxels * percVoxelsDesejado) / 100;
            int nVoxelsAtual = (int)ContaVoxels(idASerContado, fan);
            // A positive result means idASerContado needs that many more voxels to reach the
            // target; a negative result means it has that many too many.
            return nVoxelsDesejado - nVoxelsAtual;
        }
        

        //--------------------------------------------------------------------------

        public static CFantoma OuLogicoVoxelAVoxel(CFantoma fan1, CFantoma fan2)
        {
            // Nonzero voxels of the result are never overwritten, so fan1 wins wherever both
            // inputs are nonzero.
            CFantoma fanSaida = new CFantoma(fan1);
            // The loop runs over fanSaida's voxel count, so fan2 must have at least as many
            // voxels.
            for (uint nv = 0; nv < fanSaida.NVoxels; nv++)
                if (fan2[nv] != 0 && fanSaida[nv] == 0)
                    fanSaida[nv] = fan2[nv];
            // For example, values 0, 3, 0 in the first volume and 5, 5, 0 in the second give 5, 3,
            // 0.
            return fanSaida;
        }

        //--------------------------------------------------------------------------

        public static CFantoma CentralizaSGI(double valor, CFantoma fanEntrada)
        {
            // valor is truncated to a byte and used twice: as the label passed to ptMinMax3D and
            // as the background written to every output voxel.
            byte idValor = (byte)valor;
            CFantoma fanSaida = new CFantoma(fanEntrada.Size);
            // PSel supplies a size (SIZEI3D) and a corner (PTR3DLocalizacao) in input coordinates;
            // both drive the shift below.
            paralelepipedo PSel = CEstatistica.ptMinMax3D(idValor, fanEntrada);//Verifica a CLF Selecionada com um Valor Passado no Argumento
            // pto is the offset that centres a block of PSel's size in the output. For example,
            // 100 output columns and a 40-column block give pto.X = 30. The int cast happens
            // before the halving.
            Point3D pto = new Point3D((int)(fanSaida.Colunas - PSel.SIZEI3D.Colunas) / 2, (int)(fanSaida.Linhas - PSel.SIZEI3D.Linhas) / 2, (int)(fanSaida.Fatias - PSel.SIZEI3D.Fatias) / 2);
            uint nVoxel, linha, coluna, fatia, nVoxelEntrada;

            for (int f = 0; f < fanSaida.Fatias; f++)
                for (int l = 0; l < fanSaida.Linhas; l++)
                    for (int c = 0; c < fanSaida.Colunas; c++)
                    {
                        // Every voxel is first set to idValor, so any position that is not copied
                        // below keeps the background value.
                        nVoxel = fanSaida.VoxelAtual(f, l, c);
                        fanSaida[nVoxel] = idValor;
                        // Only voxels at or past the offset on all three axes can receive input
                        // data.
                        if (f >= pto.Z && l >= pto.Y && c >= pto.X)
                        {
                            // Maps output to input coordinates. With pto.X = 30 and a corner X of
                            // 12, output column 30 reads input column 12 and column 31 reads
                            // column 13. Copying continues past the block's extent for as long as
                            // the input has data.
                            linha = (uint)(l - pto.Y + PSel.PTR3DLocalizacao.Y);
                            coluna = (uint)(c - pto.X + PSel.PTR3DLocalizacao.X);
                            fatia = (uint)(f - pto.Z + PSel.PTR3DLocalizacao.Z);
                            // A coordinate that went negative wraps to a large uint in the cast
                            // above and fails this test, so it is never read.
                            if (fatia < fanEntrada.Fatias && linha < fanEntrada.Linhas && coluna < fanEntrada.Colunas)
                            {
                                nVoxelEntrada = fanEntrada.VoxelAtual(fatia, linha, coluna);
                                fanSaida[nVoxel] = fanEntrada[nVoxelEntrada];
                            }
                        }
                    }
            // The output keeps the input's size, so the block is repositioned, not cropped.
            return fanSaida;
        }


        //????????????????????????????????????????????????????????????????????????????????????

        public static CFantoma Centraliza(CFantoma fanEntrada)
        {
            // Uses label 0 both for the ptMinMax3D call and as the output background.
            return CentralizaSGI(0, fanEntrada);
        }


        //????????????????????????????????????????????????????????????????????????????????????

        public static CFantoma FantomaInvertido(CFantoma fanEntrada)
        {
            // Builds a same-size volume whose slice order is reversed, with rows and columns left
            // as they are.
            CFantoma fanSaida = new CFantoma(fanEntrada.Size);
            // Slice Fatin is copied to Fatias - 1 - Fatin. With 10 slices, slice 9 goes to 0 and
            // slice 0 goes to 9.
            int Fatin = (int)fanEntrada.Fatias - 1;
            while (Fatin >= 0)
            {
                for (int i = 0; i < fanEntrada.Linhas; i++)
                {
                    for (int j = 0; j < fanEntrada.Colunas; j++)
                        fanSaida[(int)fanSaida.Fatias - 1 - Fatin, i, j] = fanEntrada[Fatin, i, j];
                }
                // Ends after slice 0 has been copied.
                Fatin--;
            }
            // Every output voxel is written, because every source slice maps to exactly one target
            // slice.
            return fanSaida;
        }

        //??????????????????????????????????????????????????????????????????????????????????????????????

        public static PointCollection ColecaoPtr2dXYAcumuladoNormalizado(PointCollection colecaoPtr2dXY)
        {
            // Builds a cumulative series in which each point keeps its X and whose Y is the
            // running sum of Y values divided by the total from CMatematica.Soma.
            PointCollection clfAcum = new PointCollection();
            double p1, p2;
            // An empty collection fails at the [0] access below, before any point is added.
            double soma = CMatematica.Soma(colecaoPtr2dXY, false);
            // The first point's Y is its own share of the total.
            clfAcum.Add(new Point(colecaoPtr2dXY[0].X, colecaoPtr2dXY[0].Y / soma));//Ptr0
            for (int i = 1; i < colecaoPtr2dXY.Count; i++)
            {
                // p1 is read from clfAcum, so it already holds the divided running sum of every
                // earlier point.
                p1 = clfAcum[i - 1].Y;//clf acumulada ou serie int acumulada ou histograma acumulado SEM NORMALIZAR
                p2 = colecaoPtr2dXY[i].Y / soma;
                // For example, if the Y values are 2, 3, 5 and the total is 10, the output Y
                // values are 0.2, 0.5 and 1.0.
                clfAcum.Add(new Point(colecaoPtr2dXY[i].X, p1 + p2));
            }
            // The result has exactly as many points as the input.
            return clfAcum;
        }

        //??????????????????????????????????????????????????????????????????????????????????????????????

        public static PointCollection TamanhosClustersMinMaxCLF(CFantoma fan, byte idCluster)
        {
            // The result holds three points, each pairing the X of PontoMinimo with the X of
            // PontoMaximo for one ContaClusters result.
            PointCollection cleMinMaxAcum = new PointCollection();
            // The first point uses the volume as given.
            PointCollection cleSelecionada = ContaClusters(fan, idCluster);
            Point ptMin = CEstatistica.PontoMinimo(cleSelecionada, true);
            Point ptMax = CEstatistica.PontoMaximo(cleSelecionada, true);
            cleMinMaxAcum.Add(new Point(ptMin.X, ptMax.X));

            // The second point uses the volume with columns and rows exchanged by
            // TrocarColunasPorLinhas, so ContaClusters runs along the other axis.
            CFantoma fanC1L2 = TrocarColunasPorLinhas(fan);
            cleSelecionada = ContaClusters(fanC1L2, idCluster);
            ptMin = CEstatistica.PontoMinimo(cleSelecionada, true);
            ptMax = CEstatistica.PontoMaximo(cleSelecionada, true);
            cleMinMaxAcum.Add(new Point(ptMin.X, ptMax.X));

            // The third point uses the volume with columns and slices exchanged by
            // TrocarColunasPorFatias.
            CFantoma fanC1F2 = TrocarColunasPorFatias(fan);
            cleSelecionada = ContaClusters(fanC1F2, idCluster);
            ptMin = CEstatistica.PontoMinimo(cleSelecionada, true);
            ptMax = CEstatistica.PontoMaximo(cleSelecionada, true);
            cleMinMaxAcum.Add(new Point(ptMin.X, ptMax.X));

            // The order is fixed: original, columns-rows exchange, then columns-slices exchange.
            return cleMinMaxAcum;
        }// fim CLF

        //??????????????????????????????????????????????????????????????????????????????????????????????

        public static Point3D CossenosDiretores(Point3D ptr3dProbAcumuladaCLF)
        {
            // Point3D is a struct, so ponto is a separate copy and dividing it leaves the argument
            // unchanged.
            Point3D ponto = ptr3dProbAcumuladaCLF;
            // Scaling makes the components add up to 1 whenever they do not already.
            double SomaPontoX3 = ptr3dProbAcumuladaCLF.X + ptr3dProbAcumuladaCLF.Y +
                ptr3dProbAcumuladaCLF.Z;
            if (SomaPontoX3 != 1) // Caso a soma das clf's for diferente de 1
            {
                ponto.X /= SomaPontoX3;
                ponto.Y /= SomaPontoX3;
                ponto.Z /= SomaPontoX3;
            }
            // cosGama is the square root of the normalised Z, made negative half the time by a
            // ranu() draw. For example, Z = 0.25 gives +0.5 or -0.5.
            double cosGama = (CGNA.ranu() > 0.5) ? Math.Sqrt(ponto.Z) : (Math.Sqrt(ponto.Z) * -1);
            // cosAlfa holds 2π times a ranu() draw, used below as an angle for Math.Cos and
            // Math.Sin rather than as a cosine.
            double cosAlfa = 2 * Math.PI * CGNA.ranu();
            // aux01 is the remaining length sqrt(1 - cosGama²), so the three returned components
            // always have squares summing to 1. For Z = 0.25, aux01 is about 0.866.
            double aux01 = Math.Sqrt(1 - cosGama * cosGama);
            double cosFi = aux01 * Math.Cos(cosAlfa);
            double cosBeta = aux01 * Math.Sin(cosAlfa);
            // Only the normalised Z shapes the result directly; X and Y matter only through the
            // normalising sum.
            return new Point3D(cosFi, cosBeta, cosGama);
        }
        //??????????????????????????????????????????????????????????????????????????????????????????????
        public static CFantoma ColocaFantomaNumaCaixa(byte idParede, Point3D ptr3dParedes, CFantoma fanEntrada)
        {
            // The output is larger by twice each wall width on its axis and is built with idParede
            // as its second constructor argument. The wall widths are truncated to int.
            CFantoma fanSaida = new CFantoma(new Szi3D((int)(fanEntrada.Fatias + 2 * ptr3dParedes.Z), (int)(fanEntrada.Linhas + 2 * ptr3dParedes.Y), (int)(fanEntrada.Colunas + 2 * ptr3dParedes.X)), idParede);
            // c0 comes from Z and offsets slices, l0 comes from Y and offsets rows, and f0 comes
            // from X and offsets columns.
            int c0 = (int)ptr3dParedes.Z;
            int l0 = (int)ptr3dParedes.Y;
            int f0 = (int)ptr3dParedes.X;
            // Copies the input into the centre. With walls (X = 2, Y = 3, Z = 1) and an input of
            // 10 slices, 20 rows and 30 columns, the output is 12 × 26 × 34, and input voxel (0,
            // 0, 0) lands at (1, 3, 2).
            for (int f = c0; f < fanSaida.Fatias - c0; f++)
                for (int l = l0; l < fanSaida.Linhas - l0; l++)
                    for (int c = f0; c < fanSaida.Colunas - f0; c++)
                        fanSaida[f, l, c] = fanEntrada[f - c0, l - l0, c - f0];
            // Voxels outside the copied block keep whatever the constructor set.
            return fanSaida;
        }


        //??????????????????????????????????????????????????????????????????????????????????????????????

        public static CFantoma ColocaFantomaNumaCaixa_FwfPoint3DCollection(AdicoesSGIXYZ dados,
                                                                           CFantoma fanEntrada)
        {
            // Reads six points. In each, X is a wall thickness and Y is that wall's label, with
            // entries 0–1 for columns, 2–3 for rows and 4–5 for slices, so at least six points are
            // needed.
            CPointCollection ptr2d_XCLF_YIDs = dados.colecaoPtr2d_XCLF_YIDs;
            uint parede1 = (uint)ptr2d_XCLF_YIDs[0].X;
            uint parede2 = (uint)ptr2d_XCLF_YIDs[1].X;
            uint parede3 = (uint)ptr2d_XCLF_YIDs[2].X;
            uint parede4 = (uint)ptr2d_XCLF_YIDs[3].X;
            uint parede5 = (uint)ptr2d_XCLF_YIDs[4].X;
            uint parede6 = (uint)ptr2d_XCLF_YIDs[5].X;
            // Each axis grows by the sum of its two walls. For example, parede5 = 2 and parede6 =
            // 3 add 5 slices.
            uint Fatias = parede5 + parede6;
            uint Linhas = parede3 + parede4;
            uint Colunas = parede1 + parede2;
            // This constructor takes no label argument, so voxels the loop below does not write
            // keep the constructor's initial contents.
            CFantoma fanSaida = new CFantoma(fanEntrada.Fatias + Fatias, fanEntrada.Linhas + Linhas, fanEntrada.Colunas + Colunas);

            byte id1 = (byte)ptr2d_XCLF_YIDs[0].Y;
            byte id2 = (byte)ptr2d_XCLF_YIDs[1].Y;
            byte id3 = (byte)ptr2d_XCLF_YIDs[2].Y;
            byte id4 = (byte)ptr2d_XCLF_YIDs[3].Y;
            byte id5 = (byte)ptr2d_XCLF_YIDs[4].Y;
            byte id6 = (byte)ptr2d_XCLF_YIDs[5].Y;
            byte idSaida = 0;

            // Every slice is visited, but rows and columns run only from 1 to size - 2, so the
            // first and last row and column of each slice are never written here.
            for (uint f = 0; f < fanSaida.Fatias; f++)
                for (uint l = 1; l < fanSaida.Linhas - 1; l++)
                    for (uint c = 1; c < fanSaida.Colunas - 1; c++)
                    {
                        // Slices before the input get id5, except rows at or past parede3 + input
                        // rows, which get id4.
                        if (f < parede5)//idParede5  //z  
                        {
                            idSaida = id5;
                            if (l >= parede3 + fanEntrada.Linhas)//ao lado, na direita
                                idSaida = id4;
                        }
                        else if (f < parede5 + fanEntrada.Fatias)
                        {
                            if (l < parede3)//acima
                                idSaida = id3;
                            else if (l < parede3 + fanEntrada.Linhas)
                            {
                                // In the input's rows, columns are split into id1, the input voxel
                                // shifted back by the wall widths, and id2. For example, with
                                // parede5 = 2, parede3 = 1 and parede1 = 4, output (2, 1, 4)
                                // copies input (0, 0, 0).
                                if (c < parede1)//idParede1  //  x  
                                    idSaida = id1;
                                else if (c < parede1 + fanEntrada.Colunas)//Meio
                                    idSaida = fanEntrada[f - parede5, l - parede3, c - parede1];
                                else//idParede2
                                    idSaida = id2;
                            }
                            else if (l < fanSaida.Linhas - 1)//abaixo
                                idSaida = id4;
                        }
                        else//idParede6
                        {
                            // Slices after the input get id6, with the same id4 override for
                            // trailing rows as the leading slices.
                            idSaida = id6;
                            if (l >= parede3 + fanEntrada.Linhas)//ao lado, na direita  //y
                                idSaida = id4;
                        }
                        // idSaida is assigned on every branch reachable inside these loops before
                        // this write.
                        fanSaida[f, l, c] = idSaida;
                    }
            return fanSaida;
        }

        //------------------------------------------------------------------------------------

        public static Rectangle RetanguloMaximo(BMP bmp)
        {
            // Starting xMin and yMin at Int32.MaxValue and the maxima at 0 lets the first nonzero
            // pixel set all four bounds.
            int xMin = Int32.MaxValue;
            int yMin = Int32.MaxValue;
            int xMax = 0;
            int yMax = 0;
            byte byteRGB;
            for (int y = 0; y < bmp.Height; y++)
            {
                for (int x = 0; x < bmp.Width; x++)
                {
                    // A pixel counts when CConverte.ToByte gives a nonzero value for its colour.
                    // GetPixel is called once for each pixel.
                    byteRGB = CConverte.ToByte(bmp.GetPixel(x, y));
                    if (byteRGB != 0)
                    {
                        xMin = Math.Min(xMin, x);
                        xMax = Math.Max(xMax, x);
                        yMin = Math.Min(yMin, y);
                        yMax = Math.Max(yMax, y);
                    }
                }
            }
            // Both bounds are inclusive, hence the +1. For example, nonzero pixels at x from 3 to
            // 7 give width 5.
            return new Rectangle(new System.Drawing.Point(xMin, yMin), new System.Drawing.Size(xMax - xMin + 1, yMax - yMin + 1));
        }

        //**************************************************************

        public uint VoxelAtual(uint f, uint l, uint c)
        {
            // Row-major linear index. If NVoxelsPorFatia is 12 and Colunas is 4, (2, 1, 3) gives
            // 24 + 4 + 3 = 31.
            return f * NVoxelsPorFatia + l * Colunas + c;
        }

        //------------------------------------------------------------------

        public uint VoxelAtual(int f, int l, int c)
        {            
            // Each int is cast to uint before the arithmetic, so a negative coordinate wraps to a
            // large value instead of giving a negative index.
            return (uint)f * NVoxelsPorFatia + (uint)l * Colunas + (uint)c;
        }

        //------------------------------------------------------------------

        public uint FatiaAtual(uint nVoxelAtual)
        {
            // Integer division by the slice size. Continuing the example, 31 / 12 = 2.
            return  (nVoxelAtual / NVoxelsPorFatia);
        }

        //------------------------------------------------------------------

        public uint LinhaAtual(uint nVoxelAtual)
        {
            // Removes the whole slices, then divides by the row length: (31 - 24) / 4 = 1.
            return (nVoxelAtual - FatiaAtual(nVoxelAtual) * NVoxelsPorFatia) / Colunas;
        }

        //------------------------------------------------------------------

        public uint ColunaAtual(uint nVoxelAtual)
        {
            // What remains after the slice and row offsets is the column: 31 - 24 - 4 = 3, which
            // recovers (2, 1, 3).
            return (nVoxelAtual - FatiaAtual(nVoxelAtual) * NVoxelsPorFatia - LinhaAtual(nVoxelAtual) * Colunas);
        }

        //------------------------------------------------------------------------------

        public void Dispose()
        {
            // Drops the voxel buffer and name and zeroes the dimensions, leaving an empty object
            // rather than a null one.
            buf1D = null;
            nome = null;
            linhas = 0;
            colunas = 0;
            fatias = 0;
            // size is set to a default Szi3D so it matches the zeroed linhas, colunas and fatias.
            size = new Szi3D();
        }

        //======================================================================
        //  Método: LiberaEAnula()
        //------------------------------------------------------------------------------
        // Função.: Libera Objeto e anula a referência do mesmo.
        //------------------------------------------------------------------------------
        // Parametros: fanEntrada
        //------------------------------------------------------------------------------ 
        public static void LiberaEAnula(CFantoma fanEntrada)
        {
            // Dispose runs before the null test, so the argument must be a live object.
            fanEntrada.Dispose();
            if (fanEntrada != null)
                fanEntrada = null;
        }

        //======================================================================
        //  Método: LiberaEAnula()
        //------------------------------------------------------------------------------
        // Função.: Libera Objeto e anula a referência do mesmo.
        //------------------------------------------------------------------------------
        // Parametros: vtfanEntrada
        //------------------------------------------------------------------------------ 
        public static void LiberaEAnula(CFantoma[] vtfanEntrada)
        {
            // Each element is disposed and then set to null in the caller's array, which the
            // caller sees because the array is passed by reference.
            for (int i = 0; i < vtfanEntrada.Length; i++)
            {
                vtfanEntrada[i].Dispose();
                if (vtfanEntrada[i] != null)
                    vtfanEntrada[i] = null;
            }
        }

        //======================================================================
        //  Método: LiberaEAnula()
        //------------------------------------------------------------------------------
        // Função.: Libera Objetos e anula as referências dos mesmos.
        //------------------------------------------------------------------------------
        // Parametros: fanEntrada1, fanEntrada2
        //------------------------------------------------------------------------------ 
        public static void LiberaEAnula(CFantoma fanEntrada1, CFantoma fanEntrada2)
        {
            // Releases both volumes in order through the single-object overload.
            LiberaEAnula(fanEntrada1);
            LiberaEAnula(fanEntrada2);
        }

        //***********************************************************************************

        public static void LiberaObjetoVoltaLegedaCursorPadroes(FORMA forma, string strLegendaPadrao, CFantoma fan)
        {
            // Releases the volume first, then restores the form's caption and cursor through
            // CControles with the given caption.
            LiberaEAnula(fan);
            CControles.RestabeleceLegendaCursorPadroes(forma, strLegendaPadrao);
        }

        //--------------------------------------------------------------------------------------

        public static void LiberaObjetoVoltaLegedaCursorPadroes(FORMA forma, string strLegendaPadrao,
                                                                CFantoma fan, BMP bmp)
        {
            // Releases the volume and the bitmap before the form is restored.
            LiberaEAnula(fan);
            CPID.LiberaEAnula(bmp);
            CControles.RestabeleceLegendaCursorPadroes(forma, strLegendaPadrao);
        }

        //------------------------------------------------------------------------------------

        public static void LiberaObjetoVoltaLegedaCursorPadroes(FORMA forma, string strLegendaPadrao,
                                                                CFantoma fan1, CFantoma fan2)
        {
            // Same order as the single-volume overload, applied to two volumes.
            LiberaEAnula(fan1, fan2);
            CControles.RestabeleceLegendaCursorPadroes(forma, strLegendaPadrao);
        }

        //------------------------------------------------------------------------------------

        public static void LiberaObjetoVoltaLegedaCursorPadroes(FORMA forma, string strLegendaPadrao,
                                                                CFantoma[] vtfan)
        {
            // Every element of the array is disposed and cleared before the form is restored.
            LiberaEAnula(vtfan);
            CControles.RestabeleceLegendaCursorPadroes(forma, strLegendaPadrao);
        }

        //====================================================================================

        public static CFantoma Mascaras2D_FclfR(FormaCLF fclf, CFantoma fan)
        {
            // The mask label comes from fclf.ToByte().
            byte idMascaras = fclf.ToByte();
            CFantoma fanSaida = new CFantoma(fan.Size);
            BMP bmp, bmpSaida;

            // Builds the output one slice at a time: each slice becomes a monochromatic bitmap,
            // CPID.Mascara2D is applied with the label, and CMatematica.Adicao places the result
            // in slice i of fanSaida.
            for (int i = 0; i < fanSaida.Fatias; i++)
            {
                bmp = CPID.ToBitmap(EnumVisualBMP.Monochromatic, i, fan);
                bmpSaida = CPID.Mascara2D(idMascaras, bmp);
                CMatematica.Adicao((uint)i, bmpSaida, fanSaida);
            }
            return fanSaida;
        }

        //------------------------------------------------------------------

        public static CFantoma Mascaras2D(int flagC1L2F3, byte idMascaras, CFantoma fan)
        {
            // flagC1L2F3 selects the axis along which spans are filled: 1 for rows within each
            // column, 2 for columns within each row, 3 for slices at each (row, column). Any other
            // value returns null.
            CFantoma fanSaida = new CFantoma(fan.Size, 0);
            int inicio, fim, aux;
            uint f, l, c;
            if (flagC1L2F3 == 1)//Coluna
            {
                for (f = 0; f < fan.Fatias; f++)
                    for (c = 0; c < fan.Colunas; c++)
                    {
                        // Lines for which CMatematica.SomaColuna returns 0 are skipped and stay 0
                        // in the output.
                        aux = CMatematica.SomaColuna((int)f, (int)c, fan);
                        if (aux != 0)
                        {
                            // inicio and fim start at the int extremes so the first nonzero voxel
                            // sets both bounds.
                            inicio = Int32.MaxValue;
                            fim = Int32.MinValue;
                            for (l = 0; l < fan.Linhas; l++)
                                if (fan[f, l, c] != 0)
                                {
                                    inicio = Math.Min(inicio, (int)l);
                                    fim = Math.Max(fim, (int)l);
                                }
                            // Fills the whole closed span, gaps included. For example, nonzero
                            // voxels at rows 3 and 8 make rows 3 through 8 all idMascaras.
                            for (l = (uint)inicio; l <= fim; l++)
                                fanSaida[f, l, c] = idMascaras;
                        }
                    }
            }
            else if (flagC1L2F3 == 2)//Linha
            {
                for (f = 0; f < fan.Fatias; f++)
                    for (l = 0; l < fan.Linhas; l++)
                    {
                        // The same scheme as the column case, using SomaLinha and scanning columns
                        // along one row.
                        aux = CMatematica.SomaLinha((int)f, (int)l, fan);
                        if (aux != 0)
                        {
                            inicio = Int32.MaxValue;
                            fim = Int32.MinValue;
                            for (c = 0; c < fan.Colunas; c++)
                                if (fan[f, l, c] != 0)
                                {
                                    inicio = Math.Min(inicio, (int)c);
                                    fim = Math.Max(fim, (int)c);
                                }
                            // The span covers every column from the first to the last nonzero
                            // voxel in the row.
                            for (c = (uint)inicio; c <= fim; c++)
                                fanSaida[f, l, c] = idMascaras;
                        }
                    }
            }
            else if (flagC1L2F3 == 3)//Fatia
            {
                for (l = 0; l < fan.Linhas; l++)
                    for (c = 0; c < fan.Colunas; c++)
                    {
                        // Uses SomaFatia per (row, column) and scans through the slices.
                        aux = CMatematica.SomaFatia((int)l, (int)c, fan);
                        if (aux != 0)
                        {
                            inicio = Int32.MaxValue;
                            fim = Int32.MinValue;
                            for (f = 0; f < fan.Fatias; f++)
                                if (fan[f, l, c] != 0)
                                {
                                    inicio = Math.Min(inicio, (int)f);
                                    fim = Math.Max(fim, (int)f);
                                }
                            // Fills slices from the first to the last nonzero one at this row and
                            // column.
                            for (f = (uint)inicio; f <= fim; f++)
                                fanSaida[f, l, c] = idMascaras;
                        }
                    }
            }
            else
                return null;
            // The output has the input's size; only filled spans are nonzero.
            return fanSaida;
        }

        //----------------------------------------------------------------

        public static void Mascaras3D_FclfR(FORMA forma, string strInicio, string strFim, FormaCLF fclf,
                                            OFD dlgOpenSGI)
        {
            // The mask label comes from fclf. Output files are written to the folder of the file
            // chosen in dlgOpenSGI.
            byte idMascaras = fclf.ToByte();
            string diretorioSaida = Path.GetDirectoryName(dlgOpenSGI.FileName);
            string strLegendaAnterior = forma.Text;
            // The input volume is loaded once and reused for every label.
            CFantoma fanEntrada = ToCFantomaEntrada(forma, dlgOpenSGI, strInicio);
            // The label format width comes from the largest entry in the table, so file names sort
            // in label order.
            string strFormato = CString.StrFormato((int)CEstatistica.Maximo(CPID.vtiRotulosMascarasLogicas_AND_OR));
            CFantoma fanSaida;
            for (int i = 0; i < CPID.vtiRotulosMascarasLogicas_AND_OR.Length; i++)
            {
                // The caption shows progress as step i + 1 of the table's length.
                forma.Text = string.Format("Obtendo a {0}a. de {1} Pilhas de Imagens de Máscaras Baseadas nos Pixels nas Extremidades nas 3 Direções e nas Operações de Lógicas OU / E...", (i + 1), CPID.vtiRotulosMascarasLogicas_AND_OR.Length);
                // Each label in the table selects one combination in Mascaras3D.
                fanSaida = Mascaras3D(new Point(idMascaras, CPID.vtiRotulosMascarasLogicas_AND_OR[i]), fanEntrada);
                fanSaida.Nome = string.Format("{0}//Mascara3D_{1}.sgi", diretorioSaida, CPID.vtiRotulosMascarasLogicas_AND_OR[i].ToString(strFormato));
                CIO.WriteSGI(fanSaida);
                // Each result is written and released before the next label is processed, so only
                // one output volume is held at a time.
                LiberaEAnula(fanSaida);
            }
            // Restores the caption saved before the loop, then calls FechaAplicativoWF with strFim
            // formatted with the output folder.
            CControles.RestabeleceLegendaCursorPadroes(forma, strLegendaAnterior);
            CControles.FechaAplicativoWF(string.Format(strFim, diretorioSaida), CControles.strMensagemBoxFim);
        }

        //------------------------------------------------------------------

        public static CFantoma Mascaras3D_FclfPt2(FormaCLF fclf, CFantoma fan)
        {
            // Mask label and combination label come from fclf.ToPointWPF(), with X as the label
            // and Y as the combination.
            return Mascaras3D(fclf.ToPointWPF(), fan);
        }

        //-------------------------------------------------------------------

        public static CFantoma Mascaras3D(Point ptr2d_IdMascaraRotuloOperacao, CFantoma fan)
        {
            // X is the output label and Y selects the combination by matching an entry of
            // CPID.vtiRotulosMascarasLogicas_AND_OR. The range tests rely on the table's entries
            // increasing with index.
            byte idMascaras = (byte)ptr2d_IdMascaraRotuloOperacao.X;
            int rotulo = (int)ptr2d_IdMascaraRotuloOperacao.Y;
            CFantoma aux1 = null, aux2 = null, aux3 = null, fanSaida = null;
            // Labels below entry 3 pick a single axis. Entry 0 is columns, entry 1 is rows, and
            // anything else in this range is slices.
            if (rotulo < CPID.vtiRotulosMascarasLogicas_AND_OR[3])
            {
                if (rotulo == CPID.vtiRotulosMascarasLogicas_AND_OR[0])
                    fanSaida = Mascaras2D(1, idMascaras, fan);
                else if (rotulo == CPID.vtiRotulosMascarasLogicas_AND_OR[1])
                    fanSaida = Mascaras2D(2, idMascaras, fan);
                else
                    fanSaida = Mascaras2D(3, idMascaras, fan);
            }
            else if (rotulo < CPID.vtiRotulosMascarasLogicas_AND_OR[6])
            {
                // Entries 3 to 5 combine two axes with AND: column with row, column with slice,
                // and row with slice.
                if (rotulo == CPID.vtiRotulosMascarasLogicas_AND_OR[3])
                    fanSaida = OperacaoAND(idMascaras, Mascaras2D(1, idMascaras, fan), Mascaras2D(2, idMascaras, fan));
                else if (rotulo == CPID.vtiRotulosMascarasLogicas_AND_OR[4])
                    fanSaida = OperacaoAND(idMascaras, Mascaras2D(1, idMascaras, fan), Mascaras2D(3, idMascaras, fan));
                else if (rotulo == CPID.vtiRotulosMascarasLogicas_AND_OR[5])
                    fanSaida = OperacaoAND(idMascaras, Mascaras2D(2, idMascaras, fan), Mascaras2D(3, idMascaras, fan));
            }
            else if (rotulo < CPID.vtiRotulosMascarasLogicas_AND_OR[9])
            {
                // Entries 6 to 8 use the same pairs with OR. A label in a range that matches none
                // of its entries leaves fanSaida null.
                if (rotulo == CPID.vtiRotulosMascarasLogicas_AND_OR[6])
                    fanSaida = OperacaoOR(idMascaras, Mascaras2D(1, idMascaras, fan), Mascaras2D(2, idMascaras, fan));
                else if (rotulo == CPID.vtiRotulosMascarasLogicas_AND_OR[7])
                    fanSaida = OperacaoOR(idMascaras, Mascaras2D(1, idMascaras, fan), Mascaras2D(3, idMascaras, fan));
                else if (rotulo == CPID.vtiRotulosMascarasLogicas_AND_OR[8])
                    fanSaida = OperacaoOR(idMascaras, Mascaras2D(2, idMascaras, fan), Mascaras2D(3, idMascaras, fan));
            }
            else if (rotulo <= CPID.vtiRotulosMascarasLogicas_AND_OR[18])
            {
                // Entries 9 to 18 all need the three single-axis masks, so they are built once and
                // shared.
                aux1 = Mascaras2D(1, idMascaras, fan);
                aux2 = Mascaras2D(2, idMascaras, fan);
                aux3 = Mascaras2D(3, idMascaras, fan);

                if (rotulo < CPID.vtiRotulosMascarasLogicas_AND_OR[12])
                {
                    // Entries 9 to 11 AND two pairwise ORs. For example, entry 9 is (column OR
                    // row) AND (column OR slice).
                    if (rotulo == CPID.vtiRotulosMascarasLogicas_AND_OR[9])
                        fanSaida = OperacaoAND(idMascaras, OperacaoOR(idMascaras, aux1, aux2),
                                                           OperacaoOR(idMascaras, aux1, aux3));
                    else if (rotulo == CPID.vtiRotulosMascarasLogicas_AND_OR[10])
                        fanSaida = OperacaoAND(idMascaras, OperacaoOR(idMascaras, aux1, aux2),
                                                           OperacaoOR(idMascaras, aux2, aux3));
                    else if (rotulo == CPID.vtiRotulosMascarasLogicas_AND_OR[11])
                        fanSaida = OperacaoAND(idMascaras, OperacaoOR(idMascaras, aux1, aux3),
                                                           OperacaoOR(idMascaras, aux2, aux3));
                }
                else if (rotulo < CPID.vtiRotulosMascarasLogicas_AND_OR[15])
                {
                    // Entries 12 to 14 OR two pairwise ANDs, using the same pair choices as 9 to
                    // 11.
                    if (rotulo == CPID.vtiRotulosMascarasLogicas_AND_OR[12])
                        fanSaida = OperacaoOR(idMascaras, OperacaoAND(idMascaras, aux1, aux2),
                                                          OperacaoAND(idMascaras, aux1, aux3));
                    else if (rotulo == CPID.vtiRotulosMascarasLogicas_AND_OR[13])
                        fanSaida = OperacaoOR(idMascaras, OperacaoAND(idMascaras, aux1, aux2),
                                                          OperacaoAND(idMascaras, aux2, aux3));
                    else if (rotulo == CPID.vtiRotulosMascarasLogicas_AND_OR[14])
                        fanSaida = OperacaoOR(idMascaras, OperacaoAND(idMascaras, aux1, aux3),
                                                          OperacaoAND(idMascaras, aux2, aux3));
                }
                else if (rotulo == CPID.vtiRotulosMascarasLogicas_AND_OR[15])
                    fanSaida = OperacaoAND(idMascaras, OperacaoOR(idMascaras, aux1, aux2),
                                                       OperacaoOR(idMascaras, aux1, aux3),
                                                       OperacaoOR(idMascaras, aux2, aux3));
                else if (rotulo == CPID.vtiRotulosMascarasLogicas_AND_OR[16])
                    fanSaida = OperacaoOR(idMascaras, OperacaoAND(idMascaras, aux1, aux2),
                                                      OperacaoAND(idMascaras, aux1, aux3),
                                                      OperacaoAND(idMascaras, aux2, aux3));
                else if (rotulo == CPID.vtiRotulosMascarasLogicas_AND_OR[17])
                    fanSaida = OperacaoAND(idMascaras, aux1, aux2, aux3);
                else if (rotulo == CPID.vtiRotulosMascarasLogicas_AND_OR[18])
                    fanSaida = OperacaoOR(idMascaras, aux1, aux2, aux3);

            }
            else
                return null;
            // Labels above entry 18 return null. Results of OperacaoAND and OperacaoOR always hold
            // only 0 and idMascaras.
            return fanSaida;

        }

        //-------------------------------------------------------------------

        public static CFantoma OperacaoAND(byte idSaida, CFantoma fanEntrada1, CFantoma fanEntrada2)
        {
            // All three dimensions must match; otherwise an ArgumentException is thrown before any
            // output is made.
            if (fanEntrada1.Fatias != fanEntrada2.Fatias || fanEntrada1.Colunas != fanEntrada2.Colunas ||
                fanEntrada1.Linhas != fanEntrada2.Linhas)
                throw new ArgumentException("Os fantomas devem ter dimensões iguais!!!");
            CFantoma fanSaida = new CFantoma(fanEntrada1.Size);
            for (uint nVoxel = 0; nVoxel < fanSaida.NVoxels; nVoxel++)
            {
                // A voxel becomes idSaida when the product of the two input values is nonzero and
                // 0 otherwise, so input labels are not carried over.
                if (fanEntrada1[nVoxel] * fanEntrada2[nVoxel] != 0)
                    fanSaida[nVoxel] = idSaida;
                else
                    fanSaida[nVoxel] = 0;
            }
            // The output has the first input's size.
            return fanSaida;
        }
        //-------------------------------------------------------------------

        public static CFantoma OperacaoAND(byte idSaida, CFantoma fanEntrada1, CFantoma fanEntrada2,
                                           CFantoma fanEntrada3)
        {
            // The three-input AND is two pairwise ANDs. The intermediate holds only idSaida and 0,
            // which preserves the nonzero test.
            return OperacaoAND(idSaida, OperacaoAND(idSaida, fanEntrada1, fanEntrada2), fanEntrada3);
        }

        //-------------------------------------------------------------------

        public static CFantoma OperacaoOR(byte idSaida, CFantoma fanEntrada1, CFantoma fanEntrada2)
        {
            // Same dimension check as OperacaoAND.
            if (fanEntrada1.Fatias != fanEntrada2.Fatias || fanEntrada1.Colunas != fanEntrada2.Colunas ||
                fanEntrada1.Linhas != fanEntrada2.Linhas)
                throw new ArgumentException("Os fantomas devem ter dimensões iguais!!!");
            CFantoma fanSaida = new CFantoma(fanEntrada1.Size);
            for (uint nVoxel = 0; nVoxel < fanSaida.NVoxels; nVoxel++)
            {
                // A voxel becomes idSaida when the sum of the two input values is nonzero and 0
                // otherwise.
                if (fanEntrada1[nVoxel] + fanEntrada2[nVoxel] != 0)
                    fanSaida[nVoxel] = idSaida;
                else
                    fanSaida[nVoxel] = 0;
            }
            // For example, inputs 0 and 4 give idSaida, and inputs 0 and 0 give 0.
            return fanSaida;
        }

        //-------------------------------------------------------------------

        public static CFantoma OperacaoOR(byte idSaida, CFantoma fanEntrada1, CFantoma fanEntrada2,
                                          CFantoma fanEntrada3)
        {
            // Chains two pairwise ORs, so a voxel is set when the sum test passes at either step.
            return OperacaoOR(idSaida, OperacaoOR(idSaida, fanEntrada1, fanEntrada2), fanEntrada3);
        }
        

    }//fim CFantoma
}
