/*
 * Lets the user choose several image files and plots one curve per file in a single chart. The
 * button's click handler reads the chosen names and builds, for each file, a point collection with
 * CPointCollection.ContaAcumCT. It also fills a legend, width, chart type and colour for that file
 * in parallel arrays that share the same index. It then passes all of these, with the chart and
 * CChartWF.DesenhaCurvas, to graficosWF.IDesenhaGraficos_LMD. The chart stays hidden until the
 * first set of curves is sent.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Windows.Media.Media3D;

namespace QualaLor
{
    /// <summary>
    /// Janela que abre N imagens monocromáticas ou em escala de cinza e mostra, num só gráfico, a
    /// frequência relativa acumulada (FDA) dos tons de cinza de cada uma.
    /// </summary>
    public class NGraficosFDA : CForm
    {
        /// <summary>
        /// Series colours are used in turn and reused after ten files, so the eleventh file (i =
        /// 10) gets Red again through i % 10.
        /// </summary>
        private static readonly Color[] vtCoresSeries =
            { Color.Red, Color.Blue, Color.Green, Color.Black, Color.Orange, Color.Purple, Color.Brown, Color.Magenta, Color.Teal, Color.Gray };

        private readonly Button buttonAbrir;
        private readonly Chart chartFDA;

        public NGraficosFDA(Icon icone)
        {
            Icon = icone;
            Text = "Funções de Distribuição Acumulada dos Tons de Cinza";
            ClientSize = new Size(720, 520);

            buttonAbrir = new Button { Text = "Abrir Imagens...", Location = new System.Drawing.Point(12, 12), AutoSize = true };
            buttonAbrir.Click += ButtonAbrir_Click;

            // Anchored on all four sides so it grows with the window, and hidden until
            // ButtonAbrir_Click makes the first drawing.
            chartFDA = new Chart
            {
                Location = new System.Drawing.Point(12, 48),
                Size = new Size(ClientSize.Width - 24, ClientSize.Height - 60),
                Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right,
                Visible = false
            };
            chartFDA.ChartAreas.Add(new ChartArea());
            chartFDA.Titles.Add(new Title());

            Controls.Add(buttonAbrir);
            Controls.Add(chartFDA);
        }

        private void ButtonAbrir_Click(object sender, EventArgs e)
        {
            OpenFileDialog ofd = CBitmap.CriaOpenFileDialogBMP("Imagens para as FDAs", true);
            // Cancelling the dialog leaves the chart as it was.
            if (ofd.ShowDialog() != DialogResult.OK) return;
            string[] strsNomesArquivos = ofd.FileNames;
            ofd.Dispose();

            // Each array below has one slot per chosen file, and slot i of every array describes
            // the same curve.
            int n = strsNomesArquivos.Length;
            CPointCollection[] vtColecoesFDA = new CPointCollection[n];
            string[] strsLegendas = new string[n];
            int[] vtiLarguras = new int[n];
            SeriesChartType[] vtTipos = new SeriesChartType[n];
            Color[] vtCores = new Color[n];
            for (int i = 0; i < n; i++)
            {
                vtColecoesFDA[i] = CPointCollection.ContaAcumCT(strsNomesArquivos[i]);
                strsLegendas[i] = Path.GetFileName(strsNomesArquivos[i]);
                vtiLarguras[i] = 2;
                // Each curve is drawn as steps between its points instead of sloped segments, with
                // a line width of 2.
                vtTipos[i] = SeriesChartType.StepLine;
                vtCores[i] = vtCoresSeries[i % vtCoresSeries.Length];
            }

            chartFDA.Visible = true;
            // Tons de 0 a 255 com marcas a cada 32 (secundárias a cada 8); frequências de 0 a 1 a cada
            // 0,2 (secundárias a cada 0,05).
            graficosWF.IDesenhaGraficos_LMD(EnumTipoGrafico.Linear,
                                            new CSzs3D(Text, "Tom de Cinza", "Frequência Relativa Acumulada"),
                                            new Point4D(32, 0.2, 8, 0.05),
                                            strsLegendas, vtiLarguras, vtTipos, vtCores,
                                            new System.Windows.Forms.DataVisualization.Charting.Legend { Docking = Docking.Bottom },
                                            vtColecoesFDA, chartFDA, CChartWF.DesenhaCurvas);
        }
    }
}
