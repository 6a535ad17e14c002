/*
 * Collects two or four files through chained modal dialogs. Each method shows its file dialogs one
 * after another and, in some overloads, a FormaCLF, ColecaoRadioButton or Planilha form after
 * them. Only when every step is confirmed does it call the caller's delegate with the parent form,
 * two strings from the CSzs3D array and the opened dialogs. Any cancel ends the method without
 * calling anything. The array is read by position: one element gives the strings for the dialog
 * factories, another feeds the extra form, and another supplies the delegate's strings, with
 * positions varying per overload. Where an fdi delegate is given it is only handed on to fde,
 * never invoked here.
 */
using System;
using System.Windows.Forms;

namespace QualaLor
{
    public partial class CIO
    {
        /// <summary>
        /// Element [0] feeds both dialog factories (STRColunas for the first, STRLinhas for the
        /// second), and element [1] supplies the two strings for fd, so the array needs at least
        /// two elements.
        /// </summary>
        public static void OpenTwoSGI(Form forma, CSzs3D[] vtszs3_Legs2Dlg0_LegsInicioFim0, fdToVoid_Form2Str2Open fd)
        {
            OpenFileDialog ofdSGI1 = CriaOpenFileDialogSGI(vtszs3_Legs2Dlg0_LegsInicioFim0[0].STRColunas);
            // Stays null until the first dialog returns OK, because the second dialog is only
            // built after that.
            OpenFileDialog ofdSGI2 = null;

            // Only DialogResult.OK continues; Cancel or closing the window falls to the empty
            // else, and the method ends with fd not called.
            if (ofdSGI1.ShowDialog() == DialogResult.OK)
            {
                ofdSGI2 = CriaOpenFileDialogSGI(vtszs3_Legs2Dlg0_LegsInicioFim0[0].STRLinhas);

                if (ofdSGI2.ShowDialog() == DialogResult.OK)
                {
                    // fd receives both dialogs in the order they were shown, after the last one
                    // has closed.
                    fd(forma, vtszs3_Legs2Dlg0_LegsInicioFim0[1].STRColunas, vtszs3_Legs2Dlg0_LegsInicioFim0[1].STRLinhas, ofdSGI1, ofdSGI2);
                }
                else
                    return; // Bota esse NADA aqui, pra saber que tava assim mesmo.
            }
            else
            { }
        }
        /// <summary>
        /// Same sequence as the overload above, with enumOpMatemetica passed through to fd between
        /// the two strings and the dialogs.
        /// </summary>
        public static void OpenTwoSGI(Form forma, EnumTipoOperacaoMatematica enumOpMatemetica, CSzs3D[] vtszs3_Legs2Dlg0_LegsInicioFim0, fdToVoid_Form2StrEnum2Open fd)
        {
            OpenFileDialog ofdSGI1 = CriaOpenFileDialogSGI(vtszs3_Legs2Dlg0_LegsInicioFim0[0].STRColunas);
            OpenFileDialog ofdSGI2 = null;

            if (ofdSGI1.ShowDialog() == DialogResult.OK)
            {
                ofdSGI2 = CriaOpenFileDialogSGI(vtszs3_Legs2Dlg0_LegsInicioFim0[0].STRLinhas);

                if (ofdSGI2.ShowDialog() == DialogResult.OK)
                {
                    fd(forma, vtszs3_Legs2Dlg0_LegsInicioFim0[1].STRColunas, vtszs3_Legs2Dlg0_LegsInicioFim0[1].STRLinhas,enumOpMatemetica, ofdSGI1, ofdSGI2);
                }
                else
                    return; // Bota esse NADA aqui, pra saber que tava assim mesmo.
            }
            else
            { }
        }

