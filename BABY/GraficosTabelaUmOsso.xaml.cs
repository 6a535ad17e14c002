/*
 * Shows three point series (columns, rows and slices) in a window, both as a nine-column text
 * table and as six charts. The constructor turns each 2D series of (X, Y) points into 3D points
 * whose Z is the running sum of Y. It then fills the grid, sizes the chart axes from each series'
 * maxima, and draws the charts. Resizing the main grid redraws the charts from the stored 3D
 * collections, but only once the constructor has set bDesenhar. The context menu either saves the
 * chart panel as a PNG or closes the windows.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Windows.Media;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Media3D;
using QualaLor;

using System.Windows.Controls.DataVisualization.Charting;

namespace BABY
{
    /// <summary>
    /// Interaction logic for GraficosTabelaUmOsso.xaml
    /// </summary>
    public partial class GraficosTabelaUmOsso : Window
    {
        /// <summary>
        /// Stays false until the constructor has built all three collections and set the axes, so a
        /// SizeChanged event before then does not make CriaGraficos read null fields.
        /// </summary>
        private bool                bDesenhar;
        /// <summary>
        /// Each point keeps the series X, its Y, and in Z the cumulative sum of Y up to that point;
        /// CriaGraficos reads these on every redraw.
        /// </summary>
        private Point3DCollection   colecaoPtr3d_XFdpFda_Colunas;
        private Point3DCollection   colecaoPtr3d_XFdpFda_Linhas;
        private Point3DCollection   colecaoPtr3d_XFdpFda_Fatias;

        /// <summary>
        /// vtColecaoPtr2dXFdpGraficos must hold at least three collections (index 0 columns, 1
        /// rows, 2 slices), and each must be non-empty because ConverteXFdpParaXFdpFda reads
        /// element 0 unconditionally.
        /// </summary>
        public GraficosTabelaUmOsso(string strNomeOsso, PointCollection[] vtColecaoPtr2dXFdpGraficos)
        {
            InitializeComponent();
            Title += " do Arquivo SGI " + strNomeOsso;

            PointCollection colecaoPtr2dXFdp_Colunas    = vtColecaoPtr2dXFdpGraficos[0];
            PointCollection colecaoPtr2dXFdp_Linhas     = vtColecaoPtr2dXFdpGraficos[1];
            PointCollection colecaoPtr2dXFdp_Fatias     = vtColecaoPtr2dXFdpGraficos[2];

            colecaoPtr3d_XFdpFda_Colunas                = ConverteXFdpParaXFdpFda(colecaoPtr2dXFdp_Colunas);
            colecaoPtr3d_XFdpFda_Linhas                 = ConverteXFdpParaXFdpFda(colecaoPtr2dXFdp_Linhas);
            colecaoPtr3d_XFdpFda_Fatias                 = ConverteXFdpParaXFdpFda(colecaoPtr2dXFdp_Fatias);

            // The grid shows text copies of the values, built once here; resizing redraws the
            // charts but leaves the table as it is.
            dataGridSaidaFV9.ItemsSource                = PreencheTabela(colecaoPtr3d_XFdpFda_Colunas, colecaoPtr3d_XFdpFda_Linhas, colecaoPtr3d_XFdpFda_Fatias);

            // LimiteSuperiorIntervalo returns a Point whose X becomes the axis Maximum and whose Y
            // becomes the axis Interval. Both X axes of a series get the same values, so the
            // paired charts line up horizontally.
            Point posicaoLimiteSuperiorIntervalo        = CGraficos.LimiteSuperiorIntervalo(CEstatistica.ParametroPosicao(colecaoPtr2dXFdp_Colunas, true, new fdToR_Array1DR(CEstatistica.Maximo)), 4, new Point(4, 16));
            linearAxisColunasFdpX.Maximum               = linearAxisColunasFdaX.Maximum = posicaoLimiteSuperiorIntervalo.X;
            linearAxisColunasFdpX.Interval              = linearAxisColunasFdaX.Interval = posicaoLimiteSuperiorIntervalo.Y;

            // Only the Fdp chart's Y axis is sized from the data here; the Fda charts' Y axes are
            // not set anywhere in this constructor.
            posicaoLimiteSuperiorIntervalo              = CGraficos.LimiteSuperiorIntervalo(CEstatistica.ParametroPosicao(colecaoPtr2dXFdp_Colunas, false, new fdToR_Array1DR(CEstatistica.Maximo)), 2, new Point(3, 6));
            linearAxisColunasFdpY.Maximum               = posicaoLimiteSuperiorIntervalo.X;
            linearAxisColunasFdpY.Interval              = posicaoLimiteSuperiorIntervalo.Y;

            posicaoLimiteSuperiorIntervalo              = CGraficos.LimiteSuperiorIntervalo(CEstatistica.ParametroPosicao(colecaoPtr2dXFdp_Linhas, true, new fdToR_Array1DR(CEstatistica.Maximo)), 4, new Point(4, 16));
            linearAxisLinhasFdpX.Maximum                = linearAxisLinhasFdaX.Maximum = posicaoLimiteSuperiorIntervalo.X;
            linearAxisLinhasFdpX.Interval               = linearAxisLinhasFdaX.Interval = posicaoLimiteSuperiorIntervalo.Y;

            posicaoLimiteSuperiorIntervalo              = CGraficos.LimiteSuperiorIntervalo(CEstatistica.ParametroPosicao(colecaoPtr2dXFdp_Linhas, false, new fdToR_Array1DR(CEstatistica.Maximo)), 2, new Point(3, 6));
            linearAxisLinhasFdpY.Maximum                = posicaoLimiteSuperiorIntervalo.X;
            linearAxisLinhasFdpY.Interval               = posicaoLimiteSuperiorIntervalo.Y;

            posicaoLimiteSuperiorIntervalo              = CGraficos.LimiteSuperiorIntervalo(CEstatistica.ParametroPosicao(colecaoPtr2dXFdp_Fatias, true, new fdToR_Array1DR(CEstatistica.Maximo)), 4, new Point(4, 16));
            linearAxisFatiasFdpX.Maximum                = linearAxisFatiasFdaX.Maximum = posicaoLimiteSuperiorIntervalo.X;
            linearAxisFatiasFdpX.Interval               = linearAxisFatiasFdaX.Interval = posicaoLimiteSuperiorIntervalo.Y;

            posicaoLimiteSuperiorIntervalo              = CGraficos.LimiteSuperiorIntervalo(CEstatistica.ParametroPosicao(colecaoPtr2dXFdp_Fatias, false, new fdToR_Array1DR(CEstatistica.Maximo)), 2, new Point(3, 6));
            linearAxisFatiasFdpY.Maximum                = posicaoLimiteSuperiorIntervalo.X;
            linearAxisFatiasFdpY.Interval               = posicaoLimiteSuperiorIntervalo.Y;

            // Set only after the fields and axes are ready, which makes later SizeChanged redraws
            // valid.
            bDesenhar                                   = true;

            CriaGraficos();
        }

        /// <summary>
        /// The menu item's Tag selects the action. 0 saves a PNG (a null Tag also becomes 0 through
        /// Convert.ToInt32), 1 closes the windows, and any other number does nothing.
        /// </summary>
        private void menuItemContextMenu_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Controls.MenuItem mi     = sender as System.Windows.Controls.MenuItem;
            int      Opcao  = Convert.ToInt32(mi.Tag);

            if (Opcao == 0)
            {
                SaveFileDialog sfdSalvaImagem   = CIO.CriaSaveFileDialogBMP(EnumImageFormat.PNG, "Salvar Imagem PNG Como...");

                // If the dialog is cancelled, the method returns and no file is written.
                if (sfdSalvaImagem.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    CIO.SalvaImagemDeControlePNG(stackPanelGraficos, sfdSalvaImagem.FileName);
                else
                    return;
            }
            else if (Opcao == 1)
            {
                CControles.FechaJanelasSecundariaEPrincipalWPF(this);
            }
        }
        /// <summary>
        /// Each resize rebuilds all six series arrays from the stored 3D collections, so the cost
        /// grows with the total point count.
        /// </summary>
        private void gridPrincipal_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (bDesenhar)
                CriaGraficos();
        }
        /// <summary>
        /// For each series, builds two parallel arrays of the same length as the collection: (X, Y)
        /// for the Fdp chart and (X, Z) for the Fda chart. Assigning fresh arrays to ItemsSource
        /// makes each chart rebind to the new data.
        /// </summary>
        private void CriaGraficos()
        {
            KeyValuePair<double, double>[]  Colunas_XFdp    = new KeyValuePair<double, double>[colecaoPtr3d_XFdpFda_Colunas.Count];
            KeyValuePair<double, double>[]  Colunas_XFda    = new KeyValuePair<double, double>[colecaoPtr3d_XFdpFda_Colunas.Count];

            for (int i = 0; i < Colunas_XFdp.Length; i++)
            {
                Colunas_XFdp[i] = new KeyValuePair<double, double>(colecaoPtr3d_XFdpFda_Colunas[i].X, colecaoPtr3d_XFdpFda_Colunas[i].Y);
                Colunas_XFda[i] = new KeyValuePair<double, double>(colecaoPtr3d_XFdpFda_Colunas[i].X, colecaoPtr3d_XFdpFda_Colunas[i].Z);
            }
            dvcFDPColunas.ItemsSource        = Colunas_XFdp;
            dvcFDAColunas.ItemsSource        = Colunas_XFda;

            KeyValuePair<double, double>[]  Linhas_XFdp     = new KeyValuePair<double, double>[colecaoPtr3d_XFdpFda_Linhas.Count];
            KeyValuePair<double, double>[]  Linhas_XFda     = new KeyValuePair<double, double>[colecaoPtr3d_XFdpFda_Linhas.Count];

            for (int i = 0; i < Linhas_XFdp.Length; i++)
            {
                Linhas_XFdp[i] = new KeyValuePair<double, double>(colecaoPtr3d_XFdpFda_Linhas[i].X, colecaoPtr3d_XFdpFda_Linhas[i].Y);
                Linhas_XFda[i] = new KeyValuePair<double, double>(colecaoPtr3d_XFdpFda_Linhas[i].X, colecaoPtr3d_XFdpFda_Linhas[i].Z);
            }
            dvcFDPLinhas.ItemsSource        = Linhas_XFdp;
            dvcFDALinhas.ItemsSource        = Linhas_XFda;

            KeyValuePair<double, double>[]  Fatias_XFdp     = new KeyValuePair<double, double>[colecaoPtr3d_XFdpFda_Fatias.Count];
            KeyValuePair<double, double>[]  Fatias_XFda     = new KeyValuePair<double, double>[colecaoPtr3d_XFdpFda_Fatias.Count];

            for (int i = 0; i < Fatias_XFdp.Length; i++)
            {
                Fatias_XFdp[i] = new KeyValuePair<double, double>(colecaoPtr3d_XFdpFda_Fatias[i].X, colecaoPtr3d_XFdpFda_Fatias[i].Y);
                Fatias_XFda[i] = new KeyValuePair<double, double>(colecaoPtr3d_XFdpFda_Fatias[i].X, colecaoPtr3d_XFdpFda_Fatias[i].Z);
            }
            dvcFDPFatias.ItemsSource        = Fatias_XFdp;
            dvcFDAFatias.ItemsSource        = Fatias_XFda;
        }

        /// <summary>
        /// Copies X and Y unchanged and sets Z to the running total of Y. For example, (1, 0.2),
        /// (2, 0.5), (3, 0.3) becomes (1, 0.2, 0.2), (2, 0.5, 0.7), (3, 0.3, 1.0). Z is not
        /// normalised, so the last Z equals the plain sum of all Y values.
        /// </summary>
        private Point3DCollection ConverteXFdpParaXFdpFda(PointCollection colecaoPtr2dXFdp)
        {
            Point3DCollection colecaoPtr3dXFdpFda   = new Point3DCollection();

            double XAnterior    = colecaoPtr2dXFdp[0].X;
            double YAnterior    = colecaoPtr2dXFdp[0].Y;
            // The first point's cumulative value is its own Y, which seeds the sum for the loop.
            double ZAnteriror   = YAnterior;

            colecaoPtr3dXFdpFda.Add(new Point3D(XAnterior, YAnterior, ZAnteriror));

            for (int index = 1; index < colecaoPtr2dXFdp.Count; index++)
            {
                XAnterior       = colecaoPtr2dXFdp[index].X;
                YAnterior       = colecaoPtr2dXFdp[index].Y;
                // Accumulates across iterations; this is the only value here that depends on
                // earlier points.
                ZAnteriror     += YAnterior;

                colecaoPtr3dXFdpFda.Add(new Point3D(XAnterior, YAnterior, ZAnteriror));
            }

            return colecaoPtr3dXFdpFda;
        }

        /// <summary>
        /// Returns a header row of labels followed by one row per index up to the longest series.
        /// Each row holds X, Y and Z of the first, second and third collection, in that order. For
        /// example, with counts 5, 3 and 4 there are 6 rows; the second series' cells are blank for
        /// i = 3 and 4, and the third series' cells are blank for i = 4.
        /// </summary>
        private List<CLinha9> PreencheTabela(Point3DCollection colecaoPtr3d1, Point3DCollection colecaoPtr3d2, Point3DCollection colecaoPtr3d3)
        {
            List<CLinha9>   lCLinha9    = new List<CLinha9>();
            lCLinha9.Add(new CLinha9 { Str1 = "NV_C", Str2 = "FDP_C", Str3 = "FDA_C", Str4 = "NV_L", Str5 = "FDP_L", Str6 = "FDA_L", Str7 = "NV_F", Str8 = "FDP_F", Str9 = "FDA_F" });

            string          str_XC  = "", str_YC = "", str_ZC    = "";
            string          str_XL  = "", str_YL = "", str_ZL    = "";
            string          str_XF  = "", str_YF = "", str_ZF    = "";

            // The table has as many data rows as the longest of the three collections.
            int             nPontos = Math.Max(colecaoPtr3d1.Count, colecaoPtr3d2.Count);
            nPontos                 = Math.Max(nPontos, colecaoPtr3d3.Count);

            for (int i = 0; i < nPontos; i++)
            {
                // Reset on every pass, so a shorter series leaves blank cells instead of repeating
                // the previous row's values.
                str_XC          = str_YC        = str_ZC    = "";
                str_XL          = str_YL        = str_ZL    = "";
                str_XF          = str_YF        = str_ZF    = "";
                
                if (i < colecaoPtr3d1.Count)
                {
                    // X uses the default ToString (current culture, full precision), while Y and Z
                    // use the CString.strF2 format string.
                    str_XC      = colecaoPtr3d1[i].X.ToString();
                    str_YC      = colecaoPtr3d1[i].Y.ToString(CString.strF2);
                    str_ZC      = colecaoPtr3d1[i].Z.ToString(CString.strF2);
                }
                if (i < colecaoPtr3d2.Count)
                {
                    str_XL      = colecaoPtr3d2[i].X.ToString();
                    str_YL      = colecaoPtr3d2[i].Y.ToString(CString.strF2);
                    str_ZL      = colecaoPtr3d2[i].Z.ToString(CString.strF2);
                }
                if (i < colecaoPtr3d3.Count)
                {
                    str_XF      = colecaoPtr3d3[i].X.ToString();
                    str_YF      = colecaoPtr3d3[i].Y.ToString(CString.strF2);
                    str_ZF      = colecaoPtr3d3[i].Z.ToString(CString.strF2);
                }

                lCLinha9.Add(new CLinha9 { Str1 = str_XC, Str2 = str_YC, Str3 = str_ZC, Str4 = str_XL, Str5 = str_YL, Str6 = str_ZL, Str7 = str_XF, Str8 = str_YF, Str9 = str_ZF });
            }

            return lCLinha9;
        }
    }
}
