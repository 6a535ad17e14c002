/*
 * Static WinForms helpers for pasting clipboard text into lists, capturing a form's pixels from
 * the screen, building preconfigured open and save dialogs for image, text, mesh, DICOM, SID,
 * DAT/RAW, BIN, SGI and CSGI files, and releasing those dialogs afterwards. Clipboard text is
 * split on carriage return and line feed. The ArrayList variants then split each line on tabs and
 * wrap it in a CLinhaWF row. Most dialog families have one full-parameter factory that the shorter
 * overloads call, usually with filter index 2. The Open methods show a dialog and, only on OK,
 * pass it with the form to caller-supplied delegates that do the reading. The OBJ reader expects
 * the stream to be positioned at a run of vertex lines followed by face lines.
 */
#region NAMESPACES IMPORTADOS

using System;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Media;
using System.Resources;
using System.Runtime;
using System.Security.Cryptography;
using System.Security.Policy;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Media.Media3D;

#endregion

namespace QualaLor
{
    public partial class CIO
    {
        #region ESTÁTICOS
        /// <summary>
        /// Appends to listStrEntrada rather than replacing it, and returns true on failure and
        /// false on success. Splitting on both '\r' and '\n' turns every CRLF into an empty entry
        /// between lines, which the loop skips. Example: "a\r\nb" splits into "a", "" and "b", and
        /// only "a" and "b" are added. Lines that hold only whitespace are not empty and are kept.
        /// An empty clipboard yields a single empty string, so All(IsNullOrEmpty) is true, and the
        /// method shows a message, focuses the textbox and returns true before anything is added.
        /// </summary>
        public static bool ColarDados(List<string> listStrEntrada, System.Windows.Forms.TextBox textBoxFoco)
        {
            System.String SDados = System.Windows.Forms.Clipboard.GetText(System.Windows.Forms.TextDataFormat.Text);
            System.String[] sLinhasDados = SDados.Split(new System.Char[] { '\r', '\n' });
            if (sLinhasDados.All(string.IsNullOrEmpty))
            {
                System.Windows.Forms.MessageBox.Show("Não há dados na memória!!!");
                textBoxFoco.Focus();
                return true;
            }
            for (System.Int32 i = 0; i < sLinhasDados.Length; i++)
                if (!sLinhasDados[i].Equals(""))
                    listStrEntrada.Add(sLinhasDados[i]);
            // Trims the backing array to the current count; this cannot throw because Count never
            // exceeds Capacity.
            listStrEntrada.Capacity = listStrEntrada.Count;
            return false;
        }

        /// <summary>
        /// Each clipboard line is split on tabs, and only lines with at least two fields become
        /// CLinhaWF rows. Empty lines and lines without a tab give a single field and are skipped
        /// silently. The emptiness test counts the whole list, including items that were in it
        /// before the call. So an already filled list returns false even when nothing was pasted.
        /// </summary>
        public static bool ColarDados(System.Collections.ArrayList listaEntrada, System.Windows.Forms.TextBox textBoxFoco)
        {
            System.String SDados = System.Windows.Forms.Clipboard.GetText(System.Windows.Forms.TextDataFormat.Text);

            System.String[] sLinhasDados = SDados.Split(new System.Char[] { '\r', '\n' });
            System.String[] sElementosLinhaAtual;
            foreach (System.String linha_i in sLinhasDados)
            {
                sElementosLinhaAtual = linha_i.Split(new char[] { '\t' });
                // A constructor failure on one line shows that line in a message, and the loop
                // goes on with the next line, so one bad row does not stop the paste.
                try
                {
                    if (sElementosLinhaAtual.Length >= 2)
                    {
                        listaEntrada.Add(new CLinhaWF(sElementosLinhaAtual));
                    }
                }
                catch (System.Exception)
                {
                    System.Windows.Forms.MessageBox.Show("Erro ao ler a linha: " + linha_i);
                }
            }
            if (listaEntrada.Count == 0)
            {
                System.Windows.Forms.MessageBox.Show("Não há dados na memória!!!");
                textBoxFoco.Focus();
                return true;
            }
            listaEntrada.Capacity = listaEntrada.Count;
            return false;
        }

        /// <summary>
        /// Same tab-based parsing as the previous overload, but blank lines, whitespace-only lines
        /// and lines without the tab character are dropped before splitting. The separators come
        /// from the CString constants. On success, the list is bound to the grid and the textbox
        /// gets focus; on failure, the grid is left untouched.
        /// </summary>
        public static bool ColarDados(System.Collections.ArrayList listaEntrada, System.Windows.Forms.TextBox textBoxFoco, System.Windows.Forms.DataGrid dataGridEntrada)
        {
            String SDados = System.Windows.Forms.Clipboard.GetText(System.Windows.Forms.TextDataFormat.Text);

            String[] sLinhasDados = SDados.Split(new char[] { CString.cRetornoCarro, CString.cProximaLinha });
            String[] sElementosLinhaAtual;
            foreach (String linha_i in sLinhasDados)
            {
                // IsNullOrWhiteSpace already covers the null and empty cases, so the first test
                // adds no extra filtering.
                if (!String.IsNullOrEmpty(linha_i) && !String.IsNullOrWhiteSpace(linha_i) && linha_i.Contains(CString.cTabulacao))
                {
                    sElementosLinhaAtual = linha_i.Split(new char[] { CString.cTabulacao });
                    try
                    {
                        if (sElementosLinhaAtual.Length >= 2)
                            listaEntrada.Add(new CLinhaWF(sElementosLinhaAtual));
                    }
                    catch (Exception)
                    {
                        MessageBox.Show("Erro ao ler a linha: " + linha_i);
                    }
                }
            }
            if (listaEntrada.Count == 0)
            {
                MessageBox.Show("Não há dados na memória!!!");
                textBoxFoco.Focus();
                return true;
            }
            listaEntrada.Capacity = listaEntrada.Count;

            //ATUALIZA O DATA GRID
            dataGridEntrada.DataSource = null;
            dataGridEntrada.DataSource = listaEntrada;
            textBoxFoco.Focus();
            return false;
        }
        /// <summary>
        /// Copies the screen rectangle covering the form's Location and Size into a new bitmap,
        /// which the caller then owns. Because the copy is taken from the screen rather than drawn
        /// by the form, any window lying over the form at that moment is captured too.
        /// </summary>
        public static Bitmap CapturaForma(Form forma)
        {
            System.Drawing.Rectangle rect = new System.Drawing.Rectangle(forma.Location, forma.Size);
            // Waits 200 ms before copying, since CopyFromScreen takes whatever pixels are on
            // screen at the instant of the call.
            System.Threading.Thread.Sleep(200);
            System.Drawing.Graphics graphics = forma.CreateGraphics();
            // The bitmap is created with the form's Graphics, so it takes that device's
            // resolution, and its size equals the full outer size of the form.
            System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(rect.Width, rect.Height, graphics);
            System.Drawing.Graphics Memgraphics = System.Drawing.Graphics.FromImage(bitmap);
            Memgraphics.CopyFromScreen(rect.X, rect.Y, 0, 0, rect.Size);
            return bitmap;
        }

