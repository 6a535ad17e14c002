using System;
using System.Windows;
using System.Windows.Media;
using System.Collections.Generic;
using System.Windows.Media.Media3D;
using C1.WPF.C1Chart;
using C1.WPF.C1Chart.Extended;

using System.Windows.Controls;
using System.IO;
using System.Windows.Shapes;
using System.Windows.Forms;
using System.Windows.Ink;
using System.Windows.Automation;
using Microsoft.Win32;

namespace QualaLor
{
    public class CGraficos
    {
        /// <summary>
        /// Método que cria um gráfico do tipo bar com dois conjuntos de dados distintos.
        /// Referência: http://wpfsamples.componentone.com/SamplesC1/Ch03_Charting/05_AdvancedBarRangeCharts/Sample#
        /// </summary>
        /// <param name="c1chart0">Componente que irá exibir o gráfico</param>
        /// <param name="view0">Componente que contém os dados apresentados no gráfico</param>
        /// <param name="enumTemaMicrosoft">Enumerador para escolha do tema Microsoft do gráfico</param>
        /// <param name="szs2dNomesSeries">Tamanho preenchido com os nomes das linhas dos dois conjuntos de dados</param>
        /// <param name="strsX">Cadeia de caracteres adicionada ao eixo X</param>
        /// <param name="colecaoPtr2d_Y1Y2">Coleção de dois conjuntos de dados</param>
        public static C1Chart CriaC1Chart_Strs_2SeriesInt(C1Chart c1chart0, ChartView view0,
            EnumTemasMicrosoft enumTemaMicrosoft,
            CSzs2D szs2dNomesSeries, string[] strsX, PointCollection colecaoPtr2d_Y1Y2)
        {
            C1Chart chart = c1chart0;
            chart.Theme = ObtemTemaMicrosoft(chart, enumTemaMicrosoft);
            chart.View = view0;

            CDadosChartAreas[] vtDados = ObtemDadosAreas(szs2dNomesSeries, colecaoPtr2d_Y1Y2);
            foreach (CDadosChartAreas dados in vtDados)
            {
                var data = new C1.WPF.C1Chart.DataSeries
                {
                    Label = dados.Nome,
                    ValuesSource = dados.VtiValores
                };
                chart.Data.Children.Add(data);
            }
            chart.Data.ItemNames = strsX;
            return chart;
        }

        public static C1Chart CriaC1Chart_XY(C1Chart c1chart0, ChartView view0, XYDataSeries serieXY0,
            Point ptr2dMinXY, Point ptr2dMaxIntervaloXY, Point ptr2dMinIntervaloXY, 
            EnumTemasMicrosoft enumTemaMicrosoft, EnumTipoGrafico enumTipoGraf)
        {
            C1Chart chart = c1chart0;
            // BeginUpdate and EndUpdate wrap the changes, so the chart lays out once after the
            // series and limits are set.
            chart.BeginUpdate();
            chart.Theme = ObtemTemaMicrosoft(chart, enumTemaMicrosoft);
            chart.View = view0;
            chart.Data.Children.Add(serieXY0);
            AjustaLimites(enumTipoGraf, ptr2dMinXY, ptr2dMaxIntervaloXY, ptr2dMinIntervaloXY,
                    CConverte.ToPointCollection(serieXY0.XValuesSource, serieXY0.ValuesSource), chart);
            chart.EndUpdate();
            return chart;
        }

        public static C1Chart CriaC1Chart_XY(C1Chart c1chart0, ChartView view0, XYDataSeries serieXY0,
                EnumTemasMicrosoft enumTemaMicrosoft, EnumTipoGrafico enumTipoGraf)
        {
            C1Chart chart = c1chart0;
            chart.BeginUpdate();
            chart.Theme = ObtemTemaMicrosoft(chart, enumTemaMicrosoft);
            chart.View = view0;
            chart.Data.Children.Add(serieXY0);
            AjustaLimites(enumTipoGraf,
                    CConverte.ToPointCollection(serieXY0.XValuesSource, serieXY0.ValuesSource), chart);
            chart.EndUpdate();
            return chart;
        }

        public static C1Chart CriaC1Chart_XY(C1Chart c1chart0, ChartView view0, XYDataSeries serieXY0_1, XYDataSeries serieXY0_2,
                C1ChartLegend legenda,
                EnumTemasMicrosoft enumTemaMicrosoft, EnumTipoGrafico enumTipoGraf)
        {
            C1Chart chart = c1chart0;
            chart.BeginUpdate();
            chart.Theme = ObtemTemaMicrosoft(chart, enumTemaMicrosoft);
            chart.View = view0;
            chart.Data.Children.Add(serieXY0_1);
            chart.Data.Children.Add(serieXY0_2);
            // The legend is added to the chart's children, not to Data.
            chart.Children.Add(legenda);
            AjustaLimites(enumTipoGraf, 
                    CConverte.ToPointCollection(serieXY0_1.XValuesSource, serieXY0_1.ValuesSource),
                    CConverte.ToPointCollection(serieXY0_2.XValuesSource, serieXY0_2.ValuesSource),
                    chart);
            chart.EndUpdate();
            return chart;
        }

        public static C1Chart CriaC1Chart_XY(C1Chart c1chart0, ChartView view0, XYDataSeries serieXY0_1, XYDataSeries serieXY0_2, XYDataSeries serieXY0_3,
                C1ChartLegend legenda,
                EnumTemasMicrosoft enumTemaMicrosoft, EnumTipoGrafico enumTipoGraf)
        {
            C1Chart chart = c1chart0;
            chart.BeginUpdate();
            chart.Theme = ObtemTemaMicrosoft(chart, enumTemaMicrosoft);
            chart.View = view0;
            chart.Data.Children.Add(serieXY0_1);
            chart.Data.Children.Add(serieXY0_2);
            chart.Data.Children.Add(serieXY0_3);
            chart.Children.Add(legenda);
            AjustaLimites(enumTipoGraf,
                    CConverte.ToPointCollection(serieXY0_1.XValuesSource, serieXY0_1.ValuesSource),
                    CConverte.ToPointCollection(serieXY0_2.XValuesSource, serieXY0_2.ValuesSource),
                    CConverte.ToPointCollection(serieXY0_3.XValuesSource, serieXY0_3.ValuesSource),
                    chart);
            chart.EndUpdate();
            return chart;
        }

        public static C1Chart CriaC1Chart_XY(C1Chart c1chart0, ChartView view0, XYDataSeries[] vtSerieXY0,
                C1ChartLegend legenda, 
                EnumTemasMicrosoft enumTemaMicrosoft, EnumTipoGrafico enumTipoGraf)
        {
            C1Chart chart = c1chart0;
            chart.BeginUpdate();
            chart.Theme = ObtemTemaMicrosoft(chart, enumTemaMicrosoft);
            chart.View = view0;
            for (int i = 0; i < vtSerieXY0.Length; i++)
                chart.Data.Children.Add(vtSerieXY0[i]);
            chart.Children.Add(legenda);
            AjustaLimites(enumTipoGraf,
                    vtSerieXY0,
                    chart);
            chart.EndUpdate();
            return chart;
        }

        /// <summary>
        /// Looks up the theme by enum name as a component resource of C1Chart. If nothing matches,
        /// the result is null.
        /// </summary>
        public static ResourceDictionary ObtemTemaMicrosoft(C1Chart c1chart, EnumTemasMicrosoft enumTemaMicrosoft)
        {
            return c1chart.TryFindResource(new System.Windows.ComponentResourceKey(typeof(C1Chart), enumTemaMicrosoft.ToString()))
                as System.Windows.ResourceDictionary;
        }

        /// <summary>
        /// The first series takes the X values with the column names, and the second the Y values
        /// with the row names.
        /// </summary>
        private static CDadosChartAreas[] ObtemDadosAreas(CSzs2D szs2dNomesSeries, PointCollection colecaoPtr2d_Y1Y2)
        {
            return new CDadosChartAreas[]{new CDadosChartAreas(szs2dNomesSeries.STRColunas, 
                                            CConverte.ToArray1DInt(colecaoPtr2d_Y1Y2, true)),
                                            new CDadosChartAreas(szs2dNomesSeries.STRLinhas, 
                                            CConverte.ToArray1DInt(colecaoPtr2d_Y1Y2, false))};
        }

        public static void AjustaLimitesGraficos(EnumTipoGrafico enumTipoGraficao, C1Chart c1chart,
            PointCollection colecaoPtr2d)
        {
            double xmin = CEstatistica.Minimo(colecaoPtr2d, true);
            double xmax = CEstatistica.Maximo(colecaoPtr2d, true);
            double ymin = CEstatistica.Minimo(colecaoPtr2d, false);
            double ymax = CEstatistica.Maximo(colecaoPtr2d, false);
            AjustaLimites(enumTipoGraficao, xmin, xmax, ymin, ymax, c1chart);
        }

        public static void AjustaLimites(out Size szrIncrementosPri, out Size szrIncrementosSec, PointCollection colecaoPtr2d)
        {
            double xmin = CEstatistica.Minimo(colecaoPtr2d, true);
            double xmax = CEstatistica.Maximo(colecaoPtr2d, true);
            double ymin = CEstatistica.Minimo(colecaoPtr2d, false);
            double ymax = CEstatistica.Maximo(colecaoPtr2d, false);
            double limXMaior_XMenor = xmax - xmin;
            double limYMaior_YMenor = ymax - ymin;
            // The primary step is a fifth of the data range and the secondary step a fifth of
            // that. For example, range 50 gives 10 and 2.
            szrIncrementosPri = new Size(limXMaior_XMenor / 5, limYMaior_YMenor / 5);
            szrIncrementosSec = new Size(szrIncrementosPri.Width / 5.0, szrIncrementosPri.Height / 5.0);
        }

        public static void AjustaLimites(out Point ptr2dInicial,
            out Size szrIncrementosPri, out Size szrIncrementosSec,
            System.Drawing.Point pti2dNPartesPri, System.Drawing.Point pti2dNPartesSec, PointCollection colecaoPtr2d)
        {
            double xmin = CEstatistica.Minimo(colecaoPtr2d, true);
            double xmax = CEstatistica.Maximo(colecaoPtr2d, true);
            double ymin = CEstatistica.Minimo(colecaoPtr2d, false);
            double ymax = CEstatistica.Maximo(colecaoPtr2d, false);
            double limXMaior_XMenor = xmax - xmin;
            double limYMaior_YMenor = ymax - ymin;
            ptr2dInicial = new Point(xmin, ymin);
            // Integer point counts divide the range. Zero parts give an infinite step.
            szrIncrementosPri = new Size(limXMaior_XMenor / pti2dNPartesPri.X, limYMaior_YMenor / pti2dNPartesPri.Y);
            szrIncrementosSec = new Size(szrIncrementosPri.Width / pti2dNPartesSec.X, szrIncrementosPri.Height / pti2dNPartesSec.Y);
        }

        /// <summary>
        /// Sets explicit origin and steps, and lets CMatematica.AjustaMaximo pick the maximum. Log
        /// axes then widen to whole powers of ten. Auto limits are turned off only for a known
        /// type, so the chart does not override them.
        /// </summary>
        public static void AjustaLimites(EnumTipoGrafico enumTipoGraficao, Point ptr2dMinXY,
                    Point ptr2dMaxIntervaloXY, Point ptr2dMinIntervaloXY,
                    PointCollection colecaoPtr2d, C1Chart c1chart)
        {
            double xmin = ptr2dMinXY.X;
            double xmax = ptr2dMaxIntervaloXY.X;
            double ymin = ptr2dMinXY.Y;
            double ymax = ptr2dMaxIntervaloXY.Y;
            c1chart.View.AxisX.Min = xmin;
            c1chart.View.AxisX.MajorUnit = ptr2dMaxIntervaloXY.X;
            c1chart.View.AxisX.MinorUnit = ptr2dMinIntervaloXY.X;
            c1chart.View.AxisX.Max = CMatematica.AjustaMaximo(xmin, xmax, 
                        CConverte.ToArray1DR(colecaoPtr2d, true));
            c1chart.View.AxisY.Min = ptr2dMinXY.Y;
            c1chart.View.AxisY.MajorUnit = ptr2dMaxIntervaloXY.Y;
            c1chart.View.AxisY.MinorUnit = ptr2dMinIntervaloXY.Y;
            c1chart.View.AxisY.Max = CMatematica.AjustaMaximo(ymin, ymax, 
                        CConverte.ToArray1DR(colecaoPtr2d, false));
            xmin = c1chart.View.AxisX.Min;
            xmax = c1chart.View.AxisX.Max;
            ymin = c1chart.View.AxisY.Min;
            ymax = c1chart.View.AxisY.Max;
            if (enumTipoGraficao == EnumTipoGrafico.Linear)
            {
                c1chart.View.AxisX.LogBase = Double.NaN;
                c1chart.View.AxisY.LogBase = Double.NaN;
            }
            else if (enumTipoGraficao == EnumTipoGrafico.MonologX)
            {
                c1chart.View.AxisX.LogBase = 10;
                c1chart.View.AxisX.Min = CMatematica.Potencia10MaisProxima(xmin, false);
                c1chart.View.AxisX.Max = CMatematica.Potencia10MaisProxima(xmax, true);
                c1chart.View.AxisY.LogBase = Double.NaN;
            }
            else if (enumTipoGraficao == EnumTipoGrafico.MonologY)
            {
                c1chart.View.AxisX.LogBase = Double.NaN;
                c1chart.View.AxisY.LogBase = 10;
                c1chart.View.AxisY.Min = CMatematica.Potencia10MaisProxima(ymin, false);
                c1chart.View.AxisY.Max = CMatematica.Potencia10MaisProxima(ymax, true);
            }
            else if (enumTipoGraficao == EnumTipoGrafico.Dilog)
            {
                c1chart.View.AxisX.LogBase = 10;
                c1chart.View.AxisX.Min = CMatematica.Potencia10MaisProxima(xmin, false);
                c1chart.View.AxisX.Max = CMatematica.Potencia10MaisProxima(xmax, true);
                c1chart.View.AxisY.LogBase = 10;
                c1chart.View.AxisY.Min = CMatematica.Potencia10MaisProxima(ymin, false);
                c1chart.View.AxisY.Max = CMatematica.Potencia10MaisProxima(ymax, true);
            }
            else
                return;
            c1chart.View.AxisX.AutoMin = false;
            c1chart.View.AxisX.AutoMax = false;
            c1chart.View.AxisY.AutoMin = false;
            c1chart.View.AxisY.AutoMax = false;
        }

        /// <summary>
        /// Linear axes are widened to integers: the minimum rounded down and the maximum rounded up.
        /// For example, 0.7..9.2 becomes 0..10.
        /// </summary>
        public static void AjustaLimites(EnumTipoGrafico enumTipoGraficao,
                    double xmin, double xmax, double ymin, double ymax, C1Chart c1chart)
        {
            c1chart.View.AxisX.Min = xmin;
            c1chart.View.AxisX.Max = xmax;
            c1chart.View.AxisY.Min = ymin;
            c1chart.View.AxisY.Max = ymax;
            double xmajorunit = c1chart.View.AxisX.MajorUnit;
            double ymajorunit = c1chart.View.AxisY.MajorUnit;
            if (enumTipoGraficao == EnumTipoGrafico.Linear)
            {
                c1chart.View.AxisX.LogBase = Double.NaN;
                c1chart.View.AxisX.Min = Math.Floor(xmin);
                c1chart.View.AxisX.Max = Math.Round((xmax + 0.5));
                c1chart.View.AxisY.LogBase = Double.NaN;
                c1chart.View.AxisY.Min = Math.Floor(ymin);
                c1chart.View.AxisY.Max = Math.Round((ymax + 0.5));
            }
            else if (enumTipoGraficao == EnumTipoGrafico.MonologX)
            {
                c1chart.View.AxisX.LogBase = 10;
                c1chart.View.AxisX.Min = CMatematica.Potencia10MaisProxima(xmin, false);
                c1chart.View.AxisX.Max = CMatematica.Potencia10MaisProxima(xmax, true);
                c1chart.View.AxisY.LogBase = Double.NaN;
                c1chart.View.AxisY.Min = Math.Floor(ymin);
                c1chart.View.AxisY.Max = Math.Round((ymax + 0.5));
            }
            else if (enumTipoGraficao == EnumTipoGrafico.MonologY)
            {
                c1chart.View.AxisX.LogBase = Double.NaN;
                c1chart.View.AxisX.Min = Math.Floor(xmin);
                c1chart.View.AxisX.Max = Math.Round((xmax + 0.5));
                c1chart.View.AxisY.LogBase = 10;
                c1chart.View.AxisY.Min = CMatematica.Potencia10MaisProxima(ymin, false);
                c1chart.View.AxisY.Max = CMatematica.Potencia10MaisProxima(ymax, true);
            }
            else if (enumTipoGraficao == EnumTipoGrafico.Dilog)
            {
                c1chart.View.AxisX.LogBase = 10;
                c1chart.View.AxisX.Min = CMatematica.Potencia10MaisProxima(xmin, false);
                c1chart.View.AxisX.Max = CMatematica.Potencia10MaisProxima(xmax, true);
                c1chart.View.AxisY.LogBase = 10;
                c1chart.View.AxisY.Min = CMatematica.Potencia10MaisProxima(ymin, false);
                c1chart.View.AxisY.Max = CMatematica.Potencia10MaisProxima(ymax, true);
            }
            else
                return;
            c1chart.View.AxisX.AutoMin = false;
            c1chart.View.AxisX.AutoMax = false;
            c1chart.View.AxisY.AutoMin = false;
            c1chart.View.AxisY.AutoMax = false;
        }

        /// <summary>
        /// The third argument to Minimo appears only here and in the overloads that follow it.
        /// </summary>
        public static void AjustaLimites(EnumTipoGrafico enumTipoGraficao, PointCollection colecaoPtr2d, C1Chart c1chart)
        {
            double xmax = CEstatistica.Maximo(colecaoPtr2d, true);
            double xmin = CEstatistica.Minimo(colecaoPtr2d, true, true);
            double ymax = CEstatistica.Maximo(colecaoPtr2d, false);
            double ymin = CEstatistica.Minimo(colecaoPtr2d, false, true);
            AjustaLimites(enumTipoGraficao, xmin, xmax, ymin, ymax, c1chart);
        }

        public static void AjustaLimites(EnumTipoGrafico enumTipoGraficao, 
            PointCollection colecaoPtr2d1, PointCollection colecaoPtr2d2, C1Chart c1chart)
        {
            double xmax = CEstatistica.Maximo(colecaoPtr2d1, colecaoPtr2d2, true);
            double xmin = CEstatistica.Minimo(colecaoPtr2d1, colecaoPtr2d2, true, true);
            double ymax = CEstatistica.Maximo(colecaoPtr2d1, colecaoPtr2d2, false);
            double ymin = CEstatistica.Minimo(colecaoPtr2d1, colecaoPtr2d2, false, true);
            AjustaLimites(enumTipoGraficao, xmin, xmax, ymin, ymax, c1chart);
        }

        public static void AjustaLimites(EnumTipoGrafico enumTipoGraficao, 
            PointCollection colecaoPtr2d1, PointCollection colecaoPtr2d2, PointCollection colecaoPtr2d3,
            C1Chart c1chart)
        {
            double xmax = CEstatistica.Maximo(colecaoPtr2d1, colecaoPtr2d2, colecaoPtr2d3, true);
            double xmin = CEstatistica.Minimo(colecaoPtr2d1, colecaoPtr2d2, colecaoPtr2d3, true, true);
            double ymax = CEstatistica.Maximo(colecaoPtr2d1, colecaoPtr2d2, colecaoPtr2d3, false);
            double ymin = CEstatistica.Minimo(colecaoPtr2d1, colecaoPtr2d2, colecaoPtr2d3, false, true);
            AjustaLimites(enumTipoGraficao, xmin, xmax, ymin, ymax, c1chart);
        }

        public static void AjustaLimites(EnumTipoGrafico enumTipoGraficao, 
            XYDataSeries[] vtSeriesXY,
            C1Chart c1chart)
        {
            PointCollection[] vtptrsSeries = CConverte.ToArrayPointCollection(vtSeriesXY);
            double xmax = CEstatistica.Maximo(vtptrsSeries, true);
            double xmin = CEstatistica.Minimo(vtptrsSeries, true, true);
            double ymax = CEstatistica.Maximo(vtptrsSeries, false);
            double ymin = CEstatistica.Minimo(vtptrsSeries, false, true);
            AjustaLimites(enumTipoGraficao, xmin, xmax, ymin, ymax, c1chart);
        }

