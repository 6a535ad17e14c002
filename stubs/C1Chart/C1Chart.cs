// Stand-in for C1.WPF.C1Chart.C1Chart (ComponentOne WPF chart): a control that holds what it is
// given - chart type, palette, theme, view (axes), data (series) and extra children such as a
// legend. A chart control is a renderer; this stand-in does not draw the series.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace C1.WPF.C1Chart
{
    public class C1Chart : Control
    {
        private int nivelAtualizacao;

        public ChartType ChartType { get; set; } = ChartType.XYPlot;

        public IList<Brush> CustomPalette { get; set; }

        public ResourceDictionary Theme { get; set; }

        public ChartView View { get; set; } = new ChartView();

        public ChartData Data { get; set; } = new ChartData();

        /// <summary>Elements shown with the chart that are not data, such as a legend.</summary>
        public ObservableCollection<UIElement> Children { get; } = new ObservableCollection<UIElement>();

        /// <summary>Starts a batch of changes; calls nest and must be paired with EndUpdate.</summary>
        public void BeginUpdate() => nivelAtualizacao++;

        /// <summary>Ends a batch of changes started by BeginUpdate.</summary>
        public void EndUpdate()
        {
            if (nivelAtualizacao > 0) nivelAtualizacao--;
            if (nivelAtualizacao == 0) InvalidateVisual();
        }
    }
}
