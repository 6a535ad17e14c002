using ArquivosDeDados;
using HelixToolkit.Wpf;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using System.Xml.Linq;

namespace QualaLor
{
    public class CViewport3D : Viewport3D
    {
        /// <summary>
        /// Builds the default scene: a box lit by an ambient and a directional light, seen from a
        /// fixed perspective camera that aims at the origin.
        /// </summary>
        public CViewport3D(double larguraCena, double fracaoDaLarguraParaX0)
        {
            // A posição da câmera em (x, y, z)...

            Point3D ptr3dPosicaoCamera = new Point3D(-2, 2, 4);

            // Cria as luzes que compõem o modelo 3D...

            AmbientLight luzAmbiente = new AmbientLight(Colors.Gray);
            // The direction vector (1, -2, -3) points down and away from the viewer, so faces
            // turned toward the upper front receive the most light.
            DirectionalLight luzDirecional = new DirectionalLight(Colors.Gray, new Vector3D(1, -2, -3));

            // Define as cores que serão aplicadas ao modelo 3D...

            SolidColorBrush pincelFrente = Brushes.Cyan;
            // The red brush becomes the BackMaterial, so it shows only where the viewer sees the
            // back side of a triangle.
            SolidColorBrush pincelTras = Brushes.Red;

            // A largura do cubo é calculada com base na largura da cena ...

            double X0 = larguraCena * fracaoDaLarguraParaX0;

            // Configura o "Viewport3D" ...

            AtualizaCViewport3D(X0, ptr3dPosicaoCamera, luzAmbiente, luzDirecional, pincelFrente, pincelTras);

        }

        /// <summary>
        /// Aims the camera from ptr3dPosicao toward ptr3dReferencia; note that the reference point
        /// comes first in this overload.
        /// </summary>
        public static PerspectiveCamera CriaCameraPerspectiva(Point3D ptr3dReferencia, Point3D ptr3dPosicao, double campoDeVisao)
        {
            // Cria a câmera perspectiva e aplica os parametros de entrada...

            PerspectiveCamera cameraPerspectiva = new PerspectiveCamera { Position = ptr3dPosicao };

            // calcula a 'LOOK DIRECTION'... o cálculo leva em conta o 'Point3D' de referência e a posição da câmera (ponto de referência)...

            cameraPerspectiva.LookDirection = new Vector3D(ptr3dReferencia.X - cameraPerspectiva.Position.X, ptr3dReferencia.Y - cameraPerspectiva.Position.Y, ptr3dReferencia.Z - cameraPerspectiva.Position.Z);

            // define 'UP DIRECTION' com a coordenada default ( 'Y' positiva );

            cameraPerspectiva.UpDirection = new Vector3D(0, 1, 0);

            // define o campo de visão da câmera (em graus)...

            cameraPerspectiva.FieldOfView = campoDeVisao;

            // retorna a câmera pronta para ser usada...

            return (cameraPerspectiva);
        }

        /// <summary>
        /// Always aims at the origin, so a position at the origin leaves the camera with a zero
        /// look direction.
        /// </summary>
        public static PerspectiveCamera CriaCameraPerspectiva(Point3D ptr3dPosicao, double campoDeVisao)
        {
            // Cria a câmera perspectiva e aplica os parâmetros de entrada...

            PerspectiveCamera cameraPerspectiva = new PerspectiveCamera
            {
                Position = ptr3dPosicao,
                LookDirection = new Vector3D(-ptr3dPosicao.X, -ptr3dPosicao.Y, -ptr3dPosicao.Z),
                UpDirection = new Vector3D(0, 1, 0),
                FieldOfView = campoDeVisao
            };

            // retorna a câmera de perspectiva criada...
           
            return cameraPerspectiva;
        }