        public static PointCollection ColecaoPontosGrafico(int iColunaY0, SortedList<double, double[]> sortedListEntrada)
        {
            PointCollection cptr2dSaida = new PointCollection();
            for (int i = 0; i < sortedListEntrada.Count; i++)
                cptr2dSaida.Add(new Point(sortedListEntrada.Keys[i], sortedListEntrada.Values[i][iColunaY0]));
            return cptr2dSaida;
        }

        public static PointCollection ColecaoPontosGrafico(int iColunaY0, SortedList<int, double[]> sortedListEntrada)
        {
            PointCollection cptr2dSaida = new PointCollection();
            for (int i = 0; i < sortedListEntrada.Count; i++)
                cptr2dSaida.Add(new Point(sortedListEntrada.Keys[i], sortedListEntrada.Values[i][iColunaY0]));
            return cptr2dSaida;
        }

        public static PointCollection ColecaoPontosGrafico(int iColunaX0, int iColunaY0, Point3D[] vtptr3dEntrada)
        {
            PointCollection cptr2dSaida = new PointCollection();
            double x, y;
            for (int j = 0; j < vtptr3dEntrada.Length; j++)
            {
                // Column indices 0, 1 and 2 mean X, Y and Z. Any X index other than 0 or 1 is
                // treated as Z, and Y falls to the remaining axis by the same rule.
                if (iColunaX0 == 0)
                {
                    x = vtptr3dEntrada[j].X;
                    y = (iColunaY0 == 1) ? vtptr3dEntrada[j].Y : vtptr3dEntrada[j].Z;
                }
                else if (iColunaX0 == 1)
                {
                    x = vtptr3dEntrada[j].Y;
                    y = (iColunaY0 == 0) ? vtptr3dEntrada[j].X : vtptr3dEntrada[j].Z;
                }
                else
                {
                    x = vtptr3dEntrada[j].Z;
                    y = (iColunaY0 == 0) ? vtptr3dEntrada[j].X : vtptr3dEntrada[j].Y;
                }
                cptr2dSaida.Add(new Point(x, y));
            }
            return cptr2dSaida;
        }

        public static PointCollection ColecaoPontosGrafico(int iColunaX0, int iColunaY0, Point3DCollection colecaoPtr3dEntrada)
        {
            PointCollection cptr2dSaida = new PointCollection();
            double x, y;
            for (int j = 0; j < colecaoPtr3dEntrada.Count; j++)
            {
                if (iColunaX0 == 0)
                {
                    x = colecaoPtr3dEntrada[j].X;
                    y = (iColunaY0 == 1) ? colecaoPtr3dEntrada[j].Y : colecaoPtr3dEntrada[j].Z;
                }
                else if (iColunaX0 == 1)
                {
                    x = colecaoPtr3dEntrada[j].Y;
                    y = (iColunaY0 == 0) ? colecaoPtr3dEntrada[j].X : colecaoPtr3dEntrada[j].Z;
                }
                else
                {
                    x = colecaoPtr3dEntrada[j].Z;
                    y = (iColunaY0 == 0) ? colecaoPtr3dEntrada[j].X : colecaoPtr3dEntrada[j].Y;
                }
                cptr2dSaida.Add(new Point(x, y));
            }
            return cptr2dSaida;
        }

        public static PointCollection ColecaoPontosGrafico(int iColunaX0, int iColunaY0, double[,] mtr2dDados)
        {
            PointCollection cptr2dSaida = new PointCollection();
            double x, y;
            for (int j = 0; j < mtr2dDados.GetLength(0); j++)
            {
                x = mtr2dDados[j, iColunaX0];
                y = mtr2dDados[j, iColunaY0];
                cptr2dSaida.Add(new Point(x, y));
            }
            return cptr2dSaida;
        }

        public static PointCollection[] ColecaoPontosGrafico(int iColunaX0, int iColunaY0, Point3DCollection[] vtColecoesPtr3dEntrada)
        {
            PointCollection[] vtPtr2dSaida = CCriaInicializaArrays.CriaInicializaArray1D(vtColecoesPtr3dEntrada.Length);
            double x, y;
            // All collections are read to the length of the first, so the others must be at least
            // as long. The result keeps the input order.
            for (int j = 0; j < vtColecoesPtr3dEntrada[0].Count; j++)
            {
                for (int i = 0; i < vtColecoesPtr3dEntrada.Length; i++)
                {
                    if (iColunaX0 == 0)
                    {
                        x = vtColecoesPtr3dEntrada[i][j].X;
                        y = (iColunaY0 == 1) ? vtColecoesPtr3dEntrada[i][j].Y : vtColecoesPtr3dEntrada[i][j].Z;
                    }
                    else if (iColunaX0 == 1)
                    {
                        x = vtColecoesPtr3dEntrada[i][j].Y;
                        y = (iColunaY0 == 0) ? vtColecoesPtr3dEntrada[i][j].X : vtColecoesPtr3dEntrada[i][j].Z;
                    }
                    else
                    {
                        x = vtColecoesPtr3dEntrada[i][j].Z;
                        y = (iColunaY0 == 0) ? vtColecoesPtr3dEntrada[i][j].X : vtColecoesPtr3dEntrada[i][j].Y;
                    }
                    vtPtr2dSaida[i].Add(new Point(x, y));
                }
            }

            return vtPtr2dSaida;
        }

        /// <summary>
        /// Método que cria a curva de evolução temporal para alguns métodos numéricos como Runge-Kutta, Euler, etc.
        /// </summary>
        /// <param name="tReal">Tempo real do código</param>
        /// <param name="tmaxReal">Tempo máximo de iteração do método, para curvas em tempo real</param>
        /// <param name="x0Tela">Coordenada x inicial do gráfico, em tela</param>
        /// <param name="xminReal">Coordenada x mínima do gráfico, em tempo real</param>
        /// <param name="xmaxReal">Coordenada x máxima do gráfico, em tempo real</param>
        /// <param name="xReal">Coordenada x na iteração, em tempo real</param>
        /// <param name="yReal">Coordenada y na iteração, em tempo real</param>
        /// <param name="yValorLimiteReal">Valor da coordenada y do limite antes da inicialização, em tempo real</param>
        /// <param name="canvasEvolucaoTemporal">Canvas onde será desenhada a curva</param>
        /// <param name="polilinha">Polilinha que desenhará a curva</param>
        /// <returns>Retorna o valor limite atualizado de y, para que o próximo desenho seja do mesmo tamanho.</returns>
        public static double CurvaEvolucaoTemporal(double tReal, double tmaxReal, double x0Tela,
                double xminReal, double xmaxReal, double xReal, double yReal, double yValorLimiteReal,
                System.Windows.Controls.Canvas canvasEvolucaoTemporal, Polyline polilinha)
        {
            // Widens the Y range by whole units until the point falls inside the canvas, then
            // returns the new limit. Passing it back on the next call keeps the scale from
            // shrinking. A NaN Y makes this loop never end.
            double yLimite = yValorLimiteReal;

            if (tReal < tmaxReal)
            {
                Point ptrCanvas = new Point(x0Tela + XNormalize(canvasEvolucaoTemporal, xReal, xminReal, xmaxReal),
                                            YNormalize(canvasEvolucaoTemporal, yReal, -yLimite, yLimite));
                while (ptrCanvas.Y < 0 || ptrCanvas.Y > canvasEvolucaoTemporal.Height)
                {
                    yLimite += 1;
                    ptrCanvas = new Point(x0Tela + XNormalize(canvasEvolucaoTemporal, xReal, xminReal, xmaxReal),
                                          YNormalize(canvasEvolucaoTemporal, yReal, -yLimite, yLimite));
                }
                polilinha.Points.Add(ptrCanvas);
            }
            return yLimite;
        }

        public static double DiagramaFase(double tReal, double tmaxReal,
                double xReal, double yReal, double xyValorLimiteReal,
                System.Windows.Controls.Canvas canvasDiagramaFase, Polyline polilinha,
                EllipseGeometry elipse)
        {
            // Uses one symmetric limit for both axes and widens it until the point fits. The
            // marker ellipse then follows the latest point.
            double xyLimite = xyValorLimiteReal;

            if (tReal < tmaxReal)
            {
                Point ptrCanvas = new Point(XNormalize(canvasDiagramaFase, xReal, -xyLimite, xyLimite),
                                            YNormalize(canvasDiagramaFase, yReal, -xyLimite, xyLimite));
                while (ptrCanvas.X < 0 || ptrCanvas.Y < 0 || ptrCanvas.X > canvasDiagramaFase.Width || ptrCanvas.Y > canvasDiagramaFase.Height)
                {
                    xyLimite += 1;
                    ptrCanvas = new Point(XNormalize(canvasDiagramaFase, xReal, -xyLimite, xyLimite),
                                          YNormalize(canvasDiagramaFase, yReal, -xyLimite, xyLimite));
                }
                polilinha.Points.Add(ptrCanvas);
                elipse.Center = ptrCanvas;
            }
            return xyLimite;
        }

        public static double XNormalize(System.Windows.Controls.Canvas canvas, double x, double xmin, double xmax)
        {
            // Maps a world X to canvas pixels; xmin maps to 0 and xmax to Width. Equal bounds
            // divide by zero.
            return (x - xmin) * canvas.Width / (xmax - xmin);
        }

        public static double YNormalize(System.Windows.Controls.Canvas canvas, double y, double ymin, double ymax)
        {
            // The Y axis is flipped: ymin maps to Height and ymax to 0.
            return canvas.Height - (y - ymin) * canvas.Height / (ymax - ymin);
        }

        /// <summary>
        /// Halves or doubles the step until the number of steps fits between X and Y of the given
        /// point, then rounds the upper limit up to a whole number of steps. Returns (limit, step).
        /// For example, limit 7, step 1, range (2,5): 7 steps becomes step 2, giving 3.5 steps and
        /// upper limit 8.
        /// </summary>
        public static Point LimiteSuperiorIntervalo(double limSuperiorAtual, double intervaloAtual, Point ptr2dNIntvInferiorSuperior)
        {
            double incr = intervaloAtual;
            double num = limSuperiorAtual / intervaloAtual;
            if (num < ptr2dNIntvInferiorSuperior.X)
            {
                do
                {
                    incr /= 2.0;
                    num = limSuperiorAtual / incr;
                } while (num < ptr2dNIntvInferiorSuperior.X);
            }
            else if (num > ptr2dNIntvInferiorSuperior.Y)
            {
                do
                {
                    incr *= 2.0;
                    num = limSuperiorAtual / incr;
                } while (num > ptr2dNIntvInferiorSuperior.Y);
            }
            double limSuperiorIncr = incr;
            while (limSuperiorIncr < limSuperiorAtual)
                limSuperiorIncr += incr;

            return new Point(limSuperiorIncr, incr);
        }

        /// <summary>
        /// Tries the candidate increments in order. For each, tries the interval counts until count
        /// × increment reaches the current upper limit. The lower limit is then stepped down by the
        /// increment until it is at or below the current lower limit. If no pair is large enough,
        /// the index runs past the array and throws.
        /// </summary>
        public static void LimitesIncremento(double[] vtrIncrementosPossiveis, int[] vtiNIntervalos,
                    double limiteInferiorAtual, double limiteSuperiorAtual,
                    out double limiteInferior, out double limiteSuperior, out double incremento)
        {
            int i = 0;
            do
            {
                incremento = vtrIncrementosPossiveis[i++];
                int j = 0;
                do
                {
                    limiteSuperior = vtiNIntervalos[j++] * incremento;
                } while (j < vtiNIntervalos.Length && limiteSuperior < limiteSuperiorAtual);
            } while (limiteSuperior < limiteSuperiorAtual);
            // The lower limit starts one increment above zero and steps down, so it always lands
            // on a multiple of the increment.
            limiteInferior = incremento;
            while (limiteInferior > limiteInferiorAtual)
                limiteInferior = limiteInferior - incremento;
        }

        public static void LimitesIncremento(double[] vtrIncrementosPossiveis, int[] vtiNIntervalos,
                    PointCollection colecaoPtr2dLimiteInferiorSuperiorAtual,
                    out PointCollection colecaoPtr2dLimiteInferiorSuperiorIncrementoSaida)
        {
            double limiteInferior;
            double limiteSuperior;
            double incremento;
            LimitesIncremento(vtrIncrementosPossiveis, vtiNIntervalos, colecaoPtr2dLimiteInferiorSuperiorAtual[0].X, colecaoPtr2dLimiteInferiorSuperiorAtual[1].X,
                out limiteInferior, out limiteSuperior, out incremento);
            double liy2, lsy2, incy2;
            LimitesIncremento(vtrIncrementosPossiveis, vtiNIntervalos, colecaoPtr2dLimiteInferiorSuperiorAtual[0].Y, colecaoPtr2dLimiteInferiorSuperiorAtual[1].Y,
                out liy2, out lsy2, out incy2);
            colecaoPtr2dLimiteInferiorSuperiorIncrementoSaida = new PointCollection();
            colecaoPtr2dLimiteInferiorSuperiorIncrementoSaida.Add(new Point(limiteInferior, liy2));
            colecaoPtr2dLimiteInferiorSuperiorIncrementoSaida.Add(new Point(limiteSuperior, lsy2));
            colecaoPtr2dLimiteInferiorSuperiorIncrementoSaida.Add(new Point(incremento, incy2));
        }

        public static void LimitesIncremento(double[] vtrIncrementosPossiveis, int[] vtiNIntervalos, PointCollection[] vtColecaoPtr2d,
            out PointCollection colecaoPtr2dLimiteInferiorSuperiorIncrementoSaida)
        {
            // Gathers the overall X and Y extremes of all collections first, so both axes get a
            // single shared scale.
            double limiteInferior = double.MaxValue;
            double limiteSuperior = double.MinValue;
            double incremento;
            double liy, lsy, incy;
            double limiteInferior2 = double.MaxValue;
            double limiteSuperior2 = double.MinValue;
            for (int i = 0; i < vtColecaoPtr2d.Length; i++)
            {
                for (int j = 0; j < vtColecaoPtr2d[i].Count; j++)
                {
                    limiteInferior = Math.Min(limiteInferior, vtColecaoPtr2d[i][j].X);
                    limiteInferior2 = Math.Min(limiteInferior2, vtColecaoPtr2d[i][j].Y);
                    limiteSuperior = Math.Max(limiteSuperior, vtColecaoPtr2d[i][j].X);
                    limiteSuperior2 = Math.Max(limiteSuperior2, vtColecaoPtr2d[i][j].Y);
                }
            }
            LimitesIncremento(vtrIncrementosPossiveis, vtiNIntervalos, limiteInferior, limiteSuperior,
                out limiteInferior, out limiteSuperior, out incremento);
            LimitesIncremento(vtrIncrementosPossiveis, vtiNIntervalos, limiteInferior2, limiteSuperior2,
                out liy, out lsy, out incy);
            colecaoPtr2dLimiteInferiorSuperiorIncrementoSaida = new PointCollection();
            colecaoPtr2dLimiteInferiorSuperiorIncrementoSaida.Add(new Point(limiteInferior, liy));
            colecaoPtr2dLimiteInferiorSuperiorIncrementoSaida.Add(new Point(limiteSuperior, lsy));
            colecaoPtr2dLimiteInferiorSuperiorIncrementoSaida.Add(new Point(incremento, incy));
        }

        public static void LimitesIncremento(double[] vtrIncrementosPossiveis, int[] vtiNIntervalos,
                    double limiteInferiorAtual, double limiteSuperiorAtual,
                    out Point3D ptr3dInferiorSuperiorIncremento)
        {
            double limiteInferior, limiteSuperior, incremento;
            LimitesIncremento(vtrIncrementosPossiveis, vtiNIntervalos, limiteInferiorAtual, limiteSuperiorAtual,
                    out limiteInferior, out limiteSuperior, out incremento);
            ptr3dInferiorSuperiorIncremento = new Point3D(limiteInferior, limiteSuperior, incremento);
        }

        #region Gráficos de nuvens de pontos
        public void AddChart(Brush pincel, Canvas[] vtCanvasChartText, TextBlock[] vtTextBlockTituloRotuloXRotuloY,
            string[] strsTituloRotuloXRotuloY, PointCollection colecaoPtr2d, PointCollection colecaoPtr2dLimitesInferiorSuperiorIncremento)
        {
            // Objeto que contém os conjuntos de dados
            DataCollection dataCollection = new DataCollection();
            // Primeira série de pontos
            DataSeries pointsDataSeries = new DataSeries();
            pointsDataSeries.LineColor = pincel;
            pointsDataSeries.LineThickness = 2;
            for (int i = 0; i < colecaoPtr2d.Count; i++)
                pointsDataSeries.LineSeries.Points.Add(colecaoPtr2d[i]);
            dataCollection.DataList.Add(pointsDataSeries);
            // Formatação das linhas de gradeamento
            ChartStyleGridlines csg = new ChartStyleGridlines();
            csg.ChartCanvas = vtCanvasChartText[0];
            csg.TextCanvas = vtCanvasChartText[1];
            csg.Title = strsTituloRotuloXRotuloY[0];
            csg.Xmin = colecaoPtr2dLimitesInferiorSuperiorIncremento[0].X;
            csg.Xmax = colecaoPtr2dLimitesInferiorSuperiorIncremento[1].X;
            csg.XTick = colecaoPtr2dLimitesInferiorSuperiorIncremento[2].X;
            csg.XLabel = strsTituloRotuloXRotuloY[1];
            csg.Ymin = colecaoPtr2dLimitesInferiorSuperiorIncremento[0].Y;
            csg.Ymax = colecaoPtr2dLimitesInferiorSuperiorIncremento[1].Y;
            csg.YTick = colecaoPtr2dLimitesInferiorSuperiorIncremento[2].Y;
            csg.YLabel = strsTituloRotuloXRotuloY[2];
            csg.GridlinePattern = ChartStyleGridlines.GridlinePatternEnum.Dot;
            csg.GridlineColor = Brushes.Black;
            csg.AddChartStyle(vtTextBlockTituloRotuloXRotuloY[0], vtTextBlockTituloRotuloXRotuloY[1], vtTextBlockTituloRotuloXRotuloY[2]);
            dataCollection.AddLines(csg);
        }

        public void AddChart(Brush[] vtPinceis, Canvas[] vtCanvasCTL, TextBlock[] vtTextBlockTituloRotuloXRotuloY,
            string[] strsNomesSeries, string[] strsTituloRotuloXRotuloY,
            PointCollection colecaoPtr2d1, PointCollection colecaoPtr2d2,
            PointCollection colecaoPtr2dLimitesInferiorSuperiorIncremento)
        {
            DataCollection dataCollection = new DataCollection();

            DataSeries pointsDataSeries = new DataSeries();
            pointsDataSeries.LineColor = vtPinceis[0];
            pointsDataSeries.LineThickness = 2;
            pointsDataSeries.SeriesName = strsNomesSeries[0];
            for (int i = 0; i < colecaoPtr2d1.Count; i++)
                pointsDataSeries.LineSeries.Points.Add(colecaoPtr2d1[i]);
            dataCollection.DataList.Add(pointsDataSeries);

            pointsDataSeries = new DataSeries();
            pointsDataSeries.LineColor = vtPinceis[1];
            pointsDataSeries.SeriesName = strsNomesSeries[1];
            pointsDataSeries.LineThickness = 2;
            for (int i = 0; i < colecaoPtr2d2.Count; i++)
                pointsDataSeries.LineSeries.Points.Add(colecaoPtr2d2[i]);
            dataCollection.DataList.Add(pointsDataSeries);

            ChartStyleGridlines csg = new ChartStyleGridlines();
            csg.ChartCanvas = vtCanvasCTL[0];
            csg.TextCanvas = vtCanvasCTL[1];
            csg.Title = strsTituloRotuloXRotuloY[0];
            csg.Xmin = colecaoPtr2dLimitesInferiorSuperiorIncremento[0].X;
            csg.Xmax = colecaoPtr2dLimitesInferiorSuperiorIncremento[1].X;
            csg.XTick = colecaoPtr2dLimitesInferiorSuperiorIncremento[2].X;
            csg.XLabel = strsTituloRotuloXRotuloY[1];
            csg.Ymin = colecaoPtr2dLimitesInferiorSuperiorIncremento[0].Y;
            csg.Ymax = colecaoPtr2dLimitesInferiorSuperiorIncremento[1].Y;
            csg.YTick = colecaoPtr2dLimitesInferiorSuperiorIncremento[2].Y;
            csg.YLabel = strsTituloRotuloXRotuloY[2];
            csg.GridlinePattern = ChartStyleGridlines.GridlinePatternEnum.Dot;
            csg.GridlineColor = Brushes.Black;
            csg.AddChartStyle(vtTextBlockTituloRotuloXRotuloY[0], vtTextBlockTituloRotuloXRotuloY[1], vtTextBlockTituloRotuloXRotuloY[2]);
            dataCollection.AddLines(csg);

            Legend legenda = new Legend();
            legenda.LegendCanvas = vtCanvasCTL[2];
            legenda.IsLegend = true;
            legenda.LegendPosition = Legend.LegendPositionEnum.NorthEast;
            legenda.AddLegend(csg.ChartCanvas, dataCollection);
        }

