/*
 * A window that loads a CFantomaRGB stack of colour slices from a file and plays its slices as an
 * animation on a 10 ms timer, then lets the user browse them by hand. Left click toggles playback,
 * Up/Down or comma/period step one slice, the wheel zooms, double click restores native size, and
 * the context menu saves, deletes or inserts a slice or jumps to a label. fatiaAtual, bmp,
 * sizeExibe and pti2dExibe are shared by the timer, Paint and input handlers; the flags decide
 * which input is honoured. Deleting or inserting writes a new stack through CIO and closes the
 * window.
 */
using System;
using System.ComponentModel;
using System.Drawing;

using System.Windows.Forms;
using System.Windows.Media.Media3D;

namespace QualaLor
{
    public class VisualizarCSGI : Form
    {
        /* Campos */
        private  Bitmap bmp;
        /// <summary>
        /// bmp scaled to sizeExibe; it is what gets drawn and what mouse coordinates are mapped
        /// over.
        /// </summary>
        private  Bitmap bmpExibe;
        /// <summary>
        /// Set true only once a file has loaded; Paint, Resize and double click do nothing before
        /// that.
        /// </summary>
        private bool bDesenhar;
        private bool bMouse;
        /// <summary>
        /// Becomes true when playback stops; key stepping and the save, delete and insert menu
        /// items need it.
        /// </summary>
        private bool bManual;
        /// <summary>
        /// True while the next left click should stop playback, false while it should start it.
        /// </summary>
        private bool bParar;
        /// <summary>
        /// One-shot flag: the next Tick draws a single slice and stops the timer.
        /// </summary>
        private bool bRebobinarEParar;
        private Size sizeExibe;
        /// <summary>
        /// Native slice size, kept so a double click can undo zooming.
        /// </summary>
        private Size clientSize0;
        /// <summary>
        /// Top-left point for drawing, computed to centre sizeExibe in the client area.
        /// </summary>
        private Point pti2dExibe;
        private string strLegenda;
        /// <summary>
        /// Zero-based slice index; during playback it is one past the slice on screen.
        /// </summary>
        private int fatiaAtual;
        private CFantomaRGB fanrgbEntrada;
        /// <summary>
        /// Supplied by the caller and shared across windows; set to null after use and recreated on
        /// demand.
        /// </summary>
        private OpenFileDialog dlgOpenBMP;

        /* Alterados pelo programador */
        IContainer components = null;
        Label labelNCT;
        System.Windows.Forms.Timer timerImagem;
        ContextMenu contextMenuVisualizar;
        MenuItem menuItemSalvarComo;
        MenuItem menuItem1;
        MenuItem menuItemDeletar;
        MenuItem menuItem2;
        MenuItem menuItemInserir;
        MenuItem menuItem3;
        MenuItem menuItemFecharPrograma;
        MenuItem menuItemRebobinar;
        MenuItem menuItem5;

        /* Construtor */
        public VisualizarCSGI(Icon icone, string strNomeArquivo,
            OpenFileDialog dlgOpenBMP)
        {
            // Components must exist before the wheel handler and context menu are wired and before
            // loading.
            InitializeComponent();
            this.MouseWheel += new MouseEventHandler(VisualizarCSGI_MouseWheel);
            ContextMenu = contextMenuVisualizar;

            // Sized to 90% by 85% of the primary monitor, e.g. 1728 x 918 on 1920 x 1080, before
            // AbreCriaArquivo centres the image in it.
            ClientSize = new Size((int)(0.9 * SystemInformation.PrimaryMonitorSize.Width),
                (int)(0.85 * SystemInformation.PrimaryMonitorSize.Height));
            Icon = icone;
            this.dlgOpenBMP = dlgOpenBMP;

            AbreCriaArquivo(strNomeArquivo);
        } // Constructor

        /********** METODOS **********/

