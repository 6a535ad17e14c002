using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media.Media3D;
using System.IO;
using System.Windows.Forms;

namespace QualaLor
{
    public partial class CFantomaSGI : CFantomaBASE
    {
        #region tipos espectros
        ///<summary>
        /// Realiza o espectro de Fourier utilizando a FFT 3D da MTREAL3D.
        /// Se for necessário zerofilling (ou preencimento com zeros até a próxima potência de 2 - necessária para a FFT), os filtros são aplicados em todo o preenchimento.
        /// Isso minimiza os efeitos de alta ressonância, quando existir, e principalmente nas bordas da imagem (onde ocorrerá o preenchimento)
        ///</summary>
        ///<param name="bZiper">Se verdadeiro, aplica o filtro mediana 5 X 5 no corte central do espectro</param>
        ///<param name="dif">Tempo gasto no cálculo do espectro</param>
        public CFantomaSGI EspectroFourierSGI(bool bZiper, out TimeSpan dif)
        {
            CFantomaSGI FP = Clone();
            int NEmplanteMaximo, NEmplanteMaximoFatia;
            // Rows and columns are padded to the same size, the larger of the two, so the
            // transverse plane is square. Slices are padded separately. Per the summary, 100 rows
            // by 120 columns with 50 slices become 128 × 128 with 64 slices.
            if (FP.Linhas > FP.Colunas)
                NEmplanteMaximo = FP.Linhas;
            else
                NEmplanteMaximo = FP.Colunas;
            if (!CFourier.Potencia2(NEmplanteMaximo))
                NEmplanteMaximo = (int)Math.Pow(2, CFourier.Logfourier2(NEmplanteMaximo));
            NEmplanteMaximoFatia = FP.Fatias;
            if (!CFourier.Potencia2(NEmplanteMaximoFatia))
                NEmplanteMaximoFatia = (int)Math.Pow(2, CFourier.Logfourier2(NEmplanteMaximoFatia));

            CFantomaSGI f1d = new CFantomaSGI(NEmplanteMaximoFatia, NEmplanteMaximo, NEmplanteMaximo);
            // The offset is the size gained on each axis: X for columns, Y for rows, Z for slices.
            FP = Adiciona(new Point3D(f1d.Colunas - FP.Colunas, f1d.Linhas - FP.Linhas, f1d.Fatias - FP.Fatias), f1d, FP);

            Mtreal3D mt3dEspectro = new Mtreal3D(NEmplanteMaximoFatia, NEmplanteMaximo, NEmplanteMaximo);
            Mtreal3D mtFanOriginal = new Mtreal3D(FP);
            // Timing starts after padding and matrix allocation and ends after TransLinear. dif
            // therefore covers the transform, the optional filtering and the conversion back.
            DateTime d0 = DateTime.Now;
            if (!bZiper)
                CFourier.EspectroFourier3D(mtFanOriginal, mt3dEspectro);
            else
            {
                MatrizComplexa3D mtComplexa3D = new MatrizComplexa3D(NEmplanteMaximoFatia, NEmplanteMaximo, NEmplanteMaximo);
                CFourier.FFT3DReal(mtFanOriginal, mtComplexa3D);

                //====================== imagem espectral filtrada ========================
                //-------- sai fora do eixo em X e continua bidimensional em output ------
                int cent = NEmplanteMaximoFatia / 2;
                // The plane at index cent of the first axis is copied out as an N × N complex
                // image so it can be filtered in two dimensions.
                MatrizComplexa mtComplexaEixoXCentrada = new MatrizComplexa(NEmplanteMaximo, NEmplanteMaximo);
                for (int y = 0; y < NEmplanteMaximo; y++)
                    for (int z = 0; z < NEmplanteMaximo; z++)
                        mtComplexaEixoXCentrada.Matriz[y, z] = mtComplexa3D[cent, y, z];

                //------------------- calcula Real de G---------------------
                MatrixR matRealCorteEspectral = CFourier.IFFT2D(mtComplexaEixoXCentrada);

                //-------------- filtra em janelas de 5 X 5 pixels ---------
                for (int y = 0; y < NEmplanteMaximo; y++)
                    for (int z = 0; z < NEmplanteMaximo; z++)
                    {
                        //--------------aplica a mediana da janela de 5 X 5 aos componentes reais-\

                        //coordenadas da janela
                        int ky1 = y - 2;
                        // The window is clipped at the image border rather than padded, so it
                        // shrinks there. At y = 0 it spans rows 0 to 2, and at a corner it is 3 ×
                        // 3.
                        if (ky1 < 0) ky1 = 0;
                        int ky2 = y + 2;
                        if (ky2 > NEmplanteMaximo - 1) ky2 = NEmplanteMaximo - 1;
                        int kz1 = z - 2;
                        if (kz1 < 0) kz1 = 0;
                        int kz2 = z + 2;
                        if (kz2 > NEmplanteMaximo - 1) kz2 = NEmplanteMaximo - 1;
                        // Sized to the clipped window, so the median is taken over 9 to 25 values.
                        double[,] medx = new double[ky2 - ky1 + 1, kz2 - kz1 + 1];
                        for (int j = ky1; j <= ky2; j++)
                            for (int k = kz1; k <= kz2; k++)
                                medx[j - ky1, k - kz1] = matRealCorteEspectral[j, k];
                        // The median is written back into the same matrix, so windows visited
                        // later (larger y or z) already hold filtered values. Writing to a
                        // separate matrix would give a different result.
                        matRealCorteEspectral[y, z] = CEstatistica.Mediana(medx);
                    }

                //calculo da transformada complexa de G (complex) e restaura-se o valor nele.
                mtComplexaEixoXCentrada = CFourier.FFT2DReal(matRealCorteEspectral);

                // Only this central plane is replaced. All other planes keep their unfiltered
                // coefficients for the inverse transform.
                for (int y = 0; y < NEmplanteMaximo; y++)
                    for (int z = 0; z < NEmplanteMaximo; z++)
                    {
                        //----filtro espacial----grava o corte filtrado
                        mtComplexa3D[cent, y, z] = mtComplexaEixoXCentrada.Matriz[y, z];
                    }
                CFourier.IFFT3D(mtComplexa3D, mt3dEspectro);
            }
            f1d = TransLinear(mt3dEspectro);
            DateTime d1 = DateTime.Now;
            dif = d1 - d0;
            return f1d;
        }
        #endregion tipos espectros

