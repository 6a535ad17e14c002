using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using System.IO;
using MessageBox = System.Windows.MessageBox;
using Point = System.Windows.Point;

namespace QualaLor
{
    /// <summary>
    /// Classe para fantomas 3D binários baseada em BitArray 1D.
    /// </summary>
    public partial class CFantomaBin : CFantomaBASE
    {
        #region VARIÁVEIS E PROPRIEDADES

        //Variáveis de Montagem.
        private int
            linhas,
            colunas,
            fatias;

        private int voxel;

        private Szi3D size;
        private string
            nome;
        private BitArray
            bitArray1D;

        #region PROPRIEDADES

        public int Linhas { get { return linhas; } set { linhas = value; } }
        public int Colunas { get { return colunas; } set { colunas = value; } }
        public int Fatias { get { return fatias; } set { fatias = value; } }

        public string Nome { get { return nome; } set { nome = value; } }

        public Szi3D Size
        {
            get { return size; }
            set
            {
                // Setting Size also updates the three dimensions, so NVoxels follows it.
                size = value;
                fatias = (int)size.Fatias;
                linhas = (int)size.Linhas;
                colunas = (int)size.Colunas;
            }
        }

        public BitArray BitArray1D { get { return bitArray1D; } set { bitArray1D = value; } }
        /// <summary>
        /// The product is an int, so it is only valid while rows times columns times slices fits in
        /// Int32.
        /// </summary>
        public int NVoxels { get { return linhas * fatias * colunas; } }
        public int Voxel { get { return voxel; } }
        #endregion PROPRIEDADES
        #endregion VARIÁVEIS E PROPRIEDADES

        #region CONSTRUTORES

        public CFantomaBin()
        {
            Linhas = 0;
            Colunas = 0;
            Fatias = 0;
            Size = new Szi3D(0, 0, 0);
            Nome = "";
        }

        public CFantomaBin(Szi3D sizefan)
        {
            try
            {
                Linhas = (int)sizefan.Linhas;
                Colunas = (int)sizefan.Colunas;
                Fatias = (int)sizefan.Fatias;
                Size = sizefan;
                bitArray1D = new BitArray(NVoxels);
            }
            catch (Exception ex)
            {
                // If allocation throws, only a message is shown and BitArray1D stays null.
                MessageBox.Show(ex.Message);
            }
        }

        public CFantomaBin(CFantoma fanByte)
        {
            Linhas = (int)fanByte.Linhas;
            Colunas = (int)fanByte.Colunas;
            Fatias = (int)fanByte.Fatias;
            Size = fanByte.Size;
            bitArray1D = new BitArray(NVoxels);
            bool bitval;
            for (int n = 0; n < NVoxels; n++)
            {
                // Any nonzero byte becomes true and only 0 becomes false.
                bitval = fanByte[n] == 0 ? false : true;
                bitArray1D.Set(n, bitval);
            }
        }

