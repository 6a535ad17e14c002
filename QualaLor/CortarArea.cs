/*
 * Opens a set of images, shows the first one, and cuts the same rectangle out of every opened
 * image through CortaAreaSalva. The four text boxes are the only store of the rectangle: mouse
 * dragging just writes into them. Each text change repaints the picture box, and its Paint handler
 * draws the parsed rectangle as a red dashed outline. Dragging works only when the form is built
 * with bUsarMouse true, which also makes the boxes read-only. Cutting stays disabled until images
 * are opened.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace QualaLor
{
	/// <summary>
	/// Cuts the same rectangle out of one or more images (CForm.CortaAreaSalva). The rectangle is
	/// typed (X, Y, largura, altura) or, with bUsarMouse, dragged over the first image.
	/// </summary>
	public class CortarArea : CFormFerramenta
	{
		/// <summary>
		/// False with the one-argument constructor, so the mouse handlers then return at once.
		/// </summary>
		private bool bUsarMouse;
		/// <summary>
		/// Set only by ButtonAbrir_Click, which is also what enables the cut button, so it is
		/// filled before any cut.
		/// </summary>
		private string[] strsNomesCompletosArquivosEntradaBMP;
		/// <summary>
		/// Press point in picture-box coordinates; bArrastando is true from a left press until
		/// release.
		/// </summary>
		private Point ptiInicioArraste;
		private bool bArrastando;

		private Panel panelImagem;
		private PictureBox pictureBoxImagem;
		private GroupBox groupBoxRetangulo;
		private Label labelLocalizacao, labelDimensoes;
		private TextBox textBoxX, textBoxY, textBoxLargura, textBoxAltura;
		private Button buttonAbrir, buttonCortar;

		#region Construtores

		public CortarArea(Icon icone)
		{
			InitializeComponent();
			Icon = icone;
			strPadrao = Text;
		}
		/// <summary>
		/// Runs the other constructor first so the text boxes exist; strPadrao also gets the drag
		/// hint, so restoring the caption after a cut keeps it.
		/// </summary>
		public CortarArea(bool bUsarMouse, Icon icone) : this(icone)
		{
			this.bUsarMouse = bUsarMouse;
			if (bUsarMouse)
			{
				Text = strPadrao = "Cortar Área das Imagens (arraste o mouse sobre a imagem)";
				textBoxX.ReadOnly = textBoxY.ReadOnly = textBoxLargura.ReadOnly = textBoxAltura.ReadOnly = true;
			}
		}

		#endregion

		/// <summary>
		/// The rectangle in the text boxes.
		/// </summary>
		private Rectangle RetanguloCorte => new Rectangle(CConverteMistas.ToInt(textBoxX.Text), CConverteMistas.ToInt(textBoxY.Text),
														  CConverteMistas.ToInt(textBoxLargura.Text), CConverteMistas.ToInt(textBoxAltura.Text));

		#region Eventos

		private void ButtonAbrir_Click(object sender, EventArgs e)
		{
			// If the user cancels or selects nothing, the previous images and rectangle stay as
			// they were.
			string[] strsNomes = CBitmap.ObtemNomesCompletosArquivosBMP_Open("Abrir as imagens para o corte...");
			if (strsNomes == null || strsNomes.Length == 0)
				return;
			strsNomesCompletosArquivosEntradaBMP = strsNomes;
			// The old image is saved here so it can be handed to LiberaEAnula only after the new
			// copy replaces it in the picture box.
			Bitmap bmpAnterior = pictureBoxImagem.Image as Bitmap;
			CBitmap cbmp = new CBitmap(strsNomes[0]);
			// Shows a separate Bitmap copy of cbmp's image, so cbmp itself can be released right
			// after.
			pictureBoxImagem.Image = new Bitmap(cbmp.Bmp);
			pictureBoxImagem.Size = pictureBoxImagem.Image.Size;
			LiberaEAnula(new System.Collections.Generic.List<object>() { cbmp, bmpAnterior });
			// Resets the rectangle to the whole first image; each text change repaints the
			// outline.
			textBoxX.Text = textBoxY.Text = "0";
			textBoxLargura.Text = pictureBoxImagem.Image.Width.ToString();
			textBoxAltura.Text = pictureBoxImagem.Image.Height.ToString();
			buttonCortar.Enabled = true;
			pictureBoxImagem.Invalidate();
		}

		private void ButtonCortar_Click(object sender, EventArgs e)
		{
			try
			{
				Rectangle ret = RetanguloCorte;
				// Only width and height are checked; X and Y reach CortaAreaSalva as typed.
				if (ret.Width <= 0 || ret.Height <= 0)
					throw new Exception("A largura e a altura devem ser maiores que zero!");
				AtualizaJanelaEFixaCursorEspera("Cortando as imagens...");
				CortaAreaSalva(ret, strsNomesCompletosArquivosEntradaBMP);
				RestabeleceLegendaCursorPadroes(strPadrao);
				FechaJanelaSecundariaWF(string.Format("{0} imagem(ns) cortada(s) e salva(s) na pasta da primeira imagem.\nDeseja fechar a janela?",
													  strsNomesCompletosArquivosEntradaBMP.Length));
			}
			catch (Exception excp)
			{
				RestabeleceLegendaCursorPadroes(strPadrao);
				MessageBox.Show(excp.Message);
			}
		}

		private void PictureBoxImagem_MouseDown(object sender, MouseEventArgs e)
		{
			// Ignored when mouse mode is off, no image is loaded, or the button is not the left
			// one.
			if (!bUsarMouse || pictureBoxImagem.Image == null || e.Button != MouseButtons.Left)
				return;
			bArrastando = true;
			ptiInicioArraste = e.Location;
			// At the press the rectangle has zero size at the press point.
			AtualizaRetangulo(e.Location);
		}

		private void PictureBoxImagem_MouseMove(object sender, MouseEventArgs e)
		{
			if (bArrastando)
				AtualizaRetangulo(e.Location);
		}

		private void PictureBoxImagem_MouseUp(object sender, MouseEventArgs e)
		{
			if (bArrastando)
			{
				AtualizaRetangulo(e.Location);
				bArrastando = false;
			}
		}

		private void PictureBoxImagem_Paint(object sender, PaintEventArgs e)
		{
			if (pictureBoxImagem.Image == null)
				return;
			Rectangle ret;
			// If the rectangle cannot be built from the text boxes, nothing is drawn and painting
			// continues.
			try { ret = RetanguloCorte; }
			catch (Exception) { return; }
			using (Pen caneta = new Pen(Color.Red) { DashStyle = System.Drawing.Drawing2D.DashStyle.Dash })
				e.Graphics.DrawRectangle(caneta, ret);
		}

		private void TextBoxRetangulo_TextChanged(object sender, EventArgs e)
		{
			pictureBoxImagem.Invalidate();
		}

		#endregion

		/// <summary>
		/// The dragged rectangle, from the press point to ptiAtual, clipped to the image.
		/// </summary>
		private void AtualizaRetangulo(Point ptiAtual)
		{
			// Works for a drag in any direction and clips to the image. For example, press (50,40)
			// and current (20,90) on a 100x80 image give X 20, Y 40, width 30, height 40.
			int x0 = Math.Max(0, Math.Min(ptiInicioArraste.X, ptiAtual.X));
			int y0 = Math.Max(0, Math.Min(ptiInicioArraste.Y, ptiAtual.Y));
			int x1 = Math.Min(pictureBoxImagem.Image.Width, Math.Max(ptiInicioArraste.X, ptiAtual.X));
			int y1 = Math.Min(pictureBoxImagem.Image.Height, Math.Max(ptiInicioArraste.Y, ptiAtual.Y));
			textBoxX.Text = x0.ToString();
			textBoxY.Text = y0.ToString();
			// The Max guard keeps the size at 0 when both points lie beyond the right or bottom
			// edge, e.g. x0 120 and clipped x1 100.
			textBoxLargura.Text = Math.Max(0, x1 - x0).ToString();
			textBoxAltura.Text = Math.Max(0, y1 - y0).ToString();
		}

		#region Designer

		protected override void Dispose(bool disposing)
		{
			// Disposes the displayed copy made in ButtonAbrir_Click.
			if (disposing && pictureBoxImagem != null && pictureBoxImagem.Image != null)
				pictureBoxImagem.Image.Dispose();
			base.Dispose(disposing);
		}

		/// <summary>
		/// Each rectangle box is 55 pixels wide, starts at "0", and repaints the outline when its
		/// text changes.
		/// </summary>
		private TextBox CriaTextBox(int x, int y, int tabIndex)
		{
			TextBox textBox = CriaCaixaTexto(x, y, 55, tabIndex, "0");
			textBox.TextChanged += new EventHandler(TextBoxRetangulo_TextChanged);
			return textBox;
		}

		/// <summary>
		/// The mouse handlers are always attached but check bUsarMouse themselves; the cut button
		/// starts disabled.
		/// </summary>
		private void InitializeComponent()
		{
			panelImagem = CriaPainelImagem(new Size(520, 400), out pictureBoxImagem);
			pictureBoxImagem.MouseDown += new MouseEventHandler(PictureBoxImagem_MouseDown);
			pictureBoxImagem.MouseMove += new MouseEventHandler(PictureBoxImagem_MouseMove);
			pictureBoxImagem.MouseUp += new MouseEventHandler(PictureBoxImagem_MouseUp);
			pictureBoxImagem.Paint += new PaintEventHandler(PictureBoxImagem_Paint);
			groupBoxRetangulo = new GroupBox() { Location = new Point(12, 420), Size = new Size(330, 80), Text = "Retângulo de Corte (pixels)", TabIndex = 0 };
			labelLocalizacao = CriaRotulo(10, 20, 120, "Localização (X, Y):");
			labelDimensoes = CriaRotulo(10, 48, 120, "Largura, Altura:");
			textBoxX = CriaTextBox(140, 20, 0);
			textBoxY = CriaTextBox(205, 20, 1);
			textBoxLargura = CriaTextBox(140, 48, 2);
			textBoxAltura = CriaTextBox(205, 48, 3);
			groupBoxRetangulo.Controls.AddRange(new Control[] { labelLocalizacao, labelDimensoes, textBoxX, textBoxY, textBoxLargura, textBoxAltura });
			buttonAbrir = new Button() { Location = new Point(352, 428), Size = new Size(180, 30), Text = "&Abrir Imagens...", TabIndex = 1 };
			buttonAbrir.Click += new EventHandler(ButtonAbrir_Click);
			buttonCortar = new Button() { Location = new Point(352, 466), Size = new Size(180, 30), Text = "&Cortar e Salvar", TabIndex = 2, Enabled = false };
			buttonCortar.Click += new EventHandler(ButtonCortar_Click);
			MontaJanela("Cortar Área das Imagens", new Size(544, 512), null, true, panelImagem, groupBoxRetangulo, buttonAbrir, buttonCortar);
		}

		#endregion
	}
}
