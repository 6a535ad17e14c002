/*
 * Each public method runs one interactive pipeline on this form. It sets the window legends, asks
 * for input files through dialogs, and sometimes collects parameters in a modal FormaCLF, Planilha
 * or ColecaoRadioButton. It then runs a caller-supplied delegate or a CFantomaSGI operator on the
 * loaded SGI phantoms, bitmaps or file names, and saves the result. In the packed label arrays,
 * element 0 supplies dialog titles (STRColunas/STRLinhas/STRFatias or STRX..STRW), element 1 feeds
 * CriaLegsJan, and element 2, where used, labels the parameter form. Finishing calls pass
 * strPadrao and strFim, or strFormatadaFim filled with an elapsed time.
 */
using System;
using System.Diagnostics;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Windows.Media.Media3D;

namespace QualaLor
{
    public partial class CForm : Form
    {
        /// <summary>
        /// Loads one SGI, converts it to CFantomaBIN, rebuilds an SGI with
        /// ToCFantomaSGI(byte.MaxValue, 0), and saves that rebuilt phantom. STRColunas titles the
        /// open dialog and STRLinhas the save dialog.
        /// </summary>
        public void AbreSGIConverteESalvaSGI_0_255(AxisLabels3D[] vtszs3_DlgAbrirLegSalvarLeg0_JanExecucaoPadraoFim)
        {
            CriaLegsJan(vtszs3_DlgAbrirLegSalvarLeg0_JanExecucaoPadraoFim[1]);
            CFantomaSGI fantomaSGI0ToSGI_0_255 = AbreECriaSGI(vtszs3_DlgAbrirLegSalvarLeg0_JanExecucaoPadraoFim[0].STRColunas);
            // A null load ends the method before the save dialog is shown.
            if (fantomaSGI0ToSGI_0_255 == null) return;
            string strArqSGISave = CFantomaSGI.ObtemNomeCompletoArquivoSGI_Save(vtszs3_DlgAbrirLegSalvarLeg0_JanExecucaoPadraoFim[0].STRLinhas);
            CFantomaBIN fantomaBin0_255ToBin0 = fantomaSGI0ToSGI_0_255.ToCFantomaBin();
            CFantomaSGI fantomaSGI0_255ToSGI_0_255 = fantomaBin0_255ToBin0.ToCFantomaSGI(byte.MaxValue, 0);
            fantomaSGI0_255ToSGI_0_255.LiberaRestabelecePadraoSalvaFechaAplicativoWF(this, new List<object>() { fantomaBin0_255ToBin0, fantomaSGI0ToSGI_0_255 }, strArqSGISave, strPadrao, strFim);
        }

        /// <summary>
        /// The RAW file is chosen first, then parameters are collected in the form CriaFclf builds
        /// with 12 and the label array. Only after the user confirms is the SGI save name requested
        /// and the delegate run. The phantom returned by fd is saved as is through
        /// RestabeleceSalvaSGI.
        /// </summary>
        public void AbreRAWConverteESalvaSGI(AxisLabels3D[] vtszs3_DlgLegFclfLeg0_JanExecucaoPadraoFim_FclfLabels_FclfValores, fdToSgi_FclfStr fd)
        {
            CriaLegsJan(vtszs3_DlgLegFclfLeg0_JanExecucaoPadraoFim_FclfLabels_FclfValores[1]);
            string strNomeCompletoArquivoRAW = CFantomaBASE.ObtemNomeCompletoArquivoDATRAW_Open(vtszs3_DlgLegFclfLeg0_JanExecucaoPadraoFim_FclfLabels_FclfValores[0].STRColunas);
            FormaCLF formaCLF = CriaFclf(12, vtszs3_DlgLegFclfLeg0_JanExecucaoPadraoFim_FclfLabels_FclfValores);
            // ShowDialog blocks until the parameter form closes, and bCalcular is read only
            // afterwards. A form closed without confirmation therefore skips both the save dialog
            // and the processing.
            formaCLF.ShowDialog();
            if (formaCLF.bCalcular)
            {
                // Asking for the save path before calling fd means the delegate runs only once
                // every user choice is known.
                string strNomeCompletoArquivoSGI = CFantomaSGI.ObtemNomeCompletoArquivoSGI_Save();
                CFantomaSGI fantomaSGIGerado = fd.Invoke(formaCLF, strNomeCompletoArquivoRAW);
                fantomaSGIGerado.RestabeleceSalvaSGI(this, strPadrao, strNomeCompletoArquivoSGI, strFim);
            }
        }

        /// <summary>
        /// The work is done by fd. This method gathers several csv input names (titled by
        /// STRColunas) and one spectrum-format name (titled by STRLinhas) and hands both to the
        /// delegate. Afterwards it only restores the window with strPadrao and strFim.
        /// </summary>
        public void AbreTXTsTrocaNomesESalvaTXTs(AxisLabels3D[] vtszs3_Dlg2Abrir0_JanExecucaoPadraoFim, fdToVoid_Array1DStrStr fd)
        {
            CriaLegsJan(vtszs3_Dlg2Abrir0_JanExecucaoPadraoFim[1]);
            string[] vetstrArqsOsAbre = CStringWF.ObtemNomesCompletosArquivosTexto_Open(EnumTextFormat.csv, vtszs3_Dlg2Abrir0_JanExecucaoPadraoFim[0].STRColunas);
            string strArqSasSalva = CStringWF.ObtemNomeCompletoArquivoTexto_Open(EnumTextFormat.spectrum, vtszs3_Dlg2Abrir0_JanExecucaoPadraoFim[0].STRLinhas);
            fd(vetstrArqsOsAbre, strArqSasSalva);
            RestabelecePadraoFechaAplicativoWF(strPadrao, strFim);
        }

