/*
 * Groups overloads of OpenSGI that each show a file-open dialog made by CriaOpenFileDialogSGI and
 * call a caller-supplied delegate only when the user confirms it with OK. Most overloads then show
 * one or two FormaCLF parameter dialogs and call the delegate only if the dialog's bCalcular flag
 * is true afterwards, so declining at any step ends the method without calling the delegate. A
 * CSzs3D or CSzs3D array supplies the text. Usually element 0's STRColunas goes to the dialog
 * factory, and its STRLinhas and STRFatias are forwarded to the outer delegate fde. Inner
 * delegates such as fdi are never invoked here; they are passed through to fde.
 */
using System.Drawing;
using System.Windows.Media.Media3D;
using System.Windows.Forms;
using PdfSharp.Pdf;
using PdfSharp.Drawing;

namespace QualaLor
{
    public partial class CIO
    {
        #region "OpenSGI"


        #region "Seleção para um único argumento"
        //select
        public static void OpenSGI(Form forma, bool bImprimirContagemNula, fdToVoid_FormBoolOpen fd)
        {
            // This is the single-step variant: no parameter dialog follows the file choice, and
            // bImprimirContagemNula reaches fd unchanged along with the form and the confirmed
            // picker.
            OpenFileDialog openFileDialog1v1 = CriaOpenFileDialogSGI();
            // ShowDialog blocks until the picker closes, and any result other than OK skips fd
            // entirely, so fd is only reached after a confirmed choice.
            if (openFileDialog1v1.ShowDialog() == DialogResult.OK)
                fd(forma, bImprimirContagemNula, openFileDialog1v1);
        }

        #endregion

        #region "Diálogo para três argumentos"

        /// <summary>
        /// The same CSzs3D feeds both the picker (STRColunas) and fde (STRLinhas, STRFatias). fdi
        /// is handed on untouched, and only the delegate types tell this overload apart from the
        /// next one.
        /// </summary>
        public static void OpenSGI(Form forma, CSzs3D szs3_LegsDlgInicioFim, fdToVoid_Form2StrOpen_FDSGIBMP fde, fdToBmp_Sgi fdi)
        {

            // STRColunas is passed as given, even when null or empty. Only the overloads that test
            // string.IsNullOrEmpty switch to the parameterless factory.
            OpenFileDialog openFileDialog1v1 = CriaOpenFileDialogSGI(szs3_LegsDlgInicioFim.STRColunas);
            if (openFileDialog1v1.ShowDialog() == DialogResult.OK)
                fde(forma, szs3_LegsDlgInicioFim.STRLinhas, szs3_LegsDlgInicioFim.STRFatias, openFileDialog1v1, fdi);

        }


        /// <summary>
        /// The body matches the previous overload step for step, so the compiler chooses between
        /// the two purely by the delegate types passed in.
        /// </summary>
        public static void OpenSGI(Form forma, CSzs3D szs3_LegsDlgInicioFim, fdToVoid_Form2StrOpen_FDCSGI fde, fdToCsgi_Sgi fdi)
        {

            OpenFileDialog openFileDialog1v1 = CriaOpenFileDialogSGI(szs3_LegsDlgInicioFim.STRColunas);
            if (openFileDialog1v1.ShowDialog() == DialogResult.OK)
                fde(forma, szs3_LegsDlgInicioFim.STRLinhas, szs3_LegsDlgInicioFim.STRFatias, openFileDialog1v1, fdi);

        }
        //************************************************

        //select
        public static void OpenSGI(Form forma, bool boolvalor, CSzs3D szs3_LegsDlgInicioFim, fdToVoid_Form2StrBoolOpen_FDSGI fde, fdToSgi_BoolSgi fdi)
        {
            // A null or empty STRColunas selects the parameterless factory. For example,
            // STRColunas = "" calls CriaOpenFileDialogSGI(), while "abc" calls the one-argument
            // form with "abc".
            OpenFileDialog openFileDialog1v1 = string.IsNullOrEmpty(szs3_LegsDlgInicioFim.STRColunas) ? CriaOpenFileDialogSGI() :
                CriaOpenFileDialogSGI(szs3_LegsDlgInicioFim.STRColunas);
            // boolvalor sits between STRFatias and the picker in this call, and that order has to
            // match fde's parameter list.
            if (openFileDialog1v1.ShowDialog() == DialogResult.OK)
                fde(forma, szs3_LegsDlgInicioFim.STRLinhas, szs3_LegsDlgInicioFim.STRFatias, boolvalor, openFileDialog1v1, fdi);
        }

        /// <summary>
        /// No inner delegate is forwarded here: fd receives only the two strings, the flag and the
        /// confirmed picker.
        /// </summary>
        public static void OpenSGI(Form forma, bool boolvalor, CSzs3D szs3_LegsDlgInicioFim, fdToVoid_Form2StrBoolOpen fd)
        {
            OpenFileDialog openFileDialog1v1 = CriaOpenFileDialogSGI(szs3_LegsDlgInicioFim.STRColunas);
            if (openFileDialog1v1.ShowDialog() == DialogResult.OK)
                fd(forma, szs3_LegsDlgInicioFim.STRLinhas, szs3_LegsDlgInicioFim.STRFatias, boolvalor, openFileDialog1v1);
        }

