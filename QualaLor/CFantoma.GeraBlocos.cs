/*
 * Fills a CFantoma voxel volume with straight runs of 255-valued voxels, each laid along one axis:
 * columns, rows or slices. Each generator repeats one cycle: pick the axis by comparing a uniform
 * draw with the cumulative thresholds in ptr3dProbAcumuladaCLF, draw a run length, pick a random
 * seed voxel, then walk from the seed while the run stays inside the volume and within that
 * length. Run lengths come from a min/max range scaled by CGNA.rannt, from uniform or Minimo-based
 * draws chosen by flagFDP, or from a cumulative table. Overloads that build a new phantom stop
 * once a seed count derived from two percentages is reached. Overloads that take an existing fan
 * add a voxel only when its neighbour count for 255 reaches a minimum, and they lower that minimum
 * after long stretches without growth. FaceUmVizinhoIgual and the two Decrescente methods work on
 * voxel ids instead: one finds the face of a matching neighbour, the others replace ids under a
 * neighbour threshold that steps down.
 */
using System;
using System.Windows.Media;
using System.Windows.Media.Media3D;

namespace QualaLor
{
    public partial class CFantoma
    {
        /// <summary>
        /// Builds a new phantom of the given size and fills it with runs until the filled count
        /// reaches the seed quota. Each run's axis is picked by ptr3dProbAcumuladaCLF, and its
        /// direction by a fair coin. Its length comes from rannt when bUsandoNT is true, or from
        /// the axis's cumulative table when it is false.
        /// </summary>
        public static CFantoma FantomaSintetico_SementesClusters(bool bUsandoNT, double percAmostraVoxels, double percSementesVoxels, Point3D ptr3d_NC_NL_NF,
            Point3D ptr3dProbAcumuladaCLF,
            PointCollection colecaoPtr2dCLFMinMaxX, PointCollection colecaoPtr2dCLFGamaDelta,
            PointCollection colecaoPtr2dXYorAcumColunas, PointCollection colecaoPtr2dXYorAcumLinhas, PointCollection colecaoPtr2dXYorAcumFatias)
        {
            // A voxel is treated as empty when it holds 0, and it is marked by writing 255.
            CFantoma fan = new CFantoma(ptr3d_NC_NL_NF);
            // Worked example: 1,000,000 voxels with percAmostraVoxels 10 gives a sample of 100,000
            // voxels.
            uint nVoxelsAmostra = (uint)(percAmostraVoxels * fan.NVoxels / 100);
            // The product is truncated to uint before the integer division by 100, so
            // percSementesVoxels 5 on 100,000 gives 5,000 seeds to fill. A result of 0 skips the
            // loop and returns the phantom unfilled.
            uint nVoxelsSementes = (uint)(percSementesVoxels * nVoxelsAmostra) / 100;
            int planoAtual;
            // Declared outside the loop, so when neither rannt nor the table sets it in an
            // iteration, the length from the previous iteration is used again; it starts at 1.
            int NPassosPlanoAtual = 1, j = 0; //da semente até o fim do plano
            uint voxelSemente, ilinha, jcoluna, kfatia, voxelAserAdicionado, NVoxelsAdicionados = 0;

            //block structure "choices"
            double randomUsado_paraEscolherCLF, rNT_CMinimo0, rNT_DMaximoDelta = 1;
            // This placeholder is replaced on every iteration by one of the three axis tables;
            // only the table branch reads it.
            PointCollection colecaoPlanoAtual = new PointCollection();

            // Draws come from the shared generator, so calls made elsewhere on CGNA.randNativo
            // change this method's sequence.
            Random ran = CGNA.randNativo;

            // The quota is checked only between runs. A run that starts below the quota finishes,
            // so the final count can go past nVoxelsSementes.
            while (NVoxelsAdicionados < nVoxelsSementes)
            {
                //escolha do plano de crescimento
                randomUsado_paraEscolherCLF = ran.NextDouble();
                // X and Y are cumulative thresholds. With X = 0.3 and Y = 0.7, columns get 30% of
                // runs, rows 40% and slices 30%. If Y is not above X, the row branch can never be
                // chosen.
                if (randomUsado_paraEscolherCLF < ptr3dProbAcumuladaCLF.X)
                {
                    planoAtual = 1;
                    // Entry 0 of each parameter collection belongs to columns, entry 1 to rows and
                    // entry 2 to slices.
                    rNT_CMinimo0 = colecaoPtr2dCLFMinMaxX[0].X;
                    rNT_DMaximoDelta = colecaoPtr2dCLFMinMaxX[0].Y;
                    // The rannt length below is min + (max - min) * rannt + 0.5, truncated. With
                    // min 2, max 10 and a rannt value of 0.4, this is 2 + 3.2 + 0.5 = 5.7, which
                    // becomes 5.
                    double _NT_CGama = colecaoPtr2dCLFGamaDelta[0].X, _NT_DDelta = colecaoPtr2dCLFGamaDelta[0].Y;
                    colecaoPlanoAtual = colecaoPtr2dXYorAcumColunas;
                    //escolha do tamanho da propagação somente se usando NT
                    //NT normalizada
                    if (bUsandoNT == true)
                        NPassosPlanoAtual = (int)((rNT_DMaximoDelta - rNT_CMinimo0) * CGNA.rannt(_NT_DDelta, _NT_CGama) + rNT_CMinimo0 + 0.5);
                }
                else if (randomUsado_paraEscolherCLF < ptr3dProbAcumuladaCLF.Y)
                {
                    planoAtual = 2;
                    rNT_CMinimo0 = colecaoPtr2dCLFMinMaxX[1].X;
                    rNT_DMaximoDelta = colecaoPtr2dCLFMinMaxX[1].Y;
                    double _NT_CGama = colecaoPtr2dCLFGamaDelta[1].X, _NT_DDelta = colecaoPtr2dCLFGamaDelta[1].Y;
                    colecaoPlanoAtual = colecaoPtr2dXYorAcumLinhas;
                    //escolha do tamanho da propagação somente se usando NT
                    //NT normalizada
                    if (bUsandoNT == true)
                        NPassosPlanoAtual = (int)((rNT_DMaximoDelta - rNT_CMinimo0) * CGNA.rannt(_NT_DDelta, _NT_CGama) + rNT_CMinimo0 + 0.5);
                }
                else
                {
                    planoAtual = 3;
                    rNT_CMinimo0 = colecaoPtr2dCLFMinMaxX[2].X;
                    rNT_DMaximoDelta = colecaoPtr2dCLFMinMaxX[2].Y;
                    double _NT_CGama = colecaoPtr2dCLFGamaDelta[2].X, _NT_DDelta = colecaoPtr2dCLFGamaDelta[2].Y;
                    colecaoPlanoAtual = colecaoPtr2dXYorAcumFatias;
                    //escolha do tamanho da propagação somente se usando NT
                    //NT normalizada
                    if (bUsandoNT == true)
                        NPassosPlanoAtual = (int)((rNT_DMaximoDelta - rNT_CMinimo0) * CGNA.rannt(_NT_DDelta, _NT_CGama) + rNT_CMinimo0 + 0.5);
                }

                bool usePMR = ((ran.NextDouble() >= 0.5) ? true : false); //será a direção 0, maior para menor, caso seja falso. Sendo verdadeiro será 1, de menor para maior.                

                //NT escolhido por cdf acumulada
                if (bUsandoNT == false)
                {
                    //triângulo e trapezóide gera uma CDF acumulada superior côncava, abaixo da linha y=x
                    double NTEscolhida = ran.NextDouble();
                    // Searches for the half-open interval [Y_c, Y_c+1) that holds the draw. If the
                    // draw falls below the first Y or at or above the last Y, no interval matches
                    // and the previous length stays.
                    for (int c = 0; c < colecaoPlanoAtual.Count - 1; c++)
                        if (NTEscolhida >= colecaoPlanoAtual[c].Y && NTEscolhida < colecaoPlanoAtual[c + 1].Y)
                        {
                            // Interpolates between the two bracketing table points, then adds 0.5
                            // before truncation so the length is rounded to the nearest integer.
                            NPassosPlanoAtual = (int)(CMatematica.InterpolacaoLinear(true, NTEscolhida, colecaoPlanoAtual[c], colecaoPlanoAtual[c + 1]) + 0.5);
                            break;
                        }
                }

                // The seed is a flat index drawn uniformly over the whole volume, then split into
                // row, column and slice for the walk.
                voxelSemente = (uint)ran.Next(0, (int)fan.NVoxels);
                ilinha = fan.LinhaAtual(voxelSemente);
                jcoluna = fan.ColunaAtual(voxelSemente);
                kfatia = fan.FatiaAtual(voxelSemente);

                // An occupied seed makes the iteration add nothing, but its random draws are still
                // used up.
                if (fan[voxelSemente] == 0)
                {
                    j = 0;
                    uint i_Linha, j_Coluna, k_Fatia; //até que cruze uma das fronteiras deste plano, ou até que percorra o número passos desejado para este plano
                    i_Linha = ilinha;
                    j_Coluna = jcoluna;
                    k_Fatia = kfatia;
                    // The walk begins at the seed itself, so the seed is filled at step 0.
                    voxelAserAdicionado = voxelSemente;


                    //usePMR, false -> maior para menor, true -> menor para maior nas iterações 
                    while ((i_Linha >= 0 && i_Linha < fan.Linhas) && (j_Coluna >= 0 && j_Coluna < fan.Colunas) && (k_Fatia >= 0 && k_Fatia < fan.Fatias) && j <= NPassosPlanoAtual)
                    {
                        // Filled voxels are passed over without being counted, but they still use
                        // up a step. Since j runs from 0 to NPassosPlanoAtual inclusive, a length
                        // of 3 visits up to 4 voxels.
                        if (fan[voxelAserAdicionado] == 0)
                        {
                            fan[voxelAserAdicionado] = 255;
                            NVoxelsAdicionados++;
                        }
                        // Plane 1 moves along columns, plane 2 along rows and plane 3 along
                        // slices; the other two coordinates stay fixed for the whole run.
                        if (usePMR == true)
                        {
                            if (planoAtual == 1)
                                j_Coluna++;
                            else if (planoAtual == 2)
                                i_Linha++;
                            else k_Fatia++;
                        }
                        else
                        {
                            // The coordinates are uint, so stepping below 0 wraps to a very large
                            // value. The upper-bound test then ends the walk; the >= 0 tests are
                            // always true for uint.
                            if (planoAtual == 1)
                                j_Coluna--;
                            else if (planoAtual == 2)
                                i_Linha--;
                            else k_Fatia--;
                        }

                        // The next index is computed before the loop condition checks the new
                        // coordinates, so a coordinate that has just left the volume still reaches
                        // VoxelAtual once.
                        j++;
                        voxelAserAdicionado = fan.VoxelAtual(k_Fatia, i_Linha, j_Coluna);
                    }
                }
            }

            // The phantom is returned with at least nVoxelsSementes voxels at 255, plus any
            // overshoot from the last run.
            return fan;
        }

