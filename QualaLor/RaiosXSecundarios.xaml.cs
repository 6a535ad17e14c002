/*
 * Computes the shielding thickness of a secondary barrier for an X-ray room and draws a 3D sketch
 * of the room. The area radio buttons set P, and the tube-type buttons fill default inputs through
 * ValoresIniciais. ButtonCalcular_Click checks and parses the text boxes, then chains
 * CBlindagemRaiosX calls for the scattered and leakage parts and combines them into xsec. It then
 * moves the shared shapes, rebuilds the scene with CriaVista, and hands off to PreencheLista,
 * which fills the report list and draws through Desenho. The mouse and wheel handlers do nothing
 * until a first calculation has stored modelvisual3d.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using Petzold.Media3D;

namespace QualaLor
{
    /// <summary>
    /// Lógica interna para RaiosXSecundarios.xaml.
    /// </summary>
    public partial class RaiosXSecundarios : Window
    {
        #region Definições de dados para o módulo Blindagem Raios X de Radiação Secundária

        /// <summary>
        /// Inputs and intermediate results are shared between ButtonCalcular_Click, which writes
        /// them, and PreencheLista, which prints them without rounding. P is set only by
        /// radioButtonAreaProtegida_Checked and stays 0 until an area button is checked.
        /// </summary>
        private double P, V, I, W, T, dsec, desp, F, f, a, Kespx, Bfx, ncsr, xcsr, xcdr, xesp, xf, xsec, anguloEspalhamneto;

        /// <summary>
        /// Set once in the constructor and passed by name to SecondaryRayTransmission and
        /// DirectRayTransmission. The scattered-ray thickness instead receives
        /// EnumBarreirasRaiosX.Concreto directly.
        /// </summary>
        private readonly string strNomeMaterialBlindagemRaiosX;

        /// <summary>
        /// Holds the last tube-type button that raised Checked. PreencheLista reads its Content for
        /// the report.
        /// </summary>
        RadioButton radioButtonMarcadoTubosRaiosX;

        CListString listStrSaida;

        #endregion

        #region Definições de dados para a Janela Gráfica

        /// <summary>
        /// Height of the patient cylinder, measured upward from the floor origin's Y.
        /// </summary>
        readonly double alturaPaciente = 1.7;
        /// <summary>
        /// Scene size that scales the source, walls and floor.
        /// </summary>
        readonly double dBaseMetros = WpfScene.sceneSize;

        /// <summary>
        /// Absolute rotation angle in degrees. Each click sets a fresh transform from it instead of
        /// composing onto the old one, and the reset button restores 2.5.
        /// </summary>
        double anguloIncremento = 2.5;
        /// <summary>
        /// The source sits at (-size/20, 0, 0), and the primary wall, cone and patient are all
        /// placed relative to this centre.
        /// </summary>
        readonly SphereMesh esferaFonte;

        readonly Cuboid paredePrimaria;
        readonly Cuboid paredeSecundaria;
        readonly Cuboid piso;

        /// <summary>
        /// Radius1 is 0, so the cone has its apex at Point1 (the patient position) and widens to
        /// 0.25 at Point2 near the secondary wall.
        /// </summary>
        readonly Cylinder coneRadiacao;
        readonly Cylinder cilindroPaciente;

        readonly RadialGradientBrush pincelFonte;
        readonly ImageBrush pincelParede_Material;
        readonly ImageBrush pincelPiso;
        readonly ImageBrush pincelRadiacao;
        readonly ImageBrush pincelPele;

        /// <summary>
        /// Both lights are added inside the model group, so they turn with the model's transform.
        /// </summary>
        readonly AmbientLight luzAmbiente = new AmbientLight(Colors.White);
        readonly DirectionalLight luzDirecional = new DirectionalLight(Colors.White, new Vector3D(2, -3, -1));

        /// <summary>
        /// Replaced by buttonResetaValores_Click and moved along Z by the mouse wheel. Desenho
        /// assigns it to the viewport each time.
        /// </summary>
        PerspectiveCamera camera;
        /// <summary>
        /// Null until the first successful calculation. The mouse handlers use this null as the
        /// signal that there is nothing to draw yet.
        /// </summary>
        ModelVisual3D modelvisual3d;

        #endregion

        /// <summary>
        /// Construtor da classe RaiosXSecundarios
        /// </summary>
        public RaiosXSecundarios()
        {
            InitializeComponent();

            #region Inicialização de variáveis globais

            strNomeMaterialBlindagemRaiosX = "Concreto";

            #endregion

            #region Inicialização de variáveis da Janela Gráfica

            // Fonte de raios X
            esferaFonte = new SphereMesh
            {
                Center = new Point3D(-dBaseMetros / 20, 0, 0),
                Radius = dBaseMetros / 200,
                Slices = 64,
                Stacks = 32
            };

            // Opaque black at the centre fades to half-transparent red at 0.75 of the radius.
            pincelFonte = new RadialGradientBrush
            {
                Center = new Point(0.5, 0.5),
                GradientOrigin = new Point(0.5, 0.5),
                GradientStops = new GradientStopCollection()
            };

            pincelFonte.GradientStops.Add(new GradientStop(Color.FromArgb(255, 0, 0, 0), 0));
            pincelFonte.GradientStops.Add(new GradientStop(Color.FromArgb(128, 255, 0, 0), 0.75));

            // Parede
            pincelParede_Material = new ImageBrush(Properties.Resources.TexturaCimento_Material.ToBitmapSource())
            {
                Opacity = 0.7
            };

            paredePrimaria = new Cuboid
            {
                Depth = dBaseMetros,
                Height = dBaseMetros / 10,
                Width = dBaseMetros / 50
            };

            // Places the primary wall 2 units along X from the source and centres it on the source
            // in both height and depth, since Origin is the cuboid's minimum corner.
            paredePrimaria.Origin = new Point3D(esferaFonte.Center.X + 2, (esferaFonte.Center.Y - (paredePrimaria.Height / 2)), (esferaFonte.Center.Z - (paredePrimaria.Depth / 2)));

            // Its Width matches the primary wall's Depth. Its Depth and Origin are set only after
            // a calculation, from xsec and dsec.
            paredeSecundaria = new Cuboid
            {
                Height = paredePrimaria.Height,
                Width = paredePrimaria.Depth
            };

            // Piso
            pincelPiso = new ImageBrush(Properties.Resources.TexturaPiso.ToBitmapSource())
            {
                TileMode = TileMode.Tile,
                Viewport = new Rect(new Point(0, 0), new Point(0.05, 0.08)),
                Stretch = Stretch.UniformToFill
            };

            // The floor covers the whole scene size in width and depth.
            piso = new Cuboid
            {
                Width = WpfScene.sceneSize,
                Height = WpfScene.sceneSize / 50,
                Depth = WpfScene.sceneSize
            };

            // The floor's top face lines up with the bottom of the primary wall: Origin.Y is the
            // wall's bottom minus the floor thickness.
            piso.Origin = new Point3D(-piso.Width / 2, paredePrimaria.Origin.Y - piso.Height, -piso.Depth / 2);

            // Cone de radiação
            pincelRadiacao = new ImageBrush(Properties.Resources.TexturaRadiacao.ToBitmapSource());

            coneRadiacao = new Cylinder
            {
                Radius1 = 0.00,
                Radius2 = 0.25
            };

            // Cilindro do paciente
            pincelPele = new ImageBrush(Properties.Resources.TexturaPeleHumana.ToBitmapSource());

            cilindroPaciente = new Cylinder();
            // The patient radius matches the wide end of the radiation cone.
            cilindroPaciente.Radius1 = cilindroPaciente.Radius2 = 0.25;

            // Câmera e Vista
            camera = new PerspectiveCamera(position: new Point3D(0, 0, 12),
                lookDirection: new Vector3D(0, 0, -12),
                upDirection: new Vector3D(0, 1, 0), 
                fieldOfView: 45);

            #endregion
        }

        #region Métodos de Eventos

        /// <summary>
        /// Shared by both area buttons. A sender with any other name leaves P unchanged. If a tube
        /// type is already checked, ValoresIniciais runs again so textBoxP shows the new P, which
        /// also overwrites every other input with its default.
        /// </summary>
        private void radioButtonAreaProtegida_Checked(object sender, RoutedEventArgs e)
        {
            if (sender is RadioButton radioButton && radioButton.IsChecked.Value)
            {
                if (radioButton.Name.Equals(radioButtonAreaControlada.Name)) P = 0.1; 

                else if (radioButton.Name.Equals(radioButtonAreaNaoControlada.Name)) P = 0.002;

                if (radioButtonDiagnostico.IsChecked.Value || radioButtonTerapeuticoMenorIgual500.IsChecked.Value || radioButtonTerapeuticoMaior500.IsChecked.Value) ValoresIniciais();
            }
        }

        private void radioButtonTipoTubosRaiosX_Checked(object sender, RoutedEventArgs e)
        {
            radioButtonMarcadoTubosRaiosX = sender as RadioButton;

            // A tube type counts only after an area is chosen. Otherwise a message is shown and
            // the defaults are not filled in.
            if (radioButtonMarcadoTubosRaiosX.IsChecked.Value)
            {
                if (!radioButtonAreaControlada.IsChecked.Value && !radioButtonAreaNaoControlada.IsChecked.Value) MessageBox.Show("Marque uma opção para o tipo de área exposta!!!");

                else ValoresIniciais();
            }
        }

        /// <summary>
        /// Adds 2.5° and subtracts 360 above 360. For example, 360 becomes 362.5 and then 2.5. The
        /// model turns about the axis (0.1, 1, 0.1) through the origin.
        /// </summary>
        private void viewport3d_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (modelvisual3d == null) return;

            anguloIncremento += 2.5;
            if (anguloIncremento > 360) anguloIncremento -= 360;

            modelvisual3d.Transform = new RotateTransform3D(new AxisAngleRotation3D(new Vector3D(0.1, 1, 0.1), anguloIncremento),
                new Point3D(0, 0, 0));

            if (buttonResetaValores.Visibility == Visibility.Hidden) buttonResetaValores.Visibility = Visibility.Visible;

            Desenho(modelvisual3d);            
        }

        /// <summary>
        /// Mirrors the left-click handler: subtracts 2.5° and adds 360 below -360.
        /// </summary>
        private void viewport3d_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (modelvisual3d == null) return;

            anguloIncremento -= 2.5;
            if (anguloIncremento < -360) anguloIncremento += 360;

            modelvisual3d.Transform = new RotateTransform3D(new AxisAngleRotation3D(new Vector3D(0.1, 1, 0.1), anguloIncremento), 
                                                              new Point3D(0, 0, 0));

            if (buttonResetaValores.Visibility == Visibility.Hidden) buttonResetaValores.Visibility = Visibility.Visible;

            Desenho(modelvisual3d);
        }

        private void ButtonCalcular_Click(object sender, RoutedEventArgs e)
        {
            // Remains a detached TextBox when the exception comes from parsing or a calculation
            // rather than an empty-field check, so the Focus call in the catch has no visible
            // target.
            TextBox txtArquivo = new TextBox();

            try
            {
                if (string.IsNullOrEmpty(textBoxV.Text))
                {
                    txtArquivo = textBoxV;
                    throw new Exception("Digite um valor para o potencial do tubo de raios X!!!");
                }

                if (string.IsNullOrEmpty(textBoxI.Text))
                {
                    txtArquivo = textBoxI;
                    throw new Exception("Digite um valor para a corrente do tubo de raios X!!!");
                }

                // Only checks that textBoxP is filled. The value used in the formulas is the P
                // field set by the area buttons, not this text.
                if (string.IsNullOrEmpty(textBoxP.Text))
                {
                    txtArquivo = textBoxP;
                    throw new Exception("Selecione o tipo de área a ser protegida!!!");
                }

                if (string.IsNullOrEmpty(textBoxW.Text))
                {
                    txtArquivo = textBoxW;
                    throw new Exception("Digite um valor para a carga de trabalho semanal!!!");
                }

                if (string.IsNullOrEmpty(textBoxT.Text))
                {
                    txtArquivo = textBoxT;
                    throw new Exception("Digite um valor para o fator de ocupação!!!");
                }

                if (string.IsNullOrEmpty(textBoxDsec.Text))
                {
                    txtArquivo = textBoxDsec;
                    throw new Exception("Digite um valor para a distância do paciente à área protegida!!!");
                }

                if (string.IsNullOrEmpty(textBoxDesp.Text))
                {
                    txtArquivo = textBoxDesp;
                    throw new Exception("Digite um valor para a distância Foco-Pele!!!");
                }

                if (string.IsNullOrEmpty(textBoxF.Text))
                {
                    txtArquivo = textBoxF;
                    throw new Exception("Digite um valor para o Máximo Campo de Tramento!!!");
                }

                V = textBoxV.Text.ToDouble();
                I = textBoxI.Text.ToDouble();
                W = textBoxW.Text.ToDouble();
                T = textBoxT.Text.ToDouble();
                dsec = textBoxDsec.Text.ToDouble();
                desp = textBoxDesp.Text.ToDouble();
                F = textBoxF.Text.ToDouble();

                #region Radiação Espalhada

                // f comes from the tube potential V alone.
                f = CBlindagemRaiosX.FatorReducaoKesp(V);
                textBoxf.Text = f.ToString();

                anguloEspalhamneto = textBoxAnguloEspalhamento.Text.ToDouble();
                // a, the scattered-to-incident ratio, depends on the scatter angle and on V.
                a = CBlindagemRaiosX.RazaoEspalhadaIncidente(anguloEspalhamneto, V);
                textBoxa.Text = a.ToString();

                // Combines the area limit, workload, occupancy, both distances, field size F, f
                // and a into the scatter attenuation factor.
                Kespx = CBlindagemRaiosX.FatorDeAtenuacaoRaiosXEspalhados_1M(P, W, T, dsec, desp, F, f, a);
                textBoxKespx.Text = Kespx.ToString();

                xesp = CBlindagemRaiosX.EspessuraBlindagemRaiosX_PrimariaEspalhada(EnumBarreirasRaiosX.Concreto, V, Kespx);
                // The box shows two decimals, while xesp keeps full precision for the final
                // combination and the report.
                textBoxxe.Text = Math.Round(xesp, 2).ToString();

                #endregion

                #region Vazamento (Fuga)

                // 1 is the default when neither therapeutic button is checked, 2 is for
                // therapeutic ≤500, and 3 for therapeutic >500.
                int tipoX = 1;

                if (radioButtonTerapeuticoMenorIgual500.IsChecked.Value) tipoX = 2;

                else if (radioButtonTerapeuticoMaior500.IsChecked.Value) tipoX = 3;

                Bfx = CBlindagemRaiosX.FatorDeAtenuacaoRaiosXFuga(tipoX, P, W, T, dsec, I, V);
                textBoxBfx.Text = Bfx.ToString();

                // ncsr is derived from Bfx alone and is then multiplied out with xcsr in
                // EspessuraBlindagemRaiosX_Fuga.
                ncsr = CBlindagemRaiosX.NumeroCSR(Bfx);
                textBoxncsr.Text = Math.Round(ncsr, 2).ToString();

                xcsr = CBlindagemRaiosX.SecondaryRayTransmission(strNomeMaterialBlindagemRaiosX, V);
                textBoxcsr.Text = Math.Round(xcsr, 2).ToString();

                xcdr = CBlindagemRaiosX.DirectRayTransmission(strNomeMaterialBlindagemRaiosX, V);
                textBoxcdr.Text = Math.Round(xcdr, 2).ToString();

                xf = CBlindagemRaiosX.EspessuraBlindagemRaiosX_Fuga(ncsr, xcsr);
                textBoxxf.Text = Math.Round(xf, 2).ToString();

                #endregion

                #region Valor Final da Espessura da Secundária

                // Merges the scatter and leakage thicknesses, using xcsr and xcdr, into the final
                // barrier value.
                xsec = CBlindagemRaiosX.EspessuraBlindagemRaiosX_Secundarios(xesp, xf, xcsr, xcdr);
                textBoxxsec.Text = Math.Round(xsec, 2).ToString();

                #endregion

                #region Atualização de variáveis da Janela Gráfica
                
                // The wall thickness in the scene is xsec/100. Its face sits at Z = source Z −
                // dsec + 1, so with the default dsec of 3 and the source at Z 0, the origin is at
                // Z = -2.
                paredeSecundaria.Depth = xsec / 100;
                paredeSecundaria.Origin = new Point3D(-dBaseMetros / 2, paredePrimaria.Origin.Y, esferaFonte.Center.Z - dsec + 1);

                // The cone starts desp along X from the source and runs dsec in −Z. With desp 0.5,
                // its apex is at X = -size/20 + 0.5.
                coneRadiacao.Point1 = new Point3D(esferaFonte.Center.X + desp, esferaFonte.Center.Y, esferaFonte.Center.Z);
                coneRadiacao.Point2 = new Point3D(coneRadiacao.Point1.X, coneRadiacao.Point1.Y, coneRadiacao.Point1.Z - dsec);

                // The patient stands at the cone's apex X and rises from the floor origin's Y by
                // alturaPaciente, which is 1.7.
                cilindroPaciente.Point1 = new Point3D(coneRadiacao.Point1.X, piso.Origin.Y, esferaFonte.Center.Z);
                cilindroPaciente.Point2 = new Point3D(cilindroPaciente.Point1.X, cilindroPaciente.Point1.Y + alturaPaciente, cilindroPaciente.Point1.Z);

                // The scene is rebuilt because the shapes' geometry changed. The stored angle and
                // camera are kept, but the new visual has no rotation transform until the next
                // click.
                modelvisual3d = CriaVista();

                PreencheLista ();

                #endregion

            }

            catch (Exception ex)
            {
                // Shows the validation or calculation message and then moves focus to the
                // offending box, if one was recorded.
                MessageBox.Show(ex.Message);
                txtArquivo.Focus();
            }
        }

        private void buttonResetaValores_Click(object sender, RoutedEventArgs e)
        {
            // Restores the start angle and camera, and rebuilds an unrotated visual. The reset
            // button stays visible.
            anguloIncremento = 2.5;

            camera = new PerspectiveCamera(position: new Point3D(0, 0, 12),
                lookDirection: new Vector3D(0, 0, -12),
                upDirection: new Vector3D(0, 1, 0),
                fieldOfView: 45);

            modelvisual3d = CriaVista();

            Desenho(modelvisual3d);
        }

        private void MenuItemContextMenu_Click(object sender, RoutedEventArgs e)
        {
            // A result of 0 copies the report list to the clipboard and 1 closes this window. Any
            // other value calls FechaJanelasSecundariaEPrincipalWPF.
            int validaMensageiro = CControlesWPF.MensageiroMenuItemWPF(this, sender);

            if (validaMensageiro == 0) CControlesWPF.CopiaListBoxToClipboard(listBoxSaida);

            else if (validaMensageiro == 1) Close ();

            else CControlesWPF.FechaJanelasSecundariaEPrincipalWPF(this);
        }

        private void viewport3d_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            if (modelvisual3d == null) return;

            // The camera looks toward −Z from positive Z, so wheel-up moves it 0.12 farther away
            // and wheel-down 0.12 closer.
            if (e.Delta > 0) camera.Position = new Point3D(camera.Position.X, camera.Position.Y, camera.Position.Z + 0.12);

            else camera.Position = new Point3D(camera.Position.X, camera.Position.Y, camera.Position.Z - 0.12);
 
            if (buttonResetaValores.Visibility == Visibility.Hidden) buttonResetaValores.Visibility = Visibility.Visible;

            Desenho(modelvisual3d);
        }

        #endregion

        #region Métodos Internos
        
        /// <summary>
        /// Writes the default case into every input box, overwriting anything typed. The decimal
        /// values are formatted with the current culture, and P is copied from the field. It then
        /// enables Calcular and focuses the potential box.
        /// </summary>
        private void ValoresIniciais()
        {
            textBoxV.Text = "250";
            textBoxI.Text = "20";
            textBoxP.Text = P.ToString();
            textBoxW.Text = "20000";
            textBoxT.Text = "1";
            textBoxDsec.Text = 3.0.ToString();
            textBoxDesp.Text = 0.5.ToString();
            textBoxF.Text = "400";
            textBoxAnguloEspalhamento.Text = "90";

            if (!buttonCalcular.IsEnabled) buttonCalcular.IsEnabled = true;

            textBoxV.Focus();
        }

        private void PreencheLista ()
        {         
            // The first pattern joins a label and a radio choice with a colon. The second pairs a
            // text block label with its full-precision value.
            string strDoubleElement = "{0}: {1}";
            string strDoubleElementSemapmersand = "{0} {1}";

            listStrSaida = new CListString() {
                                "DADOS DE ENTRADA",
                                string.Format (strDoubleElement, textBlockArea.Text, radioButtonAreaControlada.IsChecked.Value ? radioButtonAreaControlada.Content : radioButtonAreaNaoControlada.Content),
                                string.Format (strDoubleElement, textBlockTipoRaiosX.Text, radioButtonMarcadoTubosRaiosX.Content),
                                string.Format (strDoubleElementSemapmersand, textBlockP.Text, P),
                                string.Format ("Material da Blindagem: {0}", strNomeMaterialBlindagemRaiosX),
                                string.Format (strDoubleElementSemapmersand, textBlockV.Text, V),
                                string.Format (strDoubleElementSemapmersand, textBlockI.Text, I),
                                string.Format (strDoubleElementSemapmersand, textBlockW.Text, W),
                                string.Format (strDoubleElementSemapmersand, textBlockT.Text, T),
                                string.Format (strDoubleElementSemapmersand, textBlockDsec.Text, dsec),
                                string.Format (strDoubleElementSemapmersand, textBlockDesp.Text, desp),
                                string.Format (strDoubleElementSemapmersand, textBlockAnguloEspalhamento.Text, anguloEspalhamneto),

                                string.Format ("\n{0}", textBlockResultadosEspalhada.Text),
                                string.Format (strDoubleElementSemapmersand, textBlockf.Text, f),
                                string.Format (strDoubleElementSemapmersand, textBlocka.Text, a),
                                string.Format (strDoubleElementSemapmersand, textBlockKespx.Text, Kespx),
                                string.Format (strDoubleElementSemapmersand, textBlockxe.Text, xesp),

                                string.Format ("\n{0}", textBlockResultadosFuga.Text),
                                string.Format (strDoubleElementSemapmersand, textBlockBfx.Text, Bfx),
                                string.Format (strDoubleElementSemapmersand, textBlockncsr.Text, ncsr),
                                string.Format (strDoubleElementSemapmersand, textBlockcsr.Text, xcsr),
                                string.Format (strDoubleElementSemapmersand, textBlockcdr.Text, xcdr),
                                string.Format (strDoubleElementSemapmersand, textBlockxf.Text, xf),

                                string.Format ("\n{0}", textBlockResultadosRadiacaoSecudaria.Text),
                                string.Format (strDoubleElementSemapmersand, textBlockxsec.Text, xsec)};

            // The heading and list are revealed only once a calculation has produced data. Old
            // items are cleared so each run shows a single report.
            if (textBlockResultados.Visibility == Visibility.Hidden) textBlockResultados.Visibility = Visibility.Visible;

            if (listBoxSaida.Items.Count > 0) listBoxSaida.Items.Clear();

            if (listBoxSaida.Visibility == Visibility.Hidden) listBoxSaida.Visibility = Visibility.Visible;

            for (int i = 0; i < listStrSaida.Count; i++) listBoxSaida.Items.Add(listStrSaida[i]);           

            // Draws the scene stored by ButtonCalcular_Click just before this call.
            Desenho(modelvisual3d);
        }

        /// <summary>
        /// Método Desenho responsável por desenhar a janela gráfica e a modelagem 3D, projetada.
        /// </summary>
        private void Desenho(ModelVisual3D vista)
        {
            // Clearing first keeps exactly one visual in the viewport. The camera is reassigned so
            // a camera replaced by reset takes effect.
            viewport3d.Children.Clear();
            viewport3d.Children.Add(vista);
            viewport3d.Camera = camera;
        }

        private ModelVisual3D CriaVista()
        {
            // A BackMaterial is set only on the source sphere, so it also renders from its inside
            // faces.
            GeometryModel3D RadPrim = new GeometryModel3D
            {
                Geometry = esferaFonte.Geometry,
                Material = new DiffuseMaterial(pincelFonte),
                BackMaterial = new DiffuseMaterial(pincelFonte)
            };

            GeometryModel3D parede_Material = new GeometryModel3D
            {
                Geometry = paredePrimaria.Geometry,
                Material = new DiffuseMaterial(pincelParede_Material)
            };

            // Both walls share one semi-transparent cement brush, so the source and cone show
            // through them.
            GeometryModel3D pared_Material_Sec = new GeometryModel3D
            {
                Geometry = paredeSecundaria.Geometry,
                Material = new DiffuseMaterial(pincelParede_Material)
            };

            GeometryModel3D PisoCtrl = new GeometryModel3D
            {
                Geometry = piso.Geometry,
                Material = new DiffuseMaterial(pincelPiso)
            };

            GeometryModel3D ConeR = new GeometryModel3D
            {
                Geometry = coneRadiacao.Geometry,
                Material = new DiffuseMaterial(pincelRadiacao)
            };

            // This local shadows the field of the same name, so the geometry is read through
            // this.cilindroPaciente.
            GeometryModel3D cilindroPaciente = new GeometryModel3D
            {
                Geometry = this.cilindroPaciente.Geometry,
                Material = new DiffuseMaterial(pincelPele)
            };

            // The floor is added first and the walls last, followed by the two lights, inside one
            // group that the mouse transform rotates as a whole.
            Model3DGroup group = new Model3DGroup();
            group.Children.Add(PisoCtrl);
            group.Children.Add(RadPrim);
            group.Children.Add(ConeR);
            group.Children.Add(cilindroPaciente);
            group.Children.Add(parede_Material);
            group.Children.Add(pared_Material_Sec);
            group.Children.Add(luzAmbiente);
            group.Children.Add(luzDirecional);

            ModelVisual3D vista = new ModelVisual3D
            {
                Content = group
            };

            return vista;
        }
        #endregion
    }
}
