/*
 * Changes voxels of one ID in a CFantoma into another by looking at their neighbours, either in
 * full sweeps or at random positions. Neighbour counts come from 3×3×3 blocks scanned in place or
 * from ContaVizinhos27 and ContaVizinhos9. The overloads driven by a percentage first compare the
 * ContaVoxels count of idASerApagado with that percentage of NVoxels and, when there are too few
 * voxels, swap the two IDs so the same loop grows the region instead of shrinking it. Several
 * methods start with a high neighbour threshold and lower it when a round switches nothing, so the
 * most surrounded voxels switch first.
 */
using System;
using System.Windows;
using System.Windows.Media.Media3D;

namespace QualaLor
{
    public partial class CFantoma
    {
        
        // elimina voxels isolados do ID especificado. O critério de isolamento é a quantidade de vizinhos 
        //   do mesmo tipo ser menor ou igual a nVizinhosDoTipoASerApagado neste voxel.
        // o ID especificado é substituído por idBorracha.
        //   fan é o CFantoma a ser modificado.
        public static void ApagaIDIsolado(bool bBaseadoNoFanE, byte idASerApagado, byte idBorracha, int nVizinhosDoTipoASerApagado, CFantoma fan)
        {
            uint nvoxel, n, nVizinhos;
            byte teste;
            // fanE is built from fan before any change. With bBaseadoNoFanE true the counts read
            // fanE, so the result does not depend on scan order as long as fanE keeps its own
            // values; with it false they read fan, and voxels switched earlier in the sweep no
            // longer count as neighbours of later ones.
            CFantoma fanE = new CFantoma(fan);
            for (int k = 0; k < fan.Fatias; k++)
            {
                for (int i = 0; i < fan.Linhas; i++)
                {
                    for (int j = 0; j < fan.Colunas; j++)
                    {
                        nvoxel = fan.VoxelAtual(k, i, j);
                        if (fan[nvoxel] == idASerApagado)
                        {
                            nVizinhos = 0;
                            // The 3×3×3 block around the voxel, clipped to the volume and minus
                            // the voxel itself, holds up to 26 neighbours; a corner voxel of the
                            // volume has 7.
                            for (int fna = k - 1; fna <= k + 1; fna++)
                            {
                                for (int lin = i - 1; lin <= i + 1; lin++)
                                {
                                    for (int col = j - 1; col <= j + 1; col++)
                                    {
                                        if (fna >= 0 && fna < fan.Fatias && col >= 0 && col < fan.Colunas && lin >= 0 && lin < fan.Linhas)
                                        {
                                            n = fan.VoxelAtual(fna, lin, col);
                                            if (bBaseadoNoFanE)
                                                teste = fanE[n];
                                            else
                                                teste = fan[n];

                                            if (nvoxel != n && teste == idASerApagado)
                                                nVizinhos++;

                                        }
                                    }
                                }
                            }
                            // Example: with nVizinhosDoTipoASerApagado 2, a voxel with two same-ID
                            // neighbours switches to idBorracha and one with three stays.
                            if (nVizinhos <= nVizinhosDoTipoASerApagado)
                                fan[nvoxel] = idBorracha;
                        }
                    }
                }
            }
        }


