using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Media;
using System.Windows.Media.Media3D;

namespace QualaLor
{
	public class FormaCLF : CForm
	{
		private System.ComponentModel.IContainer components = null;
		public bool bFecharPrograma = false;
		public char cSeparador = CStringMistas.cEspacoBranco;
		private string[] strs3;
		public TextBox textBoxColunas;
		public TextBox textBoxLinhas;
		public TextBox textBoxFatias;
		public Label labelColunas;
		public Label labelLinhas;
		public Label labelFatias;
		public Button buttonCalcular;

		public int Length { get; } = 3;

		public FormaCLF(Icon icone)
		{
			InitializeComponent();
			this.Icon = icone;
		}
		/// <summary>
		/// Single-row form: STRColunas becomes the title, STRLinhas the label and STRFatias the
		/// initial value; only the first field is shown.
		/// </summary>
		public FormaCLF(Icon icone, AxisLabels3D szs3_LegJanLegCValC)
			: this(icone)
		{
			this.Text = szs3_LegJanLegCValC.STRColunas;
			labelColunas.Text = szs3_LegJanLegCValC.STRLinhas;
			labelLinhas.Visible = false;
			labelFatias.Visible = false;
			textBoxColunas.Text = szs3_LegJanLegCValC.STRFatias;
			textBoxLinhas.Visible = false;
			textBoxFatias.Visible = false;
		}
		public FormaCLF(Icon icone, AxisLabels3D szs3_LegJanLegCValC, char cSeparador) : this(icone, szs3_LegJanLegCValC) => this.cSeparador = cSeparador;
		/// <summary>
		/// ReorganizaJanela runs after the chained constructor has filled the texts, so it only
		/// moves and resizes controls.
		/// </summary>
		public FormaCLF(Icon icone, Point3D ptr3dLarguras_FclfTextBoxLabel, AxisLabels3D szs3_LegJanLegClValC)
			: this(icone, szs3_LegJanLegClValC) => ReorganizaJanela(ptr3dLarguras_FclfTextBoxLabel);
		public FormaCLF(Icon icone, Point3D ptr3dLarguras_FclfTextBoxLabel, AxisLabels3D szs3_LegJanLegClValC, char cSeparador)
			: this(icone, szs3_LegJanLegClValC, cSeparador) => ReorganizaJanela(ptr3dLarguras_FclfTextBoxLabel);
		public FormaCLF(Icon icone, AxisLabels3D[] vtszs3_0Leg0_Labels_Valores)
			: this(icone)
		{
			// With exactly three rows, row 0 gives the title (the first non-empty of its three
			// fields), row 1 the labels and row 2 the values. Any other length uses row 0 for
			// labels and row 1 for values and keeps the designer title, so at least two rows are
			// needed.
			if (vtszs3_0Leg0_Labels_Valores.Length == 3)
			{
				if (CStringMistas.EStringNaoNulaENaoVazia(vtszs3_0Leg0_Labels_Valores[0].STRColunas))
					this.Text = vtszs3_0Leg0_Labels_Valores[0].STRColunas;
				else if (CStringMistas.EStringNaoNulaENaoVazia(vtszs3_0Leg0_Labels_Valores[0].STRLinhas))
					this.Text = vtszs3_0Leg0_Labels_Valores[0].STRLinhas;
				else if (CStringMistas.EStringNaoNulaENaoVazia(vtszs3_0Leg0_Labels_Valores[0].STRFatias))
					this.Text = vtszs3_0Leg0_Labels_Valores[0].STRFatias;
				labelColunas.Text = vtszs3_0Leg0_Labels_Valores[1].STRColunas;
				labelLinhas.Text = vtszs3_0Leg0_Labels_Valores[1].STRLinhas;
				labelFatias.Text = vtszs3_0Leg0_Labels_Valores[1].STRFatias;
				textBoxColunas.Text = vtszs3_0Leg0_Labels_Valores[2].STRColunas;
				textBoxLinhas.Text = vtszs3_0Leg0_Labels_Valores[2].STRLinhas;
				// A row or slice with no initial value is hidden, which also drops it from the
				// empty check in Apply.
				if (string.IsNullOrEmpty(textBoxLinhas.Text))
					textBoxLinhas.Visible = false;
				textBoxFatias.Text = vtszs3_0Leg0_Labels_Valores[2].STRFatias;
				if (string.IsNullOrEmpty(textBoxFatias.Text))
					textBoxFatias.Visible = false;
			}
			else
			{
				labelColunas.Text = vtszs3_0Leg0_Labels_Valores[0].STRColunas;
				labelLinhas.Text = vtszs3_0Leg0_Labels_Valores[0].STRLinhas;
				labelFatias.Text = vtszs3_0Leg0_Labels_Valores[0].STRFatias;
				textBoxColunas.Text = vtszs3_0Leg0_Labels_Valores[1].STRColunas;
				textBoxLinhas.Text = vtszs3_0Leg0_Labels_Valores[1].STRLinhas;
				if (string.IsNullOrEmpty(textBoxLinhas.Text))
					textBoxLinhas.Visible = false;
				textBoxFatias.Text = vtszs3_0Leg0_Labels_Valores[1].STRFatias;
				if (string.IsNullOrEmpty(textBoxFatias.Text))
					textBoxFatias.Visible = false;
			}
		}
		public FormaCLF(Icon icone, AxisLabels3D[] vtszs3_MaisDeTresElementos,
			int nColunaLegJanela0, int nColunaLegs0, int nColunaVals0)
			: this(icone)
		{
			// The title comes from the STRLinhas field of the chosen row.
			this.Text = vtszs3_MaisDeTresElementos[nColunaLegJanela0].STRLinhas;
			labelColunas.Text = vtszs3_MaisDeTresElementos[nColunaLegs0].STRColunas;
			labelLinhas.Text = vtszs3_MaisDeTresElementos[nColunaLegs0].STRLinhas;
			labelFatias.Text = vtszs3_MaisDeTresElementos[nColunaLegs0].STRFatias;
			textBoxColunas.Text = vtszs3_MaisDeTresElementos[nColunaVals0].STRColunas;
			textBoxLinhas.Text = vtszs3_MaisDeTresElementos[nColunaVals0].STRLinhas;
			if (string.IsNullOrEmpty(textBoxLinhas.Text))
				textBoxLinhas.Visible = false;
			textBoxFatias.Text = vtszs3_MaisDeTresElementos[nColunaVals0].STRFatias;
			if (string.IsNullOrEmpty(textBoxFatias.Text))
				textBoxFatias.Visible = false;
		}
		public FormaCLF(Icon icone, Point3D ptr3dLarguras_FclfTextBoxLabel, AxisLabels3D[] vtszs3_0Leg0_Labels_Valores)
			: this(icone, vtszs3_0Leg0_Labels_Valores) => ReorganizaJanela(ptr3dLarguras_FclfTextBoxLabel);
		public FormaCLF(Icon icone, AxisLabels3D[] vtszs3_0Leg0_Labels_Valores, char cSeparador) : this(icone, vtszs3_0Leg0_Labels_Valores) => this.cSeparador = cSeparador;
		public FormaCLF(Icon icone, string strLegendaJanela, AxisLabels3D szs3Labels, AxisLabels3D szs3dValores)
			: this(icone)
		{
			this.Text = strLegendaJanela;
			labelColunas.Text = szs3Labels.STRColunas;
			labelLinhas.Text = szs3Labels.STRLinhas;
			labelFatias.Text = szs3Labels.STRFatias;
			textBoxColunas.Text = szs3dValores.STRColunas;
			textBoxLinhas.Text = szs3dValores.STRLinhas;
			textBoxFatias.Text = szs3dValores.STRFatias;
		}

