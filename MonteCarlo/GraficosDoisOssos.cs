/*
 * Shows two data sets side by side as charts, each split into three point collections: columns,
 * rows and slices. For each kind, the pair of charts shares one axis scale built from the larger
 * maximum of the two sets. The X maximum and interval are derived with 10 as the second argument,
 * and Y uses 2. bDesenhar is set only after all axes and titles are ready, and then each chart
 * border size change rebuilds all six chart sources from the stored collections. A context menu
 * either saves the main grid as a PNG or closes the window.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using QualaLor;
using static System.Math;
using static QualaLor.CEstatistica;
using System.Collections.Generic;

namespace MonteCarlo
{
    /// Interaction logic for GraficosDoisOssos.xaml
    public partial class GraficosDoisOssos : Window
    {
        /// <summary>
        /// False until the constructor has stored the six collections, so a size change that fires
        /// earlier does not make CriaGraficos read null fields.
        /// </summary>
        readonly private bool bDesenhar;

        readonly CPointCollection colecaoPtr2d_1_Colunas;
        readonly CPointCollection colecaoPtr2d_1_Linhas;
        readonly CPointCollection colecaoPtr2d_1_Fatias;

        readonly CPointCollection colecaoPtr2d_2_Colunas;
        readonly CPointCollection colecaoPtr2d_2_Linhas;
        readonly CPointCollection colecaoPtr2d_2_Fatias;

        /// <summary>
        /// Each collection array needs at least three entries, read as index 0 for columns, 1 for
        /// rows and 2 for slices, and strsLegendas needs at least two.
        /// </summary>
        public GraficosDoisOssos(string[] strsLegendas, CPointCollection[] vtColecaoPtr2d_CLF1, CPointCollection[] vtColecaoPtr2d_CLF2)
        {
            InitializeComponent();

            colecaoPtr2d_1_Colunas = vtColecaoPtr2d_CLF1[0];
            colecaoPtr2d_1_Linhas = vtColecaoPtr2d_CLF1[1];
            colecaoPtr2d_1_Fatias = vtColecaoPtr2d_CLF1[2];

            colecaoPtr2d_2_Colunas = vtColecaoPtr2d_CLF2[0];
            colecaoPtr2d_2_Linhas = vtColecaoPtr2d_CLF2[1];
            colecaoPtr2d_2_Fatias = vtColecaoPtr2d_CLF2[2];

            // Passing both sets with Max gives the two column charts the same X limit, so their
            // curves can be compared on one scale; each call below repeats this for another axis.
            Point pInt = CPointCollection.LimiteSuperiorIntervalo(CPointCollection.ParametroPosicao(colecaoPtr2d_1_Colunas, colecaoPtr2d_2_Colunas, true, Maximo, Max), 10, new Point(3, 6));

            linearAxisColunasX.Maximum = pInt.X;
            linearAxisColunasX.Interval = pInt.Y;

            pInt = CPointCollection.LimiteSuperiorIntervalo(CPointCollection.ParametroPosicao(colecaoPtr2d_1_Colunas, colecaoPtr2d_2_Colunas, false, Maximo, Max), 2, new Point(3, 6));

            linearAxisColunasY.Maximum = pInt.X;
            linearAxisColunasY.Interval = pInt.Y;

            pInt = CPointCollection.LimiteSuperiorIntervalo(CPointCollection.ParametroPosicao(colecaoPtr2d_1_Linhas, colecaoPtr2d_2_Linhas, true, Maximo, Max), 10, new Point(3, 6));

            linearAxisLinhasX.Maximum = pInt.X;
            linearAxisLinhasX.Interval = pInt.Y;

            pInt = CPointCollection.LimiteSuperiorIntervalo(CPointCollection.ParametroPosicao(colecaoPtr2d_1_Linhas, colecaoPtr2d_2_Linhas, false, Maximo, Max), 2, new Point(3, 6));
            
            linearAxisLinhasY.Maximum = pInt.X;
            linearAxisLinhasY.Interval = pInt.Y;

            pInt = CPointCollection.LimiteSuperiorIntervalo(CPointCollection.ParametroPosicao(colecaoPtr2d_1_Fatias, colecaoPtr2d_2_Fatias, true, Maximo, Max), 10, new Point(3, 6));
            
            linearAxisFatiasX.Maximum = pInt.X;
            linearAxisFatiasX.Interval = pInt.Y;

            pInt = CPointCollection.LimiteSuperiorIntervalo(CPointCollection.ParametroPosicao(colecaoPtr2d_1_Fatias, colecaoPtr2d_2_Fatias, false, Maximo, Max), 2, new Point(3, 6));

            linearAxisFatiasY.Maximum = pInt.X;
            linearAxisFatiasY.Interval = pInt.Y;

            // Legend 0 titles every chart of the first set, and legend 1 titles every chart of the
            // second set.
            dvcFDPColunas1.Title = strsLegendas[0];
            dvcFDPColunas2.Title = strsLegendas[1];

            dvcFDPLinhas1.Title = strsLegendas[0];
            dvcFDPLinhas2.Title = strsLegendas[1];

            dvcFDPFatias1.Title = strsLegendas[0];
            dvcFDPFatias2.Title = strsLegendas[1];

            bDesenhar = true;

            CriaGraficos();
        }

        #region Métodos de Evento

        /// <summary>
        /// Tag 0 saves a PNG of the whole grid and then refreshes the layout, tag 1 closes the
        /// window, and any other tag does nothing.
        /// </summary>
        private void MenuItemContextMenu_Click(object sender, RoutedEventArgs e)
        {
            MenuItem mi = sender as MenuItem;

            int i = Convert.ToInt32(mi.Tag);

            if (i == 0)
            {
                string strFileName = CBitmap.ObtemNomeCompletoArquivoBMP_Save(EnumImageFormat.Png, "Salvar Imagem PNG Como...");

                CForm.SalvaImagemDeControlePNG(gridPrincipal, strFileName);

                UpdateLayout();
            }

            else if (i == 1) Close();
        }

        private void ChartBorder_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (bDesenhar) CriaGraficos();
        }

        #endregion

        #region Métodos Auxiliares

        /// <summary>
        /// Each chart receives its own new array of key/value pairs (key X, value Y), so reusing
        /// the Pts and Pts2 variables for the next chart leaves the earlier charts' sources
        /// untouched.
        /// </summary>
        private void CriaGraficos()
        {
            #region Colunas

            KeyValuePair<double, double>[] Pts = new KeyValuePair<double, double>[colecaoPtr2d_1_Colunas.Count];

            for (int i = 0; i < Pts.Length; i++)
                Pts[i] = new KeyValuePair<double, double>(colecaoPtr2d_1_Colunas[i].X, colecaoPtr2d_1_Colunas[i].Y);

            dvcFDPColunas1.ItemsSource = Pts;

            KeyValuePair<double, double>[] Pts2 = new KeyValuePair<double, double>[colecaoPtr2d_2_Colunas.Count];

            for (int i = 0; i < Pts2.Length; i++)
                Pts2[i] = new KeyValuePair<double, double>(colecaoPtr2d_2_Colunas[i].X, colecaoPtr2d_2_Colunas[i].Y);

            dvcFDPColunas2.ItemsSource = Pts2;

            #endregion

            #region Linhas 

            // The row charts follow the same pattern as the column charts: set 1 into the first
            // chart, set 2 into the second.
            Pts = new KeyValuePair<double, double>[colecaoPtr2d_1_Linhas.Count];

            for (int i = 0; i < Pts.Length; i++)
                Pts[i] = new KeyValuePair<double, double>(colecaoPtr2d_1_Linhas[i].X, colecaoPtr2d_1_Linhas[i].Y);

            dvcFDPLinhas1.ItemsSource = Pts;

            Pts2 = new KeyValuePair<double, double>[colecaoPtr2d_2_Linhas.Count];

            for (int i = 0; i < Pts2.Length; i++)
                Pts2[i] = new KeyValuePair<double, double>(colecaoPtr2d_2_Linhas[i].X, colecaoPtr2d_2_Linhas[i].Y);

            dvcFDPLinhas2.ItemsSource = Pts2;

            #endregion

            #region Fatias

            // The slice charts come last, with the same pattern again, so all six charts are
            // refreshed on every call.
            Pts = new KeyValuePair<double, double>[colecaoPtr2d_1_Fatias.Count];

            for (int i = 0; i < Pts.Length; i++)
                Pts[i] = new KeyValuePair<double, double>(colecaoPtr2d_1_Fatias[i].X, colecaoPtr2d_1_Fatias[i].Y);

            dvcFDPFatias1.ItemsSource = Pts;

            Pts2 = new KeyValuePair<double, double>[colecaoPtr2d_2_Fatias.Count];

            for (int i = 0; i < Pts2.Length; i++)
                Pts2[i] = new KeyValuePair<double, double>(colecaoPtr2d_2_Fatias[i].X, colecaoPtr2d_2_Fatias[i].Y);

            dvcFDPFatias2.ItemsSource = Pts2;

            #endregion
        }

        #endregion
    }
}
