using System;
using System.Drawing;
using System.Windows.Forms;

namespace QualaLor
{
	/// <summary>
	/// Asks for the walls to add around an SGI stack. Each of the six walls (columns on the left
	/// and on the right, rows above and below, slices in front and behind) has a thickness in
	/// voxels and an id. After apply, colecaoPtr2d_XCLF_YIDs holds the six walls in that order,
	/// with the thickness in X and the id in Y.
	/// </summary>
	public class AdicoesSGIXYZ : CFormFerramenta
	{
		public CPointCollection colecaoPtr2d_XCLF_YIDs;

		private static readonly string[] strsParedes = new string[]
		{
			"Colunas à esquerda:", "Colunas à direita:", "Linhas acima:", "Linhas abaixo:", "Fatias à frente:", "Fatias ao fundo:"
		};
		private TextBox[] vtTextBoxEspessuras;
		private TextBox[] vtTextBoxIds;
		private GroupBox groupBoxParedes;
		private Label labelEspessura, labelId;
		private Button buttonCalcular;

		public AdicoesSGIXYZ(Icon icone)
		{
			InitializeComponent();
			Icon = icone;
			strPadrao = Text;
		}

		private void ButtonCalcular_Click(object sender, EventArgs e)
		{
			CPointCollection colecao = new CPointCollection();
			try
			{
				for (int i = 0; i < strsParedes.Length; i++)
				{
					int espessura = CConverteMistas.ToInt(vtTextBoxEspessuras[i].Text);
					int id = CConverteMistas.ToInt(vtTextBoxIds[i].Text);
					if (espessura < 0)
						throw new Exception(string.Format("A espessura \"{0}\" não pode ser negativa!", strsParedes[i]));
					if (id < byte.MinValue || id > byte.MaxValue)
						throw new Exception(string.Format("O id \"{0}\" deve estar entre 0 e 255!", strsParedes[i]));
					colecao.Add(new System.Windows.Point(espessura, id));
				}
			}
			catch (Exception excp)
			{
				MessageBox.Show(excp.Message);
				return;
			}
			colecaoPtr2d_XCLF_YIDs = colecao;
			bCalcular = true;
			Close();
		}

		#region Designer

		private void InitializeComponent()
		{
			groupBoxParedes = new GroupBox() { Location = new Point(12, 12), Size = new Size(330, 230), Text = "Paredes Adicionadas à Pilha SGI", TabIndex = 0 };
			labelEspessura = new Label() { Location = new Point(150, 18), Size = new Size(80, 20), Text = "Espessura", TextAlign = ContentAlignment.MiddleCenter };
			labelId = new Label() { Location = new Point(240, 18), Size = new Size(80, 20), Text = "Id", TextAlign = ContentAlignment.MiddleCenter };
			groupBoxParedes.Controls.Add(labelEspessura);
			groupBoxParedes.Controls.Add(labelId);
			vtTextBoxEspessuras = new TextBox[strsParedes.Length];
			vtTextBoxIds = new TextBox[strsParedes.Length];
			for (int i = 0; i < strsParedes.Length; i++)
			{
				int y = 42 + 30 * i;
				groupBoxParedes.Controls.Add(CriaRotulo(10, y, 135, strsParedes[i]));
				vtTextBoxEspessuras[i] = CriaCaixaTexto(160, y, 60, 2 * i, "1");
				vtTextBoxIds[i] = CriaCaixaTexto(250, y, 60, 2 * i + 1, "0");
				groupBoxParedes.Controls.Add(vtTextBoxEspessuras[i]);
				groupBoxParedes.Controls.Add(vtTextBoxIds[i]);
			}
			buttonCalcular = new Button() { Location = new Point(102, 252), Size = new Size(150, 30), Text = "&Calcular", TabIndex = 1 };
			buttonCalcular.Click += new EventHandler(ButtonCalcular_Click);
			MontaJanela("Adicionar Linhas, Colunas e/ou Fatias em uma Pilha SGI", new Size(354, 294), buttonCalcular, false, groupBoxParedes, buttonCalcular);
			// A dialog: its own border, centred on the window that opens it.
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;
		}

		#endregion
	}
}
