/*
 * Plays the slices of an RGB volume file as an animation driven by a timer, then lets the user
 * step through, zoom, save, delete or insert slices. fatiaAtual is the shared cursor: each tick
 * draws that slice and advances it, and once it passes the last slice the timer stops, bManual is
 * set and Paint pins the cursor to the last slice. A left click toggles playback, the arrow and
 * period/comma keys step in manual mode, and the delete and insert menu items build a new volume
 * with one slice fewer or more, save it and close the window. cbmp holds the current slice and
 * cbmpExibe its copy scaled to sizeExibe at offset pti2dExibe.
 */
using System;
using System.Windows.Media.Media3D;
using System.Windows.Forms;
using System.Drawing;

using ArquivosDeDados;

namespace QualaLor
{
    //=================================================================================================
    public class VisualizarRGB : CForm
    {
        private CBitmap cbmp;
        private CBitmap cbmpExibe;
        /// <summary>
        /// bDesenhar gates painting and resizing, bMouse enables the pixel readout, bManual allows
        /// keys and menu actions once playback has stopped, bParar decides whether the next left
        /// click stops or starts playback, and bRebobinarEParar makes the timer show one slice and
        /// stop.
        /// </summary>
        private bool bDesenhar, bMouse, bManual, bParar, bRebobinarEParar;
        private CFantomaRGB fanrgbEntrada;
        /// <summary>
        /// Path of the BMP image that the insert menu item adds to the volume.
        /// </summary>
        private string strNomeCompletoArquivoEntradaBMP;
        private Size sizeExibe, clientSize0;
        private Point pti2dExibe;
        private string strLegenda;
        /// <summary>
        /// Zero-based index of the current slice; after the last tick it briefly equals Fatias
        /// until Paint corrects it.
        /// </summary>
        private int fatiaAtual;

        /// <summary>
        /// Label docked at the top that receives the pixel readout from EvenToCFantomaRGB.
        /// </summary>
        private System.Windows.Forms.Label labelNCT;
        private System.Windows.Forms.Timer timerImagem;
        private System.Windows.Forms.ContextMenu contextMenuVisualizar;
        private System.Windows.Forms.MenuItem menuItemSalvarComo;
        private System.Windows.Forms.MenuItem menuItem1;
        private System.Windows.Forms.MenuItem menuItemDeletar;
        private System.Windows.Forms.MenuItem menuItem2;
        private System.Windows.Forms.MenuItem menuItemInserir;
        private System.Windows.Forms.MenuItem menuItem3;
        private System.Windows.Forms.MenuItem menuItemFecharPrograma;
        private System.Windows.Forms.MenuItem menuItemRebobinar;
        private System.Windows.Forms.MenuItem menuItem5;

