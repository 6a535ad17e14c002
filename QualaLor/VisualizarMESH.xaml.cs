/*
 * Shows a mesh loaded from a file in a 3D viewport, lit by one ambient, one directional, one point
 * and one spot light, and lets the user edit the background, material and light values in numeric
 * controls. The file constructor imports the mesh with default colours and fills the controls
 * through the Atualiza methods. It then draws the scene through GrupoDeLuzes and MostraFantoma,
 * and saves its starting values in static fields shared by every window of this class.
 * ButtonCalcular_Click reads the controls back and picks either the edited values or those static
 * starting values. It then closes the window and opens a new one through the second constructor
 * with the chosen settings and mesh.
 */
namespace QualaLor
{
    using HelixToolkit.Wpf;
    using System;
    using System.Drawing;
    using System.Windows;
    using System.Windows.Media;
    using System.Windows.Media.Media3D;

    public partial class VisualizarMESH : Window
    {
        #region ATRIBUTOS
        #region ATRIBUTOS_READONLY_ESTÁTICOS
        /// <summary>
        /// Static fields are shared by all windows of this class. Only the file constructor writes
        /// them, so they hold the starting settings of the most recently file-opened window.
        /// ButtonCalcular_Click uses them when the button Tag is not zero, and uses corMaterial0 to
        /// decide whether the mesh can be reused.
        /// </summary>
        private static string strNomeArquivoMESH0;
        private static System.Windows.Media.Color corMaterial0;
        private static SolidColorBrush pincelFundo0;
        private static DirectionalLight luzDirecional0;
        private static AmbientLight luzAmbiental0;
        private static PointLight luzPontual0;
        private static SpotLight luzLanterna0;
        /// <summary>
        /// Holds the mesh imported by the file constructor. Window_Closing sets it to null when any
        /// window closes, while each window keeps its own reference in model3dFantomaJanela.
        /// </summary>
        private static Model3D model3dFantoma0;
        #endregion
        #region ATRIBUTOS_READONLY
        /// <summary>
        /// False while a constructor runs and set to true at its end, so Grid_SizeChanged ignores
        /// size changes made during construction. Being readonly, it can be assigned only inside
        /// constructors.
        /// </summary>
        private readonly bool bDesenhar = false;
        /// <summary>
        /// Field of view in degrees, passed with ptr3dReferencia and ptr3dPosicaoCamera to build
        /// the perspective camera in MostraFantoma.
        /// </summary>
        private readonly double FOVGraus = 45.0;
        #endregion
        #region ATRIBUTOS DE INTERFACE DO USUÁRIO
        /// <summary>
        /// Default directional light. Its direction (2, -3, -1) is divided by Math.Sqrt(14) because
        /// 4 + 9 + 1 = 14, which gives a unit vector of about (0.53, -0.80, -0.27).
        /// </summary>
        DirectionalLight luzDirecional = new DirectionalLight(
            System.Windows.Media.Color.FromRgb(180, 180, 180),
            new Vector3D(2.0 / Math.Sqrt(14.0),
            -3.0 / Math.Sqrt(14.0),
            -1.0 / Math.Sqrt(14.0)));
        #endregion
        #region ATRIBUTOS_PRIVADOS
        /// <summary>
        /// Default settings used by the file constructor. The second constructor only shows its
        /// inputs in the controls and leaves these fields, except pincelFundo, at their defaults.
        /// ButtonCalcular_Click therefore rebuilds all of them from the controls before using them.
        /// </summary>
        private System.Windows.Media.Color corMaterial = System.Windows.Media.Color.FromRgb(255, 150, 50);
        private SolidColorBrush pincelFundo = new SolidColorBrush(System.Windows.Media.Colors.White);
        private AmbientLight luzAmbiental = new AmbientLight(System.Windows.Media.Color.FromRgb(150, 50, 50));
        private PointLight luzPontual = new PointLight(System.Windows.Media.Color.FromRgb(150, 150, 150), new Point3D(2.5, 2.5, 4.0));
        /// <summary>
        /// SpotLight takes the outer cone angle before the inner one, so the default cone is 45
        /// degrees outside and 30 inside. It points down the negative Z axis from (-2.5, -2.5,
        /// 4.0).
        /// </summary>
        private SpotLight luzLanterna = new SpotLight(System.Windows.Media.Color.FromRgb(150, 150, 150), new Point3D(-2.5, -2.5, 4.0), new Vector3D(0.0, 0.0, -1.0), 45.0, 30.0);
        /// <summary>
        /// Name of the mesh file and the mesh first imported from it. The file constructor sets
        /// both, and ButtonCalcular_Click copies them into the window it opens because the second
        /// constructor does not set them.
        /// </summary>
        private string strNomeArquivoMESHJanela;
        private Model3D model3dFantomaJanela;
        #endregion
        #region ATRIBUTOS_PRIVADOS_4D_ORIGINAIS
        /// <summary>
        /// Point the camera looks at and the camera position, passed to the camera factory on each
        /// MostraFantoma call. Nothing in this class changes them.
        /// </summary>
        private Point3D ptr3dReferencia = new Point3D(0.0, 0.0, 0.0);
        private Point3D ptr3dPosicaoCamera = new Point3D(2.5, 2.5, 10.0);
        #endregion
        #endregion

