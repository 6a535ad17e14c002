/*
 * Collects user input for loading bmp/png image sets, CSGI, SGI, DATA, DICOM, MAX, OBJ and RAW
 * files, then hands everything to delegates supplied by the caller, which do the actual work.
 * Every overload follows the same chain. It builds a file dialog with a Cria* helper and shows it
 * modally. Then it may show a FormaCLF or Planilha parameter window, a ColecaoRadioButton window,
 * or more open/save dialogs, each only after the previous one was accepted. In CSzs3D arguments,
 * element 0's STRColunas is usually the first dialog's text, its STRLinhas and STRFatias are
 * forwarded, and element 1 usually sets up the second window. Cancelling any step ends the method
 * without calling a delegate.
 */
using System;
using System.Windows.Forms;

namespace QualaLor
{
     public partial class CIO
     {
        //PARA BMP'S
        //selecciona somente bmps e nao retorna o OFD. É USADO NOS MÉTODOS QUE CRIAM 3D DE FATIAS DE UMA IMAGENS BMPS.
        //CD : FORMA
        //FC : FORMCLF
        //OFD : OPENFILEDIALOG
        //SZS : SIZES
        //SZS2 : 2 SIZES
        //SZS3 : 3 SIZES
        //BMP : BMP BMP FORAM UTILIZADOS
        //FCLF : FORMCLF
        //ENUM : ENUMIMAGEFORMAT
        //BTN : BUTTON
        //CRB : RADIO BUTTON
        //I : Indicar que utiliza o método OpenCSGI em DelegateMethods
        //Último desetar :
        //          CSzs : um size da altura, um size da largura e um size da profundidade
        //          ClF  : ClassFormCLF

        public static void OpenBMPs(Form forma, CSzs3D[] vtszs3_LegsDlgClfFim_LegsCLF_ValsCLF, fdToVoid_FormFclfOpen fd)
        {
            // Element 0 of the array must exist; an empty array throws IndexOutOfRangeException
            // here, before any window appears. Its STRColunas becomes the dialog text, and the
            // trailing true goes to the helper; several overloads below omit it.
            OpenFileDialog ofd;
            ofd = CriaOpenFileDialogBMP(vtszs3_LegsDlgClfFim_LegsCLF_ValsCLF[0].STRColunas, true);

            // Nothing else runs unless the user confirms the file choice; cancelling leaves the
            // method after only this dialog was shown.
            if (ofd.ShowDialog() == DialogResult.OK)
            {
                // Unlike most overloads, the whole array, including element 0 already used for the
                // file dialog, is handed to FormaCLF together with the parent form's icon.
                FormaCLF fc = new FormaCLF(forma.Icon, vtszs3_LegsDlgClfFim_LegsCLF_ValsCLF);
                // ShowDialog blocks until the parameter window closes, so bCalcular is read only
                // after the user has finished with it.
                fc.ShowDialog();
                // bCalcular is the parameter window's confirmation flag; when true the delegate
                // gets the parent form, the filled FormaCLF and the dialog, from which it can read
                // the chosen files.
                if (fc.bCalcular)
                    fd(forma, fc, ofd );
                else
                    return;
            }
        }

        //selecciona somente pgngs, similar ao método citado.
        public static void OpenBMPs(Form forma, CSzs3D[] vtszs3_LegsDlgInicioFim_LegJanLegClValC, fdToVoid_Form2StrFclfOpen_FDVOID fde, fdToVoid_FclfOpen fdi)
        {
            OpenFileDialog ofd;
            // Passes EnumImageFormat.png as the first helper argument, unlike the other bmp
            // overloads here, which give only the text and flag.
            ofd = CriaOpenFileDialogBMP(EnumImageFormat.png, vtszs3_LegsDlgInicioFim_LegJanLegClValC[0].STRColunas, true);

            if (ofd.ShowDialog() == DialogResult.OK)
            {
                // Only element 1 configures the parameter window; element 0 is kept for the file
                // dialog text and the two forwarded strings.
                FormaCLF fc = new FormaCLF(forma.Icon, vtszs3_LegsDlgInicioFim_LegJanLegClValC[1]);
                fc.ShowDialog();
                // The outer delegate fde receives the inner delegate fdi unchanged, so the caller
                // decides both what drives the work and what is applied inside it.
                if (fc.bCalcular)
                    fde(forma, vtszs3_LegsDlgInicioFim_LegJanLegClValC[0].STRLinhas, vtszs3_LegsDlgInicioFim_LegJanLegClValC[0].STRFatias, fc, ofd, fdi);
                else
                    return;
            }
        }

