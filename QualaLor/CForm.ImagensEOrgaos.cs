/*
 * Wraps image, DICOM, text and phantom jobs in a common sequence. The `Abre...` wrappers first
 * call a `CriaLegsJan` variant, then ask for files. Next they show the parameter forms
 * (`FormaCLF`, `ColecaoRadioButton`, `Planilha`) and hand the paths or forms to a caller-supplied
 * delegate. Finally they save or show the result, passing the shared form fields `strPadrao`,
 * `strExecucao`, `strFim` and `strFormatadaFim`. A false `bCalcular` on any shown form makes its
 * wrapper return without calling the delegate. The remaining methods do the processing: they build
 * bitmaps and phantoms, ask for palettes, and run per-organ passes on a cloned phantom while
 * reporting progress in the window title.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;

namespace QualaLor
{
    public partial class CForm : Form
    {
        //valores e abre, processa e salva txt, menos colunas e linhas, 2 strings, reduzida
        public void AbreTXTCriaProcessaESalvaTXT(AxisLabels3D[] vtszs3_Dlg1Abrir1Salvar0_JanExecucaoPadraoFim,
            fdToCListStr_Str fd)
        {
            // The `AxisLabels3D` array is read by position: index 1 goes to `CriaLegsJan`, index 0
            // supplies `STRColunas` for the open helper and `STRLinhas` for the save helper.
            CriaLegsJan(vtszs3_Dlg1Abrir1Salvar0_JanExecucaoPadraoFim[1]);
            // Both file names are asked for before any processing, so the user picks the input and
            // the output up front.
            string strNomeCompletoArquivoEntradaTXT = CStringWF.ObtemNomeCompletoArquivoTexto_Open
                (EnumTextFormat.txt, vtszs3_Dlg1Abrir1Salvar0_JanExecucaoPadraoFim[0].STRColunas);
            string strNomeCompletoArquivoSaidaTXT = CStringWF.ObtemNomeCompletoArquivoTexto_Save
                (EnumTextFormat.txt, vtszs3_Dlg1Abrir1Salvar0_JanExecucaoPadraoFim[0].STRLinhas);
            // The delegate gets only the input path and does all reading and processing; its
            // returned `CListString` is what gets written to the output path chosen above.
            CListString lstrSaidaTXT = fd(strNomeCompletoArquivoEntradaTXT);
            // `SalvaTXT` receives this form and `strFim`; unlike the DATA variant, no
            // `RestabelecePadraoFechaAplicativoWF` call follows here.
            lstrSaidaTXT.SalvaTXT(this, strNomeCompletoArquivoSaidaTXT, strFim);
        }

        //valores e abre, processa/salva txt, menos colunas e linhas, 2 strings, reduzida
        public void AbreDATAsCriaProcessaESalvaTXT(AxisLabels3D[] vtszs3_Dlg1Abrir1Salvar0_JanExecucaoPadraoFim,
            fdToVoid_2Str fd)
        {
            CriaLegsJan(vtszs3_Dlg1Abrir1Salvar0_JanExecucaoPadraoFim[1]);
            // The input is requested with `EnumTextFormat.data`, while the output name below still
            // uses `EnumTextFormat.txt`.
            string strNomeCompletoArquivoEntradaTXT = CStringWF.ObtemNomeCompletoArquivoTexto_Open
                (EnumTextFormat.data, vtszs3_Dlg1Abrir1Salvar0_JanExecucaoPadraoFim[0].STRColunas);
            string strNomeCompletoArquivoSaidaTXT = CStringWF.ObtemNomeCompletoArquivoTexto_Save
                (EnumTextFormat.txt, vtszs3_Dlg1Abrir1Salvar0_JanExecucaoPadraoFim[0].STRLinhas);
            // Nothing is returned, so the delegate itself must read the first path and write the
            // second.
            fd(strNomeCompletoArquivoEntradaTXT, strNomeCompletoArquivoSaidaTXT);
            // Runs only after the delegate has returned, with `strPadrao` and `strFim`.
            RestabelecePadraoFechaAplicativoWF(strPadrao, strFim);
        }

        //abre um dicom, processa e salva os bmps
        public void AbreDICOMsCriaProcessaESalvaBMPs(AxisLabels3D[] vtszs3_DlgLeg00_JanExecucaoPadraoFim,
            fdToVoid_CForm2Str fd)
        {
            // Only an open dialog is shown here (index 0 `STRColunas`); no output name is asked
            // for.
            CriaLegsJan(vtszs3_DlgLeg00_JanExecucaoPadraoFim[1]);
            string strNomeCompletoArquivoEntradaDICOM = CStringWF.ObtemNomeCompletoArquivoTexto_Open
                (EnumTextFormat.dicom, vtszs3_DlgLeg00_JanExecucaoPadraoFim[0].STRColunas);
            // The delegate receives this form, `strExecucao` and the DICOM path, and since it
            // returns nothing, it alone produces and saves the bitmaps.
            fd(this, strExecucao, strNomeCompletoArquivoEntradaDICOM);
            RestabelecePadraoFechaAplicativoWF(strPadrao, strFim);
        }

        //abre um dicom, processa e salva o bmp
        public void AbreDICOMCriaProcessaESalvaBMP(EnumImplementacaoDICOM enumImplementcaoDicom,
            DimensionNames4D szs4_PlhLegJanExecucaoPadraoFim, fdToCBmp_EnumStr fd)
        {
            // This overload takes a single `DimensionNames4D` instead of an array; positions 1, 2
            // and 3 go to `CriaLegsJan`, and `STRX` labels the open dialog.
            CriaLegsJan(szs4_PlhLegJanExecucaoPadraoFim, 1, 2, 3);
            string strNomeCompletoArquivoEntradaDICOM = CStringWF.ObtemNomeCompletoArquivoTexto_Open
                (EnumTextFormat.dicom, szs4_PlhLegJanExecucaoPadraoFim.STRX);
            // `enumImplementcaoDicom` is only forwarded to the delegate, which chooses how the
            // DICOM file is read.
            CBitmap cbmpRetorno = fd(enumImplementcaoDicom, strNomeCompletoArquivoEntradaDICOM);
            // A null bitmap from the delegate skips saving and viewing, so the method ends
            // silently.
            if (cbmpRetorno != null) cbmpRetorno.RestabeleceSalvaVisualizaImagemTrueColor(this, FormStartPosition.CenterScreen,
                        EnumImageFormat.png, strPadrao, strFim);
        }

        //valores comuns sobre bmps, 2 strings passadas e 4 strings padrão, reduzida
        public void AbreTXTCriaProcessaESalvaBMP(string strDadosSobreArcoIris, AxisLabels3D[] vtszs3_JanExecucaoPadraoFim_FclfLegCrbJan0_FclfLabels_FclfValores,
           string[] strsLegsRadioButton, fdToCBmp_FclfCrbStr fd)
        {
            // In this layout index 0 holds the window legends and index 1 the radio-button labels;
            // no file dialog is shown, and the input is described by `strDadosSobreArcoIris`.
            CriaLegsJan(vtszs3_JanExecucaoPadraoFim_FclfLegCrbJan0_FclfLabels_FclfValores[0]);
            AxisLabels3D szs3_FclfCrb = vtszs3_JanExecucaoPadraoFim_FclfLegCrbJan0_FclfLabels_FclfValores[1];
            // The radio-button form comes before the parameter form, and cancelling it ends the
            // method before `CriaFclf` is called.
            ColecaoRadioButton crbRetorno = new ColecaoRadioButton(this.Icon,szs3_FclfCrb.STRLinhas, strsLegsRadioButton);
            crbRetorno.ShowDialog();
            if (crbRetorno.bCalcular) {
                FormaCLF fclfRetorno = CriaFclf(21, vtszs3_JanExecucaoPadraoFim_FclfLegCrbJan0_FclfLabels_FclfValores);//21 colunas
                fclfRetorno.ShowDialog();
                if (fclfRetorno.bCalcular) {
                    // The delegate reads its parameters from both closed forms, so they must stay
                    // alive until it returns.
                    CBitmap cbmpRetorno = fd(fclfRetorno, crbRetorno, strDadosSobreArcoIris);
                    // This result is used without a null check, unlike the other
                    // `AbreTXTCriaProcessaESalvaBMP` overload.
                    cbmpRetorno.RestabeleceSalvaVisualizaImagemTrueColor(this, FormStartPosition.CenterScreen,
                        EnumImageFormat.png, strPadrao, strFim);
                }else return;
            }else {
                return;
            }
        }

        //valores comuns sobre bmps, 2 strings passadas e 4 strings padrão, reduzida
        public void AbreTXTCriaProcessaESalvaBMP(AxisLabels3D[] Vtszs3_JanExecucaoPadraoFim_DlgLegFclfLeg0_FclfLabels_FclfValores,
            fdToCBmp_FclfStr fd)
        {
            // Here index 0 goes to the legends and index 1 `STRColunas` labels the open dialog;
            // the file is picked before the parameter form, so cancelling `FormaCLF` leaves the
            // chosen path unused.
            CriaLegsJan(Vtszs3_JanExecucaoPadraoFim_DlgLegFclfLeg0_FclfLabels_FclfValores[0]);
            string strNomeCompletoArquivoEntradaTXT = CStringWF.ObtemNomeCompletoArquivoTexto_Open
                (EnumTextFormat.txt, Vtszs3_JanExecucaoPadraoFim_DlgLegFclfLeg0_FclfLabels_FclfValores[1].STRColunas);
            FormaCLF fclfRetorno = CriaFclf(12, Vtszs3_JanExecucaoPadraoFim_DlgLegFclfLeg0_FclfLabels_FclfValores);
            fclfRetorno.ShowDialog();
            if (fclfRetorno.bCalcular) {
                // The delegate gets the parameter form and the path; a null bitmap skips saving
                // and viewing.
                CBitmap cbmpRetorno = fd(fclfRetorno, strNomeCompletoArquivoEntradaTXT);
                if (cbmpRetorno != null) cbmpRetorno.RestabeleceSalvaVisualizaImagemTrueColor(this, FormStartPosition.CenterScreen,
                            EnumImageFormat.png, strPadrao, strFim);
            }
        }

        //abre dois bmps, parâmetros em fclf, processa e salva o bmp
        public void AbreECria2BMPsProcessaESalvaBMP(AxisLabels3D[] vtszs3_Dlg2AbrirFclfLeg_JanExecucaoPadraoFim_FclfLabels_FclfValores,
            fdToCBmp_Fclf2CBmp fd)
        {
            // The two open dialogs run in order, `STRColunas` then `STRLinhas`, and both images
            // are loaded before the parameter form appears.
            CriaLegsJan(vtszs3_Dlg2AbrirFclfLeg_JanExecucaoPadraoFim_FclfLabels_FclfValores[1]);
            CBitmap cbmpEntrada1 = AbreECriaBMP(vtszs3_Dlg2AbrirFclfLeg_JanExecucaoPadraoFim_FclfLabels_FclfValores[0].STRColunas);
            CBitmap cbmpEntrada2 = AbreECriaBMP(vtszs3_Dlg2AbrirFclfLeg_JanExecucaoPadraoFim_FclfLabels_FclfValores[0].STRLinhas);
            FormaCLF fclfRetorno = CriaFclf(13, vtszs3_Dlg2AbrirFclfLeg_JanExecucaoPadraoFim_FclfLabels_FclfValores);
            fclfRetorno.ShowDialog();
            if (fclfRetorno.bCalcular) {
                // The arguments keep the opening order: first image, then second.
                CBitmap cbmpRetorno = fd(fclfRetorno, cbmpEntrada1, cbmpEntrada2);
                cbmpRetorno.RestabeleceSalvaVisualizaImagemTrueColor(this, FormStartPosition.CenterScreen,
                    EnumImageFormat.png, strPadrao, strFim);
            }else {
                return;
            }
        }

        //analisado para comum a etib e etis
        public void AbreCriaDoisBMPsProcessaESalvaBMP(AxisLabels3D[] vtszs3_Dlg2Abrir0_JanExecucaoPadraoFim, fdToCBmp_2CBmp fd)
        {
            // No parameter form: the delegate runs as soon as both images are loaded.
            CriaLegsJan(vtszs3_Dlg2Abrir0_JanExecucaoPadraoFim[1]);
            CBitmap cbmpEntrada1 = AbreECriaBMP(vtszs3_Dlg2Abrir0_JanExecucaoPadraoFim[0].STRColunas);
            CBitmap cbmpEntrada2 = AbreECriaBMP(vtszs3_Dlg2Abrir0_JanExecucaoPadraoFim[0].STRLinhas);
            CBitmap cbmpRetorno = fd(cbmpEntrada1, cbmpEntrada2);
            // Both inputs are handed to `LiberaRestabelecePadrao` only after `fd` has built its
            // result.
            LiberaRestabelecePadrao(strPadrao, new List<Object>() { cbmpEntrada1, cbmpEntrada2 });
            // The save and view call takes the icon and `CenterParent` instead of this form, and
            // only `strFim`.
            cbmpRetorno.SalvaVisualizaImagemTrueColor(this.Icon, FormStartPosition.CenterParent,
                EnumImageFormat.png, strFim);
        }

        //atenção: exibir colunas e abrir colunas, abre dois dialogs, preencher strs
        public void AbreCriaBMPsProcessaESalvaBMP(EnumVisualBMP enumVisual, AxisLabels3D[] vtszs3_DlgLegFclfLeg0_JanExecucaoPadraoFim_FclfLabels_FclfValores,
            fdToVoid_EnumVisualFclfArray1DStr fd)
        {
            CriaLegsJan(vtszs3_DlgLegFclfLeg0_JanExecucaoPadraoFim_FclfLabels_FclfValores[1]);
            // Multiple files can be chosen, and only their paths are kept; the delegate loads the
            // bitmaps itself.
            String[] vtstrNomesCompletosArquivos = CBitmap.ObtemNomesCompletosArquivosBMP_Open(
                vtszs3_DlgLegFclfLeg0_JanExecucaoPadraoFim_FclfLabels_FclfValores[0].STRColunas);
            FormaCLF fclfRetorno = CriaFclf(12, vtszs3_DlgLegFclfLeg0_JanExecucaoPadraoFim_FclfLabels_FclfValores);
            fclfRetorno.ShowDialog();
            if (fclfRetorno.bCalcular) {
                // The visual mode, the closed parameter form and every selected path go to the
                // delegate, which returns nothing.
                fd(enumVisual, fclfRetorno, vtstrNomesCompletosArquivos);
                RestabelecePadraoFechaAplicativoWF(strPadrao, strFim);
            }else {
                return;
            }
        }

        //quebra do visualbmp e linha inicial do Ap
        public void AbreCriaProcessaESalvaBMP(EnumVisualBMP enumVisual, EnumMedidasTendencia enumMTSelecionada, AxisLabels3D[] vtszs3_DlgLegFclfLeg0_JanExecucaoPadraoFim_FclfLabels_FclfValores,
            fdToVoid_2EnumVisualFclfStr fd)
        {
            CriaLegsJan(vtszs3_DlgLegFclfLeg0_JanExecucaoPadraoFim_FclfLabels_FclfValores[1]);
            String strNomeCompletoArquivoEntradaBMP = CBitmap.ObtemNomeCompletoArquivoBMP_Open(
                 vtszs3_DlgLegFclfLeg0_JanExecucaoPadraoFim_FclfLabels_FclfValores[0].STRColunas);
            // The extra `CStringMistas.cEspacoBranco` argument selects a different `CriaFclf`
            // overload than the other wrappers use.
            FormaCLF fclfRetorno = CriaFclf(12, vtszs3_DlgLegFclfLeg0_JanExecucaoPadraoFim_FclfLabels_FclfValores, CStringMistas.cEspacoBranco);
            fclfRetorno.ShowDialog();
            if (fclfRetorno.bCalcular) {                
                fd(enumVisual, enumMTSelecionada, fclfRetorno, strNomeCompletoArquivoEntradaBMP);
                // After processing, `FechaAplicativoWF` is called rather than
                // `RestabelecePadraoFechaAplicativoWF`.
                FechaAplicativoWF(strPadrao, strFim);
            } else {
                return;
            }
        }

        //quebra do visualbmp e linha inicial do Ap
        public void AbreCriaProcessaESalvaBMP(AxisLabels3D[] vtszs3_JanExecucaoPadraoFim_FclfLegCrbJanGrp_FclfLabels_FclfValores,
            string[] strsLegsRadioButton,
            fdToCBmp_FclfCrbStr fd)
        {
            CriaLegsJan(vtszs3_JanExecucaoPadraoFim_FclfLegCrbJanGrp_FclfLabels_FclfValores[0]);
            // The open dialog is called without a label in this overload.
            String strNomeCompletoArquivoEntradaBMP = CBitmap.ObtemNomeCompletoArquivoBMP_Open();
            FormaCLF fclfRetorno; 
            // The array length picks the layout. With 3 entries, index 1 feeds `FormaCLF` directly
            // and index 2 supplies the radio labels. Otherwise `CriaFclf(21, ...)` builds the form
            // from the whole array, and index 1 supplies the radio labels.
            if (vtszs3_JanExecucaoPadraoFim_FclfLegCrbJanGrp_FclfLabels_FclfValores.Length == 3)
                fclfRetorno = new FormaCLF(this.Icon, vtszs3_JanExecucaoPadraoFim_FclfLegCrbJanGrp_FclfLabels_FclfValores[1]);
            else fclfRetorno = CriaFclf(21, vtszs3_JanExecucaoPadraoFim_FclfLegCrbJanGrp_FclfLabels_FclfValores);//21
            fclfRetorno.ShowDialog();
            if (fclfRetorno.bCalcular) {                
                AxisLabels3D szs3_FclfCrb; 
                // For a 3-entry array, a new `AxisLabels3D` is made with an empty first string
                // plus index 2's `STRColunas` and `STRLinhas`.
                if (vtszs3_JanExecucaoPadraoFim_FclfLegCrbJanGrp_FclfLabels_FclfValores.Length == 3)
                    szs3_FclfCrb = new AxisLabels3D("", 
                        vtszs3_JanExecucaoPadraoFim_FclfLegCrbJanGrp_FclfLabels_FclfValores[2].STRColunas, 
                        vtszs3_JanExecucaoPadraoFim_FclfLegCrbJanGrp_FclfLabels_FclfValores[2].STRLinhas);
                else szs3_FclfCrb = vtszs3_JanExecucaoPadraoFim_FclfLegCrbJanGrp_FclfLabels_FclfValores[1];
                // Here the radio-button form follows the parameter form, the reverse of the
                // text-based overload, and cancelling either one returns.
                ColecaoRadioButton crbRetorno = new ColecaoRadioButton(this.Icon, szs3_FclfCrb, strsLegsRadioButton);
                crbRetorno.ShowDialog();
                if (crbRetorno.bCalcular) {                    
                    CBitmap cbmpRetorno = fd(fclfRetorno, crbRetorno,
                        strNomeCompletoArquivoEntradaBMP);
                    cbmpRetorno.RestabeleceSalvaVisualizaImagemTrueColor(this, FormStartPosition.CenterParent, 
                        EnumImageFormat.png, strPadrao, strFim);
                }else {
                    return;
                }
            }else {
                return;
            }
        }

        //abre vários bmps, parâmetros em planilha, processa e salva os bmps
        public void AbreCriaProcessaESalvarBMPs(AxisLabels3D[] vtszs3_DlgLegPlhLeg0_JanExecucaoPadraoFim, string[,] mts2d_Plh,
            string[] strsNomesColunas, fdToVoid_RetArray1DStr fd)
        {
            // This legend variant is the one paired with `strFormatadaFim`, which is filled with
            // the file count after processing.
            CriaLegsJan_strFormatadaFim(vtszs3_DlgLegPlhLeg0_JanExecucaoPadraoFim[1]);
            String[] vtstrNomesCompletosArquivos = CBitmap.ObtemNomesCompletosArquivosBMP_Open(
                vtszs3_DlgLegPlhLeg0_JanExecucaoPadraoFim[0].STRColunas);
            // The spreadsheet is seeded with `mts2d_Plh`, titled with index 0 `STRLinhas`, and
            // uses `strsNomesColunas` as headers.
            Planilha plh = new Planilha(this.Icon, mts2d_Plh, vtszs3_DlgLegPlhLeg0_JanExecucaoPadraoFim[0].STRLinhas,
                strsNomesColunas);
            plh.ShowDialog();
            if (plh.bCalcular) {
                // Only `plh.retCorte` and the paths reach the delegate; the spreadsheet itself is
                // not passed on.
                fd(plh.retCorte, vtstrNomesCompletosArquivos);
                // With 5 files selected, `{0}` in `strFormatadaFim` becomes 5. Note that `strFim`
                // is passed first here, where other wrappers pass `strPadrao`.
                RestabelecePadraoFechaAplicativoWF(strFim, string.Format(strFormatadaFim, vtstrNomesCompletosArquivos.Length));
            }else {
                return;
            }
        }

        /// <summary>
        /// Builds a phantom from a RAW file in one constructor call, with dimensions from
        /// `fclf.ToPoint3D`, after setting the busy window state.
        /// </summary>
        public CFantomaSGI CriaEProcessaRAWSGI_Fclf(FormaCLF fclf, string strNomeCompletoArquivoEntradaRAW)
        {
            this.AtualizaJanelaEFixaCursorEspera(strExecucao);
            CFantomaSGI fan = new CFantomaSGI(strNomeCompletoArquivoEntradaRAW,
                    fclf.ToPoint3D());
            return fan;
        }

        /// <summary>
        /// Builds a phantom by turning each sibling text file into a bitmap slice, using dimensions
        /// from `fclf.ToPointWPF`.
        /// </summary>
        public CFantomaSGI CriaEProcessaTXTSGI_Fclf(FormaCLF fclf, string strNomeCompletoArquivoEntradaTXT)
        {
            this.AtualizaJanelaEFixaCursorEspera(strExecucao);
            System.Windows.Point pt3d = fclf.ToPointWPF();
            string[] vtStrNomesCompletosArquivos;
            string strCore;
            // Returns every file with the selected file's extension, and sets `strCore` for the
            // name filter below.
            vtStrNomesCompletosArquivos = CStringWF.ObtemNomesCompletosArquivosComMesmaExtensaoDoSelecionado(
                strNomeCompletoArquivoEntradaTXT, out strCore);
            // Sorting fixes the slice order by plain string comparison, so `name_10` comes before
            // `name_2` unless numbers are zero-padded.
            Array.Sort(vtStrNomesCompletosArquivos);
            List<CBitmap> lstBmps = new List<CBitmap>();
            int j = 0;
            for (int i = 0; i < vtStrNomesCompletosArquivos.Length; i++) {
                // Files lacking `strCore` are skipped, but the title still divides by the full
                // file count; with 5 files and 3 matches it ends at "3 de 5".
                if (vtStrNomesCompletosArquivos[i].Contains(strCore)) {
                    lstBmps.Add(CBitmap.ToCBitmap(pt3d,
                vtStrNomesCompletosArquivos[i]));
                    j++;
                    this.Text = String.Format(
                    "Adicionando {0} de {1} matrizes...", j, vtStrNomesCompletosArquivos.Length);
                }
            }
            // The list order, and so the sorted name order, becomes the slice order of the
            // phantom.
            return CFantomaSGI.ToCFantomaSGI(lstBmps);
        }

        //dois array 1d separados de lógicas, flat bitmap
        public void AbreCriaProcessaESalvaBMP(bool boolvalor, AxisLabels3D[] vtszs3_JanExecucaoPadraoFim_FclfLegLabelValor_DlgLegCrbLegPlhLeg,
            string[] strsLegsRadioButton)
        {
            // Index 0 gives the legends and index 1 the parameter form. Index 2 serves three uses:
            // `STRColunas` for the open dialog, `STRLinhas` for the radio labels and `STRFatias`
            // for the spreadsheet title.
            CriaLegsJan(vtszs3_JanExecucaoPadraoFim_FclfLegLabelValor_DlgLegCrbLegPlhLeg[0]);
            OpenFileDialog dlgAbrir = CBitmap.CriaOpenFileDialogBMP(vtszs3_JanExecucaoPadraoFim_FclfLegLabelValor_DlgLegCrbLegPlhLeg[2].STRColunas);
            // Four forms are chained; cancelling any of them returns at once, and only the full
            // success path passes the input bitmap and dialog to `LiberaRestabelecePadrao`.
            if (dlgAbrir.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
                CBitmap cbmpEntrada = new CBitmap(dlgAbrir);
                FormaCLF fclfRetorno = new FormaCLF(this.Icon, vtszs3_JanExecucaoPadraoFim_FclfLegLabelValor_DlgLegCrbLegPlhLeg[1]);
                fclfRetorno.ShowDialog();
                if (fclfRetorno.bCalcular) {
                    ColecaoRadioButton crbRetorno = new ColecaoRadioButton(this.Icon, 
                        vtszs3_JanExecucaoPadraoFim_FclfLegLabelValor_DlgLegCrbLegPlhLeg[2].STRLinhas, strsLegsRadioButton);
                    crbRetorno.ShowDialog();
                    if (crbRetorno.bCalcular) {
                        // The reference colour is read from the input bitmap using the choices
                        // made in both forms.
                        RgbColor rgbColor = cbmpEntrada.ObtemPixelComponenteMaximaRGB_FclfCrb(
                        fclfRetorno, crbRetorno);
                        // The table starts with three rows of four cells: the read pixel's RGB, a
                        // neutral 128/128/128, and a size row defaulting to "Aresta do Cubo" = 65.
                        string[,] mts2d_PlhIn = new string[,] {
                        { "Componentes RGB do Pixel Central",rgbColor.R.ToString(), rgbColor.G.ToString(), rgbColor.B.ToString() },
                        { "Componentes RGB do Pixel Neutro", "128", "128", "128"}, {"Aresta do Cubo","65", "", "" } };
                        // When `boolvalor` is false, the third row becomes "Raio da Esfera" = 45;
                        // its two last cells stay empty either way. The same flag is passed again
                        // to `CriaImagemDestaqueCompenteRGB`.
                        if (!boolvalor) {
                            mts2d_PlhIn[2, 0] = "Raio da Esfera";
                            mts2d_PlhIn[2, 1] = "45";
                        }
                        ArrayList arrPlhIn = CConverteWF.ToArrayList(mts2d_PlhIn);                        
                        // Four column widths (55, 15, 15, 15) match the four cells per row, and
                        // the headers are blank.
                        Planilha plh = new Planilha(this.Icon, arrPlhIn,vtszs3_JanExecucaoPadraoFim_FclfLegLabelValor_DlgLegCrbLegPlhLeg[2].STRFatias,
                            new string[] { "", "", "", "" }, new int[] { 55, 15, 15, 15 });
                        plh.ShowDialog();
                        if (plh.bCalcular) {
                            CBitmap cbmpRetorno = cbmpEntrada.CriaImagemDestaqueCompenteRGB(boolvalor, plh);
                            LiberaRestabelecePadrao(strPadrao, new List<Object>() { cbmpEntrada, dlgAbrir });
                            cbmpRetorno.SalvaVisualizaImagemTrueColor(this.Icon, FormStartPosition.CenterParent,
                                EnumImageFormat.png, strFim);
                        }else return;
                    } else return;
                }else return;
            }else {
                return;
            }
        }

        //processamento demorado: mostrando barra
        public CBitmap CriaImagemCoresSeguras()
        {
            // The title is the only progress feedback while the six 6×6 bitmaps are filled.
            this.Text = "Gerando os 6 x 6 arrays como Bitmap...";
            CBitmap cbmp1 = new CBitmap(6, 6);
            CBitmap cbmp2 = new CBitmap(6, 6);
            CBitmap cbmp3 = new CBitmap(6, 6);
            CBitmap cbmp4 = new CBitmap(6, 6);
            CBitmap cbmp5 = new CBitmap(6, 6);
            CBitmap cbmp6 = new CBitmap(6, 6);

            // The colour table is read in six consecutive blocks of `tamPorCanal` = 36 entries.
            // For a given pixel, bitmaps 1 to 6 use entries `pos`, `pos`+36, … up to `pos`+180.
            RgbColor[] vtCRGBCoresSeguras = RgbColor.VtCRGBCoresSeguras();//cbmp1.Width * cbmp1.Height por camada, tam total * 6
            int i, j, pos;
            // Taken from `cbmp1`, which holds for all six since each is 6×6.
            int tamPorCanal = cbmp1.Width * cbmp1.Height;
            for (i = 0; i < cbmp1.Height; i++) {
                for (j = 0; j < cbmp1.Width; j++) {
                    //forçar posição dos 6, sempre homologo para os segundos e etc
                    pos = cbmp1.PosicaoPixelAtual(i, j);
                    cbmp1[j, i] = Color.FromArgb(
                        vtCRGBCoresSeguras[pos].R,
                        vtCRGBCoresSeguras[pos].G,
                        vtCRGBCoresSeguras[pos].B);
                    pos += tamPorCanal;//por camada tamPorCanal
                    cbmp2[j, i] = Color.FromArgb(
                        vtCRGBCoresSeguras[pos].R,
                        vtCRGBCoresSeguras[pos].G,
                        vtCRGBCoresSeguras[pos].B);
                    pos += tamPorCanal;
                    cbmp3[j, i] = Color.FromArgb(
                        vtCRGBCoresSeguras[pos].R,
                        vtCRGBCoresSeguras[pos].G,
                        vtCRGBCoresSeguras[pos].B);
                    pos += tamPorCanal;
                    cbmp4[j, i] = Color.FromArgb(
                        vtCRGBCoresSeguras[pos].R,
                        vtCRGBCoresSeguras[pos].G,
                        vtCRGBCoresSeguras[pos].B);
                    pos += tamPorCanal;
                    cbmp5[j, i] = Color.FromArgb(
                        vtCRGBCoresSeguras[pos].R,
                        vtCRGBCoresSeguras[pos].G,
                        vtCRGBCoresSeguras[pos].B);
                    pos += tamPorCanal;
                    cbmp6[j, i] = Color.FromArgb(
                        vtCRGBCoresSeguras[pos].R,
                        vtCRGBCoresSeguras[pos].G,
                        vtCRGBCoresSeguras[pos].B);
                }
            }
            this.Text = "Juntando os bitmaps...";
            // The output is 120×6 = 720 pixels wide and 80×6 = 480 high.
            int wdtReferencia = 120;
            int altReferencia = 80;
            CBitmap cbmpFinal = new CBitmap((wdtReferencia * cbmp1.Width),
                (altReferencia * cbmp1.Height));
            int localHor, localVer;
            Color col;            
            int Largura = cbmp1.Width;
            //mosaico de tiles 3 por 2
            int escala = 3;//3 * 2 linhas e colunas
            int hmax = cbmpFinal.Height;
            int wmax = cbmpFinal.Width;
            // `mosaicoLinha` = 480/2 = 240 and `mosaicoColuna` = 720/3 = 240, so the output holds
            // six 240×240 tiles: bitmaps 1 to 3 on top, 4 to 6 below.
            int mosaicoLinha = hmax / (escala - 1);
            int mosaicoColuna = wmax / escala;
            for (i = 0; i < cbmpFinal.Height; i++) {
                    for (j = 0; j < cbmpFinal.Width; j++) {
                        if (i < mosaicoLinha) {
                            // Nearest-neighbour enlargement: the cell index is `(i*6)/239`, so
                            // rows 0 to 39 map to 0 and row 40 to 1. Row 239 gives 6, which the
                            // clamp on the next line turns into 5.
                            localVer = (i * Largura) / (mosaicoLinha - 1);
                            localVer = (localVer >= Largura) ? Largura - 1 : localVer;
                            if (j < mosaicoColuna) {
                                localHor = (j * Largura) / (mosaicoColuna - 1);
                                localHor = (localHor >= Largura) ? Largura - 1 : localHor;
                                col = cbmp1[localHor, localVer];
                            } else if (j < 2*mosaicoColuna) {
                                localHor = ((j - mosaicoColuna) * Largura) / (mosaicoColuna - 1);
                                localHor = (localHor >= Largura) ? Largura - 1 : localHor;
                                col = cbmp2[localHor, localVer];
                            } else {
                                localHor = ((j - 2 * mosaicoColuna) * Largura) / (mosaicoColuna - 1);
                                localHor = (localHor >= Largura) ? Largura - 1 : localHor;
                                col = cbmp3[localHor, localVer];
                            }
                        }else {
                            // Lower tiles subtract `mosaicoLinha` first, so row 240 maps back to
                            // cell 0 of bitmaps 4 to 6.
                            localVer = ((i - mosaicoLinha) * Largura) / (mosaicoLinha - 1);
                            localVer = (localVer >= Largura) ? Largura - 1 : localVer;
                            if (j < mosaicoColuna) {
                                localHor = (j * Largura) / (mosaicoColuna - 1);
                                localHor = (localHor >= Largura) ? Largura - 1 : localHor;
                                col = cbmp4[localHor, localVer];
                            } else if (j < 2*mosaicoColuna) {
                                localHor = ((j - mosaicoColuna) * Largura) / (mosaicoColuna - 1);
                                localHor = (localHor >= Largura) ? Largura - 1 : localHor;
                                col = cbmp5[localHor, localVer];
                            } else {
                                localHor = ((j - 2 * mosaicoColuna) * Largura) / (mosaicoColuna - 1);
                                localHor = (localHor >= Largura) ? Largura - 1 : localHor;
                                col = cbmp6[localHor, localVer];
                            }
                        }
                        // `col` is always set by one of the six branches, so every output pixel is
                        // written.
                        cbmpFinal[j, i] = col;
                    }
            }
            return cbmpFinal;
        }

        //cria o bmp a partir de um txt, dimensões em fclf
        public CBitmap CriaProcessaBMP_Fclf(FormaCLF fclf, string strNomeCompletoArquivoEntradaTXT)
        {
            // After the busy state is set, the current title is stored in the shared `strPadrao`,
            // which the wrappers later pass to their restore and save calls.
            this.AtualizaJanelaEFixaCursorEspera(strExecucao);
            strPadrao = this.Text;
            // `ToPointWPF` supplies the two dimensions for reading the text file as a bitmap.
            System.Windows.Point pt2d = fclf.ToPointWPF();
            return CBitmap.ToCBitmap(pt2d, strNomeCompletoArquivoEntradaTXT);
        }

        /// <summary>
        /// Copies the image into a square whose side is a power of two and returns the Fourier
        /// spectrum as a new bitmap.
        /// </summary>
        public CBitmap ImagemEspectroFurierSelrelia(CBitmap cbmpEntrada)
        {
            this.AtualizaJanelaEFixaCursorEspera(strExecucao);
            // The square side comes from the larger dimension; for a 300×200 image it starts at
            // 300 and, not being a power of two, becomes 2 raised to `CFourier.Logfourier2(300)`.
            int maxWH = cbmpEntrada.Width > cbmpEntrada.Height ? cbmpEntrada.Width : cbmpEntrada.Height;//retorna tamanho potência de 2
            if (!CFourier.Potencia2(maxWH)) 
                maxWH = (int)Math.Pow(2, CFourier.Logfourier2(maxWH));
            CBitmap cbmpFinal = new CBitmap(0, new Size(maxWH, maxWH));
            // The input is added into the new square bitmap before conversion, so the spectrum is
            // computed on the padded size.
            CBitmap.Adicao(cbmpEntrada, cbmpFinal);
            MatrixR mtrInput = cbmpFinal.ToMatrixR();
            MatrixR mtrOutput = CFourier.EspectroFourier(mtrInput);
            return new CBitmap(mtrOutput);
        }

        //processamento demorado: mostrando barra
        public CBitmap ImagemPseudocolorida_Fclf(FormaCLF fclf, CBitmap cbmpEntrada)
        {
            this.AtualizaJanelaEFixaCursorEspera(strExecucao);
            // The loop below runs through `numIntervalos` inclusive, so 4 intervals give 5 colour
            // rows labelled 1 to 5.
            int numIntervalos = fclf.ToInt();
            ArrayList arrPalhetaImg = new ArrayList(numIntervalos + 1);
            VtCores cores = RgbColor.TabelaCoresSistema();
            CBitmap bitmap = null;
            int randcor;
            for (int i = 0; i <= numIntervalos; i++) {
                // `Next(0, 256)` yields 0 to 255, so the system colour table must hold at least
                // 256 entries.
                randcor = RandomGenerator.randNativo.Next(0, 256);
                arrPalhetaImg.Add(new CLinhaWF(new string[] { String.Format("Cor para o {0}o Intervalo", i + 1),
                cores[randcor].R.ToString(),cores[randcor].G.ToString(),cores[randcor].B.ToString() }));
            }
            // The normal cursor is restored so the palette can be edited; the wait cursor returns
            // only if the user confirms.
            this.Cursor = Cursors.Default;
            Planilha palhetaImg = new Planilha(this.Icon, arrPalhetaImg, this.Text,
            new string[] { "", "", "", "" }, new int[] { 40, 20, 20, 20 });
            palhetaImg.ShowDialog();
            if (palhetaImg.bCalcular) {
                this.AtualizaJanelaEFixaCursorEspera(strExecucao);
                bitmap = cbmpEntrada.ImagemPseudocolorida_PlhPoint3DCollection(palhetaImg);
            }
            // Returns null when the palette form is cancelled, which callers must check.
            return bitmap;
        }

        //processamento demorado: mostrando barra
        public CBitmap ImagemPseudocoloridaMapa_Fclf(FormaCLF fclf, CBitmap cbmpEntrada)
        {
            this.AtualizaJanelaEFixaCursorEspera(strExecucao);
            int numIntervalos = fclf.ToInt();
            ArrayList arrPalhetaImg = new ArrayList(numIntervalos + 1);
            VtCores cores = RgbColor.TabelaCoresSistema();
            CBitmap bitmap = null;
            int randcor;
            // This loop is exclusive, so 4 intervals give 4 id rows plus the fixed row added after
            // it. Each row has five cells: label, id, R, G, B, and the id is the same random
            // number used to pick the colour.
            for (int i = 0; i < numIntervalos; i++) {
                randcor = RandomGenerator.randNativo.Next(0, 256);
                arrPalhetaImg.Add(new CLinhaWF(new string[] { string.Format("{0}o Id Mapeado e sua Cor",
                i + 1), randcor.ToString(), cores[randcor].R.ToString(), cores[randcor].G.ToString(),
                cores[randcor].B.ToString()}));
            }
            // The last row covers all other ids with a dash in the id cell and colour 0, 0, 255.
            arrPalhetaImg.Add(new CLinhaWF(new string[] { "Cor para os demais Ids", "-", "0", "0", "255" }));
            Planilha palhetaImg = new Planilha(this.Icon, arrPalhetaImg,
                new AxisLabels3D(this.Text, "Mapeamento de Ids Conhecidos"), new string[] { "", "", "", "", "" },
                new int[] { 40, 15, 15, 15, 15 });
            palhetaImg.ShowDialog();
            // The palette form result goes straight to the mapping call; on cancel, null is
            // returned.
            if (palhetaImg.bCalcular) bitmap = cbmpEntrada.ImagemPseudocoloridaMapa_PlhPoint3DCollection(palhetaImg);
            return bitmap;
        }

        //processamento razoavelmente demorado
        public CFantomaSGI EliminaCurvas(CFantomaSGI fanEntrada)
        {
            // For each slice and column, removes the leading zero values and moves the rest to row
            // 0. For example, a column 0,0,5,0,7 becomes 5,0,7 followed by whatever the new
            // phantom holds. Zeros after the first non-zero value are kept.
            this.AtualizaJanelaEFixaCursorEspera(strExecucao);
            CFantomaSGI fanComCorte = new CFantomaSGI(fanEntrada.Size);
            for (int fatia = 0; fatia < fanEntrada.Fatias; fatia++) {
                for (int coluna = 0; coluna < fanEntrada.Colunas; coluna++) {
                    int linha = 0;
                    // The bound is checked only after each step, so a column of all zeros ends
                    // with `linha` equal to `Linhas` and is skipped below.
                    while (fanEntrada[fatia, linha, coluna] == 0) {
                        linha++;
                        if (!(linha < fanEntrada.Linhas)) {
                            break;
                        }
                    }
                    if (linha < fanEntrada.Linhas) {//a partir desse indice, fan[] deixa de ser zero
                        // Collects every value from the first non-zero row to the bottom, in
                        // order.
                        List<byte> lstIdentificadores = new List<byte>();
                        while (linha < fanEntrada.Linhas) {//assim, obtem apenas os pontos a partir do primeiro diferente de zero
                            lstIdentificadores.Add(fanEntrada[fatia, linha, coluna]);
                            linha++;
                        }
                        linha = 0;
                        //ja tem os pontos, agora copia-os para o inicio da coluna
                        while (linha < lstIdentificadores.Count) {
                            fanComCorte[fatia, linha, coluna] = lstIdentificadores[linha];
                            linha++;
                        }
                    }
                }
            }
            return fanComCorte;
        }

        //processamento demorado: mostrando barra
        public CFantomaSGI SeparaConteudosEContornosOrgaos_Plh(Planilha plh, CFantomaSGI fanEntrada)
        {
            // Spreadsheet column 0 gives `ids` and column 1 gives `identificadores`; the two
            // arrays are paired by index.
            this.AtualizaJanelaEFixaCursorEspera(strExecucao);
            this.Text = "Obtendo os paralelepípedos que contêm os órgãos/tecidos...";
            byte[] ids, identificadores;
            CConverteWF.ToArray1DByte(plh, 0, out ids, 1, out identificadores);
            CFantomaSGI fanComConteudoContorno = fanEntrada.Clone();
            // The clone is relabelled with both arrays before volumes are searched, so `ObtemVois`
            // sees the relabelled phantom.
            fanComConteudoContorno = fanComConteudoContorno.TrocaArrayIdsPorArrayIds(
                identificadores, ids);//conjunto dos ids dados para correção
            SortedList<byte, VolumeOfInterest> booleanVois = fanComConteudoContorno.ObtemVois(ids, 0);
            // `booleanVois.Values` are in ascending key order, so `ids[i]` and `Values[i]`
            // describe the same organ only when the table lists ids in ascending order. Each pass
            // reassigns the result, so changes accumulate.
            for (int i = 0; i < booleanVois.Count; i++) {
                this.Text = String.Format("Separando conteúdo de contorno do {0}º de {1} órgãos...", i + 1, booleanVois.Count);
                fanComConteudoContorno = fanComConteudoContorno.SeparaConteudoEContornoOrgao(ids[i], identificadores[i], booleanVois.Values[i]);
            }
            return fanComConteudoContorno;
        }

        //processamento demorado: mostrando barra
        public CFantomaSGI SeparaOrgaosDuasPartes_Plh(Planilha plh, CListString listaIdsVolsLocalizacoesFantoma,
            
            CFantomaSGI fanEntrada)
        {
            this.AtualizaJanelaEFixaCursorEspera(strExecucao);
            this.Text = "Obtendo os paralelepípedos que contêm os Ids Superiores dos órgãos/tecidos...";
            byte[] idsTransicao, idsCorrecao;
            double[] porcentagens;
            // Three columns are read: transition ids, correction ids and per-row percentages.
            CConverteWF.ToArray1DByte(plh, 0, out idsTransicao, 1, out idsCorrecao, 2, out porcentagens);
            CFantomaSGI fan = fanEntrada.Clone();
            // Volumes are located on the clone by correction id, using tab-separated entries from
            // `listaIdsVolsLocalizacoesFantoma`.
            SortedList<byte, VolumeOfInterest> booleanVois = fan.ObtemVois(idsCorrecao, CStringMistas.cTabulacao, listaIdsVolsLocalizacoesFantoma);
            string strDivisaoOrgao = "Separando o órgão/tecido com id = {0} em duas partes:   {1} de {2} ajustes...";
            byte id;
            for (int i = 0; i < booleanVois.Count; i++) {
                id = idsCorrecao[i];
                this.Text = string.Format(strDivisaoOrgao, id, i + 1, booleanVois.Count);
                // The split is called on `fanEntrada`, not `fan`; `fan` goes in by `ref` and also
                // takes the return value. The shared `RandomGenerator.randNativo` drives the
                // random choices.
                fan = fanEntrada .SeparaOrgaoEmDuasPartesDetMC(idsTransicao[i], id, porcentagens[i], booleanVois.Values[i],
                    RandomGenerator.randNativo, ref fan);
            }
            return fan;
        }

        //processamento demorado: mostrando barra
        public CFantomaSGI AjustaConteudosEContornosOrgaos_Plh(Planilha plh, CListString listaIdsVolsLocalizacoesFantoma,
            CFantomaSGI fanEntrada)
        {
            this.AtualizaJanelaEFixaCursorEspera(strExecucao);
            this.Text = "Obtendo os paralelepípedos que contêm os contornos dos órgãos/tecidos...";
            byte[] ids, idsCorrecao;
            double[] probabilidades;
            CPoint3DCollection pts;
            // Four outputs are read here: ids, correction ids, probabilities and one point set per
            // row.
            CConverteWF.ToArray1DByte(plh, 0, out ids, 1, out idsCorrecao, 2,out probabilidades, out pts);
            CFantomaSGI fanAjustado = fanEntrada.Clone();
            SortedList<byte, VolumeOfInterest> booleanVois = fanAjustado.ObtemVois(idsCorrecao, CStringMistas.cTabulacao,
                listaIdsVolsLocalizacoesFantoma);
            string strAdicaoId = "Ajustando o contorno do órgão/tecido com id = {0}:   {1} de {2} ajustes...";
            byte id;
            for (int i = 0; i < booleanVois.Count; i++) {
                id = idsCorrecao[i];
                this.Text = string.Format(strAdicaoId, id, i + 1, booleanVois.Count);
                // Same pattern as the split: called on `fanEntrada` with the accumulating clone by
                // `ref`, with row `i`'s points converted to a byte array.
                fanAjustado = fanEntrada.AjustaConteudoEContornoOrgaoMC(
               ids[i], id, CConverteWPF.ToArray1DByte(pts[i]), probabilidades[i], booleanVois.Values[i],
               RandomGenerator.randNativo, ref fanAjustado);
            }
            return fanAjustado;
        }

        //processamento rápido sem barra
        public CFantomaSGI AdicionaUmaCamadaDeVoxelsNOrgaos_Plh(Planilha plh, CListString listaIdsVolsLocalizacoesFantoma,
            CFantomaSGI fanEntrada)
        {
            this.AtualizaJanelaEFixaCursorEspera(strExecucao);
            this.Text = "Obtendo os paralelepípedos que contêm os contornos dos órgãos/tecidos...";
            byte[] ids;
            CPoint3DCollection pts;
            // Only ids and point sets are read; the ids both select the volumes and label the
            // progress text.
            CConverteWF.ToArray1DByte(plh, 0, out ids, out pts);
            CFantomaSGI fanAjustado = fanEntrada.Clone();
            SortedList<byte, VolumeOfInterest> booleanVois = fanAjustado.ObtemVois(ids, CStringMistas.cTabulacao,listaIdsVolsLocalizacoesFantoma);
            string strAdicaoId = "Adicionando contorno ao órgão/tecido com id = {0}:  {1} de {2} adições...";
            byte id;
            for (int i = 0; i < booleanVois.Count; i++) {
                id = ids[i];
                this.Text = string.Format(strAdicaoId, id, i + 1, booleanVois.Count);
                // Each pass adds a layer for one id, again calling on `fanEntrada` with
                // `fanAjustado` by `ref`.
                fanAjustado = fanEntrada.AdicionaUmaCamadaDeVoxelsNOrgaos(
               id, CConverteWPF.ToArray1DByte(pts[i]), booleanVois.Values[i], ref fanAjustado);
            }
            return fanAjustado;
        }

        //processamento demorado: mostrando barra
        public void CriaImagensComponentes(string strNomeCompletoArquivoEntradaBMP,
            fdToArray1DCBmp_CBmp fdi1,
            fdToVoid_StrArray1DCBmp fdi2)//não usa envelope para modificar o bitmap original
        {
            // `fdi1` receives a freshly loaded bitmap and returns the component images; `fdi2`
            // then gets the original path together with that array.
            this.AtualizaJanelaEFixaCursorEspera(strExecucao);
            CBitmap[] vtcbmp;
            vtcbmp = fdi1(new CBitmap(strNomeCompletoArquivoEntradaBMP));
            fdi2(strNomeCompletoArquivoEntradaBMP, vtcbmp);
        }

        //processamento razoável rápido, sem barra
        public void CriaCuboCoresESalvaComponentesHSI(AxisLabels3D []vtszs3_DlgLeg00_JanExecucaoPadraoFim)
        {
            // This legend variant goes with both formatted strings; `strFormatadaFim` is filled
            // with `strRepresentacao` at the end.
            CriaLegsJan_strFormatadaExecucao_strFormatadaFim(vtszs3_DlgLeg00_JanExecucaoPadraoFim[1]);
            string strNomeCompletoBMP;
            string strRepresentacao;
            // The save dialog returns the path and also sets `strRepresentacao` through the out
            // parameter.
            strNomeCompletoBMP = CFantomaRGB.ObtemNomeCompletoArquivoRGB_Save(vtszs3_DlgLeg00_JanExecucaoPadraoFim[0].STRColunas,
                out strRepresentacao);
            // The colour cube is built for that path, and its HSI components are then saved.
            CFantomaRGB fanCuboCores = CFantomaRGB.ToCFantomaRGB_CuboCores(strNomeCompletoBMP);
            fanCuboCores.SalvaComponentesHSI();
            RestabelecePadraoFechaAplicativoWF(strPadrao, string.Format(strFormatadaFim,strRepresentacao));
        }

        //processamento razoável sem barra
        public void CriaESalvaMicroCT_Octante8(string strNomeCompletoArquivoEntradaSGI, string strNomeCompletoArquivoSaidaSGI)
        {
          // Assembles a full volume from one octant. Mirror the columns and join the two halves.
          // Rotate that face 180° about z, mirror it again, and join it above the face along
          // lines. Finally rotate the result 180° about x and join along slices. Each step reuses
          // the reassigned `face`, so the order matters.
          this.AtualizaJanelaEFixaCursorEspera(strExecucao);
          CFantomaSGI fanEsq = new CFantomaSGI(strNomeCompletoArquivoEntradaSGI);
          CFantomaSGI fanDir = fanEsq.InverterDimensao(EnumNomesDimensoesFantoma.Colunas);
          CFantomaSGI face = CFantomaSGI.JustapoeFace(EnumNomesDimensoesFantoma.Colunas, fanEsq, fanDir);
          CFantomaSGI superior = face.RotacaoOrtogonal(new System.Windows.Media.Media3D.Point3D(0, 0, 180));
          superior = superior.InverterDimensao(EnumNomesDimensoesFantoma.Colunas);
          face = CFantomaSGI.JustapoeFace(EnumNomesDimensoesFantoma.Linhas, superior, face);
          CFantomaSGI inferior = face.RotacaoOrtogonal(new System.Windows.Media.Media3D.Point3D(180, 0, 0));          
          CFantomaSGI microct = CFantomaSGI.JustapoeFace(EnumNomesDimensoesFantoma.Fatias, inferior, face);
          microct.SalvaSGI(strNomeCompletoArquivoSaidaSGI);
        }
    }
}
