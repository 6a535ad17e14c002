// Stand-in for C1.WPF.C1Chart.DataSeries (ComponentOne WPF chart): a named series of Y values.
using System.Collections;

namespace C1.WPF.C1Chart
{
    public class DataSeries
    {
        public string Label { get; set; }

        public IEnumerable ValuesSource { get; set; }
    }
}
