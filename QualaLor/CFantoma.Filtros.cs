using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Windows;
using System.Windows.Media.Media3D;
using System.Windows.Forms;
using System.Windows.Input;
using System.Management;
using MessageBox = System.Windows.MessageBox;
using Button = System.Windows.Controls.Button;
using DockStyle = System.Windows.Forms.DockStyle;
using Orientation = System.Windows.Controls.Orientation;
using Point = System.Windows.Point;
using TextBox = System.Windows.Controls.TextBox;
using C1.WPF.C1Chart;
using Xceed.Wpf.Toolkit;
using PdfSharp.Pdf;
using PdfSharp.Drawing;

namespace QualaLor
{
    public partial class CFantoma
    {
        #region Operações 

        #region Filtragem 3D e Mascaramento

        /// <summary>⇒⇒ Função que:
        /// ⇒⇒ Trabalha operações Fantomáticas das pilhas de mascaramento tridimensional;
        /// ⇒⇒ Permite gerar, com uma pilha de entrada e outra de mascaramento, uma pilha de saída cujos voxels da pilha 
        /// de entrada serão preservados de acordo com os id's, (somente com valores 0 e 255), correspondentes na pilha 
        /// de mascaramento;
        /// ⇒⇒ Permite gerar as seguintes operações de mascaramento tridimensional:
        ///    ⇒⇒ C.ToString(EnumOperacaoMascara3D.Mascara3D_Apaga): apaga os voxels da pilha de entrada que possuam id = 0 
        /// na pilha de mascaramento;
        ///    ⇒⇒ C.ToString(EnumOperacaoMascara3D.Mascara3D_Contorno): encontra o contorno de todos os voxels da pilha 
        /// de entrada que possuam id = 255 na pilha de mascaramento.</summary>
        /// <param name="crb">Dicionário definidor da operação a ser realizada (C.ToString(EnumOperacaoMascara3D)).</param>
        /// <param name="fanEntrada">Pilha de entrada do processamento digital de imagens (PDI) MRI/SGI.</param>
        /// <param name="fanMascara">Fantoma gerado, podendo ser esse o resultado de qualquer algoritmo de segmentão.</param>
        /// <returns>Pilha de saída de PDI.</returns>
        public static CFantoma OperacaoMascara3D_CrbStr(ColecaoRadioButton crb, CFantoma fanEntrada, CFantoma fanMascara)
        {
            // The radio button legend is the key looked up in CPID.sortedOperacaoMascara3D to pick
            // the masking operation.
            String strIdDictionary = crb.strLegendaRadioButton;

            // Both operations below walk the input and the mask with the same linear index, so the
            // two stacks must hold the same number of voxels.
            if (fanEntrada.NVoxels != fanMascara.NVoxels) throw new Exception("As duas Pilhas Devem Ter as Mesmas Dimensões!");

            // Only this one voxel is checked against 255. Voxels with id 0 are skipped by scanning
            // forward until a nonzero one turns up, so a mask whose first voxel is 0 is
            // still accepted when its other voxels are 255.
            byte idMascara = fanMascara[0];

            for (uint i = 1; idMascara == 0 && i < fanMascara.NVoxels; i++) idMascara = fanMascara[i];

            if (idMascara != 255) throw new Exception("A Máscara Deve Conter Apenas id = 255!");

            CPID package = new CPID();
            fdToSgi_2Sgi delegateMascara3D = null;

            #region Obtenção dos dados dos elementos 

            // This is a linear search over the sorted keys, comparing each with the legend text;
            // the first equal key selects the delegate.
            for (int i = 0; i < package.sortedOperacaoMascara3D.Count; i++)
            {
                if (strIdDictionary.Equals(package.sortedOperacaoMascara3D.Keys[i])) 
                { 
                    delegateMascara3D = package.sortedOperacaoMascara3D.Values[i]; 
                    break; 
                }
            }

            #endregion Obtenção dos dados dos elementos 

            // The chosen operation gets the input and the mask in that order.
            return delegateMascara3D(fanEntrada, fanMascara);
        }

        /// <summary>⇒⇒ Função que: 
        /// ⇒⇒ Permite apagar os voxels da pilha de entrada que possuam id = 0 na pilha de mascaramento.</summary>
        /// <param name="fanEntrada">Pilha de entrada do processamento digital de imagens (PDI) MRI/SGI.</param>
        /// <param name="fanMascara">Fantoma gerado, podendo ser esse o resultado de qualquer algoritmo de segmentão.</param>
        /// <returns>Pilha de saída de PDI.</returns>
        public static CFantoma Mascara3D_Apaga(CFantoma fanEntrada, CFantoma fanMascara)
        {
            //C.ToString(EnumOperacaoMascara3D.Mascara3D_Apaga)

            CFantoma fan = new CFantoma(fanEntrada.Size);

            // Where the mask is 0 the output takes the mask value, which is 0; everywhere else the
            // input voxel is kept unchanged.
            for (uint i = 0; i < fan.NVoxels; i++) fan[i] = fanMascara[i] == 0 ? fanMascara[i] : fanEntrada[i];

            return fan;
        }
        
        /// <summary>⇒⇒ Função que:
        /// ⇒⇒ Permite determinar o contorno de todos os voxels da pilha de entrada que possuam id = 255 na pilha de mascaramento.</summary>
        /// <param name="fanEntrada">Pilha de entrada do processamento digital de imagens (PDI) MRI/SGI.</param>
        /// <param name="fanMascara">Fantoma gerado, podendo ser esse o resultado de qualquer algoritmo de segmentão.</param>
        /// <returns>Pilha de saída de PDI.</returns>
        public static CFantoma Mascara3D_Contorno(CFantoma fanEntrada, CFantoma fanMascara)
        {
            //C.ToString(EnumOperacaoMascara3D.Mascara3D_Contorno)

            CFantoma fan = new CFantoma(fanEntrada);
            // This is reset for each candidate voxel; it is never carried between voxels.
            int totalIndiceFg = 0;

            for (uint i = 0; i < fan.NVoxels; i++)
            {
                // Only voxels that are inside the mask (nonzero) but black in the input are
                // candidates for the contour. All other voxels keep their value from the copy of
                // the input.
                if (fanMascara[i] != 0 && fanEntrada[i] == 0)
                {
                    // The count is taken on the mask stack at this voxel's line, column and slice.
                    // A candidate becomes contour only when the count is nonzero.
                    totalIndiceFg = ContaVizinhos27(0, (int)fanMascara.LinhaAtual(i), (int)fanMascara.ColunaAtual(i), (int)fanMascara.FatiaAtual(i), fanMascara);
                        //de acordo com a Epígrafe, determinando que a imagem da máscara tem que ser identificada pelo valor 255
                    
                    if (totalIndiceFg != 0) fan[i] = fanMascara[i];
                }
            }

            // The result is a copy of the input with the contour voxels set to the mask value,
            // 255.
            return fan;
        }

        #endregion Mascaramento

        #region Processos de Realce de Bordas