        // elimina voxels isolados de 1 em 1.
        public static void ApagaIDIsoladoNDecrescenteVizinhos_MC(
            byte idASerApagado, byte idBorracha, int NVizinhosBorrachaMinimo, double percVoxelsDesejadoNaSaida, CFantoma fan)
        {
            byte idASerApagado2 = idASerApagado;
            byte idBorracha2 = idBorracha;

            // Example: NVoxels 1000 and 30% give a target of 300; with 400 voxels present 100 are
            // removed, with 250 present the IDs swap and 50 idBorracha voxels become
            // idASerApagado, and with exactly 300 the method returns.
            int cVoxelsSendoApagados = (int)ContaVoxels(idASerApagado, fan);
            int cVoxelsDesejados = (int)(fan.NVoxels * percVoxelsDesejadoNaSaida / 100);

            int nVoxelsParaApagar = 0;
            if (cVoxelsSendoApagados > cVoxelsDesejados)
                nVoxelsParaApagar = cVoxelsSendoApagados - cVoxelsDesejados;
            else if (cVoxelsSendoApagados < cVoxelsDesejados)
            {
                nVoxelsParaApagar = cVoxelsDesejados - cVoxelsSendoApagados;
                idASerApagado2 = idBorracha;
                idBorracha2 = idASerApagado;
            }
            else
                return;

            int i, j, k, nvoxelsApagados = 0;
            int nTemp = 0, nvoxelsAntes;
            // The ContaVizinhos27 threshold starts at 25 and is lowered one step at a time.
            int NVizinhosBorrachaMinimo2 = 25;
            // Stop value for the threshold. Example: NVizinhosBorrachaMinimo 5 gives 4; once the
            // threshold falls to 3, one more draw is made with it and then the loop breaks.
            int NVizinhosBorrachaMinimo2Decrementa = NVizinhosBorrachaMinimo - 1;

            int repeteTudo = 0;
            // repeteTudo counts draws since the last lowering, not failures in a row: the
            // threshold drops only when the current draw switched nothing and more than
            // nRepeteNcarencia draws have passed, a count from CGNA.raninterpolado with bounds
            // NVoxels/50 and NVoxels.
            int nRepeteNcarencia = (int)CGNA.raninterpolado(CGNA.ranu(), fan.NVoxels/50, fan.NVoxels);

            do
            {
                repeteTudo++;
                nvoxelsAntes = nvoxelsApagados;
                i = CGNA.randNativo.Next(0, (int)fan.Linhas);
                j = CGNA.randNativo.Next(0, (int)fan.Colunas);
                k = CGNA.randNativo.Next(0, (int)fan.Fatias);
                if (fan[k, i, j] == idASerApagado2)
                {
                    nTemp = ContaVizinhos27(idBorracha2, i, j, k, fan);
                    if (nTemp >= NVizinhosBorrachaMinimo2)
                    {
                        fan[k, i, j] = idBorracha2;
                        nvoxelsApagados++;
                        // Reaching the target ends the loop at once.
                        if (nvoxelsApagados >= nVoxelsParaApagar)
                            break;
                    }
                }
                if (nvoxelsAntes == nvoxelsApagados && repeteTudo > nRepeteNcarencia)
                {
                    NVizinhosBorrachaMinimo2 = NVizinhosBorrachaMinimo2 - 1;
                    repeteTudo = 0;
                }
                else if (NVizinhosBorrachaMinimo2 < NVizinhosBorrachaMinimo2Decrementa)
                    break;

            } while (true);
        }