        /// <summary>
        /// Adds NAmostras voxels at 255 to an existing fan, in runs chosen like those of
        /// FantomaSintetico_SementesClusters. Each empty voxel on a run is filled only if
        /// ContaVizinhos27 for 255 reports at least NMinimoVizinhosCluster. With a minimum of 1 or
        /// more, growth therefore needs at least one 255 voxel already in the volume.
        /// </summary>
        public static void FantomaSintetico_AdicionaClusters(bool bUsandoNT, uint NAmostras, int NMinimoVizinhosCluster, Point3D ptr3dProbAcumuladaCLF, 
            PointCollection colecaoPtr2dCLFMinMaxX, PointCollection colecaoPtr2dCLFGamaDelta,
            PointCollection colecaoPtr2dXYorAcumColunas, PointCollection colecaoPtr2dXYorAcumLinhas, PointCollection colecaoPtr2dXYorAcumFatias, CFantoma fan)
        {
            int planoAtual, j;
            int NPassosPlanoAtual;
            int amostra = 0;
            // Worked example: a 40 x 40 x 40 volume has 64,000 voxels, so 32,000 iterations
            // without growth must pass before the neighbour minimum is relaxed.
            int limitePMPorAmostra = (int)fan.NVoxels / 2;
            int iPos, jPos, kPos;
            int voxelAserAdicionado;
            int quantosAdicionados = 0;
            // Holds the added count at the start of the latest walk. The relax rule compares
            // against it, so an iteration whose seed is occupied checks against the last walk's
            // starting count.
            int n0Std = 0;

            //block structure "choices"
            double randomUsado_paraEscolherCLF, rNT_CMinimo0 = 0, rNT_DMaximoDelta = 0, _NT_CGama = 0, _NT_DDelta = 0;
            PointCollection colecaoPlanoAtual = new PointCollection();

            Random ran = CGNA.randNativo;

            // Set when the NAmostras-th voxel is added mid-walk, so the method can return without
            // finishing the run.
            bool preenchidoMaioCluster = false;

            // quantosAdicionados is int and NAmostras is uint, so both are widened to long for
            // this comparison. An NAmostras of 0 returns at once.
            while (quantosAdicionados < NAmostras)
            {
                // Counts iterations since the last relaxation of the neighbour minimum, whether or
                // not the seed was empty.
                amostra++;
                //escolha do plano de crescimento
                randomUsado_paraEscolherCLF = ran.NextDouble();
                // Plane choice follows the same cumulative-threshold rule as the seed generator: X
                // bounds columns, Y bounds rows and slices take the rest.
                if (randomUsado_paraEscolherCLF < ptr3dProbAcumuladaCLF.X)
                {
                    planoAtual = 1;
                    colecaoPlanoAtual = colecaoPtr2dXYorAcumColunas;
                    // The range and shape values are loaded only on the rannt path. On the table
                    // path they keep earlier values, which are never read there.
                    if (bUsandoNT == true)
                    {
                        rNT_CMinimo0 = colecaoPtr2dCLFMinMaxX[0].X;
                        rNT_DMaximoDelta = colecaoPtr2dCLFMinMaxX[0].Y;
                        _NT_CGama = colecaoPtr2dCLFGamaDelta[0].X; _NT_DDelta = colecaoPtr2dCLFGamaDelta[0].Y;
                    }
                }
                else if (randomUsado_paraEscolherCLF < ptr3dProbAcumuladaCLF.Y)
                {
                    planoAtual = 2;
                    colecaoPlanoAtual = colecaoPtr2dXYorAcumLinhas;
                    if (bUsandoNT == true)
                    {
                        rNT_CMinimo0 = colecaoPtr2dCLFMinMaxX[1].X;
                        rNT_DMaximoDelta = colecaoPtr2dCLFMinMaxX[1].Y;
                        _NT_CGama = colecaoPtr2dCLFGamaDelta[1].X; _NT_DDelta = colecaoPtr2dCLFGamaDelta[1].Y;
                    }
                }
                else
                {
                    planoAtual = 3;
                    colecaoPlanoAtual = colecaoPtr2dXYorAcumFatias;
                    if (bUsandoNT == true)
                    {
                        rNT_CMinimo0 = colecaoPtr2dCLFMinMaxX[2].X;
                        rNT_DMaximoDelta = colecaoPtr2dCLFMinMaxX[2].Y;
                        _NT_CGama = colecaoPtr2dCLFGamaDelta[2].X; _NT_DDelta = colecaoPtr2dCLFGamaDelta[2].Y;
                    }
                }
                
                //escolha de como far
                int pmrComoFar = 1; // não bUsandoNT
                //escolha do tamanho da propagação somente bUsandoNT == true
                if (bUsandoNT == true)
                    pmrComoFar = (int)((rNT_DMaximoDelta - rNT_CMinimo0) * CGNA.rannt(_NT_DDelta, _NT_CGama) + rNT_CMinimo0 + 0.5);
                else //NT escolhido por cdf acumulada
                {
                    //triângulo e trapezóide gera uma CDF acumulada superior côncava, abaixo da linha y=x
                    double NTEscolhida = ran.NextDouble();
                    // Unlike the seed generator, a draw that matches no table interval leaves
                    // pmrComoFar at its default of 1. The previous iteration's length is not
                    // reused.
                    for (int c = 0; c < colecaoPlanoAtual.Count - 1; c++)
                    {
                        if (NTEscolhida >= colecaoPlanoAtual[c].Y && NTEscolhida < colecaoPlanoAtual[c + 1].Y)
                        {
                            // The interpolated value is rounded by adding 0.5 before the cast to
                            // int.
                            pmrComoFar = (int)(CMatematica.InterpolacaoLinear(true, NTEscolhida, colecaoPlanoAtual[c], colecaoPlanoAtual[c + 1]) + 0.5);
                            break;
                        }
                    }
                }
                // Reassigned every iteration, so no length carries over between runs here.
                NPassosPlanoAtual = pmrComoFar;
                bool usePMR = ((ran.NextDouble() >= 0.5) ? true : false); //será a direção 0, maior para menor, caso seja falso. Sendo verdadeiro será 1, de menor para maior.
                // The seed is drawn over the full volume, so border voxels can be seeds.
                int voxelSemente = ran.Next(0, (int)fan.NVoxels);
                iPos = (int)fan.LinhaAtual((uint)voxelSemente);
                jPos = (int)fan.ColunaAtual((uint)voxelSemente);
                kPos = (int)fan.FatiaAtual((uint)voxelSemente);
                if (fan[voxelSemente] == 0)
                {
                    j = 0;
                    int i_Linha, j_Coluna, k_Fatia;
                    i_Linha = iPos;
                    j_Coluna = jPos;
                    k_Fatia = kPos;
                    voxelAserAdicionado = voxelSemente;
                    // The snapshot is taken before the walk, so the relax test below can tell
                    // whether this walk added anything.
                    n0Std = quantosAdicionados;

                    // The coordinates are signed here, so a decrement below 0 fails the >= 0 test
                    // and ends the walk.
                    while ((i_Linha >= 0 && i_Linha < fan.Linhas) && (j_Coluna >= 0 && j_Coluna < fan.Colunas) && (k_Fatia >= 0 && k_Fatia < fan.Fatias) && j <= NPassosPlanoAtual)
                    {
                        // Only empty voxels are tested. A filled voxel still uses up a step, as
                        // does an empty one that fails the neighbour test.
                        if (fan[voxelAserAdicionado] == 0)
                        {
                            // The count is taken on the current volume, so voxels filled earlier
                            // in this same run raise the counts for the voxels after them.
                            int quantosVizinhos = ContaVizinhos27((byte)255, i_Linha, j_Coluna, k_Fatia, fan);

                            if (quantosVizinhos >= NMinimoVizinhosCluster)
                            {
                                fan[voxelAserAdicionado] = (byte)255;
                                quantosAdicionados++;
                                // The added total is checked right after each fill, so this method
                                // never goes past NAmostras.
                                if (quantosAdicionados == NAmostras)
                                {
                                    preenchidoMaioCluster = true;
                                    // The break leaves the walk, and the flag then makes the
                                    // method return right after this iteration.
                                    break;
                                }
                            }
                        }

                        // Direction and axis were fixed before the walk. One axis coordinate
                        // changes by 1 per step.
                        if (usePMR == true)
                        {
                            if (planoAtual == 1)
                                j_Coluna++;
                            else if (planoAtual == 2)
                                i_Linha++;
                            else k_Fatia++;

                        }
                        else
                        {
                            if (planoAtual == 1)
                                j_Coluna--;
                            else if (planoAtual == 2)
                                i_Linha--;
                            else k_Fatia--;
                        }
                        j++;
                        // The next index is computed before the loop condition checks the new
                        // coordinates.
                        voxelAserAdicionado = (int)fan.VoxelAtual(k_Fatia, i_Linha, j_Coluna);
                    }
                }

                //controle de mudança de nomero mínimo de vizinhos
                if (preenchidoMaioCluster == true)
                    return;
                // Relaxes only when the latest walk added nothing and at least NVoxels/2
                // iterations have passed since the last relaxation. With 64,000 voxels, a minimum
                // of 5 drops to 4 after 32,000 such iterations.
                if (quantosAdicionados == n0Std && amostra >= limitePMPorAmostra)
                {
                    // The decrement runs only while the minimum is above 2, so it stops at 2. A
                    // starting value of 2 or less is never changed.
                    if (NMinimoVizinhosCluster > 2)
                    {
                        NMinimoVizinhosCluster--;
                        // Resetting the counter means the next drop needs another full NVoxels/2
                        // iterations.
                        amostra = 0;
                    }
                }
            }
        }