        /// <summary>⇒⇒ Função de processo de realce de bordas por laplaciano 3x3 que:
        /// ⇒⇒ Recebe uma imagem CFantoma de entrada e um objeto Planilha de entrada;
        /// ⇒⇒ Realiza a convolução simples entre a planilha e cada imagem da pilha encaixotada, com utilização do processo de 
        /// realce de bordas por laplaciano 3x3;
        /// ⇒⇒ Retorna uma imagem CFantoma resultante dessa convolução;
        /// ⇒⇒ Informações complementares:
        /// buf - matriz 3x3 obtida a partir da planilha de entrada;
        /// entrada - matriz 3x3 de suporte cuja função é organizar os valores da pilha de entrada que suportarão a convolução 
        /// simples 3x3 entre a planilha/matriz de entrada e cada voxel da pilha de saída.</summary>
        /// <param name="plh">Planilha de saída do filtro H obtida através da classe Planilha (C#).</param>
        /// <param name="fanEntrada">Um fantoma (SGI) de entrada.</param>
        /// <returns>CFantoma resultante do filtro de realce de bordas 2D por laplaciano 3x3.</returns>
        public static CFantoma Laplaciano3x3(Planilha plh, CFantoma fanEntrada)
        {
            ArrayList listaFiltro = plh.listaSaida;
            // The loops below read fanSaida from index 1 to size - 2 and write the output at index
            // - 1. Each output voxel therefore comes from the 3x3 window centred one step further
            // in, in line and column.
            CFantoma fanSaida = new CFantoma(fanEntrada, 1, 1, 1, 1, 1, 1);

            // buf is the 3x3 kernel from the sheet; entrada is refilled for every voxel and holds
            // the matching 3x3 neighbourhood.
            double[,] buf = CConverte.ToArray2DR(listaFiltro);
            int iS, ci, cs;
            int jS, cie, css;
            double[,] entrada = new double[3, 3];

            // The output array has the unpadded size of the input, not the size of fanSaida.
            double[,,] fanOut = new double[(int)fanEntrada.Fatias, (int)fanEntrada.Linhas, (int)fanEntrada.Colunas];

            // The slice index also starts at 1 and is written as k - 1. Each 2D window is taken
            // only from slice k, never from the slices next to it.
            for (int k = 1; k < fanSaida.Fatias - 1; k++)
            {
                for (int i = 1; i < fanSaida.Linhas - 1; i++)
                {
                    ci = i - 1;
                    cs = i + 1;

                    for (int j = 1; j < fanSaida.Colunas - 1; j++)
                    {
                        cie = j - 1;
                        css = j + 1;

                        // entrada[0,0] is the top-left neighbour (line i - 1, column j - 1), which
                        // lines up with buf[0,0].
                        for (iS = ci; iS <= cs; iS++) for (jS = cie; jS <= css; jS++) entrada[iS - ci, jS - cie] = fanSaida[k, iS, jS];

                        // The convolution result is limited to [0, 255] and cast to byte before it
                        // is stored in the double array, so its fractional part is dropped.
                        fanOut[k - 1, ci, cie] = (byte)Math.Max(0, Math.Min(255, CEstatistica.Convolucao(buf, entrada)));
                    }
                }
            }

            // ToCFantoma turns the double array back into a stack.
            return ToCFantoma(fanOut);
        }

        /// <summary>⇒⇒ Função de processo de realce de bordas por laplaciano 3x3x3 que:
        /// ⇒⇒ Recebe um fantoma SGI de entrada e uma planilha de entrada na dimensão tridimensional 3x3x3;
        /// ⇒⇒ Repassa a lista de saída da planilha para a função Laplaciano3x3x3(ArrayList, CFantoma).</summary>
        /// <param name="plh">Planilha de saída do filtro H obtida através da classe Planilha (C#).</param>
        /// <param name="fanEntrada">Pilha de entrada de PDI.</param>
        /// <returns>CFantoma resultante do filtro de realce de bordas 3D por laplaciano 3x3x3.</returns>
        public static CFantoma Laplaciano3x3x3(Planilha plh, CFantoma fanEntrada)
        { return Laplaciano3x3x3(plh.listaSaida, fanEntrada); }

        /// <summary>⇒⇒ Função de processo de realce de bordas por laplaciano 3x3x3 que:
        /// ⇒⇒ Recebe um fantoma SGI de entrada e uma lista de entrada na dimensão tridimensional 3x3x3;
        /// ⇒⇒ Realiza a convolução simples entre as máscaras obtidas da lista de entrada e a janela móvel 3x3x3 que percorre 
        /// a pilha encaixotada;
        /// ⇒⇒ Retorna um CFantoma de saída do algoritmo laplaciano 3x3x3.
        /// ⇒⇒ Informações complementares:
        /// mxLaplacianoM3Dx, mxLaplacianoM3Dy e mxLaplacianoM3Dz - máscaras 3x3x3 (double), uma por eixo, obtidas através da 
        /// função Matriz_RENVOTRA.bufrLaplacianoXYZ_123(); cada voxel de saída é a soma dos valores absolutos das três convoluções 
        /// dessas máscaras com as 27 amostragens da janela móvel.</summary>
        /// <param name="listaEntrada">Lista de entrada de um processo de CFantoma.</param>
        /// <param name="fanEntrada">Pilha de entrada de PDI.</param>
        /// <returns>CFantoma resultante do filtro de realce de bordas 3D por laplaciano 3x3x3.</returns>
        public static CFantoma Laplaciano3x3x3(ArrayList listaEntrada, CFantoma fanEntrada)
        {
            #region Declarações Locais e Inicializações 

            // As in Laplaciano3x3, fanSaida is read from index 1 to size - 2 on every axis, and
            // output index = window centre - 1.
            CFantoma fanSaida = new CFantoma(fanEntrada, 1, 1, 1, 1, 1, 1);
            double[,,] fanOut = new double[(int)fanEntrada.Fatias, (int)fanEntrada.Linhas, (int)fanEntrada.Colunas];
            double[,,] entrada = new double[3, 3, 3];
            // The sheet list is read as 3 rows of 9 values each and reshaped into one 3x3x3
            // kernel. From it, one mask per axis is derived: 1 = x, 2 = y, 3 = z.
            double[,,] mx3xyzFiltro = CPID.ConverteArrayList3x9_Array3D_3x3x3(listaEntrada);
            double[,,] mxLaplacianoM3Dx = Matriz_RENVOTRA.bufrLaplacianoXYZ_123(mx3xyzFiltro, 1);
            double[,,] mxLaplacianoM3Dy = Matriz_RENVOTRA.bufrLaplacianoXYZ_123(mx3xyzFiltro, 2);
            double[,,] mxLaplacianoM3Dz = Matriz_RENVOTRA.bufrLaplacianoXYZ_123(mx3xyzFiltro, 3);
            int iS, iz, zs, cs;
            int jS, jz, jcs;
            int kS, kz, kcs;

            #endregion Declarações Locais e Inicializações 

            #region Corpo do Processo     

            // The loops go line, column, slice, but the window and the output are both indexed
            // [slice, line, column]. The loop order only changes the visiting order, not the
            // result.
            for (int i = 1; i < fanSaida.Linhas - 1; i++)
            {
                iz = i - 1;
                iS = i + 1;

                for (int j = 1; j < fanSaida.Colunas - 1; j++)
                {
                    jz = j - 1;
                    jS = j + 1;

                    for (int k = 1; k < fanSaida.Fatias - 1; k++)
                    {
                        kz = k - 1;
                        kS = k + 1;

                        #region    Obtenção dos 9 vetores byte a seguir considerando as colunas da matriz m3x3xy

                        // entrada[0,0,0] is the neighbour at (slice k - 1, line i - 1, column j -
                        // 1), which lines up with element [0,0,0] of each axis mask.
                        for (kcs = kz; kcs <= kS; kcs++)
                            for (cs = iz; cs <= iS; cs++)
                                for (jcs = jz; jcs <= jS; jcs++) entrada[kcs - kz, cs - iz, jcs - jz] = fanSaida[kcs, cs, jcs];

                        #endregion   Fim. Obtenção dos 9 vetores byte a seguir considerando as colunas da matriz m3x3xy

                        // Each axis response is made positive before the sum, so responses of
                        // opposite sign add up instead of cancelling. The sum is never negative.
                        fanOut[kz, iz, jz] = Math.Abs(CEstatistica.Convolucao(mxLaplacianoM3Dx, entrada)) +
                            Math.Abs(CEstatistica.Convolucao(mxLaplacianoM3Dy, entrada)) +
                            Math.Abs(CEstatistica.Convolucao(mxLaplacianoM3Dz, entrada));
                    }
                }
            }

            return ToCFantoma(fanOut);

            #endregion Corpo do Processo 
        }
        
