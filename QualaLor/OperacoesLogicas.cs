/*
 * Dialog that reads one or two image files, combines their grey levels and hands the result to
 * CIO.SalvaVisualizaImagem. With NOT it asks for one file and uses CPID.OperacaoLogicaNOT.
 * Otherwise it asks for a second file and calls OperacaoLogica, which walks every pixel of two
 * images of equal size. An error anywhere in the click handler restores the window's defaults
 * before the message is shown.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace QualaLor
{
	/// <summary>
	/// Logical operations on the grey levels of images: NOT of one image (CPID.OperacaoLogicaNOT),
	/// or AND / OR, bit by bit, of two images of the same size.
	/// </summary>
	public class OperacoesLogicas : CFormFerramenta
	{
		private EnumOperacoesLogicas enumOpLogica;

		private Label labelDescricao;
		private Button buttonAbrirOperar;

		public OperacoesLogicas(Icon icone, EnumOperacoesLogicas enumOpLogica)
		{
			InitializeComponent();
			Icon = icone;
			this.enumOpLogica = enumOpLogica;
			Text = strPadrao = string.Format("Operação Lógica {0} entre Imagens", enumOpLogica);
			labelDescricao.Text = enumOpLogica == EnumOperacoesLogicas.NOT
				? "Abra a imagem: a saída é o complemento (NOT) de cada tom de cinza."
				: string.Format("Abra duas imagens do mesmo tamanho: a saída é a operação {0}, bit a bit, dos tons de cinza.", enumOpLogica);
		}

		/// <summary>
		/// AND or OR of the grey levels of two images of the same size.
		/// </summary>
		public static CBitmap OperacaoLogica(EnumOperacoesLogicas enumOpLogica, CBitmap cbmpEntrada1, CBitmap cbmpEntrada2)
		{
			// The sizes are checked before any pixel is read, so mismatched images throw here and
			// the click handler shows the message.
			if (cbmpEntrada1.Width != cbmpEntrada2.Width || cbmpEntrada1.Height != cbmpEntrada2.Height)
				throw new ArgumentException("As duas imagens devem ter as mesmas dimensões!");
			CBitmap cbmpSaida = new CBitmap(cbmpEntrada1.Width, cbmpEntrada1.Height);
			for (int lin = 0; lin < cbmpSaida.Height; lin++)
				for (int col = 0; col < cbmpSaida.Width; col++)
				{
					byte b1 = cbmpEntrada1.ToByte(col, lin), b2 = cbmpEntrada2.ToByte(col, lin);
					// Any operation other than AND gives OR. Example: 204 (11001100) and 170
					// (10101010) give 136 with AND and 238 with OR.
					byte bResultado = enumOpLogica == EnumOperacoesLogicas.AND ? (byte)(b1 & b2) : (byte)(b1 | b2);
					// Equal R, G and B values make the output pixel grey.
					cbmpSaida[col, lin] = Color.FromArgb(bResultado, bResultado, bResultado);
				}
			return cbmpSaida;
		}

		private void ButtonAbrirOperar_Click(object sender, EventArgs e)
		{
			try
			{
				string strNome1 = CBitmap.ObtemNomeCompletoArquivoBMP_Open("Abrir a primeira imagem...");
				if (!CStringMistas.EStringNaoNulaENaoVazia(strNome1))
					return;
				Bitmap bmpSaida;
				if (enumOpLogica == EnumOperacoesLogicas.NOT)
				{
					CBitmap cbmp = AtualizaJanelaFixaCursorEsperaECriaCBMP(strNome1, "Obtendo o negativo da imagem...");
					bmpSaida = CPID.OperacaoLogicaNOT(cbmp.Bmp);
					LiberaRestabelecePadrao(strPadrao, cbmp);
				}
				else
				{
					// Only AND and OR ask for a second file, and cancelling it returns before
					// either image is loaded.
					string strNome2 = CBitmap.ObtemNomeCompletoArquivoBMP_Open("Abrir a segunda imagem...");
					if (!CStringMistas.EStringNaoNulaENaoVazia(strNome2))
						return;
					CBitmap cbmp1 = AtualizaJanelaFixaCursorEsperaECriaCBMP(strNome1, string.Format("Operação lógica {0} entre as imagens...", enumOpLogica));
					CBitmap cbmp2 = new CBitmap(strNome2);
					bmpSaida = OperacaoLogica(enumOpLogica, cbmp1, cbmp2).Bmp;
					LiberaRestabelecePadrao(strPadrao, new System.Collections.Generic.List<object>() { cbmp1, cbmp2 });
				}
				CIO.SalvaVisualizaImagem(Icon, bmpSaida, EnumVisualBMP.Monochromatic);
			}
			catch (Exception excp)
			{
				// Restores the defaults through strPadrao before the error is shown.
				RestabeleceLegendaCursorPadroes(strPadrao);
				MessageBox.Show(excp.Message);
			}
		}

		#region Designer

		private void InitializeComponent()
		{
			labelDescricao = new Label() { Location = new Point(12, 12), Size = new Size(330, 40), TextAlign = ContentAlignment.MiddleLeft };
			buttonAbrirOperar = new Button() { Location = new Point(32, 60), Size = new Size(290, 32), Text = "Abrir &Imagens e Operar", TabIndex = 0 };
			buttonAbrirOperar.Click += new EventHandler(ButtonAbrirOperar_Click);
			MontaJanela("Operações Lógicas entre Imagens", new Size(354, 104), buttonAbrirOperar, false, labelDescricao, buttonAbrirOperar);
		}

		#endregion
	}
}