        /// <summary>
        /// Same two-dialog sequence; fdi is not called here but goes to fde as its last argument.
        /// </summary>
        public static void OpenTwoSGI(Form forma, CSzs3D[] vtszs3_Legs2Dlg0_LegsInicioFim0, fdToVoid_Form2Str2Open_FDSGI fde, fdToSgi_2Sgi fdi)
        {
            OpenFileDialog ofdSGI1 = CriaOpenFileDialogSGI(vtszs3_Legs2Dlg0_LegsInicioFim0[0].STRColunas);
            OpenFileDialog ofdSGI2 = null;

            if (ofdSGI1.ShowDialog() == DialogResult.OK)
            {
                ofdSGI2 = CriaOpenFileDialogSGI(vtszs3_Legs2Dlg0_LegsInicioFim0[0].STRLinhas);

                if (ofdSGI2.ShowDialog() == DialogResult.OK)
                {
                    fde(forma, vtszs3_Legs2Dlg0_LegsInicioFim0[1].STRColunas, vtszs3_Legs2Dlg0_LegsInicioFim0[1].STRLinhas, ofdSGI1, ofdSGI2, fdi);
                }
                else
                    return; // Bota esse NADA aqui, pra saber que tava assim mesmo.
            }
            else
            { }
        }
        /// <summary>
        /// Adds a third modal step after both files are chosen: a ColecaoRadioButton built from
        /// element [1] and CPID.strsNomesOperacoesMascara3D. Element [2] supplies fde's strings, so
        /// the array needs three elements.
        /// </summary>
        public static void OpenTwoSGI(Form forma, CSzs3D[] vtszs3_Legs2Dlg0_Legs0JanGrp_LegsInicioFim0, fdToVoid_Form2StrCrb2Open_FDSGI fde, fdToSgi_Crb2Sgi fdi)
        {
            OpenFileDialog ofdSGI1 = CriaOpenFileDialogSGI(vtszs3_Legs2Dlg0_Legs0JanGrp_LegsInicioFim0[0].STRColunas);
            OpenFileDialog ofdSGI2 = null;

            if (ofdSGI1.ShowDialog() == DialogResult.OK)
            {
                ofdSGI2 = CriaOpenFileDialogSGI(vtszs3_Legs2Dlg0_Legs0JanGrp_LegsInicioFim0[0].STRLinhas);

                if (ofdSGI2.ShowDialog() == DialogResult.OK)
                {
                    ColecaoRadioButton frmCRB = new ColecaoRadioButton(forma.Icon, vtszs3_Legs2Dlg0_Legs0JanGrp_LegsInicioFim0[1], CPID.strsNomesOperacoesMascara3D);

                    // The DialogResult from ShowDialog is discarded; whether to go on is read from
                    // bCalcular afterwards, and frmCRB itself is passed to fde in its closed
                    // state.
                    frmCRB.ShowDialog();

                    if (frmCRB.bCalcular) // true: ok; false: cancel ou (x)
                    {
                        fde(forma, vtszs3_Legs2Dlg0_Legs0JanGrp_LegsInicioFim0[2].STRColunas, vtszs3_Legs2Dlg0_Legs0JanGrp_LegsInicioFim0[2].STRLinhas, frmCRB, ofdSGI1, ofdSGI2, fdi);

                    }
                    else
                        return; // Bota esse NADA aqui, pra saber que tava assim mesmo.
                }
                else
                    return; // Bota esse NADA aqui, pra saber que tava assim mesmo.
            }
            else
            { }
        }
        /// <summary>
        /// Roles differ from the overloads above: element [1] feeds the dialogs (STRColunas, then
        /// STRFatias), and element [0] gives fde its STRLinhas and STRFatias.
        /// </summary>
        public static void OpenTwoSGI(Form forma, CSzs3D[] vtszs3_Legs0InicioFim_LegsDlgClfDlg_LegsCLF_ValsCLF, fdToVoid_Form2StrFclf2Open_FDSGI fde, fdToSgi_Fclf2Sgi fdi)
        {
            OpenFileDialog ofdSGI1 = CriaOpenFileDialogSGI(vtszs3_Legs0InicioFim_LegsDlgClfDlg_LegsCLF_ValsCLF[1].STRColunas);
            OpenFileDialog ofdSGI2 = null;

            if (ofdSGI1.ShowDialog() == DialogResult.OK)
            {
                ofdSGI2 = CriaOpenFileDialogSGI(vtszs3_Legs0InicioFim_LegsDlgClfDlg_LegsCLF_ValsCLF[1].STRFatias);

                if (ofdSGI2.ShowDialog() == DialogResult.OK)
                {
                    FormaCLF frmCLF;

                    // A three-element array gives FormaCLF only its element [2]; any other length
                    // hands it the array returned by CSzs3D.DeletaUmElemento(array, 0).
                    if (vtszs3_Legs0InicioFim_LegsDlgClfDlg_LegsCLF_ValsCLF.Length == 3)
                        frmCLF = new FormaCLF(forma.Icon, vtszs3_Legs0InicioFim_LegsDlgClfDlg_LegsCLF_ValsCLF[2]);
                    else
                        frmCLF = new FormaCLF(forma.Icon, CSzs3D.DeletaUmElemento(vtszs3_Legs0InicioFim_LegsDlgClfDlg_LegsCLF_ValsCLF, 0));

                    frmCLF.ShowDialog();

                    if (frmCLF.bCalcular) // true: ok; false: cancel ou (x)
                    {
                        fde(forma, vtszs3_Legs0InicioFim_LegsDlgClfDlg_LegsCLF_ValsCLF[0].STRLinhas, vtszs3_Legs0InicioFim_LegsDlgClfDlg_LegsCLF_ValsCLF[0].STRFatias,
                            frmCLF, ofdSGI1, ofdSGI2, fdi);

                    }
                    else
                        return; // Bota esse NADA aqui, pra saber que tava assim mesmo.
                }
                else
                    return; // Bota esse NADA aqui, pra saber que tava assim mesmo.
            }
            else
            { }
        }
        /// <summary>
        /// Element [1] supplies every dialog-side string: STRColunas and STRFatias to the file
        /// dialogs and STRLinhas to the Planilha. Element [0] feeds fde, and mts2_Plh and
        /// strsNomesColunas only reach the Planilha constructor.
        /// </summary>
        public static void OpenTwoSGI(Form forma, CSzs3D[] vtszs3_Legs0InicioFim_LegsDlgPlhDlg, String[,] mts2_Plh, String[] strsNomesColunas, fdToVoid_Form2StrPlh2Open_FDSGI fde, fdToSgi_Plh2Sgi fdi)
        {
            OpenFileDialog ofdSGI1 = CriaOpenFileDialogSGI(vtszs3_Legs0InicioFim_LegsDlgPlhDlg[1].STRColunas);
            OpenFileDialog ofdSGI2 = null;

            if (ofdSGI1.ShowDialog() == DialogResult.OK)
            {
                ofdSGI2 = CriaOpenFileDialogSGI(vtszs3_Legs0InicioFim_LegsDlgPlhDlg[1].STRFatias);

                if (ofdSGI2.ShowDialog() == DialogResult.OK)
                {
                    Planilha frmPlh = new Planilha(forma.Icon, mts2_Plh, vtszs3_Legs0InicioFim_LegsDlgPlhDlg[1].STRLinhas, strsNomesColunas);
                      
                    frmPlh.ShowDialog();

                    if (frmPlh.bCalcular) // true: ok; false: cancel ou (x)
                    {
                        fde(forma, vtszs3_Legs0InicioFim_LegsDlgPlhDlg[0].STRLinhas, vtszs3_Legs0InicioFim_LegsDlgPlhDlg[0].STRFatias, frmPlh, ofdSGI1, ofdSGI2, fdi);

                    }
                    else
                        return; // Bota esse NADA aqui, pra saber que tava assim mesmo.
                }
                else
                    return; // Bota esse NADA aqui, pra saber que tava assim mesmo.
            }
            else
            { }
        }
        /// <summary>
        /// Chains four file dialogs: [0].STRColunas for the first, then [1].STRColunas,
        /// [1].STRLinhas and [1].STRFatias for the next three. Each dialog is created only after
        /// the one before returns OK.
        /// </summary>
        public static void OpenFourSGI(Form forma, CSzs3D[] vtszs3_LegsDlgInicioFim_Legs3Dlg, fdToVoid_Form2StrArray1DOpen_FDVOID fde, fdToVoid_FormArray1DSgi fdi)
        {
            // Slots are filled in the order the dialogs are shown, so index k holds the k-th
            // chosen file, and all four slots are non-null by the time fde is reached.
            OpenFileDialog[] vtofd = new OpenFileDialog[4];

            vtofd[0] = CriaOpenFileDialogSGI(vtszs3_LegsDlgInicioFim_Legs3Dlg[0].STRColunas);
            vtofd[1] = null;
            vtofd[2] = null;
            vtofd[3] = null;

            if (vtofd[0].ShowDialog() == DialogResult.OK)
            {
                vtofd[1] = CriaOpenFileDialogSGI(vtszs3_LegsDlgInicioFim_Legs3Dlg[1].STRColunas);

                if (vtofd[1].ShowDialog() == DialogResult.OK)
                {
                    vtofd[2] = CriaOpenFileDialogSGI(vtszs3_LegsDlgInicioFim_Legs3Dlg[1].STRLinhas);

                    if (vtofd[2].ShowDialog() == DialogResult.OK)
                    {
                        vtofd[3] = CriaOpenFileDialogSGI(vtszs3_LegsDlgInicioFim_Legs3Dlg[1].STRFatias);

                        if (vtofd[3].ShowDialog() == DialogResult.OK)
                        {
                            // fde gets [0].STRLinhas and [0].STRFatias together with the whole
                            // dialog array; fdi is passed on, not called.
                            fde(forma, vtszs3_LegsDlgInicioFim_Legs3Dlg[0].STRLinhas, vtszs3_LegsDlgInicioFim_Legs3Dlg[0].STRFatias, vtofd, fdi);
                        }
                        else
                            return; // Bota esse NADA aqui, pra saber que tava assim mesmo.
                    }
                    else
                        return; // Bota esse NADA aqui, pra saber que tava assim mesmo.
                }
                else
                    return; // Bota esse NADA aqui, pra saber que tava assim mesmo.
            }
            else
            { }
        }

