/*
 * Rewrites voxel IDs in CFantoma volumes, addressed either by slice, row and column or by a linear
 * voxel index. One group peels a region by switching idVelho voxels that touch idNovo, another
 * copies the boundary voxels of a region into a new volume, another classifies a voxel by scanning
 * along the three axes inside a box, and the last builds synthetic volumes of idVelho seeded at
 * random with idNovo. The peeling methods read neighbour counts from an auxiliary CFantoma built
 * from the input before their loops and write into the input itself. Random positions and choices
 * come from CGNA.randNativo and CGNA.ranu.
 */
using System.Windows;
using System.Windows.Media.Media3D;

namespace QualaLor
{
    /// <summary>
    /// Métodos para obtenção de contornos em fantomas 2D e 3D.
    /// </summary>
    public partial class CFantoma
    {
        /// <summary>
        /// Switches idVelho voxels to idNovo slice by slice when ContaVizinhos5, run on aux, finds
        /// at least one idNovo neighbour; bApagarPontas picks between switching every such voxel
        /// and a stricter rule that also weighs the idVelho neighbours.
        /// </summary>
        public static void ApagaIDContorno2D(bool bApagarPontas, byte idVelho, byte idNovo, CFantoma fan)
        {
        
            // Counts are taken from aux, built before the scan, while writes go to fan; as long as
            // aux keeps its own values, a voxel switched earlier in the scan does not count as
            // idNovo for the voxels after it, so one call moves the boundary by a single step.
            CFantoma aux = new CFantoma(fan);

            int nTemp2, nTemp;
            // Index order is fan[slice, row, column]; the loops visit every voxel once, with
            // slices outermost.
            for (int k = 0; k < fan.Fatias; k++)
            {
                for (int lin = 0; lin < fan.Linhas; lin++)
                {
                    for (int col = 0; col < fan.Colunas; col++)
                    {
                    if (fan[k, lin, col] == idVelho)
                    {
                        nTemp = ContaVizinhos5(idNovo, lin, col, k, aux);
                        // Voxels with no idNovo neighbour are never changed, whatever
                        // bApagarPontas says.
                        if (nTemp > 0)
                        {
                            if (bApagarPontas)
                                fan[k, lin, col] = idNovo;
                            else
                            {
                                nTemp2 = ContaVizinhos5(idVelho, lin, col, k, aux);
                                // Worked cases: nTemp 1 and nTemp2 3 sum to 4 and switch, while
                                // nTemp 2 and nTemp2 2 also sum to 4 but stay because nTemp2 is
                                // not 3. When the sum is not 4 the voxel switches only with at
                                // least two idVelho neighbours, so nTemp 1 and nTemp2 2 switches
                                // while nTemp 1 and nTemp2 1 stays.
                                if (nTemp2 + nTemp == 4)
                                {
                                    if (nTemp2 == 3)
                                        fan[k, lin, col] = idNovo;
                                }
                                else if (nTemp2 > 1) 
                                    fan[k, lin, col] = idNovo;

                            } // else de bApagarPontas
                        } // if nTemp > 0
                    }
                    }
                }
            }
        }