        /// <summary>
        /// Same flow as the RAW method, but the input is a txt file. A returned path equal to
        /// string.Empty skips everything. The save path must also pass EStringNaoNulaENaoVazia
        /// before fd is called.
        /// </summary>
        public void AbreTXTsCriaProcessaESalvaSGI(AxisLabels3D[] vtszs3_DlgLegFclfLeg0_JanExecucaoPadraoFim_FclfLabels_FclfValores, fdToSgi_FclfStr fd)
        {
            CriaLegsJan(vtszs3_DlgLegFclfLeg0_JanExecucaoPadraoFim_FclfLabels_FclfValores[1]);
            string strDATaAbre = CStringWF.ObtemNomeCompletoArquivoTexto_Open(EnumTextFormat.txt, vtszs3_DlgLegFclfLeg0_JanExecucaoPadraoFim_FclfLabels_FclfValores[0].STRColunas);
            if (strDATaAbre != string.Empty)
            {
                FormaCLF formaCLF = CriaFclf(12, vtszs3_DlgLegFclfLeg0_JanExecucaoPadraoFim_FclfLabels_FclfValores);
                formaCLF.ShowDialog();
                if (formaCLF.bCalcular)
                {
                    string strArqSGISalva = CFantomaSGI.ObtemNomeCompletoArquivoSGI_Save();
                    if (CStringMistas.EStringNaoNulaENaoVazia(strArqSGISalva))
                    {
                        // fd gets the confirmed form and the input path. Its returned phantom is
                        // saved to strArqSGISalva.
                        CFantomaSGI fantomaSGIGerado = fd(formaCLF, strDATaAbre);
                        fantomaSGIGerado.RestabeleceSalvaSGI(this, strPadrao, strArqSGISalva, strFim);
                    }
                }
                else
                    return;
            }
        }

        /// <summary>
        /// Uses the DimensionNames4D overload of CriaLegsJan with component indices 1, 2 and 3.
        /// STRX titles the DICOM open dialog. The delegate receives this form itself and the chosen
        /// path, and its result is saved as SGI.
        /// </summary>
        public void AbreDICOMsCriaProcessaESalvaSGI(DimensionNames4D szs4_DlgLegJanExecucaoPadraoFim, fdToSgi_CFormStr fd)
        {
            CriaLegsJan(szs4_DlgLegJanExecucaoPadraoFim, 1, 2, 3);
            string strDATGerado = CStringWF.ObtemNomeCompletoArquivoTexto_Open(EnumTextFormat.dicom, szs4_DlgLegJanExecucaoPadraoFim.STRX);
            string strArqSGISalva = CFantomaSGI.ObtemNomeCompletoArquivoSGI_Save();
            CFantomaSGI fantomaSGIGerado = fd(this, strDATGerado);
            fantomaSGIGerado.RestabeleceSalvaSGI(this, strPadrao, strArqSGISalva, strFim);
        }

        /// <summary>
        /// Several BMP names are passed to fd, which returns one CBitmap. A null name array or a
        /// null bitmap skips saving. Otherwise the image is saved as PNG and shown centred on
        /// screen.
        /// </summary>
        public void AbreBMPsCriaProcessaESalvaBMP(DimensionNames4D szs4_DlgLegJanExecucaoPadraoFim, fdToCBmp_Array1DStr fd)
        {
            CriaLegsJan(szs4_DlgLegJanExecucaoPadraoFim, 1, 2, 3);
            string[] vetstrArqsBMPsAbre = CBitmap.ObtemNomesCompletosArquivosBMP_Open(szs4_DlgLegJanExecucaoPadraoFim.STRX);
            if (vetstrArqsBMPsAbre != null)
            {
                CBitmap bmpGerado = fd(vetstrArqsBMPsAbre);
                // RestabeleceSalvaVisualizaImagemTrueColor receives this form, strPadrao and
                // strFim, so restoring the window and finishing happen inside that call.
                if (bmpGerado != null) bmpGerado.RestabeleceSalvaVisualizaImagemTrueColor(this, FormStartPosition.CenterScreen, EnumImageFormat.png, strPadrao, strFim);
            }
        }

        /// <summary>
        /// Unlike the other methods here, this one sets no legends. STRX titles the BMP open
        /// dialog, and STRY is passed as the last argument of the PNG save-and-show call together
        /// with the form Icon.
        /// </summary>
        public void AbreCriaConverteESalvaBMP(DimensionNames4D szs4_DlgLegJanExecucaoPadraoFim)
        {
            CBitmap bmpBitmap0ToBmp0_255 = AbreECriaBMP(szs4_DlgLegJanExecucaoPadraoFim.STRX);
            bmpBitmap0ToBmp0_255.SalvaVisualizaImagemTrueColor(Icon, FormStartPosition.CenterScreen, EnumImageFormat.png, szs4_DlgLegJanExecucaoPadraoFim.STRY);
        }