        public static void OpenSGI(Form forma, CSzs3D szs3_LegsDlgInicioFim, fdToVoid_Form2StrOpen_FDSGISGI fde, fdToSgi_Sgi fdi)
        {
            OpenFileDialog openFileDialog1v1 = CriaOpenFileDialogSGI(szs3_LegsDlgInicioFim.STRColunas);
            if (openFileDialog1v1.ShowDialog() == DialogResult.OK)
                fde(forma, szs3_LegsDlgInicioFim.STRLinhas, szs3_LegsDlgInicioFim.STRFatias, openFileDialog1v1, fdi);
        }



        //select
        public static void OpenSGI(Form forma, EnumMedidasTendencia enumMT, CSzs3D szs3_LegsDlgInicioFim, fdToVoid_Form2StrEnumOpen_FDSGI fde, fdToSgi_EnumSgi fdi)
        {
            // The EnumMedidasTendencia value is not read here; it is forwarded to fde immediately
            // after STRFatias.
            OpenFileDialog openFileDialog1v1 = CriaOpenFileDialogSGI(szs3_LegsDlgInicioFim.STRColunas);
            if (openFileDialog1v1.ShowDialog() == DialogResult.OK)
                fde(forma, szs3_LegsDlgInicioFim.STRLinhas, szs3_LegsDlgInicioFim.STRFatias, enumMT, openFileDialog1v1, fdi);
        }


        /// <summary>
        /// The shape is the same as the other single-CSzs3D overloads, with fdToSgi_Open carried
        /// through as fdi.
        /// </summary>
        public static void OpenSGI(Form forma, CSzs3D szs3_LegsDlgInicioFim, fdToVoid_Form2StrOpen_FDSGIOPEN fde, fdToSgi_Open fdi)
        {
            OpenFileDialog openFileDialog1v1 = CriaOpenFileDialogSGI(szs3_LegsDlgInicioFim.STRColunas);
            if (openFileDialog1v1.ShowDialog() == DialogResult.OK)
                fde(forma, szs3_LegsDlgInicioFim.STRLinhas, szs3_LegsDlgInicioFim.STRFatias, openFileDialog1v1, fdi);

        }

        /// <summary>
        /// Here fdi is an fdToVoid_FormOpen, and fde receives it unchanged after the picker.
        /// </summary>
        public static void OpenSGI(Form forma, CSzs3D szs3_LegsDlgInicioFim, fdToVoid_Form2StrOpen_FDVOIDOPEN fde, fdToVoid_FormOpen fdi)
        {
            OpenFileDialog openFileDialog1v1 = CriaOpenFileDialogSGI(szs3_LegsDlgInicioFim.STRColunas);
            if (openFileDialog1v1.ShowDialog() == DialogResult.OK)
                fde(forma, szs3_LegsDlgInicioFim.STRLinhas, szs3_LegsDlgInicioFim.STRFatias, openFileDialog1v1, fdi);

        }


        /// <summary>
        /// This is a two-stage flow: the file picker comes first, then a FormaCLF dialog. fde runs
        /// only when both are confirmed, and it receives the FormaCLF instance itself.
        /// </summary>
        public static void OpenSGISaveBMP(Form forma, CSzs3D[] vtszs3_LegsDlgInicioFim_Legs0Clf0_LegsCLF_ValsCLF, fdToVoid_Form2StrFclfOpen_FDBMP fde, fdToBmp_FclfSgi fdi)
        {
            string v0 = forma.Text;

            // Element 0 must exist. An empty array throws IndexOutOfRangeException here, before
            // any dialog is shown.
            OpenFileDialog openFileDialog1v1 = CriaOpenFileDialogSGI(vtszs3_LegsDlgInicioFim_Legs0Clf0_LegsCLF_ValsCLF[0].STRColunas);

            if (openFileDialog1v1.ShowDialog() == DialogResult.OK)
            {
                // With exactly two elements, the dialog gets element 1 alone. Any other length
                // passes the array through CSzs3D.DeletaUmElemento with index 0; for a
                // three-element array Length is 3, so that branch is taken.
                FormaCLF formaDlg7x = vtszs3_LegsDlgInicioFim_Legs0Clf0_LegsCLF_ValsCLF.Length == 2 ? new FormaCLF(forma.Icon, vtszs3_LegsDlgInicioFim_Legs0Clf0_LegsCLF_ValsCLF[1])
                      : new FormaCLF(forma.Icon, CSzs3D.DeletaUmElemento(vtszs3_LegsDlgInicioFim_Legs0Clf0_LegsCLF_ValsCLF, 0)); //Retira Inicio
                // ShowDialog blocks until FormaCLF closes, so bCalcular is read only after the
                // dialog has finished.
                formaDlg7x.ShowDialog();
                // When bCalcular is false, the method returns without calling fde, and the file
                // already chosen is dropped.
                if (formaDlg7x.bCalcular)
                    fde(forma, vtszs3_LegsDlgInicioFim_Legs0Clf0_LegsCLF_ValsCLF[0].STRLinhas, vtszs3_LegsDlgInicioFim_Legs0Clf0_LegsCLF_ValsCLF[0].STRFatias, formaDlg7x, openFileDialog1v1, fdi);
                else
                    return;

            }
        }
        // *****************************************************************************************************
        //  Corrigido
        public static void OpenSGI(Form forma, CSzs3D[] vtszs3_LegsDlgInicioFim_Legs0Clf0_LegsCLF_ValsCLF, fdToVoid_Form2StrFclfOpen_FDSGISGI fde, fdToSgi_FclfSgi fdi)
        {
            // ABRIR ARQUIVO
            OpenFileDialog openFileDialog1v1 = CriaOpenFileDialogSGI(vtszs3_LegsDlgInicioFim_Legs0Clf0_LegsCLF_ValsCLF[0].STRColunas);
            // Declining the picker leaves the method before any FormaCLF is created.
            if (openFileDialog1v1.ShowDialog() == DialogResult.OK)
            {
                // AJUSTE LINHAS COLUNAS PROFUNDIDADE
                FormaCLF formaDlgClf = vtszs3_LegsDlgInicioFim_Legs0Clf0_LegsCLF_ValsCLF.Length == 2 ? new FormaCLF(forma.Icon, vtszs3_LegsDlgInicioFim_Legs0Clf0_LegsCLF_ValsCLF[1])
                  : new FormaCLF(forma.Icon, CSzs3D.DeletaUmElemento(vtszs3_LegsDlgInicioFim_Legs0Clf0_LegsCLF_ValsCLF, 0)); //Retira Inicio
                // The Length test just above decides whether FormaCLF gets element 1 or the
                // DeletaUmElemento result.
                formaDlgClf.ShowDialog();
                // fde receives element 0's STRLinhas and STRFatias plus the closed FormaCLF, whose
                // state it can read after the dialog has returned.
                if (formaDlgClf.bCalcular)
                    // Carrega arquivo
                    fde(forma, vtszs3_LegsDlgInicioFim_Legs0Clf0_LegsCLF_ValsCLF[0].STRLinhas, vtszs3_LegsDlgInicioFim_Legs0Clf0_LegsCLF_ValsCLF[0].STRFatias, formaDlgClf, openFileDialog1v1, fdi);
                else
                    return;
            }
        }

