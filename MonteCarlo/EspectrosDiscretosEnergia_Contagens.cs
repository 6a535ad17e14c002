/*
 * Compares expected and observed photon counts per energy, read from a text file the user picks
 * while the form is being built. The constructor parses the file into a point collection, sorts it
 * by the Colunas dimension and shows it in the grid. The show-charts button plots the counts and
 * their cumulative sums as two discrete charts that share one x-axis step, then reveals the two
 * print buttons. Those buttons print a captured image of one chart, and the context menu saves
 * chart images.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

using QualaLor;

using ArquivosDeDados;

namespace MonteCarlo
{
    /// <summary>
    /// Descrição resumida de AnaliseEspectroEnergia
    /// </summary>
    public class EspectrosDiscretosEnergia_Contagens : CForm
    {

        /// <summary>
        /// Filled through the out argument of the file-open call and shown in both chart titles.
        /// </summary>
        private readonly string strEspectroSelecionado;
        /// <summary>
        /// Rows of energy in keV with expected and observed counts, in the column order of the
        /// table headers.
        /// </summary>
        private readonly CPoint3DCollection colecaoPtr3dEkeVFfdp;
        private Chart chartFDA;
        private Chart chartFDP;
        private DataGrid dataGridSaida3;
        private Button buttonImprimirGraficosFDA;
        private Button buttonImprimirGraficosFDP;
        private Button buttonMostrarGraficos;

        /// <summary>
        /// Variável de designer necessária
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Construction blocks on the file dialog, so the form is only shown after a file has been
        /// chosen and parsed.
        /// </summary>
        public EspectrosDiscretosEnergia_Contagens(Icon icone)
        {
            InitializeComponent();
            Icon = icone;

            ContextMenuStrip = CControlesWF.AdicionaMenuDeContexto_Pt(new bool[] { true, true, true, true, false, true }, new fdToVoid_ObjEventArgs(MenuContextoToolStripMenuItem_Click));
            ContextMenuStrip.Items[0].Text = "Salvar o Gráfico das Contagens Como...";
            ContextMenuStrip.Items[1].Text = "Salvar o Gráfico das Contagens Acumuladas Como...";

            // The file is split on blank characters into three values per line.
            CListString listStrEKeVTxt = CListString.AbreArquivoTXTConverteParaCListString(EnumTextFormat.eStreamReader, "Abrir o arquivo TXT contendo as distribuições ESPERADA e OBTIDA, e acumuladas...", out strEspectroSelecionado);
            colecaoPtr3dEkeVFfdp = listStrEKeVTxt.ToCPoint3DCollection(CStringMistas.cEspacoBranco);
            // Ordena's result replaces the parsed collection, so the table and both charts use the
            // sorted order.
            colecaoPtr3dEkeVFfdp = colecaoPtr3dEkeVFfdp.Ordena(EnumNomesDimensoesFantoma.Colunas);

            string[] vstrFormatoTabela = new string[] { "E(keV)", "Contagem Esperada", "Observada" };
            // Header and width arrays must have the same length, one entry for each of the three
            // point dimensions.
            CTabelaMista.CriaEInicialicaTabelaWF_Static(vstrFormatoTabela, new int[] { 25, 42, 38 }, ref dataGridSaida3);

            //Atribui controle para mostrar a tabela, uma vez que esperando o arquivo de dados de entrada.
            CTabelaMista tabelaMista = colecaoPtr3dEkeVFfdp.TabulacaoDadosXY1Y2_WF(CStringMistas.Szs3DFormatosF(3, 0, 0));
            // The grid is filled before any chart is drawn, so the data can be checked before
            // choosing to plot it.
            tabelaMista.MostraDados(ref dataGridSaida3);
        }

        private void MenuContextoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SalvarImagemJanelaOuFechar(chartFDP, chartFDA, EnumImageFormat.bmp, FormStartPosition.CenterScreen, sender);
        }

        private void ButtonGraficos_Click(object sender, EventArgs e)
        {
            int iTag = MensageiroButtonWF(sender);

            if (iTag == 0)
            {
                // The largest energy is truncated to an int before the rounding helpers derive the
                // axis scale from it.
                int iMaxE = CConverteMistas.ToInt(colecaoPtr3dEkeVFfdp.Maximo(EnumNomesDimensoesFantoma.Colunas));
                double dblMaxE = CMatematica.ArredondaPot10IgualOuMaior(CMatematica.ArredondaMultiploNIgualOuMaior(10, iMaxE) / 10);
                // The main step is a fifth of the rounded maximum and the minor step a
                // twenty-fifth of that; for a maximum of 100 this gives 20 and 0.8.
                double dblIncrementoPrinc = dblMaxE / 5;
                double dblIncrementoSecund = dblIncrementoPrinc / 25;

                graficosWF.kitWF.fonteTitulos = new Font("Arial", 9, FontStyle.Regular);
                graficosWF.kitWF.Legenda.Font = new Font("Arial", 8.5f, FontStyle.Regular);

                CSzs3D szsFDP = new CSzs3D("Contagens\n" + strEspectroSelecionado,
                                                 "Energia (keV)",
                                                 "Contagem");

                // Both the count chart and the cumulative chart are split with the same minor
                // step, so their x spacing matches.
                CPointCollection[] vListPtEkeVFdp = colecaoPtr3dEkeVFfdp.ToArrayCPointCollection(dblIncrementoSecund);

                // Names, widths, chart types and colors each hold two entries, one for the
                // expected series and one for the observed series.
                graficosWF.IDesenhaGraficosDiscretos_DILOG(szsFDP,
                                                                   new string[] { "Esperada", "Observada" },
                                                                   new int[] { 2, 2 },
                                                                   new SeriesChartType[] { SeriesChartType.Stock, SeriesChartType.Stock },
                                                                   new Color[] { Color.Red, Color.Green },
                                                                   graficosWF.kitWF.Legenda,
                                                                   vListPtEkeVFdp,
                                                                   chartFDP,
                                                                   new fdToVoid_ChartWF(CChartWF.DesenhaDiscretos_LMD));

                // Cumulative counts are derived from the sorted counts, so the ordering done in
                // the constructor matters here.
                CPoint3DCollection colecaoPtr3dEkeVFda = colecaoPtr3dEkeVFfdp.ToCPoint3DCollection_FDPtoFDA();

                // A fresh chart helper replaces the one used for the first chart, so its fonts and
                // legend are set again; the field keeps this new instance afterward.
                graficosWF = new CChartWF();
                graficosWF.kitWF.fonteTitulos = new Font("Arial", 9, FontStyle.Regular);
                graficosWF.kitWF.Legenda.Font = new Font("Arial", 8.5f, FontStyle.Regular);
                szsFDP = new CSzs3D("Contagens Acumuladas\n" + strEspectroSelecionado,
                                          "Energia (keV)",
                                          "Contagem Acum");

                CPointCollection[] vListPtEkeVFda = colecaoPtr3dEkeVFda.ToArrayCPointCollection(dblIncrementoSecund);

                graficosWF.IDesenhaGraficosDiscretos_DILOG(szsFDP,
                                                                  new string[] { "Esperada", "Observada" },
                                                                  new int[] { 2, 2 },
                                                                  new SeriesChartType[] { SeriesChartType.Stock, SeriesChartType.Stock },
                                                                  new Color[] { Color.Red, Color.Green },
                                                                  graficosWF.kitWF.Legenda,
                                                                  vListPtEkeVFda,
                                                                  chartFDA,
                                                                  new fdToVoid_ChartWF(CChartWF.DesenhaDiscretos_LMD));

                // The print buttons start hidden and are shown only after both charts have been
                // drawn, so a capture always has a chart to print.
                if (!buttonImprimirGraficosFDA.Visible)
                    buttonImprimirGraficosFDA.Visible = true;

                if (!buttonImprimirGraficosFDP.Visible)
                    buttonImprimirGraficosFDP.Visible = true;
            }
            else
            {
                // Tag 1 captures the count chart, and any other non-zero tag captures the
                // cumulative chart.
                Rectangle regiao = (iTag == 1) ? new Rectangle(chartFDP.Location, chartFDP.Size) : new Rectangle(chartFDA.Location, chartFDA.Size);
                CBitmap bt = CapturaRegiaoNaAreaClienteForma(regiao);
                bt.ImprimeImagem(this);
            }
        }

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

        #region Código gerado pelo Designer do Windows Forms

        /// <summary>
        /// Método necessário para suporte ao Designer - não modifique
        /// o conteúdo deste método com o editor de código.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea1 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.Legend legend1 = new System.Windows.Forms.DataVisualization.Charting.Legend();
            System.Windows.Forms.DataVisualization.Charting.Series series1 = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea2 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.Legend legend2 = new System.Windows.Forms.DataVisualization.Charting.Legend();
            System.Windows.Forms.DataVisualization.Charting.Series series2 = new System.Windows.Forms.DataVisualization.Charting.Series();
            this.chartFDA = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.chartFDP = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.dataGridSaida3 = new System.Windows.Forms.DataGrid();
            this.buttonImprimirGraficosFDA = new System.Windows.Forms.Button();
            this.buttonImprimirGraficosFDP = new System.Windows.Forms.Button();
            this.buttonMostrarGraficos = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.chartFDA)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartFDP)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridSaida3)).BeginInit();
            this.SuspendLayout();
            // 
            // chartFDA
            // 
            this.chartFDA.BorderSkin.SkinStyle = System.Windows.Forms.DataVisualization.Charting.BorderSkinStyle.Emboss;
            chartArea1.Name = "ChartArea1";
            this.chartFDA.ChartAreas.Add(chartArea1);
            legend1.Enabled = false;
            legend1.Name = "Legend1";
            this.chartFDA.Legends.Add(legend1);
            this.chartFDA.Location = new System.Drawing.Point(388, 311);
            this.chartFDA.Margin = new System.Windows.Forms.Padding(4);
            this.chartFDA.Name = "chartFDA";
            series1.ChartArea = "ChartArea1";
            series1.Legend = "Legend1";
            series1.MarkerSize = 10;
            series1.Name = "Series1";
            this.chartFDA.Series.Add(series1);
            this.chartFDA.Size = new System.Drawing.Size(556, 296);
            this.chartFDA.TabIndex = 3;
            this.chartFDA.Text = "chart2";
            this.chartFDA.Visible = false;
            // 
            // chartFDP
            // 
            this.chartFDP.BorderSkin.SkinStyle = System.Windows.Forms.DataVisualization.Charting.BorderSkinStyle.Emboss;
            chartArea2.Name = "ChartArea1";
            this.chartFDP.ChartAreas.Add(chartArea2);
            legend2.Enabled = false;
            legend2.Name = "Legend1";
            this.chartFDP.Legends.Add(legend2);
            this.chartFDP.Location = new System.Drawing.Point(388, 12);
            this.chartFDP.Margin = new System.Windows.Forms.Padding(4);
            this.chartFDP.Name = "chartFDP";
            series2.ChartArea = "ChartArea1";
            series2.Legend = "Legend1";
            series2.Name = "Series1";
            this.chartFDP.Series.Add(series2);
            this.chartFDP.Size = new System.Drawing.Size(556, 296);
            this.chartFDP.TabIndex = 2;
            this.chartFDP.Text = "chart1";
            this.chartFDP.Visible = false;
            // 
            // dataGridSaida3
            // 
            this.dataGridSaida3.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dataGridSaida3.CaptionBackColor = System.Drawing.SystemColors.Window;
            this.dataGridSaida3.CaptionText = "Contagens Esperadas e Observadas";
            this.dataGridSaida3.DataMember = "";
            this.dataGridSaida3.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.dataGridSaida3.Location = new System.Drawing.Point(25, 12);
            this.dataGridSaida3.Name = "dataGridSaida3";
            this.dataGridSaida3.PreferredColumnWidth = 85;
            this.dataGridSaida3.ReadOnly = true;
            this.dataGridSaida3.RowHeaderWidth = 15;
            this.dataGridSaida3.Size = new System.Drawing.Size(325, 446);
            this.dataGridSaida3.TabIndex = 0;
            this.dataGridSaida3.Visible = false;
            // 
            // buttonImprimirGraficosFDA
            // 
            this.buttonImprimirGraficosFDA.Location = new System.Drawing.Point(25, 568);
            this.buttonImprimirGraficosFDA.Name = "buttonImprimirGraficosFDA";
            this.buttonImprimirGraficosFDA.Size = new System.Drawing.Size(325, 37);
            this.buttonImprimirGraficosFDA.TabIndex = 5;
            this.buttonImprimirGraficosFDA.Tag = "2";
            this.buttonImprimirGraficosFDA.Text = "Imprimir Gráfico das Contagens Normalizadas e Acumuladas...";
            this.buttonImprimirGraficosFDA.UseVisualStyleBackColor = true;
            this.buttonImprimirGraficosFDA.Visible = false;
            this.buttonImprimirGraficosFDA.Click += new System.EventHandler(this.ButtonGraficos_Click);
            // 
            // buttonImprimirGraficosFDP
            // 
            this.buttonImprimirGraficosFDP.Location = new System.Drawing.Point(25, 519);
            this.buttonImprimirGraficosFDP.Name = "buttonImprimirGraficosFDP";
            this.buttonImprimirGraficosFDP.Size = new System.Drawing.Size(325, 37);
            this.buttonImprimirGraficosFDP.TabIndex = 4;
            this.buttonImprimirGraficosFDP.Tag = "1";
            this.buttonImprimirGraficosFDP.Text = "Imprimir Gráfico das Contagens Normalizadas...";
            this.buttonImprimirGraficosFDP.UseVisualStyleBackColor = true;
            this.buttonImprimirGraficosFDP.Visible = false;
            this.buttonImprimirGraficosFDP.Click += new System.EventHandler(this.ButtonGraficos_Click);
            // 
            // buttonMostrarGraficos
            // 
            this.buttonMostrarGraficos.Location = new System.Drawing.Point(25, 470);
            this.buttonMostrarGraficos.Name = "buttonMostrarGraficos";
            this.buttonMostrarGraficos.Size = new System.Drawing.Size(325, 37);
            this.buttonMostrarGraficos.TabIndex = 1;
            this.buttonMostrarGraficos.Tag = "0";
            this.buttonMostrarGraficos.Text = "Mostrar Gráficos";
            this.buttonMostrarGraficos.UseVisualStyleBackColor = true;
            this.buttonMostrarGraficos.Click += new System.EventHandler(this.ButtonGraficos_Click);
            // 
            // EspectrosDiscretosEnergia_Contagens
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Info;
            this.ClientSize = new System.Drawing.Size(969, 619);
            this.Controls.Add(this.dataGridSaida3);
            this.Controls.Add(this.buttonImprimirGraficosFDA);
            this.Controls.Add(this.buttonImprimirGraficosFDP);
            this.Controls.Add(this.buttonMostrarGraficos);
            this.Controls.Add(this.chartFDA);
            this.Controls.Add(this.chartFDP);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EspectrosDiscretosEnergia_Contagens";
            this.Text = "Contagens de Ocorrências de Fótons";
            ((System.ComponentModel.ISupportInitialize)(this.chartFDA)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartFDP)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridSaida3)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

    }
}
