/*
 * Loads two images into their own picture boxes and combines them with
 * ExtBitmap_ImageArithmetic.ArithmeticBlend, using the operation picked in the combo box, and
 * shows the result in a third box. Loading an image once the other is present, or changing the
 * operation once both are loaded, reruns the calculation through buttonCalcular.PerformClick. The
 * form owns the three bitmaps: each is disposed when replaced and again in Dispose.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace QualaLor
{
	/// <summary>
	/// Arithmetic between two images, channel by channel (ExtBitmap_ImageArithmetic.ArithmeticBlend):
	/// both images and the result are shown, and the result can be saved.
	/// </summary>
	public class MainForm_ImageArithmetic : CFormFerramenta
	{
		private Bitmap bmpEntrada1, bmpEntrada2, bmpResultado;

		private PictureBox pictureBoxImagem1, pictureBoxImagem2, pictureBoxResultado;
		private ComboBox comboBoxOperacao;
		private Label labelOperacao;
		private Button buttonAbrir1, buttonAbrir2, buttonCalcular, buttonSalvar;

		public MainForm_ImageArithmetic(Icon icone)
		{
			InitializeComponent();
			Icon = icone;
			strPadrao = Text;
		}

		#region Eventos

		private void ButtonAbrir_Click(object sender, EventArgs e)
		{
			bool bPrimeira = sender == buttonAbrir1;
			string strNome = CBitmap.ObtemNomeCompletoArquivoBMP_Open(bPrimeira ? "Abrir a imagem 1..." : "Abrir a imagem 2...");
			if (!CStringMistas.EStringNaoNulaENaoVazia(strNome))
				return;
			Bitmap bmp;
			// The file bitmap is copied and then disposed at once, so the file on disk is not kept
			// open while the copy is shown.
			using (Bitmap bmpArquivo = new Bitmap(strNome))
				bmp = new Bitmap(bmpArquivo);
			if (bPrimeira)
			{
				bmpEntrada1?.Dispose();
				pictureBoxImagem1.Image = bmpEntrada1 = bmp;
			}
			else
			{
				bmpEntrada2?.Dispose();
				pictureBoxImagem2.Image = bmpEntrada2 = bmp;
			}
			// Calculate is enabled only when both inputs exist, and from then on every new load
			// recalculates at once.
			buttonCalcular.Enabled = bmpEntrada1 != null && bmpEntrada2 != null;
			if (buttonCalcular.Enabled)
				buttonCalcular.PerformClick();
		}

		private void ButtonCalcular_Click(object sender, EventArgs e)
		{
			if (bmpEntrada1 == null || bmpEntrada2 == null)
				return;
			// The combo holds the enum values themselves, added in InitializeComponent, so
			// SelectedItem casts straight back to the operation type.
			ColorCalculator.ColorCalculationType tipo = (ColorCalculator.ColorCalculationType)comboBoxOperacao.SelectedItem;
			Bitmap bmpNovo = ExtBitmap_ImageArithmetic.ArithmeticBlend(bmpEntrada1, bmpEntrada2, tipo);
			bmpResultado?.Dispose();
			pictureBoxResultado.Image = bmpResultado = bmpNovo;
			// Save is enabled only after a result has been built, so bmpResultado is set whenever
			// ButtonSalvar_Click runs.
			buttonSalvar.Enabled = true;
		}

		private void ComboBoxOperacao_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (buttonCalcular.Enabled)
				buttonCalcular.PerformClick();
		}

		private void ButtonSalvar_Click(object sender, EventArgs e)
		{
			string strNome = CBitmap.ObtemNomeCompletoArquivoBMP_Save(EnumImageFormat.png, "Salvar a imagem resultante como...");
			if (CStringMistas.EStringNaoNulaENaoVazia(strNome))
				new CBitmap(bmpResultado).Save(strNome);
		}

		#endregion

		#region Designer

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				bmpEntrada1?.Dispose();
				bmpEntrada2?.Dispose();
				bmpResultado?.Dispose();
			}
			base.Dispose(disposing);
		}

		private PictureBox CriaPictureBox(int x)
		{
			return new PictureBox() { Location = new Point(x, 12), Size = new Size(300, 300), SizeMode = PictureBoxSizeMode.Zoom, BorderStyle = BorderStyle.Fixed3D };
		}

		private void InitializeComponent()
		{
			pictureBoxImagem1 = CriaPictureBox(12);
			pictureBoxImagem2 = CriaPictureBox(322);
			pictureBoxResultado = CriaPictureBox(632);
			buttonAbrir1 = new Button() { Location = new Point(12, 322), Size = new Size(300, 30), Text = "Abrir Imagem &1...", TabIndex = 0 };
			buttonAbrir1.Click += new EventHandler(ButtonAbrir_Click);
			buttonAbrir2 = new Button() { Location = new Point(322, 322), Size = new Size(300, 30), Text = "Abrir Imagem &2...", TabIndex = 1 };
			buttonAbrir2.Click += new EventHandler(ButtonAbrir_Click);
			labelOperacao = new Label() { Location = new Point(632, 322), Size = new Size(80, 21), Text = "Operação:", TextAlign = ContentAlignment.MiddleRight };
			comboBoxOperacao = new ComboBox() { Location = new Point(722, 322), Size = new Size(210, 21), DropDownStyle = ComboBoxStyle.DropDownList, TabIndex = 2 };
			foreach (ColorCalculator.ColorCalculationType tipo in Enum.GetValues(typeof(ColorCalculator.ColorCalculationType)))
				comboBoxOperacao.Items.Add(tipo);
			comboBoxOperacao.SelectedIndex = 0;
			comboBoxOperacao.SelectedIndexChanged += new EventHandler(ComboBoxOperacao_SelectedIndexChanged);
			buttonCalcular = new Button() { Location = new Point(632, 352), Size = new Size(145, 30), Text = "&Calcular", TabIndex = 3, Enabled = false };
			buttonCalcular.Click += new EventHandler(ButtonCalcular_Click);
			buttonSalvar = new Button() { Location = new Point(787, 352), Size = new Size(145, 30), Text = "&Salvar...", TabIndex = 4, Enabled = false };
			buttonSalvar.Click += new EventHandler(ButtonSalvar_Click);
			MontaJanela("Aritmética de Imagens", new Size(944, 394), null, true,
				pictureBoxImagem1, pictureBoxImagem2, pictureBoxResultado, buttonAbrir1, buttonAbrir2, labelOperacao, comboBoxOperacao, buttonCalcular, buttonSalvar);
		}

		#endregion
	}
}