        public static PerspectiveCamera CriaCameraPerspectiva(Point3D ptr3dPosicao, Vector3D vtr3dLookDirection)
        {
            // Cria a câmera perspectiva e aplica os parâmetros de entrada...

            PerspectiveCamera cameraPerspectiva = new PerspectiveCamera
            {
                Position = ptr3dPosicao,
                LookDirection = vtr3dLookDirection,
                UpDirection = new Vector3D(0, 1, 0),
                FieldOfView = 45
            };

            // retorna a câmera de perspectiva criada...

            return cameraPerspectiva;
        }

        public static PerspectiveCamera CriaCameraPerspectiva(Point3D ptr3dPosicao, Vector3D vtr3dLookDirection, double campoDeVisao)
        {
            // Cria a câmera perspectiva e aplica os parâmetros de entrada...

            PerspectiveCamera cameraPerspectiva = new PerspectiveCamera
            {
                Position = ptr3dPosicao,
                LookDirection = vtr3dLookDirection,
                UpDirection = new Vector3D(0, 1, 0),
                FieldOfView = campoDeVisao
            };

            // retorna a câmera de perspectiva criada...

            return cameraPerspectiva;
        }

        public static PerspectiveCamera CriaCameraPerspectiva(Point3D ptr3dPosicao, Vector3D vtr3dLookDirection, Vector3D vtr3dUpDirection, double campoDeVisao)
        {
            // Cria a câmera perspectiva e aplica os parâmetros de entrada...

            var cameraPerspectiva = new PerspectiveCamera
            {
                Position = ptr3dPosicao,
                LookDirection = vtr3dLookDirection,
                UpDirection = vtr3dUpDirection,
                FieldOfView = campoDeVisao
            };

            // retorna a câmera de perspectiva criada...

            return cameraPerspectiva;
        }

        /// <summary>
        /// Width is the visible width of the view in world units, and the camera always aims at the
        /// origin.
        /// </summary>
        public static OrthographicCamera CriaCameraOrtografica(double larguraCamera, Point3D ptr3dPosicao)
        {
            // Cria a câmera ortográfica e aplica os parametros de entrada...

            OrthographicCamera cameraOrtografica = new OrthographicCamera
            {
                Position = ptr3dPosicao,
                LookDirection = new Vector3D(-ptr3dPosicao.X, -ptr3dPosicao.Y, -ptr3dPosicao.Z),
                UpDirection = new Vector3D(0, 1, 0),
                Width = larguraCamera,
            };

            // retorna a câmera ortográfica pronta para ser usada...

            return (cameraOrtografica);
        }

        public static OrthographicCamera CriaCameraOrtografica(double larguraCamera, Point3D ptr3dPosicao, Vector3D vtr3dLookDirection)
        {
            // Cria a câmera ortográfica e aplica os parâmetros de entrada...

            OrthographicCamera cameraOrtografica = new OrthographicCamera
            {
                Position = ptr3dPosicao,
                LookDirection = vtr3dLookDirection,
                UpDirection = new Vector3D(0, 1, 0),
                Width = larguraCamera,
            };

            // retorna a câmera ortográfica pronta para ser usada...

            return (cameraOrtografica);
        }

        /// <summary>
        /// Each call appends a new ModelVisual3D and replaces the camera, so repeated calls stack
        /// boxes and lights instead of replacing them.
        /// </summary>
        public void AtualizaCViewport3D(double x0, Point3D ptr2dPosicaoCamera, AmbientLight luzAmbiente, DirectionalLight luzDirecional, SolidColorBrush pincelMaterial, SolidColorBrush pincelBackMaterial)
        {
            if (this != null)
            {
                // cria um 'ModelVisual3D'...

                ModelVisual3D modelVisual3d = new ModelVisual3D();

                // cria um 'Model3DGroup' para conter o modelo 3D...

                Model3DGroup modelGroup = new Model3DGroup();

                // define o 'Content' do 'ModelVisual3D' como o grupo que contém as geometrias e as luzes...

                modelVisual3d.Content = modelGroup;

                // adiciona o 'ModelVisual3D' ao CViewport3D...

                Children.Add(modelVisual3d);

                // cria e define a câmera perspectiva...

                DefineCameraPerspectiva(ptr2dPosicaoCamera);

                // adiciona luzes...

                AdicionaLuzes(luzAmbiente, luzDirecional, modelGroup);

                // Adiciona as geometrias 3D ao grupo...

                DefineGrupoModelos3D(x0, pincelMaterial, pincelBackMaterial, modelGroup);
            }
        }

