// Stand-in for System.Windows.Controls.DataVisualization.Charting.AxisLabel (WPF Toolkit): the
// label control of an axis, styled through StringFormat.
namespace System.Windows.Controls.DataVisualization.Charting
{
    public class AxisLabel : Control
    {
        public static readonly DependencyProperty StringFormatProperty = DependencyProperty.Register(
            "StringFormat", typeof(string), typeof(AxisLabel), new PropertyMetadata(null));

        public string StringFormat
        {
            get { return (string)GetValue(StringFormatProperty); }
            set { SetValue(StringFormatProperty, value); }
        }
    }
}