        // Corrigido
        public static void OpenSGI(Form forma, CSzs3D[] vtszs3_LegsDlgInicioFim_Legs0Clf0_LegsCLF_ValsCLF, fdToVoid_Form2StrFclfOpen_FDSGIFORM fde, fdToSgi_FormFclfSgi fdi)
        {
            // This has the same flow as the preceding overload; only the delegate pair differs,
            // with fdi typed as fdToSgi_FormFclfSgi.
            OpenFileDialog openFileDialog1v1 = CriaOpenFileDialogSGI(vtszs3_LegsDlgInicioFim_Legs0Clf0_LegsCLF_ValsCLF[0].STRColunas);
            if (openFileDialog1v1.ShowDialog() == DialogResult.OK)
            {
                // The dialog contents follow the usual Length == 2 rule, and element 0 is kept out
                // of FormaCLF in both branches.
                FormaCLF formaDlgClf = vtszs3_LegsDlgInicioFim_Legs0Clf0_LegsCLF_ValsCLF.Length == 2 ? new FormaCLF(forma.Icon, vtszs3_LegsDlgInicioFim_Legs0Clf0_LegsCLF_ValsCLF[1])
                    : new FormaCLF(forma.Icon, CSzs3D.DeletaUmElemento(vtszs3_LegsDlgInicioFim_Legs0Clf0_LegsCLF_ValsCLF, 0)); //Retira Inicio
                formaDlgClf.ShowDialog();
                // fde runs only when bCalcular is set; otherwise the early return below ends the
                // call.
                if (formaDlgClf.bCalcular)
                    fde(forma, vtszs3_LegsDlgInicioFim_Legs0Clf0_LegsCLF_ValsCLF[0].STRLinhas, vtszs3_LegsDlgInicioFim_Legs0Clf0_LegsCLF_ValsCLF[0].STRFatias, formaDlgClf, openFileDialog1v1, fdi);
                else
                    return;

            }
        }
        // CORRETO
        public static void OpenSGI(Form forma, Point3D ptr3dJanTextBoxLabel, CSzs3D[] vtszs3_LegsDlgInicioFim_Legs0Clf0_LegsCLF_ValsCLF, fdToVoid_Form2StrFclfOpen_FDSGIFORM fde, fdToSgi_FormFclfSgi fdi)
        {
            // The Point3D is not read here. It is passed as FormaCLF's second constructor argument
            // in both branches of the Length test.
            OpenFileDialog openFileDialog1v1 = CriaOpenFileDialogSGI(vtszs3_LegsDlgInicioFim_Legs0Clf0_LegsCLF_ValsCLF[0].STRColunas);
            if (openFileDialog1v1.ShowDialog() == DialogResult.OK)
            {
                // For Length 2 the dialog gets the Point3D and element 1. Otherwise it gets the
                // Point3D and the DeletaUmElemento result for index 0.
                FormaCLF formaCLF = vtszs3_LegsDlgInicioFim_Legs0Clf0_LegsCLF_ValsCLF.Length == 2 ? new FormaCLF(forma.Icon, ptr3dJanTextBoxLabel, vtszs3_LegsDlgInicioFim_Legs0Clf0_LegsCLF_ValsCLF[1])
                       : new FormaCLF(forma.Icon, ptr3dJanTextBoxLabel, CSzs3D.DeletaUmElemento(vtszs3_LegsDlgInicioFim_Legs0Clf0_LegsCLF_ValsCLF, 0));
                formaCLF.ShowDialog();
                if (formaCLF.bCalcular)
                    fde(forma, vtszs3_LegsDlgInicioFim_Legs0Clf0_LegsCLF_ValsCLF[0].STRLinhas, vtszs3_LegsDlgInicioFim_Legs0Clf0_LegsCLF_ValsCLF[0].STRFatias, formaCLF, openFileDialog1v1, fdi);
                else
                    return;

            }
        }