        public void AddChart(Brush[] vtPinceis, Canvas[] vtCanvasCTL, TextBlock[] vtTextBlockTituloRotuloXRotuloY,
            string[] strsNomesSeries, string[] strsTituloRotuloXRotuloY,
            PointCollection colecaoPtr2d1, PointCollection colecaoPtr2d2,
            PointCollection colecaoPtr2d3,
            PointCollection colecaoPtr2dLimitesInferiorSuperiorIncremento)
        {
            DataCollection dataCollection = new DataCollection();

            DataSeries pointsDataSeries = new DataSeries();
            pointsDataSeries.LineColor = vtPinceis[0];
            pointsDataSeries.LineThickness = 2;
            pointsDataSeries.SeriesName = strsNomesSeries[0];
            for (int i = 0; i < colecaoPtr2d1.Count; i++)
                pointsDataSeries.LineSeries.Points.Add(colecaoPtr2d1[i]);
            dataCollection.DataList.Add(pointsDataSeries);

            pointsDataSeries = new DataSeries();
            pointsDataSeries.LineColor = vtPinceis[1];
            pointsDataSeries.SeriesName = strsNomesSeries[1];
            pointsDataSeries.LineThickness = 2;
            for (int i = 0; i < colecaoPtr2d2.Count; i++)
                pointsDataSeries.LineSeries.Points.Add(colecaoPtr2d2[i]);
            dataCollection.DataList.Add(pointsDataSeries);

            pointsDataSeries = new DataSeries();
            pointsDataSeries.LineColor = vtPinceis[2];
            pointsDataSeries.SeriesName = strsNomesSeries[2];
            pointsDataSeries.LineThickness = 2;
            for (int i = 0; i < colecaoPtr2d3.Count; i++)
                pointsDataSeries.LineSeries.Points.Add(colecaoPtr2d3[i]);
            dataCollection.DataList.Add(pointsDataSeries);

            ChartStyleGridlines csg = new ChartStyleGridlines();
            csg.ChartCanvas = vtCanvasCTL[0];
            csg.TextCanvas = vtCanvasCTL[1];
            csg.Title = strsTituloRotuloXRotuloY[0];
            csg.Xmin = colecaoPtr2dLimitesInferiorSuperiorIncremento[0].X;
            csg.Xmax = colecaoPtr2dLimitesInferiorSuperiorIncremento[1].X;
            csg.XTick = colecaoPtr2dLimitesInferiorSuperiorIncremento[2].X;
            csg.XLabel = strsTituloRotuloXRotuloY[1];
            csg.Ymin = colecaoPtr2dLimitesInferiorSuperiorIncremento[0].Y;
            csg.Ymax = colecaoPtr2dLimitesInferiorSuperiorIncremento[1].Y;
            csg.YTick = colecaoPtr2dLimitesInferiorSuperiorIncremento[2].Y;
            csg.YLabel = strsTituloRotuloXRotuloY[2];
            csg.GridlinePattern = ChartStyleGridlines.GridlinePatternEnum.Dot;
            csg.GridlineColor = Brushes.Black;
            csg.AddChartStyle(vtTextBlockTituloRotuloXRotuloY[0], vtTextBlockTituloRotuloXRotuloY[1], vtTextBlockTituloRotuloXRotuloY[2]);
            dataCollection.AddLines(csg);

            Legend legenda = new Legend();
            legenda.LegendCanvas = vtCanvasCTL[2];
            legenda.IsLegend = true;
            legenda.LegendPosition = Legend.LegendPositionEnum.NorthEast;
            legenda.AddLegend(csg.ChartCanvas, dataCollection);
        }

        public void AddChart(Brush[] vtPinceis, Canvas[] vtCanvasChartTextLegend, TextBlock[] vtTextBlockTituloRotuloXRotuloY,
            string[] strsNomesSeries, string[] strsTituloRotuloXRotuloY,
            Point3DCollection colecaoPtr3dXY1Y2,
            PointCollection colecaoPtr2dLimitesInferiorSuperiorIncremento)
        {
            DataCollection dataCollection = new DataCollection();

            DataSeries pointsDataSeries = new DataSeries();
            pointsDataSeries.LineColor = vtPinceis[0];
            pointsDataSeries.LineThickness = 2;
            pointsDataSeries.SeriesName = strsNomesSeries[0];
            PointCollection ptr2d = CConverte.ToPointCollection(colecaoPtr3dXY1Y2, 1, 2);
            for (int i = 0; i < colecaoPtr3dXY1Y2.Count; i++)
                pointsDataSeries.LineSeries.Points.Add(ptr2d[i]);
            dataCollection.DataList.Add(pointsDataSeries);

            pointsDataSeries = new DataSeries();
            pointsDataSeries.LineColor = vtPinceis[1];
            pointsDataSeries.LineThickness = 2;
            pointsDataSeries.SeriesName = strsNomesSeries[1];
            ptr2d = CConverte.ToPointCollection(colecaoPtr3dXY1Y2, 1, 3);
            for (int i = 0; i < colecaoPtr3dXY1Y2.Count; i++)
                pointsDataSeries.LineSeries.Points.Add(ptr2d[i]);
            dataCollection.DataList.Add(pointsDataSeries);

            ChartStyleGridlines csg = new ChartStyleGridlines();
            csg.ChartCanvas = vtCanvasChartTextLegend[0];
            csg.TextCanvas = vtCanvasChartTextLegend[1];
            csg.Title = strsTituloRotuloXRotuloY[0];
            csg.Xmin = colecaoPtr2dLimitesInferiorSuperiorIncremento[0].X;
            csg.Xmax = colecaoPtr2dLimitesInferiorSuperiorIncremento[1].X;
            csg.XTick = colecaoPtr2dLimitesInferiorSuperiorIncremento[2].X;
            csg.XLabel = strsTituloRotuloXRotuloY[1];
            csg.Ymin = colecaoPtr2dLimitesInferiorSuperiorIncremento[0].Y;
            csg.Ymax = colecaoPtr2dLimitesInferiorSuperiorIncremento[1].Y;
            csg.YTick = colecaoPtr2dLimitesInferiorSuperiorIncremento[2].Y;
            csg.YLabel = strsTituloRotuloXRotuloY[2];
            csg.GridlinePattern = ChartStyleGridlines.GridlinePatternEnum.Dot;
            csg.GridlineColor = Brushes.Black;
            csg.AddChartStyle(vtTextBlockTituloRotuloXRotuloY[0], vtTextBlockTituloRotuloXRotuloY[1], vtTextBlockTituloRotuloXRotuloY[2]);
            dataCollection.AddLines(csg);

            Legend legenda = new Legend();
            legenda.LegendCanvas = vtCanvasChartTextLegend[2];
            legenda.IsLegend = true;
            legenda.LegendPosition = Legend.LegendPositionEnum.NorthEast;
            legenda.AddLegend(csg.ChartCanvas, dataCollection);
        }
        #endregion

        #region Métodos idênticos para System.Widows.Forms.DataVisualization.Charting
        #region Para curvas
        /// <summary>
        /// Series are recreated on each call, so points never pile up across redraws. The arrays in
        /// the kit are indexed per series and must be at least as long as vtTiposSerie.
        /// </summary>
        public static void DesenhaCurvas(kitCharts kitcEntrada, System.Windows.Forms.DataVisualization.Charting.Chart chartEntrada)
        {

            chartEntrada.Series.Clear();
            for (int i = 0; i < kitcEntrada.vtTiposSerie.Length; i++)
                chartEntrada.Series.Add(String.Format("Serie{0}", i + 1));
            int j;
            for (int i = 0; i < chartEntrada.Series.Count; i++)
            {
                chartEntrada.Series[i].ChartType = kitcEntrada.vtTiposSerie[i];
                chartEntrada.Series[i].Color = kitcEntrada.vtCoresSeries[i];
                chartEntrada.Series[i].BorderWidth = kitcEntrada.vtiLarguraSeries[i];
                if (null != kitcEntrada.Legenda)
                    chartEntrada.Series[i].LegendText = kitcEntrada.strsLegendasSeries[i];
            }
            for (int i = 0; i < kitcEntrada.vtColecoesPtr2dSeries.Length; i++)
            {
                for (j = 0; j < kitcEntrada.vtColecoesPtr2dSeries[i].Count; j++)
                    chartEntrada.Series[i].Points.AddXY(
                        kitcEntrada.vtColecoesPtr2dSeries[i][j].X,
                        kitcEntrada.vtColecoesPtr2dSeries[i][j].Y);
            }

            System.Windows.Point maxg = PontoSuperiorGrafico(kitcEntrada, true);

            GraficosFormatacao(maxg, kitcEntrada, chartEntrada);

            chartEntrada.ChartAreas[0].AxisX.MajorGrid.Enabled = true;
            chartEntrada.ChartAreas[0].AxisY.MajorGrid.Enabled = true;

            chartEntrada.Update();
        }

        /// <summary>
        /// Series 0 holds the data and series 1 the polynomial value at each data X, so the kit
        /// must define at least two series.
        /// </summary>
        public static void DesenhaPontosCurva(kitCharts kitcEntrada, System.Windows.Forms.DataVisualization.Charting.Chart chartEntrada, double[] vtrCoeficientes, fdToR_RArray1DR polinomio)
        {

            chartEntrada.Series.Clear();
            for (int i = 0; i < kitcEntrada.vtTiposSerie.Length; i++)
                chartEntrada.Series.Add(String.Format("Serie{0}", i + 1));
            for (int i = 0; i < chartEntrada.Series.Count; i++)
            {
                chartEntrada.Series[i].ChartType = kitcEntrada.vtTiposSerie[i];
                chartEntrada.Series[i].Color = kitcEntrada.vtCoresSeries[i];
                chartEntrada.Series[i].BorderWidth = kitcEntrada.vtiLarguraSeries[i];
                if (null != kitcEntrada.Legenda)
                    chartEntrada.Series[i].LegendText = kitcEntrada.strsLegendasSeries[i];
            }

            double[] itrValoresCurva = new double[kitcEntrada.colecaoPtr2dSerie.Count];
            double x;
            for (int i = 0; i < kitcEntrada.colecaoPtr2dSerie.Count; i++)
            {
                x = kitcEntrada.colecaoPtr2dSerie[i].X;
                chartEntrada.Series[0].Points.AddXY(x, kitcEntrada.colecaoPtr2dSerie[i].Y);
                chartEntrada.Series[1].Points.AddXY(x, polinomio(x, vtrCoeficientes));
            }

            System.Windows.Point maxg = PontoSuperiorGrafico(kitcEntrada, true);

            GraficosFormatacao(maxg, kitcEntrada, chartEntrada);

            chartEntrada.ChartAreas[0].AxisX.MajorGrid.Enabled = true;
            chartEntrada.ChartAreas[0].AxisY.MajorGrid.Enabled = true;

            chartEntrada.Update();
        }
        #endregion

        /// <summary>
        /// Sets the axis scale per plot type and adds only points a log axis can show: Y &gt; 0
        /// under log-Y, and X and Y &gt; 0 under log-log. Any other type returns before the
        /// formatting is applied.
        /// </summary>
        public static void DesenhaCurvas_LMD(kitCharts kitcEntrada, System.Windows.Forms.DataVisualization.Charting.Chart chartEntrada)
        {

            chartEntrada.Series.Clear();
            for (int i = 0; i < kitcEntrada.vtTiposSerie.Length; i++)
                chartEntrada.Series.Add(String.Format("Serie{0}", i + 1));
            int j;
            for (int i = 0; i < chartEntrada.Series.Count; i++)
            {
                chartEntrada.Series[i].ChartType = kitcEntrada.vtTiposSerie[i];
                chartEntrada.Series[i].Color = kitcEntrada.vtCoresSeries[i];
                chartEntrada.Series[i].BorderWidth = kitcEntrada.vtiLarguraSeries[i];
                if (null != kitcEntrada.Legenda)
                    chartEntrada.Series[i].LegendText = kitcEntrada.strsLegendasSeries[i];
            }

            System.Windows.Point minLim = new System.Windows.Point(CConverte.ToDouble(kitcEntrada.vtColecoesPtr2dSeries, true, CEstatistica.Minimo),
                                                    CConverte.ToDouble(kitcEntrada.vtColecoesPtr2dSeries, false, CEstatistica.Minimo));
            System.Windows.Point maxLim = new System.Windows.Point(CConverte.ToDouble(kitcEntrada.vtColecoesPtr2dSeries, true, CEstatistica.Maximo),
                                                    CConverte.ToDouble(kitcEntrada.vtColecoesPtr2dSeries, false, CEstatistica.Maximo));

            double xming = 0;
            double xmaxg = 0;
            double yming = 0;
            double ymaxg = 0;

            if (kitcEntrada.enumTipoGrafico == EnumTipoGrafico.Linear)
            {
                chartEntrada.ChartAreas[0].AxisX.IsLogarithmic = false;
                chartEntrada.ChartAreas[0].AxisY.IsLogarithmic = false;
                xming = kitcEntrada.ptrInicial.X;
                xmaxg = kitcEntrada.ptrInicial.X;
                while (xmaxg < maxLim.X)
                {
                    xmaxg += kitcEntrada.sizerIncrementos.Width;
                }
                yming = kitcEntrada.ptrInicial.Y;
                ymaxg = kitcEntrada.ptrInicial.Y;
                while (ymaxg < maxLim.Y)
                {
                    ymaxg += kitcEntrada.sizerIncrementos.Height;
                }

                for (int i = 0; i < chartEntrada.Series.Count; i++)
                {
                    for (j = 0; j < kitcEntrada.vtColecoesPtr2dSeries[i].Count; j++)
                        chartEntrada.Series[i].Points.AddXY(
                            kitcEntrada.vtColecoesPtr2dSeries[i][j].X,
                            kitcEntrada.vtColecoesPtr2dSeries[i][j].Y);
                }
            }
            else if (kitcEntrada.enumTipoGrafico == EnumTipoGrafico.MonologY)
            {
                chartEntrada.ChartAreas[0].AxisX.IsLogarithmic = false;
                chartEntrada.ChartAreas[0].AxisY.IsLogarithmic = true;
                chartEntrada.ChartAreas[0].AxisY.LogarithmBase = 10;
                xming = kitcEntrada.ptrInicial.X;
                xmaxg = kitcEntrada.ptrInicial.X;
                while (xmaxg < maxLim.X)
                {
                    xmaxg += kitcEntrada.sizerIncrementos.Width;
                }
                // Under log-Y, the Y start is snapped to powers of ten around the initial value.
                // The maximum then grows tenfold until it covers the data.
                yming = CMatematica.ArredondaPot10IgualOuMenor(kitcEntrada.ptrInicial.Y);
                ymaxg = CMatematica.ArredondaPot10IgualOuMaior(kitcEntrada.ptrInicial.Y);
                while (ymaxg < maxLim.Y)
                {
                    ymaxg = ymaxg * 10;
                }

                for (int i = 0; i < chartEntrada.Series.Count; i++)
                {
                    for (j = 0; j < kitcEntrada.vtColecoesPtr2dSeries[i].Count; j++)
                    {
                        double y = kitcEntrada.vtColecoesPtr2dSeries[i][j].Y;
                        if (y > 0)
                            chartEntrada.Series[i].Points.AddXY(
                                kitcEntrada.vtColecoesPtr2dSeries[i][j].X, y);
                    }
                }
            }
            else if (kitcEntrada.enumTipoGrafico == EnumTipoGrafico.Dilog)
            {
                chartEntrada.ChartAreas[0].AxisX.IsLogarithmic = true;
                chartEntrada.ChartAreas[0].AxisX.LogarithmBase = 10;
                chartEntrada.ChartAreas[0].AxisY.IsLogarithmic = true;
                chartEntrada.ChartAreas[0].AxisY.LogarithmBase = 10;
                xming = kitcEntrada.ptrInicial.X;
                xmaxg = kitcEntrada.ptrInicial.X;
                while (xmaxg < maxLim.X)
                {
                    xmaxg = xmaxg * 10;
                }
                yming = kitcEntrada.ptrInicial.Y;
                ymaxg = kitcEntrada.ptrInicial.Y;
                while (ymaxg < maxLim.Y)
                {
                    ymaxg = ymaxg * 10;
                }
                double x, y;
                for (int i = 0; i < chartEntrada.Series.Count; i++)
                {
                    for (j = 0; j < kitcEntrada.vtColecoesPtr2dSeries[i].Count; j++)
                    {
                        x = kitcEntrada.vtColecoesPtr2dSeries[i][j].X;
                        y = kitcEntrada.vtColecoesPtr2dSeries[i][j].Y;
                        if (x > 0 && y > 0)
                            chartEntrada.Series[i].Points.AddXY(x, y);
                    }
                }
            }
            else
                return;

            GraficosFormatacao(new System.Windows.Point(xmaxg, ymaxg), kitcEntrada, chartEntrada);

            chartEntrada.ChartAreas[0].AxisX.MajorGrid.Enabled = true;
            chartEntrada.ChartAreas[0].AxisY.MajorGrid.Enabled = true;

            chartEntrada.ChartAreas[0].RecalculateAxesScale();
            chartEntrada.Update();
        }

        /// <summary>
        /// Draws with the default grid settings, then overrides the four grid flags in the order
        /// minor X, minor Y, major X, major Y. The array must hold at least four values.
        /// </summary>
        public static void DesenhaPontosRetas_LMD(kitCharts kitcEntrada, System.Windows.Forms.DataVisualization.Charting.Chart chartEntrada, bool[] vtboolLinhasGrade_xmenor_ymenor_xmaior_ymaior)
        {

            DesenhaPontosRetas_LMD(kitcEntrada, chartEntrada);

            chartEntrada.ChartAreas[0].AxisX.MinorGrid.Enabled = vtboolLinhasGrade_xmenor_ymenor_xmaior_ymaior[0];
            chartEntrada.ChartAreas[0].AxisY.MinorGrid.Enabled = vtboolLinhasGrade_xmenor_ymenor_xmaior_ymaior[1];

            chartEntrada.ChartAreas[0].AxisX.MajorGrid.Enabled = vtboolLinhasGrade_xmenor_ymenor_xmaior_ymaior[2];
            chartEntrada.ChartAreas[0].AxisY.MajorGrid.Enabled = vtboolLinhasGrade_xmenor_ymenor_xmaior_ymaior[3];

            chartEntrada.ChartAreas[0].RecalculateAxesScale();
            chartEntrada.Update();
        }

