/*
 * Modal dialog that collects the parameters of a two-slice gray-level transformation and returns
 * them through its public fields. The constructor seeds FlagFuncao, sTopo, ptrA and ptrB with the
 * caller's defaults. Checking either radio button reads the text boxes, builds the two points for
 * that option, and closes the form if they pass its check. If they fail, the handler restores the
 * previous values, clears the radio button and keeps the dialog open.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace QualaLor
{
	/// <summary>
	/// Transformações lineares com fatia(s) em tons de cinza.
	/// </summary>
    public class TransFatiasCT : CForm
    {
		private GroupBox groupBox1;
		private TextBox textBoxSTOPO;
		private Label label2;
		private TextBox textBoxSBASE;
		private Label label5;
		private Label label4;
		private TextBox textBoxRB;
		private Label label1;
		private TextBox textBoxRA;
		private RadioButton radioButtonCTAltoIdentidade;
		private GroupBox groupBox2;
		private RadioButton radioButtonCTALTOCTBAIXO;

		// ---------------------------------------------------------
		/// <summary>
		/// Variáveis para uso em outros lugares
		/// </summary>
		// ---------------------------------------------------------
		public int FlagFuncao;
		/// <summary>
		/// These are read by the caller after the dialog closes. If the window is closed without an
		/// accepted choice, they keep the constructor values.
		/// </summary>
		public float sTopo;
		public PointF ptrA, ptrB;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private readonly System.ComponentModel.Container components = null;

		// ----------------------------------------------------------------------
		/// <summary>
		/// Contrutor da classe.
		/// </summary>
		/// <param name="icone">
		/// Ícone do sistema.
		/// </param>
		// ----------------------------------------------------------------------
		public TransFatiasCT(Icon icone, int FlagFuncao, float sTopo, PointF ptrA, PointF ptrB)
		{
			InitializeComponent();
			
			if (icone != null)
				this.Icon = icone;

			this.FlagFuncao = FlagFuncao;
			this.sTopo = sTopo;

			this.ptrA = ptrA;
			this.ptrB = ptrB;
		}// fim do construtor TransFatiasCT()

		/// <summary>
		/// Option 1 (FlagFuncao = 1) puts both points at output level sBase, as (rA, sBase) and
		/// (rB, sBase), and requires rA &lt; rB and sBase &lt; sTopo. For example, rA = 100, rB =
		/// 150, sBase = 20 and sTopo = 200 give (100, 20) and (150, 20), and the dialog closes.
		/// Non-numeric text makes Convert.ToSingle throw.
		/// </summary>
		private void radioButtonCTALTOCTBAIXO_CheckedChanged(object sender, System.EventArgs e)
		{
			int flagAnterior = FlagFuncao;
			float sTopoAnterior = sTopo;
			PointF ptrAAnterior = ptrA, ptrBAnterior = ptrB;
			FlagFuncao = 1;
  			this.textBoxSBASE.Enabled = true;

			this.ptrA = new PointF(Convert.ToSingle(this.textBoxRA.Text), Convert.ToSingle(this.textBoxSBASE.Text));
			// ptrA.Y already holds the sBase read on the line above.
			this.ptrB = new PointF(Convert.ToSingle(this.textBoxRB.Text), ptrA.Y);
			this.sTopo = Convert.ToSingle(this.textBoxSTOPO.Text);
			
			if (ptrA.X >= ptrB.X || ptrA.Y >= sTopo)
			{
				// Restore the values from before this attempt, so the caller never reads a
				// rejected set.
				FlagFuncao = flagAnterior;
				sTopo = sTopoAnterior;
				ptrA = ptrAAnterior;
				ptrB = ptrBAnterior;
				radioButtonCTALTOCTBAIXO.Checked = false;
				MessageBox.Show("rA > rB ou sBase >= sTopo!!! Digite outros valores.");
			}
			else
			{
				this.Close();
			}			
		}// fim do método radioButtonCTALTOCTBAIXO_CheckedChanged()

		/// <summary>
		/// Option 2 (FlagFuncao = 2) places both points on the identity line, as (rA, rA) and (rB,
		/// rB). sBase is neither read nor checked. For example, rA = 50 and rB = 80 give (50, 50)
		/// and (80, 80).
		/// </summary>
		private void radioButtonCTAltoIdentidade_CheckedChanged(object sender, System.EventArgs e)
		{
			int flagAnterior = FlagFuncao;
			float sTopoAnterior = sTopo;
			PointF ptrAAnterior = ptrA, ptrBAnterior = ptrB;
			FlagFuncao = 2;
			this.textBoxSBASE.Enabled = false;
			
			this.ptrA.X = Convert.ToSingle(this.textBoxRA.Text);
			this.ptrA.Y = ptrA.X;
			this.ptrB.X = Convert.ToSingle(this.textBoxRB.Text);
			this.ptrB.Y = ptrB.X;
			this.sTopo = Convert.ToSingle(this.textBoxSTOPO.Text);
			
			if (ptrA.X >= ptrB.X)
			{
				FlagFuncao = flagAnterior;
				sTopo = sTopoAnterior;
				ptrA = ptrAAnterior;
				ptrB = ptrBAnterior;
				// This option disabled sBase above, so it is enabled again when the option is
				// rejected.
				this.textBoxSBASE.Enabled = true;
				radioButtonCTAltoIdentidade.Checked = false;
				MessageBox.Show("rA >= rB!!! Digite outros valores.");
			}
			else
			{
				this.Close();
			}
		}// fim do método radioButtonCTAltoIdentidade_CheckedChanged()

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		// ------------------
		// Desenho do Form...
		// ------------------
		private void InitializeComponent()
		{
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.textBoxSTOPO = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.textBoxSBASE = new System.Windows.Forms.TextBox();
			this.label5 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.textBoxRB = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.textBoxRA = new System.Windows.Forms.TextBox();
			this.radioButtonCTAltoIdentidade = new System.Windows.Forms.RadioButton();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.radioButtonCTALTOCTBAIXO = new System.Windows.Forms.RadioButton();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.textBoxSTOPO);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.textBoxSBASE);
			this.groupBox1.Controls.Add(this.label5);
			this.groupBox1.Controls.Add(this.label4);
			this.groupBox1.Controls.Add(this.textBoxRB);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.textBoxRA);
			this.groupBox1.Location = new System.Drawing.Point(25, 104);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(216, 130);
			this.groupBox1.TabIndex = 1;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Dados de Entrada";
			// 
			// textBoxSTOPO
			// 
			this.textBoxSTOPO.Location = new System.Drawing.Point(112, 93);
			this.textBoxSTOPO.Name = "textBoxSTOPO";
			this.textBoxSTOPO.Size = new System.Drawing.Size(80, 20);
			this.textBoxSTOPO.TabIndex = 3;
			this.textBoxSTOPO.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(32, 93);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(80, 20);
			this.label2.TabIndex = 7;
			this.label2.Text = "sTopo:";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// textBoxSBASE
			// 
			this.textBoxSBASE.Location = new System.Drawing.Point(112, 67);
			this.textBoxSBASE.Name = "textBoxSBASE";
			this.textBoxSBASE.Size = new System.Drawing.Size(80, 20);
			this.textBoxSBASE.TabIndex = 2;
			this.textBoxSBASE.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(32, 67);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(80, 20);
			this.label5.TabIndex = 6;
			this.label5.Text = "sBase:";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(32, 41);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(80, 20);
			this.label4.TabIndex = 5;
			this.label4.Text = "rB:";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// textBoxRB
			// 
			this.textBoxRB.Location = new System.Drawing.Point(112, 41);
			this.textBoxRB.Name = "textBoxRB";
			this.textBoxRB.Size = new System.Drawing.Size(80, 20);
			this.textBoxRB.TabIndex = 1;
			this.textBoxRB.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(32, 15);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(80, 20);
			this.label1.TabIndex = 4;
			this.label1.Text = "rA:";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// textBoxRA
			// 
			this.textBoxRA.Location = new System.Drawing.Point(112, 15);
			this.textBoxRA.Name = "textBoxRA";
			this.textBoxRA.Size = new System.Drawing.Size(80, 20);
			this.textBoxRA.TabIndex = 0;
			this.textBoxRA.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// radioButtonCTAltoIdentidade
			// 
			this.radioButtonCTAltoIdentidade.Location = new System.Drawing.Point(16, 56);
			this.radioButtonCTAltoIdentidade.Name = "radioButtonCTAltoIdentidade";
			this.radioButtonCTAltoIdentidade.Size = new System.Drawing.Size(180, 24);
			this.radioButtonCTAltoIdentidade.TabIndex = 1;
			this.radioButtonCTAltoIdentidade.Text = "Valor Alto / Função Identidade";
			this.radioButtonCTAltoIdentidade.CheckedChanged += new System.EventHandler(this.radioButtonCTAltoIdentidade_CheckedChanged);
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.radioButtonCTAltoIdentidade);
			this.groupBox2.Controls.Add(this.radioButtonCTALTOCTBAIXO);
			this.groupBox2.Location = new System.Drawing.Point(25, 8);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(216, 88);
			this.groupBox2.TabIndex = 0;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Escolha uma Opção";
			// 
			// radioButtonCTALTOCTBAIXO
			// 
			this.radioButtonCTALTOCTBAIXO.Location = new System.Drawing.Point(16, 24);
			this.radioButtonCTALTOCTBAIXO.Name = "radioButtonCTALTOCTBAIXO";
			this.radioButtonCTALTOCTBAIXO.Size = new System.Drawing.Size(180, 24);
			this.radioButtonCTALTOCTBAIXO.TabIndex = 0;
			this.radioButtonCTALTOCTBAIXO.Text = "Valor Alto / Valor Baixo";
			this.radioButtonCTALTOCTBAIXO.CheckedChanged += new System.EventHandler(this.radioButtonCTALTOCTBAIXO_CheckedChanged);
			// 
			// TransFatiasCT
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(267, 243);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.groupBox2);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.MaximizeBox = false;
			this.Name = "TransFatiasCT";
			this.Text = "Dois Tipos de Fatias CT";
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.groupBox2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}// fim da classe TransFatiasCT
}// fim do namespace QualaLor
