using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using Petzold.Media3D;

namespace QualaLor
{
    public partial class RaiosXPrimarios : Window
    {
        //! Raio de curvatura da Esfera → para exibição da fonte radioativa.
        private double P;

        //! Potencial do Tubo de Raios-X[kV].
        private double V;

        //! Carga de trabalho semanal do equipamento de raios-X.
        private double W;

        //! Fator de uso ou equivalente.
        private double U;

        //! Fator de ocupação ou de permanência.
        private double T;

        //! Distância da fonte de raios-X à área pretendida para o cálculo da blindagem[m].
        private double d;

        //! O valor da constante "K" na fórmula Kexp(βx).
        private double K;

        //! O material de Blindagem escolhido.
        private readonly string strNomeMaterialBlindagemRaiosX;

        private readonly EnumBarreirasRaiosX enumMaterialRaiosX;
        //! ... e sua lista de strings de saida.
        private CListString listStrSaida;

        //! Para poder usar em dois botões diferentes...
        private RadioButton botaoMarcado;

        //! Base para as dimensões dos elementos da cena.
        private readonly double dBaseMetros = WpfScene.sceneSize;

        //! Variável de controle absoluto para rotações em Y.
        private double anguloIncremento = 2.5;

        #region VARIÁVEIS - WpfScene.
        //! A esfera que preenche as informações de fonte pontual.
        private readonly SphereMesh esferaFonte;

        //! O cubo que representa a saída de raios-X na área não controlada.
        private readonly Cuboid paredePrimaria;

        //! As dimensões do plano (piso ou chão).
        private readonly Cuboid piso;

        //! A representação da direção dos raios-X → Um cone.
        private readonly Cylinder coneRadiacao;

        //! Os pincéis necessários a essa FormaWPF.
        private readonly RadialGradientBrush pincelFonte;
        private readonly ImageBrush pincelParede_Material, pincelPiso, pincelRadiacao;

        //! A câmera será a mesma em todas as visualizações do sistema de blindagem RAIOS-X.
        private PerspectiveCamera camera;

        //! O objeto M3D destaca as propriedades dos objetos criados acima.
        private ModelVisual3D modelvisual3d;

        //! Fontes de Luz da Visualização
        private readonly AmbientLight luzAmbiente;
        private readonly DirectionalLight luzDirecional;
        #endregion

        //! Construtor default da classe WPF.
        public RaiosXPrimarios(EnumBarreirasRaiosX enumMaterialRaiosX)
        {
            // This must run first, because Title and the named controls come from the XAML.
            this.InitializeComponent();

            //! Inicializações necessárias
            this.enumMaterialRaiosX = enumMaterialRaiosX;
            // The enum member name serves as the material name in the title and the results. The
            // title swap assumes the XAML title contains the member name Concreto.
            strNomeMaterialBlindagemRaiosX = this.enumMaterialRaiosX.ToString();
            //! Altera o nome da janela se necessário.
            if (enumMaterialRaiosX != EnumBarreirasRaiosX.Concreto)
                Title = Title.Replace(EnumBarreirasRaiosX.Concreto.ToString(), strNomeMaterialBlindagemRaiosX);

            //! WpfScene → Variáveis e Inicializações...
            esferaFonte = new SphereMesh
            {
                Center = new Point3D(-dBaseMetros / 20, 0, 0),
                Radius = dBaseMetros / 200,
                Slices = 64,
                Stacks = 32
            };

            pincelFonte = new RadialGradientBrush
            {
                Center = new Point(0.5, 0.5),
                GradientOrigin = new Point(0.5, 0.5),
                GradientStops = new GradientStopCollection()
            };
            // The gradient runs from opaque black at the centre to half-transparent red at 75% of
            // the radius.
            pincelFonte.GradientStops.Add(new GradientStop(Color.FromArgb(255, 0,0,0), 0));
            pincelFonte.GradientStops.Add(new GradientStop(Color.FromArgb(128, 255,0,0), 0.75));

            //! Uso da parede também para o material de blindagem...
            pincelParede_Material = null;
            if (enumMaterialRaiosX == EnumBarreirasRaiosX.Concreto)
                pincelParede_Material = new ImageBrush(Properties.Resources.TexturaCimento_Material.ToBitmapSource());
            else if (enumMaterialRaiosX == EnumBarreirasRaiosX.Barita)
                pincelParede_Material = new ImageBrush(Properties.Resources.TexturaBarita_Material.ToBitmapSource());
            // Opacity 0.7 lets the source and cone behind the wall stay visible.
            pincelParede_Material.Opacity = 0.7;

            //! Em z as dimensões são iguais como a base do quadrado.
            paredePrimaria = new Cuboid
            {
                Depth = dBaseMetros / 2,
                Height = dBaseMetros / 4
            };

            //! Textura de cerâmica para o piso.
            pincelPiso = new ImageBrush(Properties.Resources.TexturaPiso.ToBitmapSource())
            {
                TileMode = TileMode.Tile,
                Viewport = new Rect(new Point(0, 0), new Point(0.05, 0.08)),
                Stretch = Stretch.UniformToFill
            };

            //! Dimensões da área a ser descrita por um plano.
            piso = new Cuboid
            {
                Width = WpfScene.sceneSize,
                Height = WpfScene.sceneSize / 50,
                Depth = WpfScene.sceneSize
            };

            //! Imagem para preenchimento da radiação.
            pincelRadiacao = new ImageBrush(Properties.Resources.TexturaRadiacao.ToBitmapSource());

            //! Início em sua origem, o atribui-se o pincel da radiação e o ponto inicial à esfera.
            coneRadiacao = new Cylinder
            {
                Radius1 = 0,
                Radius2 = 0.25,
                Point1 = esferaFonte.Center,
            };

            //! Ajustes para visualização de acordo com o plano em 2D.
            camera = new PerspectiveCamera(new Point3D(0, 0, 12), new Vector3D(0, 0, -12), new Vector3D(0, 1, 0), 45);

            //! A luz ambiente deve atingir todo o cenário com intensidade branca.
            luzAmbiente = new AmbientLight(Colors.White);
            // The light points down and into the screen, so the top faces of the wall and floor
            // are shaded differently from the front.
            luzDirecional = new DirectionalLight(Colors.White, new Vector3D(2, -3, -1));
        }