        //PARA BMP'S com relevo
        //nos métodos onde selecciona somente bmps
        public static void OpenBMPs(Form forma, EnumTipoReamostragem enumvalor, CSzs3D szs3_LegJanLegClValC, fdToVoid_FormEnumFclfOpen_FDSGISTR fde, fdToSgi_FormEnumFclfArray1DStr fdi)
        {
            OpenFileDialog ofd;
            // The dialog text is a fixed prompt rather than a CSzs3D string, because this
            // overload's single CSzs3D goes entirely to the parameter window.
            ofd = CriaOpenFileDialogBMP("Selecione os arquivos...", true);

            if (ofd.ShowDialog() == DialogResult.OK)
            {
                FormaCLF fc = new FormaCLF(forma.Icon, szs3_LegJanLegClValC);
                fc.ShowDialog();
                // enumvalor does not affect any window here; it is only forwarded to fde along
                // with fdi.
                if (fc.bCalcular)
                    fde(forma, enumvalor, fc, ofd, fdi);
                else
                    return;
            }
        }

        //nos métodos onde selecciona somente bmps
        public static void OpenBMPs(Form forma, EnumVisualBMP enumVisual, CSzs3D[] vtszs3_LegsDlgClfFim_LegsCLF_ValsCLF, fdToVoid_FormEnumVisualFclfOpen fd)
        {
            OpenFileDialog ofd;
            ofd = CriaOpenFileDialogBMP(vtszs3_LegsDlgClfFim_LegsCLF_ValsCLF[0].STRColunas, true);

            if (ofd.ShowDialog() == DialogResult.OK)
            {
                // The extra CString.cEspacoBranco argument selects a different FormaCLF
                // constructor than the first overload uses; the array is still passed whole.
                FormaCLF fc = new FormaCLF(forma.Icon, vtszs3_LegsDlgClfFim_LegsCLF_ValsCLF, CString.cEspacoBranco );
                fc.ShowDialog();
                if (fc.bCalcular)
                    fd(forma, enumVisual, fc, ofd);
                else
                    return;
            }
        }

        /// <summary>
        /// Same chain as the previous overload, with the chosen EnumMedidasTendencia value
        /// forwarded next to the visual mode; neither enum changes the dialogs themselves.
        /// </summary>
        public static void OpenBMPs(Form forma, EnumVisualBMP enumVisual, EnumMedidasTendencia enumMTSelecionada, CSzs3D[] vtszs3_LegsDlgClfFim_LegsCLF_ValsCLF, fdToVoid_Form2EnumVisualFclfOpen fd)
        {
            OpenFileDialog ofd;
            ofd = CriaOpenFileDialogBMP(vtszs3_LegsDlgClfFim_LegsCLF_ValsCLF[0].STRColunas, true);

            if (ofd.ShowDialog() == DialogResult.OK)
            {
                FormaCLF fc = new FormaCLF(forma.Icon, vtszs3_LegsDlgClfFim_LegsCLF_ValsCLF, CString.cEspacoBranco);
                fc.ShowDialog();
                if (fc.bCalcular)
                    fd(forma, enumVisual, enumMTSelecionada, fc, ofd);
                else
                    return;
            }
        }

        public static void OpenBMPs(Form forma, CSzs3D[] vtszs3_LegsDlgInicioFim_Legs0Clf0_LegsCLF_ValsCLF, fdToVoid_Form2StrFclfOpen_FDSGIARRAY1DSTR fde, fdToSgi_FclfArray1DStr fdi)
        {
            OpenFileDialog ofd;
            ofd = CriaOpenFileDialogBMP(vtszs3_LegsDlgInicioFim_Legs0Clf0_LegsCLF_ValsCLF[0].STRColunas, true);

            if (ofd.ShowDialog() == DialogResult.OK)
            {
                FormaCLF fc;
                // Array length decides what FormaCLF gets. With exactly two elements, element 1
                // alone is used. With any other length, e.g. four, the array goes through
                // CSzs3D.DeletaUmElemento with 0 as the second argument and that result is used.
                // Element 0 stays reserved for the file dialog and the forwarded strings in both
                // cases.
                if(vtszs3_LegsDlgInicioFim_Legs0Clf0_LegsCLF_ValsCLF.Length == 2)
                    fc = new FormaCLF(forma.Icon, vtszs3_LegsDlgInicioFim_Legs0Clf0_LegsCLF_ValsCLF[1]);
                else
                    fc = new FormaCLF(forma.Icon, CSzs3D.DeletaUmElemento(vtszs3_LegsDlgInicioFim_Legs0Clf0_LegsCLF_ValsCLF, 0));
                fc.ShowDialog();
                // STRLinhas and STRFatias of element 0 are forwarded as two strings; the file
                // dialog has already used its STRColunas.
                if (fc.bCalcular)
                    fde(forma, vtszs3_LegsDlgInicioFim_Legs0Clf0_LegsCLF_ValsCLF[0].STRLinhas, vtszs3_LegsDlgInicioFim_Legs0Clf0_LegsCLF_ValsCLF[0].STRFatias, fc, ofd, fdi);
                else
                    return;
            }
        }

