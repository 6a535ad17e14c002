namespace QualaLor
{
    partial class PerfilMediaTonsCinzaRGB
    {
        /// <summary>
        /// Variável de designer necessária.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private CBitmap cbmpExibeEntrada;
        private CBitmap[] vtCBitmapRGB;
        private bool bDesenhar;

        private System.Windows.Forms.Button buttonAbrir;
        private System.Windows.Forms.Button buttonCalcular;
        private System.Windows.Forms.PictureBox pictureBoxImagem;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton radioButtonColuna;
        private System.Windows.Forms.RadioButton radioButtonLinha;
        private System.Windows.Forms.GroupBox groupBoxXY0;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox textBoxDYMenor;
        private System.Windows.Forms.TextBox textBoxDXMenor;
        private System.Windows.Forms.Label labelIncrementos;
        private System.Windows.Forms.TextBox textBoxDY;
        private System.Windows.Forms.TextBox textBoxDX;
        private System.Windows.Forms.DataVisualization.Charting.Chart chartPerfilR;
        private System.Windows.Forms.DataVisualization.Charting.Chart chartPerfilG;
        private System.Windows.Forms.DataVisualization.Charting.Chart chartPerfilB;
        private System.Windows.Forms.MenuStrip menuStrip1;

        /// <summary>
        /// Limpar os recursos que estão sendo usados.
        /// </summary>
        /// <param name="disposing">true se for necessário descartar os recursos gerenciados; caso contrário, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Código gerado pelo Designer do Windows Form

        /// <summary>
        /// Método necessário para suporte ao Designer - não modifique 
        /// o conteúdo deste método com o editor de código.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea7 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.Series series7 = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.Windows.Forms.DataVisualization.Charting.Title title7 = new System.Windows.Forms.DataVisualization.Charting.Title();
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea8 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.Series series8 = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.Windows.Forms.DataVisualization.Charting.Title title8 = new System.Windows.Forms.DataVisualization.Charting.Title();
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea9 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.Series series9 = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.Windows.Forms.DataVisualization.Charting.Title title9 = new System.Windows.Forms.DataVisualization.Charting.Title();
            this.buttonAbrir = new System.Windows.Forms.Button();
            this.buttonCalcular = new System.Windows.Forms.Button();
            this.pictureBoxImagem = new System.Windows.Forms.PictureBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.radioButtonColuna = new System.Windows.Forms.RadioButton();
            this.radioButtonLinha = new System.Windows.Forms.RadioButton();
            this.groupBoxXY0 = new System.Windows.Forms.GroupBox();
            this.label4 = new System.Windows.Forms.Label();
            this.textBoxDYMenor = new System.Windows.Forms.TextBox();
            this.textBoxDXMenor = new System.Windows.Forms.TextBox();
            this.labelIncrementos = new System.Windows.Forms.Label();
            this.textBoxDY = new System.Windows.Forms.TextBox();
            this.textBoxDX = new System.Windows.Forms.TextBox();
            this.chartPerfilR = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.chartPerfilG = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.chartPerfilB = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxImagem)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.groupBoxXY0.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chartPerfilR)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartPerfilG)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartPerfilB)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonAbrir
            // 
            this.buttonAbrir.Location = new System.Drawing.Point(16, 123);
            this.buttonAbrir.Name = "buttonAbrir";
            this.buttonAbrir.Size = new System.Drawing.Size(336, 65);
            this.buttonAbrir.TabIndex = 1;
            this.buttonAbrir.Tag = "1";
            this.buttonAbrir.Text = "Abrir Imagem Colorida...";
            this.buttonAbrir.Click += new System.EventHandler(this.ButtonAbrir_Click);
            // 
            // buttonCalcular
            // 
            this.buttonCalcular.Enabled = false;
            this.buttonCalcular.Location = new System.Drawing.Point(16, 210);
            this.buttonCalcular.Name = "buttonCalcular";
            this.buttonCalcular.Size = new System.Drawing.Size(336, 65);
            this.buttonCalcular.TabIndex = 2;
            this.buttonCalcular.Tag = "0";
            this.buttonCalcular.Text = "&Aplicar";
            this.buttonCalcular.Click += new System.EventHandler(this.ButtonCalcular_Click);
            // 
            // pictureBoxImagem
            // 
            this.pictureBoxImagem.Location = new System.Drawing.Point(399, 36);
            this.pictureBoxImagem.Name = "pictureBoxImagem";
            this.pictureBoxImagem.Size = new System.Drawing.Size(734, 336);
            this.pictureBoxImagem.TabIndex = 12;
            this.pictureBoxImagem.TabStop = false;
            this.pictureBoxImagem.Visible = false;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.radioButtonColuna);
            this.groupBox1.Controls.Add(this.radioButtonLinha);
            this.groupBox1.Location = new System.Drawing.Point(16, 36);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(336, 65);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Escolha uma Opção de Varredura para o Perfil de Médias";
            // 
            // radioButtonColuna
            // 
            this.radioButtonColuna.AutoSize = true;
            this.radioButtonColuna.Location = new System.Drawing.Point(243, 24);
            this.radioButtonColuna.Name = "radioButtonColuna";
            this.radioButtonColuna.Size = new System.Drawing.Size(58, 17);
            this.radioButtonColuna.TabIndex = 1;
            this.radioButtonColuna.Text = "Coluna";
            this.radioButtonColuna.UseVisualStyleBackColor = true;
            this.radioButtonColuna.CheckedChanged += new System.EventHandler(this.RadioButton_CheckedChanged);
            // 
            // radioButtonLinha
            // 
            this.radioButtonLinha.AutoSize = true;
            this.radioButtonLinha.Checked = true;
            this.radioButtonLinha.Location = new System.Drawing.Point(35, 24);
            this.radioButtonLinha.Name = "radioButtonLinha";
            this.radioButtonLinha.Size = new System.Drawing.Size(51, 17);
            this.radioButtonLinha.TabIndex = 0;
            this.radioButtonLinha.TabStop = true;
            this.radioButtonLinha.Text = "Linha";
            this.radioButtonLinha.UseVisualStyleBackColor = true;
            this.radioButtonLinha.CheckedChanged += new System.EventHandler(this.RadioButton_CheckedChanged);
            // 
            // groupBoxXY0
            // 
            this.groupBoxXY0.Controls.Add(this.label4);
            this.groupBoxXY0.Controls.Add(this.textBoxDYMenor);
            this.groupBoxXY0.Controls.Add(this.textBoxDXMenor);
            this.groupBoxXY0.Controls.Add(this.labelIncrementos);
            this.groupBoxXY0.Controls.Add(this.textBoxDY);
            this.groupBoxXY0.Controls.Add(this.textBoxDX);
            this.groupBoxXY0.Location = new System.Drawing.Point(16, 297);
            this.groupBoxXY0.Margin = new System.Windows.Forms.Padding(4);
            this.groupBoxXY0.Name = "groupBoxXY0";
            this.groupBoxXY0.Padding = new System.Windows.Forms.Padding(4);
            this.groupBoxXY0.Size = new System.Drawing.Size(336, 73);
            this.groupBoxXY0.TabIndex = 6;
            this.groupBoxXY0.TabStop = false;
            this.groupBoxXY0.Text = "Ajustes nos Rótulos dos Gráficos";
            this.groupBoxXY0.Visible = false;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(162, 15);
            this.label4.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(149, 20);
            this.label4.TabIndex = 5;
            this.label4.Text = "Secundários (δx, δy)";
            this.label4.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            // 
            // textBoxDYMenor
            // 
            this.textBoxDYMenor.Location = new System.Drawing.Point(236, 37);
            this.textBoxDYMenor.Margin = new System.Windows.Forms.Padding(4);
            this.textBoxDYMenor.Name = "textBoxDYMenor";
            this.textBoxDYMenor.Size = new System.Drawing.Size(45, 20);
            this.textBoxDYMenor.TabIndex = 3;
            this.textBoxDYMenor.Text = "16";
            this.textBoxDYMenor.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // textBoxDXMenor
            // 
            this.textBoxDXMenor.Location = new System.Drawing.Point(189, 37);
            this.textBoxDXMenor.Margin = new System.Windows.Forms.Padding(4);
            this.textBoxDXMenor.Name = "textBoxDXMenor";
            this.textBoxDXMenor.Size = new System.Drawing.Size(45, 20);
            this.textBoxDXMenor.TabIndex = 2;
            this.textBoxDXMenor.Text = "20";
            this.textBoxDXMenor.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // labelIncrementos
            // 
            this.labelIncrementos.Location = new System.Drawing.Point(26, 15);
            this.labelIncrementos.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelIncrementos.Name = "labelIncrementos";
            this.labelIncrementos.Size = new System.Drawing.Size(149, 20);
            this.labelIncrementos.TabIndex = 4;
            this.labelIncrementos.Text = "Intervalos Principais (Δx, Δy)";
            this.labelIncrementos.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            // 
            // textBoxDY
            // 
            this.textBoxDY.Location = new System.Drawing.Point(103, 37);
            this.textBoxDY.Margin = new System.Windows.Forms.Padding(4);
            this.textBoxDY.Name = "textBoxDY";
            this.textBoxDY.Size = new System.Drawing.Size(45, 20);
            this.textBoxDY.TabIndex = 1;
            this.textBoxDY.Text = "128";
            this.textBoxDY.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // textBoxDX
            // 
            this.textBoxDX.Location = new System.Drawing.Point(55, 37);
            this.textBoxDX.Margin = new System.Windows.Forms.Padding(4);
            this.textBoxDX.Name = "textBoxDX";
            this.textBoxDX.Size = new System.Drawing.Size(45, 20);
            this.textBoxDX.TabIndex = 0;
            this.textBoxDX.Text = "200";
            this.textBoxDX.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // chartPerfilR
            // 
            this.chartPerfilR.BorderSkin.SkinStyle = System.Windows.Forms.DataVisualization.Charting.BorderSkinStyle.Emboss;
            chartArea7.Name = "AreaGrafico";
            this.chartPerfilR.ChartAreas.Add(chartArea7);
            this.chartPerfilR.Location = new System.Drawing.Point(6, 389);
            this.chartPerfilR.Margin = new System.Windows.Forms.Padding(4);
            this.chartPerfilR.Name = "chartPerfilR";
            series7.ChartArea = "AreaGrafico";
            series7.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.StepLine;
            series7.Name = "Series7";
            this.chartPerfilR.Series.Add(series7);
            this.chartPerfilR.Size = new System.Drawing.Size(372, 288);
            this.chartPerfilR.TabIndex = 3;
            title7.Name = "Titulo";
            this.chartPerfilR.Titles.Add(title7);
            this.chartPerfilR.Visible = false;
            // 
            // chartPerfilG
            // 
            this.chartPerfilG.BorderSkin.SkinStyle = System.Windows.Forms.DataVisualization.Charting.BorderSkinStyle.Emboss;
            chartArea8.Name = "AreaGrafico";
            this.chartPerfilG.ChartAreas.Add(chartArea8);
            this.chartPerfilG.Location = new System.Drawing.Point(386, 389);
            this.chartPerfilG.Margin = new System.Windows.Forms.Padding(4);
            this.chartPerfilG.Name = "chartPerfilG";
            series8.ChartArea = "AreaGrafico";
            series8.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.StepLine;
            series8.Name = "Series7";
            this.chartPerfilG.Series.Add(series8);
            this.chartPerfilG.Size = new System.Drawing.Size(372, 288);
            this.chartPerfilG.TabIndex = 4;
            title8.Name = "Titulo";
            this.chartPerfilG.Titles.Add(title8);
            this.chartPerfilG.Visible = false;
            // 
            // chartPerfilB
            // 
            this.chartPerfilB.BorderSkin.SkinStyle = System.Windows.Forms.DataVisualization.Charting.BorderSkinStyle.Emboss;
            chartArea9.Name = "AreaGrafico";
            this.chartPerfilB.ChartAreas.Add(chartArea9);
            this.chartPerfilB.Location = new System.Drawing.Point(766, 389);
            this.chartPerfilB.Margin = new System.Windows.Forms.Padding(4);
            this.chartPerfilB.Name = "chartPerfilB";
            series9.ChartArea = "AreaGrafico";
            series9.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.StepLine;
            series9.Name = "Series7";
            this.chartPerfilB.Series.Add(series9);
            this.chartPerfilB.Size = new System.Drawing.Size(372, 288);
            this.chartPerfilB.TabIndex = 5;
            title9.Name = "Titulo";
            this.chartPerfilB.Titles.Add(title9);
            this.chartPerfilB.Visible = false;
            // 
            // menuStrip1
            // 
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(1145, 24);
            this.menuStrip1.TabIndex = 7;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // PerfilMediaTonsCinzaRGB
            // 
            this.AcceptButton = this.buttonCalcular;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ClientSize = new System.Drawing.Size(1145, 683);
            this.Controls.Add(this.chartPerfilB);
            this.Controls.Add(this.chartPerfilG);
            this.Controls.Add(this.groupBoxXY0);
            this.Controls.Add(this.chartPerfilR);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.buttonAbrir);
            this.Controls.Add(this.buttonCalcular);
            this.Controls.Add(this.pictureBoxImagem);
            this.Controls.Add(this.menuStrip1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.MainMenuStrip = this.menuStrip1;
            this.MaximizeBox = false;
            this.Name = "PerfilMediaTonsCinzaRGB";
            this.Text = "Perfis de Médias dos Tons de Cinza ao Longo das Linhas ou Colunas das Componentes" +
    " R, G e B de uma Imagem Colorida";
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.PerfilTonsCinzaRGB_Paint);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxImagem)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBoxXY0.ResumeLayout(false);
            this.groupBoxXY0.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chartPerfilR)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartPerfilG)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartPerfilB)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
