// Stand-in for C1.WPF.C1Chart.ChartView (ComponentOne WPF chart): the plot area's margin and its
// X and Y axes.
using System.Windows;

namespace C1.WPF.C1Chart
{
    public class ChartView
    {
        public Thickness Margin { get; set; }

        public Axis AxisX { get; set; } = new Axis();

        public Axis AxisY { get; set; } = new Axis();
    }
}