        /// <summary>
        /// Derives the client-area offset from the outer and client sizes, assuming the left, right
        /// and bottom borders all have the same width. Example: Width 816 and ClientSize.Width 800
        /// give a border of 8. Height 639 and ClientSize.Height 600 then give a top offset of 639 -
        /// 600 - 8 = 31, so the rectangle is at (8, 31) with size 800x600. That rectangle and the
        /// full capture are passed to CPID.CortaArea.
        /// </summary>
        public static Bitmap CapturaNaAreaClienteForma(Form forma)
        {
            Bitmap bmp = CIO.CapturaForma(forma);
            int iLarguraBordas = (forma.Width - forma.ClientSize.Width) / 2;
            int iTopoComBordas = forma.Height - forma.ClientSize.Height - iLarguraBordas;
            Rectangle r = new Rectangle(new System.Drawing.Point(iLarguraBordas, iTopoComBordas), forma.ClientSize);
            return CPID.CortaArea(r, bmp);
        }

        #region CRIACAO DE JANELAS DIALOG
        public static OpenFileDialog CriaOpenFileDialogBMP(EnumImageFormat enumFormatoImagem, int indiceFiltro, string strTituloDlg, bool bSelecaoMultiplosArquivos)
        {
            OpenFileDialog dlgEntrada = new OpenFileDialog();
            string strExtensao = dicionarioFormatoImagem[enumFormatoImagem];
            dlgEntrada.DefaultExt = "." + strExtensao;
            dlgEntrada.Filter = STRFiltroDLG_Imagem(enumFormatoImagem);
            dlgEntrada.FilterIndex = indiceFiltro;
            dlgEntrada.Title = strTituloDlg.Equals(string.Empty) ? string.Format("Abrir Arquivo do Tipo {0}...", strExtensao.ToUpper()) : strTituloDlg;
            dlgEntrada.Multiselect = bSelecaoMultiplosArquivos;
            return dlgEntrada;
        }
        /// <summary>
        /// Defaults to jpg, filter index 2, the generated title and single selection.
        /// </summary>
        public static OpenFileDialog CriaOpenFileDialogBMP()
        {
            return CriaOpenFileDialogBMP(EnumImageFormat.jpg);
        }
        public static OpenFileDialog CriaOpenFileDialogBMP(EnumImageFormat enumFormatoImagem)
        {
            return CriaOpenFileDialogBMP(enumFormatoImagem, 2, string.Empty, false);
        }
        public static OpenFileDialog CriaOpenFileDialogBMP(string strTituloDlg)
        {
            return CriaOpenFileDialogBMP(EnumImageFormat.jpg, 2, strTituloDlg, false);
        }
        public static OpenFileDialog CriaOpenFileDialogBMP(EnumImageFormat enumFormatoImagem, bool bSelecaoMultiplosArquivos)
        {
            return CriaOpenFileDialogBMP(enumFormatoImagem, 2, string.Empty, bSelecaoMultiplosArquivos);
        }
        public static OpenFileDialog CriaOpenFileDialogBMP(EnumImageFormat enumFormatoImagem, string strTituloDlg, bool bSelecaoMultiplosArquivos)
        {
            return CriaOpenFileDialogBMP(enumFormatoImagem, 2, strTituloDlg, bSelecaoMultiplosArquivos);
        }
        public static OpenFileDialog CriaOpenFileDialogBMP(string strTituloDlg, bool bSelecaoMultiplosArquivos)
        {
            return CriaOpenFileDialogBMP(EnumImageFormat.jpg, 2, strTituloDlg, bSelecaoMultiplosArquivos);
        }