        /// <summary>
        /// ptr3dLargurasJanelaTextBoxLabel is a WPF Point3D used only as three numbers handed to
        /// FormaCLF; no 3D geometry is computed here.
        /// </summary>
        public static void OpenBMPs(Form forma, EnumImageFormat enumFormatoImagem, System.Windows.Media.Media3D.Point3D ptr3dLargurasJanelaTextBoxLabel, CSzs3D[] vtszs3_LegsDlgInicioFim_Legs0Clf0_LegsCLF_ValsCLF, fdToVoid_Form2StrFclfOpen_FDCSGIARRAY1DSTR fde, fdToCsgi_FclfArray1DStr fdi)
        {
            OpenFileDialog ofd;
            ofd = CriaOpenFileDialogBMP(enumFormatoImagem, vtszs3_LegsDlgInicioFim_Legs0Clf0_LegsCLF_ValsCLF[0].STRColunas, true);

            if (ofd.ShowDialog() == DialogResult.OK)
            {
                FormaCLF fc;
                // Unlike the overloads above, there is no length check: the array always goes
                // through DeletaUmElemento with 0, even when it has two elements.
                fc = new FormaCLF(forma.Icon, ptr3dLargurasJanelaTextBoxLabel, CSzs3D.DeletaUmElemento(vtszs3_LegsDlgInicioFim_Legs0Clf0_LegsCLF_ValsCLF,0));
                fc.ShowDialog();
                if (fc.bCalcular)
                    fde(forma, vtszs3_LegsDlgInicioFim_Legs0Clf0_LegsCLF_ValsCLF[0].STRLinhas, vtszs3_LegsDlgInicioFim_Legs0Clf0_LegsCLF_ValsCLF[0].STRFatias, fc, ofd, fdi);
                else
                    return;
            }
        }

        /// <summary>
        /// Adds a third window. After the file dialog and the parameter window, a
        /// ColecaoRadioButton built from strsLegsRadioButton is shown, so this needs at least two
        /// CSzs3D elements.
        /// </summary>
        public static void OpenBMPs(Form forma, CSzs3D[] vtszs3_LegsDlgInicioFim_LegsCrbClf0_LegsCLF_ValsCLF, string[] strsLegsRadioButton, fdToVoid_Form2StrFclfCrbOpen fde)
        {
            OpenFileDialog ofd;
            ofd = CriaOpenFileDialogBMP(vtszs3_LegsDlgInicioFim_LegsCrbClf0_LegsCLF_ValsCLF[0].STRColunas, true);

            if (ofd.ShowDialog() == DialogResult.OK)
            {
                FormaCLF fc = new FormaCLF(forma.Icon, CSzs3D.DeletaUmElemento(vtszs3_LegsDlgInicioFim_LegsCrbClf0_LegsCLF_ValsCLF, 0));
                fc.ShowDialog();
                if (fc.bCalcular)
                {
                    // Element 1's STRColunas is the radio window text. The radio window is created
                    // only if the parameter window was confirmed.
                    ColecaoRadioButton crb = new ColecaoRadioButton(forma.Icon, vtszs3_LegsDlgInicioFim_LegsCrbClf0_LegsCLF_ValsCLF[1].STRColunas, strsLegsRadioButton);
                    crb.ShowDialog();
                    // Both flags, FormaCLF's and ColecaoRadioButton's, must be true before fde is
                    // called; it then gets both windows plus the file dialog.
                    if (crb.bCalcular)
                        fde(forma, vtszs3_LegsDlgInicioFim_LegsCrbClf0_LegsCLF_ValsCLF[0].STRLinhas, vtszs3_LegsDlgInicioFim_LegsCrbClf0_LegsCLF_ValsCLF[0].STRFatias, fc, crb,ofd);
                    else
                        return;
                }
                else
                    return;
            }
        }

        //PARA PLANILHALIBRARIACS
        //nos métodos onde selecciona somente bmps
        public static void OpenBMPs(Form forma, CSzs3D[] vtszs3_LegsDlgInicioFim_JanPlhBotao, string[,] mts2_Plh, string[] strsNomesColunas, fdToVoid_Form2StrPlhOpen_FDBMPOPEN fde, fdToVoid_FormPlhOpen fdi)
        {
            OpenFileDialog ofd;
            // No second argument is passed to the helper here, unlike the FormaCLF overloads
            // above.
            ofd = CriaOpenFileDialogBMP(vtszs3_LegsDlgInicioFim_JanPlhBotao[0].STRColunas);

            if (ofd.ShowDialog() == DialogResult.OK)
            {
                // Planilha is a table window seeded with mts2_Plh and strsNomesColunas and
                // configured by element 1. In this and the following table overloads it takes the
                // place of FormaCLF as the parameter step.
                Planilha plh = new Planilha(forma.Icon, mts2_Plh, vtszs3_LegsDlgInicioFim_JanPlhBotao[1], strsNomesColunas);
                plh.ShowDialog();
                if (plh.bCalcular)
                    fde(forma, vtszs3_LegsDlgInicioFim_JanPlhBotao[0].STRLinhas, vtszs3_LegsDlgInicioFim_JanPlhBotao[0].STRFatias, plh, ofd, fdi);
                else
                    return;
            }
        }

