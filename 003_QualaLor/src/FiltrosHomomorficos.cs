using System;
using System.Drawing;
using System.Windows.Forms;

namespace QualaLor
{
	/// <summary>
	/// Homomorphic filter: the logarithm of the image is filtered in the frequency domain with
	/// CMatematica.FuncaoFiltroHomomorficoGaussiano (gamaL for the low frequencies, gamaH for the
	/// high ones, c for the slope) and raised back with the exponential.
	/// </summary>
	public class FiltrosHomomorficos : CForm
	{
		private GroupBox groupBoxParametros;
		private Label labelRaio, labelGamaL, labelGamaH, labelC;
		private TextBox textBoxRaio, textBoxGamaL, textBoxGamaH, textBoxC;
		private Button buttonAbrirFiltrar;
		private System.ComponentModel.IContainer components = null;

		public FiltrosHomomorficos(Icon icone)
		{
			InitializeComponent();
			Icon = icone;
			strPadrao = Text;
		}

		private void ButtonAbrirFiltrar_Click(object sender, EventArgs e)
		{
			try
			{
				float raio = (float)CConverteMistas.ToDouble(textBoxRaio.Text);
				float gamaL = (float)CConverteMistas.ToDouble(textBoxGamaL.Text);
				float gamaH = (float)CConverteMistas.ToDouble(textBoxGamaH.Text);
				float c = (float)CConverteMistas.ToDouble(textBoxC.Text);
				if (raio <= 0f)
					throw new Exception("O raio de corte deve ser maior que zero!");
				string strNomeEntrada = CBitmap.ObtemNomeCompletoArquivoBMP_Open("Abrir Imagem para Filtragem Homomórfica...");
				if (!CStringMistas.EStringNaoNulaENaoVazia(strNomeEntrada))
					return;
				CBitmap cbmpEntrada = AtualizaJanelaFixaCursorEsperaECriaCBMP(strNomeEntrada, "Filtrando a imagem (filtro homomórfico)...");
				MatrixR mtr2dFiltrada = FiltrosEspectrais.FiltraNoEspacoDasFrequencias(cbmpEntrada,
					(du, dv) => CMatematica.FuncaoFiltroHomomorficoGaussiano((float)Math.Sqrt(du * du + dv * dv), raio, gamaL, gamaH, c), true);
				CBitmap cbmpSaida = CBitmap.ToCBitmap(mtr2dFiltrada);
				LiberaRestabelecePadrao(strPadrao, cbmpEntrada);
				CIO.SalvaVisualizaImagem(Icon, cbmpSaida.Bmp, EnumVisualBMP.Monochromatic);
			}
			catch (Exception excp)
			{
				RestabeleceLegendaCursorPadroes(strPadrao);
				MessageBox.Show(excp.Message);
			}
		}

		#region Designer

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			groupBoxParametros = new GroupBox() { Location = new Point(12, 12), Size = new Size(330, 140), Text = "Parâmetros do Filtro Homomórfico Gaussiano", TabIndex = 0 };
			labelRaio = new Label() { Location = new Point(10, 20), Size = new Size(220, 20), Text = "Raio de corte D0 (pixels):", TextAlign = ContentAlignment.MiddleRight };
			labelGamaL = new Label() { Location = new Point(10, 48), Size = new Size(220, 20), Text = "γL (baixas frequências):", TextAlign = ContentAlignment.MiddleRight };
			labelGamaH = new Label() { Location = new Point(10, 76), Size = new Size(220, 20), Text = "γH (altas frequências):", TextAlign = ContentAlignment.MiddleRight };
			labelC = new Label() { Location = new Point(10, 104), Size = new Size(220, 20), Text = "c (inclinação):", TextAlign = ContentAlignment.MiddleRight };
			textBoxRaio = new TextBox() { Location = new Point(240, 20), Size = new Size(70, 20), TabIndex = 0, Text = "30", TextAlign = HorizontalAlignment.Center };
			textBoxGamaL = new TextBox() { Location = new Point(240, 48), Size = new Size(70, 20), TabIndex = 1, Text = "0.5", TextAlign = HorizontalAlignment.Center };
			textBoxGamaH = new TextBox() { Location = new Point(240, 76), Size = new Size(70, 20), TabIndex = 2, Text = "2", TextAlign = HorizontalAlignment.Center };
			textBoxC = new TextBox() { Location = new Point(240, 104), Size = new Size(70, 20), TabIndex = 3, Text = "1", TextAlign = HorizontalAlignment.Center };
			groupBoxParametros.Controls.AddRange(new Control[] { labelRaio, labelGamaL, labelGamaH, labelC, textBoxRaio, textBoxGamaL, textBoxGamaH, textBoxC });
			buttonAbrirFiltrar = new Button() { Location = new Point(32, 162), Size = new Size(290, 32), Text = "Abrir &Arquivo e Filtrar", TabIndex = 1 };
			buttonAbrirFiltrar.Click += new EventHandler(ButtonAbrirFiltrar_Click);
			this.SuspendLayout();
			AcceptButton = buttonAbrirFiltrar;
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			ClientSize = new Size(354, 206);
			this.Controls.AddRange(new Control[] { groupBoxParametros, buttonAbrirFiltrar });
			FormBorderStyle = FormBorderStyle.Fixed3D;
			MaximizeBox = false;
			MinimizeBox = false;
			this.Name = "FiltrosHomomorficos";
			this.Text = "Filtro Homomórfico";
			this.ResumeLayout(false);
		}

		#endregion
	}
}
