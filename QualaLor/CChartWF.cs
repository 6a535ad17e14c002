using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms.DataVisualization.Charting;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using Color = System.Drawing.Color;

namespace QualaLor
{
    /// <summary>
    /// Gráficos do System.Windows.Forms.DataVisualization (contraparte WinForms de CChartWPF). Os métodos
    /// IDesenha* montam kitWF a partir dos dados, dos títulos e dos incrementos, guardam o Chart em chartWF
    /// e chamam o desenhador (DesenhaCurvas, DesenhaCurvas_LMD, DesenhaPontosRetas_LMD ou DesenhaDiscretos_LMD).
    /// </summary>
    public class CChartWF
    {
        /// <summary>
        /// Kit com as séries e a formatação do último gráfico; fonteTitulos e Legenda.Font podem ser
        /// ajustados antes de desenhar.
        /// </summary>
        public kitCharts kitWF = new kitCharts
        {
            Legenda = new System.Windows.Forms.DataVisualization.Charting.Legend
            {
                Docking = Docking.Bottom,
                Alignment = StringAlignment.Center,
                LegendStyle = LegendStyle.Row
            }
        };

        /// <summary>
        /// Chart onde o último gráfico foi desenhado.
        /// </summary>
        public Chart chartWF;

        #region Desenhadores (fdToVoid_ChartWF)
        public static void DesenhaCurvas(CChartWF cchart) => CGraficos.DesenhaCurvas(cchart.kitWF, cchart.chartWF);

        public static void DesenhaCurvas_LMD(CChartWF cchart) => CGraficos.DesenhaCurvas_LMD(cchart.kitWF, cchart.chartWF);

        public static void DesenhaPontosRetas_LMD(CChartWF cchart) => CGraficos.DesenhaPontosRetas_LMD(cchart.kitWF, cchart.chartWF);

        /// <summary>
        /// Espectros discretos: as séries são desenhadas como em DesenhaCurvas_LMD e cada ponto de uma série
        /// Stock vira uma linha vertical que parte do mínimo do eixo Y até o valor do ponto.
        /// </summary>
        public static void DesenhaDiscretos_LMD(CChartWF cchart)
        {
            Chart chart = cchart.chartWF;
            CGraficos.DesenhaCurvas_LMD(cchart.kitWF, chart);

            double ymin = chart.ChartAreas[0].AxisY.Minimum;
            foreach (Series serie in chart.Series)
            {
                if (serie.ChartType != SeriesChartType.Stock) continue;
                List<DataPoint> pontos = new List<DataPoint>(serie.Points);
                serie.Points.Clear();
                // Stock: máximo, mínimo, abertura e fechamento.
                serie.YValuesPerPoint = 4;
                foreach (DataPoint ponto in pontos)
                {
                    double y = ponto.YValues[0];
                    serie.Points.AddXY(ponto.XValue, y, ymin, y, y);
                }
            }
            chart.ChartAreas[0].RecalculateAxesScale();
            chart.Update();
        }
        #endregion

        #region Interfaces de desenho
        /// <summary>
        /// Uma série; sz2dFormatosXY traz os formatos dos valores dos eixos X e Y (ex.: "F0").
        /// </summary>
        public void IDesenhaGraficos_LMD(EnumTipoGrafico enumTipoGrafico, CSzs3D szs3dTitulos, ChartAxisTitles sz2dFormatosXY,
                                         Point4D ptr4dIncrementos, int[] vtiLarguras, SeriesChartType[] vtTipos, Color[] vtCores,
                                         CPointCollection colecaoPtr2d, Chart chart, fdToVoid_ChartWF fdDesenha)
        {
            PreparaChart(chart);
            chart.ChartAreas[0].AxisX.LabelStyle.Format = sz2dFormatosXY.STRColunas;
            chart.ChartAreas[0].AxisY.LabelStyle.Format = sz2dFormatosXY.STRLinhas;
            MontaKit(enumTipoGrafico, szs3dTitulos, ptr4dIncrementos, LegendasSerieUnica(szs3dTitulos, vtTipos.Length),
                     vtiLarguras, vtTipos, vtCores, kitWF.Legenda, new CPointCollection[] { colecaoPtr2d });
            kitWF.ptNCasasDecimais = new System.Drawing.Point(CasasDecimais(sz2dFormatosXY.STRColunas, kitWF.ptNCasasDecimais.X),
                                                              CasasDecimais(sz2dFormatosXY.STRLinhas, kitWF.ptNCasasDecimais.Y));
            Desenha(chart, fdDesenha);
        }