        #region criadores microdose e esponja
        /// <summary>
        /// Cria um fantoma sintético cúbico preenchido com o valor do voxel não ósseo, no qual voxels ósseos são sorteados aleatoriamente.
        /// Quando o voxel sorteado já é ósseo, um de seus vizinhos não ósseos passa a ser ósseo.
        /// </summary>
        /// <param name="ptr3dArestaIdMOIdOT">
        /// X: aresta dos voxels
        /// Y: valor do voxel não ósseo
        /// Z: valor do voxel ósseo   
        /// </param>
        /// <param name="rPercentualOsso">Percentagem de voxels ósseos</param>
        /// <param name="strNomeCompletoArquivoSaida">strNomeArquivoSaida</param>
        /// <returns>Retorna o fantoma sintético</returns>
        public static CFantomaSGI FantomaSintetico_FDPU(Point3D ptr3dArestaIdMOIdOT, double rPercentualOsso, string strNomeCompletoArquivoSaida)
        {
            CFantomaSGI fSGI = new CFantomaSGI((int)ptr3dArestaIdMOIdOT.X, (int)ptr3dArestaIdMOIdOT.X, (int)ptr3dArestaIdMOIdOT.X)
            {
                Nome = strNomeCompletoArquivoSaida
            };
            // A new buffer is allocated and every voxel is set to the non-bone value Y before any
            // bone voxel is placed.
            fSGI.Buf1D = new byte[fSGI.NVoxels];
            int k;
            for (k = 0; k < fSGI.NVoxels; k++)
                fSGI[k] = (byte)ptr3dArestaIdMOIdOT.Y;
            int jatual, iatual, katual, fatual;

            // The count is truncated. An edge of 10 (1000 voxels) at 12.5% asks for 125 bone
            // voxels, and at 0.05% for none. The percentage must not exceed 100, or the target can
            // never be reached and the loop does not end.
            int na_quantidade = (int)(rPercentualOsso * fSGI.NVoxels / 100.0);
            int nIt = 0;
            while (nIt < na_quantidade)
            {
                k = (int)((fSGI.NVoxels - 1) * RandomGenerator.Ranu());
                if (fSGI[k] != (byte)ptr3dArestaIdMOIdOT.Z)
                {
                    fSGI[k] = (byte)ptr3dArestaIdMOIdOT.Z;
                    nIt++;
                    // Returns as soon as the target is met, so the count is never exceeded.
                    if (nIt >= na_quantidade)
                        return fSGI;
                }
                else
                {
                    // Neighbours are tried only when the drawn voxel is interior on all three
                    // axes. On any face nothing happens, and the loop simply draws again without
                    // counting.
                    fSGI.ObtemLinhaColunaFatia(k, out int i, out int j, out int f);
                    if (f > 0)
                        if (f < fSGI.Fatias - 1)
                            if (i > 0)
                                if (i < fSGI.Linhas - 1)
                                    if (j > 0)
                                        if (j < fSGI.Colunas - 1)
                                            for (fatual = f - 1; fatual <= f + 1; fatual++)
                                                for (iatual = i - 1; iatual <= i + 1; iatual++)
                                                    for (jatual = j - 1; jatual <= j + 1; jatual++)
                                                    {
                                                        katual = fSGI.VoxelAtual(fatual, iatual, jatual);
                                                        // The centre voxel is skipped because it is already
                                                        // bone.
                                                        if (k != katual)
                                                            if (fSGI[katual] != (byte)ptr3dArestaIdMOIdOT.Z)
                                                            {
                                                                fSGI[katual] = (byte)ptr3dArestaIdMOIdOT.Z;
                                                                nIt++;
                                                                if (nIt >= na_quantidade)
                                                                    return fSGI;
                                                                else
                                                                {
                                                                    // Setting iatual and fatual to their last values
                                                                    // before the break makes the two outer loops step
                                                                    // past their bounds, so all three loops end. At most
                                                                    // one neighbour is converted per collision.
                                                                    iatual = i + 1;
                                                                    fatual = f + 1;
                                                                    break;
                                                                }
                                                            }
                                                    }
                }
            }
            return fSGI;
        }

