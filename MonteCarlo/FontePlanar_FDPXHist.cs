/*
 * Reads a set of 2D points from a text file chosen when the window opens, counts them into a
 * radius frequency table and draws that histogram on a log-log chart beside the analytic density
 * of a planar source. The constructor loads the file once. Each click of the calculate button
 * reads rmax, h, A and dr from the text boxes, rebuilds the table through
 * ObtemDadosTabelaEGraficos and redraws the chart. ObtemDadosTabelaEGraficos returns the table
 * shown in the grid and, through its out parameter, fills the point field that the chart then
 * draws.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using static System.Math;
using QualaLor;
using System.Windows.Forms.DataVisualization.Charting;
using static QualaLor.CControlesWF;

namespace MonteCarlo
{
    public class FontePlanar_FDPXHist : CForm
    {
        private bool bDesenhar = false;
        public bool bCarregarJanela = true;
        private double rmax, h, A, dr;
        private readonly string[] strsNomeColunasSaida4;
        private readonly CPointCollection colecaoPtr2d_Raio_FDP;
        private CPoint3DCollection colecaoPtr3dGraficos;
        private System.ComponentModel.IContainer components = null;
        private Chart chartFdpHist;
        private Button buttonCalcularMostrar;
        private GroupBox groupBoxDadosEntrada;
        private DataGrid dataGridSaida4;
        private Label label6;
        private TextBox textBoxDR;
        private Label label5;
        private TextBox textBoxA;
        private Label label4;
        private TextBox textBoxH;
        private Label label3;
        private TextBox textBoxRMAX;
        private GroupBox groupBoxXY0;
        private Label labelIncrementosSecundarios;
        private TextBox textBoxDYMenor;
        private TextBox textBoxDXMenor;
        private Label labelIncrementosPrincipais;
        private TextBox textBoxDY;
        private TextBox textBoxDX;

        public FontePlanar_FDPXHist(System.Drawing.Icon icone)
        {
            InitializeComponent();
            Icon = icone;

            // Item 0 of the shared context menu is relabelled so that it saves the chart image.
            ContextMenuStrip = AdicionaMenuDeContexto_Pt(new bool[] { true, false, true, true, true, true }, MenuContextoToolStripMenuItem_Click);
            ContextMenuStrip.Items[0].Text = "Salvar o Gráfico Como...";

            // When the dialog yields no lines, the public flag tells the caller not to load the
            // window, and the point collection and column names stay null.
            CListString strs = CListString.AbreArquivoTXTConverteParaCListString(EnumTextFormat.utf8, "Abrir arquivo TXT com uma coleção de pontos 2D...");
            if (strs == null)
                bCarregarJanela = false;
            else
            {
                colecaoPtr2d_Raio_FDP = CPointCollection.ToCPointCollection(strs, CStringMistas.cEspacoBranco, false);
                strsNomeColunasSaida4 = new string[] { "rmin(cm)", "rmax(cm)", "Contagem", "Frequência Normalizda" };
            }
        }

        private void MenuContextoToolStripMenuItem_Click(object sender, EventArgs e) =>
            SalvarImagemJanelaOuFechar(chartFdpHist, EnumImageFormat.Bmp, FormStartPosition.CenterScreen, sender);

        private void ButtonCalcular_Click(object sender, EventArgs e)
        {
            // Stops with an exception before any value is read when the check over the input group
            // reports true; its message asks for every box to be filled.
            if (ChecaLimpezaControlesText(groupBoxDadosEntrada.Controls))
                throw new Exception("Preencha todas as caixas de texto de entrada!!!");
            rmax = CConverteWF.ToDouble(textBoxRMAX);
            h = CConverteWF.ToDouble(textBoxH);
            A = CConverteWF.ToDouble(textBoxA);
            dr = CConverteWF.ToDouble(textBoxDR);

            // The out argument replaces the chart-point field on each click, and that field is
            // what gets drawn below.
            CTabelaMista tabela = ObtemDadosTabelaEGraficos(colecaoPtr2d_Raio_FDP, rmax, h, A, dr, out colecaoPtr3dGraficos);
            tabela.CriaEInicialicaTabelaWF(strsNomeColunasSaida4, ref dataGridSaida4);

            EnumTipoGrafico enumTipoGrafico = EnumTipoGrafico.PontosEspalhados;
            System.Windows.Media.Media3D.Point4D pt4dXY0 = CListPoint4D.ToPoint4D(textBoxDX, textBoxDY, textBoxDXMenor, textBoxDYMenor);
            CSzs3D szs3d = new CSzs3D(Text, "r (cm)", "fdp(r)/FR");
            graficosWF.kitWF.fonteTitulos = new System.Drawing.Font("Arial", 12, FontStyle.Regular);
            graficosWF.kitWF.Legenda.Font = graficosWF.kitWF.fonteTitulos;
            // Both series come from the same points: the density as a black spline and the
            // frequencies as a red step line, each three wide.
            graficosWF.IDesenhaGraficos_LMD(enumTipoGrafico, szs3d, pt4dXY0,
                                            new string[] { "FDP", "Frequências de raio" },
                                            new int[] { 3, 3 },
                                            new SeriesChartType[] { SeriesChartType.Spline, SeriesChartType.StepLine },
                                            new System.Drawing.Color[] { System.Drawing.Color.Black, System.Drawing.Color.Red },
                                            graficosWF.kitWF.Legenda,
                                            colecaoPtr3dGraficos,
                                            chartFdpHist,
                                            CChartWF.DesenhaCurvas_LMD);
            ExibeControles();
            if (!bDesenhar)
                bDesenhar = true;
        }

        private CTabelaMista ObtemDadosTabelaEGraficos(CPointCollection colecaoPtr2d_Raio_FDP, double rmax, double h, double A, double dr, out CPoint3DCollection colecaoPtr3dGraficos)
        {
            double[] rs;
            rs = CConverteWPF.ToArray1DR(colecaoPtr2d_Raio_FDP, true);
            CListPoint4D colecaoPtr4dTabelaDeFrequenciasDeRaios;
            // Counts the values into bins from 0 to rmax of width dr; with the defaults that is 0
            // to 5000 cm in 50 cm steps.
            colecaoPtr4dTabelaDeFrequenciasDeRaios = CListPoint4D.ObtemTabelaDeFrequencias(rs, 0, rmax, dr);
            colecaoPtr3dGraficos = ObtemColecaoPtr3dGraficos(colecaoPtr4dTabelaDeFrequenciasDeRaios,h,A);
            return colecaoPtr4dTabelaDeFrequenciasDeRaios.ToCTabelaWF();
        }

        /// <summary>
        /// Density A·(r − r²/√(r²+h²)), which is zero at r = 0 and never negative for r ≥ 0, since
        /// r²/√(r²+h²) ≤ r. With the defaults h = 175.56 and A = 1.84408E-05, r = 175.56 gives
        /// 175.56 − 124.14 = 51.42, times A ≈ 9.48E-04.
        /// </summary>
        private double FdpFontePlanar(double h, double A, double r) => A * (r - Pow(r, 2) / Sqrt(Pow(r, 2) + Pow(h, 2)));

        private CPoint3DCollection ObtemColecaoPtr3dGraficos(
            CListPoint4D colecaoPtr4dTabelaDeFrequenciasDeRaios, double h, double A)
        {
            double x, y, z;
            System.Windows.Media.Media3D.Point3D pt3d;
            CPoint3DCollection colecaoPtr3dGraficos = new CPoint3DCollection();


            // Each table row yields at most one point: x is the row's X, y the density at x and z
            // the row's W.
            for (int i = 0; i < colecaoPtr4dTabelaDeFrequenciasDeRaios.Count; ++i)
            {
                x = colecaoPtr4dTabelaDeFrequenciasDeRaios[i].X;
                y = FdpFontePlanar(h,A, x);
                z = colecaoPtr4dTabelaDeFrequenciasDeRaios[i].W;

                // Both chart axes are logarithmic and cannot show zero or negative values, so such
                // rows are dropped; a row with x = 0 always goes, since its density is zero too.
                if (x <= 0 || y <= 0 || z <= 0)
                    continue;
                pt3d = new System.Windows.Media.Media3D.Point3D(x, y, z);
                colecaoPtr3dGraficos.Add(pt3d);
            }

            return colecaoPtr3dGraficos;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }



        /// <summary>
        /// The chart, grid and label-adjustment group start hidden, the numeric defaults use a
        /// comma as the decimal separator, and the calculate button is the AcceptButton, so Enter
        /// runs it.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea1 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.Legend legend1 = new System.Windows.Forms.DataVisualization.Charting.Legend();
            System.Windows.Forms.DataVisualization.Charting.Series series1 = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.Windows.Forms.DataVisualization.Charting.Series series2 = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.Windows.Forms.DataVisualization.Charting.Title title1 = new System.Windows.Forms.DataVisualization.Charting.Title();
            this.chartFdpHist = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.buttonCalcularMostrar = new System.Windows.Forms.Button();
            this.groupBoxDadosEntrada = new System.Windows.Forms.GroupBox();
            this.label6 = new System.Windows.Forms.Label();
            this.textBoxDR = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.textBoxA = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.textBoxH = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.textBoxRMAX = new System.Windows.Forms.TextBox();
            this.dataGridSaida4 = new System.Windows.Forms.DataGrid();
            this.groupBoxXY0 = new System.Windows.Forms.GroupBox();
            this.labelIncrementosSecundarios = new System.Windows.Forms.Label();
            this.textBoxDYMenor = new System.Windows.Forms.TextBox();
            this.textBoxDXMenor = new System.Windows.Forms.TextBox();
            this.labelIncrementosPrincipais = new System.Windows.Forms.Label();
            this.textBoxDY = new System.Windows.Forms.TextBox();
            this.textBoxDX = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.chartFdpHist)).BeginInit();
            this.groupBoxDadosEntrada.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridSaida4)).BeginInit();
            this.groupBoxXY0.SuspendLayout();
            this.SuspendLayout();
            // 
            // chartFdpHist
            // 
            this.chartFdpHist.BackColor = System.Drawing.Color.Gainsboro;
            this.chartFdpHist.BorderSkin.SkinStyle = System.Windows.Forms.DataVisualization.Charting.BorderSkinStyle.Emboss;
            chartArea1.AxisX.IsLabelAutoFit = false;
            chartArea1.AxisX.IsLogarithmic = true;
            chartArea1.AxisX.IsStartedFromZero = false;
            chartArea1.AxisX.LabelStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            chartArea1.AxisY.IsLogarithmic = true;
            chartArea1.AxisY.IsStartedFromZero = false;
            chartArea1.AxisY.LabelStyle.TruncatedLabels = true;
            chartArea1.BorderDashStyle = System.Windows.Forms.DataVisualization.Charting.ChartDashStyle.Solid;
            chartArea1.Name = "AreaGrafico";
            this.chartFdpHist.ChartAreas.Add(chartArea1);
            legend1.Enabled = false;
            legend1.Name = "Legend1";
            this.chartFdpHist.Legends.Add(legend1);
            this.chartFdpHist.Location = new System.Drawing.Point(375, 15);
            this.chartFdpHist.Margin = new System.Windows.Forms.Padding(4);
            this.chartFdpHist.Name = "chartFdpHist";
            series1.ChartArea = "AreaGrafico";
            series1.Legend = "Legend1";
            series1.Name = "Series1";
            series2.ChartArea = "AreaGrafico";
            series2.Legend = "Legend1";
            series2.Name = "Series2";
            this.chartFdpHist.Series.Add(series1);
            this.chartFdpHist.Series.Add(series2);
            this.chartFdpHist.Size = new System.Drawing.Size(838, 558);
            this.chartFdpHist.TabIndex = 3;
            this.chartFdpHist.Text = "chartCCporV";
            title1.Name = "Titulo";
            this.chartFdpHist.Titles.Add(title1);
            this.chartFdpHist.Visible = false;
            // 
            // buttonCalcularMostrar
            // 
            this.buttonCalcularMostrar.Location = new System.Drawing.Point(7, 171);
            this.buttonCalcularMostrar.Name = "buttonCalcularMostrar";
            this.buttonCalcularMostrar.Size = new System.Drawing.Size(349, 46);
            this.buttonCalcularMostrar.TabIndex = 1;
            this.buttonCalcularMostrar.Text = "Calcular e Mostrar Gráficos...";
            this.buttonCalcularMostrar.UseVisualStyleBackColor = true;
            this.buttonCalcularMostrar.Click += new System.EventHandler(this.ButtonCalcular_Click);
            // 
            // groupBoxDadosEntrada
            // 
            this.groupBoxDadosEntrada.Controls.Add(this.label6);
            this.groupBoxDadosEntrada.Controls.Add(this.textBoxDR);
            this.groupBoxDadosEntrada.Controls.Add(this.label5);
            this.groupBoxDadosEntrada.Controls.Add(this.textBoxA);
            this.groupBoxDadosEntrada.Controls.Add(this.label4);
            this.groupBoxDadosEntrada.Controls.Add(this.textBoxH);
            this.groupBoxDadosEntrada.Controls.Add(this.label3);
            this.groupBoxDadosEntrada.Controls.Add(this.textBoxRMAX);
            this.groupBoxDadosEntrada.Location = new System.Drawing.Point(7, 17);
            this.groupBoxDadosEntrada.Name = "groupBoxDadosEntrada";
            this.groupBoxDadosEntrada.Size = new System.Drawing.Size(349, 147);
            this.groupBoxDadosEntrada.TabIndex = 0;
            this.groupBoxDadosEntrada.TabStop = false;
            this.groupBoxDadosEntrada.Text = "Dados de Entrada";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.label6.Location = new System.Drawing.Point(29, 104);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(201, 13);
            this.label6.TabIndex = 7;
            this.label6.Text = "Intervalo da Tabela de Frequências (cm):";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // textBoxDR
            // 
            this.textBoxDR.Location = new System.Drawing.Point(231, 104);
            this.textBoxDR.Name = "textBoxDR";
            this.textBoxDR.Size = new System.Drawing.Size(89, 20);
            this.textBoxDR.TabIndex = 3;
            this.textBoxDR.Text = "50,00";
            this.textBoxDR.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.label5.Location = new System.Drawing.Point(34, 77);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(196, 13);
            this.label5.TabIndex = 6;
            this.label5.Text = "Constante de Normalização da fdp (cm):";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // textBoxA
            // 
            this.textBoxA.Location = new System.Drawing.Point(231, 77);
            this.textBoxA.Name = "textBoxA";
            this.textBoxA.Size = new System.Drawing.Size(89, 20);
            this.textBoxA.TabIndex = 2;
            this.textBoxA.Text = "1,84408E-05";
            this.textBoxA.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.label4.Location = new System.Drawing.Point(111, 50);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(119, 13);
            this.label4.TabIndex = 5;
            this.label4.Text = "Altura do Fantoma (cm):";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // textBoxH
            // 
            this.textBoxH.Location = new System.Drawing.Point(231, 50);
            this.textBoxH.Name = "textBoxH";
            this.textBoxH.Size = new System.Drawing.Size(89, 20);
            this.textBoxH.TabIndex = 1;
            this.textBoxH.Text = "175,56";
            this.textBoxH.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.label3.Location = new System.Drawing.Point(91, 23);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(139, 13);
            this.label3.TabIndex = 4;
            this.label3.Text = "Raio Máximo do Plano (cm):";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // textBoxRMAX
            // 
            this.textBoxRMAX.Location = new System.Drawing.Point(231, 23);
            this.textBoxRMAX.Name = "textBoxRMAX";
            this.textBoxRMAX.Size = new System.Drawing.Size(89, 20);
            this.textBoxRMAX.TabIndex = 0;
            this.textBoxRMAX.Text = "5000,00";
            this.textBoxRMAX.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // dataGridSaida4
            // 
            this.dataGridSaida4.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dataGridSaida4.CaptionBackColor = System.Drawing.SystemColors.Window;
            this.dataGridSaida4.CaptionText = "Tabela de Frequências de Raio Aberta à Direita";
            this.dataGridSaida4.DataMember = "";
            this.dataGridSaida4.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.dataGridSaida4.Location = new System.Drawing.Point(7, 225);
            this.dataGridSaida4.Margin = new System.Windows.Forms.Padding(5);
            this.dataGridSaida4.Name = "dataGridSaida4";
            this.dataGridSaida4.PreferredColumnWidth = 70;
            this.dataGridSaida4.ReadOnly = true;
            this.dataGridSaida4.RowHeaderWidth = 15;
            this.dataGridSaida4.Size = new System.Drawing.Size(349, 423);
            this.dataGridSaida4.TabIndex = 2;
            this.dataGridSaida4.Visible = false;
            // 
            // groupBoxXY0
            // 
            this.groupBoxXY0.Controls.Add(this.labelIncrementosSecundarios);
            this.groupBoxXY0.Controls.Add(this.textBoxDYMenor);
            this.groupBoxXY0.Controls.Add(this.textBoxDXMenor);
            this.groupBoxXY0.Controls.Add(this.labelIncrementosPrincipais);
            this.groupBoxXY0.Controls.Add(this.textBoxDY);
            this.groupBoxXY0.Controls.Add(this.textBoxDX);
            this.groupBoxXY0.Location = new System.Drawing.Point(546, 581);
            this.groupBoxXY0.Margin = new System.Windows.Forms.Padding(4);
            this.groupBoxXY0.Name = "groupBoxXY0";
            this.groupBoxXY0.Padding = new System.Windows.Forms.Padding(4);
            this.groupBoxXY0.Size = new System.Drawing.Size(563, 67);
            this.groupBoxXY0.TabIndex = 4;
            this.groupBoxXY0.TabStop = false;
            this.groupBoxXY0.Text = "Ajustes nos Rótulos do Gráfico";
            this.groupBoxXY0.Visible = false;
            // 
            // labelIncrementosSecundarios
            // 
            this.labelIncrementosSecundarios.Location = new System.Drawing.Point(335, 17);
            this.labelIncrementosSecundarios.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelIncrementosSecundarios.Name = "labelIncrementosSecundarios";
            this.labelIncrementosSecundarios.Size = new System.Drawing.Size(111, 15);
            this.labelIncrementosSecundarios.TabIndex = 8;
            this.labelIncrementosSecundarios.Text = "Secundários (δx, δy)";
            this.labelIncrementosSecundarios.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            // 
            // textBoxDYMenor
            // 
            this.textBoxDYMenor.Location = new System.Drawing.Point(392, 36);
            this.textBoxDYMenor.Margin = new System.Windows.Forms.Padding(4);
            this.textBoxDYMenor.Name = "textBoxDYMenor";
            this.textBoxDYMenor.Size = new System.Drawing.Size(70, 20);
            this.textBoxDYMenor.TabIndex = 5;
            this.textBoxDYMenor.Text = "0,00004";
            this.textBoxDYMenor.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // textBoxDXMenor
            // 
            this.textBoxDXMenor.Location = new System.Drawing.Point(319, 36);
            this.textBoxDXMenor.Margin = new System.Windows.Forms.Padding(4);
            this.textBoxDXMenor.Name = "textBoxDXMenor";
            this.textBoxDXMenor.Size = new System.Drawing.Size(70, 20);
            this.textBoxDXMenor.TabIndex = 4;
            this.textBoxDXMenor.Text = "100";
            this.textBoxDXMenor.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // labelIncrementosPrincipais
            // 
            this.labelIncrementosPrincipais.Location = new System.Drawing.Point(102, 17);
            this.labelIncrementosPrincipais.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelIncrementosPrincipais.Name = "labelIncrementosPrincipais";
            this.labelIncrementosPrincipais.Size = new System.Drawing.Size(143, 15);
            this.labelIncrementosPrincipais.TabIndex = 7;
            this.labelIncrementosPrincipais.Text = "Intervalos Principais (Δx, Δy)";
            this.labelIncrementosPrincipais.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            // 
            // textBoxDY
            // 
            this.textBoxDY.Location = new System.Drawing.Point(173, 36);
            this.textBoxDY.Margin = new System.Windows.Forms.Padding(4);
            this.textBoxDY.Name = "textBoxDY";
            this.textBoxDY.Size = new System.Drawing.Size(70, 20);
            this.textBoxDY.TabIndex = 3;
            this.textBoxDY.Text = "0,0002";
            this.textBoxDY.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // textBoxDX
            // 
            this.textBoxDX.Location = new System.Drawing.Point(101, 36);
            this.textBoxDX.Margin = new System.Windows.Forms.Padding(4);
            this.textBoxDX.Name = "textBoxDX";
            this.textBoxDX.Size = new System.Drawing.Size(70, 20);
            this.textBoxDX.TabIndex = 2;
            this.textBoxDX.Text = "500";
            this.textBoxDX.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // FontePlanar_FDPXHist
            // 
            this.AcceptButton = this.buttonCalcularMostrar;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ClientSize = new System.Drawing.Size(1221, 663);
            this.Controls.Add(this.groupBoxXY0);
            this.Controls.Add(this.dataGridSaida4);
            this.Controls.Add(this.buttonCalcularMostrar);
            this.Controls.Add(this.groupBoxDadosEntrada);
            this.Controls.Add(this.chartFdpHist);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FontePlanar_FDPXHist";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "fdp da Fonte Planar x Histograma MC";
            ((System.ComponentModel.ISupportInitialize)(this.chartFdpHist)).EndInit();
            this.groupBoxDadosEntrada.ResumeLayout(false);
            this.groupBoxDadosEntrada.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridSaida4)).EndInit();
            this.groupBoxXY0.ResumeLayout(false);
            this.groupBoxXY0.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
