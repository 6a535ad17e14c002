using System;
using System.Collections;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Media.Media3D;
namespace QualaLor
{
	/// <summary>
	/// Classe para manipulação de Volumes com voxels RGB(24 bits).
	/// </summary>
	public partial class CFantomaRGB : CFantomaBASE
	{
        /// <summary>
        /// Flat voxel store of NVoxels entries. The 3D indexer maps (slice, row, column) to it
        /// through VoxelAtual.
        /// </summary>
        public RgbColor[] BufCRGB1D { get; set; }

        //########################################
        //############## Construtores #############

        /// <summary>
        /// Construtor básico.
        /// Cria um volume com volume e tamanho 'szifan'.
        /// </summary>
        public CFantomaRGB(Size3D szifan) : base(szifan) 
        {
        }

        /// <summary>
        /// Construtor para setar tamanho.
        /// </summary>
        public CFantomaRGB(Point3D ptr3dfan) : base(ptr3dfan)
        {
        }

        /// <summary>
        /// Construtor para ler de arquivo RGB não compactado.
        /// </summary>
        /// <param name="strNomeArquivoRGB">Nome do arquivo RGB(total).</param>
        public CFantomaRGB(String strNomeArquivoRGB) : base(strNomeArquivoRGB)
        {

        }

        /// <summary>
        /// Construtor para ler de arquivo de imagem coloridas RGB nomes com extensões 'strExt'.
        /// </summary>
        /// <param name="strsNomesArquivosEntrada">Nomes das imagems para formar o volume RGB.</param>
        /// <param name="sizei2dCL">Tamanho do volume RGB.</param>
        /// <param name="strExt">Extensão das imagens constituintes do volume RGB.</param>
        public CFantomaRGB(String[] strsNomesArquivosEntrada, Size sizei2dCL, String strExt) : this(new Size3D(sizei2dCL.Width, sizei2dCL.Height, CStringMistas.StrContaArquivos(strsNomesArquivosEntrada, strExt)))
        {
            int i = 0;    // índice do número de fatias RGB que compõem o volume para inclusão.
            for (int j = 0; j < strsNomesArquivosEntrada.Length; ++j)
            {
                // Only names containing strExt are loaded, in array order. The i < Fatias check
                // stops writing once the slice count from StrContaArquivos is reached.
                if (strsNomesArquivosEntrada[j].Contains(strExt) && i < Fatias)
                {
                    CBitmap cbmpAtual = new CBitmap(Image.FromFile(strsNomesArquivosEntrada[j]));
                    for (int k = 0; k < Linhas; k++)
                    {
                        for (int n = 0; n < Colunas; n++)
                        {
                            // CBitmap is indexed [column, row] while the volume is [slice, row,
                            // column], hence the swapped n and k.
                            this[i, k, n] = new RgbColor(cbmpAtual[n, k]);
                        }
                    }
                    i++;
                }
            }
        }

        /// <summary>
        /// Construtor para juntar fantomas RGB dos componentes RGB.
        /// </summary>
        /// <param name="fanR">Volume Vermelho.</param>
        /// <param name="fanG">Volume Verde.</param>
        /// <param name="fanB">Volume Azul.</param>
        public CFantomaRGB(CFantomaSGI fanR, CFantomaSGI fanG, CFantomaSGI fanB) : this(fanR.Size)
        {
            // Testa se os de 8S(bits) têm mesmo número de voxels
            if (fanR.NVoxels != fanG.NVoxels || fanR.NVoxels != fanB.NVoxels)
                throw new Exception("Os fantomas de 8 bits devem ter as mesmas dimensões!!!");


            // Only voxel counts are compared above, so volumes with equal counts but different
            // shapes pass. The shape used is fanR's.
            for (int i = 0; i < Fatias; i++)
            {
                for (int j = 0; j < Linhas; j++)
                {
                    for (int k = 0; k < Colunas; k++)
                    {
                        this[i, j, k] = new RgbColor(Color.FromArgb(fanR[i, j, k], fanG[i, j, k], fanB[i, j, k]));
                    }
                }
            }
        }

        /// <summary>
        /// Construtor para obter volume CL a partir do volume LC transversal.
        /// </summary>
        /// <param name="fanrgbTransversal">Volume de entrada LC.</param>
        /// <param name="bCoronal">True/False para retornar um volume coronal/sagital a partir de um LC transversal.</param>
        public CFantomaRGB(CFantomaRGB fanrgbTransversal, bool bCoronal)
        {
            // Coronal: output rows are input slices, output slices are input rows, and columns are
            // unchanged. Sagittal: output rows are input slices, columns are input rows, and
            // slices are input columns. For example, 10 slices × 20 rows × 30 columns gives
            // coronal 20×10×30 and sagittal 30×10×20 (slices × rows × columns).
            if (bCoronal)  // constrói coronal
            {
                Linhas = fanrgbTransversal.Fatias;
                Colunas = fanrgbTransversal.Colunas;
                Fatias = fanrgbTransversal.Linhas;
            }
            else           // constrói sagital
            {
                Linhas = fanrgbTransversal.Fatias;
                Colunas = fanrgbTransversal.Linhas;
                Fatias = fanrgbTransversal.Colunas;
            }

            Size = new Size3D(Colunas, Linhas, Fatias);

            // The buffer is allocated only after the dimensions and Size are set, since its length
            // comes from NVoxels. This constructor calls no sized base constructor.
            if (BufCRGB1D == null)
                BufCRGB1D = new RgbColor[NVoxels];

            int p, q, k = 0;
            for (; k < Fatias; k++)
            {
                for (int i = 0; i < Linhas; i++)
                {
                    for (int j = 0; j < Colunas; j++)
                    {
                        p = VoxelAtual(k, i, j);
                        if (bCoronal)       // constrói coronal
                        {
                            // Coronal: input slice is the output row, and input row is the output
                            // slice.
                            q = fanrgbTransversal.VoxelAtual(i, k, j);
                        }
                        else                // constrói sagital
                        {
                            // Sagittal: input slice is the output row, input row is the output
                            // column, and input column is the output slice.
                            q = fanrgbTransversal.VoxelAtual(i, j, k);
                        }

                        this[p] = fanrgbTransversal[q];
                    }
                }
            }
        }


        /// <summary>
        /// Construtor para obter cópia do volume switchando coordenadas de acordo com o usuário.
        /// </summary>
        /// <param name="fanrgbTransversal">Volume de entrada.</param>
        /// <param name="enumFLCSaida">Switch entre X,Y e Z.</param>
        public CFantomaRGB(CFantomaRGB fanrgbTransversal, EnumRotacao3D enumFLCSaida)
        {
            // The enum letters name, in order, which input axis becomes the output slice, row and
            // column (F = Fatias, L = Linhas, C = Colunas). FLC is a plain copy.
            switch (enumFLCSaida)
            {
                case EnumRotacao3D.CFL:
                    Fatias = fanrgbTransversal.Colunas;
                    Linhas = fanrgbTransversal.Fatias;
                    Colunas = fanrgbTransversal.Linhas;
                    break;
                case EnumRotacao3D.CLF:
                    Fatias = fanrgbTransversal.Colunas;
                    Linhas = fanrgbTransversal.Linhas;
                    Colunas = fanrgbTransversal.Fatias;
                    break;
                case EnumRotacao3D.FCL:
                    Fatias = fanrgbTransversal.Fatias;
                    Linhas = fanrgbTransversal.Colunas;
                    Colunas = fanrgbTransversal.Linhas;
                    break;
                case EnumRotacao3D.FLC:
                    Fatias = fanrgbTransversal.Fatias;
                    Linhas = fanrgbTransversal.Linhas;
                    Colunas = fanrgbTransversal.Colunas;
                    break;
                case EnumRotacao3D.LCF:
                    Fatias = fanrgbTransversal.Linhas;
                    Linhas = fanrgbTransversal.Colunas;
                    Colunas = fanrgbTransversal.Fatias;
                    break;
                case EnumRotacao3D.LFC:
                    Fatias = fanrgbTransversal.Linhas;
                    Linhas = fanrgbTransversal.Fatias;
                    Colunas = fanrgbTransversal.Colunas;
                    break;
            }

            Size = new Size3D(Colunas, Linhas, Fatias);

            if (BufCRGB1D == null)
                BufCRGB1D = new RgbColor[NVoxels];

            // p starts at 0 because the switch below has no default branch.
            int p = 0;
            int q;
            int c = 0;
            for (; c < fanrgbTransversal.Fatias; c++)
            {
                for (int l = 0; l < fanrgbTransversal.Linhas; l++)
                {
                    for (int d = 0; d < fanrgbTransversal.Colunas; d++)
                    {
                        q = fanrgbTransversal.VoxelAtual(c, l, d);
                        // Each case is the inverse of the dimension swap above, so both switches
                        // must stay in step when a value is added.
                        switch (enumFLCSaida)
                        {
                            case EnumRotacao3D.CFL:
                                p = VoxelAtual(d, c, l);
                                break;
                            case EnumRotacao3D.CLF:
                                p = VoxelAtual(d, l, c);
                                break;
                            case EnumRotacao3D.FCL:
                                p = VoxelAtual(c, d, l);
                                break;
                            case EnumRotacao3D.FLC:
                                p = VoxelAtual(c, l, d);
                                break;
                            case EnumRotacao3D.LCF:
                                p = VoxelAtual(l, d, c);
                                break;
                            case EnumRotacao3D.LFC:
                                p = VoxelAtual(l, c, d);
                                break;
                        }

                        this[p] = fanrgbTransversal[q];
                    }
                }
            }
        }

