/*
 * Shows a window of three charts, each plotting three point series, one series per input set. The
 * constructor copies nine point collections into fields. It then fixes each chart's X and Y axis
 * maximum and interval from all three of that chart's series, titles the series from three
 * legends, and fills the charts through CriaGraficos. CriaGraficos runs again when the chart
 * border is resized, but only once the constructor has set bDesenhar. A context menu can save the
 * main grid as a PNG image or close the window.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Collections.Generic;
using System.Windows.Media;
using System.Windows.Forms;

using QualaLor;

namespace BABY
{
    public partial class GraficosTresOssos : Window
    {
        /// <summary>
        /// Stays false, its default, until the constructor has assigned all nine collections and
        /// the axes, so chartBorder_SizeChanged skips drawing before that point instead of reading
        /// unassigned collections.
        /// </summary>
        private bool bDesenhar;

        /// <summary>
        /// These are the series of the first set, one for each chart (Colunas, Linhas, Fatias). The
        /// _2 and _3 fields use the same layout for the second and third sets, which are titled by
        /// legends 1 and 2.
        /// </summary>
        private PointCollection colecaoPtr2d_1_Colunas;
        private PointCollection colecaoPtr2d_1_Linhas;
        private PointCollection colecaoPtr2d_1_Fatias;

        private PointCollection colecaoPtr2d_2_Colunas;
        private PointCollection colecaoPtr2d_2_Linhas;
        private PointCollection colecaoPtr2d_2_Fatias;

        private PointCollection colecaoPtr2d_3_Colunas;
        private PointCollection colecaoPtr2d_3_Linhas;
        private PointCollection colecaoPtr2d_3_Fatias;

        /// <summary>
        /// Expects at least three legends and nine collections ordered set by set, each set as
        /// Colunas, Linhas, Fatias: indices 0–2 are set one, 3–5 set two and 6–8 set three. Shorter
        /// arrays throw IndexOutOfRangeException.
        /// </summary>
        public GraficosTresOssos(string[] strsLegendas, PointCollection[] vtColecaoPtr2dDadosGraficos)
        {
            InitializeComponent();

            #region Extraindo Vetor com Dados dos Gráficos
            colecaoPtr2d_1_Colunas = vtColecaoPtr2dDadosGraficos[0];
            colecaoPtr2d_1_Linhas = vtColecaoPtr2dDadosGraficos[1];
            colecaoPtr2d_1_Fatias = vtColecaoPtr2dDadosGraficos[2];

            colecaoPtr2d_2_Colunas = vtColecaoPtr2dDadosGraficos[3];
            colecaoPtr2d_2_Linhas = vtColecaoPtr2dDadosGraficos[4];
            colecaoPtr2d_2_Fatias = vtColecaoPtr2dDadosGraficos[5];

            colecaoPtr2d_3_Colunas = vtColecaoPtr2dDadosGraficos[6];
            colecaoPtr2d_3_Linhas = vtColecaoPtr2dDadosGraficos[7];
            colecaoPtr2d_3_Fatias = vtColecaoPtr2dDadosGraficos[8];
            #endregion

            #region Determinando Valores dos Eixos

            #region Colunas
            // Each axis is sized from all three sets at once, because the three series of a chart
            // share these axes. The flag true feeds the X axis and false the Y axis. The returned
            // point holds the axis maximum in X and the tick interval in Y. The second argument is
            // 10.0 for the Colunas and Fatias X axes, 5.0 for the Linhas X axis and 2.0 for every
            // Y axis.
            Point ptAux = CGraficos.LimiteSuperiorIntervalo(

                CEstatistica.Maximo(
                    CEstatistica.ParametroPosicao(colecaoPtr2d_1_Colunas, true, CEstatistica.Maximo),
                    CEstatistica.ParametroPosicao(colecaoPtr2d_2_Colunas, true, CEstatistica.Maximo),
                    CEstatistica.ParametroPosicao(colecaoPtr2d_3_Colunas, true, CEstatistica.Maximo)),

                10.0, 
                new Point(3, 6)
                );
            linearAxisColunasX.Maximum = ptAux.X;
            linearAxisColunasX.Interval = ptAux.Y;

            ptAux = CGraficos.LimiteSuperiorIntervalo(

                CEstatistica.Maximo(
                    CEstatistica.ParametroPosicao(colecaoPtr2d_1_Colunas, false, CEstatistica.Maximo),
                    CEstatistica.ParametroPosicao(colecaoPtr2d_2_Colunas, false, CEstatistica.Maximo),
                    CEstatistica.ParametroPosicao(colecaoPtr2d_3_Colunas, false, CEstatistica.Maximo)),

                2.0,
                new Point(3, 6)
                );
            linearAxisColunasY.Maximum = ptAux.X;
            linearAxisColunasY.Interval = ptAux.Y;
            #endregion

            #region Linhas
            ptAux = CGraficos.LimiteSuperiorIntervalo(

                    CEstatistica.Maximo(
                        CEstatistica.ParametroPosicao(colecaoPtr2d_1_Linhas, true, CEstatistica.Maximo),
                        CEstatistica.ParametroPosicao(colecaoPtr2d_2_Linhas, true, CEstatistica.Maximo),
                        CEstatistica.ParametroPosicao(colecaoPtr2d_3_Linhas, true, CEstatistica.Maximo)),

                    5.0,
                    new Point(3, 6)
                );
            linearAxisLinhasX.Maximum = ptAux.X;
            linearAxisLinhasX.Interval = ptAux.Y;

            ptAux = CGraficos.LimiteSuperiorIntervalo(

                    CEstatistica.Maximo(
                        CEstatistica.ParametroPosicao(colecaoPtr2d_1_Linhas, false, CEstatistica.Maximo),
                        CEstatistica.ParametroPosicao(colecaoPtr2d_2_Linhas, false, CEstatistica.Maximo),
                        CEstatistica.ParametroPosicao(colecaoPtr2d_3_Linhas, false, CEstatistica.Maximo)),

                    2.0,
                    new Point(3, 6)
                );
            linearAxisLinhasY.Maximum = ptAux.X;
            linearAxisLinhasY.Interval = ptAux.Y;
            #endregion

            #region Fatias
            ptAux = CGraficos.LimiteSuperiorIntervalo(

                CEstatistica.Maximo(
                    CEstatistica.ParametroPosicao(colecaoPtr2d_1_Fatias, true, CEstatistica.Maximo),
                    CEstatistica.ParametroPosicao(colecaoPtr2d_2_Fatias, true, CEstatistica.Maximo),
                    CEstatistica.ParametroPosicao(colecaoPtr2d_3_Fatias, true, CEstatistica.Maximo)),

                10.0,
                new Point(3, 6)
                );
            linearAxisFatiasX.Maximum = ptAux.X;
            linearAxisFatiasX.Interval = ptAux.Y;

            ptAux = CGraficos.LimiteSuperiorIntervalo(

                CEstatistica.Maximo(
                    CEstatistica.ParametroPosicao(colecaoPtr2d_1_Fatias, false, CEstatistica.Maximo),
                    CEstatistica.ParametroPosicao(colecaoPtr2d_2_Fatias, false, CEstatistica.Maximo),
                    CEstatistica.ParametroPosicao(colecaoPtr2d_3_Fatias, false, CEstatistica.Maximo)),

                2.0,
                new Point(3, 6)
                );
            linearAxisFatiasY.Maximum = ptAux.X;
            linearAxisFatiasY.Interval = ptAux.Y;
            #endregion
            #endregion

            #region Determinando Legendas
            // The same three legends title the matching series in every chart, so index 0 names
            // set one in Colunas, Linhas and Fatias alike.
            dvcFDPColunas1.Title = strsLegendas[0];
            dvcFDPColunas2.Title = strsLegendas[1];
            dvcFDPColunas3.Title = strsLegendas[2];

            dvcFDPLinhas1.Title = strsLegendas[0];
            dvcFDPLinhas2.Title = strsLegendas[1];
            dvcFDPLinhas3.Title = strsLegendas[2];

            dvcFDPFatias1.Title = strsLegendas[0];
            dvcFDPFatias2.Title = strsLegendas[1];
            dvcFDPFatias3.Title = strsLegendas[2];
            #endregion

            #region Determinando Pontos dos Gráficos
            // Set just before the first draw, so any later resize redraws with the axes and titles
            // already in place.
            bDesenhar = true;
            CriaGraficos();
            #endregion
        }

        #region ContextMenu e seus Comandos
        /// <summary>
        /// Dispatches on the MenuItem's Tag: 0 saves a PNG, 1 closes the window, and any other
        /// number does nothing. Convert.ToInt32 turns a null Tag into 0, so an item without a Tag
        /// acts as the save command.
        /// </summary>
        private void menuItemContextMenu_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Controls.MenuItem menuItemTemp = sender as System.Windows.Controls.MenuItem;
            int i32IDcmd = Convert.ToInt32(menuItemTemp.Tag);

            if (i32IDcmd == 0)
            {
                // This is the Windows Forms dialog, which is why the result is compared with
                // System.Windows.Forms.DialogResult.OK and not a WPF nullable bool.
                SaveFileDialog saveFileDialogTemp = CIO.CriaSaveFileDialogBMP(EnumImageFormat.PNG, "Salvar Imagem PNG Como...");
                DialogResult dialogResult = saveFileDialogTemp.ShowDialog();

                // Cancelling or closing the dialog returns without writing anything; on OK,
                // gridPrincipal is rendered to the chosen file name.
                if (dialogResult == System.Windows.Forms.DialogResult.OK)
                    CIO.SalvaImagemDeControlePNG(gridPrincipal, saveFileDialogTemp.FileName);
                else
                    return;
            }
            else if (i32IDcmd == 1)
                this.Close();
        }
        #endregion
        /// <summary>
        /// Rebuilds every series' ItemsSource on resize, but only after construction has finished,
        /// as bDesenhar guards.
        /// </summary>
        private void chartBorder_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (bDesenhar)
                CriaGraficos();
        }

        /// <summary>
        /// Rebuilds all nine series the same way. Each Point becomes a KeyValuePair with X as the
        /// key and Y as the value, so (1.5, 0.2) gives key 1.5 and value 0.2. A fresh array is
        /// assigned each time, so each series gets a new ItemsSource. An empty collection yields an
        /// empty array and an empty series. The source collections are only read.
        /// </summary>
        private void CriaGraficos()
        {
            #region Criando FDP Colunas
            // kvpTemp is reused as a variable, but every assignment creates a new array, so series
            // already assigned keep their own data.
            KeyValuePair<double, double>[] kvpTemp = new KeyValuePair<double, double>[colecaoPtr2d_1_Colunas.Count];
            for (int i = 0; i < kvpTemp.Length; i++)
                kvpTemp[i] = new KeyValuePair<double, double>(colecaoPtr2d_1_Colunas[i].X, colecaoPtr2d_1_Colunas[i].Y);
            dvcFDPColunas1.ItemsSource = kvpTemp;

            kvpTemp = new KeyValuePair<double, double>[colecaoPtr2d_2_Colunas.Count];
            for (int i = 0; i < kvpTemp.Length; i++)
                kvpTemp[i] = new KeyValuePair<double, double>(colecaoPtr2d_2_Colunas[i].X, colecaoPtr2d_2_Colunas[i].Y);
            dvcFDPColunas2.ItemsSource = kvpTemp;

            kvpTemp = new KeyValuePair<double, double>[colecaoPtr2d_3_Colunas.Count];
            for (int i = 0; i < kvpTemp.Length; i++)
                kvpTemp[i] = new KeyValuePair<double, double>(colecaoPtr2d_3_Colunas[i].X, colecaoPtr2d_3_Colunas[i].Y);
            dvcFDPColunas3.ItemsSource = kvpTemp;
            #endregion

            #region Criando FDP Linhas
            // Same conversion for the Linhas chart, in the order set one, two, three, matching the
            // titles given in the constructor.
            kvpTemp = new KeyValuePair<double, double>[colecaoPtr2d_1_Linhas.Count];
            for (int i = 0; i < kvpTemp.Length; i++)
                kvpTemp[i] = new KeyValuePair<double, double>(colecaoPtr2d_1_Linhas[i].X, colecaoPtr2d_1_Linhas[i].Y);
            dvcFDPLinhas1.ItemsSource = kvpTemp;

            kvpTemp = new KeyValuePair<double, double>[colecaoPtr2d_2_Linhas.Count];
            for (int i = 0; i < kvpTemp.Length; i++)
                kvpTemp[i] = new KeyValuePair<double, double>(colecaoPtr2d_2_Linhas[i].X, colecaoPtr2d_2_Linhas[i].Y);
            dvcFDPLinhas2.ItemsSource = kvpTemp;

            kvpTemp = new KeyValuePair<double, double>[colecaoPtr2d_3_Linhas.Count];
            for (int i = 0; i < kvpTemp.Length; i++)
                kvpTemp[i] = new KeyValuePair<double, double>(colecaoPtr2d_3_Linhas[i].X, colecaoPtr2d_3_Linhas[i].Y);
            dvcFDPLinhas3.ItemsSource = kvpTemp;
            #endregion

            #region Criando FDP Fatias
            // Same conversion for the Fatias chart. Axis limits are not recomputed here, so
            // resizing redraws the points on the axes fixed in the constructor.
            kvpTemp = new KeyValuePair<double, double>[colecaoPtr2d_1_Fatias.Count];
            for (int i = 0; i < kvpTemp.Length; i++)
                kvpTemp[i] = new KeyValuePair<double, double>(colecaoPtr2d_1_Fatias[i].X, colecaoPtr2d_1_Fatias[i].Y);
            dvcFDPFatias1.ItemsSource = kvpTemp;

            kvpTemp = new KeyValuePair<double, double>[colecaoPtr2d_2_Fatias.Count];
            for (int i = 0; i < kvpTemp.Length; i++)
                kvpTemp[i] = new KeyValuePair<double, double>(colecaoPtr2d_2_Fatias[i].X, colecaoPtr2d_2_Fatias[i].Y);
            dvcFDPFatias2.ItemsSource = kvpTemp;

            kvpTemp = new KeyValuePair<double, double>[colecaoPtr2d_3_Fatias.Count];
            for (int i = 0; i < kvpTemp.Length; i++)
                kvpTemp[i] = new KeyValuePair<double, double>(colecaoPtr2d_3_Fatias[i].X, colecaoPtr2d_3_Fatias[i].Y);
            dvcFDPFatias3.ItemsSource = kvpTemp;
            #endregion
        }
    }
}
