/*
 * Launches the image and volume tools and runs the math plugins that operate on SGI stacks and
 * bitmaps. The ProcessaESalvaSGI and ProcessaSGIESalva* workflows follow one sequence: call
 * CriaLegsJan with element 0 of the label array, gather parameters in modal FormaCLF and/or
 * Planilha dialogs, pass them to the supplied delegate, then save the resulting CFantomaSGI or
 * CBitmap using the shared strPadrao and strFim strings. The FormasWF_RENVOTRA overloads and
 * FormasWPF_RENVOTRA choose a tool window from an enum value and open it non-modally. The plugin
 * region provides 3D mask operations, dispatched by name through sortedOperacaoMascara3D, along
 * with pixel-count reports and chained filter pipelines that report progress through the form's
 * Text and Cursor.
 */
#region Using Directives

using System;
using System.Collections.Generic;

using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Windows.Media.Media3D;
#endregion Using Directives



namespace QualaLor
{
    public partial class CForm : Form
    {
        /// <summary>
        /// The SGI save name is requested before the spreadsheet opens. If that name is null or
        /// empty, the method does nothing more. The label array needs at least two entries: entry 0
        /// goes to CriaLegsJan and entry 1 labels the Planilha. The delegate runs only when the
        /// spreadsheet dialog sets bCalcular. Its volume is then handed to RestabeleceSalvaSGI
        /// together with the chosen file name.
        /// </summary>
        public void ProcessaESalvaSGI(AxisLabels3D[] vtszs3_JanExecucaoPadraoFim_PlhLegJanTab, string[,] mts2d_Plh, string[] strsNomesColunas, PhantomSgiFromSpreadsheet fd)
        {
            CriaLegsJan(vtszs3_JanExecucaoPadraoFim_PlhLegJanTab[0]);
            string strNomeCompletoArquivoSGI_Save = CFantomaSGI.ObtemNomeCompletoArquivoSGI_Save();
            if (CStringMistas.EStringNaoNulaENaoVazia(strNomeCompletoArquivoSGI_Save))
            {
                Planilha plh = new Planilha(Icon, mts2d_Plh, vtszs3_JanExecucaoPadraoFim_PlhLegJanTab[1], strsNomesColunas);
                plh.ShowDialog();
                if (plh.bCalcular)
                {
                    CFantomaSGI volSaida = fd(plh);
                    volSaida.RestabeleceSalvaSGI(this, strPadrao, strNomeCompletoArquivoSGI_Save, strFim);
                }
                else return;
            }
        }
        /// <summary>
        /// The CLF dialog runs first, then the spreadsheet, and both must set bCalcular before the
        /// delegate runs. The label array needs at least three entries: 0 for CriaLegsJan, 1 for
        /// the CLF dialog and 2 for the spreadsheet. Cancelling the spreadsheet ends the method
        /// silently without saving.
        /// </summary>
        public void ProcessaESalvaSGI(AxisLabels3D[] vtszs3_JanExecucaoPadraoFim_FclfLegLabelValor_PlhLegJanTab0, string[,] mts2d_Plh, string[] strsNomesColunas, PhantomSgiFromClfAndSpreadsheet fd)
        {
            CriaLegsJan(vtszs3_JanExecucaoPadraoFim_FclfLegLabelValor_PlhLegJanTab0[0]);
            string strNomeCompletoArquivoSGI_Save = CFantomaSGI.ObtemNomeCompletoArquivoSGI_Save();
            if (CStringMistas.EStringNaoNulaENaoVazia(strNomeCompletoArquivoSGI_Save))
            {
                FormaCLF fclf = new FormaCLF(Icon, vtszs3_JanExecucaoPadraoFim_FclfLegLabelValor_PlhLegJanTab0[1]);
                fclf.ShowDialog();
                if (fclf.bCalcular)
                {
                    // Only the STRColunas and STRLinhas parts of entry 2 are carried into a fresh
                    // AxisLabels3D for the spreadsheet.
                    AxisLabels3D szs3_JanPlhLegJan = new AxisLabels3D(vtszs3_JanExecucaoPadraoFim_FclfLegLabelValor_PlhLegJanTab0[2].STRColunas, vtszs3_JanExecucaoPadraoFim_FclfLegLabelValor_PlhLegJanTab0[2].STRLinhas);
                    Planilha plh = new Planilha(Icon, mts2d_Plh, szs3_JanPlhLegJan, strsNomesColunas);
                    plh.ShowDialog();
                    if (plh.bCalcular)
                    {
                        // The window is switched to the strExecucao state only after both dialogs
                        // are accepted, just before the delegate does its work.
                        AtualizaJanelaEFixaCursorEspera(strExecucao);
                        CFantomaSGI volSaida = fd(fclf, plh);
                        volSaida.RestabeleceSalvaSGI(this, strPadrao, strNomeCompletoArquivoSGI_Save, strFim);
                    }
                }
                else return;
            }
        }
        /// <summary>
        /// Follows the same CLF-then-spreadsheet flow as the previous overload. The only difference
        /// is that ptr3dJanTextBoxLabel is forwarded to the FormaCLF constructor.
        /// </summary>
        public void ProcessaESalvaSGI(Point3D ptr3dJanTextBoxLabel, AxisLabels3D[] vtszs3_JanExecucaoPadraoFim_FclfLegLabelValor_PlhLegJanTab0, string[,] mts2d_Plh, string[] strsNomesColunas, PhantomSgiFromClfAndSpreadsheet fd)
        {
            CriaLegsJan(vtszs3_JanExecucaoPadraoFim_FclfLegLabelValor_PlhLegJanTab0[0]);
            string strNomeCompletoArquivoSGI_Save = CFantomaSGI.ObtemNomeCompletoArquivoSGI_Save();
            if (CStringMistas.EStringNaoNulaENaoVazia(strNomeCompletoArquivoSGI_Save))
            {
                FormaCLF fclf = new FormaCLF(Icon, ptr3dJanTextBoxLabel, vtszs3_JanExecucaoPadraoFim_FclfLegLabelValor_PlhLegJanTab0[1]);
                fclf.ShowDialog();
                if (fclf.bCalcular)
                {
                    AxisLabels3D szs3_JanPlhLegJan = new AxisLabels3D(vtszs3_JanExecucaoPadraoFim_FclfLegLabelValor_PlhLegJanTab0[2].STRColunas, vtszs3_JanExecucaoPadraoFim_FclfLegLabelValor_PlhLegJanTab0[2].STRLinhas);
                    Planilha plh = new Planilha(Icon, mts2d_Plh, szs3_JanPlhLegJan, strsNomesColunas);
                    plh.ShowDialog();
                    if (plh.bCalcular)
                    {
                        AtualizaJanelaEFixaCursorEspera(strExecucao);
                        CFantomaSGI volSaida = fd(fclf, plh);
                        volSaida.RestabeleceSalvaSGI(this, strPadrao, strNomeCompletoArquivoSGI_Save, strFim);
                    }
                }
                else return;
            }
        }
        /// <summary>
        /// Follows the spreadsheet-only flow of the first overload. boolvalor is passed unchanged
        /// to the delegate alongside the accepted Planilha.
        /// </summary>
        public void ProcessaESalvaSGI(bool boolvalor, AxisLabels3D[] vtszs3_JanExecucaoPadraoFim_PlhLegJanTab0, string[,] mts2d_Plh, string[] strsNomesColunas, fdToSgi_BoolPlh fd)
        {
            CriaLegsJan(vtszs3_JanExecucaoPadraoFim_PlhLegJanTab0[0]);
            string strNomeCompletoArquivoSGI_Save = CFantomaSGI.ObtemNomeCompletoArquivoSGI_Save();
            if (CStringMistas.EStringNaoNulaENaoVazia(strNomeCompletoArquivoSGI_Save))
            {
                Planilha plh = new Planilha(Icon, mts2d_Plh, vtszs3_JanExecucaoPadraoFim_PlhLegJanTab0[1], strsNomesColunas);
                plh.ShowDialog();
                if (plh.bCalcular)
                {
                    CFantomaSGI volSaida = fd(boolvalor, plh);
                    volSaida.RestabeleceSalvaSGI(this, strPadrao, strNomeCompletoArquivoSGI_Save, strFim);
                }
                else return;
            }
        }