        public static void  OpenBMPs(Form forma, CSzs3D[] vtszs3_LegsDlgInicioFim_JanPlhBotao, string[,] mts2_Plh, string[] strsNomesColunas, fdVoid_FormStrRetOpen_FDVOID fde, fdToVoid_RetArray1DStr fdi)
        {
            OpenFileDialog ofd;
            ofd = CriaOpenFileDialogBMP(vtszs3_LegsDlgInicioFim_JanPlhBotao[0].STRColunas);
            
            if (ofd.ShowDialog() == DialogResult.OK)
            {
                Planilha plh = new Planilha(forma.Icon, mts2_Plh, vtszs3_LegsDlgInicioFim_JanPlhBotao[1], strsNomesColunas);
                plh.ShowDialog();
                if (plh.bCalcular)
                    fde(forma, vtszs3_LegsDlgInicioFim_JanPlhBotao[0].STRLinhas, plh.retCorte,ofd,fdi);
                else
                    return;
            }
        }

        /// <summary>
        /// Two file dialogs in a row use element 0's STRColunas and STRLinhas as their texts.
        /// Element 1's STRColunas and STRLinhas go to fde with both dialogs.
        /// </summary>
        public static void OpenTwoBMP(Form forma, CSzs3D[] vtszs3_Legs2Dlg0_LegsInicioFim0, fdToVoid_Form2Str2Open_FDBMP fde, fdToBmp_2Bmp fdi)
        {
            OpenFileDialog ofd, ofd2;
            ofd = CriaOpenFileDialogBMP(vtszs3_Legs2Dlg0_LegsInicioFim0[0].STRColunas);

            if (ofd.ShowDialog() == DialogResult.OK)
            {
                // The second dialog is created only after the first was accepted, so cancelling
                // the first never shows it.
                ofd2 = CriaOpenFileDialogBMP(vtszs3_Legs2Dlg0_LegsInicioFim0[0].STRLinhas);

                if (ofd2.ShowDialog() == DialogResult.OK)
                    fde(forma, vtszs3_Legs2Dlg0_LegsInicioFim0[1].STRColunas, vtszs3_Legs2Dlg0_LegsInicioFim0[1].STRLinhas, ofd, ofd2, fdi );
                else
                    return;
            }
        }

        /// <summary>
        /// A single CSzs3D supplies all three strings: two as dialog texts and STRFatias forwarded.
        /// fde receives two inner delegates, fdi1 and fdi2, of different types.
        /// </summary>
        public static void OpenTwoBMP(Form forma, CSzs3D szs3_Legs2DlgInicio, fdToVoid_FormStr2Open_2FDBMP fde, fdToBmp_2Bmp fdi1, fdToBmp_Bmp fdi2)
        {
            OpenFileDialog ofd, ofd2;
            ofd = CriaOpenFileDialogBMP(szs3_Legs2DlgInicio.STRColunas);

            if (ofd.ShowDialog() == DialogResult.OK)
            {
                ofd2 = CriaOpenFileDialogBMP(szs3_Legs2DlgInicio.STRLinhas);

                if (ofd2.ShowDialog() == DialogResult.OK)
                    fde(forma, szs3_Legs2DlgInicio.STRFatias, ofd, ofd2, fdi1, fdi2);
                else
                    return;
            }
        }

        public static void OpenTwoBMP(Form forma, CSzs3D[] vtszs3_LegsDlg1ClDlg2_LegsCLF_ValsCLF, fdToVoid_FormFclf2Open_FDBMP fde, fdToBmp_Fclf2Bmp fdi)
        {
            OpenFileDialog ofd, ofd2;
            ofd = CriaOpenFileDialogBMP(vtszs3_LegsDlg1ClDlg2_LegsCLF_ValsCLF[0].STRColunas);

            if (ofd.ShowDialog() == DialogResult.OK)
            {
                // The second dialog's text is STRFatias, not STRLinhas; FormaCLF then receives the
                // whole array.
                ofd2 = CriaOpenFileDialogBMP(vtszs3_LegsDlg1ClDlg2_LegsCLF_ValsCLF[0].STRFatias);
                if (ofd2.ShowDialog() == DialogResult.OK)
                {
                    FormaCLF fc = new FormaCLF(forma.Icon, vtszs3_LegsDlg1ClDlg2_LegsCLF_ValsCLF);
                    fc.ShowDialog();
                    if (fc.bCalcular)
                        fde(forma,fc, ofd, ofd2, fdi);
                    else
                        return;
                }
                else
                    return;
                
            }
        }

