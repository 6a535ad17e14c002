using System.Collections.Generic;
using System.Windows;
using System.Windows.Shapes;

namespace QualaLor
{
    /// <summary>
    /// Séries desenhadas em degraus: cada valor se mantém até o X do ponto seguinte.
    /// </summary>
    public class DataCollectionStairstep
    {
        public List<DataSeries> DataList { get; set; } = new List<DataSeries>();

        /// <summary>
        /// cs.AddChartStyle deve vir antes, pois fixa o tamanho do CanvasChart.
        /// </summary>
        public void AddStairstep(ChartStyleGridlines cs)
        {
            foreach (DataSeries ds in DataList)
            {
                Polyline degraus = new Polyline { Stroke = ds.LineColor, StrokeThickness = ds.LineThickness };
                for (int i = 0; i < ds.LineSeries.Points.Count; i++)
                {
                    Point ptr2d = ds.LineSeries.Points[i];
                    degraus.Points.Add(cs.NormalizePoint(ptr2d));
                    if (i + 1 < ds.LineSeries.Points.Count)
                        degraus.Points.Add(cs.NormalizePoint(new Point(ds.LineSeries.Points[i + 1].X, ptr2d.Y)));
                }
                cs.CanvasChart.Children.Add(degraus);
            }
        }
    }
}