        //! Tratamento da seção de tipo de área a ser protegida pela blindagem.
        private void radioButtonAreaProtegida_Checked(object sender, RoutedEventArgs e)
        {
            //! Determinar se o botão é falso positivo (convertido(?) de um botão de rádio
            //! para a EventHandler "Checked") ou verdadeiro (marcado/selecionado mesmo...)
            botaoMarcado = sender as RadioButton;
            // The defaults are written only when the sender is really checked. Choosing an area
            // overwrites every value already typed into the boxes below.
            if (botaoMarcado.IsChecked.Value)
            {
                //! Atribuição de valores, caso os botões sejam marcados.
                if (botaoMarcado.Name.Equals(radioButtonAreaControlada.Name))
                    P = .1;
                else if (botaoMarcado.Name.Equals(radioButtonAreaNaoControlada.Name))
                    P = .002;

                //! ... Na interface gráfica
                textBoxV.Text = "250";
                // P is never parsed back from this box. The calculation uses the field set by the
                // chosen radio button, so this box only has to be non-empty.
                textBoxP.Text = P.ToString();
                textBoxW.Text = "20000";
                // ToString formats with the current culture, so the decimal separator shown
                // depends on the system settings.
                textBoxU.Text = .50.ToString();
                textBoxT.Text = "1";
                textBoxd.Text = 2.5.ToString();

                //! Gatilho final: foco no primeiro TextBox
                if (!buttonCalcular.IsEnabled)
                    buttonCalcular.IsEnabled = true;
                textBoxV.Focus();
            }
        }