        /// <summary>
        /// Cria um fantoma sintético cúbico preenchido com o valor do voxel não ósseo, no qual voxels ósseos são criados por caminhadas no índice linear.
        /// Para cada número primo obtido, sorteia-se um voxel não ósseo e caminha-se tantos voxels quanto os dígitos do número primo,
        /// decrementando o índice se o número sorteado for menor que 50% e incrementando-o caso contrário.
        /// Cada voxel livre encontrado na caminhada torna-se ósseo.
        /// </summary>
        /// <param name="ptr3dArestaIdMOIdOT">
        /// X: aresta dos voxels
        /// Y: valor do voxel não ósseo
        /// Z: valor do voxel ósseo
        /// </param>
        /// <param name="rPercentualOsso">Percentagem de voxels ósseos</param>
        /// <param name="strNomeCompletoArquivoSaida">strNomeArquivoSaida</param>
        /// <returns>Retorna o fantoma sintético</returns>
        public static CFantomaSGI FantomaSintetico_NumPrimos(Point3D ptr3dArestaIdMOIdOT, double rPercentualOsso, string strNomeCompletoArquivoSaida)
        {
            int find;
            byte bIdPele = (byte)ptr3dArestaIdMOIdOT.Y;
            byte bIdOsso = (byte)ptr3dArestaIdMOIdOT.Z;
            CFantomaSGI fSGI = new CFantomaSGI(new Size3D((int)ptr3dArestaIdMOIdOT.X, (int)ptr3dArestaIdMOIdOT.X, (int)ptr3dArestaIdMOIdOT.X), bIdPele)
            {
                Nome = strNomeCompletoArquivoSaida
            };
            int na_quantidade = (int)(rPercentualOsso * fSGI.NVoxels / 100.0);
            int i, inumprimo;
            char[] vch;
            int nIt = 0;
            while (nIt < na_quantidade)
            {
                // The walk length is the number of decimal digits of the prime, not its value:
                // 7919 gives a walk of up to four voxels.
                inumprimo = CMatematica.ObtemUmNumeroPrimo();
                vch = inumprimo.ToString().ToCharArray();
                // Draws until the start voxel is not bone, so each walk begins on a free voxel.
                do
                {
                    find = (int)RandomGenerator.Ranu(0.0, fSGI.NVoxels);
                }
                while (fSGI[find] == bIdOsso);
                // One direction is drawn per walk, not per step.
                double rRanu = RandomGenerator.Ranu();
                for (i = 0; i < vch.Length; i++)
                {
                    // Walks move along the linear index, so they cross row and slice boundaries. A
                    // decreasing walk stops at index 0 without converting it. Bone voxels met on
                    // the way are passed over without being counted.
                    if (rRanu < 0.5)
                    {
                        //decrementando o index
                        if (find > 0)
                        {
                            if (fSGI[find] != bIdOsso)
                            {
                                fSGI[find] = bIdOsso;
                                nIt++;
                                // The count goes up by one at a time, so equality is enough to
                                // stop at the target.
                                if (nIt == na_quantidade)
                                {
                                    return fSGI;
                                }
                            }
                        }
                        else
                        {
                            break;
                        }
                        find -= 1;
                    }
                    else
                    {
                        //incrementando o index
                        if (find < fSGI.NVoxels)
                        {
                            if (fSGI[find] != bIdOsso)
                            {
                                fSGI[find] = bIdOsso;
                                nIt++;
                                if (nIt == na_quantidade)
                                {
                                    return fSGI;
                                }
                            }
                        }
                        else
                        {
                            break;
                        }
                        find += 1;
                    }
                }
            }
            return fSGI;
        }

        ///<summary>Retorna uma microdose de origem óssea obtida copiando as fatias do fantoma em faixas de fatias
        /// cuja largura depende do ângulo de rotação acumulado por fatia.
        /// </summary>
        ///<param name="fclf">Y dá o ângulo de rotação, em graus, por fatia.</param>
        public CFantomaSGI MicroDoseOssea_Fclf(FormaCLF fclf)
        {
            Point fator = fclf.ToPointWPF();
            CFantomaSGI Saida = new CFantomaSGI(Size);
            bool bTestaBordas;
            double PI = Math.PI, alfa;
            int kAtual, iAtual, iFinal, jAtual, qtdQuery;
            // i0 is half the slice count and j0 half the column count.
            int j0 = Colunas / 2, i0 = Fatias / 2, ic;
            for (int k = 0; k < Fatias; k++)
            {
                alfa = k * fator.Y * (Math.PI / 180.0);
                if (alfa > PI)
                    alfa -= PI;
                jAtual = 0;
                bTestaBordas = false;
                // ic is the half-width of the band of output slices, growing from 0 to i0 over
                // each quarter turn of alfa. With 100 slices (i0 = 50) and 1° per slice, slice 30
                // gives alfa = π/6 and ic = 16, so output slices 34 to 66 are filled.
                if (alfa < PI / 2)
                    ic = (int)(2 * alfa * i0 / PI);
                else
                    ic = (int)(2 * (alfa - PI / 2) * i0 / PI);
                // Slice 0 fills only the central output slice. The central slice itself, or a band
                // reaching within two slices of the edge, fills every output slice.
                if (k == 0)
                    iAtual = iFinal = i0;
                else if (k == i0 || i0 - ic < 2)
                {
                    iAtual = 0;
                    iFinal = Fatias - 1;
                }
                else
                {
                    iAtual = i0 - ic;
                    iFinal = i0 + ic;
                }
                for (int i = iAtual; i <= iFinal; i++)
                    for (int j = 0; j < Linhas; j++)
                        for (int l = 0; l < Colunas; l++)
                        {
                            // For the central slice every column l writes into column j0. With the
                            // first-nonzero rule below, that column gets the first nonzero value
                            // along the row.
                            if (k == i0)
                            {
                                jAtual = j0;
                                bTestaBordas = true;
                            }
                            else if (k < Fatias)
                            {
                                jAtual = l;
                                bTestaBordas = true;
                            }
                            if (bTestaBordas)
                            {
                                // Output slice i, row j, column jAtual receives source slice k,
                                // row j, column l.
                                kAtual = Saida.VoxelAtual(i, j, jAtual);
                                // Only voxels still 0 are written. The first nonzero value copied
                                // into an output voxel is kept, and later source slices never
                                // replace it.
                                if (Saida[kAtual] == 0)
                                {
                                    qtdQuery = VoxelAtual(k, j, l);
                                    Saida[kAtual] = this[qtdQuery];
                                }
                                bTestaBordas = false;
                            }
                        }
            }
            return Saida;
        }

        ///<summary>Retorna uma esponja de Menger
        /// construída a partir do tapete de Sierpinski nas três orientações.
        /// </summary>
        ///<param name="fclf">N é o número de níveis da esponja de menger</param>
        public static CFantomaSGI EsponjaMenger_Fclf(FormaCLF fclf)
        {
            int n = fclf.ToInt();
            CBitmap FB = CBitmap.TapeteSierpinski(n);
            // A cube of edge 3^n, so n = 3 gives 27 slices.
            CFantomaSGI fsgi0 = new CFantomaSGI(FB, (int)Math.Pow(3, n));
            CFantomaSGI fsgi1 = fsgi0.ToCFantoma_TrocaOrientacaoDeTransversalPara(EnumTipoProjecao.CoronalXZ);
            CFantomaSGI fsgi2 = fsgi1.ToCFantoma_TrocaOrientacaoDeTransversalPara(EnumTipoProjecao.SagitalYZ);
            CFantomaSGI fsgi = fsgi0.Clone();
            // A voxel stays 255 only where it is 255 in the original and in both reoriented
            // copies. A 0 in any orientation removes it.
            for (int k = 0; k < fsgi.NVoxels; k++)
                if (fsgi[k] == (byte)255)
                    if ((fsgi1[k] == 0 || fsgi2[k] == 0))
                        fsgi[k] = (byte)0;
            return fsgi;
        }
        #endregion criadores microdose e esponja

