/*
 * Adds edge detectors, mask convolution, pseudocolouring, generated images and file-dialog helpers
 * to the partial CBitmap. The gradient and Laplacian routines either work on the whole colour
 * image at once or split it with CriaImagensComponentesRGB/HSI. In the split case each channel
 * image is filtered on its own and the results are rebuilt with ToCBitmap_RGB or ToCBitmap_HSI.
 * Pixels are read and written through the indexer as [column, row], while the MatrixR buffers are
 * indexed [row, column]. Image-producing methods build their result in a new CBitmap rather than
 * writing into the receiver; RotateFlip and Dispose are the exceptions and act on the wrapped Bmp.
 * The dialog helpers build a dialog, show it and dispose it in a finally block, returning an empty
 * string or null when the user cancels.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Numerics;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using AForge.Imaging.Filters;

namespace QualaLor
{
    public partial class CBitmap    //Criada para simplificar o código. Ela encapsula um mapa de bits.
    {
        #region Métodos
        //-------------------------------------
        public CBitmap GradienteSobelRGB_DiZenzo()   //Detecção de fronteiras de imagem coloridas
        {
            // Vector colour gradient. At each pixel the six Sobel derivatives form the terms Gxx,
            // Gyy and Gxy. The gradient magnitude F(θ) is evaluated at the arctangent angle and at
            // that angle plus π/2, because the arctangent yields only one of the two perpendicular
            // extremal directions, and the larger value is kept. The real-valued result matrix is
            // then stretched linearly onto 0..255 as a grey image.
            MatrixR[] a1vtmtrxGXY = Array1D_MatrizesDerivadasParciaisSobelRGB();
            //6 matrizes: DrPorDx, DrPorDy, DgPorDx, DgPorDy, DbPorDx, DbPorDy


            Double ADrPorDx, BDrPorDy, CDgPorDx, DDgPorDy, EDbPorDx, FDbPorDy;
            Double G_Gxx, H_Gyy, I_Gxy, Item1, Item2, J_Gxy, K_Gxx_Menos_Gyy, L_Gxx_Mais_Gyy;
            Double Mfx, Nfy, PFgf;
            // Magnitudes are kept as doubles so the final min/max stretch can use their full range
            // before quantising to bytes.
            MatrixR mtrxSaida = new MatrixR(this.Height, this.Width);

            for (int j = 0; j < mtrxSaida.Rows; j++)            //Inclui primeira e última lin e col
                for (int i = 0; i < mtrxSaida.Cols; i++)
                {
                    //6 matrizes: DrPorDx, DrPorDy, DgPorDx, DgPorDy, DbPorDx, DbPorDy
                    ADrPorDx = a1vtmtrxGXY[0][j, i];
                    // Indices 0..5 follow the order given in the comment above: x then y
                    // derivative for R, then G, then B.
                    BDrPorDy = a1vtmtrxGXY[1][j, i];
                    CDgPorDx = a1vtmtrxGXY[2][j, i];
                    DDgPorDy = a1vtmtrxGXY[3][j, i];
                    EDbPorDx = a1vtmtrxGXY[4][j, i];
                    FDbPorDy = a1vtmtrxGXY[5][j, i];

                    //passo 1
                    G_Gxx = Math.Pow(ADrPorDx, 2) + Math.Pow(CDgPorDx, 2) + Math.Pow(EDbPorDx, 2);
                    H_Gyy = Math.Pow(BDrPorDy, 2) + Math.Pow(DDgPorDy, 2) + Math.Pow(FDbPorDy, 2);
                    I_Gxy = ADrPorDx * BDrPorDy + CDgPorDx * DDgPorDy + EDbPorDx * FDbPorDy;

                    // Gxx and Gyy are the squared lengths of the RGB x- and y-derivative vectors,
                    // and Gxy is their dot product. Example: derivatives R=(3,0), G=(0,4), B=(0,0)
                    // give Gxx=9, Gyy=16 and Gxy=0, so K=-7 and L=25.
                    K_Gxx_Menos_Gyy = G_Gxx - H_Gyy;
                    L_Gxx_Mais_Gyy = G_Gxx + H_Gyy;

                    //Passos 2, 3 e 4
                    Item1 = K_Gxx_Menos_Gyy == 0 ? Math.PI / 4 : 0.5 * Math.Atan(2 * I_Gxy / K_Gxx_Menos_Gyy); //Para não dar divisão/0
                    // When Gxx equals Gyy the arctangent argument would divide by zero, so θ is
                    // set to π/4 instead. Math.Atan returns values in [-π/2, π/2], so θ otherwise
                    // lies in [-π/4, π/4]. In the example, atan(0/-7) is 0, so θ=0 and 2θ=0.
                    J_Gxy = 2 * Item1;  //Passo 2

                    //Ajusta para o intervalo [0,2*PI)                                    
                    Item1 = CMatematica.AjustaAngulo_0_2Pi(Item1);
                    J_Gxy = CMatematica.AjustaAngulo_0_2Pi(J_Gxy);

                    // F at the first candidate angle. For the example, cos 0 = 1 and sin 0 = 0,
                    // giving sqrt(0.5*(25 - 7)) = 3.
                    Mfx = Math.Sqrt
                    (
                        0.5 * (L_Gxx_Mais_Gyy + K_Gxx_Menos_Gyy * Math.Cos(J_Gxy) + 2 * I_Gxy * Math.Sin(J_Gxy))//Passo 3 - Equação 10.
                    );

                    // The second candidate is perpendicular to the first. For the example θ=π/2
                    // and 2θ=π, so cos = -1 and F = sqrt(0.5*(25 + 7)) = 4.
                    Item2 = Item1 + Math.PI / 2;
                    J_Gxy = 2 * Item2;

                    //Ajusta para o intervalo [0,2*PI)                                    
                    J_Gxy = CMatematica.AjustaAngulo_0_2Pi(J_Gxy);
                    Nfy = Math.Sqrt
                    (
                        0.5 * (L_Gxx_Mais_Gyy + K_Gxx_Menos_Gyy * Math.Cos(J_Gxy) + 2 * I_Gxy * Math.Sin(J_Gxy))//Passo 3 - Equação 10.
                    );

                    // Taking the larger of the two removes any dependence on which perpendicular
                    // direction the arctangent happened to pick. The example pixel gets 4.
                    PFgf = Math.Max(Mfx, Nfy);

                    mtrxSaida[j, i] = PFgf;
                }

            // X and Y of the returned point are used below as the minimum and maximum of the
            // magnitude matrix.
            System.Windows.Point ptiMinMax = CEstatistica.Ptr2dMinMax(mtrxSaida);

            CBitmap cbmpSaida_GC_DeDi_Zenzo = new CBitmap(this.Size);

            // These two points define a line that sends the minimum to 0 and the maximum to 255.
            // Example: with min 0 and max 400, a value of 100 maps to 63.75, which the Int32 cast
            // truncates to 63.
            System.Windows.Point PtiDominioFuncao = new System.Windows.Point(ptiMinMax.X, 0);
            System.Windows.Point PtiContraDominioFuncao = new System.Windows.Point(ptiMinMax.Y, 255);
            Int32 EscalaTom;


            for (int jj = 0; jj < cbmpSaida_GC_DeDi_Zenzo.Height; jj++)
                for (int ii = 0; ii < cbmpSaida_GC_DeDi_Zenzo.Width; ii++)
                {
                    EscalaTom = (Int32)CMatematica.InterpolacaoLinear(mtrxSaida[jj, ii],
                        PtiDominioFuncao, PtiContraDominioFuncao);

                    // Clamped because Color.FromArgb throws on components outside 0..255.
                    if (EscalaTom > 255)
                        EscalaTom = 255;
                    if (EscalaTom < 0)
                        EscalaTom = 0;

                    // The indexer takes [column, row] here, the reverse of mtrxSaida[row, column].
                    cbmpSaida_GC_DeDi_Zenzo[ii, jj] = System.Drawing.Color.FromArgb(EscalaTom, EscalaTom, EscalaTom);
                }

            return cbmpSaida_GC_DeDi_Zenzo;
        }
        //-------------------------------------

        public CBitmap GradienteSobelMono()
        {
            // Wraps the 2-D result of MatrizSobel2D in a new CBitmap. The component-wise branch of
            // GradienteSobelRGB calls this once per channel image.
            return new CBitmap(this.MatrizSobel2D());
        }
        //-------------------------------------
        public CBitmap GradienteSobelRGB(EnumDeteccaoFronteirasImagensColoridas enumAlgoritmoDeteccaoFronteiras,
                                        bool bSaidaMonocromatica)
        {
            // Stays null when the enum value matches none of the four branches, and that null is
            // returned to the caller.
            CBitmap cbmpSaida = null;
            Bitmap bmp = null;

            // The finally block matters only for the software-default branch, the one that assigns
            // bmp. On every other path bmp is still null and LiberaEAnula does nothing. The
            // finally also runs if a filter throws.
            try
            {
                if (enumAlgoritmoDeteccaoFronteiras == EnumDeteccaoFronteirasImagensColoridas.Sobel2DVetorialGonzalez)
                {
                    cbmpSaida = this.GradienteSobelRGB_DiZenzo();
                }
                else if (enumAlgoritmoDeteccaoFronteiras == EnumDeteccaoFronteirasImagensColoridas.Sobel2DVetorialSoftwareByDefault)
                {
                    bmp = ExtBitmap_ImageEdgeDetection.Sobel3x3Filter(this.Bmp, true);
                    cbmpSaida = new CBitmap(bmp);
                }
                else if (enumAlgoritmoDeteccaoFronteiras == EnumDeteccaoFronteirasImagensColoridas.Sobel2DVetorialAforgeNET)
                {
                    // AForge's SobelEdgeDetector works on 8-bit greyscale input, so the colour
                    // bitmap is first reduced with the RMY greyscale weights.
                    CBitmap cbmp = new CBitmap(Grayscale.CommonAlgorithms.RMY.Apply(this.Bmp));

                    IFilter filtro = new SobelEdgeDetector();
                    cbmpSaida = new CBitmap(filtro.Apply(cbmp.Bmp));
                }

                else if (enumAlgoritmoDeteccaoFronteiras == EnumDeteccaoFronteirasImagensColoridas.SobelComponentesRGBGonzalez)
                {
                    // The image is split into three single-channel images at indices 0, 1 and 2
                    // (R, G, B), each gets its own Sobel gradient, and the three are recombined.
                    // bSaidaMonocromatica is read only in this branch.
                    CBitmap[] avtCBitmap = this.CriaImagensComponentesRGB();

                    CBitmap cbmpGradienteR = avtCBitmap[0].GradienteSobelMono();
                    CBitmap cbmpGradienteG = avtCBitmap[1].GradienteSobelMono();
                    CBitmap cbmpGradienteB = avtCBitmap[2].GradienteSobelMono();

                    //Monta Imagem Colorida
                    cbmpSaida = ToCBitmap_RGB(bSaidaMonocromatica, cbmpGradienteR, cbmpGradienteG, cbmpGradienteB);
                }



            }
            finally { LiberaEAnula(bmp); }

            return cbmpSaida;

        }
        //-------------------------------------

        public CBitmap Laplaciano3x3_Plh(Boolean bMonoCromatica, Planilha plh)
        {
            // Turns the spreadsheet's output rows into the convolution mask and passes it on.
            double[,] mtr2dMascara = CConverteWF.ToArray2DR(plh.listaSaida);
            return Laplaciano3x3(bMonoCromatica, mtr2dMascara);
        }
        public CBitmap Laplaciano3x3(Boolean bMonoCromatica, Double[,] mtr2dMascara)
        {
            // Convolves the image with an odd-order mask in several steps. It pads the image by
            // one pixel, copies the padded pixels to a byte array and optionally converts them to
            // grey. Then it sums mask-weighted neighbours per channel, clamps each sum to 0..255,
            // writes it into a padded-size output and crops the margin off. The mask is applied
            // without flipping, so an asymmetric mask acts as a correlation.
            CBitmap cbmpEstampa = CFantomaRGB.AdicionaContorno(this, 1, 1, 1, 1);    //Acrescenta uma margem de um pixel nas 4 direções.

            //Copy pixels from a Bitmap object to an array
            System.Drawing.Imaging.BitmapData bitmapData = cbmpEstampa.Bmp.LockBits(   
                new Rectangle(0, 0, cbmpEstampa.Width, cbmpEstampa.Height),
                                                       ImageLockMode.ReadOnly,
                                                       PixelFormat.Format32bppArgb);

            // Both buffers hold Stride*Height bytes; Stride is the byte length of one row. In
            // Format32bppArgb each pixel is four bytes in B, G, R, A order. vtbSaida starts all
            // zero, so any position the loop below never visits stays transparent black.
            Byte[] vtbPixels = new byte[bitmapData.Stride * bitmapData.Height];
            Byte[] vtbSaida = new byte[bitmapData.Stride * bitmapData.Height];

            Marshal.Copy(bitmapData.Scan0, vtbPixels, 0, vtbPixels.Length);
            // Unlocked straight after the copy. All later work uses the managed array, and nothing
            // is written back to this bitmap.
            cbmpEstampa.Bmp.UnlockBits(bitmapData);
            if (bMonoCromatica)
            {
                // Stepping by 4 lands on each pixel's B byte. The weights 0.11 + 0.59 + 0.3 add up
                // to 1.0, so the grey value stays within 0..255; the byte cast drops the fraction.
                for (int jj = 0; jj < vtbPixels.Length; jj += 4)
                {
                    float xf =
                            vtbPixels[jj] * 0.11f +         //B = AZUL
                            vtbPixels[jj + 1] * 0.59f +     //G = VERDE
                            vtbPixels[jj + 2] * 0.3f;       //R = VERMELHO

                    // The grey value goes into B first and is then copied to G and R, so the
                    // convolution below sees three identical channels.
                    vtbPixels[jj] = (byte)xf;
                    vtbPixels[jj + 1] = vtbPixels[jj];
                    vtbPixels[jj + 2] = vtbPixels[jj];
                    vtbPixels[jj + 3] = 255;
                }
            }

            //Leio as linhas do bitmap estampado.

            Int32 nLc = mtr2dMascara.GetLength(1);  //Ordem da máscara T(.), ímpar, no mínimo 3x3
            // Half-width of the mask. The loops keep x and y at least this far from the padded
            // edge so every neighbour read stays inside the buffer. A 3x3 mask gives 1, which
            // matches the one-pixel margin, so every original pixel is convolved. A 5x5 mask gives
            // 2, so the outermost ring of original pixels is not visited and keeps vtbSaida's zero
            // bytes.
            int nMeioLc = (nLc - 1) / 2;            //T(.) é impar e seu centro deve coincidir com o pixel de convolução
            for (int y = nMeioLc; y < cbmpEstampa.Height - nMeioLc; y++)
            {
                for (int x = nMeioLc; x < cbmpEstampa.Width - nMeioLc; x++)
                {
                    //the output image data 
                    Double somaB = 0, somaG = 0, somaR = 0;

                    //Barrido de convolução de T(.): C = S*T, 
                    //onde:
                    //S: Imagem com margem
                    //T: Máscara
                    //C: Imagem de Saída

                    Int32 posicaoPixel = y * bitmapData.Stride + x * 4;    //Posição do Pixel de Convolução, do centro de T(.)

                    // posicaoPixel is the byte offset of the centre pixel, and each neighbour is
                    // reached by adding xx*4 across and yy*Stride down. Example: with Stride 40,
                    // centre (x=2, y=1) is at byte 48 and its upper-left neighbour at 48-4-40=4,
                    // which is pixel (1,0). The mask indices [yy+nMeioLc, xx+nMeioLc] map offsets
                    // -1..1 to 0..2.
                    for (Int32 yy = -nMeioLc; yy <= nMeioLc; yy++)
                    {
                        for (Int32 xx = -nMeioLc; xx <= nMeioLc; xx++)
                        {
                            Int32 ajuste = posicaoPixel + (xx * 4) + yy * bitmapData.Stride;

                            somaB += (Double)(vtbPixels[ajuste]) * mtr2dMascara[yy + nMeioLc, xx + nMeioLc];
                            somaG += (Double)(vtbPixels[ajuste + 1]) * mtr2dMascara[yy + nMeioLc, xx + nMeioLc];
                            somaR += (Double)(vtbPixels[ajuste + 2]) * mtr2dMascara[yy + nMeioLc, xx + nMeioLc];
                        }
                    }

                    //Satura tons
                    if (somaB > 255)
                        somaB = 255;
                    else if (somaB < 0)
                        somaB = 0;

                    // Each channel is saturated on its own, like B above, so negative responses
                    // become 0 instead of wrapping around in the Byte cast.
                    if (somaG > 255)
                        somaG = 255;
                    else if (somaG < 0)
                        somaG = 0;

                    if (somaR > 255)
                        somaR = 255;
                    else if (somaR < 0)
                        somaR = 0;


                    // Written at the same byte offset in vtbSaida. For 32 bpp formats Stride is
                    // Width*4, so this layout also matches the output bitmap locked below. Alpha
                    // is forced to 255 so every written pixel is opaque.
                    vtbSaida[posicaoPixel] = (Byte)somaB;
                    vtbSaida[posicaoPixel + 1] = (Byte)somaG;
                    vtbSaida[posicaoPixel + 2] = (Byte)somaR;
                    vtbSaida[posicaoPixel + 3] = (Byte)255;     //alpha

                }
            }


            CBitmap cbmpSaida = new CBitmap(cbmpEstampa.Size);

            // Locked write-only in the same 32bppArgb format, so the byte array can be copied in
            // unchanged.
            BitmapData saidaBitmapData = cbmpSaida.Bmp.LockBits(new Rectangle(0, 0, cbmpSaida.Width, cbmpSaida.Height),
                                          ImageLockMode.WriteOnly,
                                          PixelFormat.Format32bppArgb);

            // Copy the RGB values back to the bitmap
            Marshal.Copy(vtbSaida, 0, saidaBitmapData.Scan0, vtbSaida.Length);

            // Unlock the bits.
            cbmpSaida.Bmp.UnlockBits(saidaBitmapData);

            // Removes the one-pixel margin. The crop starts at (1,1) and has the receiver's
            // original size.
            return cbmpSaida.CortaArea(new Rectangle(new Point(1, 1), this.Size));
        }
        //-------------------------------------
        public CBitmap LaplacianoRGB(Double[,] mtr2dEntrada)
        {
            // Each channel image is filtered in monochrome mode, so Laplaciano3x3 equalises its
            // three bytes before convolving. The three filtered channels are then recombined with
            // false passed as the monochrome flag.
            CBitmap[] avtBmp = this.CriaImagensComponentesRGB();
            CBitmap cbmpLaplacianoR = avtBmp[0].Laplaciano3x3(true, mtr2dEntrada);
            CBitmap cbmpLaplacianoG = avtBmp[1].Laplaciano3x3(true, mtr2dEntrada);
            CBitmap cbmpLaplacianoB = avtBmp[2].Laplaciano3x3(true, mtr2dEntrada);

            return ToCBitmap_RGB(false, cbmpLaplacianoR, cbmpLaplacianoG, cbmpLaplacianoB);
        }
        //-------------------------------------

        public CBitmap LaplacianoHSI_Plh(Boolean bMonocromatica, Planilha plh)
        {
            // Only the component at index 2 of the HSI split is filtered. Components 0 and 1 reach
            // the recombination unchanged.
            CBitmap[] avtBmp = this.CriaImagensComponentesHSI();
            CBitmap cbmpLaplacianoI = avtBmp[2].Laplaciano3x3(bMonocromatica, CConverteWF.ToArray2DR(plh.listaSaida));

            return ToCBitmap_HSI(avtBmp[0], avtBmp[1], cbmpLaplacianoI);
        }

        //-------------------------------------
        public Boolean TemMesmasDimensoes(CBitmap cbmpEntrada2)
        {
            return Width == cbmpEntrada2.Width && Height == cbmpEntrada2.Height;
        }
        //-------------------------------------
        public static Boolean EImagemCMYK(Image imagemEntrada)
        {
            // The flag text lists ImageFlags names, so a CMYK or YCCK colour space shows up as a
            // name such as ColorSpaceCmyk. The text is built twice, once for each test, and the
            // comparison is case-sensitive.
            if (ObtemSinalizadorTipoImagem(imagemEntrada).IndexOf("Ycck") > -1 ||
                ObtemSinalizadorTipoImagem(imagemEntrada).IndexOf("Cmyk") > -1)
                return true;

            return false;
        }
        //-------------------------------------

        public Boolean EImagemBinaria()
        {
            // The image counts as binary only when ContaFreqElementosImagemMono returns exactly 2;
            // a result of 1, or of 3 or more, gives false.
            return ContaFreqElementosImagemMono() == 2;
        }
        //-------------------------------------
        public Boolean EPixelInternoOuDaFronteira(Int32 jcoluna, Int32 ilinha, Rectangle retContorno)
        {
            // Half-open test. A rectangle with X=2, Y=3, Width=4 and Height=5 accepts columns 2..5
            // and rows 3..7. The column is the first argument and the row the second.
            return (ilinha >= retContorno.Y && ilinha < retContorno.Y + retContorno.Height) &&
                   (jcoluna >= retContorno.X && jcoluna < retContorno.X + retContorno.Width);
        }
        //-------------------------------------
        public static Boolean EImagemBinaria(String strNomeCompletoArquivoBMP)
        {
            // Loads the file into a new CBitmap just to run the instance test on it.
            return new CBitmap(strNomeCompletoArquivoBMP).EImagemBinaria();
        }
        //-------------------------------------
        public static void LiberaEAnula(CBitmap cbmp1)
        {
            // Disposes only when the argument is not null. The reference is passed by value, so
            // the caller's variable still points at the disposed object afterwards.
            if (cbmp1 != null)
            {
                cbmp1.Dispose();
            }
        }
        //-------------------------------------
        public static void LiberaEAnula(CBitmap cbmp1, CBitmap cbmp2)
        {
            // Disposes both in order; either one may be null.
            LiberaEAnula(cbmp1);
            LiberaEAnula(cbmp2);

        }
        //-------------------------------------

        public static void LiberaEAnula(System.Drawing.Graphics visual)
        {
            if (visual != null)
            {
                visual.Dispose();
            }
        }
        //-------------------------------------
        public static void LiberaEAnula(Bitmap bmpEntrada)
        {
            if (bmpEntrada != null)
            {
                bmpEntrada.Dispose();
            }
        }
        //-------------------------------------

        public static void LiberaEAnula(System.Drawing.Image imagemEntrada)
        {
            if (imagemEntrada != null)
            {
                imagemEntrada.Dispose();
            }
        }
        //-------------------------------------
        public void RotateFlip(RotateFlipType tipoDeRotacao)
        {
            // Rotates the wrapped Bitmap in place, and a 90° or 270° turn swaps Bmp's width and
            // height. This method does not touch the cached Width, Height and size fields.
            Bmp.RotateFlip(tipoDeRotacao);

        }
        //-------------------------------------
        public Int32 PosicaoPixelAtual(Int32 ilinha, Int32 jcoluna)
        {
            // Row-major linear index with the row given first. Example: Width 10, row 2, column 3
            // gives 23.
            return ilinha * Width + jcoluna;
        }
        //-------------------------------------------------------
        public CBitmap Clone()
        {
            // Copies pixel by pixel through the indexer into a new CBitmap of the same size.
            CBitmap cbmpSaida = new CBitmap(Size);
            for (Int32 i = 0; i < Height; i++)
                for (Int32 j = 0; j < Width; j++)
                    cbmpSaida[j, i] = this[j, i];
            return cbmpSaida;
        }
        //-------------------------------------------------------
        public void Save(String strNomeArquivoImagem)
        {
            Bmp.Save(strNomeArquivoImagem);
        }
        //-------------------------------------------------------
        public void Save(String strNomeArquivoImagem, ImageFormat formatoImagem)
        {
            Bmp.Save(strNomeArquivoImagem, formatoImagem);
        }
        //-------------------------------------------------------
        public void Dispose()     //Desaloca memória alocada para o bmp.
        {
            // After this Bmp is null, so any later use, including a second Dispose, meets a null
            // reference.
            Bmp.Dispose();
            Bmp = null;
        }
        //-------------------------------------------------------
        public CFantomaSGI Replicas_Fclf(FormaCLF fclf)
        {
            // The replica count is the form's value at index 0. Every slice of the new CFantomaSGI
            // receives this same CBitmap through Adiciona.
            Int32 Replicas = fclf.ToInt(0);
            CFantomaSGI fClone = new CFantomaSGI(Replicas, this.Height, this.Width);
            for (int h = 0; h < fClone.Fatias; h++)
                fClone.Adiciona(h, this);

            return fClone;
        }
        //-------------------------------------------------------
        public CBitmap AjustaCortandoOuReamostrando(Size szi2dSaida)
        {
            // The CBitmap(this, size) constructor supplies an output of the requested size, and
            // this image is then pasted into it centred.
            CBitmap cbmpSaida = new CBitmap(this, szi2dSaida);

            //buscar a posição do centro da imagem de ordem maior            
            Int32 deslocamentoY = (cbmpSaida.Height - Height) / 2;
            // Each offset is half the size difference, truncated toward zero. An output 200 tall
            // with an image 80 tall gives 60. An output 50 tall gives -15, so rows 0..14 and
            // 65..79 fall outside and are dropped.
            Int32 deslocamentoX = (cbmpSaida.Width - Width) / 2;

            for (int jj = 0; jj < Height; jj++)
                for (int ii = 0; ii < Width; ii++)
                {
                    //ajustar o centro da imagem de ordem menor  a imagem de ordem maior
                    Int32 linhaDestino = jj + deslocamentoY;   //ex: linhaDestino = jj + 60
                    Int32 colunaDestino = ii + deslocamentoX;     //ex: colunaDestino = ii + 40
                    // This bounds test is what turns a smaller target size into a centred crop
                    // rather than an out-of-range write.
                    if (linhaDestino >= 0 && linhaDestino < cbmpSaida.Height
                        && colunaDestino >= 0 && colunaDestino < cbmpSaida.Width)
                        cbmpSaida[colunaDestino, linhaDestino] = this[ii, jj];
                }

            return cbmpSaida;
        }
        //-------------------------------------------------------

        public Int32[] IdsPresentes()  //Para Fantoma SGI
        {
            // Passes the pixel bytes, flattened by ToArray1DByte, to the phantom's id scan.
            return CFantomaSGI.IdsPresentes(this.ToArray1DByte());
        }
        //-------------------------------------------------------

        public static CBitmap CopiaId_Fclf(FormaCLF fclf, CBitmap cbmpOrigem, CBitmap cbmpDestino)
        {
            // The form's point holds the value to look for in X and the replacement id in Y; both
            // are cast to Byte.
            System.Windows.Point pti = fclf.ToPointWPF();

            // The output starts as a copy of the destination, so only pixels whose source byte
            // matches are changed. The loops span the destination's size, so the source must be at
            // least that large.
            CBitmap cbmpSaida = cbmpDestino.Clone();

            Byte cbValorOrigem = (Byte)(pti.X);
            Byte cbNovoId = (Byte)pti.Y;
            for (int jj = 0; jj < cbmpDestino.Height; jj++)
                for (int ii = 0; ii < cbmpDestino.Width; ii++)
                {
                    Byte cbPxOrigem = CConverteWF.ToByte(cbmpOrigem[ii, jj]);
                    if (cbPxOrigem == cbValorOrigem)
                        cbmpSaida[ii, jj] = Color.FromArgb(cbNovoId, cbNovoId, cbNovoId);
                }

            return cbmpSaida;
        }
        //-------------------------------------------------------

        public static CBitmap TapeteSierpinski_Fclf(FormaCLF fclf)
        {
            Int32 nPassos = fclf.ToInt();
            return TapeteSierpinski(nPassos);
        }
        //-------------------------------------------------------
        public static CBitmap TapeteSierpinski(Int32 nPassos)
        {
            //listaMaster vai conter as Strings que definem o traçado do tapete
            List<String> listaMaster = CMatematica.SierpinskiCarpet(nPassos);

            // Each string in listaMaster is one row of the carpet made of digit characters: '2'
            // becomes white (255) and any other digit black. The side is 3^nPassos, so 2 steps
            // give a 9x9 image and 0 steps a 1x1 image. Each row string needs at least that many
            // characters, and the list may hold at most that many rows.
            Int32 i = 0;
            Int32 digito = 0, tom;
            Int32 lado = (Int32)Math.Pow(3, nPassos);
            CBitmap cbmpSaida = new CBitmap(lado, lado);

            //Iterate through it...
            foreach (String stringMaster in listaMaster)
            {
                for (Int32 j = 0; j < lado; j++)
                {
                    // Convert.ToInt32 throws FormatException when the character is not a digit.
                    digito = Convert.ToInt32(stringMaster[j].ToString());
                    tom = (digito == 2 ? 255 : 0);
                    cbmpSaida[j, i] = Color.FromArgb(tom, tom, tom);
                }
                i += 1;
            }

            return cbmpSaida;
        }
        //-------------------------------------------------------
        public static CBitmap TapeteSierpinski(
                                              Int32 nPassos,
                                              Int32 idEstrutura,
                                              Int32 idBuraco)
        {
            //listaMaster vai conter as Strings que definem o traçado do tapete
            List<String> listaMaster = CMatematica.SierpinskiCarpet(nPassos);

            // Same traversal as the other overload, except that '2' cells take idEstrutura as
            // their grey value and all other cells take idBuraco. Both values must lie in 0..255
            // for Color.FromArgb.
            Int32 i = 0;
            Int32 digito = 0, tom;
            Int32 lado = (Int32)Math.Pow(3, nPassos);
            CBitmap cbmpSaida = new CBitmap(lado, lado);

            //Iterate through it...
            foreach (String stringMaster in listaMaster)
            {
                for (Int32 j = 0; j < lado; j++)
                {
                    digito = Convert.ToInt32(stringMaster[j].ToString());
                    tom = (digito == 2) ? idEstrutura : idBuraco;
                    cbmpSaida[j, i] = Color.FromArgb(tom, tom, tom);
                }
                i += 1;
            }

            return cbmpSaida;
        }
        //-------------------------------------------------------
        public static CBitmap ImagemDoArcoIris(
                                               FormaCLF fclf,
                                               ColecaoRadioButton crb,
                                               String strDadosSobreArcoIris)
        {
            // The data text is reduced to single spaces and split into lines.
            // RgbColor.TabelaCoresArcoIris turns those lines, using the space constant as
            // separator, into the ordered colour list.
            CListString clistaDadosSobreArcoIris =
                           CStringWF.ToListString(
                                                 CStringMistas.StrComApenasUmEspaco(strDadosSobreArcoIris),
                                                 CStringMistas.cProximaLinha);

            List<Color> listaCorBmpArcoIris = RgbColor.TabelaCoresArcoIris(
                                              clistaDadosSobreArcoIris,
                                              CStringMistas.cEspacoBranco);

            // The strip is horizontal when the selected radio button's legend equals the first
            // legend in the collection; any other choice gives a vertical strip.
            Boolean bHorizontal = crb.strLegendaRadioButton.Equals(crb.listaStrLegendasRadioButton[0]);

            System.Windows.Point pti = fclf.ToPointWPF();
            Int32 larguraImagemSaida = (Int32)pti.X;
            Int32 alturaImagemSaida = (Int32)pti.Y;
            CBitmap cbmpSaida = new CBitmap(listaCorBmpArcoIris.Count, 1);

            //Criando a imagem  
            for (Int32 yy = 0; yy < cbmpSaida.Height; yy++)
                for (Int32 xx = 0; xx < cbmpSaida.Width; xx++)
                    cbmpSaida[xx, yy] = listaCorBmpArcoIris[xx];

            // Nearest-neighbour stretch of the colour list across the output width. With 7 colours
            // and width 700 the ratio is 0.01, so x = 350 takes colour 3. Because x stays below
            // the width, nPos stays below the list count.
            Double Redimensionamento_X = (Double)cbmpSaida.Width /
                                         (Double)larguraImagemSaida;
            CBitmap cbmpSaidaRedimensionada =
                        new CBitmap(larguraImagemSaida,
                                   alturaImagemSaida);

            Int32 nPos;

            for (Int32 yy = 0; yy < cbmpSaidaRedimensionada.Height; yy++)
                for (Int32 x = 0; x < cbmpSaidaRedimensionada.Width; x++)
                {
                    nPos = (Int32)(Redimensionamento_X * x);

                    cbmpSaidaRedimensionada[x, yy] = listaCorBmpArcoIris[nPos];
                }

            // A vertical strip is rotated 270° clockwise, which swaps its width and height. The
            // colours then run from the first at the bottom to the last at the top.
            if (!bHorizontal)
                cbmpSaidaRedimensionada.RotateFlip(RotateFlipType.Rotate270FlipNone);
            return cbmpSaidaRedimensionada;
        }
        //-------------------------------------------------------
        public CBitmap ImagemMapeadaComCoresArcoIris(String strDadosSobreArcoIris)
        {
            CListString clistaDadosSobreArcoIris =
                           CStringWF.ToListString(
                                                 CStringMistas.StrComApenasUmEspaco(strDadosSobreArcoIris),
                                                 CStringMistas.cProximaLinha);

            // A table indexed directly by each pixel's byte value from ToByte, so it must hold at
            // least 256 colours.
            List<Color> listaCor256 =
                                RgbColor.Tabela256CoresArcoIris(clistaDadosSobreArcoIris,
                                                            CStringMistas.cEspacoBranco);

            CBitmap cbmpSaida = new CBitmap(this.Size);
            Byte bytePosicaoPixelAtual;
            for (int yy = 0; yy < cbmpSaida.Height; yy++)
                for (int xx = 0; xx < cbmpSaida.Width; xx++)
                {
                    bytePosicaoPixelAtual = this.ToByte(xx, yy);
                    cbmpSaida[xx, yy] = listaCor256[bytePosicaoPixelAtual];
                }

            return cbmpSaida;
        }
        //-------------------------------------------------------
        public CBitmap ImagemPseudocolorida_PlhPoint3DCollection(Planilha plh)
        {
            // The pseudo-colours are built from columns 1, 2 and 3 of the spreadsheet's output
            // rows.
            VtCores vtPseudoCores = new VtCores(CPoint3DCollection.ToCPoint3DCollection(plh.listaSaida, 1, 2, 3));
            return this.ImagemPseudocolorida(vtPseudoCores);
        }
        //-------------------------------------------------------

        public CBitmap ImagemPseudocolorida(VtCores vtPseudoCores)
        {
            CBitmap cbmpSaida = new CBitmap(this.Size);

            //Primeiro os intervalos dinâmicos da pseudocolorização.
            Point pti = this.PtiMinMax();

            // PtiMinMax's X and Y serve as the minimum and maximum pixel byte values. A uniform
            // image, where the minimum equals the maximum, returns null instead of an image.
            if (pti.X != pti.Y)
            {
                //Quantidade de cores            
                Int32 nCount = vtPseudoCores.Length;

                //Valores discretos das bordas dos intervalos [min,max] da imagem:
                Int32[] vtChaves = new Int32[nCount + 1];

                // nCount colours need nCount+1 evenly spaced bounds from min to max, computed with
                // integer division. Example: min 10, max 250 and 4 colours give 10, 70, 130, 190,
                // 250. A pixel of 100 falls in [70,130) and takes colour 1.
                for (int yy = 0; yy < vtChaves.Length; yy++)
                    vtChaves[yy] = (Int32)((((pti.Y - pti.X) * yy)) / (vtChaves.Length - 1)) + pti.X;

                Byte valorPixelAtual;

                for (int yy = 0; yy < cbmpSaida.Height; yy++)
                    for (int xx = 0; xx < cbmpSaida.Width; xx++)
                    {
                        valorPixelAtual = this.ToByte(xx, yy);
                        // Intervals are half-open, so a pixel equal to the maximum matches none of
                        // them and the check on the last w paints it with the final colour. The
                        // break stops the scan at the first match.
                        for (int w = 0; w < nCount; w++)
                        {
                            if (valorPixelAtual >= vtChaves[w] && valorPixelAtual < vtChaves[w + 1])
                            {
                                cbmpSaida[xx, yy] = vtPseudoCores[w];
                                break;
                            }
                            else//pinta com a última cor
                            {
                                if (w == nCount - 1)
                                {
                                    cbmpSaida[xx, yy] = vtPseudoCores[vtPseudoCores.Length - 1];
                                    break;
                                }
                            }
                        }
                    }
            }
            else
                return null;
            return cbmpSaida;
        }
        //-------------------------------------------------------
        public CBitmap ImagemPseudocoloridaMapa_PlhPoint3DCollection(Planilha plh)
        {
            // Colours come from columns 2, 3 and 4 of each row, and ids from column 1 of every row
            // except the last. The last row's colour is therefore the fallback for unmatched
            // pixels: 4 rows give 3 mapped ids plus one fallback colour.
            VtCores vtPseudoCores = new VtCores(CPoint3DCollection.ToCPoint3DCollection(plh.listaSaida, 2, 3, 4));

            Byte[] vtbIdsMapeamento = new Byte[vtPseudoCores.Length - 1];
            CLinhaWF clnwf;
            for (Int32 ii = 0; ii < vtbIdsMapeamento.Length; ii++)
            {
                clnwf = (CLinhaWF)plh.listaSaida[ii];
                // Convert.ToByte throws when the cell is not numeric or lies outside 0..255.
                vtbIdsMapeamento[ii] = Convert.ToByte(clnwf[1]);
            }

            return this.ImagemPseudocoloridaMapa(vtbIdsMapeamento, vtPseudoCores);
        }
        //-------------------------------------------------------
        public CBitmap ImagemPseudocoloridaMapa(Byte[] vtbIdsMapeamento, VtCores vtPseudoCores)
        {
            CBitmap cbmpSaida = new CBitmap(this.Size);

            Byte pixelAtual;

            for (int yy = 0; yy < cbmpSaida.Height; yy++)
                for (int xx = 0; xx < cbmpSaida.Width; xx++)
                {
                    pixelAtual = this.ToByte(xx, yy);

                    //Se sobrar algo, que seja pintado com a última cor do array
                    for (int w = 0; w < vtbIdsMapeamento.Length; w++)
                    {
                        // Ids are scanned in order and the first equal one wins, so a repeated id
                        // always takes its earlier colour. With an empty id array the loop body
                        // never runs, and the pixel keeps the new CBitmap's initial value.
                        if (pixelAtual == vtbIdsMapeamento[w])
                        {
                            cbmpSaida[xx, yy] = vtPseudoCores[w];
                            break;
                        }
                        else
                        {//pinta com a última cor, pois os ids do array não bateram
                            if (w == vtbIdsMapeamento.Length - 1)
                            {
                                cbmpSaida[xx, yy] = vtPseudoCores[vtPseudoCores.Length - 1];
                                break;
                            }
                        }
                    }

                }
            return cbmpSaida;
        }
        //-------------------------------------------------------

        public CBitmap ImagemPseudocolorida(
                                            Double[,] mtr2d_AFreqFasegraus,
                                            DoubleFromFourDoubles fComponenteRGB
                                            )
        {
            CBitmap cbmpSaida = new CBitmap(this.Size);

            Double delta;
            Byte pR, pG, pB;


            for (int jj = 0; jj < cbmpSaida.Height; jj++)
                for (int ii = 0; ii < cbmpSaida.Width; ii++)
                {
                    // The pixel's byte value is the colour function's first argument. Each row of
                    // the 3x3 matrix supplies the other three arguments: row 0 for R, row 1 for G
                    // and row 2 for B.
                    delta = this.ToByte(ii, jj);

                    // The delegate's double result is cast to Byte without clamping, so the
                    // function must keep its results within 0..255.
                    pR = (Byte)fComponenteRGB(delta, mtr2d_AFreqFasegraus[0, 0],
                                                     mtr2d_AFreqFasegraus[0, 1],
                                                     mtr2d_AFreqFasegraus[0, 2]);
                    pG = (Byte)fComponenteRGB(delta, mtr2d_AFreqFasegraus[1, 0],
                                                     mtr2d_AFreqFasegraus[1, 1],
                                                     mtr2d_AFreqFasegraus[1, 2]);
                    pB = (Byte)fComponenteRGB(delta, mtr2d_AFreqFasegraus[2, 0],
                                                     mtr2d_AFreqFasegraus[2, 1],
                                                     mtr2d_AFreqFasegraus[2, 2]);

                    cbmpSaida[ii, jj] = Color.FromArgb(pR, pG, pB);

                }

            return cbmpSaida;
        }
        //-------------------------------------------------------
        public static CBitmap ImagemPseudocolorida(
                                            Double[,] mtr2d_AFreqFasegraus,
                                            DoubleFromFourDoubles fdComponenteRGB,
                                            String strNomeArquivoEntradaJPG
                                            )
        {
            // Reads the file into a CBitmap and maps its pixels as the instance overload does.
            CBitmap cbmpEntrada = new CBitmap(strNomeArquivoEntradaJPG);
            return cbmpEntrada.ImagemPseudocolorida(mtr2d_AFreqFasegraus, fdComponenteRGB);
        }

        //-------------------------------------------------------

        public CBitmap ImagemPseudocolorida_ModuloSeno(Planilha plh)
        {
            // Rows 0, 1 and 2 of the spreadsheet fill the matrix rows for R, G and B, each from
            // columns 1..3; column 0 is not read. The as-cast yields null for a row that is not a
            // CLinhaWF, and indexing that null then throws.
            var linha = (plh.listaSaida[0] as CLinhaWF);
            Double x11 = CConverteMistas.ToDouble(linha[1]), x12 = CConverteMistas.ToDouble(linha[2]), x13 = CConverteMistas.ToDouble(linha[3]);
            linha = (plh.listaSaida[1] as CLinhaWF);
            Double x21 = CConverteMistas.ToDouble(linha[1]), x22 = CConverteMistas.ToDouble(linha[2]), x23 = CConverteMistas.ToDouble(linha[3]);
            linha = (plh.listaSaida[2] as CLinhaWF);
            Double x31 = CConverteMistas.ToDouble(linha[1]), x32 = CConverteMistas.ToDouble(linha[2]), x33 = CConverteMistas.ToDouble(linha[3]);

            Double[,] mtr2d_AFreqFasegraus = new double[3, 3] { { x11, x12, x13 }, { x21, x22, x23 }, { x31, x32, x33 } };
            return this.ImagemPseudocolorida(
                                             mtr2d_AFreqFasegraus,
                                             CMatematica.FuncaoModuloSeno
                                             );
        }
        //-------------------------------------------------------

        public static CBitmap ImagemMultiespectral(CBitmap cbmpR, CBitmap cbmpG, CBitmap cbmpB)
        {
            Byte pR, pG, pB;

            // Each source pixel is reduced to one byte with ToByte. G and B are read at the red
            // image's coordinates, so they must be at least as large as it.
            CBitmap cbmpSaidaMultiespectral = new CBitmap(cbmpR.Size);   //Imprimi nas mesmas dimensões da primeira fatia.

            for (int jj = 0; jj < cbmpSaidaMultiespectral.Height; jj++)
                for (int ii = 0; ii < cbmpSaidaMultiespectral.Width; ii++)
                {
                    //Saida multiespectral
                    pR = CConverteWF.ToByte(cbmpR[ii, jj]);
                    pG = CConverteWF.ToByte(cbmpG[ii, jj]);
                    pB = CConverteWF.ToByte(cbmpB[ii, jj]);

                    cbmpSaidaMultiespectral[ii, jj] = Color.FromArgb(pR, pG, pB);

                }

            return cbmpSaidaMultiespectral;
        }
        //-------------------------------------------------------

        #region Auxiliares

        private void InicializaDimensoes()
        {
            // Caches the wrapped bitmap's dimensions in fields. This has to run again whenever Bmp
            // is replaced or changes size, or the cached values go stale.
            Height = Bmp.Height;
            Width = Bmp.Width;
            size = Bmp.Size;
        }
        public Int32 DimensaoMaxima()
        {
            // Returns the larger side; for a square image both sides are equal and Width is
            // returned.
            if (Height > Width)
                return Height;

            return Width;
        }
        public Int32 DimensaoMaximaPotencia2()
        {
            // A power of two is returned as is; any other size is replaced by 2 raised to
            // CFourier.Logfourier2(n).
            Int32 n = DimensaoMaxima();
            if (!CFourier.Potencia2(n))
                n = (Int32)Math.Pow(2, CFourier.Logfourier2(n));

            return n;
        }

        public static CBitmap AbreECriaBMP(String strDlgLeg)
        {
            // strDlgLeg becomes the dialog title. Cancelling leaves the name empty, and then null
            // is returned instead of an image.
            String strNomeCompletoArquivoBMP = CBitmap.ObtemNomeCompletoArquivoBMP_Open(strDlgLeg);
            if (!CStringMistas.EStringNaoNulaENaoVazia(strNomeCompletoArquivoBMP))
                return null;
            return new CBitmap(strNomeCompletoArquivoBMP);
        }
        public static OpenFileDialog CriaOpenFileDialogBMP(EnumImageFormat enumFormatoImagem, Int32 indiceFiltro,
                                                           String strTituloDlg, Boolean bSelecaoMultiplosArquivos)
        {
            // Common setup for every CriaOpenFileDialogBMP overload. The caller owns the dialog
            // and must dispose it, as the Obtem helpers below do in their finally blocks.
            OpenFileDialog dlgOpen = new OpenFileDialog();

            String strEnumFormatoImagem = CForm.dicionarioFormatoImagem[enumFormatoImagem];
            dlgOpen.DefaultExt = "." + strEnumFormatoImagem; // Required file extension 
            dlgOpen.Filter = CForm.STRFiltroDLG_Imagem(enumFormatoImagem);
            // FilterIndex is 1-based in WinForms, so the overloads' default of 2 selects the
            // second entry of the filter string.
            dlgOpen.FilterIndex = indiceFiltro;
            // An empty title selects the default caption. The title must not be null, because
            // Equals is called on it.
            dlgOpen.Title = strTituloDlg.Equals(String.Empty) ? "Abrir Arquivo de Imagem..." : strTituloDlg;
            dlgOpen.Multiselect = bSelecaoMultiplosArquivos;
            return dlgOpen;
        }
        public static OpenFileDialog CriaOpenFileDialogBMP()
        {
            return CriaOpenFileDialogBMP(EnumImageFormat.jpg);
        }
        public static OpenFileDialog CriaOpenFileDialogBMP(EnumImageFormat enumFormatoImagem)
        {
            return CriaOpenFileDialogBMP(enumFormatoImagem, 2, String.Empty, false);
        }
        public static OpenFileDialog CriaOpenFileDialogBMP(String strTituloDlg)
        {
            return CriaOpenFileDialogBMP(EnumImageFormat.jpg, 2, strTituloDlg, false);
        }

        public static OpenFileDialog CriaOpenFileDialogBMP(EnumImageFormat enumFormatoImagem, Boolean bSelecaoMultiplosArquivos)
        {
            return CriaOpenFileDialogBMP(enumFormatoImagem, 2, String.Empty, bSelecaoMultiplosArquivos);
        }
        public static OpenFileDialog CriaOpenFileDialogBMP(EnumImageFormat enumFormatoImagem, String strTituloDlg, Boolean bSelecaoMultiplosArquivos)
        {
            return CriaOpenFileDialogBMP(enumFormatoImagem, 2, strTituloDlg, bSelecaoMultiplosArquivos);
        }
        public static OpenFileDialog CriaOpenFileDialogBMP(String strTituloDlg, Boolean bSelecaoMultiplosArquivos)
        {
            return CriaOpenFileDialogBMP(EnumImageFormat.jpg, 2, strTituloDlg, bSelecaoMultiplosArquivos);
        }
        public static SaveFileDialog CriaSaveFileDialogBMP(EnumImageFormat enumFormatoImagem, Int32 indiceFiltro, String strTituloDlg)
        {
            // Mirrors the open-dialog builder. The shorter overloads default to PNG, and the
            // default caption names the format in upper case.
            SaveFileDialog dlgSave = new SaveFileDialog();
            String strEnumFormatoImagem = CForm.dicionarioFormatoImagem[enumFormatoImagem];

            dlgSave.DefaultExt = "." + strEnumFormatoImagem; // Required file extension 
            dlgSave.Filter = CForm.STRFiltroDLG_Imagem(enumFormatoImagem);
            dlgSave.FilterIndex = indiceFiltro;
            dlgSave.Title = strTituloDlg.Equals(String.Empty) ?
                                    String.Format("Salvar Arquivo {0} Como...", strEnumFormatoImagem.ToUpper()) : strTituloDlg;
            return dlgSave;
        }
        public static SaveFileDialog CriaSaveFileDialogBMP()
        {
            return CriaSaveFileDialogBMP(EnumImageFormat.png, 2, String.Empty);
        }

        public static SaveFileDialog CriaSaveFileDialogBMP(EnumImageFormat enumFormatoImagem)
        {
            return CriaSaveFileDialogBMP(enumFormatoImagem, 2, String.Empty);
        }

        public static SaveFileDialog CriaSaveFileDialogBMP(String strTituloDlg)
        {
            return CriaSaveFileDialogBMP(EnumImageFormat.png, 2, strTituloDlg);
        }

        public static SaveFileDialog CriaSaveFileDialogBMP(EnumImageFormat enumFormatoImagem, String strTituloDlg)
        {
            return CriaSaveFileDialogBMP(enumFormatoImagem, 2, strTituloDlg);
        }
        public static String[] ObtemNomesCompletosArquivosBMP_Open(EnumImageFormat enumImageFormat, String strTituloOpen,
                                                                   out String strNomeCompletoPasta)
        {
            String[] arrayStrSaida = null;

            // Multiselect is on. FileNames is read before the finally block disposes the dialog.
            OpenFileDialog dlgOpen = CriaOpenFileDialogBMP(enumImageFormat, strTituloOpen, true);
            //Habilita abertura de vários arquivos

            try
            {
                if (dlgOpen.ShowDialog() == DialogResult.OK)
                    arrayStrSaida = dlgOpen.FileNames;
            }
            finally { CForm.LiberaEAnula(dlgOpen); }

            // The folder is taken from the first selected file. Cancelling returns null together
            // with an empty folder.
            strNomeCompletoPasta = arrayStrSaida != null && arrayStrSaida.Length > 0 ?
                                   System.IO.Path.GetDirectoryName(arrayStrSaida[0]) : String.Empty;

            return arrayStrSaida;
        }
        public static String[] ObtemNomesCompletosArquivosBMP_Open(EnumImageFormat enumImageFormat, String strTituloOpen)
        {
            String[] arrayStrSaida = null;

            OpenFileDialog dlgOpen = CriaOpenFileDialogBMP(enumImageFormat, strTituloOpen, true);
            //Habilita abertura de vários arquivos

            try
            {
                if (dlgOpen.ShowDialog() == DialogResult.OK)
                    arrayStrSaida = dlgOpen.FileNames;
            }
            finally { CForm.LiberaEAnula(dlgOpen); }

            return arrayStrSaida;
        }
        //-------------------------------------
        public static String ObtemNomeCompletoArquivoBMP_Open()
        {
            // Stays empty when the user cancels, which is how callers detect a cancelled dialog.
            String strNomeCompletoArquivoBMP = String.Empty;

            OpenFileDialog dlgOpen = CriaOpenFileDialogBMP();

            try
            {
                if (dlgOpen.ShowDialog() == DialogResult.OK)
                    strNomeCompletoArquivoBMP = dlgOpen.FileName;
            }
            finally { CForm.LiberaEAnula(dlgOpen);  }

            return strNomeCompletoArquivoBMP;
        }

        public static String ObtemNomeCompletoArquivoBMP_Open(String strTituloOpen, out String strNomeCompletoPasta)
        {
            String strNomeCompletoArquivoBMP = String.Empty;

            OpenFileDialog dlgOpen = CriaOpenFileDialogBMP(strTituloOpen);

            try
            {
                if (dlgOpen.ShowDialog() == DialogResult.OK)
                    strNomeCompletoArquivoBMP = dlgOpen.FileName;
            }
            finally { CForm.LiberaEAnula(dlgOpen);  }

            strNomeCompletoPasta = CStringMistas.EStringNaoNulaENaoVazia(strNomeCompletoArquivoBMP) ?
                                   System.IO.Path.GetDirectoryName(strNomeCompletoArquivoBMP) : String.Empty;
            return strNomeCompletoArquivoBMP;
        }

        public static String ObtemNomeCompletoArquivoBMP_Open(String strTituloOpen)
        {
            String strNomeCompletoArquivoBMP = String.Empty;
            OpenFileDialog dlgOpen = CriaOpenFileDialogBMP(strTituloOpen);

            try
            {
                if (dlgOpen.ShowDialog() == DialogResult.OK)
                    strNomeCompletoArquivoBMP = dlgOpen.FileName;
            }
            finally
            {
                CForm.LiberaEAnula(dlgOpen);
            }

            return strNomeCompletoArquivoBMP;
        }
        public static String[] ObtemNomesCompletosArquivosBMP_Open(String strTituloOpen)
        {
            String[] arrayStrSaida = null;

            OpenFileDialog dlgOpen = CriaOpenFileDialogBMP(strTituloOpen, true);
            //Habilita abertura de vários arquivos

            try
            {
                if (dlgOpen.ShowDialog() == DialogResult.OK)
                    arrayStrSaida = dlgOpen.FileNames;
            }
            finally { CForm.LiberaEAnula(dlgOpen);  }

            return arrayStrSaida;
        }
        //-------------------------------------
        public static String ObtemNomeCompletoArquivoBMP_Save(String strTituloOpen, out String strNomeCompletoPasta)
        {

            // Reuses the title-only save overload and derives the folder from the chosen path; the
            // folder is empty on cancel.
            String strNomeCompletoArquivo = ObtemNomeCompletoArquivoBMP_Save(strTituloOpen);
            strNomeCompletoPasta = CStringMistas.EStringNaoNulaENaoVazia(strNomeCompletoArquivo) ?
                                   System.IO.Path.GetDirectoryName(strNomeCompletoArquivo) : String.Empty;

            return strNomeCompletoArquivo;
        }
        public static String ObtemNomeCompletoArquivoBMP_Save(EnumImageFormat enumImageFormat)
        {
            String strNomeCompletoArquivoBMP = String.Empty;

            SaveFileDialog dlgSave = CriaSaveFileDialogBMP(enumImageFormat);

            try
            {

                if (dlgSave.ShowDialog() == DialogResult.OK)
                    strNomeCompletoArquivoBMP = dlgSave.FileName;

                // The return value is read before the finally block disposes the dialog.
                return strNomeCompletoArquivoBMP;

            }
            finally { CForm.LiberaEAnula(dlgSave);  }

        }

        public static String ObtemNomeCompletoArquivoBMP_Save()
        {
            String strNomeCompletoArquivoBMP = String.Empty;

            SaveFileDialog dlgSave = CriaSaveFileDialogBMP();

            try
            {

                if (dlgSave.ShowDialog() == DialogResult.OK)
                    strNomeCompletoArquivoBMP = dlgSave.FileName;

                return strNomeCompletoArquivoBMP;

            }
            finally { CForm.LiberaEAnula(dlgSave); }

        }
        public static String ObtemNomeCompletoArquivoBMP_Save(String strTituloSave)
        {
            String strNomeCompletoArquivoBMP = String.Empty;

            SaveFileDialog dlgSave = CriaSaveFileDialogBMP(strTituloSave);

            try
            {
                if (dlgSave.ShowDialog() == DialogResult.OK)
                    strNomeCompletoArquivoBMP = dlgSave.FileName;

                return strNomeCompletoArquivoBMP;
            }
            finally
            {
                CForm.LiberaEAnula(dlgSave);
            }

        }
        public static String ObtemNomeCompletoArquivoBMP_Save(EnumImageFormat enumImageFormat, String strTituloSave)
        {
            String strNomeCompletoArquivoBMP = String.Empty;

            SaveFileDialog dlgSave = CriaSaveFileDialogBMP(enumImageFormat, strTituloSave);

            try
            {
                if (dlgSave.ShowDialog() == DialogResult.OK)
                    strNomeCompletoArquivoBMP = dlgSave.FileName;

                return strNomeCompletoArquivoBMP;
            }
            finally{CForm.LiberaEAnula(dlgSave);}

        }
        //-------------------------------------
        public static String ObtemSinalizadorTipoImagem(Image imagemEntrada)
        {

            // Flags is an int. Parsing its text into the ImageFlags enum makes ToString list the
            // names of the set flags, separated by commas. EImagemCMYK searches this text.
            var flags = (ImageFlags)Enum.Parse(typeof(ImageFlags),
                                                        imagemEntrada.Flags.ToString());
            return flags.ToString();

        }
        //-------------------------------------

        public Rectangle ObtemRetanguloWF(Color corFundo)
        {
            // Scans for the bounding box of non-background pixels. X and Y start at Int32.MaxValue
            // and keep the smallest column and row found, while Width and Height temporarily hold
            // the largest column and row. Colours are compared with Color's != operator, which
            // also treats a named colour as different from the same ARGB value.
            Rectangle retSaida = new Rectangle(Int32.MaxValue, Int32.MaxValue, 0, 0);
            Color corPixel;

            for (int y = 0; y < this.Height; y++)
                for (int x = 0; x < this.Width; x++)
                {
                    corPixel = this[x, y];

                    if (corPixel != corFundo)
                        retSaida = new Rectangle(
                            new Point(Math.Min(retSaida.X, x), Math.Min(retSaida.Y, y)),
                            new Size(
                                    Math.Max(retSaida.Width, x),   //largura
                                    Math.Max(retSaida.Height, y)   //Altura
                                    )
                            );
                }

            // Turns the stored maxima into sizes, for example Width = maxX - minX + 1.
            // Non-background columns 3..7 and rows 2..4 give X=3, Width=5, Y=2 and Height=3. If
            // every pixel equals corFundo, X and Y stay at Int32.MaxValue and Width and Height
            // become -2147483646.
            retSaida.Width -= (retSaida.X - 1);
            retSaida.Height -= (retSaida.Y - 1);
            return retSaida;
        }

        #endregion Auxiliares

        #endregion Métodos
        //-------------------------------------
    }
}
