using System.Collections.Generic;

namespace QualaLor
{
    /// <summary>
    /// Conjunto de séries de linhas de um gráfico 2D WPF desenhado com ChartStyleGridlines.
    /// </summary>
    public class DataCollection
    {
        public List<DataSeries> DataList { get; set; } = new List<DataSeries>();

        /// <summary>
        /// Converte os pontos de cada série em pixels do CanvasChart de cs e acrescenta as polilinhas
        /// a ele. cs.AddChartStyle deve vir antes, pois fixa o tamanho do CanvasChart. Os pontos são
        /// trocados no lugar, por isso cada série é desenhada uma única vez.
        /// </summary>
        public void AddLines(ChartStyleGridlines cs)
        {
            int iSerie = 0;
            foreach (DataSeries ds in DataList)
            {
                if (ds.SeriesName == "Default Name")
                    ds.SeriesName = "DataSeries" + iSerie.ToString();
                ds.AddLinePattern();
                for (int i = 0; i < ds.LineSeries.Points.Count; i++)
                    ds.LineSeries.Points[i] = cs.NormalizePoint(ds.LineSeries.Points[i]);
                cs.CanvasChart.Children.Add(ds.LineSeries);
                iSerie++;
            }
        }
    }
}
