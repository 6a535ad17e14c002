/*
 * Shows how a radionuclide's activity changes over time as a table and a chart. The user first
 * picks a time unit, which puts the unit word into the labels, builds the axis titles and reveals
 * the input fields. Then the calculate button checks and parses the four inputs, builds the
 * points, binds them to the grid and draws them on the chart. The chosen chart type sets the axis
 * intervals. Once the fields are shown, changing the unit or the chart type runs the calculation
 * again, so the screen stays in step with the inputs.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Windows.Media.Media3D;

namespace QualaLor
{
    public class AtividadeGrafWF : CForm
    {
        private GroupBox groupBoxUnidadesTempo;
        private RadioButton radioButtonAno;
        private RadioButton radioButtonMes;
        private RadioButton radioButtonDia;
        private RadioButton radioButtonHora;
        private RadioButton radioButtonMin;
        private RadioButton radioButtonSeg;
        private GroupBox groupBoxDadosEntrada;
        private TextBox textBoxNPontos;
        private TextBox textBoxTempoTotal;
        private TextBox textBoxMeiaVida;
        private TextBox textBoxA0;
        private Label labelNPontos;
        private Label labelTempoTotal;
        private Label labelMeiaVida;
        private Label labelA0;
        private Button buttonCalcular;
        private DataGrid dataGridSaida2;
        private Chart chart1;
        /// <summary>
        /// Holds the main and secondary axis interval boxes, which ButtonCalcular_Click packs into
        /// a Point4D for the linear and semi-log charts.
        /// </summary>
        private GroupBox groupBoxXY0;
        private TextBox textBoxDYMenor;
        private TextBox textBoxDXMenor;
        private TextBox textBoxDY;
        private TextBox textBoxDX;
        private Label labelIncrementosSecundarios;
        private Label labelIncrementos;
        private GroupBox groupBoxTipoGrafico;
        private RadioButton radioButtonDilog;
        private RadioButton radioButtonMonologY;
        private RadioButton radioButtonLinear;

        /// <summary>
        /// strUnidadeTempoPadrao is the unit word currently shown in the labels, and
        /// strUnidadeTempo is the last one chosen.
        /// </summary>
        private string strUnidadeTempoPadrao = "segundo", strUnidadeTempo;
        /// <summary>
        /// Stays null until a time unit is chosen. It feeds both the grid column styles and the
        /// chart axis titles.
        /// </summary>
        private ChartAxisTitles sz2dNomesEixos;
        /// <summary>
        /// Set only by RadioButtonLMD_CheckedChanged. ButtonCalcular_Click branches on it to choose
        /// the axis intervals.
        /// </summary>
        private EnumTipoGrafico enumTipoDeGrafico;
        private IContainer components = null;

        public AtividadeGrafWF()
        {
            InitializeComponent();
            this.ContextMenuStrip = CControlesWF.AdicionaMenuDeContexto_Pt(
                new bool[] { true, false, true, true, false, true }, MenuContextoToolStripMenuItem_Click);
            // The first context menu item saves the chart as a PNG image.
            this.ContextMenuStrip.Items[0].Text = "Salvar o Gráfico Como...";
        }
        /// <summary>
        /// Chains to the parameterless constructor first, so the designer layout and context menu
        /// are built before this icon replaces the designer icon.
        /// </summary>
        public AtividadeGrafWF(Bitmap bmpIcone) : this() { this.Icon = CBitmap.ToIcon32x32WF(bmpIcone); }

        /// <summary>
        /// Every context menu item is wired to this handler. The clicked item is passed on as
        /// sender, together with the chart and the PNG format.
        /// </summary>
        private void MenuContextoToolStripMenuItem_Click(Object sender, System.EventArgs e)
        {
            this.SalvarImagemJanelaOuFechar(this.chart1, EnumImageFormat.png, FormStartPosition.CenterScreen, sender);
        }
        /// <summary>
        /// Checks the four boxes in screen order, so the message names the first empty one. Any
        /// exception, from the checks, the parsing or the drawing, ends up in the single catch as a
        /// message box.
        /// </summary>
        private void ButtonCalcular_Click(object sender, EventArgs e)
        {
            // This holds the empty box that failed, so focus can return to it after the message.
            // It stays null for any later error, and then no box is focused.
            TextBox tb = null;
            try
            {
                if (String.IsNullOrEmpty(textBoxA0.Text)) { tb = textBoxA0; throw new Exception("Digite o valor da Atividade Inicial em Bq!"); }
                if (String.IsNullOrEmpty(textBoxMeiaVida.Text)) { tb = textBoxMeiaVida; throw new Exception("Digite o valor do tempo de meia-vida\ndo radionuclídeo em " + strUnidadeTempo + "!"); }
                if (String.IsNullOrEmpty(textBoxTempoTotal.Text)) { tb = textBoxTempoTotal; throw new Exception("Digite o valor do tempo total em " + strUnidadeTempo + "!"); }
                if (String.IsNullOrEmpty(textBoxNPontos.Text)) { tb = textBoxNPontos; throw new Exception("Digite a quantidade de pontos (t, A)!"); }
                double a0 = CConverteWF.ToDouble(textBoxA0);
                double mv = CConverteWF.ToDouble(textBoxMeiaVida);
                double tt = CConverteWF.ToDouble(textBoxTempoTotal);
                int nPontos = CConverteWF.ToInt(textBoxNPontos);
                // The parsed values are written back, so the boxes show exactly what was used in
                // the calculation.
                textBoxA0.Text = a0.ToString(CStringMistas.StrEn(5, 1));
                textBoxMeiaVida.Text = mv.ToString(); textBoxTempoTotal.Text = tt.ToString(); textBoxNPontos.Text = nPontos.ToString();
                // Every later step works on this one collection: it fills the grid and is drawn as
                // the only curve.
                CPointCollection ptC = Atividade(nPontos, a0, mv, tt);

                if (!dataGridSaida2.Visible) dataGridSaida2.Visible = true;
                // The old source is detached before the new list is bound.
                if (dataGridSaida2.DataSource != null) dataGridSaida2.DataSource = null;
                dataGridSaida2.DataSource = ptC.ToArrayList(CStringMistas.Szs2DFormatoFxEy(2, 5, 1));

                Point4D ptMaiores = new Point4D();
                if (enumTipoDeGrafico == EnumTipoGrafico.Linear)
                {
                    // For the linear chart all four intervals come from the boxes, with defaults
                    // of 20 and 5e9 for the main X and Y intervals and 5 and 1e9 for the secondary
                    // ones.
                    ptMaiores = CListPoint4D.ToPoint4D(textBoxDX, textBoxDY, textBoxDXMenor, textBoxDYMenor);
                    if (!groupBoxXY0.Visible) groupBoxXY0.Visible = true;
                    if (!textBoxDY.Visible) textBoxDY.Visible = true;
                    if (!textBoxDYMenor.Visible) textBoxDYMenor.Visible = true;
                }
                else if (enumTipoDeGrafico == EnumTipoGrafico.MonologY)
                {
                    // On the semi-log chart the Y intervals are fixed at 1, so their boxes are
                    // hidden and their text is ignored.
                    ptMaiores = CListPoint4D.ToPoint4D(textBoxDX, 1, textBoxDXMenor, 1);
                    if (!groupBoxXY0.Visible) groupBoxXY0.Visible = true;
                    if (textBoxDY.Visible) textBoxDY.Visible = false;
                    if (textBoxDYMenor.Visible) textBoxDYMenor.Visible = false;
                }
                else if (enumTipoDeGrafico == EnumTipoGrafico.Dilog)
                {
                    // The log-log chart uses 1 for every interval and hides the whole adjustment
                    // group.
                    ptMaiores = new Point4D(1, 1, 1, 1);
                    if (groupBoxXY0.Visible) groupBoxXY0.Visible = false;
                }
                else throw new Exception("Tipos de gráfico possíveis: Linear, MonologY ou Dilog!");

                // Each array has one entry because ptC is drawn as a single spline curve. The
                // window title and the unit-based axis titles are passed in as the chart labels.
                CForm.graficosWF.IDesenhaGraficos_LMD(enumTipoDeGrafico, new AxisLabels3D(this.Text, sz2dNomesEixos), ptMaiores, new int[] { 3 },
                    new SeriesChartType[] { SeriesChartType.Spline }, new Color[] { Color.Green }, ptC, chart1, CChartWF.DesenhaCurvas_LMD);
                // The chart type choice appears only after the first successful drawing, because
                // an exception above skips this line.
                if (!groupBoxTipoGrafico.Visible) groupBoxTipoGrafico.Visible = true;
            }
            catch (Exception ex) { MessageBox.Show(ex.Message); if (tb != null) tb.Focus(); }
        }
        /// <summary>
        /// All six unit buttons share this handler.
        /// </summary>
        private void RadioButton_CheckedChanged(object sender, System.EventArgs e)
        {
            RadioButton radB = sender as RadioButton;
            // CheckedChanged also fires on the button being unchecked, so only the newly checked
            // one is handled.
            if (radB.Checked)
            {
                strUnidadeTempo = radB.Text.ToLower();
                // The labels always hold the unit in strUnidadeTempoPadrao, which starts as
                // "segundo" to match the designer text. It is updated after each replace so the
                // next change finds the right word; "Segundo" lowercases to that same starting
                // value.
                if (!strUnidadeTempo.Equals(strUnidadeTempoPadrao))
                {
                    // Example: with "Hora" chosen, "Tempo de Meia-Vida (segundo):" becomes "Tempo
                    // de Meia-Vida (hora):" and the remembered word becomes "hora". A later choice
                    // of "Dia" then replaces "hora" with "dia".
                    this.labelMeiaVida.Text = this.labelMeiaVida.Text.Replace(strUnidadeTempoPadrao, strUnidadeTempo);
                    this.labelTempoTotal.Text = this.labelTempoTotal.Text.Replace(strUnidadeTempoPadrao, strUnidadeTempo);
                    strUnidadeTempoPadrao = strUnidadeTempo;
                }
                sz2dNomesEixos = new ChartAxisTitles("Tempo(" + strUnidadeTempo + ")", "Atividade(Bq)");
                // The first unit choice only reveals the input fields. Later choices redraw with
                // the values already entered.
                if (!groupBoxDadosEntrada.Visible) groupBoxDadosEntrada.Visible = true;
                else buttonCalcular.PerformClick();
                if (!buttonCalcular.Visible) buttonCalcular.Visible = true;
                CLinhaWF.Estilos(ref dataGridSaida2, sz2dNomesEixos, new Point(40, 60));
                textBoxA0.Focus();
            }
        }
        /// <summary>
        /// All three chart type buttons share this handler. Their group stays hidden until the
        /// first calculation succeeds, so they only ever redraw data that already exists.
        /// </summary>
        private void RadioButtonLMD_CheckedChanged(object sender, System.EventArgs e)
        {
            RadioButton radB = sender as RadioButton;
            if (radB.Checked)
            {
                // The radio button text must spell an EnumTipoGrafico member exactly, such as
                // "Linear", "MonologY" or "Dilog". Any other text makes Enum.Parse throw.
                enumTipoDeGrafico = (EnumTipoGrafico)Enum.Parse(typeof(EnumTipoGrafico), radB.Text);
                buttonCalcular.PerformClick();
            }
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
        /// Most controls start hidden and are revealed step by step by the handlers. The Linear
        /// button is checked here before its handler is attached, so no event fires during
        /// construction. The designer label text contains "segundo", which the unit replacement
        /// relies on. Because AcceptButton is the calculate button, pressing Enter runs the
        /// calculation.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea4 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.Legend legend3 = new System.Windows.Forms.DataVisualization.Charting.Legend();
            System.Windows.Forms.DataVisualization.Charting.Series series5 = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(QualaLor.AtividadeGrafWF));
            this.groupBoxUnidadesTempo = new System.Windows.Forms.GroupBox();
            this.radioButtonAno = new System.Windows.Forms.RadioButton();
            this.radioButtonMes = new System.Windows.Forms.RadioButton();
            this.radioButtonDia = new System.Windows.Forms.RadioButton();
            this.radioButtonHora = new System.Windows.Forms.RadioButton();
            this.radioButtonMin = new System.Windows.Forms.RadioButton();
            this.radioButtonSeg = new System.Windows.Forms.RadioButton();
            this.groupBoxDadosEntrada = new System.Windows.Forms.GroupBox();
            this.textBoxNPontos = new System.Windows.Forms.TextBox();
            this.textBoxTempoTotal = new System.Windows.Forms.TextBox();
            this.textBoxMeiaVida = new System.Windows.Forms.TextBox();
            this.textBoxA0 = new System.Windows.Forms.TextBox();
            this.labelNPontos = new System.Windows.Forms.Label();
            this.labelTempoTotal = new System.Windows.Forms.Label();
            this.labelMeiaVida = new System.Windows.Forms.Label();
            this.labelA0 = new System.Windows.Forms.Label();
            this.buttonCalcular = new System.Windows.Forms.Button();
            this.dataGridSaida2 = new System.Windows.Forms.DataGrid();
            this.chart1 = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.groupBoxXY0 = new System.Windows.Forms.GroupBox();
            this.textBoxDYMenor = new System.Windows.Forms.TextBox();
            this.textBoxDXMenor = new System.Windows.Forms.TextBox();
            this.textBoxDY = new System.Windows.Forms.TextBox();
            this.textBoxDX = new System.Windows.Forms.TextBox();
            this.labelIncrementosSecundarios = new System.Windows.Forms.Label();
            this.labelIncrementos = new System.Windows.Forms.Label();
            this.groupBoxTipoGrafico = new System.Windows.Forms.GroupBox();
            this.radioButtonDilog = new System.Windows.Forms.RadioButton();
            this.radioButtonMonologY = new System.Windows.Forms.RadioButton();
            this.radioButtonLinear = new System.Windows.Forms.RadioButton();
            this.groupBoxUnidadesTempo.SuspendLayout();
            this.groupBoxDadosEntrada.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridSaida2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chart1)).BeginInit();
            this.groupBoxXY0.SuspendLayout();
            this.groupBoxTipoGrafico.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxUnidadesTempo
            // 
            this.groupBoxUnidadesTempo.Controls.Add(this.radioButtonAno);
            this.groupBoxUnidadesTempo.Controls.Add(this.radioButtonMes);
            this.groupBoxUnidadesTempo.Controls.Add(this.radioButtonDia);
            this.groupBoxUnidadesTempo.Controls.Add(this.radioButtonHora);
            this.groupBoxUnidadesTempo.Controls.Add(this.radioButtonMin);
            this.groupBoxUnidadesTempo.Controls.Add(this.radioButtonSeg);
            this.groupBoxUnidadesTempo.Location = new System.Drawing.Point(17, 8);
            this.groupBoxUnidadesTempo.Margin = new System.Windows.Forms.Padding(4);
            this.groupBoxUnidadesTempo.Name = "groupBoxUnidadesTempo";
            this.groupBoxUnidadesTempo.Padding = new System.Windows.Forms.Padding(4);
            this.groupBoxUnidadesTempo.Size = new System.Drawing.Size(224, 173);
            this.groupBoxUnidadesTempo.TabIndex = 0;
            this.groupBoxUnidadesTempo.TabStop = false;
            this.groupBoxUnidadesTempo.Text = "Escolha a Unidade de Tempo";
            // 
            // radioButtonAno
            // 
            this.radioButtonAno.AutoSize = true;
            this.radioButtonAno.Location = new System.Drawing.Point(63, 151);
            this.radioButtonAno.Margin = new System.Windows.Forms.Padding(4);
            this.radioButtonAno.Name = "radioButtonAno";
            this.radioButtonAno.Size = new System.Drawing.Size(46, 19);
            this.radioButtonAno.TabIndex = 5;
            this.radioButtonAno.Text = "Ano";
            this.radioButtonAno.UseVisualStyleBackColor = true;
            this.radioButtonAno.CheckedChanged += new System.EventHandler(this.RadioButton_CheckedChanged);
            // 
            // radioButtonMes
            // 
            this.radioButtonMes.AutoSize = true;
            this.radioButtonMes.Location = new System.Drawing.Point(63, 125);
            this.radioButtonMes.Margin = new System.Windows.Forms.Padding(4);
            this.radioButtonMes.Name = "radioButtonMes";
            this.radioButtonMes.Size = new System.Drawing.Size(49, 19);
            this.radioButtonMes.TabIndex = 4;
            this.radioButtonMes.Text = "Mês";
            this.radioButtonMes.UseVisualStyleBackColor = true;
            this.radioButtonMes.CheckedChanged += new System.EventHandler(this.RadioButton_CheckedChanged);
            // 
            // radioButtonDia
            // 
            this.radioButtonDia.AutoSize = true;
            this.radioButtonDia.Location = new System.Drawing.Point(63, 97);
            this.radioButtonDia.Margin = new System.Windows.Forms.Padding(4);
            this.radioButtonDia.Name = "radioButtonDia";
            this.radioButtonDia.Size = new System.Drawing.Size(44, 19);
            this.radioButtonDia.TabIndex = 3;
            this.radioButtonDia.Text = "Dia";
            this.radioButtonDia.UseVisualStyleBackColor = true;
            this.radioButtonDia.CheckedChanged += new System.EventHandler(this.RadioButton_CheckedChanged);
            // 
            // radioButtonHora
            // 
            this.radioButtonHora.AutoSize = true;
            this.radioButtonHora.Location = new System.Drawing.Point(63, 71);
            this.radioButtonHora.Margin = new System.Windows.Forms.Padding(4);
            this.radioButtonHora.Name = "radioButtonHora";
            this.radioButtonHora.Size = new System.Drawing.Size(52, 19);
            this.radioButtonHora.TabIndex = 2;
            this.radioButtonHora.Text = "Hora";
            this.radioButtonHora.UseVisualStyleBackColor = true;
            this.radioButtonHora.CheckedChanged += new System.EventHandler(this.RadioButton_CheckedChanged);
            // 
            // radioButtonMin
            // 
            this.radioButtonMin.AutoSize = true;
            this.radioButtonMin.Location = new System.Drawing.Point(63, 45);
            this.radioButtonMin.Margin = new System.Windows.Forms.Padding(4);
            this.radioButtonMin.Name = "radioButtonMin";
            this.radioButtonMin.Size = new System.Drawing.Size(63, 19);
            this.radioButtonMin.TabIndex = 1;
            this.radioButtonMin.Text = "Minuto";
            this.radioButtonMin.UseVisualStyleBackColor = true;
            this.radioButtonMin.CheckedChanged += new System.EventHandler(this.RadioButton_CheckedChanged);
            // 
            // radioButtonSeg
            // 
            this.radioButtonSeg.AutoSize = true;
            this.radioButtonSeg.Location = new System.Drawing.Point(63, 17);
            this.radioButtonSeg.Margin = new System.Windows.Forms.Padding(4);
            this.radioButtonSeg.Name = "radioButtonSeg";
            this.radioButtonSeg.Size = new System.Drawing.Size(75, 19);
            this.radioButtonSeg.TabIndex = 0;
            this.radioButtonSeg.Text = "Segundo";
            this.radioButtonSeg.UseVisualStyleBackColor = true;
            this.radioButtonSeg.CheckedChanged += new System.EventHandler(this.RadioButton_CheckedChanged);
            // 
            // groupBoxDadosEntrada
            // 
            this.groupBoxDadosEntrada.Controls.Add(this.textBoxNPontos);
            this.groupBoxDadosEntrada.Controls.Add(this.textBoxTempoTotal);
            this.groupBoxDadosEntrada.Controls.Add(this.textBoxMeiaVida);
            this.groupBoxDadosEntrada.Controls.Add(this.textBoxA0);
            this.groupBoxDadosEntrada.Controls.Add(this.labelNPontos);
            this.groupBoxDadosEntrada.Controls.Add(this.labelTempoTotal);
            this.groupBoxDadosEntrada.Controls.Add(this.labelMeiaVida);
            this.groupBoxDadosEntrada.Controls.Add(this.labelA0);
            this.groupBoxDadosEntrada.Location = new System.Drawing.Point(266, 8);
            this.groupBoxDadosEntrada.Margin = new System.Windows.Forms.Padding(4);
            this.groupBoxDadosEntrada.Name = "groupBoxDadosEntrada";
            this.groupBoxDadosEntrada.Padding = new System.Windows.Forms.Padding(4);
            this.groupBoxDadosEntrada.Size = new System.Drawing.Size(326, 173);
            this.groupBoxDadosEntrada.TabIndex = 1;
            this.groupBoxDadosEntrada.TabStop = false;
            this.groupBoxDadosEntrada.Text = "Dados de Entrada";
            this.groupBoxDadosEntrada.Visible = false;
            // 
            // textBoxNPontos
            // 
            this.textBoxNPontos.Location = new System.Drawing.Point(206, 133);
            this.textBoxNPontos.Margin = new System.Windows.Forms.Padding(4);
            this.textBoxNPontos.Name = "textBoxNPontos";
            this.textBoxNPontos.Size = new System.Drawing.Size(96, 21);
            this.textBoxNPontos.TabIndex = 3;
            this.textBoxNPontos.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // textBoxTempoTotal
            // 
            this.textBoxTempoTotal.Location = new System.Drawing.Point(206, 97);
            this.textBoxTempoTotal.Margin = new System.Windows.Forms.Padding(4);
            this.textBoxTempoTotal.Name = "textBoxTempoTotal";
            this.textBoxTempoTotal.Size = new System.Drawing.Size(96, 21);
            this.textBoxTempoTotal.TabIndex = 2;
            this.textBoxTempoTotal.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // textBoxMeiaVida
            // 
            this.textBoxMeiaVida.Location = new System.Drawing.Point(206, 62);
            this.textBoxMeiaVida.Margin = new System.Windows.Forms.Padding(4);
            this.textBoxMeiaVida.Name = "textBoxMeiaVida";
            this.textBoxMeiaVida.Size = new System.Drawing.Size(96, 21);
            this.textBoxMeiaVida.TabIndex = 1;
            this.textBoxMeiaVida.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // textBoxA0
            // 
            this.textBoxA0.Location = new System.Drawing.Point(206, 26);
            this.textBoxA0.Margin = new System.Windows.Forms.Padding(4);
            this.textBoxA0.Name = "textBoxA0";
            this.textBoxA0.Size = new System.Drawing.Size(96, 21);
            this.textBoxA0.TabIndex = 0;
            this.textBoxA0.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // labelNPontos
            // 
            this.labelNPontos.AutoSize = true;
            this.labelNPontos.Location = new System.Drawing.Point(94, 136);
            this.labelNPontos.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelNPontos.Name = "labelNPontos";
            this.labelNPontos.Size = new System.Drawing.Size(108, 15);
            this.labelNPontos.TabIndex = 7;
            this.labelNPontos.Text = "Nº de Pontos (t, A):";
            // 
            // labelTempoTotal
            // 
            this.labelTempoTotal.AutoSize = true;
            this.labelTempoTotal.Location = new System.Drawing.Point(67, 100);
            this.labelTempoTotal.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelTempoTotal.Name = "labelTempoTotal";
            this.labelTempoTotal.Size = new System.Drawing.Size(138, 15);
            this.labelTempoTotal.TabIndex = 6;
            this.labelTempoTotal.Text = "Tempo Total (segundo):";
            // 
            // labelMeiaVida
            // 
            this.labelMeiaVida.AutoSize = true;
            this.labelMeiaVida.Location = new System.Drawing.Point(24, 66);
            this.labelMeiaVida.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelMeiaVida.Name = "labelMeiaVida";
            this.labelMeiaVida.Size = new System.Drawing.Size(184, 15);
            this.labelMeiaVida.TabIndex = 5;
            this.labelMeiaVida.Text = "Tempo de Meia-Vida (segundo):";
            this.labelMeiaVida.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelA0
            // 
            this.labelA0.AutoSize = true;
            this.labelA0.Location = new System.Drawing.Point(84, 28);
            this.labelA0.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelA0.Name = "labelA0";
            this.labelA0.Size = new System.Drawing.Size(120, 15);
            this.labelA0.TabIndex = 4;
            this.labelA0.Text = "Atividade Inicial (Bq):";
            this.labelA0.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // buttonCalcular
            // 
            this.buttonCalcular.Location = new System.Drawing.Point(615, 8);
            this.buttonCalcular.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.buttonCalcular.Name = "buttonCalcular";
            this.buttonCalcular.Size = new System.Drawing.Size(475, 61);
            this.buttonCalcular.TabIndex = 2;
            this.buttonCalcular.Text = "&Calcular e Mostrar o Gráfico";
            this.buttonCalcular.UseVisualStyleBackColor = true;
            this.buttonCalcular.Visible = false;
            this.buttonCalcular.Click += new System.EventHandler(this.ButtonCalcular_Click);
            // 
            // dataGridSaida2
            // 
            this.dataGridSaida2.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dataGridSaida2.CaptionBackColor = System.Drawing.SystemColors.Window;
            this.dataGridSaida2.CaptionText = "Atividade em Função do Tempo";
            this.dataGridSaida2.DataMember = "";
            this.dataGridSaida2.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.dataGridSaida2.Location = new System.Drawing.Point(17, 190);
            this.dataGridSaida2.Margin = new System.Windows.Forms.Padding(4);
            this.dataGridSaida2.Name = "dataGridSaida2";
            this.dataGridSaida2.PreferredColumnWidth = 85;
            this.dataGridSaida2.ReadOnly = true;
            this.dataGridSaida2.RowHeaderWidth = 15;
            this.dataGridSaida2.Size = new System.Drawing.Size(224, 418);
            this.dataGridSaida2.TabIndex = 3;
            this.dataGridSaida2.Visible = false;
            // 
            // chart1
            // 
            this.chart1.BorderSkin.SkinStyle = System.Windows.Forms.DataVisualization.Charting.BorderSkinStyle.Emboss;
            chartArea4.Name = "ChartArea1";
            this.chart1.ChartAreas.Add(chartArea4);
            legend3.Enabled = false;
            legend3.Name = "Legend1";
            this.chart1.Legends.Add(legend3);
            this.chart1.Location = new System.Drawing.Point(276, 190);
            this.chart1.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.chart1.Name = "chart1";
            series5.ChartArea = "ChartArea1";
            series5.Legend = "Legend1";
            series5.Name = "Series1";
            this.chart1.Series.Add(series5);
            this.chart1.Size = new System.Drawing.Size(813, 376);
            this.chart1.TabIndex = 4;
            this.chart1.Text = "chart1";
            this.chart1.Visible = false;
            // 
            // groupBoxXY0
            // 
            this.groupBoxXY0.Controls.Add(this.textBoxDYMenor);
            this.groupBoxXY0.Controls.Add(this.textBoxDXMenor);
            this.groupBoxXY0.Controls.Add(this.textBoxDY);
            this.groupBoxXY0.Controls.Add(this.textBoxDX);
            this.groupBoxXY0.Controls.Add(this.labelIncrementosSecundarios);
            this.groupBoxXY0.Controls.Add(this.labelIncrementos);
            this.groupBoxXY0.Location = new System.Drawing.Point(615, 85);
            this.groupBoxXY0.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.groupBoxXY0.Name = "groupBoxXY0";
            this.groupBoxXY0.Padding = new System.Windows.Forms.Padding(4);
            this.groupBoxXY0.Size = new System.Drawing.Size(475, 97);
            this.groupBoxXY0.TabIndex = 0;
            this.groupBoxXY0.TabStop = false;
            this.groupBoxXY0.Text = "Ajustes nos Rótulos do Gráfico";
            this.groupBoxXY0.Visible = false;
            // 
            // textBoxDYMenor
            // 
            this.textBoxDYMenor.Location = new System.Drawing.Point(356, 56);
            this.textBoxDYMenor.Margin = new System.Windows.Forms.Padding(4);
            this.textBoxDYMenor.Name = "textBoxDYMenor";
            this.textBoxDYMenor.Size = new System.Drawing.Size(50, 21);
            this.textBoxDYMenor.TabIndex = 5;
            this.textBoxDYMenor.Text = "1e9";
            this.textBoxDYMenor.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // textBoxDXMenor
            // 
            this.textBoxDXMenor.Location = new System.Drawing.Point(298, 55);
            this.textBoxDXMenor.Margin = new System.Windows.Forms.Padding(4);
            this.textBoxDXMenor.Name = "textBoxDXMenor";
            this.textBoxDXMenor.Size = new System.Drawing.Size(50, 21);
            this.textBoxDXMenor.TabIndex = 4;
            this.textBoxDXMenor.Text = "5";
            this.textBoxDXMenor.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // textBoxDY
            // 
            this.textBoxDY.Location = new System.Drawing.Point(146, 56);
            this.textBoxDY.Margin = new System.Windows.Forms.Padding(4);
            this.textBoxDY.Name = "textBoxDY";
            this.textBoxDY.Size = new System.Drawing.Size(50, 21);
            this.textBoxDY.TabIndex = 3;
            this.textBoxDY.Text = "5e9";
            this.textBoxDY.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // textBoxDX
            // 
            this.textBoxDX.Location = new System.Drawing.Point(88, 56);
            this.textBoxDX.Margin = new System.Windows.Forms.Padding(4);
            this.textBoxDX.Name = "textBoxDX";
            this.textBoxDX.Size = new System.Drawing.Size(50, 21);
            this.textBoxDX.TabIndex = 2;
            this.textBoxDX.Text = "20";
            this.textBoxDX.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // labelIncrementosSecundarios
            // 
            this.labelIncrementosSecundarios.AutoSize = true;
            this.labelIncrementosSecundarios.Location = new System.Drawing.Point(294, 37);
            this.labelIncrementosSecundarios.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelIncrementosSecundarios.Name = "labelIncrementosSecundarios";
            this.labelIncrementosSecundarios.Size = new System.Drawing.Size(118, 15);
            this.labelIncrementosSecundarios.TabIndex = 8;
            this.labelIncrementosSecundarios.Text = "Secundários (δx, δy)";
            this.labelIncrementosSecundarios.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelIncrementos
            // 
            this.labelIncrementos.AutoSize = true;
            this.labelIncrementos.Location = new System.Drawing.Point(60, 37);
            this.labelIncrementos.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelIncrementos.Name = "labelIncrementos";
            this.labelIncrementos.Size = new System.Drawing.Size(158, 15);
            this.labelIncrementos.TabIndex = 7;
            this.labelIncrementos.Text = "Intervalos Principais (Δx, Δy)";
            this.labelIncrementos.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // groupBoxTipoGrafico
            // 
            this.groupBoxTipoGrafico.Controls.Add(this.radioButtonDilog);
            this.groupBoxTipoGrafico.Controls.Add(this.radioButtonMonologY);
            this.groupBoxTipoGrafico.Controls.Add(this.radioButtonLinear);
            this.groupBoxTipoGrafico.Location = new System.Drawing.Point(276, 560);
            this.groupBoxTipoGrafico.Margin = new System.Windows.Forms.Padding(4);
            this.groupBoxTipoGrafico.Name = "groupBoxTipoGrafico";
            this.groupBoxTipoGrafico.Padding = new System.Windows.Forms.Padding(4);
            this.groupBoxTipoGrafico.Size = new System.Drawing.Size(813, 47);
            this.groupBoxTipoGrafico.TabIndex = 6;
            this.groupBoxTipoGrafico.TabStop = false;
            this.groupBoxTipoGrafico.Visible = false;
            // 
            // radioButtonDilog
            // 
            this.radioButtonDilog.AutoSize = true;
            this.radioButtonDilog.Location = new System.Drawing.Point(682, 14);
            this.radioButtonDilog.Margin = new System.Windows.Forms.Padding(4);
            this.radioButtonDilog.Name = "radioButtonDilog";
            this.radioButtonDilog.Size = new System.Drawing.Size(54, 19);
            this.radioButtonDilog.TabIndex = 2;
            this.radioButtonDilog.TabStop = true;
            this.radioButtonDilog.Text = "Dilog";
            this.radioButtonDilog.UseVisualStyleBackColor = true;
            this.radioButtonDilog.CheckedChanged += new System.EventHandler(this.RadioButtonLMD_CheckedChanged);
            // 
            // radioButtonMonologY
            // 
            this.radioButtonMonologY.AutoSize = true;
            this.radioButtonMonologY.Location = new System.Drawing.Point(402, 14);
            this.radioButtonMonologY.Margin = new System.Windows.Forms.Padding(4);
            this.radioButtonMonologY.Name = "radioButtonMonologY";
            this.radioButtonMonologY.Size = new System.Drawing.Size(81, 19);
            this.radioButtonMonologY.TabIndex = 1;
            this.radioButtonMonologY.TabStop = true;
            this.radioButtonMonologY.Text = "MonologY";
            this.radioButtonMonologY.UseVisualStyleBackColor = true;
            this.radioButtonMonologY.CheckedChanged += new System.EventHandler(this.RadioButtonLMD_CheckedChanged);
            // 
            // radioButtonLinear
            // 
            this.radioButtonLinear.AutoSize = true;
            this.radioButtonLinear.Checked = true;
            this.radioButtonLinear.Location = new System.Drawing.Point(66, 14);
            this.radioButtonLinear.Margin = new System.Windows.Forms.Padding(4);
            this.radioButtonLinear.Name = "radioButtonLinear";
            this.radioButtonLinear.Size = new System.Drawing.Size(60, 19);
            this.radioButtonLinear.TabIndex = 0;
            this.radioButtonLinear.TabStop = true;
            this.radioButtonLinear.Text = "Linear";
            this.radioButtonLinear.UseVisualStyleBackColor = true;
            this.radioButtonLinear.CheckedChanged += new System.EventHandler(this.RadioButtonLMD_CheckedChanged);
            // 
            // AtividadeGrafWF
            // 
            this.AcceptButton = this.buttonCalcular;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Info;
            this.ClientSize = new System.Drawing.Size(1107, 617);
            this.Controls.Add(this.groupBoxTipoGrafico);
            this.Controls.Add(this.groupBoxXY0);
            this.Controls.Add(this.chart1);
            this.Controls.Add(this.dataGridSaida2);
            this.Controls.Add(this.buttonCalcular);
            this.Controls.Add(this.groupBoxDadosEntrada);
            this.Controls.Add(this.groupBoxUnidadesTempo);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AtividadeGrafWF";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Atividade de um Radionuclídeo";
            this.groupBoxUnidadesTempo.ResumeLayout(false);
            this.groupBoxUnidadesTempo.PerformLayout();
            this.groupBoxDadosEntrada.ResumeLayout(false);
            this.groupBoxDadosEntrada.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridSaida2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chart1)).EndInit();
            this.groupBoxXY0.ResumeLayout(false);
            this.groupBoxXY0.PerformLayout();
            this.groupBoxTipoGrafico.ResumeLayout(false);
            this.groupBoxTipoGrafico.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
