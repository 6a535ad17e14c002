// Stand-in for C1.WPF.C1Chart.ChartData (ComponentOne WPF chart): the chart's series and the names
// of the items along X (category charts).
using System.Collections;
using System.Collections.ObjectModel;

namespace C1.WPF.C1Chart
{
    public class ChartData
    {
        public ObservableCollection<DataSeries> Children { get; } = new ObservableCollection<DataSeries>();

        public IEnumerable ItemNames { get; set; }
    }
}
