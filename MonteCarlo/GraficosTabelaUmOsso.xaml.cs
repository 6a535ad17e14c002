/*
 * Displays three point series, labelled columns, rows and slices, in a WPF window, each as a table
 * and as a pair of charts. The constructor turns each input list of (X, Fdp) points into (X, Fdp,
 * running sum) triples and keeps them in readonly fields. It then fills a nine-column grid from
 * them, sets the chart axis limits from the maxima of the raw 2D points, and finally enables
 * drawing and draws. CriaGraficos reads those fields and runs again on each resize of the main
 * grid once drawing is enabled. A context menu saves the chart panel as a PNG or closes the
 * window.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

using System.Windows.Controls.DataVisualization.Charting;
using System.Windows.Media.Media3D;

using QualaLor;

namespace MonteCarlo
{
    /// <summary>
    /// Interaction logic for GraficosTabelaUmOsso.xaml
    /// </summary>
    public partial class GraficosTabelaUmOsso : Window
    {
        /// <summary>
        /// Stays false until the constructor has built the three collections below, so the
        /// SizeChanged handler cannot run CriaGraficos before the data it reads exists.
        /// </summary>
        private readonly bool bDesenhar;
        /// <summary>
        /// Each point holds X, the input Y, and in Z the sum of the Y values up to and including
        /// that point (see ConverteXFdpParaXFdpFda); the Fdp charts and the Fda charts of each
        /// series read this collection.
        /// </summary>
        private readonly CPoint3DCollection colecaoPtr3d_XFdpFda_Colunas;
        private readonly CPoint3DCollection colecaoPtr3d_XFdpFda_Linhas;
        private readonly CPoint3DCollection colecaoPtr3d_XFdpFda_Fatias;

        /// <summary>
        /// Expects vtColecaoPtr2dXFdpGraficos to hold at least three collections, in the order
        /// columns, rows, slices, and each collection to hold at least one point.
        /// </summary>
        public GraficosTabelaUmOsso(string strNomeOsso, CPointCollection[] vtColecaoPtr2dXFdpGraficos)
        {
            InitializeComponent();
            // Appends the given name to the title set by the XAML.
            this.Title += " do Arquivo SGI " + strNomeOsso;

            CPointCollection colecaoPtr2dXFdpColunas = vtColecaoPtr2dXFdpGraficos[0];
            CPointCollection colecaoPtr2dXFdpLinhas = vtColecaoPtr2dXFdpGraficos[1];
            CPointCollection colecaoPtr2dXFdpFatias = vtColecaoPtr2dXFdpGraficos[2];
            colecaoPtr3d_XFdpFda_Colunas = ConverteXFdpParaXFdpFda(colecaoPtr2dXFdpColunas);
            colecaoPtr3d_XFdpFda_Linhas = ConverteXFdpParaXFdpFda(colecaoPtr2dXFdpLinhas);
            colecaoPtr3d_XFdpFda_Fatias = ConverteXFdpParaXFdpFda(colecaoPtr2dXFdpFatias);

            // The table is filled once here from the converted collections; resizing redraws only
            // the charts, not the grid.
            dataGridSaidaFV9.ItemsSource = PreencheTabela(colecaoPtr3d_XFdpFda_Colunas, colecaoPtr3d_XFdpFda_Linhas, colecaoPtr3d_XFdpFda_Fatias);
            /*---------------------------------Colunas---------------------------------------*/
            Point ptLimiteSuperiorColunasEixoX = CPointCollection.LimiteSuperiorIntervalo(colecaoPtr2dXFdpColunas.ParametroPosicao(true, CEstatistica.Maximo), 4, new Point(4, 16));
            // The X maximum and interval come from the largest X of the raw points, and the Fdp
            // and Fda charts of the same series share them so their horizontal scales line up.
            this.linearAxisColunasFdpX.Maximum = this.linearAxisColunasFdaX.Maximum = ptLimiteSuperiorColunasEixoX.X;
            this.linearAxisColunasFdpX.Interval = this.linearAxisColunasFdaX.Interval = ptLimiteSuperiorColunasEixoX.Y;

            // The Y limits come from the largest Fdp value and are set on the Fdp chart only; the
            // Fda chart's Y axis is not set here.
            Point ptLimiteSuperiorColunasEixoY = CPointCollection.LimiteSuperiorIntervalo(colecaoPtr2dXFdpColunas.ParametroPosicao(false, CEstatistica.Maximo), 2, new Point(3, 6));
            this.linearAxisColunasFdpY.Maximum = ptLimiteSuperiorColunasEixoY.X;
            this.linearAxisColunasFdpY.Interval = ptLimiteSuperiorColunasEixoY.Y;
            /*---------------------------------Linhas----------------------------------------*/
            Point ptLimiteSuperiorLinhasEixoX = CPointCollection.LimiteSuperiorIntervalo(colecaoPtr2dXFdpLinhas.ParametroPosicao(true, CEstatistica.Maximo), 4, new Point(4, 16));
            this.linearAxisLinhasFdpX.Maximum = this.linearAxisLinhasFdaX.Maximum = ptLimiteSuperiorLinhasEixoX.X;
            this.linearAxisLinhasFdpX.Interval = this.linearAxisLinhasFdaX.Interval = ptLimiteSuperiorLinhasEixoX.Y;

            Point ptLimiteSuperiorLinhasEixoY = CPointCollection.LimiteSuperiorIntervalo(colecaoPtr2dXFdpLinhas.ParametroPosicao(false, CEstatistica.Maximo), 2, new Point(3, 6));
            this.linearAxisLinhasFdpY.Maximum = ptLimiteSuperiorLinhasEixoY.X;
            this.linearAxisLinhasFdpY.Interval = ptLimiteSuperiorLinhasEixoY.Y;
            /*---------------------------------Fatias----------------------------------------*/
            Point ptLimiteSuperiorFatiasEixoX = CPointCollection.LimiteSuperiorIntervalo(colecaoPtr2dXFdpFatias.ParametroPosicao(true , CEstatistica.Maximo), 4, new Point(4, 16));
            this.linearAxisFatiasFdpX.Maximum = this.linearAxisFatiasFdaX.Maximum = ptLimiteSuperiorFatiasEixoX.X;
            this.linearAxisFatiasFdpX.Interval = this.linearAxisFatiasFdaX.Interval = ptLimiteSuperiorFatiasEixoX.Y;

            Point ptLimiteSuperiorFatiasEixoY = CPointCollection.LimiteSuperiorIntervalo(colecaoPtr2dXFdpFatias.ParametroPosicao(false, CEstatistica.Maximo), 2, new Point(3, 6));
            this.linearAxisFatiasFdpY.Maximum = ptLimiteSuperiorFatiasEixoY.X;
            this.linearAxisFatiasFdpY.Interval = ptLimiteSuperiorFatiasEixoY.Y;

            // Set only after every field and axis is ready, which opens the resize handler to
            // redraw.
            bDesenhar = true;
            CriaGraficos();
        }

        /// <summary>
        /// The clicked item's Tag is converted to an int and matched against
        /// EnumTipoClickMenuChart, so each menu item in the XAML needs a Tag holding one of those
        /// values.
        /// </summary>
        private void MenuItemContextMenu_Click(object sender, RoutedEventArgs e)
        {
            MenuItem menuItem = sender as MenuItem;
            int iMenuItem = Convert.ToInt32(menuItem.Tag);
            if(iMenuItem == (int)EnumTipoClickMenuChart.SalvarComoImagem)
            {
                // The PNG captures the whole stackPanelGraficos, so all six charts end up in one
                // image.
                System.Windows.Forms.SaveFileDialog saveFileDialogWpf = CBitmap.CriaSaveFileDialogBMP(EnumImageFormat.Png, "Salvar Imagem PNG Como...");
                if (saveFileDialogWpf.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    CForm.SalvaImagemDeControlePNG(stackPanelGraficos, saveFileDialogWpf.FileName);
                else
                {
                    // Cancelling the dialog leaves without saving anything.
                    return;
                }
            }
            else if (iMenuItem == (int)EnumTipoClickMenuChart.FecharJanela)
            {
                // Hands this window to CControlesWPF.FechaJanelasSecundariaEPrincipalWPF, which
                // carries out the close.
                CControlesWPF.FechaJanelasSecundariaEPrincipalWPF(this);
            }
        }

        private void GridPrincipal_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Redraws on every size change once the constructor has finished, giving the charts
            // new ItemsSource arrays that match the current layout.
            if (bDesenhar)
                CriaGraficos();
        }

        /// <summary>
        /// Builds two arrays per series from the same X values: one pairs X with Y (Fdp) and the
        /// other pairs X with Z (the running sum, Fda). Each array is assigned to its own chart,
        /// six charts in total.
        /// </summary>
        private void CriaGraficos()
        {
            //Coleção de Colunas
            KeyValuePair<double, double>[] vtKvp_Coluna_XFdp = new KeyValuePair<double, double>[colecaoPtr3d_XFdpFda_Colunas.Count];
            KeyValuePair<double, double>[] vtKvp_Coluna_XFda = new KeyValuePair<double, double>[colecaoPtr3d_XFdpFda_Colunas.Count];
            for (int i = 0; i < vtKvp_Coluna_XFdp.Length; i++)
            {
                vtKvp_Coluna_XFdp[i] = new KeyValuePair<double, double>(colecaoPtr3d_XFdpFda_Colunas[i].X, colecaoPtr3d_XFdpFda_Colunas[i].Y);
                vtKvp_Coluna_XFda[i] = new KeyValuePair<double, double>(colecaoPtr3d_XFdpFda_Colunas[i].X, colecaoPtr3d_XFdpFda_Colunas[i].Z);
            }
            dvcFDPColunas.ItemsSource = vtKvp_Coluna_XFdp;
            dvcFDAColunas.ItemsSource = vtKvp_Coluna_XFda;
            //Coleção de Linhas
            KeyValuePair<double, double>[] vtKvp_Linha_XFdp = new KeyValuePair<double, double>[colecaoPtr3d_XFdpFda_Linhas.Count];
            KeyValuePair<double, double>[] vtKvp_Linha_XFda = new KeyValuePair<double, double>[colecaoPtr3d_XFdpFda_Linhas.Count];
            for (int i = 0; i < vtKvp_Linha_XFdp.Length; i++)
            {
                vtKvp_Linha_XFdp[i] = new KeyValuePair<double, double>(colecaoPtr3d_XFdpFda_Linhas[i].X, colecaoPtr3d_XFdpFda_Linhas[i].Y);
                vtKvp_Linha_XFda[i] = new KeyValuePair<double, double>(colecaoPtr3d_XFdpFda_Linhas[i].X, colecaoPtr3d_XFdpFda_Linhas[i].Z);
            }
            dvcFDPLinhas.ItemsSource = vtKvp_Linha_XFdp;
            dvcFDALinhas.ItemsSource = vtKvp_Linha_XFda;
            //Coleção de Fatias
            KeyValuePair<double, double>[] vtKvp_Fatia_XFdp = new KeyValuePair<double, double>[colecaoPtr3d_XFdpFda_Fatias.Count];
            KeyValuePair<double, double>[] vtKvp_Fatia_XFda = new KeyValuePair<double, double>[colecaoPtr3d_XFdpFda_Fatias.Count];
            for (int i = 0; i < vtKvp_Fatia_XFdp.Length; i++)
            {
                vtKvp_Fatia_XFdp[i] = new KeyValuePair<double, double>(colecaoPtr3d_XFdpFda_Fatias[i].X, colecaoPtr3d_XFdpFda_Fatias[i].Y);
                vtKvp_Fatia_XFda[i] = new KeyValuePair<double, double>(colecaoPtr3d_XFdpFda_Fatias[i].X, colecaoPtr3d_XFdpFda_Fatias[i].Z);
            }
            dvcFDPFatias.ItemsSource = vtKvp_Fatia_XFdp;
            dvcFDAFatias.ItemsSource = vtKvp_Fatia_XFda;
        }

        /// <summary>
        /// Returns a new collection and leaves the input unchanged. Index 0 is read before the
        /// loop, so the input must hold at least one point. For example, Y values 0.2, 0.5 and 0.3
        /// give Z values 0.2, 0.7 and 1.0.
        /// </summary>
        private CPoint3DCollection ConverteXFdpParaXFdpFda(CPointCollection colecaoPtr2dXFdp)
        {
            CPoint3DCollection colecaoPtr3dXFdpFda = new CPoint3DCollection();
            // The running sum Z starts at the first Y so that the first point's cumulative value
            // equals its own value.
            double X = colecaoPtr2dXFdp[0].X; double Y = colecaoPtr2dXFdp[0].Y; double Z = Y;
            colecaoPtr3dXFdpFda.Add(new Point3D(X, Y, Z));
            for (int i = 1; i < colecaoPtr2dXFdp.Count; i++)
            {
                X = colecaoPtr2dXFdp[i].X;
                // Z is not reset inside the loop, so it keeps adding each new Y to the total of
                // all earlier ones.
                Y = colecaoPtr2dXFdp[i].Y; Z += Y;
                colecaoPtr3dXFdpFda.Add(new Point3D(X, Y, Z));
            }
            return colecaoPtr3dXFdpFda;
        }

        /// <summary>
        /// The parameters are taken in the order columns, rows, slices, and each fills three
        /// adjacent table columns. The first row of the returned list holds the header labels, so
        /// the grid displays them as an ordinary data row.
        /// </summary>
        private List<CLinha9> PreencheTabela(CPoint3DCollection colecaoPtr3d1, CPoint3DCollection colecaoPtr3d2, CPoint3DCollection colecaoPtr3d3)
        {
            List<CLinha9> vtLinha9 = new List<CLinha9>() { new CLinha9() { Str1 = "NV_C", Str2 = "FDP_C", Str3 = "FDA_C", Str4 = "NV_L", Str5 = "FDP_L", Str6 = "FDA_L", Str7 = "NV_F", Str8 = "FDP_F", Str9 = "FDA_F" } };
            string StrX1, StrY1, StrZ1;
            string StrX2, StrY2, StrZ2;
            string StrX3, StrY3, StrZ3;
            // Fills the cells of any series that has fewer points than the longest one.
            string strIgnorar = "";
            // The table has as many data rows as the longest series has points. For counts 5, 3
            // and 4 it makes 5 rows, leaving the row cells blank at indexes 3 and 4 and the slice
            // cells blank at index 4.
            int iMaiorQntd = Math.Max(colecaoPtr3d1.Count, colecaoPtr3d2.Count);
            iMaiorQntd = Math.Max(iMaiorQntd, colecaoPtr3d3.Count);
            for (int i = 0; i < iMaiorQntd; i++)
            {
                // All nine cells are reset for each row so that no value carries over from the
                // previous iteration into a series that has run out of points.
                StrX1 = StrY1 = StrZ1 = StrX2 = StrY2 = StrZ2 = StrX3 = StrY3 = StrZ3 = strIgnorar;
                if (i < colecaoPtr3d1.Count)
                {
                    // X uses the default ToString, while Y and Z use the format string returned by
                    // CStringMistas.StrFn(2).
                    StrX1 = colecaoPtr3d1[i].X.ToString();
                    StrY1 = colecaoPtr3d1[i].Y.ToString(CStringMistas.StrFn(2));
                    StrZ1 = colecaoPtr3d1[i].Z.ToString(CStringMistas.StrFn(2));
                }
                if (i < colecaoPtr3d2.Count)
                {
                    StrX2 = colecaoPtr3d2[i].X.ToString();
                    StrY2 = colecaoPtr3d2[i].Y.ToString(CStringMistas.StrFn(2));
                    StrZ2 = colecaoPtr3d2[i].Z.ToString(CStringMistas.StrFn(2));
                }
                if (i < colecaoPtr3d3.Count)
                {
                    StrX3 = colecaoPtr3d3[i].X.ToString();
                    StrY3 = colecaoPtr3d3[i].Y.ToString(CStringMistas.StrFn(2));
                    StrZ3 = colecaoPtr3d3[i].Z.ToString(CStringMistas.StrFn(2));
                }
                // The cells are grouped by series as X, Fdp, Fda, matching the order of the header
                // labels.
                vtLinha9.Add(new CLinha9() { Str1 = StrX1, Str2 = StrY1, Str3 = StrZ1, Str4 = StrX2, Str5 = StrY2, Str6 = StrZ2, Str7 = StrX3, Str8 = StrY3, Str9 = StrZ3 });
            }
            return vtLinha9;
        }
    }
}