        private void timerImagem_Tick(object sender, EventArgs e)
        {
            // Each tick shows slice fatiaAtual and then advances it; the tick after the last slice
            // stops the timer and repaints, and Paint then sees fatiaAtual == Fatias.
            if (bDesenhar == true && fatiaAtual < fanrgbEntrada.Fatias)
            {
                Text = String.Format("{0} / {1}", fatiaAtual + 1, fanrgbEntrada.Fatias);
                // The post-increment fetches the current index before moving on.
                bmp = CFantomaRGB.ObtemFatia(fatiaAtual++, fanrgbEntrada);
                if (bmpExibe != null)
                    bmpExibe.Dispose();
                bmpExibe = new Bitmap(bmp, sizeExibe);
                // Draws straight to the window, outside the Paint event.
                using (Graphics gTick = CreateGraphics())
                    gTick.DrawImage(bmpExibe, pti2dExibe);
                // A "go to" request shows exactly one slice and then stops. fatiaAtual is moved
                // back onto the slice on screen.
                if (bRebobinarEParar == true)
                {
                    fatiaAtual--;
                    timerImagem.Enabled = false;
                    bRebobinarEParar = false;
                } // endif
            }// endif
            else
            {
                timerImagem.Enabled = false;

                bManual = true;
                Invalidate(true);

            } // endif_else
        } // timerImagem_Tick

        private void VisualizarCSGI_Paint(object sender, PaintEventArgs e)
        {
            if (bDesenhar == true)
            {
                // Draws with its own Graphics from CreateGraphics, not e.Graphics.
                Update();

                Graphics g = CreateGraphics();
                if (fatiaAtual < fanrgbEntrada.Fatias)
                {
                    Text = String.Format("{0} / {1}", fatiaAtual + 1, fanrgbEntrada.Fatias);
                    bmpExibe = new Bitmap(bmp, sizeExibe);
                    g.DrawImage(bmpExibe, pti2dExibe);
                } // endif
                else
                    if (fatiaAtual == fanrgbEntrada.Fatias)
                    {
                        fatiaAtual = fanrgbEntrada.Fatias - 1;
                        bManual = true;
                        Text = String.Format("{0} / {1}", fatiaAtual + 1, fanrgbEntrada.Fatias);
                        bmp = CFantomaRGB.ObtemFatia(fatiaAtual, fanrgbEntrada);
                        bmpExibe = new Bitmap(bmp, sizeExibe);
                        g.DrawImage(bmpExibe, pti2dExibe);
                    } // endif
                // endif
            } // endif
        } // VisualizarCSGI_Paint

        private void VisualizarCSGI_Resize(object sender, EventArgs e)
        {
            if (bDesenhar == true)
            {
                // Only repaints; pti2dExibe is not recomputed here, so the image recentres at the
                // next zoom or double click.
                Invalidate(true);
            } // endif
        } // VisualizarCSGI_Resize

        private void VisualizarCSGI_MouseMove(object sender, MouseEventArgs e)
        {
            if (bMouse == true)
            {
                // Passes the label, the event, the drawing origin and the shown bitmap to
                // CControles.EvenToCFantomaRGB.
                CControles.EvenToCFantomaRGB(labelNCT, e, pti2dExibe, bmpExibe);
            } // endif
        } // VisualizarCSGI_MouseMove