        #region funcoes auxiliares
        /// <summary>
        /// Captura a energia mínima e a energia máxima das linhas de parâmetros do arquivo com dados lineares
        /// </summary>
        /// <param name="linhaMin">String com a linha da energia mínima</param>
        /// <param name="linhaMax">String com a linha da energia máxima</param>
        /// <param name="energiaMin">Obtém a menor energia existente no arquivo</param>
        /// <param name="energiaMax">Obtém a maior energia existente no arquivo</param>
        private void ObtemEnergiaMinMax(string linhaMin, string linhaMax, out float energiaMin, out float energiaMax)
        {
            // Only the first whitespace-separated value of each line is used.
            string[] valores = CStringMistas.Split(CStringMistas.cEspacoBranco, linhaMin);
            energiaMin = CConverteMistas.ToSingle(valores, 0);
            valores = CStringMistas.Split(CStringMistas.cEspacoBranco, linhaMax);
            energiaMax = CConverteMistas.ToSingle(valores, 0);
        }

        private void ObtemDoseAbsorvidaMinMax(out float doseAbsorvidaMin, out float doseAbsorvidaMax, StreamReader sr,
           Point3D ptr3dInicial_CLF, Point3D ptr3dFinal_CLF, CListPoint4D listPtr4d_IdWtRoM)
        {
            // If no line qualifies, the outputs stay at float.MaxValue and float.MinValue.
            doseAbsorvidaMin = float.MaxValue;
            doseAbsorvidaMax = float.MinValue;
            float Et;
            int x, y, z;
            string strLinha = sr.ReadLine();
            string[] valoresSub;
            // Reading stops at the first empty line. The caller rewinds the reader afterwards.
            while (!sr.EndOfStream)
            {
                if (CStringMistas.EStringNaoNulaENaoVazia(strLinha))
                    valoresSub = CStringMistas.Split(CStringMistas.cEspacoBranco, strLinha);
                else
                    return;
                //Energia, Posição X, Posição Y, Posição Z
                Et = CConverteMistas.ToSingle(valoresSub, 0);
                x = CConverteMistas.ToInt(valoresSub, 1);
                y = CConverteMistas.ToInt(valoresSub, 2);
                z = CConverteMistas.ToInt(valoresSub, 3);
                // The region is half-open on each axis: the start is included and the end
                // excluded.
                if (x >= ptr3dInicial_CLF.X && x < ptr3dFinal_CLF.X &&
                    y >= ptr3dInicial_CLF.Y && y < ptr3dFinal_CLF.Y &&
                    z >= ptr3dInicial_CLF.Z && z < ptr3dFinal_CLF.Z)
                {
                    // The phantom is indexed by slice, row and column, so the file's Z, Y and X go
                    // in that order.
                    byte id = this[z, y, x];
                    // Background voxels (id 0) and ids with no mass in the table are left out of the range.
                    if (id != 0 && Massa(id, listPtr4d_IdWtRoM) != 0)
                    {
                        Et = Et / Massa(id, listPtr4d_IdWtRoM);
                        doseAbsorvidaMin = Math.Min(Et, doseAbsorvidaMin);
                        doseAbsorvidaMax = Math.Max(Et, doseAbsorvidaMax);
                    }
                }
                strLinha = sr.ReadLine();
            }
        }

        private void ObtemDoseEquivalenteMinMax(out float doseEquivalenteMin, out float doseEquivalenteMax, StreamReader sr,
            Point3D ptr3dInicial_CLF, Point3D ptr3dFinal_CLF, CListPoint4D listPtr4d_IdWtRoM)
        {
            doseEquivalenteMin = float.MaxValue;
            doseEquivalenteMax = float.MinValue;
            float Dt, wt;
            int x, y, z;
            string strLinha = sr.ReadLine();
            string[] valoresSub;
            while (!sr.EndOfStream)
            {
                if (CStringMistas.EStringNaoNulaENaoVazia(strLinha))
                    valoresSub = CStringMistas.Split(CStringMistas.cEspacoBranco, strLinha);
                else
                    return;
                //Energia, Posição X, Posição Y, Posição Z
                Dt = CConverteMistas.ToSingle(valoresSub, 0);
                x = CConverteMistas.ToInt(valoresSub, 1);
                y = CConverteMistas.ToInt(valoresSub, 2);
                z = CConverteMistas.ToInt(valoresSub, 3);
                if (x >= ptr3dInicial_CLF.X && x < ptr3dFinal_CLF.X &&
                    y >= ptr3dInicial_CLF.Y && y < ptr3dFinal_CLF.Y &&
                    z >= ptr3dInicial_CLF.Z && z < ptr3dFinal_CLF.Z)
                {
                    byte id = this[z, y, x];
                    if (id != 0 && Massa(id, listPtr4d_IdWtRoM) != 0)
                    {
                        // The overload returns W and outputs Y, so here wt holds the mass and wr
                        // the weighting factor. Dt becomes energy × Y / W: for example Dt = 2, Y =
                        // 20 and W = 0.5 give 80.
                        wt = Massa(id, listPtr4d_IdWtRoM, out float wr);
                        Dt *= wr / wt;
                        doseEquivalenteMin = Math.Min(Dt, doseEquivalenteMin);
                        doseEquivalenteMax = Math.Max(Dt, doseEquivalenteMax);
                    }
                }
                strLinha = sr.ReadLine();
            }
        }

