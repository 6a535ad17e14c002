/*
 * These CForm members build SGI phantoms from a spreadsheet of box-shaped regions, write PDF
 * reports with iTextSharp, and print them. They also print bitmaps and WPF control images across
 * pages, and open, view or convert phantom files (BIN, SGI, RGB and OBJ meshes). Most workflows
 * follow the same path: a file dialog picks the names, a FormaCLF, Planilha or ColecaoRadioButton
 * dialog collects options, then a delegate or conversion method does the work and the window
 * caption and cursor are restored with strPadrao and strFim. ImprimeImagem(string) must set
 * cbmpSaidaImpressao before its PrintPage handler Imprimir reads it, and ImprimirPapel reads
 * kitgrImpressao, which must be set first.
 */
using System;
using System.IO;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Media.Imaging;
using System.Windows.Media.Media3D;
using iTextSharp.text;
using iTextSharp.text.pdf;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Management;
using System.Windows.Forms;
using FixedDocument = System.Windows.Documents.FixedDocument;
using PageContent = System.Windows.Documents.PageContent;
using PrintCapabilities = System.Printing.PrintCapabilities;
using ImageSource = System.Windows.Media.ImageSource;
namespace QualaLor
{
  public partial class CForm : Form
  {
    #region Métodos de CForm
    /// <summary>
    /// Shows a Planilha sheet with fclf.ToInt() + 1 rows. Row 0 is "FanGeo" at the origin with ID
    /// 0, and rows 1..n are blank "Região n" rows. If the user confirms with bCalcular, each
    /// returned row becomes one CFantomaSGI box: the ID is in cell 1, the position in cells 2–4 and
    /// the size in cells 5–7. The boxes are merged into one phantom. Returns null when the sheet is
    /// closed without calculating. Example: fclf.ToInt() = 3 gives 4 rows, FanGeo plus Região 1..3.
    /// </summary>
    public CFantomaSGI FantomaVois_FclfR(FormaCLF fclf)
    {
      CFantomaSGI fanrSaida = null;
      int iCapacity = fclf.ToInt();
      // The loop below uses Capacity as the row count. This works because Capacity stays at
      // iCapacity + 1: exactly that many rows are added, so the list never has to grow.
      ArrayList listaDados = new ArrayList(iCapacity + 1);
      string[] strsCabecalho = { "Nome", "ID", "X", "Y", "Z", "Nº Colunas", "Nº Linhas", "Nº Fatias" };
      string strNomeRegiaoFormatada = "Região {0}";
      #region Adiciona Fantoma Geométrico e Regiões na listaDados
      listaDados.Add(new CLinhaWF("FanGeo", "0", "0", "0", "0", "", "", ""));
      for (int iIni = 1; iIni < listaDados.Capacity; iIni++)
        listaDados.Add(new CLinhaWF(string.Format(strNomeRegiaoFormatada, iIni), "", "", "", "", "", "", ""));
      #endregion Adiciona Fantoma Geométrico e Regiões na listaDados
      #region Invoca Planilha
      Planilha frmPlanilha = null;
      try { 
      frmPlanilha = new Planilha(Icon, listaDados,
        new AxisLabels3D(Text, "Nomes, Ids, Localizações e Dimensões"), strsCabecalho);
      frmPlanilha.ShowDialog();
      #region Se Calcular
      if (frmPlanilha.bCalcular)
      {
        // One slot per sheet row, indexed 0..iCapacity, so listaSaida must return at least that
        // many rows. Convert.ToByte throws on text that is not a number from 0 to 255. There is no
        // catch here, so the exception leaves the method after the finally block has released the
        // sheet.
        byte[] vtIdRegioes = new byte[iCapacity + 1];
        CFantomaSGI[] vtFanreg = new CFantomaSGI[vtIdRegioes.Length];
        CPoint3DCollection vtP3D = new CPoint3DCollection();
        this.Text = String.Format("Criando os {0} paralelepípedos com os dados fornecidos...", iCapacity);
        for (int iIni = 0; iIni < vtIdRegioes.Length; iIni++)
        {
          CLinhaWF linhaDados = frmPlanilha.listaSaida[iIni] as CLinhaWF;
          vtIdRegioes[iIni] = Convert.ToByte(linhaDados.Cells[1]);
          vtP3D.Add(CPoint3DCollection.ToPoint3D(linhaDados.Cells[2], linhaDados.Cells[3], linhaDados.Cells[4]));
          Size3D szi3Regiao = Size3D.ToSzi3D(linhaDados.Cells[5], linhaDados.Cells[6], linhaDados.Cells[7]);
          vtFanreg[iIni] = new CFantomaSGI(szi3Regiao, vtIdRegioes[iIni]);
        }
        // The FanGeo row is cloned to start the output. Its position vtP3D[0] is never used; each
        // later region is merged at its own point through CFantomaSGI.Adiciona, and the result of
        // each step feeds the next.
        fanrSaida = vtFanreg[0].Clone();
        for (int iIni = 1; iIni < vtIdRegioes.Length; iIni++)
        {
          this.Text = String.Format("Adicionando o {0}º paralelepípedo ao fantoma de saída...", iIni);
          fanrSaida = CFantomaSGI.Adiciona(vtP3D[iIni], fanrSaida, vtFanreg[iIni]);
        }
      }
      #endregion Se Calcular
      } finally
      {
        // Runs whether the sheet closed normally or reading a row threw, so the Planilha form is
        // always released.
        LiberaEAnula(frmPlanilha);
      }
      #endregion Invoca Planilha
      return fanrSaida;
    }
    /// <summary>
    /// Works like FantomaVois_FclfR, with two differences. When bColarDados is true, the rows come
    /// from tab-separated clipboard text instead of a blank table. Region numbers are also
    /// formatted with a pattern derived from the row count. The window is first switched to the
    /// strExecucao caption and the wait cursor.
    /// </summary>
    public CFantomaSGI FantomaVois_Fclf(bool bColarDados, FormaCLF fclf)
    {
      this.AtualizaJanelaEFixaCursorEspera(strExecucao);
      CFantomaSGI fanSaida = null;
      int iCapacity = fclf.ToInt();
      ArrayList listaDados = new ArrayList(iCapacity + 1);
      #region Adiciona Fantoma Geométrico e Regiões na listaDados
      // strFormato is computed by StrDnMax from iCapacity + 1, the row total. It is used below
      // with ToString on every region number so the names share one numeric format.
      string strNomeRegiaoFormatada = "Região {0}",
        strFormato = CStringMistas.StrDnMax(listaDados.Capacity),
        strFanGeo = "FanGeo";
      string strLinha;
      string[] strsCabecalho;
      #region Cola a Lista de Dados da Tabela
      if (bColarDados)
      {
        // Clipboard.GetText returns an empty string when the clipboard holds no text. That yields
        // no rows, and the Count check further down then skips the calculation.
        string strTextoColado = Clipboard.GetText(TextDataFormat.Text);
        // Splitting on '\r' and '\n' separately turns each CRLF into an empty entry between lines.
        // For example, "a\r\nb" gives "a", "" and "b". The empty entries are dropped by the check
        // below.
        string[] vtstrTextoColado = strTextoColado.Split('\r', '\n');
        int iLinha = 0;
        foreach (string linhaColada in vtstrTextoColado)
        {
          if (CStringMistas.EStringNaoNulaENaoVazia(linhaColada))
          {
            // A line with at least two tab-separated cells gets a generated name: FanGeo for the
            // first accepted line, then "Região " plus the line index formatted with strFormato.
            // The pasted cells follow that name. A line with fewer cells is passed whole to the
            // single-string CLinhaWF constructor.
            string[] vstrLinhaColada = linhaColada.Split('\t');
            try {
            if (vstrLinhaColada.Length >= 2)
            {
              strLinha = (iLinha == 0) ? strFanGeo : string.Format(strNomeRegiaoFormatada, iLinha.ToString(strFormato));
              listaDados.Add(new CLinhaWF(strLinha, vstrLinhaColada));
            }
            else listaDados.Add(new CLinhaWF(linhaColada));
            // iLinha only advances when the row was added. A line whose CLinhaWF construction
            // throws is reported and skipped, so the next good line takes its index and name.
            iLinha++;
            } catch (Exception) { MessageBox.Show("Erro ao ler a linha: " + linhaColada); }
          }
        }
      }
      #endregion Cola a Lista de Dados da Tabela
      #region Cria a Lista de Dados da Tabela
      else
      {
        // This is the non-paste path. It builds the same blank table as FantomaVois_FclfR, with
        // region numbers formatted by strFormato.
        listaDados.Add(new CLinhaWF(strFanGeo, "0", "0", "0", "0", "", "", ""));
        for (int iIni = 1; iIni < listaDados.Capacity; iIni++)
          listaDados.Add(new CLinhaWF(string.Format(strNomeRegiaoFormatada, iIni.ToString(strFormato)), "", "", "", "", "", "", ""));
      }
      #endregion Cria a Lista de Dados da Tabela
      #region Inicia Cabeçalho
      strsCabecalho = new string[] { "Nome", "ID", "X", "Y", "Z", "Nº Colunas", "Nº Linhas", "Nº Fatias" };
      #endregion Inicia Cabeçalho
      #endregion Adiciona Fantoma Geométrico e Regiões na listaDados
      #region Invoca Planilha
      Planilha frmPlanilha = null;
      try {
        frmPlanilha = new Planilha(Icon, listaDados,
        new AxisLabels3D(Text, "Nomes, Ids, Localizações e Dimensões"), strsCabecalho);
      frmPlanilha.ShowDialog();
      #region Se Calcular
      // The Count check matters because an empty sheet would make vtFanreg[0] out of range at the
      // Clone call below.
      if (frmPlanilha.bCalcular && frmPlanilha.listaSaida.Count > 0)
      {
        // Pasted data may hold fewer rows than iCapacity + 1; only the rows the sheet returns are read.
        byte[] vtIdRegioes = new byte[Math.Min(iCapacity + 1, frmPlanilha.listaSaida.Count)];
        CFantomaSGI[] vtFanreg = new CFantomaSGI[vtIdRegioes.Length];
        CPoint3DCollection vtP3D = new CPoint3DCollection();
        this.Text = string.Format("Criando os {0} paralelepípedos com os dados fornecidos...", iCapacity);
        for (int iIni = 0; iIni < vtIdRegioes.Length; iIni++)
        {
          CLinhaWF linhaDados = frmPlanilha.listaSaida[iIni] as CLinhaWF;
          vtIdRegioes[iIni] = Convert.ToByte(linhaDados.Cells[1]);
          vtP3D.Add(CPoint3DCollection.ToPoint3D(linhaDados.Cells[2], linhaDados.Cells[3], linhaDados.Cells[4]));
          Size3D szi3Regiao = Size3D.ToSzi3D(linhaDados.Cells[5], linhaDados.Cells[6], linhaDados.Cells[7]);
          vtFanreg[iIni] = new CFantomaSGI(szi3Regiao, vtIdRegioes[iIni]);
        }
        fanSaida = vtFanreg[0].Clone();
        for (int iIni = 1; iIni < vtIdRegioes.Length; iIni++)
        {
          this.Text = String.Format("Adicionando o {0}º paralelepípedo ao fantoma de saída...", iIni);
          fanSaida = CFantomaSGI.Adiciona(vtP3D[iIni], fanSaida, vtFanreg[iIni]);
        }
      }
      #endregion Se Calcular
      } finally
      {
        LiberaEAnula(frmPlanilha);
      }
      #endregion Invoca Planilha
      return fanSaida;
    }
    /// <summary>
    /// Asks for a PDF file name. The helper also returns the iTextSharp Document and PdfWriter
    /// through out parameters, and a null document means the dialog was cancelled. In order, the
    /// method writes the header lines, a blank line, the CTabelaMista table captioned with the grid
    /// caption in upper case, the chart image, and the constants. It then closes the file and
    /// offers to print it.
    /// </summary>
    public void ImprimeDados_FisicaExperimental2(string[] strsCabecalho, string[] strsConstantes,
      string[] strsNomesColunas2, PointF ptr2dPercWH_LocalizacaoGraf,
      CTabelaMista tabelaImprimirSalvar2, System.Windows.Forms.DataGrid dataGrid2, System.Windows.Forms.DataVisualization.Charting.Chart chartWF)
    {
      #region Escolhe Nome do Arquivo PDF a Salvar
      string strNomeArquivoSaida = CStringWF.ObtemNomeCompletoArquivoPDF_Save("Salvar resultados em arquivo pdf como...",
        out iTextSharp.text.Document document, out PdfWriter writer);
      #endregion Escolhe Nome do Arquivo PDF a Salvar
      #region Executa
      if (document != null)
      {
        document.Open();
        #region Cabeçalho
        for (int iIni = 0; iIni < strsCabecalho.Length; iIni++)
          document.Add(new Paragraph(strsCabecalho[iIni], fontePDF));
        document.Add(new Paragraph(CStringMistas.strProximaLinha));
        #endregion Cabeçalho
        #region Dados da Tabela
        document.Add(tabelaImprimirSalvar2.
          CriaTabelaPDF(dataGrid2.CaptionText.ToUpper(), strsNomesColunas2.Length, 40, fontePDF));
        #endregion Dados da Tabela
        #region Imagem
        // ptr2dPercWH_LocalizacaoGraf is read as percentages of the A4 page. A4 in iTextSharp is
        // 595 by 842 points, so X = 50 and Y = 25 give about (297.5, 210.5).
        PointF ptrF = new PointF(
          ptr2dPercWH_LocalizacaoGraf.X * PageSize.A4.Width / 100,
          ptr2dPercWH_LocalizacaoGraf.Y * PageSize.A4.Height / 100);
        // DirectContent draws at an absolute position outside the paragraph flow, so the image is
        // placed at ptrF regardless of how much text was added before it.
        writer.DirectContent.AddImage(CriaImagemPDF(chartWF, ptrF), true);
        #endregion Imagem
        #region Constantes
        document.Add(new Paragraph("\nCONSTANTES, VALORES OBTIDOS E ERROS\n", fontePDF));
        for (int iIni = 0; iIni < strsConstantes.Length; iIni++)
          document.Add(new Paragraph(string.Format("{0}\n", strsConstantes[iIni]), fontePDF));
        #endregion Constantes
        #region Salva O Arquivo PDF
        // Closing the document finishes the PDF file. Printing must wait until after Close,
        // because the shell print below opens the file from disk.
        writer.Flush();
        document.Close();
        #endregion Salva O Arquivo PDF
        #region Imprimir Pdf
        if (MessageBoxWF_ImprimirPDF(strNomeArquivoSaida)) ImprimePDF(strNomeArquivoSaida);
        #endregion Imprimir Pdf
      }
      #endregion Executa
    }
    /// <summary>
    /// Passes the CTabelaMista rows (ListaDadosWF) to the ArrayList overload, which does all the
    /// work.
    /// </summary>
    public void ImprimeDados_FisicaExperimental4(string[] strsCabecalho, string[] strsConstantes,
      string[] strsNomesColunas4, CTabelaMista tabelaImprimirSalvar4,
      System.Windows.Forms.DataGrid dataGrid4, System.Windows.Forms.DataVisualization.Charting.Chart chartWF)
    {
      ImprimeDados_FisicaExperimental4(strsCabecalho, strsConstantes, strsNomesColunas4,
        tabelaImprimirSalvar4.ListaDadosWF, dataGrid4, chartWF);
    }
    /// <summary>
    /// Builds the PDF table cell by cell rather than through CTabelaMista. In row 0, column 2 shows
    /// its text followed by the Symbol-font glyph for "q", and later columns show the Symbol glyph
    /// for "l" before their text. In that font's standard mapping these are θ and λ. Every other
    /// cell is plain 11-point Times Roman.
    /// </summary>
    public void ImprimeDados_FisicaExperimental4(string[] strsCabecalho, string[] strsConstantes,
      string[] strsNomesColunas4, ArrayList listaImprimirSalvar4,
      System.Windows.Forms.DataGrid dataGrid4, System.Windows.Forms.DataVisualization.Charting.Chart chartWF)
    {
      #region Fontes
      iTextSharp.text.Font fonte_NORMAL = new iTextSharp.text.Font(iTextSharp.text.Font.TIMES_ROMAN, 11, iTextSharp.text.Font.NORMAL, iTextSharp.text.BaseColor.Black);
      iTextSharp.text.Font fonte_SYMBOL = new iTextSharp.text.Font(iTextSharp.text.Font.SYMBOL, 11, iTextSharp.text.Font.NORMAL, iTextSharp.text.BaseColor.Black);
      #endregion
      #region Escolhe Nome do Arquivo PDF a Salvar
      string strNomeArquivoSaida = CStringWF.ObtemNomeCompletoArquivoPDF_Save("Salvar resultados em arquivo pdf como...",
        out iTextSharp.text.Document document, out PdfWriter writer);
      #endregion Escolhe Nome do Arquivo PDF a Salvar
      #region Executa
      if (document != null)
      {
        document.Open();
        #region Cabeçalho
        for (int iIni = 0; iIni < strsCabecalho.Length; iIni++)
          document.Add(new Paragraph(strsCabecalho[iIni], fonte_NORMAL));
        #endregion Cabeçalho
        #region Dados da Tabela
        #region Cria Tabela
        PdfPTable tabelaPdf = new PdfPTable(strsNomesColunas4.Length)
        {
          HorizontalAlignment = Element.ALIGN_LEFT,
          WidthPercentage = 60
        };
        CLinhaWF linhaDados;
        Phrase frase;
        // The bound is Capacity, not Count. The ArrayList indexer throws for an index at or beyond
        // Count, so every slot up to Capacity must hold a row. Each row must also have one cell
        // per entry of strsNomesColunas4.
        for (int iLinha = 0; iLinha < listaImprimirSalvar4.Capacity; iLinha++)
        {
          linhaDados = listaImprimirSalvar4[iLinha] as CLinhaWF;
          for (int iColuna = 0; iColuna < tabelaPdf.NumberOfColumns; iColuna++)
          {
            frase = new Phrase();
            if ((iLinha == 0) && (iColuna > 1))
            {
              if (iColuna == 2)
              {
                frase.Add(new Chunk(linhaDados[iColuna], fonte_NORMAL));
                frase.Add(new Chunk("q", fonte_SYMBOL));
              }
              else
              {
                frase.Add(new Chunk("l", fonte_SYMBOL));
                frase.Add(new Chunk(linhaDados[iColuna], fonte_NORMAL));
              }
            }
            else frase = new Phrase(linhaDados[iColuna], fonte_NORMAL);
            tabelaPdf.AddCell(frase);
            tabelaPdf.DefaultCell.HorizontalAlignment = Element.ALIGN_LEFT;
            tabelaPdf.DefaultCell.VerticalAlignment = Element.ALIGN_CENTER;
          }
        }
        #endregion Cria Tabela
        #region Adiciona Tabela ao PDF
        document.Add(new Paragraph(CStringMistas.strProximaLinha));
        // The static CriaTabelaPDF overload takes the finished PdfPTable and its 60 % width, and
        // adds the upper-case grid caption.
        document.Add(CTabelaMista.CriaTabelaPDF(dataGrid4.CaptionText.ToUpper(),
          tabelaPdf, tabelaPdf.WidthPercentage, fonte_NORMAL));
        #endregion Adiciona Tabela ao PDF
        #endregion Dados da Tabela
        #region Constantes
        // Passing the string[] as the format arguments spreads its items into {0}, {1} and {2}, so
        // strsConstantes needs at least three entries or string.Format throws FormatException.
        document.Add(new Paragraph(string.Format("\nCONSTANTES\n{0}\n{1}\n{2}", strsConstantes),
          fonte_NORMAL));
        // Only when the header has exactly four lines is a fourth constant, {3}, printed.
        // strsConstantes then needs at least four entries.
        if (strsCabecalho.Length == 4)
          document.Add(new Paragraph(string.Format("\n{3}", strsConstantes), fonte_NORMAL));
        #endregion Constantes
        #region Imagem
        // Centres the chart across the A4 width and places it at 12 % of the page height. The
        // chart's pixel width is used as points, so a 400-pixel chart gives x = (595 − 400) / 2 =
        // 97.5 and y = 0.12 × 842 ≈ 101.
        PointF ptrF = new PointF(
          (PageSize.A4.Width - chartWF.Width) / 2,
          (12) * PageSize.A4.Height / 100);
        writer.DirectContent.AddImage(CriaImagemPDF(chartWF, ptrF), true);
        #endregion Imagem
        #region Salva O Arquivo PDF
        writer.Flush();
        document.Close();
        #endregion Salva O Arquivo PDF
        #region Imprimir Pdf
        if (MessageBoxWF_ImprimirPDF(strNomeArquivoSaida)) ImprimePDF(strNomeArquivoSaida);
        #endregion Imprimir Pdf
      }
      #endregion Executa
    }
    /// <summary>
    /// Paints one page. The margin area is cleared to white and filled with brush 5 of the
    /// KitGraficos brush array, which must therefore hold at least six brushes. The bitmap is then
    /// drawn at the top-left of the margins at its own size, without being fitted to the margin
    /// rectangle.
    /// </summary>
    public static void ImprimeImagem(CBitmap cbmp, PrintPageEventArgs e)
    {
      KitGraficos kit = new KitGraficos(cbmp)
      {
        gr = e.Graphics,
        retGraphics = e.MarginBounds,
        corFundo = Color.White
      };
      kit.gr.Clear(kit.corFundo);
      kit.gr.FillRectangle(kit.vtPinceis[5], kit.retGraphics);
      kit.gr.DrawImage(kit.cbmp.Bmp, kit.retGraphics.Location);
    }
    /// <summary>
    /// PrintPage handler. HasMorePages is never set, so the job is one page; when no bitmap has
    /// been loaded, that page is left as the printer delivers it.
    /// </summary>
    public void Imprimir(object sender, PrintPageEventArgs e)
    {
      if (cbmpSaidaImpressao != null) ImprimeImagem(cbmpSaidaImpressao, e);
    }
    /// <summary>
    /// Reuses the shared kitgrImpressao, pointing it at this page's Graphics and margins on every
    /// call. The kit therefore has to be created before printing starts, and brush 4 is used for
    /// the fill behind DesenhaPapeis.
    /// </summary>
    public void ImprimirPapel(object sender, PrintPageEventArgs e)
    {
      KitGraficos kit = kitgrImpressao;
      kit.gr = e.Graphics;
      kit.retGraphics = e.MarginBounds;
      kit.corFundo = Color.White;
      kit.gr.Clear(kit.corFundo);
      kit.gr.FillRectangle(kit.vtPinceis[4], kit.retGraphics);
      kit.DesenhaPapeis();
    }
    /// <summary>
    /// Renders a WPF control to PNG and loads it as a GDI+ bitmap. The image is then cut into
    /// horizontal slices, one per printed page, and sent through the WPF PrintDialog. Returns false
    /// after showing the message if any step throws. Returns true otherwise, including when the
    /// user cancels the dialog.
    /// </summary>
    public static bool ImprimeImagemDeControle(object controlToConvert)
    {
      Bitmap bitmap = null;
      try {
      #region Pega 1 Imagem do Controle
      using (MemoryStream stream = new MemoryStream())
      {
        PngBitmapEncoder encoder = CControlesWPF.GetImageFromControlPNG(controlToConvert);
        encoder.Save(stream);
        // The bitmap is copied because a Bitmap built from a stream needs that stream open for its
        // whole life. The copy stays usable after the MemoryStream is disposed.
        using (Bitmap bmpStream = new Bitmap(stream)) bitmap = new Bitmap(bmpStream);
      }
      #endregion Pega 1 Imagem do Controle
      FixedDocument document = new FixedDocument(); // Create a new fixed document - the container for all the other stuff (as per Fixed Document Structure section in MSDN)
      #region Faz a Imagem ser Impressa em mais de 1 Página
      System.Windows.Controls.PrintDialog printDialog = new System.Windows.Controls.PrintDialog();
      if (printDialog.ShowDialog() == true)
      {
        #region Define dados do Papel da Impressora default
        document.DocumentPaginator.PageSize = new System.Windows.Size(printDialog.PrintableAreaWidth, printDialog.PrintableAreaHeight);
        PrintCapabilities printCapabilities = printDialog.PrintQueue.GetPrintCapabilities(printDialog.PrintTicket); 
        #endregion Define dados do Papel da Impressora default
        double fator = 25d / 8d;
        #region Chama a função GeneratePageContent para processar e transferir os fragmentos
        int iIniGeral = 0, iIni = 0;
        // The slice height in bitmap rows is the printable height times 25 / 8. For example, an
        // imageable height of 1000 gives passo = 3125.
        int passo = Convert.ToInt32(printCapabilities.PageImageableArea.ExtentHeight * fator);
        // Traced with a height of 7000, passo 3125, and no back-off: breaks fall at 3125 and 6250.
        // The loop then stops because 6250 is not below 7000 − 3125, and the final page below
        // covers rows 6250 to 7000.
        while (iIniGeral < bitmap.Height - passo)
        {
          iIniGeral += passo;
          #region Faz iIni avançar sempre na deslocação item dentre linhas vazias não é cortado
          // Moves the break upward until IsRowGoodBreakingPoint accepts the row, so pages can be
          // shorter than passo but are not cut through an item.
          while (!CControlesWPF.IsRowGoodBreakingPoint(bitmap, iIniGeral)) // Avoid to cut items
            iIniGeral--;
          #endregion Faz iIni avançar sempre na deslocação item dentre linhas vazias não é cortado
          PageContent pageContent_Both = CControlesWPF.GeneratePageContent(bitmap,
            iIni, iIniGeral,
            document.DocumentPaginator.PageSize.Width,
            document.DocumentPaginator.PageSize.Height,
            printCapabilities);
          document.Pages.Add(pageContent_Both);
          iIni = iIniGeral; // Fica de inicial da próxima página para garantir todos os pontos de bitmap serão ímpressos
        }
        PageContent pageContentFim = CControlesWPF.GeneratePageContent(bitmap,
          iIni, bitmap.Height,
          document.DocumentPaginator.PageSize.Width,
          document.DocumentPaginator.PageSize.Height,
          printCapabilities);
        document.Pages.Add(pageContentFim);
        printDialog.PrintDocument(document.DocumentPaginator, "Imprimindo Imagem");
        #endregion Chama a função GeneratePageContent para processar e transferir os fragmentos
      }
      #endregion  Faz a Imagem ser Impressa em mais de 1 Página
      } catch (Exception ex) {
        System.Windows.Forms.MessageBox.Show(ex.Message);
        return false;
      } finally { CBitmap.LiberaEAnula(bitmap); }
      return true;
    }
    /// <summary>
    /// Loads the file into cbmpSaidaImpressao, which the Imprimir handler prints, and shows it in a
    /// preview window. The user then chooses a printer. The handler is attached only when the
    /// dialog returns OK; pd is new on each call, so handlers never pile up. The preview is
    /// released in the outer finally, even if printing throws.
    /// </summary>
    public void ImprimeImagem(string strNomeCompletoArquivoEntradaBMP)
    {
      #region Abre a imagem a imprimir
      cbmpSaidaImpressao = new CBitmap(strNomeCompletoArquivoEntradaBMP);
      VisualizarBMP frmVerImpressao = new VisualizarBMP(Icon, strNomeCompletoArquivoEntradaBMP,
        EnumVisualBMP.TrueColor);
      try {
      frmVerImpressao.Show();
      #endregion Abre a imagem a imprimir
      #region PrintDialog
      PrintDocument pd = new PrintDocument();
      PrintDialog pDialog = new PrintDialog
      {
        Document = pd,
        UseEXDialog = true
      };
      #region If (PrintDialog)
      try { 
      if (pDialog.ShowDialog() == DialogResult.OK)
      {
        pd.PrintPage += new PrintPageEventHandler(Imprimir);
        pd.Print();
      }
      else MessageBox.Show("Impressão cancelada", "Informação");
      } finally { LiberaEAnula(pDialog); }
      #endregion If (PrintDialog)
      #endregion PrintDialog
      } finally { LiberaEAnula(frmVerImpressao); }
    }
    /// <summary>
    /// Looks up the default printer through WMI (Win32_Printer with Default = TRUE). It then asks
    /// the shell to run the "print" verb on the PDF, passing the printer name as the argument.
    /// Whatever application is registered for PDF files does the printing.
    /// </summary>
    public static void ImprimePDF(string strNomeArquivoPDF)
    {
      ManagementObjectSearcher pesquisaImpressoras = new ManagementObjectSearcher("Select * From Win32_Printer Where Default = TRUE");
      ManagementObjectCollection impressoras = pesquisaImpressoras.Get();
      if (impressoras.Count == 0)
      {
        System.Windows.Forms.MessageBox.Show("Não há impressão padrão instalada!!!");
        return;
      }
      #region Chama uma Impressora Default
      ManagementObjectCollection.ManagementObjectEnumerator enumeradorImpressoras = impressoras.GetEnumerator();
      // A single MoveNext is enough because the Count check above guarantees at least one printer.
      enumeradorImpressoras.MoveNext();
      ManagementObject impressoraPadrao = enumeradorImpressoras.Current as ManagementObject;
      string strNomeImpressora = impressoraPadrao.Properties["Name"].Value.ToString();
      #endregion Chama uma Impressora Default
      #region Processo Imprime Default
      Process processoImpressao = new Process();
      processoImpressao.StartInfo.FileName = strNomeArquivoPDF;
      processoImpressao.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
      processoImpressao.StartInfo.CreateNoWindow = true;
      processoImpressao.StartInfo.Verb = "print";
      processoImpressao.StartInfo.Arguments = strNomeImpressora; // Nome da impressora - Opcional
      processoImpressao.StartInfo.UseShellExecute = true;
      processoImpressao.Start();
      // Close only releases the Process handle. It neither waits for printing nor stops the
      // started program.
      processoImpressao.Close();
      #endregion Processo Imprime Default
    }
    public bool MessageBoxWF_ImprimirPDF(string strNomeCompletoArquivoEntradaPDF)
    {
      string strMensagem = "Deseja Imprimir o Arquivo " + CStringWF.ObtemNomeBaseMaisExtensao(strNomeCompletoArquivoEntradaPDF, EnumTextFormat.pdf) + "?";
      DialogResult dr = MessageBox.Show(strMensagem, "Imprimir um Arquivo PDF", MessageBoxButtons.YesNo);
      return dr == DialogResult.Yes;
    }
    #region Executam Delegates
    /// <summary>
    /// The chosen name is handed to fd even when the dialog was cancelled, so the delegate must
    /// accept an empty or null name.
    /// </summary>
    public void AbreCriaImprimeBMP(fdToVoid_Str fd)
    {
      string strNomeCompletoArquivoEntradaBMP = CBitmap.ObtemNomeCompletoArquivoBMP_Open("Abrir imagem para impressão...");
      fd.Invoke(strNomeCompletoArquivoEntradaBMP);
    }
    /// <summary>
    /// Returns null when the open dialog is cancelled (EStrVazia), and otherwise loads the BIN
    /// file. The SGI, SID, BMP and RGB openers below follow the same pattern.
    /// </summary>
    public CFantomaBIN AbreECriaBIN(string strDlgLeg)
    {
      string strNomeCompletoArquivoEntradaBIN = CFantomaBIN.ObtemNomeCompletoArquivoBIN_Open(strDlgLeg);
      if (EStrVazia(strNomeCompletoArquivoEntradaBIN)) return null;
      return new CFantomaBIN(strNomeCompletoArquivoEntradaBIN);
    }
    public CFantomaSGI AbreECriaSGI(string strDlgLeg)
    {
      string strNomeCompletoArquivoEntradaSGI = CFantomaSGI.ObtemNomeCompletoArquivoSGI_Open(strDlgLeg);
      if (EStrVazia(strNomeCompletoArquivoEntradaSGI)) return null;
      return new CFantomaSGI(strNomeCompletoArquivoEntradaSGI);
    }
    public CFantomaSID AbreECriaSID(string strDlgLeg)
    {
      string strNomeCompletoArquivoEntradaSID = CFantomaSID.ObtemNomeCompletoArquivoSID_Open(strDlgLeg);
      if (EStrVazia(strNomeCompletoArquivoEntradaSID)) return null;
      return new CFantomaSID(strNomeCompletoArquivoEntradaSID);
    }
    public CBitmap AbreECriaBMP(string strDlgLeg)
    {
      string strNomeCompletoArquivoEntradaBMP = CBitmap.ObtemNomeCompletoArquivoBMP_Open(strDlgLeg);
      if (EStrVazia(strNomeCompletoArquivoEntradaBMP)) return null;
      return new CBitmap(strNomeCompletoArquivoEntradaBMP);
    }
    public CFantomaRGB AbreECriaRGB(string strDlgLeg)
    {
      string strNomeCompletoArquivoEntradaRGB = CFantomaRGB.ObtemNomeCompletoArquivoRGB_Open(strDlgLeg);
      if (EStrVazia(strNomeCompletoArquivoEntradaRGB)) return null;
      return new CFantomaRGB(strNomeCompletoArquivoEntradaRGB);
    }
    #endregion Executam Delegates
    /// <summary>
    /// Opens one viewer window per file picked in a multi-select dialog. For RGB stacks, a single
    /// palette BMP is chosen once and shared by every window. Other enum values do nothing.
    /// </summary>
    public void AbreVisualizaCFantomaBASE(EnumMinhasJanelasWF enumMinhaJanelaWF)
    {
      if (enumMinhaJanelaWF == EnumMinhasJanelasWF.VisualizarBIN_IconStrOpen)
      {
        string[] vtstrNomeBins = CFantomaBIN.ObtemNomesCompletosArquivosBIN_Open(Text);
        Form frmFigura;
        for (int iIni = 0; iIni < vtstrNomeBins.Length; iIni++)
        {
          frmFigura = new VisualizarBIN(Icon, vtstrNomeBins[iIni]);
          frmFigura.Show();
        }
      }
      else if (enumMinhaJanelaWF == EnumMinhasJanelasWF.VisualizarRGB_IconStrOpen)
      {
        string[] vtstrNomeCompletoArquivoEntradaRGBs =
          CFantomaRGB.ObtemNomesCompletosArquivosRGB_Open("Abrir uma ou mais Pilhas RGB de Imagens Coloridas RGB...");
        string strNomeCompletoArquivoEntradaBMPPaleta =
          CBitmap.ObtemNomeCompletoArquivoBMP_Open();
        Form frmFigura;
        for (int iIni = 0; iIni < vtstrNomeCompletoArquivoEntradaRGBs.Length; iIni++)
        {
          frmFigura = new VisualizarRGB(Icon, vtstrNomeCompletoArquivoEntradaRGBs[iIni], strNomeCompletoArquivoEntradaBMPPaleta);
          frmFigura.Show();
        }
      }
    }
    /// <summary>
    /// Has three branches. MESH opens an OBJ file directly. BIN loads a phantom, resizes it, writes
    /// an OBJ file next to the input and shows it. Any other value converts an SGI file to OBJ
    /// after a 3D options dialog. The window is sized to 80 % × 90 % of this form.
    /// </summary>
    public void AbreVisualizaMESH(EnumMinhasJanelasWPF enumMinhaJanelaWPF)
    {
      #region Parâmetros
      double dMaior = 512;
      ImageSource icone = CBitmap.ToImageSource(Icon);
      System.Windows.Size szJanela = new System.Windows.Size(0.8 * Width, 0.9 * Height);
      #endregion Parâmetros
      if (enumMinhaJanelaWPF == EnumMinhasJanelasWPF.VisualizarMESH_MESH)
      {
        #region Vizualiza Mesh novo
        string strNomeCompletoArquivoESaidaOBJ = ObtemNomeCompletoArquivoMESH_Open();
        VisualizarMESH frmVisMesh = new VisualizarMESH(icone, szJanela, strNomeCompletoArquivoESaidaOBJ);
        frmVisMesh.Show();
        #endregion Vizualiza Mesh novo
      }
      else if (enumMinhaJanelaWPF == EnumMinhasJanelasWPF.VisualizarMESH_BIN)
      {
        #region Dados de Entrada
        #region Fantoma BIN
        string strNomeCompletoArquivoEntradaBIN = CFantomaBIN.ObtemNomeCompletoArquivoBIN_Open();
        if (EStrVazia(strNomeCompletoArquivoEntradaBIN)) return;
        #endregion Fantoma BIN
        #region Saída
        string strNomeCompletoArquivoESaidaOBJ = CStringWF.ObtemNomeCompletoArquivoSaida_TrocaExtensao(
          strNomeCompletoArquivoEntradaBIN, EnumTextFormat.obj, out string strNomeSemCaminhoComMtlOBJ);
        #endregion Saída
        #endregion Dados de Entrada
        CFantomaBIN fanbClone = new CFantomaBIN(strNomeCompletoArquivoEntradaBIN);
        // The largest of the three dimensions decides the scaling. For a 1024 × 800 × 600 phantom,
        // fator = 512 / 1024 = 0.5 is applied to all axes, and dMaiorAux is capped at 512.
        double dMaiorAux = CEstatistica.Maximo(fanbClone.Colunas, fanbClone.Linhas, fanbClone.Fatias);
        if (dMaiorAux > dMaior)
        {
          double fator = dMaior / dMaiorAux;
          dMaiorAux = dMaior;
          fanbClone = fanbClone.ReamostragemXYZ(CPoint3DCollection.ToPoint3D(fator, fanbClone.Size));
        }
        // Cubic phantoms are placed in the centre of a cubic box. For 300³: 256 is below 300, so
        // the box is 300 and the phantom is resampled to 256³. For 200³, the box is 256 and the
        // phantom keeps its size.
        bool bAux = fanbClone.ECubico();
        if (bAux)
        {
          dMaiorAux = dMaior / 2;
          if (dMaiorAux < fanbClone.Fatias)
          {
            dMaior = fanbClone.Fatias;
            fanbClone = fanbClone.ReamostragemXYZ(new Point3D(dMaiorAux, dMaiorAux, dMaiorAux));
          }
          else
            dMaior = dMaiorAux;
          fanbClone = fanbClone.AdicionaFantomaEmCentroCaixa_DadaACaixa(
            new Point3D(dMaior, dMaior, dMaior));
        }
        // Each axis is scaled relative to dMaiorAux. After the 512 × 400 × 300 resample, the scale
        // is (1, 0.78125, ≈0.586); a cubic 200³ phantom padded into a 256 box gives 256 / 256 = 1
        // on every axis.
        Point3D ptr3dEscala = new Point3D(
          fanbClone.Colunas / dMaiorAux, fanbClone.Linhas / dMaiorAux, fanbClone.Fatias / dMaiorAux);
        CListString listStrSaidaOBJ = fanbClone.CriaListOBJ(strNomeSemCaminhoComMtlOBJ,
          new Point3D(0, 0, 0), ptr3dEscala);
        #region OBJ
        // The OBJ file path shares the BIN's name with the extension swapped. The material name
        // returned alongside it was already written into the OBJ lines.
        StreamWriter arqSaida = CListString.CriaEscritorArquivoTexto(strNomeCompletoArquivoESaidaOBJ); // Cria arquivo texto de saída
        for (int iIni = 0; iIni < listStrSaidaOBJ.Count; iIni++) arqSaida.WriteLine(listStrSaidaOBJ[iIni]);
        arqSaida.Flush();
        arqSaida.Close();
        #endregion OBJ
        #region Vizualiza OBJ
        VisualizarMESH frmVisMesh = new VisualizarMESH(icone, szJanela, strNomeCompletoArquivoESaidaOBJ);
        frmVisMesh.Show();
        #endregion Vizualiza OBJ
      }
      else
      {
        #region Dados de Entrada
        #region Fantoma SGI
        string strNomeCompletoArquivoEntradaSGI = CFantomaSGI.ObtemNomeCompletoArquivoSGI_Open();
        #endregion Fantoma SGI
        if (CStringMistas.EStringNaoNulaENaoVazia(strNomeCompletoArquivoEntradaSGI))
        {
          #region Saída
          string strNomeCompletoArquivoESaidaOBJ = CStringWF.ObtemNomeCompletoArquivoSaida_TrocaExtensao(
            strNomeCompletoArquivoEntradaSGI, EnumTextFormat.obj, out string strNomeSemCaminhoComMtlOBJ);
          #endregion Saída
          #endregion Dados de Entrada
          #region Processo
          CFantomaSGI cfanDlg = new CFantomaSGI(strNomeCompletoArquivoEntradaSGI);
          // CriaSgiVisual3D shows the 3D options window and reports through bCalcula whether to go
          // on. Cancelling returns without writing any file.
          cfanDlg.CriaSgiVisual3D(this, 1, 0, enumMinhaJanelaWPF, out bool bCalcula);
          if (bCalcula)
          {
            this.AtualizaJanelaEFixaCursorEspera("Obtendo o Arquivo OBJ para Visualização...");
            // dMaior is still 512 here, since only the BIN branch changes it. The SGI is disposed
            // as soon as the OBJ lines exist, before the file is written.
            CListString listStrSaidaOBJ = cfanDlg.ConverteSGIParaListaOBJ(dMaior, strNomeSemCaminhoComMtlOBJ);
            cfanDlg.Dispose();
            #region OBJ
            StreamWriter arqSaida = CListString.CriaEscritorArquivoTexto(strNomeCompletoArquivoESaidaOBJ); // Cria arquivo texto de saída
            for (int iIni = 0; iIni < listStrSaidaOBJ.Count; iIni++) arqSaida.WriteLine(listStrSaidaOBJ[iIni]);
            arqSaida.Flush();
            arqSaida.Close();
            #endregion OBJ
            #region Vizualiza OBJ
            VisualizarMESH frmVisMesh = new VisualizarMESH(icone, szJanela, strNomeCompletoArquivoESaidaOBJ);
            frmVisMesh.Show();
            #endregion Vizualiza OBJ
            RestabeleceLegendaCursorPadroes("Visualização do OBJ");
          }
          #endregion Processo
          else return;
        }
      }
    }
    /// <summary>
    /// Index 0 holds the three open-dialog captions and index 1 the window captions. Each cancelled
    /// dialog passes null to fd in that position. The three inputs are released before the result
    /// is saved as PNG and shown with the strFim caption.
    /// </summary>
    public void AbreTresBMPsCriaProcessaESalvaBMP(bool boolvalor, AxisLabels3D[] vtszs3_Dlg3Abrir_JanExecucaoPadraoFim,
      fdToCBmp_Bool3CBmp fd)
    {
      #region Muda Legendas
      CriaLegsJan(vtszs3_Dlg3Abrir_JanExecucaoPadraoFim[1]);
      #endregion Muda Legendas
      #region Abre e Cria
      CBitmap cbmpDlgAbrirX, cbmpDlgAbrirY, cbmpDlgAbrirZ;
      cbmpDlgAbrirX = AbreECriaBMP(vtszs3_Dlg3Abrir_JanExecucaoPadraoFim[0].STRColunas);
      cbmpDlgAbrirY = AbreECriaBMP(vtszs3_Dlg3Abrir_JanExecucaoPadraoFim[0].STRLinhas);
      cbmpDlgAbrirZ = AbreECriaBMP(vtszs3_Dlg3Abrir_JanExecucaoPadraoFim[0].STRFatias);

      CBitmap cbmpSaida = fd(boolvalor, cbmpDlgAbrirX, cbmpDlgAbrirY, cbmpDlgAbrirZ);
      #endregion Abre e Cria
      #region Restabelece Legendas
      LiberaRestabelecePadrao(strPadrao, new List<object>() { cbmpDlgAbrirX, cbmpDlgAbrirY, cbmpDlgAbrirZ }); 
      #endregion Restabelece Legendas
      #region Salva Visualiza
      cbmpSaida.SalvaVisualizaImagemTrueColor(Icon, System.Windows.Forms.FormStartPosition.CenterParent,
        EnumImageFormat.png, strFim);
      #endregion Salva Visualiza
    }
    /// <summary>
    /// The input SGI file name is chosen first; a cancelled dialog ends the method with nothing
    /// else shown. Then a FormaCLF built by CriaFclf(12, …) and a radio-button choice captioned by
    /// STRFatias must both be confirmed. The delegate does the processing, and the standard
    /// captions are restored only after it returns.
    /// </summary>
    public void AbreSGICriaProcessaESalvaMicroCTDataParaEGSnrc(
      AxisLabels3D[] vtszs3_DlgLegFclfLegCrbLeg_JanExecucaoPadraoFim_FclfLabels_FclfValores,
      string[] strsLegsRadioButton, fdToVoid_FclfCrbStr fd)
    {
      #region Muda Legendas
      CriaLegsJan(vtszs3_DlgLegFclfLegCrbLeg_JanExecucaoPadraoFim_FclfLabels_FclfValores[1]);
      #endregion Muda Legendas
      #region Abre Arquivo de Entrada
      string strNomeCompletoArquivoEntrada =
        CFantomaSGI.ObtemNomeCompletoArquivoSGI_Open(
         vtszs3_DlgLegFclfLegCrbLeg_JanExecucaoPadraoFim_FclfLabels_FclfValores[0].STRColunas);
      #endregion Abre Arquivo de Entrada
      if (CStringMistas.EStringNaoNulaENaoVazia(strNomeCompletoArquivoEntrada))
      {
        #region Chama FclfClass
        FormaCLF fclfResultado = CriaFclf(12,
         vtszs3_DlgLegFclfLegCrbLeg_JanExecucaoPadraoFim_FclfLabels_FclfValores);
        fclfResultado.ShowDialog(); // FormaCLF
        if (fclfResultado.bCalcular)
        {
          #region Chama ColecaoRadioButton para Resultados
          ColecaoRadioButton crbResultado = new ColecaoRadioButton(Icon,
            vtszs3_DlgLegFclfLegCrbLeg_JanExecucaoPadraoFim_FclfLabels_FclfValores[0].STRFatias,
            strsLegsRadioButton);
          crbResultado.ShowDialog(); // ColecaoRadioButton
          #endregion Chama ColecaoRadioButton para Resultados
          if (crbResultado.bCalcular)
          {
            fd(fclfResultado, crbResultado, strNomeCompletoArquivoEntrada);
            #region Muda Legendas
            RestabelecePadraoFechaAplicativoWF(strPadrao, strFim);
            #endregion Muda Legendas
          }
          else return;
        }
        else return;
        #endregion Chama FclfClass
      }
    }
    /// <summary>
    /// The SGI is loaded and its Nome is set to the path chosen in the save dialog before WriteRAW.
    /// The phantom and the dialog are then passed to be released as the window captions are
    /// restored.
    /// </summary>
    public void AbreSGIConverteESalvaRAW(AxisLabels3D[] vtszs3_DlgAbrirLegSalvarLeg0_JanExecucaoPadraoFim)
    {
      #region Muda Legendas
      CriaLegsJan(vtszs3_DlgAbrirLegSalvarLeg0_JanExecucaoPadraoFim[1]);
      #endregion Muda Legendas
      #region Processo
      #region Abre um Fantoma SGI
      string strNomeCompletoArquivoEntrada =
         CFantomaSGI.ObtemNomeCompletoArquivoSGI_Open(
          vtszs3_DlgAbrirLegSalvarLeg0_JanExecucaoPadraoFim[0].STRColunas);
      #endregion Abre um Fantoma SGI
      #region Obtém o Nome do Arquivo de Saída
      SaveFileDialog sfdDlgLeg = CFantomaBASE.CriaSaveFileDialogDATRAW(
        vtszs3_DlgAbrirLegSalvarLeg0_JanExecucaoPadraoFim[0].STRLinhas);
      if (sfdDlgLeg.ShowDialog() == DialogResult.OK)
      {
        this.AtualizaJanelaEFixaCursorEspera(strExecucao);
        CFantomaSGI fanSaida = new CFantomaSGI(strNomeCompletoArquivoEntrada)
        {
          Nome = sfdDlgLeg.FileName
        };
        fanSaida.WriteRAW();
        #region Restabelece PAdrões e Libera
        LiberaRestabelecePadraoFechaAplicativoWF(strPadrao, strFim,
          new List<object> { fanSaida, sfdDlgLeg });
        #endregion Restabelece PAdrões e Libera
      }
      #endregion Obtém o Nome do Arquivo de Saída
      #endregion Processo
    }
    /// <summary>
    /// Converts the chosen SGI to a CFantomaBIN and saves it under the chosen BIN name. Unlike the
    /// RAW path, no check stops the method when a dialog is cancelled.
    /// </summary>
    public void AbreSGIConverteESalvaBIN(AxisLabels3D[] vtszs3_DlgAbrirLegSalvarLeg0_JanExecucaoPadraoFim)
    {
      #region Muda Legendas
      CriaLegsJan(vtszs3_DlgAbrirLegSalvarLeg0_JanExecucaoPadraoFim[1]);
      #endregion Muda Legendas
      #region Processo
      #region Abre um Fantoma SGI
      string strNomeCompletoArquivoEntrada =
         CFantomaSGI.ObtemNomeCompletoArquivoSGI_Open(
          vtszs3_DlgAbrirLegSalvarLeg0_JanExecucaoPadraoFim[0].STRColunas);
      #endregion Abre um Fantoma SGI
      #region Obtém o Nome do Arquivo de Saída
      string strNomeCompletoArquivoSaida = CFantomaBIN.ObtemNomeCompletoArquivoBIN_Save(
        vtszs3_DlgAbrirLegSalvarLeg0_JanExecucaoPadraoFim[0].STRLinhas);
      #endregion Obtém o Nome do Arquivo de Saída
      this.AtualizaJanelaEFixaCursorEspera(strExecucao);
      #region Processo De Conversão
      CFantomaSGI fanbAux = new CFantomaSGI(strNomeCompletoArquivoEntrada);
      CFantomaBIN fanbSaida = fanbAux.ToCFantomaBin();
      fanbSaida.SalvaBIN(strNomeCompletoArquivoSaida);
      #region Restabelece Padrões e Libera
      LiberaRestabelecePadraoFechaAplicativoWF(strPadrao, strFim, fanbAux);
      #endregion Restabelece Padrões e Libera
      #endregion Processo De Conversão
      #endregion Processo
    }
    /// <summary>
    /// Opens a BIN and a save name, then confirms parameters in a FormaCLF built by CriaFclf(13,
    /// …). The delegate produces the processed phantom, which is saved as BIN. The closing caption
    /// is formatted with the elapsed time, the counts from ContaTrueBSC and ContaFacesTrueBSC, and
    /// Percentual(true) to two decimals. An SGI copy is written beside the BIN output.
    /// </summary>
    public void AbreCriaProcessaESalvaBIN(Point3D ptr3dJanTextBoxLabel, EnumIdOssoTrabecular enumIdOssoTrabecularSelecionado,
      AxisLabels3D[] vtszs3_Dlg1Abrir1Salvar1FclfLeg_JanExecucaoPadraoFim_FclfLabels_FclfValores,
      fdToBin_CFormEnumFclfStr fd)
    {
      #region Muda Legendas
      CriaLegsJan_strFormatadaFim(vtszs3_Dlg1Abrir1Salvar1FclfLeg_JanExecucaoPadraoFim_FclfLabels_FclfValores[1]);
      #endregion Muda Legendas
      #region Processo
      #region Executa Abre e Salva
      string strNomeCompletoArquivoEntrada, strNomeCompletoArquivoSaida;
      #region Obtém o Nome do Arquivo de Entrada
      strNomeCompletoArquivoEntrada =
        CFantomaBIN.ObtemNomeCompletoArquivoBIN_Open(
          vtszs3_Dlg1Abrir1Salvar1FclfLeg_JanExecucaoPadraoFim_FclfLabels_FclfValores[0].STRColunas);
      #endregion Obtém o Nome do Arquivo de Entrada
      #region Obtém o Nome do Arquivo de Saída
      strNomeCompletoArquivoSaida = CFantomaBIN.ObtemNomeCompletoArquivoBIN_Save(
        vtszs3_Dlg1Abrir1Salvar1FclfLeg_JanExecucaoPadraoFim_FclfLabels_FclfValores[0].STRLinhas);
      #endregion Obtém o Nome do Arquivo de Saída
      #endregion Executa Abre e Salva
      #region Cria Classe FclfClass
      FormaCLF fclfResultado = CriaFclf(13, ptr3dJanTextBoxLabel,
        vtszs3_Dlg1Abrir1Salvar1FclfLeg_JanExecucaoPadraoFim_FclfLabels_FclfValores);
      fclfResultado.ShowDialog(); // FormaCLF
      #endregion Cria Classe FclfClass
      if (fclfResultado.bCalcular)
      {
        #region Processa e Salva
        Stopwatch tempo = new Stopwatch();
        tempo.Start();
        CFantomaBIN bFanAux = fd(this, enumIdOssoTrabecularSelecionado, fclfResultado, strNomeCompletoArquivoEntrada);
        bFanAux.SalvaBIN(strNomeCompletoArquivoSaida);
        int iNoTrue = bFanAux.ContaTrueBSC();
        int iFaceTrue = bFanAux.ContaFacesTrueBSC();
        string strIntercepto = bFanAux.Percentual(true).ToString(CStringMistas.StrFn(2));
        tempo.Stop();
        // Dividing milliseconds by 3 600 000 gives hours, so 90 000 ms is shown as 0.025.
        string strSeg = (tempo.ElapsedMilliseconds / 3600000.0).ToString(CStringMistas.StrFn(3));
        strFim = string.Format(strFormatadaFim, new object[] {
         strSeg, iNoTrue, iFaceTrue, strIntercepto
        });
        #endregion Processa e Salva
        #region Libera e Restabelece Padrões, Visualiza e Salva
        CFantomaSGI fanSaida;
        // Uses the same ToCFantomaSGI(255, 0) arguments as AbreBINConverteESalvaSGI below.
        fanSaida = bFanAux.ToCFantomaSGI(255, 0);
        // Replace swaps every occurrence of the extension text in the full path, including any in
        // folder names, for the extension the helper returns for the sgi format.
        string strNomeCompletoSgi = strNomeCompletoArquivoSaida.Replace(Path.GetExtension(strNomeCompletoArquivoSaida),
          CStringWF.StrExtensaoComPontoFormatoRENVOTRA(EnumImageFormatRENVOTRA.sgi));
        fanSaida.LiberaRestabelecePadraoSalvaFechaAplicativoWF(this, bFanAux,
          strNomeCompletoSgi, strPadrao, strFim);
        #endregion Libera e Restabelece Padrões, Visualiza e Salva
      }
      #endregion Processo
    }
    /// <summary>
    /// Loads the chosen BIN and converts it with ToCFantomaSGI(255, 0). A single call then releases
    /// the BIN, restores the standard captions, and saves the SGI under the chosen name.
    /// </summary>
    public void AbreBINConverteESalvaSGI(AxisLabels3D[] vtszs3_DlgAbrirLegSalvarLeg0_JanExecucaoPadraoFim)
    {
      #region Muda Legendas
      CriaLegsJan(vtszs3_DlgAbrirLegSalvarLeg0_JanExecucaoPadraoFim[1]);
      #endregion Muda Legendas
      #region Processo
      #region Abre um Fantoma BIN
      string strNomeCompletoArquivoEntrada =
         CFantomaBIN.ObtemNomeCompletoArquivoBIN_Open(
          vtszs3_DlgAbrirLegSalvarLeg0_JanExecucaoPadraoFim[0].STRColunas);
      #endregion Abre um Fantoma BIN
      #region Obtém o Nome do Arquivo de Saída
      string strNomeCompletoArquivoSaida = CFantomaSGI.ObtemNomeCompletoArquivoSGI_Save(
        vtszs3_DlgAbrirLegSalvarLeg0_JanExecucaoPadraoFim[0].STRLinhas);
      #endregion Obtém o Nome do Arquivo de Saída
      #region Processo De Conversão
      CFantomaBIN fanbAux = new CFantomaBIN(strNomeCompletoArquivoEntrada);
      CFantomaSGI fanSaida = fanbAux.ToCFantomaSGI(255, 0);
      #region Restabelece Padrões e Libera
      fanSaida.LiberaRestabelecePadraoSalvaFechaAplicativoWF(this, fanbAux,
        strNomeCompletoArquivoSaida, strPadrao, strFim);
      #endregion Restabelece Padrões e Libera
      #endregion Processo De Conversão
      #endregion Processo
    }
    #endregion Métodos de CForm
  }
}
