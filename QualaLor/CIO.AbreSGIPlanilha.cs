/*
 * Gathers inputs through one file dialog, shown first in every method except the three taking
 * EnumMinhasJanelasWF. Up to two modal forms (FormaCLF, ColecaoRadioButton or Planilha) follow,
 * each checked through its bCalcular field. Only when every step is confirmed is fde (or fd)
 * called with the parent form, values read from the CSzs3D argument, the confirmed forms and the
 * dialog, with fdi passed along uncalled. A cancel at any step leaves the method without calling
 * anything. CSzs3D arrays are read by position, usually [0] for the file dialog's string and fde's
 * strings and later elements for the forms. The EnumMinhasJanelasWF methods instead open
 * CortarVolumeSGI or EstudosCamadaVoxels with Show.
 */
using System;
using System.Windows.Forms;
using System.Collections;

namespace QualaLor
{
    public partial class CIO
    {
        /// <summary>
        /// Uses the no-argument CriaOpenFileDialogSGI(). FormaCLF follows the length rule below,
        /// then a ColecaoRadioButton is built from [1].STRColunas and strsLegsRadioButton, and [0]
        /// gives fde its strings, so at least three elements are needed.
        /// </summary>
        public static void OpenSGI(Form forma, Boolean boolValor, CSzs3D[] vtszs3_LegsDlgInicioFim_LegsCrbClf0_LegsCLF_ValsCLF, String[] strsLegsRadioButton, String strLegSelecionada, fdToVoid_Form2StrBoolFclfCrbStrOpen_FDSGISGI
            fde, fdToSgi_FclfBoolCrbStrSgi fdi)
        {
            OpenFileDialog ofdSGI = CriaOpenFileDialogSGI();

            if (ofdSGI.ShowDialog() == DialogResult.OK)
            {
                FormaCLF frmCLF;

                // With three elements FormaCLF gets only [2]; otherwise it gets the array returned
                // by CSzs3D.DeletaUmElemento(array, 0).
                if (vtszs3_LegsDlgInicioFim_LegsCrbClf0_LegsCLF_ValsCLF.Length == 3)
                    frmCLF = new FormaCLF(forma.Icon, vtszs3_LegsDlgInicioFim_LegsCrbClf0_LegsCLF_ValsCLF[2]);
                else
                    frmCLF = new FormaCLF(forma.Icon, CSzs3D.DeletaUmElemento(vtszs3_LegsDlgInicioFim_LegsCrbClf0_LegsCLF_ValsCLF, 0));

                frmCLF.ShowDialog();

                // FormaCLF must be confirmed before the radio-button form is even built; boolValor
                // and strLegSelecionada are not read here and only reach fde.
                if (frmCLF.bCalcular) // true: ok; false: cancel ou (x)
                {
                    ColecaoRadioButton frmCRB = new ColecaoRadioButton(forma.Icon, vtszs3_LegsDlgInicioFim_LegsCrbClf0_LegsCLF_ValsCLF[1].STRColunas, strsLegsRadioButton);

                    frmCRB.ShowDialog();

                    if (frmCRB.bCalcular) // true: ok; false: cancel ou (x)
                    {
                        fde(forma, vtszs3_LegsDlgInicioFim_LegsCrbClf0_LegsCLF_ValsCLF[0].STRLinhas, vtszs3_LegsDlgInicioFim_LegsCrbClf0_LegsCLF_ValsCLF[0].STRFatias, boolValor, frmCLF, frmCRB, 
                            strLegSelecionada, ofdSGI, fdi);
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
        /// Element [0] feeds the dialog and fd's two strings; element [1] goes whole to the
        /// Planilha, which starts from listaEntrada.
        /// </summary>
        public static void OpenSGI(Form forma, CSzs3D[] vtszs3Legs_DlgInicioFim_JanPlhBotao, ArrayList listaEntrada,
            String[] strsNomesColunas, fdToVoid_Form2StrPlhOpen fd)
        {
            OpenFileDialog ofdSGI = CriaOpenFileDialogSGI(vtszs3Legs_DlgInicioFim_JanPlhBotao[0].STRColunas);

            // This overload has no else on the dialog check, so a cancel simply falls past the
            // block and returns.
            if (ofdSGI.ShowDialog() == DialogResult.OK)
            {
                Planilha frmPlh = new Planilha(forma.Icon, listaEntrada, vtszs3Legs_DlgInicioFim_JanPlhBotao[1], strsNomesColunas);
                  
                frmPlh.ShowDialog();

                if (frmPlh.bCalcular) // true: ok; false: cancel ou (x)
                {
                    fd(forma, vtszs3Legs_DlgInicioFim_JanPlhBotao[0].STRLinhas, vtszs3Legs_DlgInicioFim_JanPlhBotao[0].STRFatias, frmPlh, ofdSGI);
                }
                else
                    return; // Bota esse NADA aqui, pra saber que tava assim mesmo.
            }
        }

        /// <summary>
        /// Same flow as the ArrayList overload, but with a String[,] sheet and
        /// vtiLarguraColunaPorCento, which only reach the Planilha constructor; fdi is a
        /// fdToBmp_PlhSgi handed on to fde.
        /// </summary>
        public static void OpenSGI(Form forma, CSzs3D[] vtszs3Legs_DlgInicioFim_JanPlhBotao, String[,] mts2_Plh, String[] strsNomesColunas,
            int[] vtiLarguraColunaPorCento, fdToVoid_Form2StrPlhOpen_FDBMPSGI fde, fdToBmp_PlhSgi fdi)
        {
            OpenFileDialog ofdSGI = CriaOpenFileDialogSGI(vtszs3Legs_DlgInicioFim_JanPlhBotao[0].STRColunas);

            if (ofdSGI.ShowDialog() == DialogResult.OK)
            {
                Planilha frmPlh = new Planilha(forma.Icon, mts2_Plh, vtszs3Legs_DlgInicioFim_JanPlhBotao[1], strsNomesColunas, vtiLarguraColunaPorCento);
               
                frmPlh.ShowDialog();

                if (frmPlh.bCalcular) // true: ok; false: cancel ou (x)
                {
                    fde(forma, vtszs3Legs_DlgInicioFim_JanPlhBotao[0].STRLinhas, vtszs3Legs_DlgInicioFim_JanPlhBotao[0].STRFatias, frmPlh, ofdSGI, fdi);
                }
                else
                    return; // Bota esse NADA aqui, pra saber que tava assim mesmo.
            }
        }
        /// <summary>
        /// Double[,] variant with the same positions: [0] for the dialog and fde's strings, [1] for
        /// the Planilha.
        /// </summary>
        public static void OpenSGI(Form forma, CSzs3D[] vtszs3_LegsDlgInicioFim_LegsJanPlhBotao, Double[,] mtr2dListaEntrada, String[] strsNomesColunas,
            fdToVoid_Form2StrPlhOpen_FDSGISGI fde, fdToSgi_PlhSgi fdi)
        {
            OpenFileDialog ofdSGI = CriaOpenFileDialogSGI(vtszs3_LegsDlgInicioFim_LegsJanPlhBotao[0].STRColunas);

            if (ofdSGI.ShowDialog() == DialogResult.OK)
            {
                Planilha frmPlh = new Planilha(forma.Icon, mtr2dListaEntrada, vtszs3_LegsDlgInicioFim_LegsJanPlhBotao[1], strsNomesColunas);
                  
                frmPlh.ShowDialog();

                if (frmPlh.bCalcular) // true: ok; false: cancel ou (x)
                {
                    fde(forma, vtszs3_LegsDlgInicioFim_LegsJanPlhBotao[0].STRLinhas, vtszs3_LegsDlgInicioFim_LegsJanPlhBotao[0].STRFatias, frmPlh, ofdSGI, fdi);
                }
                else
                    return; // Bota esse NADA aqui, pra saber que tava assim mesmo.
            }
        }
        /// <summary>
        /// String[,] variant of the overload above; only the element type of the sheet differs.
        /// </summary>
        public static void OpenSGI(Form forma, CSzs3D[] vtszs3_LegsDlgIncioFim_LegsJanPlh0, String[,] mts2_Plh, String[] strsNomesColunas,
            fdToVoid_Form2StrPlhOpen_FDSGISGI fde, fdToSgi_PlhSgi fdi)
        {
            OpenFileDialog ofdSGI = CriaOpenFileDialogSGI(vtszs3_LegsDlgIncioFim_LegsJanPlh0[0].STRColunas);

            if (ofdSGI.ShowDialog() == DialogResult.OK)
            {
                Planilha frmPlh = new Planilha(forma.Icon, mts2_Plh, vtszs3_LegsDlgIncioFim_LegsJanPlh0[1], strsNomesColunas);
                  
                frmPlh.ShowDialog();

                if (frmPlh.bCalcular) // true: ok; false: cancel ou (x)
                {
                    fde(forma, vtszs3_LegsDlgIncioFim_LegsJanPlh0[0].STRLinhas, vtszs3_LegsDlgIncioFim_LegsJanPlh0[0].STRFatias, frmPlh, ofdSGI, fdi);
                }
                else
                    return; // Bota esse NADA aqui, pra saber que tava assim mesmo.
            }
        }
        /// <summary>
        /// Same flow as the overload above; only the delegate types
        /// fdToVoid_Form2StrPlhOpen_FDSGIFORM and fdToSgi_FormPlhSgi differ.
        /// </summary>
        public static void OpenSGI_Form(Form forma, CSzs3D[] vtszs3_LegsDlgIncioFim_LegsJanPlh0, String[,] mts2_Plh, String[] strsNomesColunas,
            fdToVoid_Form2StrPlhOpen_FDSGIFORM fde, fdToSgi_FormPlhSgi fdi)
        {
            OpenFileDialog ofdSGI = CriaOpenFileDialogSGI(vtszs3_LegsDlgIncioFim_LegsJanPlh0[0].STRColunas);

            if (ofdSGI.ShowDialog() == DialogResult.OK)
            {
                Planilha frmPlh = new Planilha(forma.Icon, mts2_Plh, vtszs3_LegsDlgIncioFim_LegsJanPlh0[1], strsNomesColunas);
                  
                frmPlh.ShowDialog();

                if (frmPlh.bCalcular) // true: ok; false: cancel ou (x)
                {
                    fde(forma, vtszs3_LegsDlgIncioFim_LegsJanPlh0[0].STRLinhas, vtszs3_LegsDlgIncioFim_LegsJanPlh0[0].STRFatias, frmPlh, ofdSGI, fdi);
                }
                else
                    return; // Bota esse NADA aqui, pra saber que tava assim mesmo.
            }
        }
        /// <summary>
        /// Takes a single CSzs3D instead of an array. The dialog is the no-argument
        /// CriaOpenFileDialogSGI(), STRColunas goes to the Planilha, and STRLinhas and STRFatias go
        /// to fde.
        /// </summary>
        public static void OpenSGI(Form forma, CSzs3D szs3_LegsPlhInicioFim, String[,] mts2_Plh, String[] strsNomesColunas, fdToVoid_Form2StrPlhOpen_FDSGI fde, fdToSgi_PlhSgi fdi)
        {
            OpenFileDialog ofdSGI = CriaOpenFileDialogSGI();

            if (ofdSGI.ShowDialog() == DialogResult.OK)
            {
                Planilha frmPlh = new Planilha(forma.Icon, mts2_Plh, szs3_LegsPlhInicioFim.STRColunas, strsNomesColunas);
                  
                frmPlh.ShowDialog();

                if (frmPlh.bCalcular) // true: ok; false: cancel ou (x)
                {
                    fde(forma, szs3_LegsPlhInicioFim.STRLinhas, szs3_LegsPlhInicioFim.STRFatias, frmPlh, ofdSGI, fdi);
                }
                else
                    return; // Bota esse NADA aqui, pra saber que tava assim mesmo.
            }
        }
        /// <summary>
        /// Same as the overload above, with a fdToInt_PlhOutByteSgi as fdi; nothing from it is
        /// returned by this method.
        /// </summary>
        public static void OpenSGI(Form forma, CSzs3D szs3_LegsPlhInicioFim, String[,] mts2_Plh, String[] strsNomesColunas, fdToVoid_Form2StrPlhOpen_FDINT fde, fdToInt_PlhOutByteSgi fdi)
        {
            OpenFileDialog ofdSGI = CriaOpenFileDialogSGI();

            if (ofdSGI.ShowDialog() == DialogResult.OK)
            {
                Planilha frmPlh = new Planilha(forma.Icon, mts2_Plh, szs3_LegsPlhInicioFim.STRColunas, strsNomesColunas);
                  
                frmPlh.ShowDialog();

                if (frmPlh.bCalcular) // true: ok; false: cancel ou (x)
                {
                    fde(forma, szs3_LegsPlhInicioFim.STRLinhas, szs3_LegsPlhInicioFim.STRFatias, frmPlh, ofdSGI, fdi);
                }
                else
                    return; // Bota esse NADA aqui, pra saber que tava assim mesmo.
            }
        }
        /// <summary>
        /// STRColunas goes to the file dialog, and the Planilha takes forma.Text and the static
        /// Planilha.vtiLargurasColunas. fde gets frmPlh.listaSaida rather than the Planilha, and
        /// STRFatias is not used.
        /// </summary>
        public static void OpenSGI(Form forma, CSzs3D szs3_LegsDlgIncioFim, String[,] mts2_Plh, String[] strsNomesColunas, fdToVoid_FormStrArrayListOpen_FDSGI fde, fdToSgi_ArrayListSgi fdi)
        {
            OpenFileDialog ofdSGI = CriaOpenFileDialogSGI(szs3_LegsDlgIncioFim.STRColunas);

            if (ofdSGI.ShowDialog() == DialogResult.OK)
            {
                Planilha frmPlh = new Planilha(forma.Icon, mts2_Plh, forma.Text, strsNomesColunas, Planilha.vtiLargurasColunas);
                  
                frmPlh.ShowDialog();

                if (frmPlh.bCalcular) // true: ok; false: cancel ou (x)
                {
                    fde(forma, szs3_LegsDlgIncioFim.STRLinhas, frmPlh.listaSaida, ofdSGI, fdi);
                }
                else
                    return; // Bota esse NADA aqui, pra saber que tava assim mesmo.
            }
        }
        /// <summary>
        /// Same as the overload above, with boolvalor passed through to fde unchanged.
        /// </summary>
        public static void OpenSGI(Form forma, Boolean boolvalor, CSzs3D szs3_LegsDlgIncioFim, String[,] mts2_Plh, String[] strsNomesColunas, fdToVoid_FormBoolStrArrayListOpen_FDSGI fde, fdToSgi_BoolArrayListSgi fdi)
        {
            OpenFileDialog ofdSGI = CriaOpenFileDialogSGI(szs3_LegsDlgIncioFim.STRColunas);

            if (ofdSGI.ShowDialog() == DialogResult.OK)
            {
                Planilha frmPlh = new Planilha(forma.Icon, mts2_Plh, forma.Text, strsNomesColunas, Planilha.vtiLargurasColunas);
                  
                frmPlh.ShowDialog();

                if (frmPlh.bCalcular) // true: ok; false: cancel ou (x)
                {
                    fde(forma, boolvalor, szs3_LegsDlgIncioFim.STRLinhas, frmPlh.listaSaida, ofdSGI, fdi);
                }
                else
                    return; // Bota esse NADA aqui, pra saber que tava assim mesmo.
            }
        }
        /// <summary>
        /// szs3_LegJanLegCValC goes whole to FormaCLF and is not used for the file dialog, which is
        /// the default one. The confirmed FormaCLF value then sets up the Planilha.
        /// </summary>
        public static void OpenSGI(Form forma, CSzs3D szs3_LegJanLegCValC, String[] strsNomesColunas, fdToVoid_FormPlhOpen_FDSGI fde, fdToSgi_PlhSgi fdi)
        {
            OpenFileDialog ofdSGI = CriaOpenFileDialogSGI();

            if (ofdSGI.ShowDialog() == DialogResult.OK)
            {
                FormaCLF frmCLF = new FormaCLF(forma.Icon, szs3_LegJanLegCValC);
                  
                frmCLF.ShowDialog();

                if (frmCLF.bCalcular) // true: ok; false: cancel ou (x)
                {
                    Planilha frmPlh = new Planilha(forma.Icon, CConverte.ToArrayList((Int32)frmCLF.ToDouble(), 2,String.Empty),
                       forma.Text, strsNomesColunas);
                      
                    frmPlh.ShowDialog();

                    // No else here, so cancelling the Planilha ends the method the same way the
                    // explicit returns do elsewhere.
                    if (frmPlh.bCalcular) // true: ok; false: cancel ou (x)
                    {
                        fde(forma, frmPlh, ofdSGI, fdi);
                    }
                }
                else
                    return; // Bota esse NADA aqui, pra saber que tava assim mesmo.
            }
        }
        /// <summary>
        /// [0].STRColunas is used for the file dialog, then the whole array goes to FormaCLF, and
        /// the Planilha takes forma.Text. No strings from the array reach fde, which gets only the
        /// form, both confirmed forms and the dialog.
        /// </summary>
        public static void OpenSGI_Fclf(Form forma, CSzs3D[] vtszs3_LegsDlgClfFim_LegsCLF_ValsCLF, String[,] mts2_Plh, String[] strsNomesColunas
		, fdToVoid_FormFclfPlhOpen_FDSGI fde, fdToSgi_FclfPlhSgi fdi)
        {
            OpenFileDialog ofdSGI = CriaOpenFileDialogSGI(vtszs3_LegsDlgClfFim_LegsCLF_ValsCLF[0].STRColunas);

            if (ofdSGI.ShowDialog() == DialogResult.OK)
            {
                FormaCLF frmCLF = new FormaCLF(forma.Icon, vtszs3_LegsDlgClfFim_LegsCLF_ValsCLF);
               
                frmCLF.ShowDialog();

                if (frmCLF.bCalcular) // true: ok; false: cancel ou (x)
                {
                    Planilha frmPlh = new Planilha(forma.Icon, mts2_Plh, forma.Text, strsNomesColunas);
                  
                    frmPlh.ShowDialog();

                    if (frmPlh.bCalcular) // true: ok; false: cancel ou (x)
                    {
                        fde(forma, frmCLF, frmPlh, ofdSGI, fdi);
                    }
                    else
                        return; // Bota esse NADA aqui, pra saber que tava assim mesmo.
                }
                else
                    return; // Bota esse NADA aqui, pra saber que tava assim mesmo.
            }
        }
        /// <summary>
        /// Needs three elements: [0] for the dialog and fde's strings, [1] whole to FormaCLF, and
        /// [2] whole to the Planilha.
        /// </summary>
        public static void OpenSGI(Form forma, CSzs3D[] vtszs3_LegsDlgIncioFim_LegJanLegCValC_LegsJanPlh0, String[,] mts2_Plh, string[] strsNomesColunas, 
            fdToVoid_Form2StrFclfPlhOpen_FDSGI fde, fdToSgi_FormFclfPlhSgi fdi)
        {
            OpenFileDialog ofdSGI = CriaOpenFileDialogSGI(vtszs3_LegsDlgIncioFim_LegJanLegCValC_LegsJanPlh0[0].STRColunas);

            if (ofdSGI.ShowDialog() == DialogResult.OK)
            {
                FormaCLF frmCLF = new FormaCLF(forma.Icon, vtszs3_LegsDlgIncioFim_LegJanLegCValC_LegsJanPlh0[1]);
                  
                frmCLF.ShowDialog();

                if (frmCLF.bCalcular) // true: ok; false: cancel ou (x)
                {
                    Planilha frmPlh = new Planilha(forma.Icon, mts2_Plh, vtszs3_LegsDlgIncioFim_LegJanLegCValC_LegsJanPlh0[2], strsNomesColunas);
                      
                    frmPlh.ShowDialog();

                    if (frmPlh.bCalcular) // true: ok; false: cancel ou (x)
                    {
                        fde(forma, vtszs3_LegsDlgIncioFim_LegJanLegCValC_LegsJanPlh0[0].STRLinhas, 
                            vtszs3_LegsDlgIncioFim_LegJanLegCValC_LegsJanPlh0[0].STRFatias, frmCLF, frmPlh, ofdSGI, fdi);
                    }
                    else
                        return; // Bota esse NADA aqui, pra saber que tava assim mesmo.
                }
                else
                    return; // Bota esse NADA aqui, pra saber que tava assim mesmo.
            }
        }
        /// <summary>
        /// Shows no file dialog. The chosen window is opened with Show, which does not block, so
        /// the method returns while the window stays open. Enum values other than the two tested do
        /// nothing.
        /// </summary>
        public static void OpenSGI(Form forma, EnumMinhasJanelasWF enumTipoWF)
        {
            if (enumTipoWF == EnumMinhasJanelasWF.CortarVolumeSGI)
            {
                CortarVolumeSGI frmCV_SGI = new CortarVolumeSGI(forma.Icon);

                frmCV_SGI.Show();
            }
            else if (enumTipoWF == EnumMinhasJanelasWF.EstudosCamadaVoxels)
            {
                EstudosCamadaVoxels frmECV = new EstudosCamadaVoxels(forma.Icon);

                frmECV.Show();
            }
            else
            { }
        }
        /// <summary>
        /// Only CortarVolumeSGI is handled; any other enum value does nothing.
        /// </summary>
        public static void OpenSGI(Form forma, Boolean boolValor, EnumMinhasJanelasWF enumTipoWF)
        {
            if (enumTipoWF == EnumMinhasJanelasWF.CortarVolumeSGI)
            {
                // true uses the two-argument constructor; false falls back to the icon-only
                // constructor rather than passing false.
                CortarVolumeSGI frmCV_SGI = boolValor ? new CortarVolumeSGI(forma.Icon, boolValor) : new CortarVolumeSGI(forma.Icon);

                frmCV_SGI.Show();
            }
            else
            { }
        }
        /// <summary>
        /// FormaCLF is shown before the enum is checked, so for any value other than
        /// CortarVolumeSGI the user confirms the form and nothing follows.
        /// </summary>
        public static void OpenSGI(Form forma, EnumMinhasJanelasWF enumTipoWF, CSzs3D[] vtszs3_LegsDlgClfFim_LegsCLF_ValsCLF)
        {
            FormaCLF frmCLF = new FormaCLF(forma.Icon, vtszs3_LegsDlgClfFim_LegsCLF_ValsCLF);

            frmCLF.ShowDialog();

            if (frmCLF.bCalcular) // true: ok; false: cancel ou (x)
            {
                if (enumTipoWF == EnumMinhasJanelasWF.CortarVolumeSGI)
                {
                    // The confirmed FormaCLF is handed to CortarVolumeSGI, and the window is
                    // opened non-modally with Show.
                    CortarVolumeSGI frmCV_SGI = new CortarVolumeSGI(forma.Icon, frmCLF);

                    frmCV_SGI.Show();
                }
                else
                { }
            }
            else
            { }
        }
        /// <summary>
        /// Shows the default file dialog, then FormaCLF from the single CSzs3D, then a
        /// ColecaoRadioButton from the static ColecaoRadioButton.strLegandaGrp and enumtipocolecao.
        /// </summary>
        public static void OpenSGI(Form forma, EnumTipoReamostragem enumvalor, EnumTipoColecaoRadioButton enumtipocolecao, CSzs3D szs3_LegJanLegClValC, fdToVoid_FormEnumSzs3Open_FDSGI fde, fdToSgi_FormEnumSzs3Sgi fdi)
        {
            OpenFileDialog ofdSGI =CriaOpenFileDialogSGI();

            if (ofdSGI.ShowDialog() == DialogResult.OK)
            {
                FormaCLF frmCLF = new FormaCLF(forma.Icon, szs3_LegJanLegClValC);
                  
                frmCLF.ShowDialog();

                if (frmCLF.bCalcular) // true: ok; false: cancel ou (x)
                {
                    ColecaoRadioButton frmCRB = new ColecaoRadioButton(forma.Icon, ColecaoRadioButton.strLegandaGrp, enumtipocolecao);
                      
                    frmCRB.ShowDialog();

                    if (frmCRB.bCalcular) // true: ok; false: cancel ou (x)
                    {
                        // fde does not get the forms but a new CSzs3D pairing frmCLF[0] with
                        // frmCRB.strLegendaRadioButton as read after the form closed, plus
                        // enumvalor as passed in. Cancelling the radio-button form has no else and
                        // just ends the method.
                        fde(forma, enumvalor, new CSzs3D(frmCLF[0], frmCRB.strLegendaRadioButton), ofdSGI, fdi);
                    }
                }
                else
                    return; // Bota esse NADA aqui, pra saber que tava assim mesmo.
            }
        }

        public static void OpenSGI(Form forma, CSzs3D[] vtszs3_LegsDlgInicioFim_Legs0Clf0_LegsCLF_ValsCLF_Legs0JanGrp, String[] strsLegsRadioButton,
            fdToVoid_Form2StrFclfCrbOpen_FDSGI fde, fdToSgi_FclfCrbSgi fdi)
        {
            OpenFileDialog ofdSGI;

            // A null or empty [0].STRColunas falls back to the no-argument factory instead of
            // passing that string on.
            if (!String.IsNullOrEmpty(vtszs3_LegsDlgInicioFim_Legs0Clf0_LegsCLF_ValsCLF_Legs0JanGrp[0].STRColunas))
                ofdSGI = (CriaOpenFileDialogSGI(vtszs3_LegsDlgInicioFim_Legs0Clf0_LegsCLF_ValsCLF_Legs0JanGrp[0].STRColunas));
            else
                ofdSGI = (CriaOpenFileDialogSGI());

            if (ofdSGI.ShowDialog() == DialogResult.OK)
            {
                Int32 iLength = vtszs3_LegsDlgInicioFim_Legs0Clf0_LegsCLF_ValsCLF_Legs0JanGrp.Length;

                FormaCLF frmCLF;

                // Length 3 gives FormaCLF only [1]. Any other length builds a new three-element
                // array from [1], [2] and [3], so such arrays need at least four elements.
                if (iLength == 3)
                    frmCLF = new FormaCLF(forma.Icon, vtszs3_LegsDlgInicioFim_Legs0Clf0_LegsCLF_ValsCLF_Legs0JanGrp[1]);
                else
                    frmCLF = new FormaCLF(forma.Icon, new CSzs3D[3] {vtszs3_LegsDlgInicioFim_Legs0Clf0_LegsCLF_ValsCLF_Legs0JanGrp[1], 
                    vtszs3_LegsDlgInicioFim_Legs0Clf0_LegsCLF_ValsCLF_Legs0JanGrp[2], vtszs3_LegsDlgInicioFim_Legs0Clf0_LegsCLF_ValsCLF_Legs0JanGrp[3]});

                frmCLF.ShowDialog();

                if (frmCLF.bCalcular) // true: ok; false: cancel ou (x)
                {
                    // The radio-button form takes the last element: [2] when there are three and
                    // [4] when there are five. With exactly four, [3] is both the third FormaCLF
                    // entry and the radio-button source.
                    ColecaoRadioButton frmCRB = new ColecaoRadioButton(forma.Icon, vtszs3_LegsDlgInicioFim_Legs0Clf0_LegsCLF_ValsCLF_Legs0JanGrp[iLength - 1],
                        strsLegsRadioButton);

                    frmCRB.ShowDialog();

                    if (frmCRB.bCalcular) // true: ok; false: cancel ou (x)
                    {
                        // Only [0]'s STRLinhas and STRFatias reach fde as strings; the other
                        // elements have gone to the two forms.
                        fde(forma, vtszs3_LegsDlgInicioFim_Legs0Clf0_LegsCLF_ValsCLF_Legs0JanGrp[0].STRLinhas, vtszs3_LegsDlgInicioFim_Legs0Clf0_LegsCLF_ValsCLF_Legs0JanGrp[0].STRFatias, frmCLF, frmCRB, ofdSGI, fdi);
                    }
                    else
                        return; // Bota esse NADA aqui, pra saber que tava assim mesmo.
                }
            }
            else
            { }
        }
    }
}
