/*
 * Plots a yield curve against energy in a WPF window. The Zef and Tmax up-down values are read as
 * text and converted to doubles. They produce about fifty points of Y = kt/(1 + kt), with k =
 * 0.0006·Zef, which are copied into the chart's VtrX and VtrY arrays. The chart is redrawn when
 * the grid resizes and when either up-down changes, but only after bDesenhar has been set during
 * construction.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Xceed.Wpf.Toolkit;
using System.Drawing;

namespace QualaLor
{
    /// <summary>
    /// Interaction logic for BetaRendimento.xaml
    /// </summary>
    public partial class BetaRendimento : Window
    {
        /// <summary>
        /// Holds its default false while InitializeComponent runs, so ValueChanged and SizeChanged
        /// events raised while the XAML is still being built skip AdicionaChart. Both constructors
        /// set it to true right after.
        /// </summary>
        private readonly bool bDesenhar;

        public BetaRendimento()
        {
            InitializeComponent();
            bDesenhar = true;

            decimalUpDownZef.Focus();

            this.ContextMenu = CControlesWPF.AdicionaMenuDeContextoWPF_Pt(new bool[] { true, true, true, true, true }, MenuItemContextMenu_Click);

            chartRendimentoBeta.Title = "Rendimento de β";
            chartRendimentoBeta.XLabel = "Energia (MeV)";
            chartRendimentoBeta.YLabel = "Y";
        }

        /// <summary>
        /// Same setup as the parameterless constructor, plus a window icon converted from the given
        /// bitmap.
        /// </summary>
        public BetaRendimento(Bitmap bmpIcone)
        {
            InitializeComponent();
            Icon = CBitmap.ToImageSource(bmpIcone);
            bDesenhar = true;

            decimalUpDownZef.Focus();

            this.ContextMenu = CControlesWPF.AdicionaMenuDeContextoWPF_Pt(new bool[] { true, true, true, true, true }, MenuItemContextMenu_Click);

            chartRendimentoBeta.Title = "Rendimento de β";
            chartRendimentoBeta.XLabel = "Energia (MeV)";
            chartRendimentoBeta.YLabel = "Y";
        }

        private void GridGrafico_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (bDesenhar) AdicionaChart();
        }

        private void MenuItemContextMenu_Click(object sender, RoutedEventArgs e)
        {
            if (sender is MenuItem) CControlesMistos.MenuMisto(gridPrincipal, this, sender);
        }

        /// <summary>
        /// Both up-downs share this handler; the sender check keeps any other DecimalUpDown wired
        /// to it from triggering a redraw.
        /// </summary>
        private void DecimalUpDownZefTmax_ValueChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            DecimalUpDown decimalUpDown = sender as DecimalUpDown;
            if (decimalUpDown == decimalUpDownZef || decimalUpDown == decimalUpDownTmax)
            {
                if (bDesenhar) AdicionaChart();
            }
        }

        private void AdicionaChart()
        {
            double t, yT;
            CPointCollection vtrPointsY = new CPointCollection();
            double tMax = CConverteMistas.ToDouble(decimalUpDownTmax.Text);
            double zEff = CConverteMistas.ToDouble(decimalUpDownZef.Text);
            t = 0;
            // The step is a fiftieth of tMax. The check comes before the increment, so the first
            // point is at t = d and the last can land one step past tMax, giving about 50 or 51
            // points. A negative tMax breaks at once and leaves the chart arrays empty.
            double d = tMax / 50;
            while (true)
            {
                if (t > tMax) break;
                t += d;
                // Equivalent to kt/(1 + kt) with k = 0.0006·zEff; e.g. zEff = 10 and t = 2 give kt
                // = 0.012 and Y ≈ 0.0119. t = 0 itself is never evaluated.
                yT = 1 / (1 + Math.Pow(0.0006 * zEff * t, -1));
                vtrPointsY.Add(new System.Windows.Point(t, yT));
            }

            // The points are split into parallel X and Y arrays of equal length for the chart.
            chartRendimentoBeta.VtrX = new double[vtrPointsY.Count];
            chartRendimentoBeta.VtrY = new double[vtrPointsY.Count];
            for (int i = 0; i < chartRendimentoBeta.VtrY.Length; i++)
            {
                chartRendimentoBeta.VtrX[i] = vtrPointsY[i].X;
                chartRendimentoBeta.VtrY[i] = vtrPointsY[i].Y;
            }
        }
    }
}
