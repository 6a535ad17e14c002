/*
 * Converts volume slices to bitmaps and edits bitmaps by pasting, centring, cropping, sampling a
 * plane through a volume and drawing frontal or lateral projections. It also measures monochrome
 * bitmaps by counting ids, orthogonal neighbours and horizontal run lengths. Pixels are read and
 * written one at a time with GetPixel and SetPixel, and colours become ids through
 * CConverte.ToByte. The neighbour counts from ContaVizinhos5 and the run statistics from
 * ObtemTamClusterHorizontalMinMax drive the thinning and filling passes and the count adjustment
 * in AjustaIdsApagandoExtremos_MC. Seccao_Plh reads plane data from a Planilha, samples the volume
 * with Seccao, then trims the result with CortaArea.
 */
using System;
using System.Drawing;
using System.Windows.Media.Media3D;

namespace QualaLor
{
    public partial class CPID // Classe Processamento de Imagem Digital.
    {
        /// <summary>
        /// Renders one slice of a binary volume as black and white: a true voxel becomes
        /// (255,255,255) and a false one black. Bitmap x comes from the volume column and y from
        /// the row, and fatia is passed straight to the indexer.
        /// </summary>
        public static Bitmap ToBitmap(int fatia, CFantomaBin fanbitEntrada)
        {
            Bitmap bmpSaida = new Bitmap(fanbitEntrada.Colunas, fanbitEntrada.Linhas);
            byte id;
            for (int ilinha = 0; ilinha < bmpSaida.Height; ilinha++)
                for (int jcoluna = 0; jcoluna < bmpSaida.Width; jcoluna++)
                {
                    id = fanbitEntrada[fatia, ilinha, jcoluna] ? (byte)255 : (byte)0;
                    bmpSaida.SetPixel(jcoluna, ilinha, Color.FromArgb(id, id, id));
                }
            return bmpSaida;
        }
        /// <summary>
        /// Renders one slice of a byte volume. SystemColorTable maps each id through the system
        /// colour table; any other EnumVisualBMP value draws the id as a grey level.
        /// </summary>
        public static Bitmap ToBitmap(EnumVisualBMP enumVisualBMP, int fatia, CFantoma fanEntrada)
        {
            Bitmap bmpSaida = new Bitmap((int)fanEntrada.Colunas, (int)fanEntrada.Linhas);
            byte id;
            if (enumVisualBMP == EnumVisualBMP.SystemColorTable)
            {
                // The colour table is fetched once and reused for every pixel of the slice.
                vtCores cores = CRGB.TabelaCoresSistema();
                for (int ilinha = 0; ilinha < bmpSaida.Height; ilinha++)
                    for (int jcoluna = 0; jcoluna < bmpSaida.Width; jcoluna++)
                    {
                        id = fanEntrada[fatia, ilinha, jcoluna];
                        bmpSaida.SetPixel(jcoluna, ilinha, cores[id]);
                    }
            }
            else
            {
                for (int ilinha = 0; ilinha < bmpSaida.Height; ilinha++)
                    for (int jcoluna = 0; jcoluna < bmpSaida.Width; jcoluna++)
                    {
                        id = fanEntrada[fatia, ilinha, jcoluna];
                        bmpSaida.SetPixel(jcoluna, ilinha, Color.FromArgb(id, id, id));
                    }
            }
            return bmpSaida;
        }
        /// <summary>
        /// Treats a rectangle as drawn when X + Y + Width + Height is non-zero. An empty (0,0,0,0)
        /// rectangle gives false, and so does X = -5, Y = 5 with zero size, because that sum is
        /// also 0.
        /// </summary>
        public static bool RetDesenhado(System.Drawing.Rectangle ret)
        {
            int soma = ret.X + ret.Y + ret.Width + ret.Height;
            return soma != 0;
        }

        /// <summary>
        /// Pastes the smaller bitmap onto a copy of the larger one, with its top-left corner at
        /// pti2dLocalizacao; the larger input is left untouched.
        /// </summary>
        public static Bitmap Adiciona(Point pti2dLocalizacao, Bitmap bmpEntradaMaior, Bitmap bmpEntradaMenor)
        {
            Bitmap bmpSaida = new Bitmap(bmpEntradaMaior);
            int bas = pti2dLocalizacao.Y;
            int esq = pti2dLocalizacao.X;
            int ilinhaMenor; int jcolunaMenor;
            for (int ilinha = 0; ilinha < bmpEntradaMenor.Height; ilinha++)
                for (int jcoluna = 0; jcoluna < bmpEntradaMenor.Width; jcoluna++)
                {
                    ilinhaMenor = ilinha + bas;
                    jcolunaMenor = jcoluna + esq;
                    // Only the right and bottom edges are clipped, so pixels past the copy's width
                    // or height are dropped. No lower bound is tested, so the location is expected
                    // to be non-negative.
                    if (ilinhaMenor < bmpSaida.Height && jcolunaMenor < bmpSaida.Width)
                        bmpSaida.SetPixel(jcolunaMenor, ilinhaMenor, bmpEntradaMenor.GetPixel(jcoluna, ilinha));
                }
            return bmpSaida;
        }