        /// <summary>⇒⇒ Uma função para determinação de Gradiente de Sobel (2D ou 3D) que:
        /// ⇒⇒ Encaixota a pilha de entrada com uma borda de um voxel (nas fatias somente no caso 3D);
        /// ⇒⇒ No caso 3D, obtém, para cada voxel, a soma dos valores absolutos das convoluções das máscaras sobel 3x3x3 nas 
        /// direções X, Y e Z com a janela móvel desse mesmo tamanho que percorrerá a pilha [Equação (1)]:    
        /// 
        ///                     g(x, y, z) = |GxSobel3D| + |GySobel3D| + |GzSobel3D|      (1)
        ///
        /// ⇒⇒ No caso 2D, obtém as matrizes de gradiente através da função CPID.MatrizSobel2D();
        /// ⇒⇒ Reescala linearmente cada fatia resultante para o intervalo [0, 255]; fatias de valor constante preservam a fatia 
        /// da pilha de entrada.
        /// 
        /// ⇒⇒ Retorna uma CFantoma com a pilha de imagens resultante do filtro de sobel aplicado a toda pilha de entrada.</summary>
        /// <param name="bDimensao3D">'true' para o gradiente de sobel tridimensional.</param>
        /// <param name="fanEntrada">Pilha de entrada de PDI.</param>
        /// <returns>Pilha de imagens de saída do algoritmo.</returns>
        public static CFantoma GradienteSobel(bool bDimensao3D, CFantoma fanEntrada)
        {
            CFantoma fanSaida = new CFantoma(fanEntrada.Size);
            // Each image grows by one voxel of border per side, e.g. 256 x 256 becomes 258 x 258.
            // Only the 3D case also adds a border slice above and below.
            uint colunas = fanEntrada.Colunas + 2;
            uint linhas = fanEntrada.Linhas + 2;
            uint f = bDimensao3D ? fanEntrada.Fatias + 2 : fanEntrada.Fatias;
            CFantoma fanNew = new CFantoma(fanEntrada, new Szi3D(colunas, linhas, f));
            // The input is copied into the enlarged stack at offset (1, 1, 1) in 3D and (1, 1, 0)
            // in 2D, so the added border keeps the values the enlarged stack was created with.
            fanNew = Adiciona(new Point3D(1, 1, bDimensao3D ? 1 : 0), fanNew, fanEntrada);
            Point ptMm;
            MatrixR[] vtMtb;
            Point ptIni;
            Point ptFim;

            if (!bDimensao3D)
            {
                vtMtb = CPID.MatrizSobel2D(fanNew);

                for (int fa = 0; fa < fanSaida.Fatias; fa++)
                {
                    // X holds the slice minimum and Y its maximum. Each slice is rescaled on its
                    // own, so gray levels cannot be compared between slices.
                    ptMm = CEstatistica.Ptr2dMinMax(vtMtb[fa]);
                    ptIni = new Point(ptMm.X, 0);
                    ptFim = new Point(ptMm.Y, 255);

                    for (int l = 0; l < fanSaida.Linhas; l++)
                    {
                        // Linear map from [min, max] to [0, 255]. For example, with min 10 and max
                        // 60, a gradient of 35 gives 127.5, which the byte cast makes 127. A slice
                        // with min equal to max would divide by zero, so it copies the input slice
                        // instead.
                        for (int c = 0; c < fanSaida.Colunas; c++) fanSaida[fa, l, c] = ptMm.X != ptMm.Y
                            ? (byte)CMatematica.InterpolacaoLinear(vtMtb[fa][l, c], ptIni, ptFim) : fanEntrada[fa, l, c];
                    }
                }
            }
            else
            {
                // One gradient matrix per original slice. The border slices only serve as
                // neighbours of the first and last slice.
                MatrixR[] mtbFinal = CFantoma.MatrizSobel3D(fanNew);

                for (int fa = 0; fa < fanSaida.Fatias; fa++)
                {
                    ptMm = CEstatistica.Ptr2dMinMax(mtbFinal[fa]);
                    ptIni = new Point(ptMm.X, 0);
                    ptFim = new Point(ptMm.Y, 255);

                    for (int l = 0; l < fanSaida.Linhas; l++)
                    {
                        // Same per-slice rescale and constant-slice rule as the 2D branch.
                        for (int c = 0; c < fanSaida.Colunas; c++) fanSaida[fa, l, c] = ptMm.X != ptMm.Y
                            ? (byte)CMatematica.InterpolacaoLinear(mtbFinal[fa][l, c], ptIni, ptFim) : fanEntrada[fa, l, c];
                    }
                }  
            }

            return fanSaida;
        }

        /// <summary>⇒⇒ Uma função acessória do algoritmo Sobel3D para determinação de Gradiente de Sobel 3D que:
        /// ...(vide o sumário da função GradienteSobel).</summary>
        /// <param name="fanEntradaEncaixotado">Pilha de imagens FICTÍCIA ENCAIXOTADA de entrada de PDI.</param>
        /// <returns>Vetor MatrixR de saída do algoritmo.</returns>
        public static MatrixR[] MatrizSobel3D(CFantoma fanEntradaEncaixotado)
        {
            int ci, cs, colFg_Menos, colFg_Mais, lin, col, fat;
            // The input must already carry a one-voxel border on every axis. The matrices are
            // sized without it, e.g. 258 lines give 256.
            int tLinhas = (int)fanEntradaEncaixotado.Linhas - 2;     //tamanho das figuras a serem caçadas
            int tColunas = (int)fanEntradaEncaixotado.Colunas - 2;
            // These three matrices are reused for every slice; each cell is overwritten before the
            // sum for that slice is taken.
            MatrixR fgAux1 = new MatrixR(tLinhas, tColunas);
            MatrixR fgAux2 = new MatrixR(tLinhas, tColunas);
            MatrixR fgAux3 = new MatrixR(tLinhas, tColunas);
            // There is one matrix per unpadded slice, stored at index fa - 1.
            MatrixR[] fgMt = new MatrixR[(int)fanEntradaEncaixotado.Fatias - 2];

            double[, ,] bufSX = Matriz_RENVOTRA.bufSobelX, bufSY = Matriz_RENVOTRA.bufSobelY, bufSZ = Matriz_RENVOTRA.bufSobelZ;
            double[, ,] entrada = new double[3, 3, 3];

            for (int fa = 1; fa < fanEntradaEncaixotado.Fatias - 1; fa++)
            {
                colFg_Menos = fa - 1;
                colFg_Mais = fa + 1;

                for (int l = 1; l < fanEntradaEncaixotado.Linhas - 1; l++)
                {
                    ci = l - 1;
                    cs = l + 1;

                    for (int c = 1; c < fanEntradaEncaixotado.Colunas - 1; c++)
                    {
                        for (int kcs = colFg_Menos; kcs <= colFg_Mais; kcs++)
                        {
                            fat = kcs - colFg_Menos;

                            for (int iS = ci; iS <= cs; iS++)
                            {
                                lin = iS - ci;

                                for (int jS = c - 1; jS <= c + 1; jS++)
                                {
                                    col = jS - c + 1;
                                    // The index works out to [kcs, iS, jS], the 27 neighbours of
                                    // (fa, l, c). Window element [0,0,0] is the neighbour at (-1,
                                    // -1, -1).
                                    entrada[fat, lin, col] = fanEntradaEncaixotado[colFg_Menos + fat, ci + lin, c - 1 + col];
                                }
                            }
                        }

                        // The output is written at (l - 1, c - 1), which removes the border
                        // offset.
                        fgAux1[ci, c - 1] = Math.Abs(CEstatistica.Convolucao(bufSX, entrada));
                        fgAux2[ci, c - 1] = Math.Abs(CEstatistica.Convolucao(bufSY, entrada));
                        fgAux3[ci, c - 1] = Math.Abs(CEstatistica.Convolucao(bufSZ, entrada));
                    }
                }

                // Result for slice fa: |Gx| + |Gy| + |Gz| summed per voxel.
                fgMt[colFg_Menos] = fgAux1 + fgAux2 + fgAux3;
            }

            return fgMt;
        }

        #endregion /Processos de Realce de Bordas

        #region Algoritmos Auto-Adaptativos

