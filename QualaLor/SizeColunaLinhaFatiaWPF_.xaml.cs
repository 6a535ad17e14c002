/*
 * A WPF dialog collects one, two or three values, each in a captioned text box, and hands them
 * back through public fields once its button is pressed. Each constructor loads the window and
 * sets its icon and title. Most constructors use the number of captions passed in to decide how
 * many boxes stay visible, and some also pre-fill the boxes or widen the window by a factor. The
 * click handler gathers the non-empty box texts into the shared static list. When numeric values
 * are expected, it also parses them into a number, a 2D point and a 3D point. Results go both to
 * static fields shared by every instance and to per-instance copies, then the window closes with
 * bCalcular set.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Media.Media3D;

namespace QualaLor
{
    public partial class SizeColunaLinhaFatiaWPF : Window
    {
        /// <summary>
        /// Per-instance copies of the parsed results. The click handler writes each one right after
        /// its static twin, so these keep what this window parsed while the statics may later be
        /// overwritten by another dialog.
        /// </summary>
        public double valorX_Obj = 0.0;
        public System.Windows.Point ptr2dXY_Obj = new System.Windows.Point();
        public System.Windows.Media.Media3D.Point3D ptr3dXYZ_Obj = new Point3D();
        //
        public static double valorX = 0.0;
        /// <summary>
        /// Static results shared by all instances. Each keeps whatever an earlier dialog stored
        /// until a press with enough filled boxes replaces it.
        /// </summary>
        public static System.Windows.Point ptr2dXY = new System.Windows.Point();
        public static System.Windows.Media.Media3D.Point3D ptr3dXYZ = new System.Windows.Media.Media3D.Point3D();
        /// <summary>
        /// Rebuilt by the click handler as the box texts in order, and by the value constructor's
        /// one-caption branch as the raw numbers. Being static, it is shared across dialogs.
        /// </summary>
        public static List<object> listaObject3D;

        /// <summary>
        /// Decides whether the click handler parses the texts into numbers. Only the string-values
        /// constructor can set it to false.
        /// </summary>
        private readonly bool bValoresNumericos = true;
        /// <summary>
        /// Holds the caption count as text, "1" to "3". The constructors use it to choose the
        /// visible boxes.
        /// </summary>
        private readonly string strTeste = "1";
        /// <summary>
        /// Set by the click handler just before closing, so the caller can check it after the
        /// dialog returns.
        /// </summary>
        public bool bCalcular = false;

        /// <summary>
        /// Captions only, no values. The caption count picks the layout: one hides the row and
        /// slice widgets and shrinks the height, two hides the slice widgets, and three shows all.
        /// A count over three matches no branch and leaves every widget visible with its designer
        /// text. An empty array throws at index 0.
        /// </summary>
        public SizeColunaLinhaFatiaWPF(ImageSource icone, string strLegendaJanela, string[] strsLegendasColunaLinhaFatia)
        {
            InitializeComponent();
            this.Icon = icone;
            this.Title = strLegendaJanela;
            //
            strTeste = strsLegendasColunaLinhaFatia.Length.ToString();
            this.textBlockColunas.Text = strsLegendasColunaLinhaFatia[0];
            //
            if (strTeste.Equals("1"))
            {
                this.textBlockLinhas.Visibility = System.Windows.Visibility.Hidden;
                this.textBlockfatias.Visibility = System.Windows.Visibility.Hidden;
                this.textBoxLinhas.Visibility = System.Windows.Visibility.Hidden;
                this.textBoxFatias.Visibility = System.Windows.Visibility.Hidden;
                // The height becomes three button heights, so a 30-unit button gives a 90-unit
                // window.
                this.Height = 3 * this.buttonCalcular.Height;
            }
            if (strTeste.Equals("2"))
            {
                this.textBlockLinhas.Text = strsLegendasColunaLinhaFatia[1];
                this.textBlockfatias.Visibility = System.Windows.Visibility.Hidden;
                this.textBoxFatias.Visibility = System.Windows.Visibility.Hidden;
            }
            else if (strTeste.Equals("3"))
            {
                this.textBlockLinhas.Text = strsLegendasColunaLinhaFatia[1];
                this.textBlockfatias.Text = strsLegendasColunaLinhaFatia[2];
            }

            this.textBoxColunas.Focus();
        }
        /// <summary>
        /// Like the captions-only constructor, but it also pre-fills the boxes from vtrValores,
        /// which needs at least as many entries as there are captions. Unlike that constructor, the
        /// one-caption case does not shrink the height.
        /// </summary>
        public SizeColunaLinhaFatiaWPF(ImageSource icone, string strLegendaJanela, double[] vtrValores, string[] strsLegendasColunaLinhaFatia) : base()
        {
            InitializeComponent();
            this.Icon = icone;
            this.Title = strLegendaJanela;
            //
            strTeste = strsLegendasColunaLinhaFatia.Length.ToString();
            this.textBlockColunas.Text = strsLegendasColunaLinhaFatia[0];
            this.textBoxColunas.Text = vtrValores[0].ToString();
            //
            if (strTeste.Equals("1"))
            {
                this.textBlockLinhas.Visibility = System.Windows.Visibility.Hidden;
                this.textBlockfatias.Visibility = System.Windows.Visibility.Hidden;
                this.textBoxLinhas.Visibility = System.Windows.Visibility.Hidden;
                this.textBoxFatias.Visibility = System.Windows.Visibility.Hidden;
                //
                listaObject3D = new List<object>();
                // With one caption, every number in vtrValores goes into the list. The column box
                // then shows them all as one string built by CStringMistas.ToString with
                // strVirgula, replacing the single value written above. For example, {1, 2, 3}
                // becomes one box listing three numbers.
                for (int c = 0; c < vtrValores.Length; c++)
                    listaObject3D.Add(vtrValores[c]);
                this.textBoxColunas.Text = CStringMistas.ToString(listaObject3D, CStringMistas.strVirgula);
            }
            else
            {
                if (strTeste.Equals("2"))
                {
                    this.textBlockLinhas.Text = strsLegendasColunaLinhaFatia[1];
                    this.textBoxLinhas.Text = vtrValores[1].ToString();
                    this.textBlockfatias.Visibility = System.Windows.Visibility.Hidden;
                    this.textBoxFatias.Visibility = System.Windows.Visibility.Hidden;
                }
                else if (strTeste.Equals("3"))
                {
                    this.textBlockLinhas.Text = strsLegendasColunaLinhaFatia[1];
                    this.textBlockfatias.Text = strsLegendasColunaLinhaFatia[2];
                    this.textBoxLinhas.Text = vtrValores[1].ToString();
                    this.textBoxFatias.Text = vtrValores[2].ToString();
                }
            }

            this.textBoxColunas.Focus();
        }
        /// <summary>
        /// Chains to the pre-filling constructor, then scales the width. With a factor of 1.5 and a
        /// designed width of 400, the window becomes 600 wide. Focus is set again after the resize.
        /// </summary>
        public SizeColunaLinhaFatiaWPF(ImageSource icone, double fatorLarguraJanela, string strLegendaJanela, double[] vtrValores, string[] strsLegendasColunaLinhaFatia) : this(icone, strLegendaJanela, vtrValores, strsLegendasColunaLinhaFatia)
        {
            double larguraJanela = fatorLarguraJanela * this.Width;
            this.Width = larguraJanela;

            this.textBoxColunas.Focus();
        }
        /// <summary>
        /// Single-box form: one caption, one preset text and a width scaled by the factor. The
        /// other three widgets are always hidden. strTeste keeps its default here.
        /// </summary>
        public SizeColunaLinhaFatiaWPF(ImageSource icone, double fatorLarguraJanela, string strLegendaJanela, string strLegendaColuna, string strValoresNumericos)
        {
            InitializeComponent();
            this.Icon = icone;
            this.Title = strLegendaJanela;
            this.textBlockColunas.Text = strLegendaColuna;
            this.textBoxColunas.Text = strValoresNumericos;
            //
            double larguraJanela = fatorLarguraJanela * this.Width;
            this.Width = larguraJanela;
            this.textBlockLinhas.Visibility = System.Windows.Visibility.Hidden;
            this.textBlockfatias.Visibility = System.Windows.Visibility.Hidden;
            this.textBoxLinhas.Visibility = System.Windows.Visibility.Hidden;
            this.textBoxFatias.Visibility = System.Windows.Visibility.Hidden;

            this.textBoxColunas.Focus();
        }
        /// <summary>
        /// Pre-fills from strings, so texts are shown exactly as given. Passing false for
        /// bValoresNumericos makes the click handler only fill the list. strsValores needs as many
        /// entries as there are captions.
        /// </summary>
        public SizeColunaLinhaFatiaWPF(ImageSource icone, string strLegendaJanela, string[] strsValores, string[] strsLegendasColunaLinhaFatia, bool bValoresNumericos) : base()
        {
            InitializeComponent();
            this.Icon = icone;
            this.Title = strLegendaJanela;
            this.bValoresNumericos = bValoresNumericos;
            //
            strTeste = strsLegendasColunaLinhaFatia.Length.ToString();
            this.textBlockColunas.Text = strsLegendasColunaLinhaFatia[0];
            this.textBoxColunas.Text = strsValores[0];
            //
            if (strTeste.Equals("1"))
            {
                this.textBlockLinhas.Visibility = System.Windows.Visibility.Hidden;
                this.textBlockfatias.Visibility = System.Windows.Visibility.Hidden;
                this.textBoxLinhas.Visibility = System.Windows.Visibility.Hidden;
                this.textBoxFatias.Visibility = System.Windows.Visibility.Hidden;
            }
            if (strTeste.Equals("2"))
            {
                this.textBlockLinhas.Text = strsLegendasColunaLinhaFatia[1];
                this.textBoxLinhas.Text = strsValores[1];
                this.textBlockfatias.Visibility = System.Windows.Visibility.Hidden;
                this.textBoxFatias.Visibility = System.Windows.Visibility.Hidden;
            }
            else if (strTeste.Equals("3"))
            {
                this.textBlockLinhas.Text = strsLegendasColunaLinhaFatia[1];
                this.textBlockfatias.Text = strsLegendasColunaLinhaFatia[2];
                this.textBoxLinhas.Text = strsValores[1];
                this.textBoxFatias.Text = strsValores[2];
            }
            bCalcular = true;
            this.textBoxColunas.Focus();
        }

        /// <summary>
        /// Pins Width and Height to the rendered size after every resize, so code reading Width
        /// later sees the actual size rather than the designed or automatic value.
        /// </summary>
        private void Window_SizeChanged(object sender, System.Windows.SizeChangedEventArgs e)
        {
            this.Width = this.ActualWidth;
            this.Height = this.ActualHeight;
        }

        /// <summary>
        /// Reads all three boxes, builds listaObject3D, parses numbers if enabled, marks the result
        /// and closes. Hidden boxes are read too, so text left in a hidden box also counts.
        /// </summary>
        private void ButtonCalcular_Click(object sender, RoutedEventArgs e)
        {
            // An empty box stays null, and a null entry counts as absent below. This is why
            // hidden, empty boxes add nothing to the list.
            string strValorX = null, strValorY = null, strValorZ = null;
            //
            if (CStringMistas.EStringNaoNulaENaoVazia(this.textBoxColunas.Text))
                strValorX = this.textBoxColunas.Text;
            if (CStringMistas.EStringNaoNulaENaoVazia(this.textBoxLinhas.Text))
                strValorY = this.textBoxLinhas.Text;
            if (CStringMistas.EStringNaoNulaENaoVazia(this.textBoxFatias.Text))
                strValorZ = this.textBoxFatias.Text;
            //
            listaObject3D = new List<object> { strValorX ?? string.Empty };
            // The X entry always sits at index 0, even as an empty string, but an empty Y shifts Z
            // down. For example, X "5", Y empty and Z "7" give the list {"5", "7"}.
            if (strValorY != null)
                listaObject3D.Add(strValorY);
            if (strValorZ != null)
                listaObject3D.Add(strValorZ);
            //
            if (bValoresNumericos)
            {
                // The three tests are independent, not else-if. With all boxes filled, the 3D
                // point, the 2D point and the single value are all set. With X and Z filled but Y
                // empty, only valorX changes.
                if (strValorX != null && strValorY != null && strValorZ != null)
                {
                    ptr3dXYZ = new Point3D(CConverteMistas.ToDouble(strValorX), CConverteMistas.ToDouble(strValorY), CConverteMistas.ToDouble(strValorZ));
                    ptr3dXYZ_Obj = ptr3dXYZ;
                }
                if (strValorX != null && strValorY != null)
                {
                    ptr2dXY = new System.Windows.Point(CConverteMistas.ToDouble(strValorX), CConverteMistas.ToDouble(strValorY));
                    ptr2dXY_Obj = ptr2dXY;
                }
                if (strValorX != null)
                {
                    valorX = CConverteMistas.ToDouble(strValorX);
                    valorX_Obj = valorX;
                }
            }
            // Set whether or not anything was parsed, for example when bValoresNumericos is false
            // or every box is empty.
            bCalcular = true;
            //
            this.Close();
        }
    }
}
