/*
 * Wraps a System.Drawing Bitmap with grey-level and colour pixel operations. Many constructors
 * load pixels from files, dialogs, matrices, fills or other images. Most per-pixel work goes
 * through the indexer and ToByte, which reduce a colour to one byte, so grey-level histograms,
 * neighbour counts, region statistics and monochrome conversions all share that byte view. Static
 * helpers build images from tiles, colour planes, text files, WPF bitmap sources and DICOM or SGI
 * inputs, or write derived files back out.
 */
using System;
using System.Linq;

using System.Windows.Forms;
using System.Drawing;

using System.Printing;

using System.Collections;
using System.Collections.Generic;

using System.IO;

namespace QualaLor
{
  public partial class CBitmap
  {
    #region Construtores

    public CBitmap(Int32 width, Int32 height)
    {
      // Bmp must be assigned before InicializaDimensoes runs, since every constructor calls it
      // right after Bmp is set.
      Bmp = new Bitmap(width, height); InicializaDimensoes();
    }
    public CBitmap(System.Drawing.Size szi2dEntrada) : this(szi2dEntrada.Width, szi2dEntrada.Height)
    {
    }
    /// <summary>
    /// Keeps a caller-supplied Graphics alongside the new blank bitmap; nothing in this class draws
    /// with it.
    /// </summary>
    public CBitmap(System.Drawing.Size szi2dEntrada, Graphics grForma) : this(szi2dEntrada)
    {
      GRForma = grForma;
    }
    public CBitmap(System.Windows.Point ptr2dEntrada) : this(CPointCollection.ToSizeWF(ptr2dEntrada))
    {
    }
    public CBitmap(Bitmap bmpEntrada)
    {
      // Works on a clone, so the caller may dispose bmpEntrada afterwards without affecting this
      // instance.
      Bmp = (bmpEntrada.Clone() as Bitmap); InicializaDimensoes();
    }
    public CBitmap(CBitmap cbmpEntrada, System.Drawing.Size szi2dEntrada) : this(szi2dEntrada)
    {
      // The chained constructor first builds a blank bitmap of the target size; it is then
      // replaced by a copy of the source scaled to szi2dEntrada by the Bitmap(Image, Size)
      // constructor.
      Bmp = new Bitmap(cbmpEntrada.Bmp, szi2dEntrada);
    }
    public CBitmap(CBitmap cbmpEntrada, Int32 width, Int32 height) : this(cbmpEntrada, new System.Drawing.Size(width, height))
    {
    }
    public CBitmap(System.Drawing.Size szi2dEntrada, System.Drawing.Imaging.PixelFormat formatoPixel) : this(szi2dEntrada)
    {
      // Replaces the bitmap from the chained constructor with one in the requested pixel format,
      // using the Width and Height that constructor left.
      Bmp = new Bitmap(Width, Height, formatoPixel);
    }
    public CBitmap(Int32 width, Int32 height, System.Drawing.Imaging.PixelFormat formatoPixel) : this(new System.Drawing.Size(width, height), formatoPixel)
    {
    }
    public CBitmap(byte idFundo, System.Drawing.Size szi2dEntrada) : this(szi2dEntrada)
    {
      // Paints every pixel with the grey colour whose R, G and B all equal idFundo, one SetPixel
      // call at a time.
      for (int i = 0; i < Height; i++)
      {
        for (int j = 0; j < Width; j++) this[j, i] = System.Drawing.Color.FromArgb(idFundo, idFundo, idFundo);
      }
    }
    public CBitmap(System.Drawing.Color corFundo, System.Drawing.Size szi2dEntrada) : this(szi2dEntrada)
    {
      for (int i = 0; i < Height; i++)
      {
        for (int j = 0; j < Width; j++) this[j, i] = corFundo;
      }
    }
    public CBitmap(System.Drawing.Image imagemEntrada) : this(imagemEntrada.Size)
    {
      // The image is stored by reference, not copied; the as cast yields null when the Image is
      // not a Bitmap.
      Bmp = imagemEntrada as Bitmap;
    }
    public CBitmap(System.Drawing.Image imagemEntrada, System.Drawing.Size szi2dEntrada) : this(new CBitmap(imagemEntrada), szi2dEntrada)
    {
    }
    public CBitmap(string strNomeCompletoArquivoImagem)
    {
      // Rejects the name before any disk access; otherwise Image.FromFile loads the file and
      // applies any embedded colour management.
      if (!CStringMistas.EStringNaoNulaENaoVazia(strNomeCompletoArquivoImagem)) throw new ArgumentException("Nome de arquivo inválido!!!");
      Bmp = Image.FromFile(strNomeCompletoArquivoImagem, true) as Bitmap; InicializaDimensoes();
    }
    public CBitmap(ref string strNomeCompletoArquivoImagem)
    {
      // The ref parameter is overwritten with the name returned by
      // ObtemNomeCompletoArquivoBMP_Open, so the caller learns which file was loaded.
      strNomeCompletoArquivoImagem = ObtemNomeCompletoArquivoBMP_Open();
      Bmp = Image.FromFile(strNomeCompletoArquivoImagem, true) as Bitmap; InicializaDimensoes();
    }
    public CBitmap(ref string strNomeCompletoArquivoImagem, string strTituloDlg)
    {
      strNomeCompletoArquivoImagem = ObtemNomeCompletoArquivoBMP_Open(strTituloDlg);
      Bmp = Image.FromFile(strNomeCompletoArquivoImagem, true) as Bitmap; InicializaDimensoes();
    }
    public CBitmap(OpenFileDialog dlgOpenBMP) : this(dlgOpenBMP.FileName)
    {
      // The dialog passed in is released here once its FileName has been read, so the caller must
      // not reuse it.
      CForm.LiberaEAnula(dlgOpenBMP);
    }
    /// <summary>
    /// Matrix columns become image width and matrix rows become image height.
    /// </summary>
    public CBitmap(MatrixR mtr2dEntrada) : this(mtr2dEntrada.Cols, mtr2dEntrada.Rows)
    {
      // The matrix's min and max define the line through (min, 0) and (max, 255); each entry is
      // mapped along it, so with min 10 and max 30 an entry of 20 maps to 127.5 before ToColor.
      var pMinMax = CEstatistica.Ptr2dMinMax(mtr2dEntrada);
      var pIni = new System.Windows.Point(pMinMax.X, 0);
      var pFin = new System.Windows.Point(pMinMax.Y, 255);
      for (int i = 0; i < Height; i++)
      {
        for (int j = 0; j < Width; j++)
          this[j, i] = CConverteWF.ToColor(CMatematica.InterpolacaoLinear(mtr2dEntrada[i, j], pIni, pFin));
      }
    }

