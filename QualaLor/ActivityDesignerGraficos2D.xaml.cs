/*
 * A workflow activity designer that, whenever its chart grid is resized, sizes the text canvas to
 * match the grid and clears the drawn legend, chart and text elements.
 */
namespace QualaLor
{
    using System.Activities.Presentation;
    using System.Windows;
    using System.Windows.Controls;

    public partial class ActivityDesignerGraficos2D : ActivityDesigner
    {
        public ActivityDesignerGraficos2D()
        {
            InitializeComponent();
        }

        private void ChartGrid_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // ActualWidth and ActualHeight already hold the new size when SizeChanged fires.
            this.canvasText.Width = this.chartGrid.ActualWidth;
            this.canvasText.Height = this.chartGrid.ActualHeight;
            this.canvasLegend.Children.Clear();
            // Only the first child stays: with 4 children, RemoveRange(1, 3) removes indexes 1 to
            // 3.
            if (this.canvasChart.Children.Count > 1)
                this.canvasChart.Children.RemoveRange(1, this.canvasChart.Children.Count - 1);
            if (this.canvasText.Children.Count > 1)
                this.canvasText.Children.RemoveRange(1, this.canvasText.Children.Count - 1);
        }

    }
}