        /// <summary>
        /// Método que apresenta os pontos e as retas do tipo de gráfico no Chart
        /// </summary>
        /// <param name="kitcEntrada">Kit que contém as colecoes de dados e as propriedades dos gráficos</param>
        /// <param name="chartEntrada">Objeto que receberá os dados, em princípio passado por referência</param>
        public static void DesenhaPontosRetas_LMD(kitCharts kitcEntrada, System.Windows.Forms.DataVisualization.Charting.Chart chartEntrada)
        {
            chartEntrada.Series.Clear();
            for (int i = 0; i < kitcEntrada.vtTiposSerie.Length; i++)
                chartEntrada.Series.Add(String.Format("Serie{0}", i + 1));
            for (int i = 0; i < chartEntrada.Series.Count; i++)
            {
                chartEntrada.Series[i].ChartType = kitcEntrada.vtTiposSerie[i];
                chartEntrada.Series[i].Color = kitcEntrada.vtCoresSeries[i];
                chartEntrada.Series[i].BorderWidth = kitcEntrada.vtiLarguraSeries[i];
                if (null != kitcEntrada.Legenda)
                    chartEntrada.Series[i].LegendText = kitcEntrada.strsLegendasSeries[i];
            }

            //pontos
            int size = 0;
            int j;
            for (int i = 0; i < kitcEntrada.vtColecoesPtr2dSeries.Length; i++)
            {
                if (kitcEntrada.vtTiposSerie[i] == System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Point)
                {
                    size++;
                    for (j = 0; j < kitcEntrada.vtColecoesPtr2dSeries[i].Count; j++)
                        chartEntrada.Series[i].Points.AddXY(
                        kitcEntrada.vtColecoesPtr2dSeries[i][j].X, kitcEntrada.vtColecoesPtr2dSeries[i][j].Y);
                }
            }

            //máximos e mínimos
            System.Windows.Point minLim = CConverte.ToPointWPF(kitcEntrada.vtColecoesPtr2dSeries, Math.Min);
            System.Windows.Point maxLim = CConverte.ToPointWPF(kitcEntrada.vtColecoesPtr2dSeries, Math.Max);

            //Arredondamento dos mínimos dos eixos
            chartEntrada.ChartAreas[0].AxisX.Minimum = Math.Round(kitcEntrada.ptrInicial.X, kitcEntrada.ptNCasasDecimais.X);
            chartEntrada.ChartAreas[0].AxisY.Minimum = Math.Round(kitcEntrada.ptrInicial.Y, kitcEntrada.ptNCasasDecimais.Y);

            double xmin = 0;
            double ymin = 0;
            // The step for extending a fitted line is 1/1000 of the data X range. The walks below
            // move X by this step until Y reaches the top of the grid.
            double decmx = (maxLim.X - minLim.X) / 1000;
            double xmax = 0;
            double ymax = 0;
            double xming = 0;
            double yming = 0;
            double xmaxg = 0;
            double ymaxg = 0;
            double inclinacao = 0;
            double intercepcao = 0;



            System.Windows.Point[] ptrf;
            System.Windows.Media.PointCollection colecaoPtr2d;
            for (int i = 0; i < kitcEntrada.vtColecoesPtr2dSeries.Length; i++)
            {
                colecaoPtr2d = CConverte.ToPointCollection(kitcEntrada.vtColecoesPtr2dSeries, i + 1);
                inclinacao = CRegressaoLinear.Inclinacao(kitcEntrada.enumTipoGrafico, new CPointCollection(colecaoPtr2d));
                intercepcao = CRegressaoLinear.Intercepcao(kitcEntrada.enumTipoGrafico, new CPointCollection(colecaoPtr2d));
                if (kitcEntrada.enumTipoGrafico == EnumTipoGrafico.Linear)
                {
                    xming = kitcEntrada.ptrInicial.X;
                    xmaxg = kitcEntrada.ptrInicial.X;
                    while (xmaxg < maxLim.X)
                    {
                        xmaxg += kitcEntrada.sizerIncrementos.Width;
                    }
                    yming = kitcEntrada.ptrInicial.Y;
                    ymaxg = kitcEntrada.ptrInicial.Y;
                    while (ymaxg < maxLim.Y)
                    {
                        ymaxg += kitcEntrada.sizerIncrementos.Height;
                    }
                    // For a non-negative slope, the line starts at the grid minimum X and extends
                    // right. For a negative slope, it starts at the grid maximum X and extends
                    // left.
                    if (inclinacao >= 0)
                    {
                        xmin = xming;
                        // A constant series, a zero slope or a zero step would keep the extending
                        // walk from reaching the top. Such a line is drawn flat across the grid instead.
                        if (CMatematica.EFuncaoConstante(colecaoPtr2d) || inclinacao == 0 || decmx == 0)
                        {
                            xmax = xmaxg;
                            ymin = ymax = intercepcao;
                        }
                        else
                        {
                            ymin = CMatematica.FuncaoPrimeiroGrau(inclinacao, intercepcao, xmin);
                            xmax = maxLim.X;
                            do
                            {
                                ymax = CMatematica.FuncaoPrimeiroGrau(inclinacao, intercepcao, xmax);
                                // The walk steps until the line value reaches ymaxg. The slope
                                // here is positive, so it always ends.
                                xmax += decmx;
                            } while (ymax < ymaxg);
                        }
                    }
                    else
                    {
                        xmax = xmaxg;
                        if (CMatematica.EFuncaoConstante(colecaoPtr2d))
                        {
                            xmin = xming;
                            ymin = ymax = intercepcao;
                        }
                        else
                        {
                            ymax = CMatematica.FuncaoPrimeiroGrau(inclinacao, intercepcao, xmax);
                            xmin = minLim.X;
                            do
                            {
                                ymin = CMatematica.FuncaoPrimeiroGrau(inclinacao, intercepcao, xmin);
                                xmin -= decmx;
                            } while (ymin < ymaxg);
                        }
                    }

                }
                else if (kitcEntrada.enumTipoGrafico == EnumTipoGrafico.MonologX)
                {
                    chartEntrada.ChartAreas[0].AxisX.IsLogarithmic = true;
                    chartEntrada.ChartAreas[0].AxisX.LogarithmBase = 10;
                    xming = kitcEntrada.ptrInicial.X;
                    xmaxg = kitcEntrada.ptrInicial.X;
                    while (xmaxg < maxLim.X)
                    {
                        xmaxg *= chartEntrada.ChartAreas[0].AxisX.LogarithmBase;
                    }
                    yming = kitcEntrada.ptrInicial.Y;
                    ymaxg = kitcEntrada.ptrInicial.Y;
                    while (ymaxg < maxLim.Y)
                    {
                        ymaxg += kitcEntrada.sizerIncrementos.Height;
                    }
                    if (inclinacao >= 0)
                    {
                        xmin = xming;
                        ymin = CMatematica.FuncaoExponencial(inclinacao, intercepcao, xmin);
                        xmax = maxLim.X;
                        do
                        {
                            ymax = CMatematica.FuncaoExponencial(inclinacao, intercepcao, xmax);
                            xmax += decmx;
                        } while (ymax < ymaxg && inclinacao > 0);
                    }
                    else
                    {
                        xmax = xmaxg;
                        ymax = CMatematica.FuncaoExponencial(inclinacao, intercepcao, xmax);
                        xmin = minLim.X;
                        do
                        {
                            ymin = CMatematica.FuncaoExponencial(inclinacao, intercepcao, xmin);
                            xmin -= decmx;
                        } while (ymin < ymaxg);
                    }
                }
                else if (kitcEntrada.enumTipoGrafico == EnumTipoGrafico.MonologY)
                {
                    chartEntrada.ChartAreas[0].AxisY.IsLogarithmic = true;
                    chartEntrada.ChartAreas[0].AxisY.LogarithmBase = 10;
                    xming = kitcEntrada.ptrInicial.X;
                    xmaxg = kitcEntrada.ptrInicial.X;
                    while (xmaxg < maxLim.X)
                    {
                        xmaxg += kitcEntrada.sizerIncrementos.Width;
                    }
                    yming = kitcEntrada.ptrInicial.Y;
                    ymaxg = kitcEntrada.ptrInicial.Y;
                    while (ymaxg < maxLim.Y)
                    {
                        ymaxg = ymaxg * 10;
                    }
                    if (inclinacao >= 0)
                    {
                        xmin = xming;
                        ymin = CMatematica.FuncaoExponencial(inclinacao, intercepcao, xmin);
                        xmax = maxLim.X;
                        do
                        {
                            ymax = CMatematica.FuncaoExponencial(inclinacao, intercepcao, xmax);
                            xmax += decmx;
                        } while (ymax < ymaxg && inclinacao > 0);
                    }
                    else
                    {
                        xmax = xmaxg;
                        ymax = CMatematica.FuncaoExponencial(inclinacao, intercepcao, xmax);
                        xmin = minLim.X;
                        do
                        {
                            ymin = CMatematica.FuncaoExponencial(inclinacao, intercepcao, xmin);
                            xmin -= decmx;
                        } while (ymin < ymaxg);
                    }
                }
                else if (kitcEntrada.enumTipoGrafico == EnumTipoGrafico.Dilog)
                {
                    chartEntrada.ChartAreas[0].AxisX.IsLogarithmic = true;
                    chartEntrada.ChartAreas[0].AxisX.LogarithmBase = 10;
                    chartEntrada.ChartAreas[0].AxisY.IsLogarithmic = true;
                    chartEntrada.ChartAreas[0].AxisY.LogarithmBase = 10;
                    xming = kitcEntrada.ptrInicial.X;
                    xmaxg = kitcEntrada.ptrInicial.X;
                    while (xmaxg < maxLim.X)
                    {
                        xmaxg = xmaxg * 10;
                    }
                    yming = kitcEntrada.ptrInicial.Y;
                    ymaxg = kitcEntrada.ptrInicial.Y;
                    while (ymaxg < maxLim.Y)
                    {
                        ymaxg = ymaxg * 10;
                    }
                    if (inclinacao >= 0)
                    {
                        xmin = xming;
                        ymin = CMatematica.FuncaoPotencial(inclinacao, intercepcao, xmin);
                        xmax = maxLim.X;
                        do
                        {
                            ymax = CMatematica.FuncaoPotencial(inclinacao, intercepcao, xmax);
                            xmax += decmx;
                        } while (ymax < ymaxg && inclinacao > 0);
                    }
                    else
                    {
                        xmax = xmaxg;
                        ymax = CMatematica.FuncaoPotencial(inclinacao, intercepcao, xmax);
                        xmin = minLim.X;
                        // Under log-log, X must stay positive. The walk backs off one step and
                        // stops before reaching zero or below.
                        do
                        {
                            xmin -= decmx;
                            if (xmin <= 0)
                            {
                                xmin += decmx;
                                break;
                            }
                            ymin = CMatematica.FuncaoPotencial(inclinacao, intercepcao, xmin);
                        } while (ymin < ymaxg);
                    }
                }

                // Each fitted line is drawn from its two end points only; the chart joins them.
                ptrf = new System.Windows.Point[2] { new System.Windows.Point(xmin, ymin), new System.Windows.Point(xmax, ymax) };
                for (j = 0; j < ptrf.Length; j++)
                    chartEntrada.Series[size + i].Points.AddXY(ptrf[j].X, ptrf[j].Y);
            }


            GraficosFormatacao(new System.Windows.Point(xmaxg, ymaxg), kitcEntrada, chartEntrada);

            chartEntrada.ChartAreas[0].AxisX.MajorGrid.Enabled = true;
            chartEntrada.ChartAreas[0].AxisX.MinorGrid.Enabled = true;
            chartEntrada.ChartAreas[0].AxisY.MajorGrid.Enabled = true;
            chartEntrada.ChartAreas[0].AxisY.MinorGrid.Enabled = true;

            chartEntrada.ChartAreas[0].RecalculateAxesScale();
            chartEntrada.Update();
        }

        public static void DesenhaPontosDuasCurvas_LMD(kitCharts kitcEntrada, System.Windows.Forms.DataVisualization.Charting.Chart chartEntrada)
        {

            chartEntrada.Series.Clear();
            for (int i = 0; i < kitcEntrada.vtTiposSerie.Length; i++)
                chartEntrada.Series.Add(String.Format("Serie{0}", i + 1));
            for (int i = 0; i < chartEntrada.Series.Count; i++)
            {
                chartEntrada.Series[i].ChartType = kitcEntrada.vtTiposSerie[i];
                chartEntrada.Series[i].Color = kitcEntrada.vtCoresSeries[i];
                chartEntrada.Series[i].BorderWidth = kitcEntrada.vtiLarguraSeries[i];
                if (null != kitcEntrada.Legenda)
                    chartEntrada.Series[i].LegendText = kitcEntrada.strsLegendasSeries[i];
            }

            int j;
            for (int i = 0; i < chartEntrada.Series.Count; i++)
            {
                for (j = 0; j < kitcEntrada.vtColecoesPtr2dSeries[i].Count; j++)
                    chartEntrada.Series[i].Points.AddXY(
                        kitcEntrada.vtColecoesPtr2dSeries[i][j].X,
                        kitcEntrada.vtColecoesPtr2dSeries[i][j].Y);
            }

            System.Windows.Point minLim = new System.Windows.Point(CConverte.ToDouble(kitcEntrada.vtColecoesPtr2dSeries, true, CEstatistica.Minimo),
                                                    CConverte.ToDouble(kitcEntrada.vtColecoesPtr2dSeries, false, CEstatistica.Minimo));
            System.Windows.Point maxLim = new System.Windows.Point(CConverte.ToDouble(kitcEntrada.vtColecoesPtr2dSeries, true, CEstatistica.Maximo),
                                                    CConverte.ToDouble(kitcEntrada.vtColecoesPtr2dSeries, false, CEstatistica.Maximo));

            double xming = 0;
            double xmaxg = 0;
            double yming = 0;
            double ymaxg = 0;

            if (kitcEntrada.enumTipoGrafico == EnumTipoGrafico.Linear)
            {
                xming = kitcEntrada.ptrInicial.X;
                xmaxg = kitcEntrada.ptrInicial.X;
                while (xmaxg < maxLim.X)
                {
                    xmaxg += kitcEntrada.sizerIncrementos.Width;
                }
                yming = kitcEntrada.ptrInicial.Y;
                ymaxg = kitcEntrada.ptrInicial.Y;
                while (ymaxg < maxLim.Y)
                {
                    ymaxg += kitcEntrada.sizerIncrementos.Height;
                }
            }
            else if (kitcEntrada.enumTipoGrafico == EnumTipoGrafico.MonologY)
            {
                chartEntrada.ChartAreas[0].AxisY.IsLogarithmic = true;
                chartEntrada.ChartAreas[0].AxisY.LogarithmBase = 10;
                xming = kitcEntrada.ptrInicial.X;
                xmaxg = kitcEntrada.ptrInicial.X;
                while (xmaxg < maxLim.X)
                {
                    xmaxg += kitcEntrada.sizerIncrementos.Width;
                }
                yming = CMatematica.ArredondaPot10IgualOuMenor(kitcEntrada.ptrInicial.Y);
                ymaxg = CMatematica.ArredondaPot10IgualOuMaior(kitcEntrada.ptrInicial.Y);
                while (ymaxg < maxLim.Y)
                {
                    ymaxg = ymaxg * 10;
                }
            }
            else if (kitcEntrada.enumTipoGrafico == EnumTipoGrafico.Dilog)
            {
                chartEntrada.ChartAreas[0].AxisX.IsLogarithmic = true;
                chartEntrada.ChartAreas[0].AxisX.LogarithmBase = 10;
                chartEntrada.ChartAreas[0].AxisY.IsLogarithmic = true;
                chartEntrada.ChartAreas[0].AxisY.LogarithmBase = 10;
                xming = kitcEntrada.ptrInicial.X;
                xmaxg = kitcEntrada.ptrInicial.X;
                while (xmaxg < maxLim.X)
                {
                    xmaxg = xmaxg * 10;
                }
                yming = kitcEntrada.ptrInicial.Y;
                ymaxg = kitcEntrada.ptrInicial.Y;
                while (ymaxg < maxLim.Y)
                {
                    ymaxg = ymaxg * 10;
                }
            }
            else
                return;

            GraficosFormatacao(new System.Windows.Point(xmaxg, ymaxg), kitcEntrada, chartEntrada);


            chartEntrada.ChartAreas[0].AxisX.MajorGrid.Enabled = true;
            chartEntrada.ChartAreas[0].AxisY.MajorGrid.Enabled = true;

            chartEntrada.ChartAreas[0].RecalculateAxesScale();
            chartEntrada.Update();
        }

        /// <summary>
        /// Steps from the initial point by the primary increments until the rounded data maximum is
        /// covered. A zero or negative increment never ends.
        /// </summary>
        private static System.Windows.Point PontoSuperiorGrafico(kitCharts kitcEntrada, bool bVetorPontos)
        {
            System.Windows.Point maxLim = new System.Windows.Point(CConverte.ToDouble(kitcEntrada.vtColecoesPtr2dSeries, true, CEstatistica.Maximo),
                                                    CConverte.ToDouble(kitcEntrada.vtColecoesPtr2dSeries, false, CEstatistica.Maximo));

            maxLim = new System.Windows.Point(Math.Round(maxLim.X, kitcEntrada.ptNCasasDecimais.X), Math.Round(maxLim.Y, kitcEntrada.ptNCasasDecimais.Y));
            double xmaxg = kitcEntrada.ptrInicial.X;
            while (xmaxg < maxLim.X)
            {
                xmaxg += kitcEntrada.sizerIncrementos.Width;
            }
            double ymaxg = kitcEntrada.ptrInicial.Y;
            while (ymaxg < maxLim.Y)
            {
                ymaxg += kitcEntrada.sizerIncrementos.Height;
            }
            return new System.Windows.Point(xmaxg, ymaxg);
        }

        /// <summary>
        /// Log axes take raw values, because rounding to a fixed number of decimals could turn a
        /// small log bound into zero, which a log axis rejects. Linear axes are rounded to the
        /// kit's decimals.
        /// </summary>
        private static void GraficosFormatacao(System.Windows.Point ptrMaxSeries, kitCharts kitcEntrada, System.Windows.Forms.DataVisualization.Charting.Chart chartEntrada)
        {
            //Formatação do gráfico.
            chartEntrada.Titles[0].Text = kitcEntrada.strTitulo;
            chartEntrada.Titles[0].Font = kitcEntrada.fonteTitulos;
            chartEntrada.ChartAreas[0].AxisX.Title = kitcEntrada.strTituloX;
            chartEntrada.ChartAreas[0].AxisX.TitleFont = kitcEntrada.fonteTitulos;
            chartEntrada.ChartAreas[0].AxisX.LabelStyle.Font = kitcEntrada.fonteTitulos;
            chartEntrada.ChartAreas[0].AxisX.IsLabelAutoFit = true;
            chartEntrada.ChartAreas[0].AxisX.LabelAutoFitStyle = System.Windows.Forms.DataVisualization.Charting.LabelAutoFitStyles.StaggeredLabels;
            chartEntrada.ChartAreas[0].AxisX.Interval = (chartEntrada.ChartAreas[0].AxisX.IsLogarithmic) ? kitcEntrada.sizerIncrementos.Width : Math.Round(kitcEntrada.sizerIncrementos.Width, kitcEntrada.ptNCasasDecimais.X);
            chartEntrada.ChartAreas[0].AxisX.Minimum = (chartEntrada.ChartAreas[0].AxisX.IsLogarithmic) ? kitcEntrada.ptrInicial.X : Math.Round(kitcEntrada.ptrInicial.X, kitcEntrada.ptNCasasDecimais.X);
            chartEntrada.ChartAreas[0].AxisX.Maximum = (chartEntrada.ChartAreas[0].AxisX.IsLogarithmic) ? ptrMaxSeries.X : Math.Round(ptrMaxSeries.X, kitcEntrada.ptNCasasDecimais.X);
            chartEntrada.ChartAreas[0].AxisY.Title = kitcEntrada.strTituloY;
            chartEntrada.ChartAreas[0].AxisY.TitleFont = kitcEntrada.fonteTitulos;
            chartEntrada.ChartAreas[0].AxisY.IsLabelAutoFit = true;
            chartEntrada.ChartAreas[0].AxisY.LabelStyle.Font = kitcEntrada.fonteTitulos;
            chartEntrada.ChartAreas[0].AxisY.LabelAutoFitStyle = System.Windows.Forms.DataVisualization.Charting.LabelAutoFitStyles.StaggeredLabels;
            chartEntrada.ChartAreas[0].AxisY.LabelAutoFitMinFontSize = 5;
            chartEntrada.ChartAreas[0].AxisY.Interval = (chartEntrada.ChartAreas[0].AxisY.IsLogarithmic) ? kitcEntrada.sizerIncrementos.Height : Math.Round(kitcEntrada.sizerIncrementos.Height, kitcEntrada.ptNCasasDecimais.Y);
            chartEntrada.ChartAreas[0].AxisY.Minimum = (chartEntrada.ChartAreas[0].AxisY.IsLogarithmic) ? kitcEntrada.ptrInicial.Y : Math.Round(kitcEntrada.ptrInicial.Y, kitcEntrada.ptNCasasDecimais.Y);
            chartEntrada.ChartAreas[0].AxisY.Maximum = (chartEntrada.ChartAreas[0].AxisY.IsLogarithmic) ? ptrMaxSeries.Y : Math.Round(ptrMaxSeries.Y, kitcEntrada.ptNCasasDecimais.Y);

            chartEntrada.ChartAreas[0].BorderDashStyle = System.Windows.Forms.DataVisualization.Charting.ChartDashStyle.Solid;
            chartEntrada.ChartAreas[0].AxisX.MinorGrid.Interval = Math.Round(kitcEntrada.sizerIncrementosSecundarios.Width, kitcEntrada.ptNCasasDecimais.X);
            chartEntrada.ChartAreas[0].AxisX.MinorGrid.LineColor = kitcEntrada.corLinhasSecundarias;
            chartEntrada.ChartAreas[0].AxisX.MinorGrid.Enabled = kitcEntrada.bLinhasSecundarias;
            chartEntrada.ChartAreas[0].AxisY.MinorGrid.Interval = Math.Round(kitcEntrada.sizerIncrementosSecundarios.Height, kitcEntrada.ptNCasasDecimais.Y);
            chartEntrada.ChartAreas[0].AxisY.MinorGrid.LineColor = kitcEntrada.corLinhasSecundarias;
            chartEntrada.ChartAreas[0].AxisY.MinorGrid.Enabled = kitcEntrada.bLinhasSecundarias;
        }