        /// <summary>
        /// Save counterpart of the image open factory. It uses the same extension lookup, filter
        /// text and empty-title rule, has no multiselect option, and also needs a non-null title.
        /// </summary>
        public static SaveFileDialog CriaSaveFileDialogBMP(EnumImageFormat enumFormatoImagem, int indiceFiltro, string strTituloDlg)
        {
            SaveFileDialog dlgSalvarEntrada = new SaveFileDialog();
            string strExtensao = dicionarioFormatoImagem[enumFormatoImagem];
            dlgSalvarEntrada.DefaultExt = "." + strExtensao;
            dlgSalvarEntrada.Filter = STRFiltroDLG_Imagem(enumFormatoImagem);
            dlgSalvarEntrada.FilterIndex = indiceFiltro;
            dlgSalvarEntrada.Title = strTituloDlg.Equals(string.Empty) ? string.Format("Salvar Arquivo {0} Como...", strExtensao.ToUpper()) : strTituloDlg;
            return dlgSalvarEntrada;
        }
        /// <summary>
        /// The Save overloads below fill in jpg, filter index 2 or an empty title (which becomes
        /// the generated one) for whatever the caller leaves out.
        /// </summary>
        public static SaveFileDialog CriaSaveFileDialogBMP()
        {
            return CriaSaveFileDialogBMP(EnumImageFormat.jpg, 2, string.Empty);
        }
        public static SaveFileDialog CriaSaveFileDialogBMP(EnumImageFormat enumFormatoImagem)
        {
            return CriaSaveFileDialogBMP(enumFormatoImagem, 2, string.Empty);
        }
        public static SaveFileDialog CriaSaveFileDialogBMP(string strTituloDlg)
        {
            return CriaSaveFileDialogBMP(EnumImageFormat.jpg, 2, strTituloDlg);
        }
        public static SaveFileDialog CriaSaveFileDialogBMP(EnumImageFormat enumFormatoImagem, string strTituloDlg)
        {
            return CriaSaveFileDialogBMP(enumFormatoImagem, 2, strTituloDlg);
        }

        /// <summary>
        /// Filter index 1 selects the first entry, whose pattern combines all the 3D extensions
        /// listed after it.
        /// </summary>
        public static OpenFileDialog CriaOpenFileDialogMESH()
        {
            OpenFileDialog dlgEntrada = new OpenFileDialog();
            dlgEntrada.Title = "Abrir um Arquivo Contendo um Objeto 3D...";
            dlgEntrada.DefaultExt = ".obj";
            dlgEntrada.Filter = "Todos os Arquivos (*.*)|*.3ds;*.max;*.obj;*.objx;*.stl;*.off|3D Studio (*.3ds)|*.3ds|3Ds Max (*.max)|*.lwo|Wavefront (*.obj)|*.obj;*.objx|StereoLithography (*.stl)|*.stl|OFF (*.off)|*.off";
            dlgEntrada.FilterIndex = 1;
            return dlgEntrada;
        }
        /// <summary>
        /// Fixed title, extension and filter. The string overload below replaces the title only
        /// when the argument is neither null nor empty.
        /// </summary>
        public static OpenFileDialog CriaOpenFileDialogDICOM()
        {
            OpenFileDialog dlgEntrada = new OpenFileDialog();
            dlgEntrada.Title = "Abrir um Arquivo de DICOM...";
            dlgEntrada.DefaultExt = ".dcm";
            dlgEntrada.Filter = "Arquivos de Imagem (*.dcm) | *.dcm | Todos os Arquivos (*.*) | *.dcm";
            dlgEntrada.FilterIndex = 2;
            return dlgEntrada;
        }
        public static OpenFileDialog CriaOpenFileDialogDICOM(string strTituloDlg)
        {
            OpenFileDialog dlgEntrada = CriaOpenFileDialogDICOM();
            if (!String.IsNullOrEmpty(strTituloDlg))
                dlgEntrada.Title = strTituloDlg;
            return dlgEntrada;
        }
        /// <summary>
        /// SID open and save dialogs share the same filter string and filter index 2, and differ
        /// only in their fixed titles.
        /// </summary>
        public static OpenFileDialog CriaOpenFileDialogSID()
        {
            OpenFileDialog dlgEntrada = new OpenFileDialog();
            dlgEntrada.Title = "Abrir um Arquivo de Texto SID...";
            dlgEntrada.DefaultExt = ".sid";
            dlgEntrada.Filter = "Arquivos de Imagem (*.sid) | *.sid | Todos os Arquivos (*.*) | *.sid";
            dlgEntrada.FilterIndex = 2;
            return dlgEntrada;
        }
        public static SaveFileDialog CriaSaveFileDialogSID()
        {
            SaveFileDialog dlgSalvar = new System.Windows.Forms.SaveFileDialog();
            dlgSalvar.DefaultExt = ".sid";
            dlgSalvar.Filter = "Arquivos de Imagem (*.sid) | *.sid | Todos os Arquivos (*.*) | *.sid";
            dlgSalvar.FilterIndex = 2;
            dlgSalvar.Title = "Salvar Pilha SID Como...";
            return dlgSalvar;
        }
        /// <summary>
        /// An empty title is replaced by the fixed MAX text. A null title throws, because Equals is
        /// called on it.
        /// </summary>
        public static OpenFileDialog CriaOpenFileDialogMAX(string strTituloDlg)
        {
            OpenFileDialog dlgEntrada = new OpenFileDialog();
            dlgEntrada.Title = strTituloDlg.Equals(string.Empty) ? "Abrir um arquivo MAX..." : strTituloDlg;
            dlgEntrada.DefaultExt = ".max";
            dlgEntrada.Filter = "Arquivos MAX (*.max) | *.max";
            dlgEntrada.FilterIndex = 2;
            return dlgEntrada;
        }
        /// <summary>
        /// Full DAT/RAW factory. The two shorter overloads pass filter index 2 and single
        /// selection, and the parameterless one also passes an empty title, which becomes the
        /// default text here.
        /// </summary>
        public static OpenFileDialog CriaOpenFileDialogDATRAW(string strTituloDlg, int indiceFiltro, bool bSelecaoMultiplosArquivos)
        {
            OpenFileDialog dlgEntrada = new OpenFileDialog();
            dlgEntrada.Title = strTituloDlg.Equals(string.Empty) ? "Abrir uma Pilha DAT (ou RAW) de Imagens..." : strTituloDlg;
            dlgEntrada.DefaultExt = ".dat";
            dlgEntrada.Filter = "Arquivos DAT ou RAW (*.dat;*.raw) | *.dat;*.raw";
            dlgEntrada.FilterIndex = indiceFiltro;
            dlgEntrada.Multiselect = bSelecaoMultiplosArquivos;
            return dlgEntrada;
        }
        public static OpenFileDialog CriaOpenFileDialogDATRAW()
        {
            return CriaOpenFileDialogDATRAW(string.Empty, 2, false);
        }
        public static OpenFileDialog CriaOpenFileDialogDATRAW(string strTituloDlg)
        {
            return CriaOpenFileDialogDATRAW(strTituloDlg, 2, false);
        }
        /// <summary>
        /// Save counterpart with a fixed title and filter index 2; it takes no parameters.
        /// </summary>
        public static SaveFileDialog CriaSaveFileDialogDATRAW()
        {
            SaveFileDialog dlgSave = new SaveFileDialog();
            dlgSave.Title = "Salvar uma Pilha DAT (ou RAW) de Imagens Como...";
            dlgSave.DefaultExt = ".dat";
            dlgSave.Filter = "Arquivos DAT ou RAW (*.dat;*.raw) | *.dat;*.raw";
            dlgSave.FilterIndex = 2;
            return dlgSave;
        }

