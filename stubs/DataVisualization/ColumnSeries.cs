// Stand-in for System.Windows.Controls.DataVisualization.Charting.ColumnSeries (WPF Toolkit): a
// column series; it holds its data and does not draw it.
namespace System.Windows.Controls.DataVisualization.Charting
{
    public class ColumnSeries : DataPointSeries
    {
    }
}
