/*
 * Shows one two-series column chart and a table built from selected CLinha10 rows, together with
 * the value R in a text box. The constructor copies five fields of each row into a CLinha5 table,
 * reads the table back, parses three of its fields as integers into points, and charts Y as the
 * Data series and Z as the Sid series under labels made from X. The context-menu handler and the
 * LayoutUpdated handler share the bAtualizarLayout flag.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Media3D;

namespace QualaLor
{
    public partial class DE_DistribuicaoVoxelsDataSid : Window
    {
        private bool bDesenhar = false; 
        /// <summary>
        /// Raised by the context-menu handler and cleared by Grid_LayoutUpdated when it acts.
        /// </summary>
        private bool bAtualizarLayout = false;

        public DE_DistribuicaoVoxelsDataSid(Size szrJanelaPrincipal, double R, List<CLinha10> listaDadosSelecionados)
        {
            InitializeComponent();

            // The window takes 90% of the main width and 60% of its height, and the chart box 85%
            // of that height, e.g. 1000 x 800 gives 900 x 480 and a 408 chart box.
            this.Width = 0.9 * szrJanelaPrincipal.Width;
            this.Height = 0.6 * szrJanelaPrincipal.Height;
            groupboxGrafico.Height = 0.85 * this.Height;

            ContextMenu = CControlesWPF.AdicionaMenuDeContextoWPF_Pt(new bool[] { true, true, true, true, true }, MenuItemContextMenu_Click);

            // R is formatted with argument 10 before display.
            textboxR.Text = CStringMistas.ToString_Fn(R, 10);
            dataGridVoxels5.ItemsSource = PreencheTabelaVoxels(listaDadosSelecionados);
            // Reads back the list just bound; PreencheTabelaVoxels returns a List<CLinha5>, so the
            // `as` cast yields it rather than null.
            List<CLinha5> listaCLinha5 = dataGridVoxels5.ItemsSource as List<CLinha5>;

            // Criação dos gráficos em uma chamada
            CPoint3DCollection vtColecaoPtr3d_IdDataSid = ObtemColecaoPtr3dGraficos(listaCLinha5);
            CriaGraficoDuasColunas(vtColecaoPtr3d_IdDataSid);
        }

        private void MenuItemContextMenu_Click(object sender, RoutedEventArgs e)
        {
            if (sender is MenuItem)
            {
                // Here the menu acts on the chart's group box, and the layout flag is raised only
                // for menu-item senders.
                CControlesMistos.MenuMisto(groupboxGrafico, this, sender);
                bAtualizarLayout = true;
            }
        }

        private void Grid_LayoutUpdated(object sender, EventArgs e)
        {
            // Runs only with both flags set; the request is cleared before switching to Maximized
            // and back to Normal.
            if (bDesenhar && bAtualizarLayout)
            {
                bAtualizarLayout = false;
                WindowState = WindowState.Maximized;
                WindowState = WindowState.Normal;
            }
        }

        /// <summary>
        /// Copies Str01 and Str02, then Str04 to Str06 into Str3 to Str5, in input order; an empty
        /// input gives an empty list.
        /// </summary>
        private List<CLinha5> PreencheTabelaVoxels(List<CLinha10> listaStrDadosSelecionados)
        {
            CLinha5 CLinha5;
            List<CLinha5> listaCLinha5 = new List<CLinha5>();
            CLinha10 listaStr;
            for (int i = 0; i < listaStrDadosSelecionados.Count; i++)
            {
                listaStr = listaStrDadosSelecionados[i];
                CLinha5 = new CLinha5()
                {
                    Str1 = listaStr.Str01,
                    Str2 = listaStr.Str02,
                    Str3 = listaStr.Str04,
                    Str4 = listaStr.Str05,
                    Str5 = listaStr.Str06
                };
                listaCLinha5.Add(CLinha5);
            }
            return listaCLinha5;
        }

        private CPoint3DCollection ObtemColecaoPtr3dGraficos(List<CLinha5> listaCLinha5DadosEntrada)
        {
            CPoint3DCollection vtColecaoPtr3d_IdData = new CPoint3DCollection();

            // Points come from integer parses, so a row with 7, 3 and 4 in Str1, Str3 and Str4
            // becomes (7, 3, 4); Str2 and Str5 appear only in the table.
            int x, y, z;
            CLinha5 CLinha5;
            for (int i = 0; i < listaCLinha5DadosEntrada.Count; i++)
            {
                CLinha5 = listaCLinha5DadosEntrada[i];
                x = CConverteMistas.ToInt(CLinha5.Str1);
                y = CConverteMistas.ToInt(CLinha5.Str3);
                z = CConverteMistas.ToInt(CLinha5.Str4);
                vtColecaoPtr3d_IdData.Add(new Point3D(x, y, z));
            }
            return vtColecaoPtr3d_IdData;
        }

        private void CriaGraficoDuasColunas(CPoint3DCollection colecaoPtr3d_IdDataSid)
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
                // The integer X becomes the shared label of both columns at index i, formatted
                // with argument 3.
                strx = CStringMistas.ToString_Dn(x, 3);
                vtKVP_VoxelData[i] = new KeyValuePair<string, double>(strx, y);
                vtKVP_VoxelSid[i] = new KeyValuePair<string, double>(strx, z);
            }
            // A bound source is cleared before the new array is set, so each series is emptied
            // before the new points are read.
            if (dvcData.ItemsSource != null)
                dvcData.ItemsSource = null;
            dvcData.ItemsSource = vtKVP_VoxelData;

            if (dvcSid.ItemsSource != null)
                dvcSid.ItemsSource = null;
            dvcSid.ItemsSource = vtKVP_VoxelSid;
        }
    }
}
