// Stand-in for System.Windows.Controls.DataVisualization.Charting.DataPointSeries (WPF Toolkit): a
// series that holds its items (ItemsSource) and the bindings that read each item's independent
// (X) and dependent (Y) value.
using System.Collections;
using System.Windows.Data;

namespace System.Windows.Controls.DataVisualization.Charting
{
    public abstract class DataPointSeries : Series
    {
        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register(
            "ItemsSource", typeof(IEnumerable), typeof(DataPointSeries), new PropertyMetadata(null));
        public static readonly DependencyProperty DataPointStyleProperty = DependencyProperty.Register(
            "DataPointStyle", typeof(Style), typeof(DataPointSeries), new PropertyMetadata(null));
        public static readonly DependencyProperty IsSelectionEnabledProperty = DependencyProperty.Register(
            "IsSelectionEnabled", typeof(bool), typeof(DataPointSeries), new PropertyMetadata(false));

        public IEnumerable ItemsSource
        {
            get { return (IEnumerable)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        public Style DataPointStyle
        {
            get { return (Style)GetValue(DataPointStyleProperty); }
            set { SetValue(DataPointStyleProperty, value); }
        }

        public bool IsSelectionEnabled
        {
            get { return (bool)GetValue(IsSelectionEnabledProperty); }
            set { SetValue(IsSelectionEnabledProperty, value); }
        }

        public Binding DependentValueBinding { get; set; }

        public Binding IndependentValueBinding { get; set; }

        /// <summary>Path of the dependent value; setting it replaces DependentValueBinding.</summary>
        public string DependentValuePath
        {
            get { return DependentValueBinding?.Path?.Path; }
            set { DependentValueBinding = value == null ? null : new Binding(value); }
        }

        /// <summary>Path of the independent value; setting it replaces IndependentValueBinding.</summary>
        public string IndependentValuePath
        {
            get { return IndependentValueBinding?.Path?.Path; }
            set { IndependentValueBinding = value == null ? null : new Binding(value); }
        }
    }
}