        #region METODOS
        #region CONSTRUTORES
        /// <summary>
        /// Opens a window for a mesh file with a white background, the default material and the
        /// default lights, and records those as the shared starting values.
        /// </summary>
        public VisualizarMESH(ImageSource icone,
            System.Windows.Size sz2dLarguraAlturaJanela,
            string strNomeArquivoMESH)
        {
            InitializeComponent();
            this.Icon = icone;
            // adiciona o menu de contexto da janela
            this.ContextMenu = CControlesWPF.AdicionaMenuDeContextoWPF_Pt(new bool[] { true, true, true, true, true },
                new fdToVoid_ObjRoutedEventArgs(MenuItemContextMenu_Click));
            // The size comes from the caller; OpenMESH passes the size of the window it is called
            // on.
            this.Width = sz2dLarguraAlturaJanela.Width;
            this.Height = sz2dLarguraAlturaJanela.Height;
            // atualiza o pincel do fundo da vista com cor branca
            AtualizaPincelDoFundoDaVista(System.Windows.Media.Colors.White);
            // atualiza a luz do material
            AtualizaLuzMaterialNaJanela(this.corMaterial);
            // atualiza as luzes com as luzes padrão
            AtualizaLuzDirecionalNaJanela(this.luzDirecional);
            AtualizaLuzAmbientalNaJanela(this.luzAmbiental);
            AtualizaLuzPontualNaJanela(this.luzPontual);
            AtualizaLuzLanternaNaJanela(this.luzLanterna);
            // controle de fantoma
            model3dFantoma0 = ConstruirModelo3D(corMaterialEntrada: this.corMaterial, strNomeArquivoMESH: strNomeArquivoMESH);
            // The imported mesh is stored in the static field first and then drawn with a group
            // built from the four default light objects. If the import fails, ConstruirModelo3D
            // returns an empty group and an empty scene is drawn.
            MostraFantoma(grupoLuzes: GrupoDeLuzes(this.luzDirecional, this.luzAmbiental, this.luzPontual, this.luzLanterna),
                pincelFundoVista: this.pincelFundo,
                geometria: model3dFantoma0
            );
            // atualiza variáveis estàticas
            pincelFundo0 = this.pincelFundo;
            // The brush and light statics refer to the same objects this window uses, while Color
            // is a struct and is copied. A later restore in ButtonCalcular_Click therefore reuses
            // these very brush and light instances.
            corMaterial0 = this.corMaterial;
            luzDirecional0 = this.luzDirecional;
            luzAmbiental0 = this.luzAmbiental;
            luzPontual0 = this.luzPontual;
            luzLanterna0 = this.luzLanterna;
            strNomeArquivoMESH0 = strNomeArquivoMESH;
            // Kept per window so a later ButtonCalcular_Click can either reuse the mesh or import
            // the file again.
            this.strNomeArquivoMESHJanela = strNomeArquivoMESH;
            this.model3dFantomaJanela = model3dFantoma0;
            this.bDesenhar = true;
        }