        /// <summary>⇒⇒ Função que, usando o sistema de arquivos do Windows Form, esse algoritmo:
        /// ⇒⇒ Obtém uma pilha de imagens MRI/SGI e, em 7 passos (mediana adaptável, 3 funções lineares, sobel 3D, máximo entre 
        /// duas pilhas, 3 funções lineares, segmentação com limiar 128 e mediana), obtém a pilha segmentada;
        /// ⇒⇒ Salva cada pilha intermediária ao lado da pilha de entrada e exibe o percentual de 255's lido do arquivo Ids.txt;
        /// ⇒⇒ Permite refazer os 7 passos.</summary>
        /// <param name="forma">Forma (C#) para alteração das propriedades do título da forma do programa.</param>
        /// <param name="dlgOpenSGI">Caixa de diálogo SGI (Sistema Gráfico de Imagens) da pilha de entrada.</param>
        public static void FiltragemComposta(System.Windows.Forms.Form forma, OpenFileDialog dlgOpenSGI)
        {
            // Each pass reloads the same file from the dialog, so answering Yes at the end redoes
            // all seven steps from the original stack, with new dialog values.
            while (true)
            {
                CFantoma fanIn = new CFantoma(dlgOpenSGI.FileName);

                string strExtArqAbrir = Path.GetExtension(dlgOpenSGI.FileName);
                string strArqAbrir = dlgOpenSGI.FileName;
                string strArqSalvar = CString.StrSubtracao(strArqAbrir, strExtArqAbrir);
                string strDirPai = Path.GetDirectoryName(strArqAbrir);

                //mediana adaptável com dimensão máxima 7 x 7 x 7 (dois ciclos)
                CFantoma fan = new CFantoma(fanIn.Size);
                string strFunc = "PASSO 1/7: Obtendo a pilha de imagens transformadas pela mediana adaptada...";

                // The slice number typed here is not used for any profile in the shown code. It is
                // only passed on as numFator to every SalvaImagemSGI call below.
                FormaCLF frm = new FormaCLF(forma.Icon, new CSzs3D("Fatia para o Perfil de Linha", "Nº da Fatia (Indexado de 0):", "99"));
                frm.ShowDialog();

                if (frm.bCalcular)
                {
                    // The number is read as a double and cast to uint, so a fractional entry is
                    // truncated, e.g. 99.7 becomes 99.
                    uint numFator = (uint)frm.ToDouble();
                    FormaCLF frm2 = new FormaCLF(forma.Icon, new CSzs3D[] { new CSzs3D("", "Filtro 3D Adaptável de Medianas"),
                        new CSzs3D("Dimesão Máxima (Ímpar):", "Nº de Repetições:"), new CSzs3D("7", "2") });
                    frm2.ShowDialog();

                    if (frm2.bCalcular)
                    {
                        int reps;
                        int it = 1;
                        int fim = 7;
                        forma.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                        Point pt = frm2.ToPointWPF();
                        // The default values 7 and 2 shown in the dialog are overwritten here by
                        // what the user confirms: X is the maximum window size and Y the number of
                        // cycles.
                        fim = (int)pt.X;
                        it = (int)pt.Y;

                        for (reps = 0; reps < it; reps++)
                        {
                            forma.Text = String.Format("{0}... ciclo {1} de {2}", strFunc, (reps + 1), it);
                            fan = FiltroAdaptavelMedianas(fim, fanIn);
                            // Each cycle filters the result of the previous one. After the loop,
                            // fanIn holds the final median output used in step 2.
                            fanIn = new CFantoma(fan);
                        }

                        CIO.SalvaImagemSGI(true, EnumVisualBMP.Monochromatic, numFator,
                            strArqSalvar + "_Mediana.sgi", fanIn);
                        forma.Cursor = System.Windows.Forms.Cursors.Default;

                        System.Drawing.Icon icoAux = forma.Icon;
                        // These are the default breakpoints (r1, s1) = (89, 0) and (r2, s2) =
                        // (136, 255) offered to the user; the values actually used come from
                        // plh.listaSaida.
                        string[,] str_Coord = new string[2, 2] { { "89", "0" }, { "136", "255" } };
                        Planilha plh = new Planilha(icoAux, str_Coord,
                            new CSzs3D("Transformações com Três Funções Lineares", "Pontos (r1, s1) e (r2, s2)"),
                            new String[] { "r", "s" });
                        plh.ShowDialog();

                        if (plh.bCalcular)
                        {
                            System.Windows.Media.PointCollection ptcRs = CConverte.ToPointCollection(plh.listaSaida);

                            //outro resultado
                            forma.Text = "PASSO 2/7: Obtendo a pilha de imagens transformadas pelas 3 funções lineares...";
                            forma.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                            CFantoma fanAux = Trans3FLinear_PlhPointCollection(plh, fanIn);
                            // The file name records r1 and r2, e.g. "_Mediana_3FL(89,136)". The
                            // number format follows the current culture.
                            string strFanS = String.Format("{0}_Mediana_3FL({1},{2})", strArqSalvar, ptcRs[0].X.ToString(), ptcRs[1].X.ToString());
                                    //mediana e 3FL
                            CIO.SalvaImagemSGI(true, EnumVisualBMP.Monochromatic, numFator, strFanS + strExtArqAbrir, fanAux);
                            // This keeps the step 2 result, because fanAux is overwritten by the
                            // Sobel output next and step 4 needs both stacks.
                            CFantoma fba = new CFantoma(fanAux); //imagem anterior

                            //sobel 3D
                            forma.Text = "PASSO 3/7: Obtendo a pilha de imagens transformadas pelo algoritmo Sobel 3D...";
                            fanIn = new CFantoma(fanAux);
                            // true selects the 3D Sobel with its per-slice rescale to [0, 255].
                            fanAux = GradienteSobel(true, fanIn); //sobel 3D
                           
                            strFanS += "_Sobel";
                            CIO.SalvaImagemSGI(true, EnumVisualBMP.Monochromatic, numFator, strFanS + strExtArqAbrir, fanAux);

                            //máximo entre sobel 3D e 3FL
                            forma.Text = "PASSO 4/7: Obtendo a pilha de imagens transformadas decorrente do pixel máximo em duas pilhas SGI...";
                            fanIn = new CFantoma(fanAux); //mediana e 3FL com sobel
                            // Voxel by voxel, the larger of the Sobel stack and the 3FL stack is
                            // kept. fba is released right after, since no later step reads it.
                            fanAux = CEstatistica.Maximo(fanIn, fba); //máximo com sobel e 3FL
                            LiberaEAnula(fba);
                            strFanS += "_Maximo";
                            CIO.SalvaImagemSGI(true, EnumVisualBMP.Monochromatic, numFator, strFanS + strExtArqAbrir, fanAux);

                            //mediana e 3FL novamente para segmentar
                            fanIn = new CFantoma(fanAux);
                            forma.Text = "PASSO 5/7: Obtendo, novamente, a pilha de imagens transformadas pelas 3 funções lineares...";
                            // The same sheet, and so the same breakpoints, as step 2 is applied to
                            // the maximum stack.
                            fanAux = Trans3FLinear_PlhPointCollection(plh, fanIn);
                            // The name starts again from the input base name instead of extending
                            // the step 4 name.
                            strFanS = String.Format("{0}_PreSegmentada_3FL({1},{2})", strArqSalvar, ptcRs[0].X.ToString(), ptcRs[1].X.ToString());
                                    //pré segmentada com três funções lineares
                            CIO.SalvaImagemSGI(true, EnumVisualBMP.Monochromatic, numFator, strFanS + strExtArqAbrir, fanAux);

                            //segmentar limiar 128
                            forma.Text = "PASSO 6/7: Obtendo a pilha de imagens transformadas pela segmentação com limiar 128...";
                            fanIn = new CFantoma(fanAux);
                            // Threshold 128 is fixed here and is not taken from any dialog.
                            fanAux = SegmentacaoLimiarSGI(128, fanIn); 
                            
                            //mediana
                            forma.Text = "PASSO 7/7: Obtendo a pilha de imagens transformadas pela mediana...";
                            // The 3x3x3 median works on fanAux, which is saved right after as the
                            // segmented stack.
                            CEstatistica.Mediana(false, new Point3D(3, 3, 3), fanAux);

                            forma.Text = "Salvando a pilha segmentada...";
                            strFanS = String.Format("{0}_Segmentada_Limiar128", strArqSalvar);
                            CIO.SalvaImagemSGI(true, EnumVisualBMP.Monochromatic, numFator, strFanS + strExtArqAbrir, fanAux);

                            //Tratamento da janela de mensagens
                            FileStream fs = new FileStream(strDirPai + "\\Ids.txt", FileMode.Open, FileAccess.Read);
                            StreamReader sr = new StreamReader(fs);
                            string[] ptsTemp = sr.ReadToEnd().Split('\t');
                            // Only the last tab-separated field is used. It is parsed with the
                            // current culture and shown as a percentage, e.g. 0.125 becomes 12.5%.
                            double vtTemp = Convert.ToDouble(ptsTemp[ptsTemp.Length - 1]) * 100;
                            fs.Close();
                            sr.Close();
                            DialogResult msgOBJ = System.Windows.Forms.MessageBox.Show(String.Format("A pilha SGI de imagens foi criada com {0}% de 255's.\nDeseja refazer os 7 passos?",
                                vtTemp), CControles.strMensagemBoxFim, MessageBoxButtons.YesNo);

                            // Yes falls through to the next pass of the while loop. No releases
                            // the stacks and ends the method.
                            if (msgOBJ == DialogResult.No)
                            {
                                LiberaEAnula(fanAux, fanIn);
                                return;
                            }
                        }

                        else return;
                    }

                    else return;
                }

                else return;
            }
        }
        #endregion Algoritmos Auto-Adaptativos
        