        /// <summary>
        /// The order is two open dialogs, then the parameter window, then a save dialog; the
        /// delegate runs only if all four are confirmed.
        /// </summary>
        public static void OpenTwoBMPs(Form forma, CSzs3D[] vtszs3_Legs2Dlg0_LegsClfJanCVal, fdToVoid_FormFclfSave2Open  fd)
        {
            OpenFileDialog ofd, ofd2;
            ofd = CriaOpenFileDialogBMP(vtszs3_Legs2Dlg0_LegsClfJanCVal[0].STRColunas);

            if (ofd.ShowDialog() == DialogResult.OK)
            {
                ofd2 = CriaOpenFileDialogBMP(vtszs3_Legs2Dlg0_LegsClfJanCVal[0].STRLinhas);
                if (ofd2.ShowDialog() == DialogResult.OK)
                {
                    FormaCLF fc = new FormaCLF(forma.Icon, vtszs3_Legs2Dlg0_LegsClfJanCVal[1]);
                    fc.ShowDialog();
                    if (fc.bCalcular)
                    {
                        SaveFileDialog sfd;
                        // The save dialog text comes from element 0's STRFatias, so all three
                        // strings of element 0 name dialogs and none is forwarded.
                        sfd = CriaSaveFileDialogBMP(vtszs3_Legs2Dlg0_LegsClfJanCVal[0].STRFatias);
                        // Cancelling the save dialog ends the method silently, even though the
                        // parameter window was already confirmed.
                        if(sfd.ShowDialog() == DialogResult.OK)
                            fd(forma,fc,sfd, ofd,ofd2);
                    }
                    else
                        return;
                }
                else
                    return;
            }
        }

        /// <summary>
        /// Three chained open dialogs use element 0's three strings as texts; element 1's
        /// STRColunas and STRLinhas go to fde with all three dialogs and fdi.
        /// </summary>
        public static void OpenThreeBMP(Form forma, CSzs3D[] vtszs3_Legs3Dlg_LegsInicioFim0, fdVoid_Form2Str3Open_FDBMP fde, fdToBmp_3Bmp fdi)
        {
            OpenFileDialog ofd, ofd2, ofd3;
            ofd = CriaOpenFileDialogBMP(vtszs3_Legs3Dlg_LegsInicioFim0[0].STRColunas);

            if (ofd.ShowDialog() == DialogResult.OK)
            {
                ofd2 = CriaOpenFileDialogBMP(vtszs3_Legs3Dlg_LegsInicioFim0[0].STRLinhas);

                if (ofd2.ShowDialog() == DialogResult.OK)
                {
                    ofd3 = CriaOpenFileDialogBMP(vtszs3_Legs3Dlg_LegsInicioFim0[0].STRFatias);
                    if (ofd3.ShowDialog() == DialogResult.OK)
                        fde(forma, vtszs3_Legs3Dlg_LegsInicioFim0[1].STRColunas, vtszs3_Legs3Dlg_LegsInicioFim0[1].STRLinhas, ofd, ofd2, ofd3, fdi);
                    else
                        return;
                }
                else
                    return;
            }
        }

        /// <summary>
        /// Same three-dialog chain as the previous overload; boolvalor is only forwarded to fde and
        /// does not change which dialogs appear.
        /// </summary>
        public static void OpenThreeBMP(Form forma, Boolean boolvalor, CSzs3D[] vtszs3_Legs3Dlg_LegsInicioFim0, fdVoid_Form2StrBool3Open_FDBMP fde, fdToBmp_Bool3Bmp fdi)
        {
            OpenFileDialog ofd, ofd2, ofd3;
            ofd = CriaOpenFileDialogBMP(vtszs3_Legs3Dlg_LegsInicioFim0[0].STRColunas);

            if (ofd.ShowDialog() == DialogResult.OK)
            {
                ofd2 = CriaOpenFileDialogBMP(vtszs3_Legs3Dlg_LegsInicioFim0[0].STRLinhas);

                if (ofd2.ShowDialog() == DialogResult.OK)
                {
                    ofd3 = CriaOpenFileDialogBMP(vtszs3_Legs3Dlg_LegsInicioFim0[0].STRFatias);
                    if (ofd3.ShowDialog() == DialogResult.OK)
                        fde(forma, vtszs3_Legs3Dlg_LegsInicioFim0[1].STRColunas, vtszs3_Legs3Dlg_LegsInicioFim0[1].STRLinhas, boolvalor, ofd, ofd2, ofd3, fdi);
                    else
                        return;
                }
                else
                    return;
            }
        }

        //abrir csgi
        public static void OpenCSGI(Form forma, CSzs3D szs3_LegsDlgInicioFim, fdToVoid_Form2StrOpen fd)
        {
            // Uses CriaOpenFileDialogCSGI instead of the bmp helper and has no parameter window;
            // fd gets the two remaining strings and the dialog.
            OpenFileDialog ofd = CriaOpenFileDialogCSGI(szs3_LegsDlgInicioFim.STRColunas);

            if (ofd.ShowDialog() == DialogResult.OK)
                fd(forma, szs3_LegsDlgInicioFim.STRLinhas, szs3_LegsDlgInicioFim.STRFatias, ofd);
        }

        /// <summary>
        /// Same as the previous overload, but the outer delegate also receives fdi to pass along.
        /// </summary>
        public static void OpenCSGI(Form forma,CSzs3D szs3_LegsDlgInicioFim, fdToVoid_Form2StrOpen_FDSGICSGI fde, fdToSgi_Csgi fdi)
        {
            OpenFileDialog ofd = CriaOpenFileDialogCSGI(szs3_LegsDlgInicioFim.STRColunas);
            if (ofd.ShowDialog() == DialogResult.OK)
                fde(forma, szs3_LegsDlgInicioFim.STRLinhas, szs3_LegsDlgInicioFim.STRFatias,ofd, fdi);
        }

