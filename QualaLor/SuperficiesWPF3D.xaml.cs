/*
 * Shows a frequency-domain filter as a 3D surface in a WPF window and lets the user edit the
 * filter's parameters and redraw it. A constructor reads the parameters from the visible
 * DecimalUpDown controls in gridSecundaria, or takes them as an array, and stores them in a static
 * array. Inicializa then shows only the controls that filter uses and writes the values back into
 * them. DesenhaSuperficie hands the array to CSuperficie3DJWV together with a point callback,
 * which scales each filter value by fatorY to give the surface height. The Atualizar button
 * rebuilds the view by closing the window and opening a new one with the edited values.
 */
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Media;
using _3DTools;
using System.Windows;
using System.Windows.Media.Media3D;
using Microsoft.Win32;

namespace QualaLor
{
    /// <summary>
    /// Lógica interna para SuperficiesWPF3D.xaml
    /// </summary>
    public partial class SuperficiesWPF3D : Window
    {
        /// <summary>
        /// False while a constructor runs and set true as its last step, so Grid_SizeChanged does
        /// nothing while the window is still being built.
        /// </summary>
        private readonly bool bDesenhar = false;
        /// <summary>
        /// White light with direction (-1,-1,-1), so it shines from the +X,+Y,+Z side toward the
        /// origin. This field and the ambient light are shared by every viewport the second
        /// CriaViewPort3D overload builds.
        /// </summary>
        private readonly DirectionalLight luzDirecional = new DirectionalLight(Colors.White, new Vector3D(-1, -1, -1));
        private readonly AmbientLight luzAmbiental = new AmbientLight(Colors.White);
        /// <summary>
        /// Static, so every open window of this class shares it. Index 0 is always the radius
        /// percentage. The later indices depend on the filter, and Inicializa is where that layout
        /// is read back. Example: PassaBandaButterworth uses [1] ordem, [2] angular coefficient,
        /// [3] linear coefficient and [4] bandwidth.
        /// </summary>
        private static float[] vtrPercRaioOrdemCoefsAngularLinearLargura;

        /// <summary>
        /// Kept so ButtonAtualizar_Click can open the replacement window with the same filter type.
        /// </summary>
        private readonly EnumFiltrosDominioFrequencias enumTipoFiltroGlobal;

        /// <summary>
        /// Vertical scale for every point callback. DesenhaSuperficie sets it to the surface's Ymax
        /// before any point is built.
        /// </summary>
        private double fatorY;

        /// <summary>
        /// Opens with parameters read from the controls' current values. AtualizadaDados runs here
        /// and runs again inside AtualizaDesenho, and the second read is the one used for drawing.
        /// </summary>
        public SuperficiesWPF3D(EnumFiltrosDominioFrequencias enumTipoFiltro)
        {
            InitializeComponent();

            string strTitulo = CStringWF.ToString_EnumFiltrosDominioFrequencias(enumTipoFiltro);

            this.enumTipoFiltroGlobal = enumTipoFiltro;

            vtrPercRaioOrdemCoefsAngularLinearLargura = AtualizadaDados();

            // The five flags and the click handler go to a shared helper that builds the context
            // menu.
            this.ContextMenu = CControlesWPF.AdicionaMenuDeContextoWPF_Pt(new bool[] { true, true, true, true, false },
                                                                          MenuItemContextMenu_Click);

            // Appends the filter's display name to whatever title the window already has.
            this.Title += strTitulo;
            this.AtualizaDesenho(enumTipoFiltro, viewport3d);
            // Must stay the last statement so sizing events raised during construction are
            // ignored.
            this.bDesenhar = true;
        }

        /// <summary>
        /// Used by ButtonAtualizar_Click to reopen the window with edited values. The array goes
        /// straight to drawing instead of being read from the controls. Its layout must match what
        /// Inicializa expects for enumTipoFiltro.
        /// </summary>
        public SuperficiesWPF3D(EnumFiltrosDominioFrequencias enumTipoFiltro, float[] vtrPercRaioOrdemCoefsAngularLinearLargura)
        {
            InitializeComponent();

            string strTitulo = CStringWF.ToString_EnumFiltrosDominioFrequencias(enumTipoFiltro);

            this.enumTipoFiltroGlobal = enumTipoFiltro;

            this.ContextMenu = CControlesWPF.AdicionaMenuDeContextoWPF_Pt(new bool[] { true, true, true, true, false },
                                                                          MenuItemContextMenu_Click);

            this.Title += strTitulo;
            this.AtualizaDesenho(enumTipoFiltro, viewport3d, vtrPercRaioOrdemCoefsAngularLinearLargura);
            this.bDesenhar = true;
        }

        /// <summary>
        /// Forwards only clicks that come from a MenuItem to the shared menu handler, passing
        /// borderPrincipal and this window as targets.
        /// </summary>
        private void MenuItemContextMenu_Click(object sender, RoutedEventArgs e)
        {
            if (sender is MenuItem)
                CControlesMistos.MenuMisto(borderPrincipal, this, sender);
        }

