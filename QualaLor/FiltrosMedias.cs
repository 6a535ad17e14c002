/*
 * Dialog for mean filtering over a width x height mask. The click handler reads the mask size,
 * opens an image and runs either CBitmap.Media with the chosen central-tendency measure, or
 * MediaContraHarmonica with an order. The contraharmonic path is chosen by bOrdemFiltro, which
 * only the second constructor sets; that constructor also shows the order controls.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace QualaLor
{
	/// <summary>
	/// Mean filters over a mask of the image (CBitmap.Media), or, when built with a legend, label
	/// and value for the filter order, the contraharmonic mean of that order
	/// (CBitmap.MediaContraHarmonica).
	/// </summary>
	public class FiltrosMedias : CFormFerramenta
	{
		private EnumMedidasTendenciaCentral enumMTCSelecionada;
		/// <summary>
		/// This is false unless the three-argument constructor ran. It decides whether the order
		/// box is read and which filter is called.
		/// </summary>
		private bool bOrdemFiltro;

		private GroupBox groupBoxParametros;
		private Label labelMascara, labelOrdem;
		private TextBox textBoxLarguraMascara, textBoxAlturaMascara, textBoxOrdem;
		private Button buttonAbrirFiltrar;

		#region Construtores

		public FiltrosMedias(Icon icone, EnumMedidasTendenciaCentral enumMTCSelecionada)
		{
			InitializeComponent();
			Icon = icone;
			this.enumMTCSelecionada = enumMTCSelecionada;
			EnumDescripionDictionary<EnumMedidasTendenciaCentral> dctd = new EnumDescripionDictionary<EnumMedidasTendenciaCentral>();
			// The window title becomes the enum's description when one exists and is not empty;
			// otherwise the designer title is kept. strPadrao is taken afterwards so restored
			// legends match the title.
			if (dctd.TryGetValue(enumMTCSelecionada, out string strDescricao) && CStringMistas.EStringNaoNulaENaoVazia(strDescricao))
				Text = strDescricao;
			strPadrao = Text;
		}
		/// <summary>
		/// STRColunas is the title, STRLinhas the label of the filter order and STRFatias its
		/// initial value.
		/// </summary>
		public FiltrosMedias(Icon icone, EnumMedidasTendenciaCentral enumMTCSelecionada, AxisLabels3D szs3_FclfLegLabelValor)
			: this(icone, enumMTCSelecionada)
		{
			// The two-argument constructor has already run, so Text and strPadrao are overwritten
			// together here. The order label and box, hidden by the designer, are made visible.
			bOrdemFiltro = true;
			if (CStringMistas.EStringNaoNulaENaoVazia(szs3_FclfLegLabelValor.STRColunas))
				Text = strPadrao = szs3_FclfLegLabelValor.STRColunas;
			labelOrdem.Text = szs3_FclfLegLabelValor.STRLinhas;
			textBoxOrdem.Text = szs3_FclfLegLabelValor.STRFatias;
			labelOrdem.Visible = textBoxOrdem.Visible = true;
		}

		#endregion

		private void ButtonAbrirFiltrar_Click(object sender, EventArgs e)
		{
			try
			{
				System.Windows.Point ptr2dMascara = new System.Windows.Point(CConverteMistas.ToInt(textBoxLarguraMascara.Text), CConverteMistas.ToInt(textBoxAlturaMascara.Text));
				// Zero or negative sizes are rejected before any file dialog; 1 x 1 is the
				// smallest mask accepted.
				if (ptr2dMascara.X < 1 || ptr2dMascara.Y < 1)
					throw new Exception("As dimensões da máscara devem ser maiores que zero!");
				// The order is read only in contraharmonic mode. The 0 used otherwise is never
				// passed on.
				double ordemFiltro = bOrdemFiltro ? CConverteMistas.ToDouble(textBoxOrdem.Text) : 0d;
				string strNomeEntrada = CBitmap.ObtemNomeCompletoArquivoBMP_Open("Abrir Imagem para Filtragem com Médias...");
				if (!CStringMistas.EStringNaoNulaENaoVazia(strNomeEntrada))
					return;
				CBitmap cbmpEntrada = AtualizaJanelaFixaCursorEsperaECriaCBMP(strNomeEntrada, "Filtrando a imagem com médias...");
				CBitmap cbmpSaida = bOrdemFiltro ? cbmpEntrada.MediaContraHarmonica(EnumAlgoritmoContorno.MascaraVariavel, ordemFiltro, ptr2dMascara)
												 : cbmpEntrada.Media(enumMTCSelecionada, ptr2dMascara);
				// The legend is restored before the null check, so when Media returns no image for
				// the chosen measure the window is already back to normal.
				LiberaRestabelecePadrao(strPadrao, cbmpEntrada);
				if (cbmpSaida == null)
					throw new Exception("Medida de tendência central não disponível para a filtragem de imagens!");
				CIO.SalvaVisualizaImagem(Icon, cbmpSaida.Bmp, EnumVisualBMP.Monochromatic);
			}
			catch (Exception excp)
			{
				RestabeleceLegendaCursorPadroes(strPadrao);
				MessageBox.Show(excp.Message);
			}
		}

		#region Designer

		/// <summary>
		/// The order controls start hidden. The defaults are a 3 x 3 mask and order 0.
		/// </summary>
		private void InitializeComponent()
		{
			groupBoxParametros = new GroupBox() { Location = new Point(12, 12), Size = new Size(330, 85), Text = "Parâmetros do Filtro", TabIndex = 0 };
			labelMascara = CriaRotulo(10, 22, 170, "Máscara (largura, altura):");
			textBoxLarguraMascara = CriaCaixaTexto(190, 22, 55, 0, "3");
			textBoxAlturaMascara = CriaCaixaTexto(255, 22, 55, 1, "3");
			labelOrdem = new Label() { Location = new Point(10, 52), Size = new Size(170, 20), Text = "Ordem do Filtro:", TextAlign = ContentAlignment.MiddleRight, Visible = false };
			textBoxOrdem = new TextBox() { Location = new Point(190, 52), Size = new Size(55, 20), TabIndex = 2, Text = "0", TextAlign = HorizontalAlignment.Center, Visible = false };
			groupBoxParametros.Controls.AddRange(new Control[] { labelMascara, textBoxLarguraMascara, textBoxAlturaMascara, labelOrdem, textBoxOrdem });
			buttonAbrirFiltrar = new Button() { Location = new Point(32, 107), Size = new Size(290, 32), Text = "Abrir &Arquivo e Filtrar", TabIndex = 1 };
			buttonAbrirFiltrar.Click += new EventHandler(ButtonAbrirFiltrar_Click);
			MontaJanela("Filtros de Médias", new Size(354, 151), buttonAbrirFiltrar, false, groupBoxParametros, buttonAbrirFiltrar);
		}

		#endregion
	}
}