        /// <summary>
        /// Builds a new phantom whose run lengths come from flagFDP: 1 draws uniformly within the
        /// axis's min/max, and 2 takes a Minimo-based draw. All runs go toward higher indices. Any
        /// other flag returns null on the first iteration, but a seed quota of 0 returns the empty
        /// phantom whatever the flag.
        /// </summary>
        public static CFantoma GeraBloco(int flagFDP, double percAmostra, double percSementesVoxels, Point3D ptr3d_NC_NL_NF,
            Point3D ptr3dProbAcumuladaCLF,
            PointCollection colecaoPtr2dCLFMinMaxX)
        {
            // Voxels at 0 are treated as empty and filled with 255, as in the other generators.
            CFantoma fan = new CFantoma(ptr3d_NC_NL_NF);
            uint nVoxelsAmostra = (uint)(percAmostra * fan.NVoxels / 100);
            // The product is truncated to uint before the integer division by 100. For example,
            // 10% of 100,000 gives a quota of 10,000.
            uint nVoxelsSementes = (uint)(percSementesVoxels * nVoxelsAmostra) / 100;
            int planoAtual, NPassosPlanoAtual, j = 0; //da semente até o fim do plano
            int linhaAtual = 0, colunaAtual = 0, fatiaAtual = 0;
            int voxelSemente;
            uint NVoxelsAdicionados = 0;
            int voxelAserAdicionado;
            double randomUsado_paraEscolherCLF;

            //block structure "choices"
            // The seed is taken from a new GUID, so each call gets its own sequence.
            int seed = Guid.NewGuid().GetHashCode();
            // The private generator leaves the shared CGNA.randNativo sequence untouched, and
            // repeated calls are not reproducible.
            Random randomico = new Random(seed);
            double rNT_CMinimo0, rNT_DMaximoDelta;

            // The quota is checked only between runs, so the last run can push the count past
            // nVoxelsSementes.
            while (NVoxelsAdicionados < nVoxelsSementes)
            {
                //escolha do plano de crescimento
                randomUsado_paraEscolherCLF = randomico.NextDouble();
                // X and Y are cumulative thresholds: a draw below X picks columns, one below Y
                // picks rows, and anything else picks slices.
                if (randomUsado_paraEscolherCLF < ptr3dProbAcumuladaCLF.X)
                {
                    planoAtual = 1;
                    rNT_CMinimo0 = colecaoPtr2dCLFMinMaxX[0].X;
                    rNT_DMaximoDelta = colecaoPtr2dCLFMinMaxX[0].Y;
                }
                else if (randomUsado_paraEscolherCLF < ptr3dProbAcumuladaCLF.Y)
                {
                    planoAtual = 2;
                    rNT_CMinimo0 = colecaoPtr2dCLFMinMaxX[1].X;
                    rNT_DMaximoDelta = colecaoPtr2dCLFMinMaxX[1].Y;
                }
                else
                {
                    planoAtual = 3;
                    rNT_CMinimo0 = colecaoPtr2dCLFMinMaxX[2].X;
                    rNT_DMaximoDelta = colecaoPtr2dCLFMinMaxX[2].Y;
                }

                //escolha do tamanho da propagação
                int pmrComoFar;
                // Worked example for flagFDP 1: min 2, max 10 and a draw of 0.5 give 2 + 4 + 0.5 =
                // 6.5, which becomes 6.
                if (flagFDP == 1)
                    pmrComoFar = (int)((rNT_DMaximoDelta - rNT_CMinimo0) * randomico.NextDouble() + rNT_CMinimo0 + 0.5);
                else if (flagFDP == 2)
                {
                    // DDP triangular invertido, rejection method

                    double[] tri = new double[(int)((rNT_DMaximoDelta - rNT_CMinimo0) / 2)];
                    // The array holds one entry per two units of range, truncated. A range from 2
                    // to 10 gives 4 entries, each the Minimo of three fresh uniform draws.
                    for (int i = 0; i < tri.Length; i++)
                        tri[i] = CEstatistica.Minimo(randomico.NextDouble(), randomico.NextDouble(), randomico.NextDouble());
                    // Minimo is taken over the whole array, scaled by the range and shifted by the
                    // minimum, with 0.5 added for rounding.
                    pmrComoFar = (int)((rNT_DMaximoDelta - rNT_CMinimo0) * CEstatistica.Minimo(tri) + rNT_CMinimo0 + 0.5);
                }
                else
                    return null;

                //FIM DA PMR    

                linhaAtual = randomico.Next(0, (int)fan.Linhas);
                // Row, column and slice are drawn separately, each uniform over its own extent,
                // and then combined into a flat index.
                colunaAtual = randomico.Next(0, (int)fan.Colunas);
                fatiaAtual = randomico.Next(0, (int)fan.Fatias);
                voxelSemente = (int)fan.VoxelAtual(fatiaAtual, linhaAtual, colunaAtual);

                // An occupied seed leaves the iteration without effect, and the loop draws again.
                if (fan[voxelSemente] == 0)
                {
                    j = 0;
                    // Signed coordinates are used here, but only the upper bounds can stop the
                    // walk, because every step increments.
                    int i_Linha, j_Coluna, k_Fatia; //até que cruze uma das fronteiras deste plano, ou até que percorra o número passos de desejado para este plano
                    i_Linha = linhaAtual;
                    j_Coluna = colunaAtual;
                    k_Fatia = fatiaAtual;
                    voxelAserAdicionado = voxelSemente;

                    while ((i_Linha >= 0 && i_Linha < fan.Linhas) && (j_Coluna >= 0 && j_Coluna < fan.Colunas) && (k_Fatia >= 0 && k_Fatia < fan.Fatias) && j <= pmrComoFar)
                    {
                        // Filled voxels are skipped but still use up a step, so a run can add
                        // fewer than pmrComoFar + 1 voxels.
                        if (fan[voxelAserAdicionado] == 0)
                        {
                            fan[voxelAserAdicionado] = 255;
                            NVoxelsAdicionados++;
                        }
                        // There is no direction draw, so every run starts at its seed and moves
                        // toward higher indices.
                        if (planoAtual == 1)
                            j_Coluna++;
                        else if (planoAtual == 2)
                            i_Linha++;
                        else k_Fatia++;

                        j++;
                        // The next index is computed before the loop checks the new coordinates.
                        voxelAserAdicionado = (int)fan.VoxelAtual(k_Fatia, i_Linha, j_Coluna);
                    }
                }
            }

            // The returned phantom holds at least nVoxelsSementes filled voxels.
            return fan;
        }

