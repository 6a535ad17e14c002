/*
 * Runs a dialog where the user picks which input dimension becomes the output slice count and
 * which becomes the output row count. The chosen mapping is written into vtEnumNomesDimensoesCLF:
 * index 2 gets the source of the output slices, index 1 the source of the output rows, and index 0
 * the one dimension left over. RadioButtonFatias_CheckedChanged greys out the rows option that
 * would repeat the slice choice. ButtonCalcular_Click validates the pair, fills the array, sets
 * bCalcular and closes the form.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Printing;
using Point = System.Drawing.Point;
using System.Windows.Forms.DataVisualization.Charting;
using ArquivosDeDados;
using System.Drawing.Imaging;

namespace QualaLor
{
	public class TrocarDimensoesManuais : CForm
	{
        /// <summary>
        /// Holds three entries: [2] is the input dimension used for output slices, [1] for output
        /// rows, [0] for output columns. It is only meaningful after a successful
        /// ButtonCalcular_Click.
        /// </summary>
        public EnumNomesDimensoesFantoma[] vtEnumNomesDimensoesCLF;
		private System.Windows.Forms.GroupBox groupBoxDimensoesSaida;
		private System.Windows.Forms.GroupBox groupBoxFatiasSaida;
		private System.Windows.Forms.RadioButton radioButtonFatiasColunasEntrada;
		private System.Windows.Forms.RadioButton radioButtonFatiasLinhasEntrada;
		private System.Windows.Forms.RadioButton radioButtonFatiasFatiasEntrada;
		private System.Windows.Forms.GroupBox groupBoxLinhasSaida;
		private System.Windows.Forms.RadioButton radioButtonLinhasColunasEntrada;
		private System.Windows.Forms.RadioButton radioButtonLinhasLinhasEntrada;
		private System.Windows.Forms.RadioButton radioButtonLinhasFatiasEntrada;
		private System.Windows.Forms.Button buttonCalcular;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public TrocarDimensoesManuais(Icon icone)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			
			this.Icon = icone;

            // Allocated here so the array exists even if the dialog closes without a valid choice;
            // its entries then keep the enum's default value.
            vtEnumNomesDimensoesCLF = new EnumNomesDimensoesFantoma[3];
		}

		private void ButtonCalcular_Click(object sender, System.EventArgs e)
		{
			// Missing choices are reported by throwing, and the catch below shows the message, so
			// the form stays open for another try.
			try
			{
                // Each branch takes the slice source, then the rows option, and gives column
                // output the dimension neither group used. For example, Fatias = input rows and
                // Linhas = input columns gives [2]=Linhas, [1]=Colunas, [0]=Fatias.
                if (radioButtonFatiasFatiasEntrada.Checked)
                {
                    vtEnumNomesDimensoesCLF[2] = EnumNomesDimensoesFantoma.Fatias;

                    // Only the two rows options that differ from the slice choice are tested. A
                    // rows button left checked on the repeated dimension, even while disabled,
                    // falls through to the error.
                    if (radioButtonLinhasLinhasEntrada.Checked)
                    {
                        vtEnumNomesDimensoesCLF[1] = EnumNomesDimensoesFantoma.Linhas;
                        vtEnumNomesDimensoesCLF[0] = EnumNomesDimensoesFantoma.Colunas;
                    }
                    else if (radioButtonLinhasColunasEntrada.Checked)
                    {
                        vtEnumNomesDimensoesCLF[1] = EnumNomesDimensoesFantoma.Colunas;
                        vtEnumNomesDimensoesCLF[0] = EnumNomesDimensoesFantoma.Linhas;
                    }
                    else
                        throw new Exception("Marque uma opção no grupo Linhas!");
                }
                else if (radioButtonFatiasLinhasEntrada.Checked)
                    {
                     vtEnumNomesDimensoesCLF[2] = EnumNomesDimensoesFantoma.Linhas;

                     if (radioButtonLinhasFatiasEntrada.Checked)
                     {
                         vtEnumNomesDimensoesCLF[1] = EnumNomesDimensoesFantoma.Fatias;
                         vtEnumNomesDimensoesCLF[0] = EnumNomesDimensoesFantoma.Colunas;
                     }
                     else if (radioButtonLinhasColunasEntrada.Checked)
                     {
                         vtEnumNomesDimensoesCLF[1] = EnumNomesDimensoesFantoma.Colunas;
                         vtEnumNomesDimensoesCLF[0] = EnumNomesDimensoesFantoma.Fatias;
                     }
                     else
                         throw new Exception("Marque uma opção no grupo Linhas!");
                }
                else if (radioButtonFatiasColunasEntrada.Checked)
                {
                    vtEnumNomesDimensoesCLF[2] = EnumNomesDimensoesFantoma.Colunas;

                    if (radioButtonLinhasFatiasEntrada.Checked)
                    {
                        vtEnumNomesDimensoesCLF[1] = EnumNomesDimensoesFantoma.Fatias;
                        vtEnumNomesDimensoesCLF[0] = EnumNomesDimensoesFantoma.Linhas;
                    }
                    else if (radioButtonLinhasLinhasEntrada.Checked)
                    {
                        vtEnumNomesDimensoesCLF[1] = EnumNomesDimensoesFantoma.Linhas;
                        vtEnumNomesDimensoesCLF[0] = EnumNomesDimensoesFantoma.Fatias;
                    }
                    else
                        throw new Exception("Marque uma opção no grupo Linhas!");
                }
                else
                    throw new Exception("Marque uma opção no grupo Fatias!");

                // Set only after all three entries are filled, so it marks a complete, consistent
                // mapping.
                this.bCalcular = true;

				this.Close();
			}
			catch(Exception  erro)
			{
				MessageBox.Show(erro.Message);
			}
		}

        /// <summary>
        /// Shared by all three slice buttons. It enables every rows option except the one naming
        /// the same input dimension, so a single dimension can't feed both outputs.
        /// </summary>
        private void RadioButtonFatias_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButtonFatiasFatiasEntrada.Checked)
                this.radioButtonLinhasFatiasEntrada.Enabled = false;
            else
                this.radioButtonLinhasFatiasEntrada.Enabled = true;

            if (radioButtonFatiasLinhasEntrada.Checked)
                this.radioButtonLinhasLinhasEntrada.Enabled = false;
            else
                this.radioButtonLinhasLinhasEntrada.Enabled = true;

            if (radioButtonFatiasColunasEntrada.Checked)
                this.radioButtonLinhasColunasEntrada.Enabled = false;
            else
                this.radioButtonLinhasColunasEntrada.Enabled = true;
        }

		/// <summary>
		/// Disposes the designer's component container along with the form.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.groupBoxDimensoesSaida = new System.Windows.Forms.GroupBox();
			this.groupBoxLinhasSaida = new System.Windows.Forms.GroupBox();
			this.radioButtonLinhasColunasEntrada = new System.Windows.Forms.RadioButton();
			this.radioButtonLinhasLinhasEntrada = new System.Windows.Forms.RadioButton();
			this.radioButtonLinhasFatiasEntrada = new System.Windows.Forms.RadioButton();
			this.groupBoxFatiasSaida = new System.Windows.Forms.GroupBox();
			this.radioButtonFatiasColunasEntrada = new System.Windows.Forms.RadioButton();
			this.radioButtonFatiasLinhasEntrada = new System.Windows.Forms.RadioButton();
			this.radioButtonFatiasFatiasEntrada = new System.Windows.Forms.RadioButton();
            this.buttonCalcular = new System.Windows.Forms.Button();
            this.groupBoxDimensoesSaida.SuspendLayout();
            this.groupBoxLinhasSaida.SuspendLayout();
            this.groupBoxFatiasSaida.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBoxDimensoesSaida
			// 
			this.groupBoxDimensoesSaida.Controls.Add(this.groupBoxLinhasSaida);
			this.groupBoxDimensoesSaida.Controls.Add(this.groupBoxFatiasSaida);
			this.groupBoxDimensoesSaida.Location = new System.Drawing.Point(26, 26);
			this.groupBoxDimensoesSaida.Name = "groupBoxDimensoesSaida";
			this.groupBoxDimensoesSaida.Size = new System.Drawing.Size(442, 206);
			this.groupBoxDimensoesSaida.TabIndex = 0;
			this.groupBoxDimensoesSaida.TabStop = false;
			this.groupBoxDimensoesSaida.Text = "Dimensões do Fantoma de Saída";
			// 
			// groupBoxLinhasSaida
			// 
			this.groupBoxLinhasSaida.Controls.Add(this.radioButtonLinhasColunasEntrada);
			this.groupBoxLinhasSaida.Controls.Add(this.radioButtonLinhasLinhasEntrada);
			this.groupBoxLinhasSaida.Controls.Add(this.radioButtonLinhasFatiasEntrada);
			this.groupBoxLinhasSaida.Location = new System.Drawing.Point(237, 31);
			this.groupBoxLinhasSaida.Name = "groupBoxLinhasSaida";
			this.groupBoxLinhasSaida.Size = new System.Drawing.Size(185, 145);
			this.groupBoxLinhasSaida.TabIndex = 1;
			this.groupBoxLinhasSaida.TabStop = false;
			this.groupBoxLinhasSaida.Text = "Nº de Linhas de Saída Igual a...";
			// 
			// radioButtonLinhasColunasEntrada
			// 
			this.radioButtonLinhasColunasEntrada.AutoSize = true;
			this.radioButtonLinhasColunasEntrada.Location = new System.Drawing.Point(18, 95);
			this.radioButtonLinhasColunasEntrada.Name = "radioButtonLinhasColunasEntrada";
			this.radioButtonLinhasColunasEntrada.Size = new System.Drawing.Size(148, 17);
			this.radioButtonLinhasColunasEntrada.TabIndex = 2;
			this.radioButtonLinhasColunasEntrada.TabStop = true;
			this.radioButtonLinhasColunasEntrada.Text = "Nº de Colunas de Entrada";
			this.radioButtonLinhasColunasEntrada.UseVisualStyleBackColor = true;
			// 
			// radioButtonLinhasLinhasEntrada
			// 
			this.radioButtonLinhasLinhasEntrada.AutoSize = true;
			this.radioButtonLinhasLinhasEntrada.Location = new System.Drawing.Point(18, 62);
			this.radioButtonLinhasLinhasEntrada.Name = "radioButtonLinhasLinhasEntrada";
			this.radioButtonLinhasLinhasEntrada.Size = new System.Drawing.Size(141, 17);
			this.radioButtonLinhasLinhasEntrada.TabIndex = 1;
			this.radioButtonLinhasLinhasEntrada.TabStop = true;
			this.radioButtonLinhasLinhasEntrada.Text = "Nº de Linhas de Entrada";
			this.radioButtonLinhasLinhasEntrada.UseVisualStyleBackColor = true;
			// 
			// radioButtonLinhasFatiasEntrada
			// 
			this.radioButtonLinhasFatiasEntrada.AutoSize = true;
			this.radioButtonLinhasFatiasEntrada.Location = new System.Drawing.Point(19, 33);
			this.radioButtonLinhasFatiasEntrada.Name = "radioButtonLinhasFatiasEntrada";
			this.radioButtonLinhasFatiasEntrada.Size = new System.Drawing.Size(138, 17);
			this.radioButtonLinhasFatiasEntrada.TabIndex = 0;
			this.radioButtonLinhasFatiasEntrada.TabStop = true;
			this.radioButtonLinhasFatiasEntrada.Text = "Nº de Fatias de Entrada";
			this.radioButtonLinhasFatiasEntrada.UseVisualStyleBackColor = true;
			// 
			// groupBoxFatiasSaida
			// 
			this.groupBoxFatiasSaida.Controls.Add(this.radioButtonFatiasColunasEntrada);
			this.groupBoxFatiasSaida.Controls.Add(this.radioButtonFatiasLinhasEntrada);
			this.groupBoxFatiasSaida.Controls.Add(this.radioButtonFatiasFatiasEntrada);
			this.groupBoxFatiasSaida.Location = new System.Drawing.Point(21, 31);
			this.groupBoxFatiasSaida.Name = "groupBoxFatiasSaida";
			this.groupBoxFatiasSaida.Size = new System.Drawing.Size(185, 145);
			this.groupBoxFatiasSaida.TabIndex = 0;
			this.groupBoxFatiasSaida.TabStop = false;
			this.groupBoxFatiasSaida.Text = "Nº de Fatias de Saída Igual a...";
			// 
			// radioButtonFatiasColunasEntrada
			// 
			this.radioButtonFatiasColunasEntrada.AutoSize = true;
			this.radioButtonFatiasColunasEntrada.Location = new System.Drawing.Point(18, 95);
			this.radioButtonFatiasColunasEntrada.Name = "radioButtonFatiasColunasEntrada";
			this.radioButtonFatiasColunasEntrada.Size = new System.Drawing.Size(148, 17);
			this.radioButtonFatiasColunasEntrada.TabIndex = 2;
			this.radioButtonFatiasColunasEntrada.TabStop = true;
			this.radioButtonFatiasColunasEntrada.Text = "Nº de Colunas de Entrada";
			this.radioButtonFatiasColunasEntrada.UseVisualStyleBackColor = true;
			this.radioButtonFatiasColunasEntrada.CheckedChanged += new System.EventHandler(this.RadioButtonFatias_CheckedChanged);
            // 
            // radioButtonFatiasLinhasEntrada
            // 
            this.radioButtonFatiasLinhasEntrada.AutoSize = true;
            this.radioButtonFatiasLinhasEntrada.Location = new System.Drawing.Point(18, 62);
            this.radioButtonFatiasLinhasEntrada.Name = "radioButtonFatiasLinhasEntrada";
            this.radioButtonFatiasLinhasEntrada.Size = new System.Drawing.Size(141, 17);
            this.radioButtonFatiasLinhasEntrada.TabIndex = 1;
            this.radioButtonFatiasLinhasEntrada.TabStop = true;
            this.radioButtonFatiasLinhasEntrada.Text = "Nº de Linhas de Entrada";
            this.radioButtonFatiasLinhasEntrada.UseVisualStyleBackColor = true;
            this.radioButtonFatiasLinhasEntrada.CheckedChanged += new System.EventHandler(this.RadioButtonFatias_CheckedChanged);
            // 
            // radioButtonFatiasFatiasEntrada
            // 
            this.radioButtonFatiasFatiasEntrada.AutoSize = true;
            this.radioButtonFatiasFatiasEntrada.Location = new System.Drawing.Point(19, 33);
            this.radioButtonFatiasFatiasEntrada.Name = "radioButtonFatiasFatiasEntrada";
            this.radioButtonFatiasFatiasEntrada.Size = new System.Drawing.Size(138, 17);
            this.radioButtonFatiasFatiasEntrada.TabIndex = 0;
            this.radioButtonFatiasFatiasEntrada.TabStop = true;
            this.radioButtonFatiasFatiasEntrada.Text = "Nº de Fatias de Entrada";
            this.radioButtonFatiasFatiasEntrada.UseVisualStyleBackColor = true;
            this.radioButtonFatiasFatiasEntrada.CheckedChanged += new System.EventHandler(this.RadioButtonFatias_CheckedChanged);
            // 
            // buttonCalcular
            // 
            this.buttonCalcular.Location = new System.Drawing.Point(26, 253);
            this.buttonCalcular.Name = "buttonCalcular";
            this.buttonCalcular.Size = new System.Drawing.Size(442, 37);
            this.buttonCalcular.TabIndex = 1;
            this.buttonCalcular.Text = "Obter o Fantoma de Saída...";
            this.buttonCalcular.UseVisualStyleBackColor = true;
            this.buttonCalcular.Click += new System.EventHandler(this.ButtonCalcular_Click);
			// 
			// TrocarDimensoesManuais
			// 
			this.AcceptButton = this.buttonCalcular;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(495, 317);
			this.Controls.Add(this.buttonCalcular);
			this.Controls.Add(this.groupBoxDimensoesSaida);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.MaximizeBox = false;
			this.Name = "TrocarDimensoesManuais";
			this.Text = "Rotações Personalizadas";
			this.groupBoxDimensoesSaida.ResumeLayout(false);
			this.groupBoxLinhasSaida.ResumeLayout(false);
            this.groupBoxLinhasSaida.PerformLayout();
            this.groupBoxFatiasSaida.ResumeLayout(false);
            this.groupBoxFatiasSaida.PerformLayout();
            this.ResumeLayout(false);

		}
		#endregion
	}
}