        // Corrigido
        public static void OpenSGI(Form forma, CSzs3D[] vtszs3_LegsDlgInicioFim_Legs0Clf0_LegsCLF_ValsCLF, fdToVoid_Form2StrFclfOpen_FDVOIDFORM fde, fdToVoid_FormFclfOpen fdi)
        {
            // The usual two-stage flow applies, with a void-returning fdi of type
            // fdToVoid_FormFclfOpen handed to fde.
            OpenFileDialog openFileDialog1v1 = CriaOpenFileDialogSGI(vtszs3_LegsDlgInicioFim_Legs0Clf0_LegsCLF_ValsCLF[0].STRColunas);
            if (openFileDialog1v1.ShowDialog() == DialogResult.OK)
            {
                FormaCLF formaCLF = vtszs3_LegsDlgInicioFim_Legs0Clf0_LegsCLF_ValsCLF.Length == 2 ? new FormaCLF(forma.Icon, vtszs3_LegsDlgInicioFim_Legs0Clf0_LegsCLF_ValsCLF[1])
                    : new FormaCLF(forma.Icon, CSzs3D.DeletaUmElemento(vtszs3_LegsDlgInicioFim_Legs0Clf0_LegsCLF_ValsCLF, 0)); //Retira Inicio
                formaCLF.ShowDialog();
                // fde receives the FormaCLF after it has closed, never while it is still showing.
                if (formaCLF.bCalcular)
                    fde(forma, vtszs3_LegsDlgInicioFim_Legs0Clf0_LegsCLF_ValsCLF[0].STRLinhas, vtszs3_LegsDlgInicioFim_Legs0Clf0_LegsCLF_ValsCLF[0].STRFatias, formaCLF, openFileDialog1v1, fdi);
                else
                    return;
            }
        }
        // CORRETO
        public static void OpenSGI(Form forma, EnumVisualBMP enumVisual, CSzs3D szs3_LegJanLegClValC, fdToBmp_EnumFclfSgi fd)
        {
            // The form text is captured before any work, so this earlier value is what
            // LiberaObjetoVoltaLegedaCursorPadroes receives after fd has run.
            string v0 = forma.Text;
            // The picker is created with no argument, so the single CSzs3D feeds only the FormaCLF
            // dialog.
            OpenFileDialog openFileDialog1v1 = CriaOpenFileDialogSGI(); // Abrir imagem sgi
            if (openFileDialog1v1.ShowDialog() == DialogResult.OK)
            {
                // The whole CSzs3D goes to FormaCLF, and there is no Length test because no array
                // is involved.
                FormaCLF formaCLF = new FormaCLF(forma.Icon, szs3_LegJanLegClValC);

                formaCLF.ShowDialog();
                if (formaCLF.bCalcular)
                {
                    // Unlike the other overloads, the work runs inline here. The confirmed picker
                    // becomes a CFantoma, fd combines it with the enum and the FormaCLF into a
                    // bitmap, and the result is then saved and shown.
                    CFantoma cFantoma = CFantoma.ToCFantomaEntrada(forma, openFileDialog1v1);
                    System.Drawing.Bitmap bmp = fd(enumVisual, formaCLF, cFantoma);
                    // This runs after fd has returned, so fd has finished with cFantoma before the
                    // object is handed over here along with v0.
                    CFantoma.LiberaObjetoVoltaLegedaCursorPadroes(forma, v0, cFantoma);
                    // The form icon, the bitmap and the form's Location go to
                    // SalvaVisualizaImagemTrueColor. If either dialog is not confirmed, none of
                    // these four steps run.
                    SalvaVisualizaImagemTrueColor(forma.Icon, bmp, forma.Location);		// Título : Nome do Arquivo Salvo

                }
                else
                    return;

            }
        }


