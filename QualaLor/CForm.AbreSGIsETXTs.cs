/*
 * Runs the open-process-save workflows of the main form: each public method asks for input files
 * (bitmaps, SGI, VOI, OBJ or text) through file dialogs, collects options through modal forms, and
 * hands the work to a delegate passed by the caller. Each method follows the same order. It sets
 * captions from an AxisLabels3D array, shows the open and save dialogs, and then the option form.
 * If every step is confirmed, it runs the delegate, restores the window and either saves the
 * result or passes a closing message. By convention, element [0] of the label array holds the
 * dialog captions, element [1] the window captions and element [2] the FormaCLF labels. The form
 * fields strPadrao, strFim, strExecucao and strFormatadaFim, which these methods read, are shared
 * by all of them.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Windows.Media.Media3D;

using ArquivosDeDados;
using QualaLor;

namespace QualaLor
{
    public partial class CForm: Form
    {
        /// <summary>
        /// Opens several bitmaps and turns them into one SGI through the delegate. CriaLegsJan gets
        /// the whole DimensionNames4D plus the values 1, 2, 3, and the open dialog takes its
        /// caption from STRX. The save path is chosen before fd runs, so the user names the
        /// destination before the long processing begins. The dialog object itself is passed to
        /// LiberaRestabelecePadrao once fd has read its FileNames.
        /// </summary>
        public void AbreCriaBMPsProcessaESalvaSGI(DimensionNames4D szs4_DlgLegJanExecucaoPadraoFim, fdToSgi_Array1DStr fd)
        {
            CriaLegsJan(szs4_DlgLegJanExecucaoPadraoFim, 1, 2, 3);
            OpenFileDialog ar = CBitmap.CriaOpenFileDialogBMP(szs4_DlgLegJanExecucaoPadraoFim.STRX, true);
            if (ar.ShowDialog() == DialogResult.OK)
            {
                string strArquivoSGI_Save = CFantomaSGI.ObtemNomeCompletoArquivoSGI_Save();
                CFantomaSGI sgi = fd(ar.FileNames);
                LiberaRestabelecePadrao(strPadrao, ar);
                sgi.SalvaSGI(this, strArquivoSGI_Save, strFim);
            }
        }

        /// <summary>
        /// Same bitmaps-to-SGI path with a FormaCLF step between file selection and processing. The
        /// form is built by CriaFclf(12, ...) from the whole label array, and nothing runs unless
        /// the form sets bCalcular. The delegate receives the form and the chosen file names.
        /// </summary>
        public void AbreBMPsProcessaCriaESalvaSGI(AxisLabels3D[] vtszs3_DlgLegFclfLeg0_JanExecucaoPadraoFim_FclfLabels_FclfValores, fdToSgi_FclfArray1DStr fd)
        {
            CriaLegsJan(vtszs3_DlgLegFclfLeg0_JanExecucaoPadraoFim_FclfLabels_FclfValores[1]);
            OpenFileDialog ar = CBitmap.CriaOpenFileDialogBMP(vtszs3_DlgLegFclfLeg0_JanExecucaoPadraoFim_FclfLabels_FclfValores[0].STRColunas, true);
            if (ar.ShowDialog() == DialogResult.OK)
            {
                FormaCLF fclf = CriaFclf(12, vtszs3_DlgLegFclfLeg0_JanExecucaoPadraoFim_FclfLabels_FclfValores);
                fclf.ShowDialog();
                if (fclf.bCalcular)
                {
                    string strArquivoSGI_Save = CFantomaSGI.ObtemNomeCompletoArquivoSGI_Save();
                    CFantomaSGI sgi = fd(fclf, ar.FileNames);
                    LiberaRestabelecePadrao(strPadrao, ar);
                    sgi.SalvaSGI(this, strArquivoSGI_Save, strFim);
                }
            }
        }

        /// <summary>
        /// Like the previous overload, but the FormaCLF is built directly from element [2], and the
        /// resampling choice is forwarded to the delegate unchanged. It calls the _strFormatadaFim
        /// variant of CriaLegsJan because the closing message is later built from strFormatadaFim.
        /// </summary>
        public void AbreBMPsProcessaCriaESalvaSGI(EnumTipoReamostragem enumReamostragem, AxisLabels3D[] vtszs3_DlgLeg00_JanExecucaoPadraoFim_FclfLegLabelValor, fdToSgi_EnumFclfArray1DStr fd)
        {
            CriaLegsJan_strFormatadaFim(vtszs3_DlgLeg00_JanExecucaoPadraoFim_FclfLegLabelValor[1]);
            OpenFileDialog ar = CBitmap.CriaOpenFileDialogBMP(vtszs3_DlgLeg00_JanExecucaoPadraoFim_FclfLegLabelValor[0].STRColunas, true);
            if (ar.ShowDialog() == DialogResult.OK)
            {
                FormaCLF fclf = new FormaCLF(this.Icon, vtszs3_DlgLeg00_JanExecucaoPadraoFim_FclfLegLabelValor[2]);
                fclf.ShowDialog();
                if (fclf.bCalcular)
                {
                    string strArquivoSGI_Save = CFantomaSGI.ObtemNomeCompletoArquivoSGI_Save();
                    CFantomaSGI sgi = fd(enumReamostragem, fclf, ar.FileNames);
                    LiberaRestabelecePadrao(strPadrao, ar);
                    // The closing message reports the result's own size, filled into
                    // strFormatadaFim as Linhas, Colunas, Fatias; a 256×256×100 result fills 256,
                    // 256, 100 into the three placeholders.
                    sgi.SalvaSGI(this, strArquivoSGI_Save, string.Format(strFormatadaFim, sgi.Linhas, sgi.Colunas, sgi.Fatias));
                }
            }
        }

        /// <summary>
        /// Processes a selection of png files and saves the output without returning an object. The
        /// delegate writes its own files, so afterwards the method only restores the window and
        /// reports. The directory returned through the out parameter is what the closing message
        /// shows.
        /// </summary>
        public void AbreCriaBMPsProcessaESalvaBMPs_TrocaNomes(AxisLabels3D[] vtszs3_DlgLeg00_JanExecucaoPadraoFim_FclfLegLabelValor, fdToVoid_FclfArray1DStr fd)
        {
            CriaLegsJan_strFormatadaFim(vtszs3_DlgLeg00_JanExecucaoPadraoFim_FclfLegLabelValor[1]);
            string[] nomesArquivos;
            string strDiretorio;

            nomesArquivos = CBitmap.ObtemNomesCompletosArquivosBMP_Open(EnumImageFormat.png, vtszs3_DlgLeg00_JanExecucaoPadraoFim_FclfLegLabelValor[0].STRColunas, out strDiretorio);

            FormaCLF fclf = new FormaCLF(this.Icon, vtszs3_DlgLeg00_JanExecucaoPadraoFim_FclfLegLabelValor[2]);
            fclf.ShowDialog();
            if (fclf.bCalcular)
            {
                fd(fclf, nomesArquivos);
                RestabelecePadraoFechaAplicativoWF(strPadrao, string.Format(strFormatadaFim, strDiretorio));
            }
        }

        /// <summary>
        /// Processes a single bitmap and saves one bitmap result. Because the open-dialog caption
        /// comes in separately as strDlgLeg, the label array is shifted: [0] holds the window
        /// captions and [1] the FormaCLF labels. The opened bitmap goes to LiberaRestabelecePadrao
        /// only after fd has produced the new one, because fd reads it.
        /// </summary>
        public void AbreECriaProcessaESalvaBMP(string strDlgLeg, AxisLabels3D[] vtszs3_JanExecucaoPadraoFim_FclfLegLabelValor, FclfBitmapToBitmap fd)
        {
            CriaLegsJan(vtszs3_JanExecucaoPadraoFim_FclfLegLabelValor[0]);
            CBitmap cbmpAberta = AbreECriaBMP(strDlgLeg);
            FormaCLF fclf = new FormaCLF(this.Icon, vtszs3_JanExecucaoPadraoFim_FclfLegLabelValor[1]);
            fclf.ShowDialog();
            if (fclf.bCalcular)
            {
                // The delegate's output is saved and shown as a png through
                // SalvaVisualizaImagemTrueColor, with strFim as the closing text.
                CBitmap cbmpCriada = fd(fclf, cbmpAberta);
                LiberaRestabelecePadrao(strPadrao, cbmpAberta);
                cbmpCriada.SalvaVisualizaImagemTrueColor(this.Icon, FormStartPosition.CenterParent, EnumImageFormat.png, strFim);
            }
        }

        /// <summary>
        /// Splits one bitmap into three images saved beside it. The folder from the open dialog's
        /// out parameter is used both for the output paths and for the closing message.
        /// </summary>
        public void AbreECriaBMPProcessaESalvaBMPs(AxisLabels3D[] vtszs3_DlgAbrir00_JanExecucaoPadraoFim, fdToArray1DCBmp_CBmp fd)
        {
            CriaLegsJan_strFormatadaFim(vtszs3_DlgAbrir00_JanExecucaoPadraoFim[1]);
            string strArquivo, strPasta;
            strArquivo = CBitmap.ObtemNomeCompletoArquivoBMP_Open(vtszs3_DlgAbrir00_JanExecucaoPadraoFim[0].STRColunas, out strPasta);
            CBitmap cbmpAbrir = new CBitmap(strArquivo);
            CBitmap[] cbmpsSalvar = fd(cbmpAbrir);
            // Only indexes 0, 1 and 2 of the delegate's result are written, so the result must
            // hold at least three bitmaps. Any further entries are ignored. The fixed names
            // ImagemH, ImagemS and ImagemI overwrite earlier outputs in the same folder.
            cbmpsSalvar[0].Save(string.Format("{0}\\ImagemH.jpg", strPasta));
            cbmpsSalvar[1].Save(string.Format("{0}\\ImagemS.jpg", strPasta));
            cbmpsSalvar[2].Save(string.Format("{0}\\ImagemI.jpg", strPasta));
            RestabelecePadraoFechaAplicativoWF(strPadrao, string.Format(strFormatadaFim, strPasta));
        }

        /// <summary>
        /// Two modal forms are chained after the bitmaps are chosen: the FormaCLF first, then a
        /// ColecaoRadioButton whose caption is [0].STRFatias and whose options are
        /// strsLegsRadioButton. The delegate runs only if both forms set bCalcular, and it receives
        /// both forms so it can read their values.
        /// </summary>
        public void AbreCriaProcessaESalvaBMPs(AxisLabels3D[] vtszs3_DlgLegFclfLegCrbLeg_JanExecucaoPadraoFim_FclfLabels_FclfValores, string[] strsLegsRadioButton, fdToVoid_FclfCrbArray1DStr fd)
        {
            CriaLegsJan(vtszs3_DlgLegFclfLegCrbLeg_JanExecucaoPadraoFim_FclfLabels_FclfValores[1]);
            string[] strsNomesArquivosSelecionados = CBitmap.ObtemNomesCompletosArquivosBMP_Open(vtszs3_DlgLegFclfLegCrbLeg_JanExecucaoPadraoFim_FclfLabels_FclfValores[0].STRColunas);
            FormaCLF fclf = CriaFclf(12, vtszs3_DlgLegFclfLegCrbLeg_JanExecucaoPadraoFim_FclfLabels_FclfValores);
            fclf.ShowDialog();
            if (fclf.bCalcular)
            {
                ColecaoRadioButton crb = new ColecaoRadioButton(this.Icon, vtszs3_DlgLegFclfLegCrbLeg_JanExecucaoPadraoFim_FclfLabels_FclfValores[0].STRFatias, strsLegsRadioButton);
                crb.ShowDialog();
                if (crb.bCalcular)
                {
                    fd(fclf, crb, strsNomesArquivosSelecionados);
                    RestabelecePadraoFechaAplicativoWF(strPadrao, strFim);
                }
            }
        }

        /// <summary>
        /// Hands one chosen SGI path to the delegate, which does all the reading and writing. The
        /// closing steps run only if the path is non-null and non-empty.
        /// </summary>
        public void AbreCriaSGIProcessaESalvaSGIs(AxisLabels3D[] vtszs3_DlgLeg00_JanExecucaoPadraoFim, fdToVoid_Str fd)
        {
            CriaLegsJan(vtszs3_DlgLeg00_JanExecucaoPadraoFim[1]);
            string strArquivosSGI = CFantomaSGI.ObtemNomeCompletoArquivoSGI_Open(vtszs3_DlgLeg00_JanExecucaoPadraoFim[0].STRColunas);
            if (CStringMistas.EStringNaoNulaENaoVazia(strArquivosSGI))
            {
                fd(strArquivosSGI);
                RestabelecePadraoFechaAplicativoWF(strPadrao, strFim);
            }
        }

        /// <summary>
        /// Asks for an input path ([0].STRColunas) and an output path ([0].STRLinhas), each checked
        /// for null or empty before the next step. The delegate gets both paths, and saving is left
        /// to it.
        /// </summary>
        public void AbreCriaSGIProcessaESalvaSGI_Octante8(AxisLabels3D[] vtszs3_Dlg1Abrir1Salvar0_JanExecucaoPadraoFim, fdToVoid_2Str fd)
        {
            CriaLegsJan(vtszs3_Dlg1Abrir1Salvar0_JanExecucaoPadraoFim[1]);
            string strNomeCompletoOpen = CFantomaSGI.ObtemNomeCompletoArquivoSGI_Open(vtszs3_Dlg1Abrir1Salvar0_JanExecucaoPadraoFim[0].STRColunas);
            if (CStringMistas.EStringNaoNulaENaoVazia(strNomeCompletoOpen))
            {
                string strNomeCompletoSave = CFantomaSGI.ObtemNomeCompletoArquivoSGI_Save(vtszs3_Dlg1Abrir1Salvar0_JanExecucaoPadraoFim[0].STRLinhas);
                if (CStringMistas.EStringNaoNulaENaoVazia(strNomeCompletoSave))
                {
                    fd(strNomeCompletoOpen, strNomeCompletoSave);
                    RestabelecePadraoFechaAplicativoWF(strPadrao, strFim);
                }
            }
        }

        /// <summary>
        /// Uses one AxisLabels3D rather than an array: STRColunas captions the open step, STRLinhas
        /// is the caption shown while running and STRFatias is the closing message. It never calls
        /// CriaLegsJan. Instead it saves this.Text first and restores that caption afterwards, in
        /// place of strPadrao. The new SGI is built from the loaded one and the dimension order
        /// chosen in TrocarDimensoesManuais.
        /// </summary>
        public void AbreCriaSGIProcessaESalvaSGI(AxisLabels3D szs3_LegsDlgInicioFim)
        {
            CFantomaSGI sgi = CFantomaSGI.AbreECriaSGI(szs3_LegsDlgInicioFim.STRColunas);
            if (sgi != null)
            {
                string strNomeCompletoSave = CFantomaSGI.ObtemNomeCompletoArquivoSGI_Save();
                if (CStringMistas.EStringNaoNulaENaoVazia(strNomeCompletoSave))
                {
                    TrocarDimensoesManuais tdm = new TrocarDimensoesManuais(this.Icon);
                    tdm.ShowDialog();
                    if (tdm.bCalcular)
                    {
                        string strVelhoNomeJanela = this.Text;
                        AtualizaJanelaEFixaCursorEspera(szs3_LegsDlgInicioFim.STRLinhas);
                        CFantomaSGI sgiTroco = new CFantomaSGI(sgi, tdm.vtEnumNomesDimensoesCLF);
                        if (sgiTroco != null)
                        {
                            LiberaRestabelecePadrao(strVelhoNomeJanela, sgi);
                            sgiTroco.SalvaSGI(this, strNomeCompletoSave, szs3_LegsDlgInicioFim.STRFatias);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Crops the loaded volume. The FormaCLF is built with the Point3D layout widths and
        /// element [2]. The method returns early if AbreECriaSGI gives null, so no form is shown
        /// after a failed open. The save path is asked for only after the form is confirmed.
        /// </summary>
        public void AbreCriaSGIProcessaESalvaSGI(Point3D ptr3dLarguras_FclfTextBoxLabel, AxisLabels3D[] vtszs3_Dlg1Abrir1Salvar0_JanExecucaoPadraoFim_FclfLegLabelValor)
        {
            CriaLegsJan(vtszs3_Dlg1Abrir1Salvar0_JanExecucaoPadraoFim_FclfLegLabelValor[1]);
            CFantomaSGI sgi = AbreECriaSGI(vtszs3_Dlg1Abrir1Salvar0_JanExecucaoPadraoFim_FclfLegLabelValor[0].STRColunas);
            if (sgi == null)
                return;
            FormaCLF fclf = new FormaCLF(this.Icon, ptr3dLarguras_FclfTextBoxLabel, vtszs3_Dlg1Abrir1Salvar0_JanExecucaoPadraoFim_FclfLegLabelValor[2]);
            fclf.ShowDialog();
            if (fclf.bCalcular)
            {
                string strNomeCompletoSave = CFantomaSGI.ObtemNomeCompletoArquivoSGI_Save(vtszs3_Dlg1Abrir1Salvar0_JanExecucaoPadraoFim_FclfLegLabelValor[0].STRLinhas);
                if (CStringMistas.EStringNaoNulaENaoVazia(strNomeCompletoSave))
                {
                    AtualizaJanelaEFixaCursorEspera(strExecucao);
                    // The form's value, read through ToByte, is the first argument of CortaVolume;
                    // the other two are passed as 0. The source volume is passed to
                    // LiberaRestabelecePadrao only after the cropped copy exists.
                    CFantomaSGI sgiCortada = sgi.CortaVolume(fclf.ToByte(), 0, 0);
                    LiberaRestabelecePadrao(strPadrao, sgi);
                    sgiCortada.SalvaSGI(this, strNomeCompletoSave, strFim);
                }
            }
        }
        
        /// <summary>
        /// Builds one 3D mask per label in CBitmap.vtiRotulosMascarasLogicas_AND_OR and writes each
        /// as its own SGI in the input's folder. The FormaCLF value, read as a byte, is passed to
        /// every WriteSGI call.
        /// </summary>
        public void AbreCriaSGIProcessaESalvaSGIs_Mascaras3D_Fclf(AxisLabels3D[] vtszs3_DlgLeg00_JanExecucaoPadraoFim_FclfLegLabelValor)
        {
            CriaLegsJan_strFormatadaExecucao_strFormatadaFim(vtszs3_DlgLeg00_JanExecucaoPadraoFim_FclfLegLabelValor[1]);
            string strArquivosSGI;
            string strPasta;
            strArquivosSGI = CFantomaSGI.ObtemNomeCompletoArquivoSGI_Open(vtszs3_DlgLeg00_JanExecucaoPadraoFim_FclfLegLabelValor[0].STRColunas, out strPasta);
            FormaCLF fclf = new FormaCLF(this.Icon, vtszs3_DlgLeg00_JanExecucaoPadraoFim_FclfLegLabelValor[2]);
            fclf.ShowDialog();
            if (fclf.bCalcular)
            {
                AtualizaJanelaEFixaCursorEspera(strExecucao);
                byte bytLongitude = fclf.ToByte();
                CFantomaSGI sgi = new CFantomaSGI(strArquivosSGI);
                // The format for the label part of each file name comes from the largest label via
                // StrDnMax, so every file name uses one width derived from that maximum.
                string strTamanhoMascaraVH = CStringMistas.StrDnMax(CEstatistica.Maximo(CBitmap.vtiRotulosMascarasLogicas_AND_OR));
                string strNomeCompletoSave = strPasta + "\\Mascara3D_{0}" + CStringWF.StrExtensaoComPontoFormatoRENVOTRA(EnumImageFormatRENVOTRA.sgi);
                // The three 2D mask sets are computed once, one per dimension, and then reused for
                // every label inside the loop. They are released together after the loop.
                CFantomaBIN mascarasC = sgi.Mascaras2D(EnumNomesDimensoesFantoma.Colunas);
                CFantomaBIN mascarasL = sgi.Mascaras2D(EnumNomesDimensoesFantoma.Linhas);
                CFantomaBIN mascarasF = sgi.Mascaras2D(EnumNomesDimensoesFantoma.Fatias);
                for (int i = 0; i < CBitmap.vtiRotulosMascarasLogicas_AND_OR.Length; i++)
                {
                    // Shows progress in the title bar as the 1-based index and the total; with 5
                    // labels the second pass fills 2 and 5 into strFormatadaExecucao.
                    Text = string.Format(strFormatadaExecucao, i + 1, CBitmap.vtiRotulosMascarasLogicas_AND_OR.Length);
                    CFantomaBIN fbMascara3D = sgi.Mascaras3D(CBitmap.vtiRotulosMascarasLogicas_AND_OR[i], mascarasC, mascarasL, mascarasF);
                    fbMascara3D.Nome = string.Format(strNomeCompletoSave, CBitmap.vtiRotulosMascarasLogicas_AND_OR[i].ToString(strTamanhoMascaraVH));
                    fbMascara3D.WriteSGI(bytLongitude);
                    // Each 3D mask is disposed right after it is written, so only one is held
                    // across iterations.
                    fbMascara3D.Dispose();
                }
                LiberaEAnula(new List<object>() { mascarasC, mascarasL, mascarasF });
                // The source SGI is released together with the window restore, and the closing
                // message names the output folder.
                LiberaRestabelecePadraoFechaAplicativoWF(strPadrao, string.Format(strFormatadaFim, strPasta), sgi);
            }
        }

        /// <summary>
        /// Forwards the flag and the path from the SGI open dialog straight to the delegate. It
        /// sets no captions, checks no result and shows no closing message.
        /// </summary>
        public void AbreCriaSGIProcessaESalvaTXT(bool bImprimirContagemNula, fdToVoid_BoolStr fd)
        {
            string _strCompletoArquivoSGI = CFantomaSGI.ObtemNomeCompletoArquivoSGI_Open();
            fd(bImprimirContagemNula, _strCompletoArquivoSGI);
        }

        /// <summary>
        /// Asks for an SGI to read and a txt path to write, checking each for null, then shows the
        /// FormaCLF. The delegate gets the form and both paths and writes the text itself.
        /// </summary>
        public void AbreCriaSGIProcessaESalvaTXT(Point3D ptr3dLarguras_FclfTextBoxLabel, AxisLabels3D[] vtszs3_Dlg1Abrir1Salvar0_JanExecucaoPadraoFim_FclfLegLabelValor, fdToVoid_Fclf2Str fd)
        {
            CriaLegsJan(vtszs3_Dlg1Abrir1Salvar0_JanExecucaoPadraoFim_FclfLegLabelValor[1]);
            string strCompleto, strCompleto_Helix;
            strCompleto = CFantomaSGI.ObtemNomeCompletoArquivoSGI_Open(vtszs3_Dlg1Abrir1Salvar0_JanExecucaoPadraoFim_FclfLegLabelValor[0].STRColunas);
            if (strCompleto != null)
            {
                strCompleto_Helix = CStringWF.ObtemNomeCompletoArquivoTexto_Save(EnumTextFormat.txt, vtszs3_Dlg1Abrir1Salvar0_JanExecucaoPadraoFim_FclfLegLabelValor[0].STRLinhas);
                if (strCompleto_Helix != null)
                {
                    FormaCLF fclf = new FormaCLF(this.Icon, ptr3dLarguras_FclfTextBoxLabel, vtszs3_Dlg1Abrir1Salvar0_JanExecucaoPadraoFim_FclfLegLabelValor[2]);
                    fclf.ShowDialog();
                    if (fclf.bCalcular)
                    {
                        fd(fclf, strCompleto, strCompleto_Helix);
                        RestabelecePadraoFechaAplicativoWF(strPadrao, strFim);
                    }
                }
            }
        }

        /// <summary>
        /// Times the delegate with a Stopwatch and reports the elapsed time through
        /// strFormatadaFim. Only the delegate call sits between Start and Stop, so the dialogs and
        /// the form are not counted.
        /// </summary>
        public void AbreCriaSGIProcessaESalvaTXT(Point3D ptr3dLarguras_FclfTextBoxLabel, AxisLabels3D[] vtszs3_Dlg1Abrir1Salvar0_JanExecucaoPadraoFim_FclfLegLabelValor, fdToVoid_FclfStr fd)
        {
            CriaLegsJan_strFormatadaFim(vtszs3_Dlg1Abrir1Salvar0_JanExecucaoPadraoFim_FclfLegLabelValor[1]);
            string strCompleto;
            strCompleto = CFantomaSGI.ObtemNomeCompletoArquivoSGI_Open(vtszs3_Dlg1Abrir1Salvar0_JanExecucaoPadraoFim_FclfLegLabelValor[0].STRColunas);
            if (CStringMistas.EStringNaoNulaENaoVazia(strCompleto))
            {
                FormaCLF fclf = new FormaCLF(this.Icon, ptr3dLarguras_FclfTextBoxLabel, vtszs3_Dlg1Abrir1Salvar0_JanExecucaoPadraoFim_FclfLegLabelValor[2]);
                fclf.ShowDialog();
                if (fclf.bCalcular)
                {
                    System.Diagnostics.Stopwatch s = new System.Diagnostics.Stopwatch();
                    s.Start();
                    fd(fclf, strCompleto);
                    s.Stop();
                    long lngSegundos = s.ElapsedMilliseconds;
                    string strTempo;
                    // lngSegundos holds ElapsedMilliseconds, and 3.6E6 ms is one hour. Below that
                    // the value is divided by 6.0E4 and shown as minutes, so 90000 ms becomes 1.5
                    // minutos. From one hour up it is divided by 3.6E6 and shown as hours, so
                    // 7200000 ms becomes 2 horas. ToString_Fn receives 3 here and 5 in the other
                    // timed methods.
                    if (lngSegundos < 3.6E6)
                        strTempo = string.Format("{0} minutos.", CStringMistas.ToString_Fn(lngSegundos / 6.0E4, 3));
                    else
                        strTempo = string.Format("{0} horas.", CStringMistas.ToString_Fn(lngSegundos / 3.6E6, 3));
                    RestabelecePadraoFechaAplicativoWF(strPadrao, string.Format(strFormatadaFim, strTempo));
                }
            }
        }

        /// <summary>
        /// Combines several SGI files with one txt file into a new SGI. The three paths are asked
        /// for in order (STRColunas, STRLinhas, STRFatias captions), and each must succeed before
        /// the next.
        /// </summary>
        public void AbreCriaSGIsProcessaESalvaSGI(AxisLabels3D[] vtszs3_Dlg2Abrir1Salvar_JanExecucaoPadraoFim, fdToSgi_Array1DStrStr fd)
        {
            CriaLegsJan_strFormatadaFim(vtszs3_Dlg2Abrir1Salvar_JanExecucaoPadraoFim[1]);
            string[] strsCompletoArquivosSGI_Helix = CFantomaSGI.ObtemNomesCompletosArquivosSGI_Open(vtszs3_Dlg2Abrir1Salvar_JanExecucaoPadraoFim[0].STRColunas);
            if (strsCompletoArquivosSGI_Helix != null)
            {
                string strCompletoArquivoTxt = CStringWF.ObtemNomeCompletoArquivoTexto_Open(EnumTextFormat.txt, vtszs3_Dlg2Abrir1Salvar_JanExecucaoPadraoFim[0].STRLinhas);
                if (CStringMistas.EStringNaoNulaENaoVazia(strCompletoArquivoTxt))
                {
                    string strCompleto = CFantomaSGI.ObtemNomeCompletoArquivoSGI_Save(vtszs3_Dlg2Abrir1Salvar_JanExecucaoPadraoFim[0].STRFatias);
                    if (CStringMistas.EStringNaoNulaENaoVazia(strCompleto))
                    {
                        System.Diagnostics.Stopwatch stopwatch = new System.Diagnostics.Stopwatch();
                        stopwatch.Start();
                        // The Stopwatch starts before the wait caption and cursor are set, so its
                        // time includes that call as well as the delegate.
                        AtualizaJanelaEFixaCursorEspera(strExecucao);
                        CFantomaSGI sgi = fd(strsCompletoArquivosSGI_Helix, strCompletoArquivoTxt);
                        stopwatch.Stop();
                        long lngSegundos = stopwatch.ElapsedMilliseconds;
                        string strTempo;
                        if (lngSegundos < 3.6E6)
                            strTempo = string.Format("{0} minutos.", CStringMistas.ToString_Fn(lngSegundos / 6.0E4, 5));
                        else
                            strTempo = string.Format("{0} horas.", CStringMistas.ToString_Fn(lngSegundos / 3.6E6, 5));
                        // Caption and cursor are reset before SalvaSGI, which receives the timed
                        // message built with five as ToString_Fn's second argument.
                        RestabeleceLegendaCursorPadroes();
                        sgi.SalvaSGI(this, strCompleto, string.Format(strFormatadaFim, strTempo));
                    }
                }
            }
        }

        /// <summary>
        /// Same sequence as AbreCriaSGIsProcessaESalvaSGI, but the first dialog selects VOI files
        /// through VolumeOfInterest.
        /// </summary>
        public void AbreCriaVOIsProcessaESalvaSGI(AxisLabels3D[] vtszs3_Dlg2Abrir1Salvar_JanExecucaoPadraoFim, fdToSgi_Array1DStrStr fd)
        {
            CriaLegsJan_strFormatadaFim(vtszs3_Dlg2Abrir1Salvar_JanExecucaoPadraoFim[1]);
            string[] strsCompletoArquivosVOI = VolumeOfInterest.ObtemNomesCompletosArquivosVOI_Open(vtszs3_Dlg2Abrir1Salvar_JanExecucaoPadraoFim[0].STRColunas);
            if (strsCompletoArquivosVOI != null)
            {
                string strCompletoArquivoTxt = CStringWF.ObtemNomeCompletoArquivoTexto_Open(EnumTextFormat.txt, vtszs3_Dlg2Abrir1Salvar_JanExecucaoPadraoFim[0].STRLinhas);
                if (CStringMistas.EStringNaoNulaENaoVazia(strCompletoArquivoTxt))
                {
                    string strCompleto = CFantomaSGI.ObtemNomeCompletoArquivoSGI_Save(vtszs3_Dlg2Abrir1Salvar_JanExecucaoPadraoFim[0].STRFatias);
                    if (CStringMistas.EStringNaoNulaENaoVazia(strCompleto))
                    {
                        System.Diagnostics.Stopwatch stopwatch = new System.Diagnostics.Stopwatch();
                        stopwatch.Start();
                        AtualizaJanelaEFixaCursorEspera(strExecucao);
                        CFantomaSGI sgi = fd(strsCompletoArquivosVOI, strCompletoArquivoTxt);
                        stopwatch.Stop();
                        long lngSegundos = stopwatch.ElapsedMilliseconds;
                        string strTempo;
                        if (lngSegundos < 3.6E6)
                            strTempo = string.Format("{0} minutos.", CStringMistas.ToString_Fn(lngSegundos / 6.0E4, 5));
                        else
                            strTempo = string.Format("{0} horas.", CStringMistas.ToString_Fn(lngSegundos / 3.6E6, 5));
                        RestabeleceLegendaCursorPadroes();
                        sgi.SalvaSGI(this, strCompleto, string.Format(strFormatadaFim, strTempo));
                    }
                }
            }
        }
        


        /// <summary>
        /// Passes several chosen SGI paths and the confirmed FormaCLF to the delegate, timing only
        /// that call. The end message uses the same minutes-or-hours rule as the other timed
        /// methods.
        /// </summary>
        public void AbreCriaSGIsProcessaESalvaTXT(Point3D ptr3dLarguras_FclfTextBoxLabel, AxisLabels3D[] vtszs3_Dlg1Abrir1Salvar0_JanExecucaoPadraoFim_FclfLegLabelValor, fdToVoid_FclfArray1DStr fd)
        {
            CriaLegsJan_strFormatadaFim(vtszs3_Dlg1Abrir1Salvar0_JanExecucaoPadraoFim_FclfLegLabelValor[1]);
            string[] strsCompletos = CFantomaSGI.ObtemNomesCompletosArquivosSGI_Open(vtszs3_Dlg1Abrir1Salvar0_JanExecucaoPadraoFim_FclfLegLabelValor[0].STRColunas);
            if (strsCompletos != null)
            {
                FormaCLF fclf = new FormaCLF(this.Icon, ptr3dLarguras_FclfTextBoxLabel, vtszs3_Dlg1Abrir1Salvar0_JanExecucaoPadraoFim_FclfLegLabelValor[2]);
                fclf.ShowDialog();
                if (fclf.bCalcular)
                {
                    System.Diagnostics.Stopwatch s = new System.Diagnostics.Stopwatch();
                    s.Start();
                    fd(fclf, strsCompletos);
                    s.Stop();
                    long lngSegundos = s.ElapsedMilliseconds;
                    string strTempo;
                    if (lngSegundos < 3.6E6)
                        strTempo = string.Format("{0} minutos.", CStringMistas.ToString_Fn(lngSegundos / 6.0E4, 5));
                    else
                        strTempo = string.Format("{0} horas.", CStringMistas.ToString_Fn(lngSegundos / 3.6E6, 5));
                    RestabelecePadraoFechaAplicativoWF(strPadrao, string.Format(strFormatadaFim, strTempo));
                }
            }
        }

        /// <summary>
        /// VOI counterpart of AbreCriaSGIsProcessaESalvaTXT: only the file dialog differs, and the
        /// timing and end message are the same.
        /// </summary>
        public void AbreCriaVOIsProcessaESalvaTXT(Point3D ptr3dLarguras_FclfTextBoxLabel, AxisLabels3D[] vtszs3_Dlg1Abrir1Salvar0_JanExecucaoPadraoFim_FclfLegLabelValor, fdToVoid_FclfArray1DStr fd)
        {
            CriaLegsJan_strFormatadaFim(vtszs3_Dlg1Abrir1Salvar0_JanExecucaoPadraoFim_FclfLegLabelValor[1]);
            string[] strsCompletos = VolumeOfInterest.ObtemNomesCompletosArquivosVOI_Open(vtszs3_Dlg1Abrir1Salvar0_JanExecucaoPadraoFim_FclfLegLabelValor[0].STRColunas);
            if (strsCompletos != null)
            {
                FormaCLF fclf = new FormaCLF(this.Icon, ptr3dLarguras_FclfTextBoxLabel, vtszs3_Dlg1Abrir1Salvar0_JanExecucaoPadraoFim_FclfLegLabelValor[2]);
                fclf.ShowDialog();
                if (fclf.bCalcular)
                {
                    System.Diagnostics.Stopwatch s = new System.Diagnostics.Stopwatch();
                    s.Start();
                    fd(fclf, strsCompletos);
                    s.Stop();
                    long lngSegundos = s.ElapsedMilliseconds;
                    string strTempo;
                    if (lngSegundos < 3.6E6)
                        strTempo = string.Format("{0} minutos.", CStringMistas.ToString_Fn(lngSegundos / 6.0E4, 5));
                    else
                        strTempo = string.Format("{0} horas.", CStringMistas.ToString_Fn(lngSegundos / 3.6E6, 5));
                    RestabelecePadraoFechaAplicativoWF(strPadrao, string.Format(strFormatadaFim, strTempo));
                }
            }
        }

        /// <summary>
        /// Hands one chosen OBJ path to the delegate, which does all the work. The window is
        /// restored only if a non-empty path came back.
        /// </summary>
        public void AbreOBJCriaESalvaTXT(AxisLabels3D[] vtszs3_DlgLeg00_JanExecucaoPadraoFim_PlhLegJanTab0, fdToVoid_Str fd)
        {
            CriaLegsJan(vtszs3_DlgLeg00_JanExecucaoPadraoFim_PlhLegJanTab0[1]);
            string strArquivo = CStringWF.ObtemNomeCompletoArquivoTexto_Open(EnumTextFormat.obj, vtszs3_DlgLeg00_JanExecucaoPadraoFim_PlhLegJanTab0[0].STRColunas);
            if (CStringMistas.EStringNaoNulaENaoVazia(strArquivo))
            {
                fd(strArquivo);
                RestabelecePadraoFechaAplicativoWF(strPadrao, strFim);
            }
        }

        /// <summary>
        /// Same steps as AbreOBJCriaESalvaTXT; the two differ only in the delegate the caller
        /// passes.
        /// </summary>
        public void AbreOBJCriaProcessaESalvaTXT(AxisLabels3D[] vtszs3_DlgLeg00_JanExecucaoPadraoFim_PlhLegJanTab0, fdToVoid_Str fd)
        {
            CriaLegsJan(vtszs3_DlgLeg00_JanExecucaoPadraoFim_PlhLegJanTab0[1]);
            string strArquivo = CStringWF.ObtemNomeCompletoArquivoTexto_Open(EnumTextFormat.obj, vtszs3_DlgLeg00_JanExecucaoPadraoFim_PlhLegJanTab0[0].STRColunas);
            if (CStringMistas.EStringNaoNulaENaoVazia(strArquivo))
            {
                fd(strArquivo);
                RestabelecePadraoFechaAplicativoWF(strPadrao, strFim);
            }
        }

        /// <summary>
        /// Three paths are gathered in order: an OBJ to read, a txt to read, and a txt to save,
        /// with captions from STRColunas, STRLinhas and STRFatias. A cancelled or empty answer at
        /// any step ends the method before the later dialogs appear.
        /// </summary>
        public void AbreOBJETXTCriaProcessaESalvaTXT(AxisLabels3D[] vtszs3_Dlg2Abrir1Salvar_JanExecucaoPadraoFim, fdToVoid_3Str fd)
        {
            CriaLegsJan(vtszs3_Dlg2Abrir1Salvar_JanExecucaoPadraoFim[1]);
            string strArquivoObj;
            strArquivoObj = CStringWF.ObtemNomeCompletoArquivoTexto_Open(EnumTextFormat.obj, vtszs3_Dlg2Abrir1Salvar_JanExecucaoPadraoFim[0].STRColunas);
            if (CStringMistas.EStringNaoNulaENaoVazia(strArquivoObj))
            {
                string strArquivoTxt = CStringWF.ObtemNomeCompletoArquivoTexto_Open(EnumTextFormat.txt, vtszs3_Dlg2Abrir1Salvar_JanExecucaoPadraoFim[0].STRLinhas);
                if (CStringMistas.EStringNaoNulaENaoVazia(strArquivoTxt))
                {
                    string strSalvarTxt = CStringWF.ObtemNomeCompletoArquivoTexto_Save(EnumTextFormat.txt, vtszs3_Dlg2Abrir1Salvar_JanExecucaoPadraoFim[0].STRFatias);
                    if (CStringMistas.EStringNaoNulaENaoVazia(strSalvarTxt))
                    {
                        fd(strArquivoObj, strArquivoTxt, strSalvarTxt);
                        RestabelecePadraoFechaAplicativoWF(strPadrao, strFim);
                    }
                }
            }
        }

        /// <summary>
        /// After the OBJ path, a Planilha form is filled from listaEntrada, element [2] and the
        /// column names. The delegate runs only if that form sets bCalcular, and it receives the
        /// form itself to read the edited table.
        /// </summary>
        public void AbreOBJCriaProcessaESalvaTXT(AxisLabels3D[] vtszs3_DlgLeg00_JanExecucaoPadraoFim_PlhLegJanTab0, System.Collections.ArrayList listaEntrada, string[] strsNomesColunas, fdToVoid_PlhStr fd)
        {
            CriaLegsJan(vtszs3_DlgLeg00_JanExecucaoPadraoFim_PlhLegJanTab0[1]);
            string strArquivoObj = CStringWF.ObtemNomeCompletoArquivoTexto_Open(EnumTextFormat.obj, vtszs3_DlgLeg00_JanExecucaoPadraoFim_PlhLegJanTab0[0].STRColunas);
            if (CStringMistas.EStringNaoNulaENaoVazia(strArquivoObj))
            {
                Planilha plhTabela = new Planilha(this.Icon, listaEntrada, vtszs3_DlgLeg00_JanExecucaoPadraoFim_PlhLegJanTab0[2], strsNomesColunas);
                plhTabela.ShowDialog();
                if (plhTabela.bCalcular)
                {
                    fd(plhTabela, strArquivoObj);
                    RestabelecePadraoFechaAplicativoWF(strPadrao, strFim);
                }
            }
        }

        /// <summary>
        /// Here the FormaCLF comes from CriaFclf(13, ...) with the Point3D widths. Both paths are
        /// checked before that form is shown. The input SGI is built inline from the open path and
        /// held only by the delegate call. The method calls neither LiberaRestabelecePadrao nor
        /// AtualizaJanelaEFixaCursorEspera.
        /// </summary>
        public void AbreCriaProcessaESalvaSGI(Point3D ptr3dJanTextBoxLabel, AxisLabels3D[] vtszs3_Dlg1Abrir1Salvar1FclfLeg_JanExecucaoPadraoFim_FclfLabels_FclfValores, PhantomSgiFromClfAndSgi fd)
        {
            CriaLegsJan(vtszs3_Dlg1Abrir1Salvar1FclfLeg_JanExecucaoPadraoFim_FclfLabels_FclfValores[1]);
            string strArquivoSGI_Open = CFantomaSGI.ObtemNomeCompletoArquivoSGI_Open(vtszs3_Dlg1Abrir1Salvar1FclfLeg_JanExecucaoPadraoFim_FclfLabels_FclfValores[0].STRColunas);
            if (CStringMistas.EStringNaoNulaENaoVazia(strArquivoSGI_Open))
            {
                string strArquivoSGI_Save = CFantomaSGI.ObtemNomeCompletoArquivoSGI_Save(vtszs3_Dlg1Abrir1Salvar1FclfLeg_JanExecucaoPadraoFim_FclfLabels_FclfValores[0].STRLinhas);
                if (CStringMistas.EStringNaoNulaENaoVazia(strArquivoSGI_Save))
                {
                    FormaCLF fclf = CriaFclf(13, ptr3dJanTextBoxLabel, vtszs3_Dlg1Abrir1Salvar1FclfLeg_JanExecucaoPadraoFim_FclfLabels_FclfValores);
                    fclf.ShowDialog();
                    if (fclf.bCalcular)
                    {
                        CFantomaSGI sgiProcessada = fd(fclf, new CFantomaSGI(strArquivoSGI_Open));
                        sgiProcessada.SalvaSGI(this, strArquivoSGI_Save, strFim);
                    }
                }
            }
        }

        /// <summary>
        /// The transformation is picked in a ColecaoRadioButton whose options are
        /// CBitmap.strsNomesOperacoesTroca and whose caption is [0].STRLinhas. The loaded SGI is
        /// released only after the delegate has returned the processed one.
        /// </summary>
        public void AbreCriaProcessaESalvaSGI(AxisLabels3D[] vtszs3_DlgLegCrbLeg0_JanExecucaoPadraoFim, PhantomSgiFromRadiosAndSgi fd)
        {
            CriaLegsJan(vtszs3_DlgLegCrbLeg0_JanExecucaoPadraoFim[1]);
            CFantomaSGI sgi = AbreECriaSGI(vtszs3_DlgLegCrbLeg0_JanExecucaoPadraoFim[0].STRColunas);
            if (sgi != null)
            {
                string strNomeCompletoSave = CFantomaSGI.ObtemNomeCompletoArquivoSGI_Save();
                if (CStringMistas.EStringNaoNulaENaoVazia(strNomeCompletoSave))
                {
                    ColecaoRadioButton bcrbTransformacao = new ColecaoRadioButton(this.Icon, vtszs3_DlgLegCrbLeg0_JanExecucaoPadraoFim[0].STRLinhas, CBitmap.strsNomesOperacoesTroca);
                    bcrbTransformacao.ShowDialog();
                    if (bcrbTransformacao.bCalcular)
                    {
                        CFantomaSGI sgiProcessada = fd(bcrbTransformacao, sgi);
                        LiberaRestabelecePadrao(strPadrao, sgi);
                        sgiProcessada.SalvaSGI(this, strNomeCompletoSave, strFim);
                    }
                }
            }
        }
    }
}
