/*
 * Opens a colour image or, in the stack version, an RGB volume whose chosen slice becomes the
 * sample, lets the user drag rectangles over it, then segments and saves the result. The mouse
 * handlers share bArrastando, ptiInicioArraste and retArraste to build the rectangle being
 * dragged, clamped to the sample. A finished non-empty rectangle goes into listaROIs, which Paint
 * draws in dashed yellow. The segment button is enabled once a ROI exists, and it is disabled
 * again when the ROIs are cleared or a new image is opened. Segmenta makes one bitmap per ROI from
 * its mean colour and merges them, and the stack version runs it on every slice with the same
 * sample and ROIs.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace QualaLor
{
	/// <summary>
	/// Colour segmentation from regions of interest (ROIs) dragged with the mouse over the image:
	/// the mean colour of the ROI sets a sphere (radius in RGB) or a box (k standard deviations
	/// per channel) and the pixels outside it get the background grey (CPID.SegmentacaoVOIEsfera
	/// and SegmentacaoVOICaixa). With EsferaDistanciaEuclidianaGonzalezNROIs every ROI drawn adds a
	/// sphere and a pixel is kept when it lies inside any of them. Built with the slice legend, the
	/// window works on an RGB stack: the ROIs are drawn on the chosen slice and every slice is
	/// segmented.
	/// </summary>
	public class RoiSegmentationForm : CFormFerramenta
	{
		private readonly EnumSegmentacaoImagensColoridas enumTipoSegmentacaoColorida;
		private readonly bool bPilhaRGB;
		/// <summary>
		/// Rectangles clamped to the sample by MouseMove; it holds at most one unless the type is
		/// the NROIs variant, and it is emptied whenever a new sample is opened.
		/// </summary>
		private readonly List<Rectangle> listaROIs = new List<Rectangle>();
		/// <summary>
		/// Sample on which the ROIs are drawn and from which CortaArea takes their colours; it is
		/// null until an image is opened, which MouseDown checks before starting a drag.
		/// </summary>
		private CBitmap cbmpAmostra;
		private CFantomaRGB fanrgbEntrada;
		private Point ptiInicioArraste;
		private Rectangle retArraste;
		/// <summary>
		/// True from a left press on a loaded sample until the next release; MouseMove and Paint
		/// only track the drag while it is set.
		/// </summary>
		private bool bArrastando;

		private Panel panelImagem;
		private PictureBox pictureBoxImagem;
		private GroupBox groupBoxParametros;
		private Label labelParametro, labelIdFundo, labelFatia;
		private TextBox textBoxParametro, textBoxIdFundo, textBoxFatia;
		private Button buttonAbrir, buttonLimparROIs, buttonSegmentar;

		#region Construtores

		public RoiSegmentationForm(Icon icone, EnumSegmentacaoImagensColoridas enumTipoSegmentacaoColorida)
		{
			this.enumTipoSegmentacaoColorida = enumTipoSegmentacaoColorida;
			InitializeComponent();
			Icon = icone;
			// The shared parameter box defaults to "1" standard deviation for the box types; the
			// sphere types relabel it as a radius with default 50.
			if (EEsfera(enumTipoSegmentacaoColorida))
			{
				labelParametro.Text = "Raio da esfera (RGB):";
				textBoxParametro.Text = "50";
			}
			Text = strPadrao = string.Format("Segmentação de Cores por ROI ({0})", enumTipoSegmentacaoColorida);
		}
		/// <summary>
		/// Stack version: STRColunas is the title, STRLinhas the label of the slice whose ROIs are
		/// drawn and STRFatias its initial value; X, Y and Z are the widths of the window, of the
		/// slice text box and of its label.
		/// </summary>
		public RoiSegmentationForm(Icon icone, EnumSegmentacaoImagensColoridas enumTipoSegmentacaoColorida,
			System.Windows.Media.Media3D.Point3D ptr3dLargurasJanelaTextBoxLabel, AxisLabels3D szs3_FclfLegLabelValor)
			: this(icone, enumTipoSegmentacaoColorida)
		{
			bPilhaRGB = true;
			if (CStringMistas.EStringNaoNulaENaoVazia(szs3_FclfLegLabelValor.STRColunas))
				Text = strPadrao = szs3_FclfLegLabelValor.STRColunas;
			labelFatia.Text = szs3_FclfLegLabelValor.STRLinhas;
			textBoxFatia.Text = szs3_FclfLegLabelValor.STRFatias;
			// Math.Max lets the given widths enlarge the designer sizes but never shrink them.
			labelFatia.Width = Math.Max(labelFatia.Width, (int)ptr3dLargurasJanelaTextBoxLabel.Z);
			textBoxFatia.Width = Math.Max(textBoxFatia.Width, (int)ptr3dLargurasJanelaTextBoxLabel.Y);
			textBoxFatia.Left = labelFatia.Right + 10;
			groupBoxParametros.Width = Math.Max(groupBoxParametros.Width, textBoxFatia.Right + 10);
			Width = Math.Max(Width, (int)ptr3dLargurasJanelaTextBoxLabel.X);
			labelFatia.Visible = textBoxFatia.Visible = true;
			buttonAbrir.Text = "&Abrir Pilha RGB...";
		}

		#endregion

		/// <summary>
		/// Any other type is treated by Segmenta as a box.
		/// </summary>
		private static bool EEsfera(EnumSegmentacaoImagensColoridas enumTipo) => enumTipo == EnumSegmentacaoImagensColoridas.EsferaDistanciaEuclidianaGonzalez ||
								enumTipo == EnumSegmentacaoImagensColoridas.EsferaDistanciaEuclidianaAforgeNET ||
								enumTipo == EnumSegmentacaoImagensColoridas.EsferaDistanciaEuclidianaGonzalezNROIs;

		/// <summary>
		/// Segments one image with the ROIs (all drawn on the sample image): one sphere or box per
		/// ROI, a pixel being kept when any of them keeps it.
		/// </summary>
		public static Bitmap Segmenta(Bitmap bmpEntrada, CBitmap cbmpAmostra, IList<Rectangle> listaROIs, double parametro, byte idFundo,
			EnumSegmentacaoImagensColoridas enumTipo)
		{
			bool bEsfera = EEsfera(enumTipo);
			// Each CPID call handles a single sphere, so the NROIs variant passes the plain
			// Gonzalez type per ROI and the union is built here.
			EnumSegmentacaoImagensColoridas enumTipoUmaROI = enumTipo == EnumSegmentacaoImagensColoridas.EsferaDistanciaEuclidianaGonzalezNROIs
				? EnumSegmentacaoImagensColoridas.EsferaDistanciaEuclidianaGonzalez : enumTipo;
			// With an empty list the loop does not run and null is returned; the segment button
			// stays disabled until a ROI exists.
			Bitmap bmpSaida = null;
			foreach (Rectangle ret in listaROIs)
			{
				CBitmap cbmpROI = cbmpAmostra.CortaArea(ret);
				Color corMedia = cbmpROI.CorMedia();
				Bitmap bmpROI;
				if (bEsfera)
					bmpROI = CPID.SegmentacaoVOIEsfera(bmpEntrada, corMedia, parametro, idFundo, enumTipoUmaROI);
				else
				{
					System.Windows.Media.Media3D.Point3D ptr3dDesvios = cbmpROI.DesviosPadroesMedidasRGB();
					// Each deviation is scaled by the parameter: for example, 2 with deviations
					// (10, 5, 8) gives (20, 10, 16).
					ptr3dDesvios = new System.Windows.Media.Media3D.Point3D(parametro * ptr3dDesvios.X, parametro * ptr3dDesvios.Y, parametro * ptr3dDesvios.Z);
					bmpROI = CPID.SegmentacaoVOICaixa(bmpEntrada, corMedia, ptr3dDesvios, idFundo, enumTipoUmaROI);
				}
				LiberaEAnula(cbmpROI);
				// The first ROI's bitmap becomes the output and later ones are merged into it.
				if (bmpSaida == null)
					bmpSaida = bmpROI;
				else
				{
					// A pixel kept by this ROI (its colour is the original one) is kept in the output.
					for (int i = 0; i < bmpSaida.Height; i++)
						for (int j = 0; j < bmpSaida.Width; j++)
						{
							Color corROI = bmpROI.GetPixel(j, i);
							// A pixel equal to the input pixel is one this ROI kept, so the output
							// keeps the union of all ROIs.
							if (corROI.ToArgb() == bmpEntrada.GetPixel(j, i).ToArgb())
								bmpSaida.SetPixel(j, i, corROI);
						}
					bmpROI.Dispose();
				}
			}
			return bmpSaida;
		}

		#region Eventos

		private void ButtonAbrir_Click(object sender, EventArgs e)
		{
			try
			{
				// The old sample is released first, so cancelling the dialog leaves no sample and
				// drags are ignored.
				LiberaEAnula(cbmpAmostra);
				cbmpAmostra = null;
				if (bPilhaRGB)
				{
					string strNome = CFantomaRGB.ObtemNomeCompletoArquivoRGB_Open("Abrir a pilha RGB para a segmentação...");
					if (!CStringMistas.EStringNaoNulaENaoVazia(strNome))
						return;
					LiberaEAnula(fanrgbEntrada);
					fanrgbEntrada = new CFantomaRGB(strNome);
					int fatia = CConverteMistas.ToInt(textBoxFatia.Text);
					// The slice is checked only after the volume is loaded, because its count is
					// needed; the exception is shown by the catch below.
					if (fatia < 0 || fatia >= fanrgbEntrada.Fatias)
						throw new Exception(string.Format("A fatia deve estar entre 0 e {0}!", fanrgbEntrada.Fatias - 1));
					cbmpAmostra = CBitmap.ToCBitmap(fatia, fanrgbEntrada);
				}
				else
				{
					string strNome = CBitmap.ObtemNomeCompletoArquivoBMP_Open("Abrir a imagem colorida para a segmentação...");
					if (!CStringMistas.EStringNaoNulaENaoVazia(strNome))
						return;
					cbmpAmostra = new CBitmap(strNome);
				}
				Image imagemAnterior = pictureBoxImagem.Image;
				// The picture box gets its own copy, so disposing it or the sample does not affect
				// the other.
				pictureBoxImagem.Image = new Bitmap(cbmpAmostra.Bmp);
				pictureBoxImagem.Size = pictureBoxImagem.Image.Size;
				// The old image is disposed only after the new one is assigned, so the box never
				// shows a disposed bitmap.
				if (imagemAnterior != null)
					imagemAnterior.Dispose();
				listaROIs.Clear();
				buttonSegmentar.Enabled = false;
				pictureBoxImagem.Invalidate();
			}
			catch (Exception excp)
			{
				MessageBox.Show(excp.Message);
			}
		}

		private void ButtonLimparROIs_Click(object sender, EventArgs e)
		{
			listaROIs.Clear();
			buttonSegmentar.Enabled = false;
			pictureBoxImagem.Invalidate();
		}

		private void ButtonSegmentar_Click(object sender, EventArgs e)
		{
			try
			{
				double parametro = CConverteMistas.ToDouble(textBoxParametro.Text);
				byte idFundo = CConverteMistas.ToByte(textBoxIdFundo.Text);
				AtualizaJanelaEFixaCursorEspera("Segmentando...");
				if (bPilhaRGB)
				{
					// Every slice is segmented with the colours of the ROIs drawn on the sample
					// slice.
					CFantomaRGB fanrgbSaida = new CFantomaRGB(fanrgbEntrada.Size);
					for (int k = 0; k < fanrgbEntrada.Fatias; k++)
					{
						CBitmap cbmpFatia = CBitmap.ToCBitmap(k, fanrgbEntrada);
						using (Bitmap bmpFatia = Segmenta(cbmpFatia.Bmp, cbmpAmostra, listaROIs, parametro, idFundo, enumTipoSegmentacaoColorida))
							for (int i = 0; i < fanrgbSaida.Linhas; i++)
								for (int j = 0; j < fanrgbSaida.Colunas; j++)
									fanrgbSaida[k, i, j] = new RgbColor(bmpFatia.GetPixel(j, i));
						LiberaEAnula(cbmpFatia);
					}
					RestabeleceLegendaCursorPadroes(strPadrao);
					fanrgbSaida.SalvaImagemRGB();
				}
				else
				{
					Bitmap bmpSaida = Segmenta(cbmpAmostra.Bmp, cbmpAmostra, listaROIs, parametro, idFundo, enumTipoSegmentacaoColorida);
					RestabeleceLegendaCursorPadroes(strPadrao);
					CIO.SalvaVisualizaImagem(Icon, bmpSaida, EnumVisualBMP.TrueColor);
				}
			}
			catch (Exception excp)
			{
				// The title and cursor are restored on failure too, not only after success.
				RestabeleceLegendaCursorPadroes(strPadrao);
				MessageBox.Show(excp.Message);
			}
		}

		private void PictureBoxImagem_MouseDown(object sender, MouseEventArgs e)
		{
			if (cbmpAmostra == null || e.Button != MouseButtons.Left)
				return;
			bArrastando = true;
			ptiInicioArraste = e.Location;
			retArraste = Rectangle.Empty;
		}

		private void PictureBoxImagem_MouseMove(object sender, MouseEventArgs e)
		{
			if (!bArrastando)
				return;
			// Example: a start at (100, 50) and the mouse at (−20, 80) on a 200-wide sample give
			// x0 = 0, x1 = 100, y0 = 50 and y1 = 80, so the rectangle is (0, 50, 100, 30).
			int x0 = Math.Max(0, Math.Min(ptiInicioArraste.X, e.X)), y0 = Math.Max(0, Math.Min(ptiInicioArraste.Y, e.Y));
			int x1 = Math.Min(cbmpAmostra.Width - 1, Math.Max(ptiInicioArraste.X, e.X)), y1 = Math.Min(cbmpAmostra.Height - 1, Math.Max(ptiInicioArraste.Y, e.Y));
			retArraste = new Rectangle(x0, y0, Math.Max(0, x1 - x0), Math.Max(0, y1 - y0));
			pictureBoxImagem.Invalidate();
		}

		private void PictureBoxImagem_MouseUp(object sender, MouseEventArgs e)
		{
			if (!bArrastando)
				return;
			bArrastando = false;
			// A click without a drag leaves an empty rectangle, which is discarded.
			if (retArraste.Width > 0 && retArraste.Height > 0)
			{
				// Only the NROIs variant keeps several ROIs; the others keep the last one drawn.
				if (enumTipoSegmentacaoColorida != EnumSegmentacaoImagensColoridas.EsferaDistanciaEuclidianaGonzalezNROIs)
					listaROIs.Clear();
				listaROIs.Add(retArraste);
				buttonSegmentar.Enabled = true;
			}
			retArraste = Rectangle.Empty;
			pictureBoxImagem.Invalidate();
		}

		private void PictureBoxImagem_Paint(object sender, PaintEventArgs e)
		{
			using (Pen caneta = new Pen(Color.Yellow) { DashStyle = System.Drawing.Drawing2D.DashStyle.Dash })
			{
				foreach (Rectangle ret in listaROIs)
					e.Graphics.DrawRectangle(caneta, ret);
				if (bArrastando && retArraste.Width > 0)
					e.Graphics.DrawRectangle(caneta, retArraste);
			}
		}

		#endregion

		#region Designer

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Releases the sample, the volume and the displayed copy that this window owns.
				LiberaEAnula(cbmpAmostra);
				LiberaEAnula(fanrgbEntrada);
				if (pictureBoxImagem != null && pictureBoxImagem.Image != null)
					pictureBoxImagem.Image.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			panelImagem = CriaPainelImagem(new Size(560, 420), out pictureBoxImagem);
			pictureBoxImagem.MouseDown += new MouseEventHandler(PictureBoxImagem_MouseDown);
			pictureBoxImagem.MouseMove += new MouseEventHandler(PictureBoxImagem_MouseMove);
			pictureBoxImagem.MouseUp += new MouseEventHandler(PictureBoxImagem_MouseUp);
			pictureBoxImagem.Paint += new PaintEventHandler(PictureBoxImagem_Paint);
			groupBoxParametros = new GroupBox() { Location = new Point(12, 440), Size = new Size(560, 105), Text = "Parâmetros (arraste o mouse sobre a imagem para marcar a ROI)", TabIndex = 0 };
			labelParametro = CriaRotulo(10, 20, 230, "Nº de desvios padrões (caixa):");
			textBoxParametro = CriaCaixaTexto(250, 20, 70, 0, "1");
			labelIdFundo = CriaRotulo(10, 46, 230, "Tom de cinza do fundo:");
			textBoxIdFundo = CriaCaixaTexto(250, 46, 70, 1, "0");
			labelFatia = new Label() { Location = new Point(10, 72), Size = new Size(230, 20), Text = "Fatia:", TextAlign = ContentAlignment.MiddleRight, Visible = false };
			textBoxFatia = new TextBox() { Location = new Point(250, 72), Size = new Size(70, 20), TabIndex = 2, Text = "0", TextAlign = HorizontalAlignment.Center, Visible = false };
			groupBoxParametros.Controls.AddRange(new Control[] { labelParametro, textBoxParametro, labelIdFundo, textBoxIdFundo, labelFatia, textBoxFatia });
			buttonAbrir = new Button() { Location = new Point(12, 553), Size = new Size(180, 32), Text = "&Abrir Imagem...", TabIndex = 1 };
			buttonAbrir.Click += new EventHandler(ButtonAbrir_Click);
			buttonLimparROIs = new Button() { Location = new Point(202, 553), Size = new Size(180, 32), Text = "&Limpar ROIs", TabIndex = 2 };
			buttonLimparROIs.Click += new EventHandler(ButtonLimparROIs_Click);
			buttonSegmentar = new Button() { Location = new Point(392, 553), Size = new Size(180, 32), Text = "&Segmentar e Salvar...", TabIndex = 3, Enabled = false };
			buttonSegmentar.Click += new EventHandler(ButtonSegmentar_Click);
			MontaJanela("Segmentação de Cores por ROI", new Size(584, 597), null, true,
				panelImagem, groupBoxParametros, buttonAbrir, buttonLimparROIs, buttonSegmentar);
		}

		#endregion
	}
}