        /// <summary>
        /// The timed variant for one SGI input. The stopwatch starts only after the parameters are
        /// confirmed, so it measures fd plus the release of the input, not the time spent in
        /// dialogs.
        /// </summary>
        public void AbreCriaSGIProcessaESalvaSGIsBMPs(Point3D ptr3dJanTextBoxLabel, AxisLabels3D[] vtszs3_Dlg1Abrir1Salvar1FclfLeg_JanExecucaoPadraoFim_FclfLabels_FclfValores, fdToVoid_FclfSgiStr fd)
        {
            CriaLegsJan_strFormatadaFim(vtszs3_Dlg1Abrir1Salvar1FclfLeg_JanExecucaoPadraoFim_FclfLabels_FclfValores[1]);
            CFantomaSGI fantomaSGIEntrada = AbreECriaSGI(vtszs3_Dlg1Abrir1Salvar1FclfLeg_JanExecucaoPadraoFim_FclfLabels_FclfValores[0].STRColunas);
            if (fantomaSGIEntrada == null) return;
            // The SaveFileDialog object is kept rather than a bare name, because fd later reads
            // the chosen path from its FileName. Cancelling the dialog ends the method with
            // nothing processed.
            SaveFileDialog sfdSGISalva = CFantomaSGI.CriaSaveFileDialogSGI(vtszs3_Dlg1Abrir1Salvar1FclfLeg_JanExecucaoPadraoFim_FclfLabels_FclfValores[0].STRLinhas);
            if (sfdSGISalva.ShowDialog() == DialogResult.OK)
            {
                // This CriaFclf overload also takes ptr3dJanTextBoxLabel, which is forwarded
                // unchanged.
                FormaCLF formaCLF = CriaFclf(13, ptr3dJanTextBoxLabel, vtszs3_Dlg1Abrir1Salvar1FclfLeg_JanExecucaoPadraoFim_FclfLabels_FclfValores);
                formaCLF.ShowDialog();
                if (formaCLF.bCalcular)
                {
                    Stopwatch stopWatch = new Stopwatch();
                    stopWatch.Start();
                    fd(formaCLF, fantomaSGIEntrada, sfdSGISalva.FileName);
                    // The input phantom is released right after fd returns, and that release is
                    // still inside the timed span.
                    LiberaRestabelecePadrao(strPadrao, fantomaSGIEntrada);
                    stopWatch.Stop();
                    // Milliseconds divided by 3600000.0 give hours. For example, 5400000 ms gives
                    // 1.5, which is then formatted with CStringMistas.StrFn(3).
                    string strCronometro = (stopWatch.ElapsedMilliseconds / 3600000.0).ToString(CStringMistas.StrFn(3));
                    // The cursor is reset explicitly before the final message, since this path
                    // does not go through a combined restore-and-close helper.
                    Cursor = Cursors.Default;
                    FechaAplicativoWF(string.Format(strFormatadaFim, strCronometro));
                }
            }
        }

        /// <summary>
        /// Batch BMP variant of the timed flow. All input names must pass
        /// SAOStringsNaoNulasENaoVazias, and the PNG save name must pass EStringNaoNulaENaoVazia.
        /// fd receives the form, every input name and the single output name.
        /// </summary>
        public void AbreBMPsAjustaESalvaBMPs(Point3D ptr3dJanTextBoxLabel, AxisLabels3D[] vtszs3_Dlg1Abrir1Salvar1FclfLeg_JanExecucaoPadraoFim_FclfLabels_FclfValores, fdToVoid_FclfStrsStr fd)
        {
            CriaLegsJan_strFormatadaFim(vtszs3_Dlg1Abrir1Salvar1FclfLeg_JanExecucaoPadraoFim_FclfLabels_FclfValores[1]);
            string[] strsNomesCompletosArquivos = CBitmap.ObtemNomesCompletosArquivosBMP_Open(vtszs3_Dlg1Abrir1Salvar1FclfLeg_JanExecucaoPadraoFim_FclfLabels_FclfValores[0].STRColunas);
            if (CStringMistas.SAOStringsNaoNulasENaoVazias(strsNomesCompletosArquivos))
            {
                string strNomeCompletoArquivoSalvamento = CBitmap.ObtemNomeCompletoArquivoBMP_Save(EnumImageFormat.png, vtszs3_Dlg1Abrir1Salvar1FclfLeg_JanExecucaoPadraoFim_FclfLabels_FclfValores[0].STRLinhas);
                if (CStringMistas.EStringNaoNulaENaoVazia(strNomeCompletoArquivoSalvamento))
                {
                    FormaCLF formaCLF = CriaFclf(13, ptr3dJanTextBoxLabel, vtszs3_Dlg1Abrir1Salvar1FclfLeg_JanExecucaoPadraoFim_FclfLabels_FclfValores);
                    formaCLF.ShowDialog();
                    if (formaCLF.bCalcular)
                    {
                        Stopwatch stopWatch = new Stopwatch();
                        stopWatch.Start();
                        // No phantom is loaded here, so there is nothing to release. Only fd is
                        // timed between Start and Stop.
                        fd(formaCLF, strsNomesCompletosArquivos, strNomeCompletoArquivoSalvamento);
                        stopWatch.Stop();
                        string strCronometro = (stopWatch.ElapsedMilliseconds / 3600000.0).ToString(CStringMistas.StrFn(3));
                        Cursor = Cursors.Default;
                        FechaAplicativoWF(string.Format(strFormatadaFim, strCronometro));
                    }
                    else
                        return;
                }
                else
                    return;
            }
        }

        /// <summary>
        /// Overload that forwards boolvalor to fd. The stopwatch starts at entry, so the reported
        /// time includes the dialogs. For example, 60000 ms in dialogs plus 30000 ms of work gives
        /// 90000/3600000.0 = 0.025 hours.
        /// </summary>
        public void AbreCriaSGIProcessaESalvaSGIsBMPs(bool boolvalor, Point3D ptr3dJanTextBoxLabel, AxisLabels3D[] vtszs3_Dlg1Abrir1Salvar1FclfLeg_JanExecucaoPadraoFim_FclfLabels_FclfValores, fdToVoid_BoolFclfSgiStr fd)
        {
            Stopwatch stopWatch = new Stopwatch();
            stopWatch.Start();
            CriaLegsJan_strFormatadaFim(vtszs3_Dlg1Abrir1Salvar1FclfLeg_JanExecucaoPadraoFim_FclfLabels_FclfValores[1]);
            CFantomaSGI fantomaSGIEntrada = AbreECriaSGI(vtszs3_Dlg1Abrir1Salvar1FclfLeg_JanExecucaoPadraoFim_FclfLabels_FclfValores[0].STRColunas);
            if (fantomaSGIEntrada == null) return;
            SaveFileDialog sfdSGISalva = CFantomaSGI.CriaSaveFileDialogSGI(vtszs3_Dlg1Abrir1Salvar1FclfLeg_JanExecucaoPadraoFim_FclfLabels_FclfValores[0].STRLinhas);
            if (sfdSGISalva.ShowDialog() == DialogResult.OK)
            {
                FormaCLF formaCLF = CriaFclf(13, ptr3dJanTextBoxLabel, vtszs3_Dlg1Abrir1Salvar1FclfLeg_JanExecucaoPadraoFim_FclfLabels_FclfValores);
                formaCLF.ShowDialog();
                // Only a confirmed form leads to processing. After it, the input is released, the
                // time is formatted and the final message is shown.
                if (formaCLF.bCalcular)
                {
                    fd(boolvalor, formaCLF, fantomaSGIEntrada, sfdSGISalva.FileName);
                    LiberaRestabelecePadrao(strPadrao, fantomaSGIEntrada);
                    stopWatch.Stop();
                    string strCronometro = (stopWatch.ElapsedMilliseconds / 3600000.0).ToString(CStringMistas.StrFn(3));
                    Cursor = Cursors.Default;
                    FechaAplicativoWF(string.Format(strFormatadaFim, strCronometro));
                }
            }
            else
                stopWatch.Stop();
        }

