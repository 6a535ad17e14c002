// Stand-in for System.Windows.Controls.DataVisualization.Charting.CategoryAxis (WPF Toolkit): an
// axis of category labels.
namespace System.Windows.Controls.DataVisualization.Charting
{
    public class CategoryAxis : Axis
    {
    }
}