        #region Filtros Médios e Medianas

        #region Algoritmos Adaptativos de Medianas e Médias

        /// <summary>⇒⇒ Filtro adaptável MMSE tridimensional que:
        /// ⇒⇒ Obtém do formulário a dimensão da máscara (X), o desvio padrão do ruído (Y) e o número de iterações (Z);
        /// ⇒⇒ Para cada voxel interno, calcula o fator t = 0,5 + variância do ruído / variância local (limitado a 1): com 
        /// t maior ou igual a 0,5, o voxel de saída é (1 - t) * voxel + t * média local; caso contrário, a mediana local;
        /// ⇒⇒ Retorna a pilha de saída transformada linearmente.</summary>
        /// <param name="fclf">Formulário CLF contendo a dimensão da máscara, o desvio padrão do ruído e o número de iterações.</param>
        /// <param name="fanEntrada">Pilha de entrada para processamento digital de imagens (PDI).</param>
        /// <returns>Pilha de saída de PDI.</returns>
        public static CFantoma FiltroAdaptavelMMSE_FclfPt3(FormaCLF fclf, CFantoma fanEntrada)
        {
            // All sizes are cast to int once so the window loops below can use signed offsets.
            int linhas = (int)fanEntrada.Linhas;
            int colunas = (int)fanEntrada.Colunas;
            int fatias = (int)fanEntrada.Fatias;
            // X = window size, Y = noise standard deviation, Z = number of iterations.
            Point3D ptParametros = fclf.ToPoint3D();
            int dimMascara = (int)ptParametros.X;
            int numIteracoes = (int)ptParametros.Z;
            double desvioRuido = ptParametros.Y;
            // For example, a noise deviation of 10 gives a variance of 100.
            double varRuido = desvioRuido * desvioRuido;
            mtreal3D mtEntrada = new mtreal3D(fanEntrada);
            mtreal3D mtSaida = new mtreal3D(fatias, linhas, colunas);
            mtreal3D mtJanela = new mtreal3D(dimMascara, dimMascara, dimMascara);
            double varLocal, fator, media;
            // An odd window size is assumed: 5 gives a radius of 2. With an even size the window
            // array has one more cell per axis than the loops fill.
            int raio = (dimMascara - 1) / 2;

            for (int it = 1; it <= numIteracoes; it++)
            {
                // From the second iteration on, each pass reads the output of the pass before.
                if (it != 1)
                    for (int l = raio; l < linhas - raio; l++)
                        for (int c = raio; c < colunas - raio; c++)
                            for (int fa = raio; fa < fatias - raio; fa++) mtEntrada.MTR3D[fa, l, c] = mtSaida.MTR3D[fa, l, c];

                // Only voxels at least raio from every face are processed; voxels nearer a face
                // are not written by these loops.
                for (int l = raio; l < linhas - raio; l++)
                {
                    for (int c = raio; c < colunas - raio; c++)
                    {
                        for (int fa = raio; fa < fatias - raio; fa++)
                        {
                            // The window is filled as [slice, line, column], with the centre voxel
                            // at [raio, raio, raio].
                            for (int dl = -raio; dl <= raio; dl++)
                                for (int dc = -raio; dc <= raio; dc++)
                                    for (int df = -raio; df <= raio; df++)
                                        mtJanela[raio + df, raio + dl, raio + dc] = mtEntrada[fa + df, l + dl, c + dc];

                            varLocal = Math.Pow(CEstatistica.DesvioPadraoMedida(mtJanela.MTR3D), 2);
                            // For example, noise variance 100 and local variance 400 give t =
                            // 0.75, so the output is 0.25 * voxel + 0.75 * local mean. The cast to
                            // float rounds the factor to single precision.
                            fator = (float)(0.5 + varRuido / varLocal);

                            // Capping t at 1 makes a flat window (variance below the noise) output
                            // the plain local mean.
                            if (fator > 1) fator = 1;

                            // t starts at 0.5 plus a ratio that is never negative, so the median
                            // branch is taken only when the ratio is not a number, as with 0 / 0
                            // when noise and local variance are both zero.
                            if (fator >= 0.5)
                            {
                                media = CEstatistica.Media(mtJanela.MTR3D);
                                mtSaida.MTR3D[fa, l, c] = (1 - fator) * mtEntrada.MTR3D[fa, l, c] + fator * media;
                            }

                            else mtSaida.MTR3D[fa, l, c] = CEstatistica.Mediana(mtJanela.MTR3D);
                        }
                    }
                }
            }

            // The output is rescaled linearly into a stack; the voxels near the faces that were
            // never written take part in that rescale.
            return TransLinear(mtSaida.MTR3D);
        }

        /// <summary>⇒⇒ Função que repete um filtro adaptável de medianas o número de vezes informado no formulário, 
        /// exibindo o ciclo atual no título da forma.</summary>
        /// <param name="forma">Forma (C#) para alteração do título.</param>
        /// <param name="fclf">Formulário CLF contendo a dimensão máxima (X) e o número de repetições (Y).</param>
        /// <param name="fanEntrada">Pilha de entrada para processamento digital de imagens (PDI).</param>
        /// <param name="fd">Filtro adaptável a ser repetido.</param>
        /// <returns>Pilha de saída de PDI.</returns>
        public static CFantoma FiltroAdaptavelMedianas_FclfPt2(System.Windows.Forms.Form forma, FormaCLF fclf, CFantoma fanEntrada, fdToSgi_RSgi fd)
        {
            // The title text at entry is kept so every cycle label is built on it instead of on
            // the previous label.
            string strText = forma.Text;
            // X = maximum window size passed to fd, Y = number of repetitions.
            Point ptParametros = fclf.ToPointWPF();
            int numRepeticoes = (int)ptParametros.Y;
            double dimMax = ptParametros.X;
            CFantoma fan = new CFantoma(fanEntrada.Size);

            for (int rep = 0; rep < numRepeticoes; rep++)
            {
                forma.Text = String.Format("{0} ciclo {1} de {2}", strText, (rep + 1).ToString(), numRepeticoes.ToString());
                // Each repetition filters the output of the one before.
                fan = fd(dimMax, fanEntrada);
                fanEntrada = new CFantoma(fan);
            }

            // A copy is returned; when the repetition count is 0, this is a copy of the input.
            fan = new CFantoma(fanEntrada);

            return fan;
        }