        /// <summary>
        /// No dialog or file-name prompt happens here. If the delegate returns null, the method
        /// stops before RestabeleceSalvaVisualizaImagemTrueColor, so nothing is saved or shown.
        /// Otherwise the bitmap is saved as PNG and displayed centred on the screen.
        /// </summary>
        public void ProcessaSGIESalvaBMP(AxisLabels3D szs3_JanExecucaoPadraoFim, BitmapProducer fd)
        {
            CriaLegsJan(szs3_JanExecucaoPadraoFim);
            CBitmap bmpSaida = fd();
            if(bmpSaida == null) return;
            bmpSaida.RestabeleceSalvaVisualizaImagemTrueColor(this, FormStartPosition.CenterScreen, EnumImageFormat.png, strPadrao, strFim);
        }
        /// <summary>
        /// CriaFclf receives the code 22 and the whole label array. The PNG file name is requested
        /// only after the CLF dialog is accepted, with entry 1's STRColunas passed to the name
        /// chooser. The delegate runs only once a non-empty name exists.
        /// RestabeleceLegendaCursorPadroes(strPadrao) is called between computing and saving.
        /// </summary>
        public void ProcessaSGIESalvaBMP(Point3D ptr3dJanTextBoxLabel, AxisLabels3D[] vtszs3_JanExecucaoPadraoFim_DlgLegFclfLeg0_FclfLabels_FclfValores, BitmapFromClf fd)
        {
            CriaLegsJan(vtszs3_JanExecucaoPadraoFim_DlgLegFclfLeg0_FclfLabels_FclfValores[0]);
            FormaCLF fclf = CriaFclf(22, ptr3dJanTextBoxLabel, vtszs3_JanExecucaoPadraoFim_DlgLegFclfLeg0_FclfLabels_FclfValores);
            fclf.ShowDialog();
            if (fclf.bCalcular)
            {
                string strNomeCompletoArquivoBMP_Save = CBitmap.ObtemNomeCompletoArquivoBMP_Save(EnumImageFormat.png, vtszs3_JanExecucaoPadraoFim_DlgLegFclfLeg0_FclfLabels_FclfValores[1].STRColunas);
                if(CStringMistas.EStringNaoNulaENaoVazia(strNomeCompletoArquivoBMP_Save))
                {
                    CBitmap bmpSaida = fd(fclf);
                    RestabeleceLegendaCursorPadroes(strPadrao);
                    bmpSaida.SalvaVisualizaImagemTrueColor_Str(Icon, FormStartPosition.CenterScreen, ImageFormat.Png, strNomeCompletoArquivoBMP_Save);
                }
            }
        }
        /// <summary>
        /// Same sequence as the previous overload, except the delegate also receives this form
        /// along with the CLF dialog.
        /// </summary>
        public void ProcessaSGIESalvaBMP(Point3D ptr3dJanTextBoxLabel, AxisLabels3D[] vtszs3_JanExecucaoPadraoFim_DlgLegFclfLeg0_FclfLabels_FclfValores, fdToCBmp_CFormFclf fd)
        {
            CriaLegsJan(vtszs3_JanExecucaoPadraoFim_DlgLegFclfLeg0_FclfLabels_FclfValores[0]);
            FormaCLF fclf = CriaFclf(22, ptr3dJanTextBoxLabel, vtszs3_JanExecucaoPadraoFim_DlgLegFclfLeg0_FclfLabels_FclfValores);
            fclf.ShowDialog();
            if (fclf.bCalcular)
            {
                string strNomeCompletoArquivoBMP_Save = CBitmap.ObtemNomeCompletoArquivoBMP_Save(EnumImageFormat.png, vtszs3_JanExecucaoPadraoFim_DlgLegFclfLeg0_FclfLabels_FclfValores[1].STRColunas);
                if (CStringMistas.EStringNaoNulaENaoVazia(strNomeCompletoArquivoBMP_Save))
                {
                    CBitmap bmpSaida = fd(this, fclf);
                    RestabeleceLegendaCursorPadroes(strPadrao);
                    bmpSaida.SalvaVisualizaImagemTrueColor_Str(Icon, FormStartPosition.CenterScreen, ImageFormat.Png, strNomeCompletoArquivoBMP_Save);
                }
            }
        }
        /// <summary>
        /// CriaFclf is built with code 21. Once the dialog is accepted, the text file name returned
        /// by ObtemNomeCompletoArquivoTexto_Save goes straight to the delegate, and
        /// RestabelecePadraoFechaAplicativoWF runs afterwards.
        /// </summary>
        public void ProcessaSGIESalvaTXT(AxisLabels3D[] vtszs3_JanExecucaoPadraoFim_FclfLegLabelValor, fdToVoid_FclfStr fd)
        {
            CriaLegsJan(vtszs3_JanExecucaoPadraoFim_FclfLegLabelValor[0]);
            FormaCLF fclfCamada = CriaFclf(21, vtszs3_JanExecucaoPadraoFim_FclfLegLabelValor);
            fclfCamada.ShowDialog();
            if (fclfCamada.bCalcular)
            {
                fd(fclfCamada, CStringWF.ObtemNomeCompletoArquivoTexto_Save(EnumTextFormat.txt));
                RestabelecePadraoFechaAplicativoWF(strPadrao, strFim);
            }
        }
        /// <summary>
        /// Only CortarVolumeSGI is handled, and any other enum value does nothing. The constructor
        /// taking the flag is used only when boolValor is true. The window is shown only if
        /// bRealizarCorte is set after construction.
        /// </summary>
        public void FormasWF_RENVOTRA(bool boolValor, EnumMinhasJanelasWF enumMinhaJanelaWF)
        {
            if (enumMinhaJanelaWF == EnumMinhasJanelasWF.CortarVolumeSGI)
            {
                CortarVolumeSGI cortarVolSGI = boolValor ? new CortarVolumeSGI(Icon, boolValor) : new CortarVolumeSGI(Icon); 
                if(cortarVolSGI.bRealizarCorte) cortarVolSGI.Show();
            }
        }
        /// <summary>
        /// The Histogramas instance is constructed for either of the two histogram values, but it
        /// is neither stored nor shown here.
        /// </summary>
        public void FormasWF_RENVOTRA(bool boolValor1, bool boolValor2, EnumMinhasJanelasWF enumMinhaJanelaWF)
        {
            if (enumMinhaJanelaWF == EnumMinhasJanelasWF.Histogramas || enumMinhaJanelaWF == EnumMinhasJanelasWF.Histogramas_FD)
                new Histogramas(Icon, boolValor1, boolValor2, enumMinhaJanelaWF);
        }
        /// <summary>
        /// szs4_DlgLegJanExecucaoPadraoFim is overwritten before the enum is checked, so even
        /// values other than CortarArea change that shared field before the method returns.
        /// </summary>
        public void FormasWF_RENVOTRA(bool bUsarMouse, ChartAxisTitles szs2_DlgLegJanLeg, EnumMinhasJanelasWF enumMinhaJanelaWF)
        {
            szs4_DlgLegJanExecucaoPadraoFim = new DimensionNames4D(szs2_DlgLegJanLeg);
            CForm janela;
            if (enumMinhaJanelaWF == EnumMinhasJanelasWF.CortarArea) janela = new CortarArea(bUsarMouse, Icon);
            else return;
            janela.Show();
        }
        /// <summary>
        /// The shared szs4_DlgLegJanExecucaoPadraoFim is built from entry 0's STRColunas and all of
        /// entry 1, before the dialog opens. The CLF dialog uses code 12. Only the two
        /// volume-cutting values open a window, and each receives the accepted dialog.
        /// </summary>
        public void FormasWF_RENVOTRA(EnumMinhasJanelasWF enumMinhaJanelaWF, AxisLabels3D[] vtszs3_DlgLegFclfLeg0_JanExecucaoPadraoFim_FclfLabels_FclfValores)
        {
            szs4_DlgLegJanExecucaoPadraoFim = new DimensionNames4D(vtszs3_DlgLegFclfLeg0_JanExecucaoPadraoFim_FclfLabels_FclfValores[0].STRColunas, vtszs3_DlgLegFclfLeg0_JanExecucaoPadraoFim_FclfLabels_FclfValores[1]);
            FormaCLF fclfLeg = CriaFclf(12, vtszs3_DlgLegFclfLeg0_JanExecucaoPadraoFim_FclfLabels_FclfValores);
            fclfLeg.ShowDialog();
            if (fclfLeg.bCalcular)
            {
                CForm janela;
                if (enumMinhaJanelaWF == EnumMinhasJanelasWF.CortarVolumeBIN) janela = new CortarVolumeBIN(Icon, fclfLeg);
                else if (enumMinhaJanelaWF == EnumMinhasJanelasWF.CortarVolumeSGI) janela = new CortarVolumeSGI(Icon, fclfLeg);
                else return;
                janela.Show();
            }
        }
        /// <summary>
        /// The comparisons are tested top to bottom and the first match creates the window.
        /// VisualizarDICOM is the only case built without the icon. Any value not listed returns
        /// without opening anything.
        /// </summary>
        public void FormasWF_RENVOTRA(EnumMinhasJanelasWF enumMinhaJanelaWF)
        {
            CForm janela;
            if (enumMinhaJanelaWF == EnumMinhasJanelasWF.EqualizacaoFuncao) janela = new EqualizacaoFuncao(Icon);
            else if (enumMinhaJanelaWF == EnumMinhasJanelasWF.EstatisticaBinaria) janela = new EstatisticaBinaria(Icon);
            else if (enumMinhaJanelaWF == EnumMinhasJanelasWF.MainForm_ImageArithmetic) janela = new MainForm_ImageArithmetic(Icon);
            else if (enumMinhaJanelaWF == EnumMinhasJanelasWF.MainForm_ImageEdgeDetection) janela = new MainForm_ImageEdgeDetection(Icon);
            else if (enumMinhaJanelaWF == EnumMinhasJanelasWF.ImagemPseudocolorida_ModuloSeno) janela = new ImagemPseudocolorida_ModuloSeno(Icon);
            else if (enumMinhaJanelaWF == EnumMinhasJanelasWF.NGraficosFDA) janela = new NGraficosFDA(Icon);
            else if (enumMinhaJanelaWF == EnumMinhasJanelasWF.PerfilTonsCinza) janela = new PerfilTonsCinza(Icon);
            else if (enumMinhaJanelaWF == EnumMinhasJanelasWF.PerfilTonsCinzaRGB) janela = new PerfilTonsCinzaRGB(Icon);
            else if (enumMinhaJanelaWF == EnumMinhasJanelasWF.PerfilMediaTonsCinzaRGB) janela = new PerfilMediaTonsCinzaRGB(Icon);
            else if (enumMinhaJanelaWF == EnumMinhasJanelasWF.TransformacoesCT) janela = new TransformacoesCT(Icon);
            else if (enumMinhaJanelaWF == EnumMinhasJanelasWF.TransformacoesRGB) janela = new TransformacoesRGB(Icon);
            else if (enumMinhaJanelaWF == EnumMinhasJanelasWF.TrocarRegioes) janela = new TrocarRegioes(Icon);
            else if (enumMinhaJanelaWF == EnumMinhasJanelasWF.CortarVolumeSGI) janela = new CortarVolumeSGI(Icon);
            else if (enumMinhaJanelaWF == EnumMinhasJanelasWF.CortarVolumeBIN) janela = new CortarVolumeBIN(Icon);
            else if (enumMinhaJanelaWF == EnumMinhasJanelasWF.CortarVolumeRGB) janela = new CortarVolumeRGB(Icon);
            else if (enumMinhaJanelaWF == EnumMinhasJanelasWF.EstudosCamadaVoxels) janela = new EstudosCamadaVoxels(Icon);
            else if (enumMinhaJanelaWF == EnumMinhasJanelasWF.ConvertBinarioToTxt) janela = new ConvertBinaryTxt(Icon);
            else if (enumMinhaJanelaWF == EnumMinhasJanelasWF.MainForm_ImageToIcon) janela = new MainForm_ImageToIcon(Icon);
            else if (enumMinhaJanelaWF == EnumMinhasJanelasWF.MainForm_ImageArithmetic) janela = new MainForm_ImageArithmetic(Icon);
            else if (enumMinhaJanelaWF == EnumMinhasJanelasWF.FiltrosDeEncaixe) janela = new FiltrosDeEncaixe(Icon);
            else if (enumMinhaJanelaWF == EnumMinhasJanelasWF.FiltrosHomomorficos) janela = new FiltrosHomomorficos(Icon);
            else if (enumMinhaJanelaWF == EnumMinhasJanelasWF.FiltrosEspectrais) janela = new FiltrosEspectrais(Icon);
            else if (enumMinhaJanelaWF == EnumMinhasJanelasWF.FiltrosRuidosPeriodicos) janela = new FiltrosRuidosPeriodicos(Icon);
            else if (enumMinhaJanelaWF == EnumMinhasJanelasWF.VisualizarDICOM) janela = new VisualizarDICOM();
            else return;
            janela.Show();
        }
        /// <summary>
        /// Only the ROI value opens RoiSegmentationForm, using the chosen colour-segmentation type.
        /// Every other value returns.
        /// </summary>
        public void FormasWF_RENVOTRA(EnumMinhasJanelasWF enumMinhaJanelaWF, EnumSegmentacaoImagensColoridas enumTipoSegimentacaoColorida)
        {
            CForm janela;
            if (enumMinhaJanelaWF == EnumMinhasJanelasWF.ROI) janela = new RoiSegmentationForm(Icon, enumTipoSegimentacaoColorida);
            else return;
            janela.Show();
        }
        /// <summary>
        /// Works like the previous overload, but also forwards the layout point and labels to
        /// RoiSegmentationForm for its parameter fields.
        /// </summary>
        public void FormasWF_RENVOTRA(EnumMinhasJanelasWF enumMinhaJanelaWF, EnumSegmentacaoImagensColoridas enumTipoSegimentacaoColorida, Point3D ptr3dLargurasJanelaTextBoxLabel, AxisLabels3D szs3_FclfLegLabelValor)
        {
            CForm janela;
            if (enumMinhaJanelaWF == EnumMinhasJanelasWF.ROI) janela = new RoiSegmentationForm(Icon, enumTipoSegimentacaoColorida, ptr3dLargurasJanelaTextBoxLabel, szs3_FclfLegLabelValor);
            else return;
            janela.Show();
        }
        /// <summary>
        /// Only FiltrosMedias is handled, and it receives the selected central-tendency measure.
        /// </summary>
        public void FormasWF_RENVOTRA(EnumMinhasJanelasWF enumMinhaJanelaWF, EnumMedidasTendenciaCentral enumMTCSelecionada)
        {
            CForm janela;
            if (enumMinhaJanelaWF == EnumMinhasJanelasWF.FiltrosMedias) janela = new FiltrosMedias(Icon, enumMTCSelecionada);
            else return;
            janela.Show();
        }
        /// <summary>
        /// Only OperacoesLogicas is handled, and it receives the selected logical operation.
        /// </summary>
        public void FormasWF_RENVOTRA(EnumMinhasJanelasWF enumMinhaJanelaWF, EnumOperacoesLogicas enumOpLogica)
        {
            CForm janela;
            if (enumMinhaJanelaWF == EnumMinhasJanelasWF.OperacoesLogicas) janela = new OperacoesLogicas(Icon, enumOpLogica);
            else return;
            janela.Show();
        }

