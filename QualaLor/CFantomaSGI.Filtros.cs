/*
 * Adds filters and measures to a 3D byte volume indexed [slice, line, column], with Point3D and
 * Size3D ordered (column, line, slice). The gradient operators (Sobel, Laplacian) slide 3x3 or
 * 3x3x3 blocks through CEstatistica.Convolucao and write into maps smaller than the input, so
 * GradienteSobel pads the volume first and then rescales each slice to 0-255. The mask builders
 * fill each run along an axis between its outermost nonzero voxels, and Mascaras3D combines the
 * three axis masks according to a flag looked up in a table. Most mean, median, adaptive and
 * equalisation filters return a new volume, but the Mediana(Point3D...) overloads write into this
 * one. FiltroAdaptavelMedianas grows a window kept in a static field of ConstantesRENVOTRA and
 * resets that field when it finishes.
 */
using ArquivosDeDados;
using Petzold.Media3D;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media.Media3D;

namespace QualaLor
{
    public partial class CFantomaSGI : CFantomaBASE
    {

        /// <summary>
        /// Finds the box around the voxels labelled idVoi. The slice limits come straight from
        /// ObtemLimitesInclusiveOrgao_FMin_FMax, while the column and line limits come from
        /// scanning every voxel of those slices. On an exception the message is shown and the
        /// VolumeOfInterest built by the default constructor is returned.
        /// </summary>
        public VolumeOfInterest ToCVoi(byte idVoi, byte idFundo, out List<Byte> listaByteIdsAtuais)
        {
            VolumeOfInterest salacioso = new VolumeOfInterest();

            // The out list is filled before the try block, so the caller receives it even when the
            // body throws.
            listaByteIdsAtuais = ObtemListIdsOrdenados(true);
            try
            {
                int f1, f2;
                ObtemLimitesInclusiveOrgao_FMin_FMax(idFundo, idVoi, out f1, out f2);

                bool contaVoxelsAIndicarOrgao = false;
                byte valt;
                // The minimums start at the upper bounds and the maximums at 0, so the first
                // matching voxel sets all four. If no voxel equals idVoi, cMin and lMin stay at
                // Colunas and Linhas, cMax and lMax stay at 0, and these values go into the result
                // unchanged.
                int cMin = Colunas;
                int cMax = 0;
                int lMin = Linhas;
                int lMax = 0;
                Point3D ptr3dLocalizacao, ptr3dMax;
                Size3D szi3d;

                for (int f = f1; f <= f2; f++)
                {
                    for (int l = 0; l < Linhas; l++)
                    {
                        for (int c = 0; c < Colunas; c++)
                        {
                            valt = this[f, l, c];
                            // Background voxels are skipped before the label test. When idFundo
                            // equals idVoi, every voxel is skipped and no limit moves.
                            if (valt == idFundo)
                                continue;
                            if (valt == idVoi)
                            {
                                if (!contaVoxelsAIndicarOrgao)
                                    contaVoxelsAIndicarOrgao = true;
                                cMin = Math.Min(cMin, c);
                                lMin = Math.Min(lMin, l);
                                cMax = Math.Max(cMax, c);
                                lMax = Math.Max(lMax, l);
                            }
                        }
                    }
                }
                // The corners are ordered (column, line, slice). Example: idVoi voxels at (f=4,
                // l=10, c=7) and (f=6, l=12, c=3), with f1=4 and f2=6, give corners (3,10,4) and
                // (7,12,6).
                ptr3dLocalizacao = new Point3D(cMin, lMin, f1);
                ptr3dMax = new Point3D(cMax, lMax, f2);
                szi3d = new Size3D(ptr3dLocalizacao, ptr3dMax);
                salacioso = new VolumeOfInterest(ptr3dLocalizacao, szi3d);
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
            return salacioso;
        }
        /// <summary>
        /// Builds the size spanned by the two corners, then limits each axis to this volume's
        /// dimensions. For example, a 300-column span on a 256-column volume becomes 256.
        /// </summary>
        public Size3D ToSzi3D(Point3D ptr3dLocalizacao, Point3D ptr3dMax)
        {
            Size3D szi3d = new Size3D(ptr3dLocalizacao, ptr3dMax);
            return new Size3D(Math.Min(Colunas, szi3d.Colunas), Math.Min(Linhas, szi3d.Linhas), Math.Min(Fatias, szi3d.Fatias));
        }
        /// <summary>
        /// Computes a per-slice 2D Sobel magnitude. For each interior voxel the 3x3 neighbourhood
        /// is copied and convolved with the horizontal and vertical masks, and the absolute
        /// responses are added. Each output matrix is (Linhas-2) x (Colunas-2) because border
        /// voxels have no full neighbourhood, and voxel (l, c) lands at [l-1, c-1]. Example: a 5x6
        /// slice gives a 3x4 map.
        /// </summary>
        public MatrixR[] MatrizSobel2D()
        {
            CFantomaSGI fan = Clone();
            int l1, l2, c1, c2;
            int tamL = fan.Linhas - 2;
            int tamC = fan.Colunas - 2;
            // Both gradient matrices are allocated once and overwritten for every slice. Each
            // slice's entry is the sum formed at the end of that slice's pass.
            MatrixR mtrGradientesX = new MatrixR(tamL, tamC);
            MatrixR mtrGradientesY = new MatrixR(tamL, tamC);
            MatrixR[] bufRGradientesX = new MatrixR[fan.Fatias];
            int ib, ic;
            double[,] mtbBlocoVizinhança3x3 = new double[3, 3];
            double[,] mtbMaskX = Matrix_DE.Sobel3x3Horizontal;
            double[,] mtbMaskY = Matrix_DE.Sobel3x3Vertical;
            for (int f = 0; f < fan.Fatias; f++)
            {
                for (int l = 1; l < fan.Linhas - 1; l++)
                {
                    l1 = l - 1;
                    l2 = l + 1;
                    for (int c = 1; c < fan.Colunas - 1; c++)
                    {
                        c1 = c - 1;
                        c2 = c + 1;
                        for (int lt = l1; lt <= l2; lt++)
                        {
                            for (int ct = c1; ct <= c2; ct++)
                            {
                                ib = lt - l1;
                                ic = ct - c1;
                                // l1 + ib equals lt and c1 + ic equals ct, so the block holds the
                                // neighbourhood in its natural orientation with the centre at
                                // [1,1].
                                mtbBlocoVizinhança3x3[ib, ic] = fan[f, l1 + ib, c1 + ic];
                            }
                        }

                        // The absolute values are taken before adding, so the result is the |Gx| +
                        // |Gy| form of the gradient magnitude, not the Euclidean one.
                        mtrGradientesX[l1, c1] = Math.Abs(CEstatistica.Convolucao(mtbMaskX, mtbBlocoVizinhança3x3));
                        mtrGradientesY[l1, c1] = Math.Abs(CEstatistica.Convolucao(mtbMaskY, mtbBlocoVizinhança3x3));
                    }
                }
                bufRGradientesX[f] = mtrGradientesX + mtrGradientesY;
            }
            return bufRGradientesX;
        }

        /// <summary>
        /// Computes the 3D Sobel magnitude over 3x3x3 blocks using the X, Y and Z kernels. Only
        /// interior slices are processed, so the result has Fatias-2 entries and slice f is stored
        /// at index f-1. Unlike MatrizSobel2D, it reads this volume directly instead of a clone.
        /// </summary>
        public MatrixR[] MatrizSobel3D()
        {
            int l1, l2, c1, c2, f1, f2;
            int tamL = Linhas - 2;
            int tamC = Colunas - 2;
            MatrixR mtrGradientesX = new MatrixR(tamL, tamC);
            MatrixR mtrGradientesY = new MatrixR(tamL, tamC);
            MatrixR mtrGradientesZ = new MatrixR(tamL, tamC);
            MatrixR[] bufRGradientesX = new MatrixR[Fatias - 2];
            int ib, ic, jf;
            double[,,] mtbMaskX = Matriz_RENVOTRA.bufSobelX;
            double[,,] mtbMaskY = Matriz_RENVOTRA.bufSobelY;
            double[,,] mtbMaskZ = Matriz_RENVOTRA.bufSobelZ;
            double[,,] mtbBlocoVizinhança3x3x3 = new double[3, 3, 3];
            for (int f = 1; f < Fatias - 1; f++)
            {
                f1 = f - 1;
                f2 = f + 1;
                for (int l = 1; l < Linhas - 1; l++)
                {
                    l1 = l - 1;
                    l2 = l + 1;
                    for (int c = 1; c < Colunas - 1; c++)
                    {
                        c1 = c - 1;
                        c2 = c + 1;
                        for (int ft = f1; ft <= f2; ft++)
                        {
                            jf = ft - f1;
                            for (int lt = l1; lt <= l2; lt++)
                            {
                                ib = lt - l1;
                                for (int ct = c1; ct <= c2; ct++)
                                {
                                    ic = ct - c1;
                                    // Block indices are [slice, line, column] offsets from the
                                    // neighbourhood corner, which puts the centre voxel at
                                    // [1,1,1].
                                    mtbBlocoVizinhança3x3x3[jf, ib, ic] = this[f1 + jf, l1 + ib, c1 + ic];
                                }
                            }
                        }
                        mtrGradientesX[l1, c1] = Math.Abs(CEstatistica.Convolucao(mtbMaskX, mtbBlocoVizinhança3x3x3));
                        mtrGradientesY[l1, c1] = Math.Abs(CEstatistica.Convolucao(mtbMaskY, mtbBlocoVizinhança3x3x3));
                        mtrGradientesZ[l1, c1] = Math.Abs(CEstatistica.Convolucao(mtbMaskZ, mtbBlocoVizinhança3x3x3));
                    }
                }
                // Indexing by f1 = f-1 places the first interior slice at entry 0.
                bufRGradientesX[f1] = mtrGradientesX + mtrGradientesY + mtrGradientesZ;
            }
            return bufRGradientesX;
        }

        /// <summary>
        /// Builds a mask slice by slice. Each slice is rendered as a monochrome bitmap, masked with
        /// the tone from fclf, and copied back pixel by pixel. The bitmap is addressed (column,
        /// line), while the volume is addressed [slice, line, column].
        /// </summary>
        public CFantomaSGI Mascaras2D_Fclf(FormaCLF fclf)
        {
            byte tomMascara = fclf.ToByte();
            CFantomaSGI fansgiMascara2D = new CFantomaSGI(Size);
            CBitmap bmpOrigem, bmpDestino;
            for (int f = 0; f < fansgiMascara2D.Fatias; f++)
            {
                bmpOrigem = ToCBitmap(EnumVisualBMP.Monochromatic, f);
                bmpDestino = bmpOrigem.Mascara2D(tomMascara);
                for (int l = 0; l < fansgiMascara2D.Linhas; l++)
                    for (int c = 0; c < fansgiMascara2D.Colunas; c++)
                        fansgiMascara2D[f, l, c] = bmpDestino.ToByte(c, l);
            }
            return fansgiMascara2D;
        }

        public CFantomaBIN Mascaras2D(EnumNomesDimensoesFantoma enumCLF)
        {
            CFantomaBIN fanbinMascara = new CFantomaBIN(Size);
            int soma;
            int pVoxelMin, pVoxelMax;
            if (enumCLF == EnumNomesDimensoesFantoma.Colunas)
            {
                for (int f = 0; f < Fatias; f++)
                {
                    for (int c = 0; c < Colunas; c++)
                    {
                        soma = CMatematica.SomaColuna(f, c, this);
                        // Runs whose sum is zero are skipped without a voxel scan. If the scan
                        // still found nothing, the start values int.MaxValue and int.MinValue make
                        // the fill loop run zero times.
                        if (soma != 0)
                        {
                            pVoxelMin = int.MaxValue;
                            pVoxelMax = int.MinValue;
                            for (int l = 0; l < Linhas; l++)
                                if (this[f, l, c] != 0)
                                {
                                    if (l < pVoxelMin)
                                        pVoxelMin = l;
                                    if (l > pVoxelMax)
                                        pVoxelMax = l;
                                }
                            for (int l = pVoxelMin; l <= pVoxelMax; l++)
                                fanbinMascara[f, l, c] = true;
                        }
                    }
                }
            }
            else if (enumCLF == EnumNomesDimensoesFantoma.Linhas)
            {
                for (int f = 0; f < Fatias; f++)
                {
                    for (int l = 0; l < Linhas; l++)
                    {
                        soma = CMatematica.SomaLinha(f, l, this);
                        if (soma != 0)
                        {
                            pVoxelMin = int.MaxValue;
                            pVoxelMax = int.MinValue;
                            for (int c = 0; c < Colunas; c++)
                                if (this[f, l, c] != 0)
                                {
                                    if (c < pVoxelMin)
                                        pVoxelMin = c;
                                    if (c > pVoxelMax)
                                        pVoxelMax = c;
                                }
                            for (int c = pVoxelMin; c <= pVoxelMax; c++)
                                fanbinMascara[f, l, c] = true;
                        }
                    }
                }
            }
            else if (enumCLF == EnumNomesDimensoesFantoma.Fatias)
            {
                // For the slice axis, the outer loops run over lines and columns and the scan runs
                // through slices. Each (l, c) stack is filled between its first and last nonzero
                // slice.
                for (int l = 0; l < Linhas; l++)
                {
                    for (int c = 0; c < Colunas; c++)
                    {
                        soma = CMatematica.SomaFatia(l, c, this);
                        if (soma != 0)
                        {
                            pVoxelMin = int.MaxValue;
                            pVoxelMax = int.MinValue;
                            for (int f = 0; f < Fatias; f++)
                                if (this[f, l, c] != 0)
                                {
                                    if (f < pVoxelMin)
                                        pVoxelMin = f;
                                    if (f > pVoxelMax)
                                        pVoxelMax = f;
                                }
                            for (int f = pVoxelMin; f <= pVoxelMax; f++)
                                fanbinMascara[f, l, c] = true;
                        }
                    }
                }
            }
            else
                return null;
            return fanbinMascara;
        }
        /// <summary>
        /// Builds the column, line and slice fill masks from this volume and passes them to
        /// Mascaras3D, which picks one of them or combines them according to flagOperacao.
        /// </summary>
        public CFantomaBIN Mascaras3D_Fclf(int flagOperacao)
        {
            CFantomaBIN fanbinMascaraColuna = Mascaras2D(EnumNomesDimensoesFantoma.Colunas);
            CFantomaBIN fanbinMascaraLinha = Mascaras2D(EnumNomesDimensoesFantoma.Linhas);
            CFantomaBIN fanbinMascaraFatia = Mascaras2D(EnumNomesDimensoesFantoma.Fatias);
            return Mascaras3D(flagOperacao, fanbinMascaraColuna, fanbinMascaraLinha, fanbinMascaraFatia);
        }//Mascaras3D_Fclf
        /// <summary>
        /// Converts the volume to a binary one, then calls CriaFanbinComTrue26 with a threshold
        /// that starts at 26 and drops by one per pass. It stops once the number of true voxels
        /// reaches the count that CEstatistica derives from perc255Desejado and NVoxels, and
        /// returns that first qualifying result as a byte volume.
        /// </summary>
        public CFantomaSGI ApagaAtePercentagem255(double perc255Desejado)
        {
            CFantomaBIN fanbin = new CFantomaBIN(this);
            int nVoxels255 = CEstatistica.ValorCorrespondenteAPercentual(perc255Desejado, NVoxels);
            int vtn26 = 26;
            CFantomaBIN fanbinAlg = fanbin.CriaFanbinComTrue26(vtn26);
            int ncontido255 = fanbinAlg.ContaVoxels(true);
            // The true count is recomputed after every new threshold, so the loop test always
            // compares the latest mask.
            while (ncontido255 < nVoxels255)
            {
                fanbinAlg = fanbin.CriaFanbinComTrue26(--vtn26);
                ncontido255 = fanbinAlg.ContaVoxels(true);
            }
            return fanbinAlg.ToCFantomaSGI();
        }
        /// <summary>
        /// Maps flagOperacao to a mask through the table CBitmap.vtiRotulosMascarasLogicas_AND_OR.
        /// The range tests assume the table entries grow with the index. Below entry 3, one mask is
        /// copied. Entries 3 to 5 AND a pair, and entries 6 to 8 OR a pair. Entries 9 to 18 combine
        /// all three masks, with the receiving mask rotated for entries 9 to 14. Anything past
        /// entry 18 returns null, and a value inside a range that matches none of its entries also
        /// leaves the result null.
        /// </summary>
        public CFantomaBIN Mascaras3D(int flagOperacao, CFantomaBIN fanbinMascaraColuna,
            CFantomaBIN fanbinMascaraLinha, CFantomaBIN fanbinMascaraFatia)
        {
            CFantomaBIN fanbinMascara = null;
            if (flagOperacao < CBitmap.vtiRotulosMascarasLogicas_AND_OR[3])
            {
                // In this first range, any value other than entries 0 and 1 falls through to the
                // slice mask, so this range never yields null.
                if (flagOperacao == CBitmap.vtiRotulosMascarasLogicas_AND_OR[0])
                    fanbinMascara = fanbinMascaraColuna.Clone();
                else if (flagOperacao == CBitmap.vtiRotulosMascarasLogicas_AND_OR[1])
                    fanbinMascara = fanbinMascaraLinha.Clone();
                else
                    fanbinMascara = fanbinMascaraFatia.Clone();
            }
            else if (flagOperacao < CBitmap.vtiRotulosMascarasLogicas_AND_OR[6])
            {
                if (flagOperacao == CBitmap.vtiRotulosMascarasLogicas_AND_OR[3])
                    fanbinMascara = fanbinMascaraColuna.OperacaoAND(fanbinMascaraLinha);
                else if (flagOperacao == CBitmap.vtiRotulosMascarasLogicas_AND_OR[4])
                    fanbinMascara = fanbinMascaraColuna.OperacaoAND(fanbinMascaraFatia);
                else if (flagOperacao == CBitmap.vtiRotulosMascarasLogicas_AND_OR[5])
                    fanbinMascara = fanbinMascaraLinha.OperacaoAND(fanbinMascaraFatia);
            }
            else if (flagOperacao < CBitmap.vtiRotulosMascarasLogicas_AND_OR[9])
            {
                if (flagOperacao == CBitmap.vtiRotulosMascarasLogicas_AND_OR[6])
                    fanbinMascara = fanbinMascaraColuna.OperacaoOR(fanbinMascaraLinha);
                else if (flagOperacao == CBitmap.vtiRotulosMascarasLogicas_AND_OR[7])
                    fanbinMascara = fanbinMascaraColuna.OperacaoOR(fanbinMascaraFatia);
                else if (flagOperacao == CBitmap.vtiRotulosMascarasLogicas_AND_OR[8])
                    fanbinMascara = fanbinMascaraLinha.OperacaoOR(fanbinMascaraFatia);
            }
            else if (flagOperacao <= CBitmap.vtiRotulosMascarasLogicas_AND_OR[18])
            {
                if (flagOperacao < CBitmap.vtiRotulosMascarasLogicas_AND_OR[12])
                {
                    if (flagOperacao == CBitmap.vtiRotulosMascarasLogicas_AND_OR[9])
                        fanbinMascara = fanbinMascaraColuna.OperacaoOR_AND_OR(fanbinMascaraLinha, fanbinMascaraFatia);
                    else if (flagOperacao == CBitmap.vtiRotulosMascarasLogicas_AND_OR[10])
                        fanbinMascara = fanbinMascaraLinha.OperacaoOR_AND_OR(fanbinMascaraColuna, fanbinMascaraFatia);
                    else if (flagOperacao == CBitmap.vtiRotulosMascarasLogicas_AND_OR[11])
                        fanbinMascara = fanbinMascaraFatia.OperacaoOR_AND_OR(fanbinMascaraLinha, fanbinMascaraColuna);
                }
                else if (flagOperacao < CBitmap.vtiRotulosMascarasLogicas_AND_OR[15])
                {
                    if (flagOperacao == CBitmap.vtiRotulosMascarasLogicas_AND_OR[12])
                        fanbinMascara = fanbinMascaraColuna.OperacaoAND_OR_AND(fanbinMascaraLinha, fanbinMascaraFatia);
                    else if (flagOperacao == CBitmap.vtiRotulosMascarasLogicas_AND_OR[13])
                        fanbinMascara = fanbinMascaraLinha.OperacaoAND_OR_AND(fanbinMascaraColuna, fanbinMascaraFatia);
                    else if (flagOperacao == CBitmap.vtiRotulosMascarasLogicas_AND_OR[14])
                        fanbinMascara = fanbinMascaraFatia.OperacaoAND_OR_AND(fanbinMascaraLinha, fanbinMascaraColuna);
                }
                else if (flagOperacao == CBitmap.vtiRotulosMascarasLogicas_AND_OR[15])
                    fanbinMascara = fanbinMascaraColuna.OperacaoOR_AND_OR_AND_OR(fanbinMascaraLinha, fanbinMascaraFatia);
                else if (flagOperacao == CBitmap.vtiRotulosMascarasLogicas_AND_OR[16])
                    fanbinMascara = fanbinMascaraColuna.OperacaoAND_OR_AND_OR_AND(fanbinMascaraLinha, fanbinMascaraFatia);
                else if (flagOperacao == CBitmap.vtiRotulosMascarasLogicas_AND_OR[17])
                    fanbinMascara = fanbinMascaraColuna.OperacaoAND(fanbinMascaraLinha, fanbinMascaraFatia);
                else if (flagOperacao == CBitmap.vtiRotulosMascarasLogicas_AND_OR[18])
                    fanbinMascara = fanbinMascaraColuna.OperacaoOR(fanbinMascaraLinha, fanbinMascaraFatia);
            }
            else
                return null;
            return fanbinMascara;
        }//Mascaras3D
        /// <summary>
        /// Handles only AND: a voxel keeps this volume's value where both this volume and
        /// fansgiMascara are nonzero. Every other voxel, and every voxel for any other operation
        /// value, stays as the new volume was built. Both volumes are indexed flat, so
        /// fansgiMascara needs at least NVoxels voxels.
        /// </summary>
        public CFantomaSGI OperacaoLogica(EnumOperacoesLogicas enumOpLogica, CFantomaSGI fansgiMascara)
        {
            CFantomaSGI fansgiResultado = new CFantomaSGI(Size);
            for (int i = 0; i < NVoxels; i++)
            {
                if (enumOpLogica == EnumOperacoesLogicas.AND)
                {
                    if (this[i] != 0 && fansgiMascara[i] != 0)
                        fansgiResultado[i] = this[i];
                }
            }
            return fansgiResultado;
        }
        /// <summary>
        /// Devolve um fantoma igual ao atual, mas FILTRADO com o Laplaciano3x3
        /// </summary>
        public CFantomaSGI Laplaciano3x3(Planilha plh)
        {
            // Convolves each interior voxel's 3x3 in-slice neighbourhood with a kernel read from
            // the sheet's output list. The result is limited to [0, 255] and truncated. Examples:
            // -37 becomes 0, 300 becomes 255, and 128.7 becomes 128.
            ArrayList listaEntrada = plh.listaSaida;
            CFantomaSGI fantomaSaida;
            // The neighbourhood is read from fantomaSaida, not from this volume, and the loops
            // cover fantomaSaida's interior. Results are written one step lower in every index,
            // into an array shaped like this volume.
            fantomaSaida = new CFantomaSGI(this, 1, 1, 1, 1, 1, 1);
            double[,] mtlPlanilha = CConverteWF.ToArray2DR(listaEntrada);
            int l1, l2, c1, c2;
            double[,] mtr = new double[3, 3];
            double[,,] mtr3dR = new double[Fatias, Linhas, Colunas];
            for (int f = 1; f < fantomaSaida.Fatias - 1; f++)
            {
                for (int l = 1; l < fantomaSaida.Linhas - 1; l++)
                {
                    l1 = l - 1;
                    l2 = l + 1;
                    for (int c = 1; c < fantomaSaida.Colunas - 1; c++)
                    {
                        c1 = c - 1;
                        c2 = c + 1;
                        for (int i = l1; i <= l2; i++)
                        {
                            for (int j = c1; j <= c2; j++)
                                mtr[i - l1, j - c1] = fantomaSaida[f, i, j];
                        }
                        // Because the byte cast comes after the clamp, every stored double is a
                        // whole number from 0 to 255.
                        mtr3dR[f - 1, l1, c1] = (byte)Math.Max(0.0, Math.Min(255.0, CEstatistica.Convolucao(mtlPlanilha, mtr)));
                    }
                }
            }
            return ToCFantomaSGI(mtr3dR);
        }
        /// <summary>
        /// Applies a 3D Laplacian. The 3x9 input list is reshaped into a 3x3x3 kernel, and three
        /// axis kernels are derived from it. Each interior voxel of fantomaSaida gets the sum of
        /// the absolute convolutions of its 3x3x3 block with those kernels. Unlike Laplaciano3x3,
        /// the sum is not clamped here; the raw values go to ToCFantomaSGI.
        /// </summary>
        public CFantomaSGI Laplaciano3x3x3(ArrayList listaEntrada)
        {
            CFantomaSGI fantomaSaida;
            fantomaSaida = new CFantomaSGI(this, 1, 1, 1, 1, 1, 1);
            double[,,] mtr3dR = new double[Fatias, Linhas, Colunas];
            double[,,] mth3ds = new double[3, 3, 3];
            double[,,] lista = CFantomaBASE.ConverteArrayList3x9_Array3D_3x3x3(listaEntrada);
            double[,,] mtrLaplacX = Matriz_RENVOTRA.bufrLaplacianoXYZ_123(lista, 1);
            double[,,] mtrLaplacY = Matriz_RENVOTRA.bufrLaplacianoXYZ_123(lista, 2);
            double[,,] mtrLaplacZ = Matriz_RENVOTRA.bufrLaplacianoXYZ_123(lista, 3);
            int l1, l2, c1, c2, f1, f2;
            for (int f = 1; f < fantomaSaida.Fatias - 1; f++)
            {
                f1 = f - 1;
                f2 = f + 1;
                for (int l = 1; l < fantomaSaida.Linhas - 1; l++)
                {
                    l1 = l - 1;
                    l2 = l + 1;
                    for (int c = 1; c < fantomaSaida.Colunas - 1; c++)
                    {
                        c1 = c - 1;
                        c2 = c + 1;
                        for (int i = f1; i <= f2; i++)
                        {
                            for (int j = l1; j <= l2; j++)
                            {
                                for (int k = c1; k <= c2; k++)
                                {
                                    // k, j and i walk the slice, line and column offsets from the
                                    // neighbourhood corner. Results go to [f1, l1, c1], one step
                                    // lower in each index.
                                    mth3ds[i - f1, j - l1, k - c1] = fantomaSaida[i, j, k];
                                }
                            }
                        }
                        mtr3dR[f1, l1, c1] =
                            Math.Abs(CEstatistica.Convolucao(mtrLaplacX, mth3ds)) +
                            Math.Abs(CEstatistica.Convolucao(mtrLaplacY, mth3ds)) +
                            Math.Abs(CEstatistica.Convolucao(mtrLaplacZ, mth3ds));
                    }
                }
            }
            return ToCFantomaSGI(mtr3dR);
        }
        /// <summary>
        /// Aplica absoluto(Gx) + Absoluto(Gy) [+ Absoluto(Gz)]
        /// </summary>
        public CFantomaSGI GradienteSobel(bool bDimensao3D)
        {
            CFantomaSGI fanTomaSaida = new CFantomaSGI(Size);

            // The volume is copied into one that is 2 larger in columns and lines, and in slices
            // when 3D, at offset 1. The Sobel routines drop one voxel per side, so they then
            // return maps the size of the original.
            int tamC = Colunas + 2;
            int tamL = Linhas + 2;
            int tamF = bDimensao3D ? Fatias + 2 : Fatias;
            CFantomaSGI fanPadding = new CFantomaSGI(this, new Size3D(tamC, tamL, tamF));
            // In 2D the offset is (1,1,0) and slices stay unpadded, because MatrizSobel2D keeps
            // every slice while MatrizSobel3D drops the first and last.
            CFantomaSGI fanAdcPaddin = Adiciona(new Point3D(1.0, 1.0, bDimensao3D ? 1.0 : 0.0), fanPadding, this);
            if (!bDimensao3D)
            {
                MatrixR[] vtlMatrizGradSobel2D = fanAdcPaddin.MatrizSobel2D();
                for (int f = 0; f < fanTomaSaida.Fatias; f++)
                {
                    MatrixR mtrR = vtlMatrizGradSobel2D[f];
                    // p0.X and p0.Y are the low and high input of a linear map taken per slice, so
                    // each slice is normalised on its own. Example: with p0 = (10, 410), a
                    // gradient of 210 falls on the line through (10, 0) and (410, 255) at 127.5
                    // and is stored as 127 after the byte cast.
                    Point p0 = CEstatistica.Ptr2dMinMax(mtrR);
                    //o range de [0 .. 255] na matriz foi deformado em baixos ganhos de extensão de bordas.
                    //para corrigir isto, corrijo o novo range da matriz para o range original [0 .. 255]
                    Point pmin = new Point(p0.X, 0.0);
                    Point pmax = new Point(p0.Y, 255.0);

                    for (int l = 0; l < fanTomaSaida.Linhas; l++)
                    {
                        // When all of a slice's gradients are equal there is no range to map, so
                        // the original voxel is copied instead of a gradient.
                        for (int c = 0; c < fanTomaSaida.Colunas; c++)
                            fanTomaSaida[f, l, c] = p0.X == p0.Y ? this[f, l, c] : (byte)CMatematica.InterpolacaoLinear(mtrR[l, c], pmin, pmax);
                    }
                }

            }
            else
            {
                // Padding the slices makes the 3D result hold Fatias entries again, one per
                // original slice.
                MatrixR[] vtlMatrizGradSobel3D = fanAdcPaddin.MatrizSobel3D();
                for (int f = 0; f < fanTomaSaida.Fatias; f++)
                {
                    MatrixR mtrR = vtlMatrizGradSobel3D[f];
                    Point p0 = CEstatistica.Ptr2dMinMax(mtrR);
                    Point pmin = new Point(p0.X, 0.0);
                    Point pmax = new Point(p0.Y, 255.0);
                    for (int l = 0; l < fanTomaSaida.Linhas; l++)
                    {
                        for (int c = 0; c < fanTomaSaida.Colunas; c++)
                            fanTomaSaida[f, l, c] = p0.X == p0.Y ? this[f, l, c] : (byte)CMatematica.InterpolacaoLinear(mtrR[l, c], pmin, pmax);
                    }
                }
            }
            return fanTomaSaida;
        }
        /// <summary>
        /// Averages each (line, column) stack through all slices into a grey bitmap. The integer
        /// cast truncates: values 10 and 11 over two slices give 10.
        /// </summary>
        public CBitmap ImagemAxialMedia()
        {
            CBitmap bmpSaida = new CBitmap(Colunas, Linhas);
            double soma;
            int dCorMedia;
            for (int l = 0; l < Linhas; l++)
            {
                for (int c = 0; c < Colunas; c++)
                {
                    soma = 0;
                    for (int f = 0; f < Fatias; f++)
                        soma += this[f, l, c];
                    dCorMedia = (int)(soma / Fatias);
                    bmpSaida[c, l] = System.Drawing.Color.FromArgb(dCorMedia, dCorMedia, dCorMedia);
                }
            }
            return bmpSaida;
        }
        /// <summary>
        /// Adaptive filter. fclf holds the mask size in X, the parameter tau in Y and the number of
        /// passes in Z, and each pass after the first reads the previous pass's output. For each
        /// voxel at least half a mask away from every edge, the block variance sets a weight of 0.5
        /// + tau^2/variance, capped at 1. The output is then (1 - weight) * centre + weight * block
        /// mean. Voxels nearer an edge are never written, and the final array goes through
        /// TransLinear.
        /// </summary>
        public CFantomaSGI FiltroAdaptavelMMSE_Fclf(FormaCLF fclf)
        {
            int tamL = Linhas;
            int tamC = Colunas;
            int tamF = Fatias;
            Point3D ptrMtr = fclf.ToPoint3D();
            int valTamMascara = (int)ptrMtr.X;
            int valAltMascara = (int)ptrMtr.Z;
            double valTau = ptrMtr.Y;
            double valTau2 = valTau * valTau;

            Mtreal3D mtn3dEntr = new Mtreal3D(this);
            Mtreal3D mtn3dSaida = new Mtreal3D(tamF, tamL, tamC);
            Mtreal3D mtn3dBloco3x3x3 = new Mtreal3D(valTamMascara, valTamMascara, valTamMascara);

            int c, l, f;
            int valMeioTamMascara = (valTamMascara - 1) / 2;

            for (int h = 1; h <= valAltMascara; h++)
            {
                if (h != 1)
                {
                    mtn3dEntr = mtn3dSaida;
                    mtn3dSaida = new Mtreal3D(tamF, tamL, tamC);
                }
                for (l = valMeioTamMascara; l < tamL - valMeioTamMascara; l++)
                {
                    for (c = valMeioTamMascara; c < tamC - valMeioTamMascara; c++)
                    {
                        for (f = valMeioTamMascara; f < tamF - valMeioTamMascara; f++)
                        {
                            // The block is filled [slice, line, column], with k, i and j as the
                            // slice, line and column offsets from the centre.
                            for (int i = -valMeioTamMascara; i <= valMeioTamMascara; i++)
                                for (int j = -valMeioTamMascara; j <= valMeioTamMascara; j++)
                                    for (int k = -valMeioTamMascara; k <= valMeioTamMascara; k++)
                                        mtn3dBloco3x3x3[k + valMeioTamMascara, i + valMeioTamMascara, j + valMeioTamMascara] = mtn3dEntr[f + k, l + i, c + j];
                            // Squaring the standard deviation gives the block variance. Example:
                            // tau 2 and variance 16 give a weight of 0.75, so the output is 0.25
                            // times the centre plus 0.75 times the mean. A variance of 0 with
                            // nonzero tau gives an infinite ratio, capped at 1, which yields the
                            // plain mean.
                            double sigma = Math.Pow(CEstatistica.DesvioPadraoMedida(mtn3dBloco3x3x3.MTR3D), 2);
                            double pesoAdaptavel = (float)(0.5 + valTau2 / sigma);
                            if (pesoAdaptavel > 1)
                                pesoAdaptavel = 1;
                            // tau^2 and the variance are never negative, so the weight drops below
                            // 0.5 only when it is NaN. That happens when tau is 0 and the block is
                            // uniform: NaN fails both tests and the median branch runs.
                            if (pesoAdaptavel >= 0.5)
                            {
                                double medArit = CEstatistica.Media(mtn3dBloco3x3x3.MTR3D);
                                mtn3dSaida.MTR3D[f, l, c] = (1.0 - pesoAdaptavel) * mtn3dEntr.MTR3D[f, l, c] + pesoAdaptavel * medArit;
                            }
                            else
                                mtn3dSaida.MTR3D[f, l, c] = CEstatistica.Mediana(mtn3dBloco3x3x3.MTR3D);
                        }
                    }
                }
            }
            return TransLinear(mtn3dSaida.MTR3D);

        }
        /// <summary>
        /// Reads the neighbourhood from fclf1 and the repeat count from fclf2, then runs the
        /// in-place Mediana that many times. This volume is therefore changed by the call, and the
        /// returned clone is taken from its final state.
        /// </summary>
        public CFantomaSGI Mediana_2Fclf(FormaCLF fclf1, FormaCLF fclf2)
        {
            Point3D ptr3dValVariancia = CPoint3DCollection.ToPoint3D(fclf1);
            int repeticoes = fclf2.ToInt();
            for (int i = 0; i < repeticoes; i++)
                Mediana(ptr3dValVariancia);
            return Clone();
        }
        /// <summary>
        /// Adaptive median filter on a clone. For each voxel, the window starts at the shared
        /// ConstantesRENVOTRA.ptr3dVizinhanca3x3x3 and grows by 2 along one axis at a time until a
        /// stopping test holds. Each new value is written into the clone at once, so later windows
        /// already see filtered voxels.
        /// </summary>
        public CFantomaSGI FiltroAdaptavelMedianas(double dimMax)
        {
            CFantomaSGI fan = Clone();
            var ptr3dVizInicial = ConstantesRENVOTRA.ptr3dVizinhanca3x3x3;
            bool redondosIguais;
            // flagAlt is not reset per voxel, so the X, Y, Z growth rotation continues from
            // wherever the previous voxel left it.
            int flagAlt = 1;
            int d1, d2;
            byte minimo, maximo, media, mediana, mediaLocal;
            byte[,,] mtbLocal;
            for (int f = 0; f < Fatias; f++)
            {
                for (int l = 0; l < Linhas; l++)
                {
                    for (int c = 0; c < Colunas; c++)
                    {
                        mediaLocal = fan[f, l, c];
                        // The window lives in a static field, so it is reset to its starting value
                        // for each voxel and once more after the loops. If an exception escapes,
                        // the last grown window stays in that field.
                        ConstantesRENVOTRA.ptr3dVizinhanca3x3x3 = ptr3dVizInicial;
                        while (true)
                        {
                            mtbLocal = fan.CortaMtb3d(f, l, c, ConstantesRENVOTRA.ptr3dVizinhanca3x3x3);
                            // A uniform window keeps the centre value, whatever the window size.
                            redondosIguais = CMatematica.Matriz3DComElementosIguais(mtbLocal);
                            if (redondosIguais)
                            {
                                media = (byte)mediaLocal;
                                break;
                            }
                            minimo = CEstatistica.Minimo(mtbLocal);
                            maximo = CEstatistica.Maximo(mtbLocal);
                            mediana = CEstatistica.Mediana(mtbLocal);
                            // A centre equal to the window median keeps its value.
                            if (mediaLocal == mediana)
                            {
                                media = (byte)mediaLocal;
                                break;//mediana
                            }
                            d1 = mediana - minimo;
                            d2 = mediana - maximo;
                            // d1 > 0 and d2 < 0 mean the median lies strictly between the window
                            // minimum and maximum. Example: with minimum 0, median 100 and maximum
                            // 255, a centre of 255 gives d2 = 0, so it counts as an extreme and
                            // becomes 100, while a centre of 90 would be kept.
                            if (d1 > 0 && d2 < 0)
                            {
                                d1 = mediaLocal - minimo;
                                d2 = mediaLocal - maximo;
                                //o pixel mediaLocal deve ser substituído pelo valMediana se ele for um valor impulsivo (ruído)
                                media = (d1 > 0 && d2 < 0) ? (byte)mediaLocal : mediana;
                                break;
                            }
                            else if (ConstantesRENVOTRA.ptr3dVizinhanca3x3x3.X > dimMax &&
                                ConstantesRENVOTRA.ptr3dVizinhanca3x3x3.Y > dimMax &&
                                ConstantesRENVOTRA.ptr3dVizinhanca3x3x3.Z > dimMax)
                            {
                                media = mediana;
                                break;
                            }
                            else if (flagAlt == 1)
                            {
                                ConstantesRENVOTRA.ptr3dVizinhanca3x3x3.X += 2;
                                flagAlt = 2;
                            }
                            else if (flagAlt == 2)
                            {
                                ConstantesRENVOTRA.ptr3dVizinhanca3x3x3.Y += 2;
                                flagAlt = 3;
                            }
                            else
                            {
                                ConstantesRENVOTRA.ptr3dVizinhanca3x3x3.Z += 2;
                                flagAlt = 1;
                            }
                        }
                        fan[f, l, c] = media;
                    }
                }
            }
            ConstantesRENVOTRA.ptr3dVizinhanca3x3x3 = ptr3dVizInicial;
            return fan;
        }//FiltroAdaptavelMedianas
        /// <summary>
        /// Calcula a equalização das CT's do fantoma atual
        /// </summary>
        public CFantomaSGI EqualizacaoHistograma(bool b3D)
        {
            // With b3D, one cumulative table is built from the whole volume; otherwise each
            // slice's bitmap gets its own table. Each pixel value is found among the table's X
            // entries by linear search and replaced by 255 times the matching Y. Convert.ToByte
            // rounds half to even, so Y = 0.5 gives 128. A value with no entry leaves the voxel as
            // the new volume was built.
            CFantomaSGI fanSaida = new CFantomaSGI(Size);
            CBitmap bmp;
            int valCT;
            CPointCollection lstAux;
            if (b3D)
            {
                lstAux = ContaAcumCT();
                for (int f = 0; f < fanSaida.Fatias; f++)
                {
                    bmp = ToCBitmap(EnumVisualBMP.Monochromatic, f);
                    for (int l = 0; l < bmp.Height; l++)
                    {
                        for (int c = 0; c < bmp.Width; c++)
                        {
                            valCT = CConverteWF.ToByte(bmp[c, l]);
                            for (int i = 0; i < lstAux.Count; i++)
                            {
                                if (valCT == (int)lstAux[i].X)
                                {
                                    fanSaida[f, l, c] = Convert.ToByte(lstAux[i].Y * 255);
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                for (int f = 0; f < fanSaida.Fatias; f++)
                {
                    bmp = ToCBitmap(EnumVisualBMP.Monochromatic, f);
                    lstAux = bmp.ContaAcumCT();
                    for (int l = 0; l < bmp.Height; l++)
                    {
                        for (int c = 0; c < bmp.Width; c++)
                        {
                            valCT = CConverteWF.ToByte(bmp[c, l]);
                            for (int i = 0; i < lstAux.Count; i++)
                            {
                                if (valCT == (int)lstAux[i].X)
                                {
                                    fanSaida[f, l, c] = Convert.ToByte(lstAux[i].Y * 255);
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            return fanSaida;
        }
        /// <summary>
        /// Applies fd to each slice converted to a 2D array and returns one value per slice,
        /// indexed by slice.
        /// </summary>
        public double[] MTCDasFatias(fdToR_Array2DR fd)
        {
            double[] vtr = new double[Fatias];
            double[,] mtr;
            for (int f = 0; f < Fatias; f++)
            {
                mtr = CConverteWF.ToArray2DR(f, this);
                vtr[f] = fd(mtr);
            }
            return vtr;
        }
        /// <param name="enumMTC"></param>
        /// <param name="fclf1">
        /// fclf1.X: Dimensão da máscara [3, 5, 7, 9, 11]
        /// fclf1.Y: Dimensão da máscara [3, 5, 7, 9, 11]
        /// fclf1.Z: Dimensão da máscara [3, 5, 7]
        /// </param>
        /// <param name="fclf2">Repetições do filtro</param>
        public CFantomaSGI Media_2Fclf(EnumMedidasTendenciaCentral enumMTC, FormaCLF fclf1, FormaCLF fclf2)
        {
            // Each pass takes a clone of the previous pass's result as its input. All mask sides
            // must be odd so the mask has a centre voxel. If fclf2 gives zero or fewer
            // repetitions, null is returned.
            int repeticoes = fclf2.ToInt();
            Size3D szi = Size3D.ToSzi3D(fclf1);
            if ((szi.Fatias % 2 == 0) || (szi.Linhas % 2 == 0) || (szi.Colunas % 2 == 0))
                throw new Exception("As dimensões da máscara DEVEM ser ímpares!!!");
            CFantomaSGI fanMedia = null;
            CFantomaSGI fanSrc = Clone();
            for (int i = 0; i < repeticoes; i++)
            {
                fanMedia = CEstatistica.Media(enumMTC, szi, fanSrc);
                fanSrc = fanMedia.Clone();
            }
            return fanMedia;
        }
        /// <param name="enumMTC"></param>
        /// <param name="fclf1">
        /// fclf1.X: Dimensão da máscara [3, 5, 7, 9, 11]
        /// fclf1.Y: Dimensão da máscara [3, 5, 7, 9, 11]
        /// fclf1.Z: Dimensão da máscara [3, 5, 7]
        /// </param>
        /// <param name="fclf2">Repetições do filtro</param>
        /// <param name="fclf3">Ordem da Contra-Média-Harmonica (CMH)</param>
        public CFantomaSGI Media_3Fclf(EnumMedidasTendenciaCentral enumMTC, FormaCLF fclf1, FormaCLF fclf2, FormaCLF fclf3)
        {
            int repeticoes = fclf2.ToInt();
            Size3D szi = Size3D.ToSzi3D(fclf1);
            if ((szi.Fatias % 2 == 0) || (szi.Linhas % 2 == 0) || (szi.Colunas % 2 == 0))
                throw new Exception("As dimensões da máscara DEVEM ser ímpares!!!");
            // Only the contraharmonic mean is handled, with fclf3 giving its order and passes
            // chained as in Media_2Fclf. Any other enumMTC value, or a repeat count of zero or
            // less, returns null.
            double ordem = fclf3.ToDouble();
            CFantomaSGI fanMedia = null;
            if (enumMTC == EnumMedidasTendenciaCentral.MediaContraHarmonica)
            {
                CFantomaSGI fanSrc = Clone();
                for (int i = 0; i < repeticoes; i++)
                {
                    fanMedia = CEstatistica.MediaContraHarmonica(ordem, szi, fanSrc);
                    fanSrc = fanMedia.Clone();
                }
            }
            return fanMedia;
        }
        /// <summary>
        /// Returns the minimum of the flat voxel buffer.
        /// </summary>
        public byte Minimo() => Minimo(Buf1D);
        /// <summary>
        /// Zeros are skipped, so the result is the smallest nonzero byte. An all-zero or empty
        /// array gives 255.
        /// </summary>
        public byte Minimo(byte[] vtb)
        {
            byte minVal = byte.MaxValue;
            for (int i = 0; i < vtb.Length; i++)
                if (vtb[i] != 0)
                    minVal = Math.Min(minVal, vtb[i]);
            return minVal;
        }
        public byte Maximo(byte[] vtb)
        {
            byte maxVal = vtb[0];
            for (int i = 1; i < NVoxels; i++)
                if (this[i] != 0)
                    maxVal = Math.Max(maxVal, this[i]);
            return maxVal;
        }//Max
        /// <summary>
        /// Returns the maximum of the flat voxel buffer via Maximo(byte[]).
        /// </summary>
        public byte Maximo() => Maximo(Buf1D);
        /// <returns>Repeticoes de medias do fantoma</returns>
        public CFantomaSGI Media(int nRepeticoes, Size3D szi3dViz, VolumeOfInterest volumeMedia)
        {
            // Chains nRepeticoes passes of the volume-of-interest mean, each reading the previous
            // result. Zero passes return the clone unfiltered.
            CFantomaSGI fso = Clone();
            for (int n = 0; n < nRepeticoes; n++)
                fso = fso.Media(szi3dViz, volumeMedia);
            return fso;
        }

        /// <summary>
        /// Treats this volume as labels. ContaVoxels(false) supplies each label value (X) and its
        /// count (Y). For each label, fanCTSGI is summed over that label's voxels, the sum is
        /// divided by the count with integer division, and the mean is written to every voxel of
        /// that label. Example: label 3 on four voxels with values 10, 20, 30 and 41 sums to 101
        /// and gives 25. fanCTSGI is indexed flat, so it needs at least NVoxels voxels.
        /// </summary>
        public CFantomaSGI FantomaMedio(CFantomaSGI fanCTSGI)
        {
            System.Drawing.Point[] ptrValDopNu = this.ContaVoxels(false);
            int[] vtnSomatorios = new int[ptrValDopNu.Length];
            CFantomaSGI fanmed;
            for (int i = 0; i < NVoxels; i++)
            {
                for (int j = 0; j < vtnSomatorios.Length; j++)
                {
                    if (this[i] == ptrValDopNu[j].X)
                    {
                        vtnSomatorios[j] = vtnSomatorios[j] + fanCTSGI[i];
                        break;
                    }
                }
            }
            //Medias
            for (int i = 0; i < vtnSomatorios.Length; i++)
                vtnSomatorios[i] = vtnSomatorios[i] / (int)ptrValDopNu[i].Y;
            fanmed = new CFantomaSGI(this.Size, (byte)0);
            for (int i = 0; i < NVoxels; i++)
            {
                for (int j = 0; j < vtnSomatorios.Length; j++)
                {
                    if (this[i] == ptrValDopNu[j].X)
                    {
                        fanmed[i] = (byte)vtnSomatorios[j];
                        break;
                    }
                }
            }
            return fanmed;
        }//FantomaMedio
        /// <summary>
        /// Traduz os indices passados como parâmetro em um volume de media, as determinadas por szi3dViz
        /// </summary>
        /// <param name="szi3dViz">Vizinhança das médias</param>
        public VolumeOfInterest ObtemVolumeVizinhanca(int i, int j, int k, Size3D szi3dViz)
        {
            // i, j and k are the line, column and slice of the centre. Half-widths use integer
            // division, so an even size n spans n+1 voxels: a size of 4 reaches 2 on each side.
            int halfTamL = (szi3dViz.Linhas) / 2;
            int halfTamC = (szi3dViz.Colunas) / 2;
            int halfTamF = (szi3dViz.Fatias) / 2;
            int kmmF = k - halfTamF;
            if (kmmF < 0)
                kmmF = 0;
            int kmmF2 = k + halfTamF;
            if (kmmF2 > Fatias - 1)
                kmmF2 = Fatias - 1;
            int imm = i - halfTamL;

            if (imm < 0)
                imm = 0;
            int imm2 = i + halfTamL;
            if (imm2 > Linhas - 1)
                imm2 = Linhas - 1;
            int jmm = j - halfTamC;
            if (jmm < 0)
                jmm = 0;
            int jmm2 = j + halfTamC;
            if (jmm2 > Colunas - 1)
                jmm2 = Colunas - 1;
            // Example: with a size of 5 at column j = 1 of a 10-column volume, the span runs from
            // -1, clipped to 0, up to 3, giving a width of 4. Near a border the neighbourhood
            // shrinks instead of reading outside the volume.
            Size3D szi3d = new Size3D(jmm2 - jmm + 1, imm2 - imm + 1, kmmF2 - kmmF + 1);
            Point3D dLoc3d = new Point3D(jmm, imm, kmmF);
            return new VolumeOfInterest(dLoc3d, szi3d);
        }
        /// <summary>
        /// Each voxel inside volumeMedia becomes the truncated mean of this volume over its clipped
        /// neighbourhood. Voxels outside volumeMedia stay as the new volume was built. Reads always
        /// come from this volume, so a pass never sees its own output.
        /// </summary>
        public CFantomaSGI Media(Size3D szi3dViz, VolumeOfInterest volumeMedia)
        {
            CFantomaSGI fan = new CFantomaSGI(Size);
            for (int f = volumeMedia.Fmin; f < volumeMedia.FmaxExclusivo; f++)
            {
                for (int l = volumeMedia.Lmin; l < volumeMedia.LmaxExclusivo; l++)
                {
                    for (int c = volumeMedia.Cmin; c < volumeMedia.CmaxExclusivo; c++)
                    {
                        // ObtemVolumeVizinhanca takes line, column and slice in that order.
                        VolumeOfInterest volumeDeVizinhanca = fan.ObtemVolumeVizinhanca(l, c, f, szi3dViz);
                        double[,,] mtr3dr = ToArray3DR_ZYX(volumeDeVizinhanca);
                        fan[f, l, c] = (byte)CEstatistica.Media(mtr3dr);
                    }
                }
            }
            return fan;
        }
        /// <summary>
        /// Applies fd to the flat voxel buffer.
        /// </summary>
        public byte ReduceBuffer(fdToByte_Array1DByte fd)
        {
            return fd(Buf1D);
        }
        /// <summary>
        /// fclf holds the maximum window size in X and the repeat count in Y. Each pass filters the
        /// previous pass's result.
        /// </summary>
        public CFantomaSGI FiltroAdaptavelMedianas_Fclf(FormaCLF fclf)
        {
            CFantomaSGI fan = Clone();
            Point ptr2dDimMask = fclf.ToPointWPF();
            int repeticoes = (int)ptr2dDimMask.Y;
            double dimMax = ptr2dDimMask.X;
            for (int i = 0; i < repeticoes; i++)
                fan = fan.FiltroAdaptavelMedianas(dimMax);
            return fan;
        }
        /// <summary>
        /// Runs the median over the whole volume, as given by Volume().
        /// </summary>
        public void Mediana(Point3D ptr3dViz) => Mediana(ptr3dViz, Volume());
        /// <summary>
        /// Writes each median back into this volume as the loops advance, in slice, line, column
        /// order, limited to volumeOrgao.
        /// </summary>
        public void Mediana(Point3D ptr3dViz, VolumeOfInterest volumeOrgao)
        {
            for (int f = volumeOrgao.Fmin; f < volumeOrgao.FmaxExclusivo; f++)
                for (int l = volumeOrgao.Lmin; l < volumeOrgao.LmaxExclusivo; l++)
                    for (int c = volumeOrgao.Cmin; c < volumeOrgao.CmaxExclusivo; c++)
                        this[f, l, c] = (byte)Mediana(f, l, c, ptr3dViz);
        }
        /// <summary>
        /// Counts the clusters of idCluster in the current layout and in two rearranged layouts,
        /// one with columns swapped for lines and one with columns swapped for slices. For each
        /// layout it keeps the NPontosMaisFrequentes highest points, reduces them with Convolucao,
        /// and normalises the three results into shares.
        /// </summary>
        public Point3D ProbalilidadeCLF(byte idCluster, int NPontosMaisFrequentes)
        {
            //Cluster Axial
            CPointCollection lstuX = ContaClusters(idCluster);
            CPointCollection lstMX = lstuX.PontosMaximos(NPontosMaisFrequentes, false);
            double probaX = lstMX.Convolucao();


            //Cluster Coronal
            CFantomaSGI fantomaY = TrocarColunasPorLinhas();
            CPointCollection lstuY = fantomaY.ContaClusters(idCluster);
            CPointCollection lstMY = lstuY.PontosMaximos(NPontosMaisFrequentes, false);
            double probaY = lstMY.Convolucao();

            //Cluster Sagital
            CFantomaSGI fantomaZ = TrocarColunasPorFatias();
            CPointCollection lstuZ = fantomaZ.ContaClusters(idCluster);
            CPointCollection lstMZ = lstuZ.PontosMaximos(NPontosMaisFrequentes, false);
            double probaZ = lstMZ.Convolucao();

            double soma = probaX + probaY + probaZ;

            probaX /= soma;
            probaY /= soma;
            // The third share is taken as the remainder, so the three add to 1 despite rounding.
            // Example: 2, 3 and 5 give 0.2, 0.3 and 0.5. If all three are 0, the division yields
            // NaN.
            probaZ = 1.0 - probaX - probaY;
            return new Point3D(probaX, probaY, probaZ);
        }
        /// <summary>
        /// Same as the overload above, but every counted cluster point is used instead of only the
        /// most frequent. One list variable is reused for all three orientations.
        /// </summary>
        public Point3D ProbalilidadeCLF(byte idCluster)
        {
            //Cluster Axial = CoLF
            CPointCollection lstuX = ContaClusters(idCluster);
            double probaX = lstuX.Convolucao();
            //Cluster Coronal = LoCF
            CFantomaSGI fantomaY = TrocarColunasPorLinhas();
            lstuX = fantomaY.ContaClusters(idCluster);
            double probaY = lstuX.Convolucao();
            //Cluster Sagital = FoLC
            CFantomaSGI fantomaZ = TrocarColunasPorFatias();
            lstuX = fantomaZ.ContaClusters(idCluster);
            double probaZ = lstuX.Convolucao();

            double soma = probaX + probaY + probaZ;
            probaX /= soma;
            probaY /= soma;
            probaZ = 1.0 - probaX - probaY;
            return new Point3D(probaX, probaY, probaZ);
        }
        /// <summary>
        /// Example: 250 voxels equal to idPercentual out of 1000 give 25.0.
        /// </summary>
        public double Percentual(byte idPercentual)
        {
            int ncontAlg = ContaVoxels(idPercentual);
            return 100.0 * (double)ncontAlg / (double)NVoxels;
        }


    }//CFantomaSGI
}//QualaLor