        /// <summary>
        /// Método que desenha os gráficos de um vetor de pontos e o respectivo gráfico
        /// </summary>
        /// <param name="kitcEntrada">Tupla do tipo struct com todos os itens do gráfico</param>
        /// <param name="chartEntrada">Controle do tipo Chart que dará forma ao gráfico</param>
        public static void DesenhaGraficosPontoReta_VTPTR(kitCharts kitcEntrada, System.Windows.Forms.DataVisualization.Charting.Chart chartEntrada)
        {
            chartEntrada.Series.Clear();
            for (int i = 0; i < kitcEntrada.vtTiposSerie.Length; i++)
                chartEntrada.Series.Add(String.Format("Serie{0}", i + 1));
            for (int i = 0; i < chartEntrada.Series.Count; i++)
            {
                chartEntrada.Series[i].ChartType = kitcEntrada.vtTiposSerie[i];
                chartEntrada.Series[i].Color = kitcEntrada.vtCoresSeries[i];
                chartEntrada.Series[i].BorderWidth = kitcEntrada.vtiLarguraSeries[i];
                if (null != kitcEntrada.Legenda)
                    chartEntrada.Series[i].LegendText = kitcEntrada.strsLegendasSeries[i];
            }
            int j;
            for (int i = 0; i < chartEntrada.Series.Count; i++)
            {
                for (j = 0; j < kitcEntrada.colecaoPtr2dSerie.Count; j++)
                    chartEntrada.Series[i].Points.AddXY(
                        kitcEntrada.colecaoPtr2dSerie[j].X, kitcEntrada.colecaoPtr2dSerie[j].Y);
            }

            System.Windows.Point minLim = CEstatistica.ParametroPosicao(kitcEntrada.colecaoPtr2dSerie, Math.Min);
            System.Windows.Point maxLim = CEstatistica.ParametroPosicao(kitcEntrada.colecaoPtr2dSerie, Math.Max);

            double xming = 0;
            double xmaxg = 0;
            double yming = 0;
            double ymaxg = 0;

            if (kitcEntrada.enumTipoGrafico == EnumTipoGrafico.Linear)
            {
                xming = kitcEntrada.ptrInicial.X;
                xmaxg = kitcEntrada.ptrInicial.X;
                while (xmaxg < maxLim.X)
                {
                    xmaxg += kitcEntrada.sizerIncrementos.Width;
                }
                yming = kitcEntrada.ptrInicial.Y;
                ymaxg = kitcEntrada.ptrInicial.Y;
                while (ymaxg < maxLim.Y)
                {
                    ymaxg += kitcEntrada.sizerIncrementos.Height;
                }
            }
            else if (kitcEntrada.enumTipoGrafico == EnumTipoGrafico.MonologY)
            {
                chartEntrada.ChartAreas[0].AxisY.IsLogarithmic = true;
                chartEntrada.ChartAreas[0].AxisY.LogarithmBase = 10;
                xming = kitcEntrada.ptrInicial.X;
                xmaxg = kitcEntrada.ptrInicial.X;
                while (xmaxg < maxLim.X)
                {
                    xmaxg += kitcEntrada.sizerIncrementos.Width;
                }
                yming = CMatematica.ArredondaPot10IgualOuMenor(kitcEntrada.ptrInicial.Y);
                ymaxg = CMatematica.ArredondaPot10IgualOuMaior(kitcEntrada.ptrInicial.Y);
                while (ymaxg < maxLim.Y)
                {
                    ymaxg = ymaxg * 10;
                }
            }
            else if (kitcEntrada.enumTipoGrafico == EnumTipoGrafico.MonologX)
            {
                chartEntrada.ChartAreas[0].AxisX.IsLogarithmic = true;
                chartEntrada.ChartAreas[0].AxisX.LogarithmBase = 10;
                xming = kitcEntrada.ptrInicial.X;
                xmaxg = kitcEntrada.ptrInicial.X;
                while (xmaxg < maxLim.X)
                {
                    xmaxg *= chartEntrada.ChartAreas[0].AxisX.LogarithmBase;
                }
                yming = kitcEntrada.ptrInicial.Y;
                ymaxg = kitcEntrada.ptrInicial.Y;
                while (ymaxg < maxLim.Y)
                {
                    ymaxg += kitcEntrada.sizerIncrementos.Height;
                }
            }
            else if (kitcEntrada.enumTipoGrafico == EnumTipoGrafico.Dilog)
            {
                chartEntrada.ChartAreas[0].AxisX.IsLogarithmic = true;
                chartEntrada.ChartAreas[0].AxisX.LogarithmBase = 10;
                chartEntrada.ChartAreas[0].AxisY.IsLogarithmic = true;
                chartEntrada.ChartAreas[0].AxisY.LogarithmBase = 10;
                xming = kitcEntrada.ptrInicial.X;
                xmaxg = kitcEntrada.ptrInicial.X;
                while (xmaxg < maxLim.X)
                {
                    xmaxg = xmaxg * 10;
                }
                yming = kitcEntrada.ptrInicial.Y;
                ymaxg = kitcEntrada.ptrInicial.Y;
                while (ymaxg < maxLim.Y)
                {
                    ymaxg = ymaxg * 10;
                }
            }
            else
                return;

            GraficosFormatacao(xmaxg, ymaxg, kitcEntrada, chartEntrada);

            chartEntrada.ChartAreas[0].AxisX.MajorGrid.Enabled = true;
            chartEntrada.ChartAreas[0].AxisY.MajorGrid.Enabled = true;

            chartEntrada.ChartAreas[0].RecalculateAxesScale();
            chartEntrada.Update();
        }

        public static void DesenhaGraficosPontoCurva_VTPTR(kitCharts kitcEntrada, System.Windows.Forms.DataVisualization.Charting.Chart chartEntrada)
        {
            chartEntrada.Series.Clear();
            for (int i = 0; i < kitcEntrada.vtTiposSerie.Length; i++)
                chartEntrada.Series.Add(String.Format("Serie{0}", i + 1));
            for (int i = 0; i < chartEntrada.Series.Count; i++)
            {
                chartEntrada.Series[i].ChartType = kitcEntrada.vtTiposSerie[i];
                chartEntrada.Series[i].Color = kitcEntrada.vtCoresSeries[i];
                chartEntrada.Series[i].BorderWidth = kitcEntrada.vtiLarguraSeries[i];
                if (null != kitcEntrada.Legenda)
                    chartEntrada.Series[i].LegendText = kitcEntrada.strsLegendasSeries[i];
            }
            int j;
            for (int i = 0; i < chartEntrada.Series.Count; i++)
            {
                for (j = 0; j < kitcEntrada.colecaoPtr2dSerie.Count; j++)
                    chartEntrada.Series[i].Points.AddXY(
                        kitcEntrada.colecaoPtr2dSerie[j].X, kitcEntrada.colecaoPtr2dSerie[j].Y);
            }

            System.Windows.Point minLim = CEstatistica.ParametroPosicao(kitcEntrada.colecaoPtr2dSerie, Math.Min);
            System.Windows.Point maxLim = CEstatistica.ParametroPosicao(kitcEntrada.colecaoPtr2dSerie, Math.Max);

            double xmin = 0;
            double xmax = 0;
            double ymin = 0;
            double ymax = 0;
            double decmx = (maxLim.X - minLim.X) / 1000;
            double xming = 0;
            double xmaxg = 0;
            double yming = 0;
            double ymaxg = 0;
            double inclinacao = 0;
            double intercepcao = 0;

            if (kitcEntrada.enumTipoGrafico == EnumTipoGrafico.Linear)
            {
                xming = kitcEntrada.ptrInicial.X;
                xmaxg = kitcEntrada.ptrInicial.X;
                while (xmaxg < maxLim.X)
                {
                    xmaxg += kitcEntrada.sizerIncrementos.Width;
                }
                yming = kitcEntrada.ptrInicial.Y;
                ymaxg = kitcEntrada.ptrInicial.Y;
                while (ymaxg < maxLim.Y)
                {
                    ymaxg += kitcEntrada.sizerIncrementos.Height;
                }
                inclinacao = CRegressaoLinear.Inclinacao(EnumTipoGrafico.Linear, new CPointCollection(kitcEntrada.colecaoPtr2dSerie));
                intercepcao = CRegressaoLinear.Intercepcao(EnumTipoGrafico.Linear, new CPointCollection(kitcEntrada.colecaoPtr2dSerie));
                if (inclinacao >= 0)
                {
                    xmin = xming;
                    ymin = CMatematica.FuncaoPrimeiroGrau(inclinacao, intercepcao, xmin);
                    xmax = maxLim.X;
                    do
                    {
                        ymax = CMatematica.FuncaoPrimeiroGrau(inclinacao, intercepcao, xmax);
                        xmax += decmx;
                    } while (ymax < ymaxg && inclinacao > 0);
                }
                else
                {
                    xmax = xmaxg;
                    ymax = CMatematica.FuncaoPrimeiroGrau(inclinacao, intercepcao, xmax);
                    xmin = minLim.X;
                    do
                    {
                        ymin = CMatematica.FuncaoPrimeiroGrau(inclinacao, intercepcao, xmin);
                        xmin -= decmx;
                    } while (ymin < ymaxg);
                }
                // As in DesenhaPontosRetas_LMD, the series that are not points show the fitted line
                // from its two end points.
                for (int i = 0; i < chartEntrada.Series.Count; i++)
                    if (chartEntrada.Series[i].ChartType != System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Point)
                    {
                        chartEntrada.Series[i].Points.Clear();
                        chartEntrada.Series[i].Points.AddXY(xmin, ymin);
                        chartEntrada.Series[i].Points.AddXY(xmax, ymax);
                    }
            }
            else if (kitcEntrada.enumTipoGrafico == EnumTipoGrafico.MonologY)
            {
                chartEntrada.ChartAreas[0].AxisY.IsLogarithmic = true;
                chartEntrada.ChartAreas[0].AxisY.LogarithmBase = 10;
                xming = kitcEntrada.ptrInicial.X;
                xmaxg = kitcEntrada.ptrInicial.X;
                while (xmaxg < maxLim.X)
                {
                    xmaxg += kitcEntrada.sizerIncrementos.Width;
                }
                yming = CMatematica.ArredondaPot10IgualOuMenor(kitcEntrada.ptrInicial.Y);
                ymaxg = CMatematica.ArredondaPot10IgualOuMaior(kitcEntrada.ptrInicial.Y);
                while (ymaxg < maxLim.Y)
                {
                    ymaxg = ymaxg * 10;
                }
            }
            else if (kitcEntrada.enumTipoGrafico == EnumTipoGrafico.MonologX)
            {
                chartEntrada.ChartAreas[0].AxisX.IsLogarithmic = true;
                chartEntrada.ChartAreas[0].AxisX.LogarithmBase = 10;
                xming = kitcEntrada.ptrInicial.X;
                xmaxg = kitcEntrada.ptrInicial.X;
                while (xmaxg < maxLim.X)
                {
                    xmaxg = xmaxg * 10;
                }
                yming = kitcEntrada.ptrInicial.Y;
                ymaxg = kitcEntrada.ptrInicial.Y;
                while (ymaxg < maxLim.Y)
                {
                    ymaxg += kitcEntrada.sizerIncrementos.Height;
                }
            }
            else if (kitcEntrada.enumTipoGrafico == EnumTipoGrafico.Dilog)
            {
                chartEntrada.ChartAreas[0].AxisX.IsLogarithmic = true;
                chartEntrada.ChartAreas[0].AxisX.LogarithmBase = 10;
                chartEntrada.ChartAreas[0].AxisY.IsLogarithmic = true;
                chartEntrada.ChartAreas[0].AxisY.LogarithmBase = 10;
                xming = kitcEntrada.ptrInicial.X;
                xmaxg = kitcEntrada.ptrInicial.X;
                while (xmaxg < maxLim.X)
                {
                    xmaxg = xmaxg * 10;
                }
                yming = kitcEntrada.ptrInicial.Y;
                ymaxg = kitcEntrada.ptrInicial.Y;
                while (ymaxg < maxLim.Y)
                {
                    ymaxg = ymaxg * 10;
                }
            }
            else
                return;

            GraficosFormatacao(xmaxg, ymaxg, kitcEntrada, chartEntrada);

            chartEntrada.ChartAreas[0].AxisX.MajorGrid.Enabled = true;
            chartEntrada.ChartAreas[0].AxisY.MajorGrid.Enabled = true;

            chartEntrada.ChartAreas[0].RecalculateAxesScale();
            chartEntrada.Update();
        }

        public static void DesenhaGraficos_MTPTR(kitCharts kitcEntrada, System.Windows.Forms.DataVisualization.Charting.Chart chartEntrada)
        {
            chartEntrada.Series.Clear();
            for (int i = 0; i < kitcEntrada.vtTiposSerie.Length; i++)
                chartEntrada.Series.Add(String.Format("Serie{0}", i + 1));
            for (int i = 0; i < chartEntrada.Series.Count; i++)
            {
                chartEntrada.Series[i].ChartType = kitcEntrada.vtTiposSerie[i];
                chartEntrada.Series[i].Color = kitcEntrada.vtCoresSeries[i];
                chartEntrada.Series[i].BorderWidth = kitcEntrada.vtiLarguraSeries[i];
                if (null != kitcEntrada.Legenda)
                    chartEntrada.Series[i].LegendText = kitcEntrada.strsLegendasSeries[i];
            }
            for (int i = 0; i < chartEntrada.Series.Count; i++)
            {
                // The inner count comes from the first collection, so every collection must have
                // at least that many points.
                for (int j = 0; j < kitcEntrada.vtColecoesPtr2dSeries[0].Count; j++)
                    chartEntrada.Series[i].Points.AddXY(
                       kitcEntrada.vtColecoesPtr2dSeries[i][j].X, kitcEntrada.vtColecoesPtr2dSeries[i][j].Y);
            }

            System.Windows.Point minLim = CEstatistica.ParametroPosicao(kitcEntrada.vtColecoesPtr2dSeries, Math.Min);
            System.Windows.Point maxLim = CEstatistica.ParametroPosicao(kitcEntrada.vtColecoesPtr2dSeries, Math.Max);

            double xming = 0;
            double xmaxg = 0;
            double yming = 0;
            double ymaxg = 0;

            if (kitcEntrada.enumTipoGrafico == EnumTipoGrafico.Linear)
            {
                xming = kitcEntrada.ptrInicial.X;
                xmaxg = kitcEntrada.ptrInicial.X;
                while (xmaxg < maxLim.X)
                {
                    xmaxg += kitcEntrada.sizerIncrementos.Width;
                }
                yming = kitcEntrada.ptrInicial.Y;
                ymaxg = kitcEntrada.ptrInicial.Y;
                while (ymaxg < maxLim.Y)
                {
                    ymaxg += kitcEntrada.sizerIncrementos.Height;
                }
            }
            else if (kitcEntrada.enumTipoGrafico == EnumTipoGrafico.MonologY)
            {
                chartEntrada.ChartAreas[0].AxisY.IsLogarithmic = true;
                chartEntrada.ChartAreas[0].AxisY.LogarithmBase = 10;
                xming = kitcEntrada.ptrInicial.X;
                xmaxg = kitcEntrada.ptrInicial.X;
                while (xmaxg < maxLim.X)
                {
                    xmaxg += kitcEntrada.sizerIncrementos.Width;
                }
                yming = CMatematica.ArredondaPot10IgualOuMenor(kitcEntrada.ptrInicial.Y);
                ymaxg = CMatematica.ArredondaPot10IgualOuMaior(kitcEntrada.ptrInicial.Y);
                while (ymaxg < maxLim.Y)
                {
                    ymaxg = ymaxg * 10;
                }
            }
            else if (kitcEntrada.enumTipoGrafico == EnumTipoGrafico.MonologX)
            {
                chartEntrada.ChartAreas[0].AxisX.IsLogarithmic = true;
                chartEntrada.ChartAreas[0].AxisX.LogarithmBase = 10;
                xming = kitcEntrada.ptrInicial.X;
                xmaxg = kitcEntrada.ptrInicial.X;
                while (xmaxg < maxLim.X)
                {
                    xmaxg = xmaxg * 10;
                }
                yming = kitcEntrada.ptrInicial.Y;
                ymaxg = kitcEntrada.ptrInicial.Y;
                while (ymaxg < maxLim.Y)
                {
                    ymaxg += kitcEntrada.sizerIncrementos.Height;
                }
            }
            else if (kitcEntrada.enumTipoGrafico == EnumTipoGrafico.Dilog)
            {
                chartEntrada.ChartAreas[0].AxisX.IsLogarithmic = true;
                chartEntrada.ChartAreas[0].AxisX.LogarithmBase = 10;
                chartEntrada.ChartAreas[0].AxisY.IsLogarithmic = true;
                chartEntrada.ChartAreas[0].AxisY.LogarithmBase = 10;
                xming = kitcEntrada.ptrInicial.X;
                xmaxg = kitcEntrada.ptrInicial.X;
                while (xmaxg < maxLim.X)
                {
                    xmaxg = xmaxg * 10;
                }
                yming = kitcEntrada.ptrInicial.Y;
                ymaxg = kitcEntrada.ptrInicial.Y;
                while (ymaxg < maxLim.Y)
                {
                    ymaxg = ymaxg * 10;
                }
            }
            else
                return;

            GraficosFormatacao(xmaxg, ymaxg, kitcEntrada, chartEntrada);

            chartEntrada.ChartAreas[0].AxisX.MajorGrid.Enabled = true;
            chartEntrada.ChartAreas[0].AxisY.MajorGrid.Enabled = true;

            chartEntrada.ChartAreas[0].RecalculateAxesScale();
            chartEntrada.Update();
        }

        /// <summary>
        /// Unlike the other overload, this always rounds to the kit's decimals, even on log axes,
        /// and Y labels wrap instead of staggering.
        /// </summary>
        private static void GraficosFormatacao(double xmaxg, double ymaxg, kitCharts kitcEntrada, System.Windows.Forms.DataVisualization.Charting.Chart chartEntrada)
        {
            //Formatação do gráfico.
            chartEntrada.Titles[0].Text = kitcEntrada.strTitulo;
            chartEntrada.Titles[0].Font = kitcEntrada.fonteTitulos;
            chartEntrada.ChartAreas[0].AxisX.Title = kitcEntrada.strTituloX;
            chartEntrada.ChartAreas[0].AxisX.TitleFont = kitcEntrada.fonteTitulos;
            chartEntrada.ChartAreas[0].AxisX.LabelStyle.Font = kitcEntrada.fonteTitulos;
            chartEntrada.ChartAreas[0].AxisX.IsLabelAutoFit = true;
            chartEntrada.ChartAreas[0].AxisX.LabelAutoFitStyle = System.Windows.Forms.DataVisualization.Charting.LabelAutoFitStyles.StaggeredLabels;
            chartEntrada.ChartAreas[0].AxisX.Interval = Math.Round(kitcEntrada.sizerIncrementos.Width, kitcEntrada.ptNCasasDecimais.X);
            chartEntrada.ChartAreas[0].AxisX.Minimum = Math.Round(kitcEntrada.ptrInicial.X, kitcEntrada.ptNCasasDecimais.X);
            chartEntrada.ChartAreas[0].AxisX.Maximum = Math.Round(xmaxg, kitcEntrada.ptNCasasDecimais.X);
            chartEntrada.ChartAreas[0].AxisY.Title = kitcEntrada.strTituloY;
            chartEntrada.ChartAreas[0].AxisY.TitleFont = kitcEntrada.fonteTitulos;
            chartEntrada.ChartAreas[0].AxisY.IsLabelAutoFit = true;
            chartEntrada.ChartAreas[0].AxisY.LabelStyle.Font = kitcEntrada.fonteTitulos;
            chartEntrada.ChartAreas[0].AxisY.LabelAutoFitStyle = System.Windows.Forms.DataVisualization.Charting.LabelAutoFitStyles.WordWrap;
            chartEntrada.ChartAreas[0].AxisY.Interval = Math.Round(kitcEntrada.sizerIncrementos.Height, kitcEntrada.ptNCasasDecimais.Y);
            chartEntrada.ChartAreas[0].AxisY.Minimum = Math.Round(kitcEntrada.ptrInicial.Y, kitcEntrada.ptNCasasDecimais.Y);
            chartEntrada.ChartAreas[0].AxisY.Maximum = Math.Round(ymaxg, kitcEntrada.ptNCasasDecimais.Y);

            chartEntrada.ChartAreas[0].BorderDashStyle = System.Windows.Forms.DataVisualization.Charting.ChartDashStyle.Solid;
            chartEntrada.ChartAreas[0].AxisX.MinorGrid.Interval = Math.Round(kitcEntrada.sizerIncrementosSecundarios.Width, kitcEntrada.ptNCasasDecimais.X);
            chartEntrada.ChartAreas[0].AxisX.MinorGrid.LineColor = kitcEntrada.corLinhasSecundarias;
            chartEntrada.ChartAreas[0].AxisX.MinorGrid.Enabled = kitcEntrada.bLinhasSecundarias;
            chartEntrada.ChartAreas[0].AxisY.MinorGrid.Interval = Math.Round(kitcEntrada.sizerIncrementosSecundarios.Height, kitcEntrada.ptNCasasDecimais.Y);
            chartEntrada.ChartAreas[0].AxisY.MinorGrid.LineColor = kitcEntrada.corLinhasSecundarias;
            chartEntrada.ChartAreas[0].AxisY.MinorGrid.Enabled = kitcEntrada.bLinhasSecundarias;
        }
        #endregion