        /// <summary>
        /// Same as the FiltrosMedias overload above, with the labels forwarded for the filter's
        /// parameter fields.
        /// </summary>
        public void FormasWF_RENVOTRA(EnumMinhasJanelasWF enumMinhaJanelaWF, EnumMedidasTendenciaCentral enumMTCSelecionada, AxisLabels3D szs3_FclfLegLabelValor)
        {
            CForm janela;
            if (enumMinhaJanelaWF == EnumMinhasJanelasWF.FiltrosMedias) janela = new FiltrosMedias(Icon, enumMTCSelecionada, szs3_FclfLegLabelValor);
            else return;
            janela.Show();
        }
        /// <summary>
        /// Each of the three viewers is constructed with the icon and enumVisual, but none is kept
        /// or shown by this method. Other values do nothing.
        /// </summary>
        public void FormasWF_RENVOTRA(EnumMinhasJanelasWF enumMinhaJanelaWF, EnumVisualBMP enumVisual)
        {
            if(enumMinhaJanelaWF == EnumMinhasJanelasWF.VisualizarSGI_IconStrOpenEnum)
                 new VisualizarSGI(Icon, enumVisual); 
            else if(enumMinhaJanelaWF == EnumMinhasJanelasWF.VisualizarBMP_IconStrEnum)
                 new VisualizarBMP(Icon, enumVisual); 
            else if (enumMinhaJanelaWF == EnumMinhasJanelasWF.VisualizarGRAFICO)
                 new VisualizarGRAFICO(Icon, enumVisual);
        }
        /// <summary>
        /// Only the six listed WPF values reach AbreVisualizaMESH, and any other value is ignored.
        /// </summary>
        public void FormasWPF_RENVOTRA(EnumMinhasJanelasWPF enumTipoWPF)
        {
            if (enumTipoWPF == EnumMinhasJanelasWPF.VisualizarMESH_SGI || enumTipoWPF == EnumMinhasJanelasWPF.VisualizarMESH_SGI_ColecaoIDS ||
                enumTipoWPF== EnumMinhasJanelasWPF.VisualizarMESH_SGI_IntervaloIDS || enumTipoWPF == EnumMinhasJanelasWPF.VisualizarMESH_SGI_IntervaloIDSExcetoLista ||
                enumTipoWPF == EnumMinhasJanelasWPF.VisualizarMESH_BIN || enumTipoWPF == EnumMinhasJanelasWPF.VisualizarMESH_MESH) AbreVisualizaMESH(enumTipoWPF);
        }
        #region Plugins Matemáticos

