/*
 * Runs the handlers of five menu groups of the form: resampling, additions, cuts, quantization and
 * an open item that starts a web page. Each handler reads the integer tag of the clicked item
 * through MensageiroMenuItemWF and picks a branch by value. Each branch then sets shared form
 * fields (dialog captions, progress and final messages, labels and default values), whose names
 * match those in the Vt... call it makes next. It passes the result, with a method of the opened
 * image or stack or a static method, to one of the AbreCria/ProcessaESalva helpers. Because these
 * fields are shared and overwritten by every click, a branch must assign them before its Vt...
 * call reads them.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using System.Windows.Media.Media3D;
using QualaLor;

namespace DIP
{
    public partial class Form1 : CForm
    {
        #region Reamostragens
        /// <summary>
        /// Tags 0 to 9, 20, 51 and 52 have branches; any other tag falls through every test and the
        /// click does nothing beyond the cursor reset below.
        /// </summary>
        private void MenuItemReamostragens_Click(object sender, EventArgs e)
        {
            // One try covers the tag lookup and every branch, so a failure in opening, parsing or
            // processing ends the click with a message instead of leaving the handler.
            try
            {
                // The value tested below is the menu item's tag as returned by
                // MensageiroMenuItemWF.
                int iOpcao = MensageiroMenuItemWF(sender);
                // Tags 0 and 1: one image, the new width (0) or height (1) typed, the other side kept
                // in proportion.
                if (iOpcao < 2)
                {
                    // The caption goes straight to AbreECriaBMP as an argument rather than through
                    // a Vt... bundle.
                    strDlgLeg = "Abrir a imagem a ser reamostrada...";
                    szs3_JanExecucaoPadraoFim = new CSzs3D("Reamostrando a imagem de entrada...", Text, strMensagemSaidaBMP);
                    // The label depends on the tag, but the default of 256 is the same for width
                    // and height.
                    szs3_FclfLegLabelValor = new CSzs3D(Text, (iOpcao == 0) ? "Nova Largura (Nº de Colunas):" : "Nova Altura (Nº de Linhas):", "256");
                    // C# evaluates arguments left to right, so the Vt... bundle is built and the
                    // image is opened by AbreECriaBMP before ProcessaESalvaBMP starts. The
                    // resampling kind, X or Y, is the only other difference between tags 0 and 1.
                    ProcessaESalvaBMP((iOpcao == 0) ? EnumTipoReamostragem.XYSemDeformacaoX : EnumTipoReamostragem.XYSemDeformacaoY,
                        Vtszs3_JanExecucaoPadraoFim_FclfLegLabelValor(), AbreECriaBMP(strDlgLeg).ReamostragemXY_FclfR);
                }
                // Tags 2, 4 and 5: the dimension chosen by radio button is given its new size; planar
                // (2) keeps the slices, axial (4) changes only the slices and volumar (5) scales all three.
                else if (iOpcao == 2 || iOpcao == 4 || iOpcao == 5)
                {
                    strDlgLeg = "Abrir a pilha SGI a ser reamostrada...";
                    // The template uses index 1 for columns, 0 for rows and 2 for slices. With
                    // values supplied as rows 256, columns 512 and slices 100, it reads "512
                    // colunas, 256 linhas e 100 fatias".
                    szs3_JanExecucaoPadraoFim = new CSzs3D("Reamostrando a pilha SGI de entrada...", Text,
                        "A pilha SGI reamostrada tem {1} colunas, {0} linhas e {2} fatias e foi salva.\nDeseja fechar o aplicativo?");
                    // The axial kind changes only the slices, whatever dimension is chosen.
                    szs3_FclfLegLabelValor = new CSzs3D(Text, (iOpcao == 4) ? "Nº de Fatias na Saída:" : "Nova Dimensão ({0}):", "256");
                    // This legend is read only by the variant of the Vt... call ending in
                    // CrbLeg00, which is why only this branch sets it.
                    szs3_CrbLeg00 = new CSzs3D("Escolha a dimensão a ser reamostrada");
                    // The nested conditional maps tag 2 to XYSemDeformacaoX, tag 4 to Axial and
                    // tag 5 to XYZSemDeformacao.
                    EnumTipoReamostragem enumReamostragem = (iOpcao == 2) ? EnumTipoReamostragem.XYSemDeformacaoX :
                        (iOpcao == 4) ? EnumTipoReamostragem.Axial : EnumTipoReamostragem.XYZSemDeformacao;
                    // As at tag 0, the stack is opened while the arguments are evaluated, after
                    // the bundle of captions and labels has been built.
                    ProcessaESalvaSGI(enumReamostragem, Vtszs3_JanExecucaoPadraoFim_FclfLegLabelValor_CrbLeg00(), AbreECriaSGI(strDlgLeg).ReamostragemXYZ_Fclf);
                }
                // Tag 3: new width and height typed; the slices are kept.
                else if (iOpcao == 3)
                {
                    strDlgLeg = "Abrir a pilha SGI a ser reamostrada...";
                    szs3_JanExecucaoPadraoFim = new CSzs3D("Reamostrando as fatias da pilha SGI de entrada...", Text, strMensagemFecharSGI);
                    // Tag 3 splits its caption, labels and defaults over three fields, unlike the
                    // single legend-label-value field of tags 0 to 2.
                    szs3_FclfLeg00 = new CSzs3D("Reamostragem Planar Manual");
                    szs3_FclfLabels = new CSzs3D("Nº de Colunas:", "Nº de Linhas:");
                    // One default per label: 256 columns and 256 rows.
                    szs3_FclfValores = new CSzs3D("256", "256");
                    // No resampling kind is passed here; the chosen method of the opened stack
                    // receives the typed pair.
                    ProcessaESalvaSGI(Vtszs3_JanExecucaoPadraoFim_FclfLeg00_FclfLabels_FclfValores(), AbreECriaSGI(strDlgLeg).ReamostragemXY_FclfPt);
                }
                // Tag 6: the stack is resampled from the new column count and every slice is saved as
                // an image beside the stack.
                else if (iOpcao == 6)
                {
                    strDlgLeg = "Abrir a pilha SGI a ser reamostrada...";
                    szs3_JanExecucaoPadraoFim = new CSzs3D("Reamostrando a pilha SGI e salvando as suas fatias como imagens...", Text,
                        "A pilha SGI reamostrada e as imagens das suas fatias foram salvas.\nDeseja fechar o aplicativo?");
                    szs3_FclfLeg00 = new CSzs3D("Reamostragem Volumar sem Deformação");
                    szs3_FclfLabels = new CSzs3D("Nº de Colunas na Saída:", "Nome Base das Imagens de Saída:");
                    // The second default is a text value, the base name for the slice images, not
                    // a number.
                    szs3_FclfValores = new CSzs3D("256", "Reamostrada_");
                    // Alongside the resampling kind, an EnumVisualBMP value is passed, which only
                    // this branch supplies for the slice images it also writes.
                    ProcessaESalvaSGI(EnumTipoReamostragem.XYZSemDeformacao, EnumVisualBMP.Monochromatic,
                        Vtszs3_JanExecucaoPadraoFim_FclfLeg00_FclfLabels_FclfValores(), AbreECriaSGI(strDlgLeg).ReamostragemSGIBMPsXYZ_Fclf);
                }
                // Tag 7: N images resampled by the same factor, saved in their folder with a suffix.
                else if (iOpcao == 7)
                {
                    // No file is opened in this handler; the open-dialog caption travels in this
                    // field together with the form legend.
                    szs3_DlgLegFclfLeg0 = new CSzs3D("Abrir as imagens a serem reamostradas...", "Reamostragem Planar sem Deformação de N Imagens");
                    szs3_JanExecucaoPadraoFim = new CSzs3D("Reamostrando as imagens de entrada...", Text,
                        "As {0} imagens reamostradas ({2} colunas x {1} linhas) foram salvas.\nDeseja fechar o aplicativo?");
                    szs3_FclfLabels = new CSzs3D("Fator de Reamostragem:", "Nome Base das Imagens de Saída:");
                    // The factor default uses a comma as its decimal mark, as tag 9 does.
                    szs3_FclfValores = new CSzs3D("0,5", "Reamostrada_");
                    // The method passed is the form's own ReamostragemBMPsXYZ_Fclf, not a method
                    // of an opened object, because the images are opened inside
                    // AbreCriaProcessaESalvaBMPs.
                    AbreCriaProcessaESalvaBMPs(EnumTipoReamostragem.XYZSemDeformacao, Vtszs3_DlgLegFclfLeg0_JanExecucaoPadraoFim_FclfLabels_FclfValores(), ReamostragemBMPsXYZ_Fclf);
                }
                // Tag 8: new columns, rows and slices typed.
                else if (iOpcao == 8)
                {
                    strDlgLeg = "Abrir a pilha SGI a ser reamostrada...";
                    szs3_JanExecucaoPadraoFim = new CSzs3D("Reamostrando a pilha SGI de entrada...", Text,
                        "A pilha SGI reamostrada tem {1} colunas, {0} linhas e {2} fatias e foi salva.\nDeseja fechar o aplicativo?");
                    szs3_FclfLeg00 = new CSzs3D("Reamostragem Volumar Manual");
                    szs3_FclfLabels = new CSzs3D("Nº de Colunas:", "Nº de Linhas:", "Nº de Fatias:");
                    // The labels and defaults are paired by position: 256 each for columns, rows
                    // and slices.
                    szs3_FclfValores = new CSzs3D("256", "256", "256");
                    ProcessaESalvaSGI(EnumTipoReamostragem.XYZManual, Vtszs3_JanExecucaoPadraoFim_FclfLeg00_FclfLabels_FclfValores(), AbreECriaSGI(strDlgLeg).ReamostragemXYZ_FclfPt3);
                }
                // Tag 9: every SGI stack in the folder of the chosen one, resampled by the same factor.
                else if (iOpcao == 9)
                {
                    // The open-dialog caption is carried in szs3_DlgLeg00 because the helper, not
                    // this handler, opens the stacks.
                    szs3_DlgLeg00 = new CSzs3D("Abrir uma das pilhas SGI a serem reamostradas (todas as da pasta são reamostradas)...");
                    szs3_JanExecucaoPadraoFim = new CSzs3D("Reamostrando as pilhas SGI...", Text,
                        "As pilhas SGI reamostradas foram salvas na pasta ArquivosReamostrados.\nDeseja fechar o aplicativo?");
                    szs3_FclfLegLabelValor = new CSzs3D(Text, "Fator de Reamostragem:", "0,5");
                    // As at tag 7, a form method is passed, since the helper opens every stack in
                    // the folder.
                    AbreCriaSGIsProcessaESalvaSGIs(EnumTipoReamostragem.XYZSemDeformacao, Vtszs3_DlgLeg00_JanExecucaoPadraoFim_FclfLegLabelValor(), ReamostragemXYZ_Fclf);
                }
                // Tag 20: a BIN stack resampled from its new column count.
                else if (iOpcao == 20)
                {
                    strDlgLeg = "Abrir a pilha BIN a ser reamostrada...";
                    szs3_JanExecucaoPadraoFim = new CSzs3D("Reamostrando a pilha BIN de entrada...", Text, "A pilha BIN reamostrada foi salva.\nDeseja fechar o aplicativo?");
                    szs3_FclfLegLabelValor = new CSzs3D(Text, "Nº de Colunas na Saída:", "256");
                    // Same pattern as the SGI branches, but opening and saving use the BIN
                    // variants.
                    ProcessaESalvaBIN(EnumTipoReamostragem.XYZSemDeformacao, Vtszs3_JanExecucaoPadraoFim_FclfLegLabelValor(), AbreECriaBIN(strDlgLeg).ReamostragemXYZ_FclfR);
                }
                // Tags 51 and 52: enlargement where each output voxel takes a position measure (51) or
                // a value drawn from a distribution (52) of the 3 x 3 x 3 neighbourhood of its source voxel.
                else if (iOpcao == 51 || iOpcao == 52)
                {
                    strDlgLeg = "Abrir a pilha SGI a ser ampliada...";
                    szs3_JanExecucaoPadraoFim = new CSzs3D("Ampliando a pilha SGI de entrada...", Text,
                        "A pilha SGI ampliada tem {1} colunas, {0} linhas e {2} fatias e foi salva.\nDeseja fechar o aplicativo?");
                    // The label asks for more columns than the input has; the default of 512
                    // enlarges a 256-column stack by a factor of 2.
                    szs3_FclfLegLabelValor = new CSzs3D(Text, "Nº de Colunas na Saída (Maior que o da Entrada):", "512");
                    // The tag picks only the collection of radio buttons: MedidasTendencia for tag
                    // 51, FDP for tag 52.
                    ProcessaESalvaSGI(EnumTipoReamostragem.XYZSemDeformacao,
                        (iOpcao == 51) ? EnumTipoColecaoRadioButton.MedidasTendencia : EnumTipoColecaoRadioButton.FDP,
                        Vtszs3_JanExecucaoPadraoFim_FclfLegLabelValor(), AbreECriaSGI(strDlgLeg).ReamostragemXYZ);
                }
            }
            catch (Exception ex)
            {
                // Only the exception message is shown; the exception is swallowed, so execution
                // reaches the cursor reset.
                MessageBox.Show(string.Format("{0}", ex.Message));
            }
            // The reset runs after both success and a caught exception, so a wait cursor set
            // during processing does not remain.
            if (Cursor != Cursors.Default)
                Cursor = Cursors.Default;
        }
        #endregion Reamostragens

        #region Adições
        /// <summary>
        /// Tags 0 to 5 have branches; other tags do nothing.
        /// </summary>
        private void MenuItemAdicoes_Click(object sender, EventArgs e)
        {
            try
            {
                int iOpcao = MensageiroMenuItemWF(sender);
                // Tag 0: columns on the left and right and rows above and below, with one grey tone.
                if (iOpcao == 0)
                {
                    // The open-dialog caption for tag 0.
                    strDlgLeg = "Abrir a imagem para a adição da moldura...";
                    szs3_JanExecucaoPadraoFim = new CSzs3D("Adicionando linhas e colunas na imagem de entrada...", Text, strMensagemSaidaBMP);
                    szs3_FclfLeg00 = new CSzs3D("Moldura");
                    szs3_FclfLabels = new CSzs3D("Colunas à Esquerda e à Direita:", "Linhas Acima e Abaixo:", "Tom de Cinza da Moldura:");
                    // Each of the first two defaults holds two numbers: left and right columns,
                    // then rows above and below. The third holds the grey tone, 0.
                    szs3_FclfValores = new CSzs3D("10 10", "10 10", "0");
                    // The Point3D carries three numbers for ProcessaESalvaBMP. The same field is
                    // reassigned at tag 4 with 750, 500 and 150, so each branch must set it before
                    // use.
                    ptr3dLarguras_FclfTextBoxLabel = new Point3D(400, 30, 200);
                    ProcessaESalvaBMP(ptr3dLarguras_FclfTextBoxLabel, Vtszs3_JanExecucaoPadraoFim_FclfLeg00_FclfLabels_FclfValores(),
                        AbreECriaBMP(strDlgLeg).AdicionaMoldura_Fclf);
                }
                // Tag 1: the six walls (thickness and id) come from the AdicoesSGIXYZ window.
                else if (iOpcao == 1)
                {
                    strDlgLeg = "Abrir a pilha SGI para a adição de linhas, colunas e/ou fatias...";
                    szs3_JanExecucaoPadraoFim = new CSzs3D("Adicionando linhas, colunas e/ou fatias na pilha SGI...", Text, strMensagemFecharSGI);
                    // Only the messages field is set, and it is passed directly rather than
                    // through a Vt... call, because the wall sizes come from another window.
                    ProcessaESalvaSGI(szs3_JanExecucaoPadraoFim, AbreECriaSGI(strDlgLeg).ColocaFantomaNumaCaixa_Axyz);
                }
                // Tag 2: the chosen images side by side, in the order of their names.
                else if (iOpcao == 2)
                {
                    // A four-element holder joins the open-dialog caption to the three message
                    // strings in one argument.
                    szs4_DlgLegJanExecucaoPadraoFim = new CSzs4D("Abrir as imagens a serem adicionadas na imagem de saída...",
                        "Adicionando as imagens lado a lado...", Text, strMensagemSaidaBMP);
                    // The static CBitmap.AdicionaImagens is passed because the helper opens all
                    // the images itself.
                    AbreBMPsCriaProcessaESalvaBMP(szs4_DlgLegJanExecucaoPadraoFim, CBitmap.AdicionaImagens);
                }
                // Tag 3: the slices of the second stack go below those of the first.
                else if (iOpcao == 3)
                {
                    // The two captions fix which stack is the top and which is the base, so the
                    // order of the dialogs matters for the result.
                    szs3_Dlg2Abrir0 = new CSzs3D("Abrir a PRIMEIRA pilha SGI (topo)...", "Abrir a SEGUNDA pilha SGI (base)...");
                    szs3_JanExecucaoPadraoFim = new CSzs3D("Empilhando as duas pilhas SGI...", Text, strMensagemFecharSGI);
                    // The static CFantomaSGI.Empilha receives both stacks once the helper has
                    // opened them.
                    AbreCriaDoisSGIsProcessaESalvaSGI_TopoBase(Vtszs3_Dlg2Abrir0_JanExecucaoPadraoFim(), CFantomaSGI.Empilha);
                }
                // Tag 4: the organs of N stacks, added in the typed order (a later id overwrites an
                // earlier one).
                else if (iOpcao == 4)
                {
                    szs3_DlgLeg00 = new CSzs3D("Selecionar e abrir as pilhas SGIs a serem unidas...");
                    szs3_JanExecucaoPadraoFim = new CSzs3D("Adicionando os Ids requeridos na pilha SGI de saída...", Text, strMensagemFecharSGI);
                    // The default "1 2 3" puts id 1 first, among those that can be replaced.
                    szs3_FclfLegLabelValor = new CSzs3D("Lista Ordenada de Ids (dos que Podem Ser para os que Não Podem Ser Trocados)", "Ids (Separados por Espaço):", "1 2 3");
                    ptr3dLarguras_FclfTextBoxLabel = new Point3D(750, 500, 150);
                    // Unlike the wall case, the Point3D here is passed first to the N-stack
                    // helper.
                    AbreCriaSGIsProcessaESalvaSGI(ptr3dLarguras_FclfTextBoxLabel, Vtszs3_DlgLeg00_JanExecucaoPadraoFim_FclfLegLabelValor(),
                                                  CFantomaSGI.AdicionaOrgaosNaOrdemDigitada_Fclf);
                }
                // Tag 5: the voxels of one id of the donor are written into the receptor.
                else if (iOpcao == 5)
                {
                    // Three captions, in the order receptor, donor, then save target.
                    szs3_Dlg2Abrir1Salvar = new CSzs3D("Abrir o fantoma SGI RECEPTOR...", "Abrir o fantoma SGI DOADOR...", "Salvar o fantoma SGI de saída como...");
                    szs3_JanExecucaoPadraoFim = new CSzs3D("Adicionando o órgão do doador no receptor...", Text, strMensagemFecharSGI);
                    // The default id to transfer is 1.
                    szs3_FclfLegLabelValor = new CSzs3D(Text, "Id do Órgão Adicionado:", "1");
                    AbreCriaDoisSGIsProcessaESalvaSGI_Ids(Vtszs3_Dlg2Abrir1Salvar_JanExecucaoPadraoFim_FclfLegLabelValor(), CFantomaSGI.TransfereId_Fclf);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format("{0}", ex.Message));
            }
            if (Cursor != Cursors.Default)
                Cursor = Cursors.Default;
        }
        #endregion Adições

        #region Cortes
        private void MenuItemCortes_Click(object sender, EventArgs e)
        {
            try
            {
                int iOpcao = MensageiroMenuItemWF(sender);
                // Tags 0 and 1: the CortarArea window, the rectangle dragged with the mouse (0) or typed (1).
                if (iOpcao < 2)
                {
                    szs2_DlgLegJanLeg = new CSzs2D("Abrir as imagens para o corte...", Text);
                    // The comparison turns the tag into the flag that chooses mouse selection
                    // (true for tag 0) over typed values.
                    FormasWF_RENVOTRA(iOpcao == 0, szs2_DlgLegJanLeg, EnumMinhasJanelasWF.CortarArea);
                }
                // Tag 2: one typed rectangle cut out of N images, saved beside the first one.
                else if (iOpcao == 2)
                {
                    szs3_DlgLegFclfLeg0 = new CSzs3D("Abrir as N imagens para o corte...", "Área de Corte (pixels)");
                    szs3_JanExecucaoPadraoFim = new CSzs3D("Cortando as imagens...", Text, "As imagens cortadas foram salvas na pasta da primeira imagem.\nDeseja fechar o aplicativo?");
                    szs3_FclfLabels = new CSzs3D("Localização (X Y):", "Dimensões (Largura Altura):");
                    // The defaults are a corner at 0 0 and a 100 by 100 pixel rectangle.
                    szs3_FclfValores = new CSzs3D("0 0", "100 100");
                    // The form's CortaAreaSalva_Fclf is passed, and the helper opens the N images.
                    AbreCriaBMPsProcessaESalvaBMPs(Vtszs3_DlgLegFclfLeg0_JanExecucaoPadraoFim_FclfLabels_FclfValores(), CortaAreaSalva_Fclf);
                }
                // Tags 3 and 4: the CortarVolumeSGI window, saving the cut block (3) or the whole stack
                // with 0 outside the block (4).
                else if (iOpcao == 3 || iOpcao == 4)
                    FormasWF_RENVOTRA(iOpcao == 4, EnumMinhasJanelasWF.CortarVolumeSGI);
                // Tag 5: the CortarVolumeBIN window.
                else if (iOpcao == 5)
                    FormasWF_RENVOTRA(EnumMinhasJanelasWF.CortarVolumeBIN);
                // Tags 6 and 7: N axial parts of an SGI (6) or BIN (7) stack; the number of parts is
                // asked first.
                else if (iOpcao == 6 || iOpcao == 7)
                {
                    szs3_DlgLegFclfLeg0 = new CSzs3D(Text, "Corte Axial em N Volumes");
                    szs3_JanExecucaoPadraoFim = new CSzs3D("Cortando a pilha...", Text, "Os volumes cortados foram salvos.\nDeseja fechar a janela?");
                    szs3_FclfLabels = new CSzs3D("Nº de Volumes (Partes):");
                    // The default of 2 cuts the stack into two axial parts.
                    szs3_FclfValores = new CSzs3D("2");
                    // The tag picks the window kind, SGI or BIN, and both tags share the same
                    // captions and defaults.
                    FormasWF_RENVOTRA((iOpcao == 6) ? EnumMinhasJanelasWF.CortarVolumeSGI : EnumMinhasJanelasWF.CortarVolumeBIN,
                        Vtszs3_DlgLegFclfLeg0_JanExecucaoPadraoFim_FclfLabels_FclfValores());
                }
                // Tag 8: the listed slices are removed from the stack.
                else if (iOpcao == 8)
                {
                    strDlgLeg = "Abrir a pilha SGI para apagar fatias...";
                    szs3_JanExecucaoPadraoFim = new CSzs3D("Apagando as fatias da pilha SGI...", Text, "A pilha SGI com {0} fatias foi salva.\nDeseja fechar o aplicativo?");
                    // Indices start at 0, so the default "0" removes the first slice. The final
                    // message then reports the remaining slice count through {0}.
                    szs3_FclfLegLabelValor = new CSzs3D(Text, "Fatias a Serem Apagadas (Indexadas de 0):", "0");
                    ProcessaESalvaSGI(Vtszs3_JanExecucaoPadraoFim_FclfLegLabelValor(), AbreECriaSGI(strDlgLeg).ApagaListaDeFatias);
                }
                // Tags 20 to 23: the box enclosing one id (20), one id inside a given region (21), a
                // list of ids (22) or every non-null id (23), shown in a table.
                else if (iOpcao == 20 || iOpcao == 22)
                {
                    strDlgLeg = "Abrir a pilha SGI com o(s) órgão(s)...";
                    szs3_JanExecucaoPadraoFim = new CSzs3D("Obtendo a localização e as dimensões do paralelepípedo...", Text, "O paralelepípedo foi obtido.");
                    // Tag 20 asks for one id and tag 22 for a space-separated list; both feed the
                    // same table.
                    szs3_FclfLegLabelValor = (iOpcao == 20) ? new CSzs3D(Text, "Id do Órgão:", "1") : new CSzs3D(Text, "Ids dos Órgãos (Separados por Espaço):", "1 2");
                    szs3_PlhLegTabBotao = new CSzs3D("Paralelepípedo Envolvente", "Localização e Dimensões");
                    strsNomesColunas_Plh = new string[] { "Nome", "Colunas", "Linhas", "Fatias" };
                    // Only the selected arm of the conditional is evaluated, so only one stack is
                    // opened even though both arms call AbreECriaSGI.
                    ProcessaESalvaVol(Vtszs3_JanExecucaoPadraoFim_FclfLegLabelValor_PlhLegTabBotao(), strsNomesColunas_Plh,
                        (iOpcao == 20) ? new VolumeFromClf(AbreECriaSGI(strDlgLeg).ToCVoi_FclfByte) : new VolumeFromClf(AbreECriaSGI(strDlgLeg).VoiFromClfVti));
                }
                else if (iOpcao == 21)
                {
                    strDlgLeg = "Abrir a pilha SGI com o órgão...";
                    szs3_JanExecucaoPadraoFim = new CSzs3D("Obtendo a localização e as dimensões do paralelepípedo...", Text, "O paralelepípedo foi obtido.");
                    szs3_PlhLegJanTab0 = new CSzs3D(Text, "Região 3D de Procura e Id do Órgão");
                    szs3_PlhLegTabBotao = new CSzs3D("Paralelepípedo Envolvente", "Localização e Dimensões");
                    // Row 0 is the first corner of the region, row 1 its size and row 2 the id (VoiFromSheet).
                    mts2d_Plh = new string[3, 4] { { "Localização da Região", "0", "0", "0" }, { "Dimensões da Região", "256", "256", "256" },
                                                   { "Id do Órgão", "1", "-", "-" } };
                    // The four names match the four columns of mts2d_Plh: the row label, then one
                    // value each for columns, rows and slices. For the id row, only the first
                    // value is used, and the other two hold "-".
                    strsNomesColunas_Plh = new string[] { "Nome", "Colunas", "Linhas", "Fatias" };
                    // This overload also receives the editable matrix, so the region and id come
                    // from the table, not from a label-value field.
                    ProcessaESalvaVol(Vtszs3_JanExecucaoPadraoFim_PlhLegJanTab0_PlhLegTabBotao(), mts2d_Plh, strsNomesColunas_Plh,
                        AbreECriaSGI(strDlgLeg).VoiFromSheet);
                }
                else if (iOpcao == 23)
                {
                    szs3_DlgLeg00 = new CSzs3D("Abrir a pilha SGI com os órgãos...");
                    szs3_JanExecucaoPadraoFim = new CSzs3D("Obtendo a localização e as dimensões do paralelepípedo...", Text, "O paralelepípedo foi obtido.");
                    szs3_PlhLegTabBotao = new CSzs3D("Paralelepípedo Envolvendo os Ids Não-Nulos", "Localização e Dimensões");
                    strsNomesColunas_Plh = new string[] { "Nome", "Colunas", "Linhas", "Fatias" };
                    // No stack is opened here; the caption in szs3_DlgLeg00 goes to the helper
                    // that opens the stack and computes the box around every non-null id.
                    AbreCriaSGIProcessaESalvaVol(Vtszs3_DlgLeg00_JanExecucaoPadraoFim_PlhLegTabBotao(), strsNomesColunas_Plh);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format("{0}", ex.Message));
            }
            if (Cursor != Cursors.Default)
                Cursor = Cursors.Default;
        }
        #endregion Cortes

        #region Quantizações
        private void MenuItemQuantizacoes_Click(object sender, EventArgs e)
        {
            try
            {
                int iOpcao = MensageiroMenuItemWF(sender);
                // Tag 0 quantizes a single image; its default is 8 grey tones.
                if (iOpcao == 0)
                {
                    strDlgLeg = "Abrir a imagem a ser quantizada...";
                    szs3_JanExecucaoPadraoFim = new CSzs3D("Quantizando os tons de cinza da imagem...", Text, strMensagemSaidaBMP);
                    szs3_FclfLegLabelValor = new CSzs3D(Text, "Nº de Tons de Cinza na Saída:", "8");
                    ProcessaESalvaBMP(Vtszs3_JanExecucaoPadraoFim_FclfLegLabelValor(), AbreECriaBMP(strDlgLeg).Quantizacao_FclfR);
                }
                // Tag 1 quantizes slice by slice (2D); tag 2 the whole stack at once (3D).
                else if (iOpcao == 1 || iOpcao == 2)
                {
                    strDlgLeg = "Abrir a pilha SGI a ser quantizada...";
                    szs3_JanExecucaoPadraoFim = new CSzs3D("Quantizando os tons de cinza da pilha SGI...", Text,
                        "A pilha SGI quantizada ({1} colunas, {0} linhas e {2} fatias) foi salva.\nDeseja fechar o aplicativo?");
                    szs3_FclfLegLabelValor = new CSzs3D(Text, "Nº de Tons de Cinza na Saída:", "8");
                    // The comparison passes true only for tag 2, which quantizes the stack as a
                    // whole rather than slice by slice.
                    ProcessaESalvaSGI(iOpcao == 2, Vtszs3_JanExecucaoPadraoFim_FclfLegLabelValor(), AbreECriaSGI(strDlgLeg).Quantizacao_Fclf);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format("{0}", ex.Message));
            }
            if (Cursor != Cursors.Default)
                Cursor = Cursors.Default;
        }
        #endregion Quantizações

        #region Abrir
        private void MenuItemAbrir_Click(object sender, EventArgs e)
        {
            // The tag is read only for its effect and is not stored. Since this call is outside
            // the try, an exception from it is not caught by this handler.
            MensageiroMenuItemWF(sender);
            try
            {
                // The project's page, the same address the other programs of the suite open.
                Process.Start("http://projeto-simulacao.example/");
            }
            catch (Exception ex)
            {
                // This handler shows the message but does not reset the cursor, unlike the other
                // handlers.
                MessageBox.Show(string.Format("{0}", ex.Message));
            }
        }
        #endregion Abrir
    }
}
