/*
 * Opens a colour image, splits it into the component images of the model chosen with the radio
 * buttons (or builds its HSI complement), saves each one and previews it.
 * ButtonAbrirTransformar_Click asks for the input and output names, builds the CBitmap and gets
 * the images and suffixes from Transforma, then saves and shows each result. Previews are Bitmap
 * copies held by the panel, and LimpaImagens disposes them before each new run and on Dispose.
 * strPadrao holds the caption restored after each run or failure.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace QualaLor
{
	/// <summary>
	/// Colour-model transformations of an RGB image: its R, G, B component images, its H, S, I
	/// components, its C, M, Y, K components, or its complement in HSI
	/// (CBitmap.CriaImagensComponentesRGB, CriaImagensComponentesHSI, CriaImagensComponentesCMYK,
	/// CriaImagemComplementarHSI). The results are shown and saved after the chosen base name with
	/// the suffix of each component.
	/// </summary>
	public class TransformacoesRGB : CFormFerramenta
	{
		private GroupBox groupBoxTransformacao;
		private RadioButton radioButtonRGB, radioButtonHSI, radioButtonCMYK, radioButtonComplementoHSI;
		private FlowLayoutPanel flowLayoutPanelImagens;
		private Button buttonAbrirTransformar;

		public TransformacoesRGB(Icon icone)
		{
			InitializeComponent();
			Icon = icone;
			// Read after InitializeComponent so it holds the caption set there.
			strPadrao = Text;
		}

		/// <summary>
		/// The transformed images and the suffix of each one.
		/// </summary>
		private CBitmap[] Transforma(CBitmap cbmpEntrada, out string[] strsSufixos)
		{
			// When none of the first three options is checked, the complement branch runs. The
			// caller indexes suffixes by image position, so each suffix array must have as many
			// entries as its branch returns images.
			if (radioButtonRGB.Checked)
			{
				strsSufixos = new string[] { "_R", "_G", "_B" };
				return cbmpEntrada.CriaImagensComponentesRGB();
			}
			if (radioButtonHSI.Checked)
			{
				strsSufixos = new string[] { "_H", "_S", "_I" };
				return cbmpEntrada.CriaImagensComponentesHSI();
			}
			if (radioButtonCMYK.Checked)
			{
				strsSufixos = new string[] { "_C", "_M", "_Y", "_K" };
				return CBitmap.CriaImagensComponentesCMYK(cbmpEntrada);
			}
			strsSufixos = new string[] { "_ComplementoHSI" };
			return new CBitmap[] { cbmpEntrada.CriaImagemComplementarHSI() };
		}

		private void ButtonAbrirTransformar_Click(object sender, EventArgs e)
		{
			try
			{
				string strNomeEntrada = CBitmap.ObtemNomeCompletoArquivoBMP_Open("Abrir a imagem colorida...");
				// Cancelling either dialog ends the handler before any image is read.
				if (!CStringMistas.EStringNaoNulaENaoVazia(strNomeEntrada))
					return;
				string strNomeSaida = CBitmap.ObtemNomeCompletoArquivoBMP_Save(EnumImageFormat.png, "Salvar as imagens transformadas como (nome base)...");
				if (!CStringMistas.EStringNaoNulaENaoVazia(strNomeSaida))
					return;
				CBitmap cbmpEntrada = AtualizaJanelaFixaCursorEsperaECriaCBMP(strNomeEntrada, "Transformando a imagem...");
				CBitmap[] vtCbmpSaida = Transforma(cbmpEntrada, out string[] strsSufixos);
				// Output name "pasta\saida.png" gives base "pasta\saida" and extension ".png", so
				// with RGB chosen the R image is saved as "pasta\saida_R.png".
				string strBase = Path.Combine(Path.GetDirectoryName(strNomeSaida), Path.GetFileNameWithoutExtension(strNomeSaida));
				string strExtensao = Path.GetExtension(strNomeSaida);
				// Earlier previews are cleared only after the new transformation succeeds.
				LimpaImagens();
				for (int i = 0; i < vtCbmpSaida.Length; i++)
				{
					vtCbmpSaida[i].Save(strBase + strsSufixos[i] + strExtensao);
					// The preview gets its own Bitmap copy, so it does not use the CBitmap passed
					// below for release.
					PictureBox pictureBox = new PictureBox() { Size = new Size(200, 200), SizeMode = PictureBoxSizeMode.Zoom, Image = new Bitmap(vtCbmpSaida[i].Bmp) };
					flowLayoutPanelImagens.Controls.Add(pictureBox);
				}
				List<object> listaLiberada = new List<object>(vtCbmpSaida) { cbmpEntrada };
				LiberaRestabelecePadrao(strPadrao, listaLiberada);
			}
			catch (Exception excp)
			{
				// Files saved before the failure stay on disk.
				RestabeleceLegendaCursorPadroes(strPadrao);
				MessageBox.Show(excp.Message);
			}
		}

		private void LimpaImagens()
		{
			foreach (Control control in flowLayoutPanelImagens.Controls)
				if (control is PictureBox pictureBox && pictureBox.Image != null)
					pictureBox.Image.Dispose();
			flowLayoutPanelImagens.Controls.Clear();
		}

		#region Designer

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// The null check covers a panel that was never created.
				if (flowLayoutPanelImagens != null)
					LimpaImagens();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			groupBoxTransformacao = new GroupBox() { Location = new Point(12, 12), Size = new Size(200, 125), Text = "Transformação", TabIndex = 0 };
			radioButtonRGB = new RadioButton() { Location = new Point(10, 20), Size = new Size(180, 22), Text = "Componentes R, G, B", Checked = true };
			radioButtonHSI = new RadioButton() { Location = new Point(10, 45), Size = new Size(180, 22), Text = "Componentes H, S, I" };
			radioButtonCMYK = new RadioButton() { Location = new Point(10, 70), Size = new Size(180, 22), Text = "Componentes C, M, Y, K" };
			radioButtonComplementoHSI = new RadioButton() { Location = new Point(10, 95), Size = new Size(180, 22), Text = "Complemento (HSI)" };
			groupBoxTransformacao.Controls.AddRange(new Control[] { radioButtonRGB, radioButtonHSI, radioButtonCMYK, radioButtonComplementoHSI });
			buttonAbrirTransformar = new Button() { Location = new Point(12, 147), Size = new Size(200, 32), Text = "Abrir, &Transformar e Salvar...", TabIndex = 1 };
			buttonAbrirTransformar.Click += new EventHandler(ButtonAbrirTransformar_Click);
			flowLayoutPanelImagens = new FlowLayoutPanel() { Location = new Point(222, 12), Size = new Size(630, 420), AutoScroll = true, BorderStyle = BorderStyle.Fixed3D };
			MontaJanela("Transformações de Imagens RGB", new Size(864, 444), buttonAbrirTransformar, true,
				groupBoxTransformacao, buttonAbrirTransformar, flowLayoutPanelImagens);
		}

		#endregion
	}
}
