/*
 * Edits and renders a 3-D byte volume, addressed either as this[k, i, j] or by a linear index from
 * VoxelAtual. In that form k is bounded by Fatias, i by Linhas and j by Colunas. The fill routines
 * relabel voxels in place: they close short runs of one label along an axis, extend a seed label
 * along straight lines, or relabel the 3×3 or 3×3×3 block around a seed. The projection routines
 * only read the volume and build CBitmap images, either by averaging samples along rotated rays or
 * by picking the highest listed label along an axis. The intensity transforms shown here read this
 * volume and write only into a new CFantomaSGI of the same dimensions; several of them return
 * null, or show an error and return the partly written volume, when the value range is flat.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using System.Windows.Media.Media3D;
using Point = System.Windows.Point;

namespace QualaLor
{
    public partial class CFantomaSGI : CFantomaBASE
    {
        #region PREENCHE BURACOS
        /// <summary>
        /// Relabels each run of consecutive idVelho voxels along the j axis to idNovo when the
        /// run's length is at most larguraBuraco; longer runs stay. Example, larguraBuraco = 3 and
        /// a row X V V X with V = idVelho: at j = 1 the right scan gives l = 1 and the left scan r
        /// = 0, so the run length is 2 ≤ 3 and j = 1..2 become idNovo. A larguraBuraco of zero or
        /// less never fills anything.
        /// </summary>
        public void PreencheBuracos_Colunas(byte idVelho, byte idNovo, int larguraBuraco)
        {
            // latitudinal
            bool flag = true;
            // Whole-volume passes repeat until a pass writes nothing; each write turns an idVelho
            // voxel into idNovo, so stopping relies on idNovo differing from idVelho.
            while (flag)
            {
                flag = false;
                int num, num2;
                for (int k = 0; k < Fatias; k++)
                {
                    for (int i = 0; i < Linhas; i++)
                    {
                        for (int j = 0; j < Colunas; j++)
                            if (this[k, i, j] == idVelho)
                            {
                                int l;

                                #region  GEOMETRIA DEPENDENTE

                                // Right scan: l counts the idVelho voxels after j and stops at the
                                // last column, at the first other label, or once l exceeds
                                // larguraBuraco, so a long run costs at most larguraBuraco + 1
                                // reads. At the last column nothing lies to the right and l is 0.
                                if (j < Colunas - 1)
                                {
                                    num = j + 1;
                                    l = 0;
                                    while (this[k, i, num] == idVelho)
                                    {
                                        l++;
                                        // The cap is tested before advancing, so l can reach
                                        // larguraBuraco + 1, which is already enough for the later
                                        // test to reject the run.
                                        if (l > larguraBuraco)
                                        {
                                            break;
                                        }
                                        num++;
                                        if (num >= Colunas)
                                        {
                                            break;
                                        }
                                    }
                                }
                                else
                                    l = 0;

                                // If the right side alone exceeds the width the run cannot
                                // qualify, so the left scan is skipped.
                                if (l <= larguraBuraco) // só faz as colunas seguintes caso o anterior tenha sido menor que larguraBuraco
                                {
                                    int r;
                                    if (j > 0)
                                    {
                                        r = 0;
                                        num = j - 1;
                                        // The left scan shares the same budget and stops once l +
                                        // r exceeds larguraBuraco.
                                        while (this[k, i, num] == idVelho)
                                        {
                                            r++;
                                            if (l + r > larguraBuraco)
                                            {
                                                break;
                                            }
                                            num--;
                                            if (num < 0)
                                            {
                                                break;
                                            }
                                        }
                                    }
                                    else
                                        r = 0;

                                    // num2 is the whole run length: the right count, the left
                                    // count and voxel j itself. The first voxel of a run met in
                                    // scan order has r = 0, so when it qualifies it fills the
                                    // whole run, and later voxels of that run no longer match
                                    // idVelho.
                                    num2 = l + r + 1;
                                    if (num2 <= larguraBuraco)
                                    {
                                        num = j - r;
                                        while (num <= j + l)
                                        {
                                            this[k, i, num] = idNovo;
                                            flag = true;
                                            num++;
                                        }
                                    }
                                }
                                #endregion
                            }
                    }
                }
            }
        }

        /// <summary>
        /// Same run-closing rule as PreencheBuracos_Colunas, applied along the i axis with k and j
        /// fixed and bounded by 0 and Linhas − 1.
        /// </summary>
        public void PreencheBuracos_Linhas(byte idVelho, byte idNovo, int larguraBuraco)
        {
            // vertical
            bool flag = true;
            while (flag)
            {
                flag = false;
                int num, num2;
                for (int k = 0; k < Fatias; k++)
                {
                    for (int i = 0; i < Linhas; i++)
                    {
                        for (int j = 0; j < Colunas; j++)
                            if (this[k, i, j] == idVelho)
                            {
                                int l;

                                #region  GEOMETRIA DEPENDENTE

                                // Scan towards higher i: l stops at the last row, at another
                                // label, or after exceeding larguraBuraco.
                                if (i < Linhas - 1)
                                {
                                    num = i + 1;
                                    l = 0;
                                    while (this[k, num, j] == idVelho)
                                    {
                                        l++;
                                        if (l > larguraBuraco)
                                        {
                                            break;
                                        }
                                        num++;
                                        if (num >= Linhas)
                                        {
                                            break;
                                        }
                                    }
                                }
                                else
                                    l = 0;

                                if (l <= larguraBuraco) // só faz as colunas seguintes caso o anterior tenha sido menor que larguraBuraco
                                {
                                    int r;
                                    if (i > 0)
                                    {
                                        r = 0;
                                        num = i - 1;
                                        while (this[k, num, j] == idVelho)
                                        {
                                            r++;
                                            if (l + r > larguraBuraco)
                                            {
                                                break;
                                            }
                                            num--;
                                            if (num < 0)
                                            {
                                                break;
                                            }
                                        }
                                    }
                                    else
                                        r = 0;

                                    // Example with larguraBuraco = 2: a vertical run of three
                                    // idVelho voxels gives num2 = 3 from any of its voxels and is
                                    // left alone, while a run of two is overwritten.
                                    num2 = l + r + 1;
                                    if (num2 <= larguraBuraco)
                                    {
                                        num = i - r;
                                        while (num <= i + l)
                                        {
                                            this[k, num, j] = idNovo;
                                            flag = true;
                                            num++;
                                        }
                                    }
                                }
                                #endregion
                            }
                    }
                }
            }
        }
        /// <summary>
        /// Same rule again along the k axis with i and j fixed, so a gap can be closed across
        /// neighbouring k planes.
        /// </summary>
        public void PreencheBuracos_Fatias(byte idVelho, byte idNovo, int larguraBuraco)
        {
            // z-axis
            bool flag = true;
            while (flag)
            {
                flag = false;
                int num, num2;
                for (int k = 0; k < Fatias; k++)
                {
                    for (int i = 0; i < Linhas; i++)
                    {
                        for (int j = 0; j < Colunas; j++)
                            if (this[k, i, j] == idVelho)
                            {
                                int l;

                                #region  GEOMETRIA DEPENDENTE

                                // Scan towards higher k, up to Fatias − 1.
                                if (k < Fatias - 1)
                                {
                                    num = k + 1;
                                    l = 0;
                                    while (this[num, i, j] == idVelho)
                                    {
                                        l++;
                                        if (l > larguraBuraco)
                                        {
                                            break;
                                        }
                                        num++;
                                        if (num >= Fatias)
                                        {
                                            break;
                                        }
                                    }
                                }
                                else
                                    l = 0;

                                if (l <= larguraBuraco) // só faz as colunas seguintes caso o anterior tenha sido menor que larguraBuraco
                                {
                                    int r;
                                    if (k > 0)
                                    {
                                        r = 0;
                                        num = k - 1;
                                        while (this[num, i, j] == idVelho)
                                        {
                                            r++;
                                            if (l + r > larguraBuraco)
                                            {
                                                break;
                                            }
                                            num--;
                                            if (num < 0)
                                            {
                                                break;
                                            }
                                        }
                                    }
                                    else
                                        r = 0;

                                    // The range k − r … k + l can lie in planes the outer k loop
                                    // has not reached yet; those voxels already hold idNovo when
                                    // the loop gets there and are skipped.
                                    num2 = l + r + 1;
                                    if (num2 <= larguraBuraco)
                                    {
                                        num = k - r;
                                        while (num <= k + l)
                                        {
                                            this[num, i, j] = idNovo;
                                            flag = true;
                                            num++;
                                        }
                                    }
                                }
                                #endregion
                            }
                    }
                }
            }
        }
        #endregion

        #region PREENCHE SEMENTE
        /// <summary>
        /// Labels the seed idNovo, then walks forward and backward along k, converting consecutive
        /// idVelho voxels. Each walk stops at the first voxel with another label or at the volume
        /// edge, so the result is a straight segment through the seed, not a region fill.
        /// </summary>
        public void PreencheSementeEmDoisSentidos_Fatias(Point ptr2dIdVelhIdNovo, Point3D ptr3dCLFPosicaoAtual)
        {
            // The labels come packed in a Point, with X as the old label and Y as the new one; the
            // byte cast drops any fraction.
            byte idVelho = (byte)ptr2dIdVelhIdNovo.X;
            byte idNovo = (byte)ptr2dIdVelhIdNovo.Y;
            // The position is read as X = column j, Y = row i, Z = k, each truncated to int; no
            // range check is made here.
            int ilinha = (int)ptr3dCLFPosicaoAtual.Y;
            int jcoluna = (int)ptr3dCLFPosicaoAtual.X;
            int kfatia = (int)ptr3dCLFPosicaoAtual.Z;

            // The seed is written whatever its old label was, so a seed that was not idVelho still
            // becomes idNovo and both walks start from it.
            if (this[kfatia, ilinha, jcoluna] != idNovo) this[kfatia, ilinha, jcoluna] = idNovo;

            int k = kfatia + 1;

            // Forward walk; it ends one step past the last converted voxel.
            while (k < Fatias)
            {
                if (this[k, ilinha, jcoluna] == idVelho)
                {
                    this[k, ilinha, jcoluna] = idNovo;
                    k++;
                }
                else
                    break;
            }
            // Backward walk from the voxel just before the seed; the seed is not re-read, so its
            // new label does not affect this side.
            k = kfatia - 1;
            while (k >= 0)
            {
                if (this[k, ilinha, jcoluna] == idVelho)
                {
                    this[k, ilinha, jcoluna] = idNovo;
                    k--;
                }
                else
                    break;
            }
        }
        /// <summary>
        /// Same segment fill as the k version, walking along i with k and j fixed.
        /// </summary>
        public void PreencheSementeEmDoisSentidos_Linhas(Point ptr2dIdVelhIdNovo, Point3D ptr3dCLFPosicaoAtual)
        {
            byte idVelho = (byte)ptr2dIdVelhIdNovo.X;
            byte idNovo = (byte)ptr2dIdVelhIdNovo.Y;
            int ilinha = (int)ptr3dCLFPosicaoAtual.Y;
            int jcoluna = (int)ptr3dCLFPosicaoAtual.X;
            int kfatia = (int)ptr3dCLFPosicaoAtual.Z;

            if (this[kfatia, ilinha, jcoluna] != idNovo) this[kfatia, ilinha, jcoluna] = idNovo;

            int k = ilinha + 1;
            while (k < Linhas)
            {
                if (this[kfatia, k, jcoluna] == idVelho)
                {
                    this[kfatia, k, jcoluna] = idNovo;
                    k++;
                }
                else
                    break;
            }

            k = ilinha - 1;
            while (k >= 0)
            {
                if (this[kfatia, k, jcoluna] == idVelho)
                {
                    this[kfatia, k, jcoluna] = idNovo;
                    k--;
                }
                else
                    break;
            }
        }
        /// <summary>
        /// Same segment fill along j, with k and i fixed.
        /// </summary>
        public void PreencheSementeEmDoisSentidos_Colunas(Point ptr2dIdVelhIdNovo, Point3D ptr3dCLFPosicaoAtual)
        {
            byte idVelho = (byte)ptr2dIdVelhIdNovo.X;
            byte idNovo = (byte)ptr2dIdVelhIdNovo.Y;

            int ilinha = (int)ptr3dCLFPosicaoAtual.Y;
            int jcoluna = (int)ptr3dCLFPosicaoAtual.X;
            int kfatia = (int)ptr3dCLFPosicaoAtual.Z;

            if (this[kfatia, ilinha, jcoluna] != idNovo) this[kfatia, ilinha, jcoluna] = idNovo;

            int k = jcoluna + 1;
            while (k < Colunas)
            {
                if (this[kfatia, ilinha, k] == idVelho)
                {
                    this[kfatia, ilinha, k] = idNovo;
                    k++;
                }
                else
                    break;
            }
            k = jcoluna - 1;

            while (k >= 0)
            {
                if (this[kfatia, ilinha, k] == idVelho)
                {
                    this[kfatia, ilinha, k] = idNovo;
                    k--;
                }
                else
                    break;
            }
        }
        /// <summary>
        /// Runs the three segment fills through one seed in the order k, i, j, giving a 3-D cross
        /// of up to Fatias + Linhas + Colunas − 2 voxels. The three lines meet only at the seed,
        /// and each call rewrites the seed first, so the order does not change which voxels are
        /// reached.
        /// </summary>
        public void PreencheSementeNosSeisSentidos(Point ptr2dIdVelhoNovo, Point3D ptr3dCLFPosicaoAtual)
        {
            PreencheSementeEmDoisSentidos_Fatias(ptr2dIdVelhoNovo, ptr3dCLFPosicaoAtual);
            PreencheSementeEmDoisSentidos_Linhas(ptr2dIdVelhoNovo, ptr3dCLFPosicaoAtual);
            PreencheSementeEmDoisSentidos_Colunas(ptr2dIdVelhoNovo, ptr3dCLFPosicaoAtual);
        }
        #endregion
        /// <summary>
        /// Relabels idApagado voxels among the seed's four in-plane face neighbours (same k, one
        /// step in i or j), which with the seed form a 5-voxel cross. Positions outside the volume
        /// are skipped and the seed is never changed.
        /// </summary>
        public void PreencheEmVoltaDaSemente5(byte idApagado, byte idSemente, int ilinha, int jcoluna, int kfatia)
        {
            // ni is the seed's linear index; comparing each neighbour's index against it excludes
            // the seed.
            int ni = VoxelAtual(kfatia, ilinha, jcoluna);
            int nj;

            int fatiamin = 0, fatiamax = Fatias - 1;
            int linhamin = 0, linhamax = Linhas - 1;
            int colunamin = 0, colunamax = Colunas - 1;

            int kfatiadaSemente = kfatia;

            // Only i and j move and k stays at the seed's plane; an out-of-range k makes every
            // test fail, so nothing changes.
            for (int i = ilinha - 1; i <= ilinha + 1; i++) // seleciona os vizinhos 3-D
                for (int j = jcoluna - 1; j <= jcoluna + 1; j++)
                    if (j >= colunamin && j <= colunamax)
                        if (i >= linhamin && i <= linhamax)
                            if (kfatiadaSemente >= fatiamin && kfatiadaSemente <= fatiamax)
                            {
                                nj = VoxelAtual(kfatiadaSemente, i, j);

                                // The row-or-column test drops the four diagonal corners. Example,
                                // seed (i, j) = (5, 5): (4, 5), (6, 5), (5, 4) and (5, 6) qualify,
                                // while (4, 4) does not.
                                if (ni != nj)
                                    if (this[nj] == idApagado)
                                        if ((i == ilinha) || (j == jcoluna)) // o voxel eh do plano em questao
                                            this[nj] = idSemente;
                            }
        }
        /// <summary>
        /// Splits a linear voxel index into row, column and k with LinhaAtual, ColunaAtual and
        /// FatiaAtual, then forwards to the coordinate form.
        /// </summary>
        public void PreencheEmVoltaDaSemente5(byte idApagado, byte idSemente, int nvoxel) => PreencheEmVoltaDaSemente5
                (idApagado, idSemente, LinhaAtual(nvoxel), ColunaAtual(nvoxel), FatiaAtual(nvoxel));

        /// <summary>
        /// Like PreencheEmVoltaDaSemente5 but without the cross test, so all eight in-plane
        /// neighbours in the 3×3 square can change (nine voxels counting the seed).
        /// </summary>
        public void PreencheEmVoltaDaSemente9(byte idApagado, byte idSemente, int ilinha, int jcoluna, int kfatia)
        {
            int ni = VoxelAtual(kfatia, ilinha, jcoluna);
            int nj;

            int fatiamin = 0, fatiamax = Fatias - 1;
            int linhamin = 0, linhamax = Linhas - 1;
            int colunamin = 0, colunamax = Colunas - 1;

            int kfatiadaSemente = kfatia;

            for (int i = ilinha - 1; i <= ilinha + 1; i++) // seleciona os vizinhos 3-D
                for (int j = jcoluna - 1; j <= jcoluna + 1; j++)
                    if (j >= colunamin && j <= colunamax)
                        if (i >= linhamin && i <= linhamax)
                            if (kfatiadaSemente >= fatiamin && kfatiadaSemente <= fatiamax)
                            {
                                nj = VoxelAtual(kfatiadaSemente, i, j);

                                if (ni != nj)
                                    if (this[nj] == idApagado) this[nj] = idSemente;
                            }
        }

        /// <summary>
        /// Linear-index form; decodes nvoxel and forwards.
        /// </summary>
        public void PreencheEmVoltaDaSemente9(byte idVelho, byte idSemente, int nvoxel) => PreencheEmVoltaDaSemente9
                (idVelho, idSemente, LinhaAtual(nvoxel), ColunaAtual(nvoxel), FatiaAtual(nvoxel));

        /// <summary>
        /// Relabels idVelho to idSemente in the 26 neighbours of the 3×3×3 block around the seed,
        /// skipping positions outside the volume and the seed itself; other labels are left alone.
        /// </summary>
        public void PreencheEmVoltaDaSemente27(byte idVelho, byte idSemente, int ilinha, int jcoluna, int kfatia)
        {
            int ni = VoxelAtual(kfatia, ilinha, jcoluna);
            int nj;

            int fatiamin = 0, fatiamax = Fatias - 1;
            int linhamin = 0, linhamax = Linhas - 1;
            int colunamin = 0, colunamax = Colunas - 1;

            for (int k = kfatia - 1; k <= kfatia + 1; k++) // seleciona os vizinhos 3-D
                for (int i = ilinha - 1; i <= ilinha + 1; i++)
                    for (int j = jcoluna - 1; j <= jcoluna + 1; j++)
                        if (j >= colunamin && j <= colunamax)
                            if (i >= linhamin && i <= linhamax)
                                if (k >= fatiamin && k <= fatiamax)
                                {
                                    nj = VoxelAtual(k, i, j);

                                    if (ni != nj)
                                        if (this[nj] == idVelho)
                                            this[nj] = idSemente;
                                }
        }

        /// <summary>
        /// Linear-index form; its first argument is passed through as the label to replace.
        /// </summary>
        public void PreencheEmVoltaDaSemente27(byte idNovo, byte idSemente, int nvoxel) => PreencheEmVoltaDaSemente27
                (idNovo, idSemente, LinhaAtual(nvoxel), ColunaAtual(nvoxel), FatiaAtual(nvoxel));

        /// <summary>
        /// A neighbour qualifies when it shares two coordinates with the seed, so only the 6 face
        /// neighbours (with the seed, a 3D cross of 7 voxels) can change.
        /// </summary>
        public void PreencheEmVoltaDaSemente7(byte idVelho, byte idSemente, int ilinha, int jcoluna, int kfatia)
        {
            // ni identifies the seed so it is never rewritten.
            int ni = VoxelAtual(kfatia, ilinha, jcoluna);
            int nj;

            int fatiamin = 0, fatiamax = Fatias - 1;
            int linhamin = 0, linhamax = Linhas - 1;
            int colunamin = 0, colunamax = Colunas - 1;

            for (int k = kfatia - 1; k <= kfatia + 1; k++) // seleciona os vizinhos 3-D
                for (int i = ilinha - 1; i <= ilinha + 1; i++)
                    for (int j = jcoluna - 1; j <= jcoluna + 1; j++)
                        if (j >= colunamin && j <= colunamax)
                            if (i >= linhamin && i <= linhamax)
                                if (k >= fatiamin && k <= fatiamax)
                                {
                                    nj = VoxelAtual(k, i, j);

                                    // Example, seed (k, i, j) = (2, 2, 2): (1, 2, 2) shares i and
                                    // j and qualifies, while (2, 1, 1) shares only k and fails all
                                    // three pairs.
                                    if (ni != nj)
                                        if (this[nj] == idVelho)
                                            if ((k == kfatia && i == ilinha) || (k == kfatia && j == jcoluna) || (i == ilinha && j == jcoluna)) // o voxel eh do plano em questao
                                                this[nj] = idSemente;
                                }
        }

        /// <summary>
        /// Linear-index form of the 7-voxel version.
        /// </summary>
        public void PreencheEmVoltaDaSemente7(byte idApagado, byte idSemente, int nvoxel) => PreencheEmVoltaDaSemente7
                (idApagado, idSemente, LinhaAtual(nvoxel), ColunaAtual(nvoxel), FatiaAtual(nvoxel));

        // nao restringe apenas um id
        public void PreencheVizinhanca(int icentral, int jcentral, int kcentral, byte idCentral, byte idParaPreenchimento)
        {
            // Writes idParaPreenchimento into each position of the 3×3×3 block, centre included,
            // that EPoint3DInternoOuFronteira27_Fantoma accepts and that does not already hold
            // idCentral. The Point3D is built as (j, i, k), column first, the same X = column
            // convention used by the seed fills.
            for (int k = kcentral - 1; k <= kcentral + 1; k++) // seleciona os vizinhos 3-D
                for (int i = icentral - 1; i <= icentral + 1; i++)
                    for (int j = jcentral - 1; j <= jcentral + 1; j++)
                        if (EPoint3DInternoOuFronteira27_Fantoma(new Point3D(j, i, k)))
                            if (this[k, i, j] != idCentral) this[k, i, j] = idParaPreenchimento;
        }

        /// <summary>
        /// Like the overload above, but replaces only voxels whose current label appears in
        /// vtbVizASerTrocada, and returns how many it replaced. An empty list replaces nothing and
        /// returns 0, and a repeated entry does no harm because the inner loop stops at the first
        /// match.
        /// </summary>
        public int PreencheVizinhanca(int icentral, int jcentral, int kcentral, byte idCentral, byte idParaPreenchimento, byte[] vtbVizASerTrocada)
        {
            // The count includes the centre when it is replaced.
            int nvoxelsPreenchidos = 0;
            for (int k = kcentral - 1; k <= kcentral + 1; k++) // seleciona os vizinhos 3-D
                for (int i = icentral - 1; i <= icentral + 1; i++)
                    for (int j = jcentral - 1; j <= jcentral + 1; j++)
                        if (EPoint3DInternoOuFronteira27_Fantoma(new Point3D(j, i, k)))
                            if (this[k, i, j] != idCentral)
                                for (int l = 0; l < vtbVizASerTrocada.Length; l++)
                                    if (this[k, i, j] == vtbVizASerTrocada[l])
                                    {
                                        this[k, i, j] = idParaPreenchimento;
                                        nvoxelsPreenchidos++;
                                        break;
                                    }
            return nvoxelsPreenchidos;
        }

        #region SECCCAOOOO PLANILHA
        /// <summary>
        /// Builds a section image from the Planilha rows. Row 1 holds a 3-D vector, and
        /// CMatematica.RaioEsfera from the origin to it, truncated to int, sets both sides of a
        /// square working size. Seccao then fills the output bitmap and returns the rectangle to
        /// keep, and the bitmap is cropped to it.
        /// </summary>
        public CBitmap Seccao_Plh(Planilha plh)
        {
            ArrayList vetLinhasPlh = plh.listaSaida;

            // The as cast yields null when row 1 is not a CLinhaWF, and the next call then throws.
            CLinhaWF lwf = vetLinhasPlh[1] as CLinhaWF;
            Point3D ptr3dAux = lwf.ToPoint3D(1, 2, 3);

            int diamMaxVintegro = (int)CMatematica.RaioEsfera(new Point3D(0, 0, 0), ptr3dAux);
            Size szVol = new Size(diamMaxVintegro, diamMaxVintegro);

            CBitmap mapaSaida;
            Rectangle rctParaCortarV = Seccao(vetLinhasPlh, szVol, out mapaSaida);


            // Crops to the rectangle Seccao reported through its return value.
            mapaSaida = mapaSaida.CortaArea(rctParaCortarV);

            return mapaSaida;
        }
        #endregion

        #region PROJECAO (MEDIA)
        /// <summary>
        /// Builds a Colunas × Linhas image in which each pixel is CMatematica.SomaEntreInclusive of
        /// that pixel's voxel column along k, taken between the two k indices supplied by fclf.
        /// </summary>
        public CBitmap ProjecaoAxial(CForm forma, FormaCLF fclf)
        {
            forma.AtualizaJanelaEFixaCursorEspera(forma.strExecucao);

            // X is the first k index and Y the last; both go through a byte cast, so they must fit
            // in 0 … 255.
            Point ptr2dIA = fclf.ToPointWPF();
            byte fatiaInicial = (byte)ptr2dIA.X, fatiaFinal = (byte)ptr2dIA.Y;

            CBitmap mapaSaida = new CBitmap(Colunas, Linhas);
            // Per-pixel results are kept as objects and turned into a bitmap in one step by
            // CBitmap.ToCBitmap.
            object[,] mtColor = new object[mapaSaida.Height, mapaSaida.Width];
            double[] vtDbValores = new double[Fatias];

            for (int i = 0; i < mapaSaida.Height; i++)
                for (int j = 0; j < mapaSaida.Width; j++)
                {
                    // The buffer is reused for every pixel and fully overwritten with that pixel's
                    // Fatias values before each call.
                    for (int k = 0; k < vtDbValores.Length; k++) vtDbValores[k] = this[k, i, j];
                    mtColor[i, j] = CMatematica.SomaEntreInclusive(fatiaInicial, fatiaFinal, vtDbValores);
                }
            return CBitmap.ToCBitmap(mtColor);
        }
        /// <summary>
        /// Renders a rotated projection. Rays set by angles alfa and beta are sampled, and each
        /// pixel takes the rounded mean of the voxels its ray hits inside the bounds; the image is
        /// then turned 180°, centred and cropped. Planilha row 0 gives a position, row 1 a 3-D
        /// vector and row 2 the two angles in degrees.
        /// </summary>
        public CBitmap Projecao_Plh(Planilha plh)
        {
            ArrayList vetListas = plh.listaSaida;

            CLinhaWF lwf = vetListas[1] as CLinhaWF;

            Point3D ptr3dAux = lwf.ToPoint3D(1, 2, 3);

            // The square's side is RaioEsfera of the row-1 vector, raised to the next even number
            // when odd: 37 becomes 38.
            int rBayVox = (int)CMatematica.RaioEsfera(new Point3D(0, 0, 0), ptr3dAux);
            if (rBayVox % 2 != 0) rBayVox++;

            Size szSaida = new Size(rBayVox, rBayVox);
            CBitmap imgR = new CBitmap(szSaida);

            lwf = (CLinhaWF)vetListas[0]; // (1) centro

            // Row 0 cells 1, 2 and 3 become jcol, hfat and ilin; adding the row-1 vector gives
            // xcol, ylin and zfat, and all six go to IniciaProjecaoMedia.
            int jcol = (int)Convert.ToInt32(lwf.Cells[1]), hfat = (int)Convert.ToInt32(lwf.Cells[2]), ilin = ((int)Convert.ToInt32(lwf.Cells[3]));
            int xcol = jcol + (int)ptr3dAux.X, ylin = hfat + (int)ptr3dAux.Y, zfat = ilin + (int)ptr3dAux.Z;

            // xImg is the row count and yImg the column count; the image is square, so both equal
            // rBayVox.
            int xImg = imgR.Height, yImg = imgR.Width;

            lwf = (CLinhaWF)vetListas[2]; // (2) alfa, beta

            // Whole degrees are converted to radians: 90 becomes π/2.
            double alfa = Convert.ToInt32(lwf.Cells[1]) * (Math.PI / 180), beta = Convert.ToInt32(lwf.Cells[2]) * (Math.PI / 180);

            double cosa = Math.Cos(alfa), sina = Math.Sin(alfa), cosb = Math.Cos(beta), sinb = Math.Sin(beta);
            double sinasinb = sina * sinb, cosacosb = cosa * cosb, sinacosb = sina * cosb, cosasinb = cosa * sinb;

            int colMin = 0, linMin = 0, fatMin = 0, colMax = 0, linMax = 0, fatMax = 0;
            int colOrigem = 0, linOrigem = 0, fatOrigem = 0, deslocCol = 0, deslocProf = 0, deslocAlt = 0;
            int nColunas = 0, nProf = 0, nLinhas = 0, linInicial = 0, colInicial = 0;
            // IniciaProjecaoMedia sets, through ref, what the loops below use: [min, max) voxel
            // bounds per axis, the ray origin and offsets, the column, depth and row counts, and
            // the starting image row and column.
            IniciaProjecaoMedia(xImg, yImg, ilin, hfat, jcol, zfat, ylin, xcol, alfa, beta,
                ref colMin, ref linMin, ref fatMin, ref colMax, ref linMax, ref fatMax, ref colOrigem, ref linOrigem, ref fatOrigem,
                ref deslocCol, ref deslocProf, ref deslocAlt, ref nColunas, ref nProf, ref nLinhas, ref linInicial, ref colInicial);

            // Per-depth offsets are precomputed so the inner loop only adds: depth step i moves
            // the sample by i·sin α·cos β in column and i·cos α·cos β in row.
            double[] switchX = new double[nProf], switchY = new double[nProf];
            for (int i = 0; i < nProf; i++)
            {
                switchX[i] = i * sinacosb;
                switchY[i] = i * cosacosb;
            }
            // prgI, prgJ and prgK form the start of the first output row; expxl and expyg shift it
            // to the first column, and coordJ, coordI and coordK to the first depth step.
            double prgI = colOrigem + deslocAlt * sinasinb, prgJ = linOrigem - deslocAlt * cosasinb, prgK = fatOrigem + deslocAlt * cosb;
            double expxl = deslocCol * cosa, expyg = deslocCol * sina, coordJ = -deslocProf * sinacosb, coordI = deslocProf * cosacosb, coordK = deslocProf * sinb;

            // preenche com preto
            for (int j = 0; j < yImg; j++)
                for (int i = 0; i < linInicial - nLinhas; i++) imgR[j, i] = Color.FromArgb(0, 0, 0);

            // Together with the loop above, these fills cover the rows outside the band the ray
            // loop writes and, inside the band, the columns left and right of it, so those pixels
            // are black.
            for (int j = 0; j < yImg; j++)
                for (int i = linInicial + 1; i < xImg; i++) imgR[j, i] = Color.FromArgb(0, 0, 0);

            for (int i = linInicial - nLinhas + 1; i <= linInicial; i++)
            {
                for (int j = 0; j < colInicial; j++) imgR[j, i] = Color.FromArgb(0, 0, 0);
                for (int j = colInicial + nColunas; j < yImg; j++) imgR[j, i] = Color.FromArgb(0, 0, 0);
            }

            int niVox, media;
            int linImg = linInicial;
            // Rows are written from linInicial downwards, one per ray row; each step moves the ray
            // start by (sin α sin β, −cos α sin β, cos β).
            double iavancoCol = prgI, javancoCol = prgJ, kavancoCol = prgK;
            for (int linha = 0; linha < nLinhas; linha++)
            {
                //preenche uma linha
                int colImg = colInicial;

                double iavancoAuxiliarCol, javancoAuxiliarCol;
                // Within a row the start moves by (cos α, sin α) per output column.
                iavancoAuxiliarCol = iavancoCol + expxl; javancoAuxiliarCol = javancoCol + expyg;
                for (int i1 = 0; i1 < nColunas; i1++, iavancoAuxiliarCol += cosa, javancoAuxiliarCol += sina, colImg++)
                {
                    int ntotal = 0, nvox = 0;
                    double fator1, fator2, fator3;
                    fator1 = iavancoAuxiliarCol + coordJ; fator2 = javancoAuxiliarCol + coordI; fator3 = kavancoCol + coordK;
                    // Each depth step adds sin β to the k coordinate and the precomputed offsets
                    // to the other two.
                    for (int i2 = 0; i2 < nProf; i2++, fator3 += sinb)
                    {
                        // Coordinates are truncated to int and must fall inside [min, max) on all
                        // three axes; samples outside are not counted.
                        if ((int)fator3 >= fatMin && ((int)fator3 < fatMax))
                            if (((int)(fator2 + switchY[i2]) >= linMin) && ((int)(fator2 + switchY[i2]) < linMax))
                                if (((int)(fator1 - switchX[i2]) >= colMin) && ((int)(fator1 - switchX[i2]) < colMax))
                                {
                                    niVox = VoxelAtual((int)fator3, (int)(fator2 + switchY[i2]), (int)(fator1 - switchX[i2]));
                                    ntotal += this[niVox];
                                    nvox++;
                                }
                    }
                    // Mean rounded half up: ntotal 7 over nvox 2 gives 3.5 + 0.5, truncated to 4.
                    // A ray that hits no voxel gives 0, black.
                    if (nvox != 0)
                        media = (int)((ntotal) / (double)nvox + 0.5);
                    else
                        media = 0;
                    // The image indexer takes column first, then row.
                    imgR[colImg, linImg] = Color.FromArgb(media, media, media);
                }
                iavancoCol = iavancoCol + sinasinb; javancoCol = javancoCol - cosasinb; kavancoCol = kavancoCol + cosb;
                linImg--;
            }
            // After the turn and Centraliza, the crop rectangle is found with the colour at pixel
            // (0, 0) passed to ObtemRetanguloWF.
            imgR.RotateFlip(RotateFlipType.Rotate180FlipNone);
            imgR = imgR.Centraliza();

            Rectangle rctCorte = imgR.ObtemRetanguloWF(imgR[0, 0]);

            return imgR.CortaArea(rctCorte);
        }
        #endregion

        #region PROJECAO (SINTETICO)
        /// <summary>
        /// Paints a colour-coded projection along one axis. A pixel with any nonzero voxel on its
        /// line gets a grey equal to the last listed id; if the window around the symmetry point
        /// holds listed ids, the largest value kept there picks that id's colour. The list is read
        /// as highest first (index 0) and lowest last, which both the colour scaling and the range
        /// test assume.
        /// </summary>
        public CBitmap ProjecaoFantomaSintetico(EnumTipoProjecao enumProjecaoSelecionada,
            byte[] vtbIdsEquivalentesPercProcurados, Point4D ptr4dPontoSimetriaPercFatias)
        {
            // Colours are built index by index so vetCores[n] belongs to the n-th id.
            List<Color> vetCores = new List<Color>();
            VtCores vetModeloCores = RgbColor.TabelaArcoIrisRGB();
            double idMaximo = vtbIdsEquivalentesPercProcurados[0];

            for (int i = 0; i < vtbIdsEquivalentesPercProcurados.Length; i++)
            {
                if (i < vetModeloCores.Length)
                    vetCores.Add(vetModeloCores[i]); // a tabela fixa de cores eh colocada na cor correspondente
                else
                {
                    // Past the end of the rainbow table, its last colour is reused with blue
                    // scaled by id / first id: blue 200, id 50 and first id 100 give blue 100.
                    Color corUltima = vetModeloCores[vetModeloCores.Length - 1];
                    double fator = vtbIdsEquivalentesPercProcurados[i] / idMaximo;
                    vetCores.Add(Color.FromArgb(corUltima.R, corUltima.G, (int)(fator * corUltima.B)));
                }
            }

            // The last id sets both the grey for occupied pixels and the low end of the accepted
            // range.
            byte idUltimo = vtbIdsEquivalentesPercProcurados[vtbIdsEquivalentesPercProcurados.Length - 1];
            Color corId = Color.FromArgb(idUltimo, idUltimo, idUltimo);
            // W is a percentage: 50 makes the window span half the axis.
            double pcPlano = ptr4dPontoSimetriaPercFatias.W / 100;

            CBitmap mapaSaida;
            int sz, centroPx;
            // sz is the length of the axis being collapsed, and centroPx is the symmetry point's
            // coordinate on that axis.
            if (enumProjecaoSelecionada == EnumTipoProjecao.AxialXY)
            {
                sz = Fatias;
                centroPx = (int)(ptr4dPontoSimetriaPercFatias.Z);
            }
            else if (enumProjecaoSelecionada == EnumTipoProjecao.CoronalXZ)
            {
                sz = Linhas;
                centroPx = (int)(ptr4dPontoSimetriaPercFatias.Y);
            }
            else
            {
                sz = Colunas;
                centroPx = (int)(ptr4dPontoSimetriaPercFatias.X);
            }

            // Half-width of the window: W = 50 and sz = 100 give 0.5 × 0.5 × 100 = 25, so a centre
            // of 40 spans 15 … 65, clamped below to 0 … sz − 1.
            int inc_ = CConverteMistas.ToInt(0.5 * pcPlano * sz);

            int kprfIni = Math.Max(0, centroPx - inc_);
            int kprfFim = Math.Min(sz - 1, centroPx + inc_);

            int menorIntensidadeInicial = vtbIdsEquivalentesPercProcurados[vtbIdsEquivalentesPercProcurados.Length - 1];
            byte tagRadioButtonNaoSatAltoRF = 0;

            List<int> vetl_intensidades;
            int qualPerc;

            if (enumProjecaoSelecionada == EnumTipoProjecao.AxialXY)
            {
                mapaSaida = new CBitmap(tagRadioButtonNaoSatAltoRF, new Size(Colunas, Linhas));

                for (int i = 0; i < mapaSaida.Height; i++)
                    for (int j = 0; j < mapaSaida.Width; j++)
                    {
                        vetl_intensidades = new List<int>(); // vazio e tamanho zero!!!

                        for (int k = 0; k < sz; k++)
                        {
                            qualPerc = this[k, i, j];
                            // Any nonzero voxel along the whole line marks the pixel, even outside
                            // the window.
                            if (qualPerc != 0)
                                mapaSaida[j, i] = corId;

                            // Only voxels inside the window whose value lies between the lowest
                            // and the highest listed id are kept.
                            if (k >= kprfIni && (k <= kprfFim) &&
                                (qualPerc >= menorIntensidadeInicial) && (qualPerc <= vtbIdsEquivalentesPercProcurados[0]))
                                vetl_intensidades.Add(qualPerc);
                        }
                        // The largest kept value is matched against the list; if it is not one of
                        // the ids, the pixel keeps what was painted before.
                        if (vetl_intensidades.Count > 0)
                        {
                            qualPerc = CEstatistica.Maximo(vetl_intensidades);
                            for (int indSaida = 0; indSaida < vtbIdsEquivalentesPercProcurados.Length; indSaida++)
                            {
                                if (qualPerc == CConverteMistas.ToInt((double)(vtbIdsEquivalentesPercProcurados[indSaida])))
                                {
                                    mapaSaida[j, i] = vetCores[indSaida];
                                    break;
                                }
                            }
                        }
                    }
            }
            else if (enumProjecaoSelecionada == EnumTipoProjecao.CoronalXZ)
            {
                // The image is Colunas wide and Fatias high: image row i is used as k, and the
                // loop variable k walks the Linhas axis.
                mapaSaida = new CBitmap(tagRadioButtonNaoSatAltoRF, new Size(Colunas, Fatias));

                for (int i = 0; i < mapaSaida.Height; i++)
                    for (int j = 0; j < mapaSaida.Width; j++)
                    {
                        vetl_intensidades = new List<int>(); // vazio e tamanho zero!!!

                        for (int k = 0; k < sz; k++)
                        {
                            qualPerc = this[i, k, j];
                            if (qualPerc != 0)
                                mapaSaida[j, i] = corId;

                            if (k >= kprfIni && (k <= kprfFim) &&
                                (qualPerc >= menorIntensidadeInicial) && (qualPerc <= vtbIdsEquivalentesPercProcurados[0]))
                                vetl_intensidades.Add(qualPerc);
                        }
                        if (vetl_intensidades.Count > 0)
                        {
                            qualPerc = CEstatistica.Maximo(vetl_intensidades);
                            for (int indSaida = 0; indSaida < vtbIdsEquivalentesPercProcurados.Length; indSaida++)
                            {
                                if (qualPerc == CConverteMistas.ToInt((double)(vtbIdsEquivalentesPercProcurados[indSaida])))
                                {
                                    mapaSaida[j, i] = vetCores[indSaida];
                                    break;
                                }
                            }
                        }
                    }
            }
            else
            {
                // The image is Linhas wide and Fatias high: image row i is k, image column j is
                // the row index, and the loop walks the Colunas axis.
                mapaSaida = new CBitmap(tagRadioButtonNaoSatAltoRF, new Size(Linhas, Fatias));

                for (int i = 0; i < mapaSaida.Height; i++)
                    for (int j = 0; j < mapaSaida.Width; j++)
                    {
                        vetl_intensidades = new List<int>(); // vazio e tamanho zero!!!

                        for (int k = 0; k < sz; k++)
                        {
                            qualPerc = this[i, j, k];
                            if (qualPerc != 0)
                                mapaSaida[j, i] = corId;

                            if (k >= kprfIni && (k <= kprfFim) &&
                                (qualPerc >= menorIntensidadeInicial) && (qualPerc <= vtbIdsEquivalentesPercProcurados[0]))
                                vetl_intensidades.Add(qualPerc);
                        }
                        if (vetl_intensidades.Count > 0)
                        {
                            qualPerc = CEstatistica.Maximo(vetl_intensidades);
                            for (int indSaida = 0; indSaida < vtbIdsEquivalentesPercProcurados.Length; indSaida++)
                            {
                                if (qualPerc == CConverteMistas.ToInt((double)(vtbIdsEquivalentesPercProcurados[indSaida])))
                                {
                                    mapaSaida[j, i] = vetCores[indSaida];
                                    break;
                                }
                            }
                        }
                    }
            }
            return mapaSaida;
        }
        #endregion


        #region TRANSFORMACOES CTS
        /// <summary>
        /// Returns a new volume with each value v replaced by 255 − v: 200 becomes 55.
        /// </summary>
        public CFantomaSGI Negativo()
        {
            CFantomaSGI fantomaSaida = new CFantomaSGI(Size);
            for (int i = 0; i < NVoxels; i++) fantomaSaida[i] = (byte)(255 - this[i]);
            return fantomaSaida;
        }
        /// <summary>
        /// Forwards the wrapped 3-D array.
        /// </summary>
        public static CFantomaSGI TransLinear(Mtreal3D mtr3dRENVOTRA) => TransLinear(mtr3dRENVOTRA.MTR3D);
        /// <summary>
        /// Builds a volume sized from the array's three dimensions and stretches its values
        /// linearly onto 0 … 255; returns null when all values are equal.
        /// </summary>
        public static CFantomaSGI TransLinear(double[,,] bufEntrada)
        {
            CFantomaSGI fantomaSaida = new CFantomaSGI(bufEntrada.GetLength(0), bufEntrada.GetLength(1), bufEntrada.GetLength(2));
            int nvoxel;
            // X is used as the minimum and Y as the maximum.
            Point ptr2dAux = CEstatistica.Ptr2dMinMax(bufEntrada);

            if (ptr2dAux.X != ptr2dAux.Y)
            {
                for (int k = 0; k < fantomaSaida.Fatias; k++)
                    for (int i = 0; i < fantomaSaida.Linhas; i++)
                        for (int j = 0; j < fantomaSaida.Colunas; j++)
                        {
                            nvoxel = fantomaSaida.VoxelAtual(k, i, j);
                            // Convert.ToByte rounds to the nearest value, ties to even: min 10,
                            // max 20 and value 15 give 127.5, stored as 128.
                            fantomaSaida[nvoxel] = Convert.ToByte(255 * ((double)bufEntrada[k, i, j] - ptr2dAux.X) / (ptr2dAux.Y - ptr2dAux.X));

                        }
            }
            else
                return null;
            return fantomaSaida;
        }
        /// <summary>
        /// Stretches values onto 0 … 255 in a new volume, using either the range of the whole
        /// volume (b3D) or each k plane's own range. A flat range raises an exception, which is
        /// caught and shown in a message box, and the volume as written so far is returned.
        /// </summary>
        public CFantomaSGI TransLinear(bool b3D)
        {
            CFantomaSGI fantomaSaida = new CFantomaSGI(Size);

            #region FAZ OPERACAO
            try
            {
                Point ptr2dAux, nctMin, nctMax;
                if (b3D)
                {
                    // nctMin and nctMax pair each end of the input range with 0 and 255 for
                    // InterpolacaoLinear; the byte cast truncates the result.
                    ptr2dAux = Ptr2dMinMax(); nctMin = new Point(ptr2dAux.X, 0); nctMax = new Point(ptr2dAux.Y, 255);

                    if (ptr2dAux.X != ptr2dAux.Y)
                    {
                        for (int i = 0; i < fantomaSaida.NVoxels; i++) fantomaSaida[i] = (byte)CMatematica.InterpolacaoLinear(this[i], nctMin, nctMax);
                    }
                    else
                        throw new DivideByZeroException("nctMin = nctMax, i.e., divisão por zero!!!");
                }
                else
                {
                    CBitmap tfRENVOTRA;
                    byte valFA;
                    // In per-plane mode a flat plane stops the loop with an exception, so later
                    // planes stay as constructed.
                    for (int z = 0; z < fantomaSaida.Fatias; z++)
                    {
                        // Each plane is read as a monochrome CBitmap, and its range comes from
                        // that bitmap's pixels.
                        tfRENVOTRA = ToCBitmap(EnumVisualBMP.Monochromatic, z);
                        ptr2dAux = tfRENVOTRA.PtrMinMax(); nctMin = new Point(ptr2dAux.X, 0); nctMax = new Point(ptr2dAux.Y, 255);

                        if (ptr2dAux.X != ptr2dAux.Y)
                        {
                            for (int i = 0; i < tfRENVOTRA.Height; i++)
                                for (int j = 0; j < tfRENVOTRA.Width; j++)
                                {
                                    valFA = CConverteWF.ToByte(tfRENVOTRA[j, i]);
                                    fantomaSaida[z, i, j] = (byte)CMatematica.InterpolacaoLinear(valFA, nctMin, nctMax);
                                }
                        }
                        else
                            throw new ArgumentException($"nctMin = nctMax na fatia {z + 1}");
                    }
                }
            }
            catch (Exception ex) { MessageBox.Show(ex.Message); }
            #endregion

            return fantomaSaida;
        }
        /// <summary>
        /// Applies c · ln(1 + v) to each nonzero voxel in a new volume, with c taken from fclf.
        /// Returns null when the log of the maximum equals that of the minimum, for instance when
        /// all voxels are equal or c is 0.
        /// </summary>
        public CFantomaSGI TransLog_FclfCrb(FormaCLF fclf, ColecaoRadioButton crb)
        {
            bool bNaoSaturar = crb.tagRadioButton == 0;
            // O valor de tag igual a 0 representa a nao saturacao(saturacao deve ser minima).
            double coef_c = fclf.ToDouble();
            CFantomaSGI fantomaSaida = new CFantomaSGI(Size);
            byte valFA;
            // Both range ends use the same formula on Maximo and Minimo, so each voxel's log value
            // lies between them.
            double maxFA_Log = Convert.ToDouble(coef_c * Math.Log((1 + Maximo()))), minFA_Log = Convert.ToDouble(coef_c * Math.Log(1 + Minimo()));
            if (maxFA_Log != minFA_Log)
            {
                Point nctMin = new Point(minFA_Log, 0), nctMax = new Point(maxFA_Log, 255);

                double auxLog;

                // Zero voxels are skipped and stay as constructed in the output.
                for (int i = 0; i < fantomaSaida.NVoxels; i++)
                    if (this[i] != 0)
                    {
                        auxLog = Convert.ToDouble(coef_c * Math.Log((1 + (double)this[i])));

                        // In saturating mode the raw log value is stored truncated, unless the top
                        // of the log range reaches 255, in which case it is stretched anyway.
                        // Example, c = 40 and maximum 255: 40 · ln 256 ≈ 221.8 is below 255, so a
                        // voxel of 255 is stored as 221.
                        valFA = bNaoSaturar || maxFA_Log >= 255 ? (byte)CMatematica.InterpolacaoLinear(auxLog, nctMin, nctMax) : (byte)(auxLog);
                        // De outra forma a imagem ficara toda saturada em 255 e isso não é o desejado.
                        fantomaSaida[i] = valFA;
                    }
            }
            else // se o alto e o baixo da faixa forem iguais!!!
                return null;
            return fantomaSaida;
        }

        /// <summary>
        /// Uses the coefficient from fclf with CMatematica.FDPRayleigh in the stretch below.
        /// </summary>
        public CFantomaSGI TransRayleigh_Fclf(FormaCLF fclf) => TransformacaoCTInterpolacao(fclf.ToDouble(), CMatematica.FDPRayleigh);
        /// <summary>
        /// Passes the same coefficient and function to TransformacaoCTMultiplicacaoInterpolacao
        /// instead.
        /// </summary>
        public CFantomaSGI TransSGIxRayleigh_Fclf(FormaCLF fclf) => TransformacaoCTMultiplicacaoInterpolacao(fclf.ToDouble(), CMatematica.FDPRayleigh);

        public CFantomaSGI TransChi_Fclf(FormaCLF fclf) => TransformacaoCTInterpolacao(fclf.ToDouble(), CMatematica.FDPChi);
        public CFantomaSGI TransChiQuadrado_Fclf(FormaCLF fclf) => TransformacaoCTInterpolacao(fclf.ToDouble(), CMatematica.FDPChiQuadrado);
        /// <summary>
        /// The point's Y is passed as the first coefficient and X as the second.
        /// </summary>
        public CFantomaSGI TransPotencial_Fclf(FormaCLF fclf) => TransformacaoCTInterpolacao(fclf.ToPointWPF().Y, fclf.ToPointWPF().X, CMatematica.FuncaoPotencial);

        /// <summary>
        /// Unpacks the point, X first, into the two-coefficient form.
        /// </summary>
        public CFantomaSGI TransformacaoCTInterpolacao(Point ptr2dCoefs12, DoubleFromThreeDoubles fd) => TransformacaoCTInterpolacao(ptr2dCoefs12.X, ptr2dCoefs12.Y, fd);

        /// <summary>
        /// Evaluates fd(coef, v) for each voxel, then stretches the results onto 0 … 255 using
        /// their overall min and max. Only nonzero voxels are written; zero voxels stay as
        /// constructed but still count towards the min and max.
        /// </summary>
        public CFantomaSGI TransformacaoCTInterpolacao(double coef, DoubleFromTwoDoubles fd)
        {
            CFantomaSGI trDC = new CFantomaSGI(Size);
            try
            {
                // These start values make the first voxel set both ends.
                double min = double.MaxValue, max = double.MinValue;

                double[]
                    auxfd = new double[NVoxels];
                for (int i = 0; i < NVoxels; i++)
                {
                    auxfd[i] = fd(coef, this[i]);
                    min = Math.Min(min, auxfd[i]);
                    max = Math.Max(max, auxfd[i]);
                }
                Point ptrMin = new Point(min, 0), ptrMax = new Point(max, 255);

                // The byte cast truncates. Any exception from fd or from the interpolation is
                // shown in a message box, and the volume as filled so far is returned.
                for (int i = 0; i < NVoxels; i++) if (this[i] != 0) trDC[i] = (byte)CMatematica.InterpolacaoLinear(auxfd[i], ptrMin, ptrMax);
            }
            catch (Exception ex) { MessageBox.Show(ex.Message); }
            return trDC;
        }

        #endregion

    }
}