        //! Calcula a parede necessária para a blindagem especificada.
        private void ButtonCalcular_Click(object sender, RoutedEventArgs e)
        {
            #region VALIDAÇÕES
            // This starts as an unparented TextBox, so Focus in the catch has no visible effect
            // when the error comes from conversion or calculation rather than from an empty box.
            var textBoxErro = new TextBox();
            try
            {
                // Only null or empty text is rejected here. Whitespace or non-numeric text reaches
                // the conversion, and its exception is shown by the catch.
                if (string.IsNullOrEmpty(textBoxV.Text))
                {
                    textBoxErro = textBoxV;
                    throw new Exception("Digite um valor para o potencial do tubo de raios X!!!");
                }

                // The message points to the area choice because only the radio buttons fill this
                // box.
                if (string.IsNullOrEmpty(textBoxP.Text))
                {
                    textBoxErro = textBoxP;
                    throw new Exception("Selecione o tipo de área a ser protegida!!!");
                }

                if (string.IsNullOrEmpty(textBoxW.Text))
                {
                    textBoxErro = textBoxW;
                    throw new Exception("Digite um valor para a carga de trabalho semanal!!!");
                }

                if (string.IsNullOrEmpty(textBoxU.Text))
                {
                    textBoxErro = textBoxU;
                    throw new Exception("Digite um valor para o fator de uso!!!");
                }

                if (string.IsNullOrEmpty(textBoxT.Text))
                {
                    textBoxErro = textBoxT;
                    throw new Exception("Digite um valor para o fator de ocupação!!!");
                }

                if (string.IsNullOrEmpty(textBoxd.Text))
                {
                    textBoxErro = textBoxd;
                    throw new Exception("Digite um valor para a distância do tubo de raios X à área protegida!!!");
                }
            #endregion VALIDAÇÕES

                // P is deliberately left out here, see the radio button handler.
                V = CConverteMistas.ToDouble(textBoxV.Text);
                W = CConverteMistas.ToDouble(textBoxW.Text);
                U = CConverteMistas.ToDouble(textBoxU.Text);
                T = CConverteMistas.ToDouble(textBoxT.Text);
                d = CConverteMistas.ToDouble(textBoxd.Text);

                //! Com todos eles convertidos silenciosamente...
                K = CBlindagemRaiosX.FatorDeAtenuacaoRaiosX_1M(P, W, U, T, d);

                //! Com o fator de atenuação calculado, determino a espessura da blindagem de raios-X.
                var vtrXRBA = CBlindagemRaiosX.EspessuraBlindagemRaiosX_Vetor(enumMaterialRaiosX, V, K);

                // Layout of vtrXRBA: [0] is the thickness in cm, [1] the correlation coefficient,
                // and [2] and [3] the coefficients of K = a.exp(b.x). Width below is [0] / 100, so
                // 45 cm becomes 0.45 scene units.
                textBoxK.Text = K.ToString();
                textBoxx.Text = vtrXRBA[0].ToString("F2");

                //! Modifica em Widht → a espessura (passada à WpfScene em Z) da blindagem primária.
                //! Dimensões da blindagem → A variável vtrXRBA está em m.
                paredePrimaria.Width = vtrXRBA[0] / 100;

                #region AJUSTE DAS FORMAS 3D
                //! Acomodar a parede e o solo à essas novas dimensões.
                paredePrimaria.Origin = new Point3D(esferaFonte.Center.X + d - 1, //! Os "- 1" em posição: distância esferaFonte ~= distancia da parede.
                                                         esferaFonte.Center.Y - paredePrimaria.Height / 2,
                                                         esferaFonte.Center.Z - paredePrimaria.Depth / 2);

                // The floor's top face sits at the wall's bottom, which is half the wall height
                // below the source centre. The floor stays centred on the origin in X and Z.
                piso.Origin = new Point3D(-piso.Width / 2,
                                               paredePrimaria.Origin.Y - piso.Height,
                                               -piso.Depth / 2);

                //! Atualização do Cone → para parecer que a radiação parte do tubo de raiosX
                //! e tem a mesma altura da fonte (esfera.Center.Y)...
                coneRadiacao.Point2 = new Point3D(paredePrimaria.Origin.X + paredePrimaria.Width + 1,
                                                     coneRadiacao.Point1.Y,
                                                     coneRadiacao.Point1.Z);
                #endregion AJUSTE DAS FORMAS 3D

                //! View acompanhada da nova blindagem construída de acordo com os dados.
                modelvisual3d = CriaVista();

                //! Imprime JTextBox de resultados e mostrar o ListBox de valores calculados.
                PreencheLista(vtrXRBA);
            }
            catch (Exception exc)
            {
                // Any exception, from an empty box, the conversion or the calculation, is reported
                // with its message only.
                MessageBox.Show(exc.Message);
                textBoxErro.Focus();
            }
        }

        #region MOUSE DESTE WINDOW - WpfScene.
        private void viewport3d_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // There is no scene until the first successful calculation, so mouse input is ignored
            // before then.
            if (modelvisual3d == null)
                return;