        private System.ComponentModel.IContainer components = null;
        //-----------------------------------------------------------------------------------------
        public VisualizarRGB(Icon icone, string strNomeCompletoArquivoEntradaRGB, string strNomeCompletoArquivoEntradaBMP)
        {
            InitializeComponent();
            // MouseWheel is wired here because InitializeComponent does not subscribe it; the
            // context menu built there is attached on the next line.
            MouseWheel += new MouseEventHandler(VisualizarRGB_MouseWheel);
            this.ContextMenu = contextMenuVisualizar;
            // Client area set to 90% by 85% of the primary monitor before the first slice is
            // centred in it.
            ClientSize = new Size((int)(0.9 * SystemInformation.PrimaryMonitorSize.Width), (int)(0.85 * SystemInformation.PrimaryMonitorSize.Height));

            Icon = icone;
            this.strNomeCompletoArquivoEntradaBMP = strNomeCompletoArquivoEntradaBMP;
            // Loads the volume and starts playback at once.
            AbreCriaArquivo(strNomeCompletoArquivoEntradaRGB);
        }
        #region Funçőes de Eventos
        //-----------------------------------------------------------------------------------------
        private void TimerImagem_Tick(object sender, EventArgs e)
        {
            // Draws slice fatiaAtual and then advances, so after a tick the cursor points one past
            // the slice on screen; the caption is 1-based, e.g. "3 / 40" while index 2 is drawn.
            // Once the cursor reaches Fatias the else branch stops the timer, switches to manual
            // mode and repaints.
            if (bDesenhar && fatiaAtual < fanrgbEntrada.Fatias)
            {
                Text = string.Format("{0} / {1}", fatiaAtual + 1, fanrgbEntrada.Fatias);
                cbmp = fanrgbEntrada.ObtemFatia(fatiaAtual++);
                cbmpExibe = new CBitmap(cbmp, sizeExibe);
                CreateGraphics().DrawImage(cbmpExibe.Bmp, pti2dExibe);

                // In rewind mode the timer stops after one slice and the cursor steps back so it
                // again names the slice on screen.
                if (bRebobinarEParar) { timerImagem.Enabled = false; bRebobinarEParar = false; fatiaAtual--; }//Rebobinando
            }
            else { timerImagem.Enabled = false; bManual = true; Invalidate(true); }
        }
        //-----------------------------------------------------------------------------------------
        private void VisualizarRGB_Paint(object sender, PaintEventArgs e)
        {
            if (bDesenhar)
            {
                Update();
                Graphics g = CreateGraphics();
                // Normally redraws the current cbmp at the current zoom.
                if (fatiaAtual < fanrgbEntrada.Fatias)
                {
                    Text = string.Format("{0} / {1}", fatiaAtual + 1, fanrgbEntrada.Fatias);
                    cbmpExibe = new CBitmap(cbmp, sizeExibe);
                    g.DrawImage(cbmpExibe.Bmp, pti2dExibe);
                }
                else if (fatiaAtual == fanrgbEntrada.Fatias)
                {
                    // Reached after playback ran past the end: the cursor is pinned to the last
                    // slice, which is reloaded and drawn, and manual stepping is enabled.
                    fatiaAtual = fanrgbEntrada.Fatias - 1; bManual = true;
                    Text = string.Format("{0} / {1}", fatiaAtual + 1, fanrgbEntrada.Fatias);
                    cbmp = fanrgbEntrada.ObtemFatia(fatiaAtual);
                    cbmpExibe = new CBitmap(cbmp, sizeExibe);
                    g.DrawImage(cbmpExibe.Bmp, pti2dExibe);
                }
            }
            else { }
        }
        //-----------------------------------------------------------------------------------------
        private void VisualizarRGB_Resize(object sender, EventArgs e)
        {
            if (bDesenhar) this.Invalidate(true);
        }
        //-----------------------------------------------------------------------------------------
        private void VisualizarRGB_MouseMove(object sender, MouseEventArgs e)
        {
            // Passes the scaled bitmap, the pointer and the image offset to EvenToCFantomaRGB,
            // which writes to labelNCT.
            if (bMouse) cbmpExibe.EvenToCFantomaRGB(labelNCT, e, pti2dExibe);
        }
        //-----------------------------------------------------------------------------------------
        private void VisualizarRGB_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // With bParar true the click stops playback: a running timer has already advanced
                // past the drawn slice, so the cursor steps back by one unless it is at 0.
                // Otherwise the click restarts the timer from the current slice.
                if (bParar) { if (timerImagem.Enabled && fatiaAtual > 0) fatiaAtual--; timerImagem.Enabled = false; bManual = true; bParar = false; Invalidate(true); }
                else { timerImagem.Enabled = true; bParar = true; Invalidate(true); }
            }
        }
        //-----------------------------------------------------------------------------------------
        private void VisualizarRGB_MouseWheel(Object sender, MouseEventArgs e)
        {
            // Width step is Delta * lines / 120, e.g. 3 pixels for one standard notch with three
            // scroll lines; height keeps the aspect ratio by integer division.
            int dsize = e.Delta * SystemInformation.MouseWheelScrollLines / 120;
            int iSwidth = sizeExibe.Width + dsize;
            int iSheight = iSwidth * sizeExibe.Height / sizeExibe.Width;
            // Any zoom that would make either side smaller than 1 pixel is ignored.
            if (iSwidth < 1 || iSheight < 1) return;
            sizeExibe = new Size(iSwidth, iSheight);
            pti2dExibe = new Point((ClientSize.Width - sizeExibe.Width) / 2, (ClientSize.Height - sizeExibe.Height) / 2);
            this.Invalidate(true);
        }
        //-----------------------------------------------------------------------------------------
        private void VisualizarRGB_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (bDesenhar)
            {
                // Restores the volume's natural slice size and recentres it.
                sizeExibe = clientSize0;
                pti2dExibe = new Point((ClientSize.Width - sizeExibe.Width) / 2, (ClientSize.Height - sizeExibe.Height) / 2);
                Invalidate(true);
            }
        }
        //-----------------------------------------------------------------------------------------
        private void VisualizarRGB_KeyDown(object sender, KeyEventArgs e)
        {
            // Keys act only in manual mode and while the cursor names a valid slice; any key press
            // that passes this check also stops a running timer.
            if (bManual && fatiaAtual < fanrgbEntrada.Fatias)
            {
                if (timerImagem.Enabled) timerImagem.Enabled = false;
                switch (e.KeyValue)
                {
                    case 38:// '↑'
                    case 190:// '.'
                        // Steps forward; at the last slice the cursor stays there and that slice
                        // is reloaded.
                        if (fatiaAtual < fanrgbEntrada.Fatias - 1)
                        {
                            fatiaAtual = fatiaAtual + 1;
                            cbmp = fanrgbEntrada.ObtemFatia(fatiaAtual);
                            this.Invalidate(true);
                        }
                        else
                        {
                            fatiaAtual = fanrgbEntrada.Fatias - 1;
                            cbmp = fanrgbEntrada.ObtemFatia(fatiaAtual);
                            this.Invalidate(true);
                        }
                        break;
                    case 40:// '↓'
                    case 188:// ','
                        // Steps back and stops at slice 0.
                        if (fatiaAtual != 0)
                        {
                            fatiaAtual = fatiaAtual - 1;
                            cbmp = fanrgbEntrada.ObtemFatia(fatiaAtual);
                            this.Invalidate(true);
                        }
                        break;
                }
            }
        }
        //-----------------------------------------------------------------------------------------
        private void MenuItemSalvarComo_Click(object sender, EventArgs e)
        {
            if (bManual)
            {
                // Reloads the current slice from the volume before saving, so the saved image has
                // the volume's size regardless of zoom.
                cbmp = fanrgbEntrada.ObtemFatia(fatiaAtual);
                cbmp.SalvaImagem();
            }
        }
        //-----------------------------------------------------------------------------------------
        private void MenuItemDeletar_Click(object sender, EventArgs e)
        {
            if (bManual)
            {
                // Output volume keeps the columns and rows and has one slice fewer; it is saved
                // and the window closed only if Deleta returns true.
                Size3D szi3Dsaida = new Size3D(fanrgbEntrada.Colunas, fanrgbEntrada.Linhas, fanrgbEntrada.Fatias - 1);
                CFantomaRGB fanrgbSaida = new CFantomaRGB(szi3Dsaida);

                if (CFantomaRGB.Deleta(fatiaAtual, fanrgbEntrada, fanrgbSaida))
                {
                    fanrgbSaida.SalvaImagemRGB();
                    this.Close();
                }
            }
        }
        //-----------------------------------------------------------------------------------------
        private void MenuItemInserir_Click(object sender, EventArgs e)
        {
            if (bManual)
            {
                // Reads the image from the path given at construction; the output volume has one
                // more slice, and Adicao receives fatiaAtual with the image and both volumes.
                CBitmap cbmpEntBMP = new CBitmap(ref strNomeCompletoArquivoEntradaBMP);
                Size3D szi3Dsaida = new Size3D(fanrgbEntrada.Colunas, fanrgbEntrada.Linhas, fanrgbEntrada.Fatias + 1);

                CFantomaRGB fanrgbSaida = new CFantomaRGB(szi3Dsaida);
                if (CMatematica.Adicao(fatiaAtual, cbmpEntBMP, fanrgbEntrada, fanrgbSaida))
                {
                    // Saved and closed only when Adicao returns true.
                    fanrgbSaida.SalvaImagemRGB();
                    this.Close();
                }
            }
        }
        //-----------------------------------------------------------------------------------------
        private void VisualizarRGB_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (bDesenhar) bDesenhar = false;
            // Stopped so that no tick runs against the slice disposed next.
            if (timerImagem.Enabled) timerImagem.Enabled = false;
            if (cbmp != null) cbmp.Dispose();
        }
        //-----------------------------------------------------------------------------------------
        private void MenuItemFecharPrograma_Click(object sender, EventArgs e)
        {
            Close();
            // Closes this window, then ends the whole application.
            Application.Exit();
        }
        //-----------------------------------------------------------------------------------------
        private void MenuItemRebobinar_Click(object sender, EventArgs e)
        {
            // Asks for a 1-based slice label.
            FormaCLF frmFatia = new FormaCLF(Icon, new Point3D(300, 30, 100), new AxisLabels3D("Rebobindo a Pilha RGB", "Rótulo da Fatia a Ser Visualizar:", "1"));
            frmFatia.ShowDialog();
            if (frmFatia.bCalcular)
            {
                // Converts to zero-based and clamps: with 40 slices, an entry of 0 becomes index 0
                // and 55 becomes 39.
                int iLow = (int)frmFatia.ToDouble() - 1;
                if (iLow < 0) iLow = 0;
                if (iLow > fanrgbEntrada.Fatias - 1) iLow = fanrgbEntrada.Fatias - 1;
                fatiaAtual = iLow;
                // Timer plus rewind flag make the next tick draw exactly this slice and then stop.
                timerImagem.Enabled = true; bRebobinarEParar = true;
                this.Invalidate(true);
            }
        }
        //-----------------------------------------------------------------------------------------
        #endregion
        #region Funções
        //-----------------------------------------------------------------------------------------
        private void AbreCriaArquivo(string strNomeCompletoArquivoEntradaRGB)
        {
            fanrgbEntrada = new CFantomaRGB(strNomeCompletoArquivoEntradaRGB);
            // This blank bitmap of the volume's size only supplies clientSize0; slice 0 replaces
            // it below.
            cbmp = new CBitmap(fanrgbEntrada.Colunas, fanrgbEntrada.Linhas);
            labelNCT.Width = Width;

            clientSize0 = cbmp.Size;
            Update();

            strLegenda = strNomeCompletoArquivoEntradaRGB;
            // Playback starts at slice 0 at 1:1 zoom, centred in the client area.
            fatiaAtual = 0;
            cbmp = fanrgbEntrada.ObtemFatia(fatiaAtual);
            sizeExibe = clientSize0;
            cbmpExibe = new CBitmap(cbmp, sizeExibe);
            pti2dExibe = new Point((ClientSize.Width - sizeExibe.Width) / 2, (ClientSize.Height - sizeExibe.Height) / 2);
            // bParar true makes the first left click stop playback.
            bParar = true; bMouse = true; bDesenhar = true;
            timerImagem.Enabled = true;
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
            this.components = new System.ComponentModel.Container();
            this.labelNCT = new System.Windows.Forms.Label();
            this.timerImagem = new System.Windows.Forms.Timer(this.components);
            this.contextMenuVisualizar = new System.Windows.Forms.ContextMenu();
            this.menuItemSalvarComo = new System.Windows.Forms.MenuItem();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.menuItemDeletar = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.menuItemInserir = new System.Windows.Forms.MenuItem();
            this.menuItem3 = new System.Windows.Forms.MenuItem();
            this.menuItemFecharPrograma = new System.Windows.Forms.MenuItem();
            this.menuItemRebobinar = new System.Windows.Forms.MenuItem();
            this.menuItem5 = new System.Windows.Forms.MenuItem();
            this.SuspendLayout();
            // 
            // labelNCT
            // 
            this.labelNCT.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelNCT.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelNCT.Location = new System.Drawing.Point(0, 0);
            this.labelNCT.Name = "labelNCT";
            this.labelNCT.Size = new System.Drawing.Size(427, 20);
            this.labelNCT.TabIndex = 1;
            this.labelNCT.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // timerImagem
            // 
            this.timerImagem.Interval = 10;
            this.timerImagem.Tick += new System.EventHandler(this.TimerImagem_Tick);
            // 
            // contextMenuVisualizar
            // 
            this.contextMenuVisualizar.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItemSalvarComo,
            this.menuItem1,
            this.menuItemDeletar,
            this.menuItem2,
            this.menuItemInserir,
            this.menuItem3,
            this.menuItemRebobinar,
            this.menuItem5,
            this.menuItemFecharPrograma});
            // 
            // menuItemSalvarComo
            // 
            this.menuItemSalvarComo.Index = 0;
            this.menuItemSalvarComo.Text = "&Salvar Fatia Atual Como...";
            this.menuItemSalvarComo.Click += new System.EventHandler(this.MenuItemSalvarComo_Click);
            // 
            // menuItem1
            // 
            this.menuItem1.Index = 1;
            this.menuItem1.Text = "-";
            // 
            // menuItemDeletar
            // 
            this.menuItemDeletar.Index = 2;
            this.menuItemDeletar.Text = "&Deletar Fatia Atual...";
            this.menuItemDeletar.Click += new System.EventHandler(this.MenuItemDeletar_Click);
            // 
            // menuItem2
            // 
            this.menuItem2.Index = 3;
            this.menuItem2.Text = "-";
            // 
            // menuItemInserir
            // 
            this.menuItemInserir.Index = 4;
            this.menuItemInserir.Text = "&Inserir uma Imagem na Posição Atual...";
            this.menuItemInserir.Click += new System.EventHandler(this.MenuItemInserir_Click);
            // 
            // menuItem3
            // 
            this.menuItem3.Index = 5;
            this.menuItem3.Text = "-";
            // 
            // menuItemFecharPrograma
            // 
            this.menuItemFecharPrograma.Index = 8;
            this.menuItemFecharPrograma.Text = "Fechar o Programa";
            this.menuItemFecharPrograma.Click += new System.EventHandler(this.MenuItemFecharPrograma_Click);
            // 
            // menuItemRebobinar
            // 
            this.menuItemRebobinar.Index = 6;
            this.menuItemRebobinar.Text = "Ir para a Imagem de Rótulo...";
            this.menuItemRebobinar.Click += new System.EventHandler(this.MenuItemRebobinar_Click);
            // 
            // menuItem5
            // 
            this.menuItem5.Index = 7;
            this.menuItem5.Text = "-";
            // 
            // VisualizarRGB
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(427, 309);
            this.Controls.Add(this.labelNCT);
            this.Name = "VisualizarRGB";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Visualizar RGB";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.VisualizarRGB_FormClosing);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.VisualizarRGB_Paint);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.VisualizarRGB_KeyDown);
            this.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.VisualizarRGB_MouseDoubleClick);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.VisualizarRGB_MouseDown);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.VisualizarRGB_MouseMove);
            this.Resize += new System.EventHandler(this.VisualizarRGB_Resize);
            this.ResumeLayout(false);

        }
        #endregion
    }
    //=================================================================================================
}
