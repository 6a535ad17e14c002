/*
 * Shows one still image in a window, either loaded from a file name or cloned from a bitmap passed
 * in, and lets the user zoom it with the wheel and drag a dashed rectangle over it. Every
 * constructor that takes display options ends by calling AbreArquivos, which fixes the natural
 * size, centres the image, places the window and sets bDesenhar; until then the paint and mouse
 * handlers do nothing. Zoom and position live in sizeExibe and pti2dExibe, and each paint rebuilds
 * the scaled copy cbmpExibe from cbmp. Mouse down, move and up share ptiLocalizacaoEntrada as the
 * drag anchor and pass the rectangle to Paint through retAtual and retCorte.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

using ArquivosDeDados;

namespace QualaLor
{
    //=================================================================================================
    public class VisualizarBMP : CForm
    {
        /// <summary>
        /// True when the pixels come from a CBitmap given to a constructor, so AbreArquivos skips
        /// reading strNomeArquivo; it is set only in constructors.
        /// </summary>
        private readonly bool bIniciaComBitmap;
        /// <summary>
        /// When true, AbreArquivos sets the client area to the image's natural size instead of
        /// keeping the size chosen by the constructor.
        /// </summary>
        private readonly bool bAjustaJanelaDimensoesImagem = false;

        /// <summary>
        /// The full-resolution source; cbmpExibe below is a copy scaled to sizeExibe, rebuilt on
        /// every paint and used by the mouse handlers for hit testing.
        /// </summary>
        public CBitmap cbmp;
        public CBitmap cbmpExibe;
        /// <summary>
        /// bDesenhar is set only at the end of AbreArquivos and cleared on closing; bRetangulo
        /// means a finished rectangle exists and is redrawn, bRetanguloAtual means a drag is in
        /// progress and the rubber band retAtual is drawn.
        /// </summary>
        public  bool bDesenhar, bRetangulo, bRetanguloAtual;
        public Pen caneta;
        /// <summary>
        /// retCorte and retAtual are in client coordinates, not image coordinates;
        /// retBMPVisualizado records where the scaled image was last drawn.
        /// </summary>
        public Rectangle retAtual, retCorte, retBMPVisualizado;
        /// <summary>
        /// sizeExibe is the current zoomed size, clientSize0 the natural size of cbmp used to reset
        /// the zoom, and sizeAtual the rubber band size during a drag.
        /// </summary>
        public Size sizeAtual, sizeExibe, clientSize0;
        /// <summary>
        /// Serves two purposes: AbreArquivos uses it as the window location, and a left press over
        /// the image overwrites it with the drag anchor.
        /// </summary>
        public Point ptiLocalizacaoEntrada = new Point(0, 0);
        public Point ptiLocalizacaoSaida = new Point(0, 0);
        /// <summary>
        /// Top-left corner of the scaled image in client coordinates, recomputed to centre the
        /// image whenever its size changes; it is negative when the image is larger than the client
        /// area.
        /// </summary>
        private Point pti2dExibe;
        /// <summary>
        /// Only SystemColorTable triggers a conversion when a file is loaded; the default is
        /// Monochromatic.
        /// </summary>
        private readonly EnumVisualBMP enumVisualBMP = EnumVisualBMP.Monochromatic;

        public string strLegenda, strNomeArquivo;

        private System.ComponentModel.IContainer components = null;
        //-----------------------------------------------------------------------------------------
        public VisualizarBMP(Icon icone, string strNomeArquivo)
        {
            // Base file-name constructor: stores the icon and name but loads nothing; the
            // constructors chained to it call AbreArquivos afterwards.
            InitializeComponent();

            Icon = icone;
            this.strNomeArquivo = strNomeArquivo;
            bIniciaComBitmap = false;
        }
        //-----------------------------------------------------------------------------------------
        public VisualizarBMP(Icon icone, EnumVisualBMP enumVisualBMP)
        {
            // Lets the user pick one or more files and opens a separate viewer for each, built by
            // the file-name constructor that loads and shows it.
            OpenFileDialog dlgAbreArquivos = CBitmap.CriaOpenFileDialogBMP(EnumImageFormat.jpg, true);
            if (dlgAbreArquivos.ShowDialog() == DialogResult.OK)
            {
                this.Update();

                CForm frm = new CForm();
                for (int i = 0; i < dlgAbreArquivos.FileNames.Length; i++)
                {
                    frm = new VisualizarBMP(icone, dlgAbreArquivos.FileNames[i], enumVisualBMP);
                    frm.Show();
                }

                // The dialog is released only after every selected file has been handed to its own
                // window.
                CForm.LiberaEAnula(dlgAbreArquivos);
            }
            else
            {
                // On cancel no viewer is opened.
                return;
            }
        }
        //-----------------------------------------------------------------------------------------
        public VisualizarBMP(Icon icone, string strNomeArquivo, EnumVisualBMP enumVisualBMP)
            : this(icone, strNomeArquivo)
        {
            this.enumVisualBMP = enumVisualBMP;
            // Sizes the client area relative to the primary monitor, for example 1728 by 918 on a
            // 1920 by 1080 screen; AbreArquivos then centres the image inside it.
            ClientSize = new Size((int)(0.9 * SystemInformation.PrimaryMonitorSize.Width), (int)(0.85 * SystemInformation.PrimaryMonitorSize.Height));

            AbreArquivos();
        }
        //-----------------------------------------------------------------------------------------
        public VisualizarBMP(Icon icone, string strNomeArquivo, Point ptiLocalizacaoEntrada, EnumVisualBMP enumVisualBMP)
            : this(icone, strNomeArquivo)
        {
            // Stored before AbreArquivos, which moves the window to this point.
            this.ptiLocalizacaoEntrada = ptiLocalizacaoEntrada;
            WindowState = FormWindowState.Normal;

            this.enumVisualBMP = enumVisualBMP;

            AbreArquivos();
        }
        //-----------------------------------------------------------------------------------------
        public VisualizarBMP(Icon icone, string strNomeArquivo, Point ptiLocalizacaoEntrada, EnumVisualBMP enumVisualBMP, bool bAjustaJanelaDimensoesImagem)
            : this(icone, strNomeArquivo)
        {
            this.ptiLocalizacaoEntrada = ptiLocalizacaoEntrada;
            this.enumVisualBMP = enumVisualBMP;
            // If true, AbreArquivos fits the client area to the image, so the centring offset
            // becomes zero on both axes.
            this.bAjustaJanelaDimensoesImagem = bAjustaJanelaDimensoesImagem;

            AbreArquivos();
        }
        //-----------------------------------------------------------------------------------------
        public VisualizarBMP(Icon icone, string strNomeArquivo, FormStartPosition posicaoInicialDaJanela, EnumVisualBMP enumVisualBMP, bool bAjustaJanelaDimensoesImagem)
            : this(icone, strNomeArquivo)
        {
            this.enumVisualBMP = enumVisualBMP;
            // Replaces the Manual start position set in InitializeComponent; AbreArquivos still
            // assigns Location from ptiLocalizacaoEntrada, which this constructor leaves at (0,
            // 0).
            StartPosition = posicaoInicialDaJanela;
            WindowState = FormWindowState.Normal;

            this.bAjustaJanelaDimensoesImagem = bAjustaJanelaDimensoesImagem;

            AbreArquivos();
        }
        //-----------------------------------------------------------------------------------------
        public VisualizarBMP(Icon icone, string strNomeArquivo, Point ptiLocalizacaoEntrada, Point ptiLocalizacaoSaida, EnumVisualBMP enumVisualBMP, bool bAjustaJanelaDimensoesImagem)
            : this(icone, strNomeArquivo)
        {
            this.ptiLocalizacaoEntrada = ptiLocalizacaoEntrada;
            this.enumVisualBMP = enumVisualBMP;
            this.bAjustaJanelaDimensoesImagem = bAjustaJanelaDimensoesImagem;
            this.ptiLocalizacaoSaida = ptiLocalizacaoSaida;

            AbreArquivos();
        }
        //-----------------------------------------------------------------------------------------
        public VisualizarBMP(Icon icone, string strNomeArquivo, Point ptiLocalizacaoEntrada, Point ptiLocalizacaoSaida, EnumVisualBMP enumVisualBMP, bool bAjustaJanelaDimensoesImagem, Pen canetaRetangulo)
            : this(icone, strNomeArquivo)
        {
            // A pen passed in here is kept, because AbreArquivos creates its default dashed red
            // pen only when caneta is null.
            caneta = canetaRetangulo;
            this.ptiLocalizacaoEntrada = ptiLocalizacaoEntrada;
            this.enumVisualBMP = enumVisualBMP;
            this.bAjustaJanelaDimensoesImagem = bAjustaJanelaDimensoesImagem;
            this.ptiLocalizacaoSaida = ptiLocalizacaoSaida;

            AbreArquivos();
        }
        //-----------------------------------------------------------------------------------------
        public VisualizarBMP(Icon icone, CBitmap cbmpEntrada)
        {
            InitializeComponent();

            Icon = icone;
            strNomeArquivo = null;

            // The window keeps a clone rather than the caller's object, and it is this clone that
            // FormClosing hands to LiberaEAnula.
            cbmp = cbmpEntrada.Clone();

            // Tells AbreArquivos to use cbmp as given instead of reading a file.
            bIniciaComBitmap = true;
        }
        //-----------------------------------------------------------------------------------------
        public VisualizarBMP(Icon icone, CBitmap cbmpEntrada, Point ptiLocalizacaoEntrada, EnumVisualBMP enumVisualBMP)
            : this(icone, cbmpEntrada)
        {
            this.ptiLocalizacaoEntrada = ptiLocalizacaoEntrada;
            WindowState = FormWindowState.Normal;
            this.enumVisualBMP = enumVisualBMP;

            AbreArquivos();
        }
        //-----------------------------------------------------------------------------------------
        public VisualizarBMP(Icon icone, CBitmap cbmpEntrada, Point ptiLocalizacaoEntrada, EnumVisualBMP enumVisualBMP, bool bAjustaJanelaDimensoesImagem)
            : this(icone, cbmpEntrada)
        {
            this.ptiLocalizacaoEntrada = ptiLocalizacaoEntrada;
            this.enumVisualBMP = enumVisualBMP;
            this.bAjustaJanelaDimensoesImagem = bAjustaJanelaDimensoesImagem;

            AbreArquivos();
        }
        //-----------------------------------------------------------------------------------------
        public VisualizarBMP(Icon icone, CBitmap cbmpEntrada, Point ptiLocalizacaoEntrada, Point ptiLocalizacaoSaida, EnumVisualBMP enumVisualBMP, bool bAjustaJanelaDimensoesImagem)
            : this(icone, cbmpEntrada)
        {
            this.ptiLocalizacaoEntrada = ptiLocalizacaoEntrada;
            this.ptiLocalizacaoSaida = ptiLocalizacaoSaida;
            this.enumVisualBMP = enumVisualBMP;
            this.bAjustaJanelaDimensoesImagem = bAjustaJanelaDimensoesImagem;

            AbreArquivos();
        }
        //-----------------------------------------------------------------------------------------
        public VisualizarBMP(Icon icone, CBitmap cbmpEntrada, Point ptiLocalizacaoEntrada, Point ptiLocalizacaoSaida, EnumVisualBMP enumVisualBMP, bool bAjustaJanelaDimensoesImagem, Pen canetaRetangulo)
            : this(icone, cbmpEntrada)
        {
            this.ptiLocalizacaoEntrada = ptiLocalizacaoEntrada;
            this.ptiLocalizacaoSaida = ptiLocalizacaoSaida;
            this.enumVisualBMP = enumVisualBMP;
            this.bAjustaJanelaDimensoesImagem = bAjustaJanelaDimensoesImagem;
            caneta = canetaRetangulo;

            AbreArquivos();
        }
        //-----------------------------------------------------------------------------------------
        public VisualizarBMP(Icon icone, CBitmap cbmpEntrada, string strNomeArquivo, Point ptiLocalizacao)
            : this(icone, strNomeArquivo, ptiLocalizacao, EnumVisualBMP.Monochromatic)
        {
            // The chained constructor has already run AbreArquivos once from strNomeArquivo; those
            // bitmaps are released and replaced by a clone of cbmpEntrada, and the second
            // AbreArquivos call uses that clone while keeping the file name as caption.
            CBitmap.LiberaEAnula(cbmpExibe, cbmp);
            cbmp = cbmpEntrada.Clone();
            bIniciaComBitmap = true;

            AbreArquivos();
        }
        #region Funçőes de Eventos
        //-----------------------------------------------------------------------------------------
        private void VisualizarBMP_Load(object sender, EventArgs e)
        {
            // All items of the context menu are routed to one handler, which passes the clicked
            // item on as sender.
            this.ContextMenuStrip = CControlesWF.AdicionaMenuDeContexto_Pt(new bool[] { true, false, true, true, true, true }, new fdToVoid_ObjEventArgs(MenuContextoToolStripMenuItem_Click));
            // MouseWheel is wired here because InitializeComponent does not subscribe it.
            this.MouseWheel += new MouseEventHandler(VisualizarBMP_MouseWheel);
        }
        //-----------------------------------------------------------------------------------------
        private void VisualizarBMP_Paint(object sender, PaintEventArgs e)
        {
            if (bDesenhar)
            {
                // The scaled copy is rebuilt from cbmp at the current sizeExibe on every paint, so
                // a zoom change needs only an invalidate.
                Graphics g = CreateGraphics();

                CBitmap.LiberaEAnula(cbmpExibe, null);
                cbmpExibe = new CBitmap(cbmp, sizeExibe);
                g.DrawImage(cbmpExibe.Bmp, pti2dExibe);
                retBMPVisualizado = new Rectangle(pti2dExibe, cbmpExibe.Size);

                // retCorte is drawn while bRetangulo stays true, so a finished rectangle persists
                // across repaints; retAtual is drawn only during a drag.
                if (bRetangulo) g.DrawRectangle(caneta, retCorte);
                if (bRetanguloAtual) g.DrawRectangle(caneta, retAtual);
            }
        }
        //-----------------------------------------------------------------------------------------
        private void VisualizarBMP_MouseMove(object sender, MouseEventArgs e)
        {
            if (bDesenhar)
            {
                // Every move over the form, not only over the image, is passed to Evento together
                // with the caption, image offset, scaled bitmap and display mode.
                Evento(e, strLegenda, pti2dExibe, cbmpExibe, enumVisualBMP);

                // The band is updated only while the pointer is over the displayed image, which
                // is drawn at pti2dExibe.
                if (bRetanguloAtual && e.X > pti2dExibe.X && e.X <= pti2dExibe.X + cbmpExibe.Width && e.Y > pti2dExibe.Y && e.Y <= pti2dExibe.Y + cbmpExibe.Height)
                {
                    // Normalises the drag into a rectangle with positive size: on any axis where
                    // the pointer is left of or above the anchor, the origin moves to the pointer,
                    // and each side counts both end pixels, e.g. anchor (100, 50) and pointer (80,
                    // 70) give origin (80, 50) and size 21 by 21.
                    Point ptiPonto0 = ptiLocalizacaoEntrada;
                    int iDx = e.X - ptiPonto0.X; int iDy = e.Y - ptiPonto0.Y;
                    if (iDx > 0 && iDy > 0) sizeAtual = new Size(iDx + 1, iDy + 1);
                    else if (iDx > 0 && !(iDy > 0)) { sizeAtual = new Size(iDx + 1, -iDy + 1); ptiPonto0.Y = e.Y; }
                    else if (iDx <= 0 && iDy > 0) { sizeAtual = new Size(-iDx + 1, iDy + 1); ptiPonto0.X = e.X; }
                    else if (iDx <= 0 && !(iDy > 0)) { sizeAtual = new Size(-iDx + 1, -iDy + 1); ptiPonto0.X = e.X; ptiPonto0.Y = e.Y; }
                    retAtual = new Rectangle(ptiPonto0, sizeAtual);
                    // Invalidating the band's area raises Paint, which draws the band over the
                    // image.
                    this.Invalidate(retAtual);
                }
            }
        }
        //-----------------------------------------------------------------------------------------
        private void VisualizarBMP_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // A drag can start only inside the displayed image; the press point becomes the
                // anchor and both rectangle flags are raised.
                if (bDesenhar && e.X > pti2dExibe.X && e.X <= pti2dExibe.X + cbmpExibe.Width && e.Y > pti2dExibe.Y && e.Y <= pti2dExibe.Y + cbmpExibe.Height)
                {
                    ptiLocalizacaoEntrada = new Point(e.X, e.Y);
                    bRetangulo = true;
                    bRetanguloAtual = true;
                }
            }
        }
        //-----------------------------------------------------------------------------------------
        private void VisualizarBMP_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // A release outside the image leaves bRetanguloAtual true, so the drag stays
                // active and the band keeps following the pointer.
                if (bRetangulo && e.X > pti2dExibe.X && e.X <= pti2dExibe.X + cbmpExibe.Width && e.Y > pti2dExibe.Y && e.Y <= pti2dExibe.Y + cbmpExibe.Height)
                {
                    // Same normalisation as in the move handler; anchor (100, 50) and release at
                    // (130, 40) give iDy = -10, origin (100, 40) and size 31 by 11.
                    Point ptiPonto0 = ptiLocalizacaoEntrada;
                    int iDx = e.X - ptiPonto0.X;
                    int iDy = e.Y - ptiPonto0.Y;
                    Size size = new Size();
                    if (iDx > 0 && iDy > 0) size = new Size(iDx + 1, iDy + 1);
                    else if (iDx > 0 && !(iDy > 0)) { size = new Size(iDx + 1, -iDy + 1); ptiPonto0.Y = e.Y; }
                    else if (iDx <= 0 && iDy > 0) { size = new Size(-iDx + 1, iDy + 1); ptiPonto0.X = e.X; }
                    else if (iDx <= 0 && !(iDy > 0)) { size = new Size(-iDx + 1, -iDy + 1); ptiPonto0.X = e.X; ptiPonto0.Y = e.Y; }
                    // Ends the drag and keeps the result in retCorte, which Paint draws from now
                    // on.
                    bRetanguloAtual = false;
                    retCorte = new Rectangle(ptiPonto0, size);
                    this.Invalidate(true);
                }
            }
        }
        //-----------------------------------------------------------------------------------------
        private void VisualizarBMP_MouseWheel(Object sender, MouseEventArgs e)
        {
            // One standard notch (Delta 120) with three scroll lines gives 120 * 3 / 12 = 30
            // pixels of width; a backward notch subtracts them.
            int dsize = e.Delta * SystemInformation.MouseWheelScrollLines / 12;
            int iSwidth = sizeExibe.Width + dsize;
            // The width check comes before the division below, so a zero width never reaches it
            // and the image cannot shrink to nothing.
            if (sizeExibe.Width <= 0 || iSwidth <= 0) return;
            // Height follows width to keep the aspect ratio, with integer division: 400 by 300
            // grown to 430 wide becomes 430 * 300 / 400 = 322 high.
            int iSheight = iSwidth * sizeExibe.Height / sizeExibe.Width;
            if (iSheight <= 0) return;
            sizeExibe = new Size(iSwidth, iSheight);
            // Recentres: a client area of 800 by 600 and an image of 430 by 322 give offset (185,
            // 139).
            pti2dExibe = new Point((ClientSize.Width - sizeExibe.Width) / 2, (ClientSize.Height - sizeExibe.Height) / 2);
            this.Invalidate(true);
        }
        //-----------------------------------------------------------------------------------------
        private void VisualizarBMP_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Cleared first so a paint or mouse event raised during closing does not use the
            // bitmaps released next.
            bDesenhar = false;
            CBitmap.LiberaEAnula(cbmpExibe, cbmp);
            if (strNomeArquivo != null) strNomeArquivo = null;
            LiberaEAnula();
        }
        //-----------------------------------------------------------------------------------------
        private void VisualizarBMP_Resize(object sender, EventArgs e)
        {
            // Resize only repaints; pti2dExibe is not recentred until the next zoom or double
            // click.
            if (bDesenhar) this.Invalidate(true);
        }
        //-----------------------------------------------------------------------------------------
        private void VisualizarBMP_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (bDesenhar)
            {
                // Restores the natural size stored by AbreArquivos and recentres it in the current
                // client area.
                sizeExibe = clientSize0;
                pti2dExibe = new Point((ClientSize.Width - sizeExibe.Width) / 2, (ClientSize.Height - sizeExibe.Height) / 2);
                Invalidate(true);
            }
        }
        //-----------------------------------------------------------------------------------------
        private void MenuContextoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Passes the full-resolution source cbmp, not the scaled copy, together with the
            // clicked item.
            SalvarImagemJanelaOuFechar(cbmp, FormStartPosition.CenterScreen, sender);
        }
        #endregion
        #region Funções
        //-----------------------------------------------------------------------------------------
        public void AbreArquivos()
        {
            // Without a supplied bitmap or a file name, returns early with bDesenhar still false,
            // so the window stays empty and its handlers do nothing.
            if (!bIniciaComBitmap)
            {
                if (strNomeArquivo != null)
                {
                    cbmp = new CBitmap(strNomeArquivo);
                    // Only SystemColorTable replaces the loaded bitmap with a converted one; other
                    // modes show the file as loaded.
                    if (enumVisualBMP == EnumVisualBMP.SystemColorTable) cbmp = cbmp.ToCBitmap(enumVisualBMP);
                }
                else return;
            }

            // Zoom starts at 1:1; clientSize0 is kept for the double-click reset.
            clientSize0 = cbmp.Size;
            sizeExibe = clientSize0;

            if (bAjustaJanelaDimensoesImagem) ClientSize = clientSize0;

            // Centring offset; negative when the image is larger than the client area, and zero on
            // both axes when the window was fitted to the image.
            pti2dExibe = new Point((ClientSize.Width - sizeExibe.Width) / 2, (ClientSize.Height - sizeExibe.Height) / 2);

            Location = ptiLocalizacaoEntrada;

            cbmpExibe = new CBitmap(cbmp, sizeExibe);

            // Caption and legend are the file name, so a window built from a bitmap alone has no
            // caption text.
            Text = strLegenda = strNomeArquivo;
            this.Update();

            // Default dashed red 2-pixel pen, created only when no pen was passed in.
            if (caneta == null) { caneta = new Pen(Color.Red, 2) { DashStyle = System.Drawing.Drawing2D.DashStyle.Dash }; }

            // Set last so that no handler runs before the sizes, offset and pen exist; the
            // invalidate then triggers the first draw.
            bDesenhar = true;
            this.Invalidate(true);
        }
        #endregion
        #region "Código gerado pelo Windows Form Designer"
        //-----------------------------------------------------------------------------------------
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        //-----------------------------------------------------------------------------------------
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // VisualizarBMP
            // 
            this.AutoScaleMode = AutoScaleMode.Inherit;
            this.AutoScroll = true;
            this.ClientSize = new Size(588, 430);
            this.Name = "VisualizarBMP";
            this.StartPosition = FormStartPosition.Manual;
            this.Text = "Imagem 2D";
            this.FormClosing += new FormClosingEventHandler(VisualizarBMP_FormClosing);
            this.Load += new EventHandler(this.VisualizarBMP_Load);
            this.Paint += new PaintEventHandler(this.VisualizarBMP_Paint);
            this.MouseDoubleClick += new MouseEventHandler(this.VisualizarBMP_MouseDoubleClick);
            this.MouseDown += new MouseEventHandler(this.VisualizarBMP_MouseDown);
            this.MouseMove += new MouseEventHandler(this.VisualizarBMP_MouseMove);
            this.MouseUp += new MouseEventHandler(this.VisualizarBMP_MouseUp);
            this.Resize += new EventHandler(this.VisualizarBMP_Resize);
            this.ResumeLayout(false);
        }
        #endregion
    }
    //=================================================================================================
}
