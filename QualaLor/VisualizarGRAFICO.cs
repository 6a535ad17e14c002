/*
 * Shows an image loaded from a file in a scrollable window, lets the user drag a rectangle over it
 * with the left mouse button, and crops that region from the context menu. MouseDown stores the
 * anchor point, MouseMove rebuilds the in-progress rectangle retAtual and repaints it, and MouseUp
 * fixes the final rectangle retCorte; Paint then draws the image plus whichever rectangles the
 * flags allow. Cropping copies the pixels under retCorte, can resize them to a width the user
 * types, and passes the result to CBitmap for saving and display. bDesenhar is set at the end of
 * AbreArquivos and cleared on closing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace QualaLor
{
    public class VisualizarGRAFICO : CForm
    {
        CBitmap cbmp;
        CBitmap cbmpCorte;
        /// <summary>
        /// Gates painting, resizing and the mouse-down and mouse-move handlers, so none of them
        /// touch cbmp before it is loaded or after it is released.
        /// </summary>
        bool bDesenhar;
        /// <summary>
        /// True once a drag has started; Paint then draws retCorte with the dashed pen.
        /// </summary>
        bool bRetangulo;
        /// <summary>
        /// True only while the button is held, so the thin rubber-band rectangle stops being drawn
        /// after MouseUp.
        /// </summary>
        bool bRetanguloAtual;
        readonly EnumVisualBMP enumVisual;
        public Pen caneta, canetaAtual;
        public Point ptiLocalizacao;
        /// <summary>
        /// Rectangle still being dragged, in client coordinates.
        /// </summary>
        public Rectangle retAtual;
        /// <summary>
        /// Last completed selection in client coordinates; cropping adds the scroll offset to reach
        /// image pixels.
        /// </summary>
        public Rectangle retCorte;
        ContextMenu contextMenuGRAFICOS;
        MenuItem menuItemCortarRegiaoSelecionada;
        MenuItem menuItem1;
        MenuItem menuItemFecharPrograma;

        readonly System.ComponentModel.IContainer components = null;
        public VisualizarGRAFICO(Icon icone, string strNomeArquivo, EnumVisualBMP enumVisualBMP)
        {
            InitializeComponent();
            Icon = icone;
            ContextMenu = contextMenuGRAFICOS;
            enumVisual = enumVisualBMP;
            AbreArquivos(strNomeArquivo);
        }
        /// <summary>
        /// Opens a multi-select file dialog and opens a separate window for each chosen file.
        /// </summary>
        public VisualizarGRAFICO(Icon icone, EnumVisualBMP enumVisual)
        {
            OpenFileDialog openFileDialog = CBitmap.CriaOpenFileDialogBMP(EnumImageFormat.jpg, "Abrir uma ou mais Arquivos de Imagem...", true);
            Form janela;
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                for (int i = 0; i < openFileDialog.FileNames.Length; i++)
                {
                    janela = new VisualizarGRAFICO(icone, openFileDialog.FileNames[i], enumVisual);
                    janela.Show();
                }
                LiberaEAnula(openFileDialog);
            }
            else return;
        }
        /// <summary>
        /// Draws the image at AutoScrollPosition, which goes negative as the view scrolls, so the
        /// visible part follows the scrollbars.
        /// </summary>
        void VisualizarGRAFICO_Paint(object sender, PaintEventArgs e)
        {
            if (bDesenhar)
            {
                using (Graphics lbt = CreateGraphics())
                {
                    lbt.DrawImage(cbmp.Bmp, AutoScrollPosition);
                    if (bRetangulo) lbt.DrawRectangle(caneta, retCorte);
                    if (bRetanguloAtual) lbt.DrawRectangle(canetaAtual, retAtual);
                }
            }
        }
        /// <summary>
        /// Clicks on column 0, row 0 or beyond the image size are ignored, so a drag can only start
        /// inside the bitmap.
        /// </summary>
        void VisualizarGRAFICO_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
                if (bDesenhar && e.X != 0 && e.X < cbmp.Width && e.Y != 0 && e.Y < cbmp.Height)
                {
                    ptiLocalizacao = new Point(e.X, e.Y);
                    bRetangulo = true;
                    bRetanguloAtual = true;
                }
        }
        void VisualizarGRAFICOS_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
                if (bRetangulo && e.X != 0 && e.X < cbmp.Width && e.Y != 0 && e.Y < cbmp.Height)
                {
                    // Normalises the drag into a rectangle with a positive size, counting both end
                    // pixels, and moves the origin to the release point on any axis where the
                    // mouse went left or up. Example: anchor (10,20), release (4,25) gives dCol
                    // -6, dLin 5, so the size is (7,6) and the origin is (4,20).
                    Point ptiLocal = ptiLocalizacao; int dCol = e.X - ptiLocal.X, dLin = e.Y - ptiLocal.Y; Size szeDel = new Size();
                    if (dCol > 0 && dLin > 0) szeDel = new Size(dCol + 1, dLin + 1);
                    else if (dCol > 0 && dLin <= 0) { szeDel = new Size(dCol + 1, -dLin + 1); ptiLocal.Y = e.Y; }
                    else if (dCol <= 0 && dLin > 0) { szeDel = new Size(-dCol + 1, dLin + 1); ptiLocal.X = e.X; }
                    else if (dCol <= 0 && dLin <= 0) { szeDel = new Size(-dCol + 1, -dLin + 1); ptiLocal.X = e.X; ptiLocal.Y = e.Y; }
                    retCorte = new Rectangle(ptiLocal, szeDel);
                    bRetanguloAtual = false;
                    // Full repaint removes the rubber band and shows the dashed final rectangle.
                    Invalidate(true);                
                }
        }
        void VisualizarGRAFICOS_MouseMove(object sender, MouseEventArgs e)
        {
            if (bDesenhar)
                if (bRetanguloAtual && e.X != 0 && e.X <= cbmp.Width && e.Y != 0 && e.Y <= cbmp.Height)
                {
                    Point ptiLocal = ptiLocalizacao; int dCol = e.X - ptiLocal.X, dLin = e.Y - ptiLocal.Y; Size szeDel = new Size();
                    if (dCol > 0 && dLin > 0) szeDel = new Size(dCol + 1, dLin + 1);
                    else if (dCol > 0 && dLin <= 0) { szeDel = new Size(dCol + 1, -dLin + 1); ptiLocal.Y = e.Y; }
                    else if (dCol <= 0 && dLin > 0) { szeDel = new Size(-dCol + 1, dLin + 1); ptiLocal.X = e.X; }
                    else if (dCol <= 0 && dLin <= 0) { szeDel = new Size(-dCol + 1, -dLin + 1); ptiLocal.X = e.X; ptiLocal.Y = e.Y; }
                    retAtual = new Rectangle(ptiLocal, szeDel);
                    // Only the area of the new rectangle is repainted while dragging.
                    Invalidate(retAtual);
                }
        }
        void VisualizarGRAFICOS_Resize(object sender, EventArgs e)
        {
            if (bDesenhar) Invalidate(true);
        }
        void VisualizarGRAFICO_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Cleared before the bitmaps are released so later Paint or Resize events skip
            // drawing.
            bDesenhar = false;
            LiberaEAnula(new List<object> { cbmp, cbmpCorte });
        }
        void MenuItemFecharPrograma_Click(object sender, EventArgs e)
        {
            FechaAplicativoWF();
        }
        void MenuItemCortarRegiaoSelecionada_Click(object sender, EventArgs e)
        {
            // Nothing is cropped until a completed selection exists.
            if (retCorte.Width <= 0 || retCorte.Height <= 0) return;
            cbmpCorte = new CBitmap(retCorte.Size);
            for (int i = 0; i < cbmpCorte.Height; i++)
                for (int j = 0; j < cbmpCorte.Width; j++)
                    cbmpCorte[j, i] = cbmp[Math.Abs(AutoScrollPosition.X) + retCorte.X + j, Math.Abs(AutoScrollPosition.Y) + retCorte.Y + i];
            string[] strLegendaRadioButton = { "Sim", "Não" };
            ColecaoRadioButton colecaoRadioButton = new ColecaoRadioButton(Icon, "Zoom em Imagens", "Redimensionar a Região Cortada?", strLegendaRadioButton);
            colecaoRadioButton.ShowDialog();
            if (colecaoRadioButton.bCalcular)
                if (colecaoRadioButton.strLegendaRadioButton.Equals(strLegendaRadioButton[0]))
                {
                    FormaCLF formaCLFLargura = new FormaCLF(Icon, new AxisLabels3D("Mudança na Largura (Pixel) da Imagem", "Nova Largura:", "1024"));
                    formaCLFLargura.ShowDialog();
                    if (formaCLFLargura.bCalcular)
                    {
                        int iLargura = formaCLFLargura.ToInt();
                        double dFator = (double)iLargura / cbmpCorte.Width;
                        // Height keeps the crop's aspect ratio, rounded to the nearest pixel.
                        // Example: a 200 by 150 crop resized to width 1024 gives factor 5.12 and
                        // height 768.
                        int iAltura = (int)(dFator * cbmpCorte.Height + 0.5);
                        CBitmap cbmpCorteRedimensionado = new CBitmap(cbmpCorte, new Size(iLargura, iAltura));
                        cbmpCorteRedimensionado.SalvaVisualizaImagem(Icon, enumVisual);
                    }
                    else return;
                }
                else cbmpCorte.SalvaVisualizaImagem(Icon, enumVisual);
            else return;
        }
        public void AbreArquivos(string strNomeArquivoEntrada)
        {
            // The client area is set to the image size, and AutoScrollMinSize keeps that size
            // reachable with scrollbars when the window is made smaller.
            cbmp = new CBitmap(strNomeArquivoEntrada);
            ClientSize = cbmp.Size;
            AutoScrollMinSize = ClientSize;
            Text = strNomeArquivoEntrada;
            // Dashed two-pixel pen for the final selection; the solid one-pixel pen draws the
            // rectangle during a drag.
            caneta = new Pen(Color.Red, 2) { DashStyle = DashStyle.Dash };
            canetaAtual = new Pen(Color.Red, 1);
            caneta.DashStyle = DashStyle.Dash;
            Update();
            bDesenhar = true; Invalidate(true);
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            this.contextMenuGRAFICOS = new System.Windows.Forms.ContextMenu();
            this.menuItemCortarRegiaoSelecionada = new System.Windows.Forms.MenuItem();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.menuItemFecharPrograma = new System.Windows.Forms.MenuItem();
            this.SuspendLayout();
            // 
            // contextMenuGRAFICOS
            // 
            this.contextMenuGRAFICOS.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItemCortarRegiaoSelecionada,
            this.menuItem1,
            this.menuItemFecharPrograma});
            // 
            // menuItemCortarRegiaoSelecionada
            // 
            this.menuItemCortarRegiaoSelecionada.Index = 0;
            this.menuItemCortarRegiaoSelecionada.Text = "Cortar Região Selecionada...";
            this.menuItemCortarRegiaoSelecionada.Click += new System.EventHandler(this.MenuItemCortarRegiaoSelecionada_Click);
            // 
            // menuItem1
            // 
            this.menuItem1.Index = 1;
            this.menuItem1.Text = "-";
            // 
            // menuItemFecharPrograma
            // 
            this.menuItemFecharPrograma.Index = 2;
            this.menuItemFecharPrograma.Text = "Fechar o Programa";
            this.menuItemFecharPrograma.Click += new System.EventHandler(this.MenuItemFecharPrograma_Click);
            // 
            // VisualizarGRAFICO
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(567, 460);
            this.Name = "VisualizarGRAFICO";
            this.Text = "Gráfico 2D";
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.VisualizarGRAFICO_Paint);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.VisualizarGRAFICO_MouseDown);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.VisualizarGRAFICOS_MouseMove);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.VisualizarGRAFICOS_MouseUp);
            this.Resize += new System.EventHandler(this.VisualizarGRAFICOS_Resize);
            this.ResumeLayout(false);
        }
    }
}