        public CFantomaBin(Int32 fval, Int32 lval, Int32 cval)
        {
            try
            {
                this.Linhas = lval;
                this.Colunas = cval;
                this.Fatias = fval;
                // Szi3D takes columns, rows and slices in that order, while this constructor takes
                // slices, rows and columns.
                this.Size = new Szi3D(cval, lval, fval);
                bitArray1D = new BitArray(NVoxels);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Copia.
        /// </summary>
        /// <param name="fan"></param>
        public CFantomaBin(CFantomaBin fan)
        {
            Linhas = fan.Linhas;
            Colunas = fan.Colunas;
            Fatias = fan.Fatias;
            Size = new Szi3D(Colunas, Linhas, Fatias);
            if (bitArray1D == null)
                bitArray1D = new BitArray(NVoxels);
            for (int n = 0; n < fan.NVoxels; n++)
                this[n] = fan[n];
        }

        public CFantomaBin(Point3D ptr3dfan)
        {
            try
            {
                // X is columns, Y is rows and Z is slices. Fractions are truncated.
                this.Colunas = (int)ptr3dfan.X;
                this.Linhas = (int)ptr3dfan.Y;
                this.Fatias = (int)ptr3dfan.Z;
                this.Size = new Szi3D(Colunas, Linhas, Fatias);
                bitArray1D = new BitArray(NVoxels);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        public CFantomaBin(Point3D ptr3dfan, bool bPreenchimento)
            : this(ptr3dfan)
        {
            try
            {
                // Every voxel is set to the fill value, since a new BitArray starts all false.
                for (int n = 0; n < NVoxels; n++)
                    this[n] = bPreenchimento;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        public CFantomaBin(string NomeArquivoBIN)
        {
            FileStream filestreamSIGparametros = new FileStream(NomeArquivoBIN, FileMode.Open);
            BinaryReader binaryreaderSIGparametros = new BinaryReader(filestreamSIGparametros);
            Colunas = binaryreaderSIGparametros.ReadInt32();
            Linhas = binaryreaderSIGparametros.ReadInt32();
            Fatias = binaryreaderSIGparametros.ReadInt32();
            Size = new Szi3D(Colunas, Linhas, Fatias);
            Nome = NomeArquivoBIN;

            // Everything after the three Int32 header values is read as packed bits, 8 voxels per
            // byte. The header order is columns, rows, slices. ReadBytes returns only the bytes
            // that remain, so asking for the full stream length is enough to reach the end.
            byte[] btarray1d = binaryreaderSIGparametros.ReadBytes((int)filestreamSIGparametros.Length);
            // A BitArray built from bytes has 8 bits per byte, so its length is rounded up to a
            // multiple of 8. For example, a 3x3x3 volume has 27 voxels and is stored in 4 bytes,
            // which gives 32 bits. The accessor bounds use NVoxels, not this length.
            bitArray1D = new BitArray(btarray1d);

            NomeArquivoBIN = null;
            binaryreaderSIGparametros.Close();
            filestreamSIGparametros.Close();
        }
        #endregion CONSTRUTORES

        #region MÉTODOS ESTÁTICOS
        /// <summary>
        /// Libera a memória do fantoma binário de entrada.
        /// </summary>
        /// <param name="fanbitEntrada"></param>
        public static void LiberaEAnula(CFantomaBin fanbitEntrada)
        {
            fanbitEntrada.Dispose();
            if (fanbitEntrada != null)
                fanbitEntrada = null;
        }

        /// <summary>
        /// Deleta a fatia real de saida repetida devido ao corte axial. Esta repetição deve-se ao uso de fatias nas imagens aparentemente erradas, como imagens altas e finas (por exmplo: 0.5mm nas direções 'x' e '1' desorientadas).
        /// </summary>
        /// <param name="fatiaAtual"></param>
        /// <param name="fanbitEntrada"></param>
        /// <param name="fanbitSaida"></param>
        /// <returns></returns>
        public static bool Deleta(Int32 fatiaAtual, CFantomaBin fanbitEntrada, CFantomaBin fanbitSaida)
        {
            //Cria o particionamento anterior à fatia definida na entrada.
            Szi3D szi3dFanBinSaida = new Szi3D(fanbitSaida.Colunas, fanbitSaida.Linhas, fatiaAtual);
            // The first part holds slices 0 to fatiaAtual - 1. The second, from line 219, starts
            // at fatiaAtual + 1, so slice fatiaAtual is left out of both.
            paralelepipedo paralelepipedoParticao1 = new paralelepipedo(new Point3D(0, 0, 0), szi3dFanBinSaida);
            //Corta o volume para o particionamento anterior.
            CFantomaBin cfantomaBIN_1 = CortaVolume(paralelepipedoParticao1, fanbitEntrada);
            cfantomaBIN_1.Nome = fanbitSaida.Nome;

            //Cria o particionamento posterior à fatia repetida.
            Szi3D szi3dFanBinSaida2 = new Szi3D(fanbitSaida.Colunas, fanbitSaida.Linhas, fanbitEntrada.Fatias - fatiaAtual - 1);
            paralelepipedo paralelepipedoParticao2 = new paralelepipedo(new Point3D(0, 0, (fatiaAtual + 1)), szi3dFanBinSaida2);
            //Corta o volume para o particionamento atual.
            CFantomaBin cfantomaBIN_2 = CortaVolume(paralelepipedoParticao2, fanbitEntrada);
            cfantomaBIN_2.Nome = fanbitSaida.Nome;

            //Adiciona os dois fantomas resultantes sem a fatia definida repetida.
            CFantomaBin fanbitUnido = CMatematica.AdicaoAxial(cfantomaBIN_1, cfantomaBIN_2);
            fanbitSaida.Size = new Szi3D(fanbitUnido.Colunas, fanbitUnido.Linhas, fanbitUnido.Fatias);
            fanbitSaida.BitArray1D = fanbitUnido.BitArray1D;

            return true;
        }

        /// <summary>
        /// Cria um fantoma bit, a partir de um fantoma de 8 bits e grava no Hard-disk.
        /// </summary>
        /// <param name="forma"></param>
        /// <param name="dlgOpenSGI"></param>
        public static void CriaBIT_E_SalvaSGI(Form forma, OpenFileDialog dlgOpenSGI)
        {//Operações com fantomas binários: corte de regiões de interesse (roi), corrosão/erosão, dilatação/expansão, espessamento, afinamento, preenchiento de buracos, esqueletizamento (skeleton), reconstrução da morfologia da imagem a partir da imagem esqueleto, "opening", "closing", binarização de intensidade, binarização estatística, nova...

            CFantoma cfantSGI = CFantoma.ToCFantomaEntrada(forma, dlgOpenSGI);
            CFantomaBin cfanBin = new CFantomaBin(cfantSGI);
            CIO.SalvaImagemSGI_BIT(true, cfanBin);
            //Libera e volta à operação original, cursor e padrões do form. 
            CFantoma.LiberaObjetoVoltaLegedaCursorPadroes(forma, forma.Text, cfantSGI);
        }

        /// <summary>
        /// Ajusta o fantoma segmentado para se ter o percentual de voxels novo desejado com tolerância de 0.1 voxels do fantoma de entrada verdadeiro.
        /// </summary>
        /// <param name="bVelho">Lógica do fantoma de entrada que se deseja permanecer, os nulos são preenchidos com bits novos.</param>
        /// <param name="percDesejadoNovo"></param>
        /// <returns></returns>
        public static CFantomaBin AjusteFinalBit_Det_MC(bool bVelho, double percDesejadoNovo, CFantomaBin fanbitEntrada)
        {
            // The target count is truncated toward zero. For example, 35.7% of 1000 voxels gives
            // 357.
            int nvoxelsDesejado = (int)(percDesejadoNovo * fanbitEntrada.NVoxels / 100);

            //Inverte o algoritmo SE percSaida abaixo de 50% conta os voxels da lógica de saída velha, portanto se acima de 50% conta-se os verdadeiros.
            CFantomaBin fanbitAuxiliar = fanbitEntrada.Clone();
            int nVoxelsAtual = (int)ContaVoxels(bVelho, fanbitAuxiliar);
            // A positive difference means there are too many bVelho voxels, so bVelho voxels are
            // turned into the other value. A negative difference turns the other value into
            // bVelho.
            int nBitsParaExcluirOuIncluir = nVoxelsAtual - nvoxelsDesejado;
            bool bOTnova = nBitsParaExcluirOuIncluir > 0 ? bVelho : !bVelho;
            bool bOTvelha = !bOTnova;
            int i, j, k;

            //Seta os bits opostos para os critérios da contagem dos vizinhos, conforme os critérios abaixo:
            int nBitsCorrigidos = 0;
            int nAjuste = Math.Abs(nBitsParaExcluirOuIncluir);
            // A voxel has 26 in-bounds neighbours only in the interior, so nNT + nOT < 26 holds
            // exactly for voxels on a face, edge or corner. Border voxels switch by simple
            // majority. Interior voxels switch only when at least nVizMinimoSegundoLoop of their
            // neighbours hold the other value.
            int nVizSupNovo27 = 26; //<= Número de vizinhos para a variável de saida percAjustadoNovo
            int nVizMinimoSegundoLoop = 20;
            int nViz;
            int nVizOT, nVizNT;
            // Each pass lowers the interior threshold by one, from 20 down to 1. The count is
            // tested only between passes, so a pass can correct more voxels than nAjuste.
            while (nBitsCorrigidos < nAjuste && nVizMinimoSegundoLoop > 0)
            {//Loop dos diferentes níveis de isolamento, preferencialmente as fases majoritárias. Parece se estabilizar a partir de: 'NVizinhos > 0'.

                for (i = 0; i < fanbitEntrada.Linhas; i++)
                {
                    for (j = 0; j < fanbitEntrada.Colunas; j++)
                    {
                        for (k = 0; k < fanbitEntrada.Fatias; k++)
                        {
                            if (fanbitAuxiliar[k, i, j] == bOTnova)
                            {//Apaga o isolado, critérios sobre os vizinhos.
                                // Neighbours are counted on fanbitEntrada, which stays fixed
                                // during this loop. Switches made in fanbitAuxiliar during the
                                // pass do not change later counts in the same pass.
                                nVizNT = ContaVizinhos27(bOTvelha, i, j, k, fanbitEntrada);
                                nVizOT = ContaVizinhos27(bOTnova, i, j, k, fanbitEntrada);
                                nViz = nVizNT + nVizOT;
                                if (nViz < nVizSupNovo27)
                                {
                                    if (nVizNT > nVizOT)
                                    {
                                        fanbitAuxiliar[k, i, j] = bOTvelha;
                                        nBitsCorrigidos++;
                                    }
                                }
                                else
                                {//Muito isolado entra aqui.
                                    if (nVizNT >= nVizMinimoSegundoLoop)
                                    {
                                        fanbitAuxiliar[k, i, j] = bOTvelha;
                                        nBitsCorrigidos++;
                                    }
                                }
                            }
                        }
                    }
                }
                nVizMinimoSegundoLoop--;
            }

            // The first-stage result becomes the reference for the neighbour counts. The
            // difference is then measured again, because the first stage may have overshot or
            // undershot the target.
            fanbitEntrada = fanbitAuxiliar.Clone();
            nVoxelsAtual = (int)ContaVoxels(bVelho, fanbitAuxiliar);
            nBitsParaExcluirOuIncluir = nVoxelsAtual - nvoxelsDesejado;
            bOTnova = nBitsParaExcluirOuIncluir > 0 ? bVelho : !bVelho;
            bOTvelha = !bOTnova;

            nAjuste = Math.Abs(nBitsParaExcluirOuIncluir);
            nBitsCorrigidos = 0;
            nVizMinimoSegundoLoop = 20;
            int nMaxInt = fanbitAuxiliar.NVoxels;
            int nLoopAleatorio = 0;
            int nCorrigidosCiclo = 0;
            // This random stage stops when the number of corrections equals nAjuste exactly, or
            // when a whole threshold cycle corrects nothing.
            while (nBitsCorrigidos != nAjuste)
            {//Loop aleatório.
                k = (int)CGNA.ranu(0, fanbitEntrada.Fatias);
                i = (int)CGNA.ranu(0, fanbitEntrada.Linhas);
                j = (int)CGNA.ranu(0, fanbitEntrada.Colunas);

                if (fanbitAuxiliar[k, i, j] == bOTnova)
                {//Apaga o isolado, critérios sobre os vizinhos.
                    nVizNT = ContaVizinhos27(bOTvelha, i, j, k, fanbitEntrada);
                    nVizOT = ContaVizinhos27(bOTnova, i, j, k, fanbitEntrada);
                    nViz = nVizNT + nVizOT;
                    if (nViz < nVizSupNovo27)
                    {
                        if (nVizNT > nVizOT)
                        {
                            fanbitAuxiliar[k, i, j] = bOTvelha;
                            nBitsCorrigidos++;
                        }
                    }
                    else
                    {//Muito isolado entra aqui.
                        if (nVizNT >= nVizMinimoSegundoLoop)
                        {
                            fanbitAuxiliar[k, i, j] = bOTvelha;
                            nBitsCorrigidos++;
                        }
                    }
                }
                nLoopAleatorio++;
                // After NVoxels random draws, the interior threshold drops by one. When it reaches
                // 1 it goes back to 26, so the search cycles from strict to loose again.
                if (nLoopAleatorio == nMaxInt)
                {
                    nLoopAleatorio = 0;
                    nVizMinimoSegundoLoop--;
                    if (nVizMinimoSegundoLoop == 1)
                    {
                        if (nBitsCorrigidos == nCorrigidosCiclo) break;
                        nCorrigidosCiclo = nBitsCorrigidos;
                        nVizMinimoSegundoLoop = nVizSupNovo27;
                    }
                }
            }
            return fanbitAuxiliar;

        }

        /// <summary>
        /// Retorna um vetorPtr2d de pontos (2), cujo x é o Fator de Conectividade e o y NMinViz3x3x3 empírico.
        /// </summary>
        /// <param name="NMinViz3x3x3"></param>
        /// <returns></returns>
        public static System.Drawing.Point[] VTIPtr2dViz_TotalX_MinY(int NMinViz3x3x3)
        {
            // The four entries pair the number of in-bounds neighbours a voxel can have with a
            // minimum scaled to that number: 7 at a corner, 11 on an edge, 17 on a face and 26 in
            // the interior.
            double NTotalViz3x3x3 = 26;
            int FatorAt1 = 7, FatorAt2 = 11, FatorAt3 = 17;
            double n1 = FatorAt1 / NTotalViz3x3x3;
            double n2 = FatorAt2 / NTotalViz3x3x3;
            double n3 = FatorAt3 / NTotalViz3x3x3;
            // The scaled minima are truncated and then raised to at least 1, 2 and 3. For example,
            // NMinViz3x3x3 = 13 gives 7/26*13 = 3.5, which becomes 3. It gives 11/26*13 = 5.5,
            // which becomes 5, and 17/26*13 = 8.5, which becomes 8. The interior keeps 13.
            int vizMin1 = (int)Math.Max(1, n1 * NMinViz3x3x3);
            int vizMin2 = (int)Math.Max(2, n2 * NMinViz3x3x3);
            int vizMin3 = (int)Math.Max(3, n3 * NMinViz3x3x3);
            System.Drawing.Point[] vtiPtr2dNTotalX_NMinViz3x3x3Y = new System.Drawing.Point[]
                        {
							new System.Drawing.Point(FatorAt1, vizMin1),
                            new System.Drawing.Point(FatorAt2, vizMin2),
                            new System.Drawing.Point(FatorAt3, vizMin3),
                            new System.Drawing.Point((int)NTotalViz3x3x3, NMinViz3x3x3)
                        };

            return vtiPtr2dNTotalX_NMinViz3x3x3Y;
        }

        /// <summary>
        /// Retorna o NMin de vizinho 3x3x3 para a contabilização de conectividade 27.
        /// </summary>
        /// <param name="NTotalVizAtual"></param>
        /// <param name="vtiPtr2dViz_TotalX_MinY"></param>
        /// <returns></returns>
        public static int NMinVizAtual3x3x3(int NTotalVizAtual, System.Drawing.Point[] vtiPtr2dViz_TotalX_MinY)
        {
            // When the neighbour total is not in the table, the result stays 0. This happens, for
            // example, when a dimension is smaller than 3 and totals other than 7, 11, 17 and 26
            // occur.
            int nDevolvido = 0;
            for (int n = 0; n < vtiPtr2dViz_TotalX_MinY.Length; n++)
            {
                if (NTotalVizAtual == vtiPtr2dViz_TotalX_MinY[n].X)
                {
                    nDevolvido = vtiPtr2dViz_TotalX_MinY[n].Y;
                    break;
                }
            }

            return nDevolvido;
        }

        /// <summary>
        /// Adiciona conexões por teste de 27 vizinhos a um FAN Bit, sendo os voxels ajustados para o 'true'.
        /// </summary>
        /// <param name="NMinVizConexaoTrue"></param>
        /// <param name="fanbitEntrada"></param>
        /// <returns></returns>
        public static CFantomaBin AdicionaConexaoTrueBit_MC(int NMinVizConexaoTrue, CFantomaBin fanbitEntrada)
        {
            CFantomaBin fanbitAuxiliar = fanbitEntrada.Clone();
            int kviz, iviz, jviz;
            int nViz = 0;
            int NMinVizAtual;
            int vmaxIterar = fanbitEntrada.NVoxels; //Número máximo de iterações incluindo todas as seleções dos voxels da intensidade válida (TRUE).
            bool? bTrueAtual;
            bool bResu = true;
            while (bResu && vmaxIterar > 0)
            {
                vmaxIterar--;
                bResu = false;
                for (int k = 0; k < fanbitEntrada.Fatias; k++)
                {
                    for (int i = 0; i < fanbitEntrada.Linhas; i++)
                    {
                        for (int j = 0; j < fanbitEntrada.Colunas; j++)
                        {
                            if (fanbitAuxiliar[k, i, j])
                            {
                                //Obtem o 3x3x3 atual. 
                                nViz = ContaVizinhos27(true, i, j, k, out NMinVizAtual, NMinVizConexaoTrue, fanbitAuxiliar);
                                // A true voxel whose true-neighbour count is at or below the
                                // scaled minimum gets one random false neighbour set to true. The
                                // outer loop repeats while any pass changes something, up to
                                // NVoxels passes.
                                if (nViz <= NMinVizAtual && ContaVizinhos27(false, i, j, k, fanbitAuxiliar) > 0)
                                {
                                    // The draw is repeated until it finds an in-bounds neighbour
                                    // that is still false.
                                    do
                                    {//Busca aleatória de uma posição do voxel que seja TRUE.
                                        ObtemLocalizacaoTrue27_MC(i, j, k, out iviz, out jviz, out kviz, fanbitAuxiliar);
                                        bTrueAtual = fanbitAuxiliar[kviz, iviz, jviz];
                                    }
                                    while (bTrueAtual.Value == true);
                                    fanbitAuxiliar[kviz, iviz, jviz] = true;
                                    if (bResu == false) bResu = true; //Algum voxel foi ajustado retorna true para repetir o algoritmo até que não haja mudanças.
                                }
                            }
                        }
                    }
                }
            }
            return fanbitAuxiliar;
        }

        /// <summary>
        /// Retorna uma posição iviz, jviz e kviz de um voxel true que esteja dentro da vizinhança 3x3x3 de i, j, k. Sendo não aceito i, j, k.
        /// </summary>
        /// <param name="i"></param>
        /// <param name="j"></param>
        /// <param name="k"></param>
        /// <param name="iviz"></param>
        /// <param name="jviz"></param>
        /// <param name="kviz"></param>
        /// <param name="fanbitEntrada"></param>
        public static void ObtemLocalizacaoTrue27_MC(int i, int j, int k, out int iviz, out int jviz, out int kviz, CFantomaBin fanbitEntrada)
        {
            // The collection holds the 26 offsets around the centre and leaves out the centre
            // itself. Points outside the volume are rejected and drawn again. The value of the
            // chosen voxel is not tested here, so the caller checks it.
            int NVizinhos27 = 26; //Total de vizinhos 3x3x3 não centralizado.
            Point3DCollection collptr3d27 = new Point3DCollection();

            for (int n = k - 1; n <= k + 1; n++)
            {
                for (int m = i - 1; m <= i + 1; m++)
                {
                    for (int l = j - 1; l <= j + 1; l++)
                    {
                        if (n != k || m != i || l != j)
                            collptr3d27.Add(new Point3D(l, m, n));
                    }
                }
            }

            bool? bValork;
            do
            {//Busca aleatória de onde o voxel atual é true.
                int nvizh = (int)CGNA.ranu(0, NVizinhos27);
                Point3D ptr3dViz = collptr3d27[nvizh];
                jviz = (int)ptr3dViz.X;
                iviz = (int)ptr3dViz.Y;
                kviz = (int)ptr3dViz.Z;
                if (jviz < 0 || jviz > fanbitEntrada.Colunas - 1 || iviz < 0 || iviz > fanbitEntrada.Linhas - 1 || kviz < 0 || kviz > fanbitEntrada.Fatias - 1)
                    bValork = true;
                else bValork = false;
            } while (bValork.Value == true);

        }

        /// <summary>
        /// Apaga por aumento ou redução da igualdade dos vizinhos, podendo ser decrescente ou acrescentando da menor para maior.
        /// </summary>
        /// <param name="bVelho"></param>
        /// <param name="NVizNovo27Inicial"></param>
        /// <param name="NVizNovo27Final"></param>
        /// <param name="percLimiteNovo">Percentual limite na Saída para abandonar o loop.</param>
        /// <param name="fanbitEntrada"></param>
        public static CFantomaBin ApagaBitIgualdade_Det(bool bVelho, int NVizNovo27Inicial, int NVizNovo27Final, double percLimiteNovo, CFantomaBin fanbitEntrada)
        {
            bool bOTvelha = bVelho;
            bool bOTnova = !bOTvelha;
            CFantomaBin fanbitAuxiliar = fanbitEntrada.Clone();
            double takePercentual;
            int nVizVazio, NVizNovo;
            int i, j, k;
            if (NVizNovo27Inicial <= NVizNovo27Final)
            {
                for (NVizNovo = NVizNovo27Inicial; NVizNovo <= NVizNovo27Final; NVizNovo++)
                {
                    for (k = 0; k < fanbitEntrada.Fatias; k++)
                    {
                        for (i = 0; i < fanbitEntrada.Linhas; i++)
                        {
                            for (j = 0; j < fanbitEntrada.Colunas; j++)
                            {
                                if (fanbitAuxiliar[k, i, j] == bOTvelha)
                                {//Apaga o isolado, critérios sobre os vizinhos.
                                    // Only voxels whose count of new-value neighbours is exactly
                                    // the current level switch. Counts come from the unchanged
                                    // input, so each level acts on the original neighbourhoods.
                                    nVizVazio = ContaVizinhos27(bOTnova, i, j, k, fanbitEntrada);
                                    if (nVizVazio == NVizNovo) fanbitAuxiliar[k, i, j] = bOTnova;
                                }
                            }
                        }
                    }

                    // The level loop stops as soon as the new value reaches the limit percentage.
                    // Otherwise it runs through every level between the two bounds.
                    takePercentual = CEstatistica.Percentual(bOTnova, fanbitAuxiliar);
                    if (takePercentual >= percLimiteNovo)
                    {
                        break;
                    }
                }
            }
            else
            {
                for (NVizNovo = NVizNovo27Inicial; NVizNovo >= NVizNovo27Final; NVizNovo--)
                {
                    for (k = 0; k < fanbitEntrada.Fatias; k++)
                    {
                        for (i = 0; i < fanbitEntrada.Linhas; i++)
                        {
                            for (j = 0; j < fanbitEntrada.Colunas; j++)
                            {
                                if (fanbitAuxiliar[k, i, j] == bOTvelha)
                                {//Apaga o isolado, critérios sobre os vizinhos.
                                    nVizVazio = ContaVizinhos27(bOTnova, i, j, k, fanbitEntrada);
                                    if (nVizVazio == NVizNovo) fanbitAuxiliar[k, i, j] = bOTnova;
                                }
                            }
                        }
                    }
                    takePercentual = CEstatistica.Percentual(bOTnova, fanbitAuxiliar);
                    if (takePercentual >= percLimiteNovo)
                    {
                        break;
                    }
                }
            }
            return fanbitAuxiliar;
        }

        /// <summary>
        /// Apaga por aumento ou redução da desigualdade dos vizinhos, podendo ser decrescente ou acrescentando da menor para maior.
        /// </summary>
        /// <param name="bVelho"></param>
        /// <param name="NVizNovo27Inicial"></param>
        /// <param name="NVizNovo27Final"></param>
        /// <param name="percLimiteNovo"></param>
        /// <param name="fanbitEntrada"></param>
        /// <returns></returns>
        public static CFantomaBin ApagaBitDesigualdade_Det(bool bVelho, int NVizNovo27Inicial, int NVizNovo27Final, double percLimiteNovo, CFantomaBin fanbitEntrada)
        {
            bool bOTvelha = bVelho;
            bool bOTnova = !bOTvelha;
            CFantomaBin fanbitAuxiliar = fanbitEntrada.Clone();
            double takePercentual;
            int nVizOT, nVizNT, NVizNovo;
            int i, j, k;

            if (NVizNovo27Inicial <= NVizNovo27Final)
            {
                for (NVizNovo = NVizNovo27Inicial; NVizNovo <= NVizNovo27Final; NVizNovo++)
                {
                    for (k = 0; k < fanbitEntrada.Fatias; k++)
                    {
                        for (i = 0; i < fanbitEntrada.Linhas; i++)
                        {
                            for (j = 0; j < fanbitEntrada.Colunas; j++)
                            {
                                if (fanbitAuxiliar[k, i, j] == bOTvelha)
                                {//Apaga o isolado, critérios sobre os vizinhos.
                                    // This overload returns the neighbour count and, through
                                    // nVizOT, the scaled minimum for NVizNovo. The comparison is
                                    // therefore between a count and a threshold, not between two
                                    // counts.
                                    nVizNT = ContaVizinhos27(bOTnova, i, j, k, out nVizOT, NVizNovo, fanbitEntrada);
                                    // On an ascending sweep, voxels with few new-value neighbours
                                    // switch. On a descending sweep, at line 622, voxels with many
                                    // switch.
                                    if (nVizNT <= nVizOT) fanbitAuxiliar[k, i, j] = bOTnova;
                                }
                            }
                        }
                    }

                    takePercentual = CEstatistica.Percentual(bOTnova, fanbitAuxiliar);
                    if (takePercentual >= percLimiteNovo)
                    {
                        break;
                    }
                }
            }
            else
            {
                for (NVizNovo = NVizNovo27Inicial; NVizNovo >= NVizNovo27Final; NVizNovo--)
                {
                    for (k = 0; k < fanbitEntrada.Fatias; k++)
                    {
                        for (i = 0; i < fanbitEntrada.Linhas; i++)
                        {
                            for (j = 0; j < fanbitEntrada.Colunas; j++)
                            {
                                if (fanbitAuxiliar[k, i, j] == bOTvelha)
                                {//Apaga o isolado, critérios sobre os vizinhos.
                                    nVizNT = ContaVizinhos27(bOTnova, i, j, k, out nVizOT, NVizNovo, fanbitEntrada);
                                    if (nVizNT >= nVizOT) fanbitAuxiliar[k, i, j] = bOTnova;
                                }
                            }
                        }
                    }
                    takePercentual = CEstatistica.Percentual(bOTnova, fanbitAuxiliar);
                    if (takePercentual >= percLimiteNovo)
                    {
                        break;
                    }
                }
            }
            return fanbitAuxiliar;
        }

        /// <summary>
        /// É um dos métodos mais poderosos de socialização e atualização da aparência, pode tornar o fantoma curiosamente regular e atualizado com 16 bits pode-se obter várias fases, variar os percentuais e renovar a aparência: percRemocaoVoxelNT do BIT neste método algorítmico exerce papel fundamental para diferenciar a micro-estrutura.
        /// </summary>
        /// <param name="bVelho"></param>
        /// <param name="percLimiteNovo">Percentual limite na Saída para abandonar o loop.</param>
        /// <param name="fanbitEntrada"></param>
        /// <returns></returns>
        public static CFantomaBin ApagaBitIsolado_Det(bool bVelho, double percLimiteNovo, CFantomaBin fanbitEntrada)
        {
            CFantomaBin fanbitAuxiliar = fanbitEntrada.Clone();
            bool bOTvelha = bVelho;
            bool bOTnova = !bOTvelha;
            int nVizOT, nVizNT;
            // As in the final adjustment, a total below 26 marks a border voxel, and border voxels
            // switch by majority. Interior voxels need at least nVizNovo27F new-value neighbours.
            int nVizNovo27I = 26; //<= Número de vizinhos para a variável de saida percAjustadoNovo
            int nVizNovo27F = 22;
            for (; ; )
            {
                int nViz;
                for (int k = 0; k < fanbitEntrada.Fatias; k++)
                {
                    for (int i = 0; i < fanbitEntrada.Linhas; i++)
                    {
                        for (int j = 0; j < fanbitEntrada.Colunas; j++)
                        {
                            if (fanbitAuxiliar[k, i, j] == bOTvelha)
                            {//Apaga o isolado, critérios sobre os vizinhos.
                                // Counts are read from fanbitEntrada, which is never updated here.
                                // Each pass starts from the original neighbourhoods, so a lower
                                // threshold can only add switches.
                                nVizNT = ContaVizinhos27(bOTnova, i, j, k, fanbitEntrada);
                                nVizOT = ContaVizinhos27(bOTvelha, i, j, k, fanbitEntrada);
                                nViz = nVizNT + nVizOT;
                                if (nViz < nVizNovo27I)
                                {//Vizinhanças mais isoladas fazem apagamentos majoritários, mais voxels como TRUE.                    
                                    if (nVizNT > nVizOT)
                                        fanbitAuxiliar[k, i, j] = bOTnova;
                                }
                                else
                                {//Vizinhanças acima do percRemocao fazem apagamentos minoritários, mais voxels como FALSE.
                                    if (nVizNT >= nVizNovo27F)
                                    {//Esse nível é o ponto focal de ajuste fino de socialização.
                                        fanbitAuxiliar[k, i, j] = bOTnova;
                                    }
                                }
                            }
                        }
                    }
                }

                double takePercentual = CEstatistica.Percentual(bOTnova, fanbitAuxiliar);
                if (takePercentual >= percLimiteNovo)
                {
                    break;
                }
                // The interior threshold falls from 22 to 13, which is 26/2. That gives at most
                // ten passes before the loop gives up without reaching the limit.
                if (nVizNovo27F > nVizNovo27I / 2)
                {
                    nVizNovo27F--; //Diminui o percentual com a saída x entrada até o limite estabelecido com o usuário.
                }
                else
                    break;
            }
            return fanbitAuxiliar;
        }

        /// <summary>
        /// FantomaBin sintético com uso de sementes.
        /// </summary>
        /// <param name="bNovo"></param>
        /// <param name="percAmostraVoxels">Percentual total de vozels de acordo com o tamanho final do fantoma.</param>
        /// <param name="percSementesVoxels">Percentual de voxels para a vizinhança.</param>
        /// <param name="ptr3d_NC_NL_NF"></param>
        /// <returns></returns>
        public static CFantomaBin FantomaSinteticoBinario_Sementes(bool bNovo, double percAmostraVoxels, double percSementesVoxels, Point3D ptr3d_NC_NL_NF)
        {
            CFantomaBin fanbitSaida = new CFantomaBin(ptr3d_NC_NL_NF, !bNovo);
            // The seed count is a percentage of a percentage. For example, 100x100x100 voxels at
            // 30% is 300000, and 10% of that gives 30000 seeds. Both values are truncated.
            uint totalVoxels = (uint)((percAmostraVoxels * fanbitSaida.NVoxels) / 100);
            uint totalSementes = ((uint)((percSementesVoxels * totalVoxels) / 100));
            int voxel;
            uint n = 0;
            while (n < totalSementes)
            {
                voxel = CGNA.randNativo.Next(0, fanbitSaida.NVoxels);
                // Only voxels that still hold the background value are counted, so n equals the
                // number of distinct voxels switched.
                if (fanbitSaida[voxel] == !bNovo)
                {
                    fanbitSaida[voxel] = bNovo;
                    n++;
                }
            }
            return fanbitSaida;
        }

        /// <summary>
        /// Aleatória com agrupamentos de blocos em cruz com seis posições, super rápido e interessante comparado ao de sementes.
        /// </summary>
        /// <param name="bNovo"></param>
        /// <param name="percAmostraVoxels">Percentual total de vozels de acordo com o tamanho final do fantoma.</param>
        /// <param name="percSementesVoxels">Percentual de voxels para a vizinhança.</param>
        /// <param name="ptr3d_NC_NL_NF"></param>
        /// <returns></returns>
        public static CFantomaBin FantomaSinteticoBinario_SementesBlocosEmCruz3(bool bNovo, double percAmostraVoxels, double percSementesVoxels, Point3D ptr3d_NC_NL_NF)
        {
            bool bOT = !bNovo;
            CFantomaBin fanbitSaida = new CFantomaBin(ptr3d_NC_NL_NF, bOT);
            uint totalVoxels = (uint)((percAmostraVoxels * fanbitSaida.NVoxels) / 100);
            uint totalSementes = ((uint)((percSementesVoxels * totalVoxels) / 100));
            int n2d7;
            uint n = 0;
            int nFalhas = 0;
            while (n < totalSementes)
            {
                if (nFalhas >= fanbitSaida.NVoxels)
                {
                    if (!ExisteSementeValida(bOT, fanbitSaida)) break;
                    nFalhas = 0;
                }
                nFalhas++;
                int k = CGNA.randNativo.Next(0, fanbitSaida.Fatias);
                int i = CGNA.randNativo.Next(0, fanbitSaida.Linhas);
                int j = CGNA.randNativo.Next(0, fanbitSaida.Colunas);
                if (fanbitSaida[k, i, j] == bOT)
                {//Validação da seleção buscando que a região não tenha conectividade em bNovo.
                    n2d7 = CFantomaBin.ContaVizinhos7(bOT, i, j, k, fanbitSaida);
                    // A seed is accepted only when all six face neighbours hold the background
                    // value. A voxel on the volume boundary has fewer than six in-bounds face
                    // neighbours, so it is never a seed centre.
                    if (n2d7 == 6)
                    {
                        nFalhas = 0;
                        fanbitSaida[k, i, j] = bNovo;
                        n++;
                        // Each arm of the cross counts toward the total, and the total is checked
                        // after every voxel, so the final count is exactly totalSementes.
                        if (n == totalSementes) break;
                        //Bloco de sobreamostragem em cruz nas três direções sendo agrupadas, todos os testes de borda excluem exceções.
                        if (j > 0)//x mínimo, sendo que zero é x mínimo.
                        {
                            fanbitSaida[k, i, j - 1] = bNovo;
                            n++;
                            if (n == totalSementes) break;
                        }
                        if (j < fanbitSaida.Colunas - 1)//x máximo.
                        {
                            fanbitSaida[k, i, j + 1] = bNovo;
                            n++;
                            if (n == totalSementes) break;
                        }
                        if (i > 0)//y mínimo.
                        {
                            fanbitSaida[k, i - 1, j] = bNovo;
                            n++;
                            if (n == totalSementes) break;
                        }
                        if (i < fanbitSaida.Linhas - 1)//y máximo.
                        {
                            fanbitSaida[k, i + 1, j] = bNovo;
                            n++;
                            if (n == totalSementes) break;
                        }
                        if (k > 0)//z mínimo.
                        {
                            fanbitSaida[k - 1, i, j] = bNovo;
                            n++;
                            if (n == totalSementes) break;
                        }
                        if (k < fanbitSaida.Fatias - 1)//z máximo.
                        {
                            fanbitSaida[k + 1, i, j] = bNovo;
                            n++;
                            if (n == totalSementes) break;
                        }
                    }
                }
            }
            return fanbitSaida;
        }

        private static bool ExisteSementeValida(bool bOT, CFantomaBin fanbit)
        {
            for (int k = 0; k < fanbit.Fatias; k++)
                for (int i = 0; i < fanbit.Linhas; i++)
                    for (int j = 0; j < fanbit.Colunas; j++)
                        if (fanbit[k, i, j] == bOT && ContaVizinhos7(bOT, i, j, k, fanbit) == 6)
                            return true;
            return false;
        }

        /// <summary>
        /// Acrescenta novos clusters no fantoma sendo a maioria denso.
        /// </summary>
        /// <param name="bUsandoNT">Se verdadeiro, o comprimento do canal é obtido pela distribuição com os parâmetros de colecaoPtr2dCLFGamaDelta; caso contrário, pelas distribuições acumuladas.</param>
        /// <param name="NAmostras"></param>
        /// <param name="NMinimoVizinhosCluster">Número mínimo de vizinhos para a conectividade de clusters.</param>
        /// <param name="ptr3dProbAcumuladaCLF"></param>
        /// <param name="colecaoPtr2dCLFMinMaxX"></param>
        /// <param name="colecaoPtr2dCLFGamaDelta"></param>
        /// <param name="colecaoPtr2dXYorAcumColunas"></param>
        /// <param name="colecaoPtr2dXYorAcumLinhas"></param>
        /// <param name="colecaoPtr2dXYorAcumFatias"></param>
        /// <param name="fanbit"></param>
        public static void FantomaSinteticoBinario_AdicionaClusters(bool bUsandoNT, uint NAmostras, int NMinimoVizinhosCluster, Point3D ptr3dProbAcumuladaCLF, PointCollection colecaoPtr2dCLFMinMaxX, PointCollection colecaoPtr2dCLFGamaDelta, PointCollection colecaoPtr2dXYorAcumColunas, PointCollection colecaoPtr2dXYorAcumLinhas, PointCollection colecaoPtr2dXYorAcumFatias, CFantomaBin fanbit)
        {
            int nol; //Orientação do canal: 1 colunas, 2 linhas, 3 fatias.
            int canalAtual;
            int nViz;
            int nIteracoes = 0;
            int nMaxIteracoes = fanbit.NVoxels / 2;
            int nVoxelAtual;
            int linhaAtual, colunaAtual, fatiaAtual;
            int posicaoAtualizada;
            int nAntes = 0;
            int n = 0;
            //Variáveis dados.
            double noReal;
            double ptrU = 0, ptrVAux1 = 0, ptrVAux2 = 0;
            double percLimCyl = 0;
            PointCollection xyOrAcumAtual = new PointCollection();
            Random randGNA = CGNA.randNativo;
            bool nsdSomarSubtrair;
            bool bSaida = false;
            while (n < NAmostras)
            {//Será adicionado 1 canal por vez, até que o número de AMOSTRAS seja atingido.
                nIteracoes++;
                //Escolha da orientação.
                noReal = randGNA.NextDouble();

                // The orientation is drawn from cumulative probabilities: X is the upper limit for
                // columns and Y the upper limit for rows. Anything above Y goes to slices, so X <=
                // Y <= 1 is expected.
                if (noReal < ptr3dProbAcumuladaCLF.X)
                {
                    nol = 1;
                    xyOrAcumAtual = colecaoPtr2dXYorAcumColunas;
                    if (bUsandoNT)
                    {
                        ptrU = colecaoPtr2dCLFMinMaxX[0].X;
                        ptrVAux1 = colecaoPtr2dCLFMinMaxX[0].Y;
                        ptrVAux2 = colecaoPtr2dCLFGamaDelta[0].X;
                        percLimCyl = colecaoPtr2dCLFGamaDelta[0].Y; //Delta do Cluster atual.
                    }
                }
                else if (noReal < ptr3dProbAcumuladaCLF.Y)
                {
                    nol = 2;
                    xyOrAcumAtual = colecaoPtr2dXYorAcumLinhas;
                    if (bUsandoNT)
                    {
                        ptrU = colecaoPtr2dCLFMinMaxX[1].X;
                        ptrVAux1 = colecaoPtr2dCLFMinMaxX[1].Y;
                        ptrVAux2 = colecaoPtr2dCLFGamaDelta[1].X;
                        percLimCyl = colecaoPtr2dCLFGamaDelta[1].Y;
                    }
                }
                else
                {
                    nol = 3;
                    xyOrAcumAtual = colecaoPtr2dXYorAcumFatias;
                    if (bUsandoNT)
                    {
                        ptrU = colecaoPtr2dCLFMinMaxX[2].X;
                        ptrVAux1 = colecaoPtr2dCLFMinMaxX[2].Y;
                        ptrVAux2 = colecaoPtr2dCLFGamaDelta[2].X;
                        percLimCyl = colecaoPtr2dCLFGamaDelta[2].Y;
                    }
                }

                int lctm = 1;
                if (bUsandoNT)
                    lctm = (int)((ptrVAux1 - ptrU) * CGNA.rannt(percLimCyl, ptrVAux2) + ptrU + 0.5);
                else
                {
                    noReal = randGNA.NextDouble();
                    // This inverts the cumulative length table by linear interpolation between the
                    // two points that bracket the draw. If the draw falls outside the table, the
                    // length stays 1.
                    for (int m = 0; m < xyOrAcumAtual.Count - 1; m++)
                        if (noReal >= xyOrAcumAtual[m].Y && noReal < xyOrAcumAtual[m + 1].Y)
                        {
                            lctm = (int)(CMatematica.InterpolacaoLinear(true, noReal, xyOrAcumAtual[m], xyOrAcumAtual[m + 1]) + 0.5);
                            break;
                        }
                }

                nsdSomarSubtrair = randGNA.NextDouble() >= 0.5;

                //Atualização da posição, cruza o limite e altera o valor binário original.
                nVoxelAtual = randGNA.Next(0, fanbit.NVoxels);

                linhaAtual = fanbit.LinhaAtual(nVoxelAtual);
                colunaAtual = fanbit.ColunaAtual(nVoxelAtual);
                fatiaAtual = fanbit.FatiaAtual(nVoxelAtual);
                if (!fanbit[nVoxelAtual])
                {
                    canalAtual = 0;
                    int li = linhaAtual; int cj = colunaAtual; int fk = fatiaAtual; posicaoAtualizada = nVoxelAtual;
                    nAntes = n;
                    // The walk takes up to lctm + 1 steps, because the test is <=. It stops at the
                    // volume edge. The index computed after a step out of bounds is never read,
                    // because this condition fails first.
                    while (li >= 0 && li < fanbit.Linhas && cj >= 0 && cj < fanbit.Colunas && fk >= 0 && fk < fanbit.Fatias && canalAtual <= lctm)
                    {//Loop simples, forma a partir de um voxel.
                        if (!fanbit[posicaoAtualizada])
                        {
                            nViz = CFantomaBin.ContaVizinhos27(true, li, cj, fk, fanbit);
                            // A false voxel becomes true only when at least NMinimoVizinhosCluster
                            // of its 26 neighbours are already true. This makes the new voxels
                            // grow onto existing clusters.
                            if (nViz >= NMinimoVizinhosCluster)
                            {
                                fanbit[posicaoAtualizada] = true;
                                n++;
                                if (n == NAmostras)
                                {
                                    bSaida = true;
                                    break;
                                }
                            }
                        }

                        if (nsdSomarSubtrair)
                        {
                            switch (nol)
                            {
                                case (1): cj++; break;
                                case (2): li++; break;
                                default: fk++; break;
                            }
                        }
                        else
                        {
                            switch (nol)
                            {
                                case (1): cj--; break;
                                case (2): li--; break;
                                default: fk--; break;
                            }
                        }

                        canalAtual++;
                        posicaoAtualizada = fanbit.VoxelAtual(fk, li, cj);
                    }
                }
                if (bSaida) return;

                // After NVoxels/2 draws, if the last draw added nothing, the neighbour minimum is
                // lowered by one, but never below 2. This prevents the loop from stalling on a
                // sparse volume.
                if (n == nAntes && nIteracoes >= nMaxIteracoes && NMinimoVizinhosCluster > 2)
                {
                    NMinimoVizinhosCluster--;
                    nIteracoes = 0;
                }
            }
        }

        /// <summary>
        /// Acrescenta novos clusters no fantoma sendo a maioria denso com BU.
        /// </summary>
        /// <param name="NAmostras"></param>
        /// <param name="NMinimoVizinhosCluster">Número mínimo de vizinhos para a conectividade de clusters.</param>
        /// <param name="ptr3dProbAcumuladaCLF"></param>
        /// <param name="colecaoPtr2dCLFMinMaxX"></param>
        /// <param name="colecaoPtr3dCLFAlfaBetaKapa"></param>
        /// <param name="colecaoPtr2dXYorAcumColunas"></param>
        /// <param name="colecaoPtr2dXYorAcumLinhas"></param>
        /// <param name="colecaoPtr2dXYorAcumFatias"></param>
        /// <param name="fanbit"></param>
        public static void FantomaSinteticoBinario_AdicionaClusters_BU(uint NAmostras, int NMinimoVizinhosCluster, Point3D ptr3dProbAcumuladaCLF, PointCollection colecaoPtr2dCLFMinMaxX, Point3DCollection colecaoPtr3dCLFAlfaBetaKapa, PointCollection colecaoPtr2dXYorAcumColunas, PointCollection colecaoPtr2dXYorAcumLinhas, PointCollection colecaoPtr2dXYorAcumFatias, CFantomaBin fanbit)
        {
            int nol; //Orientação do canal: 1 colunas, 2 linhas, 3 fatias.
            int canalAtual;
            int nViz;
            int nIteracoes = 0;
            int nMaxIteracoes = fanbit.NVoxels / 2;
            int nVoxelAtual;
            int linhaAtual, colunaAtual, fatiaAtual;
            int posicaoAtualizada;
            int nAntes = 0;
            int n = 0;
            //Variáveis dados.
            double noReal;
            double ptrU = 0, ptrVAux1 = 0, ptrVAux2 = 0, ptrKAux0 = 0;
            double percLimCyl = 0;
            PointCollection xyOrAcumAtual = new PointCollection();
            Random randGNA = CGNA.randNativo;
            bool nsdSomarSubtrair;
            bool bSaida = false;
            while (n < NAmostras)
            {//Será adicionado 1 canal por vez, até que o número de AMOSTRAS seja atingido.
                nIteracoes++;
                //Escolha da orientação.
                noReal = randGNA.NextDouble();

                if (noReal < ptr3dProbAcumuladaCLF.X)
                {
                    nol = 1;
                    xyOrAcumAtual = colecaoPtr2dXYorAcumColunas;
                    ptrU = colecaoPtr2dCLFMinMaxX[0].X;
                    ptrVAux1 = colecaoPtr2dCLFMinMaxX[0].Y;
                    ptrVAux2 = colecaoPtr3dCLFAlfaBetaKapa[0].X;
                    percLimCyl = colecaoPtr3dCLFAlfaBetaKapa[0].Y;
                    ptrKAux0 = colecaoPtr3dCLFAlfaBetaKapa[0].Z;
                }
                else if (noReal < ptr3dProbAcumuladaCLF.Y)
                {
                    nol = 2;
                    xyOrAcumAtual = colecaoPtr2dXYorAcumLinhas;
                    ptrU = colecaoPtr2dCLFMinMaxX[1].X;
                    ptrVAux1 = colecaoPtr2dCLFMinMaxX[1].Y;
                    ptrVAux2 = colecaoPtr3dCLFAlfaBetaKapa[1].X;
                    percLimCyl = colecaoPtr3dCLFAlfaBetaKapa[1].Y;
                    ptrKAux0 = colecaoPtr3dCLFAlfaBetaKapa[1].Z;
                }
                else
                {
                    nol = 3;
                    xyOrAcumAtual = colecaoPtr2dXYorAcumFatias;
                    ptrU = colecaoPtr2dCLFMinMaxX[2].X;
                    ptrVAux1 = colecaoPtr2dCLFMinMaxX[2].Y;
                    ptrVAux2 = colecaoPtr3dCLFAlfaBetaKapa[2].X;
                    percLimCyl = colecaoPtr3dCLFAlfaBetaKapa[2].Y;
                    ptrKAux0 = colecaoPtr3dCLFAlfaBetaKapa[2].Z;
                }

                // The length comes from ranbu, scaled into the range from ptrU to ptrVAux1 and
                // rounded by adding 0.5. The rest matches
                // FantomaSinteticoBinario_AdicionaClusters.
                int lctm = (int)((ptrVAux1 - ptrU) * CGNA.ranbu(ptrVAux2, percLimCyl, ptrKAux0) + ptrU + 0.5);
                //Atualização da posição, cruza o limite e altera o valor binário original.
                nsdSomarSubtrair = randGNA.NextDouble() >= 0.5;
                nVoxelAtual = randGNA.Next(0, fanbit.NVoxels);

                linhaAtual = fanbit.LinhaAtual(nVoxelAtual);
                colunaAtual = fanbit.ColunaAtual(nVoxelAtual);
                fatiaAtual = fanbit.FatiaAtual(nVoxelAtual);
                if (!fanbit[nVoxelAtual])
                {
                    canalAtual = 0;
                    int li = linhaAtual; int cj = colunaAtual; int fk = fatiaAtual; posicaoAtualizada = nVoxelAtual;
                    nAntes = n;
                    while (li >= 0 && li < fanbit.Linhas && cj >= 0 && cj < fanbit.Colunas && fk >= 0 && fk < fanbit.Fatias && canalAtual <= lctm)
                    {//Buscando que se trate de loop simples, forma a partir de um voxel.
                        if (!fanbit[posicaoAtualizada])
                        {
                            nViz = ContaVizinhos27(true, li, cj, fk, fanbit);
                            if (nViz >= NMinimoVizinhosCluster)
                            {
                                fanbit[posicaoAtualizada] = true;
                                n++;
                                if (n == NAmostras)
                                {
                                    bSaida = true;
                                    break;
                                }
                            }
                        }

                        if (nsdSomarSubtrair)
                        {
                            switch (nol)
                            {
                                case (1): cj++; break;
                                case (2): li++; break;
                                default: fk++; break;
                            }
                        }
                        else
                        {
                            switch (nol)
                            {
                                case (1): cj--; break;
                                case (2): li--; break;
                                default: fk--; break;
                            }
                        }
                        canalAtual++;
                        posicaoAtualizada = fanbit.VoxelAtual(fk, li, cj);
                    }
                }
                if (bSaida) return;
                if (n == nAntes && nIteracoes >= nMaxIteracoes && NMinimoVizinhosCluster > 2)
                {
                    NMinimoVizinhosCluster--;
                    nIteracoes = 0;
                }
            }
        }

        /// <summary>
        /// Adiciona voxels decrescente 2D.
        /// </summary>
        /// <param name="bNovo"></param>
        /// <param name="NVizinhosBorrachaMinimo"></param>
        /// <param name="fanbit"></param>
        public static void FantomaSinteticoBinario_AdicionaVoxelsDecrescente2D(bool bNovo, int NVizinhosBorrachaMinimo, CFantomaBin fanbit)
        {
            int nViz2D9;
            // Levels go from 8, which means all in-slice neighbours, down to the given minimum.
            // Changes are written in place, so a voxel switched earlier in a pass counts for the
            // voxels after it.
            for (int nvizMinimo = 8; nvizMinimo >= NVizinhosBorrachaMinimo; nvizMinimo--)
            {
                for (int fatia = 0; fatia < fanbit.Fatias; fatia++)
                {
                    for (int linha = 0; linha < fanbit.Linhas; linha++)
                    {
                        for (int coluna = 0; coluna < fanbit.Colunas; coluna++)
                        {
                            if (fanbit[fatia, linha, coluna] == !bNovo)
                            {
                                nViz2D9 = ContaVizinhos2D_9(bNovo, linha, coluna, fatia, fanbit);
                                if (nViz2D9 >= nvizMinimo)
                                    fanbit[fatia, linha, coluna] = bNovo; //Alterando para a nova orientação.
                            }
                        }
                    }
                }
            }
        }
        #endregion MÉTODOS ESTÁTICOS

        #region MÉTODOS

        /// <summary>
        /// Corta o volume do paralelepipedo da matriz de entrada, dependendo do volume de destino, partes ou kanalfatias (partições).
        /// </summary>
        /// <param name="volume"></param>
        /// <param name="fanbitEntrada"></param>
        /// <returns></returns>
        public static CFantomaBin CortaVolume(paralelepipedo volume, CFantomaBin fanbitEntrada)
        {
            // The output size is taken from the box, not from the input. See the clamping below
            // for boxes larger than the input.
            CFantomaBin fanbitSaida = new CFantomaBin(volume.SIZEI3D);
            try
            {
                int linhaentrada;
                int colunaentrada;
                int fatiaentrada;

                for (int k = 0; k < fanbitSaida.Fatias; k++)
                {
                    for (int i = 0; i < fanbitSaida.Linhas; i++)
                    {
                        for (int j = 0; j < fanbitSaida.Colunas; j++)
                        {
                            // Indices are clamped only at the upper end. A box that reaches past
                            // the input repeats its last row, column or slice. A negative location
                            // is not clamped.
                            linhaentrada = (int)volume.PTR3DLocalizacao.Y + i;
                            if (linhaentrada >= fanbitEntrada.Linhas)
                                linhaentrada = fanbitEntrada.Linhas - 1;
                            colunaentrada = (int)volume.PTR3DLocalizacao.X + j;
                            if (colunaentrada >= fanbitEntrada.Colunas)
                                colunaentrada = fanbitEntrada.Colunas - 1;
                            fatiaentrada = (int)volume.PTR3DLocalizacao.Z + k;
                            if (fatiaentrada >= fanbitEntrada.Fatias)
                                fatiaentrada = fanbitEntrada.Fatias - 1;

                            fanbitSaida[k, i, j] = fanbitEntrada[fatiaentrada, linhaentrada, colunaentrada];
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            return fanbitSaida;
        }

        /// <summary>
        /// Corta o Fantoma Binário na forma de subfantomas conforme parâmetros definidos, localização e partes. Todavia, se NPartes for 1 então será obtido, 1 subfantoma e o ponto as colunas e linhas será válido, respeitando que o 1D do bitarray da saída é sempre na forma de subfantomas, ou seja, 3D independente se tem ou não recorte.
        /// </summary>
        /// <param name="bCortarContar"></param>
        /// <param name="NPartes">Total de partes de recorte.</param>
        /// <param name="volumePrimeiroBloco">Paralelepipedo: Localização e tamanho do bloco de saída quando NPartes for 1.</param>
        /// <param name="strMensagemFinal"></param>
        /// <param name="strNomeArquivoBINEntrada"></param>
        /// <param name="strNomeBaseCompletoSaida">Nome base do nome final</param>
        public static void CortaVolume(bool bCortarContar, int NPartes, paralelepipedo volumePrimeiroBloco, string strMensagemFinal, string strNomeArquivoBINEntrada, string strNomeBaseCompletoSaida)
        {//Método de alto nível para carregar o fantoma alvo de recorte, definir o tamanho das partes e os nomes dos arquivos de saída. Todavia se NPartes for 1 então será obtido, 1 fantoma e o ponto as colunas e linhas será válido.

            CFantomaBin fanbitEntrada = new CFantomaBin(strNomeArquivoBINEntrada);

            //##################Definição das partes ao longo das fatias, respeitando os limites do objeto de entrada.

            Point3D ptr3dXYZLocalCorte = new Point3D(0, 0, 0);
            // The slices are split into NPartes blocks, rounded to the nearest whole number. For
            // example, 100 slices in 3 parts gives 33.3 + 0.5, which is 33.
            Szi3D szi3dSubRegiao = new Szi3D((double)fanbitEntrada.Colunas, (double)fanbitEntrada.Linhas, (uint)((double)fanbitEntrada.Fatias / (double)NPartes + 0.5));
            // With a single part, the caller's box replaces the even split, so its location and
            // size are used as given.
            if (NPartes == 1)
            {//##################    Definição do bloco a ser carregado, buscando a definição do usuário.
                ptr3dXYZLocalCorte = volumePrimeiroBloco.PTR3DLocalizacao;
                szi3dSubRegiao = volumePrimeiroBloco.SIZEI3D;
            }

            //##################    Definição do formato dos nomes dos arquivos de saída.
            string strFormato = CString.StrFormato(NPartes);
            string strExtensaoBIT = Path.GetExtension(strNomeArquivoBINEntrada);

            int kanalfatiaCORTEIni, kanalfatiaCORTEFim;
            Point3D ptr3dCORTE;
            Szi3D sziCORTE;
            for (int c = 0; c < NPartes; c++)
            {
                kanalfatiaCORTEIni = (int)(ptr3dXYZLocalCorte.Z + c * szi3dSubRegiao.Fatias);
                kanalfatiaCORTEFim = (int)(ptr3dXYZLocalCorte.Z + (c + 1) * szi3dSubRegiao.Fatias);
                // The last block is made to end at the input's slice count, and the loop
                // at line 1205 ends once that end is reached.
                if (kanalfatiaCORTEIni < fanbitEntrada.Fatias - 1 && kanalfatiaCORTEFim > fanbitEntrada.Fatias) kanalfatiaCORTEFim = fanbitEntrada.Fatias;
                if (NPartes > 1 && c == NPartes - 1) kanalfatiaCORTEFim = fanbitEntrada.Fatias;
                //Secundário para qualquer caso.
                ptr3dCORTE = new Point3D(ptr3dXYZLocalCorte.X, ptr3dXYZLocalCorte.Y, kanalfatiaCORTEIni);
                sziCORTE = new Szi3D(szi3dSubRegiao.Colunas, szi3dSubRegiao.Linhas, (uint)(kanalfatiaCORTEFim - kanalfatiaCORTEIni));
                paralelepipedo volumeCORTE = new paralelepipedo(ptr3dCORTE, sziCORTE);
                //Promove o corte volumétrico.
                CFantomaBin fanbitRecortado = CortaVolume(volumeCORTE, fanbitEntrada);
                if (NPartes == 1) CIO.SalvaImagemBIN(bCortarContar, fanbitRecortado);
                else
                {
                    // Part numbers start at 1 and are padded with the format from
                    // CString.StrFormato for NPartes. The input file's extension is kept.
                    fanbitRecortado.Nome = strNomeBaseCompletoSaida + (c + 1).ToString(strFormato) + strExtensaoBIT;
                    CIO.WriteBIN(fanbitRecortado);
                }
                //******************Fim do corte volumétrico para cada snapshot

                if (kanalfatiaCORTEFim == fanbitEntrada.Fatias)
                {
                    break;
                }
            }
            CControles.FechaAplicativoWF(strMensagemFinal, CControles.strMensagemBoxFim);
        }

        /// <summary>
        /// Apaga Fanas em FAN na forma de pontas e recuos de espessura menores que 1 voxel.
        /// </summary>
        /// <param name="bApagarPontas">Apaga a ponta, caso contrário preenche buracos.</param>
        /// <param name="bVelho"></param>
        /// <param name="fanbit"></param>
        public static void ApagaBitContorno3D(bool bApagarPontas, bool bVelho, CFantomaBin fanbit)
        {
            bool bOTNova = !bVelho;
            //Copia fanbit modificado aqui livremente.
            CFantomaBin fanbitAux = fanbit.Clone();
            int linha, coluna, fatia;
            int nTotal6nao27;
            int nvoxelAtual;
            if (bApagarPontas)
            {//Sempre com critério de vizinhança 3x3x3
                for (nvoxelAtual = 0; nvoxelAtual < fanbit.NVoxels; nvoxelAtual++)
                {
                    if (fanbit[nvoxelAtual] == bVelho)
                    {
                        // Any face neighbour with the other value switches the voxel. Only voxels
                        // with no such face neighbour fall through to the boundary test.
                        nTotal6nao27 = CFantomaBin.ContaVizinhos7(bOTNova, nvoxelAtual, fanbitAux);
                        if (nTotal6nao27 > 0)
                            fanbit[nvoxelAtual] = bOTNova;
                        else
                        {
                            linha = fanbit.LinhaAtual(nvoxelAtual);
                            coluna = fanbit.ColunaAtual(nvoxelAtual);
                            fatia = fanbit.FatiaAtual(nvoxelAtual);
                            // A product of zero means at least one coordinate is 0. Together with
                            // the last-index tests, this picks every voxel on the outer surface.
                            // Those voxels also switch if any of their 26 neighbours has the other
                            // value.
                            if (linha * coluna * fatia == 0 || linha == fanbit.Linhas - 1 || coluna == fanbit.Colunas - 1 || fatia == fanbit.Fatias - 1)
                            {
                                int nTotal27semcentral = CFantomaBin.ContaVizinhos27(bOTNova, nvoxelAtual, fanbitAux);
                                if (nTotal27semcentral > 0) fanbit[nvoxelAtual] = bOTNova;
                            }
                        }
                    }
                }
            }
            else
            {//oposto aos analisados nas pontas, matiz diferente dos vizinhos, isto é, apenas os que são detalhes de recuos.
                for (nvoxelAtual = 0; nvoxelAtual < fanbit.NVoxels; nvoxelAtual++)
                {
                    if (fanbit[nvoxelAtual] == bVelho)
                    {
                        nTotal6nao27 = CFantomaBin.ContaVizinhos7(bOTNova, nvoxelAtual, fanbitAux);
                        if (nTotal6nao27 > 0)
                        {
                            int nTotal6igual = CFantomaBin.ContaVizinhos7(bVelho, nvoxelAtual, fanbitAux);
                            // When filling holes, a voxel touching the other value switches only
                            // if more than 2 of its face neighbours share its own value.
                            if (nTotal6igual > 2)
                                fanbit[nvoxelAtual] = bOTNova;
                        }
                        else
                        {
                            linha = fanbit.LinhaAtual(nvoxelAtual);
                            coluna = fanbit.ColunaAtual(nvoxelAtual);
                            fatia = fanbit.FatiaAtual(nvoxelAtual);
                            if (linha * coluna * fatia == 0 || linha == fanbit.Linhas - 1 || coluna == fanbit.Colunas - 1 || fatia == fanbit.Fatias - 1)
                            {
                                int nTotalBodysemcentral = CFantomaBin.ContaVizinhos27(bOTNova, nvoxelAtual, fanbitAux);
                                if (nTotalBodysemcentral > 0)
                                {
                                    int nTotalBodysemcentralVelho = CFantomaBin.ContaVizinhos27(bVelho, nvoxelAtual, fanbitAux);
                                    // On the outer surface the rule is looser: the voxel switches
                                    // if more than 12 of its 26 neighbours share its own value.
                                    if (nTotalBodysemcentralVelho > 12)
                                        fanbit[nvoxelAtual] = bOTNova;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Apaga solitariedades 27. Podendo ser iterativo por n loops.
        /// </summary>
        /// <param name="bVelho">O bit que se deseja excluir.</param>
        /// <param name="NVizinhosVelhoMinimo">Total de vizinhos mínimo do bit novo para remover o voxel atual do algoritmo.</param>
        /// <param name="NCiclos">Número máximo de ciclos do algoritmo.</param>
        /// <param name="fanbitEntrada"></param>
        public static CFantomaBin ApagaBitSolto(bool bVelho, int NVizinhosVelhoMinimo, int NCiclos, CFantomaBin fanbitEntrada)
        {
            bool bNovo = !bVelho;
            CFantomaBin fanbitAux = fanbitEntrada.Clone();
            int i;
            int n = 0;
            do
            {
                n++;
                i = 0;
                int nvelho = 0;
                for (int k = 0; k < fanbitAux.Fatias; k++)
                {
                    for (int j = 0; j < fanbitAux.Linhas; j++)
                    {
                        for (int l = 0; l < fanbitAux.Colunas; l++)
                        {
                            // Tests read fanbitEntrada and writes go to fanbitAux, so every voxel
                            // in a cycle sees the same state. The copy is refreshed only between
                            // cycles.
                            if (fanbitEntrada[k, j, l] == bVelho)
                            {
                                nvelho = ContaVizinhos27(bNovo, j, l, k, fanbitEntrada);
                                if (nvelho >= NVizinhosVelhoMinimo)
                                {
                                    fanbitAux[k, j, l] = bNovo; //Apaga o isolado, critérios sobre os vizinhos.
                                    i++;
                                }
                            }
                        }
                    }
                }
                // The loop ends when a cycle switches nothing or after NCiclos cycles.
                if (i != 0) fanbitEntrada = fanbitAux.Clone(); //Se não alterou nada, para.
            } while (i != 0 && n < NCiclos);
            return fanbitAux;
        }

        /// <summary>
        /// Remoção Determinística por NVizinhos minimos, total de voxels zerados.
        /// </summary>
        /// <param name="NVizinhosBorrachaMinimo"></param>
        /// <param name="percVoxelsDesejadoNaSaida"></param>
        public static void ApagaBitIsoladoNDecrescenteVizinhos_MC(bool bVelho, int NVizinhosBorrachaMinimo, double percVoxelsDesejadoNaSaida, CFantomaBin fanbit)
        {
            bool bOT0 = bVelho;
            bool bOT1 = !bOT0;
            //Definindo se pela saída, que está com o percentual acima do percentual de entrada. Remove para adicionar no percentual e aumentar a borracha erosiva.
            int n1 = (int)ContaVoxels(bVelho, fanbit);
            int percNT = (int)(fanbit.NVoxels * percVoxelsDesejadoNaSaida / 100.0);
            int nAjusteVoxels = 0;
            // If bVelho is above the target it is reduced. If it is below, the roles swap so that
            // the other value is turned into bVelho. An exact match returns at once.
            if (n1 > percNT)
                nAjusteVoxels = n1 - percNT;
            else if (n1 < percNT)
            {
                nAjusteVoxels = percNT - n1;
                bOT0 = ! bOT0;
                bOT1 = ! bOT1;
            }
            else
                return;

            int j, k, l;
            int nBitsCorrigidos = 0;
            int nvizCriterioNovafase;
            int nvizCriterioNovafaseMinimoSegundoLoop = 25; //Status conjugado da saída x diferença, e segundo loop de remoção.
            int nvizCriterioNovafaseMinimoSegundoLoop_maximomaximorum = NVizinhosBorrachaMinimo - 1; //Limite da borracha de seleção.
            int iterarciclos = 0;
            // The number of unproductive draws allowed before the threshold is relaxed is itself
            // random, between NVoxels/50 and NVoxels.
            int MaximodeIteracoes = (int)CGNA.raninterpolado(CGNA.ranu(), fanbit.NVoxels / 50, fanbit.NVoxels);
            while (true)
            {//Loop crescente na frequência de aleatoriedade com controle de iterações.

                iterarciclos++;
                int nBitsCorrigidos_Antes = nBitsCorrigidos;
                j = CGNA.randNativo.Next(0, fanbit.Linhas);
                k = CGNA.randNativo.Next(0, fanbit.Colunas);
                l = CGNA.randNativo.Next(0, fanbit.Fatias);
                if (fanbit[l, j, k] == bOT0)
                {
                    nvizCriterioNovafase = CFantomaBin.ContaVizinhos27(bOT1, j, k, l, fanbit);
                    // The threshold starts at 25 of 26 neighbours, so the first voxels to switch
                    // are those almost surrounded by the other value.
                    if (nvizCriterioNovafase >= nvizCriterioNovafaseMinimoSegundoLoop)
                    {
                        fanbit[l, j, k] = bOT1;
                        nBitsCorrigidos++;
                        if (nBitsCorrigidos >= nAjusteVoxels) return;
                    }
                }
                // The threshold drops only after a long run without any switch. The method returns
                // when the threshold falls below NVizinhosBorrachaMinimo - 1, even if the target
                // was not reached.
                if (nBitsCorrigidos_Antes == nBitsCorrigidos && iterarciclos > MaximodeIteracoes)
                {
                    nvizCriterioNovafaseMinimoSegundoLoop--;
                    iterarciclos = 0;
                }
                else if (nvizCriterioNovafaseMinimoSegundoLoop < nvizCriterioNovafaseMinimoSegundoLoop_maximomaximorum) return; //Limite da borracha atingido.
            }
        }

        #region CONTAGENS
        /// <summary>
        /// Retorna um vetor de pontos, cujo X é o valor do bit (0 ou 1) e Y o total de voxels com esse valor.
        /// </summary>
        /// <param name="fan"></param>
        /// <returns></returns>
        public static System.Drawing.Point[] ContaVoxels(CFantomaBin fan)
        {
            // Entry 0 holds false and entry 1 holds true. The false count is derived as NVoxels
            // minus the true count.
            System.Drawing.Point[] vtiRESU_cores01 = new System.Drawing.Point[2];
            for (int n = 0; n < vtiRESU_cores01.Length; n++) vtiRESU_cores01[n] = new System.Drawing.Point(n, 0);
            for (int x = 0; x < fan.NVoxels; x++)
                if (fan[x]) vtiRESU_cores01[1].Y += 1;
            vtiRESU_cores01[0].Y = fan.NVoxels - vtiRESU_cores01[1].Y;
            return vtiRESU_cores01;
        }

        /// <summary>
        /// Conta voxels na superfície com a cor bOT e que seja de borda das cores: bOT ou bMO. Conta um bit original, conta qualquer outro ou um bit objeto e outro meio.
        /// </summary>
        /// <param name="bOT"></param>
        /// <param name="bMO"></param>
        /// <param name="fanbit"></param>
        /// <returns></returns>
        public static UInt32 ContaVoxelsBSC(bool bOT, bool bMO, CFantomaBin fanbit)
        {
            UInt32 n = 0;
            for (int f = 0; f < fanbit.Fatias; f++)
            {
                for (int l = 0; l < fanbit.Linhas; l++)
                {
                    for (int c = 0; c < fanbit.Colunas; c++)
                    {
                        // A voxel is counted once for every face neighbour equal to bMO, so the
                        // result counts voxel-face contacts and can add up to 6 per voxel.
                        if (fanbit[f, l, c] == bOT)
                        {
                            if (f > 0 && fanbit[f - 1, l, c] == bMO)
                                n++;
                            if (f < fanbit.Fatias - 1 && fanbit[f + 1, l, c] == bMO)
                                n++;
                            if (l > 0 && fanbit[f, l - 1, c] == bMO)
                                n++;
                            if (l < fanbit.Linhas - 1 && fanbit[f, l + 1, c] == bMO)
                                n++;
                            if (c > 0 && fanbit[f, l, c - 1] == bMO)
                                n++;
                            if (c < fanbit.Colunas - 1 && fanbit[f, l, c + 1] == bMO)
                                n++;
                        }
                    }
                }
            }
            return n;
        }

        /// <summary>
        /// Conta os voxels com o valor bASerContada.
        /// </summary>
        /// <param name="bASerContada"></param>
        /// <returns></returns>
        public static UInt32 ContaVoxels(bool bASerContada, CFantomaBin fanbit)
        {
            UInt32 n = 0;
            for (int x = 0; x < fanbit.NVoxels; x++)
                if (fanbit[x] == bASerContada) n++;
            return n;
        }

        /// <summary>
        /// Vizinhança 3x3 na fatia kfatia com 5 células (ortogonais).
        /// </summary>
        /// <param name="bVizinho"></param>
        /// <param name="ilinha"></param>
        /// <param name="jcoluna"></param>
        /// <param name="kfatia"></param>
        /// <param name="fanbit"></param>
        /// <returns></returns>
        public static int ContaVizinhos5(bool bVizinho, int ilinha, int jcoluna, int kfatia, CFantomaBin fanbit)
        {
            Int32 n = 0;
            int nvfan = fanbit.VoxelAtual(kfatia, ilinha, jcoluna);
            int nvAtualizada;
            //SE 1: contidos dentro dos limites formados pela matriz 3D 
            int kf0 = 0;
            int kf2 = fanbit.Fatias - 1;

            int li0 = 0;
            int li2 = fanbit.Linhas - 1;

            int nc0 = 0;
            int nc2 = fanbit.Colunas - 1;

            int k1 = kfatia;
            // Only the 4 in-plane neighbours that share a row or a column with the centre are
            // counted, so the result is between 0 and 4.
            for (int i1 = ilinha - 1; i1 <= ilinha + 1; i1++)
            {
                for (int j1 = jcoluna - 1; j1 <= jcoluna + 1; j1++)
                {
                    //SE 2: Pontos nos J desprezando os de borda.
                    if (j1 >= nc0 && j1 <= nc2)
                    {
                        //SE 2: Pontos nos I desprezando os de borda.
                        if (i1 >= li0 && i1 <= li2)
                        {
                            //SE 2: Pontos nos K desprezando os de borda.
                            if (k1 >= kf0 && k1 <= kf2)
                            {
                                nvAtualizada = fanbit.VoxelAtual(k1, i1, j1); //Atualiza o fantoma e testa.
                                if (nvfan != nvAtualizada && fanbit[nvAtualizada] == bVizinho)
                                    if (i1 == ilinha || j1 == jcoluna)
                                        n++;
                            }
                        }
                    }
                }
            }
            return n;
        }

        /// <summary>
        /// Vizinhança 3x3x3 simplificada com 7 células (os 6 vizinhos ortogonais).
        /// </summary>
        /// <param name="bVizinho"></param>
        /// <param name="ilinha"></param>
        /// <param name="jcoluna"></param>
        /// <param name="kfatia"></param>
        /// <param name="fanbit"></param>
        /// <returns></returns>
        public static int ContaVizinhos7(bool bVizinho, int ilinha, int jcoluna, int kfatia, CFantomaBin fanbit)
        {
            Int32 n = 0;
            int nvfan = fanbit.VoxelAtual(kfatia, ilinha, jcoluna);
            int nvAtualizada;
            //SE 1: contidos dentro dos limites formados pela matriz 3D 
            int kf0 = 0;
            int kf2 = fanbit.Fatias - 1;

            int li0 = 0;
            int li2 = fanbit.Linhas - 1;

            int nc0 = 0;
            int nc2 = fanbit.Colunas - 1;

            //SE 2: Pontos nos K maiores que 0 a menores que fanbit.FATIAS.
            for (int k1 = kfatia - 1; k1 <= kfatia + 1; k1++)
            {
                //SE 2: Pontos nos I maiores que 0 a menores que fanbit.LINHAS.
                for (int i1 = ilinha - 1; i1 <= ilinha + 1; i1++)
                {
                    for (int j1 = jcoluna - 1; j1 <= jcoluna + 1; j1++)
                    {
                        //SE 2: Pontos nos J desprezando os de borda.
                        if (j1 >= nc0 && j1 <= nc2)
                        {
                            //SE 2: Pontos nos I desprezando os de borda.
                            if (i1 >= li0 && i1 <= li2)
                            {
                                //SE 2: Pontos nos K desprezando os de borda.
                                if (k1 >= kf0 && k1 <= kf2)
                                {
                                    nvAtualizada = fanbit.VoxelAtual(k1, i1, j1); //Atualiza o fantoma e testa.
                                    //Conta apenas os vizinhos de face.
                                    if (nvfan != nvAtualizada && fanbit[nvAtualizada] == bVizinho && ((k1 == kfatia && i1 == ilinha) || (k1 == kfatia && j1 == jcoluna) || (i1 == ilinha && j1 == jcoluna)))
                                        n++;
                                }
                            }

                        }
                    }
                }
            }
            return n;
        }

        /// <summary>
        /// Simplificado para um voxel FAN atual.
        /// </summary>
        /// <param name="bVizinho"></param>
        /// <param name="nvoxel"></param>
        /// <param name="fanbit"></param>
        /// <returns></returns>
        public static int ContaVizinhos7(bool bVizinho, int nvoxel, CFantomaBin fanbit)
        {
            return CFantomaBin.ContaVizinhos7(bVizinho, fanbit.LinhaAtual(nvoxel), fanbit.ColunaAtual(nvoxel), fanbit.FatiaAtual(nvoxel), fanbit);
        }

        /// <summary>
        /// Vizinhança 3x3 em kfatia FIXO.
        /// </summary>
        /// <param name="ilinha"></param>
        /// <param name="jcoluna"></param>
        /// <param name="kfatia"></param>
        /// <param name="fanbit"></param>
        /// <returns></returns>
        public static int ContaVizinhos2D_9(bool bVizinho, int ilinha, int jcoluna, int kfatia, CFantomaBin fanbit)
        {
            Int32 n = 0;
            int nvfan = fanbit.VoxelAtual(kfatia, ilinha, jcoluna);
            int nvAtualizada;

            //SE 1: contidos dentro dos limites formados pela matriz 3D 
            int kf0 = 0;
            int kf2 = fanbit.Fatias - 1;

            int li0 = 0;
            int li2 = fanbit.Linhas - 1;

            int nc0 = 0;
            int nc2 = fanbit.Colunas - 1;

            // The slice is fixed, so the result is between 0 and 8.
            int k1 = kfatia;
            //SE 2: Pontos nos I maiores que 0 a menores que fanbit.LINHAS.
            for (int i1 = ilinha - 1; i1 <= ilinha + 1; i1++)
            {
                for (int j1 = jcoluna - 1; j1 <= jcoluna + 1; j1++)
                {
                    //SE 2: Pontos nos J desprezando os de borda.
                    if (j1 >= nc0 && j1 <= nc2)
                    {
                        //SE 2: Pontos nos I desprezando os de borda.
                        if (i1 >= li0 && i1 <= li2)
                        {
                            //SE 2: Pontos nos K desprezando os de borda.
                            if (k1 >= kf0 && k1 <= kf2)
                            {
                                nvAtualizada = fanbit.VoxelAtual(k1, i1, j1); //Atualiza o fantoma e testa.
                                if (nvfan != nvAtualizada && fanbit[nvAtualizada] == bVizinho)
                                    n++;
                            }
                        }
                    }
                }
            }
            return n;
        }

        /// <summary>
        /// Retorna a contagem dos vizinhos com valor bVizinho na vizinhança 3x3x3, sem o voxel central.
        /// </summary>
        /// <param name="bVizinho"></param>
        /// <param name="ilinha"></param>
        /// <param name="jcoluna"></param>
        /// <param name="kfatia"></param>
        /// <param name="fanbit"></param>
        /// <returns></returns>
        public static int ContaVizinhos27(bool bVizinho, int ilinha, int jcoluna, int kfatia, CFantomaBin fanbit)
        {
            Int32 n = 0;
            int nvfan = fanbit.VoxelAtual(kfatia, ilinha, jcoluna);
            int nvAtualizada;
            //SE 1: contidos dentro dos limites formados pela matriz 3D 
            int kf0 = 0;
            int kf2 = fanbit.Fatias - 1;

            int li0 = 0;
            int li2 = fanbit.Linhas - 1;

            int nc0 = 0;
            int nc2 = fanbit.Colunas - 1;

            //SE 2: Pontos nos K maiores que 0 a menores que fanbit.FATIAS.
            for (int k1 = kfatia - 1; k1 <= kfatia + 1; k1++)
            {
                //SE 2: Pontos nos I maiores que 0 a menores que fanbit.LINHAS.
                for (int i1 = ilinha - 1; i1 <= ilinha + 1; i1++)
                {
                    for (int j1 = jcoluna - 1; j1 <= jcoluna + 1; j1++)
                    {
                        //SE 2: Pontos nos J desprezando os de borda.
                        if (j1 >= nc0 && j1 <= nc2)
                        {
                            //SE 2: Pontos nos I desprezando os de borda.
                            if (i1 >= li0 && i1 <= li2)
                            {
                                //SE 2: Pontos nos K desprezando os de borda.
                                if (k1 >= kf0 && k1 <= kf2)
                                {
                                    nvAtualizada = fanbit.VoxelAtual(k1, i1, j1); //Atualiza o fantoma e testa.
                                    if (nvfan != nvAtualizada && fanbit[nvAtualizada] == bVizinho)
                                        n++;
                                }
                            }
                        }
                    }
                }
            }
            return n;
        }

        /// <summary>
        /// Retorna a contagem dos vizinhos com valor bVizinho na vizinhança 3x3x3 e o total de vizinhos dentro dos limites.
        /// </summary>
        /// <param name="bVizinho"></param>
        /// <param name="ilinha"></param>
        /// <param name="jcoluna"></param>
        /// <param name="kfatia"></param>
        /// <param name="NTotalVizinhos"></param>
        /// <param name="fanbit"></param>
        /// <returns></returns>
        public static int ContaVizinhos27(bool bVizinho, int ilinha, int jcoluna, int kfatia, out int NTotalVizinhos, CFantomaBin fanbit)
        {
            Int32 n = 0;
            int nvfan = fanbit.VoxelAtual(kfatia, ilinha, jcoluna);
            int nvAtualizada;
            //SE 1: contidos dentro dos limites formados pela matriz 3D 
            int kf0 = 0;
            int kf2 = fanbit.Fatias - 1;

            int li0 = 0;
            int li2 = fanbit.Linhas - 1;

            int nc0 = 0;
            int nc2 = fanbit.Colunas - 1;

            NTotalVizinhos = 0;
            //SE 2: Pontos nos K maiores que 0 a menores que fanbit.FATIAS.
            for (int k1 = kfatia - 1; k1 <= kfatia + 1; k1++)
            {
                //SE 2: Pontos nos I maiores que 0 a menores que fanbit.LINHAS.
                for (int i1 = ilinha - 1; i1 <= ilinha + 1; i1++)
                {
                    for (int j1 = jcoluna - 1; j1 <= jcoluna + 1; j1++)
                    {
                        //SE 2: Pontos nos J desprezando os de borda.
                        if (j1 >= nc0 && j1 <= nc2)
                        {
                            //SE 2: Pontos nos I desprezando os de borda.
                            if (i1 >= li0 && i1 <= li2)
                            {
                                //SE 2: Pontos nos K desprezando os de borda.
                                if (k1 >= kf0 && k1 <= kf2)
                                {
                                    nvAtualizada = fanbit.VoxelAtual(k1, i1, j1); //Atualiza o fantoma e testa.
                                    if (nvfan != nvAtualizada)
                                    {
                                        // NTotalVizinhos counts every in-bounds neighbour
                                        // regardless of value: 26 in the interior, 17 on a face,
                                        // 11 on an edge and 7 at a corner.
                                        NTotalVizinhos++;
                                        if (fanbit[nvAtualizada] == bVizinho)
                                            n++;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return n;
        }

        /// <summary>
        /// Teste por geometria modificada.
        /// </summary>
        /// <param name="bVizinho"></param>
        /// <param name="ilinha"></param>
        /// <param name="jcoluna"></param>
        /// <param name="kfatia"></param>
        /// <param name="NVizTeste"></param>
        /// <param name="NMinVizAtual"></param>
        /// <param name="fanbitEntrada"></param>
        /// <returns></returns>
        public static int ContaVizinhos27(bool bVizinho, int ilinha, int jcoluna, int kfatia, out int NVizTeste, int NMinVizAtual, CFantomaBin fanbitEntrada)
        {
            int nvAjustridada;
            int n = CFantomaBin.ContaVizinhos27(bVizinho, ilinha, jcoluna, kfatia, out nvAjustridada, fanbitEntrada);
            // The out value here is the minimum from the table for this voxel's number of
            // in-bounds neighbours, not a neighbour count. Border voxels get a proportionally
            // smaller minimum.
            NVizTeste = CFantomaBin.NMinVizAtual3x3x3(nvAjustridada, CFantomaBin.VTIPtr2dViz_TotalX_MinY(NMinVizAtual));
            return n;
        }

        /// <summary>
        /// Conta os vizinhos 3x3x3 do voxel pelo seu índice.
        /// </summary>
        /// <param name="bVizinho"></param>
        /// <param name="nvoxel"></param>
        /// <param name="fanbit"></param>
        /// <returns></returns>
        public static int ContaVizinhos27(bool bVizinho, int nvoxel, CFantomaBin fanbit)
        {
            return CFantomaBin.ContaVizinhos27(bVizinho, fanbit.LinhaAtual(nvoxel), fanbit.ColunaAtual(nvoxel), fanbit.FatiaAtual(nvoxel), fanbit);
        }

        #endregion CONTAGENS

        /// <summary>
        /// Recorta uma região de interesse retirando as bordas com a espessura dada em cada direção.
        /// </summary>
        /// <param name="fanbitEntrada"></param>
        /// <param name="ptr3dLocalizacao">X - colunas, Y - linhas, Z - fatias.</param>
        /// <returns></returns>
        public static CFantomaBin CortaFantomaBit(CFantomaBin fanbitEntrada, Point3D ptr3dLocalizacao)
        {
            int tamC = (int)ptr3dLocalizacao.X;
            int tamL = (int)ptr3dLocalizacao.Y;
            int tamF = (int)ptr3dLocalizacao.Z;
            // The given thickness is removed from both sides of each axis. For example, 100
            // columns with a thickness of 10 gives 80.
            CFantomaBin fanbitRecortado = new CFantomaBin(fanbitEntrada.Fatias - 2 * tamF, fanbitEntrada.Linhas - 2 * tamL, fanbitEntrada.Colunas - 2 * tamC);
            int volumeRecortado, volumeEntrada;
            for (int fator = 0; fator < fanbitRecortado.Fatias; fator++) //Fatias de recorte.
            {
                for (int linha = 0; linha < fanbitRecortado.Linhas; linha++)
                {
                    for (int coluna = 0; coluna < fanbitRecortado.Colunas; coluna++)
                    {
                        volumeRecortado = fanbitRecortado.VoxelAtual(fator, linha, coluna);
                        // Output position 0 maps to input position tam on each axis.
                        volumeEntrada = fanbitEntrada.VoxelAtual(fator + tamF, linha + tamL, coluna + tamC);
                        fanbitRecortado[volumeRecortado] = fanbitEntrada[volumeEntrada];
                    }
                }
            }
            return fanbitRecortado;
        }

        /// <summary>
        /// Corta volume 3D na vizinhança do voxel e retorna a moda dos bits.
        /// </summary>
        /// <param name="kFatia"></param>
        /// <param name="iLinha"></param>
        /// <param name="jColuna"></param>
        /// <param name="ptr3dViz"></param>
        /// <returns></returns>
        public bool CortaMtBit3d_ObtemModa(int kFatia, int iLinha, int jColuna, Point3D ptr3dViz)
        {
            Szi3D szi3d = new Szi3D(ptr3dViz);
            bool[, ,] btVizinho = CortaMtBit3d(kFatia, iLinha, jColuna, szi3d);
            return CEstatistica.ModaBit(btVizinho);
        }

        /// <summary>
        /// Corta volume da matrix bit em 3d, na posição atual com dimensionamento encontrado em size3d.
        /// </summary>
        /// <param name="kFatia"></param>
        /// <param name="iLinha"></param>
        /// <param name="jColuna"></param>
        /// <param name="szi3dViz"></param>
        /// <returns></returns>		
        public bool[, ,] CortaMtBit3d(int kFatia, int iLinha, int jColuna, Szi3D szi3dViz)
        {
            //width, height.
            int d = (int)(szi3dViz.Linhas / 2); //Linhas
            // The half size is truncated, so an even window grows to the next odd size around the
            // centre. For example, 4 gives d = 2 and a span of 5. The window is also cut at the
            // volume edges.
            int limL = iLinha - d;
            if (limL < 0) limL = 0;
            int limH = iLinha + d;
            if (limH > this.Linhas - 1) limH = this.Linhas - 1;

            d = (int)(szi3dViz.Colunas / 2); //Colunas
            int limNC = jColuna - d;
            if (limNC < 0) limNC = 0;
            int limNCL = jColuna + d;
            if (limNCL > this.Colunas - 1) limNCL = this.Colunas - 1;

            d = (int)(szi3dViz.Fatias / 2); //Fatias
            int limNF = kFatia - d;
            if (limNF < 0) limNF = 0;
            int limNFH = kFatia + d;
            if (limNFH > this.Fatias - 1) limNFH = this.Fatias - 1;

            // The array is indexed as row, column, slice, which is not the slice-first order of
            // the indexer.
            bool[, ,] btVizinho = new bool[limH - limL + 1, limNCL - limNC + 1, limNFH - limNF + 1];

            for (int k = limNF; k <= limNFH; k++)
                for (int i = limL; i <= limH; i++)
                    for (int j = limNC; j <= limNCL; j++)
                        btVizinho[i - limL, j - limNC, k - limNF] = this[k, i, j];

            return btVizinho;
        }

        /// <summary>
        /// Ponto 1 conta bits clusters e Ponto 2 conta vazios clusters.
        /// </summary>
        /// <param name="fanbit"></param>
        /// <param name="bClusters"></param>
        /// <returns></returns>
        public static PointCollection ContaClusters(CFantomaBin fanbit, bool bClusters)
        {//Ponto1 TRUE, Ponto2 FALSE.            
            //Listar cada cluster não vazio e contabilizar pela dimensão.
            List<int> ListarClustersSeq = new List<int>();
            bool bAtual;
            bool bResultTrue = false;
            int l = 0, c = 0, k = 0;
            // This scans runs of equal values in storage order, with the column varying fastest. A
            // run continues across the end of a row or slice, so it is not limited to one row.
            do
            {
                bAtual = fanbit[k, l, c];
                int NSeq = 0;
                do
                {
                    bResultTrue = fanbit[k, l, c];
                    NSeq++;
                    c++;
                    if (c > fanbit.Colunas - 1)
                    {
                        c = 0;
                        l++;
                        if (l > fanbit.Linhas - 1)
                        {
                            l = 0;
                            k++;
                            if (k > fanbit.Fatias - 1)
                            {
                                // Setting the row and column to their limits after the last voxel
                                // ends the outer loop. The inner break skips the condition that
                                // would index past the end.
                                l = fanbit.Linhas;
                                c = fanbit.Colunas;
                                break;
                            }
                        }
                    }
                }
                while (bAtual == fanbit[k, l, c]);
                if (bResultTrue == bClusters)
                    ListarClustersSeq.Add(NSeq);
            } while (l < fanbit.Linhas && c < fanbit.Colunas);

            //Realiza a ordenação dos clusters por dimensões.
            Point[] pontosDistribuicao = new Point[fanbit.Colunas];
            for (int j = 0; j < pontosDistribuicao.Length; j++)
                pontosDistribuicao[j] = new Point(j + 1, 0);
            double NTotPixelsRealOriginal = 0;
            for (int n = 0; n < ListarClustersSeq.Count; n++)
            {
                for (int j = 0; j < pontosDistribuicao.Length; j++)
                {
                    if (ListarClustersSeq[n] == (int)(pontosDistribuicao[j].X))
                    {
                        NTotPixelsRealOriginal++;
                        //Registrou o Cluster.
                        pontosDistribuicao[j].Y += 1.0;
                        break;
                    }
                }
            }

            PointCollection vetorPSaida = new PointCollection();
            for (int j = 0; j < pontosDistribuicao.Length; j++)
            {
                if (pontosDistribuicao[j].Y != 0)
                    vetorPSaida.Add(new System.Windows.Point(pontosDistribuicao[j].X, 100 * pontosDistribuicao[j].Y / NTotPixelsRealOriginal));//Valor percentual.
            }
            return vetorPSaida;
        }

        /// <summary>
        /// Realiza a conexão de um cluster para outro em 6. somente o isolado.
        /// </summary>
        /// <param name="bNovo"></param>
        /// <param name="bVelho"></param>
        /// <param name="fanbit"></param>
        public static void ConectaClusters(bool bNovo, bool bVelho, CFantomaBin fanbit)
        {
            bool bTeste = true;
            // Passes repeat until one switches nothing.
            while (bTeste)
            {
                bTeste = false;
                int nTotalNovo, nTotalVelho;
                for (int k = 0; k < fanbit.Fatias; k++)
                {
                    for (int i = 0; i < fanbit.Linhas; i++)
                    {
                        for (int j = 0; j < fanbit.Colunas; j++)
                        {
                            if (fanbit[k, i, j] == bNovo)
                            {
                                //Chama a posição alvo.
                                nTotalNovo = ContaVizinhos7(bNovo, i, j, k, fanbit);
                                nTotalVelho = ContaVizinhos7(bVelho, i, j, k, fanbit);
                                // A total of 6 means all six face neighbours are inside the
                                // volume, so voxels on the boundary are skipped.
                                if (nTotalVelho + nTotalNovo == 6)
                                {//Extrapola pelos seis caminhos.
                                    // Only voxels with fewer than 2 face neighbours of their own
                                    // value are extended. The direction is drawn from 1 to 6.
                                    if (nTotalNovo < 2)
                                    {
                                        int nLambda = CGNA.randNativo.Next(1, 7);
                                        int nn = 0;
                                        if (nLambda == 1)
                                        {//-Cx
                                            nn = j - 1;
                                            // The run switches old voxels along the direction
                                            // until it meets a new one. It stops before index 0 or
                                            // the last index, so those outer layers are not
                                            // changed.
                                            while (nn > 0)
                                            {
                                                if (fanbit[k, i, nn] == bVelho)
                                                {
                                                    fanbit[k, i, nn] = bNovo;
                                                    bTeste = true;
                                                }
                                                else
                                                {
                                                    break;
                                                }
                                                nn--;
                                            }
                                        }
                                        else if (nLambda == 2)
                                        {//+Cx
                                            nn = j + 1;
                                            while (nn < fanbit.Colunas - 1)
                                            {
                                                if (fanbit[k, i, nn] == bVelho)
                                                {
                                                    fanbit[k, i, nn] = bNovo;
                                                    bTeste = true;
                                                }
                                                else
                                                {
                                                    break;
                                                }
                                                nn++;
                                            }
                                        }
                                        else if (nLambda == 3)
                                        {//-Ly
                                            nn = i - 1;
                                            while (nn > 0)
                                            {
                                                if (fanbit[k, nn, j] == bVelho)
                                                {
                                                    fanbit[k, nn, j] = bNovo;
                                                    bTeste = true;
                                                }
                                                else
                                                {
                                                    break;
                                                }
                                                nn--;
                                            }
                                        }
                                        else if (nLambda == 4)
                                        {//+Ly
                                            nn = i + 1;
                                            while (nn < fanbit.Linhas - 1)
                                            {
                                                if (fanbit[k, nn, j] == bVelho)
                                                {
                                                    fanbit[k, nn, j] = bNovo;
                                                    bTeste = true;
                                                }
                                                else
                                                {
                                                    break;
                                                }
                                                nn++;
                                            }
                                        }
                                        else if (nLambda == 5)
                                        {//-Lz
                                            nn = k - 1;
                                            while (nn > 0)
                                            {
                                                if (fanbit[nn, i, j] == bVelho)
                                                {
                                                    fanbit[nn, i, j] = bNovo;
                                                    bTeste = true;
                                                }
                                                else
                                                {
                                                    break;
                                                }
                                                nn--;
                                            }
                                        }
                                        else
                                        {
                                            nn = k + 1;
                                            while (nn < fanbit.Fatias - 1)
                                            {
                                                if (fanbit[nn, i, j] == bVelho)
                                                {
                                                    fanbit[nn, i, j] = bNovo;
                                                    bTeste = true;
                                                }
                                                else
                                                {
                                                    break;
                                                }
                                                nn++;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Retorna, para cada direção (colunas, linhas e fatias), os tamanhos mínimo e máximo dos clusters.
        /// </summary>
        /// <param name="fanbit"></param>
        /// <param name="bCluster">True: Denso :False Esparso.</param>
        /// <returns></returns>
        public static PointCollection TamanhosClustersMinMaxCLF(CFantomaBin fanbit, bool bCluster)
        {
            PointCollection ptrvminmax = new PointCollection();
            PointCollection vtiClusters_NTamanhoX_NDeclividadeY = ContaClusters(fanbit, bCluster);
            Point ptrMin = CEstatistica.PontoMinimo(vtiClusters_NTamanhoX_NDeclividadeY, true);
            Point ptrMax = CEstatistica.PontoMaximo(vtiClusters_NTamanhoX_NDeclividadeY, true);

            //Clusters X.
            ptrvminmax.Add(new Point(ptrMin.X, ptrMax.X));

            //Clusters Y.
            CFantomaBin fanbitl = CFantomaBin.TrocarColunasPorLinhas(fanbit);
            vtiClusters_NTamanhoX_NDeclividadeY = ContaClusters(fanbitl, bCluster);
            ptrMin = CEstatistica.PontoMinimo(vtiClusters_NTamanhoX_NDeclividadeY, true);
            ptrMax = CEstatistica.PontoMaximo(vtiClusters_NTamanhoX_NDeclividadeY, true);
            ptrvminmax.Add(new Point(ptrMin.X, ptrMax.X));

            //Clusters Z. 
            CFantomaBin fanbitk = CFantomaBin.TrocarColunasPorFatias(fanbit);
            vtiClusters_NTamanhoX_NDeclividadeY = CFantomaBin.ContaClusters(fanbitk, bCluster);
            ptrMin = CEstatistica.PontoMinimo(vtiClusters_NTamanhoX_NDeclividadeY, true);
            ptrMax = CEstatistica.PontoMaximo(vtiClusters_NTamanhoX_NDeclividadeY, true);
            ptrvminmax.Add(new Point(ptrMin.X, ptrMax.X));
            return ptrvminmax;
        }

        /// <summary>
        /// Retorna a diferença entre o número de voxels desejado e o atual com o valor bASerContada.
        /// </summary>
        /// <param name="bASerContada"></param>
        /// <param name="percVoxelsDesejado"></param>
        /// <returns></returns>
        public static int DiferencaNVoxels_Desejado_Menos_Atual(bool bASerContada, double percVoxelsDesejado, CFantomaBin fanbit)
        {
            // The cast happens before the division by 100, so this is integer division. For
            // example, 1000 voxels at 33.3% gives 33300/100 = 333.
            int nvoxelsDesejados = (int)(fanbit.NVoxels * percVoxelsDesejado) / 100;
            int nvoxelsAtual = (int)CFantomaBin.ContaVoxels(bASerContada, fanbit);
            return nvoxelsDesejados - nvoxelsAtual;
        }

        /// <summary>
        /// Troca colunas por linhas FANbit.
        /// </summary>
        /// <param name="fan"></param>
        /// <returns></returns>
        public static CFantomaBin TrocarColunasPorLinhas(CFantomaBin fan)
        {
            // The constructor takes slices, rows and columns in that order, so the new volume has
            // rows equal to the old columns and columns equal to the old rows.
            CFantomaBin fanbitTroca = new CFantomaBin(fan.Fatias, fan.Colunas, fan.Linhas);
            for (int k = 0; k < fanbitTroca.Fatias; k++)
                for (int i = 0; i < fanbitTroca.Linhas; i++)
                    for (int j = 0; j < fanbitTroca.Colunas; j++)
                        fanbitTroca[k, i, j] = fan[k, j, i];
            return fanbitTroca;
        }

        /// <summary>
        /// Troca colunas por fatias FANbit.
        /// </summary>
        /// <param name="fan"></param>
        /// <returns></returns>
        public static CFantomaBin TrocarColunasPorFatias(CFantomaBin fan)
        {
            // This gives slices equal to the old columns and columns equal to the old slices. The
            // rows are unchanged.
            CFantomaBin fanbitTroca = new CFantomaBin(fan.Colunas, fan.Linhas, fan.Fatias);
            for (int k = 0; k < fanbitTroca.Fatias; k++)
                for (int i = 0; i < fanbitTroca.Linhas; i++)
                    for (int j = 0; j < fanbitTroca.Colunas; j++)
                        fanbitTroca[k, i, j] = fan[j, i, k];
            return fanbitTroca;
        }

        /// <summary>
        /// Troca os bits por moda.
        /// </summary>
        /// <param name="ptr3dVizinhanca"></param>
        /// <param name="fanbitEntrada"></param>
        /// <returns></returns>
        public static CFantomaBin TrocaBits_Moda(Point3D ptr3dVizinhanca, CFantomaBin fanbitEntrada)
        {//Bit array 1D.
            CFantomaBin fanbitSaida;
            fanbitSaida = new CFantomaBin(fanbitEntrada.Size);
            bool btModa;
            for (int k = 0; k < fanbitSaida.Fatias; k++)
            {
                for (int i = 0; i < fanbitSaida.Linhas; i++)
                {
                    for (int j = 0; j < fanbitSaida.Colunas; j++)
                    {
                        // Each mode is computed from the unchanged input, so results do not feed
                        // into neighbouring voxels.
                        btModa = fanbitEntrada.CortaMtBit3d_ObtemModa(k, i, j, ptr3dVizinhanca);
                        if (btModa != fanbitSaida[k, i, j])
                        {
                            fanbitSaida[k, i, j] = btModa;
                        }
                    }
                }
            }
            return fanbitSaida;
        }

        /// <summary>
        /// Reamostragem da imagem, retornando a saída de acordo com a proporcionalidade para a dimensão física estabelecida.
        /// </summary>
        /// <param name="ptr3dSaida">Novo tamanho físico da saída.</param>
        /// <returns></returns>
        public static CFantomaBin ReamostragemXYZ(Point3D ptr3dSaida, CFantomaBin fanbitEntrada)
        {
            CFantomaBin fanbitSaida = null;
            try
            {
                fanbitSaida = new CFantomaBin(ptr3dSaida);
                // If allocation failed inside the constructor, its catch left BitArray1D null.
                // That case is turned into this message.
                if (fanbitSaida.BitArray1D == null)
                    throw new Exception("Fantoma Binário de saída muito grande para armazenar em BitArray!!!");
                int nl;
                int nc;
                int nkanalfatia;
                // Each output voxel takes the input voxel at the truncated scaled position, so
                // this is nearest lower neighbour sampling. For example, reducing 100 columns to
                // 50 gives a ratio of 0.5, and column 49 reads column 98.
                double dSaidavsEntradaNL = 1.0f * fanbitSaida.Linhas / fanbitEntrada.Linhas;
                double dSaidavsEntradaNC = 1.0f * fanbitSaida.Colunas / fanbitEntrada.Colunas;
                double dSaidavsEntradaNF = 1.0f * fanbitSaida.Fatias / fanbitEntrada.Fatias;
                for (int k = 0; k < fanbitSaida.Fatias; k++)
                {
                    nkanalfatia = (int)(k / dSaidavsEntradaNF);
                    // The clamp covers rounding at the upper edge when the scale is not a whole
                    // number.
                    if (nkanalfatia >= fanbitEntrada.Fatias) nkanalfatia = fanbitEntrada.Fatias - 1;
                    for (int i = 0; i < fanbitSaida.Linhas; i++)
                    {
                        nl = (int)(i / dSaidavsEntradaNL);
                        if (nl >= fanbitEntrada.Linhas) nl = fanbitEntrada.Linhas - 1;
                        for (int j = 0; j < fanbitSaida.Colunas; j++)
                        {
                            nc = (int)(j / dSaidavsEntradaNC);
                            if (nc >= fanbitEntrada.Colunas) nc = fanbitEntrada.Colunas - 1;
                            fanbitSaida[k, i, j] = fanbitEntrada[nkanalfatia, nl, nc];
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            return fanbitSaida;
        }

        /// <summary>
        /// Reamostragem da imagem, retornando a saída de acordo com a proporcionalidade para a dimensão física estabelecida.
        /// </summary>
        /// <param name="enumvalor">Escolhe a ordem da reamostragem digital dentro do modo voxel to voxel.</param>
        /// <param name="fclf"></param>
        /// <param name="fanbitEntrada"></param>
        /// <returns></returns>
        public static CFantomaBin ReamostragemXYZ_FclfR(EnumTipoReamostragem enumvalor, FormaCLF fclf, CFantomaBin fanbitEntrada)
        {//Retorna o fantoma reamostrado conforme o valor informado na forma e o tipo de reamostragem: XY, Axial ou XYZ.

            double Fclfvalor = fclf.ToDouble();
            Point3D ptr3dSaida = new Point3D();
            double dimensaoz;
            if (enumvalor == EnumTipoReamostragem.XYSemDeformacaoX)
            {
                // The width becomes the given value and the rows are scaled by the same factor.
                // For example, 200 with a 100x80 input gives 200x160. Slices keep their count here
                // but are scaled too at line 2225.
                dimensaoz = Fclfvalor / fanbitEntrada.Colunas;
                ptr3dSaida = new Point3D(Fclfvalor, dimensaoz * fanbitEntrada.Linhas, fanbitEntrada.Fatias);
            }
            else if (enumvalor == EnumTipoReamostragem.Axial)
                ptr3dSaida = new Point3D(fanbitEntrada.Colunas, fanbitEntrada.Linhas, (int)Fclfvalor);
            else if (enumvalor == EnumTipoReamostragem.XYZSemDeformacaoX)
            {//Deformação zero.
                dimensaoz = Fclfvalor / fanbitEntrada.Colunas;
                ptr3dSaida = new Point3D(Fclfvalor, dimensaoz * fanbitEntrada.Linhas, dimensaoz * fanbitEntrada.Fatias);
            }
            else
                return null;
            return ReamostragemXYZ(ptr3dSaida, fanbitEntrada);
        }
        #endregion MÉTODOS

        #region INTERFACE

        /// <summary>
        /// Método de clonagem.
        /// </summary>
        /// <returns></returns>
        public CFantomaBin Clone()
        {
            // The copy uses Size, so the Size setter fills in the rows, columns and slices before
            // the BitArray is allocated.
            CFantomaBin fanclone = new CFantomaBin(this.Size);
            for (int n = 0; n < fanclone.NVoxels; n++)
                fanclone[n] = this[n];
            return fanclone;
        }

        #region INDEXADORES

        /// <summary>
        /// Indexador por nvoxels.
        /// </summary>
        /// <param name="n"></param>
        /// <returns></returns>
        public bool this[int n]
        {
            get
            {
                if (n < 0 || n >= NVoxels)
                    throw new System.ArgumentOutOfRangeException("n", n, "n está fora do intervalo!");
                return bitArray1D[n];
            }
            set
            {
                // There is no NVoxels check here. After the file constructor the BitArray can be
                // longer than NVoxels, so an index in that padding is written without an error.
                bitArray1D[n] = value;
            }
        }

        /// <summary>
        /// Indexador por kfatia, ilinha e jcoluna.
        /// </summary>
        /// <param name="k"></param>
        /// <param name="i"></param>
        /// <param name="j"></param>
        /// <returns></returns>
        public bool this[int k, int i, int j]
        {
            get
            {
                // Only the combined 1D index is range-checked. A column past the end of a row
                // therefore reads the next row and raises no exception. Only an index outside
                // 0..NVoxels-1 throws.
                voxel = this.VoxelAtual(k, i, j);
                if (voxel < 0 || voxel >= NVoxels)
                    throw new System.ArgumentOutOfRangeException("n", voxel, "n está fora do intervalo!");
                return bitArray1D.Get(voxel);
            }
            set
            {
                // The setter does no range check of its own. Only the BitArray rejects an index
                // beyond its own length. The voxel field keeps the last index computed by either
                // accessor.
                voxel = this.VoxelAtual(k, i, j);
                bitArray1D.Set(voxel, value);
            }
        }
        #endregion INDEXADORES

        /// <summary>
        /// Índice 1D do voxel a partir da fatia, linha e coluna.
        /// </summary>
        /// <param name="f"></param>
        /// <param name="l"></param>
        /// <param name="c"></param>
        /// <returns></returns>
        public int VoxelAtual(int f, int l, int c)
        {
            // Voxels are stored slice by slice, then row by row, with the column varying fastest.
            // For example, with 4 rows and 5 columns, slice 2, row 1, column 3 gives 2*20 + 1*5 +
            // 3 = 48. FatiaAtual, LinhaAtual and ColunaAtual reverse this mapping, so all four
            // must keep the same layout.
            return f * this.Linhas * this.Colunas + l * this.Colunas + c;
        }

        /// <summary>
        /// Fornece a posição na fatia atual.
        /// </summary>
        /// <param name="nVoxelAtual"></param>
        /// <returns></returns>
        public int FatiaAtual(int nVoxelAtual)
        {
            // Integer division by the slice area gives the slice. With 4 rows and 5 columns, index
            // 48 gives 48/20 = 2.
            return nVoxelAtual / (this.Linhas * this.Colunas);
        }

        /// <summary>
        /// Número da linha atual do fantoma 3D.
        /// </summary>
        /// <param name="nVoxelAtual"></param>
        /// <returns></returns>
        public int LinhaAtual(int nVoxelAtual)
        {
            // This removes the whole slices and divides by the row length. Index 48 gives (48 -
            // 40)/5 = 1.
            return (nVoxelAtual - this.FatiaAtual(nVoxelAtual) * (this.Linhas * this.Colunas)) / this.Colunas;
        }

        /// <summary>
        /// Número da coluna atual do fantoma 3D.
        /// </summary>
        /// <param name="nVoxelAtual"></param>
        /// <returns></returns>
        public int ColunaAtual(int nVoxelAtual)
        {
            // This is what is left after removing whole slices and whole rows. Index 48 gives 48 -
            // 40 - 5 = 3.
            return nVoxelAtual - this.FatiaAtual(nVoxelAtual) * (this.Linhas * this.Colunas) - this.LinhaAtual(nVoxelAtual) * this.Colunas;
        }

        /// <summary>
        /// Método destrutivo.
        /// </summary>
        public void Dispose()
        {
            // After this call the object has no storage, and any indexer access throws.
            bitArray1D = null;
            nome = null;
            linhas = 0;
            colunas = 0;
            fatias = 0;
            size = new Szi3D();
        }
        #endregion INTERFACE

        #region CONVERSÕES INTERNAS

        /// <summary>
        /// CFantoma em CFantomaBin.
        /// </summary>
        /// <param name="fanEntrada"></param>
        /// <returns></returns>
        public static CFantomaBin ToCFantomaBit(CFantoma fanEntrada)
        {
            CFantomaBin fanbitSaida = new CFantomaBin(fanEntrada.Size);
            for (int n = 0; n < fanbitSaida.NVoxels; n++)
                fanbitSaida[n] = fanEntrada[n] == 0 ? false : true;
            return fanbitSaida;
        }

        /// <summary>
        /// Prepara para o fantoma binário de entrada.
        /// </summary>
        /// <param name="forma"></param>
        /// <param name="dlgOpenBIT"></param>
        /// <returns></returns>
        public static CFantomaBin ToCFantomaBitEntrada(Form forma, OpenFileDialog dlgOpenBIT)
        {
            //Mostra a espera visualmente.
            CControles.AtualizaJanelaEFixaCursorEspera(forma);
            CFantomaBin fanbitEntrada = ToCFantomaBit(dlgOpenBIT);
            return fanbitEntrada;
        }

        /// <summary>
        /// Cria o fantoma de entrada binário a partir do arquivo selecionado.
        /// </summary>
        /// <param name="dlgOpenBIT"></param>
        /// <returns></returns>
        public static CFantomaBin ToCFantomaBit(OpenFileDialog dlgOpenBIT)
        {
            CFantomaBin fanbitEntrada = new CFantomaBin(dlgOpenBIT.FileName);
            //Libera as disputas na interface remetida ao método.
            CIO.LiberaEAnula(dlgOpenBIT);
            return fanbitEntrada;
        }
        #endregion CONVERSÕES INTERNAS

        /// <summary>
        /// Libera o fantoma de entrada e volta o cursor, restabelece a legenda da operação.
        /// </summary>
        /// <param name="forma"></param>
        /// <param name="strLegendaPadrao"></param>
        /// <param name="fanbitEntrada"></param>
        internal static void LiberaObjetoVoltaLegedaCursorPadroes(Form forma, string strLegendaPadrao, CFantomaBin fanbitEntrada)
        {
            LiberaEAnula(fanbitEntrada);
            CControles.RestabeleceLegendaCursorPadroes(forma, strLegendaPadrao);
        }
    }
}
