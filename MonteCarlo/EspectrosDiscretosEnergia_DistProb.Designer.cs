namespace MonteCarlo
{
    partial class EspectrosDiscretosEnergia_DistProb
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea1 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.Legend legend1 = new System.Windows.Forms.DataVisualization.Charting.Legend();
            System.Windows.Forms.DataVisualization.Charting.Series series1 = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea2 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.Legend legend2 = new System.Windows.Forms.DataVisualization.Charting.Legend();
            System.Windows.Forms.DataVisualization.Charting.Series series2 = new System.Windows.Forms.DataVisualization.Charting.Series();
			this.groupBoxDadosEntrada = new System.Windows.Forms.GroupBox();
			this.dataGridSaida3 = new System.Windows.Forms.DataGrid();
			this.buttonImprimirGraficosFDA = new System.Windows.Forms.Button();
			this.buttonImprimirGraficosFDP = new System.Windows.Forms.Button();
			this.buttonMostrarGraficos = new System.Windows.Forms.Button();
			this.comboBoxEspectrosDiscretos = new System.Windows.Forms.ComboBox();
			this.chartFDP = new System.Windows.Forms.DataVisualization.Charting.Chart();
			this.chartFDA = new System.Windows.Forms.DataVisualization.Charting.Chart();
			this.groupBoxDadosEntrada.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dataGridSaida3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chartFDP)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chartFDA)).BeginInit();
			this.SuspendLayout();
			// 
			// groupBoxDadosEntrada
			// 
			this.groupBoxDadosEntrada.Controls.Add(this.dataGridSaida3);
			this.groupBoxDadosEntrada.Controls.Add(this.buttonImprimirGraficosFDA);
			this.groupBoxDadosEntrada.Controls.Add(this.buttonImprimirGraficosFDP);
			this.groupBoxDadosEntrada.Controls.Add(this.buttonMostrarGraficos);
			this.groupBoxDadosEntrada.Controls.Add(this.comboBoxEspectrosDiscretos);
			this.groupBoxDadosEntrada.Location = new System.Drawing.Point(14, 11);
			this.groupBoxDadosEntrada.Name = "groupBoxDadosEntrada";
			this.groupBoxDadosEntrada.Size = new System.Drawing.Size(407, 611);
			this.groupBoxDadosEntrada.TabIndex = 0;
			this.groupBoxDadosEntrada.TabStop = false;
			this.groupBoxDadosEntrada.Text = "Selecione um dos Espectros Disponíveis";
			// 
			// dataGridSaida3
			// 
			this.dataGridSaida3.BackgroundColor = System.Drawing.SystemColors.Window;
			this.dataGridSaida3.CaptionBackColor = System.Drawing.SystemColors.Window;
			this.dataGridSaida3.CaptionText = "Probabilidades Acumulada e Local";
			this.dataGridSaida3.DataMember = "";
			this.dataGridSaida3.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dataGridSaida3.Location = new System.Drawing.Point(25, 53);
			this.dataGridSaida3.Name = "dataGridSaida3";
			this.dataGridSaida3.PreferredColumnWidth = 85;
			this.dataGridSaida3.ReadOnly = true;
			this.dataGridSaida3.RowHeaderWidth = 15;
			this.dataGridSaida3.Size = new System.Drawing.Size(356, 393);
			this.dataGridSaida3.TabIndex = 1;
			this.dataGridSaida3.Visible = false;
			// 
			// buttonImprimirGraficosFDA
			// 
			this.buttonImprimirGraficosFDA.Location = new System.Drawing.Point(25, 553);
			this.buttonImprimirGraficosFDA.Name = "buttonImprimirGraficosFDA";
			this.buttonImprimirGraficosFDA.Size = new System.Drawing.Size(356, 37);
			this.buttonImprimirGraficosFDA.TabIndex = 4;
			this.buttonImprimirGraficosFDA.Tag = "2";
			this.buttonImprimirGraficosFDA.Text = "Imprimir Gráfico da Distribuição de Probabilidade Acumulada...";
			this.buttonImprimirGraficosFDA.UseVisualStyleBackColor = true;
			this.buttonImprimirGraficosFDA.Visible = false;
			this.buttonImprimirGraficosFDA.Click += new System.EventHandler(this.ButtonGraficos_Click);
			// 
			// buttonImprimirGraficosFDP
			// 
			this.buttonImprimirGraficosFDP.Location = new System.Drawing.Point(25, 505);
			this.buttonImprimirGraficosFDP.Name = "buttonImprimirGraficosFDP";
			this.buttonImprimirGraficosFDP.Size = new System.Drawing.Size(356, 37);
			this.buttonImprimirGraficosFDP.TabIndex = 3;
			this.buttonImprimirGraficosFDP.Tag = "1";
			this.buttonImprimirGraficosFDP.Text = "Imprimir Gráfico da Distribuição de Probabilidade...";
			this.buttonImprimirGraficosFDP.UseVisualStyleBackColor = true;
			this.buttonImprimirGraficosFDP.Visible = false;
			this.buttonImprimirGraficosFDP.Click += new System.EventHandler(this.ButtonGraficos_Click);
			// 
			// buttonMostrarGraficos
			// 
			this.buttonMostrarGraficos.Location = new System.Drawing.Point(25, 457);
			this.buttonMostrarGraficos.Name = "buttonMostrarGraficos";
			this.buttonMostrarGraficos.Size = new System.Drawing.Size(356, 37);
			this.buttonMostrarGraficos.TabIndex = 2;
			this.buttonMostrarGraficos.Tag = "0";
			this.buttonMostrarGraficos.Text = "Mostrar Gráficos";
			this.buttonMostrarGraficos.UseVisualStyleBackColor = true;
			this.buttonMostrarGraficos.Visible = false;
			this.buttonMostrarGraficos.Click += new System.EventHandler(this.ButtonGraficos_Click);
			// 
			// comboBoxEspectrosDiscretos
			// 
			this.comboBoxEspectrosDiscretos.FormattingEnabled = true;
			this.comboBoxEspectrosDiscretos.Location = new System.Drawing.Point(25, 21);
			this.comboBoxEspectrosDiscretos.Name = "comboBoxEspectrosDiscretos";
			this.comboBoxEspectrosDiscretos.Size = new System.Drawing.Size(356, 21);
			this.comboBoxEspectrosDiscretos.TabIndex = 0;
			this.comboBoxEspectrosDiscretos.SelectedIndexChanged += new System.EventHandler(this.ComboBoxEspectros_SelectedIndexChanged);
			// 
			// chartFDP
			// 
			this.chartFDP.BorderSkin.SkinStyle = System.Windows.Forms.DataVisualization.Charting.BorderSkinStyle.Emboss;
			chartArea1.Name = "ChartArea1";
			this.chartFDP.ChartAreas.Add(chartArea1);
			legend1.Enabled = false;
			legend1.Name = "Legend1";
			this.chartFDP.Legends.Add(legend1);
			this.chartFDP.Location = new System.Drawing.Point(443, 12);
			this.chartFDP.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
			this.chartFDP.Name = "chartFDP";
			series1.ChartArea = "ChartArea1";
			series1.Legend = "Legend1";
			series1.Name = "Series1";
			this.chartFDP.Series.Add(series1);
			this.chartFDP.Size = new System.Drawing.Size(450, 296);
			this.chartFDP.TabIndex = 1;
			this.chartFDP.Text = "chart1";
			this.chartFDP.Visible = false;
			// 
			// chartFDA
			// 
			this.chartFDA.BorderSkin.SkinStyle = System.Windows.Forms.DataVisualization.Charting.BorderSkinStyle.Emboss;
			chartArea2.Name = "ChartArea1";
			this.chartFDA.ChartAreas.Add(chartArea2);
			legend2.Enabled = false;
			legend2.Name = "Legend1";
			this.chartFDA.Legends.Add(legend2);
			this.chartFDA.Location = new System.Drawing.Point(443, 327);
			this.chartFDA.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
			this.chartFDA.Name = "chartFDA";
			series2.ChartArea = "ChartArea1";
			series2.Legend = "Legend1";
			series2.MarkerSize = 10;
			series2.Name = "Series1";
			this.chartFDA.Series.Add(series2);
			this.chartFDA.Size = new System.Drawing.Size(450, 296);
			this.chartFDA.TabIndex = 2;
			this.chartFDA.Text = "chart2";
			this.chartFDA.Visible = false;
			// 
			// EspectrosDiscretosEnergia_DistProb
			// 
			this.AcceptButton = this.buttonMostrarGraficos;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Info;
			this.ClientSize = new System.Drawing.Size(907, 634);
			this.Controls.Add(this.chartFDA);
			this.Controls.Add(this.chartFDP);
			this.Controls.Add(this.groupBoxDadosEntrada);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "EspectrosDiscretosEnergia_DistProb";
			this.Text = "Análise de Espectros Discretos de Energia";
			this.groupBoxDadosEntrada.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dataGridSaida3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chartFDP)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chartFDA)).EndInit();
			this.ResumeLayout(false);
		}
        #endregion

        private System.Windows.Forms.GroupBox groupBoxDadosEntrada;
		private System.Windows.Forms.Button buttonImprimirGraficosFDP;
		private System.Windows.Forms.Button buttonMostrarGraficos;
		private System.Windows.Forms.ComboBox comboBoxEspectrosDiscretos;
		private System.Windows.Forms.DataVisualization.Charting.Chart chartFDP;
		private System.Windows.Forms.DataVisualization.Charting.Chart chartFDA;
		private System.Windows.Forms.Button buttonImprimirGraficosFDA;
		private System.Windows.Forms.DataGrid dataGridSaida3;
	}
}
