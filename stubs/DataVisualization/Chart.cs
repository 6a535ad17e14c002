// Stand-in for System.Windows.Controls.DataVisualization.Charting.Chart (WPF Toolkit): a control
// that holds its Title, Axes and Series (series written directly inside the chart go to Series).
// It does not draw them.
using System.Collections.ObjectModel;
using System.Windows.Markup;

namespace System.Windows.Controls.DataVisualization.Charting
{
    [ContentProperty("Series")]
    public class Chart : Control
    {
        public static readonly DependencyProperty TitleProperty = DependencyProperty.Register(
            "Title", typeof(object), typeof(Chart), new PropertyMetadata(null));

        public object Title
        {
            get { return GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }

        public Collection<Axis> Axes { get; } = new Collection<Axis>();

        public Collection<Series> Series { get; } = new Collection<Series>();
    }
}