        // Corrigido
        public static void OpenSGI(Form forma, EnumTipoReamostragem enumvalor, CSzs3D[] vtszs3_LegsDlgClfFim_LegsCLF_ValsCLF, fdToVoid_FormEnumReamostragemFclfOpen fd)
        {
            // ABRIR ARQUIVO
            OpenFileDialog openFileDialog1v1 = CriaOpenFileDialogSGI(vtszs3_LegsDlgClfFim_LegsCLF_ValsCLF[0].STRColunas);
            // The array's element 0 is read above for STRColunas, so an empty array throws before
            // the picker appears.
            if (openFileDialog1v1.ShowDialog() == DialogResult.OK)
            {
                // AJUSTE LINHAS COLUNAS PROFUNDIDADE
                FormaCLF formaDlgClf = new FormaCLF(forma.Icon, vtszs3_LegsDlgClfFim_LegsCLF_ValsCLF);
                // FormaCLF was built just above from the whole array, with no Length test and no
                // removal of element 0, unlike most array overloads here.
                formaDlgClf.ShowDialog();
                // fd receives the enum, the dialog and the picker, and no strings from element 0.
                if (formaDlgClf.bCalcular)
                    // Carrega arquivo
                    fd(forma, enumvalor, formaDlgClf, openFileDialog1v1);
                else
                    return;
            }
        }
        /// <summary>
        /// Leg Dlg Clf Leg C Val C
        /// </summary>
        /// <param name="forma"></param>
        /// <param name="vtszs3_LegsDlgInicioFim_LegJanLegCValC"></param>
        /// <param name="fd"></param>
        public static void OpenSGI(Form forma, CSzs3D[] vtszs3_LegsDlgInicioFim_LegJanLegCValC, fdToVoid_Form2StrFclfOpen fd)
        {
            // At least two elements are needed: element 0 supplies the picker text and the
            // forwarded strings, and element 1 fills FormaCLF.
            OpenFileDialog openFileDialog1v1 = CriaOpenFileDialogSGI(vtszs3_LegsDlgInicioFim_LegJanLegCValC[0].STRColunas);
            if (openFileDialog1v1.ShowDialog() == DialogResult.OK)
            {
                // Element 1 is used whatever the array length, so any elements past index 1 are
                // not read.
                FormaCLF formaCLF = new FormaCLF(forma.Icon, vtszs3_LegsDlgInicioFim_LegJanLegCValC[1]);
                formaCLF.ShowDialog();
                if (formaCLF.bCalcular)
                    fd(forma, vtszs3_LegsDlgInicioFim_LegJanLegCValC[0].STRLinhas, vtszs3_LegsDlgInicioFim_LegJanLegCValC[0].STRFatias, formaCLF, openFileDialog1v1);
                else
                    return;
            }
        }
        public static void OpenSGI(Form forma, bool boolvalor, CSzs3D[] vtszs3_LegsDlgInicioFim_LegJanLegCValC, fdToVoid_Form2StrBoolFclfOpen_FDSGI fde, fdToSgi_FormBoolFclfSgi fdi)
        {
            // This follows the same two-element contract as the overload above it.
            OpenFileDialog openFileDialog1v1 = CriaOpenFileDialogSGI(vtszs3_LegsDlgInicioFim_LegJanLegCValC[0].STRColunas);
            if (openFileDialog1v1.ShowDialog() == DialogResult.OK)
            {
                FormaCLF formaCLF = new FormaCLF(forma.Icon, vtszs3_LegsDlgInicioFim_LegJanLegCValC[1]);
                formaCLF.ShowDialog();
                // boolvalor travels to fde between STRFatias and the FormaCLF, followed by the
                // picker and fdi.
                if (formaCLF.bCalcular)
                    fde(forma, vtszs3_LegsDlgInicioFim_LegJanLegCValC[0].STRLinhas, vtszs3_LegsDlgInicioFim_LegJanLegCValC[0].STRFatias, boolvalor, formaCLF, openFileDialog1v1, fdi);
                else
                    return;
            }
        }


        // Corrigido
        public static void OpenSGI(Form forma, CSzs3D[] vtszs3_LegsDlgInicioFim_Legs0Clf0_LegsCLF_ValsCLF, fdToVoid_Form2StrFclfOpen_FDFCLFSGI fde, fdToSgi_FormFclf fdi)
        {
            // Element 0 provides the picker text, and the Length test below picks the FormaCLF
            // contents.
            OpenFileDialog openFileDialog1v1 = CriaOpenFileDialogSGI(vtszs3_LegsDlgInicioFim_Legs0Clf0_LegsCLF_ValsCLF[0].STRColunas);
            if (openFileDialog1v1.ShowDialog() == DialogResult.OK)
            {
                FormaCLF formaCLF = vtszs3_LegsDlgInicioFim_Legs0Clf0_LegsCLF_ValsCLF.Length == 2 ? new FormaCLF(forma.Icon, vtszs3_LegsDlgInicioFim_Legs0Clf0_LegsCLF_ValsCLF[1])
                    : new FormaCLF(forma.Icon, CSzs3D.DeletaUmElemento(vtszs3_LegsDlgInicioFim_Legs0Clf0_LegsCLF_ValsCLF, 0)); //Retira Inicio
                formaCLF.ShowDialog();
                // fdi is typed fdToSgi_FormFclf here and reaches fde last, after the picker.
                if (formaCLF.bCalcular)
                    fde(forma, vtszs3_LegsDlgInicioFim_Legs0Clf0_LegsCLF_ValsCLF[0].STRLinhas, vtszs3_LegsDlgInicioFim_Legs0Clf0_LegsCLF_ValsCLF[0].STRFatias, formaCLF, openFileDialog1v1, fdi);
                else
                    return;

            }
        }

        // Corrigido suficiente
        public static void OpenSGI(Form forma, int tagMenuItem, CSzs3D[] vtszs3_LegsDlgInicioFim_Legs0Clf0_LegsCLF_ValsCLF, fdToVoid_Form2StrFclfOpen_FDSGISGI fde, fdToSgi_FclfSgi fdi)
        {
            // tagMenuItem plays no part in the file picker; it only prefills the parameter dialog.
            OpenFileDialog openFileDialog1v1 = CriaOpenFileDialogSGI(vtszs3_LegsDlgInicioFim_Legs0Clf0_LegsCLF_ValsCLF[0].STRColunas);
            if (openFileDialog1v1.ShowDialog() == DialogResult.OK)
            {
                FormaCLF formaCLF = vtszs3_LegsDlgInicioFim_Legs0Clf0_LegsCLF_ValsCLF.Length == 2 ? new FormaCLF(forma.Icon, vtszs3_LegsDlgInicioFim_Legs0Clf0_LegsCLF_ValsCLF[1])
                    : new FormaCLF(forma.Icon, CSzs3D.DeletaUmElemento(vtszs3_LegsDlgInicioFim_Legs0Clf0_LegsCLF_ValsCLF, 0)); //Retira Inicio
                // This must run before ShowDialog, because ShowDialog blocks until the dialog
                // closes. A tagMenuItem of 5 puts "5" in textBoxLinhas.
                formaCLF.textBoxLinhas.Text = tagMenuItem.ToString();
                formaCLF.ShowDialog();
                // bCalcular is read after the user has seen the prefilled value, so fde works with
                // whatever the dialog holds on close.
                if (formaCLF.bCalcular)
                    fde(forma, vtszs3_LegsDlgInicioFim_Legs0Clf0_LegsCLF_ValsCLF[0].STRLinhas, vtszs3_LegsDlgInicioFim_Legs0Clf0_LegsCLF_ValsCLF[0].STRFatias, formaCLF, openFileDialog1v1, fdi);
                else
                    return;

            }
        }

