/*
 * Gathers inputs through file dialogs and modal forms, hands them to a caller-supplied delegate
 * that does the actual processing, then restores the window and saves the result or closes. Most
 * methods follow one path. They set labels with CriaLegsJan or CriaLegsJan_strFormatadaFim, open
 * the inputs, and show a modal FormaCLF, Planilha or ColecaoRadioButton, going on only when its
 * bCalcular is true after ShowDialog returns. The fields strPadrao, strFim and strFormatadaFim are
 * shared by all of them: strPadrao goes to the restore calls, and strFim or strFormatadaFim to the
 * final save or close. Overloads differ mainly in the delegate signature and in which dialogs they
 * chain.
 */
using System.Drawing;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Collections.Generic;

namespace QualaLor
{
    public partial class CForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Opens an SGI input, asks for a save name, and collects labelled values in a FormaCLF
        /// built by CriaFclf; fd then builds a new SGI from the form and the input. The array is
        /// read by position: element 1 goes to CriaLegsJan, element 0's STRColunas to the open
        /// call, and the whole array to CriaFclf.
        /// </summary>
        public void AbreCriaProcessaESalvaSGI(AxisLabels3D[] vtszs3_DlgLegFclfLeg0_JanExecucaoPadraoFim_FclfLabels_FclfValores, PhantomSgiFromClfAndSgi fd)
        {
            CriaLegsJan(vtszs3_DlgLegFclfLeg0_JanExecucaoPadraoFim_FclfLabels_FclfValores[1]);

            // A null result ends the method with no form shown and no restore call.
            CFantomaSGI fgsiParametrosEntrada = AbreECriaSGI(vtszs3_DlgLegFclfLeg0_JanExecucaoPadraoFim_FclfLabels_FclfValores[0].STRColunas);

            if (fgsiParametrosEntrada != null)
            {
                // The save name is fixed before the user sees the parameter form; a null or empty
                // name skips everything after this point.
                string strNomeCompletoArquivoSGI_Save = CFantomaSGI.ObtemNomeCompletoArquivoSGI_Save();

                if (CStringMistas.EStringNaoNulaENaoVazia(strNomeCompletoArquivoSGI_Save))
                {
                    FormaCLF fclfLabels_Valores = CriaFclf(12, vtszs3_DlgLegFclfLeg0_JanExecucaoPadraoFim_FclfLabels_FclfValores);

                    fclfLabels_Valores.ShowDialog();

                    // bCalcular is read only after the modal dialog has closed; false returns
                    // without calling fd or restoring anything.
                    if (fclfLabels_Valores.bCalcular)
                    {
                        CFantomaSGI fsgi = fd.Invoke(fclfLabels_Valores, fgsiParametrosEntrada);

                        // When fd yields null, the method returns without the restore call, so the
                        // window keeps whatever state it had during processing.
                        if (fsgi != null)
                        {
                            // Release and restore run only after fd has finished with the input
                            // SGI; the new SGI is saved afterwards, with strFim as the last
                            // argument.
                            LiberaRestabelecePadrao(strPadrao, fgsiParametrosEntrada);
                            
                            fsgi.SalvaSGI(this, strNomeCompletoArquivoSGI_Save, strFim);
                        }
                        else
                        {
                            return;
                        }

                    }
                    else
                    {
                        return;
                    }

                }

            }
        }