        /// <summary>
        /// Cluster growth for flagFDP lengths, with the same stall and relax rule as the other
        /// cluster-growth overloads.
        /// </summary>
        public static void GeraBloco(int flagFDP, uint NAmostras, int NMinimoVizinhosCluster, Point3D ptr3dProbAcumuladaCLF,
            PointCollection colecaoPtr2dCLFMinMaxX, CFantoma fan)
        {
            // pmrComoFar is assigned in every iteration that goes on to the walk, because any
            // other flag returns first.
            int planoAtual, pmrComoFar;
            int j = 0;
            int amostra = 0;
            // Sets the number of iterations without growth that must pass before the neighbour
            // minimum is lowered. For example, 64,000 voxels gives 32,000.
            int limitePMPorAmostra = (int)fan.NVoxels / 2;
            int voxelAserAdicionado;
            int quantosAdicionados = 0;
            int n0Std = 0;

            //block structure
            int seed = Guid.NewGuid().GetHashCode();
            // Uses a private generator, so the shared CGNA.randNativo sequence is left untouched.
            Random randomico = new Random(seed);
            double randomUsado_paraEscolherCLF, rNT_CMinimo0 = 0, rNT_DMaximoDelta = 0;

            // Checked only between iterations. The walk does not stop when the target is reached,
            // so the count can end above NAmostras.
            while (quantosAdicionados < NAmostras)
            {
                // Counts every iteration since the last relaxation, including those with occupied
                // seeds.
                amostra++;
                //escolha do plano de crescimento
                randomUsado_paraEscolherCLF = randomico.NextDouble();
                // Index 0 of colecaoPtr2dCLFMinMaxX serves columns, index 1 rows and index 2
                // slices.
                if (randomUsado_paraEscolherCLF < ptr3dProbAcumuladaCLF.X)
                {
                    planoAtual = 1;
                    rNT_CMinimo0 = colecaoPtr2dCLFMinMaxX[0].X;
                    rNT_DMaximoDelta = colecaoPtr2dCLFMinMaxX[0].Y;
                }
                else if (randomUsado_paraEscolherCLF < ptr3dProbAcumuladaCLF.Y)
                {
                    planoAtual = 2;
                    rNT_CMinimo0 = colecaoPtr2dCLFMinMaxX[1].X;
                    rNT_DMaximoDelta = colecaoPtr2dCLFMinMaxX[1].Y;
                }
                else
                {
                    planoAtual = 3;
                    rNT_CMinimo0 = colecaoPtr2dCLFMinMaxX[2].X;
                    rNT_DMaximoDelta = colecaoPtr2dCLFMinMaxX[2].Y;
                }

                //escolha do tamanho da propagação
                if (flagFDP == 1)
                    pmrComoFar = (int)((rNT_DMaximoDelta - rNT_CMinimo0) * randomico.NextDouble() + rNT_CMinimo0 + 0.5);
                else if (flagFDP == 2)
                {
                    // DDP triangular invertido, rejection method
                    double[] tri = new double[(int)((rNT_DMaximoDelta - rNT_CMinimo0) / 2)];
                    // Worked example for flagFDP 2: min 2 and max 10 give an array of 4, each
                    // entry the Minimo of three draws, and the length is then based on the array's
                    // Minimo.
                    for (int i = 0; i < tri.Length; i++)
                        tri[i] = CEstatistica.Minimo(randomico.NextDouble(), randomico.NextDouble(), randomico.NextDouble());
                    // Scaled by the range and shifted by the minimum, with 0.5 added before
                    // truncation for rounding. A flagFDP other than 1 or 2 returns on the first
                    // iteration, leaving fan unchanged.
                    pmrComoFar = (int)((rNT_DMaximoDelta - rNT_CMinimo0) * CEstatistica.Minimo(tri) + rNT_CMinimo0 + 0.5);
                }
                else
                    return;

                // The seed is built from three separate coordinate draws rather than one flat
                // index.
                int linhaAtual = randomico.Next(0, (int)fan.Linhas);
                int colunaAtual = randomico.Next(0, (int)fan.Colunas);
                int fatiaAtual = randomico.Next(0, (int)fan.Fatias);
                int voxelSemente = (int)fan.VoxelAtual(fatiaAtual, linhaAtual, colunaAtual);
                // An occupied seed adds nothing and does not refresh n0Std.
                if (fan[voxelSemente] == 0)
                {
                    j = 0;
                    int i_Linha, j_Coluna, k_Fatia; //até que cruze uma das fronteiras deste plano, ou até que percorra o número passos de desejado para este plano
                    i_Linha = linhaAtual;
                    j_Coluna = colunaAtual;
                    k_Fatia = fatiaAtual;
                    voxelAserAdicionado = voxelSemente;
                    // Snapshot of the added count, so the relax test can see whether this walk
                    // added anything.
                    n0Std = quantosAdicionados;

                    // Strict interior bounds keep the 3x3x3 scan inside the volume. Border voxels
                    // are never filled, and a seed on a border adds nothing.
                    while ((i_Linha > 0 && i_Linha < fan.Linhas - 1) && (j_Coluna > 0 && j_Coluna < fan.Colunas - 1) && (k_Fatia > 0 && k_Fatia < fan.Fatias - 1) && j <= pmrComoFar)
                    {
                        // Only empty voxels are tested; filled ones still use up a step.
                        if (fan[voxelAserAdicionado] == 0)
                        {
                            // Counts 255 voxels in the surrounding 3 x 3 x 3 block, so the count
                            // ranges from 0 to 26.
                            int quantosVizinhos = 0;

                            for (int k_AuxVizinho = (int)k_Fatia - 1; k_AuxVizinho <= k_Fatia + 1; k_AuxVizinho++)
                                for (int i_AuxVizinho = (int)i_Linha - 1; i_AuxVizinho <= i_Linha + 1; i_AuxVizinho++)
                                    for (int j_AuxVizinho = (int)j_Coluna - 1; j_AuxVizinho <= j_Coluna + 1; j_AuxVizinho++)
                                    {
                                        // Every neighbour lies inside the volume because the walk
                                        // keeps the centre off every border.
                                        int voxelVizinho = (int)fan.VoxelAtual(k_AuxVizinho, i_AuxVizinho, j_AuxVizinho);
                                        // Skips the centre by comparing flat indices, so the voxel
                                        // under test never counts itself.
                                        if (voxelAserAdicionado == voxelVizinho)
                                        {
                                            continue;
                                        }
                                        if (fan[voxelVizinho] == 255)
                                            quantosVizinhos++;
                                    }

                            // Fills made earlier in the same walk count toward later neighbours,
                            // so a run can build on itself.
                            if (quantosVizinhos >= NMinimoVizinhosCluster)
                            {
                                fan[voxelAserAdicionado] = (byte)255;
                                // There is no early exit here, so later voxels on this run can
                                // still be added after the target is met.
                                quantosAdicionados++;
                            }
                        }

                        // Every run moves toward higher indices along its chosen axis.
                        if (planoAtual == 1)
                            j_Coluna++;
                        else if (planoAtual == 2)
                            i_Linha++;
                        else k_Fatia++;

                        j++;
                        // The next index is computed before the loop checks the new coordinates
                        // against the interior bounds.
                        voxelAserAdicionado = (int)fan.VoxelAtual(k_Fatia, i_Linha, j_Coluna);
                    }
                }

                //controle de mudança de número mínimo de vizinhos
                if (quantosAdicionados == n0Std && amostra >= limitePMPorAmostra)
                {
                    // Lowers the minimum by 1 only while it is above 2, and restarts the iteration
                    // count. The caller's value is not affected, since the argument is passed by
                    // value.
                    if (NMinimoVizinhosCluster > 2)
                    {
                        NMinimoVizinhosCluster--;
                        amostra = 0;
                    }
                }

            }
        }