        //      7 +------+ 6
        //      /|     / |
        //     / |    /  |
        //   4+------+5   |
        //    |3 +   |   +2
        //    |  /   |  /
        //    | /    | /
        //    |/     |/
        //   0+------+1

        public void DefineGrupoModelos3D(double x0, SolidColorBrush pincelMaterial, SolidColorBrush pincelBackMaterial, Model3DGroup grupo3d)
        {
            // Coordenadas conforme imagens de simulador...

            double z0 = -4 * x0;

            // Coordenadas do cubo (posição da câmera varia)...

            Point3D[] points = new Point3D[]
            {
                new Point3D(0, x0, 0), new Point3D(0, 0, 0), new Point3D(x0, x0, 0), new Point3D(x0, 0, 0),
                new Point3D(0, x0, z0), new Point3D(0, 0, z0), new Point3D(0, x0, 0), new Point3D(0, 0, 0),
                new Point3D(x0, x0, z0), new Point3D(0, x0, z0), new Point3D(x0, x0, 0), new Point3D(0, x0, 0),
                new Point3D(x0, x0, 0), new Point3D(x0, 0, 0), new Point3D(x0, x0, z0), new Point3D(x0, 0, z0),
                new Point3D(x0, 0, 0), new Point3D(0, 0, 0), new Point3D(x0, 0, z0), new Point3D(0, 0, z0),
                new Point3D(x0, x0, z0), new Point3D(x0, 0, z0), new Point3D(0, x0, z0), new Point3D(0, 0, z0)
            };

            // Define a geometria...

            MeshGeometry3D geometriaMesh3D = new MeshGeometry3D();

            // preenche o vetor de vértices do cubo...

            foreach (Point3D p in points) geometriaMesh3D.Positions.Add(p);

            // Define os vértices usados para construir os triângulos do cubo...

            var triangleIndices = new[]
            {
                Tuple.Create(0, 1, 2), Tuple.Create(1, 3, 2),
                Tuple.Create(4, 5, 6), Tuple.Create(5, 7, 6),
                Tuple.Create(8, 9, 10), Tuple.Create(9, 11, 10),
                Tuple.Create(12, 13, 14), Tuple.Create(13, 15, 14),
                Tuple.Create(16, 17, 18), Tuple.Create(17, 19, 18),
                Tuple.Create(20, 21, 22), Tuple.Create(21, 23, 22)
             };

            // adiciona os triângulos...

            foreach (var t in triangleIndices)
            {
                // Indices must stay in the range 0..23, the number of positions added above.
                geometriaMesh3D.TriangleIndices.Add(t.Item1);
                geometriaMesh3D.TriangleIndices.Add(t.Item2);
                geometriaMesh3D.TriangleIndices.Add(t.Item3);
            }

            // Define (A LADO 'FRENTE' DO CUBO) e aplica uma cor sólida...

            var matFrente = new DiffuseMaterial(pincelMaterial);

            // define (A LADO 'TRÁS' DO CUBO) e aplica uma cor sólida...

            var matTras = new DiffuseMaterial(pincelBackMaterial);

            // Instancia o cubo...

            var cuboFrenteTras = new GeometryModel3D
            {
                Geometry = geometriaMesh3D,
                Material = matFrente,
                BackMaterial = matTras,
            };

            // Adiciona o 'cuboFrenteTras' ao grupo de luzes e geometrias 3D...

            grupo3d.Children.Add(cuboFrenteTras);
        }

        /// <summary>
        /// Appends the lights to the given group; lights placed in a group light the models in that
        /// same group.
        /// </summary>
        public void AdicionaLuzes(AmbientLight luzAmbiente, DirectionalLight luzDirecional, Model3DGroup grupo3d)
        {
            // Adiciona 'Lights' ao grupo...

            grupo3d.Children.Add(luzAmbiente);
            grupo3d.Children.Add(luzDirecional);
        }