        /// <summary>
        /// Uma série.
        /// </summary>
        public void IDesenhaGraficos_LMD(EnumTipoGrafico enumTipoGrafico, CSzs3D szs3dTitulos, Point4D ptr4dIncrementos,
                                         int[] vtiLarguras, SeriesChartType[] vtTipos, Color[] vtCores,
                                         CPointCollection colecaoPtr2d, Chart chart, fdToVoid_ChartWF fdDesenha)
        {
            PreparaChart(chart);
            MontaKit(enumTipoGrafico, szs3dTitulos, ptr4dIncrementos, LegendasSerieUnica(szs3dTitulos, vtTipos.Length),
                     vtiLarguras, vtTipos, vtCores, kitWF.Legenda, new CPointCollection[] { colecaoPtr2d });
            Desenha(chart, fdDesenha);
        }

        /// <summary>
        /// Pontos e a reta ajustada: a série 0 mostra os pontos (azuis) e a série 1 a reta (vermelha).
        /// </summary>
        public void IDesenhaGraficos_LMD(EnumTipoGrafico enumTipoGrafico, CSzs3D szs3dTitulos, Point4D ptr4dIncrementos,
                                         CPointCollection colecaoPtr2d, Chart chart, fdToVoid_ChartWF fdDesenha)
        {
            IDesenhaGraficos_LMD(enumTipoGrafico, szs3dTitulos, ptr4dIncrementos, new int[] { 3, 2 },
                                 new SeriesChartType[] { SeriesChartType.Point, SeriesChartType.Line },
                                 new Color[] { Color.Blue, Color.Red }, colecaoPtr2d, chart, fdDesenha);
        }

        /// <summary>
        /// Várias séries, uma por coleção, com legenda.
        /// </summary>
        public void IDesenhaGraficos_LMD(EnumTipoGrafico enumTipoGrafico, CSzs3D szs3dTitulos, Point4D ptr4dIncrementos,
                                         string[] strsLegendas, int[] vtiLarguras, SeriesChartType[] vtTipos, Color[] vtCores,
                                         System.Windows.Forms.DataVisualization.Charting.Legend legenda,
                                         CPointCollection[] vtColecoesPtr2d, Chart chart, fdToVoid_ChartWF fdDesenha)
        {
            PreparaChart(chart);
            AdicionaLegenda(chart, legenda);
            MontaKit(enumTipoGrafico, szs3dTitulos, ptr4dIncrementos, strsLegendas, vtiLarguras, vtTipos, vtCores, legenda, vtColecoesPtr2d);
            Desenha(chart, fdDesenha);
        }

        /// <summary>
        /// Duas séries com X comum: X contra Y e X contra Z dos pontos 3D.
        /// </summary>
        public void IDesenhaGraficos_LMD(EnumTipoGrafico enumTipoGrafico, CSzs3D szs3dTitulos, Point4D ptr4dIncrementos,
                                         string[] strsLegendas, int[] vtiLarguras, SeriesChartType[] vtTipos, Color[] vtCores,
                                         System.Windows.Forms.DataVisualization.Charting.Legend legenda,
                                         CPoint3DCollection colecaoPtr3dXY1Y2, Chart chart, fdToVoid_ChartWF fdDesenha)
        {
            CPointCollection[] vtColecoesPtr2d =
            {
                colecaoPtr3dXY1Y2.ToCPointCollection(EnumNomesDimensoesFantoma.Colunas, EnumNomesDimensoesFantoma.Linhas),
                colecaoPtr3dXY1Y2.ToCPointCollection(EnumNomesDimensoesFantoma.Colunas, EnumNomesDimensoesFantoma.Fatias)
            };
            IDesenhaGraficos_LMD(enumTipoGrafico, szs3dTitulos, ptr4dIncrementos, strsLegendas, vtiLarguras, vtTipos, vtCores,
                                 legenda, vtColecoesPtr2d, chart, fdDesenha);
        }

