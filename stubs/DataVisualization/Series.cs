// Stand-in for System.Windows.Controls.DataVisualization.Charting.Series (WPF Toolkit): the base
// of the chart series, holding its Title.
namespace System.Windows.Controls.DataVisualization.Charting
{
    public abstract class Series : Control
    {
        public static readonly DependencyProperty TitleProperty = DependencyProperty.Register(
            "Title", typeof(object), typeof(Series), new PropertyMetadata(null));

        public object Title
        {
            get { return GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }
    }
}