        /// <summary>
        /// Construtor para satisfazer o Algoritmo de Separação de Cores de Gonzalez.
        /// </summary>
        /// <param name="fanrgbXY">FXY.org.</param>
        /// <param name="fanrgbXZ">FXZ.org.</param>
        /// <param name="fanrgbYZ">FYZ.org.</param>
        public CFantomaRGB(CFantomaRGB fanrgbXY, CFantomaRGB fanrgbXZ, CFantomaRGB fanrgbYZ) : this(fanrgbXY.Size)
        {
            // The second and third volumes must be the LFC and CLF reorientations of the first.
            // Voxel (k, i, j) is read from fanrgbXZ at (i, k, j) and from fanrgbYZ at (j, i, k).
            // The output size comes from the first volume.
            RgbColor cbXY, cbXZ, cbYZ;
            for (int k = 0; k < Fatias; k++)
            {
                for (int i = 0; i < Linhas; i++)
                {
                    for (int j = 0; j < Colunas; j++)
                    {
                        cbXY = fanrgbXY[k, i, j];
                        cbXZ = fanrgbXZ[i, k, j];
                        cbYZ = fanrgbYZ[j, i, k];
                        this[k, i, j] = RgbColor.CrgbMediana(cbXY, cbXZ, cbYZ);
                    }
                }
            }
        }

        /// <summary>
        /// Construtor para acrescentar volume com valores do volume original no contorno do FCLE.
        /// </summary>
        /// <param name="fanrgbEntrada">Volume de Entrada a ser ampliado com valores do volume de entrada nos pixels de contorno.</param>
        /// <param name="ci">Acréscimo de coluna "a esquerda".</param>
        /// <param name="cf">Acréscimo de coluna "a direita".</param>
        /// <param name="li">Acréscimo de linha "a esquerda".</param>
        /// <param name="lf">Acréscimo de linha "a direita".</param>
        /// <param name="fi">Acréscimo de fatia "a esquerda".</param>
        /// <param name="ff">Acréscimo de fatia "a direita".</param>
        public CFantomaRGB(CFantomaRGB fanrgbEntrada, int ci, int cf, int li, int lf, int fi, int ff) : this(new Size3D(fanrgbEntrada.Colunas + ci + cf, fanrgbEntrada.Linhas + li + lf, fanrgbEntrada.Fatias + fi + ff))
        {
            // Inside the shifted box the input is copied. A voxel lying before the box on any axis
            // gets the input corner [0,0,0], and every other padding voxel gets the opposite
            // corner. For example, 4×4×4 padded by 1 becomes 6×6×6; output (0, 3, 3) takes input
            // [0,0,0] and (5, 3, 3) takes input [3,3,3]. Padding is a corner colour, not a copy of
            // the nearest edge.
            for (int k = 0; k < Fatias; k++)
            {
                for (int i = 0; i < Linhas; i++)
                {
                    for (int j = 0; j < Colunas; j++)
                    {
                        if (k >= fi && k < fanrgbEntrada.Fatias + fi && i >= li && i < fanrgbEntrada.Linhas + li && j >= ci && j < fanrgbEntrada.Colunas + ci)
                            this[k, i, j] = fanrgbEntrada[k - fi, i - li, j - ci];
                        else if (k < fi || i < li || j < ci)
                            this[k, i, j] = fanrgbEntrada[0, 0, 0];
                        else
                            this[k, i, j] = fanrgbEntrada[fanrgbEntrada.Fatias - 1, fanrgbEntrada.Linhas - 1, fanrgbEntrada.Colunas - 1];
                    }
                }
            }
        }


        //########################################
        //############## Métodos ##################


        public RgbColor this[int n]
		{
			get
			{
                // The getter checks the range and throws ArgumentOutOfRangeException. The setter
                // leaves bounds to the array, which throws IndexOutOfRangeException.
                if (n < 0 || n >= NVoxels)
                    throw new ArgumentOutOfRangeException("n", n, "n está fora do intervalo!");
                return BufCRGB1D[n];
			}
			set
			{
                BufCRGB1D[n] = value;
			}
		}

        public RgbColor this[int k, int i, int j]
        {
            get
            {
                int n = VoxelAtual(k, i, j); 
                if (n < 0 || n >= NVoxels)
                    throw new ArgumentOutOfRangeException("n", n, "n está fora do intervalo!");
                return BufCRGB1D[n];
            }
            set
            {
                int n = VoxelAtual(k, i, j);
                BufCRGB1D[n] = value;
            }
        }

        //############################################
        //############## Outros Métodos ##################

        public Color ToColor(int kfatia, int ilinha, int jcoluna)
        {
            RgbColor crgb = this[kfatia, ilinha, jcoluna];
            return Color.FromArgb((int)crgb.R, (int)crgb.G, (int)crgb.B);
        }

        /// <summary>
        /// Extrai componentes RGB(R vermelho, G verde, B azul) para 3D arrays de Bytes.
        /// </summary>
        /// <returns>Retorna vetor de fantomas 3D com 1 componente: Color.R = vtCFantoma3d[0].Fi[0,0][0].</returns>
        public CFantomaSGI[] ToArray1DCFantoma()
        {
            // Index 0 is R, 1 is G and 2 is B. The constructor taking three CFantomaSGI volumes
            // expects the same order.
            CFantomaSGI[] vtCFantoma3D = new CFantomaSGI[3];

            for (int i = 0; i < vtCFantoma3D.Length; i++)
                vtCFantoma3D[i] = new CFantomaSGI(Size);

            RgbColor cCrgb;
            for (int n = 0; n < NVoxels; n++)
            {
                cCrgb = this[n];
                vtCFantoma3D[0][n] = cCrgb.R;
                vtCFantoma3D[1][n] = cCrgb.G;
                vtCFantoma3D[2][n] = cCrgb.B;
            }

            return vtCFantoma3D;
        }

        public CFantomaSGI ToCFantomaSGI()
        {
            CFantomaSGI cfanSGI = new CFantomaSGI(Size);
            for (int n = 0; n < NVoxels; n++)
                cfanSGI[n] = CConverteWF.ToByte(this[n]);

            return cfanSGI;
        }

        /// <summary>
        /// Extrai componentes RGB(R vermelho, G verde, B azul) para 3D arrays de Bytes.
        /// </summary>
        /// <returns>Retorna vetor de fantomas 3D com 3 componentes: Hue/Saturation/Intensity.</returns>
        public CFantomaSGI[] ToCFantomaSGI_PilhasDeComponentesHSI()
        {
            // Index 0 is H, 1 is S and 2 is I. PolimentoMediaAritmeticaHSI_RGB averages index 2 as
            // intensity.
            CFantomaSGI[] vtCFantoma3D = new CFantomaSGI[3];

            for (int i = 0; i < vtCFantoma3D.Length; i++)
                vtCFantoma3D[i] = new CFantomaSGI(Size);

            byte[] vtbHSI;
            for (int k = 0; k < Fatias; k++)
            {
                for (int i = 0; i < Linhas; i++)
                {
                    for (int j = 0; j < Colunas; j++)
                    {
                        vtbHSI = this[k, i, j].ToArray1DByte_HSI();
                        for (int n = 0; n < vtCFantoma3D.Length; n++)
                        {
                            vtCFantoma3D[n][k, i, j] = vtbHSI[n];
                        }
                    }
                }
            }

            return vtCFantoma3D;
        }