        /// <summary>
        /// Escolher os parametros de entrada para abrir a imagem
        /// </summary>
        /// <param name="forma"></param>
        /// <param name="ptr3dJanTextBoxLabel"></param>
        /// <param name="vtszs3_LegsDlgInicioFim_Legs0Clf0_LegsCLF_ValsCLF"></param>
        /// <param name="fde"></param>
        /// <param name="fdi"></param>
        // Corrigido suficiente
        public static void OpenSGI(Form forma, Point3D ptr3dJanTextBoxLabel, CSzs3D[] vtszs3_LegsDlgInicioFim_Legs0Clf0_LegsCLF_ValsCLF, fdToVoid_Form2StrFclfOpen_FDSGISGI fde, fdToSgi_FclfSgi fdi)
        {
            // This overload reads element 0 for the picker and the forwarded strings, just like
            // its siblings.
            OpenFileDialog openFileDialog1v1 = CriaOpenFileDialogSGI(vtszs3_LegsDlgInicioFim_Legs0Clf0_LegsCLF_ValsCLF[0].STRColunas);
            if (openFileDialog1v1.ShowDialog() == DialogResult.OK)
            {
                // There is no Length test here: DeletaUmElemento with index 0 is applied even to a
                // two-element array, unlike the Point3D overload above that uses element 1 alone
                // when Length is 2.
                FormaCLF formaCLF = new FormaCLF(forma.Icon, ptr3dJanTextBoxLabel, CSzs3D.DeletaUmElemento(vtszs3_LegsDlgInicioFim_Legs0Clf0_LegsCLF_ValsCLF, 0));
                formaCLF.ShowDialog();
                if (formaCLF.bCalcular)
                    fde(forma, vtszs3_LegsDlgInicioFim_Legs0Clf0_LegsCLF_ValsCLF[0].STRLinhas, vtszs3_LegsDlgInicioFim_Legs0Clf0_LegsCLF_ValsCLF[0].STRFatias, formaCLF, openFileDialog1v1, fdi);
                else
                    return;
            }
        }

        /// <summary>
        /// Escolher os parametros de entrada para abrir a imagem
        /// esse exige parametros diferentes valores entre tres
        /// </summary>
        /// <param name="forma"></param>
        /// <param name="ptr3dJanTextBoxLabel"></param>
        /// <param name="vtszs3_LegsDlgInicioFim_Legs0Clf0_LegsCLF_ValsCLF"></param>
        /// <param name="fde"></param>
        /// <param name="fdi1"></param>
        /// <param name="fdi2"></param>
        // Corrigido suficiente
        public static void OpenSGI(Form forma, Point3D ptr3dJanTextBoxLabel, CSzs3D[] vtszs3_LegsDlgInicioFim_Legs0Clf0_LegsCLF_ValsCLF, fdToVoid_Form2StrFclfOpen_FDSGI_FDBYTE fde, fdToSgi_FclfSgi_FDBYTE fdi1, fdToByte_Array1DRParSgi fdi2)
        {
            // The picker text comes from element 0 as usual; only the delegates that follow
            // differ.
            OpenFileDialog openFileDialog1v1 = CriaOpenFileDialogSGI(vtszs3_LegsDlgInicioFim_Legs0Clf0_LegsCLF_ValsCLF[0].STRColunas);
            if (openFileDialog1v1.ShowDialog() == DialogResult.OK)
            {
                // The usual Length == 2 rule applies, with the Point3D passed in both branches.
                FormaCLF formaCLF = vtszs3_LegsDlgInicioFim_Legs0Clf0_LegsCLF_ValsCLF.Length == 2 ? new FormaCLF(forma.Icon, ptr3dJanTextBoxLabel, vtszs3_LegsDlgInicioFim_Legs0Clf0_LegsCLF_ValsCLF[1])
                    : new FormaCLF(forma.Icon, ptr3dJanTextBoxLabel, CSzs3D.DeletaUmElemento(vtszs3_LegsDlgInicioFim_Legs0Clf0_LegsCLF_ValsCLF, 0));
                formaCLF.ShowDialog();
                // Two inner delegates are forwarded, and fdi1 precedes fdi2 in the call to fde.
                if (formaCLF.bCalcular)
                    fde(forma, vtszs3_LegsDlgInicioFim_Legs0Clf0_LegsCLF_ValsCLF[0].STRLinhas, vtszs3_LegsDlgInicioFim_Legs0Clf0_LegsCLF_ValsCLF[0].STRFatias, formaCLF, openFileDialog1v1, fdi1, fdi2);
                else
                    return;
            }
        }