        /// <summary>
        /// The BIN save dialog and the parameterless BIN open dialog below both use a fixed title,
        /// the BIN filter and filter index 2.
        /// </summary>
        public static SaveFileDialog CriaSaveFileDialogBIN()
        {
            SaveFileDialog dlgSave = new SaveFileDialog();
            dlgSave.Title = "Salvar uma Pilha BIN de Imagens Como...";
            dlgSave.DefaultExt = ".bin";
            dlgSave.Filter = "Arquivos BIN (*.bin) | *.bin | Todos os Arquivos (*.*) | *.bin";
            dlgSave.FilterIndex = 2;
            return dlgSave;
        }

        public static OpenFileDialog CriaOpenFileDialogBIN()
        {
            OpenFileDialog dlgOpen = new OpenFileDialog();
            dlgOpen.Title = "Abrir uma Pilha BIN...";
            dlgOpen.DefaultExt = ".bin";
            dlgOpen.Filter = "Arquivos BIN (*.bin) | *.bin | Todos os Arquivos (*.*) | *.bin";
            dlgOpen.FilterIndex = 2;
            return dlgOpen;
        }
        /// <summary>
        /// A null or empty title is replaced by a fixed default text before forwarding with filter
        /// index 2. The three-argument overload below does no defaulting and assigns whatever title
        /// it is given.
        /// </summary>
        public static OpenFileDialog CriaOpenFileDialogBIN(string strTituloDlg, bool bSelecaoMultiplosArquivos)
        {
            return CriaOpenFileDialogBIN(string.IsNullOrEmpty(strTituloDlg) ? "Abrir uma Pilha SGI de Imagens..." : strTituloDlg, 2, bSelecaoMultiplosArquivos);
        }
        public static OpenFileDialog CriaOpenFileDialogBIN(string strTituloDlg, int indiceFiltro, bool bSelecaoMultiplosArquivos)
        {
            OpenFileDialog dlgOpen = new OpenFileDialog();
            dlgOpen.Title = strTituloDlg;
            dlgOpen.DefaultExt = ".bin";
            dlgOpen.Filter = "Arquivos BIN (*.bin) | *.bin | Todos os Arquivos (*.*) | *.bin";
            dlgOpen.FilterIndex = indiceFiltro;
            dlgOpen.Multiselect = bSelecaoMultiplosArquivos;
            return dlgOpen;
        }
        /// <summary>
        /// Assigns the title as given, with no defaulting, so the empty-title defaulting lives only
        /// in the shorter overloads. The parameterless overload passes string.Empty directly, so
        /// its dialog title stays empty.
        /// </summary>
        public static OpenFileDialog CriaOpenFileDialogSGI(string strTituloDlg, int indiceFiltro, bool bSelecaoMultiplosArquivos)
        {

            OpenFileDialog dlgEntrada = new OpenFileDialog();
            dlgEntrada.Title = strTituloDlg;
            dlgEntrada.DefaultExt = ".sgi";
            dlgEntrada.Filter = "Arquivos SGI (*.sgi) | *.sgi | Todos os Arquivos (*.*) | *.sgi";
            dlgEntrada.FilterIndex = indiceFiltro;
            dlgEntrada.Multiselect = bSelecaoMultiplosArquivos;
            return dlgEntrada;
        }
        public static OpenFileDialog CriaOpenFileDialogSGI()
        {
            return CriaOpenFileDialogSGI(string.Empty, 2, false);
        }
        public static OpenFileDialog CriaOpenFileDialogSGI(string strTituloDlg)
        {
            return CriaOpenFileDialogSGI(string.IsNullOrEmpty(strTituloDlg) ? "Abrir uma Pilha SGI de Imagens..." : strTituloDlg, 2, false);
        }
        public static OpenFileDialog CriaOpenFileDialogSGI(string strTituloDlg, bool bSelecaoMultiplosArquivos)
        {
            return CriaOpenFileDialogSGI(string.IsNullOrEmpty(strTituloDlg) ? "Abrir uma Pilha SGI de Imagens..." : strTituloDlg, 2, bSelecaoMultiplosArquivos);
        }
        /// <summary>
        /// Save dialogs, unlike the SGI open factory, replace an empty title here in the full
        /// method, so every shorter overload gets the default text. A null title throws on Equals.
        /// </summary>
        public static SaveFileDialog CriaSaveFileDialogSGI(string strTituloDlg, int indiceFiltro)
        {
            SaveFileDialog dlgSave = new SaveFileDialog();
            dlgSave.Title = strTituloDlg.Equals(string.Empty) ? "Salvar uma Pilha SGI de Imagens Como..." : strTituloDlg;
            dlgSave.DefaultExt = ".sgi";
            dlgSave.Filter = "Arquivos SGI (*.sgi) | *.sgi | Todos os Arquivos (*.*) | *.sgi";
            dlgSave.FilterIndex = indiceFiltro;
            return dlgSave;

        }
        public static SaveFileDialog CriaSaveFileDialogSGI()
        {
            return CriaSaveFileDialogSGI(string.Empty, 2);
        }
        public static SaveFileDialog CriaSaveFileDialogSGI(string strTituloDlg)
        {
            return CriaSaveFileDialogSGI(strTituloDlg, 2);
        }
        /// <summary>
        /// Defaulting of an empty title happens inside this full method, so all three shorter
        /// overloads get the default CSGI text when given string.Empty. A null title throws on
        /// Equals.
        /// </summary>
        public static OpenFileDialog CriaOpenFileDialogCSGI(string strTituloDlg, int indiceFiltro, bool bSelecaoMultiplosArquivos)
        {
            OpenFileDialog dlgEntrada = new OpenFileDialog();
            dlgEntrada.Title = strTituloDlg.Equals(string.Empty) ? "Abrir uma Pilha CSGI de Imagens Coloridas RGB..." : strTituloDlg;
            dlgEntrada.DefaultExt = ".csgi";
            dlgEntrada.Filter = "Arquivos CSGI (*.csgi) | *.csgi | Todos os Arquivos (*.*) | *.csgi";
            dlgEntrada.FilterIndex = indiceFiltro;
            dlgEntrada.Multiselect = bSelecaoMultiplosArquivos;
            return dlgEntrada;
        }
        public static OpenFileDialog CriaOpenFileDialogCSGI()
        {
            return CriaOpenFileDialogCSGI(string.Empty, 2, false);
        }
        public static OpenFileDialog CriaOpenFileDialogCSGI(string strTituloDlg)
        {
            return CriaOpenFileDialogCSGI(strTituloDlg, 2, false);
        }
        public static OpenFileDialog CriaOpenFileDialogCSGI(string strTituloDlg, bool bSelecaoMultiplosArquivos)
        {
            return CriaOpenFileDialogCSGI(strTituloDlg, 2, bSelecaoMultiplosArquivos);
        }
        /// <summary>
        /// Same empty-title rule as the CSGI open factory. The two shorter overloads below fix the
        /// filter index at 2.
        /// </summary>
        public static SaveFileDialog CriaSaveFileDialogCSGI(string strTituloDlg, int indiceFiltro)
        {
            SaveFileDialog dlgSave = new SaveFileDialog();
            dlgSave.Title = strTituloDlg.Equals(string.Empty) ? "Salvar uma Pilha CSGI de Imagens Coloridas RGB Como..." : strTituloDlg;
            dlgSave.DefaultExt = ".csgi";
            dlgSave.Filter = "Arquivos CSGI (*.csgi) | *.csgi | Todos os Arquivos (*.*) | *.csgi";
            dlgSave.FilterIndex = indiceFiltro;
            return dlgSave;

        }
        public static SaveFileDialog CriaSaveFileDialogCSGI()
        {
            return CriaSaveFileDialogCSGI(string.Empty, 2);
        }
        public static SaveFileDialog CriaSaveFileDialogCSGI(string strTituloDlg)
        {
            return CriaSaveFileDialogCSGI(strTituloDlg, 2);
        }