        public static CFantomaRGB ToCFantomaRGB(String[] strsNomesImagensColoridas)
        {
            // Informações para a criação do volume RGB(24 bits)
            Image bmpOriginal = Image.FromFile(strsNomesImagensColoridas[0]);
            // Size and extension come from the first file only, and every other matching image is
            // read with that size.
            String strExt = Path.GetExtension(strsNomesImagensColoridas[0]);
            return new CFantomaRGB(strsNomesImagensColoridas, bmpOriginal.Size, strExt);            
        }

        public static CFantomaRGB ToCFantomaRGB_CuboCores(String strNomeArquivoSaidaRGB)
        {
            // Slice index is R, row is G and column is B, so every 24-bit colour appears once.
            // That is 256³ = 16,777,216 voxels, and the written file is 12 + 3·16,777,216 =
            // 50,331,660 bytes.
            Size3D szi = new Size3D(256, 256, 256);
            CFantomaRGB fanrgbCuboCoresRGB = new CFantomaRGB(szi);
            fanrgbCuboCoresRGB.Nome = strNomeArquivoSaidaRGB;

            for (int k = 0; k < fanrgbCuboCoresRGB.Fatias; k++)
            {
                for (int i = 0; i < fanrgbCuboCoresRGB.Linhas; i++)
                {
                    for (int j = 0; j < fanrgbCuboCoresRGB.Colunas; j++)
                        fanrgbCuboCoresRGB[k, i, j] = new RgbColor((byte)k, (byte)i, (byte)j);
                }
            }

            return fanrgbCuboCoresRGB;
        }

        public static CFantomaRGB ToCFantomaRGB(CBitmap[] vtCBmpEntrada) //array de Bitmaps de entrada de imagens coloridas
        {
            // Size comes from the first bitmap and every bitmap must be at least that large. The
            // slice count is the array length.
            CFantomaRGB cfanrgbSaida = new CFantomaRGB(new Size3D(vtCBmpEntrada[0].Width, vtCBmpEntrada[0].Height, vtCBmpEntrada.Length));

            Color colorAtual;
            for (int k = 0; k < cfanrgbSaida.Fatias; k++)
            {
                for (int i = 0; i < cfanrgbSaida.Linhas; i++)
                {
                    for (int j = 0; j < cfanrgbSaida.Colunas; j++)
                    {
                        colorAtual = vtCBmpEntrada[k][j, i];
                        cfanrgbSaida[k, i, j] = new RgbColor(colorAtual);
                    }
                }
            }

            return cfanrgbSaida;
        }

        /// <summary>
        /// Cria fantom RGB a partir das componentes de matiz, saturação e intensidade luminosa.
        /// </summary>
        /// <param name="fanSGI_H">Fantoma de matiz que mede fundamental da faixa de radiação dentro de espectro de cores visíveis, sendo H = 0 - 255 representa intervalo de ângulos(em graus) H = (0° - 360°).</param>
        /// <param name="fanSGI_S">Fantoma de saturação que quantifica extensão/apelo de cor baseado na intensidade luminosa(cinza).</param>
        /// <param name="fanSGI_I">Fantoma de intensidade luminosa associado a sensação psicológica, sem ser medida física, da cor por essa ser(durante a transformação RGB para HSI na escala(0..255)) a média dos componentes RGB.</param>
        /// <returns>Fantoma RGB a partir dos componentes de matiz, saturação e intensidade luminosa.</returns>
        public static CFantomaRGB ToCFantomaRGB_ComponentesHSI(CFantomaSGI fanSGI_H, CFantomaSGI fanSGI_S, CFantomaSGI fanSGI_I)
        {
            CFantomaRGB fanrgb = new CFantomaRGB(fanSGI_H.Size);
            RgbColor crgbj;
            double dblH, dblS, dblI;
            for (int k = 0; k < fanrgb.Fatias; k++)
            {
                for (int i = 0; i < fanrgb.Linhas; i++)
                {
                    for (int j = 0; j < fanrgb.Colunas; j++)
                    {
                        dblH = RgbColor.ObtemMatizacao(fanSGI_H[k, i, j]);
                        dblS = RgbColor.ObtemSaturacaoOuIntensidade(fanSGI_S[k, i, j]);
                        dblI = RgbColor.ObtemSaturacaoOuIntensidade(fanSGI_I[k, i, j]);
                        crgbj = RgbColor.ToCRGB(dblH, dblS, dblI);
                        fanrgb[k, i, j] = crgbj;
                    }
                }
            }

            return fanrgb;
        }

        /// <summary>
        /// Suaviza o volume RGB por média aritmética de cada componente RGB(justifica LP polimento parcial).
        /// </summary>
        /// <param name="fclf"></param>
        /// <returns></returns>
        public CFantomaRGB PolimentoMediaAritmeticaRGB_RGB(FormaCLF fclf)
        {
            Point3D p3d = fclf.ToPoint3D();
            CFantomaSGI[] vtCFantoma = ToArray1DCFantoma();

            // Each channel is averaged independently over the neighbourhood given by fclf.
            CFantomaSGI fansgiR = CEstatistica.Media(EnumMedidasTendenciaCentral.MediaAritmetica, p3d, vtCFantoma[0]);
            CFantomaSGI fansgiG = CEstatistica.Media(EnumMedidasTendenciaCentral.MediaAritmetica, p3d, vtCFantoma[1]);
            CFantomaSGI fansgiB = CEstatistica.Media(EnumMedidasTendenciaCentral.MediaAritmetica, p3d, vtCFantoma[2]);

            return new CFantomaRGB(fansgiR, fansgiG, fansgiB);
        }

        /// <summary>
        /// Suaviza o volume RGB por média aritmética do componente I(de intensidade) no espaço HSI(justifica LP polimento parcial).
        /// </summary>
        /// <param name="fclf"></param>
        /// <returns></returns>
        public CFantomaRGB PolimentoMediaAritmeticaHSI_RGB(FormaCLF fclf)
        {
            Point3D p3d = fclf.ToPoint3D();
            CFantomaSGI[] vtCFantoma = ToCFantomaSGI_PilhasDeComponentesHSI();

            // apenas o componente I(de intensidade) entre os componentes HSI sofre mudança física que realmente importa
            CFantomaSGI fansgiI = CEstatistica.Media(EnumMedidasTendenciaCentral.MediaAritmetica, p3d, vtCFantoma[2]);

            return CFantomaRGB.ToCFantomaRGB_ComponentesHSI(vtCFantoma[0], vtCFantoma[1], fansgiI);
        }

        /// <summary>
        /// Aplica o laplaciano fatia a fatia com a primeira máscara 3x3 da lista de entrada.
        /// </summary>
        /// <param name="fanrgbEntrada">Volume de entrada.</param>
        /// <param name="listaEntrada">Linhas das máscaras.</param>
        /// <param name="bMonoCromatica">Aplicação monocromática.</param>
        public static CFantomaRGB Laplaciano3x3x3(CFantomaRGB fanrgbEntrada, ArrayList listaEntrada, bool bMonoCromatica)
        {
            // Up to nine sheet rows with a non-empty Nome1 fill the table, three values each.
            // Further rows are ignored and missing rows stay zero. Every item must be a CLinhaWF,
            // because the as cast gives null otherwise and reading Nome1 then throws.
            double[,] mtr3dMascara_123 = new double[9, 3];  //mtr3dMascara_123[9,3], 9 linhas x 3 colunas
            CLinhaWF clinhaMascara;
            int ipm = 0;
            for (int i = 0; i < listaEntrada.Count; i++)
            {
                clinhaMascara = listaEntrada[i] as CLinhaWF;

                if (CStringMistas.EStringNaoNulaENaoVazia(clinhaMascara.Nome1) && ipm < mtr3dMascara_123.GetLength(0))
                {
                    for (int j = 0; j < mtr3dMascara_123.GetLength(1); j++)
                        mtr3dMascara_123[ipm, j] = CConverteMistas.ToDouble(clinhaMascara[j]);
                    ipm++;
                }
            }
            // [mtr2dMascaraFDS, mtr2dMascaraATL, mtr2dMascaraARR]


            double[,] mtr2dMascaraFDS = new double[3, 3];  //mtr2dMascaraFDS[3,3]
            // Array.Copy treats a multidimensional array as flat in row-major order, so the first
            // 9 values are rows 0–2 of the table. In the chained versions, rows 3–5 and 6–8 feed
            // the next masks.
            Array.Copy(mtr3dMascara_123, 0, mtr2dMascaraFDS, 0, mtr2dMascaraFDS.Length);

            // One voxel of padding on every side gives the 3×3 mask neighbours at the border, and
            // the crop below removes it. For example, 64×64×10 becomes 66×66×12 and is cut back
            // from (1, 1, 1) to 64×64×10.
            CFantomaRGB fanrgbFDS = new CFantomaRGB(fanrgbEntrada, 1, 1, 1, 1, 1, 1);

            CFantomaRGB fanrgbFDSaplicado = CFantomaRGB.Laplaciano3x3x3(mtr2dMascaraFDS, fanrgbFDS, bMonoCromatica);
            // The crop removes the one-voxel padding added above.
            return fanrgbFDSaplicado.CortaVolume(new VolumeOfInterest(new Point3D(1, 1, 1), new Size3D(fanrgbFDSaplicado.Colunas - 2, fanrgbFDSaplicado.Linhas - 2, fanrgbFDSaplicado.Fatias - 2)));
        }

