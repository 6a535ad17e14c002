/*
 * Loads a bitmap chosen by the user, lets them mark a rectangle in a viewer window, and writes a
 * grey-tone id into that region to produce a new image. The constructor opens the file and shows
 * the input viewer. buttonAtualizar_Click copies the drawn rectangle into the text boxes.
 * ButtonCalcular_Click parses those boxes, calls CBitmap.Adicao and shows the result in a second
 * viewer. buttonSalvarComo_Click saves the result and closes the windows. Buttons are enabled one
 * step at a time, so the handlers can only run in this order.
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
	public class TrocarRegioes : CForm
	{
		/// <summary>
		/// Assigned only when the file dialog is accepted; otherwise it and vizEntrada stay null
		/// while buttonAtualizar stays disabled.
		/// </summary>
		private readonly CBitmap cbmpEntrada;
        private CBitmap cbmpSaida;
        /// <summary>
        /// retROI is the region to fill. retBMPVisualizado is the viewer's image rectangle, used to
        /// turn viewer coordinates into image offsets.
        /// </summary>
        private Rectangle retROI, retBMPVisualizado;
		private readonly VisualizarBMP vizEntrada;
		private VisualizarBMP vizSaida;
		private readonly string strNomeArquivoEntrada;
		private System.Windows.Forms.TextBox textBoxY0;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.TextBox textBoxLinhas;
		private System.Windows.Forms.TextBox textBoxColunas;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.TextBox textBoxX0;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button buttonCalcular;
		private System.Windows.Forms.Button buttonAtualizar;
		private System.Windows.Forms.Button buttonSalvarComo;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.TextBox textBoxID;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public TrocarRegioes(Icon icone)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			
			this.Icon = icone;
			// Context menu items are routed to MenuContextoToolStripMenuItem_Click.
			ContextMenuStrip    = CControlesWF.AdicionaMenuDeContexto_Pt(new bool[]{false,false,true,true,true,true},
				MenuContextoToolStripMenuItem_Click);
			
			OpenFileDialog ofd = CBitmap.CriaOpenFileDialogBMP("Abrir o Arquivo com a Imagem para a Troca de Regiões...");

			if (ofd.ShowDialog()==DialogResult.OK)
			{
				strNomeArquivoEntrada 	= ofd.FileName;
				cbmpEntrada 			= new CBitmap(ofd);

				textBoxColunas.Text		= Convert.ToString(cbmpEntrada.Width);
				textBoxLinhas.Text		= Convert.ToString(cbmpEntrada.Height);

				// The viewer gets a second CBitmap read from the same file. It is placed using
				// this form's size.
				vizEntrada	 = new VisualizarBMP(this.Icon, new CBitmap(this.strNomeArquivoEntrada),
					new Point(0, this.Height),new Point(this.Width, 0),EnumVisualBMP.TrueColor,true);
				vizEntrada.Show();

				this.buttonAtualizar.Enabled    = true;
			}
		}

        private void MenuContextoToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			// Passes the clicked item as sender, together with the point just right of this form.
			this.SalvarImagemJanelaOuFechar(new Point(this.Width, 0),sender);
		}

		private void buttonAtualizar_Click(object sender, System.EventArgs e)
		{
			// Only proceeds when a rectangle has been drawn in the input viewer.
			if (CBitmap.RetDesenhado(vizEntrada.retAtual))
			{
				this.retBMPVisualizado		= vizEntrada.retBMPVisualizado;
				this.retROI		 			= vizEntrada.retCorte;
				// Subtracts the visualized image origin. For example, a cut at (120, 80) with the
				// image shown at (20, 30) gives X0=100, Y0=50, and the size is kept.
				Rectangle retArea       = new Rectangle(this.retROI.X - this.retBMPVisualizado.X, this.retROI.Y - this.retBMPVisualizado.Y, this.retROI.Size.Width, this.retROI.Size.Height);

				textBoxColunas.Text			= (retROI.Width).ToString();
				textBoxLinhas.Text			= (retROI.Height).ToString();
				textBoxX0.Text				= (retArea.X).ToString();
				textBoxY0.Text				= (retArea.Y).ToString();
                this.textBoxID.Focus();

                // The first valid update only enables Calcular; later updates recompute at once.
                if (!buttonCalcular.Enabled)
                    buttonCalcular.Enabled = true;
                else
                    buttonCalcular.PerformClick();

            }
			else
				MessageBox.Show("Use o mouse para selecionar um retângulo na imagem!");
		}

		private void ButtonCalcular_Click(object sender, System.EventArgs e)
		{
			int nColunas, nLinhas, nX0, nY0, nID;
			// All five boxes must parse as integers. Otherwise nothing changes, including retROI.
			if (!int.TryParse(textBoxColunas.Text, out nColunas) || !int.TryParse(textBoxLinhas.Text, out nLinhas)
				|| !int.TryParse(textBoxX0.Text, out nX0) || !int.TryParse(textBoxY0.Text, out nY0)
				|| !int.TryParse(textBoxID.Text, out nID))
			{
				MessageBox.Show("Informe valores numéricos inteiros em todos os campos!");
				return;
			}
			// Typed values replace the drawn rectangle, so edits made after Atualizar take effect.
			this.retROI.Width	= nColunas;
			this.retROI.Height	= nLinhas;
			this.retROI.X		= nX0;
			this.retROI.Y		= nY0;

			this.cbmpSaida		= this.cbmpEntrada.Adicao(this.retROI, nID);

            this.buttonSalvarComo.Enabled = true;

            // Closes any earlier result so only one output viewer is open.
            if (vizSaida != null)
				vizSaida.Close();

            // Places the output viewer right of the input viewer and level with the bottom of this
            // form.
            this.vizSaida = new VisualizarBMP(this.Icon, this.cbmpSaida,new Point(this.vizEntrada.Location.X + this.vizEntrada.Width, this.Location.Y + this.Height),EnumVisualBMP.TrueColor);

            vizSaida.Show();
        }

		private void buttonSalvarComo_Click(object sender, System.EventArgs e)
		{
			// cbmpSaida is set whenever this runs, because the button is enabled only by
			// ButtonCalcular_Click.
			cbmpSaida.SalvaVisualizaImagem(this.Icon, EnumVisualBMP.Monochromatic);

			if (vizEntrada != null)
				vizEntrada.Close();

			this.Close();
		}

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
			this.textBoxY0 = new System.Windows.Forms.TextBox();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.textBoxLinhas = new System.Windows.Forms.TextBox();
			this.textBoxColunas = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.textBoxX0 = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.buttonCalcular = new System.Windows.Forms.Button();
			this.buttonAtualizar = new System.Windows.Forms.Button();
			this.buttonSalvarComo = new System.Windows.Forms.Button();
			this.label5 = new System.Windows.Forms.Label();
			this.textBoxID = new System.Windows.Forms.TextBox();
			this.groupBox2.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// textBoxY0
			// 
			this.textBoxY0.Location = new System.Drawing.Point(134, 45);
			this.textBoxY0.Name = "textBoxY0";
			this.textBoxY0.Size = new System.Drawing.Size(56, 20);
			this.textBoxY0.TabIndex = 1;
			this.textBoxY0.Text = "0";
			this.textBoxY0.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.textBoxLinhas);
			this.groupBox2.Controls.Add(this.textBoxColunas);
			this.groupBox2.Controls.Add(this.label3);
			this.groupBox2.Controls.Add(this.label4);
			this.groupBox2.Location = new System.Drawing.Point(13, 100);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(226, 80);
			this.groupBox2.TabIndex = 1;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Dimensões da Área a ser Cortada";
			// 
			// textBoxLinhas
			// 
			this.textBoxLinhas.Location = new System.Drawing.Point(134, 44);
			this.textBoxLinhas.Name = "textBoxLinhas";
			this.textBoxLinhas.Size = new System.Drawing.Size(56, 20);
			this.textBoxLinhas.TabIndex = 1;
			this.textBoxLinhas.Text = "256";
			this.textBoxLinhas.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// textBoxColunas
			// 
			this.textBoxColunas.Location = new System.Drawing.Point(30, 44);
			this.textBoxColunas.Name = "textBoxColunas";
			this.textBoxColunas.Size = new System.Drawing.Size(56, 20);
			this.textBoxColunas.TabIndex = 0;
			this.textBoxColunas.Text = "256";
			this.textBoxColunas.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(132, 26);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(56, 16);
			this.label3.TabIndex = 3;
			this.label3.Text = "Altura";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(28, 26);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(56, 16);
			this.label4.TabIndex = 2;
			this.label4.Text = "Largura";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.textBoxY0);
			this.groupBox1.Controls.Add(this.textBoxX0);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Location = new System.Drawing.Point(13, 12);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(226, 80);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Localização da Área a ser Cortada";
			// 
			// textBoxX0
			// 
			this.textBoxX0.Location = new System.Drawing.Point(30, 45);
			this.textBoxX0.Name = "textBoxX0";
			this.textBoxX0.Size = new System.Drawing.Size(56, 20);
			this.textBoxX0.TabIndex = 0;
			this.textBoxX0.Text = "0";
			this.textBoxX0.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(142, 25);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(40, 16);
			this.label2.TabIndex = 3;
			this.label2.Text = "Y";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(38, 25);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(40, 16);
			this.label1.TabIndex = 2;
			this.label1.Text = "X";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// buttonCalcular
			// 
			this.buttonCalcular.Enabled = false;
			this.buttonCalcular.Location = new System.Drawing.Point(255, 100);
			this.buttonCalcular.Name = "buttonCalcular";
			this.buttonCalcular.Size = new System.Drawing.Size(226, 41);
			this.buttonCalcular.TabIndex = 5;
			this.buttonCalcular.Text = "&Preencher a Região e Visualizar a Imagem";
			this.buttonCalcular.Click += new System.EventHandler(this.ButtonCalcular_Click);
			// 
			// buttonAtualizar
			// 
			this.buttonAtualizar.Enabled = false;
			this.buttonAtualizar.Location = new System.Drawing.Point(255, 12);
			this.buttonAtualizar.Name = "buttonAtualizar";
			this.buttonAtualizar.Size = new System.Drawing.Size(226, 41);
			this.buttonAtualizar.TabIndex = 3;
			this.buttonAtualizar.Text = "&Atualizar Valores";
			this.buttonAtualizar.Click += new System.EventHandler(this.buttonAtualizar_Click);
			// 
			// buttonSalvarComo
			// 
			this.buttonSalvarComo.Enabled = false;
			this.buttonSalvarComo.Location = new System.Drawing.Point(255, 188);
			this.buttonSalvarComo.Name = "buttonSalvarComo";
			this.buttonSalvarComo.Size = new System.Drawing.Size(226, 41);
			this.buttonSalvarComo.TabIndex = 6;
			this.buttonSalvarComo.Text = "Salvar Como...";
			this.buttonSalvarComo.Click += new System.EventHandler(this.buttonSalvarComo_Click);
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(40, 191);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(163, 16);
			this.label5.TabIndex = 7;
			this.label5.Text = "Id do Tom de Cinza da Região";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// textBoxID
			// 
			this.textBoxID.Location = new System.Drawing.Point(88, 207);
			this.textBoxID.Name = "textBoxID";
			this.textBoxID.Size = new System.Drawing.Size(64, 20);
			this.textBoxID.TabIndex = 4;
			this.textBoxID.Text = "0";
			this.textBoxID.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// TrocarRegioes
			// 
			this.AcceptButton = this.buttonAtualizar;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(494, 234);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.textBoxID);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.buttonCalcular);
			this.Controls.Add(this.buttonAtualizar);
			this.Controls.Add(this.buttonSalvarComo);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.MaximizeBox = false;
			this.Name = "TrocarRegioes";
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "Troca Tons de Cinza em Regiões";
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
        #endregion

    }
}