        /// <summary>
        /// Text counterpart of the image factory, using dicionarioFormatoTexto and
        /// STRFiltroDLG_Texto. Here the generated title shows the extension as stored, without
        /// converting it to upper case.
        /// </summary>
        public static OpenFileDialog CriaOpenFileDialogTexto(EnumTextFormat enumFormatoTexto, string strTituloDlg, int indiceFiltro, bool bSelecaoMultiplosArquivos)
        {
            OpenFileDialog dlgEntrada = new OpenFileDialog();
            string strExtensao = dicionarioFormatoTexto[enumFormatoTexto];
            dlgEntrada.Title = strTituloDlg.Equals(string.Empty) ? string.Format("Abrir Arquivo de Texto do Tipo {0}", strExtensao) : strTituloDlg;
            dlgEntrada.DefaultExt = "." + strExtensao;
            dlgEntrada.Filter = STRFiltroDLG_Texto(enumFormatoTexto);
            dlgEntrada.FilterIndex = indiceFiltro;
            dlgEntrada.Multiselect = bSelecaoMultiplosArquivos;
            return dlgEntrada;
        }
        public static OpenFileDialog CriaOpenFileDialogTexto(EnumTextFormat enumFormatoTexto)
        {
            return CriaOpenFileDialogTexto(enumFormatoTexto, string.Empty, 2, false);
        }
        public static OpenFileDialog CriaOpenFileDialogTexto(EnumTextFormat enumFormatoTexto, string strTituloDlg)
        {
            return CriaOpenFileDialogTexto(enumFormatoTexto, strTituloDlg, 2, false);
        }
        /// <summary>
        /// Always starts with the fixed title. The overload below then overwrites it
        /// unconditionally, so an empty argument there leaves the dialog with an empty title.
        /// </summary>
        public static SaveFileDialog CriaSaveFileDialogTexto(EnumTextFormat enumFormatoTexto)
        {
            SaveFileDialog dlgSaveEntrada = new SaveFileDialog();
            dlgSaveEntrada.Title = "Salvar Arquivo de Texto";
            dlgSaveEntrada.DefaultExt = "." + dicionarioFormatoTexto[enumFormatoTexto];
            dlgSaveEntrada.Filter = STRFiltroDLG_Texto(enumFormatoTexto);
            dlgSaveEntrada.FilterIndex = 2;
            return dlgSaveEntrada;
        }
        public static SaveFileDialog CriaSaveFileDialogTexto(EnumTextFormat enumFormatoTexto, string strTituloDlg)
        {
            SaveFileDialog dlgSaveEntrada = CriaSaveFileDialogTexto(enumFormatoTexto);
            dlgSaveEntrada.Title = strTituloDlg;
            return dlgSaveEntrada;
        }

