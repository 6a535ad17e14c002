/*
 * Renders a mean-intensity projection of a CFantoma volume into a Bitmap, and supplies helpers to
 * copy, centre, create and filter grayscale bitmaps. Projecao_Plh reads a box, a centre and two
 * angles from a Planilha. It calls IniciaProjecaoMedia, which returns the rotated box extents and
 * the clipped output band through ref parameters. It then walks one ray per output pixel, averages
 * the voxels that fall inside the box, turns the image 180 degrees, recentres it with Centraliza
 * and crops it to its content. Most filters take their parameters from a FormaCLF, build a double
 * matrix or MatrixR from pixel windows and pass it to TransLinear to get a Bitmap back. All
 * methods are static and share no state.
 */
using System;
using System.Windows.Media.Media3D;
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;
using AForge.Imaging;
using System.Windows.Forms;

namespace QualaLor
{ /*
  Classe de Processamento de Imagens Digitais
*********************************************************** */

  public partial class CPID
  {
    //=======================================================
    #region Projeção
    public static void IniciaProjecaoMedia(CFantoma fanEntrada,
     int N, int M, int L1, int N1, int M1, int L2, int N2, int M2,
     double theta, double phi,
     ref int xlow, ref int ylow, ref int zlow,
     ref int xup, ref int yup, ref int zup,
     ref int xhalf, ref int yhalf, ref int zhalf,
     ref int xxlow, ref int yylow, ref int zzlow, ref int xxrange,
     ref int yyrange, ref int zzrange, ref int kkup, ref int lllow)
    {
      // Cph and Sph hold the cosine and sine of theta, while Cth and Sth hold those of phi. The
      // four products mix both angles and serve as the rotation coefficients applied to the box
      // corners below.
      double Cph = Math.Cos(theta);
      double Sph = Math.Sin(theta);
      double Cth = Math.Cos(phi);
      double Sth = Math.Sin(phi);
      double Ccfi = Sph * Cth;
      double Scfi = Cph * Cth;
      double Csfi = Sph * Sth;
      double Ssfi = Cph * Sth;
      //------------------------------------
      int Yrange = L2 - L1;
      // The axis letters are paired as they stand: Xhalf is the midpoint of L1..L2, Yhalf of
      // N1..N2 and Zhalf of M1..M2. They are used only with xhalf, yhalf and zhalf when zzhalf and
      // xxhalf place the projected centre.
      int Xrange = N2 - N1;
      int Zrange = M2 - M1;
      int Xhalf = L1 + Yrange / 2;
      int Yhalf = N1 + Xrange / 2;
      int Zhalf = M1 + Zrange / 2;
      // Centre of the output image in integer pixels. Projecao_Plh passes the bitmap height as N
      // and the width as M, so cent_columns is half the height and cent_rows is half the width.
      int cent_rows = M / 2;
      int cent_columns = N / 2;
      // Each axis is ordered so that low is not above up, whatever order the caller gave. For
      // example L1 = 30 and L2 = 10 give zlow 10 and zup 30. The ray loop later accepts samples
      // only in [low, up) on each axis.
      zlow = Math.Min(L1, L2); zup = Math.Max(L1, L2);
      ylow = Math.Min(N1, N2); yup = Math.Max(N1, N2);
      xlow = Math.Min(M1, M2); xup = Math.Max(M1, M2);
      int zrange = zup - zlow;
      int yrange = yup - ylow;
      int xrange = xup - xlow;
      // Box midpoints use integer division: zlow 10 and zup 21 give zrange 11 and zhalf 15.
      zhalf = zlow + zrange / 2;
      yhalf = ylow + yrange / 2;
      xhalf = xlow + xrange / 2;

      int xprime;
      int yprime;
      int zprime;

      // Despite their names, xupprime and yupprime collect the minimum and xloprime and yloprime
      // the maximum, while the z pair follows its names. Each starts at the opposite integer
      // extreme, so the first corner visited replaces it.
      int xupprime = int.MaxValue;
      int xloprime = int.MinValue;
      int yupprime = int.MaxValue;
      int yloprime = int.MinValue;
      int zloprime = int.MaxValue;
      int zupprime = int.MinValue;



      int x;
      // Visits only the two extreme values on each axis (step is range - 1), so the loops touch
      // the 8 corners of the box. Example: zlow 10, zup 20 gives z = 10 and z = 19, then 28 ends
      // the loop. A range of 1 uses a step of 1, so only the low value is visited.
      for (int z = zlow; z < zup; z += Math.Max(zrange - 1, 1))
      {
        for (int y = ylow; y < yup; y += Math.Max(yrange - 1, 1))
        {
          for (x = xlow; x < xup; x += Math.Max(xrange - 1, 1))
          {
            // Rotates the corner into the viewing frame. Adding 0.5 before the int cast rounds to
            // nearest for non-negative values, but the cast truncates toward zero, so negative
            // values round differently.
            xprime = (int)(x * Cph + y * Sph + 0.5);
            yprime = (int)(-x * Ccfi + y * Scfi + z * Sth + 0.5);
            zprime = (int)(x * Csfi - y * Ssfi + z * Cth + 0.5);

            xupprime = Math.Min(xprime, xupprime);
            xloprime = Math.Max(xprime, xloprime);
            yupprime = Math.Min(yprime, yupprime);
            yloprime = Math.Max(yprime, yloprime);
            zloprime = Math.Min(zprime, zloprime);
            zupprime = Math.Max(zprime, zupprime);
          }
        }
      }


      // Inclusive extents of the rotated box. For example, a minimum of -5 and a maximum of 12
      // give a range of 18.
      xxrange = xloprime - xupprime + 1;
      yyrange = yloprime - yupprime + 1;
      zzrange = zupprime - zloprime + 1;

      // The vertical extent is centred on zero and limited to N rows. A zzrange of 50 with N 120
      // gives zzlow -25; a zzrange of 150 is cut to 120 with zzlow -60. The horizontal extent
      // below is handled the same way against M, while the depth yyrange is only centred and never
      // limited.
      if (zzrange < N)
      {
        zzlow = -(zzrange / 2);
      }
      else
      {
        zzlow = -cent_columns;
        zzrange = N;
      }
      if (xxrange < M)
      {
        xxlow = -(xxrange / 2);
      }
      else
      {
        xxlow = -cent_rows;
        xxrange = M;
      }
      yylow = -(yyrange / 2);
      //-------------------------------------
      int zzhalf = 0;

      // Row in the output where the projected box centre lands: the rotated z offset of the box
      // midpoint relative to (Xhalf, Yhalf, Zhalf), rounded with Floor(v + 0.5) and subtracted
      // from cent_columns. xxhalf is built the same way for the column, but adds the offset to
      // cent_rows.
      zzhalf = (int)(cent_columns -
                              Math.Floor(((xhalf - Zhalf) * Csfi) -
                              ((yhalf - Yhalf) * Ssfi) +
                              ((zhalf - Xhalf) * Cth) + 0.5));

      int xxhalf = 0;
      int val_zup, val_zlo,
        val_xlo, var_hi,
        var_lo, val_fd;
      xxhalf = (int)(cent_rows +
                      Math.Floor(((xhalf - Zhalf) * Cph) +
                      ((yhalf - Yhalf) * Sph) + 0.5));
      // val_zlo is the lowest output row of the band. If it is negative, val_zup records how many
      // rows fall above row 0. Example: zzhalf 10 and zzrange 40 give 10 + 20 - 40 + 1 = -9, so
      // val_zup is 9.
      if ((val_zlo = zzhalf + zzrange / 2 - zzrange + 1) < 0)
        val_zup = -val_zlo;
      else
        val_zup = 0;

      // kkup is the top row of the band. If it runs past N, the ray start zzlow moves by the
      // excess, var_hi records it and kkup is clipped to N - 1. Example: zzhalf 100, zzrange 60
      // and N 120 give kkup 130, so zzlow grows by 10, var_hi is 10 and kkup is 119.
      if ((kkup = zzhalf + zzrange / 2) > N)
      {
        zzlow = zzlow + (kkup - N);
        var_hi = kkup - N;
        kkup = N - 1;

      }
      else
      {
        var_hi = 0;
        kkup = kkup - 1;
      }
      // The band loses the rows cut off at both ends, so the row loop in Projecao_Plh never writes
      // outside the bitmap.
      zzrange = zzrange - (val_zup + var_hi);

      // lllow is the first output column. If it is negative, the ray start xxlow moves right by
      // that amount and lllow is clipped to 0. Example: xxhalf 10 and xxrange 30 give lllow -5, so
      // xxlow grows by 5, val_zup is 5 and lllow becomes 0.
      if ((lllow = val_fd = xxhalf - xxrange / 2) < 0)
      {
        xxlow = xxlow - lllow;
        val_zup = -val_fd;
        lllow = 0;
      }
      else
        val_zup = 0;

      // Counts the columns that would run past the right edge M. Together with the left overflow,
      // this count shrinks xxrange, so lllow + xxrange stays within the width.
      if ((val_zlo = (xxhalf - xxrange / 2 + xxrange)) > M)
        var_hi = val_zlo - M;
      else
        var_hi = 0;
      xxrange = xxrange - (val_zup + var_hi);
    }
    //################################################
    public static Bitmap Projecao_Plh(Planilha plh, CFantoma fanEntrada)
    {
      // Row 1 of listaSaida holds a box offset in columns 2 to 4, row 0 holds the integer centre
      // in STRS[1..3], and row 2 holds the two angles in whole degrees in STRS[1..2].
      // Convert.ToInt32 throws if any of these cells is not an integer string.
      ArrayList x1 = plh.listaSaida;
      CLinhaWF lw = x1[1] as CLinhaWF;
      Point3D pt = CConverte.ToPoint3D(lw, 2, 3, 4);
      // The output is a square whose side is the distance from the origin to the offset point,
      // rounded up to an even number. A distance of 37.8 truncates to 37 and becomes 38.
      int l = (int)CMatematica.RaioEsfera(new Point3D(0, 0, 0), pt);
      if ((l % 2) != 0)
        l++;

      Size fatorSizeEsfera = new Size(l, l);

      Bitmap projecao = ToBitmap(fatorSizeEsfera);
      lw = (CLinhaWF)x1[0];
      int iCentroN = Convert.ToInt32(lw.STRS[1]);
      int iCentroM = Convert.ToInt32(lw.STRS[2]);
      int iCentroL = Convert.ToInt32(lw.STRS[3]);
      // Adding the offset to the centre gives the opposite corner of the sampled box. Each axis
      // later spans from its centre coordinate to this corner.
      int L1 = iCentroN + (int)pt.X;
      int N1 = iCentroM + (int)pt.Y;
      int M1 = iCentroL + (int)pt.Z;
      int Tamanho_N = projecao.Height;
      int Tamanho_M = projecao.Width;
      lw = (CLinhaWF)x1[2];
      // Converts whole degrees to radians by multiplying by pi/180, so fractional degrees in the
      // sheet cannot be used.
      double theta = Convert.ToInt32(lw.STRS[1]) * 0.017453292519943295;
      double psi = Convert.ToInt32(lw.STRS[2]) * 0.017453292519943295;
      // Recomputes the same rotation coefficients that IniciaProjecaoMedia builds internally,
      // because that method returns only bounds and not the coefficients.
      double Cph = Math.Cos(theta);
      double Sph = Math.Sin(theta);
      double Cth = Math.Cos(psi);
      double Sth = Math.Sin(psi);
      double Ccfi = Sph * Cth;
      double Scfi = Cph * Cth;
      double Csfi = Sph * Sth;
      double Ssfi = Cph * Sth;

      int xlow = 0, ylow = 0, zlow = 0;
      int xup = 0, yup = 0, zup = 0;
      int xxlow = 0, yylow = 0, zzlow = 0;
      int xxrange = 0, yyrange = 0, zzrange = 0;
      int xhalf = 0, yhalf = 0, zhalf = 0;
      int kkup = 0, lllow = 0;

      // Arguments are passed in the order that pairs each centre with its own offset corner: the L
      // axis gets iCentroL and M1 (= iCentroL + pt.Z), N gets iCentroM and N1, and M gets iCentroN
      // and L1. Height is passed as N and width as M.
      IniciaProjecaoMedia(fanEntrada,
      Tamanho_N, Tamanho_M, iCentroL, iCentroM, iCentroN, M1, N1, L1,
      theta, psi,
      ref xlow, ref ylow, ref zlow, ref xup, ref yup, ref zup,
      ref xhalf, ref yhalf, ref zhalf,
      ref xxlow, ref yylow, ref zzlow, ref xxrange, ref yyrange, ref zzrange,
      ref kkup, ref lllow);

      // Offsets along the ray for every depth step k, precomputed once so that the inner loop only
      // adds them. yyrange sets both the table length and the number of samples per ray.
      double[] reinfrx = new double[yyrange];
      double[] imginfry = new double[yyrange];
      int i;

      for (i = 0; i < yyrange; i++)
      {
        reinfrx[i] = i * Ccfi;
        imginfry[i] = i * Scfi;
      }

      // Starting point of the first output row: the box midpoint moved zzlow steps along the row
      // direction (Csfi, -Ssfi, Cth), plus 0.5 so that later int casts round.
      double X0 = (double)(xhalf + zzlow * Csfi + 0.5);
      double Y0 = (double)(yhalf - zzlow * Ssfi + 0.5);
      double Z0 = (double)(zhalf + zzlow * Cth + 0.5);
      double ReBasex = xxlow * Cph;
      double ImBasex = xxlow * Sph;
      int k;

      // Moves every ray start back by yylow steps along the depth direction, so that the yyrange
      // samples are centred on the box.
      double Redettx = -1 * yylow * Ccfi;
      double Imdetty = yylow * Scfi;
      double Imdettz = yylow * Sth;

      int m, n;
      // Paints black the rows before and after the band the ray loop writes, from row kkup -
      // zzrange back to 0 and from kkup + 1 to the bottom.
      for (m = 0; m < Tamanho_M; m++)
      {
        for (n = 0; n < (kkup - zzrange); n++)
          projecao.SetPixel(m, n, Color.FromArgb(0, 0, 0));

        for (n = kkup + 1; n < Tamanho_N; n++)
          projecao.SetPixel(m, n, Color.FromArgb(0, 0, 0));
      }
      // Inside the band, blackens the columns left of lllow and those from lllow + xxrange to the
      // right edge, which the ray loop leaves untouched.
      for (n = kkup - zzrange + 1; n <= kkup; n++)
      {
        for (m = 0; m < lllow; m++)
          projecao.SetPixel(m, n, Color.FromArgb(0, 0, 0));
        for (m = lllow + xxrange; m < Tamanho_M; m++)
          projecao.SetPixel(m, n, Color.FromArgb(0, 0, 0));
      }

      int imsum, cntr, outwrd, p, s_x;
      int s_y = 0;

      double xorig = X0, yorig = Y0, zorig = Z0;
      int outy = kkup;

      // Output rows are filled from kkup downward, one per s_y step, and each row moves the origin
      // by (Csfi, -Ssfi, Cth). Within a row, columns go right from lllow and move by (Cph, Sph).
      // Each pixel then averages up to yyrange samples along its ray.
      while (s_y < zzrange)
      {
        m = 0;
        double basex = xorig + ReBasex;
        double basey = yorig + ImBasex;
        s_x = lllow;

        while (m < xxrange)
        {
          imsum = 0;
          cntr = 0;
          k = 0;
          double refx = basex + Redettx;
          double imgx = basey + Imdetty;
          double pzy = zorig + Imdettz;

          while (k < yyrange)
          {
            // n comes from the ray's z component, p from its y and l from its x. Each is checked
            // against the half-open box bounds, and samples outside the box are skipped rather
            // than counted.
            n = (int)pzy;
            if ((n >= zlow) && (n < zup))
            {
              p = (int)(imgx + imginfry[k]);
              if ((p >= ylow) && (p < yup))
              {
                l = (int)(refx - reinfrx[k]);
                if ((l >= xlow) && (l < xup))
                {
                  // The voxel value at (n, p, l) is cast to int and used as an index into
                  // fanEntrada's own indexer. That result, not the raw voxel, is what gets summed.
                  int comp = (int)fanEntrada.VoxelAtual(n, p, l);
                  imsum = imsum + fanEntrada[comp];
                  cntr++;
                }
              }
            }
            k++;
            pzy += Sth;
          }
          // The divisor is cntr + 0.5, so 300 summed over 3 samples gives (int)(300 / 3.5) = 85. A
          // ray with no samples inside the box gives 0. Color.FromArgb throws if outwrd falls
          // outside 0 to 255.
          if (cntr != 0)
            outwrd = (int)(imsum / (double)(cntr + 0.5));
          else
            outwrd = 0;

          projecao.SetPixel(s_x, outy, Color.FromArgb(outwrd, outwrd, outwrd));
          s_x = s_x + 1;
          basex = basex + Cph;
          basey = basey + Sph;
          m = m + 1;
        }
        s_y = s_y + 1;
        xorig = xorig + Csfi;
        yorig = yorig - Ssfi;
        zorig = zorig + Cth;
        outy = outy - 1;
      }
      // The 180 degree turn flips the bottom-up row order of the loop. Centraliza uses the corner
      // pixel as background, and the crop rectangle comes from ptMinSize2D for the new corner
      // colour.
      projecao.RotateFlip(RotateFlipType.Rotate180FlipNone);
      projecao = Centraliza(projecao);
      Rectangle cut = CEstatistica.ptMinSize2D(projecao.GetPixel(0, 0), projecao);
      return CortaArea(cut, projecao);
    }
    #endregion
    //--------------------------------------------------
    #region Copia ou Centraliza imagens bmp
    /// <summary>
    /// Copia na imagem nova bmpDestino os pixel da imagem bmpOrigem que contém o Id de 
    /// cor = fclf.Pt2.X sobrepondo com Id de cor = fclf.Pt2.Y
    /// Se tratando de imagens binárias fclf.Pt2.X = 0 e fclf.Pt2.Y = 255 ou 0
    /// </summary>
    /// <param name="bmpEntrada"></param>
    /// <param name="bmpDestino"></param>
    /// <returns></returns>
    public static Bitmap CopiaId_FclfPt(FormaCLF fclf,
                          Bitmap bmpOrigem, Bitmap bmpDestino)
    {
      // X of the FormaCLF point is the grey level searched for in bmpOrigem, and Y is the grey
      // level written in its place. The loops cover bmpDestino's size, so bmpOrigem must be at
      // least that large or GetPixel throws. Only the clone is written, so bmpDestino is left
      // unchanged.
      System.Windows.Point ptIdentidades = fclf.ToPointWPF();
      Bitmap bmpx = bmpDestino.Clone() as Bitmap;
      byte ptID1 = (byte)ptIdentidades.X;
      byte ptID2 = (byte)ptIdentidades.Y;
      byte byID;

      for (int i = 0; i < bmpx.Height; i++)
      {
        for (int j = 0; j < bmpx.Width; j++)
        {
          byID = CConverte.ToByte(bmpOrigem.GetPixel(j, i));
          if (byID == ptID1)
            bmpx.SetPixel(j, i, Color.FromArgb(ptID2, ptID2, ptID2));
        }
      }
      return bmpx;
    }
    //-------------------------------------------------
    public static Bitmap Copia(Bitmap bmpEntrada)
    {
      return bmpEntrada.Clone() as Bitmap;
    }
    /// <summary>
    /// Ajusta o conteúdo não nulo da imagem
    /// para serem centralizado
    /// </summary>
    /// <param name="bmpEntrada"></param>
    /// <returns></returns>
    public static Bitmap Centraliza(Bitmap bmpEntrada)
    {
      // The grey level of pixel (0, 0) is taken as the background. The new bitmap keeps the
      // input's pixel format, and SetPixel throws on indexed formats, so such inputs fail here.
      int corFundoWidth = CConverte.ToByte(bmpEntrada.GetPixel(0, 0));
      Bitmap x1 = new Bitmap(bmpEntrada.Width,
                             bmpEntrada.Height,
                             bmpEntrada.PixelFormat);
      Rectangle cut = CEstatistica.ptMinSize2D(corFundoWidth, bmpEntrada);

      // pt is where the content rectangle's top-left corner goes, so that the rectangle is
      // centred. For example, width 100 and cut width 40 give pt.X 30. Output pixel (j, i) reads
      // input (j - pt.X + cut.X, i - pt.Y + cut.Y), so pixels beyond the rectangle up to the input
      // border are copied too.
      Point pt = new Point((x1.Width - cut.Width) / 2,
                           (x1.Height - cut.Height) / 2);
      int y, x;

      for (int i = 0; i < bmpEntrada.Height; i++)
      {
        for (int j = 0; j < bmpEntrada.Width; j++)
        {
          // Every pixel is first set to the background, so any area not reached by the shifted
          // copy stays background.
          x1.SetPixel(j, i, Color.FromArgb(corFundoWidth,
                                             corFundoWidth,
                                             corFundoWidth));
          if ((i >= pt.Y) && (j >= pt.X))
          {
            y = i - pt.Y + cut.Y;
            x = j - pt.X + cut.X;
            if (y < bmpEntrada.Height && x < bmpEntrada.Width)
              x1.SetPixel(j, i, bmpEntrada.GetPixel(x, y));
          }
        }
      }
      return x1;
    }
    /// <summary>
    /// Versão que obtém as propriedades da cor de fundo
    /// de quem chama
    /// </summary>
    /// <param name="corFundoWidth"></param>
    /// <param name="bmpEntrada"></param>
    /// <returns></returns>
    public static Bitmap CentralizaBMP(FormaCLF fclf, Bitmap bmpEntrada)
    {
      // Same centring as Centraliza, but the background grey level comes from the FormaCLF value
      // instead of the corner pixel.
      double corFundoWidth = fclf.ToDouble();
      return CentralizaBMP(corFundoWidth, bmpEntrada);
    }
    //-------------------------------------------------
    private static Bitmap CentralizaBMP(double valorIdFundo, Bitmap bmpEntrada)
    {
      // The value is cast to a byte and used both to prefill the output with ToBitmap and as the
      // colour ptMinSize2D treats as empty. The mapping is then the same as in Centraliza, without
      // the per-pixel fill.
      byte corFundoWidth = (byte)valorIdFundo;
      Bitmap x1 = ToBitmap(corFundoWidth, bmpEntrada.Size);
      Rectangle cut = CEstatistica.ptMinSize2D(corFundoWidth, bmpEntrada);
      Point pt = new Point((x1.Width - cut.Width) / 2,
                           (x1.Height - cut.Height) / 2);
      int y, x;
      for (int i = 0; i < bmpEntrada.Height; i++)
      {
        for (int j = 0; j < bmpEntrada.Width; j++)
          if ((i >= pt.Y) && (j >= pt.X))
          {
            y = i - pt.Y + cut.Y;
            x = j - pt.X + cut.X;
            if (y < bmpEntrada.Height && x < bmpEntrada.Width)
              x1.SetPixel(j, i, bmpEntrada.GetPixel(x, y));
          }
      }
      return x1;
    }
    /// <summary>
    /// Ajusta o conteúdo não nulo da imagem
    /// para serem centralizado com cor de
    /// fundo especificada no parametro
    /// </summary>
    /// <param name="bmpEntrada"></param>
    /// <returns></returns>
    public static Bitmap Centraliza(Color corFundo, Bitmap bmpEntrada)
    {
      // Colour variant: the output is prefilled with corFundo and the content rectangle is found
      // against that colour. The shift-and-copy mapping is unchanged.
      Bitmap x1 = ToBitmap(corFundo, bmpEntrada.Size);
      Rectangle cut = CEstatistica.ptMinSize2D(corFundo, bmpEntrada);
      Point pt = new Point((x1.Width - cut.Width) / 2,
                           (x1.Height - cut.Height) / 2);
      int y, x;

      for (int i = 0; i < bmpEntrada.Height; i++)
      {
        for (int j = 0; j < bmpEntrada.Width; j++)
          if ((i >= pt.Y) && (j >= pt.X))
          {
            y = i - pt.Y + cut.Y;
            x = j - pt.X + cut.X;
            if (y < bmpEntrada.Height && x < bmpEntrada.Width)
              x1.SetPixel(j, i, bmpEntrada.GetPixel(x, y));
          }
      }
      return x1;
    }
    //------------------------------------------------
    /// <summary>
    /// Ajusta o conteúdo não nulo da imagem para serem centralizado em uma nova imagem  
    /// preenchida com a corFundo e tamanho sizeiSaida
    /// </summary>
    /// <param name="bmpEntrada"></param>
    /// <returns></returns>
    public static Bitmap Centraliza(Color corFundo, System.Drawing.Size sizeiSaida,
                                         Bitmap bmpEntrada)
    {
      // Compares areas only, so a 50×200 output with a 100×80 input passes (10000 against 8000).
      // pt.X then becomes -25, and the bounds test below drops the input columns that fall
      // outside.
      if (sizeiSaida.Height * sizeiSaida.Width < bmpEntrada.Height * bmpEntrada.Width)
        throw new Exception(
          "A imagem de entrada é menor do que a de saída!!!");
      Bitmap x1 = ToBitmap(corFundo, sizeiSaida);
      // Unlike the other overloads, this pastes the whole input centred, not a content rectangle.
      // Example: 200×100 output and 120×60 input give pt (40, 20).
      Point pt = new Point((sizeiSaida.Width - bmpEntrada.Width) / 2,
                           (sizeiSaida.Height - bmpEntrada.Height) / 2);
      int y, x;

      for (int i = 0; i < bmpEntrada.Height; i++)
      {
        y = i + pt.Y;
        for (int j = 0; j < bmpEntrada.Width; j++)
        {
          x = j + pt.X;
          if (y >= 0 && x >= 0 && y < x1.Height && x < x1.Width)
            x1.SetPixel(x, y, bmpEntrada.GetPixel(j, i));
        }
      }
      return x1;
    }
    #endregion
    //=======================================================
    #region Cria uma nova imagem e preenche com o valor de idCor
    public static Bitmap Cria_E_Inicia(Point3D ptr3dLarguraAlturaId)
    {
      // X and Y are the width and height, and Z is the grey level cast to a byte. new
      // Bitmap(width, height) uses the 32bpp ARGB format, and every pixel is set one at a time.
      int largura = (int)ptr3dLarguraAlturaId.X;
      int altura = (int)ptr3dLarguraAlturaId.Y;
      byte iden = (byte)ptr3dLarguraAlturaId.Z;

      Bitmap bmpx = new Bitmap(largura, altura);
      for (int i = 0; i < bmpx.Height; i++)
      {
        for (int j = 0; j < bmpx.Width; j++)
          bmpx.SetPixel(j, i, Color.FromArgb(iden, iden, iden));
      }
      return bmpx;
    }
    //-------------------------------------
    public static Bitmap Cria_E_Inicia(System.Windows.Point ptr2dLarguraAltura,
                      EnumProjecaoDeImagem enumProjecaoImagemCorFundo)
    {
      // The grey level is 0 when the enum value's text contains CString.strZero, and 255
      // otherwise.
      int iden = CString.ToString(enumProjecaoImagemCorFundo).Contains(CString.strZero) ? 0 : 255;
      Point3D ptr3dLarguraAlturaId = new Point3D(ptr2dLarguraAltura.X,
                                   ptr2dLarguraAltura.Y,
                                   iden);
      return Cria_E_Inicia(ptr3dLarguraAlturaId);
    }
    //----------------------------------
    /// <summary>
    /// Cria uma nova imagem e formatá-la
    /// </summary>
    /// <param name="ptr3dLarguraAlturaId"></param>
    /// <param name="pixelFormat"></param>
    /// <returns></returns>
    public static Bitmap Cria_E_Inicia(Point3D ptr3dLarguraAlturaId, PixelFormat pixelFormat)
    {
      // As the overload above, but with the caller's pixel format. SetPixel throws on indexed
      // formats, so those cannot be filled this way.
      int largura = (int)ptr3dLarguraAlturaId.X;
      int altura = (int)ptr3dLarguraAlturaId.Y;
      byte iden = (byte)ptr3dLarguraAlturaId.Z;
      Bitmap bmpx = new Bitmap(largura, altura, pixelFormat);

      for (int i = 0; i < bmpx.Height; i++)
      {
        for (int j = 0; j < bmpx.Width; j++)
          bmpx.SetPixel(j, i, Color.FromArgb(iden, iden, iden));
      }
      return bmpx;
    }
    //-------------------------------------
    public static Bitmap Cria_E_FixaFormat24bppRgb(string strNomeArquivoImagem)
    {
      // When conversion is needed, AForge clones the image into 24bpp RGB and the loaded bitmap is
      // disposed, so the caller owns only the returned bitmap.
      Bitmap ima = ToBitmap(strNomeArquivoImagem);
      if(ima.PixelFormat != PixelFormat.Format24bppRgb)
      {
        Bitmap x1 = AForge.Imaging.Image.Clone(ima, PixelFormat.Format24bppRgb);
        ima.Dispose();
        ima = x1;
      }
      return ima;
    }
    #endregion
    //=======================================================
    #region Filtros - Sobel, Sierpinski,  Anisotrópica, Seleção por cor, etc
    #region Filtro Adaptável de Medianas
    /// <summary>
    /// Mediana Filtrada pretende preservar os pixel que não são de ruído (salt and pepper)
    /// comparados com seus vizinho para com isso dia a dia comparando com a mediana abaixo e acima 
    /// ---  se for ruído os removendo e preservar os demais
    /// </summary>
    /// <param name="dimMax"></param>
    /// <param name="bmpEntrada"></param>
    /// <returns></returns>
    public static Bitmap FiltroAdaptavelMedianas(double dimMax, Bitmap bmpEntrada)
    {
      // bmpSaida is the same object as bmpEntrada, so the input is changed in place and later
      // pixels see neighbours that were already filtered. boolRow lives outside the pixel loops,
      // so the window's growth alternation carries over from one pixel to the next.
      bool mtrByIguais;
      bool boolRow = true;
      int difMdnMin, difMdnMax, difpxlMkn, difpxlMx;
      int medianAtual;
      int valorID;
      System.Windows.Point dimMSxN;
      double[,] matrizCentradaNoId;
      Bitmap bmpSaida = bmpEntrada;

      for (int i = 0; i < bmpEntrada.Height; i++)
      {
        for (int j = 0; j < bmpEntrada.Width; j++)
        {
          valorID = CConverte.ToByte(bmpSaida.GetPixel(j, i));
          dimMSxN = new System.Windows.Point(3, 3);
          // Each pixel starts from a 3×3 window from CortaMtr2d. The loop stops when the window is
          // uniform, when the median equals the pixel, or when the median lies strictly between
          // the window's min and max; in that last case the pixel is kept only if it also lies
          // strictly inside. Otherwise the window grows alternately in X and Y by 2. With dimMax 5
          // the sizes go 3×3, 5×3, 5×5, 7×5, 7×7, and 7×7 ends the loop with its median.
          while (true)
          {
            matrizCentradaNoId = CortaMtr2d(j, i, dimMSxN, bmpSaida);
            mtrByIguais = CMatematica.MatrizComElementosIguais(matrizCentradaNoId);
            if (mtrByIguais)
            {
              medianAtual = valorID;
              break;
            }
            medianAtual = (int)CEstatistica.Mediana(matrizCentradaNoId);
            if (valorID == medianAtual)
            {
              break;
            }
            difMdnMin = medianAtual - (int)CEstatistica.Minimo(matrizCentradaNoId);
            difMdnMax = medianAtual - (int)CEstatistica.Maximo(matrizCentradaNoId);
            if ((difMdnMin > 0) && (difMdnMax < 0))
            {
              difpxlMkn = valorID - (int)CEstatistica.Minimo(matrizCentradaNoId);
              difpxlMx = valorID - (int)CEstatistica.Maximo(matrizCentradaNoId);
              if (difpxlMkn > 0 && difpxlMx < 0)
                medianAtual = valorID;
              break;
            }
            if (dimMSxN.X > dimMax && dimMSxN.Y > dimMax)
            {
              break;
            }
            if (boolRow)
            {
              dimMSxN.X = dimMSxN.X + 2;
              boolRow = false;
            }
            else
            {
              dimMSxN.Y = dimMSxN.Y + 2;
              boolRow = true;
            }
          }
          bmpSaida.SetPixel(j, i, Color.FromArgb(medianAtual, medianAtual, medianAtual));
        }
      }
      return bmpSaida;
    }
    //---------------------------------------------
    public static void AjustaMinMax(int xatual, int xmetade, int dimensaoBmp, out int xmin, out int xmax)
    {
      // Clamps a centred span to [0, dimensaoBmp - 1]. xatual 2, xmetade 4 and dim 10 give 0 and
      // 6; xatual 8 gives 4 and 9, because 12 is clamped.
      xmin = xatual - xmetade;
      if (xmin < 0)
        xmin = 0;
      xmax = xatual + xmetade;
      if (xmax > (dimensaoBmp - 1))
        xmax = dimensaoBmp - 1;
    }
    //---------------------------------------------
    /// <summary>
    /// Filtro Adaptável para uma imagem de entrada em escala de cinza (nível de cinza (id ou identidade cor)
    /// </summary>
    /// <param name="fclf"></param>
    /// <param name="bmpEntrada"></param>
    /// <returns></returns>
    public static Bitmap FiltroAdaptavelMedias_FclfPt3(FormaCLF fclf,
                                                       Bitmap bmpEntrada)
    {
      // The window size comes from the FormaCLF point through CConverte.ToPointWPF, and Z is a
      // reference deviation whose square quadMdiaMax is compared with each window's variance.
      Point3D ptr3dLarguraAlturaRaio = fclf.ToPoint3D();
      System.Windows.Point ptr2dLarguraAltura = CConverte.ToPointWPF(ptr3dLarguraAlturaRaio, 1, 2);
      double raioMdiaMax = ptr3dLarguraAlturaRaio.Z;

      int idAtual;
      int idMax = 255;// Para cortar ou aumentar o noise se necessario

      double quadDPAtual, quadMdiaMax, quadDPmax, medAtualPista;
      quadMdiaMax = Math.Pow(raioMdiaMax, 2);
      //--- Metade da varredura da matriz centrada no ponto Atenção para o Hamdle
      int halfMatrixW = (int)(0.5 * ptr3dLarguraAlturaRaio.X);
      int halfMatrixH = (int)(0.5 * ptr3dLarguraAlturaRaio.Y);
      double[,] lmPistao = new double[bmpEntrada.Height, bmpEntrada.Width];
      double[,] matrizCentradaNoId;
      int Alt = bmpEntrada.Height;
      int Lrg = bmpEntrada.Width;

      for (int i = 0; i < Alt; i++)
      {
        for (int j = 0; j < Lrg; j++)
        {
          matrizCentradaNoId = CortaMtr2d(j, i, ptr2dLarguraAltura, bmpEntrada);
          //--- ID do pixel centralizador
          idAtual = CConverte.ToByte(bmpEntrada.GetPixel(j, i));
          medAtualPista = CEstatistica.Media(matrizCentradaNoId);
          quadDPmax = Math.Pow(CEstatistica.DesvioPadraoMedia(matrizCentradaNoId), 2);
          // The factor is quadMdiaMax over the local variance, capped at 1, and 255 when the local
          // spread is zero. Output = id - factor × (id - mean). Example: id 100, mean 80, variance
          // 400 and Z 10 give a factor of 0.25 and a result of 95.
          if (quadDPmax != 0)
          {
            if (quadMdiaMax > quadDPmax)
              quadDPAtual = 1;
            else
              quadDPAtual = quadMdiaMax / quadDPmax;//---

          }
          else
            quadDPAtual = idMax;
          lmPistao[i, j] = (idAtual - quadDPAtual * (idAtual - medAtualPista));
        }
      }
      // The values are unbounded doubles, so TransLinear turns the matrix into the returned
      // Bitmap.
      return TransLinear(lmPistao);
    }
    //-----------------------------------
    public static Bitmap FiltroAdaptavelMedianas_FclfPt2(Form forma, FormaCLF fclf,
                               Bitmap bmpEntrada, fdToBmp_RBmp fd)
    {
      // X of the FormaCLF point is the maximum window passed to fd, and Y is the number of passes.
      // Each pass feeds the previous output back in and updates the form title. Work starts on a
      // clone, so the input is not changed even if fd writes in place. Zero passes return the
      // clone.
      System.Windows.Point ptIniFim = fclf.ToPointWPF();
      int iterade = (int)ptIniFim.Y;
      double dimFiltroMediaMax = ptIniFim.X;
      Bitmap bmpMda = bmpEntrada.Clone() as Bitmap;
      for (int i = 0; i < iterade; i++)
      {
        forma.Text = string.Format("Obtendo a imagem adaptável de mediana... ciclo {0} de {1}",
          (i + 1).ToString(), iterade.ToString());
        bmpMda = fd(dimFiltroMediaMax, bmpMda);
      }
      return bmpMda;
    }
    /// <summary>
    /// Filtro Adpativo para uma imagem de entrada em escala de cinza (nível de cinza (id ou identidade cor))
    /// pertencente a literatura Filtering MRI Brain Images,
    /// WSEAS TRANSACTIONS on INFORMATION SCIENCE and
    /// APPLICATIONS, Issue 7, Volume 10, July 2013
    /// </summary>
    /// <param name="fclf"></param>
    /// <param name="bmpEntrada"></param>
    /// <returns></returns>
    public static Bitmap FiltroAdaptavelMMSE_FclfPt3(FormaCLF fclf,
                                                       Bitmap bmpEntrada)
    {
      // X is the square window width genralW, Y the noise deviation th and Z the number of passes.
      // centro = (genralW - 1) / 2, so genralW 5 gives a 5×5 window and leaves a 2-pixel border
      // that is not processed.
      int h = bmpEntrada.Height;
      int w = bmpEntrada.Width;

      Point3D ptr3dLarguraAlturaRaio = fclf.ToPoint3D();
      int genralW = (int)ptr3dLarguraAlturaRaio.X;
      int Iterate = (int)ptr3dLarguraAlturaRaio.Z;
      double th = ptr3dLarguraAlturaRaio.Y;
      double th2 = th * th;

      MatrixR rimg = new MatrixR(bmpEntrada);
      MatrixR rtempdata = new MatrixR(h, w);
      MatrixR mask = new MatrixR(genralW, genralW);
      //---
      int i, j, iter, m, n;
      float temp;
      float sum = 0f;
      float sq = 0f;
      //---
      float newpix, upp;
      //---
      int centro = ((genralW - 1) / 2);

      for (iter = 1; iter <= Iterate; iter++)
      {
        // From the second iteration on, the previous output becomes the input inside the border.
        // Border pixels in rtempdata are never written, so rimg keeps its original border.
        if (iter != 1)
        {
          for (i = centro; i < h - centro; i++)
            for (j = centro; j < w - centro; j++)
              rimg[i, j] = rtempdata[i, j];
        }
        for (i = centro; i < h - centro; i++)
        {
          for (j = centro; j < w - centro; j++)
          {
            sum = sq = 0f;

            for (m = -centro; m <= centro; m++)
            {
              for (n = -centro; n <= centro; n++) // Create local matrix around
              {
                temp = (float)rimg[i + m, j + n];
                mask[centro + m, centro + n] = temp;
                sum = sum + temp;
                sq = sq + (temp * temp);
              }
            }
            // Local mean and variance, computed as mean of squares minus square of mean. newpix =
            // 0.5 + th²/variance, capped at 1. Example: th 10 and variance 400 give 0.75, so the
            // result is 0.25 × pixel + 0.75 × mean. th 0 gives an even 0.5 blend.
            temp = sum / (genralW * genralW);
            upp = (float)((sq / (genralW * genralW)) - (temp * temp));
            //-- S2n
            newpix = (float)(0.5 + (th2 / upp));

            if (newpix > 1f)
              newpix = 1f;
            //---
            if (newpix >= 0.5)
            {
              double[,] mtr = CConverte.ToArray2DR(mask);
              double mediaG = CEstatistica.Media(mtr);
              rtempdata[i, j] = (1 - newpix) * rimg[i, j] + (newpix) * mediaG;
            }
            else
            {
              // Taken only when newpix is below 0.5 or NaN: a variance slightly below zero from
              // float rounding, or th and the variance both zero. The window median then replaces
              // the pixel.
              double[,] mtr = CConverte.ToArray2DR(mask);
              double mediana = CEstatistica.Mediana(mtr);
              rtempdata[i, j] = mediana;
            }
          }
        }
      }

      return TransLinear(rtempdata);
    }
    //----------------------------
    /// <summary>
    /// Filtro Difusão Anisotrópica para uma imagem de entrada em escala de cinza (nível de cinza (id ou identidade cor)
    /// </summary>
    /// <param name="fclf"></param>
    /// <param name="bmpEntrada"></param>
    /// <returns></returns>
    public static Bitmap FiltroAdaptavelDifusaoAnisotropica_FclfPt3(FormaCLF fclf,
                                                       Bitmap bmpEntrada)
    {
      // X is the conduction constant k2, Y the step lamda and Z the number of passes. Each pass
      // after the first copies the whole previous output back into rimg.
      int h = bmpEntrada.Height;
      int w = bmpEntrada.Width;

      Point3D ptr3dLarguraAlturaRaio = fclf.ToPoint3D();
      double k2 = ptr3dLarguraAlturaRaio.X;
      double lamda = ptr3dLarguraAlturaRaio.Y;
      int numIter = (int)ptr3dLarguraAlturaRaio.Z;

      MatrixR rimg = new MatrixR(bmpEntrada);
      MatrixR rtempdata = new MatrixR(h, w);
      int i, j;
      float north, south, west, east;

      for (int iter = 1; iter <= numIter; iter++)
      {
        if (iter != 1)
        {
          for (i = 0; i < h; i++)
            for (j = 0; j < w; j++)
              rimg[i, j] = rtempdata[i, j];
        }
        for (i = 1; i < h - 1; i++)
        {
          for (j = 1; j < w - 1; j++)
          {
            // Differences to the four neighbours. Each is scaled by exp(-k2·d²), so large steps
            // such as edges carry little flow. With k2 0.01, d 10 becomes about 3.68 while d 2
            // stays about 1.92. With four neighbours, the explicit update is commonly kept stable
            // with lamda at most 0.25.
            north = (float)(rimg[i, j] - rimg[i - 1, j]);
            south = (float)(rimg[i + 1, j] - rimg[i, j]);
            west = (float)(rimg[i, j] - rimg[i, j - 1]);
            east = (float)(rimg[i, j + 1] - rimg[i, j]);
            //------
            north = (float)(Math.Exp(-1 * north * north * k2) * north);
            south = (float)(Math.Exp(-1 * south * south * k2) * south);
            west = (float)(Math.Exp(-1 * west * west * k2) * west);
            east = (float)(Math.Exp(-1 * east * east * k2) * east);

            rtempdata[i, j] = rimg[i, j] + lamda * (south - north +
                                                                 (east - west));
          }
        }
      }
      return TransLinear(rtempdata);
    }
    //----------------------------
    /// <summary>
    /// Filtro L Laplaciano Mostrando apenas as bordas da imagem de entrada
    /// </summary>
    /// <param name="fclf"></param>
    /// <param name="bmpEntrada"></param>
    /// <returns></returns>
    public static Bitmap FiltroMPRF_FclfR(FormaCLF fclf,
      Bitmap bmpEntrada)
    {
      // For every row except the first and last, the value is the pixel minus the factor times the
      // sum of the pixels directly above and below. Factor 0.5 with 100 between 90 and 110 gives
      // 0. Edge rows keep their raw grey level before TransLinear rescales.
      double ponderadorFator = fclf.ToDouble();
      Bitmap bmpx = ToBitmap(bmpEntrada.Size);
      int idUp, idDown;
      double[,] linhas = new double[bmpx.Height, bmpx.Width];
      for (int i = 0; i < bmpx.Height; i++)
      {
        for (int j = 0; j < bmpx.Width; j++)
        {
          linhas[i, j] = CConverte.ToByte(bmpEntrada.GetPixel(j, i));
          if (i != 0 && i < bmpx.Height - 1)
          {
            idUp = CConverte.ToByte(bmpEntrada.GetPixel(j, i + 1));
            idDown = CConverte.ToByte(bmpEntrada.GetPixel(j, i - 1));
            linhas[i, j] = linhas[i, j] - ((idUp + idDown) * ponderadorFator);
          }
        }
      }
      bmpx = TransLinear(linhas);
      return bmpx;
    }
    //-----------------------------------------
    /// <summary>
    /// Cria uma matriz de pixels no formato do tapete de sirpinski com dimensão (3^nPassos x 3^nPassos)
    /// </summary>
    /// <param name="fclf"></param>
    /// <returns></returns>
    public static Bitmap TapeteSierpinski_FclfR(FormaCLF fclf)
    {
      // The FormaCLF value is truncated to an int and used as the number of carpet levels.
      return TapeteSierpinski((int)fclf.ToDouble());
    }
    //===============================
    public static Bitmap TapeteSierpinski(int nPassos)
    {
      int val, val2;
      int n = 0;
      // The side is 3 to the power nPassos, so 2 levels give 9×9. Each string from
      // SierpinskiCarpet fills one row, its digit 2 becomes white and any other digit black. Each
      // string must hold at least nOrdem digits, and there must be no more than nOrdem strings, or
      // the indexing or SetPixel throws.
      int nOrdem = (int)Math.Pow(3, nPassos);
      Bitmap sierpinski = new Bitmap(nOrdem, nOrdem);
      foreach (string item in CMatematica.SierpinskiCarpet(nPassos))
      {
        for (int i = 0; i < nOrdem; i++)
        {
          val2 = Convert.ToInt32(item[i].ToString());
          val = val2 == 2 ? 255 : 0;
          sierpinski.SetPixel(i, n, Color.FromArgb(val, val, val));
        }
        n++;
      }
      return sierpinski;
    }
    //===============================
    public static Bitmap TapeteSierpinski(int nPassos, int idEstrutura, int idBuraco)
    {
      // Same carpet layout with caller-chosen grey levels. Color.FromArgb throws if idEstrutura or
      // idBuraco lies outside 0 to 255.
      int val, val2;
      int n = 0;
      int nOrdem = (int)Math.Pow(3, nPassos);
      Bitmap sierpinski = new Bitmap(nOrdem, nOrdem);
      foreach (string item in CMatematica.SierpinskiCarpet(nPassos))
      {
        for (int i = 0; i < nOrdem; i++)
        {
          val2 = Convert.ToInt32(item[i].ToString());
          val = val2 == 2 ? idEstrutura : idBuraco;
          sierpinski.SetPixel(i, n, Color.FromArgb(val, val, val));
        }
        n++;
      }
      return sierpinski;
    }
    //--------------------------------------------------
    /// <summary>
    /// Versão calcual matriz de sobel 2D para uma imagem escala de cinza 8 BitsPerPixel
    /// </summary>
    /// <param name="name"></param>
    /// <returns></returns>
    public static MatrixR MatrizSobel2D(System.Drawing.Bitmap bmpEntrada)
    {
      // A stretched copy of the input, two pixels larger each way, is combined with the input
      // through Adiciona at offset (1, 1), giving the framed image bmpEmoldurado. The loops visit
      // only the framed interior, and framed pixel (j, i) is written to output cell (i - 1, j -
      // 1), so the result matches the input size.
      System.Drawing.Bitmap bmp = new System.Drawing.Bitmap(bmpEntrada, new System.Drawing.Size(bmpEntrada.Width + 2, bmpEntrada.Height + 2));
      //---
      Bitmap bmpEmoldurado = Adiciona(new Point(1, 1), bmp, bmpEntrada);
      //----------------------------
      int i, j, k, l;
      int linha = bmpEntrada.Height;
      int coluna = bmpEntrada.Width;
      MatrixR saida16B1C = new MatrixR(linha, coluna);
      MatrixR sobelX = new MatrixR(linha, coluna);
      MatrixR sobelY = new MatrixR(linha, coluna);
      int y, x;
      double[,] M1 = new double[3, 3];


      double[,] mtrHrzntSobel = Matrix_DE.Sobel3x3Horizontal;
      double[,] mtrVrtclSobel = Matrix_DE.Sobel3x3Vertical;


      //--- varrendo 2 pixels a menos devido a janela (3x3) 
      for (i = 1; i < (bmpEmoldurado.Height - 1); i++)
      {
        y = i - 1;
        l = i + 1;
        for (j = 1; j < (bmpEmoldurado.Width - 1); j++)
        {
          x = j - 1;
          k = j + 1;
          // Montando o vizinhança do pixel 8' em uma matriz 2D - varredura janela 3X3
          for (int q = y; q <= l; q++)
          {
            for (int w = x; w <= k; w++)
            {
              int tmp1 = q - y;
              int tmp2 = w - x;
              int idCor = CConverte.ToByte(bmpEmoldurado.GetPixel(x + tmp2, y + tmp1));
              M1[tmp1, tmp2] = idCor;
            }
          }
          // The two absolute responses are added rather than combined as a root of squares. For
          // example, Gx -40 and Gy 30 give 70.
          sobelX[y, x] = Math.Abs(CEstatistica.Convolucao(mtrHrzntSobel, M1));
          sobelY[y, x] = Math.Abs(CEstatistica.Convolucao(mtrVrtclSobel, M1));
        }
      }
      return sobelX + sobelY;
    }
    //--------------------------------------------------
    /// <summary>
    /// Versão calcual o complemento de vizinhança de sobel - não direcional 3D
    /// para uma imagem FantomaRGB
    /// </summary>
    /// <param name="name"></param>
    /// <returns></returns>
    public static MatrixR[] MatrizSobel2D(CFantoma fanEntradaEncaixotado)
    {
      // Each slice gives a matrix two cells smaller in each direction than the volume, so a 10×12
      // slice yields 8×10. Window cell [r, c] reads voxel [nf, y + r, x + c].
      int linha = (int)fanEntradaEncaixotado.Linhas - 2;
      int coluna = (int)fanEntradaEncaixotado.Colunas - 2;
      MatrixR novaCOMatrixR = new MatrixR(linha, coluna);
      MatrixR sobelY = new MatrixR(linha, coluna);
      MatrixR[] outR = new MatrixR[fanEntradaEncaixotado.Fatias];
      int y, x, l, k;

      double[,] M1 = new double[3, 3];
      double[,] mtrHrzntSobel = Matrix_DE.Sobel3x3Horizontal;
      double[,] mtrVrtclSobel = Matrix_DE.Sobel3x3Vertical;

      //---
      for (int nf = 0; nf < fanEntradaEncaixotado.Fatias; nf++)
      {

        for (int i = 1; i < (fanEntradaEncaixotado.Linhas - 1); i++)
        {
          y = i - 1;
          l = i + 1;
          for (int j = 1; j < (fanEntradaEncaixotado.Colunas - 1); j++)
          {
            x = j - 1;
            k = j + 1;

            // Montando o vizinhança do pixel 8' em uma matriz 2D
            for (int q = y; q <= l; q++)
            {
              for (int w = x; w <= k; w++)
              {
                int tmp1 = q - y;
                int tmp2 = w - x;
                M1[tmp1, tmp2] = fanEntradaEncaixotado[nf, y + tmp1, x + tmp2];
              }
            }

            novaCOMatrixR[y, x] = Math.Abs(CEstatistica.Convolucao(mtrHrzntSobel, M1));
            sobelY[y, x] = Math.Abs(CEstatistica.Convolucao(mtrVrtclSobel, M1));
          }
        }
        // The two direction magnitudes are added with MatrixR addition, and one matrix per slice
        // is stored in outR.
        outR[nf] = novaCOMatrixR + sobelY;
      }
      return outR;
    }
    //--------------------------------------------------
    /// <summary>
    /// Versão calcual o complemento de vizinhança de sobel - não direcional 3D
    /// para uma imagem 3-Canais Blue, Green e Red
    /// </summary>
    /// <param name="name"></param>
    /// <returns></returns>
    public static MatrixR[] Array1D_MatrizesDerivadasParciaisSobelRGB(System.Drawing.Bitmap bmpEntrada)
    {
      // Uses the same one-pixel frame as MatrizSobel2D, but fills every input pixel. Output cells
      // 0 and 1 hold the horizontal and vertical responses for red, 2 and 3 for green, and 4 and 5
      // for blue. These are absolute values and are never combined into a magnitude.
      int delta = 1;
      System.Drawing.Bitmap bmp = new System.Drawing.Bitmap(bmpEntrada, new System.Drawing.Size(bmpEntrada.Width + 2 * delta, bmpEntrada.Height + 2 * delta));
      //---
      Bitmap bmpEmoldurado = Adiciona(new Point(delta, delta), bmp, bmpEntrada);
      //----------
      int i, j, k, l;
      MatrixR[] outR = new MatrixR[6];// derivadas (dV/dX, dV/dY) para cada um dos 3-canais RGB

      for (int iderivada = 0; iderivada < outR.Length; iderivada++)
        outR[iderivada] = new MatrixR(bmpEntrada.Height, bmpEntrada.Width);
      int y, x;

      double[,] M1R = new double[3, 3];
      double[,] M1G = new double[3, 3];
      double[,] M1B = new double[3, 3];
      double[,] mtrHrzntSobel = Matrix_DE.Sobel3x3Horizontal;
      double[,] mtrVrtclSobel = Matrix_DE.Sobel3x3Vertical;


      int q1, w1;
      System.Drawing.Color color;
      //---
      for (int nderivada = 0; nderivada < outR.Length; nderivada++)
      {
        //---
        for (i = 0; i < bmpEntrada.Height; i++)
        {
          y = i - delta;
          l = i + delta;
          for (j = 0; j < bmpEntrada.Width; j++)
          {
            x = j - delta;
            k = j + delta;

            // Montando o vizinhança do pixel derivado em uma matriz 2D
            for (int q = y; q <= l; q++)
            {
              for (int w = x; w <= k; w++)
              {
                q1 = q - y;
                w1 = w - x;
                // q and w run from one below to one above the input pixel, and the delta shift
                // maps them into framed coordinates, so framed rows i to i + 2 are centred on
                // input row i.
                color = bmpEmoldurado.GetPixel(w + delta, q + delta);
                M1R[q1, w1] = color.R;
                M1G[q1, w1] = color.G;
                M1B[q1, w1] = color.B;
              }
            }
            outR[0][i, j] = Math.Abs(CEstatistica.Convolucao(mtrHrzntSobel, M1R));
            outR[1][i, j] = Math.Abs(CEstatistica.Convolucao(mtrVrtclSobel, M1R));

            outR[2][i, j] = Math.Abs(CEstatistica.Convolucao(mtrHrzntSobel, M1G));
            outR[3][i, j] = Math.Abs(CEstatistica.Convolucao(mtrVrtclSobel, M1G));

            outR[4][i, j] = Math.Abs(CEstatistica.Convolucao(mtrHrzntSobel, M1B));
            outR[5][i, j] = Math.Abs(CEstatistica.Convolucao(mtrVrtclSobel, M1B));
          }
        }
      }
      return outR;
    }
    #endregion
    #endregion
  }
}
