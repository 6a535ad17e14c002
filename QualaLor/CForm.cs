/*
 * Provides a base Windows Forms window with shared helpers that derived forms call directly:
 * reading clipboard text into lists or grid tables, capturing the window or its client area from
 * the screen, building file-open dialogs, and showing pixel values under the mouse in the caption.
 * A second group disposes objects by runtime type, resets the caption and cursor, and asks Yes/No
 * before closing the window or the application. A third group reads numeric values from the
 * TextBoxes of a control collection, ordered by TabIndex. The caption (Text) and Cursor are shared
 * state: AtualizaJanelaEFixaCursorEspera sets the wait cursor and a caption before long work, and
 * RestabeleceLegendaCursorPadroes restores them afterwards.
 */
using ArquivosDeDados;
using QualaLor;
using iTextSharp.text.pdf;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
//---------------------------------------------------------------------------------

namespace QualaLor
{
    public partial class CForm : Form
    {
        #region Campos
        /// <summary>
        /// Public state for derived forms; no method here reads these fields, and methods taking a
        /// strPadrao parameter use that parameter, which hides the field of the same name.
        /// </summary>
        public bool bCalcular;
        public string strPadrao, strFormatadaExecucao, strFormatadaFim;
        public static DimensionNames4D szs4_DlgLegJanExecucaoPadraoFim;
        #endregion
        #region Metodos
        /// <summary>
        /// Disposes the form from inside the closing handler, releasing its controls and window
        /// handle as the close goes ahead.
        /// </summary>
        private void CForm_FormClosing(object sender, FormClosingEventArgs e) { if (this != null) Dispose();}
        /// <summary>
        /// strTeste must not be null, because Equals is called on it; only the exact empty string
        /// returns true.
        /// </summary>
        public bool EStrVazia(string strTeste) { return strTeste.Equals(string.Empty); }
        public static bool EObjetoNulo(object objParaTeste) { return objParaTeste == null; }
        /// <summary>
        /// Returns true on failure (message shown, focus moved to textBoxFoco) and false on
        /// success; listStr always holds the non-empty clipboard rows, even when the call fails.
        /// </summary>
        public bool ColarDados(int NLinhasTabelaColada, TextBox textBoxFoco, out CListString listStr)
        {
            // Clipboard.GetText returns an empty string when the clipboard holds no text, so the
            // split below still yields one element.
            listStr = new CListString();
            //get the data from clipboard in text format
            string astr = Clipboard.GetText(TextDataFormat.Text);
            //spilt the rows in the test
            string[] astrRows = astr.Split(new char[] { '\r', '\n' });//rows are seperated by \r and \n
            // Splitting on '\r' and '\n' separately turns each "\r\n" pair into an empty entry,
            // which is dropped here; for example "1\r\n2\r\n" splits into "1", "", "2", "", "" and
            // keeps only "1" and "2".
            for (int i = 0; i < astrRows.Length; i++) if (CStringMistas.EStringNaoNulaENaoVazia(astrRows[i])) listStr.Add(astrRows[i]);            
            // The paste succeeds only when the number of kept rows exactly equals
            // NLinhasTabelaColada; more or fewer rows both count as failure.
            if (astrRows.Length == 0 || listStr.Count != NLinhasTabelaColada)
            {
                // Returns true to signal failure; the caller must check it before using listStr.
                MessageBox.Show("Não há dados numéricos na memória!!!"); textBoxFoco.Focus(); return true;
            }
            else listStr.Capacity = listStr.Count;
            return false;
        }
        /// <summary>
        /// Parses tab-separated clipboard rows into CLinhaWF objects, shows them in
        /// dataGridEntrada, and returns true when no row could be used; the table object stays
        /// local, so the caller receives only the ArrayList.
        /// </summary>
        public bool ColarDados(out ArrayList listaDadosColados, ref DataGrid dataGridEntrada)
        {
            listaDadosColados = new ArrayList();
            //get the data from clipboard in text format 
            string astr = Clipboard.GetText(TextDataFormat.Text);
            //spilt the rows 
            string[] astrRows = astr.Split(new char[] { CStringMistas.cRetornoCarro, CStringMistas.cProximaLinha });//rows are seperated by \r and \n
            // Built from the same list after parsing, so the grid shows exactly the rows that were
            // added.
            CTabelaMista tableData;
            foreach (string strRow in astrRows)
            {
                // A row is used only if it is non-empty and contains a tab; a single-column row
                // with no tab is skipped silently, without a message.
                if (CStringMistas.EStringNaoNulaENaoVazia(strRow) && strRow.Contains(CStringMistas.cTabulacao))
                {
                    //get individual values 
                    string[] avalues = strRow.Split(new char[] { CStringMistas.cTabulacao }); //values are seperated by \t
                    // A row whose CLinhaWF constructor throws is reported and skipped, and parsing
                    // continues with the next row.
                    try
                    {
                        // At least two fields are needed, so "x\ty" is used while a line ending in
                        // one trailing tab still yields two fields, the second empty.
                        if (avalues.Length >= 2) listaDadosColados.Add(new CLinhaWF(avalues));
                    }
                    catch (Exception)
                    {
                        MessageBox.Show("Erro ao ler a linha: " + strRow);
                    }
                }
            }
            //creat the table filled with the data
            tableData = new CTabelaMista(listaDadosColados);
            // The table is created before this check, so an empty paste still builds an empty
            // table but the grid is not updated.
            if (listaDadosColados.Count == 0)
            {
                MessageBox.Show("Não há dados na memória!!!"); return true;
            }
            //set the data grids source to the table
            tableData.MostraDados(ref dataGridEntrada);
            return false;
        }
        /// <summary>
        /// Same parsing as the ArrayList overload, but the CTabelaMista is returned through the out
        /// parameter, so the caller can keep working with the table that was shown.
        /// </summary>
        public bool ColarDados(out CTabelaMista tabelaDadosColados, ref DataGrid dataGridEntrada)
        {
            ArrayList listaDadosColados = new ArrayList();
            //get the data from clipboard in text format 
            string astr = Clipboard.GetText(TextDataFormat.Text);
            //spilt the rows 
            string[] astrRows = astr.Split(new char[] { CStringMistas.cRetornoCarro, CStringMistas.cProximaLinha });//rows are seperated by \r and \n
            foreach (string strRow in astrRows)
            {
                // Only non-empty rows containing a tab are considered; other lines are skipped
                // without a message.
                if (CStringMistas.EStringNaoNulaENaoVazia(strRow) && strRow.Contains(CStringMistas.cTabulacao))
                {
                    //get individual values 
                    string[] avalues = strRow.Split(new char[] { CStringMistas.cTabulacao }); //values are seperated by \t
                    // Constructor failures are reported per row and the remaining rows are still
                    // parsed.
                    try
                    {
                        if (avalues.Length >= 2) listaDadosColados.Add(new CLinhaWF(avalues));
                    }
                    catch (Exception)
                    {
                        MessageBox.Show("Erro ao ler a linha: " + strRow);
                    }
                }
            }
            //creat the table filled with the data
            tabelaDadosColados = new CTabelaMista(listaDadosColados);
            // tabelaDadosColados is always assigned, even on failure, so callers must check the
            // return value rather than test for null.
            if (listaDadosColados.Count == 0)
            {
                MessageBox.Show("Não há dados na memória!!!"); return true;
            }
            //set the data grids source to the table
            tabelaDadosColados.MostraDados(ref dataGridEntrada);
            return false;
        }
        /// <summary>
        /// Same parse-and-show flow as the previous overload, but focus returns to textBoxFoco
        /// whether the paste succeeds or fails; true still means nothing was pasted.
        /// </summary>
        public bool ColarDados(out CTabelaMista tabelaDadosColados, TextBox textBoxFoco, ref DataGrid dataGridEntrada)
        {
            ArrayList listaDadosColados = new ArrayList();
            //get the data from clipboard in text format 
            string astr = Clipboard.GetText(TextDataFormat.Text);
            //spilt the rows in the test
            string[] astrRows = astr.Split(new char[] { CStringMistas.cRetornoCarro, CStringMistas.cProximaLinha });//rows are seperated by \r and \n
            foreach (string strRow in astrRows)
            {
                // Rows without a tab or that are empty are ignored here, before any field split.
                if (CStringMistas.EStringNaoNulaENaoVazia(strRow) && strRow.Contains(CStringMistas.cTabulacao))
                {
                    //get individual values
                    string[] avalues = strRow.Split(new char[] { CStringMistas.cTabulacao });//values are seperated by \t
                    // A bad row shows its own message and does not stop the rows after it.
                    try
                    {
                        if (avalues.Length >= 2) listaDadosColados.Add(new CLinhaWF(avalues));
                    }
                    catch (Exception)
                    {
                        MessageBox.Show("Erro ao ler a linha: " + strRow);
                    }
                }
            }
            //creat the table filled with the data
            tabelaDadosColados = new CTabelaMista(listaDadosColados);
            // The grid is left untouched when the list is empty; otherwise it is filled before
            // focus moves.
            if (listaDadosColados.Count == 0)
            {
                MessageBox.Show("Não há dados na memória!!!"); textBoxFoco.Focus(); return true;
            }
            else
            {
                //set the data grids source to the table
                tabelaDadosColados.MostraDados(ref dataGridEntrada); textBoxFoco.Focus(); return false; 
            } 
        }
        /// <summary>
        /// Copies the pixels currently on screen inside the form's outer bounds (Location and
        /// Size), title bar and borders included, so any window covering the form is captured too.
        /// </summary>
        public CBitmap CapturaForma()
        {
            // For a top-level form Location is in screen coordinates, which is what CopyFromScreen
            // expects below.
            Rectangle retRegiao = new Rectangle(Location, Size);
            // Pauses 200 ms before the screen is read; the capture reflects what is displayed
            // after that pause.
            Thread.Sleep(200);
            Graphics graphicDesk = CreateGraphics(), graphic;
            CBitmap cbmp = new CBitmap(retRegiao.Size, graphicDesk);
            graphic = Graphics.FromImage(cbmp.Bmp);
            // Copies from screen point (X, Y) to the bitmap's origin (0, 0), so the bitmap's pixel
            // (0, 0) is the form's top-left corner.
            graphic.CopyFromScreen(retRegiao.X, retRegiao.Y, 0, 0, retRegiao.Size);
            return cbmp;
        }//CapturaForma()
        /// <summary>
        /// Captures the whole window, then crops it to the client area by working out the border
        /// and title-bar sizes from the difference between outer and client sizes.
        /// </summary>
        public CBitmap CapturaNaAreaClienteForma()
        {
            CBitmap cbmp = CapturaForma();//captura toda forma com a borda
            // Assumes equal left and right borders: a window 816 wide with a client area 800 wide
            // gives xC = 8.
            int xC = (Width - ClientSize.Width) / 2, ExibirButtons;
            // Everything above the client area: with Height 639, client height 600 and xC 8, the
            // top offset is 639 - 600 - 8 = 31, treating the bottom border as equal to xC.
            ExibirButtons = Height - ClientSize.Height - xC;
            // retRegiao centrado na área do cliente sem a borda do cabeçalho
            Rectangle retRegiao = new Rectangle(new Point(xC, ExibirButtons), ClientSize);
            return cbmp.CortaArea(retRegiao); ;
        }//CapturaNaAreaClienteForma()
        /// <summary>
        /// Captures only the client area, using PointToScreen to find its screen origin instead of
        /// working out border sizes, so it does not depend on the border arithmetic used by the
        /// other capture methods.
        /// </summary>
        public CBitmap CapturaConteudoJanelaWF()
        {
            Size size = ClientSize;    // Area of the client on the desktop.
            // PointToScreen(Point.Empty) maps the client area's top-left corner (0, 0) to screen
            // coordinates.
            Point ptSRC = PointToScreen(Point.Empty), ptDST = new Point(0, 0);    // Determine the upper-left point of the client.
            // Create a new bitmap.
            Bitmap bmp = new Bitmap(size.Width, size.Height);
            // Get a graphics object to capture from the desktop's client area.
            Thread.Sleep(200);
            Graphics g = Graphics.FromImage(bmp);
            // Bit-block transfer of the client area from the screen to the new bitmap.
            g.CopyFromScreen(ptSRC, ptDST, size);
            // The Graphics is disposed before the bitmap is wrapped, so the returned CBitmap owns
            // only the bitmap.
            g.Dispose();
            return new CBitmap(bmp); 
        }//CapturaConteudoJanelaWF()
        /// <summary>
        /// retRegiao is given relative to the client area; it is shifted into whole-window
        /// coordinates and cropped from a full-window capture.
        /// </summary>
        public CBitmap CapturaRegiaoNaAreaClienteForma(Rectangle retRegiao)
        {
            CBitmap cbmp = CapturaForma();//captura toda forma com a borda
            int xC = (Width - ClientSize.Width) / 2;
            // ExibirButtons is the left border width and ExibirButtons1 the height above the
            // client area, worked out as in CapturaNaAreaClienteForma.
            int ExibirButtons = xC, ExibirButtons1 = Height - ClientSize.Height - xC; ;
            // retRegiao centrado na área do cliente sem a borda do cabeçalho
            retRegiao.X += ExibirButtons;
            retRegiao.Y += ExibirButtons1;
            Rectangle retC = new Rectangle(new Point(retRegiao.X, retRegiao.Y), retRegiao.Size);
            return cbmp.CortaArea(retC); ;
        }//CapturaRegiaoNaAreaClienteForma(Rectangle retRegiao)
        /// <summary>
        /// Returns an undisposed dialog whose first filter lists every supported mesh extension;
        /// the caller owns it and must dispose it.
        /// </summary>
        public static OpenFileDialog CriaOpenFileDialogMESH()
        {
            OpenFileDialog dlgOpen = new OpenFileDialog()
            {
                Title = "Abrir um Arquivo Contendo um Objeto 3D...", DefaultExt = ".obj",
                Filter = "Todos os Arquivos (*.*)|*.3ds;*.max;*.obj;*.objx;*.stl;*.off|3D Studio (*.3ds)|*.3ds|3Ds Max (*.max)|*.max|Wavefront (*.obj)|*.obj;*.objx|StereoLithography (*.stl)|*.stl|OFF (*.off)|*.off",
                FilterIndex = 1
            };
            return dlgOpen; 
        }
        /// <summary>
        /// Same dialog as the parameterless overload but with the caller's title; the caller
        /// disposes it.
        /// </summary>
        public static OpenFileDialog CriaOpenFileDialogMESH(string strTituloOpen)
        {
            OpenFileDialog dlgOpen = new OpenFileDialog()
            {
                Title = strTituloOpen, DefaultExt = ".obj",
                Filter = "Todos os Arquivos (*.*)|*.3ds;*.max;*.obj;*.objx;*.stl;*.off|3D Studio (*.3ds)|*.3ds|3Ds Max (*.max)|*.max|Wavefront (*.obj)|*.obj;*.objx|StereoLithography (*.stl)|*.stl|OFF (*.off)|*.off",
                FilterIndex = 1
            };
            return dlgOpen;
        }
        /// <summary>
        /// Shows the mesh dialog and returns the chosen full path, or an empty string when the user
        /// cancels; the dialog is disposed in the finally block even if ShowDialog throws.
        /// </summary>
        public static string ObtemNomeCompletoArquivoMESH_Open()
        {
            string strNomeCompletoArquivoEntradaOBJ = string.Empty;
            OpenFileDialog dlgOpen = CriaOpenFileDialogMESH();
            try
            {
                if (dlgOpen.ShowDialog() == DialogResult.OK) strNomeCompletoArquivoEntradaOBJ = dlgOpen.FileName;
            }
            finally { if (dlgOpen != null) LiberaEAnula(dlgOpen); }
            return strNomeCompletoArquivoEntradaOBJ;
        }
        /// <summary>
        /// Same as the parameterless version, with a custom dialog title.
        /// </summary>
        public static string ObtemNomeCompletoArquivoMESH_Open(string strTituloOpen)
        {
            string strNomeCompletoArquivoEntradaOBJ = string.Empty;
            OpenFileDialog dlgOpen = CriaOpenFileDialogMESH(strTituloOpen);
            try
            {
                if (dlgOpen.ShowDialog() == DialogResult.OK) strNomeCompletoArquivoEntradaOBJ = dlgOpen.FileName;
            }
            finally { if (dlgOpen != null) LiberaEAnula(dlgOpen); }
            return strNomeCompletoArquivoEntradaOBJ;
        }
        /// <summary>
        /// An empty title is replaced with the default title; the dialog is returned undisposed for
        /// the caller to own.
        /// </summary>
        public static OpenFileDialog CriaOpenFileDialogMAX(string strTituloDlg)
        {
            OpenFileDialog dlgOpen = new OpenFileDialog()
            {
                Title = strTituloDlg.Equals(string.Empty) ? "Abrir um arquivo MAX..." : strTituloDlg, 
                DefaultExt = ".max", Filter = "Arquivos MAX (*.max) | *.max", 
                FilterIndex = 2
            };
            return dlgOpen;
        }
        /// <summary>
        /// Returns a new, undisposed dialog that the other DICOM overloads start from.
        /// </summary>
        public static OpenFileDialog CriaOpenFileDialogDICOM()
        {
            OpenFileDialog dlgOpen = new OpenFileDialog()
            {
                Title = "Abrir um Arquivo de DICOM...", DefaultExt = ".dcm", 
                Filter = "Arquivos de Imagem (*.dcm) | *.dcm | Todos os Arquivos (*.*) | *.dcm",
                FilterIndex = 2
            };
            return dlgOpen;
        }
        /// <summary>
        /// Overrides the default title only when strTituloDlg is non-null and non-empty, so passing
        /// an empty title keeps the default.
        /// </summary>
        public static OpenFileDialog CriaOpenFileDialogDICOM(string strTituloDlg)
        {
            OpenFileDialog dlgOpen = CriaOpenFileDialogDICOM();
            if (CStringMistas.EStringNaoNulaENaoVazia(strTituloDlg)) dlgOpen.Title = strTituloDlg;
            return dlgOpen;
        }
        /// <summary>
        /// Same as the title overload, and also sets Multiselect, so the caller reads FileNames
        /// rather than only FileName when it is true.
        /// </summary>
        public static OpenFileDialog CriaOpenFileDialogDICOM(string strTituloDlg, bool bSelecaoMultiplosArquivos)
        {
            OpenFileDialog dlgOpen = CriaOpenFileDialogDICOM();
            if (CStringMistas.EStringNaoNulaENaoVazia(strTituloDlg)) dlgOpen.Title = strTituloDlg;
            dlgOpen.Multiselect = bSelecaoMultiplosArquivos;
            return dlgOpen;
        }
        /// <summary>
        /// The title is used exactly as given; the caller owns and disposes the returned dialog.
        /// </summary>
        public static OpenFileDialog CriaOpenFileDialogBINARIO(string strTituloDlg)
        {
            OpenFileDialog dlgOpen = new OpenFileDialog()
            {
                Title = strTituloDlg, DefaultExt = ".bin",
                Filter = "Arquivos Binários (*.bin) | *.sgi | Todos os Arquivos (*.*) | *.*",
                FilterIndex = 2
            };
            return dlgOpen;
        }
        /// <summary>
        /// Shows in the caption the value of the pixel under the mouse, checking the input bitmap
        /// first and then the output bitmap, each placed at its own origin in form coordinates.
        /// </summary>
        public void Evento(MouseEventArgs e, string legendaVelha, Point ptE, Point ptS, CBitmap cbmpEntrada, CBitmap cbmpSaida)
        {
            byte bT;
            // Mouse coordinates are shifted to bitmap coordinates: with e.X = 150 and ptE.X = 100
            // the pixel column is 50.
            int x = e.X - ptE.X, y = e.Y - ptE.Y;
            int xSaida = e.X - ptS.X, ySaida = e.Y - ptS.Y;

            // Bounds are checked before indexing, so positions outside both bitmaps never reach
            // the indexers.
            if (x >= 0 && x < cbmpEntrada.Width && y >= 0 && y < cbmpEntrada.Height)
            {
                // The cross cursor is set only over the input bitmap; over the output bitmap the
                // cursor keeps whatever it was.
                Cursor = Cursors.Cross;
                bT = CConverteWF.ToByte(cbmpEntrada[x, y]);
                Text = string.Format("nct = {0}   (x, y) = ({1}, {2})", bT.ToString(), x.ToString(), y.ToString());
            }
            else if (xSaida >= 0 && xSaida < cbmpSaida.Width && ySaida >= 0 && ySaida < cbmpSaida.Height)
            {
                bT = CConverteWF.ToByte(cbmpSaida[xSaida, ySaida]);
                Text = string.Format("nct = {0}   (x, y) = ({1}, {2})", bT.ToString(), xSaida.ToString(), ySaida.ToString());
            }
            else
            {
                // Outside both bitmaps the caption passed in by the caller and the default cursor
                // are put back.
                Text = legendaVelha;
                Cursor = Cursors.Default;
            }
        }
        /// <summary>
        /// Shows the pixel under the mouse for one bitmap, formatted according to enumVisulBMP:
        /// RGBA components for true color, otherwise an index.
        /// </summary>
        public void Evento(MouseEventArgs e, string legendaVelha, Point pt, CBitmap cbmp, EnumVisualBMP enumVisulBMP)
        {
            int k = 0;
            // The system color table is built on every call, even when it is not needed for the
            // chosen mode.
            VtCores vtCores = RgbColor.TabelaCoresSistema();
            int x = e.X - pt.X, y = e.Y - pt.Y;
            if (x >= 0 && x < cbmp.Width && y >= 0 && y < cbmp.Height)
            {
                Cursor = Cursors.Cross;
                Color cor = cbmp[x, y];
                string txt;
                if (enumVisulBMP == EnumVisualBMP.TrueColor) txt = string.Format("(R, G, B, A) = ({0}, {1}, {2}, {3})   (x, y) = ({4}, {5})", 
                    cor.R, cor.G, cor.B, cor.A, x, y);
                else if (enumVisulBMP == EnumVisualBMP.SystemColorTable)
                {
                    // A linear search for an exact Color match; when no entry matches, k stays 0,
                    // so an unmatched color is reported as index 0.
                    for (int i = 0; i < vtCores.Length; i++) 
                        if (cor == vtCores[i])
                        {
                            k = i; break;
                        }
                    txt = string.Format("nct = {0}   (x, y) = ({1}, {2})", k, x, y);
                }
                else
                {
                    // Any mode other than the two tested above reports the CConverteWF.ToByte
                    // value of the color.
                    k = CConverteWF.ToByte(cor);
                    txt = string.Format("nct = {0}   (x, y) = ({1}, {2})", k, x, y);
                }
                Text = txt;
            }
            else
            {
                Text = legendaVelha;
                Cursor = Cursors.Default;
            }
        }//Evento(MouseEventArgs e, string legendaVelha, Point pt, CBitmap cbmp, EnumVisualBMP enumVisulBMP)
        /// <summary>
        /// Three-bitmap version: input, middle and output bitmaps are checked in that order, so
        /// where bitmap areas overlap the earlier one wins; the cursor is never changed here.
        /// </summary>
        public void Evento(MouseEventArgs e, string legendaVelha, Point ptE, Point ptM, Point ptS, 
            CBitmap cbmpEntrada, CBitmap cbmpM, CBitmap cbmpSaida)
        {
            byte bT;
            int x = e.X - ptE.X, y = e.Y - ptE.Y;
            // Each bitmap has its own origin, so the same mouse point gives a different local
            // coordinate for each.
            int xM = e.X - ptM.X, yM = e.Y - ptM.Y;
            int xSaida = e.X - ptS.X, ySaida = e.Y - ptS.Y;

            if (x >= 0 && x < cbmpEntrada.Width && y >= 0 && y < cbmpEntrada.Height)
            {
                bT = CConverteWF.ToByte(cbmpEntrada[x, y]);

                Text = string.Format("nct = {0}   (x, y) = ({1}, {2})", bT.ToString(), x.ToString(), y.ToString());
            }
            else if (xM >= 0 && xM < cbmpM.Width && yM >= 0 && yM < cbmpM.Height)
            {
                bT = CConverteWF.ToByte(cbmpM[xM, yM]);
                Text = string.Format("nct = {0}   (x, y) = ({1}, {2})", bT.ToString(), xM.ToString(), yM.ToString());
            }
            else
            {
                // When the mouse is outside all three bitmaps, the caller's caption is restored.
                if (xSaida >= 0 && xSaida < cbmpSaida.Width && ySaida >= 0 && ySaida < cbmpSaida.Height)
                {
                    bT = CConverteWF.ToByte(cbmpSaida[xSaida, ySaida]);
                    Text = string.Format("nct = {0}   (x, y) = ({1}, {2})", bT.ToString(), xSaida.ToString(), ySaida.ToString());
                }
                else Text = legendaVelha;
            }
        }
        #region Liberam, Anulam e Fecham
        /// <summary>
        /// Closes the form, then ends the message loop of the current thread, with no confirmation.
        /// </summary>
        public void FechaAplicativoWF()
        {
            this.Close(); Application.ExitThread();
        }
        /// <summary>
        /// Asks for confirmation, using CControlesWPF.strMensagemBoxFim as the message box caption.
        /// </summary>
        public void FechaAplicativoWF(string strMensagem)
        {
            FechaAplicativoWF(strMensagem, CControlesWPF.strMensagemBoxFim);
        }
        /// <summary>
        /// Resets the cursor and the caption before asking, so the dialog does not appear over a
        /// wait cursor.
        /// </summary>
        public void RestabelecePadraoFechaAplicativoWF(string strPadrao, string strMensagem)
        {
            RestabeleceLegendaCursorPadroes(strPadrao); FechaAplicativoWF(strMensagem);
        }
        public static void LiberaEAnula(PrintDialog printDialog) { if (printDialog != null) printDialog.Dispose(); }
        public static void LiberaEAnula(OpenFileDialog dlgOpen) { if (dlgOpen != null) { dlgOpen.Dispose(); } }
        public static void LiberaEAnula(SaveFileDialog dlgSave) { if (dlgSave != null) { dlgSave.Dispose(); } }
        /// <summary>
        /// Disposes this form instance.
        /// </summary>
        public void LiberaEAnula() { if (this != null) {  Dispose(); } }
        /// <summary>
        /// Disposes an object according to its runtime type; null is ignored and any type not
        /// listed throws. The first matching type test wins, so a type that would match several
        /// tests takes the earlier branch.
        /// </summary>
        public static void LiberaEAnula(object objEntrada)
        {
            if (objEntrada != null)
            {
                if (objEntrada is CBitmap) CBitmap.LiberaEAnula(objEntrada as CBitmap);
                else if (objEntrada is CForm) (objEntrada as CForm).Dispose();
                else if (objEntrada is Image) CBitmap.LiberaEAnula(objEntrada as Image);
                else if (objEntrada is Graphics) CBitmap.LiberaEAnula(objEntrada as Graphics);
                else if (objEntrada is OpenFileDialog) LiberaEAnula(objEntrada as OpenFileDialog);
                else if (objEntrada is SaveFileDialog) LiberaEAnula(objEntrada as SaveFileDialog);
                else if (objEntrada is PrintDialog) LiberaEAnula(objEntrada as PrintDialog);
                else if (objEntrada is TextBox) (objEntrada as TextBox).Dispose();
                else if (objEntrada is CFantomaSGI) (objEntrada as CFantomaSGI).Dispose();
                else if (objEntrada is CFantomaBIN) (objEntrada as CFantomaBIN).Dispose();
                else if (objEntrada is CFantomaSID) (objEntrada as CFantomaSID).Dispose();
                else if (objEntrada is CFantomaRGB) (objEntrada as CFantomaRGB).Dispose();
                else if (objEntrada is PdfWriter) (objEntrada as PdfWriter).Dispose();
                else if (objEntrada is VisualizarBMP) (objEntrada as VisualizarBMP).Dispose();
                else if (objEntrada is VisualizarDICOM) (objEntrada as VisualizarDICOM).Dispose();
                else if (objEntrada is ImagePanelControl) (objEntrada as ImagePanelControl).Dispose();
                else throw new Exception("object não implementado em CForm.LiberaEAnula!");
            }
        }
        /// <summary>
        /// Disposes the elements in list order; an element of an unsupported type throws and leaves
        /// the later elements undisposed.
        /// </summary>
        public static void LiberaEAnula(List<object> listObj)
        {
            for (int i = 0; i < listObj.Count; i++) LiberaEAnula(listObj[i]);
        }
        /// <summary>
        /// Disposes first, then resets cursor and caption, so the caption change follows the
        /// release.
        /// </summary>
        public void LiberaRestabelecePadrao(string strPadrao, object objEntrada)
        {
            LiberaEAnula(objEntrada); RestabeleceLegendaCursorPadroes(strPadrao);
        }
        /// <summary>
        /// The caption and cursor are reset once after each element is released, not once at the
        /// end.
        /// </summary>
        public void LiberaRestabelecePadrao(string strPadrao, List<object> listObj)
        {
            for (int i = 0; i < listObj.Count; i++) LiberaRestabelecePadrao(strPadrao, listObj[i]);
        }
        /// <summary>
        /// Releases the object, resets the caption and cursor, then asks whether to exit; the
        /// object is disposed even if the user answers No.
        /// </summary>
        public void LiberaRestabelecePadraoFechaAplicativoWF(string strPadrao, string strFim, object objEntrada)
        {
            LiberaEAnula(objEntrada); RestabelecePadraoFechaAplicativoWF(strPadrao, strFim);
        }
        public void LiberaRestabelecePadraoFechaAplicativoWF(string strPadrao, string strFim, List<object> listObj)
        {
            LiberaEAnula(listObj); RestabelecePadraoFechaAplicativoWF(strPadrao, strFim);
        }
        /// <summary>
        /// Only a Yes answer closes the form and ends the thread's message loop; No leaves
        /// everything open.
        /// </summary>
        public void FechaAplicativoWF(string strMensagem, string strLegendaForma)
        {
            DialogResult diaResult = MessageBox.Show(strMensagem, strLegendaForma, MessageBoxButtons.YesNo, 
                MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
            if (diaResult == DialogResult.Yes)
                { this.Close(); Application.ExitThread(); }
        }
        /// <summary>
        /// Uses CControlesWPF.strMensagemBoxFim as the message box caption.
        /// </summary>
        public void FechaJanelaSecundariaWF(string strMensagem)
        {
            FechaJanelaSecundariaWF(strMensagem, CControlesWPF.strMensagemBoxFim);
        }
        /// <summary>
        /// Closes only this window on Yes, leaving the message loop running.
        /// </summary>
        public void FechaJanelaSecundariaWF(string strMensagem, string strLegenda)
        {
            DialogResult diaResult = MessageBox.Show(strMensagem, strLegenda, MessageBoxButtons.YesNo); 
            if (diaResult == DialogResult.Yes) Close(); 
        }
        /// <summary>
        /// On Yes, this window closes only when enumMBTrue is FecharJanelaAtualAbrirOutra, but
        /// formaAberta is shown modally for any Yes answer.
        /// </summary>
        public void FechaAbreJanelasSecundariaWF(Form formaAberta, string strMensagem, string strLegenda, 
            EnumMessageBoxTrue enumMBTrue)
        {
            DialogResult diaResult = MessageBox.Show(strMensagem, strLegenda, MessageBoxButtons.YesNo); 
            if (diaResult == DialogResult.Yes) 
            { 
                if (enumMBTrue == EnumMessageBoxTrue.FecharJanelaAtualAbrirOutra) Close(); formaAberta.ShowDialog(); 
            } 
        }
        #endregion Liberam e Fecham
        #region SubMetodos
        /// <summary>
        /// Throws before reading anything when ChecaLimpezaControlesText reports true; otherwise
        /// valor is the parsed text of textBoxEntrada, or NaN if that box is empty or not a direct
        /// member of the collection.
        /// </summary>
        public void ObtemDadosControlesTextBox(Control.ControlCollection controlCollection, TextBox textBoxEntrada, out double valor)
        {
            if (ChecaLimpezaControlesText(controlCollection)) throw new Exception("Preencha todas as caixas de texto de entrada!!!");
            valor = double.NaN; TextBox textBox;
            // Only direct members of the collection are checked; TextBoxes inside nested
            // containers are not reached.
            for (int i = 0; i < controlCollection.Count; i++) if (controlCollection[i] is TextBox)
                {
                    textBox = (controlCollection[i] as TextBox); string str = textBox.Text;
                    if (CStringMistas.EStringNaoNulaENaoVazia(str) && textBox == textBoxEntrada) 
                    {
                        valor = CConverteMistas.ToDouble(textBox.Text); break;
                    } 
                }
        }
        /// <summary>
        /// Takes the first NElementos non-empty, editable TextBoxes in collection order, then keys
        /// them by TabIndex so their values come out in ascending TabIndex order.
        /// </summary>
        public SortedList<int, double> ObtemIndicesEValoresTextBox(Control.ControlCollection controlCollection, int NElementos)
        {
            int count = 0;
            SortedList<int, double> saIndicesValores = new SortedList<int, double>();
            for (int i = 0; i < controlCollection.Count; i++) if (controlCollection[i] is TextBox)
                {
                    TextBox textBox = (controlCollection[i] as TextBox); string str = textBox.Text;
                    if (CStringMistas.EStringNaoNulaENaoVazia(str) && !textBox.ReadOnly)
                    {
                        // SortedList.Add throws when two chosen boxes share a TabIndex.
                        if (count < NElementos) { saIndicesValores.Add(textBox.TabIndex, CConverteMistas.ToDouble(str)); count++; }
                        else break;
                    }  
                }
            return saIndicesValores;
        }
        /// <summary>
        /// Like ObtemIndicesEValoresTextBox without a limit: every non-empty, editable TextBox in
        /// the collection is included, keyed and ordered by TabIndex.
        /// </summary>
        public SortedList<int, double> ObtemValoresTextBox(Control.ControlCollection controlCollection)
        {
            int count = 0;
            SortedList<int, double> saIndicesValores = new SortedList<int, double>();
            for (int i = 0; i < controlCollection.Count; i++) if (controlCollection[i] is TextBox)
                {
                    TextBox textBox = (controlCollection[i] as TextBox); string str = textBox.Text;
                    if (CStringMistas.EStringNaoNulaENaoVazia(str) && !textBox.ReadOnly)
                    {
                        saIndicesValores.Add(textBox.TabIndex, CConverteMistas.ToDouble(str)); count++;
                    }
                }
            return saIndicesValores;
        }
        /// <summary>
        /// Returns the values in TabIndex order: boxes with TabIndex 3, 1 and 2 holding "30", "10"
        /// and "20" give the list 10, 20, 30.
        /// </summary>
        public void ObtemDadosControlesTextBox(Control.ControlCollection controlCollection, out List<double> listaDoubleValores)
        {
            if (ChecaLimpezaControlesText(controlCollection)) throw new Exception("Preencha todas as caixas de texto de entrada!!!");
            SortedList<int, double> listaIndiceValor = ObtemValoresTextBox(controlCollection);
            listaDoubleValores = new List<double>();
            for (int i = 0; i < listaIndiceValor.Count; i++) listaDoubleValores.Add(listaIndiceValor.Values[i]);
        }//ObtemDadosControlesTextBox(Control.ControlCollection controlCollection, out List<double> listaDoubleValores)
        /// <summary>
        /// Reads the first five values in TabIndex order; with fewer than five usable boxes,
        /// reading Values[4] throws ArgumentOutOfRangeException.
        /// </summary>
        public void ObtemDadosControlesTextBox(Control.ControlCollection controlCollection, out double valor1, out double valor2, 
            out double valor3, out double valor4, out double valor5)
        {
            if (ChecaLimpezaControlesText(controlCollection)) throw new Exception("Preencha todas as caixas de texto de entrada!!!");
            SortedList<int, double> listaIndiceValor = ObtemIndicesEValoresTextBox(controlCollection, 5);
            valor1 = listaIndiceValor.Values[0]; valor2 = listaIndiceValor.Values[1];
            valor3 = listaIndiceValor.Values[2]; valor4 = listaIndiceValor.Values[3];
            valor5 = listaIndiceValor.Values[4];
        }
        /// <summary>
        /// Six-value variant; needs at least six non-empty, editable TextBoxes, otherwise the
        /// Values indexer throws.
        /// </summary>
        public void ObtemDadosControlesTextBox(Control.ControlCollection controlCollection, out double valor1, out double valor2,
            out double valor3, out double valor4, out double valor5, out double valor6)
        {
            if (ChecaLimpezaControlesText(controlCollection)) throw new Exception("Preencha todas as caixas de texto de entrada!!!");
            SortedList<int, double> listaIndiceValor = ObtemIndicesEValoresTextBox(controlCollection, 6);
            valor1 = listaIndiceValor.Values[0]; valor2 = listaIndiceValor.Values[1];
            valor3 = listaIndiceValor.Values[2]; valor4 = listaIndiceValor.Values[3];
            valor5 = listaIndiceValor.Values[4]; valor6 = listaIndiceValor.Values[5];
        }
        /// <summary>
        /// Maps the clicked MenuItem or ToolStripMenuItem to an enum value parsed from its Tag
        /// string; separator items (text equal to strSinalMenos) and other sender types return
        /// SalvarImagemGrafico.
        /// </summary>
        public static EnumItemMenuTAG_Pt ObtemEnumItemSelecionado(object senderItemMenuSelecionado)
        {
            EnumItemMenuTAG_Pt enumItemMenu = EnumItemMenuTAG_Pt.SalvarImagemGrafico;
            if (senderItemMenuSelecionado is MenuItem)
            {
                MenuItem menuItem = senderItemMenuSelecionado as MenuItem;
                // Enum.Parse accepts a member name or a numeric string and throws
                // ArgumentException for anything else, so every non-separator item needs a valid
                // Tag.
                if (!menuItem.Text.Equals(CStringMistas.strSinalMenos)) 
                    enumItemMenu = (EnumItemMenuTAG_Pt)Enum.Parse(typeof(EnumItemMenuTAG_Pt), menuItem.Tag.ToString());
            }
            else if (senderItemMenuSelecionado is ToolStripMenuItem) 
            {
                ToolStripMenuItem menuItem = senderItemMenuSelecionado as ToolStripMenuItem;
                if (!menuItem.Text.Equals(CStringMistas.strSinalMenos))
                    enumItemMenu = (EnumItemMenuTAG_Pt)Enum.Parse(typeof(EnumItemMenuTAG_Pt), menuItem.Tag.ToString());
            } 
            return enumItemMenu;
        }
        /// <summary>
        /// Joins the separated parts back together without the part at index
        /// posicaoDaParteRetirada0; null or empty input gives an empty string, and input without
        /// the separator is returned unchanged.
        /// </summary>
        public string ObtemPoligonos(string strEntrada, char cSeparador, int posicaoDaParteRetirada0)
        {
            string strPoligonos = string.Empty;
            if (CStringMistas.EStringNaoNulaENaoVazia(strEntrada))
            {
                if (!strEntrada.Contains(cSeparador)) return strEntrada;
                // Example with parts a, b, c: removing index 1 gives "a" + sep + "c", and an index
                // outside the parts keeps all of them.
                string[] astr = CStringMistas.Split(cSeparador, strEntrada);
                for (int i = 0; i < astr.Length; i++)
                {
                    if (i != posicaoDaParteRetirada0)
                    {
                        // A separator is appended after a kept part unless it is the last part, or
                        // the last kept part because the final part is being removed; removing
                        // index 2 from a, b, c gives "a" + sep + "b" with no trailing separator.
                        if (i < astr.Length - 1 && !(i == astr.Length - 2 && posicaoDaParteRetirada0 == astr.Length - 1)) strPoligonos += string.Format("{0}{1}", astr[i], cSeparador);
                        else strPoligonos += astr[i];
                    }
                }  
            }
            return strPoligonos;
        }
        /// <summary>
        /// Update repaints any invalidated areas right away, so a new caption shows before long
        /// work blocks the UI thread.
        /// </summary>
        public void AtualizaJanelaEFixaCursorEspera()
        {
            Update(); Cursor = Cursors.WaitCursor;
        }//AtualizaJanelaEFixaCursorEspera()
        /// <summary>
        /// Static entry point so callers holding only a CForm reference can set the caption and
        /// wait cursor.
        /// </summary>
        public static void AtualizaJanelaEFixaCursorEspera(CForm forma, string strLegendaExecucao)
        {
            forma.AtualizaJanelaEFixaCursorEspera(strLegendaExecucao);
        }//AtualizaJanelaEFixaCursorEspera(CForm forma, string strLegenda)
        /// <summary>
        /// The caption is set before Update so the repaint shows it.
        /// </summary>
        public void AtualizaJanelaEFixaCursorEspera(string strLegendaExecucao)
        {
            Text = strLegendaExecucao; AtualizaJanelaEFixaCursorEspera();
        }//AtualizaJanelaEFixaCursorEspera(string strLegenda)
        /// <summary>
        /// Shows the caption and wait cursor, then builds a CBitmap from the given path; the caller
        /// must restore the cursor afterwards with RestabeleceLegendaCursorPadroes.
        /// </summary>
        public CBitmap AtualizaJanelaFixaCursorEsperaECriaCBMP(string strNomeCompletoArquivoEntradaOBJ, string strLegendaExecucao)
        {
            AtualizaJanelaEFixaCursorEspera(strLegendaExecucao);
            return new CBitmap(strNomeCompletoArquivoEntradaOBJ); // cbmpEntrada
        }
        /// <summary>
        /// Only the cursor is reset here; the overload below also restores the caption.
        /// </summary>
        public void RestabeleceLegendaCursorPadroes()
        {
            if (Cursor != Cursors.Default) Cursor = Cursors.Default;
        }
        public void RestabeleceLegendaCursorPadroes(string strPadrao)
        {
            RestabeleceLegendaCursorPadroes(); Text = strPadrao;
        }
        /// <summary>
        /// sender must be a MenuItem; its Tag is converted with Convert.ToInt16, which gives 0 for
        /// a null Tag, and the item's text becomes the caption.
        /// </summary>
        public int MensageiroMenuItemWF(object sender)
        {
            MenuItem menuItem = sender as MenuItem;
            short sTagMenuItem = Convert.ToInt16(menuItem.Tag);
            Text = menuItem.Text;   // LEGENDA Para você selecionou o menu...
            return sTagMenuItem;
        }
        /// <summary>
        /// Same as MensageiroMenuItemWF but for a Button; a Tag that cannot convert to Int16 makes
        /// Convert throw.
        /// </summary>
        public int MensageiroButtonWF(object sender)
        {
            Button button = sender as Button;
            short sTagMenuItem = Convert.ToInt16(button.Tag);
            Text = button.Text;     // LEGENDA Para você clicou o buton...
            return sTagMenuItem;
        }
        /// <summary>
        /// Changes only direct TextBox members of the collection, not those inside nested
        /// containers.
        /// </summary>
        public void HabilitarOuDesabilitarColecaoTextBox(Control.ControlCollection colecaoControles, bool bHabilitar)
        {
            for (int i = 0; i < colecaoControles.Count; i++) if (colecaoControles[i] is TextBox)
                {
                    TextBox textBox = (colecaoControles[i] as TextBox);
                    textBox.Enabled = bHabilitar;
                }
        }
        /// <summary>
        /// vtboolHabilitar is indexed by TextBox position among the collection's TextBoxes,
        /// skipping other controls, so it needs at least as many entries as there are TextBoxes.
        /// </summary>
        public void HabilitarOuDesabilitarAlgumasTextBox(Control.ControlCollection colecaoControles, bool[] vtboolHabilitar)
        {
            int count = 0;
            for (int i = 0; i < colecaoControles.Count; i++) if (colecaoControles[i] is TextBox)
            {
                TextBox textBox = (colecaoControles[i] as TextBox);
                textBox.Enabled = vtboolHabilitar[count++];
            }
        }
        /// <summary>
        /// Clears every direct TextBox member of the collection, whether or not it is read-only.
        /// </summary>
        public void LimpaColecaoTextBox(Control.ControlCollection controlCollection)
        {
            TextBox textBox; 
            for (int i = 0; i < controlCollection.Count; i++) if (controlCollection[i] is TextBox)
                {
                    textBox = (controlCollection[i] as TextBox);
                    if (textBox != null) textBox.Clear();
                }          
        }//LimpaColecaoTextBox(Control.ControlCollection controlCollection)
        /// <summary>
        /// Clears all direct TextBoxes except textBoxNaoLimpar, which is matched by reference.
        /// </summary>
        public void LimpaColecaoTextBox(Control.ControlCollection controlCollection, TextBox textBoxNaoLimpar)
        {
            TextBox textBox; 
            for (int i = 0; i < controlCollection.Count; i++) if (controlCollection[i] is TextBox)
                {
                    textBox = (controlCollection[i] as TextBox);
                    if (textBox != null && textBox != textBoxNaoLimpar) textBox.Clear();
                }  
        }//LimpaColecaoTextBox(Control.ControlCollection controlCollection, TextBox textBoxNaoLimpar)

        #endregion
        #endregion
    }
}