        public static string STRFiltroDLG_Imagem(EnumImageFormat enumFormatoImagem)
        {
            int iAux = 0;
            string strFormatoAtual = string.Empty;
            string[] vtstrFormatosArquivosUteisExternos = new string[vtFormatosArquivosImagem.Length - 1];
            foreach (EnumImageFormat formato_i in vtFormatosArquivosImagem)
                if (enumFormatoImagem == formato_i)
                    strFormatoAtual = dicionarioFormatoImagem[formato_i];
                else
                    vtstrFormatosArquivosUteisExternos[iAux++] = dicionarioFormatoImagem[formato_i];
            string strFormatosTodosArquivosImagem = string.Empty;
            // Adds a semicolon after every extension except the last. With a single known format
            // the list stays empty and the description becomes "(*.ext;)".
            for (int i = 0; i < vtstrFormatosArquivosUteisExternos.Length; i++)
            {
                if (i < vtstrFormatosArquivosUteisExternos.Length - 1)
                    strFormatosTodosArquivosImagem += string.Format("*.{0};", vtstrFormatosArquivosUteisExternos[i]);
                else
                    strFormatosTodosArquivosImagem += string.Format("*.{0}", vtstrFormatosArquivosUteisExternos[i]);
            }
            return string.Format("Arquivo de Imagem (*.{0};{1})|{2}|Todos os Arquivos(*.*)|*.*", strFormatoAtual, strFormatosTodosArquivosImagem, strFormatosTodosArquivosImagem);
        }
        /// <summary>
        /// Same construction as STRFiltroDLG_Imagem over vtFormatosArquivosTexto and
        /// dicionarioFormatoTexto, with the same rule that the requested format appears there
        /// exactly once.
        /// </summary>
        public static string STRFiltroDLG_Texto(EnumTextFormat enumFormatoTextoEntrada)
        {
            int iAux = 0;
            string strFormatoAtual = string.Empty;
            string[] vtstrFormatosArquivosUteisExternos = new string[vtFormatosArquivosTexto.Length - 1];
            foreach (EnumTextFormat formato_i in vtFormatosArquivosTexto)
                if (enumFormatoTextoEntrada == formato_i)
                    strFormatoAtual = dicionarioFormatoTexto[formato_i];
                else
                    vtstrFormatosArquivosUteisExternos[iAux++] = dicionarioFormatoTexto[formato_i];
            string strFormatosTodosArquivosTexto = string.Empty;

            for (int i = 0; i < vtstrFormatosArquivosUteisExternos.Length; i++)
            {
                if (i < vtstrFormatosArquivosUteisExternos.Length - 1)
                    strFormatosTodosArquivosTexto += string.Format("*.{0};", vtstrFormatosArquivosUteisExternos[i]);
                else
                    strFormatosTodosArquivosTexto += string.Format("*.{0}", vtstrFormatosArquivosUteisExternos[i]);
            }
            return string.Format("Arquivo de Texto (*.{0};{1})|{2}|Todos os Arquivos(*.*)|*.*", strFormatoAtual, strFormatosTodosArquivosTexto, strFormatosTodosArquivosTexto);
        }
        #endregion
        #region LIBERA_ANULA_OBJETOS_NO_FINAL_DE_OPERACOES_I/O_DE_INTERFACE
        /// <summary>
        /// Disposes the dialog. Setting the parameter to null changes only this method's copy, so
        /// the caller's variable still refers to the disposed dialog. A null argument throws at
        /// Dispose, before the null test is reached.
        /// </summary>
        public static void LiberaEAnula(SaveFileDialog dlgSaveEntrada)
        {
            dlgSaveEntrada.Dispose();
            if (dlgSaveEntrada != null)
                dlgSaveEntrada = null;
        }

        /// <summary>
        /// Same behaviour as the SaveFileDialog overload: dispose first, then clear the local
        /// parameter only.
        /// </summary>
        public static void LiberaEAnula(OpenFileDialog dlgOpenEntrada)
        {
            dlgOpenEntrada.Dispose();
            if (dlgOpenEntrada != null)
                dlgOpenEntrada = null;
        }

        /// <summary>
        /// Releases the dialog first, then hands the image to CPID.LiberaEAnula.
        /// </summary>
        public static void LiberaEAnula(OpenFileDialog dlgOpenEntrada, System.Drawing.Image imagemEntrada)
        {
            CIO.LiberaEAnula(dlgOpenEntrada);
            CPID.LiberaEAnula(imagemEntrada);
        }

        public static void LiberaEAnula(OpenFileDialog dlgOpenEntrada1, OpenFileDialog dlgOpenEntrada2)
        {
            CIO.LiberaEAnula(dlgOpenEntrada1);
            CIO.LiberaEAnula(dlgOpenEntrada2);
        }

        /// <summary>
        /// Disposes the dialog before passing the form and the caption text to
        /// CControles.RestabeleceLegendaCursorPadroes. The two overloads below follow the same
        /// order, disposing the open dialog before the save dialog.
        /// </summary>
        public static void LiberaObjetoVoltaLegedaCursorPadroes(System.Windows.Forms.Form forma, string strLegendaPadrao, OpenFileDialog dlgOpen)
        {
            CIO.LiberaEAnula(dlgOpen);
            CControles.RestabeleceLegendaCursorPadroes(forma, strLegendaPadrao);
        }

        public static void LiberaObjetoVoltaLegedaCursorPadroes(System.Windows.Forms.Form forma, string strLegendaPadrao, SaveFileDialog dlgSave)
        {
            CIO.LiberaEAnula(dlgSave);
            CControles.RestabeleceLegendaCursorPadroes(forma, strLegendaPadrao);
        }

        public static void LiberaObjetoVoltaLegedaCursorPadroes(System.Windows.Forms.Form forma, string strLegendaPadrao, OpenFileDialog dlgOpen, SaveFileDialog dlgSave)
        {
            CIO.LiberaEAnula(dlgOpen);
            CIO.LiberaEAnula(dlgSave);
            CControles.RestabeleceLegendaCursorPadroes(forma, strLegendaPadrao);
        }
        #endregion

