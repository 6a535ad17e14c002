// Stand-in for System.Windows.Controls.DataVisualization.Charting.NumericAxis (WPF Toolkit): an
// axis with an optional Minimum and Maximum.
namespace System.Windows.Controls.DataVisualization.Charting
{
    /// <summary>
    /// Minimum and Maximum are only stored here; the toolkit axis also bounds its plotted range
    /// with them.
    /// </summary>
    public abstract class NumericAxis : Axis
    {
        public static readonly DependencyProperty MinimumProperty = DependencyProperty.Register(
            "Minimum", typeof(double?), typeof(NumericAxis), new PropertyMetadata(null));
        public static readonly DependencyProperty MaximumProperty = DependencyProperty.Register(
            "Maximum", typeof(double?), typeof(NumericAxis), new PropertyMetadata(null));

        public double? Minimum
        {
            get { return (double?)GetValue(MinimumProperty); }
            set { SetValue(MinimumProperty, value); }
        }

        public double? Maximum
        {
            get { return (double?)GetValue(MaximumProperty); }
            set { SetValue(MaximumProperty, value); }
        }
    }
}