        /// <summary>
        /// Reads the edited values into the static array, closes this window and shows a new one
        /// built from those values. This is how a redraw happens; the current window is not redrawn
        /// in place.
        /// </summary>
        private void ButtonAtualizar_Click(object sender, RoutedEventArgs e)
        {
            vtrPercRaioOrdemCoefsAngularLinearLargura = AtualizadaDados();
            Close();
            SuperficiesWPF3D superficiesWPF3D = new SuperficiesWPF3D(enumTipoFiltroGlobal, vtrPercRaioOrdemCoefsAngularLinearLargura);
            superficiesWPF3D.Show();
        }

        /// <summary>
        /// Once construction is done, each size change pins Width and Height to the current
        /// rendered size.
        /// </summary>
        private void Grid_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (bDesenhar)
            {
                Width = ActualWidth;
                Height = ActualHeight;
            }
        }

        /// <summary>
        /// Builds a viewport with the given camera, adds the first three entries of vtEixosXYZ as
        /// axis lines, then adds one ModelVisual3D holding both lights. The array must have at
        /// least three elements. The result has four children.
        /// </summary>
        public Viewport3D CriaViewPort3D(Camera camera, ScreenSpaceLines3D[] vtEixosXYZ, AmbientLight luzAmbiente, DirectionalLight luzDirecional)
        {
            Viewport3D viewport = new Viewport3D
            {
                Camera = camera
            };
            viewport.Children.Add(vtEixosXYZ[0]);
            viewport.Children.Add(vtEixosXYZ[1]);
            viewport.Children.Add(vtEixosXYZ[2]);

            Model3DGroup group = new Model3DGroup();

            group.Children.Add(luzAmbiente);
            group.Children.Add(luzDirecional);

            ModelVisual3D modelVisual3d = new ModelVisual3D
            {
                Content = group
            };
            viewport.Children.Add(modelVisual3d);

            return viewport;
        }

        /// <summary>
        /// Builds a viewport with three gray axis lines from the origin, each of length 2 and
        /// thickness 3, along X, Y and Z, followed by one ModelVisual3D holding the window's two
        /// shared lights. That makes four fixed children, the same count DesenhaSuperficie keeps.
        /// </summary>
        public Viewport3D CriaViewPort3D(Camera camera)
        {
            Viewport3D viewport = new Viewport3D
            {
                Camera = camera,
                Height = viewport3d.ActualHeight,
                Width = ActualWidth,
            };

            viewport.Children.Add(new ScreenSpaceLines3D()
            {
                Points =
                {
                 new Point3D(0.0, 0.0, 0.0),new Point3D(2.0, 0.0, 0.0)
                },
                Color = Colors.Gray,
                Thickness = 3.0,
            });

            viewport.Children.Add(new ScreenSpaceLines3D()
            {
                Points =
                {
                 new Point3D(0.0, 0.0, 0.0),
                 new Point3D(0.0, 2.0, 0.0)
                },
                Color = Colors.Gray,
                Thickness = 3.0,
            });

            viewport.Children.Add(new ScreenSpaceLines3D()
            {
                Points =
                {
                 new Point3D(0.0, 0.0, 0.0),
                 new Point3D(0.0, 0.0, 2.0)
                },
                Color = Colors.Gray,
                Thickness = 3.0,
            });

            // The lights sit in a Model3DGroup inside a ModelVisual3D, because Viewport3D children
            // must be visuals and not bare models.
            Model3DGroup group = new Model3DGroup();

            group.Children.Add(luzAmbiental);
            group.Children.Add(luzDirecional);

            ModelVisual3D modelVisual3d = new ModelVisual3D
            {
                Content = group
            };
            viewport.Children.Add(modelVisual3d);
            return viewport;
        }

        /// <summary>
        /// Walks gridSecundaria's children in order and collects the value of each DecimalUpDown
        /// that is Visible at that moment. Array positions therefore follow the controls' order in
        /// the grid, and hidden controls are skipped and do not leave gaps. If no DecimalUpDown is
        /// visible, the array is empty, and Inicializa's read of index 0 would throw.
        /// </summary>
        private float[] AtualizadaDados()
        {
            List<float> vtrFloats = new List<float>();

            for (int i = 0; i < gridSecundaria.Children.Count; i++)
            {
                // Children of any other type, such as the TextBlock labels, are passed over.
                if (gridSecundaria.Children[i] as Xceed.Wpf.Toolkit.DecimalUpDown != null)
                {
                    Xceed.Wpf.Toolkit.DecimalUpDown decimalUpDownDados = (gridSecundaria.Children[i] as
                        Xceed.Wpf.Toolkit.DecimalUpDown);
                    if (decimalUpDownDados.Visibility == Visibility.Visible)
                        vtrFloats.Add(CConverteWPF.ToSingle(decimalUpDownDados));
                }
            }
            // Returns an empty array when nothing matched.
            return CConverteWF.ToArray1DSingle(vtrFloats);
        }

