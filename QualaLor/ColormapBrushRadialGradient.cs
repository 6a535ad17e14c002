/*
 * Builds radial gradient colormap brushes on one RadialGradientBrush that each instance owns. Each
 * colormap method adds its gradient stops to that brush, then calls InicializaPropriedades to copy
 * the geometry and opacity properties onto it, and returns the same brush. The properties are
 * therefore read at that call, and setting them later has no effect until another colormap method
 * runs.
 */
using System.Windows;
using System.Windows.Media;

namespace QualaLor
{
    public class ColormapBrushRadialGradient
    {
        /// <summary>
        /// Center and GradientOrigin both start at the middle of the area, so the gradient begins
        /// at the centre and spreads out evenly.
        /// </summary>
        private Point center = new Point(0.5, 0.5);
        public Point Center
        {
            get => center;
            set => center = value;
        }

        private Point gradientOrigin = new Point(0.5, 0.5);
        public Point GradientOrigin
        {
            get => gradientOrigin;
            set => gradientOrigin = value;
        }

        /// <summary>
        /// The 0.5 radii make the ellipse reach the edges of the area when the brush maps relative
        /// to the bounding box, which is the WPF default. Offset 1 of every colormap then lands on
        /// that edge.
        /// </summary>
        public double RadiusX { get; set; } = 0.5;
        public double RadiusY { get; set; } = 0.5;
        public double Opacity { get; set; } = 1;

        /// <summary>
        /// One brush per instance, so stops from a second colormap call are appended to those
        /// already present rather than replacing them. Every caller that receives it holds this
        /// same object.
        /// </summary>
        private readonly RadialGradientBrush brush = new RadialGradientBrush(); // Brush que representa o mapa de cores

        /// <summary>
        /// Spring colormap, changes cmap into a brush. Magenta-yellow gradient.
        /// </summary>
        public RadialGradientBrush Spring()
        {
            // Offset 0 is painted at GradientOrigin and offset 1 at the ellipse edge, so the first
            // stop is the centre colour.
            brush.GradientStops.Add(new GradientStop(Color.FromRgb(0xFF, 0x00, 0xFF), 0));
            brush.GradientStops.Add(new GradientStop(Color.FromRgb(0xFF, 0xFF, 0x00), 1));

            InicializaPropriedades();

            return brush;
        }

        /// <summary>
        /// Summer colormap, changes cmap into a brush. Green-Yellow gradient.
        /// </summary>
        public RadialGradientBrush Summer()
        {
            brush.GradientStops.Add(new GradientStop(Color.FromRgb(0x00, 0x80, 0x5A), 0));
            brush.GradientStops.Add(new GradientStop(Color.FromRgb(0xFF, 0xFF, 0x5A), 1));

            InicializaPropriedades();

            return brush;
        }

        public RadialGradientBrush Autumn()
        {
            brush.GradientStops.Add(new GradientStop(Color.FromRgb(0xFF, 0x00, 0x00), 0));
            brush.GradientStops.Add(new GradientStop(Color.FromRgb(0xFF, 0xFF, 0x00), 1));

            InicializaPropriedades();

            return brush;
        }

        public RadialGradientBrush Winter()
        {
            brush.GradientStops.Add(new GradientStop(Color.FromRgb(0x00, 0x00, 0xFF), 0));
            brush.GradientStops.Add(new GradientStop(Color.FromRgb(0x00, 0xFF, 0x80), 1));

            InicializaPropriedades();

            return brush;
        }

        public RadialGradientBrush Hot()
        {
            // Six stops at uneven offsets. WPF interpolates between neighbours, so the band from
            // 0.25 to 0.375 is narrower than the band from 0.375 to 0.625.
            brush.GradientStops.Add(new GradientStop(Color.FromRgb(0x55, 0x00, 0x00), 0));
            brush.GradientStops.Add(new GradientStop(Color.FromRgb(0xFF, 0x00, 0x00), 0.25));
            brush.GradientStops.Add(new GradientStop(Color.FromRgb(0xFF, 0x55, 0x00), 0.375));
            brush.GradientStops.Add(new GradientStop(Color.FromRgb(0xFF, 0xFF, 0x00), 0.625));
            brush.GradientStops.Add(new GradientStop(Color.FromRgb(0xFF, 0xFF, 0x80), 0.75));
            brush.GradientStops.Add(new GradientStop(Color.FromRgb(0xFF, 0xFF, 0xFF), 1));

            InicializaPropriedades();

            return brush;
        }

        public RadialGradientBrush Cool()
        {
            brush.GradientStops.Add(new GradientStop(Color.FromRgb(0x00, 0xFF, 0xFF), 0));
            brush.GradientStops.Add(new GradientStop(Color.FromRgb(0xFF, 0x00, 0xFF), 1));

            InicializaPropriedades();

            return brush;
        }

        public RadialGradientBrush Gray()
        {
            brush.GradientStops.Add(new GradientStop(Color.FromRgb(0x00, 0x00, 0x00), 0));
            brush.GradientStops.Add(new GradientStop(Color.FromRgb(0xFF, 0xFF, 0xFF), 1));

            InicializaPropriedades();

            return brush;
        }

        public RadialGradientBrush Jet()
        {
            //blue, cyan, yellow, red
            brush.GradientStops.Add(new GradientStop(Color.FromRgb(0x00, 0x00, 0xFF), 0));
            brush.GradientStops.Add(new GradientStop(Color.FromRgb(0x00, 0x80, 0xFF), 0.143));
            brush.GradientStops.Add(new GradientStop(Color.FromRgb(0x00, 0xFF, 0xFF), 0.286));
            brush.GradientStops.Add(new GradientStop(Color.FromRgb(0x80, 0xFF, 0x80), 0.429));
            brush.GradientStops.Add(new GradientStop(Color.FromRgb(0xFF, 0xFF, 0x00), 0.571));
            brush.GradientStops.Add(new GradientStop(Color.FromRgb(0xFF, 0x80, 0x00), 0.714));
            brush.GradientStops.Add(new GradientStop(Color.FromRgb(0xFF, 0x00, 0x00), 0.827));
            brush.GradientStops.Add(new GradientStop(Color.FromRgb(0x80, 0x00, 0x00), 1));

            InicializaPropriedades();

            return brush;
        }

        /// <summary>
        /// Copies the current property values onto the brush. Every colormap method calls this
        /// after adding its stops.
        /// </summary>
        public void InicializaPropriedades()
        {
            brush.Center = Center;
            brush.GradientOrigin = GradientOrigin;
            brush.RadiusX = RadiusX;
            brush.RadiusY = RadiusY;
            brush.Opacity = Opacity;
        }
    }
}