            // Each left click adds 2.5°. Passing 360 wraps back, for example 362.5 becomes 2.5.
            anguloIncremento += 2.5;
            if (anguloIncremento > 360)
                anguloIncremento -= 360;
            // This transform replaces the previous one, so the angle is absolute about the Y axis
            // through the origin. The source is at -sceneSize/20, so it sweeps a small circle.
            modelvisual3d.Transform = new RotateTransform3D(new AxisAngleRotation3D(new Vector3D(0, 1, 0), anguloIncremento), new Point3D(0, 0, 0));

            // The reset button is shown only once the view has been changed.
            if (buttonResetaValores.Visibility == Visibility.Hidden) buttonResetaValores.Visibility = Visibility.Visible;

            //! Redesenhar...
            Desenho(modelvisual3d);
        }

        private void viewport3d_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (modelvisual3d == null)
                return;

            // Each right click subtracts 2.5°. The angle is wrapped only below -360, so it stays
            // within [-360, 360].
            anguloIncremento -= 2.5;
            if (anguloIncremento < -360)
                anguloIncremento += 360;
            modelvisual3d.Transform = new RotateTransform3D(new AxisAngleRotation3D(new Vector3D(0, 1, 0), anguloIncremento), new Point3D(0, 0, 0));

            if (buttonResetaValores.Visibility == Visibility.Hidden) buttonResetaValores.Visibility = Visibility.Visible;