        public CFantomaRGB Laplaciano3x3x3_RGB_Plh(Planilha plh)
        {
            ArrayList vtListaSaida = plh.listaSaida;
            CFantomaSGI[] vtCFantoma = ToArray1DCFantoma();

            CFantomaSGI fanAndarR = vtCFantoma[0].Laplaciano3x3x3(vtListaSaida);
            CFantomaSGI fanAndarG = vtCFantoma[1].Laplaciano3x3x3(vtListaSaida);
            CFantomaSGI fanAndarB = vtCFantoma[2].Laplaciano3x3x3(vtListaSaida);

            return new CFantomaRGB(fanAndarR, fanAndarG, fanAndarB);
        }

        public CFantomaRGB Laplaciano3x3x3_HSI_Plh(Planilha plh)
        {
            ArrayList vtListaSaida = plh.listaSaida;
            CFantomaSGI[] vtCFantoma = ToCFantomaSGI_PilhasDeComponentesHSI();

            // Only the third component, I, is filtered; H and S are passed through unchanged to
            // ToCFantomaRGB_ComponentesHSI.
            CFantomaSGI fanAndarI = vtCFantoma[2].Laplaciano3x3x3(vtListaSaida);

            return CFantomaRGB.ToCFantomaRGB_ComponentesHSI(vtCFantoma[0], vtCFantoma[1], fanAndarI);
        }

        /// <summary>
        /// Each slice is filtered as a 2D bitmap, so this overload alone never mixes neighbouring
        /// slices.
        /// </summary>
        public static CFantomaRGB Laplaciano3x3x3(double[,] mtr2dMascara, CFantomaRGB fanrgbEntrada, bool bMonoCromatica)
        {
            CBitmap cbmpAtual;
            CBitmap[] vtcbmp = new CBitmap[fanrgbEntrada.Fatias];

            for (int k = 0; k < vtcbmp.Length; k++)
            {
                // The volume is rebuilt from the filtered bitmaps, so its size follows the first
                // of them.
                cbmpAtual = CBitmap.ToCBitmap(k, fanrgbEntrada);
                vtcbmp[k] = cbmpAtual.Laplaciano3x3(bMonoCromatica, mtr2dMascara);
            }

            return ToCFantomaRGB(vtcbmp);
        }

        /// <summary>
        /// Algoritmo de maior sucesso na união de andares, sendo esse de correção de descontinuidades cruzadas no visualizador 3D.
        /// </summary>
        /// <param name="fanrgbEntrada">Volume de entrada.</param>
        /// <param name="listaEntrada">Linhas das máscaras.</param>
        /// <param name="bMonoCromatica">Aplicação monocromática.</param>
        public static CFantomaRGB Laplaciano3x3x3_0(CFantomaRGB fanrgbEntrada, ArrayList listaEntrada, bool bMonoCromatica)
        {
            double[,] mtr3dMascara_123 = new double[9, 3];  //mtr3dMascara_123[9,3], 9 linhas x 3 colunas
            CLinhaWF clinhaMascara;
            int ipm = 0;
            for (int i = 0; i < listaEntrada.Count; i++)
            {
                clinhaMascara = listaEntrada[i] as CLinhaWF;

                if (CStringMistas.EStringNaoNulaENaoVazia(clinhaMascara.Nome1) && ipm < mtr3dMascara_123.GetLength(0))
                {
                    for (int j = 0; j < mtr3dMascara_123.GetLength(1); j++)
                        mtr3dMascara_123[ipm, j] = CConverteMistas.ToDouble(clinhaMascara[j]);
                    ipm++;
                }
            }
            // [mtr2dMascaraFDS, mtr2dMascaraATL, mtr2dMascaraARR]


            double[,] mtr2dMascaraFDS = new double[3, 3];  //mtr2dMascaraFDS[3,3]
            Array.Copy(mtr3dMascara_123, 0, mtr2dMascaraFDS, 0, mtr2dMascaraFDS.Length);

            double[,] mtr2dMascaraATL = new double[3, 3];  //mtr2dMascaraATL[3,3]
            Array.Copy(mtr3dMascara_123, mtr2dMascaraFDS.Length, mtr2dMascaraATL, 0, mtr2dMascaraATL.Length);

            double[,] mtr2dMascaraARR = new double[3, 3];  //mtr2dMascaraARR[3,3]
            Array.Copy(mtr3dMascara_123, mtr2dMascaraFDS.Length + mtr2dMascaraATL.Length, mtr2dMascaraARR, 0, mtr2dMascaraARR.Length);


            CFantomaRGB fanrgbFDS = new CFantomaRGB(fanrgbEntrada, 1, 1, 1, 1, 1, 1);
            CFantomaRGB fanrgbFDSaplicado = CFantomaRGB.Laplaciano3x3x3(mtr2dMascaraFDS, fanrgbFDS, bMonoCromatica);


            // The second mask works on the output of the first, so the passes are chained. In
            // Laplaciano3x3x3_1 they are independent instead.
            CFantomaRGB fanrgbATLaplicado = CFantomaRGB.Laplaciano3x3x3(mtr2dMascaraATL, new CFantomaRGB(fanrgbFDSaplicado, EnumRotacao3D.LFC), bMonoCromatica);


            CFantomaRGB fanrgbARRaplicado = CFantomaRGB.Laplaciano3x3x3(mtr2dMascaraARR, new CFantomaRGB(fanrgbATLaplicado, EnumRotacao3D.CLF), bMonoCromatica);

            // The three reorientations compose back to the input axes. LFC turns (slice, row,
            // column) = (z, y, x) into (y, z, x), CLF turns that into (x, z, y), and LCF returns
            // it to (z, y, x). Each pass therefore filters a different plane, and the order of the
            // three steps matters.
            CFantomaRGB fanrgbTotalSaida = new CFantomaRGB(fanrgbARRaplicado, EnumRotacao3D.LCF);
            
            // Corta o contorno acrescentado para que o volume de saída seja igual ao de entrada.
            return fanrgbTotalSaida.CortaVolume(new VolumeOfInterest(new Point3D(1, 1, 1), new Size3D(fanrgbTotalSaida.Colunas - 2, fanrgbTotalSaida.Linhas - 2, fanrgbTotalSaida.Fatias - 2)));
        }