        /// <summary>
        /// The Laplacian path hides the parameter group and draws a fixed surface without touching
        /// the parameter array. Every other filter reads the controls, sets their visibility and
        /// values in Inicializa, and then draws.
        /// </summary>
        private void AtualizaDesenho(EnumFiltrosDominioFrequencias enumTipoFiltro, Viewport3D viewportAtual)
        {
            if (enumTipoFiltro == EnumFiltrosDominioFrequencias.Laplaciano)
            {
                groupBoxPrincipal.Visibility = Visibility.Hidden;
                DesenhaSuperficie(viewportAtual);
            }
            else
            {
                groupBoxPrincipal.Visibility = Visibility.Visible;
                // This read happens before Inicializa changes visibility for this filter, so it
                // reflects whatever controls were visible beforehand.
                vtrPercRaioOrdemCoefsAngularLinearLargura = AtualizadaDados();
                Inicializa(enumTipoFiltro);
                DesenhaSuperficie(enumTipoFiltro, viewportAtual);
            }
        }

        /// <summary>
        /// Same as the overload above, except that the supplied array replaces the read from the
        /// controls. The Laplacian path ignores the array.
        /// </summary>
        private void AtualizaDesenho(EnumFiltrosDominioFrequencias enumTipoFiltro, Viewport3D viewportAtual,
            float[] vtrPercRaioOrdemCoefsAngularLinearLargura)
        {
            if (enumTipoFiltro == EnumFiltrosDominioFrequencias.Laplaciano)
            {
                groupBoxPrincipal.Visibility = Visibility.Hidden;
                DesenhaSuperficie(viewportAtual);
            }
            else
            {
                groupBoxPrincipal.Visibility = Visibility.Visible;
                // The parameter has the same name as the static field, so the class name is needed
                // to reach the field.
                SuperficiesWPF3D.vtrPercRaioOrdemCoefsAngularLinearLargura = vtrPercRaioOrdemCoefsAngularLinearLargura;
                Inicializa(enumTipoFiltro);
                DesenhaSuperficie(enumTipoFiltro, viewportAtual);
            }
        }