        /// <summary>
        /// Same flow as the first overload, but the values come from a Planilha seeded with the
        /// double matrix and column names. Element 0's STRLinhas also feeds the save-name call, and
        /// element 2 goes to the spreadsheet.
        /// </summary>
        public void AbreCriaProcessaESalvaSGI(AxisLabels3D[] vtszs3_Dlg1Abrir1Salvar0_JanExecucaoPadraoFim_PlhLegJanTab0, double[,] mtr2d_Plh, string[] strsNomesColunas, PhantomSgiFromSpreadsheetAndSgi fd)
        {
            CriaLegsJan(vtszs3_Dlg1Abrir1Salvar0_JanExecucaoPadraoFim_PlhLegJanTab0[1]);

            CFantomaSGI fgsiParametrosEntrada = AbreECriaSGI(vtszs3_Dlg1Abrir1Salvar0_JanExecucaoPadraoFim_PlhLegJanTab0[0].STRColunas);

            if (fgsiParametrosEntrada != null)
            {
                string strNomeCompletoArquivoSGI_Save = CFantomaSGI.ObtemNomeCompletoArquivoSGI_Save(vtszs3_Dlg1Abrir1Salvar0_JanExecucaoPadraoFim_PlhLegJanTab0[0].STRLinhas);

                if (CStringMistas.EStringNaoNulaENaoVazia(strNomeCompletoArquivoSGI_Save))
                {
                    Planilha planilha = new Planilha(this.Icon, mtr2d_Plh, vtszs3_Dlg1Abrir1Salvar0_JanExecucaoPadraoFim_PlhLegJanTab0[2], strsNomesColunas);
                    planilha.ShowDialog();

                    if (planilha.bCalcular)
                    {
                        CFantomaSGI fsgi = fd.Invoke(planilha, fgsiParametrosEntrada);

                        // RestabeleceSalvaSGI is called on the result and receives strPadrao, the
                        // save name and strFim together, instead of separate restore and save
                        // calls.
                        fsgi.RestabeleceSalvaSGI(this, strPadrao, strNomeCompletoArquivoSGI_Save, strFim);
                    }
                    else
                    {
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// ArrayList variant of the matrix overload; the int array is handed to Planilha as given,
        /// and the restore call again precedes SalvaSGI.
        /// </summary>
        public void AbreCriaProcessaESalvaSGI(AxisLabels3D[] vtszs3_Dlg1Abrir1Salvar0_JanExecucaoPadraoFim_PlhLegJanTab0, System.Collections.ArrayList listaEntrada, string[] strsNomesColunas, PhantomSgiFromSpreadsheetAndSgi fd)
        {
            CriaLegsJan(vtszs3_Dlg1Abrir1Salvar0_JanExecucaoPadraoFim_PlhLegJanTab0[1]);

            CFantomaSGI fgsiParametrosEntrada = AbreECriaSGI(vtszs3_Dlg1Abrir1Salvar0_JanExecucaoPadraoFim_PlhLegJanTab0[0].STRColunas);

            if (fgsiParametrosEntrada != null)
            {
                string strNomeCompletoArquivoSGI_Save = CFantomaSGI.ObtemNomeCompletoArquivoSGI_Save(vtszs3_Dlg1Abrir1Salvar0_JanExecucaoPadraoFim_PlhLegJanTab0[0].STRLinhas);

                if (CStringMistas.EStringNaoNulaENaoVazia(strNomeCompletoArquivoSGI_Save))
                {
                    Planilha planilha = new Planilha(this.Icon, listaEntrada, vtszs3_Dlg1Abrir1Salvar0_JanExecucaoPadraoFim_PlhLegJanTab0[2], strsNomesColunas, new int[] { 75, 25 } );
                    planilha.ShowDialog();

                    if (planilha.bCalcular)
                    {
                        CFantomaSGI fsgi = fd.Invoke(planilha, fgsiParametrosEntrada);

                        LiberaRestabelecePadrao(strPadrao, fgsiParametrosEntrada);

                        fsgi.SalvaSGI(this, strNomeCompletoArquivoSGI_Save, strFim);
                    }
                    else
                    {
                        return;
                    }
                }

            }
        }

        /// <summary>
        /// Here fd writes its own output. It receives the spreadsheet, the input SGI and a save
        /// name, and its bool result decides whether the window is closed with strFim.
        /// </summary>
        public void AbreCriaProcessaESalvaSGI(AxisLabels3D[] vtszs3_Dlg1Abrir1Salvar0_JanExecucaoPadraoFim_PlhLegJanTab0, System.Collections.ArrayList listaEntrada, string[] strsNomesColunas, fdToBool_PlhSgiStr fd)
        {
            CriaLegsJan(vtszs3_Dlg1Abrir1Salvar0_JanExecucaoPadraoFim_PlhLegJanTab0[1]);

            CFantomaSGI fgsiParametrosEntrada = AbreECriaSGI(vtszs3_Dlg1Abrir1Salvar0_JanExecucaoPadraoFim_PlhLegJanTab0[0].STRColunas);

            if (fgsiParametrosEntrada != null)
            {
                Planilha planilha = new Planilha(this.Icon, listaEntrada, vtszs3_Dlg1Abrir1Salvar0_JanExecucaoPadraoFim_PlhLegJanTab0[2], strsNomesColunas, new int[] { 75, 25 } );
                planilha.ShowDialog();

                if(planilha.bCalcular)
                {
                    // The save name is requested only after the spreadsheet was confirmed, and
                    // goes straight into fd as its third argument.
                    bool boolEncerraEnvelope = fd.Invoke(planilha, fgsiParametrosEntrada, CFantomaSGI.ObtemNomeCompletoArquivoSGI_Save(vtszs3_Dlg1Abrir1Salvar0_JanExecucaoPadraoFim_PlhLegJanTab0[0].STRLinhas));

                    // Restore runs whether or not fd returned true, so defaults come back even
                    // when the window stays open.
                    RestabeleceLegendaCursorPadroes(strPadrao);

                    if (boolEncerraEnvelope)
                    {
                        FechaAplicativoWF(strFim);
                    }
                }
                else
                {
                    return;
                }
            }
        }

        /// <summary>
        /// Adds a second modal step: after the spreadsheet, a ColecaoRadioButton of the kind
        /// enumtipocolecao lets the user pick one option. Its caption, strLegendaRadioButton, is
        /// passed to fd together with a text-file save name.
        /// </summary>
        public void AbreCriaSGIProcessaESalvaTXT(AxisLabels3D[] vtszs3_Dlg1Abrir1Salvar0_JanExecucaoPadraoFim_PlhLegJanTab0, EnumTipoColecaoRadioButton enumtipocolecao, System.Collections.ArrayList listaEntrada, string[] strsNomesColunas, fdToBool_PlhSgi2Str fd)
        {
            CriaLegsJan(vtszs3_Dlg1Abrir1Salvar0_JanExecucaoPadraoFim_PlhLegJanTab0[1]);

            CFantomaSGI fgsiParametrosEntrada = AbreECriaSGI(vtszs3_Dlg1Abrir1Salvar0_JanExecucaoPadraoFim_PlhLegJanTab0[0].STRColunas);

            if (fgsiParametrosEntrada != null)
            {
                Planilha planilha = new Planilha(this.Icon, listaEntrada, vtszs3_Dlg1Abrir1Salvar0_JanExecucaoPadraoFim_PlhLegJanTab0[2], strsNomesColunas, new int[] { 75, 25 } );
                planilha.ShowDialog();

                if (planilha.bCalcular)
                {
                    ColecaoRadioButton colecaoRadioButton = new ColecaoRadioButton(this.Icon, "Escolha um sentido de partida (sistema de orientação dos MCEs do TALDAVIO)", enumtipocolecao);
                    colecaoRadioButton.ShowDialog();

                    // Both dialogs must be confirmed; cancelling either one returns without
                    // calling fd or restoring.
                    if (colecaoRadioButton.bCalcular)
                    {
                        // The output name comes from CStringWF with EnumTextFormat.txt and element
                        // 0's STRLinhas.
                        bool boolEncerraEnvelope = fd.Invoke(planilha, fgsiParametrosEntrada, colecaoRadioButton.strLegendaRadioButton, CStringWF.ObtemNomeCompletoArquivoTexto_Save( EnumTextFormat.txt , vtszs3_Dlg1Abrir1Salvar0_JanExecucaoPadraoFim_PlhLegJanTab0[0].STRLinhas));

                        RestabeleceLegendaCursorPadroes(strPadrao);

                        if(boolEncerraEnvelope)
                        {
                            FechaAplicativoWF(strFim);
                        }
                    }
                    else
                    {
                        return;
                    }

                }
                else
                {
                    return;
                }

            }
        }

        /// <summary>
        /// Runs fd only for its side effects with a txt save name. After fd returns, the input SGI
        /// is released, defaults are restored, and the window is closed with strFim, with no
        /// condition on the outcome.
        /// </summary>
        public void AbreCriaSGIsProcessaESalvaTXT(AxisLabels3D[] vtszs3_Dlg1Abrir1Salvar0_JanExecucaoPadraoFim_PlhLegJanTab0, System.Collections.ArrayList listaEntrada, string[] strsNomesColunas, fdToVoid_PlhSgiStr fd)
        {
            CriaLegsJan(vtszs3_Dlg1Abrir1Salvar0_JanExecucaoPadraoFim_PlhLegJanTab0[1]);

            CFantomaSGI fgsiParametrosEntrada = AbreECriaSGI(vtszs3_Dlg1Abrir1Salvar0_JanExecucaoPadraoFim_PlhLegJanTab0[0].STRColunas);

            Planilha planilha = new Planilha(this.Icon, listaEntrada, vtszs3_Dlg1Abrir1Salvar0_JanExecucaoPadraoFim_PlhLegJanTab0[2], strsNomesColunas, new int[] { 80, 20 } );

            planilha.ShowDialog();

            if (planilha.bCalcular)
            {
                fd.Invoke(planilha, fgsiParametrosEntrada, CStringWF.ObtemNomeCompletoArquivoTexto_Save( EnumTextFormat.txt , vtszs3_Dlg1Abrir1Salvar0_JanExecucaoPadraoFim_PlhLegJanTab0[0].STRLinhas));

                LiberaRestabelecePadrao(strPadrao, fgsiParametrosEntrada);

                FechaAplicativoWF(strFim);
            }
            else
            {
                return;
            }
        }
        

        /// <summary>
        /// Same two-dialog sequence as AbreCriaSGIProcessaESalvaTXT, but fd returns a count that is
        /// formatted into strFim before closing.
        /// </summary>
        public void AbreCriaSGIsProcessaESalvaTXT(AxisLabels3D[] vtszs3_Dlg1Abrir1Salvar0_JanExecucaoPadraoFim_PlhLegJanTab0, EnumTipoColecaoRadioButton enumtipocolecao, System.Collections.ArrayList listaEntrada, string[] strsNomesColunas, fdToInt_PlhSgi2Str fd)
        {
            CriaLegsJan(vtszs3_Dlg1Abrir1Salvar0_JanExecucaoPadraoFim_PlhLegJanTab0[1]);

            CFantomaSGI fgsiParametrosEntrada = AbreECriaSGI(vtszs3_Dlg1Abrir1Salvar0_JanExecucaoPadraoFim_PlhLegJanTab0[0].STRColunas);

            Planilha planilha = new Planilha(this.Icon, listaEntrada, vtszs3_Dlg1Abrir1Salvar0_JanExecucaoPadraoFim_PlhLegJanTab0[2], strsNomesColunas, new int[] { 80, 20 } );

            planilha.ShowDialog();
            
            if (planilha.bCalcular)
            {
                ColecaoRadioButton colecaoRadioButton = new ColecaoRadioButton(this.Icon, "Escolha um sentido de partida (sistema de orientação dos MCEs do TALDAVIO)", enumtipocolecao);
                colecaoRadioButton.ShowDialog();

                if (colecaoRadioButton.bCalcular)
                {
                    int nFlushesInvocados = fd.Invoke(planilha, fgsiParametrosEntrada, colecaoRadioButton.strLegendaRadioButton, CStringWF.ObtemNomeCompletoArquivoTexto_Save( EnumTextFormat.txt , vtszs3_Dlg1Abrir1Salvar0_JanExecucaoPadraoFim_PlhLegJanTab0[0].STRLinhas));

                    // strFim acts as a composite format string: with a format such as "Done: {0}"
                    // and a return of 3, the closing text becomes "Done: 3".
                    RestabelecePadraoFechaAplicativoWF(strPadrao, string.Format(strFim, nFlushesInvocados));
                }
                else
                {
                    return;
                }
                
            }
            else
            {
                return;
            }

        }

        /// <summary>
        /// Builds the FormaCLF directly from element 2 instead of through CriaFclf, and forwards
        /// boolvalor to fd unchanged as its first argument.
        /// </summary>
        public void AbreCriaProcessaESalvaSGI(bool boolvalor, AxisLabels3D[] vtszs3_DlgLeg00_JanExecucaoPadraoFim_FclfLegLabelValor, PhantomSgiFromBoolClfAndSgi fd)
        {
            CriaLegsJan(vtszs3_DlgLeg00_JanExecucaoPadraoFim_FclfLegLabelValor[1]);

            CFantomaSGI fgsiParametrosEntrada = AbreECriaSGI(vtszs3_DlgLeg00_JanExecucaoPadraoFim_FclfLegLabelValor[0].STRColunas);

            if (fgsiParametrosEntrada != null)
            {
                string strNomeCompletoArquivoSGI_Save = CFantomaSGI.ObtemNomeCompletoArquivoSGI_Save();

                if (CStringMistas.EStringNaoNulaENaoVazia(strNomeCompletoArquivoSGI_Save))
                {
                    if (fgsiParametrosEntrada != null)
                    {
                        FormaCLF f = new FormaCLF(this.Icon, vtszs3_DlgLeg00_JanExecucaoPadraoFim_FclfLegLabelValor[2]);
                        f.ShowDialog();

                        if (f.bCalcular)
                        {
                            if (CStringMistas.EStringNaoNulaENaoVazia(strNomeCompletoArquivoSGI_Save))
                            {
                                // The result is saved after the input SGI has been passed to
                                // LiberaRestabelecePadrao, in the same order as the first
                                // overload.
                                CFantomaSGI fsgi = fd.Invoke(boolvalor, f, fgsiParametrosEntrada);

                                LiberaRestabelecePadrao(strPadrao, fgsiParametrosEntrada);

                                fsgi.SalvaSGI(this, strNomeCompletoArquivoSGI_Save, strFim);
                            }
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Identical to the previous overload except that the Point3D is forwarded to the FormaCLF
        /// constructor before element 2.
        /// </summary>
        public void AbreCriaProcessaESalvaSGI(bool boolvalor, System.Windows.Media.Media3D.Point3D ptr3dLargurasJanelaTextBoxLabel, AxisLabels3D[] vtszs3_DlgLeg00_JanExecucaoPadraoFim_FclfLegLabelValor, PhantomSgiFromBoolClfAndSgi fd)
        {
            CriaLegsJan(vtszs3_DlgLeg00_JanExecucaoPadraoFim_FclfLegLabelValor[1]);

            CFantomaSGI fgsiParametrosEntrada = AbreECriaSGI(vtszs3_DlgLeg00_JanExecucaoPadraoFim_FclfLegLabelValor[0].STRColunas);

            if (fgsiParametrosEntrada != null)
            {
                string strNomeCompletoArquivoSGI_Save = CFantomaSGI.ObtemNomeCompletoArquivoSGI_Save();

                if (CStringMistas.EStringNaoNulaENaoVazia(strNomeCompletoArquivoSGI_Save))
                {
                    FormaCLF f = new FormaCLF(this.Icon, ptr3dLargurasJanelaTextBoxLabel, vtszs3_DlgLeg00_JanExecucaoPadraoFim_FclfLegLabelValor[2]);
                    f.ShowDialog();

                    if (f.bCalcular)
                    {
                        if (CStringMistas.EStringNaoNulaENaoVazia(strNomeCompletoArquivoSGI_Save))
                        {
                            CFantomaSGI fsgi = fd.Invoke(boolvalor, f, fgsiParametrosEntrada);

                            LiberaRestabelecePadrao(strPadrao, fgsiParametrosEntrada);

                            fsgi.SalvaSGI(this, strNomeCompletoArquivoSGI_Save, strFim);
                        }
                    }

                }
            }

        }

        /// <summary>
        /// Picks one image and forwards its name with the two flags to fd. No labels are set here,
        /// and there is no restore or close.
        /// </summary>
        public void AbreCriaBMPProcessaESalvaTXT(bool bRetornarContagemNula, bool bUsarTabelaCoresSistema, fdToVoid_2BoolStr fd)
        {
            string strNomeCompletoArquivoBMP = CBitmap.ObtemNomeCompletoArquivoBMP_Open();

            fd.Invoke(bRetornarContagemNula, bUsarTabelaCoresSistema, strNomeCompletoArquivoBMP);
        }

        /// <summary>
        /// Opens two RGB inputs, using STRColunas for the first and STRLinhas for the second, and
        /// combines them with fd. Both inputs are released together, and the result is saved with
        /// strFim.
        /// </summary>
        public void AbreCriaDoisRGBsProcessaESalvaRGB(AxisLabels3D[] vtszs3_Dlg2Abrir0_JanExecucaoPadraoFim, fdToRGB_2RGB fd)
        {
            CriaLegsJan(vtszs3_Dlg2Abrir0_JanExecucaoPadraoFim[1]);

            CFantomaRGB frgb1 = AbreECriaRGB(vtszs3_Dlg2Abrir0_JanExecucaoPadraoFim[0].STRColunas);

            CFantomaRGB frgb2 = AbreECriaRGB(vtszs3_Dlg2Abrir0_JanExecucaoPadraoFim[0].STRLinhas);

                CFantomaRGB scg = fd.Invoke(frgb1, frgb2);

                // Both sources go to the release call as one List<object>, after fd has consumed
                // them and before the result is written.
                LiberaRestabelecePadrao(strPadrao, new List<object>() { frgb1, frgb2 });

                scg.SalvaImagemRGB(strFim);
        }

        /// <summary>
        /// Same shape as the two-RGB overload, with the second input a CBitmap opened by
        /// AbreECriaBMP from STRLinhas.
        /// </summary>
        public void AbreCriaRGBBMPProcessaESalvaRGB(AxisLabels3D[] vtszs3_Dlg2Abrir0_JanExecucaoPadraoFim, RgbFromRgbAndBitmap fd)
        {
            CriaLegsJan(vtszs3_Dlg2Abrir0_JanExecucaoPadraoFim[1]);

            CFantomaRGB frgb = AbreECriaRGB(vtszs3_Dlg2Abrir0_JanExecucaoPadraoFim[0].STRColunas);

            CBitmap bmp = AbreECriaBMP(vtszs3_Dlg2Abrir0_JanExecucaoPadraoFim[0].STRLinhas);

                CFantomaRGB scg = fd.Invoke(frgb, bmp);

                LiberaRestabelecePadrao(strPadrao, new List<object>() { frgb, bmp });

                scg.SalvaImagemRGB(strFim);
        }

        /// <summary>
        /// Lets the user pick several files in one OpenFileDialog made for enumFormatoImagem; fd
        /// receives all FileNames and returns the RGB that is saved.
        /// </summary>
        public void AbreCriaBMPsProcessaESalvaRGB(AxisLabels3D[] vtszs3_DlgLeg00_JanExecucaoPadraoFim, EnumImageFormat enumFormatoImagem, fdToRGB_Array1DStr fd)
        {
            CriaLegsJan(vtszs3_DlgLeg00_JanExecucaoPadraoFim[1]);

            OpenFileDialog ofd = CBitmap.CriaOpenFileDialogBMP(enumFormatoImagem, vtszs3_DlgLeg00_JanExecucaoPadraoFim[0].STRColunas, true);

            if (ofd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                CFantomaRGB scg = fd.Invoke(ofd.FileNames);

                // The dialog object itself is what gets released here, once fd has read its
                // FileNames.
                LiberaRestabelecePadrao(strPadrao, ofd);

                scg.SalvaImagemRGB(strFim);
            }
        }

        /// <summary>
        /// Puts a parameter form, built by CriaFclf with the Point3D, between choosing the files
        /// and running fd. Cancelling the form returns without restore.
        /// </summary>
        public void AbreCriaBMPsProcessaESalvaRGB(EnumImageFormat enumFormatoImagem, System.Windows.Media.Media3D.Point3D ptr3dLargurasJanelaTextBoxLabel, AxisLabels3D[] vtszs3_DlgLegFclfLeg0_JanExecucaoPadraoFim_FclfLabels_FclfValores, fdToRGB_FclfArray1DStr fd)
        {
            CriaLegsJan(vtszs3_DlgLegFclfLeg0_JanExecucaoPadraoFim_FclfLabels_FclfValores[1]);
            
            OpenFileDialog ofd = CBitmap.CriaOpenFileDialogBMP(enumFormatoImagem, vtszs3_DlgLegFclfLeg0_JanExecucaoPadraoFim_FclfLabels_FclfValores[0].STRColunas, true);

            if (ofd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                FormaCLF fclfLabels_Valores = CriaFclf(12, ptr3dLargurasJanelaTextBoxLabel, vtszs3_DlgLegFclfLeg0_JanExecucaoPadraoFim_FclfLabels_FclfValores);

                fclfLabels_Valores.ShowDialog();

                if (fclfLabels_Valores.bCalcular)
                {
                    CFantomaRGB fsgi = fd.Invoke(fclfLabels_Valores, ofd.FileNames);

                    LiberaRestabelecePadrao(strPadrao, ofd);

                    fsgi.SalvaImagemRGB(strFim);
                }
                else
                {
                    return;
                }
            }
        }

        /// <summary>
        /// File names come from ObtemNomesCompletosArquivosBMP_Open, and then the parameter form is
        /// shown. fd does its own saving, and the method ends by restoring and closing with strFim.
        /// </summary>
        public void AbreCriaBMPsProcessaESalvaBMPs(EnumVisualBMP enumVisual, EnumMedidasTendencia enumMTSelecionada, AxisLabels3D[] vtszs3_DlgLegFclfLeg0_JanExecucaoPadraoFim_FclfLabels_FclfValores, fdToVoid_2EnumVisualFclfArray1DStr fd)
        {
            CriaLegsJan(vtszs3_DlgLegFclfLeg0_JanExecucaoPadraoFim_FclfLabels_FclfValores[1]);

            string[] strsNomesCompletosArquivosBMP_Open = CBitmap.ObtemNomesCompletosArquivosBMP_Open(vtszs3_DlgLegFclfLeg0_JanExecucaoPadraoFim_FclfLabels_FclfValores[0].STRColunas);

            // This CriaFclf call also passes CStringMistas.cEspacoBranco, which the other CriaFclf
            // calls in this class do not.
            FormaCLF fclfLabels_Valores = CriaFclf(12, vtszs3_DlgLegFclfLeg0_JanExecucaoPadraoFim_FclfLabels_FclfValores, CStringMistas.cEspacoBranco);
            fclfLabels_Valores.ShowDialog();

            if (fclfLabels_Valores.bCalcular)
            {
                fd.Invoke(enumVisual, enumMTSelecionada, fclfLabels_Valores, strsNomesCompletosArquivosBMP_Open);

                // No release call precedes this: the method holds only file names, not opened
                // image objects.
                RestabelecePadraoFechaAplicativoWF(strPadrao, strFim);
            }
        }

        /// <summary>
        /// Same as the overload above, but the open call is made with EnumImageFormat.jpg and no
        /// enums are forwarded to fd.
        /// </summary>
        public void AbreCriaBMPsProcessaESalvaBMPs(AxisLabels3D[] vtszs3_DlgLegFclfLeg0_JanExecucaoPadraoFim_FclfLabels_FclfValores, fdToVoid_FclfArray1DStr fd)
        {
            CriaLegsJan(vtszs3_DlgLegFclfLeg0_JanExecucaoPadraoFim_FclfLabels_FclfValores[1]);

            string[] strsNomesCompletosArquivosBMP_Open = CBitmap.ObtemNomesCompletosArquivosBMP_Open(EnumImageFormat.jpg, vtszs3_DlgLegFclfLeg0_JanExecucaoPadraoFim_FclfLabels_FclfValores[0].STRColunas);

            FormaCLF fclfLabels_Valores = CriaFclf(12, vtszs3_DlgLegFclfLeg0_JanExecucaoPadraoFim_FclfLabels_FclfValores);

            fclfLabels_Valores.ShowDialog();

            if (fclfLabels_Valores.bCalcular)
            { 
                fd.Invoke(fclfLabels_Valores, strsNomesCompletosArquivosBMP_Open);

                RestabelecePadraoFechaAplicativoWF(strPadrao, strFim);
            }
        }

        /// <summary>
        /// Multi-file counterpart of AbreCriaBMPProcessaESalvaTXT: a fixed prompt string goes to
        /// the open call, and no labels, restore or close follow.
        /// </summary>
        public void AbreCriaBMPsProcessaESalvaTXT(bool bRetornarContagemNula, bool bUsarTabelaCoresSistema, fdToVoid_2BoolArray1DStr fd) 
        {
            string[] strsNomesCompletosArquivosBMP_Open = CBitmap.ObtemNomesCompletosArquivosBMP_Open("Selecione os arquivos...");

            fd.Invoke(bRetornarContagemNula, bUsarTabelaCoresSistema, strsNomesCompletosArquivosBMP_Open);
        }

        /// <summary>
        /// Picks one image, then shows a Planilha seeded with the string matrix. fd receives the
        /// spreadsheet and the image name, after which the window is restored and closed with
        /// strFim.
        /// </summary>
        public void AbreCriaBMPProcessaESalvaBMPs(AxisLabels3D[] vtszs3_DlgLeg00_JanExecucaoPadraoFim_PlhLegJanTab0, string[,] mts2d_Plh, string[] strsNomesColunas, fdToVoid_PlhStr fd)
        {
            CriaLegsJan(vtszs3_DlgLeg00_JanExecucaoPadraoFim_PlhLegJanTab0[1]);

            string strNomeCompletoArquivoBMP = CBitmap.ObtemNomeCompletoArquivoBMP_Open(vtszs3_DlgLeg00_JanExecucaoPadraoFim_PlhLegJanTab0[0].STRColunas);

            Planilha planilha = new Planilha(this.Icon, mts2d_Plh, vtszs3_DlgLeg00_JanExecucaoPadraoFim_PlhLegJanTab0[2], strsNomesColunas);
            planilha.ShowDialog();

            if (planilha.bCalcular)
            {
                fd.Invoke(planilha, strNomeCompletoArquivoBMP);

                RestabelecePadraoFechaAplicativoWF(strPadrao, strFim);
            }
            else
            {
                return;
            }
        }

        /// <summary>
        /// Takes no delegate. It opens one image, reads values from a FormaCLF built from element
        /// 2, and saves the adjusted bitmaps that AjustaIntensidade_FclfR returns.
        /// </summary>
        public void AbreCriaBMPProcessaESalvaBMPs(AxisLabels3D[] vtszs3_DlgLeg00_JanExecucaoPadraoFim_FclfLegLabelValor)
        {
            CriaLegsJan(vtszs3_DlgLeg00_JanExecucaoPadraoFim_FclfLegLabelValor[1]);

            OpenFileDialog ofd = CBitmap.CriaOpenFileDialogBMP(vtszs3_DlgLeg00_JanExecucaoPadraoFim_FclfLegLabelValor[0].STRColunas);

            if (ofd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {

                FormaCLF f = new FormaCLF(this.Icon, vtszs3_DlgLeg00_JanExecucaoPadraoFim_FclfLegLabelValor[2]);
                f.ShowDialog();

                if (f.bCalcular)
                {
                    CBitmap bUnico = new CBitmap(ofd);

                    // GetExtension returns the extension with its dot, for example ".bmp" for
                    // "a.bmp", so this variable holds the extension of the chosen file.
                    string strNomeArquivoSemExtensao = System.IO.Path.GetExtension(ofd.FileName);

                    // The result of StrSubtracao becomes the first argument of the save call
                    // below, and the extension the second.
                    string strNomeImagemComExtensao = CStringWF.StrSubtracao(ofd.FileName, strNomeArquivoSemExtensao);

                    
                    // The single opened bitmap and the form values yield an array of bitmaps, and
                    // the save call takes the whole array.
                    CBitmap[] vBmpCor_All_FclfR = bUnico.AjustaIntensidade_FclfR( f );

                    CBitmap.SalvaImagem_IntensidadesAjustadas_RGB_HSI_CMY(strNomeImagemComExtensao, strNomeArquivoSemExtensao, vBmpCor_All_FclfR);

                    // Closes with strFim directly; this overload makes no restore call.
                    FechaAplicativoWF( strFim);
                }
                else
                {
                    return;
                }
            }
        }

        /// <summary>
        /// Takes three delegates: fde is the only one invoked here, and it receives the chosen file
        /// name along with fdi1 and fdi2.
        /// </summary>
        public void AbreCriaBMPProcessaESalvaBMPs(DimensionNames4D szs4_DlgLegJanExecucaoPadraoFim, fdToVoid_Str2FD fde, fdToArray1DCBmp_CBmp fdi1, fdToVoid_StrArray1DCBmp fdi2)
        {
            // Uses the four-name object with indices 1, 2 and 3, while its STRX supplies the
            // string for the open call.
            CriaLegsJan_strFormatadaFim(szs4_DlgLegJanExecucaoPadraoFim, 1, 2, 3);

            string strNomeCompletoArquivoBMP = CBitmap.ObtemNomeCompletoArquivoBMP_Open(szs4_DlgLegJanExecucaoPadraoFim.STRX);

            // Only a non-null, non-empty name leads to fde and to the final restore-and-close with
            // strFormatadaFim.
            if (CStringMistas.EStringNaoNulaENaoVazia(strNomeCompletoArquivoBMP))
            {
                fde.Invoke(strNomeCompletoArquivoBMP, fdi1, fdi2);

                RestabelecePadraoFechaAplicativoWF(strPadrao, strFormatadaFim);
            }
        }

        /// <summary>
        /// Opens several files, gathers values in a form, and lets fd process them. The Size3D that
        /// fd returns is reported in the closing text.
        /// </summary>
        public void AbreCriaProcessaESalvaBMPs(EnumTipoReamostragem enumReamostragem,  AxisLabels3D[] vtszs3_DlgLegFclfLeg0_JanExecucaoPadraoFim_FclfLabels_FclfValores, fdToSzi3D_EnumFclfArray1DStr fd )
        {
            CriaLegsJan_strFormatadaFim(vtszs3_DlgLegFclfLeg0_JanExecucaoPadraoFim_FclfLabels_FclfValores[1]);

            OpenFileDialog ofd = CBitmap.CriaOpenFileDialogBMP(vtszs3_DlgLegFclfLeg0_JanExecucaoPadraoFim_FclfLabels_FclfValores[0].STRColunas, true);

            // The else return below pairs with this file-dialog test; a cancelled parameter form
            // simply falls through, with no restore or close.
            if (ofd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                FormaCLF fclfLabels_Valores = CriaFclf(12, vtszs3_DlgLegFclfLeg0_JanExecucaoPadraoFim_FclfLabels_FclfValores);

                fclfLabels_Valores.ShowDialog();

                if (fclfLabels_Valores.bCalcular)
                {
                    Size3D szi = fd.Invoke(enumReamostragem, fclfLabels_Valores, ofd.FileNames);

                    LiberaRestabelecePadrao(strPadrao, ofd);
                    
                    // strFormatadaFim receives Fatias, Linhas and Colunas as {0}, {1} and {2}; a
                    // Size3D of 10 slices, 480 rows and 640 columns fills them in that order.
                    FechaAplicativoWF( string.Format( strFormatadaFim , szi.Fatias , szi.Linhas , szi.Colunas ));
                }
            }
            else
            {
                return;
            }
        }

        /// <summary>
        /// Same as the previous overload, with enumVisual also forwarded to fd after
        /// enumReamostragem.
        /// </summary>
        public void AbreCriaProcessaESalvaBMPs(EnumTipoReamostragem enumReamostragem, EnumVisualBMP enumVisual, AxisLabels3D[] vtszs3_DlgLegFclfLeg0_JanExecucaoPadraoFim_FclfLabels_FclfValores, fdToSzi3D_2EnumFclfArray1DStr fd)
        {
            CriaLegsJan_strFormatadaFim(vtszs3_DlgLegFclfLeg0_JanExecucaoPadraoFim_FclfLabels_FclfValores[1]);

            OpenFileDialog ofd = CBitmap.CriaOpenFileDialogBMP(vtszs3_DlgLegFclfLeg0_JanExecucaoPadraoFim_FclfLabels_FclfValores[0].STRColunas, true);

            if (ofd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                FormaCLF fclfLabels_Valores = CriaFclf(12, vtszs3_DlgLegFclfLeg0_JanExecucaoPadraoFim_FclfLabels_FclfValores);

                fclfLabels_Valores.ShowDialog();

                if (fclfLabels_Valores.bCalcular)
                {
                    Size3D szi = fd.Invoke(enumReamostragem, enumVisual, fclfLabels_Valores, ofd.FileNames);

                    LiberaRestabelecePadrao(strPadrao, ofd);

                    FechaAplicativoWF(string.Format(strFormatadaFim, szi.Fatias, szi.Linhas, szi.Colunas));
                }
            }
            else
            {
                return;
            }
        }

        /// <summary>
        /// fd returns an int that becomes the only format argument; a return of 25 fills {0} in
        /// strFormatadaFim with "25".
        /// </summary>
        public void AbreCriaProcessaESalvaBMPs(AxisLabels3D[] vtszs3_DlgLegFclfLeg0_JanExecucaoPadraoFim_FclfLabels_FclfValores, fdToInt_FclfArray1DStr fd)
        {
            CriaLegsJan_strFormatadaFim(vtszs3_DlgLegFclfLeg0_JanExecucaoPadraoFim_FclfLabels_FclfValores[1]);

            string[] strsNomesCompletosArquivosBMP_Open = CBitmap.ObtemNomesCompletosArquivosBMP_Open(vtszs3_DlgLegFclfLeg0_JanExecucaoPadraoFim_FclfLabels_FclfValores[0].STRColunas);

            FormaCLF fclfLabels_Valores = CriaFclf(12, vtszs3_DlgLegFclfLeg0_JanExecucaoPadraoFim_FclfLabels_FclfValores);

            fclfLabels_Valores.ShowDialog();

            if (fclfLabels_Valores.bCalcular)
            {
                int szi = fd.Invoke(fclfLabels_Valores, strsNomesCompletosArquivosBMP_Open );

                RestabelecePadraoFechaAplicativoWF(strPadrao, string.Format( strFormatadaFim , szi ));
            }
        }

        /// <summary>
        /// Makes two separate multi-file selections, from STRColunas and STRLinhas, and asks for a
        /// save name through STRFatias only after the form is confirmed.
        /// </summary>
        public void AbreDoisBMPsCriaProcessaESalvaBMPs(AxisLabels3D[] vtszs3_Dlg2Abrir1Salvar_JanExecucaoPadraoFim_FclfLegLabelValor, fdToVoid_FclfStr2Array1DStr fd)
        {
            CriaLegsJan_strFormatadaFim(vtszs3_Dlg2Abrir1Salvar_JanExecucaoPadraoFim_FclfLegLabelValor[1]);

            string[] strsNomesCompletosArquivosBMP_Open = CBitmap.ObtemNomesCompletosArquivosBMP_Open(vtszs3_Dlg2Abrir1Salvar_JanExecucaoPadraoFim_FclfLegLabelValor[0].STRColunas);

            string[] strsSegundosNomesCompletosArquivosBMP_Open = CBitmap.ObtemNomesCompletosArquivosBMP_Open(vtszs3_Dlg2Abrir1Salvar_JanExecucaoPadraoFim_FclfLegLabelValor[0].STRLinhas);

            FormaCLF fclfLabels_Valores = new FormaCLF(this.Icon, vtszs3_Dlg2Abrir1Salvar_JanExecucaoPadraoFim_FclfLegLabelValor[2]);
            fclfLabels_Valores.ShowDialog();

            if (fclfLabels_Valores.bCalcular)
            {
                string strNomeCompletoArquivoBMPSave, nDigitosSeq;

                // The save call also yields nDigitosSeq through an out parameter; it is later
                // formatted into strFormatadaFim as {0}.
                strNomeCompletoArquivoBMPSave = CBitmap.ObtemNomeCompletoArquivoBMP_Save(vtszs3_Dlg2Abrir1Salvar_JanExecucaoPadraoFim_FclfLegLabelValor[0].STRFatias, out nDigitosSeq);

                fd.Invoke(fclfLabels_Valores, strNomeCompletoArquivoBMPSave, strsNomesCompletosArquivosBMP_Open, strsSegundosNomesCompletosArquivosBMP_Open);

                RestabelecePadraoFechaAplicativoWF(strPadrao, string.Format( strFormatadaFim , nDigitosSeq ));
            }
        }

        /// <summary>
        /// Opens two images, combines them with fd, and releases both inputs. The result is then
        /// shown and saved as a true-color PNG centred on this form, using strFim.
        /// </summary>
        public void AbreDoisBMPsCriaProcessaESalvaBMP(AxisLabels3D[] vtszs3_Dlg2Abrir0_JanExecucaoPadraoFim, fdToCBmp_2CBmp fd)
        {
            CriaLegsJan(vtszs3_Dlg2Abrir0_JanExecucaoPadraoFim[1]);

            CBitmap bmp1 = AbreECriaBMP(vtszs3_Dlg2Abrir0_JanExecucaoPadraoFim[0].STRColunas);

            CBitmap bmp2 = AbreECriaBMP(vtszs3_Dlg2Abrir0_JanExecucaoPadraoFim[0].STRLinhas);

            CBitmap bmpfinal = fd.Invoke( bmp1, bmp2 );

            LiberaRestabelecePadrao(strPadrao, new List<object>() { bmp1, bmp2 });

            bmpfinal.SalvaVisualizaImagemTrueColor(this.Icon, FormStartPosition.CenterParent, EnumImageFormat.png, strFim);
        }

        public void AbreDoisBMPsCriaProcessaESalvaBMP(AxisLabels3D[] vtszs3_Dlg2Abrir0_JanExecucaoPadraoFim, fdToCBmp_2CBmp fd1, fdToCBmp_CBmp fd2)
        {
            CriaLegsJan(vtszs3_Dlg2Abrir0_JanExecucaoPadraoFim[1]);

            CBitmap bmp1 = AbreECriaBMP(vtszs3_Dlg2Abrir0_JanExecucaoPadraoFim[0].STRColunas);

            CBitmap bmp2 = AbreECriaBMP(vtszs3_Dlg2Abrir0_JanExecucaoPadraoFim[0].STRLinhas);

            // fd2 runs on the output of fd1, so the final image is fd2(fd1(bmp1, bmp2)); only the
            // two opened inputs go to the release call.
            CBitmap bmpfinal = fd1.Invoke(bmp1, bmp2);

            bmpfinal = fd2.Invoke( bmpfinal );

            LiberaRestabelecePadrao(strPadrao, new List<object>() { bmp1, bmp2 });

            bmpfinal.SalvaVisualizaImagemTrueColor(this.Icon, FormStartPosition.CenterParent, EnumImageFormat.png, strFim);
        }

        /// <summary>
        /// Three-input variant: STRFatias feeds the third open call, and all three inputs are
        /// released together after fd returns.
        /// </summary>
        public void AbreTresBMPsCriaProcessaESalvaBMP(AxisLabels3D[] vtszs3_Dlg3Abrir_JanExecucaoPadraoFim, fdToCBmp_3CBmp fd)
        {
            CriaLegsJan(vtszs3_Dlg3Abrir_JanExecucaoPadraoFim[1]);

            CBitmap bmp1 = AbreECriaBMP(vtszs3_Dlg3Abrir_JanExecucaoPadraoFim[0].STRColunas);

            CBitmap bmp2 = AbreECriaBMP(vtszs3_Dlg3Abrir_JanExecucaoPadraoFim[0].STRLinhas);

            CBitmap bmp3 = AbreECriaBMP(vtszs3_Dlg3Abrir_JanExecucaoPadraoFim[0].STRFatias);

            CBitmap bmpfinal = fd.Invoke(bmp1, bmp2, bmp3);

            LiberaRestabelecePadrao(strPadrao, new List<object>() { bmp1, bmp2, bmp3 });

            bmpfinal.SalvaVisualizaImagemTrueColor(this.Icon, FormStartPosition.CenterParent, EnumImageFormat.png, strFim);
        }
    }
}