        /// <summary>
        /// Algoritmo de 3 aplicação do laplaciano, sendo a primeira na imagem de entrada e obtida a saída é seccionada LFC e o codigo é repetido.
        /// Entrada de > (do) dois dados, ou seja(isto é), segunda e terceira mascara(FC.org, FD.org) de sorte que Laplaciano 3D se todas mascara forem FDS.
        /// </summary>
        /// <param name="fanrgbEntrada">Volume de entrada.</param>
        /// <param name="listaEntrada">Linhas das máscaras.</param>
        /// <param name="bMonoCromatica">Aplicação monocromática.</param>
        public static CFantomaRGB Laplaciano3x3x3_1(CFantomaRGB fanrgbEntrada, ArrayList listaEntrada, bool bMonoCromatica)
        {
            double[,] mtr3dMascara_123 = new double[9, 3];  //mtr3dMascara_123[9,3], 9 linhas x 3 colunas
            CLinhaWF clinhaMascara;
            int ipm = 0;
            for (int i = 0; i < listaEntrada.Count; i++)
            {
                clinhaMascara = listaEntrada[i] as CLinhaWF;

                if (CStringMistas.EStringNaoNulaENaoVazia(clinhaMascara.Nome1) && ipm < mtr3dMascara_123.GetLength(0))
                {
                    for (int j = 0; j < mtr3dMascara_123.GetLength(1); j++)
                        mtr3dMascara_123[ipm, j] = CConverteMistas.ToDouble(clinhaMascara[j]);
                    ipm++;
                }
            }
            // [mtr2dMascaraFDS, mtr2dMascaraATL, mtr2dMascaraARR]


            double[,] mtr2dMascaraFDS = new double[3, 3];  //mtr2dMascaraFDS[3,3]
            Array.Copy(mtr3dMascara_123, 0, mtr2dMascaraFDS, 0, mtr2dMascaraFDS.Length);

            double[,] mtr2dMascaraATL = new double[3, 3];  //mtr2dMascaraATL[3,3]
            Array.Copy(mtr3dMascara_123, mtr2dMascaraFDS.Length, mtr2dMascaraATL, 0, mtr2dMascaraATL.Length);

            double[,] mtr2dMascaraARR = new double[3, 3];  //mtr2dMascaraARR[3,3]
            Array.Copy(mtr3dMascara_123, mtr2dMascaraFDS.Length + mtr2dMascaraATL.Length, mtr2dMascaraARR, 0, mtr2dMascaraARR.Length);


            CFantomaRGB fanrgbFDS = new CFantomaRGB(fanrgbEntrada, 1, 1, 1, 1, 1, 1);

            CFantomaRGB fanrgbFDSaplicado = CFantomaRGB.Laplaciano3x3x3(mtr2dMascaraFDS, fanrgbFDS, bMonoCromatica);

            // Both extra orientations come from the same padded input, not from the first result.
            // The three masks therefore run independently and are merged below.
            CFantomaRGB fanrgbATLaplicado = CFantomaRGB.Laplaciano3x3x3(mtr2dMascaraATL, new CFantomaRGB(fanrgbFDS, EnumRotacao3D.LFC), bMonoCromatica);

            CFantomaRGB fanrgbARRaplicado = CFantomaRGB.Laplaciano3x3x3(mtr2dMascaraARR, new CFantomaRGB(fanrgbFDS, EnumRotacao3D.CLF), bMonoCromatica);

            // The merging constructor reads the second volume as [row, slice, column] and the
            // third as [column, row, slice]. This matches the LFC and CLF orientations used above,
            // so no rotation back is needed.
            CFantomaRGB fanrgbTotalSaida = new CFantomaRGB(fanrgbFDSaplicado, fanrgbATLaplicado, fanrgbARRaplicado);

            // Corta o contorno acrescentado para que o volume de saída seja igual ao de entrada.
            return fanrgbTotalSaida.CortaVolume(new VolumeOfInterest(new Point3D(1, 1, 1), new Size3D(fanrgbTotalSaida.Colunas - 2, fanrgbTotalSaida.Linhas - 2, fanrgbTotalSaida.Fatias - 2)));
        }

        public static CBitmap AdicionaContorno(CBitmap cbmpEntrada, int ci, int cf, int li, int lf)
        {
            CBitmap cbmpSaida = new CBitmap(cbmpEntrada.Width + ci + cf, cbmpEntrada.Height + li + lf);

            for (int i = 0; i < cbmpSaida.Height; i++)
            {
                for (int j = 0; j < cbmpSaida.Width; j++)
                {
                    // Same corner rule as the volume padding constructor, in 2D.
                    if (i >= li && i < cbmpEntrada.Height + li && j >= ci && j < cbmpEntrada.Width + ci)
                        cbmpSaida[j, i] = cbmpEntrada[j - ci, i - li];
                    else if (i < li || j < ci)
                        cbmpSaida[j, i] = cbmpEntrada[0, 0];
                    else
                        cbmpSaida[j, i] = cbmpEntrada[cbmpEntrada.Width - 1, cbmpEntrada.Height - 1];
                }
            }

            return cbmpSaida;
        }

