/*
 * Dialog for the Gaussian homomorphic filter. The click handler reads D0, γL, γH and c, and builds
 * the gain as a function of the distance from F(0, 0). It then calls
 * FiltrosEspectrais.AbreFiltraEVisualiza with bHomomorfico true, so the filter is applied to ln(1
 * + f).
 */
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
	public class FiltrosHomomorficos : CFormFerramenta
	{
		private GroupBox groupBoxParametros;
		private Label labelRaio, labelGamaL, labelGamaH, labelC;
		private TextBox textBoxRaio, textBoxGamaL, textBoxGamaH, textBoxC;
		private Button buttonAbrirFiltrar;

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
				// Only the radius is checked; γL, γH and c are passed on as entered.
				if (raio <= 0f)
					throw new Exception("O raio de corte deve ser maior que zero!");
				// The distance is computed from the offsets, for example du = 6 and dv = 8 give
				// 10. The final true selects the log/exp path.
				FiltrosEspectrais.AbreFiltraEVisualiza(this, "Abrir Imagem para Filtragem Homomórfica...", "Filtrando a imagem (filtro homomórfico)...",
					(du, dv) => CMatematica.FuncaoFiltroHomomorficoGaussiano((float)Math.Sqrt(du * du + dv * dv), raio, gamaL, gamaH, c), true);
			}
			catch (Exception excp)
			{
				// The wait cursor may already be set when an error is raised, so it is restored
				// here.
				RestabeleceLegendaCursorPadroes(strPadrao);
				MessageBox.Show(excp.Message);
			}
		}

		#region Designer

		private void InitializeComponent()
		{
			groupBoxParametros = new GroupBox() { Location = new Point(12, 12), Size = new Size(330, 140), Text = "Parâmetros do Filtro Homomórfico Gaussiano", TabIndex = 0 };
			labelRaio = CriaRotulo(10, 20, 220, "Raio de corte D0 (pixels):");
			labelGamaL = CriaRotulo(10, 48, 220, "γL (baixas frequências):");
			labelGamaH = CriaRotulo(10, 76, 220, "γH (altas frequências):");
			labelC = CriaRotulo(10, 104, 220, "c (inclinação):");
			textBoxRaio = CriaCaixaTexto(240, 20, 70, 0, "30");
			textBoxGamaL = CriaCaixaTexto(240, 48, 70, 1, "0.5");
			textBoxGamaH = CriaCaixaTexto(240, 76, 70, 2, "2");
			textBoxC = CriaCaixaTexto(240, 104, 70, 3, "1");
			groupBoxParametros.Controls.AddRange(new Control[] { labelRaio, labelGamaL, labelGamaH, labelC, textBoxRaio, textBoxGamaL, textBoxGamaH, textBoxC });
			buttonAbrirFiltrar = new Button() { Location = new Point(32, 162), Size = new Size(290, 32), Text = "Abrir &Arquivo e Filtrar", TabIndex = 1 };
			buttonAbrirFiltrar.Click += new EventHandler(ButtonAbrirFiltrar_Click);
			MontaJanela("Filtro Homomórfico", new Size(354, 206), buttonAbrirFiltrar, false, groupBoxParametros, buttonAbrirFiltrar);
		}

		#endregion
	}
}
