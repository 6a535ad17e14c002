/*
 * Applies a neighbourhood-based histogram statistic to an image and shows the input and output
 * side by side. Abrir stores the file name and runs AbreArquivoEstatistica, and "Atualizar as
 * Imagens" reruns it on the same file with the current parameters. That method first checks that
 * every parameter parses and stops with a message if one does not. It then loads the image, calls
 * EstatisticaHistograma with the neighbourhood size, E and k0 to k2, and builds scaled display
 * copies of input and output. Paint and MouseMove use those copies only once bDesenhar is set, and
 * "Salvar Como" saves the full-size output.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Windows.Media.Media3D;

namespace QualaLor
{
	/// <summary>
	/// Processa uma imagem pela estatística do histograma, em vizinhanças.
	/// </summary>
	public class EstatisticaBinaria : CForm
	{
		/// <summary>
		/// Full-size image read from the chosen file; it is the source for EstatisticaHistograma.
		/// </summary>
		private CBitmap cbmpEntrada;	// Imagem de Entrada
		/// <summary>
		/// Full-size result and the image "Salvar Como" saves; it is null until the first
		/// successful run.
		/// </summary>
		private CBitmap cbmpSaida;	// Imagem de Saída
		private CBitmap cbmpExibeEntrada;	// Imagem de Entrada de Exibição
		private CBitmap cbmpExibeSaida;		// Imagem de Saída de Exibição
		/// <summary>
		/// Set at the end of AbreArquivoEstatistica so Paint and MouseMove wait until both display
		/// copies exist.
		/// </summary>
		private bool bDesenhar;				// Habilita ou não desenhar a imagem final, na área cliente do Form
		/// <summary>
		/// Surface used to clear the client area at the start of each run.
		/// </summary>
		private Graphics gr;		// Objeto gráfico para ajudar a desenhar a imagem na área cliente
		private readonly string legenda;     // String com a legenda principal, para o Form
		/// <summary>
		/// Kept so the recalculate button can rerun the last file with new parameters.
		/// </summary>
		private String nomeArquivo;      // String com o nome do arquivo de entrada
		private System.Windows.Forms.MenuItem menuItemAbrir;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.GroupBox groupBoxParametros;
		private System.Windows.Forms.TextBox textBoxK2;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.TextBox textBoxK1;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.TextBox textBoxK0;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox textBoxE;
		private System.Windows.Forms.PictureBox pictureBoxEntrada;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.GroupBox groupBoxViz;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox textBoxHV;
		private System.Windows.Forms.TextBox textBoxWV;
		private System.Windows.Forms.PictureBox pictureBoxSaida;
		private System.Windows.Forms.MenuItem menuItem5;
		private System.Windows.Forms.MenuItem menuItemSalvarComo;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem menuItem3;
		private System.Windows.Forms.MenuItem menuItemFecharDialogo;
		private System.Windows.Forms.MenuItem menuItemFecharPrograma;
		private System.Windows.Forms.Button buttonCalcular;
		private System.Windows.Forms.Button buttonFecharDialogo;
		private System.Windows.Forms.MainMenu mainMenuEqualizacaoBinaria;
		private System.Windows.Forms.Button buttonFecharPrograma;
		private System.ComponentModel.IContainer components = null;

		public EstatisticaBinaria(Icon icone)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			Icon = icone;
			// Base caption, restored after processing and passed to the mouse handler and message
			// box.
			legenda = Text;
		}

		/// <summary>
		/// Clean up any resources being used.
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

		#region Tratamento de eventos

		private void buttonFecharDialogo_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		private void ButtonFecharPrograma_Click(object sender, System.EventArgs e)
		{
			// Ends the whole application, not just this dialog.
			Application.Exit();
		}

		private void menuItemAbrir_Click(object sender, EventArgs e)
		{
			OpenFileDialog ofdAbrirFormatosBMP = CBitmap.CriaOpenFileDialogBMP();		// Nova instância, descarte ok
            
			// Tendo escolhido, guarda o nome do arquivo e processa a imagem
			if(ofdAbrirFormatosBMP.ShowDialog() == DialogResult.OK)
			{
				// The dialog is released before processing begins.
				nomeArquivo = ofdAbrirFormatosBMP.FileName;
				LiberaEAnula(ofdAbrirFormatosBMP);
				AbreArquivoEstatistica(nomeArquivo);
			}
		}

		/// <summary>
		/// Atualiza a imagem de saída
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ButtonCalcular_Click(object sender, EventArgs e)
		{
			AbreArquivoEstatistica(nomeArquivo);
		}

		/// <summary>
		/// Salva a imagem de saída do programa
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void MenuItemSalvarComo_Click(object sender, EventArgs e)
		{
			// Does nothing until a run has produced an output image.
			if (cbmpSaida != null)
				cbmpSaida.SalvaImagem();
		}

		/// <summary>
		/// Método de pintura do formulário
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void EstatisticaBinaria_Paint(object sender, PaintEventArgs e)
		{
			if(bDesenhar)		// Marcado por AbreArquivoEstatistica
				DesenhaImagem(e.Graphics, pictureBoxEntrada.Location, pictureBoxSaida.Location, cbmpExibeEntrada, cbmpExibeSaida);
		}
		
		/// <summary>
		/// Evento de mouse móvel sobre o Form
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void EstatisticaBinaria_MouseMove(object sender, MouseEventArgs e)
		{
			if(bDesenhar)		// Marcado por AbreArquivoEstatistica
				Evento(e, legenda, pictureBoxEntrada.Location, pictureBoxSaida.Location, cbmpExibeEntrada, cbmpExibeSaida);
		}

		#endregion

		#region Métodos para abrir uma imagem de entrada e mostrar a de saída
		
		private void AbreArquivoEstatistica(string strNomeArquivoImagem)
		{
			float fltTeste;
			double dblTeste;
			System.Globalization.CultureInfo ciK = System.Globalization.CultureInfo.InvariantCulture;
			// Validation comes before any state changes, so invalid input leaves the previous
			// images on screen. The k values have commas turned into dots and are parsed with the
			// invariant culture, so "0,4" and "0.4" are both accepted. Width, height and E use the
			// current culture, the same culture Convert.ToSingle uses below.
			if (!float.TryParse(textBoxWV.Text, out fltTeste) || !float.TryParse(textBoxHV.Text, out fltTeste) || !float.TryParse(textBoxE.Text, out fltTeste)
				|| !double.TryParse(textBoxK0.Text.Replace(',', '.'), System.Globalization.NumberStyles.Float, ciK, out dblTeste)
				|| !double.TryParse(textBoxK1.Text.Replace(',', '.'), System.Globalization.NumberStyles.Float, ciK, out dblTeste)
				|| !double.TryParse(textBoxK2.Text.Replace(',', '.'), System.Globalization.NumberStyles.Float, ciK, out dblTeste))
			{
				MessageBox.Show("Valores de parâmetros inválidos.", legenda);
				return;
			}
			Update();
			// Clears the old drawing right away rather than waiting for the next Paint.
			gr = this.CreateGraphics();				// Prepara a área cliente do formulário para receber os desenhos
			gr.Clear(this.BackColor);
			cbmpEntrada = new CBitmap(strNomeArquivoImagem);
			// Scaled copy that fits the input picture box.
			cbmpExibeEntrada = new CBitmap(cbmpEntrada, DimensaoExibe(pictureBoxEntrada, cbmpEntrada));
			
			cbmpSaida = new CBitmap(cbmpEntrada.Width, cbmpEntrada.Height);	// Cria segunda imagem com as dimensões da primeira

			// Neighbourhood width and height, 3 × 3 by default.
			SizeF szfWH = new SizeF(Convert.ToSingle(textBoxWV.Text), Convert.ToSingle(textBoxHV.Text));
			float fltE = Convert.ToSingle(textBoxE.Text);
			// Packs k0, k1 and k2 into X, Y and Z; the defaults are 0,4, 0,02 and 0,4, and the
			// label asks for k2 greater than k1.
			Point3D point3D_DeltaX_KF = new Point3D(
                CConverteMistas.ToDouble(textBoxK0.Text),
                CConverteMistas.ToDouble(textBoxK1.Text),
                CConverteMistas.ToDouble(textBoxK2.Text));

			// Chama o método que processa a estatística do histograma da imagem
			Text = "Aguarde enquanto a imagem de saída está sendo criada...";
			// The call below runs on the UI thread, so the caption and the wait cursor are the
			// only feedback until it returns.
			Cursor = Cursors.WaitCursor;
			
			// The returned image replaces cbmpSaida.
			cbmpSaida = cbmpEntrada.EstatisticaHistograma(szfWH, fltE, point3D_DeltaX_KF);

			Cursor = Cursors.Default;
			Text = legenda;

			// Output display copy, sized with the input picture box; both boxes are 288 × 264.
			cbmpExibeSaida = new CBitmap(cbmpSaida, DimensaoExibe(pictureBoxEntrada, cbmpSaida));

			// Permite desenhar as imagens de entrada e saída, pelo processador de evento Paint
			buttonCalcular.Enabled = true;
			// Enables drawing only after both display copies exist; Invalidate then triggers Paint
			// to draw them.
			bDesenhar = true;
			Invalidate(true);
		}

		#endregion

		#region Código gerado pelo Windows Forms Designer

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.menuItemAbrir = new System.Windows.Forms.MenuItem();
            this.label6 = new System.Windows.Forms.Label();
            this.groupBoxParametros = new System.Windows.Forms.GroupBox();
            this.textBoxK2 = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.textBoxK1 = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.textBoxK0 = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.textBoxE = new System.Windows.Forms.TextBox();
            this.pictureBoxEntrada = new System.Windows.Forms.PictureBox();
            this.label2 = new System.Windows.Forms.Label();
            this.groupBoxViz = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.textBoxHV = new System.Windows.Forms.TextBox();
            this.textBoxWV = new System.Windows.Forms.TextBox();
            this.pictureBoxSaida = new System.Windows.Forms.PictureBox();
            this.menuItem5 = new System.Windows.Forms.MenuItem();
            this.menuItemSalvarComo = new System.Windows.Forms.MenuItem();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.menuItem3 = new System.Windows.Forms.MenuItem();
            this.menuItemFecharDialogo = new System.Windows.Forms.MenuItem();
            this.menuItemFecharPrograma = new System.Windows.Forms.MenuItem();
            this.buttonCalcular = new System.Windows.Forms.Button();
            this.buttonFecharDialogo = new System.Windows.Forms.Button();
            this.mainMenuEqualizacaoBinaria = new System.Windows.Forms.MainMenu(this.components);
            this.buttonFecharPrograma = new System.Windows.Forms.Button();
            this.groupBoxParametros.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxEntrada)).BeginInit();
            this.groupBoxViz.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxSaida)).BeginInit();
            this.SuspendLayout();
            // 
            // menuItemAbrir
            // 
            this.menuItemAbrir.Index = 0;
            this.menuItemAbrir.Text = "&Abrir...";
            this.menuItemAbrir.Click += new System.EventHandler(this.menuItemAbrir_Click);
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(16, 120);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(64, 20);
            this.label6.TabIndex = 7;
            this.label6.Text = "k2 (>k1):";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // groupBoxParametros
            // 
            this.groupBoxParametros.Controls.Add(this.label6);
            this.groupBoxParametros.Controls.Add(this.textBoxK2);
            this.groupBoxParametros.Controls.Add(this.label5);
            this.groupBoxParametros.Controls.Add(this.textBoxK1);
            this.groupBoxParametros.Controls.Add(this.label4);
            this.groupBoxParametros.Controls.Add(this.textBoxK0);
            this.groupBoxParametros.Controls.Add(this.label3);
            this.groupBoxParametros.Controls.Add(this.textBoxE);
            this.groupBoxParametros.Location = new System.Drawing.Point(17, 127);
            this.groupBoxParametros.Name = "groupBoxParametros";
            this.groupBoxParametros.Size = new System.Drawing.Size(168, 152);
            this.groupBoxParametros.TabIndex = 1;
            this.groupBoxParametros.TabStop = false;
            this.groupBoxParametros.Text = "Parâmetros de Controle";
            // 
            // textBoxK2
            // 
            this.textBoxK2.Location = new System.Drawing.Point(80, 120);
            this.textBoxK2.Name = "textBoxK2";
            this.textBoxK2.Size = new System.Drawing.Size(64, 20);
            this.textBoxK2.TabIndex = 3;
            this.textBoxK2.Text = "0,4";
            this.textBoxK2.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(16, 88);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(64, 20);
            this.label5.TabIndex = 6;
            this.label5.Text = "k1:";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // textBoxK1
            // 
            this.textBoxK1.Location = new System.Drawing.Point(80, 88);
            this.textBoxK1.Name = "textBoxK1";
            this.textBoxK1.Size = new System.Drawing.Size(64, 20);
            this.textBoxK1.TabIndex = 2;
            this.textBoxK1.Text = "0,02";
            this.textBoxK1.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(16, 56);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(64, 20);
            this.label4.TabIndex = 5;
            this.label4.Text = "k0:";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // textBoxK0
            // 
            this.textBoxK0.Location = new System.Drawing.Point(80, 56);
            this.textBoxK0.Name = "textBoxK0";
            this.textBoxK0.Size = new System.Drawing.Size(64, 20);
            this.textBoxK0.TabIndex = 1;
            this.textBoxK0.Text = "0,4";
            this.textBoxK0.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(16, 24);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(64, 20);
            this.label3.TabIndex = 4;
            this.label3.Text = "E:";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // textBoxE
            // 
            this.textBoxE.Location = new System.Drawing.Point(80, 24);
            this.textBoxE.Name = "textBoxE";
            this.textBoxE.Size = new System.Drawing.Size(64, 20);
            this.textBoxE.TabIndex = 0;
            this.textBoxE.Text = "4,0";
            this.textBoxE.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // pictureBoxEntrada
            // 
            this.pictureBoxEntrada.Location = new System.Drawing.Point(205, 10);
            this.pictureBoxEntrada.Name = "pictureBoxEntrada";
            this.pictureBoxEntrada.Size = new System.Drawing.Size(288, 264);
            this.pictureBoxEntrada.TabIndex = 30;
            this.pictureBoxEntrada.TabStop = false;
            this.pictureBoxEntrada.Visible = false;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(16, 72);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(64, 20);
            this.label2.TabIndex = 3;
            this.label2.Text = "Altura:";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // groupBoxViz
            // 
            this.groupBoxViz.Controls.Add(this.label2);
            this.groupBoxViz.Controls.Add(this.label1);
            this.groupBoxViz.Controls.Add(this.textBoxHV);
            this.groupBoxViz.Controls.Add(this.textBoxWV);
            this.groupBoxViz.Location = new System.Drawing.Point(17, 10);
            this.groupBoxViz.Name = "groupBoxViz";
            this.groupBoxViz.Size = new System.Drawing.Size(168, 104);
            this.groupBoxViz.TabIndex = 0;
            this.groupBoxViz.TabStop = false;
            this.groupBoxViz.Text = "Dimensões da Vizinhança    (Nº ímpar > 2)";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(16, 40);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(64, 20);
            this.label1.TabIndex = 2;
            this.label1.Text = "Largura:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // textBoxHV
            // 
            this.textBoxHV.Location = new System.Drawing.Point(80, 72);
            this.textBoxHV.Name = "textBoxHV";
            this.textBoxHV.Size = new System.Drawing.Size(64, 20);
            this.textBoxHV.TabIndex = 1;
            this.textBoxHV.Text = "3";
            this.textBoxHV.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // textBoxWV
            // 
            this.textBoxWV.Location = new System.Drawing.Point(80, 40);
            this.textBoxWV.Name = "textBoxWV";
            this.textBoxWV.Size = new System.Drawing.Size(64, 20);
            this.textBoxWV.TabIndex = 0;
            this.textBoxWV.Text = "3";
            this.textBoxWV.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // pictureBoxSaida
            // 
            this.pictureBoxSaida.Location = new System.Drawing.Point(513, 10);
            this.pictureBoxSaida.Name = "pictureBoxSaida";
            this.pictureBoxSaida.Size = new System.Drawing.Size(288, 264);
            this.pictureBoxSaida.TabIndex = 31;
            this.pictureBoxSaida.TabStop = false;
            this.pictureBoxSaida.Visible = false;
            // 
            // menuItem5
            // 
            this.menuItem5.Index = 3;
            this.menuItem5.Text = "-";
            // 
            // menuItemSalvarComo
            // 
            this.menuItemSalvarComo.Index = 2;
            this.menuItemSalvarComo.Text = "Salvar &Como...";
            this.menuItemSalvarComo.Click += new System.EventHandler(this.MenuItemSalvarComo_Click);
            // 
            // menuItem1
            // 
            this.menuItem1.Index = 0;
            this.menuItem1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItemAbrir,
            this.menuItem3,
            this.menuItemSalvarComo,
            this.menuItem5,
            this.menuItemFecharDialogo,
            this.menuItemFecharPrograma});
            this.menuItem1.Text = "&Arquivo";
            // 
            // menuItem3
            // 
            this.menuItem3.Index = 1;
            this.menuItem3.Text = "-";
            // 
            // menuItemFecharDialogo
            // 
            this.menuItemFecharDialogo.Index = 4;
            this.menuItemFecharDialogo.Text = "Fechar o &Diálogo";
            this.menuItemFecharDialogo.Click += new System.EventHandler(this.buttonFecharDialogo_Click);
            // 
            // menuItemFecharPrograma
            // 
            this.menuItemFecharPrograma.Index = 5;
            this.menuItemFecharPrograma.Text = "Fechar o &Programa";
            this.menuItemFecharPrograma.Click += new System.EventHandler(this.ButtonFecharPrograma_Click);
            // 
            // buttonCalcular
            // 
            this.buttonCalcular.Enabled = false;
            this.buttonCalcular.Location = new System.Drawing.Point(17, 298);
            this.buttonCalcular.Name = "buttonCalcular";
            this.buttonCalcular.Size = new System.Drawing.Size(168, 40);
            this.buttonCalcular.TabIndex = 2;
            this.buttonCalcular.Text = "&Atualizar as Imagens";
            this.buttonCalcular.Click += new System.EventHandler(this.ButtonCalcular_Click);
            // 
            // buttonFecharDialogo
            // 
            this.buttonFecharDialogo.Location = new System.Drawing.Point(325, 298);
            this.buttonFecharDialogo.Name = "buttonFecharDialogo";
            this.buttonFecharDialogo.Size = new System.Drawing.Size(168, 40);
            this.buttonFecharDialogo.TabIndex = 3;
            this.buttonFecharDialogo.Text = "Fechar o &Diálogo";
            this.buttonFecharDialogo.Click += new System.EventHandler(this.buttonFecharDialogo_Click);
            // 
            // mainMenuEqualizacaoBinaria
            // 
            this.mainMenuEqualizacaoBinaria.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItem1});
            // 
            // buttonFecharPrograma
            // 
            this.buttonFecharPrograma.Location = new System.Drawing.Point(633, 298);
            this.buttonFecharPrograma.Name = "buttonFecharPrograma";
            this.buttonFecharPrograma.Size = new System.Drawing.Size(168, 40);
            this.buttonFecharPrograma.TabIndex = 4;
            this.buttonFecharPrograma.Text = "Fechar o &Programa";
            this.buttonFecharPrograma.Click += new System.EventHandler(this.ButtonFecharPrograma_Click);
            // 
            // EstatisticaBinaria
            // 
            this.AcceptButton = this.buttonCalcular;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(818, 348);
            this.Controls.Add(this.groupBoxParametros);
            this.Controls.Add(this.pictureBoxEntrada);
            this.Controls.Add(this.groupBoxViz);
            this.Controls.Add(this.pictureBoxSaida);
            this.Controls.Add(this.buttonCalcular);
            this.Controls.Add(this.buttonFecharDialogo);
            this.Controls.Add(this.buttonFecharPrograma);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.Menu = this.mainMenuEqualizacaoBinaria;
            this.Name = "EstatisticaBinaria";
            this.Text = "Imagem formada pelas constantes de multiplicação";
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.EstatisticaBinaria_Paint);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.EstatisticaBinaria_MouseMove);
            this.groupBoxParametros.ResumeLayout(false);
            this.groupBoxParametros.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxEntrada)).EndInit();
            this.groupBoxViz.ResumeLayout(false);
            this.groupBoxViz.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxSaida)).EndInit();
            this.ResumeLayout(false);

        }
		#endregion
	}
}