        /// <summary>
        /// Espectros discretos em escala dilog (log-log), várias séries com legenda.
        /// </summary>
        public void IDesenhaGraficosDiscretos_DILOG(CSzs3D szs3dTitulos, string[] strsLegendas, int[] vtiLarguras,
                                                    SeriesChartType[] vtTipos, Color[] vtCores,
                                                    System.Windows.Forms.DataVisualization.Charting.Legend legenda,
                                                    CPointCollection[] vtColecoesPtr2d, Chart chart, fdToVoid_ChartWF fdDesenha)
        {
            // Em eixo logarítmico o intervalo conta décadas.
            IDesenhaGraficos_LMD(EnumTipoGrafico.Dilog, szs3dTitulos, new Point4D(1, 1, 1, 1), strsLegendas, vtiLarguras, vtTipos, vtCores,
                                 legenda, vtColecoesPtr2d, chart, fdDesenha);
        }

        /// <summary>
        /// Espectro discreto em escala dilog (log-log), uma série.
        /// </summary>
        public void IDesenhaGraficosDiscretos_DILOG(CSzs3D szs3dTitulos, int[] vtiLarguras, SeriesChartType[] vtTipos, Color[] vtCores,
                                                    CPointCollection colecaoPtr2d, Chart chart, fdToVoid_ChartWF fdDesenha)
        {
            IDesenhaGraficos_LMD(EnumTipoGrafico.Dilog, szs3dTitulos, new Point4D(1, 1, 1, 1), vtiLarguras, vtTipos, vtCores,
                                 colecaoPtr2d, chart, fdDesenha);
        }
        #endregion

        #region Montagem do kit
        /// <summary>
        /// Os desenhadores escrevem em ChartAreas[0] e Titles[0], que são criados se o Chart não os tiver.
        /// </summary>
        private static void PreparaChart(Chart chart)
        {
            if (chart.ChartAreas.Count == 0) chart.ChartAreas.Add(new ChartArea());
            if (chart.Titles.Count == 0) chart.Titles.Add(new Title());
        }

        private static void AdicionaLegenda(Chart chart, System.Windows.Forms.DataVisualization.Charting.Legend legenda)
        {
            if (legenda != null && !chart.Legends.Contains(legenda))
            {
                chart.Legends.Clear();
                chart.Legends.Add(legenda);
            }
        }

        /// <summary>
        /// Com uma só coleção, toda série leva como legenda o título do eixo Y.
        /// </summary>
        private static string[] LegendasSerieUnica(CSzs3D szs3dTitulos, int nSeries)
        {
            string[] strsLegendas = new string[nSeries];
            for (int i = 0; i < nSeries; i++) strsLegendas[i] = szs3dTitulos.STRFatias;
            return strsLegendas;
        }