        /// <summary>⇒⇒ Função que analisa os seguintes critérios para realizar o tratamento fantomático:
        /// 1. a pilha de imagens experimental que está sendo analisada pode apresentar qualquer forma de imagem a ser tratada: desde 
        /// imagens que fazem parte dos quatro orifícios letais até aquelas imagens perfeitas, ou seja, livres de ruídos impulsivos;
        ///
        /// 2. há pilhas de imagens que precisam de tratamentos mais dificultosos que outra mediante o que os ruídos impulsivos 
        /// poderiam causar no processo de "Diagnóstico de Fatores de Clipagem";
        ///
        /// 3. nesse caso em tratamento, tenho que definir o tamanho da máscara de entrada "dimMax" 
        /// (7, 9, 11, 13, 15, 17, etc), que varia de pilha de imagem para pilha de imagem.
        ///
        /// ⇒⇒ Retorna a pilha de saída do algoritmo de filtragem em uma CFantoma.
        /// </summary>
        /// <param name="dimMax">Dimensão máxima para prosseguimento do algoritmo.</param>
        /// <param name="fanEntrada">Pilha de entrada para processamento digital de imagens (PDI).</param>
        /// <returns>Pilha de saída de PDI.</returns>
        public static CFantoma FiltroAdaptavelMedianas(double dimMax, CFantoma fanEntrada)
        {
            // The filter works in place on this copy. Neighbours earlier in slice, line and column
            // order are read after they have been replaced, not as they were in the input.
            CFantoma fan = new CFantoma(fanEntrada);
            bool BIgualdade;
            int s = 1;
            int A1, A2, B1, B2;
            byte zmin, zmax, zmed, zprop;

            byte[, ,] mtm = new byte[3, 3, 3];
            var vizX = ConstantesRENVOTRA.ptr3dVizinhanca3x3x3.X;
            var vizY = ConstantesRENVOTRA.ptr3dVizinhanca3x3x3.Y;
            var vizZ = ConstantesRENVOTRA.ptr3dVizinhanca3x3x3.Z;

            for (int fa = 0; fa < fanEntrada.Fatias; fa++)
            {
                for (int l = 0; l < fanEntrada.Linhas; l++)
                {
                    for (int c = 0; c < fanEntrada.Colunas; c++)
                    {
                        // This is the centre value before this voxel is changed; every comparison
                        // below uses it.
                        byte z3 = fan[fa, l, c];

                        while (true)
                        {
                            // The window size comes from the shared static field
                            // ConstantesRENVOTRA.ptr3dVizinhanca3x3x3. The growth below changes
                            // that field, and it is restored after each voxel, so a grown size
                            // does not carry over to later voxels or later calls.
                            mtm = fan.CortaMtb3d(fa, l, c, ConstantesRENVOTRA.ptr3dVizinhanca3x3x3);
                            BIgualdade = CMatematica.Matriz3DComElementosIguais(mtm);

                            // In a window whose values are all equal, the centre is kept as it is.
                            if (BIgualdade)
                            {
                                zprop = (byte)z3;
                                break;
                            }

                            zmin = CEstatistica.Minimo(mtm);
                            zmax = CEstatistica.Maximo(mtm);
                            zmed = CEstatistica.Mediana(mtm);

                            // A centre equal to the median is kept without further tests.
                            if (z3 == zmed)
                            {
                                zprop = (byte)z3;
                                break;
                            }

                            A1 = zmed - zmin;
                            A2 = zmed - zmax;

                            // This holds only when the median lies strictly between min and max,
                            // i.e. it is not itself an extreme. The centre is then kept only if it
                            // is also strictly inside (min, max). For example, with min 10, median
                            // 50 and max 200, a centre of 255 is replaced by 50.
                            if (A1 > 0 && A2 < 0)
                            {
                                B1 = z3 - zmin;
                                B2 = z3 - zmax;
                                zprop = B1 <= 0 || B2 >= 0 ? zmed : (byte)z3;
                                break;
                            }

                            else if (ConstantesRENVOTRA.ptr3dVizinhanca3x3x3.X > dimMax && ConstantesRENVOTRA.ptr3dVizinhanca3x3x3.Y > dimMax && ConstantesRENVOTRA.ptr3dVizinhanca3x3x3.Z > dimMax)
                            {
                                zprop = zmed;
                                break;
                            }

                            // Otherwise the window grows by 2 on one axis per pass, in turn X, Y,
                            // Z, so it stays odd. s keeps its place in that cycle across voxels
                            // too.
                            if (s == 1)
                            {
                                ConstantesRENVOTRA.ptr3dVizinhanca3x3x3.X += 2;
                                s = 2;
                            }

                            else if (s == 2)
                            {
                                ConstantesRENVOTRA.ptr3dVizinhanca3x3x3.Y += 2;
                                s = 3;
                            }

                            else
                            {
                                ConstantesRENVOTRA.ptr3dVizinhanca3x3x3.Z += 2;
                                s = 1;
                            }
                        }

                        fan[fa, l, c] = zprop;
                        ConstantesRENVOTRA.ptr3dVizinhanca3x3x3.X = vizX;
                        ConstantesRENVOTRA.ptr3dVizinhanca3x3x3.Y = vizY;
                        ConstantesRENVOTRA.ptr3dVizinhanca3x3x3.Z = vizZ;
                    }
                }
            }

            return fan;
        }
        
        #endregion Algoritmos Adaptativos de Medianas e Médias

        #region Algoritmos Adaptativos de Médias