        /// <summary>
        /// Three-dimensional counterpart on linear voxel indices. With bApagarPontas true, every
        /// idVelho voxel with an idNovo neighbour by ContaVizinhos7 switches, and voxels on the
        /// outer faces of the volume get a second chance through the ContaVizinhos27 count; with it
        /// false, a first pass marks voxels to keep and a second pass applies the same rule to the
        /// rest.
        /// </summary>
        public static void ApagaIDContorno3D(bool bApagarPontas, byte idVelho, byte idNovo, CFantoma fan)
        {
        
            CFantoma aux = new CFantoma(fan);

            // linas holds the ContaVizinhos27 count, used only for voxels on the outer faces.
            int nTemp, linas, linha, coluna, fatia;
            uint nvoxel;
            if (bApagarPontas)
            {
                for (nvoxel = 0; nvoxel < fan.NVoxels; nvoxel++)
                {
                if (fan[nvoxel] == idVelho)
                {
                    nTemp = ContaVizinhos7(idNovo, nvoxel, aux);
                    if (nTemp > 0)
                    {
                            fan[nvoxel] = idNovo;
                    }
                    else
                    {
                            linha = (int)fan.LinhaAtual(nvoxel);
                            coluna = (int)fan.ColunaAtual(nvoxel);
                            fatia = (int)fan.FatiaAtual(nvoxel);
                        // The product is 0 when row, column or slice is 0, and the other tests
                        // catch the last index on each axis, so this branch runs only on the six
                        // outer faces. Example in a 10×10×10 volume: row 0, column 5, slice 3
                        // gives product 0 and enters; row 2, column 3, slice 4 gives 24, is at no
                        // last index, and is skipped.
                        if (linha * coluna * fatia == 0 || linha == fan.Linhas - 1 || coluna == fan.Colunas - 1 || fatia == fan.Fatias - 1)
                        {
                            linas = ContaVizinhos27(idNovo, nvoxel, aux);
                            if (linas > 0)
                                fan[nvoxel] = idNovo;
                        }
                    }
                }
            }
        }
            else
            {
                // idMedio is the integer mean of the two IDs, used only as a mark in auxApagado.
                // Example: idVelho 4 and idNovo 10 give 7; idVelho 0 and idNovo 1 give 0, equal to
                // idVelho, so the next line replaces it with 1.
                byte idMedio = (byte)((idNovo + idVelho) / 2);
                // Since auxApagado starts from fan, a mark equal to idVelho would make every
                // idVelho voxel read as already marked, and neither pass would touch any of them.
                if (idMedio == idVelho)
                    idMedio = idNovo;
                CFantoma auxApagado = new CFantoma(fan);

                // First pass: idVelho voxels with one or two idVelho neighbours by ContaVizinhos7
                // in aux get idMedio in auxApagado. fan is not written here, so the marks only
                // exclude those voxels from the second pass and they keep idVelho.
                for (nvoxel = 0; nvoxel < fan.NVoxels; nvoxel++)
                    if (fan[nvoxel] == idVelho && auxApagado[nvoxel] != idMedio)
                {
                    nTemp = ContaVizinhos7(idVelho, nvoxel, aux);
                    if (nTemp == 1 || nTemp == 2)
                        auxApagado[nvoxel] = idMedio;
                }
                // Second pass: the same rule as the bApagarPontas branch, applied only to idVelho
                // voxels left unmarked by the first pass.
                for (nvoxel = 0; nvoxel < fan.NVoxels; nvoxel++)
                    if (fan[nvoxel] == idVelho && auxApagado[nvoxel] != idMedio)
                {
                    nTemp = ContaVizinhos7(idNovo, nvoxel, aux);
                    if (nTemp > 0)
                    {
                            fan[nvoxel] = idNovo;
                    }
                    else
                    {
                            linha = (int)fan.LinhaAtual(nvoxel);
                            coluna = (int)fan.ColunaAtual(nvoxel);
                            fatia = (int)fan.FatiaAtual(nvoxel);
                            // Same outer-face test as in the first branch.
                            if (linha * coluna * fatia == 0 || linha == fan.Linhas - 1 || coluna == fan.Colunas - 1 || fatia == fan.Fatias - 1)
                        {
                            linas = ContaVizinhos27(idNovo, nvoxel, aux);
                            if (linas > 0)
                            {
                                    fan[nvoxel] = idNovo;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Obtenção do contorno pelo método de Monte Carlo: voxels idVelho escolhidos ao acaso, com mais de um
        ///    vizinho idNovo no fantoma original, são trocados por idNovo até apagar NVoxelsApagados voxels.
        /// </summary>
        /// <param name="idVelho"></param>
        /// <param name="idNovo"></param>
        /// <param name="NVoxelsApagados"></param>
        /// <param name="fan"></param>
        public static void ApagaIDContorno_MC(byte idVelho, byte idNovo, int NVoxelsApagados, CFantoma fan)
        {
            // aux é uma cópia do fantoma de entrada, usada para a contagem dos vizinhos.
            CFantoma aux = new CFantoma(fan);

            int nTemp;
            int lop = 0;
            uint nvoxel;

            // LOP is the number of random draws in one round, equal to the voxel count; draws may
            // repeat, so a round need not visit every voxel.
            int LOP, nvoxelsApagados2 = 0;
            LOP = (int)fan.NVoxels;

            // usado para forçar a mudança da condição do While, se ao final das varreduras do fantoma
            // nenhum voxel foi apagado.
            bool bApagou = true;

            // A round that switches no voxel ends the method even when fewer than NVoxelsApagados
            // were switched; with NVoxelsApagados zero or negative no round runs.
            while (bApagou && nvoxelsApagados2 < NVoxelsApagados)
            {
                bApagou = false;
                lop = 0;
                do
                {
                    lop++;
                    // Next excludes its upper bound, so indices run from 0 to NVoxels - 1.
                    nvoxel = (uint)CGNA.randNativo.Next(0, (int)fan.NVoxels);
                    if (fan[nvoxel] == idVelho)
                    {
                        nTemp = ContaVizinhos7(idNovo, nvoxel, aux);
                        // Example: an idVelho voxel with exactly one idNovo neighbour in aux is
                        // left as is; with two it switches and counts toward NVoxelsApagados.
                        if (nTemp > 1)
                        {
                            fan[nvoxel] = idNovo;
                            nvoxelsApagados2++;
                            bApagou = true;
                            if (nvoxelsApagados2 >= NVoxelsApagados)
                            {
                                // This break leaves only the do-while; the outer while then stops
                                // because the target has been reached.
                                break;
                            }
                        }
                    }
                } while (lop < LOP);
            }

            LiberaEAnula(aux);

        }



        /// <summary>
        /// Returns a new volume where idVelho voxels with no face neighbour equal to idExterno, by
        /// EVoxelInterno3D, become idNovo; the three IDs come from the X, Y and Z of fclf's
        /// Point3D, truncated by the byte casts.
        /// </summary>
        public static CFantoma ApagaIDInterno3D_FclfPt3(FormaCLF fclf, CFantoma fanEntrada)
        {
            Point3D pt3 = fclf.ToPoint3D();
            byte idVelho = (byte)pt3.X;
            byte idNovo = (byte)pt3.Y;

            byte idExterno = (byte)pt3.Z;

            // Tests read fanEntrada and writes go only to fanSaida, so switched voxels do not
            // affect later tests and fanEntrada is not written by this loop.
            CFantoma fanSaida = new CFantoma(fanEntrada);
            for (uint i = 0; i < fanEntrada.NVoxels; i++)
            {
                if (fanEntrada[i] == idVelho)
                {
                    if (EVoxelInterno3D(idExterno, i, fanEntrada))
                        fanSaida[i] = idNovo;

                }
            }
            return fanSaida;
        }
        
        /// <summary>
        /// Copies into a new volume the idAtual voxels whose ContaVizinhos7 count of idAtual is
        /// below 6, looking only inside the inclusive limits that LimitesInclusive returns for
        /// idAtual; those limits are also handed back to the caller through the out parameters.
        /// </summary>
        public static CFantoma ObtemFanContorno(byte idAtual, byte idFundo, CFantoma fanEntrada,
            out int Cmin, out int Lmin, out int Fmin, out int Cmax, out int Lmax, out int Fmax)
        {
            paralelepipedo.LimitesInclusive(idAtual, fanEntrada, out Cmin, out Lmin, out Fmin, out Cmax, out Lmax, out Fmax);
            CFantoma fanSaida = new CFantoma(fanEntrada.Size);
            int nVSeParede;

            // The loops use <= because the limits are inclusive.
            for (int k = Fmin; k <= Fmax; k++)
            {
                for (int i = Lmin; i <= Lmax; i++)
                {
                    for(int j = Cmin; j <= Cmax; j++)
                        if (fanEntrada[k, i, j] == idAtual)
                        {
                            nVSeParede = ContaVizinhos7(idAtual, i, j, k, fanEntrada);
                            // Example: a count of 6 leaves the voxel out of fanSaida, while 5 or
                            // fewer copies it with idAtual. Voxels not copied keep whatever the
                            // new CFantoma starts with.
                            if (nVSeParede < 6)
                                fanSaida[k, i, j] = idAtual;
                        }
                    }
            }
            return fanSaida;
        }

        /// <summary>
        /// Same selection as the overload above, but the box comes from volumeEntrada instead of
        /// the extent of idAtual, so it must fit inside the dimensions of fanEntrada for the
        /// indexer calls.
        /// </summary>
        public static CFantoma ObtemFanContorno(byte idAtual, paralelepipedo volumeEntrada, CFantoma fanEntrada)
        {
            int minC, minL, minF, maxC, maxL, maxF;
            paralelepipedo.LimitesInclusive(volumeEntrada, out minC, out minL, out minF, out maxC, out maxL, out maxF);
            CFantoma fanSaida = new CFantoma(fanEntrada.Size);
            int nVSeParede;
            for (int k = minF; k <= maxF; k++)
            {
                for (int i = minL; i <= maxL; i++)
                {
                    for (int j = minC; j <= maxC; j++)
                        if (fanEntrada[k, i, j] == idAtual)
                        {
                            nVSeParede = ContaVizinhos7(idAtual, i, j, k, fanEntrada);
                            if (nVSeParede < 6)
                                fanSaida[k, i, j] = idAtual;
                        }
                }
            }
            return fanSaida;
        }




        // Determina se o voxel de coordenadas (i, j, k) pertence ao contorno interno ou externo.
        // vtr_IdsCIE_CoordsIJK contém os IDs interno, externo e de teste, seguidos das coordenadas i, j e k do voxel.
        // Se o voxel não tiver o ID interno nem o externo, procura-se, dentro dos limites (inclusive) de volumeParaTroca,
        //   nas 4 direções da fatia, um voxel interno ou externo. Se encontrado em todas, retorna-se o ID externo;
        //   caso contrário, o ID de teste.
        public static byte ObtemIdVoxel_ContornoInternoOuExterno_2D(double[] vtr_IdsCIE_CoordsIJK, paralelepipedo volumeParaTroca, CFantoma fan)
        {
            // Values arrive as doubles and are truncated by the casts; i is the row, j the column
            // and k the slice, as in fan[k, i, j].
            byte idInterno = (byte)vtr_IdsCIE_CoordsIJK[0];
            byte idExterno = (byte)vtr_IdsCIE_CoordsIJK[1];
            byte idTeste = (byte)vtr_IdsCIE_CoordsIJK[2];

            int i = (int)vtr_IdsCIE_CoordsIJK[3];
            int j = (int)vtr_IdsCIE_CoordsIJK[4];
            int k = (int)vtr_IdsCIE_CoordsIJK[5];

            int minC, minL, minF, maxC, maxL, maxF;
            paralelepipedo.LimitesInclusive(volumeParaTroca, out minC, out minL, out minF, out maxC, out maxL, out maxF);

            // cIntexter codes the result: 1 gives idInterno, 2 idExterno and 3 idTeste, mapped at
            // the end.
            int cIntexter = 0;
            byte teste = fan[k, i, j];



            // Each direction starts as idTeste, which here means that no internal or external
            // voxel was found that way.
            byte menosL = idTeste, maisL = idTeste, menosC = idTeste, maisC = idTeste;
            int linha, coluna;
            if (teste == idInterno)
                cIntexter = 1;
            else if (teste == idExterno)
                cIntexter = 2;
            else
            {
                // Scans toward lower rows, starting at row i itself, and stops at the first voxel
                // holding either ID; the hit lands in maisL. If i is already below minL the loop
                // does not run and maisL stays idTeste.
                linha = i;
                while (linha  >= minL)
                {
                    teste = fan[k, linha, j];
                    if (teste == idInterno || teste == idExterno)
                    {
                        maisL = teste;
                        break;
                    }
                    if (linha == minL)
                        maisL = idTeste;
                        linha--;
                }
                // Each later scan runs only when the one before found a voxel, so the first miss
                // leaves the remaining directions at idTeste and the count below under 4.
                if (maisL != idTeste)
                {
                    linha = i; // restaura a posição inicial.
                    // Scans toward higher rows up to maxL; the hit lands in menosL.
                    while (linha <= maxL)
                    {
                        teste = fan[k, linha, j];
                        if (teste == idInterno || teste == idExterno)
                        {
                            menosL = teste;
                            break;
                        }
                        if (linha == maxL)
                            menosL = idTeste;
                        linha++;
                    }
                    if (menosL != idTeste)
                    {
                        // Scans along the columns of row i, first toward minC and then toward
                        // maxC.
                        coluna = j;
                        while (coluna >= minC)
                        {
                            teste = fan[k, i, coluna];
                            if (teste == idInterno || teste == idExterno)
                            {
                                menosC = teste;
                                break;
                            }
                            if (coluna == minC)
                                menosC = idTeste;
                            coluna--;
                        }
                        if (menosC != idTeste)
                        {
                            coluna = j; // restaura a posição inicial.
                            while (coluna <= maxC)
                            {
                                teste = fan[k, i, coluna];
                                if (teste == idInterno || teste == idExterno)
                                {
                                    maisC = teste;
                                    break;
                                }
                                if (coluna == maxC)
                                    maisC = idTeste;
                                    coluna++;
                            }
                        }
                    }
                }

                // Only whether each scan hit counts, not which ID it hit: four hits on idInterno
                // also give idExterno. Example: hits up, down and left but none to the right give
                // nInt 3 and idTeste. If idTeste equals one of the two IDs, a hit on that ID
                // counts as a miss.
                int nInt = 0;
                int[] vec = new int[] { menosL, maisL, menosC, maisC };
                foreach (int t in vec)
                    if (t != idTeste)
                        nInt++;

                if (nInt == 4)
                    cIntexter = 2;
                else
                    cIntexter = 3;
            }

            byte idRetorno = 0;
            if (cIntexter == 1)
                idRetorno = idInterno;
            else if (cIntexter == 2)
                idRetorno = idExterno;
            else
                idRetorno = idTeste;

            return idRetorno;
        }

        /// <summary>
        /// Same classification as the 2D version but with six axis scans in the row, column and
        /// slice directions, all inside the inclusive box; the voxel gets idExterno only when all
        /// six find idInterno or idExterno.
        /// </summary>
        public static byte ObtemIdVoxel_ContornoInternoOuExterno_3D(double[] vtr_IdsCIE_CoordsIJK, paralelepipedo volumeParaTroca, CFantoma fan)
        {
            byte idInterno = (byte)vtr_IdsCIE_CoordsIJK[0];
            byte idExterno = (byte)vtr_IdsCIE_CoordsIJK[1];
            byte idTeste = (byte)vtr_IdsCIE_CoordsIJK[2];

            int i = (int)vtr_IdsCIE_CoordsIJK[3];
            int j = (int)vtr_IdsCIE_CoordsIJK[4];
            int k = (int)vtr_IdsCIE_CoordsIJK[5];

            int minC, minL, minF, maxC, maxL, maxF;
            paralelepipedo.LimitesInclusive(volumeParaTroca, out minC, out minL, out minF, out maxC, out maxL, out maxF);

            int cIntexter = 0;
            byte teste = fan[k, i, j];

            byte menosL = idTeste, maisL = idTeste, menosC = idTeste, maisC = idTeste, menosF = idTeste, maisF = idTeste;
            int linha, coluna, fatia;
            if (teste == idInterno)
                cIntexter = 1;
            else if (teste == idExterno)
                cIntexter = 2;
            else
            {
                linha = i;
                // Here the scan toward lower rows fills menosL and the one toward higher rows
                // fills maisL.
                while (linha >= minL)
                {
                    teste = fan[k, linha, j];
                    if (teste == idInterno || teste == idExterno)
                    {
                        menosL = teste;
                        break;
                    }
                    if (linha == minL)
                            menosL = idTeste;
                    linha--;
                }
                if (menosL != idTeste)
                {
                    linha = i;
                    while (linha <= maxL)
                    {
                        teste = fan[k, linha, j];
                        if (teste == idInterno || teste == idExterno)
                        {
                            maisL = teste;
                            break;
                        }
                        if (linha == maxL)
                            maisL = idTeste;
                        linha++;
                    }
                    if (maisL != idTeste)
                    {
                        coluna = j;
                        while (coluna >= minC)
                        {
                            teste = fan[k, i, coluna];
                            if (teste == idInterno || teste == idExterno)
                            {
                                menosC = teste;
                                break;
                            }
                            if (coluna == minC)
                                menosC = idTeste;
                            coluna--;
                        }
                        if (menosC != idTeste)
                        {
                            coluna = j;
                            while (coluna <= maxC)
                            {
                                teste = fan[k, i, coluna];
                                if (teste == idInterno || teste == idExterno)
                                {
                                    maisC = teste;
                                    break;
                                }
                                if (coluna == maxC)
                                    maisC = idTeste;
                                coluna++;
                            }
                            if (maisC != idTeste)
                            {
                                // Slice scans keep row i and column j fixed and move k down to
                                // minF, then up to maxF.
                                fatia = k;
                                while (fatia >= minF)
                                {
                                    teste = fan[fatia, i, j];
                                    if (teste == idInterno || teste == idExterno)
                                    {
                                        menosF = teste;
                                        break;
                                    }
                                    if (fatia == minF)
                                        menosF = idTeste;
                                  fatia--;
                                }
                                if (menosF != idTeste)
                                {
                                    fatia = k;
                                    while (fatia <= maxF)
                                    {
                                        teste = fan[fatia, i, j];
                                        if (teste == idInterno || teste == idExterno)
                                        {
                                            maisF = teste;
                                            break;
                                        }
                                        if (fatia == maxF)
                                            maisF = idTeste;
                                        fatia++;
                                    }
                                }
                            }
                        }
                    }
                }

                int nInt = 0;
                int[] vec = new int[] { menosL, maisL, menosC, maisC, menosF, maisF };
                foreach (int t in vec)
                    if (t != idTeste)
                        nInt++;

                // Example: five hits with the scan toward higher slices reaching maxF without a
                // hit gives nInt 5 and idTeste.
                if (nInt == 6)
                    cIntexter = 2;
                else
                    cIntexter = 3;
            }

            byte idRetorno = 0;
            if (cIntexter == 1)
                idRetorno = idInterno;
            else if (cIntexter == 2)
                idRetorno = idExterno;
            else
                idRetorno = idTeste;

            return idRetorno;
        }
		
        /// <summary>
        /// Follows the same steps as ObtemIdVoxel_ContornoInternoOuExterno_3D: it returns idInterno
        /// or idExterno when the voxel already holds one of them, idExterno when all six axis scans
        /// inside the box hit one of them, and idTeste otherwise.
        /// </summary>
        public static byte ObtemIdVoxelOrgao_ContornoInternoOuExterno_3D(double[] vtr_IdsCIE_CoordsIJK, paralelepipedo volumeParaTroca, CFantoma fan)
        {
            byte idInterno = (byte)vtr_IdsCIE_CoordsIJK[0];
            byte idExterno = (byte)vtr_IdsCIE_CoordsIJK[1];
            byte idTeste = (byte)vtr_IdsCIE_CoordsIJK[2];

            int i = (int)vtr_IdsCIE_CoordsIJK[3];
            int j = (int)vtr_IdsCIE_CoordsIJK[4];
            int k = (int)vtr_IdsCIE_CoordsIJK[5];

            int minC, minL, minF, maxC, maxL, maxF;
            paralelepipedo.LimitesInclusive(volumeParaTroca, out minC, out minL, out minF, out maxC, out maxL, out maxF);

            int cIntexter = 0;
            byte teste = fan[k, i, j];

            byte menosL = idTeste, maisL = idTeste, menosC = idTeste, maisC = idTeste, menosF = idTeste, maisF = idTeste;
            int linha, coluna, fatia;
            if (teste == idInterno)
                cIntexter = 1;
            else if (teste == idExterno)
                cIntexter = 2;
            else
            {
                // The scans run in the order rows down, rows up, columns down, columns up, slices
                // down, slices up, each only after the previous one hit.
                linha = i;
                while (linha >= minL)
                {
                    teste = fan[k, linha, j];
                    if (teste == idInterno || teste == idExterno)
                    {
                        menosL = teste;
                        break;
                    }
                    if (linha == minL)
                            menosL = idTeste;
                    linha--;
                }
                if (menosL != idTeste)
                {
                    linha = i;
                    while (linha <= maxL)
                    {
                        teste = fan[k, linha, j];
                        if (teste == idInterno || teste == idExterno)
                        {
                            maisL = teste;
                            break;
                        }
                        if (linha == maxL)
                            maisL = idTeste;
                        linha++;
                    }
                    if (maisL != idTeste)
                    {
                        coluna = j;
                        while (coluna >= minC)
                        {
                            teste = fan[k, i, coluna];
                            if (teste == idInterno || teste == idExterno)
                            {
                                menosC = teste;
                                break;
                            }
                            if (coluna == minC)
                                menosC = idTeste;
                            coluna--;
                        }
                        if (menosC != idTeste)
                        {
                            coluna = j;
                            while (coluna <= maxC)
                            {
                                teste = fan[k, i, coluna];
                                if (teste == idInterno || teste == idExterno)
                                {
                                    maisC = teste;
                                    break;
                                }
                                if (coluna == maxC)
                                    maisC = idTeste;
                                coluna++;
                            }
                            if (maisC != idTeste)
                            {
                                fatia = k;
                                while (fatia >= minF)
                                {
                                    teste = fan[fatia, i, j];
                                    if (teste == idInterno || teste == idExterno)
                                    {
                                        menosF = teste;
                                        break;
                                    }
                                    if (fatia == minF)
                                        menosF = idTeste;
                                  fatia--;
                                }
                                if (menosF != idTeste)
                                {
                                    fatia = k;
                                    while (fatia <= maxF)
                                    {
                                        teste = fan[fatia, i, j];
                                        if (teste == idInterno || teste == idExterno)
                                        {
                                            maisF = teste;
                                            break;
                                        }
                                        if (fatia == maxF)
                                            maisF = idTeste;
                                        fatia++;
                                    }
                                }
                            }
                        }
                    }
                }

                // Example: any scan reaching its box edge without a hit stops the chain, so nInt
                // stays below 6 and the result is idTeste.
                int nInt = 0;
                int[] vec = new int[] { menosL, maisL, menosC, maisC, menosF, maisF };
                foreach (int t in vec)
                    if (t != idTeste)
                        nInt++;

                if (nInt == 6)
                    cIntexter = 2;
                else
                    cIntexter = 3;
            }

            byte idRetorno = 0;
            if (cIntexter == 1)
                idRetorno = idInterno;
            else if (cIntexter == 2)
                idRetorno = idExterno;
            else
                idRetorno = idTeste;

            return idRetorno;
        }
		
		
		
		
        // idExterno -- como o voxel que provavelmente é externo será usado como parâmetro no método ContaVizinhos, 
        //   o teste realizado neste método será do tipo "algum dos vizinhos tem o ID informado.
        //   o ID informado é aquele que, conhecemos. Daí o nome da variável.
        public static bool EVoxelInterno3D(byte idExterno, uint nvoxel, CFantoma fan)
        { 
            // Converts the linear index to row, column and slice through LinhaAtual, ColunaAtual
            // and FatiaAtual, then uses the coordinate overload.
            return EVoxelInterno3D(idExterno, (int)fan.LinhaAtual(nvoxel), (int)fan.ColunaAtual(nvoxel), (int)fan.FatiaAtual(nvoxel), fan);
        }

        // idExterno -- como o voxel que provavelmente é externo será usado como parâmetro no método ContaVizinhos, 
        //   o teste realizado neste método será do tipo "algum dos vizinhos tem o ID informado.
        //   o ID informado é aquele que, conhecemos. Daí o nome da variável.
        public static bool EVoxelInterno3D(byte idExterno, int ilinha, int jcoluna, int kfatia, CFantoma fan)
        {
            // Starts as internal and turns false when any of the up to six face neighbours holds
            // idExterno; neighbours outside the volume are skipped, so a voxel on the border with
            // no idExterno neighbour inside still counts as internal. Example: at slice 0 only
            // five neighbours are checked.
            bool eInterno = true;

            // Each bounds test guards one indexer call.
            if (kfatia > 0)
            {
                if (fan[kfatia - 1, ilinha, jcoluna] == idExterno)
                    eInterno = false;
            }
            
            if (kfatia < fan.Fatias - 1)
            {
                if (fan[kfatia + 1, ilinha, jcoluna] == idExterno)
                    eInterno = false;
            }

            if (ilinha > 0)
            {
                if (fan[kfatia, ilinha - 1, jcoluna] == idExterno)
                    eInterno = false;
            }
            
            if (ilinha < fan.Linhas - 1)
            {
                if (fan[kfatia, ilinha + 1, jcoluna] == idExterno)
                    eInterno = false;
            }

            if (jcoluna > 0)
            {
                if (fan[kfatia, ilinha, jcoluna - 1] == idExterno)
                    eInterno = false;
            }
            
            if (jcoluna < fan.Colunas - 1)
            {
                if (fan[kfatia, ilinha, jcoluna + 1] == idExterno)
                    eInterno = false;
            }

            return eInterno;
        }


        public static CFantoma FantomaDeUmOrgao_FclfR(FormaCLF fclf, CFantoma fanEntrada)
        {
            // The organ ID comes from fclf.ToByte().
            return FantomaDeUmOrgao(fclf.ToByte(), fanEntrada);
        }

        // mantém na saída somente os voxels do órgão informado; os demais ficam com ID 0.
        public static CFantoma FantomaDeUmOrgao(byte idOrgaoMantido, CFantoma fanEntrada)
        {
            CFantoma fanSaida = new CFantoma(fanEntrada.Size, 0);

            // Each index is visited once, and only voxels equal to idOrgaoMantido in fanEntrada
            // are written.
            for (uint i = 0; i < fanSaida.NVoxels; i++)
                if (fanEntrada[i] == idOrgaoMantido && fanSaida[i] == 0)
                    fanSaida[i] = idOrgaoMantido;

            return fanSaida;
        }


        // Sementes de um voxel, colocadas uma a uma ao acaso.
        public static CFantoma FantomaSinteticoBinario_Sementes(byte idNovo, byte idVelho, double percAmostraVoxels,
            double percSementesVoxels, Point3D ptr3d_NC_NL_NF)
        {
            // percAmostraVoxels é calculado sobre o total de voxels do fantoma;
            //   percSementesVoxels é calculado sobre a amostra.
            CFantoma fanClaro = new CFantoma(ptr3d_NC_NL_NF, idVelho);

            // Both counts truncate. Example: 10% of 1,000,000 voxels gives a sample of 100,000,
            // and 5% of that gives (uint)500,000 / 100 = 5,000 seeds; with 2.5% of a sample of
            // 1,001, the product 2,502.5 truncates to 2,502 and the integer division gives 25.
            uint cAmostraCalculada = (uint)(percAmostraVoxels * fanClaro.NVoxels / 100.0);
            uint cSementes = (uint)(percSementesVoxels * cAmostraCalculada) / 100;

            int i;
            int nSemetessoladas = 0;

            // Draws that land on a voxel already switched are repeated without counting, so the
            // loop stops only after cSementes distinct idVelho voxels have switched; cSementes
            // must not exceed the number of voxels.
            while (nSemetessoladas < cSementes)
            {
                 i  = CGNA.randNativo.Next(0, (int)fanClaro.NVoxels);
                 if (fanClaro[i] == idVelho)
                 {
                     fanClaro[i] = idNovo;
                     nSemetessoladas++;
                 }
            }

            return fanClaro;
        }

        // Sementes em forma de cruz 3D: o voxel central e seus 6 vizinhos em linhas, colunas e fatias.
        public static CFantoma FantomaSintetico_SementesBlocosEmCruz3(byte idNovo, byte idVelho, double percAmostraVoxels,
            double percSementesVoxels, Point3D ptr3d_NC_NL_NF)
        {
            CFantoma fanClaro = new CFantoma(ptr3d_NC_NL_NF, idVelho);

            uint cAmostra = (uint)(percAmostraVoxels * fanClaro.NVoxels / 100.0);
            uint cSementes = (uint)(percSementesVoxels * cAmostra) / 100;
            int nVSeParede;
            int nSemetessoladas = 0;
            // Each accepted draw switches the center and each in-volume neighbour along the three
            // axes, up to seven voxels, and every switch counts as one seed.
            while (nSemetessoladas < cSementes)
            {
                int fna = CGNA.randNativo.Next(0, (int)fanClaro.Fatias);
                int lin = CGNA.randNativo.Next(0, (int)fanClaro.Linhas);
                int col = CGNA.randNativo.Next(0, (int)fanClaro.Colunas);

                    if (fanClaro[fna, lin, col] == idVelho)
                    {
                    nVSeParede = ContaVizinhos7(idVelho, lin, col, fna, fanClaro);
                    // A draw is accepted only when the ContaVizinhos7 count of idVelho around the
                    // center is 6; otherwise it is discarded and the loop draws again.
                    if (nVSeParede == 6)
                    {
                        fanClaro[fna, lin, col] = idNovo;
                        nSemetessoladas++;
                        // Each break leaves the while loop, so the last cross can be cut short to
                        // hit cSementes exactly. Example: cSementes 10 gives one full cross of 7
                        // and then a center with two arms.
                        if (nSemetessoladas == cSementes)
                            break;

                        // Arms that would leave the volume are skipped and not counted.
                        if (col > 0)
                        {
                            fanClaro[fna, lin, col - 1] = idNovo;
                            nSemetessoladas++;
                            if (nSemetessoladas == cSementes)
                                break;
                        }

                        if (col < fanClaro.Colunas - 1)
                        {
                            fanClaro[fna, lin, col + 1] = idNovo;
                            nSemetessoladas++;
                            if (nSemetessoladas == cSementes)
                                break;
                        }

                        if (lin > 0)
                        {
                            fanClaro[fna, lin - 1, col] = idNovo;
                            nSemetessoladas++;
                            if (nSemetessoladas == cSementes)
                                break;
                        }

                        if (lin < fanClaro.Linhas - 1)
                        {
                            fanClaro[fna, lin + 1, col] = idNovo;
                            nSemetessoladas++;
                            if (nSemetessoladas == cSementes)
                                break;
                        }

                        if (fna > 0)
                        {
                            fanClaro[fna - 1, lin, col] = idNovo;
                            nSemetessoladas++;
                            if (nSemetessoladas == cSementes)
                                break;
                        }

                        if (fna < fanClaro.Fatias - 1)
                        {
                            fanClaro[fna + 1, lin, col] = idNovo;
                            nSemetessoladas++;
                            if (nSemetessoladas == cSementes)
                                break;
                        }
                    }
                }
            }

            return fanClaro;
        }


        // A cada passo escolhemos ao acaso, com 50% de chance para cada, entre uma semente de um voxel
        //   e uma semente em cruz 3D (o voxel central e seus 6 vizinhos).
        public static CFantoma FantomaSintetico_SementesVoxel_OU_Cluster(byte idNovo, byte idVelho, double percAmostraVoxels,
            double percSementesVoxels, Point3D ptr3d_NC_NL_NF)
        {
            CFantoma fanClaro = new CFantoma(ptr3d_NC_NL_NF, idVelho);

            uint cAmostra = (uint)(percAmostraVoxels * fanClaro.NVoxels / 100.0);
            uint cSementes = (uint)(percSementesVoxels * cAmostra) / 100;
            int nvoxel;
            int nVSeParede;
            int nSemetessoladas = 0;
            while (nSemetessoladas < cSementes)
            {
                // bNaoPalpite true takes the single-voxel branch, false the cross branch.
                bool bNaoPalpite = CGNA.ranu() < 0.5;

                if (bNaoPalpite)
                {
                    // A single seed needs no break, because the while condition checks the count
                    // after each increment.
                    nvoxel = CGNA.randNativo.Next(0, (int)fanClaro.NVoxels);

                    if (fanClaro[nvoxel] == idVelho)
                    {
                        fanClaro[nvoxel] = idNovo;
                        nSemetessoladas++;
                    }
                }
                else
                {
                    int fna = CGNA.randNativo.Next(0, (int)fanClaro.Fatias);
                    int lin = CGNA.randNativo.Next(0, (int)fanClaro.Linhas);
                    int col = CGNA.randNativo.Next(0, (int)fanClaro.Colunas);

                    if (fanClaro[fna, lin, col] == idVelho)
                    {
                        nVSeParede = ContaVizinhos7(idVelho, lin, col, fna, fanClaro);
                        // Cross branch: the same acceptance test, arm order and early breaks as
                        // FantomaSintetico_SementesBlocosEmCruz3.
                        if (nVSeParede == 6)
                        {
                            fanClaro[fna, lin, col] = idNovo;
                            nSemetessoladas++;
                            if (nSemetessoladas == cSementes)
                                break;

                            if (col > 0)
                            {
                                fanClaro[fna, lin, col - 1] = idNovo;
                                nSemetessoladas++;
                                if (nSemetessoladas == cSementes)
                                    break;
                            }

                            if (col < fanClaro.Colunas - 1)
                            {
                                fanClaro[fna, lin, col + 1] = idNovo;
                                nSemetessoladas++;
                                if (nSemetessoladas == cSementes)
                                    break;
                            }

                            if (lin > 0)
                            {
                                fanClaro[fna, lin - 1, col] = idNovo;
                                nSemetessoladas++;
                                if (nSemetessoladas == cSementes)
                                    break;
                            }

                            if (lin < fanClaro.Linhas - 1)
                            {
                                fanClaro[fna, lin + 1, col] = idNovo;
                                nSemetessoladas++;
                                if (nSemetessoladas == cSementes)
                                    break;
                            }

                            if (fna > 0)
                            {
                                fanClaro[fna - 1, lin, col] = idNovo;
                                nSemetessoladas++;
                                if (nSemetessoladas == cSementes)
                                    break;
                            }

                            if (fna < fanClaro.Fatias - 1)
                            {
                                fanClaro[fna + 1, lin, col] = idNovo;
                                nSemetessoladas++;
                                if (nSemetessoladas == cSementes)
                                    break;
                            }
                        }
                    }
                }
            }
            return fanClaro;
        }

    }
}