        /// <summary>
        /// Corta volume de volume inteiro.
        /// </summary>
        /// <param name="volumeParaCorte">Volume para o corte com inicio e tamanho informado.</param>
        /// <returns>Volume resultante.</returns>
        public CFantomaRGB CortaVolume(VolumeOfInterest volumeParaCorte)
        {
            // Indices past the end clamp to the last row, column or slice, so a box that overruns
            // repeats the border. For example, 100 columns with start X = 90 and width 20 gives
            // columns 90–99 followed by column 99 ten more times.
            CFantomaRGB cfanSaida = new CFantomaRGB(volumeParaCorte.VoiDimensions);
            try
            {
                int i, j, k;
                for (int s = 0; s < cfanSaida.Fatias; s++)
                {
                    for (int r = 0; r < cfanSaida.Linhas; r++)
                    {
                        for (int c = 0; c < cfanSaida.Colunas; c++)
                        {
                            // if PTR3DLocalizacao + szi3dfan >= szi3d inteiro then pega até borda inteira
                            i = (int)volumeParaCorte.PTR3DLocalizacao.Y + r;
                            if (i >= Linhas)
                                i = Linhas - 1;

                            j = (int)volumeParaCorte.PTR3DLocalizacao.X + c;
                            if (j >= Colunas)
                                j = Colunas - 1;

                            k = (int)volumeParaCorte.PTR3DLocalizacao.Z + s;
                            if (k >= Fatias)
                                k = Fatias - 1;

                            cfanSaida[s, r, c] = this[k, i, j];
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                // Any exception, such as one from a negative start, is shown in a message box, and
                // the partly filled volume is still returned.
                MessageBox.Show(ex.Message);
            }

            return cfanSaida;
        }

        public static OpenFileDialog CriaOpenFileDialogRGB(String strTituloDlg, int indiceFiltro, bool bSelecaoMultiplosArquivos)
        {
            OpenFileDialog ofdlg = new OpenFileDialog();
            // A null title throws NullReferenceException on Equals; an empty one selects the
            // default title.
            ofdlg.Title = strTituloDlg.Equals(String.Empty) ? "Abrir uma Pilha RGB de Imagens Coloridas RGB..." : strTituloDlg;
            ofdlg.DefaultExt = ".RGB";
            ofdlg.Filter = "Arquivos RGB (*.RGB) | *.RGB | Todos os Arquivos (*.*) | *.RGB";
            // FilterIndex is 1-based, and the overloads below pass 2.
            ofdlg.FilterIndex = indiceFiltro;
            ofdlg.Multiselect = bSelecaoMultiplosArquivos;

            return ofdlg;
        }

        public static OpenFileDialog CriaOpenFileDialogRGB()
        {
            return CriaOpenFileDialogRGB(String.Empty, 2, false);
        }

        public static OpenFileDialog CriaOpenFileDialogRGB(String strTituloDlg)
        {
            return CriaOpenFileDialogRGB(strTituloDlg, 2, false);
        }

        public static OpenFileDialog CriaOpenFileDialogRGB(String strTituloDlg, bool bSelecaoMultiplosArquivos)
        {
            return CriaOpenFileDialogRGB(strTituloDlg, 2, bSelecaoMultiplosArquivos);
        }

        public static Color ObtemColor(RgbColor crgb)
        {
            return Color.FromArgb((int)crgb.R, (int)crgb.G, (int)crgb.B);
        }

        public static String ObtemNomeCompletoArquivoRGB_Open()
        {
            String strNomeCompletoArquivoRGB = String.Empty;

            OpenFileDialog ofdlg = CriaOpenFileDialogRGB();
            if (ofdlg.ShowDialog() == DialogResult.OK)
            {
                strNomeCompletoArquivoRGB = ofdlg.FileName;
                // The dialog goes to CForm.LiberaEAnula only on OK. On cancel the result stays
                // empty, or null in the multi-select version.
                CForm.LiberaEAnula(ofdlg);
            }

            return strNomeCompletoArquivoRGB;
        }

        public static String ObtemNomeCompletoArquivoRGB_Open(String strTituloOpen)
        {
            String strNomeCompletoArquivoRGB = String.Empty;

            OpenFileDialog ofdlg = CriaOpenFileDialogRGB(strTituloOpen);
            if (ofdlg.ShowDialog() == DialogResult.OK)
            {
                strNomeCompletoArquivoRGB = ofdlg.FileName;
                CForm.LiberaEAnula(ofdlg);
            }

            return strNomeCompletoArquivoRGB;
        }

        public static String[] ObtemNomesCompletosArquivosRGB_Open(String strTituloOpen)
        {
            String[] strsNomesCompletosArquivosRGB = null;

            OpenFileDialog ofdlg = CriaOpenFileDialogRGB(strTituloOpen, true);
            if (ofdlg.ShowDialog() == DialogResult.OK)
            {
                strsNomesCompletosArquivosRGB = ofdlg.FileNames;
                CForm.LiberaEAnula(ofdlg);
            }

            return strsNomesCompletosArquivosRGB;
        }

        public static String ObtemNomeCompletoArquivoRGB_Save()
        {
            String strNomeCompletoArquivoRGB = String.Empty;

            SaveFileDialog sfdlg = CriaSaveFileDialogRGB();
            if (sfdlg.ShowDialog() == DialogResult.OK)
            {
                strNomeCompletoArquivoRGB = sfdlg.FileName;
                CForm.LiberaEAnula(sfdlg);
            }

            return strNomeCompletoArquivoRGB;
        }

        public static String ObtemNomeCompletoArquivoRGB_Save(String strTituloSave)
        {
            String strNomeCompletoArquivoRGB = String.Empty;

            SaveFileDialog sfdlg = CriaSaveFileDialogRGB(strTituloSave);
            if (sfdlg.ShowDialog() == DialogResult.OK)
            {
                strNomeCompletoArquivoRGB = sfdlg.FileName;
                CForm.LiberaEAnula(sfdlg);
            }

            return strNomeCompletoArquivoRGB;
        }

        public static String ObtemNomeCompletoArquivoRGB_Save(String strTituloSave, out String strNomeCompletoPasta)
        {
            String strNomeCompletoArquivoRGB = ObtemNomeCompletoArquivoRGB_Save(strTituloSave);
            // On cancel the name is empty, and in .NET Framework Path.GetDirectoryName throws
            // ArgumentException for an empty string.
            strNomeCompletoPasta = Path.GetDirectoryName(strNomeCompletoArquivoRGB);
            return strNomeCompletoArquivoRGB;
        }

        public static SaveFileDialog CriaSaveFileDialogRGB(String strTituloDlg, int indiceFiltro)
        {
            SaveFileDialog sfdlg = new SaveFileDialog();
            sfdlg.Title = strTituloDlg.Equals(String.Empty) ? "Salvar uma Pilha RGB de Imagens Coloridas RGB Como..." : strTituloDlg;
            sfdlg.DefaultExt = ".RGB";
            sfdlg.Filter = "Arquivos RGB (*.RGB) | *.RGB | Todos os Arquivos (*.*) | *.RGB";
            sfdlg.FilterIndex = indiceFiltro;

            return sfdlg;
        }

        public static SaveFileDialog CriaSaveFileDialogRGB()
        {
            return CriaSaveFileDialogRGB(String.Empty, 2);
        }

        public static SaveFileDialog CriaSaveFileDialogRGB(String strTituloDlg)
        {
            return CriaSaveFileDialogRGB(strTituloDlg, 2);
        }


        /// <summary>
        /// Obtém um dos componentes RGB retornando fantoma escala de cinza(mais simples).
        /// </summary>
        /// <param name="enumRGB">Componente RGB para ser extraído como volume escala de cinza.</param>
        /// <returns>Volume escala de cinza.</returns>
        public CFantomaSGI ObtemComponenteRGB(EnumRGBA enumRGB)
        {
            CFantomaSGI fanImagemComponenteRGB = new CFantomaSGI(Size);
            Color colorComponenteRGBA;

            if (enumRGB == EnumRGBA.R)
            {
                for (int i = 0; i < NVoxels; i++)
                {
                    colorComponenteRGBA = ObtemColor(this[i]);
                    fanImagemComponenteRGB[i] = colorComponenteRGBA.R;
                }
            }
            else if (enumRGB == EnumRGBA.G)
            {
                for (int i = 0; i < NVoxels; i++)
                {
                    colorComponenteRGBA = ObtemColor(this[i]);
                    fanImagemComponenteRGB[i] = colorComponenteRGBA.G;
                }
            }
            else if (enumRGB == EnumRGBA.B)
            {
                for (int i = 0; i < NVoxels; i++)
                {
                    colorComponenteRGBA = ObtemColor(this[i]);
                    fanImagemComponenteRGB[i] = colorComponenteRGBA.B;
                }
            }
            else
            {
                for (int i = 0; i < NVoxels; i++)
                {
                    colorComponenteRGBA = ObtemColor(this[i]);
                    // ObtemColor builds an opaque Color, so this branch fills every voxel with
                    // 255.
                    fanImagemComponenteRGB[i] = colorComponenteRGBA.A;
                }
            }


            return fanImagemComponenteRGB;
        }

        /// <summary>
        /// Métodos para extração dos componentes HSI.
        /// </summary>
        /// <returns></returns>
        public CFantomaSGI ObtemImagemMatizacao()
        {
            CFantomaSGI fanImagemMatizacao = new CFantomaSGI(Size);
            Color colorComponenteRGBA;

            for (int i = 0; i < NVoxels; i++)
            {
                colorComponenteRGBA = ObtemColor(this[i]);
                // GetHue returns degrees in [0, 360), scaled to a byte by truncation: 180° gives
                // 127 and 359° gives 254. Hue, saturation and brightness here are the HSL values
                // of System.Drawing.Color.
                fanImagemMatizacao[i] = (byte)(colorComponenteRGBA.GetHue() * 255f / 360d);
            }


            return fanImagemMatizacao;
        }

        /// <summary>
        /// Métodos para extração dos componentes HSI.
        /// </summary>
        /// <returns></returns>
        public CFantomaSGI ObtemImagemSaturacao()
        {
            CFantomaSGI fanImagemSaturacao = new CFantomaSGI(Size);
            Color colorComponenteRGBA;

            for (int i = 0; i < NVoxels; i++)
            {
                colorComponenteRGBA = ObtemColor(this[i]);
                // Pure red has saturation 1, stored as 255; greys have 0.
                fanImagemSaturacao[i] = (byte)(colorComponenteRGBA.GetSaturation() * 255);
            }

            return fanImagemSaturacao;
        }

        /// <summary>
        /// Métodos para extração dos componentes HSI.
        /// </summary>
        /// <returns></returns>
        public CFantomaSGI ObtemImagemIntensidade()
        {
            CFantomaSGI fanImagemIntensidade = new CFantomaSGI(Size);
            Color colorComponenteRGBA;

            for (int i = 0; i < NVoxels; i++)
            {
                colorComponenteRGBA = ObtemColor(this[i]);
                // GetBrightness is (max + min) / 2 of the channels in [0, 1]. Pure red (255, 0, 0)
                // gives 0.5, stored as 127.
                fanImagemIntensidade[i] = (byte)(colorComponenteRGBA.GetBrightness() * 255);
            }

            return fanImagemIntensidade;
        }

        /// <summary>
        /// Obtém fatia de volume RGB sem quaisquer outras modificações de visualização(CWL, mapa de cor,...).
        /// </summary>
        /// <param name="fatia">Número da fatia de interesse.</param>
        /// <returns>Retorna Bitmap correspondente à fatia de áltura k = fatia de interesse.</returns>
        public CBitmap ObtemFatia(int fatia)
        {
            RgbColor crgbj;
            CBitmap bmpFatia = new CBitmap(Colunas, Linhas);

            for (int i = 0; i < bmpFatia.Height; i++)
            {
                for (int j = 0; j < bmpFatia.Width; j++)
                {
                    crgbj = this[fatia, i, j];
                    bmpFatia[j, i] = Color.FromArgb((int)crgbj.R, (int)crgbj.G, (int)crgbj.B);
                }
            }

            return bmpFatia;
        }

        /// <summary>
        /// Salva volume RGB via SaveFileDialog.
        /// </summary>
        public void SalvaImagemRGB()
        {
            // Configura o modelo(SaveFileDialog) de interação do Windows para salvar arquivo
            SaveFileDialog ofdTela = new SaveFileDialog();
            ofdTela.DefaultExt = ".RGB";
            ofdTela.Filter = "Arquivos de Imagem colorida (*.RGB) | *.RGB | Todos os Arquivos (*.*) | *.RGB";
            ofdTela.FilterIndex = 2;
            ofdTela.Title = "Salvar Pilhas RGB Como...";

            // Salva o arquivo RGB se o mesmo for possível
            if (ofdTela.ShowDialog() == DialogResult.OK)
            {
                // Nome is changed before writing and keeps the chosen name afterwards.
                Nome = ofdTela.FileName;
                WriteRGB();
            }
        }

        /// <summary>
        /// Salva volume RGB via SaveFileDialog.
        /// </summary>
        public void SalvaImagemRGB(String strMensagem)
        {
            DialogResult diresp;
            diresp = MessageBox.Show(strMensagem, CControlesWPF.strMensagemBoxFim, MessageBoxButtons.YesNo, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
            // Only Yes opens the save dialog.
            if (diresp == DialogResult.Yes)
                SalvaImagemRGB();
        }

        /// <summary>
        /// Escreve arquivo formato RGB na memória secundária.
        /// </summary>
        public void WriteRGB()
		{
            // File layout: three Int32 values (columns, rows, slices), little-endian as
            // BinaryWriter writes them, then one byte each of R, G and B per voxel in linear index
            // order. For example, 2×2×1 gives 12 + 4·3 = 24 bytes.
            BinaryWriter bw = CListString.CriaEscritorArquivoBinario(Nome);

            bw.Write(Colunas);
            bw.Write(Linhas);
            bw.Write(Fatias);

			for(int i=0;i< NVoxels;i++)
			{
				bw.Write(this[i].R);
				bw.Write(this[i].G);
				bw.Write(this[i].B);
			}
			
            bw.Flush();
            bw.Close();

        }

        public static void WriteCuboCoresRGB(String strNomeArquivoSaidaRGB)
        {
            CFantomaRGB fanrgbCuboCoresRGB = ToCFantomaRGB_CuboCores(strNomeArquivoSaidaRGB);
            // Writes the same layout as WriteRGB to the given name, using its own writer.
            BinaryWriter bw = CListString.CriaEscritorArquivoBinario(strNomeArquivoSaidaRGB);

            bw.Write(fanrgbCuboCoresRGB.Colunas);
            bw.Write(fanrgbCuboCoresRGB.Linhas);
            bw.Write(fanrgbCuboCoresRGB.Fatias);

            for (int i = 0; i < fanrgbCuboCoresRGB.NVoxels; i++)
            {
                bw.Write(fanrgbCuboCoresRGB[i].R);
                bw.Write(fanrgbCuboCoresRGB[i].G);
                bw.Write(fanrgbCuboCoresRGB[i].B);
            }

            bw.Flush();
            bw.Close();
        }

        /// <summary>
        /// Separa volume RGB em componentes puros R,G e B, gravando-os em arquivo com cores R.sgi,G.sgi e B.sgi.
        /// </summary>
        /// <param name="strNomeArquivoSaida"></param>
        public void SalvaComponentesRGB(String strNomeArquivoSaida)
        {
            String strExt = Path.GetExtension(strNomeArquivoSaida);
            String strNomeFull = CStringWF.StrSubtracao(strNomeArquivoSaida, strExt);
            // The suffixes are appended to the output name with its extension removed.
            String[] vtstrCores = { "_R.sgi", "_G.sgi", "_B.sgi" };
            CFantomaSGI[] vtSubVolumesRGB = { ObtemComponenteRGB(EnumRGBA.R), ObtemComponenteRGB(EnumRGBA.G), ObtemComponenteRGB(EnumRGBA.B) };

            for (int i = 0; i < vtSubVolumesRGB.Length; i++)
                vtSubVolumesRGB[i].SalvaSGI(strNomeFull + vtstrCores[i]);
        }

        public void SalvaComponentesHSI()
        {
            CFantomaSGI fcfanMatiz = ObtemImagemMatizacao();
            // The extension of the name, whatever its case, is replaced by the component suffix.
            fcfanMatiz.Nome = Path.ChangeExtension(Nome, null) + "H.sgi";
            fcfanMatiz.WriteSGI();

            CFantomaSGI csfanSaturacao = ObtemImagemSaturacao();
            csfanSaturacao.Nome = Path.ChangeExtension(Nome, null) + "S.sgi";
            csfanSaturacao.WriteSGI();

            CFantomaSGI icfanIntensidadeDiffusionColor = ObtemImagemIntensidade();
            icfanIntensidadeDiffusionColor.Nome = Path.ChangeExtension(Nome, null) + "I.sgi";
            icfanIntensidadeDiffusionColor.WriteSGI();
        }

        public static void WriteCuboCoresSegurasRGB(String strNomeArquivoRGB)
        {
            Size3D szi = new Size3D(180, 180, 180);
            CFantomaRGB cfanrgbCuboCoresSeguras = new CFantomaRGB(szi);

            RgbColor[] vtCorSeguras = RgbColor.VtCRGBCoresSeguras();    //vtCorSeguras[216]
            byte bR, bG, bB;

            int indiceCor = 0;
            int nIncrm = 6;
            // 180 / 6 = 30, so each colour block is 30×30×30 voxels and six blocks per axis fill
            // the 180 voxels exactly.
            int tSize = cfanrgbCuboCoresSeguras.Colunas / nIncrm;
            for (int k = 0; k < nIncrm; k++)
            {
                for (int i = 0; i < nIncrm; i++)
                {
                    for (int j = 0; j < nIncrm; j++)
                    {
                        for (int ks = k * tSize; ks < ((k + 1) * tSize); ks++)
                        {
                            for (int i1 = i * tSize; i1 < ((i + 1) * tSize); i1++)
                            {
                                for (int j1 = j * tSize; j1 < ((j + 1) * tSize); j1++)
                                {
                                    // Black is written first and is overwritten only for shell
                                    // blocks.
                                    cfanrgbCuboCoresSeguras[ks, i1, j1] = new RgbColor((byte)0, (byte)0, (byte)0);
                                    bR = vtCorSeguras[indiceCor].R;
                                    bG = vtCorSeguras[indiceCor].G;
                                    bB = vtCorSeguras[indiceCor].B;

                                    // A block is coloured when it lies on the outer shell of the
                                    // 6×6×6 grid, that is, when k, i or j is 0 or 5. The 4×4×4
                                    // inner blocks stay black, so 216 − 64 = 152 blocks show a
                                    // colour.
                                    if (!(k != 0 && k != nIncrm - 1 && i != 0 && i != nIncrm - 1 && j != 0) || (j == nIncrm - 1)) 
                                        cfanrgbCuboCoresSeguras[ks, i1, j1] = new RgbColor(bR, bG, bB);
                                }
                            }
                        }
                        // The index advances once per block, coloured or not, so block (k, i, j)
                        // takes entry k·36 + i·6 + j. It stops at the last entry if the array
                        // holds fewer.
                        if (indiceCor < vtCorSeguras.Count() - 1)
                            indiceCor++;
                    }
                }
            }

            BinaryWriter bw = CListString.CriaEscritorArquivoBinario(strNomeArquivoRGB);

            bw.Write(cfanrgbCuboCoresSeguras.Colunas);
            bw.Write(cfanrgbCuboCoresSeguras.Linhas);
            bw.Write(cfanrgbCuboCoresSeguras.Fatias);

            for (int i = 0; i < cfanrgbCuboCoresSeguras.NVoxels; i++)
            {
                bw.Write(cfanrgbCuboCoresSeguras[i].R);
                bw.Write(cfanrgbCuboCoresSeguras[i].G);
                bw.Write(cfanrgbCuboCoresSeguras[i].B);
            }

            bw.Flush();
            bw.Close();
        }

        /// <summary>
        /// Método que anula o CFantomaRGB de sua constante classe CFantoma
        /// </summary>
        public new void Dispose()
        {
            // Only the buffer is dropped, so any later voxel access throws NullReferenceException.
            // Because new hides the base method, a call through a CFantomaBASE reference runs the
            // base version.
            BufCRGB1D = null;
        }

        /// <summary>
        /// Anula os Fantomas RGB de sua constante classe CFantoma
        /// </summary>
        public new static void LiberaEAnula(CFantomaRGB fanrgbEntrada1, CFantomaRGB fanrgbEntrada2)
        {
            // Both arguments must be non-null.
            fanrgbEntrada1.Dispose();
            fanrgbEntrada2.Dispose();
        }

        /// <summary>
        /// Deleta fantoma numa dada fatia.
        /// </summary>
        /// <param name="fatiaAtual">Fatia a ser omitida no fantoma saída, deletada ou eliminada.</param>
        /// <param name="fanrgbE">Fantoma de entrada.</param>
        /// <param name="fanrgbS">Fantoma de saída.</param>
        /// <returns>A soma dos fantomas resultantes para a situação de fatia sob deleção.</returns>
        public static bool Deleta(int fatiaAtual, CFantomaRGB fanrgbE, CFantomaRGB fanrgbS)
        {
            // O 1o. Soma na mesma fatiaAtual caso 0..(fatiaAtual - 1) fatias ou no vazio se caso fatiaAtual = 0/primeiro plano
            Size3D szi3dSaida1 = new Size3D(fanrgbS.Colunas, fanrgbS.Linhas, fatiaAtual);
            // First part: slices 0 to fatiaAtual − 1, which is zero slices when fatiaAtual is 0.
            VolumeOfInterest voi1 = new VolumeOfInterest(new Point3D(0, 0, 0), szi3dSaida1);
            CFantomaRGB fanrgbSaida1 = fanrgbE.CortaVolume(voi1);
            fanrgbSaida1.Nome = fanrgbS.Nome;

            Size3D szi3dSaida2 = new Size3D(fanrgbS.Colunas, fanrgbS.Linhas, fanrgbS.Fatias - fatiaAtual);
            // The second part starts after the removed slice. With an input of 10 slices,
            // fatiaAtual 3 and fanrgbS of 9 slices, the parts hold slices 0–2 and 4–9, 3 + 6 = 9
            // slices.
            VolumeOfInterest voi2 = new VolumeOfInterest(new Point3D(0, 0, fatiaAtual + 1), szi3dSaida2);
            CFantomaRGB fanrgbSaida2 = fanrgbE.CortaVolume(voi2);
            fanrgbSaida2.Nome = fanrgbS.Nome;

            return CMatematica.Adicao(fanrgbSaida1, fanrgbSaida2, fanrgbS);
        }

        
		#region Reamostragem

        public static CFantomaRGB ReamostragemXYZ_Fclf(FormaCLF fclf, String[] strsNomesCompletosArquivosEntrada)
        {
            Size3D szisaida = Size3D.ToSzi3D(fclf);
            CFantomaRGB fanrgbSaida = null;
            try
            {
                //tamanho das imagens de entrada.
                Image img0 = Image.FromFile(strsNomesCompletosArquivosEntrada[0], true);
                int hImg0 = img0.Height;
                int wImg0 = img0.Width;
                int z = strsNomesCompletosArquivosEntrada.Length;
                //cria fantomas de saída com o novo tamanho
                fanrgbSaida = new CFantomaRGB(szisaida);
                //fatores de escala para as operações de reamostragem
                float ifactY = 1f * szisaida.Linhas / hImg0;
                float ifactX = 1f * szisaida.Colunas / wImg0;
                float ifactZ = 1f * szisaida.Fatias / z;
                //prepara as variáveis para o loop.
                int i, j, k;
                Color colorAtual;
                CBitmap cbmpAtual;

                for (int s = 0; s < fanrgbSaida.Fatias; s++)
                {
                    // Nearest neighbour by truncation: the output index is divided by the scale
                    // factor. For example, 512 input rows to 256 output gives factor 0.5, so
                    // output row r reads input row 2r. Indices past the end clamp to the last.
                    k = (int)(s / ifactZ);
                    if (!(k < z))
                        k = z - 1;
                    // The source image is read from disk once per output slice, so upsampling in Z
                    // reloads the same file for consecutive slices.
                    cbmpAtual = new CBitmap(Image.FromFile(strsNomesCompletosArquivosEntrada[k], true));
                    for (int r = 0; r < fanrgbSaida.Linhas; r++)
                    {
                        i = (int)(r / ifactY);
                        if (!(i < hImg0))
                            i = hImg0 - 1;
                        for (int c = 0; c < fanrgbSaida.Colunas; c++)
                        {
                            j = (int)(c / ifactX);
                            if (!(j < wImg0))
                                j = wImg0 - 1;
                            colorAtual = cbmpAtual[j, i];
                            fanrgbSaida[s, r, c] = new RgbColor(colorAtual);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // On failure the message is shown. The result is null if the failure came before
                // the output was allocated, and partly filled otherwise.
                MessageBox.Show(ex.Message);
            }

            return fanrgbSaida;
        }
        #endregion
        /// <summary>
        /// Segmentação por distância euclidiana no ponto 3D do cubo RGB.
        /// </summary>
        /// <param name="corMedia">Ponto médio na cunha por plano.</param>
        /// <param name="raioEsfera">Parâmetro que independe de pontos, escolhido segundo figura centralizada em cada ponto-médio da cunha(por plano).</param>
        /// <param name="idFundo">Identificador de background.</param>
        /// <param name="enumTipoSegmentacaoColoridaEsfera">Algortito a ser determinado.</param>
        /// <returns>Volume binário que será usado para segmentações de zonas não-contíguas em espaço de cores RGB.</returns>
        public CFantomaRGB SegmentacaoROIEsfera(Color corMedia, double raioEsfera, byte idFundo, EnumSegmentacaoImagensColoridas enumTipoSegmentacaoColoridaEsfera)
        {
            CFantomaRGB cfanrgbSaida = null;
            Color colori, colorCorrigeSegmentacao;
            Color colorBackground = Color.FromArgb(idFundo, idFundo, idFundo);
            // For any other enum value nothing is computed and null is returned.
            if (enumTipoSegmentacaoColoridaEsfera == EnumSegmentacaoImagensColoridas.EsferaDistanciaEuclidianaGonzalez)
            {
                cfanrgbSaida = new CFantomaRGB(Size);

                // Segmentação no cubo de cores RGB por esférica (distância euclidiana)
                double distanciaEuclidianaij;
                for (int k = 0; k < Fatias; k++)
                {
                    for (int i = 0; i < Linhas; i++)
                    {
                        for (int j = 0; j < Colunas; j++)
                        {
                            colori = ToColor(k, i, j);
                            distanciaEuclidianaij = CMatematica.DistanciaEuclidiana(corMedia, colori);
                            // The test is inclusive. Kept voxels retain their own colour, and all
                            // others become the grey (idFundo, idFundo, idFundo). The farthest two
                            // RGB colours lie √3·255 ≈ 441.7 apart, so a radius of 442 or more
                            // keeps every voxel.
                            colorCorrigeSegmentacao = distanciaEuclidianaij <= raioEsfera ? colori : colorBackground;
                            cfanrgbSaida[k, i, j] = new RgbColor(colorCorrigeSegmentacao);
                        }
                    }
                }
            }

            return cfanrgbSaida;
        }

        public CFantomaRGB SegmentacaoVOIEsfera(double raioEntrada, byte idFundo, Rectangle retROI, EnumSegmentacaoImagensColoridas enumTipoSegmentacaoColoridaEsfera)
        {
            CFantomaRGB cfanrgbSaida = null;
            // Only this enum value is handled; any other returns null.
            if (enumTipoSegmentacaoColoridaEsfera == EnumSegmentacaoImagensColoridas.EsferaDistanciaEuclidianaGonzalezNROIs)
            {
                // The rectangle is taken through all slices, with its X as the column and its Y as
                // the row of the crop.
                VolumeOfInterest voiCortesObjeto = new VolumeOfInterest(new Point3D(retROI.Location.X, retROI.Location.Y, 0), new Size3D(retROI.Width, retROI.Height, Fatias));
                CFantomaRGB fanRgbVoiObjeto = CortaVolume(voiCortesObjeto);
                Color[] vtCorMedia = RgbColor.CoresMedias(fanRgbVoiObjeto);

                Color colori, colorCorMedia, colorCorrigeSegmentacao;
                Color colorBackground = Color.FromArgb(idFundo, idFundo, idFundo);

                cfanrgbSaida = new CFantomaRGB(Size);
                // Segmentação no cubo de cores RGB por esférica (distância euclidiana)
                double distanciaEuclidianaij, raio;
                for (int k = 0; k < Fatias; k++)
                {
                    // One mean colour is read per slice by slice index, so the array must hold at
                    // least Fatias entries.
                    colorCorMedia = vtCorMedia[k];
                    raio = CMatematica.RaioEsfera(k, fanRgbVoiObjeto);
                    // raioEntrada acts as a floor: the per-slice radius is never smaller than it.
                    raio = Math.Max(raio, raioEntrada);
                    for (int i = 0; i < Linhas; i++)
                    {
                        for (int j = 0; j < Colunas; j++)
                        {
                            colori = ToColor(k, i, j);
                            distanciaEuclidianaij = CMatematica.DistanciaEuclidiana(colorCorMedia, colori);
                            colorCorrigeSegmentacao = distanciaEuclidianaij <= raio ? colori : colorBackground;
                            cfanrgbSaida[k, i, j] = new RgbColor(colorCorrigeSegmentacao);
                        }
                    }
                }
            }

            return cfanrgbSaida;
        }
    }
}
