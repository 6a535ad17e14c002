using System.Collections.Generic;
using System.Windows;
using System.Windows.Shapes;

namespace QualaLor
{
    /// <summary>
    /// Séries desenhadas como barras verticais finas (hastes): uma linha por ponto, da base até Y.
    /// </summary>
    public class DataCollectionStem
    {
        public List<DataSeries> DataList { get; set; } = new List<DataSeries>();

        /// <summary>
        /// cs.AddChartStyle deve vir antes, pois fixa o tamanho do CanvasChart.
        /// </summary>
        public void AddStems(ChartStyleGridlines cs)
        {
            double yBase = DataCollectionBar.LinhaDeBase(cs);
            foreach (DataSeries ds in DataList)
                foreach (Point ptr2d in ds.LineSeries.Points)
                {
                    Point ptr2dBase = cs.NormalizePoint(new Point(ptr2d.X, yBase));
                    Point ptr2dTopo = cs.NormalizePoint(ptr2d);
                    cs.CanvasChart.Children.Add(new Line
                    {
                        Stroke = ds.LineColor,
                        StrokeThickness = ds.LineThickness,
                        X1 = ptr2dBase.X,
                        Y1 = ptr2dBase.Y,
                        X2 = ptr2dTopo.X,
                        Y2 = ptr2dTopo.Y
                    });
                }
        }
    }
}
