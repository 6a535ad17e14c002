/*
 * Shows a window comparing two data sets in three chart pairs, for columns, rows and slices. The
 * constructor takes six point collections in a fixed order plus two titles. It scales each pair's
 * X and Y axes from the largest values across both sets of that pair, titles the charts and draws
 * them. Afterwards bDesenhar lets each resize of the chart border redraw all six charts. The
 * context menu saves the main grid as a PNG or closes the window.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.DataVisualization.Charting;
using QualaLor;
using System.Windows.Media;

namespace BABY
{
  /// <summary>
  /// Interaction logic for GraficosDoisOssos.xaml
  /// </summary>
  public partial class GraficosDoisOssos : Window
  {
    /// <summary>
    /// Set only at the end of the constructor, so chartBorder_SizeChanged does not draw while the
    /// collections are still unset.
    /// </summary>
    bool bDesenhar;

    /// <summary>
    /// Fields marked _1_ hold the first data set and _2_ the second. Each is plotted by the chart
    /// whose name ends in the matching digit.
    /// </summary>
    PointCollection colecaoPtr2d_1_Colunas;
    PointCollection colecaoPtr2d_1_Linhas;
    PointCollection colecaoPtr2d_1_Fatias;
    PointCollection colecaoPtr2d_2_Colunas;
    PointCollection colecaoPtr2d_2_Linhas;
    PointCollection colecaoPtr2d_2_Fatias;

    #region Construtores

    /// <summary>
    /// vtColecaoPtr2dDadosGraficos needs at least six entries: indices 0 to 2 are the columns, rows
    /// and slices of the first set, and 3 to 5 the same for the second. strsLegendas needs at least
    /// two entries.
    /// </summary>
    public GraficosDoisOssos(string[] strsLegendas, PointCollection[] vtColecaoPtr2dDadosGraficos)
    {
      InitializeComponent();

      this.colecaoPtr2d_1_Colunas = vtColecaoPtr2dDadosGraficos[0];
      this.colecaoPtr2d_1_Linhas = vtColecaoPtr2dDadosGraficos[1];
      this.colecaoPtr2d_1_Fatias = vtColecaoPtr2dDadosGraficos[2];
      this.colecaoPtr2d_2_Colunas = vtColecaoPtr2dDadosGraficos[3];
      this.colecaoPtr2d_2_Linhas = vtColecaoPtr2dDadosGraficos[4];
      this.colecaoPtr2d_2_Fatias = vtColecaoPtr2dDadosGraficos[5];

      #region Colunas

      // ParametroPosicao runs on the first set with the second and Math.Max, so one maximum spans
      // both sets and one axis setting covers both column charts. X passes 10 and Y passes 2 to
      // LimiteSuperiorIntervalo. The X of the result is the axis maximum and its Y the interval.
      Point limiteSup = CGraficos.LimiteSuperiorIntervalo(this.colecaoPtr2d_1_Colunas.
        ParametroPosicao(this.colecaoPtr2d_2_Colunas,
        true, CEstatistica.Maximo, Math.Max), 10, new Point(3, 6));
      linearAxisColunasX.Maximum = limiteSup.X;
      linearAxisColunasX.Interval = limiteSup.Y;

      limiteSup = CGraficos.LimiteSuperiorIntervalo(this.colecaoPtr2d_1_Colunas.
        ParametroPosicao(this.colecaoPtr2d_2_Colunas,
        false, CEstatistica.Maximo, Math.Max), 2, new Point(3, 6));
      linearAxisColunasY.Maximum = limiteSup.X;
      linearAxisColunasY.Interval = limiteSup.Y;

      #endregion

      #region Linhas

      // Rows repeat the column scaling with their own collections and axes.
      limiteSup = CGraficos.LimiteSuperiorIntervalo(this.colecaoPtr2d_1_Linhas.
        ParametroPosicao(this.colecaoPtr2d_2_Linhas,
        true, CEstatistica.Maximo, Math.Max), 10, new Point(3, 6));
      linearAxisLinhasX.Maximum = limiteSup.X;
      linearAxisLinhasX.Interval = limiteSup.Y;

      limiteSup = CGraficos.LimiteSuperiorIntervalo(this.colecaoPtr2d_1_Linhas.
        ParametroPosicao(this.colecaoPtr2d_2_Linhas,
        false, CEstatistica.Maximo, Math.Max), 2, new Point(3, 6));
      linearAxisLinhasY.Maximum = limiteSup.X;
      linearAxisLinhasY.Interval = limiteSup.Y;

      #endregion

      #region Fatias

      // Slices repeat the same scaling with the slice collections and axes.
      limiteSup = CGraficos.LimiteSuperiorIntervalo(this.colecaoPtr2d_1_Fatias.
        ParametroPosicao(this.colecaoPtr2d_2_Fatias,
        true, CEstatistica.Maximo, Math.Max), 10, new Point(3, 6));
      linearAxisFatiasX.Maximum = limiteSup.X;
      linearAxisFatiasX.Interval = limiteSup.Y;

      limiteSup = CGraficos.LimiteSuperiorIntervalo(this.colecaoPtr2d_1_Fatias.
        ParametroPosicao(this.colecaoPtr2d_2_Fatias,
        false, CEstatistica.Maximo, Math.Max), 2, new Point(3, 6));
      linearAxisFatiasY.Maximum = limiteSup.X;
      linearAxisFatiasY.Interval = limiteSup.Y;

      #endregion

      // Title 0 labels the first chart of every pair and title 1 the second.
      dvcFDPColunas1.Title = strsLegendas[0];
      dvcFDPColunas2.Title = strsLegendas[1];

      dvcFDPLinhas1.Title = strsLegendas[0];
      dvcFDPLinhas2.Title = strsLegendas[1];

      dvcFDPFatias1.Title = strsLegendas[0];
      dvcFDPFatias2.Title = strsLegendas[1];

      bDesenhar = true;
      CriaGraficos();
    }

    #endregion

    #region Eventos

    private void menuItemContextMenu_Click(object sender, RoutedEventArgs e)
    {
      MenuItem menuItem = sender as MenuItem;
      // Tag 0 saves and tag 1 closes, while any other tag does nothing.
      int iTag = Convert.ToInt32(menuItem.Tag);
      if (iTag == 0) //Salvar Como...
      {
        System.Windows.Forms.SaveFileDialog sfd = CIO.CriaSaveFileDialogBMP(
          EnumImageFormat.PNG, "Salvar Imagem PNG Como...");
        if (sfd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
        {
          // The whole main grid is written to the chosen file, and layout is updated after the
          // capture.
          CIO.SalvaImagemDeControlePNG(gridPrincipal, sfd.FileName);
          this.UpdateLayout();
        }
        else return;
      }
      else if (iTag == 1) // Fechar Janela
      {
        this.Close();
      }
    }

    /// <summary>
    /// Redraws all six charts on each border resize once the constructor has finished.
    /// </summary>
    private void chartBorder_SizeChanged(object sender, SizeChangedEventArgs e)
    {
      if (bDesenhar)
        CriaGraficos();
    }
    #endregion

    #region Métodos

    /// <summary>
    /// Converts each of the six collections in turn to a KeyValuePair array, with X as key and Y as
    /// value, and hands it to its chart. A fresh array per call replaces the previous data. All six
    /// collections must be set, since the order here is first set then second set for columns, rows
    /// and slices.
    /// </summary>
    private void CriaGraficos()
    {
      var colunas1 = new KeyValuePair<double, double>[colecaoPtr2d_1_Colunas.Count];

      for (int i = 0; i < colunas1.Length; i++)
      {
        colunas1[i] = new KeyValuePair<double, double>(colecaoPtr2d_1_Colunas[i].X, colecaoPtr2d_1_Colunas[i].Y);
      }

      dvcFDPColunas1.ItemsSource = colunas1;

      var colunas2 = new KeyValuePair<double, double>[colecaoPtr2d_2_Colunas.Count];

      for (int i = 0; i < colunas2.Length; i++)
      {
        colunas2[i] = new KeyValuePair<double, double>(colecaoPtr2d_2_Colunas[i].X, colecaoPtr2d_2_Colunas[i].Y);
      }
      dvcFDPColunas2.ItemsSource = colunas2;

      var linhas1 = new KeyValuePair<double, double>[colecaoPtr2d_1_Linhas.Count];

      for (int i = 0; i < linhas1.Length; i++)
      {
        linhas1[i] = new KeyValuePair<double, double>(colecaoPtr2d_1_Linhas[i].X, colecaoPtr2d_1_Linhas[i].Y);
      }

      dvcFDPLinhas1.ItemsSource = linhas1;

      var linhas2 = new KeyValuePair<double, double>[colecaoPtr2d_2_Linhas.Count];

      for (int i = 0; i < linhas2.Length; i++)
      {
        linhas2[i] = new KeyValuePair<double, double>(colecaoPtr2d_2_Linhas[i].X, colecaoPtr2d_2_Linhas[i].Y);
      }
      dvcFDPLinhas2.ItemsSource = linhas2;

      var fatias1 = new KeyValuePair<double, double>[colecaoPtr2d_1_Fatias.Count];

      for (int i = 0; i < fatias1.Length; i++)
      {
        fatias1[i] = new KeyValuePair<double, double>(colecaoPtr2d_1_Fatias[i].X, colecaoPtr2d_1_Fatias[i].Y);
      }

      dvcFDPFatias1.ItemsSource = fatias1;

      // The second set's slices are converted last, completing the six charts.
      var fatias2 = new KeyValuePair<double, double>[colecaoPtr2d_2_Fatias.Count];

      for (int i = 0; i < fatias2.Length; i++)
      {
        fatias2[i] = new KeyValuePair<double, double>(colecaoPtr2d_2_Fatias[i].X, colecaoPtr2d_2_Fatias[i].Y);
      }
      dvcFDPFatias2.ItemsSource = fatias2;
    }
    
    #endregion
  }
}