        /// <summary>
        /// Builds a new phantom whose run lengths are read from three cumulative step tables, one
        /// per axis. The table's X values are lengths, its Y values are cumulative probabilities,
        /// and every run goes toward higher indices.
        /// </summary>
        public static CFantoma GeraBloco(double percAmostra, double percSementesVoxels, Point3D ptr3d_NC_NL_NF,
            Point3D ptr3dProbAcumuladaCLF,
            PointCollection colecaoPtr2dOSAcumuladaColunas, PointCollection colecaoPtr2dOSAcumuladaLinhas, PointCollection colecaoPtr2dOSAcumuladaFatias)
        {
            // Cells at 0 count as empty and are filled with 255.
            CFantoma fan = new CFantoma(ptr3d_NC_NL_NF);
            uint nVoxelsAmostra = (uint)(percAmostra * fan.NVoxels / 100);
            // For example, 20% seeds of a 50,000-voxel sample gives a quota of 10,000. The cast to
            // uint happens before the integer division.
            uint nVoxelsSementes = (uint)(percSementesVoxels * nVoxelsAmostra) / 100;
            int planoAtual;
            // Declared outside the loop, so an iteration whose draw matches no table step reuses
            // the previous length; it starts at 1.
            int NPassosPlanoAtual = 1, j = 0; //da semente até o fim do plano
            uint linhaAtual = 0, colunaAtual = 0, fatiaAtual = 0, voxelSemente;
            uint NVoxelsAdicionados = 0;
            uint voxelAserAdicionado;
            double AA, randomUsado_paraEscolherCLF;

            //block structure "choices"
            int seed = Guid.NewGuid().GetHashCode();
            // Uses a private generator seeded from a new GUID's hash, separate from
            // CGNA.randNativo.
            Random randomico = new Random(seed);
            PointCollection colecaoPlanoAtual;

            // The quota is tested between runs only, so the final count can exceed it.
            while (NVoxelsAdicionados < nVoxelsSementes)
            {
                //escolha do plano de crescimento
                randomUsado_paraEscolherCLF = randomico.NextDouble();
                // X and Y are cumulative thresholds for columns and rows; slices take the
                // remainder.
                if (randomUsado_paraEscolherCLF < ptr3dProbAcumuladaCLF.X)
                {
                    planoAtual = 1;
                    colecaoPlanoAtual = colecaoPtr2dOSAcumuladaColunas;
                }
                else if (randomUsado_paraEscolherCLF < ptr3dProbAcumuladaCLF.Y)
                {
                    planoAtual = 2;
                    colecaoPlanoAtual = colecaoPtr2dOSAcumuladaLinhas;
                }
                else
                {
                    planoAtual = 3;
                    colecaoPlanoAtual = colecaoPtr2dOSAcumuladaFatias;
                }

                //escolha do tamanho da propagação
                AA = randomico.NextDouble();
                //ponto a ponto, recebido pela coleção, e selecionado por testes, deve ser ordenado em x e y (x não-decrescente) 
                for (int c = 0; c < colecaoPlanoAtual.Count - 1; c++)
                {
                    // Draws at or below the first Y map to the first X. With the table (1, 0.2),
                    // (3, 0.7), (5, 1.0), a draw of 0.1 gives 1.
                    if (AA <= colecaoPlanoAtual[0].Y)
                    {
                        // X is truncated to int, so fractional lengths round down.
                        NPassosPlanoAtual = (int)colecaoPlanoAtual[0].X;
                        break;
                    }
                    // A draw in (Y_c, Y_c+1] takes the upper point's X. With the table above, 0.5
                    // gives 3 and 0.9 gives 5. A table with fewer than two points never enters the
                    // loop, so the length is not updated.
                    if (AA > colecaoPlanoAtual[c].Y && AA <= colecaoPlanoAtual[c + 1].Y)
                    {
                        NPassosPlanoAtual = (int)colecaoPlanoAtual[c + 1].X;
                        break;
                    }
                }

                // The seed is a flat index drawn over the whole volume and then split into
                // coordinates.
                voxelSemente = (uint)randomico.Next(0, (int)fan.NVoxels);
                linhaAtual = fan.LinhaAtual(voxelSemente);
                colunaAtual = fan.ColunaAtual(voxelSemente);
                fatiaAtual = fan.FatiaAtual(voxelSemente);
                // An occupied seed leaves the iteration without effect.
                if (fan[voxelSemente] == 0)
                {
                    j = 0;
                    uint i_Linha, j_Coluna, k_Fatia; //até que cruze uma das fronteiras deste plano, ou até que percorra o número passos de desejado para este plano
                    i_Linha = linhaAtual;
                    j_Coluna = colunaAtual;
                    k_Fatia = fatiaAtual;
                    voxelAserAdicionado = voxelSemente;

                    // The coordinates are uint and only increase, so the upper bounds alone end
                    // the walk.
                    while ((i_Linha < fan.Linhas) && (j_Coluna < fan.Colunas) && (k_Fatia < fan.Fatias) && j <= NPassosPlanoAtual)
                    {
                        // Filled voxels use up a step without being counted.
                        if (fan[voxelAserAdicionado] == 0)
                        {
                            fan[voxelAserAdicionado] = 255;
                            NVoxelsAdicionados++;
                        }
                        // Every run moves toward higher indices.
                        if (planoAtual == 1)
                            j_Coluna++;
                        else if (planoAtual == 2)
                            i_Linha++;
                        else k_Fatia++;

                        j++;
                        // The next index is computed before the loop checks the new coordinates.
                        voxelAserAdicionado = fan.VoxelAtual(k_Fatia, i_Linha, j_Coluna);
                    }
                }
            }

            // The returned phantom has at least nVoxelsSementes voxels at 255.
            return fan;
        }

