// Stand-in for System.Windows.Controls.DataVisualization.Charting.LineSeries (WPF Toolkit): a line
// series with its own independent (X) and dependent range (Y) axes; it holds its data and does not
// draw it.
namespace System.Windows.Controls.DataVisualization.Charting
{
    public class LineSeries : DataPointSeries
    {
        public static readonly DependencyProperty IndependentAxisProperty = DependencyProperty.Register(
            "IndependentAxis", typeof(Axis), typeof(LineSeries), new PropertyMetadata(null));
        public static readonly DependencyProperty DependentRangeAxisProperty = DependencyProperty.Register(
            "DependentRangeAxis", typeof(Axis), typeof(LineSeries), new PropertyMetadata(null));

        public Axis IndependentAxis
        {
            get { return (Axis)GetValue(IndependentAxisProperty); }
            set { SetValue(IndependentAxisProperty, value); }
        }

        public Axis DependentRangeAxis
        {
            get { return (Axis)GetValue(DependentRangeAxisProperty); }
            set { SetValue(DependentRangeAxisProperty, value); }
        }
    }
}
