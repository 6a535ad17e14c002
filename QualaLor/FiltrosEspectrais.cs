/*
 * Dialog for low-pass, high-pass, band-pass and band-reject filtering in the frequency domain. The
 * click handler reads the radius, order and band width, and builds a transfer function of the
 * signed offsets (du, dv) from the spectrum centre. It passes that function to
 * AbreFiltraEVisualiza, which opens the image, filters it with FiltraNoEspacoDasFrequencias and
 * shows the result. The two static methods take a CForm and a function as parameters, so the
 * homomorphic and periodic-noise dialogs reuse the same open, filter and show path with their own
 * functions.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace QualaLor
{
	/// <summary>
	/// Low-pass, high-pass, band-pass and band-reject filters (ideal, Butterworth and Gaussian) in
	/// the frequency domain, with the transfer functions of CMatematica.FuncaoFiltro*.
	/// </summary>
	public class FiltrosEspectrais : CFormFerramenta
	{
		private GroupBox groupBoxTipo, groupBoxFamilia, groupBoxParametros;
		private RadioButton radioButtonPassaBaixa, radioButtonPassaAlta, radioButtonPassaBanda, radioButtonRejeitaBanda;
		private RadioButton radioButtonIdeal, radioButtonButterworth, radioButtonGaussiano;
		private Label labelRaio, labelOrdem, labelLarguraBanda;
		private TextBox textBoxRaio, textBoxOrdem, textBoxLarguraBanda;
		private Button buttonAbrirFiltrar;

		/// <summary>
		/// strPadrao is taken after InitializeComponent, so the legend restored after filtering or
		/// after an error is this window's own title.
		/// </summary>
		public FiltrosEspectrais(Icon icone)
		{
			InitializeComponent();
			Icon = icone;
			strPadrao = Text;
		}

		#region Filtragem no espaço das frequências

		/// <summary>
		/// Frames the image in a power-of-two square, takes its centred spectrum (CFourier.FFT2D),
		/// multiplies each frequency by fH(du, dv), where du and dv are the
		/// row and column distances from F(0, 0), and returns the inverse transform cut back to
		/// the image size. With bHomomorfico the logarithm ln(1 + f) is filtered and the result is
		/// raised back with exp(g) - 1.
		/// </summary>
		public static MatrixR FiltraNoEspacoDasFrequencias(CBitmap cbmpEntrada, Func<int, int, double> fH, bool bHomomorfico)
		{
			// The image is centred in an n x n frame at offsets l0 and c0. For example, a 200-row,
			// 120-column matrix in n = 256 gets l0 = 28 and c0 = 68. The offsets are only
			// non-negative when n is at least linhas and colunas.
			int n = cbmpEntrada.DimensaoMaximaPotencia2();
			MatrixR mtr2dEntrada = cbmpEntrada.ToMatrixR();
			int linhas = mtr2dEntrada.Rows, colunas = mtr2dEntrada.Cols;
			int l0 = (n - linhas) / 2, c0 = (n - colunas) / 2;
			MatrixR mtr2dMoldura = new MatrixR(n, n);
			// In homomorphic mode each pixel is stored as ln(1 + f), so a zero pixel gives 0
			// rather than negative infinity.
			for (int l = 0; l < linhas; l++)
				for (int c = 0; c < colunas; c++)
					mtr2dMoldura[l + l0, c + c0] = bHomomorfico ? Math.Log(1d + mtr2dEntrada[l, c]) : mtr2dEntrada[l, c];

			MatrizComplexa espectro = CFourier.FFT2D(mtr2dMoldura);
			// The centred spectrum has F(0, 0) at (centro, centro). With n = 256, centro = 128, so
			// u = 128 and v = 128 give du = dv = 0.
			int centro = n / 2;
			for (int u = 0; u < n; u++)
				for (int v = 0; v < n; v++)
				{
					double h = fH(u - centro, v - centro);
					// A NaN gain becomes 0, which removes that frequency. A NaN left in the
					// spectrum would spread through the inverse transform into every pixel.
					if (double.IsNaN(h))
						h = 0d;
					// Both parts are multiplied by the same real h, so a positive h scales the
					// magnitude and keeps the phase.
					NumeroComplexo z = espectro.Matriz[u, v];
					espectro.Matriz[u, v] = new NumeroComplexo(h * z.Real, h * z.Imag);
				}
			MatrixR mtr2dFiltrada = CFourier.IFFT2D(espectro);

			// The frame is cropped back with the same l0 and c0 offsets. In homomorphic mode,
			// exp(g) - 1 undoes the ln(1 + f) applied on input.
			MatrixR mtr2dSaida = new MatrixR(linhas, colunas);
			for (int l = 0; l < linhas; l++)
				for (int c = 0; c < colunas; c++)
					mtr2dSaida[l, c] = bHomomorfico ? Math.Exp(mtr2dFiltrada[l + l0, c + c0]) - 1d : mtr2dFiltrada[l + l0, c + c0];
			return mtr2dSaida;
		}

		/// <summary>
		/// Asks for an image (strTituloAbrir), filters it with fH as FiltraNoEspacoDasFrequencias does,
		/// under forma's wait cursor and legend strLegenda, and shows the result to be saved.
		/// </summary>
		public static void AbreFiltraEVisualiza(CForm forma, string strTituloAbrir, string strLegenda, Func<int, int, double> fH, bool bHomomorfico)
		{
			// An empty name means the open dialog was cancelled, so the method returns before the
			// cursor or legend is changed.
			string strNomeEntrada = CBitmap.ObtemNomeCompletoArquivoBMP_Open(strTituloAbrir);
			if (!CStringMistas.EStringNaoNulaENaoVazia(strNomeEntrada))
				return;
			CBitmap cbmpEntrada = forma.AtualizaJanelaFixaCursorEsperaECriaCBMP(strNomeEntrada, strLegenda);
			MatrixR mtr2dFiltrada = FiltraNoEspacoDasFrequencias(cbmpEntrada, fH, bHomomorfico);
			CBitmap cbmpSaida = CBitmap.ToCBitmap(mtr2dFiltrada);
			// The legend and cursor are restored before the result window opens. If an exception
			// is thrown between the wait cursor and this call, the callers' catch blocks restore
			// them instead.
			forma.LiberaRestabelecePadrao(forma.strPadrao, cbmpEntrada);
			CIO.SalvaVisualizaImagem(forma.Icon, cbmpSaida.Bmp, EnumVisualBMP.Monochromatic);
		}

		/// <summary>
		/// Transfer function H(D) for the chosen type and family, D being the distance from F(0, 0).
		/// </summary>
		private Func<int, int, double> FuncaoTransferencia(float raio, float ordem, int larguraBanda)
		{
			// The family (ideal, Butterworth or Gaussian) is fixed when the function is built. The
			// filter type radio buttons are read on every call of the lambda. When none of the
			// first three types is checked, the lambda falls through to band-reject.
			bool bIdeal = radioButtonIdeal.Checked, bButterworth = radioButtonButterworth.Checked;
			// Band Gaussian filters take exp(-q²), q = (D² - D0²)/(D·W), which is FuncaoNormal(q², 1/√2).
			float sigmaBanda = (float)(1d / Math.Sqrt(2d));
			return (du, dv) =>
			{
				// desvio is the Euclidean distance from F(0, 0); for example du = 3 and dv = 4
				// give 5. The Gaussian low-pass and high-pass filters take its square instead.
				float desvio = (float)Math.Sqrt(du * du + dv * dv);
				float desvioQuadratico = desvio * desvio;
				// qBanda is computed on every call but used only by the Gaussian band filters. For
				// example, D = 40, D0 = 30 and W = 10 give q = 700/400 = 1.75 and qBanda = 3.0625.
				float qBanda = (float)Math.Pow(CMatematica.DiferencaDeQuadrados(desvio, raio) / (desvio * larguraBanda), 2d);
				if (radioButtonPassaBaixa.Checked)
					return bIdeal ? CMatematica.FuncaoFiltroPassaBaixaIdeal(desvio, raio)
						: bButterworth ? CMatematica.FuncaoFiltroPassaBaixaButterworth(desvio, raio, ordem)
						: CMatematica.FuncaoFiltroPassaBaixaGaussiano(desvioQuadratico, raio);
				if (radioButtonPassaAlta.Checked)
					return bIdeal ? CMatematica.FuncaoFiltroPassaAltaIdeal(1f, 0f, desvio, raio)
						: bButterworth ? CMatematica.FuncaoFiltroPassaAltaButterworth(1f, 0f, desvio, raio, ordem)
						: CMatematica.FuncaoFiltroPassaAltaGaussiano(1f, 0f, desvioQuadratico, raio);
				if (radioButtonPassaBanda.Checked)
					return bIdeal ? CMatematica.FuncaoFiltroPassaBandaIdeal(larguraBanda, 1f, 0f, desvio, raio)
						: bButterworth ? CMatematica.FuncaoFiltroPassaBandaButterworth(larguraBanda, 1f, 0f, desvio, raio, ordem)
						: CMatematica.FuncaoFiltroPassaBandaGaussiano(1f, 0f, qBanda, sigmaBanda);
				return bIdeal ? CMatematica.FuncaoFiltroRejeitaBandaIdeal(larguraBanda, desvio, raio)
					: bButterworth ? CMatematica.FuncaoFiltroRejeitaBandaButterworth(larguraBanda, desvio, raio, ordem)
					: CMatematica.FuncaoFiltroRejeitaBandaGaussiano(qBanda, sigmaBanda);
			};
		}

		#endregion

		private void ButtonAbrirFiltrar_Click(object sender, EventArgs e)
		{
			try
			{
				// Only the radius is checked. The order is used only by Butterworth and the band
				// width only by the band filters.
				float raio = (float)CConverteMistas.ToDouble(textBoxRaio.Text);
				float ordem = (float)CConverteMistas.ToDouble(textBoxOrdem.Text);
				int larguraBanda = CConverteMistas.ToInt(textBoxLarguraBanda.Text);
				if (raio <= 0f)
					throw new Exception("O raio de corte deve ser maior que zero!");
				AbreFiltraEVisualiza(this, "Abrir Imagem para Filtragem no Espaço das Frequências...", "Filtrando a imagem no espaço das frequências...",
					FuncaoTransferencia(raio, ordem, larguraBanda), false);
			}
			catch (Exception excp)
			{
				// Parsing or filtering may fail after the wait cursor was set, so the legend and
				// cursor are restored before the message is shown.
				RestabeleceLegendaCursorPadroes(strPadrao);
				MessageBox.Show(excp.Message);
			}
		}

		#region Designer

		/// <summary>
		/// The type and family radio buttons sit in separate group boxes, so one of each can be
		/// checked. The defaults are low-pass, ideal, D0 = 30, n = 2 and W = 10.
		/// </summary>
		private void InitializeComponent()
		{
			groupBoxTipo = new GroupBox() { Location = new Point(12, 12), Size = new Size(160, 125), Text = "Filtro", TabIndex = 0 };
			radioButtonPassaBaixa = new RadioButton() { Location = new Point(10, 20), Size = new Size(140, 22), Text = "Passa-Baixa", Checked = true };
			radioButtonPassaAlta = new RadioButton() { Location = new Point(10, 45), Size = new Size(140, 22), Text = "Passa-Alta" };
			radioButtonPassaBanda = new RadioButton() { Location = new Point(10, 70), Size = new Size(140, 22), Text = "Passa-Banda" };
			radioButtonRejeitaBanda = new RadioButton() { Location = new Point(10, 95), Size = new Size(140, 22), Text = "Rejeita-Banda" };
			groupBoxTipo.Controls.AddRange(new Control[] { radioButtonPassaBaixa, radioButtonPassaAlta, radioButtonPassaBanda, radioButtonRejeitaBanda });
			groupBoxFamilia = new GroupBox() { Location = new Point(182, 12), Size = new Size(160, 125), Text = "Função de Transferência", TabIndex = 1 };
			radioButtonIdeal = new RadioButton() { Location = new Point(10, 20), Size = new Size(140, 22), Text = "Ideal", Checked = true };
			radioButtonButterworth = new RadioButton() { Location = new Point(10, 45), Size = new Size(140, 22), Text = "Butterworth" };
			radioButtonGaussiano = new RadioButton() { Location = new Point(10, 70), Size = new Size(140, 22), Text = "Gaussiano" };
			groupBoxFamilia.Controls.AddRange(new Control[] { radioButtonIdeal, radioButtonButterworth, radioButtonGaussiano });
			groupBoxParametros = new GroupBox() { Location = new Point(12, 145), Size = new Size(330, 110), Text = "Parâmetros", TabIndex = 2 };
			labelRaio = CriaRotulo(10, 20, 220, "Raio de corte D0 (pixels):");
			labelOrdem = CriaRotulo(10, 48, 220, "Ordem n (Butterworth):");
			labelLarguraBanda = CriaRotulo(10, 76, 220, "Largura da banda W (pixels):");
			textBoxRaio = CriaCaixaTexto(240, 20, 70, 0, "30");
			textBoxOrdem = CriaCaixaTexto(240, 48, 70, 1, "2");
			textBoxLarguraBanda = CriaCaixaTexto(240, 76, 70, 2, "10");
			groupBoxParametros.Controls.AddRange(new Control[] { labelRaio, labelOrdem, labelLarguraBanda, textBoxRaio, textBoxOrdem, textBoxLarguraBanda });
			buttonAbrirFiltrar = new Button() { Location = new Point(32, 265), Size = new Size(290, 32), Text = "Abrir &Arquivo e Filtrar", TabIndex = 3 };
			buttonAbrirFiltrar.Click += new EventHandler(ButtonAbrirFiltrar_Click);
			MontaJanela("Filtros no Espaço das Frequências", new Size(354, 309), buttonAbrirFiltrar, false,
				groupBoxTipo, groupBoxFamilia, groupBoxParametros, buttonAbrirFiltrar);
		}

		#endregion
	}
}