        /// <summary>
        /// Rebuilds the window from given settings and an already built mesh. It adds no context
        /// menu, imports no file and writes no static field, so strNomeArquivoMESHJanela and
        /// model3dFantomaJanela stay null until the caller sets them.
        /// </summary>
        public VisualizarMESH(ImageSource icone,
            System.Windows.Size sz2dLarguraAlturaJanela,
            System.Windows.Media.Color corMaterialEntrada,
            DirectionalLight luzDiracionalEntrada,
            AmbientLight luzAmbientalEntrada,
            PointLight luzPontualEntrada,
            SpotLight luzLanternaEntrada,
            SolidColorBrush pincelFundoVista,
            Model3D geometria)
        {
            InitializeComponent();
            this.Icon = icone;
            this.Width = sz2dLarguraAlturaJanela.Width;
            this.Height = sz2dLarguraAlturaJanela.Height;
            // remove-se o menu de contexto da janela
            // atualiza o pincel do fundo da vista
            AtualizaPincelDoFundoDaVista(pincelFundoVista.Color);
            // atualiza a luz do material
            AtualizaLuzMaterialNaJanela(corMaterialEntrada);
            // atualiza as luzes
            AtualizaLuzAmbientalNaJanela(luzAmbientalEntrada);
            // Each update method writes only its own controls, so the order of these calls does
            // not change the result.
            AtualizaLuzDirecionalNaJanela(luzDiracionalEntrada);
            AtualizaLuzPontualNaJanela(luzPontualEntrada);
            AtualizaLuzLanternaNaJanela(luzLanternaEntrada);
            // controle de fantoma
            MostraFantoma(grupoLuzes: GrupoDeLuzes(luzDiracionalEntrada, luzAmbientalEntrada, luzPontualEntrada, luzLanternaEntrada),
                pincelFundoVista: pincelFundoVista,
                geometria: geometria
            );
            // atualiza o bDesenhar
            if (!this.bDesenhar)
                this.bDesenhar = true;
        }
        #endregion
        #region EXECUTA EVENTOS
        #region EXECUTA EVENTOS DA JANELA WPF
        private void MenuItemContextMenu_Click(object sender, RoutedEventArgs e)
        {
            // Passes the viewport, this window and the clicked item to a shared handler.
            CControlesMistos.MenuMisto(this.viewPort3d, this, sender);
        }

        private void Grid_SizeChanged(object sender, System.Windows.SizeChangedEventArgs e)
        {
            // After construction, this copies the actual size into Width and Height.
            // ButtonCalcular_Click and OpenMESH read those two properties, so the windows they
            // open take the size the user left.
            if(this.bDesenhar)
            {
                this.Width = this.ActualWidth;
                this.Height = this.ActualHeight;
            }
        }

        /// <summary>
        /// Clears only the shared static mesh reference and leaves the window's own
        /// model3dFantomaJanela alone. That is why ButtonCalcular_Click can close this window and
        /// still hand its mesh to the next one.
        /// </summary>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // limpa os objetos da memória
            if (model3dFantoma0 != null)
                model3dFantoma0 = null;
        }
        #endregion