        /// <summary>
        /// Returns the W of the first entry whose X equals id, or 0 when none matches.
        /// </summary>
        public float Massa(byte id, CListPoint4D listPtr4d_IdWtRoM)
        {
            float wt = 0;
            for (int i = 0; i < listPtr4d_IdWtRoM.Count; i++)
                if (listPtr4d_IdWtRoM[i].X == id)
                {
                    wt = (float)listPtr4d_IdWtRoM[i].W;
                    break;
                }
            return wt;
        }

        /// <summary>
        /// Returns W as the mass and outputs Y through wt. Both are 0 when no entry matches.
        /// </summary>
        public float Massa(byte id, CListPoint4D listPtr4d_IdWtRoM, out float wt)
        {
            wt = 0;
            float massa = 0;
            for (int i = 0; i < listPtr4d_IdWtRoM.Count; i++)
                if (listPtr4d_IdWtRoM[i].X == id)
                {
                    massa = (float)listPtr4d_IdWtRoM[i].W;
                    wt = (float)listPtr4d_IdWtRoM[i].Y;
                    break;
                }
            return massa;
        }

        /// <summary>
        /// Cria um fantoma sintético de energia depositada no plano axial XY.
        /// As duas primeiras linhas do arquivo de dados lineares dão a energia mínima e a máxima;
        /// as demais dão a energia e as posições X, Y e Z do voxel.
        /// </summary>
        /// <param name="forma">Formulário que exibe o andamento</param>
        /// <param name="strNomeArquivoDadosTexto">Caminho completo dos dados</param>
        /// <returns>O fantoma de saída.</returns>
        public CFantomaSGI CriaFanSinteticoEnergiaXY(CForm forma, bool bSemTransformarLogCT, out string strTipoDose, byte tomCinzaMin, byte tomCinzaMax,
            Point3D ptr3dInicial_CLF, Point3D ptr3dFinal_CLF, string strNomeArquivoDadosTexto)
        {
            strTipoDose = "energia depositada";
            forma.Text = string.Format("Convertendo {0:s} em tons de cinza entre {1:d} e {2:d} e construindo o fantoma sintético axial (XY)...", strTipoDose, tomCinzaMin, tomCinzaMax);
            CFantomaSGI FB = new CFantomaSGI(Size, (byte)0);
            StreamReader sr = CListString.CriaLeitorArquivoTexto(strNomeArquivoDadosTexto);
            string strLinha = sr.ReadLine();
            // The first two lines of the file hold the minimum and maximum energy, so data lines
            // start on the third.
            ObtemEnergiaMinMax(strLinha, sr.ReadLine(), out float energiaMin, out float energiaMax);
            // With the log option each value v maps to ln(v + e), so 0 maps to 1 and every
            // nonnegative value stays at or above 1. The same mapping is applied to each data line
            // below, so values and range stay comparable.
            Point fatorMin = bSemTransformarLogCT ? new Point(energiaMin, tomCinzaMin) : new Point(Math.Log(energiaMin + Math.E), tomCinzaMin);
            Point fatorMax = bSemTransformarLogCT ? new Point(energiaMax, tomCinzaMax) : new Point(Math.Log(energiaMax + Math.E), tomCinzaMax);
            string[] valoresSub;
            strLinha = sr.ReadLine();
            while (!sr.EndOfStream)
            {
                if (CStringMistas.EStringNaoNulaENaoVazia(strLinha))
                    valoresSub = CStringMistas.Split(CStringMistas.cEspacoBranco, strLinha);
                else
                    break;
                //Energia, Posição X, Posição Y, Posição Z
                double energiaDespositada = CConverteMistas.ToDouble(valoresSub, 0);
                int indx = CConverteMistas.ToInt(valoresSub, 1);
                int indy = CConverteMistas.ToInt(valoresSub, 2);
                int indz = CConverteMistas.ToInt(valoresSub, 3);
                if (indx >= ptr3dInicial_CLF.X && indx < ptr3dFinal_CLF.X &&
                    indy >= ptr3dInicial_CLF.Y && indy < ptr3dFinal_CLF.Y &&
                    indz >= ptr3dInicial_CLF.Z && indz < ptr3dFinal_CLF.Z)
                {
                    // The output index is relative to the region start, while the region test uses
                    // this phantom's coordinates. The region therefore has to fit inside Size on
                    // every axis.
                    int indtotal = VoxelAtual((int)(indz - ptr3dInicial_CLF.Z), (int)(indy - ptr3dInicial_CLF.Y), (int)(indx - ptr3dInicial_CLF.X));
                    if (!bSemTransformarLogCT)
                        energiaDespositada = Math.Log(energiaDespositada + Math.E);
                    byte tomCinza = CConverteWF.ToByteSaturacao(CMatematica.InterpolacaoLinear(energiaDespositada, fatorMin, fatorMax));
                    // Several lines may hit the same voxel; the largest tone is kept.
                    if (FB[indtotal] < tomCinza)
                        FB[indtotal] = tomCinza;
                }
                strLinha = sr.ReadLine();
            }

            sr.Close();
            forma.Text = string.Format("Ajustando o fundo do fantoma sintético axial (XY) para 0 e as regiões sem {0:s} para 1...", strTipoDose);
            // Voxels that are 0 in this phantom become background 0 in the output. Voxels inside
            // it that received nothing become 1, so they stay distinguishable from the background.
            for (int i = 0; i < FB.NVoxels; i++)
            {
                if (this[i] == 0)
                {
                    if (FB[i] != 0)
                        FB[i] = (byte)0;
                }
                else if (FB[i] == 0)
                    FB[i] = (byte)1;
            }
            return FB;
        }

