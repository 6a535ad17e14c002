/*
 * Plays the slices of an SGI stack as an animation in a window, then lets the user step through
 * them by hand, zoom and inspect pixel values. A timer renders one slice per tick until the end of
 * the stack, then hands over to manual mode, where the arrow keys and the comma and period keys
 * change fatiaAtual and Paint shows the slice held in bmp. ToBitmap turns one slice of byte values
 * into a greyscale bitmap or a system-colour-table bitmap; bmpExibe is that bitmap scaled to
 * sizeExibe and drawn centred at pti2dExibe. The context menu saves the current slice, writes a
 * new stack with the slice deleted or an image inserted, or jumps to a chosen slice.
 */
namespace QualaLor
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.IO;
    using System.Windows.Forms;

    public class VisualizarSGI : CForm
    {
        Bitmap bmp, bmpExibe;
        Graphics grTimer;
        /// <summary>
        /// bManual becomes true once playback has stopped and gates key navigation and the save,
        /// delete and insert menu items; bParar records whether the next left click pauses (true)
        /// or resumes playback.
        /// </summary>
        bool bDesenhar = false, bMouse, bManual = false, bParar = false, bRebobinarEParar = false;
        readonly EnumVisualBMP enumVisualSGI;
        /// <summary>
        /// clientSize0 holds the slice's native size, used by double click to undo wheel zoom.
        /// </summary>
        Size sizeExibe, clientSize0;
        Point pti2dExibe;
        readonly string strLegenda0;
        /// <summary>
        /// Zero-based index of the slice shown; after playback ends it can briefly equal Fatias,
        /// which Paint clamps back to the last slice.
        /// </summary>
        int fatiaAtual;
        readonly CFantomaSGI fanEntrada;
        readonly VtCores vtTabelaCoresSistema;
        MenuItem menuItemDeletar;
        Timer timerImagem;
        MenuItem menuItem1, menuItem2;
        Label labelNCT;
        MenuItem menuItemSalvarComo, menuItemInserir;
        ContextMenu contextMenuVisualizar;
        MenuItem menuItem3;
        MenuItem menuItemFecharPrograma;
        MenuItem menuItemVoltar;
        MenuItem menuItem5;

        System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Opens a multi-select dialog and opens one viewer window per chosen stack file.
        /// </summary>
        public VisualizarSGI(Icon icone, EnumVisualBMP enumVisualSGI)
        {
            OpenFileDialog openFileDialog = CFantomaSGI.CriaOpenFileDialogSGI(this.Text, true);
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                Form janela;
                for (int i = 0; i < openFileDialog.FileNames.Length; i++)
                {
                    janela = new VisualizarSGI(icone, openFileDialog.FileNames[i], enumVisualSGI);
                    janela.Show();
                }
                LiberaEAnula(openFileDialog);
            }
            else return;
        }
        public VisualizarSGI(Icon icone, string strNomeArquivoSGI, EnumVisualBMP enumVisualSGI)
        {
            InitializeComponent();
            MouseWheel += new MouseEventHandler(VisualizarSGI_MouseWheel);
            ContextMenu = contextMenuVisualizar;
            // The window starts at 90% of the primary monitor's width and 85% of its height.
            ClientSize = new Size((int)(.9 * SystemInformation.PrimaryMonitorSize.Width), (int)(.85 * SystemInformation.PrimaryMonitorSize.Height));
            Icon = icone;
            this.enumVisualSGI = enumVisualSGI;
            if (enumVisualSGI == EnumVisualBMP.SystemColorTable) vtTabelaCoresSistema = RgbColor.TabelaCoresSistema();
            strLegenda0 = CStringMistas.StrSubstrig(strNomeArquivoSGI, CStringWF.StrExtensaoComPontoFormatoRENVOTRA(EnumImageFormatRENVOTRA.sgi), Path.DirectorySeparatorChar);
            fanEntrada = new CFantomaSGI(strNomeArquivoSGI);
            string strNCT = "{0}ª fatia de {1}";
            // The earlier Format inserts strNCT literally, so its {0} and {1} remain placeholders
            // that later calls fill with the slice number and total.
            strLegenda0 += string.Format(" - (Colunas, Linhas, Fatias) = ({0}, {1}, {2}) - {3}", fanEntrada.Colunas, fanEntrada.Linhas, fanEntrada.Fatias, strNCT);
            fatiaAtual = 0;
            bmp = ToBitmap(fatiaAtual);
            labelNCT.Width = Width;
            clientSize0 = bmp.Size;
            sizeExibe = clientSize0;
            bmpExibe = new Bitmap(bmp, sizeExibe);
            // Centres the image in the client area. Example: client 1728 by 918 and a 512 by 512
            // slice give (608, 203); a larger slice gets a negative offset and is cropped evenly
            // on both sides.
            pti2dExibe = new Point((ClientSize.Width - sizeExibe.Width) / 2, (ClientSize.Height - sizeExibe.Height) / 2);
            bParar = true; bMouse = true; bDesenhar = true;
            // Interval grows with stack size: 400 slices give 20 ms, while small stacks keep the
            // designer's 10 ms.
            timerImagem.Interval = Math.Max(timerImagem.Interval, fanEntrada.Fatias / 20);
            timerImagem.Enabled = true;
        }
        void MenuItemFecharPrograma_Click(object sender, EventArgs e)
        {
            Close();
            Application.Exit();
        }
        void TimerImagem_Tick(object sender, EventArgs e)
        {
            // Each tick releases the previous bitmaps and graphics, renders and draws the current
            // slice, then advances; the rewind flag shows the chosen slice once and stops without
            // advancing.
            if (bDesenhar && fatiaAtual < fanEntrada.Fatias)
            {
                LiberaEAnula(bmp, bmpExibe, grTimer);
                Text = string.Format(strLegenda0, fatiaAtual + 1, fanEntrada.Fatias);
                bmp = ToBitmap(fatiaAtual);
                bmpExibe = new Bitmap(bmp, sizeExibe);
                grTimer = CreateGraphics();
                grTimer.DrawImage(bmpExibe, pti2dExibe);
                grTimer.Flush(FlushIntention.Flush);
                if (bRebobinarEParar) { timerImagem.Enabled = false; bRebobinarEParar = false; }
                else fatiaAtual++;
            }
            else
            {
                // End of stack or drawing disabled: playback stops and manual mode begins, and the
                // repaint clamps fatiaAtual to the last slice.
                timerImagem.Enabled = false;
                bManual = true;
                Invalidate(true);
            }
        }

        void VisualizarSGI_Paint(object sender, PaintEventArgs e)
        {
            if (bDesenhar)
            {
                Update();
                Graphics lbt = CreateGraphics();
                // Normally redraws the slice already in bmp; only after playback runs past the end
                // does it rebuild bmp for the last slice.
                if (fatiaAtual < fanEntrada.Fatias)
                {
                    Text = string.Format(strLegenda0, fatiaAtual + 1, fanEntrada.Fatias);
                    bmpExibe = new Bitmap(bmp, sizeExibe);
                    lbt.DrawImage(bmpExibe, pti2dExibe);
                }
                else if (fatiaAtual == fanEntrada.Fatias)
                {
                    fatiaAtual = fanEntrada.Fatias - 1; bManual = true;
                    Text = string.Format(strLegenda0, fatiaAtual + 1, fanEntrada.Fatias);
                    bmp = ToBitmap(fatiaAtual);
                    bmpExibe = new Bitmap(bmp, sizeExibe);
                    lbt.DrawImage(bmpExibe, pti2dExibe);
                }
            }
        }
        void VisualizarSGI_MouseMove(object sender, MouseEventArgs e)
        {
            if (bMouse)
            {
                // Pixel information under the cursor is reported into labelNCT from the scaled
                // bitmap, using pti2dExibe as the image origin.
                CBitmap cbmp = new CBitmap(bmpExibe);
                cbmp.Evento(labelNCT, e, pti2dExibe, vtTabelaCoresSistema, enumVisualSGI);
            }
        }
        void VisualizarSGI_KeyDown(object sender, KeyEventArgs e)
        {
            if (bManual && fatiaAtual < fanEntrada.Fatias)
            {
                if (timerImagem.Enabled) timerImagem.Enabled = false;
                switch (e.KeyValue)
                {
                    case 38:    //Seta para cima.
                    // Up arrow or period advances one slice, held at the last slice.
                    case 190: if (fatiaAtual < fanEntrada.Fatias - 1) { fatiaAtual++; bmp = ToBitmap(fatiaAtual); Invalidate(true); }
                        else { fatiaAtual = fanEntrada.Fatias - 1; bmp = ToBitmap(fatiaAtual); Invalidate(true); } break;
                    case 40:    //Seta para baixo.
                    // Down arrow or comma steps back one slice, never below zero.
                    case 188: if (fatiaAtual != 0) { fatiaAtual--; bmp = ToBitmap(fatiaAtual); Invalidate(true); }
                        break;
                }
            }
        }
        void VisualizarSGI_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
                if (bParar) { if (timerImagem.Enabled && fatiaAtual > 0) fatiaAtual--; timerImagem.Enabled = false; bManual = true; bParar = false; Invalidate(true); }
                else { timerImagem.Enabled = true; bParar = true; Invalidate(true); }

        }
        void MenuItemSalvarComo_Click(object sender, EventArgs e)
        {
            if (bManual)
            {
                // The slice is rebuilt at native size, so zoom does not affect the saved image.
                bmp = ToBitmap(fatiaAtual);
                (new CBitmap(bmp)).SalvaImagem();
            }
        }
        void MenuItemDeletar_Click(object sender, EventArgs e)
        {
            if (bManual)
            {
                string strNomeCompletoArquivoSGISave = CFantomaSGI.ObtemNomeCompletoArquivoSGI_Save("Salvar a pilha SGI com uma fatia a menos como...");
                AtualizaJanelaEFixaCursorEspera("Deletando a fatia requerida da pilha SGI...");
                // The new stack comes from DeletaFatia; the input stack is released before saving,
                // and the window closes afterwards.
                CFantomaSGI fanSaida = fanEntrada.DeletaFatia(fatiaAtual);
                LiberaRestabelecePadrao(Text, fanEntrada);
                fanSaida.SalvaSGI(strNomeCompletoArquivoSGISave);
                Close();
            }
        }
        void MenuItemInserir_Click(object sender, EventArgs e)
        {
            if (bManual)
            {
                string strNomeBMP = null;
                CBitmap cbmp = new CBitmap(ref strNomeBMP, "Abrir a imagem a ser adicionada na pilha SGI...");
                string strNomeCompletoArquivoSGISave = CFantomaSGI.ObtemNomeCompletoArquivoSGI_Save("Salvar a pilha SGI com uma fatia a mais como...");
                // The image is added at the current slice position, and the next call releases the
                // input stack, saves the new one and closes.
                CFantomaSGI fanSaida = fanEntrada.AdicionarFatia(fatiaAtual, cbmp);
                fanSaida.LiberaRestabelecePadraoSalvaFechaAplicativoWF(this, fanEntrada, strNomeCompletoArquivoSGISave, strLegenda0, strFim);
            }
        }
        void VisualizarSGI_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Drawing and the timer stop before the bitmaps and the stack are released, so no tick
            // or paint uses them.
            if (bDesenhar) bDesenhar = false; if (timerImagem.Enabled) timerImagem.Enabled = false;
            LiberaEAnula(bmp, bmpExibe);
            fanEntrada.Dispose();
        }
        void VisualizarSGI_Resize(object sender, EventArgs e)
        {
            if (bDesenhar) Invalidate(true);
        }
        void VisualizarSGI_MouseDoubleClick(object sender, MouseEventArgs e)
        {//Tamanhos originais:
            if (bDesenhar)
            {
                sizeExibe = clientSize0;
                pti2dExibe = new Point((ClientSize.Width - sizeExibe.Width) / 2, (ClientSize.Height - sizeExibe.Height) / 2);
                Invalidate(true);
            }
        }
        void VisualizarSGI_MouseWheel(object sender, MouseEventArgs e)
        {
            // A wheel notch reports a delta of 120, so each notch changes the width by the
            // system's scroll-line count, in pixels.
            int iDelta = e.Delta * SystemInformation.MouseWheelScrollLines / 120;
            // Height follows the current aspect ratio with integer division. Example: 256 by 200
            // grown by 3 gives 259 by 202.
            int iWidth = sizeExibe.Width + iDelta; int iHeight = iWidth * sizeExibe.Height / sizeExibe.Width;
            if (iWidth < 1 || iHeight < 1) return;
            sizeExibe = new Size(iWidth, iHeight);
            pti2dExibe = new Point((ClientSize.Width - sizeExibe.Width) / 2, (ClientSize.Height - sizeExibe.Height) / 2);
            Invalidate(true);
        }
        void MenuItemRebobinar_Click(object sender, EventArgs e)
        {
            FormaCLF formaCLF = new FormaCLF(Icon, new System.Windows.Media.Media3D.Point3D(300, 30, 100), new AxisLabels3D("Rebobindo a Pilha SGI", "Rótulo da Fatia a Ser Visualizada:", "1"));
            formaCLF.ShowDialog();
            if (formaCLF.bCalcular)
            {
                // The user types a one-based label; it is converted to zero-based and clamped to
                // the stack, and the rewind flag makes the next tick show that slice and stop.
                int iLabel = (int)formaCLF.ToDouble() - 1;
                if (iLabel < 0) iLabel = 0;
                if (iLabel > fanEntrada.Fatias - 1) iLabel = fanEntrada.Fatias - 1;
                fatiaAtual = iLabel;
                timerImagem.Enabled = true; bRebobinarEParar = true;
                Invalidate(true);
            }
            else return;
        }

        /// <summary>
        /// Builds a Colunas by Linhas bitmap from one slice, reading the stack as [slice, row,
        /// column] and mapping each byte through the system colour table or to an equal-channel
        /// grey.
        /// </summary>
        Bitmap ToBitmap(int fatia)
        {
            Bitmap bmpToBitmap = new Bitmap(fanEntrada.Colunas, fanEntrada.Linhas); byte bCor;
            if (enumVisualSGI == EnumVisualBMP.SystemColorTable)
            {
                for (int i = 0; i < bmpToBitmap.Height; i++)
                    for (int j = 0; j < bmpToBitmap.Width; j++)
                    {
                        bCor = fanEntrada[fatia, i, j];
                        bmpToBitmap.SetPixel(j, i, vtTabelaCoresSistema[bCor]);
                    }
            }
            else for (int i = 0; i < bmpToBitmap.Height; i++)
                    for (int j = 0; j < bmpToBitmap.Width; j++)
                    {
                        bCor = fanEntrada[fatia, i, j];
                        bmpToBitmap.SetPixel(j, i, Color.FromArgb(bCor, bCor, bCor));
                    }
            return bmpToBitmap;
        }
        /// <summary>
        /// Only disposes; the reference passed in is left as is, which is why the timer tick
        /// reassigns bmp, bmpExibe and grTimer right after calling it.
        /// </summary>
        void LiberaEAnula(Bitmap bmp)
        {
            if (bmp != null)
            {
                bmp.Dispose();
            }
        }
        void LiberaEAnula(Bitmap bmp1, Bitmap bmp2)
        {
            LiberaEAnula(bmp1);
            LiberaEAnula(bmp2);
        }
        void LiberaEAnula(Bitmap bmp1, Bitmap bmp2, Graphics gr)
        {
            LiberaEAnula(bmp1, bmp2);
            if (gr != null)
            {
                gr.Dispose();
            }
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
            this.components = new System.ComponentModel.Container();
            this.menuItemDeletar = new System.Windows.Forms.MenuItem();
            this.timerImagem = new System.Windows.Forms.Timer(this.components);
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.labelNCT = new System.Windows.Forms.Label();
            this.menuItemSalvarComo = new System.Windows.Forms.MenuItem();
            this.menuItemInserir = new System.Windows.Forms.MenuItem();
            this.contextMenuVisualizar = new System.Windows.Forms.ContextMenu();
            this.menuItem3 = new System.Windows.Forms.MenuItem();
            this.menuItemVoltar = new System.Windows.Forms.MenuItem();
            this.menuItem5 = new System.Windows.Forms.MenuItem();
            this.menuItemFecharPrograma = new System.Windows.Forms.MenuItem();
            this.SuspendLayout();
            // 
            // menuItemDeletar
            // 
            this.menuItemDeletar.Index = 2;
            this.menuItemDeletar.Text = "&Deletar Fatia Atual...";
            this.menuItemDeletar.Click += new System.EventHandler(this.MenuItemDeletar_Click);
            // 
            // timerImagem
            // 
            this.timerImagem.Interval = 10;
            this.timerImagem.Tick += new System.EventHandler(this.TimerImagem_Tick);
            // 
            // menuItem1
            // 
            this.menuItem1.Index = 1;
            this.menuItem1.Text = "-";
            // 
            // menuItem2
            // 
            this.menuItem2.Index = 3;
            this.menuItem2.Text = "-";
            // 
            // labelNCT
            // 
            this.labelNCT.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelNCT.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelNCT.Location = new System.Drawing.Point(0, 0);
            this.labelNCT.Name = "labelNCT";
            this.labelNCT.Size = new System.Drawing.Size(427, 20);
            this.labelNCT.TabIndex = 0;
            this.labelNCT.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // menuItemSalvarComo
            // 
            this.menuItemSalvarComo.Index = 0;
            this.menuItemSalvarComo.Text = "&Salvar Fatia Atual Como...";
            this.menuItemSalvarComo.Click += new System.EventHandler(this.MenuItemSalvarComo_Click);
            // 
            // menuItemInserir
            // 
            this.menuItemInserir.Index = 4;
            this.menuItemInserir.Text = "&Inserir uma Imagem na Posição Atual...";
            this.menuItemInserir.Click += new System.EventHandler(this.MenuItemInserir_Click);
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
            this.menuItemVoltar,
            this.menuItem5,
            this.menuItemFecharPrograma});
            // 
            // menuItem3
            // 
            this.menuItem3.Index = 5;
            this.menuItem3.Text = "-";
            // 
            // menuItemVoltar
            // 
            this.menuItemVoltar.Index = 6;
            this.menuItemVoltar.Text = "Ir para a Imagem de Rótulo...";
            this.menuItemVoltar.Click += new System.EventHandler(this.MenuItemRebobinar_Click);
            // 
            // menuItem5
            // 
            this.menuItem5.Index = 7;
            this.menuItem5.Text = "-";
            // 
            // menuItemFecharPrograma
            // 
            this.menuItemFecharPrograma.Index = 8;
            this.menuItemFecharPrograma.Text = "Fechar o Programa";
            this.menuItemFecharPrograma.Click += new System.EventHandler(this.MenuItemFecharPrograma_Click);
            // 
            // VisualizarSGI
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(427, 309);
            this.Controls.Add(this.labelNCT);
            this.Name = "VisualizarSGI";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Fantomas SGI";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.VisualizarSGI_FormClosing);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.VisualizarSGI_Paint);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.VisualizarSGI_KeyDown);
            this.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.VisualizarSGI_MouseDoubleClick);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.VisualizarSGI_MouseDown);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.VisualizarSGI_MouseMove);
            this.Resize += new System.EventHandler(this.VisualizarSGI_Resize);
            this.ResumeLayout(false);

        }
    }
}