        public static void OpenCSGI(Form forma, System.Windows.Media.Media3D.Point3D ptr3dJanTextBoxLabel, CSzs3D[] vtszs3_LegsDlgInicioFim_Legs0Clf0_LegsCLF_ValsCLF, fdToVoid_Form2StrFclfOpen_FDCSGICSGI fde, fdToCsgi_FclfCsgi fdi)
        {
            OpenFileDialog ofd;
            ofd = CriaOpenFileDialogCSGI(vtszs3_LegsDlgInicioFim_Legs0Clf0_LegsCLF_ValsCLF[0].STRColunas);

            if (ofd.ShowDialog() == DialogResult.OK)
            {
                FormaCLF fc;
                // Same length rule as the bmp overloads: two elements mean element 1 alone, any
                // other length means the DeletaUmElemento result, with the Point3D also given to
                // FormaCLF.
                if(vtszs3_LegsDlgInicioFim_Legs0Clf0_LegsCLF_ValsCLF.Length == 2)
                    fc = new FormaCLF(forma.Icon, ptr3dJanTextBoxLabel, vtszs3_LegsDlgInicioFim_Legs0Clf0_LegsCLF_ValsCLF[1]);
                else
                    fc = new FormaCLF(forma.Icon, ptr3dJanTextBoxLabel, CSzs3D.DeletaUmElemento(vtszs3_LegsDlgInicioFim_Legs0Clf0_LegsCLF_ValsCLF, 0));
                fc.ShowDialog();
                if (fc.bCalcular)
                    fde(forma, vtszs3_LegsDlgInicioFim_Legs0Clf0_LegsCLF_ValsCLF[0].STRLinhas, vtszs3_LegsDlgInicioFim_Legs0Clf0_LegsCLF_ValsCLF[0].STRFatias, fc, ofd, fdi);
                else
                    return;
            }
        }

        /// <summary>
        /// CSGI table variant, seeded with a double matrix instead of strings. There is no else
        /// branch, but a table closed without confirming still means fde is not called.
        /// </summary>
        public static void OpenCSGI(Form forma, double[,] mtr2dListaEntrada, CSzs3D[] vtszs3_LegsDlgInicioFim_LegsJanPlhBotao, string[] strsNomesColunas, fdToVoid_Form2StrPlhOpen_FDCSGI fde, fdToCsgi_PlhCsgi fdi)
        {
            OpenFileDialog ofd = CriaOpenFileDialogCSGI(vtszs3_LegsDlgInicioFim_LegsJanPlhBotao[0].STRColunas);

            if (ofd.ShowDialog() == DialogResult.OK)
            {
                Planilha plh = new Planilha(forma.Icon, mtr2dListaEntrada, vtszs3_LegsDlgInicioFim_LegsJanPlhBotao[1], strsNomesColunas);
                plh.ShowDialog();
                if (plh.bCalcular)
                    fde(forma, vtszs3_LegsDlgInicioFim_LegsJanPlhBotao[0].STRLinhas, vtszs3_LegsDlgInicioFim_LegsJanPlhBotao[0].STRFatias, plh, ofd, fdi);
            }
        }

        /// <summary>
        /// Opens a tool window instead of a file dialog. Only EnumMinhasJanelasWF.CortarVolumeCSGI
        /// is handled; any other value returns with no window.
        /// </summary>
        public static void OpenCSGI(Form forma, EnumMinhasJanelasWF enumTipoWF)
        {
            Form fm = null;
            if (enumTipoWF == EnumMinhasJanelasWF.CortarVolumeCSGI)
                fm = new CortarVolumeCSGI(forma.Icon);
            else
                return;

            // Show is modeless, so the method returns at once and the window stays open on its
            // own, unlike the ShowDialog calls elsewhere.
            fm.Show();

        }


        /// <summary>
        /// A mixed pair: first a CSGI dialog, then a bmp dialog, both with element 0's texts.
        /// Element 1's two strings go to fde, and nothing happens if either dialog is cancelled.
        /// </summary>
        public static void OpenCSGIBMP(Form forma, CSzs3D[] vtszs3_Legs2Dlg0_LegsInicioFim0, fdToVoid_Form2Str2Open_FDCSGIBMP fde, fdToCsgi_CsgiBmp fdi)
        {
            OpenFileDialog ofd = CriaOpenFileDialogCSGI(vtszs3_Legs2Dlg0_LegsInicioFim0[0].STRColunas);
            if (ofd.ShowDialog() == DialogResult.OK)
            {
                OpenFileDialog ofd1 = CriaOpenFileDialogBMP(vtszs3_Legs2Dlg0_LegsInicioFim0[0].STRLinhas);
                if (ofd1.ShowDialog() == DialogResult.OK)
                {
                    fde(forma, vtszs3_Legs2Dlg0_LegsInicioFim0[1].STRColunas, vtszs3_Legs2Dlg0_LegsInicioFim0[1].STRLinhas, ofd, ofd1, fdi);
                }
            }
        }