        private void ButtonCalcular_Click(object sender, RoutedEventArgs e)
        {
            // Only a Button sender is handled; any other sender does nothing. All fields below are
            // overwritten from the numeric controls before the choice between edited and starting
            // values is made.
            if (sender is System.Windows.Controls.Button button)
            {
                // atualiza o pincel de fundo da vista do objeto
                System.Windows.Media.Color corPincelFundo = System.Windows.Media.Color.FromRgb(
                    CConverteWPF.ToByte(this.decimalUpDownFR),
                    CConverteWPF.ToByte(this.decimalUpDownFG),
                    CConverteWPF.ToByte(this.decimalUpDownFB));
                this.pincelFundo = new SolidColorBrush(corPincelFundo);
                // atualiza cor do material
                this.corMaterial = System.Windows.Media.Color.FromRgb(
                    CConverteWPF.ToByte(this.decimalUpDownMR),
                    CConverteWPF.ToByte(this.decimalUpDownMG),
                    CConverteWPF.ToByte(this.decimalUpDownMB));
                // atualiza a luz direcional
                System.Windows.Media.Color corLuzDirecional = System.Windows.Media.Color.FromRgb(
                    CConverteWPF.ToByte(this.decimalUpDownDR),
                    CConverteWPF.ToByte(this.decimalUpDownDG),
                    CConverteWPF.ToByte(this.decimalUpDownDB));
                Vector3D v3dLuzDirecional = new Vector3D(
                    CConverteWPF.ToDouble(this.decimalUpDownDX),
                    CConverteWPF.ToDouble(this.decimalUpDownDY),
                    CConverteWPF.ToDouble(this.decimalUpDownDZ));
                this.luzDirecional = new DirectionalLight(corLuzDirecional, v3dLuzDirecional);
                // atualiz a luz ambiental
                System.Windows.Media.Color corLuzAmbiental = System.Windows.Media.Color.FromRgb(
                    CConverteWPF.ToByte(this.decimalUpDownAR),
                    CConverteWPF.ToByte(this.decimalUpDownAG),
                    CConverteWPF.ToByte(this.decimalUpDownAB));
                this.luzAmbiental = new AmbientLight(corLuzAmbiental);
                // atualiza a luz pontual
                System.Windows.Media.Color corLuzPontual = System.Windows.Media.Color.FromRgb(
                    CConverteWPF.ToByte(this.decimalUpDownPR),
                    CConverteWPF.ToByte(this.decimalUpDownPG),
                    CConverteWPF.ToByte(this.decimalUpDownPB));
                Point3D v3dPosicaoLuzPontual = new Point3D(
                    CConverteWPF.ToDouble(this.decimalUpDownPX),
                    CConverteWPF.ToDouble(this.decimalUpDownPY),
                    CConverteWPF.ToDouble(this.decimalUpDownPZ));
                this.luzPontual = new PointLight(corLuzPontual, v3dPosicaoLuzPontual);
                // atualiza a luz de lanterna
                System.Windows.Media.Color corLuzSpot = System.Windows.Media.Color.FromRgb(
                    CConverteWPF.ToByte(this.decimalUpDownSR),
                    CConverteWPF.ToByte(this.decimalUpDownSG),
                    CConverteWPF.ToByte(this.decimalUpDownSB));
                Point3D v3dPosicaoLuzSpot = new Point3D(
                    CConverteWPF.ToDouble(this.decimalUpDownSPX),
                    CConverteWPF.ToDouble(this.decimalUpDownSPY),
                    CConverteWPF.ToDouble(this.decimalUpDownSPZ));
                Vector3D v3dVetorLuzSpot = new Vector3D(
                    CConverteWPF.ToDouble(this.decimalUpDownSVX),
                    CConverteWPF.ToDouble(this.decimalUpDownSVY),
                    CConverteWPF.ToDouble(this.decimalUpDownSVZ));
                double ConeAngleInner = CConverteWPF.ToDouble(this.decimalUpDownSAI);
                double ConeAngleOutter = CConverteWPF.ToDouble(this.decimalUpDownSAE);
                // SpotLight takes the outer angle before the inner one, so SAE goes fourth and SAI
                // fifth. This matches how AtualizaLuzLanternaNaJanela fills those two controls.
                this.luzLanterna = new SpotLight(corLuzSpot, v3dPosicaoLuzSpot, v3dVetorLuzSpot, ConeAngleOutter, ConeAngleInner);

                // Convert.ToInt32 turns a null Tag into 0 and throws on text that is not a number.
                int iTag = System.Convert.ToInt32(button.Tag);

                // Tag 0 selects the values just read from the controls. Any other Tag selects the
                // static starting values, for example a white background and the material colour
                // (255, 150, 50) after a default file open.
                bool bRestabelecerPadraoBotao = (iTag == 0);

                ImageSource iconeEntrada = this.Icon;
                // Width and Height follow the actual size through Grid_SizeChanged, so the new
                // window keeps the current size.
                System.Windows.Size szTamanhoJanela = new System.Windows.Size(this.Width, this.Height);
                SolidColorBrush pincelFundoVista = bRestabelecerPadraoBotao ? this.pincelFundo : pincelFundo0;
                DirectionalLight luzDiracionalEntrada = bRestabelecerPadraoBotao ? this.luzDirecional : luzDirecional0;
                AmbientLight luzAmbientalEntrada = bRestabelecerPadraoBotao ? this.luzAmbiental : luzAmbiental0;
                System.Windows.Media.Color corMaterialEntrada = bRestabelecerPadraoBotao ? this.corMaterial : corMaterial0;
                PointLight luzPontualEntrada = bRestabelecerPadraoBotao ? this.luzPontual : luzPontual0;
                SpotLight luzLanternaEntrada = bRestabelecerPadraoBotao ? this.luzLanterna : luzLanterna0;
                // The mesh is reused only while the chosen material colour equals the starting
                // colour and this window's mesh is still held. Otherwise the file named in
                // strNomeArquivoMESHJanela is imported again with the new colour.
                Model3D geometria = (corMaterialEntrada.Equals(corMaterial0) && this.model3dFantomaJanela != null) ? this.model3dFantomaJanela : ConstruirModelo3D(corMaterialEntrada: corMaterialEntrada, strNomeArquivoMESH: this.strNomeArquivoMESHJanela);
                // The mesh has already been chosen above, so the Closing handler clearing
                // model3dFantoma0 here does not affect it.
                this.Close();
                VisualizarMESH vis3D = new VisualizarMESH(
                    iconeEntrada,
                    szTamanhoJanela,
                    corMaterialEntrada,
                    luzDiracionalEntrada,
                    luzAmbientalEntrada, luzPontualEntrada, luzLanternaEntrada, pincelFundoVista, geometria);
                // The second constructor leaves these fields null, so they are copied here. The
                // stored mesh is passed on rather than geometria, which keeps the mesh in the
                // starting colour available for later reuse.
                vis3D.strNomeArquivoMESHJanela = this.strNomeArquivoMESHJanela;
                vis3D.model3dFantomaJanela = this.model3dFantomaJanela;
                vis3D.Show();
            }
        }
        #endregion
        #region MÉTODOS AUXILIARES
        /// <summary>
        /// Acts only for EnumMinhasJanelasWPF.VisualizarMESH_MESH. It opens a file dialog and, on
        /// OK, shows a new window for the chosen file at this window's size while leaving this
        /// window open. Cancel does nothing.
        /// </summary>
        public void OpenMESH(ImageSource icone, EnumMinhasJanelasWPF enumMinhaJanelaWPF)
        {
            if (enumMinhaJanelaWPF == EnumMinhasJanelasWPF.VisualizarMESH_MESH)
            {
                System.Windows.Size szLarguraAlturaJanela = new System.Windows.Size(this.Width, this.Height);
                // abre a caixa de diálogo segundo o tipo de arquivo entrado
                System.Windows.Forms.OpenFileDialog ofdArquivo = (CForm.CriaOpenFileDialogMESH());
                if (ofdArquivo.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    VisualizarMESH vis3D = new VisualizarMESH(icone, szLarguraAlturaJanela, ofdArquivo.FileName);
                    vis3D.Show();
                }
                else return;
            }
        }