		private void SizeColunaLinhaFatia_Load(object sender, EventArgs e)
		{
			ContextMenuStrip = CControlesWF.AdicionaMenuDeContexto_Pt(new bool[] { false, false, true, true, true, true }, MenuContextoToolStripMenuItem_Click);
		}
		private void MenuContextoToolStripMenuItem_Click(object sender, EventArgs e) => SalvarImagemJanelaOuFechar(new Point(Width, 0), sender);
		private void ButtonCalcular_Click(object sender, EventArgs e)
		{
			TextBox txtbForaDoIntervalo = null;
			try
			{
				// Only visible boxes are checked, in the order columns, rows, slices, so only the
				// first empty one is reported and focused. Hidden boxes are still copied below,
				// even if empty.
				if (textBoxColunas.Visible && string.IsNullOrEmpty(textBoxColunas.Text))
				{
					txtbForaDoIntervalo = textBoxColunas;
					throw new Exception("Entre com dados!");
				}
				else if (textBoxLinhas.Visible && string.IsNullOrEmpty(textBoxLinhas.Text))
				{
					txtbForaDoIntervalo = textBoxLinhas;
					throw new Exception("Entre com dados!");
				}
				else if (textBoxFatias.Visible && string.IsNullOrEmpty(textBoxFatias.Text))
				{
					txtbForaDoIntervalo = textBoxFatias;
					throw new Exception("Entre com dados!");
				}
				// All three texts are stored, hidden ones included, so ToArray1DSingle always
				// receives three entries.
				strs3 = new string[] { textBoxColunas.Text, textBoxLinhas.Text, textBoxFatias.Text };
			}
			catch (Exception e1)
			{
				MessageBox.Show(e1.Message);
				txtbForaDoIntervalo.Focus();
				return;
			}
			// bCalcular is set before Close so that the FormClosing handler sees a normal apply
			// and skips the exit prompt.
			bCalcular = true;
			Close();
		}

