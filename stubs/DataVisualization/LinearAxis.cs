// Stand-in for System.Windows.Controls.DataVisualization.Charting.LinearAxis (WPF Toolkit): a
// numeric axis with an optional Interval between its marks.
namespace System.Windows.Controls.DataVisualization.Charting
{
    public class LinearAxis : NumericAxis
    {
        public static readonly DependencyProperty IntervalProperty = DependencyProperty.Register(
            "Interval", typeof(double?), typeof(LinearAxis), new PropertyMetadata(null));

        public double? Interval
        {
            get { return (double?)GetValue(IntervalProperty); }
            set { SetValue(IntervalProperty, value); }
        }
    }
}