        /// <summary>
        /// Builds a new phantom whose run lengths always come from CGNA.rannt, scaled to each
        /// axis's min/max. All runs go toward higher indices.
        /// </summary>
        public static CFantoma GeraBloco(double percAmostra, double percSementesVoxels, Point3D ptr3d_NC_NL_NF,
            Point3D ptr3dProbAcumuladaCLF,
            PointCollection colecaoPtr2dCLFMinMaxX, PointCollection colecaoPtr2dCLFGamaDelta)
        {
            // block structure

            CFantoma fan = new CFantoma(ptr3d_NC_NL_NF);
            // For example, 1,000,000 voxels at 10% gives a sample of 100,000.
            uint nVoxelsAmostra = (uint)(percAmostra * fan.NVoxels / 100);
            // With percSementesVoxels 5, the sample of 100,000 gives a quota of 5,000 filled
            // voxels.
            uint nVoxelsSementes = (uint)(percSementesVoxels * nVoxelsAmostra) / 100;
            int planoAtual, NPassosPlanoAtual, j = 0; //da semente até o fim do plano
            uint linhaAtual = 0, colunaAtual = 0, fatiaAtual = 0, voxelSemente;
            uint NVoxelsAdicionados = 0;
            uint voxelAserAdicionado;
            double randomUsado_paraEscolherCLF;

            //block structure "choices"
            Random randomico = CGNA.randNativo;
            // Each axis's range and shape values are reloaded on every iteration, so nothing
            // carries over between runs.
            double rNT_CMinimo0, rNT_DMaximoDelta = 1, _NT_CGama, _NT_DDelta;

            // The quota is tested between runs, so the final run can overshoot it.
            while (NVoxelsAdicionados < nVoxelsSementes)
            {
                //escolha do plano de crescimento
                randomUsado_paraEscolherCLF = randomico.NextDouble();
                // Index 0 serves columns, 1 rows and 2 slices, in both parameter collections.
                if (randomUsado_paraEscolherCLF < ptr3dProbAcumuladaCLF.X)
                {
                    planoAtual = 1;
                    rNT_CMinimo0 = colecaoPtr2dCLFMinMaxX[0].X;
                    rNT_DMaximoDelta = colecaoPtr2dCLFMinMaxX[0].Y;
                    _NT_CGama = colecaoPtr2dCLFGamaDelta[0].X; _NT_DDelta = colecaoPtr2dCLFGamaDelta[0].Y;
                }
                else if (randomUsado_paraEscolherCLF < ptr3dProbAcumuladaCLF.Y)
                {
                    planoAtual = 2;
                    rNT_CMinimo0 = colecaoPtr2dCLFMinMaxX[1].X;
                    rNT_DMaximoDelta = colecaoPtr2dCLFMinMaxX[1].Y;
                    _NT_CGama = colecaoPtr2dCLFGamaDelta[1].X; _NT_DDelta = colecaoPtr2dCLFGamaDelta[1].Y;
                }
                else
                {
                    planoAtual = 3;
                    rNT_CMinimo0 = colecaoPtr2dCLFMinMaxX[2].X;
                    rNT_DMaximoDelta = colecaoPtr2dCLFMinMaxX[2].Y;
                    _NT_CGama = colecaoPtr2dCLFGamaDelta[2].X; _NT_DDelta = colecaoPtr2dCLFGamaDelta[2].Y;
                }

                //escolha do tamanho da propagação
                NPassosPlanoAtual = (int)((rNT_DMaximoDelta - rNT_CMinimo0) * CGNA.rannt(_NT_DDelta, _NT_CGama) + rNT_CMinimo0 + 0.5);

                // The length is min + (max - min) * rannt + 0.5, truncated. With min 3, max 7 and
                // a rannt value of 0.5, it is 3 + 2 + 0.5 = 5.5, which becomes 5.
                voxelSemente = (uint)randomico.Next(0, (int)fan.NVoxels);
                linhaAtual = fan.LinhaAtual(voxelSemente);
                colunaAtual = fan.ColunaAtual(voxelSemente);
                fatiaAtual = fan.FatiaAtual(voxelSemente);
                // Occupied seeds are passed over, and the loop draws again.
                if (fan[voxelSemente] == 0)
                {
                    j = 0;
                    uint i_Linha, j_Coluna, k_Fatia; //até que cruze uma das fronteiras deste plano, ou até que percorra o número passos de desejado para este plano
                    i_Linha = linhaAtual;
                    j_Coluna = colunaAtual;
                    k_Fatia = fatiaAtual;
                    voxelAserAdicionado = voxelSemente;

                    // Only the upper bounds can stop the walk, because the uint coordinates only
                    // increase.
                    while ((i_Linha < fan.Linhas) && (j_Coluna < fan.Colunas) && (k_Fatia < fan.Fatias) && j <= NPassosPlanoAtual)
                    {
                        // A filled voxel still counts as a step, so runs through filled regions
                        // add fewer voxels.
                        if (fan[voxelAserAdicionado] == 0)
                        {
                            fan[voxelAserAdicionado] = 255;
                            NVoxelsAdicionados++;
                        }
                        // There is no direction draw, so every run moves toward higher indices.
                        if (planoAtual == 1)
                            j_Coluna++;
                        else if (planoAtual == 2)
                            i_Linha++;
                        else k_Fatia++;

                        j++;
                        // The next index is computed before the new coordinates are checked.
                        voxelAserAdicionado = fan.VoxelAtual(k_Fatia, i_Linha, j_Coluna);
                    }
                }
            }

            // The returned phantom has at least nVoxelsSementes voxels at 255.
            return fan;
        }

        /// <summary>
        /// Adds NAmostras voxels to an existing fan using step-table run lengths. A voxel is filled
        /// only where the count of 255 voxels among its 26 neighbours reaches
        /// NMinimoVizinhosCluster. With a minimum of 1 or more, growth needs 255 voxels already in
        /// the volume.
        /// </summary>
        public static void GeraBloco(uint NAmostras, int NMinimoVizinhosCluster, Point3D ptr3dProbAcumuladaCLF,
            PointCollection colecaoPtr2dOSAcumuladaColunas, PointCollection colecaoPtr2dOSAcumuladaLinhas, PointCollection colecaoPtr2dOSAcumuladaFatias, CFantoma fan)
        {
            int planoAtual, NPassosPlanoAtual = 1, j = 0;
            int amostra = 0;
            // Sets the number of iterations without growth before the minimum is lowered, for
            // example 32,000 for a 64,000-voxel volume.
            int limitePMPorAmostra = (int)fan.NVoxels / 2;
            uint iPos, jPos, kPos;
            uint voxelAserAdicionado;
            int quantosAdicionados = 0;
            int n0Std = 0;

            //block structure
            int seed = Guid.NewGuid().GetHashCode();
            // Uses a private generator, separate from CGNA.randNativo.
            Random randomico = new Random(seed);
            double randomUsado_paraEscolherCLF;
            PointCollection pCA;

            // Checked only between iterations, so a walk can carry the count above NAmostras.
            while (quantosAdicionados < NAmostras)
            {
                // Counts iterations since the last relaxation, including those whose seed was
                // occupied.
                amostra++;
                //escolha do plano de crescimento
                randomUsado_paraEscolherCLF = randomico.NextDouble();
                // A draw below X picks columns, one below Y picks rows, and anything else picks
                // slices.
                if (randomUsado_paraEscolherCLF < ptr3dProbAcumuladaCLF.X)
                {
                    planoAtual = 1;
                    pCA = colecaoPtr2dOSAcumuladaColunas;
                }
                else if (randomUsado_paraEscolherCLF < ptr3dProbAcumuladaCLF.Y)
                {
                    planoAtual = 2;
                    pCA = colecaoPtr2dOSAcumuladaLinhas;
                }
                else
                {
                    planoAtual = 3;
                    pCA = colecaoPtr2dOSAcumuladaFatias;
                }

                //block structure "choices"
                double AA = randomico.NextDouble();
                // Uses the same step-table rule as the table-based generator. With (2, 0.4), (6,
                // 1.0), a draw of 0.3 gives 2 and a draw of 0.8 gives 6. A draw that matches
                // nothing keeps the previous length.
                for (int c = 0; c < pCA.Count - 1; c++)
                {
                    if (AA <= pCA[0].Y)
                    {
                        NPassosPlanoAtual = (int)pCA[0].X;
                        break;
                    }
                    if (AA > pCA[c].Y && AA <= pCA[c + 1].Y)
                    {
                        NPassosPlanoAtual = (int)pCA[c + 1].X;
                        break;
                    }
                }

                //FIM DA PMR 
                uint voxelSemente = (uint)randomico.Next(0, (int)fan.NVoxels);
                // The seed is a flat index over the whole volume; a seed on a border adds nothing,
                // because the walk below needs interior coordinates.
                iPos = fan.LinhaAtual(voxelSemente);
                jPos = fan.ColunaAtual(voxelSemente);
                kPos = fan.FatiaAtual(voxelSemente);
                // An occupied seed neither walks nor refreshes n0Std.
                if (fan[voxelSemente] == 0)
                {
                    j = 0;
                    uint i_Linha, j_Coluna, k_Fatia;
                    i_Linha = iPos;
                    j_Coluna = jPos;
                    k_Fatia = kPos;
                    voxelAserAdicionado = voxelSemente;
                    // Snapshot of the count, used by the relax test to see whether this walk added
                    // anything.
                    n0Std = quantosAdicionados;

                    // The strict interior bounds keep every 3 x 3 x 3 neighbour inside the volume.
                    // Border voxels are never filled by this method.
                    while ((i_Linha > 0 && i_Linha < fan.Linhas - 1) && (j_Coluna > 0 && j_Coluna < fan.Colunas - 1) && (k_Fatia > 0 && k_Fatia < fan.Fatias - 1) && j <= NPassosPlanoAtual)
                    {
                        // Only empty voxels are tested; filled ones still use up a step.
                        if (fan[voxelAserAdicionado] == 0)
                        {
                            int quantosVizinhos = 0;

                            // Scans the 27 cells around the voxel, so the count can reach at most
                            // 26 once the centre is excluded.
                            for (int k_AuxVizinho = (int)k_Fatia - 1; k_AuxVizinho <= k_Fatia + 1; k_AuxVizinho++)
                                for (int i_AuxVizinho = (int)i_Linha - 1; i_AuxVizinho <= i_Linha + 1; i_AuxVizinho++)
                                    for (int j_AuxVizinho = (int)j_Coluna - 1; j_AuxVizinho <= j_Coluna + 1; j_AuxVizinho++)
                                    {
                                        uint voxelVizinho = fan.VoxelAtual(k_AuxVizinho, i_AuxVizinho, j_AuxVizinho);
                                        // The centre is excluded by comparing flat indices.
                                        if (voxelAserAdicionado == voxelVizinho)
                                        {
                                            continue;
                                        }
                                        if (fan[voxelVizinho] == 255)
                                            quantosVizinhos++;
                                    }

                            // Earlier fills on this run count as neighbours of later voxels on it.
                            if (quantosVizinhos >= NMinimoVizinhosCluster)
                            {
                                fan[voxelAserAdicionado] = (byte)255;
                                quantosAdicionados++;
                            }
                        }

                        // Every run moves toward higher indices.
                        if (planoAtual == 1)
                            j_Coluna++;
                        else if (planoAtual == 2)
                            i_Linha++;
                        else k_Fatia++;

                        j++;
                        // The next index is computed before the interior test on the next pass.
                        voxelAserAdicionado = fan.VoxelAtual(k_Fatia, i_Linha, j_Coluna);
                    }
                }

                //controle de mudança de número mínimo de vizinhos
                if (quantosAdicionados == n0Std && amostra >= limitePMPorAmostra)
                {
                    // Lowers the minimum by 1 while it is above 2 and restarts the iteration
                    // count. This happens when the last walk added nothing and amostra has reached
                    // NVoxels/2.
                    if (NMinimoVizinhosCluster > 2)
                    {
                        NMinimoVizinhosCluster--;
                        amostra = 0;
                    }
                }
            }
        }

