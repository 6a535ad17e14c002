/*
 * Shows two column charts and three tables for a list of selected rows: the constructor sizes the
 * window, binds the error-function and parameter lists directly, and copies six fields of each
 * CLinha10 row into a CLinha6 table. That table is then read back and converted into two
 * collections of (x, y, z) points, one per chart, which CriaGraficoDuasColunas splits into a Data
 * series from Y and a Sid series from Z. The context menu and the LayoutUpdated handler
 * communicate through the bAtualizarLayout flag.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Media3D;

using DataVisualization = System.Windows.Controls.DataVisualization;

namespace QualaLor
{
    public partial class DE_DistribuicaoDosesDataSid : Window
    {
        private readonly bool bDesenhar = false;
        /// <summary>
        /// Set by the context-menu handler and cleared by Grid_LayoutUpdated once it has acted, so
        /// each menu click leads to at most one window-state toggle.
        /// </summary>
        private bool bAtualizarLayout = false;

        public DE_DistribuicaoDosesDataSid(Size szrJanelaPrincipal, List<CLinha2> listaCLinha2FuncoesDeErro, 
            List<CLinha4> listaCLinha4Parametros, List<CLinha10> listaCLinha10DadosSelecionados)
        {
            InitializeComponent();
            
            // Sizes are fractions of the main window, e.g. a 1000 x 800 main window gives a 900 x
            // 720 window, chart boxes of 324 each, a CLinha6 table box of 252 and a parameter box
            // of 216.
            this.Width = 0.90 * szrJanelaPrincipal.Width;
            this.Height = 0.90 * szrJanelaPrincipal.Height;
            groupboxGraficoDose.Height = 0.45 * this.Height;
            groupboxGraficoCV.Height = groupboxGraficoDose.Height;
            groupboxTabela6.Height = 0.35 * this.Height;
            groupboxTabela4.Height = 0.30 * this.Height;

            ContextMenu = CControlesWPF.AdicionaMenuDeContextoWPF_Pt(new bool[] { true, true, true, true, true }, MenuItemContextMenu_Click);

            dataGridDoses2.ItemsSource = listaCLinha2FuncoesDeErro;

            dataGridDoses6.ItemsSource = PreencheTabelaVoxels(listaCLinha10DadosSelecionados);
            dataGridInfo4.ItemsSource = listaCLinha4Parametros;

            // Reads back the list just bound; the cast works because PreencheTabelaVoxels returns
            // a List<CLinha6>, and `as` would yield null for any other type.
            List<CLinha6> listaCLinha6DadosSelecionados = dataGridDoses6.ItemsSource as List<CLinha6>;

            // Criação dos gráficos em uma chamada
            CPoint3DCollection[] vtColecaoPtr3d_IdDataSid = ObtemColecaoPtr3dGraficos(listaCLinha6DadosSelecionados);
            CriaDoisGraficoDuasColunas(vtColecaoPtr3d_IdDataSid);
        }

        private void MenuItemContextMenu_Click(object sender, RoutedEventArgs e)
        {
            // Only menu items are handled, and the layout flag is raised only after MenuMisto has
            // acted on the charts panel.
            if (sender is MenuItem)
            {
                CControlesMistos.MenuMisto(stackpanelGraficos, this, sender);
                bAtualizarLayout = true;
            }
        }

        private void Grid_LayoutUpdated(object sender, EventArgs e)
        {
            // Acts only when both flags are set; it clears the request first, then switches to
            // Maximized and back, so the window ends at Normal state.
            if (bDesenhar && bAtualizarLayout)
            {
                bAtualizarLayout = false;
                WindowState = WindowState.Maximized;
                WindowState = WindowState.Normal;
            }
        }

        /// <summary>
        /// Keeps Str01 and Str02 and takes Str07 to Str10 into Str3 to Str6, preserving the row
        /// order; an empty input gives an empty list.
        /// </summary>
        private List<CLinha6> PreencheTabelaVoxels(List<CLinha10> listaStrDadosSelecionados)
        {
            CLinha6 CLinha6;
            List<CLinha6> listaCLinha6 = new List<CLinha6>();
            CLinha10 listaStr;
            for (int i = 0; i < listaStrDadosSelecionados.Count; i++)
            {
                listaStr = listaStrDadosSelecionados[i];
                CLinha6 = new CLinha6()
                {
                    Str1 = listaStr.Str01,
                    Str2 = listaStr.Str02,
                    Str3 = listaStr.Str07,
                    Str4 = listaStr.Str08,
                    Str5 = listaStr.Str09,
                    Str6 = listaStr.Str10
                };
                listaCLinha6.Add(CLinha6);
            }
            return listaCLinha6;
        }

        private CPoint3DCollection[] ObtemColecaoPtr3dGraficos(List<CLinha6> listaCLinha6DadosEntrada)
        {
            // Element 0 collects the points for the dose charts and element 1 those for the CV
            // charts.
            CPoint3DCollection[] vtColecaoPtr3d_IdDataSid = CPoint3DCollection.CriaInicializaArray1D_CPoint3DCollection(2);

            double x, y, z;
            CLinha6 CLinha6;
            string strFormatacao = CStringMistas.StrFn(3);

            for (int i = 0; i < listaCLinha6DadosEntrada.Count; i++)
            {
                CLinha6 = listaCLinha6DadosEntrada[i];

                // The same x, parsed from Str1, labels both series of a row; a row holding 5, a,
                // b, c, d in Str1 and Str3 to Str6 gives (5, a, b) in element 0 and (5, c, d) in
                // element 1.
                x = CConverteMistas.ToDouble(CLinha6.Str1);

                y = CConverteMistas.ToDoubleFn(CLinha6.Str3, strFormatacao);
                z = CConverteMistas.ToDoubleFn(CLinha6.Str4, strFormatacao);
                vtColecaoPtr3d_IdDataSid[0].Add(new Point3D(x, y, z));

                y = CConverteMistas.ToDoubleFn(CLinha6.Str5, strFormatacao);
                z = CConverteMistas.ToDoubleFn(CLinha6.Str6, strFormatacao);
                vtColecaoPtr3d_IdDataSid[1].Add(new Point3D(x, y, z));
            }
            return vtColecaoPtr3d_IdDataSid;
        }

        private void CriaDoisGraficoDuasColunas(CPoint3DCollection[] vtColecaoPtr3d_IdDataSid)
        {
            // Each collection fills one pair of column series, so the two charts share their x
            // labels row for row.
            CriaGraficoDuasColunas(vtColecaoPtr3d_IdDataSid[0], ref dvcDoseData, ref dvcDoseSid);
            CriaGraficoDuasColunas(vtColecaoPtr3d_IdDataSid[1], ref dvcCVData, ref dvcCVSid);
        }

        /// <summary>
        /// The series are passed by ref, but only their ItemsSource is replaced; the fields
        /// themselves are not reassigned.
        /// </summary>
        private void CriaGraficoDuasColunas(CPoint3DCollection colecaoPtr3d_IdDataSid, ref DataVisualization.Charting.ColumnSeries dcvData, ref DataVisualization.Charting.ColumnSeries dcvSid)
        {
            KeyValuePair<string, double>[] vtKVP_VoxelData = new KeyValuePair<string, double>[colecaoPtr3d_IdDataSid.Count];
            KeyValuePair<string, double>[] vtKVP_VoxelSid = new KeyValuePair<string, double>[colecaoPtr3d_IdDataSid.Count];
            double x, y, z;
            string strx;
            for (int i = 0; i < colecaoPtr3d_IdDataSid.Count; i++)
            {
                x = colecaoPtr3d_IdDataSid[i].X;
                y = colecaoPtr3d_IdDataSid[i].Y;
                z = colecaoPtr3d_IdDataSid[i].Z;
                // The x label is formatted with precision argument 3, and the Data and Sid arrays
                // get the same label at the same index.
                strx = CStringMistas.ToString_Dn(x, 3);
                vtKVP_VoxelData[i] = new KeyValuePair<string, double>(strx, y);
                vtKVP_VoxelSid[i] = new KeyValuePair<string, double>(strx, z);
            }
            // A source that is already bound is cleared before the new array is assigned, so the
            // series passes through an empty state before reading the new points.
            if (dcvData.ItemsSource != null)
                dcvData.ItemsSource = null;
            dcvData.ItemsSource = vtKVP_VoxelData;

            if (dcvSid.ItemsSource != null)
                dcvSid.ItemsSource = null;
            dcvSid.ItemsSource = vtKVP_VoxelSid;
        }
    }
}
