/*
 * Lets the user pick a grey-level image file, passes its bitmap to
 * CPID.ImagemPseudocolorida_ModuloSeno with this form as owner, and shows the returned true-colour
 * bitmap through CIO.SalvaVisualizaImagem. A null result skips the display, and any exception
 * restores the caption and cursor and is shown in a message box.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace QualaLor
{
	/// <summary>
	/// Pseudocolour by sine modulus: each grey level is mapped to R, G and B by
	/// CMatematica.FuncaoModuloSeno with the amplitude, frequency and phase of each component,
	/// asked in a sheet (CPID.ImagemPseudocolorida_ModuloSeno).
	/// </summary>
	public class ImagemPseudocolorida_ModuloSeno : CFormFerramenta
	{
		private Label labelDescricao;
		private Button buttonAbrirColorir;

		public ImagemPseudocolorida_ModuloSeno(Icon icone)
		{
			InitializeComponent();
			Icon = icone;
			// strPadrao keeps the caption as it stands after InitializeComponent, so the handler
			// can pass it back when restoring the window.
			strPadrao = Text;
		}

		private void ButtonAbrirColorir_Click(object sender, EventArgs e)
		{
			try
			{
				string strNomeEntrada = CBitmap.ObtemNomeCompletoArquivoBMP_Open("Abrir a imagem em tons de cinza para pseudocolorir...");
				if (!CStringMistas.EStringNaoNulaENaoVazia(strNomeEntrada))
					return;
				CBitmap cbmpEntrada = new CBitmap(strNomeEntrada);
				Bitmap bmpSaida = CPID.ImagemPseudocolorida_ModuloSeno(this, cbmpEntrada.Bmp);
				LiberaRestabelecePadrao(strPadrao, cbmpEntrada);
				if (bmpSaida != null)
					CIO.SalvaVisualizaImagem(Icon, bmpSaida, EnumVisualBMP.TrueColor);
			}
			catch (Exception excp)
			{
				RestabeleceLegendaCursorPadroes(strPadrao);
				MessageBox.Show(excp.Message);
			}
		}

		#region Designer

		private void InitializeComponent()
		{
			labelDescricao = new Label() { Location = new Point(12, 12), Size = new Size(330, 45), TextAlign = ContentAlignment.MiddleLeft,
				Text = "Cada componente (R, G, B) é A·|sen(freq·r + fase)| do tom de cinza r; a amplitude, a frequência e a fase são pedidas numa planilha." };
			buttonAbrirColorir = new Button() { Location = new Point(32, 65), Size = new Size(290, 32), Text = "Abrir &Imagem e Pseudocolorir", TabIndex = 0 };
			buttonAbrirColorir.Click += new EventHandler(ButtonAbrirColorir_Click);
			MontaJanela("Imagem Pseudocolorida (Módulo do Seno)", new Size(354, 109), buttonAbrirColorir, false, labelDescricao, buttonAbrirColorir);
		}

		#endregion
	}
}