        /// <summary>
        /// Unlike the other update methods, this one also stores the new brush in pincelFundo. Each
        /// channel label is tinted with its own channel alone, so R = 200 gives the colour (200, 0,
        /// 0), and the group box border shows the full colour.
        /// </summary>
        private void AtualizaPincelDoFundoDaVista(System.Windows.Media.Color corPincelEntrada)
        {
            this.pincelFundo = new System.Windows.Media.SolidColorBrush(corPincelEntrada);
            this.decimalUpDownFR.Text = corPincelEntrada.R.ToString();
            this.decimalUpDownFG.Text = corPincelEntrada.G.ToString();
            this.decimalUpDownFB.Text = corPincelEntrada.B.ToString();
            this.textBlockFR.Foreground = new SolidColorBrush(System.Windows.Media.Color.FromRgb(corPincelEntrada.R, 0, 0));
            this.textBlockFG.Foreground = new SolidColorBrush(System.Windows.Media.Color.FromRgb(0, corPincelEntrada.G, 0));
            this.textBlockFB.Foreground = new SolidColorBrush(System.Windows.Media.Color.FromRgb(0, 0, corPincelEntrada.B));
            this.groupBoxCorFundo.BorderBrush = this.pincelFundo;
        }
        /// <summary>
        /// Only fills the controls; luzAmbiental itself is not changed.
        /// </summary>
        private void AtualizaLuzAmbientalNaJanela(AmbientLight luzAmbientalEntrada)
        {
            System.Windows.Media.Color corLuz = luzAmbientalEntrada.Color;
            this.decimalUpDownAR.Text = corLuz.R.ToString();
            this.decimalUpDownAG.Text = corLuz.G.ToString();
            this.decimalUpDownAB.Text = corLuz.B.ToString();
            this.textBlockAR.Foreground = new SolidColorBrush(System.Windows.Media.Color.FromRgb(corLuz.R, 0, 0));
            this.textBlockAG.Foreground = new SolidColorBrush(System.Windows.Media.Color.FromRgb(0, corLuz.G, 0));
            this.textBlockAB.Foreground = new SolidColorBrush(System.Windows.Media.Color.FromRgb(0, 0, corLuz.B));

            this.groupBoxLuzAmbiente.BorderBrush = new SolidColorBrush(corLuz);
        }
        private void AtualizaLuzMaterialNaJanela(System.Windows.Media.Color corMaterialEntrada)
        {
            this.decimalUpDownMR.Text = corMaterialEntrada.R.ToString();
            this.decimalUpDownMG.Text = corMaterialEntrada.G.ToString();
            this.decimalUpDownMB.Text = corMaterialEntrada.B.ToString();
            this.textBlockMR.Foreground = new SolidColorBrush(System.Windows.Media.Color.FromRgb(corMaterialEntrada.R, 0, 0));
            this.textBlockMG.Foreground = new SolidColorBrush(System.Windows.Media.Color.FromRgb(0, corMaterialEntrada.G, 0));
            this.textBlockMB.Foreground = new SolidColorBrush(System.Windows.Media.Color.FromRgb(0, 0, corMaterialEntrada.B));
            this.groupBoxCorMaterial.BorderBrush = new SolidColorBrush(corMaterialEntrada);
        }