        #region CFantomaSGI

        /// <summary>
        /// The 3x3 variant passes the whole Planilha to Laplaciano3x3, while the 3x3x3 variant
        /// below passes only plh.listaSaida.
        /// </summary>
        public CFantomaSGI Laplaciano3x3_Plh(Planilha plh, CFantomaSGI fanEntrada)
            => fanEntrada.Laplaciano3x3(plh);

        public CFantomaSGI Laplaciano3x3x3_Plh(Planilha plh, CFantomaSGI fanEntrada)
            => fanEntrada.Laplaciano3x3x3(plh.listaSaida);
        /// <summary>
        /// The output has the input's Size. Each voxel where the mask is 0 becomes 0, and all other
        /// voxels keep the input value. For example, mask [0, 5] with input [7, 9] gives [0, 9].
        /// Indexing both stacks by the same i relies on equal NVoxels, which OperacaoMascara3D_Crb
        /// checks.
        /// </summary>
        public CFantomaSGI Mascara3D_Apaga(CFantomaSGI fanEntrada, CFantomaSGI fanMascara)
        {
            CFantomaSGI fanSaida = new CFantomaSGI(fanEntrada.Size);
            for (int i = 0; i < fanSaida.NVoxels; i++)
                fanSaida[i] = fanMascara[i] == 0 ? fanMascara[i] : fanEntrada[i];
            return fanSaida;
        }
        /// <summary>
        /// Asks for a new Id, defaulting to 200, and returns null if the dialog is cancelled.
        /// Otherwise it clones the input and visits voxels that are nonzero in the mask but zero in
        /// the input. Each such voxel is set to the Id only when ContaVizinhos27 on the mask,
        /// queried for value 0 at that index, returns a nonzero count.
        /// </summary>
        public CFantomaSGI Mascara3D_Contorno(CFantomaSGI fanEntrada, CFantomaSGI fanMascara)
        {
            FormaCLF fclfInt = new FormaCLF(Icon, new AxisLabels3D("Máscara 3D", "Id Novo:", "200"));
            fclfInt.ShowDialog();
            CFantomaSGI fanSaida = null;
            if (fclfInt.bCalcular)
            {
                byte B_Id = fclfInt.ToByte();
                fanSaida = fanEntrada.Clone();
                int count;
                for (int i = 0; i < fanSaida.NVoxels; i++)
                    if (fanMascara[i] != 0 && fanEntrada[i] == 0)
                    {
                        count = fanMascara.ContaVizinhos27((byte)0, i);
                        if (count != 0) fanSaida[i] = B_Id;
                    }
            }
            return fanSaida;

        }
        /// <summary>
        /// Asks for the Id the same way and returns null on cancel. Unlike Mascara3D_Contorno it
        /// applies no neighbour test: every voxel that is nonzero in the mask and zero in the input
        /// receives the Id, and all other voxels keep their cloned input values.
        /// </summary>
        public CFantomaSGI Mascara3D_AdicionaIdNovo(CFantomaSGI fanEntrada, CFantomaSGI fanMascara)
        {
            FormaCLF fclfInt = new FormaCLF(Icon, new AxisLabels3D("Máscara 3D", "Id Novo:", "200"));
            fclfInt.ShowDialog();
            CFantomaSGI fanSaida = null;
            if (fclfInt.bCalcular)
            {
                byte B_Id = fclfInt.ToByte();
                fanSaida = fanEntrada.Clone();
                for (int i = 0; i < fanSaida.NVoxels; i++)
                    if (fanMascara[i] != 0 && fanEntrada[i] == 0)
                        fanSaida[i] = B_Id;
            }
            return fanSaida;
        }

