/*
 * Shows a WPF window that sizes a shielding wall for a room holding patients injected with a gamma
 * emitter, then draws the result as a rotatable 3D scene. Picking an emitter from the list sets
 * its constant and the weekly workload W. Picking a protected-area type sets Hmax and fills the
 * input boxes. The Calcular button turns these inputs into the attenuation factor K and a
 * thickness, resizes and places the wall, floor and beam cone, rebuilds the model, and lists the
 * results. The mouse handlers only rotate or zoom the model built by the last calculation.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Media3D;

using Petzold.Media3D;

using RotateTransform3D = System.Windows.Media.Media3D.RotateTransform3D;
using AxisAngleRotation3D = System.Windows.Media.Media3D.AxisAngleRotation3D;

namespace QualaLor
{
    /// <summary>
    /// Interaction logic for GamaMN_SalaInjetados.xaml
    /// </summary>
    public partial class GamaMN_SalaInjetados : Window
    {
        #region DECLARAÇÃO DE VARIÁVEIS INTERNAS

        /// <summary>
        /// Fixed per-patient inputs to the workload formula; they are shown in read-only form and
        /// never come from the user.
        /// </summary>
        private readonly int NPacientes = 150;
        private readonly double atividade = 1110.0;
        private readonly double tempo = 0.98;

        /// <summary>
        /// Distance, U and T start at 1.0 as defaults for the text boxes, and are overwritten from
        /// those boxes on each calculation.
        /// </summary>
        private double distancia = 1.0;
        private double Hmax;
        private double W;
        private double U = 1.0;
        private double T = 1.0;
        private double K;
        private double gamao;

        private readonly string strNomeMaterialBlindagemRaiosX;
        private string strNomeFonteSelecionada;
        private readonly EnumBarreirasRaiosX enumMaterialRaiosX;
        private CListString listStrSaida;
        private RadioButton botaoMarcado;

        /// <summary>
        /// Scene size that sets the source sphere, wall and floor dimensions, so every shape scales
        /// with it.
        /// </summary>
        private readonly double dBaseMetros = WpfScene.sceneSize;

        private readonly SphereMesh esferaFonte;
        private readonly Cuboid paredePrimaria;
        private readonly Cuboid piso;
        private readonly Cylinder coneRadiacao;

        private readonly RadialGradientBrush pincelFonte;
        private readonly ImageBrush pincelParede_Material;
        private readonly ImageBrush pincelPiso;
        private readonly ImageBrush pincelRadiacao;

        /// <summary>
        /// Current rotation of the model about the vertical axis, in degrees; the mouse buttons
        /// change it in steps of 2.5.
        /// </summary>
        private double anguloIncremento = 2.5;

        private PerspectiveCamera camera;
        private ModelVisual3D modelvisual3d;

        private readonly AmbientLight luzAmbiente = new AmbientLight(Colors.White);
        private readonly DirectionalLight luzDirecional = new DirectionalLight(Colors.White, new Vector3D(2, -3, -1));

        /// <summary>
        /// Supplies the sorted name-to-constant table that fills the emitter list and gives gamao
        /// on selection.
        /// </summary>
        private readonly CBlindagemGama blindagemGama;

        #endregion

        public GamaMN_SalaInjetados(EnumBarreirasRaiosX enumMaterialRaiosX)
        {
            // Must run before the list box and title are touched, since they come from the XAML.
            InitializeComponent();

            blindagemGama = new CBlindagemGama();

            //Popula ListBox: List de DoseRate: emissor gama (bulas de EMN)
            for (int i = 0; i < blindagemGama.SortedListNomeMNGamao.Count; i++)
                listBoxSelecaoEmissorGama.Items.Add(blindagemGama.SortedListNomeMNGamao.Keys[i]);

            // The material's enum name is used both in the title and in the output list.
            this.enumMaterialRaiosX = enumMaterialRaiosX;
            strNomeMaterialBlindagemRaiosX = this.enumMaterialRaiosX.ToString();
            // The XAML title names Concreto, so it is rewritten only for another material.
            if (enumMaterialRaiosX != EnumBarreirasRaiosX.Concreto) //Parte da Title
                Title = Title.Replace(EnumBarreirasRaiosX.Concreto.ToString(), strNomeMaterialBlindagemRaiosX);

            // The source sits slightly left of the origin, at one twentieth of the scene size, and
            // the wall and cone are placed relative to its centre.
            esferaFonte = new SphereMesh
            {
                Center = new Point3D(-dBaseMetros / 20.0, 0.0, 0.0),
                Radius = dBaseMetros / 200.0,//Define o diâmetro da esfera de acordo com o WPFScene.sceneSize
                Slices = 64,
                Stacks = 32
            };

            pincelFonte = new RadialGradientBrush() //Define o gradiente da fonte
            {
                Center = new Point(0.5, 0.5),
                GradientOrigin = new Point(0.5, 0.5),
                GradientStops = new GradientStopCollection()
            };
            pincelFonte.GradientStops.Add(new GradientStop(Color.FromArgb(255, 0, 0, 0), 0.0)); //Centro preto
            pincelFonte.GradientStops.Add(new GradientStop(Color.FromArgb(128, 255, 0, 0), 0.75)); //Vermelho 50%

            pincelParede_Material = null; //Carrega o material da parede de acordo o seu enumerador

            if (enumMaterialRaiosX == EnumBarreirasRaiosX.Concreto)
                pincelParede_Material = new ImageBrush(CBitmap.ToBitmapSource(QualaLor.Properties.Resources.TexturaCimento_Material));
            else if (enumMaterialRaiosX == EnumBarreirasRaiosX.Barita)
                pincelParede_Material = new ImageBrush(CBitmap.ToBitmapSource(QualaLor.Properties.Resources.TexturaBarita_Material));

            // The wall is partly transparent so the source and beam stay visible through it.
            pincelParede_Material.Opacity = 0.7;

            paredePrimaria = new Cuboid
            {
                Depth = dBaseMetros / 2.0,//Define a largura da parede de acordo com o WPFScene.sceneSize
                Height = dBaseMetros / 4.0//Define a altura da parede de acordo com o WPFScene.sceneSize
            };

            pincelPiso = new ImageBrush(CBitmap.ToBitmapSource(QualaLor.Properties.Resources.TexturaPiso))
            {
                TileMode = TileMode.Tile, //Preenche a figura inteira com a textura
                Viewport = new Rect(new Point(0, 0), new Point(0.05, 0.08)),//Controla qual parte da imagem será utilizada na textura e como ela será utilizada na figura
                Stretch = Stretch.UniformToFill //Preenche a figura inteira
            };

            // The floor is a thin slab spanning the whole scene; its origin is set in the
            // calculation so that it sits just under the wall.
            piso = new Cuboid
            {
                Width = WpfScene.sceneSize, //Define a largura do piso de acordo com o WPFScene.sceneSize
                Height = WpfScene.sceneSize / 50.0, //Define a altura do piso de acordo com o WPFScene.sceneSize
                Depth = WpfScene.sceneSize //Define a largura do piso de acordo com o WPFScene.sceneSize
            };

            pincelRadiacao = new ImageBrush(CBitmap.ToBitmapSource(QualaLor.Properties.Resources.TexturaRadiacao));

            // The cone starts as a point at the source centre; its far end is set only after a
            // thickness is known.
            coneRadiacao = new Cylinder
            {
                Radius1 = 0.0,
                Radius2 = 0.25,
                Point1 = esferaFonte.Center
            };

            // The camera is 12 units out on +Z, looking back at the origin with Y up; reset builds
            // the same camera again.
            camera = new PerspectiveCamera(new Point3D(0.0, 0.0, 12.0), new Vector3D(0.0, 0.0, -12.0), new Vector3D(0.0, 1.0, 0.0), 45.0);

        }

        #region DESENHO 3D

        /// <summary>
        /// Does nothing until a calculation has built the model. Each click adds 2.5 degrees, e.g.
        /// 2.5 becomes 5.0, and the angle wraps once it passes 360.
        /// </summary>
        private void Viewport3d_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (modelvisual3d == null) return;
            anguloIncremento += 2.5;
            if (anguloIncremento > 360.0) anguloIncremento -= 360.0;
            // The rotation is rebuilt from the total angle each time rather than added to the
            // previous transform, with the origin as its centre.
            modelvisual3d.Transform = new RotateTransform3D(new AxisAngleRotation3D(new Vector3D(0.0, 1.0, 0.0), anguloIncremento), new Point3D(0.0, 0.0, 0.0));

            if (buttonResetaValores.Visibility == Visibility.Hidden) buttonResetaValores.Visibility = Visibility.Visible;
            // Redraws so the viewport also takes the current camera.
            Desenho(modelvisual3d);
        }

        /// <summary>
        /// Mirrors the left click with a step of -2.5, wrapping back once the angle drops below
        /// -360.
        /// </summary>
        private void Viewport3d_MouseRightButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (modelvisual3d == null) return;
            anguloIncremento -= 2.5;
            if (anguloIncremento < -360.0) anguloIncremento += 360.0;
            modelvisual3d.Transform = new RotateTransform3D(new AxisAngleRotation3D(new Vector3D(0.0, 1.0, 0.0), anguloIncremento), new Point3D(0.0, 0.0, 0.0));

            if (buttonResetaValores.Visibility == Visibility.Hidden) buttonResetaValores.Visibility = Visibility.Visible;
            Desenho(modelvisual3d);
        }

        /// <summary>
        /// Wheel forward moves the camera 0.12 further along +Z, away from the model; wheel back
        /// moves it 0.12 closer. Only Z changes, so the view direction is unchanged.
        /// </summary>
        private void Viewport3d_MouseWheel(object sender, System.Windows.Input.MouseWheelEventArgs e)
        {
            if (modelvisual3d == null) return;
            if (e.Delta > 0) //Aumenta a distância da câmera ao sistema de visão
                camera.Position = new Point3D(camera.Position.X, camera.Position.Y, camera.Position.Z + 0.12);
            else //Diminui a distância da câmera ao sistema de visão
                camera.Position = new Point3D(camera.Position.X, camera.Position.Y, camera.Position.Z - 0.12);

            if (buttonResetaValores.Visibility == Visibility.Hidden) buttonResetaValores.Visibility = Visibility.Visible;
            Desenho(modelvisual3d);
        }

        /// <summary>
        /// Restores the first angle and a new camera. The model is rebuilt from the current shapes
        /// without a rotation transform, which undoes any rotation.
        /// </summary>
        private void ButtonResetaValores_Click(object sender, RoutedEventArgs e)
        {
            anguloIncremento = 2.5;
            camera = new PerspectiveCamera(new Point3D(0.0, 0.0, 12.0), new Vector3D(0.0, 0.0, -12.0), new Vector3D(0.0, 1.0, 0.0), 45.0);
            modelvisual3d = CriaVista();
            // Desenho is needed here to hand the new camera object to the viewport.
            Desenho(modelvisual3d);
        }

        #endregion

        #region PAINEL DE CONTROLE

        private void ButtonFecharAplicativo_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
            Application.Current.Windows[0].Close();
        }

        #endregion

        #region CONTROLE CONTEXTMENU

        private void MenuItemContextMenu_Click(object sender, RoutedEventArgs e)
        {
            // The shared helper decides which menu item was clicked and returns its index.
            int retorno = CControlesWPF.MensageiroMenuItemWPF(this, sender);
        
            if (retorno == 0)
                CControlesWPF.CopiaListBoxToClipboard(listBoxSaida);
            else if (retorno == 1)
                this.Close();
            else
                CControlesWPF.FechaJanelasSecundariaEPrincipalWPF(this);
        }

        #endregion

        #region RADIOBUTTON

        /// <summary>
        /// Runs when an area type is chosen. Controlled areas get Hmax 100, uncontrolled areas get
        /// 20, and any other button leaves everything unchanged.
        /// </summary>
        private void RadioButtonAreaProtegida_Checked(object sender, RoutedEventArgs e)
        {
            botaoMarcado = sender as RadioButton;
                       
            if (botaoMarcado.IsChecked.Value)
            {
                if (botaoMarcado.Name.Equals(radioButtonAreaControlada.Name))
                    Hmax = 100.0;
                else if (botaoMarcado.Name.Equals(radioButtonAreaNaoControlada.Name))
                    Hmax = 020.0;
                else
                    return;

                textBoxHmax.Text = CStringMistas.ToString(Hmax, CStringMistas.StrFn(1));

                // Refills every input box with the current field values, so edits typed earlier
                // are replaced by these values.
                textBoxAtividade.Text = CStringMistas.ToString(atividade);
                textBoxNPSemana.Text = CStringMistas.ToString((double)NPacientes);
                textBoxTempo.Text = CStringMistas.ToString(tempo);
                textBoxDistancia.Text = CStringMistas.ToString(distancia);
                textBoxU.Text = CStringMistas.ToString(U);
                textBoxT.Text = CStringMistas.ToString(T);

                // Calcular stays disabled until an area type has been chosen, which guarantees
                // Hmax is set before it runs.
                if (!buttonCalcular.IsEnabled) buttonCalcular.IsEnabled = true;
                textBoxGamao.Focus();
            }
        }

        #endregion

        #region LIST_BOX

        /// <summary>
        /// Finds the selected name among the sorted keys, takes the value at the same index as
        /// gamao, and recomputes W at once; the loop stops at the first match.
        /// </summary>
        private void ListBoxEmissorGama_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            strNomeFonteSelecionada = listBoxSelecaoEmissorGama.SelectedItem.ToString();

            for (int i = 0; i < blindagemGama.SortedListNomeMNGamao.Count; i++)
                if (strNomeFonteSelecionada.Equals(blindagemGama.SortedListNomeMNGamao.Keys[i]))
                {
                    gamao = blindagemGama.SortedListNomeMNGamao.Values[i];
                    textBoxGamao.Text = CStringMistas.ToString(gamao);
                    W = CargaTrabalhoSemanal(gamao, atividade, NPacientes, tempo);
                    textBoxW.Text = CStringMistas.ToString(W);
                    return;
                }
        }

        #endregion

        #region BOTÃO CALCULAR

        /// <summary>
        /// Checks the inputs in a fixed order and throws on the first empty box after recording it
        /// in tBox, so the catch can show the message and focus that box.
        /// </summary>
        private void ButtonCalcular_Click(object sender, RoutedEventArgs e)
        {
            // tBox starts as a new placeholder so the catch always has a box to focus, even when
            // the exception comes from conversion or calculation.
            TextBox tBox = new TextBox();
            try
            {
                if (string.IsNullOrEmpty(textBoxHmax.Text))
                {
                    tBox = textBoxHmax;
                    throw new Exception("Selecione o tipo de área a ser protegida!!!");
                }
                if (string.IsNullOrEmpty(textBoxW.Text))
                {
                    tBox = textBoxW;
                    throw new Exception("Digite um valor para a carga de trabalho semanal!!!");
                }
                if (string.IsNullOrEmpty(textBoxU.Text))
                {
                    tBox = textBoxU;
                    throw new Exception("Digite um valor para o fator de uso!!!");
                }
                if (string.IsNullOrEmpty(textBoxT.Text))
                {
                    tBox = textBoxT;
                    throw new Exception("Digite um valor para o fator de ocupação!!!");
                }
                if (string.IsNullOrEmpty(textBoxDistancia.Text))
                {
                    tBox = textBoxDistancia;
                    throw new Exception("Digite um valor para a distância do tubo de raios X à área protegida!!!");
                }
                

                // Hmax is not read back from its box; it keeps the value set by the radio button,
                // while W, U, T and distance take whatever the user typed.
                W = CConverteMistas.ToDouble(textBoxW.Text);
                U = CConverteMistas.ToDouble(textBoxU.Text);
                T = CConverteMistas.ToDouble(textBoxT.Text);
                distancia = CConverteMistas.ToDouble(textBoxDistancia.Text);

                // K is computed from these inputs and then passed, with 0.1, to get the thickness
                // vector.
                K = CBlindagemRaiosX.FatorDeAtenuacaoRaiosX_1M(Hmax, W, U, T, distancia);
                // In the vector, index 0 is the thickness, index 1 the correlation coefficient,
                // and indexes 2 and 3 the coefficients of the exponential fit K = a.exp(b.x), as
                // PreencheLista labels them.
                double[] vtrXRBA = CBlindagemRaiosX.EspessuraBlindagemRaiosX_Vetor(enumMaterialRaiosX, 0.1, K);

                textBoxK.Text = K.ToString();
                textBoxx.Text = vtrXRBA[0].ToString("F2");

                // The thickness is divided by 100 to give the wall width in scene units, e.g. 25
                // gives 0.25.
                paredePrimaria.Width = vtrXRBA[0] / 100.0; //Espessura da parede primária

                //Seta origem da parede (posicionada em frente a fonte)
                paredePrimaria.Origin = new Point3D(esferaFonte.Center.X + distancia - 1.0, esferaFonte.Center.Y - (paredePrimaria.Height / 2.0), esferaFonte.Center.Z - (paredePrimaria.Depth / 2.0));
                //Seta a origem do plano
                piso.Origin = new Point3D((-piso.Width / 2.0), paredePrimaria.Origin.Y - piso.Height, (-piso.Depth / 2.0));

                //Conta a reta y=ax. Origem em P1. O X de P2 é determinado pelo X da origem da parede primária mais sua largura e mais 1um
                coneRadiacao.Point2 = new Point3D(paredePrimaria.Origin.X + paredePrimaria.Width + 1.0, coneRadiacao.Point1.Y, coneRadiacao.Point1.Z);

                // The model must be rebuilt after the shape sizes and origins change, because
                // CriaVista reads the geometries at that moment.
                modelvisual3d = CriaVista();
                // PreencheLista also draws the new model, so the list and the scene are updated
                // together.
                PreencheLista(vtrXRBA);

            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message);
                tBox.Focus();
            }
        }

        /// <summary>
        /// Multiplies the four factors. With the fixed inputs (1110, 150 patients, 0.98) W equals
        /// gamao times 163170.
        /// </summary>
        public double CargaTrabalhoSemanal(double Gamao, double AtividadePorPaciente, int NPacientePorSemana, double TempoPermanencia)
        {
            return Gamao * AtividadePorPaciente * NPacientePorSemana * TempoPermanencia;
        }

        #endregion

        #region LIST_BOX_SAÍDA_DE_DADOS

        /// <summary>
        /// Builds the report lines from the text block labels and current field values, replaces
        /// the list box contents, and makes the results visible.
        /// </summary>
        private void PreencheLista(double[] vtrXRBA)
        {
            string strFormatDoisValores = "{0} {1}";
            string strFormatUmValor = "{0}: {1}";

            listStrSaida = new CListString()
            {
                textBlockDadosEntrada.Text,
                string.Format(strFormatUmValor, textBlockArea.Text, botaoMarcado.Content),
                string.Format(strFormatDoisValores, textBlockHmax.Text, Hmax),
                string.Format(strFormatUmValor, "Material da Blindagem", strNomeMaterialBlindagemRaiosX),
                string.Format(strFormatDoisValores, textBlockW.Text, W),
                string.Format(strFormatDoisValores, textBlockU.Text, U),
                string.Format(strFormatDoisValores, textBlockT.Text, T),
                string.Format(strFormatDoisValores, textBlockDistancia.Text, distancia),
                "\nRESULTADOS",
                string.Format(strFormatDoisValores, textBlockK.Text, K),
                string.Format(strFormatDoisValores, textBlockx.Text, vtrXRBA[0]),
                string.Format("\nCURVA DO FATOR DE ATENUAÇÃO: K = {0}.exp({1}.x)",
                vtrXRBA[2].ToString("F2"), vtrXRBA[3].ToString("F2")),
                string.Format("Coeficiente de Correlação: {0}", vtrXRBA[1])                
            };

            // The results label and list box start hidden and are shown by the first successful
            // calculation.
            if (textBlockResultados.Visibility == Visibility.Hidden)
                textBlockResultados.Visibility = Visibility.Visible;

            if (listBoxSaida.Items.Count > 0)
                listBoxSaida.Items.Clear();

            if (listBoxSaida.Visibility == Visibility.Hidden)
                listBoxSaida.Visibility = Visibility.Visible;

            for (int i = 0; i < listStrSaida.Count; i++)
                listBoxSaida.Items.Add(listStrSaida[i]);

            Desenho(modelvisual3d);
        }

        #endregion

        #region SCENE3D_CRIAÇÃO_DO_MODELO

        /// <summary>
        /// Clears the viewport and adds the given model, so it holds only that one view. The camera
        /// is assigned again each time because reset and zoom change it.
        /// </summary>
        private void Desenho(ModelVisual3D vista)
        {
            viewport3d.Children.Clear();
            viewport3d.Children.Add(vista);
            viewport3d.Camera = camera;
        }

        /// <summary>
        /// Wraps the current source, wall, floor and cone geometries with their brushes and two
        /// lights into one group. A new visual is made on each call.
        /// </summary>
        private ModelVisual3D CriaVista()
        {
            // The sphere also gets a back material, so its inside faces are drawn with the same
            // gradient.
            GeometryModel3D modelEsfera = new GeometryModel3D()
            {
                Geometry = esferaFonte.Geometry,
                Material = new DiffuseMaterial(pincelFonte),
                BackMaterial = new DiffuseMaterial(pincelFonte)
            };

            GeometryModel3D modelPrimeiraParede = new GeometryModel3D()
            {
                Geometry = paredePrimaria.Geometry,
                Material = new DiffuseMaterial(pincelParede_Material)
            };

            GeometryModel3D modelPiso = new GeometryModel3D()
            {
                Geometry = piso.Geometry,
                Material = new DiffuseMaterial(pincelPiso)
            };

            GeometryModel3D modelCone = new GeometryModel3D()
            {
                Geometry = coneRadiacao.Geometry,
                Material = new DiffuseMaterial(pincelRadiacao)
            };

            Model3DGroup model3dg = new Model3DGroup(); //Grupos de objetos 3D. Lista dos modelos3d

            //AQUI Q FAZ A DIFERENÇA NA ORDEM DE GERAÇÃO DOS OBJETOS 3D
            model3dg.Children.Add(modelPiso);
            // Opaque parts are added first and the 0.7-opacity wall last, because WPF blends
            // transparent surfaces with what has already been drawn; with the wall earlier,
            // objects behind it would not show through.
            model3dg.Children.Add(modelEsfera);
            model3dg.Children.Add(modelCone);
            model3dg.Children.Add(modelPrimeiraParede);

            // The lights are in the same group, so they rotate with the model when the transform
            // is applied.
            model3dg.Children.Add(luzAmbiente);
            model3dg.Children.Add(luzDirecional);

            ModelVisual3D modelvisual3d = new ModelVisual3D { Content = model3dg };

            return modelvisual3d;
        }

        #endregion
    }
}
