using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;

namespace QualaLor
{
    /// <summary>
    /// Conjunto de séries de barras (histogramas) de um gráfico 2D WPF desenhado com ChartStyleGridlines.
    /// </summary>
    public class DataCollectionBar
    {
        public enum BarTypeEnum
        {
            Vertical
        }

        public List<DataSeriesBar> DataList { get; set; } = new List<DataSeriesBar>();
        public BarTypeEnum BarType { get; set; } = BarTypeEnum.Vertical;

        /// <summary>
        /// Desenha, para cada ponto, um retângulo centrado em X, com a largura da série, da base (zero,
        /// limitado ao intervalo do eixo Y) até Y. cs.AddChartStyle deve vir antes.
        /// </summary>
        public void AddBars(ChartStyleGridlines cs)
        {
            double yBase = LinhaDeBase(cs);
            foreach (DataSeriesBar ds in DataList)
                foreach (Point ptr2d in ds.LineSeries.Points)
                {
                    Point ptr2dSuperiorEsquerdo = cs.NormalizePoint(new Point(ptr2d.X - ds.BarWidth / 2, Math.Max(ptr2d.Y, yBase)));
                    Point ptr2dInferiorDireito = cs.NormalizePoint(new Point(ptr2d.X + ds.BarWidth / 2, Math.Min(ptr2d.Y, yBase)));
                    Rectangle barra = new Rectangle
                    {
                        Stroke = ds.BorderColor,
                        Fill = ds.FillColor,
                        Width = Math.Abs(ptr2dInferiorDireito.X - ptr2dSuperiorEsquerdo.X),
                        Height = Math.Abs(ptr2dInferiorDireito.Y - ptr2dSuperiorEsquerdo.Y)
                    };
                    Canvas.SetLeft(barra, Math.Min(ptr2dSuperiorEsquerdo.X, ptr2dInferiorDireito.X));
                    Canvas.SetTop(barra, Math.Min(ptr2dSuperiorEsquerdo.Y, ptr2dInferiorDireito.Y));
                    cs.CanvasChart.Children.Add(barra);
                }
        }

        /// <summary>
        /// Zero quando está entre Ymin e Ymax; senão, o limite do eixo mais próximo de zero.
        /// </summary>
        public static double LinhaDeBase(ChartStyleGridlines cs) => Math.Max(cs.Ymin, Math.Min(0, cs.Ymax));
    }
}
