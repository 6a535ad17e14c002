/*
 * A WPF window calculates shielding for a beta source and draws the setup in 3D. When the
 * Calculate button is clicked, the handler reads the text boxes and passes the values through a
 * chain of CBlindagemBeta and CBlindagemGama calls, writing each intermediate result back to a
 * read-only box. It then resizes the shared Petzold meshes to match the distance and container
 * thickness, rebuilds the model with CriaVista, and shows it with Desenho. The mouse handlers and
 * the reset button change the shared rotation angle and camera. They only act once a model exists.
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
    /// Lógica interna para BetaFosforo32.xaml
    /// </summary>
    public partial class BetaFosforo32 : Window
    {
        #region ATRIBUTOS

        /// <summary>
        /// The model currently shown. It stays null until the first successful calculation, and the
        /// mouse handlers return early until then.
        /// </summary>
        ModelVisual3D modelvisual3d;
        /// <summary>
        /// Replaced by a new instance on reset, so Desenho assigns it to the viewport every time it
        /// draws.
        /// </summary>
        PerspectiveCamera camera;
        /// <summary>
        /// Absolute rotation angle in degrees about the tilted vertical axis. Each mouse click
        /// replaces the model transform with this full angle instead of adding a step to the
        /// previous transform.
        /// </summary>
        double anguloIncremento = 0.5;

        /// <summary>
        /// Container density, set only by the material combo box handler. Until a selection has
        /// been made it keeps its default of zero.
        /// </summary>
        double rhoRecipinte;
        double rhoChumbo, d, A, EMedia, EMaxima, R, xRecipiente, ZefAgua, Y,
            taxaEmissaoEnergiaBeta, taxaEmissaoEnergiaBremsstrahlung, I,
            coefAbsorcaoMassaEnergiaAr, MiPorRhoChumbo, MiChumbo,
            TDLivreNoArMeVPorGramaSeg, TDLivreNoArGyPorH, TEPontoLimite,
            TESemBlindagem, xChumbo;
        /// <summary>
        /// Full text of the selected combo box item. The density is parsed out of this text.
        /// </summary>
        string strMaterialRecipiente;

        //Limites das Linhas de Grade do Viewport3D
        readonly double alturaRecipiente = 0.3;
        /// <summary>
        /// Height of the lid support. Half of it is also used as that cylinder's radius.
        /// </summary>
        readonly double alturaSuporteTampaRecipiente = 0.05;
        /// <summary>
        /// Scene size, used to scale the source sphere's radius.
        /// </summary>
        readonly double dBaseMetros = WpfScene.sceneSize;
        /// <summary>
        /// These meshes are created once and reused. ButtonCalcular_Click changes their dimensions,
        /// and CriaVista reads their current Geometry each time it builds a model.
        /// </summary>
        readonly Petzold.Media3D.SphereMesh esferaFonte;
        readonly Petzold.Media3D.SphereMesh esferaSuperficieLimite;
        readonly RadialGradientBrush pincelFonte;
        readonly RadialGradientBrush pincelSuperficieLimite;
        readonly ImageBrush pincelPiso;
        readonly ImageBrush pincelRecipiente;
        readonly ImageBrush pincelConteudoRecipiente;
        readonly Cuboid piso;
        readonly Petzold.Media3D.Cylinder cilindroConteudoRecipiente;
        readonly Petzold.Media3D.Cylinder cilindroRecipiente;
        readonly Petzold.Media3D.Cylinder cilindroSuporteDaTampaRecipiente;
        /// <summary>
        /// The lights are added inside the model group, so the model's rotation transform turns
        /// them along with the objects.
        /// </summary>
        readonly AmbientLight luzAmbiente = new AmbientLight(Colors.White);
        readonly DirectionalLight luzDirecional = new DirectionalLight(System.Windows.Media.Colors.White,
            new Vector3D(2.0, -3.0, -1.0));

        #endregion

        #region CONSTRUTORES E DESTRUTORES

        /// <summary>
        /// Construtor normal.
        /// </summary>
        public BetaFosforo32()
        {
            // Must run before ValoresIniciais, because that method writes to text boxes created by
            // the XAML.
            InitializeComponent();

            // Runs before the readonly 3D fields are assigned. It touches only XAML controls, so
            // the order is valid.
            ValoresIniciais();

            //Configura três dimensões
            piso = new Cuboid
            {
                Width = WpfScene.sceneSize,
                Height = WpfScene.sceneSize / 100.0,
                Depth = WpfScene.sceneSize
            };
            // Moves the floor back by half its width and depth so it is centred on the X and Z
            // axes. Its underside sits at y = 0 and its top at y = Height.
            piso.Origin = new Point3D(-piso.Width / 2, 0.0, -piso.Depth / 2);
            // The tile viewport covers 0.05 by 0.08 of the brush area, so the floor texture
            // repeats many times across the floor.
            pincelPiso = new ImageBrush(CBitmap.ToBitmapSource(QualaLor.Properties.Resources.TexturaPiso))
            {
                TileMode = TileMode.Tile,
                Viewport = new Rect(new System.Windows.Point(0.0, 0.0), new System.Windows.Point(0.05, 0.08)),
                Stretch = Stretch.UniformToFill
            };

            // The radius is a five-hundredth of the scene size, so the source shows only as a
            // small point.
            esferaFonte = new SphereMesh { Radius = this.dBaseMetros / 500.0 };
            pincelFonte = new RadialGradientBrush
            {
                Center = new System.Windows.Point(0.5, 0.5),
                GradientOrigin = new System.Windows.Point(0.5, 0.5),
                GradientStops = new GradientStopCollection()
            };
            // The gradient runs from opaque black at the centre to red at alpha 64 at 0.75. Beyond
            // 0.75 the last stop's colour is used.
            pincelFonte.GradientStops.Add(new GradientStop(System.Windows.Media.Color.FromArgb(255, 0, 0, 0), 0.0));
            pincelFonte.GradientStops.Add(new GradientStop(System.Windows.Media.Color.FromArgb(64, 255, 0, 0), 0.75));

            // The radius, centre and tessellation are set only at calculation time, because the
            // radius equals the distance d typed by the user.
            esferaSuperficieLimite = new SphereMesh();
            pincelSuperficieLimite = new RadialGradientBrush
            {
                Center = new System.Windows.Point(0.5, 0.5),
                GradientOrigin = new System.Windows.Point(0.5, 0.5),
                GradientStops = new GradientStopCollection()
            };
            // This brush is more translucent at the centre (alpha 64) and stronger red (alpha 128)
            // at the outer stop, so the boundary sphere stays see-through.
            pincelSuperficieLimite.GradientStops
                .Add(new GradientStop(System.Windows.Media.Color.FromArgb(64, 0, 0, 0), 0.0));
            pincelSuperficieLimite.GradientStops
                .Add(new GradientStop(System.Windows.Media.Color.FromArgb(128, 255, 0, 0), 0.75));

            // The radius is half the container height, so the container is as wide as it is tall.
            // With a height of 0.3 the radius is 0.15.
            cilindroRecipiente = new Petzold.Media3D.Cylinder
            {
                Radius1 = this.alturaRecipiente / 2,
                Radius2 = this.alturaRecipiente / 2
            };
            // Opacity 0.3 keeps the container wall translucent, so the content and the source
            // inside stay visible.
            pincelRecipiente = new ImageBrush(CBitmap.ToBitmapSource(QualaLor.Properties.Resources.TexturaRecipiente))
            {
                Opacity = 0.3
            };

            // Its radius and end points are derived from the container in ButtonCalcular_Click,
            // where the wall thickness is subtracted.
            cilindroConteudoRecipiente = new Petzold.Media3D.Cylinder();
            pincelConteudoRecipiente = new ImageBrush(CBitmap.ToBitmapSource(QualaLor.Properties.Resources.TexturaFumaca))
            {
                Opacity = 0.5
            };

            // A short cylinder with diameter equal to its own height of 0.05. It is stacked on top
            // of the container during calculation.
            cilindroSuporteDaTampaRecipiente = new Petzold.Media3D.Cylinder
            {
                Radius1 = this.alturaSuporteTampaRecipiente / 2,
                Radius2 = this.alturaSuporteTampaRecipiente / 2
            };

            //Sets the first 3D Scene
            camera = new PerspectiveCamera(
                    new Point3D(0.0, 0.0, 12.0),
                     new Vector3D(0.0, 0.0, -12.0),
                     new Vector3D(0.0, 1.0, 0.0), 45.0)
            {
                Transform = new RotateTransform3D(new AxisAngleRotation3D(
                        new Vector3D(1.0, 0.0, 0.0), -15.0), new Point3D(0.0, 0.0, 0.0))
            };

            // Builds the Portuguese context menu. Every item routes to MenuItemContextMenu_Click.
            this.ContextMenu = CControlesWPF.AdicionaMenuDeContextoWPF_Pt(new bool[] { true, true, true, true, true },
                this.MenuItemContextMenu_Click);
        }
        #endregion

        #region FUNÇÕES E PROCEDIMENTOS DE command

        /// <summary>
        /// Handles the Click event of the MenuItemContextMenu control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void MenuItemContextMenu_Click(object sender, RoutedEventArgs e)
        {
            // Only menu items are forwarded to the shared handler, together with the viewport and
            // this window.
            if (sender is MenuItem)
                CControlesMistos.MenuMisto(this.viewport3d, this, sender);
        }
        /// <summary>
        /// Executa a funcção solicitada ao se clicar no button buttonCalcular.
        /// </summary>
        /// <param name="sender">Variável que envia a função.</param>
        /// <param name="e">Classe de ações passada pelo executor.</param>
        private void ButtonCalcular_Click(object sender, RoutedEventArgs e)
        {
            // Placeholder that receives focus in the catch block. If the exception comes from a
            // later conversion or calculation rather than an empty check, focus goes to this
            // detached box instead of a visible field.
            TextBox textBoxComErro = new TextBox();

            // Any exception in the chain stops the rest of the updates. Text boxes already filled
            // keep their new values, and the 3D view is not rebuilt.
            try
            {
                // Only these three fields are checked for emptiness. Each check records the box
                // that will receive focus before it throws.
                if (string.IsNullOrEmpty(this.textBoxTEPontoLimite.Text))
                {
                    textBoxComErro = this.textBoxTEPontoLimite;
                    throw (new Exception("Digite um valor para a Taxa de Exposição-Limite!!!"));
                }
                if (string.IsNullOrEmpty(this.textBoxd.Text))
                {
                    textBoxComErro = this.textBoxd;
                    throw (new Exception("Digite um valor para a distância do centro geométrico da " +
                        "fonte ao ponto-limite!!!"));
                }
                if (string.IsNullOrEmpty(this.textBoxA.Text))
                {
                    textBoxComErro = this.textBoxA;
                    throw (new Exception("Digite um valor para a Atividade da Fonte!!!"));
                }

                // All six inputs are parsed before any result is computed, so a parse failure
                // leaves every result box unchanged.
                this.TEPontoLimite = CConverteWPF.ToDouble(this.textBoxTEPontoLimite);
                d = CConverteWPF.ToDouble(this.textBoxd);
                this.rhoChumbo = CConverteWPF.ToDouble(this.textBoxRhoChumbo);
                A = CConverteWPF.ToDouble(this.textBoxA);
                EMedia = CConverteWPF.ToDouble(this.textBoxEMedia);
                EMaxima = CConverteWPF.ToDouble(this.textBoxEMaxima);

                // The range depends only on the maximum energy. It is then used to derive the
                // container wall thickness.
                this.R = CBlindagemBeta.Alcance(EMaxima);
                this.textBoxR.Text = CStringMistas.ToString_Fn(this.R, 5);

                // Combines the range with the container density chosen in the combo box.
                xRecipiente = CBlindagemBeta.EspessuraRecipiente(this.R, this.rhoRecipinte);
                this.textBoxxRecipiente.Text = CStringMistas.ToString_Fn(xRecipiente, 2);

                ZefAgua = CBlindagemBeta.NumeroAtomicoEfetivoAgua();
                this.textBoxZefAgua.Text = CStringMistas.ToString_Fn(ZefAgua, 2);

                // The bremsstrahlung yield uses the effective atomic number of water and the
                // maximum beta energy.
                Y = CBlindagemBeta.BremsstrahlungYield(ZefAgua, EMaxima);
                this.textBoxY.Text = CStringMistas.ToString_En(Y, 2);

                // The beta energy emission rate comes from activity times mean energy. Multiplying
                // it by the yield gives the bremsstrahlung emission rate on the next step.
                this.taxaEmissaoEnergiaBeta = CBlindagemBeta.TaxaEmissaoEnergiaBeta(A, EMedia);
                this.textBoxTaxaEmissaoEnergiaBeta.Text = CStringMistas.ToString_En(this.taxaEmissaoEnergiaBeta, 2);

                this.taxaEmissaoEnergiaBremsstrahlung = CBlindagemBeta.TaxaEmissaoEnergiaBremsstrahlung(Y,
                    this.taxaEmissaoEnergiaBeta);
                this.textBoxTaxaEmissaoEnergiaBremsstrahlung.Text =
                    CStringMistas.ToString_En(this.taxaEmissaoEnergiaBremsstrahlung, 2);

                // d is multiplied by 100 before the call. For example, the default d of 1.50
                // becomes 150.
                I = CBlindagemBeta.IntensidadeEnergiaBremsstrahlungLivre(this.taxaEmissaoEnergiaBremsstrahlung, d * 100.0);
                this.textBoxI.Text = CStringMistas.ToString_En(I, 2);

                // The maximum beta energy is used as the photon energy when the air coefficient is
                // looked up.
                this.coefAbsorcaoMassaEnergiaAr = CBlindagemBeta.CoefAbsorcaoMassaEnergia("Air", EMaxima);
                this.textBoxCoefAtenuacaoMassaEnergiaNoAr.Text =
                    CStringMistas.ToString_Fn(this.coefAbsorcaoMassaEnergiaAr, 5);

                // The boolean picks the output unit. True gives the MeV per gram per second value
                // and false gives the Gy per hour value used below.
                TDLivreNoArMeVPorGramaSeg = CBlindagemBeta.TaxaDoseLivreAr(true, this.coefAbsorcaoMassaEnergiaAr, I);
                this.textBoxTDLivreNoArMeVPorGramaSeg.Text =
                    CStringMistas.ToString_Fn(this.TDLivreNoArMeVPorGramaSeg, 2);

                TDLivreNoArGyPorH = CBlindagemBeta.TaxaDoseLivreAr(false, this.coefAbsorcaoMassaEnergiaAr, I);
                this.textBoxTDLivreNoArGyPorH.Text = CStringMistas.ToString_En(this.TDLivreNoArGyPorH, 2);

                // Converts the Gy per hour dose rate into the exposure rate that is compared with
                // the limit.
                TESemBlindagem = this.TDLivreNoArGyPorH / ConstantesRENVOTRA.converteRparaGy;
                this.textBoxTESemBlindagem.Text = CStringMistas.ToString_Fn(this.TESemBlindagem, 5);

                // The lead mass attenuation coefficient is also looked up at the maximum energy.
                // Multiplying it by the typed lead density gives the linear coefficient.
                MiPorRhoChumbo = CBlindagemBeta.CoefAtenuacaoMassa("Lead", EMaxima);
                this.textBoxMiPorRhoChumbo.Text = CStringMistas.ToString_Fn(this.MiPorRhoChumbo, 5);

                MiChumbo = this.MiPorRhoChumbo * this.rhoChumbo;
                this.textBoxMiChumbo.Text = CStringMistas.ToString_Fn(this.MiChumbo, 5);

                // Computes the lead thickness from the linear coefficient, the unshielded exposure
                // rate and the limit exposure rate.
                xChumbo = CBlindagemGama.EspessuraBoaGeometria(this.MiChumbo,
                        TESemBlindagem, TEPontoLimite);
                // A zero or negative thickness is shown as text saying no shielding is needed,
                // instead of as a number.
                if (xChumbo > 0.0)
                    this.textBoxxChumbo.Text = CStringMistas.ToString_Fn(this.xChumbo, 2);
                else
                    this.textBoxxChumbo.Text = "Não precisa blindagem";

                //Esfera Fonte
                esferaFonte.Center = new Point3D(0.0, this.piso.Origin.Y + this.piso.Height + this.d, 0.0);

                //Esfera Superfície Limite
                esferaSuperficieLimite.Radius = this.d;
                // The source centre sits d above the floor top, and this sphere has radius d. The
                // boundary sphere therefore just touches the floor. For example, with d = 1.5 the
                // centre is 1.5 above the floor and the sphere's lowest point is on it.
                esferaSuperficieLimite.Center = esferaFonte.Center;
                // 64 slices and 32 stacks keep a large sphere smooth.
                esferaSuperficieLimite.Slices = 64;
                esferaSuperficieLimite.Stacks = 32;

                //Cilindro "Recipiente"
                cilindroRecipiente.Point1 = new Point3D(esferaFonte.Center.X,
                    esferaFonte.Center.Y - this.alturaRecipiente / 2.0, esferaFonte.Center.Z);
                // The container is centred vertically on the source. With a height of 0.3 it runs
                // from 0.15 below the source centre to 0.15 above it.
                cilindroRecipiente.Point2 = new Point3D(cilindroRecipiente.Point1.X,
                    cilindroRecipiente.Point1.Y + this.alturaRecipiente, cilindroRecipiente.Point1.Z);

                // The content is inset by the wall thickness divided by 100, both on the radius
                // and at each end. For example, a thickness of 2 gives a content radius of 0.15 -
                // 0.02 = 0.13.
                cilindroConteudoRecipiente.Radius1 =
                    cilindroConteudoRecipiente.Radius2 = cilindroRecipiente.Radius1 - xRecipiente / 100.0;
                cilindroConteudoRecipiente.Point1 = new Point3D(cilindroRecipiente.Point1.X,
                    cilindroRecipiente.Point1.Y + xRecipiente / 100.0, cilindroRecipiente.Point1.Z);
                cilindroConteudoRecipiente.Point2 = new Point3D(cilindroRecipiente.Point2.X,
                    cilindroRecipiente.Point2.Y - xRecipiente / 100.0, cilindroRecipiente.Point2.Z);

                // The lid support starts where the container ends and rises by its own height.
                cilindroSuporteDaTampaRecipiente.Point1 = cilindroRecipiente.Point2;
                cilindroSuporteDaTampaRecipiente.Point2 = new Point3D(
                    cilindroSuporteDaTampaRecipiente.Point1.X,
                    cilindroSuporteDaTampaRecipiente.Point1.Y + this.alturaSuporteTampaRecipiente,
                    cilindroSuporteDaTampaRecipiente.Point1.Z);

                // A new model is built so that it takes the meshes' updated geometry. The new
                // model has no rotation transform, even though anguloIncremento keeps its current
                // value.
                this.modelvisual3d = CriaVista();
                Desenho(this.modelvisual3d);
            }
            catch (Exception erro)
            {
                // Shows the message of whatever was thrown, including the Portuguese messages from
                // the empty-field checks.
                System.Windows.MessageBox.Show(erro.Message);
                textBoxComErro.Focus();
            }
        }
        /// <summary>
        /// Executa a função solicitada ao selecionar outro item do combobox
        /// comboBoxMateriaisRecipiente.
        /// </summary>
        /// <param name="sender">Variável que envia a função.</param>
        /// <param name="e">Classe de ações passada pelo executor.</param>
        private void ComboBoxMateriaisRecipiente_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Assumes the sender is a ComboBox whose items are ComboBoxItem objects.
            ComboBoxItem controleComboBoxItem =
                (sender as ComboBox).SelectedItem as ComboBoxItem;
            strMaterialRecipiente = controleComboBoxItem.Content.ToString();

            // Takes the text after the first '=' once repeated spaces are collapsed, then keeps
            // the first word. For example, "Name = 2,5 g/cm3" yields "2,5". Text without an '='
            // makes the index [1] throw.
            string[] auxStrVetor = CStringMistas.StrComApenasUmEspaco(strMaterialRecipiente).Split('=');
            auxStrVetor = auxStrVetor[1].Trim().Split(' ');
            rhoRecipinte = CConverteMistas.ToDouble(auxStrVetor[0]);
        }
        /// <summary>
        /// Executa a função solicitada ao se clicar na área viewport3d
        /// </summary>
        /// <param name="sender">Variável que envia a função.</param>
        /// <param name="e">Classe de ações passada pelo executor.</param>
        private void Viewport3d_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Does nothing before the first successful calculation has created a model.
            if (modelvisual3d == null)
                return;
            // Each left click adds 5 degrees and wraps above 360. For example, 358.5 becomes 363.5
            // and then 3.5.
            anguloIncremento += 5.0;
            if (anguloIncremento > 360.0)
                anguloIncremento -= 360.0;
            // The axis (0.1, 1, 0.1) is tilted slightly off vertical. The rotation pivots on the
            // world origin, not on the source.
            modelvisual3d.Transform = new RotateTransform3D(
                    new AxisAngleRotation3D(new Vector3D(0.1, 1.0, 0.1), anguloIncremento),
                    new Point3D(0.0, 0.0, 0.0));
            // The reset button appears after the first change to the view.
            if (buttonResetaValores.Visibility == System.Windows.Visibility.Hidden)
                buttonResetaValores.Visibility = System.Windows.Visibility.Visible;
            Desenho(modelvisual3d);
        }
        /// <summary>
        /// Executa a função solicitada ao se clicar na área viewport3d
        /// </summary>
        /// <param name="sender">Variável que envia a função.</param>
        /// <param name="e">Classe de ações passada pelo executor.</param>
        private void Viewport3d_MouseRightButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Same guard as for the left button.
            if (modelvisual3d == null)
                return;
            // The right button turns the model the other way in 5-degree steps and wraps below
            // -360.
            anguloIncremento -= 5.0;
            if (anguloIncremento < -360.0)
                anguloIncremento += 360.0;
            modelvisual3d.Transform = new RotateTransform3D(
                    new AxisAngleRotation3D(new Vector3D(0.1, 1.0, 0.1), anguloIncremento),
                    new Point3D(0.0, 0.0, 0.0));
            if (buttonResetaValores.Visibility == System.Windows.Visibility.Hidden)
                buttonResetaValores.Visibility = System.Windows.Visibility.Visible;
            Desenho(modelvisual3d);
        }
        /// <summary>
        /// Executa a função solicitada ao rodar o scroll do mouse sobre a
        /// área viewport3d
        /// </summary>
        /// <param name="sender">Variável que envia a função.</param>
        /// <param name="e">Classe de ações passada pelo executor.</param>
        private void Viewport3d_MouseWheel(object sender, System.Windows.Input.MouseWheelEventArgs e)
        {
            if (modelvisual3d == null)
                return;
            // Each wheel notch moves the camera position 0.12 along its local z. A positive delta
            // increases z, which moves the camera, looking toward -z, away from the scene.
            if (e.Delta > 0)
                camera.Position = new Point3D(camera.Position.X, camera.Position.Y, camera.Position.Z + 0.12);
            else
                camera.Position = new Point3D(camera.Position.X, camera.Position.Y, camera.Position.Z - 0.12);

            if (buttonResetaValores.Visibility == System.Windows.Visibility.Hidden)
                buttonResetaValores.Visibility = System.Windows.Visibility.Visible;
            Desenho(modelvisual3d);
        }
        /// <summary>
        /// Reseta os parâmetros iniciais.
        /// </summary>
        /// <param name="sender">Variável que envia a função.</param>
        /// <param name="e">Classe de ações passada pelo executor.</param>
        private void ButtonResetaOuFecha_Click(object sender, RoutedEventArgs e)
        {
            // The Tag tells the two buttons apart. Tag 0 resets the view and any other value
            // closes the window.
            Button controleButton = sender as Button;
            int tag = System.Convert.ToInt32(controleButton.Tag);

            if (tag == 0)
            {
                // Puts the angle back to its start value. The new model built below also has no
                // transform.
                anguloIncremento = 0.5;

                // Rebuilds the same camera as the constructor. Desenho must then assign it,
                // because the viewport still holds the old instance.
                camera = new PerspectiveCamera(
                        new Point3D(0.0, 0.0, 12.0),
                        new Vector3D(0.0, 0.0, -12.0),
                        new Vector3D(0.0, 1.0, 0.0), 45.0)
                {
                    Transform = new RotateTransform3D(new AxisAngleRotation3D(
                            new Vector3D(1.0, 0.0, 0.0), -15.0), new Point3D(0.0, 0.0, 0.0))
                };

                // Reuses the meshes as the last calculation left them. Only the rotation and
                // camera are reset, not the computed geometry.
                modelvisual3d = CriaVista();
                Desenho(this.modelvisual3d);
            }
            else
            {
                // Closes this window and then the application's first window.
                this.Close();
                Application.Current.Windows[0].Close();
            }
        }
        #endregion

        #region FUNÇÕES E PROCEDIMENTOS COMPLEMENTARES (NÃO command)
        /// <summary>
        /// Envia os textboxes aos valores iniciais
        /// </summary>
        private void ValoresIniciais()
        {
            // The defaults use commas as decimal separators and E notation, the same format in
            // which the results are written back.
            this.textBoxTEPontoLimite.Text = "1,00E-003";
            this.textBoxd.Text = "1,50";
            this.textBoxRhoChumbo.Text = "11,4";
            this.textBoxA.Text = "3,70E+011";
            this.textBoxEMedia.Text = "0,70";
            this.textBoxEMaxima.Text = "1,71";

            // Enables the Calculate button if the XAML left it disabled.
            if (!buttonCalcular.IsEnabled)
                buttonCalcular.IsEnabled = true;

            this.textBoxTEPontoLimite.Focus();
        }
        /// <summary>
        /// Função que retorna uma única vista para o viewport.
        /// </summary>
        /// <returns>Uma vista completa para viewport</returns>
        private ModelVisual3D CriaVista()
        {
            //Esfera Fonte
            GeometryModel3D esfera = new GeometryModel3D
            {
                Geometry = esferaFonte.Geometry,
                Material = new DiffuseMaterial(pincelFonte),
                BackMaterial = new DiffuseMaterial(pincelFonte)
            };

            //Esfera Limite
            GeometryModel3D superficieDistanciaFocoLimite = new GeometryModel3D
            {
                Geometry = esferaSuperficieLimite.Geometry,
                Material = new DiffuseMaterial(pincelSuperficieLimite),
                BackMaterial = new DiffuseMaterial(pincelFonte)
            };

            //Cilindro Suporte da Tampa do Recipiente
            GeometryModel3D cilindroSuporteDaTampaDoRecipiente = new GeometryModel3D
            {
                Geometry = cilindroSuporteDaTampaRecipiente.Geometry,
                Material = new DiffuseMaterial(pincelRecipiente),
            };

            //Cilindro Recipiente
            GeometryModel3D cilindroDoRecipiente = new GeometryModel3D
            {
                Geometry = cilindroRecipiente.Geometry,
                Material = new DiffuseMaterial(pincelRecipiente),
            };

            //Cilindro Conteúdo do Recipiente
            GeometryModel3D cilindroConteudoDoRecipiente = new GeometryModel3D
            {
                Geometry = cilindroConteudoRecipiente.Geometry,
                Material = new DiffuseMaterial(pincelConteudoRecipiente),
            };

            //Vista Piso
            GeometryModel3D visaoPiso = new GeometryModel3D
            {
                Geometry = piso.Geometry,
                Material = new DiffuseMaterial(pincelPiso),
            };

            // Children are rendered in the order they are added. The opaque source goes first and
            // the translucent shells and boundary sphere follow, which affects how they blend.
            Model3DGroup model = new Model3DGroup();
            model.Children.Add(esfera);
            model.Children.Add(cilindroConteudoDoRecipiente);
            model.Children.Add(cilindroDoRecipiente);
            model.Children.Add(cilindroSuporteDaTampaDoRecipiente);
            model.Children.Add(superficieDistanciaFocoLimite);
            model.Children.Add(visaoPiso);
            // The lights live inside the group, so the model's rotation transform turns them too.
            model.Children.Add(luzAmbiente);
            model.Children.Add(luzDirecional);

            //Forma visões
            ModelVisual3D visaoGeral = new ModelVisual3D { Content = model };

            // Wrapped in a ModelVisual3D so the mouse handlers can set its Transform and Desenho
            // can add it to the viewport.
            return visaoGeral;
        }
        /// <summary>
        /// Desenha as vistas no viewport em questão.
        /// </summary>
        /// <param name="vista">A vista que será "desenhada" no viewport</param>
        private void Desenho(ModelVisual3D vista)
        {
            // Clears the viewport so that only one model is ever shown before the current one is
            // added.
            this.viewport3d.Children.Clear();
            this.viewport3d.Children.Add(vista);
            // Assigned on every draw because the reset handler replaces the camera instance.
            this.viewport3d.Camera = camera;
        }
        #endregion
    }
}