    #endregion Construtores

    #region Propriedades
    /// <summary>
    /// Defaults to SomaInterpolacao; no member in this file reads it.
    /// </summary>
    public EnumOperacoesMatematicas ENUMOPMatematicas { get; set; } =
      EnumOperacoesMatematicas.SomaInterpolacao;
    public Int32 Width { get; set; }
    public Int32 Height { get; set; }

    public Bitmap Bmp { get; set; }
    private System.Drawing.Size size;
    /// <summary>
    /// Stored separately from Bmp and never read from it; code here sizes new images from it, so it
    /// must agree with Bmp.
    /// </summary>
    public System.Drawing.Size Size { get => size; set => size = value; }
    /// <summary>
    /// Computed from Width and Height, not from Bmp's own dimensions.
    /// </summary>
    public Int32 NPIXELS { get => Width * Height; }
    public System.Drawing.Imaging.ImageFormat RawFormat { get => Bmp.RawFormat; }
    public System.Drawing.Imaging.PixelFormat PixelFormat { get => Bmp.PixelFormat; }
    public Graphics GRForma { get; set; }

    #endregion Propriedades

    /// <summary>
    /// Arguments are column then row, matching Bitmap.GetPixel(x, y).
    /// </summary>
    public System.Drawing.Color this[int jcoluna, int ilinha]
    {
      get
      {
        // The position from PosicaoPixelAtual must lie in 0..NPIXELS-1, or the getter throws
        // before touching the bitmap.
        var n = PosicaoPixelAtual(ilinha, jcoluna);
        if (n < 0 || !(n < NPIXELS))
          throw new ArgumentOutOfRangeException(nameof(n), n, "n está fora do intervalo!");
        return Bmp.GetPixel(jcoluna, ilinha);
      }
      set
      {
        // The setter has no range check of its own; an out-of-range pixel is rejected by
        // Bitmap.SetPixel.
        Bmp.SetPixel(jcoluna, ilinha, value);
      }
    }
    public static CBitmap operator +(CBitmap cbmpe, CBitmap cbmpd)
    => SomaPixelAPixel(cbmpe, cbmpd);
    public static CBitmap operator -(CBitmap cbmpe, CBitmap cbmpd)
    => SubtracaoPixelAPixel(cbmpe, cbmpd);
    public static CBitmap operator *(CBitmap cbmpe, CBitmap cbmpd)
    => MultiplicacaoPixelAPixel(cbmpe, cbmpd);
    /// <summary>
    /// Division maps to the saturating pixel-by-pixel variant.
    /// </summary>
    public static CBitmap operator /(CBitmap cbmpe, CBitmap cbmpd)
    => DivisaoPAPSaturacao(cbmpe, cbmpd);
    /// <summary>
    /// Scans the 3x3 window around (ilinha, jcoluna), skipping cells outside the image, and counts
    /// only cells in the same row or column, the centre included, whose grey byte equals idVizinho;
    /// the result is 0..5.
    /// </summary>
    public int ContaVizinhos5(byte idVizinho, int ilinha, int jcoluna)
    {
      var neq = 0;
      int yi = 0, yf = Height - 1;
      int xi = 0, xf = Width - 1;
      for (int i = ilinha - 1; i <= ilinha + 1; i++)
      {
        for (int j = jcoluna - 1; j <= jcoluna + 1; j++)
        {
          //################
          if (j < xi || j > xf) continue;
          //################
          if (i < yi || i > yf) continue;
          //################
          byte p = ToByte(j, i);
          // Of the nine window cells only the centre and its four edge neighbours pass this test.
          if (p == idVizinho)
            if (i == ilinha || j == jcoluna) neq++;
          //################
        }
      }
      return neq;
    }
    /// <summary>
    /// Builds a 256-bin grey histogram: point X is the level and Y the number of pixels with that
    /// level.
    /// </summary>
    public CPointCollection ContaCT()
    {
      Point[] ppc =
          new Point[256];
      for (int i = 0; i < ppc.Length; i++)
        ppc[i] = new Point(i, 0);
      for (int i = 0; i < Height; i++)
      {
        for (int j = 0; j < Width; j++)
        {
          var bid = ToByte(j, i);
          // Bin n is created with X equal to n, so the search always stops at n equal to bid.
          for (int n = 0; n < ppc.Length; n++)
            if (bid == ppc[n].X)
            {
              ppc[n].Y++;
              break;
            }
        }
      }
      var cp = CPointCollection.ToCPointCollection(ppc);
      return cp;
    }
    /// <summary>
    /// Uses the same clipped 3x3 window as ContaVizinhos5 but counts only the four diagonal cells,
    /// because a cell passes only when both row and column differ from the centre; the result is
    /// 0..4.
    /// </summary>
    public int ContaVizinhos9(byte idVizinho, int ilinha, int jcoluna)
    {
      var neq = 0;
      int yi = 0, yf = Height - 1;
      int xi = 0, xf = Width - 1;
      for (int i = ilinha - 1; i <= ilinha + 1; i++)
      {
        for (int j = jcoluna - 1; j <= jcoluna + 1; j++)
        {
          //################
          if (j < xi || j > xf) continue;
          //################
          if (i < yi || i > yf) continue;
          //################
          byte p = ToByte(j, i);
          if (i != ilinha && j != jcoluna)
            if (p == idVizinho) neq++;
          //################
        }
      }
      return neq;
    }
    /// <summary>
    /// Counts pixels whose grey byte equals nct; a value outside 0..255 never matches and gives 0.
    /// </summary>
    public int ContaCT(int nct)
    {
      var neq = 0;
      for (int i = 0; i < Height; i++)
      {
        for (int j = 0; j < Width; j++)
          if (nct == ToByte(j, i)) neq++;
      }
      return neq;
    }
    /// <summary>
    /// Turns the histogram into a cumulative distribution divided by the pixel count, so the last
    /// point's Y is 1 for any non-empty image; counts 2, 3, 5 on 10 pixels give 0.2, 0.5, 1.0.
    /// </summary>
    public  CPointCollection ContaAcumCT()
    {
      var ciInicial = ContaCT();
      var cf = new double[ciInicial.Count];

      // ContaCT always returns 256 bins, so element 0 exists.
      cf[0] = ciInicial[0].Y;
      for (int i = 1; i < cf.Length; i++)
        cf[i] = cf[i - 1] + ciInicial[i].Y;

      var cfNor = new CPointCollection();
      int n = NPIXELS;
      for (int i = 0; i < cf.Length; i++)
        cfNor.Add(new System.Windows.Point(i, cf[i] / n));
      return cfNor;
    }
    /// <summary>
    /// With zero-count bins dropped, the count equals the number of distinct grey levels present.
    /// </summary>
    public int ContaFreqElementosImagemMono()
    => ContaPixels(false, false).Count;
    public int ContaId(byte idEntrada)
    {
      int n = 0;
      byte nct;
      for (int i = 0; i < Height; i++)
      {
        for (int j = 0; j < Width; j++)
        {
          nct = ToByte(j, i);
          if (idEntrada == nct) n++;
        }
      }
      return n;
    }
    public static int ContaId_CBitmap(byte nctEntrada, string strNomeArquivoJPG)
    {
      int n = 0; byte id;
      // Each call loads the file afresh and disposes the image after counting.
      var cbmp = new CBitmap(strNomeArquivoJPG);
      for (int i = 0; i < cbmp.Height; i++)
      {
        for (int j = 0; j < cbmp.Width; j++)
        {
          id = CConverteWF.ToByte(cbmp[j, i]);
          if (nctEntrada == id) n++;
        }
      }
      cbmp.Dispose();
      return n;
    }
    public static int ContaId_CBitmaps(byte nctAtual, string[] strsNomesArquivosBMP)
    {
      var n = 0;
      // Adds the per-file counts of nctAtual across all named files.
      for (int c = 0; c < strsNomesArquivosBMP.Length; c++)
        n += ContaId_CBitmap(nctAtual, strsNomesArquivosBMP[c]);
      return n;
    }
    public static CPointCollection ContaPixels(
      bool bRetornarContagemNula, bool bUsarTabelaCoresSistema,
      string strNomeCompletoArquivoJPG
    )
    {
      var cbmp = new CBitmap(strNomeCompletoArquivoJPG);
      return cbmp.ContaPixels(bRetornarContagemNula, bUsarTabelaCoresSistema);
    }
    public static CPointCollection[] ContaPixels(
      bool bUsarTabelaCoresSistema,
      string[] strsNomeCompletoArquivoJPG
    )
    {
      var cc = CPointCollection.CriaInicializaArray1D_CPointCollection(strsNomeCompletoArquivoJPG.Length);
      CBitmap cbmp;
      for (int nct = 0; nct < cc.Length; nct++)
      {
        cbmp = new CBitmap(strsNomeCompletoArquivoJPG[nct]);
        // Keeps zero-count bins so every file yields 256 aligned points.
        cc[nct] = cbmp.ContaPixels(true, bUsarTabelaCoresSistema);
      }
      return cc;
    }
    public CPointCollection ContaPixels(bool bUsarTabelaCoresSistema)
    {
      // The system table is fetched even when it is not used.
      var tabCoresSistema = RgbColor.TabelaCoresSistema();
      int ijP;
      byte nct;

      nct = 0;
      System.Windows.Point[] ptr = new System.Windows.Point[256];
      for (ijP = 0; ijP < 256; ijP++)
        ptr[ijP] = new System.Windows.Point(ijP, 0);
      for (ijP = 0; ijP < Bmp.Height; ijP++)
      {
        for (int jiP = 0; jiP < Bmp.Width; jiP++)
        {
          // Reads Bmp directly, bypassing the indexer's range check, and loops over Bmp's own
          // height and width.
          var c = Bmp.GetPixel(jiP, ijP);
          if (bUsarTabelaCoresSistema)
          {
            // In table mode the bin is the colour's index in the system table, matched on R, G and
            // B only; a colour matching no entry raises an exception when the last entry is
            // reached.
            for (int i = 0; i < tabCoresSistema.Length; i++)
            {
              if (tabCoresSistema[i].R == c.R
                && tabCoresSistema[i].G == c.G
                && tabCoresSistema[i].B == c.B)
              {
                nct = (byte)i;
                break;
              }
              else if (i == tabCoresSistema.Length - 1)
                throw new Exception("A imagem contém cores que\nnão pertencem à Tabela de Cores do Sistema!");
            }
          }
          else
            nct = CConverteWF.ToByte(c);

          // As in ContaCT, bin ijcs has X equal to ijcs, so this search ends at the bin for nct.
          for (Int32 ijcs = 0; ijcs < ptr.Length; ijcs++)
          {
            if (nct == ptr[ijcs].X)
            {
              ptr[ijcs].Y++; break;
            }
          }
        }
      }
      var cpRetorno = CPointCollection.ToCPointCollection(ptr);
      return cpRetorno;
    }
    public CPointCollection ContaPixels(bool bRetornarContagemNula, bool bUsarTabelaCoresSistema)
    {
      var cp = ContaPixels(bUsarTabelaCoresSistema);
      // When zero counts are not wanted, only levels with at least one pixel are copied, in
      // ascending order.
      if (bRetornarContagemNula) return cp;
      else
      {
        var cpRetorno = new CPointCollection();
        for (int i = 0; i < cp.Count; i++)
        {
          if (cp[i].Y != 0)
            cpRetorno.Add(cp[i]);
        }
        return cpRetorno;
      }
    }
    public void  ContagensPixels(
      bool bRetornarContagemNula, bool bUsarTabelaCoresSistema, string strNomeCompletoArquivoSaidaTXT
    )
    {
      // The total is computed and discarded.
      var soma=0.0;
      ContagensPixels(bRetornarContagemNula,
        bUsarTabelaCoresSistema, strNomeCompletoArquivoSaidaTXT, out soma);
    }
    public void ContagensPixels(
      bool bRetornarContagemNula, bool bUsarTabelaCoresSistema,
      string strNomeCompletoArquivoSaidaTXT, out double soma
    )
    {
      var cpTonsCinzasOcorrencia = ContaPixels(bRetornarContagemNula, bUsarTabelaCoresSistema);

      // The total is cast to int before being stored in the double.
      soma = (int)cpTonsCinzasOcorrencia.ToDouble(
        false, CMatematica.Soma);

      var strwTxt = CListString.CriaEscritorArquivoTexto(strNomeCompletoArquivoSaidaTXT);
      // The count column's format is derived from the largest possible count, Width * Height.
      string strMaxOcorrencias = CStringMistas.StrDnMax(Width * Height);
      // Writes one line per level: the level formatted with StrDn(3), its count, and its share of
      // the total formatted with StrFn(5).
      for (int i = 0; i < cpTonsCinzasOcorrencia.Count; i++)
        strwTxt.WriteLine(string.Format("{0} {1} {2}",
          ((int)cpTonsCinzasOcorrencia[i].X).ToString(CStringMistas.StrDn(3)),
          ((int)cpTonsCinzasOcorrencia[i].Y).ToString(strMaxOcorrencias),
          (cpTonsCinzasOcorrencia[i].Y / soma).ToString(CStringMistas.StrFn(5))
          ));
      strwTxt.Flush(); strwTxt.Close();
    }
    /// <summary>
    /// For each row (bLinhas true) or each column, averages the non-zero grey bytes and rounds;
    /// rows or columns that are entirely zero are left out, so the X values can have gaps.
    /// </summary>
    public CPointCollection ObtemColecaoPtr2DTonsCinzaMedios(bool bLinhas)
    {
      var cp = new CPointCollection();
      double id; int neq; byte nct;
      if (bLinhas)
      {
        for (int i = 0; i < Height; i++)
        {
          id = 0.0; neq = 0;
          for (int j = 0; j < Width; j++)
          {
            nct = ToByte(j, i);
            // Zero counts as background and affects neither the sum nor the divisor: bytes 0, 10,
            // 20 average to 15, not 10.
            if (nct == 0) continue;
            id += nct; neq++;
          }
          if (neq > 0)
          {
            // Math.Round rounds halves to even, so 12.5 becomes 12.
            id = Math.Round(id / neq, 0);
            cp.Add(i, id);
          }
        }
      }
      else
      {
        for (int j = 0; j < Width; j++)
        {
          id = 0.0; neq = 0;
          for (int i = 0; i < Height; i++)
          {
            nct = ToByte(j, i);
            if (nct == 0) continue;
            id += nct; neq++;
          }
          if (neq > 0)
          {
            id = Math.Round(id / neq, 0);
            cp.Add(j, id);
          }
        }
      }
      return cp;
    }
    public CBitmap ConverteBMPparaCMYK()
    {
      // Redraws the image into a new 24-bit RGB bitmap using high-quality compositing, smoothing
      // and bicubic interpolation.
      var cbmpD = new CBitmap(Size, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
      var grFig = Graphics.FromImage(cbmpD.Bmp);

      grFig.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
      grFig.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
      grFig.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
      var rtRectangular = new Rectangle(0, 0, Width, Height);
      grFig.DrawImage(Bmp, rtRectangular);
      var cbmpSaida = cbmpD.Clone();
      // Disposes the temporary graphics and bitmap and also this instance, so the caller must use
      // only the returned clone.
      grFig.Dispose(); cbmpD.Dispose(); Dispose();
      return cbmpSaida;
    }
    public CBitmap ConverteBMPparaBMP_Quadrado(byte idFundo, int dimSaida)
    {
      // The square target comes from CriaEInicia, given dimSaida for both sides and idFundo as the
      // third coordinate.
      var bmpSaida = CriaEInicia(new System.Windows.Media.Media3D.Point3D(dimSaida, dimSaida, idFundo), System.Drawing.Imaging.PixelFormat.Format24bppRgb);
      // The offset is half the size difference per axis: positive means the source is smaller and
      // is pasted centred, negative means the source is larger and its centre is cropped; integer
      // division truncates, so a difference of -3 gives -1.
      var ptr0 = new Point((bmpSaida.Width - Width) / 2, (bmpSaida.Height - Height) / 2);
      if (ptr0.X >= 0 && ptr0.Y >= 0)
      {
        for (int i = 0; i < Height; i++)
        {
          for (int j = 0; j < Width; j++)
            bmpSaida[j + ptr0.X, i + ptr0.Y] = this[j, i];
        }
      }
      else if (ptr0.X >= 0 && ptr0.Y < 0)
      {
        for (int i = 0; i < bmpSaida.Height; i++)
        {
          for (int j = 0; j < Width; j++)
            bmpSaida[j + ptr0.X, i] = this[j, i - ptr0.Y];
        }
      }
      else if (ptr0.X < 0 && ptr0.Y >= 0)
      {
        for (int i = 0; i < Height; i++)
        {
          for (int j = 0; j < bmpSaida.Width; j++)
            bmpSaida[j, i + ptr0.Y] = this[j - ptr0.X, i];
        }
      }
      else
      {
        for (int i = 0; i < bmpSaida.Height; i++)
        {
          for (int j = 0; j < bmpSaida.Width; j++)
            bmpSaida[j, i] = this[j - ptr0.X, i - ptr0.Y];
        }
      }
      // The assembled square is passed through CentralizaBMP with the same background before being
      // returned.
      return bmpSaida.CentralizaBMP(idFundo);
    }
    public CBitmap ConversaoImagemMonocromatica()
    {
      // Each pixel's grey byte is written to R, G and B alike.
      var cbmp2 = new CBitmap(Size);
      byte nct;
      for (var i = 0; i < Height; i++)
      {
        for (var j = 0; j < Width; j++)
        {
          nct = ToByte(j, i);
          cbmp2[j, i] = System.Drawing.Color.
            FromArgb(nct, nct, nct);
        }
      }
      return cbmp2;
    }
    /// <summary>
    /// Both shortcuts use the whole image as the region of interest.
    /// </summary>
    public System.Drawing.Color[] CoresMinMedMaxROI()=>CoresMinMedMaxROI(new Rectangle(new Point(0, 0), Size));
    public System.Drawing.Color CorMedia()=>CorMediaROI(new Rectangle(new Point(0, 0), Size));
    /// <summary>
    /// Scans the whole image but keeps only pixels whose row lies in Top..Bottom and whose column
    /// lies in Left..Right, with Bottom and Right excluded.
    /// </summary>
    public System.Drawing.Color CorMediaROI(Rectangle retROI)
    {
      double rMedio = 0.0, gMedio = 0.0, bMedio = 0.0; 
      System.Drawing.Color cor;

      int neq = 0;
      for (int i = 0; i < Height; i++)
      {
        for (int j = 0; j < Width; j++)
        {
          //#######################
          if (i < retROI.Top || i >= retROI.Bottom) continue;
          if (j < retROI.Left || j >= retROI.Right) continue;
          //#######################
          neq++;
          cor = this[j, i];
          rMedio += cor.R; gMedio += cor.G; bMedio += cor.B;
          //#######################
        }
      }
      //#######################
      var rm = (byte)Math.Min(255, rMedio / neq);
      var gm = (byte)Math.Min(255, gMedio / neq);
      var bm = (byte)Math.Min(255, bMedio / neq);
      return System.Drawing.Color.FromArgb(rm, gm, bm);
    }
    /// <summary>
    /// Returns three colours: per-channel minimum, mean from CorMediaROI and per-channel maximum,
    /// each channel taken on its own, so the min or max colour may match no actual pixel.
    /// </summary>
    public System.Drawing.Color[] CoresMinMedMaxROI(Rectangle retROI)
    {
      var cormed = CorMediaROI(retROI);
      // Starting values mean an empty region gives minimum white and maximum black.
      byte rMin = 0xFF, rMax = 0x00;
      byte gMin = 0xFF, gMax = 0x00;
      byte bMin = 0xFF, bMax = 0x00;
      System.Drawing.Color cr;

      int neq = 0;
      for (int i = 0; i < Height; i++)
      {
        for (int j = 0; j < Width; j++)
        {
          //#######################
          if (i < retROI.Top || i >= retROI.Bottom) continue;
          if (j < retROI.Left || j >= retROI.Right) continue;  
          //#######################
          neq++;
          cr = this[j, i];
          rMin = Math.Min(rMin, cr.R); gMin = Math.Min(gMin, cr.G); bMin = Math.Min(bMin, cr.B);
          rMax = Math.Max(rMax, cr.R); gMax = Math.Max(gMax, cr.G); bMax = Math.Max(bMax, cr.B);
          //#######################
        }
      }
      //#######################
      return new System.Drawing.Color[]{
        System.Drawing.Color.FromArgb(rMin, gMin, bMin),
        cormed,
        System.Drawing.Color.FromArgb(rMax, gMax, bMax)};
    }
    /// <summary>
    /// Every tile is assumed to share the size of tile [0, 0]; array dimension 0 counts tile rows
    /// and dimension 1 tile columns.
    /// </summary>
    public static CBitmap ToCBitmapLadrilhado(CBitmap[,] mtCBMPMultiplo)
    {
      int widthMtCBMPUnitario = mtCBMPMultiplo[0, 0].Width;
      int heightMtCBMPUnitario = mtCBMPMultiplo[0, 0].Height;
      // With 2 tile rows by 3 tile columns of 10x8 tiles, the result is 30 wide and 16 tall.
      var cbmpBlocos = new CBitmap(
          mtCBMPMultiplo.GetLength(1) * widthMtCBMPUnitario,
          mtCBMPMultiplo.GetLength(0) * heightMtCBMPUnitario
      );
      CBitmap cbmp;
      for (int ib = 0; ib < mtCBMPMultiplo.GetLength(0); ib++)
      {
        for (int jb = 0; jb < mtCBMPMultiplo.GetLength(1); jb++)
        {
          cbmp = mtCBMPMultiplo[ib, jb];
          //############
          for (int i = 0; i < heightMtCBMPUnitario; i++)
          {
            int ie = ib * heightMtCBMPUnitario + i;
            for (int j = 0; j < widthMtCBMPUnitario; j++)
            {
              // Tile (1, 2) pixel (4, 5) lands at column 24, row 13 of the result.
              int je = jb * widthMtCBMPUnitario + j;
              cbmpBlocos[je, ie] = cbmp[j, i];
            }
          }
          //############
        }
      }
      return cbmpBlocos;
    }
    public static void ToCBitmap_DLGDICOMs(
        CForm forma, string strExecucao, string strNomeCompletoArquivoEntradaDICOM)
    {
      // Shows the progress text and a wait cursor on the supplied form before the batch begins.
      forma.AtualizaJanelaEFixaCursorEspera(strExecucao);
      //#########################
      var strDirNomeArqDcm = Path.GetDirectoryName(strNomeCompletoArquivoEntradaDICOM);
      string strMasc = CStringMistas.StrExtensaoComAsteriscoEPonto(strNomeCompletoArquivoEntradaDICOM);
      // Picks every file in the input's directory that has the input's extension, sorted by name,
      // so the chosen file is only a sample of the series.
      var strsArqsDcm = Directory.GetFiles(strDirNomeArqDcm, strMasc);
      Array.Sort(strsArqsDcm);
      //#########################
      string strExtDestino = CStringMistas.strPonto + CForm.dicionarioFormatoImagem[EnumImageFormat.jpg];
      var strNomeArqSemPontoExt = Path.GetFileNameWithoutExtension(strNomeCompletoArquivoEntradaDICOM);
      // Outputs go next to the inputs as the input name plus Saida, a zero-padded number from 1
      // upward, and a JPEG extension.
      var strNomeCompletoArquivoSaida = strDirNomeArqDcm + Path.DirectorySeparatorChar + strNomeArqSemPontoExt + "Saida";
      var strQtdeDgts = CStringMistas.StrDnMax(strsArqsDcm.Length);
      CBitmap cbmp;
      string strNomeCompletoArquivoSaidaTmp;
      for (int i = 0; i < strsArqsDcm.Length; i++)
      {
        cbmp = new CBitmap(ReadDicomFileAndCreateBmp(strsArqsDcm[i]));
        //#########################
        strNomeCompletoArquivoSaidaTmp =
          strNomeCompletoArquivoSaida + (i + 1).ToString(strQtdeDgts) + strExtDestino;
        // Each image is saved and released before the next file is read, so only one slice is held
        // at a time.
        cbmp.Save(strNomeCompletoArquivoSaidaTmp, System.Drawing.Imaging.ImageFormat.Jpeg);
        CBitmap.LiberaEAnula(cbmp);
      }
    }
    public static CBitmap ToCBitmap_DICOM(EnumImplementacaoDICOM enumImplementacaoDICOM,
      string strNomeCompletoArquivoEntradaDICOM)
    {
      CBitmap cbmp = null;
      // Any other enum value leaves the result null.
      if (enumImplementacaoDICOM == EnumImplementacaoDICOM.DICOM_Kugle2012)
        cbmp = ToCBitmap_DICOM_Kugle2012(strNomeCompletoArquivoEntradaDICOM);
      else if (enumImplementacaoDICOM == EnumImplementacaoDICOM.DICOM_AmarnathEtAl2013)
        cbmp = new CBitmap(ReadDicomFileAndCreateBmp(strNomeCompletoArquivoEntradaDICOM));
      return cbmp;
    }
    public static CBitmap ToCBitmap_DICOM_Kugle2012(string strNomeCompletoArquivoEntradaDICOM)
    {
      CBitmap cbmp = null;
      System.Drawing.Bitmap bmp = null;
      try
      {
        //############
        DicomFile iod;
        CTSliceInfo cts;
        //############
        iod = new DicomFile(strNomeCompletoArquivoEntradaDICOM);   //load the IOD
        cts = new CTSliceInfo(iod.XDocument, iod.FileName);        //parse it

        // The decoded BitmapSource is converted to a GDI+ Bitmap; the CBitmap constructor clones
        // it, so the intermediate can be released in finally.
        bmp = ToCBitmap(cts.GetPixelBufferAsBitmap());
        cbmp = new CBitmap(bmp);
      }
      finally
      {
        LiberaEAnula(bmp);
      }
      return cbmp;
    }
    public static Bitmap ReadDicomFileAndCreateBmp(
  string fileName)
    {
      //##########
      var vdicom = new VisualizarDICOM();
      var imagepanelControl = new ImagePanelControl();
      Bitmap bmpRetorno;
      DicomDecoder dicomDecoder = new DicomDecoder();
      var listaPixel8 = new List<byte>(); var listaPixel16 = new List<ushort>();
      var listaPixelColorida = new List<byte>();
      //##########
      dicomDecoder.DicomFileName = fileName;
      //##########
      int width, height, bitsAllocated, samplesPerPixel = 0;
      double windowCentre, windowWidth = 0; bool signedImage;
      // Only files the decoder classifies as DICOM 3 or the old DICOM type are processed; any
      // other file returns null.
      if (dicomDecoder.typeofDicomFile == TypeOfDicomFile.Dicom3File ||
          dicomDecoder.typeofDicomFile == TypeOfDicomFile.DicomOldTypeFile)
      {
        try
        {
          width = dicomDecoder.width; height = dicomDecoder.height;
          bitsAllocated = dicomDecoder.bitsAllocated;
          windowCentre = dicomDecoder.windowCentre;
          windowWidth = dicomDecoder.windowWidth;
          samplesPerPixel = dicomDecoder.samplesPerPixel;
          signedImage = dicomDecoder.signedImage;
          imagepanelControl.NewImage = true;
          // The three branches cover 8-bit grey, 16-bit grey and 8-bit three-sample colour; other
          // combinations skip SetParameters.
          if (samplesPerPixel == 1 && bitsAllocated == 8)
          {
            dicomDecoder.GetPixels8(ref listaPixel8);

            int minPixelValue8 = listaPixel8.Min(), maxPixelValue8 = listaPixel8.Max();
            if (dicomDecoder.signedImage)
            {
              // For 8-bit data the signed flag leaves the window centre unchanged.
              windowCentre = windowCentre - 0;
            }

            // A window width of almost zero is replaced by the full pixel range.
            if (Math.Abs(windowWidth) < 0.001)
            {
              windowWidth = maxPixelValue8 - minPixelValue8;
            }
            // A zero centre, or one outside the pixel range, is replaced by the integer midpoint:
            // values 100..900 with width 0 and centre 0 give width 800 and centre 500.
            if (windowCentre == 0 || minPixelValue8 > windowCentre || maxPixelValue8 < windowCentre)
            {
              windowCentre = (maxPixelValue8 + minPixelValue8) / 2;

            }
            imagepanelControl.SetParameters(ref listaPixel8, width, height,
                                    windowWidth, windowCentre, samplesPerPixel,
                                    true, vdicom);
          }
          if (samplesPerPixel == 1 && bitsAllocated == 16)
          {
            dicomDecoder.GetPixels16(ref listaPixel16);
            int minPixelValue16 = listaPixel16.Min(), maxPixelValue16 = listaPixel16.Max();
            if (dicomDecoder.signedImage)
            {
              // Signed 16-bit centres are shifted by 32768 before the range checks.
              windowCentre = windowCentre + 32768;
            }

            if (Math.Abs(windowWidth) < 0.001)
            {
              windowWidth = maxPixelValue16 - minPixelValue16;
            }
            if (windowCentre == 0 || minPixelValue16 > windowCentre || maxPixelValue16 < windowCentre)
            {
              windowCentre = (maxPixelValue16 + minPixelValue16) / 2;

            }
            imagepanelControl.Signed16Image = dicomDecoder.signedImage;
            imagepanelControl.SetParameters(ref listaPixel16, width, height,
                                    windowWidth, windowCentre, true, vdicom);
          }

          if (samplesPerPixel == 3 && bitsAllocated == 8)
          {
            dicomDecoder.GetPixels24(ref listaPixelColorida);
            imagepanelControl.SetParameters(ref listaPixelColorida, width, height,
                                    windowWidth, windowCentre, samplesPerPixel,
                                    true, vdicom);
          }
        }
        finally
        {
          CForm.LiberaEAnula(vdicom);
          CForm.LiberaEAnula(imagepanelControl);
        }

        // The panel's bitmap is cloned so the returned image is independent of the panel.
        bmpRetorno = imagepanelControl.bmp.Clone() as Bitmap;
      }
      else
      {
        return null;
      }
      return bmpRetorno;
    }
    public CBitmap ToCBitmap_Monochromatic()
    {
      var cbmp2 = new CBitmap(Size);
      byte nct;
      for (var i = 0; i < cbmp2.Height; i++)
      {
        for (var j = 0; j < cbmp2.Width; j++)
        {
          nct = ToByte(j, i);
          cbmp2[j, i] = System.Drawing.Color.
            FromArgb(nct, nct, nct);
        }
      }
      return cbmp2;
    }
    public static CBitmap ToCBitmap_RGB(bool bSaidaMonocromatica,
      CBitmap cbmpR, CBitmap cbmpG, CBitmap cbmpB)
    {
      var cbmp = new CBitmap(cbmpR.Size);
      System.Drawing.Color cor;
      byte nct;
      for (int i = 0; i < cbmp.Height; i++)
      {
        for (int j = 0; j < cbmp.Width; j++)
        {
          // Takes red from cbmpR, green from cbmpG and blue from cbmpB at the same position; the
          // output size comes from cbmpR, so the other two must be at least as large.
          cor = System.Drawing.Color.FromArgb(cbmpR[j, i].R, cbmpG[j, i].G,
            cbmpB[j, i].B);
          if (bSaidaMonocromatica)
          {
            // Optionally collapses the combined colour to its grey byte.
            nct = CConverteWF.ToByte(cor);
            cor = System.Drawing.Color.FromArgb(nct, nct, nct);
          }
          cbmp[j, i] = cor;
        }
      }
      return cbmp;
    }
    public static CBitmap ToCBitmap_HSI(CBitmap cbmpMatizacao, CBitmap cbmpSaturacao,
      CBitmap cbmpIntensidade)
    {
      var cbmp = new CBitmap(cbmpMatizacao.Size);
      double matizacao, saturacao, intensidade;
      RgbColor crgb;
      for (int i = 0; i < cbmp.Height; i++)
      {
        for (int j = 0; j < cbmp.Width; j++)
        {
          // Each plane's grey byte is turned into hue, saturation or intensity by RgbColor, and
          // RgbColor.ToCRGB converts the triple back to RGB.
          matizacao = RgbColor.ObtemMatizacao(CConverteWF.ToByte(cbmpMatizacao[j, i]));
          saturacao = RgbColor.ObtemSaturacaoOuIntensidade(CConverteWF.ToByte(cbmpSaturacao[j, i]));
          intensidade = RgbColor.ObtemSaturacaoOuIntensidade(CConverteWF.ToByte(cbmpIntensidade[j, i]));
          crgb = RgbColor.ToCRGB(matizacao, saturacao, intensidade);
          cbmp[j, i] = System.Drawing.Color.FromArgb(crgb.R, crgb.G, crgb.B);
        }
      }
      return cbmp;
    }
    public static CBitmap ToCBitmap(System.Windows.Point  ptr2dLarguraAlturaSaida,
      string strNomeArquivoTXT)
    {
      //sendo guardadas as cores em escala de cinza em um TXT

      var cbmpSaida = new CBitmap(ptr2dLarguraAlturaSaida);
      string strPxl; string strtmp;


      // Any exception, such as a missing line, an unparsable token or a value outside 0..255, is
      // caught and shown in a message box, and the partly filled image is returned.
      try
      {
        var lermNumeros = CListString.CriaLeitorArquivoTexto(strNomeArquivoTXT);
        int nroCorFundo, posfinproxpixel, ncms;

        for (int i = 0; i < cbmpSaida.Height; i++)
        {
          // One text line supplies one image row.
          strPxl = lermNumeros.ReadLine();

          posfinproxpixel = 0;
          for (int j = 0; j < cbmpSaida.Width; j++)
          {
            #region trecho em que se busca robustez à quebra de linhas
            //percorre os digitos do numero ate o primeiro espaco
            ncms = 0;
            // Advances over the characters of one token, counting its length in ncms, so the
            // Substring below cuts out exactly that token.
            while (posfinproxpixel < strPxl.Length)
            {
              if (strPxl[posfinproxpixel] != CStringMistas.cEspacoBranco
                && strPxl[posfinproxpixel] != CStringMistas.cTabulacao
                && strPxl[posfinproxpixel] != CStringMistas.cProximaLinha)
              {
                posfinproxpixel++; ncms++;
              }
              else break;
            }
            // For "12 7\t255" the tokens are 12, 7 and 255 in turn; a line that starts with a
            // separator yields an empty first token, which Convert.ToInt32 rejects.
            strtmp = strPxl.Substring(posfinproxpixel - ncms, ncms);

            //em seguida, pula até o espaco apos os pixels
            while (posfinproxpixel < strPxl.Length)
            {
              if (strPxl[posfinproxpixel] == CStringMistas.cEspacoBranco
                || strPxl[posfinproxpixel] == CStringMistas.cTabulacao
                || strPxl[posfinproxpixel] == CStringMistas.cProximaLinha)
              {
                posfinproxpixel++; ncms++;
              }
              else break;
            }
            #endregion

            nroCorFundo = Convert.ToInt32(strtmp);
            cbmpSaida[j, i] = System.Drawing.Color.FromArgb(nroCorFundo, nroCorFundo, nroCorFundo);

          }
        }

        lermNumeros.Close();
      }
      catch (Exception erro) { System.Windows.MessageBox.Show(erro.Message); }

      return cbmpSaida;
    }

    public static System.Drawing.Bitmap ToCBitmap(System.Windows.Media.Imaging.BitmapSource bitmapsource)
    {
      Bitmap bitmaptmp;
      // Round-trips the source through an in-memory BMP encoding to obtain a GDI+ Bitmap.
      using (var outStream = new MemoryStream())
      {
        System.Windows.Media.Imaging.BitmapEncoder encoder = new System.Windows.Media.Imaging.BmpBitmapEncoder();

        encoder.Frames.Add(System.Windows.Media.Imaging.BitmapFrame.Create(bitmapsource));
        encoder.Save(outStream);

        // A Bitmap built from a stream needs the stream to stay open, so an independent copy is
        // made before the stream is disposed.
        using (var bmpStream = new Bitmap(outStream)) bitmaptmp = new Bitmap(bmpStream);
      }

      return bitmaptmp;
    }

    public CBitmap ToCBitmap_FclfPt2(System.Windows.Point ptr2dViz, fdToR_Array2DR fd)
    {
      CBitmap cbmp = new CBitmap(Size); double[,] mtv;
      byte nct;
      for (int i = 0; i < cbmp.Height; i++)
      {
        for (int j = 0; j < cbmp.Width; j++)
        {
          // CortaMtr2d extracts the neighbourhood of pixel (j, i) sized by ptr2dViz; fd reduces it
          // to one number, which is cast to byte and written as grey.
          mtv = CortaMtr2d(j, i, ptr2dViz);
          nct = (byte)fd(mtv);
          cbmp[j, i] = Color.FromArgb(nct, nct, nct);
        }
      }
      return cbmp;
    }
    public CBitmap ToCBitmap_FclfPt2(FormaCLF fclf, fdToR_Array2DR fd)
    => ToCBitmap_FclfPt2(fclf.ToPointWPF(), fd);
    /// <summary>
    /// Goes through the indexer, so the getter's range check applies.
    /// </summary>
    public byte ToByte(int x, int y)
    => CConverteWF.ToByte(this[x, y]);
    public byte[] ToArray1DByte_HSI(int x, int y)
    => RgbColor.ToArray1DByte_HSI(this[x, y]);
    public static CBitmap ToCBitmap(EnumVisualBMP enumVisualBMP,
      string strNomeArquivoEntradaSGI, int fatia)
    {
      // The phantom is disposed once the slice image has been produced.
      var fantomaSGI = new CFantomaSGI(strNomeArquivoEntradaSGI);
      var cbmpSaida = fantomaSGI.ToCBitmap(enumVisualBMP, fatia);
      fantomaSGI.Dispose();
      return cbmpSaida;
    }
    public BitArray ToBitArray()
    {
      // The swapped local names make width count rows and height count columns, so the index i *
      // height + j is row-major: row i, column j.
      byte nct; var width = Height; var height = Width;
      var bitarray = new BitArray(NPIXELS);

      for (int i = 0; i < width; i++)
      {
        for (int j = 0; j < height; j++)
        {
          nct = ToByte(j, i);
          //tons de cinza "0" preto; "1" branco 
          bitarray[i * height + j] = nct == 0 ? false : true;
        }
      }
      return bitarray;
    }
    public MatrixR ToMatrixR() => new MatrixR(ToArray2DR());
    /// <summary>
    /// Loads the file into a temporary CBitmap and converts it through ToArray2DR.
    /// </summary>
    public static MatrixR ToMatrixR(string strNomeArquivoEntradaBMP)
    => new CBitmap(strNomeArquivoEntradaBMP).ToMatrixR();
  }
}
