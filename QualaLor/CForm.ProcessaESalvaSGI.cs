/*
 * Glue code for a family of menu actions that build a phantom volume (CFantomaSGI) or an RGB image
 * (CFantomaRGB) and then save it. Most overloads first set up window texts through CriaLegsJan or
 * CriaLegsJan_strFormatadaFim. Most of them then ask for a save path and show one or more modal
 * dialogs, and each dialog's bCalcular flag decides whether the next step runs. The confirmed
 * dialogs go to a caller-supplied delegate that does the actual computation, so no data is built
 * in these methods. The returned object saves itself through RestabeleceSalvaSGI,
 * LiberaRestabelecePadraoSalvaFechaAplicativoWF or SalvaImagemRGB, receiving this form, the field
 * strPadrao and either strFim or a message formatted from strFormatadaFim.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.Management;
using ArquivosDeDados;
using System.Activities.Presentation.Model;
using System.Windows.Media.Media3D;

namespace QualaLor
{
    using Math = System.Math;
    using PointMW3 = System.Windows.Media.Media3D.Point3D;

    public partial class CForm : Form
    {
        /// <summary>
        /// Two-form variant. The first CLF form is built by CriaFclf from the whole label array and
        /// the second directly from element 4, so the array must hold at least five entries. The
        /// delegate receives both forms in the order A, B, and only after both dialogs end with
        /// bCalcular set.
        /// </summary>
        public void ProcessaESalvaSGI2(PointMW3 ptr3dLarguras_FclfTextBoxLabel,
                                       AxisLabels3D[] vtszs3_JanExecucaoPadraoFim_FclfLeg00_FclfLabels_FclfValores_Fclf2LegLabelValor,
                                       PhantomSgiFromTwoClfs fd)
        {
            // Element 0 goes to CriaLegsJan. The whole array, element 0 included, is later handed
            // to CriaFclf as well.
            CriaLegsJan(vtszs3_JanExecucaoPadraoFim_FclfLeg00_FclfLabels_FclfValores_Fclf2LegLabelValor[0]);
            // The path is asked for before any parameter dialog is shown. When the returned text
            // fails the check below, no form is shown and nothing is computed.
            string strNomeCompletoArquivoSGI = CFantomaSGI.ObtemNomeCompletoArquivoSGI_Save();


            if (CStringMistas.EStringNaoNulaENaoVazia(strNomeCompletoArquivoSGI))
            {
                // The value 21 and the three-point size are passed to CriaFclf unchanged.
                FormaCLF fclfA = CriaFclf(21, ptr3dLarguras_FclfTextBoxLabel,
                                             vtszs3_JanExecucaoPadraoFim_FclfLeg00_FclfLabels_FclfValores_Fclf2LegLabelValor);

                // ShowDialog blocks until the form closes, and only then is bCalcular read to tell
                // confirm from cancel.
                fclfA.ShowDialog();
                if (fclfA.bCalcular)
                {
                    // The second form comes from the constructor rather than CriaFclf and takes
                    // only element 4, together with the same three-point size.
                    FormaCLF fclfB = new FormaCLF(this.Icon, ptr3dLarguras_FclfTextBoxLabel,
                                                             vtszs3_JanExecucaoPadraoFim_FclfLeg00_FclfLabels_FclfValores_Fclf2LegLabelValor[4]);
                    fclfB.ShowDialog();
                    if (fclfB.bCalcular)
                    {
                        // Called with strExecucao right before the delegate, so whatever it sets
                        // is already in place while the synchronous computation runs.
                        this.AtualizaJanelaEFixaCursorEspera(strExecucao);
                        CFantomaSGI sgi = fd(fclfA, fclfB);
                        // Saving is left to the phantom itself, which receives this form,
                        // strPadrao, the chosen path and strFim.
                        sgi.RestabeleceSalvaSGI(this, this.strPadrao, strNomeCompletoArquivoSGI, this.strFim);
                    }
                }
            }
        }

        /// <summary>
        /// Axis-addition variant. After the path is chosen, an AdicoesSGIXYZ dialog collects the
        /// inputs and is the delegate's only argument.
        /// </summary>
        public void ProcessaESalvaSGI(AxisLabels3D szs3_JanExecucaoPadraoFim, PhantomSgiFromAxes fd)
        {
            CriaLegsJan(szs3_JanExecucaoPadraoFim);
            string strNomeCompletoArquivoSGI = CFantomaSGI.ObtemNomeCompletoArquivoSGI_Save();


            if (CStringMistas.EStringNaoNulaENaoVazia(strNomeCompletoArquivoSGI))
            {
                // Only this form's icon is passed; no label texts from the caller reach this
                // dialog.
                AdicoesSGIXYZ adicoesXYZ = new AdicoesSGIXYZ(this.Icon);
                adicoesXYZ.ShowDialog();
                if (adicoesXYZ.bCalcular)
                {
                    this.AtualizaJanelaEFixaCursorEspera(strExecucao);
                    CFantomaSGI sgi = fd(adicoesXYZ);
                    // A null result from the delegate ends the action with nothing saved.
                    if (sgi != null) sgi.RestabeleceSalvaSGI(this, this.strPadrao, strNomeCompletoArquivoSGI, this.strFim);
                }
                else return;
            }
        }

        /// <summary>
        /// RGB variant with no dialog. The delegate takes no arguments, and no save path is
        /// requested in this method; SalvaImagemRGB receives only strFim.
        /// </summary>
        public void ProcessaESalvaRGB(AxisLabels3D szs3_JanExecucaoPadraoFim, fdToRGB fd)
        {
            CriaLegsJan(szs3_JanExecucaoPadraoFim);
            CFantomaRGB rgb = fd();
            if (rgb != null)
            {
                // Runs with strPadrao before SalvaImagemRGB, as in the other single-image
                // overloads.
                RestabeleceLegendaCursorPadroes(this.strPadrao);
                rgb.SalvaImagemRGB(this.strFim);
            }
        }

        /// <summary>
        /// Single-form RGB variant. CriaFclf builds the form from the size point and the label
        /// array, and the confirmed form is the delegate's only argument.
        /// </summary>
        public void ProcessaESalvaRGB(PointMW3 ptr3dLarguras_FclfTextBoxLabel, AxisLabels3D[] vtszs3_JanExecucaoPadraoFim_FclfLeg00_FclfLabels_FclfValores, fdToRGB_Fclf fd)
        {
            this.CriaLegsJan(vtszs3_JanExecucaoPadraoFim_FclfLeg00_FclfLabels_FclfValores[0]);
            FormaCLF fclf = CriaFclf(21, ptr3dLarguras_FclfTextBoxLabel, vtszs3_JanExecucaoPadraoFim_FclfLeg00_FclfLabels_FclfValores);

            fclf.ShowDialog();
            // On cancel the method returns before the delegate runs, so
            // RestabeleceLegendaCursorPadroes is not called either.
            if (fclf.bCalcular)
            {
                CFantomaRGB rgb = fd(fclf);
                RestabeleceLegendaCursorPadroes(this.strPadrao);
                rgb.SalvaImagemRGB(this.strFim);
            }
            else return;
        }

        /// <summary>
        /// Spreadsheet RGB variant. The matrix mtr2dListaEntrada, element 1 of the label array and
        /// the column names build a Planilha, while element 0 goes to CriaLegsJan.
        /// </summary>
        public void ProcessaESalvaRGB(AxisLabels3D[] vtszs3_JanExecucaoPadraoFim_PlhLegJanTab0, double[,] mtr2dListaEntrada, string[] strsNomesColunas, fdToRGB_Plh fd)
        {
            CriaLegsJan(vtszs3_JanExecucaoPadraoFim_PlhLegJanTab0[0]);

            Planilha plh = new Planilha(this.Icon, mtr2dListaEntrada, vtszs3_JanExecucaoPadraoFim_PlhLegJanTab0[1], strsNomesColunas);
            plh.ShowDialog();
            if (plh.bCalcular)
            {
                // The confirmed Planilha is the delegate's only argument.
                CFantomaRGB rgb = fd(plh);
                RestabeleceLegendaCursorPadroes(this.strPadrao);
                rgb.SalvaImagemRGB(this.strFim);
            }
            else return;
        }

        /// <summary>
        /// Multi-image variant. The delegate receives only the chosen file name, after which
        /// LiberaRestabelecePadrao and FechaAplicativoWF run with strPadrao and strFim.
        /// </summary>
        public void ProcessaESalvaRGBs(DimensionNames4D szs4_DlgLegJanExecucaoPadraoFim, fdToVoid_Str fd)
        {
            // The 4D names are passed along with the fixed indices 1, 2, 3 exactly as given.
            CriaLegsJan(szs4_DlgLegJanExecucaoPadraoFim, 1, 2, 3);
            SaveFileDialog sfd;
            // STRX of the names goes to CriaSaveFileDialogRGB. The dialog object is kept so that
            // LiberaRestabelecePadrao can take it afterwards.
            sfd = CFantomaRGB.CriaSaveFileDialogRGB(szs4_DlgLegJanExecucaoPadraoFim.STRX);

            // Only DialogResult.OK proceeds; any other result returns without calling the
            // delegate.
            if (sfd.ShowDialog() == DialogResult.OK)
            {
                fd(sfd.FileName);
                // The dialog object is handed over only after the delegate has used its FileName.
                LiberaRestabelecePadrao(this.strPadrao, sfd);
                FechaAplicativoWF(this.strFim);
            }
            else return;
        }

        /// <summary>
        /// SGI variant with no dialog other than the save path. The delegate takes no arguments.
        /// </summary>
        public void ProcessaESalvaSGI(AxisLabels3D szs3_JanExecucaoPadraoFim, GetPhantomSgi fd)
        {
            CriaLegsJan(szs3_JanExecucaoPadraoFim);
            string strNomeCompletoArquivoSGI = CFantomaSGI.ObtemNomeCompletoArquivoSGI_Save();


            // Every SGI overload in this class gates its work on this same path check.
            if (CStringMistas.EStringNaoNulaENaoVazia(strNomeCompletoArquivoSGI))
            {
                this.AtualizaJanelaEFixaCursorEspera(strExecucao);
                CFantomaSGI sgi = fd();
                if (sgi != null) sgi.RestabeleceSalvaSGI(this, this.strPadrao, strNomeCompletoArquivoSGI, this.strFim);
            }
        }

        //=================================== ProcessaESalvaSGI ===================================

        public void ProcessaESalvaSGI(AxisLabels3D szs3_JanExecucaoPadraoFim, fdToSgi_Byte fd)
        {
            this.CriaLegsJan(szs3_JanExecucaoPadraoFim);
            string strNomeCompletoArquivoSGI = CFantomaSGI.ObtemNomeCompletoArquivoSGI_Save();


            if (CStringMistas.EStringNaoNulaENaoVazia(strNomeCompletoArquivoSGI))
            {
                // The delegate is called with the literal 0, and no strExecucao step precedes it,
                // unlike the overload above.
                CFantomaSGI sgi = fd(0);
                if (sgi != null) sgi.RestabeleceSalvaSGI(this, this.strPadrao, strNomeCompletoArquivoSGI, this.strFim);
            }
        }

        /// <summary>
        /// Derived-phantom variant. An existing SGI is opened first, a save path is asked for next,
        /// and the delegate builds a second phantom from the first. Element 0 supplies the texts
        /// for both file prompts, and element 1 goes to CriaLegsJan.
        /// </summary>
        public void ProcessaESalvaSGI(AxisLabels3D[] vtszs3_Dlg1Abrir1Salvar0_JanExecucaoPadraoFim, PhantomSgiFromSgi fd)
        {
            CriaLegsJan(vtszs3_Dlg1Abrir1Salvar0_JanExecucaoPadraoFim[1]);

            // STRColunas of element 0 is the argument to AbreECriaSGI. A null result returns
            // before any save path is requested.
            CFantomaSGI sgi_1 = AbreECriaSGI(vtszs3_Dlg1Abrir1Salvar0_JanExecucaoPadraoFim[0].STRColunas);
            if (sgi_1 != null)
            {
                // This save-path overload takes STRLinhas of element 0, unlike the parameterless
                // call used elsewhere.
                string strNomeCompletoArquivoSGI = CFantomaSGI.ObtemNomeCompletoArquivoSGI_Save(vtszs3_Dlg1Abrir1Salvar0_JanExecucaoPadraoFim[0].STRLinhas);
                if (CStringMistas.EStringNaoNulaENaoVazia(strNomeCompletoArquivoSGI))
                {
                    this.AtualizaJanelaEFixaCursorEspera(strExecucao);
                    CFantomaSGI sgi_2 = fd(sgi_1);
                    // Both phantoms reach the final call. sgi_2 does the work, and sgi_1 is passed
                    // along with the path, strPadrao and strFim.
                    if (sgi_2 != null) sgi_2.LiberaRestabelecePadraoSalvaFechaAplicativoWF(this, sgi_1, strNomeCompletoArquivoSGI, this.strPadrao, this.strFim);
                }
                else return;
            }
            else return;
        }

        /// <summary>
        /// Extends the derived-phantom flow with a CLF form and then a spreadsheet. Element 2
        /// builds the form and element 3 the Planilha, so the array needs at least four entries.
        /// Each step returns on cancel, and the delegate gets the spreadsheet first and the opened
        /// phantom second.
        /// </summary>
        public void ProcessaESalvaSGI(AxisLabels3D[] vtszs3_Dlg1Abrir1Salvar0_JanExecucaoPadraoFim_FclfLegLabelValor_PlhLegJanTab0, string[] strsNomesColunas, PhantomSgiFromSpreadsheetAndSgi fd)
        {
            CriaLegsJan(vtszs3_Dlg1Abrir1Salvar0_JanExecucaoPadraoFim_FclfLegLabelValor_PlhLegJanTab0[1]);

            CFantomaSGI sgi_1 = AbreECriaSGI(vtszs3_Dlg1Abrir1Salvar0_JanExecucaoPadraoFim_FclfLegLabelValor_PlhLegJanTab0[0].STRColunas);
            if (sgi_1 != null)
            {
                string strNomeCompletoArquivoSGI = CFantomaSGI.ObtemNomeCompletoArquivoSGI_Save(vtszs3_Dlg1Abrir1Salvar0_JanExecucaoPadraoFim_FclfLegLabelValor_PlhLegJanTab0[0].STRLinhas);
                if (CStringMistas.EStringNaoNulaENaoVazia(strNomeCompletoArquivoSGI))
                {
                    FormaCLF fclf = new FormaCLF(this.Icon, vtszs3_Dlg1Abrir1Salvar0_JanExecucaoPadraoFim_FclfLegLabelValor_PlhLegJanTab0[2]);
                    fclf.ShowDialog();
                    if (fclf.bCalcular)
                    {
                        // The spreadsheet's starting list comes from CConverteWF.ToArrayList with
                        // the form's integer, the column count and an empty string. With four
                        // column names, 4 is passed as the count.
                        Planilha plh = new Planilha(this.Icon, CConverteWF.ToArrayList(fclf.ToInt(), strsNomesColunas.Length, String.Empty), vtszs3_Dlg1Abrir1Salvar0_JanExecucaoPadraoFim_FclfLegLabelValor_PlhLegJanTab0[3], strsNomesColunas);
                        plh.ShowDialog();
                        if (plh.bCalcular)
                        {
                            this.AtualizaJanelaEFixaCursorEspera(strExecucao);
                            CFantomaSGI sgi_2 = fd(plh, sgi_1);
                            if (sgi_2 != null) sgi_2.LiberaRestabelecePadraoSalvaFechaAplicativoWF(this, sgi_1, strNomeCompletoArquivoSGI, this.strPadrao, this.strFim);
                        }
                        else return;
                    }
                    else return;
                }
                else return;
            }
            else return;
        }

        /// <summary>
        /// Same chain as the previous overload, plus a text file. After the spreadsheet, a TXT file
        /// is opened into a CListString, and the delegate receives the spreadsheet, the list and
        /// the source phantom in that order.
        /// </summary>
        public void ProcessaESalvaSGI(AxisLabels3D[] vtszs3_Dlg1Abrir1Salvar0_JanExecucaoPadraoFim_FclfLegLabelValor_PlhLegJanTab0, string[] strsNomesColunas, fdToSgi_PlhCListStringSgi fd)
        {
            CriaLegsJan(vtszs3_Dlg1Abrir1Salvar0_JanExecucaoPadraoFim_FclfLegLabelValor_PlhLegJanTab0[1]);

            CFantomaSGI sgi_1 = AbreECriaSGI(vtszs3_Dlg1Abrir1Salvar0_JanExecucaoPadraoFim_FclfLegLabelValor_PlhLegJanTab0[0].STRColunas);
            if (sgi_1 != null)
            {
                string strNomeCompletoArquivoSGI = CFantomaSGI.ObtemNomeCompletoArquivoSGI_Save(vtszs3_Dlg1Abrir1Salvar0_JanExecucaoPadraoFim_FclfLegLabelValor_PlhLegJanTab0[0].STRLinhas);
                if (CStringMistas.EStringNaoNulaENaoVazia(strNomeCompletoArquivoSGI))
                {
                    FormaCLF fclf = new FormaCLF(this.Icon, vtszs3_Dlg1Abrir1Salvar0_JanExecucaoPadraoFim_FclfLegLabelValor_PlhLegJanTab0[2]);
                    fclf.ShowDialog();
                    if (fclf.bCalcular)
                    {
                        Planilha plh = new Planilha(this.Icon, CConverteWF.ToArrayList(fclf.ToInt(), strsNomesColunas.Length, String.Empty), vtszs3_Dlg1Abrir1Salvar0_JanExecucaoPadraoFim_FclfLegLabelValor_PlhLegJanTab0[3], strsNomesColunas);
                        plh.ShowDialog();
                        if (plh.bCalcular)
                        {
                            // A null list ends the action after both dialogs were already
                            // confirmed, with nothing computed or saved.
                            CListString lsA = CListString.AbreArquivoTXTConverteParaCListString(EnumTextFormat.txt, "Abrir o Arquivo TXT com os Ids, Volumes e Localizações do Fantoma...");
                            if (lsA != null)
                            {
                                // The wait state is set only after every input, the text file
                                // included, has been gathered.
                                this.AtualizaJanelaEFixaCursorEspera(strExecucao);
                                CFantomaSGI sgi_2 = fd(plh, lsA, sgi_1);
                                if (sgi_2 != null) sgi_2.LiberaRestabelecePadraoSalvaFechaAplicativoWF(this, sgi_1, strNomeCompletoArquivoSGI, this.strPadrao, this.strFim);
                            }
                            else return;
                        }
                        else return;
                    }
                    else return;
                }
                else return;
            }
            else return;
        }

        /// <summary>
        /// Single-form SGI variant without a size point. CriaFclf is called with 21 and the label
        /// array alone.
        /// </summary>
        public void ProcessaESalvaSGI(AxisLabels3D[] vtszs3_JanExecucaoPadraoFim_FclfLeg00_FclfLabels_FclfValores, PhantomSgiFromClf fd)
        {
            this.CriaLegsJan(vtszs3_JanExecucaoPadraoFim_FclfLeg00_FclfLabels_FclfValores[0]);
            string strNomeCompletoArquivoSGI = CFantomaSGI.ObtemNomeCompletoArquivoSGI_Save();

            if (CStringMistas.EStringNaoNulaENaoVazia(strNomeCompletoArquivoSGI))
            {
                FormaCLF fjanA = CriaFclf(21, vtszs3_JanExecucaoPadraoFim_FclfLeg00_FclfLabels_FclfValores);
                fjanA.ShowDialog();
                if (fjanA.bCalcular)
                {
                    this.AtualizaJanelaEFixaCursorEspera(strExecucao);
                    CFantomaSGI sgi = fd(fjanA);
                    if (sgi != null) sgi.RestabeleceSalvaSGI(this, this.strPadrao, strNomeCompletoArquivoSGI, this.strFim);
                }
            }
        }

        /// <summary>
        /// Same flow as the overload above, except that CriaFclf also receives
        /// ptr3dJanTextBoxLabel, and a cancelled form returns explicitly.
        /// </summary>
        public void ProcessaESalvaSGI(PointMW3 ptr3dJanTextBoxLabel, AxisLabels3D[] vtszs3_JanExecucaoPadraoFim_FclfLeg00_FclfLabels_FclfValores, PhantomSgiFromClf fd)
        {
            this.CriaLegsJan(vtszs3_JanExecucaoPadraoFim_FclfLeg00_FclfLabels_FclfValores[0]);
            string strNomeCompletoArquivoSGI = CFantomaSGI.ObtemNomeCompletoArquivoSGI_Save();


            if (CStringMistas.EStringNaoNulaENaoVazia(strNomeCompletoArquivoSGI))
            {
                FormaCLF fjanA = CriaFclf(21, ptr3dJanTextBoxLabel, vtszs3_JanExecucaoPadraoFim_FclfLeg00_FclfLabels_FclfValores);
                fjanA.ShowDialog();
                if (fjanA.bCalcular)
                {
                    this.AtualizaJanelaEFixaCursorEspera(strExecucao);
                    CFantomaSGI sgi = fd(fjanA);
                    if (sgi != null) sgi.RestabeleceSalvaSGI(this, this.strPadrao, strNomeCompletoArquivoSGI, this.strFim);
                }
                else return;
            }
        }

        /// <summary>
        /// Two-delegate variant. fde builds the phantom and is handed fdi together with the form;
        /// fdi is never called in this method itself. No strExecucao step happens before fde here.
        /// </summary>
        public void ProcessaESalvaSGI(PointMW3 ptr3dJanTextBoxLabel, AxisLabels3D[] vtszs3_JanExecucaoPadraoFim_FclfLeg00_FclfLabels_FclfValores,
                                      PhantomSgiFromClfAndVolumeFunction fde, fdToByte_Array1DRVolSgi fdi)
        {
            this.CriaLegsJan(vtszs3_JanExecucaoPadraoFim_FclfLeg00_FclfLabels_FclfValores[0]);
            string strNomeCompletoArquivoSGI = CFantomaSGI.ObtemNomeCompletoArquivoSGI_Save();

            if (CStringMistas.EStringNaoNulaENaoVazia(strNomeCompletoArquivoSGI))
            {
                FormaCLF fjanA = CriaFclf(21, ptr3dJanTextBoxLabel, vtszs3_JanExecucaoPadraoFim_FclfLeg00_FclfLabels_FclfValores);
                fjanA.ShowDialog();
                if (fjanA.bCalcular)
                {
                    CFantomaSGI sgi = fde(fjanA, fdi);
                    if (sgi != null) sgi.RestabeleceSalvaSGI(this, this.strPadrao, strNomeCompletoArquivoSGI, this.strFim);
                }
            }
        }

        /// <summary>
        /// Resampling variant. It uses CriaLegsJan_strFormatadaFim, so the final message is
        /// strFormatadaFim filled with the result's dimensions. After a CLF form built from element
        /// 1, a ColecaoRadioButton of the given kind is shown, and the delegate receives the enum
        /// plus a label pair built from both dialogs.
        /// </summary>
        public void ProcessaESalvaSGI(EnumTipoReamostragem enumvalor, EnumTipoColecaoRadioButton enumtipocolecao, AxisLabels3D[] vtszs3_JanExecucaoPadraoFim_FclfLegLabelValor, PhantomSgiFromSamplingAndSzs3 fd)
        {
            CriaLegsJan_strFormatadaFim(vtszs3_JanExecucaoPadraoFim_FclfLegLabelValor[0]);

            string strNomeCompletoArquivoSGI = CFantomaSGI.ObtemNomeCompletoArquivoSGI_Save();

            if (CStringMistas.EStringNaoNulaENaoVazia(strNomeCompletoArquivoSGI))
            {
                FormaCLF fclfA = new FormaCLF(Icon, vtszs3_JanExecucaoPadraoFim_FclfLegLabelValor[1]);
                fclfA.ShowDialog();
                if (fclfA.bCalcular)
                {
                    // The group text comes from the static ColecaoRadioButton.strLegendaGrp, not
                    // from the label array.
                    ColecaoRadioButton colecaodim = new ColecaoRadioButton(Icon, ColecaoRadioButton.strLegendaGrp, enumtipocolecao);
                    colecaodim.ShowDialog();
                    if (colecaodim.bCalcular)
                    {
                        // The new AxisLabels3D pairs fclfA[0] with the label of the chosen radio
                        // button.
                        CFantomaSGI sgi = fd(enumvalor, new AxisLabels3D(fclfA[0], colecaodim.strLegendaRadioButton));
                        // Placeholders {0}, {1} and {2} of strFormatadaFim take Linhas, Colunas
                        // and Fatias. A 128 x 96 x 40 result fills them with 128, 96 and 40.
                        if (sgi != null) sgi.RestabeleceSalvaSGI(this, strPadrao, strNomeCompletoArquivoSGI, string.Format(strFormatadaFim, sgi.Linhas, sgi.Colunas, sgi.Fatias));
                    }
                    else return;
                }
            }
        }

        /// <summary>
        /// Spreadsheet-only SGI variant. The caller supplies the starting ArrayList, and the
        /// Planilha also gets element 1 of the labels, the column names and the int array {60, 40}
        /// as given.
        /// </summary>
        public void ProcessaESalvaSGI(AxisLabels3D[] vtszs3_JanExecucaoPadraoFim_PlhLegJanTab0, ArrayList listaEntrada_Plh, string[] strsNomesColunas, PhantomSgiFromSpreadsheet fd)
        {
            CriaLegsJan(vtszs3_JanExecucaoPadraoFim_PlhLegJanTab0[0]);

            string strNomeCompletoArquivoSGI = CFantomaSGI.ObtemNomeCompletoArquivoSGI_Save();
            if (CStringMistas.EStringNaoNulaENaoVazia(strNomeCompletoArquivoSGI))
            {
                Planilha planilha = new Planilha(this.Icon, listaEntrada_Plh,
                                                            vtszs3_JanExecucaoPadraoFim_PlhLegJanTab0[1], strsNomesColunas, new int[] { 60, 40 });
                planilha.ShowDialog();
                if (planilha.bCalcular)
                {
                    CFantomaSGI sgi = fd(planilha);
                    if (sgi != null) sgi.RestabeleceSalvaSGI(this, this.strPadrao, strNomeCompletoArquivoSGI, this.strFim);
                }
            }
        }

        /// <summary>
        /// Form-then-spreadsheet variant. The form's integer seeds the starting list, and the
        /// Planilha is built with this form's Text in place of a label from the array.
        /// </summary>
        public void ProcessaESalvaSGI(AxisLabels3D[] vtszs3_JanExecucaoPadraoFim_FclfLegLabelValor_PlhLegJanTab, string[] strsNomesColunas, PhantomSgiFromSpreadsheet fd)
        {
            CriaLegsJan(vtszs3_JanExecucaoPadraoFim_FclfLegLabelValor_PlhLegJanTab[0]);

            string strNomeCompletoArquivoSGI = CFantomaSGI.ObtemNomeCompletoArquivoSGI_Save();
            if (CStringMistas.EStringNaoNulaENaoVazia(strNomeCompletoArquivoSGI))
            {
                FormaCLF fjanA = new FormaCLF(Icon, vtszs3_JanExecucaoPadraoFim_FclfLegLabelValor_PlhLegJanTab[1]);
                fjanA.ShowDialog();
                if (fjanA.bCalcular)
                {
                    // 2 is passed as the column count to ToArrayList whatever the length of
                    // strsNomesColunas.
                    Planilha planilha = new Planilha(this.Icon, CConverteWF.ToArrayList(fjanA.ToInt(), 2, String.Empty), this.Text, strsNomesColunas);
                    planilha.ShowDialog();
                    if (planilha.bCalcular)
                    {
                        if (CStringMistas.EStringNaoNulaENaoVazia(strNomeCompletoArquivoSGI))
                        {
                            this.AtualizaJanelaEFixaCursorEspera(strExecucao);
                            CFantomaSGI sgi = fd(planilha);
                            if (sgi != null) sgi.RestabeleceSalvaSGI(this, this.strPadrao, strNomeCompletoArquivoSGI, this.strFim);
                        }
                    }
                }
                else return;
            }
        }

        /// <summary>
        /// The dialog layout depends on the array's length. With three entries, the CLF form uses
        /// element 1 directly and the radio labels come from element 2. With any other length,
        /// elements 1 to 3 are repacked into a three-entry array for the form, and the radio
        /// collection uses element 1.
        /// </summary>
        public void ProcessaESalvaSGI(AxisLabels3D[] vtszs3_JanExecucaoPadraoFim_FclfLegCrbJanGrp_FclfLabels_FclfValores, string[] strsLegsRadioButton, PhantomSgiFromClfAndRadios fd)
        {
            CriaLegsJan(vtszs3_JanExecucaoPadraoFim_FclfLegCrbJanGrp_FclfLabels_FclfValores[0]);

            string strNomeCompletoArquivoSGI = CFantomaSGI.ObtemNomeCompletoArquivoSGI_Save();
            if (CStringMistas.EStringNaoNulaENaoVazia(strNomeCompletoArquivoSGI))
            {
                FormaCLF fclfA;
                if (vtszs3_JanExecucaoPadraoFim_FclfLegCrbJanGrp_FclfLabels_FclfValores.Length == 3)
                    fclfA = new FormaCLF(Icon, vtszs3_JanExecucaoPadraoFim_FclfLegCrbJanGrp_FclfLabels_FclfValores[1]);
                else
                {
                    // The repacked first entry keeps only STRColunas of element 1, placed between
                    // two empty strings, followed by elements 2 and 3 unchanged. With a four-entry
                    // array, every index from 0 to 3 is read.
                    AxisLabels3D[] szs3ParaFormaDuasCaixas = new AxisLabels3D[] { new AxisLabels3D(String.Empty,
                                                                      vtszs3_JanExecucaoPadraoFim_FclfLegCrbJanGrp_FclfLabels_FclfValores[1].STRColunas, String.Empty),
                                                                      vtszs3_JanExecucaoPadraoFim_FclfLegCrbJanGrp_FclfLabels_FclfValores[2],
                                                                      vtszs3_JanExecucaoPadraoFim_FclfLegCrbJanGrp_FclfLabels_FclfValores[3],
                    };
                    fclfA = new FormaCLF(Icon, szs3ParaFormaDuasCaixas);
                }
                fclfA.ShowDialog();
                if (fclfA.bCalcular)
                {
                    AxisLabels3D szs3ParaColecaoRadioButton;

                    // Repeats the length test. With three entries, a new label is built from an
                    // empty first text and element 2's STRColunas and STRLinhas.
                    if (vtszs3_JanExecucaoPadraoFim_FclfLegCrbJanGrp_FclfLabels_FclfValores.Length == 3)
                        szs3ParaColecaoRadioButton = new AxisLabels3D(String.Empty,
                                                                vtszs3_JanExecucaoPadraoFim_FclfLegCrbJanGrp_FclfLabels_FclfValores[2].STRColunas,
                                                                vtszs3_JanExecucaoPadraoFim_FclfLegCrbJanGrp_FclfLabels_FclfValores[2].STRLinhas);
                    else
                        szs3ParaColecaoRadioButton = vtszs3_JanExecucaoPadraoFim_FclfLegCrbJanGrp_FclfLabels_FclfValores[1];

                    // strsLegsRadioButton is passed through unchanged to the radio collection.
                    ColecaoRadioButton crbB = new ColecaoRadioButton(Icon, szs3ParaColecaoRadioButton, strsLegsRadioButton);
                    crbB.ShowDialog();
                    if (crbB.bCalcular)
                    {
                        // The delegate receives the confirmed form and radio collection, whichever
                        // branch built them.
                        CFantomaSGI sgi = fd(fclfA, crbB);
                        if (sgi != null) sgi.RestabeleceSalvaSGI(this, this.strPadrao, strNomeCompletoArquivoSGI, this.strFim);
                    }
                    else return;
                }
                else return;
            }
        }

        /// <summary>
        /// Bool-and-radio variant. boolvalor and strLegSelecionadaCRB go straight to the delegate,
        /// which also receives the CLF form built from element 1 and the radio collection built
        /// with element 2's STRColunas.
        /// </summary>
        public void ProcessaESalvaSGI(bool boolvalor, AxisLabels3D[] vtszs3_JanExecucaoPadraoFim_FclfLegLabelValor_CrbLeg00, string[] strsLegsRadioButton, string strLegSelecionadaCRB, fdToSgi_BoolStrFclfCrb fd)
        {
            CriaLegsJan(vtszs3_JanExecucaoPadraoFim_FclfLegLabelValor_CrbLeg00[0]);

            string strNomeCompletoArquivoSGI = CFantomaSGI.ObtemNomeCompletoArquivoSGI_Save();
            if (CStringMistas.EStringNaoNulaENaoVazia(strNomeCompletoArquivoSGI))
            {
                FormaCLF fclfA = new FormaCLF(Icon, vtszs3_JanExecucaoPadraoFim_FclfLegLabelValor_CrbLeg00[1]);
                fclfA.ShowDialog();
                if (fclfA.bCalcular)
                {
                    ColecaoRadioButton colecaodim = new ColecaoRadioButton(Icon, vtszs3_JanExecucaoPadraoFim_FclfLegLabelValor_CrbLeg00[2].STRColunas, strsLegsRadioButton);
                    colecaodim.ShowDialog();
                    if (colecaodim.bCalcular)
                    {
                        CFantomaSGI sgi = fd(boolvalor, strLegSelecionadaCRB, fclfA, colecaodim);
                        if (sgi != null) sgi.RestabeleceSalvaSGI(this, this.strPadrao, strNomeCompletoArquivoSGI, this.strFim);
                    }
                    else return;
                }
                else return;
            }
        }

        /// <summary>
        /// Resampling with a CriaFclf form. The final message is strFormatadaFim filled with the
        /// result's rows, columns and slices, in that order.
        /// </summary>
        public void ProcessaESalvaSGI(EnumTipoReamostragem enumvalor, AxisLabels3D[] vtszs3_JanExecucaoPadraoFim_FclfLeg00_FclfLabels_FclfValores, fdToSgi_EnumReamostragemFclf fd)
        {
            CriaLegsJan_strFormatadaFim(vtszs3_JanExecucaoPadraoFim_FclfLeg00_FclfLabels_FclfValores[0]);

            string strNomeCompletoArquivoSGI = CFantomaSGI.ObtemNomeCompletoArquivoSGI_Save();
            if (CStringMistas.EStringNaoNulaENaoVazia(strNomeCompletoArquivoSGI))
            {
                FormaCLF fjanA = CriaFclf(21, vtszs3_JanExecucaoPadraoFim_FclfLeg00_FclfLabels_FclfValores);
                fjanA.ShowDialog();
                if (fjanA.bCalcular)
                {
                    if (CStringMistas.EStringNaoNulaENaoVazia(strNomeCompletoArquivoSGI))
                    {
                        this.AtualizaJanelaEFixaCursorEspera(strExecucao);
                        CFantomaSGI sgi = fd(enumvalor, fjanA);
                        if (sgi != null) sgi.RestabeleceSalvaSGI(this, this.strPadrao,
                                                                       strNomeCompletoArquivoSGI, String.Format(this.strFormatadaFim, sgi.Linhas, sgi.Colunas, sgi.Fatias));
                    }
                }
            }
        }

        /// <summary>
        /// Radio-first resampling variant. The dimension choice is made before the CLF form, and
        /// its label is formatted into element 1's STRLinhas, so the form is built from the
        /// formatted text.
        /// </summary>
        public void ProcessaESalvaSGI(EnumTipoReamostragem enumvalor,
                                      AxisLabels3D[] vtszs3_JanExecucaoPadraoFim_FclfLegLabelValor_CrbLeg00, fdToSgi_EnumReamostragemEnumCLFFclf fd)
        {
            CriaLegsJan_strFormatadaFim(vtszs3_JanExecucaoPadraoFim_FclfLegLabelValor_CrbLeg00[0]);

            string strNomeCompletoArquivoSGI = CFantomaSGI.ObtemNomeCompletoArquivoSGI_Save();
            if (CStringMistas.EStringNaoNulaENaoVazia(strNomeCompletoArquivoSGI))
            {
                ColecaoRadioButton colecao = new ColecaoRadioButton(Icon, vtszs3_JanExecucaoPadraoFim_FclfLegLabelValor_CrbLeg00[2].STRColunas,
                                                                    EnumTipoColecaoRadioButton.NomesDimensoesFantoma);
                colecao.ShowDialog();
                if (colecao.bCalcular)
                {
                    // Writes into the caller's array, replacing element 1's STRLinhas with the
                    // formatted text. With a template "Dim {0}" and the choice labelled "Z", the
                    // stored text becomes "Dim Z".
                    vtszs3_JanExecucaoPadraoFim_FclfLegLabelValor_CrbLeg00[1].STRLinhas = String.Format(vtszs3_JanExecucaoPadraoFim_FclfLegLabelValor_CrbLeg00[1].STRLinhas, 
                                                                                                        colecao.strLegendaRadioButton);
                    FormaCLF fclfA = new FormaCLF(Icon, vtszs3_JanExecucaoPadraoFim_FclfLegLabelValor_CrbLeg00[1]);
                    fclfA.ShowDialog();
                    if (fclfA.bCalcular)
                    {
                        if (CStringMistas.EStringNaoNulaENaoVazia(strNomeCompletoArquivoSGI))
                        {
                            // ObtemBotaoNomesDimensoesFantoma turns the chosen label into the
                            // value passed between the enum and the form.
                            CFantomaSGI sgi = fd(enumvalor, ColecaoRadioButton.ObtemBotaoNomesDimensoesFantoma(colecao.strLegendaRadioButton), fclfA);
                            if (sgi != null) sgi.RestabeleceSalvaSGI(this, this.strPadrao,
                                                                           strNomeCompletoArquivoSGI, String.Format(this.strFormatadaFim, sgi.Linhas, sgi.Colunas, sgi.Fatias));
                        }
                    }
                    else return;
                }
                else return;
            }
        }

        /// <summary>
        /// Projection variant with no dialog. The enum goes straight to the delegate, and the
        /// message is formatted from the result's dimensions.
        /// </summary>
        public void ProcessaESalvaSGI(EnumTipoProjecao enumProjecao, AxisLabels3D szs3_JanExecucaoPadraoFim, fdToSgi_EnumProjecao fd)
        {
            CriaLegsJan_strFormatadaFim(szs3_JanExecucaoPadraoFim);

            string strNomeCompletoArquivoSGI = CFantomaSGI.ObtemNomeCompletoArquivoSGI_Save();
            if (CStringMistas.EStringNaoNulaENaoVazia(strNomeCompletoArquivoSGI))
            {
                CFantomaSGI sgi = fd(enumProjecao);
                sgi.RestabeleceSalvaSGI(this, this.strPadrao, strNomeCompletoArquivoSGI, String.Format(this.strFormatadaFim, sgi.Linhas, sgi.Colunas, sgi.Fatias));
            }
        }

        /// <summary>
        /// Here the save path is requested before CriaLegsJan runs, the reverse of the order in the
        /// other overloads.
        /// </summary>
        public void ProcessaESalvaSGI(bool boolvalor, AxisLabels3D szs3_JanExecucaoPadraoFim, fdToSgi_Bool fd)
        {
            string strNomeCompletoArquivoSGI = CFantomaSGI.ObtemNomeCompletoArquivoSGI_Save();


            if (CStringMistas.EStringNaoNulaENaoVazia(strNomeCompletoArquivoSGI))
            {
                CriaLegsJan(szs3_JanExecucaoPadraoFim);

                if (EStrVazia(strNomeCompletoArquivoSGI)) return;

                this.AtualizaJanelaEFixaCursorEspera(strExecucao);
                CFantomaSGI sgi = fd(boolvalor);
                sgi.RestabeleceSalvaSGI(this, this.strPadrao, strNomeCompletoArquivoSGI, this.strFim);
            }
        }

        /// <summary>
        /// Timed variant. The delegate also returns a TimeSpan through its out parameter, and the
        /// message uses that TimeSpan's Minutes and Seconds components rather than totals.
        /// </summary>
        public void ProcessaESalvaSGI(bool boolvalor, AxisLabels3D szs3_JanExecucaoPadraoFim, fdToSgi_BoolOutTimeSpan fd)
        {
            CriaLegsJan_strFormatadaFim(szs3_JanExecucaoPadraoFim);

            string strNomeCompletoArquivoSGI = CFantomaSGI.ObtemNomeCompletoArquivoSGI_Save();
            if (CStringMistas.EStringNaoNulaENaoVazia(strNomeCompletoArquivoSGI))
            {
                CFantomaSGI sgi;
                TimeSpan tms;
                sgi = fd(boolvalor, out tms);
                // For 125 seconds, Minutes is 2 and Seconds is 5. For 65 minutes, Minutes is 5,
                // because hours are a separate component.
                sgi.RestabeleceSalvaSGI(this, this.strPadrao,
                    strNomeCompletoArquivoSGI, String.Format(this.strFormatadaFim, tms.Minutes, tms.Seconds));
            }
        }

        /// <summary>
        /// Bool-and-form variant. boolValor and the form built from element 1 reach the delegate,
        /// and no strExecucao step precedes it.
        /// </summary>
        public void ProcessaESalvaSGI(bool boolValor, AxisLabels3D[] vtszs3_JanExecucaoPadraoFim_FclfLegLabelValor, fdToSgi_BoolFclf fd)
        {
            CriaLegsJan_strFormatadaFim(vtszs3_JanExecucaoPadraoFim_FclfLegLabelValor[0]);

            string strNomeCompletoArquivoSGI = CFantomaSGI.ObtemNomeCompletoArquivoSGI_Save();
            if (CStringMistas.EStringNaoNulaENaoVazia(strNomeCompletoArquivoSGI))
            {
                FormaCLF fclfA = new FormaCLF(Icon, vtszs3_JanExecucaoPadraoFim_FclfLegLabelValor[1]);
                fclfA.ShowDialog();
                if (fclfA.bCalcular)
                {
                    CFantomaSGI sgi = fd(boolValor, fclfA);
                    sgi.RestabeleceSalvaSGI(this, this.strPadrao, strNomeCompletoArquivoSGI, String.Format(this.strFormatadaFim, sgi.Linhas, sgi.Colunas, sgi.Fatias));
                }
            }
        }

        /// <summary>
        /// Single-label variant that skips CriaLegsJan. strPadrao is taken straight from
        /// STRColunas, the form is shown before the save path is asked for, and the message comes
        /// from the static CStringMistas.strFormatoCLFSaidaSalvarSGI.
        /// </summary>
        public void ProcessaESalvaSGI(EnumTipoReamostragem enumvalor, AxisLabels3D szs3_LegsFCLFJanColVal, fdToSgi_EnumReamostragemFclf fd)
        {
            // Assigned first, so strPadrao changes even when the form is cancelled.
            this.strPadrao = szs3_LegsFCLFJanColVal.STRColunas;

            FormaCLF fclfA = new FormaCLF(this.Icon, szs3_LegsFCLFJanColVal);
            fclfA.ShowDialog();
            if (fclfA.bCalcular)
            {
                string strNomeCompletoArquivoSGI = CFantomaSGI.ObtemNomeCompletoArquivoSGI_Save();
                if (!CStringMistas.EStringNaoNulaENaoVazia(strNomeCompletoArquivoSGI)) return;
                // Sets the wait cursor directly instead of calling
                // AtualizaJanelaEFixaCursorEspera, so strExecucao is not used here.
                this.Cursor = Cursors.WaitCursor;
                CFantomaSGI sgi = fd(enumvalor, fclfA);
                if (sgi == null) return;

                sgi.RestabeleceSalvaSGI(this, this.strPadrao,
                                              strNomeCompletoArquivoSGI, String.Format(CStringMistas.strFormatoCLFSaidaSalvarSGI,
                                                                                                      sgi.Linhas, sgi.Colunas, sgi.Fatias));
            }
        }

        /// <summary>
        /// Two-enum variant. Both enums and the CriaFclf form go to the delegate, and a null result
        /// ends the action without saving.
        /// </summary>
        public void ProcessaESalvaSGI(EnumTipoReamostragem enumReamostragem, EnumVisualBMP enumVisualBMP, AxisLabels3D[] vtszs3_JanExecucaoPadraoFim_FclfLeg00_FclfLabels_FclfValores, PhantomSgiFromTwoEnumsAndClf fd)
        {
            this.CriaLegsJan(vtszs3_JanExecucaoPadraoFim_FclfLeg00_FclfLabels_FclfValores[0]);
            string strNomeCompletoArquivoSGI = CFantomaSGI.ObtemNomeCompletoArquivoSGI_Save();


            if (CStringMistas.EStringNaoNulaENaoVazia(strNomeCompletoArquivoSGI))
            {
                FormaCLF fclfA = CriaFclf(21, vtszs3_JanExecucaoPadraoFim_FclfLeg00_FclfLabels_FclfValores);
                fclfA.ShowDialog();
                if (fclfA.bCalcular)
                {
                    CFantomaSGI sgi = fd(enumReamostragem, enumVisualBMP, fclfA);
                    if (sgi == null) return;
                    sgi.RestabeleceSalvaSGI(this, this.strPadrao, strNomeCompletoArquivoSGI, String.Format(this.strFim, sgi.Linhas, sgi.Colunas, sgi.Fatias));
                }
            }
        }

        /// <summary>
        /// Same shape as the volume-function overload. fde receives the form and fdi, and fdi is
        /// never called in this method itself.
        /// </summary>
        public void ProcessaESalvaSGI(PointMW3 ptr3dJanTextBoxLabel, AxisLabels3D[] vtszs3_JanExecucaoPadraoFim_FclfLeg00_FclfLabels_FclfValores, 
                                      PhantomSgiFromClfAndByteFunction fde, fdToByte_Array3DByte fdi)
        {
            this.CriaLegsJan(vtszs3_JanExecucaoPadraoFim_FclfLeg00_FclfLabels_FclfValores[0]);
            string strNomeCompletoArquivoSGI = CFantomaSGI.ObtemNomeCompletoArquivoSGI_Save();

            if (CStringMistas.EStringNaoNulaENaoVazia(strNomeCompletoArquivoSGI))
            {
                FormaCLF fjanA = CriaFclf(21, ptr3dJanTextBoxLabel, vtszs3_JanExecucaoPadraoFim_FclfLeg00_FclfLabels_FclfValores);
                fjanA.ShowDialog();
                if (fjanA.bCalcular)
                {
                    CFantomaSGI sgi = fde(fjanA, fdi);
                    sgi.RestabeleceSalvaSGI(this, this.strPadrao, strNomeCompletoArquivoSGI, this.strFim);
                }
            }
        }

        /// <summary>
        /// Vector-data variant. A VetorDados dialog built from element 1 is the delegate's only
        /// input.
        /// </summary>
        public void ProcessaESalvaSGI(AxisLabels3D[] vtszs3_JanExecucaoPadraoFim_FclfLegLabelValor, PhantomSgiFromVectorData fd)
        {
            CriaLegsJan_strFormatadaFim(vtszs3_JanExecucaoPadraoFim_FclfLegLabelValor[0]);

            string strNomeCompletoArquivoSGI = CFantomaSGI.ObtemNomeCompletoArquivoSGI_Save();
            if (CStringMistas.EStringNaoNulaENaoVazia(strNomeCompletoArquivoSGI))
            {
                VetorDados vetordados = new VetorDados(Icon, vtszs3_JanExecucaoPadraoFim_FclfLegLabelValor[1]);
                vetordados.ShowDialog();
                if (vetordados.bCalcular)
                {
                    CFantomaSGI sgi = fd(vetordados);
                    if (sgi == null) return;
                    // Only Fatias is passed to the format, so a 40-slice result turns {0} into 40;
                    // Linhas and Colunas are not used.
                    sgi.RestabeleceSalvaSGI(this, this.strPadrao, strNomeCompletoArquivoSGI, String.Format(this.strFormatadaFim, sgi.Fatias));
                }
                else return;
            }
        }
    }
}
