/*
 * Window for gray-level image transformations. On construction it asks for an image file and shows
 * an information table with empty values. Each click on the calculate button reloads the file,
 * fills the table with the image's size and its minimum, mean and maximum gray levels, then
 * applies the checked transformation, asking for parameters in a secondary dialog where needed. A
 * produced image can be saved as PNG, which closes the form. A null result instead clears the
 * choice, and from then on checking a radio button runs the calculation at once.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Collections;

namespace QualaLor
{
	/// <summary>
	/// Transformações em tons de cinza.
	/// </summary>
	public class TransformacoesCT : QualaLor.CForm
	{
		private CBitmap cbmpEntrada;
		private CBitmap cbmpSaida;
		private readonly string[] strsPrimeiraColuna;
		/// <summary>
		/// This is set only when the constructor's file dialog returns OK; otherwise it stays null,
		/// along with strsPrimeiraColuna.
		/// </summary>
		private readonly string strNomeCompletoArquivoJPG;
		private System.Windows.Forms.RadioButton radioButtonLinear0;
		private Button buttonFecharPrograma;
		private RadioButton radioButtonPlanosBits0;
		private RadioButton radioButtonPlanosBits;
		private RadioButton radioButtonFatiasCT;
		private RadioButton radioButtonTresFuncoesLineares;
		private GroupBox groupBoxTrans;
		private RadioButton radioButtonPotencial;
		private System.Windows.Forms.RadioButton radioButtonLinear;
		private System.Windows.Forms.RadioButton radioButtonLogLinear;
		private System.Windows.Forms.RadioButton radioButtonExp;
		private System.Windows.Forms.RadioButton radioButtonLogSaturacao;
		private System.Windows.Forms.RadioButton radioButtonNegativa;
		private System.Windows.Forms.Button buttonCalcular;
		/// <summary>
		/// This becomes true once a transformation yields no image and is never reset.
		/// </summary>
		private bool bSegundaChamada = false;
		private System.Windows.Forms.DataGrid dataGridEntrada;
		/// <summary>
		/// Last radio button that raised CheckedChanged, which may be one that was just unchecked.
		/// </summary>
		private RadioButton radioButtonMarcado = null;
		private readonly System.ComponentModel.Container components = null;

		// ----------------------------------------------------------------------
		/// <summary>
		/// Construtor da classe.
		/// </summary>
		/// <param name="icone">
		/// Ícone do programa.
		/// </param>
		// ----------------------------------------------------------------------
		public TransformacoesCT(Icon icone)
		{
			InitializeComponent();

			this.Icon = icone;

			OpenFileDialog openFileDialogImagemColorida = CBitmap.CriaOpenFileDialogBMP("Abrir a imagem monocromática a ser transformada...");

			
			// criado aqui para a tabela aparecer imediatamente...
			if (openFileDialogImagemColorida.ShowDialog() == DialogResult.OK)
			{
				this.Update();
				this.strNomeCompletoArquivoJPG = openFileDialogImagemColorida.FileName;

				LiberaEAnula(openFileDialogImagemColorida);

				// Style each DataGrid column explicitly.
				CLinhaWF.Estilos(ref dataGridEntrada, new string[]{"Parâmetro", "Valor"});

				ArrayList dadosTabelaEntrada = new ArrayList(5);

				strsPrimeiraColuna = new string[]{"N° de colunas", "N° de linhas", "Tom de cinza mínimo", "Tom de cinza médio", "Tom de cinza máximo"};

				// Capacity is 5 here, matching the five row labels, and each row starts with an
				// empty value.
				for (int i=0; i<dadosTabelaEntrada.Capacity; i++)
					dadosTabelaEntrada.Add(new CLinhaWF(new string[]{strsPrimeiraColuna[i],""}));

				dataGridEntrada.DataSource = dadosTabelaEntrada;
			}
		}// fim do construtor TransformacoesCT()

		/// <summary>
		/// Application.Exit ends the whole application, not just this form.
		/// </summary>
		private void ButtonFecharPrograma_Click(object sender, System.EventArgs e)
		{
			Close();
			Application.Exit();
		}// fim do método buttonFecharPrograma_Click()

		private void ButtonCalcular_Click(object sender, System.EventArgs e)
		{
			// Cancelling the constructor's file dialog leaves both fields null, so there is
			// nothing to load.
			if (this.strNomeCompletoArquivoJPG == null || strsPrimeiraColuna == null)
			{
				MessageBox.Show("Nenhuma imagem foi aberta.");
				return;
			}

			// The file is read again on every click, so each transformation starts from its
			// current contents.
			cbmpEntrada = new CBitmap(this.strNomeCompletoArquivoJPG);

			Point varMinMax = cbmpEntrada.PtiMinMax();

			ArrayList dadosTabelaEntrada = new ArrayList(strsPrimeiraColuna.Length);

			// The order must match strsPrimeiraColuna: width, height, minimum (X of PtiMinMax),
			// mean, maximum (Y).
			string[] strs = new string[]{cbmpEntrada.Width.ToString(), cbmpEntrada.Height.ToString(), varMinMax.X.ToString(), cbmpEntrada.MediaInt().ToString(), varMinMax.Y.ToString()};

			for (int i=0; i<dadosTabelaEntrada.Capacity; i++)
				dadosTabelaEntrada.Add(new CLinhaWF(new string[]{strsPrimeiraColuna[i],strs[i]}));

			dataGridEntrada.DataSource = dadosTabelaEntrada;

			// The Checked test is needed because the handler also records a button when it becomes
			// unchecked.
			if (radioButtonMarcado != null && radioButtonMarcado.Checked)
			{
				// Starting from null lets the later test tell a produced image from a cancelled
				// dialog.
				cbmpSaida = null;

				if		(radioButtonNegativa.Checked)
				{
					cbmpSaida = cbmpEntrada.Negativo();
				}
				else if (radioButtonLinear.Checked)
				{
					cbmpSaida = cbmpEntrada.TransLinear();
				}
				else if (radioButtonLinear0.Checked)
				{
					cbmpSaida = cbmpEntrada.TransLinear0();
				}
				else if (radioButtonLogSaturacao.Checked)
				{	
					FormaCLF varCL = new FormaCLF(this.Icon, new AxisLabels3D(radioButtonMarcado.Text, "c:", ""));
					varCL.ShowDialog();

					if (varCL.bCalcular)
					{
						double	dblC = varCL.ToDouble();
						cbmpSaida = cbmpEntrada.TransLogSaturacao(dblC);
					}
				}
				else if (radioButtonExp.Checked)
				{
					FormaCLF varCL = new FormaCLF(this.Icon, new AxisLabels3D(radioButtonMarcado.Text, "c:", ""));
					varCL.ShowDialog();

					if (varCL.bCalcular)
					{
						double	dblC = varCL.ToDouble();
						cbmpSaida = cbmpEntrada.TransExp(dblC);
					}
				}
				else if (radioButtonLogLinear.Checked)
				{	
					FormaCLF varCL = new FormaCLF(this.Icon, new AxisLabels3D(radioButtonMarcado.Text, "c:", "1"));
					varCL.ShowDialog();

					if (varCL.bCalcular)
					{
						// Repaint the area uncovered by the closed dialog before the
						// transformation runs.
						this.Update();
						cbmpSaida = cbmpEntrada.TransLogLinear(varCL.ToDouble());
					}
				}
				else if (this.radioButtonPotencial.Checked)
				{
					// This reads c and γ for s = c * r ^ γ, which ToPointWPF returns as X and Y.
					// The text "2,5" uses a comma as the decimal separator.
					FormaCLF varCL = new FormaCLF(this.Icon, new AxisLabels3D[]{new AxisLabels3D("", "Parâmetros (> 0) para a transformação s = c * r ^ γ", ""), new AxisLabels3D("c:", "γ:", ""), new AxisLabels3D("1", "2,5", "")});
					varCL.ShowDialog();

					if (varCL.bCalcular)
					{
						this.Update();
						double	dw = varCL.ToPointWPF().X;
						double	ds = varCL.ToPointWPF().Y;
						cbmpSaida = cbmpEntrada.TransPotencial(dw, ds);
					}
				}
				else if (radioButtonTresFuncoesLineares.Checked)	// r1 = Vmin; r2 = Vmax
				{								
					// The starting table maps the image minimum to 0 and the maximum to 255. For
					// example, a minimum of 30 and a maximum of 200 give the points (30, 0) and
					// (200, 255).
					string[,] strsPontos = new string[2,2]{{varMinMax.X.ToString(), "0"}, {varMinMax.Y.ToString(), "255"}};
					Planilha varPlan = new Planilha(this.Icon, CConverteWF.ToArrayList(strsPontos), new AxisLabels3D(this.radioButtonMarcado.Text, "Pontos (r1, s1) e (r2, s2)", ""), new string[]{"r", "s"});
					varPlan.ShowDialog();

					if (varPlan.bCalcular)
					{
						double[,] dbls = CConverteWF.ToArray2DR(varPlan.listaSaida);
						cbmpSaida = cbmpEntrada.Trans3FLinear(dbls);
					}
				}
				else if (this.radioButtonFatiasCT.Checked)
				{
					// Unlike the other options, there is no bCalcular test here. If the dialog
					// closes without an accepted choice, option 1 with sTopo 1 and both points at
					// the origin is applied.
					TransFatiasCT varFCT = new TransFatiasCT(this.Icon, 1, 1.0f, new PointF(0.0f, 0.0f), new PointF(0.0f, 0.0f));
					varFCT.ShowDialog();
					cbmpSaida = cbmpEntrada.Trans2FatiasCT(varFCT.ptrA, varFCT.ptrB, varFCT.sTopo, varFCT.FlagFuncao);
				}
				else if (this.radioButtonPlanosBits.Checked)
				{
					FormaCLF varFC = new FormaCLF(this.Icon, new AxisLabels3D(this.radioButtonMarcado.Text, "Nº de Planos de Bits (<8):", ""));
					varFC.ShowDialog();

					// The cast truncates, so an entry of 3.7 becomes 3.
					if (varFC.bCalcular)
						cbmpSaida = cbmpEntrada.TransPlanoBits((byte) varFC.ToDouble());
				}
				else if (this.radioButtonPlanosBits0.Checked)
				{
					FormaCLF varFC = new FormaCLF(this.Icon, new AxisLabels3D(this.radioButtonMarcado.Text, "Nº de Planos de Bits (<8):", ""));
					varFC.ShowDialog();

					if (varFC.bCalcular)
						cbmpSaida = cbmpEntrada.TransZerarNPlanosBits((byte) varFC.ToDouble());
				}

				if (cbmpSaida != null)
				{
					DialogResult varDR = MessageBox.Show("A Imagem foi transformada.\nDeseja salvá-la?", "Fim de Execução!", MessageBoxButtons.YesNo);

					// Answering No keeps the form open with the same choice for another try.
					if (varDR == DialogResult.Yes)
					{
						cbmpEntrada.Dispose();
						cbmpSaida.SalvaVisualizaImagemTrueColor(this.Icon, FormStartPosition.CenterScreen, EnumImageFormat.png);
						
						this.Close();
					}
				}
				else
				{
					// The choice and the table are cleared. The flag is set only after the
					// unchecking, so any events that call raises do not yet re-run the
					// calculation.
					CControlesWF.DesmarcaColecaoRadioButton(this.groupBoxTrans.Controls);
					this.dataGridEntrada.DataSource = null;
					this.bSegundaChamada = true;
				}
			}
			else // nada marcado...
			{
				MessageBox.Show("Escolha uma transformação!!!");
				this.Invalidate(true);
			}
		}// fim do método buttonCalcular_Click

		private void RadioButtonTransformacoesCT_CheckedChanged(object sender, System.EventArgs e)
		{
			this.radioButtonMarcado = sender as RadioButton;

			// After a null result, choosing an option runs the calculation without pressing the
			// button.
			if (this.bSegundaChamada)
				this.buttonCalcular.PerformClick();
		}// fim do método RadioButtonTransformacoesCT_CheckedChanged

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

		// ------------
		// Desenho...
		// ------------
		private void InitializeComponent()
		{
			this.radioButtonLinear0 = new System.Windows.Forms.RadioButton();
			this.buttonFecharPrograma = new System.Windows.Forms.Button();
			this.radioButtonPlanosBits0 = new System.Windows.Forms.RadioButton();
			this.radioButtonPlanosBits = new System.Windows.Forms.RadioButton();
			this.radioButtonFatiasCT = new System.Windows.Forms.RadioButton();
			this.radioButtonTresFuncoesLineares = new System.Windows.Forms.RadioButton();
			this.groupBoxTrans = new System.Windows.Forms.GroupBox();
			this.radioButtonPotencial = new System.Windows.Forms.RadioButton();
			this.radioButtonLinear = new System.Windows.Forms.RadioButton();
			this.radioButtonLogLinear = new System.Windows.Forms.RadioButton();
			this.radioButtonExp = new System.Windows.Forms.RadioButton();
			this.radioButtonLogSaturacao = new System.Windows.Forms.RadioButton();
			this.radioButtonNegativa = new System.Windows.Forms.RadioButton();
			this.buttonCalcular = new System.Windows.Forms.Button();
			this.dataGridEntrada = new System.Windows.Forms.DataGrid();
			this.groupBoxTrans.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dataGridEntrada)).BeginInit();
			this.SuspendLayout();
			// 
			// radioButtonLinear0
			// 
			this.radioButtonLinear0.Location = new System.Drawing.Point(16, 75);
			this.radioButtonLinear0.Name = "radioButtonLinear0";
			this.radioButtonLinear0.Size = new System.Drawing.Size(264, 26);
			this.radioButtonLinear0.TabIndex = 2;
			this.radioButtonLinear0.Text = "Linear (Deslocamento para xmin = 0)";
			this.radioButtonLinear0.CheckedChanged += new System.EventHandler(this.RadioButtonTransformacoesCT_CheckedChanged);
			// 
			// buttonFecharPrograma
			// 
			this.buttonFecharPrograma.Location = new System.Drawing.Point(331, 291);
			this.buttonFecharPrograma.Name = "buttonFecharPrograma";
			this.buttonFecharPrograma.Size = new System.Drawing.Size(280, 80);
			this.buttonFecharPrograma.TabIndex = 3;
			this.buttonFecharPrograma.Text = "Fechar o &Programa";
			this.buttonFecharPrograma.Click += new System.EventHandler(this.ButtonFecharPrograma_Click);
			// 
			// radioButtonPlanosBits0
			// 
			this.radioButtonPlanosBits0.Location = new System.Drawing.Point(16, 331);
			this.radioButtonPlanosBits0.Name = "radioButtonPlanosBits0";
			this.radioButtonPlanosBits0.Size = new System.Drawing.Size(264, 26);
			this.radioButtonPlanosBits0.TabIndex = 10;
			this.radioButtonPlanosBits0.Text = "Zerar Planos de bits <= n";
			this.radioButtonPlanosBits0.CheckedChanged += new System.EventHandler(this.RadioButtonTransformacoesCT_CheckedChanged);
			// 
			// radioButtonPlanosBits
			// 
			this.radioButtonPlanosBits.Location = new System.Drawing.Point(16, 299);
			this.radioButtonPlanosBits.Name = "radioButtonPlanosBits";
			this.radioButtonPlanosBits.Size = new System.Drawing.Size(264, 26);
			this.radioButtonPlanosBits.TabIndex = 9;
			this.radioButtonPlanosBits.Text = "Planos de bits";
			this.radioButtonPlanosBits.CheckedChanged += new System.EventHandler(this.RadioButtonTransformacoesCT_CheckedChanged);
			// 
			// radioButtonFatiasCT
			// 
			this.radioButtonFatiasCT.Location = new System.Drawing.Point(16, 267);
			this.radioButtonFatiasCT.Name = "radioButtonFatiasCT";
			this.radioButtonFatiasCT.Size = new System.Drawing.Size(264, 26);
			this.radioButtonFatiasCT.TabIndex = 8;
			this.radioButtonFatiasCT.Text = "Destacando Intervalo de Tons de Cinza";
			this.radioButtonFatiasCT.CheckedChanged += new System.EventHandler(this.RadioButtonTransformacoesCT_CheckedChanged);
			// 
			// radioButtonTresFuncoesLineares
			// 
			this.radioButtonTresFuncoesLineares.Location = new System.Drawing.Point(16, 235);
			this.radioButtonTresFuncoesLineares.Name = "radioButtonTresFuncoesLineares";
			this.radioButtonTresFuncoesLineares.Size = new System.Drawing.Size(264, 26);
			this.radioButtonTresFuncoesLineares.TabIndex = 7;
			this.radioButtonTresFuncoesLineares.Text = "Três Funções Lineares (Controle de Contraste)";
			this.radioButtonTresFuncoesLineares.CheckedChanged += new System.EventHandler(this.RadioButtonTransformacoesCT_CheckedChanged);
			// 
			// groupBoxTrans
			// 
			this.groupBoxTrans.Controls.Add(this.radioButtonLinear0);
			this.groupBoxTrans.Controls.Add(this.radioButtonPlanosBits0);
			this.groupBoxTrans.Controls.Add(this.radioButtonPlanosBits);
			this.groupBoxTrans.Controls.Add(this.radioButtonFatiasCT);
			this.groupBoxTrans.Controls.Add(this.radioButtonTresFuncoesLineares);
			this.groupBoxTrans.Controls.Add(this.radioButtonPotencial);
			this.groupBoxTrans.Controls.Add(this.radioButtonLinear);
			this.groupBoxTrans.Controls.Add(this.radioButtonLogLinear);
			this.groupBoxTrans.Controls.Add(this.radioButtonExp);
			this.groupBoxTrans.Controls.Add(this.radioButtonLogSaturacao);
			this.groupBoxTrans.Controls.Add(this.radioButtonNegativa);
			this.groupBoxTrans.Location = new System.Drawing.Point(11, 11);
			this.groupBoxTrans.Name = "groupBoxTrans";
			this.groupBoxTrans.Size = new System.Drawing.Size(296, 362);
			this.groupBoxTrans.TabIndex = 0;
			this.groupBoxTrans.TabStop = false;
			this.groupBoxTrans.Text = "Escolha uma Transformação";
			// 
			// radioButtonPotencial
			// 
			this.radioButtonPotencial.Location = new System.Drawing.Point(16, 203);
			this.radioButtonPotencial.Name = "radioButtonPotencial";
			this.radioButtonPotencial.Size = new System.Drawing.Size(264, 26);
			this.radioButtonPotencial.TabIndex = 6;
			this.radioButtonPotencial.Text = "Potencial (Claro / Escuro)";
			this.radioButtonPotencial.CheckedChanged += new System.EventHandler(this.RadioButtonTransformacoesCT_CheckedChanged);
			// 
			// radioButtonLinear
			// 
			this.radioButtonLinear.Location = new System.Drawing.Point(16, 43);
			this.radioButtonLinear.Name = "radioButtonLinear";
			this.radioButtonLinear.Size = new System.Drawing.Size(264, 26);
			this.radioButtonLinear.TabIndex = 1;
			this.radioButtonLinear.Text = "Linear (Interpolação)";
			this.radioButtonLinear.CheckedChanged += new System.EventHandler(this.RadioButtonTransformacoesCT_CheckedChanged);
			// 
			// radioButtonLogLinear
			// 
			this.radioButtonLogLinear.Location = new System.Drawing.Point(16, 171);
			this.radioButtonLogLinear.Name = "radioButtonLogLinear";
			this.radioButtonLogLinear.Size = new System.Drawing.Size(264, 26);
			this.radioButtonLogLinear.TabIndex = 5;
			this.radioButtonLogLinear.Text = "Log + Linear";
			this.radioButtonLogLinear.CheckedChanged += new System.EventHandler(this.RadioButtonTransformacoesCT_CheckedChanged);
			// 
			// radioButtonExp
			// 
			this.radioButtonExp.Location = new System.Drawing.Point(16, 139);
			this.radioButtonExp.Name = "radioButtonExp";
			this.radioButtonExp.Size = new System.Drawing.Size(264, 26);
			this.radioButtonExp.TabIndex = 4;
			this.radioButtonExp.Text = "Inversa do Log (Exp) + Linear";
			this.radioButtonExp.CheckedChanged += new System.EventHandler(this.RadioButtonTransformacoesCT_CheckedChanged);
			// 
			// radioButtonLogSaturacao
			// 
			this.radioButtonLogSaturacao.Location = new System.Drawing.Point(16, 107);
			this.radioButtonLogSaturacao.Name = "radioButtonLogSaturacao";
			this.radioButtonLogSaturacao.Size = new System.Drawing.Size(264, 26);
			this.radioButtonLogSaturacao.TabIndex = 3;
			this.radioButtonLogSaturacao.Text = "Log (Saturação)";
			this.radioButtonLogSaturacao.CheckedChanged += new System.EventHandler(this.RadioButtonTransformacoesCT_CheckedChanged);
			// 
			// radioButtonNegativa
			// 
			this.radioButtonNegativa.Location = new System.Drawing.Point(16, 11);
			this.radioButtonNegativa.Name = "radioButtonNegativa";
			this.radioButtonNegativa.Size = new System.Drawing.Size(264, 26);
			this.radioButtonNegativa.TabIndex = 0;
			this.radioButtonNegativa.Text = "Negativa";
			this.radioButtonNegativa.CheckedChanged += new System.EventHandler(this.RadioButtonTransformacoesCT_CheckedChanged);
			// 
			// buttonCalcular
			// 
			this.buttonCalcular.Location = new System.Drawing.Point(331, 17);
			this.buttonCalcular.Name = "buttonCalcular";
			this.buttonCalcular.Size = new System.Drawing.Size(280, 80);
			this.buttonCalcular.TabIndex = 1;
			this.buttonCalcular.Text = "Transformar a Imagem...";
			this.buttonCalcular.Click += new System.EventHandler(this.ButtonCalcular_Click);
			// 
			// dataGridEntrada
			// 
			this.dataGridEntrada.CaptionText = "Informações sobre a imagem de entrada";
			this.dataGridEntrada.DataMember = "";
			this.dataGridEntrada.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dataGridEntrada.Location = new System.Drawing.Point(331, 116);
			this.dataGridEntrada.Name = "dataGridEntrada";
			this.dataGridEntrada.PreferredColumnWidth = 150;
			this.dataGridEntrada.Size = new System.Drawing.Size(280, 156);
			this.dataGridEntrada.TabIndex = 2;
			// 
			// TransformacoesCT
			// 
			this.AcceptButton = this.buttonCalcular;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(623, 385);
			this.Controls.Add(this.buttonFecharPrograma);
			this.Controls.Add(this.groupBoxTrans);
			this.Controls.Add(this.buttonCalcular);
			this.Controls.Add(this.dataGridEntrada);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "TransformacoesCT";
			this.Text = "Transformações em Tons de Cinza";
			this.groupBoxTrans.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dataGridEntrada)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
	}// fim da classe TransformacoesCT
}// fim do namespace QualaLor