		private void SizeColunaLinhaFatia_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Any close that is not an apply, such as the title bar button, asks whether to quit
			// the whole application; answering No still lets this dialog close.
			if (!bCalcular && !bFecharPrograma)
			{
				DialogResult dresResultado = MessageBox.Show("Deseja fecha o programa?", "Atenção!", MessageBoxButtons.YesNo);
				if (dresResultado == DialogResult.Yes)
				{
					Cursor = Cursors.Default;
					// The flag is set before Application.Exit because Exit raises FormClosing
					// again on open forms, and this handler must not ask a second time.
					bFecharPrograma = true;
					Application.Exit();
				}
			}
		}
		/// <summary>
		/// Method: Converte para WPF Point
		/// </summary>
		/// <returns>return System.Windows.Point</returns>
		public System.Windows.Point ToPointWPF() => new System.Windows.Point(CConverteWF.ToDouble(textBoxColunas), CConverteWF.ToDouble(textBoxLinhas));
		/// <summary>
		/// Method: Converte para WF Point
		/// </summary>
		/// <returns>return System.Drawing.Point</returns>
		public Point ToPointWF() => new Point(CConverteWF.ToInt(textBoxColunas), CConverteWF.ToInt(textBoxLinhas));
		/// <summary>
		/// Method: Converte para double a primeira caixa de texto
		/// </summary>
		/// <returns>return a primeira caixa de texto convertida para double</returns>
		public double ToDouble() => CConverteMistas.ToDouble(this[0]);
		/// <summary>
		/// Method: Converte para double textBoxX
		/// </summary>
		/// <param name="NTextBox0">Index de textBox inicial de 0</param>
		/// <returns>return textBoxX convertida para double</returns>
		public double ToDouble(int NTextBox0) => CConverteMistas.ToDouble(this[NTextBox0]);
		/// <summary>
		/// Method: Converte para float a primeira caixa de texto
		/// </summary>
		/// <returns>return a primeira caixa de texto convertida para float</returns>
		public float ToSingle() => CConverteMistas.ToSingle(this[0]);
		/// <summary>
		/// Method: Converte para inteiro a primeira caixa de texto
		/// </summary>
		/// <returns>return a primeira caixa de texto convertida para inteiro</returns>
		public int ToInt() => CConverteMistas.ToInt(this[0]);
		/// <summary>
		/// Method: Converte para inteiro duas caixa de texto
		/// </summary>
		/// <param name="valorx">a primeira caixa de texto convertida para inteiro</param>
		/// <param name="valory">a segunda caixa de texto convertida para inteiro</param>
		public void ToInt(out int valorx, out int valory)
		{
			// Reads the first two text boxes directly, so it does not depend on Apply having been
			// clicked.
			Point p = ToPointWF();
			valorx = p.X;
			valory = p.Y;
		}
		/// <summary>
		/// Method: Converte para byte a primeira caixa de texto
		/// </summary>
		/// <returns>return a primeira caixa de texto convertida para byte</returns>
		public byte ToByte() => CConverteMistas.ToByte(this[0]);
		/// <summary>
		/// Method: Converte para byte textBoxX
		/// </summary>
		/// <param name="NTextBox0">Index de textBox inicial de 0</param>
		/// <returns>return textBoxX convertida para byte</returns>
		public byte ToByte(int NTextBox0) => CConverteMistas.ToByte(this[NTextBox0]);
		/// <summary>
		/// Method: Converte para inteiro textBoxX
		/// </summary>
		/// <param name="NTextBox0">Index de textBox inicial de 0</param>
		/// <returns>return textBoxX convertida para inteiro</returns>
		public int ToInt(int NTextBox0) => CConverteMistas.ToInt(this[NTextBox0]);
		/// <summary>
		/// Method: Converte para double textBoxX
		/// </summary>
		/// <param name="NTextBox0">Index de textBox inicial de 0</param>
		/// <returns>return textBoxX convertida para double</returns>
		public double ToDouble_TextBox(int NTextBox0) => CConverteMistas.ToDouble(this[NTextBox0]);
		/// <summary>
		/// Method: Converte para List de byte de textBoxX
		/// </summary>
		/// <param name="NTextBox0">Index de textBox inicial de 0</param>
		/// <returns>return textBoxX convertida para List de byte</returns>
		public List<byte> ToListByte_TextBox(int NTextBox0)
		{
			byte[] vtbyte1D = ToArray1DByte_TextBox(NTextBox0);
			List<byte> lbyt = new List<byte>();
			for (int n = 0; n < vtbyte1D.Length; n++)
				lbyt.Add(vtbyte1D[n]);
			return lbyt;
		}
		/// <summary>
		/// Method: Converte para Point3D de textBoxX
		/// </summary>
		/// <returns>return textBoxX convertida para Point3D</returns>
		public Point3D ToPoint3D() => CPoint3DCollection.ToPoint3D(this);
		/// <summary>
		/// Method: Converte para array de double de textBoxX
		/// </summary>
		/// <param name="NTextBox0">Index de textBox inicial de 0</param>
		/// <returns>return textBoxX convertida para array de double</returns>
		public double[] ToArray1DR_TextBox(int NTextBox0)
		{
			// Splits on cSeparador, which is a space unless a constructor set another character.
			string[] strs1D = CStringMistas.ToArray1DString(this[NTextBox0], cSeparador);
			double[] dbls1D = new double[strs1D.Length];
			for (int n = 0; n < dbls1D.Length; n++)
				dbls1D[n] = CConverteMistas.ToDouble(strs1D[n]);
			return dbls1D;
		}
		/// <summary>
		/// Method: Converte para array de int de textBoxX
		/// </summary>
		/// <param name="NTextBox0">Index de textBox inicial de 0</param>
		/// <returns>return textBoxX convertida para array de int</returns>
		public int[] ToArray1DInt_TextBox(int NTextBox0) => CConverteWF.ToArray1DInt(ToArray1DR_TextBox(NTextBox0));
		/// <summary>
		/// Method: Converte para array de byte de textBoxX
		/// </summary>
		/// <param name="NTextBox0">Index de textBox inicial de 0</param>
		/// <returns>return textBoxX convertida para array de byte</returns>
		public byte[] ToArray1DByte_TextBox(int NTextBox0) => CConverteWF.ToArray1DByte(ToArray1DR_TextBox(NTextBox0));
		/// <summary>
		/// Method: Converte para array de byte de textBoxX
		/// </summary>
		/// <param name="NTextBox0">Index de textBox inicial de 0</param>
		/// <returns>return textBoxX convertida para array de byte</returns>
		public byte[] ToArray1DByte_TextBox(int NTextBox0, char cSeparador)
		{
			// Runs of spaces are collapsed before splitting by the separator given here, which may
			// differ from cSeparador.
			string str = CStringMistas.StrComApenasUmEspaco(this[NTextBox0]);
			return CConverteWF.ToArray1DByte(str, cSeparador);
		}
		/// <summary>
		/// Method: Converte para array de byte de textBoxX
		/// </summary>
		/// <param name="NTextBox0">Index de textBox inicial de 0</param>
		/// <returns>return textBoxX convertida para array de byte</returns>
		public byte[] ToArray1DByte_TextBox(int NTextBox0, string strSeparador)
		{
			string str = CStringMistas.StrComApenasUmEspaco(this[NTextBox0]);
			return CConverteWF.ToArray1DByte(str, strSeparador);
		}
		/// <summary>
		/// Method: Converte para array de flutuante do formulário
		/// </summary>
		/// <returns>return array de flutuante do formulário</returns>
		public float[] ToArray1DSingle() => CConverteWF.ToArray1DSingle(strs3);
		/// <summary>
		/// Method: Converte para Point4D de textBoxX
		/// </summary>
		/// <param name="NTextBox0">Index de textBox inicial de 0</param>
		/// <returns>return textBoxX convertida para Point4D</returns>
		public Point4D ToPoint4D_TextBox(int NTextBox0)
		{
			// The box must hold at least four numbers split by cSeparador; extra numbers are
			// ignored, fewer make the array access throw.
			double[] arry1D = ToArray1DR_TextBox(NTextBox0);
			return new Point4D(arry1D[0], arry1D[1], arry1D[2], arry1D[3]);
		}

