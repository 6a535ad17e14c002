using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace QualaLor
{
	/// <summary>
	/// Removes periodic noise with notch-reject filters: each notch centre (u0, v0), given as a
	/// distance from F(0, 0), and its symmetric (-u0, -v0) are rejected with a high-pass transfer
	/// function (ideal, Butterworth or Gaussian, CMatematica.FuncaoFiltroPassaAlta*) of radius D0.
	/// </summary>
	public class FiltrosRuidosPeriodicos : CForm
	{
		private GroupBox groupBoxFamilia, groupBoxParametros;
		private RadioButton radioButtonIdeal, radioButtonButterworth, radioButtonGaussiano;
		private Label labelCentros, labelRaio, labelOrdem;
		private TextBox textBoxCentros, textBoxRaio, textBoxOrdem;
		private Button buttonAbrirFiltrar;
		private System.ComponentModel.IContainer components = null;

		public FiltrosRuidosPeriodicos(Icon icone)
		{
			InitializeComponent();
			Icon = icone;
			strPadrao = Text;
		}

		/// <summary>
		/// Reads "u0, v0; u1, v1; ..." into the notch centres.
		/// </summary>
		private List<Point> ObtemCentros()
		{
			List<Point> listaCentros = new List<Point>();
			foreach (string strPar in textBoxCentros.Text.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
			{
				string[] strsUV = strPar.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
				if (strsUV.Length != 2)
					throw new Exception(string.Format("Centro inválido: \"{0}\". Use u, v; u, v; ...", strPar.Trim()));
				listaCentros.Add(new Point(CConverteMistas.ToInt(strsUV[0].Trim()), CConverteMistas.ToInt(strsUV[1].Trim())));
			}
			if (listaCentros.Count == 0)
				throw new Exception("Entre com ao menos um centro (u, v)!");
			return listaCentros;
		}

		private void ButtonAbrirFiltrar_Click(object sender, EventArgs e)
		{
			try
			{
				List<Point> listaCentros = ObtemCentros();
				float raio = (float)CConverteMistas.ToDouble(textBoxRaio.Text);
				float ordem = (float)CConverteMistas.ToDouble(textBoxOrdem.Text);
				if (raio <= 0f)
					throw new Exception("O raio dos entalhes deve ser maior que zero!");
				bool bIdeal = radioButtonIdeal.Checked, bButterworth = radioButtonButterworth.Checked;
				Func<float, float> fPassaAlta = desvio => bIdeal ? CMatematica.FuncaoFiltroPassaAltaIdeal(1f, 0f, desvio, raio)
					: bButterworth ? CMatematica.FuncaoFiltroPassaAltaButterworth(1f, 0f, desvio, raio, ordem)
					: CMatematica.FuncaoFiltroPassaAltaGaussiano(1f, 0f, desvio * desvio, raio);
				Func<int, int, double> fH = (du, dv) =>
				{
					double h = 1d;
					foreach (Point centro in listaCentros)
					{
						h *= fPassaAlta((float)Math.Sqrt((du - centro.X) * (du - centro.X) + (dv - centro.Y) * (dv - centro.Y)));
						h *= fPassaAlta((float)Math.Sqrt((du + centro.X) * (du + centro.X) + (dv + centro.Y) * (dv + centro.Y)));
					}
					return h;
				};
				string strNomeEntrada = CBitmap.ObtemNomeCompletoArquivoBMP_Open("Abrir Imagem para Remoção de Ruídos Periódicos...");
				if (!CStringMistas.EStringNaoNulaENaoVazia(strNomeEntrada))
					return;
				CBitmap cbmpEntrada = AtualizaJanelaFixaCursorEsperaECriaCBMP(strNomeEntrada, "Removendo os ruídos periódicos da imagem...");
				MatrixR mtr2dFiltrada = FiltrosEspectrais.FiltraNoEspacoDasFrequencias(cbmpEntrada, fH, false);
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
			groupBoxFamilia = new GroupBox() { Location = new Point(12, 12), Size = new Size(330, 50), Text = "Função de Transferência dos Entalhes", TabIndex = 0 };
			radioButtonIdeal = new RadioButton() { Location = new Point(10, 20), Size = new Size(90, 22), Text = "Ideal" };
			radioButtonButterworth = new RadioButton() { Location = new Point(105, 20), Size = new Size(110, 22), Text = "Butterworth", Checked = true };
			radioButtonGaussiano = new RadioButton() { Location = new Point(220, 20), Size = new Size(100, 22), Text = "Gaussiano" };
			groupBoxFamilia.Controls.AddRange(new Control[] { radioButtonIdeal, radioButtonButterworth, radioButtonGaussiano });
			groupBoxParametros = new GroupBox() { Location = new Point(12, 70), Size = new Size(330, 110), Text = "Entalhes", TabIndex = 1 };
			labelCentros = new Label() { Location = new Point(10, 20), Size = new Size(120, 20), Text = "Centros (u, v; ...):", TextAlign = ContentAlignment.MiddleRight };
			labelRaio = new Label() { Location = new Point(10, 48), Size = new Size(220, 20), Text = "Raio D0 (pixels):", TextAlign = ContentAlignment.MiddleRight };
			labelOrdem = new Label() { Location = new Point(10, 76), Size = new Size(220, 20), Text = "Ordem n (Butterworth):", TextAlign = ContentAlignment.MiddleRight };
			textBoxCentros = new TextBox() { Location = new Point(140, 20), Size = new Size(170, 20), TabIndex = 0, Text = "0, 32", TextAlign = HorizontalAlignment.Center };
			textBoxRaio = new TextBox() { Location = new Point(240, 48), Size = new Size(70, 20), TabIndex = 1, Text = "5", TextAlign = HorizontalAlignment.Center };
			textBoxOrdem = new TextBox() { Location = new Point(240, 76), Size = new Size(70, 20), TabIndex = 2, Text = "2", TextAlign = HorizontalAlignment.Center };
			groupBoxParametros.Controls.AddRange(new Control[] { labelCentros, labelRaio, labelOrdem, textBoxCentros, textBoxRaio, textBoxOrdem });
			buttonAbrirFiltrar = new Button() { Location = new Point(32, 190), Size = new Size(290, 32), Text = "Abrir &Arquivo e Filtrar", TabIndex = 2 };
			buttonAbrirFiltrar.Click += new EventHandler(ButtonAbrirFiltrar_Click);
			this.SuspendLayout();
			AcceptButton = buttonAbrirFiltrar;
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			ClientSize = new Size(354, 234);
			this.Controls.AddRange(new Control[] { groupBoxFamilia, groupBoxParametros, buttonAbrirFiltrar });
			FormBorderStyle = FormBorderStyle.Fixed3D;
			MaximizeBox = false;
			MinimizeBox = false;
			this.Name = "FiltrosRuidosPeriodicos";
			this.Text = "Filtros de Ruídos Periódicos (Rejeita-Entalhe)";
			this.ResumeLayout(false);
		}

		#endregion
	}
}