        /// <summary>
        /// Entrada de leg inicio clf fim leg clf valores clf, de três parâmetros da fórmula CLF Linhas Fatias
        /// Por usar esses três
        /// </summary>
        /// <param name="forma"></param>
        /// <param name="ptr3dJanTextBoxLabel"></param>
        /// <param name="vtszs3_LegsInicioClfFim_LegsCLF_ValsCLF"></param>
        /// <param name="fde"></param>
        /// <param name="fdi1"></param>
        /// <param name="fdi2"></param>
        public static void OpenSGI(Form forma, Point3D ptr3dJanTextBoxLabel, CSzs3D[] vtszs3_LegsInicioClfFim_LegsCLF_ValsCLF, fdToVoid_Form2StrFclfOpen_FDSGI_FD3DBYTE fde, fdToSgi_FclfSgi_FD3DBYTE fdi1, fdToByte_Array3DByte fdi2)
        {
            // Both this and the next overload create the picker with no argument and give FormaCLF
            // the whole array together with the Point3D.
            OpenFileDialog openFileDialog1v1 = CriaOpenFileDialogSGI();
            if (openFileDialog1v1.ShowDialog() == DialogResult.OK)
            {
                FormaCLF formaCLF = new FormaCLF(forma.Icon, ptr3dJanTextBoxLabel, vtszs3_LegsInicioClfFim_LegsCLF_ValsCLF);
                formaCLF.ShowDialog();
                // fde receives element 0's STRColunas and STRFatias here, whereas most overloads
                // forward STRLinhas and STRFatias.
                if (formaCLF.bCalcular)
                    fde(forma, vtszs3_LegsInicioClfFim_LegsCLF_ValsCLF[0].STRColunas, vtszs3_LegsInicioClfFim_LegsCLF_ValsCLF[0].STRFatias, formaCLF, openFileDialog1v1, fdi1, fdi2);
                else
                    return;

            }
        }


        public static void OpenSGI(Form forma, Point3D ptr3dJanTextBoxLabel, CSzs3D[] vtszs3_LegsInicioClfFim_LegsCLF_ValsCLF, fdToVoid_Form2StrFclfOpen_2FDSGI fde, fdToSgi_FormFclfSgi_FDSGI fdi1, fdToSgi_RSgi fdi2)
        {
            // The picker is again created without text. The array's element 0 is still required
            // for the strings passed to fde.
            OpenFileDialog openFileDialog1v1 = CriaOpenFileDialogSGI();
            if (openFileDialog1v1.ShowDialog() == DialogResult.OK)
            {
                FormaCLF formaCLF = new FormaCLF(forma.Icon, ptr3dJanTextBoxLabel, vtszs3_LegsInicioClfFim_LegsCLF_ValsCLF);
                formaCLF.ShowDialog();
                // As in the overload above, STRColunas and STRFatias are forwarded, followed by
                // fdi1 and then fdi2.
                if (formaCLF.bCalcular)
                    fde(forma, vtszs3_LegsInicioClfFim_LegsCLF_ValsCLF[0].STRColunas, vtszs3_LegsInicioClfFim_LegsCLF_ValsCLF[0].STRFatias, formaCLF, openFileDialog1v1, fdi1, fdi2);
                else
                    return;
            }
        }

        // Corrigido suficiente
        public static void OpenSGI(Form forma, EnumTipoReamostragem enumvalor, CSzs3D[] vtszs3_LegsDlgInicioFim_Legs0Clf0_LegsCLF_ValsCLF, fdToVoid_FormEnumFclfOpen_FDSGI fde, fdToSgi_EnumFclfSgi fdi)
        {
            // The null-or-empty test on element 0's STRColunas chooses the factory form, exactly
            // as in the single-CSzs3D overload near the top.
            OpenFileDialog openFileDialog1v1 = string.IsNullOrEmpty(vtszs3_LegsDlgInicioFim_Legs0Clf0_LegsCLF_ValsCLF[0].STRColunas) ? CriaOpenFileDialogSGI() :
                CriaOpenFileDialogSGI(vtszs3_LegsDlgInicioFim_Legs0Clf0_LegsCLF_ValsCLF[0].STRColunas);
            if (openFileDialog1v1.ShowDialog() == DialogResult.OK)
            {
                // With Length 2, FormaCLF gets element 1; otherwise it gets the DeletaUmElemento
                // result for index 0.
                FormaCLF formaDlgClf = vtszs3_LegsDlgInicioFim_Legs0Clf0_LegsCLF_ValsCLF.Length == 2 ? new FormaCLF(forma.Icon, vtszs3_LegsDlgInicioFim_Legs0Clf0_LegsCLF_ValsCLF[1])
                    : new FormaCLF(forma.Icon, CSzs3D.DeletaUmElemento(vtszs3_LegsDlgInicioFim_Legs0Clf0_LegsCLF_ValsCLF, 0)); //Retira Inicio
                formaDlgClf.ShowDialog();
                // fde receives the enum in place of element 0's strings, which are not forwarded
                // in this overload.
                if (formaDlgClf.bCalcular)
                    // Carrega arquivo
                    fde(forma, enumvalor, formaDlgClf, openFileDialog1v1, fdi);
                else
                    return;
            }
        }

        public static void OpenSGI(Form forma, bool boolvalor, CSzs3D szs3_LegJanLegClValC, fdToVoid_FormBoolFclfOpen_FDSGI fde, fdToSgi_BoolFclfSgi fdi)
        {
            // The picker takes no argument here, and the single CSzs3D only fills the dialog.
            OpenFileDialog openFileDialog1v1 = CriaOpenFileDialogSGI();
            if (openFileDialog1v1.ShowDialog() == DialogResult.OK)
            {
                // The FormaCLF receives the fixed Point3D(400, 30, 250) on every call rather than
                // a caller-supplied one.
                FormaCLF formaCLF = new FormaCLF(forma.Icon, new Point3D(400, 30, 250), szs3_LegJanLegClValC);
                formaCLF.ShowDialog();
                // The flag boolvalor is forwarded ahead of the FormaCLF and the picker.
                if (formaCLF.bCalcular)
                    // Carrega arquivo
                    fde(forma, boolvalor, formaCLF, openFileDialog1v1, fdi);
                else
                    return;
            }
        }