            //! Redesenhar...
            Desenho(modelvisual3d);
        }
        #endregion MOUSE DESTE WINDOW

        //! Encerrar.
        private void buttonFecharAplicativo_Click(object sender, RoutedEventArgs e)
        {
            Close();

            // After this window closes, index 0 is taken as the application's main window.
            var windowPrincipal = Application.Current.Windows[0];
            windowPrincipal.Close();
        }

        #region VISUALIZAÇÃO 3D - WpfScene.
        private void viewport3d_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            if (modelvisual3d == null)
                return;

            // Each wheel notch moves the camera 0.12 along Z, whatever the size of Delta. The
            // camera looks toward -Z from z = 12, so a positive Delta moves it away from the
            // scene.
            if (e.Delta > 0)
                camera.Position = new Point3D(camera.Position.X, camera.Position.Y, camera.Position.Z + 0.12);
            else
                camera.Position = new Point3D(camera.Position.X, camera.Position.Y, camera.Position.Z - 0.12);

            if (buttonResetaValores.Visibility == Visibility.Hidden) buttonResetaValores.Visibility = Visibility.Visible;

            //! Redesenhar...
            Desenho(modelvisual3d);
        }

        /// <summary>
        /// The rebuilt model carries no transform, so the rotation is cleared together with the
        /// camera.
        /// </summary>
        private void buttonResetaValores_Click(object sender, RoutedEventArgs e)
        {
            //! Reset do angulo de incremento
            anguloIncremento = 2.5;

            //! Reset da câmera para valores default (original)
            camera = new PerspectiveCamera(new Point3D(0, 0, 12), new Vector3D(0, 0, -12), new Vector3D(0, 1, 0), 45);

            //! Reestabelecimento da vista
            modelvisual3d = CriaVista();

            //! Redesenhar...
            Desenho(modelvisual3d);
        }
        #endregion VISUALIZAÇÃO 3D

        #region PRINCIPAIS MÉTODOS - WPF PADRÃO
        //! Menu de contexto deste WPF.
        private void MenuItemContextMenu_Click(object sender, RoutedEventArgs e)
        {
            // The returned index follows the MenuItem order in the XAML: 0 copies, 1 closes this
            // window, and any other value closes this window and the main one.
            var nContextMenu = CControlesWPF.MensageiroMenuItemWPF(this, sender);

            if (nContextMenu == 0)
                CControlesWPF.CopiaListBoxToClipboard(listBoxSaida);
            else if (nContextMenu == 1)
                Close();
            else
                CControlesWPF.FechaJanelasSecundariaEPrincipalWPF(this);
        }

        //! - Preenche a lista com as informações de entrada, as calculadas
        //! e uma nova aba informando as dimensões da blindagem para raios-X...
        private void PreencheLista(double[] vtrXRBA)
        {
            // Labels that already end in ':' use strFormat0000. strFormat0110 adds the colon for
            // labels without it.
            string strFormat0000 = "{0} {1}"; //! Por causa da repetida...
            string strFormat0110 = "{0}: {1}"; //! Da string "Área" e "Ativ"(?)

            //! Adiciona a string...
            listStrSaida = new CListString()
            {
                //! Dados de Entrada
                textBlockDadosEntrada.Text,
                string.Format(strFormat0110, textBlockArea.Text, botaoMarcado.Content),
                string.Format(strFormat0000, textBlockP.Text, P),
                string.Format(strFormat0110, "Material da Blindagem", strNomeMaterialBlindagemRaiosX),
                string.Format(strFormat0000, textBlockV.Text, V),
                string.Format(strFormat0000, textBlockW.Text, W),
                string.Format(strFormat0000, textBlockU.Text, U),
                string.Format(strFormat0000, textBlockT.Text, T),
                string.Format(strFormat0000, textBlockd.Text, d),

                //! RESULTADOS
                "\nRESULTADOS",
                string.Format(strFormat0000, textBlockK.Text, K),
                string.Format(strFormat0000, textBlockx.Text, vtrXRBA[0]),
                string.Format("\nCURVA DO FATOR DE ATENUAÇÃO: K = {0}.exp({1}.x)", vtrXRBA[2].ToString("F2"), vtrXRBA[3].ToString("F2")),
                string.Format("Coeficiente de Correlação: {0}", vtrXRBA[1]),
            };

            #region EXIBIÇÃO DOS RESULTADOS - ListBox NÃO FAZ IntelliSense!!!
            if (textBlockResultados.Visibility == Visibility.Hidden)
                textBlockResultados.Visibility = Visibility.Visible;

            //! Exibição do ListBox de valores calculados.
            if (listBoxSaida.Items.Count > 0)
                listBoxSaida.Items.Clear();
            if (listBoxSaida.Visibility == Visibility.Hidden)
                listBoxSaida.Visibility = Visibility.Visible;
            // The list is cleared above, so repeated calculations do not accumulate lines.
            for (var i = 0; i < listStrSaida.Count; i++)
                listBoxSaida.Items.Add(listStrSaida[i]);
            #endregion EXIBIÇÃO DOS RESULTADOS

            //! Redesenhar...
            Desenho(modelvisual3d);
        }

        #region WpfScene METHODS
        //! Método para o desenho da WpfScene.
        private void Desenho(ModelVisual3D vista)
        {
            // A Visual3D can have only one parent. Clearing first keeps exactly one model in the
            // viewport, even when the same instance is passed again.
            viewport3d.Children.Clear();
            viewport3d.Children.Add(vista);
            // The camera is reassigned on every redraw because the reset replaces the camera
            // object.
            viewport3d.Camera = camera;
        }

        //! Método que cria a WpfScene.
        private ModelVisual3D CriaVista()
        {
            #region DEFINE OS MODELOS
            // Only the sphere gets a BackMaterial. Its translucent gradient would otherwise show
            // missing inner faces.
            var ges = new GeometryModel3D()
            {
                Geometry = esferaFonte.Geometry,
                Material = new DiffuseMaterial(pincelFonte),
                BackMaterial = new DiffuseMaterial(pincelFonte)
            };

            var gep = new GeometryModel3D()
            {
                Geometry = paredePrimaria.Geometry,
                Material = new DiffuseMaterial(pincelParede_Material),
            };

            var gepis = new GeometryModel3D()
            {
                Geometry = piso.Geometry,
                Material = new DiffuseMaterial(pincelPiso),
            };

            var ger = new GeometryModel3D()
            {
                Geometry = coneRadiacao.Geometry,
                Material = new DiffuseMaterial(pincelRadiacao),
            };
            #endregion DEFINE OS MODELOS

            #region DEFINE AS FONTES DE LUZ
            // WPF blends semi-transparent models only over what was drawn before them. The wall,
            // at 0.7 opacity, goes last among the models so the floor, source and cone show
            // through it.
            var m3d = new Model3DGroup();
            m3d.Children.Add(gepis);
            m3d.Children.Add(ges);
            m3d.Children.Add(ger);
            m3d.Children.Add(gep);
            m3d.Children.Add(luzAmbiente);
            m3d.Children.Add(luzDirecional);
            #endregion DEFINE AS FONTES DE LUZ

            #region VISUAL MODEL
            var modelVisual3d = new ModelVisual3D()
            {
                Content = m3d
            };
            #endregion VISUAL MODEL

            return modelVisual3d;
        }
        #endregion WpfScene
        #endregion PRINCIPAIS MÉTODOS
    }
}