        /// <summary>
        /// Two CSGI dialogs are chained the same way as in OpenCSGIBMP.
        /// </summary>
        public static void OpenTwoCSGI(Form forma, CSzs3D[] vtszs3_Legs2Dlg0_LegsInicioFim0, fdToVoid_Form2Str2Open_FD2CSGI fde, fdToCsgi_2Csgi fdi)
        {
            OpenFileDialog ofd = CriaOpenFileDialogCSGI(vtszs3_Legs2Dlg0_LegsInicioFim0[0].STRColunas);
            if (ofd.ShowDialog() == DialogResult.OK)
            {
                OpenFileDialog ofd1 = CriaOpenFileDialogCSGI(vtszs3_Legs2Dlg0_LegsInicioFim0[0].STRLinhas);
                if (ofd1.ShowDialog() == DialogResult.OK)
                {
                    fde(forma, vtszs3_Legs2Dlg0_LegsInicioFim0[1].STRColunas, vtszs3_Legs2Dlg0_LegsInicioFim0[1].STRLinhas, ofd, ofd1, fdi);
                }
            }
        }

        public static void OpenDATA(Form forma, CSzs3D szs3_LegsDlgInicioFim, fdToVoid_Form2StrOpen_FDVOID fde, fdToVoid_Open fdi)
        {
            // The dialog comes from the text-file helper with EnumTextFormat.data; fde gets the
            // two strings, the dialog and fdi.
            OpenFileDialog ofd = CriaOpenFileDialogTexto(EnumTextFormat.data,szs3_LegsDlgInicioFim.STRColunas);

            if (ofd.ShowDialog() == DialogResult.OK)
                fde(forma, szs3_LegsDlgInicioFim.STRLinhas, szs3_LegsDlgInicioFim.STRFatias, ofd, fdi);
        }

        public static void OpenDICOM(Form forma, EnumImplementacaoDICOM enumImplementcaoDicom, CSzs3D szs3_LegsDlgInicioFim, fdToVoid_Form2StrEnumOpen_FDBMPOPEN fde, fdToBmp_EnumOpen fdi)
        {
            // The DICOM implementation choice is forwarded to fde together with fdi; this overload
            // does not touch Multiselect.
            OpenFileDialog ofd = CriaOpenFileDialogDICOM(szs3_LegsDlgInicioFim.STRColunas);
            if (ofd.ShowDialog() == DialogResult.OK)
                fde(forma, szs3_LegsDlgInicioFim.STRLinhas, szs3_LegsDlgInicioFim.STRFatias, enumImplementcaoDicom, ofd, fdi);
        }

        public static void OpenDICOMs(Form forma, CSzs3D szs3_LegsDlgInicioFim, fdToVoid_Form2StrOpen_FDSGIOPEN fde, fdToSgi_Open fdi)
        {
            OpenFileDialog ofd = CriaOpenFileDialogDICOM(szs3_LegsDlgInicioFim.STRColunas);
            if (ofd.ShowDialog() == DialogResult.OK)
                fde(forma, szs3_LegsDlgInicioFim.STRLinhas, szs3_LegsDlgInicioFim.STRFatias, ofd, fdi);
        }

        public static void OpenDICOMs(Form forma, CSzs3D szs3_LegsDlgInicioFim, fdToVoid_Form2StrOpen_FDOPEN fde, fdToVoid_Open fdi)
        {
            OpenFileDialog ofd = CriaOpenFileDialogDICOM(szs3_LegsDlgInicioFim.STRColunas);
            // Multiselect is set after the helper returns, so this overload lets the user pick
            // several files whatever the helper set; the delegate then reads them from the dialog.
            ofd.Multiselect = true;

            if (ofd.ShowDialog() == DialogResult.OK)
                fde(forma, szs3_LegsDlgInicioFim.STRLinhas, szs3_LegsDlgInicioFim.STRFatias, ofd, fdi);

        }

        /// <summary>
        /// Follows the table pattern, but the table is seeded from an untyped ArrayList and fd
        /// takes no inner delegate.
        /// </summary>
        public static void OpenMAX(Form forma, CSzs3D[] vtszs3Legs_DlgInicioFim_JanPlhBotao, System.Collections.ArrayList listaEntrada, String[] strsNomesColunas, fdToVoid_Form2StrPlhOpen fd)
        {
            OpenFileDialog ofd;
            ofd = CriaOpenFileDialogMAX(vtszs3Legs_DlgInicioFim_JanPlhBotao[0].STRColunas);

            if (ofd.ShowDialog() == DialogResult.OK)
            {
                Planilha plh = new Planilha(forma.Icon, listaEntrada, vtszs3Legs_DlgInicioFim_JanPlhBotao[1], strsNomesColunas);
                plh.ShowDialog();
                if (plh.bCalcular)
                    fd(forma, vtszs3Legs_DlgInicioFim_JanPlhBotao[0].STRLinhas, vtszs3Legs_DlgInicioFim_JanPlhBotao[0].STRFatias, plh, ofd);
            }
        }