        // Corrigido suficiente
        public static void OpenSGI(Form forma, Point3D ptr3dLargurasJanTextBoxLabel, CSzs3D[] vtszs3_LegsInicioClfFim_LegsCLF_ValsCLF_LegJanLegCValC, fdToVoid_Form2Str2FclfOpen_FDSGI fde, fdToSgi_Form2FclfSgi fdi)
        {

            // The picker is created without text; the array is used only by the two parameter
            // dialogs and the forwarded strings.
            OpenFileDialog openFileDialog1v1 = CriaOpenFileDialogSGI();

            if (openFileDialog1v1.ShowDialog() == DialogResult.OK)
            {
                // The first dialog receives a new array holding elements 0, 1 and 2. Element 3 is
                // reserved for a second dialog, so the caller's array needs at least four
                // elements.
                FormaCLF formaDlgX2ClfLegClValC = new FormaCLF(forma.Icon, ptr3dLargurasJanTextBoxLabel, new CSzs3D[] {vtszs3_LegsInicioClfFim_LegsCLF_ValsCLF_LegJanLegCValC[0],
                    vtszs3_LegsInicioClfFim_LegsCLF_ValsCLF_LegJanLegCValC[1],vtszs3_LegsInicioClfFim_LegsCLF_ValsCLF_LegJanLegCValC[2]});
                formaDlgX2ClfLegClValC.ShowDialog();
                // The second dialog is opened only after the first has been confirmed.
                if (formaDlgX2ClfLegClValC.bCalcular)
                {
                    // Element 3 alone fills this second FormaCLF, using the same Point3D as the
                    // first.
                    FormaCLF formaDlgClfLegClValC = new FormaCLF(forma.Icon, ptr3dLargurasJanTextBoxLabel, vtszs3_LegsInicioClfFim_LegsCLF_ValsCLF_LegJanLegCValC[3]);
                    formaDlgClfLegClValC.ShowDialog();
                    // Declining either dialog returns without calling fde, even though a file was
                    // already picked. fde receives the first dialog and then the second.
                    if (formaDlgClfLegClValC.bCalcular)

                        fde(forma, vtszs3_LegsInicioClfFim_LegsCLF_ValsCLF_LegJanLegCValC[0].STRColunas, vtszs3_LegsInicioClfFim_LegsCLF_ValsCLF_LegJanLegCValC[0].STRFatias,
                            formaDlgX2ClfLegClValC, formaDlgClfLegClValC, openFileDialog1v1, fdi);
                    else
                        return;

                }
                else
                    return;
            }


        }


        // Corrigido suficiente

        public static void OpenSGI(Form forma, EnumMedidasTendenciaCentral enumMTCSelecionada, CSzs3D[] vtszs3_LegsDlgClf0_LegsCLF_ValsCLF_LegJanLegCValC, fdToVoid_FormEnum2FclfOpen_FDSGI fde, fdToSgi_Enum2FclfSgi fdi)
        {
            // The picker takes no argument, and the array goes only to the two parameter dialogs.
            OpenFileDialog openFileDialog1v1 = CriaOpenFileDialogSGI();
            if (openFileDialog1v1.ShowDialog() == DialogResult.OK)
            {
                // The first dialog gets the array passed through DeletaUmElemento with index 3.
                // Element 3 itself then feeds the second dialog, so the array must have at least
                // four elements.
                FormaCLF formaCLF = new FormaCLF(forma.Icon, CSzs3D.DeletaUmElemento(vtszs3_LegsDlgClf0_LegsCLF_ValsCLF_LegJanLegCValC, 3));
                formaCLF.ShowDialog();
                if (formaCLF.bCalcular)
                {
                    FormaCLF formaDlgClfLegClValC = new FormaCLF(forma.Icon, vtszs3_LegsDlgClf0_LegsCLF_ValsCLF_LegJanLegCValC[3]);
                    formaDlgClfLegClValC.ShowDialog();
                    // Both FormaCLF instances and the enum go to fde only if this second dialog
                    // also sets bCalcular.
                    if (formaDlgClfLegClValC.bCalcular)
                        // abrir arquivo
                        fde(forma, enumMTCSelecionada, formaCLF, formaDlgClfLegClValC, openFileDialog1v1, fdi);
                    else
                        return;

                }
                else
                    return;

            }

        }



        // Escolher Valores do Campo de Radio Buttons
        // ok select
        public static void OpenSGI(Form forma, fdToVoid_FormCrbOpen_FDSGI fde, fdToSgi_FormCrbSgi fdi)
        {
            // No CSzs3D is involved in this overload, so the picker is created without text.
            OpenFileDialog openFileDialog1v1 = CriaOpenFileDialogSGI();
            if (openFileDialog1v1.ShowDialog() == DialogResult.OK)
            {

                // A ColecaoRadioButton built from the form icon, the form text and
                // CPID.strsNomesOperacoesTroca takes the place of FormaCLF.
                ColecaoRadioButton cRadBut = new ColecaoRadioButton(forma.Icon, forma.Text, CPID.strsNomesOperacoesTroca);
                cRadBut.ShowDialog();
                // The same gate applies as in the FormaCLF overloads: fde runs only if bCalcular
                // is true after the radio dialog closes, and it receives the ColecaoRadioButton
                // itself.
                if (cRadBut.bCalcular)
                    fde(forma, cRadBut, openFileDialog1v1, fdi);
                else
                    return;

            }
        }

        #endregion

        #endregion
    }
}