        /// <summary>⇒⇒ Função que: 
        /// ⇒⇒ Realiza a equalização de histograma para pilhas de imagens SGI.</summary>
        /// <param name="b3D">'true': trabalhar a equalização do histograma sobre a pilha tridimensional.</param>
        /// <param name="fanEntrada">Pilha de entrada para processamento digital de imagens (PDI).</param>
        /// <returns>Pilha de saída do processamento digital de imagens (PDI).</returns>
        public static CFantoma EqualizacaoHistograma(bool b3D, CFantoma fanEntrada)
        {
            CFantoma fan = new CFantoma(fanEntrada.Size);
            Bitmap bmp;
            int id;
            System.Windows.Media.PointCollection pts;

            if (b3D)
            {
                // In 3D, a single cumulative table is built for the whole stack and applied to
                // every slice.
                pts = CEstatistica.ContaAcumCT(fanEntrada);

                for (int fa = 0; fa < fan.Fatias; fa++)
                {
                    bmp = CPID.ToBitmap(EnumVisualBMP.Monochromatic, fa, fanEntrada);

                    for (int l = 0; l < bmp.Height; l++)
                    {
                        for (int c = 0; c < bmp.Width; c++)
                        {
                            // Pixels are read back from the slice bitmap as byte gray levels, in
                            // (column, line) order.
                            id = CConverte.ToByte(bmp.GetPixel(c, l));

                            for (int i = 0; i < pts.Count; i++)
                            {
                                // X is matched as a gray level and Y is the cumulative fraction. Y
                                // must lie in [0, 1], or Convert.ToByte throws for values above
                                // 255.
                                if (id == (int)pts[i].X)
                                {
                                    // Convert.ToByte rounds half to even, e.g. 0.5 * 255 = 127.5
                                    // gives 128.
                                    fan[fa, l, c] = System.Convert.ToByte(pts[i].Y * 255);
                                    break;
                                }
                            }
                        }
                    }
                }
            }

            else
            {
                for (uint fa = 0; fa < fan.Fatias; fa++)
                {
                    bmp = CPID.ToBitmap(EnumVisualBMP.Monochromatic, (int)fa, fanEntrada);
                    // In 2D, each slice gets its own cumulative table, built from its own bitmap.
                    pts = CEstatistica.ContaAcumCT(bmp);

                    for (int l = 0; l < bmp.Height; l++)
                    {
                        for (int c = 0; c < bmp.Width; c++)
                        {
                            id = CConverte.ToByte(bmp.GetPixel(c, l));

                            for (int i = 0; i < pts.Count; i++)
                            {
                                if (id == (int)pts[i].X)
                                {
                                    fan[fa, l, c] = System.Convert.ToByte(pts[i].Y * 255);
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            
            return fan;
        }

        /// <summary>⇒⇒ Função de processo de quantização de imagens.</summary>
        /// <param name="b3D">'true' para processamento em três dimensões (pilha de imagens SGI).</param>
        /// <param name="fclf">Formulário CLF contendo a porção referente a classe CSzs3D (integrante da biblioteca RENVOTRA).</param>
        /// <param name="fanEntrada">Pilha de entrada do processamento digital de imagens (PDI) MRI/SGI.</param>
        /// <returns>Pilha de saída do PDI.</returns>
        public static CFantoma Quantizacao_FclfR(bool b3D, FormaCLF fclf, CFantoma fanEntrada)
        {
            #region Declarações Locais e Inicializações 

            // This is the number of quantization intervals. vtSup holds their numIntervalos + 1
            // boundaries.
            double numIntervalos = fclf.ToDouble();
            CFantoma fan = new CFantoma(fanEntrada.Size);
            int id2;
            byte id1 = 0;

            // A fractional count is truncated for the array size but not in the divisions below.
            byte[] vtSup = new byte[(int)numIntervalos + 1];

            #endregion Declarações Locale Inicializações 

            #region Corpo do Processo 
            
            // Any exception is only shown in a message box. The stack is then returned with the
            // slices done so far.
            try
            {
                Point ptMinMaxAtual;

                for (uint fa = 0; fa < fan.Fatias; fa++)
                {
                    if (!b3D)
                    {
                        // 2D: min and max of this slice only.
                        ptMinMaxAtual = CEstatistica.Ptr2dMinMax(fa, fanEntrada);

                        if (ptMinMaxAtual.X != ptMinMaxAtual.Y)
                        {
                            // Boundaries for 4 intervals: 0, 63, 127, 191, 255. They are
                            // recomputed for every slice with the same values.
                            for (uint i = 0; i <= numIntervalos; i++) vtSup[i] = (byte)(i * 255 / numIntervalos);

                            for (uint l = 0; l < fan.Linhas; l++)
                            {
                                for (uint c = 0; c < fan.Colunas; c++)
                                {
                                    int fan_I = (int)fanEntrada.VoxelAtual(fa, l, c);
                                    id2 = fanEntrada[fan_I];
                                    // The voxel is first stretched to [0, 255], e.g. with min 20
                                    // and max 220 a value of 120 gives 127.
                                    id2 = (int)(255 * (id2 - ptMinMaxAtual.X) / (ptMinMaxAtual.Y - ptMinMaxAtual.X));

                                    // A value falls in interval i when vtSup[i] <= value < vtSup[i
                                    // + 1]; the last interval also takes its upper bound.
                                    for (int i = 0; i < numIntervalos; i++)
                                    {
                                        if (id2 >= vtSup[i] && (id2 < vtSup[i + 1] || i + 1 == vtSup.Length - 1))
                                        {
                                            // Middle intervals map to their midpoint, the first
                                            // interval to its lower bound (0) and the last to its
                                            // upper bound (255). With 4 intervals, 100 falls in
                                            // [63, 127) and becomes 95.
                                            if (i != 0 && i < numIntervalos - 1) id1 = (byte)((vtSup[i] + vtSup[i + 1]) / 2);

                                            else if (i == 0) id1 = vtSup[i];

                                            else id1 = vtSup[i + 1];

                                            break;
                                        }
                                    }

                                    // id1 is declared outside the loops, so a value that matches
                                    // no interval keeps the level of the previous voxel.
                                    fan[fan_I] = id1;
                                }
                            }
                        }
                        
                        else
                        {
                            // A constant slice would divide by zero in the stretch, so it is
                            // copied unchanged.
                            for (uint l = 0; l < fan.Linhas; l++)
                                for (uint c = 0; c < fan.Colunas; c++)
                                {
                                    int fan_I = (int)fanEntrada.VoxelAtual(fa, l, c);
                                    fan[fan_I] = fanEntrada[fan_I];
                                }
                        }
                    }
                    
                    else
                    {
                        // 3D: the min and max of the whole stack, recomputed for every slice with
                        // the same result.
                        ptMinMaxAtual = CEstatistica.Ptr2dMinMax(fanEntrada);

                        if (ptMinMaxAtual.X != ptMinMaxAtual.Y)
                        {
                            for (uint i = 0; i <= numIntervalos; i++) vtSup[i] = (byte)(i * 255 / numIntervalos);

                            for (uint l = 0; l < fan.Linhas; l++)
                            {
                                for (uint c = 0; c < fan.Colunas; c++)
                                {
                                    int fan_I = (int)fanEntrada.VoxelAtual(fa, l, c);
                                    id2 = fanEntrada[fan_I];
                                    id2 = (int)(255 * (id2 - ptMinMaxAtual.X) / (ptMinMaxAtual.Y - ptMinMaxAtual.X));

                                    for (int i = 0; i < numIntervalos; i++)
                                    {
                                        if (id2 >= vtSup[i] && (id2 < vtSup[i + 1] || i + 1 == vtSup.Length - 1))
                                        {
                                            if (i != 0 && i < numIntervalos - 1) id1 = (byte)((vtSup[i] + vtSup[i + 1]) / 2);

                                            else if (i == 0) id1 = vtSup[i];

                                            else id1 = vtSup[i + 1];

                                            break;
                                        }
                                    }

                                    fan[fan_I] = id1;
                                }
                            }
                        }

                        else
                        {
                            // A constant stack is copied slice by slice without change.
                            for (uint l = 0; l < fan.Linhas; l++)
                                for (uint c = 0; c < fan.Colunas; c++)
                                {
                                    int fan_I = (int)fanEntrada.VoxelAtual(fa, l, c);
                                    fan[fan_I] = fanEntrada[fan_I];
                                }
                        }
                    }
                }
            }

            catch (Exception e) { MessageBox.Show(e.Message); }

            return fan;

            #endregion Corpo Novo Processo 
        }

        #endregion Algoritmos Adaptativos de Médias

        #endregion /Medianas e Médias

        #region Processos de Reamostragem e Quantização

        public static CFantoma ReamostragemXY_FclfPt(FormaCLF fclf, CFantoma fanEntrada)
        {
            // X = number of columns and Y = number of lines wanted; the slice count is kept.
            Point ptNumPixels = fclf.ToPointWPF();
            Point3D ptDim = new Point3D(ptNumPixels.X, ptNumPixels.Y, fanEntrada.Fatias);

            return ReamostragemXYZ(ptDim, fanEntrada);
        }

        /// <summary>⇒⇒ Processo de redução da pilha de imagens baseada no Fator de Zoom, que:
        /// ⇒⇒ O cálculo do "Fator de zoom" é realizado somente para pilhas cuja divisão entre linhas e colunas é unitária, ou seja,
        /// obrigatoriamente imagens quadradas;
        /// ⇒⇒ O "Fator de zoom" é dado pela razão entre o valor inserido pelo usuário e o valor da dimensão de uma imagem - nesse caso,
        /// o número de colunas da imagem atual que estará armazenado na variável "fanEntrada.Colunas".
        /// </summary>
        /// <param name="enumvalor">Tipo de reamostragem desejada.</param>
        /// <param name="fclf">Objeto formulário padrão clf que esse projeto utiliza como ferramenta para aquisição de informações 
        /// exclusivas do usuário.</param>
        /// <param name="fanEntrada">Pilha de imagens de entrada.</param>
        /// <returns>CFantoma resultante do processo.</returns>
        public static CFantoma ReamostragemXYZ_FclfR(EnumTipoReamostragem enumvalor, FormaCLF fclf, CFantoma fanEntrada)
        {
            // In both "SemDeformacao" modes this value is the number of output columns; in Axial
            // mode it is the number of output slices.
            double umAmostradedef = fclf.ToDouble();
            Point3D ptDim;
 
            ptDim = default(Point3D);
            double zoom;

            if (enumvalor == EnumTipoReamostragem.XYSemDeformacaoX)
            {
                // zoom = target columns / current columns. For example, 128 / 256 = 0.5, so 200
                // lines become 100. The ratio between columns and lines is kept.
                zoom = (umAmostradedef) / (fanEntrada.Colunas);
                ptDim = new Point3D(umAmostradedef, zoom * (fanEntrada.Linhas), fanEntrada.Fatias);
            }

            else if (enumvalor == EnumTipoReamostragem.Axial)
            {
                // Only the slice count changes; the value is truncated to an integer.
                ptDim = new Point3D(fanEntrada.Colunas, fanEntrada.Linhas, (int)umAmostradedef);
            }

            else if (enumvalor == EnumTipoReamostragem.XYZSemDeformacaoX)
            {
                zoom = (umAmostradedef) / (fanEntrada.Colunas);
                // Lines and slices are scaled by the same zoom as the columns, so the stack keeps
                // its proportions in all three axes.
                ptDim = new Point3D(umAmostradedef, zoom * (fanEntrada.Linhas), zoom * (fanEntrada.Fatias));
            }

            else return null;

            return ReamostragemXYZ(ptDim, fanEntrada);
        }

        public static void ReamostragemXYZ_FclfR(System.Windows.Forms.Form forma, EnumTipoReamostragem enumvalor, FormaCLF fclf,
            OpenFileDialog dlgOpenSGI)
        {
            String strText = forma.Text;

            CControles.AtualizaJanelaEFixaCursorEspera(forma);
            // Here the value is a scale factor applied to every axis, e.g. 0.5 halves columns,
            // lines and slices alike.
            double umAmostradedef = fclf.ToDouble();

            string strDir = Path.GetDirectoryName(dlgOpenSGI.FileNames[0]);
            string strExtDos = CString.StrExtensaoComAsteriscoEPonto(dlgOpenSGI.FileNames[0]);
            // Every file in the folder of the first selected file with the same extension is
            // processed, not only the selected files.
            string[] arqSal = Directory.GetFiles(strDir, strExtDos);
            
            // The sort makes the progress count follow file-name order.
            Array.Sort(arqSal);
            string arqSav = Path.Combine(strDir, "ArquivosReamostrados");
            // CreateDirectory does nothing if the folder already exists, so a second run writes
            // into the same folder.
            Directory.CreateDirectory(arqSav);

            for (int i = 0; i < arqSal.Length; i++)
            {
                forma.Text = String.Format("Reamostrando o fantoma {0} de {1} solicitados...", (i + 1), arqSal.Length);
                CFantoma fanAux = new CFantoma(arqSal[i]);
                Point3D ptDim = new Point3D(umAmostradedef * fanAux.Colunas, umAmostradedef * fanAux.Linhas, umAmostradedef * fanAux.Fatias);
                // The output path is the ArquivosReamostrados subfolder plus the original file
                // name with the prefix "Reamostragem_".
                string strData = arqSav + CString.StrSubtracao(arqSal[i], strDir).Replace(CString.strBarraInclinadaEsquerda, "\\Reamostragem_");
                CFantoma fanAux2 = ReamostragemXYZ(ptDim, strData, fanAux);
                // The file is written through the path given to ReamostragemXYZ, not through a
                // path passed here.
                CIO.WriteSGI(fanAux2);
            }

            CIO.LiberaObjetoVoltaLegedaCursorPadroes(forma, strText, dlgOpenSGI);
            // After the whole folder is done, the user is asked whether to close the program.
            CControles.FechaAplicativoWF("A coleção de pilhas SGI foi reamostrada\nDeseja fechar o programa?", CControles.strMensagemBoxFim);
        }

        /// <summary>⇒⇒ Processo de ampliação progressiva, em etapas, da pilha de imagens.</summary>
        /// <param name="forma">Objeto de tela do projeto em questão para edição dos dados de exibição.</param>
        /// <param name="enumvalor">Tipo de reamostragem desejada.</param>
        /// <param name="szs3_ValCLegRadioButton">Objeto que representa sua dimensão no código correspondente à utilização da classe 
        /// CSzs3D na formulação geral de solução do código em questão e a legenda 'Label junto ao Radio Button' selecionado</param>
        /// <param name="fanEntrada">Pilha de imagens de entrada.</param>
        /// <returns>CFantoma resultante do processo.</returns>
        public static CFantoma ReamostragemXYZ(System.Windows.Forms.Form forma, EnumTipoReamostragem enumvalor, CSzs3D szs3_ValCLegRadioButton, CFantoma fanEntrada)
        {
            CFantoma fanSaida = null;
            // The factor is the target column count divided by the current one, e.g. 768 / 256 =
            // 3.
            double fatEscala = CConverte.ToDouble(szs3_ValCLegRadioButton) / fanEntrada.Colunas;

            // Only enlargements are allowed; a factor of exactly 1 passes.
            if (fatEscala < 1) 
                throw new Exception("A função ReamostraXYZ(int tagParametroPosicaoSelecionado, CFantoma fanE, CFantoma fanS)\n" + 
                    "deve ser usada somente para ampliações!");

            if (enumvalor == EnumTipoReamostragem.XYZSemDeformacaoX)
            {
                Point3D ptDim = new Point3D(fatEscala * fanEntrada.Colunas, fatEscala * fanEntrada.Linhas, fatEscala * fanEntrada.Fatias);
                EnumMedidasTendencia enumMt = EnumMedidasTendencia.Máximo;
                EnumFDP enumFdp = EnumFDP.fdpUniforme;
                bool bFdp = true;

                // The legend of the selected radio button is matched first against the central
                // measures. If none matches, enumMt keeps its default, Máximo.
                for (int i = 0; i < CEstatistica.vtEnumMedidasTendencia.Length; i++)
                {
                    if (CEstatistica.dicionarioEnumMedidasTendencia[CEstatistica.vtEnumMedidasTendencia[i]] ==
                        szs3_ValCLegRadioButton.STRLinhas)
                    {
                        enumMt = CEstatistica.vtEnumMedidasTendencia[i];
                        break;
                    }
                }

                // Only while the measure is still Máximo are the density functions searched. A
                // match there switches the resampling to that density function instead of the
                // measure.
                if (enumMt == EnumMedidasTendencia.Máximo)
                {
                    for (int i = 0; i < CEstatistica.vtEnumFDP.Length; i++)
                    {
                        if (CEstatistica.dicionarioEnumFDP[CEstatistica.vtEnumFDP[i]] == szs3_ValCLegRadioButton.STRLinhas)
                        {
                            enumFdp = CEstatistica.vtEnumFDP[i];
                            bFdp = false;
                            break;
                        }
                    }
                }

                // The enlargement is done in quarter steps of the extra scale. For factor 3 the
                // step is 0.5, so the loop runs at 1.5 and 2.0 (2.5 is not below 3 - 0.5) and the
                // final pass goes to 3.
                double intervFator = (fatEscala - 1) / 4;
                double escalaFinal = 1 + intervFator;

                // Each step resamples the result of the previous step, while the target size is
                // always computed from the original input.
                CFantoma fan = new CFantoma(fanEntrada);

                // With a factor of 1 the step is 0, so the loop is skipped and only the final pass
                // runs.
                while (escalaFinal < fatEscala - intervFator)
                {
                    forma.Text = String.Format("Obtendo a pilha SGI de imagens reamostradas com fator = {0} de {1}...", (escalaFinal), fatEscala);
                    ptDim = new Point3D(escalaFinal * fanEntrada.Colunas, escalaFinal * fanEntrada.Linhas, escalaFinal * fanEntrada.Fatias);

                    fanSaida = bFdp ? ReamostragemXYZ(enumMt, ptDim, fan) : ReamostragemXYZ(enumFdp, ptDim, fan);

                    // A failed intermediate step ends the whole process with null.
                    if (fanSaida == null) return null;

                    fan = new CFantoma(fanSaida);
                    escalaFinal += intervFator;
                }

                forma.Text = String.Format("Operação final: Obtendo a pilha SGI de imagens reamostradas com fator = {0}...", fatEscala);
                ptDim = new Point3D(fatEscala * fanEntrada.Colunas, fatEscala * fanEntrada.Linhas, fatEscala * fanEntrada.Fatias);
                fanSaida = bFdp ? ReamostragemXYZ(enumMt, ptDim, fan) : ReamostragemXYZ(enumFdp, ptDim, fan); 
            }

            // Any type other than XYZSemDeformacaoX returns null without resampling.
            return fanSaida;
        }

        #endregion Processos de Reamostragem e Quantização

        #endregion FOperações 
    }
}
