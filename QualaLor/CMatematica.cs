/*
 * Static helpers in one partial class for the program's voxel stacks, images and numeric work.
 * They cover stacking and inserting slices into CFantomaBIN, CFantomaRGB and CFantomaSGI volumes,
 * voxel-wise sums and products over lists of stacks, and RGB subtraction done through per-slice
 * CBitmap blends. They also cover clamped linear interpolation over points, sorted lists and
 * delimited text, frequency-domain filter transfer functions, parametric surfaces, distances,
 * rounding, Horner polynomial evaluation and calendar counts. The methods mostly call one another
 * rather than share data; the only shared mutable state is the public pair contaCiclosLog and
 * fatorLog, which InterpolacaoLog10 advances on every call, plus the RandomGenerator sources that
 * RandomSurface and ObtemUmNumeroPrimo draw from. Several volume and image methods report bad
 * input through a MessageBox and then return false, null or a partly built result instead of
 * throwing, so callers have to check what comes back.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Media.Media3D;
using MathNet.Numerics.Distributions;
using Point = System.Windows.Point;

namespace QualaLor
{
    //##############################################################################
    //###################################          #################################
    //###################################          #################################
    //##############################################################################
    public partial class CMatematica
    {
        #region Soma e subtração
        //################################################################################
        //========================================================================================
        #region Adição
        public static bool Adicao(int fatiaAtual, CFantomaBIN fanbinEntrada, CFantomaBIN fanbinSaida)
        {
            // Copies a whole input stack into the output starting at slice fatiaAtual. The fit
            // test counts slices only. For example, fatiaAtual 3 with a 4-slice input needs at
            // least 7 output slices, so a 6-slice output is refused before anything is written.
            if((fatiaAtual + fanbinEntrada.Fatias) > fanbinSaida.Fatias)
            {
                System.Windows.MessageBox.Show("Na posição indicada, a pilha de entrada não cabe dentro da de saída");
                return false;
            }

            // Output slices fatiaAtual up to fatiaAtual + input slices - 1 are filled, each from
            // input slice k - fatiaAtual. With fatiaAtual 2, input slice 0 lands in output slice
            // 2. Rows and columns run over the output's extent and are read at the same (i, j)
            // from the input, so the input is expected to have at least the output's rows and
            // columns.
            for(int k = fatiaAtual; k < fatiaAtual + fanbinEntrada.Fatias; k++)
                for(int i = 0; i < fanbinSaida.Linhas; i++)
                    for(int j = 0; j < fanbinSaida.Colunas; j++)
                        fanbinSaida[k, i, j] = fanbinEntrada[k - fatiaAtual, i, j];

            return true;
        }//Adicao
        //------------------------
        public static bool AdicaoFatia(CFantomaSGI fanAdicao, CFantomaSGI fanSaida)
        {
            // Offset that centres the smaller volume inside the frame on each axis. The
            // subtraction and halving happen in integer arithmetic before the cast, so an odd
            // difference rounds toward zero. A 10-column frame around a 7-column image gives 3 / 2
            // = 1.
            Point3D ptr3dMount;
            // The offset is computed before the size checks. A frame smaller than the image would
            // give a negative offset here, but the checks below return before it is ever used.
            ptr3dMount = new Point3D((double)((fanSaida.Colunas - fanAdicao.Colunas) / 2), (double)((fanSaida.Linhas - fanAdicao.Linhas) / 2), 
                                     (double)((fanSaida.Fatias - fanAdicao.Fatias) / 2));
            // The three checks run in the order columns, rows, slices, and only the first one that
            // fails is reported. Each failure returns false with the frame left untouched.
            if(fanSaida.Colunas < fanAdicao.Colunas)
            {
                MessageBox.Show("A largura da moldura não pode ser menor do que a da imagem a ser ajustada!!!");
                return false;
            }
            if(fanSaida.Linhas < fanAdicao.Linhas)
            {
                MessageBox.Show("A altura da moldura não pode ser menor do que a da imagem a ser ajustada!!!");
                return false;
            }
            if(fanSaida.Fatias < fanAdicao.Fatias)
            {
                MessageBox.Show("O nº de fatias da moldura não pode ser menor do que a da imagem a ser ajustada!!!");
                return false;
            }

            //=============
            int voxelEntrada, voxelSaida;
            byte valor;

            // Walks the smaller volume's full extent. Each voxel is read through its linear index
            // and written to the frame at the same position shifted by the centring offset. With
            // an offset of (X 1, Y 2, Z 3), input voxel (slice 0, row 0, column 0) lands at frame
            // slice 3, row 2, column 1.
            for(int k = 0; k < fanAdicao.Fatias; k++)
                for(int i = 0; i < fanAdicao.Linhas; i++)
                    for(int j = 0; j < fanAdicao.Colunas; j++)
                    {
                        voxelEntrada = fanAdicao.VoxelAtual(k, i, j);
                        valor = fanAdicao[voxelEntrada];

                        // The offset's Z goes with slices, Y with rows and X with columns. This
                        // matches the order in which the Point3D was built from Colunas, Linhas
                        // and Fatias above.
                        voxelSaida = fanSaida.VoxelAtual(k + (int)ptr3dMount.Z, i + (int)ptr3dMount.Y, j + (int)ptr3dMount.X);
                        fanSaida[voxelSaida] = valor;
                    }//for j 
            return true;
        }//AdicaoFatia
        //------------------------
        public static CFantomaBIN AdicaoAxial(CFantomaBIN fanbitParteSuperior, CFantomaBIN fanbitParteInferior)
        {
            // The output's slice count is the sum of both parts, while its rows and columns come
            // from the lower part. It is allocated before the dimension check, so on a mismatch
            // the catch shows the message and this new, uncopied stack is still returned.
            CFantomaBIN fanbinSaida = new CFantomaBIN(fanbitParteSuperior.Fatias + fanbitParteInferior.Fatias, fanbitParteInferior.Linhas,
                                                      fanbitParteInferior.Colunas);
            try
            {
                // Both parts must agree on rows and columns, so every slice of the concatenation
                // has the same shape.
                if((fanbitParteSuperior.Colunas != fanbitParteInferior.Colunas) || (fanbitParteSuperior.Linhas != fanbitParteInferior.Linhas))
                    throw new Exception("As partes devem ter o mesmo nº de linhas e de colunas da saída!!!");

                // Concatenates by linear voxel index: output voxels below the upper part's NVoxels
                // are read from the upper part, and the rest from the lower part shifted back by
                // that count. With an upper part of 100 voxels, output voxel 130 reads lower voxel
                // 30.
                for(int voxelSaida = 0; voxelSaida < fanbinSaida.NVoxels; voxelSaida++)
                {
                    if(voxelSaida < fanbitParteSuperior.NVoxels)
                        fanbinSaida[voxelSaida] = fanbitParteSuperior[voxelSaida];

                    else
                        fanbinSaida[voxelSaida] = fanbitParteInferior[voxelSaida - fanbitParteSuperior.NVoxels];
                }
            }
            catch(Exception x)
            {
                MessageBox.Show(x.Message);
            }

            return fanbinSaida;
        }//AdicaoAxial
        //------------------------
        public static bool Adicao(int fatiaAtual, CBitmap cbmpEntrada, CFantomaBIN fanbinEntrada, CFantomaBIN fanbinSaida)
        {
            // Inserts one bitmap as a new slice at fatiaAtual. The output must have exactly one
            // slice more than the input, and the bitmap's width and height must equal the input's
            // columns and rows.
            if(fanbinEntrada.Fatias + 1 != fanbinSaida.Fatias)
            {
                MessageBox.Show("A pilha de saída teve ter o nº de fatias de entrada + 1!!!");
                return false;
            }
            if(cbmpEntrada.Width != fanbinEntrada.Colunas)
            {
                MessageBox.Show("As partes devem ter o mesmo nº de colunas!!!");
                return false;
            }
            if(cbmpEntrada.Height != fanbinEntrada.Linhas)
            {
                MessageBox.Show("As partes devem ter o mesmo nº de linhas!!!");
                return false;
            }
            //--------------
            Size3D szi3dVoiPreEntrada = new Size3D(fanbinEntrada.Colunas, fanbinEntrada.Linhas, fatiaAtual);
            // The first cut covers input slices 0 to fatiaAtual - 1, because its origin is slice 0
            // and its depth is fatiaAtual. With fatiaAtual 3, a 5-slice input and a 6-slice
            // output, input slices 0–2 go to output 0–2, the bitmap goes to output slice 3, and
            // input slices 3–4 go to output 4–5.
            VolumeOfInterest voiPreEntrada = new VolumeOfInterest(new Point3D(0, 0, 0), szi3dVoiPreEntrada);
            CFantomaBIN fanPreEntrada = fanbinEntrada.CortaVolumeBIN(voiPreEntrada);
            // The cut stack is given the output's Nome before being copied in.
            fanPreEntrada.Nome = fanbinSaida.Nome;

            // The part before the insertion point is copied to the top of the output. A failure of
            // the slice-fit test inside Adicao stops the whole insertion.
            if(!Adicao(0, fanPreEntrada, fanbinSaida))
                return false;

            // Between the two stack copies, the bitmap's own Adicao is handed slice fatiaAtual,
            // which is the one output slice that neither copy writes.
            if(!cbmpEntrada.Adicao(fatiaAtual, fanbinSaida))
                return false;
            //------------------------
            Size3D szi3dVoiPosEntrada = new Size3D(fanbinEntrada.Colunas, fanbinEntrada.Linhas, fanbinEntrada.Fatias - fatiaAtual);
            // The second cut starts at input slice fatiaAtual and takes the remaining Fatias -
            // fatiaAtual slices. Placed at fatiaAtual + 1, it ends at slice Fatias, which is why
            // the output needs exactly one extra slice.
            VolumeOfInterest voiPosEntrada = new VolumeOfInterest(new Point3D(0, 0, fatiaAtual), szi3dVoiPosEntrada);
            CFantomaBIN fanPosEntrada = fanbinEntrada.CortaVolumeBIN(voiPosEntrada);
            fanPosEntrada.Nome = fanbinSaida.Nome;

            return Adicao(fatiaAtual + 1, fanPosEntrada, fanbinSaida);
        }//Adicao
        //-----------------------------
        public static bool Adicao(int fatiaAtual, CFantomaRGB fanrgbE, CFantomaRGB fanrgbS)
        {
            // RGB counterpart of the binary stack copy: the whole input goes into the output
            // starting at fatiaAtual, and the fit test counts slices only.
            if(fatiaAtual + fanrgbE.Fatias > fanrgbS.Fatias)
            {
                MessageBox.Show("Na posição indicada, a pilha de entrada não cabe dentro da de saída");
                return false;
            }

            // Output slice k is read from input slice k - fatiaAtual. Rows and columns run over
            // the output's extent, so the input must be at least that large in both.
            for(int k = fatiaAtual; k < fatiaAtual + fanrgbE.Fatias; k++)
                for(int i = 0; i < fanrgbS.Linhas; i++)
                    for(int j = 0; j < fanrgbS.Colunas; j++)
                        fanrgbS[k, i, j] = fanrgbE[k - fatiaAtual, i, j];

            return true;
        }//Adicao
        //------------------------
        public static bool Adicao(CFantomaRGB fanrgbParte1, CFantomaRGB fanrgbParte2, CFantomaRGB fanrgbS)
        {
            try
            {
                // A mismatch in slices, rows or columns throws into the catch below. The catch
                // shows the message and returns false.
                if((fanrgbParte1.Fatias + fanrgbParte2.Fatias != fanrgbS.Fatias) || (fanrgbParte1.Colunas != fanrgbParte2.Colunas) ||
                   (fanrgbParte1.Colunas != fanrgbS.Colunas) ||
                   (fanrgbParte1.Linhas != fanrgbParte2.Linhas) || (fanrgbParte1.Linhas != fanrgbS.Linhas))
                    throw new Exception("As partes devem ter o mesmo nº de linhas da saída!!!");

                // Same linear-index concatenation as AdicaoAxial, but it writes into a
                // caller-supplied stack and returns true or false. Because the size test runs
                // first, a mismatch returns false before any voxel is written.
                for(int voxelSaida = 0; voxelSaida < fanrgbS.NVoxels; voxelSaida++)
                {
                    if(voxelSaida < fanrgbParte1.NVoxels)
                        fanrgbS[voxelSaida] = fanrgbParte1[voxelSaida];

                    else
                        fanrgbS[voxelSaida] = fanrgbParte2[voxelSaida - fanrgbParte1.NVoxels];
                }
            }
            catch(Exception x)
            {
                MessageBox.Show(x.Message);
                return false;
            }

            return true;
        }//Adicao
        //------------------------
        public static bool Adicao(int fatiaAtual, CBitmap cbmpEntrada, CFantomaRGB fanrgbEntrada, CFantomaRGB fanrgbSaida)
        {
            // RGB version of the bitmap insertion. It keeps the same one-extra-slice and
            // bitmap-size rules, and cuts the input with CortaVolume instead of CortaVolumeBIN.
            if(fanrgbEntrada.Fatias + 1 != fanrgbSaida.Fatias)
            {
                MessageBox.Show("A pilha de saída teve ter o nº de fatias de entrada + 1!!!");
                return false;
            }
            if(cbmpEntrada.Width != fanrgbEntrada.Colunas)
            {
                MessageBox.Show("As partes devem ter o mesmo nº de colunas!!!");
                return false;
            }
            if(cbmpEntrada.Height != fanrgbEntrada.Linhas)
            {
                MessageBox.Show("As partes devem ter o mesmo nº de linhas!!!");
                return false;
            }
            //--------------
            Size3D szi3dVoiPreEntrada = new Size3D(fanrgbEntrada.Colunas, fanrgbEntrada.Linhas, fatiaAtual);
            // Pre-insertion cut: slices 0 to fatiaAtual - 1 of the input, copied to the top of the
            // output by the next Adicao call.
            VolumeOfInterest voiPreEntrada = new VolumeOfInterest(new Point3D(0, 0, 0), szi3dVoiPreEntrada);
            CFantomaRGB fanPreEntrada = fanrgbEntrada.CortaVolume(voiPreEntrada);
            fanPreEntrada.Nome = fanrgbSaida.Nome;

            if(!Adicao(0, fanPreEntrada, fanrgbSaida))
                return false;

            // The bitmap is handed slice fatiaAtual, the gap left between the copy above and the
            // copy that starts at fatiaAtual + 1 below.
            if(!cbmpEntrada.Adicao(fatiaAtual, fanrgbSaida))
                return false;
            //------------------------
            Size3D szi3dVoiPosEntrada = new Size3D(fanrgbEntrada.Colunas, fanrgbEntrada.Linhas, fanrgbEntrada.Fatias - fatiaAtual);
            // Post-insertion cut from input slice fatiaAtual onward, shifted down one slice in the
            // output so the inserted image is not overwritten.
            VolumeOfInterest voiPosEntrada = new VolumeOfInterest(new Point3D(0, 0, fatiaAtual), szi3dVoiPosEntrada);
            CFantomaRGB fanPosEntrada = fanrgbEntrada.CortaVolume(voiPosEntrada);
            fanPosEntrada.Nome = fanrgbSaida.Nome;

            return Adicao(fatiaAtual + 1, fanPosEntrada, fanrgbSaida);
        }//Adicao
        //------------------------
        public static bool Adicao(int fatiaAtualE, CFantomaSGI fanEntrada, int fatiaAtualS, CFantomaSGI fanSaida)
        {
            //fanSaida é maior
            int vetorEntrada, vetorSaida;
            // Copies a single plane from input slice fatiaAtualE to output slice fatiaAtualS. Both
            // stacks are addressed through their own VoxelAtual, so the slice numbers may differ.
            // Rows and columns run over the output's extent and are read at the same (i, j) from
            // the input. The method always returns true.
            for(int i = 0; i < fanSaida.Linhas; i++)
                for(int j = 0; j < fanSaida.Colunas; j++)
                {
                    vetorSaida = fanSaida.VoxelAtual(fatiaAtualS, i, j);
                    vetorEntrada = fanEntrada.VoxelAtual(fatiaAtualE, i, j);
                    fanSaida[vetorSaida] = fanEntrada[vetorEntrada];
                }//for j
            return true;
        }//Adicao
        //-------------------------
        /// <summary>
        /// Cria um vetor e associa o valor a posição "posicao0", 
        /// colocando os demais valores dado do vetor de entrada
        /// </summary>
        /// <param name="posicao0"></param>
        /// <param name="valor"></param>
        /// <param name="vtrEntrada"></param>
        /// <returns></returns>
        public static double[] AdicionaElementoEm(int posicao0, double valor, double[] vtrEntrada)
        {
            // Returns a new array one element longer, with valor at posicao0 and the other
            // elements kept in order. For example, [a, b, c] with posicao0 1 becomes [a, valor, b,
            // c], and posicao0 equal to the input length appends at the end. posicao0 must lie
            // between 0 and the input length, or an input index falls outside the array.
            double[] vtrSaida= new double[vtrEntrada.Length + 1];

            // Three cases for each output slot: the insertion slot, slots before it copied at the
            // same index, and slots after it read one index back.
            for(int voxelS = 0; voxelS < vtrSaida.Length; voxelS++)
            {
                if(voxelS == posicao0)
                    vtrSaida[voxelS] = valor;

                else if(voxelS < posicao0)
                    vtrSaida[voxelS] = vtrEntrada[voxelS];

                else
                    vtrSaida[voxelS] = vtrEntrada[voxelS - 1];
            }

            return vtrSaida;
        }//AdicionaElementoEm
        #endregion Adição
        #region Soma
        //========================================================================================
        /// <summary>
        ///Somatorio dos valores
        /// </summary>
        /// <returns></returns>
        public static int Soma(byte[] vtb)
        {
            // Starts the sum from the first element, so an empty array throws instead of returning
            // 0. Bytes are summed into an int, so [200, 100] gives 300 without wrapping.
            int soma = vtb[0];

            for(int nVoxel = 1; nVoxel < vtb.Length; nVoxel++)
                soma += vtb[nVoxel];

            return soma;
        }//Soma
        //------------------------
        public static int Soma(int[] vt)
        {
            // Same first-element start as the byte version. The int accumulator wraps silently on
            // overflow in the default unchecked context.
            int soma = vt[0];

            for(int iElemento = 1; iElemento < vt.Length; iElemento++)
                soma += vt[iElemento];

            return soma;
        }//Soma
        //------------------------
        public static double Soma(double[] vtr)
        {
            // Empty input throws on vtr[0]; otherwise this is the plain left-to-right floating
            // sum.
            double soma = vtr[0];

            for(int iElemento = 1; iElemento < vtr.Length; iElemento++)
                soma += vtr[iElemento];

            return soma;
        }//Soma
        //-----------------
        public static double SomaEntreInclusive(double valorMin, double valorMax, double[] vtr)
        {
            // Only values inside [valorMin, valorMax] are added, with both ends included. [1, 5,
            // 9] with limits 2 and 9 gives 14. An empty array or no value in range returns 0.
            double soma = 0;

            for(int i = 0; i < vtr.Length; i++)
                if((vtr[i] >= valorMin) && (vtr[i] <= valorMax))
                    soma += vtr[i];

            return soma;
        }//SomaEntreInclusive
        //------------------------
        /// <summary>
        /// Soma coluna
        /// </summary>
        /// <param name="bColunaX">True X e False Y</param>
        /// <returns></returns>
        public static double Soma(CPointCollection colecaoptr2d, bool bColunaX)
        {
            // Sums one coordinate of the collection: bColunaX true picks X, false picks Y, after
            // conversion to a double array.
            return Soma(colecaoptr2d.ToArray1DR(bColunaX));
        }//Soma
        //------------------------
        /// <summary>
        /// Soma coluna
        /// </summary>
        /// <param name="colunaIndexada0">0 X; 1 Y; 2 Z; 3 s</param>
        /// <returns></returns>
        public static double Soma(Point4D[] vtPtr4dEntrada, int colunaIndexada0)
        {
            // Sums one coordinate column of the 4D points, chosen by index 0 to 3, through
            // CConverteWPF.ToArray1DR.
            return Soma(CConverteWPF.ToArray1DR(vtPtr4dEntrada, colunaIndexada0));
        }//Soma
        //------------------------
        public static Point3D Soma(Point3D ptr3d1, Point3D ptr3d2)
        {
            // Component-wise sum of the two points, so the result is their vector sum.
            return new Point3D(ptr3d1.X + ptr3d2.X, ptr3d1.Y + ptr3d2.Y, ptr3d1.Z + ptr3d2.Z);
        }//Soma
        //------------------------
        /// <summary>
        /// Soma coluna
        /// </summary>
        /// <param name="bColunaX">True X e False Y</param>
        /// <returns></returns>
        public static int Soma(System.Drawing.Point[] vtpti2d, bool bColunaX)
        {
            // Integer column sum of drawing points, X or Y by bColunaX, through the int overload
            // of Soma.
            return Soma(CConverteWF.ToArray1DInt(vtpti2d, bColunaX));
        }//Soma
        //------------------------
        /// <summary>
        /// Vetor com a soma dos valores de uma função.
        /// </summary>
        /// <param name="vt">vtr</param>
        /// <param name="funcaoDD">função de R para R</param>
        /// <returns></returns>
        public static double Soma(double[] vt, DoubleFromDouble funcaoDD)
        {
            // Adds funcaoDD applied to each element. The first call seeds the total, so an empty
            // array throws. With the squaring function, [1, 2, 3] gives 14.
            double soma = funcaoDD(vt[0]);

            for(int voxel = 1; voxel < vt.Length; voxel++)
                soma = soma + funcaoDD(vt[voxel]);

            return soma;
        }//Soma
        //------------------------
        public static double Soma(double[,] mt)
        {
            // Unlike the 1D overloads, this starts from 0, so an empty matrix returns 0 instead of
            // throwing.
            double soma = 0d;

            for(int i = 0; i < mt.GetLength(0); i++)
                for(int j = 0; j < mt.GetLength(1); j++)
                    soma += mt[i, j];

            return soma;
        }//Soma
        //------------------------
        public static double Soma(double[,,] buf)
        {
            // Sums every element of the 3D buffer, slice by row by column, starting from 0.
            double soma = 0d;

            for(int k = 0; k < buf.GetLength(0); k++)
                for(int i = 0; i < buf.GetLength(1); i++)
                    for(int j = 0; j < buf.GetLength(2); j++)
                        soma += buf[k, i, j];

            return soma;
        }//Soma
        //-----------------
        /// <summary>
        /// Soma voxel a voxel das pilhas de entrada
        /// </summary>
        /// <returns></returns>
        public static CFantomaBIN Soma(List<CFantomaBIN> listCFantomaBinEntrada)
        {
            // Starts from Clone() of the first stack and folds in the others with CFantomaBIN's +=
            // operator. An empty list throws on index 0, and a single-element list returns just
            // the clone.
            CFantomaBIN fanbinSaida = listCFantomaBinEntrada[0].Clone();

            for(int iPilha = 1; iPilha <listCFantomaBinEntrada.Count; iPilha++) //+=
                fanbinSaida += listCFantomaBinEntrada[iPilha];
            
            return fanbinSaida;
        }//Soma
        //-----------------
        /// <summary>
        /// Soma voxel a voxel das pilhas de entrada
        /// </summary>
        /// <param name="percTrueAtual">percentual de true após as somas</param>
        /// <returns></returns>
        public static CFantomaBIN Soma(List<CFantomaBIN> listCFantomaBinEntrada, out double percTrueAtual)
        {
            // Runs the list sum, then reports the share of true voxels in the result through
            // Percentual(true).
            CFantomaBIN fanbinSaida = CMatematica.Soma(listCFantomaBinEntrada);

            percTrueAtual = fanbinSaida.Percentual(true);

            return fanbinSaida;
        }//Soma
        //-------------------------
        /// <summary>
        ///Somatorio da coluna
        /// </summary>
        /// <returns></returns>
        public static int SomaColuna(int kfatia, int jcoluna, CFantomaSGI fan)
        {
            // Sums one column down all rows of a fixed slice. SomaLinha and SomaFatia below fix a
            // different pair of indices and sum along the remaining axis.
            int soma = 0;

            for(int ilinha = 0; ilinha < fan.Linhas; ilinha++)
                soma += fan[kfatia, ilinha, jcoluna];

            return soma;
        }//Soma
        //-----------------
        /// <summary>
        ///Somatorio dos valores da linha
        /// </summary>
        /// <returns></returns>
        public static int SomaLinha(int kfatia, int ilinha, CFantomaSGI fan)
        {
            // Sums across all columns of one row in a fixed slice.
            int soma = 0;

            for(int jcoluna = 0; jcoluna < fan.Colunas; jcoluna++)
                soma += fan[kfatia, ilinha, jcoluna];

            return soma;
        }//Soma
        //-----------------
        /// <summary>
        ///Somatorio dos valores ao longo das fatias
        /// </summary>
        /// <returns></returns>
        public static int SomaFatia(int ilinha, int jcoluna, CFantomaSGI fan)
        {
            // Sums one (row, column) position through every slice of the stack.
            int soma = 0;

            for(int kfatia = 0; kfatia < fan.Fatias; kfatia++)
                soma += fan[kfatia, ilinha, jcoluna];

            return soma;
        }//Soma

        //------------------------
        public static double SomaQuadrados(double[] vtr)
        {
            // Sum of squares seeded from the first element, so an empty array throws. [1, 2, 3]
            // gives 1 + 4 + 9 = 14.
            double soma = vtr[0] * vtr[0];
            int N = vtr.Length;

            for(int i = 1; i < N; i++)
                soma += vtr[i] * vtr[i];

            return soma;
        }//SomaQuadrados
        //------------------------
        public static double SomaQuadradosDesviosQuadraticosDaMedia(double[] vtr)
        {
            double soma;
            int N = vtr.Length;
            // Squared deviations are taken from the mean that CEstatistica.Media returns. [1, 2,
            // 3] has mean 2 and gives 1 + 0 + 1 = 2.
            double media = CEstatistica.Media(vtr);
            soma = Math.Pow(vtr[0] - media,2);

            for(int i = 1; i < N; i++)
                soma = soma + Math.Pow(vtr[i] - media, 2);

            return soma;
        }//SomaQuadradosDesviosQuadraticosDaMedia
        #endregion Soma

        //------------
        public static double MultiplicaElementos(double[] vtrEntrada)
        {
            // Product of all elements, starting from 1, so an empty array returns 1.
            double acumProd = 1;
            int nElementos = vtrEntrada.Length;

            for(int i = 0; i < nElementos; i++)
            {
                // The first exact zero ends the loop with 0, skipping the remaining
                // multiplications. [2, 0, 5] stops at the second element.
                if(vtrEntrada[i] == 0)
                {
                    acumProd = 0;//==> algum elemento é ZERO !
                    break;
                }
                else
                    acumProd *= vtrEntrada[i];
            }
            return acumProd;
        }//MultiplicaElementos
        //------------
        public static double[] Multiplicacao(double fator, double[] vtrEntrada)
        {
            // Returns a new array with every element scaled by fator; the input array is not
            // written.
            double[] vtrSaida = new double[vtrEntrada.Length];

            for(int i = 0; i < vtrSaida.Length; i++)
                vtrSaida[i] = fator * vtrEntrada[i];

            return vtrSaida;
        }//Multiplicacao
        //------------------------
        public static CBitmap Multiplicacao(CBitmap cbmpEntrada1, CBitmap cbmpEntrada2)
        {
            // Multiplies two equal-size images element by element as matrices, then rescales the
            // product linearly so its minimum maps to gray 0 and its maximum to gray 255. The
            // output stays null if the sizes differ. If the product holds a single value, the
            // allocated but unpainted bitmap is returned.
            CBitmap cbmpSaida = null;

            try
            {
                // Width and height must both match. The check runs before allocation, which is why
                // a mismatch leaves the result null.
                if((cbmpEntrada1.Width != cbmpEntrada2.Width) || (cbmpEntrada1.Height != cbmpEntrada2.Height))
                    throw new ArgumentException("As imagens devem ter as mesmas dimensões!!!");

                cbmpSaida = new CBitmap(cbmpEntrada1.Size);

                MatrixR mtrImagemEntrada1 = cbmpEntrada1.ToMatrixR();
                MatrixR mtrImagemEntrada2 = cbmpEntrada2.ToMatrixR();
                MatrixR mtrProduto =
                    MatrixR.MultiplicacaoElementoAElemento(mtrImagemEntrada1, mtrImagemEntrada2);
                // X of this point is used as the low end of the product range and Y as the high
                // end, as the two interpolation anchors below show.
                Point ptr2dMinMax = CEstatistica.Ptr2dMinMax(mtrProduto);

                // A constant product would make the mapping divide by a zero range, so it is
                // refused here.
                if(ptr2dMinMax.X == ptr2dMinMax.Y)
                    throw new Exception("As imgens têm uma única cor!!!");

                int cor256;
                // Anchors of the gray mapping. With product minimum 10 and maximum 110, a product
                // of 60 maps to 127.5 and is truncated to gray 127.
                Point ptrIn = new Point(ptr2dMinMax.X, 0.0), ptrFin = new Point(ptr2dMinMax.Y, 255.0);
                for(int i = 0; i < cbmpSaida.Height; i++)
                    for(int j = 0; j < cbmpSaida.Width; j++)
                    {
                        cor256 = (int)CMatematica.InterpolacaoLinear(mtrProduto[i,j], ptrIn, ptrFin);
                        // The bitmap indexer takes column first and row second, while the matrix
                        // was read as row, column.
                        cbmpSaida[j, i] = System.Drawing.Color.FromArgb(cor256, cor256, cor256);
                    }//for j   
            }
            catch(Exception x)
            {
                // Any failure in the block only shows its message; the method still returns
                // whatever cbmpSaida holds at that point.
                System.Windows.MessageBox.Show(x.Message);
            }

            return cbmpSaida;
        }//Multiplicacao
        //------------------------
        /// <summary>
        /// Multiplica voxel a voxel das pilhas de entrada
        /// </summary>
        /// <returns></returns>
        public static CFantomaBIN Multiplicacao(List<CFantomaBIN> listCFantomaBinEntrada)
        {
            // Voxel-wise product of the stacks: it clones the first and applies CFantomaBIN's *=
            // with each of the others in list order. An empty list throws on index 0.
            CFantomaBIN fanbinSaida = listCFantomaBinEntrada[0].Clone();

            for(int iPilha = 1; iPilha < listCFantomaBinEntrada.Count; iPilha++) //*=
                fanbinSaida *= listCFantomaBinEntrada[iPilha];

            return fanbinSaida;
        }//Multiplicacao
         //-----------------
        /// <summary>
        /// Multiplica voxel a voxel das pilhas de entrada
        /// </summary>
        /// <param name="percTrueAtual">percentual de true após as multiplicacaos</param>
        /// <returns></returns>
        public static CFantomaBIN Multiplicacao(List<CFantomaBIN> listCFantomaBinEntrada, out double percTrueAtual)
        {
            // Runs the list product and then reports the share of true voxels in the result.
            CFantomaBIN fanbinSaida = CMatematica.Multiplicacao(listCFantomaBinEntrada);

            percTrueAtual = fanbinSaida.Percentual(true);

            return fanbinSaida;
        }//Multiplicacao
        //------------------------
        public static CBitmap SubtracaoRGB(CBitmap cbmpEntrada1, CBitmap cbmpEntrada2)
        {
            CBitmap cbmpSaida;

            // The pixel subtraction itself is done by ArithmeticBlend with the Subtração_1_2 mode
            // on the two underlying bitmaps; the result is wrapped in a new CBitmap.
            cbmpSaida = new CBitmap(ExtBitmap_ImageArithmetic.ArithmeticBlend(cbmpEntrada1.Bmp, cbmpEntrada2.Bmp,
                                                                          ColorCalculator.ColorCalculationType.Subtração_1_2));

            return cbmpSaida;
        }//SubtracaoRGB
        //------------------------
        /// <summary>
        /// Realiza a diferença entre duas pilhas
        /// </summary>
        /// <returns> cfanrgbMinuendo - cfanrgbSubtraendo</returns>
        public static CFantomaRGB SubtracaoRGB_RGB_RGB(CFantomaRGB fanrgbMinuendo, CFantomaRGB fanrgbSubtraendo)
        {
            // Works in two passes: each slice pair is turned into bitmaps and blended with the
            // Subtração_1_2 mode, then the blended bitmaps are copied back pixel by pixel into a
            // new stack of the minuend's size.
            CBitmap bmpMinuendoCorrente, bmpSubtraendoCorrente;
            // One blended bitmap per minuend slice. The subtrahend is read at the same slice
            // numbers, so it needs at least as many slices.
            CBitmap[] vtCbmpCorrenteSubtraido = new CBitmap[fanrgbMinuendo.Fatias];

            //def das pilhas de saída
            CFantomaRGB fanrgbSaida;
            //def de uma cor, canal a canal
            Color corSubtraida;

            //subtrai cada fatia do cfanrgbMinuendo pelo cfanrgbSubtraendo
            for(int k = 0; k < vtCbmpCorrenteSubtraido.Length; k++)
            {
                //seleciona as correspondentes fatias do cfanrgbMinuendo cfanrgbMinuendo e subtraendo
                bmpMinuendoCorrente = CBitmap.ToCBitmap(k, fanrgbMinuendo);
                bmpSubtraendoCorrente = CBitmap.ToCBitmap(k, fanrgbSubtraendo);

                // Each slice difference is made by ArithmeticBlend and kept until the whole stack
                // has been processed.
                vtCbmpCorrenteSubtraido[k] = new CBitmap(
                    ExtBitmap_ImageArithmetic.ArithmeticBlend(bmpMinuendoCorrente.Bmp, bmpSubtraendoCorrente.Bmp,
                                                              ColorCalculator.ColorCalculationType.Subtração_1_2));
            }//for k
            //+++++++++++++++++++
            //reconstroi a pilha de saída a partir de suas fatias da imagem de saída
            fanrgbSaida = new CFantomaRGB(fanrgbMinuendo.Size);

            // Rebuilds the stack from the stored slices. The bitmap indexer takes column, row, and
            // each color becomes an RgbColor voxel.
            for(int k = 0; k < fanrgbSaida.Fatias; k++)
                for(int i = 0; i < fanrgbSaida.Linhas; i++)
                    for(int j = 0; j < fanrgbSaida.Colunas; j++)
                    {
                        //seleciona uma cor do vetor, canal a canal
                        corSubtraida = vtCbmpCorrenteSubtraido[k][j, i];
                        //preenche a cor da pilha de saída, canal a canal
                        fanrgbSaida[k, i, j] = new RgbColor(corSubtraida);
                    }//for j

            return fanrgbSaida;
        }//SubtracaoRGB_RGB_RGB
        //------------------------
        /// <summary>
        /// Realiza a subtração imagem a imagem
        /// </summary>
        /// <returns> cfanrgbE - cbmpS </returns>
        public static CFantomaRGB SubtracaoRGB_RGB_BMP(CFantomaRGB fanrgbMinuendo, CBitmap bmpSubtraendo)
        {
            // Same two-pass scheme as SubtracaoRGB_RGB_RGB, but one bitmap is subtracted from
            // every slice of the stack.
            CBitmap bmpMinuendoCorrente;
            CBitmap[] vtCbmpCorrenteSubtraido = new CBitmap[fanrgbMinuendo.Fatias];

            //def das pilhas de saída
            CFantomaRGB fanrgbSaida;
            //def de uma cor, canal a canal
            Color corSubtraida;

            //subtrai cada fatia do cfanrgbMinuendo pelo cbmpS
            for(int k = 0; k < vtCbmpCorrenteSubtraido.Length; k++)
            {
                //seleciona as correspondentes fatias do cfanrgbMinuendo cfanrgbMinuendo
                bmpMinuendoCorrente = CBitmap.ToCBitmap(k, fanrgbMinuendo);

                // The same bmpSubtraendo is blended against each minuend slice in turn, so it must
                // match the slice size.
                vtCbmpCorrenteSubtraido[k] = new CBitmap(
                    ExtBitmap_ImageArithmetic.ArithmeticBlend(bmpMinuendoCorrente.Bmp, bmpSubtraendo.Bmp,
                                                              ColorCalculator.ColorCalculationType.Subtração_1_2));
            }//for k
            //+++++++++++++++++++
            //reconstroi a pilha de saída a partir de suas fatias da imagem de saída
            fanrgbSaida = new CFantomaRGB(fanrgbMinuendo.Size);

            // Copies each blended slice back into a new stack of the minuend's size, column/row
            // order as in the bitmap indexer.
            for(int k = 0; k < fanrgbSaida.Fatias; k++)
                for(int i = 0; i < fanrgbSaida.Linhas; i++)
                    for(int j = 0; j < fanrgbSaida.Colunas; j++)
                    {
                        //seleciona uma cor do vetor, canal a canal
                        corSubtraida = vtCbmpCorrenteSubtraido[k][j, i];
                        //preenche a cor da pilha de saída, canal a canal
                        fanrgbSaida[k, i, j] = new RgbColor(corSubtraida);
                    }//for j

            return fanrgbSaida;
        }//SubtracaoRGB_RGB_BMP
        //------------------------
        #endregion Soma e subtração

        //============================
        public static double AjustaAngulo_0_2Pi(double anguloRadiano)
        {
            // Brings an angle into the range 0 to 2π. Exactly 2π is left as it is, because only
            // larger values are reduced.
            double anguloAjustado = anguloRadiano;
            double _2Pi = 2 * Math.PI;

            // Large positive angles are reduced one turn at a time, so the loop count grows with
            // the angle's size.
            while(anguloAjustado > _2Pi)
                anguloAjustado -= _2Pi;

            // Negative values are reflected as 2π - |a| and repeated until non-negative. −π/2
            // becomes 3π/2; −5π/2 first gives −π/2 and then 3π/2.
            while(anguloAjustado < 0)
                anguloAjustado = _2Pi - Math.Abs(anguloAjustado);
            
            return anguloAjustado;
        }//AjustaAngulo_0_2Pi

        #region Interpolação Linear

        //=====================================================================
        public static double PosicaoAtual(double x,Point ptr2dXMinMax)
        {
            // Normalized position of x between the two bounds held in the point, with X as the
            // lower bound and Y as the upper.
            return CMatematica.InterpolacaoEntre0e1(x,ptr2dXMinMax.X,ptr2dXMinMax.Y);
        }//PosicaoAtual
        //------------------------------------------
        /// <summary>
        /// Interpolação de 0 a 1   
        /// </summary>
        /// <param name="x"> x </param>
        /// <param name="Xmin"></param>
        /// <param name="Xmax"></param>
        /// <returns></returns>
        public static double InterpolacaoEntre0e1(double x, double Xmin, double Xmax)
        {
            //-------------------------------------------
            return (Xmin == Xmax) ? Xmin : (x - Xmin)/(Xmax - Xmin);
        }//InterpolacaoEntre0e1
        //---------------------
        /// <summary>
        /// Interpolação de ponto em um segmento de reta
        /// </summary>
        /// <param name="x"></param>
        /// <param name="ptri"></param>
        /// <param name="ptrf"></param>
        /// <returns></returns>
        public static double InterpolacaoLinear(double x, Point ptri, Point ptrf)
        {
            // Linear interpolation along the segment from ptri to ptrf, then clamped to the y
            // range of the two points. For (0, 0) to (10, 100), x 4 gives 40 and x 15 gives 100
            // instead of 150. When both X values are equal, the result is ptrf.Y.
            double y;
            //============================
            y = (ptrf.X == ptri.X) ? ptrf.Y :
                     (CMatematica.InterpolacaoEntre0e1(x, ptri.X, ptrf.X) * (ptrf.Y - ptri.Y)) + ptri.Y;
            //+++++++++++++++
            double ymin = Math.Min(ptri.Y, ptrf.Y);
            double ymax = Math.Max(ptri.Y, ptrf.Y);

            //se y é menor que o menor y dados
            if(y < ymin)
                y = ymin;

            //se y é maior que o maior y dados
            if(y > ymax)
                y = ymax;
            //============================
            return y;
        }//InterpolacaoLinear
        //---------------------
        public static void  RotulosMinMax0(double valorEntre, double[] vtrEntrada, 
                                          out int rotuloMin0,out int rotuloMax0)
        {
            // Expects an ascending vector. The lower label is one before the first element greater
            // than valorEntrada; the upper label is one after the last element smaller than it.
            // For [1, 3, 5, 7] and 4 this gives 1 and 2, and for 3 it gives 1 and 1.
            rotuloMin0 = 0;
            rotuloMax0 = 0;
            //------
            for(int i = 0; i < vtrEntrada.Length; i++)
            {
                // If no element exceeds valorEntrada, rotuloMin0 stays 0. If the first element
                // already exceeds it, the label becomes −1, so callers that index with it need
                // valorEntrada ≥ vtrEntrada[0].
                if(vtrEntrada[i] > valorEntre)
                {
                    rotuloMin0 = i - 1;
                    break;
                }
            }//for i

            // Scans from the end. If no element is below valorEntrada, rotuloMax0 stays 0.
            for(int i = vtrEntrada.Length - 1; i >= 0; i--)
            {
                if(vtrEntrada[i] < valorEntre)
                {
                    rotuloMax0 = i + 1;
                    return;
                }
            }//for i
        }//RotulosMinMax0
        //---------------------
        public static void ValoresMinMax0(double valorEntre, double[] vtrEntrada,
                                                 out double valorMin, out double valorMax)
        {
            int rotuloMin0, rotuloMax0;

            // Converts the bracketing labels into the element values at those positions.
            RotulosMinMax0(valorEntre, vtrEntrada, out rotuloMin0, out rotuloMax0);

            valorMin = vtrEntrada[rotuloMin0];
            valorMax = vtrEntrada[rotuloMax0];
        }//ValoresMinMax0
        //---------------------
        public static void RotulosEValoresMinMax0(double valorEntre, double[] vtrEntrada, out int rotuloMin0, out int rotuloMax0,
                                                  out double valorMin, out double valorMax)
        {
            // Same lookup as ValoresMinMax0, but the labels are also returned to the caller.
            RotulosMinMax0(valorEntre, vtrEntrada, out rotuloMin0, out rotuloMax0);

            valorMin = vtrEntrada[rotuloMin0];
            valorMax = vtrEntrada[rotuloMax0];
        }//RotulosEValoresMinMax0
        //---------------------
        public static Point3D InterpolacaoLinear(Size3D szi3dCLFAtual, Point3D ptr3dXYZmin, 
                                                 Point3D ptr3dXYZVoxel, Size3D szi3dCLFEntrada)
        {
            // Maps a voxel coordinate to space on each axis as size × voxel + minimum. With
            // Colunas 2, voxel X 3 and minimum X 10, x is 16. szi3dCLFEntrada takes no part in the
            // result.
            double x = (double)szi3dCLFAtual.Colunas*ptr3dXYZVoxel.X + ptr3dXYZmin.X;
            double y = (double)szi3dCLFAtual.Linhas * ptr3dXYZVoxel.Y + ptr3dXYZmin.Y;
            double z = (double)szi3dCLFAtual.Fatias * ptr3dXYZVoxel.Z + ptr3dXYZmin.Z;

            return new Point3D(x, y, z);
        }//InterpolacaoLinear
        //---------------------
        public static double InterpolacaoLinear(double x, PointF ptri, PointF ptrf)
        {
            // Converts the drawing PointF endpoints to WPF points and uses the clamped
            // interpolation.
            return InterpolacaoLinear(x, CPointCollection.ToPointWPF(ptri), CPointCollection.ToPointWPF(ptrf));
        }//InterpolacaoLinear
        //---------------------
        /// <summary>
        /// Rotina de interpolação real, aceitando y = 0
        /// </summary>
        /// <param name="bRetornaX"></param>
        /// <param name="xOUy">valor de entrada para SIM obter X ou Y</param>
        /// <param name="ptri"></param>
        /// <param name="ptrf"></param>
        /// <returns></returns>
        public static double InterpolacaoLinear(bool bRetornaX, double xOUy, Point ptri, Point ptrf)
        {
            // With bRetornaX true, the endpoints' coordinates are swapped so the same clamped
            // routine solves for x from a known y. For (0, 0) to (10, 100), y 50 gives x 5.
            double valor ;
            //============================
            if(bRetornaX) //y é conhecido e ele procura X
            {
                //transfere as ordenadas e abcissas de ptri a ponto_I e ptrf a ponto_F para reaproveitar o código abaixo
                Point ponto_I = new Point(ptri.Y, ptri.X);
                Point ponto_F = new Point(ptrf.Y, ptrf.X);
                //busca X a partir de Y
                valor = InterpolacaoLinear(xOUy, ponto_I, ponto_F);
            }
            else
                valor = InterpolacaoLinear(xOUy, ptri, ptrf);
            //+++++++++++++++
            return valor;
        }//InterpolacaoLinear
        //---------------------
        /// <summary>
        ///  y = a0x + a1
        ///  Interpolação de y na função que passa pelos pontos pertencentes à curva de esclarecimento de um detector
        /// </summary>
        /// <param name="bChave">True se x = chave</param>
        /// <param name="x">chave ou valor</param>
        /// <returns>valor</returns>
        public static double InterpolacaoLinear(bool bChave, SortedList<double, double> sortedListChaveValor, double x)
        {
            // Finds the entries that bracket x and interpolates between them with clamping.
            // ptrCima ends as the last entry not above x and ptrBaixo as the first entry not below
            // x. Keys {1: 10, 3: 30} and x 2 give 20. An exact hit sets both to the same point and
            // returns its value.
            Point ptrCima = new Point(0.0, 0.0), ptrBaixo = new Point(0.0, 0.0);
            //define os pontos maior e menor do segmento de reta que contém x
            if(bChave)
                for(int i = 0; i < sortedListChaveValor.Count; i++)
                {
                    //ptr abcissa valor e ordenada chave -------
                    if(sortedListChaveValor.Keys[i] <= x)
                        ptrCima = new Point(sortedListChaveValor.Keys[i], sortedListChaveValor.Values[i]);
                    //
                    if(sortedListChaveValor.Keys[i] >= x)
                    {
                        // Stopping at the first entry at or above x keeps the bracket tight. If x
                        // is above every key, ptrBaixo stays at (0, 0).
                        ptrBaixo = new Point(sortedListChaveValor.Keys[i], sortedListChaveValor.Values[i]);
                        break;
                    }//if3
                }//for i
            else
                for(int i = 0; i < sortedListChaveValor.Count; i++)
                {
                    //ptr abcissa chave e  ordenada valor -------
                    if(sortedListChaveValor.Values[i] <= x)
                        ptrCima = new Point(sortedListChaveValor.Values[i], sortedListChaveValor.Keys[i]);
                    //
                    if(sortedListChaveValor.Values[i] >= x)
                    {
                        // With bChave false, the search runs over Values and the points are stored
                        // as (value, key), so the result is a key. The values must ascend for this
                        // bracket to be correct.
                        ptrBaixo = new Point(sortedListChaveValor.Values[i], sortedListChaveValor.Keys[i]);
                        break;
                    }//if3
                }//for i
            //+++++++
            double y = InterpolacaoLinear(x, ptrCima, ptrBaixo);
            // Result of the clamped interpolation between the bracketing points, so x outside the
            // table yields the nearer bracket's y.
            return y; ;
        }//InterpolacaoLinear
        //---------------------
        public static double InterpolacaoLinear(CListString listStr, char separador, double x, int xColuna0, int yColuna0)
        {
            // Treats each string as a delimited row and uses columns xColuna0 and yColuna0 as x
            // and y. The rows must ascend in x, because the scan stops at the first row whose x is
            // not below the target.
            double ValorX;
            double ValorY;
            Point ptrCima = new Point(), ptrBaixo = new Point();
            string[] strBuf;
            //============================
            for(int i = 0; i < listStr.Count; i++)
            {
                // Each row is split again on every pass. A row with fewer fields than the
                // requested column index throws.
                strBuf = listStr[i].Split(separador);
                ValorX = CConverteMistas.ToDouble(strBuf[xColuna0]);
                ValorY = CConverteMistas.ToDouble(strBuf[yColuna0]);

                //=============
                //define os pontos maior e menor  do segmento de reta que contém x
                //ptr de abcissa o valor do eixo x(keys)  e ordenda o valor do eixo y(Values) ----
                if(ValorX <= x)
                    ptrCima = new Point(ValorX, ValorY );
                //
                if(ValorX >= x)
                {
                    // The first row at or above x closes the bracket. If none exists, ptrBaixo
                    // keeps its default (0, 0).
                    ptrBaixo = new Point(ValorX, ValorY);
                    break;
                }//if3
             }//for i
            //+++++++
            return InterpolacaoLinear(x, ptrCima, ptrBaixo);
        }//InterpolacaoLinear
        //---------------------
        public static bool EElemntoDeSortedList(double valorTestado, SortedList<double, string> sortedListEntrada)
        {
            //Não há elementos em sortedListEntrada
            if(sortedListEntrada.Count == 0)
                return false;

            // Linear scan over the keys with exact == comparison, so for doubles a value that
            // differs only by rounding is not found.
            bool eElemento = false;
            for(int i = 0; i < sortedListEntrada.Count; i++)
                if(sortedListEntrada.Keys[i] == valorTestado)
                {
                    eElemento = true;
                    break;
                }
            return eElemento;
        }//EElemntoDeSortedList
        //---------------------
        public static bool EElemntoDeSortedList(byte idTestado, SortedList<byte, string> sortedListEntrada)
        {
            //Não há elementos em sortedListEntrada
            if(sortedListEntrada.Count == 0)
                return false;

            // Byte-key version of the same linear key scan; an empty list returns false.
            bool eElemento = false;
            for(int i = 0; i < sortedListEntrada.Count; i++)
                if(sortedListEntrada.Keys[i] == idTestado)
                {
                    eElemento = true;
                    break;
                }
            return eElemento;
        }//EElemntoDeSortedList
        //---------------------
        public static bool EElemntoDeList(double valorTestado, List<double> listDoubleEntrada)
        {
            //Não há elementos em listDoubleEntrada
            if(listDoubleEntrada.Count == 0)
                return false;

            // Exact-equality linear search of a double list; an empty list returns false.
            bool eElemento = false;
            for(int i = 0; i < listDoubleEntrada.Count; i++)
                if(listDoubleEntrada[i] == valorTestado)
                {
                    eElemento = true;
                    break;
                }
            return eElemento;
        }//EElemntoDeList
        //--------------------
        public static bool EElementoNulo(double[] vtrEntrada)
        {
            // True as soon as an element equals exactly 0; an empty array returns false.
            bool eNulo = false;

            for(int i = 0; i < vtrEntrada.Length; i++)
                if(vtrEntrada[i] == 0)
                {
                    eNulo = true;
                    break;
                }
            return eNulo;
        }//EElementoNulo
        //---------------------
        public static bool EElemntoDeList(int valorTestado, List<int> listIntEntrada)
        {
            //Não há elementos em listIntEntrada
            if(listIntEntrada.Count == 0)
                return false;

            // Linear search of an int list, stopping at the first match.
            bool eElemento = false;
            for(int i = 0; i < listIntEntrada.Count; i++)
                if(listIntEntrada[i] == valorTestado)
                {
                    eElemento = true;
                    break;
                }
            return eElemento;
        }//EElemntoDeList
        //---------------------
        public static bool EElemntoDeList(byte valorTestado, List<byte> listByteEntrada)
        {
            //Não há elementos em listByteEntrada
            if(listByteEntrada.Count == 0)
                return false;

            // Linear search of a byte list, stopping at the first match.
            bool eElemento = false;
            for(int i = 0; i < listByteEntrada.Count; i++)
                if(listByteEntrada[i] == valorTestado)
                {
                    eElemento = true;
                    break;
                }
            return eElemento;
        }//EElemntoDeList
        #endregion Interpolação Linear
        //=====================================================================
                
        #region Funções matemáticas

        //=====================================================================
        public static double FuncaoPrimeiroGrau(double coefAngular, double coefLinear, double x)
        {
            // Straight line a·x + b.
            return coefAngular * x + coefLinear;
        }//FuncaoPrimeiroGrau

        //-------------------------    
        public static double FuncaoPrimeiroGrau(Point ptrAB, double x)
        {
            // The point carries the slope in X and the intercept in Y.
            return ptrAB.X * x + ptrAB.Y;
        }//FuncaoPrimeiroGrau
        //-------------------------    
        public static double FuncaoPrimeiroGrau(PointF ptrAB, double x)
        {
            return ptrAB.X * x + ptrAB.Y;
        }//FuncaoPrimeiroGrau

        // == Logaritimica ==============
        public static double FuncaoAlnBx(double A, double B, double x)
        {
            // A·ln(B·x). Math.Log gives −∞ when B·x is 0 and NaN when it is negative.
            return A * Math.Log(B * x);
        }//FuncaoAlnBx
        //-------------------------    
       
        // == Logaritimica ==============
        public static double FuncaoAlnxMaisB(double A, double B, double x)
        {
            // A·ln(x) + B, under the same domain rule for x as above.
            return A * Math.Log(x) + B;
        }//FuncaoAlnxMaisB
        //-------------------------

        // == Exponencial ==============
        public static double FuncaoExponencial(double expoente, double coeficiente, double x)
        {
            // coeficiente · e^(expoente·x). The parameter order puts the exponent first.
            return coeficiente * Math.Exp(expoente * x);
        }//FuncaoExponencial
        //-------------------------

        // == Normal ==============
        public static double FuncaoNormal(double desvioQuadratico, double sigma)
        {
            // Unnormalized Gaussian exp(−d / (2σ²)) that takes the squared deviation directly and
            // equals 1 at d = 0. With d equal to σ², it gives e^−0.5 ≈ 0.607.
            return Math.Exp(-desvioQuadratico / (2 * Math.Pow(sigma, 2)));
        }//FuncaoNormal
        //-------------------------

        // == Potencial ==============
        public static double FuncaoPotencial(double expoente, double coeficiente, double x)
        {
            // coeficiente · x^expoente; Math.Pow gives NaN for a negative x with a fractional
            // exponent.
            return coeficiente * Math.Pow(x, expoente);
        }//FuncaoPotencial
        //-------------------------    
        public static double FuncaoSegundoGrau(double a, double b, double c, double x)
        {
            // Quadratic a·x² + b·x + c.
            return a * Math.Pow(x, 2) + b * x + c;
        }//FuncaoSegundoGrau
        //-------------------------

        // == Exponencial ==============
        public static double FuncaoExponencial(Point ptrAB, double x)
        {
            // The point holds the exponent in X and the coefficient in Y.
            return ptrAB.Y * Math.Exp(ptrAB.X * x);
        }//FuncaoExponencial
        //------------------------- 
           
        // == Exponencial ==============
        public static double FuncaoExponencial(PointF ptrAB, double x)
        {
            return ptrAB.Y * Math.Exp(ptrAB.X * x);
        }//FuncaoExponencial
        //-------------------------

        // == Potencial ==============
        public static double FuncaoPotencial(Point ptrAB, double x)
        {
            // Power law with the exponent in X and the coefficient in Y, matching the Point
            // exponential above.
            return ptrAB.Y * Math.Pow(x, ptrAB.X);
        }//FuncaoPotencial
        //------------------------- 
           
        // == Potencial ==============
        public static double FuncaoPotencial(PointF ptrAB, double x)
        {
            return ptrAB.Y * Math.Pow(x, ptrAB.X);
        }//FuncaoPotencial
        //-------------------------
                    
        public static double FuncaoCircunferenciaY(double x)
        {
            // Upper half of the unit circle; |x| > 1 gives NaN from Math.Sqrt.
            return Math.Sqrt(1 - x * x);
        }//FuncaoCircunferenciaY
        /// <summary>
        /// Squared distance from the origin, with no square root taken.
        /// </summary>
        public static double FuncaoRaioQuadrado(double x, double y)
        {
            return Math.Pow(x, 2) + Math.Pow(y, 2);
        }//FuncaoRaio
      
        /// <summary>
        /// Rectified sine. Both the angle and the phase are given in degrees and converted to
        /// radians before use.
        /// </summary>
        public static double FuncaoModuloSeno(double anguloGraus, double amplitude, double frequencia, double faseGraus)
        {
            return amplitude * Math.Abs(Math.Sin(frequencia * CConverteWF.ParaRadiano(anguloGraus) + 
                                                 CConverteWF.ParaRadiano(faseGraus)));
        }//FuncaoModuloSeno
        #endregion Funções matemáticas

        #region filtros no espaco das frequencias
        //============================
        public static float FuncaoFiltroPassaBaixaIdeal(float desvio, float raio)
        {
            float fator;

            // Ideal low-pass mask: 1 strictly inside the cutoff radius, 0 on it or beyond.
            if(desvio < raio)
                fator = 1;
            else
                fator = 0;

            return fator;
        }//FuncaoFiltroPassaBaixaIdeal
        //----------------
        public static float FuncaoFiltroPassaAltaIdeal(
            float coefAngular, float coefLinear, float desvio, float raio)
        {
            float valor;

            // Ideal high-pass mask: 1 strictly outside the radius. The 0/1 value then goes through
            // coefAngular·v + coefLinear; slope 1 and intercept 0 leave the plain mask.
            if(desvio > raio)
                valor = 1;
            else
                valor = 0;

            return (float)FuncaoPrimeiroGrau(coefAngular, coefLinear, valor);
        }//FuncaoFiltroPassaAltaIdeal
        //----------------
        /// <summary>
        /// Filtro passa-banda ideal
        /// </summary>
        /// <param name="desvio">distância do ponto (valor de cinza) ao centro do Plano de Fourier</param>
        /// <param name="raio">defasagem do centro do Plano</param>
        /// <returns></returns>
        public static float FuncaoFiltroPassaBandaIdeal(int larguraBanda,
            float coefAngular, float coefLinear, float desvio, float raio)
        {
            float valor;
            // Half the band width is found by integer division, so a width of 5 passes distances
            // from raio − 2 to raio + 2 inclusive.
            int metadeBanda = larguraBanda / 2;

            if((desvio >= raio - metadeBanda) && (desvio <= raio + metadeBanda))
                valor = 1;
            else
                valor = 0;

            return (float)FuncaoPrimeiroGrau(coefAngular, coefLinear, valor);
        }//FuncaoFiltroPassaBandaIdeal
        //----------------
        public static float FuncaoFiltroRejeitaBandaIdeal(int larguraBanda, float desvio, float raio)
        {
            float valor;
            int metadeBanda = larguraBanda / 2;

            // The reject band uses strict bounds while the pass band uses inclusive ones, so at
            // exactly raio ± half width both functions return 1.
            if((desvio > raio - metadeBanda) && (desvio < raio + metadeBanda))
                valor = 0;
            else
                valor = 1;

            return valor;
        }//FuncaoFiltroRejeitaBandaIdeal        
        //----------------
        public static float FuncaoFiltroPassaBaixaButterworth(float desvio, float raio, float ordem)
        {
            float fator;

            // Butterworth low-pass 1 / (1 + (D/D₀)^(2n)). At D = D₀ it is 0.5. With order 2 and D
            // = 2·D₀ it is 1/17 ≈ 0.059.
            fator = (float)(1 / (1 + Math.Pow(desvio / raio, 2 * ordem)));

            return fator;
        }//FuncaoFiltroPassaBaixaButterworth
        //----------------
        public static float FuncaoFiltroPassaAltaButterworth(
            float coefAngular, float coefLinear, float desvio, float raio, float ordem)
        {
            float fator;

            // Butterworth high-pass with the ratio inverted. At desvio 0 the float division gives
            // infinity and the factor comes out 0; the result is then mapped through the line.
            fator = (float)(1 / (1 + Math.Pow(raio / desvio, 2 * ordem)));

            return (float)FuncaoPrimeiroGrau(coefAngular, coefLinear, fator);
        }//FuncaoFiltroPassaAltaButterworth
        //----------------
        public static float FuncaoFiltroPassaBandaButterworth(int larguraBanda,
            float coefAngular, float coefLinear, float desvio, float raio, float ordem)
        {
            float fator, fatorB;
            double auxiliar;

            // Band-pass Butterworth term (D² − D₀²) / (D·W). At D = D₀ the term is 0 and the
            // factor is 1, before the linear mapping.
            auxiliar = DiferencaDeQuadrados(desvio, raio) / (desvio * larguraBanda);
            fatorB = (float)(1 / (1 + Math.Pow(auxiliar, 2 * ordem)));
            fator = (float)FuncaoPrimeiroGrau(coefAngular, coefLinear, fatorB);

            return fator;
        }//FuncaoFiltroPassaBandaButterworth
        //----------------
        public static float FuncaoFiltroRejeitaBandaButterworth(int larguraBanda,
            float desvio, float raio, float ordem)
        {
            float fatorB;
            double auxiliar;

            // Band-reject term D·W / (D² − D₀²). At D = D₀ the division gives infinity, so the
            // factor drops to 0 at the band centre.
            auxiliar = desvio * larguraBanda / DiferencaDeQuadrados(desvio, raio);
            auxiliar = Math.Pow(auxiliar, 2 * ordem);
            fatorB = (float)(1 / (1 + auxiliar));

            return fatorB;
        }//FuncaoFiltroRejeitaBandaButterworth
        //----------------
        public static float FuncaoFiltroPassaBaixaGaussiano(float desvioQuadratico, float sigma)
        {
            float valor;

            // Gaussian low-pass built on FuncaoNormal, so the squared distance is passed in, not
            // the distance itself.
            valor = (float)FuncaoNormal(desvioQuadratico, sigma);

            return valor;
        }//FuncaoFiltroPassaBaixaGaussiano
        //----------------
        public static float FuncaoFiltroPassaAltaGaussiano(
            float coefAngular, float coefLinear, float desvioQuadratico, float sigma)
        {
            float valor, valorB;
            double auxiliar;

            // High-pass as the complement 1 − Gaussian, then mapped through coefAngular·v +
            // coefLinear.
            auxiliar = FuncaoNormal(desvioQuadratico, sigma);
            valorB = (float)(1 - auxiliar);

            valor = (float)FuncaoPrimeiroGrau(coefAngular, coefLinear, valorB);

            return valor;
        }//FuncaoFiltroPassaAltaGaussiano
        //--------------------
        public static float FuncaoFiltroPassaBandaGaussiano(
            float coefAngular, float coefLinear, float desvioQuadratico, float sigma)
        {
            float valor, valorB;

            // Applies the same Gaussian as the low-pass and then the linear mapping.
            valorB = (float)FuncaoNormal(desvioQuadratico, sigma);
            valor = (float)FuncaoPrimeiroGrau(coefAngular, coefLinear, valorB);

            return valor;
        }//FuncaoFiltroPassaBandaGaussiano
        //--------------------
        public static float FuncaoFiltroRejeitaBandaGaussiano(
            float desvioQuadratico, float sigma)
        {
            float valor;
            // Reject form: the complement of the Gaussian with no linear mapping.
            float valorB = (float)FuncaoNormal(desvioQuadratico, sigma);

            valor = 1 - valorB;

            return valor;
        }//FuncaoFiltroRejeitaBandaGaussiano
        //--------------------
        public static float FuncaoFiltroHomomorficoGaussiano(
            float desvio, float raio, float gamaL, float gamaR, float c)
        {
            float valor;
            double valorB, valorC;

            // Homomorphic transfer (γR − γL)(1 − e^(−c·D²/D₀²)) + γL. It equals gamaL at the
            // centre and approaches gamaR far away. With γL 0.5, γR 2, c 1 and D = D₀, it gives
            // about 1.448.
            valorB = Math.Exp(-c * Math.Pow(desvio, 2) / Math.Pow(raio, 2));
            valorC = (gamaR - gamaL) * (1 - valorB) + gamaL;

            valor = (float)valorC;

            return valor;
        }//FuncaoFiltroHomomorficoGaussiano
        //----------------
        #endregion
        //============================

        #region Circuito RC
        //--------------------
        public static double Voltagem_CircuitoRC_Carga(double t, double expoente, double coeficiente)
        {
            // coeficiente·(1 − e^(expoente·t)). With a negative expoente, it rises from 0 at t = 0
            // toward coeficiente.
            return (coeficiente * (1 - Math.Exp(expoente * t)));
        }//Voltagem_CircuitoRC
        #endregion Circuito RC

        //==================================
        #region Estatística num dimensões

        //============================
        public static double FDPRayleigh(double escala, double x)
        {
            // Density of the Rayleigh distribution from MathNet.Numerics at x for the given scale.
            return Rayleigh.PDF(escala, x);
        }//FDPRayleigh
        //----------------
        public static double FDPChi(double grauDeLiberdade, double x)
        {
            // Chi density from MathNet.Numerics, with degrees of freedom first.
            return Chi.PDF(grauDeLiberdade, x);
        }//FDPChi
        //----------------
        public static double FDPChiQuadrado(double grauDeLiberdade, double x)
        {
            // Chi-squared density from MathNet.Numerics, with degrees of freedom first.
            return ChiSquared.PDF(grauDeLiberdade, x);
        }//FDPChiQuadrado

        #endregion Estatística num dimensões

        //==================================
        #region DesenhaGrafico 3D

        //============================
        public static Point3D Esfera(double u, double v, Point3D ptr3dCoeficientesXYZ)
        {
            // Ellipsoid point: u sweeps around the Y axis and v is the elevation. Each coordinate
            // is scaled by the matching component of the coefficients, and Y is the vertical axis.
            double x = ptr3dCoeficientesXYZ.X * Math.Cos(v) * Math.Cos(u);
            double y = ptr3dCoeficientesXYZ.Y * Math.Sin(v);
            double z = ptr3dCoeficientesXYZ.Z * Math.Cos(v) * Math.Sin(u);
            return new Point3D(x, y, z);
        }//Esfera
        //--------------
        public static Point3D Helicoide(double u, double v, Point3D ptr3dCoeficientesXYZ)
        {
            // Helicoid: the radius u turns with angle v while the height grows linearly with v.
            double x = ptr3dCoeficientesXYZ.X * u * Math.Cos(v);
            double y = ptr3dCoeficientesXYZ.Y * v;
            double z = ptr3dCoeficientesXYZ.Z * u * Math.Sin(v);
            return new Point3D(x, y, z);
        }//Helicoide
        //--------------
        public static Point3D Toro(double u, double v,  Point3D ptr3dCoeficientesXYZ)
        {
	        // Torus with a main radius fixed at 1. Coefficients X and Z scale the tube radius in
	        // the horizontal plane, and Y scales its height.
	        double x = (1+ptr3dCoeficientesXYZ.X*Math.Cos(v))*Math.Cos(u);
	        double y = ptr3dCoeficientesXYZ.Y*Math.Sin(v);
	        double z = (1+ptr3dCoeficientesXYZ.Z*Math.Cos(v))*Math.Sin(u);
            return new Point3D(x, y, z);
        }//Toro
        //--------------
        public static Point3D Hiperboloide(double u, double v, Point3D ptr3dCoeficientesXYZ)
        {
	        // One-sheet hyperboloid: cosh v widens the ring around the Y axis as |v| grows, while
	        // sinh v sets the height.
	        double x = ptr3dCoeficientesXYZ.X * Math.Cos(u) * Math.Cosh(v);
	        double y = ptr3dCoeficientesXYZ.Y * Math.Sinh(v);
	        double z = ptr3dCoeficientesXYZ.Z * Math.Sin(u) * Math.Cosh(v);
            return new Point3D(x, y, z);
        }//Hiperboloide
        //--------------
        public static Point3D Paraboloide(double u, double v,Point3D ptr3dCoeficientesXYZ)
        {
	        // The points satisfy y = b(x²/a² − z²/c²), which is a saddle-shaped surface with Y
	        // vertical.
	        double x = ptr3dCoeficientesXYZ.X * v * Math.Cosh(u);
	        double y = ptr3dCoeficientesXYZ.Y * v * v;
	        double z = ptr3dCoeficientesXYZ.Z * v * Math.Sinh(u);
            return new Point3D(x, y, z);
        }//Parabolide
        //--------------
        public static Point3D ConeEliptico(double u, double v,  Point3D ptr3dCoeficientesXYZ)
        {
	        // Elliptic cone: the ring radius and the height both grow linearly with v.
	        double x = ptr3dCoeficientesXYZ.X * v * Math.Cos(u);
	        double y = ptr3dCoeficientesXYZ.Y * v;
	        double z = ptr3dCoeficientesXYZ.Z * v * Math.Sin(u);
            return new Point3D(x, y, z);
        }//ConeEliptico
        //--------------
        public static Point3D CilindroEliptico(double u, double v,  Point3D ptr3dCoeficientesXYZ)
        {
	        // Elliptic cylinder around the Y axis; v only moves the point along the height.
	        double x = ptr3dCoeficientesXYZ.X*Math.Cos(u);
	        double y = ptr3dCoeficientesXYZ.Y*v;
	        double z = ptr3dCoeficientesXYZ.Z*Math.Sin(u);
            return new Point3D(x, y, z);
        }//CilindroEliptico
        //--------------
        public static Point3D CilindroParabolico(double u, double v,  Point3D ptr3dCoeficientesXYZ)
        {
            // The local names do not follow the axes: the returned point is (a·u², b·v, c·a·u).
            // This makes a parabolic profile extruded along the second coordinate.
            double x = ptr3dCoeficientesXYZ.X * u;
            double y = x * u;
	        double z = ptr3dCoeficientesXYZ.Y*v;
	        double w = ptr3dCoeficientesXYZ.Z*x;
            return new Point3D(y, z, w);
        }//CilindroParabolico
        //--------------
       //------------
       public static Point3D Sinc(double x, double z)
        {           
            // The small constant keeps r above zero, so the origin gives about 1 instead of 0/0.
            // Height is Y and depends only on the distance from the axis.
            double r = Math.Sqrt((x * x) + (z * z)) + 0.00001;
            double y1 = Math.Sin(r) / r;

            return new Point3D(x, y1, z);
        }//Sinc
        //------------
        public static Point3D Peaks(double x, double z)
        {
            // Height field over the X–Z plane built from Gaussian-weighted polynomial terms; Y
            // carries the value.
            double y1 = 3 * Math.Pow(1 - x, 2) * Math.Exp(-(x * x) - (z + 1) * (z + 1)) - 
                        10 * (0.2 * x - Math.Pow(x, 3) - Math.Pow(z, 5)) * Math.Exp(-x * x - z * z) -
                        0 * Math.Exp(-(x + 1) * (x + 1) - z * z);

            return new Point3D(x, y1, z);
        }//Peaks
        //------------
        public static Point3D RandomSurface(double x, double z)
        {
            double r = Math.Sqrt((x * x) + (z * z)) + 0.00001;
            // The same sinc surface plus noise in [0, 0.2) from the shared Random, so repeated
            // calls give different heights.
            double y1 = Math.Sin(r) / r + 0.2 * rand.NextDouble();

            return new Point3D(x, y1, z);
        }//RandomSurface
        //=============================
        private static readonly Random rand = RandomGenerator.randNativo;

        //---------------------
        private static List<string> NextCarpet(List<string> carpet)
        {
            // Each carpet row becomes three rows. The top and bottom rows repeat it three times;
            // the middle row puts a copy with every '2' turned to '1' between two unchanged
            // copies. ["2"] becomes ["222", "212", "222"].
            return carpet.Select(x => x + x + x)
                         .Concat(carpet.Select(x => x + x.Replace('2', '1') + x))
                         .Concat(carpet.Select(x => x + x + x)).ToList();
        }//NextCarpet
        //---------------------
        public static List<string> SierpinskiCarpet(int n)
        {
            // Applies NextCarpet n times starting from ["2"], giving 3ⁿ rows of 3ⁿ characters. n =
            // 0 returns the seed.
            return Enumerable.Range(1, n).Aggregate(new List<string> { "2" }, 
                                                   (carpet, _) => NextCarpet(carpet));
        }//SierpinskiCarpet
        #endregion DrawGrafico3D
        //====================

        #region relacionados a distancia pontos e medias
        //----------------
        public static Point3D BaricentroTriangulo(Point3D ptr3dVetice1, Point3D ptr3dVertice2, Point3D ptr3dVertice3)
        {
            // Centroid of the triangle as the mean of the three vertices on each axis.
            double xm = (ptr3dVetice1.X + ptr3dVertice2.X + ptr3dVertice3.X)/3.0;
            double ym = (ptr3dVetice1.Y + ptr3dVertice2.Y + ptr3dVertice3.Y) / 3.0;
            double zm = (ptr3dVetice1.Z + ptr3dVertice2.Z + ptr3dVertice3.Z) / 3.0;

            return new Point3D(xm, ym, zm);
        }//BaricentroTriangulo
        //----------------
        public static Point3D BaricentroTriangulo(Point3D[] vtptr3dVertices)
        {
            // Uses only the first three entries; a shorter array throws.
            return CMatematica.BaricentroTriangulo(vtptr3dVertices[0], vtptr3dVertices[1], vtptr3dVertices[2]);
        }//BaricentroTriangulo
        //------------------------
        /// <summary>
        /// ponto médio entre dois pontos
        /// </summary>
        /// <param name="ptr3d1"></param>
        /// <param name="ptr3d2"></param>
        /// <returns></returns>
        public static Point3D PontoMedio(Point3D ptr3d1, Point3D ptr3d2)
        {
            // Component-wise average of the two points.
            return new Point3D((ptr3d1.X + ptr3d2.X) / 2.0, (ptr3d1.Y + ptr3d2.Y) / 2.0, (ptr3d1.Z + ptr3d2.Z) / 2.0);
        }//PontoMedio
        //-----------
        public static double DiferencaDeQuadrados(double x, double y)
        {
            // x² − y², used by the Butterworth band filters above.
            return Math.Pow(x, 2) - Math.Pow(y, 2);
        }//DiferencaDeQuadrados
        //-------------------------
        public static float DesvioQuadratico2D(System.Drawing.Point pti2di, System.Drawing.Point pti2df)
        {
            // Squared distance between integer points, returned as float with no root taken.
            return (float)(Math.Pow((pti2df.X - pti2di.X), 2) + Math.Pow((pti2df.Y - pti2di.Y), 2));
        }//DesvioQuadratico2D
        //-------------------------
        public static double DesvioQuadratico2D2(Point ptr2di, Point ptr2df)
        {
            return Math.Pow((ptr2df.X - ptr2di.X), 2) + Math.Pow((ptr2df.Y - ptr2di.Y), 2);
        }//DesvioQuadratico2D2
        //-------------------------
        public static float Desvio2D(System.Drawing.Point pti2di, System.Drawing.Point pti2df)
        {
            // Euclidean distance as the root of the squared deviation.
            return (float)Math.Sqrt(DesvioQuadratico2D(pti2di, pti2df));
        }//Desvio2D

        //---------------------
        public static double RaioEsfera(Point3D ptr3dCentro, Point3D ptr3dSuperficie)
        {
            // Radius as the Euclidean distance from centre to surface point.
            return DistanciaEuclidiana(ptr3dCentro, ptr3dSuperficie);
        }//RaioEsfera
        /// <summary>
        /// Treats each color's R, G and B as 3D coordinates and measures the distance between them.
        /// </summary>
        public static double RaioEsfera(Color cor1, Color cor2)
        {
            return
                DistanciaEuclidiana(new Point3D(cor1.R, cor1.G, cor1.B), new Point3D(cor2.R, cor2.G, cor2.B));
        }//RaioEsfera
        public static double RaioEsfera(Color[] vtColorMinMedMax)
        {
            // The array is read as minimum, median and maximum colors at indices 0, 1 and 2.
            Color cor1= vtColorMinMedMax[0];
            Color cor2= vtColorMinMedMax[1];
            Color cor3= vtColorMinMedMax[2];

            //1:min, 2: Med, 3:Max
            Point3D ptrR1 = new Point3D(cor1.R, cor1.G, cor1.B);
            Point3D ptrR2 = new Point3D(cor2.R, cor2.G, cor2.B);
            Point3D ptrR3 = new Point3D(cor3.R, cor3.G, cor3.B);

            double raio12 = CMatematica.DistanciaEuclidiana(ptrR1, ptrR2);
            double raio32 = CMatematica.DistanciaEuclidiana(ptrR3, ptrR2);

            // The radius is the larger distance from the median to either extreme. Min (0, 0, 0),
            // median (10, 0, 0) and max (40, 0, 0) give 30.
            return (raio32 > raio12) ? raio32 : raio12;
        }//RaioEsfera
        //-------------------
        public static double RaioEsfera(int k, CFantomaRGB fanrgbVOI)
        {
            // Takes slice k as a bitmap, gets its minimum, median and maximum colors from
            // CoresMinMedMaxROI, and measures the radius around the median.
            CBitmap cbmpBuf = CBitmap.ToCBitmap(k, fanrgbVOI);
            Color[] vtColorMinMedMax;

            vtColorMinMedMax = cbmpBuf.CoresMinMedMaxROI();
            return CMatematica.RaioEsfera(vtColorMinMedMax);
        }//RaioEsfera
        //---------------------
        public static double DistanciaEntreDoisPontos(Point ptr2d1, Point ptr2d2)
        {
            // Plane Euclidean distance.
            return Math.Sqrt(Math.Pow(ptr2d1.X - ptr2d2.X, 2) + Math.Pow(ptr2d1.Y - ptr2d2.Y, 2));
        }//DistanciaEntreDoisPontos
        //-------------
        public static double DistanciaEuclidiana(Point3D ptr3d1, Point3D ptr3d2)
        {
            // 3D Euclidean distance. The difference order does not affect the result because each
            // term is squared.
            return Math.Sqrt(Math.Pow(ptr3d2.X - ptr3d1.X, 2.0) + Math.Pow(ptr3d2.Y - ptr3d1.Y, 2.0) 
                             + Math.Pow(ptr3d2.Z - ptr3d1.Z, 2.0));
        }//DistanciaEuclidiana
        //-------------
        public static double DistanciaEuclidiana(Size3D szi3d)
        {
            // Length of the box diagonal. Sizes 3, 4 and 12 give 13.
            return DistanciaEuclidiana(new Point3D(0, 0, 0), CPoint3DCollection.ToPoint3D(szi3d));
        }//DistanciaEuclidiana
        //-------------
        public static double DistanciaEuclidiana(Vector3D vtr3d1, Vector3D vtr3d2)
        {
            // Same distance for vectors, component by component.
            return Math.Sqrt(Math.Pow(vtr3d2.X - vtr3d1.X, 2.0) + Math.Pow(vtr3d2.Y - vtr3d1.Y, 2.0) + 
                             Math.Pow(vtr3d2.Z - vtr3d1.Z, 2.0));
        }//DistanciaEuclidiana
        //-------------
        public static double DistanciaEuclidiana(Color cor1, Color cor2)
        {
            // Color distance in RGB space, with each channel from 0 to 255.
            return DistanciaEuclidiana(new Point3D(cor1.R, cor1.G, cor1.B), new Point3D(cor2.R, cor2.G, cor2.B));
        }//DistanciaEuclidiana
        //-------------
        public static double Volume(Point3D ptr3di, Point3D ptr3df)
        {
            // Signed box volume. An axis with the end below the start makes it negative: (0, 0, 0)
            // to (2, −1, 3) gives −6.
            return (ptr3df.X - ptr3di.X)*(ptr3df.Y - ptr3di.Y)*(ptr3df.Z - ptr3di.Z);
        }//Volume

        /// <summary>
        /// Product of the volume's column, row and slice counts, which is its voxel count.
        /// </summary>
        public static double VolumeFisico(VolumeOfInterest paraEntrada)
        {
            return paraEntrada.Colunas * paraEntrada.Linhas * paraEntrada.Fatias;
        }//VolumeFisico
    
        /// <summary>
        /// Averages g over TamanhoAmostra draws from RandomGenerator.Ranu. A sample size of 0 gives
        /// 0/0, which is NaN.
        /// </summary>
        public static double IntegralMC1(int TamanhoAmostra, DoubleFromDouble g)
        {   //Geradores Quase Aleatórios clássicos
            double r;
            double soma = 0;

            for(int k = 0; k < TamanhoAmostra; k++)
            {
                r = RandomGenerator.Ranu();
                soma = soma + g(r);
            }//for k

            return soma/TamanhoAmostra;
        }//IntegralMC1
        //------
        public static double IntegralMC2(int TamanhoAmostra, DoubleFromTwoDoubles g)
        {  //Geradores Quase Aleatórios clássicos
            // Fraction of random (x, y) pairs for which g is at most 1. Paired with
            // FuncaoRaioQuadrado, it counts the points that fall inside the unit circle.
            double x, y;
            double soma = 0;

            for(int k = 0; k < TamanhoAmostra; k++)
            {
                x = RandomGenerator.Ranu();
                y = RandomGenerator.Ranu();
                if(g(x,y) <= 1.0)
                    soma++;
            }//for k

            return soma / TamanhoAmostra;
        }//IntegralMC2
        #endregion relacionados a distancia pontos e medias
        //=====================


        #region relacionados a arredondamentos

        //========================================
        /// <summary>
        /// Obtém o número de casas decimais de um número
        /// </summary>
        /// <param name="valorEntrada"></param>
        /// <returns></returns>
        public static int NumeroCasasDecimais(double valorEntrada)
        {
            // Counts the characters after the last occurrence of CStringMistas.cVirgula in the
            // culture-formatted number, and returns 0 when the character is absent.
            string valorStr = valorEntrada.ToString();
            string[] vetorStr = valorStr.Split(CStringMistas.cVirgula);
            int nElementos = vetorStr.Length;

            if(nElementos == 1)
                return 0;
            else
                return vetorStr[nElementos-1].Length;
        }//NumeroCasasDecimais
        //------------------
        /// <summary>
        /// Obtém expoente de um valor na base 10
        /// </summary>
        /// <param name="valorEntrada"></param>
        /// <returns></returns>
        public static int ExpoenteBase10(double valorEntrada)
        {
            // Formats with CStringMistas.strE and parses the text after the last
            // CStringMistas.ExponentChar as the exponent, so the result depends on that format
            // producing a single exponent part.
            string valorStr = valorEntrada.ToString(CStringMistas.strE);
            string[] vetorStrS = valorStr.Split(CStringMistas.ExponentChar);

            return int.Parse(vetorStrS[vetorStrS.Length - 1]);
        }//ExpoenteBase10
        //------------------
        /// <summary>
        /// Obtém mantissa de um valor na base 10
        /// </summary>
        /// <param name="valorEntrada"></param>
        /// <returns></returns>
        public static double MantissaBase10(double valorEntrada)
        {
            // The mantissa is the text before the first exponent separator, parsed with the
            // current culture.
            string valorStr = valorEntrada.ToString(CStringMistas.strE);
            string[] vetorStrS = valorStr.Split(CStringMistas.ExponentChar);

            return double.Parse(vetorStrS[0]);
        }//MantissaBase10
        //------------------
        /// <summary>
        /// Obtém expoente e mantissa de um valor na base 10
        /// </summary>
        /// <param name="valorEntrada"></param>
        /// <param name="mantissa"></param>
        /// <param name="expoente"></param>
        public static void MantissaExpoenteBase10(double valorEntrada, out double mantissa, out double expoente)
        {
            // Formats the value twice, once for each part.
            mantissa = MantissaBase10(valorEntrada);            
            expoente = ExpoenteBase10(valorEntrada);
        }//MantissaExpoenteBase10
        //---------------------
        /// <summary>
        /// Arredonda valor ao para menor ou igual múltiplo de N
        /// </summary>
        /// <param name="N">múltiplo de arredondamento</param>
        /// <param name="valorEntrada"></param>
        /// <returns></returns>
        public static double ArredondaMultiploNIgualOuMenor(double N, double valorEntrada)
        {
            //arredonda  para maior ou igual e depois obtém o menor ou igual
            double valorIgualOuMaior = CMatematica.ArredondaMultiploNIgualOuMaior(N, valorEntrada);
            
            // Steps back from the rounded-up multiple until it is not above the input. N 5 and
            // input 12 go 15 → 10; input 10 stays 10.
            while(valorIgualOuMaior > valorEntrada)
                valorIgualOuMaior -= N;

            return valorIgualOuMaior;
        }//ArredondaMultiploNIgualOuMenor
        //---------------------
        /// <summary>
        /// Arredonda valor ao para maior ou igual múltiplo de N
        /// </summary>
        /// <param name="N">múltiplo de arredondamento</param>
        /// <param name="valorEntrada"></param>
        /// <returns></returns>
        public static double ArredondaMultiploNIgualOuMaior(double N, double valorEntrada)
        {
            // Starts at N itself, not 0, and adds N until the value reaches the input. N 5 gives
            // 15 for 12, 10 for 10, and 5 for any input up to 5, including negatives. N is
            // expected to be positive, and fractional steps accumulate rounding error.
            double valorIgualOuMaior = N;

            while(valorIgualOuMaior < valorEntrada)
                valorIgualOuMaior += N;

            return valorIgualOuMaior;
        }//ArredondaMultiploNIgualOuMaior

        //---------------------
        public static double[] Round(double[] vtrEntrada, int nCasasDecimais)
        {
            // Returns a new array. Math.Round by default sends halves to the even neighbour, so
            // 2.5 at 0 places becomes 2.
            double[] vtrSaida= new double[vtrEntrada.Length];

            for(int voxelS = 0; voxelS < vtrSaida.Length; voxelS++)            
                vtrSaida[voxelS] = Math.Round(vtrEntrada[voxelS], nCasasDecimais);
            //------
            return vtrSaida;
        }//Round
        //---------------------
        /// <summary>
        /// arredonda o valorEntrada e multiplica pela potência de 10
        /// </summary>
        /// <param name="valorEntrada"></param>
        /// <param name="nCasasDecimais"></param>
        /// <returns></returns>
        public static int RoundMultiplicaToInt(double valorEntrada, int nCasasDecimais)
        {
            // Rounds first, then scales and casts. The cast truncates, so 0.29 at 2 places gives
            // 0.29 × 100 = 28.999… and returns 28.
            double valorArred = Math.Round(valorEntrada, nCasasDecimais);
            
            return (int)(Math.Pow(10, nCasasDecimais) * valorArred);
        }//RoundMultiplicaToInt

        //---------------------
        public static double ArredondaPot10IgualOuMenor(double valorEntrada)
        {
            // Zero has no exponent, so a small fixed value is returned instead.
            if(valorEntrada == 0)
                return 0.00001;
            
            int expoenteCorrente = CMatematica.ExpoenteBase10(valorEntrada);

            // Builds the text "1E<exponent>" and parses it. An exponent of 2 gives 100.
            return double.Parse("1E" + expoenteCorrente.ToString());
        }//ArredondaPot10IgualOuMenor
        //---------------------
        public static double ArredondaPot10IgualOuMaior(double valorEntrada)
        {
            int expoenteCorrente = CMatematica.ExpoenteBase10(valorEntrada);
            string valorStr = "1E" + expoenteCorrente.ToString();
            double valorBase10 = double.Parse(valorStr);

            // Keeps the power of ten if it already reaches the input, otherwise moves one decade
            // up. An exponent of 2 with input 345 gives 1000; input 100 stays 100.
            return (valorBase10 >= valorEntrada) ? valorBase10 : 10.0 * valorBase10;
        }//ArredondaPot10IgualOuMaior        
        #endregion relacionados a arredondamentos
        //-------------------
        
        #region relacionados a polinômios
        //=====================================
        /// <summary>
        /// Interpolação linear de x entre ptri e ptrf, sem limitar o resultado
        /// </summary>
        /// <param name="objx"></param>
        /// <param name="ptri"></param>
        /// <param name="ptrf"></param>
        /// <returns></returns>
        public static double InterpolacaoLinear(object objx, Point ptri, Point ptrf)
        {
            // Unlike the other InterpolacaoLinear overloads, this one does not clamp: (0, 0) to
            // (10, 100) at x 15 gives 150. x is converted from the object's text, and equal X
            // values show a message and return 0.
            double x = CConverteWF.GetValue<double>(objx.ToString());
            double y = 0;
            //============================
            try
            {
                if(ptrf.X == ptri.X)
                    throw new Exception("Divisão por zero: xi = xf");

                y = (x - ptri.X) * (ptrf.Y - ptri.Y) / (ptrf.X - ptri.X) + ptri.Y;
            }
            catch(Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            return y;
        }//InterpolacaoLinear
        //--------------
        public static int contaCiclosLog = 1;
        /// <summary>
        /// Together with contaCiclosLog, this holds the progress of the 1-2-…-9 decade sequence
        /// produced by InterpolacaoLog10. Both are shared static state that these methods do not
        /// reset between separate sequences.
        /// </summary>
        public static double fatorLog = 1d;
        //--------------
        public static double InterpolacaoLog10(double xminPot10)
        {
            // Rounds the base value to its nearest power of ten, so 0.8 counts as 10⁰.
            int log10 = (int)Math.Round(Math.Log10(xminPot10));
            
            //fator será multiplicado por 10 para voltar a ter a potência original
            if(CMatematica.contaCiclosLog == 10)
            {
                // After the ninth step, the counter restarts at 1 and the decade factor grows
                // tenfold, so base 1 produces 1, 2, …, 9, then 10, 20, …, 90, then 100, and so on.
                CMatematica.contaCiclosLog = 1;
                fatorLog *= 10;
            }
            double fator = CMatematica.fatorLog * Math.Pow(10,log10);
            
            // Returns the current step and then advances the counter, so every call moves the
            // shared sequence forward.
            return (CMatematica.contaCiclosLog++) * fator;
        }//InterpolacaoLog
        //-------------
        public static List<double> InterpolacaoLog10(double xminPot10, double xmaxPot10)
        {
            List<double> listdoublePasso = new List<double>();
            double passoCorrente;

            while(true)
            {
                // Keeps taking steps until one exceeds xmaxPot10. Each value passes through float
                // before being stored. With base 1 and max 50 the list is 1–9 and 10–50. The
                // rejected 60 leaves the counter so that a later sequence continues from 70.
                passoCorrente = (float)InterpolacaoLog10(xminPot10);
                if(passoCorrente > xmaxPot10)
                    break;

                listdoublePasso.Add(passoCorrente);
            }//while

            return listdoublePasso;
        }//InterpolacaoLog
        //----------
        /// <summary>
        /// Extrai os coeficientes do polinômio, do maior grau para o menor
        /// </summary>
        /// <param name="strColecaoDeCoeficientes"></param>
        /// <param name="cSeparador"></param>
        /// <returns></returns>
        public static double[] ObtemArray1DCoeficientes(string strColecaoDeCoeficientes, char cSeparador)
        {
            // Parses each separated field with double.Parse in the current culture, keeping the
            // input order; an unparsable field throws.
            string[] vtrStr = strColecaoDeCoeficientes.Split(cSeparador);
            double[] vtrCoeficientes = new double[vtrStr.Length];
            
            for(int i = 0; i < vtrCoeficientes.Length; i++)
                vtrCoeficientes[i] = double.Parse(vtrStr[i]);
            
            return vtrCoeficientes;
        }//ObtemArray1DCoeficientes
        //--------------------------
          /// <summary>
        /// Extrai os coeficientes do polinômio, do maior grau para o menor
        /// </summary>
        /// <param name="strColecaoDeCoeficientes"></param>
        /// <param name="cSeparador"></param>
        /// <returns></returns>
        public static VectorR ObtemVtrXuCoeficientes(string strColecaoDeCoeficientes, char cSeparador)
        {
            // Same parse, wrapped as a VectorR.
            return VectorR.ToVectorR(ObtemArray1DCoeficientes(strColecaoDeCoeficientes, cSeparador));
        }//ObtemVtrXuCoeficientes
        //--------------------------
        public static double CalculaPolinomio(double x, double[] vtrCoeficientes)
        {
            // Horner evaluation that treats the last coefficient as the highest power and index 0
            // as the constant term. [1, 2, 3] at x 2 goes 3 → 8 → 17, that is 3x² + 2x + 1. An
            // empty array throws.
            int iExpoente = vtrCoeficientes.Length - 1;
            double y = vtrCoeficientes[iExpoente];

            for(int i = iExpoente - 1; i >= 0; i--)
                y = y * x + vtrCoeficientes[i];

            return y;
        }//CalculaPolinomio
        //---------
        public static double CalculaPolinomio(double x, Point3D ptr3da0a1a2)
        {
            // X is the constant term, Y the linear term and Z the quadratic term under the index
            // order used by Horner above.
            double[] vtr = new double[3] { ptr3da0a1a2.X, ptr3da0a1a2.Y, ptr3da0a1a2.Z };

            return CalculaPolinomio(x, vtr);
        }//CalculaPolinomio
        //---------
        public static double CalculaPolinomio(double x, VectorR vtrXuCoeficientes)
        {
            // Converts the vector to an array and evaluates it the same way.
            return CalculaPolinomio(x, VectorR.ToArray1DR(vtrXuCoeficientes));
        }//CalculaPolinomio
        //--------
        public static double[] CalculaPolinomio(double[] vtrx, double[] vtrCoeficientes)
        {
            // Evaluates the polynomial for each x in turn, returning results in the input's order.
            double[] vtry = new double[vtrx.Length];

            //calcula polinômio para cada valor de x
            for(int i = 0; i < vtrx.Length; i++)
            {
                vtry[i] = CMatematica.CalculaPolinomio(vtrx[i], vtrCoeficientes);
            }//calcula polinômio para cada valor de x

            return vtry;
        }//CalculaPolinomio
        //------------------------------
        public static double[] CalculaPolinomio(double[] vtrx, VectorR vtrXuCoeficientes)
        {
            // Vector form of the coefficients converted once, then evaluated for every x.
            return CalculaPolinomio(vtrx, VectorR.ToArray1DR(vtrXuCoeficientes));
        }//CalculaPolinomio
        #endregion relacionados a polinômios
        //====================================

        //=======================================

        #region Relacionados a data

        //=====================================
        public static bool EAnoBissexto(int ano)
        {
            // Gregorian rule: divisible by 4 but not by 100, or divisible by 400. So 8 and 400 are
            // leap years and 100 is not.
            bool eBissexto = ((ano % 4) == 0) && ((ano % 100) != 0);
            
            return eBissexto ? eBissexto : (ano % 400) == 0;
        }//EAnoBissexto
        //-------------------------
        public static bool EAnoBissexto(double ano)
        {
            // The cast truncates any fraction of the year before testing.
            return CMatematica.EAnoBissexto((int)ano);
        }//EAnoBissexto
        //--------------------
        public static int NumDiasDoMes(int ano, int mes)
        {
            int numDias;

            // Months are 1-based. Any number other than 2, 4, 6, 9 and 11, including out-of-range
            // ones, gets 31 days.
            if((mes == 4) || (mes == 6) || (mes == 9) || (mes == 11))
                numDias = 30;
            else if(mes == 2)
            {
                if(EAnoBissexto(ano))
                    numDias = 29;
                else
                    numDias = 28;
            }
            else
                numDias = 31;

            return numDias;
        }//NumDiasDoMes
        //--------------------
        public static int NumDiasDoMes(double ano, double mes)
        {
            // Casts truncate both arguments before the lookup.
            return NumDiasDoMes((int)ano, (int)mes);
        }//NumDiasDoMes
        //--------------------
        public static int[] NumDiasMeses(int ano)
        {
            int numDias;
            int auxiliar;
            // Index i holds month i + 1, filled by the same rules as NumDiasDoMes.
            int[] vtrNumDiasMeses = new int[12];

            for(int i = 0; i < vtrNumDiasMeses.Length; i++)
            {
                auxiliar = i + 1;
                if((auxiliar == 4) || (auxiliar == 6) || (auxiliar == 9) || (auxiliar == 11))
                    numDias = 30;
                else if(auxiliar == 2)
                {
                    if(EAnoBissexto(ano))
                        numDias = 29;
                    else
                        numDias = 28;
                }
                else
                    numDias = 31;

                vtrNumDiasMeses[i] = numDias;
            }//i

            return vtrNumDiasMeses;
        }//NumDiasMeses
        //--------------------
        public static int NumDiasAcumAte(int ano, int mes)
        {
            // Adds the first mes months, so mes 2 in a common year gives 31 + 28 = 59 and mes 0
            // gives 0. A mes above 12 throws.
            int[] vtrNumDiasNosMeses = NumDiasMeses(ano);
            int numDiasAcum = 0;

            for(int i = 0; i < mes; i++)
                numDiasAcum += vtrNumDiasNosMeses[i];

            return numDiasAcum;
        }//NumDiasAcumAte
        //--------------------
        public static int NumDiasAcumAte(double ano, double mes)
        {
            // Truncates both values and then counts as above.
            return NumDiasAcumAte((int)ano, (int)mes);
        }//NumDiasAcumAte
        //--------------------
        public static int NumDiasDoAno(int ano)
        {
            // 366 in a leap year under the rule above, otherwise 365.
            return EAnoBissexto(ano) ? 366 : 365;
        }//NumDiasDoAno
        //--------------------
        public static int NumDiasDoAno(double ano)
        {
            // Truncates the year before counting.
            return NumDiasDoAno((int)ano);
        }//NumDiasDoAno
        #endregion Relacionados a data
        //=========================================

        //=========================================
        #region relativos a coleção de pontos sc,wf,wr
        //-----------------------
        public static int ObtemAbscissa(System.Drawing.Point pti2d)
        {
            return pti2d.X;
        }//ObtemAbscissa
        //-----------------------
        public static int ObtemOrdenada(System.Drawing.Point pti2d)
        {
            return pti2d.Y;
        }//ObtemOrdenada
        //-------------------
        /// <summary>
        /// W.F. colecao de pontos: se valorOrdenada for encontrado
        /// retorna o primeiro valor sequencial encontrado
        /// </summary>
        /// <param name="valorOrdenada"></param>
        /// <returns></returns>
        public static int ObtemAbscissa(System.Drawing.Point[] vtpti2d, int valorOrdenada)
        {
            // Returns X of the first point whose Y matches. No match also returns 0, which cannot
            // be told apart from a real abscissa of 0.
            int valorAbscissa=0;

            for(int i = 0; i < vtpti2d.Length; i++)
                if(vtpti2d[i].Y==valorOrdenada)
                {
                    valorAbscissa = vtpti2d[i].X;
                    break;
                }//for i

            return valorAbscissa;
        }//ObtemAbscissa
        //-------------------
        /// <summary>
        /// W.F. colecao de pontos: se valorAbscissa for encontrado
        /// retorna o primeiro valor sequencial encontrado
        /// </summary>
        /// <param name="valorAbscissa"></param>
        /// <returns></returns>
        public static int ObtemOrdenada(System.Drawing.Point[] vtpti2d, int valorAbscissa)
        {
            // First-match lookup of Y by X, with the same 0 default when nothing matches.
            int valorOrdenada = 0;

            for(int i = 0; i < vtpti2d.Length; i++)
                if(vtpti2d[i].X==valorAbscissa)
                {
                    valorOrdenada = vtpti2d[i].Y;
                    break;
                }//for i

            return valorOrdenada;
        }//ObtemOrdenada
        //---------------------
        public static int ObtemNumeroDigitos(int numEntrada)
        {
            // Digit count as ⌊log₁₀ n⌋ + 1, so 1000 gives 4. It expects a positive number.
            return (int)Math.Floor(Math.Log10(numEntrada) + 1);
        }//ObtemNumeroDigitos
        //---------------------
        public static bool EVetorComElementosIguais(byte[] vtbEntrada)
        {
            // Compares every element with the first. A single element is true, and an empty array
            // throws on index 0.
            bool eIgual = true;
            byte valorCorrente  = vtbEntrada[0];
            //todos os elementos iguais ao primeiro
            for(int i = 0; i < vtbEntrada.Length; i++)
                if(vtbEntrada[i] != valorCorrente)
                {
                    eIgual = false;
                    break;
                }
            return eIgual;
        }//EVetorComElementosIguais
        //-----------------
        public static bool EVetorComElementosIguais(bool[] vtboolEntrada)
        {
            // Same first-element comparison for booleans.
            bool eIgual = true;
            bool valorCorrente = vtboolEntrada[0];
            //todos os elementos iguais ao primeiro
            for(int i = 0; i < vtboolEntrada.Length; i++)
                if(vtboolEntrada[i] != valorCorrente)
                {
                    eIgual = false;
                    break;
                }
            return eIgual;
        }//EVetorComElementosIguais
        //----------------
        public static bool ENumeroPar(int valor)
        {
            // C#'s % keeps the dividend's sign, but −4 % 2 is still 0, so negative even numbers
            // are recognized.
            return (valor % 2) == 0;
        }//ENumeroPar
        //----------------
        public static bool ContemNumeroPar(Point3D ptr3dEntrada)
        {
            // Tests the product of the coordinates, so it is true when at least one whole-number
            // coordinate is even: (3, 5, 2) → 30 is even, (3, 5, 7) → 105 is not.
            return ((ptr3dEntrada.X * ptr3dEntrada.Y * ptr3dEntrada.Z) % 2) == 0;
        }//ContemNumeroPar
        //----------------
        public static bool EVetorComElementosIguais(int[] vtiEntrada)
        {
            // Converts to doubles and reuses the double comparison.
            return EVetorComElementosIguais(CConverteWF.ToArray1DR(vtiEntrada));
        }//EVetorComElementosIguais
        //----------------
        public static bool EVetorComElementosIguais(double[] vtrEntrada)
        {
            // Exact equality with the first element; an empty array throws.
            bool eIgual = true;
            double valorCorrente  = vtrEntrada[0];
            //todos os elementos iguais ao primeiro
            for(int i = 0; i < vtrEntrada.Length; i++)
                if(vtrEntrada[i] != valorCorrente)
                {
                    eIgual = false;
                    break;
                }
            return eIgual;
        }//EVetorComElementosIguais
        //------------------
        public static bool MatrizComElementosIguais(double[,] mtr2dEntrada)
        {
            // Flattens the matrix and applies the vector test.
            return EVetorComElementosIguais(CConverteWF.ToArray1DR(mtr2dEntrada));
        }//EVetorComElementosIguais
        //------------------
        public static bool Matriz3DComElementosIguais(double[,,] bufTemp)
        {
            // Flattens the 3D buffer and applies the vector test.
            return EVetorComElementosIguais(CConverteWF.ToArray1DR(bufTemp));
        }//EVetorComElementosIguais
        //-------------------
        public static bool Matriz3DComElementosIguais(byte[,,] bufTemp)
        {
            // Byte buffer version: flattens and compares every element with the first.
            return EVetorComElementosIguais(CConverteWF.ToArray1DByte(bufTemp));
        }//EVetorComElementosIguais
        //-------------------
        #endregion relativos a coleção de pontos sc,wf,wr
        //=========================================

        //===============================
        #region Caracteres e bytes

        //=============
        public static int ObtemUmNumeroPrimo()
        {
            // Draws random numbers in [0, int.MaxValue) until one passes IsPrimor. The trial
            // division runs up to n/2, so each large candidate can take many divisions.
            int valorMax = int.MaxValue;
            int N;

            do
            {
                N = RandomGenerator.randNativo.Next(0, valorMax);
            } while(!IsPrimor(N));

            return N;
        }//ObtemUmNumeroPrimo
        //---------------
        public static bool IsPrimor(int valor)
        {
            // Numbers below 2 are not prime.
            if(valor < 2)
                return false;

            // Tries every divisor from 2 to n/2. 9 fails at 3, while 2 and 3 skip the loop because
            // their limit is 1, and are reported prime.
            int limite = valor / 2;
            //testa os potenciais divisores
            for(int i = 2; i <= limite; i++)
                if((valor % i) == 0) //teve resto ZERO: não é primo
                    return false;

            return true;
        }//IsPrimor
        //---------------
        public static bool IsEven(int valor)
        {
            // Same parity test as ENumeroPar.
            return (valor % 2) == 0;
        }//IsEven
        //---------------
        /// <summary>
        /// double.TryParse(str, out double)
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static bool IsNumber(string str)
        {
            double d;

            // Parses with the current culture, so what counts as a number depends on its decimal
            // separator.
            return double.TryParse(str, out d);
        }//IsNumber
        //=============
        public static bool ContemValor(byte valor, byte[,,] mtb3d)
        {
            bool contem = false;
            // Flattens the buffer and searches linearly, stopping at the first match.
            byte[] vtBuf = CConverteWF.ToArray1DByte(mtb3d);
            int valorInt = valor;

            for(int i = 0; i < vtBuf.Length; i++)
                if(vtBuf[i] == valorInt)
                {
                    contem = true;
                    break;
                }//if

            return contem;
        }//ContemValor
        //--------------
        public static bool ContemChave(byte valor, SortedList<byte,int> sortedListByteInt)
        {
            // Linear scan of the sorted keys for an exact match.
            bool contem = false;
            int valorInt = valor;

            for(int i = 0; i < sortedListByteInt.Count; i++)
                if(sortedListByteInt.Keys[i] == valorInt)
                {
                    contem = true;
                    break;
                }//if

            return contem;
        }//ContemChave
        //-----------
        public static int ContaOcorrencias(byte valor, byte[,,] mtr3dEntrada)
        {
            // Counts every voxel equal to valor across all three dimensions.
            int cont = 0;

            for(int k = 0; k < mtr3dEntrada.GetLength(0); k++)
                for(int i = 0; i < mtr3dEntrada.GetLength(1); i++)
                    for(int j = 0; j < mtr3dEntrada.GetLength(2); j++)
                        if(mtr3dEntrada[k, i, j] == valor)
                            cont ++;
            return cont;
        }//ContaOcorrencias
        //--------

        //--------------
        #endregion Caracteres e bytes
        //===============================

        //===============================
        #region geral

        //--------
        /// <summary>
        ///  Obtém o valor da potencia de 10 mais próxima do valor
        /// </summary>
        /// <param name="xentrada"></param>
        /// <param name="bCrescendo"></param>
        /// <returns></returns>
        public static double Potencia10MaisProxima(double xentrada, bool bCrescendo)
        {
            // Finds a power of ten next to the input. bCrescendo picks the first power at or above
            // it, otherwise the first at or below it. Zero is returned unchanged, and a positive
            // input is expected.
            double x10 = xentrada;

            if(xentrada != 0)
            {
                // The "E1" format gives one decimal place of mantissa, so 345 becomes 3.5E+002 and
                // the exponent is read as 2.
                string str =xentrada.ToString("E1");
                str = (str.ToUpper());
                string[] vtStr = str.Split('E');
                int expoente = Convert.ToInt32(vtStr[1]);
                
                // The starting power comes from the rounded mantissa, which can already be a
                // decade high: 9.96 formats as 1.0E+001 and starts at 10.
                x10= Math.Pow(10, expoente);
            
                // Correction loops: with bCrescendo, 345 moves from 100 to 1000; without it, 9.96
                // moves from 10 down to 1.
                if(x10 != xentrada)
                {
                    //crescendo
                    if(bCrescendo)
                        while(x10 < xentrada)
                        {
                            expoente++;
                            x10 = Math.Pow(10,expoente);
                        }
                    else //decrecente
                        while(x10 > xentrada)
                        {
                            expoente--;
                            x10 = Math.Pow(10,expoente);
                        }
                }//if
            }//if
            return x10;
        }//Potencia10MaisProxima
        //-----------
        public static double AjustaMaximo(double valorMin, double intervaloPrincipal, double[] vtrValores)
        {
            // Steps up from valorMin by intervaloPrincipal until reaching the data maximum.
            // Minimum 0, interval 25 and maximum 60 give 75; an interval of 0 never stops.
            double valorMax = CEstatistica.Maximo(vtrValores);
            double valor = valorMin;
            //--------
            while(valor < valorMax)
                valor += intervaloPrincipal;

            return valor;
        }//AjustaMaximo
        //--------
        public static double[] NormalizaPorSoma(int[] vtiEntrada)
        {
            // Divides each count by the total so the results sum to 1. [1, 3] gives [0.25, 0.75].
            // A zero total gives NaN or infinity from double division.
            double soma = CMatematica.Soma(vtiEntrada);
            double[] vtrSaida= new double[vtiEntrada.Length];

            for(int i = 0; i < vtiEntrada.Length; i++)
                vtrSaida[i] = vtiEntrada[i]/soma;

            return vtrSaida;
        }//NormalizaPorSoma

        #endregion geral
        //===============================
 
        
        //=============================================
        //###############################
        //#####################################################
        //##############
    }//CMatematica
}//namespace QualaLor
