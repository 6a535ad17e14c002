/*
 * Shows one set of points, with the seed percentage on X and the surface count on Y, as a chart
 * and a two-column table in a window. The points come either ready-made from the caller or from a
 * text file read by the second constructor. Each constructor fills the table, sizes both axes from
 * the largest X and Y, sets bDesenhar and draws the chart. After that, every size change of the
 * main grid redraws the chart from the stored collection. A context menu saves the chart border as
 * a PNG, closes the window or shuts down the application.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.DataVisualization.Charting;
using C1.WPF.C1Chart;
using QualaLor;

namespace MonteCarlo
{
    public partial class GraficoBSC_PercSementes : Window
    {
        readonly CPointCollection colecaoPr2d_XPercSementes_YBSC;
        /// <summary>
        /// Stays false until the axes are set and the collection is stored, so size changes raised
        /// before then (for example during InitializeComponent) do not redraw from a null
        /// collection.
        /// </summary>
        readonly bool bDesenhar = false;

        #region Construtores

        #region Principal

        public GraficoBSC_PercSementes(CPointCollection colecaoPr2d_XPercSementes_YBSC)
        {
            InitializeComponent();

            this.colecaoPr2d_XPercSementes_YBSC = colecaoPr2d_XPercSementes_YBSC;

            dataGridSaidaBSCPercSementes2.ItemsSource = PreencheTabela(this.colecaoPr2d_XPercSementes_YBSC);

            // The largest X value goes in, and the returned point supplies the axis maximum in X
            // and the tick interval in Y; the Y axis below does the same with the largest Y value.
            Point pInt = CPointCollection.LimiteSuperiorIntervalo(this.colecaoPr2d_XPercSementes_YBSC.ParametroPosicao(true, CEstatistica.Maximo), 10, new Point(5, 10));

            linearAxisX.Maximum = pInt.X;
            linearAxisX.Interval = pInt.Y;

            pInt = CPointCollection.LimiteSuperiorIntervalo(this.colecaoPr2d_XPercSementes_YBSC.ParametroPosicao(false, CEstatistica.Maximo), 10000, new Point(6, 10));

            linearAxisY.Maximum = pInt.X;
            linearAxisY.Interval = pInt.Y;

            bDesenhar = true;

            CriaGrafico(this.colecaoPr2d_XPercSementes_YBSC);
        }

        /// <summary>
        /// Builds the point collection from a text file instead of taking it from the caller, then
        /// sets up the table, axes and chart the same way as the other constructor.
        /// </summary>
        public GraficoBSC_PercSementes(string strNomeCompletoArquivoTXT, string strSeparadorDecimais, char cSeparadorFrase)
        {
            InitializeComponent();

            CListString clstr = CListString.ToCListString(strNomeCompletoArquivoTXT, strSeparadorDecimais);

            string strLinhaTesteSemente = "";
            string strLinhaTesteSuperficie = "";

            string[] strs;

            // Starts at index 3, so the first three lines are never searched; if no matching lines
            // are found, both test strings stay empty.
            for (int i = 3; i < clstr.Count; i++)
            {
                // Each "Semente" line overwrites the previous one, so the last such line before
                // the first "Superfície" line is kept, reduced to its first field.
                if (clstr[i].Contains("Semente"))
                {
                    strs = clstr[i].Split(cSeparadorFrase);
                    strLinhaTesteSemente = strs[0];
                }

                if (clstr[i].Contains("Superfície"))
                {
                    strs = clstr[i].Split(cSeparadorFrase);
                    strLinhaTesteSuperficie = strs[0];
                    // Stops at the first "Superfície" line, so any later "Semente" line is
                    // ignored.
                    break;
                }
            }

            colecaoPr2d_XPercSementes_YBSC = MainWindow.ObterColecaoPtr2dBSCPercSementes(strLinhaTesteSemente, strLinhaTesteSuperficie, clstr, strSeparadorDecimais, cSeparadorFrase);

            dataGridSaidaBSCPercSementes2.ItemsSource = PreencheTabela(colecaoPr2d_XPercSementes_YBSC);

            Point pInt = CPointCollection.LimiteSuperiorIntervalo(colecaoPr2d_XPercSementes_YBSC.ParametroPosicao(true, CEstatistica.Maximo), 10, new Point(5, 10));

            linearAxisX.Maximum = pInt.X;
            linearAxisX.Interval = pInt.Y;

            // Uses 1000 here as the second argument, where the first constructor passes 10000.
            pInt = CPointCollection.LimiteSuperiorIntervalo(colecaoPr2d_XPercSementes_YBSC.ParametroPosicao(false, CEstatistica.Maximo), 1000, new Point(6, 10));

            linearAxisY.Maximum = pInt.X;
            linearAxisY.Interval = pInt.Y;

            bDesenhar = true;

            CriaGrafico(colecaoPr2d_XPercSementes_YBSC);
        }

        #endregion

        #endregion

        #region Métodos de Evento

        /// <summary>
        /// Tag 0 saves a PNG of the chart border, and cancelling the dialog does nothing; any other
        /// tag closes the window, and tag 2 also ends the whole application.
        /// </summary>
        private void MenuItemContextMenu_Click(object sender, RoutedEventArgs e)
        {
            MenuItem mi = sender as MenuItem;

            int i = Convert.ToInt32(mi.Tag);

            if (i == 0)
            {
                System.Windows.Forms.SaveFileDialog sfd = CBitmap.CriaSaveFileDialogBMP(EnumImageFormat.Png, "Salvar Imagem PNG Como...");

                if (sfd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    CForm.SalvaImagemDeControlePNG(borderGraficoBSCPercSemente, sfd.FileName);

                else return;
            }

            else
            {
                Close();

                if (i == 2) Application.Current.Shutdown();
            }
        }

        private void GridPrincipal_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (bDesenhar) CriaGrafico(colecaoPr2d_XPercSementes_YBSC);
        }

        #endregion

        #region Métodos Auxiliares

        /// <summary>
        /// Copies each point into a key/value pair (key X, value Y) and gives the chart a new
        /// array, so each redraw replaces its data source.
        /// </summary>
        private void CriaGrafico(CPointCollection colecaoPtr2d)
        {
            KeyValuePair<double, double>[] Pts = new KeyValuePair<double, double>[colecaoPtr2d.Count];

            for (int i = 0; i < Pts.Length; i++)
                Pts[i] = new KeyValuePair<double, double>(colecaoPtr2d[i].X, colecaoPtr2d[i].Y);

            dvcBSCPercSemente.ItemsSource = Pts;
        }

        /// <summary>
        /// The first row holds column headings, so an empty collection still gives a one-row table;
        /// values are turned to text with the current culture's default format.
        /// </summary>
        private List<CLinha2> PreencheTabela(CPointCollection colecaoPtr2d)
        {
            List<CLinha2> linhas = new List<CLinha2>()
            {
                new CLinha2() { Str1 = "% de Voxels - Sementes", Str2 = "Nº de Voxels de Superfície" }
            };

            string X, Y;

            for (int i = 0; i < colecaoPtr2d.Count; i++)
            {
                X = colecaoPtr2d[i].X.ToString();
                Y = colecaoPtr2d[i].Y.ToString();

                linhas.Add(new CLinha2() { Str1 = X, Str2 = Y });
            }

            return linhas;
        }

        #endregion
    }
}