        /// <summary>
        /// Títulos: STRColunas do gráfico, STRLinhas do eixo X e STRFatias do eixo Y. Incrementos: X e Y os
        /// principais, Z e W os secundários, em X e Y.
        /// </summary>
        private void MontaKit(EnumTipoGrafico enumTipoGrafico, CSzs3D szs3dTitulos, Point4D ptr4dIncrementos,
                              string[] strsLegendas, int[] vtiLarguras, SeriesChartType[] vtTipos, Color[] vtCores,
                              System.Windows.Forms.DataVisualization.Charting.Legend legenda, CPointCollection[] vtColecoesPtr2d)
        {
            kitWF.enumTipoGrafico = enumTipoGrafico;
            kitWF.strTitulo = szs3dTitulos.STRColunas;
            kitWF.strTituloX = szs3dTitulos.STRLinhas;
            kitWF.strTituloY = szs3dTitulos.STRFatias;
            kitWF.strsLegendasSeries = strsLegendas;
            kitWF.vtiLarguraSeries = vtiLarguras;
            kitWF.vtTiposSerie = vtTipos;
            kitWF.vtCoresSeries = vtCores;
            kitWF.Legenda = legenda;
            kitWF.vtColecoesPtr2dSeries = Array.ConvertAll(vtColecoesPtr2d, c => new PointCollection(c));
            kitWF.colecaoPtr2dSerie = kitWF.vtColecoesPtr2dSeries[0];
            kitWF.sizerIncrementos = new System.Windows.Size(ptr4dIncrementos.X, ptr4dIncrementos.Y);
            kitWF.sizerIncrementosSecundarios = new System.Windows.Size(ptr4dIncrementos.Z, ptr4dIncrementos.W);
            kitWF.ptNCasasDecimais = new System.Drawing.Point(
                Math.Max(CasasDecimais(ptr4dIncrementos.X), CasasDecimais(ptr4dIncrementos.Z)),
                Math.Max(CasasDecimais(ptr4dIncrementos.Y), CasasDecimais(ptr4dIncrementos.W)));
            bool bLogX = enumTipoGrafico == EnumTipoGrafico.MonologX || enumTipoGrafico == EnumTipoGrafico.Dilog;
            bool bLogY = enumTipoGrafico == EnumTipoGrafico.MonologY || enumTipoGrafico == EnumTipoGrafico.Dilog;
            kitWF.ptrInicial = new System.Windows.Point(ValorInicial(kitWF.vtColecoesPtr2dSeries, true, bLogX, ptr4dIncrementos.X),
                                                        ValorInicial(kitWF.vtColecoesPtr2dSeries, false, bLogY, ptr4dIncrementos.Y));
        }

        private void Desenha(Chart chart, fdToVoid_ChartWF fdDesenha)
        {
            chartWF = chart;
            fdDesenha(this);
        }

        /// <summary>
        /// Início do eixo: em escala linear, o maior múltiplo do incremento que não passa do mínimo dos dados
        /// (ex.: mínimo 0,37 e incremento 0,2 dão 0,2); em escala logarítmica, a maior potência de 10 que não
        /// passa do menor valor positivo (ex.: 0,037 dá 0,01).
        /// </summary>
        public static double ValorInicial(PointCollection[] vtColecoesPtr2d, bool bX, bool bLog, double incremento)
        {
            double minimo = double.MaxValue;
            foreach (PointCollection colecao in vtColecoesPtr2d)
                for (int j = 0; j < colecao.Count; j++)
                {
                    double valor = bX ? colecao[j].X : colecao[j].Y;
                    if ((!bLog || valor > 0) && valor < minimo) minimo = valor;
                }
            if (minimo == double.MaxValue) return bLog ? 1 : 0;
            if (bLog) return Math.Pow(10, Math.Floor(Math.Log10(minimo)));
            if (incremento > 0) return Math.Floor(minimo / incremento) * incremento;
            return minimo;
        }

        /// <summary>
        /// Menor número de casas decimais (até 10) que representa o valor: 64 dá 0, 0,2 dá 1 e 0,05 dá 2.
        /// </summary>
        public static int CasasDecimais(double valor)
        {
            for (int n = 0; n < 10; n++)
                if (Math.Abs(Math.Round(valor, n) - valor) <= 1e-9 * Math.Max(1, Math.Abs(valor))) return n;
            return 10;
        }

        /// <summary>
        /// Casas decimais de um formato numérico como "F2" ou "N3"; outro formato mantém nPadrao.
        /// </summary>
        public static int CasasDecimais(string strFormato, int nPadrao)
        {
            if (!string.IsNullOrEmpty(strFormato) && strFormato.Length > 1 && "FfNn".IndexOf(strFormato[0]) >= 0 &&
                int.TryParse(strFormato.Substring(1), out int n))
                return n;
            return nPadrao;
        }
        #endregion
    }
}
