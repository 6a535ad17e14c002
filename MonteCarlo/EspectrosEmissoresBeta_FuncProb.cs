/*
 * Loads the beta emitter spectrum lines, fills a combo box with one entry per spectrum header
 * line, and, when the operator picks an entry, looks up that spectrum's points (energy, FDA, FDP).
 * It shows the points in a three-column grid and draws them on two spline charts. The selection
 * handler stores the chosen name and the point collection, which the chart button handler later
 * reads. After the first selection, the handler clicks the chart button itself, so the charts
 * follow each new choice. The print buttons capture the area of one chart and print it.
 */
#region NameSpaces

using System;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Drawing;
using System.Windows.Media.Media3D;
using QualaLor;
using ArquivosDeDados;
using System.ComponentModel;
#endregion NameSpaces

namespace MonteCarlo
{
    /// <summary>
    /// Essa classe corresponde ao formulário(Form) para o produto FDP e FDA da Espectroscopia Beta
    /// <para>Derivada da classe CForm</para>
    /// </summary>

    public class EspectrosEmissoresBeta_FuncProb : CForm
    {
        /// <summary>
        /// Variável que contém o radionuclídeo emissor Beta, selecionado pelo operador
        /// </summary>
        private string strEspectroSelecionado;
        /// <summary>
        /// Variável da legenda do form, em que a variável strEspectroSelecionado, será adicionada por concatenação
        /// </summary>
        private readonly string strLegenda;
        /// <summary>
        /// Os espectros dos radionuclídeos são mostrados num combobox, quando um deles é selecionado, este objeto recebe os parâmetros para obter a FDP e FDA
        /// </summary>
        private readonly CListString listStringArquivoEntrada;
        /// <summary>
        /// Nessa coleção, os valores da Energia x FDA x FDP são carregados das linhas do objeto listStringArquivoEntrada
        /// </summary>
        private CPoint3DCollection colecaoPtr3dEnergiaFdaFdp;
        #region ControlesUsuario
        private GroupBox groupBoxDadosEntrada;
        private Button buttonImprimirGraficosFDP;
        private Button buttonMostrarGraficos;
        private ComboBox comboBoxEspectrosContinuos;
        private Chart chartFDP;
        private Chart chartFDA;
        private Button buttonImprimirGraficosFDA;
        private DataGrid dataGridSaida3;
        /// <summary>
        /// Stays false until the constructor's last step, so ComboBoxEspectros_SelectedIndexChanged
        /// does nothing while the form is still being built.
        /// </summary>
        private readonly bool bDesenhar = false;
        /// <summary>
        /// Essa chave vai dividir cada linha da variável listStringArquivoEntrada em duas partes, a primeira corresponderá ao período de meia vida
        /// do radionuclídeo e a segunda corresponderá ao nome do mesmo.
        /// </summary>
        private string strChave = "BESpectra";

        #endregion
        #region CodigoGerado
        /// <summary>
        /// Variável necessária do designer.
        /// </summary>
        private IContainer components = null;

