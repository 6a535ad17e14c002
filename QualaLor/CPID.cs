/*
 * Builds System.Drawing bitmaps from files, DICOM slices, text grids, phantom slices, matrices and
 * bit arrays, and converts GDI+ bitmaps to WPF image sources. Most builders size the output from
 * their input and fill it pixel by pixel with GetPixel/SetPixel, writing gray as equal R, G and B.
 * The histogram methods count pixels into 256 points, one per gray level. The form-driven variants
 * write the counts and their fractions to a text file beside the chosen image. The only instance
 * state is the name-to-operation list of 3D mask operations.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;


namespace QualaLor
{
  public partial class CPID
  {
    //--------------------- Membros (esquerda: tipo; direita: estática) ------------

    #region MEMBROS_ESTATICOS

    public static string strPadraoIncioBMP = "imagem";
    public static string[] strsNomesOperacoesTroca = { "Normal", "XOR", "AND", "OR", "Mascara3D-Full" };
    static public string[] strsNomesOperacoesTrocaMC = { "00->0 Inconsistent", "01->1 SR", "02->2 RS", "03->3 Consistent" };
    /// <summary>
    /// Arrays are reference types, so this field and CBitmap.vtiRotulosMascarasLogicas_AND_OR point
    /// to the same array, and a change through either one is seen by both.
    /// </summary>
    static public int[] vtiRotulosMascarasLogicas_AND_OR = CBitmap.vtiRotulosMascarasLogicas_AND_OR;
    public static string[] strsNomesOperacoesMascara3D = { "Máscara3D: Aumenta Zone Lesões", "Máscara3D: Reduzir em Um Borda" };
    #endregion

    /// <summary>
    /// Maps each name in strsNomesOperacoesMascara3D to the CFantoma operation it runs, so a name
    /// picked from a list can be looked up directly. SortedList keeps the keys in sorted order, not
    /// in the order they were added.
    /// </summary>
    public SortedList<string, fdToSgi_2Sgi> sortedOperacaoMascara3D;

    public CPID()
    {
      // The two names added below differ. SortedList.Add throws on a duplicate key, so any new
      // entry needs a name of its own.
      sortedOperacaoMascara3D = new SortedList<string, fdToSgi_2Sgi>();
      sortedOperacaoMascara3D.Add(strsNomesOperacoesMascara3D[0], CFantoma.Mascara3D_Apaga);
      sortedOperacaoMascara3D.Add(strsNomesOperacoesMascara3D[1], CFantoma.Mascara3D_Contorno);
    }

    //--------------- Membros (somente métodos) -----------------

    #region MEMBROS_SOMENTE_METODOS: ContaPixels

    public static PointCollection ContaPixels(bool bRetornarContagemNula, bool bUsarTabelaCoresSistema, string strNomeCompletoArquivoJPG)
    {
      // The file is opened by path and decoded directly. Here the zero-count option is left to the
      // caller.
      Bitmap bmp = new Bitmap(strNomeCompletoArquivoJPG);

      return ContaPixels(bRetornarContagemNula, bUsarTabelaCoresSistema, bmp);
    }

    public static PointCollection[] ContaPixels(bool bUsarTabelaCoresSistema, string[] strsNomeCompletoArquivoJPG)
    {
      // Each slot is set to an empty collection first and then replaced by the counted result in
      // the next loop.
      PointCollection[] ptrc2d = new PointCollection[strsNomeCompletoArquivoJPG.Length];
      for (int i = 0; i < ptrc2d.Length; i++) ptrc2d[i] = new PointCollection();
      
      for (int i = 0; i < ptrc2d.Length; i++)
      {
        Bitmap bmp = ToBitmap(strsNomeCompletoArquivoJPG[i]);
        // Zero counts are kept (true), so every collection has exactly 256 points indexed by gray
        // level. ContaPixelsBMPs relies on this when it reads index w from 0 to 255.
        ptrc2d[i] = ContaPixels(true, bUsarTabelaCoresSistema, bmp);
      }

      return ptrc2d;
    }

    public static void ContaPixels(Form forma, bool bRetornarContagemNula, bool bUsarTabelaCoresSistema, OpenFileDialog dlgOpenBMP)
    {
      Bitmap bmp = ToBitmapEntrada(forma, dlgOpenBMP);
      PointCollection ptrc = ContaPixels(bRetornarContagemNula, bUsarTabelaCoresSistema, bmp);
      
      // The total pixel count is used as the divisor for each level's fraction below. For an image
      // of W×H pixels it equals W·H, because every pixel lands in exactly one level.
      int iSomaContagemPixels = (int)ptrc.ToDouble(false, CMatematica.Soma);
      string strDir = Path.GetDirectoryName(dlgOpenBMP.FileName);
      // The output file is named Ids.txt and goes in the folder of the chosen image.
      // FileMode.Create overwrites an earlier run's file.
      string strNomeArquivoSaida = strDir + "\\Ids.txt";
      FileStream fstreamSaida = new FileStream(strNomeArquivoSaida, FileMode.Create, FileAccess.Write);
      StreamWriter swriter = new StreamWriter(fstreamSaida);
      // The count column is formatted for the largest possible count, the image's total pixel
      // count.
      string strStrFormato = CString.StrFormato(bmp.Width * bmp.Height);

      // Each line holds the level as three digits, its count, and count divided by total in E3
      // notation. For example, level 7 with 50 of 10000 pixels prints "007", the count, and
      // 5.000E-003. Y is a double, so the division is not truncated.
      for (int i = 0; i < ptrc.Count; i++) swriter.WriteLine(string.Format("{0} {1} {2}", ((int)ptrc[i].X).ToString("D3"), ((int)ptrc[i].Y).ToString(strStrFormato), (ptrc[i].Y / iSomaContagemPixels).ToString("E3")));

      LiberaEAnula(bmp);
      swriter.Flush();
      swriter.Close();
      fstreamSaida.Close();
      // Shows the output path and total, then asks whether to end the program.
      CControles.FechaAplicativoWF(string.Format("Dados salvos em {0}.\n Soma das Contagens = {1}.\nDeseja fechar o programa?", strNomeArquivoSaida, iSomaContagemPixels), CControles.strMensagemBoxFim);
    }

    public static void ContaPixelsBMPs(Form forma, bool bRetornarContagemNula, bool bUsarTabelaCoresSistema, OpenFileDialog dlgOpenBMP)
    {
      // Esta rotina conta o número de pixeis por nível de cinza nas imagens BMPs selecionadas pelo 'dlgOpenBMP'

      CControles.AtualizaJanelaEFixaCursorEspera(forma);
      // The caption is saved here because the loop below overwrites it with progress text. It is
      // put back at the end.
      string strSavedText = forma.Text;

      string strDir = Path.GetDirectoryName(dlgOpenBMP.FileName) + CString.strBarraInclinadaEsquerda;
      string strExtensao = Path.GetExtension(dlgOpenBMP.FileName);
      // Only the selected names that have the same extension as the first selected file are kept,
      // through ObtemNomesArquivos.
      string[] strsnomesArquivos = dlgOpenBMP.FileNames.ObtemNomesArquivos(strExtensao);
      // All names have already been copied out of the dialog, so it can be handed to
      // CIO.LiberaEAnula at this point.
      CIO.LiberaEAnula(dlgOpenBMP);

      int iLenghtArrayStrArquivos = strsnomesArquivos.Length;
      // Accumulator for the sum over all images: point i has X = i and Y = the running count for
      // gray level i.
      System.Drawing.Point[] ipt = new System.Drawing.Point[256];
      for (int i = 0; i < ipt.Length; i++) ipt[i] = new System.Drawing.Point(i, 0);

      // Conta os pixels em cada BMP para todas as cores possíveis numa imagem 8-bits:

      PointCollection[] ptrc2d = ContaPixels(bUsarTabelaCoresSistema, strsnomesArquivos);

      for (int i = 0; i < strsnomesArquivos.Length; i++)
      {
        forma.Text = string.Format("Contando pixels na {0}a de {1} imagens...", i + 1, iLenghtArrayStrArquivos);
        for (int w = 0; w < ipt.Length; w++)
        {
          // ptrc2d[i] has all 256 levels in order, so index w is level w in both arrays. The X
          // comparison therefore always matches, and only nonzero counts are added.
          var vtPointC = ptrc2d[i];
          System.Windows.Point ptr2d = vtPointC[w];
          var x1 = ipt[w].X;
          var x2 = (int)ptr2d.X;
          if (x1 == x2 && ptr2d.Y != 0) ipt[w].Y += (int)ptr2d.Y;
        }
      }

      // The grand total is the sum of all images' pixel counts, used below to turn each level into
      // a fraction.
      double iSomaContagemPixels = ipt.ToPointCollection().ToDouble(false, CMatematica.Soma);                                                                  // Soma as contagens em 'ipt'
      // strDir already ends with the separator, so the file Ids.dat is placed directly in the
      // images' folder.
      string strSumCont = strDir + "Ids.dat";
      FileStream fstreamSaida = new FileStream(strSumCont, FileMode.Create, FileAccess.Write);
      StreamWriter swriter = new StreamWriter(fstreamSaida);
      Bitmap bmpi = ToBitmap(strsnomesArquivos[0]);
      // The first image's size times the file count gives the widest count the column must hold,
      // provided all images share that size.
      string strStrFormato = CString.StrFormato(bmpi.Width * bmpi.Height * iLenghtArrayStrArquivos);
      // The fraction is the division by the grand total, and E3 prints it with three decimals.
      // Unlike the single-image writer, levels with a zero count are skipped.
      for (int i = 0; i < ipt.Length; i++) if (ipt[i].Y != 0) swriter.WriteLine(string.Format("{0} {1} {2}", ipt[i].X.ToString("D3"), ipt[i].Y.ToString(strStrFormato), (ipt[i].Y / iSomaContagemPixels).ToString("E3"))); // O '.ToString("E3")' faz a normalização probabilística dos elementos
      swriter.Flush();
      swriter.Close();
      fstreamSaida.Close();

      // Puts back the saved caption and the default cursor before the closing prompt.
      CControles.RestabeleceLegendaCursorPadroes(forma, strSavedText);
      CControles.FechaAplicativoWF(string.Format("Dados salvos em {0}.\n Soma das Contagens = {1}.\nDeseja fechar o programa?", strSumCont, iSomaContagemPixels), CControles.strMensagemBoxFim);
    }

    public static PointCollection ContaPixels(bool bUsarTabelaCoresSistema, Bitmap bmp)
    {
      // The system color table is fetched even when it is not used. With bUsarTabelaCoresSistema
      // set, a pixel's level is its index in this table, matched on R, G and B only.
      vtCores vtc = CRGB.TabelaCoresSistema();
      int w, h, idPixel = 0;
      System.Windows.Point[] ipt = new System.Windows.Point[256];
      // ipt[w].X is set to w, so the level-to-slot search below always lands on slot idPixel.
      for (w = 0; w < 256; w++) ipt[w] = new System.Windows.Point(w, 0);
      for (h = 0; h < bmp.Height; h++)
      {
        for (w = 0; w < bmp.Width; w++)
        {
          System.Drawing.Color cor = bmp.GetPixel(w, h);

          if (bUsarTabelaCoresSistema)
          {
            for (int i = 0; i < vtc.Length; i++)
            {
              if (!(vtc[i].R == cor.R && vtc[i].G == cor.G && vtc[i].B == cor.B))
              {
                // Reaching the last table entry without a match means the color is not in the
                // table, and the whole count stops with an exception.
                if (i == vtc.Length -1) throw new Exception("A imagem contém cores que\nnão pertencem à Tabela de Cores do Sistema!");
                else continue;
              }

              // The index is cast to byte, so only the first 256 table entries map to distinct
              // levels.
              idPixel = (byte)i;
              break;
            }
          }
          else idPixel = cor.ToByte();

          // Linear search for the slot whose X equals the level. Because X equals the index, this
          // finds ipt[idPixel], and every level from 0 to 255 has a slot.
          for (int i = 0; i < ipt.Length; i++)
          {
            if (idPixel == ipt[i].X)
            {
              ipt[i].Y += 1;
              break;
            }
          }
        }
      }

      return ipt.ToPointCollection();
    }

    public static PointCollection ContaPixels(bool bRetornarContagemNula, bool bUsarTabelaCoresSistema, Bitmap bmp)
    {
      PointCollection ptrc0 = ContaPixels(bUsarTabelaCoresSistema, bmp);

      // With zero counts kept, the result always has 256 points. Otherwise only levels that occur
      // are kept, in ascending order, so an index no longer equals a gray level.
      if (bRetornarContagemNula) return ptrc0;
      else
      {
        PointCollection ptrc = new PointCollection();
        for (int i = 0; i < ptrc0.Count; i++) if (ptrc0[i].Y != 0) ptrc.Add(ptrc0[i]);

        return ptrc;
      }
    }
    #endregion

    #region MEMBROS_SOMENTE_METODOS: CriacaoDeImagens

    #region Criação de Imagens: 'Bitmap'

    public static Bitmap ToBitmap(System.Drawing.Size sizeiLarguraAlturaBMP) { return new Bitmap(sizeiLarguraAlturaBMP.Width, sizeiLarguraAlturaBMP.Height); }

    /// <summary>
    /// The WPF point's X is the width and its Y the height, each truncated to int.
    /// </summary>
    public static Bitmap ToBitmap(System.Windows.Point ptr2dLarguraAlturaBMP) { return new Bitmap((int)ptr2dLarguraAlturaBMP.X, (int)ptr2dLarguraAlturaBMP.Y); }

    public static Bitmap ToBitmap(System.Drawing.Size sizeiLarguraAlturaBMP, System.Drawing.Imaging.PixelFormat formatoPixel) { return new Bitmap(sizeiLarguraAlturaBMP.Width, sizeiLarguraAlturaBMP.Height, formatoPixel); }

    /// <summary>
    /// Creates a bitmap of the given size with every pixel set to gray idFundo, for example 128
    /// gives RGB(128,128,128).
    /// </summary>
    public static Bitmap ToBitmap(byte idFundo, System.Drawing.Size sizeiLarguraAlturaBMP)
    {
      Bitmap bmp = ToBitmap(sizeiLarguraAlturaBMP);

      for (int h = 0; h < bmp.Height; h++)
      {
        for (int w = 0; w < bmp.Width; w++) bmp.SetPixel(w, h, System.Drawing.Color.FromArgb(idFundo, idFundo, idFundo));
      }

      return bmp;
    }

    public static Bitmap ToBitmap(System.Drawing.Color corFundo, System.Drawing.Size sizeiLarguraAlturaBMP)
    {
      Bitmap bmp = ToBitmap(sizeiLarguraAlturaBMP);

      for (int h = 0; h < bmp.Height; h++)
      {
        for (int w = 0; w < bmp.Width; w++) bmp.SetPixel(w, h, corFundo);
      }
      return bmp;
    }

    /// <summary>
    /// Joins a grid of tiles into one bitmap. The grid's first index is the tile row and the second
    /// the tile column. Tile size comes from tile [0,0], so every tile must be at least that large.
    /// For example, 2 rows by 3 columns of 10×20 tiles give a 30×40 bitmap.
    /// </summary>
    public static Bitmap ToBitmapLadrilhado(Bitmap[,] mtBMPMultiplo)
    {
      int iWLadrilho = mtBMPMultiplo[0, 0].Width;
      int iHLadrilho = mtBMPMultiplo[0, 0].Height;

      System.Drawing.Bitmap bmp = new Bitmap(mtBMPMultiplo.GetLength(1) * iWLadrilho, mtBMPMultiplo.GetLength(0) * iHLadrilho);

      Bitmap bmpColuna;
      int hColuna, wColuna;
      for (int h = 0; h < mtBMPMultiplo.GetLength(0); h++)
      {
        for (int w = 0; w < mtBMPMultiplo.GetLength(1); w++)
        {
          bmpColuna = mtBMPMultiplo[h, w];
          for (int hh = 0; hh < iHLadrilho; hh++)
          {
            for (int ww = 0; ww < iWLadrilho; ww++)
            {
              // Places tile pixel (hh, ww) at its offset inside the full image. For example, tile
              // row 1, tile column 2, hh=5 and ww=3 with 10×20 tiles goes to row 1·20+5=25 and
              // column 2·10+3=23.
              hColuna = h * iHLadrilho + hh;
              wColuna = w * iWLadrilho + ww;
              bmp.SetPixel(wColuna, hColuna, bmpColuna.GetPixel(ww, hh));
            }
          }
        }
      }

      return bmp;
    }

    public static System.Drawing.Bitmap ToBitmap_DLGBMP(OpenFileDialog dlgOpenBMP)
    {
      // The file is loaded before the dialog is handed to CIO.LiberaEAnula, because FileName is
      // read from it first.
      System.Drawing.Bitmap bmp = ToBitmap(dlgOpenBMP.FileName);
      CIO.LiberaEAnula(dlgOpenBMP);

      return bmp;
    }

    /// <summary>
    /// Converts every file in the chosen file's folder that has the same extension, not only the
    /// chosen one, into a JPG series in that folder.
    /// </summary>
    public static void ToBitmap_DLGDICOMs(OpenFileDialog dlgOpenDICOM)
    {
      string strDir = Path.GetDirectoryName(dlgOpenDICOM.FileName);
      string strExtensao = CString.StrExtensaoComAsteriscoEPonto(dlgOpenDICOM.FileName);
      string[] strsNomesArquivosDCM = Directory.GetFiles(strDir, strExtensao);
      // Sorting the names fixes the slice order, which sets the sequence number each slice gets in
      // its output name.
      Array.Sort(strsNomesArquivosDCM);
      string strExtensaoSaida = "." + CIO.dicionarioFormatoImagem[EnumImageFormat.jpg];
      string strNomeBase = CString.StrNomeBase(dlgOpenDICOM.FileName);
      string strStrSaida = strDir + CString.strBarraInclinadaEsquerda + strNomeBase + "Saida"; // Por exemplo, o NomeBase poderia ser '0003_' que é o primero caracter de uma imagem em DICOM.
      string strFormatoArqNome = CString.StrFormato(strsNomesArquivosDCM.Length);
      Bitmap bmpi;
      string strNomeArquivoSaida;
      for (int idNomeArquivo = 0; idNomeArquivo < strsNomesArquivosDCM.Length; idNomeArquivo++)
      { // Todas as fatias do arquivo DICOM são salvas em JPG com numeração seqüencial, com tantos dígitos quantos forem necessários para o número de fatias:
        bmpi = ReadDicomFileAndCreateBmp(strsNomesArquivosDCM[idNomeArquivo]);
        // Output numbers start at 1 and use the format built from the slice count, so all names in
        // a series share the same width.
        strNomeArquivoSaida = strStrSaida + (idNomeArquivo + 1).ToString(strFormatoArqNome) + strExtensaoSaida;
        bmpi.Save(strNomeArquivoSaida, System.Drawing.Imaging.ImageFormat.Jpeg);
        // Each slice bitmap is disposed right after saving, so only one decoded slice is held at a
        // time.
        bmpi.Dispose();
      }
    }

    /// <summary>
    /// Selects the decoder by enum value. A value that matches neither branch returns null.
    /// </summary>
    public static Bitmap ToBitmap_DLGDICOM(EnumImplementacaoDICOM enumImplementacaoDICOM, OpenFileDialog dlgOpenDICOM)
    {
      Bitmap bmp = null;
      if (enumImplementacaoDICOM == EnumImplementacaoDICOM.DICOM_Kugle2012) bmp = ToBitmap_DLGDICOM_Kugle2012(dlgOpenDICOM);
      else if (enumImplementacaoDICOM == EnumImplementacaoDICOM.DICOM_AmarnathEtAl2013) bmp = ReadDicomFileAndCreateBmp(dlgOpenDICOM.FileName);

      return bmp;
    }

    public static Bitmap ToBitmap_DLGDICOM_Kugle2012(OpenFileDialog dlgOpenDICOM)
    {
      IOD iod = new IOD(dlgOpenDICOM.FileName);
      CTSliceInfo ctSlice = new CTSliceInfo(iod.XDocument, iod.FileName);
      // The decoder's pixel buffer is converted to a GDI+ bitmap by the BitmapSource overload of
      // ToBitmap.
      Bitmap bmp = ToBitmap(ctSlice.GetPixelBufferAsBitmap());

      return bmp;
    }

    /// <summary>
    /// Decodes one DICOM file into a bitmap through ImagePanelControl. Window width and center come
    /// from the file and are corrected when unusable. The three pixel layouts (8-bit gray, 16-bit
    /// gray, 8-bit three-sample color) are tested separately and at most one matches. For any other
    /// layout, SetParameters is not called.
    /// </summary>
    public static Bitmap ReadDicomFileAndCreateBmp(string fileName)
    {
      VisualizarDICOM imgCraft = new VisualizarDICOM();
      ImagePanelControl imagePanel = new ImagePanelControl();
      DicomDecoder cdicmDcdr = new DicomDecoder();
      List<Byte> l8bitImage = new List<Byte>();
      List<UInt16> l16bitImage = new List<UInt16>();
      List<Byte> l24bitImage = new List<Byte>();
      cdicmDcdr.DicomFileName = fileName;
      int intWidth, intHeight, intBitsAllocated, intMaxPixelValue, intMinPixelValue, intSamplesPerPixel;
      double dblCenter, dblWidth;
      bool blnSigned;
      switch (cdicmDcdr.typeofDicomFile)
      {
        case TypeOfDicomFile.Dicom3File:
        case TypeOfDicomFile.DicomOldTypeFile:
          {
            intWidth = cdicmDcdr.width;
            intHeight = cdicmDcdr.height;
            intBitsAllocated = cdicmDcdr.bitsAllocated;
            dblCenter = cdicmDcdr.windowCentre;
            dblWidth = cdicmDcdr.windowWidth;
            intSamplesPerPixel = cdicmDcdr.samplesPerPixel;
            blnSigned = cdicmDcdr.signedImage;
            imagePanel.NewImage = true;
            if ((intSamplesPerPixel == 1) && (intBitsAllocated == 8))
            {
              cdicmDcdr.GetPixels8(ref l8bitImage);
              intMinPixelValue = l8bitImage.Min();
              intMaxPixelValue = l8bitImage.Max();
              if (cdicmDcdr.signedImage)
              {
                // Subtracting 0 leaves the center unchanged for signed 8-bit data. Compare the
                // 16-bit branch, which shifts by 32768.
                dblCenter = dblCenter - (0);
              }
              // A width of almost zero is replaced by the data's full range. For example, pixels
              // from 100 to 301 give a width of 201.
              if (Math.Abs(dblWidth) < 0.001)
              {
                dblWidth = intMaxPixelValue - intMinPixelValue;
              }
              // A center of 0, or one outside the pixel range, is reset to the range midpoint. The
              // sum is halved in integer arithmetic, so 100 and 301 give 200.
              if ((dblCenter == 0) || ((intMinPixelValue > dblCenter) || (intMaxPixelValue < dblCenter)))
              {
                dblCenter = (intMaxPixelValue + intMinPixelValue) / 2;
              }
              imagePanel.SetParameters(ref l8bitImage, intWidth, intHeight, dblWidth, dblCenter, intSamplesPerPixel, true, imgCraft);
            }
            if ((intSamplesPerPixel == 1) && (intBitsAllocated == 16))
            {
              cdicmDcdr.GetPixels16(ref l16bitImage);
              intMinPixelValue = l16bitImage.Min();
              intMaxPixelValue = l16bitImage.Max();
              if (cdicmDcdr.signedImage)
              {
                // Signed 16-bit centers are moved up by 32768, the same offset that maps the range
                // -32768..32767 onto 0..65535.
                dblCenter = dblCenter - (-32768);
              }
              if (Math.Abs(dblWidth) < 0.001)
              {
                dblWidth = intMaxPixelValue - intMinPixelValue;
              }
              if ((dblCenter == 0) || ((intMinPixelValue > dblCenter) || (intMaxPixelValue < dblCenter)))
              {
                dblCenter = (intMaxPixelValue + intMinPixelValue) / 2;
              }
              // The panel is told the sign of the data before SetParameters, so the value is set
              // when the parameters are applied.
              imagePanel.Signed16Image = cdicmDcdr.signedImage;
              imagePanel.SetParameters(ref l16bitImage, intWidth, intHeight, dblWidth, dblCenter, true, imgCraft);
            }
            if (intSamplesPerPixel == 3 && intBitsAllocated == 8)
            {
              cdicmDcdr.GetPixels24(ref l24bitImage);
              // Color data is passed with the file's window values as they are, without the range
              // corrections used for gray images.
              imagePanel.SetParameters(ref l24bitImage, intWidth, intHeight, dblWidth, dblCenter, intSamplesPerPixel, true, imgCraft);
            }
            break;
          }
        default:
          {
            if (cdicmDcdr.typeofDicomFile == TypeOfDicomFile.DicomUnknownTransferSyntax)
            {
              // A file the decoder recognizes but whose transfer syntax it cannot read gets a
              // warning. Any other unreadable file gets an error message.
              System.Windows.Forms.MessageBox.Show("O arquivo DICOM com este Transfer Syntax não pode ser carregado.", "Cuidado", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            else
            {
              System.Windows.Forms.MessageBox.Show("O arquivo não pode ser aberto. Ele não contém uma imagem DICOM.", "Erro", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            // After the message, a placeholder image is still built so that a bitmap is returned.
            // It is the panel's size minus 25 in each direction and filled with gray 240.
            intSamplesPerPixel = 1;
            intWidth = imagePanel.Width - 25;
            intHeight = imagePanel.Height - 25;
            int intNumPixelsEm8Bits = intWidth * intHeight;                                                           // Número total de pixels
            for (int i = 0; i < intNumPixelsEm8Bits; i++) l8bitImage.Add(240);
            // The placeholder window is 256 wide and centered at 127, since Byte.MaxValue / 2 is
            // integer division.
            dblWidth = Byte.MaxValue + 1;
            dblCenter = Byte.MaxValue / 2;

            imagePanel.SetParameters(ref l8bitImage, intWidth, intHeight, dblWidth, dblCenter, intSamplesPerPixel, true, imgCraft);
            break;
          }
      }

      // The result is whatever bitmap the panel built in SetParameters.
      return imagePanel.bmp;
    }

    /// <summary>
    /// Each output pixel is the input pixel's byte value written as equal R, G and B.
    /// </summary>
    public static Bitmap ToBitmap_Monochromatic(Bitmap bmpEntrada)
    {
      Bitmap bmpSaida = ToBitmap(bmpEntrada.Size);
      byte idNivelCinza;
      for (int h = 0; h < bmpSaida.Height; h++)
      {
        for (int w = 0; w < bmpSaida.Width; w++)
        {
          idNivelCinza = bmpEntrada.GetPixel(w, h).ToByte();
          bmpSaida.SetPixel(w, h, System.Drawing.Color.FromArgb(idNivelCinza, idNivelCinza, idNivelCinza));
        }
      }
      return bmpSaida;
    }

    /// <summary>
    /// Takes red from bmpR, green from bmpG and blue from bmpB at each position. The output has
    /// bmpR's size, so the other two must be at least that large.
    /// </summary>
    public static Bitmap ToBitmap_RGB(bool bSaidaMonocromatica, Bitmap bmpR, Bitmap bmpG, Bitmap bmpB)
    {
      Bitmap bmpSaida = ToBitmap(bmpR.Size);
      System.Drawing.Color corOut;
      byte idNivelCinza;
      for (int h = 0; h < bmpSaida.Height; h++)
      {
        for (int w = 0; w < bmpSaida.Width; w++)
        {
          corOut = System.Drawing.Color.FromArgb(bmpR.GetPixel(w, h).R, bmpG.GetPixel(w, h).G, bmpB.GetPixel(w, h).B);
          if (bSaidaMonocromatica)
          {
            // In monochrome mode, the combined color is reduced to one gray byte and written back
            // as equal R, G and B.
            idNivelCinza = corOut.ToByte();
            corOut = System.Drawing.Color.FromArgb(idNivelCinza, idNivelCinza, idNivelCinza);
          }
          bmpSaida.SetPixel(w, h, corOut);
        }
      }
      return bmpSaida;
    }

    public static Bitmap ToBitmap_HSI(Bitmap bmpMatizacao, Bitmap bmpSaturacao, Bitmap bmpIntensidade)
    {
      // Matizacao: de (0ª até 360º -> gira em volta de uma circunferência de raio unitário); a matização começa do 1ª quadrante do circulo trigonométrico e prossegue em sentido anti-horário.
      // Saturacao: de 0 até 1 (linear -> cresce no eixo esquerda-direita da circuferência de raio unitario).
      // Intensidade: de 0 até 1 (linear -> cresce 'para cima' perpendicularmente ao plano da circuferência de raio unitario).
      
      Bitmap bmpSaida = new Bitmap(bmpMatizacao.Width, bmpMatizacao.Height);

      double idMatizacao,idSaturacao, idIntensidade;
      for (int h = 0; h < bmpSaida.Height; h++)
      {
        for (int w = 0; w < bmpSaida.Width; w++)
        {
          // Each channel image gives one byte per pixel, which CRGB scales into its hue or
          // saturation/intensity range before ToCRGB turns the triple into RGB.
          idMatizacao = CRGB.ObtemMatizacao((bmpMatizacao.GetPixel(w, h)).ToByte());
          idSaturacao = CRGB.ObtemSaturacaoOuIntensidade((bmpSaturacao.GetPixel(w, h)).ToByte());
          idIntensidade = CRGB.ObtemSaturacaoOuIntensidade((bmpIntensidade.GetPixel(w, h)).ToByte());

          CRGB rgbAux = CRGB.ToCRGB(idMatizacao, idSaturacao, idIntensidade);

          bmpSaida.SetPixel(w, h, System.Drawing.Color.FromArgb(rgbAux.R, rgbAux.G, rgbAux.B));
        }
      }
      return bmpSaida;
    }

    public static Bitmap ToBitmap_FclfR(EnumVisualBMP enumVisual, FormaCLF fclf, CFantoma fan)
    {
      // The shape's value is truncated to int and passed as the slice number to the EnumVisualBMP,
      // int, CFantoma overload.
      double dId = fclf.ToDouble();

      return ToBitmap(enumVisual, (int)dId, fan);
    }
    #endregion

    #region Criação de Imagens: Bitmap File TXT

    /// <summary>
    /// Reads one text line per row and one whitespace-separated integer per column into a gray
    /// bitmap of the requested size. Any exception, such as a short file, a bad number or a value
    /// over 255, is shown in a message box, and the partly filled bitmap is still returned.
    /// </summary>
    public static Bitmap ToBitmap(System.Windows.Point ptr2dLarguraAlturaSaida, string strNomeArquivoTXT)
    {
      Bitmap bmpSaida = CPID.ToBitmap(ptr2dLarguraAlturaSaida);

      try
      {
        FileStream fstreamEntrada = new FileStream(strNomeArquivoTXT, FileMode.Open, FileAccess.Read);
        StreamReader sreader = new StreamReader(fstreamEntrada);
        string strLinha, strValor;
        int idNivelCinza, ilenStrValor, isubIndice, iTamanhoMaiorPalavra;
        for (int h = 0; h < bmpSaida.Height; h++)
        {
          strLinha = sreader.ReadLine();
          isubIndice = 0;
          for (int w = 0; w < bmpSaida.Width; w++)
          {
            // isubIndice is where the next token starts in the line. ilenStrValor scans forward
            // from there, and iTamanhoMaiorPalavra counts the characters used by this column.
            ilenStrValor = isubIndice;
            iTamanhoMaiorPalavra = 0;
            // Esta rotina extrai os valores numéricos de uma linha lida no arquivo TXT:
            while (true)
            {
              if (ilenStrValor < strLinha.Length && (strLinha[ilenStrValor] != CString.cEspacoBranco && strLinha[ilenStrValor] != CString.cTabulacao && strLinha[ilenStrValor] != CString.cProximaLinha))
              {
                ilenStrValor++;
                iTamanhoMaiorPalavra++;
              }
              else
              {
                // The token is the run just passed. Trailing blanks are then added to the same
                // count, so isubIndice jumps past both. For "12  7", column 0 reads "12", skips
                // two spaces and moves isubIndice to 4, where "7" starts.
                strValor = strLinha.Substring(ilenStrValor - iTamanhoMaiorPalavra, iTamanhoMaiorPalavra);
                while (ilenStrValor < strLinha.Length && (strLinha[ilenStrValor] == CString.cEspacoBranco || strLinha[ilenStrValor] == CString.cTabulacao || strLinha[ilenStrValor] == CString.cProximaLinha))
                { // Procede o descarte de espaços em branco, se foi o caso...
                  ilenStrValor++;
                  iTamanhoMaiorPalavra++;
                }
                isubIndice += iTamanhoMaiorPalavra;
                break;
              }
            }
            // A line that starts with a blank gives an empty token for its first column.
            // Convert.ToInt32 rejects it and the catch is reached.
            idNivelCinza = Convert.ToInt32(strValor);
            bmpSaida.SetPixel(w, h, System.Drawing.Color.FromArgb(idNivelCinza, idNivelCinza, idNivelCinza));
          }
        }
        fstreamEntrada.Close();
        sreader.Close();
      }
      catch (Exception excecao)
      {
        System.Windows.MessageBox.Show(excecao.Message);
      }

      return bmpSaida;
    }
    #endregion

    #region Criação de Imagens: Bitmap File

    public static Bitmap ToBitmap(string strNomeArquivoImagem)
    {
      // The second argument turns on the file's embedded color management when it is loaded.
      System.Drawing.Image image = System.Drawing.Image.FromFile(strNomeArquivoImagem, true);

      // Copying into a new Bitmap makes the result independent of the loaded Image, which is then
      // handed to LiberaEAnula.
      Bitmap bmp = new Bitmap(image);
      LiberaEAnula(image);

      return bmp;
    }

    public static Bitmap ToBitmap(BitmapSource bitmapsource)
    {
      Bitmap bmp;
      // The source is encoded as BMP into memory. The stream is left open, because GDI+ reads
      // the Bitmap built on it from that stream for as long as the Bitmap lives.
      MemoryStream mstream = new MemoryStream();
      BitmapEncoder encoder = new BmpBitmapEncoder();
      // Only one frame is encoded, so a multi-frame source contributes just the given frame.
      encoder.Frames.Add(BitmapFrame.Create(bitmapsource));
      encoder.Save(mstream);
      bmp = new Bitmap(mstream);

      return bmp;
    }

    public static Bitmap[] ToArrayBitmap(string[] strsNomesArquivosBMP)
    {
      Bitmap[] vtBmp = new Bitmap[strsNomesArquivosBMP.Length];
      for (int i = 0; i < vtBmp.Length; i++) vtBmp[i] = ToBitmap(strsNomesArquivosBMP[i]);

      return vtBmp;
    }
    #endregion

    #region Criação de Imagens: Filtros por Vizinhança

    /// <summary>
    /// A neighborhood filter: for each pixel, CortaMtr2d cuts a window of size ptr2dViz around it,
    /// and fd reduces that window to one value. The value is cast to byte and written as gray, so
    /// results outside 0..255 wrap instead of saturating.
    /// </summary>
    public static Bitmap ToBitmap_FclfPt2(System.Windows.Point ptr2dViz, Bitmap bmpEntrada, fdToR_Array2DR fd)
    {
      Bitmap bmpSaida = ToBitmap(bmpEntrada.Size);
      double[,] mtrVizinhanca;
      byte idNivelCinza;
      for (int h = 0; h < bmpSaida.Height; h++)
      {
        for (int w = 0; w < bmpSaida.Width; w++)
        {
          mtrVizinhanca = CortaMtr2d(w, h, ptr2dViz, bmpEntrada);
          idNivelCinza = (byte)fd(mtrVizinhanca);
          bmpSaida.SetPixel(w, h, System.Drawing.Color.FromArgb(idNivelCinza, idNivelCinza, idNivelCinza));
        }
      }
      return bmpSaida;
    }

    public static Bitmap ToBitmap_FclfPt2(FormaCLF fclf, Bitmap bmpEntrada, fdToR_Array2DR fd)
    {
      return ToBitmap_FclfPt2(fclf.ToPointWPF(), bmpEntrada, fd);
    }
    #endregion

    #region Criação de Imagens: Fantomas

    public static Bitmap ToBitmap(int fatia, CFantomaRGB fanrgbEntrada)
    {
      // Columns give the width and rows the height. Each pixel (h, w) of the slice is converted to
      // a Color by CRGB.ToColor.
      Bitmap bmpSaida = new Bitmap((int)fanrgbEntrada.Colunas, (int)fanrgbEntrada.Linhas);
      System.Drawing.Color cor;
      for (int h = 0; h < fanrgbEntrada.Linhas; h++)
      {
        for (int w = 0; w < fanrgbEntrada.Colunas; w++)
        {
          cor = CRGB.ToColor(fanrgbEntrada[fatia, h, w]);
          bmpSaida.SetPixel(w, h, cor);
        }
      }
      return bmpSaida;
    }

    public static Bitmap ToBitmap(int fatia, CFantoma fanEntrada)
    {
      Bitmap bmpSaida = new Bitmap((int)fanEntrada.Colunas, (int)fanEntrada.Linhas);
      byte idNivelCinza;
      for (int h = 0; h < fanEntrada.Linhas; h++)
      {
        for (int w = 0; w < fanEntrada.Colunas; w++)
        {
          // The phantom's byte at (slice, row, column) is used directly as the gray level.
          idNivelCinza = fanEntrada[fatia, h, w];
          bmpSaida.SetPixel(w, h, System.Drawing.Color.FromArgb(idNivelCinza, idNivelCinza, idNivelCinza));
        }
      }
      return bmpSaida;
    }

    public static List<Bitmap> ToListBitmap(Bitmap[] vtBmpEntrada)
    {
      List<Bitmap> listaBmp = new List<Bitmap>();
      for (int i = 0; i < vtBmpEntrada.Length; i++) listaBmp.Add(vtBmpEntrada[i]);

      return listaBmp;
    }

    public static List<Bitmap> ToListBitmap(EnumVisualBMP enumVisual, CFantoma fanEntrada)
    {
      List<Bitmap> listaBmp = new List<Bitmap>();
      for (int fatia = 0; fatia < fanEntrada.Fatias; fatia++) listaBmp.Add(ToBitmap(enumVisual, fatia, fanEntrada));

      return listaBmp;
    }

    public static List<Bitmap> ToListBitmap(EnumVisualBMP enumVisual, double anguloRotacaoBMP, CFantoma fanEntrada)
    {
      List<Bitmap> listaBmp = new List<Bitmap>();
      // An angle of exactly zero skips rotation and reuses the plain list builder. Any other angle
      // rotates every slice with Rotacao.
      if (anguloRotacaoBMP == 0) listaBmp = ToListBitmap(enumVisual, fanEntrada);
      else
      {
        Bitmap bmpFatia;
        for (int fatia = 0; fatia < fanEntrada.Fatias; fatia++)
        {
          bmpFatia = ToBitmap(enumVisual, fatia, fanEntrada);
          listaBmp.Add(Rotacao(anguloRotacaoBMP, bmpFatia));
        }
      }

      return listaBmp;
    }

    /// <summary>
    /// Keeps each bitmap that ConverteParaBmpData locks alive for as long as its BitmapData, whose
    /// pixels live in that bitmap.
    /// </summary>
    internal static readonly System.Runtime.CompilerServices.ConditionalWeakTable<BitmapData, Bitmap> bitmapsDosDadosBloqueados =
      new System.Runtime.CompilerServices.ConditionalWeakTable<BitmapData, Bitmap>();

    public static System.Drawing.Imaging.BitmapData ConverteParaBmpData(int fatia, CFantomaRGB fanrgbEntrada)
    {
      Bitmap bmp = ToBitmap(fatia, fanrgbEntrada);

      // The returned data stays locked. The bitmap it came from is not returned; it lives as long
      // as the data and is released with it.
      BitmapData bmpData = bmp.LockBits(new System.Drawing.Rectangle(0, 0, bmp.Width, bmp.Height), ImageLockMode.ReadOnly, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
      // The table holds the bitmap only while the BitmapData key is reachable. Each LockBits call
      // returns a new BitmapData, so the key is never already present.
      bitmapsDosDadosBloqueados.Add(bmpData, bmp);
      return bmpData;
    }
    #endregion

    #region Criação de Imagens: Conversões WPF

    public static BitmapSource ToBitmapSource(Bitmap bitmap)
    {
      BitmapSource bmpSource;
      // GetHbitmap creates a GDI handle; the source copies its pixels, so it is deleted here.
      IntPtr hBitmap = bitmap.GetHbitmap();
      BitmapSizeOptions opcoesTamanho = BitmapSizeOptions.FromEmptyOptions();
      bmpSource = System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(hBitmap, IntPtr.Zero, Int32Rect.Empty, opcoesTamanho);
      CControles.DeleteObject(hBitmap);
      // A frozen source cannot be changed and can be used from threads other than the one that
      // created it.
      bmpSource.Freeze();

      return bmpSource;
    }

    public static ImageSource ToImageSource(Icon icone)
    {
      // The icon is drawn into a temporary bitmap to get a GDI handle. After the copy, both the
      // handle and the bitmap are released.
      Bitmap bmp = icone.ToBitmap();
      IntPtr hBitmap = bmp.GetHbitmap();

      ImageSource imgSaida = System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(hBitmap, IntPtr.Zero, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
      CControles.DeleteObject(hBitmap);
      bmp.Dispose();
      return imgSaida;
    }
    #endregion

    #region Criação de Imagens: Entrada por Formulário

    public static Bitmap ToBitmapEntrada(Form forma, OpenFileDialog dlgOpenBMP)
    {
      // The form is repainted before the wait cursor is set and the file is loaded, so pending
      // drawing shows during the load.
      forma.Update();
      forma.Cursor = Cursors.WaitCursor;

      return ToBitmap_DLGBMP(dlgOpenBMP);
    }

    public static Bitmap ToBitmapEntrada(Form forma, OpenFileDialog dlgOpenBMP, string strLegendaExecutando)
    {
      // The caption is set first, so it is shown while the image loads.
      forma.Text = strLegendaExecutando;

      return ToBitmapEntrada(forma, dlgOpenBMP);
    }

    public static Bitmap ToBitmap(Form forma, string strLegendaPadrao, OpenFileDialog dlgOpenBMP, fdToBmp_Bmp fdbmp)
    {
      Bitmap bmpEntrada = ToBitmapEntrada(forma, dlgOpenBMP);
      // The delegate produces the output from the loaded image. The input is then released and the
      // caption and cursor restored through LiberaObjetoVoltaLegedaCursorPadroes.
      Bitmap bmpSaida = fdbmp(bmpEntrada);
      LiberaObjetoVoltaLegedaCursorPadroes(forma, strLegendaPadrao, bmpEntrada);

      return bmpSaida;
    }
    #endregion

    #region Criação de Imagens: Matrizes

    public static Bitmap ToBitmap(object[,] obj2dEntrada)
    {
      // The matrix's minimum and maximum pair with gray 0 and 255 through ptMin and ptMax. Each
      // value is mapped between them, truncated to int and clamped to 0..255.
      System.Windows.Point ptMinMax = CEstatistica.Ptr2dMinMax_Obj(obj2dEntrada);
      double dMin = ptMinMax.X;
      double dMax = ptMinMax.Y;
      Bitmap bmpSaida = new Bitmap(obj2dEntrada.GetLength(1), obj2dEntrada.GetLength(0));
      int idNivelCinza;
      System.Windows.Point ptMin = new System.Windows.Point(dMin, 0);
      System.Windows.Point ptMax = new System.Windows.Point(dMax, 255);
      for (int h = 0; h < bmpSaida.Height; h++)
      {
        for (int w = 0; w < bmpSaida.Width; w++)
        {
          // Every cell is read back through its string form as an int, whatever type it holds.
          idNivelCinza = CConverte.GetValue<int>(obj2dEntrada[h, w].ToString());
          idNivelCinza = (int)CMatematica.InterpolacaoLinear(idNivelCinza, ptMin, ptMax);
          if (idNivelCinza > 255) idNivelCinza = 255;
          else if (idNivelCinza < 0) idNivelCinza = 0;
          bmpSaida.SetPixel(w, h, System.Drawing.Color.FromArgb(idNivelCinza, idNivelCinza, idNivelCinza));
        }
      }
      return bmpSaida;
    }

    public static Bitmap ToBitmap(byte byteVerdadeiro, byte byteFalso, int NLinhas, BitArray vtbit)
    {
      // Width is the bit count divided by the row count in integer division. Leftover bits are
      // ignored: 10 bits in 3 rows give 3 columns, and bit 9 is unused. A row count of 0 throws
      // DivideByZeroException.
      int iColunas = vtbit.Count / NLinhas;
      Bitmap bmpSaida = new Bitmap(iColunas, NLinhas);
      byte idNivelCinza;
      for (int h = 0; h < NLinhas; h++)
      {
        for (int w = 0; w < iColunas; w++)
        {
          // Bits are laid out row by row, so bit h·columns+w is pixel (w, h). True becomes
          // byteVerdadeiro and false becomes byteFalso.
          idNivelCinza = vtbit[h * iColunas + w] ? byteVerdadeiro : byteFalso;
          bmpSaida.SetPixel(w, h, System.Drawing.Color.FromArgb(idNivelCinza, idNivelCinza, idNivelCinza));
        }
      }
      return bmpSaida;
    }

    public static Bitmap ToBitmap(byte byteVerdadeiro, byte byteFalso, bool[,] mtbit)
    {
      // The first dimension is the row count (height) and the second the column count (width).
      // Pixel (w, h) reads mtbit[h, w].
      int iLinhas = mtbit.GetLength(0);
      int iColunas = mtbit.GetLength(1);
      Bitmap bmpSaida = new Bitmap(iColunas, iLinhas);
      byte idNivelCinza;
      for (int h = 0; h < iLinhas; h++)
      {
        for (int w = 0; w < iColunas; w++)
        {
          idNivelCinza = mtbit[h, w] ? byteVerdadeiro : byteFalso;
          bmpSaida.SetPixel(w, h, System.Drawing.Color.FromArgb(idNivelCinza, idNivelCinza, idNivelCinza));
        }
      }
      return bmpSaida;
    }

    public static Bitmap ToBitmap(EnumVisualBMP enumVisualBMP, Bitmap bmpEntrada)
    {
      Bitmap bmpSaida = ToBitmap(bmpEntrada.Size);
      int idNivelCinza;
      // Monochromatic converts each pixel to one gray byte. Any other value copies the pixels
      // unchanged into a new bitmap of the same size.
      if (enumVisualBMP == EnumVisualBMP.Monochromatic)
      {
        for (int h = 0; h < bmpSaida.Height; h++)
        {
          for (int w = 0; w < bmpSaida.Width; w++)
          {
            idNivelCinza = CConverte.ToByte(bmpEntrada.GetPixel(w, h));
            bmpSaida.SetPixel(w, h, System.Drawing.Color.FromArgb(idNivelCinza, idNivelCinza, idNivelCinza));
          }
        }
      }
      else
      {
        for (int h = 0; h < bmpSaida.Height; h++)
        {
          for (int w = 0; w < bmpSaida.Width; w++) bmpSaida.SetPixel(w, h, bmpEntrada.GetPixel(w, h));
        }
      }
      return bmpSaida;
    }
    #endregion
    #endregion
  }
}
