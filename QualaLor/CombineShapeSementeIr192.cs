/*
 * Builds a WPF 3D shape from five meshes whose sizes scale with Dimension: two ellipsoid meshes
 * centred Dimension above and below Center, and three cylinder layers around Center. A change to
 * any material, Dimension or Center runs PropertyChanged, which invalidates the model. WPF then
 * calls OnUpdateModel, which builds a new Model3DGroup and stores it in the private Model
 * property. Setting Model fires ModelPropertyChanged, which hands the group to Visual3DModel so
 * that it is drawn.
 */
using HelixToolkit.Wpf;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Media3D;

namespace QualaLor
{
    public class CombineShapeSementeIr192 : UIElement3D
    {
        /// <summary>
        /// Private, so only OnUpdateModel sets it. Its change callback, not this setter, is what
        /// pushes the result into Visual3DModel.
        /// </summary>
        private Model3D Model
        {
            get { return (Model3D)GetValue(ModelProperty); }
            set { SetValue(ModelProperty, value); }
        }

        public Material CylinderMaterial
        {
            get { return (Material)GetValue(CylinderMaterialProperty); }
            set { SetValue(CylinderMaterialProperty, value); }
        }

        public Material SphereMaterial
        {
            get { return (Material)GetValue(SphereMaterialProperty); }
            set { SetValue(SphereMaterialProperty, value); }
        }

        public Material CylinderMaterial2
        {
            get { return (Material)GetValue(CylinderMaterialProperty2); }
            set { SetValue(CylinderMaterialProperty2, value); }
        }

        public Material SphereMaterial2
        {
            get { return (Material)GetValue(SphereMaterialProperty2); }
            set { SetValue(SphereMaterialProperty2, value); }
        }

        /// <summary>
        /// Every size in OnUpdateModel scales with this. The default of 2.0 gives ellipsoid radii
        /// of 0.5, cylinder radii of 0.1, 0.4 and 0.5, and a cylinder height of 4.
        /// </summary>
        public double Dimension
        {
            get { return (double)GetValue(DimensionProperty); }
            set { SetValue(DimensionProperty, value); }
        }

        public Point3D Center
        {
            get { return (Point3D)GetValue(CenterProperty); }
            set { SetValue(CenterProperty, value); }
        }

        /// <summary>
        /// Registered with ModelPropertyChanged rather than PropertyChanged, because a new model
        /// must be shown, not rebuilt again.
        /// </summary>
        private static readonly DependencyProperty ModelProperty = DependencyProperty.Register("Model", typeof(Model3D), typeof(CombineShapeSementeIr192), new PropertyMetadata(ModelPropertyChanged));
        /// <summary>
        /// Each default is a blue DiffuseMaterial. A WPF default value is one object shared by
        /// every instance that has not set its own.
        /// </summary>
        public static readonly DependencyProperty CylinderMaterialProperty = DependencyProperty.Register("CylinderMaterial", typeof(Material), typeof(CombineShapeSementeIr192), new(new DiffuseMaterial(Brushes.Blue), PropertyChanged));
        public static readonly DependencyProperty SphereMaterialProperty = DependencyProperty.Register("SphereMaterial", typeof(Material), typeof(CombineShapeSementeIr192), new(new DiffuseMaterial(Brushes.Blue), PropertyChanged));
        public static readonly DependencyProperty CylinderMaterialProperty2 = DependencyProperty.Register("CylinderMaterial2", typeof(Material), typeof(CombineShapeSementeIr192), new(new DiffuseMaterial(Brushes.Blue), PropertyChanged));
        public static readonly DependencyProperty SphereMaterialProperty2 = DependencyProperty.Register("SphereMaterial2", typeof(Material), typeof(CombineShapeSementeIr192), new(new DiffuseMaterial(Brushes.Blue), PropertyChanged));
        public static readonly DependencyProperty DimensionProperty = DependencyProperty.Register("Dimension", typeof(double), typeof(CombineShapeSementeIr192), new(2.0, PropertyChanged));
        public static readonly DependencyProperty CenterProperty = DependencyProperty.Register("Center", typeof(Point3D), typeof(CombineShapeSementeIr192), new(new Point3D(0, 0, 0), PropertyChanged));

