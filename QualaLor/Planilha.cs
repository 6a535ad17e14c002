using System;
using System.Collections;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace QualaLor
{
	/// <summary>
	/// Table dialog. The rows (CLinhaWF) are shown in a DataGrid, one column per name, and can be
	/// edited. Apply sets bCalcular, leaves the edited rows in listaSaida and, when the table holds
	/// at least four numbers, the first four of them (X, Y, largura, altura) in retCorte.
	/// </summary>
	public class Planilha : CForm
	{
		/// <summary>
		/// Column widths in percent used by the four-column tables (name and three values).
		/// </summary>
		public static int[] vtiLargurasColunas = new int[] { 40, 20, 20, 20 };

		public ArrayList listaSaida;
		public Rectangle retCorte;

		private ArrayList listaEntrada;
		private DataGrid dataGrid;
		private Label labelLegenda;
		private Button buttonCalcular;
		private System.ComponentModel.IContainer components = null;

		#region Construtores

		private Planilha(Icon icone)
		{
			InitializeComponent();
			Icon = icone;
		}
		public Planilha(Icon icone, ArrayList listaEntrada, string strLegendaJanela, string[] strsNomesColunas, int[] vtiLargurasColunasPorCento = null)
			: this(icone)
		{
			Text = strLegendaJanela;
			strPadrao = Text;
			PreencheTabela(listaEntrada, strsNomesColunas, vtiLargurasColunasPorCento);
		}
		/// <summary>
		/// STRColunas is the window title, STRLinhas the legend over the table and STRFatias the
		/// text of the apply button; empty entries keep the defaults.
		/// </summary>
		private Planilha(Icon icone, CSzs3D szs3_LegJanLegTabBotao, ArrayList listaEntrada, string[] strsNomesColunas, int[] vtiLargurasColunasPorCento)
			: this(icone, listaEntrada, szs3_LegJanLegTabBotao.STRColunas, strsNomesColunas, vtiLargurasColunasPorCento)
		{
			if (!string.IsNullOrEmpty(szs3_LegJanLegTabBotao.STRLinhas))
			{
				labelLegenda.Text = szs3_LegJanLegTabBotao.STRLinhas;
				labelLegenda.Visible = true;
			}
			if (!string.IsNullOrEmpty(szs3_LegJanLegTabBotao.STRFatias))
				buttonCalcular.Text = szs3_LegJanLegTabBotao.STRFatias;
		}
		public Planilha(Icon icone, ArrayList listaEntrada, CSzs3D szs3_LegJanLegTabBotao, string[] strsNomesColunas, int[] vtiLargurasColunasPorCento = null)
			: this(icone, szs3_LegJanLegTabBotao, listaEntrada, strsNomesColunas, vtiLargurasColunasPorCento) { }

		public Planilha(Icon icone, string[,] mts2dEntrada, string strLegendaJanela, string[] strsNomesColunas, int[] vtiLargurasColunasPorCento = null)
			: this(icone, ToArrayList(mts2dEntrada), strLegendaJanela, strsNomesColunas, vtiLargurasColunasPorCento) { }
		public Planilha(Icon icone, string[,] mts2dEntrada, CSzs3D szs3_LegJanLegTabBotao, string[] strsNomesColunas, int[] vtiLargurasColunasPorCento = null)
			: this(icone, szs3_LegJanLegTabBotao, ToArrayList(mts2dEntrada), strsNomesColunas, vtiLargurasColunasPorCento) { }

		public Planilha(Icon icone, double[,] mtr2dEntrada, CSzs3D szs3_LegJanLegTabBotao, string[] strsNomesColunas, int[] vtiLargurasColunasPorCento = null)
			: this(icone, szs3_LegJanLegTabBotao, ToArrayList(mtr2dEntrada), strsNomesColunas, vtiLargurasColunasPorCento) { }

		/// <summary>
		/// Shows the location and the dimensions of a volume of interest.
		/// </summary>
		public Planilha(Icon icone, VolumeOfInterest voi, CSzs3D szs3_LegJanLegTabBotao, string[] strsNomesColunas)
			: this(icone, szs3_LegJanLegTabBotao, ToArrayList(voi), strsNomesColunas, null) { }

		/// <summary>
		/// Shows the location and the dimensions of a box.
		/// </summary>
		public Planilha(Icon icone, paralelepipedo volume, CSzs3D szs3_LegJanLegTabBotao, string[] strsNomesColunas)
			: this(icone, szs3_LegJanLegTabBotao, ToArrayList(volume), strsNomesColunas, null) { }

		#endregion

		#region Conversões para linhas da tabela

		private static ArrayList ToArrayList(string[,] mts2dEntrada)
		{
			ArrayList lista = new ArrayList(mts2dEntrada.GetLength(0));
			for (int i = 0; i < mts2dEntrada.GetLength(0); i++)
				lista.Add(new CLinhaWF(mts2dEntrada, i));
			return lista;
		}
		private static ArrayList ToArrayList(double[,] mtr2dEntrada)
		{
			ArrayList lista = new ArrayList(mtr2dEntrada.GetLength(0));
			for (int i = 0; i < mtr2dEntrada.GetLength(0); i++)
			{
				double[] vtrLinha = new double[mtr2dEntrada.GetLength(1)];
				for (int j = 0; j < vtrLinha.Length; j++)
					vtrLinha[j] = mtr2dEntrada[i, j];
				lista.Add(new CLinhaWF(vtrLinha));
			}
			return lista;
		}
		private static ArrayList ToArrayList(VolumeOfInterest voi)
		{
			return new ArrayList()
			{
				new CLinhaWF("Localização", voi.Cmin.ToString(), voi.Lmin.ToString(), voi.Fmin.ToString()),
				new CLinhaWF("Dimensões", voi.Colunas.ToString(), voi.Linhas.ToString(), voi.Fatias.ToString()),
			};
		}
		private static ArrayList ToArrayList(paralelepipedo volume)
		{
			return new ArrayList()
			{
				new CLinhaWF("Localização", volume.PTR3DLocalizacao.X.ToString(), volume.PTR3DLocalizacao.Y.ToString(), volume.PTR3DLocalizacao.Z.ToString()),
				new CLinhaWF("Dimensões", volume.SIZEI3D.Colunas.ToString(), volume.SIZEI3D.Linhas.ToString(), volume.SIZEI3D.Fatias.ToString()),
			};
		}

		#endregion

		private void PreencheTabela(ArrayList listaEntrada, string[] strsNomesColunas, int[] vtiLargurasColunasPorCento)
		{
			this.listaEntrada = listaEntrada;
			if (vtiLargurasColunasPorCento != null && vtiLargurasColunasPorCento.Length >= strsNomesColunas.Length)
				CLinhaWF.Estilos(ref dataGrid, strsNomesColunas, vtiLargurasColunasPorCento);
			else
				CLinhaWF.Estilos(ref dataGrid, strsNomesColunas);
			dataGrid.DataSource = listaEntrada;
		}

		private void ButtonCalcular_Click(object sender, EventArgs e)
		{
			// A cell still being edited is written back to its row before the rows are read.
			if (dataGrid.DataSource != null)
				BindingContext[dataGrid.DataSource].EndCurrentEdit();
			listaSaida = listaEntrada;
			retCorte = ObtemRetangulo(listaSaida);
			bCalcular = true;
			Close();
		}

		/// <summary>
		/// The first four numeric cells, read row by row, give X, Y, width and height. A table
		/// with fewer numbers gives an empty rectangle.
		/// </summary>
		private static Rectangle ObtemRetangulo(ArrayList lista)
		{
			int[] vti = new int[4];
			int n = 0;
			if (lista != null)
				foreach (object obj in lista)
				{
					CLinhaWF linha = obj as CLinhaWF;
					if (linha == null || linha.Cells == null)
						continue;
					for (int j = 0; j < linha.Cells.Length && n < 4; j++)
						if (double.TryParse((linha.Cells[j] ?? string.Empty).Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out double valor))
							vti[n++] = (int)valor;
					if (n == 4)
						return new Rectangle(vti[0], vti[1], vti[2], vti[3]);
				}
			return Rectangle.Empty;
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
			labelLegenda = new Label();
			dataGrid = new DataGrid();
			buttonCalcular = new Button();
			((System.ComponentModel.ISupportInitialize)dataGrid).BeginInit();
			this.SuspendLayout();
			// 
			// labelLegenda
			// 
			labelLegenda.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
			labelLegenda.Location = new Point(12, 9);
			labelLegenda.Name = "labelLegenda";
			labelLegenda.Size = new Size(560, 20);
			labelLegenda.TextAlign = ContentAlignment.MiddleLeft;
			labelLegenda.Visible = false;
			// 
			// dataGrid
			// 
			dataGrid.CaptionVisible = false;
			dataGrid.DataMember = "";
			dataGrid.HeaderForeColor = SystemColors.ControlText;
			dataGrid.Location = new Point(12, 32);
			dataGrid.Name = "dataGrid";
			dataGrid.RowHeadersVisible = false;
			dataGrid.Size = new Size(560, 300);
			dataGrid.TabIndex = 0;
			// 
			// buttonCalcular
			// 
			buttonCalcular.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
			buttonCalcular.Location = new Point(222, 342);
			buttonCalcular.Name = "buttonCalcular";
			buttonCalcular.Size = new Size(140, 30);
			buttonCalcular.TabIndex = 1;
			buttonCalcular.Text = "&Calcular";
			buttonCalcular.Click += new EventHandler(ButtonCalcular_Click);
			// 
			// Planilha
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			ClientSize = new Size(584, 384);
			this.Controls.Add(labelLegenda);
			this.Controls.Add(dataGrid);
			this.Controls.Add(buttonCalcular);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			this.Name = "Planilha";
			StartPosition = FormStartPosition.CenterParent;
			this.Text = "Planilha";
			((System.ComponentModel.ISupportInitialize)dataGrid).EndInit();
			this.ResumeLayout(false);
		}

		#endregion
	}
}
