// Stand-in for the axis base of the WPF Toolkit charting (System.Windows.Controls.DataVisualization.
// Charting.Axis/DisplayAxis): holds Orientation, Title, ShowGridLines and AxisLabelStyle.
namespace System.Windows.Controls.DataVisualization.Charting
{
    public enum AxisOrientation
    {
        None,
        X,
        Y
    }

    /// <summary>
    /// Setting these only stores the value; unlike the toolkit's display axes, this class draws no
    /// title, labels or grid lines and never applies AxisLabelStyle.
    /// </summary>
    public abstract class Axis : Control
    {
        public static readonly DependencyProperty OrientationProperty = DependencyProperty.Register(
            "Orientation", typeof(AxisOrientation), typeof(Axis), new PropertyMetadata(AxisOrientation.None));
        public static readonly DependencyProperty TitleProperty = DependencyProperty.Register(
            "Title", typeof(object), typeof(Axis), new PropertyMetadata(null));
        public static readonly DependencyProperty ShowGridLinesProperty = DependencyProperty.Register(
            "ShowGridLines", typeof(bool), typeof(Axis), new PropertyMetadata(false));
        public static readonly DependencyProperty AxisLabelStyleProperty = DependencyProperty.Register(
            "AxisLabelStyle", typeof(Style), typeof(Axis), new PropertyMetadata(null));

        public AxisOrientation Orientation
        {
            get { return (AxisOrientation)GetValue(OrientationProperty); }
            set { SetValue(OrientationProperty, value); }
        }

        public object Title
        {
            get { return GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }

        public bool ShowGridLines
        {
            get { return (bool)GetValue(ShowGridLinesProperty); }
            set { SetValue(ShowGridLinesProperty, value); }
        }

        public Style AxisLabelStyle
        {
            get { return (Style)GetValue(AxisLabelStyleProperty); }
            set { SetValue(AxisLabelStyleProperty, value); }
        }
    }
}