        /// <summary>
        /// Adds NAmostras voxels to an existing fan, with run lengths from CGNA.rannt scaled to
        /// each axis's min/max. Voxels are filled by the same 26-neighbour threshold and relax rule
        /// as the step-table overload.
        /// </summary>
        public static void GeraBloco(uint NAmostras, int NMinimoVizinhosCluster, Point3D ptr3dProbAcumuladaCLF, 
            PointCollection colecaoPtr2dCLFMinMaxX, PointCollection colecaoPtr2dCLFGamaDelta, CFantoma fan)
        {
            int planoAtual;
            int j;
            int NPassosPlanoAtual;
            int amostra = 0;
            // Sets the number of iterations without growth before the neighbour minimum drops, for
            // example 32,000 for 64,000 voxels.
            int limitePMPorAmostra = (int)fan.NVoxels / 2;
            uint iPos, jPos, kPos;
            uint voxelAserAdicionado;
            int quantosAdicionados = 0;
            int n0Std = 0;

            //block structure
            int seed = Guid.NewGuid().GetHashCode();
            // Uses a private generator for seeds and axis choice. Run lengths still come from
            // CGNA.rannt.
            Random randomico = new Random(seed);
            // Overwritten by every branch, so the zero initial values are never used.
            double randomUsado_paraEscolherCLF, rNT_CMinimo0 = 0, rNT_DMaximoDelta = 0, _NT_CGama = 0, _NT_DDelta = 0;

            // Checked only between iterations, so the final walk can take the count past
            // NAmostras.
            while (quantosAdicionados < NAmostras)
            {
                amostra++;
                //escolha do plano de crescimento
                randomUsado_paraEscolherCLF = randomico.NextDouble();
                // Cumulative thresholds: a draw below X picks columns, one below Y picks rows, and
                // anything else picks slices.
                if (randomUsado_paraEscolherCLF < ptr3dProbAcumuladaCLF.X)
                {
                    planoAtual = 1;
                    rNT_CMinimo0 = colecaoPtr2dCLFMinMaxX[0].X;
                    rNT_DMaximoDelta = colecaoPtr2dCLFMinMaxX[0].Y;
                    _NT_CGama = colecaoPtr2dCLFGamaDelta[0].X; _NT_DDelta = colecaoPtr2dCLFGamaDelta[0].Y;
                }
                else if (randomUsado_paraEscolherCLF < ptr3dProbAcumuladaCLF.Y)
                {
                    planoAtual = 2;
                    rNT_CMinimo0 = colecaoPtr2dCLFMinMaxX[1].X;
                    rNT_DMaximoDelta = colecaoPtr2dCLFMinMaxX[1].Y;
                    _NT_CGama = colecaoPtr2dCLFGamaDelta[1].X; _NT_DDelta = colecaoPtr2dCLFGamaDelta[1].Y;
                }
                else
                {
                    planoAtual = 3;
                    rNT_CMinimo0 = colecaoPtr2dCLFMinMaxX[2].X;
                    rNT_DMaximoDelta = colecaoPtr2dCLFMinMaxX[2].Y;
                    _NT_CGama = colecaoPtr2dCLFGamaDelta[2].X; _NT_DDelta = colecaoPtr2dCLFGamaDelta[2].Y;
                }

                //escolha de como far
                //escolha do tamanho da propagação
                NPassosPlanoAtual = (int)((rNT_DMaximoDelta - rNT_CMinimo0) * CGNA.rannt(_NT_DDelta, _NT_CGama) + rNT_CMinimo0 + 0.5);


                // The seed is a flat index; border seeds add nothing, because the walk needs
                // interior coordinates.
                uint voxelSemente = (uint)randomico.Next(0, (int)fan.NVoxels);
                iPos = fan.LinhaAtual(voxelSemente);
                jPos = fan.ColunaAtual(voxelSemente);
                kPos = fan.FatiaAtual(voxelSemente);
                // An occupied seed neither walks nor updates n0Std.
                if (fan[voxelSemente] == 0)
                {
                    j = 0;
                    uint i_Linha, j_Coluna, k_Fatia;
                    i_Linha = iPos;
                    j_Coluna = jPos;
                    k_Fatia = kPos;
                    voxelAserAdicionado = voxelSemente;
                    // Snapshot for the relax test below.
                    n0Std = quantosAdicionados;

                    // The interior bounds keep the neighbour scan inside the volume, so border
                    // voxels are never filled.
                    while ((i_Linha > 0 && i_Linha < fan.Linhas - 1) && (j_Coluna > 0 && j_Coluna < fan.Colunas - 1) && (k_Fatia > 0 && k_Fatia < fan.Fatias - 1) && j <= NPassosPlanoAtual)
                    {
                        if (fan[voxelAserAdicionado] == 0)
                        {
                            // Counts 255 voxels in the 3 x 3 x 3 block around the voxel, centre
                            // excluded, giving at most 26.
                            int quantosVizinhos = 0;

                            for (int k_AuxVizinho = (int)k_Fatia - 1; k_AuxVizinho <= k_Fatia + 1; k_AuxVizinho++)
                                for (int i_AuxVizinho = (int)i_Linha - 1; i_AuxVizinho <= i_Linha + 1; i_AuxVizinho++)
                                    for (int j_AuxVizinho = (int)j_Coluna - 1; j_AuxVizinho <= j_Coluna + 1; j_AuxVizinho++)
                                    {
                                        // Every index here is valid because the centre is at least
                                        // one cell from every border.
                                        uint voxelVizinho = fan.VoxelAtual(k_AuxVizinho, i_AuxVizinho, j_AuxVizinho);
                                        if (voxelAserAdicionado == voxelVizinho)
                                        {
                                            continue;
                                        }
                                        if (fan[voxelVizinho] == 255)
                                            quantosVizinhos++;
                                    }

                            // With a minimum of 9, a voxel touching nine or more filled cells is
                            // filled. Fills made earlier on this run count toward the next voxel.
                            if (quantosVizinhos >= NMinimoVizinhosCluster)
                            {
                                fan[voxelAserAdicionado] = (byte)255;
                                quantosAdicionados++;
                            }
                        }

                        // Runs always move toward higher indices.
                        if (planoAtual == 1)
                            j_Coluna++;
                        else if (planoAtual == 2)
                            i_Linha++;
                        else k_Fatia++;

                        j++;
                        // The next index is computed before the new coordinates are checked.
                        voxelAserAdicionado = fan.VoxelAtual(k_Fatia, i_Linha, j_Coluna);
                    }
                }
                //controle de mudança de número mínimo de vizinhos
                if (quantosAdicionados == n0Std && amostra >= limitePMPorAmostra)
                {
                    // The minimum drops by 1 only while it is above 2. The drop needs a walk with
                    // no additions and amostra at NVoxels/2 or more, after which the count
                    // restarts.
                    if (NMinimoVizinhosCluster > 2)
                    {
                        NMinimoVizinhosCluster--;
                        amostra = 0;
                    }
                }
            }
        }