        /// <summary>
        /// Centres bmpEntrada on a new canvas whose background id and size are packed into one
        /// Point3D: X holds the id, Y the width and Z the height.
        /// </summary>
        public static Bitmap AjustaCortandoOuReamostrando(Point3D ptr3dIdFundoSziSaida, Bitmap bmpEntrada)
        {
            byte idFundo = (byte)ptr3dIdFundoSziSaida.X;
            Size szi2dSaida = new Size((int)ptr3dIdFundoSziSaida.Y, (int)ptr3dIdFundoSziSaida.Z);
            Bitmap bmpSaida = ToBitmap(idFundo, szi2dSaida);
            // Offsets are half the size difference, truncated toward zero. A 100-pixel canvas and
            // a 60-pixel input give 20, so the input lands in 20..79. A 120-pixel input gives -10,
            // and its first and last 10 rows or columns are cut off by the bounds test below.
            int desPixelsV = (int)(0.5 * (bmpSaida.Height - bmpEntrada.Height));
            int desPixelsH = (int)(0.5 * (bmpSaida.Width - bmpEntrada.Width));
            int ilinhasEntrada, jcolunasEntrada;
            for (int ilinha = 0; ilinha < bmpEntrada.Height; ilinha++)
                for (int jcoluna = 0; jcoluna < bmpEntrada.Width; jcoluna++)
                {
                    ilinhasEntrada = ilinha + desPixelsV;
                    jcolunasEntrada = jcoluna + desPixelsH;
                    // Both lower and upper bounds are tested because an input larger than the
                    // canvas gives negative offsets.
                    if (ilinhasEntrada >= 0 && ilinhasEntrada < bmpSaida.Height && jcolunasEntrada >= 0 && jcolunasEntrada < bmpSaida.Width)
                        bmpSaida.SetPixel(jcolunasEntrada, ilinhasEntrada, bmpEntrada.GetPixel(jcoluna, ilinha));
                }
            return bmpSaida;
        }
        #region Remoções
        // XXX __ XXX  A Olho nu remoção só ocorre de __ para XXX 
        // XXX __ XXX  No entanto, internamente ocorrerá em todas as direções XXX
        // XXX __ XXX            Faz a chamada do contador algumas vezes XXX
        public static Bitmap ApagaId255Viz5Decrescente(Bitmap bmpBinariaEntrada, byte id255)
        {
            // Works on a copy, so the input is never modified. Neighbour counts always come from
            // the unchanged input, so a pixel cleared in one pass does not change the counts seen
            // by later passes.
            Bitmap bmpSaida = new Bitmap(bmpBinariaEntrada);
            int contador;
            // The threshold starts at 5 and is decremented before each of the three passes, giving
            // 4, 3 and 2. The centre pixel is id255 here, so ContaVizinhos5 finds at most 4
            // background neighbours, and the first pass clears only pixels with background on all
            // four sides.
            int minhaContagem = 5;
            byte id;
            byte id0 = 0;
            for (int ilinhaII = 0; ilinhaII < 3; ilinhaII++)
            {
                minhaContagem--;
                for (int ilinha = 0; ilinha < bmpSaida.Height; ilinha++)
                    for (int jcoluna = 0; jcoluna < bmpSaida.Width; jcoluna++)
                    {
                        id = CConverte.ToByte(bmpBinariaEntrada.GetPixel(jcoluna, ilinha));
                        if (id == id255)
                        {
                            // Counts the background (0) pixels among the four orthogonal
                            // neighbours. For example, a white pixel at the tip of a
                            // one-pixel-wide line has 3 such neighbours and is cleared from the
                            // second pass on.
                            contador = ContaVizinhos5(id0, ilinha, jcoluna, bmpBinariaEntrada);
                            if (contador >= minhaContagem)
                            {
                                // Re-reads the output so that a pixel already cleared in an
                                // earlier pass is not written again.
                                id = CConverte.ToByte(bmpSaida.GetPixel(jcoluna, ilinha));
                                if (id == id255)
                                    bmpSaida.SetPixel(jcoluna, ilinha, Color.FromArgb(id0, id0, id0));
                            }
                        }
                    }
            }
            return bmpSaida;
        }
        // __ XXX __  A Olho nu remoção só ocorre de XXX para __ 
        // __ XXX __  No entanto, internamente ocorrerá em todas as direções __ 
        // __ XXX __            Faz a chamada do contador algumas vezes __ XXX
        public static Bitmap ApagaId0Viz5Decrescente(Bitmap bmpBinariaEntrada, byte id255)
        {
            // Mirror of the function above: a background pixel (0) becomes id255 when enough of
            // its orthogonal neighbours in the input hold id255. The same thresholds of 4, 3 and 2
            // are used over three passes, which fills gaps and notches.
            Bitmap bmpSaida = new Bitmap(bmpBinariaEntrada);
            int contador;
            int minhaContagem = 5;
            byte id;
            byte id0 = 0;
            for (int ilinhaII = 0; ilinhaII < 3; ilinhaII++)
            {
                minhaContagem--;
                for (int ilinha = 0; ilinha < bmpSaida.Height; ilinha++)
                    for (int jcoluna = 0; jcoluna < bmpSaida.Width; jcoluna++)
                    {
                        id = CConverte.ToByte(bmpBinariaEntrada.GetPixel(jcoluna, ilinha));
                        if (id == id0)
                        {
                            // The centre is 0 here, so only the four orthogonal neighbours can
                            // match id255 and the count ranges from 0 to 4.
                            contador = ContaVizinhos5(id255, ilinha, jcoluna, bmpBinariaEntrada);
                            if (contador >= minhaContagem)
                            {
                                id = CConverte.ToByte(bmpSaida.GetPixel(jcoluna, ilinha));
                                if (id == id0)
                                    bmpSaida.SetPixel(jcoluna, ilinha, Color.FromArgb(id255, id255, id255));
                            }
                        }
                    }
            }
            return bmpSaida;
        }
        /// <summary>
        /// Adds or removes single pixels of idAtual at the ends of horizontal runs. It stops when
        /// the image holds exactly contagemDesejada pixels of that id, or when Height + Width
        /// random rows have been visited. It works on the caller's bitmap itself, because bmpSaida
        /// is the same object and RotateFlip turns it in place. With idAtual equal to 0 the bitmap
        /// is returned unchanged.
        /// </summary>
        public static Bitmap AjustaIdsApagandoExtremos_MC(Bitmap bmpMonocromaticoEntrada, byte idAtual, int contagemDesejada)
        {
            Bitmap bmpSaida = bmpMonocromaticoEntrada;
            byte id;
            byte id0 = 0;
            int contagemImagem; // Obtemos depois!!!
            bool primeiraRotacao = true;
            Point ptiVSnLM;
            int tamMaxCluster, tamCluster;
            int contagemTentativasSemAlteracao = 0;
            int contTSA = 0; // Contagem de Tentativas Sem Alteração!
            // The row-visit budget is fixed from the starting dimensions, and each random row
            // drawn below uses one unit of contTSA.
            int nmaxTentativasSemAlteração = bmpSaida.Height + bmpSaida.Width;
            int minTentativasSemAlteracao;
            Image imgRotacao;
            bool deveTerminarExtremidades;

            if (idAtual != 0) // A região de cana deve ser preenchida dentro da imagem.
            {
                // contagemImagem is counted only once here and then kept in step by hand: each
                // pixel added or cleared below moves it by one, without a rescan.
                contTSA = 0; contagemImagem = ContaId(idAtual, bmpSaida);
                if (contagemImagem != contagemDesejada)
                {
                    // The pair holds the shortest run in X and the longest in Y. The first length
                    // threshold is the larger of their integer mean and five times the shortest
                    // run: with runs from 2 to 10 it is max(6, 10) = 10.
                    ptiVSnLM = ObtemTamClusterHorizontalMinMax(bmpSaida, idAtual);
                    tamMaxCluster = Math.Max((ptiVSnLM.X + ptiVSnLM.Y) / 2, 5 * ptiVSnLM.X);
                    // minTentativasSemAlteracao tracks the extreme run length among runs the
                    // threshold turned away, and it seeds the next threshold after ten of them.
                    minTentativasSemAlteracao = tamMaxCluster;
                    while (contagemImagem != contagemDesejada && contTSA < nmaxTentativasSemAlteração)
                    {
                        // Each outer pass turns the image by 90 degrees with probability one half,
                        // so the row scans below then walk columns of the previous orientation.
                        // Going through Image works because RotateFlip changes the same object and
                        // the cast hands it back.
                        primeiraRotacao = CGNA.ranu() < 0.5; // padrão 50%
                        if (primeiraRotacao)
                            bmpSaida = bmpSaida;
                        else
                        {
                            imgRotacao = bmpSaida;
                            imgRotacao.RotateFlip(RotateFlipType.Rotate90FlipNone);
                            bmpSaida = imgRotacao as Bitmap;
                        }
                        deveTerminarExtremidades = false;
                        // The inner loop keeps the orientation chosen above and draws rows until
                        // the target is reached or the shared budget runs out.
                        while (!deveTerminarExtremidades && contTSA < nmaxTentativasSemAlteração) // Enquanto não tratar as duas extremidades
                        {
                            // Draws a row with CGNA.ranu between 0 and the current Height. After a
                            // turn, Height and Width of a non-square image have swapped, so the
                            // range follows the bitmap as it is now.
                            int ilinhaRnd = (int)CGNA.ranu(0, bmpSaida.Height);
                            contTSA++;
                            int jcoluna = 0;
                            // Scans the row from left to right. Each run of idAtual is measured,
                            // then trimmed, extended or left alone depending on how the current
                            // count compares with the target.
                            while (jcoluna < bmpSaida.Width)
                            {
                                id = CConverte.ToByte(bmpSaida.GetPixel(jcoluna, ilinhaRnd));
                                if (id == idAtual) // Facilita a detecção do extremo de um cluster
                                {
                                    int ilinha = ilinhaRnd;
                                    // jcolunaA keeps the first column of the run and jcolunaB ends
                                    // on its last one. The loop leaves jcoluna on the first column
                                    // after the run, or at Width when the run touches the right
                                    // edge.
                                    int jcolunaA = jcoluna, jcolunaB = jcoluna; // Extremos do cluster!!!
                                    tamCluster = 0;
                                    while (id == idAtual)
                                    {
                                        tamCluster++;
                                        jcolunaB = jcoluna;
                                        jcoluna++;
                                        if (jcoluna == bmpSaida.Width)
                                            break;
                                        id = CConverte.ToByte(bmpSaida.GetPixel(jcoluna, ilinhaRnd));
                                    }
                                    // Removal case: only runs longer than tamMaxCluster lose
                                    // pixels, so short runs are kept and long runs are shortened
                                    // from both ends.
                                    if (contagemImagem > contagemDesejada) // Cluster id for eliminado!
                                    {
                                        if (tamCluster > tamMaxCluster)
                                        {
                                            int contVizinhos5 = 0;
                                            //Apaga um,  deixa outro!!!
                                            contVizinhos5 = ContaVizinhos5(id0, ilinha, jcolunaA, bmpSaida);
                                            if (contVizinhos5 != 1)
                                            {
                                                bmpSaida.SetPixel(jcolunaA, ilinha, Color.FromArgb(id0, id0, id0));
                                                contagemImagem--;    // Diminui um!!!
                                                if (contagemImagem == contagemDesejada)
                                                {
                                                    deveTerminarExtremidades = true;
                                                    // This break leaves the row scan. Together with
                                                    // deveTerminarExtremidades and the now equal counts,
                                                    // it ends all three loops.
                                                    break;
                                                }
                                            }
                                            // In a one-pixel run both ends are the same pixel, so
                                            // it is tested only once.
                                            if (jcolunaA != jcolunaB)
                                            {
                                                contVizinhos5 = ContaVizinhos5(id0, ilinha, jcolunaB, bmpSaida);
                                                if (contVizinhos5 != 1)
                                                {
                                                    bmpSaida.SetPixel(jcolunaB, ilinha, Color.FromArgb(id0, id0, id0));
                                                    contagemImagem--;    // Diminui um!!!
                                                    if (contagemImagem == contagemDesejada)
                                                    {
                                                        deveTerminarExtremidades = true;
                                                        break;
                                                    }
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // After ten runs too short to trim, the threshold
                                            // drops to the shortest of them, but never below 3.
                                            // For example, with a threshold of 10 and rejected
                                            // runs of 8, 6 and 7, tamMaxCluster becomes 6.
                                            contagemTentativasSemAlteracao++;
                                            minTentativasSemAlteracao = Math.Min(minTentativasSemAlteracao, tamCluster);
                                            if (contagemTentativasSemAlteracao == 10)
                                            {
                                                tamMaxCluster = Math.Max(minTentativasSemAlteracao, 3);
                                                contagemTentativasSemAlteracao = 0;
                                                minTentativasSemAlteracao = tamMaxCluster;
                                            }
                                        }
                                    }
                                    else if (contagemImagem < contagemDesejada)
                                    {
                                        // Adiciona cluster id!
                                        if (tamCluster <= tamMaxCluster)
                                        {
                                            // Um lado
                                            jcolunaA--;
                                            // Growth case: a run no longer than tamMaxCluster gets
                                            // one pixel just left of jcolunaA and then one just
                                            // right of jcolunaB, each only if it lies inside the
                                            // row. The run end beside a candidate is itself an
                                            // idAtual neighbour, so an in-row candidate always
                                            // counts at least one.
                                            if (jcolunaA >= 0)
                                            {
                                                int contVizinhos5 = ContaVizinhos5(idAtual, ilinha, jcolunaA, bmpSaida);
                                                if (contVizinhos5 > 0)
                                                {
                                                    // The candidate is overwritten with idAtual whatever
                                                    // id it held before.
                                                    bmpSaida.SetPixel(jcolunaA, ilinha, Color.FromArgb(idAtual, idAtual, idAtual));
                                                    contagemImagem++;    // Aumenta um!!!
                                                    if (contagemImagem == contagemDesejada)
                                                    {
                                                        deveTerminarExtremidades = true;
                                                        break;
                                                    }
                                                }
                                            }
                                            // Outro lado
                                            jcolunaB++;
                                            if (jcolunaB < bmpSaida.Width)
                                                if (jcolunaA != jcolunaB)
                                                {
                                                    int contVizinhos5 = ContaVizinhos5(idAtual, ilinha, jcolunaB, bmpSaida);
                                                    if (contVizinhos5 > 0)
                                                    {
                                                        bmpSaida.SetPixel(jcolunaB, ilinha, Color.FromArgb(idAtual, idAtual, idAtual));
                                                        contagemImagem++;    // Aumenta um!!!
                                                        // After extending to the right, jcoluna skips every
                                                        // non-background pixel from the new end, so the
                                                        // pixel just added is not read as the start of
                                                        // another run.
                                                        jcoluna = jcolunaB;
                                                        while (jcoluna < bmpSaida.Width && CConverte.ToByte(bmpSaida.GetPixel(jcoluna, ilinha)) != id0)
                                                            jcoluna++;
                                                        if (contagemImagem == contagemDesejada)
                                                        {
                                                            deveTerminarExtremidades = true;
                                                            break;
                                                        }
                                                    }
                                                }
                                        }
                                        else
                                        {
                                            // After ten runs too long to extend, the threshold
                                            // rises to the longest of them, at least 3, so growth
                                            // can reach longer runs.
                                            contagemTentativasSemAlteracao++;
                                            minTentativasSemAlteracao = Math.Max(minTentativasSemAlteracao, tamCluster);
                                            if (contagemTentativasSemAlteracao == 10)
                                            {
                                                tamMaxCluster = Math.Max(minTentativasSemAlteracao, 3);
                                                contagemTentativasSemAlteracao = 0;
                                                minTentativasSemAlteracao = tamMaxCluster;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // The count already equals the target: stop scanning this
                                        // row and leave the inner loop.
                                        deveTerminarExtremidades = true;
                                        break;
                                    }
                                }
                                else
                                    jcoluna++;
                            }
                        }
                    }
                }
            }
            // When the last coin flip turned the image, a 270-degree turn on the same object
            // undoes that turn before the bitmap is returned.
            Bitmap bmpRetorno = null;
            if (primeiraRotacao)
                bmpRetorno = bmpSaida;
            else
            {
                imgRotacao = bmpSaida;
                imgRotacao.RotateFlip(RotateFlipType.Rotate270FlipNone);
                bmpRetorno = imgRotacao as Bitmap;
            }
            return bmpRetorno;
        }
        #endregion

        #region Estatísticas
        /// <summary>
        /// Counts the pixels of the 3x3 window around (ilinha, jcoluna) that share its row or
        /// column and hold idVizinho; these are the centre and its four orthogonal neighbours.
        /// Diagonals are ignored and positions outside the image are skipped, so the result ranges
        /// from 0 to 5 and a corner pixel sees at most 3.
        /// </summary>
        public static int ContaVizinhos5(byte idVizinho, int ilinha, int jcoluna, Bitmap bmp)
        {
            int minLinhas = 0;
            int maxLinhas = bmp.Height - 1;
            int minColunas = 0;
            int maxColunas = bmp.Width - 1;
            byte id;
            int contagem = 0;
            for (int ilinha2d = ilinha - 1; ilinha2d <= ilinha + 1; ilinha2d++)
                for (int jcoluna2d = jcoluna - 1; jcoluna2d <= jcoluna + 1; jcoluna2d++)
                {
                    if (jcoluna2d >= minColunas && jcoluna2d <= maxColunas)
                        if (ilinha2d >= minLinhas && ilinha2d <= maxLinhas)
                        {
                            id = CConverte.ToByte(bmp.GetPixel(jcoluna2d, ilinha2d));
                            // The centre is counted too when it matches, so a caller that passes
                            // the centre's own id gets one extra count.
                            if (id == idVizinho && (ilinha2d == ilinha || jcoluna2d == jcoluna))
                                contagem++;
                        }
                }
            return contagem;
        }
        /// <summary>
        /// Returns how many points ContaPixels(false, false, ...) collects for the bitmap.
        /// </summary>
        public static int ContaNumElementos(Bitmap bmpBinariaEntrada)
        {
            System.Windows.Media.PointCollection pci2d = CPID.ContaPixels(false, false, bmpBinariaEntrada);
            int contagem = pci2d.Count;
            return contagem;
        }
        /// <summary>
        /// Counts the pixels whose id, as converted by CConverte.ToByte, equals idEntrada; each
        /// pixel is read once and no match gives 0.
        /// </summary>
        public static int ContaId(byte idEntrada, Bitmap bmpMonocromatica)
        {
            int contagem = 0;
            byte id;
            for (int ilinha = 0; ilinha < bmpMonocromatica.Height; ilinha++)
                for (int jcoluna = 0; jcoluna < bmpMonocromatica.Width; jcoluna++)
                {
                    id = CConverte.ToByte(bmpMonocromatica.GetPixel(jcoluna, ilinha));
                    if (idEntrada == id)
                        contagem++;
                }
            return contagem;
        }
        /// <summary>
        /// Opens the image file, counts the pixels matching id and disposes the bitmap before
        /// returning the total.
        /// </summary>
        public static int ContaId_BMP(byte id, string strNomeArquivoJPG)
        {
            int contagem = 0;
            byte idVolved;
            Bitmap bmpEmCinza = new Bitmap(strNomeArquivoJPG);
            for (int ilinha = 0; ilinha < bmpEmCinza.Height; ilinha++)
                for (int jcoluna = 0; jcoluna < bmpEmCinza.Width; jcoluna++)
                {
                    idVolved = CConverte.ToByte(bmpEmCinza.GetPixel(jcoluna, ilinha));
                    if (id == idVolved)
                        contagem++;
                }
            bmpEmCinza.Dispose();
            return contagem;
        }
        /// <summary>
        /// Sums ContaId_BMP over every file in the array; an empty array gives 0.
        /// </summary>
        public static int ContaId_BMPs(byte idAtual, string[] strsNomesArquivosBMP)
        {
            int contagem = 0;
            for (int indice = 0; indice < strsNomesArquivosBMP.Length; indice++)
                contagem += ContaId_BMP(idAtual, strsNomesArquivosBMP[indice]);
            return contagem;
        }
        /// <summary>
        /// Resizes bmpEntrada to szi2dSaida with the Bitmap(Image, Size) constructor. It then
        /// copies the original pixels unscaled and centred over it, with the same half-difference
        /// offsets as the Point3D overload. The resized image shows only where the centred copy
        /// does not reach.
        /// </summary>
        public static Bitmap AjustaCortandoOuReamostrando(Size szi2dSaida, Bitmap bmpEntrada)
        {
            Bitmap bmpSaida = new Bitmap(bmpEntrada, szi2dSaida);
            int desPixelsV = (int)(0.5 * (bmpSaida.Height - bmpEntrada.Height));
            int desPixelsH = (int)(0.5 * (bmpSaida.Width - bmpEntrada.Width));
            int ilinhasEntrada, jcolunasEntrada;
            for (int ilinha = 0; ilinha < bmpEntrada.Height; ilinha++)
                for (int jcoluna = 0; jcoluna < bmpEntrada.Width; jcoluna++)
                {
                    ilinhasEntrada = ilinha + desPixelsV;
                    jcolunasEntrada = jcoluna + desPixelsH;
                    if (ilinhasEntrada >= 0 && ilinhasEntrada < bmpSaida.Height && jcolunasEntrada >= 0 && jcolunasEntrada < bmpSaida.Width)
                        bmpSaida.SetPixel(jcolunasEntrada, ilinhasEntrada, bmpEntrada.GetPixel(jcoluna, ilinha));
                }
            return bmpSaida;
        }
        /// <summary>
        /// Reads the four corner pixels (top-left, bottom-left, top-right, bottom-right), passes
        /// their ids to CEstatistica.Media and casts the result to byte as the background id.
        /// </summary>
        public static byte ObtemIdFundo(Bitmap bmpEntrada)
        {
            int idOri = CConverte.ToByte(bmpEntrada.GetPixel(0, 0));
            int idCor = CConverte.ToByte(bmpEntrada.GetPixel(0, bmpEntrada.Height - 1));
            int idVrc = CConverte.ToByte(bmpEntrada.GetPixel(bmpEntrada.Width - 1, 0));
            int idAzl = CConverte.ToByte(bmpEntrada.GetPixel(bmpEntrada.Width - 1, bmpEntrada.Height - 1));
            double[] vtVlr = new double[] { idOri, idCor, idVrc, idAzl };
            byte idFundo = (byte)CEstatistica.Media(vtVlr);
            return idFundo;
        }
        /// <summary>
        /// Returns the first non-zero id in row-major order, or 0 when every pixel is 0. Setting
        /// ilinha to Height makes the outer loop end right after the inner break.
        /// </summary>
        public static byte ObtemIdNaoNuloImagemMonocromaticaBinaria(Bitmap bmpBinariaEntrada)
        {
            byte idNaoNuloObtido = 0;
            for (int ilinha = 0; ilinha < bmpBinariaEntrada.Height; ilinha++)
            {
                for (int jcoluna = 0; jcoluna < bmpBinariaEntrada.Width; jcoluna++)
                {
                    idNaoNuloObtido = CConverte.ToByte(bmpBinariaEntrada.GetPixel(jcoluna, ilinha));
                    if (idNaoNuloObtido != 0)
                    {
                        ilinha = bmpBinariaEntrada.Height;
                        break;
                    }
                }
            }
            return idNaoNuloObtido;
        }
        /// <summary>
        /// Loads each file in order through CPID.ToBitmap(string) and stops at the first image that
        /// has a non-zero pixel. It returns 0 when no image has one or the array is empty.
        /// </summary>
        public static byte ObtemIdNaoNuloImagensMonocromaticasBinarias(String[] strsNomesArquivosBMP)
        {
            byte idNaoNuloObtido = 0;
            Bitmap bmpEntrada;
            for (int ifatia = 0; ifatia < strsNomesArquivosBMP.Length; ifatia++)
            {
                bmpEntrada = CPID.ToBitmap(strsNomesArquivosBMP[ifatia]);
                idNaoNuloObtido = CPID.ObtemIdNaoNuloImagemMonocromaticaBinaria(bmpEntrada);
                if (idNaoNuloObtido != 0)
                    break;
            }
            return idNaoNuloObtido;
        }
        /// <summary>
        /// Random.Next(1, 7) returns 1 through 6, so the result is one of six enum values starting
        /// at 1.
        /// </summary>
        public static EnumFacesParalelepipedo ObtemUmaFaceParalelepipedo()
        {
            int i = CGNA.randNativo.Next(1, 7);
            return (EnumFacesParalelepipedo)i;
        }
        /// <summary>
        /// Scans the image as horizontal runs of idClusters and returns the shortest run length in
        /// X and the longest in Y. A run ends at the edge of its row. Reaching the end of a row
        /// moves the scan to the start of the next row inside the while loop. With no pixel of
        /// idClusters the result stays (int.MaxValue, int.MinValue).
        /// </summary>
        public static Point ObtemTamClusterHorizontalMinMax(Bitmap bmpMonocromaticoContagem, byte idClusters)
        {
            Point ptiMinMax = new Point(int.MaxValue, int.MinValue);
            byte id;
            int tamCluster;
            int jcoluna;
            for (int ilinha = 0; ilinha < bmpMonocromaticoContagem.Height; ilinha++)
            {
                jcoluna = 0;
                while (jcoluna < bmpMonocromaticoContagem.Width)
                {
                    id = CConverte.ToByte(bmpMonocromaticoContagem.GetPixel(jcoluna, ilinha));
                    if (id == idClusters)
                    {
                        tamCluster = 0;
                        while (id == idClusters)
                        {
                            tamCluster++;
                            jcoluna++;
                            if (jcoluna == bmpMonocromaticoContagem.Width)
                            {
                                ilinha++;
                                if (ilinha < bmpMonocromaticoContagem.Height)
                                    jcoluna = 0;
                                break;
                            }
                            id = CConverte.ToByte(bmpMonocromaticoContagem.GetPixel(jcoluna, ilinha));
                        }
                        // For example, a row 0 1 1 0 1 with idClusters 1 yields runs of 2 and 1,
                        // giving (1, 2) when no other row has runs.
                        ptiMinMax = new Point(Math.Min(ptiMinMax.X, tamCluster), Math.Max(ptiMinMax.Y, tamCluster));
                    }
                    else
                    {
                        jcoluna++;
                        if (jcoluna == bmpMonocromaticoContagem.Width)
                        {
                            ilinha++;
                            if (ilinha < bmpMonocromaticoContagem.Height)
                                jcoluna = 0;
                        }
                    }
                }
            }
            return ptiMinMax;
        }
        /// <summary>
        /// Copies a window of ids centred on (jColuna, iLinha) into a matrix indexed [row, column].
        /// The half-widths are half of ptr2dViz, truncated: ptr2dViz = (5, 3) gives 2 columns and 1
        /// row on each side, a 3 x 5 window where it fits.
        /// </summary>
        public static double[/*ilinha*/,/*jcoluna*/] CortaMtr2d(int jColuna, int iLinha, System.Windows.Point ptr2dViz, Bitmap bmp)
        {
            int jcolunaIni, jcolunaFim, ilinhaIni, ilinhaFim;
            int desJ = (int)(0.5 * ptr2dViz.X);
            int desI = (int)(0.5 * ptr2dViz.Y);

            // Rows are bounded by bmp.Height and columns by bmp.Width. AjustaMinMax derives the
            // first and last index from the centre, the half-width and that size.
            int tamColunas = bmp.Height, tamLinhas = bmp.Width;
            AjustaMinMax(iLinha, desI, tamColunas, out ilinhaIni, out ilinhaFim);
            AjustaMinMax(jColuna, desJ, tamLinhas, out jcolunaIni, out jcolunaFim);

            double[,] mtrSaida = new double[ilinhaFim - ilinhaIni + 1, jcolunaFim - jcolunaIni + 1];          // xi X yj
            for (int ilinha = ilinhaIni; ilinha <= ilinhaFim; ilinha++)
                for (int jcoluna = jcolunaIni; jcoluna <= jcolunaFim; jcoluna++)
                    mtrSaida[ilinha - ilinhaIni, jcoluna - jcolunaIni] = CConverte.ToByte(bmp.GetPixel(jcoluna, ilinha));
            return mtrSaida;
        }
        /// <summary>
        /// Crops with the rectangle stored in plh.retCorte.
        /// </summary>
        public static Bitmap CortaArea_PlhRet(Planilha plh, Bitmap bmpEntrada)
        {
            return CortaArea(plh.retCorte, bmpEntrada);
        }

        /// <summary>
        /// Copies the area ret of bmpEntrada into a new bitmap of size ret.Size. Source coordinates
        /// past the right or bottom edge are clamped to the last column or row, so edge pixels
        /// repeat. For a 100-pixel-wide image with ret.X = 90 and Width = 20, output columns 10..19
        /// all read column 99.
        /// </summary>
        public static Bitmap CortaArea(System.Drawing.Rectangle ret, Bitmap bmpEntrada)
        {
            int ilinha, jcoluna;
            Bitmap bmpNovoCorta = ToBitmap(ret.Size);
            for (int ilinhaII = 0; ilinhaII < bmpNovoCorta.Height; ilinhaII++)
                for (int jcolunaJJ = 0; jcolunaJJ < bmpNovoCorta.Width; jcolunaJJ++)
                {
                    ilinha = ret.Y + ilinhaII;
                    if (ilinha >= bmpEntrada.Height)
                        ilinha = bmpEntrada.Height - 1; // Seriamente!!!
                    jcoluna = ret.X + jcolunaJJ;
                    if (jcoluna >= bmpEntrada.Width)
                        jcoluna = bmpEntrada.Width - 1; // Seriamente!!!
                    bmpNovoCorta.SetPixel(jcolunaJJ, ilinhaII, bmpEntrada.GetPixel(jcoluna, ilinha));
                }
            return bmpNovoCorta;
        }
        /// <summary>
        /// Crops every file in the list with the same rectangle. Each result is saved beside the
        /// first file as ImagemCortada_ followed by its 1-based index, formatted with
        /// CString.StrFormato for the list length, and the first file's extension.
        /// </summary>
        public static void CortaAreaSalva(System.Drawing.Rectangle ret, string[] strsNomesArquivosEntradaBMP)
        {
            // Directory and extension come from the first name only, so the array must not be
            // empty.
            string dirArquivos = System.IO.Path.GetDirectoryName(strsNomesArquivosEntradaBMP[0]);
            string fmtArquivo = CString.StrFormato(strsNomesArquivosEntradaBMP.Length);
            string exteBMP = System.IO.Path.GetExtension(strsNomesArquivosEntradaBMP[0]);
            string strNomeBmpCortado = dirArquivos + "\\ImagemCortada_";
            Bitmap bmpEntrada;
            Bitmap bmpCortado;
            for (int ifatia = 0; ifatia < strsNomesArquivosEntradaBMP.Length; ifatia++)
            {
                bmpEntrada = new Bitmap(strsNomesArquivosEntradaBMP[ifatia]);
                bmpCortado = CPID.CortaArea(ret, bmpEntrada);
                bmpCortado.Save(string.Format("{0}{1}{2}", strNomeBmpCortado, (ifatia + 1).ToString(fmtArquivo), exteBMP));
            }
        }

        /// <summary>
        /// Builds a section image from the plane data in plh.listaSaida. The entry at index 1 gives
        /// a point whose radius from the origin sets a square output size. Seccao samples the
        /// volume, CortaArea trims the image to the area that received voxels, and Centraliza
        /// produces the returned bitmap.
        /// </summary>
        public static Bitmap Seccao_Plh(Planilha plh, CFantoma fanEntrada)
        {
            System.Collections.ArrayList lista = plh.listaSaida;
            CLinhaWF linha = lista[1] as CLinhaWF;
            Point3D pt3di = CConverte.ToPoint3D(linha, (int)C2D.X, (int)C2D.Y, (int)C2D.Z);
            int raio = (int)CMatematica.RaioEsfera(new Point3D(0, 0, 0), pt3di);
            Size siSaida = new Size(raio, raio);
            Bitmap bmpSaida = null;
            Rectangle retAreaComDados = Seccao(lista, fanEntrada, siSaida, out bmpSaida);
            bmpSaida = CortaArea(retAreaComDados, bmpSaida);
            return Centraliza(bmpSaida);
        }
        /// <summary>
        /// Samples the volume on the plane a x + b y + c z + d = 0, where (a, b, c) is the normal
        /// read from the list and d = -(normal · point) uses the plane point. The sampled box runs
        /// from IniUA to IniUA + size, with the end excluded. The output bitmap is created here and
        /// handed back through bmpSaida. The return value bounds the output pixels that received a
        /// voxel, and a zero normal throws ArgumentException.
        /// </summary>
        public static Rectangle Seccao(System.Collections.ArrayList listaEntrada, CFantoma fanEntrada, System.Drawing.Size siseiSaida, out Bitmap bmpSaida)
        {
            bmpSaida = ToBitmap(siseiSaida);
            CLinhaWF linha = (CLinhaWF)listaEntrada[(int)EDadosDescritos.Normal];
            Point3D ptr3dNormal = CLinhaWF.ObtemPoint3DdeCLinhaWF(linha, (int)C2D.X, (int)C2D.Y, (int)C2D.Z);
            linha = (CLinhaWF)listaEntrada[(int)EDadosDescritos.PtiEquacaoPlano];
            Point3D ptr3dPtiEquacaoplano = CLinhaWF.ObtemPoint3DdeCLinhaWF(linha, (int)C2D.X, (int)C2D.Y, (int)C2D.Z);
            double a = ptr3dNormal.X, b = ptr3dNormal.Y, c = ptr3dNormal.Z;
            // Example: normal (0, 0, 1) through point (0, 0, 10) gives d = -10, so the c branch
            // below reads slice 10 for every row and column.
            double d = -(a * ptr3dPtiEquacaoplano.X + b * ptr3dPtiEquacaoplano.Y + c * ptr3dPtiEquacaoplano.Z);
            linha = (CLinhaWF)listaEntrada[(int)EDadosDescritos.IniUAxyz];
            Point3D ptr3dIniUA = CConverte.ToPoint3D(linha, (int)C2D.X, (int)C2D.Y, (int)C2D.Z);
            linha = (CLinhaWF)listaEntrada[(int)EDadosDescritos.SziColunaLinhaFatia];
            Szi3D tmo3dFCL = new Szi3D(linha, (int)C2D.X, (int)C2D.Y, (int)C2D.Z);
            Point3D ptr3dFimUA = new Point3D((int)(ptr3dIniUA.X + tmo3dFCL.Colunas), (int)(ptr3dIniUA.Y + tmo3dFCL.Linhas), (int)(ptr3dIniUA.Z + tmo3dFCL.Fatias));
            // The rectangle starts at the far corner (FimUA.X, FimUA.Y) with zero size, and the
            // Min calls below pull X and Y toward the output pixels that get a voxel. If no output
            // pixel falls inside the box, this zero-size rectangle is returned.
            Rectangle retAreaComDados = new Rectangle(new System.Drawing.Point((int)ptr3dFimUA.X, (int)ptr3dFimUA.Y), new Size(0, 0));
            int ilinhaUA;
            int jcolunaUA;
            int fatiaUA;
            int idLido;
            // The axis to solve for is the first non-zero normal component in the order c, b, a.
            // With c non-zero, output rows and columns match volume rows and columns, and the
            // slice is solved from the plane.
            if (c != 0)
            {
                double coefA = a / c;
                double coefB = b / c;
                double coefC = d / c;
                ilinhaUA = (int)ptr3dIniUA.Y;
                int linhaSaida = 0;
                while (ilinhaUA < ptr3dFimUA.Y)
                {
                    jcolunaUA = (int)ptr3dIniUA.X;
                    int colunaSaida = 0;
                    for (; jcolunaUA < ptr3dFimUA.X; jcolunaUA++, colunaSaida++)
                    {
                        // Adding 0.5 before the int cast rounds non-negative slices to the nearest
                        // integer, so 10.4 becomes 10 and 10.6 becomes 11. For negative values the
                        // cast truncates toward zero.
                        fatiaUA = (int)(-coefA * jcolunaUA - coefB * ilinhaUA - coefC + 0.5); // Erro anterior!!!
                        // Pixels past the output bitmap are skipped, and pixels whose solved slice
                        // falls outside the box are painted black.
                        if (linhaSaida < bmpSaida.Height && colunaSaida < bmpSaida.Width)
                            if (fatiaUA >= ptr3dIniUA.Z && fatiaUA < ptr3dFimUA.Z)
                            {
                                // When X moves left, the width grows by the same amount, so the
                                // right edge stays put. A rectangle at X = 5 with Width = 3, hit
                                // at column 2, becomes X = 2 with Width = 6 and still ends at
                                // column 7. The correction is skipped while Width is 0.
                                int xAnterior = retAreaComDados.X;
                                retAreaComDados.X = Math.Min(retAreaComDados.X, colunaSaida); retAreaComDados.Y = Math.Min(retAreaComDados.Y, linhaSaida);
                                if (retAreaComDados.Width > 0) retAreaComDados.Width += xAnterior - retAreaComDados.X;
                                retAreaComDados.Width = Math.Max(retAreaComDados.Width, colunaSaida + 1 - retAreaComDados.X);
                                retAreaComDados.Height = Math.Max(retAreaComDados.Height, linhaSaida + 1 - retAreaComDados.Y);
                                // VoxelAtual turns (slice, row, column) into the index used by the
                                // volume indexer, and the id is written as a grey level.
                                idLido = fanEntrada[fanEntrada.VoxelAtual(fatiaUA, ilinhaUA, jcolunaUA)];
                                bmpSaida.SetPixel(colunaSaida, linhaSaida, Color.FromArgb(idLido, idLido, idLido));
                            }
                            else
                                bmpSaida.SetPixel(colunaSaida, linhaSaida, Color.FromArgb(0, 0, 0));
                    }
                    ilinhaUA++; linhaSaida++;
                }
            }
            else if (b != 0)
            {
                // With c = 0 and b non-zero, the plane does not depend on the slice. Output rows
                // follow slices, output columns follow volume columns, and the volume row is
                // solved from a and d alone.
                double coefA = a / b;
                double coefC = d / b;
                fatiaUA = (int)ptr3dIniUA.Z;
                int linhaSaida = 0;
                while (fatiaUA < ptr3dFimUA.Z)
                {
                    jcolunaUA = (int)ptr3dIniUA.X;
                    int colunaSaida = 0;
                    for (; jcolunaUA < ptr3dFimUA.X; jcolunaUA++, colunaSaida++)
                    {
                        ilinhaUA = (int)(-coefA * jcolunaUA - coefC + 0.5); // Erro anterior!!!
                        if (linhaSaida < bmpSaida.Height && colunaSaida < bmpSaida.Width)
                            if (ilinhaUA >= ptr3dIniUA.Y && ilinhaUA < ptr3dFimUA.Y)
                            {
                                retAreaComDados.X = Math.Min(retAreaComDados.X, colunaSaida);
                                retAreaComDados.Y = Math.Min(retAreaComDados.Y, linhaSaida);
                                retAreaComDados.Width = Math.Max(retAreaComDados.Width, colunaSaida + 1 - retAreaComDados.X);
                                retAreaComDados.Height = Math.Max(retAreaComDados.Height, linhaSaida + 1 - retAreaComDados.Y);
                                idLido = fanEntrada[fanEntrada.VoxelAtual(fatiaUA, ilinhaUA, jcolunaUA)];
                                bmpSaida.SetPixel(colunaSaida, linhaSaida, Color.FromArgb(idLido, idLido, idLido));
                            }
                            else
                                bmpSaida.SetPixel(colunaSaida, linhaSaida, Color.FromArgb(0, 0, 0));
                    }
                    fatiaUA++;
                    linhaSaida++;
                }
            }
            else if (a != 0)
            {
                // With b = c = 0 the plane is x = -d / a. Output rows follow slices, output
                // columns follow volume rows, and the column is solved from the plane.
                double coefB = b / a;
                double coefC = d / a;
                fatiaUA = (int)ptr3dIniUA.Z;
                int linhaSaida = 0;
                while (fatiaUA < ptr3dFimUA.Z)
                {
                    ilinhaUA = (int)ptr3dIniUA.Y;
                    int colunaSaida = 0;
                    for (; ilinhaUA < ptr3dFimUA.Y; ilinhaUA++, colunaSaida++)
                    {
                        jcolunaUA = (int)(-coefB * ilinhaUA - coefC + 0.5); // Erro anterior!!!
                        if (linhaSaida < bmpSaida.Height && colunaSaida < bmpSaida.Width)
                            if (jcolunaUA >= ptr3dIniUA.X && jcolunaUA < ptr3dFimUA.X)
                            {
                                retAreaComDados.X = Math.Min(retAreaComDados.X, colunaSaida);
                                retAreaComDados.Y = Math.Min(retAreaComDados.Y, linhaSaida);
                                retAreaComDados.Width = Math.Max(retAreaComDados.Width, colunaSaida + 1 - retAreaComDados.X);
                                retAreaComDados.Height = Math.Max(retAreaComDados.Height, linhaSaida + 1 - retAreaComDados.Y);
                                idLido = fanEntrada[fanEntrada.VoxelAtual(fatiaUA, ilinhaUA, jcolunaUA)];
                                bmpSaida.SetPixel(colunaSaida, linhaSaida, Color.FromArgb(idLido, idLido, idLido));
                            }
                            else
                                bmpSaida.SetPixel(colunaSaida, linhaSaida, Color.FromArgb(0, 0, 0));
                    }
                    fatiaUA++; linhaSaida++;
                }
            }
            else
                throw new ArgumentException("Problemas com a normal!!!");
            return retAreaComDados;
        }
        /// <summary>
        /// Projects the volume along the slice axis: each output pixel gets CMatematica.Soma of the
        /// values at its row and column over every slice. The sums are stored in an object matrix
        /// and converted by ToBitmap(object[,]).
        /// </summary>
        public static Bitmap ProjecaoAxial(CFantoma fanEntrada)
        {
            Bitmap bmpSaida = new Bitmap((int)fanEntrada.Colunas, (int)fanEntrada.Linhas);
            object[,] mtr2dIds = new object[bmpSaida.Height, bmpSaida.Width];
            // One buffer of length Fatias is refilled for every pixel, so no array is allocated
            // per pixel.
            double[] vtSaidaPtoColumaLinhaFatias = new double[fanEntrada.Fatias];
            for (int ilinha = 0; ilinha < bmpSaida.Height; ilinha++)
                for (int jcoluna = 0; jcoluna < bmpSaida.Width; jcoluna++)
                {
                    for (int viz = 0; viz < vtSaidaPtoColumaLinhaFatias.Length; viz++)
                        vtSaidaPtoColumaLinhaFatias[viz] = fanEntrada[viz, ilinha, jcoluna];
                    mtr2dIds[ilinha, jcoluna] = CMatematica.Soma(vtSaidaPtoColumaLinhaFatias);
                }
            return ToBitmap(mtr2dIds);
        }


        /// <summary>
        /// Draws a frontal or lateral projection in which each output row is one slice. For each
        /// pixel the ids in vt are tried in order, and the first one found anywhere along the depth
        /// line is painted with its colour from the system table. The order of vt therefore sets
        /// priority, not depth. Frontal views are Colunas wide and scan along rows; lateral views
        /// are Linhas wide and scan along columns.
        /// </summary>
        public static Bitmap Projecao(EnumProjecaoDeImagem enumProjecaoImagemCorFundo, VetorDados vt, CFantoma fanEntrada)
        {
            bool bFrontais = enumProjecaoImagemCorFundo == EnumProjecaoDeImagem.FrontalFundo0 || enumProjecaoImagemCorFundo == EnumProjecaoDeImagem.FrontalFundo255;
            bool bLaterais = enumProjecaoImagemCorFundo == EnumProjecaoDeImagem.LateralFundo0 || enumProjecaoImagemCorFundo == EnumProjecaoDeImagem.LateralFundo255;
            Bitmap bmpDestino = bFrontais ? ToBitmap(new System.Drawing.Size((int)fanEntrada.Colunas, (int)fanEntrada.Fatias)) : ToBitmap(new System.Drawing.Size((int)fanEntrada.Linhas, (int)fanEntrada.Fatias));
            try
            {
                // FrontalFundo0 and LateralFundo0 give a background of 0 and the other two values
                // give 255; the background is filled before any id is drawn.
                byte id = (byte)((enumProjecaoImagemCorFundo == EnumProjecaoDeImagem.FrontalFundo0 ||
                    enumProjecaoImagemCorFundo == EnumProjecaoDeImagem.LateralFundo0) ? 0 : 255);
                CFantoma.Preenche(bmpDestino, id);
                vtCores cores = CRGB.TabelaCoresSistema();
                int voxel;
                for (int ilinha = 0; ilinha < bmpDestino.Height; ilinha++)
                    for (int jcoluna = 0; jcoluna < bmpDestino.Width; jcoluna++)
                        for (int viz = 0; viz < vt.Length; viz++)
                        {
                            // An enum value that is neither frontal nor lateral gets the lateral
                            // size, then returns null at the first id tested.
                            if (bFrontais)
                            {
                                for (int jcolunaFrente = 0; jcolunaFrente < fanEntrada.Linhas; jcolunaFrente++)
                                {
                                    // Index order is slice = output row, row = depth index, column
                                    // = output column.
                                    voxel = (int)fanEntrada.VoxelAtual(ilinha, jcolunaFrente, jcoluna);
                                    if (fanEntrada[voxel] == vt[viz])
                                    {
                                        bmpDestino.SetPixel(jcoluna, ilinha, cores[vt[viz]]);
                                        // Setting viz to vt.Length ends the id loop once the break
                                        // leaves the depth scan, so lower-priority ids cannot
                                        // overwrite the pixel.
                                        viz = vt.Length;
                                        break;
                                    }
                                }
                            }
                            else if (bLaterais)
                            {
                                for (int jcolunaLateral = 0; jcolunaLateral < fanEntrada.Colunas; jcolunaLateral++)
                                {
                                    // Index order is slice = output row, row = output column,
                                    // column = depth index.
                                    voxel = (int)fanEntrada.VoxelAtual(ilinha, jcoluna, jcolunaLateral);
                                    if (fanEntrada[voxel] == vt[viz])
                                    {
                                        bmpDestino.SetPixel(jcoluna, ilinha, cores[vt[viz]]);
                                        viz = vt.Length;
                                        break;
                                    }
                                }
                            }
                            else
                                return null;
                        }
            }
            catch (Exception erro)
            {
                // Any exception is shown in a message box, and the partly drawn bitmap is still
                // returned.
                System.Windows.MessageBox.Show(erro.Message);
            }
            return bmpDestino;
        }
        public static Bitmap ProjecaoFrontalOULateral_FcVB(EnumProjecaoDeImagem enumProjecaoImagemCorFundo, FormaCLF fclf, VetorDados vt, CFantoma fanEntrada)
        {
            int id_preencher = (int)fclf.ToDouble();
            bool bFrontais = enumProjecaoImagemCorFundo == EnumProjecaoDeImagem.FrontalFundo0 || enumProjecaoImagemCorFundo == EnumProjecaoDeImagem.FrontalFundo255;
            bool bLaterais = enumProjecaoImagemCorFundo == EnumProjecaoDeImagem.LateralFundo0 || enumProjecaoImagemCorFundo == EnumProjecaoDeImagem.LateralFundo255;
            Bitmap bmpDestino = bFrontais ? ToBitmap(new System.Drawing.Size((int)fanEntrada.Colunas, (int)fanEntrada.Fatias)) : ToBitmap(new System.Drawing.Size((int)fanEntrada.Linhas, (int)fanEntrada.Fatias));
            try
            {
                vtCores cores = CRGB.TabelaCoresSistema();
                int id_final;
                for (int ilinha = 0; ilinha < bmpDestino.Height; ilinha++)
                    for (int jcoluna = 0; jcoluna < bmpDestino.Width; jcoluna++)
                        for (int viz = 0; viz < vt.Length; viz++)
                        {
                            if (bFrontais)
                            {
                                // Reads through the three-index indexer as (slice, row, column),
                                // with the depth index as the row.
                                for (int jcolunaFrente = 0; jcolunaFrente < fanEntrada.Linhas; jcolunaFrente++)
                                    if (fanEntrada[ilinha, jcolunaFrente, jcoluna] == vt[viz])
                                    {
                                        // Example: vt[viz] = 150 uses id_preencher, while 100 and
                                        // 255 keep their own colour.
                                        if (vt[viz] > 100 && vt[viz] != 255)
                                            id_final = id_preencher;
                                        else
                                            id_final = vt[viz];
                                        bmpDestino.SetPixel(jcoluna, ilinha, cores[id_final]);
                                        viz = vt.Length;
                                        break;
                                    }
                            }
                            else if (bLaterais)
                            {
                                for (int jcolunaLateral = 0; jcolunaLateral < fanEntrada.Colunas; jcolunaLateral++)
                                    if (fanEntrada[ilinha, jcoluna, jcolunaLateral] == vt[viz])
                                    {
                                        if (vt[viz] > 100 && vt[viz] != 255)
                                            id_final = id_preencher;
                                        else
                                            id_final = vt[viz];
                                        bmpDestino.SetPixel(jcoluna, ilinha, cores[id_final]);
                                        viz = vt.Length;
                                        break;
                                    }
                            }
                            else
                                return null;
                        }
            }
            catch (Exception erro)
            {
                // As in Projecao, the exception message is shown and the bitmap is returned as far
                // as it was drawn.
                System.Windows.MessageBox.Show(erro.Message);
            }
            return bmpDestino;
        }
        #endregion
    }
}
