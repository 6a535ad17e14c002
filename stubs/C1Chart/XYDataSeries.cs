// Stand-in for C1.WPF.C1Chart.XYDataSeries (ComponentOne WPF chart): a series of X and Y values
// with the size, fill, stroke and stroke thickness of its point symbols.
using System.Collections;
using System.Windows;
using System.Windows.Media;

namespace C1.WPF.C1Chart
{
    public class XYDataSeries : DataSeries
    {
        public IEnumerable XValuesSource { get; set; }

        public Size SymbolSize { get; set; }

        public Brush SymbolFill { get; set; }

        public Brush SymbolStroke { get; set; }

        public double SymbolStrokeThickness { get; set; }
    }
}
