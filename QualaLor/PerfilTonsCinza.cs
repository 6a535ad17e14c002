/*
 * Window that opens an image, shows it and plots the values along one chosen row or column in a
 * chart. Opening an image sets the index to the middle row or column and clicks Calcular, which
 * checks the index, gets the curves from ObtemPerfis and rebuilds the chart series. Switching
 * between Linha and Coluna does the same. The picture box is sized to the image, so its Paint
 * handler can draw the chosen row or column in red at pixel coordinates. The window holds
 * cbmpEntrada and the picture box's copy of the image and releases both in Dispose.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace QualaLor
{
	/// <summary>
	/// Grey-level profile of an image along one row or one column, drawn as a curve of the grey
	/// level against the position. PerfilTonsCinzaRGB draws the R, G and B components instead.
	/// </summary>
	public class PerfilTonsCinza : CFormFerramenta
	{
		private readonly bool bComponentesRGB;
		private CBitmap cbmpEntrada;

		private Panel panelImagem;
		private PictureBox pictureBoxImagem;
		private GroupBox groupBoxPerfil;
		private RadioButton radioButtonLinha, radioButtonColuna;
		private Label labelIndice;
		private TextBox textBoxIndice;
		private Button buttonAbrir, buttonCalcular, buttonSalvarGrafico;
		private Chart chartPerfil;

		public PerfilTonsCinza(Icon icone) : this(icone, false) { }
		protected PerfilTonsCinza(Icon icone, bool bComponentesRGB)
		{
			this.bComponentesRGB = bComponentesRGB;
			InitializeComponent();
			Icon = icone;
			if (bComponentesRGB)
				Text = "Perfil dos Tons de Cinza das Componentes RGB";
			// Taken after the RGB title is set, so strPadrao holds the title this window actually
			// shows.
			strPadrao = Text;
		}

		/// <summary>
		/// Values along row (bLinha) or column indice: the grey level, or with bComponentesRGB the
		/// R, G and B components, one point (position, value) per pixel.
		/// </summary>
		public static CPointCollection[] ObtemPerfis(CBitmap cbmp, bool bLinha, int indice, bool bComponentesRGB)
		{
			int nCurvas = bComponentesRGB ? 3 : 1;
			CPointCollection[] vtColecoes = new CPointCollection[nCurvas];
			for (int k = 0; k < nCurvas; k++)
				vtColecoes[k] = new CPointCollection();
			int nPontos = bLinha ? cbmp.Width : cbmp.Height;
			for (int p = 0; p < nPontos; p++)
			{
				// A row profile walks the columns at the fixed line indice, and a column profile
				// walks the lines; with bLinha and indice 10, p = 3 reads pixel [col 3, lin 10].
				int col = bLinha ? p : indice, lin = bLinha ? indice : p;
				if (bComponentesRGB)
				{
					Color cor = cbmp[col, lin];
					vtColecoes[0].Add(new System.Windows.Point(p, cor.R));
					vtColecoes[1].Add(new System.Windows.Point(p, cor.G));
					vtColecoes[2].Add(new System.Windows.Point(p, cor.B));
				}
				else
					vtColecoes[0].Add(new System.Windows.Point(p, cbmp.ToByte(col, lin)));
			}
			return vtColecoes;
		}

		#region Eventos

		private void ButtonAbrir_Click(object sender, EventArgs e)
		{
			string strNome = CBitmap.ObtemNomeCompletoArquivoBMP_Open("Abrir a imagem para o perfil dos tons de cinza...");
			if (!CStringMistas.EStringNaoNulaENaoVazia(strNome))
				return;
			LiberaEAnula(cbmpEntrada);
			cbmpEntrada = new CBitmap(strNome);
			Image imagemAnterior = pictureBoxImagem.Image;
			// The picture box gets its own Bitmap copy, so it does not share the image held by
			// cbmpEntrada. The previous copy is disposed only after it has been replaced.
			pictureBoxImagem.Image = new Bitmap(cbmpEntrada.Bmp);
			pictureBoxImagem.Size = pictureBoxImagem.Image.Size;
			if (imagemAnterior != null)
				imagemAnterior.Dispose();
			// The index starts at the middle: a row profile of an image 480 pixels high gets index
			// 240.
			textBoxIndice.Text = ((radioButtonLinha.Checked ? cbmpEntrada.Height : cbmpEntrada.Width) / 2).ToString();
			// PerformClick does nothing on a disabled button, so the button is enabled first.
			buttonCalcular.Enabled = true;
			buttonCalcular.PerformClick();
		}

		private void ButtonCalcular_Click(object sender, EventArgs e)
		{
			try
			{
				bool bLinha = radioButtonLinha.Checked;
				int indice = CConverteMistas.ToInt(textBoxIndice.Text);
				int nMax = bLinha ? cbmpEntrada.Height : cbmpEntrada.Width;
				// Valid indices run from 0 to nMax - 1, for example 0 to 639 for a column profile
				// of an image 640 pixels wide, and the message shows those bounds.
				if (indice < 0 || indice >= nMax)
					throw new Exception(string.Format("O nº da {0} deve estar entre 0 e {1}!", bLinha ? "linha" : "coluna", nMax - 1));
				CPointCollection[] vtColecoes = ObtemPerfis(cbmpEntrada, bLinha, indice, bComponentesRGB);
				// Colours and names follow the order of the curves from ObtemPerfis: R, G, B, or a
				// single grey curve.
				Color[] vtCores = bComponentesRGB ? new Color[] { Color.Red, Color.Green, Color.Blue } : new Color[] { Color.Black };
				string[] strsNomes = bComponentesRGB ? new string[] { "R", "G", "B" } : new string[] { "Tom de Cinza" };
				chartPerfil.Series.Clear();
				for (int k = 0; k < vtColecoes.Length; k++)
				{
					Series serie = new Series(strsNomes[k]) { ChartType = SeriesChartType.Line, Color = vtCores[k], BorderWidth = 2 };
					for (int i = 0; i < vtColecoes[k].Count; i++)
						serie.Points.AddXY(vtColecoes[k][i].X, vtColecoes[k][i].Y);
					chartPerfil.Series.Add(serie);
				}
				chartPerfil.Titles.Clear();
				chartPerfil.Titles.Add(string.Format("Perfil {0}da {1} {2}", bComponentesRGB ? "RGB " : string.Empty, bLinha ? "Linha" : "Coluna", indice));
				chartPerfil.ChartAreas[0].AxisX.Title = string.Format("Nº da {0}", bLinha ? "Coluna" : "Linha");
				chartPerfil.ChartAreas[0].AxisY.Title = "Tom de Cinza";
				// A fixed 0 to 255 axis keeps profiles of different rows or images on the same
				// scale.
				chartPerfil.ChartAreas[0].AxisY.Minimum = 0;
				chartPerfil.ChartAreas[0].AxisY.Maximum = 255;
				buttonSalvarGrafico.Enabled = true;
				// Repaints the image so the red marker moves to the new index.
				pictureBoxImagem.Invalidate();
			}
			catch (Exception excp)
			{
				MessageBox.Show(excp.Message);
			}
		}

		private void ButtonSalvarGrafico_Click(object sender, EventArgs e)
		{
			string strNome = CBitmap.ObtemNomeCompletoArquivoBMP_Save(EnumImageFormat.png, "Salvar o gráfico do perfil como...");
			if (CStringMistas.EStringNaoNulaENaoVazia(strNome))
				chartPerfil.SaveImage(strNome, ChartImageFormat.Png);
		}

		private void RadioButton_CheckedChanged(object sender, EventArgs e)
		{
			// Switching options raises CheckedChanged on both buttons, but only the newly checked
			// one recomputes, so the profile is recalculated once.
			if ((sender as RadioButton).Checked && cbmpEntrada != null)
			{
				textBoxIndice.Text = ((radioButtonLinha.Checked ? cbmpEntrada.Height : cbmpEntrada.Width) / 2).ToString();
				buttonCalcular.PerformClick();
			}
		}

		/// <summary>
		/// Marks the row or column of the profile over the image.
		/// </summary>
		private void PictureBoxImagem_Paint(object sender, PaintEventArgs e)
		{
			if (cbmpEntrada == null || !int.TryParse(textBoxIndice.Text, out int indice))
				return;
			using (Pen caneta = new Pen(Color.Red))
			{
				if (radioButtonLinha.Checked)
					e.Graphics.DrawLine(caneta, 0, indice, cbmpEntrada.Width, indice);
				else
					e.Graphics.DrawLine(caneta, indice, 0, indice, cbmpEntrada.Height);
			}
		}

		#endregion

		#region Designer

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				LiberaEAnula(cbmpEntrada);
				if (pictureBoxImagem != null && pictureBoxImagem.Image != null)
					pictureBoxImagem.Image.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			panelImagem = CriaPainelImagem(new Size(400, 400), out pictureBoxImagem);
			pictureBoxImagem.Paint += new PaintEventHandler(PictureBoxImagem_Paint);
			chartPerfil = new Chart() { Location = new Point(422, 12), Size = new Size(500, 400) };
			chartPerfil.ChartAreas.Add(new ChartArea("Perfil"));
			chartPerfil.Legends.Add(new System.Windows.Forms.DataVisualization.Charting.Legend("Legenda"));
			groupBoxPerfil = new GroupBox() { Location = new Point(12, 420), Size = new Size(400, 50), Text = "Perfil ao Longo de", TabIndex = 0 };
			radioButtonLinha = new RadioButton() { Location = new Point(10, 20), Size = new Size(70, 22), Text = "Linha", Checked = true };
			radioButtonColuna = new RadioButton() { Location = new Point(85, 20), Size = new Size(75, 22), Text = "Coluna" };
			radioButtonLinha.CheckedChanged += new EventHandler(RadioButton_CheckedChanged);
			radioButtonColuna.CheckedChanged += new EventHandler(RadioButton_CheckedChanged);
			labelIndice = CriaRotulo(170, 20, 110, "Nº (com base 0):");
			textBoxIndice = new TextBox() { Location = new Point(290, 20), Size = new Size(60, 20), Text = "0", TextAlign = HorizontalAlignment.Center };
			groupBoxPerfil.Controls.AddRange(new Control[] { radioButtonLinha, radioButtonColuna, labelIndice, textBoxIndice });
			buttonAbrir = new Button() { Location = new Point(422, 430), Size = new Size(160, 32), Text = "&Abrir Imagem...", TabIndex = 1 };
			buttonAbrir.Click += new EventHandler(ButtonAbrir_Click);
			buttonCalcular = new Button() { Location = new Point(592, 430), Size = new Size(160, 32), Text = "&Calcular", TabIndex = 2, Enabled = false };
			buttonCalcular.Click += new EventHandler(ButtonCalcular_Click);
			buttonSalvarGrafico = new Button() { Location = new Point(762, 430), Size = new Size(160, 32), Text = "&Salvar Gráfico...", TabIndex = 3, Enabled = false };
			buttonSalvarGrafico.Click += new EventHandler(ButtonSalvarGrafico_Click);
			MontaJanela("Perfil dos Tons de Cinza", new Size(934, 482), buttonCalcular, true,
				panelImagem, chartPerfil, groupBoxPerfil, buttonAbrir, buttonCalcular, buttonSalvarGrafico);
		}

		#endregion
	}
}