		/// <summary>
		/// X is the new form width; a zero Y or Z keeps the designer widths of text boxes or
		/// labels. The label and box pair is centred with integer division. Example: X = 800 with
		/// the designer widths 410 and 191 gives 400 - 300 = 100, so labels start at 100, boxes at
		/// 510 and the button at (800 - 133) / 2 = 333.
		/// </summary>
		private void ReorganizaJanela(Point3D ptr3dLarguras_FclfTextBoxLabel)
		{
			//no x do Point3D deve ficar a Width do formulário
			//no y do Point3D da para ajustar as Width de textBox
			//no z do Point3D da para ajustar as Width de label

			int nWidthJanela = (int)ptr3dLarguras_FclfTextBoxLabel.X;
			this.Width = nWidthJanela;
			if (ptr3dLarguras_FclfTextBoxLabel.Y != 0)
			{
				textBoxColunas.Width = (int)ptr3dLarguras_FclfTextBoxLabel.Y;
				textBoxLinhas.Width = textBoxColunas.Width;
				textBoxFatias.Width = textBoxColunas.Width;
			}
			if (ptr3dLarguras_FclfTextBoxLabel.Z != 0)
			{
				labelColunas.Width = (int)ptr3dLarguras_FclfTextBoxLabel.Z;
				labelLinhas.Width = labelColunas.Width;
				labelFatias.Width = labelColunas.Width;
			}
			int nWidthLabel = labelColunas.Width;
			int nRight5Margem = this.Width / 2 - (nWidthLabel + textBoxColunas.Width) / 2;
			labelColunas.Left = nRight5Margem;
			textBoxColunas.Left = nRight5Margem + nWidthLabel;
			labelLinhas.Left = nRight5Margem;
			textBoxLinhas.Left = nRight5Margem + nWidthLabel;
			labelFatias.Left = nRight5Margem;
			textBoxFatias.Left = nRight5Margem + nWidthLabel;
			// Math.Abs keeps the button left edge non-negative when the form is narrower than the
			// button: X = 100 gives 33 / 2 = 16.
			buttonCalcular.Left = Math.Abs(nWidthJanela - buttonCalcular.Width) / 2;
		}