        //MODELO OBJ
        public static void OpenOBJ(Form forma, CSzs3D[] vtszs3_LegsDlgInicioFim_Legs0Clf0_LegsCLF_ValsCLF, fdToVoid_Form2StrFclfOpen_FDSGIOPEN fde, fdToSgi_FormFclfOpen fdi)
        {
            OpenFileDialog ofd;
            // Uses the text-file helper with EnumTextFormat.obj; the parameter window follows the
            // two-element rule above.
            ofd = CriaOpenFileDialogTexto(EnumTextFormat.obj, vtszs3_LegsDlgInicioFim_Legs0Clf0_LegsCLF_ValsCLF[0].STRColunas);

            if (ofd.ShowDialog() == DialogResult.OK)
            {
                FormaCLF fc;
                if(vtszs3_LegsDlgInicioFim_Legs0Clf0_LegsCLF_ValsCLF.Length == 2)
                    fc = new FormaCLF(forma.Icon, vtszs3_LegsDlgInicioFim_Legs0Clf0_LegsCLF_ValsCLF[1]);
                else
                    fc = new FormaCLF(forma.Icon, CSzs3D.DeletaUmElemento(vtszs3_LegsDlgInicioFim_Legs0Clf0_LegsCLF_ValsCLF, 0));
                fc.ShowDialog();
                if (fc.bCalcular)
                    fde(forma, vtszs3_LegsDlgInicioFim_Legs0Clf0_LegsCLF_ValsCLF[0].STRLinhas, vtszs3_LegsDlgInicioFim_Legs0Clf0_LegsCLF_ValsCLF[0].STRFatias, fc, ofd, fdi);
                else
                    return;
            }
        }

        /// <summary>
        /// OBJ with a table window instead of FormaCLF; otherwise it matches OpenMAX.
        /// </summary>
        public static void OpenOBJ(Form forma, CSzs3D[] vtszs3Legs_DlgInicioFim_JanPlhBotao, System.Collections.ArrayList listaEntrada, String[] strsNomesColunas, fdToVoid_Form2StrPlhOpen fd)
        {
            OpenFileDialog ofd;
            ofd = CriaOpenFileDialogTexto(EnumTextFormat.obj, vtszs3Legs_DlgInicioFim_JanPlhBotao[0].STRColunas);

            if (ofd.ShowDialog() == DialogResult.OK)
            {
                Planilha plh = new Planilha(forma.Icon, listaEntrada, vtszs3Legs_DlgInicioFim_JanPlhBotao[1], strsNomesColunas);
                plh.ShowDialog();
                if (plh.bCalcular)
                    fd(forma, vtszs3Legs_DlgInicioFim_JanPlhBotao[0].STRLinhas, vtszs3Legs_DlgInicioFim_JanPlhBotao[0].STRFatias, plh, ofd);
            }
        }

        public static void OpenRAW(Form forma, CSzs3D[] vtszs3_LegsDlgClfFim_LegsCLF_ValsCLF, fdToVoid_FormFclfOpen fd)
        {
            OpenFileDialog ofd;
            // Mirrors the first bmp overload, but the dialog comes from CriaOpenFileDialogDATRAW
            // and no true flag is passed.
            ofd = CriaOpenFileDialogDATRAW(vtszs3_LegsDlgClfFim_LegsCLF_ValsCLF[0].STRColunas);

            if (ofd.ShowDialog() == DialogResult.OK)
            {
                FormaCLF fc = new FormaCLF(forma.Icon, vtszs3_LegsDlgClfFim_LegsCLF_ValsCLF);
                fc.ShowDialog();
                if (fc.bCalcular)
                    fd(forma, fc, ofd);
                else
                    return;
            }
        }

        //OpenSGI
        public static void OpenSGI(Form forma, fdToVoid_FormOpen fd)
        {
            // The helper is called without arguments, so no dialog text is supplied from here.
            OpenFileDialog ofd = CriaOpenFileDialogSGI();

            if (ofd.ShowDialog() == DialogResult.OK)
                fd(forma, ofd);
        }

        public static void OpenSGI(Form forma, CSzs3D szs3_LegsDlgInicioFim, fdToVoid_Form2StrOpen fd)
        {
            // Calls the text-taking form of the same helper; fd gets STRLinhas and STRFatias with
            // the dialog.
            OpenFileDialog ofd = CriaOpenFileDialogSGI(szs3_LegsDlgInicioFim.STRColunas);

            if (ofd.ShowDialog() == DialogResult.OK)
                fd(forma, szs3_LegsDlgInicioFim.STRLinhas, szs3_LegsDlgInicioFim.STRFatias, ofd);
        }

        public static void OpenSGI(Form forma, EnumVisualBMP enumVisual, fdToVoid_FormEnumOpen fd)
        {
            // The visual mode is only forwarded; the dialog is built the same way as in the
            // argument-free OpenSGI.
            OpenFileDialog ofd = CriaOpenFileDialogSGI();

            if (ofd.ShowDialog() == DialogResult.OK)
                fd(forma, enumVisual, ofd);
        }
    }
}