        private void VisualizarCSGI_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                if (bParar == true)
                {
                    // While playing, fatiaAtual is one past the slice on screen.
                    if (timerImagem.Enabled == true && fatiaAtual > 0 && fatiaAtual < fanrgbEntrada.Fatias)
                        fatiaAtual--;
                    timerImagem.Enabled = false;
                    bManual = true;
                    bParar = false;
                    Invalidate(true);
                }
                else
                {
                    // Playback resumes from fatiaAtual, which after a stop points at the slice on
                    // screen, so that slice is drawn again first.
                    timerImagem.Enabled = true;
                    bParar = true;
                    Invalidate(true);
                } // endif_else
            } // endif
        } // VisualizarCSGI_MouseDown

        private void VisualizarCSGI_MouseWheel(object sender, MouseEventArgs e)
        {
            // Zoom
            int sizeNew;
            int dZoomDelta;

            /* Calcula quanto variar o zoom novo */
            dZoomDelta = e.Delta * SystemInformation.MouseWheelScrollLines / 120;

            /* Calcula o novo size em pixels do tamanho da imagem */
            sizeNew = sizeExibe.Width + dZoomDelta;
            // Zooming out stops when width or height would fall under 1 pixel.
            if (sizeNew < 1)
                return;

            /* Calcula o tamanho da altura correspodente em função o parâmetro acima */
            double sizeNewAltura = sizeNew * sizeExibe.Height / sizeExibe.Width;
            if ((int)sizeNewAltura < 1)
                return;
            sizeExibe = new Size(sizeNew, (int)sizeNewAltura);

            /* Calcula o novi vértice do Point 2D na translação que simula o zoom */
            pti2dExibe = new Point((ClientSize.Width - sizeExibe.Width) / 2, (ClientSize.Height - sizeExibe.Height) / 2);

            /* Atualiza a imagem no monitor */
            Invalidate(true);

        } // VisualizarCSGI_MouseWheel

        private void VisualizarCSGI_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (bDesenhar == true)
            {
                // Restores the native size and recentres it.
                sizeExibe = clientSize0;
                /* Calcula o novo vértice do Point 2D na translação que simula o zoom */
                pti2dExibe = new Point((ClientSize.Width - sizeExibe.Width) / 2,
                                       (ClientSize.Height - sizeExibe.Height) / 2);
                /* Atualiza a imagem no monitor */
                Invalidate(true);
            }//endif
        } // VisualizarCSGI_MouseDoubleClick

        private void VisualizarCSGI_KeyDown(object sender, KeyEventArgs e)
        {
            // Keys work only once playback has stopped and the index is valid; right after
            // playback ends they wait until Paint has clamped fatiaAtual.
            if (bManual == true && fatiaAtual < fanrgbEntrada.Fatias)
            {
                if (timerImagem.Enabled == true)
                    timerImagem.Enabled = false;
                // Values are Windows virtual-key codes: 38 Up and 190 period go forward, 40 Down
                // and 188 comma go back, 39 and 189 do nothing.
                switch (e.KeyValue)
                {
                    // Em direção da última fatia
                    case 38:
                    case 190:
                        if (fatiaAtual < fanrgbEntrada.Fatias - 1)
                        {
                            fatiaAtual++;
                            bmp = CFantomaRGB.ObtemFatia(fatiaAtual, fanrgbEntrada);
                            Invalidate(true);
                        } // endif
                        else
                        {
                            // Already on the last slice, so it is fetched again unchanged.
                            fatiaAtual = fanrgbEntrada.Fatias - 1;
                            bmp = CFantomaRGB.ObtemFatia(fatiaAtual, fanrgbEntrada);
                            Invalidate(true);
                        } // endif_else
                        break;
                    // Em direção da primeira fatia
                    case 40:
                    case 188:
                        if (fatiaAtual != 0)
                        {
                            fatiaAtual--;
                            bmp = CFantomaRGB.ObtemFatia(fatiaAtual, fanrgbEntrada);
                            Invalidate(true);
                        } // end if
                        break;
                    case 39:
                        break;
                    case 189:
                        break;
                } // endswtich
            } // endif
        } // VisualizarCSGI_KeyDown

        private void menuItemSalvarComo_Click(object sender, EventArgs e)
        {
            if (bManual == true)
            {
                // The slice is fetched again so the saved image is at native size, not zoomed.
                bmp = CFantomaRGB.ObtemFatia(fatiaAtual, fanrgbEntrada);
                CIO.SalvaImagem(bmp);
            } // endif
        } // menuItemSalvarComo_Click

        private void menuItemDeletar_Click(object sender, EventArgs e)
        {
            if (bManual == true)
            {
                // Output stack with the same columns and rows and one slice fewer; it is saved and
                // the window closed only when Deleta returns true.
                Szi3D szi = new Szi3D(fanrgbEntrada.Colunas, fanrgbEntrada.Linhas, fanrgbEntrada.Fatias - 1);
                CFantomaRGB fanrgbSaida = new CFantomaRGB(szi);
                if (CFantomaRGB.Deleta(fatiaAtual, fanrgbEntrada, fanrgbSaida) == true)
                {
                    CIO.SalvaImagemCSGI(fanrgbSaida);
                    Close();
                } // endif
            } // endif
        } // menuItemDeletar_Click

        private void menuItemInserir_Click(object sender, EventArgs e)
        {
            if (bManual == true)
            {
                if (dlgOpenBMP == null)
                    dlgOpenBMP = CIO.CriaOpenFileDialogBMP();
                if (dlgOpenBMP.ShowDialog() == DialogResult.OK)
                {
                    Bitmap bmpIn = new Bitmap(dlgOpenBMP.FileName);
                    // Clearing the field makes the next insert create a fresh BMP dialog.
                    dlgOpenBMP = null;
                    // Output stack one slice larger; CMatematica.Adicao receives the current index
                    // and the chosen image.
                    Szi3D szi = new Szi3D(fanrgbEntrada.Colunas, fanrgbEntrada.Linhas, fanrgbEntrada.Fatias + 1);
                    CFantomaRGB fanrgbSaida = new CFantomaRGB(szi);
                    if (CMatematica.Adicao(fatiaAtual, new CBitmap(bmpIn), fanrgbEntrada, fanrgbSaida) == true)
                    {
                        CIO.SalvaImagemCSGI(fanrgbSaida);
                        Close();
                    } // endif
                } // endif
            } // endif
        } // menuItemInserir_Click

        /* Ao fechar a janela */
        private void VisualizarCSGI_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (bDesenhar == true)
                bDesenhar = false;
            // Stops the timer so no Tick runs after bmp is disposed.
            if (timerImagem.Enabled == true)
                timerImagem.Enabled = false;
            if (bmp != null)
                bmp.Dispose();
            if (dlgOpenBMP != null)
                dlgOpenBMP = null;
        } // VisualizarCSGI_FormClosing

        private void menuItemFecharPrograma_Click(object sender, EventArgs e)
        {
            Close();
            // Application.Exit closes every open form, not just this one.
            System.Windows.Forms.Application.Exit();
        } // menuItemFecharPrograma_Click

        private void menuItemRebobinar_Click(object sender, EventArgs e)
        {
            FormaCLF formaEntradaDados = new FormaCLF(Icon,
                new Point3D(300, 30, 100), new CSzs3D("Rebobindo a Pilha CSGI", "Rótulo da Fatia a Ser Visualizar:", "1"));

            formaEntradaDados.ShowDialog();

            if (formaEntradaDados.bCalcular == true)
            {
                // The label is 1-based and clamped to [0, Fatias-1]: with 50 slices, 0 becomes 0
                // and 999 becomes 49.
                int iTemp = (int)formaEntradaDados.ToDouble() - 1;
                if (iTemp < 0)
                    iTemp = 0;
                if (iTemp > (int)(fanrgbEntrada.Fatias - 1))
                    iTemp = (int)fanrgbEntrada.Fatias - 1;

                fatiaAtual = iTemp;

                // Uses the timer with the one-shot flag so the next Tick draws that slice and
                // stops.
                timerImagem.Enabled = true;
                bRebobinarEParar = true;
                Invalidate(true);
            } // endif
        } // menuItemRebobinar_Click

        public static void OpenCSGI(Form forma, EnumMinhasJanelasWF enumMinhaJanelaWF)
        {
            // Acts only for the VisualizarCSGI_IconStrOpen value; other values return without
            // doing anything.
            if (enumMinhaJanelaWF == EnumMinhasJanelasWF.VisualizarCSGI_IconStrOpen)
            {
                OpenFileDialog dlgOpen = CIO.CriaOpenFileDialogCSGI("Abrir uma ou mais Pilhas CSGI de Imagens Coloridas RGB...", true);
                OpenFileDialog dlgOpenBMP = CIO.CriaOpenFileDialogBMP();
                Form formVisualizarCSGI = new Form();

                if (dlgOpen.ShowDialog() == DialogResult.OK)
                {
                    // One window per selected file, all given the same BMP dialog.
                    for (int i = 0; i < dlgOpen.FileNames.Length; ++i)
                    {
                        formVisualizarCSGI = new VisualizarCSGI(forma.Icon, dlgOpen.FileNames[i], dlgOpenBMP);
                        formVisualizarCSGI.Show();
                    } // endfor
                    CIO.LiberaEAnula(dlgOpenBMP, dlgOpen);
                } // endif
                else
                    return;
            } // endif
        } // OpenCSGI

        private void AbreCriaArquivo(string nome)
        {
            // Loads the stack from the file; the blank bitmap below exists only to give the native
            // slice size.
            fanrgbEntrada = new CFantomaRGB(nome);
            bmp = new Bitmap((int)fanrgbEntrada.Colunas, (int)fanrgbEntrada.Linhas);
            labelNCT.Width = this.Width;
            clientSize0 = bmp.Size;

            Update();

            /* Inicializando */
            strLegenda = nome;
            // Starts at slice 0, so the first Tick shows it, at native size and centred.
            fatiaAtual = 0;
            bmp = CFantomaRGB.ObtemFatia(fatiaAtual, fanrgbEntrada);
            sizeExibe = clientSize0;   // zoom
            bmpExibe = new Bitmap(bmp, sizeExibe);

            pti2dExibe = new Point((ClientSize.Width - sizeExibe.Width) / 2, (ClientSize.Height - sizeExibe.Height) / 2);

            // Enables click toggling, mouse readout and drawing, then starts playback.
            bParar = true;
            bMouse = true;
            bDesenhar = true;
            timerImagem.Enabled = true;
        } // AbreCriaArquivo

        /// <summary>
        /// Disposes the designer container, which owns the timer.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Designer layout: the timer ticks every 10 ms, and menu item order comes from the Index
        /// values, with "-" items as separators.
        /// </summary>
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
            this.timerImagem.Tick += new System.EventHandler(this.timerImagem_Tick);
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
            this.menuItemSalvarComo.Click += new System.EventHandler(this.menuItemSalvarComo_Click);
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
            this.menuItemDeletar.Click += new System.EventHandler(this.menuItemDeletar_Click);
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
            this.menuItemInserir.Click += new System.EventHandler(this.menuItemInserir_Click);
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
            this.menuItemFecharPrograma.Click += new System.EventHandler(this.menuItemFecharPrograma_Click);
            // 
            // menuItemRebobinar
            // 
            this.menuItemRebobinar.Index = 6;
            this.menuItemRebobinar.Text = "Ir para a Imagem de Rótulo...";
            this.menuItemRebobinar.Click += new System.EventHandler(this.menuItemRebobinar_Click);
            // 
            // menuItem5
            // 
            this.menuItem5.Index = 7;
            this.menuItem5.Text = "-";
            // 
            // VisualizarCSGI
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(427, 309);
            this.Controls.Add(this.labelNCT);
            this.Name = "VisualizarCSGI";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Visualizar CSGI";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.VisualizarCSGI_FormClosing);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.VisualizarCSGI_Paint);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.VisualizarCSGI_KeyDown);
            this.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.VisualizarCSGI_MouseDoubleClick);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.VisualizarCSGI_MouseDown);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.VisualizarCSGI_MouseMove);
            this.Resize += new System.EventHandler(this.VisualizarCSGI_Resize);
            this.ResumeLayout(false);

        }
        #endregion Windows Form Designer generated code

    } // end_class VisualizarCSGI
} // end_namespace
