/*
 * Static WinForms helpers that enable, disable, check and uncheck controls in a ControlCollection,
 * build context and main menus from enum value arrays and label dictionaries, format today's date
 * and measure the time between two text timestamps. The menu builders walk an enum value array in
 * step with a bool flag array, and ConverteTagParaEnumItemMenuTAG turns the Tag they set back into
 * an enum value. ObtemEstadosControlesEnabledEDisabilita and RestauraEstadoControlesEnabled form a
 * pair: the first records Enabled by Name while disabling the tree, the second writes the values
 * back.
 */
using ArquivosDeDados;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace QualaLor
{
  public class CControlesWF
  {
    /// <summary>
    /// Filled once by the static initializer; its order, as Enum.GetValues returns it, is how the
    /// Portuguese menu builders match flags to items, so flag i refers to vtItemMenu_Pt[i].
    /// </summary>
    public static EnumItemMenuTAG_Pt[] vtItemMenu_Pt = (EnumItemMenuTAG_Pt[])Enum.GetValues(typeof(EnumItemMenuTAG_Pt));

    public static void HabilitarOuDesabilitarColecaoButton(System.Windows.Forms.Control.ControlCollection colecaoControles, bool bHabilitar)
    {
      // Only direct children are visited; Buttons inside panels or group boxes keep their state.
      for (int it = 0; it < colecaoControles.Count; it++)
        if(colecaoControles[it] is Button)
        {
          Button btnControle = colecaoControles[it] as Button;
          btnControle.Enabled = bHabilitar;
        }
    }

    public static void HabilitarOuDesabilitarAlgunsButton(System.Windows.Forms.Control.ControlCollection colecaoControles, bool[] vtboolHabilitar)
    {
      // itBool advances only on Buttons, so vtboolHabilitar holds one flag per Button in
      // collection order; fewer flags than Buttons throws IndexOutOfRangeException, and extra
      // flags are ignored.
      int itBool = 0;

      for (int itControles = 0; itControles < colecaoControles.Count; itControles++)
        if (colecaoControles[itControles] is Button)
        {
          Button btnControle = colecaoControles[itControles] as Button;
          btnControle.Enabled = vtboolHabilitar[itBool++];
        }
    }

    public static bool ChecaMarcaColecaoRadioButton(System.Windows.Forms.Control.ControlCollection controlCollection)
    {
      RadioButton radioButton;
      bool bChecado = false;

      // Returns true at the first checked RadioButton among direct children; no checked
      // RadioButton, or an empty collection, yields false.
      for (int it = 0; it < controlCollection.Count; it++)
      {
        radioButton = controlCollection[it] as RadioButton;

        if (radioButton != null)
          if (radioButton.Checked)
          {
            bChecado = true;

            break;
          }
      }

      return bChecado;
    }

    public static ContextMenuStrip AdicionaMenuDeContexto_Pt(bool[] vtbHabilitarItem, fdToVoid_ObjEventArgs fd)
    {
      ContextMenuStrip contextMenuStrip = new ContextMenuStrip();      
      int itEnum = 0;

      // Enum values past the end of the flag array are skipped, and flags past the last enum value
      // are never read.
      foreach (EnumItemMenuTAG_Pt enumItem in vtItemMenu_Pt)
        if (itEnum < vtbHabilitarItem.Length)
        {
          // Only true flags produce an item, so every added item is enabled; each shares the Click
          // handler fd and carries its enum value as Tag for ConverteTagParaEnumItemMenuTAG.
          if (vtbHabilitarItem[itEnum])
          {
            ToolStripMenuItem toolStripMenuItem = new ToolStripMenuItem() { Tag = enumItem, Text = (string)(CControlesWPF.dicionarioItemMenu_Pt[enumItem]), Enabled = vtbHabilitarItem[itEnum] };
            toolStripMenuItem.Click += new EventHandler(fd);
            contextMenuStrip.Items.Add(toolStripMenuItem);
            
            // A strSinalMenos entry follows each added item unless its flag is the last one: flags
            // {true,false,true} give item0, entry, item2, while {true,true,false} give item0,
            // entry, item1, entry.
            if (itEnum < vtbHabilitarItem.Length - 1)
              contextMenuStrip.Items.Add(CStringMistas.strSinalMenos);
          }

          itEnum++;
        }

      return contextMenuStrip;
    }

    public static ContextMenuStrip AdicionaMenuDeContexto_En(bool[] vtbHabilitarItem, fdToVoid_ObjEventArgs fd)
    {
      ContextMenuStrip contextMenuStrip = new ContextMenuStrip();
      int itEnum = 0;

      // Same flag matching as the Portuguese version, over CControlesWPF.vtItemMenu_En with labels
      // from dicionarioItemMenu_En.
      foreach (EnumItemMenuTAG_En enumItem in CControlesWPF.vtItemMenu_En)
        if (itEnum < vtbHabilitarItem.Length)
        {
          if (vtbHabilitarItem[itEnum])
          {
            ToolStripMenuItem toolStripMenuItem = new ToolStripMenuItem() { Tag = enumItem, Text = (string)(CControlesWPF.dicionarioItemMenu_En[enumItem]), Enabled = vtbHabilitarItem[itEnum] };
            toolStripMenuItem.Click += new EventHandler(fd);
            contextMenuStrip.Items.Add(toolStripMenuItem);

            if (itEnum < vtbHabilitarItem.Length - 1)
              contextMenuStrip.Items.Add(CStringMistas.strSinalMenos);
          }

          itEnum++;
        }

      return contextMenuStrip;
    }

    public static ToolStripMenuItem AdicionaMenuPrincipal(bool[] vtbHabilitarItem, string strNomeItemMenuPai)
    {
      // Unlike the context menus, the drop-down items get no Click handler here.
      ToolStripMenuItem toolStripMenuItem_Pai = new ToolStripMenuItem() { Text = strNomeItemMenuPai };
      int itEnum = 0;
      int itVetorHabilitado = 0;

      foreach (EnumItemMenuTAG_Pt enumItem in vtItemMenu_Pt)
        if (itEnum < vtbHabilitarItem.Length)
        {
          if (vtbHabilitarItem[itEnum])
          {
            ToolStripMenuItem toolStripMenuItem = new ToolStripMenuItem() { Tag = enumItem, Text = (string)(CControlesWPF.dicionarioItemMenu_Pt[enumItem]), Enabled = vtbHabilitarItem[itEnum] };
            toolStripMenuItem_Pai.DropDownItems.Add(toolStripMenuItem);
            itVetorHabilitado++;
          }

          // Separators go by flag index, not per item: after each odd index once any item was
          // added, except after the last flag. Four true flags give item0, item1, entry, item2,
          // item3.
          if (itEnum % 2 != 0 && itVetorHabilitado > 0 && itEnum < vtbHabilitarItem.Length - 1)
            toolStripMenuItem_Pai.DropDownItems.Add(CStringMistas.strSinalMenos);

          itEnum++;
        }

      return toolStripMenuItem_Pai;
    }

    public static string DataAtualPortugues()
    {
      DateTime dataAtual = DateTime.Now;
      // "D2" pads to two digits, so day 5 of month 3 becomes "05/03/" plus the full year.
      string strDia = dataAtual.Day.ToString("D2");
      string strMes = dataAtual.Month.ToString("D2");
      string strAno = dataAtual.Year.ToString();

      return string.Format("{0}/{1}/{2}", strDia, strMes, strAno);
    }

    public static string DataAtualIngles()
    {
      DateTime dataAtual = DateTime.Now;
      int iDia = dataAtual.Day;
      int iMes = dataAtual.Month;
      int iAno = dataAtual.Year;

      // Month first and unpadded: day 5 of month 3 becomes "3/5/" plus the year.
      return string.Format("{0}/{1}/{2}", iMes.ToString(), iDia.ToString(), iAno.ToString());
    }

    public static double DuracaoSimulacaoEGSnrcMinutos(string strInicioSimulacao_DiaMesAno_HorMinSeg, string strFimSimulacao_DiaMesAno_HorMinSeg, char cSeparadorTexto, char cSeparadorStrDiaMesAno, char cSeparadorStrHorMinSeg)
    {
      // Each input must split into at least four fields; field 1 holds day, month, year and field
      // 3 holds hour, minute, second. Non-numeric parts throw FormatException, impossible dates
      // ArgumentOutOfRangeException.
      string[] vtstrInicioSimulacao_DiaMesAno_HorMinSeg = strInicioSimulacao_DiaMesAno_HorMinSeg.Split(cSeparadorTexto);
      string[] vtstrFimSimulacao_DiaMesAno_HorMinSeg = strFimSimulacao_DiaMesAno_HorMinSeg.Split(cSeparadorTexto);
      string[] vtstrInicioSimulacao_DiaMesAno = vtstrInicioSimulacao_DiaMesAno_HorMinSeg[1].Split(cSeparadorStrDiaMesAno);
      string[] vtstrFimSimulacao_DiaMesAno = vtstrFimSimulacao_DiaMesAno_HorMinSeg[1].Split(cSeparadorStrDiaMesAno);
      string[] vtstrInicioSimulacao_HorMinSeg = vtstrInicioSimulacao_DiaMesAno_HorMinSeg[3].Split(cSeparadorStrHorMinSeg);
      string[] vtstrFimSimulacao_HorMinSeg = vtstrFimSimulacao_DiaMesAno_HorMinSeg[3].Split(cSeparadorStrHorMinSeg);
      int iInicioSimulacao_Ano = Convert.ToInt32(vtstrInicioSimulacao_DiaMesAno[2]);
      int iFimSimulacao_Ano = Convert.ToInt32(vtstrFimSimulacao_DiaMesAno[2]);
      int iInicioSimulacao_Mes = Convert.ToInt32(vtstrInicioSimulacao_DiaMesAno[1]);
      int iFimSimulacao_Mes = Convert.ToInt32(vtstrFimSimulacao_DiaMesAno[1]);
      int iInicioSimulacao_Dia = Convert.ToInt32(vtstrInicioSimulacao_DiaMesAno[0]);
      int iFimSimulacao_Dia = Convert.ToInt32(vtstrFimSimulacao_DiaMesAno[0]);
      int iInicioSimulacao_Hora = Convert.ToInt32(vtstrInicioSimulacao_HorMinSeg[0]);
      int iFimSimulacao_Hora = Convert.ToInt32(vtstrFimSimulacao_HorMinSeg[0]);
      int iInicioSimulacao_Minuto = Convert.ToInt32(vtstrInicioSimulacao_HorMinSeg[1]);
      int iFimSimulacao_Minuto = Convert.ToInt32(vtstrFimSimulacao_HorMinSeg[1]);
      int iInicioSimulacao_Segundo = Convert.ToInt32(vtstrInicioSimulacao_HorMinSeg[2]);
      int iFimSimulacao_Segundo = Convert.ToInt32(vtstrFimSimulacao_HorMinSeg[2]);
      DateTime dateTimeInicioSimulacao = new DateTime(iInicioSimulacao_Ano, iInicioSimulacao_Mes, iInicioSimulacao_Dia, iInicioSimulacao_Hora, iInicioSimulacao_Minuto, iInicioSimulacao_Segundo);
      DateTime dateTimeFimSimulacao = new DateTime(iFimSimulacao_Ano, iFimSimulacao_Mes, iFimSimulacao_Dia, iFimSimulacao_Hora, iFimSimulacao_Minuto, iFimSimulacao_Segundo);
      // Fractional and negative when the end precedes the start: 10:30:00 to 12:00:15 on the same
      // day gives 90.25.
      double dDuracaoMin = dateTimeFimSimulacao.Subtract(dateTimeInicioSimulacao).TotalMinutes;
      
      return dDuracaoMin;
    }

    public static double DuracaoSimulacaoEGSnrcHoras(string strInicioSimulacao_DiaMesAno_HorMinSeg, string strFimSimulacao_DiaMesAno_HorMinSeg, char cSeparadorTexto, char cSeparadorStrDiaMesAno, char cSeparadorStrHorMinSeg)
    {
      // Dividing by 60.0 keeps the fraction: 90.25 minutes become about 1.504 hours.
      double dDuracaoHoras = DuracaoSimulacaoEGSnrcMinutos(strInicioSimulacao_DiaMesAno_HorMinSeg, strFimSimulacao_DiaMesAno_HorMinSeg, cSeparadorTexto, cSeparadorStrDiaMesAno, cSeparadorStrHorMinSeg) / 60.0;

      return dDuracaoHoras;
    }

    public static EnumItemMenuTAG_Pt ConverteTagParaEnumItemMenuTAG(object Tag)
    {
      // Works when Tag holds an enum value, as the menu builders set it; Enum.Parse throws
      // ArgumentException for other text, and a null Tag throws before parsing.
      string strTag = Tag.ToString();

      return (EnumItemMenuTAG_Pt)Enum.Parse(typeof(EnumItemMenuTAG_Pt), strTag);      
    }

    // Métodos para desabilitar controles e salvar estados:
    public static SortedList<string, bool> ObtemEstadosControlesEnabled(Control.ControlCollection controlCollection)
    {
      // Records only direct children; SortedList.Add throws ArgumentException if two share a Name.
      SortedList<string, bool> controlStates = new SortedList<string, bool>();

      for (int iControl1 = 0; iControl1 < controlCollection.Count; iControl1++)
      {
        controlStates.Add(controlCollection[iControl1].Name, controlCollection[iControl1].Enabled);
      }

      return controlStates;
    }

    public static SortedList<string, bool> ObtemEstadosControlesEnabledEDisabilita(Control.ControlCollection controlCollection)
    {
      SortedList<string, bool> controlStates = new SortedList<string, bool>();

      for (int iControlCollection = 0; iControlCollection < controlCollection.Count; iControlCollection++)
      {
        // Enabled is read before the control is disabled and before its children are visited,
        // since WinForms reports a child of a disabled parent as disabled; the recursion disables
        // every descendant, and Names must be unique across the whole tree.
        controlStates.Add(controlCollection[iControlCollection].Name, controlCollection[iControlCollection].Enabled);
        
        foreach (KeyValuePair<string, bool> pair in ObtemEstadosControlesEnabledEDisabilita(controlCollection[iControlCollection].Controls))
        {
          controlStates.Add(pair.Key, pair.Value);
        }
        
        controlCollection[iControlCollection].Enabled = false;
      }

      return controlStates;
    }

    public static void RestauraEstadoControlesEnabled(Control.ControlCollection controlCollection, SortedList<string, bool> controlStates)
    {
      for (int i = 0; i < controlCollection.Count; i++)
      {        
        // Controls whose Name is missing from the map keep their state, but their children are
        // still visited, so a map from ObtemEstadosControlesEnabledEDisabilita restores every
        // level.
        if (controlStates.ContainsKey(controlCollection[i].Name))
        {
          controlCollection[i].Enabled = controlStates[controlCollection[i].Name];          
        }

        RestauraEstadoControlesEnabled(controlCollection[i].Controls, controlStates);
      }
    }

    public static void DesabilitaEDesmarcaColecaoRadioButton(Control.ControlCollection controlCollection)
    {
      // The returned state map is discarded, so callers that need to restore Enabled later must
      // record it themselves beforehand.
      ObtemEstadosControlesEnabledEDisabilita(controlCollection);
      DesmarcaColecaoRadioButton(controlCollection);
    }

    public static void DesmarcaColecaoRadioButton(Control.ControlCollection controlCollection)
    {
      RadioButton radioButton;

      for (int it = 0; it < controlCollection.Count; it++)
      {
        radioButton = controlCollection[it] as RadioButton;

        if (radioButton != null)
          radioButton.Checked = false;
      }
    }  
  }
}