        //procedimentos locais para as funções acima
        public static EnumFacesParalelepipedo FaceUmVizinhoIgual(byte idVizinho, int ilinha, int jcoluna, int kfatia, CFantoma fan)
        {
            // The count decides only whether the scan below runs at all. A count of 0 goes
            // straight to Indefinido.
            int NVizinhosBorracha = ContaVizinhos27(idVizinho, ilinha, jcoluna, kfatia, fan);
            // The face is resolved when any neighbour matches; with several, it is the first one
            // met in the scan below. For zero matches the method returns Indefinido.
            if (NVizinhosBorracha > 0)
            {
                // The centre's flat index is kept so that the scan can skip the voxel itself.
                uint voxelAtual = fan.VoxelAtual(kfatia, ilinha, jcoluna), bcastool;
                // These bounds clip the scan so that neighbours outside the volume are never
                // indexed.
                int fatiaP = 0, fatiaU = (int)fan.Fatias - 1, linhaC = 0, linhaU = (int)fan.Linhas - 1, colunaE = 0, colunaD = (int)fan.Colunas - 1;
                // The scan goes slice by slice from kfatia - 1, then row, then column, so
                // neighbours in the lower slice are found first.
                for (int k = kfatia - 1; k <= kfatia + 1; k++)
                    for (int i = ilinha - 1; i <= ilinha + 1; i++)
                        for (int j = jcoluna - 1; j <= jcoluna + 1; j++)
                            if (!(j < colunaE || j > colunaD) && (!(i < linhaC || i > linhaU) && (!(k < fatiaP || k > fatiaU))))
                            {
                                // Only in-range coordinates reach this point, so the index is
                                // valid.
                                bcastool = fan.VoxelAtual(k, i, j);
                                // The first neighbour that holds idVizinho ends the search.
                                if ((voxelAtual != bcastool) && fan[bcastool] == idVizinho)
                                {
                                    // The column offset is tested before the row and slice
                                    // offsets, so a diagonal neighbour at (kfatia - 1, ilinha + 1,
                                    // jcoluna - 1) is reported as Esquerda. Acima and Abaixo are
                                    // returned only when both row and column match the centre.
                                    if (j == jcoluna - 1)
                                        return EnumFacesParalelepipedo.Esquerda;
                                    else if (j == jcoluna + 1)
                                        return EnumFacesParalelepipedo.Direita;
                                    else if (i == ilinha - 1)
                                        return EnumFacesParalelepipedo.Traseira;
                                    else if (i == ilinha + 1)
                                        return EnumFacesParalelepipedo.Frente;
                                    else if (k == kfatia - 1)
                                        return EnumFacesParalelepipedo.Acima;
                                    else return EnumFacesParalelepipedo.Abaixo;
                                }
                            }
            }
            // Also returned if the count was positive but the clipped scan found no match.
            return EnumFacesParalelepipedo.Indefinido;
        }

        /// <summary>
        /// Converts idVelho voxels to idNovo in full-volume passes. The threshold starts at 8 and
        /// drops by 1 after each pass until it passes NVizinhosBorrachaMinimo. Each pass converts a
        /// voxel when ContaVizinhos9 for idNovo reaches the current threshold.
        /// </summary>
        public static void FantomaSintetico_AdicionaVoxelsDecrescente2D(byte idNovo, byte idVelho, int NVizinhosBorrachaMinimo, CFantoma fan)
        {
            //check se módulos estão adicionados ao fantoma. Na inicialização estão tudo zero.
            //Sim, manter, pois pode ser inserido cluster com menor número de vizinhos.

            int NVizinhos9 = 0; ; //8 vizinhos, somente 2D
            // Starting at 8 and stopping after the minimum gives 8 - min + 1 passes; for example,
            // a minimum of 5 gives thresholds 8, 7, 6 and 5. A minimum above 8 skips every pass.
            int NVizinhosBorrachaTest = 8;

            // Voxels converted at a high threshold raise neighbour counts for later,
            // lower-threshold passes, so growth spreads outward from existing idNovo regions.
            while (NVizinhosBorrachaTest >= NVizinhosBorrachaMinimo)
            {
                // Scans slice by slice, then row, then column. Changes are made in place, so
                // voxels later in the same pass see conversions made earlier in it.
                for (int k = 0; k < fan.Fatias; k++)
                    for (int i = 0; i < fan.Linhas; i++)
                        for (int j = 0; j < fan.Colunas; j++)
                        {
                            //verifica vizinhança: a cada modificação, da para contar 1 vizinho a mais, e na próxima eu verifico, não vou contar qtas faces iguais!
                            if (fan[k, i, j] == idVelho)
                            {
                                // The arguments go in row, column, slice order, while the indexer
                                // takes slice first.
                                NVizinhos9 = ContaVizinhos9(idNovo, i, j, k, fan);
                                if (NVizinhos9 >= NVizinhosBorrachaTest)
                                    fan[k, i, j] = idNovo;
                            }
                        }
                // One drop per full pass, whatever the pass changed.
                NVizinhosBorrachaTest--;
            }
        }

        /// <summary>
        /// Converts idASerTrocado voxels to idAdicionado at random positions. A conversion needs
        /// ContaVizinhos27 for idAdicionado to reach a threshold, and the threshold steps down from
        /// up to five above NVizinhosBorrachaMinimo until it passes that minimum.
        /// </summary>
        public static void FantomaSintetico_AdicionaVoxelsDecrescente3D_MC(byte idAdicionado, byte idASerTrocado, int NVizinhosBorrachaMinimo, CFantoma fan)
        {
            //verificar: estou mudando os voxels de dentro dos clusters também, pois na inicialização estão com valor 0.

            int NVizinhos27Local;
            // jcolune receives a row index and ilinha a column index below, and each is used in
            // the matching indexer slot.
            int ilinha, jcolune, kfatia;
            // The start is capped at 26, the largest 3 x 3 x 3 neighbour count. A minimum of 20
            // starts at 25; a minimum of 23 or more starts at 26. A minimum above 26 skips the
            // loop.
            int NVizinhosBorrachaTest = (NVizinhosBorrachaMinimo + 5 < 26) ? NVizinhosBorrachaMinimo + 5 : 26;
            // Counts iterations since the last threshold drop. It is not reset when a conversion
            // happens.
            int NPassoEhNada = 0;
            // The iteration budget per threshold comes from CGNA.raninterpolado, applied to a
            // CGNA.ranu draw with bounds of NVoxels/1000 and NVoxels/10. It is drawn once per
            // call.
            int LimiteSemMudancas = (int)CGNA.raninterpolado(CGNA.ranu(),(double)(fan.NVoxels / 1000),(double) (fan.NVoxels / 10));

            // Each threshold level lasts until a draw without a conversion comes after more than
            // LimiteSemMudancas iterations at that level.
            while (NVizinhosBorrachaTest >= NVizinhosBorrachaMinimo)
            {
                // Incremented on every draw, whether or not a voxel is converted.
                NPassoEhNada++;
                // NAM is reset every iteration, so it only tells whether this single draw
                // converted a voxel.
                int NAM = NVizinhos27Local = 0;
                //while para acessar sequêncialmente uma distribuição randomica dos elementos enquanto não conta um número menor de vizinhos que o mínimo aceitável.

                jcolune = CGNA.randNativo.Next(0, (int)fan.Linhas);
                // The column index is drawn over Colunas and placed in the column slot of the
                // indexer.
                ilinha = CGNA.randNativo.Next(0, (int)fan.Colunas);
                // Slice index drawn over Fatias.
                kfatia = CGNA.randNativo.Next(0, (int)fan.Fatias);

                // The indexer takes slice, row, column, so jcolune is the row and ilinha the
                // column here.
                if (fan[kfatia, jcolune, ilinha] == idASerTrocado)
                {
                    // ContaVizinhos27 takes row, column, slice, which matches the indexer call
                    // above.
                    NVizinhos27Local = ContaVizinhos27(idAdicionado, jcolune, ilinha, kfatia, fan);

                    // A draw that finds too few matching neighbours leaves the voxel unchanged and
                    // does not retry it.
                    if (NVizinhos27Local >= NVizinhosBorrachaTest)
                    {
                        // Converted voxels raise neighbour counts for later draws, so regions of
                        // idAdicionado grow outward.
                        fan[kfatia, jcolune, ilinha] = idAdicionado;
                        NAM++;

                    }
                }
                
                // Worked example: with LimiteSemMudancas 100, the threshold drops at the first
                // draw after 100 iterations at this level that converts nothing.
                if(NAM == 0 && NPassoEhNada > LimiteSemMudancas)
                {
                    // Once the threshold falls below the minimum, the loop ends and the method
                    // returns.
                    NVizinhosBorrachaTest--;
                    NPassoEhNada = 0;
                }

           }
        }
    }
}
