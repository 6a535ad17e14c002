/*
 * Dialog for notch-reject filtering of periodic noise. It parses the notch centres and the radius
 * and order, and picks a high-pass family. From these it builds a transfer function that
 * multiplies one high-pass factor for each notch and one for its mirror. The result goes to
 * FiltrosEspectrais.AbreFiltraEVisualiza without the homomorphic step.
 */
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
	public class FiltrosRuidosPeriodicos : CFormFerramenta
	{
		private GroupBox groupBoxFamilia, groupBoxParametros;
		private RadioButton radioButtonIdeal, radioButtonButterworth, radioButtonGaussiano;
		private Label labelCentros, labelRaio, labelOrdem;
		private TextBox textBoxCentros, textBoxRaio, textBoxOrdem;
		private Button buttonAbrirFiltrar;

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
			// Pairs are split on ';' and the coordinates on ','. Empty segments are dropped, so
			// "0, 32;; 10, -5" gives (0, 32) and (10, -5). Any segment with other than two parts
			// throws.
			List<Point> listaCentros = new List<Point>();
			foreach (string strPar in textBoxCentros.Text.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
			{
				string[] strsUV = strPar.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
				if (strsUV.Length != 2)
					throw new Exception(string.Format("Centro inválido: \"{0}\". Use u, v; u, v; ...", strPar.Trim()));
				listaCentros.Add(new Point(CConverteMistas.ToInt(strsUV[0].Trim()), CConverteMistas.ToInt(strsUV[1].Trim())));
			}
			// Text with no pairs at all, such as an empty box, is rejected here.
			if (listaCentros.Count == 0)
				throw new Exception("Entre com ao menos um centro (u, v)!");
			return listaCentros;
		}

		private void ButtonAbrirFiltrar_Click(object sender, EventArgs e)
		{
			try
			{
				// The centres are parsed first, so bad centre text fails before any file is asked
				// for.
				List<Point> listaCentros = ObtemCentros();
				float raio = (float)CConverteMistas.ToDouble(textBoxRaio.Text);
				float ordem = (float)CConverteMistas.ToDouble(textBoxOrdem.Text);
				if (raio <= 0f)
					throw new Exception("O raio dos entalhes deve ser maior que zero!");
				bool bIdeal = radioButtonIdeal.Checked, bButterworth = radioButtonButterworth.Checked;
				// This high-pass function takes the distance from one notch centre. The Gaussian
				// variant receives its square, as in FiltrosEspectrais.
				Func<float, float> fPassaAlta = desvio => bIdeal ? CMatematica.FuncaoFiltroPassaAltaIdeal(1f, 0f, desvio, raio)
					: bButterworth ? CMatematica.FuncaoFiltroPassaAltaButterworth(1f, 0f, desvio, raio, ordem)
					: CMatematica.FuncaoFiltroPassaAltaGaussiano(1f, 0f, desvio * desvio, raio);
				// h starts at 1, and each centre contributes two factors: one at (u0, v0) and one
				// at (-u0, -v0). With the default centre (0, 32), the offset (0, 32) lies at
				// distance 0 from the first notch. A centre of (0, 0) applies the same factor
				// twice.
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
				FiltrosEspectrais.AbreFiltraEVisualiza(this, "Abrir Imagem para Remoção de Ruídos Periódicos...", "Removendo os ruídos periódicos da imagem...", fH, false);
			}
			catch (Exception excp)
			{
				RestabeleceLegendaCursorPadroes(strPadrao);
				MessageBox.Show(excp.Message);
			}
		}

		#region Designer

		/// <summary>
		/// The defaults are Butterworth, one centre at (0, 32), D0 = 5 and n = 2.
		/// </summary>
		private void InitializeComponent()
		{
			groupBoxFamilia = new GroupBox() { Location = new Point(12, 12), Size = new Size(330, 50), Text = "Função de Transferência dos Entalhes", TabIndex = 0 };
			radioButtonIdeal = new RadioButton() { Location = new Point(10, 20), Size = new Size(90, 22), Text = "Ideal" };
			radioButtonButterworth = new RadioButton() { Location = new Point(105, 20), Size = new Size(110, 22), Text = "Butterworth", Checked = true };
			radioButtonGaussiano = new RadioButton() { Location = new Point(220, 20), Size = new Size(100, 22), Text = "Gaussiano" };
			groupBoxFamilia.Controls.AddRange(new Control[] { radioButtonIdeal, radioButtonButterworth, radioButtonGaussiano });
			groupBoxParametros = new GroupBox() { Location = new Point(12, 70), Size = new Size(330, 110), Text = "Entalhes", TabIndex = 1 };
			labelCentros = CriaRotulo(10, 20, 120, "Centros (u, v; ...):");
			labelRaio = CriaRotulo(10, 48, 220, "Raio D0 (pixels):");
			labelOrdem = CriaRotulo(10, 76, 220, "Ordem n (Butterworth):");
			textBoxCentros = CriaCaixaTexto(140, 20, 170, 0, "0, 32");
			textBoxRaio = CriaCaixaTexto(240, 48, 70, 1, "5");
			textBoxOrdem = CriaCaixaTexto(240, 76, 70, 2, "2");
			groupBoxParametros.Controls.AddRange(new Control[] { labelCentros, labelRaio, labelOrdem, textBoxCentros, textBoxRaio, textBoxOrdem });
			buttonAbrirFiltrar = new Button() { Location = new Point(32, 190), Size = new Size(290, 32), Text = "Abrir &Arquivo e Filtrar", TabIndex = 2 };
			buttonAbrirFiltrar.Click += new EventHandler(ButtonAbrirFiltrar_Click);
			MontaJanela("Filtros de Ruídos Periódicos (Rejeita-Entalhe)", new Size(354, 234), buttonAbrirFiltrar, false,
				groupBoxFamilia, groupBoxParametros, buttonAbrirFiltrar);
		}

		#endregion
	}
}