        // elimina voxels isolados do ID especificado. O critério de isolamento é o nº de vizinhos do tipo idBorracha
        //    ser maior ou igual a NVizinhosBorrachaMinimo neste voxel.
        // o ID especificado é substituído por idBorracha.
        //   fan é o CFantoma a ser modificado.
        public static void ApagaIDIsolado(Window janela, int parede, byte idASerApagado, byte idBorracha, int NVizinhosBorrachaMinimo,
            double percVoxelsDesejadoNaSaida, CFantoma fan)
        {
            byte idASerApagado2 = idASerApagado;
            byte idBorracha2 = idBorracha;

            // The else branch also covers equal counts, where nVoxelsParaApagar is 0 and the while
            // loop below never runs.
            uint cVoxelsSendoApagados = ContaVoxels(idASerApagado, fan);
            uint cVoxelsDesejados = (uint)(fan.NVoxels * percVoxelsDesejadoNaSaida / 100);

            uint nVoxelsParaApagar;
            if (cVoxelsSendoApagados > cVoxelsDesejados)
                nVoxelsParaApagar = cVoxelsSendoApagados - cVoxelsDesejados;
            else
            {
                nVoxelsParaApagar = cVoxelsDesejados - cVoxelsSendoApagados;
                idASerApagado2 = idBorracha;
                idBorracha2 = idASerApagado;
            }

            uint nvoxel, n, nvoxelsAntes, nvoxelsApagados2 = 0;
            byte teste;
            int t;
            // 26 means every voxel of the 3×3×3 block around the center holds idBorracha2.
            int NVizinhosBorrachaMinimo2 = 26;
            while (NVizinhosBorrachaMinimo2 >= NVizinhosBorrachaMinimo && nvoxelsApagados2 < nVoxelsParaApagar)
            {
                nvoxelsAntes = nvoxelsApagados2;
                // The sweep skips the outer layer on each axis, so all 26 neighbour indices stay
                // inside the volume without bounds checks; border voxels are never switched.
                for (int fna = 1; fna < (fan.Fatias - 1); fna++)
                {
                    for (int lin = 1; lin < (fan.Linhas - 1); lin++)
                    {
                        for (int col = 1; col < (fan.Colunas - 1); col++)
                        {
                            nvoxel = fan.VoxelAtual(fna, lin, col);
                            teste = fan[nvoxel];
                            if (teste == idASerApagado2)
                            {
                                t = 0;
                                for (int fa = fna - 1; fa <= fna + 1; fa++)
                                {
                                    for (int li = lin - 1; li <= lin + 1; li++)
                                    {
                                        for (int col2 = col - 1; col2 <= col + 1; col2++)
                                        {

                                            n = fan.VoxelAtual(fa, li, col2);
                                            // Counts read fan as it is being changed, so a voxel
                                            // switched earlier in the same sweep already counts as
                                            // idBorracha2 for the voxels after it.
                                            if (nvoxel != n && fan[n] == idBorracha2)
                                                t++;


                                        }
                                    }
                                }
                                if (t >= NVizinhosBorrachaMinimo2)
                                {
                                    fan[nvoxel] = idBorracha2;
                                    nvoxelsApagados2++;
                                }
                            }
                        }
                    }
                }
                // se não apagamos mais nenhum voxel nesta rodada do laço, diminuímos o critério de isolamento.
                if (nvoxelsApagados2 == nvoxelsAntes)
                {
                    janela.Title = string.Format("Corte e ajuste do fantoma... Apagados {0} voxels de {1} com {2} vizinhos do tipo {3}  Parede: {4}", nvoxelsApagados2, idASerApagado2, NVizinhosBorrachaMinimo2, idBorracha2, parede);
                    // The title shows the threshold just tried. Example: with
                    // NVizinhosBorrachaMinimo 20 the thresholds tried are 26, 24, 22 and 20, and
                    // the loop ends at 18; with 21 it ends after 22, since 20 is below the
                    // minimum. Reaching the target ends it earlier.
                    NVizinhosBorrachaMinimo2 -= 2;
                }
            }
        }

        // apaga voxels de forma aleatória.
        public static void ApagaIDIsolado(
            byte idASerApagado, byte idBorracha, int NVizinhosBorrachaMinimo, int NVizinhosBorrachaMaximo,
            double percVoxelsDesejadoNaSaida, CFantoma fan)
        {
            byte idASerApagado2 = idASerApagado;
            byte idBorracha2 = idBorracha;

            uint cVoxelsSendoApagados = ContaVoxels(idASerApagado, fan);
            uint cVoxelsDesejados = (uint)(fan.NVoxels * percVoxelsDesejadoNaSaida / 100);

            uint nVoxelsParaApagar;
            if (cVoxelsSendoApagados > cVoxelsDesejados)
                nVoxelsParaApagar = cVoxelsSendoApagados - cVoxelsDesejados;
            else
            {
                nVoxelsParaApagar = cVoxelsDesejados - cVoxelsSendoApagados;
                idASerApagado2 = idBorracha;
                idBorracha2 = idASerApagado;
            }

            int i, j, k;
            uint nvoxel, nvoxelsApagados2 = 0;
            byte teste;
            int t, q;
            // The seed is taken from a new GUID, so each call gets its own sequence.
            int ms = Guid.NewGuid().GetHashCode();
            Random ran = new Random(ms);
            uint falhas = 0;
            // The loop ends on reaching nVoxelsParaApagar, or when, after NVoxels draws in a row
            // without a change, no voxel can meet even the lowest threshold.
            while (nvoxelsApagados2 < nVoxelsParaApagar)
            {
                // The upper bound of Next is exclusive, so the +1 makes q range from
                // NVizinhosBorrachaMinimo to NVizinhosBorrachaMaximo inclusive; each draw gets its
                // own threshold.
                q = ran.Next(NVizinhosBorrachaMinimo, NVizinhosBorrachaMaximo + 1);

           i = ran.Next(0, (int)fan.Linhas);
            j = ran.Next(0, (int)fan.Colunas);
            k = ran.Next(0, (int)fan.Fatias);
                nvoxel = fan.VoxelAtual(k, i, j);
                teste = fan[nvoxel];
                if (teste == idASerApagado2)
                {
                    t = ContaVizinhos27(idBorracha2, i, j, k, fan);
                    // Example: with limits 10 and 20, a voxel with 15 idBorracha2 neighbours
                    // switches when q is 10 to 15 and stays when q is 16 to 20.
                    if (t >= q)
                    {
                        fan[nvoxel] = idBorracha2;
                        nvoxelsApagados2++;
                        // falhas counts draws in a row without a switch and restarts after each
                        // switch.
                        falhas = 0;
                        continue;
                    }
                }
                falhas++;
                if (falhas >= fan.NVoxels)
                {
                    // The full check uses the lowest threshold, so the draws go on while any voxel
                    // could still switch under some q.
                    if (!ExisteVoxelElegivel(idASerApagado2, idBorracha2, NVizinhosBorrachaMinimo, fan))
                        break;
                    falhas = 0;
                }
            }
        }