        /// <summary>
        /// Loads one SGI titled by STRX and passes it with enumVisual to fd. No output name is
        /// asked for here. After fd, the phantom is released and strFim is shown.
        /// </summary>
        public void AbreCriaSGIProcessaESalvaBMPs(EnumVisualBMP enumVisual, DimensionNames4D szs4_DlgLegJanExecucaoPadraoFim, fdToVoid_EnumSgi fd)
        {
            CriaLegsJan(szs4_DlgLegJanExecucaoPadraoFim, 1, 2, 3);
            CFantomaSGI fantomaSGI0 = AbreECriaSGI(szs4_DlgLegJanExecucaoPadraoFim.STRX);
            if (fantomaSGI0 != null)
            {
                fd(enumVisual, fantomaSGI0);
                LiberaRestabelecePadrao(strPadrao, fantomaSGI0);
                FechaAplicativoWF(strFim);
            }
        }

        /// <summary>
        /// Four dialogs are nested in order: two SGIs (STRX, STRY), an input txt (STRZ) and an
        /// output txt (STRW). Each one must succeed before the next appears, so a cancel at any
        /// stage leaves no partial work.
        /// </summary>
        public void AbreCriaDoisSGIsEUmTXTProcessaESalvaTXT(DimensionNames4D[] vtszs4_Dlg3Abrir1Salvar_JanExecucaoPadraoFim0_FclfLegLabelValor0, fdToVoid_Fclf2Sgi2Str fd)
        {
            CriaLegsJan(vtszs4_Dlg3Abrir1Salvar_JanExecucaoPadraoFim0_FclfLegLabelValor0[1], 1, 2, 3);
            CFantomaSGI fantomaSGI0 = AbreECriaSGI(vtszs4_Dlg3Abrir1Salvar_JanExecucaoPadraoFim0_FclfLegLabelValor0[0].STRX);
            if (fantomaSGI0 != null)
            {
                CFantomaSGI fantomaSGI1 = AbreECriaSGI(vtszs4_Dlg3Abrir1Salvar_JanExecucaoPadraoFim0_FclfLegLabelValor0[0].STRY);
                if (fantomaSGI1 != null)
                {
                    string strNomeCompletoArquivoDXT = CStringWF.ObtemNomeCompletoArquivoTexto_Open(EnumTextFormat.txt, vtszs4_Dlg3Abrir1Salvar_JanExecucaoPadraoFim0_FclfLegLabelValor0[0].STRZ);
                    if (CStringMistas.EStringNaoNulaENaoVazia(strNomeCompletoArquivoDXT))
                    {
                        string strNomeCompletoArquivoTXT = CStringWF.ObtemNomeCompletoArquivoTexto_Save(EnumTextFormat.txt, vtszs4_Dlg3Abrir1Salvar_JanExecucaoPadraoFim0_FclfLegLabelValor0[0].STRW);
                        if (CStringMistas.EStringNaoNulaENaoVazia(strNomeCompletoArquivoTXT))
                        {
                            // The FormaCLF is built directly from element 2, using components 0, 1
                            // and 2 as labels, instead of going through CriaFclf.
                            AxisLabels3D szs3D = new AxisLabels3D(vtszs4_Dlg3Abrir1Salvar_JanExecucaoPadraoFim0_FclfLegLabelValor0[2], 0, 1, 2);
                            FormaCLF formaCLF = new FormaCLF(Icon, szs3D);
                            formaCLF.ShowDialog();
                            if (formaCLF.bCalcular)
                            {
                                // strExecucao is shown, and the wait cursor set, before the
                                // delegate starts so the window reflects the busy state. Both
                                // inputs are released together after fd returns.
                                AtualizaJanelaEFixaCursorEspera(strExecucao);
                                fd(formaCLF, fantomaSGI0, fantomaSGI1, strNomeCompletoArquivoDXT, strNomeCompletoArquivoTXT);
                                LiberaRestabelecePadrao(strPadrao, new List<object>() { fantomaSGI0, fantomaSGI1 });
                                FechaAplicativoWF(strFim);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Two SGIs are combined by fd, and STRFatias titles the save dialog. The busy state is set
        /// before fd runs. A null result skips both the release and the save.
        /// </summary>
        public void AbreCriaDoisSGIsProcessaESalvaSGI(AxisLabels3D[] vtszs3_Dlg2Abrir1Salvar_JanExecucaoPadraoFim, PhantomSgiFromTwoSgi fd)
        {
            CriaLegsJan(vtszs3_Dlg2Abrir1Salvar_JanExecucaoPadraoFim[1]);
            CFantomaSGI fantomaSGI0 = AbreECriaSGI(vtszs3_Dlg2Abrir1Salvar_JanExecucaoPadraoFim[0].STRColunas);
            if (fantomaSGI0 != null)
            {
                CFantomaSGI fantomaSGI1 = AbreECriaSGI(vtszs3_Dlg2Abrir1Salvar_JanExecucaoPadraoFim[0].STRLinhas);
                if (fantomaSGI1 != null)
                {
                    string strNomeCompletoArquivoSalvamento = CFantomaSGI.ObtemNomeCompletoArquivoSGI_Save(vtszs3_Dlg2Abrir1Salvar_JanExecucaoPadraoFim[0].STRFatias);
                    if (CStringMistas.EStringNaoNulaENaoVazia(strNomeCompletoArquivoSalvamento))
                    {
                        AtualizaJanelaEFixaCursorEspera(strExecucao);
                        CFantomaSGI fantomaSGI0_1 = fd(fantomaSGI0, fantomaSGI1);
                        if (fantomaSGI0_1 != null)
                        {
                            // The inputs are released before the combined phantom is saved, and
                            // the save call also receives strFim.
                            LiberaRestabelecePadrao(strPadrao, new List<object>() { fantomaSGI0, fantomaSGI1 });
                            fantomaSGI0_1.SalvaSGI( this, strNomeCompletoArquivoSalvamento, strFim);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Several SGI names are chosen and passed unopened to fd, which returns one phantom. The
        /// timed span covers fd and the save only.
        /// </summary>
        public void AbreSGIsProcessaESalvaSGI(AxisLabels3D[] vtszs3_Dlg1Abrir1Salvar0_JanExecucaoPadraoFim, fdToSgi_Array1DStr fd)
        {
            CriaLegsJan_strFormatadaFim(vtszs3_Dlg1Abrir1Salvar0_JanExecucaoPadraoFim[1]);
            string[] vetstrArqSGIAbrePixelAPixel = CFantomaSGI.ObtemNomesCompletosArquivosSGI_Open(vtszs3_Dlg1Abrir1Salvar0_JanExecucaoPadraoFim[0].STRColunas);
            if (vetstrArqSGIAbrePixelAPixel != null)
            {
                string strNomeCompletoArquivoSalvamento = CFantomaSGI.ObtemNomeCompletoArquivoSGI_Save(vtszs3_Dlg1Abrir1Salvar0_JanExecucaoPadraoFim[0].STRLinhas);
                if (CStringMistas.EStringNaoNulaENaoVazia(strNomeCompletoArquivoSalvamento))
                {
                    Stopwatch stopWatch = new Stopwatch();
                    stopWatch.Start();
                    AtualizaJanelaEFixaCursorEspera(strExecucao);
                    CFantomaSGI fantomaSGIOut = fd(vetstrArqSGIAbrePixelAPixel);
                    // This SalvaSGI overload takes only the path. Restoring the window and showing
                    // the timed message are done afterwards by RestabelecePadraoFechaAplicativoWF.
                    fantomaSGIOut.SalvaSGI(strNomeCompletoArquivoSalvamento);
                    stopWatch.Stop();
                    string strCronometro = (stopWatch.ElapsedMilliseconds / 3600000.0).ToString(CStringMistas.StrFn(3));
                    RestabelecePadraoFechaAplicativoWF(strPadrao, string.Format(strFormatadaFim, strCronometro));
                }
            }
        }

        /// <summary>
        /// Both SGIs are requested before either is checked, so the second open dialog appears even
        /// if the first load returned null. Parameters come from the form CriaFclf builds with 13.
        /// fd combines the form and both phantoms into the saved result.
        /// </summary>
        public void AbreCriaDoisSGIsProcessaESalvaSGI_Ids(AxisLabels3D[] vtszs3_Dlg2Abrir1Salvar_JanExecucaoPadraoFim_FclfLegLabelValor, PhantomSgiFromClfAndTwoSgi fd)
        {
            CriaLegsJan(vtszs3_Dlg2Abrir1Salvar_JanExecucaoPadraoFim_FclfLegLabelValor[1]);
            CFantomaSGI fantomaSGI0 = AbreECriaSGI(vtszs3_Dlg2Abrir1Salvar_JanExecucaoPadraoFim_FclfLegLabelValor[0].STRColunas);
            CFantomaSGI fantomaSGI1 = AbreECriaSGI(vtszs3_Dlg2Abrir1Salvar_JanExecucaoPadraoFim_FclfLegLabelValor[0].STRLinhas);
            if (fantomaSGI0 == null || fantomaSGI1 == null) return;
            string nomeArqSGIIntUint_Save_SGI = CFantomaSGI.ObtemNomeCompletoArquivoSGI_Save(vtszs3_Dlg2Abrir1Salvar_JanExecucaoPadraoFim_FclfLegLabelValor[0].STRFatias);
            if (CStringMistas.EStringNaoNulaENaoVazia(nomeArqSGIIntUint_Save_SGI))
            {
                FormaCLF formaCLF = CriaFclf(13, vtszs3_Dlg2Abrir1Salvar_JanExecucaoPadraoFim_FclfLegLabelValor);
                formaCLF.ShowDialog();
                if (formaCLF.bCalcular)
                {
                    if (CStringMistas.EStringNaoNulaENaoVazia(nomeArqSGIIntUint_Save_SGI))
                    {
                        AtualizaJanelaEFixaCursorEspera(strExecucao);
                        CFantomaSGI sgiGerado = fd(formaCLF, fantomaSGI0, fantomaSGI1);
                        LiberaRestabelecePadrao(strPadrao, new List<object>() { fantomaSGI0, fantomaSGI1 });
                        sgiGerado.SalvaSGI(this, nomeArqSGIIntUint_Save_SGI, strFim);
                    }
                }
            }
        }

        /// <summary>
        /// Only the two SGI file names are chosen here and passed to fd, which does the loading. A
        /// Planilha built from mts2d_Plh, STRFatias and strsNomesColunas collects the table input.
        /// </summary>
        public void AbreCriaDoisSGIsProcessaESalvaSGI_Orgaos(AxisLabels3D[] vtszs3_Dlg2AbrirPlhLeg_JanExecucaoPadraoFim, string[,] mts2d_Plh, string[] strsNomesColunas, fdToSgi_Plh2Str fd)
        {
            CriaLegsJan(vtszs3_Dlg2AbrirPlhLeg_JanExecucaoPadraoFim[1]);
            string strArqSGI0Apaga_Open = CFantomaSGI.ObtemNomeCompletoArquivoSGI_Open(vtszs3_Dlg2AbrirPlhLeg_JanExecucaoPadraoFim[0].STRColunas);
            string strArqSGI5Apaga_Open = CFantomaSGI.ObtemNomeCompletoArquivoSGI_Open(vtszs3_Dlg2AbrirPlhLeg_JanExecucaoPadraoFim[0].STRLinhas);
            if (CStringMistas.EStringNaoNulaENaoVazia(strArqSGI0Apaga_Open) && CStringMistas.EStringNaoNulaENaoVazia(strArqSGI5Apaga_Open))
            {
                string strNomeCompletoArquivoSalvamento = CFantomaSGI.ObtemNomeCompletoArquivoSGI_Save();
                if (CStringMistas.EStringNaoNulaENaoVazia(strNomeCompletoArquivoSalvamento))
                {
                    Planilha formaPlh = new Planilha(Icon, mts2d_Plh, vtszs3_Dlg2AbrirPlhLeg_JanExecucaoPadraoFim[0].STRFatias, strsNomesColunas);
                    formaPlh.ShowDialog();
                    if (formaPlh.bCalcular)
                    {
                        // The phantom fd returns is saved with RestabeleceSalvaSGI, which also
                        // restores the window using strPadrao and strFim.
                        CFantomaSGI fantomaSGIGerado = fd(formaPlh, strArqSGI0Apaga_Open, strArqSGI5Apaga_Open);
                        fantomaSGIGerado.RestabeleceSalvaSGI(this, strPadrao, strNomeCompletoArquivoSalvamento, strFim);
                    }
                    else
                        return;
                }
            }
        }

        /// <summary>
        /// Loads one SGI and picks a txt file, then shows a Planilha labelled by element 2 with the
        /// integer array {65, 10, 10, 15} passed as given. After confirmation it asks for the SGI
        /// save name.
        /// </summary>
        public void AbreCriaSGIAbreTXTProcessaESalvaSGIs(bool boolvalor, int flagTipos, AxisLabels3D[] vtszs3_Dlg2Abrir1Salvar_JanExecucaoPadraoFim_PlhLegJanTab0, string[,] mts2d_Plh, string[] strsNomesColunas, fdToBool_BoolIntPlhSgi2Str fd)
        {
            CriaLegsJan(vtszs3_Dlg2Abrir1Salvar_JanExecucaoPadraoFim_PlhLegJanTab0[1]);
            CFantomaSGI fantomaSGI0 = AbreECriaSGI(vtszs3_Dlg2Abrir1Salvar_JanExecucaoPadraoFim_PlhLegJanTab0[0].STRColunas);
            if (fantomaSGI0 == null) return;
            string strNomeCompletoArquivoDATAbre = CStringWF.ObtemNomeCompletoArquivoTexto_Open(EnumTextFormat.txt, vtszs3_Dlg2Abrir1Salvar_JanExecucaoPadraoFim_PlhLegJanTab0[0].STRLinhas);
            if (strNomeCompletoArquivoDATAbre != string.Empty)
            {
                Planilha formaPlh = new Planilha(Icon, mts2d_Plh, vtszs3_Dlg2Abrir1Salvar_JanExecucaoPadraoFim_PlhLegJanTab0[2], strsNomesColunas, new int[] { 65, 10, 10, 15 });
                formaPlh.ShowDialog();
                if (formaPlh.bCalcular)
                {
                    string strNomeCompletoArquivoSGISalva = CFantomaSGI.ObtemNomeCompletoArquivoSGI_Save(vtszs3_Dlg2Abrir1Salvar_JanExecucaoPadraoFim_PlhLegJanTab0[0].STRFatias);
                    if (CStringMistas.EStringNaoNulaENaoVazia(strNomeCompletoArquivoSGISalva))
                    {
                        // fd returns a bool. Only true restores the window and shows strFim; false
                        // leaves the window state as fd left it.
                        bool boolRespostaAgradavel = fd(boolvalor, flagTipos, formaPlh, fantomaSGI0, strNomeCompletoArquivoDATAbre, strNomeCompletoArquivoSGISalva);
                        if (boolRespostaAgradavel) RestabelecePadraoFechaAplicativoWF(strPadrao, strFim);
                    }
                    else
                        return;
                }
            }
        }

        /// <summary>
        /// Same flow without flagTipos. This overload checks the txt path with
        /// EStringNaoNulaENaoVazia rather than comparing it to string.Empty.
        /// </summary>
        public void AbreCriaSGIAbreTXTProcessaESalvaSGIs(bool boolvalor, AxisLabels3D[] vtszs3_Dlg2Abrir1Salvar_JanExecucaoPadraoFim_PlhLegJanTab0, string[,] mts2d_Plh, string[] strsNomesColunas, fdToBool_BoolPlhSgi2Str fd)
        {
            CriaLegsJan(vtszs3_Dlg2Abrir1Salvar_JanExecucaoPadraoFim_PlhLegJanTab0[1]);
            CFantomaSGI fantomaSGI0 = AbreECriaSGI(vtszs3_Dlg2Abrir1Salvar_JanExecucaoPadraoFim_PlhLegJanTab0[0].STRColunas);
            if (fantomaSGI0 != null)
            {
                string strNomeCompletoArquivoDATAbre = CStringWF.ObtemNomeCompletoArquivoTexto_Open(EnumTextFormat.txt, vtszs3_Dlg2Abrir1Salvar_JanExecucaoPadraoFim_PlhLegJanTab0[0].STRLinhas);
                if (CStringMistas.EStringNaoNulaENaoVazia(strNomeCompletoArquivoDATAbre))
                {
                    Planilha formaPlh = new Planilha(Icon, mts2d_Plh, vtszs3_Dlg2Abrir1Salvar_JanExecucaoPadraoFim_PlhLegJanTab0[2], strsNomesColunas, new int[] { 65, 10, 10, 15 });
                    formaPlh.ShowDialog();
                    if (formaPlh.bCalcular)
                    {
                        string strNomeCompletoArquivoSGISalva = CFantomaSGI.ObtemNomeCompletoArquivoSGI_Save(vtszs3_Dlg2Abrir1Salvar_JanExecucaoPadraoFim_PlhLegJanTab0[0].STRFatias);
                        if (CStringMistas.EStringNaoNulaENaoVazia(strNomeCompletoArquivoSGISalva))
                        {
                            if(fd(boolvalor, formaPlh, fantomaSGI0, strNomeCompletoArquivoDATAbre, strNomeCompletoArquivoSGISalva))
                                RestabelecePadraoFechaAplicativoWF(strPadrao, strFim);
                        }
                        else
                            return;
                    }
                }
            }
        }

        /// <summary>
        /// Combines two SGIs with the CFantomaSGI operation chosen by the enum. SomaInterpolacao
        /// uses +, SomaSaturacao uses AdicaoPixelAPixelSaturada, SubtracaoSaturacao uses - and
        /// MultiplicacaoInterpolacao uses *. Any other value throws, but only after both files are
        /// loaded and the save name is chosen.
        /// </summary>
        public void AbreCriaDoisSGIsProcessaESalvaSGI(EnumOperacoesMatematicas enumOpMatematica, AxisLabels3D[] vtszs3_Dlg2Abrir0_JanExecucaoPadraoFim)
        {
            CriaLegsJan(vtszs3_Dlg2Abrir0_JanExecucaoPadraoFim[1]);
            CFantomaSGI fantomaSGI0 = AbreECriaSGI(vtszs3_Dlg2Abrir0_JanExecucaoPadraoFim[0].STRColunas);
            if (fantomaSGI0 != null)
            {
                CFantomaSGI fantomaSGI1 = AbreECriaSGI(vtszs3_Dlg2Abrir0_JanExecucaoPadraoFim[0].STRLinhas);
                if (fantomaSGI1 != null)
                {
                    string nomeArqSGIIntUint_Save_SGI = CFantomaSGI.ObtemNomeCompletoArquivoSGI_Save();
                    if (CStringMistas.EStringNaoNulaENaoVazia(nomeArqSGIIntUint_Save_SGI))
                    {
                        CFantomaSGI sgiGerado;
                        if (enumOpMatematica == EnumOperacoesMatematicas.SomaInterpolacao)
                            sgiGerado = fantomaSGI0 + fantomaSGI1;
                        else if (enumOpMatematica == EnumOperacoesMatematicas.SomaSaturacao)
                            sgiGerado = CFantomaSGI.AdicaoPixelAPixelSaturada(fantomaSGI0, fantomaSGI1);
                        else if (enumOpMatematica == EnumOperacoesMatematicas.SubtracaoSaturacao)
                            sgiGerado = fantomaSGI0 - fantomaSGI1;
                        else if (enumOpMatematica == EnumOperacoesMatematicas.MultiplicacaoInterpolacao)
                            sgiGerado = fantomaSGI0 * fantomaSGI1;
                        else
                            throw new Exception("A operação solicitada ainda não está implementada!");
                        // A null result from the chosen operation skips both the release of the
                        // inputs and the save.
                        if (sgiGerado != null)
                        {
                            LiberaRestabelecePadrao(strPadrao, new List<object>() { fantomaSGI0, fantomaSGI1 });
                            sgiGerado.SalvaSGI(this, nomeArqSGIIntUint_Save_SGI, strFim);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Logical counterpart. Only AND is handled, through the &amp; operator on CFantomaSGI, and
        /// every other enum value throws. Both inputs are loaded before the null check, as in the
        /// _Ids method.
        /// </summary>
        public void AbreCriaDoisSGIsProcessaESalvaSGI(EnumOperacoesLogicas enumOpLogica, AxisLabels3D[] vtszs3_Dlg2Abrir0_JanExecucaoPadraoFim)
        {
            CriaLegsJan(vtszs3_Dlg2Abrir0_JanExecucaoPadraoFim[1]);
            CFantomaSGI fantomaSGI0 = AbreECriaSGI(vtszs3_Dlg2Abrir0_JanExecucaoPadraoFim[0].STRColunas);
            CFantomaSGI fantomaSGI1 = AbreECriaSGI(vtszs3_Dlg2Abrir0_JanExecucaoPadraoFim[0].STRLinhas);
            if (fantomaSGI0 == null || fantomaSGI1 == null) return;
            string nomeArqSGIIntUint_Save_SGI = CFantomaSGI.ObtemNomeCompletoArquivoSGI_Save();
            if (CStringMistas.EStringNaoNulaENaoVazia(nomeArqSGIIntUint_Save_SGI))
            {
                CFantomaSGI sgiGerado;
                if (enumOpLogica == EnumOperacoesLogicas.AND) sgiGerado = fantomaSGI0 & fantomaSGI1;
                else throw new Exception("A operação solicitada ainda não está implementada!");
                LiberaRestabelecePadrao(strPadrao, new List<object>() { fantomaSGI0, fantomaSGI1 });
                sgiGerado.SalvaSGI(this, nomeArqSGIIntUint_Save_SGI, strFim);
            }
        }

        /// <summary>
        /// After the save name is chosen, a ColecaoRadioButton labelled by element 2 offers the
        /// options in strsNomesOperacoesMascara3D. On confirmation, fd combines the selection and
        /// both phantoms.
        /// </summary>
        public void AbreCriaDoisSGIsProcessaESalvaSGI_VoxelAVoxel(AxisLabels3D[] vtszs3_Dlg2Abrir0_JanExecucaoPadraoFim_CrbJanGrp0, PhantomSgiFromRadiosAndTwoSgi fd)
        {
            CriaLegsJan(vtszs3_Dlg2Abrir0_JanExecucaoPadraoFim_CrbJanGrp0[1]);
            CFantomaSGI fantomaSGI0 = AbreECriaSGI(vtszs3_Dlg2Abrir0_JanExecucaoPadraoFim_CrbJanGrp0[0].STRColunas);
            CFantomaSGI fantomaSGI1 = AbreECriaSGI(vtszs3_Dlg2Abrir0_JanExecucaoPadraoFim_CrbJanGrp0[0].STRLinhas);
            if (fantomaSGI0 == null || fantomaSGI1 == null) return;
            string nomeArqSGIIntUint_Save_SGI = CFantomaSGI.ObtemNomeCompletoArquivoSGI_Save();
            if (CStringMistas.EStringNaoNulaENaoVazia(nomeArqSGIIntUint_Save_SGI))
            {
                ColecaoRadioButton formaCrb = new ColecaoRadioButton(Icon, vtszs3_Dlg2Abrir0_JanExecucaoPadraoFim_CrbJanGrp0[2], strsNomesOperacoesMascara3D);
                formaCrb.ShowDialog();
                if (formaCrb.bCalcular)
                {
                    CFantomaSGI sgiGerado = fd(formaCrb, fantomaSGI0, fantomaSGI1);
                    LiberaRestabelecePadrao(strPadrao, new List<object>() { fantomaSGI0, fantomaSGI1 });
                    sgiGerado.SalvaSGI(this, nomeArqSGIIntUint_Save_SGI, strFim);
                }
            }
        }

        /// <summary>
        /// The simplest two-input flow: no parameter form and no busy cursor. fd runs right after
        /// the save name passes EStringNaoNulaENaoVazia.
        /// </summary>
        public void AbreCriaDoisSGIsProcessaESalvaSGI_Estatistica(AxisLabels3D[] vtszs3_Dlg2Abrir0_JanExecucaoPadraoFim, PhantomSgiFromTwoSgi fd)
        {
            CriaLegsJan(vtszs3_Dlg2Abrir0_JanExecucaoPadraoFim[1]);
            CFantomaSGI fantomaSGI0 = AbreECriaSGI(vtszs3_Dlg2Abrir0_JanExecucaoPadraoFim[0].STRColunas);
            CFantomaSGI fantomaSGI1 = AbreECriaSGI(vtszs3_Dlg2Abrir0_JanExecucaoPadraoFim[0].STRLinhas);
            if (fantomaSGI0 == null || fantomaSGI1 == null) return;
            string nomeArqSGIIntUint_Save_SGI = CFantomaSGI.ObtemNomeCompletoArquivoSGI_Save();
            if (CStringMistas.EStringNaoNulaENaoVazia(nomeArqSGIIntUint_Save_SGI))
            {
                CFantomaSGI sgiGerado = fd(fantomaSGI0, fantomaSGI1);
                LiberaRestabelecePadrao(strPadrao, new List<object>() { fantomaSGI0, fantomaSGI1 });
                sgiGerado.SalvaSGI(this, nomeArqSGIIntUint_Save_SGI, strFim);
            }
        }

        /// <summary>
        /// The first SGI is chosen only by name (STRX) and the second is loaded (STRY). The txt
        /// file (STRZ) is read into a CListString with ToCListString_NaoNulas, and a null list ends
        /// the method.
        /// </summary>
        public void AbreCriaDoisSGIsUmTXTProcessaESalvaSGI(DimensionNames4D[] vtszs4_Dlg3Abrir1Salvar_JanExecucaoPadraoFim0_PlhLegJanTab00, System.Collections.ArrayList listaEntrada, string[] strsNomesColunas, fdToVoid_PlhCListStringStrRefSgi fd)
        {
            CriaLegsJan(vtszs4_Dlg3Abrir1Salvar_JanExecucaoPadraoFim0_PlhLegJanTab00[1]);
            string strNomeCompletoArquivoSGI0Abre = CFantomaSGI.ObtemNomeCompletoArquivoSGI_Open(vtszs4_Dlg3Abrir1Salvar_JanExecucaoPadraoFim0_PlhLegJanTab00[0].STRX);
            if (CStringMistas.EStringNaoNulaENaoVazia(strNomeCompletoArquivoSGI0Abre))
            {
                CFantomaSGI fantomaSGI5 = AbreECriaSGI(vtszs4_Dlg3Abrir1Salvar_JanExecucaoPadraoFim0_PlhLegJanTab00[0].STRY);
                string strNomeCompletoArquivoDATApaga_Open = CStringWF.ObtemNomeCompletoArquivoTexto_Open(EnumTextFormat.txt, vtszs4_Dlg3Abrir1Salvar_JanExecucaoPadraoFim0_PlhLegJanTab00[0].STRZ);
                if (CStringMistas.EStringNaoNulaENaoVazia(strNomeCompletoArquivoDATApaga_Open))
                {
                    CListString vetListString = CListString.ToCListString_NaoNulas(strNomeCompletoArquivoDATApaga_Open);
                    if (vetListString != null)
                    {
                        string strNomeCompletoArquivoSGISalva_Save = CFantomaSGI.ObtemNomeCompletoArquivoSGI_Save(vtszs4_Dlg3Abrir1Salvar_JanExecucaoPadraoFim0_PlhLegJanTab00[0].STRW);
                        if (CStringMistas.EStringNaoNulaENaoVazia(strNomeCompletoArquivoSGISalva_Save))
                        {
                            // This Planilha overload takes the ArrayList listaEntrada and element
                            // 2 converted by ToCSzs3D.
                            Planilha formaClf = new Planilha(Icon, listaEntrada, vtszs4_Dlg3Abrir1Salvar_JanExecucaoPadraoFim0_PlhLegJanTab00[2].ToCSzs3D(), strsNomesColunas);
                            formaClf.ShowDialog();
                            if (formaClf.bCalcular)
                            {
                                // fantomaSGI5 is passed by ref, so fd may replace it. The phantom
                                // saved afterwards is whatever the variable holds when fd returns.
                                fd(formaClf, vetListString, strNomeCompletoArquivoSGI0Abre, ref fantomaSGI5);
                                // Restores the legend and cursor without releasing any phantom,
                                // since fantomaSGI5 is saved immediately afterwards.
                                RestabeleceLegendaCursorPadroes(strPadrao);
                                fantomaSGI5.SalvaSGI(this, strNomeCompletoArquivoSGISalva_Save, strFim);
                            }
                            else
                                return;
                        }
                    }
                    else
                        return;
                }
            }
        }
    }
}
