/*
 * Sets up the main window's size, background image and context menu, and supplies small methods
 * that each return a new array of existing CSzs3D or CSzs4D fields in a fixed order. The
 * constructor sizes the client area from the primary monitor and keeps the designer's background
 * image in imagemFundo. The Resize handler later rescales imagemFundo to the new window size, but
 * only while bDesenhar is true. Every context-menu item goes to one click handler, which passes
 * the clicked item on to SalvarImagemJanelaOuFechar.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using WindowsMediaMedia3D = System.Windows.Media.Media3D;

using QualaLor;

namespace DIP
{
	public partial class Form1 : CForm
	{
		/// <summary>
		/// Confirmation prompts, each made of a statement, a newline and a yes/no question.
		/// </summary>
		readonly string strMensagemFecharSGI = "A pilha SGI de imagens foi salva.\nDeseja fechar o aplicativo?";
		readonly string strMensagemSaidaRGB = "A pilha RGB de imagens coloridas foi criada.\nDeseja salvá-la?";
		readonly string strMensagemSaidaBMP = "A imagem de saída foi criada.\nDeseja salvá-la?";
		readonly string strMensagemSaidaBMP_RGB = "A imagem colorida de saída foi criada.\nDeseja salvá-la?";

		private WindowsMediaMedia3D.Point3D ptr3dLarguras_FclfTextBoxLabel = new WindowsMediaMedia3D.Point3D(300.0, 30.0, 150);

		/// <summary>
		/// Variável de designer necessária.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public Form1()
		{
			// InitializeComponent must run first, because the later steps read the BackgroundImage
			// the designer sets and replace the context menu.
			InitializeComponent();

			this.ContextMenuStrip = CControles.AdicionaMenuDeContexto_Pt(new bool[] { false, false, true, true, false, true });
			// Attaches the same handler to every item the helper returned, so the handler tells
			// items apart only through sender.
			for (int iC = 0; iC < this.ContextMenuStrip.Items.Count; iC++)
				this.ContextMenuStrip.Items[iC].Click += MenuContextoToolStripMenuItem_Click;

			// The unscaled original is kept so that each later rescale starts from it and not from
			// an already stretched copy.
			this.imagemFundo = this.BackgroundImage;
			// Example: on a 1920x1080 monitor, 0.99*1920 = 1900.8 and 0.9*1080 = 972, which the
			// int casts truncate to a 1900x972 client area.
			this.ClientSize = new Size((int)(0.99 * SystemInformation.PrimaryMonitorSize.Width), (int)(0.9 * SystemInformation.PrimaryMonitorSize.Height));
			// Bitmap(Image, Size) draws the original stretched to the given size, so the
			// background matches the new client area.
			this.BackgroundImage = new Bitmap(imagemFundo, this.ClientSize);
			// Set after the sizing and background steps; the Resize handler rescales only while
			// this flag is true.
			this.bDesenhar = true;
		}

		/// <summary>
		/// Each builder reads the named fields when it is called and returns a new array, so the
		/// contents reflect the fields' current values and each caller gets its own array instance.
		/// Every CSzs3D builder includes szs3_JanExecucaoPadraoFim.
		/// </summary>
		CSzs3D[] Vtszs3_DlgLeg00_JanExecucaoPadraoFim()
		{
			return new CSzs3D[] { szs3_DlgLeg00, szs3_JanExecucaoPadraoFim };
		}

		CSzs3D[] Vtszs3_Dlg2Abrir0_JanExecucaoPadraoFim()
		{
			return new CSzs3D[] { szs3_Dlg2Abrir0, szs3_JanExecucaoPadraoFim };
		}

		CSzs3D[] Vtszs3_Dlg3Abrir_JanExecucaoPadraoFim()
		{
			return new CSzs3D[] { szs3_Dlg3Abrir, szs3_JanExecucaoPadraoFim };
		}

		CSzs3D[] Vtszs3_Dlg1Abrir1Salvar0_JanExecucaoPadraoFim()
		{
			return new CSzs3D[] { szs3_Dlg1Abrir1Salvar0, szs3_JanExecucaoPadraoFim };
		}

		/// <summary>
		/// The only builder over CSzs4D fields, pairing szs4_Dlg4Abrir with
		/// szs4_JanExecucaoPadraoFim0.
		/// </summary>
		CSzs4D[] Vtszs4_Dlg4Abrir_JanExecucaoPadraoFim0()
		{
			return new CSzs4D[] { szs4_Dlg4Abrir, szs4_JanExecucaoPadraoFim0 };
		}

		CSzs3D[] Vtszs3_Dlg2Abrir0_JanExecucaoPadraoFim_CrbJanGrp0()
		{
			return new CSzs3D[] { szs3_Dlg2Abrir0, szs3_JanExecucaoPadraoFim, szs3_CrbJanGrp0 };
		}

		CSzs3D[] Vtszs3_DlgLegCrbLeg0_JanExecucaoPadraoFim()
		{
			return new CSzs3D[] { szs3_DlgLegCrbLeg0, szs3_JanExecucaoPadraoFim };
		}

		CSzs3D[] Vtszs3_JanExecucaoPadraoFim_FclfLegLabelValor()
		{
			return new CSzs3D[] { szs3_JanExecucaoPadraoFim, szs3_FclfLegLabelValor };
		}

		CSzs3D[] Vtszs3_JanExecucaoPadraoFim_FclfLeg00_FclfLabels_FclfValores()
		{
			return new CSzs3D[] { szs3_JanExecucaoPadraoFim, szs3_FclfLeg00, szs3_FclfLabels, szs3_FclfValores };
		}

		/// <summary>
		/// The longest builder, returning five fields.
		/// </summary>
		CSzs3D[] Vtszs3_JanExecucaoPadraoFim_FclfLeg00_FclfLabels_FclfValores_Fclf2LegLabelValor()
		{
			return new CSzs3D[] { szs3_JanExecucaoPadraoFim, szs3_FclfLeg00, szs3_FclfLabels, szs3_FclfValores, szs3_FclfLegLabelValor };
		}

		CSzs3D[] Vtszs3_DlgLegFclfLeg0_JanExecucaoPadraoFim_FclfLabels_FclfValores()
		{
			return new CSzs3D[] { szs3_DlgLegFclfLeg0, szs3_JanExecucaoPadraoFim, szs3_FclfLabels, szs3_FclfValores };
		}

		CSzs3D[] Vtszs3_JanExecucaoPadraoFim_DlgLegFclfLeg0_FclfLabels_FclfValores()
		{
			return new CSzs3D[] { szs3_JanExecucaoPadraoFim, szs3_DlgLegFclfLeg0, szs3_FclfLabels, szs3_FclfValores };
		}

		CSzs3D[] Vtszs3_Dlg2AbrirFclfLeg_JanExecucaoPadraoFim_FclfLabels_FclfValores()
		{
			return new CSzs3D[] { szs3_Dlg2AbrirFclfLeg, szs3_JanExecucaoPadraoFim, szs3_FclfLabels, szs3_FclfValores };
		}

		CSzs3D[] Vtszs3_Dlg1Abrir1Salvar1FclfLeg_JanExecucaoPadraoFim_FclfLabels_FclfValores()
		{
			return new CSzs3D[] { szs3_Dlg1Abrir1Salvar1FclfLeg, szs3_JanExecucaoPadraoFim, szs3_FclfLabels, szs3_FclfValores };
		}

		CSzs3D[] Vtszs3_Dlg1Abrir1Salvar0_JanExecucaoPadraoFim_FclfLegLabelValor()
		{
			return new CSzs3D[] { szs3_Dlg1Abrir1Salvar0, szs3_JanExecucaoPadraoFim, szs3_FclfLegLabelValor };
		}

		CSzs3D[] Vtszs3_Dlg2Abrir1Salvar_JanExecucaoPadraoFim_FclfLegLabelValor()
		{
			return new CSzs3D[] { szs3_Dlg2Abrir1Salvar, szs3_JanExecucaoPadraoFim, szs3_FclfLegLabelValor };
		}

		CSzs3D[] Vtszs3_DlgLeg00_JanExecucaoPadraoFim_FclfLegLabelValor()
		{
			return new CSzs3D[] { szs3_DlgLeg00, szs3_JanExecucaoPadraoFim, szs3_FclfLegLabelValor };
		}

		CSzs3D[] Vtszs3_JanExecucaoPadraoFim_FclfLegLabelValor_PlhLegJanTab0()
		{
			return new CSzs3D[] { szs3_JanExecucaoPadraoFim, szs3_FclfLegLabelValor, szs3_PlhLegJanTab0 };
		}

		CSzs3D[] Vtszs3_JanExecucaoPadraoFim_FclfLegLabelValor_PlhLegTabBotao()
		{
			return new CSzs3D[] { szs3_JanExecucaoPadraoFim, szs3_FclfLegLabelValor, szs3_PlhLegTabBotao };
		}

		CSzs3D[] Vtszs3_JanExecucaoPadraoFim_FclfLegPlhLegTab_FclfLabels_FclfValores()
		{
			return new CSzs3D[] { szs3_JanExecucaoPadraoFim, szs3_FclfLegPlhLegTab, szs3_FclfLabels, szs3_FclfValores };
		}

		CSzs3D[] Vtszs3_JanExecucaoPadraoFim_FclfLegPlhLeg0_FclfLabels_FclfValores()
		{
			return new CSzs3D[] { szs3_JanExecucaoPadraoFim, szs3_FclfLegPlhLeg0, szs3_FclfLabels, szs3_FclfValores };
		}

		CSzs3D[] Vtszs3_JanExecucaoPadraoFim_FclfLegLabelValor_CrbLeg00()
		{
			return new CSzs3D[] { szs3_JanExecucaoPadraoFim, szs3_FclfLegLabelValor, szs3_CrbLeg00 };
		}

		CSzs3D[] Vtszs3_JanExecucaoPadraoFim_FclfLegLabelValor_CrbJanGrp0()
		{
			return new CSzs3D[] { szs3_JanExecucaoPadraoFim, szs3_FclfLegLabelValor, szs3_CrbJanGrp0 };
		}

		CSzs3D[] Vtszs3_JanExecucaoPadraoFim_FclfLegCrbJan0_FclfLabels_FclfValores()
		{
			return new CSzs3D[] { szs3_JanExecucaoPadraoFim, szs3_FclfLegCrbJan0, szs3_FclfLabels, szs3_FclfValores };
		}

		CSzs3D[] Vtszs3_JanExecucaoPadraoFim_FclfLegCrbJanGrp_FclfLabels_FclfValores()
		{
			return new CSzs3D[] { szs3_JanExecucaoPadraoFim, szs3_FclfLegCrbJanGrp, szs3_FclfLabels, szs3_FclfValores };
		}

		CSzs3D[] Vtszs3_DlgLegFclfLegCrbLeg_JanExecucaoPadraoFim_FclfLabels_FclfValores()
		{
			return new CSzs3D[] { szs3_DlgLegFclfLegCrbLeg, szs3_JanExecucaoPadraoFim, szs3_FclfLabels, szs3_FclfValores };
		}

		CSzs3D[] Vtszs3_Dlg1Abrir1Salvar0_JanExecucaoPadraoFim_FclfLegLabelValor_PlhLegJanTab0()
		{
			return new CSzs3D[] { szs3_Dlg1Abrir1Salvar0, szs3_JanExecucaoPadraoFim, szs3_FclfLegLabelValor, szs3_PlhLegJanTab0 };
		}

		/// <summary>
		/// Position 0 holds szs3_DlgLegCrbLegPlhLeg, followed by szs3_JanExecucaoPadraoFim and
		/// szs3_FclfLegLabelValor, so the element order differs from the word order of the method
		/// name.
		/// </summary>
		CSzs3D[] Vtszs3_JanExecucaoPadraoFim_FclfLegLabelValor_DlgLegCrbLegPlhLeg()
		{
			return new CSzs3D[] { szs3_DlgLegCrbLegPlhLeg, szs3_JanExecucaoPadraoFim, szs3_FclfLegLabelValor };
		}

		CSzs3D[] Vtszs3_JanExecucaoPadraoFim_PlhLegJanTab0()
		{
			return new CSzs3D[] { szs3_JanExecucaoPadraoFim, szs3_PlhLegJanTab0 };
		}

		CSzs3D[] Vtszs3_JanExecucaoPadraoFim_PlhLegJanTab0_PlhLegTabBotao()
		{
			return new CSzs3D[] { szs3_JanExecucaoPadraoFim, szs3_PlhLegJanTab0, szs3_PlhLegTabBotao };
		}

		CSzs3D[] Vtszs3_DlgLegPlhLeg0_JanExecucaoPadraoFim()
		{
			return new CSzs3D[] { szs3_DlgLegPlhLeg0, szs3_JanExecucaoPadraoFim };
		}

		CSzs3D[] Vtszs3_Dlg2AbrirPlhLeg_JanExecucaoPadraoFim()
		{
			return new CSzs3D[] { szs3_Dlg2AbrirPlhLeg, szs3_JanExecucaoPadraoFim };
		}

		CSzs3D[] Vtszs3_DlgLeg00_JanExecucaoPadraoFim_PlhLegJanTab0()
		{
			return new CSzs3D[] { szs3_DlgLeg00, szs3_JanExecucaoPadraoFim, szs3_PlhLegJanTab0 };
		}

		CSzs3D[] Vtszs3_DlgLeg00_JanExecucaoPadraoFim_PlhLegTabBotao()
		{
			return new CSzs3D[] { szs3_DlgLeg00, szs3_JanExecucaoPadraoFim, szs3_PlhLegTabBotao };
		}

		CSzs3D[] Vtszs3_Dlg2Abrir0_JanExecucaoPadraoFim_PlhLegJanTab0()
		{
			return new CSzs3D[] { szs3_Dlg2Abrir0, szs3_JanExecucaoPadraoFim, szs3_PlhLegJanTab0 };
		}

		CSzs3D[] Vtszs3_Dlg2Abrir1Salvar_JanExecucaoPadraoFim_PlhLegJanTab0()
		{
			return new CSzs3D[] { szs3_Dlg2Abrir1Salvar, szs3_JanExecucaoPadraoFim, szs3_PlhLegJanTab0 };
		}

		CSzs3D[] Vtszs3_Dlg1Abrir1Salvar0_JanExecucaoPadraoFim_PlhLegJanTab0()
		{
			return new CSzs3D[] { szs3_Dlg1Abrir1Salvar0, szs3_JanExecucaoPadraoFim, szs3_PlhLegJanTab0 };
		}

		CSzs3D[] Vtszs3_JanExecucaoPadraoFim_FclfLegLabelValor_VDLegValores0()
		{
			return new CSzs3D[] { szs3_JanExecucaoPadraoFim, szs3_FclfLegLabelValor, szs3_VDLegValores0 };
		}

		/// <summary>
		/// Shared by every context-menu item; the clicked item is passed through as sender,
		/// together with FormStartPosition.CenterScreen.
		/// </summary>
		private void MenuContextoToolStripMenuItem_Click(object sender, EventArgs e)
		{
			SalvarImagemJanelaOuFechar(FormStartPosition.CenterScreen, sender);
		}

		private void MenuItemFecharPrograma_Click(object sender, EventArgs e)
		{
			// Goes through the normal Close path, so any FormClosing and FormClosed handlers still
			// run.
			this.Close();
		}

		private void Form1_Resize(object sender, EventArgs e)
		{
			// Skipped while minimized, while bDesenhar is false, or when there is no original
			// image, because Bitmap(Image, Size) needs a non-null source. Scaling uses the outer
			// window Size, which includes the borders and title bar, whereas the constructor used
			// ClientSize.
			if (this.bDesenhar && this.imagemFundo != null && this.WindowState != FormWindowState.Minimized)
				this.BackgroundImage = new Bitmap(this.imagemFundo, this.Size);
		}
	}
}