        // indica se algum voxel do ID idASerApagado2 tem pelo menos nMinimo vizinhos do tipo idBorracha2.
        private static bool ExisteVoxelElegivel(byte idASerApagado2, byte idBorracha2, int nMinimo, CFantoma fan)
        {
            // Returns at the first voxel that qualifies; with none, every voxel is visited.
            for (int k = 0; k < fan.Fatias; k++)
                for (int i = 0; i < fan.Linhas; i++)
                    for (int j = 0; j < fan.Colunas; j++)
                        if (fan[fan.VoxelAtual(k, i, j)] == idASerApagado2 && ContaVizinhos27(idBorracha2, i, j, k, fan) >= nMinimo)
                            return true;
            return false;
        }

        /// <summary>
        /// Grows idAdicionado into idASerTrocado voxels, drawing one random row and column per
        /// slice in each round and switching that voxel when ContaVizinhos9 finds at least the
        /// current threshold of idAdicionado neighbours. The threshold starts at 8 and drops by one
        /// after a dry spell; the method ends only when it falls below NVizinhosBorrachaMinimo,
        /// with no target count.
        /// </summary>
        public static void SempreAdicionaDecrescenteVizinhos2D_MC(byte idAdicionado, byte idASerTrocado,
            int NVizinhosBorrachaMinimo, CFantoma fan)
        {
            int i, j, k, nvoxel;
            int nvoxelsAcrescidos = 0;
            int nvoxelsAntes;
            byte teste;
            int nTemp = 0;
            int NVizinhosBorrachaMinimo2 = 8;

            int repeteTudo = 0;
            // Integer divisions: a 256×256 slice of 65,536 voxels gives bounds 65 and 6,553 for
            // CGNA.raninterpolado.
            int nRepeteNcarencia = (int)CGNA.raninterpolado(CGNA.ranu(), fan.NVoxelsPorFatia / 1000, fan.NVoxelsPorFatia / 10);

            // Example: NVizinhosBorrachaMinimo 6 gives thresholds 8, 7 and 6, and the loop ends
            // when the threshold drops to 5.
            while (NVizinhosBorrachaMinimo2 >= NVizinhosBorrachaMinimo)
            {
                repeteTudo++;
                nvoxelsAntes = nvoxelsAcrescidos;
                for (k = 0; k < fan.Fatias; k++)
                {
                    i = CGNA.randNativo.Next(0, (int)fan.Linhas);
                    j = CGNA.randNativo.Next(0, (int)fan.Colunas);
                    nvoxel = (int)fan.VoxelAtual(k, i, j);
                    teste = fan[nvoxel];
                    if (teste == idASerTrocado)
                    {
                        nTemp = ContaVizinhos9(idAdicionado, i, j, k, fan);
                        if (nTemp >= NVizinhosBorrachaMinimo2)
                        {
                            fan[nvoxel] = idAdicionado;
                            nvoxelsAcrescidos++;
                        }
                    }
                    // The test sits inside the slice loop, while repeteTudo counts rounds. After a
                    // lowering repeteTudo is 0 again, so the next lowering waits for more rounds,
                    // and a voxel added earlier in the round blocks lowering for the rest of that
                    // round.
                    if (nvoxelsAntes == nvoxelsAcrescidos && repeteTudo > nRepeteNcarencia)
                    {
                        NVizinhosBorrachaMinimo2 = NVizinhosBorrachaMinimo2 - 1;
                        repeteTudo = 0;
                    }
                }
            }
        }
    }
}