        /// <summary>
        /// Shows the order control for Butterworth filters and for Homomorfico. It shows the
        /// bandwidth control for band-pass and band-reject filters. It shows both coefficient
        /// controls for high-pass, band-pass and Homomorfico. Every other control is Hidden, which
        /// keeps it out of AtualizadaDados.
        /// </summary>
        private void VisualizaTextBlockDecimalUpDown(EnumFiltrosDominioFrequencias enumTipoFiltro)
        {
            if (EFiltroButterworth(enumTipoFiltro) || enumTipoFiltro == EnumFiltrosDominioFrequencias.Homomorfico)
            {
                textBlockOrdem.Visibility = Visibility.Visible;
                decimalUpDownOrdem.Visibility = Visibility.Visible;
                // Homomorfico reuses the order control for its γL parameter, so only the label
                // changes.
                if (enumTipoFiltro == EnumFiltrosDominioFrequencias.Homomorfico)
                    textBlockOrdem.Text = "γL";
            }
            else
            {
                textBlockOrdem.Visibility = Visibility.Hidden;
                decimalUpDownOrdem.Visibility = Visibility.Hidden;
            }

            if (EFiltroLargo(enumTipoFiltro))
            {
                textBlockLarguraBanda.Visibility = Visibility.Visible;
                decimalUpDownLarguraBanda.Visibility = Visibility.Visible;
            }
            else
            {
                textBlockLarguraBanda.Visibility = Visibility.Hidden;
                decimalUpDownLarguraBanda.Visibility = Visibility.Hidden;
            }

            if (EFiltroExpandidoLinearmente(enumTipoFiltro) || enumTipoFiltro == EnumFiltrosDominioFrequencias.Homomorfico)
            {
                textBlockCoefAngular.Visibility = Visibility.Visible;
                textBlockCoefLinear.Visibility = Visibility.Visible;
                decimalUpDownCAngular.Visibility = Visibility.Visible;
                decimalUpDownCLinear.Visibility = Visibility.Visible;

                // Homomorfico reuses the two coefficient controls for γR and c. Labels are only
                // ever set for this filter and never reset, which matters only if the same window
                // switches filters.
                if (enumTipoFiltro == EnumFiltrosDominioFrequencias.Homomorfico)
                {
                    textBlockCoefAngular.Text = "γR";
                    textBlockCoefLinear.Text = "c";
                }
            }
            else
            {
                textBlockCoefAngular.Visibility = Visibility.Hidden;
                textBlockCoefLinear.Visibility = Visibility.Hidden;
                decimalUpDownCAngular.Visibility = Visibility.Hidden;
                decimalUpDownCLinear.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// Each EFiltro* helper compares the filter against a fixed list of enum values and returns
        /// true only for those. This one covers the three low-pass variants.
        /// </summary>
        private bool EFiltroPassaBaixa(EnumFiltrosDominioFrequencias enumTipoFiltro)
        {
            if (enumTipoFiltro == EnumFiltrosDominioFrequencias.PassaBaixaIdeal ||
               enumTipoFiltro == EnumFiltrosDominioFrequencias.PassaBaixaButterworth ||
               enumTipoFiltro == EnumFiltrosDominioFrequencias.PassaBaixaGaussiano)
                return true;

            return false;
        }

        /// <summary>
        /// True for the three high-pass variants.
        /// </summary>
        private bool EFiltroPassaAlta(EnumFiltrosDominioFrequencias enumTipoFiltro)
        {
            if (enumTipoFiltro == EnumFiltrosDominioFrequencias.PassaAltaIdeal ||
               enumTipoFiltro == EnumFiltrosDominioFrequencias.PassaAltaButterworth ||
               enumTipoFiltro == EnumFiltrosDominioFrequencias.PassaAltaGaussiano)
                return true;

            return false;
        }

        /// <summary>
        /// True for the three band-pass variants.
        /// </summary>
        private bool EFiltroPassaBanda(EnumFiltrosDominioFrequencias enumTipoFiltro)
        {
            if (enumTipoFiltro == EnumFiltrosDominioFrequencias.PassaBandaIdeal ||
               enumTipoFiltro == EnumFiltrosDominioFrequencias.PassaBandaButterworth ||
               enumTipoFiltro == EnumFiltrosDominioFrequencias.PassaBandaGaussiano)
                return true;

            return false;
        }

        /// <summary>
        /// True for the three band-reject variants.
        /// </summary>
        private bool EFiltroRejeitaBanda(EnumFiltrosDominioFrequencias enumTipoFiltro)
        {
            if (enumTipoFiltro == EnumFiltrosDominioFrequencias.RejeitaBandaIdeal ||
               enumTipoFiltro == EnumFiltrosDominioFrequencias.RejeitaBandaButterworth ||
               enumTipoFiltro == EnumFiltrosDominioFrequencias.RejeitaBandaGaussiano)
                return true;

            return false;
        }

        /// <summary>
        /// True for the Butterworth variant of low-pass, high-pass, band-pass and band-reject.
        /// </summary>
        private bool EFiltroButterworth(EnumFiltrosDominioFrequencias enumTipoFiltro)
        {
            if (enumTipoFiltro == EnumFiltrosDominioFrequencias.PassaBaixaButterworth ||
               enumTipoFiltro == EnumFiltrosDominioFrequencias.PassaAltaButterworth ||
               enumTipoFiltro == EnumFiltrosDominioFrequencias.PassaBandaButterworth ||
               enumTipoFiltro == EnumFiltrosDominioFrequencias.RejeitaBandaButterworth)
                return true;

            return false;
        }

        /// <summary>
        /// True for the six band filters, both pass and reject, in all three variants. These are
        /// the filters that need a bandwidth.
        /// </summary>
        private bool EFiltroLargo(EnumFiltrosDominioFrequencias enumTipoFiltro)
        {
            if (enumTipoFiltro == EnumFiltrosDominioFrequencias.PassaBandaIdeal ||
               enumTipoFiltro == EnumFiltrosDominioFrequencias.RejeitaBandaIdeal ||
               enumTipoFiltro == EnumFiltrosDominioFrequencias.PassaBandaButterworth ||
               enumTipoFiltro == EnumFiltrosDominioFrequencias.RejeitaBandaButterworth ||
               enumTipoFiltro == EnumFiltrosDominioFrequencias.PassaBandaGaussiano ||
               enumTipoFiltro == EnumFiltrosDominioFrequencias.RejeitaBandaGaussiano)
                return true;

            return false;
        }

        /// <summary>
        /// True for the high-pass and band-pass variants. These are the filters that show the
        /// angular and linear coefficient controls.
        /// </summary>
        private bool EFiltroExpandidoLinearmente(EnumFiltrosDominioFrequencias enumTipoFiltro)
        {
            if (enumTipoFiltro == EnumFiltrosDominioFrequencias.PassaAltaIdeal ||
               enumTipoFiltro == EnumFiltrosDominioFrequencias.PassaAltaButterworth ||
               enumTipoFiltro == EnumFiltrosDominioFrequencias.PassaAltaGaussiano ||
               enumTipoFiltro == EnumFiltrosDominioFrequencias.PassaBandaIdeal ||
               enumTipoFiltro == EnumFiltrosDominioFrequencias.PassaBandaButterworth ||
               enumTipoFiltro == EnumFiltrosDominioFrequencias.PassaBandaGaussiano)
                return true;

            return false;
        }

        /// <summary>
        /// Sets control visibility first, then writes the static array back into the controls for
        /// this filter. The index each control reads depends on the filter, matching the order in
        /// which AtualizadaDados collected the visible controls. Example: for RejeitaBandaIdeal
        /// only [0] radius and [1] bandwidth exist, so the array must hold at least two values.
        /// </summary>
        private void Inicializa(EnumFiltrosDominioFrequencias enumTipoFiltro)
        {
            VisualizaTextBlockDecimalUpDown(enumTipoFiltro);

            // Every filter except the Laplacian uses index 0 as the radius percentage.
            decimalUpDownPercRaio.Text = CStringMistas.ToString((double)vtrPercRaioOrdemCoefsAngularLinearLargura[0]);

            if (EFiltroPassaBaixa(enumTipoFiltro))
            {
                if (enumTipoFiltro == EnumFiltrosDominioFrequencias.PassaBaixaButterworth)
                {
                    gridSecundaria.ShowGridLines = true;
                    decimalUpDownOrdem.Text = CStringMistas.ToString((double)vtrPercRaioOrdemCoefsAngularLinearLargura[1]);
                }
                else
                    gridSecundaria.ShowGridLines = false;
            }
            else if (EFiltroPassaAlta(enumTipoFiltro))
            {
                // Butterworth adds the order at [1], which moves both coefficients up one slot to
                // [2] and [3]. The other high-pass variants keep the coefficients at [1] and [2].
                if (enumTipoFiltro == EnumFiltrosDominioFrequencias.PassaAltaButterworth)
                {
                    decimalUpDownOrdem.Text = CStringMistas.ToString((double)vtrPercRaioOrdemCoefsAngularLinearLargura[1]);
                    // The coefficients go through the extra StrFn(2) format argument, while the
                    // radius, order and bandwidth use the default conversion.
                    decimalUpDownCAngular.Text = CStringMistas.ToString((double)vtrPercRaioOrdemCoefsAngularLinearLargura[2], CStringMistas.StrFn(2));
                    decimalUpDownCLinear.Text = CStringMistas.ToString((double)vtrPercRaioOrdemCoefsAngularLinearLargura[3], CStringMistas.StrFn(2));
                }
                else
                {
                    decimalUpDownCAngular.Text = CStringMistas.ToString((double)vtrPercRaioOrdemCoefsAngularLinearLargura[1], CStringMistas.StrFn(2));
                    decimalUpDownCLinear.Text = CStringMistas.ToString((double)vtrPercRaioOrdemCoefsAngularLinearLargura[2], CStringMistas.StrFn(2));
                }
            }
            else if (EFiltroPassaBanda(enumTipoFiltro))
            {
                // Band-pass has the same layout as high-pass plus a bandwidth at the end: index
                // [4] with Butterworth and [3] without.
                if (enumTipoFiltro == EnumFiltrosDominioFrequencias.PassaBandaButterworth)
                {
                    decimalUpDownOrdem.Text = CStringMistas.ToString((double)vtrPercRaioOrdemCoefsAngularLinearLargura[1]);
                    decimalUpDownCAngular.Text = CStringMistas.ToString((double)vtrPercRaioOrdemCoefsAngularLinearLargura[2], CStringMistas.StrFn(2));
                    decimalUpDownCLinear.Text = CStringMistas.ToString((double)vtrPercRaioOrdemCoefsAngularLinearLargura[3], CStringMistas.StrFn(2));
                    decimalUpDownLarguraBanda.Text = CStringMistas.ToString((double)vtrPercRaioOrdemCoefsAngularLinearLargura[4]);
                }
                else
                {
                    decimalUpDownCAngular.Text = CStringMistas.ToString((double)vtrPercRaioOrdemCoefsAngularLinearLargura[1], CStringMistas.StrFn(2));
                    decimalUpDownCLinear.Text = CStringMistas.ToString((double)vtrPercRaioOrdemCoefsAngularLinearLargura[2], CStringMistas.StrFn(2));
                    decimalUpDownLarguraBanda.Text = CStringMistas.ToString((double)vtrPercRaioOrdemCoefsAngularLinearLargura[3]);
                }
            }
            else if (EFiltroRejeitaBanda(enumTipoFiltro))
            {
                // Band-reject has no coefficients: bandwidth at [2] after the order for
                // Butterworth, or at [1] otherwise.
                if (enumTipoFiltro == EnumFiltrosDominioFrequencias.RejeitaBandaButterworth)
                {
                    decimalUpDownOrdem.Text = CStringMistas.ToString((double)vtrPercRaioOrdemCoefsAngularLinearLargura[1]);
                    decimalUpDownLarguraBanda.Text = CStringMistas.ToString((double)vtrPercRaioOrdemCoefsAngularLinearLargura[2]);
                }
                else
                    decimalUpDownLarguraBanda.Text = CStringMistas.ToString((double)vtrPercRaioOrdemCoefsAngularLinearLargura[1]);
            }
            else if (enumTipoFiltro == EnumFiltrosDominioFrequencias.Homomorfico)
            {
                // Homomorfico: [1] γL in the order control, [2] γR and [3] c in the coefficient
                // controls, all formatted with StrFn(2).
                decimalUpDownOrdem.Text = CStringMistas.ToString((double)vtrPercRaioOrdemCoefsAngularLinearLargura[1], CStringMistas.StrFn(2));
                decimalUpDownCAngular.Text = CStringMistas.ToString((double)vtrPercRaioOrdemCoefsAngularLinearLargura[2], CStringMistas.StrFn(2));
                decimalUpDownCLinear.Text = CStringMistas.ToString((double)vtrPercRaioOrdemCoefsAngularLinearLargura[3], CStringMistas.StrFn(2));
            }
        }

        /// <summary>
        /// Removes any lines drawn earlier, then creates a surface builder on X and Z from -3 to 3
        /// and Y from -8 to 8. The filter type picks the builder method, the distance function and
        /// the point callback.
        /// </summary>
        private void DesenhaSuperficie(EnumFiltrosDominioFrequencias enumFiltroAtual, Viewport3D viewport3d)
        {
            // Four children are treated as fixed, matching the three axes and the light visual
            // that CriaViewPort3D adds. Every child past them is cast to ScreenSpaceLines3D, so
            // any other kind of child there would fail on Points.Clear.
            int numeroJanelasFixas = 4;
            while (viewport3d.Children.Count > numeroJanelasFixas)
            {
                ScreenSpaceLines3D screenSpaceLines3D = viewport3d.Children[numeroJanelasFixas] as
                    ScreenSpaceLines3D;
                screenSpaceLines3D.Points.Clear();
                // The check reads the parameter, but the removal goes through the window's
                // viewport3d field. The collection the loop tests only shrinks when both are the
                // same viewport, which is what every caller here passes.
                this.viewport3d.Children.Remove(screenSpaceLines3D);
            }

            CSuperficie3DJWV superficie3dRENVOTRA = new CSuperficie3DJWV
            {
                IsHiddenLine = true,
                Viewport3d = viewport3d,
                Xmin = -3.0,
                Xmax = 3.0,
                Zmin = -3.0,
                Zmax = 3.0,
                Ymin = -8.0,
                Ymax = 8.0,
            };
            // With Ymax = 8, a filter value of 1 is drawn at height 8 and a value of 0 at height
            // 0, so a pass-band response fills the upper half of the Y range.
            fatorY = superficie3dRENVOTRA.Ymax;

            // Each branch hands the builder the shared parameter array, a 2D distance function and
            // the callback for that filter. The low-pass and high-pass Gaussian filters use
            // DesvioQuadratico2D, and every other branch uses Desvio2D. A filter type not listed
            // draws nothing new.
            if (enumFiltroAtual == EnumFiltrosDominioFrequencias.PassaBaixaIdeal)
                superficie3dRENVOTRA.CriaSuperficie(vtrPercRaioOrdemCoefsAngularLinearLargura, CMatematica.Desvio2D, PontoFiltroPassaBaixaIdeal);
            else if (enumFiltroAtual == EnumFiltrosDominioFrequencias.PassaBaixaButterworth)
                superficie3dRENVOTRA.CriaSuperficieButterworth(vtrPercRaioOrdemCoefsAngularLinearLargura, CMatematica.Desvio2D, PontoFiltroPassaBaixaButterworth);
            else if (enumFiltroAtual == EnumFiltrosDominioFrequencias.PassaBaixaGaussiano)
                superficie3dRENVOTRA.CriaSuperficie(vtrPercRaioOrdemCoefsAngularLinearLargura, CMatematica.DesvioQuadratico2D, PontoFiltroPassaBaixaGaussiano);
            else if (enumFiltroAtual == EnumFiltrosDominioFrequencias.PassaAltaIdeal)
                superficie3dRENVOTRA.CriaSuperficie(vtrPercRaioOrdemCoefsAngularLinearLargura, CMatematica.Desvio2D, PontoFiltroPassaAltaIdeal);
            else if (enumFiltroAtual == EnumFiltrosDominioFrequencias.PassaAltaButterworth)
                superficie3dRENVOTRA.CriaSuperficieButterworth(vtrPercRaioOrdemCoefsAngularLinearLargura, CMatematica.Desvio2D, PontoFiltroPassaAltaButterworth);
            else if (enumFiltroAtual == EnumFiltrosDominioFrequencias.PassaAltaGaussiano)
                superficie3dRENVOTRA.CriaSuperficie(vtrPercRaioOrdemCoefsAngularLinearLargura, CMatematica.DesvioQuadratico2D, PontoFiltroPassaAltaGaussiano);
            else if (enumFiltroAtual == EnumFiltrosDominioFrequencias.PassaBandaIdeal)
                superficie3dRENVOTRA.CriaSuperficie(vtrPercRaioOrdemCoefsAngularLinearLargura, CMatematica.Desvio2D, PontoFiltroPassaBandaIdeal);
            else if (enumFiltroAtual == EnumFiltrosDominioFrequencias.PassaBandaButterworth)
                superficie3dRENVOTRA.CriaSuperficie(vtrPercRaioOrdemCoefsAngularLinearLargura, CMatematica.Desvio2D, PontoFiltroPassaBandaButterworth);
            else if (enumFiltroAtual == EnumFiltrosDominioFrequencias.PassaBandaGaussiano)
                superficie3dRENVOTRA.CriaSuperficieGaussiana(vtrPercRaioOrdemCoefsAngularLinearLargura, CMatematica.Desvio2D, PontoFiltroPassaBandaGaussiano);
            else if (enumFiltroAtual == EnumFiltrosDominioFrequencias.RejeitaBandaIdeal)
                superficie3dRENVOTRA.CriaSuperficie(vtrPercRaioOrdemCoefsAngularLinearLargura, CMatematica.Desvio2D, PontoFiltroRejeitaBandaIdeal);
            else if (enumFiltroAtual == EnumFiltrosDominioFrequencias.RejeitaBandaButterworth)
                superficie3dRENVOTRA.CriaSuperficieButterworth(vtrPercRaioOrdemCoefsAngularLinearLargura, CMatematica.Desvio2D, PontoFiltroRejeitaBandaButterworth);
            else if (enumFiltroAtual == EnumFiltrosDominioFrequencias.RejeitaBandaGaussiano)
                superficie3dRENVOTRA.CriaSuperficieGaussiana(vtrPercRaioOrdemCoefsAngularLinearLargura, CMatematica.Desvio2D, PontoFiltroRejeitaBandaGaussiano);
            else if (enumFiltroAtual == EnumFiltrosDominioFrequencias.Homomorfico)
                superficie3dRENVOTRA.CriaSuperficieHomomorficaGaussiana(vtrPercRaioOrdemCoefsAngularLinearLargura, CMatematica.Desvio2D, PontoFiltroHomomorficoGaussiano);
        }

        /// <summary>
        /// Laplacian view: a smaller box, with X and Z from -1 to 1 and Y from -2 to 2, and no
        /// parameters. This path neither clears earlier lines nor sets fatorY.
        /// </summary>
        private void DesenhaSuperficie(Viewport3D viewport3d)
        {
            CSuperficie3DJWV superficie3dRENVOTRA = new CSuperficie3DJWV
            {
                IsHiddenLine = true,
                Viewport3d = viewport3d,
                Xmin = -1.0,
                Xmax = 1.0,
                Zmin = -1.0,
                Zmax = 1.0,
                Ymin = -2.0,
                Ymax = 2.0
            };
            superficie3dRENVOTRA.CriaSuperficieLaplaciana(CMatematica.DesvioQuadratico2D2);
        }

        /// <summary>
        /// Each Ponto* callback narrows its arguments to float, evaluates the matching CMatematica
        /// filter function, and returns a point with u on X, the value times fatorY on Y, and v on
        /// Z. Example: a value of 0.5 with fatorY = 8 gives the point (u, 4, v).
        /// </summary>
        private Point3D PontoFiltroPassaBaixaIdeal(double desvio, double raio, double u, double v)
        {
            float fValorFiltro = CMatematica.FuncaoFiltroPassaBaixaIdeal((float)desvio, (float)raio);
            return new Point3D(u, fatorY * fValorFiltro, v);
        }

        /// <summary>
        /// The Butterworth callbacks take an extra ordem argument and pass it to the filter
        /// function as a float.
        /// </summary>
        private Point3D PontoFiltroPassaBaixaButterworth(double desvio, double raio, double ordem, double u, double v)
        {
            float fValorFiltro = CMatematica.FuncaoFiltroPassaBaixaButterworth((float)desvio, (float)raio, (float)ordem);
            return new Point3D(u, fatorY * fValorFiltro, v);
        }

        /// <summary>
        /// Its first argument is named DQ because the Gaussian branch pairs this callback with
        /// DesvioQuadratico2D.
        /// </summary>
        private Point3D PontoFiltroPassaBaixaGaussiano(double DQ, double raio, double u, double v)
        {
            float fValorFiltro = CMatematica.FuncaoFiltroPassaBaixaGaussiano((float)DQ, (float)raio);
            return new Point3D(u, fatorY * fValorFiltro, v);
        }

        /// <summary>
        /// The high-pass callbacks pass the angular and linear coefficients ahead of the distance
        /// and radius, in that order.
        /// </summary>
        private Point3D PontoFiltroPassaAltaIdeal(double coefAngular, double coefLinear, double desvio, double raio, double u, double v)
        {
            float fValorFiltro = CMatematica.FuncaoFiltroPassaAltaIdeal((float)coefAngular, (float)coefLinear, (float)desvio, (float)raio);
            return new Point3D(u, fatorY * fValorFiltro, v);
        }

        private Point3D PontoFiltroPassaAltaButterworth(double coefAngular, double coefLinear, double desvio, double raio, double ordem, double u, double v)
        {
            float fValorFiltro = CMatematica.FuncaoFiltroPassaAltaButterworth((float)coefAngular, (float)coefLinear, (float)desvio, (float)raio, (float)ordem);
            return new Point3D(u, fatorY * fValorFiltro, v);
        }

        private Point3D PontoFiltroPassaAltaGaussiano(double coefAngular, double coefLinear, double DQ, double raio, double u, double v)
        {
            float fValorFiltro = CMatematica.FuncaoFiltroPassaAltaGaussiano((float)coefAngular, (float)coefLinear, (float)DQ, (float)raio);
            return new Point3D(u, fatorY * fValorFiltro, v);
        }

        /// <summary>
        /// The bandwidth arrives as an int and is passed through without conversion. Every other
        /// argument is cast to float.
        /// </summary>
        private Point3D PontoFiltroPassaBandaIdeal(int larguraBanda, double coefAngular, double coefLinear, double desvio, double raio, double u, double v)
        {
            float fValorFiltro = CMatematica.FuncaoFiltroPassaBandaIdeal(larguraBanda, (float)coefAngular,
                (float)coefLinear, (float)desvio, (float)raio);
            return new Point3D(u, fatorY * fValorFiltro, v);
        }

        private Point3D PontoFiltroPassaBandaButterworth(int larguraBanda, double coefAngular, double coefLinear, double desvio, double raio, double ordem, double u, double v)
        {
            float fValorFiltro = CMatematica.FuncaoFiltroPassaBandaButterworth(larguraBanda, (float)coefAngular,
                (float)coefLinear, (float)desvio, (float)raio, (float)ordem);
            return new Point3D(u, fatorY * fValorFiltro, v);
        }

        /// <summary>
        /// Takes sigma instead of a radius and has no bandwidth argument. Its builder is
        /// CriaSuperficieGaussiana, not CriaSuperficie.
        /// </summary>
        private Point3D PontoFiltroPassaBandaGaussiano(double coefAngular, double coefLinear, double desvio, double sigma, double u, double v)
        {
            float fValorFiltro = CMatematica.FuncaoFiltroPassaBandaGaussiano((float)coefAngular, (float)coefLinear, (float)desvio, (float)sigma);
            return new Point3D(u, fatorY * fValorFiltro, v);
        }

        /// <summary>
        /// Band-reject callbacks take the bandwidth and distance but no coefficients, matching the
        /// controls Inicializa fills for these filters.
        /// </summary>
        private Point3D PontoFiltroRejeitaBandaIdeal(int larguraBanda, double desvio, double raio, double u, double v)
        {
            float fValorFiltro = CMatematica.FuncaoFiltroRejeitaBandaIdeal(larguraBanda, (float)desvio, (float)raio);
            return new Point3D(u, fatorY * fValorFiltro, v);
        }

        private Point3D PontoFiltroRejeitaBandaButterworth(int larguraBanda, double desvio, double raio, double ordem, double u, double v)
        {
            float fValorFiltro = CMatematica.FuncaoFiltroRejeitaBandaButterworth(larguraBanda, (float)desvio, (float)raio, (float)ordem);
            return new Point3D(u, fatorY * fValorFiltro, v);
        }

        /// <summary>
        /// Like the band-pass Gaussian callback, this one takes sigma in place of a radius and is
        /// driven by CriaSuperficieGaussiana.
        /// </summary>
        private Point3D PontoFiltroRejeitaBandaGaussiano(double desvio, double sigma, double u, double v)
        {
            float fValorFiltro = CMatematica.FuncaoFiltroRejeitaBandaGaussiano((float)desvio, (float)sigma);
            return new Point3D(u, fatorY * fValorFiltro, v);
        }

        /// <summary>
        /// Passes γL, γR and c after the distance and radius. The filter's value depends on all
        /// three, and the height is still that value times fatorY.
        /// </summary>
        private Point3D PontoFiltroHomomorficoGaussiano(double desvio, double raio, double gamaL, double gamaR, double c, double u, double v)
        {
            float fValorFiltro = CMatematica.FuncaoFiltroHomomorficoGaussiano((float)desvio, (float)raio, (float)gamaL,
                (float)gamaR, (float)c);
            return new Point3D(u, fatorY * fValorFiltro, v);
        }
    }
}