        private void AtualizaLuzDirecionalNaJanela(DirectionalLight luzDirecionalEntrada)
        {
            System.Windows.Media.Color corLuz = luzDirecionalEntrada.Color;
            this.decimalUpDownDR.Text = corLuz.R.ToString();
            this.decimalUpDownDG.Text = corLuz.G.ToString();
            this.decimalUpDownDB.Text = corLuz.B.ToString();
            this.textBlockDR.Foreground = new SolidColorBrush(System.Windows.Media.Color.FromRgb(corLuz.R, 0, 0));
            this.textBlockDG.Foreground = new SolidColorBrush(System.Windows.Media.Color.FromRgb(0, corLuz.G, 0));
            this.textBlockDB.Foreground = new SolidColorBrush(System.Windows.Media.Color.FromRgb(0, 0, corLuz.B));

            // The direction is shown with the format CStringMistas.StrFn(2) returns, while
            // positions use StrFn(1). ButtonCalcular_Click rebuilds the light from these same
            // controls.
            Vector3D vetorLuz = luzDirecionalEntrada.Direction;
            this.decimalUpDownDX.Text = vetorLuz.X.ToString(CStringMistas.StrFn(2));
            this.decimalUpDownDY.Text = vetorLuz.Y.ToString(CStringMistas.StrFn(2));
            this.decimalUpDownDZ.Text = vetorLuz.Z.ToString(CStringMistas.StrFn(2));
            this.groupBoxLuzDirecional.BorderBrush = new SolidColorBrush(corLuz);
        }
        private void AtualizaLuzPontualNaJanela(PointLight luzPontualEntrada)
        {
            System.Windows.Media.Color corLuz = luzPontualEntrada.Color;
            this.decimalUpDownPR.Text = corLuz.R.ToString();
            this.decimalUpDownPG.Text = corLuz.G.ToString();
            this.decimalUpDownPB.Text = corLuz.B.ToString();
            this.textBlockPR.Foreground = new SolidColorBrush(System.Windows.Media.Color.FromRgb(corLuz.R, 0, 0));
            this.textBlockPG.Foreground = new SolidColorBrush(System.Windows.Media.Color.FromRgb(0, corLuz.G, 0));
            this.textBlockPB.Foreground = new SolidColorBrush(System.Windows.Media.Color.FromRgb(0, 0, corLuz.B));

            Point3D vetorLuz = luzPontualEntrada.Position;
            this.decimalUpDownPX.Text = vetorLuz.X.ToString(CStringMistas.StrFn(1));
            this.decimalUpDownPY.Text = vetorLuz.Y.ToString(CStringMistas.StrFn(1));
            this.decimalUpDownPZ.Text = vetorLuz.Z.ToString(CStringMistas.StrFn(1));
            this.groupBoxLuzPontual.BorderBrush = new SolidColorBrush(corLuz);
        }
        private void AtualizaLuzLanternaNaJanela(SpotLight luzLanternaEntrada)
        {
            System.Windows.Media.Color corLuz = luzLanternaEntrada.Color;
            this.decimalUpDownSR.Text = corLuz.R.ToString();
            this.decimalUpDownSG.Text = corLuz.G.ToString();
            this.decimalUpDownSB.Text = corLuz.B.ToString();
            this.textBlockSR.Foreground = new SolidColorBrush(System.Windows.Media.Color.FromRgb(corLuz.R, 0, 0));
            this.textBlockSG.Foreground = new SolidColorBrush(System.Windows.Media.Color.FromRgb(0, corLuz.G, 0));
            this.textBlockSB.Foreground = new SolidColorBrush(System.Windows.Media.Color.FromRgb(0, 0, corLuz.B));

            Point3D vetorLuz = luzLanternaEntrada.Position;
            this.decimalUpDownSPX.Text = vetorLuz.X.ToString(CStringMistas.StrFn(1));
            this.decimalUpDownSPY.Text = vetorLuz.Y.ToString(CStringMistas.StrFn(1));
            this.decimalUpDownSPZ.Text = vetorLuz.Z.ToString(CStringMistas.StrFn(1));

            Vector3D vetorLumiereDirecao = luzLanternaEntrada.Direction;
            this.decimalUpDownSVX.Text = vetorLumiereDirecao.X.ToString(CStringMistas.StrFn(2));
            this.decimalUpDownSVY.Text = vetorLumiereDirecao.Y.ToString(CStringMistas.StrFn(2));
            this.decimalUpDownSVZ.Text = vetorLumiereDirecao.Z.ToString(CStringMistas.StrFn(2));

            // InnerConeAngle goes to SAI and OuterConeAngle goes to SAE, the same roles in which
            // ButtonCalcular_Click reads them back.
            double dbLuzConeAngleInner = luzLanternaEntrada.InnerConeAngle;
            this.decimalUpDownSAI.Text = dbLuzConeAngleInner.ToString(CStringMistas.StrFn(1));
            double dbLuzConeAngleOuter = luzLanternaEntrada.OuterConeAngle;
            this.decimalUpDownSAE.Text = dbLuzConeAngleOuter.ToString(CStringMistas.StrFn(1));

            this.groupBoxLuzLanterna.BorderBrush = new SolidColorBrush(corLuz);
        }

