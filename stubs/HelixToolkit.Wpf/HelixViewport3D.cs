// Stand-in for HelixToolkit.Wpf.HelixViewport3D: a control that shows a Viewport3D; Children and
// Camera are those of the viewport. It holds RotateGesture and ZoomExtentsWhenLoaded as given; the
// mouse camera handling of the original is not part of this stand-in.
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Media3D;

namespace HelixToolkit.Wpf
{
    [ContentProperty("Children")]
    public class HelixViewport3D : ContentControl
    {
        private readonly Viewport3D viewport = new Viewport3D();

        public HelixViewport3D()
        {
            Background = Brushes.Transparent;
            viewport.Camera = new PerspectiveCamera(new Point3D(0, 0, 10), new Vector3D(0, 0, -10), new Vector3D(0, 1, 0), 45);
            Content = viewport;
        }

        public Visual3DCollection Children => viewport.Children;

        public ProjectionCamera Camera
        {
            get { return viewport.Camera as ProjectionCamera; }
            set { viewport.Camera = value; }
        }

        public MouseGesture RotateGesture { get; set; } = new MouseGesture(MouseAction.RightClick);

        public bool ZoomExtentsWhenLoaded { get; set; }
    }
}