        /// <summary>
        /// Reads one group of vertex lines and then the face lines that follow it from sr. The
        /// first token of each line is compared with strChaveVertices or strChaveFaces. Vertex
        /// lines are renumbered from NAcumuladoVertices upwards; the caller works out the next
        /// group's starting number from the collection's count. The first line that matches neither
        /// key ends the method. That line has already been read and is discarded, so the caller's
        /// next read starts after it.
        /// </summary>
        public static void ListStrPorModelo_VerticesFaces_OBJ(char cSeparadorGeral, string strChaveOrgaos, string strChaveVertices, string strChaveFaces, int NAcumuladoVertices, StreamReader sr, out Point3DCollection colecaoPtr3dVerticesOrgao, out List<string> listStrIdsFaces)
        {
            List<string> listPtr3dVerticesOrgaoAtual = new List<string>();
            listStrIdsFaces = new List<string>();
            colecaoPtr3dVerticesOrgao = new Point3DCollection();

            // The counter starts one below NAcumuladoVertices and is incremented before use, so
            // the first vertex gets NAcumuladoVertices. Example: with 5 and key "v", the line "v 1
            // 2 3" becomes "5 1 2 3". Replace changes every occurrence of the key in the line, not
            // only the leading token.
            int NVerticesAcumuladosOrgaoAtual = NAcumuladoVertices - 1;
            string strLAtual;
            string[] strLAtualES;
            while (true)
            {
                strLAtualES = CIO.ToArray1DStr(cSeparadorGeral, sr, out strLAtual);
                if (strLAtualES != null && strLAtualES[0].Equals(strChaveVertices))
                {
                    NVerticesAcumuladosOrgaoAtual++;
                    listPtr3dVerticesOrgaoAtual.Add(strLAtual.Replace(strChaveVertices, NVerticesAcumuladosOrgaoAtual.ToString()));
                }
                else
                    break;
            }
            // Each renumbered line is parsed by CConverte.ToPoint3D using the same separator and
            // the field indices 2, 3 and 4.
            for (int i = 0; i < listPtr3dVerticesOrgaoAtual.Count; i++)
                colecaoPtr3dVerticesOrgao.Add(CConverte.ToPoint3D(listPtr3dVerticesOrgaoAtual[i], cSeparadorGeral, 2, 3, 4));
            // On entry, strLAtualES holds the first non-vertex line, or null at end of stream.
            // Face lines are stored with term 0 (the key) removed by CString.DeletaUmTermo.
            while (strLAtualES != null)
            {
                if (strLAtualES[0].Equals(strChaveFaces))
                    listStrIdsFaces.Add(CString.DeletaUmTermo(strLAtual, cSeparadorGeral, 0));
                else
                    return;
                strLAtualES = CIO.ToArray1DStr(cSeparadorGeral, sr, out strLAtual);
                if (strLAtualES == null)
                    return;
            } //-- ENQUANTO A STREAM NAO ACABAR
        }

        /// <summary>
        /// Skips empty lines and splits the next non-empty one on cSeparador. Returns null when
        /// the stream ends before a non-empty line is read.
        /// </summary>
        public static string[] ToArray1DStr(char cSeparador, StreamReader sr, out string linhaAtual)
        {
            // The do-while reads at least once. When the stream is already at its end, ReadLine
            // gives null and the method returns null. Whitespace-only lines count as non-empty and
            // are not skipped. A line is passed through CString.StrComApenasUmEspaco before it is
            // split.
            do
            {
                linhaAtual = sr.ReadLine();
                if (!string.IsNullOrEmpty(linhaAtual))
                {
                    break;
                }
            } while (!sr.EndOfStream);

            if (string.IsNullOrEmpty(linhaAtual))
                return null;
            return CString.StrComApenasUmEspaco(linhaAtual).Split(new char[] { cSeparador });
        }

        /// <summary>
        /// Looks for the first line that contains the separator and splits into at least
        /// tamMinimoAceitavel fields. The result can be null when no line with the separator was
        /// examined. It can also be the split of the last examined line even if that split is
        /// shorter than the minimum. A line that ends the stream when read is never examined,
        /// because EndOfStream is checked before it. So a stream whose only non-empty line is also
        /// its last returns null.
        /// </summary>
        public static string[] ToArray1DStr(char cSeparador, StreamReader sr, int tamMinimoAceitavel, out string linhaAtual)
        {
            string[] vtstrAtual = null;
            linhaAtual = string.Empty;
            while (!sr.EndOfStream)
            {
                linhaAtual = sr.ReadLine();
                if (!string.IsNullOrEmpty(linhaAtual))
                {
                    break;
                }
            } //-- ENQUANTO A STREAM NAO ACABAR
            // The second loop keeps the current line from the first loop and reads a new one only
            // after the current line has been rejected.
            while (!sr.EndOfStream)
            {
                if (!string.IsNullOrEmpty(linhaAtual) && linhaAtual.Contains(cSeparador))
                {
                    vtstrAtual = CString.StrComApenasUmEspaco(linhaAtual).Split(new char[] { cSeparador });
                    if (vtstrAtual.Length >= tamMinimoAceitavel)
                    {
                        break;
                    }
                }
                linhaAtual = sr.ReadLine();
            }
            return vtstrAtual;
        }