        /// <summary>
        /// Same shape as the first OpenTwoSGI overload, but the second dialog comes from
        /// CriaOpenFileDialogBMP instead of CriaOpenFileDialogSGI.
        /// </summary>
        public static void OpenSGIBMP(Form forma, CSzs3D[] vtszs3_Legs2Dlg0_LegsInicioFim0, fdToVoid_Form2Str2Open_FDBMPSGI fde, fdToSgi_BmpSgi fdi)
        {
            OpenFileDialog ofdSGI1 = CriaOpenFileDialogSGI(vtszs3_Legs2Dlg0_LegsInicioFim0[0].STRColunas);
            OpenFileDialog ofdSGI2;

            if (ofdSGI1.ShowDialog() == DialogResult.OK)
            {
                ofdSGI2 = CriaOpenFileDialogBMP(vtszs3_Legs2Dlg0_LegsInicioFim0[0].STRLinhas);

                if (ofdSGI2.ShowDialog() == DialogResult.OK)
                {
                    fde(forma, vtszs3_Legs2Dlg0_LegsInicioFim0[1].STRColunas, vtszs3_Legs2Dlg0_LegsInicioFim0[1].STRLinhas, ofdSGI1, ofdSGI2, fdi);
                }
                else
                    return; // Bota esse NADA aqui, pra saber que tava assim mesmo.
            }
            else
            { }
        }
        /// <summary>
        /// Needs three elements. [1] feeds the first dialog (STRColunas) and the text dialog
        /// (STRLinhas), [2] is handed whole to the Planilha, and [0] gives fde its STRLinhas and
        /// STRFatias.
        /// </summary>
        public static void OpenSGITXT(Form forma, CSzs3D[] vtszs3_Legs_0InicioFim_Legs2Dlg0_LegsJanPlh0, String[,] mts2_Plh, String[] strsNomesColunas,
            fdToVoid_Form2StrPlh2Open_FDVOID fde, fdToVoid_FormPlhSgiStr fdi)
        {
            OpenFileDialog ofdSGI1 = CriaOpenFileDialogSGI(vtszs3_Legs_0InicioFim_Legs2Dlg0_LegsJanPlh0[1].STRColunas);
            OpenFileDialog ofdTXT;

            if (ofdSGI1.ShowDialog() == DialogResult.OK)
            {
                // The second file dialog is the text one from CriaOpenFileDialogTexto, fixed to
                // EnumTextFormat.txt.
                ofdTXT = CriaOpenFileDialogTexto(EnumTextFormat.txt, vtszs3_Legs_0InicioFim_Legs2Dlg0_LegsJanPlh0[1].STRLinhas);
                
                Planilha frmPlh;

                if (ofdTXT.ShowDialog() == DialogResult.OK)
                {
                    frmPlh = new Planilha(forma.Icon, mts2_Plh, vtszs3_Legs_0InicioFim_Legs2Dlg0_LegsJanPlh0[2], strsNomesColunas);
                      
                    frmPlh.ShowDialog();
                    
                    if (frmPlh.bCalcular) // true: ok; false: cancel ou (x)
                    {
                        // ofdTXT takes the argument position that the other overloads use for the
                        // second file dialog.
                        fde(forma, vtszs3_Legs_0InicioFim_Legs2Dlg0_LegsJanPlh0[0].STRLinhas, vtszs3_Legs_0InicioFim_Legs2Dlg0_LegsJanPlh0[0].STRFatias,
                            frmPlh, ofdSGI1, ofdTXT, fdi);
                    }
                    else
                        return; // Bota esse NADA aqui, pra saber que tava assim mesmo.
                }
                else
                    return; // Bota esse NADA aqui, pra saber que tava assim mesmo.
            }
            else
            { }
        }
    }
}
