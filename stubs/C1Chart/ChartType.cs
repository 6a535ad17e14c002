// Stand-in for C1.WPF.C1Chart.ChartType (ComponentOne WPF chart): the kind of chart drawn.
namespace C1.WPF.C1Chart
{
    public enum ChartType
    {
        XYPlot
    }
}
