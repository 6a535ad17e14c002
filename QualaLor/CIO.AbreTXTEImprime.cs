/*
 * Static helpers shared by the CIO partial class fall into three groups. The first asks for a
 * file, collects parameters in modal forms and then hands everything to caller-supplied delegates.
 * The second converts between GDI+ image formats and EnumImageFormat, and the third prints
 * bitmaps, WPF controls and PDF files. The open methods follow a fixed order: file dialog OK, then
 * each parameter window shown modally, then a bCalcular check, and only then the delegate.
 * Printing a file goes through the static CIO.bmpSaidaImpressao, which ImprimeImagem sets before
 * printing and the PrintPage handler Imprimir reads. The Cria_E_Salva routines save the form
 * caption, load input, run a delegate, restore caption and cursor, and pass the result on to be
 * saved and shown.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;
using System.Management;
using System.Printing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Forms;
using System.Windows.Media.Imaging;
using System.Windows.Media.Media3D;
using Xceed.Wpf.Toolkit;

namespace QualaLor
{
    public partial class CIO
    {
        /// <summary>
        /// Element 0's STRColunas goes to CriaOpenFileDialogSGI, and the whole array plus
        /// CString.cEspacoBranco goes to FormaCLF. fd runs only if the file dialog returns OK and
        /// the form's bCalcular is true afterwards. It receives the calling form, the filled
        /// FormaCLF and the still-open dialog, so it can read both the parameters and the chosen
        /// file names.
        /// </summary>
        public static void OpenSGIs(
                                    Form forma,
                                    CSzs3D[] vtszs3_LegsDlgClfFim_LegsCLF_ValsCLF,
                                    fdToVoid_FormFclfOpen fd)
        {
            OpenFileDialog dlgOpen = CriaOpenFileDialogSGI(vtszs3_LegsDlgClfFim_LegsCLF_ValsCLF[0].STRColunas, true);
            if (dlgOpen.ShowDialog() == DialogResult.OK)
            {
                FormaCLF fclf = new FormaCLF(forma.Icon, vtszs3_LegsDlgClfFim_LegsCLF_ValsCLF, CString.cEspacoBranco);
                fclf.ShowDialog();
                // bCalcular is the go-ahead flag read once the modal form closes; when it is false
                // the method returns without calling the delegate.
                if (!fclf.bCalcular) return;
                fd(forma, fclf, dlgOpen);
            }
        }

        /// <summary>
        /// Identical flow to the overload above; enumVisual is not used here and is only forwarded
        /// unchanged to fd together with the form, the FormaCLF and the dialog.
        /// </summary>
        public static void OpenSGIs(
                                    Form forma,
                                    EnumVisualBMP enumVisual,
                                    CSzs3D[] vtszs3_LegsDlgClfFim_LegsCLF_ValsCLF,
                                    fdToVoid_FormEnumVisualFclfOpen fd)
        {
            OpenFileDialog dlgOpen = CriaOpenFileDialogSGI(vtszs3_LegsDlgClfFim_LegsCLF_ValsCLF[0].STRColunas, true);
            if (dlgOpen.ShowDialog() == DialogResult.OK)
            {
                FormaCLF fclf = new FormaCLF(forma.Icon, vtszs3_LegsDlgClfFim_LegsCLF_ValsCLF, CString.cEspacoBranco);
                fclf.ShowDialog();
                if (!fclf.bCalcular) return;
                fd(forma, enumVisual, fclf, dlgOpen);
            }
        }

        /// <summary>
        /// Unlike the other SGI overloads, the dialog text is a fixed string and a single CSzs3D is
        /// used. FormaCLF receives a fixed Point3D in the same constructor position that the
        /// ptr3dJanTextBoxLabel overload below fills from its parameter. enumvalor is forwarded
        /// untouched to fd.
        /// </summary>
        public static void OpenSGIs(
                                    Form forma,
                                    EnumTipoReamostragem enumvalor,
                                    CSzs3D szs3_LegJanLegClValC,
                                    fdToVoid_FormEnumReamostragemFclfOpen fd)
        {
            OpenFileDialog dlgOpen = CriaOpenFileDialogSGI("Abrir um dos Arquivos SGI da Coleção...", true);
            if (dlgOpen.ShowDialog() == DialogResult.OK)
            {
                FormaCLF fclf = new FormaCLF(forma.Icon, new Point3D(400, 30, 250), szs3_LegJanLegClValC);
                fclf.ShowDialog();
                if (!fclf.bCalcular) return;
                fd(forma, enumvalor, fclf, dlgOpen);
            }
        }

        /// <summary>
        /// Uses a two-level delegate chain: fde is called with fdi as its last argument, so fde
        /// decides when and how often the inner SGI-producing step runs. Element 0 supplies the
        /// dialog text (STRColunas) and the two strings STRLinhas and STRFatias passed to fde.
        /// Element 1 configures the FormaCLF, so the array needs at least two entries.
        /// </summary>
        public static void OpenSGIs(
                                    Form forma,
                                    Point3D ptr3dJanTextBoxLabel,
                                    CSzs3D[] vtszs3_LegsDlgInicioFim_LegJanLegClValC,
                                    fdToVoid_Form2StrFclfOpen_FDSGI fde,
                                    fdToSgi_FormFclfOpen fdi)
        {
            OpenFileDialog dlgOpen = CriaOpenFileDialogSGI(vtszs3_LegsDlgInicioFim_LegJanLegClValC[0].STRColunas, true);
            if (dlgOpen.ShowDialog() == DialogResult.OK)
            {
                FormaCLF fclf = new FormaCLF(forma.Icon, ptr3dJanTextBoxLabel, vtszs3_LegsDlgInicioFim_LegJanLegClValC[1]);
                fclf.ShowDialog();
                if (!fclf.bCalcular) return;
                fde(forma, vtszs3_LegsDlgInicioFim_LegJanLegClValC[0].STRLinhas, vtszs3_LegsDlgInicioFim_LegJanLegClValC[0].STRFatias, fclf, dlgOpen, fdi);
            }
        }

        /// <summary>
        /// No file dialog is shown; the STL lines come in ready-made through listaStrSTL and are
        /// passed straight to fde with fdi. Only FormaCLF's bCalcular gates the call. Note that
        /// element 0 supplies STRColunas and STRFatias here, not STRLinhas as in the SGI overloads.
        /// </summary>
        public static void OpenSTL(
                                    Form forma,
                                    CSzs3D[] vtszs3_LegsInicioClfFim_LegsCLF_ValsCLF,
                                    List<string> listaStrSTL,
                                    fdToVoid_Form2StrFclfListStr_FDSGI fde,
                                    fdToSgi_FclfListStr fdi)
        {
            FormaCLF fclf = new FormaCLF(forma.Icon, vtszs3_LegsInicioClfFim_LegsCLF_ValsCLF);
            fclf.ShowDialog();
            if (!fclf.bCalcular) return;
            fde(forma, vtszs3_LegsInicioClfFim_LegsCLF_ValsCLF[0].STRColunas, vtszs3_LegsInicioClfFim_LegsCLF_ValsCLF[0].STRFatias, fclf, listaStrSTL, fdi);
        }

        /// <summary>
        /// Simplest open path: there is no parameter window, so a confirmed text-file dialog goes
        /// directly to fde. fde receives the caption strings from STRLinhas and STRFatias, the
        /// dialog and the inner delegate fdi.
        /// </summary>
        public static void OpenTXT(
                                    Form forma,
                                    CSzs3D szs3_LegsDlgInicioFim,
                                    fdToVoid_Form2StrOpen_FDVOID fde,
                                    fdToVoid_Open fdi)
        {
            OpenFileDialog dlgOpen = CriaOpenFileDialogTexto(EnumTextFormat.txt, szs3_LegsDlgInicioFim.STRColunas);
            if (dlgOpen.ShowDialog() == DialogResult.OK)
                fde(forma, szs3_LegsDlgInicioFim.STRLinhas, szs3_LegsDlgInicioFim.STRFatias, dlgOpen, fdi);
        }

        /// <summary>
        /// Same shape as the first OpenSGIs overload but with a text-file dialog, and FormaCLF is
        /// built from the array alone without the extra blank-space argument.
        /// </summary>
        public static void OpenTXT(
                                    Form forma,
                                    CSzs3D[] vtszs3_LegsDlgClfFim_LegsCLF_ValsCLF,
                                    fdToVoid_FormFclfOpen fd)
        {
            OpenFileDialog dlgOpen = CriaOpenFileDialogTexto(EnumTextFormat.txt, vtszs3_LegsDlgClfFim_LegsCLF_ValsCLF[0].STRColunas);
            if (dlgOpen.ShowDialog() == DialogResult.OK)
            {
                FormaCLF fclf = new FormaCLF(forma.Icon, vtszs3_LegsDlgClfFim_LegsCLF_ValsCLF);
                fclf.ShowDialog();
                if (!fclf.bCalcular) return;
                fd(forma, fclf, dlgOpen);
            }
        }

        /// <summary>
        /// A Planilha spreadsheet window replaces FormaCLF as the parameter step. It is built from
        /// listaEntrada, element 1 of the array and the column names, and its own bCalcular gates
        /// the call. Element 0 provides the dialog text and the two strings for fde, so the array
        /// needs at least two entries.
        /// </summary>
        public static void OpenTXT(
                                    Form forma,
                                    CSzs3D[] vtszs3Legs_DlgInicioFim_JanPlhBotao,
                                    System.Collections.ArrayList listaEntrada,
                                    string[] strsNomesColunas,
                                    fdToVoid_Form2StrPlhOpen_FDSGIOPEN fde,
                                    fdToSgi_FormPlhOpen fdi)
        {
            OpenFileDialog dlgOpen = CriaOpenFileDialogTexto(EnumTextFormat.txt, vtszs3Legs_DlgInicioFim_JanPlhBotao[0].STRColunas);
            if (dlgOpen.ShowDialog() == DialogResult.OK)
            {
                Planilha plh = new Planilha(forma.Icon, listaEntrada, vtszs3Legs_DlgInicioFim_JanPlhBotao[1], strsNomesColunas);
                plh.ShowDialog();
                if (!plh.bCalcular) return;
                fde(forma, vtszs3Legs_DlgInicioFim_JanPlhBotao[0].STRLinhas, vtszs3Legs_DlgInicioFim_JanPlhBotao[0].STRFatias, plh, dlgOpen, fdi);
            }
        }

        /// <summary>
        /// Same steps as the previous overload; only the delegate types differ, with fdi returning
        /// nothing instead of an SGI. The compiler picks between the two overloads by those
        /// delegate types.
        /// </summary>
        public static void OpenTXT(
                                    Form forma,
                                    CSzs3D[] vtszs3Legs_DlgInicioFim_JanPlhBotao,
                                    System.Collections.ArrayList listaEntrada,
                                    string[] strsNomesColunas,
                                    fdToVoid_Form2StrPlhOpen_FDVOID fde,
                                    fdToVoid_FormPlhOpen fdi)
        {
            OpenFileDialog dlgOpen = CriaOpenFileDialogTexto(EnumTextFormat.txt, vtszs3Legs_DlgInicioFim_JanPlhBotao[0].STRColunas);
            if (dlgOpen.ShowDialog() == DialogResult.OK)
            {
                Planilha plh = new Planilha(forma.Icon, listaEntrada, vtszs3Legs_DlgInicioFim_JanPlhBotao[1], strsNomesColunas);
                plh.ShowDialog();
                if (!plh.bCalcular) return;
                fde(forma, vtszs3Legs_DlgInicioFim_JanPlhBotao[0].STRLinhas, vtszs3Legs_DlgInicioFim_JanPlhBotao[0].STRFatias, plh, dlgOpen, fdi);
            }
        }

        /// <summary>
        /// No file is chosen here; the result comes entirely from the parameters. Element 1
        /// configures FormaCLF and element 0 supplies the two strings handed to fde along with the
        /// form and fdi, whose delegate type returns a bitmap.
        /// </summary>
        public static void OpenVOID(
                                    Form forma,
                                    CSzs3D[] vtszs3_Legs0InicioFim_LegJanLegCValC,
                                    fdToVoid_Form2StrFclf_FDBMPFCLF fde,
                                    fdToBmp_Fclf fdi)
        {
            FormaCLF fclf = new FormaCLF(forma.Icon, vtszs3_Legs0InicioFim_LegJanLegCValC[1]);
            fclf.ShowDialog();
            if (!fclf.bCalcular) return;
            fde(forma, vtszs3_Legs0InicioFim_LegJanLegCValC[0].STRLinhas, vtszs3_Legs0InicioFim_LegJanLegCValC[0].STRFatias, fclf, fdi);
        }

        /// <summary>
        /// Same steps as the overload above, distinguished only by fde and fdi having SGI-returning
        /// delegate types.
        /// </summary>
        public static void OpenVOID(
                                    Form forma,
                                    CSzs3D[] vtszs3_Legs0InicioFim_LegJanLegCValC,
                                    fdToVoid_Form2StrFclf_FDSGIFCLF fde,
                                    fdToSgi_Fclf fdi)
        {
            FormaCLF fclf = new FormaCLF(forma.Icon, vtszs3_Legs0InicioFim_LegJanLegCValC[1]);
            fclf.ShowDialog();
            if (!fclf.bCalcular) return;
            fde(forma, vtszs3_Legs0InicioFim_LegJanLegCValC[0].STRLinhas, vtszs3_Legs0InicioFim_LegJanLegCValC[0].STRFatias, fclf, fdi);
        }

        /// <summary>
        /// Worked example with six entries a0..a5: removing index 4 gives a0,a1,a2,a3,a5, then
        /// removing index 0 gives a1,a2,a3,a5 for the first form. a4 configures the second form and
        /// a0 supplies STRLinhas and STRFatias for fde. With exactly five entries the first form
        /// gets a1,a2,a3.
        /// </summary>
        public static void OpenVOID(
                                    Form forma,
                                    CSzs3D[] vtszs3_LegsDlgInicioFim_Legs0Clf0_LegsCLF_ValsCLF_LegJanLegCValC,
                                    fdToVoid_Form2Str2Fclf_FDVOID fde,
                                    fdToVoid_2Fclf_FDSGI fdi1,
                                    fdToSgi_Pt3RStr fdi2)
        {
            // The first dialog is given the array with indexes 0 and 4 removed, via DeletaUmElemento, and
            // element 4 goes to the second dialog alone. The array must therefore hold at least
            // five entries.
            FormaCLF fclf0 = new FormaCLF(forma.Icon, CSzs3D.DeletaUmElemento(CSzs3D.DeletaUmElemento(vtszs3_LegsDlgInicioFim_Legs0Clf0_LegsCLF_ValsCLF_LegJanLegCValC, 4), 0));
            // The forms open one after another, and cancelling the first returns before the second
            // is ever created.
            fclf0.ShowDialog();
            if (!fclf0.bCalcular) return;
            FormaCLF fclf1 = new FormaCLF(forma.Icon, vtszs3_LegsDlgInicioFim_Legs0Clf0_LegsCLF_ValsCLF_LegJanLegCValC[4]);
            fclf1.ShowDialog();
            if (!fclf1.bCalcular) return;
            // fde receives both confirmed forms and both inner delegates, fdi1 and fdi2, and
            // decides itself how to combine them.
            fde(forma, vtszs3_LegsDlgInicioFim_Legs0Clf0_LegsCLF_ValsCLF_LegJanLegCValC[0].STRLinhas, vtszs3_LegsDlgInicioFim_Legs0Clf0_LegsCLF_ValsCLF_LegJanLegCValC[0].STRFatias, fclf0, fclf1, fdi1, fdi2);
        }

        /// <summary>
        /// Two confirmations are needed: FormaCLF (element 1 with the given Point3D) and then a
        /// Planilha filled from the mts2_Plh matrix, element 2 and the column names. Cancelling
        /// either window returns without calling fde. The array therefore needs at least three
        /// entries, with element 0 supplying the strings.
        /// </summary>
        public static void OpenVOID(Form forma,
                                    Point3D ptr3dJanTextBoxLabel,
                                    CSzs3D[] vtszs3_Legs0InicioFim_LegJanLegCValC_LegsJanPlh0,
                                    string[,] mts2_Plh,
                                    string[] strsNomesColunas,
                                    fdToVoid_Form2StrFclfPlh_FDVOID fde,
                                    fdToVoid_FormFclfPlh fdi)
        {
            FormaCLF fclf = new FormaCLF(forma.Icon, ptr3dJanTextBoxLabel, vtszs3_Legs0InicioFim_LegJanLegCValC_LegsJanPlh0[1]);
            fclf.ShowDialog();
            if (fclf.bCalcular)
            {
                Planilha plh = new Planilha(forma.Icon, mts2_Plh, vtszs3_Legs0InicioFim_LegJanLegCValC_LegsJanPlh0[2], strsNomesColunas);
                plh.ShowDialog();
                if (plh.bCalcular)
                    fde(forma, vtszs3_Legs0InicioFim_LegJanLegCValC_LegsJanPlh0[0].STRLinhas, vtszs3_Legs0InicioFim_LegJanLegCValC_LegsJanPlh0[0].STRFatias, fclf, plh, fdi);
            }
        }

        /// <summary>
        /// The only save-side entry point in this group: after a confirmed save dialog, fde gets
        /// the two strings, the dialog and two inner delegates. One of those delegates produces a
        /// CSGI from a string and the other consumes a CSGI.
        /// </summary>
        public static void SaveCSGIs(
                                        Form forma,
                                        CSzs3D szs3_LegsDlgInicioFim1r,
                                        fdToVoid_Form2StrSave_FDVOIDFDCSGI fde,
                                        fdToVoid_Csgi fdi1,
                                        fdToCsgi_Str fdi2)
        {
            SaveFileDialog dlgSave = CriaSaveFileDialogCSGI(szs3_LegsDlgInicioFim1r.STRColunas);
            if (dlgSave.ShowDialog() == DialogResult.OK)
                fde(forma, szs3_LegsDlgInicioFim1r.STRLinhas, szs3_LegsDlgInicioFim1r.STRFatias, dlgSave, fdi1, fdi2);
        }

        /** CONVERTE O FORMATO COMPATÍVEL COM O GDI+ A PARTIR DA EXTENSÃO DOS ARQUIVOS DE IMAGENS*/
        public static System.Drawing.Imaging.ImageFormat ToImageFormat(object objEntrada)
        {
            // Stays null when the argument is none of the four handled types, or when its
            // extension or enum text matches no name from ToArray1DString_ImageFormat. Callers
            // must therefore handle a null result.
            System.Drawing.Imaging.ImageFormat formatoImagem = null;
            if (objEntrada is string)
            {
                string strNomeArquivo = objEntrada as string;
                // The string and OpenFileDialog branches open the file as a Bitmap and take its
                // RawFormat. The format therefore comes from the file contents rather than its
                // name, and the file must exist and decode as an image.
                Bitmap bmp = new Bitmap(strNomeArquivo);
                formatoImagem = bmp.RawFormat;
            }
            else if(objEntrada is OpenFileDialog)
            {
                OpenFileDialog dlgOpen = objEntrada as OpenFileDialog;
                Bitmap bmp = new Bitmap(dlgOpen.FileName);
                formatoImagem = bmp.RawFormat;
            }
            else if (objEntrada is SaveFileDialog)
            {
                SaveFileDialog dlgSave = objEntrada as SaveFileDialog;
                // The save branch works from the file name alone, because the file may not exist
                // yet. Example: Foto.PNG gives ".png", which lowercases and drops the dot to give
                // "png". That text is then matched against the known names and converted with
                // CConverte.ToImageFormat.
                string extensaoImagem = Path.GetExtension(dlgSave.FileName).ToLower();
                // Substring(1, Length - 1) removes the leading dot. A name with no extension gives
                // an empty string from GetExtension, and Substring(1, -1) then throws
                // ArgumentOutOfRangeException.
                string strExtensaoImagemSemPonto = extensaoImagem.Substring(1, extensaoImagem.Length - 1);
                string[] vtStr0_ImageFormat = CString.ToArray1DString_ImageFormat();
                for (int i = 0; i < vtStr0_ImageFormat.Length; i++)
                    if (vtStr0_ImageFormat[i].Equals(strExtensaoImagemSemPonto))
                    {
                        formatoImagem = CConverte.ToImageFormat(vtStr0_ImageFormat[i]);
                        break;
                    }
            }
            else if (objEntrada is EnumImageFormat)
            {
                EnumImageFormat enumvalorEntrada = (EnumImageFormat)objEntrada;
                // The enum is first mapped to its extension text through dicionarioFormatoImagem.
                // The loop that follows only converts that text if it also appears in the known
                // format names.
                string strExtensaoImagemSemPonto = CIO.dicionarioFormatoImagem[enumvalorEntrada];
                string[] vtStr0_ImageFormat = CString.ToArray1DString_ImageFormat();
                for (int i = 0; i < vtStr0_ImageFormat.Length; i++)
                    if (strExtensaoImagemSemPonto.Equals(vtStr0_ImageFormat[i]))
                    {
                        formatoImagem = CConverte.ToImageFormat(vtStr0_ImageFormat[i]);
                        break;
                    }
            }

            return formatoImagem;
        }

        public static EnumImageFormat ToEnumImageFormat(System.Drawing.Imaging.ImageFormat formatoImagemEntrada)
        {
            // The GDI+ format's ToString, lowercased, is compared with the known names; for the
            // built-in formats ToString gives names such as "Png", so this yields "png". The
            // matched name is then looked up as a dictionary value over vtFormatosArquivosImagem
            // to find the enum.
            string[] vtStr0_ImageFormat = CString.ToArray1DString_ImageFormat();
            string strExtensaoImagemSemPonto = string.Empty;
            for (int i = 0; i < vtStr0_ImageFormat.Length; i++)
                if (vtStr0_ImageFormat[i].Equals(formatoImagemEntrada.ToString().ToLower()))
                {
                    strExtensaoImagemSemPonto = vtStr0_ImageFormat[i];
                    break;
                }
            // jpg is the fallback when no enum's dictionary text matches, so an unknown format
            // comes back as jpg rather than failing.
            EnumImageFormat enumSaida = EnumImageFormat.jpg;
            foreach (EnumImageFormat enumvalor in CIO.vtFormatosArquivosImagem)
            {
                if (strExtensaoImagemSemPonto.Equals(CIO.dicionarioFormatoImagem[enumvalor]))
                {
                    enumSaida = enumvalor;
                    break;
                }
            }
            // Folds the jpeg enum value into jpg, so a JPEG input reported under either name
            // always comes out as jpg.
            if (enumSaida == EnumImageFormat.jpeg)
                enumSaida = EnumImageFormat.jpg;
            return enumSaida;
        }

        // IMPRESSÃO
        public static void ImprimeImagem(Form forma, OpenFileDialog dlgOpenBMP)
        {
            // The bitmap is kept in a static field because the PrintPage handler only receives
            // sender and event arguments. It must therefore be set before Print runs. The preview
            // window opens with Show, so it stays open alongside the print dialog.
            CIO.bmpSaidaImpressao = CPID.ToBitmapEntrada(forma, dlgOpenBMP);
            VisualizarBMP vbmp = new VisualizarBMP(forma.Icon, dlgOpenBMP.FileName, EnumVisualBMP.TrueColor);
            vbmp.Show();
            System.Drawing.Printing.PrintDocument myDoc = new System.Drawing.Printing.PrintDocument();
            System.Windows.Forms.PrintDialog dlgPrint = new System.Windows.Forms.PrintDialog();
            dlgPrint.Document = myDoc;
            dlgPrint.UseEXDialog = true;
            if (dlgPrint.ShowDialog() == DialogResult.OK)
            {
                // The handler is attached only after the user confirms, and each call builds a new
                // PrintDocument, so it is never attached twice. Since the handler never sets
                // HasMorePages, Print produces exactly one page.
                myDoc.PrintPage += new PrintPageEventHandler(Imprimir);
                myDoc.Print();
            }
            else
                System.Windows.MessageBox.Show("Impressão cancelada", "Informação");
        }

        private static void ImprimeImagem(Bitmap bmp, PrintPageEventArgs e)
        {
            // Draw order matters: the page is cleared to white, then the margin rectangle is
            // filled with brush 5 from vtPinceis, and then the image is drawn on top. DrawImage
            // gets only the margin's top-left corner, so the image keeps its own size and is not
            // fitted to the margins.
            kitGraficos kitgraficos = new kitGraficos(bmp);
            kitgraficos.gr = e.Graphics;
            kitgraficos.retGraphics = e.MarginBounds;
            kitgraficos.corFundo = Color.White;
            kitgraficos.gr.Clear(kitgraficos.corFundo);
            kitgraficos.gr.FillRectangle(kitgraficos.vtPinceis[5], kitgraficos.retGraphics);
            kitgraficos.gr.DrawImage(kitgraficos.bmp, kitgraficos.retGraphics.Location);
        }

        private static void Imprimir(object sender, PrintPageEventArgs e)
        {
            // If the static bitmap was never set, the handler draws nothing and the page comes out
            // blank.
            if (CIO.bmpSaidaImpressao != null)
                ImprimeImagem(CIO.bmpSaidaImpressao, e);
        }

        /// <summary>
        ///     Prints passed control.
        /// </summary>
        /// <param name="controlToConvert">Control to be printed.</param>
        public static bool ImprimeImagemDeControle(object controlToConvert)
        {
            // Returns false only when an exception occurs, after showing its message. If the user
            // cancels the print dialog nothing is printed, but the method still returns true.
            try
            {
                Bitmap bitmapImage;
                PngBitmapEncoder encoder;
                using (MemoryStream memoryStream = new MemoryStream())
                {
                    encoder = CControles.GetImageFromControlPNG(controlToConvert);
                    encoder.Save(memoryStream);
                    // The Bitmap is copied while the MemoryStream is still open, so bitmapImage
                    // does not depend on that stream after the using block.
                    using (Bitmap bmpTemporario = new Bitmap(memoryStream))
                        bitmapImage = new Bitmap(bmpTemporario);
                }

                FixedDocument fixedDocument = new FixedDocument();
                System.Windows.Controls.PrintDialog printDialog1 = new System.Windows.Controls.PrintDialog();
                if (printDialog1.ShowDialog().GetValueOrDefault())
                {
                    fixedDocument.DocumentPaginator.PageSize = new System.Windows.Size(
                                                                    printDialog1.PrintableAreaWidth,
                                                                    printDialog1.PrintableAreaHeight);
                    PrintCapabilities capabilities = printDialog1.PrintQueue.GetPrintCapabilities(printDialog1.PrintTicket);
                    // The page height in bitmap rows is the printable height times this fixed
                    // ratio. Example: an ExtentHeight of 960 gives 960 × 3.125 = 3000 rows per
                    // page.
                    double pageRatio = 3.125;
                    // Print each page of the image
                    int pageFromRow = 0;
                    int iPageNumber = 0;
                    // Trace with a bitmap 7000 rows high and pageHeight 3000: the first break is
                    // at 3000, perhaps moved up to 2990 to reach a good row, giving a page from 0
                    // to 2990. The next break is at 5990, moved to 5980, giving a page from 2990
                    // to 5980. The loop then stops because 5980 is not below 4000, and the last
                    // page runs from 5980 to 7000.
                    int pageHeight = Convert.ToInt32(capabilities.PageImageableArea.ExtentHeight * pageRatio);
                    while (pageFromRow < bitmapImage.Height - pageHeight)
                    {
                        pageFromRow = pageFromRow + pageHeight;
                        // adjust the page break to the next good breaking point
                        while (!CControles.IsRowGoodBreakingPoint(bitmapImage, pageFromRow))
                            pageFromRow--;
                        PageContent item = CControles.GeneratePageContent(bitmapImage, iPageNumber, pageFromRow, fixedDocument.DocumentPaginator.PageSize.Width, fixedDocument.DocumentPaginator.PageSize.Height, capabilities);
                        fixedDocument.Pages.Add(item);
                        // Despite its name, iPageNumber holds the start row of the next page, and
                        // it is the start value passed to GeneratePageContent.
                        iPageNumber = pageFromRow;
                    }
                    // The final page, from the last break to the bitmap's bottom, is always added.
                    // An image no taller than one page therefore becomes a single page covering
                    // rows 0 to Height.
                    PageContent item1 = CControles.GeneratePageContent(bitmapImage, iPageNumber, bitmapImage.Height, fixedDocument.DocumentPaginator.PageSize.Width, fixedDocument.DocumentPaginator.PageSize.Height, capabilities);
                    fixedDocument.Pages.Add(item1);
                    printDialog1.PrintDocument(fixedDocument.DocumentPaginator, "Imprimindo Imagem");
                }
            }
            catch(Exception ex)
            {
                System.Windows.MessageBox.Show(ex.Message);
                return false;
            }
            return true;
        }

        public static void ImprimePDF(string strNomeArquivoPDF)
        {
            // WMI is queried for printers flagged as the default. An empty result shows a message
            // and stops, and otherwise only the first returned printer's Name is used.
            ManagementObjectSearcher managementObjectSearcher = new ManagementObjectSearcher("Select * From Win32_Printer Where Default = TRUE");
            ManagementObjectCollection managementObjectCollection = managementObjectSearcher.Get();
            if (managementObjectCollection.Count == 0)
            {
                System.Windows.MessageBox.Show("Não há impressão padrão instalada!!!");
                return;
            }
            var enumerator = managementObjectCollection.GetEnumerator();
            enumerator.MoveNext();
            ManagementObject item = (ManagementObject)enumerator.Current;
            string strImpressora = item.Properties["Name"].Value.ToString();
            // The PDF is opened through the shell with the "print" verb, so the application
            // registered for PDF files does the printing, and the printer name is passed as its
            // argument string. Close frees the Process object without waiting for that application
            // or ending it.
            Process imprimir = new Process();
            imprimir.StartInfo.FileName = strNomeArquivoPDF;
            imprimir.StartInfo.CreateNoWindow = true;
            imprimir.StartInfo.UseShellExecute = true;
            imprimir.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
            imprimir.StartInfo.Verb = "print";
            imprimir.StartInfo.Arguments = strImpressora;
            imprimir.Start();
            imprimir.Close();
        }

        /// <summary>
        /// The phantom is loaded from the SGI file before the save dialog appears. Conversion,
        /// writing, release and caption restore happen only on OK, but the closing prompt from
        /// FechaAplicativoWF runs whether or not the dialog was confirmed.
        /// </summary>
        public static void Cria_E_SalvaBIN(Form forma, OpenFileDialog dlgOpenSGI)
        {
            CFantoma fantoma = CFantoma.ToCFantomaEntrada(forma, dlgOpenSGI);
            string strLegendaFormOriginal = forma.Text;
            SaveFileDialog dlgSave = CriaSaveFileDialogBIN();
            if (dlgSave.ShowDialog() == DialogResult.OK)
            {
                CFantomaBin fBin = CFantomaBin.ToCFantomaBit(fantoma);
                fBin.Nome = dlgSave.FileName;
                WriteBIN(fBin);
                CFantoma.LiberaEAnula(fantoma);
                LiberaObjetoVoltaLegedaCursorPadroes(forma, strLegendaFormOriginal, dlgSave);
            }
            CControles.FechaAplicativoWF("O arquivo BIN foi salvo.\nDeseja fechar o programa?", CControles.strMensagemBoxFim);
        }

        /// <summary>
        /// The caption shows strExecutandoBIN while fd transforms the loaded phantom. The input is
        /// released and the caption restored before SalvaImagemBIN writes the result, so the output
        /// phantom fBinSaida must not share state with the released input.
        /// </summary>
        public static void Cria_E_SalvaBIN(Form forma, EnumTipoReamostragem enumvalor, FormaCLF fclf, OpenFileDialog dlgOpenBIN, fdToBin_EnumFclfBin fd)
        {
            CFantomaBin fBin = CFantomaBin.ToCFantomaBitEntrada(forma, dlgOpenBIN);
            string strLegendaFormOriginal = forma.Text;
            forma.Text = CString.strExecutandoBIN;
            CFantomaBin fBinSaida = fd(enumvalor, fclf, fBin);
            CFantomaBin.LiberaObjetoVoltaLegedaCursorPadroes(forma, strLegendaFormOriginal, fBin);
            SalvaImagemBIN(false, fBinSaida);
        }

        /// <summary>
        /// The single CSzs3D serves three roles: STRLinhas is the caption while loading, STRColunas
        /// is the string argument given to fd, and STRFatias is the text passed to the
        /// save-and-show step.
        /// </summary>
        public static void Cria_E_SalvaBMP(Form forma, CSzs3D szs3_StrDadosLegIncioLegFim, OpenFileDialog dlgOpenBMP, fdToBmp_StrBmp fd)
        {
            string strLegendaFormOriginal = forma.Text;
            Bitmap bmp = CPID.ToBitmapEntrada(forma, dlgOpenBMP, szs3_StrDadosLegIncioLegFim.STRLinhas);
            Bitmap bmpSaida = fd(szs3_StrDadosLegIncioLegFim.STRColunas, bmp);
            CPID.LiberaObjetoVoltaLegedaCursorPadroes(forma, strLegendaFormOriginal, bmp);
            SalvaVisualizaImagemTrueColor(forma.Icon, bmpSaida, FormStartPosition.CenterScreen, szs3_StrDadosLegIncioLegFim.STRFatias);
        }

        /// <summary>
        /// The bitmap is produced entirely by fd from the form. The caption and wait cursor are set
        /// around that call and restored before the result is shown and saved.
        /// </summary>
        public static void Cria_E_SalvaBMP(Form forma, fdToBmp_Form fd)
        {
            string strLegendaFormOriginal = forma.Text;
            CControles.AtualizaJanelaEFixaCursorEspera(forma);
            Bitmap bmpSaida = fd(forma);
            CControles.RestabeleceLegendaCursorPadroes(forma, strLegendaFormOriginal);
            SalvaVisualizaImagemTrueColor(forma.Icon, bmpSaida, FormStartPosition.CenterScreen);
        }

        public static void Cria_E_SalvaBMP(Form forma, string strInicio, string strFim, OpenFileDialog dlgOpenDICOM, fdToBmp_Open fd)
        {
            string strLegendaFormOriginal = forma.Text;
            CControles.AtualizaJanelaEFixaCursorEspera(forma, strInicio);
            Bitmap bmpSaida = fd(dlgOpenDICOM);
            // Restoration here uses the dialog-based overload, since no input bitmap was loaded in
            // this method.
            LiberaObjetoVoltaLegedaCursorPadroes(forma, strLegendaFormOriginal, dlgOpenDICOM);
            SalvaVisualizaImagemTrueColor(forma.Icon, bmpSaida, FormStartPosition.CenterScreen, strFim);
        }

        public static void Cria_E_SalvaBMP(Form forma, string strInicio, string strFim, EnumImplementacaoDICOM enumvalor, OpenFileDialog dlgOpenDICOM, fdToBmp_EnumOpen fd)
        {
            string strLegendaFormOriginal = forma.Text;
            CControles.AtualizaJanelaEFixaCursorEspera(forma, strInicio);
            Bitmap bmpSaida = fd(enumvalor, dlgOpenDICOM);
            LiberaObjetoVoltaLegedaCursorPadroes(forma, strLegendaFormOriginal, dlgOpenDICOM);
            // This is the only overload in the file that tolerates a null result from the
            // delegate. The caption and cursor are restored first, then the method returns without
            // saving anything.
            if (bmpSaida == null) return;
            SalvaVisualizaImagemTrueColor(forma.Icon, bmpSaida, FormStartPosition.CenterScreen, strFim);
        }

        public static void Cria_E_SalvaBMP(Form forma, string strInicio, string strFim, FormaCLF fclf, fdToBmp_Fclf fd)
        {
            string strLegendaFormOriginal = forma.Text;
            CControles.AtualizaJanelaEFixaCursorEspera(forma, strInicio);
            Bitmap bmpSaida = fd(fclf);
            CControles.RestabeleceLegendaCursorPadroes(forma, strLegendaFormOriginal);
            SalvaVisualizaImagemTrueColor(forma.Icon, bmpSaida, FormStartPosition.CenterScreen, strFim);
        }

        /// <summary>
        /// The caption is replaced with element 0's STRLinhas before any window opens. The
        /// radio-button window takes element 1's STRColunas and the legends, while FormaCLF is
        /// built from elements 1 to 3, so element 1 serves both windows. fd receives both windows
        /// and element 0's STRColunas.
        /// </summary>
        public static void Cria_E_SalvaBMP(Form forma, CSzs3D[] vtszs3_StrDadosLegIncioLegFim_LegsCrbClf0_LegsCLF_ValsCLF, string[] strsLegsRadioButton, fdToBmp_FclfCrbStr fd)
        {
            string strLegendaFormOriginal = forma.Text;
            forma.Text = vtszs3_StrDadosLegIncioLegFim_LegsCrbClf0_LegsCLF_ValsCLF[0].STRLinhas;
            CControles.AtualizaJanelaEFixaCursorEspera(forma);
            Bitmap bmpSaida = null;
            ColecaoRadioButton crb = new ColecaoRadioButton(forma.Icon, vtszs3_StrDadosLegIncioLegFim_LegsCrbClf0_LegsCLF_ValsCLF[1].STRColunas, strsLegsRadioButton);
            crb.ShowDialog();
            if (crb.bCalcular)
            {
                FormaCLF fclf = new FormaCLF(forma.Icon, new CSzs3D[] { vtszs3_StrDadosLegIncioLegFim_LegsCrbClf0_LegsCLF_ValsCLF[1], vtszs3_StrDadosLegIncioLegFim_LegsCrbClf0_LegsCLF_ValsCLF[2], vtszs3_StrDadosLegIncioLegFim_LegsCrbClf0_LegsCLF_ValsCLF[3] });
                fclf.ShowDialog();
                if (!fclf.bCalcular) return;
                bmpSaida = fd(fclf, crb, vtszs3_StrDadosLegIncioLegFim_LegsCrbClf0_LegsCLF_ValsCLF[0].STRColunas);
            }
            else
                return;
            CControles.RestabeleceLegendaCursorPadroes(forma, strLegendaFormOriginal);
            SalvaVisualizaImagemTrueColor(forma.Icon, bmpSaida, FormStartPosition.CenterScreen, vtszs3_StrDadosLegIncioLegFim_LegsCrbClf0_LegsCLF_ValsCLF[0].STRFatias);
        }

        /// <summary>
        /// This overload and the next three share one flow: load the bitmap with strInicio as
        /// caption, compute, release the input and restore the caption through CPID, then save and
        /// show with strFim. They differ only in which delegates run and what they receive.
        /// </summary>
        public static void Cria_E_SalvaBMP(Form forma, string strInicio, string strFim, FormaCLF fclf, OpenFileDialog dlgOpenBMP, fdToBmp_FclfBmp fd)
        {
            string strLegendaFormOriginal = forma.Text;
            Bitmap bmp = CPID.ToBitmapEntrada(forma, dlgOpenBMP, strInicio);
            Bitmap bmpSaida = fd(fclf, bmp);
            CPID.LiberaObjetoVoltaLegedaCursorPadroes(forma, strLegendaFormOriginal, bmp);
            SalvaVisualizaImagemTrueColor(forma.Icon, bmpSaida, FormStartPosition.CenterScreen, strFim);
        }

        /// <summary>
        /// fde receives the inner delegate fdi, a function from a 2D array to a value, and applies
        /// it while building the output bitmap.
        /// </summary>
        public static void Cria_E_SalvaBMP(Form forma, string strInicio, string strFim, FormaCLF fclf, OpenFileDialog dlgOpenBMP, fdToBmp_FclfBmp_FDR fde, fdToR_Array2DR fdi)
        {
            string strLegendaFormOriginal = forma.Text;
            Bitmap bmp = CPID.ToBitmapEntrada(forma, dlgOpenBMP, strInicio);
            Bitmap bmpSaida = fde(fclf, bmp, fdi);
            CPID.LiberaObjetoVoltaLegedaCursorPadroes(forma, strLegendaFormOriginal, bmp);
            SalvaVisualizaImagemTrueColor(forma.Icon, bmpSaida, FormStartPosition.CenterScreen, strFim);
        }

        /// <summary>
        /// Here fde also receives the calling form, and its inner delegate fdi builds a bitmap from
        /// a value and a bitmap.
        /// </summary>
        public static void Cria_E_SalvaBMP(Form forma, string strInicio, string strFim, FormaCLF fclf, OpenFileDialog dlgOpenBMP, fdToBmp_FormFclfBmp_FDBMPR fde, fdToBmp_RBmp fdi)
        {
            string strLegendaFormOriginal = forma.Text;
            Bitmap bmp = CPID.ToBitmapEntrada(forma, dlgOpenBMP, strInicio);
            Bitmap bmpSaida = fde(forma, fclf, bmp, fdi);
            CPID.LiberaObjetoVoltaLegedaCursorPadroes(forma, strLegendaFormOriginal, bmp);
            SalvaVisualizaImagemTrueColor(forma.Icon, bmpSaida, FormStartPosition.CenterScreen, strFim);
        }

        /// <summary>
        /// Same as the overload above, except the inner delegate fdi takes a Planilha and a bitmap.
        /// </summary>
        public static void Cria_E_SalvaBMP(Form forma, string strInicio, string strFim, FormaCLF fclf, OpenFileDialog dlgOpenBMP, fdToBmp_FormFclfBmp_FDBMPPLH fde, fdToBmp_PlhBmp fdi)
        {
            string strLegendaFormOriginal = forma.Text;
            Bitmap bmp = CPID.ToBitmapEntrada(forma, dlgOpenBMP, strInicio);
            Bitmap bmpSaida = fde(forma, fclf, bmp, fdi);
            CPID.LiberaObjetoVoltaLegedaCursorPadroes(forma, strLegendaFormOriginal, bmp);
            SalvaVisualizaImagemTrueColor(forma.Icon, bmpSaida, FormStartPosition.CenterScreen, strFim);
        }

        public static void Cria_E_SalvaBMP(Form forma, OpenFileDialog dlgOpenBMP, fdToBmp_Bmp fd)
        {
            string strLegendaFormOriginal = forma.Text;
            // With no caption supplied by the caller, CPID.strPadraoIncioBMP is used while
            // loading. Cleanup goes through the dialog-based overload instead of CPID's
            // bitmap-based one.
            Bitmap bmp = CPID.ToBitmapEntrada(forma, dlgOpenBMP, CPID.strPadraoIncioBMP);
            Bitmap bmpSaida = fd(bmp);
            LiberaObjetoVoltaLegedaCursorPadroes(forma, strLegendaFormOriginal, dlgOpenBMP);
            SalvaVisualizaImagemTrueColor(forma.Icon, bmpSaida, FormStartPosition.CenterScreen);
        }

        /// <summary>
        ///     <para> DETECÇÃO DE FRONTEIRA EM IMAGEM COLORIDA PASSO 3 - CRIAÇÃO E SALVA BITMAP DEPOIS DETECÇÃO DE FRONTEIRAS EM IMAGENS SGI</para>
        ///</summary>
        public static void Cria_E_SalvaBMP(Form forma, string strInicio, string strFim, EnumDeteccaoFronteirasImagensColoridas enumAlgoritmoDeteccaoFronteira, bool bSaidaMonocromatica, OpenFileDialog dlgOpenBMP, fdToBmp_EnumBoolBmp fd)
        {
            string strLegendaFormOriginal = forma.Text;
            Bitmap bmp = CPID.ToBitmapEntrada(forma, dlgOpenBMP, strInicio);
            // The algorithm choice and the monochrome flag are passed to fd untouched; this method
            // only loads the input, restores the caption and saves the output.
            Bitmap bmpSaida = fd(enumAlgoritmoDeteccaoFronteira, bSaidaMonocromatica, bmp);
            CPID.LiberaObjetoVoltaLegedaCursorPadroes(forma, strLegendaFormOriginal, bmp);
            SalvaVisualizaImagemTrueColor(forma.Icon, bmpSaida, FormStartPosition.CenterScreen, strFim);
        }

        public static void Cria_E_SalvaBMP(Form forma, OpenFileDialog dlgOpenBMP, fdToBmp_Array1DStr fd)
        {
            // The input file is read as an array of strings rather than a bitmap. The later
            // restore step gets forma.Text as it stands at that moment instead of a caption saved
            // beforehand.
            string[] vtStr = CString.ToArray1DStringEntrada(forma, dlgOpenBMP);
            Bitmap bmpSaida = fd(vtStr);
            LiberaObjetoVoltaLegedaCursorPadroes(forma, forma.Text, dlgOpenBMP);
            SalvaVisualizaImagemTrueColor(forma.Icon, bmpSaida, FormStartPosition.CenterScreen);
        }

        /// <summary>
        ///     <para> CONVERTE FormaCLF FclfPt EM BITMAP COM CORES</para>
        ///</summary>
        public static void Cria_E_SalvaBMP_FclfPt(Form forma, FormaCLF fclf, OpenFileDialog dlgOpenTXT)
        {
            string strLegendaFormOriginal = forma.Text;
            CControles.AtualizaJanelaEFixaCursorEspera(forma);
            // The form's values are turned into a WPF Point, and the bitmap is built from that
            // point together with the text file's path, which is read by CPID.ToBitmap rather than
            // here.
            System.Windows.Point ptr = fclf.ToPointWPF();
            Bitmap bmpSaida = CPID.ToBitmap(ptr, dlgOpenTXT.FileName);
            LiberaObjetoVoltaLegedaCursorPadroes(forma, strLegendaFormOriginal, dlgOpenTXT);
            SalvaVisualizaImagemTrueColor(forma.Icon, bmpSaida, FormStartPosition.CenterScreen);
        }
    }
}
