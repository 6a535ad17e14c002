// Stand-in for C1.WPF.C1Chart.C1ChartLegend (ComponentOne WPF chart): the legend element of a
// chart, with its position and orientation.
using System.Windows.Controls;

namespace C1.WPF.C1Chart
{
    public enum LegendPosition
    {
        BottomCenter
    }

    public class C1ChartLegend : Control
    {
        public LegendPosition Position { get; set; }

        public Orientation Orientation { get; set; } = Orientation.Vertical;
    }
}