        /// <summary>
        /// Cria um fantoma sintético de dose absorvida no plano axial XY.
        /// A energia de cada linha do arquivo de dados lineares é dividida pela massa do órgão do voxel.
        /// </summary>
        /// <param name="forma">Formulário que exibe o andamento</param>
        /// <param name="strNomeArquivoDadosTexto">Caminho completo dos dados</param>
        /// <param name="fanSaida">O fantoma de saída.</param>
        public void CriaFanSinteticoDoseAbsorvidaXY(CForm forma, bool bSemTransformarLogCT, out string strTipoDose, byte tomCinzaMin, byte tomCinzaMax,
            Point3D ptr3dInicial_CLF, Point3D ptr3dFinal_CLF, CListPoint4D listPtr4d_IdWtRoM, string strNomeArquivoDadosTexto, ref CFantomaSGI fanSaida)
        {
            strTipoDose = "dose absorvida";
            forma.Text = string.Format("Convertendo {0:s} em tons de cinza entre {1:d} e {2:d} e construindo o fantoma sintético axial (XY)...", strTipoDose, tomCinzaMin, tomCinzaMax);
            StreamReader sr = CListString.CriaLeitorArquivoTexto(strNomeArquivoDadosTexto);
            ObtemDoseAbsorvidaMinMax(out float doseAbsorvidaMin, out float doseAbsorvidaMax, sr, ptr3dInicial_CLF, ptr3dFinal_CLF, listPtr4d_IdWtRoM);
            Point fatorMin = bSemTransformarLogCT ? new Point(doseAbsorvidaMin, tomCinzaMin) : new Point(Math.Log(doseAbsorvidaMin + Math.E), tomCinzaMin);
            Point fatorMax = bSemTransformarLogCT ? new Point(doseAbsorvidaMax, tomCinzaMax) : new Point(Math.Log(doseAbsorvidaMax + Math.E), tomCinzaMax);
            // The reader must drop its buffer before the seek. Seeking the base stream alone would
            // leave already-buffered text to be read again out of place. The second pass then
            // starts again at the first line.
            sr.DiscardBufferedData(); sr.BaseStream.Seek(0, SeekOrigin.Begin);
            fanSaida = new CFantomaSGI(Size, (byte)0);
            float Et;
            int x, y, z;
            string[] valoresSub;
            string strLinha = sr.ReadLine();
            while (!sr.EndOfStream)
            {
                if (CStringMistas.EStringNaoNulaENaoVazia(strLinha))
                    valoresSub = CStringMistas.Split(CStringMistas.cEspacoBranco, strLinha);
                else
                    break;
                Et = CConverteMistas.ToSingle(valoresSub, 0);
                x = CConverteMistas.ToInt(valoresSub, 1);
                y = CConverteMistas.ToInt(valoresSub, 2);
                z = CConverteMistas.ToInt(valoresSub, 3);
                if (x >= ptr3dInicial_CLF.X && x < ptr3dFinal_CLF.X &&
                    y >= ptr3dInicial_CLF.Y && y < ptr3dFinal_CLF.Y &&
                    z >= ptr3dInicial_CLF.Z && z < ptr3dFinal_CLF.Z)
                {
                    int index = VoxelAtual((int)(z - ptr3dInicial_CLF.Z), (int)(y - ptr3dInicial_CLF.Y), (int)(x - ptr3dInicial_CLF.X));
                    byte id = this[z, y, x];
                    float massa = Massa(id, listPtr4d_IdWtRoM);
                    // This must match the formula used in the min/max pass, because the grey scale
                    // is built from that pass's range. A mismatch pushes tones into saturation.
                    if (id != 0 && massa != 0)
                    {
                        Et = Et / massa;
                        if (!bSemTransformarLogCT)
                            Et = (float)Math.Log(Et + Math.E);
                        byte tomCinza = CConverteWF.ToByteSaturacao(CMatematica.InterpolacaoLinear(Et, fatorMin, fatorMax));
                        //Dessa maneira, o valor de saída será preenchido com o valor máximo de dose absorvida (e intensidade).
                        if (fanSaida[index] < tomCinza)
                            fanSaida[index] = tomCinza;
                    }
                }
                strLinha = sr.ReadLine();
            }

            sr.Close();
            forma.Text = string.Format("Ajustando o fundo do fantoma sintético axial (XY) para 0 e as regiões sem {0:s} para 1...", strTipoDose);
            for (int i = 0; i < fanSaida.NVoxels; i++)
            {
                if (this[i] == 0)
                {
                    if (fanSaida[i] != 0)
                        fanSaida[i] = (byte)0;
                }
                else if (fanSaida[i] == 0)
                    fanSaida[i] = (byte)1;
            }
        }

