/*
 * These partial CForm methods each drive one file-processing command. Most follow the same order:
 * set up the window legends from the label array, ask for input and output files through file
 * dialogs, and collect parameters in a modal FormaCLF, Planilha or VetorDados. The loaded data or
 * chosen paths then go to a caller-supplied delegate that does the real processing. Finally the
 * result is saved and the form either restores its default state or closes through
 * RestabelecePadraoFechaAplicativoWF. A null or empty path, a null loaded object or a false
 * bCalcular makes the method return early. The form fields strPadrao, strExecucao, strFim and
 * strFormatadaFim are read only after the CriaLegsJan call.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel; //ObservableCollection<T>
using System.Diagnostics;
using System.Drawing;//Image, Point, PointF, FontFamily
using System.Drawing.Imaging; //PixelFormat, ImageLockMode,ImageFormat 
using System.Management;//acesso a WMI
using System.Media; //SoundPlayer
using System.Runtime.InteropServices;//ComVisible(true), [return: MarshalAs(UnmanagedType.BStr)], DllImport
using System.Security.AccessControl;
using System.Security.Principal;
using System.Threading; //Thread
using System.Xml.Linq; //XAttribute, XCData, XComment, XContainer, XDeclaration, XDocument, XDocumentType,XElement, XName, XNamespace, XNode, XNodeDocumentOrderComparer

using System.Windows;
using System.Windows.Media;
using System.Windows.Forms;//DialogResult


namespace QualaLor
{
    public partial class CForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Loads two SGIs, combines them with fd into one new SGI and saves it. Element 0 of the
        /// array supplies the strings for the two open dialogs (STRColunas, then STRLinhas).
        /// Element 1 goes to CriaLegsJan.
        /// </summary>
        public void AbreCriaDoisSGIsProcessaESalvaSGI_TopoBase(AxisLabels3D[] vtszs3_Dlg2Abrir0_JanExecucaoPadraoFim, PhantomSgiFromTwoSgi fd)
        {
            // Legends are set before any dialog opens, so they are already in place even if the
            // user cancels below.
            CriaLegsJan(vtszs3_Dlg2Abrir0_JanExecucaoPadraoFim[1]);
            // The column SGI is opened first and the row SGI second, and fd receives them in that
            // same order.
            CFantomaSGI sgiColunas = AbreECriaSGI(vtszs3_Dlg2Abrir0_JanExecucaoPadraoFim[0].STRColunas);
            CFantomaSGI sgiLinhas = AbreECriaSGI(vtszs3_Dlg2Abrir0_JanExecucaoPadraoFim[0].STRLinhas);
            // A null from either AbreECriaSGI call ends the command before the save dialog is
            // shown.
            if (sgiColunas == null || sgiLinhas == null) return;
            string strCompletaSGI_Save = CFantomaSGI.ObtemNomeCompletoArquivoSGI_Save();
            if (CStringMistas.EStringNaoNulaENaoVazia(strCompletaSGI_Save))
            {
                // fd builds the combined SGI from both inputs. It runs before the inputs are
                // passed to LiberaRestabelecePadrao, which needs the inputs only after fd has
                // returned.
                CFantomaSGI sgi = fd(sgiColunas, sgiLinhas);
                // Both source SGIs go in one list, so a single call covers them, and the result
                // sgi is not part of that list.
                LiberaRestabelecePadrao(strPadrao, new List<object> { sgiColunas, sgiLinhas });
                // This SalvaSGI overload takes the form and strFim, so it is given the end message
                // directly; no separate RestabelecePadraoFechaAplicativoWF call follows.
                sgi.SalvaSGI(this, strCompletaSGI_Save, strFim);
            }
        }
        /// <summary>
        /// Opens several SGI files, reduces them through fd to one SGI and saves it, with the
        /// elapsed time in the end message. fd receives the full path array, so it decides how the
        /// files are combined.
        /// </summary>
        public void AbreCriaSGIsProcessaESalvaSGI(AxisLabels3D[] vtszs3_DlgLeg00_JanExecucaoPadraoFim, fdToSgi_Array1DStr fd)
        {
            // The stopwatch starts before the dialogs, so the reported time includes the time the
            // user spends choosing files as well as fd's processing.
            Stopwatch stw = new Stopwatch();
            stw.Start();
            // The _strFormatadaFim variant is used here because the end message is later built
            // with string.Format(strFormatadaFim, ...). Every method in this file that calls this
            // variant formats strFormatadaFim at the end.
            CriaLegsJan_strFormatadaFim(vtszs3_DlgLeg00_JanExecucaoPadraoFim[1]);            
            string[] straCompletasSGI_Open = CFantomaSGI.ObtemNomesCompletosArquivosSGI_Open(vtszs3_DlgLeg00_JanExecucaoPadraoFim[0].STRColunas);
            // A null or empty array marks a cancelled open dialog here.
            if (straCompletasSGI_Open != null && straCompletasSGI_Open.Length != 0)
            {
                string strCompletaSGI_Save = CFantomaSGI.ObtemNomeCompletoArquivoSGI_Save();
                if (CStringMistas.EStringNaoNulaENaoVazia(strCompletaSGI_Save))
                {
                    // The wait cursor is set only after every dialog has been answered, just
                    // before the long-running fd call.
                    AtualizaJanelaEFixaCursorEspera(strExecucao);
                    CFantomaSGI sgiMedia = fd(straCompletasSGI_Open);
                    stw.Stop();     
                    // Dividing by 60·60·1000 turns milliseconds into hours. For example, 5,400,000
                    // ms gives 5,400,000 / 3,600,000 = 1.5. The number is formatted by
                    // CStringMistas.StrFn(3) and placed into strFormatadaFim.
                    string strTempo = (stw.ElapsedMilliseconds/(60d*60d*1000d)).ToString(CStringMistas.StrFn(3));
                    // RestabeleceSalvaSGI receives strPadrao and the formatted end message
                    // together, so restoring the window and saving are handled by the result SGI.
                    sgiMedia.RestabeleceSalvaSGI(this, this.strPadrao, strCompletaSGI_Save, string.Format(this.strFormatadaFim,strTempo));
                }
                else
                    return;
            }
            else
            {
                //Mudou de ideia e cancelou no 'OpenFileDialog', não acontece nada,
            }
        }
        /// <summary>
        /// Loads four SGIs, in the order STRX, STRY, STRZ, STRW, and passes them to fd as an array
        /// in that same order. This method shows no save dialog, so any output file is left to fd.
        /// The application is closed afterwards with strFim.
        /// </summary>
        public void AbreCriaQuatroSGIsProcessaESalvaSGIsDATs(DimensionNames4D[] vtszs4_Dlg4Abrir_JanExecucaoPadraoFim0, fdToVoid_Array1DSgi fd)
        {             
            // The extra arguments 1, 2, 3 are passed through to this CriaLegsJan overload for the
            // four-name label set.
            CriaLegsJan(vtszs4_Dlg4Abrir_JanExecucaoPadraoFim0[1], 1, 2, 3);
            CFantomaSGI sgiA = AbreECriaSGI(vtszs4_Dlg4Abrir_JanExecucaoPadraoFim0[0].STRX);
            CFantomaSGI sgiB = AbreECriaSGI(vtszs4_Dlg4Abrir_JanExecucaoPadraoFim0[0].STRY);
            CFantomaSGI sgiC = AbreECriaSGI(vtszs4_Dlg4Abrir_JanExecucaoPadraoFim0[0].STRZ);
            CFantomaSGI sgiD = AbreECriaSGI(vtszs4_Dlg4Abrir_JanExecucaoPadraoFim0[0].STRW);
            // Any one of the four opens returning null cancels the whole command, even if the
            // earlier ones succeeded.
            if (sgiA == null || sgiB == null || sgiC == null || sgiD == null) return;
            fd(new CFantomaSGI[] { sgiA, sgiB, sgiC, sgiD });
            // All four inputs are released together only after fd has returned, because fd reads
            // them through the array.
            LiberaRestabelecePadrao(strPadrao, new List<object> { sgiA, sgiB, sgiC, sgiD });                            
            FechaAplicativoWF(strFim);            
        }     
        /// <summary>
        /// Like the other AbreCriaSGIsProcessaESalvaSGI overload, but parameters come from a
        /// FormaCLF placed with the caller's Point3D. fd receives that form and the list of paths.
        /// Element 2 of the label array configures the form.
        /// </summary>
        public void AbreCriaSGIsProcessaESalvaSGI(System.Windows.Media.Media3D.Point3D ptr3dJanTextBoxLabel, AxisLabels3D[] vtszs3_DlgLeg00_JanExecucaoPadraoFim_FclfLegLabelValor, fdToSgi_FclfArray1DStr fd)
        {
            CriaLegsJan(vtszs3_DlgLeg00_JanExecucaoPadraoFim_FclfLegLabelValor[1]);
            // This uses the ObtemNomesCompletosTodosArquivosSGI_Open helper rather than
            // ObtemNomesCompletosArquivosSGI_Open. Only null is treated as cancel here, so an
            // empty array still reaches the form.
            string[] straCompletasSGI_Open = CFantomaSGI.ObtemNomesCompletosTodosArquivosSGI_Open(vtszs3_DlgLeg00_JanExecucaoPadraoFim_FclfLegLabelValor[0].STRColunas);
            if (straCompletasSGI_Open != null)
            {
                //Instancia o form de entrada
                FormaCLF frmuEntradaDosDados = new FormaCLF(this.Icon, ptr3dJanTextBoxLabel, vtszs3_DlgLeg00_JanExecucaoPadraoFim_FclfLegLabelValor[2]);
                // ShowDialog blocks until the form closes. bCalcular is read afterwards to tell
                // whether the user confirmed.
                frmuEntradaDosDados.ShowDialog();

                if (frmuEntradaDosDados.bCalcular)
                {
                    // The save path is asked for after the parameter form, so cancelling either
                    // step skips processing entirely.
                    string strCompletaSGI_Save = CFantomaSGI.ObtemNomeCompletoArquivoSGI_Save();
                    if (CStringMistas.EStringNaoNulaENaoVazia(strCompletaSGI_Save))
                    {
                        AtualizaJanelaEFixaCursorEspera(strExecucao); //Fixa cursor de espera
                        // fd reads its parameters from the closed form object, which stays usable
                        // after ShowDialog returns.
                        CFantomaSGI sgi = fd(frmuEntradaDosDados, straCompletasSGI_Open);
                        sgi.RestabeleceSalvaSGI(this, this.strPadrao, strCompletaSGI_Save, this.strFim);
                    }
                    else
                        return;
                }
                else
                    return;
            }
            else
            {
                //Mudou de ideia e cancelou no 'OpenFileDialog', não acontece nada,
            }
        }
        /// <summary>
        /// Opens several SGIs, collects resampling parameters and lets fd process and write every
        /// output itself. No save dialog appears here. enumReamostragem is passed straight through
        /// to fd.
        /// </summary>
        public void AbreCriaSGIsProcessaESalvaSGIs(EnumTipoReamostragem enumReamostragem, AxisLabels3D[] vtszs3_DlgLeg00_JanExecucaoPadraoFim_FclfLegLabelValor, fdToVoid_EnumReamostragemFclfArray1DStr fd)
        {
			this.CriaLegsJan(vtszs3_DlgLeg00_JanExecucaoPadraoFim_FclfLegLabelValor[1]);
            string[] straNomesCompletos_ArquivosSGI_Open = CFantomaSGI.ObtemNomesCompletosArquivosSGI_Open(vtszs3_DlgLeg00_JanExecucaoPadraoFim_FclfLegLabelValor[0].STRColunas);
            if (straNomesCompletos_ArquivosSGI_Open != null)
            {
                // The form is placed at a fixed Point3D here instead of one supplied by the
                // caller.
                FormaCLF frmuEntradaDosDadosDaReamostragemParaOSGI = new FormaCLF(this.Icon, new System.Windows.Media.Media3D.Point3D(400, 30, 250), vtszs3_DlgLeg00_JanExecucaoPadraoFim_FclfLegLabelValor[2]);
                frmuEntradaDosDadosDaReamostragemParaOSGI.ShowDialog();

                if (frmuEntradaDosDadosDaReamostragemParaOSGI.bCalcular)
                {
                    fd(enumReamostragem, frmuEntradaDosDadosDaReamostragemParaOSGI, straNomesCompletos_ArquivosSGI_Open);
                    // Once fd returns, the window is restored and the application closes with
                    // strFim.
                    RestabelecePadraoFechaAplicativoWF(strPadrao, strFim);
                }
                else
                    return;
            }            
        }                
        /// <summary>
        /// Loads one SGI, asks for a PNG output path, then collects parameters in two modal forms,
        /// FormaCLF and then VetorDados. fd renders a CBitmap from these, which is saved and shown.
        /// Element 3 of the label array configures VetorDados, and enumProjecaoCorFundo is passed
        /// through to fd.
        /// </summary>
        public void AbreCriaSGIProcessaESalvaBMP(AxisLabels3D[] vtszs3_Dlg1Abrir1Salvar0_JanExecucaoPadraoFim_FclfLegLabelValor_VDLegValores0, EnumProjecaoDeImagem enumProjecaoCorFundo, BmpRenderer fd)
        {
            CriaLegsJan(vtszs3_Dlg1Abrir1Salvar0_JanExecucaoPadraoFim_FclfLegLabelValor_VDLegValores0[1]);
            CFantomaSGI sgi = AbreECriaSGI(vtszs3_Dlg1Abrir1Salvar0_JanExecucaoPadraoFim_FclfLegLabelValor_VDLegValores0[0].STRColunas);
            if (sgi != null && (this != null))
            {
                // STRLinhas of element 0 goes to the PNG save dialog, and the image format is
                // fixed to png here and when saving.
                string strCompletoArqBMP_Save = CBitmap.ObtemNomeCompletoArquivoBMP_Save(EnumImageFormat.png, vtszs3_Dlg1Abrir1Salvar0_JanExecucaoPadraoFim_FclfLegLabelValor_VDLegValores0[0].STRLinhas);
                if (CStringMistas.EStringNaoNulaENaoVazia(strCompletoArqBMP_Save))
                {
                    FormaCLF frmuEntradaDosDadosDaProjecao = new FormaCLF(this.Icon, vtszs3_Dlg1Abrir1Salvar0_JanExecucaoPadraoFim_FclfLegLabelValor_VDLegValores0[2]);
                    frmuEntradaDosDadosDaProjecao.ShowDialog();
                    if (frmuEntradaDosDadosDaProjecao.bCalcular)
                    {
                        // The second form is created only after the first was confirmed. Both must
                        // set bCalcular for rendering to start.
                        VetorDados vdDadosDaProjecao = new VetorDados(this.Icon, vtszs3_Dlg1Abrir1Salvar0_JanExecucaoPadraoFim_FclfLegLabelValor_VDLegValores0[3]);
                        vdDadosDaProjecao.ShowDialog();
                        if (vdDadosDaProjecao.bCalcular)
                        {
                            this.AtualizaJanelaEFixaCursorEspera(this.strExecucao);
                            // fd gets both forms and the loaded SGI. A null bitmap from it ends
                            // the command without restoring legends or saving.
                            CBitmap bmr = fd(enumProjecaoCorFundo, frmuEntradaDosDadosDaProjecao, vdDadosDaProjecao, sgi);
                            if (bmr == null)
                                return;                            
                            // Legends and cursor are restored before the image is saved and shown,
                            // and the application is not closed here.
                            RestabeleceLegendaCursorPadroes(strPadrao);                            
                            // The bitmap is saved as PNG to the chosen path and also shown in a
                            // window centred on screen with the form's icon.
                            bmr.SalvaVisualizaImagemTrueColor_Str(Icon, FormStartPosition.CenterScreen, ImageFormat.Png, strCompletoArqBMP_Save);                            
                        }
                        else
                            return;
                    }
                    else
                        return;
                }
            }
        }
        /// <summary>
        /// Opens several SGIs and, after one parameter form, lets fd produce and save the BMP
        /// outputs. The enumVisual choice is passed through to fd unchanged.
        /// </summary>
        public void AbreCriaSGIsProcessaESalvaBMPs(EnumVisualBMP enumVisual, AxisLabels3D[] vtszs3_DlgLeg00_JanExecucaoPadraoFim_FclfLegLabelValor, fdToVoid_EnumVisualBmpFclfArray1DStr fd)
        {
            CriaLegsJan(vtszs3_DlgLeg00_JanExecucaoPadraoFim_FclfLegLabelValor[1]);
            string[] straNomesCompletos_ArquivosSGI_Open = CFantomaSGI.ObtemNomesCompletosArquivosSGI_Open(vtszs3_DlgLeg00_JanExecucaoPadraoFim_FclfLegLabelValor[0].STRColunas);
            if(straNomesCompletos_ArquivosSGI_Open != null)
            {
                FormaCLF frmuEntradaDosDadosDaProjecao = new FormaCLF(this.Icon, vtszs3_DlgLeg00_JanExecucaoPadraoFim_FclfLegLabelValor[2]);
                frmuEntradaDosDadosDaProjecao.ShowDialog();
                if (frmuEntradaDosDadosDaProjecao.bCalcular)
                {
                    fd(enumVisual, frmuEntradaDosDadosDaProjecao, straNomesCompletos_ArquivosSGI_Open);
                    RestabelecePadraoFechaAplicativoWF(strPadrao, strFim);
                }
                else
                    return;
            }                     
        }        
        /// <summary>
        /// Opens several SGI files, collects parameters through a FormaCLF built by CriaFclf and
        /// lets fd write the tile images. fd returns the number of tiles, which is shown in the end
        /// message.
        /// </summary>
        public void AbreCriaSGIsProcessaESalvaLadrilhosBMPs(EnumVisualBMP enumVisual, AxisLabels3D[] vtszs3_DlgLegFclfLeg0_JanExecucaoPadraoFim_FclfLabels_FclfValores, fdToInt_EnumFclfArray1DStr fd)
        {
            CriaLegsJan_strFormatadaFim(vtszs3_DlgLegFclfLeg0_JanExecucaoPadraoFim_FclfLabels_FclfValores[1]);
            string[] straCompletas_BMP_Open = CFantomaSGI.ObtemNomesCompletosArquivosSGI_Open(vtszs3_DlgLegFclfLeg0_JanExecucaoPadraoFim_FclfLabels_FclfValores[0].STRColunas);
            if (straCompletas_BMP_Open != null)
            {
                //Instancia o form de entrada
                FormaCLF frmEntradaDosDados = CriaFclf(12, vtszs3_DlgLegFclfLeg0_JanExecucaoPadraoFim_FclfLabels_FclfValores);
                frmEntradaDosDados.ShowDialog();
                if (frmEntradaDosDados.bCalcular)
                {                  
                    int iLadrilhos = fd(enumVisual, frmEntradaDosDados, straCompletas_BMP_Open);
                    // The tile count from fd fills the placeholder in strFormatadaFim. For
                    // example, 24 tiles puts 24 into {0}.
                    RestabelecePadraoFechaAplicativoWF(strPadrao,string.Format(strFormatadaFim,iLadrilhos));
                }
                else
                    return;
            }
        }        
        /// <summary>
        /// Opens one text file, lets the user edit a Planilha seeded with listaEntrada and
        /// strsNomesColunas, then runs fd with the table and the path. fd writes its own outputs.
        /// The timing message covers only fd.
        /// </summary>
        public void AbreTXTCriaProcessaESalvaSGIs(AxisLabels3D[] vtszs3_DlgLeg00_JanExecucaoPadraoFim_PlhLegJanTab0, System.Collections.ArrayList listaEntrada, string[] strsNomesColunas, fdToVoid_PlhStr fd)
        {
            CriaLegsJan_strFormatadaFim(vtszs3_DlgLeg00_JanExecucaoPadraoFim_PlhLegJanTab0[1]);
            string strCompletoArqTXT_Open = CStringWF.ObtemNomeCompletoArquivoTexto_Open(EnumTextFormat.txt, vtszs3_DlgLeg00_JanExecucaoPadraoFim_PlhLegJanTab0[0].STRColunas);            
            if (strCompletoArqTXT_Open != null)
            {
                // The table is filled from listaEntrada, with strsNomesColunas as its column names
                // and element 2 of the label array for its legends.
                Planilha plhEntradaDosDados = new Planilha(this.Icon, listaEntrada, vtszs3_DlgLeg00_JanExecucaoPadraoFim_PlhLegJanTab0[2], strsNomesColunas);
                plhEntradaDosDados.ShowDialog();
                if (plhEntradaDosDados.bCalcular)
                {
                    // The stopwatch starts here, after all dialogs, so only fd's work is measured.
                    Stopwatch stw = new Stopwatch();
                    stw.Start();                
                    fd(plhEntradaDosDados, strCompletoArqTXT_Open);                
                    stw.Stop();
                    // ToStringTempoMiliParaHoraOuMin turns the measured milliseconds into the text
                    // placed in strFormatadaFim.
                    RestabelecePadraoFechaAplicativoWF(strPadrao, string.Format(strFormatadaFim, CStringMistas.ToStringTempoMiliParaHoraOuMin(stw.ElapsedMilliseconds)));
                }
                else
                    return;
            }
            else
            {
            }
        }
        /// <summary>
        /// Reads one text file, asks for the SGI save path, collects parameters in a FormaCLF at a
        /// fixed position, then builds the SGI with fd and saves it. Both paths are checked with
        /// EStringNaoNulaENaoVazia, so an empty string also counts as cancel.
        /// </summary>
        public void AbreTXTCriaProcessaESalvaSGI(AxisLabels3D[] vtszs3_Dlg1Abrir1Salvar0_JanExecucaoPadraoFim_FclfLegLabelValor, fdToSgi_FclfStr fd)
        {
            CriaLegsJan(vtszs3_Dlg1Abrir1Salvar0_JanExecucaoPadraoFim_FclfLegLabelValor[1]);
            string strTXT_FormatacaoCompletoArqTXT = CStringWF.ObtemNomeCompletoArquivoTexto_Open(EnumTextFormat.txt, vtszs3_Dlg1Abrir1Salvar0_JanExecucaoPadraoFim_FclfLegLabelValor[0].STRColunas);
            if (CStringMistas.EStringNaoNulaENaoVazia(strTXT_FormatacaoCompletoArqTXT))
            {
                // STRLinhas of element 0 goes to the save dialog, and the save path is asked for
                // before the parameter form.
                string strCompletoArqSGI_Save = CFantomaSGI.ObtemNomeCompletoArquivoSGI_Save(vtszs3_Dlg1Abrir1Salvar0_JanExecucaoPadraoFim_FclfLegLabelValor[0].STRLinhas);
                if (CStringMistas.EStringNaoNulaENaoVazia(strCompletoArqSGI_Save))
                {
                    FormaCLF frmuEntradaDosDados = new FormaCLF(this.Icon, new System.Windows.Media.Media3D.Point3D(300, 50, 170), vtszs3_Dlg1Abrir1Salvar0_JanExecucaoPadraoFim_FclfLegLabelValor[2]);
                    frmuEntradaDosDados.ShowDialog();
                    if (frmuEntradaDosDados.bCalcular)
                    {
                        CFantomaSGI sgi = fd(frmuEntradaDosDados, strTXT_FormatacaoCompletoArqTXT);
                        // This single-argument SalvaSGI overload only writes the file. Restoring
                        // the window and closing are done separately on the next line.
                        sgi.SalvaSGI(strCompletoArqSGI_Save);
                        RestabelecePadraoFechaAplicativoWF(strPadrao, strFim);
                    }
                    else
                        return;
                }
                else
                    return;
            }
            else
            {
            }
        }
        /// <summary>
        /// Opens an OBJ file and then a TXT file, collects parameters, and lets fd process both and
        /// write its own outputs. The end message shows how long fd took.
        /// </summary>
        public void AbreOBJTXTCriaProcessaESalvaSGIsOuVOIs(System.Windows.Media.Media3D.Point3D ptr3dLarguras_FclfTextBoxLabel, AxisLabels3D[] vtszs3_Dlg2Abrir0_JanExecucaoPadraoFim_FclfLegLabelValor, fdToVoid_Fclf2Str fd)
        {
            CriaLegsJan_strFormatadaFim(vtszs3_Dlg2Abrir0_JanExecucaoPadraoFim_FclfLegLabelValor[1]);

            // The OBJ dialog uses STRColunas and comes first. The TXT dialog uses STRLinhas and
            // comes second, and fd receives the paths in that same order.
            string strObjFormatacaoCompletoArqOBJ = CStringWF.ObtemNomeCompletoArquivoTexto_Open(EnumTextFormat.obj, vtszs3_Dlg2Abrir0_JanExecucaoPadraoFim_FclfLegLabelValor[0].STRColunas);
            if (CStringMistas.EStringNaoNulaENaoVazia(strObjFormatacaoCompletoArqOBJ))
            {
                string strTxtFormatacaoCompletoArqTXT = CStringWF.ObtemNomeCompletoArquivoTexto_Open(EnumTextFormat.txt, vtszs3_Dlg2Abrir0_JanExecucaoPadraoFim_FclfLegLabelValor[0].STRLinhas);
                if (CStringMistas.EStringNaoNulaENaoVazia(strTxtFormatacaoCompletoArqTXT))
                {
                    FormaCLF frmuEntradaDosDados = new FormaCLF(this.Icon, ptr3dLarguras_FclfTextBoxLabel, vtszs3_Dlg2Abrir0_JanExecucaoPadraoFim_FclfLegLabelValor[2]);
                    frmuEntradaDosDados.ShowDialog();                
                    if (frmuEntradaDosDados.bCalcular)
                    {
                        Stopwatch stw = new Stopwatch();
                        stw.Start();                    
                        // Only the fd call sits between Start and Stop, so dialog time is excluded
                        // from the reported duration.
                        fd(frmuEntradaDosDados, strObjFormatacaoCompletoArqOBJ, strTxtFormatacaoCompletoArqTXT);
                        stw.Stop();                    
                        RestabelecePadraoFechaAplicativoWF(strPadrao, string.Format(strFormatadaFim, CStringMistas.ToStringTempoMiliParaHoraOuMin(stw.ElapsedMilliseconds)));
                    }
                    else return;
                }
                else return;
            }
            else
            {
            }
        }
        /// <summary>
        /// Same flow as the two-file OBJ/TXT variant, with a third dialog for the SGI save path
        /// (STRFatias). fd receives the form and all three paths in dialog order: OBJ, TXT, then
        /// SGI.
        /// </summary>
        public void AbreOBJTXTCriaProcessaESalvaSGI(System.Windows.Media.Media3D.Point3D ptr3dLarguras_FclfTextBoxLabel, AxisLabels3D[] vtszs3_Dlg2Abrir1Salvar_JanExecucaoPadraoFim_FclfLegLabelValor, fdToVoid_Fclf3Str fd)
        {
            CriaLegsJan_strFormatadaFim(vtszs3_Dlg2Abrir1Salvar_JanExecucaoPadraoFim_FclfLegLabelValor[1]);

            string strObjFormatacaoCompletoArqOBJ = CStringWF.ObtemNomeCompletoArquivoTexto_Open(EnumTextFormat.obj, vtszs3_Dlg2Abrir1Salvar_JanExecucaoPadraoFim_FclfLegLabelValor[0].STRColunas);
            if (CStringMistas.EStringNaoNulaENaoVazia(strObjFormatacaoCompletoArqOBJ))
            {
                string strTXT_FormatacaoCompletoArqTXT = CStringWF.ObtemNomeCompletoArquivoTexto_Open(EnumTextFormat.txt, vtszs3_Dlg2Abrir1Salvar_JanExecucaoPadraoFim_FclfLegLabelValor[0].STRLinhas);
                if (CStringMistas.EStringNaoNulaENaoVazia(strTXT_FormatacaoCompletoArqTXT))
                {
                    // The save path is chosen before the parameter form, so the form opens only
                    // after all three paths are known.
                    string strSGI_FormatacaoCompletoArqSGI = CFantomaSGI.ObtemNomeCompletoArquivoSGI_Save(vtszs3_Dlg2Abrir1Salvar_JanExecucaoPadraoFim_FclfLegLabelValor[0].STRFatias);
                    if (CStringMistas.EStringNaoNulaENaoVazia(strSGI_FormatacaoCompletoArqSGI))
                    {
                        FormaCLF frmuEntradaDosDados = new FormaCLF(this.Icon, ptr3dLarguras_FclfTextBoxLabel, vtszs3_Dlg2Abrir1Salvar_JanExecucaoPadraoFim_FclfLegLabelValor[2]);
                        frmuEntradaDosDados.ShowDialog();                    
                        if (frmuEntradaDosDados.bCalcular)
                        {
                            Stopwatch stw = new Stopwatch();
                            stw.Start();                        
                            fd(frmuEntradaDosDados, strObjFormatacaoCompletoArqOBJ, strTXT_FormatacaoCompletoArqTXT, strSGI_FormatacaoCompletoArqSGI);                        
                            stw.Stop();
                            RestabelecePadraoFechaAplicativoWF(strPadrao, string.Format(strFormatadaFim, CStringMistas.ToStringTempoMiliParaHoraOuMin(stw.ElapsedMilliseconds)));
                        }
                        else return;
                    }
                    else return;
                }
                else return;
            }
            else
            {
            }
        }
        /// <summary>
        /// Same three-dialog flow as AbreOBJTXTCriaProcessaESalvaSGI, except the form is built by
        /// CriaFclf and processing runs inside a try block.
        /// </summary>
        public void AbreOBJTXTCriaProcessaESalvaListaIntervaloOuEtapasSGI(System.Windows.Media.Media3D.Point3D ptr3dLarguras_FclfTextBoxLabel, AxisLabels3D[] vtszs3_Dlg2Abrir1Salvar_JanExecucaoPadraoFim_FclfLeg00_FclfLabels_FclfValores, fdToVoid_Fclf3Str fd)
        {
            CriaLegsJan_strFormatadaFim(vtszs3_Dlg2Abrir1Salvar_JanExecucaoPadraoFim_FclfLeg00_FclfLabels_FclfValores[1]);
            string strObjFormatacaoCompletoArqOBJ = CStringWF.ObtemNomeCompletoArquivoTexto_Open(EnumTextFormat.obj, vtszs3_Dlg2Abrir1Salvar_JanExecucaoPadraoFim_FclfLeg00_FclfLabels_FclfValores[0].STRColunas);
            if (CStringMistas.EStringNaoNulaENaoVazia(strObjFormatacaoCompletoArqOBJ))
            {
                string strTXT_FormatacaoCompletoArqTXT = CStringWF.ObtemNomeCompletoArquivoTexto_Open(EnumTextFormat.txt, vtszs3_Dlg2Abrir1Salvar_JanExecucaoPadraoFim_FclfLeg00_FclfLabels_FclfValores[0].STRLinhas);
                if (CStringMistas.EStringNaoNulaENaoVazia(strTXT_FormatacaoCompletoArqTXT))
                {
                    string strSGI_FormatacaoCompletoArqSGI = CFantomaSGI.ObtemNomeCompletoArquivoSGI_Save(vtszs3_Dlg2Abrir1Salvar_JanExecucaoPadraoFim_FclfLeg00_FclfLabels_FclfValores[0].STRFatias);
                    if (CStringMistas.EStringNaoNulaENaoVazia(strSGI_FormatacaoCompletoArqSGI))
                    {
                        // CriaFclf gets the number 31, the caller's Point3D and the whole label
                        // array.
                        FormaCLF frmEntradaDosDados = CriaFclf(31, ptr3dLarguras_FclfTextBoxLabel, vtszs3_Dlg2Abrir1Salvar_JanExecucaoPadraoFim_FclfLeg00_FclfLabels_FclfValores);
                        frmEntradaDosDados.ShowDialog();                    
                        if (frmEntradaDosDados.bCalcular)
                        {
                            // The try covers fd and the closing call. If fd throws, the message is
                            // shown and the application is neither restored nor closed.
                            try
                            {
                                Stopwatch stw = new Stopwatch();
                                stw.Start();                        
                                fd(frmEntradaDosDados, strObjFormatacaoCompletoArqOBJ, strTXT_FormatacaoCompletoArqTXT, strSGI_FormatacaoCompletoArqSGI);
                                stw.Stop();
                                RestabelecePadraoFechaAplicativoWF(strPadrao, string.Format(strFormatadaFim, CStringMistas.ToStringTempoMiliParaHoraOuMin(stw.ElapsedMilliseconds)));
                            }
                            catch (Exception erro)
                            {
                                // The type is fully qualified because both System.Windows and
                                // System.Windows.Forms are imported and each declares a
                                // MessageBox.
                                System.Windows.MessageBox.Show(erro.Message);
                            }
                        }
                        else return;
                    }
                    else return;
                }
                else return;
            }
            else
            {
            }
        }
        /// <summary>
        /// Reads a text file, collects parameters through CriaFclf, then asks for the SGI save
        /// path, builds the SGI with fd and saves it. The reported time includes saving.
        /// </summary>
        public void AbreTXTCriaProcessaESalvaSGI(System.Windows.Media.Media3D.Point3D ptr3dJanTextBoxLabel, AxisLabels3D[] vtszs3_Dlg1Abrir1Salvar1FclfLeg_JanExecucaoPadraoFim_FclfLabels_FclfValores, fdToSgi_FclfStr fd)
        {
            CriaLegsJan_strFormatadaFim(vtszs3_Dlg1Abrir1Salvar1FclfLeg_JanExecucaoPadraoFim_FclfLabels_FclfValores[1]);
            string strCompletoArqTXT_Open = CStringWF.ObtemNomeCompletoArquivoTexto_Open(EnumTextFormat.txt, vtszs3_Dlg1Abrir1Salvar1FclfLeg_JanExecucaoPadraoFim_FclfLabels_FclfValores[0].STRColunas);
            // Only null counts as cancel here. An empty path would still go on to the form.
            if (strCompletoArqTXT_Open != null)
            {                
                // CriaFclf receives the number 13, the caller's Point3D and the whole label array.
                FormaCLF frmEntradaDosDados = CriaFclf(13, ptr3dJanTextBoxLabel, vtszs3_Dlg1Abrir1Salvar1FclfLeg_JanExecucaoPadraoFim_FclfLabels_FclfValores);
                frmEntradaDosDados.ShowDialog();  
                if (frmEntradaDosDados.bCalcular)
                {
                    // Unlike the other AbreTXTCriaProcessaESalvaSGI overloads, the save dialog
                    // here comes after the parameter form.
                    string strCompletoArqSGI_Save = CFantomaSGI.ObtemNomeCompletoArquivoSGI_Save(vtszs3_Dlg1Abrir1Salvar1FclfLeg_JanExecucaoPadraoFim_FclfLabels_FclfValores[0].STRLinhas);
                    if (strCompletoArqSGI_Save != null)
                    {
                        Stopwatch stw = new Stopwatch();
                        stw.Start();                    
                        CFantomaSGI sgi = fd(frmEntradaDosDados, strCompletoArqTXT_Open);                    
                        // SalvaSGI runs before stw.Stop, so the time written into strFormatadaFim
                        // covers both building and writing the SGI.
                        sgi.SalvaSGI(strCompletoArqSGI_Save);
                        stw.Stop();                    
                        RestabelecePadraoFechaAplicativoWF(strPadrao, string.Format(strFormatadaFim, CStringMistas.ToStringTempoMiliParaHoraOuMin(stw.ElapsedMilliseconds)));
                    }
                    else return;
                }
                else return;
            }
            else
            {
            }
        }        
        /// <summary>
        /// Planilha version of the text-to-SGI command. The table is filled from listaEntrada, fd
        /// builds the SGI from the table and the text path, and the result is saved to the path
        /// chosen after the table is confirmed.
        /// </summary>
        public void AbreTXTCriaProcessaESalvaSGI(AxisLabels3D[] vtszs3_DlgAbrirLegSalvarLeg0_JanExecucaoPadraoFim_PlhLegsJanTab0, System.Collections.ArrayList listaEntrada, string[] strsNomesColunas, fdToSgi_PlhStr fd)
        {
            CriaLegsJan_strFormatadaFim(vtszs3_DlgAbrirLegSalvarLeg0_JanExecucaoPadraoFim_PlhLegsJanTab0[1]);
            string strCompletoArqTXT_Open = CStringWF.ObtemNomeCompletoArquivoTexto_Open(EnumTextFormat.txt, vtszs3_DlgAbrirLegSalvarLeg0_JanExecucaoPadraoFim_PlhLegsJanTab0[0].STRColunas);            
            if (strCompletoArqTXT_Open != null)
            {
                // This Planilha overload also receives the array { 50, 50 }, which the other
                // Planilha calls in this file do not pass.
                Planilha plhEntradaDosDados = new Planilha(this.Icon, listaEntrada, vtszs3_DlgAbrirLegSalvarLeg0_JanExecucaoPadraoFim_PlhLegsJanTab0[2], strsNomesColunas, new int[] { 50, 50 });
                plhEntradaDosDados.ShowDialog();
                if (plhEntradaDosDados.bCalcular)
                {
                    string strCompletoArqSGI_Save = CFantomaSGI.ObtemNomeCompletoArquivoSGI_Save(vtszs3_DlgAbrirLegSalvarLeg0_JanExecucaoPadraoFim_PlhLegsJanTab0[0].STRLinhas);
                    if (strCompletoArqSGI_Save != null)
                    {
                        Stopwatch stw = new Stopwatch();
                        stw.Start();                    
                        // Processing and saving are both inside the timed span, the same as in the
                        // FormaCLF overload.
                        CFantomaSGI sgi = fd(plhEntradaDosDados, strCompletoArqTXT_Open);
                        sgi.SalvaSGI(strCompletoArqSGI_Save);
                        stw.Stop();                    
                        RestabelecePadraoFechaAplicativoWF(strPadrao, string.Format(strFormatadaFim, CStringMistas.ToStringTempoMiliParaHoraOuMin(stw.ElapsedMilliseconds)));
                    }
                    else return;
                }
                else return;
            }
            else
            {
            }
        }                        
        /// <summary>
        /// Shows the table first and, only once it is confirmed, asks for the paths inside the fd
        /// call. The OBJ save dialog and the SGI open dialog both appear after the stopwatch
        /// starts, so their time is counted.
        /// </summary>
        public void AbreCriaSGIProcessaESalvaOBJ(AxisLabels3D[] vtszs3_DlgAbrirLegSalvarLeg0_JanExecucaoPadraoFim_PlhLegsJanTab0, System.Collections.ArrayList listaEntrada, string[] strsNomesColunas, fdToVoid_Plh2Str fd)
        {
			CriaLegsJan_strFormatadaFim(vtszs3_DlgAbrirLegSalvarLeg0_JanExecucaoPadraoFim_PlhLegsJanTab0[1]);
            Planilha plhEntradaDosDados = new Planilha(this.Icon, listaEntrada, vtszs3_DlgAbrirLegSalvarLeg0_JanExecucaoPadraoFim_PlhLegsJanTab0[2], strsNomesColunas);
            plhEntradaDosDados.ShowDialog();
            if (plhEntradaDosDados.bCalcular)
            {
                Stopwatch stw = new Stopwatch();
                stw.Start();                
                // C# evaluates arguments from left to right, so the OBJ save dialog (STRLinhas)
                // opens before the SGI open dialog (STRColunas). Both paths reach fd without being
                // checked.
                fd(plhEntradaDosDados, CStringWF.ObtemNomeCompletoArquivoTexto_Save(EnumTextFormat.obj, vtszs3_DlgAbrirLegSalvarLeg0_JanExecucaoPadraoFim_PlhLegsJanTab0[0].STRLinhas), CFantomaSGI.ObtemNomeCompletoArquivoSGI_Open(vtszs3_DlgAbrirLegSalvarLeg0_JanExecucaoPadraoFim_PlhLegsJanTab0[0].STRColunas));                
                stw.Stop();
                RestabelecePadraoFechaAplicativoWF(strPadrao, string.Format(strFormatadaFim,CStringMistas.ToStringTempoMiliParaHoraOuMin(stw.ElapsedMilliseconds)));
            }
            else
            {
            }
        }
        /// <summary>
        /// Same shape as AbreCriaSGIProcessaESalvaOBJ, but fd receives a TXT save path and an OBJ
        /// open path.
        /// </summary>
        public void AbreMAXCriaProcessaESalvaTXT(AxisLabels3D[] vtszs3_DlgAbrirLegSalvarLeg0_JanExecucaoPadraoFim_PlhLegsJanTab0, System.Collections.ArrayList listaEntrada,string[] strsNomesColunas,fdToVoid_Plh2Str fd)
        {
            CriaLegsJan_strFormatadaFim(vtszs3_DlgAbrirLegSalvarLeg0_JanExecucaoPadraoFim_PlhLegsJanTab0[1]);
            Planilha plhEntradaDosDados = new Planilha(this.Icon, listaEntrada, vtszs3_DlgAbrirLegSalvarLeg0_JanExecucaoPadraoFim_PlhLegsJanTab0[2], strsNomesColunas);            
            plhEntradaDosDados.ShowDialog();
            if (plhEntradaDosDados.bCalcular)
            {
                Stopwatch stw = new Stopwatch();
                stw.Start();                
                // Left-to-right argument evaluation opens the TXT save dialog (STRLinhas) before
                // the OBJ open dialog (STRColunas).
                fd(plhEntradaDosDados, CStringWF.ObtemNomeCompletoArquivoTexto_Save(EnumTextFormat.txt, vtszs3_DlgAbrirLegSalvarLeg0_JanExecucaoPadraoFim_PlhLegsJanTab0[0].STRLinhas), CStringWF.ObtemNomeCompletoArquivoTexto_Open(EnumTextFormat.obj, vtszs3_DlgAbrirLegSalvarLeg0_JanExecucaoPadraoFim_PlhLegsJanTab0[0].STRColunas));                
                stw.Stop();
                RestabelecePadraoFechaAplicativoWF(strPadrao, string.Format(strFormatadaFim, CStringMistas.ToStringTempoMiliParaHoraOuMin(stw.ElapsedMilliseconds)));
            }
            else
            {
            }
        }
        /// <summary>
        /// Loads an SGI (STRColunas) and a bitmap (STRLinhas), asks for a save path, and lets fd
        /// build a new SGI from both. The result then saves itself, releases both inputs and closes
        /// the application.
        /// </summary>
        public void AbreCriaSGIBMPProcessaESalvaSGI(AxisLabels3D[] vtszs3_Dlg2Abrir0_JanExecucaoPadraoFim, PhantomSgiFromBitmapAndSgi fd)
        {
            CriaLegsJan(vtszs3_Dlg2Abrir0_JanExecucaoPadraoFim[1]);
            CFantomaSGI sgi = AbreECriaSGI(vtszs3_Dlg2Abrir0_JanExecucaoPadraoFim[0].STRColunas);
            if (sgi == null) return;
            // Only the SGI load is followed by a null check here.
            CBitmap bmr = AbreECriaBMP(vtszs3_Dlg2Abrir0_JanExecucaoPadraoFim[0].STRLinhas);
            string strNomeArquivo = CFantomaSGI.ObtemNomeCompletoArquivoSGI_Save();
            CFantomaSGI sgiProcessado = fd(bmr, sgi);
            // The input SGI and bitmap are passed as a list so one call can release both before
            // saving the processed SGI to strNomeArquivo.
            sgiProcessado.LiberaRestabelecePadraoSalvaFechaAplicativoWF(this, new List<object>() { sgi, bmr }, strNomeArquivo, strPadrao, strFim);
        }        
        /// <summary>
        /// Opens one SGI file and converts it with ConverteSalvaArquivoEGSnrc, which writes the
        /// output. The plain file name returned through the out parameter fills the end message.
        /// </summary>
        public void AbreCriaSGIProcessaESalvaDataParaEGSnrc(DimensionNames4D szs4_DlgLegJanExecucaoPadraoFim)
        {
            CriaLegsJan_strFormatadaFim(szs4_DlgLegJanExecucaoPadraoFim, 1, 2, 3);
            string strArqSGI, strNomeArq;
            // ObtemNomeCompletoArquivoSGI_Open returns the full path and, through the out
            // parameter, strNomeArq, which is used only in the success message.
            strArqSGI = CFantomaSGI.ObtemNomeCompletoArquivoSGI_Open(szs4_DlgLegJanExecucaoPadraoFim.STRX,out strNomeArq);
            try
            {
                ConverteSalvaArquivoEGSnrc(strArqSGI);
                RestabelecePadraoFechaAplicativoWF(strPadrao, string.Format(strFormatadaFim,strNomeArq));
            }
            catch (Exception erro)
            {
                // Any exception from the conversion or the closing step is shown in a Windows
                // Forms message box, and the application stays open.
                System.Windows.Forms.MessageBox.Show(erro.Message);
            }            
        }
        /// <summary>
        /// Opens an SGI, collects its sorted ID list, and cuts out the volume those IDs span with
        /// CortaVolume. The cut volume is saved as a new SGI and the source is released.
        /// </summary>
        public void AbreCriaSGIProcessaESalvaVolSGI(AxisLabels3D[] vtszs3_Dlg1Abrir1Salvar0_JanExecucaoPadraoFim)
        {
            CriaLegsJan(vtszs3_Dlg1Abrir1Salvar0_JanExecucaoPadraoFim[1]);
            string strCompletoArqSGI_Open = CFantomaSGI.ObtemNomeCompletoArquivoSGI_Open(vtszs3_Dlg1Abrir1Salvar0_JanExecucaoPadraoFim[0].STRColunas);
            if (CStringMistas.EStringNaoNulaENaoVazia(strCompletoArqSGI_Open))
            {
                string strCompletoArqSGI_Save = CFantomaSGI.ObtemNomeCompletoArquivoSGI_Save(vtszs3_Dlg1Abrir1Salvar0_JanExecucaoPadraoFim[0].STRLinhas);
                if (CStringMistas.EStringNaoNulaENaoVazia(strCompletoArqSGI_Save))
                {                    
                    // Fixar o cursor em espera
                    this.AtualizaJanelaEFixaCursorEspera(strExecucao);

                    // The SGI is constructed straight from the path here rather than through
                    // AbreECriaSGI, so the open-path check above is the only cancel test.
                    CFantomaSGI sgi = new CFantomaSGI(strCompletoArqSGI_Open);

                    // The sorted IDs, with the argument false, define which parts of the volume
                    // VolumeOfInterest covers.
                    List<byte> listaId = sgi.ObtemListIdsOrdenados(false);
                    VolumeOfInterest voi = new VolumeOfInterest(sgi, listaId);

                    // CortaVolume returns a new SGI, so sgi and sgiMontado are separate objects.
                    // Only the original is passed on to be released.
                    CFantomaSGI sgiMontado = sgi.CortaVolume(voi);
                    sgiMontado.LiberaRestabelecePadraoSalvaFechaAplicativoWF(this, sgi, strCompletoArqSGI_Save, this.strPadrao, this.strFim);
                }
            }
        }

        /// <summary>
        /// Opens an SGI, builds a VolumeOfInterest from its sorted ID list and shows it in a
        /// Planilha. Nothing is saved here despite the name.
        /// </summary>
        public void AbreCriaSGIProcessaESalvaVol(AxisLabels3D[] vtszs3_DlgLeg00_JanExecucaoPadraoFim_PlhLegTabBotao, string[] strsNomesColunas)
        {
            CriaLegsJan(vtszs3_DlgLeg00_JanExecucaoPadraoFim_PlhLegTabBotao[1]);
            string strCompletoArqSGI_Open = CFantomaSGI.ObtemNomeCompletoArquivoSGI_Open(vtszs3_DlgLeg00_JanExecucaoPadraoFim_PlhLegTabBotao[0].STRColunas);
            if (CStringMistas.EStringNaoNulaENaoVazia(strCompletoArqSGI_Open))
            {
                CFantomaSGI sgi = new CFantomaSGI(strCompletoArqSGI_Open);

                List<byte> listaId = sgi.ObtemListIdsOrdenados(false);
                                
                VolumeOfInterest voi = new VolumeOfInterest(sgi, listaId);
                // The source SGI is released before the table opens. Only voi is handed to
                // Planilha.
                LiberaRestabelecePadrao(strPadrao, sgi);

                // Element 2 of the label array supplies the table legends, and strsNomesColunas
                // supplies its column names.
                Planilha plh = new Planilha(this.Icon, voi, vtszs3_DlgLeg00_JanExecucaoPadraoFim_PlhLegTabBotao[2], strsNomesColunas);
                plh.ShowDialog();
            }
        }
        /// <summary>
        /// Converts a loaded SGI into a CFantomaSID and saves it to a .sid path chosen by the user,
        /// then closes the application.
        /// </summary>
        public void AbreCriaSGIProcessaESalvaSID(DimensionNames4D szs4_DlgLegJanExecucaoPadraoFim)
        {
            CriaLegsJan(szs4_DlgLegJanExecucaoPadraoFim, 1, 2, 3);

            CFantomaSGI sgi = AbreECriaSGI(szs4_DlgLegJanExecucaoPadraoFim.STRX);
            if (sgi == null) return;
            // The SID save dialog comes after the SGI is loaded, so cancelling it leaves the
            // loaded SGI in memory.
            string strCompletoArqSID_Save = CFantomaSID.ObtemNomeCompletoArquivoSID_Save();
            if (CStringMistas.EStringNaoNulaENaoVazia(strCompletoArqSID_Save))
            {                
                this.AtualizaJanelaEFixaCursorEspera(strExecucao);
                // The SID is built from the loaded SGI through the CFantomaSID(CFantomaSGI)
                // constructor.
                CFantomaSID sid = new CFantomaSID(sgi);        
                // The SID saves itself, releases the source sgi, restores strPadrao and closes
                // with strFim in one call.
                sid.LiberaRestabelecePadraoSalvaFechaAplicativoWF(this, sgi, strCompletoArqSID_Save, strPadrao, strFim);
            }
        }
        /// <summary>
        /// Reverse of AbreCriaSGIProcessaESalvaSID: loads a SID, builds a CFantomaSGI from it and
        /// saves that as an SGI.
        /// </summary>
        public void AbreCriaSIDProcessaESalvaSGI(DimensionNames4D szs4_DlgLegJanExecucaoPadraoFim)
        {
            CriaLegsJan(szs4_DlgLegJanExecucaoPadraoFim, 1, 2, 3);

            CFantomaSID sid = AbreECriaSID(szs4_DlgLegJanExecucaoPadraoFim.STRX);        
            // This save dialog uses the parameterless overload, so no label from the name set is
            // passed to it.
            string strCompletoArqSGI_Save = CFantomaSGI.ObtemNomeCompletoArquivoSGI_Save();
            if (CStringMistas.EStringNaoNulaENaoVazia(strCompletoArqSGI_Save))
            {                
                this.AtualizaJanelaEFixaCursorEspera(strExecucao);
                // The CFantomaSGI(CFantomaSID) constructor overload does the conversion, and the
                // source sid is passed on next to be released.
                CFantomaSGI sgi = new CFantomaSGI(sid);        
                sgi.LiberaRestabelecePadraoSalvaFechaAplicativoWF(this, sid, strCompletoArqSGI_Save, strPadrao, strFim);
            }
        }        
    }
}
