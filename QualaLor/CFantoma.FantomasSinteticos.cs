/*
 * Builds synthetic voxel phantoms and related volumes as static helpers of CFantoma. One helper
 * counts labelled neighbours in a 3x3x3 block. Others tile a cubic block, or scatter a foreground
 * label at random and grow it from its seeds, either straight into a cube or into a larger volume
 * that is then cropped to the window closest to the wanted fraction. Further helpers mark runs
 * sized by the digits of a prime, combine reoriented Sierpinski carpets into a Menger sponge, and
 * band a loaded volume into isodose levels written to a text file. The two batch methods read a
 * list of percentages, ask once for a base SGI name and write one generated phantom per percentage
 * with CIO.WriteSGI.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Media.Media3D;

namespace QualaLor
{
    public partial class CFantoma
    {
        #region Métodos Estáticos

        /// <summary>
        /// CFantoma_ContaVizinhos27_byteUintUintUintR
        /// </summary>
        /// <param name="idVizinho"></param>
        /// <param name="ilinha"></param>
        /// <param name="jcoluna"></param>
        /// <param name="kfatia"></param>
        /// <param name="fan"></param>
        /// <returns></returns>
        public static int ContaVizinhos27(byte idVizinho, int ilinha, int jcoluna, int kfatia, CFantoma fan)
        {
            // Counts the voxels in the 3x3x3 block around (kfatia, ilinha, jcoluna) whose label
            // equals idVizinho, excluding the centre, so the result lies between 0 and 26. A
            // corner voxel has only 7 candidates because out-of-range positions are skipped.
            int nVizinhos = 0;
            // The linear index of the centre is kept so the centre can be recognised by index
            // inside the loops.
            uint pVoxel = fan.VoxelAtual(kfatia, ilinha, jcoluna);
            uint pTeste;

            int iFae = 0;
            // Upper bounds are the last valid index on each axis. The loops below accept k, i and
            // j only in [0, last].
            int iFat = (int)(fan.Fatias - 1);

            int iLie = 0;
            int iLin = (int)(fan.Linhas - 1);

            int iCoe = 0;
            int iCol = (int)(fan.Colunas - 1);
            for (int k = kfatia - 1; k <= kfatia + 1; k++)
                if (k >= iFae && k <= iFat)
                    for (int i = ilinha - 1; i <= ilinha + 1; i++)
                        if (i >= iLie && i <= iLin)
                            for (int j = jcoluna - 1; j <= jcoluna + 1; j++)
                                if (j >= iCoe && j <= iCol)
                                {
                                    // VoxelAtual takes slice, row, column in that order, matching
                                    // the loop variables k, i, j.
                                    pTeste = fan.VoxelAtual(k, i, j);
                                    if (pVoxel != pTeste)
                                        if (fan[pTeste] == idVizinho)
                                            nVizinhos++;
                                }
            return nVizinhos;
        }

        /// <summary>
        /// Repete um cubo nas três dimensões num Fanatoma que é a junção de cl repetições de fclFlr cubos
        /// </summary>
        public static CFantoma FantomaSintetico_CubosRepetidos_FclfR(FormaCLF fclf, CFantoma fanBlocoCubico)
        {
            CFantoma fanNovo = null;
            // Only a cube is accepted as the block; any other shape throws, so fanNovo is never
            // returned null.
            if (fanBlocoCubico.Fatias == fanBlocoCubico.Colunas && fanBlocoCubico.Colunas == fanBlocoCubico.Linhas)
            {
                // The repetition count per axis is the form value truncated to an unsigned
                // integer, for example 2.7 gives 2.
                uint uCl = (uint)fclf.ToDouble();
                // New edge is repetitions times block edge: a 4-voxel block repeated 3 times gives
                // a 12x12x12 phantom.
                uint nfl = uCl * fanBlocoCubico.Linhas;
                fanNovo = new CFantoma(nfl, nfl, nfl);
                uint uf, up, uc;
                // u0, u1 and u2 choose which copy along slice, row and column; u3, u4 and u5 walk
                // the block itself.
                for (uint u0 = 0; u0 < uCl; u0++)
                    for (uint u1 = 0; u1 < uCl; u1++)
                        for (uint u2 = 0; u2 < uCl; u2++)
                            for (uint u3 = 0; u3 < fanBlocoCubico.Fatias; u3++)
                                for (uint u4 = 0; u4 < fanBlocoCubico.Linhas; u4++)
                                    for (uint u5 = 0; u5 < fanBlocoCubico.Colunas; u5++)
                                    {
                                        // Each copy starts at its index times the block edge, so
                                        // with edge 4, copy u0=2 and slice u3=1 land on slice 9.
                                        uf = u0 * fanBlocoCubico.Fatias + u3;
                                        up = u1 * fanBlocoCubico.Linhas + u4;
                                        uc = u2 * fanBlocoCubico.Colunas + u5;
                                        fanNovo[uf, up, uc] = fanBlocoCubico[u3, u4, u5];
                                    }
            }
            else
                throw new Exception("O fantoma de entrada deve ser cúbico!!!");
            return fanNovo;
        }

        /// <summary>
        /// Gera um fantoma com um foreground distribuído aleatoriamente
        /// </summary>
        /// <param name="strNomeSaida"></param>
        /// <param name="linhaArestaIdMOIdOTFSementesOT"></param>
        /// <param name="rPercentualOsso"></param>
        /// <returns></returns>
        public static CFantoma FantomaSintetico_FDPUSementes(string strNomeSaida, CLinhaWF linhaArestaIdMOIdOTFSementesOT, double rPercentualOsso)
        {
            // STRS holds the edge, the background label MO, the foreground label OT and, at index
            // 3, the seed fraction.
            uint aresta = Convert.ToUInt32(linhaArestaIdMOIdOTFSementesOT.STRS[0]);
            CFantoma fanOut = new CFantoma(aresta, aresta, aresta);
            byte MO = Convert.ToByte(linhaArestaIdMOIdOTFSementesOT.STRS[1]);
            byte OT = Convert.ToByte(linhaArestaIdMOIdOTFSementesOT.STRS[2]);
            // Margin added to each axis is a fifth of the edge, by integer division: an edge of 50
            // gives 10 and a 60-voxel working volume.
            uint k = fanOut.Colunas / 5;

            // Culling
            CFantoma culling = new CFantoma(new Point3D(fanOut.Colunas + k, fanOut.Linhas + k, fanOut.Fatias + k), MO);

            // Target foreground count for the enlarged volume: 10 percent of 216000 voxels is
            // 21600.
            int nOsso = (int)(rPercentualOsso * culling.NVoxels / 100.0);
            // Seeds placed first are STRS[3] times the target, so 0.1 of 21600 gives 2160
            // scattered voxels.
            int nVelame = (int)(Convert.ToSingle(linhaArestaIdMOIdOTFSementesOT.STRS[3]) * nOsso);
            uint uGerado;
            int nVelameGerado = 0;
            while (nVelameGerado < nVelame)
            {
                uGerado = (uint)((culling.NVoxels - 1) * CGNA.ranu());
                // Only MO voxels are converted, so every increment is a distinct new seed and
                // repeated draws of an OT voxel just retry.
                if (culling[uGerado] == MO) { culling[uGerado] = OT; nVelameGerado++; }
            }

            #region Laço para criar as sementes do grão e cresce

            uint pVoxel,
                uLin,
                uCol,
                uFat;
            // Growth continues counting from the seed total until the whole target is reached.
            while (nVelameGerado < nOsso)
            {
                uGerado = (uint)((culling.NVoxels - 1) * CGNA.ranu());
                if (culling[uGerado] == OT)
                {
                    uFat = culling.FatiaAtual(uGerado);
                    uLin = culling.LinhaAtual(uGerado);
                    uCol = culling.ColunaAtual(uGerado);
                    // Only interior OT voxels grow, which keeps every neighbour index in range and
                    // stops the unsigned i-1 from wrapping below zero.
                    if (uFat > 0 && uFat < culling.Fatias - 1 && uLin > 0 && uLin < culling.Linhas - 1 && uCol > 0 && uCol < culling.Colunas - 1)
                        for (uint i = uFat - 1; i <= uFat + 1; i++)
                            for (uint j = uLin - 1; j <= uLin + 1; j++)
                                for (uint k1 = uCol - 1; k1 <= uCol + 1; k1++)
                                {
                                    pVoxel = culling.VoxelAtual(i, j, k1);
                                    if (uGerado != pVoxel)
                                        if (culling[pVoxel] == MO)
                                        {
                                            // The first MO neighbour becomes OT. Pushing j and i
                                            // past their limits before the break exits all three
                                            // loops, so one draw adds at most one voxel.
                                            culling[pVoxel] = OT;
                                            nVelameGerado++;
                                            j = uLin + 1;
                                            i = uFat + 1;
                                            break;
                                        }
                                }
                }
            }

            #endregion

            #region Laço que corta o volume

            // fanOut gets a fresh buffer; from here it is used for its dimensions and voxel count
            // when cropping.
            fanOut.buf1D = new byte[fanOut.NVoxels];
            // Spare room per axis in the enlarged volume, equal to the margin added earlier.
            int nFatias = (int)culling.Fatias - (int)fanOut.Fatias,
                nLinhas = (int)culling.Linhas - (int)fanOut.Linhas,
                nColunas = (int)culling.Colunas - (int)fanOut.Colunas;
            int kFat = 0, kLin = 0, kCol = 0;
            int kFatMelhor = 0, kLinMelhor = 0, kColMelhor = 0;
            // Number of crop trials equals the slice margin, k3.
            int k2 = 0, k3 = nFatias;
            int nOssoAtual;
            uint uDifAbs,
                 uDifAbs_Menor = uint.MaxValue,
                 uNVelame10Porcento = (uint)(0.001 * nOsso);
            // Target becomes the percentage of the output size, which the crops are compared
            // against.
            nOsso = (int)(rPercentualOsso * fanOut.NVoxels / 100.0);
            CFantoma fanT = null;
            Point[] ptsPlanilhas;
            while (k2 < k3)
            {
                // A random corner offset per axis is scaled from ranu with one added.
                kFat = (int)((nFatias - 1) * CGNA.ranu() + 1);
                kLin = (int)((nLinhas - 1) * CGNA.ranu() + 1);
                kCol = (int)((nColunas - 1) * CGNA.ranu() + 1);
                fanT = CFantoma.CortaVolume(new paralelepipedo(kCol, kLin, kFat, fanOut.Colunas, fanOut.Linhas, fanOut.Fatias), culling);
                ptsPlanilhas = CFantoma.ContaVoxels(fanT);
                // ContaVoxels returns one point per label; Y at index OT is taken as that label's
                // voxel count.
                nOssoAtual = (int)ptsPlanilhas[OT].Y;
                uDifAbs = (uint)Math.Abs(nOssoAtual - nOsso);
                // Keeps the offset whose crop is closest to the target and stops early once within
                // tolerance.
                if (uDifAbs_Menor > uDifAbs)
                {
                    uDifAbs_Menor = uDifAbs;
                    kFatMelhor = kFat;
                    kLinMelhor = kLin;
                    kColMelhor = kCol;
                    if (uDifAbs_Menor <= uNVelame10Porcento) break;
                }
                k2++;
            }

            // Recrops at the best offset; this needs at least one trial (an edge of 5 or more) so
            // that fanT is set.
            CFantoma fanP = CFantoma.CortaVolume(new paralelepipedo(kColMelhor, kLinMelhor, kFatMelhor, fanT.Colunas, fanT.Linhas, fanT.Fatias), culling);
            fanP.Nome = strNomeSaida;

            #endregion

            return fanP;
        }

        /// <summary>
        /// Produz Fantomas Binários: Aplica os fators de diluição de osso para uma sequência de fclf.Ts
        /// Cada Fantoma será disposto em uma pilha SGI de forma a ser possível criar datasets para o SpectraGeniusTerminator!!!
        /// </summary>
        /// <param name="fclf1"></param>
        /// <param name="fclf2"></param>
        /// <param name="fd"></param>
        public static void FantomaSintetico_FDPU_FclfPt3FclfStr(FormaCLF fclf1, FormaCLF fclf2, fdToSgi_Pt3RStr fd)
        {
            // The point from the first form is passed unchanged to fd together with each
            // percentage.
            Point3D geoCantoMenosPonto = fclf1.ToPoint3D();
            // Percentages come from the second form's text box; each produces one output file.
            double[] r = fclf2.ToArray1DR_TextBox(0);
            SaveFileDialog dlgSaveSGI = CIO.CriaSaveFileDialogSGI("Nome-Base para as Pilhas SGI de saída...");
            if (dlgSaveSGI.ShowDialog() == DialogResult.OK)
            {
                string strExt = System.IO.Path.GetExtension(dlgSaveSGI.FileName);
                // Output names are base, underscore, value, extension: "osso.sgi" with 12.5
                // becomes "osso_12.5.sgi".
                string strSgi_SemExt = CString.StrSubtracao(dlgSaveSGI.FileName, strExt);
                string strNomeFant;
                for (int i = 0; i < r.Length; i++)
                {
                    strNomeFant = string.Format("{0}_{1}{2}", strSgi_SemExt, r[i], strExt);
                    // Nothing is generated or written if the dialog is cancelled.
                    CFantoma fantoma = fd(geoCantoMenosPonto, r[i], strNomeFant);
                    CIO.WriteSGI(fantoma);
                }
            }
        }

        /// <summary>
        /// Produz Fantomas Binários: Aplica os fators de diluição de osso para uma sequência de fclf.R
        /// Cada Fantoma será disposto em uma pilha SGI de forma a ser possível criar datasets para o SpectraGeniusTerminator!!!
        /// Utiliza o método de Generación de Números Aleotórios
        /// </summary>
        /// <param name="forma"></param>
        /// <param name="fclf"></param>
        /// <param name="plh"></param>
        public static void FantomaSintetico_FDPUSementes_FclfRPlhCLinhaWF(Form forma, FormaCLF fclf, Planilha plh)
        {
            // Each value of r is a bone percentage passed to FantomaSintetico_FDPUSementes.
            double[] r = fclf.ToArray1DR_TextBox(0);
            CLinhaWF aresta_Id_MO_Id_OT_Ve_OF = plh.listaSaida[0] as CLinhaWF;
            // STRS[2] is the foreground label, used as the index into the label counts from
            // ContaVoxels.
            int iLin = Convert.ToInt32(aresta_Id_MO_Id_OT_Ve_OF.STRS[2]);
            SaveFileDialog dlgSaveSGI = CIO.CriaSaveFileDialogSGI("Nome-Base para as Pilhas SGI de saída...");
            if (dlgSaveSGI.ShowDialog() == DialogResult.OK)
            {
                // The window and wait cursor are set once, before the whole batch.
                CControles.AtualizaJanelaEFixaCursorEspera(forma);
                string strExt = System.IO.Path.GetExtension(dlgSaveSGI.FileName);
                string strSgi_SemExt = CString.StrSubtracao(dlgSaveSGI.FileName, strExt);
                Point[] planilha;
                float rPercentual;
                string strNomeFantoma;
                for (int i = 0; i < r.Length; i++)
                {
                    strNomeFantoma = string.Format("{0}_{1}{2}", strSgi_SemExt, r[i], strExt);
                    CFantoma fantoma = FantomaSintetico_FDPUSementes(strNomeFantoma, aresta_Id_MO_Id_OT_Ve_OF, r[i]);
                    planilha = CFantoma.ContaVoxels(fantoma);
                    // Measured foreground share as a percentage of all voxels plus 0.5, shown in
                    // the window title for each file.
                    rPercentual = (float)((100.0 * planilha[iLin].Y / fantoma.NVoxels) + 0.5);
                    forma.Text = string.Format("Percentual de Osso Trabecular em {0}: {1}%", strNomeFantoma, rPercentual);
                    CIO.WriteSGI(fantoma);
                }
            }
        }

        /// <summary>
        /// Gera um fantoma com um foreground distribuído aleatoriamente
        /// </summary>
        /// <param name="ptr3dArestaIdMOIdOT"></param>
        /// <param name="rPercentualOsso"></param>
        /// <param name="strNomeSaida"></param>
        /// <returns></returns>
        public static CFantoma FantomaSintetico_FDPU(Point3D ptr3dArestaIdMOIdOT, double rPercentualOsso, string strNomeSaida)
        {
            // Cube of edge X; Y is the background label and Z the foreground label, each truncated
            // by the casts.
            CFantoma fanOut = new CFantoma((uint)ptr3dArestaIdMOIdOT.X, (uint)ptr3dArestaIdMOIdOT.X, (uint)ptr3dArestaIdMOIdOT.X);
            fanOut.Nome = strNomeSaida;
            fanOut.buf1D = new byte[fanOut.NVoxels];
            // Cria um Matriz que sirva como teste X^3 = mm3
            for (uint u = 0; u < fanOut.NVoxels; u++) fanOut[u] = (byte)ptr3dArestaIdMOIdOT.Y;


            // Cria um Matriz com elementos distribuídos aleatoriamente e que sirva como teste X^3 = mm3
            uint pos, j, k;
            // Target foreground count: 30 percent of a 100-voxel cube is 300000 voxels.
            int nVoxelsOssoGerados = (int)(rPercentualOsso * fanOut.NVoxels / 100.0);
            int nVoxelsOssoGerado = 0;
            while (nVoxelsOssoGerado < nVoxelsOssoGerados)
            {
                // Gera um Matriz com elementos distribuídos aleatoriamente
                pos = (uint)((fanOut.NVoxels - 1) * CGNA.ranu());
                // A draw on a non-foreground voxel marks it directly; a draw on an existing
                // foreground voxel makes it grow instead.
                if (fanOut[pos] != (byte)ptr3dArestaIdMOIdOT.Z)
                {
                    fanOut[pos] = (byte)ptr3dArestaIdMOIdOT.Z;
                    nVoxelsOssoGerado++;
                    continue;
                }

                // Faz crescer o osso caso o voxel já tenha sido alterado para osso a partir da posição do primeiro que já foi gerado
                uint uFatia = fanOut.FatiaAtual(pos);
                uint uLinha = fanOut.LinhaAtual(pos);
                uint uColuna = fanOut.ColunaAtual(pos);
                bool bContinue = uFatia > 0 && uFatia < fanOut.Fatias - 1 && uLinha > 0 && uLinha < fanOut.Linhas - 1 && uColuna > 0 && uColuna < fanOut.Colunas - 1;
                // Border voxels cannot grow, so neighbour indices stay in range and unsigned
                // subtraction does not wrap.
                if (!bContinue) continue;
                for (uint i = uFatia - 1; i <= uFatia + 1; i++)
                    for (j = uLinha - 1; j <= uLinha + 1; j++)
                        for (k = uColuna - 1; k <= uColuna + 1; k++)
                        {
                            uint pVoxel = fanOut.VoxelAtual(i, j, k);
                            if (pos != pVoxel)
                                if (fanOut[pVoxel] != (byte)ptr3dArestaIdMOIdOT.Z)
                                {
                                    fanOut[pVoxel] = (byte)ptr3dArestaIdMOIdOT.Z;
                                    nVoxelsOssoGerado++;
                                    // Setting j and i past their limits with the break leaves all
                                    // three loops after the first voxel added, so each draw adds
                                    // one voxel at most.
                                    j = uLinha + 1;
                                    i = uFatia + 1;
                                    break;
                                }
                        }
            }
            return fanOut;
        }

        /// <summary>
        /// Atualmente produz fantomas com um Percentual de OT próximo a 8% e OF próximo de 18%
        /// </summary>
        /// <param name="ptr3dArestaIdMOIdOT"></param>
        /// <param name="rPercentualOsso"></param>
        /// <param name="strNomeSaida"></param>
        /// <returns></returns>
        public static CFantoma FantomaSintetico_NumPrimos(System.Windows.Media.Media3D.Point3D ptr3dArestaIdMOIdOT, double rPercentualOsso, string strNomeSaida)
        {
            // X, Y and Z give the edge, the background label MO and the foreground label OT.
            int nAresta = (int)ptr3dArestaIdMOIdOT.X;
            byte MO = (byte)ptr3dArestaIdMOIdOT.Y;
            byte OT = (byte)ptr3dArestaIdMOIdOT.Z;
            CFantoma fanOut = new CFantoma(new Szi3D(nAresta), MO);
            fanOut.Nome = strNomeSaida;

            // Cria um Matriz com elementos distribuídos aleatoriamente e que sirva como teste X^3 = mm3
            uint u;
            // Target foreground count from the percentage, counted across all runs.
            int nVoxelsOssoGerados = (int)(rPercentualOsso * fanOut.NVoxels / 100.0);
            int nVoxelsOssoGerado = 0;
            int r;
            char[] caracteresDoNumero;
            while (nVoxelsOssoGerado < nVoxelsOssoGerados)
            {
                // Gera um Matriz com elementos distribuídos aleatoriamente
                r = CMatematica.ObtemUmNumeroPrimo();
                caracteresDoNumero = r.ToString().ToCharArray();
                do
                {
                    // The run starts at a random voxel that is not already OT.
                    u = (uint)CGNA.ranu(0, fanOut.NVoxels);
                } while (fanOut[u] == OT);
                // Below 0.5 the run walks down the linear index, otherwise up. Consecutive indices
                // can span row and slice ends.
                double v = CGNA.ranu();
                for (int i = 0; i < caracteresDoNumero.Length; i++)
                {
                    if (v < 0.5)
                    {
                        // Walking down stops without marking once index 0 is reached.
                        if (u != 0)
                        {
                            if (fanOut[u] != OT)
                            {
                                fanOut[u] = OT;
                                nVoxelsOssoGerado++;
                                // Stops exactly at the target so the count never overshoots.
                                if (nVoxelsOssoGerado == nVoxelsOssoGerados) break;
                            }
                        }
                        else break;
                        u--;
                    }
                    else
                    {
                        // Walking up stops at the end of the buffer.
                        if (u < fanOut.NVoxels)
                        {
                            if (fanOut[u] != OT)
                            {
                                fanOut[u] = OT;
                                nVoxelsOssoGerado++;
                                if (nVoxelsOssoGerado == nVoxelsOssoGerados) break;
                            }
                        }
                        else break;
                        u++;
                    }
                }
            }
            return fanOut;
        }

        /// <summary>
        /// Gera uma Esponja de Menger em 3D
        /// </summary>
        /// <param name="fclf">nPassos</param>
        /// <returns></returns>
        public static CFantoma EsponjaMenger_FclfR(FormaCLF fclf)
        {
            // Step count is the form value truncated to an integer.
            return EsponjaMenger((int)fclf.ToDouble());
        }

        public static CFantoma EsponjaMenger(int nPassos)
        {
            // fanTMP is built from the carpet bitmap with a depth of 3^nPassos, for example 27
            // slices for 3 steps.
            Bitmap bmp = CPID.TapeteSierpinski(nPassos);
            CFantoma fanTMP = new CFantoma(bmp, (uint)Math.Pow(3, nPassos));
            CFantoma fanOut = ToCFantoma_TrocaOrientacoes(true, fanTMP);
            // Fazer ir e retornar em mais 90graus não funciona. Resolveu o problema e fez o mesmo eixo girar 270graus.
            CFantoma fanDua = ToCFantoma_TrocaOrientacoes(false, fanOut);
            // fanCor starts as a copy of the stacked carpet. A 255 voxel is cleared wherever
            // either reoriented copy is 0, so it survives only where all three orientations are
            // filled.
            CFantoma fanCor = new CFantoma(fanTMP);
            for (uint j = 0; j < fanCor.NVoxels; j++)
                if (fanCor[j] == 255 && (fanOut[j] == 0 || fanDua[j] == 0))
                    fanCor[j] = 0;
            return fanCor;
        }

        public static CFantoma CurvasIsodores3D(OpenFileDialog dlgOpenSGI)
        {
            // The text output is written next to the input file.
            string strDiretorioBase = System.IO.Path.GetDirectoryName(dlgOpenSGI.FileName);
            CFantoma fan = ToCFantoma(dlgOpenSGI);
            System.Windows.Point geoMinMax = CEstatistica.Ptr2dMinMax(fan);
            CFantoma fanOut = new CFantoma(fan.Size);
            double dPercentual = 0.05;
            double dMenos = 1.0 - dPercentual;
            double dMais = 1.0 + dPercentual;
            // Scales values so that a value equal to Y maps to 105: with Y at 210 the factor is
            // 0.5 and 200 becomes 100, truncated to a byte.
            double dCoeficienteAjuste = (dMais * 100) / geoMinMax.Y;
            for (uint u = 0; u < fanOut.NVoxels; u++) fanOut[u] = (byte)(fan[u] * dCoeficienteAjuste);

            // Criar a planilha 
            System.IO.FileStream stream = new System.IO.FileStream(strDiretorioBase + "\\CurvasIsodose.txt", System.IO.FileMode.Create, System.IO.FileAccess.Write);
            System.IO.StreamWriter streamWriter = new System.IO.StreamWriter(stream);

            // Levels run from 100 down to 10 in steps of 5.
            int[] dIso = { 100, 95, 90, 85, 80, 75, 70, 65, 60, 55, 50, 45, 40, 35, 30, 25, 20, 15, 10 };
            int dMenosDez, dMaisDez;
            CFantoma fanTMP = new CFantoma(fanOut.Size);
            for (int i = 0; i < dIso.Length; i++)
            {
                streamWriter.WriteLine(dIso[i]);
                // Each band is the level plus or minus 5 percent, truncated: 80 gives 76 to 84.
                // Bands overlap (100 gives 95 to 105, 95 gives 90 to 99), so later, lower levels
                // overwrite fanTMP.
                dMenosDez = (int)(dIso[i] * dMenos);
                dMaisDez = (int)(dIso[i] * dMais);
                for (uint k = 0; k < fanOut.Fatias; k++)
                    for (uint j = 0; j < fanOut.Linhas; j++)
                        for (uint l = 0; l < fanOut.Colunas; l++)
                            if (fanOut[k, j, l] >= dMenosDez && fanOut[k, j, l] <= dMaisDez)
                            {
                                // Each matching voxel writes its column and slice; the row is not
                                // written. A blank line closes each level.
                                streamWriter.WriteLine(string.Format("{0} {1}", l, k));
                                fanTMP[k, j, l] = (byte)dIso[i];
                            }

                streamWriter.WriteLine();
            }

            // The writer is flushed and both streams closed before the banded volume is returned.
            streamWriter.Flush();
            streamWriter.Close();
            stream.Close();

            return fanTMP;
        }
        
        #endregion
    }
}