        /// <summary>
        /// Each call adds one more ModelVisual3D to the viewport, and each constructor calls it
        /// once. The mesh and its lights sit in one group, and the camera is rebuilt from the fixed
        /// reference point, camera position and FOVGraus.
        /// </summary>
        public void MostraFantoma(Model3DGroup grupoLuzes, SolidColorBrush pincelFundoVista, Model3D geometria)
        {
            Model3DGroup model3DgroupMaillage = new Model3DGroup();
            model3DgroupMaillage.Children.Add(geometria);
            model3DgroupMaillage.Children.Add(grupoLuzes);

            ModelVisual3D modelaVisual3D = new ModelVisual3D()
            {
                Content = model3DgroupMaillage
            };
            this.viewPort3d.Background = pincelFundoVista;
            // HelixToolkit zooms to fit the scene once the viewport has loaded, which happens
            // after the camera below is set.
            this.viewPort3d.ZoomExtentsWhenLoaded = true;
            this.viewPort3d.Camera = (CViewport3D.CriaCameraPerspectiva(ptr3dReferencia, ptr3dPosicaoCamera, FOVGraus));
            this.viewPort3d.Children.Add(modelaVisual3D);
        }

        /// <summary>
        /// Returns a new group holding the four given light objects themselves, in the order
        /// ambient, directional, point, spot.
        /// </summary>
        public Model3DGroup GrupoDeLuzes(
            DirectionalLight luzDirecionalEntrada,
            AmbientLight luzAmbientalEntrada,
            PointLight luzPontualEntrada,
            SpotLight luzLanternaEntrada)
        {
            Model3DGroup luzes = new Model3DGroup();
            luzes.Children.Add(luzAmbientalEntrada);     // luz ambiente
            luzes.Children.Add(luzDirecionalEntrada);    // luz direcional
            luzes.Children.Add(luzPontualEntrada);       // luz pontual
            luzes.Children.Add(luzLanternaEntrada);      // luz lanterna
            return luzes;
        }

        /// <summary>
        /// On any exception this shows the stack trace and returns an empty group. It also sets a left-click
        /// rotate gesture on the viewport of the window it is called on.
        /// </summary>
        public Model3D ConstruirModelo3D(System.Windows.Media.Color corMaterialEntrada, string strNomeArquivoMESH)
        {
            Model3D geometriaMESH = null;
            try
            {
                this.viewPort3d.RotateGesture = new System.Windows.Input.MouseGesture(System.Windows.Input.MouseAction.LeftClick);

                // The importer receives the material colour up front, so a new colour needs a new
                // import. This is why ButtonCalcular_Click imports the file again when the colour
                // changes.
                ImportadorDeFantomaMESH importadorDeFantomaMESH = new ImportadorDeFantomaMESH(corMaterialEntrada);
                geometriaMESH = importadorDeFantomaMESH.Load(strNomeArquivoMESH, null, false);
            }
            catch (Exception e)
            {
                MessageBox.Show("Erro de Exceção: " + e.StackTrace);
                geometriaMESH = new Model3DGroup();
            }

            return geometriaMESH;
        }
        #endregion
        #endregion
    }
}
