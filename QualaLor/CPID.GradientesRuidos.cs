/*
 * Holds static image routines for gradient magnitude, mask convolution, histogram equalization in
 * HSI, local-statistics enhancement, logical NOT, masking, quantization, resampling, rotation and
 * several noise generators. Most methods read each pixel as one gray byte through CConverte.ToByte
 * and write gray pixels into a new Bitmap. The noise methods that gather real-valued sums in a
 * double matrix hand that matrix to TransLinear to build the image. Methods share no state. They
 * connect only by calling one another: GradienteSobelRGB dispatches to GradienteSobelRGB_DiZenzo
 * or GradienteSobelMono, the Laplacian and equalization variants split an image into planes,
 * filter one or all of them and recombine, and the Rotacao overloads chain down to the
 * inverse-mapping version.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Windows.Media.Media3D;

namespace QualaLor
{
  public partial class CPID
  {
    /// <summary>
    /// Computes the largest rate of change of the RGB colour vector at each pixel, then rescales
    /// the result to 0..255. The per-channel Sobel derivatives give gxx (num1), gyy (num2) and gxy
    /// (num3). The direction θ = ½·atan(2gxy/(gxx−gyy)) is found, F(θ) =
    /// sqrt(½[(gxx+gyy)+(gxx−gyy)cos2θ+2gxy·sin2θ]) is evaluated at θ and at θ+π/2, and the larger
    /// value is kept.
    /// </summary>
    public static Bitmap GradienteSobelRGB_DiZenzo(Bitmap bmpEntrada)
    {
      // The six matrices are read in the order x,y for the first channel, then x,y for the second,
      // then x,y for the third, as the assignments below show.
      MatrixR[] mtrD = Array1D_MatrizesDerivadasParciaisSobelRGB(bmpEntrada);
      double gx1, gx2, gx3;   //Derivadas parciais - Eixo X
      double gy1, gy2, gy3;   //Derivadas parciais - Eixo Y
      double gxy;

      double num1, num2, num3;
      double den, temp1, temp2;
      double f1, f2;
      double max;

      MatrixR mtrB = new MatrixR(bmpEntrada.Height, bmpEntrada.Width);
      for (int lin = 0; lin < mtrB.GetRows(); lin++)
        for (int col = 0; col < mtrB.GetCols(); col++)
        {
          gx1 = mtrD[0][lin, col];
          gy1 = mtrD[1][lin, col];
          gx2 = mtrD[2][lin, col];
          gy2 = mtrD[3][lin, col];
          gx3 = mtrD[4][lin, col];
          gy3 = mtrD[5][lin, col];

          num1 = Math.Pow(gx1, 2) + Math.Pow(gx2, 2) + Math.Pow(gx3, 2);
          num2 = Math.Pow(gy1, 2) + Math.Pow(gy2, 2) + Math.Pow(gy3, 2);
          num3 = gx1 * gy1 + gx2 * gy2 + gx3 * gy3;

          temp1 = num1 - num2;
          temp2 = num1 + num2;

          // When gxx equals gyy the atan argument would divide by zero, so θ is set to π/4. With
          // num1 = num2 = 5, 2θ = π/2 and F = sqrt(½(10 + 2·num3)).
          den = (temp1 == 0) ? Math.PI / 4 : 0.5 * Math.Atan(2 * num3 / temp1);
          gxy = 2 * den;

          // Both angles go through AgustaAngulo_0_2Pi before use. F only uses cos and sin of 2θ,
          // so shifting an angle by whole turns leaves F unchanged.
          den = CMatematica.AgustaAngulo_0_2Pi(den);
          gxy = CMatematica.AgustaAngulo_0_2Pi(gxy);

          // The square-root argument equals the sum over channels of (gx·cosθ + gy·sinθ)², so it
          // is zero or more in exact arithmetic.
          f1 = Math.Sqrt(0.5 * (temp2 + temp1 * Math.Cos(gxy) + 2 * num3 * Math.Sin(gxy)));

          // The two extremes of F lie a quarter turn apart. Evaluating the perpendicular direction
          // and taking the maximum keeps the larger extreme whichever one the atan returned.
          den += Math.PI / 2;
          gxy = 2 * den;

          den = CMatematica.AgustaAngulo_0_2Pi(den);
          gxy = CMatematica.AgustaAngulo_0_2Pi(gxy);

          f2 = Math.Sqrt(0.5 * (temp2 + temp1 * Math.Cos(gxy) + 2 * num3 * Math.Sin(gxy)));

          max = Math.Max(f1, f2);
          mtrB[lin, col] = max;
        }

      // X and Y of the returned point are used below as the lowest and highest values of mtrB.
      System.Windows.Point pt3dMinMax = CEstatistica.Ptr2dMinMax(mtrB);

      Bitmap bmpSaida = new Bitmap(bmpEntrada.Width, bmpEntrada.Height);

      // Each point pairs an input value with an output grey: the matrix minimum goes to 0 and the
      // maximum goes to 255.
      System.Windows.Point ptrMinSai = new System.Windows.Point(pt3dMinMax.X, 0);
      System.Windows.Point ptrMaxSai = new System.Windows.Point(pt3dMinMax.Y, 255);

      int iGray;
      for (int lin = 0; lin < bmpSaida.Height; lin++)
        for (int col = 0; col < bmpSaida.Width; col++)
        {
          iGray = (int)CMatematica.InterpolacaoLinear(mtrB[lin, col],  ptrMinSai, ptrMaxSai);

          // Color.FromArgb throws outside 0..255, so the interpolated value is clamped before use.
          if (iGray > 255) iGray = 255;
          if (iGray < 0) iGray = 0;

          bmpSaida.SetPixel(col, lin, Color.FromArgb(iGray, iGray, iGray));
        }

      return bmpSaida;
    }

    /// <summary>
    /// Rescales the Sobel magnitude of a single-plane image to 0..255. A flat result with no spread
    /// between min and max cannot be stretched, so in that case each pixel's input grey is copied
    /// instead.
    /// </summary>
    public static Bitmap GradienteSobelMono(Bitmap bmpEntrada)
    {
      MatrixR mtrR = MatrizSobel2D(bmpEntrada);

      System.Windows.Point pt3dMinMax = CEstatistica.Ptr2dMinMax(mtrR);

      Bitmap bmpSaida = new Bitmap(bmpEntrada.Width, bmpEntrada.Height);

      System.Windows.Point ptrMinSai = new System.Windows.Point(pt3dMinMax.X, 0);
      System.Windows.Point ptrMaxSai = new System.Windows.Point(pt3dMinMax.Y, 255);

      int iGray;
      for (int i = 0; i < bmpSaida.Height; i++)
        for (int j = 0; j < bmpSaida.Width; j++)
        {
          // The min==max test depends only on the whole matrix, so it gives the same answer for
          // every pixel.
          if (!(pt3dMinMax.Y == pt3dMinMax.X)) iGray = (int)CMatematica.InterpolacaoLinear(mtrR[i, j], ptrMinSai, ptrMaxSai);
          else iGray = CConverte.ToByte(bmpEntrada.GetPixel(j, i));
          bmpSaida.SetPixel(j, i, Color.FromArgb(iGray, iGray, iGray));
        }

      return bmpSaida;
    }

    /// <summary>
    /// Selects a colour edge detector by enum value. Any value outside the four handled cases
    /// returns null. bSaidaMonocromatica is consulted only by the per-component case.
    /// </summary>
    public static Bitmap GradienteSobelRGB(EnumDeteccaoFronteirasImagensColoridas enumAlgoritmoDeteccaoFronteiras, bool bSaidaMonocromatica, Bitmap bmpEntrada)
    {
      Bitmap bmpSaida = null;
      if (enumAlgoritmoDeteccaoFronteiras == EnumDeteccaoFronteirasImagensColoridas.Sobel2DVetorialGonzalez)
      {
        bmpSaida = GradienteSobelRGB_DiZenzo(bmpEntrada);
      }
      else if (enumAlgoritmoDeteccaoFronteiras == EnumDeteccaoFronteirasImagensColoridas.Sobel2DVetorialSoftwareByDefault)
      {
        bmpSaida = ExtBitmap_ImageEdgeDetection.Sobel3x3Filter(bmpEntrada, true);
      }
      else if (enumAlgoritmoDeteccaoFronteiras == EnumDeteccaoFronteirasImagensColoridas.Sobel2DVetorialAforgeNET)
      {
        // The image is reduced to grey with the RMY weights before AForge's SobelEdgeDetector is
        // applied to that grey image.
        Bitmap bmpTemporario = AForge.Imaging.Filters.Grayscale.CommonAlgorithms.RMY.Apply(bmpEntrada);
        AForge.Imaging.Filters.IFilter filter = new AForge.Imaging.Filters.SobelEdgeDetector();
        bmpSaida = filter.Apply(bmpTemporario);
      }
      else if (enumAlgoritmoDeteccaoFronteiras == EnumDeteccaoFronteirasImagensColoridas.SobelComponentesRGBGonzalez)
      {
        // Each RGB plane gets its own Sobel magnitude, rescaled independently, and the three are
        // then recombined.
        Bitmap[] bmpVet = CriaImagensComponentesRGB(bmpEntrada);

        Bitmap bmpR = GradienteSobelMono(bmpVet[0]);
        Bitmap bmpG = GradienteSobelMono(bmpVet[1]);
        Bitmap bmpB = GradienteSobelMono(bmpVet[2]);

        bmpSaida = ToBitmap_RGB(bSaidaMonocromatica, bmpR, bmpG, bmpB);
      }

      return bmpSaida;
    }

    /// <summary>
    /// Turns the sheet's output list into the mask array and forwards to Laplaciano3x3.
    /// </summary>
    public static Bitmap Laplaciano3x3_PlhArray2DR(bool bMonoCromatica, Planilha plh, Bitmap bmpEntrada)
    {
      return Laplaciano3x3(bMonoCromatica, CConverte.ToArray2DR(plh.listaSaida), bmpEntrada);
    }
    /// <summary>
    /// Convolves the image with an arbitrary square mask, working directly on the 32bpp byte
    /// buffer. It pads one pixel on each side, optionally converts to grey, sums mask·neighbour per
    /// B, G and R channel, clamps each sum to 0..255, and crops the padding off again.
    /// </summary>
    public static Bitmap Laplaciano3x3(bool bMonoCromatica, double[,] mtr2dMascara, Bitmap bmpEntrada)
    {
      // One pixel of padding equals the half-width of a 3x3 mask, so the edge pixels of the
      // original image also get a full neighbourhood.
      Bitmap bmpTemporaria = CFantomaRGB.AdicionaContorno(bmpEntrada, 1, 1, 1, 1);
      BitmapData bmpDatOriginal = bmpTemporaria.LockBits(new Rectangle(0, 0, bmpTemporaria.Width, bmpTemporaria.Height), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);

      // bResultado starts zeroed, and only interior pixels are written. The untouched padding
      // bytes are removed by the crop at the end.
      byte[] bOriginal = new byte[bmpDatOriginal.Stride * bmpDatOriginal.Height];
      byte[] bResultado = new byte[bmpDatOriginal.Stride * bmpDatOriginal.Height];

      // The bytes are copied out before the bitmap is unlocked. The Stride kept in bmpDatOriginal
      // is still read afterwards to address rows.
      Marshal.Copy(bmpDatOriginal.Scan0, bOriginal, 0, bOriginal.Length);
      bmpTemporaria.UnlockBits(bmpDatOriginal);

      float a;
      if(bMonoCromatica)
      {
        a = 0;
        // Bytes sit in B,G,R,A order, so i steps one pixel at a time. For B=0, G=100, R=200 the
        // grey is 0 + 59 + 60 = 119, and that value is written to all three colour bytes.
        for (int i = 0; i < bOriginal.Length; i += 4)
        {
          // fórmula de conversão RGB para Níveis de Cinza
          a = bOriginal[i] * 0.11f;
          a += bOriginal[i + 1] * 0.59f;
          a += bOriginal[i + 2] * 0.3f;

          // 32-bit:	 B7B6B5B4B3B2B1B0 G7G6G5B4G3G2G1G0 R7R6R5R4R3R2R1R0 A7A6A5A4A3A2A1A0
          bOriginal[i] = (byte)a;	 //B
          bOriginal[i + 1] = bOriginal[i];   //G
          bOriginal[i + 2] = bOriginal[i];   //R
          bOriginal[i + 3] = (byte)255; //A
      }
      }

      double v0 = 0;
      double v1 = 0;
      double v2 = 0;
      // The half-width comes from the column count only and is reused for rows, so mask indices
      // run from 0 to 2·iComprimento in both dimensions. A 3x3 mask gives iComprimento = 1.
      int iComprimentor = mtr2dMascara.GetLength(1);
      int iComprimentoc = mtr2dMascara.GetLength(0);

      int iComprimento = (iComprimentor - 1) / 2;
      int kk = 0;
      int ll = 0;

      for (int j = iComprimento; j < bmpTemporaria.Height - iComprimento; j++)
        for (int i = iComprimento; i < bmpTemporaria.Width - iComprimento; i++)
        {
          v0 = 0; v1 = 0; v2 = 0;

          // Byte offset of pixel (column i, row j): row j times Stride plus 4 bytes per column.
          ll = j * bmpDatOriginal.Stride + i * 4;
          for (int r = -iComprimento; r <= iComprimento; r++)
            for (int s = -iComprimento; s <= iComprimento; s++)
            {
              // r moves by rows and indexes the mask's first dimension, while s moves by columns.
              // The mask is applied as is, without flipping.
              kk = ll + s * 4 + r * bmpDatOriginal.Stride;
              v0 += bOriginal[kk + 0] * mtr2dMascara[(r + iComprimento),(s + iComprimento)];
              v1 += bOriginal[kk + 1] * mtr2dMascara[(r + iComprimento),(s + iComprimento)];
              v2 += bOriginal[kk + 2] * mtr2dMascara[(r + iComprimento),(s + iComprimento)];
            }

          // Negative sums become 0. With centre weight 4, four neighbours at −1 and a flat region
          // of 100, the sum is 400 − 400 = 0.
          if (v0 > 255) v0 = 255; else if (v0 < 0) v0 = 0;
          if (v1 > 255) v1 = 255; else if (v1 < 0) v1 = 0;
          if (v2 > 255) v2 = 255; else if (v2 < 0) v2 = 0;
          bResultado[ll + 0] = (byte)v0;
          bResultado[ll + 1] = (byte)v1;
          bResultado[ll + 2] = (byte)v2;
          bResultado[ll + 3] = (byte)255;


        }

      // Bitmap(int,int) is 32bppArgb with the same width as the padded source, so its stride
      // matches and the buffer copies across directly.
      Bitmap bmpSaida = new Bitmap(bmpTemporaria.Width, bmpTemporaria.Height);
      BitmapData bmpDatSaida = bmpSaida.LockBits(new Rectangle(0, 0, bmpSaida.Width, bmpSaida.Height), ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
      Marshal.Copy(bResultado, 0, bmpDatSaida.Scan0, bResultado.Length);
      bmpSaida.UnlockBits(bmpDatSaida);

      // The rectangle starting at (1,1) with the input's size removes exactly the one-pixel
      // padding.
      Rectangle rctDestino = new Rectangle(new Point(1, 1), bmpEntrada.Size);
      Bitmap bmpDestino = CortaArea(rctDestino, bmpSaida);

      return bmpDestino;
    }

    /// <summary>
    /// Fills a 3x3x3 array from 9 rows of 3 numbers each. The inner n++ advances one row per [i,j]
    /// cell in row-major order: row 0 goes to [0,0], row 1 to [0,1], and so on up to row 8 at
    /// [2,2]. That leaves n at 9, and the outer n++ makes it 10, so the outer body runs once. Each
    /// row must have a non-empty Nome1 and exactly three STRS entries, otherwise an exception is
    /// thrown.
    /// </summary>
    public static double[,,] ConverteArrayList3x9_Array3D_3x3x3(System.Collections.ArrayList listaEntrada)
    {
      if (listaEntrada.Count != 9) throw new Exception("Deve haver apenas 9 linhas na planilha!");

      double[,,] mtr3d = new double[3, 3, 3];
      CLinhaWF ptrClinha;
      for (int n = 0; n < listaEntrada.Count; n ++)
        for (int i = 0; i < mtr3d.GetLength(0); i++)
          for (int j = 0; j < mtr3d.GetLength(1); j++)
          {
            ptrClinha = listaEntrada[n] as CLinhaWF;
            if (string.IsNullOrEmpty(ptrClinha.Nome1) || ptrClinha.STRS.Length != 3) throw new Exception("Deve haver apenas 3 colunas com dados numéricos na planilha!");
            for (int k = 0; k < mtr3d.GetLength(2); k++)
              mtr3d[i, j, k] = Convert.ToDouble(ptrClinha[k]);
            n++;
          }

      return mtr3d;
    }

    /// <summary>
    /// Applies the mask to each RGB plane separately, with grey conversion turned on, and then
    /// recombines the three results.
    /// </summary>
    public static Bitmap LaplacianoRGB(double[,] mtr2dEntrada,  Bitmap bmpEntrada)
    {
      Bitmap[] bmpVetEntrada = CriaImagensComponentesRGB(bmpEntrada);

      Bitmap bmpR = Laplaciano3x3(true, mtr2dEntrada, bmpVetEntrada[0]);
      Bitmap bmpG = Laplaciano3x3(true, mtr2dEntrada, bmpVetEntrada[1]);
      Bitmap bmpB = Laplaciano3x3(true, mtr2dEntrada, bmpVetEntrada[2]);

      return ToBitmap_RGB(false, bmpR, bmpG, bmpB);
    }
    /// <summary>
    /// Only the intensity plane (index 2) is filtered. Hue and saturation pass through to
    /// ToBitmap_HSI unchanged.
    /// </summary>
    public static Bitmap LaplacianoHSI_PlhArray2DR(bool bMonocromatica, Planilha plh, Bitmap bmpEntrada)
    {
      Bitmap[] bmpVetEntrada = CriaImagensComponentesHSI(bmpEntrada);
      Bitmap bmpImagemI = Laplaciano3x3(bMonocromatica, CConverte.ToArray2DR(plh.listaSaida), bmpVetEntrada[2]);
      Bitmap bmpSaida = ToBitmap_HSI(bmpVetEntrada[0], bmpVetEntrada[1], bmpImagemI);

      return bmpSaida;
    }

    /// <summary>
    /// Maps each grey level through the accumulated table from ContaAcumCT. The point whose X
    /// equals the grey supplies Y, and Y·255 becomes the output, so Y is expected to be in 0..1.
    /// Convert.ToInt32 rounds half to even, so Y = 0.5 gives 127.5, which becomes 128.
    /// </summary>
    public static Bitmap EqualizacaoHistograma(Bitmap bmpEntrada)
    {
      System.Windows.Media.PointCollection ptrCorrecao = CEstatistica.ContaAcumCT(bmpEntrada);
      Bitmap bmpSaida = ToBitmap(bmpEntrada.Size);

      int iGray;
      int iRepita = 0;
      for (int lin = 0; lin < bmpSaida.Height; lin++)
        for (int col = 0; col < bmpSaida.Width; col++)
        {
          iGray = CConverte.ToByte(bmpEntrada.GetPixel(col, lin));
          // Linear search per pixel. If no X matches, iRepita keeps its value from the previous
          // pixel, starting at 0.
          for (int i = 0; i < ptrCorrecao.Count; i++)
            if (iGray == (int)ptrCorrecao[i].X)
            {
              iRepita = System.Convert.ToInt32(ptrCorrecao[i].Y * 255);
              break;
            }

          bmpSaida.SetPixel(col, lin, Color.FromArgb(iRepita, iRepita, iRepita));
        }
      return bmpSaida;
    }
    /// <summary>
    /// Loads the chosen file and equalizes its intensity, saving the result next to the original
    /// with the suffix _EqualizacaoHistograma_I and the same extension. It then applies the sheet's
    /// saturation transform to that already-equalized image and saves it with _S. The second step
    /// depends on the first step's output. The form caption is updated before each step to show
    /// progress.
    /// </summary>
    public static void EqualizacaoHistogramaIntensidadeSaturacao_PlhMt2(Form forma, Planilha plh, OpenFileDialog dlgOpenBMP)
    {
      string strExtensao = Path.GetExtension(dlgOpenBMP.FileName);
      string strNome = CString.StrSubtracao(dlgOpenBMP.FileName, strExtensao);
      Bitmap bmpEntrada = ToBitmapEntrada(forma, dlgOpenBMP);
      forma.Text = "Criando e Salvando a Imagem da Equalização de Intensidade...";
      Bitmap bmpSaidaI = EqualizacaoHistogramaIntensidade(bmpEntrada);
      bmpSaidaI.Save(string.Format("{0}_EqualizacaoHistograma_I{1}", strNome, strExtensao));
      forma.Text = "Criando e Salvando a Imagem da Equalização de Intensidade + Saturação...";
      double[,] mtrS = CConverte.ToArray2DR(plh.listaSaida);
      Bitmap bmpSaidaIS = EqualizacaoHistogramaSaturacao(mtrS, bmpSaidaI);
      bmpSaidaIS.Save(string.Format("{0}_EqualizacaoHistograma_S{1}", strNome, strExtensao));
    }
    /// <summary>
    /// Transforms only the saturation plane (index 1) with Trans3FLinear and the given matrix. Hue
    /// and intensity are kept.
    /// </summary>
    public static Bitmap EqualizacaoHistogramaSaturacao(double[,] mtr2dSaturacao, Bitmap bmpEntrada)
    {
      //converto para HSI
      Bitmap[] bmpVetHSI = CriaImagensComponentesHSI(bmpEntrada);
      Bitmap bmpImagemS = Trans3FLinear(mtr2dSaturacao, bmpVetHSI[1]);

      return ToBitmap_HSI(bmpVetHSI[0], bmpImagemS, bmpVetHSI[2]);
    }
    /// <summary>
    /// Equalizes only the intensity plane and rebuilds the colour image with the original hue and
    /// saturation.
    /// </summary>
    public static Bitmap EqualizacaoHistogramaIntensidade(Bitmap bmpEntrada)
    {
      Bitmap[] bmpVetEntrada = CriaImagensComponentesHSI(bmpEntrada);
      Bitmap bmpImagemEqualizada = EqualizacaoHistograma(bmpVetEntrada[2]);

      return ToBitmap_HSI(bmpVetEntrada[0], bmpVetEntrada[1], bmpImagemEqualizada);
    }

    /// <summary>
    /// Local-statistics enhancement. A pixel is multiplied by E (capped at 255) only where its
    /// window's mean is at most k0·global mean and the window's standard deviation lies between k1
    /// and k2 times the global one. Otherwise the grey is copied. Comparisons are made on truncated
    /// integers.
    /// </summary>
    public static Bitmap EstatisticaHistograma(SizeF sizeViz, double E, Point3D ptr3dk, Bitmap bmpEntrada)
    {
      double MedGrlM = CEstatistica.Media(bmpEntrada);
      double DesGrlM = CEstatistica.DesvioPadraoMedida(bmpEntrada);
      double k0 = ptr3dk.X;
      double k1 = ptr3dk.Y;
      double k2 = ptr3dk.Z;

      Bitmap bmpSaida = new Bitmap(bmpEntrada.Width, bmpEntrada.Height);
      int iGray;
      int iTop;
      int iBot;
      int iLef;
      int iRig;
      int iMedL;
      int iDesL;


      for (int lin = 0; lin < bmpSaida.Height; lin++)
        for (int col = 0; col < bmpSaida.Width; col++)
        {
          // Window bounds are truncated and then clamped to the image. For a height of 3 at row 0,
          // (int)−1.5 = −1 is clamped to 0 and iBot = 1. At row 5 the bounds are 3..6, which is
          // four rows.
          iTop = (int)(lin - sizeViz.Height / 2.0F);
          if (iTop < 0) iTop = 0;
          iBot = (int)(lin + sizeViz.Height / 2.0F);
          if (iBot > bmpSaida.Height - 1) iBot = bmpSaida.Height - 1;
          iLef = (int)(col - sizeViz.Width / 2.0F);
          if (iLef < 0) iLef = 0;
          iRig = (int)(col + sizeViz.Width / 2.0F);
          if (iRig > bmpSaida.Width - 1) iRig = bmpSaida.Width - 1;

          // A new grey bitmap of the clipped window is built for each pixel, and the statistics
          // are computed on it.
          Bitmap bmpVizinhanca = new Bitmap(iRig - iLef + 1, iBot - iTop + 1);
          for (int i = iTop; i <= iBot; i++)
            for (int j = iLef; j <= iRig; j++)
            {
              iGray = CConverte.ToByte(bmpEntrada.GetPixel(j, i));
              bmpVizinhanca.SetPixel(j - iLef, i - iTop, Color.FromArgb(iGray, iGray, iGray));
            }
          iMedL = (int)(CEstatistica.Media(bmpVizinhanca));
          iDesL = (int)(CEstatistica.DesvioPadraoMedida(bmpVizinhanca));



          iGray = CConverte.ToByte(bmpEntrada.GetPixel(col, lin));
          int jj = iGray;
          if (iMedL <= (int)(k0 * MedGrlM) &&
            iDesL >= (int)(k1 * DesGrlM) && iDesL <= (int)(k2 * DesGrlM))
          {

            jj = (int)(E * iGray);
            if (jj > 255) jj = 255;

          }
          bmpSaida.SetPixel(col, lin, Color.FromArgb(jj, jj, jj));
        }
      return bmpSaida;
    }

    /// <summary>
    /// Complements the grey byte bitwise, so 200 becomes 55 and 0 becomes 255.
    /// </summary>
    public static Bitmap OperacaoLogicaNOT(Bitmap bmpEntrada)
    {
      Bitmap bmpSaida = ToBitmap(bmpEntrada.Size);

      byte b;
      byte bResultado;

      for (int lin = 0; lin < bmpSaida.Height; lin++)
        for (int col = 0; col < bmpSaida.Width; col++)
        {
          b = CConverte.ToByte(bmpEntrada.GetPixel(col, lin));
          bResultado = (byte)(~b);
          bmpSaida.SetPixel(col, lin, Color.FromArgb(bResultado, bResultado, bResultado));
        }

      return bmpSaida;
    }
    /// <summary>
    /// Paints pixels inside CFantoma.RetanguloMaximo's rectangle with the grey (byte)valor,
    /// truncated so that 127.9 gives 127, and paints the rest black. The right and bottom edges of
    /// the rectangle are exclusive.
    /// </summary>
    public static Bitmap Mascara2D(double valor, Bitmap bmp)
    {
      byte bByte = (byte)valor;
      Bitmap bmpMascara = new Bitmap(bmp.Width, bmp.Height);
      Rectangle rctMax = CFantoma.RetanguloMaximo(bmp);

      for (int i = 0; i < bmpMascara.Height; i++)
        for (int j = 0; j < bmpMascara.Width; j++)
        {
          if ((j >= rctMax.X) && (j < (rctMax.X + rctMax.Width)) && (i >= rctMax.Y) && (i < (rctMax.Y + rctMax.Height)))
            bmpMascara.SetPixel(j, i, Color.FromArgb(bByte, bByte, bByte));
          else bmpMascara.SetPixel(j, i, Color.FromArgb(0, 0, 0));
        }

      return bmpMascara;
    }
    /// <summary>
    /// Row-major linear index: with width 10, row 2, column 3 gives 2·10 + 3 = 23.
    /// </summary>
    public static int IndiceBMP(int linha, int coluna, Bitmap bmp)
    {
      return linha * (bmp.Width) + coluna;
    }

    /// <summary>
    /// Quantizes to Num1 levels. Num1+1 boundaries are interpolated from index 0..Num1 onto the
    /// image's min..max, and each pixel is placed in its half-open interval. The first interval
    /// maps to its lower boundary, the last to its upper boundary, and the middle intervals to
    /// their midpoint. With boundaries 0,63,127,191,255, a pixel of 100 falls in [63,127) and
    /// becomes 95.
    /// </summary>
    public static Bitmap Quantizacao_FclfR(FormaCLF fclf, Bitmap bmpEntrada)
    {
      int Num1 = (int)(fclf.ToDouble());

      System.Windows.Point ptrMinMax = CEstatistica.Ptr2dMinMax(bmpEntrada);
      System.Windows.Point ptrMinG = new System.Windows.Point(0, ptrMinMax.X);
      System.Windows.Point ptrMaxG = new System.Windows.Point(Num1, ptrMinMax.Y);
      byte[] vetorQuant = new byte[Num1 + 1];
      for (int i = 0; i <= Num1; i++) vetorQuant[i] = (byte)CMatematica.InterpolacaoLinear(i, ptrMinG, ptrMaxG);


      Bitmap bmp_SAIDA = new Bitmap(bmpEntrada.Width, bmpEntrada.Height);
      int ii, iOriGray;
      int intGray = 0;
      iOriGray = 0;

      ptrMaxG = new System.Windows.Point(255, ptrMinMax.Y);
      for (int r = 0; r < bmp_SAIDA.Height; r++)
        for (int s = 0; s < bmp_SAIDA.Width; s++)
        {
          iOriGray = CConverte.ToByte(bmpEntrada.GetPixel(s, r));

          // The pixel already lies on the image's min..max scale, so it is compared with the
          // boundaries directly.
          ii = iOriGray;

          for (int i = 0; i < Num1; i++)
          {
            if (ii >= vetorQuant[i] && ii < vetorQuant[i + 1])
            {
              if (i != 0 && i < Num1 - 1) intGray = (vetorQuant[i] + vetorQuant[i + 1]) / 2;
              else if (i == 0) intGray = vetorQuant[i];
              else intGray = vetorQuant[i + 1];
              break;
            }
            // The half-open intervals never contain the top boundary, so a pixel exactly equal to
            // it is assigned here.
            if (ii == vetorQuant[vetorQuant.Length - 1]) intGray = vetorQuant[vetorQuant.Length - 1];
          }


          bmp_SAIDA.SetPixel(s, r, Color.FromArgb(intGray, intGray, intGray));
        }

      return bmp_SAIDA;
    }

    /// <summary>
    /// Nearest-neighbour resize: output coordinates are divided by the size ratios and truncated.
    /// Scaling width 100 to 200 gives a ratio of 2, so column 151 reads input column 75.
    /// </summary>
    public static Bitmap ReamostragemXY(Size sizeSaida, Bitmap bmpEntrada)
    {
      Bitmap bmpSaida = new Bitmap(sizeSaida.Width, sizeSaida.Height);

      double dXrazao = 1.0 * bmpSaida.Height / bmpEntrada.Height;
      double dYrazao = 1.0 * bmpSaida.Width / bmpEntrada.Width;

      for (int i = 0; i < bmpSaida.Height; i++)
        for (int j = 0; j < bmpSaida.Width; j++)
          bmpSaida.SetPixel(j, i, bmpEntrada.GetPixel((int)(j / dYrazao), (int)(i / dXrazao)));

      return bmpSaida;
    }


    /// <summary>
    /// Resizes while keeping the aspect ratio. The form value fixes one side and the other side
    /// follows by the same ratio: 400x300 with X = 200 gives ratio 0.5, so Y = 150. Any other enum
    /// value returns null.
    /// </summary>
    public static Bitmap ReamostragemXY_FclfR(EnumTipoReamostragem enumReamostragem, FormaCLF fclf, Bitmap bmpEntrada)
    {
      double dReamostragem = fclf.ToDouble();

      int iX, iY;
      float fRazao;
      if (enumReamostragem == EnumTipoReamostragem.XYSemDeformacaoX)
      {
        iX = (int)dReamostragem;
        fRazao = (float)iX / (float)bmpEntrada.Width;
        iY = (int)(fRazao * (float)bmpEntrada.Height);
      }
      else if (enumReamostragem == EnumTipoReamostragem.XYSemDeformacaoY)
      {
        iY = (int)dReamostragem;
        fRazao = (float)iY / (float)bmpEntrada.Height;
        iX = (int)(fRazao * (float)bmpEntrada.Width);
      }
      else
        return null;

      return new Bitmap(bmpEntrada, iX, iY);
    }

    /// <summary>
    /// Rotates by theta degrees using inverse mapping. Every offset within the input's
    /// half-diagonal around the output centre is rotated back into the input, and the pixel is
    /// copied only when both positions lie inside their bitmaps. The background takes the colour of
    /// the input's top-left pixel.
    /// </summary>
    public static Bitmap Rotacao(double theta, Size sizeiSaida, Bitmap bmpEntrada)
    {
      Bitmap bmpSaida = ToBitmap(bmpEntrada.GetPixel(0, 0), sizeiSaida);
      Point pOrigem = new Point(bmpEntrada.Width / 2, bmpEntrada.Height / 2);
      Point pResultado = new Point(bmpSaida.Width / 2, bmpSaida.Height / 2);
      Point pEntrada = new Point(0, 0);
      Point pSaida = (Point)bmpEntrada.Size;

      double DanguloRadianos = theta * (Math.PI / 180.0);
      // The halved sides use integer division. For 100x50 this gives sqrt(50² + 25²) + 0.5 ≈ 56.4,
      // so the loops run from −56 to 55.
      double DRaioMaximo = (Math.Sqrt((Math.Pow((pSaida.X - pEntrada.X) / 2, 2d) + Math.Pow((pSaida.Y - pEntrada.Y) / 2, 2d))) + 0.5);
      double Dcos = Math.Cos(DanguloRadianos);
      double Dsin = Math.Sin(DanguloRadianos);


      for (int i = (int)(-DRaioMaximo); i < (int)DRaioMaximo; i++)
        for (int j = (int)(-DRaioMaximo); j < (int)DRaioMaximo; j++)
        {
          // Rotates the offset (j,i) by the angle and adds the input centre: x = j·cos − i·sin and
          // y = j·sin + i·cos.
          int y = (int)((j) * Dsin + (i) * Dcos) + pOrigem.Y;
          int x = (int)((j) * Dcos - (i) * Dsin) + pOrigem.X;


          int i1 = i + pResultado.Y;
          int j1 = j + pResultado.X;
          if ((y >= pEntrada.Y && y < pSaida.Y && x >= pEntrada.X && x < pSaida.X) &&
             (i1 >= 0 && i1 < bmpSaida.Height && j1 >= 0 && j1 < bmpSaida.Width))
          {
            bmpSaida.SetPixel(j1, i1, bmpEntrada.GetPixel(x, y));
          }
        }

      return bmpSaida;
    }

    /// <summary>
    /// Copies the Image into a Bitmap and uses the Bitmap overload.
    /// </summary>
    public static System.Drawing.Image RotateImage(double rotationAngle, System.Drawing.Image imagemEntrada)
    {
      Bitmap bmp = new Bitmap(imagemEntrada);
      return RotateImage(rotationAngle, bmp);
    }
    /// <summary>
    /// Rotates with GDI+. The image is first centred in a square whose side is its rounded diagonal
    /// (300x400 gives 500) so the turned content fits, and that square is pre-filled with the
    /// top-left pixel's colour. Translating to the centre, rotating and translating back makes the
    /// rotation pivot on the centre. Swapping that order would pivot on the corner.
    /// </summary>
    public static Bitmap RotateImage(double rotationAngle, Bitmap bmpEntrada)
    {
      int DRaioMaximo = (int)(Math.Sqrt((Math.Pow(bmpEntrada.Width, 2d) + Math.Pow(bmpEntrada.Height, 2d))) + 0.5);
      Color color = bmpEntrada.GetPixel(0, 0);
      Bitmap bmpTemp = Centraliza(color, new Size(DRaioMaximo, DRaioMaximo), bmpEntrada);

      Bitmap bmpSaida = ToBitmap(color, bmpTemp.Size);
      Graphics g = Graphics.FromImage(bmpSaida);
      g.TranslateTransform(bmpSaida.Width / 2.0F, bmpSaida.Height / 2.0F);
      g.RotateTransform((float)rotationAngle);
      g.TranslateTransform(-(float)bmpSaida.Width / 2.0F, -(float)bmpSaida.Height / 2.0F);
      g.InterpolationMode = InterpolationMode.HighQualityBicubic;
      g.DrawImage(bmpTemp, new Point(0, 0));
      g.Dispose();

      Bitmap bmpResult = Centraliza(bmpSaida);
      return bmpResult;
    }


    /// <summary>
    /// Uses a square output whose side is the larger input dimension. Content farther than half
    /// that side from the centre falls outside the output.
    /// </summary>
    public static Bitmap Rotacao(double theta, Bitmap bmpEntrada)
    {
      int dimMax = (bmpEntrada.Width > bmpEntrada.Height) ? bmpEntrada.Width : bmpEntrada.Height;
      return Rotacao(theta, new Size(dimMax, dimMax), bmpEntrada);
    }
    /// <summary>
    /// The angle read from the form is in degrees.
    /// </summary>
    public static Bitmap Rotacao_FcR(FormaCLF fclf, Bitmap bmpEntrada)
    {
      double Dangulo = fclf.ToDouble();

      return Rotacao(Dangulo, bmpEntrada);
    }


    /// <summary>
    /// Adds Erlang noise built as a sum of exponential draws. Width and Height read from the form
    /// give dK = W/H² and a count of (int)(W²/H²). With 20 and 10 that is dK = 0.2 and four draws
    /// per pixel. A double.MinValue result from ranexp aborts the method with null.
    /// </summary>
    public static Bitmap RuidoErlang_FclfSzf(FormaCLF fclf, Bitmap bmpEntrada)
    {
      SizeF sizeMedia = CConverte.ToSizeF(fclf, 1, 2);

      byte b;
      double iSoma;
      double dValor;

      double[,] mtrRGB = new double[bmpEntrada.Height, bmpEntrada.Width];

      double dK = sizeMedia.Width / Math.Pow(sizeMedia.Height, 2);
      double dSomaDeK = dK * sizeMedia.Width;
      for (int lin = 0; lin < bmpEntrada.Height; lin++)
        for (int col = 0; col < bmpEntrada.Width; col++)
        {
          iSoma = 0;
          for (int i = 0; i < (int)dSomaDeK; i++)
          {
            if ((dValor = BibliotecaGlobalCGNA.CGNA.ranexp(dK)) != double.MinValue) iSoma += dValor;
            else return null;
          }

          b = CConverte.ToByte(bmpEntrada.GetPixel(col, lin));
          mtrRGB[lin, col] = (b + iSoma);
        }

      return TransLinear(mtrRGB);
    }
    /// <summary>
    /// Adds one exponential draw per pixel with parameter 1/mean, so a mean of 10 gives 0.1. A
    /// double.MinValue draw returns null.
    /// </summary>
    public static Bitmap RuidoExponencial_FclfR(FormaCLF fclf, Bitmap bmpEntrada)
    {
      double dMedia = fclf.ToDouble();

      byte b;
      double dValor;
      double[,] mtrRGB = new double[bmpEntrada.Height, bmpEntrada.Width];

      double dK = 1.0 / dMedia;
      for (int lin = 0; lin < bmpEntrada.Height; lin++)
        for (int col = 0; col < bmpEntrada.Width; col++)
        {
          if ((dValor = BibliotecaGlobalCGNA.CGNA.ranexp(dK)) != double.MinValue)
          {
            b = CConverte.ToByte(bmpEntrada.GetPixel(col, lin));
            mtrRGB[lin, col] = (b + dValor);
          }
          else return null;
        }

      return TransLinear(mtrRGB);

    }


    /// <summary>
    /// Multiplicative Gaussian noise via Box–Muller, where r is a standard normal draw. The noise
    /// grows with the pixel: a = a + 0.5 + a·2m·r, so a = 100, m = 0.1, r = 1 gives 120.5,
    /// truncated to 120. A first uniform at or below eps uses 255 in place of sqrt(−2·ln v1), which
    /// keeps the log away from zero.
    /// </summary>
    public static Bitmap RuidoGauss_FclfR(FormaCLF fclf, Bitmap bmpEntrada)
    {
      double dM = fclf.ToDouble();

      double v1, v2, r;
      double eps = 0.00001;
      double m2 = 2 * dM;

      int a;
      int taGray;
      int iMaxGray = 255;

      Bitmap bmpSaida = Copia(bmpEntrada);

      for (int i = 0; i < bmpEntrada.Height; i++)
        for (int j = 0; j < bmpEntrada.Width; j++)
        {
          v1 = BibliotecaGlobalCGNA.CGNA.ranu();
          if (v1 <= eps) v2 = iMaxGray;
          else v2 = Math.Sqrt(-2 * Math.Log(v1));
          v1 = BibliotecaGlobalCGNA.CGNA.ranu();
          r = v2 * Math.Cos(2 * Math.PI * v1);

          a = CConverte.ToByte(bmpEntrada.GetPixel(j, i));
          a = (int)((0.5 + a) + (a * m2 * r));

          if (a < 0) taGray = 0;
          else if (a > iMaxGray) taGray = iMaxGray;
          else taGray = a;

          bmpSaida.SetPixel(j, i, Color.FromArgb(taGray, taGray, taGray));
        }


      return bmpSaida;
    }
    /// <summary>
    /// Adds one rann(Width, Height) draw per pixel and passes the sums to TransLinear.
    /// </summary>
    public static Bitmap RuidoGauss_FclfSzf(FormaCLF fclf, Bitmap bmpEntrada)
    {
      SizeF sizeMedia = CConverte.ToSizeF(fclf, 1, 2);

      byte b;
      double dValor;
      double[,] mtrRGB = new double[bmpEntrada.Height, bmpEntrada.Width];
      for (int lin = 0; lin < bmpEntrada.Height; lin++)
        for (int col = 0; col < bmpEntrada.Width; col++)
        {
          dValor = BibliotecaGlobalCGNA.CGNA.rann(sizeMedia.Width, sizeMedia.Height);
          b = CConverte.ToByte(bmpEntrada.GetPixel(col, lin));
          mtrRGB[lin, col] = (b + dValor);
        }

      return TransLinear(mtrRGB);
    }

    /// <summary>
    /// Salt-and-pepper noise. X is the percentage of pixels hit, and the greys alternate between Z
    /// (first, third, …) and Y (second, fourth, …). 10% of a 100x100 image gives 1000 points, 500
    /// of each grey. Positions are random and can repeat.
    /// </summary>
    public static Bitmap RuidoImpulsivo_FclfPt3(FormaCLF fclf, Bitmap bmpEntrada)
    {
      Point3D pt3dNum1Num2 = fclf.ToPoint3D();
      double dPorcentagem = pt3dNum1Num2.X;
      Point ptrSalPimenta = new Point((int)pt3dNum1Num2.Y, (int)pt3dNum1Num2.Z);

      uint iTotalOfPoints = (uint)(dPorcentagem / 100.0 * ((bmpEntrada.Width) * (bmpEntrada.Height)));

      int JaLiPonto = 0;
      int i, j, k;
      Bitmap bmpSaida = bmpEntrada.Clone() as Bitmap;
      for (uint n = 0; n < iTotalOfPoints; n++)
      {
        i = (int)((bmpEntrada.Width - 1) * BibliotecaGlobalCGNA.CGNA.ranu());
        j = (int)((bmpEntrada.Height - 1) * BibliotecaGlobalCGNA.CGNA.ranu());

        if (JaLiPonto == 0)
        {
          JaLiPonto = 1;
          k = ptrSalPimenta.Y;
        }
        else
        {
          JaLiPonto = 0;
          k = ptrSalPimenta.X;

        }
        bmpSaida.SetPixel(i, j, Color.FromArgb(k, k, k));
      }

      return bmpSaida;
    }
    /// <summary>
    /// Laplace noise by inverting the distribution: v ≤ 0.5 adds m·ln(2v), and larger v subtracts
    /// m·ln(2(1−v)). With m = 10 and v = 0.25 the shift is about −6.93. Uniforms within eps of 0 or
    /// 1 shift the grey by ∓255 instead, and the result is clamped to 0..255.
    /// </summary>
    public static Bitmap RuidoLaplace_FclfR(FormaCLF fclf, Bitmap bmpEntrada)
    {
      double m = fclf.ToDouble(); ;
      double v, x;
      double eps = 0.00001;
      int iCorGray = 0;
      int taGray;
      int maxGray = 255;

      Bitmap bmpSaida = new Bitmap(bmpEntrada, bmpEntrada.Size);

      for (int i = 0; i < bmpEntrada.Height; i++)
        for (int j = 0; j < bmpEntrada.Width; j++)
        {
          v = BibliotecaGlobalCGNA.CGNA.ranu();
          iCorGray = CConverte.ToByte(bmpEntrada.GetPixel(j, i));
          if (v <= 0.5)
          {
            if (v <= eps) iCorGray = (iCorGray - maxGray);
            else iCorGray = (int)((0.5 + iCorGray) + (m * Math.Log(2 * v)));
          }
          else
          {
            if ((x = 1.0 - v) <= (0.5 * eps)) iCorGray = (iCorGray + maxGray);
            else iCorGray = (int)((0.5 + iCorGray) - (m * Math.Log(2 * x)));
          }

          if (iCorGray < 0) taGray = 0;
          else if (iCorGray > 255) taGray = 255;
          else taGray = iCorGray;

          bmpSaida.SetPixel(j, i, Color.FromArgb(taGray, taGray, taGray));
        }

      return bmpSaida;
    }
    public static Bitmap RuidoRayleigh_FclfSzf(FormaCLF fclf, Bitmap bmpEntrada)
    {
      SizeF sizeMediaDesvio = CConverte.ToSizeF(fclf, 1, 2);

      byte b;
      double dValor;
      double[,] mtrRGB = new double[bmpEntrada.Height, bmpEntrada.Width];

      // dVariancia is derived from the requested deviation (Height) by a fixed divisor. dAlfa then
      // subtracts sqrt(π·dVariancia/4) from the requested mean (Width) as the offset passed to
      // ranrayleigh.
      double dVariancia = 4 * Math.Pow(sizeMediaDesvio.Height, 2) / 0.8584073464102069;
      double dAlfa = sizeMediaDesvio.Width - Math.Sqrt(Math.PI * dVariancia / 4);

      for (int lin = 0; lin < bmpEntrada.Height; lin++)
        for (int col = 0; col < bmpEntrada.Width; col++)
        {
          if ((dValor = BibliotecaGlobalCGNA.CGNA.ranrayleigh(dAlfa, dVariancia)) != double.MinValue)
          {
            b = CConverte.ToByte(bmpEntrada.GetPixel(col, lin));
            mtrRGB[lin, col] = (b + dValor);
          }
          else return null;
        }

      return TransLinear(mtrRGB);
    }

    public static Bitmap RuidoUniforme_FclfSzf(FormaCLF fclf, Bitmap bmpEntrada)
    {
      SizeF sizeMediaDesvio = CConverte.ToSizeF(fclf, 1, 2);

      byte b;
      double dValor;
      double[,] mtrRGB = new double[bmpEntrada.Height, bmpEntrada.Width];

      // The bounds μ ∓ √3·σ give a uniform range with mean μ and standard deviation σ, because
      // (b−a)/√12 = σ. μ = 0 and σ = 10 give about −17.32..17.32.
      double dA = sizeMediaDesvio.Width - Math.Sqrt(3) * sizeMediaDesvio.Height;
      double dB = 2.0F * sizeMediaDesvio.Width - dA;

      for (int lin = 0; lin < bmpEntrada.Height; lin++)
        for (int col = 0; col < bmpEntrada.Width; col++)
        {
          dValor = (dB - dA) * BibliotecaGlobalCGNA.CGNA.ranu() + dA;
          b = CConverte.ToByte(bmpEntrada.GetPixel(col, lin));
          mtrRGB[lin, col] = (b + dValor);
        }

      return TransLinear(mtrRGB);
    }

    /// <summary>
    /// True when bit iPosicaoBit0 of b is set: b = 5 (binary 101) gives true at position 2 and
    /// false at position 1.
    /// </summary>
    public static bool GetBit(byte b, int iPosicaoBit0)
    {
      return (b & (1 << iPosicaoBit0)) != 0;
    }
  }
}
