/*
 * Computes X-ray shielding thicknesses for a primary wall and a secondary ceiling, then draws the
 * resulting room in a 3D viewport. The area radio buttons set PPrimaria or PSecundaria to 0.1 or
 * 0.002. Once both area groups and a tube type are chosen, ValoresIniciais fills every input box
 * with an example case. ButtonCalcular_Click validates and parses the boxes, chains the
 * CBlindagemRaiosX calls for primary, scattered, leakage and combined secondary radiation, writes
 * each result to a box, then resizes and moves the shared scene objects. CriaVista wraps their
 * geometry in a new ModelVisual3D and Desenho shows it with the current camera; the mouse handlers
 * only rotate or zoom an existing view.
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
    public partial class RaixosXPrimariosSecundarios : Window
    {
        /// <summary>
        /// Inputs parsed from the text boxes and results of the shielding chain.
        /// ButtonCalcular_Click assigns them in order on each run, so a failure part-way through
        /// leaves the later ones holding the previous run's values.
        /// </summary>
        double V;
        /// <summary>
        /// Thicknesses (xp0, xteto0, xp, xpAdicional, xesp, xf, xsec) and dteto are divided by 100
        /// when they size scene objects, while dp, dsec and desp are used directly as scene
        /// lengths.
        /// </summary>
        double xp0;
        double xteto0;
        double xp;
        double xpAdicional;
        double xesp;
        double xf;
        double xsec;
        double dp;
        double dsec;
        double desp;
        double dteto;
        double tradiografia;
        double tfluoroscopia;
        double Iradiografia;
        double Ifluoroscopia;
        double PPrimaria;
        double PSecundaria;
        double F;
        double f;
        double a;
        double UPrimaria;
        double TPrimaria;
        double WPrimaria;
        double WTotal;
        double anguloEspalhamneto;
        double K;
        double Kespx;
        double Bfx;
        double ncsr;
        double xcsr;
        double xcdr;

        /// <summary>
        /// Material name passed to the secondary- and direct-ray transmission lookups; the primary
        /// and scattered thickness calls use EnumBarreirasRaiosX.Concreto instead.
        /// </summary>
        readonly string strNomeMaterialBlindagemRaiosX;

        /// <summary>
        /// Holds the tube-type radio button that raised the most recent Checked event.
        /// </summary>
        RadioButton radioButtonMarcadoTubosRaiosX;

        /// <summary>
        /// Scene objects are created once in the constructor, then resized and moved by
        /// ButtonCalcular_Click; CriaVista reads their Geometry each time it builds a view.
        /// </summary>
        readonly SphereMesh esferaFonte;
        readonly Cuboid paredePrimaria0;
        readonly Cuboid paredePrimariaAdicional;
        readonly Cuboid paredeSecundaria;
        readonly Cuboid tetoSecundario0;
        readonly Cuboid tetoSecudarioAdicional;
        readonly Cuboid piso;
        readonly Cuboid maquinaRaiosX;
        readonly Cylinder coneRadiacaoPrimaria;
        readonly Cylinder coneRadiacaoSecundaria;
        readonly Cylinder cilindroPaciente;

        readonly RadialGradientBrush pincelFonte;
        readonly ImageBrush pincelParede_Material0;
        readonly ImageBrush pincelParede_MaterialAdicional;
        readonly ImageBrush pincelPiso;
        readonly ImageBrush pincelRadiacao;
        readonly ImageBrush pincelPele;
        readonly ImageBrush pincelMaquinaRaiosX;

        /// <summary>
        /// modelvisual3d stays null until a calculation or a reset, and the mouse handlers do
        /// nothing while it is null.
        /// </summary>
        ModelVisual3D modelvisual3d;
        PerspectiveCamera camera;

        /// <summary>
        /// Total rotation angle in degrees about the (0.1, 1, 0.1) axis; each click changes it by
        /// 0.5 and the reset button returns it to 0.5.
        /// </summary>
        double anguloIncremento = 0.5;
        readonly double alturaPaciente = 1.7;
        /// <summary>
        /// Used as the room depth and, halved, to place the secondary wall at the left edge of the
        /// floor.
        /// </summary>
        readonly double dBaseMetros = WpfScene.sceneSize;

        readonly AmbientLight luzAmbiente = new AmbientLight(Colors.White);
        /// <summary>
        /// Points toward positive X, downward and toward negative Z; both lights are added to every
        /// view built by CriaVista.
        /// </summary>
        readonly DirectionalLight luzDirecional = new DirectionalLight(Colors.White, new Vector3D(2, -3, -1));

        public RaixosXPrimariosSecundarios()
        {
            InitializeComponent();

            // Before the first layout ActualHeight can still be zero; the window is grown to three
            // quarters of the virtual screen height whenever that is taller.
            double alturaAtual = this.ActualHeight;
            double alturaDesejada = 0.75 * SystemParameters.VirtualScreenHeight;
            if (alturaDesejada > alturaAtual)
                this.Height = alturaDesejada;

            // The view buttons stay hidden until a calculation or an interaction with the viewport
            // shows them.
            stackPanelBotoes.Visibility = Visibility.Hidden;

            strNomeMaterialBlindagemRaiosX = "Concreto";

            //Fonte de raios X
            esferaFonte = new SphereMesh { Radius = dBaseMetros / 200, Slices = 64, Stacks = 32 };

            // Radial gradient from opaque black at the centre to half-transparent red at 75% of
            // the radius; beyond 0.75 the last stop's colour continues to the edge.
            pincelFonte = new RadialGradientBrush
            {
                Center = new Point(0.5, 0.5),
                GradientOrigin = new Point(0.5, 0.5),
                GradientStops = new GradientStopCollection()
            };
            pincelFonte.GradientStops.Add(new GradientStop(Color.FromArgb(255, 0, 0, 0), 0));
            pincelFonte.GradientStops.Add(new GradientStop(Color.FromArgb(128, 255, 0, 0), 0.75));

            //Máquina de raios X
            maquinaRaiosX = new Cuboid { Width = WpfScene.sceneSize / 10, Depth = WpfScene.sceneSize / 20 };
            // Textured surfaces use 0.7 opacity so objects behind walls and the machine show
            // through.
            pincelMaquinaRaiosX = new ImageBrush(CBitmap.ToBitmapSource(Properties.Resources.TexturaAco_Fonte)) { Opacity = 0.7 };

            //Paredes, piso e teto
            pincelParede_Material0 = new ImageBrush(CBitmap.ToBitmapSource(Properties.Resources.TexturaCimento_Material)) { Opacity = 0.7 };
            pincelParede_MaterialAdicional = new ImageBrush(CBitmap.ToBitmapSource(Properties.Resources.TexturaCimento_MaterialAdiconal)) { Opacity = 0.7 };
            // Viewport is relative to the surface's bounding box, so a 0.05 by 0.08 tile repeats
            // 20 times along one texture axis and 12.5 times along the other.
            pincelPiso = new ImageBrush(CBitmap.ToBitmapSource(Properties.Resources.TexturaPiso))
            {
                TileMode = TileMode.Tile,
                Viewport = new Rect(new Point(0, 0), new Point(0.05, 0.08)),
                Stretch = Stretch.UniformToFill
            };

            // Floor is sceneSize by sceneSize and one hundredth of that thick; walls and ceilings
            // copy its width or depth so they span the same room, and only their thickness, height
            // and position are set later.
            piso = new Cuboid { Width = WpfScene.sceneSize, Height = WpfScene.sceneSize / 100, Depth = WpfScene.sceneSize };
            paredePrimaria0 = new Cuboid { Depth = dBaseMetros };
            paredePrimariaAdicional = new Cuboid { Depth = paredePrimaria0.Depth };
            paredeSecundaria = new Cuboid { Width = paredePrimaria0.Depth };
            tetoSecundario0 = new Cuboid { Width = piso.Width, Depth = piso.Depth };
            tetoSecudarioAdicional = new Cuboid { Width = tetoSecundario0.Width, Depth = tetoSecundario0.Depth };

            //Cones de radiação
            pincelRadiacao = new ImageBrush(CBitmap.ToBitmapSource(Properties.Resources.TexturaRadiacao));
            // A zero Radius1 collapses one end, so each cylinder is drawn as a cone widening to
            // 0.25.
            coneRadiacaoPrimaria = new Cylinder { Radius1 = 0, Radius2 = 0.25 };
            coneRadiacaoSecundaria = new Cylinder { Radius1 = 0, Radius2 = 0.25 };

            //Paciente
            pincelPele = new ImageBrush(CBitmap.ToBitmapSource(Properties.Resources.TexturaPeleHumana)) { Opacity = 0.7 };
            // Straight cylinder of radius 0.2; its ends are set from the secondary cone in
            // ButtonCalcular_Click.
            cilindroPaciente = new Cylinder();
            cilindroPaciente.Radius1 = cilindroPaciente.Radius2 = 0.2;

            // The reset button rebuilds the camera through CriaCamera, so all its initial values
            // live in that method.
            camera = CriaCamera();
        }

        /// <summary>
        /// Camera 12 units out on Z looking at the origin with a 45° field of view, turned by a
        /// -15° rotation about the X axis around the origin, which raises it so the floor is seen
        /// from above.
        /// </summary>
        private static PerspectiveCamera CriaCamera()
        {
            return new PerspectiveCamera(new Point3D(0, 0, 12), new Vector3D(0, 0, -12), new Vector3D(0, 1, 0), 45)
            {
                Transform = new RotateTransform3D(new AxisAngleRotation3D(new Vector3D(1, 0, 0), -15), new Point3D(0, 0, 0))
            };
        }

        /// <summary>
        /// PPrimaria is set before ValoresIniciais runs because that method copies PPrimaria into
        /// its text box. Defaults load only when a secondary area and a tube type are also checked;
        /// otherwise the value waits in the field until the last group is chosen.
        /// </summary>
        private void radioButtonAreaPrimariaProtegida_Checked(object sender, RoutedEventArgs e)
        {
            RadioButton radioButton = sender as RadioButton;

            if (radioButton.IsChecked.Value)
            {
                // Buttons are told apart by Name; a sender matching neither leaves PPrimaria
                // unchanged.
                if (radioButton.Name.Equals(radioButtonAreaPrimariaControlada.Name))
                    PPrimaria = 0.1;
                else if (radioButton.Name.Equals(radioButtonAreaPrimariaNaoControlada.Name))
                    PPrimaria = 0.002;

                if ((radioButtonAreaSecundariaControlada.IsChecked.Value || radioButtonAreaSecundariaNaoControlada.IsChecked.Value) &&
                    (radioButtonDiagnostico.IsChecked.Value || radioButtonTerapeuticoMenorIgual500.IsChecked.Value || radioButtonTerapeuticoMaior500.IsChecked.Value))
                    ValoresIniciais();
            }
        }

        /// <summary>
        /// Same pattern as the primary handler, for PSecundaria, requiring a primary area and a
        /// tube type before loading defaults.
        /// </summary>
        private void radioButtonAreaSecundariaProtegida_Checked(object sender, RoutedEventArgs e)
        {
            RadioButton radioButton = sender as RadioButton;

            if (radioButton.IsChecked.Value)
            {
                if (radioButton.Name.Equals(radioButtonAreaSecundariaControlada.Name))
                    PSecundaria = 0.1;
                else if (radioButton.Name.Equals(radioButtonAreaSecundariaNaoControlada.Name))
                    PSecundaria = 0.002;

                if ((radioButtonAreaPrimariaControlada.IsChecked.Value || radioButtonAreaPrimariaNaoControlada.IsChecked.Value) &&
                    (radioButtonDiagnostico.IsChecked.Value || radioButtonTerapeuticoMenorIgual500.IsChecked.Value || radioButtonTerapeuticoMaior500.IsChecked.Value))
                    ValoresIniciais();
            }
        }

        /// <summary>
        /// Unlike the area handlers, this reports which area group is still unchosen, primary
        /// first, instead of waiting silently.
        /// </summary>
        private void radioButtonTipoTubosRaiosX_Checked(object sender, RoutedEventArgs e)
        {
            radioButtonMarcadoTubosRaiosX = sender as RadioButton;

            if (radioButtonMarcadoTubosRaiosX.IsChecked.Value)
            {
                if (!radioButtonAreaPrimariaControlada.IsChecked.Value && !radioButtonAreaPrimariaNaoControlada.IsChecked.Value)
                    MessageBox.Show("Marque uma opção para o tipo de área primária exposta!!!");
                else if (!radioButtonAreaSecundariaControlada.IsChecked.Value && !radioButtonAreaSecundariaNaoControlada.IsChecked.Value)
                    MessageBox.Show("Marque uma opção para o tipo de área secundária exposta!!!");
                else
                    ValoresIniciais();
            }
        }

        /// <summary>
        /// Left click adds 0.5° to the accumulated angle and rebuilds the rotation from it, so
        /// successive clicks turn the model further: after three clicks from the initial 0.5 the
        /// angle is 2.0°.
        /// </summary>
        private void viewport3d_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (modelvisual3d == null)
                return;

            anguloIncremento += 0.5;
            // Wraps back by 360 once past a full turn; the right-button handler wraps at -360.
            if (anguloIncremento > 360)
                anguloIncremento -= 360;

            // The new transform replaces the old one rather than composing with it, which is why
            // the total angle is kept in a field.
            modelvisual3d.Transform = new RotateTransform3D(new AxisAngleRotation3D(new Vector3D(0.1, 1, 0.1), anguloIncremento), new Point3D(0, 0, 0));

            if (stackPanelBotoes.Visibility == Visibility.Hidden)
                stackPanelBotoes.Visibility = Visibility.Visible;

            // Re-adding the visual also reapplies the stored camera.
            Desenho(modelvisual3d);
        }

        /// <summary>
        /// Mirrors the left-button handler, turning the other way.
        /// </summary>
        private void viewport3d_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (modelvisual3d == null)
                return;

            anguloIncremento -= 0.5;
            if (anguloIncremento < -360)
                anguloIncremento += 360;

            modelvisual3d.Transform = new RotateTransform3D(new AxisAngleRotation3D(new Vector3D(0.1, 1, 0.1), anguloIncremento), new Point3D(0, 0, 0));

            if (stackPanelBotoes.Visibility == Visibility.Hidden)
                stackPanelBotoes.Visibility = Visibility.Visible;

            Desenho(modelvisual3d);
        }

        /// <summary>
        /// Moves the camera along Z in its untransformed coordinates by 0.12 per wheel event,
        /// whatever the delta's size: a positive delta takes Z from 12 to 12.12, away from the
        /// origin, and a negative one brings it closer.
        /// </summary>
        private void viewport3d_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            if (modelvisual3d == null)
                return;

            if (e.Delta > 0)
                camera.Position = new Point3D(camera.Position.X, camera.Position.Y, camera.Position.Z + 0.12);
            else
                camera.Position = new Point3D(camera.Position.X, camera.Position.Y, camera.Position.Z - 0.12);

            if (stackPanelBotoes.Visibility == Visibility.Hidden)
                stackPanelBotoes.Visibility = Visibility.Visible;

            Desenho(modelvisual3d);
        }

        /// <summary>
        /// Restores angle and camera and rebuilds the view from the scene objects' current sizes;
        /// input and result boxes keep their contents.
        /// </summary>
        private void buttonResetaValores_Click(object sender, RoutedEventArgs e)
        {
            anguloIncremento = 0.5;
            camera = CriaCamera();
            modelvisual3d = CriaVista();
            Desenho(modelvisual3d);
        }

        private void buttonFecharAplicativo_Click(object sender, RoutedEventArgs e)
        {
            // Closes this window and then the application's first window.
            this.Close();
            Application.Current.Windows[0].Close();
        }

        private void ButtonCalcular_Click(object sender, RoutedEventArgs e)
        {
            // Starts as a new, unattached box so the catch block can call Focus even when the
            // exception comes from parsing or a calculation rather than a validation check; then
            // no input box gets focus.
            TextBox textBox = new TextBox();

            try
            {
                //Os dados de entrada são os seguintes:

                if (String.IsNullOrEmpty(textBoxV.Text))
                {
                    // Checks run in a fixed order and stop at the first empty box, whose control
                    // is remembered for focusing after the message. Only emptiness is tested, so
                    // whitespace or unparsable text reaches the conversion step.
                    textBox = textBoxV;
                    throw new Exception("Digite um valor para o potencial do tubo de raios X!!!");
                }

                if (String.IsNullOrEmpty(textBoxxp0.Text))
                {
                    textBox = textBoxxp0;
                    throw new Exception("Digite um valor para a espessura inicial da parede primária!!!");
                }

                if (String.IsNullOrEmpty(textBoxxteto0.Text))
                {
                    textBox = textBoxxteto0;
                    throw new Exception("Digite um valor para a espessura inicial do teto!!!");
                }

                if (String.IsNullOrEmpty(textBoxdteto.Text))
                {
                    textBox = textBoxdteto;
                    throw new Exception("Digite um valor para a distância piso-teto!!!");
                }

                if (String.IsNullOrEmpty(textBoxtradiografia.Text))
                {
                    textBox = textBoxtradiografia;
                    throw new Exception("Digite um valor para o tempo de uso da máquina em exames de radiografia!!!");
                }

                if (String.IsNullOrEmpty(textBoxtfluoroscopia.Text))
                {
                    textBox = textBoxtfluoroscopia;
                    throw new Exception("Digite um valor para o tempo de uso da máquina em exames de fluoroscopia!!!");
                }

                if (String.IsNullOrEmpty(textBoxIradiografia.Text))
                {
                    textBox = textBoxIradiografia;
                    throw new Exception("Digite um valor para a corrente usada em exames de radiografia!!!");
                }

                if (String.IsNullOrEmpty(textBoxIfluoroscopia.Text))
                {
                    textBox = textBoxIfluoroscopia;
                    throw new Exception("Digite um valor para a corrente usada em exames de fluoroscopia!!!");
                }

                // These two boxes are normally filled by ValoresIniciais from the area radio
                // buttons, hence the message asks for a selection.
                if (String.IsNullOrEmpty(textBoxPPrimaria.Text))
                {
                    textBox = textBoxPPrimaria;
                    throw new Exception("Selecione o tipo de área primária a ser protegida!!!");
                }

                if (String.IsNullOrEmpty(textBoxPSecudaria.Text))
                {
                    textBox = textBoxPSecudaria;
                    throw new Exception("Selecione o tipo de área secundária a ser protegida!!!");
                }

                if (String.IsNullOrEmpty(textBoxUPrimaria.Text))
                {
                    textBox = textBoxUPrimaria;
                    throw new Exception("Digite um valor para o fator de uso da parede primária!!!");
                }

                if (String.IsNullOrEmpty(textBoxTPrimaria.Text))
                {
                    textBox = textBoxTPrimaria;
                    throw new Exception("Digite um valor para o fator de ocupação da área primária!!!");
                }

                if (String.IsNullOrEmpty(textBoxdp.Text))
                {
                    textBox = textBoxdp;
                    throw new Exception("Digite um valor para a distância fonte-parede primária!!!");
                }

                if (String.IsNullOrEmpty(textBoxdsec.Text))
                {
                    textBox = textBoxdsec;
                    throw new Exception("Digite um valor para a distância do paciente à área secundária!!!");
                }

                if (String.IsNullOrEmpty(textBoxdesp.Text))
                {
                    textBox = textBoxdesp;
                    throw new Exception("Digite um valor para a distância Foco-Pele!!!");
                }

                if (String.IsNullOrEmpty(textBoxF.Text))
                {
                    textBox = textBoxF;
                    throw new Exception("Digite um valor para o Máximo Campo de Tramento!!!");
                }

                //Os valores devem ser alocados nas variáveis de acordo com seus tipos.
                V = CConverteMistas.ToDouble(textBoxV.Text);
                // Conversion starts only after every check passes; the defaults written by
                // ValoresIniciais use a comma as decimal separator, as in 10,2.
                xp0 = CConverteMistas.ToDouble(textBoxxp0.Text);
                xteto0 = CConverteMistas.ToDouble(textBoxxteto0.Text);
                dteto = CConverteMistas.ToDouble(textBoxdteto.Text);

                tradiografia = CConverteMistas.ToDouble(textBoxtradiografia.Text);
                Iradiografia = CConverteMistas.ToDouble(textBoxIradiografia.Text);
                // The box value overrides what the radio button stored in PPrimaria, so editing
                // the box changes the result.
                PPrimaria = CConverteMistas.ToDouble(textBoxPPrimaria.Text);
                UPrimaria = CConverteMistas.ToDouble(textBoxUPrimaria.Text);
                TPrimaria = CConverteMistas.ToDouble(textBoxTPrimaria.Text);
                dp = CConverteMistas.ToDouble(textBoxdp.Text);

                tfluoroscopia = CConverteMistas.ToDouble(textBoxtfluoroscopia.Text);
                Ifluoroscopia = CConverteMistas.ToDouble(textBoxIfluoroscopia.Text);
                PSecundaria = CConverteMistas.ToDouble(textBoxPSecudaria.Text);
                dsec = CConverteMistas.ToDouble(textBoxdsec.Text);
                desp = CConverteMistas.ToDouble(textBoxdesp.Text);
                F = CConverteMistas.ToDouble(textBoxF.Text);
                // The scattering angle comes from the combo box text and has no emptiness check
                // above.
                anguloEspalhamneto = CConverteMistas.ToDouble(comboBoxAnguloEspalhamento.Text);

                //Radiação primária
                WPrimaria = CBlindagemRaiosX.CargaTrabalho(tradiografia, Iradiografia);
                // Workload from radiography alone feeds the primary barrier; the scattered step
                // uses a total that also includes fluoroscopy.
                textBoxWPrimaria.Text = WPrimaria.ToString();

                // K is computed from PPrimaria, WPrimaria, UPrimaria, TPrimaria and dp, then
                // turned into a concrete thickness xp for voltage V.
                K = CBlindagemRaiosX.FatorDeAtenuacaoRaiosX_1M(PPrimaria, WPrimaria, UPrimaria, TPrimaria, dp);
                textBoxK.Text = K.ToString();

                xp = CBlindagemRaiosX.EspessuraBlindagemRaiosX_PrimariaEspalhada(EnumBarreirasRaiosX.Concreto, V, K);
                textBoxxp.Text = Math.Round(xp, 2).ToString();

                // Extra thickness needed beyond the existing wall xp0; zero or negative shows Ok.
                // Example: xp 15.3 with xp0 10.2 gives 5.1.
                xpAdicional = xp - xp0;
                textBoxxpAdicional.Text = xpAdicional > 0 ? Math.Round(xpAdicional, 2).ToString() : "Ok";

                //Radiação espalhada
                f = CBlindagemRaiosX.FatorReducaoKesp(V);
                // f depends only on V, and a on the chosen angle and V; both are shown before
                // being combined into Kespx.
                textBoxf.Text = f.ToString();

                a = CBlindagemRaiosX.RazaoEspalhadaIncidente(anguloEspalhamneto, V);
                textBoxa.Text = a.ToString();

                // Combines radiography and fluoroscopy times and currents, unlike WPrimaria.
                WTotal = CBlindagemRaiosX.CargaTrabalho(tradiografia, Iradiografia, tfluoroscopia, Ifluoroscopia);
                textBoxWTotal.Text = WTotal.ToString();

                // Third argument is a fixed 1 rather than UPrimaria; the other inputs are
                // PSecundaria, the total workload, dsec, desp, F and the two factors just
                // computed.
                Kespx = CBlindagemRaiosX.FatorDeAtenuacaoRaiosXEspalhados_1M(PSecundaria, WTotal, 1, dsec, desp, F, f, a);
                textBoxKespx.Text = Kespx.ToString();

                // Same concrete lookup as xp, fed with Kespx.
                xesp = CBlindagemRaiosX.EspessuraBlindagemRaiosX_PrimariaEspalhada(EnumBarreirasRaiosX.Concreto, V, Kespx);
                textBoxxe.Text = Math.Round(xesp, 2).ToString();

                //Radiação de fuga
                int tipoTubo = 1;
                // Tube type stays 1 when neither therapeutic button is checked, which covers the
                // diagnostic choice and also no choice at all.
                if (radioButtonTerapeuticoMenorIgual500.IsChecked.Value)
                    tipoTubo = 2;
                else if (radioButtonTerapeuticoMaior500.IsChecked.Value)
                    tipoTubo = 3;

                // Fluoroscopy time is multiplied by 60 before being added to radiography time;
                // with the defaults this is 2 + 5 × 60 = 302.
                double tempoTotal = tradiografia + tfluoroscopia * 60;

                // Leakage factor depends on tube type, PSecundaria, the combined time, dsec and V.
                Bfx = CBlindagemRaiosX.FatorDeAtenuacaoRaiosXFuga(tipoTubo, PSecundaria, tempoTotal, dsec, V);
                textBoxBfx.Text = Bfx.ToString();

                // Bfx yields ncsr, which EspessuraBlindagemRaiosX_Fuga later combines with xcsr
                // into the leakage thickness xf.
                ncsr = CBlindagemRaiosX.NumeroCSR(Bfx);
                textBoxncsr.Text = Math.Round(ncsr, 2).ToString();

                xcsr = CBlindagemRaiosX.SecondaryRayTransmission(strNomeMaterialBlindagemRaiosX, V);
                textBoxxcsr.Text = Math.Round(xcsr, 2).ToString();

                // xcdr is not used for xf, only in the final secondary combination.
                xcdr = CBlindagemRaiosX.DirectRayTransmission(strNomeMaterialBlindagemRaiosX, V);
                textBoxxcdr.Text = Math.Round(xcdr, 2).ToString();

                xf = CBlindagemRaiosX.EspessuraBlindagemRaiosX_Fuga(ncsr, xcsr);
                textBoxxf.Text = Math.Round(xf, 2).ToString();

                //Radiação secundária
                xsec = CBlindagemRaiosX.EspessuraBlindagemRaiosX_Secundarios(xesp, xf, xcsr, xcdr);
                // Scattered and leakage thicknesses are combined with both transmission values
                // into xsec, the added ceiling thickness drawn above the existing ceiling.
                textBoxxsec.Text = Math.Round(xsec, 2).ToString();

                //Posicionamento dos objetos da cena
                piso.Origin = new Point3D(-piso.Width / 2, 0, -piso.Depth / 2);

                // Floor is centred on the origin in X and Z with its top at piso.Height; the
                // source sits at X = -2, at 1.7 - 0.6 = 1.1 above the floor top.
                esferaFonte.Center = new Point3D(-2, piso.Origin.Y + piso.Height + alturaPaciente - 0.6, 0);

                // Machine is 1.5 tall (patient height minus 0.2) and stands on the floor, left of
                // the source.
                maquinaRaiosX.Height = alturaPaciente - 0.2;
                maquinaRaiosX.Origin = new Point3D(-3.9, piso.Origin.Y + piso.Height, -maquinaRaiosX.Depth / 2);

                // Wall thickness and height are divided by 100 while dp is used as is, placing the
                // wall's near face dp to the right of the source. With defaults, xp0 10,2 gives a
                // 0.102-wide wall and dteto 292 a 2.92-high one.
                paredePrimaria0.Width = xp0 / 100;
                paredePrimaria0.Height = dteto / 100;
                paredePrimaria0.Origin = new Point3D(esferaFonte.Center.X + dp, piso.Origin.Y + piso.Height, -paredePrimaria0.Depth / 2);

                // The added layer sits against the far face of the existing wall, so together they
                // span xp / 100 along X.
                paredePrimariaAdicional.Width = xpAdicional / 100;
                paredePrimariaAdicional.Height = paredePrimaria0.Height;
                paredePrimariaAdicional.Origin = new Point3D(paredePrimaria0.Origin.X + paredePrimaria0.Width, paredePrimaria0.Origin.Y, paredePrimaria0.Origin.Z);

                // Secondary wall stands at the floor's left edge, at Z = 1 - dsec since the source
                // is at Z = 0; its thickness also uses xp0.
                paredeSecundaria.Depth = xp0 / 100;
                paredeSecundaria.Height = dteto / 100;
                paredeSecundaria.Origin = new Point3D(-dBaseMetros / 2, paredePrimaria0.Origin.Y, esferaFonte.Center.Z - dsec + 1);

                // The existing ceiling rests dteto / 100 above the floor top, and the added
                // ceiling of xsec / 100 stacks on it, both covering the whole floor.
                tetoSecundario0.Height = xteto0 / 100;
                tetoSecundario0.Origin = new Point3D(piso.Origin.X, paredePrimaria0.Origin.Y + dteto / 100, piso.Origin.Z);

                tetoSecudarioAdicional.Height = xsec / 100;
                tetoSecudarioAdicional.Origin = new Point3D(tetoSecundario0.Origin.X, tetoSecundario0.Origin.Y + tetoSecundario0.Height, tetoSecundario0.Origin.Z);

                // Primary cone runs from the source along +X to one unit past the primary wall's
                // near face.
                coneRadiacaoPrimaria.Point1 = esferaFonte.Center;
                coneRadiacaoPrimaria.Point2 = new Point3D(coneRadiacaoPrimaria.Point1.X + dp + 1, coneRadiacaoPrimaria.Point1.Y, coneRadiacaoPrimaria.Point1.Z);

                // Secondary cone starts desp along +X from the source, at the patient, and rises
                // dsec straight up; the patient cylinder shares its X and Z and stands
                // alturaPaciente tall on the floor.
                coneRadiacaoSecundaria.Point1 = new Point3D(esferaFonte.Center.X + desp, esferaFonte.Center.Y, esferaFonte.Center.Z);
                coneRadiacaoSecundaria.Point2 = new Point3D(coneRadiacaoSecundaria.Point1.X, coneRadiacaoSecundaria.Point1.Y + dsec, coneRadiacaoSecundaria.Point1.Z);

                cilindroPaciente.Point1 = new Point3D(coneRadiacaoSecundaria.Point1.X, piso.Origin.Y + piso.Height, coneRadiacaoSecundaria.Point1.Z);
                cilindroPaciente.Point2 = new Point3D(cilindroPaciente.Point1.X, cilindroPaciente.Point1.Y + alturaPaciente, cilindroPaciente.Point1.Z);

                // Buttons become visible with the first successful calculation.
                if (stackPanelBotoes.Visibility == Visibility.Hidden)
                    stackPanelBotoes.Visibility = Visibility.Visible;

                // A new view is built from the objects' updated geometry after every calculation.
                modelvisual3d = CriaVista();
                Desenho(modelvisual3d);
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message);
                textBox.Focus();
            }
        }

        /// <summary>
        /// Fills every input box with a fixed example case and enables the calculate button.
        /// PPrimaria and PSecundaria come from the area radio buttons, so those handlers must set
        /// them first. dsec is derived from dteto: 292 / 200 + 1 = 2.46. Parsing happens only in
        /// ButtonCalcular_Click.
        /// </summary>
        private void ValoresIniciais()
        {
            textBoxV.Text = "125";
            textBoxxp0.Text = "10,2";
            textBoxxteto0.Text = "12,7";
            dteto = 292;
            textBoxdteto.Text = dteto.ToString();

            textBoxtradiografia.Text = "2";
            textBoxIradiografia.Text = "200";
            textBoxPPrimaria.Text = PPrimaria.ToString();
            textBoxUPrimaria.Text = "1";
            textBoxTPrimaria.Text = "0,25";
            textBoxdp.Text = "2,18";

            textBoxtfluoroscopia.Text = "5";
            textBoxIfluoroscopia.Text = "3,5";
            textBoxPSecudaria.Text = PSecundaria.ToString();
            textBoxdsec.Text = (dteto / 200 + 1).ToString();
            textBoxdesp.Text = "0,5";
            textBoxF.Text = "400";

            if (!buttonCalcular.IsEnabled)
                buttonCalcular.IsEnabled = true;

            textBoxV.Focus();
        }

        /// <summary>
        /// Viewport holds one visual at a time: the old one is removed before the new one is added,
        /// and the stored camera is reassigned so a reset camera takes effect.
        /// </summary>
        private void Desenho(ModelVisual3D vista)
        {
            viewport3d.Children.Clear();
            viewport3d.Children.Add(vista);
            viewport3d.Camera = camera;
        }

        /// <summary>
        /// Each call wraps the objects' current Geometry in new models; only the source sphere gets
        /// a back material. WPF renders the group's children in the order added, which affects how
        /// the 0.7-opacity surfaces blend with what lies behind them. Both lights are part of the
        /// group.
        /// </summary>
        private ModelVisual3D CriaVista()
        {
            GeometryModel3D modeloFonte = new GeometryModel3D
            {
                Geometry = esferaFonte.Geometry,
                Material = new DiffuseMaterial(pincelFonte),
                BackMaterial = new DiffuseMaterial(pincelFonte)
            };

            GeometryModel3D modeloMaquina = new GeometryModel3D
            {
                Geometry = maquinaRaiosX.Geometry,
                Material = new DiffuseMaterial(pincelMaquinaRaiosX)
            };

            GeometryModel3D modeloParedePrimaria0 = new GeometryModel3D
            {
                Geometry = paredePrimaria0.Geometry,
                Material = new DiffuseMaterial(pincelParede_Material0)
            };

            GeometryModel3D modeloParedePrimariaAdicional = new GeometryModel3D
            {
                Geometry = paredePrimariaAdicional.Geometry,
                Material = new DiffuseMaterial(pincelParede_MaterialAdicional)
            };

            GeometryModel3D modeloParedeSecundaria = new GeometryModel3D
            {
                Geometry = paredeSecundaria.Geometry,
                Material = new DiffuseMaterial(pincelParede_Material0)
            };

            GeometryModel3D modeloPiso = new GeometryModel3D
            {
                Geometry = piso.Geometry,
                Material = new DiffuseMaterial(pincelPiso)
            };

            GeometryModel3D modeloTeto0 = new GeometryModel3D
            {
                Geometry = tetoSecundario0.Geometry,
                Material = new DiffuseMaterial(pincelParede_Material0)
            };

            GeometryModel3D modeloTetoAdicional = new GeometryModel3D
            {
                Geometry = tetoSecudarioAdicional.Geometry,
                Material = new DiffuseMaterial(pincelParede_MaterialAdicional)
            };

            GeometryModel3D modeloConePrimario = new GeometryModel3D
            {
                Geometry = coneRadiacaoPrimaria.Geometry,
                Material = new DiffuseMaterial(pincelRadiacao)
            };

            GeometryModel3D modeloConeSecundario = new GeometryModel3D
            {
                Geometry = coneRadiacaoSecundaria.Geometry,
                Material = new DiffuseMaterial(pincelRadiacao)
            };

            GeometryModel3D modeloPaciente = new GeometryModel3D
            {
                Geometry = cilindroPaciente.Geometry,
                Material = new DiffuseMaterial(pincelPele)
            };

            Model3DGroup grupo = new Model3DGroup();
            grupo.Children.Add(modeloFonte);
            grupo.Children.Add(modeloMaquina);
            grupo.Children.Add(modeloPiso);
            grupo.Children.Add(modeloParedePrimariaAdicional);
            grupo.Children.Add(modeloParedePrimaria0);
            grupo.Children.Add(modeloParedeSecundaria);
            grupo.Children.Add(modeloTeto0);
            grupo.Children.Add(modeloTetoAdicional);
            grupo.Children.Add(modeloConePrimario);
            grupo.Children.Add(modeloConeSecundario);
            grupo.Children.Add(modeloPaciente);
            grupo.Children.Add(luzAmbiente);
            grupo.Children.Add(luzDirecional);

            return new ModelVisual3D { Content = grupo };
        }
    }
}
