/*
 * Shows a window that plots surface voxel counts against the percentage of seed voxels and lists
 * the same points in a table. The points come either as a ready collection or from a text file
 * whose lines MainWindow parses. Each constructor fills the table, sets both axes from the largest
 * values, raises bDesenhar and draws. After that, every resize of the main grid rebuilds the chart
 * data.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.DataVisualization.Charting;
using System.Windows.Media;
using System.Windows.Shapes;
using Path = System.IO.Path;
using QualaLor;
using System.Windows.Markup;
using System.Windows.Media.Media3D;

namespace BABY
{
  /// <summary>
  /// Interaction logic for GraficoBSC_PercSementes.xaml
  /// </summary>
  public partial class GraficoBSC_PercSementes : Window
  {
    /// <summary>
    /// Stays false until a constructor has stored the points, so a resize cannot draw from an unset
    /// collection.
    /// </summary>
    bool bDesenhar = false;
    private PointCollection colecaoPr2d_XPercSementes_YBSC;

    public GraficoBSC_PercSementes(PointCollection colecaoPr2d_XPercSementes_YBSC)
    {
      InitializeComponent();

      this.colecaoPr2d_XPercSementes_YBSC = colecaoPr2d_XPercSementes_YBSC;

      dataGridSaidaBSCPercSementes2.ItemsSource = PreencheTabela(this.colecaoPr2d_XPercSementes_YBSC);

      // The largest X goes to CGraficos.LimiteSuperiorIntervalo. The X of its result becomes the
      // axis maximum and its Y the tick interval.
      Point limiteSup = CGraficos.LimiteSuperiorIntervalo(CEstatistica.ParametroPosicao(this.colecaoPr2d_XPercSementes_YBSC, true, CEstatistica.Maximo), 10, new Point(5, 10));
      linearAxisX.Maximum = limiteSup.X;
      linearAxisX.Interval = limiteSup.Y;

      limiteSup = CGraficos.LimiteSuperiorIntervalo(CEstatistica.ParametroPosicao(this.colecaoPr2d_XPercSementes_YBSC, false, CEstatistica.Maximo), 10000, new Point(6, 10));
      linearAxisY.Maximum = limiteSup.X;
      linearAxisY.Interval = limiteSup.Y;

      bDesenhar = true;
      CriaGrafico(this.colecaoPr2d_XPercSementes_YBSC);
    }

    public GraficoBSC_PercSementes(string strNomeCompletoArquivoTXT, string strSeparadorDecimais, char cSeparadorFrase)
    {
      InitializeComponent();

      List<string> listaTXT = strNomeCompletoArquivoTXT.ToListString(strSeparadorDecimais);
      string strStr1 = "";
      string strStr2 = "";

      // Scanning starts at the fourth line. strStr1 keeps the first field of the last line
      // containing Semente before the first line containing Superfície. That line's first field
      // becomes strStr2 and ends the scan, and a line with both words sets both. If neither word
      // appears, both strings keep their initial values.
      for (int i = 3; i < listaTXT.Count; i++)
      {
        if (listaTXT[i].Contains("Semente"))
        {
          string[] strSplit = listaTXT[i].Split(cSeparadorFrase);
          strStr1 = strSplit[0];
        }
        if (listaTXT[i].Contains("Superfície"))
        {
          string[] strSplit = listaTXT[i].Split(cSeparadorFrase);
          strStr2 = strSplit[0];

          break;
        }
      }

      // The two labels, the whole line list and both separators go to MainWindow, which builds the
      // points.
      colecaoPr2d_XPercSementes_YBSC = MainWindow.ObterColecaoPtr2dBSCPercSementes(strStr1, strStr2, listaTXT,
                                                                                      strSeparadorDecimais, cSeparadorFrase);

      dataGridSaidaBSCPercSementes2.ItemsSource = PreencheTabela(colecaoPr2d_XPercSementes_YBSC);

      Point limiteSup = CGraficos.LimiteSuperiorIntervalo(CEstatistica.ParametroPosicao(colecaoPr2d_XPercSementes_YBSC, true, CEstatistica.Maximo), 10, new Point(5, 10));
      linearAxisX.Maximum = limiteSup.X;
      linearAxisX.Interval = limiteSup.Y;

      limiteSup = CGraficos.LimiteSuperiorIntervalo(CEstatistica.ParametroPosicao(colecaoPr2d_XPercSementes_YBSC, false, CEstatistica.Maximo), 1000, new Point(6, 10));
      linearAxisY.Maximum = limiteSup.X;
      linearAxisY.Interval = limiteSup.Y;

      bDesenhar = true;
      CriaGrafico(colecaoPr2d_XPercSementes_YBSC);
    }

    #region Eventos

    private void menuItemContextMenu_Click(object sender, RoutedEventArgs e)
    {
      MenuItem menuItem = sender as MenuItem;
      // Tag 0 saves, tag 2 closes and then shuts the application down, and any other value only
      // closes.
      int iTag = Convert.ToInt32(menuItem.Tag);
      if (iTag == 0) //Salvar Como...
      {
        System.Windows.Forms.SaveFileDialog sfd = CIO.CriaSaveFileDialogBMP(EnumImageFormat.PNG,
                                                                             "Salvar Imagem PNG Como...");
        if (sfd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
        {
          CIO.SalvaImagemDeControlePNG(borderGraficoBSCPercSemente, sfd.FileName);
        }
        else return;
      }
      else // Fechar Janela
      {
        this.Close();
        if (iTag == 2) // Fechar Tudo
          Application.Current.Shutdown();
      }
    }

    private void gridPrincipal_SizeChanged(object sender, SizeChangedEventArgs e)
    {
      if (bDesenhar)
        CriaGrafico(colecaoPr2d_XPercSementes_YBSC);
    }

    #endregion

    #region Métodos

    /// <summary>
    /// Each point becomes a KeyValuePair with X as key and Y as value. A new array replaces the
    /// chart's earlier data, and an empty collection gives an empty chart.
    /// </summary>
    void CriaGrafico(PointCollection colecaoPtr2d)
    {
      var graficoBSC = new KeyValuePair<double, double>[colecaoPtr2d.Count];

      for (int i = 0; i < graficoBSC.Length; i++)
      {
        graficoBSC[i] = new KeyValuePair<double, double>(colecaoPtr2d[i].X, colecaoPtr2d[i].Y);
      }

      dvcBSCPercSemente.ItemsSource = graficoBSC;
    }

    /// <summary>
    /// The first row holds the two column titles, then each point follows in order. X and Y are
    /// formatted in the current culture, so the point (12.5, 340) gives 12.5 and 340, or 12,5 under
    /// a comma-decimal culture.
    /// </summary>
    List<CLinha2> PreencheTabela(PointCollection colecaoPtr2d)
    {
      var colecaoTuplas = new List<CLinha2>();

      colecaoTuplas.Add(new CLinha2()
      {
        Str1 = "% de Voxels - Sementes",
        Str2 = "Nº de Voxels de Superfície"
      });

      for (int i = 0; i < colecaoPtr2d.Count; i++)
      {
        string strStr1 = colecaoPtr2d[i].X.ToString();
        string strStr2 = colecaoPtr2d[i].Y.ToString();

        colecaoTuplas.Add(new CLinha2()
        {
          Str1 = strStr1,
          Str2 = strStr2
        });
      }

      return colecaoTuplas;
    }
    
    #endregion
  }
}
