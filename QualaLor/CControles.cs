/*
 * Static helpers shared by the program's WinForms and WPF windows. They build localized menus from
 * enum values and enable flags, save, disable and restore the Enabled state of WinForms control
 * trees, clear and check radio buttons and text boxes, and turn simulation start and end stamps
 * into a duration. They also copy grid and list contents to the clipboard, lay out and read square
 * grids of TextBoxes for a matrix A and vectors b and x, render WPF elements to PNG or JPEG
 * encoders, and slice bitmaps into printable pages. The three menu builders share the static enum
 * arrays and description dictionaries declared partway down the class.
 * ObtemEstadosControlesEnabledEDisabilita returns the SortedList that
 * RestauraEstadoControlesEnabled later needs, and the TextBox grid builders add children row by
 * row, an order the fill and read methods rely on.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.Windows.Media;
using Forms = System.Windows.Forms;
using System.Text;
using System.Globalization;

namespace QualaLor
{
    public partial class CControles
    {
        /// <summary>
        /// Builds a top-level menu whose dropdown holds one item per true flag, pairing flag k with
        /// the k-th value of vtItemMenu_Pt. The loop stops at whichever runs out first, so extra
        /// flags or extra enum values are ignored. A false flag drops the item entirely rather than
        /// showing it disabled, so item positions in the dropdown do not match flag positions.
        /// </summary>
        public static Forms.ToolStripMenuItem AdicionaMenuPrincipal(bool[] vtbHabilitarItem, string strNomeItemMenuPai)
        {
            // The caller's string becomes the visible text of the parent entry; only its
            // DropDownItems are filled below.
            Forms.ToolStripMenuItem  meuMenu = new Forms.ToolStripMenuItem {Text = strNomeItemMenuPai };

            // nConBi is the flag index and advances in step with the enum loop; cont counts items
            // actually added, so a separator is never placed before the first real item.
            int nConBi = 0;
            int cont = 0;
            foreach (EnumItemMenuTAG_Pt iEnumTAG in vtItemMenu_Pt)
            {
                if (nConBi < vtbHabilitarItem.Length)
                {
                    if (vtbHabilitarItem[nConBi])
                    {
                        // Enabled is always true at this point because the block only runs for a
                        // true flag. The Tag keeps the enum value, so a click handler can recover
                        // it with ConverteTagParaEnumItemMenuTAG.
                        Forms.ToolStripMenuItem item = new Forms.ToolStripMenuItem
                        {
                            Tag = iEnumTAG,
                            Text = dicionarioItemMenu_Pt[iEnumTAG],
                            Enabled = vtbHabilitarItem[nConBi]
                        };
                        meuMenu.DropDownItems.Add(item);
                        cont++;
                    }

                    // After every odd flag index (1, 3, 5, ...) a CString.strSinalMenos entry is
                    // added, but only once some item exists and only when this is not the last
                    // flag. Example with flags {true, false, true, true}: index 0 adds an item;
                    // index 1 is odd, cont is 1 and 1 < 3, so an entry is added; index 2 adds an
                    // item; index 3 adds an item but 3 < 3 fails. The result is item0,
                    // strSinalMenos, item2, item3.
                    if ((nConBi % 2 != 0) && (cont > 0) && nConBi < vtbHabilitarItem.Length - 1) meuMenu.DropDownItems.Add(CString.strSinalMenos);

                    nConBi++;
                }
                else break;

            }
            return meuMenu;
        }

        /// <summary>
        /// WPF counterpart of the context menu builder. It uses the same flag-to-enum pairing over
        /// vtMenuItemWPF_Pt but adds no separators. The enum Tag is later read back by
        /// MensageiroMenuItemWPF through Convert.ToInt16, and the Header string it sets there
        /// becomes a window title.
        /// </summary>
        public static ContextMenu AdicionaMenuDeContextoWPF_Pt(bool[] vtbHabilitarItem)
        {
            // WPF ContextMenu is returned unattached; the caller assigns it to an element's
            // ContextMenu property.
            ContextMenu meuMenu = new ContextMenu();

            int nConBi = 0;
            int cont = 0;
            // Flag positions refer to the order of vtMenuItemWPF_Pt, which is independent of the
            // WinForms enums.
            foreach (EnumMenuItemTAG_WPF_Pt iEnumTAG in vtMenuItemWPF_Pt)
            {
                if (nConBi < vtbHabilitarItem.Length)
                {
                    if (vtbHabilitarItem[nConBi])
                    {
                        MenuItem item = new MenuItem
                        {
                            Tag = iEnumTAG,
                            Header = dicionarioMenuItemWPF_Pt[iEnumTAG],
                            IsEnabled = vtbHabilitarItem[nConBi]
                        };
                        meuMenu.Items.Add(item);
                        cont++;
                    }
                    nConBi++;
                }
                else break;
            }
            return meuMenu;
        }

        /// <summary>
        /// WinForms context-strip version: same pairing with vtItemMenu_Pt and the same odd-index
        /// separator rule as AdicionaMenuPrincipal, but items go straight into Items instead of a
        /// dropdown.
        /// </summary>
        public static Forms.ContextMenuStrip AdicionaMenuDeContexto_Pt(bool[] vtbHabilitarItem)
        {
            Forms.ContextMenuStrip meuMenu = new Forms.ContextMenuStrip();

            int nConBi = 0;
            int cont = 0;
            foreach (EnumItemMenuTAG_Pt iEnumTAG in vtItemMenu_Pt)
            {
                if (nConBi < vtbHabilitarItem.Length)
                {
                    if (vtbHabilitarItem[nConBi])
                    {
                        Forms.ToolStripMenuItem item = new Forms.ToolStripMenuItem
                        {
                            Tag = iEnumTAG,
                            Text = dicionarioItemMenu_Pt[iEnumTAG],
                            Enabled = vtbHabilitarItem[nConBi]
                        };
                        meuMenu.Items.Add(item);
                        cont++;
                    }
                    // Same separator rule as the main menu: after odd flag indexes, only once an
                    // item exists, and never after the final flag.
                    if (nConBi % 2 != 0 && cont > 0 && nConBi < vtbHabilitarItem.Length - 1) meuMenu.Items.Add(CString.strSinalMenos);
                    nConBi++;
                }
                else break;
            }
            return meuMenu;
        }

        /// <summary>
        /// English context strip. Flag positions refer to the order of EnumItemMenuTAG_En and its
        /// texts come from dicionarioItemMenu_En; otherwise it follows AdicionaMenuDeContexto_Pt
        /// step for step.
        /// </summary>
        public static Forms.ContextMenuStrip AdicionaMenuDeContexto_En(bool[] vtbHabilitarItem)
        {
            Forms.ContextMenuStrip meuMenu = new Forms.ContextMenuStrip();

            int nConBi = 0;
            int cont = 0;
            foreach (EnumItemMenuTAG_En iEnumTAG in vtItemMenu_En)
            {
                if (nConBi < vtbHabilitarItem.Length)
                {
                    if (vtbHabilitarItem[nConBi])
                    {
                        Forms.ToolStripMenuItem item = new Forms.ToolStripMenuItem
                        {
                            Tag = iEnumTAG,
                            Text = dicionarioItemMenu_En[iEnumTAG],
                            Enabled = vtbHabilitarItem[nConBi]
                        };
                        meuMenu.Items.Add(item);
                        cont++;
                    }
                    if (nConBi % 2 != 0 && cont > 0 && nConBi < vtbHabilitarItem.Length - 1) meuMenu.Items.Add(CString.strSinalMenos);
                    nConBi++;
                }
                else break;
            }
            return meuMenu;
        }

        /// <summary>
        /// Enum values in the order Enum.GetValues returns them, sorted by underlying value; this
        /// order fixes what each position in a caller's flag array means.
        /// </summary>
        public static EnumItemMenuTAG_Pt[] vtItemMenu_Pt = (EnumItemMenuTAG_Pt[])EnumItemMenuTAG_Pt.GetValues(typeof(EnumItemMenuTAG_Pt));
        /// <summary>
        /// Supplies the visible text for each enum value; the menu builders index it with the same
        /// enum value they store in Tag.
        /// </summary>
        public static EnumDescripionDictionary<EnumItemMenuTAG_Pt> dicionarioItemMenu_Pt = new EnumDescripionDictionary<EnumItemMenuTAG_Pt>();

        /// <summary>
        /// Order of WPF menu values; position k here pairs with flag k in
        /// AdicionaMenuDeContextoWPF_Pt.
        /// </summary>
        public static EnumMenuItemTAG_WPF_Pt[] vtMenuItemWPF_Pt = (EnumMenuItemTAG_WPF_Pt[])EnumMenuItemTAG_WPF_Pt.GetValues(typeof(EnumMenuItemTAG_WPF_Pt));
        public static EnumDescripionDictionary<EnumMenuItemTAG_WPF_Pt> dicionarioMenuItemWPF_Pt = new EnumDescripionDictionary<EnumMenuItemTAG_WPF_Pt>();

        /// <summary>
        /// English counterpart used only by AdicionaMenuDeContexto_En; its order is independent of
        /// the Portuguese array.
        /// </summary>
        public static EnumItemMenuTAG_En[] vtItemMenu_En = (EnumItemMenuTAG_En[])EnumItemMenuTAG_En.GetValues(typeof(EnumItemMenuTAG_En));
        public static EnumDescripionDictionary<EnumItemMenuTAG_En> dicionarioItemMenu_En = new EnumDescripionDictionary<EnumItemMenuTAG_En>();

        /// <summary>
        /// Turns a menu item's Tag back into the Portuguese enum. Enum.Parse accepts either the
        /// value's name or a numeric string, and an unknown name throws ArgumentException. A null
        /// Tag throws NullReferenceException at ToString.
        /// </summary>
        public static EnumItemMenuTAG_Pt ConverteTagParaEnumItemMenuTAG(Object Tag)
        {
            // Tag.ToString() of a boxed enum value gives its name, so tags set by the menu
            // builders round-trip here.
            EnumItemMenuTAG_Pt iEnumTAG = (EnumItemMenuTAG_Pt)EnumItemMenuTAG_Pt.Parse(typeof(EnumItemMenuTAG_Pt), Tag.ToString());
           return iEnumTAG;
        }

        /// <summary>
        /// Snapshots Name → Enabled for the direct children only, without changing them.
        /// SortedList.Add throws ArgumentException on a duplicate key, so two children with the
        /// same Name, including two with empty names, make this fail.
        /// </summary>
        public static SortedList<string, bool> ObtemEstadosControlesEnabled(Forms.Control.ControlCollection controlCollection)
        {
            // Cria novo SortedList<string, bool>() 
            SortedList<string, bool> controlStates = new SortedList<string, bool>();

            //Percorre todos os controles da coleção
            for (int cont = 0; cont < controlCollection.Count; cont++)
            {
                // Guarda o nome do CONTROLE e seu estado (Enabled) no objeto "controlStates"
                controlStates.Add(controlCollection[cont].Name, controlCollection[cont].Enabled);
            }

            //Retorna o objeto "controlStates" (uma coleção de CONTROLES e seus respectivos estados)
            return controlStates;
        }

        /// <summary>
        /// Recursive snapshot-and-disable. For each child, its own subtree is recorded first and
        /// the child is disabled last. This order matters because a WinForms control reports
        /// Enabled as false while its parent is disabled; disabling the parent first would record
        /// false for every descendant. Names must be unique across the entire tree, not just among
        /// siblings, because all levels are merged into one SortedList.
        /// </summary>
        public static SortedList<string, bool> ObtemEstadosControlesEnabledEDisabilita(Forms.Control.ControlCollection controlCollection)
        {
            // Cria novo SortedList<string, bool>() 
            SortedList<string, bool> controlStates = new SortedList<string, bool>();

            //Percorre todos os controles da coleção
            for (int cont = 0; cont < controlCollection.Count; cont++)
            {
                // Guarda o nome do CONTROLE e seu estado (enabled) no objeto "controlStates"
                controlStates.Add(controlCollection[cont].Name, controlCollection[cont].Enabled);

                // Recursiva: pega os estados de todas as subcoleções deste controle
                foreach (KeyValuePair<string, bool> item in ObtemEstadosControlesEnabledEDisabilita(controlCollection[cont].Controls))
                {
                    // Merging with Add rather than the indexer means a descendant sharing a name
                    // with any control already recorded throws ArgumentException.
                    controlStates.Add(item.Key, item.Value);
                }
                // Desliga (disabled) o controle no final da recursiva
                controlCollection[cont].Enabled = false;
            }
            // Retorna o objeto "controlStates" (uma coleção de CONTROLES e seus respectivos estados)
            return controlStates;
        }

        /// <summary>
        /// Inverse of ObtemEstadosControlesEnabledEDisabilita: walks the same tree and writes back
        /// each recorded state. Controls whose names are absent from the list keep their current
        /// state, and recursion continues into every child whether or not the child itself was
        /// found.
        /// </summary>
        public static void RestauraEstadoControlesEnabled(Forms.Control.ControlCollection controlCollection, SortedList<string, bool> controlStates)
        {
            for (int cont = 0; cont < controlCollection.Count; cont++)
            {
                // Restaura o estado de todos os controles do FORM principal
                if (controlStates.ContainsKey(controlCollection[cont].Name))
                {
                    // The saved value is written even when it is already current, so a control
                    // recorded as disabled stays disabled after the restore.
                    controlCollection[cont].Enabled = controlStates[controlCollection[cont].Name];
                }
                // Recursiva: restaura o estado da coleção de controles deste controle
                RestauraEstadoControlesEnabled(controlCollection[cont].Controls, controlStates);
            }
        }

        /// <summary>
        /// Unchecks the first checked RadioButton among the grid's direct children and then stops.
        /// Nested panels are not searched, and any later checked buttons are left as they are.
        /// </summary>
        public static void DesmarcaRadioButtonEmGrid(Grid gridEntrada)
        {
            for (int i = 0; i < gridEntrada.Children.Count; i ++)
            {
                if (gridEntrada.Children[i] is System.Windows.Controls.RadioButton)
                {
                    RadioButton rbTemp = gridEntrada.Children[i] as RadioButton;
                    // IsChecked is a nullable bool; comparing with true treats the null
                    // (indeterminate) state as unchecked.
                    if (rbTemp.IsChecked == true)
                    {
                        rbTemp.IsChecked = false;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Reports whether any direct child is a checked WinForms RadioButton. Other control types
        /// are skipped through the as-cast, nested containers are not searched, and an empty
        /// collection returns false.
        /// </summary>
        public static bool ChecaMarcaColecaoRadioButton(Forms.Control.ControlCollection controlCollection)
        {
            bool bMarcado = false;

            //Percorre todos os controles da coleção
            for (int cont = 0; cont < controlCollection.Count; cont++)
            {
                Forms.RadioButton rbTemp = controlCollection[cont] as Forms.RadioButton;
                if (rbTemp != null)
                {
                    if (rbTemp.Checked)
                    {
                        bMarcado = true;
                        break;
                    }
                }
            }
            return bMarcado;
        }

        /// <summary>
        /// Unchecks every RadioButton among the direct children; nested containers are not visited.
        /// </summary>
        public static void DesmarcaColecaoRadioButton(Forms.Control.ControlCollection controlCollection)
        {
            //Percorre todos os controles da coleção
            for (int cont = 0; cont < controlCollection.Count; cont++)
            {
                Forms.RadioButton rbTemp = controlCollection[cont] as Forms.RadioButton;
                // Desmarca o radiobutton
                if (rbTemp != null) rbTemp.Checked = false;
            }
        }

        /// <summary>
        /// Disables the whole tree recursively, then unchecks the direct RadioButton children. The
        /// saved states returned by the first call are discarded, so the enabled states cannot be
        /// restored from this call. Duplicate control names throw here just as in the recorder.
        /// </summary>
        public static void DesabilitaEDesmarcaColecaoRadioButton(Forms.Control.ControlCollection controlCollection)
        {
            ObtemEstadosControlesEnabledEDisabilita(controlCollection);
            DesmarcaColecaoRadioButton(controlCollection);
        }

        /// <summary>
        /// Clears TextBoxes that are direct children of a WPF Grid. Any other object, including
        /// null, is ignored, and TextBoxes inside nested panels keep their text.
        /// </summary>
        public static void LimpaTextBox(Object conteiner)
        {
            if (conteiner is System.Windows.Controls.Grid)
            {
                System.Windows.Controls.Grid gridTemp = conteiner as System.Windows.Controls.Grid;
                int nChild;
                for (nChild = 0; nChild < gridTemp.Children.Count; nChild++)
                {
                    if (gridTemp.Children[nChild] is System.Windows.Controls.TextBox)
                    {
                        System.Windows.Controls.TextBox textBoxTemp = gridTemp.Children[nChild] as System.Windows.Controls.TextBox;
                        textBoxTemp.Clear();
                    }
                }
            }
        }

        /// <summary>
        /// Returns true unless some TextBox fails CString.EStringNaoNulaENaoVazia. It handles three
        /// shapes: a single WinForms TextBox, a WPF Grid's direct children, or a WinForms
        /// GroupBox's direct controls. Objects of any other type, and containers holding no
        /// TextBox, return true.
        /// </summary>
        public static bool ChecaTextBoxPreenchida(Object conteiner)
        {
            bool bTextBoxPreenchida = true;

            // A lone WinForms TextBox is judged on its own text.
            if (conteiner is Forms.TextBox)
            {
                Forms.TextBox textBoxGroupBox = conteiner as Forms.TextBox;
                if (!CString.EStringNaoNulaENaoVazia(textBoxGroupBox.Text)) bTextBoxPreenchida = false;
            }

            else if (conteiner is System.Windows.Controls.Grid)
            {
                System.Windows.Controls.Grid gridTemp = conteiner as System.Windows.Controls.Grid;
                for (int nChild = 0; nChild < gridTemp.Children.Count; nChild++)
                {
                    if (gridTemp.Children[nChild] is System.Windows.Controls.TextBox)
                    {
                        System.Windows.Controls.TextBox textBoxTemp = gridTemp.Children[nChild] as System.Windows.Controls.TextBox;
                        if (!CString.EStringNaoNulaENaoVazia(textBoxTemp.Text))
                        {
                            bTextBoxPreenchida = false;
                            // The first failing box decides the result, so the remaining children
                            // are not examined.
                            break;  // if any textbox is empty, return false
                        }
                    }
                }
            }
            else if (conteiner is Forms.GroupBox)    // Para GroupBox
            {
                // Only direct controls of the GroupBox are checked; TextBoxes inside a nested
                // panel are not seen.
                Forms.GroupBox groupBoxTemp = conteiner as Forms.GroupBox;
                for (int nControl = 0; nControl < groupBoxTemp.Controls.Count; nControl++)
                {
                    if (groupBoxTemp.Controls[nControl] is Forms.TextBox)
                    {
                        Forms.TextBox textBoxGroupBox = groupBoxTemp.Controls[nControl] as Forms.TextBox;
                        if (!CString.EStringNaoNulaENaoVazia(textBoxGroupBox.Text))
                        {
                            bTextBoxPreenchida = false;
                            break;
                        }
                    }
                }
            }
            return bTextBoxPreenchida;
        }

        /// <summary>
        /// Sets Enabled to the same value on every Button among the direct children; non-buttons
        /// and nested buttons are untouched.
        /// </summary>
        public static void HabilitarOuDesabilitarColecaoButton(System.Windows.Forms.Control.ControlCollection colecaoControles, bool bHabilitar)
        {
            for (int i = 0; i < colecaoControles.Count; i++)
            {
                // Verifica se o controle é um button
                if (colecaoControles[i] is Forms.Button)
                {
                    Forms.Button buttonTemp = colecaoControles[i] as Forms.Button;
                    // Habilita cada Button da coleção
                    buttonTemp.Enabled = bHabilitar;
                }
            }
        }

        /// <summary>
        /// Consumes one flag per Button in the order the buttons appear among the direct children;
        /// non-buttons do not use up a flag. Example: children [Label, Button, Button] with {true,
        /// false} enable the first button and disable the second. An array shorter than the number
        /// of buttons throws IndexOutOfRangeException.
        /// </summary>
        public static void HabilitarOuDesabilitarAlgunsButton(System.Windows.Forms.Control.ControlCollection colecaoControles, bool[] vtboolHabilitar)
        {
            int cont = 0;
            for (int i = 0; i < colecaoControles.Count; i++)
            {
                // Verifica se o controle é um button
                if (colecaoControles[i] is Forms.Button)
                {
                    Forms.Button buttonTemp = colecaoControles[i] as Forms.Button;
                    // Habilita cada Button da coleção
                    buttonTemp.Enabled = vtboolHabilitar[cont++];
                }
            }
        }

        /// <summary>
        /// UpdateLayout runs any pending layout pass so the window reflects its current state
        /// before the wait cursor is set; the cursor is assigned only when it differs.
        /// </summary>
        public static void AtualizaJanelaEFixaCursorEspera(Window formaWPF)
        {
                formaWPF.UpdateLayout();
                if (formaWPF.Cursor != System.Windows.Input.Cursors.Wait) formaWPF.Cursor = System.Windows.Input.Cursors.Wait; 
        }

        public static void RestabeleceLegendaCursorPadroes(Window formaWPF)
        {
                // Only the cursor is changed back to the arrow; nothing else on the window is
                // touched.
                if (formaWPF.Cursor != System.Windows.Input.Cursors.Arrow) formaWPF.Cursor = System.Windows.Input.Cursors.Arrow; 
        }

        /// <summary>
        /// Today's date as day/month/year with two-digit day and month: day 5 of month 3 gives
        /// "05/03/" followed by the full year.
        /// </summary>
        public static string DataAtualPortugues()
        {
            DateTime todayIs = DateTime.Now;
            string str_Dia = todayIs.Day.ToString("D2");
            string str_Mes = todayIs.Month.ToString("D2");
            string str_Ano = todayIs.Year.ToString();
            // Slashes are literal characters in the format string, so the result does not depend
            // on the current culture's date separator.
            string str_Date = string.Format("{0}/{1}/{2}", str_Dia, str_Mes, str_Ano);
            return str_Date;
        }

        /// <summary>
        /// Today's date as month/day/year without padding: day 5 of month 3 gives "3/5/" followed
        /// by the year.
        /// </summary>
        public static string DataAtualIngles()
        {
            DateTime todayIs = DateTime.Now;
            int dia = todayIs.Day;
            int mes = todayIs.Month;
            int ano = todayIs.Year;
            string str_Date = string.Format("{0}/{1}/{2}", mes.ToString(), dia.ToString(), ano.ToString());
            return str_Date;
        }

        /// <summary>
        /// Calcula "DuracaoSimulacaoEGSnrcMinutos" Apurando 2 Datas/hr. do inicio e do fim da simulação 
        /// (obtida do arquivo .egslst/Counter.egslst) 
        /// </summary>
        /// <param name="strInicioSimulacao_DiaMesAno_HorMinSeg">String de entrada no formato 'Start Date : 5 November 2018 @ 23:53:35 +0100'</param>
        /// <param name="strFimSimulacao_DiaMesAno_HorMinSeg">String de entrada no formato 'Node End Time: 6 November 2018 @ 00:10:29 +0100 ='</param>
        /// <param name="cSeparadorTexto">'@' - Entre DataMesAno e HoraMinutoSegundo</param>
        /// <param name="cSeparadorStrDiaMesAno">' ' - Espaço entre dia, mês e ano na string de entrada</param>
        /// <param name="cSeparadorStrHorMinSeg">':' - Dois pontos' entre hora, minuto e segundo na string de entrada</param>
        public static double DuracaoSimulacaoEGSnrcMinutos(string strInicioSimulacao_DiaMesAno_HorMinSeg, 
                                                    string strFimSimulacao_DiaMesAno_HorMinSeg,
                                                    char cSeparadorTexto, char cSeparadorStrDiaMesAno, char cSeparadorStrHorMinSeg )
        {
            // Inicializações:
            string[] wordsDataHoraInicioSimulacao = strInicioSimulacao_DiaMesAno_HorMinSeg.Split(cSeparadorTexto);
            // After splitting on cSeparadorTexto, index 0 holds the date text and index 1 the time
            // text. A stamp without the separator has no index 1 and throws
            // IndexOutOfRangeException below.
            string[] wordsDataHoraFimSimulacao = strFimSimulacao_DiaMesAno_HorMinSeg.Split(cSeparadorTexto);
            // Only the last three tokens before the separator are kept, so a label such as 'Start
            // Date :' in front of day, month name and year is dropped.
            string[] wordsDataInicioSimulacao = UltimasTresPalavras(wordsDataHoraInicioSimulacao[0], cSeparadorStrDiaMesAno);
            string[] wordsDataFimSimulacao = UltimasTresPalavras(wordsDataHoraFimSimulacao[0], cSeparadorStrDiaMesAno);
            // The time text is trimmed, cut at the first space and split on ':'. For " 23:50:00
            // +0100" this gives ["23", "50", "00"]; the offset token after the space is discarded,
            // so both stamps must share the same offset.
            string[] wordsHoraInicioSimulacao = wordsDataHoraInicioSimulacao[1].Trim().Split(cSeparadorStrDiaMesAno)[0].Split(cSeparadorStrHorMinSeg);
            string[] wordsHoraFimSimulacao = wordsDataHoraFimSimulacao[1].Trim().Split(cSeparadorStrDiaMesAno)[0].Split(cSeparadorStrHorMinSeg);

            int anoInicioSimulacao = Convert.ToInt32(wordsDataInicioSimulacao[2]);
            int anoFimSimulacao = Convert.ToInt32(wordsDataFimSimulacao[2]);
            // "MMMM" with the invariant culture requires the full English month name; an
            // abbreviation or a name in another language throws FormatException.
            int mesInicioSimulacao = DateTime.ParseExact(wordsDataInicioSimulacao[1], "MMMM", CultureInfo.InvariantCulture).Month;
            int mesFimSimulacao = DateTime.ParseExact(wordsDataFimSimulacao[1], "MMMM", CultureInfo.InvariantCulture).Month;
            int diaInicioSimulacao = Convert.ToInt32(wordsDataInicioSimulacao[0]);
            int diaFimSimulacao = Convert.ToInt32(wordsDataFimSimulacao[0]);
            int horaInicioSimulacao = Convert.ToInt32(wordsHoraInicioSimulacao[0]);
            int horaFimSimulacao = Convert.ToInt32(wordsHoraFimSimulacao[0]);
            int minutoInicioSimulacao = Convert.ToInt32(wordsHoraInicioSimulacao[1]);
            int minutoFimSimulacao = Convert.ToInt32(wordsHoraFimSimulacao[1]);
            int segundoInicioSimulacao = Convert.ToInt32(wordsHoraInicioSimulacao[2]);
            int segundoFimSimulacao = Convert.ToInt32(wordsHoraFimSimulacao[2]);

            // The DateTime constructor throws ArgumentOutOfRangeException for impossible parts,
            // such as hour 24 or day 31 in a 30-day month.
            DateTime inicioSimulacao = new DateTime(anoInicioSimulacao, mesInicioSimulacao, diaInicioSimulacao, horaInicioSimulacao, minutoInicioSimulacao, segundoInicioSimulacao);
            DateTime fimSimulacao = new DateTime(anoFimSimulacao, mesFimSimulacao, diaFimSimulacao, horaFimSimulacao, minutoFimSimulacao, segundoFimSimulacao);
            // Example: a start at 23:50:00 on one day and an end at 00:10:30 on the next day give
            // 20 min 30 s, that is 20.5. The value is negative when the end precedes the start.
            return fimSimulacao.Subtract(inicioSimulacao).TotalMinutes;
        }

        /// <summary>
        /// Returns the last three non-empty tokens after splitting on cSeparador, so repeated
        /// separators do not create blanks. Text with fewer than three tokens throws
        /// IndexOutOfRangeException.
        /// </summary>
        private static string[] UltimasTresPalavras(string strTexto, char cSeparador)
        {
            string[] words = strTexto.Trim().Split(new char[] { cSeparador }, StringSplitOptions.RemoveEmptyEntries);
            return new string[] { words[words.Length - 3], words[words.Length - 2], words[words.Length - 1] };
        }

        /// <summary>
        /// Same parse as the minutes version, divided by 60.0: 90 minutes gives 1.5 hours.
        /// </summary>
        public static double DuracaoSimulacaoEGSnrcHoras( string strInicioSimulacao_DiaMesAno_HorMinSeg,
                                                    string strFimSimulacao_DiaMesAno_HorMinSeg,
                                                    char cSeparadorTexto, char cSeparadorStrDiaMesAno, char cSeparadorStrHorMinSeg)
        {
            return DuracaoSimulacaoEGSnrcMinutos(strInicioSimulacao_DiaMesAno_HorMinSeg, strFimSimulacao_DiaMesAno_HorMinSeg,
                                                 cSeparadorTexto, cSeparadorStrDiaMesAno, cSeparadorStrHorMinSeg) / 60.0;
        }

        /// <summary>
        /// The column count selects which row class (CLinha2, 3, 4, 6, 8 or 9) the ItemsSource rows
        /// are cast to before CString.ToListString formats them. Any other column count returns
        /// early without touching the clipboard or the selection.
        /// </summary>
        public static void CopiaDataGridToClipboard(DataGrid dataGrid)
        {
            StringBuilder stringBuilder = new StringBuilder();
            CListString meuClipboard;
            int nCols = dataGrid.Columns.Count;

            if (nCols == 2)
            {
                List<CLinha2> vetLinha = new List<CLinha2>();
                foreach (object linha in dataGrid.ItemsSource)
                {
                    // The as-cast yields null for a row of another type, and that null is passed
                    // on in the list instead of raising an error here.
                    vetLinha.Add(linha as CLinha2);
                }
                meuClipboard = CString.ToListString(vetLinha);
            }
            else if (nCols == 3)
            {
                List<CLinha3> vetLinha = new List<CLinha3>();
                foreach (object linha in dataGrid.ItemsSource)
                {
                    vetLinha.Add(linha as CLinha3);
                }
                meuClipboard = CString.ToListString(vetLinha);
            }
            else if (nCols == 4)
            {
                List<CLinha4> vetLinha = new List<CLinha4>();
                foreach (object linha in dataGrid.ItemsSource)
                {
                    vetLinha.Add(linha as CLinha4);
                }
                meuClipboard = CString.ToListString(vetLinha);
            }
            else if (nCols == 6)
            {
                List<CLinha6> vetLinha = new List<CLinha6>();
                foreach (object linha in dataGrid.ItemsSource)
                {
                    vetLinha.Add(linha as CLinha6);
                }
                meuClipboard = CString.ToListString(vetLinha);
            }
            else if (nCols == 8)
            {
                List<CLinha8> vetLinha = new List<CLinha8>();
                foreach (object linha in dataGrid.ItemsSource)
                {
                    vetLinha.Add(linha as CLinha8);
                }
                meuClipboard = CString.ToListString(vetLinha);
            }
            else if (nCols == 9)
            {
                List<CLinha9> vetLinha = new List<CLinha9>();
                foreach (object linha in dataGrid.ItemsSource)
                {
                    vetLinha.Add(linha as CLinha9);
                }
                meuClipboard = CString.ToListString(vetLinha);
            }
            else return;

            // Lines are joined with CString.strProximaLinha between them, with none after the last
            // line.
            for (int nLinha = 0; nLinha < meuClipboard.Count; nLinha++)
            {
                stringBuilder.Append(meuClipboard[nLinha]);
                if (nLinha < meuClipboard.Count - 1) stringBuilder.Append(CString.strProximaLinha);
            }
            // Send the Clipboard string to the physical Windows Clipboard
            Clipboard.SetText(stringBuilder.ToString());
            // Selection is cleared only after the clipboard has been set.
            dataGrid.UnselectAllCells();
        }

        // https://stackoverflow.com/questions/7667917/dynamically-creating-a-grid-of-textboxes-that-iterate-vertically-then-horizont
        public static Grid CriaGridDeTextBox(int ordemMatriz)
        {
            // Builds an n×n grid of TextBoxes sized by their content (GridLength.Auto).
            Grid gridRetorno = new Grid();

            // Create the columns and rows of the child text boxes
            for (int i = 0; i < ordemMatriz; i++)
            {
                // Insère Colunas e linhas no Grid conteiner
                ColumnDefinition column = new ColumnDefinition { Width = GridLength.Auto };
                gridRetorno.ColumnDefinitions.Add(column);
                RowDefinition row = new RowDefinition { Height = GridLength.Auto };
                gridRetorno.RowDefinitions.Add(row);

            }

            // Insere os TextBox no Grid conteiner
            for (int i = 0; i < ordemMatriz; i++)
            {
                // Children are added row by row, so the child index is i*n + j: with n = 3, child
                // 5 sits at row 1, column 2.
                for (int j = 0; j < ordemMatriz; j++)
                {
                    TextBox tbTemp = new TextBox();
                    Grid.SetColumn(tbTemp, j);
                    Grid.SetRow(tbTemp, i);
                    gridRetorno.Children.Add(tbTemp);
                }
            }
            return gridRetorno;
        }

        /// <summary>
        /// Square shorthand: passes ordemMatriz as both the column count and the row count.
        /// </summary>
        public static Grid CriaGridDeTextBox(bool bSomenteParaLeitura, double larguraTextBox, TextAlignment textAligmentTextBox, int ordemMatriz)
        {
            return CriaGridDeTextBox(bSomenteParaLeitura, larguraTextBox, textAligmentTextBox, ordemMatriz, ordemMatriz);
        }

        /// <summary>
        /// Builds a grid of identically configured TextBoxes added row by row, so the child at row
        /// i, column j has index i*nColunas + j. With one column, child k is row k, which the
        /// vector fill methods rely on.
        /// </summary>
        public static Grid CriaGridDeTextBox(bool bSomenteParaLeitura, double larguraTextBox, TextAlignment textAligmentTextBox, int nColunas, int nLinhas)
        {
            Grid gridRetorno = new Grid();

            // Create the rows of the child text boxes
            for (int i = 0; i < nLinhas; i++)
            {
                // Insere as linhas no Grid conteiner
                RowDefinition row = new RowDefinition { Height = GridLength.Auto };
                gridRetorno.RowDefinitions.Add(row);
                ColumnDefinition column = new ColumnDefinition { Width = GridLength.Auto };
                gridRetorno.ColumnDefinitions.Add(column);
            }

            // Insere os TextBox no Grid conteiner
            for (int i = 0; i < nLinhas; i++)
            {
                for (int j = 0; j < nColunas; j++)
                {
                    // Every box gets the same read-only flag, fixed width and text alignment.
                    TextBox tbTemp = new TextBox { IsReadOnly = bSomenteParaLeitura, Width = larguraTextBox, TextAlignment = textAligmentTextBox };
                    Grid.SetColumn(tbTemp, j);
                    Grid.SetRow(tbTemp, i);
                    gridRetorno.Children.Add(tbTemp);
                }
            }
            return gridRetorno;
        }

        public static void PreencheGridTextBox(bool bSomenteParaLeitura, double larguraTextBox, string strFormatoText, 
                                               TextAlignment textAligmentTextBox, MatrixR A, VectorR b, VectorR x, 
                                               out Grid gridMatrizA, out Grid gridVetorb, out Grid gridVetorx)
        {
            // Fills A and b with the caller's read-only choice, but the x grid is always created
            // read-only.
            PreencheGridTextBox(bSomenteParaLeitura, larguraTextBox, strFormatoText, textAligmentTextBox, A, out gridMatrizA);
            PreencheGridTextBox(bSomenteParaLeitura, larguraTextBox, strFormatoText, textAligmentTextBox, b, out gridVetorb);
            PreencheGridTextBox(true, larguraTextBox, strFormatoText, textAligmentTextBox, x, out gridVetorx);
        }

        public static void PreencheGridTextBox(bool bSomenteParaLeitura, double larguraTextBox, string strFormatoText, 
                                               TextAlignment textAligmentTextBox, MatrixR A, VectorR b, string[] strsx, 
                                               out Grid gridMatrizA, out Grid gridVetorb, out Grid gridVetorx)
        {
            PreencheGridTextBox(bSomenteParaLeitura, larguraTextBox, strFormatoText, textAligmentTextBox, A, out gridMatrizA);
            PreencheGridTextBox(bSomenteParaLeitura, larguraTextBox, strFormatoText, textAligmentTextBox, b, out gridVetorb);
            // Same as the overload above, except that x arrives as preformatted strings and is
            // copied without a numeric format.
            PreencheGridTextBox(true, larguraTextBox, textAligmentTextBox, strsx, out gridVetorx);
        }

        public static void PreencheGridTextBox(bool bSomenteParaLeitura, double larguraTextBox, string strFormatoText, 
                                               TextAlignment textAligmentTextBox, VectorR vtr, out Grid gridVetor)
        {
            // Builds a single-column grid with one row per element, so child cont is row cont.
            gridVetor = CriaGridDeTextBox(bSomenteParaLeitura, larguraTextBox, textAligmentTextBox, 1, vtr.GetSize());
            for (int cont = 0; cont < vtr.GetSize(); cont++) (gridVetor.Children[cont] as TextBox).Text = vtr[cont].ToString(strFormatoText);
        }

        public static void PreencheGridTextBox(bool bSomenteParaLeitura, double larguraTextBox, TextAlignment textAligmentTextBox, 
                                               string[] strsVetor, out Grid gridVetor)
        {
            // Strings are copied unchanged; the array length sets the number of rows.
            gridVetor = CriaGridDeTextBox(bSomenteParaLeitura, larguraTextBox, textAligmentTextBox, 1, strsVetor.Length);
            for (int cont = 0; cont < strsVetor.Length; cont++) (gridVetor.Children[cont] as TextBox).Text = strsVetor[cont];
        }

        public static void PreencheGridTextBox(bool bSomenteParaLeitura, double larguraTextBox, string strFormatoText, 
                                               TextAlignment textAligmentTextBox, MatrixR mtr2d, out Grid gridMatriz)
        {
            // The grid is square, with order taken from GetCols.
            gridMatriz = CriaGridDeTextBox(bSomenteParaLeitura, larguraTextBox, textAligmentTextBox, mtr2d.GetCols());
            int nIndiceNoGrid;

            for (int nRow = 0; nRow < mtr2d.GetRows(); nRow++)
            {
                for (int nCol = 0; nCol < mtr2d.GetCols(); nCol++)
                {
                    // The child index comes from mtr2d.GetElementIndex, so that mapping must agree
                    // with the row-by-row order in which CriaGridDeTextBox added the TextBoxes.
                    nIndiceNoGrid = mtr2d.GetElementIndex(nRow, nCol);
                    (gridMatriz.Children[nIndiceNoGrid] as TextBox).Text = mtr2d[nRow, nCol].ToString(strFormatoText);
                }
            }
        }

        // Obtém os Campos digitados em gridMatrizA, gridVetorb
        public static void ObtemDadosGridTextBox(Grid gridMatrizA, Grid gridVetorb, out MatrixR A, out VectorR b)
        {
            // The matrix order is recovered as the truncated square root of the child count: 9
            // children give 3, and 10 would also give 3.
            int ordem = (int)Math.Sqrt((double)gridMatrizA.Children.Count);
            A = new MatrixR(ordem, ordem);
            // b takes its size from its own grid, but the loop below reads b rows only up to the
            // matrix order, so the b grid needs at least that many children.
            b = new VectorR(gridVetorb.Children.Count);
            int nIndiceNoGrid;

            for (int nRow = 0; nRow < A.GetRows(); nRow++)
            {
                b[nRow] = CConverte.ToDouble((gridVetorb.Children[nRow] as TextBox).Text);
                for (int nCol = 0; nCol < A.GetCols(); nCol++)
                {
                    nIndiceNoGrid = A.GetElementIndex(nRow, nCol);
                    A[nRow, nCol] = CConverte.ToDouble((gridMatrizA.Children[nIndiceNoGrid] as TextBox).Text);
                }
            }
        }

        /// <summary>
        /// Returns the first frame of the PNG encoding. The parameter is a Grid, which
        /// GetImageFromControlPNG handles, so the null branch there is not reached.
        /// </summary>
        public static ImageSource GetImageOfControl(Grid controlToConvert)
        {
            return GetImageFromControlPNG(controlToConvert).Frames[0];
        }

        /// <summary>
        /// Renders a Grid, StackPanel, Border, Window or C1Chart to a JPEG encoder holding one
        /// frame; any other object returns null. Each branch repeats the same measure, arrange and
        /// render steps for its type.
        /// </summary>
        public static JpegBitmapEncoder GetImageFromControlJPG(Object controlToConvert)
        {
            RenderTargetBitmap targetBitmap;
            JpegBitmapEncoder encoder;

            if (controlToConvert is Grid)
            {
                Grid imageGrid = controlToConvert as Grid;
                var transform = imageGrid.LayoutTransform;            // Save current layout transform
                // Measure and Arrange at the element's current actual size bring its layout up to
                // date at the origin before rendering. The sizes are truncated to whole pixels,
                // and at 96 DPI one device-independent unit is one pixel, so an element 300.7 wide
                // gives a 300-pixel bitmap.
                Size size = new Size(imageGrid.ActualWidth, imageGrid.ActualHeight);
                imageGrid.Measure(size);
                imageGrid.Arrange(new Rect(size));

                targetBitmap = new RenderTargetBitmap((int)size.Width, (int)size.Height, 96d, 96d, PixelFormats.Pbgra32);
                targetBitmap.Render(imageGrid);
            }

            else if (controlToConvert is StackPanel)
            {
                StackPanel stackPanel = controlToConvert as StackPanel;
                var transform = stackPanel.LayoutTransform;            // Save current layout transform
                Size size = new Size(stackPanel.ActualWidth, stackPanel.ActualHeight);
                stackPanel.Measure(size);
                stackPanel.Arrange(new Rect(size));

                targetBitmap = new RenderTargetBitmap((int)size.Width, (int)size.Height, 96d, 96d, PixelFormats.Pbgra32);
                targetBitmap.Render(stackPanel);
            }

            else if (controlToConvert is Border)
            {
                Border border = controlToConvert as Border;

                var transform = border.LayoutTransform;            // Save current layout transform
                Size size = new Size(border.ActualWidth, border.ActualHeight);
                border.Measure(size);
                border.Arrange(new Rect(size));

                targetBitmap = new RenderTargetBitmap((int)size.Width, (int)size.Height, 96d, 96d, PixelFormats.Pbgra32);
                targetBitmap.Render(border);
            }

            else if (controlToConvert is Window)
            {
                Window window = controlToConvert as Window;
                var transform = window.LayoutTransform;            // Save current layout transform
                Size size = new Size(window.ActualWidth, window.ActualHeight);
                window.Measure(size);
                window.Arrange(new Rect(size));

                targetBitmap = new RenderTargetBitmap((int)size.Width, (int)size.Height, 96d, 96d, PixelFormats.Pbgra32);
                targetBitmap.Render(window);
            }

            else if (controlToConvert is C1.WPF.C1Chart.C1Chart)
            {
                C1.WPF.C1Chart.C1Chart testC1Chart = controlToConvert as C1.WPF.C1Chart.C1Chart;
                var transform = testC1Chart.LayoutTransform;            // Save current layout transform
                Size size = new Size(testC1Chart.ActualWidth, testC1Chart.ActualHeight);
                testC1Chart.Measure(size);
                testC1Chart.Arrange(new Rect(size));

                targetBitmap = new RenderTargetBitmap((int)size.Width, (int)size.Height, 96d, 96d, PixelFormats.Pbgra32);
                targetBitmap.Render(testC1Chart);
            }

            else return null;

            // The encoder is returned unsaved; the caller writes it to a stream with Save.
            encoder = new JpegBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(targetBitmap));
            return encoder;
        }

        /// <summary>
        /// PNG counterpart for Grid, StackPanel, Border, Window, DockPanel and Viewbox; other
        /// objects return null. Rendering uses the same steps, 96 DPI and Pbgra32 format as the
        /// JPEG version.
        /// </summary>
        public static PngBitmapEncoder GetImageFromControlPNG(Object controlToConvert)
        {
            RenderTargetBitmap targetBitmap;
            PngBitmapEncoder encoder;

            if (controlToConvert is Grid)
            {
                Grid imageGrid = controlToConvert as Grid;
                var transform = imageGrid.LayoutTransform;            // Save current layout transform
                Size size = new Size(imageGrid.ActualWidth, imageGrid.ActualHeight);
                imageGrid.Measure(size);
                imageGrid.Arrange(new Rect(size));

                targetBitmap = new RenderTargetBitmap((int)size.Width, (int)size.Height, 96d, 96d, PixelFormats.Pbgra32);
                targetBitmap.Render(imageGrid);
            }

            else if (controlToConvert is StackPanel)
            {
                StackPanel stackPanel = controlToConvert as StackPanel;
                var transform = stackPanel.LayoutTransform;            // Save current layout transform
                Size size = new Size(stackPanel.ActualWidth, stackPanel.ActualHeight);
                stackPanel.Measure(size);
                stackPanel.Arrange(new Rect(size));

                targetBitmap = new RenderTargetBitmap((int)size.Width, (int)size.Height, 96d, 96d, PixelFormats.Pbgra32);
                targetBitmap.Render(stackPanel);
            }

            else if (controlToConvert is Border)
            {
                Border border = controlToConvert as Border;

                var transform = border.LayoutTransform;            // Save current layout transform
                Size size = new Size(border.ActualWidth, border.ActualHeight);
                border.Measure(size);
                border.Arrange(new Rect(size));

                targetBitmap = new RenderTargetBitmap((int)size.Width, (int)size.Height, 96d, 96d, PixelFormats.Pbgra32);
                targetBitmap.Render(border);
            }

            else if (controlToConvert is Window)
            {
                Window window = controlToConvert as Window;
                var transform = window.LayoutTransform;            // Save current layout transform
                Size size = new Size(window.ActualWidth, window.ActualHeight);
                window.Measure(size);
                window.Arrange(new Rect(size));

                targetBitmap = new RenderTargetBitmap((int)size.Width, (int)size.Height, 96d, 96d, PixelFormats.Pbgra32);
                targetBitmap.Render(window);
            }

            else if (controlToConvert is DockPanel)
            {
                DockPanel dockPanel = controlToConvert as DockPanel;
                var transform = dockPanel.LayoutTransform;            // Save current layout transform
                Size size = new Size(dockPanel.ActualWidth, dockPanel.ActualHeight);
                dockPanel.Measure(size);
                dockPanel.Arrange(new Rect(size));

                targetBitmap = new RenderTargetBitmap((int)size.Width, (int)size.Height, 96d, 96d, PixelFormats.Pbgra32);
                targetBitmap.Render(dockPanel);
            }

            else if (controlToConvert is Viewbox)
            {
                Viewbox viewBox = controlToConvert as Viewbox;
                var transform = viewBox.LayoutTransform;            // Save current layout transform
                Size size = new Size(viewBox.ActualWidth, viewBox.ActualHeight);
                viewBox.Measure(size);
                viewBox.Arrange(new Rect(size));

                targetBitmap = new RenderTargetBitmap((int)size.Width, (int)size.Height, 96d, 96d, PixelFormats.Pbgra32);
                targetBitmap.Render(viewBox);
            }

            else return null;

            encoder = new PngBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(targetBitmap));
            return encoder;
        }

        /// <summary>
        /// A row counts as a place to cut a page when RowPixelDeviation falls below the fixed
        /// tolerance.
        /// </summary>
        public static bool IsRowGoodBreakingPoint(System.Drawing.Bitmap bmp, int row)
        {
            double deviationTolerance = 1627500;

            bool result = false;
            if (RowPixelDeviation(bmp, row) < deviationTolerance)
                result = true;
            return result;
        }

        /// <summary>
        /// Needs unsafe compilation, and row must lie in [0, Height). Each pixel's bytes are packed
        /// into an ARGB int, and a running mean and a running sum of squared differences from that
        /// mean are updated. stdev after the last pixel is returned. Example with values 10 then
        /// 20: the first step gives mean 10 and stdev 0; the second gives mean 15, sum 25 and stdev
        /// √(25/2) ≈ 3.54.
        /// </summary>
        public static unsafe double RowPixelDeviation(System.Drawing.Bitmap bmp, int row)
        {
            int count = 0;
            double avgSum = 0;
            double diffsqsum = 0;
            double stdev = 0;

            // The whole bitmap is locked read-only in its own pixel format and released by
            // UnlockBits before returning.
            System.Drawing.Imaging.BitmapData B = bmp.LockBits(new System.Drawing.Rectangle(0, 0, bmp.Width, bmp.Height), System.Drawing.Imaging.ImageLockMode.ReadOnly, bmp.PixelFormat);

            int stride = B.Stride;
            IntPtr Scan0 = B.Scan0;

            byte* p = (byte*)(void*)Scan0;
            // Moves to the start of the row by whole strides; the stride can include padding
            // beyond Width times the pixel size, so multiplying by Width would drift.
            p += stride * row;

            for (int x = 0; x < bmp.Width; x++)
            {

                count++;
                byte blue = p[0];
                byte green = p[1];
                byte alpha = p[3];
                var c = System.Drawing.Color.FromArgb(0, alpha, green, blue);
                int theColor = c.ToArgb();
                avgSum += theColor;
                // Each difference is taken from the running mean up to this pixel, not from the
                // final mean of the row.
                double avg = avgSum / count;
                // Sum of Squares
                diffsqsum += Math.Pow((theColor - avg), 2);
                // Root of sum of squares / count
                stdev = Math.Sqrt(diffsqsum / count);
                p += 3;
            }

            bmp.UnlockBits(B);
            return stdev;
        }

        /// <summary>
        /// Builds one fixed page showing rows top to bottom−1 of bmp, stretched over the printer's
        /// imageable area.
        /// </summary>
        public static System.Windows.Documents.PageContent GeneratePageContent(System.Drawing.Bitmap bmp, int top, int bottom, double pageWidth, double PageHeight,
            System.Printing.PrintCapabilities capabilities)
        {
            System.Windows.Documents.FixedPage page = new System.Windows.Documents.FixedPage()
            {
                Width = pageWidth,
                Height = PageHeight
            };
            // bottom must exceed top and stay within the bitmap height, otherwise Clone throws.
            int sliceHeight = bottom - top;
            System.Drawing.Bitmap bmpSlice = bmp.Clone(new System.Drawing.Rectangle(0, top, bmp.Width, sliceHeight), System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            System.Windows.Controls.Image img = new System.Windows.Controls.Image();
            // GetHbitmap creates a GDI bitmap that the garbage collector does not free. The handle
            // is deleted right after the BitmapSource is created, and the slice is disposed.
            IntPtr hBitmapSlice = bmpSlice.GetHbitmap();
            System.Windows.Media.Imaging.BitmapSource bmSource = System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(hBitmapSlice, IntPtr.Zero, Int32Rect.Empty, System.Windows.Media.Imaging.BitmapSizeOptions.FromWidthAndHeight(bmp.Width, sliceHeight));
            DeleteObject(hBitmapSlice);
            bmpSlice.Dispose();

            img.Source = bmSource;
            img.VerticalAlignment = System.Windows.VerticalAlignment.Top;

            // The page is added to PageContent through IAddChild, which is the way to set
            // PageContent's child from code.
            page.Children.Add(img);
            System.Windows.Documents.PageContent pageContent = new System.Windows.Documents.PageContent();
            ((System.Windows.Markup.IAddChild)pageContent).AddChild(page);

            // The image is placed at the imageable area's origin and given its full width and
            // height, so the slice is scaled to fill the printable region.
            System.Windows.Documents.FixedPage.SetLeft(img, capabilities.PageImageableArea.OriginWidth);
            System.Windows.Documents.FixedPage.SetTop(img, capabilities.PageImageableArea.OriginHeight);
            img.Width = capabilities.PageImageableArea.ExtentWidth;
            img.Height = capabilities.PageImageableArea.ExtentHeight;
            return pageContent;
        }

        // Libera um handle de bitmap GDI
        [System.Runtime.InteropServices.DllImport("gdi32.dll")]
        internal static extern bool DeleteObject(IntPtr hObject);

        /// <summary>
        /// Copies every item's ToString text, joined with "\n" and with no newline after the last
        /// item.
        /// </summary>
        public static void CopiaListBoxToClipboard(ListBox listBoxE)
        {
            StringBuilder stringBuilder = new StringBuilder();
            for (int nlinhaTab = 0; nlinhaTab < listBoxE.Items.Count; nlinhaTab++)
            {
                stringBuilder.Append(listBoxE.Items[nlinhaTab].ToString());
                if (nlinhaTab < listBoxE.Items.Count - 1) stringBuilder.Append("\n");
            }
            // Send the Dict string to the physical Windows Clipboard
            Clipboard.SetText(stringBuilder.ToString());
        }

        /// <summary>
        /// Enables Ctrl+C only when at least one item is selected. e.OriginalSource must be a
        /// ListBox; any other source leaves listBoxE null and the property access throws.
        /// </summary>
        public static void CtrlCCopyCmdCanExecute_ListBox(CanExecuteRoutedEventArgs e)
        {
            ListBox listBoxE = e.OriginalSource as ListBox;
            if (listBoxE.SelectedItems.Count > 0) e.CanExecute = true;
            else e.CanExecute = false;
        }

        /// <summary>
        /// Copies the selected items in SelectedItems order. Each non-null item is followed by
        /// Environment.NewLine, including the last one, unlike CopiaListBoxToClipboard.
        /// </summary>
        public static void CtrlCCopyCmdExecuted_ListBox(ExecutedRoutedEventArgs e)
        {
            ListBox listBoxE = e.OriginalSource as ListBox;

            // Retrieve a string representation of each selected item to use
            // as clipboard data
            string clipboardData = string.Empty;
            foreach (object item in listBoxE.SelectedItems)
            {
                if (item != null)
                {
                    clipboardData += item;
                    clipboardData += Environment.NewLine;
                }
            }
            // Send the Dict string to the physical Windows Clipboard
            Clipboard.SetText(clipboardData);
        }

        /// <summary>
        /// Shared message text callers can show when a run finishes; it is a mutable static field.
        /// </summary>
        public static string strMensagemBoxFim = "Fim de Execução!";

        /// <summary>
        /// Sets the window title from the clicked MenuItem and returns its Tag as an integer. With
        /// tags set by AdicionaMenuDeContextoWPF_Pt, Convert.ToInt16 yields the enum's underlying
        /// value; a value outside the Int16 range throws OverflowException. A non-string Header
        /// makes the title null.
        /// </summary>
        public static int MensageiroMenuItemWPF(Window janela, object sender)
        {
            MenuItem mi = sender as MenuItem;             //Captura menu selecionado
            int modo_sel = Convert.ToInt16(mi.Tag);                 //Convertendo o TAG em inteiro

            janela.Title = mi.Header as string;                     //Atualiza Título
            return modo_sel;
        }

        /// <summary>
        /// Closes the given window and then shuts down the whole WPF application.
        /// </summary>
        public static void FechaJanelasSecundariaEPrincipalWPF(Window janelaSecundaria)
        {
            janelaSecundaria.Close();
            System.Windows.Application.Current.Shutdown();
        }

        /// <summary>
        /// Asks a Yes/No question and closes the window only on Yes; a No answer leaves it open.
        /// </summary>
        public static void FechaJanelaWPF(Window janela, string strMensagem, string strLegenda)
        {
            MessageBoxResult res = MessageBox.Show(strMensagem, strLegenda, System.Windows.MessageBoxButton.YesNo);
            if (res == MessageBoxResult.Yes)
            {
                janela.Close();
            }
        }


    }
}