        #region Métodos que desenham no componente Graphics da classe System.Windows.Forms
        /// <summary>
        /// Método que define o retângulo do mundo (do ponto mínimo - inferior esquerdo - ao ponto máximo - superior direito - da coleção de pontos))
        /// usando estrutura do kit que contém todas as informações necessárias.
        /// </summary>
        /// <param name="kit">Kit que contém informações necessárias</param>
        public static System.Drawing.RectangleF AjustaRetrMundo(kitGraficos kit)
        {
            bool bPrimeiroGrau = (
                    (kit.enumTipoGrafico == EnumTipoGrafico.Linear) ||
                    (kit.enumTipoGrafico == EnumTipoGrafico.MultiLinear) ||
                    (kit.enumTipoGrafico == EnumTipoGrafico.SegmentosRetas) ||
                    (kit.enumTipoGrafico == EnumTipoGrafico.SegmentosRetasCoresDiferentes) ||
                    (kit.enumTipoGrafico == EnumTipoGrafico.PotencialBezier)) ||
                    (kit.enumTipoGrafico == EnumTipoGrafico.Histograma);

            // Log handling applies only when the lower bound is positive, because Log10 of zero or
            // a negative number is not finite. With a non-positive lower bound, neither the linear
            // nor the log branch matches, so that axis is not stepped.
            bool bMonologY = (kit.retrMundo.Top > 0) && (kit.enumTipoGrafico == EnumTipoGrafico.MonologY);
            bool bMonologX = (kit.retrMundo.Left > 0) && (kit.enumTipoGrafico == EnumTipoGrafico.MonologBezierX);
            bool bDilog = (kit.retrMundo.Left > 0) && (kit.retrMundo.Top > 0) && (kit.enumTipoGrafico == EnumTipoGrafico.Dilog);

            System.Drawing.PointF ptrMaxIntervaloXY = kit.retrMundo.Location;
            System.Drawing.PointF ptrMax;
            if (kit.enumTipoGrafico == EnumTipoGrafico.MultiLinear)
                ptrMax = CConverte.ToPointF(CConverte.ToPointWPF(kit.vtColecoesPtr2dSeries, Math.Max));
            else
                ptrMax = CConverte.ToPointF(CEstatistica.Maximo(kit.colecaoPtr2d));
            int ixMonoLog = 0;
            int iyMonoLog = 0;
            // The exponent is rounded from the origin, so log stepping assumes the origin is a
            // power of ten. For example, Top = 100 gives iy = 2, and each step then moves to 1000,
            // 10000 and so on.
            if (bMonologY)
                iyMonoLog = (int)Math.Round(Math.Log10(kit.retrMundo.Top));
            else if (bMonologX)
                ixMonoLog = (int)Math.Round(Math.Log10(kit.retrMundo.Left));
            else if (bDilog)
            {
                ixMonoLog = (int)Math.Round(Math.Log10(kit.retrMundo.Left));
                iyMonoLog = (int)Math.Round(Math.Log10(kit.retrMundo.Top));
            }

            // This loop ends only if one of the branches advances the value. For a type in none of
            // the groups, or with a zero sizerdxy, it never ends.
            while (ptrMaxIntervaloXY.X < ptrMax.X)
            {
                if (bPrimeiroGrau || bMonologY)
                    ptrMaxIntervaloXY.X += kit.sizerdxy.Width;
                else if (bMonologX || bDilog)
                {
                    ixMonoLog++;
                    ptrMaxIntervaloXY.X = (float)Math.Pow(10, ixMonoLog);
                }
            }
            while (ptrMaxIntervaloXY.Y < ptrMax.Y)
            {
                if (bPrimeiroGrau || bMonologX)
                    ptrMaxIntervaloXY.Y += kit.sizerdxy.Height;
                else if (bMonologY || bDilog)
                {
                    iyMonoLog++;
                    ptrMaxIntervaloXY.Y = (float)Math.Pow(10, iyMonoLog);
                }
            }
            // The size is measured from the original origin to the stepped maximum. For example,
            // Left 0, step 5 and data max 12 give X extent 15.
            kit.retrMundo.Size = new System.Drawing.SizeF(ptrMaxIntervaloXY.X - kit.retrMundo.Left, ptrMaxIntervaloXY.Y - kit.retrMundo.Top);
            return kit.retrMundo;
        }

        /// <summary>
        /// Método que desenha a estrutura da variável kitGraficos com um círculo de raio fixo com base na variável do tipo struct
        /// Funciona ampliando um gráfico já existente (por isso, possui pincel já que pode não ser transparente em alguns casos)
        /// </summary>
        /// <param name="kit">variável do tipo struct contendo toda informação do desenho</param>
        /// <param name="ptr2d">Vetor correspondente ao ponto do círculo</param>
        /// <param name="diametro">Diâmetro do círculo</param>
        /// <param name="caneta">Caneta (desenha o contorno)</param>
        /// <param name="pincel">Pincel (preenche o círculo)</param>
        public static void DesenhaCirculo(kitGraficos kit, System.Windows.Point ptr2d,
                    float diametro, System.Drawing.Pen caneta, System.Drawing.SolidBrush pincel)
        {
            System.Drawing.PointF ptrf = new System.Drawing.PointF();
            if (kit.enumTipoGrafico == EnumTipoGrafico.Linear || kit.enumTipoGrafico == EnumTipoGrafico.MultiLinear
                ||  kit.enumTipoGrafico == EnumTipoGrafico.PotencialBezier)
                ptrf = new System.Drawing.PointF(
                       (float)(kit.retPlot.Left + (ptr2d.X - kit.retrMundo.Left) * kit.sizerConverteMundoParaPixel.Width),
                       (float)(kit.retPlot.Bottom - (ptr2d.Y - kit.retrMundo.Top) * kit.sizerConverteMundoParaPixel.Height));
            else
            {
                System.Drawing.PointF ptr2dpt;
                System.Drawing.PointF ptr2dMundoInferiorEsquerda;
                System.Drawing.PointF ptr2dMundoSuperiorDireita;
                System.Drawing.SizeF sizerMundoPixel;
                if (kit.enumTipoGrafico == EnumTipoGrafico.MonologY)
                {
                    ptr2dpt = new System.Drawing.PointF((float)ptr2d.X, (float)(Math.Log10(ptr2d.Y)));
                    ptr2dMundoInferiorEsquerda = new System.Drawing.PointF(kit.retrMundo.Left, (float)Math.Log10(kit.retrMundo.Top));
                    ptr2dMundoSuperiorDireita = new System.Drawing.PointF(kit.retrMundo.Right, (float)Math.Log10(kit.retrMundo.Bottom));
                    sizerMundoPixel = new System.Drawing.SizeF(kit.sizerConverteMundoParaPixel.Width, kit.retPlot.Height / (ptr2dMundoSuperiorDireita.Y - ptr2dMundoInferiorEsquerda.Y));
                    ptrf = new System.Drawing.PointF(
                        (float)(kit.retPlot.Left + (ptr2dpt.X - ptr2dMundoInferiorEsquerda.X) * sizerMundoPixel.Width),
                        (float)(kit.retPlot.Bottom - (ptr2dpt.Y - ptr2dMundoInferiorEsquerda.Y) * sizerMundoPixel.Height));
                }
                else if (kit.enumTipoGrafico == EnumTipoGrafico.MonologBezierX)
                {
                    System.Drawing.PointF[] ptrfSaida = new System.Drawing.PointF[kit.colecaoPtr2d.Count];
                    ptr2dMundoInferiorEsquerda = new System.Drawing.PointF((float)Math.Log10(kit.retrMundo.Left), kit.retrMundo.Top);
                    ptr2dMundoSuperiorDireita = new System.Drawing.PointF((float)Math.Log10(kit.retrMundo.Right), kit.retrMundo.Bottom);
                    sizerMundoPixel = new System.Drawing.SizeF((kit.retPlot.Width / (ptr2dMundoSuperiorDireita.X - ptr2dMundoInferiorEsquerda.X)), kit.sizerConverteMundoParaPixel.Height);
                    ptr2dpt = new System.Drawing.PointF((float)Math.Log10(ptr2d.X), (float)ptr2d.Y);
                    ptrf = new System.Drawing.PointF(
                            (float)(kit.retPlot.Left + (ptr2dpt.X - ptr2dMundoInferiorEsquerda.X) * sizerMundoPixel.Width),
                            (float)(kit.retPlot.Bottom - (ptr2dpt.Y - ptr2dMundoInferiorEsquerda.Y) * sizerMundoPixel.Height));
                }
                else if (kit.enumTipoGrafico == EnumTipoGrafico.Dilog)
                {
                    ptr2dpt = new System.Drawing.PointF((float)Math.Log10(ptr2d.X), (float)Math.Log10(ptr2d.Y));
                    ptr2dMundoInferiorEsquerda = new System.Drawing.PointF((float)Math.Log10(kit.retrMundo.Left), (float)Math.Log10(kit.retrMundo.Top));
                    ptr2dMundoSuperiorDireita = new System.Drawing.PointF((float)Math.Log10(kit.retrMundo.Right), (float)Math.Log10(kit.retrMundo.Bottom));
                    sizerMundoPixel = new System.Drawing.SizeF(kit.retPlot.Width / (ptr2dMundoSuperiorDireita.X - ptr2dMundoInferiorEsquerda.X), kit.retPlot.Height / (ptr2dMundoSuperiorDireita.Y - ptr2dMundoInferiorEsquerda.Y));
                    ptrf = new System.Drawing.PointF(
                        (float)(kit.retPlot.Left + (ptr2dpt.X - ptr2dMundoInferiorEsquerda.X) * sizerMundoPixel.Width),
                        (float)(kit.retPlot.Bottom - (ptr2dpt.Y - ptr2dMundoInferiorEsquerda.Y) * sizerMundoPixel.Height));
                }
            }
            // The circle is centred on the mapped point: it is offset by half the diameter, filled
            // first, then outlined.
            kit.gr.FillEllipse(pincel, (float)(ptrf.X - (diametro / 2f)), (float)(ptrf.Y - (diametro / 2f)), diametro, diametro);
            kit.gr.DrawEllipse(caneta, (float)(ptrf.X - (diametro / 2f)), (float)(ptrf.Y - (diametro / 2f)), diametro, diametro);
        }

        public static void DesenhaCirculos(kitGraficos kit, System.Windows.Media.PointCollection colecaoPtr2dStructMundo, float diametro, System.Drawing.Pen caneta, System.Drawing.SolidBrush pincel)
        {
            for (int i = 0; i < colecaoPtr2dStructMundo.Count; i++)
                DesenhaCirculo(kit, colecaoPtr2dStructMundo[i], diametro, caneta, pincel);
        }

        /// <summary>
        /// Método que desenha uma reta a partir do retângulo da tela que serve de plotagem no winforms
        /// ampliando um gráfico (por isso, o pincel) já pré-existente.
        /// Se já tiver desenhado antes os eixos, por exemplo, esse código não o apaga.
        /// </summary>
        /// <param name="kit">Kit que desenha o gráfico</param>
        /// <param name="ptr2dCoefsAB">Vetor que contém os coeficientes angular e linear da reta</param>
        /// <param name="caneta">Caneta (desenha o contorno)</param>
        public static void DesenhaReta(kitGraficos kit, System.Drawing.PointF ptr2dCoefsAB, System.Drawing.Pen caneta)
        {
            kit.ptrCoefs = ptr2dCoefsAB;
            DesenhaReta(kit, caneta);
        }

        /// <summary>
        /// Método que desenha uma reta a partir do retângulo da tela que serve de plotagem no winforms
        /// ampliando um gráfico (por isso, o pincel) já pré-existente (os coeficientes angular e linear já estão dentro da estrutura kit)
        /// Se já tiver desenhado antes os eixos, por exemplo, esse código não o apaga.
        /// </summary>
        /// <param name="kit">Kit que desenha o gráfico</param>
        /// <param name="caneta">Caneta (desenha o contorno)</param>
        public static void DesenhaReta(kitGraficos kit, System.Drawing.Pen caneta)
        {
            fdToR_PtfR fd_PtfR;
            if (kit.enumTipoGrafico == EnumTipoGrafico.Linear || kit.enumTipoGrafico == EnumTipoGrafico.MultiLinear)
            {
                fd_PtfR = new fdToR_PtfR(CMatematica.FuncaoPrimeiroGrau);
                // The step is 1/100 of a major grid step on linear axes and 1/1000 of the world
                // width on log axes. It sets how closely the clipped ends match the frame.
                float decmx = kit.sizerdxy.Width / 100;
                System.Drawing.PointF ptr2dInicio = new System.Drawing.PointF();
                System.Drawing.PointF ptr2dFim = new System.Drawing.PointF();
                if (kit.ptrCoefs.X >= 0)
                {
                    ptr2dInicio.X = kit.retrMundo.Left;
                    ptr2dInicio.Y = (float)fd_PtfR(kit.ptrCoefs, ptr2dInicio.X);
                    // Stops only once the line reaches the frame. A line that never enters the
                    // rectangle makes this walk without end.
                    while (ptr2dInicio.Y < kit.retrMundo.Top)
                    {
                        ptr2dInicio.X += decmx;
                        ptr2dInicio.Y = (float)fd_PtfR(kit.ptrCoefs, ptr2dInicio.X);
                    }
                    ptr2dInicio = new System.Drawing.PointF(
                       kit.retPlot.Left + (ptr2dInicio.X - kit.retrMundo.Left) * kit.sizerConverteMundoParaPixel.Width,
                       kit.retPlot.Bottom - (ptr2dInicio.Y - kit.retrMundo.Top) * kit.sizerConverteMundoParaPixel.Height);
                    ptr2dFim.X = kit.retrMundo.Right;
                    ptr2dFim.Y = (float)fd_PtfR(kit.ptrCoefs, ptr2dFim.X);
                    while (ptr2dFim.Y > kit.retrMundo.Bottom)
                    {
                        ptr2dFim.X -= decmx;
                        ptr2dFim.Y = (float)fd_PtfR(kit.ptrCoefs, ptr2dFim.X);
                    }
                }
                else if (kit.ptrCoefs.X < 0)
                {
                    ptr2dInicio.X = kit.retrMundo.Left;
                    ptr2dInicio.Y = (float)fd_PtfR(kit.ptrCoefs, ptr2dInicio.X);
                    while (ptr2dInicio.Y > kit.retrMundo.Bottom)
                    {
                        ptr2dInicio.X += decmx;
                        ptr2dInicio.Y = (float)fd_PtfR(kit.ptrCoefs, ptr2dInicio.X);
                    }
                    ptr2dInicio = new System.Drawing.PointF(
                       kit.retPlot.Left + (ptr2dInicio.X - kit.retrMundo.Left) * kit.sizerConverteMundoParaPixel.Width,
                       kit.retPlot.Bottom - (ptr2dInicio.Y - kit.retrMundo.Top) * kit.sizerConverteMundoParaPixel.Height);
                    ptr2dFim.X = kit.retrMundo.Right;
                    ptr2dFim.Y = (float)fd_PtfR(kit.ptrCoefs, ptr2dFim.X);
                    while (ptr2dFim.Y < kit.retrMundo.Top)
                    {
                        ptr2dFim.X -= decmx;
                        ptr2dFim.Y = (float)fd_PtfR(kit.ptrCoefs, ptr2dFim.X);
                    }
                }
                ptr2dFim = new System.Drawing.PointF(kit.retPlot.Left + (ptr2dFim.X - kit.retrMundo.Left) * kit.sizerConverteMundoParaPixel.Width, kit.retPlot.Bottom - (ptr2dFim.Y - kit.retrMundo.Top) * kit.sizerConverteMundoParaPixel.Height);
                kit.gr.DrawLine(caneta, ptr2dInicio, ptr2dFim);
            }
            else
            {
                System.Drawing.PointF ptr2dInicio = new System.Drawing.PointF();
                System.Drawing.PointF ptr2dFim = new System.Drawing.PointF();
                System.Drawing.PointF ptr2dpt;
                System.Drawing.PointF ptr2dMundoInferiorEsquerda;
                System.Drawing.PointF ptr2dMundoSuperiorDireita;
                System.Drawing.SizeF sizerMundoPixel;
                if (kit.enumTipoGrafico == EnumTipoGrafico.MonologY)
                {
                    ptr2dMundoInferiorEsquerda = new System.Drawing.PointF(kit.retrMundo.Left, (float)Math.Log10(kit.retrMundo.Top));
                    ptr2dMundoSuperiorDireita = new System.Drawing.PointF(kit.retrMundo.Right, (float)Math.Log10(kit.retrMundo.Bottom));
                    sizerMundoPixel = new System.Drawing.SizeF(kit.sizerConverteMundoParaPixel.Width, kit.retPlot.Height / (ptr2dMundoSuperiorDireita.Y - ptr2dMundoInferiorEsquerda.Y));
                    fd_PtfR = new fdToR_PtfR(CMatematica.FuncaoExponencial);
                    float decmx = kit.retrMundo.Width / 1000;
                    if (kit.ptrCoefs.X >= 0)
                    {
                        ptr2dInicio.X = kit.retrMundo.Left;
                        ptr2dInicio.Y = (float)fd_PtfR(kit.ptrCoefs, ptr2dInicio.X);
                        while (ptr2dInicio.Y < kit.retrMundo.Top)
                        {
                            ptr2dInicio.X += decmx;
                            ptr2dInicio.Y = (float)fd_PtfR(kit.ptrCoefs, ptr2dInicio.X);
                        }
                        // The clip uses real values; only then is Y taken to Log10, to match the
                        // log-scaled bounds used for pixel conversion.
                        ptr2dInicio.Y = (float)Math.Log10(ptr2dInicio.Y);
                        ptr2dInicio = new System.Drawing.PointF(kit.retPlot.Left + (ptr2dInicio.X - ptr2dMundoInferiorEsquerda.X) * sizerMundoPixel.Width, kit.retPlot.Bottom - (ptr2dInicio.Y - ptr2dMundoInferiorEsquerda.Y) * sizerMundoPixel.Height);
                        ptr2dFim.X = kit.retrMundo.Right;
                        ptr2dFim.Y = (float)fd_PtfR(kit.ptrCoefs, ptr2dFim.X);
                        while (ptr2dFim.Y > kit.retrMundo.Bottom)
                        {
                            ptr2dFim.X -= decmx;
                            ptr2dFim.Y = (float)fd_PtfR(kit.ptrCoefs, ptr2dFim.X);
                        }
                        ptr2dFim.Y = (float)Math.Log10(ptr2dFim.Y);
                        ptr2dFim = new System.Drawing.PointF(kit.retPlot.Left + (ptr2dFim.X - ptr2dMundoInferiorEsquerda.X) * sizerMundoPixel.Width, kit.retPlot.Bottom - (ptr2dFim.Y - ptr2dMundoInferiorEsquerda.Y) * sizerMundoPixel.Height);
                    }
                    else if (kit.ptrCoefs.X < 0)
                    {
                        ptr2dInicio.X = kit.retrMundo.Left;
                        ptr2dInicio.Y = (float)fd_PtfR(kit.ptrCoefs, ptr2dInicio.X);
                        while (ptr2dInicio.Y > kit.retrMundo.Bottom)
                        {
                            ptr2dInicio.X += decmx;
                            ptr2dInicio.Y = (float)fd_PtfR(kit.ptrCoefs, ptr2dInicio.X);
                        }
                        ptr2dInicio.Y = (float)Math.Log10(ptr2dInicio.Y);
                        ptr2dInicio = new System.Drawing.PointF(kit.retPlot.Left + (ptr2dInicio.X - ptr2dMundoInferiorEsquerda.X) * sizerMundoPixel.Width, kit.retPlot.Bottom - (ptr2dInicio.Y - ptr2dMundoInferiorEsquerda.Y) * sizerMundoPixel.Height);
                        ptr2dFim.X = kit.retrMundo.Right;
                        ptr2dFim.Y = (float)fd_PtfR(kit.ptrCoefs, ptr2dFim.X);
                        while (ptr2dFim.Y < kit.retrMundo.Top)
                        {
                            ptr2dFim.X -= decmx;
                            ptr2dFim.Y = (float)fd_PtfR(kit.ptrCoefs, ptr2dFim.X);
                        }
                        ptr2dFim.Y = (float)Math.Log10(ptr2dFim.Y);
                        ptr2dFim = new System.Drawing.PointF(kit.retPlot.Left + (ptr2dFim.X - ptr2dMundoInferiorEsquerda.X) * sizerMundoPixel.Width, kit.retPlot.Bottom - (ptr2dFim.Y - ptr2dMundoInferiorEsquerda.Y) * sizerMundoPixel.Height);
                    }
                    kit.gr.DrawLine(caneta, ptr2dInicio, ptr2dFim);
                }
                else if (kit.enumTipoGrafico == EnumTipoGrafico.MonologBezierX)
                {
                    // For the log-X type, DesenhaReta draws the data points as a Bezier curve
                    // instead of using the coefficients.
                    System.Drawing.PointF[] ptrfSaida = new System.Drawing.PointF[kit.colecaoPtr2d.Count];
                    ptr2dMundoInferiorEsquerda = new System.Drawing.PointF((float)Math.Log10(kit.retrMundo.Left), kit.retrMundo.Top);
                    ptr2dMundoSuperiorDireita = new System.Drawing.PointF((float)Math.Log10(kit.retrMundo.Right), kit.retrMundo.Bottom);
                    sizerMundoPixel = new System.Drawing.SizeF((kit.retPlot.Width / (ptr2dMundoSuperiorDireita.X - ptr2dMundoInferiorEsquerda.X)), kit.sizerConverteMundoParaPixel.Height);
                    for (int i = 0; i < ptrfSaida.Length; i++)
                    {
                        ptr2dpt = new System.Drawing.PointF((float)Math.Log10(kit.colecaoPtr2d[i].X), (float)kit.colecaoPtr2d[i].Y);
                        ptrfSaida[i].X = kit.retPlot.Left + (ptr2dpt.X - ptr2dMundoInferiorEsquerda.X) * sizerMundoPixel.Width;
                        ptrfSaida[i].Y = kit.retPlot.Bottom - (ptr2dpt.Y - ptr2dMundoInferiorEsquerda.Y) * sizerMundoPixel.Height;
                    }
                    kit.gr.DrawBeziers(caneta, VetorPontosBezier(ptrfSaida));
                }
                else if (kit.enumTipoGrafico == EnumTipoGrafico.Dilog)
                {
                    ptr2dMundoInferiorEsquerda = new System.Drawing.PointF((float)Math.Log10(kit.retrMundo.Left), (float)Math.Log10(kit.retrMundo.Top));
                    ptr2dMundoSuperiorDireita = new System.Drawing.PointF((float)Math.Log10(kit.retrMundo.Right), (float)Math.Log10(kit.retrMundo.Bottom));
                    sizerMundoPixel = new System.Drawing.SizeF(kit.retPlot.Width / (ptr2dMundoSuperiorDireita.X - ptr2dMundoInferiorEsquerda.X), kit.retPlot.Height / (ptr2dMundoSuperiorDireita.Y - ptr2dMundoInferiorEsquerda.Y));
                    fd_PtfR = new fdToR_PtfR(CMatematica.FuncaoPotencial);
                    float decmx = kit.retrMundo.Width / 1000;
                    if (kit.ptrCoefs.X >= 0)
                    {
                        ptr2dInicio.X = kit.retrMundo.Left;
                        ptr2dInicio.Y = (float)fd_PtfR(kit.ptrCoefs, ptr2dInicio.X);
                        while (ptr2dInicio.Y < kit.retrMundo.Top)
                        {
                            ptr2dInicio.X += decmx;
                            ptr2dInicio.Y = (float)fd_PtfR(kit.ptrCoefs, ptr2dInicio.X);
                        }
                        ptr2dInicio = new System.Drawing.PointF((float)Math.Log10(ptr2dInicio.X), (float)Math.Log10(ptr2dInicio.Y));
                        ptr2dInicio = new System.Drawing.PointF(kit.retPlot.Left + (ptr2dInicio.X - ptr2dMundoInferiorEsquerda.X) * sizerMundoPixel.Width, kit.retPlot.Bottom - (ptr2dInicio.Y - ptr2dMundoInferiorEsquerda.Y) * sizerMundoPixel.Height);
                        ptr2dFim.X = kit.retrMundo.Right;
                        ptr2dFim.Y = (float)fd_PtfR(kit.ptrCoefs, ptr2dFim.X);
                        while (ptr2dFim.Y > kit.retrMundo.Bottom)
                        {
                            ptr2dFim.X -= decmx;
                            ptr2dFim.Y = (float)fd_PtfR(kit.ptrCoefs, ptr2dFim.X);
                        }
                        ptr2dFim = new System.Drawing.PointF((float)Math.Log10(ptr2dFim.X), (float)Math.Log10(ptr2dFim.Y));
                        ptr2dFim = new System.Drawing.PointF(kit.retPlot.Left + (ptr2dFim.X - ptr2dMundoInferiorEsquerda.X) * sizerMundoPixel.Width, kit.retPlot.Bottom - (ptr2dFim.Y - ptr2dMundoInferiorEsquerda.Y) * sizerMundoPixel.Height);
                    }
                    else if (kit.ptrCoefs.X < 0)
                    {
                        ptr2dInicio.X = kit.retrMundo.Left;
                        ptr2dInicio.Y = (float)fd_PtfR(kit.ptrCoefs, ptr2dInicio.X);
                        while (ptr2dInicio.Y > kit.retrMundo.Bottom)
                        {
                            ptr2dInicio.X += decmx;
                            ptr2dInicio.Y = (float)fd_PtfR(kit.ptrCoefs, ptr2dInicio.X);
                        }
                        ptr2dInicio = new System.Drawing.PointF((float)Math.Log10(ptr2dInicio.X), (float)Math.Log10(ptr2dInicio.Y));
                        ptr2dInicio = new System.Drawing.PointF(kit.retPlot.Left + (ptr2dInicio.X - ptr2dMundoInferiorEsquerda.X) * sizerMundoPixel.Width, kit.retPlot.Bottom - (ptr2dInicio.Y - ptr2dMundoInferiorEsquerda.Y) * sizerMundoPixel.Height);
                        ptr2dFim.X = kit.retrMundo.Right;
                        ptr2dFim.Y = (float)fd_PtfR(kit.ptrCoefs, ptr2dFim.X);
                        while (ptr2dFim.Y < kit.retrMundo.Top)
                        {
                            ptr2dFim.X -= decmx;
                            ptr2dFim.Y = (float)fd_PtfR(kit.ptrCoefs, ptr2dFim.X);
                        }
                        ptr2dFim = new System.Drawing.PointF((float)Math.Log10(ptr2dFim.X), (float)Math.Log10(ptr2dFim.Y));
                        ptr2dFim = new System.Drawing.PointF(kit.retPlot.Left + (ptr2dFim.X - ptr2dMundoInferiorEsquerda.X) * sizerMundoPixel.Width, kit.retPlot.Bottom - (ptr2dFim.Y - ptr2dMundoInferiorEsquerda.Y) * sizerMundoPixel.Height);
                    }
                    kit.gr.DrawLine(caneta, ptr2dInicio, ptr2dFim);
                }
            }
        }