        protected override void OnUpdateModel()
        {
            // The ellipsoid radius and the outer cylinder radius are 0.25 of Dimension, the middle
            // boundary is 0.2, and the innermost radius is 0.05.
            var Raio_Sementes = 0.25 * Dimension;
            var Sementes_Nota = 0.2 * Dimension;
            var Linha_Nota = 0.05 * Dimension;

            EllipsoidGeometry Esfera = new()
            {
                ThetaDiv = 100,
                PhiDiv = 100,
                XLength = Raio_Sementes,
                YLength = Raio_Sementes,
                ZLength = Raio_Sementes,
                Center = Center + new Vector3D(0, Dimension, 0),
            };

            GeometryModel3D Sementes = new()
            {
                Geometry = Esfera.HalfTopMesh3D,
                Material = SphereMaterial,
                BackMaterial = SphereMaterial,
            };

            var Model3D = new Model3DGroup();

            Model3D.Children.Add(Sementes);

            // The same EllipsoidGeometry is moved to the opposite side, and HalfBottomMesh3D is
            // read only after the move. Sementes gets a new GeometryModel3D, so the child already
            // added is left as it was.
            Esfera.Center = Center + new Vector3D(0, -Dimension, 0);

            Sementes = new()
            {
                Geometry = Esfera.HalfBottomMesh3D,
                Material = SphereMaterial,
                BackMaterial = SphereMaterial,
            };

            Model3D.Children.Add(Sementes);

            // The layers start with the outer one, from 0.2 to 0.25 of Dimension. The same
            // CylinderGeometry is then narrowed twice, and Mesh3D is read after each change, so
            // each layer takes the radii set just before it.
            CylinderGeometry Cilindro = new()
            {
                ThetaDiv = 360,
                Rin = Sementes_Nota,
                Rout = Raio_Sementes,
                Height = 2 * Dimension,
                Center = Center
            };


            // The outer layer uses SphereMaterial, not a cylinder material, so it matches the
            // ellipsoid meshes.
            Sementes = new()
            {
                Geometry = Cilindro.Mesh3D,
                Material = SphereMaterial,
                BackMaterial = SphereMaterial,
            };

            Model3D.Children.Add(Sementes);


            // Both radii must change before Mesh3D is read. At the default Dimension this layer
            // runs from 0.1 to 0.4, drawn with CylinderMaterial.
            Cilindro.Rin = Linha_Nota;
            Cilindro.Rout = Sementes_Nota;
            Sementes = new()
            {
                Geometry = Cilindro.Mesh3D,
                Material = CylinderMaterial,
                BackMaterial = CylinderMaterial,
            };

            Model3D.Children.Add(Sementes);

            Cilindro.Rout = Linha_Nota;
            // With Rin at 0, the innermost layer spans radius 0 to Linha_Nota (0 to 0.1 at the
            // default Dimension) and uses CylinderMaterial2.
            Cilindro.Rin = 0;
            Sementes = new()
            {
                Geometry = Cilindro.Mesh3D,
                Material = CylinderMaterial2,
                BackMaterial = CylinderMaterial2,
            };

            Model3D.Children.Add(Sementes);

            // A fresh group is built on every update rather than the old one being edited.
            // Assigning it triggers ModelPropertyChanged.
            Model = Model3D;
        }

        private static void PropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The cast holds because these callbacks are registered only on this type's
            // properties.
            var Semente = (CombineShapeSementeIr192)d;
            // Rather than rebuilding here, InvalidateModel makes WPF call OnUpdateModel.
            Semente.InvalidateModel();
        }

        private static void ModelPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var Semente = (CombineShapeSementeIr192)d;
            // e.NewValue is the Model3DGroup from OnUpdateModel, and assigning Visual3DModel
            // replaces what is drawn.
            Semente.Visual3DModel = (Model3D)e.NewValue;
        }
    }
}