		/// <summary>
		/// The getter reads the values copied by a successful Apply, so every member that goes
		/// through this indexer needs that click first; before it strs3 is still null. Only indices
		/// 0 to 2 (Length) pass the range check.
		/// </summary>
		public string this[int n]
		{
			get
			{
				if (n < 0 || n >= Length)
					throw new ArgumentOutOfRangeException("n", n, "n está fora do intervalo!");
				return strs3[n];
			}
			set => strs3[n] = value;
		}
		//########  MÉTODOS PADRÕES DE "OBJECT"  ########
		public override bool Equals(object obj)
		{
			if (!(obj is FormaCLF))
				return false;
			return Equals((FormaCLF)obj);
		}
		/// <summary>
		/// Compares array references, not contents: two forms are equal only when they share the
		/// same strs3 instance.
		/// </summary>
		public bool Equals(FormaCLF v) => strs3 == v.strs3;
		public override int GetHashCode() => strs3.GetHashCode();

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.buttonCalcular = new Button();
			this.labelColunas = new Label();
			this.textBoxColunas = new TextBox();
			this.textBoxLinhas = new TextBox();
			this.textBoxFatias = new TextBox();
			this.labelLinhas = new Label();
			this.labelFatias = new Label();
			this.SuspendLayout();
			// 
			// buttonCalcular
			// 
			this.buttonCalcular.Location = new System.Drawing.Point( 267, 111 );
			this.buttonCalcular.Name = "buttonCalcular";
			this.buttonCalcular.Size = new System.Drawing.Size( 133, 34 );
			this.buttonCalcular.TabIndex = 3;
			this.buttonCalcular.Text = "&Aplicar";
			this.buttonCalcular.Click += new EventHandler(this.ButtonCalcular_Click);
			// 
			// labelColunas
			// 
			this.labelColunas.Location = new System.Drawing.Point( 30, 17 );
			this.labelColunas.Name = "labelColunas";
			this.labelColunas.Size = new System.Drawing.Size( 410, 18 );
			this.labelColunas.TabIndex = 4;
			this.labelColunas.Text = "Colunas:";
			this.labelColunas.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// textBoxColunas
			// 
			this.textBoxColunas.Location = new System.Drawing.Point( 445, 15 );
			this.textBoxColunas.Name = "textBoxColunas";
			this.textBoxColunas.Size = new System.Drawing.Size( 191, 20 );
			this.textBoxColunas.TabIndex = 0;
			this.textBoxColunas.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// textBoxLinhas
			// 
			this.textBoxLinhas.Location = new System.Drawing.Point( 445, 43 );
			this.textBoxLinhas.Name = "textBoxLinhas";
			this.textBoxLinhas.Size = new System.Drawing.Size( 191, 20 );
			this.textBoxLinhas.TabIndex = 1;
			this.textBoxLinhas.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// textBoxFatias
			// 
			this.textBoxFatias.Location = new System.Drawing.Point( 445, 71 );
			this.textBoxFatias.Name = "textBoxFatias";
			this.textBoxFatias.Size = new System.Drawing.Size( 191, 20 );
			this.textBoxFatias.TabIndex = 2;
			this.textBoxFatias.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// labelLinhas
			// 
			this.labelLinhas.Location = new System.Drawing.Point( 30, 45 );
			this.labelLinhas.Name = "labelLinhas";
			this.labelLinhas.Size = new System.Drawing.Size( 410, 16 );
			this.labelLinhas.TabIndex = 5;
			this.labelLinhas.Text = "Linhas:";
			this.labelLinhas.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// labelFatias
			// 
			this.labelFatias.Location = new System.Drawing.Point( 30, 73 );
			this.labelFatias.Name = "labelFatias";
			this.labelFatias.Size = new System.Drawing.Size( 410, 16 );
			this.labelFatias.TabIndex = 6;
			this.labelFatias.Text = "Fatias:";
			this.labelFatias.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// FormaCLF
			// 
			this.AcceptButton = this.buttonCalcular;
			this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size( 666, 160 );
			this.Controls.Add( this.buttonCalcular );
			this.Controls.Add( this.labelColunas );
			this.Controls.Add( this.textBoxColunas );
			this.Controls.Add( this.textBoxLinhas );
			this.Controls.Add( this.textBoxFatias );
			this.Controls.Add( this.labelLinhas );
			this.Controls.Add( this.labelFatias );
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormaCLF";
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "Dados de Entrada";
			this.FormClosing += new FormClosingEventHandler(this.SizeColunaLinhaFatia_FormClosing);
			this.Load += new EventHandler(this.SizeColunaLinhaFatia_Load);
			this.ResumeLayout( false );
			this.PerformLayout();
		}
		#endregion
	}
}
