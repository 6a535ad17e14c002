/*
 * Shows the slices of a BIN stack one at a time in a window. The constructor loads the stack and
 * draws slice 0, then a timer draws each following slice in turn until the last one, when the form
 * switches to manual mode. In manual mode the arrow and period/comma keys step through the slices,
 * and the mouse wheel and double click rescale and recentre the image. The context menu saves,
 * deletes or inserts a slice; delete and insert write a new stack and close the form. The handlers
 * share fatiaAtual, cbmp, cbmpExibe, sizeExibe and pti2dExibe, and the flags bDesenhar, bManual,
 * bParar and bRebobinarEParar decide what each handler may do.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.IO;

namespace QualaLor
{
	/// <summary>
	/// Aqui, a visibilidade dos campos e métodos foram mantidas como no
	/// código gerado pelo VisualStudio .NET 2005 para evitar problemas
	/// com o Designer.
	/// </summary>
	public class VisualizarBIN : CForm
	{
		// VARIÁVEIS     VARIÁVEIS     VARIÁVEIS     VARIÁVEIS     VARIÁVEIS     VARIÁVEIS     VARIÁVEIS     VARIÁVEIS     VARIÁVEIS     VARIÁVEIS     VARIÁVEIS     VARIÁVEIS     VARIÁVEIS     VARIÁVEIS     VARIÁVEIS     VARIÁVEIS     VARIÁVEIS///
		#region VARIÁVEIS
		private CBitmap cbmp;

		/// <summary>
		/// cbmp resized to sizeExibe; this is the bitmap that is drawn on screen and that MouseMove
		/// queries.
		/// </summary>
		private CBitmap cbmpExibe;
		/// <summary>
		/// Decide se a imagem deve ser desenhada.
		/// </summary>
		private bool bDesenhar;
		/// <summary>
		/// Set in AbreCriaArquivo; MouseMove forwards events only while this is true.
		/// </summary>
		private bool bMouse;
		/// <summary>
		/// Se true, exibe a imagem atual e demais ações do usuário poderão
		/// ser realizadas. Se false, uma animação de desenhar todas imagens
		/// sequencialmente é realizada.
		/// </summary>
		private bool bManual;
		/// <summary>
		/// Apenas para controle da parada da animação por meio de um simples clique
		/// do mouse.
		/// </summary>
		private bool bParar;
		/// <summary>
		/// Set by the rebobinar menu so that the next timer tick draws a single slice and then
		/// stops the timer.
		/// </summary>
		private bool bRebobinarEParar;
		/// <summary>
		/// As dimensões das imagens e a ordem que estão dentro do arquivo binário
		/// são armazenados nesse objeto.
		/// </summary>
		private CFantomaBIN fanbinEntrada;
		/// <summary>
		/// Alterado para usar a funcionalidade do new CBitmap.
		/// </summary>
		private string strNomeCompletoArquivoEntradaBMP;

		// Utiliado para permitir o redimensionamento da imagem atual em relação ao tamanho disposto para a janela.
		private System.Drawing.Size sizeExibe;
		/// <summary>
		/// Pixel size of the first slice as loaded; double click restores sizeExibe to this value.
		/// </summary>
		private System.Drawing.Size clientSize0;
		/// <summary>
		/// Top-left point where cbmpExibe is drawn, recomputed to centre the image in the client
		/// area.
		/// </summary>
		private System.Drawing.Point pti2dExibe;
		/// <summary>
		/// Title format with {0} and {1} slots for the 1-based slice number and the slice count,
		/// completed by AbreCriaArquivo.
		/// </summary>
		private string strLegenda0;
		/// <summary>
		/// Índice da fatia atual do arquivo BIN.
		/// </summary>
		private int fatiaAtual;
		private MenuItem menuItemDeletar;
		private Timer timerImagem;
		private MenuItem menuItem1;
		private MenuItem menuItem2;
		private System.Windows.Forms.Label labelNCT;
		private MenuItem menuItemSalvarComo;
		private MenuItem menuItemInserir;
		private System.Windows.Forms.ContextMenu contextMenuVisualizar;//
		private MenuItem menuItem3;
		private MenuItem menuItemFecharPrograma;
		private MenuItem menuItemVoltar;
		private MenuItem menuItem5;

		// Aqui apenas para facilitar a evocação.
		private readonly VtCores vtTabelaCoresSistema = RgbColor.TabelaCoresSistema();
		#endregion

		/// <summary>
		/// Necessária para suporte ao Designer - não modifique 
		/// o conteúdo deste método com o editor de código.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		// Construtor
		public VisualizarBIN(Icon icone, string strNomeCompletoArquivoEntradaBIN)
		{
			// Necessário para suporte ao Designer.
			InitializeComponent();

			// Personalizações não configuráveis pela ferramenta gráfica do Visual Studio .NET 2005.
			this.MouseWheel += new MouseEventHandler(this.VisualizarBIN_MouseWheel);
			// Assigned here because the designer code creates contextMenuVisualizar but never
			// attaches it to the form.
			this.ContextMenu = this.contextMenuVisualizar;
			// Inicializa o tamanho da janela em 90% da largura e 85% da altura disponíveis na tela.
			this.ClientSize = new System.Drawing.Size((int)(0.9*SystemInformation.PrimaryMonitorSize.Width),(int)(0.85*SystemInformation.PrimaryMonitorSize.Height));
			this.Icon = icone;
			this.strLegenda0 = CStringMistas.StrSubstrig(strNomeCompletoArquivoEntradaBIN,".bin",Path.DirectorySeparatorChar);

			// Must run after ClientSize is set, because AbreCriaArquivo centres the image using
			// ClientSize.
			this.AbreCriaArquivo(strNomeCompletoArquivoEntradaBIN);
		}

		private void MenuItemFecharPrograma_Click(object sender, System.EventArgs e)
		{
			this.Close();
			// Closing this form is not enough here; the whole application exits.
			Application.Exit();
		}

		private void TimerImagem_Tick(object sender, System.EventArgs e)
		{
			// Each tick draws slice fatiaAtual and post-increments it. Once the index reaches
			// Fatias, the timer stops, manual mode starts and Paint handles the end case.
			if (this.bDesenhar && this.fatiaAtual < this.fanbinEntrada.Fatias)
			{
				// Shows the slice number 1-based: for fatiaAtual 0 of 10 slices the title reads
				// "1ª fatia de 10".
				this.Text = string.Format(this.strLegenda0, this.fatiaAtual+1, this.fanbinEntrada.Fatias);
				this.cbmp = CBitmap.ToCBitmap(this.fatiaAtual++,this.fanbinEntrada);

				this.cbmpExibe = new CBitmap(cbmp,this.sizeExibe);

				// Draws directly with CreateGraphics, outside the Paint event.
				this.CreateGraphics().DrawImage(this.cbmpExibe.Bmp,this.pti2dExibe);

				if (this.bRebobinarEParar)
				{
					// Undoes the post-increment so fatiaAtual stays on the slice just shown.
					this.fatiaAtual--;
					this.timerImagem.Enabled = false;
					this.bRebobinarEParar = false;
				}
			}
			else
			{
				this.timerImagem.Enabled = false;
				this.bManual = true;
				this.Invalidate(true);
			}
		}

		private void VisualizarBIN_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			if (this.bDesenhar)
			{
				this.Update();

				Graphics gphrDesenhar = this.CreateGraphics();

				// Redraws the current cbmp, rescaled to the present sizeExibe.
				if (this.fatiaAtual < this.fanbinEntrada.Fatias)
				{
					this.Text = string.Format(this.strLegenda0, this.fatiaAtual+1, this.fanbinEntrada.Fatias);
					this.cbmpExibe = new CBitmap(cbmp,this.sizeExibe);

					gphrDesenhar.DrawImage(this.cbmpExibe.Bmp,this.pti2dExibe);
				}
				else
				{
					// The animation ran one past the end. For 10 slices fatiaAtual is 10, so it is
					// clamped to 9, that slice is loaded and the form goes manual.
					if (this.fatiaAtual == this.fanbinEntrada.Fatias)
					{
						this.fatiaAtual = this.fanbinEntrada.Fatias - 1;
						this.bManual = true;
						this.Text = string.Format(this.strLegenda0, this.fatiaAtual+1, this.fanbinEntrada.Fatias);
						this.cbmp = CBitmap.ToCBitmap(this.fatiaAtual,this.fanbinEntrada);

						this.cbmpExibe = new CBitmap(cbmp,this.sizeExibe);

						gphrDesenhar.DrawImage(this.cbmpExibe.Bmp,this.pti2dExibe);
					}
				}
			}
			else
			{
			}
		}

		private void VisualizarBIN_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Passes the event, the draw offset and the system colour table to cbmpExibe, with
			// labelNCT as the label argument.
			if (this.bMouse)
				this.cbmpExibe.Evento(this.labelNCT,e,this.pti2dExibe,this.vtTabelaCoresSistema,EnumVisualBMP.Monochromatic);
		}

		private void VisualizarBIN_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Keys act only in manual mode, and any key press stops a running timer.
			if (this.bManual && this.fatiaAtual < this.fanbinEntrada.Fatias)
			{
				if (this.timerImagem.Enabled)
					this.timerImagem.Enabled = false;

				switch (e.KeyValue)
				{
					// Keys values: 38 is Up, 190 is period, 40 is Down and 188 is comma.
					case 38:
					case 190:	// CIMA ou Ponto
						// At the last slice the else branch reloads that same slice, so fatiaAtual
						// never passes Fatias - 1.
						if (this.fatiaAtual < this.fanbinEntrada.Fatias - 1)
						{
							this.fatiaAtual++;
							this.cbmp = CBitmap.ToCBitmap(this.fatiaAtual,this.fanbinEntrada);
							this.Invalidate(true);
						}
						else
						{
							this.fatiaAtual = this.fanbinEntrada.Fatias - 1;
							this.cbmp = CBitmap.ToCBitmap(this.fatiaAtual,this.fanbinEntrada);
							this.Invalidate(true);
						}
						break;
					case 40:
					case 188:	// BAIXO ou Vírgula
						// At slice 0 a step down does nothing.
						if (this.fatiaAtual != 0)
						{
							this.fatiaAtual--;
							this.cbmp = CBitmap.ToCBitmap(this.fatiaAtual,this.fanbinEntrada);
							this.Invalidate(true);
						}
						break;
				}
			}
		}

		private void VisualizarBIN_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// bParar true means the next left click stops the animation; false means it restarts
			// it from fatiaAtual.
			if (e.Button == MouseButtons.Left)
				if (bParar)
				{
					// The tick post-increments after drawing, so stepping back returns the index
					// to the slice on screen.
					if (this.timerImagem.Enabled && this.fatiaAtual > 0)
						this.fatiaAtual--;
					this.timerImagem.Enabled = false;
					this.bManual = true;
					this.bParar = false;
					this.Invalidate(true);
				}
				else
				{
					this.timerImagem.Enabled = true;
					this.bParar = true;
					this.Invalidate(true);
				}
		}

		private void MenuItemSalvarComo_Click(object sender, System.EventArgs e)
		{
			if (this.bManual)
			{
				// Reloads the slice from the stack, so the saved image is at its native size and
				// not the rescaled cbmpExibe.
				this.cbmp = CBitmap.ToCBitmap(this.fatiaAtual,this.fanbinEntrada);

				this.cbmp.SalvaImagem();
			}
		}

		private void MenuItemDeletar_Click(object sender, System.EventArgs e)
		{
			if (this.bManual)
			{
				// The output stack keeps columns and rows and has one slice fewer.
				var sziDimensoes = new Size3D(this.fanbinEntrada.Colunas, this.fanbinEntrada.Linhas, this.fanbinEntrada.Fatias - 1);
				var fanbinSaida = new CFantomaBIN(sziDimensoes);
				
				// The new stack is saved and the form closed only when Deleta returns true.
				if (CFantomaBIN.Deleta(this.fatiaAtual,this.fanbinEntrada,fanbinSaida))
				{
					fanbinSaida.SalvaBIN();
					this.Close();
				}
			}
		}

		private void MenuItemInserir_Click(object sender, System.EventArgs e)
		{
			if (this.bManual)
			{
				// The chosen BMP goes into a local cbmp that hides the field of the same name.
				string strNomeCompletoArquivoRestoRelatorio = CBitmap.ObtemNomeCompletoArquivoBMP_Open();

				CBitmap cbmp = new CBitmap(strNomeCompletoArquivoRestoRelatorio);

				// The output stack has one slice more than the input.
				var sziDimensoes = new Size3D(this.fanbinEntrada.Colunas, this.fanbinEntrada.Linhas, this.fanbinEntrada.Fatias + 1);
				var fanbinSaida = new CFantomaBIN(sziDimensoes);

				if (CMatematica.Adicao(this.fatiaAtual, cbmp, this.fanbinEntrada, fanbinSaida))
				{
					fanbinSaida.SalvaBIN();
					this.Close();
				}
			}
		}
		private void VisualizarBIN_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			// Clearing bDesenhar and stopping the timer keeps Tick and Paint from drawing while
			// the form closes.
			if (this.bDesenhar)
				this.bDesenhar = false;
			if (this.timerImagem.Enabled)
				this.timerImagem.Enabled = false;
			if (cbmp != null)
				cbmp.Dispose();
		}

		private void VisualizarBIN_Resize(object sender, System.EventArgs e)
		{
			// pti2dExibe is not recomputed here, so the image keeps its offset after a resize.
			if (this.bDesenhar)
				this.Invalidate(true);
		}

		private void VisualizarBIN_MouseDoubleClick(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (this.bDesenhar)
			{
				// Recupéra o zoom default.
				this.sizeExibe = this.clientSize0;

				// Centres the image: a 1000x700 client area with a 400x300 image gives the point
				// (300,200).
				this.pti2dExibe = new Point((this.ClientSize.Width - this.sizeExibe.Width)/2,(this.ClientSize.Height - this.sizeExibe.Height)/2);
				this.Invalidate(true);
			}
		}

		private void VisualizarBIN_MouseWheel(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// One notch of delta 120 with 3 scroll lines grows the width by 3 pixels.
			int iDeltaPosicao = e.Delta*SystemInformation.MouseWheelScrollLines/120;

			int idx = this.sizeExibe.Width + iDeltaPosicao;
			// Keeps the aspect ratio with integer division: 400x300 plus 3 gives 403 and
			// 403*300/400 = 302.
			int idy = idx*this.sizeExibe.Height/this.sizeExibe.Width;
			// Rejects any step that would shrink the image below 1 pixel.
			if (idx < 1 || idy < 1)
				return;

			this.sizeExibe = new Size(idx,idy);

			this.pti2dExibe = new Point((this.ClientSize.Width - this.sizeExibe.Width)/2,(this.ClientSize.Height - this.sizeExibe.Height)/2);
			this.Invalidate(true);
		}

		private void MenuItemRebobinar_Click(object sender, System.EventArgs e)
		{
			// Screen position and labels for the dialog that asks for the slice number.
			var startup = new System.Windows.Media.Media3D.Point3D (300,30,100);

			var criaLabelForm = new AxisLabels3D ("Rebobindo a Pilha BIN","Rótulo da Fatia a Ser Visualizada:","1");


			var frmForma = new FormaCLF (this.Icon, startup, criaLabelForm);

			frmForma.ShowDialog();

			if (frmForma.bCalcular)
			{
				// Turns the user's 1-based label into a 0-based index and clamps it: 0 becomes 0,
				// and 15 with 10 slices becomes 9.
				int iFatiaEscolhida = (int)frmForma.ToDouble() - 1;

				if (iFatiaEscolhida < 0)
					iFatiaEscolhida = 0;

				if (iFatiaEscolhida > this.fanbinEntrada.Fatias - 1)
					iFatiaEscolhida = this.fanbinEntrada.Fatias - 1;

				this.fatiaAtual = iFatiaEscolhida;

				// With bRebobinarEParar set, the next tick draws only the chosen slice and then
				// stops.
				this.timerImagem.Enabled = true;
				this.bRebobinarEParar = true;

				this.Invalidate(true);
			}
		}

		#region Auxiliares
		private void AbreCriaArquivo(string strNomeCompletoArquivoEntradaBIN)
		{
			this.fanbinEntrada = new CFantomaBIN (strNomeCompletoArquivoEntradaBIN);

			this.Update();

			string strSemantica = "{0}ª fatia de {1}";

			// strSemantica is inserted as an argument and not formatted itself, so its {0} and {1}
			// stay for later use as slots.
			this.strLegenda0 += String.Format(" - (Colunas, Linhas, Fatias) = ({0}, {1}, {2}) - {3}",
											  this.fanbinEntrada.Colunas,
											  this.fanbinEntrada.Linhas,
											  this.fanbinEntrada.Fatias,
											  strSemantica);

			this.fatiaAtual = 0;

			// Slice 0 is loaded first; its size sets the initial zoom.
			this.cbmp = CBitmap.ToCBitmap(this.fatiaAtual,this.fanbinEntrada);

			// Herda apenas o Tamanho.
			this.labelNCT.Width = this.Width;

			// The initial display size is the slice's own pixel size.
			this.clientSize0 = this.cbmp.Size;
			this.sizeExibe = this.clientSize0;
			// Herda o Rótulo.
			this.cbmpExibe = new CBitmap(this.cbmp,this.sizeExibe);

			this.pti2dExibe = new Point((this.ClientSize.Width - this.sizeExibe.Width)/2,(this.ClientSize.Height- this.sizeExibe.Height)/2);

			// Set so that the first left click stops the animation.
			this.bParar = true;
			this.bMouse = true;

			this.bDesenhar = true;

			// Starts the animation once all drawing state is ready.
			this.timerImagem.Enabled = true;
		}
		#endregion

		#region Código gerado pelo VisualStudio .NET 2005
		/// <summary>
		/// Limpar os recursos que estão sendo usados.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// components owns timerImagem, so disposing it also releases the timer.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Código gerado pelo Windows Form Designer
		/// <summary>
		/// Método necessário para suporte ao Designer - não modifique 
		/// o conteúdo deste método com o editor de código.
		/// </summary>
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
			// VisualizarBIN
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(427, 309);
			this.Controls.Add(this.labelNCT);
			this.Name = "VisualizarBIN";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Fantomas BIN";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.VisualizarBIN_FormClosing);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.VisualizarBIN_Paint);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.VisualizarBIN_KeyDown);
			this.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.VisualizarBIN_MouseDoubleClick);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.VisualizarBIN_MouseDown);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.VisualizarBIN_MouseMove);
			this.Resize += new System.EventHandler(this.VisualizarBIN_Resize);
			this.ResumeLayout(false);

		}
		#endregion
		#endregion
	}
}