        /// <summary>
        /// Método que converte uma entrada de um vetor qlqr pontos em um vetor de pontos apropriado ao curve bezier do SDK do Wit.
        /// A nova matriz deve satisfazer 3n + 1
        /// </summary>
        /// <param name="vtptr2dE">Vetor de pontos em estrutura do dotnet framework</param>
        /// <returns>Retorna o vetor de modo que ele sirva apropriadamente para o método drawbeziers</returns>
        public static System.Drawing.PointF[] VetorPontosBezier(System.Drawing.PointF[] vtptr2dE)
        {
            int iNMaior = vtptr2dE.Length - 1;
            // Rounds the segment count up to a multiple of 3. The next line adds back the starting
            // point.
            while (iNMaior % 3 != 0)
                iNMaior++;
            iNMaior++;
            System.Drawing.PointF[] vtptr2dS = new System.Drawing.PointF[iNMaior];
            for (int i = 0; i < vtptr2dS.Length; i++)
            {
                if (i < vtptr2dE.Length)
                    vtptr2dS[i] = vtptr2dE[i];
                else
                    vtptr2dS[i] = vtptr2dE[vtptr2dE.Length - 1];
            }

            return vtptr2dS;
        }

        public static void DesenhaCurva(kitGraficos kit, System.Drawing.Pen caneta)
        {
            if (kit.enumTipoGrafico == EnumTipoGrafico.PotencialBezier)
            {
                System.Drawing.PointF ptrf;
                System.Drawing.PointF[] ptrfSaida = new System.Drawing.PointF[kit.colecaoPtr2d.Count];
                for (int i = 0; i < ptrfSaida.Length; i++)
                {
                    ptrf = new System.Drawing.PointF(
                       (float)(kit.retPlot.Left + (kit.colecaoPtr2d[i].X - kit.retrMundo.Left) * kit.sizerConverteMundoParaPixel.Width),
                       (float)(kit.retPlot.Bottom - (kit.colecaoPtr2d[i].Y - kit.retrMundo.Top) * kit.sizerConverteMundoParaPixel.Height));
                    ptrfSaida[i] = ptrf;
                }
                kit.gr.DrawBeziers(caneta, VetorPontosBezier(ptrfSaida));
            }
        }

        /// <summary>
        /// Repaints the whole surface, recomputes retPlot and the world-to-pixel scale, then draws
        /// grid, labels and titles before the data, so the data sits on top. retrMundo must already
        /// have non-zero width and height, or the scale divides by zero.
        /// </summary>
        public static void DesenhaGraficos(kitGraficos kit)
        {
            kit.gr.Clear(kit.corFundo);

            // variável usada nas funções anteriores
            float incr = Convert.ToSingle(kit.fonteBase.Height);

            // Painel de desenho
            kit.gr.FillRectangle(kit.vtPinceis[5], kit.retGraphics); ;
            kit.gr.DrawRectangle(kit.vtCanetas[4], kit.retGraphics);
            // Área de plotagem de gráficos
            kit.retPlot = new System.Drawing.Rectangle(
                new System.Drawing.Point(
                    (int)(kit.retGraphics.Left + 4 * incr),
                    (int)(kit.retGraphics.Top + 2 * incr)),
                new System.Drawing.Size(
                    (int)(kit.retGraphics.Width - 6 * incr),
                    (int)(kit.retGraphics.Height - 5 * incr)));
            kit.gr.FillRectangle(kit.vtPinceis[4], kit.retPlot);
            // The scale uses the retPlot just computed, so it must come after retPlot is set. For
            // example, a plot 600 px wide over a world 12 units wide gives 50 px per unit.
            kit.sizerConverteMundoParaPixel = new System.Drawing.SizeF(kit.retPlot.Width / kit.retrMundo.Width, kit.retPlot.Height / kit.retrMundo.Height);
            // Chama o método de desenho de linhas de grade
            DesenhaLinhasDeGrade(kit, incr);
            // Chama o método de desenho de rótulos
            DesenhaRotulos(kit, incr);
            DesenhaTituloGraficoNomesEixos(kit, incr);

            float diam = 3;

            if (kit.enumTipoGrafico == EnumTipoGrafico.Linear)
            {
                DesenhaCirculos(kit, kit.colecaoPtr2d, diam, kit.vtCanetas[3], kit.vtPinceis[3]);
                DesenhaReta(kit, kit.ptrCoefs, kit.vtCanetas[5]);
            }
            else if (kit.enumTipoGrafico == EnumTipoGrafico.MultiLinear)
            {
                for (int i = 0; i < kit.vtColecoesPtr2dSeries.Length; i++)
                {
                    DesenhaCirculos(kit, kit.vtColecoesPtr2dSeries[i], diam, kit.vtCanetas[i], kit.vtPinceis[i]);
                    // Each series gets its own regression line, computed here from its points,
                    // while circles use the series' own pen and brush index. So vtCanetas and
                    // vtPinceis need at least as many entries as there are series.
                    DesenhaReta(kit, CRegressaoLinear.CoefAngularLinear(kit.vtColecoesPtr2dSeries[i]), kit.vtCanetas[5]);
                }
            }
            else if (kit.enumTipoGrafico == EnumTipoGrafico.MonologY)
            {
                DesenhaCirculos(kit, kit.colecaoPtr2d, diam, kit.vtCanetas[3], kit.vtPinceis[3]);
                DesenhaReta(kit, kit.ptrCoefs, kit.vtCanetas[5]);
            }
            else if (kit.enumTipoGrafico == EnumTipoGrafico.MonologBezierX)
            {
                DesenhaCirculos(kit, kit.colecaoPtr2d, diam, kit.vtCanetas[3], kit.vtPinceis[3]);
                DesenhaReta(kit, kit.ptrCoefs, kit.vtCanetas[5]);
            }
            else if (kit.enumTipoGrafico == EnumTipoGrafico.Dilog)
            {
                DesenhaCirculos(kit, kit.colecaoPtr2d, diam, kit.vtCanetas[3], kit.vtPinceis[3]);
                DesenhaReta(kit, kit.ptrCoefs, kit.vtCanetas[5]);
            }
            else if (kit.enumTipoGrafico == EnumTipoGrafico.Pontos)
            {
                DesenhaCirculos(kit, kit.colecaoPtr2d, diam, kit.vtCanetas[3], kit.vtPinceis[3]);
            }
            else if (kit.enumTipoGrafico == EnumTipoGrafico.SegmentosRetas)
            {
                DesenhaSegmentosReta(kit, kit.vtCanetas[0]);
            }
            else if (kit.enumTipoGrafico == EnumTipoGrafico.SegmentosRetasCoresDiferentes)
            {
                for (int i = 0; i < kit.vtColecoesPtr2dSeries.Length; i++)
                    kit.gr.DrawLines(kit.vtCanetas[i], CConverte.ToArrayPointF(kit.vtColecoesPtr2dSeries[i]));
            }
            else if (kit.enumTipoGrafico == EnumTipoGrafico.PotencialBezier)
            {
                DesenhaCirculos(kit, kit.colecaoPtr2d, diam, kit.vtCanetas[3], kit.vtPinceis[3]);
                DesenhaCurva(kit, kit.vtCanetas[5]);
            }
        }

        public static void DesenhaSegmentosReta(kitGraficos kit, System.Drawing.Pen caneta)
        {
            System.Drawing.PointF[] ptrf = new System.Drawing.PointF[kit.colecaoPtr2d.Count];
            for (int i = 0; i < ptrf.Length; i++)
            {
                ptrf[i].X = (float)(kit.retPlot.Left + (kit.colecaoPtr2d[i].X - kit.retrMundo.Left) * kit.sizerConverteMundoParaPixel.Width);
                ptrf[i].Y = (float)(kit.retPlot.Bottom - (kit.colecaoPtr2d[i].Y - kit.retrMundo.Top) * kit.sizerConverteMundoParaPixel.Height);
            }
            kit.gr.DrawLines(caneta, ptrf);
        }

