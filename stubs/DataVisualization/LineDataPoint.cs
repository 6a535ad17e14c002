// Stand-in for System.Windows.Controls.DataVisualization.Charting.LineDataPoint (WPF Toolkit): the
// control of one point of a line series (styled through Background).
namespace System.Windows.Controls.DataVisualization.Charting
{
    public class LineDataPoint : Control
    {
    }
}