        #region OPEN FILE
        /// <summary>
        /// The dialog is passed to fd and not disposed here, so releasing it falls to fd or its
        /// callers, for example through LiberaEAnula. Cancelling does nothing.
        /// </summary>
        public static void OpenBIN(Form forma, fdToVoid_FormOpen fd)
        {
            OpenFileDialog dlgEntrada = CriaOpenFileDialogBIN();
            if (dlgEntrada.ShowDialog() == DialogResult.OK)
                fd(forma, dlgEntrada);
        }
        /// <summary>
        /// Only CortarVolumeBIN opens a window, shown non-modally with the caller's icon; any other
        /// enum value does nothing. The form argument is used only for its icon.
        /// </summary>
        public static void OpenBIN(Form forma, EnumMinhasJanelasWF enumTipoWF)
        {
            if (enumTipoWF == EnumMinhasJanelasWF.CortarVolumeBIN)
            {
                CortarVolumeBIN form = new CortarVolumeBIN(forma.Icon);
                form.Show();
            }
            else //-- OUTROS -- EXPANSIVIDADE
            {
            }
        }
        /// <summary>
        /// Shows FormaCLF modally with the given array. Only when its bCalcular is true after it
        /// closes, and the type is CortarVolumeBIN, is a non-modal CortarVolumeBIN window created
        /// with that FormaCLF instance.
        /// </summary>
        public static void OpenBIN(Form forma, EnumMinhasJanelasWF enumTipoWF, CSzs3D[] vtszs3_LegsDlgClfFim_LegsCLF_ValsCLF)
        {
            FormaCLF formangulo = new FormaCLF(forma.Icon, vtszs3_LegsDlgClfFim_LegsCLF_ValsCLF);
            formangulo.ShowDialog();
            if (formangulo.bCalcular)
            {
                if (enumTipoWF == EnumMinhasJanelasWF.CortarVolumeBIN)
                {
                    CortarVolumeBIN form = new CortarVolumeBIN(forma.Icon, formangulo);
                    form.Show();
                }
                else //-- OUTROS -- EXPANSIVIDADE
                {
                }
            }
            else
            {
            }
        }
        /// <summary>
        /// Element 0 must exist, since its STRColunas supplies the dialog title; when that text is
        /// empty, the default BIN dialog is used instead. After OK, an array of exactly two
        /// elements gives FormaCLF element 1 alone. Any other length gives it the array without
        /// element 0, through CSzs3D.DeletaUmElemento. fde runs only if FormaCLF ends with
        /// bCalcular true, and it receives the form, the enum value, that FormaCLF, the dialog and
        /// fdi.
        /// </summary>
        public static void OpenBIN(Form forma, EnumTipoReamostragem enumvalor, CSzs3D[] vtszs3_LegsDlgInicioFim_Legs0Clf0_LegsCLF_ValsCLF, fdToVoid_FormEnumFclfOpen_FDBIN fde, fdToBin_EnumFclfBin fdi)
        {
            OpenFileDialog dlgEntrada = string.IsNullOrEmpty(vtszs3_LegsDlgInicioFim_Legs0Clf0_LegsCLF_ValsCLF[0].STRColunas) ? CriaOpenFileDialogBIN() : CriaOpenFileDialogBIN(vtszs3_LegsDlgInicioFim_Legs0Clf0_LegsCLF_ValsCLF[0].STRColunas, false);
            if (dlgEntrada.ShowDialog() == DialogResult.OK)
            {
                FormaCLF formangulo = vtszs3_LegsDlgInicioFim_Legs0Clf0_LegsCLF_ValsCLF.Length == 2 ? new FormaCLF(forma.Icon, vtszs3_LegsDlgInicioFim_Legs0Clf0_LegsCLF_ValsCLF[1]) : new FormaCLF(forma.Icon, CSzs3D.DeletaUmElemento(vtszs3_LegsDlgInicioFim_Legs0Clf0_LegsCLF_ValsCLF, 0));
                formangulo.ShowDialog();
                if (formangulo.bCalcular)
                    fde(forma, enumvalor, formangulo, dlgEntrada, fdi);
            }
            else
            {
            }
        }

        /// <summary>
        /// All the BMP open flows use the parameterless factory, which means jpg, filter index 2
        /// and single selection. Each one calls its delegate only on OK, and none of them disposes
        /// the dialog.
        /// </summary>
        public static void OpenBMP(Form forma, fdToVoid_FormOpen fd)
        {
            OpenFileDialog dlgEntrada = CriaOpenFileDialogBMP();
            if (dlgEntrada.ShowDialog() == DialogResult.OK)
                fd(forma, dlgEntrada);
        }
        /// <summary>
        /// The CSzs3D argument and fdi are passed unchanged to fde together with the chosen dialog.
        /// </summary>
        public static void OpenBMP(Form forma, CSzs3D szs3_StrDadosLegIncioLegFim, fdToVoid_FormSzs3Open_FDBMP fde, fdToBmp_StrBmp fdi)
        {
            OpenFileDialog dlgOpenEntrada = CriaOpenFileDialogBMP();
            if (dlgOpenEntrada.ShowDialog() == DialogResult.OK)
                fde(forma, szs3_StrDadosLegIncioLegFim, dlgOpenEntrada, fdi);
        }
        public static void OpenBMP(Form forma, fdToVoid_FormOpen_FDARRAY1DBMP fde, fdToArray1DBmp_Bmp fdi)
        {
            OpenFileDialog dlgOpenEntrada = CriaOpenFileDialogBMP();
            if (dlgOpenEntrada.ShowDialog() == DialogResult.OK)
                fde(forma, dlgOpenEntrada, fdi);
        }
        /// <summary>
        /// The two flags are not used here and go straight to fd, together with the form and the
        /// chosen dialog.
        /// </summary>
        public static void OpenBMP(Form forma, bool bRetornarContagemNula, bool bUsarTabelaCoresSistema, fdToVoid_Form2BoolOpen fd)
        {
            OpenFileDialog dlgEntrada = CriaOpenFileDialogBMP();
            if (dlgEntrada.ShowDialog() == DialogResult.OK)
                fd(forma, bRetornarContagemNula, bUsarTabelaCoresSistema, dlgEntrada);
        }
        #endregion
        #endregion
    }
}
