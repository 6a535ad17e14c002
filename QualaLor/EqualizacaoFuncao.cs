/*
 * Shows the cumulative relative frequency of the gray tones of an image chosen by the user as a
 * step-line chart, with a scaled copy of the image drawn beside it. Opening a file or pressing
 * Aplicar both run AbreArquivoGrafico. It loads the image, builds the display copy and the
 * cumulative counts, and hands them to the chart with axis intervals taken from the four text
 * boxes. AbreArquivoGrafico then sets bDesenhar, and the Paint and MouseMove handlers read the
 * display copy only after that flag is set. The context menu's first item saves the chart in the
 * format recorded from the last opened file.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Windows.Media.Media3D;

namespace QualaLor
{
	/// <summary>
	/// Visualiza dados de função de distribuição acumulada, de imagens em tons de cinza
	/// </summary>
	public class EqualizacaoFuncao : CForm
	{
		/// <summary>
		/// Scaled copy of the input that Paint draws and MouseMove inspects; it is null until the
		/// first load.
		/// </summary>
		CBitmap cbmpExibeEntrada;	// Imagem de Entrada de Exibição
		/// <summary>
		/// Stays false until AbreArquivoGrafico finishes once, so Paint and MouseMove never touch a
		/// null cbmpExibeEntrada.
		/// </summary>
		bool bDesenhar;				// Habilita ou não desenhar a imagem final, na área cliente do Form
		readonly string strLegenda;     // String com a legenda principal, para o Form
		string strNomeArquivo;      // String com o nome do arquivo de entrada
        /// <summary>
        /// Set from the opened file's name on each load and reused when the chart is saved from the
        /// context menu.
        /// </summary>
        EnumImageFormat enumFormatoImagem;        // Formato da imagem de entrada

		#region Controles da Interface

		Button buttonCalcular;
		PictureBox pictureBoxImagem;
		Button buttonAbrir;
        System.Windows.Forms.DataVisualization.Charting.Chart chart1;
		GroupBox groupBoxXY0;
		Label label4;
        TextBox textBoxDYMenor;
        TextBox textBoxDXMenor;
		Label labelIncrementos;
        TextBox textBoxDY;
        TextBox textBoxDX;
		private System.ComponentModel.IContainer components = null;

		#endregion

		#region Construtor da classe e desenhador de imagem associado

        public EqualizacaoFuncao(Icon icone)
        {
            //
            // Requerido para suporte ao Windows Form Designer
            //
            InitializeComponent();

			// Builds the context menu from a flag array and this click handler, then relabels item
			// 0 so it saves the chart rather than an image.
			ContextMenuStrip = CControlesWF.AdicionaMenuDeContexto_Pt(new bool[] { true, false, true, true, true, true }, MenuContextoToolStripMenuItem_Click);
			ContextMenuStrip.Items[0].Text = "Salvar o Gráfico Como...";

			Icon = icone;
			// Captures the designer title after InitializeComponent so MouseMove can rebuild the
			// caption from it.
			strLegenda = this.Text;
        }

		private void MenuContextoToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if(!enumFormatoImagem.Equals(null))
			{
				SalvarImagemJanelaOuFechar(chart1, enumFormatoImagem, FormStartPosition.CenterScreen, sender);
			}
		}

		/// <summary>
		/// Abre uma imagem de entrada e mostra o seu gráfico
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ButtonAbrir_Click(object sender, EventArgs e)
		{
			OpenFileDialog ofdAbrirFormatosBMP = CBitmap.CriaOpenFileDialogBMP();		// Nova instância, descarte ok

			if(ofdAbrirFormatosBMP.ShowDialog() == DialogResult.OK)
			{
				// Repaints the area the closed dialog covered before the slower load starts.
				Update();
				strNomeArquivo = ofdAbrirFormatosBMP.FileName;
				LiberaEAnula(ofdAbrirFormatosBMP);
				AbreArquivoGrafico(strNomeArquivo);
			}
		}

		/// <summary>
		/// Atualiza a imagem de saída
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ButtonCalcular_Click(object sender, EventArgs e)
		{
			// Reloads the same file so edited label intervals take effect; the button is enabled
			// only after a load, so strNomeArquivo is set by then.
			AbreArquivoGrafico(strNomeArquivo);
		}

		/// <summary>
		/// Método de pintura do formulário
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void EqualizacaoFuncao_Paint(object sender, PaintEventArgs e)
		{
			// The picture box stays invisible, so the image is painted straight onto the form at
			// the box's position.
			if(bDesenhar)		// Marcado por AbreArquivoGrafico
				e.Graphics.DrawImage(cbmpExibeEntrada.Bmp, pictureBoxImagem.Location);
		}

		/// <summary>
		/// Evento de mouse móvel sobre o Form
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void EqualizacaoFuncao_MouseMove(object sender, MouseEventArgs e)
		{
			if(bDesenhar)		// Marcado por AbreArquivoGrafico
				Evento(e, strLegenda, pictureBoxImagem.Location, cbmpExibeEntrada, EnumVisualBMP.Monochromatic);
		}

		#endregion

		#region Métodos para abrir uma imagem de entrada e mostrar a de saída

		/// <summary>
		/// Abre o arquivo .bmp para monocromático ou escala de cinza e mostra o gráfico da frequência relativa acumulada
		/// </summary>
		/// <param name="strNomeArquivoEntrada">Nome do arquivo de entrada</param>
		private void AbreArquivoGrafico(string strNomeArquivoEntrada)
		{
			enumFormatoImagem = ToEnumImageFormat(ToImageFormat(strNomeArquivoEntrada));

			Image ArquivoBMP = Image.FromFile(strNomeArquivoEntrada);
			// Display copy sized by DimensaoExibe to fit the picture box.
			cbmpExibeEntrada = new CBitmap(ArquivoBMP, DimensaoExibe(pictureBoxImagem, ArquivoBMP));

			// Counts come from a full-size CBitmap of the loaded image, not from the scaled
			// display copy.
			CPointCollection cpcCT = new CBitmap(ArquivoBMP).ContaAcumCT(); //Frequencia Relativa Acumulada
			EnumTipoGrafico enumTipoGrafico = EnumTipoGrafico.Linear;                  //Tipo de grafico
			// Major and minor label intervals for x (gray tone) and y (frequency), defaulting to
			// 64/0,20 and 32/0,05.
			Point4D point4D = CListPoint4D.ToPoint4D(textBoxDX, textBoxDY, textBoxDXMenor, textBoxDYMenor);  //Ajuste dos Rotulos na coordenada x e y      
          
			AxisLabels3D szsLabels = new AxisLabels3D(Text, "Tom de Cinza", "Frequência Relativa Acumulada");          //Ajuste dos Rotulos no grafico

			// Each per-series array has one element, matching the single point collection cpcCT
			// drawn as a red step line.
			graficosWF.IDesenhaGraficos_LMD(enumTipoGrafico, szsLabels, point4D,
				new int[] { 3 }, new System.Windows.Forms.DataVisualization.Charting.SeriesChartType[] { SeriesChartType.StepLine }, new Color[] { Color.Red },
				cpcCT, chart1, CChartWF.DesenhaCurvas);
                      
			// This line runs only if loading and charting did not throw, so a failed first load
			// leaves the labels group hidden, drawing off and Aplicar disabled.
			if(!groupBoxXY0.Visible) groupBoxXY0.Visible = true;                        
            if(!bDesenhar) bDesenhar = true;                                 
			if(!buttonCalcular.Enabled) buttonCalcular.Enabled = true;
			// Invalidates the form and its children so Paint draws the new display copy.
			this.Invalidate(true);
		}

		#endregion

		#region Código gerado pelo Windows Forms Designer

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea1 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.Series series7 = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.Windows.Forms.DataVisualization.Charting.Title title1 = new System.Windows.Forms.DataVisualization.Charting.Title();
            this.buttonCalcular = new System.Windows.Forms.Button();
            this.pictureBoxImagem = new System.Windows.Forms.PictureBox();
            this.buttonAbrir = new System.Windows.Forms.Button();
            this.chart1 = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.groupBoxXY0 = new System.Windows.Forms.GroupBox();
            this.label4 = new System.Windows.Forms.Label();
            this.textBoxDYMenor = new System.Windows.Forms.TextBox();
            this.textBoxDXMenor = new System.Windows.Forms.TextBox();
            this.labelIncrementos = new System.Windows.Forms.Label();
            this.textBoxDY = new System.Windows.Forms.TextBox();
            this.textBoxDX = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxImagem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chart1)).BeginInit();
            this.groupBoxXY0.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonCalcular
            // 
            this.buttonCalcular.Enabled = false;
            this.buttonCalcular.Location = new System.Drawing.Point(171, 12);
            this.buttonCalcular.Name = "buttonCalcular";
            this.buttonCalcular.Size = new System.Drawing.Size(169, 40);
            this.buttonCalcular.TabIndex = 3;
            this.buttonCalcular.Text = "&Aplicar";
            this.buttonCalcular.Click += new System.EventHandler(this.ButtonCalcular_Click);
            // 
            // pictureBoxImagem
            // 
            this.pictureBoxImagem.Location = new System.Drawing.Point(4, 93);
            this.pictureBoxImagem.Name = "pictureBoxImagem";
            this.pictureBoxImagem.Size = new System.Drawing.Size(336, 312);
            this.pictureBoxImagem.TabIndex = 12;
            this.pictureBoxImagem.TabStop = false;
            this.pictureBoxImagem.Visible = false;
            // 
            // buttonAbrir
            // 
            this.buttonAbrir.Location = new System.Drawing.Point(4, 12);
            this.buttonAbrir.Name = "buttonAbrir";
            this.buttonAbrir.Size = new System.Drawing.Size(169, 40);
            this.buttonAbrir.TabIndex = 0;
            this.buttonAbrir.Text = "Abrir...";
            this.buttonAbrir.Click += new System.EventHandler(this.ButtonAbrir_Click);
            // 
            // chart1
            // 
            this.chart1.BorderSkin.SkinStyle = System.Windows.Forms.DataVisualization.Charting.BorderSkinStyle.Emboss;
            chartArea1.Name = "AreaGrafico";
            this.chart1.ChartAreas.Add(chartArea1);
            this.chart1.Location = new System.Drawing.Point(347, 93);
            this.chart1.Margin = new System.Windows.Forms.Padding(4);
            this.chart1.Name = "chart1";
            series7.ChartArea = "AreaGrafico";
            series7.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.StepLine;
            series7.Name = "Series7";
            this.chart1.Series.Add(series7);
            this.chart1.Size = new System.Drawing.Size(425, 348);
            this.chart1.TabIndex = 1;
            title1.Name = "Titulo";
            this.chart1.Titles.Add(title1);
            this.chart1.Visible = false;
            // 
            // groupBoxXY0
            // 
            this.groupBoxXY0.Controls.Add(this.label4);
            this.groupBoxXY0.Controls.Add(this.textBoxDYMenor);
            this.groupBoxXY0.Controls.Add(this.textBoxDXMenor);
            this.groupBoxXY0.Controls.Add(this.labelIncrementos);
            this.groupBoxXY0.Controls.Add(this.textBoxDY);
            this.groupBoxXY0.Controls.Add(this.textBoxDX);
            this.groupBoxXY0.Location = new System.Drawing.Point(347, 11);
            this.groupBoxXY0.Margin = new System.Windows.Forms.Padding(4);
            this.groupBoxXY0.Name = "groupBoxXY0";
            this.groupBoxXY0.Padding = new System.Windows.Forms.Padding(4);
            this.groupBoxXY0.Size = new System.Drawing.Size(425, 74);
            this.groupBoxXY0.TabIndex = 2;
            this.groupBoxXY0.TabStop = false;
            this.groupBoxXY0.Text = "Ajustes nos Rótulos do Gráfico";
            this.groupBoxXY0.Visible = false;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(241, 16);
            this.label4.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(131, 20);
            this.label4.TabIndex = 5;
            this.label4.Text = "Secundários (δx, δy)";
            this.label4.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            // 
            // textBoxDYMenor
            // 
            this.textBoxDYMenor.Location = new System.Drawing.Point(306, 38);
            this.textBoxDYMenor.Margin = new System.Windows.Forms.Padding(4);
            this.textBoxDYMenor.Name = "textBoxDYMenor";
            this.textBoxDYMenor.Size = new System.Drawing.Size(45, 20);
            this.textBoxDYMenor.TabIndex = 3;
            this.textBoxDYMenor.Text = "0,05";
            this.textBoxDYMenor.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // textBoxDXMenor
            // 
            this.textBoxDXMenor.Location = new System.Drawing.Point(259, 38);
            this.textBoxDXMenor.Margin = new System.Windows.Forms.Padding(4);
            this.textBoxDXMenor.Name = "textBoxDXMenor";
            this.textBoxDXMenor.Size = new System.Drawing.Size(45, 20);
            this.textBoxDXMenor.TabIndex = 2;
            this.textBoxDXMenor.Text = "32";
            this.textBoxDXMenor.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // labelIncrementos
            // 
            this.labelIncrementos.Location = new System.Drawing.Point(52, 16);
            this.labelIncrementos.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelIncrementos.Name = "labelIncrementos";
            this.labelIncrementos.Size = new System.Drawing.Size(149, 20);
            this.labelIncrementos.TabIndex = 4;
            this.labelIncrementos.Text = "Intervalos Principais (Δx, Δy)";
            this.labelIncrementos.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            // 
            // textBoxDY
            // 
            this.textBoxDY.Location = new System.Drawing.Point(129, 38);
            this.textBoxDY.Margin = new System.Windows.Forms.Padding(4);
            this.textBoxDY.Name = "textBoxDY";
            this.textBoxDY.Size = new System.Drawing.Size(45, 20);
            this.textBoxDY.TabIndex = 1;
            this.textBoxDY.Text = "0,20";
            this.textBoxDY.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // textBoxDX
            // 
            this.textBoxDX.Location = new System.Drawing.Point(81, 38);
            this.textBoxDX.Margin = new System.Windows.Forms.Padding(4);
            this.textBoxDX.Name = "textBoxDX";
            this.textBoxDX.Size = new System.Drawing.Size(45, 20);
            this.textBoxDX.TabIndex = 0;
            this.textBoxDX.Text = "64";
            this.textBoxDX.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // EqualizacaoFuncao
            // 
            this.AcceptButton = this.buttonCalcular;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ClientSize = new System.Drawing.Size(777, 452);
            this.Controls.Add(this.groupBoxXY0);
            this.Controls.Add(this.chart1);
            this.Controls.Add(this.buttonCalcular);
            this.Controls.Add(this.pictureBoxImagem);
            this.Controls.Add(this.buttonAbrir);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.Name = "EqualizacaoFuncao";
            this.Text = "Função de Distribuição Acumulada";
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.EqualizacaoFuncao_Paint);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.EqualizacaoFuncao_MouseMove);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxImagem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chart1)).EndInit();
            this.groupBoxXY0.ResumeLayout(false);
            this.groupBoxXY0.PerformLayout();
            this.ResumeLayout(false);

        }

		#endregion
	}
}