        /// <summary>
        /// Always returns a new group holding only the four lights; it has no geometry.
        /// </summary>
        public static void AdicionaLuzes(DirectionalLight luzDirecionalEntrada, AmbientLight luzAmbientalEntrada, PointLight luzPontualEntrada, SpotLight luzLanternaEntrada, out Model3DGroup grupo3d)
        {
            grupo3d = new Model3DGroup();

            // Adiciona 'Luzes' ao grupo...

            grupo3d.Children.Add(luzAmbientalEntrada);
            grupo3d.Children.Add(luzDirecionalEntrada);
            grupo3d.Children.Add(luzPontualEntrada);
            grupo3d.Children.Add(luzLanternaEntrada);
        }

        /// <summary>
        /// A field of view of 60 degrees, aimed at the origin from the given position.
        /// </summary>
        public void DefineCameraPerspectiva(Point3D ptr3dPosicao)
        {
            // Cria a câmera...

            Camera = new PerspectiveCamera
            {
                Position = ptr3dPosicao,
                LookDirection = new Vector3D(-ptr3dPosicao.X, -ptr3dPosicao.Y, -ptr3dPosicao.Z),
                UpDirection = new Vector3D(0, 1, 0),
                FieldOfView = 60
            };
        }

        /// <summary>
        /// Loads a phantom mesh with the given colour. Returns null when loading throws, so callers
        /// must handle a null model.
        /// </summary>
        public static Model3D ConstruirModelo3D(Color corMaterialEntrada, string strNomeArquivoMESH, HelixViewport3D viewport3dHX)
        {
            Model3D modelo3D3 = null;
            try
            {
                // Impede a rotação da geometria importada via "MouseRightButtonDown" ( coordenadas não combinam com as do 'simulador' )...

                viewport3dHX.RotateGesture = new MouseGesture(MouseAction.LeftClick);

                ImportadorDeFantomaMESH importador = new ImportadorDeFantomaMESH(corMaterialEntrada);

                modelo3D3 = importador.Load(strNomeArquivoMESH, null, false);
            }
            catch (System.Exception e)
            {
                // Failures are shown to the user and not rethrown.
                System.Windows.MessageBox.Show("Erro de Exceção: " + e.StackTrace);
            }
            return (modelo3D3);
        }

        /// <summary>
        /// Replaces everything in the viewport with the given geometry and lights, then aims a new
        /// camera from ptr3dPosicaoCamera at ptr3dReferencia.
        /// </summary>
        public static void MostraFantoma(double FOVGraus, Point3D ptr3dReferencia, Point3D ptr3dPosicaoCamera, SolidColorBrush pincelFundo, Model3DGroup grupoLuzes, Model3D geometria, ref HelixViewport3D viewport3dHX)
        {
            // Cria um 'Model3DGroup' e adiciona a geometria mais as luzes no grupo de modelos 3D...

            Model3DGroup modelGroup = new Model3DGroup();

            modelGroup.Children.Add(geometria);
            // Lights must be in the same visual because Children.Clear below removes every model
            // and light added earlier.
            modelGroup.Children.Add(grupoLuzes);

            // Encapsula o grupo de modelos 3D em 'ModelVisual3D'...

            var modelVisual3D = new ModelVisual3D
            {
                Content = modelGroup
            };

            // Adiciona ao 'HelixViewport3D'...

            viewport3dHX.Children.Clear();
            viewport3dHX.Background = pincelFundo;
            // On load, zoom-extents may move the camera set below so that the whole model fits.
            viewport3dHX.ZoomExtentsWhenLoaded = true;
            // The reference point is passed first, matching the overload that aims at it.
            viewport3dHX.Camera = CriaCameraPerspectiva(ptr3dReferencia, ptr3dPosicaoCamera, FOVGraus);

            viewport3dHX.Children.Add(modelVisual3D);
        }
    }
}
