/*
 * Loads an image and previews it as an icon of the size picked from vtiTamanhos, then writes that
 * icon to an .ico file. The preview is rebuilt whenever the image or the size changes. Both the
 * preview and the saved file come from CBitmap.ToIconWF with the same TamanhoIcone.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace QualaLor
{
	/// <summary>
	/// Turns an image into an icon of the chosen size (CBitmap.ToIconWF) and saves it as .ico.
	/// </summary>
	public class MainForm_ImageToIcon : CFormFerramenta
	{
		private static readonly int[] vtiTamanhos = new int[] { 16, 24, 32, 48, 64, 128 };
		private Bitmap bmpEntrada;

		private PictureBox pictureBoxImagem, pictureBoxIcone;
		private Label labelTamanho;
		private ComboBox comboBoxTamanho;
		private Button buttonAbrir, buttonSalvar;

		public MainForm_ImageToIcon(Icon icone)
		{
			InitializeComponent();
			Icon = icone;
			strPadrao = Text;
		}

		/// <summary>
		/// Gives a square size from the combo index. The items are added in vtiTamanhos order, so
		/// index 2, the default, gives 32 x 32.
		/// </summary>
		private Size TamanhoIcone => new Size(vtiTamanhos[comboBoxTamanho.SelectedIndex], vtiTamanhos[comboBoxTamanho.SelectedIndex]);

		#region Eventos

		private void ButtonAbrir_Click(object sender, EventArgs e)
		{
			string strNome = CBitmap.ObtemNomeCompletoArquivoBMP_Open("Abrir a imagem para o ícone...");
			if (!CStringMistas.EStringNaoNulaENaoVazia(strNome))
				return;
			bmpEntrada?.Dispose();
			using (Bitmap bmpArquivo = new Bitmap(strNome))
				bmpEntrada = new Bitmap(bmpArquivo);
			pictureBoxImagem.Image = bmpEntrada;
			buttonSalvar.Enabled = true;
			MostraIcone();
		}

		private void ComboBoxTamanho_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (bmpEntrada != null)
				MostraIcone();
		}

		private void ButtonSalvar_Click(object sender, EventArgs e)
		{
			string strNome = string.Empty;
			using (SaveFileDialog sfd = new SaveFileDialog() { Title = "Salvar o ícone como...", Filter = "Ícones (*.ico)|*.ico", DefaultExt = ".ico" })
				if (sfd.ShowDialog() == DialogResult.OK)
					strNome = sfd.FileName;
			if (!CStringMistas.EStringNaoNulaENaoVazia(strNome))
				return;
			// The icon is rebuilt from bmpEntrada at save time, so it matches the size selected at
			// that moment.
			using (Icon icone = CBitmap.ToIconWF(bmpEntrada, TamanhoIcone))
			using (FileStream fs = new FileStream(strNome, FileMode.Create))
				icone.Save(fs);
		}

		#endregion

		private void MostraIcone()
		{
			// The preview's old bitmap is disposed only after the new one is in place. The icon is
			// disposed too, since ToBitmap gives a separate bitmap.
			Image imagemAnterior = pictureBoxIcone.Image;
			using (Icon icone = CBitmap.ToIconWF(bmpEntrada, TamanhoIcone))
				pictureBoxIcone.Image = icone.ToBitmap();
			imagemAnterior?.Dispose();
		}

		#region Designer

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				bmpEntrada?.Dispose();
				pictureBoxIcone?.Image?.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			pictureBoxImagem = new PictureBox() { Location = new Point(12, 12), Size = new Size(256, 256), SizeMode = PictureBoxSizeMode.Zoom, BorderStyle = BorderStyle.Fixed3D };
			pictureBoxIcone = new PictureBox() { Location = new Point(278, 12), Size = new Size(140, 140), SizeMode = PictureBoxSizeMode.CenterImage, BorderStyle = BorderStyle.Fixed3D };
			labelTamanho = new Label() { Location = new Point(278, 160), Size = new Size(140, 20), Text = "Tamanho do ícone:", TextAlign = ContentAlignment.MiddleLeft };
			comboBoxTamanho = new ComboBox() { Location = new Point(278, 182), Size = new Size(140, 21), DropDownStyle = ComboBoxStyle.DropDownList, TabIndex = 0 };
			foreach (int tamanho in vtiTamanhos)
				comboBoxTamanho.Items.Add(string.Format("{0} x {0}", tamanho));
			comboBoxTamanho.SelectedIndex = 2;
			comboBoxTamanho.SelectedIndexChanged += new EventHandler(ComboBoxTamanho_SelectedIndexChanged);
			buttonAbrir = new Button() { Location = new Point(278, 206), Size = new Size(140, 28), Text = "&Abrir Imagem...", TabIndex = 1 };
			buttonAbrir.Click += new EventHandler(ButtonAbrir_Click);
			buttonSalvar = new Button() { Location = new Point(278, 240), Size = new Size(140, 28), Text = "&Salvar Ícone...", TabIndex = 2, Enabled = false };
			buttonSalvar.Click += new EventHandler(ButtonSalvar_Click);
			MontaJanela("Imagem para Ícone", new Size(430, 280), null, false,
				pictureBoxImagem, pictureBoxIcone, labelTamanho, comboBoxTamanho, buttonAbrir, buttonSalvar);
		}

		#endregion
	}
}