        /// <summary>
        /// Chooses one of the three mask operations by matching the selected radio-button legend
        /// against strsNomesOperacoesMascara3D, then applies it to the two stacks.
        /// </summary>
        public CFantomaSGI OperacaoMascara3D_Crb(ColecaoRadioButton crb, CFantomaSGI fanEntrada, CFantomaSGI fanMascara)
        {
            string strCRBSelecionada = crb.strLegendaRadioButton;
            // The sorted list is cleared before being refilled on every call. Adding an existing
            // key to a SortedList throws, so a second call would fail without this.
            sortedOperacaoMascara3D.Clear();
            sortedOperacaoMascara3D.Add(strsNomesOperacoesMascara3D[0], Mascara3D_Apaga);
            sortedOperacaoMascara3D.Add(strsNomesOperacoesMascara3D[1], Mascara3D_Contorno);
            sortedOperacaoMascara3D.Add(strsNomesOperacoesMascara3D[2], Mascara3D_AdicionaIdNovo);
            // The check compares only voxel counts, so two stacks of different shapes but equal
            // NVoxels pass.
            if(!(fanEntrada.NVoxels == fanMascara.NVoxels)) throw new Exception("As duas Pilhas Devem Ter as Mesmas Dimensões!");
            PhantomSgiFromTwoSgi fdPDI = null;
            // A linear search finds the key equal to the legend. If no key matches, fdPDI stays
            // null and the call below throws a NullReferenceException.
            for (int i = 0; i < sortedOperacaoMascara3D.Count; i++)
                if (strCRBSelecionada.Equals(sortedOperacaoMascara3D.Keys[i]))
                {
                    fdPDI = sortedOperacaoMascara3D.Values[i];
                    break;
                }
            return fdPDI(fanEntrada, fanMascara);
        }
        #endregion CFantomaSGI
        /// <summary>
        /// Saves the current caption into strPadrao so it can be restored later. The counts are
        /// written to Ids.txt in the input image's folder. The summed count, returned as an out
        /// value, is reported in the closing prompt, and the bitmap is passed along to be released.
        /// </summary>
        public void ContaPixelsBMP(bool bRetornarContagemNula, bool bUsarTabelaCoresSistema, string strNomeCompletoArquivoEntradaBMP)
        {
            strPadrao = Text;
            AtualizaJanelaEFixaCursorEspera("Contando pixels na imagem de entrada...");
            CBitmap bmpEntrada = new CBitmap(strNomeCompletoArquivoEntradaBMP);
            string strNomeCompletoArquivoSaida = CStringWF.ObtemNomeCompletoPastaComBarras(strNomeCompletoArquivoEntradaBMP) + "Ids.txt";
            bmpEntrada.ContagensPixels(bRetornarContagemNula, bUsarTabelaCoresSistema, strNomeCompletoArquivoSaida, out double dblSomaIds);
            LiberaRestabelecePadraoFechaAplicativoWF(strPadrao, string.Format("Dados salvos em {0}.\n Soma das Contagens = {1}.\nDeseja fechar o programa?",
                strNomeCompletoArquivoSaida, dblSomaIds), bmpEntrada);
        }
        /// <summary>
        /// Splits the image into three component bitmaps and writes component i's counts to the
        /// i-th name, so the suffixes _R, _G and _B follow the order returned by
        /// CriaImagensComponentesRGB. Zero counts are included, and the system colour table is not
        /// used.
        /// </summary>
        public void ContaTonsDeCinzaComponentesRGB(string strNomeCompletoArquivoEntradaBMP, string strNomeBaseCompletoArquivosSaidaTXT)
        {
            CBitmap bmpEntrada = new CBitmap(strNomeCompletoArquivoEntradaBMP);
            CBitmap[] vbmpRGBComp = bmpEntrada.CriaImagensComponentesRGB();
            string[] vstrNomesCompletosArquivosIdsSaida = new string[3];
            string strBaseSemExt = CStringWF.ObtemNomeBaseCompletoSemExtensao(strNomeBaseCompletoArquivosSaidaTXT);
            vstrNomesCompletosArquivosIdsSaida[0] = strBaseSemExt + "_R.txt";
            vstrNomesCompletosArquivosIdsSaida[1] = strBaseSemExt + "_G.txt";
            vstrNomesCompletosArquivosIdsSaida[2] = strBaseSemExt + "_B.txt";
            for (int i = 0; i < vstrNomesCompletosArquivosIdsSaida.Length; i++)
                vbmpRGBComp[i].ContagensPixels(true, false, vstrNomesCompletosArquivosIdsSaida[i]);
        }
        /// <summary>
        /// Adds the per-level counts of several bitmaps into one 256-entry table and writes it to
        /// Ids.dat in the first file's folder.
        /// </summary>
        public void ContaPixelsBMPs(bool bRetornarContagemNula, bool bUsarTabelaCoresSistema, string[] strsNomesCompletosArquivosEntradaBMP)
        {
            strPadrao = Text;
            AtualizaJanelaEFixaCursorEspera("Contando pixels nas imagens de entrada...");
            var vstrPastaEntrada = CStringWF.ObtemNomeCompletoPastaComBarras(strsNomesCompletosArquivosEntradaBMP[0], out string strNomeArquivo);  
            int nImagens = strsNomesCompletosArquivosEntradaBMP.Length;
            // Entry i starts as (i, 0): X holds the level and Y accumulates the count across all
            // images.
            Point[] vptrIdPSoma = new Point[256];
            for (int i = 0; i < vptrIdPSoma.Length; i++) vptrIdPSoma[i] = new Point(i, 0);
            CPointCollection[] vcptrProporcoes =  CBitmap.ContaPixels(bUsarTabelaCoresSistema, strsNomesCompletosArquivosEntradaBMP);
            for (int i = 0; i < nImagens; i++)
            {
                Text = string.Format("Contando pixels na {0}a de {1} imagens...", i + 1, nImagens);
                // A count is added only when the entry's X equals the truncated X of the matching
                // collection point and its Y is nonzero, so the collections must be aligned by
                // position. For example, level 10 counts of 5 and 3 in two images sum to Y = 8.
                for (int j = 0; j < vptrIdPSoma.Length; j++)
                {
                    var p = vcptrProporcoes[i][j];
                    if (vptrIdPSoma[j].X == (int)p.X && p.Y != 0)
                        vptrIdPSoma[j].Y += (int)p.Y;
                }
            }
            // The total of all Y values is formed with CMatematica.Soma and becomes the
            // denominator for each proportion below.
            var dblSomaIds = CPointCollection.ToCPointCollection(vptrIdPSoma).ToDouble(false, CMatematica.Soma); 
            string strNomeArquivoSaida = vstrPastaEntrada + "Ids.dat";
            System.IO.StreamWriter sw = CListString.CriaEscritorArquivoTexto(strNomeArquivoSaida);
            CBitmap bmpTeste = new CBitmap(strsNomesCompletosArquivosEntradaBMP[0]);
            // The count column's format comes from the largest possible total, width × height ×
            // image count, using the first image's size for every image.
            var strIdsMax = CStringMistas.StrDnMax(bmpTeste.Width * bmpTeste.Height * nImagens);
            // Each line holds the three-digit level, the count and its share of the total to three
            // decimals. For example, Y = 8 with a total of 200 prints 0.040. When
            // bRetornarContagemNula is true all 256 levels are written; otherwise levels with zero
            // count are skipped.
            if (bRetornarContagemNula)
                for (int i = 0; i < vptrIdPSoma.Length; i++)
                    sw.WriteLine(string.Format("{0} {1} {2}", vptrIdPSoma[i].X.ToString("D3"), vptrIdPSoma[i].Y.ToString(strIdsMax), (vptrIdPSoma[i].Y / dblSomaIds).ToString(CStringMistas.StrFn(3))));
            else
                for (int i = 0; i < vptrIdPSoma.Length; i++)
                    if (vptrIdPSoma[i].Y != 0)
                        sw.WriteLine(string.Format("{0} {1} {2}", vptrIdPSoma[i].X.ToString("D3"), vptrIdPSoma[i].Y.ToString(strIdsMax), (vptrIdPSoma[i].Y / dblSomaIds).ToString(CStringMistas.StrFn(3))));
            // The writer is flushed and closed before the closing prompt, so the file is complete
            // by the time its path is reported.
            sw.Flush();
            sw.Close();
            RestabelecePadraoFechaAplicativoWF(strPadrao, string.Format("Dados salvos em {0}.\n Soma das Contagens = {1}.\nDeseja fechar o programa?",
                strNomeArquivoSaida, dblSomaIds));
        }
        /// <summary>
        /// Repeats the four-step pipeline until the user answers No. Each pass reloads the stack
        /// from disk, so a repeat starts from the original file rather than from the previous
        /// result.
        /// </summary>
        public void FiltragemComposta4Filtros(string strNomeCompletoArquivoEntradaSGI)
        {
            while (true)
            {
                CFantomaSGI fanEntrada = new CFantomaSGI(strNomeCompletoArquivoEntradaSGI);
                if (fanEntrada != null)
                {
                    string strNomeBaseSemExtEntrada = System.IO.Path.GetFileNameWithoutExtension(strNomeCompletoArquivoEntradaSGI);
                    string strBaseEntradaComBarras = CStringWF.ObtemNomeCompletoPastaComBarras(strNomeCompletoArquivoEntradaSGI, out string strCopiaArquivoEntrada);
                    // Builds the output pattern as folder + base name + suffix + the out value
                    // from ObtemNomeCompletoPastaComBarras, so each step's suffix, such as _Sobel,
                    // is placed right after the base name.
                    string strNomeCompletoSemExtFormatado = strBaseEntradaComBarras + strNomeBaseSemExtEntrada + "{0}" + strCopiaArquivoEntrada;
                    // Sets the wait cursor, which this method does not reset anywhere.
                    Cursor = Cursors.WaitCursor;
                    Text = "PASSO 1/4: Obtendo a pilha de imagens transformadas pelo algoritmo Sobel 3D...";
                    var fanSaida = fanEntrada.GradienteSobel(true);
                    fanSaida.SalvaSGI(string.Format(strNomeCompletoSemExtFormatado, "_Sobel"));
                    Text = "PASSO 2/4: Obtendo a pilha de imagens transformadas decorrente do pixel máximo em duas pilhas SGI...";
                    // Combines the original stack with its Sobel gradient through
                    // CEstatistica.Maximo, and the result replaces fanSaida.
                    fanSaida = CEstatistica.Maximo(fanEntrada, fanSaida);
                    fanSaida.SalvaSGI(string.Format(strNomeCompletoSemExtFormatado, "_Maximo"));
                    Text = "PASSO 3/4: Obtendo a pilha de imagens transformadas pela segmentação com limiar 128...";
                    fanSaida = fanSaida.SegmentacaoLimiarSGI(128);
                    fanSaida.SalvaSGI(string.Format(strNomeCompletoSemExtFormatado, "_Segmentada_Limiar128"));
                    Text = "PASSO 4/4: Obtendo a pilha de imagens transformadas pela mediana 3 x 3 x 3...";
                    // Mediana is called without using a return value, and the same fanSaida object
                    // is then saved as _Final.
                    fanSaida.Mediana(new Point3D(3, 3, 3));
                    Text = "Salvando a pilha final segmentada...";
                    fanSaida.SalvaSGI(string.Format(strNomeCompletoSemExtFormatado, "_Final"));
                    // Percentual(255) is shown rounded to two decimals. Answering No releases both
                    // stacks and returns, and any other answer repeats the loop.
                    var dblPercentual = fanSaida.Percentual(255);
                    DialogResult drv = MessageBox.Show(string.Format("A pilha SGI de imagens foi criada com {0}% de 255's.\nDeseja refazer os 4 passos?", Math.Round(dblPercentual, 2)), CControlesWPF.strMensagemBoxFim, MessageBoxButtons.YesNo);
                    if (drv == DialogResult.No)
                    {
                        LiberaEAnula(new List<object>() { fanSaida, fanEntrada });
                        return;
                    }
                }
            }
        }
        /// <summary>
        /// Runs once without a prompt: a Sobel gradient, then the maximum with the input, then a
        /// 3x3x3 median, with no threshold step. Each intermediate result is saved with its own
        /// suffix, and the final stack uses _MDN. The stacks are not released here.
        /// </summary>
        public void FiltragemComposta3Filtros(string strNomeCompletoArquivoEntradaSGI)
        {
            CFantomaSGI fanEntrada = new CFantomaSGI(strNomeCompletoArquivoEntradaSGI);
            if (fanEntrada != null)
            {
                string strNomeBaseSemExtEntrada = System.IO.Path.GetFileNameWithoutExtension(strNomeCompletoArquivoEntradaSGI);
                string strBaseEntradaComBarras = CStringWF.ObtemNomeCompletoPastaComBarras(strNomeCompletoArquivoEntradaSGI, out string strCopiaArquivoEntrada);
                string strNomeCompletoSemExtFormatado = strBaseEntradaComBarras + strNomeBaseSemExtEntrada + "{0}" + strCopiaArquivoEntrada;
                Cursor = Cursors.WaitCursor;
                Text = "PASSO 1/3: Obtendo a pilha de imagens transformadas pelo algoritmo Sobel 3D...";
                var fanSaida = fanEntrada.GradienteSobel(true);
                fanSaida.SalvaSGI(string.Format(strNomeCompletoSemExtFormatado, "_Sobel"));
                Text = "PASSO 2/3: Obtendo a pilha de imagens transformadas decorrente do pixel máximo em duas pilhas SGI...";
                fanSaida = CEstatistica.Maximo(fanEntrada, fanSaida);
                fanSaida.SalvaSGI(string.Format(strNomeCompletoSemExtFormatado, "_Maximo"));
                Text = "PASSO 3/3: Obtendo a pilha de imagens transformadas pela mediana 3 x 3 x 3...";
                fanSaida.Mediana(new Point3D(3, 3, 3));
                Text = "Salvando a pilha final polida...";
                fanSaida.SalvaSGI(string.Format(strNomeCompletoSemExtFormatado, "_MDN"));
            }
        }
            #endregion Plugins Matemáticos
    }
}