        /// <summary>
        /// Cria um fantoma sintético de dose equivalente no plano axial XY.
        /// A energia de cada linha do arquivo de dados lineares é multiplicada pelo fator de peso do órgão do voxel e dividida pela sua massa.
        /// </summary>
        /// <param name="forma">Formulário que exibe o andamento</param>
        /// <param name="strNomeArquivoDadosTexto">Caminho completo dos dados</param>
        /// <param name="fanSaida">O fantoma de saída.</param>
        public void CriaFanSinteticoDoseEquivalenteXY(CForm forma, bool bSemTransformarLogCT, out string strTipoDose, byte tomCinzaMin, byte tomCinzaMax,
            Point3D ptr3dInicial_CLF, Point3D ptr3dFinal_CLF, CListPoint4D listPtr4d_IdWtRoM, string strNomeArquivoDadosTexto, ref CFantomaSGI fanSaida)
        {
            strTipoDose = "dose equivalente";
            forma.Text = string.Format("Convertendo {0:s} em tons de cinza entre {1:d} e {2:d} e construindo o fantoma sintético axial (XY)...", strTipoDose, tomCinzaMin, tomCinzaMax);
            StreamReader sr = CListString.CriaLeitorArquivoTexto(strNomeArquivoDadosTexto);
            ObtemDoseEquivalenteMinMax(out float doseEquivalenteMin, out float doseEquivalenteMax, sr, ptr3dInicial_CLF, ptr3dFinal_CLF, listPtr4d_IdWtRoM);
            Point fatorMin = bSemTransformarLogCT ? new Point(doseEquivalenteMin, tomCinzaMin) : new Point(Math.Log(doseEquivalenteMin + Math.E), tomCinzaMin);
            Point fatorMax = bSemTransformarLogCT ? new Point(doseEquivalenteMax, tomCinzaMax) : new Point(Math.Log(doseEquivalenteMax + Math.E), tomCinzaMax);
            // Same rewind as in the absorbed-dose creator: the buffer is discarded before seeking
            // to the start.
            sr.DiscardBufferedData(); sr.BaseStream.Seek(0, SeekOrigin.Begin);
            fanSaida = new CFantomaSGI(Size, (byte)0);
            float Dt, wt;
            int x, y, z;
            string[] valoresSub;
            string strLinha = sr.ReadLine();
            while (!sr.EndOfStream)
            {
                if (CStringMistas.EStringNaoNulaENaoVazia(strLinha))
                    valoresSub = CStringMistas.Split(CStringMistas.cEspacoBranco, strLinha);
                else
                    break;
                Dt = CConverteMistas.ToSingle(valoresSub, 0);
                x = CConverteMistas.ToInt(valoresSub, 1);
                y = CConverteMistas.ToInt(valoresSub, 2);
                z = CConverteMistas.ToInt(valoresSub, 3);
                if (x >= ptr3dInicial_CLF.X && x < ptr3dFinal_CLF.X &&
                    y >= ptr3dInicial_CLF.Y && y < ptr3dFinal_CLF.Y &&
                    z >= ptr3dInicial_CLF.Z && z < ptr3dFinal_CLF.Z)
                {
                    int index = VoxelAtual((int)(z - ptr3dInicial_CLF.Z), (int)(y - ptr3dInicial_CLF.Y), (int)(x - ptr3dInicial_CLF.X));
                    byte id = this[z, y, x];
                    wt = Massa(id, listPtr4d_IdWtRoM, out float wr);
                    // As in the min/max pass, wt holds the mass (W) and wr the weighting factor
                    // (Y). Both passes must use the same formula, or tones fall outside the
                    // computed range and saturate.
                    if (id != 0 && wt != 0)
                    {
                        Dt *= wr / wt;
                        if (!bSemTransformarLogCT)
                            Dt = (float)Math.Log(Dt + Math.E);
                        byte tomCinza = CConverteWF.ToByteSaturacao(CMatematica.InterpolacaoLinear(Dt, fatorMin, fatorMax));
                        //Dessa maneira, o valor de saída será preenchido com o valor máximo de dose equivalente (e intensidade).
                        if (fanSaida[index] < tomCinza)
                            fanSaida[index] = tomCinza;
                    }
                }
                strLinha = sr.ReadLine();
            }
            sr.Close();
            forma.Text = string.Format("Ajustando o fundo do fantoma sintético axial (XY) para 0 e as regiões sem {0:s} para 1...", strTipoDose);
            for (int i = 0; i < fanSaida.NVoxels; i++)
            {
                if (this[i] == 0)
                {
                    if (fanSaida[i] != 0)
                        fanSaida[i] = (byte)0;
                }
                else if (fanSaida[i] == 0)
                    fanSaida[i] = (byte)1;
            }
        }

        /// <summary>
        /// Cria um fantoma sintético de dose equivalente média no plano axial XY
        /// a partir do fantoma sintético de dose equivalente, que é descartado.
        /// </summary>
        /// <param name="forma">Formulário que exibe o andamento</param>
        /// <param name="fanSinteticoDoseEquivalante">Fantoma sintético de dose equivalente</param>
        /// <returns>O fantoma de saída.</returns>
        public CFantomaSGI CriaFanSinteticoDoseEquivalenteMediaXY(CForm forma, out string strTipoDose,
           CFantomaSGI fanSinteticoDoseEquivalante)
        {
            strTipoDose = "dose equivalente média";
            forma.Text = string.Format("Convertendo {0:s} em tons de cinza com base no fantoma sintético axial da dose equivalente (XY) ...", strTipoDose);
            // Replaces the previous caption at once, so only this text is shown while the mean is
            // computed.
            forma.Text = string.Format("Obtendo a dose equivalente média por órgão e ajustando o fundo do fantoma sintético axial (XY) para 0 e as regiões sem {0:s} para 1...", strTipoDose);
            CFantomaSGI fanSaida = FantomaMedio(fanSinteticoDoseEquivalante);
            // The input phantom is disposed here, so the caller must not use it after this call.
            fanSinteticoDoseEquivalante.Dispose();
            for (int i = 0; i < fanSaida.NVoxels; i++)
            {
                if (this[i] == 0)
                {
                    if (fanSaida[i] != 0)
                        fanSaida[i] = (byte)0;
                }
                else if (fanSaida[i] == 0)
                    fanSaida[i] = (byte)1;
            }
            return fanSaida;
        }

