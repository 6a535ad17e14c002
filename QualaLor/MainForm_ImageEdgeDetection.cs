/*
 * Opens a colour image and finds its edges with CBitmap.GradienteSobelRGB, using the algorithm
 * chosen in the combo box and monochrome output when the box is checked. The result is shown
 * beside the input and can be saved as PNG. Opening an image reruns the calculation, and so do
 * changes to the algorithm or the check box once an image is loaded. Errors are shown in a message
 * box after the caption and cursor are restored.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace QualaLor
{
	/// <summary>
	/// Edge detection of a colour image with the Sobel gradient (CBitmap.GradienteSobelRGB): the
	/// algorithm is chosen among EnumDeteccaoFronteirasImagensColoridas, and the result is shown
	/// beside the image and can be saved.
	/// </summary>
	public class MainForm_ImageEdgeDetection : CFormFerramenta
	{
		private CBitmap cbmpEntrada;
		private Bitmap bmpResultado;

		private PictureBox pictureBoxEntrada, pictureBoxResultado;
		private ComboBox comboBoxAlgoritmo;
		private CheckBox checkBoxMonocromatica;
		private Button buttonAbrir, buttonCalcular, buttonSalvar;

		public MainForm_ImageEdgeDetection(Icon icone)
		{
			InitializeComponent();
			Icon = icone;
			strPadrao = Text;
		}

		#region Eventos

		private void ButtonAbrir_Click(object sender, EventArgs e)
		{
			string strNome = CBitmap.ObtemNomeCompletoArquivoBMP_Open("Abrir a imagem para a detecção de bordas...");
			if (!CStringMistas.EStringNaoNulaENaoVazia(strNome))
				return;
			// The picture box lets go of the old bitmap before its CBitmap is released.
			pictureBoxEntrada.Image = null;
			LiberaEAnula(cbmpEntrada);
			cbmpEntrada = new CBitmap(strNome);
			pictureBoxEntrada.Image = cbmpEntrada.Bmp;
			buttonCalcular.Enabled = true;
			buttonCalcular.PerformClick();
		}

		private void ButtonCalcular_Click(object sender, EventArgs e)
		{
			try
			{
				AtualizaJanelaEFixaCursorEspera("Detectando as bordas...");
				EnumDeteccaoFronteirasImagensColoridas enumAlgoritmo = (EnumDeteccaoFronteirasImagensColoridas)comboBoxAlgoritmo.SelectedItem;
				// A null result is turned into an exception, so the catch below restores the
				// window and reports the message.
				CBitmap cbmpSaida = cbmpEntrada.GradienteSobelRGB(enumAlgoritmo, checkBoxMonocromatica.Checked);
				if (cbmpSaida == null)
					throw new Exception("Algoritmo de detecção de bordas não disponível!");
				bmpResultado?.Dispose();
				// The output is copied into a Bitmap owned by the form, so the CBitmap can be
				// released straight after.
				pictureBoxResultado.Image = bmpResultado = new Bitmap(cbmpSaida.Bmp);
				LiberaEAnula(cbmpSaida);
				buttonSalvar.Enabled = true;
				RestabeleceLegendaCursorPadroes(strPadrao);
			}
			catch (Exception excp)
			{
				RestabeleceLegendaCursorPadroes(strPadrao);
				MessageBox.Show(excp.Message);
			}
		}

		private void ButtonSalvar_Click(object sender, EventArgs e)
		{
			string strNome = CBitmap.ObtemNomeCompletoArquivoBMP_Save(EnumImageFormat.png, "Salvar a imagem das bordas como...");
			if (CStringMistas.EStringNaoNulaENaoVazia(strNome))
				new CBitmap(bmpResultado).Save(strNome);
		}

		private void Opcao_Changed(object sender, EventArgs e)
		{
			if (cbmpEntrada != null)
				buttonCalcular.PerformClick();
		}

		#endregion

		#region Designer

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				LiberaEAnula(cbmpEntrada);
				bmpResultado?.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			pictureBoxEntrada = new PictureBox() { Location = new Point(12, 12), Size = new Size(400, 400), SizeMode = PictureBoxSizeMode.Zoom, BorderStyle = BorderStyle.Fixed3D };
			pictureBoxResultado = new PictureBox() { Location = new Point(422, 12), Size = new Size(400, 400), SizeMode = PictureBoxSizeMode.Zoom, BorderStyle = BorderStyle.Fixed3D };
			comboBoxAlgoritmo = new ComboBox() { Location = new Point(12, 422), Size = new Size(260, 21), DropDownStyle = ComboBoxStyle.DropDownList, TabIndex = 0 };
			foreach (EnumDeteccaoFronteirasImagensColoridas algoritmo in Enum.GetValues(typeof(EnumDeteccaoFronteirasImagensColoridas)))
				comboBoxAlgoritmo.Items.Add(algoritmo);
			comboBoxAlgoritmo.SelectedItem = EnumDeteccaoFronteirasImagensColoridas.Sobel2DVetorialSoftwareByDefault;
			comboBoxAlgoritmo.SelectedIndexChanged += new EventHandler(Opcao_Changed);
			checkBoxMonocromatica = new CheckBox() { Location = new Point(282, 422), Size = new Size(140, 21), Text = "Saída monocromática", TabIndex = 1 };
			checkBoxMonocromatica.CheckedChanged += new EventHandler(Opcao_Changed);
			buttonAbrir = new Button() { Location = new Point(432, 418), Size = new Size(125, 30), Text = "&Abrir...", TabIndex = 2 };
			buttonAbrir.Click += new EventHandler(ButtonAbrir_Click);
			buttonCalcular = new Button() { Location = new Point(565, 418), Size = new Size(125, 30), Text = "&Calcular", TabIndex = 3, Enabled = false };
			buttonCalcular.Click += new EventHandler(ButtonCalcular_Click);
			buttonSalvar = new Button() { Location = new Point(698, 418), Size = new Size(124, 30), Text = "&Salvar...", TabIndex = 4, Enabled = false };
			buttonSalvar.Click += new EventHandler(ButtonSalvar_Click);
			MontaJanela("Detecção de Bordas", new Size(834, 460), null, true,
				pictureBoxEntrada, pictureBoxResultado, comboBoxAlgoritmo, checkBoxMonocromatica, buttonAbrir, buttonCalcular, buttonSalvar);
		}

		#endregion
	}
}