        #endregion
        #region Construtores
        public EspectrosEmissoresBeta_FuncProb(Icon icone)
        {
            InitializeComponent();
            Icon = icone;
            // Read after InitializeComponent because that is where Text gets its value;
            // ButtonGraficos_Click writes it back after each action.
            strLegenda = this.Text;//A legenda original é mostrada durante a exibição dos controles
            // The menu is built from six flags, and items 0 and 1 are relabelled below so that
            // each one names one of the two charts.
            this.ContextMenuStrip = CControlesWF.AdicionaMenuDeContexto_Pt(new bool[] { true, true, true, true, false, true }, this.MenuContextoToolStripMenuItem_Click);
            this.ContextMenuStrip.Items[0].Text = "Salvar o Gráfico da FDP Como...";
            this.ContextMenuStrip.Items[1].Text = "Salvar o Gráfico da FDA Como...";
            listStringArquivoEntrada = CListString.ToCListString(CArquivosDados.listStrBetaEmitterSpectra);
            CListString szsRadionuclidios = new CListString();
            string[] szs;
            string szsLinha;

            // Only lines containing strChave are treated as spectrum headers; each one becomes one
            // combo entry, in the order of the data lines.
            for (int i = 0; i < listStringArquivoEntrada.Count; i++)
                if (listStringArquivoEntrada[i].Contains(strChave))
                {
                    szs = listStringArquivoEntrada[i].Split(CStringMistas.cEspacoBranco);
                    // The entry is the first and third space-separated tokens joined by " - "; a
                    // header with fewer than three tokens would throw an index exception here.
                    szsLinha = string.Format("{0} - {1}", szs[0], szs[2]);
                    szsRadionuclidios.Add(szsLinha);
                    comboBoxEspectrosContinuos.Items.Add(szsLinha);
                }
            //Cria a tabela de controle, ainda vazia e invisível, numa coleção de controles já distribuidos pela forma
            CTabelaMista.CriaEInicialicaTabelaWF_Static(new string[] { "E(MeV)", "FDA", "FDP" }, new int[] { 25, 35, 40 }, ref dataGridSaida3);
            bDesenhar = true;
        }
        #endregion
        #region Eventos
        /// <summary>
        /// Eventos do Menu de Contexto(atenção nesse formulário, têm que ser salva as imagens de dois gráficos diferentes)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MenuContextoToolStripMenuItem_Click(System.Object sender, System.EventArgs e)
        {
            // Both charts are passed along with the clicked item, since this form has two charts
            // to save and the items were relabelled for them in the constructor.
            SalvarImagemJanelaOuFechar(chartFDP, chartFDA, EnumImageFormat.TIF, FormStartPosition.CenterScreen, sender);
        }
        /// <summary>
        /// Quando o operador muda o índice do combobox, aparecem os dados relativos ao radionuclídeo selecionado
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ComboBoxEspectros_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (bDesenhar)
            {
                char delimitador = CStringMistas.cEspacoBranco;
                strEspectroSelecionado = comboBoxEspectrosContinuos.SelectedItem.ToString();
                // Only the first token of the entry is used later, which is the token taken from
                // the header's first field.
                string[] szsNomeEspectro = CStringMistas.Split(delimitador, strEspectroSelecionado);
                //Dentro da tabela de radionuclideos emissores Beta, utilizada no programa, é realizada uma busca da linha do parâmetro szsNomeEspectro + strChave
                colecaoPtr3dEnergiaFdaFdp =
                    ToCPoint3DCollection_Beta(delimitador, string.Format("{0} {1}", szsNomeEspectro[0], strChave), listStringArquivoEntrada);
                // Each point becomes one grid row of energy, FDA and FDP, formatted with the 8, 8
                // layout.
                CTabelaMista tabulaDados = new CTabelaMista(colecaoPtr3dEnergiaFdaFdp.TabulacaoDadosXY1Y2_WF(CStringMistas.Szs2DFormatoFxEy(8, 8)));

                tabulaDados.MostraDados(ref dataGridSaida3);

                // The first selection only reveals the chart button; later selections click it, so
                // the charts are redrawn for the new spectrum without further input.
                if (!buttonMostrarGraficos.Visible)
                    buttonMostrarGraficos.Visible = true;
                else
                    buttonMostrarGraficos.PerformClick();
            }
        }
        /// <summary>
        /// Eventos dos botões da interface
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ButtonGraficos_Click(object sender, EventArgs e)
        {
            // The three buttons carry the Tags 0, 1 and 2; 0 draws the charts, 1 prints the FDP
            // chart and any other value prints the FDA chart.
            int iTipoBotao = MensageiroButtonWF(sender);

            // Drawing needs colecaoPtr3dEnergiaFdaFdp and strEspectroSelecionado, which only a
            // combo selection sets; the button that sends 0 stays hidden until then.
            if (iTipoBotao == 0)
            {
                // Projects the 3D points onto the Colunas/Fatias pair for the FDP chart; the FDA
                // chart below uses the Colunas/Linhas pair instead.
                CPointCollection nPointCollectionXY = colecaoPtr3dEnergiaFdaFdp.ToCPointCollection(EnumNomesDimensoesFantoma.Colunas, EnumNomesDimensoesFantoma.Fatias);
                CSzs3D szsNG = new CSzs3D("Função Densidade de Probabilidade\n" + strEspectroSelecionado,
                        "Energia (MeV)", "FDP");
                EnumTipoGrafico enumTipoGrafico = EnumTipoGrafico.Linhas_LMD;
                Point4D nPoint4D = nPointCollectionXY.Ptr4dIncrementosPrincipaisSecundarios(5, 4);

                // The title font is set once, before both draws, so both chart titles use it.
                graficosWF.kitWF.fonteTitulos = new Font("Arial", 9, FontStyle.Regular);
                graficosWF.IDesenhaGraficos_LMD(enumTipoGrafico, szsNG, nPoint4D, new int[] { 2 }, new SeriesChartType[] { SeriesChartType.Spline },
                     new Color[] { Color.Red }, nPointCollectionXY, chartFDP, new fdToVoid_ChartWF(CChartWF.DesenhaCurvas));

                nPointCollectionXY = colecaoPtr3dEnergiaFdaFdp.ToCPointCollection(EnumNomesDimensoesFantoma.Colunas, EnumNomesDimensoesFantoma.Linhas);
                // The FDA chart gets its own axis increments, with two extra arguments that the
                // FDP call does not pass.
                nPoint4D = nPointCollectionXY.Ptr4dIncrementosPrincipaisSecundarios(5, 4, 5, 2);
                szsNG = new CSzs3D("Função de Distribuição Acumulada\n" + strEspectroSelecionado,
                        "Energia (MeV)", "FDA");
                graficosWF.IDesenhaGraficos_LMD(enumTipoGrafico, szsNG, nPoint4D, new int[] { 2 }, new SeriesChartType[] { SeriesChartType.Spline },
                     new Color[] { Color.Red }, nPointCollectionXY, chartFDA, new fdToVoid_ChartWF(CChartWF.DesenhaCurvas));
                ExibeControles(groupBoxDadosEntrada.Controls);
            }
            else
            {
                // The print region is the chosen chart's bounds in client coordinates, so only
                // that chart is captured and printed.
                Rectangle nRectangle = iTipoBotao == 1 ? new Rectangle(chartFDP.Location, chartFDP.Size) : new Rectangle(chartFDA.Location, chartFDA.Size);

                CapturaRegiaoNaAreaClienteForma(nRectangle).ImprimeImagem(this);
            }

            // Restores the caption after every branch, whether the charts were drawn or one was
            // printed.
            this.Text = strLegenda;
        }
        #endregion
        /// <summary>
        /// Limpe todos os recursos que estão sendo usados.
        /// </summary>
        /// <param name="disposing">true se for necessário descartar recursos gerenciados; caso contrário, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components is non-null only when the designer created container-owned components;
            // the charts and other controls are disposed through the form's Controls collection by
            // base.Dispose.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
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
            this.groupBoxDadosEntrada.Text = "Selecione um dos Espectros de Emissor Beta Disponíveis";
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
            // EspectrosEmissoresBeta_FuncProb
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
            this.Name = "EspectrosEmissoresBeta_FuncProb";
            this.Text = "Análise de Espectros de Radionuclídeos Emissores Beta";
            this.groupBoxDadosEntrada.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridSaida3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartFDP)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartFDA)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