        /// <summary>
        /// Draws secondary lines first and the major lines last, so the major lines stay visible
        /// over the minor ones.
        /// </summary>
        public static void DesenhaLinhasDeGrade(kitGraficos kit, float incr)
        {
            bool bPrimeiroGrau = (kit.enumTipoGrafico == EnumTipoGrafico.Linear) ||
                    (kit.enumTipoGrafico == EnumTipoGrafico.MultiLinear) ||
                    (kit.enumTipoGrafico == EnumTipoGrafico.SegmentosRetas) ||
                    (kit.enumTipoGrafico == EnumTipoGrafico.SegmentosRetasCoresDiferentes) ||
                    (kit.enumTipoGrafico == EnumTipoGrafico.PotencialBezier) ||
                    kit.enumTipoGrafico == EnumTipoGrafico.Histograma ||
                    kit.enumTipoGrafico == EnumTipoGrafico.PapelLinear;
            bool bMonologY = (kit.retrMundo.Top > 0) &&
                    (kit.enumTipoGrafico == EnumTipoGrafico.MonologY ||
                    kit.enumTipoGrafico == EnumTipoGrafico.PapelMonologY);
            bool bMonologX = (kit.retrMundo.Left > 0) &&
                    (kit.enumTipoGrafico == EnumTipoGrafico.MonologX ||
                    kit.enumTipoGrafico == EnumTipoGrafico.PapelMonologX ||
                    kit.enumTipoGrafico == EnumTipoGrafico.MonologBezierX);
            bool bDilog = (kit.retrMundo.Left > 0) &&
                    (kit.retrMundo.Top > 0) &&
                    (kit.enumTipoGrafico == EnumTipoGrafico.Dilog ||
                    kit.enumTipoGrafico == EnumTipoGrafico.PapelDilog);
            bool bPapel = (kit.enumTipoGrafico == EnumTipoGrafico.PapelLinear ||
                    kit.enumTipoGrafico == EnumTipoGrafico.PapelMonologY ||
                    kit.enumTipoGrafico == EnumTipoGrafico.PapelMonologX ||
                    kit.enumTipoGrafico == EnumTipoGrafico.PapelDilog);
            // Counts major lines as the extent divided by the step, plus one. For example, width
            // 15 with step 5 gives 4 lines at 0, 5, 10 and 15. On log axes, the count is the
            // number of decades plus one.
            System.Drawing.Point ptiNRotulos = new System.Drawing.Point((int)(Math.Round((kit.retrMundo.Width / kit.sizerdxy.Width), 0) + 1),
                                                (int)(Math.Round((kit.retrMundo.Height / kit.sizerdxy.Height)) + 1));
            if (bMonologY)
                ptiNRotulos.Y = (int)(Math.Round(Math.Log10(kit.retrMundo.Bottom) - Math.Log10(kit.retrMundo.Top)) + 1);
            else if (bMonologX)
                ptiNRotulos.X = (int)(Math.Round(Math.Log10(kit.retrMundo.Right) - Math.Log10(kit.retrMundo.Left)) + 1);
            else if (bDilog)
                ptiNRotulos = new System.Drawing.Point((int)(Math.Round(Math.Log10(kit.retrMundo.Right) - Math.Log10(kit.retrMundo.Left)) + 1),
                                                       (int)(Math.Round(Math.Log10(kit.retrMundo.Bottom) - Math.Log10(kit.retrMundo.Top)) + 1));


            double dx = 0;
            double dy = 0;
            double incrspty = 0;
            double incrsptx = 0;
            // On log axes, major lines are spaced evenly in pixels, one per decade. That is why
            // world extent divided by the line count is used here and not sizerdxy.
            if (bMonologY)
                incrspty = kit.retrMundo.Height / (ptiNRotulos.Y - 1);
            else if (bMonologX)
                incrsptx = kit.retrMundo.Width / (ptiNRotulos.X - 1);
            else if (bDilog)
            {
                incrsptx = kit.retrMundo.Width / (ptiNRotulos.X - 1);
                incrspty = kit.retrMundo.Height / (ptiNRotulos.Y - 1);
            }
            float tamanhoincr = incr / 2;
            System.Drawing.PointF[] leftMaior = new System.Drawing.PointF[ptiNRotulos.Y];
            System.Drawing.PointF[] rightMaior = new System.Drawing.PointF[ptiNRotulos.Y];
            // Pontos das linhas horizontais
            for (int i = 0; i < ptiNRotulos.Y; i++)
            {
                if (bPrimeiroGrau || bMonologX)
                    dy = i * kit.sizerdxy.Height;
                else if (bMonologY || bDilog)
                    dy = i * incrspty;
                leftMaior[i] = new System.Drawing.PointF((float)(kit.retPlot.Left - tamanhoincr),
                                            (float)(kit.retPlot.Bottom - dy * kit.sizerConverteMundoParaPixel.Height));
                rightMaior[i] = new System.Drawing.PointF((float)kit.retPlot.Right, leftMaior[i].Y);
            }

            System.Drawing.PointF[] botMaiore = new System.Drawing.PointF[ptiNRotulos.X];
            System.Drawing.PointF[] topMaiore = new System.Drawing.PointF[ptiNRotulos.X];
            for (int i = 0; i < ptiNRotulos.X; i++)
            {
                if (bPrimeiroGrau || bMonologY)
                    dx = i * kit.sizerdxy.Width;
                else if (bMonologX || bDilog)
                    dx = i * incrsptx;
                botMaiore[i] = new System.Drawing.PointF((float)(kit.retPlot.Left + dx * kit.sizerConverteMundoParaPixel.Width),
                                        (float)(kit.retPlot.Bottom + tamanhoincr));
                topMaiore[i] = new System.Drawing.PointF(botMaiore[i].X, (float)kit.retPlot.Top);
            }
            // sistema de cor especial pra pontos secundários
            int vmt3 = (kit.pti2dNRotulosSecudarios.Y + 1) / 9;
            int hmt3 = (kit.pti2dNRotulosSecudarios.X + 1) / 9;


            // Canetas das linhas principais e secundárias
            System.Drawing.Pen CanetaLS = kit.vtCanetas[4];
            System.Drawing.Pen CanetaLSS = kit.vtCanetas[7];
            if (bPapel)
            {
                CanetaLS = kit.vtCanetas[0];
                CanetaLSS = kit.vtCanetas[1];
            }
            // This Pen is created on each call and is not disposed here.
            System.Drawing.Pen Caneta3MyeN = new System.Drawing.Pen(System.Drawing.Color.Black, CanetaLS.Width);

            System.Drawing.PointF diffLeft;
            System.Drawing.PointF diffRight;
            // Runs one less than the major count, because secondary lines fill the gaps between
            // consecutive major lines. The log branch reads leftMaior[i + 1].
            for (int i = 0; i < ptiNRotulos.Y - 1; i++)
            {
                if (bPrimeiroGrau || bMonologX)
                {
                    dy = i * kit.sizerdxy.Height;
                    // Desenho das linhas horizontais secundárias
                    for (int x = 0; x < kit.pti2dNRotulosSecudarios.Y; x++)
                    {
                        diffLeft = new System.Drawing.PointF((float)kit.retPlot.Left,
                                    (float)(kit.retPlot.Bottom - dy * kit.sizerConverteMundoParaPixel.Height -
                                    (x + 1) * kit.sizerdxy.Height * kit.sizerConverteMundoParaPixel.Height /
                                    (kit.pti2dNRotulosSecudarios.Y + 1)));
                        diffRight = new System.Drawing.PointF((float)kit.retPlot.Right, diffLeft.Y);
                        kit.gr.DrawLine(CanetaLSS, diffLeft, diffRight);
                    }
                }
                else if (bDilog || bMonologY)
                {
                    for (int x = 1; x <= kit.pti2dNRotulosSecudarios.Y; x++)
                    {
                        // Secondary log lines are placed at log10(1 + x/vmt3) of the decade's
                        // pixel span. With vmt3 = 1, x = 1..8 gives 2..9, the usual log paper
                        // ticks.
                        incrspty = ((double)x / (double)vmt3) + 1;
                        diffLeft = new System.Drawing.PointF((float)kit.retPlot.Left,
                                        (float)(leftMaior[i].Y + (leftMaior[i + 1].Y - leftMaior[i].Y) * Math.Log10(incrspty)));
                        diffRight = new System.Drawing.PointF((float)kit.retPlot.Right, diffLeft.Y);
                        // Whole-digit lines inside a decade get the black pen and a tick stub
                        // outside the plot. This happens only when vmt3 > 1, so there are
                        // intermediate lines to set them apart from.
                        if (vmt3 > 1 && x >= vmt3 && x % vmt3 == 0)
                        {
                            diffLeft.X -= tamanhoincr;
                            kit.gr.DrawLine(Caneta3MyeN, diffLeft, diffRight);
                        }
                        else
                            kit.gr.DrawLine(CanetaLSS, diffLeft, diffRight);
                    }
                }
            }
            for (int i = 0; i < ptiNRotulos.X - 1; i++)
            {
                if (bPrimeiroGrau || bMonologY)
                {
                    dx = i * kit.sizerdxy.Width;
                    // Desenho das linhas verticais secundárias
                    for (int x = 0; x < kit.pti2dNRotulosSecudarios.X; x++)
                    {
                        diffLeft = new System.Drawing.PointF((float)(kit.retPlot.Left + dx * kit.sizerConverteMundoParaPixel.Width + (x + 1) *
                        kit.sizerdxy.Width * kit.sizerConverteMundoParaPixel.Width / (kit.pti2dNRotulosSecudarios.X + 1)), (float)kit.retPlot.Bottom);
                        diffRight = new System.Drawing.PointF(diffLeft.X, (float)kit.retPlot.Top);
                        kit.gr.DrawLine(CanetaLSS, diffLeft, diffRight);
                    }
                }
                else if (bDilog || bMonologX)
                {
                    for (int x = 1; x <= kit.pti2dNRotulosSecudarios.X; x++)
                    {
                        incrsptx = ((double)x / (double)hmt3) + 1;
                        diffLeft = new System.Drawing.PointF((float)(botMaiore[i].X + (botMaiore[i + 1].X - botMaiore[i].X) * Math.Log10(incrsptx)), (float)kit.retPlot.Top);
                        diffRight = new System.Drawing.PointF(diffLeft.X, (float)kit.retPlot.Bottom);
                        if (hmt3 > 1 && x >= hmt3 && x % hmt3 == 0)
                        {
                            diffRight.Y += tamanhoincr;
                            kit.gr.DrawLine(Caneta3MyeN, diffLeft, diffRight);
                        }
                        else
                            kit.gr.DrawLine(CanetaLSS, diffLeft, diffRight);
                    }
                }
            }
            // Desenho das linhas horizontais principais
            for (int i = 0; i < ptiNRotulos.Y; i++)
            {
                // Converts the pixel row back to a world value, so the line at world zero gets a
                // distinct pen (vtCanetas[5]). Grid paper types ignore this and draw every line
                // alike.
                double yGraficoAtualDouble = kit.retrMundo.Top + (kit.retPlot.Bottom - leftMaior[i].Y) / kit.sizerConverteMundoParaPixel.Height;
                if (yGraficoAtualDouble != 0 || bPapel)
                    kit.gr.DrawLine(CanetaLS, leftMaior[i], rightMaior[i]);
                else
                    kit.gr.DrawLine(kit.vtCanetas[5], leftMaior[i], rightMaior[i]);
            }
            // Desenho das linhas verticais principais
            for (int i = 0; i < ptiNRotulos.X; i++)
            {
                double xGraficoAtualDouble = kit.retrMundo.Left + (botMaiore[i].X - kit.retPlot.Left) / kit.sizerConverteMundoParaPixel.Width;
                if (xGraficoAtualDouble != 0 || bPapel)
                    kit.gr.DrawLine(CanetaLS, botMaiore[i], topMaiore[i]);
                else
                    kit.gr.DrawLine(kit.vtCanetas[5], botMaiore[i], topMaiore[i]);
            }
        }

        /// <summary>
        /// Grid paper has no labels or titles, so the margin is only one font height on each side.
        /// The black frame is drawn last so it sits over the edge grid lines.
        /// </summary>
        public static void DesenhaPapeis(kitGraficos kit)
        {
            // variável usada nas funções anteriores
            float incr = Convert.ToSingle(kit.fonteBase.Height);

            // Área de plotagem de gráficos
            kit.gr.FillRectangle(kit.vtPinceis[5], kit.retGraphics); ;
            kit.retPlot = new System.Drawing.Rectangle(
                                        new System.Drawing.Point((int)(kit.retGraphics.Left + incr), (int)(kit.retGraphics.Top + incr)),
                                        new System.Drawing.Size((int)(kit.retGraphics.Width - 2 * incr), (int)(kit.retGraphics.Height - 2 * incr)));
            kit.gr.FillRectangle(kit.vtPinceis[4], kit.retPlot);
            kit.sizerConverteMundoParaPixel = new System.Drawing.SizeF(kit.retPlot.Width / kit.retrMundo.Width,
                                                                       kit.retPlot.Height / kit.retrMundo.Height);
            // Chama o método de desenho de linhas de grade
            DesenhaLinhasDeGrade(kit, incr);
            kit.gr.DrawRectangle(new System.Drawing.Pen(System.Drawing.Color.Black, 1.5f), kit.retPlot);
        }

        /// <summary>
        /// Método que desenha os rótulos do gráfico (numéricos)
        /// </summary>
        /// <param name="kit">Estrutura que contém os dados deste método</param>
        /// <param name="incr">Comprimento base de escala</param>
        public static void DesenhaRotulos(kitGraficos kit, double incr)
        {
            bool bPrimeiroGrau = (
                    (kit.enumTipoGrafico == EnumTipoGrafico.Linear) ||
                    (kit.enumTipoGrafico == EnumTipoGrafico.MultiLinear) ||
                    (kit.enumTipoGrafico == EnumTipoGrafico.SegmentosRetas) ||
                    (kit.enumTipoGrafico == EnumTipoGrafico.SegmentosRetasCoresDiferentes) ||
                    (kit.enumTipoGrafico == EnumTipoGrafico.PotencialBezier)) ||
                    (kit.enumTipoGrafico == EnumTipoGrafico.Histograma);
            bool bDilog = (kit.retrMundo.Left > 0) && (kit.retrMundo.Top > 0) && (kit.enumTipoGrafico == EnumTipoGrafico.Dilog);
            bool bMonologY = (kit.retrMundo.Top > 0) && (kit.enumTipoGrafico == EnumTipoGrafico.MonologY);
            bool bMonologX = (kit.retrMundo.Left > 0) && (kit.enumTipoGrafico == EnumTipoGrafico.MonologBezierX);

            System.Drawing.Point pti2dNRotulos = new System.Drawing.Point((int)(Math.Round((kit.retrMundo.Width / kit.sizerdxy.Width), 0) + 1),
                                                (int)(Math.Round((kit.retrMundo.Height / kit.sizerdxy.Height)) + 1));
            if (bMonologY)
                pti2dNRotulos.Y = (int)(Math.Round(Math.Log10(kit.retrMundo.Bottom) - Math.Log10(kit.retrMundo.Top)) + 1);
            else if (bMonologX)
                pti2dNRotulos.X = (int)(Math.Round(Math.Log10(kit.retrMundo.Right) - Math.Log10(kit.retrMundo.Left)) + 1);
            else if (bDilog)
                pti2dNRotulos = new System.Drawing.Point((int)(Math.Round(Math.Log10(kit.retrMundo.Right) - Math.Log10(kit.retrMundo.Left)) + 1),
                                                         (int)(Math.Round(Math.Log10(kit.retrMundo.Bottom) - Math.Log10(kit.retrMundo.Top)) + 1));

            double dx = 0;
            double dy = 0;
            double incry = 0;
            double incrx = 0;
            double[] ptY = new double[pti2dNRotulos.Y];
            double[] ptX = new double[pti2dNRotulos.X];
            if (bMonologY)
                incry = kit.retrMundo.Height / (pti2dNRotulos.Y - 1);
            else if (bMonologX)
                incrx = kit.retrMundo.Width / (pti2dNRotulos.X - 1);
            else if (bDilog)
            {
                incrx = kit.retrMundo.Width / (pti2dNRotulos.X - 1);
                incry = kit.retrMundo.Height / (pti2dNRotulos.Y - 1);
            }
            for (int i = 0; i < pti2dNRotulos.Y; i++)
            {
                if (bPrimeiroGrau || bMonologX)
                    dy = i * kit.sizerdxy.Height;
                else if (bMonologY || bDilog)
                    dy = i * incry;
                ptY[i] = kit.retPlot.Bottom - dy * kit.sizerConverteMundoParaPixel.Height;
            }
            for (int i = 0; i < pti2dNRotulos.X; i++)
            {
                if (bPrimeiroGrau || bMonologY)
                    dx = i * kit.sizerdxy.Width;
                else if (bMonologX || bDilog)
                    dx = i * incrx;
                ptX[i] = kit.retPlot.Left + dx * kit.sizerConverteMundoParaPixel.Width;
            }
            double[] vtOXY_X0 = new double[pti2dNRotulos.X];
            System.Drawing.PointF[] vtOXY_Xpt2d = new System.Drawing.PointF[pti2dNRotulos.X];
            for (int i = 0; i < pti2dNRotulos.X; i++)
            {
                if (bPrimeiroGrau || bMonologY)
                {
                    dx = i * kit.sizerdxy.Width;
                    vtOXY_X0[i] = kit.retrMundo.Left + dx;
                }
                else if (bMonologX || bDilog)
                {
                    dx = i * incrx;

                    // Log labels are the origin times powers of ten, so they are exact decades
                    // only when the origin is a power of ten.
                    vtOXY_X0[i] = kit.retrMundo.Left * Math.Pow(10, i);
                }
                vtOXY_Xpt2d[i] = new System.Drawing.PointF((float)(kit.retPlot.Left + dx * kit.sizerConverteMundoParaPixel.Width - incr / 3), (float)(kit.retPlot.Bottom + incr / 4));
            }
            double[] ordenadasY = new double[pti2dNRotulos.Y];
            System.Drawing.PointF[] ordenadasPTY = new System.Drawing.PointF[pti2dNRotulos.Y];
            int ymod = int.MinValue;
            for (int j = 0; j < pti2dNRotulos.Y; j++)
            {
                if (bPrimeiroGrau || bMonologX)
                {
                    dy = j * kit.sizerdxy.Height;
                    ordenadasY[j] = kit.retrMundo.Top + dy;
                }
                else if (bMonologY || bDilog)
                {
                    dy = j * incry;
                    ordenadasY[j] = kit.retrMundo.Top * Math.Pow(10, j);
                }
                // Finds the widest integer part among the Y labels to size the left offset of the
                // text. Convert.ToInt32 throws if a label's absolute value exceeds int.MaxValue.
                if (ymod < Convert.ToInt32(Math.Abs(ordenadasY[j])))
                    ymod = Convert.ToInt32(Math.Abs(ordenadasY[j]));
            }
            // Label width in characters: the integer digits, plus the decimals and the point when
            // decimals are shown, with a minimum of 2. The labels are shifted left by half of that
            // times the font height.
            int sizestr = Convert.ToString(ymod).Length;
            if (kit.pti2dNCasasDecimais.Y != 0)
                sizestr += kit.pti2dNCasasDecimais.Y + 1;
            if (sizestr < 2)
                sizestr = 2;
            for (int i = 0; i < pti2dNRotulos.Y; i++)
            {
                if (bPrimeiroGrau || bMonologX)
                    dy = i * kit.sizerdxy.Height;
                else if (bMonologY || bDilog)
                    dy = i * incry;
                ordenadasPTY[i] = new System.Drawing.PointF((float)((kit.retPlot.Left - 5 * (sizestr * incr) / 10)), (float)(kit.retPlot.Bottom - dy * kit.sizerConverteMundoParaPixel.Height - incr / 2));
            }
            System.Drawing.Font fontNumeros = new System.Drawing.Font("Times New Roman", 8);
            for (int i = 0; i < pti2dNRotulos.X; i++)
                kit.gr.DrawString(CString.ArredondaEConverteParaString(vtOXY_X0[i], kit.pti2dNCasasDecimais.X),
                                fontNumeros, kit.vtPinceis[6], vtOXY_Xpt2d[i]);
            for (int i = 0; i < pti2dNRotulos.Y; i++)
                kit.gr.DrawString(CString.ArredondaEConverteParaString(ordenadasY[i], kit.pti2dNCasasDecimais.Y),
                                fontNumeros, kit.vtPinceis[6], ordenadasPTY[i]);
        }

        /// <summary>
        /// The title is centred by estimating glyph width as 0.35 of the font height per character,
        /// not by measuring the string.
        /// </summary>
        public static void DesenhaTituloGraficoNomesEixos(kitGraficos kit, float incr)
        {
            // Desenho do Título do Gráfico
            float xtitulo = kit.retGraphics.Left + (kit.retGraphics.Width - 35 * kit.tituloGraf.Length * incr / 100) / 2;
            System.Drawing.PointF ptrtitulo = new System.Drawing.PointF((float)xtitulo, (float)(kit.retGraphics.Top + incr / 2));
            kit.gr.DrawString(kit.tituloGraf, kit.fonteBase, kit.vtPinceis[6], ptrtitulo);

            // Desenho do título do X
            System.Drawing.PointF ptrX = new System.Drawing.PointF((float)kit.retGraphics.Left, (float)(kit.retGraphics.Bottom - 3 * incr / 2));
            kit.gr.DrawString(kit.tituloX, kit.fonteBase, kit.vtPinceis[6], ptrX);

            // Desenho do título do Y
            System.Drawing.PointF ptrY = new System.Drawing.PointF((float)(kit.retGraphics.Left + 2 * incr / 3), (kit.retGraphics.Bottom + kit.retGraphics.Top + kit.tituloY.Length * incr / 3) / 2);
            System.Drawing.RectangleF diff = new System.Drawing.RectangleF(ptrY, new System.Drawing.SizeF((float)(kit.tituloY.Length * kit.fonteBase.Height), kit.fonteBase.Height));

            // The Y title is drawn rotated -90 degrees about its anchor. Rotating +90 about the
            // same point on the same matrix returns the transform to identity for later drawing.
            System.Drawing.Drawing2D.Matrix mat = new System.Drawing.Drawing2D.Matrix();
            mat.RotateAt(-90f, ptrY, System.Drawing.Drawing2D.MatrixOrder.Append);
            kit.gr.Transform = mat;
            kit.gr.DrawString(kit.tituloY, kit.fonteBase, kit.vtPinceis[6], diff);
            mat.RotateAt(90f, ptrY, System.Drawing.Drawing2D.MatrixOrder.Append);
            kit.gr.Transform = mat;
        }

        //Redimensiona uma imagem para exibição (qlqr dimensão) num picture box
        public static System.Drawing.Size DimensaoExibe(System.Windows.Forms.PictureBox pbox, System.Drawing.Bitmap bmpEntrada)
        {
            double razao;
            System.Drawing.Size szrBmpSaida;
            szrBmpSaida = new System.Drawing.Size();
            if (bmpEntrada.Height >= bmpEntrada.Width)
            {
                razao = (double)bmpEntrada.Height / pbox.Height;
                szrBmpSaida.Width = (int)((double)bmpEntrada.Width / razao);
                szrBmpSaida.Height = pbox.Height;
            }
            else
            {
                razao = (double)bmpEntrada.Width / pbox.Width;
                szrBmpSaida.Width = pbox.Width;
                szrBmpSaida.Height = (int)((double)bmpEntrada.Height / razao);
            }
            return szrBmpSaida;
        }

        //Redimensiona uma imagem para exibição (qlqr dimensão) num picture box
        public static System.Drawing.Size DimensaoExibe(System.Windows.Forms.PictureBox pbox, System.Drawing.Image imagemEntrada)
        {
            // The Bitmap created here is not disposed in this method.
            return DimensaoExibe(pbox, new System.Drawing.Bitmap(imagemEntrada));
        }

        //Método que escreve duas imagens no formulário: a de entrada no ponto ptE e a de saída no ponto ptS, em pixels da tela.
        public static void DesenhaImagem(System.Drawing.Graphics gr, System.Drawing.Point ptE, System.Drawing.Point ptS,
                                    System.Drawing.Bitmap bmpEntrada, System.Drawing.Bitmap bmpSaida)
        {
            gr.DrawImage(bmpEntrada, ptE);
            gr.DrawImage(bmpSaida, ptS);
        }

        //Método que escreve três imagens no formulário: a de entrada no ponto ptE, a intermediária no ponto ptM e a de saída no ponto ptS, em pixels da tela.
        public static void DesenhaImagem(System.Drawing.Graphics gr, System.Drawing.Point ptE, System.Drawing.Point ptM, System.Drawing.Point ptS,
                                    System.Drawing.Bitmap bmpEntrada, System.Drawing.Bitmap bmpM, System.Drawing.Bitmap bmpSaida)
        {
            gr.DrawImage(bmpEntrada, ptE);
            gr.DrawImage(bmpM, ptM);
            gr.DrawImage(bmpSaida, ptS);
        }
        #endregion

        #region Manipulação de itextsharp
        /// <summary>
        /// Criação de uma imagem do mesmo tamanho que o chart que será usado no pdf genérico para desenho de gráfico sem o componente
        /// Chart do System.Windows.Forms.
        /// </summary>
        /// <param name="chart">Objeto do componente de gráficos</param>
        /// <returns>Uma imagem do mesmo tamanho que o chart para ser afixada futuramente no pdf</returns>
        public static iTextSharp.text.Image CriaImagem(System.Windows.Forms.DataVisualization.Charting.Chart chart, System.Drawing.PointF ptrLocalizacao)
        {
            iTextSharp.text.Image iMsChart = null;
            using (MemoryStream iMsMemory = new MemoryStream())
            {
                // The stream is rewound before iTextSharp reads it, because SaveImage leaves the
                // position at the end. The image is built inside the using block, so the stream is
                // still open while it is read.
                chart.SaveImage(iMsMemory, System.Windows.Forms.DataVisualization.Charting.ChartImageFormat.Bmp);
                iMsMemory.Seek(0, SeekOrigin.Begin);
                iMsChart = iTextSharp.text.Image.GetInstance(iMsMemory);
            }

            iMsChart.SetAbsolutePosition(ptrLocalizacao.X, ptrLocalizacao.Y);

            return iMsChart;
        }
        #endregion
    }
}