        /// <summary>
        /// Cria um fantoma sintético de trajetórias primárias depositando energia no plano axial XY.
        /// As energias depositadas no mesmo voxel são somadas e somente as trajetórias com o número mínimo de pontos são desenhadas.
        /// </summary>
        /// <param name="forma">Formulário que exibe o andamento</param>
        /// <param name="strNomeArquivoEndtradaDadosTexto">Caminho completo dos dados</param>
        /// <param name="fanSaida">O fantoma de saída, ou null se não houver trajetórias com o número mínimo de pontos.</param>
        public void CriaFanSinteticoTrajetoriasXY(CForm forma, out string strTipoDose, out int NPontosMaxPorTrajetoriaObtido, int NPontosMinPorTrajetoriaRequerido, byte tomCinzaMin, byte tomCinzaMax,
            double arestaVoxel, Point3D ptr3dInicial_CLF, Point3D ptr3dFinal_CLF, string strNomeArquivoEndtradaDadosTexto, ref CFantomaSGI fanSaida)
        {
            strTipoDose = "energia depositada por trajetória";
            fanSaida = new CFantomaSGI(Size, (byte)0);
            StreamReader sr = CListString.CriaLeitorArquivoTexto(strNomeArquivoEndtradaDadosTexto);
            // All non-null lines are read into memory, and the file is closed before any
            // processing.
            CListString listStr = CListString.ToCListString_NaoNulas(sr);
            sr.Close();
            forma.Text = "Somando frações de energia depositadas no mesmo voxel e obtendo as energias máxima e mínima...";
            CListString listStrAdicionaEnergia = AdicionaEnergiaPorVoxel(listStr);
            // The dialog is modal, so this method waits for the user. On Yes the summed list is
            // written beside the input file, named with the base name plus "PorVoxel" and the text
            // extension.
            DialogResult resultado = System.Windows.Forms.MessageBox.Show("Uma lista foi criada integrando as energias por voxel.\nDeseja salvá-la na mesma pasta dos dados?", "Atenção!!!", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
            if (resultado == DialogResult.Yes)
            {
                string strEscreveDadosSoma = CStringWF.ObtemNomeBaseCompletoSemExtensao(strNomeArquivoEndtradaDadosTexto) 
                    + "PorVoxel" + CStringWF.StrExtensaoComPontoTexto(EnumTextFormat.txt);
                listStrAdicionaEnergia.Write(strEscreveDadosSoma);
            }
            // NPontosMaxPorTrajetoriaObtido is set by this call whether or not the minimum is met.
            bool bContemTrajetoriasComLimite = listStrAdicionaEnergia.ContemTrajetoriasComNLinhasLimite(CStringMistas.cEspacoBranco, NPontosMinPorTrajetoriaRequerido ,out NPontosMaxPorTrajetoriaObtido);
            // When no trajectory reaches the required number of points, fanSaida ends as null,
            // replacing the phantom allocated above. Callers must check for null.
            if (bContemTrajetoriasComLimite)
            {
                // The range covers every multi-value line, including trajectories later skipped as
                // too short. All drawn trajectories therefore share one grey scale.
                ObtemEnergiaMinMax(listStrAdicionaEnergia, CStringMistas.cEspacoBranco, out double EMin, out double EMax);
                forma.Text = string.Format("Convertendo {0:s} em tons de cinza entre {1:d} e {2:d} e construindo o fantoma sintético axial (XY) com trajetoria máxima de {3:d} pontos...", strTipoDose, tomCinzaMin, tomCinzaMax, NPontosMaxPorTrajetoriaObtido);
                double energiaDepositada, indx, indy, indz;
                int i = 0;
                string[] valoresSub;
                while (i < listStrAdicionaEnergia.Count)
                {
                    valoresSub = CStringMistas.Split(CStringMistas.cEspacoBranco, listStrAdicionaEnergia[i]);
                    // A line with a single value separates trajectories. Consecutive lines with
                    // more values form one trajectory of energy and X, Y, Z.
                    if (valoresSub.Length == 1)
                    {
                        i++;
                        continue;
                    }
                    List<Point4D> listPontos = new List<Point4D>();
                    while (valoresSub.Length != 1)
                    {
                        energiaDepositada = CConverteMistas.ToDouble(valoresSub, 0);
                        indx = CConverteMistas.ToDouble(valoresSub, 1);
                        indy = CConverteMistas.ToDouble(valoresSub, 2);
                        indz = CConverteMistas.ToDouble(valoresSub, 3);
                        // Position goes in X, Y, Z and the deposited energy in W.
                        listPontos.Add(new Point4D(indx, indy, indz, energiaDepositada));
                        i++;
                        // Stops at the end of the list, so the last trajectory is kept even
                        // without a closing separator line.
                        if (i == listStrAdicionaEnergia.Count)//terminou de ler o arquivo.
                            break;
                        valoresSub = CStringMistas.Split(CStringMistas.cEspacoBranco, listStrAdicionaEnergia[i]);
                    }
                    // i already points past this trajectory's last line, so skipping it does not
                    // read the same lines again.
                    if (listPontos.Count < NPontosMinPorTrajetoriaRequerido)
                        continue;
                    fanSaida.AdicionaTrajetoria(EMin, EMax, arestaVoxel, tomCinzaMin, tomCinzaMax, ptr3dInicial_CLF, ptr3dFinal_CLF, listPontos);
                }

                forma.Text = string.Format("Ajustando o fundo do fantoma sintético axial (XY) para 0 e as regiões sem {0:s} para 1...", strTipoDose);
                for (int k = 0; k < fanSaida.NVoxels; k++)
                {
                    if (this[k] == 0)
                    {
                        if (fanSaida[k] != 0)
                            fanSaida[k] = (byte)0;
                    }
                    else if (fanSaida[k] == 0)
                        fanSaida[k] = (byte)1;
                }
            }
            else
                fanSaida = null;
        }

        /// <summary>
        /// Captura a energia mínima e a energia máxima da lista de dados lineares, ignorando as linhas com um único valor.
        /// </summary>
        /// <param name="listStrDados_E_Voxel">Lista dos dados por energia depositada e voxel associado</param>
        /// <param name="cSeparador">Separador dos valores em cada linha</param>
        /// <param name="EMin">Obtém a menor energia existente na lista</param>
        /// <param name="EMax">Obtém a maior energia existente na lista</param>
        public void ObtemEnergiaMinMax(CListString listStrDados_E_Voxel, char cSeparador, out double EMin, out double EMax)
        {
            // With no multi-value line, the outputs stay at double.MaxValue and double.MinValue.
            EMin = double.MaxValue;
            EMax = double.MinValue;
            double energia;
            string[] valoresSub;
            for (int i = 0; i < listStrDados_E_Voxel.Count; i++)
            {
                valoresSub = CStringMistas.Split(cSeparador, listStrDados_E_Voxel[i]);
                if (valoresSub.Length == 1)
                    continue;
                energia = CConverteMistas.ToDouble(valoresSub[0]);
                EMin = Math.Min(EMin, energia);
                EMax = Math.Max(EMax, energia);
            }
            return;
        }
        #endregion funcoes auxiliares
    }
}
