// Stand-in for _3DTools.ScreenSpaceLines3D (3DTools): line segments between consecutive pairs of
// Points (0-1, 2-3, ...), drawn in Color as flat strips that face the camera and stay Thickness
// pixels wide; the strips are rebuilt on every frame from the enclosing Viewport3D's camera.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Media3D;

namespace _3DTools
{
    public class ScreenSpaceLines3D : ModelVisual3D
    {
        public static readonly DependencyProperty PointsProperty = DependencyProperty.Register(
            "Points", typeof(Point3DCollection), typeof(ScreenSpaceLines3D), new PropertyMetadata(null));
        public static readonly DependencyProperty ColorProperty = DependencyProperty.Register(
            "Color", typeof(Color), typeof(ScreenSpaceLines3D), new PropertyMetadata(Colors.White, CorAlterada));
        public static readonly DependencyProperty ThicknessProperty = DependencyProperty.Register(
            "Thickness", typeof(double), typeof(ScreenSpaceLines3D), new PropertyMetadata(1.0));

        private readonly GeometryModel3D modelo = new GeometryModel3D();

        public ScreenSpaceLines3D()
        {
            Points = new Point3DCollection();
            AtualizaMaterial();
            Content = modelo;
        }

        /// <summary>The strips follow the camera only while the visual sits in a visual tree.</summary>
        protected override void OnVisualParentChanged(DependencyObject oldParent)
        {
            base.OnVisualParentChanged(oldParent);
            // In this stub, drawing follows the visual parent: the handler is removed on every
            // parent change and added back only while a parent exists. 3DTools instead subscribes
            // to CompositionTarget.Rendering in its constructor and never unsubscribes.
            CompositionTarget.Rendering -= AoRenderizar;
            if (VisualTreeHelper.GetParent(this) != null)
                CompositionTarget.Rendering += AoRenderizar;
        }

        private void AoRenderizar(object sender, EventArgs e) => Reconstroi();

        public Point3DCollection Points
        {
            get { return (Point3DCollection)GetValue(PointsProperty); }
            set { SetValue(PointsProperty, value); }
        }

        public Color Color
        {
            get { return (Color)GetValue(ColorProperty); }
            set { SetValue(ColorProperty, value); }
        }

        public double Thickness
        {
            get { return (double)GetValue(ThicknessProperty); }
            set { SetValue(ThicknessProperty, value); }
        }

        private static void CorAlterada(DependencyObject d, DependencyPropertyChangedEventArgs e) =>
            ((ScreenSpaceLines3D)d).AtualizaMaterial();

        private void AtualizaMaterial()
        {
            modelo.Material = new EmissiveMaterial(new SolidColorBrush(Color));
            modelo.BackMaterial = modelo.Material;
        }

        /// <summary>
        /// Rebuilds the strips for the current camera; nothing is drawn while the visual is not
        /// inside a Viewport3D with a camera.
        /// </summary>
        private void Reconstroi()
        {
            Viewport3DVisual vista = null;
            DependencyObject o = this;
            while (o != null && (vista = o as Viewport3DVisual) == null)
                o = VisualTreeHelper.GetParent(o);
            Camera camera = vista?.Camera;
            double larguraTela = vista?.Viewport.Width ?? 0;
            MeshGeometry3D malha = new MeshGeometry3D();
            Point3DCollection pts = Points;
            if (camera != null && larguraTela > 0 && pts != null)
            {
                for (int i = 0; i + 1 < pts.Count; i += 2)
                    Segmento(malha, pts[i], pts[i + 1], camera, larguraTela);
            }
            modelo.Geometry = malha;
        }

        private void Segmento(MeshGeometry3D malha, Point3D p0, Point3D p1, Camera camera, double larguraTela)
        {
            Vector3D direcao = p1 - p0;
            if (direcao.Length == 0) return;
            Point3D posicaoCamera = camera is ProjectionCamera pc ? pc.Position : new Point3D();
            Vector3D visada = camera is ProjectionCamera pc2 ? pc2.LookDirection : new Vector3D(0, 0, -1);
            Point3D meio = p0 + direcao / 2;
            Vector3D paraMeio = camera is PerspectiveCamera ? meio - posicaoCamera : visada;
            Vector3D lado = Vector3D.CrossProduct(direcao, paraMeio);
            if (lado.Length == 0) return;
            lado.Normalize();
            int k = malha.Positions.Count;
            foreach (Point3D p in new[] { p0, p1 })
            {
                Vector3D meiaLargura = lado * (Thickness / 2 * TamanhoPixel(p, camera, larguraTela));
                malha.Positions.Add(p + meiaLargura);
                malha.Positions.Add(p - meiaLargura);
            }
            malha.TriangleIndices.Add(k); malha.TriangleIndices.Add(k + 1); malha.TriangleIndices.Add(k + 2);
            malha.TriangleIndices.Add(k + 2); malha.TriangleIndices.Add(k + 1); malha.TriangleIndices.Add(k + 3);
        }

        /// <summary>World length that one screen pixel spans at point p.</summary>
        private static double TamanhoPixel(Point3D p, Camera camera, double larguraTela)
        {
            if (camera is OrthographicCamera oc)
                return oc.Width / larguraTela;
            if (camera is PerspectiveCamera pc)
            {
                Vector3D visada = pc.LookDirection;
                visada.Normalize();
                double profundidade = Math.Abs(Vector3D.DotProduct(p - pc.Position, visada));
                return 2 * profundidade * Math.Tan(pc.FieldOfView * Math.PI / 360) / larguraTela;
            }
            return 1.0 / larguraTela;
        }
    }
}
