/*
 * Shows the cumulative and density distributions of a chosen continuous energy spectrum as a table
 * and two charts. The constructor scans the shared spectrum lines for entries containing
 * "ECSpectra" and lists them in the combo box. Choosing an entry rebuilds the point collection
 * from those same lines and fills the grid. The first choice only reveals the show-charts button,
 * and each later choice redraws by clicking it in code. One click handler serves all three
 * buttons, either drawing both charts or printing a captured image of one of them, while the
 * context menu saves chart images.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Windows.Media.Media3D;

using QualaLor;

using ArquivosDeDados;

namespace MonteCarlo
{
    /// <summary>
    /// Descrição resumida de Análise de EspectrosEnergia_FuncProb
    /// </summary>
    public class EspectrosContinuosEnergia_FuncProb : CForm
    {

        /// <summary>
        /// Label of the chosen combo item, set on each selection and appended to both chart titles.
        /// </summary>
        private string strEspectroSelecionado;
        /// <summary>
        /// Window title captured once after InitializeComponent, restored at the end of every
        /// button click.
        /// </summary>
        private readonly string strLegenda;
        /// <summary>
        /// Shared spectrum lines, scanned in the constructor to build labels and passed again on
        /// each selection to build the points.
        /// </summary>
        private readonly CListString listStringArquivoEntrada;

        /// <summary>
        /// Energy, FDA and FDP points of the current selection; null until the first selection,
        /// which is also when the show-charts button first appears.
        /// </summary>
        private CPoint3DCollection colecaoPtr3dEnergiaFdaFdp;
        /// <summary>
        /// Stays false while the constructor fills the combo box and creates the table, so the
        /// selection handler does nothing until both are ready.
        /// </summary>
        private readonly bool bDesenhar = false;

        private GroupBox groupBoxDadosEntrada;
        private Button buttonImprimirGraficosFDP;
        private Button buttonMostrarGraficos;
        private ComboBox comboBoxEspectrosContinuos;
        private Chart chartFDP;
        private Chart chartFDA;
        private Button buttonImprimirGraficosFDA;
        private DataGrid dataGridSaida3;

        /// <summary>
        /// Variável de designer necessária
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public EspectrosContinuosEnergia_FuncProb(Icon icone)
        {
            InitializeComponent();
            // Read after InitializeComponent, so it holds the designer title rather than an empty
            // caption.
            Icon = icone; strLegenda = Text;

            ContextMenuStrip = CControlesWF.AdicionaMenuDeContexto_Pt(new bool[] { true, true, true, true, false, true }, new fdToVoid_ObjEventArgs(MenuContextoToolStripMenuItem_Click));
            // Only the first two menu items are relabelled; the remaining flags and labels come
            // from the shared menu builder.
            ContextMenuStrip.Items[0].Text = "Salvar o Gráfico da FDP Como...";
            ContextMenuStrip.Items[1].Text = "Salvar o Gráfico da FDA Como...";

            listStringArquivoEntrada = CListString.ToCListString(CArquivosDados.listStrEnergyContinuousSpectra);

            CListString listStringEspectroContinuo = new CListString();

            // Only lines containing this marker become selectable spectra; the others are ignored.
            const string strStart = "ECSpectra";
            string[] strSubStrings;
            string str;

            for (int i = 0; i < listStringArquivoEntrada.Count; ++i)
                if (listStringArquivoEntrada[i].Contains(strStart))
                {
                    // Consecutive blanks produce empty tokens, and these count toward the indices
                    // used below.
                    strSubStrings = listStringArquivoEntrada[i].Split(CStringMistas.cEspacoBranco);
                    // The label joins the first and third tokens, so "A B C" becomes "A - C"; a
                    // matching line with fewer than three tokens throws IndexOutOfRangeException.
                    str = string.Format("{0} - {1}", strSubStrings[0], strSubStrings[2]);
                    listStringEspectroContinuo.Add(str);
                    comboBoxEspectrosContinuos.Items.Add(str);
                }

            CTabelaMista.CriaEInicialicaTabelaWF_Static(new string[] { "E(MeV)", "FDA", "FDP" },
                                                       new int[] { 25, 35, 40 },
                                                       ref dataGridSaida3);

            // A readonly field may still be assigned here because this is the constructor; from
            // now on selections are handled.
            bDesenhar = true;
        }

        private void MenuContextoToolStripMenuItem_Click(object sender, EventArgs e)
        { SalvarImagemJanelaOuFechar(chartFDP, chartFDA, EnumImageFormat.bmp, FormStartPosition.CenterScreen, sender); }

        private void ComboBoxEspectros_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Guards against a selection event raised before the constructor has finished.
            if (bDesenhar)
            {
                strEspectroSelecionado = comboBoxEspectrosContinuos.SelectedItem.ToString();
                // The combo label built in the constructor is passed back as the key for
                // extracting this spectrum's points.
                colecaoPtr3dEnergiaFdaFdp = ToCPoint3DCollection(true, strEspectroSelecionado, listStringArquivoEntrada);

                CTabelaMista tabelaMista = new CTabelaMista(colecaoPtr3dEnergiaFdaFdp.TabulacaoDadosXY1Y2_WF(CStringMistas.Szs2DFormatoFxEy(8, 8)));
                tabelaMista.MostraDados(ref dataGridSaida3);

                // The first selection just shows the button; later ones redraw at once with the
                // new spectrum, because the charts already exist.
                if (!buttonMostrarGraficos.Visible)
                    buttonMostrarGraficos.Visible = true;
                else
                    buttonMostrarGraficos.PerformClick();
            }
        }

        private void ButtonGraficos_Click(object sender, EventArgs e)
        {
            // Tag 0 draws; 1 and 2 print, matching the Tag strings set on the buttons in
            // InitializeComponent.
            int iTag = MensageiroButtonWF(sender);

            if (iTag == 0)
            {
                // The FDP curve pairs the Colunas dimension with Fatias, matching the E and FDP
                // columns of the table.
                CPointCollection listPtr2d = colecaoPtr3dEnergiaFdaFdp.ToCPointCollection(EnumNomesDimensoesFantoma.Colunas, EnumNomesDimensoesFantoma.Fatias);

                CSzs3D s3D = new CSzs3D("Função Densidade de Probabilidade\n" + strEspectroSelecionado, "Energia (MeV)", "FDP");
                EnumTipoGrafico eTipoGrafico = EnumTipoGrafico.eXY;
                Point4D point4D = listPtr2d.Ptr4dIncrementosPrincipaisSecundarios(5, 4);

                graficosWF.kitWF.fonteTitulos = new Font("Arial", 9, FontStyle.Regular);

                graficosWF.IDesenhaGraficos_LMD(eTipoGrafico, s3D, point4D,
                          new int[] { 2 }, new SeriesChartType[] { SeriesChartType.Spline }, new Color[] { Color.Red }, listPtr2d,
                          chartFDP, new fdToVoid_ChartWF(CChartWF.DesenhaCurvas));

                // The FDA curve reuses the same x dimension but pairs it with Linhas, and its axis
                // increments take two extra arguments.
                listPtr2d = colecaoPtr3dEnergiaFdaFdp.ToCPointCollection(EnumNomesDimensoesFantoma.Colunas, EnumNomesDimensoesFantoma.Linhas);
                point4D = listPtr2d.Ptr4dIncrementosPrincipaisSecundarios(5, 4, 5, 2);

                s3D = new CSzs3D("Função de Distribuição Acumulada\n" + strEspectroSelecionado, "Energia (MeV)", "FDA");

                graficosWF.IDesenhaGraficos_LMD(eTipoGrafico, s3D, point4D,
                          new int[] { 2 }, new SeriesChartType[] { SeriesChartType.Spline }, new Color[] { Color.Red }, listPtr2d,
                          chartFDA, new fdToVoid_ChartWF(CChartWF.DesenhaCurvas));

                ExibeControles(groupBoxDadosEntrada.Controls);
            }
            else
            {
                // Tag 1 captures the FDP chart, and any other non-zero tag captures the FDA chart.
                Rectangle regiao = (iTag == 1) ? new Rectangle(chartFDP.Location, chartFDP.Size) : new Rectangle(chartFDA.Location, chartFDA.Size);
                CBitmap bt = CapturaRegiaoNaAreaClienteForma(regiao);
                bt.ImprimeImagem(this);
            }

            Text = strLegenda;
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
            this.groupBoxDadosEntrada = new System.Windows.Forms.GroupBox();
            this.dataGridSaida3 = new System.Windows.Forms.DataGrid();
            this.buttonImprimirGraficosFDA = new System.Windows.Forms.Button();
            this.buttonImprimirGraficosFDP = new System.Windows.Forms.Button();
            this.buttonMostrarGraficos = new System.Windows.Forms.Button();
            this.comboBoxEspectrosContinuos = new System.Windows.Forms.ComboBox();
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
            this.groupBoxDadosEntrada.Controls.Add(this.comboBoxEspectrosContinuos);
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
            this.dataGridSaida3.CaptionText = "FDA e FDP de Energia";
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
            this.buttonImprimirGraficosFDA.Text = "Imprimir Gráfico da FDA...";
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
            this.buttonImprimirGraficosFDP.Text = "Imprimir Gráfico da FDP...";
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
            // comboBoxEspectrosContinuos
            // 
            this.comboBoxEspectrosContinuos.FormattingEnabled = true;
            this.comboBoxEspectrosContinuos.Location = new System.Drawing.Point(25, 21);
            this.comboBoxEspectrosContinuos.Name = "comboBoxEspectrosContinuos";
            this.comboBoxEspectrosContinuos.Size = new System.Drawing.Size(356, 21);
            this.comboBoxEspectrosContinuos.TabIndex = 0;
            this.comboBoxEspectrosContinuos.SelectedIndexChanged += new System.EventHandler(this.ComboBoxEspectros_SelectedIndexChanged);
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
            this.chartFDP.Margin = new System.Windows.Forms.Padding(4);
            this.chartFDP.Name = "chartFDP";
            series1.ChartArea = "ChartArea1";
            series1.Legend = "Legend1";
            series1.Name = "Series1";
            this.chartFDP.Series.Add(series1);
            this.chartFDP.Size = new System.Drawing.Size(450, 296);
            this.chartFDP.TabIndex = 3;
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
            this.chartFDA.Margin = new System.Windows.Forms.Padding(4);
            this.chartFDA.Name = "chartFDA";
            series2.ChartArea = "ChartArea1";
            series2.Legend = "Legend1";
            series2.MarkerSize = 10;
            series2.Name = "Series1";
            this.chartFDA.Series.Add(series2);
            this.chartFDA.Size = new System.Drawing.Size(450, 296);
            this.chartFDA.TabIndex = 4;
            this.chartFDA.Text = "chart2";
            this.chartFDA.Visible = false;
            // 
            // EspectrosContinuosEnergia_FuncProb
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
            this.Name = "EspectrosContinuosEnergia_FuncProb";
            this.Text = "Análise de Espectros Contínuos de Energia";
            this.groupBoxDadosEntrada.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridSaida3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartFDP)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartFDA)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

    }
}
